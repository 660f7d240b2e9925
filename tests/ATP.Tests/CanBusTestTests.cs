using System;
using Xunit;

namespace ATP.Tests
{
    // CAN-BUS Communication Test (CanBus_Test, as Tests_Definition builds it): 100 frames echoed on CAN-A, then CAN-B
    public sealed class CanBusTestTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public CanBusTestTests(UutSimulatorFixture uut) { m_Uut = uut; }

        [Theory]
        [InlineData("on", "Pass")]
        [InlineData("off", "Fail")]
        public void ChannelBEchoDecidesTheResult(string channelB, string result)
        {
            Environment.SetEnvironmentVariable("UUT_CAN_PORT", m_Uut.CanPort.ToString());
            m_Uut.Send("can b " + channelB);
            var test = new CanBus_Test();
            test.AddStartUpCommand(GeneralTestForm.COM_IMX_GRADIENT_ON);
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Start Test");
                Assert.Equal(result, host.WaitForResult());
                Assert.True(m_Uut.WaitFor("can B rx id 0x201 " + (channelB == "on" ? "echoed" : "not echoed")));
            }
        }
    }
}
