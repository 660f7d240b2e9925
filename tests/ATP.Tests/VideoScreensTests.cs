using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // Starts the Kramer 840Hxl stand-in on a pty pair of its own for a test class and makes it the only port the
    // DVI tests' Kramer scan tries (KRAMER_PORT), so the scan writes to no other serial port of this machine
    public sealed class KramerFixture : IDisposable
    {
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
            Environment.SetEnvironmentVariable("KRAMER_PORT", m_Port);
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

    // The DVI IN and EDID screens as Tests_Definition builds them: the Kramer generator's hot plug and EDID, and the
    // QBridge adapter's EEPROM (stubs/mpusbapi, its image GHD10_DVI3.bin beside the library)
    public sealed class VideoScreensTests : IClassFixture<UutSimulatorFixture>, IClassFixture<KramerFixture>, IDisposable
    {
        readonly UutSimulatorFixture m_Uut;

        public VideoScreensTests(UutSimulatorFixture uut, KramerFixture kramer) { m_Uut = uut; }

        public void Dispose()
        {
            if (DVI_In_Test.m_Kramer_SerialCom?.ComIsOpen == true)
                DVI_In_Test.m_Kramer_SerialCom.CloseCom();
        }

        // The EDID file beside the program: the screens read it from Application.StartupPath, here the test host's folder
        static readonly string EDID_FILE = new Uri(Application.StartupPath + "/").MakeRelativeUri(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GHD10_DVI3.bin"))).ToString();

        static PassFailParameter Item(Control test, string name) => ScreenHost.Find<PassFailParameter>(test, p => p.ParameterName.StartsWith(name));

        [Fact]
        public void DviInHotPlugDetectedAndImageMarkedOkPass()
        {
            var test = new DVI_In_Test();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("DVI IN");
                Assert.True(ScreenHost.Pump(() => Item(test, "DVI IN1 Hot Plug Detected").ParameterStatus == TestStatus.Pass, 10000));
                ScreenHost.Find<RadioButton>(Item(test, "DVI IN DIRECT image OK"), r => r.Text == "Pass").PerformClick();
                Assert.Equal("Pass", host.WaitForResult());
                Assert.True(m_Uut.WaitFor("rx COM_DVI_IN"));
            }
        }

        [Fact]
        public void KramerEdidMatchesTheFilePass()
        {
            new DVI_In_Test();
            var test = new EDID_Verify_Test_Kramer(EDID_FILE);
            test.SetTestName("EDID Verify Test (Kramer)");
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Verify EDID");
                Assert.Equal("Pass", host.WaitForResult());
            }
        }

        [Fact]
        public void QBridgeEepromMatchesTheFilePass()
        {
            var test = new EDID_Verify_Test(EDID_FILE);
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Verify EDID");
                Assert.Equal("Pass", host.WaitForResult());
            }
        }
    }
}
