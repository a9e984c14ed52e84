using System;
using System.Linq;
using Localization.Properties;
using Parser.Localize;

namespace Parser.CallLog
{
    /// <summary>
    /// The names the calls log is shown under.
    /// </summary>
    public static class ReadParser
    {
        /// <summary>
        /// The columns of a call: name, number, date and time, duration.
        /// </summary>
        public static string[] LogColumnsNames
        {
            get { return new[] { Resources.g_strName, Resources.g_strNumber, Resources.g_strDateTime, Resources.g_strDuration }; }
        }

        /// <summary>
        /// The name of each call type, at the index of its value.
        /// </summary>
        public static string[] CallTypeNames
        {
            get { return Enum.GetValues(typeof(CallType)).Cast<CallType>().Select(type => type.ToLocalized()).ToArray(); }
        }
    }
}
