/*
 * Provides the abstract base for a control that shows the list of items of one page type, with its
 * settings read from GlobalInfo.Dict when it is built. Deserialize hands the items to a
 * thread-pool worker. The worker runs the subclass's InternalItemsDeserialize, then goes back to
 * the UI thread to update counts, accessibility and tool items, and finally raises DeserializeDone
 * with any error. ItemsSerialize gets the items back from the subclass and clears
 * SerializationRequired. Menu and toolbar items are copied lazily from the subclass's generated
 * controls, and in ForensicMode edit items are left out. Drag-and-drop from WinForms, WPF or a
 * plain string list is passed on to subscribers as ExDragEventsArgs.
 */
using ContentManager.Configuration;
using DirectoriesManager;
using Logger;
using Pages.BaseForms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using Utilities.Extensions;
using WinForm;

namespace Pages.Base
{
    public abstract class BasePage : System.Windows.Forms.UserControl, IItems, IPageInfo, IDataProxyInfo
    {
        /// <summary>
        /// The error argument is null when the load succeeded; otherwise it is the exception caught
        /// while loading the page of the given type.
        /// </summary>
        public delegate void PageActionDoneDoneDelegate(GlobalTypes.eType type, Exception error);

        #region Fields: Public
        /// <summary>
        /// These are evaluated once, when the class is first used, and are true when the helper
        /// reports a version above zero.
        /// </summary>
        public static bool ExcelInstalled = ExExcel.Version > 0;
        public static bool OutlookInstalled = ExOutlook.Version > 0;
        #endregion

        #region Fields: Private
        #region Events
        /// <summary>
        /// Backs DeserializeDone; it is invoked from the thread-pool worker in DeserializeAction,
        /// not from the UI thread.
        /// </summary>
        private PageActionDoneDoneDelegate m_OnPageActionDone;
        #endregion

        /// <summary>
        /// Set only by the constructors that take a type. With the parameterless constructor it
        /// stays null, so every IPageInfo property, ToString and the accessibility event would
        /// throw a NullReferenceException when they read it.
        /// </summary>
        private readonly Attributes Attributes;
        /// <summary>
        /// Static and shared by every page; GetCurrentMethod runs in BasePage's static initializer,
        /// so all subclasses log under BasePage's name.
        /// </summary>
        static protected EventLogger _logger = new EventLogger(MethodBase.GetCurrentMethod().DeclaringType.ToString());
        /// <summary>
        /// Passed to DeserializeDone handlers; TypeId reads the same kind of value from Attributes
        /// instead.
        /// </summary>
        protected GlobalTypes.eType _type;

        #region IsVisible
        private bool _IsVisible;
        #endregion

        #region Menu
        /// <summary>
        /// Cached by DefaultPageMenuItems on first successful build; stays null while DefaultMenu
        /// is null.
        /// </summary>
        private System.Windows.Forms.ToolStripItem[] _DefaultPageMenuItems;
        #endregion
        #region ToolBar
        private System.Windows.Forms.ToolStripItem[] _DefaultPageToolBarItems;
        #endregion

        #region ExPrint
        /// <summary>
        /// Created on first read of ExtPrint.
        /// </summary>
        private ExtendedPrint.ExPrint _ExPrint;
        #endregion

        #region Drag&Drop
        private Action<object, ExDragEventsArgs> m_OnDragDrop;
        private Action<object, ExDragEventsArgs> m_OnDragEnter;
        #endregion

        private Action<object, string> EntriesNumChangedEvt;

        #region Called when the visibility of the page is changed (available when not empty, non empty otherwise)
        /// <summary>
        /// Invoked only by the PageAccessible setter, and only when the value really changes.
        /// </summary>
        private Action<GlobalTypes.eType, bool> AccessibilityChangedEvt;
        #endregion

        /// <summary>
        /// When true, InternalItemsDeserialize runs on the UI thread through Invoke; a subclass
        /// sets it false to run that step on the worker thread.
        /// </summary>
        protected bool _runDeserializeOnDispatcher = true;
        /// <summary>
        /// Reset to -1 at the start of every Deserialize, so a search begins again after new items
        /// are loaded.
        /// </summary>
        protected int LastSearchIndex = -1;
        #region Properties
        /// <summary>
        /// Starts false; the constructor taking a type sets the first real value.
        /// </summary>
        private bool _PageAccessible;
        #endregion


