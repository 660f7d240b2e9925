using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BcomProtocol;
using SerialCommunication;
using TCP_CLIENT;

/// <summary>
/// **************** Directions for using TCP Server class *********
/// 1. Configure local ip (null for any address) and local port.
/// 2. Set the callback delegates "UpdateServerStatusCallback" and "ServerErrorCallback"
/// 3. Start listening for the unit using StartServer
/// 4. Exchange BCOM messages with the connected unit using SendBcomMessage() (same frames and errors as SerialCom)
/// </summary>

namespace TCP_SERVER
{
    /// <summary>
    /// Serves one unit at a time: a new accepted connection replaces the current one, and a command
    /// takes whatever frame arrives after it is sent.
    /// </summary>
    public class Server
    {
        public delegate void CallbackUpdateServerStatus(string status);
        public delegate void CallbackServerError(string errorMessage);

        public CallbackUpdateServerStatus UpdateServerStatusCallback = null;
        public CallbackServerError ServerErrorCallback = null;
        public int MESSAGE_TIMEOUT = 2000;

        private string m_strLocalIP;
        private int m_nLocalPort;
        private Socket m_Listener = null;
        // The connected unit
        private StateObject m_State = null;
        // Received bytes that do not make a whole BCOM frame yet
        private byte[] m_RxData = new byte[0];
        // Last BCOM frame received
        private byte[] m_RecieveBuffer = null;
        /// <summary>
        /// Set once per completed frame and when the current unit disconnects.
        /// </summary>
        private ManualResetEvent m_Event = new ManualResetEvent(false);
        private readonly object m_RxLock = new object();
        /// <summary>
        /// Held across the whole send and wait, so a second caller blocks until the first gets its
        /// answer, times out or sees a disconnect.
        /// </summary>
        private readonly object m_SendLock = new object();

        public bool UnitConnected { get { return m_State != null && !m_State.SocketClosed; } }

        public Server(string localIP, int localPort)
        {
            m_strLocalIP = localIP;
            m_nLocalPort = localPort;
        }

        public void StartServer()
        {
            IPAddress localIp = (m_strLocalIP == null) ? IPAddress.Any : IPAddress.Parse(m_strLocalIP);
            Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.Bind(new IPEndPoint(localIp, m_nLocalPort));
                listener.Listen(1);
            }
            catch
            {
                // Closes a socket that failed to bind or listen; the error still reaches the
                // caller.
                listener.Close();
                throw;
            }
            // Assigned only after Listen succeeds; AcceptCallback compares against it to tell a
            // stopped listener from a live one.
            m_Listener = listener;
            listener.BeginAccept(new AsyncCallback(AcceptCallback), listener);
            UpdateServerStatusCallback?.Invoke("Listening on port " + m_nLocalPort);
        }

