/*
 * Checks the list logic the e-mail and MMS pages share, without building the pages. Sample
 * messages are written to a new pack with PackFile and read back. Each one is then wrapped in an
 * Aggregated with a one-based Index, as the page does. Columns runs TypeAnalisys over those
 * wrappers to collect the property paths they carry, and drops those that ContextDefinitions
 * hides. The copy test passes the same wrappers to ClipboardCopy and reads the clipboard text
 * back. Each test calls Ui.NewPack first, so the messages it writes go to a pack of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Behaviours;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Context;
using Parser.Context;
using Utilities;
using Wpf.Other;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The plain parts of the e-mail and MMS pages; the pages themselves hold WPF controls, which Mono cannot load.
    /// </summary>
    public class ContextTests
    {
        /// <summary>
        /// An e-mail that fills every optional property: a named and an unnamed recipient, a Cc, a
        /// Bcc and one attachment. Both the column list and the copied text therefore show each of
        /// them.
        /// </summary>
        private static MMsDataInfo Email()
        {
            return new MMsDataInfo
            {
                Type = MessageType.Email, Folder = MessageFolder.Inbox, Mailbox = "work", FolderName = "Projects",
                From = "ann@example.org", Subject = "Plans", Body = "See the plans.",
                Date = new DateTime(2024, 3, 1, 9, 30, 0), DateSent = new DateTime(2024, 3, 1, 9, 29, 0), DateReceived = new DateTime(2024, 3, 1, 9, 30, 0),
                To = new[] { new Contact { Name = "Bob", Address = "bob@example.org" }, new Contact { Address = "cy@example.org" } },
                Cc = new[] { new Contact { Address = "di@example.org" } },
                Bcc = new[] { new Contact { Name = "Ed", Address = "ed@example.org" } },
                Attachment = new[] { new Attachment { Name = "plans.pdf", ContentType = "application/pdf" } },
            };
        }

        /// <summary>
        /// A bare MMS with one unnamed recipient and none of the e-mail's folder, subject or
        /// send-date properties; the column test relies on that difference.
        /// </summary>
        private static MMsDataInfo Mms()
        {
            return new MMsDataInfo
            {
                Type = MessageType.Mms, Status = MessageStatus.Unread, From = "+15550100", Date = new DateTime(2024, 3, 2, 18, 0, 0),
                To = new[] { new Contact { Address = "+15550111" } },
            };
        }

        /// <summary>
        /// The messages of the type as the start reads them from the pack, wrapped as the page wraps them.
        /// </summary>
        private static List<Aggregated<MMsDataInfo>> Read(eType type, params MMsDataInfo[] messages)
        {
            // The round trip through the pack makes the tests see what the stored messages keep,
            // not only what the builders set.
            PackFile.Write(type, messages, null, TypeChecked.CheckAll);
            // Index starts at 1, so the first message read becomes row 1.
            return PackFile.Read(type).Items.Cast<MMsDataInfo>().Select((item, i) => new Aggregated<MMsDataInfo> { Item = item, Index = i + 1 }).ToList();
        }

        /// <summary>
        /// The columns the page shows for the messages.
        /// </summary>
        private static IEnumerable<string> Columns(List<Aggregated<MMsDataInfo>> items)
        {
            // Analyze fills this with one key per property path found on the items.
            var used = new SortedDictionary<string, string>();
            Assert.True(TypeAnalisys.Analyze(items, true, ref used));
            // Columns listed in HideColumns never reach the page, so they are removed from the
            // result.
            return used.Keys.Where(key => !ContextDefinitions.HideColumns.ContainsKey(key));
        }

        [Fact]
        public void ListsHaveAColumnForEachPropertyTheMessagesCarry()
        {
            Ui.NewPack();
            // The columns every message has; a list of MMS alone shows just these.
            var common = new[] { "Index", "Item.Date", "Item.Deleted", "Item.LocSource", "Item.LocStatus", "Item.LocType" };
            Assert.Equal(common, Columns(Read(eType.MMS, Mms())));
            // Adding the e-mail brings five more properties; the expected list is sorted ordinally
            // to match the order the keys come back in.
            Assert.Equal(common.Concat(new[] { "Item.DateReceived", "Item.DateSent", "Item.FolderName", "Item.Mailbox", "Item.Subject" }).OrderBy(key => key, StringComparer.Ordinal),
                Columns(Read(eType.MMSS_PAGE, Mms(), Email())));
        }

        [Fact]
        public void CopyPutsTheMessagesWithTheirRecipientsAndAttachmentsOnTheClipboard()
        {
            Ui.NewPack();
            var items = Read(eType.MMSS_PAGE, Email(), Mms());
            // Only these four columns take part in the copied text.
            var columns = new ObservableCollection<ColumnDescriptor>(new[] { "Index", "Item.LocType", "Item.Subject", "Item.Mailbox" }.Select(p => new ColumnDescriptor { Property = p }));

            ClipboardCopy.ClipboardExport(items, columns);
            // Each message gives a line of its values, each followed by a tab, with empty values
            // and Index left out. Its recipient lists and attachments follow on lines of their
            // own. A named contact appears as the name with the address in angle brackets, an
            // unnamed one as the bare address.
            Assert.Equal(string.Join(Environment.NewLine,
                "Email\tPlans\twork\t", "to: ", "Bob <bob@example.org>", "cy@example.org", "Cc: ", "di@example.org", "Bcc: ", "Ed <ed@example.org>",
                "Attachments: ", "plans.pdf (application/pdf)",
                "Mms\t", "to: ", "+15550111", ""), Clipboard.GetText());

            // An empty list leaves the clipboard without text, so the copy made above is gone as
            // well.
            ClipboardCopy.ClipboardExport(new List<Aggregated<MMsDataInfo>>(), columns);
            Assert.False(Clipboard.ContainsText());
        }
    }
}
