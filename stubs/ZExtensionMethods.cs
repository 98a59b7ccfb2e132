// Stand-in for Z.ExtensionMethods, which no registry here serves: the two string extensions the plug-in calls.
using System;

namespace Z.ExtensionMethods
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string @this)
        {
            return string.IsNullOrEmpty(@this);
        }

        public static string[] Split(this string @this, string separator, StringSplitOptions option = StringSplitOptions.None)
        {
            return @this.Split(new[] { separator }, option);
        }
    }
}
