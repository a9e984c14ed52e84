using System.IO;

namespace Parser.Media
{
    /// <summary>
    /// One file of a media page (an image, a ringtone or a video) in its type's folder of the pack.
    /// </summary>
    public class MediaFile
    {
        public MediaFile(FileInfo fi)
        {
            Fi = fi;
        }

        public FileInfo Fi { get; private set; }

        public string FullName
        {
            get { return Fi.FullName; }
        }
    }
}
