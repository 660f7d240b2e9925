/*
 * A pass/fail test form that watches the status tables of four DSPs over a timed run. The
 * constructor adds a DSP table view, a countdown timer, a Reset and a Stop button, and one string
 * parameter per DSP. Thread_Function disables the controls through Invoke and runs the test. The
 * test sends the preparation commands in order, starts the timer, then polls the DSP tables about
 * once a second, showing each reply in the table view and marking each DSP parameter pass or fail.
 * Stop clears m_bThreadRun, which the poll loop checks; a run that ends before the timer elapses
 * is failed, otherwise the base class scores the parameters.
 */
using DSP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bcom = BcomProtocol.Bcom;

namespace ATP.Tests
{
    /// <summary>
    /// Uses the base form's command buttons (m_arbtnCommands, indexed the same way as
    /// m_arCommands), the parameter list, serial messaging and the run flag m_bThreadRun.
    /// </summary>
    public class DSPs_Test : PassFailListTestForm_EX1
    {
        /// <summary>
        /// Its running state keeps the poll loop going, and its IsTerminatedAfterTimeElapsed flag
        /// decides between a scored result and a forced failure.
        /// </summary>
        Customized_Controls.UI_Timer uI_Timer1;
        /// <summary>
        /// Matches the signature of dsp_Tables_Control1.Update_Dsp_Status, so that method can be
        /// handed to Control.Invoke with the response as its only argument.
        /// </summary>
        private delegate void InvokeDelegateUpdate_Dsp_Data(DSP.DSP_Tables_Response dspTablesResponse);
        Customized_Controls.Dsp_Tables_Control dsp_Tables_Control1;
        /// <summary>
        /// Assigned in the constructor from the command count just before Stop is added, so it
        /// equals Stop's position; with only Reset added before it, that is 1.
        /// </summary>
        readonly int STOP_BUTTON_INDEX = 0;
        /// <summary>
        /// Stays 0, which is Reset's position only while Reset is the first command in
        /// m_arCommands.
        /// </summary>
        readonly int RESET_BUTTON_INDEX = 0;
        /// <summary>
        /// Passed to the UI_Timer constructor as its starting count.
        /// </summary>
        readonly int DEFAULT_COUNT = 120;
        /// <summary>
        /// Sent one at a time, waiting for a reply to each; any communication error aborts the run
        /// before the timer starts. The last entry differs from COM_GET_DSP_TABLES only in its
        /// final byte (0 instead of 1), and a 2000 ms pause comes before it.
        /// </summary>
        byte[][] COM_PREPARE_DSPS_D_E_B_A = new byte[][]
            {
                GeneralTestForm.COM_ATP_ON,
                new byte[] { 17, 16, 29, 1 },                       // 2B 11 10 1D 01
                GeneralTestForm.COM_ATP_ON,
                new byte[] { 17, 55, 0, 53, 0, 4 },                 // 2B 11 37 00 35 00 04
                GeneralTestForm.COM_ATP_ON,
                new byte[] { 17, 41, 4 },                           // 2B 11 29 04
                new byte[] { 62, 1, 17, 55, 1, 0, 53, 0, 0 },       // 3E 01 11 37 01 00 35 00 00
                new byte[] { 17, 29, 1, 4 },                        // 2B 11 1D 01 04
                new byte[] { 17, 128, 151, 2, 1 },                  // 2B 11 80 97 02 01
                new byte[] { 17, 128, 151, 3, 1 },                  // 2B 11 80 97 03 01
                GeneralTestForm.COM_ATP_ON,
                new byte[] { 17, 41, 2 },                           // 2B 11 29 02
                new byte[] { 62, 1, 48, 47 },                       // 3E 01 30 2F
                new byte[] { 62, 1, 17, 55, 0, 0, 53, 0, 0 },       // 3E 01 11 37 00 00 35 00 00
                new byte[] { 17, 29, 0, 4 },                        // 2B 11 1D 00 04
                new byte[] { 17, 128, 151, 0, 1 },                  // 2B 11 80 97 00 01
                new byte[] { 17, 128, 151, 1, 1 },                  // 2B 11 80 97 01 01
                new byte[] { 17, 133, 0 }                           // 2B 11 85 00
            };  // take DSPS outside experimenting DSP status
        /// <summary>
        /// The poll request; the message bytes in its reply must be at least 12 long.
        /// </summary>
        byte[] COM_GET_DSP_TABLES = new byte[] { 0x11, 0x85, 1 };
        /// <summary>
        /// Maps each DSP to the position of its parameter in m_arParameters; the constructor fills
        /// it by recording Count just before each Add.
        /// </summary>
        Dictionary<Dsp_Name, int> m_dspToParameterIndexDict = new Dictionary<Dsp_Name, int>();

