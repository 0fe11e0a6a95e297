using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace SiteKeeper.Tests
{
    /// <summary>
    /// Runs stubs/knet_device.py on one loopback address and reads what it prints.
    /// </summary>
    public sealed class KNetStandIn : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Filled by the process's asynchronous output reader and drained by `NextLine` on the
        /// test's thread.
        /// </summary>
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public string Address { get; private set; }

        public KNetStandIn(string address, string options = "")
        {
            Address = address;
            // `-u` keeps Python from buffering its output, so each line reaches the queue as soon
            // as it is printed.
            process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-u \"" + RepoFile("stubs", "knet_device.py") + "\" " + address + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            // Blocks until the script has printed its banner, so it is known to be running when
            // the constructor returns.
            WaitFor("K-Net stand-in");
        }

        /// <summary>
        /// Walks up from the test binary's folder until one holds the solution file, then joins the
        /// parts onto that folder.
        /// </summary>
        public static string RepoFile(params string[] parts)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "SiteKeeper.slnx")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(new[] { dir }.Concat(parts).ToArray());
        }

        /// <summary>
        /// Types a line on the stand-in's standard input.
        /// </summary>
        public void Type(string line)
        {
            process.StandardInput.WriteLine(line);
            // Flushes at once, so the script reads the line without waiting for more input.
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Waits for a printed line that starts with text and returns it.
        /// </summary>
        public string WaitFor(string text, int seconds = 20)
        {
            string line = NextLine(text, seconds);
            Assert.True(line != null, "The K-Net stand-in on " + Address + " did not print " + text);
            return line;
        }

        /// <summary>
        /// True when the stand-in printed nothing starting with text within the time.
        /// </summary>
        public bool Silent(string text, int seconds)
        {
            // Also consumes every line printed in that window.
            return NextLine(text, seconds) == null;
        }

        private string NextLine(string text, int seconds)
        {
            string line;
            // Each wait on the queue is limited to the time left until this single deadline,
            // clamped at zero. `TryTake` returns false once no line arrives in time, which ends
            // the loop with null.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (lines.TryTake(out line, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (line.StartsWith(text))
                    return line;
            }
            return null;
        }

        public void Dispose()
        {
            // `WaitForExit` runs whether or not the process was killed, so it has ended before its
            // handles are released.
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }
}
