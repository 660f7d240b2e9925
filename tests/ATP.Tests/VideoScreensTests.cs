using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // Starts the Kramer 840Hxl stand-in on a pty pair of its own for a test class and makes it the only port the
    // DVI tests' Kramer scan tries (KRAMER_PORT), so the scan writes to no other serial port of this machine;
    // Send("edid byte 20 0x55") types a command into its console (it answers with its status line)
    public sealed class KramerFixture : IDisposable
    {
        /// <summary>
        /// One path per process, so two of these fixtures in one process would share a link.
        /// </summary>
        readonly string m_Port = "/tmp/kramer-" + Process.GetCurrentProcess().Id;
        readonly Process m_Socat, m_Kramer;

        public KramerFixture()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            m_Socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={m_Port} pty,raw,echo=0,link={m_Port}-dev") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(m_Port) && File.Exists(m_Port + "-dev")); i++)
                Thread.Sleep(20);
            var start = new ProcessStartInfo("python3", $"{root}/stubs/Kramer/kramer_840hxl.py {m_Port}-dev") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            m_Kramer = Process.Start(start);
            m_Kramer.StandardOutput.ReadLine();
            // Set for the whole process and still set after Dispose.
            Environment.SetEnvironmentVariable("KRAMER_PORT", m_Port);
        }

        public void Send(string consoleCommand)
        {
            m_Kramer.StandardInput.WriteLine(consoleCommand);
            // Each command is answered by one status line. Reading it keeps the next Send from
            // taking a stale line.
            m_Kramer.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            foreach (Process p in new[] { m_Kramer, m_Socat })
                if (!p.HasExited)
                {
                    p.Kill();
                    p.WaitForExit(2000);
                }
            File.Delete(m_Port);
            File.Delete(m_Port + "-dev");
        }
    }

    // 5.36 DVI IN, 5.37 EDID through the Kramer generator and 5.38 EDID EEPROM through the QBridge adapter, taken from the
    // main window; both EDIDs are compared with GHD10_DVI3.bin beside the program, where the QBridge stand-in's EEPROM image
    // comes from too
    public sealed class VideoScreensTests : IClassFixture<MainWindowFixture>, IClassFixture<KramerFixture>, IDisposable
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;
        readonly KramerFixture m_Kramer;
        static readonly string EDID_FILE = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GHD10_DVI3.bin");

        public VideoScreensTests(MainWindowFixture main, KramerFixture kramer)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
            m_Kramer = kramer;
        }

        public void Dispose()
        {
            // xunit disposes the class after each test. The static Kramer port outlives the
            // screen, so it is closed here for the next scan to reopen.
            if (DVI_In_Test.m_Kramer_SerialCom?.ComIsOpen == true)
                DVI_In_Test.m_Kramer_SerialCom.CloseCom();
        }

        /// <summary>
        /// First parameter whose name starts with the given text.
        /// </summary>
        static PassFailParameter Item(Control test, string name) => ScreenHost.Find<PassFailParameter>(test, p => p.ParameterName.StartsWith(name));

        [Fact]
        public void DviInHotPlugDetectedAndImageMarkedOkPass()
        {
            var host = new ScreenHost(m_Window, 35);
            host.Click("DVI IN");
            Assert.True(ScreenHost.Pump(() => Item(host.Test, "DVI IN1 Hot Plug Detected").ParameterStatus == TestStatus.Pass, 10000));
            ScreenHost.Find<RadioButton>(Item(host.Test, "DVI IN DIRECT image OK"), r => r.Text == "Pass").PerformClick();
            Assert.Equal("Pass", host.WaitForResult());
            Assert.True(m_Uut.WaitFor("rx COM_DVI_IN"));
        }

        // The generator's EDID as in the file, then with byte 20 changed
        [Theory]
        [InlineData(false, "Pass")]
        [InlineData(true, "Fail")]
        public void KramerEdidIsComparedWithTheFile(bool changedByte, string result)
        {
            // The unchanged case writes the file's own byte back. Whatever order the cases run in,
            // each one sets byte 20 itself.
            m_Kramer.Send("edid byte 20 " + (changedByte ? 0x55 : File.ReadAllBytes(EDID_FILE)[20]));
            var host = new ScreenHost(m_Window, 36);
            host.Click("Verify EDID");
            Assert.Equal(result, host.WaitForResult());
        }

        // The adapter's EEPROM image as the file, then a copy of it with byte 20 changed
        [Theory]
        [InlineData(false, "Pass")]
        [InlineData(true, "Fail")]
        public void QBridgeEepromIsComparedWithTheFile(bool changedByte, string result)
        {
            // A new file per case, so cases never share an image.
            string eeprom = Path.Combine(Path.GetTempPath(), "eeprom-" + Guid.NewGuid().ToString("N") + ".bin");
            byte[] image = File.ReadAllBytes(EDID_FILE);
            image[20] = changedByte ? (byte)0x55 : image[20];
            File.WriteAllBytes(eeprom, image);
            // Set before the screen is shown, and cleared in finally so no later test reads a
            // deleted file.
            Environment.SetEnvironmentVariable("QBRIDGE_EEPROM", eeprom);
            try
            {
                var host = new ScreenHost(m_Window, 37);
                host.Click("Verify EDID");
                Assert.Equal(result, host.WaitForResult());
            }
            finally
            {
                Environment.SetEnvironmentVariable("QBRIDGE_EEPROM", null);
                File.Delete(eeprom);
            }
        }
    }
}
