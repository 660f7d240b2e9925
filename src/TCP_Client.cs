/*
 * Wraps a TCP socket bound to a fixed local endpoint and connected to one remote endpoint through
 * Begin/End callbacks. StartClient waits up to five seconds on a reset event, which
 * ConnectCallback sets when the connect succeeds or fails. On success, ConnectCallback starts a
 * receive loop that hands each read to DataReceivedCallback. Callback failures go to
 * ErrorMessageCallback, while StartClient, Send and StopClient throw to their caller. The flags
 * m_bClientStarted, m_bConnectTimeout and SocketClosed are shared with the callbacks and tell late
 * callbacks to return quietly.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// **************** Directions for using TCP CLient class *********
/// 1. Configure local ip, remote ip , local port and remote port.
/// 2. Set the callback delegates "ErrorMessageCallback " and "DataReceivedCallback"
/// 3. Start the Clinnect using StartClient
/// 4. Send Data using Send() function
/// </summary>

namespace TCP_CLIENT
{
    /// <summary>
    /// Passed as the async state of every receive; the same buffer is reused for each read of up to
    /// 4096 bytes.
    /// </summary>
    public class StateObject
    {
        // Client  socket.  
        public Socket workSocket = null;
        // Receive buffer.  
        public const int BufferSize = 4096;
        // Receive buffer.  
        public byte[] buffer = new byte[BufferSize];

        /// <summary>
        /// Set by StopClient before closing, so the receive that then completes knows the close was
        /// deliberate and returns silently.
        /// </summary>
        public bool SocketClosed = false;
    }



    public class Client
    {
        public delegate void CallbackDataReceived(byte[] data);
        public delegate void CallbackErrorMessage(string errorMessage);

        // ManualResetEvent instances signal completion.  
        private ManualResetEvent m_ConnectDone = new ManualResetEvent(false);
        //local and remote Ip addresses
        private int m_nRemotePort;
        private int m_nLocalPort;
        private string m_strRemoteIP;
        private string m_strLocalIP;


        public CallbackErrorMessage ErrorMessageCallback = null;
        public CallbackDataReceived DataReceivedCallback = null;


        StateObject m_State = null;
        private bool m_bClientStarted = false;
        /// <summary>
        /// Set when the five-second wait runs out, so a connect callback finishing later returns
        /// without touching state.
        /// </summary>
        private bool m_bConnectTimeout = false;
        /// <summary>
        /// Caught on the callback thread and rethrown by StartClient on the caller's thread.
        /// </summary>
        private Exception m_ConnectError = null;

        /// <summary>
        /// Only stores the values; the address strings are parsed, and bad text rejected, in
        /// StartClient.
        /// </summary>
        public Client(string localIP, string remoteIP, int localPort, int remotePort)
        {
            m_strLocalIP = localIP;
            m_strRemoteIP = remoteIP;
            m_nRemotePort = remotePort;
            m_nLocalPort = localPort;
        }

        public void StopClient()
        {
            try
            {
                // Does nothing when the client is not started, including on a second call.
                if (m_bClientStarted)
                {
                    m_bClientStarted = false;
                    m_State.SocketClosed = true;
                    m_State.workSocket.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void StartClient()
        {
            // Connect to the remote endpoint.  
            Socket client = null;
            try
            {
                // Clears the results of an earlier attempt so each start waits afresh.
                m_bConnectTimeout = false;
                m_ConnectError = null;
                m_bClientStarted = false;
                m_ConnectDone.Reset();

                IPAddress localIp = IPAddress.Parse(m_strLocalIP);
                IPAddress remoteIp = IPAddress.Parse(m_strRemoteIP);
                IPEndPoint remoteEP = new IPEndPoint(remoteIp, m_nRemotePort);
                IPEndPoint localEP = new IPEndPoint(localIp, m_nLocalPort);
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Bind to  local IP and Port and Connect to the remote endpoint  
                client.Bind(localEP);
                client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), client);

                //wait five seconds until the Connect callback 
                bool resetEventFlag = m_ConnectDone.WaitOne(5000, false);
                // The flag is set before closing because the close completes the pending connect,
                // and that callback must see the flag.
                if (!resetEventFlag)
                {
                    m_bConnectTimeout = true;
                    client.Close();
                    throw new Exception("Connect timeout");
                }
                if (m_ConnectError != null)
                    throw m_ConnectError;

            }
            catch (Exception ex)
            {
                // Any failure, including a bad address string or the rethrown connect error,
                // closes the socket before rethrowing.
                if (client != null)
                    client.Close();
                throw ex;
            }
        }
        /// <summary>
        /// m_bClientStarted is set and the receive started before the event is set. When
        /// StartClient returns, the client is therefore already started and receiving.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            if (m_bConnectTimeout)
                return;

            Socket client = null;
            try
            {
                // Retrieve the socket from the state object.  
                client = (Socket)ar.AsyncState;

                // Complete the connection.  
                client.EndConnect(ar);
                // Checked again because the timeout may have fired while EndConnect ran.
                if (m_bConnectTimeout)
                    return;

                m_State = new StateObject();
                m_State.workSocket = client;
                m_bClientStarted = true;
                client.BeginReceive(m_State.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), m_State);

                m_ConnectDone.Set();
            }
            catch (Exception ex)
            {
                if (m_bConnectTimeout)
                    return;

                // A failed connect is recorded and signalled so StartClient stops waiting and
                // rethrows it. Otherwise the error is only reported.
                if (!client.Connected)
                {
                    ErrorMessageCallback?.Invoke("Connection error :" + ex.Message);
                    m_bClientStarted = false;
                    m_ConnectError = ex;
                    m_ConnectDone.Set();

                }
                else
                {
                    ErrorMessageCallback?.Invoke(ex.Message);
                }
            }
        }

        void ReceiveCallback(IAsyncResult ar)
        {
            if (!m_bClientStarted)
                return;

            StateObject state = null;
            Socket workClient = null;
            try
            {
                // Retrieve the state object and the client socket from the asynchronous state object.  
                state = (StateObject)ar.AsyncState;
                workClient = state.workSocket;

                // Read data from the remote device.  
                int bytesRead = workClient.EndReceive(ar);
                if (state.SocketClosed)
                    return;

                // There might be more data, so store the data received so far 
                if (bytesRead > 0)
                    {
                    // Copied to an exact-length array because the next read overwrites the shared
                    // buffer, so a 10-byte read delivers 10 bytes. The handler runs before the
                    // next read starts, so a slow handler delays reading.
                    byte[] received = new byte[bytesRead];
                    Array.Copy(state.buffer, received, bytesRead);
                    DataReceivedCallback?.Invoke(received);


                    // get the rest of the data.  
                    workClient.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // Zero bytes means the remote side closed the connection in order, so this end
                    // stops and closes too.
                    m_bClientStarted = false;
                    state.workSocket.Close();
                    ErrorMessageCallback?.Invoke("Remote unit disconnected");
                }

            }
            catch (Exception ex)
            {
                // Exceptions after a stop, such as reading a closed socket, are expected and not
                // reported.
                if (!m_bClientStarted)
                    return;

                if (state.SocketClosed)
                    return;

                if (!workClient.Connected)
                {
                    m_bClientStarted = false;
                    ErrorMessageCallback?.Invoke("Remote unit disconnected");
                }
                else
                {
                    ErrorMessageCallback?.Invoke(ex.Message);
                }
            }


        }


        /// <summary>
        /// Returns once the send is queued, and completion errors reach ErrorMessageCallback
        /// instead of the caller. Before a successful StartClient, m_State is null and this throws.
        /// </summary>
        public void Send(byte[] data)
        {
            // Data Send 

            try
            {
                Socket client = m_State.workSocket;

                // Begin sending the data to the remote device.  
                client.BeginSend(data, 0, data.Length, 0,new AsyncCallback(SendCallback), client);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // data for sending.  
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.  
                int bytesSent = client.EndSend(ar);
            }
            catch (Exception ex)
            {
                // Send failures after a stop are ignored.
                if (!m_bClientStarted)
                    return;
                ErrorMessageCallback?.Invoke(ex.Message);
            }
        }
    }
}
