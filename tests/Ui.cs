using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the start on a new pack folder and pumps the window's messages while a test waits.
    /// </summary>
    public static class Ui
    {
        public static string NewPack()
        {
            var dir = Path.Combine(Path.GetTempPath(), "PagesTest-" + Guid.NewGuid().ToString("N"));
            Pages.Program.Configure(dir);
            return dir;
        }

        public static void WaitFor(Func<bool> done, int timeoutMs = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void Pump(int ms = 100)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }
}
