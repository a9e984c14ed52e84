/*
 * Writes contacts into an Excel worksheet in one of two layouts. The full layout writes a header
 * row with Name, SIM/Phone, one column per phone type and then one column per text field type.
 * Each contact then gets its own row, with each value placed in a column chosen from its field
 * type. The identity layout instead appends name and value pairs below the last used row, one row
 * per distinct value for each name. It uses a dictionary that lives for one call to suppress
 * repeats.
 */
using System.Collections.Generic;
using System.Drawing;
using Parser.Contact;
using SafeTypesDB;
using Excel = Microsoft.Office.Interop.Excel;

namespace Pages.Contacts
{
    public class ExcelExport : BaseExcelExport
    {
        public static bool PageExportAll(Excel.Worksheet worksheet, IList<ContactDataInfo> items)
        {
            WriteContactsTitle(worksheet);
            WriteContacts(worksheet, items);
            AutoFit(worksheet);
            return true;
        }

        public static void WriteContactsTitle(Excel.Worksheet worksheet)
        {
            WriteEntry(worksheet, 1, "Name", "SIM/Phone", true);
            // Columns 1 and 2 hold Name and source, so type columns start at 3. With 4 phone
            // types, phone headers fill columns 3 to 6 and text field headers begin at 7.
            int _iOffset = 3;
            for (int i = 0; i < TypesDB.DB.PhoneNumTypes.Count; i++)
            {
                object _Temp = SetCellValue(worksheet, GetCellName(_iOffset + i, 1), TypesDB.DB.PhoneNumTypes[i].Name, true);
                SetRangeStyle(_Temp, Color.LightGreen, Color.Black, true);
            }
            _iOffset += TypesDB.DB.PhoneNumTypes.Count;
            for (int i = 0; i < TypesDB.DB.TextFieldTypes.Count; i++)
            {
                object _Temp = SetCellValue(worksheet, GetCellName(_iOffset + i, 1), TypesDB.DB.TextFieldTypes[i].Name, true);
                SetRangeStyle(_Temp, Color.LightBlue, Color.Black, true);
            }
        }

        private static void WriteEntry(Excel.Worksheet worksheet, int _iRow, string _Name, string source)
        {
            WriteEntry(worksheet, _iRow, _Name, source, false);
        }

        private static void WriteEntry(Excel.Worksheet worksheet, int _iRow, string _Name, string source, bool _bColor)
        {
            object _Temp = SetCellValue(worksheet, GetCellName("A", _iRow), _Name, true);
            if (_bColor) SetRangeStyle(_Temp, Color.LightCoral, Color.Black, true);
            _Temp = SetCellValue(worksheet, GetCellName("B", _iRow), source, true);
            if (_bColor) SetRangeStyle(_Temp, Color.LightCoral, Color.Black, true);
        }

        public static void WriteContacts(Excel.Worksheet worksheet, IList<ContactDataInfo> items)
        {
            // A null worksheet or an empty list writes no data rows.
            if (worksheet == null || items.Count == 0) return;
            // This must be the same start column as in WriteContactsTitle. Each value goes to
            // column 3 plus whatever TypesDB.EnumPosition returns for its type.
            int _iOffset = 3;
            for (int n = 0; n < items.Count; n++)
            {
                // Sources other than Phone or SIM leave column B empty.
                string _strSource = string.Empty;
                switch (items[n].EntrySource)
                {
                    case EntrySource.Phone: _strSource = "P"; break;
                    case EntrySource.SIM: _strSource = "S"; break;
                }
                // Row 1 is the header, so contact n goes to row n + 2 and the first contact is on
                // row 2.
                WriteEntry(worksheet, n + 2, items[n].FullName, _strSource);
                for (int m = 0; m < items[n].PhoneNums.Count; m++)
                {
                    // Two values of the same type in one contact target the same cell, so the
                    // later one overwrites the earlier.
                    SetCellValue(worksheet, GetCellName(_iOffset + TypesDB.EnumPosition(items[n].PhoneNums[m].Type), n + 2), items[n].PhoneNums[m].Value);
                }
                for (int m = 0; m < items[n].TextFields.Count; m++)
                {
                    SetCellValue(worksheet, GetCellName(_iOffset + TypesDB.EnumPosition(items[n].TextFields[m].Type), n + 2), items[n].TextFields[m].Value);
                }
            }
        }

