using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            // The images page needs WPF: a page of files stands for it. MediaPage's WPF Drop and its
            // Paste raise the same DragDrop event as BasePage's Windows Forms handler used here.
            Ui.WithPages(new Dictionary<eType, Func<BasePage>> { { eType.IMAGE, () => new ItemsPage<MediaFile>(eType.IMAGE) } }, () =>
            {
                using (var form = new MainForm())
                {
                    form.Show();
                    var page = (ItemsPage<MediaFile>)form.Pages.Single();
                    Ui.WaitFor(() => page.Count == 1);

                    // A file of the folder itself (copied and pasted on its page) stays as it is.
                    page.Drop(NewFile(outside, "new.jpg"), Path.Combine(outside, "gone.png"), old);
                    Ui.WaitFor(() => page.Count == 2);
                    Assert.Equal(new[] { "new.jpg", "old.png" }, page.Items.Select(f => f.Fi.Name));
                    Assert.All(page.Items, f => Assert.Equal(page.DesignatedDir.FullName, f.Fi.DirectoryName));
                    Assert.True(File.Exists(Path.Combine(outside, "new.jpg")));
                    Assert.Equal("old.png", File.ReadAllText(old));
                }
            });
        }
    }
}
