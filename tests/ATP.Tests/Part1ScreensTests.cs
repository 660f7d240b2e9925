using System.Reflection;
using System.Windows.Forms;
using FenroRex;
using Xunit;

namespace ATP.Tests
{
    // The screens issue 8 joined to the main window, each built as frmMainATPForm.Tests_Definition builds it,
    // run against the UUT simulator's state
    public sealed class Part1ScreensTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public Part1ScreensTests(UutSimulatorFixture uut) { m_Uut = uut; }

        string Run(GeneralTestForm test, params string[] clicks)
        {
            using (var host = new ScreenHost(test, m_Uut.Port) { MessageBoxAnswer = DialogResult.Yes })
            {
                foreach (string button in clicks)
                    host.Click(button);
                return host.WaitForResult();
            }
        }

        [Fact]
        public void ControlPanelBit_ReadsTheFirstTwoBytesBigEndian()
        {
            m_Uut.Send("bit clear 9");     // byte 1 bit 1 = word bit 1: Ram
            var test = new BIT_Test();
            test.m_bForceSerialConnection = true;
            Assert.Equal("Fail", Run(test, "Get BIT"));
        }

        [Fact]
        public void UsbKeyboard_KeysReachTheI7OnceUsbIsSwitchedToIt()
        {
            Assert.Equal("Pass", Run(new USB_Keyboard_Sim_Test(), "Internal PC", "Start Test"));
        }

        [Fact]
        public void MacAddress_DefaultMacFails()
        {
            m_Uut.Send("mac 00:06:B6:00:11:4C");
            var test = new MAC_Address_Test();
            test.m_bForceSerialConnection = true;
            Assert.Equal("Fail", Run(test, "Start Test"));
        }

        [Fact]
        public void Watchdog_ResetNotByTheWatchdogFails()
        {
            m_Uut.Send("watchdog off");
            var test = new ResetTest_Long_Res();
            test.m_bForceSerialConnection = true;
            Assert.Equal("Fail", Run(test, "Start Test"));
        }

        [Fact]
        public void SlaveVersions_MatchTheConfigurationControlFile()
        {
            Assert.Equal("Pass", Run(new Slave_VersionTest(), "Get Versions"));
        }

        [Fact]
        public void RtcFormat_ConfirmedFormatPasses()
        {
            var test = new RTC_Format();
            test.m_bForceSerialConnection = true;
            Assert.Equal("Pass", Run(test, "RTC Format"));
            Assert.True(m_Uut.WaitFor("rx COM_RTC_FORMAT"));
        }

        static void Detect(ParameterizedTestForm test, string led, string name, params byte[][] commands)
        {
            test.m_bForceSerialConnection = true;
            test.m_bDetectionLedUsed = true;
            var cmd = new ToggleCommand(commands.Length, true, true, 100);
            cmd.AddCommand(name, commands[0]);
            for (int i = 1; i < commands.Length; i++)
                cmd.AddMultiCommand(commands[i]);
            test.AddToggleCommand(cmd);
            test.AddDetectionLedParameter(led);
        }

        [Fact]
        public void SdiOut_NoVideoAtTheCableDriverFails()
        {
            m_Uut.Send("sdi out off");
            var test = new SDI_Out_Test(new[] { FenroRex_Response.BIT_NAME.CD_SDI_Exist_U15 });
            Detect(test, "SDI OUT", "SDI OUT", GeneralTestForm.COM_SHOW_DSP_A, GeneralTestForm.COM_DSP_A_OSD_CLR_SCR, GeneralTestForm.COM_DSP_A_BAR);
            Assert.Equal("Fail", Run(test, "SDI OUT"));
        }

        [Fact]
        public void SdiIn1_VideoAtTheEqualizerPasses()
        {
            var test = new SDI_PAL_Inputs_Test(true, false, new[] { FenroRex_Response.BIT_NAME.EQ_SDI1_Exist_U13 }, Video_Type.SDI);
            Detect(test, "SDI IN1", "DSP-A SDI IN1", GeneralTestForm.COM_SHOW_DSP_A, GeneralTestForm.COM_DSP_A_OSD_CLR_SCR, GeneralTestForm.COM_DSP_A_BAR_CLR_SCR, GeneralTestForm.COM_DSP_A_SDI_IN1);
            Assert.Equal("Pass", Run(test, "DSP-A SDI IN1"));
        }

        [Fact]
        public void UsbSwitch_ForcedButtonGoesSerialWhileTheUnitIsOnEthernet()
        {
            var test = new Select_Connection_ParameterizedTestForm();
            var cmd = new ToggleCommand(2, true, true, 100);
            cmd.AddCommand("USB TO I7", GeneralTestForm.COM_SET_USB_TO_I7[0]);
            cmd.AddMultiCommand(GeneralTestForm.COM_SET_USB_TO_I7[1]);
            typeof(Select_Connection_ParameterizedTestForm).GetMethod("AddToggleCommand", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(ToggleCommand), typeof(bool) }, null).Invoke(test, new object[] { cmd, true });
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                GeneralTestForm.m_bEthernetConnection = true;     // no unit connected over TCP
                try { host.Click("USB TO I7"); }
                finally { GeneralTestForm.m_bEthernetConnection = false; }
                Assert.True(m_Uut.WaitFor("rx 11-17-01-01"));
            }
        }

        [Fact]
        public void DspTables_AnInvalidTableFails()
        {
            m_Uut.Send("dsp a 1 invalid");
            var test = new DSPs_Test(false, true, false);
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                ScreenHost.Find<NumericUpDown>(test, n => true).Value = 1;     // the operator shortens the countdown
                host.Click("Start");
                Assert.Equal("Fail", host.WaitForResult());
            }
        }
    }
}