        /// <summary>
        /// Read once per instance; when true, makeMenuItems and makeToolBarItems drop the items the
        /// subclass marks as editing items.
        /// </summary>
        protected readonly bool ForensicMode = ContentManager.Configuration.Properties.Settings.Default.ForensicMode;
        #endregion

        #region Abstract Methods
        /// <summary>
        /// Called from DeserializeAction on either the UI or the worker thread, as
        /// _runDeserializeOnDispatcher decides; an exception thrown here is caught and passed to
        /// DeserializeDone.
        /// </summary>
        protected abstract void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk);
        /// <summary>
        /// Called after a read-only change, a change in entry count, a finished load and a
        /// serialize, so the subclass can refresh which tool items are enabled.
        /// </summary>
        protected abstract void InternalModifyToolStripItems();
        #endregion

        #region Abstract Properties

        /// <summary>
        /// Контекстное меню страницы (сгенерированное), не обязательно должно быть определено
        /// </summary>
        protected abstract System.Windows.Forms.ContextMenuStrip DefaultMenu
        { get; }

        /// <summary>
        /// Панель инструментов страницы (сгенерированная), не обязательно должна быть определена
        /// </summary>
        protected abstract System.Windows.Forms.ToolStrip DefaultToolBar
        { get; }

        #region For Base Ownership
        /// <summary>
        /// Общее количество видимых записей на странице
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        /// Кол-во записей с галками
        /// </summary>
        public abstract int CountChecked { get; }

        /// <summary>
        /// Кол-во выделенных записей на странице (используя мышь)
        /// </summary>
        public abstract int CountSelected { get; }

        /// <summary>
        /// Индексы записей, у которых стоит галка
        /// </summary>
        public abstract IList<int> IndexChecked { get; }

