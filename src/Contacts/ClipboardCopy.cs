/*
 * Copies contacts to the clipboard as plain text, one CRLF-terminated line per contact. Each line
 * holds the entry source and full name, then each phone number as its type's short name directly
 * followed by the value, then each text field in the same form, with every value followed by a
 * tab.
 */
namespace Pages.Contacts
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;

	using Logger;
	using Parser.Contact;
	using SafeTypesDB;
	using L2 = Localization.Properties.Resources;

	/// <summary>
	/// Exports the <see cref="ContactDataInfo"/>s in the clipboard.
	/// </summary>
	public static class ClipboardCopy
	{
		/// <summary>
		/// Converts <see cref="IList{ContactDataInfo}"/> and copies to clipboard.
		/// </summary>
		/// <param name="items"><see cref="IList{ContactDataInfo}"/> to copy from.</param>
		public static void ClipboardExport(IList<ContactDataInfo> items)
		{
			// A null list returns before the clipboard is cleared, so its contents stay as they
			// were.
			if (items == null) return;
			try
			{
				Clipboard.Clear();
				DataObject box = new DataObject();
				box.SetData("Text", items.Aggregate(new StringBuilder(), (seed, item) =>
				{
					seed.AppendFormat("{0}\t{1}\t", item.LocEntrySource, item.FullName);
					int i = 0;
					for (; i < item.PhoneNums.Count; i++)
					{
						if (i < item.PhoneNums.Count) seed.AppendFormat("{0}{1}\t", TypesDB.DB[item.PhoneNums[i].Type].ShortName, item.PhoneNums[i].Value);
					}
					// An extra tab separates the phone numbers from the text fields, but only when
					// the contact has at least one phone number; a contact with one number
					// therefore gets two tabs after it.
					if (0 < i) seed.Append("\t");
					i = 0;
					for (; i < item.TextFields.Count; i++)
					{
						seed.AppendFormat("{0}{1}\t", TypesDB.DB[item.TextFields[i].Type].ShortName, item.TextFields[i].Value);
					}
					seed.Append("\r\n");
					return seed;
				}).ToString());
				Clipboard.SetDataObject(box, true);
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, so the caller gets no signal that the copy
				// failed.
				EventLogger.WriteEntry("CM/ RM", string.Concat("Message:\r\n", ex.Message, "\r\nStackTrace:\r\n", ex.StackTrace));
			}
		}
	}
}
