/*
 * Runs the Part 1 screens, test numbers 13 to 22, through the main window that the class fixture
 * shares with every test here. Each test sets the simulator's state from its console and opens a
 * screen by number. It then clicks buttons by their text and reads the Status that the screen
 * saves. The tests here do not send anything back to undo the state they set, so a later test sees
 * what an earlier one left in the simulator.
 */
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // 5.14 Control Panel BIT to 5.23 DSPs Tables, each taken from the main window, run against the UUT simulator's state
    public sealed class Part1ScreensTests : IClassFixture<MainWindowFixture>
    {
        /// <summary>
        /// The simulator takes console commands through Send, and WaitFor checks that a line such
        /// as a received command appears in its output.
        /// </summary>
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public Part1ScreensTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        /// <summary>
        /// Opens screen number test, clicks each named button in the given order, and then waits up
        /// to ScreenHost's default 15000 ms for Pass or Fail. If neither comes, it returns whatever
        /// status stands then, so the assertion shows the stuck value.
        /// </summary>
        string Run(int test, params string[] clicks)
        {
            var host = new ScreenHost(m_Window, test);
            foreach (string button in clicks)
                host.Click(button);
            return host.WaitForResult();
        }

        [Fact]
        public void ControlPanelBit_ReadsTheFirstTwoBytesBigEndian()
        {
            m_Uut.Send("bit clear 9");     // byte 1 bit 1 = word bit 1: Ram
            Assert.Equal("Fail", Run(13, "Get BIT"));
        }

        [Fact]
        public void UsbKeyboard_KeysReachTheI7OnceUsbIsSwitchedToIt()
        {
            Assert.Equal("Pass", Run(14, "Internal PC", "Start Test"));
        }

        [Fact]
        public void MacAddress_DefaultMacFails()
        {
            m_Uut.Send("mac 00:06:B6:00:11:4C");
            Assert.Equal("Fail", Run(15, "Start Test"));
        }

        [Fact]
        public void Watchdog_ResetNotByTheWatchdogFails()
        {
            m_Uut.Send("watchdog off");
            Assert.Equal("Fail", Run(16, "Start Test"));
        }

        [Fact]
        public void SlaveVersions_MatchTheConfigurationControlFile()
        {
            Assert.Equal("Pass", Run(17, "Get Versions"));
        }

        [Fact]
        public void RtcFormat_ConfirmedFormatPasses()
        {
            // A Pass alone does not show that the command went out, so the next line also checks
            // that the simulator received COM_RTC_FORMAT.
            Assert.Equal("Pass", Run(18, "RTC Format"));
            Assert.True(m_Uut.WaitFor("rx COM_RTC_FORMAT"));
        }

        [Fact]
        public void SdiOut_NoVideoAtTheCableDriverFails()
        {
            m_Uut.Send("sdi out off");
            Assert.Equal("Fail", Run(19, "SDI OUT"));
        }

        [Fact]
        public void SdiIn1_VideoAtTheEqualizerPasses()
        {
            Assert.Equal("Pass", Run(20, "DSP-A SDI IN1"));
        }

        [Fact]
        public void UsbSwitch_ForcedButtonGoesSerialWhileTheUnitIsOnEthernet()
        {
            var host = new ScreenHost(m_Window, 21);
            GeneralTestForm.m_bEthernetConnection = true;     // no unit connected over TCP
            // The flag is static on GeneralTestForm, so the finally block clears it even if Click
            // throws; otherwise every later screen in this window would see it.
            try { host.Click("USB TO I7"); }
            finally { GeneralTestForm.m_bEthernetConnection = false; }
            // The forced switch command must arrive on the serial link, and the simulator logs it
            // as received.
            Assert.True(m_Uut.WaitFor("rx 11-17-01-01"));
        }

        [Fact]
        public void DspTables_AnInvalidTableFails()
        {
            m_Uut.Send("dsp a 1 invalid");
            var host = new ScreenHost(m_Window, 22);
            ScreenHost.Find<NumericUpDown>(host.Test, n => true).Value = 1;     // the operator shortens the countdown
            host.Click("Start");
            Assert.Equal("Fail", host.WaitForResult());
            // After the run, the result box must lie wholly inside the screen's client area; the
            // message carries its bounds if it does not.
            GroupBox result = ScreenHost.Find<GroupBox>(host.Test, g => g.Name == "groupBoxTestResult");
            Assert.True(host.Test.ClientRectangle.Contains(result.Bounds), "result box at " + result.Bounds);
        }
    }
}
