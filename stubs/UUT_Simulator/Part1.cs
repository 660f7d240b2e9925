// Stand-in for the UUT's USB switch and keyboard path to the internal I7 PC, its Ethernet details, watchdog reset,
// slave (I7) versions, SDI video presence and DSP tables: replies built from State (see Simulator.cs).
using System;
using System.Linq;
using System.Text;
using ATP;

namespace UUT_Simulator
{
    static class Part1
    {
        // The DSPs test's own command (DSPs_Test.COM_GET_DSP_TABLES); reply: 3 FieldValue bytes for each DSP A, B, E, D
        static readonly byte[] GET_DSP_TABLES = { 0x11, 0x85, 0x01 };
        static readonly string[] SDI_NAMES = { "in1", "in2", "in3", "in4", "out" };
        static readonly string[] DSP_NAMES = { "a", "b", "e", "d" }, FIELD_VALUES = { "valid", "invalid", "undefined" };

        static int Index(string[] names, string name) { int i = Array.IndexOf(names, name); return i >= 0 ? i : throw new ArgumentException(name); }

        public static void Register()
        {
            // [2] = computer (1 I7, 2 IMX); a key the SOP types on USB reaches SLAVE_ATP on the I7 only while USB is switched to it
            Simulator.Reply(GeneralTestForm.COM_SET_USB_TO_I7[0].Take(2).ToArray(), p => { State.UsbTo = p[2]; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_KEY_TO_USB_BY_SOP.Take(2).ToArray(), p => { State.Key = State.UsbTo == 1 ? p[5] : 0; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_GET_KEY, p => { byte[] key = BitConverter.GetBytes(State.Key); State.Key = 0; return key; });
            Simulator.Reply(GeneralTestForm.COM_GET_ETHERNET_DETAILS, p => State.Ethernet);
            // The unit restarts; the BIT's watchdog flag (bit 3) tells whether its watchdog did it
            Simulator.Reply(GeneralTestForm.COM_RESET, p => { State.Bit = State.Watchdog ? State.Bit | 8 : State.Bit & ~8UL; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_GET_SLAVE_ATP_VER, p => Encoding.ASCII.GetBytes(State.SlaveVer[0] + "\0"));
            Simulator.Reply(GeneralTestForm.COM_GET_SLAVE_CF_VER, p => Encoding.ASCII.GetBytes(State.SlaveVer[1] + "\0"));
            Simulator.Reply(GET_DSP_TABLES, p => State.DspTables);

            Simulator.Command("mac", "mac XX:XX:XX:XX:XX:XX    MAC address (COM_GET_ETHERNET_DETAILS)", a =>
                a[0].Split(':').Select(x => Convert.ToByte(x, 16)).ToArray().CopyTo(State.Ethernet, 12));
            Simulator.Command("slavever", "slavever atp|cf <ver>    SLAVE_ATP / CF image version on the I7", a =>
                State.SlaveVer[a[0] == "atp" ? 0 : a[0] == "cf" ? 1 : throw new ArgumentException()] = a[1]);
            // SDI nibbles after the BIT word: equalizers 1-4 = 1 (Video_Input) when video comes in, cable driver = 2 (Video_Output)
            Simulator.Command("sdi", "sdi in1|in2|in3|in4|out on|off   SDI video present", a =>
            {
                int i = Index(SDI_NAMES, a[0]), shift = i % 2 * 4;
                int value = Simulator.OnOff(a[1]) ? (i == 4 ? 2 : 1) : 0;
                State.Sdi[i / 2] = (byte)(State.Sdi[i / 2] & ~(0x0F << shift) | value << shift);
            });
            Simulator.Command("dsp", "dsp a|b|e|d <1-3> valid|invalid|undefined   DSP table status", a =>
                State.DspTables[Index(DSP_NAMES, a[0]) * 3 + int.Parse(a[1]) - 1] = (byte)Index(FIELD_VALUES, a[2]));
        }
    }
}
