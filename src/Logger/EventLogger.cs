using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Writes the program's errors to its log file, one entry at a time with the time and the source.
    /// </summary>
    public class EventLogger
    {
        private static readonly object sync = new object();
        private readonly string _source;

        /// <summary>
        /// The log file; by default Pages.log in the user's temporary folder.
        /// </summary>
        public static string LogFile = Path.Combine(Path.GetTempPath(), "Pages.log");

        public EventLogger(string source)
        {
            _source = source;
        }

        public void WriteEntry(Exception ex)
        {
            WriteEntry(_source, "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
        }

        public static void WriteEntry(string source, string message, params object[] args)
        {
            if (args != null && args.Length > 0)
                message = string.Format(message, args);
            lock (sync)
            {
                try
                {
                    File.AppendAllText(LogFile, string.Format("{0:u} [{1}] {2}{3}", DateTime.Now, source, message, Environment.NewLine));
                }
                catch (IOException)
                { }
            }
        }
    }
}
