using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ContentManager.Configuration;

namespace DirectoriesManager
{
    /// <summary>
    /// Knows the working folder (the open pack) and the folder and files of each page type in it.
    /// </summary>
    public class DirManager
    {
        public static readonly DirManager Instance = new DirManager();

        public DirectoryInfo WorkingDir { get; set; }

        /// <summary>
        /// The folder of the type in the working folder; it may not exist yet.
        /// </summary>
        public static DirectoryInfo GetDesigDir(GlobalTypes.eType type)
        {
            return new DirectoryInfo(Path.Combine(Instance.WorkingDir.FullName, type.ToString()));
        }

        /// <summary>
        /// The files of the type's folder with one of its extensions, in the order of the extensions.
        /// </summary>
        public static IList<FileInfo> GetDesigFiles(GlobalTypes.eType type)
        {
            var dir = GetDesigDir(type);
            if (!dir.Exists)
                return new List<FileInfo>();
            var exts = GlobalInfo.Dict[type].FileExts.Select(ext => ext.ToLowerInvariant()).ToList();
            return dir.GetFiles()
                      .Where(fi => exts.Contains(fi.Extension.ToLowerInvariant()))
                      .OrderBy(fi => exts.IndexOf(fi.Extension.ToLowerInvariant()))
                      .ThenBy(fi => fi.Name, StringComparer.OrdinalIgnoreCase)
                      .ToList();
        }
    }
}
