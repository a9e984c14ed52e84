/*
 * Tests the backup report on two levels. ReportTests works on ReportMgr and the settings helpers
 * directly. It writes a report XML with a fields section, phone properties and SIM properties into
 * a new pack's Backup folder, then extracts, renders, changes, exports and saves it.
 * ReportPageTests opens the same pack in a main window and drives BackupReportPage and its
 * dialogs, checking that what the page shows matches the Report.html written beside the XML. Both
 * constructors point XDG_CONFIG_HOME at a new temporary folder, so the user settings one test
 * writes never reach another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.GridEX;
using Pages;
using Pages.Report;
using Pages.Report.Forms;
using ReportManager;
using ReportManager.ReportParsers;
using Utilities;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Holds a row marked not visible, an enumerated row whose value is one of its items, and
        /// two property sections. Tests can therefore see which rows reach tables and HTML.
        /// </summary>
        internal const string Report = @"<reports>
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
        internal static string NewReportPack()
        {
            var pack = Ui.NewPack();
            var dir = Directory.CreateDirectory(Path.Combine(pack, "Backup"));
            // Report.xml in Backup is where LoadReport and the page both look for the report.
            File.WriteAllText(Path.Combine(dir.FullName, "Report.xml"), Report);
            return pack;
        }

        static ReportMgr LoadReport()
        {
            return new ReportMgr(Path.Combine(NewReportPack(), "Backup", "Report.xml"));
        }

        internal static LogoSectWrapper Logo()
        {
            // The image is 40 by 20 but is drawn at 20 by 10, so the tests can tell the stored
            // picture from the logo's drawn size.
            var image = new Bitmap(40, 20);
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.Red);
            // The text contains angle brackets so the HTML tests can see it escaped.
            return new LogoSectWrapper { ShowLogo = true, LogoImage = image, LogoWidth = 20, LogoHeight = 10, LogoAlignment = eDivAlign.Right, ShowTextAboveLogo = true, TextAboveLogo = "Lab <1>", AboveLogoFontSize = 20 };
        }

        [Fact]
        public void ReportSectionsAreExtractedAsTitledTablesOfTheirShownRows()
        {
            // Four names are asked for, and the last one matches no section.
            var sections = LoadReport().ExtractSection(ReportMgr.FieldsSection, ReportMgr.PropertiesSection, ReportMgr.PropertiesSimSection, "none");

            // Each result pairs a title, in First, with an array of tables, in Second.
            Assert.Equal(new object[] { "Case details", "Phone properties", "SIM properties" }, sections.Take(3).Select(s => s.First));
            var fields = ((DataTable[])sections[0].Second).Single();
            // The row marked not visible is left out, and the enumerated row keeps its value
            // rather than its selected item.
            Assert.Equal(new[] { "Examiner|Jane Roe", "Evidence|SIM card" }, fields.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            Assert.Equal(2, ((DataTable[])sections[1].Second)[0].Rows.Count);
            // A section that is not found gives null in its slot instead of being dropped.
            Assert.Null(sections[3]);
        }

        [Fact]
        public void ReportHtmlShowsTheSectionsInOrderAndFollowsInsertAndRemove()
        {
            var report = LoadReport();
            // ToString renders the whole report as HTML.
            var html = report.ToString();
            Assert.True(html.IndexOf("Case details") < html.IndexOf("Phone properties") && html.IndexOf("Phone properties") < html.IndexOf("SIM properties"));
            Assert.Contains("<td>Examiner</td><td>Jane Roe</td>", html);
            Assert.DoesNotContain("Secret", html);

            var fields = new FieldSectWrapper { Title = "Case" };
            fields.Add(new FieldSection { Name = "Officer", Info = "A & B\nC" });
            // Inserting a fields section replaces the one read from the XML, which is why the
            // original examiner value disappears below.
            report.InsertFieldSection(fields);
            report.InsertLogoSection(Logo());
            html = report.ToString();
            Assert.DoesNotContain("Jane Roe", html);
            // Field text is HTML-escaped and a newline becomes a br tag.
            Assert.Contains("<td>Officer</td><td>A &amp; B<br>C</td>", html);
            // Order in the page: the text above the logo, then the logo image, then the fields.
            Assert.True(html.IndexOf("Lab &lt;1&gt;") < html.IndexOf("<img src=\"Logo.png\"") && html.IndexOf("Logo.png") < html.IndexOf("Officer"));
            Assert.Contains("font-size:20pt", html);
            // The XML of the inserted section has the new field as its first row.
            Assert.Equal("Officer", report.FieldsSectionToXml()["row"].GetAttribute("name"));

            ReportMgr print;
            // Print gets a copy whose logo source is an absolute file URI under the given folder;
            // the report itself keeps the relative path.
            Assert.True(report.ModifyReportForPrint(new DirectoryInfo("/tmp/r"), out print));
            Assert.Contains("<img src=\"file:///tmp/r/Logo.png\"", print.ToString());
            Assert.Contains("<img src=\"Logo.png\"", report.ToString());

            // After both removals the HTML holds neither section and no fields element is left.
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
            // The PNG is written at LogoWidth by LogoHeight, 20 by 10, not at the 40 by 20 of the
            // image.
            Assert.True(ReportMgr.GenerateLogoPngFile(logo, Path.Combine(dir, "Logo.png")));
            using (var png = new Bitmap(Path.Combine(dir, "Logo.png")))
                Assert.Equal(new Size(20, 10), png.Size);
            Assert.True(ReportMgr.GenerateLogoHtmlFile(logo, "Logo.png", Path.Combine(dir, "Logo.htm")));
            // Right alignment becomes the align attribute of the div around the image.
            Assert.Contains("<div align=\"right\"><img src=\"Logo.png\"", File.ReadAllText(Path.Combine(dir, "Logo.htm")));

            // A logo without a picture needs no file.
            Assert.True(ReportMgr.GenerateLogoPngFile(new LogoSectWrapper { ShowTextBelowLogo = true }, Path.Combine(dir, "None.png")));
            // Generating still reports success when nothing is written.
            Assert.False(File.Exists(Path.Combine(dir, "None.png")));
        }

        [Fact]
        public void ASectionOfMoreThan26ColumnsIsExportedOnPastZ()
        {
            // 27 columns, one more than the letters A to Z.
            var table = new DataTable();
            for (int i = 1; i <= 27; i++)
                table.Columns.Add("C" + i);
            table.Rows.Add(Enumerable.Range(1, 27).Select(i => (object)("v" + i)).ToArray());
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.AddWorkbook().Sheets[1];
                // Started at row 1, the title, the header row and one value row fill rows 1 to 3,
                // and 4 is returned.
                Assert.Equal(4, ExcelExporter.ExportReport(sheet, 1, SystemFonts.DefaultFont, "Wide", table));
                // The 27th column lands in AA, so column names continue past Z.
                Assert.Equal(new object[] { "Wide", "C26", "v26", "C27", "v27" }, new[] { "A1", "Z2", "Z3", "AA2", "AA3" }.Select(c => Ui.Cell(sheet, c)));
            }
        }

        [Fact]
        public void SettingsAreSavedAndLoadedAgain()
        {
            var file = Path.Combine(Ui.NewPack(), "Settings.ufsf");
            // The container's FieldSectWrapper is already there without being set.
            var saved = new SectWrapContainer { LogoSectWrapper = Logo() };
            saved.FieldSectWrapper.Title = "Case";
            saved.FieldSectWrapper.Add(new FieldSection { Name = "Examiner", Info = "Line 1\r\nLine 2", Mandatory = true });
            // Created as Combo, the type reads back as E after loading.
            var list = new FieldSection { Name = "Evidence", Type = FieldType.Combo, Visible = false };
            list.ComboValuesList.Add(new ComboItem("Phone", true));
            list.ComboValuesList.Add(new ComboItem("SIM", false));
            saved.FieldSectWrapper.Add(list);
            XmlSettings.Save(file, saved);

            var loaded = XmlSettings.Load(file);
            // The fields compare equal after the round trip, including the line break in Info and
            // the combo items with their selection.
            Assert.True(saved.FieldSectWrapper.Equals(loaded.FieldSectWrapper));
            Assert.Equal(FieldType.E, loaded.FieldSectWrapper[1].Type);
            // The image comes back at its stored 40 by 20 size and colour.
            Assert.Equal(new Size(40, 20), loaded.LogoSectWrapper.LogoImage.Size);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)loaded.LogoSectWrapper.LogoImage).GetPixel(5, 5).ToArgb());
            // The containers differ only through the loaded image; once the saved image is put
            // back, they compare equal.
            Assert.NotEqual(saved, loaded);
            loaded.LogoSectWrapper.LogoImage = saved.LogoSectWrapper.LogoImage;
            Assert.Equal(saved, loaded);

            // No file: empty sections. The user's file starts as a copy of the program's.
            Assert.Empty(XmlSettings.Load(file + ".none").FieldSectWrapper);
            Assert.True(XmlSettings.LoadFields(FileSettings.System.FullName).Equals(XmlSettings.LoadFields(FileSettings.User.FullName)));
            Assert.NotEmpty(XmlSettings.LoadFields(FileSettings.User.FullName));
        }
    }

    /// <summary>
    /// Runs the report page in a main window over the pack that NewReportPack makes.
    /// </summary>
    public class ReportPageTests : PageTests<BackupReportPage>
    {
        private readonly string pack;

        public ReportPageTests()
        {
            // Set before the window opens, so the page reads user settings from a new folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "PagesTestConfig-" + Guid.NewGuid().ToString("N")));
            pack = ReportTests.NewReportPack();
            form = new MainForm();
            form.Show();
            page = form.Pages.OfType<BackupReportPage>().Single();
            // Tests start only once the page reports that it can be used.
            Ui.WaitFor(() => page.PageAccessible);
        }

        private string Html
        {
            // The HTML the engine writes next to Report.xml; the tests compare the shown text with
            // it.
            get { return File.ReadAllText(Path.Combine(pack, "Backup", "Report.html")); }
        }

        /// <summary>
        /// What the report's browser shows; the print browser's when print is set.
        /// </summary>
        private string Shown(bool print = false)
        {
            // The report's box is a direct child of the page and the print box sits deeper, so
            // comparing the parent against print picks one of them.
            return Ui.All(page).OfType<TextBox>().Single(t => (t.Parent == page) != print).Text;
        }

        private static void Click(Control root, string name)
        {
            Ui.Find<Button>(root, name).PerformClick();
        }

        [Fact]
        public void ReportIsShownFromTheHtmlTheEngineWrote()
        {
            Assert.Equal(Html, Shown());
            Assert.Contains("<td>Examiner</td><td>Jane Roe</td>", Html);
            // The page is listed among the window's accessible pages.
            Assert.Contains(page, form.Pages.Where(p => p.PageAccessible));
        }

        [Fact]
        public void ReportDetailsApplyTheEditedFieldsAndTheDefaultLogo()
        {
            // The logo is saved as the user's default, so Restore default logo in the dialog picks
            // it up.
            var defaults = XmlSettings.Load(FileSettings.User.FullName);
            defaults.LogoSectWrapper = ReportTests.Logo();
            XmlSettings.Save(FileSettings.User.FullName, defaults);
            var messages = new List<string>();
            string refused = null;
            Ui.Answer<ReportDetails>(dialog =>
            {
                var panel = Ui.Find<Panel>(dialog, "m_FieldsGridPanel");
                // The first editable text box in the fields panel belongs to the mandatory
                // examiner row.
                var examiner = Ui.All(panel).OfType<TextBox>().First(t => !t.ReadOnly);
                examiner.Text = "";
                using (Ui.CloseMessageBox(messages))
                    Click(dialog, "m_btnApplyFields");
                refused = Shown();

                // The "..." editor fills the examiner; the list takes its first item.
                Ui.Answer(editor =>
                {
                    var box = editor as EditBoxForm;
                    // Any window other than the editor is passed on.
                    if (box == null)
                        return false;
                    box.m_TextBox.Text = "John Doe";
                    box.AcceptButton.PerformClick();
                    return true;
                });
                // The first button in the panel is the one that opens that editor.
                Ui.All(panel).OfType<Button>().First().PerformClick();
                Ui.All(panel).OfType<ComboBox>().Single().SelectedIndex = 0;
                // Tab 1 holds the logo controls.
                Ui.Find<TabControl>(dialog).SelectedIndex = 1;
                Click(dialog, "m_btnRestoreDefaultLogo");
                Click(dialog, "m_btnApplyAll");
                Click(dialog, "m_CloseBtn");
            });
            // The page's only toolbar item opens the dialog.
            page.DefaultPageToolBarItems.Single().PerformClick();

            // The single message is the refusal of the empty field.
            Assert.Single(messages);
            Assert.Contains("Jane Roe", refused);
            Assert.Equal(Html, Shown());
            // After Apply all the page shows the new HTML with the typed examiner, the first list
            // item and the default logo.
            Assert.Contains("<td>Examiner</td><td>John Doe</td>", Html);
            Assert.Contains("<td>Evidence</td><td>Phone</td>", Html);
            Assert.Contains("Lab &lt;1&gt;", Html);
            Assert.Contains("<img src=\"Logo.png\"", Html);
            // Logo.png is written at the logo's drawn size, not the image's.
            using (var logo = new Bitmap(Path.Combine(pack, "Backup", "Logo.png")))
                Assert.Equal(new Size(20, 10), logo.Size);
        }

        [Fact]
        public void RemoveLogoAndRemoveFieldsTakeThemOutOfTheReport()
        {
            // ApplyLogoDetails changes the report the page shows.
            page.ApplyLogoDetails(ReportTests.Logo());
            Assert.Contains("Lab &lt;1&gt;", Shown());

            // Each remove takes out only its own section, and the property sections stay.
            Ui.MenuItem(page, "removeLogoToolStripMenuItem").PerformClick();
            Assert.DoesNotContain("Lab", Shown());
            Assert.Contains("Jane Roe", Shown());
            Ui.MenuItem(page, "removeTextFieldsToolStripMenuItem").PerformClick();
            Assert.DoesNotContain("Jane Roe", Shown());
            Assert.Contains("Phone properties", Shown());
            Assert.Equal(Html, Shown());
        }

        [Fact]
        public void PrintAndPreviewHandThePreparedReportToThePrintBrowser()
        {
            page.ApplyLogoDetails(ReportTests.Logo());
            // The absolute URI of Logo.png, which the print copy uses in place of the relative
            // path.
            var logo = new Uri(Path.Combine(pack, "Backup", "Logo.png")).AbsoluteUri;

            // Preview fills the print box with the prepared copy.
            Ui.MenuItem(page, "menuPrintPreview").PerformClick();
            Assert.Contains("<img src=\"" + logo + "\"", Shown(true));
            Assert.Contains("Jane Roe", Shown(true));

            // A change made after the preview shows in the next print, so each print is prepared
            // again from the current report.
            page.ApplyFieldsDetails(new FieldSectWrapper { Title = "Printed" });
            Ui.MenuItem(page, "menuPrint").PerformClick();
            Assert.Contains("<h3>Printed</h3>", Shown(true));
            // The shown report still keeps the relative logo path.
            Assert.Contains("<img src=\"Logo.png\"", Shown());
        }

        [Fact]
        public void ExportXmlSavesTheReportWithItsFieldsSectionUnderReports()
        {
            var fields = new FieldSectWrapper { Title = "Exported" };
            fields.Add(new FieldSection { Name = "Officer", Info = "A. Smith" });
            page.ApplyFieldsDetails(fields);
            var file = Path.Combine(pack, "Export.xml");

            // ChooseFile answers the save dialog with this path.
            using (Ui.ChooseFile(file))
                Ui.MenuItem(page, "menuExportXml").PerformClick();

            var doc = new XmlDocument();
            doc.Load(file);
            var sections = doc.DocumentElement.ChildNodes.OfType<XmlElement>().Select(e => e.Name).ToList();
            // The root holds the fields section first, then the two property sections.
            Assert.Equal(new[] { ReportMgr.FieldsSection, ReportMgr.PropertiesSection, ReportMgr.PropertiesSimSection }, sections);
            Assert.Equal("Exported", doc.DocumentElement[ReportMgr.FieldsSection].GetAttribute("title"));
            Assert.Equal("A. Smith", doc.DocumentElement[ReportMgr.FieldsSection]["row"].GetAttribute("value"));
        }

        [Fact]
        public void ExportToExcelWritesEachSectionUnderItsHeaderWithABlankRowBetween()
        {
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.AddWorkbook().Sheets[1];
                Assert.True(page.InternalExportExcel(sheet, ExportType.ExportAll));

                // Rows 1 to 14 of columns A and B, joined with a bar so that an empty cell shows
                // as nothing beside it.
                var column = Enumerable.Range(1, 14).Select(row => Convert.ToString(Ui.Cell(sheet, "A" + row)) + "|" + Convert.ToString(Ui.Cell(sheet, "B" + row))).ToList();
                // Each section is its title, a Name and Value header, its rows, then a blank row;
                // the hidden field is left out.
                Assert.Equal(new[]
                {
                    "Case details|", "Name|Value", "Examiner|Jane Roe", "Evidence|SIM card", "|",
                    "Phone properties|", "Name|Value", "Model|X100", "IMEI|3540001", "|",
                    "SIM properties|", "Name|Value", "ICCID|8901260", "|"
                }, column);
                Assert.Equal("Backup report", sheet.Name);
            }
        }

        /// <summary>
        /// Opens Report settings from the main window's menu and runs the steps in it.
        /// </summary>
        private void InReportSettings(Action<ReportSettings> steps)
        {
            // Kept so that the closing answer can check that the dialog ended with OK.
            ReportSettings shown = null;
            Ui.Answer<ReportSettings>(dialog =>
            {
                shown = dialog;
                steps(dialog);
            });
            // Closed after OK, the form asks under Mono whether to save (Mono gives the close the reason
            // UserClosing): No, it is saved.
            using (Ui.Answer(box =>
            {
                // Any other window, or a close without OK, is passed on.
                if (shown == null || shown.DialogResult != DialogResult.OK || !box.GetType().FullName.Contains("MessageBox"))
                    return false;
                box.DialogResult = DialogResult.No;
                return true;
            }))
                ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "&Report settings...").PerformClick();
        }

        private static void Menu(ReportSettings dialog, string name)
        {
            // Searches the items of every top-level menu by name.
            Ui.Find<MenuStrip>(dialog).Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Name == name).PerformClick();
        }

        /// <summary>
        /// Selects the row, whose cell the grid then edits; ends the edit as leaving the grid does.
        /// </summary>
        private static void Select(GridEX grid, int row)
        {
            grid.SelectedItems.Clear();
            grid.SelectedItems.Add(row);
            // Pumping lets the grid act on the new selection before the edit is ended.
            Ui.Pump();
            grid.UpdateData();
        }

        [Fact]
        public void ReportSettingsEditTheFieldsAndTheLogoAndSaveThemForTheUserAndInAUfsfFile()
        {
            // A 600 by 300 image, wider than the limit typed below.
            var image = Path.Combine(pack, "Big.png");
            using (var bitmap = new Bitmap(600, 300))
                bitmap.Save(image, ImageFormat.Png);
            var ufsf = Path.Combine(pack, "Mine");
            var messages = new List<string>();
            InReportSettings(dialog =>
            {
                var fields = Ui.Find<GridEX>(dialog, "_FieldsJanusGrid");
                var values = Ui.Find<GridEX>(dialog, "_ComboValuesGrid");
                // Adds a field at row 4 and names it, deletes row 3, then moves row 2 up; the
                // saved order below shows the result.
                Click(dialog, "btnAddField");
                Select(fields, 4);
                ((FieldSection)fields.GetRow(4).DataRow).Name = "Officer";
                Select(fields, 3);
                Click(dialog, "btnDeleteField");
                Select(fields, 2);
                Click(dialog, "buttonMoveFieldUp");
                Ui.Pump();
                // On the combo values of the selected field: one is added and named at row 2, then
                // row 1 is deleted.
                Click(dialog, "btnAddComboValue");
                Select(values, 2);
                ((ComboItem)values.GetRow(2).DataRow).Name = "Laptop";
                Select(values, 1);
                Click(dialog, "btnDeleteComboValue");

                Ui.Find<TabControl>(dialog).SelectedIndex = 1;
                Ui.Find<CheckBox>(dialog, "m_ShowLogoCheckBox").Checked = true;
                using (Ui.ChooseFile(image))
                using (Ui.CloseMessageBox(messages))
                    Click(dialog, "btnAddLogo");
                // With the ratio kept, a width limit of 300 on the 600 by 300 image gives a height
                // of 150.
                Ui.Find<CheckBox>(dialog, "m_MaintainRatioCheckBox").Checked = true;
                Ui.Find<TextBox>(dialog, "m_XLimitTextBox").Text = "300";
                Ui.Find<CheckBox>(dialog, "m_AboveLogoShowTextCheckBox").Checked = true;
                Ui.Find<TextBox>(dialog, "m_AboveLogoTextBox").Text = "Police lab";
                using (Ui.ChooseFile(ufsf))
                    Menu(dialog, "menuSaveFileAs");
                Click(dialog, "buttonOK");
            });

            Assert.Single(messages);
            var saved = XmlSettings.Load(FileSettings.User.FullName);
            Assert.Equal(new[] { "Examiner", "Evidence", "Case number", "Officer" }, saved.FieldSectWrapper.Select(f => f.Name));
            Assert.Equal(new[] { "Phone", "Laptop" }, saved.FieldSectWrapper[1].ComboValuesList.Select(i => i.Name));
            var logo = saved.LogoSectWrapper;
            Assert.True(logo.ShowLogo && logo.PreserveRatio && logo.ShowTextAboveLogo);
            // The image keeps its 600 by 300 size; only the drawn size is limited, to 300 by 150.
            Assert.Equal(new[] { 600, 300, 300, 150 }, new[] { logo.LogoImage.Width, logo.LogoImage.Height, logo.LogoWidth, logo.LogoHeight });
            Assert.Equal("Police lab", logo.TextAboveLogo);
            Assert.True(saved.FieldSectWrapper.Equals(XmlSettings.LoadFields(ufsf + ".ufsf")));

            // Restore the program's fields and apply them; then open the saved file again.
            FieldSectWrapper applied = null;
            InReportSettings(dialog =>
            {
                // Restore default loads the program's fields and Apply saves them for the user
                // before the saved file is opened.
                Click(dialog, "btnRestoreDefault");
                Click(dialog, "buttonApply");
                applied = XmlSettings.LoadFields(FileSettings.User.FullName);
                using (Ui.ChooseFile(ufsf + ".ufsf"))
                    Menu(dialog, "menuOpenFile");
                Click(dialog, "buttonOK");
            });

            Assert.True(applied.Equals(XmlSettings.LoadFields(FileSettings.System.FullName)));
            var opened = XmlSettings.Load(FileSettings.User.FullName);
            Assert.True(opened.FieldSectWrapper.Equals(saved.FieldSectWrapper));
            // The opened settings keep the limited logo size as well.
            Assert.Equal(new[] { 300, 150 }, new[] { opened.LogoSectWrapper.LogoWidth, opened.LogoSectWrapper.LogoHeight });
        }

        [Fact]
        public void ReportSettingsThatFailToSaveStayOpenAndAskAgainOnClose()
        {
            var boxes = new List<string>();
            var stayed = false;
            InReportSettings(dialog =>
            {
                var fields = Ui.Find<GridEX>(dialog, "_FieldsJanusGrid");
                // The question is answered Yes; the refusal of a field with no name is closed.
                var answered = new HashSet<Form>();
                using (Ui.Answer(box =>
                {
                    // Each box is recorded only once. A box with more than one button is the save
                    // question and gets Yes; any other box is a refusal and gets OK.
                    if (!box.GetType().FullName.Contains("MessageBox") || !answered.Add(box))
                        return false;
                    var question = Ui.All(box).OfType<Button>().Count() > 1;
                    boxes.Add(question ? "asked" : "refused");
                    box.DialogResult = question ? DialogResult.Yes : DialogResult.OK;
                    return false;
                }))
                {
                    // A new field with no name is refused by Apply, and again by the save that the
                    // close starts.
                    Click(dialog, "btnAddField");
                    Click(dialog, "buttonApply");
                    Ui.Pump();
                    dialog.Close();
                    Ui.Pump();
                    // The dialog is still visible after the failed save.
                    stayed = dialog.Visible;
                }
                // Naming the new field lets OK save.
                Select(fields, 4);
                ((FieldSection)fields.GetRow(4).DataRow).Name = "Officer";
                Click(dialog, "buttonOK");
            });

            // Refused on Apply, asked on close, then refused again on the save that Yes starts.
            Assert.Equal(new[] { "refused", "asked", "refused" }, boxes);
            Assert.True(stayed);
            Assert.Equal("Officer", XmlSettings.Load(FileSettings.User.FullName).FieldSectWrapper.Last().Name);
        }
    }
}
