using System;
using System.Text.RegularExpressions;

namespace Utilities.Extensions
{
    public static class ExString
    {
        /// <summary>
        /// True when the text holds the pattern: in either case unless matchCase is set, and as a
        /// whole word only when matchWhole is set.
        /// </summary>
        public static bool EqualsTo(this string text, string pattern, bool matchCase, bool matchWhole)
        {
            if (text == null || pattern == null)
                return false;
            if (matchWhole)
                return Regex.IsMatch(text, @"(?<!\w)" + Regex.Escape(pattern) + @"(?!\w)", matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            return text.IndexOf(pattern, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
