/*
 * Copies notes to the clipboard as plain text, one line per note holding the subject and the
 * formatted start time separated by a tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Parser.Note;

namespace Pages.Notes
{
    public static class ClipboardCopy
    {
        public static void ClipboardExport(IList<NoteDataInfo> items)
        {
            // An empty list returns before touching the clipboard, so its existing contents stay.
            if (items.Count == 0)
                return;

            try
            {
                Clipboard.Clear();

                DataObject data = new DataObject();
                // Builds one CRLF-terminated line per item, so two notes give two lines.
                data.SetData(DataFormats.Text, items.Aggregate(new StringBuilder(), (seed, item) =>
                {
                    seed.AppendFormat("{0}\t{1}\r\n", item.Subject,DTFormat.DTToString(item.EventStart));
                    return seed;
                }).ToString());
                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception e)
            {
                // Clipboard failures are logged, not rethrown.
                Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + e.Message + "\r\nStackTrace:\r\n" + e.StackTrace);
            }
        }
    }
}
