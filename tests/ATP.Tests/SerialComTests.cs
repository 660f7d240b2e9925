using System;
using System.IO.Ports;
using System.Linq;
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
            Assert.Equal(ulong.MaxValue, BitConverter.ToUInt64(reply, 4));
            Assert.True(m_Uut.WaitFor("rx COM_GET_BIT"));
        }

        [Fact]
        public void Nack_IsReported() => Assert.Equal(ComError.NackRecieved, Send("nack"));

        [Fact]
        public void BadChecksum_IsReported() => Assert.Equal(ComError.CheckSumError, Send("badcs"));

        [Fact]
        public void NoReply_TimesOut() => Assert.Equal(ComError.TimeOut, Send("silent"));
    }
}
