// Stand-in for the Outlook host program's interop (Microsoft.Office.Interop.Outlook): the application, its
// MAPI namespace, default folders and their items. Outlook itself is not rebuilt: each default folder and
// the items saved in it live in memory for the rest of the run (a static store), so contacts exported to
// Outlook can be imported again in the same run.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderContacts
    }

    public enum OlItemType
    {
        olContactItem
    }

    public class Application
    {
        /// <summary>The stand-in's own version.</summary>
        public string Version
        {
            get { return "16.0.0.0"; }
        }

        public NameSpace GetNamespace(string type)
        {
            return new NameSpace();
        }
    }

    public class NameSpace
    {
        static readonly Dictionary<OlDefaultFolders, MAPIFolder> Folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        internal NameSpace()
        {
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            if (!Folders.ContainsKey(folderType))
                Folders.Add(folderType, new MAPIFolder());
            return Folders[folderType];
        }
    }

    public class MAPIFolder
    {
        internal MAPIFolder()
        {
        }

        public Items Items { get; } = new Items();
    }

    public class Items
    {
        internal readonly List<object> Saved = new List<object>();

        internal Items()
        {
        }

        public int Count
        {
            get { return Saved.Count; }
        }

        /// <summary>1-based, as in Outlook.</summary>
        public object this[int index]
        {
            get { return Saved[index - 1]; }
        }

        /// <summary>A new item for this folder; it joins the folder when it is saved.</summary>
        public object Add(object type)
        {
            return new ContactItem(this);
        }

        /// <summary>
        /// Outlook loads only the named properties of the items read afterwards; the stand-in holds every
        /// property in memory already, so there is nothing to restrict.
        /// </summary>
        public void SetColumns(string columns)
        {
        }
    }
}
