using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Localization.Properties;
using Logger;
using Parser.Contact;
using SafeTypesDB;

namespace Pages.Contacts
{
    /// <summary>
    /// Exporter of contacts into CSV file
    /// </summary>
    public static class CSVExporter
    {

        /// <summary>
        /// Prepare CSV file title
        /// </summary>
        /// <param name="writer">CSV file stream writer</param>
        /// <param name="maxNumbers">Maximum numbers count</param>
        /// <param name="maxTexts">Maximum texts count</param>
        private static void PrepareTitle(StreamWriter writer, int maxNumbers, int maxTexts)
        {
            // The header columns must match WriteoutEntry: index, storage, name, then maxNumbers
            // number columns and maxTexts text columns, each numbered from 1.
            writer.Write("\"#\",\"{0}\",\"{1}\"", Resources.g_strStorage,
                Resources.g_strName);
            for (int i = 1; i < maxNumbers + 1; i++)
            {
                writer.Write(",\"{0} {1}\"", Resources.g_strNumber,
                    i);
            }
            for (int i = 1; i < maxTexts + 1; i++)
            {
                writer.Write(",\"{0} {1}\"", Resources.g_strText,
                    i);
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Enqupte string in quotes
        /// </summary>
        /// <param name="_Data">Data string</param>
        /// <returns>Enqupted (in quotes) string</returns>
        public static string EncloseInQuotes(string _Data)
        {
            // Null and empty both give an empty field.
            if (string.IsNullOrEmpty(_Data))
            {
                return string.Empty;
            }

            // A field is quoted only when it holds a comma, a quote or a line break.
            if ((false == _Data.Contains(",")) && (false == _Data.Contains("\"")) && (-1 == _Data.IndexOfAny(new[] { '\r', '\n' })))
            {
                return _Data;
            }

            _Data = _Data.Insert(0, "\"");
            _Data = _Data.Insert(_Data.Length, "\"");

            int iLen = _Data.Length - 1;

            // Each inner quote is doubled, following the CSV rule. For example, a"b becomes
            // "a""b". The search skips the opening quote and stops before the closing one.
            int index = _Data.IndexOf("\"", 1, iLen);
            // for inner quotes are using "s
            while (-1 != index && index < (_Data.Length - 1))
            {
                _Data = _Data.Insert(index, "\"");
                // Skips past the doubled pair so the same quote is not found again.
                index += 2;

                iLen = _Data.Length - 1 - index;
                index = _Data.IndexOf("\"", index, iLen);
            }

            return _Data;
        }

        /// <summary>
        /// Write down contact entry
        /// </summary>
        /// <param name="sWriter">CSV file stream writer</param>
        /// <param name="entry">Contact entry to export</param>
        /// <param name="index">Contact's index</param>
        /// <param name="maxNumbers">Maximum numbers count</param>
        /// <param name="maxTexts">Maximum texts count</param>
        private static void WriteoutEntry(StreamWriter sWriter, ContactDataInfo entry, int index, int maxNumbers, int maxTexts)
        {
            sWriter.Write(index);
            sWriter.Write("{0}{1}",","
                , (EntrySource.Phone == entry.EntrySource || EntrySource.SIM == entry.EntrySource) ? entry.LocEntrySource : string.Empty);
            sWriter.Write("{0}{1}",","
                , EncloseInQuotes(entry.FullName));

            for (short i = 0; i < maxNumbers; ++i)
            {
                sWriter.Write(",");

                // Entries with fewer values than the maximum still write the commas, so every row
                // has the same column count as the header. Values past the maximum are dropped.
                if (i < entry.PhoneNums.Count)
                {
                    // The type's short name is prefixed to the value. TypesDB.DB is indexed by the
                    // type, so an unknown type throws and ends the export.
                    sWriter.Write(EncloseInQuotes(string.Format("{0}{1}",
                        TypesDB.DB[entry.PhoneNums[i].Type].ShortName, entry.PhoneNums[i].Value)));
                }
            }

            for (short i = 0; i < maxTexts; ++i)
            {
                sWriter.Write(",");

                if (i < entry.TextFields.Count)
                {
                    sWriter.Write(EncloseInQuotes(string.Format("{0}{1}",
                        TypesDB.DB[entry.TextFields[i].Type].ShortName, entry.TextFields[i].Value)));
                }
            }

            sWriter.WriteLine(); 
        }
        /// <summary>
        /// Exports contacts from SIM to CSV
        /// </summary>
        /// <param name="aggContacts">Aggregated contacts array</param>
        /// <param name="maxNumbers">Maximum numbers</param>
        /// <param name="maxTexts">Maximum texts</param>
        /// <param name="fileName">CSV file name</param>
        /// <param name="encoding">To CSV export</param>
        public static void ExportToCSV(
            IList<ContactDataInfo> aggContacts, 
            int maxNumbers,
            int maxTexts,
            string fileName, Encoding encoding)
        {
            // With no contacts or no file name, nothing is written and no file is created.
            if (null == aggContacts || 0 == aggContacts.Count || string.IsNullOrEmpty(fileName))
            {
                return;
            }
            StreamWriter sWriter = null;
            try
            {
                // Any existing file is overwritten.
                sWriter = new StreamWriter(fileName, false, encoding);

                PrepareTitle(sWriter, maxNumbers, maxTexts);

                for (int index = 0, count = aggContacts.Count; index < count; ++index)
                {
                    WriteoutEntry(sWriter, aggContacts[index], index + 1, maxNumbers, maxTexts);
                }

            }
            catch (Exception ex)
            {
                // On failure, the error is logged and shown, and a partly written file stays on
                // disk.
                EventLogger.WriteEntry("CM/ RM", string.Format("Message:\r\n{0}\r\nStackTrace:\r\n{1}", ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format("{0}: {1}",Resources.g_strFailedToExportToCSVDueTo, ex.Message), 
                    Resources.g_strExportFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (null != sWriter)
                {
                    sWriter.Close();
                    sWriter = null;
                }
            }
        }
    }
}
