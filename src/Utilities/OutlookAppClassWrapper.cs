using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Utilities
{
    /// <summary>
    /// One Outlook application for the life of a using block.
    /// </summary>
    public class OutlookAppClassWrapper : IDisposable
    {
        Outlook.Application _Application = new Outlook.Application();

        /// <summary>
        /// The default folder of that type in Outlook's MAPI store.
        /// </summary>
        public Outlook.MAPIFolder GetDefaultFolder(Outlook.OlDefaultFolders folder)
        {
            return _Application.GetNamespace("MAPI").GetDefaultFolder(folder);
        }

        public void Dispose()
        {
            _Application = null;
        }
    }
}
