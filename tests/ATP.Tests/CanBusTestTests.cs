using System;
using Xunit;

namespace ATP.Tests
{
    // 5.3 CAN-BUS Communication Test (CanBus_Test): 100 frames echoed on CAN-A, then CAN-B
    public sealed class CanBusTestTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public CanBusTestTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Theory]
        [InlineData("on", "Pass")]
        [InlineData("off", "Fail")]
        public void ChannelBEchoDecidesTheResult(string channelB, string result)
        {
            Environment.SetEnvironmentVariable("UUT_CAN_PORT", m_Uut.CanPort.ToString());
            m_Uut.Send("can b " + channelB);
            var host = new ScreenHost(m_Window, 2);
            Assert.True(m_Uut.WaitFor("rx COM_IMX_GRADIENT_ON"));     // its start-up command
            host.Click("Start Test");
            Assert.Equal(result, host.WaitForResult());
            Assert.True(m_Uut.WaitFor("can B rx id 0x201 " + (channelB == "on" ? "echoed" : "not echoed")));
        }
    }
}
