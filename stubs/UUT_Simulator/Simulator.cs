// Stand-in for the unit under test (UUT): the device the program talks BCOM to over its serial line
// (and over Ethernet, and whose CAN channels the CAN test drives; see Can.cs).
// It sits on the far end of a socat pty pair (raw, no echo) whose other end the program opens as its COM port:
//   socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link=/tmp/uut &
//   mono UUT_Simulator.exe /tmp/uut [--tcp 127.0.0.1:8005]     (or UUT_TCP=host:port: also connect as the unit to the program's TCP server)
// Every frame [id][len][cs][payload] gets exactly one reply [id][4+n][cs][0x02 ACK][payload n], written in one piece,
// built from the payload received and the device state (State.cs), which the operator changes by typed commands (help).
// Each command received is printed as "rx COM_NAME"; each console command is answered "ok <command>" or "? <command>".
//
// How to add replies (one area of the unit = one file):
//   static class Xxx {
//       public static void Register() {
//           Simulator.Reply(GeneralTestForm.COM_XXX, payload => new byte[] { ... });    // the reply's payload after the ACK byte
//           Simulator.Command("word", "word <args>   what it changes", args => { ... });   // a bench command, if needed
//       }
//   }
// then add Xxx.Register to Areas below. Device state goes into State.cs; a bool field there is a switch ("name on|off")
// with no more code. A reply is picked by the longest registered COM_* payload the received payload starts with;
// anything else gets the generic ACK with an empty payload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ATP;

namespace UUT_Simulator
{
    static class Simulator
    {
        static readonly Action[] Areas = { General.Register, Can.Register, Shoham.Register, Part1.Register, Part2.Register, Ethernet.Register };

        static readonly List<KeyValuePair<byte[], Func<byte[], byte[]>>> s_Replies = new List<KeyValuePair<byte[], Func<byte[], byte[]>>>();
        static readonly SortedDictionary<string, KeyValuePair<string, Action<string[]>>> s_Commands = new SortedDictionary<string, KeyValuePair<string, Action<string[]>>>();
        static readonly FieldInfo[] s_ComFields = typeof(GeneralTestForm).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(byte[])).ToArray();
        public static readonly object Lock = new object();
        // A console that has taken the serial line over (not BCOM): gets each byte, false = a BCOM frame starts
        public static Func<byte, bool> Raw;
        static Stream s_Line;

        public static void Reply(byte[] command, Func<byte[], byte[]> reply) { s_Replies.Add(new KeyValuePair<byte[], Func<byte[], byte[]>>(command, reply)); }
        public static void Command(string word, string help, Action<string[]> action) { s_Commands[word] = new KeyValuePair<string, Action<string[]>>(help, action); }
        public static void Log(string line) { Console.WriteLine(line); }
        public static void Start(ThreadStart loop) { new Thread(loop) { IsBackground = true }.Start(); }
        public static void Write(byte[] data) { lock (s_Line) { s_Line.Write(data, 0, data.Length); s_Line.Flush(); } }
        public static bool OnOff(string word) { return word == "on" ? true : word == "off" ? false : throw new ArgumentException(word); }

        static int Main(string[] args)
        {
            if (args.Length < 1 || args[0].StartsWith("-"))
            {
                Console.Error.WriteLine("usage: mono UUT_Simulator.exe <pty path> [--tcp host:port]");
                return 2;
            }
            foreach (Action register in Areas)
                register();
            int i = Array.IndexOf(args, "--tcp");
            string tcp = i > 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("UUT_TCP");
            // Two streams: Mono's FileStream writes back read-buffered bytes when one stream reads and writes a pty
            var pty = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            var ptyOut = s_Line = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Start(() => { try { Serve(pty, ptyOut, ""); } catch (IOException) { } Log("pty closed"); Environment.Exit(1); });
            if (!string.IsNullOrEmpty(tcp))
                Start(() => Connect(tcp));
            Log("UUT simulator on " + args[0] + (string.IsNullOrEmpty(tcp) ? "" : " and tcp " + tcp) + "; type help");
            string line;
            while ((line = Console.ReadLine()) != null)
                Bench(line.Trim());
            return 0;
        }

