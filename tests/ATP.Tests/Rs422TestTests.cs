/*
 * Runs screen 1, the RS-422 test, against the simulator's loopback switch. The message-box handler
 * plays the operator who raises and lowers the switch. Without that handler the loopback stays on,
 * so no channel sees it go and the test fails. The second test narrows the screen's channel list
 * to three and then restores the full list.
 */
using System.Linq;
using Xunit;

namespace ATP.Tests
{
    // 5.2 RS-422 Communication Test (RS422_Test_Lorrovex): each channel group asks the operator
    // to raise the loopback switch, then to lower it; a channel passes when the loopback is seen, then gone
    public sealed class Rs422TestTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public Rs422TestTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Theory]
        [InlineData(true, "Pass")]
        [InlineData(false, "Fail")]
        public void TheLoopbackMustComeAndGoWithTheSwitch(bool operatorFlipsSwitch, string result)
        {
            // The loopback starts on, so without a handler each channel sees it but never sees it
            // go away.
            m_Uut.Send("loopback on");
            var host = new ScreenHost(m_Window, 1);
            if (operatorFlipsSwitch)
                host.OnMessageBox = text => m_Uut.Send(text.StartsWith("הרם") ? "loopback on" : "loopback off");   // raise / lower the switch
            host.Click("Start Test");
            Assert.Equal(result, host.WaitForResult());
            // In both cases the screen reaches the last channel and sends its command.
            Assert.True(m_Uut.WaitFor("rx COM_UART_422_2__TST_407_UART5_TO_422_B"));
        }

        [Fact]
        public void ABuiltChannelListIsTestedWhole()
        {
            byte[][] commands = { GeneralTestForm.COM_UART_422_1__TST_FPGA_IP1_TO_422_A, GeneralTestForm.COM_UART_422_1__TST_FPGA_IP2_TO_422_A,
                GeneralTestForm.COM_UART_422_1__TST_FPGA_IP3_TO_422_A, GeneralTestForm.COM_UART_422_1__TST_407_UART5_TO_422_A,
                GeneralTestForm.COM_UART_422_2__TST_407_UART5_TO_422_B };
            m_Uut.Send("loopback on");
            var host = new ScreenHost(m_Window, 1);
            var test = (RS422_Test_Lorrovex)host.Test;
            // Parameter names come from the screen's saved XML, in the order the screen lists
            // them.
            string[] names = ScreenHost.Parameters(test).Select(e => e.GetAttribute("Name")).ToArray();
            // Rebuilds the channel list from the first count names, pairing each with the command
            // at the same index. Five commands are given, so count must not be more than five.
            void Channels(int count)
            {
                test.CreateChannelsList(count);
                for (int i = 0; i < count; i++)
                    test.AddChannelToList(new ParameterStruct(names[i]), commands[i]);
            }
            try
            {
                Channels(3);
                host.OnMessageBox = text => m_Uut.Send(text.StartsWith("הרם") ? "loopback on" : "loopback off");
                host.Click("Start Test");
                Assert.Equal("Pass", host.WaitForResult());
                Assert.Equal(new[] { "Pass", "Pass", "Pass" }, ScreenHost.ParameterResults(test));
            }
            finally
            {
                // The worker thread must finish before the list is rebuilt. The list is then
                // restored to every parameter so that later tests on the shared window see all
                // channels.
                ScreenHost.WaitForWorker(test);
                Channels(names.Length);
            }
        }
    }
}
