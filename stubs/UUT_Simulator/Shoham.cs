// Stand-in for the Shoham unit's RS-422 channels and its 12 V power output: replies built from State (see Simulator.cs).
// The commands of the manual pages (illumination, DSP and IMX pictures) need no more than the ACK and the "rx" line.
using ATP;

namespace UUT_Simulator
{
    static class Shoham
    {
        public static void Register()
        {
            // RS-422 channel test: [channel][0x03 the loopback answered / 0x01 no loopback]
            foreach (byte[] channel in new[] { GeneralTestForm.COM_UART_422_1__TST_FPGA_IP1_TO_422_A, GeneralTestForm.COM_UART_422_1__TST_FPGA_IP2_TO_422_A,
                GeneralTestForm.COM_UART_422_1__TST_FPGA_IP3_TO_422_A, GeneralTestForm.COM_UART_422_1__TST_407_UART5_TO_422_A, GeneralTestForm.COM_UART_422_2__TST_407_UART5_TO_422_B })
                Simulator.Reply(channel, p => new[] { p[2], (byte)(State.Loopback ? 0x03 : 0x01) });
            // 12 V output level (1 = 12 V, 0 = 7.5 V); its short sense is discrete-in bit 5 (General.cs)
            foreach (byte[] level in new[] { GeneralTestForm.COM_12V_LOAD_HIGH_12V, GeneralTestForm.COM_12V_LOAD_LOW_7_5_VOLT })
                Simulator.Reply(level, p => { State.Out12V = p[2]; return new byte[0]; });
        }
    }
}
