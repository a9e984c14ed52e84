/*
 * Reads contacts back from an Excel worksheet. A lookup table built from the sheet maps cell
 * addresses either to special columns (index, full name, entry source) or to contact field types.
 * Each used-range row from 2 on becomes a contact whose cells are sorted by that lookup into
 * names, source, phone numbers or text fields.
 */
namespace Pages.Contacts
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Microsoft.Office.Interop.Excel;

	using L = Localization.Properties.Resources;
	using Tbl = Parser;
	using SafeTypesDB;

	public static class ExcelImport
	{
		public static IList<Tbl.Contact.ContactDataInfo> ImportEntries(Microsoft.Office.Interop.Excel.Worksheet worksheet)
		{
			ExcelLookUp LUpTable = new ExcelLookUp(worksheet);
			// An empty lookup means no recognized columns, so an empty list is returned without
			// reading any rows.
			if (LUpTable == null || LUpTable.Count == 0) return new List<Tbl.Contact.ContactDataInfo>();
			return ImportEntries(worksheet, LUpTable);
		}

		public static IList<Tbl.Contact.ContactDataInfo> ImportEntries(Microsoft.Office.Interop.Excel.Worksheet worksheet, ExcelLookUp _LUpTable)
		{
			Range rng = worksheet.UsedRange;
			List<Tbl.Contact.ContactDataInfo> items = new List<Tbl.Contact.ContactDataInfo>();
			if (rng == null) return items;
			// Row 1 is treated as the header; row and column indexes are relative to the used
			// range.
			for (int row = 2; row <= rng.Rows.Count; row++)
			{
				BindingList<Tbl.Contact.Entry> phoneNums = new BindingList<Tbl.Contact.Entry>();
				BindingList<Tbl.Contact.Entry> textFields = new BindingList<Tbl.Contact.Entry>();
				string firstName = string.Empty, lastName = string.Empty;
				// Unknown marks a source that is neither "P" nor "S".
				Tbl.Contact.EntrySource entrySource = Tbl.Contact.EntrySource.Unknown;
				for (int col = 1; col <= rng.Columns.Count; col++)
				{
					Range cell = rng.Cells[row, col] as Range;
					// Empty cells contribute nothing to the contact.
					if (cell == null || cell.Value2 == null) continue;
					string val = cell.Value2.ToString();
					OtherTypes specialType;
					FieldType ty;
					
					// Special columns are checked before field types, so an address mapped as
					// special is never read as a field.
					if (_LUpTable.TryGetValue(cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing), XlReferenceStyle.xlA1, out specialType))
					{
						switch (specialType)
						{
							case OtherTypes.Index: continue;
							case OtherTypes.FullName: Tbl.Contact.ReadParser.SplitName(val, ref lastName, ref firstName); continue;
							case OtherTypes.Source:
								// Matching ignores case, so "p" and "P" both give Phone; any other
								// text leaves the source at Unknown.
								if (string.Compare("P", val, true) == 0) entrySource = Tbl.Contact.EntrySource.Phone;
								else if (string.Compare("S", val, true) == 0) entrySource = Tbl.Contact.EntrySource.SIM;
								continue;
							default: continue;
						}
					}
					else if (_LUpTable.TryGetValue(cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing), XlReferenceStyle.xlA1, out ty))
					{
						// Field types below TextField are stored as phone numbers and all others as
						// text fields.
						if (ty < FieldType.TextField) phoneNums.Add(new Tbl.Contact.Entry(ty, val));
						else textFields.Add(new Tbl.Contact.Entry(ty, val));
					}
				}
				// Rows with no name and no entries are dropped, so blank rows or rows with only an
				// index yield no contact.
				if (!string.IsNullOrEmpty(firstName) || !string.IsNullOrEmpty(lastName) || 0 < phoneNums.Count || 0 < textFields.Count)
					items.Add(new Tbl.Contact.ContactDataInfo(phoneNums, textFields, lastName, firstName, entrySource));
			}
			return items;
		}
	}
}
