// The backup report's XML, which ReportMgr reads (a file in the pack's Backup folder):
//
//   <reports>
//     <logo ShowLogo="true" LogoWidth="120" ... >          optional: the logo section
//       <image>the picture, PNG in base64</image>
//     </logo>
//     <optional_fields title="Case details">                the fields section
//       <row name="Examiner" value="J. Doe" type="B" mandatory="true" visible="true" />
//       <row name="Evidence" value="Phone" type="E" mandatory="false" visible="true">
//         <item name="Phone" selected="true" />
//         <item name="SIM card" selected="false" />
//       </row>
//     </optional_fields>
//     <properties title="Phone properties">                 the properties section
//       <row name="Model" value="X100" />
//     </properties>
//     <sim_properties title="SIM properties">               the SIM properties section
//       <row name="ICCID" value="8901260" />
//     </sim_properties>
//   </reports>
//
// Each section is a titled list of name/value rows. A field's row also tells its FieldType (B a text,
// E or Combo a list, whose items follow), whether it must be filled, and whether it is shown (a row
// with visible="false" is left out of the HTML and of ExtractSection). The logo section has one
// attribute per LogoSectWrapper property, named as the property (alignments Left, Center or Right),
// and the picture; the report settings files (.ufsf) keep the fields and logo sections the same way.
// The report's HTML shows the sections in the file's order: the logo section as its texts and the
// picture "Logo.png" beside the HTML file, every other section as its title over a table of its rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.UI;
using System.Xml;
using Utilities.Extensions;

namespace ReportManager.ReportParsers
{
    /// <summary>
    /// The backup report: its sections, kept as the report's XML, and its HTML.
    /// </summary>
    public class ReportMgr
    {
        public const string FieldsSection = "optional_fields";
        public const string PropertiesSection = "properties";
        public const string PropertiesSimSection = "sim_properties";
        internal const string LogoSection = "logo";
        private const string LogoFile = "Logo.png";

        private readonly XmlDocument _Report = new XmlDocument();
        /// <summary>
        /// The address of the logo's picture in the HTML.
        /// </summary>
        private readonly string _LogoSrc = LogoFile;

        public ReportMgr(string xmlFile)
        {
            _Report.Load(xmlFile);
        }

        private ReportMgr(ReportMgr report, string logoSrc)
        {
            _Report = (XmlDocument)report._Report.CloneNode(true);
            _LogoSrc = logoSrc;
        }

        private XmlElement Root
        {
            get { return _Report.DocumentElement; }
        }

        /// <summary>
        /// For each section named, its title (First) and a table of its shown rows, Name and Value
        /// (Second, an array of that one table); null for a section that the report lacks.
        /// </summary>
        public List<Pair> ExtractSection(params string[] sections)
        {
            var list = new List<Pair>();
            foreach (var name in sections)
            {
                var section = Root[name];
                if (section == null)
                {
                    list.Add(null);
                    continue;
                }
                var table = new DataTable(name);
                table.Columns.Add("Name");
                table.Columns.Add("Value");
                foreach (var row in ShownRows(section))
                    table.Rows.Add(row.GetAttribute("name"), row.GetAttribute("value"));
                list.Add(new Pair(section.GetAttribute("title"), new[] { table }));
            }
            return list;
        }

        public void RemoveLogoSection()
        {
            Remove(LogoSection);
        }

        public void RemoveFieldsSection()
        {
            Remove(FieldsSection);
        }

        /// <summary>
        /// Puts the logo section first in the report, in place of the one it had.
        /// </summary>
        public void InsertLogoSection(LogoSectWrapper logo)
        {
            RemoveLogoSection();
            Root.PrependChild(XmlSettings.LogoToXml(_Report, logo));
        }

        /// <summary>
        /// Puts the fields section first in the report, after the logo, in place of the one it had.
        /// </summary>
        public void InsertFieldSection(FieldSectWrapper fields)
        {
            RemoveFieldsSection();
            Root.InsertAfter(XmlSettings.FieldsToXml(_Report, fields), Root[LogoSection]);
        }

        /// <summary>
        /// A copy of the fields section, in a document of its own; null when the report has none.
        /// </summary>
        public XmlElement FieldsSectionToXml()
        {
            var fields = Root[FieldsSection];
            return fields == null ? null : (XmlElement)new XmlDocument().ImportNode(fields, true);
        }

