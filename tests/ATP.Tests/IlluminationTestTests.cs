using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // 5.6 Illumination Test (a ParameterizedTestForm page): start-up commands on load, a multi command and a toggle command
    // per button; the operator's marks, "Pass All" and "Clear Results" decide the result
    public sealed class IlluminationTestTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public IlluminationTestTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Fact]
        public void CommandsGoOutAndTheMarksDecide()
        {
            var host = new ScreenHost(m_Window, 5);
            GeneralTestForm test = host.Test;
            // The page sends its start-up commands on load, so both must reach the simulator
            // before any button is pressed.
            Assert.True(m_Uut.WaitFor("rx COM_ILLUM_ON") && m_Uut.WaitFor("rx COM_ILLUM_PWR_RED_MAX_ILLUMINATION"));
            host.Click("ILUM PWR OFF");
            Assert.True(m_Uut.WaitFor("rx COM_ILLUM_PWR_GREEN_OFF") && m_Uut.WaitFor("rx COM_ILLUM_PWR_RED_OFF"));
            host.Click("ILUM PWR GREEN ON");
            host.Click("ILUM PWR GREEN OFF");
            Assert.True(m_Uut.WaitFor("rx COM_ILLUM_PWR_GREEN_ON") && m_Uut.WaitFor("rx COM_ILLUM_PWR_GREEN_OFF"));

            // Only the visible marks count. There are four: three Pass leave one unmarked.
            PassFailParameter[] marks = test.Controls.OfType<PassFailParameter>().Where(p => p.Visible).ToArray();
            foreach (PassFailParameter mark in marks.Take(3))
                ScreenHost.Find<RadioButton>(mark, r => r.Text == "Pass").PerformClick();
            // Any unmarked mark keeps the result Unexecuted.
            Assert.Equal("Unexecuted", host.Status);
            ScreenHost.Find<RadioButton>(marks[3], r => r.Text == "Fail").PerformClick();
            // A single Fail decides the result.
            Assert.Equal("Fail", host.Status);
            host.Click("Pass All");
            Assert.Equal("Pass", host.Status);
            host.Click("Clear Results");
            Assert.Equal("Unexecuted", host.Status);
        }

        // A page whose detection LEDs line up beside its pass/fail marks, with more LEDs than the twelve marks
        [Fact]
        public void ThirteenAlignedDetectionLedsInitialize()
        {
            // Thirteen LEDs is one more than the twelve marks beside which they are aligned.
            // Initializing must cope with the extra one.
            using (var test = new ParameterizedTestForm(false, false, true) { m_bAlignDetectionLedsPosition = true })
            {
                for (int i = 1; i <= 13; i++)
                    test.AddDetectionLedParameter("LED " + i);
                test.InitializeTest();
                Assert.Equal("Unexecuted", ScreenHost.Result(test));
            }
        }
    }
}
