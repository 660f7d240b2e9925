// Stand-in for the UUT's device state (its BIT results, inputs, switches, sensors and faults), which the operator changes
// from the simulator's console as the unit's switches and faults would change on a real bench. Each bool is a switch.
namespace UUT_Simulator
{
    static class State
    {
        public static ulong Bit = ulong.MaxValue;             // BIT word, bit = 1 pass (COM_GET_BIT)
        public static byte[] Sdi = { 0x11, 0x11, 0x01 };      // SDI equalizer / cable driver nibbles after the BIT word
        public static ushort Discretes = 0;                   // discrete inputs 1..16 = bits 0..15
        public static sbyte GxTemp = 41, PcbTemp = 37;        // °C, polled by the UUT monitor
        public static bool Loopback = true;                   // serial loopback plugs fitted
        public static bool Short;                             // 12 V output shorted (load box switch at SHORT)
        public static byte Out12V = 1;                        // 12 V output level: 1 = 12 V, 0 = 7.5 V (COM_12V_LOAD_*)
        public static int CanChannel = 0;                     // 0 = A, 1 = B (COM_CAN_A_TEST / COM_CAN_B_TEST)
        public static bool[] CanOk = { true, true };          // a broken channel echoes nothing
        public static bool CanEcho;                           // between COM_START_CAN_ECHO and COM_STOP_CAN_ECHO
        public static int EtnNicSpeed = 1000, G3LinkSpeed = 100; // Mbps: the unit's Ethernet NIC and its G3 board's link
        public static bool EtnCorrupt;                        // fault: the first Ethernet echo of a link comes back with a byte changed
        public static bool Nack, BadCs, Silent;               // faults: ACT byte 0x00, wrong checksum, no reply
    }
}
