using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // The Ethernet screens as Tests_Definition builds them, against the UUT simulator's Ethernet side; the unit's address
    // and this PC's are the settings UUT_IP / ATP_PC_IP (tests/run.sh points them at this machine)
    public sealed class EthernetScreensTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        static readonly string UUT_IP = Environment.GetEnvironmentVariable("UUT_IP"), ATP_PC_IP = Environment.GetEnvironmentVariable("ATP_PC_IP");

        public EthernetScreensTests(UutSimulatorFixture uut) { m_Uut = uut; }

        // Mono's Ping reads at most 100 bytes of a reply (72 data bytes), so every 1000-byte echo comes back short:
        // each one counts as a failed ping and the test stops after ten
        [Fact]
        public void ShortEchoesFailThePingTest()
        {
            var test = new Ethernet_Test(UUT_IP, false);
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Start Test");
                Assert.Equal("Fail", host.WaitForResult());
                Assert.Contains("More than 10 fails", ScreenHost.Find<TextBox>(test, t => t.Text.Contains("Replay status: Success")).Text);
            }
        }

        // 256 MB burst to the unit's G3 link (100 Mbps: about 23 s by the test's own constants), then 10000 echoes
        [Fact]
        public void G3BurstAndEchoPass()
        {
            var test = new Ethernet_G3_Test(UUT_IP, false);
            test.SetTestName("Ethernet G3 Burst Test");
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Start Test");
                Assert.Equal("Pass", host.WaitForResult(60000));
                Assert.True(m_Uut.WaitFor("rx COM_ETN_G3_CLOSE_SOCKET"));
            }
        }

        // 512 MB each way on the unit's 1 Gbps NIC and a corrupted echo: the unit's items pass but the echo count;
        // Mono reports every NIC of this PC at 1 Mbps, so the PC's NIC speed items fail too
        [Fact]
        public void BurstCountsACorruptedEcho()
        {
            m_Uut.Send("etn corrupt on");
            var test = new Ethernet_Burst_Test(ATP_PC_IP, UUT_IP, Ethernet_Burst_Test.Ethernet_Channel_Speed.SPEED_1Gbps, false, true);
            test.m_bForceSerialConnection = true;
            try
            {
                using (var host = new ScreenHost(test, m_Uut.Port))
                {
                    host.Click("Start Test");
                    Assert.Equal("Fail", host.WaitForResult(60000));
                    Assert.Equal("Pass", ScreenHost.ParameterResult(host.Test, "Received Data OK"));
                    Assert.Equal("Pass", ScreenHost.ParameterResult(host.Test, "Send Data OK"));
                    Assert.Equal("Fail", ScreenHost.ParameterResult(host.Test, "Send \\ Receive Data OK"));
                    Assert.Equal("Fail", ScreenHost.ParameterResult(host.Test, "Local PC Ethernet NIC Speed at start"));
                }
            }
            finally { m_Uut.Send("etn corrupt off"); }
        }
    }
}