        // The unit as the program's TCP client: retry every second, reconnect when dropped
        static void Connect(string hostPort)
        {
            string[] hp = hostPort.Split(':');
            bool logged = false;
            while (true)
            {
                try
                {
                    using (var client = new TcpClient(hp[0], int.Parse(hp[1])))
                    {
                        Log("tcp connected to " + hostPort);
                        logged = false;
                        Serve(client.GetStream(), client.GetStream(), "tcp ");
                    }
                    Log("tcp dropped");
                }
                catch (Exception ex)
                {
                    if (!logged)
                        Log("tcp " + hostPort + ": " + ex.Message + " (retrying every second)");
                    logged = true;
                }
                Thread.Sleep(1000);
            }
        }

        static void Serve(Stream link, Stream output, string tag)
        {
            var frame = new byte[256];
            while (Read(link, frame, 0, 1))
            {
                Func<byte, bool> raw = Raw;
                if (tag == "" && raw != null && raw(frame[0]))
                    continue;
                if (!Read(link, frame, 1, 1) || !Read(link, frame, 2, Math.Max(frame[1], (byte)3) - 2))
                    break;
                byte[] reply = Answer(frame.Take(Math.Max(frame[1], (byte)3)).ToArray(), tag);
                if (reply != null)
                    lock (output)
                    {
                        output.Write(reply, 0, reply.Length);
                        output.Flush();
                    }
            }
        }

        static bool Read(Stream link, byte[] buffer, int offset, int count)
        {
            for (int n; count > 0; offset += n, count -= n)
                if ((n = link.Read(buffer, offset, count)) <= 0)
                    return false;
            return true;
        }

        static byte[] Answer(byte[] frame, string tag)
        {
            lock (Lock)
            {
                byte[] payload = frame.Skip(3).ToArray();
                string name = s_ComFields.Where(f => ((byte[])f.GetValue(null)).SequenceEqual(payload)).Select(f => f.Name).FirstOrDefault() ?? BitConverter.ToString(payload);
                if (frame.Sum(b => b) % 256 != 0)
                {
                    Log(tag + "rx bad checksum " + BitConverter.ToString(frame) + " (not answered)");
                    return null;
                }
                Log(tag + "rx " + name);
                var reply = s_Replies.Where(r => payload.Take(r.Key.Length).SequenceEqual(r.Key)).OrderByDescending(r => r.Key.Length).Select(r => r.Value(payload)).FirstOrDefault() ?? new byte[0];
                if (State.Silent)
                    return null;
                byte[] answer = new byte[] { frame[0], (byte)(4 + reply.Length), 0, (byte)(State.Nack ? 0x00 : 0x02) }.Concat(reply).ToArray();
                answer[2] = (byte)(-answer.Sum(b => b) + (State.BadCs ? 1 : 0));
                Log(tag + "tx " + BitConverter.ToString(answer));
                return answer;
            }
        }

        // The operator's bench: help, state, the areas' commands, and "<bool field of State> on|off"
        static void Bench(string line)
        {
            string[] w = line.ToLowerInvariant().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            FieldInfo[] state = typeof(State).GetFields(BindingFlags.Public | BindingFlags.Static);
            if (w.Length == 0)
                return;
            lock (Lock)
            {
                try
                {
                    FieldInfo toggle = state.FirstOrDefault(f => f.FieldType == typeof(bool) && f.Name.ToLowerInvariant() == w[0]);
                    if (w[0] == "help")
                    {
                        foreach (var c in s_Commands.Values)
                            Log("  " + c.Key);
                        Log("  <switch> on|off   switches: " + string.Join(" ", state.Where(f => f.FieldType == typeof(bool)).Select(f => f.Name.ToLowerInvariant())));
                        Log("  state             print the device state");
                    }
                    else if (w[0] == "state")
                        foreach (FieldInfo f in state)
                            Log("  " + f.Name + " = " + (f.GetValue(null) is ulong u ? "0x" + u.ToString("X16") : f.GetValue(null) is Array a ? string.Join(" ", a.Cast<object>()) : f.GetValue(null)));
                    else if (s_Commands.ContainsKey(w[0]))
                        s_Commands[w[0]].Value(w.Skip(1).ToArray());
                    else if (toggle != null && w.Length == 2)
                        toggle.SetValue(null, OnOff(w[1]));
                    else
                        throw new ArgumentException(line);
                    Log("ok " + line);
                }
                catch (Exception)
                {
                    Log("? " + line + "   (help lists the commands)");
                }
            }
        }
    }
}
