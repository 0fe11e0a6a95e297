/*
 * Tests uploads by KNetHelper and KNetCommand over a pseudo-terminal. Each test instance starts
 * socat, which links a pty at folder/tty to a Python script given folder/device, where the
 * uploaded files end up. The handlers' events go into a blocking queue and are taken in order, and
 * the tests then compare the sent bytes with the device copies. Dispose stops socat and deletes
 * the folder, so every test gets a new port and directory.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Telvilor.KNet.Connectivity;
using Xunit;

namespace KNetConnectivity.Tests
{
    /// <summary>
    /// Uploads through KNetHelper to stubs/knet_usb.py, joined to a pseudo-terminal by socat.
    /// </summary>
    public sealed class UsbUploadTests : IDisposable
    {
        /// <summary>
        /// The unique folder name keeps the ports and files of separate test instances apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knet-usb-" + Guid.NewGuid().ToString("N"));
        private readonly string port;
        private readonly Process socat;
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        public UsbUploadTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "device"));
            port = Path.Combine(folder, "tty");
            // Climbs five levels from the test output directory to the repository's stubs folder,
            // so the result depends on the build output layout.
            string stub = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "knet_usb.py");
            // The raw and echo=0 settings stop the pty from echoing or translating bytes, so
            // binary file data passes through unchanged.
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + port + " EXEC:\"/usr/bin/python3 " + Path.GetFullPath(stub) + " " + Path.Combine(folder, "device") + "\"");
            // socat creates the link after it starts, so this waits up to 50 × 100 ms = 5 s for
            // it; the constructor does not fail if the link never appears.
            for (int i = 0; i < 50 && !File.Exists(port); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            // Kill(true) also ends the Python process that socat started.
            if (!socat.HasExited)
                socat.Kill(true);
            Directory.Delete(folder, true);
        }

        private string WriteFile(string name, int length)
        {
            byte[] data = new byte[length];
            // Seeding with the length gives the same bytes for a given size on every run.
            new Random(length).NextBytes(data);
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        private KNetHelper Helper(params string[] files)
        {
            KNetHelper helper = new KNetHelper(port, new List<string>(files));
            helper.OnError += response => events.Add("error " + response.Trim());
            helper.OnCommandReplyArrived += name => events.Add("loaded " + Path.GetFileName(name));
            return helper;
        }

        private string NextEvent()
        {
            string item;
            // Waits up to 20000 ms, so a missing reply fails the test instead of hanging it.
            Assert.True(events.TryTake(out item, 20000), "No reply from the stand-in.");
            return item;
        }

        [Fact]
        public void FilesArriveByteForByte()
        {
            string page = WriteFile("index.htm", 200);
            string image = WriteFile("logo.gif", 54);
            KNetHelper helper = Helper(page, image);

            Assert.True(helper.LoadWebAccess());

            // Events arrive in the order of the files passed to KNetHelper.
            Assert.Equal("loaded index.htm", NextEvent());
            Assert.Equal("loaded logo.gif", NextEvent());
            helper.Disconnect();
            Assert.Equal(File.ReadAllBytes(page), File.ReadAllBytes(Path.Combine(folder, "device", "index.htm")));
            Assert.Equal(File.ReadAllBytes(image), File.ReadAllBytes(Path.Combine(folder, "device", "logo.gif")));
        }

        [Fact]
        public void OneCommandSendsASecondFileAfterItsFirst()
        {
            USBConnection connection = new USBConnection(port);
            Assert.True(connection.Connect());
            KNetCommand command = new KNetCommand(connection);
            command.OnCommandReplyArrived += name => events.Add("loaded " + Path.GetFileName(name));

            // SendFile returns before the device confirms the file, so the test waits for the
            // loaded event before it sends the second file.
            Assert.True(command.SendFile(WriteFile("index.htm", 200)));
            Assert.Equal("loaded index.htm", NextEvent());
            Assert.True(command.SendFile(WriteFile("logo.gif", 54)));
            Assert.Equal("loaded logo.gif", NextEvent());
            connection.Disconnect();
        }

        [Fact]
        public void ErrorReplyReachesOnError()
        {
            // A zero-length file draws the device's LOAD ERR 2 reply, which reaches OnError rather
            // than OnCommandReplyArrived.
            KNetHelper helper = Helper(WriteFile("empty.htm", 0));

            Assert.True(helper.LoadWebAccess());

            Assert.Equal("error LOAD ERR 2", NextEvent());
            helper.Disconnect();
        }

        [Fact]
        public void PortThatCannotBeOpenedIsReported()
        {
            // LoadWebAccess returns false when the port cannot be opened, even with no files to
            // send.
            Assert.False(new KNetHelper(Path.Combine(folder, "no-such-port"), new List<string>()).LoadWebAccess());
        }

        [Fact]
        public void FileThatCannotBeReadIsNotSent()
        {
            USBConnection connection = new USBConnection(port);
            Assert.True(connection.Connect());
            // A file that does not exist makes SendFile return false rather than throw.
            Assert.False(new KNetCommand(connection).SendFile(Path.Combine(folder, "missing.htm")));
            connection.Disconnect();
        }
    }
}
