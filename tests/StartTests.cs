using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContentManager.Configuration;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Base;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        /// <summary>
        /// A page of strings, standing for a list page in the start's own tests.
        /// </summary>
        private class StringPage : BasePage
        {
            public List<string> Items = new List<string>();
            public List<int> Checked = new List<int>();

            public StringPage() : base(eType.Notes) { }

            protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
            {
                Items = ((IList<string>)items).ToList();
                Checked = typeChk == TypeChecked.CheckAll ? Enumerable.Range(1, Items.Count).ToList() : chkItems.ToList();
            }

            protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
            {
                cnvItems = new List<string>();
                chkItems = Checked;
                typeChk = TypeChecked.CheckGiven;
                return true;
            }

            protected override void InternalModifyToolStripItems() { }
            protected override ContextMenuStrip DefaultMenu { get { return null; } }
            protected override ToolStrip DefaultToolBar { get { return null; } }
            public override int Count { get { return Items.Count; } }
            public override int CountChecked { get { return Checked.Count; } }
            public override int CountSelected { get { return 0; } }
            public override IList<int> IndexChecked { get { return Checked; } }
            public override string FormatedTotalEntries { get { return LocalizedName; } }
        }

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
            var factories = new Dictionary<eType, Func<BasePage>>(Program.PageFactories);
            try
            {
                PackFile.ItemTypes[eType.Notes] = typeof(string);
                PackFile.Write(eType.Notes, new List<string> { "a", "b", "c" }, new List<int> { 2 }, TypeChecked.CheckGiven);
                Program.PageFactories.Clear();
                Program.PageFactories[eType.Notes] = () => new StringPage();
                Program.PageFactories[eType.SMessage] = () => { throw new TypeLoadException("no such assembly"); };
                using (var form = new MainForm())
                {
                    form.Show();
                    var page = (StringPage)form.Pages.Single();
                    Ui.WaitFor(() => page.Items.Count == 3);
                    Assert.Equal(new[] { 2 }, page.Checked);
                    Assert.Same(page, form.CurrentPage);

                    page.Checked = new List<int> { 1, 3 };
                    form.SavePack();
                }
                var data = PackFile.Read(eType.Notes);
                Assert.Equal(new[] { "a", "b", "c" }, data.Items.Cast<string>());
                Assert.Equal(new[] { 1, 3 }, data.Checked);
                Assert.Contains("The SMessage page is left out", File.ReadAllText(Logger.EventLogger.LogFile));
            }
            finally
            {
                PackFile.ItemTypes.Remove(eType.Notes);
                Program.PageFactories.Clear();
                foreach (var pair in factories)
                    Program.PageFactories.Add(pair.Key, pair.Value);
            }
        }
    }
}
