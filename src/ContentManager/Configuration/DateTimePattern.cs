/*
 * Reads the current culture's date and time patterns on every call, so a culture change after
 * start-up is followed.
 */
using System;
using System.Globalization;

namespace ContentManager.Configuration
{
    /// <summary>
    /// Date and time patterns of the current culture, and the range of dates the pages accept.
    /// </summary>
    public static class DateTimePattern
    {
        public static readonly DateTime MinDate = new DateTime(1900, 1, 1);
        public static readonly DateTime MaxDate = new DateTime(2100, 12, 31);

        private static DateTimeFormatInfo Format { get { return CultureInfo.CurrentCulture.DateTimeFormat; } }

        public static string ShortDatePattern { get { return Format.ShortDatePattern; } }
        public static string ShortTimePattern { get { return Format.ShortTimePattern; } }
        public static string LongTimePattern { get { return Format.LongTimePattern; } }
        /// <summary>
        /// The two patterns are joined with a single space, for example "M/d/yyyy" and "h:mm tt"
        /// give "M/d/yyyy h:mm tt".
        /// </summary>
        public static string ShortDateShortTimePattern { get { return Format.ShortDatePattern + " " + Format.ShortTimePattern; } }
        public static string ShortDateLongTimePattern { get { return Format.ShortDatePattern + " " + Format.LongTimePattern; } }
    }
}
