/*
 * Copies SMS messages to the clipboard as tab-separated text, one line per message with nine
 * fields: LocFolder, Number, Name, Message, the formatted DateTime, SMSC, LocStatus, LocSource and
 * LocType.
 */
namespace Pages.SMS
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using ContentManager;

    using Parser.SMS;

    public static class ClipboardCopy
    {
        public static void ClipboardExport(IList<SMsDataInfo> items)
        {
            // An empty list is not filtered out: the clipboard is cleared and an empty string is
            // placed on it.
            try
            {
                Clipboard.Clear();
                DataObject data = new DataObject();
                data.SetData(DataFormats.Text, items.Aggregate(new StringBuilder(), (seed, item) =>
                {
                    seed.AppendFormat(
                        "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}",
                        item.LocFolder,item.Number,item.Name,
                        item.Message,DTFormat.DTSToString(item.DateTime),
                        item.SMSC,item.LocStatus,item.LocSource,item.LocType);
                    // The CRLF is appended after each record, so the text ends with a line break.
                    seed.Append("\r\n");
                    return seed;
                }).ToString());
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception e)
            {
                // Any clipboard or formatting exception is written to the event log under the
                // application title instead of propagating.
                Logger.EventLogger.WriteEntry(
                    ContentManager.Configuration.AppConfig.Title,
                    "Message:\r\n" + e.Message + "\r\nStackTrace:\r\n" + e.StackTrace);
            }
        }
    }
}
