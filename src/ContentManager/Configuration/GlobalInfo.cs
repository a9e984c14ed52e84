using System.Collections.Generic;

namespace ContentManager.Configuration
{
    public static class GlobalInfo
    {
        /// <summary>
        /// The attributes of every page type; the start fills it before any page is built.
        /// </summary>
        public static readonly Dictionary<GlobalTypes.eType, Attributes> Dict = new Dictionary<GlobalTypes.eType, Attributes>();
    }
}
