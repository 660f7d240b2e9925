/*
 * Runs the 12 V power-output test: the operator follows Hebrew instructions, enters two measured
 * load currents checked against fixed limits, and triggers a short-circuit check that the program
 * judges itself. The "12V_LOAD_Low" button goes through the base class's command handling. The
 * "12V_SHORT" button is intercepted in btnCommand_Click and starts
 * Short_Circuit_Detect_Thread_Proc on a background thread. That thread switches the load to high,
 * reads the discrete inputs and writes the short result through Set_Parameter_Value, which
 * marshals onto the UI thread. ThreadEnd, posted back with BeginInvoke, clears the run flag and
 * re-enables the command buttons that were disabled during the run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using SerialCommunication;
using BcomProtocol;

namespace ATP.Tests
{
    // <summary>
    // Summary description for Power_Output_12V_Test.
    // </summary>
    public class Power_Output_12V_Test : ParameterizeTestForm_EX_2
    {
        /// <summary>
        /// Index of the "12V_SHORT" button in m_arCommands, compared with the clicked button's Tag;
        /// it stays -1 until the constructor sets it.
        /// </summary>
        public readonly int CMD_12V_SHORT_INDEX = -1;
        /// <summary>
        /// Index of the "short detected" entry among the pass/fail parameters, used both for its
        /// control and for its status.
        /// </summary>
        public readonly int PAR_12V_SHORT_INDEX = -1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Power_Output_12V_Test()
            : base(true, true)
        {

            InitializeComponent();

            SetTestName("Power Output 12V Test");

            SetTestText("1.  חבר מכשיר DVM למדידת מתח בצב\"ד במחברים 12V-RTN, 12VDC." + Environment.NewLine +
                        "2.  לחץ על לחצן \"12V_LOAD_High\" בתוכנת ה - ATP." + Environment.NewLine +
                        "3.  וודא קבלת מתח מדידה 12VDC(±0.7V)." + Environment.NewLine +
                        "4.  הזן את התוצאה המתקבלת בתוכנת ה - ATP." + Environment.NewLine +
                        "5.  חבר נגד עומס של 10 אוהם \\ 10W בצב\"ד במחברים 12V-RTN, 12VDC." + Environment.NewLine +
                        "6.  וודא צריכת זרם עולה ל - 2±0.3A." + Environment.NewLine +
                        "7.  הזן את התוצאה המתקבלת בתוכנת ה - ATP." + Environment.NewLine +
                        "8.  לחץ על לחצן \"12V_LOAD_Low\" בתוכנת ה - ATP." + Environment.NewLine +
                        "9.  וודא קבלת מתח מדידה משתנה ל - 0±0.1V." + Environment.NewLine +
                        "10.  הזן את התוצאה המתקבלת בתוכנת ה - ATP." + Environment.NewLine +
                        "11.  לחץ לחצן \"12V_SHORT\" בתוכנת ה - ATP וודא שהקצר זוהה." + Environment.NewLine +
                        "12.  נתק את העומס בצב\"ד מהמחברים 12V-RTN, 12VDC." + Environment.NewLine +
                        "13.  לחץ על כפתור \"בדוק תוצאות\" בתוכנת ה - ATP.");

            // Read before AddCommand appends, so it equals the index the new button receives.
            CMD_12V_SHORT_INDEX = m_arCommands.Count;
            AddCommand("12V_SHORT", COM_GET_DISCRETE_IN_RD_CS3);
            AddCommand("12V_LOAD_Low", COM_12V_LOAD_LOW_7_5_VOLT);

            // Inclusive limits derived from nominal ± tolerance: 2.1 - 0.3 = 1.8 and 2.1 + 0.3 =
            // 2.4, so a reading of exactly 2.4 A passes and 2.41 A fails.
            AddParameter("זרם  ב-HIGH", "A", 1.8M, 2.4M, ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue, "2.1A ± 0.3A", true);
            // Same rule: 1.55 ± 0.3 gives the inclusive range 1.25 to 1.85 A.
            AddParameter("זרם  ב-LOW", "A", 1.25M, 1.85M, ParameterComparison.UseMinValue | ParameterComparison.UseMaxValue | ParameterComparison.IncludeMinValue | ParameterComparison.IncludeMaxValue, "1.55A ± 0.3A", true);

            // Taken before the add, as with the command index above.
            PAR_12V_SHORT_INDEX = m_arPassFailParameters.Count;
            AddPassFailParameter("קצר זוהה");
        }

        public override void InitializeTest()
        {
            base.InitializeTest();

            // The short result's controls are disabled; its status is set by the detection thread
            // through Set_Parameter_Value. It is also moved to the row of the first pass/fail
            // control.
            m_arPassFailParameterControls[PAR_12V_SHORT_INDEX].Enable_Controls(false);
            m_arPassFailParameterControls[PAR_12V_SHORT_INDEX].Top = m_arPassFailParameterControls[0].Top;
        }

        public override void TestLoad()
        {
            base.TestLoad();
            
            // On load, enables all command buttons and gives focus to the first.
            Enable_Com_Controls(true, 0);
        }

        protected override void btnCommand_Click(object sender, EventArgs e)
        {
            int ind = (int)((Button)sender).Tag;              // Get index of the send button.

            // Only the short button is handled here; every other button, including "12V_LOAD_Low",
            // falls through to the base handler.
            if (ind == CMD_12V_SHORT_INDEX)
            {
                try
                {
                    // Refuses to start when the link is not open, so the thread never starts
                    // without a connection.
                    if (Is_Com_Close())
                    {
                        MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // The buttons stay disabled until ThreadEnd re-enables them, so a second click
                    // cannot start another thread during a run.
                    Enable_Com_Controls(false, ind);
                    // Clears any earlier short result before the new check begins.
                    Set_Parameter_Value(PAR_12V_SHORT_INDEX, TestStatus.Unexecuted);

                    m_Thread = new Thread(Short_Circuit_Detect_Thread_Proc);
                    m_Thread.IsBackground = true;
                    // Set before Start so the thread's catch and finally blocks treat the run as
                    // active.
                    m_bThreadRun = true;
                    m_Thread.Start();
                    m_TestStatus = TestStatus.Started;
                }
                catch (Exception ex)
                {
                    // A failure to start re-enables the buttons here, because ThreadEnd will not
                    // be posted.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_bThreadRun = false;
                    Enable_Com_Controls(true, ind);
                }
            }
            else
            {
                base.btnCommand_Click(sender, e);
            }

        }
        #region Enable Controls

        /// <summary>
        /// Enables or disables the controls on the form.
        /// </summary>
        /// <param name="enable">controls' state</param>
        /// <param name="index">index of the focused control</param>
        private void Enable_Com_Controls(bool enable, int index)
        {
            // Toggles every command button together. When enabling, index must be a valid button
            // index because that button receives focus.
            for (int i = 0; i < m_arCommands.Count; i++) m_arbtnCommands[i].Enabled = enable;

            if (enable) m_arbtnCommands[index].Focus();  //Set Focus to the appropriate Command button.
        }

        #endregion

        #region Test Procedures

        private void Short_Circuit_Detect_Thread_Proc()
        {
            try
            {
                bool bVal = false;

                ComError err;
                // Drives the output to the high load first; the 200 ms sleep separates switching
                // from sampling the inputs.
                byte[] rcv = SendBcomMessage(COM_12V_LOAD_HIGH_12V, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                Thread.Sleep(200);

                rcv = SendBcomMessage(COM_GET_DISCRETE_IN_RD_CS3, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                rcv = Bcom.GetMessage_Byte(rcv);
                if (rcv.Length < 2) throw new Exception("Communication error: Message corrupted");

                UInt16 discrIn = SerialCom.SwapUshort(BitConverter.ToUInt16(rcv, 0));

                // A clear bit 5 (mask 0x20) counts as a detected short: a word of 0x0000 gives
                // Pass, and 0x0020 gives Fail.
                if ((discrIn & (1 << 5)) == 0) bVal = true;

                if (bVal)
                    Set_Parameter_Value(PAR_12V_SHORT_INDEX, TestStatus.Pass);
                else
                    Set_Parameter_Value(PAR_12V_SHORT_INDEX, TestStatus.Fail);

            }
            catch (Exception ex)
            {
                // Errors are reported only while the run is still active; after a stop, the
                // exception is dropped.
                if (m_bThreadRun)
                {
                    ShowErrorMessageBox(ex.Message);
                    SetFail(true);
                }
            }
            finally
            {
                // ThreadEnd is queued onto the UI thread because it touches buttons. If the run
                // was stopped, it is not queued and the buttons are left as they are.
                if (m_bThreadRun) BeginInvoke(new InvokeDelegateInt(ThreadEnd), CMD_12V_SHORT_INDEX);
            }
        }



        private void ThreadEnd(int cmd_Index)
        {
            try
            {
                // Runs on the UI thread. It clears the run state, drops the thread reference and
                // gives focus back to the button at cmd_Index.
                m_bThreadRun = false;
                m_Thread = null;
                Enable_Com_Controls(true, cmd_Index);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void Set_Parameter_Value(int index, TestStatus parameterStatus)
        {
            // Called from both the UI thread and the detection thread. From the worker it
            // re-enters itself through a blocking Invoke, so the control is only touched on the UI
            // thread.
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegateInt_TestStatus(Set_Parameter_Value), new object[] { index, parameterStatus });
            else
            {
                m_arPassFailParameterControls[index].ParameterStatus = parameterStatus;
                m_arPassFailParameterControls[index].Fire_ParameterStatusChanged_Event();

                // Resetting the short parameter to Unexecuted also calls SetUnExecuted for the
                // test as a whole.
                if (parameterStatus == TestStatus.Unexecuted) SetUnExecuted();
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // Power_Output_12V_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Name = "Power_Output_12V_Test";
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
