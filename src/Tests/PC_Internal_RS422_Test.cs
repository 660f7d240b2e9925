/*
 * Operator-guided loopback test of four RS422 ports on the unit's internal PC. For each port
 * Check422 prompts the operator to set the knobs, sends the RS422 test command with the port
 * number, and reads the reply. A ports error aborts the run, a pass records the PC COM port name
 * from the reply, and any other reply fails that port. Afterwards, two passing ports that report
 * the same COM name fail the test. A separate button switches the unit's display to the internal
 * PC.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class PC_Internal_RS422_Test : ParameterizedListTestForm
    {
        public const byte RS422_TEST_FAIL = 0x01;
        public const byte RS422_TEST_PASS = 0x03;
        public const byte RS422_TEST_PORTS_ERROR = 0x04;

        /// <summary>
        /// Passed as the reply timeout of each per-port test command.
        /// </summary>
        int m_nTimeout = 20000;  //[Miliseconds]
        /// <summary>
        /// One entry per parameter, holding the COM port name reported by each passing port; ports
        /// that did not pass keep an empty string.
        /// </summary>
        string[] m_arPorts = null;
        private Button btnInternal_DVI;
        private System.ComponentModel.IContainer components = null;

        #region C'tor...
        public PC_Internal_RS422_Test()
        {
            InitializeComponent();

            SetTestName("RS422/RS485 Test");

            m_strTestText = "";

            m_arParameters.Add(new ParameterStruct("RS422-1"));
            m_arParameters.Add(new ParameterStruct("RS422-2"));
            m_arParameters.Add(new ParameterStruct("RS422-3"));
            m_arParameters.Add(new ParameterStruct("RS422-4"));
            m_arPorts = new string[m_arParameters.Count];

            m_strTestText = "  -  Press \"Internal DVI\" button in the ATP to display the Internal PC in the UUT screen (if it is not allready displayed)." + Environment.NewLine +
                            Environment.NewLine +
                            "  -  Run the SLAVE_ATP application in the UUT and press the \"Connect\" button." +
                            Environment.NewLine + "1.  Make sure that all of the RS422 short circuit knobs at the T.E. are at down position i.e. NO short circuit!" +
                            Environment.NewLine + "2.  Press on the \"Start Test\" button in the ATP software." +
                            Environment.NewLine + "3.  Switch the \"RS422-1\" short circuit knob up at the T.E. and press \"OK\" in the ATP software to continue.";
            m_strTestText +=  Environment.NewLine + "4.  Verify that the received result is \"PASS\"." +
                                Environment.NewLine + "5.  Switch the \"RS422-1\" short circuit knob at the T.E. down and press \"OK\" in the ATP software to continue."+
                                Environment.NewLine + "6.  Repeat the test for ports RS422-CH2, RS422-CH3, RS422-CH4." +
                                 Environment.NewLine + Environment.NewLine + "-  If and only if all above mentioned conditions are fully met, then the test result is \"PASS\"." +
                             Environment.NewLine + "            Otherwise, the test result should be \"FAIL\"." +
                             Environment.NewLine + "-  Proceed to the next test.";

            txtGlobalDetails.Visible = true;
        }

        #endregion C'tor...

        protected override void Thread_Function()
        {
            try
            {
                Check422();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Forces a serial connection only for this click and restores the previous flag in
        /// finally. If COM is closed it refuses with an error box. Otherwise it turns the OSD bar
        /// off, waits 25 ms, then selects the internal PC as the DVI input.
        /// </summary>
        private void btnInternal_DVI_Click(object sender, System.EventArgs e)
        {
            bool bForceSerialConnection = m_bForceSerialConnection;
            try
            {
                m_bForceSerialConnection = true;
                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                SerialCommunication.ComError eError;
                SendBcomMessage(COM_OSD_BAR_OFF, false, out eError);
                Thread.Sleep(25);
                SendBcomMessage(COM_DVI_IN_PC, false, out eError);
            }
            finally
            {
                m_bForceSerialConnection = bForceSerialConnection;
            }

        }
        private void Check422()
        {
            try
            {
                SerialCommunication.ComError eError;
                byte[] comReply ;
                int i;
                // Cleared on every run, so names left from an earlier run cannot trigger the
                // duplicate check.
                for (i = 0; i < m_arPorts.Length; i++)
                    m_arPorts[i] = "";

                // Works on a copy, so writing the port number leaves the shared COM_RS422_TEST
                // array unchanged.
                byte[] arCommand = (byte[])COM_RS422_TEST.Clone();
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    if (!m_bThreadRun) return;
                    ParameterStruct param = m_arParameters[i];
                    UpdateTesting(i);
                    // The first port only needs its knob raised; each later port also has the
                    // previous knob lowered, so one loopback is active at a time.
                    if (i == 0)
                        ShowMessageBox("On the T.E., switch the \"" + param.paramName + "\" knob to \"UP\" position (LOOPBACK WITH LOAD)." +
                                       Environment.NewLine + "Press OK to continue.",
                                      param.paramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                        ShowMessageBox("On the T.E., switch the \"" + m_arParameters[i - 1].paramName + "\" knob to \"DOWN\" position (NO LOOPBACK)." + Environment.NewLine +
                                        "On the T.E., switch the \"" + param.paramName + "\" knob to \"UP\" position (LOOPBACK WITH LOAD)." +
                                        Environment.NewLine + "Press OK to continue.",
                                        param.paramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);



                    // Byte 2 carries the 1-based port number, 1 to 4 for the four parameters.
                    arCommand[2] = (byte)(i + 1);
                    comReply = SendBcomMessage(arCommand, true, m_nTimeout, out eError);
                    if (!m_bThreadRun) return;
                    if (eError != SerialCommunication.ComError.NoError)
                        throw new Exception("Communication error: " + eError.ToString());
                    comReply = BcomProtocol.Bcom.GetMessage_Byte(comReply);
                    if (comReply.Length < 1)
                        throw new Exception("Communication error: Message corrupted");
                    if (comReply[0] == PC_Internal_RS422_Test.RS422_TEST_PORTS_ERROR)
                    {
                        ShowErrorMessageBox("The unit didn't detect 4 Exar's uarts!");
                        SetFail(true);
                        return;
                    }
                    else if (comReply[0] == PC_Internal_RS422_Test.RS422_TEST_PASS)
                    {
                        // Byte 1 is the name length and the name starts at byte 2. Example: a
                        // reply of PASS, 4, then the ASCII bytes of "COM5" stores "COM5".
                        m_arPorts[i] = System.Text.Encoding.ASCII.GetString(comReply, 2, comReply[1]);
                        AddToGlobalDetails(m_arParameters[i].paramName + " found at " + m_arPorts[i] + Environment.NewLine);
                        param.paramStatus= TestStatus.Pass;
                        UpdateValues(i);
                        continue;
                    }

                    // Any reply other than PASS or PORTS_ERROR, including RS422_TEST_FAIL, fails
                    // this port and moves on to the next.
                    AddToGlobalDetails(m_arParameters[i].paramName + " Failed" + Environment.NewLine);
                    param.paramStatus = TestStatus.Fail;
                    UpdateValues(i);
                }
                // Runs after the overall status is set, so a duplicate COM name forces a fail on
                // top of it. Each pair is compared twice, but the first match returns. Example:
                // RS422-1 and RS422-3 both at "COM5" reports those two names.
                UpdateTestStatus();
                for (i = 0; i < m_arPorts.Length; i++)
                {
                    if (m_arPorts[i] == "") continue;
                    for (int j = 0; j < m_arPorts.Length; j++)
                    {
                        if (i == j) continue;
                        if (m_arPorts[i] == m_arPorts[j])
                        {
                            ShowErrorMessageBox(m_arParameters[i].paramName + " and " + m_arParameters[j].paramName + " Detected on the same PC COM port - " + m_arPorts[i]);
                            SetFail(true);
                            return;
                        }
                    }
                }
            }
            catch
            {
                throw;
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

        private void InitializeComponent()
        {
            this.btnInternal_DVI = new System.Windows.Forms.Button();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInternal_DVI
            // 
            this.btnInternal_DVI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInternal_DVI.Location = new System.Drawing.Point(176, 592);
            this.btnInternal_DVI.Name = "btnInternal_DVI";
            this.btnInternal_DVI.Size = new System.Drawing.Size(108, 27);
            this.btnInternal_DVI.TabIndex = 35;
            this.btnInternal_DVI.Text = "Internal DVI";
            this.btnInternal_DVI.UseVisualStyleBackColor = true;
            this.btnInternal_DVI.Click += new System.EventHandler(this.btnInternal_DVI_Click);
            // 
            // PC_Internal_RS422_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnInternal_DVI);
            this.Name = "PC_Internal_RS422_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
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