        public void StopServer()
        {
            Socket listener = m_Listener;
            // Cleared before Close so the accept callback that fails on the closed listener sees a
            // mismatch and reports no error.
            m_Listener = null;
            if (listener != null)
                listener.Close();
            if (m_State != null)
                CloseUnit(m_State);
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            Socket listener = (Socket)ar.AsyncState;
            try
            {
                Socket unit = listener.EndAccept(ar);

                // A new connection of the unit replaces the old one
                if (m_State != null)
                    CloseUnit(m_State);
                // Drops a partial frame left by the previous connection so it is not joined to the
                // new unit's bytes.
                lock (m_RxLock)
                    m_RxData = new byte[0];
                StateObject state = new StateObject();
                state.workSocket = unit;
                m_State = state;
                UpdateServerStatusCallback?.Invoke("Unit connected from " + unit.RemoteEndPoint);
                unit.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);

                listener.BeginAccept(new AsyncCallback(AcceptCallback), listener);
            }
            catch (Exception ex)
            {
                // Closing the listener ends the pending accept
                if (listener == m_Listener)
                    ServerErrorCallback?.Invoke(ex.Message);
            }
        }

        void ReceiveCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            try
            {
                int bytesRead = state.workSocket.EndReceive(ar);
                // A receive can complete after CloseUnit. Its bytes are dropped and no new receive
                // is posted.
                if (state.SocketClosed)
                    return;

                // Zero bytes means the peer shut the connection down.
                if (bytesRead > 0)
                {
                    AddReceivedData(state.buffer, bytesRead);
                    state.workSocket.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                }
                else
                    CloseUnit(state);
            }
            catch (Exception)
            {
                if (!state.SocketClosed)
                    CloseUnit(state);
            }
        }

        // Cuts the received bytes into BCOM frames by their length byte ([id][len][cs][ack][data])
        private void AddReceivedData(byte[] buffer, int count)
        {
            lock (m_RxLock)
            {
                byte[] data = new byte[m_RxData.Length + count];
                m_RxData.CopyTo(data, 0);
                Array.Copy(buffer, 0, data, m_RxData.Length, count);
                m_RxData = data;

                // The length byte at index 1 counts the whole frame from index 0. With buffered
                // bytes 0x10 0x06 c a d0 d1 0x11, the first six become one frame and 0x11 waits
                // for more bytes. One length byte caps a frame at 255 bytes.
                while (m_RxData.Length >= 2 && m_RxData.Length >= m_RxData[1])
                {
                    int size = m_RxData[1];
                    // A length below the header size cannot be framed, so every buffered byte is
                    // discarded and a waiting sender gets MessageCorrupted.
                    if (size < Bcom.BCOM_SLAVE_ACK_MESSAGE_SIZE)
                    {
                        // No frame is shorter than its header
                        m_RecieveBuffer = null;
                        m_RxData = new byte[0];
                    }
                    else
                    {
                        m_RecieveBuffer = new byte[size];
                        Array.Copy(m_RxData, m_RecieveBuffer, size);
                        data = new byte[m_RxData.Length - size];
                        Array.Copy(m_RxData, size, data, 0, data.Length);
                        m_RxData = data;
                    }
                    // Each frame overwrites the previous one, so when several arrive in one read
                    // only the last is seen by SendBcomMessage.
                    m_Event.Set();
                }
            }
        }

        private void CloseUnit(StateObject state)
        {
            // Check-and-set under the state's lock makes the close happen once when accept,
            // receive and StopServer race.
            lock (state)
            {
                if (state.SocketClosed)
                    return;
                state.SocketClosed = true;
            }
            state.workSocket.Close();
            // A replaced connection that closes late must not clear the reply of the current unit
            // or wake its sender.
            if (state != m_State)
                return;
            // A message waiting for an answer ends as corrupted
            m_RecieveBuffer = null;
            m_Event.Set();
            UpdateServerStatusCallback?.Invoke("Unit disconnected");
        }

        /// <summary>Sends a message to the unit according to the BCOM protocol and waits for a response.</summary>
        public byte[] SendBcomMessage(byte[] data, bool waitForAnswer, out ComError comError)
        {
            return SendBcomMessage(data, waitForAnswer, MESSAGE_TIMEOUT, out comError);
        }

        /// <summary>Sends a message to the unit according to the BCOM protocol and waits for a response.</summary>
        /// <param name="timeout">Timeout. Set to -1 for ever.</param>
        /// <returns>The message received, with its header.</returns>
        public byte[] SendBcomMessage(byte[] data, bool waitForAnswer, int timeout, out ComError comError)
        {
            lock (m_SendLock)
            {
                comError = ComError.NoError;
                StateObject state = m_State;
                if (state == null || state.SocketClosed)
                    throw new Exception("The unit is not connected to the Ethernet server");

                byte[] commandToSend = Bcom.BuildBcomMessage(data);
                // Reset comes before Send so a reply that arrives right after the send still
                // counts, while any signal from earlier traffic is dropped.
                m_Event.Reset();
                state.workSocket.Send(commandToSend);
                if (!waitForAnswer)
                    return null;

                // A timeout of -1 waits without limit.
                if (!m_Event.WaitOne(timeout, false))
                {
                    comError = ComError.TimeOut;
                    return null;
                }
                byte[] received = m_RecieveBuffer;
                if (received == null)
                {
                    comError = ComError.MessageCorrupted;
                    return null;
                }
                if (!Bcom.CheckBcomCS(received))
                {
                    comError = ComError.CheckSumError;
                    return null;
                }
                // The checksum is checked first. A NACK still returns the frame, flagged
                // NackRecieved.
                if (!Bcom.CheckBcomACK(received))
                    comError = ComError.NackRecieved;
                // The caller gets its own copy, header included.
                return (byte[])received.Clone();
            }
        }
    }
}