        /// <summary>
        /// A copy of the report to print from another folder: its HTML takes the logo from the
        /// report's folder.
        /// </summary>
        public bool ModifyReportForPrint(DirectoryInfo reportDir, out ReportMgr report)
        {
            report = new ReportMgr(this, new Uri(Path.Combine(reportDir.FullName, LogoFile)).AbsoluteUri);
            return true;
        }

        /// <summary>
        /// The same copy as ModifyReportForPrint, for the print preview.
        /// </summary>
        public bool ModifyReportForPrintPreview(DirectoryInfo reportDir, out ReportMgr report)
        {
            return ModifyReportForPrint(reportDir, out report);
        }

        /// <summary>
        /// The report's HTML.
        /// </summary>
        public override string ToString()
        {
            var body = new StringBuilder();
            foreach (var section in Root.ChildNodes.OfType<XmlElement>())
            {
                if (section.Name == LogoSection)
                {
                    body.Append(LogoHtml(XmlSettings.Read(Root).LogoSectWrapper, _LogoSrc));
                    continue;
                }
                body.AppendFormat("<h3>{0}</h3>\n<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n", Encode(section.GetAttribute("title")));
                foreach (var row in ShownRows(section))
                    body.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>\n", Encode(row.GetAttribute("name")), Encode(row.GetAttribute("value")));
                body.Append("</table>\n");
            }
            return Html(body.ToString());
        }

        /// <summary>
        /// Writes the logo's picture, at the logo's size when it has one, as a PNG file. True when
        /// written, or when the logo shows no picture.
        /// </summary>
        public static bool GenerateLogoPngFile(LogoSectWrapper logo, string pngFile)
        {
            if (!logo.ShowLogo || logo.LogoImage == null)
                return true;
            try
            {
                using (var png = logo.LogoWidth > 0 && logo.LogoHeight > 0 ? new Bitmap(logo.LogoImage, logo.LogoWidth, logo.LogoHeight) : new Bitmap(logo.LogoImage))
                    png.Save(pngFile, ImageFormat.Png);
                return true;
            }
            catch (Exception ex)
            {
                Logger.EventLogger.WriteEntry("CM/ RM", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Writes an HTML page of the logo section alone, its picture at the address pngSrc (none when
        /// empty).
        /// </summary>
        public static bool GenerateLogoHtmlFile(LogoSectWrapper logo, string pngSrc, string htmlFile)
        {
            return ExFiles.ToFile(htmlFile, Html(LogoHtml(logo, pngSrc)));
        }

        private void Remove(string name)
        {
            var section = Root[name];
            if (section != null)
                Root.RemoveChild(section);
        }

        private static IEnumerable<XmlElement> ShownRows(XmlElement section)
        {
            return section.SelectNodes("row").Cast<XmlElement>().Where(row => row.GetAttribute("visible") != "false");
        }

        private static string LogoHtml(LogoSectWrapper logo, string pngSrc)
        {
            var html = new StringBuilder();
            if (logo.ShowTextAboveLogo)
                html.Append(TextHtml(logo.TextAboveLogo, logo.AboveLogoFontName, logo.AboveLogoFontSize, logo.AboveLogoTextAlignment));
            if (logo.ShowLogo && logo.LogoImage != null && !string.IsNullOrEmpty(pngSrc))
                html.AppendFormat("<div align=\"{0}\"><img src=\"{1}\" alt=\"\"></div>\n", logo.LogoAlignment.ToString().ToLowerInvariant(), Encode(pngSrc));
            if (logo.ShowTextBelowLogo)
                html.Append(TextHtml(logo.TextBelowLogo, logo.BelowLogoFontName, logo.BelowLogoFontSize, logo.BelowLogoTextAlignment));
            return html.ToString();
        }

        private static string TextHtml(string text, string font, int size, eDivAlign align)
        {
            return string.Format("<div align=\"{0}\" style=\"font-family:'{1}'; font-size:{2}pt\">{3}</div>\n", align.ToString().ToLowerInvariant(), Encode(font), size, Encode(text));
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text).Replace("\n", "<br>");
        }

        private static string Html(string body)
        {
            return "<html>\n<head><meta charset=\"utf-8\"></head>\n<body>\n" + body + "</body>\n</html>\n";
        }
    }
}
