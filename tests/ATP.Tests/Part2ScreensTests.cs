using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Configuration_Control_NS;
using Xunit;

namespace ATP.Tests
{
    // The screens issue 9 joined to the main window, each built as frmMainATPForm.Tests_Definition builds it,
    // run against the UUT simulator (its state set from its console, as the operator would on the bench)
    public sealed class Part2ScreensTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public Part2ScreensTests(UutSimulatorFixture uut) { m_Uut = uut; }

        static string[] Statuses(ScreenHost host) =>
            host.Test.SaveToXml(new XmlDocument()).SelectNodes("Parameters/Parameter").Cast<XmlElement>().Select(e => e.GetAttribute("Status")).ToArray();

        [Fact]
        public void BrightnessUniformityFailsOnADimSquare()
        {
            m_Uut.Send("lum 3 200");
            var test = new BrightnessUniformity();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("BRT Uniformity");
                Assert.True(m_Uut.WaitFor("the photometer at 1 m reads 310 305 200 298 302"));
                string[] readings = { "310", "305", "200", "298", "302" };
                var boxes = new List<TextBox>();
                for (TextBox box; (box = ScreenHost.Find<TextBox>(test, t => t.Visible && t.Text == "0")) != null; boxes.Add(box))
                    box.Text = readings[boxes.Count];
                Assert.Equal(5, boxes.Count);
                host.Click("חשב תוצאה");
                Assert.Equal("Fail", host.WaitForResult());
                Assert.NotNull(ScreenHost.Find<Label>(test, l => l.Text == "0.4314"));
            }
            m_Uut.Send("lum 3 300");
        }

        [Fact]
        public void InternalPatternShowsThePcOnTheForcedSerialLink()
        {
            var test = new Internall_Pattern_Test();
            test.SetTestName("Internal PC DVI Test");
            var toggleCmd = new ToggleCommand(2, true, true, 100);
            toggleCmd.AddCommand("Internal DVI", GeneralTestForm.COM_OSD_BAR_OFF);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DVI_IN_PC);
            test.AddToggleCommand(toggleCmd);
            test.AddPassFailParameter("Internal PC DVI");
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Internal DVI");
                Assert.True(m_Uut.WaitFor("screen: the internal PC's picture"));
                ScreenHost.Find<RadioButton>(test, r => r.Visible && r.Text == "Pass").PerformClick();
                Assert.Equal("Pass", host.WaitForResult(1000));
            }
        }

        [Fact]
        public void Rs422PortsOnOnePcComFail()
        {
            m_Uut.Send("rs422 2 com3");
            using (var host = new ScreenHost(new PC_Internal_RS422_Test(), m_Uut.Port))
            {
                host.Click("Start Test");
                Assert.True(ScreenHost.Pump(() => host.Status == "Fail", 15000));   // all four pass, then the same-port check fails the test
                Assert.Contains("RS422-1 and RS422-2 Detected on the same PC COM port - COM3", host.LastMessage);
                Assert.Equal(new[] { "Pass", "Pass", "Pass", "Pass" }, Statuses(host));
            }
            m_Uut.Send("rs422 2 com4");
        }

        [Fact]
        public void UsbToSerialLoopsBackOnlyWhileOpen()
        {
            using (var host = new ScreenHost(new G3_USB_To_Serial_Test(), m_Uut.Port))
            {
                host.Click("Start Test");
                Assert.Equal("Pass", host.WaitForResult());
                Assert.True(m_Uut.WaitFor("rx COM_G3_USB_CLOSE_COM"));
            }
        }

        [Fact]
        public void VersionsTestComparesWithTheShippedFile()
        {
            var versionTest = new VersionTest("Versions Test");
            versionTest.VersionDescription = "VERSIONS_LIST.ATP_VERSIONS";
            versionTest.SetConfigurationControlManager(new Configuration_Control_Manager("config_control.ini"));
            versionTest.m_Unit_Type = Unit_Type.Shoham_Without_I7;
            versionTest.m_bForceSerialConnection = true;
            versionTest.Init_Versions_Parameters(null, null);
            using (var host = new ScreenHost(versionTest, m_Uut.Port))
            {
                host.Click("Get Versions");
                Assert.Equal("Pass", host.WaitForResult());
            }
        }

        [Fact]
        public void FinalVersionsReloadForTheChosenDisplay()
        {
            var list = new List<GeneralTestForm>();
            var test = new Final_Version_Test(new Configuration_Control_Manager("config_control.ini"), "5", "Final Versions Test", list, list.Count);
            test.m_Unit_Type = Unit_Type.Operational;
            test.m_bForceSerialConnection = true;
            test.Init_Versions_Parameters(null, null);
            list.Add(test);
            test.Tree_Node = new TreeNode(test.TestName);
            Assert.Equal("Final Versions Test - EITAN", test.TestName);
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                ScreenHost.Find<ComboBox>(test, c => true).SelectedIndex = (int)Display_Type.NAMER;
                Assert.Equal("Final Versions Test - NAMER", test.TestName);
                host.Click("קרא גירסאות");
                Assert.Equal("Fail", host.WaitForResult());
                Assert.Equal(new[] { "Pass", "Pass", "Fail" }, Statuses(host));
            }
        }

        [Fact]
        public void Imx8DebugConsoleAnswersAfterLogin()
        {
            var test = new IMX8_Debug_COM_Test();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.OnMessageBox = text => m_Uut.Send("imx8 boot");
                host.Click("Start Test");
                Assert.Equal("Pass", host.WaitForResult(30000));
                Assert.True(m_Uut.WaitFor("imx8 console rx 'Un Supported Command'"));
            }
        }

        [Fact]
        public void TouchPointsAndReleasePassAMissingPressFails()
        {
            var test = new Touch_Test();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.OnMessageBox = text => m_Uut.Send(text.Contains("העליונה") ? "touch 20 20" : text.Contains("השמאלית התחתונה") ? "touch 35 1045"
                    : text.Contains("הימנית התחתונה") ? "touch 1900 1060" : "release");
                host.Click("Start Test");
                Assert.Equal("Fail", host.WaitForResult(20000));
                Assert.Equal(new[] { "Pass", "Pass", "Pass", "Pass", "Fail" }, Statuses(host));
            }
        }

        [Fact]
        public void SerialNumberIsTypedAndComparedWithTheBurnedOne()
        {
            var test = new Unit_Serial_Number_Test();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("התחל בדיקה");
                Assert.Contains("הקלד מספר סידורי!", host.LastMessage);
                Assert.Equal("Unexecuted", host.Status);
                ScreenHost.Find<TextBox>(test, t => t.Parent is RTL_Panel).Text = "1717001";
                host.Click("התחל בדיקה");
                Assert.Equal("Pass", host.WaitForResult());
            }
        }
    }
}
