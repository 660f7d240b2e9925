/*
 * Runs the IMX8 UART screen of the shared main window with bit 34 of the simulator's BIT word set
 * or cleared, and checks that the result follows the bit and that the screen asked for the BIT
 * word.
 */
using Xunit;

namespace ATP.Tests
{
    // 5.12 IMX8 UART Test (IMX8_COM_OK_Test): bit 34 of the unit's BIT word
    public sealed class Imx8UartTestTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public Imx8UartTestTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Theory]
        [InlineData("set", "Pass")]
        [InlineData("clear", "Fail")]
        public void BitWord34DecidesTheResult(string bit, string result)
        {
            // Each row sets the bit itself because the fixture and its BIT word are shared between
            // rows.
            m_Uut.Send("bit " + bit + " 34");
            var host = new ScreenHost(m_Window, 11);
            host.Click("Start Test");
            Assert.Equal(result, host.WaitForResult());
            Assert.True(m_Uut.WaitFor("rx COM_GET_BIT"));
        }
    }
}
