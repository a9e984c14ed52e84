/*
 * Holds the settings of one page type: its identity, its shown name, its file extensions and its
 * dependency lists. All are set once by the constructor, and only IsReadOnly can be changed
 * afterwards.
 */
using System.Collections.Generic;

namespace ContentManager.Configuration
{
    /// <summary>
    /// The fixed description of one page type, kept in GlobalInfo.Dict.
    /// </summary>
    public class Attributes : IPageInfo
    {
        /// <summary>
        /// Load and transfer are always allowed. The three dependency lists start as empty arrays,
        /// never null, and FileExts is empty when no extension is given.
        /// </summary>
        public Attributes(GlobalTypes.eType typeId, string localizedName, bool isHideIfEmpty, params string[] fileExts)
        {
            TypeId = typeId;
            LocalizedName = localizedName;
            IsHideIfEmpty = isHideIfEmpty;
            IsLoadAllowed = IsTransferable = true;
            FileExts = fileExts;
            Legacy = InternalDependency = ExternalDependency = new string[0];
        }

        /// <summary>
        /// The only property that can be changed after construction. It starts as false.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public string LocalizedName { get; private set; }
        public GlobalTypes.eType TypeId { get; private set; }
        public bool IsHideIfEmpty { get; private set; }
        public bool IsLoadAllowed { get; private set; }
        public bool IsTransferable { get; private set; }
        public IList<string> FileExts { get; private set; }
        public IList<string> Legacy { get; private set; }
        public IList<string> InternalDependency { get; private set; }
        public IList<string> ExternalDependency { get; private set; }
    }
}
