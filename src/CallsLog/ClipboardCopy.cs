/*
 * Copies call log entries to the clipboard as plain text, one tab-separated, CRLF-terminated line
 * per call holding type, name, number and date. The duration is appended for calls that are not
 * missed and have one. Failures are written to the event log instead of being thrown.
 */
namespace Pages.CallsLog
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;

	using Parser.CallLog;
	using SafeTypesDB;
	using Logger;
	using L2 = Localization.Properties.Resources;

	public static class ClipboardCopy
	{
		public static void ClipboardExport(IList<CallDataInfo> items)
		{
			try
			{
				Clipboard.Clear();
				DataObject box = new DataObject();
				box.SetData("Text", items.Aggregate(new StringBuilder(), (seed, item) =>
				{
					seed.AppendFormat("{0}\t{1}\t{2}\t{3}",
						item.LocType,
						item.Name,
						item.Number,
						item.DateTime.DTSToString());
					// Missed calls never get a duration column, even when one is set.
					if (item.Type != CallType.MissedCall)
					{
						if (item.Duration.HasValue) seed.AppendFormat("\t{0}", item.Duration);
					}
					seed.Append("\r\n");
					return seed;
				}).ToString());
				// Passing true keeps the text on the clipboard after the application exits.
				Clipboard.SetDataObject(box, true);
			}
			catch (Exception ex)
			{
				EventLogger.WriteEntry("CM/ RM", string.Concat("Message:\r\n", ex.Message, "\r\nStackTrace:\r\n", ex.StackTrace));
			}
		}
	}
}