        /// <summary>
        /// Всего новых\показанных записей. Пример (2\27).
        /// </summary>
        public abstract string FormatedTotalEntries { get; }
        #endregion
        #endregion
        #region --IPackChanged--
        /// <summary>
        /// Called only through ItemsSerialize, which passes its return value straight back.
        /// </summary>
        protected abstract bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk);
        #endregion

        #region Events
        /// <summary>
        /// True from the start of Deserialize until the completion step on the UI thread; while it
        /// is true, Page_EntriesNumChanged does nothing.
        /// </summary>
        protected bool Deserializing { get; private set; }

        /// <summary>
        /// Raised once per load, whether the load failed or not.
        /// </summary>
        public event PageActionDoneDoneDelegate DeserializeDone
        {
            add { m_OnPageActionDone += value; }
            remove { m_OnPageActionDone -= value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves _type at its default and Attributes null.
        /// </summary>
        protected BasePage()
        {
        }

        /// <summary>
        /// Throws if the type has no entry in GlobalInfo.Dict, so every page type must be
        /// registered there first.
        /// </summary>
        public BasePage(GlobalTypes.eType type)
        {
            _type = type;

            Dock = System.Windows.Forms.DockStyle.Fill;
            Attributes attributes;
            if (!GlobalInfo.Dict.TryGetValue(type, out attributes))
                throw new Exception("Properties are missing for the Key = " + type);

            Attributes = attributes;
            // A page marked hide-if-empty starts as not accessible, and any other page starts as
            // accessible; no handler can be attached yet, so no event is raised here.
            PageAccessible = !IsHideIfEmpty;
        }

        /// <summary>
        /// The find form's OnFindClick is sent to OnFindNextClick, which subclasses override;
        /// baseFindForm must not be null.
        /// </summary>
        public BasePage(GlobalTypes.eType type, BaseFindForm baseFindForm)
            : this(type)
        {
            FindForm = baseFindForm;
            FindForm.OnFindClick += OnFindNextClick;
        }
        #endregion
        #region Public Methods
        public override string ToString()
        {
            // The enum name of the page type; CreateDesignatedFile and DesignatedDir use the same
            // text as a folder name.
            return TypeId.ToString();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Null or empty text is formatted as an empty string in the failure message.
        /// </summary>
        protected static void LoadFailed(string _Text)
        {
            System.Windows.Forms.MessageBox.Show(string.Format(Localization.Properties.Resources.g_strFailedToLoad, string.IsNullOrEmpty(_Text) ? string.Empty : _Text),
                                    AppConfig.Title,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Called at the start of every Dispose(bool) call, whatever the disposing value is.
        /// </summary>
        protected virtual void SaveSettings()
        { }
        #endregion
        #region

        #region IPrintable
        public bool PackIsReadOnly { get; private set; }

        /// <summary>
        /// Set only by Deserialize.
        /// </summary>
        public bool CPackFromDevice { get; private set; }

        /// <summary>
        /// Устанавливает режим только для чтения и обновляет пункты меню и панели инструментов страницы
        /// </summary>
        public void ModifyToolStripItems(bool readOnly)
        {
            // The flag is set before the subclass refresh so that InternalModifyToolStripItems
            // reads the new value.
            PackIsReadOnly = readOnly;
            InternalModifyToolStripItems();
        }

        /// <summary>
        /// Отображает страницу в данный момент на экране
        /// При отображении вызывается PostPageShown(), которая может быть переопределена в наследнике
        /// </summary>
        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                // Both Control.Visible and the backing field take the same value.
                this.Visible = _IsVisible = value;

                // Hiding the page also hides its find form, when there is one.
                if (!_IsVisible)
                    if (FindForm != null) FindForm.Hide();

                // PostPageShown runs every time true is assigned, even if the page was already
                // visible.
                if (value)
                    PostPageShown();
            }
        }

        public virtual void PostPageShown()
        { }

        #region Menu
        /// <summary>
        /// Элементы по умолчанию: Page.DefaultPageMenu.Items
        /// </summary>
        public System.Windows.Forms.ToolStripItem[] DefaultPageMenuItems
        {
            get
            {
                // Built once and then reused. If DefaultMenu is null, null is returned and the
                // build is tried again on the next read. ForensicMode is fixed for the instance,
                // so the cached filter stays valid.
                if (_DefaultPageMenuItems == null && DefaultMenu != null)
                {
                    _DefaultPageMenuItems = makeMenuItems(DefaultMenu);
                }
                return _DefaultPageMenuItems;
            }
        }

        /// <summary>
        /// Only consulted when ForensicMode is on; by default nothing counts as an edit item.
        /// </summary>
        protected virtual bool IsEditMenuItem(System.Windows.Forms.ToolStripItem item)
        {
            return false;
        }

        /// <summary>
        /// Keeps the menu's own item objects in their menu order. In ForensicMode it skips any item
        /// for which IsEditMenuItem returns true; otherwise it keeps them all.
        /// </summary>
        private System.Windows.Forms.ToolStripItem[] makeMenuItems(System.Windows.Forms.ContextMenuStrip menu)
        {
            var _Items = new List<System.Windows.Forms.ToolStripItem>();
            for (var i = 0; i < menu.Items.Count; ++i)
            {
                if (ForensicMode)
                {
                    if (!IsEditMenuItem(menu.Items[i]))
                        _Items.Add(menu.Items[i]);
                }
                else
                    _Items.Add(menu.Items[i]);
            }
            return _Items.ToArray();
        }
        #endregion
        #region ToolBar
        /// <summary>
        /// Элементы по умолчанию: Page.DefaultPageToolBar.Items
        /// </summary>
        public System.Windows.Forms.ToolStripItem[] DefaultPageToolBarItems
        {
            get
            {
                // Same lazy caching as DefaultPageMenuItems, including the retry while
                // DefaultToolBar is null.
                if (_DefaultPageToolBarItems == null && DefaultToolBar != null)
                {
                    _DefaultPageToolBarItems = makeToolBarItems(DefaultToolBar);
                }
                return _DefaultPageToolBarItems;
            }
        }

        /// <summary>
        /// Only consulted when ForensicMode is on; by default nothing counts as an edit item.
        /// </summary>
        protected virtual bool IsEditToolBarItem(System.Windows.Forms.ToolStripItem item)
        {
            return false;
        }

        /// <summary>
        /// Same filtering as makeMenuItems, using IsEditToolBarItem on the toolbar's own items.
        /// </summary>
        private System.Windows.Forms.ToolStripItem[] makeToolBarItems(System.Windows.Forms.ToolStrip toolbar)
        {
            var _Items = new List<System.Windows.Forms.ToolStripItem>();
            for (var i = 0; i < toolbar.Items.Count; ++i)
            {
                if (ForensicMode)
                {
                    if (!IsEditToolBarItem(toolbar.Items[i]))
                        _Items.Add(toolbar.Items[i]);
                }
                else
                    _Items.Add(toolbar.Items[i]);
            }
            return _Items.ToArray();
        }
        #endregion
        #endregion

        #region ExtendedPrint
        public ExtendedPrint.ExPrint ExtPrint
        {
            get
            {
                // Assigning null through the setter makes the next read create a new ExPrint.
                if (_ExPrint == null) _ExPrint = new ExtendedPrint.ExPrint();
                return _ExPrint;
            }
            set { _ExPrint = value; }
        }
        #endregion

        #region ShowModal forms
        /// <summary>
        /// Null when the page was built without a find form; IsVisible checks for null before using
        /// it.
        /// </summary>
        protected BaseFindForm FindForm { get; set; }
        #endregion

        #region Drag&Drop
        /// <summary>
        /// Drag&Drop event for a page.
        /// </summary>
        public event Action<object, ExDragEventsArgs> DragDrop
        {
            add { m_OnDragDrop += value; }
            remove { m_OnDragDrop -= value; }
        }

        /// <summary>
        /// DragEnter event for a page.
        /// </summary>
        public event Action<object, ExDragEventsArgs> DragEnter
        {
            add { m_OnDragEnter += value; }
            remove { m_OnDragEnter -= value; }
        }

        /// <summary>
        /// Empty by default; it is wired to the find form only by the constructor that takes one.
        /// </summary>
        protected virtual void OnFindNextClick(object sender, EventArgs e)
        { }

        /// <summary>
        /// Wraps the WinForms drag arguments and reports this page as the sender, whatever control
        /// raised the event.
        /// </summary>
        protected void Page_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (m_OnDragDrop != null)
                m_OnDragDrop(this, new ExDragEventsArgs(e));
        }

        protected void Page_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (m_OnDragEnter != null)
                m_OnDragEnter(this, new ExDragEventsArgs(e));
        }

        /// <summary>
        /// Overload for WPF drag arguments, forwarded the same way as the WinForms one.
        /// </summary>
        protected void Page_DragDrop(object sender, System.Windows.DragEventArgs e)
        {
            if (m_OnDragDrop != null)
                m_OnDragDrop(this, new ExDragEventsArgs(e));
        }

        protected void Page_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            if (m_OnDragEnter != null)
                m_OnDragEnter(this, new ExDragEventsArgs(e));
        }

        /// <summary>
        /// Overload for a ready-made list of strings, wrapped in ExDragEventsArgs and sent to
        /// DragDrop subscribers.
        /// </summary>
        protected void Page_DragDrop(IList<string> e)
        {
            if (m_OnDragDrop != null)
                m_OnDragDrop(this, new ExDragEventsArgs(e));
        }
        #endregion

        #region Events
        /// <summary>
        /// Called when EntriesCount is changed
        /// </summary>
        public event Action<object, string> EntriesNumChanged
        {
            add { EntriesNumChangedEvt += value; }
            remove { EntriesNumChangedEvt -= value; }
        }

        /// <summary>
        /// Called when the number of items in the list is changed
        /// </summary>
        protected virtual void Page_EntriesNumChanged()
        {
            // Skipped while loading; the completion step clears Deserializing first and then calls
            // this, so subscribers hear once per load.
            if (Deserializing) return;
            // Tool items are refreshed before subscribers receive the FormatedTotalEntries text.
            InternalModifyToolStripItems();
            if (EntriesNumChangedEvt != null)
                EntriesNumChangedEvt(this, FormatedTotalEntries);
        }

        /// <summary>
        /// Called when the visibility of the page is changed (available when not empty, non empty otherwise)
        /// </summary>
        public event Action<GlobalTypes.eType, bool> AccessibilityChanged
        {
            add { AccessibilityChangedEvt += value; }
            remove { AccessibilityChangedEvt -= value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Indicates wether the page has visible contents (as opposed to just being empty)
        /// Produces Accessibility events. 
        /// </summary>
        public virtual bool PageAccessible
        {
            get { return _PageAccessible; }
            protected set
            {
                // Setting the same value again raises nothing. For example, false to true raises
                // (TypeId, true) once, and a second assignment of true is ignored.
                if (value == _PageAccessible)
                    return;
                _PageAccessible = value;
                if (AccessibilityChangedEvt != null)
                    AccessibilityChangedEvt(TypeId, _PageAccessible);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Settings are saved before components and the base control are disposed.
            SaveSettings();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BasePage
            // 
            this.Name = "BasePage";
            this.ResumeLayout(false);
        }

        #endregion

        #region IItems
        /// <summary>
        /// Records the read-only and from-device flags and sets Deserializing before any thread
        /// switch, so entry-count events are held back at once. Off the UI thread, the work is
        /// posted with BeginInvoke and the method returns at once. In both cases the load finishes
        /// later, on a worker, and ends with DeserializeDone.
        /// </summary>
        public void Deserialize(IList items, IList<int> chkItems, TypeChecked typeChk,
                                            bool readOnly, bool fromDevice, bool serialize)
        {
            PackIsReadOnly = readOnly;
            CPackFromDevice = fromDevice;
            LastSearchIndex = -1;
            Deserializing = true;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<IList, IList<int>, TypeChecked, bool>(DeserializeAction), items, chkItems, typeChk, serialize);
                return;
            }

            DeserializeAction(items, chkItems, typeChk, serialize);
        }

        /// <summary>
        /// Queues the whole load on the thread pool and returns at once. error is shared by the
        /// lambdas and the finally block, so whichever step fails last sets what DeserializeDone
        /// reports.
        /// </summary>
        private void DeserializeAction(IList items, IList<int> chkItems, TypeChecked typeChk, bool serialize)
        {
            Exception error = null;
            ThreadPool.QueueUserWorkItem(state =>
            {
                Action deserializeItems = null, completeLoad = null;
                try
                {
                    if (_runDeserializeOnDispatcher)
                    {
                        if (deserializeItems == null)
                            deserializeItems = () =>
                            {
                                try
                                {
                                    // An exception from the subclass is kept for DeserializeDone;
                                    // the load still finishes below.
                                    InternalItemsDeserialize(items, chkItems, typeChk);
                                }
                                catch (Exception ex)
                                { error = ex; }
                            };
                        // Invoke blocks the worker until the UI thread has run the subclass step,
                        // so the completion step below always sees its result.
                        Invoke(deserializeItems);
                    }
                    else
                    {
                        try
                        {
                            // Runs on the worker thread, so any access to controls inside the
                            // subclass must be marshalled by the subclass itself.
                            InternalItemsDeserialize(items, chkItems, typeChk);
                        }
                        catch (Exception ex)
                        { error = ex; }
                    }

                    // The completion step runs even when the subclass step stored an error.
                    if (completeLoad == null)
                        completeLoad = () =>
                        {
                            // An exception inside these steps is discarded and does not reach
                            // error.
                            try
                            {
                                // Deserializing must be cleared before Page_EntriesNumChanged, or
                                // that call would return without doing anything.
                                Deserializing = false;
                                Page_EntriesNumChanged();
                                SerializationRequired = serialize;
                                // For example, with Count 0 and IsHideIfEmpty true the page
                                // becomes not accessible; with Count 0 and IsHideIfEmpty false it
                                // stays accessible.
                                PageAccessible = (Count > 0) || (!IsHideIfEmpty);
                                InternalModifyToolStripItems();
                            }
                            catch (Exception)
                            { }
                        };

                    Invoke(completeLoad);
                }
                catch (Exception e)
                {
                    // Reached when Invoke itself fails, for example if the control's handle is
                    // gone.
                    _logger.WriteEntry(e);
                    error = e;
                }
                finally
                {
                    try
                    {
                        if (error != null)
                        {
                            // An error of Invoke is logged twice: once in the catch and again
                            // here; an error of the subclass only here.
                            _logger.WriteEntry(error);
                        }
                        // Handlers run on the worker thread with _type and either null or the
                        // stored exception.
                        if (m_OnPageActionDone != null)
                            m_OnPageActionDone(_type, error);
                    }
                    catch (Exception e)
                    {
                        // A handler's exception is logged and not rethrown, so it cannot end the
                        // worker thread.
                        _logger.WriteEntry(e);
                    }
                }
            });
        }
        #endregion

        #region --IPackChanged--
        /// <summary>
        /// Ends edition and sollicits writing if the pack has been modified.
        /// </summary>
        public bool ItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
        {
            // SerializationRequired is cleared and tools are refreshed whatever the subclass
            // returns.
            var ret = InternalItemsSerialize(out cnvItems, out chkItems, out typeChk);
            SerializationRequired = false;
            InternalModifyToolStripItems();
            return ret;
        }

        public virtual void PostItemsSerialize()
        {
        }

        /// <summary>
        /// Returns true if the edition must be serialized
        /// </summary>
        public bool SerializationRequired { get; protected set; }

        /// <summary>
        /// Points to the Dir of the page type in the working Dir
        /// </summary>
        public DirectoryInfo DesignatedDir
        {
            // A new DirectoryInfo is built on every read, for a folder named after TypeId inside
            // the working directory; nothing is created on disk here.
            get { return new DirectoryInfo(Path.Combine(DirManager.Instance.WorkingDir.FullName, TypeId.ToString())); }
        }

        protected bool EmptyDir()
        {
            return DesignatedDir.EmptyDir();
        }
        #endregion

        /// <summary>
        /// Every call creates a new empty file with a GUID name and the first entry of FileExts as
        /// extension, so FileExts must hold at least one entry.
        /// </summary>
        protected FileInfo CreateDesignatedFile()
        {
            if (!Directory.Exists(Path.Combine(DirManager.Instance.WorkingDir.FullName, TypeId.ToString())))   // Создаю папку для типа (для названия используем имя eType), если такой не существует
                Directory.CreateDirectory(Path.Combine(DirManager.Instance.WorkingDir.FullName, TypeId.ToString()));

            var webArchiveName = Path.Combine(Path.Combine(DirManager.Instance.WorkingDir.FullName, TypeId.ToString()), Guid.NewGuid() + FileExts[0]);     // webArchiveName = Guid.NewGuid() + FileExts[0] - уникальное имя для контента (страницы) типа
            // Disposing the stream at once closes the file, which is left with zero length.
            using (File.Create(webArchiveName))    // Создаю пустой файл в папке типа
            {
            }

            return new FileInfo(webArchiveName);
        }

        #region ContentManager.Configuration.IPageInfo

        /// <summary>
        /// Each IPageInfo property below reads straight from the Attributes entry fetched in the
        /// constructor.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return Attributes.IsReadOnly;
            }
        }

        public string LocalizedName
        {
            get
            {
                return Attributes.LocalizedName;
            }
        }

        public GlobalTypes.eType TypeId
        {
            get
            {
                return Attributes.TypeId;
            }
        }

        public bool IsHideIfEmpty
        {
            get
            {
                return Attributes.IsHideIfEmpty;
            }
        }

        public bool IsLoadAllowed
        {
            get
            {
                return Attributes.IsLoadAllowed;
            }
        }

        public bool IsTransferable
        {
            get
            {
                return Attributes.IsTransferable;
            }
        }

        public IList<string> FileExts
        {
            get
            {
                return Attributes.FileExts;
            }
        }

        public IList<string> Legacy
        {
            get
            {
                return Attributes.Legacy;
            }
        }

        public IList<string> InternalDependency
        {
            get
            {
                return Attributes.InternalDependency;
            }
        }

        public IList<string> ExternalDependency
        {
            get
            {
                return Attributes.ExternalDependency;
            }
        }
        #endregion
    }
}
