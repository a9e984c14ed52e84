using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContentManager.Configuration;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Base;
using Pages.CallsLog;
using Pages.SMS;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void EveryPageTypeIsRegisteredUnderItsOwnKey()
        {
            Ui.NewPack();
            Assert.Equal(Enum.GetValues(typeof(eType)).Length, GlobalInfo.Dict.Count);
            foreach (var pair in GlobalInfo.Dict)
            {
                Assert.Equal(pair.Key, pair.Value.TypeId);
                Assert.InRange(pair.Value.LocalizedName.Length, 1, 31);
                Assert.True(pair.Value.LocalizedName.IndexOfAny("[]:*?/\\".ToCharArray()) < 0);
                Assert.NotEmpty(pair.Value.FileExts);
                Assert.All(pair.Value.FileExts, ext => Assert.StartsWith(".", ext));
            }
        }

        [Fact]
        public void PackIsReadIntoThePageAndItsCheckedMarksAreWrittenBack()
        {
            var pack = Ui.NewPack();
            try
            {
                PackFile.ItemTypes[eType.Notes] = typeof(string);
                PackFile.Write(eType.Notes, new List<string> { "a", "b", "c" }, new List<int> { 2 }, TypeChecked.CheckGiven);
                Ui.WithPages(new Dictionary<eType, Func<BasePage>>
                {
                    { eType.Notes, () => new ItemsPage<string>(eType.Notes) },
                    { eType.SMessage, () => { throw new TypeLoadException("no such assembly"); } },
                }, () =>
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        var page = (ItemsPage<string>)form.Pages.Single();
                        Ui.WaitFor(() => page.Items.Count == 3);
                        Assert.Equal(new[] { 2 }, page.Checked);
                        Assert.Same(page, form.CurrentPage);

                        page.Checked = new List<int> { 1, 3 };
                        form.SavePack();
                    }
                });
                var data = PackFile.Read(eType.Notes);
                Assert.Equal(new[] { "a", "b", "c" }, data.Items.Cast<string>());
                Assert.Equal(new[] { 1, 3 }, data.Checked);
                Assert.Contains("The SMessage page is left out", File.ReadAllText(Logger.EventLogger.LogFile));
            }
            finally
            {
                PackFile.ItemTypes.Remove(eType.Notes);
            }
        }

        [Fact]
        public void AfterASwitchAShortcutReachesTheShownPageOnly()
        {
            Ui.NewPack(eType.SMessage, SmsTests.Messages());
            PackFile.Write(eType.CallLog, CallsLogTests.Calls(), new List<int>(), TypeChecked.CheckGiven);
            using (var form = new MainForm())
            {
                form.Show();
                var sms = Ui.Loaded<SMsPage>(form, 3);
                var calls = Ui.Loaded<CallsLogPage>(form, 3);
                Ui.Find<ListBox>(form).SelectedItem = calls;
                Ui.Find<ListBox>(form).SelectedItem = sms;
                var grid = Ui.Find<DataGridView>(sms);
                Ui.Invoke(grid, "ProcessCmdKey", Message.Create(grid.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), Keys.Control | Keys.F);
                var findForm = typeof(BasePage).GetProperty("FindForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.True(((Form)findForm.GetValue(sms)).Visible);
                Assert.False(((Form)findForm.GetValue(calls)).Visible);
            }
        }
    }
}
