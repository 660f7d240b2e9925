/*
 * Runs SerialCom's BCOM requests against the UUT simulator fixture. xUnit builds a new instance of
 * this class for each test, so every test gets its own SerialCom, opened in the constructor and
 * closed in Dispose. The error tests switch on one simulator fault mode, send COM_GET_BIT with a
 * 500 ms timeout and switch the mode off in a finally block, so the next test meets a normal
 * simulator. The KCOM test builds its own socat pty pair and writes a reply to it in two pieces.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SerialCommunication;
using Xunit;

namespace ATP.Tests
{
    // SerialCom's BCOM round trip against the UUT simulator over a pty (the frmMain link settings: 115200 8N1)
    public sealed class SerialComTests : IClassFixture<UutSimulatorFixture>, IDisposable
    {
        readonly UutSimulatorFixture m_Uut;
        readonly SerialCom m_SerialCom = new SerialCom();

        public SerialComTests(UutSimulatorFixture uut)
        {
            m_Uut = uut;
            m_SerialCom.OpenCom(uut.Port, 115200, 8, Parity.None, StopBits.One);
        }

        public void Dispose() => m_SerialCom.CloseCom();

        /// <summary>
        /// The mode is a simulator console command, and the fixture throws if the simulator does
        /// not answer it with "ok " plus the command.
        /// </summary>
        ComError Send(string mode)
        {
            m_Uut.Send(mode + " on");
            try
            {
                m_SerialCom.SendBcomMessage(GeneralTestForm.COM_GET_BIT, true, 500, out ComError error);
                return error;
            }
            finally { m_Uut.Send(mode + " off"); }
        }

        [Fact]
        public void GetBit_AckedWithBitWordAndSdiNibbles()
        {
            byte[] reply = m_SerialCom.SendBcomMessage(GeneralTestForm.COM_GET_BIT, true, out ComError error);

            Assert.Equal(ComError.NoError, error);
            Assert.Equal(4 + 11, reply.Length);
            // Reads the eight bytes from offset 4 as one ulong and expects every bit to be set.
            Assert.Equal(ulong.MaxValue, BitConverter.ToUInt64(reply, 4));
            // WaitFor only scans lines after its last match, so this finds the simulator's log
            // line for this request.
            Assert.True(m_Uut.WaitFor("rx COM_GET_BIT"));
        }

        [Fact]
        public void Nack_IsReported() => Assert.Equal(ComError.NackRecieved, Send("nack"));

        [Fact]
        public void BadChecksum_IsReported() => Assert.Equal(ComError.CheckSumError, Send("badcs"));

        [Fact]
        public void NoReply_TimesOut() => Assert.Equal(ComError.TimeOut, Send("silent"));

        [Fact]
        public void KcomReply_WhoseRestComesLater_IsReadWhole()
        {
            // a KCOM reply [ACK][length 10, little endian][data][CS] on a pty pair of its own, its last five bytes 20 ms after the first
            byte[] frame = { 0x06, 10, 0, 0, 0, 0x11, 0x22, 0x33, 0x44, 0x46 };
            string pty = "/tmp/kcom-" + Process.GetCurrentProcess().Id;
            var kcom = new SerialCom { m_bReceiveProtocol = Communication_Protocol.KCOM };
            using (var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={pty} pty,raw,echo=0,link={pty}-far") { UseShellExecute = false }))
            {
                try
                {
                    // Waits up to 100 × 20 ms = 2 s for socat to create both links, because
                    // OpenCom needs the link to exist.
                    for (int i = 0; i < 100 && !(File.Exists(pty) && File.Exists(pty + "-far")); i++)
                        Thread.Sleep(20);
                    kcom.OpenCom(pty, 115200, 8, Parity.None, StopBits.One);
                    using (var far = new FileStream(pty + "-far", FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                    {
                        // The 300 ms delay lets the read start waiting first, and the 20 ms gap
                        // leaves the reader holding only the first five bytes until the rest
                        // arrives.
                        Task writer = Task.Run(() => { Thread.Sleep(300); far.Write(frame, 0, 5); far.Flush(); Thread.Sleep(20); far.Write(frame, 5, 5); far.Flush(); });
                        byte[] reply = kcom.Read_Kcom_Message_Without_Send(2000, out ComError error);
                        // Waiting on the task rethrows any write failure before the asserts run.
                        writer.Wait();

                        Assert.Equal(ComError.NoError, error);
                        Assert.Equal(frame, reply);
                    }
                }
                finally
                {
                    // Closes the port before socat is killed, then removes both links so a later
                    // run with the same process id starts clean.
                    kcom.CloseCom();
                    socat.Kill();
                    File.Delete(pty);
                    File.Delete(pty + "-far");
                }
            }
        }
    }
}
