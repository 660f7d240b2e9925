/*
 * Runs the Part 2 screens, test numbers 23 to 31, on the shared main window and the simulator. The
 * simulator plays the unit, and message-box handlers play the operator's replies. Tests that
 * change simulator state send a second command at their end to set that value back. They also read
 * per-parameter results from the saved XML through ScreenHost.ParameterResults.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // 5.24 Brightness Uniformity to 5.32 the unit's serial number, each taken from the main window, run against the UUT
    // simulator (its state set from its console, as the operator would on the bench)
    public sealed class Part2ScreensTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public Part2ScreensTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Fact]
        public void BrightnessUniformityFailsOnADimSquare()
        {
            // Square 3 is set to 200, which shows up as the third of the five photometer readings
            // checked below.
            m_Uut.Send("lum 3 200");
            var host = new ScreenHost(m_Window, 23);
            GeneralTestForm test = host.Test;
            host.Click("BRT Uniformity");
            Assert.True(m_Uut.WaitFor("the photometer at 1 m reads 310 305 200 298 302"));
            string[] readings = { "310", "305", "200", "298", "302" };
            var boxes = new List<TextBox>();
            // Each pass finds a visible box still holding "0" and gives it the next reading. A
            // filled box no longer matches, so the search moves on and stops when none is left. A
            // sixth such box would index past the five readings and throw.
            for (TextBox box; (box = ScreenHost.Find<TextBox>(test, t => t.Visible && t.Text == "0")) != null; boxes.Add(box))
                box.Text = readings[boxes.Count];
            Assert.Equal(5, boxes.Count);
            host.Click("חשב תוצאה");
            Assert.Equal("Fail", host.WaitForResult());
            // The screen must show the computed figure 0.4314 as a label after the calculation.
            Assert.NotNull(ScreenHost.Find<Label>(test, l => l.Text == "0.4314"));
            // This puts square 3 back to 300 for later tests, and runs only if the assertions
            // above pass.
            m_Uut.Send("lum 3 300");
        }

        [Fact]
        public void InternalPatternShowsThePcOnTheForcedSerialLink()
        {
            var host = new ScreenHost(m_Window, 24);
            GeneralTestForm test = host.Test;
            host.Click("Internal DVI");
            Assert.True(m_Uut.WaitFor("screen: the internal PC's picture"));
            // The operator's Pass choice ends the test at once, so a 1000 ms wait is enough.
            ScreenHost.Find<RadioButton>(test, r => r.Visible && r.Text == "Pass").PerformClick();
            Assert.Equal("Pass", host.WaitForResult(1000));
        }

        [Fact]
        public void Rs422PortsOnOnePcComFail()
        {
            m_Uut.Send("rs422 2 com3");
            var host = new ScreenHost(m_Window, 25);
            host.Click("Start Test");
            // This waits only for Fail, so a Pass status seen along the way does not end the wait
            // the way WaitForResult would.
            Assert.True(ScreenHost.Pump(() => host.Status == "Fail", 15000));   // all four pass, then the same-port check fails the test
            Assert.Contains("RS422-1 and RS422-2 Detected on the same PC COM port - COM3", host.LastMessage);
            // All four ports pass on their own, so the failure sits only in the test's overall
            // status.
            Assert.Equal(new[] { "Pass", "Pass", "Pass", "Pass" }, ScreenHost.ParameterResults(host.Test));
            m_Uut.Send("rs422 2 com4");
        }

        [Fact]
        public void UsbToSerialLoopsBackOnlyWhileOpen()
        {
            var host = new ScreenHost(m_Window, 26);
            host.Click("Start Test");
            Assert.Equal("Pass", host.WaitForResult());
            // After the Pass, the simulator must also have received the close command for the
            // port.
            Assert.True(m_Uut.WaitFor("rx COM_G3_USB_CLOSE_COM"));
        }

        [Fact]
        public void VersionsTestComparesWithTheShippedFile()
        {
            var host = new ScreenHost(m_Window, 27);
            host.Click("Get Versions");
            Assert.Equal("Pass", host.WaitForResult());
        }

        [Fact]
        public void FinalVersionsReloadForTheChosenDisplay()
        {
            var host = new ScreenHost(m_Window, 28);
            GeneralTestForm test = host.Test;
            Assert.Equal("Final Versions Test - EITAN", test.TestName);
            // This sets the combo by Display_Type's value, which takes the combo's items to follow
            // the enum's order; the test name follows the choice.
            ScreenHost.Find<ComboBox>(test, c => true).SelectedIndex = (int)Display_Type.NAMER;
            Assert.Equal("Final Versions Test - NAMER", test.TestName);
            host.Click("קרא גירסאות");
            Assert.Equal("Fail", host.WaitForResult());
            // For this display, the first two versions match and the third does not.
            Assert.Equal(new[] { "Pass", "Pass", "Fail" }, ScreenHost.ParameterResults(test));
        }

        [Fact]
        public void Imx8DebugConsoleAnswersAfterLogin()
        {
            var host = new ScreenHost(m_Window, 29);
            // Every message box the screen raises boots the imx8 in the simulator, and the 30000
            // ms wait leaves room for the boot and the login.
            host.OnMessageBox = text => m_Uut.Send("imx8 boot");
            host.Click("Start Test");
            Assert.Equal("Pass", host.WaitForResult(30000));
            Assert.True(m_Uut.WaitFor("imx8 console rx 'Un Supported Command'"));
        }

        [Fact]
        public void TouchPointsAndReleasePassAMissingPressFails()
        {
            var host = new ScreenHost(m_Window, 30);
            // Each prompt text is matched against fixed fragments and answered with a touch at the
            // matching screen position. Any other prompt gets a release, so the step whose press
            // is not sent fails as the fifth parameter.
            host.OnMessageBox = text => m_Uut.Send(text.Contains("העליונה") ? "touch 20 20" : text.Contains("השמאלית התחתונה") ? "touch 35 1045"
                : text.Contains("הימנית התחתונה") ? "touch 1900 1060" : "release");
            host.Click("Start Test");
            Assert.Equal("Fail", host.WaitForResult(20000));
            Assert.Equal(new[] { "Pass", "Pass", "Pass", "Pass", "Fail" }, ScreenHost.ParameterResults(host.Test));
        }

        [Fact]
        public void TouchStoppedWhilePressedIsNotAPass()
        {
            var host = new ScreenHost(m_Window, 30);
            bool moving = false;
            // The assignment inside the condition sets moving only when the current prompt
            // matches. That prompt gets a press at 1900,540 that is never released before Stop.
            host.OnMessageBox = text => m_Uut.Send((moving = text.Contains("במרכז הצד הימני")) ? "touch 1900 540" : text.Contains("העליונה") ? "touch 20 20"
                : text.Contains("השמאלית התחתונה") ? "touch 35 1045" : text.Contains("הימנית התחתונה") ? "touch 1900 1060" : "release");
            host.Click("Start Test");
            // This waits for that prompt, lets 500 ms of events run while the touch is held, and
            // then presses Stop.
            Assert.True(ScreenHost.Pump(() => moving, 20000));
            ScreenHost.Pump(() => false, 500);
            host.Click("Stop");
            Assert.Equal("Fail", host.WaitForResult());
            // NotEqual accepts null, for when no parameter has that name, as well as Unexecuted or
            // Fail.
            Assert.NotEqual("Pass", ScreenHost.ParameterResult(host.Test, "Touch pressed"));
        }

        [Fact]
        public void SerialNumberIsTypedAndComparedWithTheBurnedOne()
        {
            var host = new ScreenHost(m_Window, 31);
            host.Click("התחל בדיקה");
            // The first click with an empty serial field only shows a message and leaves the test
            // Unexecuted. The serial is then typed into the text box inside the RTL_Panel, and the
            // second click runs the comparison.
            Assert.Contains("הקלד מספר סידורי!", host.LastMessage);
            Assert.Equal("Unexecuted", host.Status);
            ScreenHost.Find<TextBox>(host.Test, t => t.Parent is RTL_Panel).Text = "1717001";
            host.Click("התחל בדיקה");
            Assert.Equal("Pass", host.WaitForResult());
        }
    }
}
