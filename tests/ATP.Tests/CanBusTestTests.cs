/*
 * Runs the CAN-BUS screen of one shared main window against the UUT simulator, whose CAN side the
 * program reaches through the port in the UUT_CAN_PORT environment variable. One case switches the
 * simulator's channel B echo on or off and checks the overall result. The other case leaves CAN-A
 * with no listener so its adapter fails to start, then points the variable back at the simulator
 * before CAN-B starts.
 */
using System;
using System.Net;
using System.Net.Sockets;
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
            // Set on each run because the other case points the variable elsewhere.
            Environment.SetEnvironmentVariable("UUT_CAN_PORT", m_Uut.CanPort.ToString());
            m_Uut.Send("can b " + channelB);
            var host = new ScreenHost(m_Window, 2);
            // Waiting for the screen's start-up command keeps the click from landing before the
            // screen has loaded.
            Assert.True(m_Uut.WaitFor("rx COM_IMX_GRADIENT_ON"));     // its start-up command
            host.Click("Start Test");
            Assert.Equal(result, host.WaitForResult());
            Assert.True(m_Uut.WaitFor("can B rx id 0x201 " + (channelB == "on" ? "echoed" : "not echoed")));
        }

        [Fact]
        public void AnAdapterThatDoesNotStartFailsItsOwnChannel()
        {
            // Port 0 takes a free loopback port, and stopping the listener leaves nothing behind
            // that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("UUT_CAN_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());   // nothing there on CAN-A
            listener.Stop();
            m_Uut.Send("can b on");
            var host = new ScreenHost(m_Window, 2);
            Assert.True(m_Uut.WaitFor("rx COM_IMX_GRADIENT_ON"));
            // The message box naming CAN-BUS-B comes between the channels, so CAN-B reaches the
            // simulator again.
            host.OnMessageBox = text => { if (text.Contains("CAN-BUS-B")) Environment.SetEnvironmentVariable("UUT_CAN_PORT", m_Uut.CanPort.ToString()); };
            host.Click("Start Test");
            Assert.Equal("Fail", host.WaitForResult());
            Assert.Contains(m_Window.Messages, m => m.Contains("Error at Init CAN"));
            // The per-channel items in order: CAN-A failed and CAN-B passed.
            Assert.Equal(new[] { "Fail", "Pass" }, ScreenHost.ParameterResults(host.Test));
        }
    }
}
