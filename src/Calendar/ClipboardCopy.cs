/*
 * Builds one tab separated text row for each appointment whose Tag holds an EventDataInfo, then
 * puts the whole text on the clipboard as plain text. Each row has nine cells and ends in CRLF.
 * Any failure is written to the event log and not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.Schedule;
using Logger;
using Parser.Calendar;

namespace Pages.Calendar
{
    /// <summary>
    /// Copies calendar appointments to the clipboard as tab separated text
    /// </summary>
    public static class ClipboardCopy
    {
        public static void ClipboardExport(IList<ScheduleAppointment> items)
        {
            try
            {
                Clipboard.Clear();
                DataObject data = new DataObject();
                // Aggregate passes one StringBuilder through every item and returns it, so all
                // rows end up in a single string that is stored under the "Text" format.
                data.SetData("Text", items.Aggregate(new StringBuilder(), (seed, item) =>
                {
                    EventDataInfo info = item.Tag as EventDataInfo;
                    // Appointments without event details add no row at all. They do not leave a
                    // blank line.
                    if (info == null)
                        return seed;
                    seed.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", info.LocType, info.LocSubType, item.Text, DTFormat.DTToString(item.StartTime), DTFormat.DTToString(item.EndTime), item.Description);
                    RecurrencePattern pattern = item.RecurrencePattern;
                    if (pattern != null)
                    {
                        CalendarPage.GetRecurrenceInfoText(pattern);
                        seed.AppendFormat("\t{0}", CalendarPage.GetRecurrenceInfoText(pattern));
                    }
                    else
                    {
                        // Appointments without recurrence get an empty seventh cell here. The next
                        // line also starts with a tab, so this gives two tabs in a row.
                        seed.Append("\t");
                    }
                    // Priority and status come after the recurrence text, or after its empty cell,
                    // so they are in the same columns on every row.
                    seed.AppendFormat("\t{0}\t{1}", info.LocPriority, info.LocStatus);
                    seed.Append("\r\n");
                    return seed;
                }).ToString());
                // Passing true asks Windows Forms to keep the data on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception e)
            {
                // The clipboard was cleared at the start, so an error after that point leaves it
                // empty while the caller returns normally.
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + e.Message + "\r\nStackTrace:\r\n" + e.StackTrace);
            }
        }
    }
}
