// Stand-in for the UUT's two CAN channels A and B. The CAN adapter's stand-in (PCAN_USB) connects to TCP
// 127.0.0.1:$UUT_CAN_PORT (default 7010); each CAN frame is a 14-byte record [ID u32 LE][MSGTYPE u8][LEN u8][DATA 8].
// Between COM_START_CAN_ECHO and COM_STOP_CAN_ECHO the unit echoes every frame back on the channel chosen by
// COM_CAN_A_TEST / COM_CAN_B_TEST, unless that channel is broken ("can a off").
using System;
using System.Net;
using System.Net.Sockets;
using ATP;

namespace UUT_Simulator
{
    static class Can
    {
        public static void Register()
        {
            Simulator.Reply(GeneralTestForm.COM_START_CAN_ECHO, p => { State.CanEcho = true; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_STOP_CAN_ECHO, p => { State.CanEcho = false; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_CAN_A_TEST, p => { State.CanChannel = 0; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_CAN_B_TEST, p => { State.CanChannel = 1; return new byte[0]; });
            Simulator.Command("can", "can a|b on|off          CAN channel works / broken", a =>
                State.CanOk[a[0] == "a" ? 0 : a[0] == "b" ? 1 : throw new ArgumentException()] = Simulator.OnOff(a[1]));

            int port = int.Parse(Environment.GetEnvironmentVariable("UUT_CAN_PORT") ?? "7010");
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                Simulator.Start(() => { while (true) { TcpClient c = listener.AcceptTcpClient(); c.NoDelay = true; Simulator.Start(() => Echo(c)); } });
            }
            catch (Exception ex)
            {
                Simulator.Log("can: no listener on " + port + ": " + ex.Message);
            }
        }

        static void Echo(TcpClient client)
        {
            using (client)
            {
                NetworkStream s = client.GetStream();
                var record = new byte[14];
                try
                {
                    while (true)
                    {
                        for (int got = 0, n; got < record.Length; got += n)
                            if ((n = s.Read(record, got, record.Length - got)) <= 0)
                                return;
                        bool echo;
                        lock (Simulator.Lock)
                            echo = State.CanEcho && State.CanOk[State.CanChannel];
                        Simulator.Log("can " + "AB"[State.CanChannel] + " rx id 0x" + BitConverter.ToUInt32(record, 0).ToString("X") + (echo ? " echoed" : " not echoed"));
                        if (echo)
                            s.Write(record, 0, record.Length);
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
