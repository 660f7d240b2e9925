// Stand-in for the UUT's device state (its BIT results, inputs, switches, sensors and faults), which the operator changes
// from the simulator's console as the unit's switches and faults would change on a real bench. Each bool is a switch.
namespace UUT_Simulator
{
    static class State
    {
        public static ulong Bit = ulong.MaxValue;             // BIT word, bit = 1 pass (COM_GET_BIT)
        public static byte[] Sdi = { 0x11, 0x11, 0x02 };      // SDI equalizer / cable driver nibbles after the BIT word
        public static ushort Discretes = 0;                   // discrete inputs 1..16 = bits 0..15
        public static sbyte GxTemp = 41, PcbTemp = 37;        // °C, polled by the UUT monitor
        public static bool Loopback = true;                   // serial loopback plugs fitted
        public static int CanChannel = 0;                     // 0 = A, 1 = B (COM_CAN_A_TEST / COM_CAN_B_TEST)
        public static bool[] CanOk = { true, true };          // a broken channel echoes nothing
        public static bool CanEcho;                           // between COM_START_CAN_ECHO and COM_STOP_CAN_ECHO
        public static int UsbTo, Key;                         // USB switched to: 1 = I7, 2 = IMX; key waiting for SLAVE_ATP on the I7
        public static byte[] Ethernet = { 10, 0, 0, 2, 255, 255, 255, 0, 10, 0, 0, 1, 0x00, 0x06, 0xB6, 0x12, 0x34, 0x56 };  // IP, mask, gateway, MAC
        public static bool Watchdog = true;                   // COM_RESET restarts the unit through its watchdog
        public static string[] SlaveVer = { "1.2.0", "3.1" }; // SLAVE_ATP and CF image versions on the I7
        public static byte[] DspTables = new byte[12];        // DSP A, B, E, D x 3 tables: 0 valid, 1 invalid, 2 undefined
        public static bool Nack, BadCs, Silent;               // faults: ACT byte 0x00, wrong checksum, no reply
    }
}
