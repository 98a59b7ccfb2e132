/*
 * Holds user-adjustable settings as plain mutable properties: a phone format, a phone prefix
 * filter, login credentials, a flag about entries that have a phone, three min/max integer
 * interval pairs, and a URL filter string. The constructor gives every property a starting value,
 * so Username and Password are never null on a new instance. No setter checks its input, so
 * callers must keep each Min at or below its Max themselves.
 */
namespace Obsalin
{
    public class AppSettings
    {
        private string phoneFormat;
        private string filterPhoneInitial;
        private string username;
        private string password;
        private bool isSaveOnlyHasPhone;
        /// <summary>
        /// Intervals come in Min/Max pairs for the list, next-page and detail steps; nothing here
        /// enforces Min &lt;= Max or non-negative values.
        /// </summary>
        private int intervalListMin;
        private int intervalListMax;
        private int intervalNextPageMin;
        private int intervalNextPageMax;
        private int intervalDetailMin;
        private int intervalDetailMax;
        private string filterUrls;

        public string PhoneFormat
        {
            get { return phoneFormat; }
            set { phoneFormat = value; }
        }

        public string FilterPhoneInitial
        {
            get { return filterPhoneInitial; }
            set { filterPhoneInitial = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public bool IsSaveOnlyHasPhone
        {
            get { return isSaveOnlyHasPhone; }
            set { isSaveOnlyHasPhone = value; }
        }

        public int IntervalListMin
        {
            get { return intervalListMin; }
            set { intervalListMin = value; }
        }

        public int IntervalListMax
        {
            get { return intervalListMax; }
            set { intervalListMax = value; }
        }

        public int IntervalNextPageMin
        {
            get { return intervalNextPageMin; }
            set { intervalNextPageMin = value; }
        }

        public int IntervalNextPageMax
        {
            get { return intervalNextPageMax; }
            set { intervalNextPageMax = value; }
        }

        public int IntervalDetailMin
        {
            get { return intervalDetailMin; }
            set { intervalDetailMin = value; }
        }

        public int IntervalDetailMax
        {
            get { return intervalDetailMax; }
            set { intervalDetailMax = value; }
        }

        public string FilterUrls
        {
            get { return filterUrls; }
            set { filterUrls = value; }
        }

        public AppSettings()
        {
            Username = "";
            Password = "";
            // Three properties start from a Module1.SERT call with a string and an integer rather
            // than from a literal, so their values depend on that call.
            PhoneFormat = global::Module1.SERT("", 1395095686);
            FilterPhoneInitial = global::Module1.SERT("烖烜烕烜烔", 729641191);
            IsSaveOnlyHasPhone = false;
            // Each interval pair starts at 1 to 5, in whatever unit the code reading them applies.
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = global::Module1.SERT("", 777137409);
        }
    }
}
