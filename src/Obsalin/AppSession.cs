using System;
using System.Collections.Generic;

namespace Obsalin
{
    /// <summary>
    /// Manages apps session data, including search, categories, and settings.
    /// </summary>
    public class AppSession
    {
        /// <summary>
        /// Gets or sets the unique code identifier for the session.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the name of the session.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the last process.
        /// </summary>
        public string LastProcess { get; set; }

        /// <summary>
        /// Gets or sets the search keyword.
        /// </summary>
        public string SearchKeyword { get; set; }

        /// <summary>
        /// Gets or sets the search category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the target limit.
        /// </summary>
        public int TargetLimit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether debug mode is enabled.
        /// </summary>
        public bool IsDebug { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether loading images is enabled.
        /// </summary>
        public bool IsLoadImage { get; set; }

        /// <summary>
        /// Gets or sets the current page.
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Gets or sets the current listing scroll.
        /// </summary>
        public int ScrollKe { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether processing is in progress.
        /// </summary>
        public bool IsProcessing { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether scrolling is stopped.
        /// </summary>
        public bool IsStopScroll { get; set; }

        /// <summary>
        /// Gets or sets the app settings.
        /// </summary>
        public AppSettings Cfg { get; set; }

        /// <summary>
        /// Gets or sets the list of lead targets.
        /// </summary>
        public List<LeadTarget> Targets { get; set; }

        /// <summary>
        /// Gets or sets the extracted leads.
        /// </summary>
        public List<Lead> Results { get; set; }

        /// <summary>
        /// Gets or sets the application logs.
        /// </summary>
        public List<Log> Logs { get; set; }

        /// <summary>
        /// Gets or sets the list of lead IDs.
        /// </summary>
        public List<string> ListIds { get; set; }

        /// <summary>
        /// Gets or sets the list of lead string identifiers.
        /// </summary>
        public List<string> ListIdsStr { get; set; }

        /// <summary>
        /// Gets or sets the number of new data records.
        /// </summary>
        public int JmlInsert { get; set; }

        /// <summary>
        /// Gets or sets the number of data records that have existing and changed.
        /// </summary>
        public int JmlUpdate { get; set; }

        /// <summary>
        /// Gets or sets the number of existing data records that have not changed.
        /// </summary>
        public int JmlIgnored { get; set; }

        /// <summary>
        /// Gets or sets the last data update time.
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSession"/> class.
        /// </summary>
        /// <param name="code">Unique code identifier for the session.</param>
        /// <param name="name">Name of the session.</param>
        /// <param name="cfg">The app settings.</param>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            // The text fields start empty rather than null, so they can be compared or
            // concatenated without a null check.
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            // Defaults to 10 targets until the caller sets another limit.
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            // Paging and scroll position both start at 1, so the first page and the first scroll
            // step count as 1, not 0.
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            // Every list starts empty rather than null, so callers can add to or count them
            // straight after construction.
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            // The insert, update and ignore counters start at zero and only change when something
            // outside this class sets them.
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the session results and logs and updates the timestamp.
        /// </summary>
        /// <param name="results">The results to be set in the session.</param>
        /// <param name="logs">The logs to be set in the session.</param>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            // The passed lists are stored by reference, not copied, so later changes the caller
            // makes to them show up in this session too. The counters and the id lists are left as
            // they are.
            Results = results;
            Logs = logs;
            // Stamped in UTC, like the constructor, so a consumer must convert it before showing
            // local time.
            LastUpdate = DateTime.UtcNow;
        }
    }
}
