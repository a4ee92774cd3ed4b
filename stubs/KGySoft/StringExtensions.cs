// Stand-in for KGySoft.CoreLibraries' string extensions (namespace KGySoft.CoreLibraries), which no
// package registry here serves. Only the member the program calls is here.
namespace KGySoft.CoreLibraries
{
    public static class StringExtensions
    {
        /// <summary>
        /// True when the string equals one of the given strings, compared ordinally (case counts).
        /// </summary>
        public static bool EqualsAny(this string s, params string[] set)
        {
            if (set == null)
                return false;
            foreach (string item in set)
                if (string.Equals(s, item, System.StringComparison.Ordinal))
                    return true;
            return false;
        }
    }
}
