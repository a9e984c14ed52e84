/*
 * Declares callbacks that pass a report field section wrapper or a logo section wrapper to a
 * handler.
 */
namespace Pages.Report.Forms
{
    public delegate void ApplyReportDataDelegate(global::ReportManager.ReportParsers.FieldSectWrapper fieldCtr);

    public delegate void ApplyReportLogoDelegate(global::ReportManager.ReportParsers.LogoSectWrapper logo);
}
