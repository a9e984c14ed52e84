using System.IO;
using System.Linq;

namespace Utilities.Extensions
{
    public static class ExDirectoryInfo
    {
        /// <summary>
        /// True when the folder does not exist or holds nothing.
        /// </summary>
        public static bool EmptyDir(this DirectoryInfo dir)
        {
            return !dir.Exists || !dir.EnumerateFileSystemInfos().Any();
        }
    }
}
