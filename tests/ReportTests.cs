using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using ReportManager;
using ReportManager.ReportParsers;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        const string Report = @"<reports>
  <optional_fields title='Case details'>
    <row name='Examiner' value='Jane Roe' type='B' mandatory='true' visible='true' />
    <row name='Evidence' value='SIM card' type='E' mandatory='false' visible='true'><item name='Phone' selected='true' /><item name='SIM card' selected='false' /></row>
    <row name='Secret' value='hidden' type='B' mandatory='false' visible='false' />
  </optional_fields>
  <properties title='Phone properties'><row name='Model' value='X100' /><row name='IMEI' value='3540001' /></properties>
  <sim_properties title='SIM properties'><row name='ICCID' value='8901260' /></sim_properties>
</reports>";

        public ReportTests()
        {
            // The user's report settings go to a folder of the test's own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "PagesTestConfig-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// A new pack holding the report above in its Backup folder.
        /// </summary>
        static string NewReportPack()
        {
            var pack = Ui.NewPack();
            var dir = Directory.CreateDirectory(Path.Combine(pack, "Backup"));
            File.WriteAllText(Path.Combine(dir.FullName, "Report.xml"), Report);
            return pack;
        }

        static ReportMgr LoadReport()
        {
            return new ReportMgr(Path.Combine(NewReportPack(), "Backup", "Report.xml"));
        }

        static LogoSectWrapper Logo()
        {
            var image = new Bitmap(40, 20);
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.Red);
            return new LogoSectWrapper { ShowLogo = true, LogoImage = image, LogoWidth = 20, LogoHeight = 10, LogoAlignment = eDivAlign.Right, ShowTextAboveLogo = true, TextAboveLogo = "Lab <1>", AboveLogoFontSize = 20 };
        }

        [Fact]
        public void ReportSectionsAreExtractedAsTitledTablesOfTheirShownRows()
        {
            var sections = LoadReport().ExtractSection(ReportMgr.FieldsSection, ReportMgr.PropertiesSection, ReportMgr.PropertiesSimSection, "none");

            Assert.Equal(new object[] { "Case details", "Phone properties", "SIM properties" }, sections.Take(3).Select(s => s.First));
            var fields = ((DataTable[])sections[0].Second).Single();
            Assert.Equal(new[] { "Examiner|Jane Roe", "Evidence|SIM card" }, fields.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            Assert.Equal(2, ((DataTable[])sections[1].Second)[0].Rows.Count);
            Assert.Null(sections[3]);
        }

        [Fact]
        public void ReportHtmlShowsTheSectionsInOrderAndFollowsInsertAndRemove()
        {
            var report = LoadReport();
            var html = report.ToString();
            Assert.True(html.IndexOf("Case details") < html.IndexOf("Phone properties") && html.IndexOf("Phone properties") < html.IndexOf("SIM properties"));
            Assert.Contains("<td>Examiner</td><td>Jane Roe</td>", html);
            Assert.DoesNotContain("Secret", html);

            var fields = new FieldSectWrapper { Title = "Case" };
            fields.Add(new FieldSection { Name = "Officer", Info = "A & B\nC" });
            report.InsertFieldSection(fields);
            report.InsertLogoSection(Logo());
            html = report.ToString();
            Assert.DoesNotContain("Jane Roe", html);
            Assert.Contains("<td>Officer</td><td>A &amp; B<br>C</td>", html);
            Assert.True(html.IndexOf("Lab &lt;1&gt;") < html.IndexOf("<img src=\"Logo.png\"") && html.IndexOf("Logo.png") < html.IndexOf("Officer"));
            Assert.Contains("font-size:20pt", html);
            Assert.Equal("Officer", report.FieldsSectionToXml()["row"].GetAttribute("name"));

            ReportMgr print;
            Assert.True(report.ModifyReportForPrint(new DirectoryInfo("/tmp/r"), out print));
            Assert.Contains("<img src=\"file:///tmp/r/Logo.png\"", print.ToString());
            Assert.Contains("<img src=\"Logo.png\"", report.ToString());

            report.RemoveLogoSection();
            report.RemoveFieldsSection();
            html = report.ToString();
            Assert.DoesNotContain("Lab", html);
            Assert.DoesNotContain("Officer", html);
            Assert.Null(report.FieldsSectionToXml());
        }

        [Fact]
        public void LogoFilesAreWrittenAtTheLogosSize()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PagesLogo-" + Guid.NewGuid().ToString("N"))).FullName;
            var logo = Logo();
            Assert.True(ReportMgr.GenerateLogoPngFile(logo, Path.Combine(dir, "Logo.png")));
            using (var png = new Bitmap(Path.Combine(dir, "Logo.png")))
                Assert.Equal(new Size(20, 10), png.Size);
            Assert.True(ReportMgr.GenerateLogoHtmlFile(logo, "Logo.png", Path.Combine(dir, "Logo.htm")));
            Assert.Contains("<div align=\"right\"><img src=\"Logo.png\"", File.ReadAllText(Path.Combine(dir, "Logo.htm")));

            // A logo without a picture needs no file.
            Assert.True(ReportMgr.GenerateLogoPngFile(new LogoSectWrapper { ShowTextBelowLogo = true }, Path.Combine(dir, "None.png")));
            Assert.False(File.Exists(Path.Combine(dir, "None.png")));
        }

        [Fact]
        public void SettingsAreSavedAndLoadedAgain()
        {
            var file = Path.Combine(Ui.NewPack(), "Settings.ufsf");
            var saved = new SectWrapContainer { LogoSectWrapper = Logo() };
            saved.FieldSectWrapper.Title = "Case";
            saved.FieldSectWrapper.Add(new FieldSection { Name = "Examiner", Info = "Line 1\r\nLine 2", Mandatory = true });
            var list = new FieldSection { Name = "Evidence", Type = FieldType.Combo, Visible = false };
            list.ComboValuesList.Add(new ComboItem("Phone", true));
            list.ComboValuesList.Add(new ComboItem("SIM", false));
            saved.FieldSectWrapper.Add(list);
            XmlSettings.Save(file, saved);

            var loaded = XmlSettings.Load(file);
            Assert.True(saved.FieldSectWrapper.Equals(loaded.FieldSectWrapper));
            Assert.Equal(FieldType.E, loaded.FieldSectWrapper[1].Type);
            Assert.Equal(new Size(40, 20), loaded.LogoSectWrapper.LogoImage.Size);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)loaded.LogoSectWrapper.LogoImage).GetPixel(5, 5).ToArgb());
            Assert.NotEqual(saved, loaded);
            loaded.LogoSectWrapper.LogoImage = saved.LogoSectWrapper.LogoImage;
            Assert.Equal(saved, loaded);

            // No file: empty sections. The user's file starts as a copy of the program's.
            Assert.Empty(XmlSettings.Load(file + ".none").FieldSectWrapper);
            Assert.True(XmlSettings.LoadFields(FileSettings.System.FullName).Equals(XmlSettings.LoadFields(FileSettings.User.FullName)));
            Assert.NotEmpty(XmlSettings.LoadFields(FileSettings.User.FullName));
        }
    }
}
