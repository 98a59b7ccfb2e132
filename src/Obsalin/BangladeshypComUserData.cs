/*
 * An empty public class with no members, so it holds no data.
 */
namespace Obsalin
{
    public class BangladeshypComUserData
    {
    }
}
