/*
 * Extension methods that turn a DateTime or a nullable DateTime into text using one of three
 * configured patterns. Null, DateTime.MinValue and DateTime.MaxValue all give an empty string
 * instead of a formatted date.
 */
using System;
using ContentManager.Configuration;

namespace Pages
{
    public static class DTFormat
    {
        /// <summary>
        /// Convert Date to string according to config settings
        /// </summary>
        /// <param name="dt">Value to convert</param>
        /// <returns>String date representation</returns>
        public static string DToString(this DateTime dt)
        {
            // No DateTime lies outside MinValue..MaxValue, so these comparisons act as equality
            // tests. Either extreme is shown as no date.
            if (dt >= DateTime.MaxValue || dt <= DateTime.MinValue)
            {
                return string.Empty;
            }
            return dt.ToString(DateTimePattern.ShortDatePattern);
        }

        /// <summary>
        /// Uses the short date plus long time pattern. The call log CSV export formats its
        /// date-time column with this method.
        /// </summary>
        public static string DTSToString(this DateTime dt)
        {
            if (dt >= DateTime.MaxValue || dt <= DateTime.MinValue)
            {
                return string.Empty;
            }
            return dt.ToString(DateTimePattern.ShortDateLongTimePattern);
        }

        /// <summary>
        /// Uses the short date plus short time pattern.
        /// </summary>
        public static string DTToString(this DateTime dt)
        {
            if (dt >= DateTime.MaxValue || dt <= DateTime.MinValue)
            {
                return string.Empty;
            }
            return dt.ToString(DateTimePattern.ShortDateShortTimePattern);
        }

        /// <summary>
        /// The nullable overloads check for null before reading Value, so a missing date gives an
        /// empty string.
        /// </summary>
        public static string DToString(this DateTime? dt)
        {
            if (dt == null || dt.Value >= DateTime.MaxValue || dt.Value <= DateTime.MinValue)
            {
                return string.Empty;
            }
            return dt.Value.ToString(DateTimePattern.ShortDatePattern);
        }

        public static string DTSToString(this DateTime? dt)
        {
            if (dt == null || dt.Value >= DateTime.MaxValue || dt.Value <= DateTime.MinValue)
            {
                return string.Empty;
            }
            return dt.Value.ToString(DateTimePattern.ShortDateLongTimePattern);
        }

        public static string DTToString(this DateTime? dt)
        {
            if (dt == null || dt.Value >= DateTime.MaxValue || dt.Value <= DateTime.MinValue)
            {
                return string.Empty;
            }
            return dt.Value.ToString(DateTimePattern.ShortDateShortTimePattern);
        }
    }
}
