/*
 * Runs a network echo check against one IP address and counts how many of a fixed number of echo
 * requests come back intact, as one parameter of a list-style test form. The constructor stores
 * the address and defines that parameter. InitializeTest and TestLoad place and show the extra
 * buttons according to the I7/IMX flags and the close-COM option. Thread_Function drives
 * Check_Ethernet, which pings in a loop and then reports the pass count, while the button handlers
 * send serial commands with the serial connection temporarily forced on.
 */
using System;

namespace ATP.Tests
{
    public partial class Ethernet_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// Number of echo requests sent per run, and also the payload size in bytes of each
        /// request.
        /// </summary>
        const int m_nNumberOfMessages = 1000;
        /// <summary>
        /// Ping target, set only by the constructor and used by every request.
        /// </summary>
        string m_strIP_Address = null;
        /// <summary>
        /// When true, the COM toggle button is shown, the test may start without a COM link, and
        /// unloading reopens a port the user closed.
        /// </summary>
        bool m_bAllowCloseCom = false;


        // True if the test is in I7 Test.
        public bool m_bI7_Test = false;

        // True if the test is in IMX Test.
        public bool m_bIMX_Test = false;

        /// <summary>
        /// ipAddress is the ping target; allowCloseCom turns on the COM toggle button and the
        /// reopen-on-unload behaviour.
        /// </summary>
        public Ethernet_Test(string ipAddress, bool allowCloseCom)
        {
            InitializeComponent();

            SetTestName("Ethernet Test");

            m_strIP_Address = ipAddress;
            m_bAllowCloseCom = allowCloseCom;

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

            // The count is converted to decimal for the parameter's min and max; the expected text
            // reads "1000 of 1000 Messages".
            decimal decNum = m_nNumberOfMessages;
            string strExpectedStringValue = string.Format("{0} of {1} Messages", decNum, m_nNumberOfMessages);

            // Minimum and maximum are both the full message count, with the inclusive-bound flags
            // set.
            m_arParameters.Add(new ParameterStruct("Ethernet channel", "Messages", decNum, decNum,
            ParameterComparison.UseMinValue |
            ParameterComparison.UseMaxValue |
            ParameterComparison.IncludeMinValue |
            ParameterComparison.IncludeMaxValue,
            strExpectedStringValue));

            txtGlobalDetails.Visible = true;
        }

