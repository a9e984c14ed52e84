namespace Pages.Contacts
{
    /// <summary>
    /// Stands in for src/Contacts/CSVExporter.cs until the contacts page brings that file in (it needs
    /// the contacts' model): only the member the calls log's CSV export calls, with the same rule.
    /// Delete this file when CSVExporter.cs compiles.
    /// </summary>
    public static class CSVExporter
    {
        /// <summary>
        /// The field as CSV holds it: quoted, with its quotes doubled, when it has a comma or a quote.
        /// </summary>
        public static string EncloseInQuotes(string _Data)
        {
            if (string.IsNullOrEmpty(_Data))
                return string.Empty;
            if (!_Data.Contains(",") && !_Data.Contains("\""))
                return _Data;
            return "\"" + _Data.Replace("\"", "\"\"") + "\"";
        }
    }
}
