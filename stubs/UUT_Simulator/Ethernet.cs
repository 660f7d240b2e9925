// Stand-in for the UUT's Ethernet side: its NIC and its G3 board's link, as the Ethernet tests drive them over BCOM.
// G3 (Ethernet_G3_Test): COM_ETN_G3_OPEN_SOCKET makes the unit listen on TCP 4001; the PC connects and sends a burst
//   (COM_ETN_G3_RECEIVE_DATA), which the unit counts ([u32 bytes] to COM_ETN_G3_GET_RECEIVE_STATUS); after
//   COM_ETN_G3_RECEIVE_TRANSMIT_DATA it echoes; COM_ETN_G3_CLOSE_SOCKET closes the link.
// Burst (Ethernet_Burst_Test, the ETN_* structs of src/PC_Ethernet_Burst_LIB): ETN_Open_Socket makes the unit connect to
//   the PC's TCP 4000 (reply [0] connected, [1] failed); ETN_Receive_Data: it counts the PC's packets
//   (COM_ETN_GET_RECEIVE_STATUS); ETN_Send_Data: it sends that many bytes in 32 KB packets (reply [u32 Packet_Size]
//   [u32 Number_Of_Packets], then COM_ETN_GET_SEND_STATUS); ETN_Send_Receive_Data: it echoes; COM_ETN_GET_NIC_SPEED.
// Each link carries TCP payload at its speed (State.EtnNicSpeed / G3LinkSpeed Mbps x 1448/1538, as Ethernet frames do).
// Faults: "etn corrupt on" changes a byte in the first echo of each link; "etn nic|g3 <Mbps>" sets a link's speed.
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ATP;
using Ehernet_Burst_Classes;

namespace UUT_Simulator
{
    static class Ethernet
    {
        const int G3_PORT = 4001, PC_PORT = 4000, PACKET_SIZE = 32768;

        static TcpListener s_G3Listener;
        static Socket s_Link;
        static int s_Speed;                     // Mbps of the open link
        static bool s_Echo;
        static ulong s_Expected;                // bytes to receive (burst), 0 = count on (G3)
        static readonly Stopwatch s_Clock = new Stopwatch();
        static readonly ETN_Receive_Status_Response_STRUCT s_Rx = new ETN_Receive_Status_Response_STRUCT();
        static readonly ETN_Send_Status_Response_STRUCT s_Tx = new ETN_Send_Status_Response_STRUCT();

        static byte[] Etn(byte sub) { return new byte[] { 0x11, 0x16, sub }; }

