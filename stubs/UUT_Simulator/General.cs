// Stand-in for the UUT's BIT, discrete inputs and temperature sensors: replies built from State (see Simulator.cs).
using System;
using System.Linq;
using ATP;

namespace UUT_Simulator
{
    static class General
    {
        // The UUT monitor's temperature poll (not one of GeneralTestForm's COM_* fields); reply [GX sbyte][PCB sbyte]
        static readonly byte[] MONITOR_GET_TEMPERATURES = { 0x11, 0x40 };

        public static void Register()
        {
            // 8 bytes BIT word (little-endian UInt64) + 3 bytes SDI nibbles (FenroRex_Response layout)
            Simulator.Reply(GeneralTestForm.COM_GET_BIT, p => BitConverter.GetBytes(State.Bit).Concat(State.Sdi).ToArray());
            // big-endian u16; bit 5 is the 12 V output's short sense: low while the output drives 12 V into a short
            Simulator.Reply(GeneralTestForm.COM_GET_DISCRETE_IN_RD_CS3, p =>
            {
                int d = State.Short && State.Out12V == 1 ? State.Discretes & ~0x20 : State.Discretes | 0x20;
                return new[] { (byte)(d >> 8), (byte)d };
            });
            Simulator.Reply(MONITOR_GET_TEMPERATURES, p => new[] { (byte)State.GxTemp, (byte)State.PcbTemp });

            Simulator.Command("bit", "bit set|clear <0-63>   BIT word bit (1 = pass)", a =>
                State.Bit = a[0] == "set" ? State.Bit | 1UL << int.Parse(a[1]) : a[0] == "clear" ? State.Bit & ~(1UL << int.Parse(a[1])) : throw new ArgumentException());
            Simulator.Command("dis", "dis <1-16> on|off       discrete input", a =>
                State.Discretes = (ushort)(Simulator.OnOff(a[1]) ? State.Discretes | 1 << int.Parse(a[0]) - 1 : State.Discretes & ~(1 << int.Parse(a[0]) - 1)));
            Simulator.Command("temp", "temp gx|pcb <°C>         temperature", a =>
            {
                if (a[0] == "gx") State.GxTemp = sbyte.Parse(a[1]);
                else if (a[0] == "pcb") State.PcbTemp = sbyte.Parse(a[1]);
                else throw new ArgumentException();
            });
        }
    }
}
