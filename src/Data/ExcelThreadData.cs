/*
 * Carries the settings for an Excel job: whether to export, the export type, the target page and
 * the culture, optionally with a data payload.
 */
using System.Globalization;
using System.Windows.Forms;
using Localization.Properties;

namespace Pages.Data
{
    public class ExcelThreadData<T>: ThreadData<T>
    {
        #region Fields

        /// <summary>
        /// Export and EType are fixed at construction, while DataPage stays assignable.
        /// </summary>
        public readonly bool Export;
        public readonly ExportType EType;
        public DataPage DataPage;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the inherited Data untouched; the second constructor also sets it.
        /// </summary>
        public ExcelThreadData(bool export, ExportType eType, DataPage customPage, CultureInfo cultInfo)
        {
            EType = eType;
            Export = export;
            CultInfo = cultInfo;
            DataPage = customPage;
        }
        public ExcelThreadData(bool export,T data, ExportType eType, DataPage customPage, CultureInfo cultInfo)
        {
            Data = data;
            EType = eType;
            Export = export;
            CultInfo = cultInfo;
            DataPage = customPage;
        }
        #endregion
    }
}
