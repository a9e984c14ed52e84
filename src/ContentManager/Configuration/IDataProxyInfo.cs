using System.Collections;
using System.Collections.Generic;
using System.IO;
using Pages;

namespace ContentManager.Configuration
{
    /// <summary>
    /// How the pack's data goes into a page and comes back out of it.
    /// </summary>
    public interface IDataProxyInfo
    {
        void Deserialize(IList items, IList<int> chkItems, TypeChecked typeChk, bool readOnly, bool fromDevice, bool serialize);
        bool ItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk);
        void PostItemsSerialize();
        bool SerializationRequired { get; }
        DirectoryInfo DesignatedDir { get; }
    }
}
