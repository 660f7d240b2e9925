/*
 * Runs a two-phase Ethernet check against a unit reached over TCP, steered by serial Bcom
 * commands. Check_Ethernet runs on the worker thread. It tells the unit to open its socket,
 * connects with Open_Client_Port, and times Send_Data as it sends 256 MB in fixed-size packets. It
 * then reads the unit's byte counter through Get_UUT_Receive_Status to grade delivery and rate. An
 * echo phase in Send_Receive_Data follows, counting messages returned intact. Results fill three
 * parameters in constructor order, indexed by a running nIndex, and a button can close and reopen
 * the COM port.
 */
using System;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class Ethernet_G3_Test : ParameterizedListTestForm
    {
        #region Const

        /// <summary>
        /// TCP port the client connects to at the unit's address.
        /// </summary>
        private const int ETHERNET_G3_TEST_PORT = 4001;

        private const int CONNECT_TIMEOUT = 5000;   //[miliseconds]
        /// <summary>
        /// Size of each echo message in the send/receive phase; the send buffer and the receive
        /// buffer are both allocated at this size.
        /// </summary>
        private const ushort SEND_RECEIVE_BUFFER_SIZE = 2048;         //[bytes]
        /// <summary>
        /// Packet size for the bulk phase: 268435456 / 32768 gives exactly 8192 packets, so the
        /// total sent equals TOTAL_DATA_SIZE with no padding.
        /// </summary>
        private const ushort LARGE_BUFFER_SIZE = 32768;    //[bytes]
        private const uint TOTAL_DATA_SIZE = 268435456;    //[bytes]   //256[MB]
        /// <summary>
        /// Lower bound of the transfer-rate parameter, also shown in its expected-value note as
        /// "&gt; 20 Mbps".
        /// </summary>
        private const int MINIMUM_TRANSFER_RATE_G3 = 20;   //[Mbps]

        /// <summary>
        /// Number of echo messages; it is both the min and the max of the channel parameter, so
        /// only 10000 of 10000 meets it.
        /// </summary>
        private const int m_nNumberOfMessages = 10000;

        #endregion Const

        private Button btnCloseCom;
        /// <summary>
        /// Set once by the constructor and parsed when connecting; an unparsable string makes
        /// Open_Client_Port return false rather than throw.
        /// </summary>
        private string m_strIP_Address = null;
        /// <summary>
        /// When true the COM button is shown, its label is synced on load, and a closed port is
        /// reopened on unload.
        /// </summary>
        private bool m_bAllowCloseCom = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the parameters in the order Check_Ethernet fills them: index 0 received-data
        /// pass/fail, 1 transfer rate, 2 echo message count. Each title entry records
        /// m_arParameters.Count at the moment it is added, so it points at the first parameter of
        /// its group, 0 and 2.
        /// </summary>
        public Ethernet_G3_Test(string ipAddress, bool allowCloseCom)
        {
            InitializeComponent();

            SetTestName("Ethernet Burst Test");

            m_strIP_Address = ipAddress;
            m_bAllowCloseCom = allowCloseCom;

            if (m_bAllowCloseCom)
            {
                btnCloseCom.Visible = true;
                m_bAllow_Test_Start_Without_Com = true;
            }
            else
                btnCloseCom.Visible = false;

            m_strTestText = "1.  Press the \"Start Test\" button on the ATP." + Environment.NewLine +
                            "2.  Verify that the test passed successfully.";

            m_arTitleParameters.Add(new TitleParameterStruct("Receive Data Test", m_arParameters.Count));

            m_arParameters.Add(new ParameterStruct("Received Data OK"));
            // Declared with min 20 and max 100 Mbps, both bounds inclusive.
            m_arParameters.Add(new ParameterStruct("Transfer rate", "Mbps", MINIMUM_TRANSFER_RATE_G3, 100,
                                                   ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue |
                                                   ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                                                   "> " + MINIMUM_TRANSFER_RATE_G3.ToString() + " Mbps"));

            m_arTitleParameters.Add(new TitleParameterStruct("Send \\ Receive Data Test", m_arParameters.Count));

            decimal dNumberOfMessages = m_nNumberOfMessages;
            // The index {0} is used twice, so with 10000 this reads "10000 of 10000 Messages".
            string strExpectedValueNote = string.Format("{0} of {0} Messages", dNumberOfMessages);
            m_arParameters.Add(new ParameterStruct("G3 Ethernet channel", "Messages", dNumberOfMessages, dNumberOfMessages,
                               ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue |
                               ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                               strExpectedValueNote));

            txtGlobalDetails.Visible = true;
        }

        public override void TestLoad()
        {
            base.TestLoad();
            // Places the button 10 pixels below panel1, aligned with its left edge.
            btnCloseCom.Top = panel1.Bottom + 10;
            btnCloseCom.Left = panel1.Left;

            // The label names the action a click will take, matching the toggle in
            // btnCloseCom_Click.
            if (m_bAllowCloseCom)
            {
                if (!Is_Com_Close())
                {
                    btnCloseCom.Text = "Close COM";
                }
                else
                {
                    btnCloseCom.Text = "Open COM";
                }
            }
        }

        public override void TestUnLoad()
        {
            base.TestUnLoad();
            try
            {
                if (m_bAllowCloseCom)
                {
                    // Reopens a COM port that was closed with the button, so the port is not left
                    // closed after the test; errors are shown, not thrown.
                    if (Is_Com_Close())     //Test label when com is closed...
                    {
                        OpenCom();
                        btnCloseCom.Text = "Close COM";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Thread_Function()
        {
            try
            {
                Check_Ethernet();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Order matters: each serial command (open socket, receive data, receive/transmit data,
        /// close socket) puts the unit in the mode the next TCP step expects. After each command
        /// m_bThreadRun is checked and the method returns if the run was stopped; the finally block
        /// then closes both ends. Serial errors become exceptions that propagate to the caller.
        /// </summary>
        private void Check_Ethernet()
        {
            System.Net.Sockets.Socket client_Socket = null;

            try
            {

                SerialCommunication.ComError eError;
                int nIndex = 0;
                System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                SendBcomMessage(COM_ETN_G3_OPEN_SOCKET, true, out eError);
                if (!m_bThreadRun) return;
                if (eError != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + eError.ToString());
                // Gives the unit 200 ms after the open-socket command before the TCP connect is
                // tried.
                System.Threading.Thread.Sleep(200);


                bool bGood = Open_Client_Port(ref client_Socket, m_strIP_Address);
                if (!bGood)
                {
                    SetFail(true);
                    throw new Exception("Failed to connect to G3 server!");
                }
                AddToGlobalDetails(Environment.NewLine + "Sending data to UUT...");
                UpdateTesting(nIndex);

                uint n_Buffer_Size = LARGE_BUFFER_SIZE;
                // The ceiling keeps the total at least TOTAL_DATA_SIZE: 268435456 / 32768 = 8192
                // packets, and 8192 * 32768 = 268435456 bytes, well within uint.
                uint n_Number_Of_Packets = (uint)Math.Ceiling((double)TOTAL_DATA_SIZE / n_Buffer_Size);
                uint n_Total_Bytes_Required = n_Number_Of_Packets * n_Buffer_Size;

                AddToGlobalDetails(string.Format("Sending {0} packets of {1} bytes each. Total bytes to send = {2}",
                                               n_Number_Of_Packets, n_Buffer_Size, n_Total_Bytes_Required));

                // The unit is put into receive mode before any bytes go out, and the stopwatch
                // wraps only Send_Data, so this command is not part of the measured time.
                SendBcomMessage(COM_ETN_G3_RECEIVE_DATA, true, out eError);
                if (!m_bThreadRun) return;
                if (eError != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + eError.ToString());

                stopWatch.Start();
                int nErrors = Send_Data(client_Socket, (int)n_Buffer_Size, n_Number_Of_Packets);
                stopWatch.Stop();

                // A send error marks parameter 0 as failed and ends the run; the sockets are still
                // closed in finally.
                if (nErrors > 0)
                {           //Stop test...
                    m_arParameters[nIndex].paramStatus = TestStatus.Fail;
                    UpdateValues(nIndex);
                    nIndex++;
                    ShowErrorMessageBox("Error detected while sending data to UUT. Stopping test!");
                    SetFail(true);
                    return;
                }

                // Waits up to about 2 seconds for the unit's count to reach the total; only an
                // exact match passes parameter 0.
                G3_Ehernet_Burst_Classes.G3_ETN_Receive_Status_Response_STRUCT strReceive_Status = Get_UUT_Receive_Status(n_Total_Bytes_Required);
                bool bReceived_Total_Bytes_Required = false;
                if (strReceive_Status.Bytes_Received != n_Total_Bytes_Required)
                {
                    AddToGlobalDetails(string.Format("The UUT received {0} bytes. {1} bytes required (sent by ATP software). Recive data test fail!", strReceive_Status.Bytes_Received, n_Total_Bytes_Required));
                    bReceived_Total_Bytes_Required = false;
                }
                else
                    bReceived_Total_Bytes_Required = true;

                if (!bReceived_Total_Bytes_Required)
                    m_arParameters[nIndex].paramStatus = TestStatus.Fail;
                else
                    m_arParameters[nIndex].paramStatus = TestStatus.Pass;

                UpdateValues(nIndex);
                nIndex++;

                TimeSpan elapsedTime = stopWatch.Elapsed;
                // Bits sent, divided by seconds, then by 1048576. Example: 268435456 bytes in 10 s
                // gives 2147483648 / 10 / 1048576 = 204.8, then rounded to 3 decimals.
                decimal dSpeed = ((decimal)n_Total_Bytes_Required * 8) / (decimal)elapsedTime.TotalSeconds / (1024 * 1024);
                dSpeed = decimal.Round(dSpeed, 3);

                AddToGlobalDetails(string.Format("Recieve data test Time elapsed: {0}", elapsedTime));
                AddToGlobalDetails(string.Format("Bytes Sent = {0}, Bytes Received by UUT = {1}, Speed = {2} Mbps",
                             n_Total_Bytes_Required, strReceive_Status.Bytes_Received, dSpeed));

                UpdateTesting(nIndex);
                UpdateValues(nIndex, dSpeed);
                nIndex++;
                AddToGlobalDetails(Environment.NewLine + "Starting Send\\Receive Data Test...");
                UpdateTesting(nIndex);

                SendBcomMessage(COM_ETN_G3_RECEIVE_TRANSMIT_DATA, true, out eError);
                if (!m_bThreadRun) return;
                if (eError != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + eError.ToString());
                // Reset before Start so the echo time excludes the bulk phase.
                stopWatch.Reset();
                stopWatch.Start();
                int n_Successful_Messages = Send_Receive_Data(client_Socket, m_nNumberOfMessages, SEND_RECEIVE_BUFFER_SIZE);
                stopWatch.Stop();
                if (!m_bThreadRun) return;
                AddToGlobalDetails(string.Format("Send\\Receive Done! Successfully Send\\Receive {0} packets of {1} bytes to\\from the UUT.",
                             n_Successful_Messages, SEND_RECEIVE_BUFFER_SIZE));
                AddToGlobalDetails(string.Format("Send\\Receive time = {0}", stopWatch.Elapsed.ToString()));

                // The echo count is what gets compared against the 10000-message parameter.
                UpdateValues(nIndex, n_Successful_Messages);
                nIndex++;

                // Normal-path teardown; nulling client_Socket keeps the finally block from closing
                // both ends a second time.
                Close_Remote_Socket();

                client_Socket.Close(); client_Socket = null;

                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Reached after an early return or exception; each close is wrapped so a teardown
                // error cannot replace the original exception.
                try { if (client_Socket != null) Close_Remote_Socket(); } catch { }
                try { if (client_Socket != null) client_Socket.Close(); } catch { }
            }
        }

        /// <summary>
        /// Sends the close-socket command and turns a serial error into an exception; the calls in
        /// Check_Ethernet's finally block swallow it.
        /// </summary>
        private void Close_Remote_Socket()
        {
            try
            {
                SerialCommunication.ComError eError;
                SendBcomMessage(COM_ETN_G3_CLOSE_SOCKET, true, out eError);
                if (eError != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + eError.ToString());
            }
            catch
            {

                throw;
            }
        }
        //Tries to connect to the remote server. Returns false upon failure...
        private bool Open_Client_Port(ref System.Net.Sockets.Socket client_Socket, string ip_Address)
        {
            try
            {
                AddToGlobalDetails(string.Format("Trying to connect to G3 server ({0})...", ip_Address));
                // Any socket already held in the ref variable is closed and cleared before a new
                // one is created.
                try { if (client_Socket != null) client_Socket.Close(); }
                catch { }
                client_Socket = null;

                // A malformed or null address throws here and is caught below, so the method
                // returns false.
                System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse(ip_Address);
                System.Net.IPEndPoint remoteEP = new System.Net.IPEndPoint(ipAddress, ETHERNET_G3_TEST_PORT);

                client_Socket = new System.Net.Sockets.Socket(
                                           System.Net.Sockets.AddressFamily.InterNetwork,
                                           System.Net.Sockets.SocketType.Stream,
                                           System.Net.Sockets.ProtocolType.Tcp);

                #region Sync connection

                // Blocking connect; a refused or unreachable endpoint throws and is logged by the
                // catch.
                client_Socket.Connect(remoteEP);

                #endregion Sync connection
                AddToGlobalDetails("Connected to the Server.");
                AddToGlobalDetails("LocalEndPoint = " + client_Socket.LocalEndPoint);
                AddToGlobalDetails("RemoteEndPoint = " + client_Socket.RemoteEndPoint);
                return true;
            }
            catch (Exception ex)
            {
                AddToGlobalDetails("Failed to connect!" + Environment.NewLine + ex.Message);

                // On failure the caller gets a null socket, and Check_Ethernet then fails the
                // test.
                try { if (client_Socket != null) client_Socket.Close(); }
                catch { }
                client_Socket = null;
                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Echo test: each message is new random data, sent whole, read back into a second buffer
        /// and compared byte by byte; it returns how many matched. A send error, receive error or
        /// zero-byte read is counted and ends the loop after that message; a short or mismatched
        /// reply is only logged.
        /// </summary>
        private int Send_Receive_Data(System.Net.Sockets.Socket sock, int number_Of_Messages, ushort buffer_Size)
        {
            int i, j;
            int nSuccessfulMessages = 0;
            int n_Bytes_Transfered;
            System.Net.Sockets.SocketError socketError;
            int n_Num_Of_Errors = 0;

            byte[] sender_Buffer = new byte[buffer_Size];
            byte[] receiver_Buffer = new byte[buffer_Size];

            System.Random random = new System.Random();

            // 2500 ms limits on each Send and Receive call, so a silent unit shows up as a socket
            // error instead of a hang.
            sock.SendTimeout = 2500;
            sock.ReceiveTimeout = 2500;
            for (i = 0; i < number_Of_Messages; i++)
            {
                random.NextBytes(sender_Buffer);
                bool bBreak = false;
                n_Bytes_Transfered = sock.Send(sender_Buffer, 0, buffer_Size, System.Net.Sockets.SocketFlags.None, out socketError);
                if (socketError != System.Net.Sockets.SocketError.Success) { AddToGlobalDetails("Error at send #" + i + " - " + socketError); n_Num_Of_Errors++; bBreak = true; }
                else if (n_Bytes_Transfered != buffer_Size) { AddToGlobalDetails("Error at send #" + i + " - bytes_sent = " + n_Bytes_Transfered + ", required = " + buffer_Size); n_Num_Of_Errors++; bBreak = true; }

                if (!m_bThreadRun) return nSuccessfulMessages;
                if (!bBreak)
                {
                    int n_Total_Bytes_read, n_Bytes_Read;
                    // TCP can deliver one message in several pieces, so reads continue at the
                    // current offset until buffer_Size bytes have arrived. Example: reads of 1460
                    // and then 588 bytes fill the 2048-byte buffer.
                    for (n_Total_Bytes_read = 0; n_Total_Bytes_read < buffer_Size;)
                    {
                        n_Bytes_Read = sock.Receive(receiver_Buffer, n_Total_Bytes_read, buffer_Size - n_Total_Bytes_read, System.Net.Sockets.SocketFlags.None, out socketError);
                        n_Total_Bytes_read += n_Bytes_Read;
                        if (socketError != System.Net.Sockets.SocketError.Success) { AddToGlobalDetails("Error at receive #" + i + " - " + socketError); n_Num_Of_Errors++; bBreak = true; break; }
                        else if (n_Bytes_Read == 0) { AddToGlobalDetails("Error at receive #" + i + " - bytes_read = " + n_Bytes_Read + ", required = " + buffer_Size); n_Num_Of_Errors++; bBreak = true; break; }
                        else if (!sock.Connected) { AddToGlobalDetails("Error at receive #" + i + " - Socket closed by remote side!"); bBreak = true; break; }
                        if (!m_bThreadRun) return nSuccessfulMessages;
                    }
                    if (!bBreak)
                    {
                        if (n_Total_Bytes_read != buffer_Size) { AddToGlobalDetails("Error at receive #" + i + " - total_bytes_read = " + n_Total_Bytes_read + ", required = " + buffer_Size); }
                        else
                        {
                            //Comparing Test data
                            for (j = 0; j < buffer_Size; j++)
                                if (sender_Buffer[j] != receiver_Buffer[j])
                                {
                                    AddToGlobalDetails("Error at receive #" + i + " - Recieved data is different than sent data!");
                                    bBreak = true;
                                    break;
                                }
                            if (!bBreak) nSuccessfulMessages++;
                        }
                    }
                }
                // Only counted errors stop the run here; the first one returns the number of
                // messages matched so far.
                if (n_Num_Of_Errors > 0) { AddToGlobalDetails("Errors at Send\\Receive data. Stoping test!"); return nSuccessfulMessages; }
                if (!m_bThreadRun) return nSuccessfulMessages;
            }
            return nSuccessfulMessages;

        }

        /// <summary>
        /// Bulk send: five random buffers of buffer_Size are filled once, and each packet sends one
        /// of them picked at random, so the payload varies without new data per packet. Returns the
        /// error count, 0 on success; the first error is logged and ends the loop.
        /// </summary>
        private int Send_Data(System.Net.Sockets.Socket sock, int buffer_Size, uint number_Of_Packets)
        {
            int i;
            int nSuccessfulPackets = 0;
            int n_Bytes_Transfered;
            System.Net.Sockets.SocketError socketError;
            int n_Num_Of_Errors = 0;

            byte[][] sender_Buffers = new byte[5][];

            System.Random random = new System.Random();

            for (i = 0; i < sender_Buffers.Length; i++)
            {
                sender_Buffers[i] = new byte[buffer_Size];
                random.NextBytes(sender_Buffers[i]);
            }


            // 2000 ms per Send call; a stalled receiver shows up as a socket error.
            sock.SendTimeout = 2000;

            int no_Of_Buffer = random.Next(sender_Buffers.Length);
            for (i = 0; i < number_Of_Packets; i++)
            {
                n_Bytes_Transfered = sock.Send(sender_Buffers[no_Of_Buffer], 0, buffer_Size, System.Net.Sockets.SocketFlags.None, out socketError);
                if (socketError != System.Net.Sockets.SocketError.Success) { AddToGlobalDetails("Error at send #" + i + " - " + socketError); n_Num_Of_Errors++; }
                else if (n_Bytes_Transfered != buffer_Size) { AddToGlobalDetails("Error at send #" + i + " - bytes_sent = " + n_Bytes_Transfered + ", required = " + buffer_Size); n_Num_Of_Errors++; }
                else nSuccessfulPackets++;
                // A stop request returns the errors counted so far, 0 if every send succeeded.
                if (!m_bThreadRun) return n_Num_Of_Errors;


                if (n_Num_Of_Errors > 0) { AddToGlobalDetails("Errors Sending data. Stoping test!"); return n_Num_Of_Errors; }
                no_Of_Buffer = random.Next(sender_Buffers.Length);
            }

            return n_Num_Of_Errors;
        }

        /// <summary>
        /// Repeats the status request every 50 ms. Each reply, stripped by GetMessage_Byte, must
        /// hold at least 4 bytes before From_Bytes_Array reads it. Returns once Bytes_Received
        /// equals total_Bytes_Required, or returns the last reply after more than 2 seconds and
        /// leaves the mismatch for the caller to report.
        /// </summary>
        private G3_Ehernet_Burst_Classes.G3_ETN_Receive_Status_Response_STRUCT Get_UUT_Receive_Status(uint total_Bytes_Required)
        {
            System.Diagnostics.Stopwatch st = new System.Diagnostics.Stopwatch();
            try
            {

                G3_Ehernet_Burst_Classes.G3_ETN_Receive_Status_Response_STRUCT response = new G3_Ehernet_Burst_Classes.G3_ETN_Receive_Status_Response_STRUCT();
                st.Start();

                while (true)
                {
                    SerialCommunication.ComError eError;
                    byte[] comReply = SendBcomMessage(COM_ETN_G3_GET_RECEIVE_STATUS, true, out eError);
                    if (eError != SerialCommunication.ComError.NoError)
                        throw new Exception("Communication error: " + eError.ToString());
                    comReply = BcomProtocol.Bcom.GetMessage_Byte(comReply);
                    if (comReply.Length < 4)
                        throw new Exception("Communication error at 'Get_UUT_Receive_Status': Message corrupted");

                    response.From_Bytes_Array(comReply);
                    if (response.Bytes_Received == total_Bytes_Required)
                        return response;
                    if (st.Elapsed.TotalSeconds > 2)
                        return (response);
                    System.Threading.Thread.Sleep(50);
                }
            }
            finally
            {
                st.Stop();
            }
        }

        /// <summary>
        /// Toggles the COM port and sets the label to the next action; if opening or closing
        /// throws, the message is shown and the label stays unchanged.
        /// </summary>
        private void btnCloseCom_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Is_Com_Close())
                {               //Close com...
                    CloseCom();
                    btnCloseCom.Text = "Open COM";
                }
                else
                {          //Open com...
                    OpenCom();
                    btnCloseCom.Text = "Close COM";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each SetChildIndex(control, 0) moves that control to the front, so
        /// btnCloseCom, moved last, ends on top of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCloseCom = new System.Windows.Forms.Button();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCloseCom
            // 
            this.btnCloseCom.Location = new System.Drawing.Point(530, 475);
            this.btnCloseCom.Name = "btnCloseCom";
            this.btnCloseCom.Size = new System.Drawing.Size(165, 34);
            this.btnCloseCom.TabIndex = 31;
            this.btnCloseCom.Text = "Close COM";
            this.btnCloseCom.UseVisualStyleBackColor = true;
            this.btnCloseCom.Click += new System.EventHandler(this.btnCloseCom_Click);
            // 
            // Ethernet_G3_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnCloseCom);
            this.Name = "Ethernet_G3_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.Controls.SetChildIndex(this.btnCloseCom, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