        public DSPs_Test(bool AutomaticTest, bool showBtnStart, bool bDetectionLedUsed) : base(AutomaticTest, showBtnStart, bDetectionLedUsed)
        {   // adds uitimer and table status
            // The order matters for z-order: the timer's SetChildIndex pass runs second and moves
            // every base control, and then the timer, in front of the table control.
            Initialize_DSP_Tables_Component();
            Initialize_UI_Timer_Component();
            btnStartTest.Text = "Start";

            // A single command that is sent without waiting, so the button label stays "Reset"
            // after each click.
            ToggleCommand resetCommand = new ToggleCommand(1, false);
            resetCommand.AddCommand("Reset", ATP.GeneralTestForm.COM_RESET);
            AddToggleCommand(resetCommand);
            // Read before Stop is added, so it is the index Stop is about to take.
            STOP_BUTTON_INDEX  = m_arCommands.Count();
            ToggleCommand stopCommand = new ToggleCommand(1, false);
            // Stop has a null command; btnCommand_Click catches its index before anything is sent.
            stopCommand.AddCommand("Stop", null);
            AddToggleCommand(stopCommand);

            // The index is recorded before the Add, so it equals the new parameter's position;
            // starting from an empty list, A gets 0, B 1, D 2 and E 3.
            m_dspToParameterIndexDict.Add(Dsp_Name.Dsp_A, m_arParameters.Count);
            // A string parameter with no comparison; CheckDspStatus sets its status directly from
            // the DSP fields.
            ParameterStruct pDSPA = new ParameterStruct("DSP A", "", 0.0M, 0.0M, ParameterComparison.None, "", false);
            pDSPA.ParamIsStringParam = true;
            m_arParameters.Add(pDSPA);
            m_dspToParameterIndexDict.Add(Dsp_Name.Dsp_B, m_arParameters.Count);
            ParameterStruct pDSPB = new ParameterStruct("DSP B", "", 0.0M, 0.0M, ParameterComparison.None, "", false);
            pDSPB.ParamIsStringParam = true;
            m_arParameters.Add(pDSPB);
            m_dspToParameterIndexDict.Add(Dsp_Name.Dsp_D, m_arParameters.Count);
            ParameterStruct pDSPD = new ParameterStruct("DSP D", "", 0.0M, 0.0M, ParameterComparison.None, "", false);
            pDSPD.ParamIsStringParam = true;
            m_arParameters.Add(pDSPD);
            m_dspToParameterIndexDict.Add(Dsp_Name.Dsp_E, m_arParameters.Count);
            ParameterStruct pDSPE = new ParameterStruct("DSP E", "", 0.0M, 0.0M, ParameterComparison.None, "", false);
            pDSPE.ParamIsStringParam = true;
            m_arParameters.Add(pDSPE);
        }

