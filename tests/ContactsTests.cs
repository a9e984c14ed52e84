/*
 * Drives the contacts page through its grid, edit form, find form, clipboard and the CSV, Excel
 * and Outlook export and import paths. It also unit-tests ExcelLookUp, ReadParser.SplitName and
 * ContactsContainer.Merge. Each test starts from a fresh pack of four contacts opened on page 4,
 * with the first and third contacts checked. The Contact helper builds test contacts and sorts
 * their entries into phone numbers or text fields by FieldType. Row reads the contact behind a
 * grid row, and Text turns a list of entries into one sorted string so tests can compare it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Janus.Windows.GridEX;
using Microsoft.Office.Interop.Excel;
using Pages;
using Pages.Contacts;
using Parser.Contact;
using SafeTypesDB;
using Utilities;
using Wpf.Other;
using Xunit;

namespace Tests
{
    public class ContactsTests : PageTests<ContactsPage>
    {
        public ContactsTests()
        {
            Ui.NewPack(eType.Contacts, Contacts(), 1, 3);
            Open(4);
        }

        private static ContactDataInfo Contact(string first, string last, EntrySource source, params Entry[] entries)
        {
            // Types ordered before FieldType.TextField become phone numbers and the rest become
            // text fields, so the order of the enum decides which list an entry joins.
            return new ContactDataInfo(new BindingList<Entry>(entries.Where(e => e.Type < FieldType.TextField).ToList()),
                new BindingList<Entry>(entries.Where(e => e.Type >= FieldType.TextField).ToList()), first, last, source);
        }

        private static List<ContactDataInfo> Contacts()
        {
            return new List<ContactDataInfo>
            {
                Contact("Alice", "Smith", EntrySource.Phone, new Entry(FieldType.Mobile, "+15551234"), new Entry(FieldType.Office1, "+15550001"),
                    new Entry(FieldType.Email1, "alice@example.com"), new Entry(FieldType.Notes, "Acme, \"Inc\"")),
                Contact("Bob", "", EntrySource.SIM, new Entry(FieldType.Primary, "+15559876"), new Entry(FieldType.Fax1, "+15559877"),
                    new Entry(FieldType.WebPage, "bob.example.com"), new Entry(FieldType.Residense2, "1 Main St")),
                Contact("Carol", "van Dyke", EntrySource.Phone, new Entry(FieldType.Pager, "555"), new Entry(FieldType.Email2, "carol@example.com")),
                Contact("Dave", "", EntrySource.SIM),
            };
        }

        private ContactDataInfo Row(int position)
        {
            // Grid rows are bound to Aggregated wrappers, and Item is the contact inside.
            return ((Aggregated<ContactDataInfo>)grid.GetRow(position).DataRow).Item;
        }

        private static string Text(IEnumerable<Entry> entries)
        {
            // Each entry becomes "Type=Value", and the results are sorted so the comparison
            // ignores entry order; duplicates are kept.
            return string.Join(" ", entries.Select(e => e.Type + "=" + e.Value).OrderBy(t => t));
        }

        /// <summary>
        /// Clicks the page's menu item while the answer handles the edit form that it opens.
        /// </summary>
        private void Edit(int position, Func<EditContactForm, bool> answer)
        {
            Ui.SelectRow(grid, position);
            var done = false;
            // Because of the && the answer runs only for an EditContactForm, and done becomes true
            // only if it returns true. The assert after the click then proves the edit form
            // actually opened.
            using (Ui.Answer(f => f is EditContactForm && (done = answer((EditContactForm)f))))
                Ui.MenuItem(page, "menuEdit").PerformClick();
            Assert.True(done);
        }

        [Fact]
        public void ListShowsTheContactsAndChecksAndUnchecksTheSelectedRows()
        {
            Assert.Equal(2, page.CountChecked);
            Assert.Equal("Bob", grid.GetRow(1).Cells["Item.FullName"].Text);
            Assert.Equal("SIM", grid.GetRow(1).Cells["Item.LocEntrySource"].Text);
            // Numbers and texts are shown as short type labels with their values, joined by ", ".
            Assert.Equal("Prim:+15559876, Fax:+15559877", grid.GetRow(1).Cells["Numbers"].Text);
            Assert.Equal("Web:bob.example.com, Addr:1 Main St", grid.GetRow(1).Cells["Texts"].Text);

            Ui.Check(grid, 1, true);
            Assert.Equal(3, page.CountChecked);
            Ui.Check(grid, null, false);
            Assert.Equal(0, page.CountChecked);
        }

        [Fact]
        public void EditChangesTheContactOnOkOnly()
        {
            Edit(0, f =>
            {
                Ui.Find<TextBox>(f, "m_FirstNameTextBox").Text = "Alicia";
                // The phone list is a GridEX wrapping a DataGridView. Row 2 lies past Alice's two
                // numbers, so the value typed there becomes a third phone entry, read back at
                // PhoneNums[2].
                var numbers = Ui.Find<DataGridView>(Ui.Find<GridEX>(f, "m_PhoneNumJanusGrid"));
                numbers.CurrentCell = numbers[0, 2];
                numbers.BeginEdit(false);
                numbers.EditingControl.Text = "+15557777";
                numbers.EndEdit();
                Ui.Find<Button>(f, "btnOK").PerformClick();
                return true;
            });
            Assert.Equal("Alicia Smith", Row(0).FullName);
            Assert.Equal("+15557777", Row(0).PhoneNums[2].Value);
            // Accepting an edit marks the pack as needing to be saved.
            Assert.True(page.SerializationRequired);

            Edit(1, f =>
            {
                Ui.Find<TextBox>(f, "m_FirstNameTextBox").Text = "Robert";
                // Cancel throws away the changed first name.
                Ui.Find<Button>(f, "btnCancel").PerformClick();
                return true;
            });
            Assert.Equal("Bob", Row(1).FullName);
        }

        [Fact]
        public void EditRefusesAnEmptyContactAndAReadOnlyPackOpensItReadOnly()
        {
            var boxes = new List<string>();
            Edit(3, f =>
            {
                // Dave has no entries, so clearing his first name leaves an empty contact. OK then
                // shows a message and keeps the form open.
                Ui.Find<TextBox>(f, "m_FirstNameTextBox").Text = string.Empty;
                using (Ui.CloseMessageBox(boxes))
                {
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                    // Waits for the box to be seen before the using block ends and stops closing
                    // boxes.
                    Ui.WaitFor(() => boxes.Count == 1);
                }
                Assert.True(f.Visible);
                Ui.Find<Button>(f, "btnCancel").PerformClick();
                return true;
            });
            Assert.Equal("Dave", Row(3).FullName);

            // Read-only mode disables import, and the edit form opens with OK disabled and
            // read-only fields.
            page.ModifyToolStripItems(true);
            Assert.False(Ui.MenuItem(page, "menuImport").Enabled);
            Edit(0, f =>
            {
                Assert.False(Ui.Find<Button>(f, "btnOK").Enabled);
                Assert.True(Ui.Find<TextBox>(f, "m_FirstNameTextBox").ReadOnly);
                Ui.Find<Button>(f, "btnCancel").PerformClick();
                return true;
            });
        }

        [Fact]
        public void FindAndFindNextGoRoundTheNamesNumbersAndTexts()
        {
            var find = Ui.OpenFind<ContactsFindForm>(page);
            Assert.False(Ui.Find<Button>(find, "buttonFind").Enabled);
            // "EXAMPLE" matches, ignoring case, the emails of Alice and Carol and Bob's web page.
            // Dave has no entries, so after Carol at row 2 the walk wraps back to row 0.
            Ui.Find<TextBox>(find, "m_TextMessageTextBox").Text = "EXAMPLE";
            Ui.Find<Button>(find, "buttonFind").PerformClick();
            Assert.Equal(0, grid.Row);
            Ui.MenuItem(page, "menuFindNext").PerformClick();
            Assert.Equal(1, grid.Row);
            Ui.MenuItem(page, "menuFindNext").PerformClick();
            Ui.MenuItem(page, "menuFindNext").PerformClick();
            Assert.Equal(0, grid.Row);

            // With match case, nothing holds upper-case "EXAMPLE", so find next shows one message
            // box.
            Ui.Find<CheckBox>(find, "m_MatchCaseCheckBox").Checked = true;
            var boxes = new List<string>();
            using (Ui.CloseMessageBox(boxes))
                Ui.MenuItem(page, "menuFindNext").PerformClick();
            Assert.Single(boxes);

            // Names are searched too: the whole word "Dyke" matches Carol's last name.
            Ui.Find<TextBox>(find, "m_TextMessageTextBox").Text = "Dyke";
            Ui.Find<CheckBox>(find, "m_MatchWholeWordCheckBox").Checked = true;
            Ui.MenuItem(page, "menuFindNext").PerformClick();
            Assert.Equal(2, grid.Row);
        }

        [Fact]
        public void CopyPutsTheSelectedContactsOnTheClipboard()
        {
            Ui.SelectRow(grid, 1);
            Clipboard.Clear();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            // Each number and each text gets its own tab-separated column, with empty columns
            // kept, and the line ends with a tab.
            Assert.Equal("SIM\tBob\tPrim:+15559876\tFax:+15559877\t\tWeb:bob.example.com\tAddr:1 Main St\t\r\n", Clipboard.GetText());
        }

        [Fact]
        public void ExportToCsvWritesTheCheckedContactsInTheirColumns()
        {
            var progress = false;
            string file;
            // The added address has a line break, so its CSV field is quoted. ReadAllLines splits
            // that one record into two lines, which is why the last expected "line" starts with
            // "Springfield".
            Row(2).TextFields.Add(new Entry(FieldType.Residense2, "2 Elm St\r\nSpringfield"));
            using (Ui.Answer(f => progress |= f is ProgressForm))
                file = Ui.Export(page, "menuExportCSV", ".csv");
            Assert.True(progress);
            // Only the checked Alice and Carol are written; Carol has one number, so her Number 2
            // is empty.
            Assert.Equal(new[]
            {
                "\"#\",\"Storage\",\"Name\",\"Number 1\",\"Number 2\",\"Text 1\",\"Text 2\"",
                "1,Phone,Alice Smith,Mob:+15551234,Off:+15550001,Mail:alice@example.com,\"Note:Acme, \"\"Inc\"\"\"",
                "2,Phone,Carol van Dyke,Pager:555,,Mail2:carol@example.com,\"Addr:2 Elm St",
                "Springfield\"",
            }, File.ReadAllLines(file, Encoding.UTF8));
        }

        [Fact]
        public void ExportToExcelWritesTheContactsAndTheirIdentificationAndImportAddsASheetsContacts()
        {
            var file = Ui.Export(page, "menuExportExcel", ".xlsx");
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.OpenWorkbook(new FileInfo(file)).Sheets[1];
                // Each field type's column is 3 plus that type's position in TypesDB, and its
                // header is the type's name.
                var mobile = BaseExcel.GetColumnName(3 + TypesDB.EnumPosition(FieldType.Mobile));
                var notes = BaseExcel.GetColumnName(3 + TypesDB.EnumPosition(FieldType.Notes));
                Assert.Equal(new object[] { "Name", "SIM/Phone", "Phone number", "Mobile", "Notes" }, new[] { "A1", "B1", "C1", mobile + "1", notes + "1" }.Select(c => Ui.Cell(sheet, c)));
                // The SIM/Phone column holds "P" for a contact stored in the phone.
                Assert.Equal(new object[] { "Alice Smith", "P", "+15551234", "Acme, \"Inc\"" }, new[] { "A2", "B2", mobile + "2", notes + "2" }.Select(c => Ui.Cell(sheet, c)));
                Assert.Equal("Carol van Dyke", Ui.Cell(sheet, "A3"));
                Assert.Equal(3, BaseExcel.LastUsedRow(sheet));

                var iden = excel.AddWorkbook().Sheets[1];
                // The name-reference export writes one name, number and "Contacts" source per row,
                // starting at row 2.
                Assert.True(page.InternalExportExcel(iden, ExportType.ExportNameRef));
                Assert.Equal(new object[] { "Alice Smith", "+15551234", "Contacts" }, new[] { "A2", "B2", "C2" }.Select(c => Ui.Cell(iden, c)));
                Assert.Equal(7, BaseExcel.LastUsedRow(iden));

                var other = excel.AddWorkbook().Sheets[1];
                // Writes Eve into a new workbook that is saved over the exported file, so the
                // import below reads her sheet.
                ExcelExport.PageExportAll(other, new[] { Contact("Eve", "Adams", EntrySource.SIM, new Entry(FieldType.GSM, "+15553333"), new Entry(FieldType.Email3, "eve@example.com")) });
                excel.SaveWorkbook(new FileInfo(file));
            }
            using (Ui.ChooseFile(file))
                Ui.MenuItem(page, "menuImportExcel").PerformClick();
            // The import finishes asynchronously, so the test waits for the fifth row. Eve keeps
            // her SIM source and her GSM and Email3 entries.
            Ui.WaitFor(() => page.Count == 5);
            Assert.Equal("Eve Adams", Row(4).FullName);
            Assert.Equal(EntrySource.SIM, Row(4).EntrySource);
            Assert.Equal("Email3=eve@example.com GSM=+15553333", Text(Row(4).PhoneNums.Concat(Row(4).TextFields)));
            Assert.True(page.SerializationRequired);
        }

        [Fact]
        public void ExportToOutlookThenImportFromOutlookBringsTheContactsBack()
        {
            // All four contacts are checked so that all are exported, and Alice gains an Email2.
            Ui.Check(grid, null, true);
            Row(0).TextFields.Add(new Entry(FieldType.Email2, "alice@work.example.com"));
            Ui.MenuItem(page, "menuExportOutlook").PerformClick();
            form.Dispose();

            Ui.NewPack();
            Open(0);
            Ui.MenuItem(page, "menuImportOutlook").PerformClick();
            // The Outlook contacts may include others, hence the ">=" and lookups by name.
            Ui.WaitFor(() => page.Count >= 4);
            var contacts = Enumerable.Range(0, page.Count).Select(Row).ToList();
            var alice = contacts.Single(c => c.FirstName == "Alice" && c.LastName == "Smith");
            // Both of Alice's emails come back as Email1, while Bob's entries return unchanged.
            Assert.Equal("Email1=alice@example.com Email1=alice@work.example.com Mobile=+15551234 Notes=Acme, \"Inc\" Office1=+15550001", Text(alice.PhoneNums.Concat(alice.TextFields)));
            var bob = contacts.Single(c => c.FullName == "Bob");
            Assert.Equal("Fax1=+15559877 Primary=+15559876 Residense2=1 Main St WebPage=bob.example.com", Text(bob.PhoneNums.Concat(bob.TextFields)));
            Assert.Single(contacts, c => c.FullName == "Dave");
        }

        [Fact]
        public void SavePackWritesTheEditedContactsAndTheirCheckedMarksBack()
        {
            Edit(1, f =>
            {
                Ui.Find<TextBox>(f, "m_LastNameTextBox").Text = "Jones";
                Ui.Find<Button>(f, "btnOK").PerformClick();
                return true;
            });
            form.SavePack();
            // Saving clears the flag that marks the pack as needing to be saved.
            Assert.False(page.SerializationRequired);
            form.Dispose();
            Open(4);
            Assert.Equal("Bob Jones", Row(1).FullName);
            Assert.Equal(EntrySource.SIM, Row(1).EntrySource);
            Assert.Equal("Fax1=+15559877 Primary=+15559876", Text(Row(1).PhoneNums));
            // The edited second contact is checked along with the first and third.
            Assert.Equal(new[] { 1, 2, 3 }, page.IndexChecked.OrderBy(i => i));
        }

        [Fact]
        public void ExcelHeaderLookUpMapsEachHeaderToItsColumn()
        {
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.AddWorkbook().Sheets[1];
                var headers = new[] { "Index", "name", "Sim/Phone", "MOBILE", "Email 2", "Birthday" };
                for (int i = 0; i < headers.Length; i++)
                    BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName(i + 1, 1), headers[i], true);
                var lookUp = new ExcelLookUp(sheet);
                Assert.Equal(5, lookUp.Count);
                OtherTypes other;
                FieldType type;
                // Lookups go by column only and ignore the row, so $A$7 resolves through the
                // header in row 1. An R1C1 reference to column 5 finds the same Email2 as column
                // E.
                Assert.Equal(new[] { OtherTypes.Index, OtherTypes.FullName, OtherTypes.Source },
                    new[] { "$A$7", "$B$2", "$C$2" }.Select(c => lookUp.TryGetValue(c, XlReferenceStyle.xlA1, out other) ? other : OtherTypes.Undefined).ToArray());
                Assert.True(lookUp.TryGetValue("$D$2", XlReferenceStyle.xlA1, out type));
                Assert.Equal(FieldType.Mobile, type);
                Assert.True(lookUp.TryGetValue("$E$9", XlReferenceStyle.xlA1, out type));
                Assert.Equal(FieldType.Email2, type);
                Assert.True(lookUp.TryGetValue("R9C5", XlReferenceStyle.xlR1C1, out type));
                Assert.Equal(FieldType.Email2, type);
                Assert.False(lookUp.TryGetValue("$F$2", XlReferenceStyle.xlA1, out type));
                // Column D maps to a FieldType, so asking for an OtherTypes value fails: the two
                // kinds of result are looked up separately.
                Assert.False(lookUp.TryGetValue("$D$2", XlReferenceStyle.xlA1, out other));
            }
        }

        [Fact]
        public void SplitNameSplitsAtTheFirstSpaceAndFullNameJoinsAgain()
        {
            string first = null, last = null;
            // SplitName trims the name and splits it at the first space, keeping the double space
            // inside the last name. FullName joins the parts with one space, and a null or empty
            // last name gives just the first name.
            ReadParser.SplitName(" Mary Ann  Smith ", ref first, ref last);
            Assert.Equal(new[] { "Mary", "Ann  Smith" }, new[] { first, last });
            Assert.Equal("Mary Ann  Smith", new ContactDataInfo(first, last).FullName);
            ReadParser.SplitName("Bob", ref first, ref last);
            Assert.Equal(new[] { "Bob", "" }, new[] { first, last });
            Assert.Equal("Bob", new ContactDataInfo("Bob", null).FullName);
        }

        [Fact]
        public void MergeAddsNewEntriesToTheContactOfTheSameNameAndAppendsTheOthersChecked()
        {
            var container = new ContactsContainer();
            container.Add(new Aggregated<ContactDataInfo> { Item = Contact("Alice", "Smith", EntrySource.Phone, new Entry(FieldType.Mobile, "1")) });
            // The same name with exact case merges into the existing contact, adding only entries
            // it lacks. "alice smith" differs in case, so it is added as a new contact.
            container.Merge(new List<ContactDataInfo>
            {
                Contact("Alice", "Smith", EntrySource.Unknown, new Entry(FieldType.Mobile, "1"), new Entry(FieldType.Fax1, "1"), new Entry(FieldType.Email1, "a@x")),
                Contact("alice", "smith", EntrySource.Unknown),
                Contact("Zed", null, EntrySource.SIM, new Entry(FieldType.Mobile, "2")),
            });
            Assert.Equal(new[] { "Alice Smith", "Zed", "alice smith" }, container.Entries.Select(c => c.Item.FullName));
            Assert.Equal("Email1=a@x Fax1=1 Mobile=1", Text(container[0].Item.PhoneNums.Concat(container[0].Item.TextFields)));
            // After the merge the indexes run 1 to 3 over the whole list, and the added contacts
            // come in checked.
            Assert.Equal(new[] { 1, 2, 3 }, container.Entries.Select(c => c.Index));
            Assert.True(container[1].IsChecked && container[2].IsChecked);
            // The largest counts of numbers and texts: Alice's Mobile and Fax1 give 2, and her
            // Email1 gives 1.
            Assert.Equal(2, container.MaxNumbers);
            Assert.Equal(1, container.MaxTexts);
        }
    }
}
