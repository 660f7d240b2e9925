using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ATP.Tests
{
    // Starts the UUT's stand-in for a test class (IClassFixture<UutSimulatorFixture>): socat makes a raw pty pair on
    // /tmp/sim-*, stubs/UUT_Simulator serves its far end. Port = the program's end (open it with SerialCom.OpenCom);
    // Send("nack on") types a bench command into the simulator's console; WaitFor("rx COM_ILLUM_ON") waits for a line
    // of its output (lines after the last Send/WaitFor match). CanPort = the simulator's CAN stream (UUT_CAN_PORT).
    // The test process needs the pty shim preloaded (tests/run.sh does it), or SerialPort.Open fails on the pty.
    public sealed class UutSimulatorFixture : IDisposable
    {
        public readonly string Port;
        public readonly int CanPort;
        readonly Process m_Socat, m_Simulator;
        readonly string m_Name;
        readonly List<string> m_Lines = new List<string>();
        int m_Seen;

        public UutSimulatorFixture()
        {
            if (!(Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("pty_shim"))
                throw new InvalidOperationException("run the tests with stubs/pty_shim/pty_shim.so in LD_PRELOAD (tests/run.sh)");
            // Five levels up from the build output to the repository root; a different output
            // depth breaks the stub paths.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            // The process id plus six GUID characters keeps two fixtures of one process on
            // different links.
            string name = m_Name = "/tmp/sim-" + Process.GetCurrentProcess().Id + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Port = name + "-prog";
            m_Socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={name}-uut") { UseShellExecute = false });
            // Up to 2 s (100 × 20 ms) for both links.
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(name + "-uut")); i++)
                Thread.Sleep(20);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Takes a free port, then frees it for the simulator to open.
            CanPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo("mono", $"{root}/stubs/UUT_Simulator/bin/Debug/net48/UUT_Simulator.exe {name}-uut")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.EnvironmentVariables["UUT_CAN_PORT"] = CanPort.ToString();
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            m_Simulator = Process.Start(start);
            // PulseAll wakes WaitFor for every line. The null at end of stream pulses too, so a
            // waiter rechecks HasExited.
            m_Simulator.OutputDataReceived += (s, e) => { lock (m_Lines) { if (e.Data != null) m_Lines.Add(e.Data); Monitor.PulseAll(m_Lines); } };
            m_Simulator.BeginOutputReadLine();
            // Mono's start may be slow, hence 20 s rather than the default 3 s.
            if (!WaitFor("UUT simulator on", 20000))
                throw new InvalidOperationException("the UUT simulator did not start: " + string.Join("\n", m_Lines));
        }

        public void Send(string consoleCommand)
        {
            // Only output after this command can match, so an earlier "ok nack on" never answers a
            // new one.
            lock (m_Lines)
                m_Seen = m_Lines.Count;
            m_Simulator.StandardInput.WriteLine(consoleCommand);
            if (!WaitFor("ok " + consoleCommand))
                throw new InvalidOperationException("the UUT simulator refused: " + consoleCommand);
        }

        public bool WaitFor(string text, int timeoutMs = 3000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (m_Lines)
                while (true)
                {
                    // Scans from m_Seen and moves past the match. Lines before it are never
                    // matched again, and the same text needs a new line.
                    for (; m_Seen < m_Lines.Count; m_Seen++)
                        if (m_Lines[m_Seen].Contains(text))
                        {
                            m_Seen++;
                            return true;
                        }
                    // Monitor.Wait releases the lock while waiting and returns false at the
                    // deadline. A dead simulator ends the wait at once.
                    if (m_Simulator.HasExited || DateTime.Now >= end || !Monitor.Wait(m_Lines, end - DateTime.Now))
                        return false;
                }
        }

        public void Dispose()
        {
            // The simulator is stopped before socat, whose pty it holds.
            foreach (Process p in new[] { m_Simulator, m_Socat })
                if (!p.HasExited)
                {
                    p.Kill();
                    p.WaitForExit(2000);
                }
            File.Delete(Port);
            File.Delete(m_Name + "-uut");
        }
    }
}
