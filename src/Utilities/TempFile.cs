using Utilities.Extensions;

namespace Utilities
{
    /// <summary>
    /// A name for a new file with the given extension in the temporary folder.
    /// </summary>
    public class TempFile
    {
        public TempFile(string ext)
        {
            FilePath = ExFiles.GetTempFileName(ext);
        }

        public string FilePath { get; private set; }
    }
}
