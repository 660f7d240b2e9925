using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // 5.33 Ethernet, 5.34 Ethernet G3 Burst and 5.35 Ethernet Burst, taken from the main window, against the UUT
    // simulator's Ethernet side; the unit's address and this PC's are the settings UUT_IP / ATP_PC_IP (tests/run.sh points
    // them at this machine)
    public sealed class EthernetScreensTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public EthernetScreensTests(UutSimulatorFixture uut) { m_Uut = uut; }

        // The unit's address set to 0.0.0.1 (this network's own range: no host holds it): no echo comes back, each ping
        // counts as a fail and the test stops after ten
        [Fact]
        public void UnitNotAnsweringItsAddressFailsThePingTest()
        {
            // Restored in finally because the environment is process-wide and the other tests read
            // UUT_IP.
            string uutIp = Environment.GetEnvironmentVariable("UUT_IP");
            Environment.SetEnvironmentVariable("UUT_IP", "0.0.0.1");
            try
            {
                using (var w = new MainWindow(m_Uut.Port))
                {
                    var host = new ScreenHost(w, 32);
                    host.Click("Start Test");
                    // Ten unanswered pings must fit in 30 s.
                    Assert.Equal("Fail", host.WaitForResult(30000));
                    Assert.Contains("More than 10 fails", ScreenHost.Find<TextBox>(host.Test, t => t.Text.Contains("Replay status:")).Text);
                }
            }
            finally { Environment.SetEnvironmentVariable("UUT_IP", uutIp); }
        }

        // 256 MB burst to the unit's G3 link (100 Mbps: about 23 s by the test's own constants), then 10000 echoes
        [Fact]
        public void G3BurstAndEchoPass()
        {
            using (var w = new MainWindow(m_Uut.Port))
            {
                var host = new ScreenHost(w, 33);
                host.Click("Start Test");
                // 60 s leaves room over the burst time plus the 10000 echoes.
                Assert.Equal("Pass", host.WaitForResult(60000));
                // The socket close reaching the simulator shows the test finished its G3 session.
                Assert.True(m_Uut.WaitFor("rx COM_ETN_G3_CLOSE_SOCKET"));
            }
        }

        // 512 MB each way on the unit's 1 Gbps NIC, then the echoes, one of them corrupted: the echo count fails, the unit's
        // NIC speed, receive and send items pass (this PC's NIC speed items are left out: Mono reports every NIC at 1 Mbps)
        [Fact]
        public void BurstCountsACorruptedEcho()
        {
            // Switched off in finally so the other tests sharing this simulator get unchanged
            // echoes.
            m_Uut.Send("etn corrupt on");
            try
            {
                using (var w = new MainWindow(m_Uut.Port, unitType: Unit_Type.Shoham_Without_I7))
                {
                    var host = new ScreenHost(w, 34);
                    host.Click("Start Test");
                    host.WaitForResult(60000);
                    // Items named "Local PC" are left out of every check below.
                    var items = ScreenHost.Parameters(host.Test).Where(p => !p.GetAttribute("Name").StartsWith("Local PC"));
                    // Nine unit-side items are expected. A different count means items were added
                    // or dropped, not that a result changed.
                    Assert.Equal(9, items.Count());
                    // Only the echo-count item may fail from the one corrupted echo; every other
                    // item must still pass.
                    Assert.All(items, p => Assert.Equal(p.GetAttribute("Name") == "Send \\ Receive Data OK" ? "Fail" : "Pass", p.GetAttribute("Status")));
                }
            }
            finally { m_Uut.Send("etn corrupt off"); }
        }
    }
}
