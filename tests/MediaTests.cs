using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Base;
using Parser.Media;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the start does for the media pages, which themselves need WPF and so cannot load here.
    /// </summary>
    public class MediaTests
    {
        /// <summary>
        /// A page of the images type without WPF: it keeps the files it is given, and files are
        /// dropped on it through BasePage's Windows Forms handler (MediaPage's WPF Drop and its
        /// Paste raise the same DragDrop event through the other overloads, which Mono cannot
        /// resolve as they name WPF types).
        /// </summary>
        private class FilesPage : BasePage
        {
            public List<MediaFile> Files;

            public FilesPage() : base(eType.IMAGE) { }

            public void Drop(params string[] files)
            {
                var data = new DataObject(DataFormats.FileDrop, files);
                Page_DragDrop(this, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None));
            }

            protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
            {
                Files = (List<MediaFile>)items;
            }

            protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
            {
                cnvItems = null;
                chkItems = null;
                typeChk = TypeChecked.CheckAll;
                return false;
            }

            protected override void InternalModifyToolStripItems() { }
            protected override ContextMenuStrip DefaultMenu { get { return null; } }
            protected override ToolStrip DefaultToolBar { get { return null; } }
            public override int Count { get { return Files == null ? 0 : Files.Count; } }
            public override int CountChecked { get { return Count; } }
            public override int CountSelected { get { return 0; } }
            public override IList<int> IndexChecked { get { return new List<int>(); } }
            public override string FormatedTotalEntries { get { return LocalizedName; } }
        }

        private static string NewFile(string dir, string name)
        {
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, name);
            return path;
        }

        [Fact]
        public void EachMediaTypeIsGivenTheFilesOfItsFolderWithItsExtensions()
        {
            var pack = Ui.NewPack();

            var images = Path.Combine(pack, "IMAGE");
            NewFile(images, "b.PNG");
            NewFile(images, "a.jpg");
            NewFile(images, "notes.txt");
            NewFile(Path.Combine(pack, "eRingTones"), "ring.mp3");

            var files = Assert.IsType<List<MediaFile>>(PackFile.Read(eType.IMAGE).Items);
            Assert.Equal(new[] { "a.jpg", "b.PNG" }.Select(n => Path.Combine(images, n)), files.Select(f => f.FullName));
            Assert.Equal(new[] { "ring.mp3" }, PackFile.Read(eType.eRingTones).Items.Cast<MediaFile>().Select(f => f.Fi.Name));
            Assert.Empty(PackFile.Read(eType.VIDEO).Items);
        }

        [Fact]
        public void DroppedFilesAreCopiedIntoTheTypesFolderAndThePageIsLoadedAgain()
        {
            var pack = Ui.NewPack();
            var outside = Path.Combine(pack, "outside");
            var old = NewFile(Path.Combine(pack, "IMAGE"), "old.png");
            var factories = new Dictionary<eType, Func<BasePage>>(Program.PageFactories);
            try
            {
                Program.PageFactories.Clear();
                Program.PageFactories[eType.IMAGE] = () => new FilesPage();
                using (var form = new MainForm())
                {
                    form.Show();
                    var page = (FilesPage)form.Pages.Single();
                    Ui.WaitFor(() => page.Count == 1);

                    // A file of the folder itself (copied and pasted on its page) stays as it is.
                    page.Drop(NewFile(outside, "new.jpg"), Path.Combine(outside, "gone.png"), old);
                    Ui.WaitFor(() => page.Count == 2);
                    Assert.Equal(new[] { "new.jpg", "old.png" }, page.Files.Select(f => f.Fi.Name));
                    Assert.All(page.Files, f => Assert.Equal(page.DesignatedDir.FullName, f.Fi.DirectoryName));
                    Assert.True(File.Exists(Path.Combine(outside, "new.jpg")));
                    Assert.Equal("old.png", File.ReadAllText(old));
                }
            }
            finally
            {
                Program.PageFactories.Clear();
                foreach (var pair in factories)
                    Program.PageFactories.Add(pair.Key, pair.Value);
            }
        }
    }
}
