using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ContentManager.Configuration;
using ContentManager.Configuration.GlobalTypes;
using DirectoriesManager;
using Pages.Base;
using ReportManager;
using ReportManager.ReportParsers;
using Utilities.Extensions;

namespace Pages
{
    /// <summary>
    /// The start: configures the program, registers the page types and opens the main window on a pack.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// How the page of each type is created; each in a method of its own, so that a page
        /// whose assemblies cannot load fails alone.
        /// </summary>
        public static readonly Dictionary<eType, Func<BasePage>> PageFactories = new Dictionary<eType, Func<BasePage>>();

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Configure(args.Length > 0 ? args[0] : null);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Sets the title, the culture and the pack folder (a new empty one when none is given),
        /// and registers the page types.
        /// </summary>
        public static void Configure(string packDir)
        {
            AppConfig.Title = "Pages";
            var culture = CultureInfo.CreateSpecificCulture(ContentManager.Configuration.Properties.Settings.Default.UILanguage);
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
            OpenPack(packDir ?? Path.Combine(Path.GetTempPath(), "Pack-" + Guid.NewGuid().ToString("N")));
            RegisterPageTypes();
        }

        /// <summary>
        /// A media page is given the files of its type's folder in the pack.
        /// </summary>
        private static void RegisterMediaPage(eType type, Func<BasePage> create)
        {
            PageFactories[type] = create;
            PackFile.Readers[type] = () => DirManager.GetDesigFiles(type).Select(fi => new Parser.Media.MediaFile(fi)).ToList();
        }

        public static void OpenPack(string packDir)
        {
            DirManager.Instance.WorkingDir = Directory.CreateDirectory(packDir);
        }

        public static void RegisterPageTypes()
        {
            GlobalInfo.Dict.Clear();
            Register(new Attributes(eType.SMessage, "SMS", false, ".xml"));
            Register(new Attributes(eType.CallLog, "Calls log", false, ".xml"));
            Register(new Attributes(eType.Contacts, "Contacts", false, ".xml"));
            Register(new Attributes(eType.Notes, "Notes", false, ".xml"));
            Register(new Attributes(eType.Calendar, "Calendar", false, ".xml"));
            Register(new Attributes(eType.MMSS_PAGE, "E-mail", false, ".xml"));
            Register(new Attributes(eType.MMS, "MMS", false, ".xml"));
            Register(new Attributes(eType.IMAGE, "Images", false, ".jpg", ".jpeg", ".png", ".gif", ".bmp"));
            Register(new Attributes(eType.eRingTones, "Ringtones", false, ".mp3", ".wav", ".mid", ".amr", ".aac", ".ogg"));
            Register(new Attributes(eType.VIDEO, "Videos", false, ".mp4", ".3gp", ".avi", ".wmv", ".mov"));
            Register(new Attributes(eType.Backup, "Backup report", true, ".html", ".xml", ".png"));
            PageFactories[eType.SMessage] = () => new SMS.SMsPage();
            PackFile.ItemTypes[eType.SMessage] = typeof(Parser.SMS.SMsDataInfo);
            PageFactories[eType.Notes] = () => new Notes.NotesPage();
            PackFile.ItemTypes[eType.Notes] = typeof(Parser.Calendar.EventParseInfo);
            PageFactories[eType.Contacts] = () => new Contacts.ContactsPage();
            PackFile.ItemTypes[eType.Contacts] = typeof(Parser.Contact.ContactDataInfo);
            PageFactories[eType.Calendar] = () => new Calendar.CalendarPage();
            PackFile.ItemTypes[eType.Calendar] = typeof(Parser.Calendar.EventParseInfo);
            PageFactories[eType.CallLog] = () => new CallsLog.CallsLogPage();
            PackFile.ItemTypes[eType.CallLog] = typeof(Parser.CallLog.CallDataInfo);
            PageFactories[eType.MMSS_PAGE] = () => new Email.EmailPage();
            PageFactories[eType.MMS] = () => new MMS.MMsPage();
            PackFile.ItemTypes[eType.MMSS_PAGE] = PackFile.ItemTypes[eType.MMS] = typeof(Parser.Context.MMsDataInfo);
            RegisterMediaPage(eType.IMAGE, () => new Images.ImagesPage());
            RegisterMediaPage(eType.eRingTones, () => new RingTones.RingTonesPage());
            RegisterMediaPage(eType.VIDEO, () => new Videos.VideosPage());
            PageFactories[eType.Backup] = () => new Report.BackupReportPage();
            PackFile.Readers[eType.Backup] = ReadReport;
        }

        /// <summary>
        /// The backup report page's items: the report of the pack's Backup folder and the sections the
        /// user sets in it, with the report's HTML (and logo picture) written beside it when missing;
        /// none when the folder has no report XML.
        /// </summary>
        private static IList ReadReport()
        {
            var files = DirManager.GetDesigFiles(eType.Backup);
            var xml = files.FirstOrDefault(f => string.Equals(f.Extension, ".xml", StringComparison.OrdinalIgnoreCase));
            if (xml == null)
                return new ArrayList();
            var report = new ReportMgr(xml.FullName);
            var sections = XmlSettings.Load(xml.FullName);
            if (!files.Any(f => string.Equals(f.Extension, ".html", StringComparison.OrdinalIgnoreCase)))
            {
                ReportMgr.GenerateLogoPngFile(sections.LogoSectWrapper, Path.Combine(xml.DirectoryName, "Logo.png"));
                ExFiles.ToFile(Path.ChangeExtension(xml.FullName, ".html"), report.ToString());
            }
            return new ArrayList { report, sections };
        }

        private static void Register(Attributes attributes)
        {
            GlobalInfo.Dict[attributes.TypeId] = attributes;
        }
    }
}
