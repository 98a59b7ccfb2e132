using System;

namespace Obsalin
{
    /// <summary>
    /// An entry of the run's log.
    /// </summary>
    public class Log
    {
        public DateTime Time { get; set; }

        public string Message { get; set; }
    }
}
