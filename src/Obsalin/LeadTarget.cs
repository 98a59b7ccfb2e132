namespace Obsalin
{
    /// <summary>
    /// A page to read a lead from.
    /// </summary>
    public class LeadTarget
    {
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the page has been read, so a resumed run skips it.
        /// </summary>
        public bool IsDone { get; set; }
    }
}
