/*
 * Exports a list of call records to a CSV file. ToCSV overwrites the target file, writes one
 * quoted header row, then hands each record to CallDetailsToCSV with its 1-based row number. Any
 * failure while opening or writing is logged and reported to the user in a message box, and is not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using JWCE = Janus.Windows.CalendarCombo;
using Localization.Properties;
using Logger;
using Parser.CallLog;
using ContentManager.Configuration;
using Pages.Contacts;

namespace Pages.CallsLog
{
    public class CSvExport
    {
        /// <summary>
        /// Export records to CSV file
        /// </summary>
        /// <param name="items">Record items to export</param>
        /// <param name="fi">File information to export into</param>
        /// <param name="encoding">To CSV export</param>
        public static void ToCSV(IList<CallDataInfo> items, System.IO.FileInfo fi, System.Text.Encoding encoding)
        {
            try
            {
                // Passing false overwrites an existing file rather than appending to it.
                using (System.IO.StreamWriter sWriter = new System.IO.StreamWriter(fi.FullName, false, encoding))
                {
                    // The header has six columns: "#" followed by five localized titles. Each
                    // record row must match this column order.
                    sWriter.WriteLine(string.Format("\"#\",\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"",
                                                    Resources.g_strType, Resources.g_strName, Resources.g_strNumber,
                                                    Resources.g_strDateTime, Resources.g_strDuration));
                    for (int i = 0; i < items.Count; ++i)
                    {
                        // Row numbers start at 1, so the first call is written as row 1.
                        CallDetailsToCSV(sWriter, i + 1, items[i]);
                    }

                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", string.Format("Message:\r\n{0}\r\nStackTrace:\r\n{1}", ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format(Resources.g_strFailedToExportCallsLogToCSVDueTo, ex.Message), AppConfig.Title, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Export to CVS call entry
        /// </summary>
        /// <param name="sWriter">file stream writer</param>
        /// <param name="index">CSV file record index</param>
        /// <param name="item">Record to export</param>
        private static void CallDetailsToCSV(System.IO.StreamWriter sWriter, int index, CallDataInfo item)
        {
            if (null == item)
            {
                // A null record produces no line, but its number is still used, so the following
                // row number skips it.
                return;
            }

            // Argument 5 is a comma that follows each of the five fields. The duration, when
            // present, is written after the fifth comma as the sixth column. Name and number are
            // quoted only if they hold a comma, a quote or a line break. A MinValue or MaxValue
            // date is written as an empty field.
            sWriter.Write("{0}{5}{1}{5}{2}{5}{3}{5}{4}{5}", index, item.LocType,
                CSVExporter.EncloseInQuotes(item.Name),
                CSVExporter.EncloseInQuotes(item.Number),
                DTFormat.DTSToString(item.DateTime),
                ",");

            // Missed calls and calls with no duration leave the last column empty, so the line
            // ends with the trailing comma.
            if (item.Duration.HasValue && CallType.MissedCall != item.Type)
            {
                sWriter.Write(item.Duration);
            }
            sWriter.WriteLine();
        }
    }
}
