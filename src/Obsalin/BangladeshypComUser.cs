using System.Diagnostics;

namespace Obsalin
{
    public class BangladeshypComUser
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BangladeshypComUserData userData;

        public BangladeshypComUserData data
        {
            get { return userData; }
            set { userData = value; }
        }
    }
}