        public static void Register()
        {
            Simulator.Reply(GeneralTestForm.COM_ETN_G3_OPEN_SOCKET, p =>
            {
                Close();
                s_G3Listener = new TcpListener(IPAddress.Any, G3_PORT);
                s_G3Listener.Start();
                TcpListener listener = s_G3Listener;
                Simulator.Start(() => { try { Serve(listener.AcceptSocket(), State.G3LinkSpeed); } catch (Exception) { } });
                return new byte[0];
            });
            Simulator.Reply(GeneralTestForm.COM_ETN_G3_RECEIVE_DATA, p => { Receive(0); return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_ETN_G3_GET_RECEIVE_STATUS, p => BitConverter.GetBytes((uint)s_Rx.Bytes_Received));
            Simulator.Reply(GeneralTestForm.COM_ETN_G3_RECEIVE_TRANSMIT_DATA, p => { s_Echo = true; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_ETN_G3_CLOSE_SOCKET, p => { Close(); return new byte[0]; });

            Simulator.Reply(Etn(ETN_Open_Socket_STRUCT.Etn_Test_SubOpcode), p =>
            {
                var open = new ETN_Open_Socket_STRUCT();
                open.From_Bytes_Array(p);
                Close();
                var link = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try { link.Connect(open.TE_PC_IP_Address, PC_PORT); }
                catch (Exception ex) { Simulator.Log("etn: no connection to " + open.TE_PC_IP_Address + ":" + PC_PORT + ": " + ex.Message); return new byte[] { 1 }; }
                Simulator.Start(() => Serve(link, State.EtnNicSpeed));
                return new byte[] { 0 };
            });
            Simulator.Reply(GeneralTestForm.COM_ETN_GET_NIC_SPEED, p => BitConverter.GetBytes(State.EtnNicSpeed));
            Simulator.Reply(Etn(ETN_Receive_Data_STRUCT.Etn_Test_SubOpcode), p =>
            {
                var rx = new ETN_Receive_Data_STRUCT();
                rx.From_Bytes_Array(p);
                Receive((ulong)rx.Packet_Size * rx.Number_Of_Packets);
                return new byte[0];
            });
            Simulator.Reply(GeneralTestForm.COM_ETN_GET_RECEIVE_STATUS, p => s_Rx.To_Bytes_Array());
            Simulator.Reply(Etn(ETN_Send_Data_STRUCT.Etn_Test_SubOpcode), p =>
            {
                var tx = new ETN_Send_Data_STRUCT();
                tx.From_Bytes_Array(p);
                uint packets = (uint)((tx.Number_Of_Bytes + PACKET_SIZE - 1) / PACKET_SIZE);
                s_Tx.Send_Status = ETN_Send_Status_Response_STRUCT.Send_Data_Status.Started;
                s_Tx.Bytes_Sent = 0;
                s_Tx.Number_Of_Errors = 0;
                Socket link = s_Link;
                Simulator.Start(() => Send(link, packets));
                return BitConverter.GetBytes((uint)PACKET_SIZE).Concat(BitConverter.GetBytes(packets)).ToArray();
            });
            Simulator.Reply(GeneralTestForm.COM_ETN_GET_SEND_STATUS, p =>
                new[] { (byte)s_Tx.Send_Status }.Concat(BitConverter.GetBytes(s_Tx.Bytes_Sent)).Concat(BitConverter.GetBytes(s_Tx.Number_Of_Errors)).ToArray());
            Simulator.Reply(Etn(ETN_Send_Receive_Data_STRUCT.Etn_Test_SubOpcode), p => { s_Echo = true; return new byte[0]; });
            Simulator.Reply(GeneralTestForm.COM_ETN_CLOSE_SOCKET, p => { Close(); return new byte[0]; });

            Simulator.Command("etn", "etn corrupt on|off | etn nic|g3 <Mbps>   echo fault; the unit's NIC / G3 link speed", a =>
            {
                if (a[0] == "corrupt") State.EtnCorrupt = Simulator.OnOff(a[1]);
                else if (a[0] == "nic") State.EtnNicSpeed = int.Parse(a[1]);
                else if (a[0] == "g3") State.G3LinkSpeed = int.Parse(a[1]);
                else throw new ArgumentException();
            });
        }

        static void Receive(ulong expected)
        {
            s_Echo = false;
            s_Expected = expected;
            s_Rx.Receive_Status = ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Started;
            s_Rx.Bytes_Received = 0;
            s_Rx.Bytes_Read_NIC = 0;
            s_Rx.Time_Elapsed = 0;
            s_Clock.Restart();
        }

        static void Close()
        {
            try { s_G3Listener?.Stop(); } catch (Exception) { }
            try { s_Link?.Close(); } catch (Exception) { }
            s_G3Listener = null;
            s_Link = null;
            s_Echo = false;
        }

        // The unit's side of an open link: counts what it receives (at the link's speed), or echoes it
        static void Serve(Socket link, int speed)
        {
            s_Link = link;
            s_Speed = speed;
            Simulator.Log("etn: linked to " + link.RemoteEndPoint + " at " + speed + " Mbps");
            var buffer = new byte[65536];
            bool corrupted = false;
            try
            {
                for (int n; (n = link.Receive(buffer)) > 0;)
                    if (s_Echo)
                    {
                        if (State.EtnCorrupt && !corrupted)
                        {
                            buffer[0] ^= 0xFF;
                            corrupted = true;
                        }
                        link.Send(buffer, n, SocketFlags.None);
                    }
                    else
                    {
                        s_Rx.Bytes_Received += (ulong)n;
                        s_Rx.Bytes_Read_NIC = (long)s_Rx.Bytes_Received;
                        Pace(s_Rx.Bytes_Received);
                        if (s_Expected > 0 && s_Rx.Bytes_Received >= s_Expected)
                        {
                            s_Rx.Time_Elapsed = s_Clock.Elapsed.Ticks;
                            s_Rx.Receive_Status = ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Done;
                            Simulator.Log("etn: received " + s_Rx.Bytes_Received + " bytes");
                        }
                    }
            }
            catch (Exception) { }
            Simulator.Log("etn: link closed");
        }

        static void Send(Socket link, uint packets)
        {
            var packet = new byte[PACKET_SIZE];
            new Random().NextBytes(packet);
            s_Clock.Restart();
            try
            {
                for (uint i = 0; i < packets; i++)
                {
                    s_Tx.Bytes_Sent += (ulong)link.Send(packet);
                    Pace(s_Tx.Bytes_Sent);
                }
            }
            catch (Exception) { s_Tx.Number_Of_Errors++; }
            s_Tx.Send_Status = ETN_Send_Status_Response_STRUCT.Send_Data_Status.Done;
            Simulator.Log("etn: sent " + s_Tx.Bytes_Sent + " bytes");
        }

        static void Pace(ulong bytes)
        {
            int ms = (int)(bytes * 8 * 1538 / 1448 / (s_Speed * 1000.0) - s_Clock.ElapsedMilliseconds);
            if (ms > 0)
                Thread.Sleep(ms);
        }
    }
}