        /// <summary>
        /// Reads m_bI7_Test and m_bIMX_Test, so callers must set those public fields before this
        /// runs for the buttons to match the target.
        /// </summary>
        public override void InitializeTest()
        {
            base.InitializeTest();

            // The designer anchors these buttons to the bottom; Top|Left keeps the position
            // computed here from panel1 fixed when the form resizes.
            btnInternal_DVI.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            btnInternal_DVI.Left = panel1.Left;
            btnInternal_DVI.Top =  panel1.Bottom + 30;

            btnPC_Power_ON.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            btnPC_Power_ON.Left = panel1.Left;
            btnPC_Power_ON.Top = btnInternal_DVI.Bottom + 10;

            // When both flags are set, an error box is shown but the method goes on: both buttons
            // become visible, and the IMX branch below overwrites the button text.
            if (m_bI7_Test && m_bIMX_Test)
            {
                System.Windows.Forms.MessageBox.Show("m_bI7_Test == true && m_bIMX_Test == true", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            if (m_bI7_Test || m_bIMX_Test) btnInternal_DVI.Visible = true;
            if (m_bI7_Test)
            {
                btnInternal_DVI.Text = "Internal PC";

                btnPC_Power_ON.Visible = true;
            }
            if (m_bIMX_Test) btnInternal_DVI.Text = "Display IMX";
        }

        /// <summary>
        /// Places the COM button under panel1 and labels it from the current port state, so a port
        /// closed earlier shows "Open COM".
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
        /// A port closed with the toggle is reopened here, so the next test starts with COM open;
        /// failures are shown in a box and not rethrown.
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
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the ping check and rethrows any exception from it unchanged.
        /// </summary>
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
        /// Sends up to 1000 echo requests, counts those whose reply carries exactly the bytes sent,
        /// and stores that count as parameter 0. The ping object is disposed in finally on every
        /// exit, including the early return when m_bThreadRun is cleared, in which case no value is
        /// stored.
        /// </summary>
        private void Check_Ethernet()
        {
            System.Net.NetworkInformation.Ping ping = null;
            try
            {
                int i = 0;      //Parameters' index.
                UpdateTesting(i);

                ping = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingOptions pingOptions = new System.Net.NetworkInformation.PingOptions();
                pingOptions.DontFragment = false; //do not split packet

                byte[] sendBuffer = new byte[m_nNumberOfMessages];

                //Generate buffer data
                System.Random random = new System.Random();
                random.NextBytes(sendBuffer);

                // Each Send waits up to 1.5 seconds for a reply before returning a non-success
                // status.
                int nTimeOut_Msec = 1500;

                int nPassCounter = 0;
                int nFailCounter = 0;

	            // Each iteration adds at most one failure; the loop ends after 1000 sends or at
	            // the 10th failure, whichever comes first.
	            for (int n = 0; n < m_nNumberOfMessages; n++)
                {
                    //Exit the thread, to stop testing.
                    if (!m_bThreadRun) return;

                    bool bLineTestPass = false;

                    // The same Ping instance, options and buffer are reused for every request;
                    // only the buffer contents change between iterations.
                    System.Net.NetworkInformation.PingReply pingReply = ping.Send(m_strIP_Address, nTimeOut_Msec, sendBuffer, pingOptions);

                    AddToGlobalDetails(string.Format("Replay status: {0}", pingReply.Status));

                    // A success status alone does not pass the line: the reply must also match the
                    // sent payload in length and in every byte.
                    if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        bLineTestPass = true;

                        //Test received packet size.
                        if (pingReply.Buffer.Length != sendBuffer.Length)
                        {
                            AddToGlobalDetails(string.Format("Received buffer size {0} is different then the sent buffer size {1}", pingReply.Buffer.Length, sendBuffer.Length));
                            bLineTestPass = false;
                            nFailCounter++;
                        }

                        //Test data integrity.
                        else
                        {
                            // Stops at the first differing byte, so each bad reply counts as only
                            // one failure.
                            for (int j = 0; j < sendBuffer.Length; j++)
                            {
                                if (sendBuffer[j] != pingReply.Buffer[j])
                                {
                                    bLineTestPass = false;
                                    nFailCounter++;
                                    AddToGlobalDetails(string.Format("Received buffer data is different then the sent buffer data"));
                                    break;
                                }
                            }
                        }
                    }

                    //Time out.
                    else
                    {
                        // Any non-success status, not only a timeout, counts as a failure.
                        bLineTestPass = false;
                        nFailCounter++;
                    }
                    
                    //End test if too many errors.
                    if (nFailCounter >= 10)
                    {
                        // Passes so far are the requests sent minus the failures, e.g. the 10th
                        // failure on request 40 leaves a reported count of 30.
                        AddToGlobalDetails(Environment.NewLine + "More than 10 fails - Stopping test!!!");
                        break;
                    }

                    if (bLineTestPass) nPassCounter++;

                    // New random payload for the next request, so each comparison is made against
                    // the data of the request just sent.
                    random.NextBytes(sendBuffer);

                }

                // The stored count equals the configured min and max of 1000 only when every
                // request passed.
                UpdateValues(i, nPassCounter);

                i++;

                UpdateTestStatus();
            }

            catch
            {
                throw;
            }
            finally
            {
                if (ping != null) ping.Dispose();
            }
        }

        /// <summary>
        /// Toggles the port from its current state and labels the button with the action the next
        /// click will take; errors are shown in a box.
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
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends display commands for whichever target flag is set: four messages for I7, two for
        /// IMX, and none when neither flag is set.
        /// </summary>
        private void btnInternal_DVI_Click(object sender, EventArgs e)
        {
            // The forced-connection flag is saved here and restored in finally, so the handler
            // leaves it unchanged even after the early return or an error.
            bool bCurState = m_bForceSerialConnection;

            try
            {
                m_bForceSerialConnection = true;

                if (Is_Com_Close())
                {
                    System.Windows.Forms.MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                SerialCommunication.ComError eComError;


                if (m_bI7_Test)
                {
                    //Shut down the visualizer which is used for displaying the PC image.
                    SendBcomMessage(COM_SHOW_DSP_C__I7, true, out eComError);
                    // Each send is checked at once; the first error throws to the catch below, so
                    // the later messages in the sequence are not sent.
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());

                    SendBcomMessage(COM_DSP_C_BAR_CLR_SCR, true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());

                    // The two entries of COM_SET_USB_TO_I7 are sent in index order, 0 then 1.
                    SendBcomMessage(COM_SET_USB_TO_I7[0], true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());

                    SendBcomMessage(COM_SET_USB_TO_I7[1], true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());
                }

                else if (m_bIMX_Test)
                {
                    //Shut down the visualizer which is used for displaying the PC image.
                    SendBcomMessage(COM_SHOW_DSP_D__IMX, true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());

                    SendBcomMessage(COM_DSP_D_BAR_CLR_SCR, true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());
                }

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                m_bForceSerialConnection = bCurState;
            }
        }

        /// <summary>
        /// Sends three I7 power messages in fixed order: COM_I7_POWER_OK, then push, then release,
        /// stopping at the first error. It acts only when m_bI7_Test is set, the same case in which
        /// InitializeTest makes this button visible, and restores the forced-connection flag in
        /// finally.
        /// </summary>
        private void btnPC_Power_On_Click(object sender, EventArgs e)
        {
            bool bCurState = m_bForceSerialConnection;

            try
            {
                m_bForceSerialConnection = true;

                if (Is_Com_Close())
                {
                    System.Windows.Forms.MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                if (m_bI7_Test)
                {
                    SerialCommunication.ComError eComError;

                    SendBcomMessage(COM_I7_POWER_OK, true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());

                    SendBcomMessage(COM_I7_PUSH_POWER_BOTTOM, true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());

                    SendBcomMessage(COM_I7_RELEASE_POWER_BOTTOM, true, out eComError);
                    if (eComError != SerialCommunication.ComError.NoError) throw new Exception("Communication error: " + eComError.ToString());
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                m_bForceSerialConnection = bCurState;
            }
        }
    }
}
