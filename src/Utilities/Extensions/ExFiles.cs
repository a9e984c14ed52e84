using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Utilities.Extensions
{
    public static class ExFiles
    {
        /// <summary>
        /// Writes the text to the file (UTF-8); false, logged, when it cannot.
        /// </summary>
        public static bool ToFile(string file, string text)
        {
            try
            {
                File.WriteAllText(file, text, Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                Logger.EventLogger.WriteEntry("ExFiles", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// A new file name with the extension in the temporary folder.
        /// </summary>
        public static string GetTempFileName(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>
        /// Deletes the folder's files with one of the extensions, except those to keep.
        /// </summary>
        public static void DeleteFilesByExt(DirectoryInfo dir, IList<string> exts, List<FileInfo> keep)
        {
            if (!dir.Exists)
                return;
            foreach (var file in dir.GetFiles())
                if (exts.Contains(file.Extension, StringComparer.OrdinalIgnoreCase) && !keep.Any(k => string.Equals(k.FullName, file.FullName, StringComparison.OrdinalIgnoreCase)))
                    file.Delete();
        }

        /// <summary>
        /// The file's path relative to the folder, as a link in HTML gives it.
        /// </summary>
        public static string GenerateRelativePath(string fromDir, string file)
        {
            var from = new Uri(fromDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            return from.MakeRelativeUri(new Uri(file)).ToString();
        }
    }

    public static class ExHtml
    {
        /// <summary>
        /// Writes an HTML page with nothing in it.
        /// </summary>
        public static bool GenerateEmptyHtmlFile(string file)
        {
            return ExFiles.ToFile(file, "<html><body></body></html>");
        }
    }
}
