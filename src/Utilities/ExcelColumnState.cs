namespace Utilities
{
    /// <summary>
    /// A column width or row height that is left as Excel has it.
    /// </summary>
    public enum ExcelColumnState
    {
        NOT_SET = -1,
    }
}
