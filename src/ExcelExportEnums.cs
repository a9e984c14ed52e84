/*
 * Names fixed negative alignment codes and two export modes, ExportAll and ExportNameRef.
 */
namespace Pages
{
    public enum ExcelFormatting
    {
        xlBottom = -4107,
        xlCenter = -4108,
        xlJustify = -4130,
        xlLeft = -4131,
        xlRight = -4152,
        xlTop = -4160,
    }

    public enum ExportType
    {
        ExportAll = 0,
        ExportNameRef = 1,
    }
}
