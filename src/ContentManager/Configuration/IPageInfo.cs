using System.Collections.Generic;

namespace ContentManager.Configuration
{
    /// <summary>
    /// What is known of a page type before any page is built.
    /// </summary>
    public interface IPageInfo
    {
        bool IsReadOnly { get; }
        string LocalizedName { get; }
        GlobalTypes.eType TypeId { get; }
        bool IsHideIfEmpty { get; }
        bool IsLoadAllowed { get; }
        bool IsTransferable { get; }
        IList<string> FileExts { get; }
        IList<string> Legacy { get; }
        IList<string> InternalDependency { get; }
        IList<string> ExternalDependency { get; }
    }
}
