/*
 * Reads and writes report settings files. Load parses a file and Read turns its root into a
 * SectWrapContainer. Save builds a new document from FieldsToXml and LogoToXml. FileSettings
 * locates the program's file and the user's file, and the first time the user's file is requested
 * it is made from the program's file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using ContentManager.Configuration;
using ReportManager.ReportParsers;

namespace ReportManager
{
    /// <summary>
    /// The report settings files (.ufsf): the default fields section and logo section of a report,
    /// kept as the report's XML keeps them (see ReportMgr), under a &lt;report_settings&gt; root.
    /// </summary>
    public static class XmlSettings
    {
        /// <summary>
        /// The sections of the file; empty ones when there is no such file.
        /// </summary>
        public static SectWrapContainer Load(string file)
        {
            // A missing file gives empty sections with no error, while a malformed file makes
            // doc.Load throw.
            if (!File.Exists(file))
                return new SectWrapContainer();
            var doc = new XmlDocument();
            doc.Load(file);
            return Read(doc.DocumentElement);
        }

        /// <summary>
        /// Reads and parses the whole file, and so does each call to LoadFields.
        /// </summary>
        public static LogoSectWrapper LoadLogo(string file)
        {
            return Load(file).LogoSectWrapper;
        }

        public static FieldSectWrapper LoadFields(string file)
        {
            return Load(file).FieldSectWrapper;
        }

        public static void Save(string file, SectWrapContainer container)
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("report_settings"));
            // Fields are written before the logo. Read finds both sections by name, so their order
            // does not affect reading.
            root.AppendChild(FieldsToXml(doc, container.FieldSectWrapper));
            root.AppendChild(LogoToXml(doc, container.LogoSectWrapper));
            doc.Save(file);
        }

        /// <summary>
        /// The fields and logo sections under the root; empty ones for those it lacks.
        /// </summary>
        internal static SectWrapContainer Read(XmlElement root)
        {
            var container = new SectWrapContainer();
            // The indexer returns the first child element with that name, or null when there is
            // none.
            var fields = root[ReportMgr.FieldsSection];
            if (fields != null)
            {
                // GetAttribute gives an empty string for a missing attribute, so a missing title
                // reads as empty.
                container.FieldSectWrapper.Title = fields.GetAttribute("title");
                foreach (XmlElement row in fields.SelectNodes("row"))
                {
                    // A missing type gives FieldType.B, and an unknown type name makes Enum.Parse
                    // throw. Mandatory is true only for the exact text "true". Visible is false
                    // only for the exact text "false", so a missing attribute means visible.
                    var field = new FieldSection
                    {
                        Name = row.GetAttribute("name"),
                        Info = row.GetAttribute("value"),
                        Type = row.HasAttribute("type") ? (FieldType)Enum.Parse(typeof(FieldType), row.GetAttribute("type")) : FieldType.B,
                        Mandatory = row.GetAttribute("mandatory") == "true",
                        Visible = row.GetAttribute("visible") != "false"
                    };
                    foreach (XmlElement item in row.SelectNodes("item"))
                        field.ComboValuesList.Add(new ComboItem(item.GetAttribute("name"), item.GetAttribute("selected") == "true"));
                    container.FieldSectWrapper.Add(field);
                }
            }
            var logo = root[ReportMgr.LogoSection];
            if (logo != null)
            {
                // Each logo property found as an attribute is converted from invariant text, and
                // properties without an attribute keep their defaults.
                foreach (var property in LogoSectWrapper.Properties.Where(p => logo.HasAttribute(p.Name)))
                    property.SetValue(container.LogoSectWrapper, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(logo.GetAttribute(property.Name)));
                if (logo["image"] != null)
                    container.LogoSectWrapper.LogoImage = Image.FromStream(new MemoryStream(Convert.FromBase64String(logo["image"].InnerText)));
            }
            return container;
        }

        internal static XmlElement FieldsToXml(XmlDocument doc, FieldSectWrapper fields)
        {
            var section = doc.CreateElement(ReportMgr.FieldsSection);
            section.SetAttribute("title", fields.Title);
            foreach (var field in fields)
            {
                var row = (XmlElement)section.AppendChild(doc.CreateElement("row"));
                row.SetAttribute("name", field.Name);
                row.SetAttribute("value", field.Info);
                row.SetAttribute("type", field.Type.ToString());
                // XmlConvert writes "true" or "false" in lower case, which is exactly what Read
                // compares against.
                row.SetAttribute("mandatory", XmlConvert.ToString(field.Mandatory));
                row.SetAttribute("visible", XmlConvert.ToString(field.Visible));
                foreach (var comboItem in field.ComboValuesList)
                {
                    var item = (XmlElement)row.AppendChild(doc.CreateElement("item"));
                    item.SetAttribute("name", comboItem.Name);
                    item.SetAttribute("selected", XmlConvert.ToString(comboItem.IsSelected));
                }
            }
            return section;
        }

        internal static XmlElement LogoToXml(XmlDocument doc, LogoSectWrapper logo)
        {
            var section = doc.CreateElement(ReportMgr.LogoSection);
            // Image properties are skipped here and written as the child element below. Invariant
            // text keeps numbers culture-independent, so 1.5 stays "1.5" rather than "1,5".
            foreach (var property in LogoSectWrapper.Properties.Where(p => p.PropertyType != typeof(Image)))
                section.SetAttribute(property.Name, TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(logo)));
            if (logo.LogoImage != null)
            {
                var png = new MemoryStream();
                // The logo is always stored as base64 PNG, whatever its original format.
                logo.LogoImage.Save(png, ImageFormat.Png);
                section.AppendChild(doc.CreateElement("image")).InnerText = Convert.ToBase64String(png.ToArray());
            }
            return section;
        }
    }

    /// <summary>
    /// Where the report settings are kept.
    /// </summary>
    public static class FileSettings
    {
        /// <summary>
        /// The program's default settings, beside the program.
        /// </summary>
        public static FileInfo System
        {
            // Located in the program's base directory.
            get { return new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportSettings.ufsf")); }
        }

        /// <summary>
        /// The user's settings, in the user's application data folder; a copy of the defaults until
        /// the user saves their own.
        /// </summary>
        public static FileInfo User
        {
            get
            {
                // The file sits in a folder named after AppConfig.Title inside the user's
                // application data folder.
                var user = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppConfig.Title, "ReportSettings.ufsf"));
                if (!user.Exists)
                {
                    user.Directory.Create();
                    // The copy is made by loading and saving. When the program's file is missing,
                    // Load gives empty sections, so the user's file gets empty sections too.
                    XmlSettings.Save(user.FullName, XmlSettings.Load(System.FullName));
                    // FileInfo caches its state, so Refresh is needed before Exists reports the
                    // new file.
                    user.Refresh();
                }
                return user;
            }
        }
    }
}
