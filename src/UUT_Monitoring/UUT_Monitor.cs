using System;
using System.Threading;
using BcomProtocol;
using SerialCommunication;

namespace ATP.UUT_Monitoring
{
    /// <summary>
    /// Polls the UUT's temperatures (index 0 = GX, 1 = PCB) over the shared serial port about once a second, in a background thread
    /// </summary>
    public class UUT_Monitor
    {
        /// <summary>Get temperatures; the answer's payload is [GX sbyte °C][PCB sbyte °C]</summary>
        public static readonly byte[] COM_GET_TEMPERATURES = { 0x11, 0x40 };
        /// <summary>
        /// Reported for both sensors whenever there is no valid answer.
        /// </summary>
        public const int NO_READING = -127;
        private const int SENSORS_COUNT = 2;
        private const int POLL_INTERVAL = 1000;
        private const int ANSWER_TIMEOUT = 500;

        private SerialCom m_SerialCom;
        private Action<object[]> m_UpdateSensorEntry;
        private Action<bool> m_UpdateCommStatus;
        private ManualResetEvent m_StopEvent = new ManualResetEvent(false);

        public UUT_Monitor(SerialCom serialCom, Action<object[]> updateSensorEntry, Action<bool> updateCommStatus)
        {
            m_SerialCom = serialCom;
            m_UpdateSensorEntry = updateSensorEntry;
            m_UpdateCommStatus = updateCommStatus;
        }

        public void RunMonitor()
        {
            // Reset lets a stopped monitor be run again. Each call starts a new thread, so a
            // second call without StopMonitor polls twice.
            m_StopEvent.Reset();
            Thread thread = new Thread(Monitor_Thread);
            // A background thread does not keep the process alive on exit.
            thread.IsBackground = true;
            thread.Name = "UUT Monitor";
            thread.Start();
        }

        public void StopMonitor()
        {
            m_StopEvent.Set();
        }

        private void Monitor_Thread()
        {
            // Any exception thrown by a callback ends polling silently until RunMonitor is called
            // again.
            try
            {
                // Polls at once and then about every second. WaitOne(POLL_INTERVAL) also wakes
                // early on stop, so a cycle lasts the read time plus up to 1000 ms.
                do
                {
                    byte[] temperatures = Read_Temperatures();
                    // The read can block for up to ANSWER_TIMEOUT, so a stop issued during the
                    // read skips the update.
                    if (m_StopEvent.WaitOne(0))
                        return;
                    for (int i = 0; i < SENSORS_COUNT; i++)
                        m_UpdateSensorEntry(new object[] { i, temperatures != null ? (int)(sbyte)temperatures[i] : NO_READING });
                    m_UpdateCommStatus(temperatures != null);
                }
                while (!m_StopEvent.WaitOne(POLL_INTERVAL));
            }
            catch
            {
                // the window is gone
            }
        }

        /// <returns>The answer's payload, or null when the port is closed or there is no valid answer</returns>
        private byte[] Read_Temperatures()
        {
            // not while a test has the line in another protocol (its BCOM frames would go into that test's line)
            if (m_SerialCom == null || !m_SerialCom.ComIsOpen || m_SerialCom.m_bReceiveProtocol != Communication_Protocol.BCOM)
                return null;
            try
            {
                ComError comError;
                byte[] answer = m_SerialCom.SendBcomMessage(COM_GET_TEMPERATURES, true, ANSWER_TIMEOUT, out comError);
                if (comError != ComError.NoError || answer == null)
                    return null;
                byte[] payload = Bcom.GetMessage_Byte(answer);
                // A payload shorter than two bytes counts as no answer, so the caller can always
                // index [0] and [1].
                return payload.Length >= SENSORS_COUNT ? payload : null;
            }
            catch
            {
                // Any exception becomes null, which shows NO_READING and a failed comm status.
                return null;
            }
        }
    }
}