        /// <summary>
        /// Restores the idle state: Start and Reset on, Stop off, results group on. When called off
        /// the UI thread it re-invokes itself there, so the test thread can call it directly.
        /// </summary>
        private void Initialize_Buttons()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(Initialize_Buttons));
                return;
            }
            btnStartTest.Enabled = true;
            m_arbtnCommands[STOP_BUTTON_INDEX].Enabled = false;
            m_arbtnCommands[RESET_BUTTON_INDEX].Enabled = true;
            groupBoxTestResult.Enabled = true;
        }

        /// <summary>
        /// Layout is suspended around the batch. Each SetChildIndex(x, 0) moves x to the front of
        /// the z-order, so the final call leaves the table control frontmost for now. Its height
        /// comes from the base PARAMS_X_2, and InitializeTest moves it later.
        /// </summary>
        private void Initialize_DSP_Tables_Component()
        {
            dsp_Tables_Control1 = new Customized_Controls.Dsp_Tables_Control();
            groupBoxTestResult.SuspendLayout();
            panelTestText.SuspendLayout();
            SuspendLayout();
            dsp_Tables_Control1.Location = new System.Drawing.Point(-47, 134);
            dsp_Tables_Control1.Name = "dsp_Tables_Control1";
            dsp_Tables_Control1.Size = new System.Drawing.Size(1100, PARAMS_X_2);
            dsp_Tables_Control1.TabIndex = 88;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            Controls.Add(this.dsp_Tables_Control1);
            Name = "DSP_Test";
            Controls.SetChildIndex(panelTestText, 0);
            Controls.SetChildIndex(lblTestNote, 0);
            Controls.SetChildIndex(txtGlobalDetails, 0);
            Controls.SetChildIndex(lblGlobalDetails, 0);
            Controls.SetChildIndex(btnStartTest, 0);
            Controls.SetChildIndex(groupBoxTestResult, 0);
            Controls.SetChildIndex(txtParameter2Name, 0);
            Controls.SetChildIndex(txtParameter1Name, 0);
            Controls.SetChildIndex(lblParameter1Name, 0);
            Controls.SetChildIndex(lblParameter2Name, 0);
            Controls.SetChildIndex(lblParameter1Units, 0);
            Controls.SetChildIndex(lblParameter2Units, 0);
            Controls.SetChildIndex(txtParameter4Name, 0);
            Controls.SetChildIndex(txtParameter3Name, 0);
            Controls.SetChildIndex(lblParameter3Name, 0);
            Controls.SetChildIndex(lblParameter4Name, 0);
            Controls.SetChildIndex(lblParameter3Units, 0);
            Controls.SetChildIndex(lblParameter4Units, 0);
            Controls.SetChildIndex(txtParameter5Name, 0);
            Controls.SetChildIndex(lblParameter5Name, 0);
            Controls.SetChildIndex(lblParameter5Units, 0);
            Controls.SetChildIndex(btnCommand1, 0);
            Controls.SetChildIndex(btnCommand2, 0);
            Controls.SetChildIndex(btnCommand3, 0);
            Controls.SetChildIndex(btnCommand4, 0);
            Controls.SetChildIndex(btnCommand5, 0);
            Controls.SetChildIndex(passFail1, 0);
            Controls.SetChildIndex(passFail3, 0);
            Controls.SetChildIndex(passFail2, 0);
            Controls.SetChildIndex(passFail5, 0);
            Controls.SetChildIndex(passFail4, 0);
            Controls.SetChildIndex(txtParameter7Name, 0);
            Controls.SetChildIndex(txtParameter6Name, 0);
            Controls.SetChildIndex(lblParameter6Name, 0);
            Controls.SetChildIndex(lblParameter7Name, 0);
            Controls.SetChildIndex(lblParameter6Units, 0);
            Controls.SetChildIndex(lblParameter7Units, 0);
            Controls.SetChildIndex(txtParameter9Name, 0);
            Controls.SetChildIndex(txtParameter8Name, 0);
            Controls.SetChildIndex(lblParameter8Name, 0);
            Controls.SetChildIndex(lblParameter9Name, 0);
            Controls.SetChildIndex(lblParameter8Units, 0);
            Controls.SetChildIndex(lblParameter9Units, 0);
            Controls.SetChildIndex(txtParameter10Name, 0);
            Controls.SetChildIndex(lblParameter10Name, 0);
            Controls.SetChildIndex(lblParameter10Units, 0);
            Controls.SetChildIndex(btnCommand6, 0);
            Controls.SetChildIndex(passFail6, 0);
            Controls.SetChildIndex(txtParameter11Name, 0);
            Controls.SetChildIndex(lblParameter11Name, 0);
            Controls.SetChildIndex(lblParameter11Units, 0);
            Controls.SetChildIndex(txtParameter12Name, 0);
            Controls.SetChildIndex(lblParameter12Name, 0);
            Controls.SetChildIndex(lblParameter12Units, 0);
            Controls.SetChildIndex(passFail7, 0);
            Controls.SetChildIndex(passFail9, 0);
            Controls.SetChildIndex(passFail8, 0);
            Controls.SetChildIndex(passFail11, 0);
            Controls.SetChildIndex(passFail10, 0);
            Controls.SetChildIndex(passFail12, 0);
            Controls.SetChildIndex(this.dsp_Tables_Control1, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Follows the same pattern as the table control, with a count of DEFAULT_COUNT. This pass
        /// does not touch the table control, so it ends up behind all the base controls and the
        /// timer ends up frontmost.
        /// </summary>
        private void Initialize_UI_Timer_Component()
        {
            uI_Timer1 = new Customized_Controls.UI_Timer(DEFAULT_COUNT, true);
            groupBoxTestResult.SuspendLayout();
            panelTestText.SuspendLayout();
            SuspendLayout();
            uI_Timer1.Location = new System.Drawing.Point(715, -16);
            uI_Timer1.Name = "uI_Timer1";
            uI_Timer1.Size = new System.Drawing.Size(420, 230);
            uI_Timer1.TabIndex = 88;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            Controls.Add(uI_Timer1);
            Name = "DSP_Test";
            Controls.SetChildIndex(panelTestText, 0);
            Controls.SetChildIndex(lblTestNote, 0);
            Controls.SetChildIndex(txtGlobalDetails, 0);
            Controls.SetChildIndex(lblGlobalDetails, 0);
            Controls.SetChildIndex(btnStartTest, 0);
            Controls.SetChildIndex(groupBoxTestResult, 0);
            Controls.SetChildIndex(txtParameter2Name, 0);
            Controls.SetChildIndex(txtParameter1Name, 0);
            Controls.SetChildIndex(lblParameter1Name, 0);
            Controls.SetChildIndex(lblParameter2Name, 0);
            Controls.SetChildIndex(lblParameter1Units, 0);
            Controls.SetChildIndex(lblParameter2Units, 0);
            Controls.SetChildIndex(txtParameter4Name, 0);
            Controls.SetChildIndex(txtParameter3Name, 0);
            Controls.SetChildIndex(lblParameter3Name, 0);
            Controls.SetChildIndex(lblParameter4Name, 0);
            Controls.SetChildIndex(lblParameter3Units, 0);
            Controls.SetChildIndex(lblParameter4Units, 0);
            Controls.SetChildIndex(txtParameter5Name, 0);
            Controls.SetChildIndex(lblParameter5Name, 0);
            Controls.SetChildIndex(lblParameter5Units, 0);
            Controls.SetChildIndex(btnCommand1, 0);
            Controls.SetChildIndex(btnCommand2, 0);
            Controls.SetChildIndex(btnCommand3, 0);
            Controls.SetChildIndex(btnCommand4, 0);
            Controls.SetChildIndex(btnCommand5, 0);
            Controls.SetChildIndex(passFail1, 0);
            Controls.SetChildIndex(passFail3, 0);
            Controls.SetChildIndex(passFail2, 0);
            Controls.SetChildIndex(passFail5, 0);
            Controls.SetChildIndex(passFail4, 0);
            Controls.SetChildIndex(txtParameter7Name, 0);
            Controls.SetChildIndex(txtParameter6Name, 0);
            Controls.SetChildIndex(lblParameter6Name, 0);
            Controls.SetChildIndex(lblParameter7Name, 0);
            Controls.SetChildIndex(lblParameter6Units, 0);
            Controls.SetChildIndex(lblParameter7Units, 0);
            Controls.SetChildIndex(txtParameter9Name, 0);
            Controls.SetChildIndex(txtParameter8Name, 0);
            Controls.SetChildIndex(lblParameter8Name, 0);
            Controls.SetChildIndex(lblParameter9Name, 0);
            Controls.SetChildIndex(lblParameter8Units, 0);
            Controls.SetChildIndex(lblParameter9Units, 0);
            Controls.SetChildIndex(txtParameter10Name, 0);
            Controls.SetChildIndex(lblParameter10Name, 0);
            Controls.SetChildIndex(lblParameter10Units, 0);
            Controls.SetChildIndex(btnCommand6, 0);
            Controls.SetChildIndex(passFail6, 0);
            Controls.SetChildIndex(txtParameter11Name, 0);
            Controls.SetChildIndex(lblParameter11Name, 0);
            Controls.SetChildIndex(lblParameter11Units, 0);
            Controls.SetChildIndex(txtParameter12Name, 0);
            Controls.SetChildIndex(lblParameter12Name, 0);
            Controls.SetChildIndex(lblParameter12Units, 0);
            Controls.SetChildIndex(passFail7, 0);
            Controls.SetChildIndex(passFail9, 0);
            Controls.SetChildIndex(passFail8, 0);
            Controls.SetChildIndex(passFail11, 0);
            Controls.SetChildIndex(passFail10, 0);
            Controls.SetChildIndex(passFail12, 0);
            Controls.SetChildIndex(this.uI_Timer1, 0);
            groupBoxTestResult.ResumeLayout(false);
            groupBoxTestResult.PerformLayout();
            panelTestText.ResumeLayout(false);
            panelTestText.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The DSP passes unless some field equals FieldValue.INVALID; the scan stops at the first
        /// one, and an empty array passes. For example, {valid, INVALID, valid} fails at the second
        /// field. The status is written first, and then UpdateValues is called for that index.
        /// </summary>
        private void CheckDspStatus(int index, FieldValue[] fieldValues)
        {
            ParameterStruct p = m_arParameters[index];
            bool statusPassed = true;
            foreach(FieldValue value in fieldValues)
            {
                if(value == FieldValue.INVALID)
                {
                    statusPassed = false;
                    break;
                }
            }
            p.paramStatus = statusPassed ? TestStatus.Pass : TestStatus.Fail;
            UpdateValues(index, true);
        }

        /// <summary>
        /// Walks the DSPs listed in the table control's m_dspData, not the dictionary. Each name
        /// must be A, B, D or E; any other name makes the dictionary indexer throw
        /// KeyNotFoundException, which ends the run through Get_DSP_Status.
        /// </summary>
        private void UpdateDSPsParameters(DSP.DSP_Tables_Response dspTablesResponse)
        {
            for (int i = 0; i < dsp_Tables_Control1.m_dspData.Length; i++)
            {
                Dsp_Name dspName = dsp_Tables_Control1.m_dspData[i].dspName;
                CheckDspStatus(m_dspToParameterIndexDict[dspName], dspTablesResponse.GetFields(dspName));
            }
        }

        /// <summary>
        /// Performs one poll. It sends the request and waits, checks the error code, extracts the
        /// message bytes, checks the length, parses, displays and grades. Any failure is thrown to
        /// the poll loop and ends the run.
        /// </summary>
        private void Get_DSP_Status()
        {
            try
            {
                string csMessageError = "Error at  Get_DSP_Status()";
                byte[] byReceivedDataBuffer;
                SerialCommunication.ComError com_error;
                byReceivedDataBuffer = SendBcomMessage(COM_GET_DSP_TABLES, true, out com_error);
                if (com_error != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + com_error.ToString());

                byReceivedDataBuffer = Bcom.GetMessage_Byte(byReceivedDataBuffer);
                // Replies shorter than 12 message bytes are rejected before FromBytesArray sees
                // them.
                if (byReceivedDataBuffer.Length < 12)
                    throw new Exception(csMessageError + "Communication error: Message reply too short");

                DSP.DSP_Tables_Response dspTablesResponse = new DSP.DSP_Tables_Response();

                dspTablesResponse.FromBytesArray(byReceivedDataBuffer);

                // Invoke blocks until the UI thread has updated the table control, so grading
                // below happens after the display.
                Invoke(new InvokeDelegateUpdate_Dsp_Data(dsp_Tables_Control1.Update_Dsp_Status), new object[] { dspTablesResponse });

                UpdateDSPsParameters(dspTablesResponse);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs synchronously inside StartDspTest, so it executes on whatever thread called
        /// Thread_Function.
        /// </summary>
        void Get_DSP_Tester_Thread_Proc()
        {
            try
            {
                SerialCommunication.ComError com_error;
                int preparation_length = COM_PREPARE_DSPS_D_E_B_A.Length;
                for(int countComArray = 0; countComArray < preparation_length; countComArray++)
                {
                    // The pause comes only before the final entry: with the 18 entries here, the
                    // 2000 ms sleep happens before index 17.
                    if (countComArray == preparation_length - 1)
                        Thread.Sleep(2000);
                    SendBcomMessage(COM_PREPARE_DSPS_D_E_B_A[countComArray], true, out com_error);
                    if(com_error != SerialCommunication.ComError.NoError)
                        throw new Exception("Communication error: " + com_error.ToString());
                }
                // The timer starts and Stop is enabled only after every preparation command has
                // succeeded; both steps go through Invoke because they touch controls.
                Invoke(new MethodInvoker(uI_Timer1.StartTimer));
                Invoke(new MethodInvoker(() => m_arbtnCommands[STOP_BUTTON_INDEX].Enabled = true));
                // Each pass checks the stop flag before polling, so a cleared flag stops the timer
                // and returns without another exchange. Each pass takes at least 1000 ms plus the
                // serial exchange.
                while (uI_Timer1.IsTimerRunning)
                {
                    if (!m_bThreadRun)
                    {
                        uI_Timer1.StopTimer();
                        return;
                    }                        
                    Get_DSP_Status();
                    Thread.Sleep(1000);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs after an elapsed timer, a stop or an exception alike. If the timer elapsed,
                // UpdateTestStatus is called; its override checks the same flag and so reaches the
                // base scoring. Every other ending calls SetFail(true).
                if (uI_Timer1.IsTerminatedAfterTimeElapsed)
                    UpdateTestStatus();
                else
                    SetFail(true);
            }
        }

        // A run stopped before the time elapsed fails, whatever the DSPs read until then
        protected override void UpdateTestStatus()
        {
            if (uI_Timer1.IsTerminatedAfterTimeElapsed)
                base.UpdateTestStatus();
            else
                SetFail(true);
        }

        /// <summary>
        /// Clears the previous details and locks the timer configuration for the run; only
        /// StopDspTest unlocks it. The whole run then executes here rather than on a new thread.
        /// </summary>
        void StartDspTest()
        {
            try
            {
                dsp_Tables_Control1.Clear_In_Details();
                uI_Timer1.AllowConfiguration = false;
                Get_DSP_Tester_Thread_Proc();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stops the timer, unlocks its configuration, and clears m_bThreadRun when a thread
        /// exists. The poll loop then ends at its next check, either on IsTimerRunning or on the
        /// flag. Errors are shown in a message box rather than thrown.
        /// </summary>
        void StopDspTest()
        {
            try
            {
                uI_Timer1.StopTimer();
                uI_Timer1.AllowConfiguration = true;
                if (m_Thread != null)
                    m_bThreadRun = false;
            }
            catch (Exception x)
            {
                ShowErrorMessageBox(x.Message);
                return;
            }
        }

        /// <summary>
        /// Dispatches on the index stored in the button's Tag, and refuses every button while the
        /// COM port is closed.
        /// </summary>
        protected override void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                int btnIndex = (int)(((Button)sender).Tag);

                // Stop is handled first, so its null command is never sent.
                if (btnIndex == STOP_BUTTON_INDEX)
                {
                    StopDspTest();
                    return;
                }

                SerialCommunication.ComError com_error;
                ToggleCommand cmd = m_arCommands[btnIndex];
                // A single-command toggle sends its current command without waiting, then advances
                // cyclically, and the label shows the command to be sent next. For Reset,
                // CurrentCommand goes 0 → 1, equals NumberOfCommands (1) and wraps to 0, so the
                // label stays "Reset". With two commands it goes 0 → 1, then 1 → 2 → 0.
                if (!cmd.MultiCommand)
                {
                    SendBcomMessage(cmd.Commands[cmd.CurrentCommand], false, out com_error);
                    cmd.CurrentCommand++;
                    if (cmd.CurrentCommand == cmd.NumberOfCommands)
                        cmd.CurrentCommand = 0;
                    this.m_arbtnCommands[btnIndex].Text = cmd.CommandsNames[cmd.CurrentCommand];
                    return;
                }

                // handling of toggle command with more than one command
                ((Button)sender).Enabled = false;
                // The button stays disabled while the batch is sent. Commands flagged to wait are
                // checked, and the first error shows a message and ends the batch. Unflagged
                // commands are spaced by CommandDelay, except after the last one.
                for(int index = 0; index < cmd.NumberOfCommands; index++)
                {
                    SendBcomMessage(cmd.Commands[index],cmd.WaitForAnswerOnThisCommand[index], out com_error);
                    if(cmd.WaitForAnswerOnThisCommand[index])
                    {
                        if (com_error != SerialCommunication.ComError.NoError)
                        {
                            MessageBox.Show(com_error.ToString(), "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
                            break;
                        }
                    }
                    else
                    {
                        if(index != cmd.NumberOfCommands-1)
                            Thread.Sleep(cmd.CommandDelay);
                    }
                }
                ((Button)sender).Enabled = true;
                ((Button)sender).Focus();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Hands off to the base StartTest; any exception it throws is shown and the test is marked
        /// failed.
        /// </summary>
        protected override void btnStartTest_Click(object sender, EventArgs e)
        {
            try
            {
                StartTest();
            }
            catch(Exception x)
            {
                MessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetFail();
            }
        }

        /// <summary>
        /// Runs after the base layout. The parameter list and panel go under the text panel, the
        /// table goes to the right of the panel, and the timer goes below the panel. Stop sits 10
        /// px under the timer, Start sits 300 px above Stop's bottom with Stop's size, and Reset is
        /// level with Stop. The BringToFront calls lift these controls over the z-order left by the
        /// two init methods, and Initialize_Buttons sets the enabled states last.
        /// </summary>
        public override void InitializeTest()
        {
            base.InitializeTest();
            panel1.Width -= 30;
            lblParametersList.Top = panelTestText.Bottom + 50;
            panel1.Top = lblParametersList.Bottom + 5;
            lblParametersList.Left = btnStartTest.Left;
            panel1.Left = lblParametersList.Left;
            lblParametersList.BringToFront();
            panel1.BringToFront();
            dsp_Tables_Control1.Left = panel1.Right - 68;
            dsp_Tables_Control1.Top = panelTestText.Bottom + 50;
            uI_Timer1.Top = panel1.Bottom + 20;
            uI_Timer1.Left = panel1.Left;
            m_arbtnCommands[STOP_BUTTON_INDEX].Top = uI_Timer1.Bottom + 10;
            btnStartTest.Top = m_arbtnCommands[STOP_BUTTON_INDEX].Bottom - 300;
            btnStartTest.BringToFront();
            m_arbtnCommands[STOP_BUTTON_INDEX].Left = btnStartTest.Left;
            btnStartTest.Width = m_arbtnCommands[STOP_BUTTON_INDEX].Width;
            btnStartTest.Height = m_arbtnCommands[STOP_BUTTON_INDEX].Height;
            m_arbtnCommands[RESET_BUTTON_INDEX].Top = m_arbtnCommands[STOP_BUTTON_INDEX].Top;
            Initialize_Buttons();
        }

        /// <summary>
        /// The controls are disabled through Invoke, then StartDspTest runs the whole test inside
        /// this method. On an exception, the tester's finally block has already set the verdict.
        /// This handler shows the message, resets the timer and run flag through StopDspTest, and
        /// rethrows. The finally block always restores the buttons.
        /// </summary>
        protected override void Thread_Function()
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btnStartTest.Enabled = false;
                    m_arbtnCommands[RESET_BUTTON_INDEX].Enabled = false;
                    groupBoxTestResult.Enabled = false;
                }));
                StartDspTest();
            }
            catch(Exception x)
            {
                ShowErrorMessageBox(x.Message);
                StopDspTest();

                throw;
            }
            finally
            {
                Initialize_Buttons();
            }
        }
    }
}
