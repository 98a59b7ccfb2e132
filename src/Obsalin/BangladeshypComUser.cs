/*
 * Wraps one BangladeshypComUserData record behind the lowercase data property, which stays null
 * until assigned.
 */
namespace Obsalin
{
    public class BangladeshypComUser
    {
        private BangladeshypComUserData userData;

        public BangladeshypComUserData data
        {
            get { return userData; }
            set { userData = value; }
        }
    }
}
