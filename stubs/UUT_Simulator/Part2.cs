// Stand-in for more of the UUT (see Simulator.cs): its versions and burned serial number, its touch screen, what its screen
// shows (the internal PC's DVI, the brightness squares with the photometer's readings of them), the internal PC's RS-422
// ports and USB-to-serial port (answered by SLAVE_ATP on that PC), and the IMX8 debug console: after "imx8 boot" (the
// unit power-cycled with the RS-232 cable on "RS-232 IMX8") the serial line plays the IMX8's Linux console until the
// program sends a BCOM frame again (the cable back on "RS-232 SOFT LOAD").
using System;
using System.Linq;
using System.Text;
using System.Threading;
using ATP;

namespace UUT_Simulator
{
    static class Part2
    {
        const string LOGIN = "imx8qm-var-som login: ", ROOT = "root@imx8qm-var-som:~# ";
        static readonly string[] BOOT = { "U-Boot 2018.03-imx_v2018.03_4.14.98_2.0.0_ga (Variscite VAR-SOM-MX8)", "CPU:   NXP i.MX8QM RevB A53 at 1200 MHz",
            "Starting kernel ...", "[    0.000000] Booting Linux on physical CPU 0x0", "[    4.211534] systemd[1]: Started Serial Getty on ttyLP0.",
            "", "NXP i.MX Release Distro 4.14-sumo imx8qm-var-som ttyLP0", "" };
        static readonly StringBuilder s_Typed = new StringBuilder();
        static bool s_LoggedIn;

        public static void Register()
        {
            // [ASCII version][0]; byte 2 of the command: the version's index
            Simulator.Reply(GeneralTestForm.COM_GET_VERSION.Take(2).ToArray(), p =>
                Encoding.ASCII.GetBytes(p.Length > 2 && p[2] < State.Versions.Length ? State.Versions[p[2]] : "").Concat(new byte[1]).ToArray());
            Simulator.Reply(GeneralTestForm.COM_GET_UNIT_SERIAL_NUMBER, p => BitConverter.GetBytes(State.SerialNumber));
            // [pressed][X u16 LE][Y u16 LE]
            Simulator.Reply(GeneralTestForm.COM_GET_TOUCH_DETAILS_BCOM, p =>
                new[] { (byte)(State.Touched ? 1 : 0) }.Concat(BitConverter.GetBytes(State.TouchX)).Concat(BitConverter.GetBytes(State.TouchY)).ToArray());
            Simulator.Reply(GeneralTestForm.COM_DVI_IN_PC, p => Screen(State.PcDvi ? "the internal PC's picture (its DVI output)" : "no signal on the internal PC's DVI"));
            Simulator.Reply(GeneralTestForm.COM_DSP_A_BRIGHTNESS_UNIFORMITY.Last(), p =>
                Screen("5 white squares at maximum brightness; the photometer at 1 m reads " + string.Join(" ", State.Luminance) + " cd/m²"));
            // SLAVE_ATP, byte 2 = port 1..4: [0x03 pass][name length][PC COM name] / [0x01 fail] / [0x04 not 4 Exar UARTs]
            Simulator.Reply(GeneralTestForm.COM_RS422_TEST.Take(2).ToArray(), p =>
            {
                int i = p.Length > 2 ? p[2] - 1 : -1;
                if (!State.Exar)
                    return new byte[] { 0x04 };
                if (i < 0 || i >= State.Rs422.Length || !State.Rs422[i])
                    return new byte[] { 0x01 };
                return new[] { (byte)0x03, (byte)State.Rs422Com[i].Length }.Concat(Encoding.ASCII.GetBytes(State.Rs422Com[i])).ToArray();
            });
            // SLAVE_ATP opens the I7's USB-to-serial port: [3 open / 4 port not found]; while it is open it loops CPU C's UART5 back
            Simulator.Reply(GeneralTestForm.COM_G3_USB_OPEN_COM, p => new[] { (State.I7ComOpen = State.I7Usb) ? (byte)3 : (byte)4 });
            Simulator.Reply(GeneralTestForm.COM_G3_USB_CLOSE_COM, p => { State.I7ComOpen = false; return new byte[] { 3 }; });
            Simulator.Reply(GeneralTestForm.COM_TST_UART5_TO_I7, p => new[] { p[1], (byte)(State.I7ComOpen && State.I7Uart ? 3 : 1) });

            Simulator.Command("version", "version <index> <text>   the unit's version (COM_GET_VERSION)", a => State.Versions[int.Parse(a[0])] = a[1]);
            Simulator.Command("serial", "serial <number>          the unit's burned serial number", a => State.SerialNumber = uint.Parse(a[0]));
            Simulator.Command("touch", "touch <x> <y>            finger on the touch screen", a => { State.TouchX = ushort.Parse(a[0]); State.TouchY = ushort.Parse(a[1]); State.Touched = true; });
            Simulator.Command("release", "release                  finger off the touch screen", a => State.Touched = false);
            Simulator.Command("lum", "lum <1-5> <cd/m²>         photometer reading of a brightness square", a => State.Luminance[int.Parse(a[0]) - 1] = int.Parse(a[1]));
            Simulator.Command("rs422", "rs422 <1-4> on|off|comN   internal PC's RS-422 port loopback / its COM name", a =>
            {
                if (a[1].StartsWith("com"))
                    State.Rs422Com[int.Parse(a[0]) - 1] = a[1].ToUpperInvariant();
                else
                    State.Rs422[int.Parse(a[0]) - 1] = Simulator.OnOff(a[1]);
            });
            Simulator.Command("imx8", "imx8 boot                power-cycle with the cable on RS-232 IMX8: the line plays the IMX8 console", a =>
            {
                if (a[0] != "boot")
                    throw new ArgumentException();
                s_Typed.Clear();
                s_LoggedIn = false;
                Simulator.Raw = Console_Key;
                Simulator.Log("imx8 console on the serial line" + (State.Imx8Uart ? "" : " (its UART is dead: silent)"));
                Simulator.Start(() =>
                {
                    foreach (string line in BOOT)
                    {
                        Thread.Sleep(150);
                        Console_Write(line + "\r\n");
                    }
                    Console_Write(LOGIN);
                });
            });
        }

        static byte[] Screen(string text)
        {
            Simulator.Log("screen: " + text);
            return new byte[0];
        }

        // A byte the program typed on the IMX8 console: echoed; CR ends the line (getty's login, then the root shell)
        static bool Console_Key(byte b)
        {
            if (b == 0xFF)
            {
                Simulator.Raw = null;
                Simulator.Log("imx8 console off: BCOM again");
                return false;
            }
            if (b != '\r')
            {
                s_Typed.Append((char)b);
                Console_Write(((char)b).ToString());
                return true;
            }
            string line = s_Typed.ToString().Trim();
            s_Typed.Clear();
            Simulator.Log("imx8 console rx '" + line + "'");
            if (!s_LoggedIn)
            {
                s_LoggedIn = line == "root";
                Console_Write("\r\n" + (s_LoggedIn ? ROOT : line == "" ? LOGIN : "Login incorrect\r\n" + LOGIN));
            }
            else
                Console_Write("\r\n" + (line == "" ? "" : "-sh: " + line.Split(' ')[0] + ": command not found\r\n") + ROOT);
            return true;
        }

        static void Console_Write(string text)
        {
            if (State.Imx8Uart && Simulator.Raw != null)
                Simulator.Write(Encoding.ASCII.GetBytes(text));
        }
    }
}
