/*
 * Builds a column lookup from a worksheet's header row. Each non-empty cell in the first row of
 * the used range is looked up in TypesDB.DB, and if that gives FieldType.None it is matched
 * case-insensitively against index, name and source labels. Each match goes into one of two
 * dictionaries, keyed by the name BaseExcel.GetColumnName returns for that column. The TryGetValue
 * overloads pass the caller's cell reference through the same helper before looking it up, and
 * Count sums both dictionaries.
 */
using System;
using System.Collections.Generic;
using Localization.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using SafeTypesDB;

namespace Pages.Contacts
{
	public class ExcelLookUp
	{
		public ExcelLookUp() {}

		/// <summary>
		/// A null worksheet leaves both tables empty, so Count is 0 and every lookup returns false.
		/// </summary>
		public ExcelLookUp(Excel.Worksheet worksheet)
		{
			if (worksheet == null) return;
			OtherTypeDict.Clear();
			FieldTypeDict.Clear();
			FillTable(worksheet);
		}

		void FillTable(Excel.Worksheet worksheet)
		{
			Excel.Range uRange = worksheet.UsedRange;
			if (uRange == null) return;

			for (int i = 1; i <= uRange.Columns.Count; i++)
			{
				Excel.Range cellRange = uRange.Cells[1, i] as Excel.Range;
				if (cellRange == null) continue;

				var value = cellRange.Value2 == null ? null : cellRange.Value2.ToString();
				if (value == null) continue;

				// A header known to TypesDB wins, and the label checks below run only when it
				// yields FieldType.None, so FillTable puts each column in at most one table.
				var fieldType = TypesDB.DB[value];
				if (fieldType != FieldType.None)
					Add(BaseExcel.GetColumnName(i),	fieldType);
				else
				{
					// The third argument makes the comparison ignore case, so both the localized
					// label and the literal "Index" match in any casing.
					if (string.Compare(Resources.g_strIndex, value, true) == 0
					||	string.Compare("Index", value, true) == 0)
						Add(BaseExcel.GetColumnName(i),	OtherTypes.Index);
					else
					if (string.Compare("Name", value, true) == 0)
						Add(BaseExcel.GetColumnName(i), OtherTypes.FullName);
					else
					if (string.Compare("Sim/Phone", value, true) == 0)
						Add(BaseExcel.GetColumnName(i), OtherTypes.Source);
				}
			}
		}


		#region Public

		/// <summary>
		/// The first mapping for a column is kept, and a later Add for the same column is ignored
		/// rather than throwing.
		/// </summary>
		public void Add(string _ColumnName, OtherTypes _OtherType)
		{
			if (!OtherTypeDict.ContainsKey(_ColumnName))
				OtherTypeDict.Add(_ColumnName, _OtherType);
		}

		public void Add(string _ColumnName, FieldType _FieldType)
		{
			if (!FieldTypeDict.ContainsKey(_ColumnName))
				FieldTypeDict.Add(_ColumnName, _FieldType);
		}

		public int Count
		{
			get { return OtherTypeDict.Count + FieldTypeDict.Count; }
		}

		public bool TryGetValue(string _CellName, Excel.XlReferenceStyle _XlRefStyle, out OtherTypes _OtherType)
		{
			_OtherType = OtherTypes.Undefined;
			if (string.IsNullOrEmpty(_CellName)) return false;

			// Converts the reference with the same BaseExcel helper used when filling, under the
			// caller's reference style, so the key can match those stored by FillTable.
			_CellName = BaseExcel.GetColumnName(_CellName, _XlRefStyle);
			return OtherTypeDict.TryGetValue(_CellName, out _OtherType);
		}

		public bool TryGetValue(string _CellName, Excel.XlReferenceStyle _XlRefStyle, out FieldType _FieldType)
		{
			_FieldType = FieldType.None;
			if (string.IsNullOrEmpty(_CellName)) return false;

			_CellName = BaseExcel.GetColumnName(_CellName, _XlRefStyle);
			return FieldTypeDict.TryGetValue(_CellName, out _FieldType);
		}

		#endregion

		Dictionary<string, OtherTypes> OtherTypeDict = new Dictionary<string, OtherTypes>();
		Dictionary<string, FieldType>  FieldTypeDict = new Dictionary<string, FieldType>();
	}
}
