using Xunit;

namespace ATP.Tests
{
    // RS-422 Communication Test (RS422_Test_Lorrovex, as Tests_Definition builds it): each channel group asks the operator
    // to raise the loopback switch, then to lower it; a channel passes when the loopback is seen, then gone
    public sealed class Rs422TestTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public Rs422TestTests(UutSimulatorFixture uut) { m_Uut = uut; }

        [Theory]
        [InlineData(true, "Pass")]
        [InlineData(false, "Fail")]
        public void TheLoopbackMustComeAndGoWithTheSwitch(bool operatorFlipsSwitch, string result)
        {
            m_Uut.Send("loopback on");
            var test = new RS422_Test_Lorrovex(true, false);
            test.AddStartUpCommand(GeneralTestForm.COM_IMX_GRADIENT_ON);
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                if (operatorFlipsSwitch)
                    host.OnMessageBox = text => m_Uut.Send(text.StartsWith("הרם") ? "loopback on" : "loopback off");   // raise / lower the switch
                host.Click("Start Test");
                Assert.Equal(result, host.WaitForResult());
                Assert.True(m_Uut.WaitFor("rx COM_UART_422_2__TST_407_UART5_TO_422_B"));
            }
        }
    }
}
