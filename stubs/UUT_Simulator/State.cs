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
        public static bool Short;                             // 12 V output shorted (load box switch at SHORT)
        public static byte Out12V = 1;                        // 12 V output level: 1 = 12 V, 0 = 7.5 V (COM_12V_LOAD_*)
        public static int CanChannel = 0;                     // 0 = A, 1 = B (COM_CAN_A_TEST / COM_CAN_B_TEST)
        public static bool[] CanOk = { true, true };          // a broken channel echoes nothing
        public static bool CanEcho;                           // between COM_START_CAN_ECHO and COM_STOP_CAN_ECHO
        public static int EtnNicSpeed = 1000, G3LinkSpeed = 100; // Mbps: the unit's Ethernet NIC and its G3 board's link
        public static bool EtnCorrupt;                        // fault: the first Ethernet echo of a link comes back with a byte changed
        public static int UsbTo, Key;                         // USB switched to: 1 = I7, 2 = IMX; key waiting for SLAVE_ATP on the I7
        public static byte[] Ethernet = { 10, 0, 0, 2, 255, 255, 255, 0, 10, 0, 0, 1, 0x00, 0x06, 0xB6, 0x12, 0x34, 0x56 };  // IP, mask, gateway, MAC
        public static bool Watchdog = true;                   // COM_RESET restarts the unit through its watchdog
        public static string[] SlaveVer = { "1.2.0", "3.1" }; // SLAVE_ATP and CF image versions on the I7
        public static byte[] DspTables = new byte[12];        // DSP A, B, E, D x 3 tables: 0 valid, 1 invalid, 2 undefined
        public static bool Nack, BadCs, Silent;               // faults: ACT byte 0x00, wrong checksum, no reply
        // Part 2 (Part2.cs)
        public static string[] Versions = { "1.2.0", "2.0.3", "1.0.7", "3.1.0", "3.1.2", "3.1.4" };   // COM_GET_VERSION by index (VersionTest's names)
        public static uint SerialNumber = 1717001;            // burned serial number (COM_GET_UNIT_SERIAL_NUMBER)
        public static bool Touched;                           // finger on the touch screen at TouchX, TouchY (1920x1080 pixels)
        public static ushort TouchX, TouchY;
        public static int[] Luminance = { 310, 305, 300, 298, 302 };   // photometer readings (cd/m²) of the 5 brightness squares
        public static bool PcDvi = true;                      // the internal PC's DVI output reaches the screen
        public static bool Exar = true;                       // the internal PC sees its 4 Exar RS-422 UARTs
        public static bool[] Rs422 = { true, true, true, true };          // RS-422 port loopback seen (knob up)
        public static string[] Rs422Com = { "COM3", "COM4", "COM5", "COM6" };   // the internal PC's COM name of each port
        public static bool I7Usb = true, I7Uart = true, I7ComOpen;        // I7's USB-to-serial port found, CPU C UART5 line to it, port opened
        public static bool Imx8Uart = true;                   // the IMX8 debug UART talks (imx8 boot)
    }
}