        public static bool PageExportContactIden(Excel.Worksheet worksheet, IList<ContactDataInfo> items, string source)
        {
            WriteContactsContactIden(worksheet, items, source);
            return true;
        }

        public static void WriteContactsContactIden(Excel.Worksheet worksheet, IList<ContactDataInfo> items, string source)
        {
            if (worksheet == null || items.Count == 0) return;
            // Maps each full name to the values already written for it during this call. A second
            // contact with the same name therefore adds only values not yet seen.
            var _WrittenEntries = new Dictionary<string, List<string>>();
            // Appends after existing content. If row 10 is the last used row, writing starts at
            // row 11.
            int _LastRow = LastUsedRow(worksheet) + 1;
            for (int n = 0; n < items.Count; n++)
            {
                // Each call returns the next free row, so rows stay contiguous even when entries
                // are skipped.
                _LastRow = WriteEntryContactIden(worksheet, items[n], _LastRow, source, _WrittenEntries);
            }
            _WrittenEntries = null;
        }

        /// <summary>
        /// Writes one row per new value of the item and returns the next free row. Items with no
        /// name and no values write nothing. A name with no values writes a single row with an
        /// empty value, but only the first time that name is seen. Otherwise each phone value and
        /// then each text value gets its own row, unless the same value was already written for
        /// that name.
        /// </summary>
        private static int WriteEntryContactIden(Excel.Worksheet worksheet, ContactDataInfo item, int _iRow, string source, Dictionary<string, List<string>> _WrittenEntries)
        {
            // Write the main name
            if (string.IsNullOrEmpty(item.FullName) && item.PhoneNums.Count == 0 && item.TextFields.Count == 0) return _iRow;

            List<string> _Prohibited = null;
            // if there are not more entries, do the main entry & exit
            if (item.PhoneNums.Count == 0 && item.TextFields.Count == 0)
            {
                if (_WrittenEntries.TryGetValue(item.FullName, out _Prohibited)) return _iRow;

                // The empty string recorded here counts as a written value. A later contact with
                // this name and an empty value is therefore skipped.
                _WrittenEntries.Add(item.FullName, new List<string>(new string[] { string.Empty }));
                WriteEntryInfoContactIden(worksheet, item.FullName, string.Empty, source, _iRow);
                _iRow = _iRow + 1;
                return _iRow;
            }

            // Otherwise, for each phonenum element, write the odd data
            for (int i = 0; i < item.PhoneNums.Count; i++)
            {
                // For example, if "A" with "1" was written, a later "A" with "1" and "2" writes
                // only the "2" row.
                if (_WrittenEntries.TryGetValue(item.FullName, out _Prohibited))
                {
                    if (0 <= _Prohibited.IndexOf(item.PhoneNums[i].Value)) continue;
                    _Prohibited.Add(item.PhoneNums[i].Value);
                }
                else
                {
                    _WrittenEntries.Add(item.FullName, new List<string>(new string[] { item.PhoneNums[i].Value }));
                }
                WriteEntryInfoContactIden(worksheet, item.FullName, item.PhoneNums[i].Value, source, _iRow);
                _iRow = _iRow + 1;
            }
            // Text fields share the same list as phone numbers. A text value equal to a phone
            // number already written for this name is skipped.
            for (int i = 0; i < item.TextFields.Count; i++)
            {
                if (_WrittenEntries.TryGetValue(item.FullName, out _Prohibited))
                {
                    if (0 <= _Prohibited.IndexOf(item.TextFields[i].Value)) continue;
                    _Prohibited.Add(item.TextFields[i].Value);
                }
                else
                {
                    _WrittenEntries.Add(item.FullName, new List<string>(new string[] { item.TextFields[i].Value }));
                }
                WriteEntryInfoContactIden(worksheet, item.FullName, item.TextFields[i].Value, source, _iRow);
                _iRow = _iRow + 1;
            }
            return _iRow;
        }
    }
}
