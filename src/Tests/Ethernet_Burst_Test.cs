/*
 * Runs a three-stage Ethernet test between this PC and the UUT. The UUT is driven by Bcom commands
 * (SendBcomMessage), while the data itself flows over a TCP connection that the UUT opens to a
 * local listener. The constructor picks the NIC-speed and transfer-rate limits from the channel
 * speed and builds an ordered parameter list. Check_Ethernet then walks that list with a running
 * parameterIndex, so the order of its UpdateValues calls must match the order of the Add calls.
 * The stages are a bulk PC-to-UUT send, a bulk UUT-to-PC receive and a fixed-count echo exchange,
 * each followed by NIC-speed checks on both sides. Receive_Data fills shared m_nETN_* fields, the
 * NIC counters and the stopwatch, and Check_Ethernet reads them afterwards to grade the second
 * stage.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;
using System.Net.NetworkInformation; // Requer referencia a: System
using Ehernet_Burst_Classes;

namespace ATP.Tests
{
    /// <summary>
    /// A test form whose worker thread runs Check_Ethernet. The two buttons added in
    /// InitializeComponent work on the Bcom link outside the test run.
    /// </summary>
    public class Ethernet_Burst_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// TCP port the local listener binds on m_strLocal_IP_Address. The UUT's connection must
        /// arrive on this port for tcpListener.Pending() to see it.
        /// </summary>
        private const int ETHERNET_TEST_PORT = 4000;

        /// <summary>
        /// Connection wait in milliseconds. The loop in Check_Ethernet adds 10 per
        /// Thread.Sleep(10), so it gives up after 500 polls. Only the sleep time is counted, so the
        /// real wall time can be a little longer.
        /// </summary>
        private const int CONNECT_TIMEOUT = 5000;
        private Button btnCloseCom;
        private Button btnInternal_DVI;
        /// <summary>
        /// Message size for the echo stage. The same value is sent to the UUT in
        /// ETN_Send_Receive_Data_STRUCT and used for both buffers in Send_Receive_Data, so the two
        /// sides agree on the size.
        /// </summary>
        private const ushort SEND_RECEIVE_BUFFER_SIZE = 4096;

        /// <summary>
        /// Packet size for the PC-to-UUT stage. With the default TOTAL_DATA_SIZE,
        /// Math.Ceiling(536870912 / 32768) gives 16384 packets. With the 10Gbps size it gives
        /// 327680 packets.
        /// </summary>
        private readonly uint LARGE_BUFFER_SIZE = 32768;     // = 32K
        /// <summary>
        /// Volume for both bulk stages. The PC sends it (rounded up to whole packets) in the first
        /// stage, and it is requested from the UUT in the second. It is readonly, but the
        /// constructor may still replace it.
        /// </summary>
        private readonly ulong TOTAL_DATA_SIZE = 536870912;        // = 512M

        /// <summary>
        /// Required link speed of the local adapter in Mbps. Its limits are low = high = this
        /// value, inclusive, so only an exact match passes. The constructor overwrites it per
        /// channel speed.
        /// </summary>
        private readonly int REQUIRED_NIC_SPEED_MASTER_PC = 100;    // In Mbit per second
        /// <summary>
        /// Required UUT link speed in Mbps. Check_Ethernet also compares the UUT's reported speed
        /// to it with != and stops the test on any mismatch.
        /// </summary>
        private readonly int REQUIRED_NIC_SPEED = 100;              // In Mbit per second

        /// <summary>
        /// Inclusive limits of both "Transfer rate" parameters, in the same units the speed
        /// formulas in Check_Ethernet produce. The defaults of 80..100 hold unless the constructor
        /// chooses 1Gbps or 10Gbps.
        /// </summary>
        private readonly int MINIMUM_TRANSFER_RATE = 80;    // In Mbit per second
        private readonly int MAXIMUM_TRANSFER_RATE = 100;   // In Mbit per second

        /// <summary>
        /// Address the UUT is told to connect from in ETN_Open_Socket_STRUCT. It is also quoted in
        /// the connect-failure message.
        /// </summary>
        string m_strUUT_IP_Address = null;
        /// <summary>
        /// When set, btnCloseCom is shown, the test may start without COM, and TestUnLoad reopens a
        /// closed COM link.
        /// </summary>
        private bool m_bAllowCloseCom = false;
        /// <summary>
        /// Adapter found by Find_Ethernet_NIC. It is read for Speed and IPv4 statistics. It stays
        /// null until the first successful search, and a failed search leaves the previous value in
        /// place.
        /// </summary>
        private NetworkInterface m_ETN_Test_NetworkInterface = null;

        /// <summary>
        /// IPv4 BytesReceived snapshots taken by Receive_Data just before and just after the
        /// UUT-to-PC transfer. Their difference is the NIC-level byte count.
        /// </summary>
        private long m_nStart_NIC_Bytes = 0;
        private long m_nEnd_NIC_Bytes = 0;
        /// <summary>
        /// State of the local receive stage shared between Receive_Data and Check_Ethernet.
        /// Reset_ETN_Receive_Data_Variables clears all four fields before each receive.
        /// </summary>
        public ETN_Receive_Status_Response_STRUCT.Receive_Data_Status m_ETN_Receive_Status = ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Not_Active;
        public ulong m_nETN_Total_Byte_Received = 0;
        public ushort m_nETN_Receive_Number_Of_Errors = 0;
        /// <summary>
        /// Timer for the UUT-to-PC transfer. It is created in Receive_Data, and Check_Ethernet
        /// reads it afterwards, so Receive_Data must have run before the speed is computed.
        /// </summary>
        public Stopwatch m_swETN_Receive_Time_Elapsed = null;

        public string m_strLocal_IP_Address = "";
        /// <summary>
        /// Number of echo messages. It is also both limits of the "Send \ Receive Data OK"
        /// parameter, so only a full 1000 of 1000 passes.
        /// </summary>
        private const int m_nNumberOfMessages = 1000;

        /// <summary>
        /// Chooses the IMX or internal-PC variant. It sets the button label, adds the 2.5 s pause
        /// before the receive-status poll, and picks which command set btnInternal_DVI_Click sends.
        /// </summary>
        private bool m_bIMX_Test = true;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Link speed the caller asks for. The constructor uses it to choose the limits and the
        /// data volume.
        /// </summary>
        public enum Ethernet_Channel_Speed
        {
            SPEED_10__100Mbps,
            SPEED_1Gbps,
            SPEED_10Gbps
        }

        /// <summary>
        /// The order of the m_arParameters.Add calls fixes the indices that Check_Ethernet fills
        /// one by one: 0-1 start speeds, 2-5 first stage, 6-9 second stage, 10-12 echo stage.
        /// Adding, removing or reordering a parameter means moving the matching UpdateValues call
        /// too.
        /// </summary>
        public Ethernet_Burst_Test(string local_IP_Address, string uut_IP_Address, Ethernet_Channel_Speed ethernet_Channel_Speed, bool allowCloseCom, bool imx_Test)
        {
            InitializeComponent();

            m_bIMX_Test = imx_Test;

            SetTestName("Ethernet Burst Test");

            m_strLocal_IP_Address = local_IP_Address;

            // Each branch sets the limits before the parameters are built, because the parameter
            // structs receive these values now. Only 1Gbps and 10Gbps change the transfer-rate
            // limits, and only 10Gbps raises TOTAL_DATA_SIZE (10737418240 = 10 × 1073741824
            // bytes).
            if (ethernet_Channel_Speed == Ethernet_Channel_Speed.SPEED_10__100Mbps)
            {
                REQUIRED_NIC_SPEED_MASTER_PC = 100;     // In Mbit per second
                REQUIRED_NIC_SPEED = 1000;               // In Mbit per second
            }
            else if (ethernet_Channel_Speed == Ethernet_Channel_Speed.SPEED_1Gbps)
            {
                REQUIRED_NIC_SPEED_MASTER_PC = 1000;    // In Mbit per second
                REQUIRED_NIC_SPEED = 1000;              // In Mbit per second
                MAXIMUM_TRANSFER_RATE = 1000;   // In Mbit per second
                MINIMUM_TRANSFER_RATE = 700;    // In Mbit per second
            }
            else if (ethernet_Channel_Speed == Ethernet_Channel_Speed.SPEED_10Gbps)
            {
                REQUIRED_NIC_SPEED_MASTER_PC = 10000;    // In Mbit per second
                REQUIRED_NIC_SPEED = 10000;              // In Mbit per second
                MAXIMUM_TRANSFER_RATE = 10000;   // In Mbit per second
                MINIMUM_TRANSFER_RATE = 7000;    // In Mbit per second
                TOTAL_DATA_SIZE = 10737418240;        // = 10G
            }

            m_strUUT_IP_Address = uut_IP_Address;
            m_bAllowCloseCom = allowCloseCom;

            // With close-COM allowed, the test may start with the Bcom link closed, and the button
            // stays available so the operator can toggle it.
            if (m_bAllowCloseCom)
            {
                btnCloseCom.Visible = true;
                m_bAllow_Test_Start_Without_Com = true;
            }
            else
                btnCloseCom.Visible = false;

            m_strTestText =
                "1.  Press the \"Start Test\" button on the ATP." + Environment.NewLine +
                "2.  Verify that the test passed successfully.";

            // Index 0, set from the local adapter's Speed right after the TCP connection is
            // accepted. Index 1, which follows, holds the speed the UUT reports.
            m_arParameters.Add(new ParameterStruct(
                "Local PC Ethernet NIC Speed at start", "Mbps",
                REQUIRED_NIC_SPEED_MASTER_PC,                           // Low Limit
                REQUIRED_NIC_SPEED_MASTER_PC,                           // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED_MASTER_PC.ToString() + " Mbps"));    // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "UUT Ethernet NIC Speed at start", "Mbps",
                REQUIRED_NIC_SPEED,                          // Low Limit
                REQUIRED_NIC_SPEED,                          // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED.ToString() + " Mbps"));   // Expected Value As String

            // The title takes the current Count (2), so it is listed before the next parameter
            // added. The other two titles work the same way and land at 6 and 10.
            m_arTitleParameters.Add(new TitleParameterStruct("UUT Receive Data Test (PC to UUT)", m_arParameters.Count));

            // Index 2 has no limits. Check_Ethernet sets its paramStatus to Pass or Fail directly
            // from the UUT's receive status.
            m_arParameters.Add(new ParameterStruct("Received Data OK"));

            // Index 3 is graded against MINIMUM..MAXIMUM_TRANSFER_RATE using the speed computed
            // from the UUT's reported bytes and time.
            m_arParameters.Add(new ParameterStruct(
                "Transfer rate", "Mbps",
                MINIMUM_TRANSFER_RATE,                          // Low Limit
                MAXIMUM_TRANSFER_RATE,                          // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                "> " + MINIMUM_TRANSFER_RATE.ToString() + " Mbps"));    // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "Local PC Ethernet NIC Speed at start", "Mbps",
                REQUIRED_NIC_SPEED_MASTER_PC,                           // Low Limit
                REQUIRED_NIC_SPEED_MASTER_PC,                           // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED_MASTER_PC.ToString() + " Mbps"));    // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "UUT Ethernet NIC Speed at end", "Mbps",
                REQUIRED_NIC_SPEED,                          // Low Limit
                REQUIRED_NIC_SPEED,                          // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED.ToString() + " Mbps"));   // Expected Value As String

            m_arTitleParameters.Add(new TitleParameterStruct("UUT Send Data Test (UUT to PC)", m_arParameters.Count));

            // Index 6 is pass/fail only. It passes only if both the UUT's send report and the PC's
            // own receive counters agree with the expected byte count.
            m_arParameters.Add(new ParameterStruct("Send Data OK"));

            m_arParameters.Add(new ParameterStruct(
                "Transfer rate", "Mbps",
                MINIMUM_TRANSFER_RATE,                          // Low Limit
                MAXIMUM_TRANSFER_RATE,                          // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                "> " + MINIMUM_TRANSFER_RATE.ToString() + " Mbps"));    // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "Local PC Ethernet NIC Speed at start", "Mbps",
                REQUIRED_NIC_SPEED_MASTER_PC,                           // Low Limit
                REQUIRED_NIC_SPEED_MASTER_PC,                           // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED_MASTER_PC.ToString() + " Mbps"));    // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "UUT Ethernet NIC Speed at end", "Mbps",
                REQUIRED_NIC_SPEED,                          // Low Limit
                REQUIRED_NIC_SPEED,                          // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED.ToString() + " Mbps"));   // Expected Value As String

            m_arTitleParameters.Add(new TitleParameterStruct("Send \\ Receive Data Test (PC to UUT and back to PC)", m_arParameters.Count));

            // With m_nNumberOfMessages = 1000, the description becomes "1000 of 1000 Messages",
            // and both limits are 1000.
            decimal exptectedCount = new decimal(m_nNumberOfMessages);
            string strExepectedDescription = string.Format("{0} of {0} Messages", exptectedCount);
            m_arParameters.Add(new ParameterStruct(
                "Send \\ Receive Data OK", "Messages", exptectedCount, exptectedCount,
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                strExepectedDescription));  // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "Local PC Ethernet NIC Speed at start", "Mbps",
                REQUIRED_NIC_SPEED_MASTER_PC,                           // Low Limit
                REQUIRED_NIC_SPEED_MASTER_PC,                           // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED_MASTER_PC.ToString() + " Mbps"));    // Expected Value As String

            m_arParameters.Add(new ParameterStruct(
                "UUT Ethernet NIC Speed at end", "Mbps",
                REQUIRED_NIC_SPEED,                          // Low Limit
                REQUIRED_NIC_SPEED,                          // High Limit
                ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue,
                REQUIRED_NIC_SPEED.ToString() + " Mbps"));   // Expected Value As String

            // The details box is where AddToGlobalDetails writes its trace during the run.
            txtGlobalDetails.Visible = true;

            // Thirteen parameters plus three titles gives 16, a point after every row added above.
            m_nSplitListAtIndex = m_arParameters.Count + m_arTitleParameters.Count;
        }

        /// <summary>
        /// Sets the DVI button label from m_bIMX_Test after the base initialization.
        /// </summary>
        public override void InitializeTest()
        {
            base.InitializeTest();

            if (m_bIMX_Test)
                btnInternal_DVI.Text = "Display IMX";
            else
                btnInternal_DVI.Text = "Internal PC";
        }

        /// <summary>
        /// Places the COM button under panel1 and sets its label from the current link state, so a
        /// click toggles to the opposite state.
        /// </summary>
        public override void TestLoad()
        {
            base.TestLoad();

            btnCloseCom.Top = panel1.Bottom + 10;
            btnCloseCom.Left = panel1.Left;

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

        /// <summary>
        /// If the operator closed COM on this form, it is reopened on unload so later tests find it
        /// open. Any error is shown in a message box and not rethrown.
        /// </summary>
        public override void TestUnLoad()
        {
            base.TestUnLoad();

            try
            {
                if (m_bAllowCloseCom)
                {
                    if (Is_Com_Close())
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

        /// <summary>
        /// All failures inside Check_Ethernet are reported there through SetFail. Exceptions pass
        /// straight up to the base thread handling.
        /// </summary>
        protected override void Thread_Function()
        {
            // Base.SetFail is being used in the test. Dont have to call it again.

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
        /// Sequence: find the adapter, listen, send the Bcom open-socket command, accept the UUT's
        /// connection, then run the three stages. Each stage ends with the speed checks. Any early
        /// return leaves the rest of the parameters unset, and the finally block releases both
        /// sockets and the UUT socket.
        /// </summary>
        private void Check_Ethernet()
        {
            TcpListener tcpListener = null;
            TcpClient tcpClient = null;

            try
            {
                // Wait until there is an Ethernet adapter with the requierd IP address
                WaitForAdapterToConnect();

                // Create IP address for listen
                IPAddress ipAddress = IPAddress.Parse(m_strLocal_IP_Address);

                // Create a tcp server and start listening
                tcpListener = new TcpListener(ipAddress, ETHERNET_TEST_PORT);
                // The listener has to be started before the open-socket command is sent, so that
                // the UUT's connection is queued and Pending() can report it.
                tcpListener.Start();
                AddToGlobalDetails("tcpListener.LocalEndpoint = " + tcpListener.LocalEndpoint.ToString());
                AddToGlobalDetails("tcpListener.Server.LocalEndPoint = " + tcpListener.Server.LocalEndPoint.ToString());

                AddToGlobalDetails("Waiting for TCP connection...");

                SerialCommunication.ComError error;
                byte[] message;

                // Create ETN_Open_Socket_STRUCT
                ETN_Open_Socket_STRUCT eTN_Open_Socket_STRUCT = new ETN_Open_Socket_STRUCT(0, m_strUUT_IP_Address, m_strLocal_IP_Address);

                message = eTN_Open_Socket_STRUCT.To_Bytes_Array();
                // With the second argument true, the reply payload is returned and checked before
                // continuing.
                message = SendBcomMessage(message, true, out error);

                // A cleared m_bThreadRun means the run was stopped. Each such check returns
                // without marking a failure.
                if (!m_bThreadRun) return;

                if (error != SerialCommunication.ComError.NoError)
                    throw new System.Exception("Communication error: " + error.ToString());

                // Only the first payload byte is read: 1 means the UUT could not connect with the
                // given address and fails the test, and any other value continues. An empty
                // payload throws.
                message = BcomProtocol.Bcom.GetMessage_Byte(message);
                if (message.Length < 1)
                    throw new Exception("Communication error: Message corrupted");

                if (message[0] == 1)
                {
                    ShowErrorMessageBox("The UUT failed to connect to the T.E. PC using the required IP address (" + m_strUUT_IP_Address + ")!");
                    SetFail(true);
                    return;
                }

                // Polling Pending() keeps AcceptTcpClient from blocking forever if the UUT never
                // connects. The timeout then throws, and the finally block cleans up.
                int sleepedTime = 0;

                while (!tcpListener.Pending())
                {
                    Thread.Sleep(10);

                    sleepedTime += 10;
                    if (sleepedTime >= CONNECT_TIMEOUT)
                    {
                        throw new Exception("Connect Timeout!");
                    }
                }

                tcpClient = tcpListener.AcceptTcpClient();

                AddToGlobalDetails("tcpClient.Client.LocalEndPoint = " + tcpClient.Client.LocalEndPoint.ToString());
                AddToGlobalDetails("tcpClient.Client.RemoteEndPoint = " + tcpClient.Client.RemoteEndPoint.ToString());

                AddToGlobalDetails("tcpClient.SendBufferSize = " + tcpClient.SendBufferSize.ToString() + ", tcpClient.ReceiveBufferSize = " + tcpClient.ReceiveBufferSize.ToString() + "");

                AddToGlobalDetails("TCP cliend connected!");

                // The accepted socket's local endpoint shows which local address the UUT actually
                // reached. Searching again with show_Results true refreshes
                // m_ETN_Test_NetworkInterface and logs the adapter.
                string LocalIPAddress = ((IPEndPoint)tcpClient.Client.LocalEndPoint).Address.ToString();

                bool findNIC = Find_Ethernet_NIC(LocalIPAddress, true);

                if (!findNIC)
                    throw new Exception("Cant find Ethernet NIC for local IP " + LocalIPAddress);
                //-----------------------------------------------------------------------
                int parameterIndex = 0;

                // 1. Check the NIC speed - Local PC
                long nicSpeedMasterPC = m_ETN_Test_NetworkInterface.Speed / 1000000;
                // Speed is in bits per second. For example, 1000000000 / 1000000 = 1000 Mbps. A
                // mismatch here only fails the parameter, while a UUT speed mismatch below stops
                // the test.
                UpdateValues(parameterIndex, nicSpeedMasterPC);
                parameterIndex++;
                UpdateTesting(parameterIndex);

                // Get UUT 'NIC speed'
                ETN_Get_NIC_Speed_Response_STRUCT eTN_Get_NIC_Speed_Response_STRUCT = Get_UUT_NIC_Speed();
                UpdateValues(parameterIndex, eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed);
                parameterIndex++;

                // An exact match is required. Any other reported speed ends the test with a
                // failure before data is sent.
                if (eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed != REQUIRED_NIC_SPEED)
                {
                    ShowErrorMessageBox("The UUT NIC speed (" +
                        eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed.ToString() + " Mbps) is different than " +
                        REQUIRED_NIC_SPEED.ToString() + " Mbps. Stopping test!");
                    SetFail(true);
                    return;
                }

                //-----------------------------------------------------------------------
                // Send UUT bytes - PC to UUT
                AddToGlobalDetails("Sending data to UUT...");
                UpdateTesting(parameterIndex);

                // Calculate buffer size
                uint numberOfPackets;
                uint packetSize;
                packetSize = LARGE_BUFFER_SIZE;                // = 32k bytes per packet
                // Rounding up sends whole packets. When TOTAL_DATA_SIZE is not a multiple of
                // 32768, totalBytesToSend exceeds it by less than one packet. Both defaults divide
                // exactly (16384 and 327680 packets).
                numberOfPackets = (uint)Math.Ceiling((double)TOTAL_DATA_SIZE / packetSize);
                ulong totalBytesToSend = (ulong)numberOfPackets * (ulong)packetSize;
                AddToGlobalDetails(String.Format("Sending {0} packets of {1} bytes each. Total bytes to send = {2}", numberOfPackets, packetSize, totalBytesToSend));

                // Create ETN_Receive_Data_STRUCT
                ETN_Receive_Data_STRUCT eTN_Receive_Data_STRUCT = new ETN_Receive_Data_STRUCT(packetSize, numberOfPackets);

                // The UUT is told the packet size and count before any data is sent, so it knows
                // how many bytes to expect. Only the communication error is checked, and the reply
                // body is not used.
                message = eTN_Receive_Data_STRUCT.To_Bytes_Array();
                SendBcomMessage(message, true, out error);
                if (!m_bThreadRun) return;
                if (error != SerialCommunication.ComError.NoError)
                    throw new System.Exception("Communication error: " + error.ToString());

                // Send_Data stops at the first failed or short send and returns the error count,
                // so any value above zero ends this stage.
                int sendTestErrors = Send_Data(tcpClient.Client, (int)packetSize, numberOfPackets);

                if (!m_bThreadRun) return;

                AddToGlobalDetails("Send data Done!" + Environment.NewLine);
                if (sendTestErrors > 0)
                {
                    // A send error fails index 2 directly, and the rate at index 3 is never
                    // filled.
                    m_arParameters[parameterIndex].paramStatus = TestStatus.Fail;
                    UpdateValues(parameterIndex);

                    ShowErrorMessageBox("Error detected while sending data to UUT. Stopping test!");

                    SetFail(true);
                    return;
                }

                // Only in IMX mode, the status poll is delayed by 2.5 s.
                if (m_bIMX_Test)
                    Thread.Sleep(2500);

                //Get UUT Receive Status
                ETN_Receive_Status_Response_STRUCT eTN_Receive_Status_Response_STRUCT = Get_UUT_Receive_Status();

                // Get_UUT_Receive_Status returns Started only when it polls past its 5 s window,
                // which is why Started is reported as lasting too long.
                AddToGlobalDetails(eTN_Receive_Status_Response_STRUCT.Get_As_String());

                if (eTN_Receive_Status_Response_STRUCT.Receive_Status == ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Not_Active)
                {
                    ShowErrorMessageBox("Error: The UUT report the test status as 'Not_Active'. Stopping test!");

                    SetFail(true);
                    return;
                }
                else if (eTN_Receive_Status_Response_STRUCT.Receive_Status == ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Started)
                {
                    ShowErrorMessageBox("Error: The UUT report the test status as 'Started' for too long. Stopping test!");

                    SetFail(true);
                    return;
                }
                else if (eTN_Receive_Status_Response_STRUCT.Receive_Status == ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Done)
                {
                    // The UUT's error count is checked before its byte count. For example, 16384
                    // packets × 32768 = 536870912 bytes must match Bytes_Received exactly. A
                    // failure here is recorded, but the test continues to the rate and later
                    // stages.
                    bool parameterOK = false;

                    if (eTN_Receive_Status_Response_STRUCT.Number_Of_Errors > 0)
                    {
                        AddToGlobalDetails(String.Format("The UUT report {0} Errors while receiving data. Recive data test fail!",
                            eTN_Receive_Status_Response_STRUCT.Number_Of_Errors));

                        parameterOK = false;
                    }
                    else if (eTN_Receive_Status_Response_STRUCT.Bytes_Received != totalBytesToSend)
                    {
                        AddToGlobalDetails(String.Format("The UUT received {0} bytes. {1} bytes required (sent by ATP software). Recive data test fail!",
                            eTN_Receive_Status_Response_STRUCT.Bytes_Received, totalBytesToSend));

                        parameterOK = false;
                    }
                    else
                        parameterOK = true;

                    if(!parameterOK)
                        m_arParameters[parameterIndex].paramStatus = TestStatus.Fail;
                    else
                        m_arParameters[parameterIndex].paramStatus = TestStatus.Pass;

                    UpdateValues(parameterIndex);

                    // Update GUI
                    parameterIndex++;
                }
                else
                {
                    ShowErrorMessageBox("Error: Unknown test status received from UUT. Stopping test!");

                    SetFail(true);
                    return;
                }

                // TimeSpan(long) reads Time_Elapsed as 100-ns ticks. For example, 500000000 ticks
                // is 50 s.
                TimeSpan time_Elapsed = new TimeSpan(eTN_Receive_Status_Response_STRUCT.Time_Elapsed);

                // Computes bytes × 8 / seconds / 1048576. For example, 536870912 bytes in 50 s
                // gives 4294967296 / 50 / 1048576 = 81.92. A zero elapsed time makes the decimal
                // division throw.
                decimal speedMbps = (decimal)eTN_Receive_Status_Response_STRUCT.Bytes_Received * 8 / (decimal)time_Elapsed.TotalSeconds / 1048576;
                decimal speedMbpsNIC = (decimal)eTN_Receive_Status_Response_STRUCT.Bytes_Read_NIC * 8 / (decimal)time_Elapsed.TotalSeconds / 1048576;

                speedMbps = decimal.Round(speedMbps, 3);
                speedMbpsNIC = decimal.Round(speedMbpsNIC, 3);

                AddToGlobalDetails(string.Format("Recieve data test Time elapsed: {0}", time_Elapsed));
                AddToGlobalDetails(string.Format("Bytes Received = {0}, Speed = {1} Mbps", eTN_Receive_Status_Response_STRUCT.Bytes_Received, speedMbps));
                AddToGlobalDetails(string.Format("Bytes Received by NIC = {0}, Speed (by NIC bytes) = {1} Mbps", eTN_Receive_Status_Response_STRUCT.Bytes_Read_NIC, speedMbpsNIC));

                // Index 3 is graded on the byte-based figure. The NIC-based figure is only logged.
                UpdateTesting(parameterIndex);
                UpdateValues(parameterIndex, speedMbps);
                parameterIndex++;

                // 3. Check the NIC speed - Local PC
                nicSpeedMasterPC = m_ETN_Test_NetworkInterface.Speed / 1000000;
                // Indices 4 and 5 repeat the speed checks after the first stage. A UUT mismatch
                // again stops the test.
                UpdateValues(parameterIndex, nicSpeedMasterPC);
                parameterIndex++;
                UpdateTesting(parameterIndex);

                // Get UUT 'NIC speed'
                eTN_Get_NIC_Speed_Response_STRUCT = Get_UUT_NIC_Speed();
                UpdateValues(parameterIndex, eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed);
                parameterIndex++;

                if (eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed != REQUIRED_NIC_SPEED)
                {
                    ShowErrorMessageBox("The UUT NIC speed (" +
                        eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed.ToString() + " Mbps) is different than " +
                        REQUIRED_NIC_SPEED.ToString() + " Mbps. Stopping test!");
                    SetFail(true);
                    return;
                }

                //-----------------------------------------------------------------------

                AddToGlobalDetails(Environment.NewLine + "Receiving data from UUT...");
                UpdateTesting(parameterIndex);

                // Create ETN_Send_Data_STRUCT
                ETN_Send_Data_STRUCT eTN_Send_Data_STRUCT = new ETN_Send_Data_STRUCT(TOTAL_DATA_SIZE);

                // The UUT is asked to send TOTAL_DATA_SIZE. Its reply chooses the actual packet
                // size and count, so the expected total below comes from the reply and not from
                // TOTAL_DATA_SIZE.
                message = eTN_Send_Data_STRUCT.To_Bytes_Array();
                message = SendBcomMessage(message, true, out error);
                if (!m_bThreadRun) return;
                if (error != SerialCommunication.ComError.NoError)
                    throw new System.Exception("Communication error: " + error.ToString());

                message = BcomProtocol.Bcom.GetMessage_Byte(message);
                // The reply must have at least 8 bytes for From_Bytes_Array to read the size and
                // count.
                if (message.Length < 8)
                    throw new Exception("Communication error: Message corrupted");

                ETN_Send_Data_Response_STRUCT eTN_Send_Data_Response_STRUCT = new ETN_Send_Data_Response_STRUCT();
                eTN_Send_Data_Response_STRUCT.From_Bytes_Array(message);

                // Get the packet size and number of packets from UUT
                numberOfPackets = eTN_Send_Data_Response_STRUCT.Number_Of_Packets;
                packetSize = eTN_Send_Data_Response_STRUCT.Packet_Size;
                // The multiplication is done in ulong because 327680 × 32768 = 10737418240 does
                // not fit in uint.
                totalBytesToSend = (ulong)numberOfPackets * (ulong)packetSize;
                AddToGlobalDetails(String.Format("The UUT will send {0} packets of {1} bytes each. Total bytes for UUT to send = {2}", numberOfPackets, packetSize, totalBytesToSend));

                // Receive from UUT
                Receive_Data(tcpClient.Client, packetSize, numberOfPackets);
                if (!m_bThreadRun) return;

                // Receive_Data sets m_nETN_Receive_Number_Of_Errors, m_nETN_Total_Byte_Received,
                // the NIC counters and the stopwatch. Any receive error fails index 6 and stops
                // the test.
                if (m_nETN_Receive_Number_Of_Errors > 0)
                {
                    m_arParameters[parameterIndex].paramStatus = TestStatus.Fail;
                    UpdateValues(parameterIndex);

                    ShowErrorMessageBox("Error detected while receiving data from UUT. Stopping test!");

                    SetFail(true);
                    return;
                }

                //Get UUT Send Status
                ETN_Send_Status_Response_STRUCT eTN_Send_Status_Response_STRUCT = Get_UUT_Send_Status();

                // The send status is polled the same way as the receive status. Started is
                // returned only after the 5 s window.
                AddToGlobalDetails(eTN_Send_Status_Response_STRUCT.Get_As_String());

                if (eTN_Send_Status_Response_STRUCT.Send_Status == ETN_Send_Status_Response_STRUCT.Send_Data_Status.Not_Active)
                {
                    ShowErrorMessageBox("Error: The UUT report the test status as 'Not_Active'. Stopping test!");

                    SetFail(true);
                    return;
                }
                else if (eTN_Send_Status_Response_STRUCT.Send_Status == ETN_Send_Status_Response_STRUCT.Send_Data_Status.Started)
                {
                    ShowErrorMessageBox("Error: The UUT report the test status as 'Started' for too long. Stopping test!");

                    SetFail(true);
                    return;
                }
                else if (eTN_Send_Status_Response_STRUCT.Send_Status == ETN_Send_Status_Response_STRUCT.Send_Data_Status.Done)
                {
                    // The UUT's report (its errors and bytes sent) is checked first, then the PC's
                    // own counters. Every check compares against the product of the UUT's reported
                    // packet size and count.
                    bool parameterOK = false;
                    if (eTN_Send_Status_Response_STRUCT.Number_Of_Errors > 0)
                    {
                        AddToGlobalDetails(String.Format("The UUT report {0} Errors while sending data. Send data test fail!",
                            eTN_Send_Status_Response_STRUCT.Number_Of_Errors));

                        parameterOK = false;
                    }
                    else if (eTN_Send_Status_Response_STRUCT.Bytes_Sent != totalBytesToSend)
                    {
                        AddToGlobalDetails(String.Format("The UUT Sent {0} bytes. {1} bytes were supposed to be sent. Send data test fail!",
                            eTN_Send_Status_Response_STRUCT.Bytes_Sent, totalBytesToSend));

                        parameterOK = false;
                    }
                    else if (m_nETN_Receive_Number_Of_Errors > 0)
                    {
                        AddToGlobalDetails(String.Format("The Master ATP report {0} Errors while receiving data. Recive data test fail!",
                            m_nETN_Receive_Number_Of_Errors));

                        parameterOK = false;
                    }
                    else if (m_nETN_Total_Byte_Received != totalBytesToSend)
                    {
                        AddToGlobalDetails(String.Format("The Master ATP received {0} bytes. {1} bytes required (sent by Slave ATP software). Send data test fail!",
                            m_nETN_Total_Byte_Received, totalBytesToSend));

                        parameterOK = false;
                    }
                    else
                        parameterOK = true;

                    if (!parameterOK)
                        m_arParameters[parameterIndex].paramStatus = TestStatus.Fail;
                    else
                        m_arParameters[parameterIndex].paramStatus = TestStatus.Pass;

                    UpdateValues(parameterIndex);

                    // Update GUI
                    parameterIndex++;
                }
                else
                {
                    ShowErrorMessageBox("Error: Unknown test status received from UUT. Stopping test!");

                    SetFail(true);
                    return;
                }

                // Calculate transfer speed
                TimeSpan timeElapsed = m_swETN_Receive_Time_Elapsed.Elapsed;

                // Uses the stopwatch and counters from Receive_Data with the same formula as the
                // first stage. The "Sent" labels in the log refer to what the UUT sent, which is
                // what the PC received.
                speedMbps = (decimal)m_nETN_Total_Byte_Received * 8 / (decimal)timeElapsed.TotalSeconds / 1048576;
                speedMbpsNIC = (decimal)(m_nEnd_NIC_Bytes - m_nStart_NIC_Bytes) * 8 / (decimal)timeElapsed.TotalSeconds / 1048576;

                speedMbps = decimal.Round(speedMbps, 3);
                speedMbpsNIC = decimal.Round(speedMbpsNIC, 3);

                AddToGlobalDetails(string.Format("Send data test Time elapsed: {0}", timeElapsed));
                AddToGlobalDetails(string.Format("Bytes Sent = {0}, Speed = {1} Mbps", m_nETN_Total_Byte_Received, speedMbps));
                AddToGlobalDetails(string.Format("Bytes Sent by NIC = {0}, Speed (by NIC bytes) = {1} Mbps", m_nEnd_NIC_Bytes - m_nStart_NIC_Bytes, speedMbpsNIC));

                UpdateTesting(parameterIndex);
                // Index 7 is graded on the byte-based rate of the UUT-to-PC transfer.
                UpdateValues(parameterIndex, speedMbps);
                parameterIndex++;

                // 5. Check the NIC speed - Local PC
                nicSpeedMasterPC = m_ETN_Test_NetworkInterface.Speed / 1000000;
                // Indices 8 and 9 repeat the speed checks after the second stage.
                UpdateValues(parameterIndex, nicSpeedMasterPC);
                parameterIndex++;
                UpdateTesting(parameterIndex);

                // Get UUT 'NIC speed'
                eTN_Get_NIC_Speed_Response_STRUCT = Get_UUT_NIC_Speed();
                UpdateValues(parameterIndex, eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed);
                parameterIndex++;

                if (eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed != REQUIRED_NIC_SPEED)
                {
                    ShowErrorMessageBox("The UUT NIC speed (" +
                        eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed.ToString() + " Mbps) is different than " +
                        REQUIRED_NIC_SPEED.ToString() + " Mbps. Stopping test!");
                    SetFail(true);
                    return;
                }

                /////////////////////////////////////////////////////////////////////////////////

                AddToGlobalDetails(Environment.NewLine + "Starting Send\\Receive Data Test...");
                UpdateTesting(parameterIndex);

                // The UUT learns the echo size and count before the PC starts sending, so it can
                // read and return each message.
                ETN_Send_Receive_Data_STRUCT eTN_Send_Receive_Data_STRUCT =
                                         new ETN_Send_Receive_Data_STRUCT(SEND_RECEIVE_BUFFER_SIZE, m_nNumberOfMessages);

                message = eTN_Send_Receive_Data_STRUCT.To_Bytes_Array();
                SendBcomMessage(message, true, out error);
                if (!m_bThreadRun) return;
                if (error != SerialCommunication.ComError.NoError)
                    throw new System.Exception("Communication error: " + error.ToString());

                AddToGlobalDetails(String.Format("Send\\Receive {0} packets of {1} bytes each to\\from the UUT.", m_nNumberOfMessages, SEND_RECEIVE_BUFFER_SIZE));

                int totalSuccessMessages = 0;

                // Send_Receive_Data returns how many messages came back identical to what was
                // sent. Index 10 passes only at exactly 1000.
                totalSuccessMessages = Send_Receive_Data(tcpClient.Client, m_nNumberOfMessages, SEND_RECEIVE_BUFFER_SIZE);

                if (!m_bThreadRun) return;

                AddToGlobalDetails(String.Format("Send\\Receive Done! Successfully Send\\Receive {0} packets to\\from the UUT.", totalSuccessMessages));

                // Unlike the other stages, a short count does not stop the test. It only fails
                // index 10, and the final speed checks still run.
                UpdateValues(parameterIndex, totalSuccessMessages);
                parameterIndex++;


                // 7. Check the NIC speed - Local PC
                nicSpeedMasterPC = m_ETN_Test_NetworkInterface.Speed / 1000000;
                // Indices 11 and 12 are the speed checks after the echo stage.
                UpdateValues(parameterIndex, nicSpeedMasterPC);
                parameterIndex++;
                UpdateTesting(parameterIndex);

                // Get UUT 'NIC speed'
                eTN_Get_NIC_Speed_Response_STRUCT = Get_UUT_NIC_Speed();
                UpdateValues(parameterIndex, eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed);
                parameterIndex++;

                if (eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed != REQUIRED_NIC_SPEED)
                {
                    ShowErrorMessageBox("The UUT NIC speed (" +
                        eTN_Get_NIC_Speed_Response_STRUCT.NIC_Speed.ToString() + " Mbps) is different than " +
                        REQUIRED_NIC_SPEED.ToString() + " Mbps. Stopping test!");
                    SetFail(true);
                    return;
                }

                // Close socket and close TCP for next retry if test fail.
                Close_Remote_Socket();

                //-----------------------------------------------------------------------
                tcpClient.Close();
                // Setting both references to null after the normal close keeps the finally block
                // from sending a second close-socket command or closing the sockets again.
                tcpClient = null;

                tcpListener.Stop();
                tcpListener = null;

                // Called only on the path that reaches the end. Early returns rely on the SetFail
                // calls made before them.
                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Cleanup on an early return or an exception. Each step has its own try so a
                // failure in one does not skip the others, and cleanup errors are swallowed so
                // they cannot replace the original exception.
                try
                {
                    if (tcpClient != null)
                        Close_Remote_Socket();
                }
                catch { }

                try
                {
                    if (tcpClient != null)
                        tcpClient.Close();
                }
                catch { }

                try
                {
                    if (tcpListener != null)
                        tcpListener.Stop();
                }
                catch { }
            }
        }

        /// <summary>
        /// Asks the UUT for its link speed and parses a reply of at least 4 bytes. Communication
        /// errors and short replies throw instead of returning a default.
        /// </summary>
        ETN_Get_NIC_Speed_Response_STRUCT Get_UUT_NIC_Speed()
        {
            SerialCommunication.ComError error;

            byte[] response = SendBcomMessage(COM_ETN_GET_NIC_SPEED, true, out error);
            if (error != SerialCommunication.ComError.NoError)
                throw new Exception("Communication error: " + error.ToString());

            response = BcomProtocol.Bcom.GetMessage_Byte(response);
            if (response.Length < 4)
                throw new Exception("Communication error at 'Get_UUT_NIC_Speed': Message corrupted");

            ETN_Get_NIC_Speed_Response_STRUCT eTN_Get_NIC_Speed_Response_STRUCT = new ETN_Get_NIC_Speed_Response_STRUCT();
            eTN_Get_NIC_Speed_Response_STRUCT.From_Bytes_Array(response);

            return eTN_Get_NIC_Speed_Response_STRUCT;
        }

        /// <summary>
        /// Tells the UUT to close its test socket and throws on a communication error. The finally
        /// block in Check_Ethernet calls it inside a try that swallows the exception.
        /// </summary>
        void Close_Remote_Socket()
        {
            try
            {
                SerialCommunication.ComError error;

                SendBcomMessage(COM_ETN_CLOSE_SOCKET, true, out error);
                if (error != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + error.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends number_Of_Packets blocks of buffer_Size bytes. Each block is taken at random from
        /// five pre-filled random buffers, so the content varies without generating new bytes per
        /// packet. It returns at the first error (count 1), on a stop request, or with 0 after all
        /// packets.
        /// </summary>
        int Send_Data(Socket sock, int buffer_Size, uint number_Of_Packets)
        {
            //-----------------------------------------------------------------------
            // Send UUT bytes - PC to UUT

            // Create a buffer to send
            int ind;

            byte[][] sendBuffer = new byte[5][];

            Random rnd = new Random();

            for (ind = 0; ind < sendBuffer.Length; ind++)
            {
                sendBuffer[ind] = new byte[buffer_Size];
                rnd.NextBytes(sendBuffer[ind]);
            }

            //===========================
            // Send data to UUT
            int ok_Packets_Count = 0;
            int bytes_Sent;
            SocketError errorCode;

            // Timeout of 2 s for each blocking Send. A timeout is reported through errorCode and
            // counts as an error.
            sock.SendTimeout = 2000;

            int number_Of_Errors = 0;

            // Next(5) returns 0 to 4, one of the five buffers.
            int sendBufferInd = rnd.Next(5);
            for (ind = 0; ind < number_Of_Packets; ind++)
            {
                // The overload with an out SocketError reports socket failures in errorCode
                // instead of throwing. A success with fewer bytes than buffer_Size still counts as
                // an error.
                bytes_Sent = sock.Send(sendBuffer[sendBufferInd], 0, buffer_Size, SocketFlags.None, out errorCode);
                if (errorCode != SocketError.Success)
                {
                    AddToGlobalDetails("Error at send #" + ind.ToString() + " - " + errorCode.ToString());
                    number_Of_Errors++;
                }
                else if (bytes_Sent != buffer_Size)
                {
                    AddToGlobalDetails("Error at send #" + ind.ToString() + " - bytes_sent = " + bytes_Sent.ToString() + ", required = " + buffer_Size.ToString());
                    number_Of_Errors++;
                }
                else
                    ok_Packets_Count++;

                if (!m_bThreadRun)
                    return number_Of_Errors;

                if (number_Of_Errors > 0)
                {
                    AddToGlobalDetails("Errors Sending data. Stoping test!");
                    return number_Of_Errors;
                }

                sendBufferInd = rnd.Next(5);
            }

            return number_Of_Errors;
        }

        /// <summary>
        /// Polls the UUT with no delay between requests until it reports Not_Active or Done, or
        /// until 5 s pass. It then returns the last reply, which may still be Started. Each reply
        /// must have at least 27 bytes, and the same struct is refilled on each poll.
        /// </summary>
        ETN_Receive_Status_Response_STRUCT Get_UUT_Receive_Status()
        {
            Stopwatch stopWatch = new Stopwatch();

            try
            {
                SerialCommunication.ComError error;
                ETN_Receive_Status_Response_STRUCT eTN_Receive_Status_Response_STRUCT = new ETN_Receive_Status_Response_STRUCT();

                stopWatch.Start();
                while (true)
                {
                    byte[] response = SendBcomMessage(COM_ETN_GET_RECEIVE_STATUS, true, out error);
                    if (error != SerialCommunication.ComError.NoError)
                        throw new Exception("Communication error: " + error.ToString());

                    response = BcomProtocol.Bcom.GetMessage_Byte(response);
                    if (response.Length < 27)
                        throw new Exception("Communication error at 'Get_UUT_Receive_Status': Message corrupted");

                    eTN_Receive_Status_Response_STRUCT.From_Bytes_Array(response);

                    if (eTN_Receive_Status_Response_STRUCT.Receive_Status == ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Not_Active ||
                        eTN_Receive_Status_Response_STRUCT.Receive_Status == ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Done)
                        return eTN_Receive_Status_Response_STRUCT;

                    // After 5 s, the last status is returned as-is. Check_Ethernet treats a
                    // remaining Started as a failure.
                    if (stopWatch.Elapsed.TotalSeconds > 5)     // Give the UUT 5 seconds to send it's status
                        return eTN_Receive_Status_Response_STRUCT;
                }
            }
            finally
            {
                stopWatch.Stop();
            }
        }

        /// <summary>
        /// Reads the TCP stream until the byte total reaches buffer_Size × number_Of_Packets. A
        /// single Receive may return fewer bytes than the buffer, so bytes are counted, not
        /// packets, and totalReadPackets counts reads. It also stops after 5 errors, on disconnect,
        /// or on a stop request.
        /// </summary>
        void Receive_Data(Socket sock, uint buffer_Size, uint number_Of_Packets)
        {
            try
            {
                // Receive data
                uint totalReadPackets = 0;      // For debugging
                uint totalReadsCount = 0;      // For debugging
                uint bytesRead;
                SocketError errorCode;

                byte[] readBytes = new byte[buffer_Size];

                // With a 2 s receive timeout, a stalled sender produces errors instead of
                // blocking. Five of them end the loop.
                sock.ReceiveTimeout = 2000;

                // The product is computed in ulong. For example, 327680 × 32768 = 10737418240
                // would overflow a uint.
                ulong expectedByteCount = (ulong)buffer_Size * (ulong)number_Of_Packets;

                // The reset must come before the NIC snapshot and the new stopwatch, because it
                // clears both the counters and m_swETN_Receive_Time_Elapsed.
                Reset_ETN_Receive_Data_Variables();

                // The NIC counter snapshot is taken just before the timer starts, so both measures
                // cover the same interval.
                m_nStart_NIC_Bytes = m_ETN_Test_NetworkInterface.GetIPv4Statistics().BytesReceived;
                m_ETN_Receive_Status = ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Started;
                m_swETN_Receive_Time_Elapsed = new Stopwatch();
                m_swETN_Receive_Time_Elapsed.Start();

                while (m_nETN_Total_Byte_Received < expectedByteCount)
                {
                    // The returned count is added before the error checks, so bytes from a read
                    // that also reports an error are still counted.
                    bytesRead = (uint)sock.Receive(readBytes, 0, readBytes.Length, SocketFlags.None, out errorCode);
                    m_nETN_Total_Byte_Received += bytesRead;
                    totalReadsCount++;

                    if (errorCode != SocketError.Success)
                    {
                        AddToGlobalDetails("Error at receive #" + totalReadPackets.ToString() + " - " + errorCode.ToString());
                        m_nETN_Receive_Number_Of_Errors++;
                    }
                    else if (bytesRead == 0)
                    {
                        AddToGlobalDetails("Error at receive #" + totalReadPackets.ToString() + " - bytes_read = " + bytesRead.ToString() + ", required = " + buffer_Size.ToString());
                        m_nETN_Receive_Number_Of_Errors++;
                    }

                    // The counter rises by one at a time, so checking for exactly 5 ends the loop
                    // on the fifth error.
                    if (m_nETN_Receive_Number_Of_Errors == 5)
                    {
                        AddToGlobalDetails("5 errors detcted. Stoping test!");
                        break;
                    }

                    // Connected reflects the result of the last socket operation. Once the remote
                    // side has closed, the loop stops.
                    if (!sock.Connected)
                    {
                        AddToGlobalDetails("Error at receive #" + totalReadPackets.ToString() + " - Socket closed by remote side!");
                        break;
                    }

                    totalReadPackets++;

                    // A stop request returns here. The finally block still stops the timer, but
                    // m_ETN_Receive_Status stays Started.
                    if (!m_bThreadRun) return;
                }

                m_swETN_Receive_Time_Elapsed.Stop();

                m_nEnd_NIC_Bytes = m_ETN_Test_NetworkInterface.GetIPv4Statistics().BytesReceived;
                if (m_nEnd_NIC_Bytes < m_nStart_NIC_Bytes)
                    m_nEnd_NIC_Bytes += 0xFFFFFFFF; // Because the statistics are 4-byte unsigned.

                m_ETN_Receive_Status = ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Done;

                // Same speed formula as in Check_Ethernet, logged for the local receive.
                decimal speedMbps = (decimal)m_nETN_Total_Byte_Received * 8 / (decimal)m_swETN_Receive_Time_Elapsed.Elapsed.TotalSeconds / 1048576;
                decimal speedMbpsNIC = (decimal)(m_nEnd_NIC_Bytes - m_nStart_NIC_Bytes) * 8 / (decimal)m_swETN_Receive_Time_Elapsed.Elapsed.TotalSeconds / 1048576;

                speedMbps = decimal.Round(speedMbps, 3);
                speedMbpsNIC = decimal.Round(speedMbpsNIC, 3);

                AddToGlobalDetails("Recive DONE!" + Environment.NewLine +
                    "totalReadBytes = " + m_nETN_Total_Byte_Received.ToString() + ", total_Reads_Cnt = " + totalReadsCount.ToString() + Environment.NewLine +
                    "Time elapsed: " + m_swETN_Receive_Time_Elapsed.Elapsed.ToString() + Environment.NewLine +
                    "Speed = " + speedMbps.ToString() + " Mbps");

                AddToGlobalDetails(String.Format("BytesReceived by NIC = {0}, start_NIC_Bytes = {1}, end_NIC_Bytes = {2}, Speed (by NIC bytes) = {3} Mbps",
                    m_nEnd_NIC_Bytes - m_nStart_NIC_Bytes, m_nStart_NIC_Bytes, m_nEnd_NIC_Bytes, speedMbpsNIC));

                AddToGlobalDetails(String.Format("Adapter speed = {0} Mbit per second", m_ETN_Test_NetworkInterface.Speed / 1000000));
            }
            finally
            {
                // Stops the timer on every exit from the method, including early returns and
                // exceptions after it was created.
                m_swETN_Receive_Time_Elapsed.Stop();
            }
        }

        /// <summary>
        /// Same polling scheme as Get_UUT_Receive_Status, for the UUT's send stage. Each reply must
        /// have at least 11 bytes.
        /// </summary>
        ETN_Send_Status_Response_STRUCT Get_UUT_Send_Status()
        {
            Stopwatch stopWatch = new Stopwatch();

            try
            {
                SerialCommunication.ComError error;
                ETN_Send_Status_Response_STRUCT eTN_Send_Status_Response_STRUCT = new ETN_Send_Status_Response_STRUCT();

                stopWatch.Start();
                while (true)
                {
                    byte[] response = SendBcomMessage(COM_ETN_GET_SEND_STATUS, true, out error);
                    if (error != SerialCommunication.ComError.NoError)
                        throw new Exception("Communication error: " + error.ToString());

                    response = BcomProtocol.Bcom.GetMessage_Byte(response);
                    if (response.Length < 11)
                        throw new Exception("Communication error at 'Get_UUT_Send_Status': Message corrupted");

                    eTN_Send_Status_Response_STRUCT.From_Bytes_Array(response);

                    if (eTN_Send_Status_Response_STRUCT.Send_Status == ETN_Send_Status_Response_STRUCT.Send_Data_Status.Not_Active ||
                        eTN_Send_Status_Response_STRUCT.Send_Status == ETN_Send_Status_Response_STRUCT.Send_Data_Status.Done)
                        return eTN_Send_Status_Response_STRUCT;

                    // After 5 s, the last status is returned even if it is Started.
                    if (stopWatch.Elapsed.TotalSeconds > 5)     // Give the UUT 5 seconds to send it's status
                        return eTN_Send_Status_Response_STRUCT;

                }
            }
            finally
            {
                stopWatch.Stop();
            }
        }

        /// <summary>
        /// Clears all receive-stage state, including the stopwatch reference. Receive_Data creates
        /// a new stopwatch after calling it.
        /// </summary>
        void Reset_ETN_Receive_Data_Variables()
        {
            m_nStart_NIC_Bytes = 0;
            m_nEnd_NIC_Bytes = 0;

            m_ETN_Receive_Status = ETN_Receive_Status_Response_STRUCT.Receive_Data_Status.Not_Active;
            m_nETN_Total_Byte_Received = 0;
            m_nETN_Receive_Number_Of_Errors = 0;
            m_swETN_Receive_Time_Elapsed = null;
        }
        
        /// <summary>
        /// For each message: fill the buffer with new random bytes, send it, read back exactly
        /// buffer_Size bytes, and compare byte by byte. A socket send or receive error, or a
        /// zero-byte read, increments errorCount and ends the loop. A disconnect, a short total or
        /// a data mismatch only skips counting that message, and the loop goes on.
        /// </summary>
        int Send_Receive_Data(Socket sock, int number_Of_Messages, ushort buffer_Size)
        {
            // Send and receive data
            int totalSendAttemptCount;
            int totalSuccessMessages = 0;
            int bytesSent;
            int totalReadBytes, bytesRead;
            SocketError errorCode;

            byte[] sendBytes = new byte[buffer_Size];
            byte[] receiveBytes = new byte[buffer_Size];

            Random rnd = new Random();

            int errorCount = 0;

            // Timeouts of 2.5 s for each Send and Receive. A timeout comes back in errorCode and
            // counts as an error.
            sock.SendTimeout = 2500;
            sock.ReceiveTimeout = 2500;

            for (totalSendAttemptCount = 0; totalSendAttemptCount < number_Of_Messages; totalSendAttemptCount++)
            {
                rnd.NextBytes(sendBytes);

                bool errorOccure = false;

                //=====   Send
                bytesSent = sock.Send(sendBytes, 0, buffer_Size, SocketFlags.None, out errorCode);
                if (errorCode != SocketError.Success)
                {
                    AddToGlobalDetails("Error at send #" + totalSendAttemptCount.ToString() + " - " + errorCode.ToString());
                    errorCount++;
                    errorOccure = true;
                }
                else if (bytesSent != buffer_Size)
                {
                    AddToGlobalDetails("Error at send #" + totalSendAttemptCount.ToString() + " - bytes_sent = " + bytesSent.ToString() + ", required = " + buffer_Size.ToString());
                    errorCount++;
                    errorOccure = true;
                }

                if (!m_bThreadRun) return totalSuccessMessages;

                if (!errorOccure)
                {
                    totalReadBytes = 0;
                    while (totalReadBytes < buffer_Size)
                    {

                        //=====   Receive
                        bytesRead = sock.Receive(receiveBytes, totalReadBytes, buffer_Size - totalReadBytes, SocketFlags.None, out errorCode);
                        totalReadBytes += bytesRead;
                        if (errorCode != SocketError.Success)
                        {
                            AddToGlobalDetails("Error at receive #" + totalSendAttemptCount.ToString() + " - " + errorCode.ToString());
                            errorCount++;
                            errorOccure = true;
                            break;
                        }
                        else if (bytesRead == 0)
                        {
                            AddToGlobalDetails("Error at receive #" + totalSendAttemptCount.ToString() + " - bytes_read = " + bytesRead.ToString() + ", required = " + buffer_Size.ToString());
                            errorCount++;
                            errorOccure = true;
                            break;
                        }
                        else if (!sock.Connected)
                        {
                            AddToGlobalDetails("Error at receive #" + totalSendAttemptCount.ToString() + " - Socket closed by remote side!");
                            errorOccure = true;
                            break;
                        }

                        if (!m_bThreadRun) return totalSuccessMessages;
                    }

                    if (!errorOccure)
                    {
                        if (totalReadBytes != buffer_Size)
                        {
                            AddToGlobalDetails("Error at receive #" + totalSendAttemptCount.ToString() + " - total_bytes_read = " + totalReadBytes.ToString() + ", required = " + buffer_Size.ToString());
                        }
                        else
                        {
                            // bytesRead is reused as the compare index. The first differing byte
                            // rejects the message.
                            for (bytesRead = 0; bytesRead < buffer_Size; bytesRead++)
                            {
                                if (sendBytes[bytesRead] != receiveBytes[bytesRead])
                                {
                                    AddToGlobalDetails("Error at receive #" + totalSendAttemptCount.ToString() + " - Recieved data is different than sent data!");
                                    errorOccure = true;
                                    break;
                                }
                            }

                            if (!errorOccure)
                                totalSuccessMessages++;
                        }
                    }
                }

                // Any counted send or receive error ends the stage, and the successes so far are
                // returned.
                if (errorCount > 0)
                {
                    AddToGlobalDetails("Errors at Send\\Receive data. Stoping test!");
                    return totalSuccessMessages;
                }

                if (!m_bThreadRun) return totalSuccessMessages;
            }

            return totalSuccessMessages;
        }

        /// <summary>
        /// Calls Find_Ethernet_NIC quietly every 10 ms until an adapter with m_strLocal_IP_Address
        /// is up, or until more than 8000 ms of wall-clock time pass, in which case it throws
        /// TimeoutException.
        /// </summary>
        void WaitForAdapterToConnect()
        {
            try
            {
                IPAddress ipAddress = IPAddress.Parse(m_strLocal_IP_Address);

                TimeSpan timeSpan_Start = new TimeSpan(DateTime.Now.Ticks);
                TimeSpan timeSpan;

                while (true)
                {
                    bool findNIC = Find_Ethernet_NIC(m_strLocal_IP_Address, false);

                    if (findNIC)
                        return;

                    timeSpan = new TimeSpan(DateTime.Now.Ticks);
                    if ((timeSpan.TotalMilliseconds - timeSpan_Start.TotalMilliseconds) > 8000)
                    {
                        throw new TimeoutException("Timeout at 'WaitForAdapterToConnect'!");
                    }

                    Thread.Sleep(10);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Searches for an Ethernet-type adapter that is Up and has nic_IP as an IPv4 unicast
        /// address. If several match, the last one wins. It stores the match in
        /// m_ETN_Test_NetworkInterface and returns true. With no adapters or no match it logs and
        /// returns false.
        /// </summary>
        bool Find_Ethernet_NIC(string nic_IP, bool show_Results)
        {
            int network_Interface_Found = -1;

            IPAddress ipAddress;
            ipAddress = IPAddress.Parse(nic_IP);

            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            if (networkInterfaces.Length == 0)
            {
                AddToGlobalDetails("Can't detect a network interface!");
                return false;
            }

            int ind = 0;

            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                // find the local PC Ethernet interface (connected to the UUT)
                if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (var unicastIPAddressInformation in networkInterface.GetIPProperties().UnicastAddresses)
                        {
                            if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // Only IPv4 addresses are compared, so an IPv6 nic_IP never
                                // matches.
                                if (unicastIPAddressInformation.Address.Equals(ipAddress))
                                    network_Interface_Found = ind;
                            }
                        }
                    }
                }

                ind++;
            }

            AddToGlobalDetails("");

            if (network_Interface_Found < 0)
            {
                AddToGlobalDetails("Can't detect an Ethernet adapter with the required IP Address (" + nic_IP + ")!");
                return false;
            }

            // Set only on success. A failed search leaves the adapter from an earlier search in
            // place.
            m_ETN_Test_NetworkInterface = networkInterfaces[network_Interface_Found];

            if (show_Results)
            {
                AddToGlobalDetails("Found requierd Ethernet adapter (" + nic_IP + "): " + Environment.NewLine +
                    m_ETN_Test_NetworkInterface.Name + Environment.NewLine +
                    m_ETN_Test_NetworkInterface.Description);

                AddToGlobalDetails("Adapter Speed: " + networkInterfaces[network_Interface_Found].Speed.ToString() + " bits per second");

                // For example, a Speed of 100000000 bits per second is logged as 100 Mbit per
                // second.
                long speedMbps = networkInterfaces[network_Interface_Found].Speed / 1000000;

                AddToGlobalDetails("Adapter Speed: " + speedMbps.ToString() + " Mbit per second" + Environment.NewLine);
            }

            return true;
        }

        /// <summary>
        /// Toggles the COM link and sets the label to the action the next click will take. Errors
        /// are shown and the label is left unchanged.
        /// </summary>
        private void btnCloseCom_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Is_Com_Close())
                {
                    CloseCom();
                    btnCloseCom.Text = "Open COM";
                }
                else
                {
                    OpenCom();
                    btnCloseCom.Text = "Close COM";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends four display and USB commands for the target chosen by m_bIMX_Test, stopping at
        /// the first communication error. m_bForceSerialConnection is set to true for the duration
        /// and restored in finally, even after an error.
        /// </summary>
        private void btnInternal_DVI_Click(object sender, EventArgs e)
        {
            bool tmp_bForceSerialConnection = m_bForceSerialConnection;

            try
            {
                m_bForceSerialConnection = true;

                // The commands are not sent with the link closed. The message gives the connection
                // state from Get_Connection_State.
                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                SerialCommunication.ComError comError;

                if (m_bIMX_Test)
                {
                    SendBcomMessage(COM_SHOW_DSP_D__IMX, true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                    SendBcomMessage(COM_DSP_D_BAR_CLR_SCR, true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                    // Both entries of the two-element USB command array are sent, first index 0
                    // and then index 1.
                    SendBcomMessage(COM_SET_USB_TO_IMX[0], true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                    SendBcomMessage(COM_SET_USB_TO_IMX[1], true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                }
                else
                {
                    SendBcomMessage(COM_SHOW_DSP_C__I7, true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                    SendBcomMessage(COM_DSP_C_BAR_CLR_SCR, true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                    SendBcomMessage(COM_SET_USB_TO_I7[0], true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                    SendBcomMessage(COM_SET_USB_TO_I7[1], true, out comError);
                    if (comError != SerialCommunication.ComError.NoError)
                        throw new System.Exception("Communication error: " + comError.ToString());

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_bForceSerialConnection = tmp_bForceSerialConnection;
            }
        }

        /// <summary>
        /// Disposes the designer components container when there is one, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCloseCom = new System.Windows.Forms.Button();
            this.btnInternal_DVI = new System.Windows.Forms.Button();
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
            // btnInternal_DVI
            // 
            this.btnInternal_DVI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInternal_DVI.Location = new System.Drawing.Point(248, 592);
            this.btnInternal_DVI.Name = "btnInternal_DVI";
            this.btnInternal_DVI.Size = new System.Drawing.Size(199, 35);
            this.btnInternal_DVI.TabIndex = 72;
            this.btnInternal_DVI.Text = "DVI SHAON to DVI Out";
            this.btnInternal_DVI.UseVisualStyleBackColor = true;
            this.btnInternal_DVI.Click += new System.EventHandler(this.btnInternal_DVI_Click);
            // 
            // Ethernet_Burst_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnInternal_DVI);
            this.Controls.Add(this.btnCloseCom);
            this.Name = "Ethernet_Burst_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.Controls.SetChildIndex(this.btnCloseCom, 0);
            this.Controls.SetChildIndex(this.btnInternal_DVI, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
