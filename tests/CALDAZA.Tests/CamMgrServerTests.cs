/*
 * Exercises a camera manager that loads drivers from a folder, pairs each line of an index file
 * with one of them, and then routes commands, frames and parameter strings by camera index. Every
 * test gets a fresh temporary folder and one server built on the CamDll folder beside the test
 * assembly. The constructor creates the folder, and Dispose closes the server before deleting the
 * folder with everything in it. The Open helper writes the index file into that folder before
 * calling Open, so each test fixes the pairs through the lines it passes.
 */
using CALDAZA.VCF35.Camera;
using CALDAZA.VCF35.Camera.Server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace CALDAZA.Tests
{
    public class CamMgrServerTests : IDisposable
    {
        /// <summary>
        /// Resolved from the test assembly's location rather than the working folder, so it does
        /// not change when a test changes the working folder.
        /// </summary>
        static readonly string DriverFolder = Path.Combine(Path.GetDirectoryName(typeof(CamMgrServerTests).Assembly.Location), "CamDll");
        /// <summary>
        /// A GUID in "N" form gives each test instance its own folder name, so runs do not share an
        /// index file.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "cam" + Guid.NewGuid().ToString("N"));
        readonly CamMgrServer _server = new CamMgrServer(DriverFolder, "CamIndex.txt");

        public CamMgrServerTests()
        {
            Directory.CreateDirectory(this._folder);
        }

        public void Dispose()
        {
            this._server.Close();
            Directory.Delete(this._folder, true);
        }

        /// <summary>
        /// Lines are written one per line and replace any earlier index file; the return value is
        /// Open's own.
        /// </summary>
        bool Open(params string[] lines)
        {
            File.WriteAllLines(Path.Combine(this._folder, "CamIndex.txt"), lines);
            return this._server.Open(this._folder);
        }

        [Fact]
        public void OpenPairsConfigLinesWithDriversInConfigOrder()
        {
            // Of the eight lines only "3@Stub@camA" and "1@Stub@camB" survive, as the asserts
            // below show. A line without the two separators, a negative or non-numeric index, a
            // driver name with no loaded driver and an empty id are all dropped, yet Open still
            // returns true.
            Assert.True(this.Open("3@Stub@camA", "bad line", "-1@Stub@neg", "x@Stub@nan", "5@Other@unknown", "7@Stub@", "1@Stub@camB", "3@Stub@again"));

            // A repeated index stays with its first line.
            string id = null;
            // The index list keeps the file's order, 3 before 1, not a sorted order.
            Assert.Equal(new[] { 3, 1 }, this._server.GetIndexList());
            Assert.Equal(2, this._server.GetNumOfReadyCams());
            Assert.True(this._server.GetIdByIndex(3, ref id));
            Assert.Equal("camA", id);

            // A second Open is true and keeps the pairs without reading the file again.
            Assert.True(this.Open("0@Stub@other"));
            Assert.Equal(new[] { 3, 1 }, this._server.GetIndexList());
        }

        [Fact]
        public void OpenIsFalseWithoutDrivers()
        {
            // The temporary folder holds only the index file, so no driver loads from it.
            var server = new CamMgrServer(this._folder, "CamIndex.txt");
            File.WriteAllText(Path.Combine(this._folder, "CamIndex.txt"), "0@Stub@cam");
            Assert.False(server.Open(this._folder));
            // A null driver folder and a null index file name give false rather than an exception.
            Assert.False(new CamMgrServer(null, null).Open(this._folder));

            // The default constructor in a working folder without CamDll.
            string current = Directory.GetCurrentDirectory();
            // The working folder is process-wide, so it is restored in finally; otherwise later
            // tests would resolve relative paths against a folder that gets deleted.
            Directory.SetCurrentDirectory(this._folder);
            try
            {
                Assert.False(new CamMgrServer().Open(this._folder));
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
        }

        [Fact]
        public void DefaultConstructorLoadsDriversFromCamDllOfTheWorkingFolder()
        {
            string current = Directory.GetCurrentDirectory();
            // The parent of DriverFolder is the folder that contains CamDll, which the default
            // constructor looks for relative to the working folder.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(DriverFolder));
            try
            {
                var server = new CamMgrServer();
                File.WriteAllText(Path.Combine(this._folder, "CamIndex.txt"), "2@Stub@cam");
                Assert.True(server.Open(this._folder));
                Assert.Equal(new[] { 2 }, server.GetIndexList());
                // This server is not the fixture's, so Dispose would not close it.
                server.Close();
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
        }

        [Fact]
        public void CommandsAreNotInitBeforeOpenAndAfterClose()
        {
            int w = 0, h = 0, f = 0;
            string id = null;
            // Every camera command reports NotInit before Open, whatever the index.
            Assert.Equal(ECamReturnCode.NotInit, this._server.Snap(0));
            Assert.Equal(ECamReturnCode.NotInit, this._server.HwTrigger(0));
            Assert.Equal(ECamReturnCode.NotInit, this._server.Config(0));
            Assert.Equal(ECamReturnCode.NotInit, this._server.Live(0));
            Assert.Equal(ECamReturnCode.NotInit, this._server.Freeze(0));
            Assert.Equal(ECamReturnCode.NotInit, this._server.Resolution(0, ref w, ref h, ref f));
            Assert.Equal(ECamReturnCode.NotInit, this._server.Control(0, "GetGain", IntPtr.Zero, 0));
            // Queries show the unopened state by null, false or zero instead of a return code.
            Assert.Null(this._server.GetParameters());
            Assert.False(this._server.SetParameters("0$Gain=2"));
            Assert.False(this._server.SaveParameter(this._folder));
            Assert.False(this._server.GetIdByIndex(0, ref id));
            Assert.Equal(0, this._server.GetNumOfReadyCams());
            Assert.Null(this._server.GetIndexList());

            Assert.True(this.Open("0@Stub@cam"));
            Assert.Equal(ECamReturnCode.Success, this._server.Snap(0));
            // Close returns true and drops the pairs, so the index that worked just before gives
            // NotInit again.
            Assert.True(this._server.Close());
            Assert.Equal(ECamReturnCode.NotInit, this._server.Snap(0));

            // Open again after Close loads the drivers and the pairs anew.
            Assert.True(this.Open("4@Stub@cam"));
            Assert.Equal(new[] { 4 }, this._server.GetIndexList());
        }

        [Fact]
        public void UnknownIndexIsErrorAndControlNotFound()
        {
            int w = 0, h = 0, f = 0;
            this.Open("0@Stub@cam");
            // Index 9 is not paired. Commands give Error, while Control gives NotFound and
            // GetImageInfo gives false, so callers must check both kinds of result.
            Assert.Equal(ECamReturnCode.Error, this._server.Snap(9));
            Assert.Equal(ECamReturnCode.Error, this._server.HwTrigger(9));
            Assert.Equal(ECamReturnCode.Error, this._server.Config(9));
            Assert.Equal(ECamReturnCode.Error, this._server.Live(9));
            Assert.Equal(ECamReturnCode.Error, this._server.Freeze(9));
            Assert.Equal(ECamReturnCode.Error, this._server.Resolution(9, ref w, ref h, ref f));
            Assert.Equal(ECamReturnCode.NotFound, this._server.Control(9, "GetGain", IntPtr.Zero, 0));
            Assert.False(this._server.GetImageInfo(9, ref w, ref h, ref f));
        }

        [Fact]
        public void SnapAndHwTriggerHandFramesToTheCallback()
        {
            this.Open("0@Stub@cam");
            // Control takes an unmanaged pointer and a byte count. The int 3 is written into four
            // bytes of global memory and freed right after the call, so the server is expected to
            // read it during the call.
            IntPtr format = Marshal.AllocHGlobal(4);
            Marshal.WriteInt32(format, 3);
            this._server.Control(0, "SetFormat", format, 4);
            Marshal.FreeHGlobal(format);
            var frames = new List<byte[]>();
            // The callback is handed an unmanaged buffer, so its bytes are copied into a managed
            // array before the callback returns; the asserts inside run on the thread that calls
            // back.
            this._server.SetCallback((index, buff, size, w, h, f) =>
            {
                Assert.Equal(0, index);
                // With width 640 and height 480, the expected size is 640*480*3 = 921600 bytes
                // once the format has been set to 3.
                Assert.Equal(640 * 480 * 3, size);
                var copy = new byte[size];
                Marshal.Copy(buff, copy, 0, size);
                frames.Add(copy);
            });

            // Snap and HwTrigger both deliver their frame before returning, since the count is
            // checked right after with no wait.
            Assert.Equal(ECamReturnCode.Success, this._server.Snap(0));
            Assert.Equal(ECamReturnCode.Success, this._server.HwTrigger(0));

            Assert.Equal(2, frames.Count);
            // The first bytes differ, so the two frames carry different content rather than one
            // buffer handed over twice.
            Assert.NotEqual(frames[0][0], frames[1][0]);
        }

        [Fact]
        public void AsyncCallbackGetsFramesCutToTheBufferSizeWhileLive()
        {
            this.Open("0@Stub@a", "1@Stub@b");
            var received = new List<Tuple<int, int>>();
            var got = new ManualResetEventSlim();
            // The value 100 sticks: the later 0 does not replace it, as every frame below is 100
            // bytes long.
            this._server.AsyncBuffSize = 100;
            this._server.AsyncBuffSize = 0;
            // The callback runs on another thread, so the list is locked for each add and each
            // read. The event lets the test wait for camera 1 instead of sleeping.
            this._server.SetAsyncCallback((index, buff, w, h, f) =>
            {
                lock (received) received.Add(Tuple.Create(index, buff.Length));
                if (index == 1) got.Set();
            }, 5);

            // Live with an index starts only that camera; nothing from camera 0 may reach the list
            // until the Live without arguments below.
            Assert.Equal(ECamReturnCode.Success, this._server.Live(1));
            // The 5000 ms bound turns a camera that never delivers into a failed assert rather
            // than a hung test.
            Assert.True(got.Wait(5000));
            Assert.Equal(ECamReturnCode.Success, this._server.Freeze(1));
            lock (received)
            {
                Assert.All(received, r => Assert.Equal(100, r.Item2));
                Assert.DoesNotContain(received, r => r.Item1 == 0);
            }

            // Live() reaches every paired camera.
            got.Reset();
            this._server.Live();
            Assert.True(got.Wait(5000));
            // Camera 1's frame may arrive before camera 0's, so a short sleep gives camera 0 time
            // to deliver before Freeze.
            Thread.Sleep(50);
            this._server.Freeze();
            lock (received) Assert.Contains(received, r => r.Item1 == 0);
        }

        [Fact]
        public void ParametersRoundTripBetweenCamerasAndFiles()
        {
            this.Open("0@Stub@a", "1@Stub@b");
            // The string lists cameras separated by '#'. Each camera starts with its index and
            // '$', followed by its settings as Key=Value joined by '$'.
            string parameters = this._server.GetParameters();
            Assert.StartsWith("0$", parameters);
            Assert.Contains("#1$", parameters);
            // Saving writes the current settings into the folder, so LoadParameter can bring them
            // back at the end.
            Assert.True(this._server.SaveParameter(this._folder));

            // The entry with index "x" is skipped while the call still returns true; camera 1 gets
            // Gain 7 and camera 0 gets Width 32.
            Assert.True(this._server.SetParameters("1$Gain=7#x$Gain=9#0$Width=32"));
            int w = 0, h = 0, f = 0;
            Assert.True(this._server.GetImageInfo(0, ref w, ref h, ref f));
            Assert.Equal(32, w);
            // Camera 1's other settings keep their values of 640, 480, 1 and 10000; only the gain
            // changed.
            Assert.Contains("1$Width=640$Height=480$Format=1$Exposure=10000$Gain=7", this._server.GetParameters());

            // Loading the saved file undoes both changes and gives back the exact string read
            // before.
            Assert.True(this._server.LoadParameter(this._folder));
            Assert.Equal(parameters, this._server.GetParameters());
        }

        [Fact]
        public void ControlAndConfigActOnTheCameraSettings()
        {
            this.Open("0@Stub@cam");
            IntPtr data = Marshal.AllocHGlobal(4);
            try
            {
                Marshal.WriteInt32(data, 25);
                // The value travels as a four-byte int in unmanaged memory. Get writes back into
                // the same buffer, which is zeroed first, so the 25 read back must come from the
                // camera.
                Assert.Equal(ECamReturnCode.Success, this._server.Control(0, "SetExposure", data, 4));
                Marshal.WriteInt32(data, 0);
                Assert.Equal(ECamReturnCode.Success, this._server.Control(0, "GetExposure", data, 4));
                Assert.Equal(25, Marshal.ReadInt32(data));
                // An unknown command name on a paired camera gives Error, unlike an unknown index,
                // which gives NotFound.
                Assert.Equal(ECamReturnCode.Error, this._server.Control(0, "Explode", data, 4));

                // Config puts the exposure back to 10000, the value in a fresh camera's parameter
                // string.
                Assert.Equal(ECamReturnCode.Success, this._server.Config(0));
                this._server.Control(0, "GetExposure", data, 4);
                Assert.Equal(10000, Marshal.ReadInt32(data));
            }
            finally
            {
                // Freed in finally so that a failed assert does not leak the four bytes.
                Marshal.FreeHGlobal(data);
            }
        }

        [Fact]
        public void QueriesGiveIdsAndImageInfo()
        {
            this.Open("0@Stub@first", "1@Stub@second");
            string id = null;
            Assert.True(this._server.GetIdByIndex(1, ref id));
            Assert.Equal("second", id);
            Assert.False(this._server.GetIdByIndex(2, ref id));

            int w = 0, h = 0, f = 0;
            Assert.True(this._server.GetImageInfo(0, ref w, ref h, ref f));
            // A camera reports 640 by 480 with format 1 until its settings change.
            Assert.Equal(new[] { 640, 480, 1 }, new[] { w, h, f });
        }
    }
}
