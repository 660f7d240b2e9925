using Xunit;

namespace ATP.Tests
{
    // IMX8 UART Test (IMX8_COM_OK_Test, as Tests_Definition builds it): bit 34 of the unit's BIT word
    public sealed class Imx8UartTestTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public Imx8UartTestTests(UutSimulatorFixture uut) { m_Uut = uut; }

        [Theory]
        [InlineData("set", "Pass")]
        [InlineData("clear", "Fail")]
        public void BitWord34DecidesTheResult(string bit, string result)
        {
            m_Uut.Send("bit " + bit + " 34");
            var test = new IMX8_COM_OK_Test();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Start Test");
                Assert.Equal(result, host.WaitForResult());
                Assert.True(m_Uut.WaitFor("rx COM_GET_BIT"));
            }
        }
    }
}
