/*
 * Runs screen 4 three times. The simulator's short sense is on or off, the typed HIGH current
 * varies, and the LOW current is fixed at 1.55, inside 1.25-1.85. Short on with 2.1 A, inside
 * 1.8-2.4, passes. Short off fails, and so does 2.5 A, which is above 2.4.
 */
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // 5.5 Power Output 12V Test: 12V_SHORT drives the output high and reads the short sense
    // (discrete-in bit 5); the operator's currents are checked against 1.8-2.4 A (HIGH) and 1.25-1.85 A (LOW)
    public sealed class PowerOutput12VTestTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public PowerOutput12VTestTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Theory]
        [InlineData("on", "2.1", "Pass")]
        [InlineData("off", "2.1", "Fail")]
        [InlineData("on", "2.5", "Fail")]
        public void TheShortAndTheCurrentsDecide(string shorted, string highCurrent, string result)
        {
            m_Uut.Send("short " + shorted);
            var host = new ScreenHost(m_Window, 4);
            GeneralTestForm test = host.Test;
            host.Click("12V_SHORT");
            Button low = ScreenHost.Find<Button>(test, b => b.Text == "12V_LOAD_Low");
            // The low-load button is clicked only once it is enabled and the visible parameter has
            // left Unexecuted, meaning the short check has finished.
            Assert.True(ScreenHost.Pump(() => low.Enabled && ScreenHost.Find<PassFailParameter>(test, p => p.Visible).ParameterStatus != TestStatus.Unexecuted, 5000));
            host.Click("12V_LOAD_Low");
            // The low-load command must reach the simulator before the currents are typed and
            // checked.
            Assert.True(m_Uut.WaitFor("rx COM_12V_LOAD_LOW_7_5_VOLT"));
            ScreenHost.Find<TextBox>(test, t => t.Name == "txtParameter1Name").Text = highCurrent;
            ScreenHost.Find<TextBox>(test, t => t.Name == "txtParameter2Name").Text = "1.55";
            host.Click("בדוק תוצאות");
            Assert.Equal(result, host.WaitForResult());
        }
    }
}
