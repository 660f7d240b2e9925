/*
 * Runs a manual DVI input test: the operator watches a projected image while the code drives an
 * external DVI pattern generator over a second serial port. The constructor registers two command
 * buttons and two pass/fail parameters, and stores each one's position in an index field.
 * btnCommand_Click maps a pressed button back to one of those positions and starts a background
 * thread. The first thread selects the input, finds the generator, sets its resolution, reads
 * hot-plug status and shows the first pattern; the second thread steps through the pattern list.
 * Both threads report back through BeginInvoke to ThreadEnd, which re-enables the buttons.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;
using System.Threading ;
using System.IO.Ports ;


namespace ATP.Tests
{
    public class DVI_In_Test : ParameterizeTestForm_EX
    {
        // static members:
        // ---------------
        public static SerialCommunication.SerialCom m_Kramer_SerialCom = null ;

        /// <summary>
        /// Holds the port that answered the version query; InitializeTest clears it.
        /// </summary>
        public static string m_strKramer_ComNumber = null ;
        /// <summary>
        /// Each candidate port is opened at this rate with 8 data bits, no parity and one stop bit.
        /// </summary>
        private const int m_nKramer_BaudRate = 9600 ;

        // Members:
        // --------
        private int[] m_arDirect_DVI_Patterns = new int[] {10, 12, 13, 22 } ;
        /// <summary>
        /// Position in m_arDirect_DVI_Patterns of the pattern the next press will send. It stays
        /// within 0..3 because the pattern thread wraps it to 0 when it reaches the array length.
        /// Both the button caption and the pattern that is sent are read from this position.
        /// </summary>
        private int m_nCurrent_Direct_DVI_Pattern = 0 ;

        /// <summary>
        /// The real values are assigned in the constructor from the command list count, taken just
        /// before each AddCommand, so they equal the button positions. A readonly field may still
        /// be assigned inside the constructor.
        /// </summary>
        private readonly int CMD_DVI_DIRECT_INDEX             = 0 ;
        private readonly int CMD_DVI_DIRECT_PATTERNS_INDEX    = 0 ;

        /// <summary>
        /// Same scheme as the command indices, but taken from the pass/fail parameter count; these
        /// are used as indexes into m_arPassFailParameterControls.
        /// </summary>
        private readonly int PAR_DVI1_DIRECT_IMAGE_OK         = 0 ;
        private readonly int PAR_DVI1_DIRECT_HOT_PLUG_DETECT  = 0 ;

        private System.ComponentModel.IContainer components = null;

        public DVI_In_Test () : base (true, false)
        {
            // Required for Windows Form Designer support
            InitializeComponent ();

            SetTestName ("DVI In Test");

            m_nPanelText_MaximumBottom = 295;

            // The step text is built from the pattern at the current index, which is 0 at
            // construction time, so it names pattern 10.
            SetTestText ("1.  Connect a Kramer 840Hxl DVI Pattern Generator into the \"DVI IN1\" to J3 harness." + Environment.NewLine +
                         "2.  Connect the Kramer 840Hxl DVI Pattern Generator to a free COM Port of the PC (NOT the com port being used" + Environment.NewLine +
                         "        by the ATP program)." + Environment.NewLine +
                         "3.  Press on the \"DVI IN\" button in the ATP software." + Environment.NewLine +
                         "4.  Verify the resolution is \"WUXGA 1920x1200\" (resolution #13) in the DVI Pattern Generator." + Environment.NewLine +
                         "5.  Press on the \"DVI pattern #" + m_arDirect_DVI_Patterns[m_nCurrent_Direct_DVI_Pattern].ToString () + " (Direct)\" button in the ATP software to select patterns #10, #12, #13, #22." + Environment.NewLine +
                         "6.  Verify the image projected on the GHD10 is clean without noise and/or jitter and that the image's colours are not smeared." + Environment.NewLine +
                         "7.  Verify that the \"DVI IN Hot Plug Detected\" parameter is PASS." + Environment.NewLine, 
                         Environment.NewLine + "-  Press \"PASS\" if and only if all of the above 3 tests are fully met. Otherwise, Press \"FAIL\"." + Environment.NewLine +
                         "-  Proceed to the next test.");


            // Reading the count before AddCommand gives the position the new command will take.
            // For example, with no commands in the list yet, "DVI IN" gets 0 and the pattern
            // button gets 1.
            CMD_DVI_DIRECT_INDEX = m_arCommands.Count ;
            AddCommand ("DVI IN", null);
            CMD_DVI_DIRECT_PATTERNS_INDEX = m_arCommands.Count ;
            AddCommand ("DVI pattern #" + m_arDirect_DVI_Patterns [m_nCurrent_Direct_DVI_Pattern].ToString () + " (Direct)", null);


            PAR_DVI1_DIRECT_IMAGE_OK = m_arPassFailParameters.Count ;
            AddPassFailParameter ("DVI IN DIRECT image OK at all patterns");
            PAR_DVI1_DIRECT_HOT_PLUG_DETECT = m_arPassFailParameters.Count ;
            AddPassFailParameter ("DVI IN1 Hot Plug Detected");
            // The hot-plug status is set from code by DVI_Select_Thread_Proc, and this parameter's
            // controls are switched off through Enable_Controls(false).
            m_arPassFailParameterControls [PAR_DVI1_DIRECT_HOT_PLUG_DETECT].Enable_Controls (false);


            // Every exchange with the generator in this class goes through SendRegularMessage on
            // this shared object.
            m_Kramer_SerialCom = new SerialCommunication.SerialCom ();
            m_Kramer_SerialCom.m_bReceiveProtocol = SerialCommunication.Communication_Protocol.Regular;
        }

        public override void InitializeTest ()
        {
            // Closing the generator port and forgetting its name makes the next port search scan
            // again, because the search returns at once while the port is open. Close errors are
            // ignored so initialization still completes.
            base.InitializeTest ();

            try
            {
                if (m_Kramer_SerialCom.ComIsOpen)
                    m_Kramer_SerialCom.CloseCom ();
            }
            catch { }
            m_strKramer_ComNumber = null;
        }

        // Form's Events:
        // --------------
        //
        public override void TestLoad ()
        {
            base.TestLoad ();

            // Going back to the first pattern also resets the pattern button caption. All command
            // buttons are then enabled, with focus on position 0.
            m_nCurrent_Direct_DVI_Pattern = 0;
            Set_Buttons_Text ();
            Enable_Com_Controls (true, 0);
        }

        // Process the Control's events:
        // ------------------------------

        protected override void btnCommand_Click (object sender, EventArgs e)
        {
            // The button's Tag must hold its command position as an int, matching the index fields
            // set in the constructor; this cast runs outside the try block.
            int index = (int) ((Button) sender).Tag;

            try
            {
                // While Is_Com_Close reports true, nothing runs and the buttons stay enabled.
                if (Is_Com_Close ())
                {
                    MessageBox.Show ("Can't perform the test. " + Get_Connection_State () + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // All command buttons are disabled while a thread runs; ThreadEnd or the catch
                // below enables them again.
                Enable_Com_Controls (false, index);

                //  -------------------
                //  COMMAND - DVI_1_IN
                //  -------------------
                //
                if (index == CMD_DVI_DIRECT_INDEX)
                {
                    if (index == CMD_DVI_DIRECT_INDEX)
                    {
                        // Setting both parameters to Unexecuted also marks the whole test
                        // unexecuted, through Set_Parameter_Value. The pattern cycle restarts at
                        // index 0, so this thread shows pattern 10.
                        Set_Parameter_Value (PAR_DVI1_DIRECT_IMAGE_OK,       TestStatus.Unexecuted);
                        Set_Parameter_Value (PAR_DVI1_DIRECT_HOT_PLUG_DETECT, TestStatus.Unexecuted);
                        m_nCurrent_Direct_DVI_Pattern = 0;
                        Set_Buttons_Text ();
                    }

                    // The index is passed to the thread so that ThreadEnd can give focus back to
                    // the pressed button.
                    m_Thread = new Thread (this.DVI_Select_Thread_Proc);
                    m_Thread.IsBackground = true;
                    m_bThreadRun = true;
                    m_Thread.Start (index);
                    m_TestStatus = TestStatus.Started;
                }

                //  -------------------------
                //  COMMAND - DVI_PATTERNS 
                //  -------------------------
                // 
                else if (index == CMD_DVI_DIRECT_PATTERNS_INDEX)
                {
                    // This path does not reset the parameters; each press shows the current
                    // pattern and then advances to the next one.
                    m_Thread = new Thread (this.DVI_Set_Pattern_Thread_Proc);
                    m_Thread.IsBackground = true;
                    m_bThreadRun = true;
                    m_Thread.Start (index);
                    m_TestStatus = TestStatus.Started;
                }
            }
            catch (Exception er)
            {
                // Reached if creating or starting the thread fails. Since no thread will call
                // ThreadEnd, the flag is cleared and the buttons re-enabled here.
                MessageBox.Show (er.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_bThreadRun = false;
                Enable_Com_Controls (true, index);
            }
        }


        // Internal Methods:
        // -----------------
        //
        private void Set_Buttons_Text ()
        {
            // Called from both the UI thread and the worker threads; from a worker it re-enters
            // itself on the UI thread through Invoke and waits for it.
            if (InvokeRequired) { Invoke (new InvokeDelegateVoid (Set_Buttons_Text)); return; } 
            else
            {
                // The caption names the pattern the next press will send. For example, once the
                // index moves from 0 to 1 it reads "DVI pattern #12 (Direct)".
                m_arbtnCommands [CMD_DVI_DIRECT_PATTERNS_INDEX].Text = "DVI pattern #" + m_arDirect_DVI_Patterns [m_nCurrent_Direct_DVI_Pattern].ToString () + " (Direct)";
            }
        }

        private void Enable_Com_Controls (bool enable, int index)
        {
            // This method is not marshalled to the UI thread; every shown caller runs there (the
            // click handler, TestLoad, and ThreadEnd through BeginInvoke).
            for (int i = 0; i < m_arCommands.Count; i++)
                m_arbtnCommands [i].Enabled = enable;
            //
            // Set focus to current Button so scrolling won't be affected (otherwise, when pressing a button and scrolling thru mouse's scroll wheel, the form will change the focus to the next button)
            if (enable) m_arbtnCommands [index].Focus ();
        }

        private void Set_Parameter_Value (int index, TestStatus parameterStatus)
        {
            // Invoke blocks the worker until the UI thread has applied the status.
            if (InvokeRequired) { Invoke (new InvokeDelegateInt_TestStatus (Set_Parameter_Value), index, parameterStatus); return; }
            else
            {
                // Sets the status, then fires the control's status-changed event. An Unexecuted
                // value also calls SetUnExecuted for the whole test.
                m_arPassFailParameterControls [index].ParameterStatus = parameterStatus;
                m_arPassFailParameterControls [index].Fire_ParameterStatusChanged_Event ();

                // Set Unexecuted once an Unexecuted parameter found:
                if (parameterStatus == TestStatus.Unexecuted)
                    SetUnExecuted ();
            }
        }

        /// <summary>
        /// Runs on a background thread, and the order of steps matters. The input is selected
        /// first, then the generator port is found (or reused if already open), its resolution is
        /// set, the hot-plug status is read, and finally the current pattern is sent. Any exception
        /// stops the sequence at that step.
        /// </summary>
        private void DVI_Select_Thread_Proc (Object param)
        {
            int index = (int) param;

            Kramer_Controler.Kramer_Serial_Protocol.Monitor_Status_1 monitor_Status1 ;

            // bGetMonitorStatus is set to true before the status read, and nGetMonitorStatusPar
            // names the parameter that receives the result.
            bool bGetMonitorStatus    = false;
            int  nGetMonitorStatusPar = 0 ;

            try
            {   
                SerialCommunication.ComError comResult ;


                //  --------------------
                //  DVI_1_INPUT_CONTROL
                //  --------------------
                //  We'll also verify 'DVI IN Hot Plug Detect':
                //
                nGetMonitorStatusPar = PAR_DVI1_DIRECT_HOT_PLUG_DETECT;
                bGetMonitorStatus = true;

                // Send Messages to instrument:
                SendBcomMessage (COM_DVI_IN, true, out comResult) ;
                // A failed input select throws here, before any command reaches the generator.
                if (comResult != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comResult.ToString ());

                // Waits 100 ms after the input select before the next commands.
                Thread.Sleep (100);


                SendBcomMessage (COM_REMOVE_LOGO, true, out comResult);
                SendBcomMessage (COM_BAR_GEN_OFF, false, out comResult);
                                
                // Returns null when the generator port is already open, so the version is logged
                // only on the call that opens the port.
                string verString = Find_Kramer_DVI_Bar_Com () ;
                if (verString != null)
                    AddToGlobalDetails (verString + Environment.NewLine);
    
                // Throws on a communication error or a failed response check, which ends the
                // sequence in the catch below.
                Kramer_Set_Resolution (Kramer_Controler.Kramer_Serial_Protocol.Output_Resolutions.WUXGA_1920x1200_60Hz);

                //  --------------------------------------------
                //  DVI_1_DIRECT_HOT_PLUG_DETECT
                //  --------------------------------------------
                // 
                if (bGetMonitorStatus)
                {
                    // If the read fails, or the data block is not 8 bytes, this throws, and the
                    // hot-plug parameter is set to neither Pass nor Fail.
                    monitor_Status1 = KramerGet_Monitor_Status () ;

                    // A Load_Status of 1 passes the hot-plug parameter; any other value fails it.
                    if (monitor_Status1.Load_Status == 1) Set_Parameter_Value (nGetMonitorStatusPar, TestStatus.Pass);
                    else Set_Parameter_Value (nGetMonitorStatusPar, TestStatus.Fail);
                }

                // Waits 200 ms after the status read before sending the pattern.
                Thread.Sleep (200);
                // The array holds numeric pattern values that are cast straight to the enum. On
                // this path the index is still 0 from the reset in btnCommand_Click, so pattern 10
                // is sent and the index does not advance.
                Kramer_Controler.Kramer_Serial_Protocol.Output_Patterns pattern = (Kramer_Controler.Kramer_Serial_Protocol.Output_Patterns) m_arDirect_DVI_Patterns [m_nCurrent_Direct_DVI_Pattern];
                Kramer_Set_Pattern (pattern);                
            }
            catch (Exception er)
            {
                // If m_bThreadRun has already been cleared, the error box and SetFail are both
                // skipped.
                if (m_bThreadRun)
                {
                    ShowErrorMessageBox (er.Message);
                    SetFail (true);
                }
            }
            finally
            {
                // BeginInvoke queues ThreadEnd on the UI thread without waiting, so the worker
                // thread ends right away.
                if (m_bThreadRun) this.BeginInvoke (new InvokeDelegateInt (ThreadEnd), index);
            }
        }

        /// <summary>
        /// Sends the pattern at the current index, then advances the index. For example, from index
        /// 3 (pattern 22) the index becomes 4, which equals the array length, so it wraps to 0 and
        /// the caption goes back to pattern 10.
        /// </summary>
        private void DVI_Set_Pattern_Thread_Proc (Object param)
        {
            int index = (int) param;

            try
            {
                // This thread opens the generator port too, so the pattern button works even if
                // DVI IN was not pressed since the last InitializeTest.
                string verString = Find_Kramer_DVI_Bar_Com ();
                if (verString != null)
                    AddToGlobalDetails (verString + Environment.NewLine);

                Kramer_Controler.Kramer_Serial_Protocol.Output_Patterns pattern = (Kramer_Controler.Kramer_Serial_Protocol.Output_Patterns) m_arDirect_DVI_Patterns [m_nCurrent_Direct_DVI_Pattern];
                Kramer_Set_Pattern (pattern);

                // The index advances only after a successful send, so after a failed press the
                // next press sends the same pattern again.
                m_nCurrent_Direct_DVI_Pattern++;
                if (m_nCurrent_Direct_DVI_Pattern == m_arDirect_DVI_Patterns.Length) m_nCurrent_Direct_DVI_Pattern = 0;
                Set_Buttons_Text ();
            }
            catch (Exception er)
            {
                // Unlike the select thread, a failure here does not call SetFail.
                if (m_bThreadRun)
                    ShowErrorMessageBox (er.Message);
            }
            finally
            {
                if (m_bThreadRun) this.BeginInvoke (new InvokeDelegateInt (ThreadEnd), index);
            }
        }

        private void ThreadEnd (int index)
        {
            try
            {
                // Runs on the UI thread through BeginInvoke; clearing the flag and the thread
                // reference marks the form as idle.
                m_bThreadRun = false;
                m_Thread = null;
                Enable_Com_Controls (true, index);
            }
            catch (Exception er)
            {
                MessageBox.Show (er.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Static, and works only on the shared serial object. When the port is already open it
        /// returns null without scanning. Otherwise it returns the version string of the first port
        /// that answers, and leaves that port open.
        /// </summary>
        public static string Find_Kramer_DVI_Bar_Com ()
        {
            try
            {
                // When the environment variable is set, only that one port is tried; otherwise
                // every port name the system reports is tried in order.
                string[] comPorts = Environment.GetEnvironmentVariable ("KRAMER_PORT") != null ? new string[] { Environment.GetEnvironmentVariable ("KRAMER_PORT") } : SerialPort.GetPortNames ();
                string comPort ;
                string ver = null ;        // Return null if the Kramer com port is already open...

                //  -------------------------------------------
                //  'Find_Kramer_DVI_Bar_Com' is surposed to 
                //  be called after the PC did communicate 
                //  with the instrument at once (and should
                //  succeed), and if it did, we don't want
                //  to mess things up with closing and 
                //  reopening the com port.
                //  -------------------------------------------
                //
                if (m_Kramer_SerialCom.ComIsOpen)
                    return ver ;
  
                for (int i = 0; i < comPorts.Length; i++)
                {
                    // A port is skipped when it matches the main program's port after both names
                    // are trimmed and lower-cased; for example " com3 " matches "COM3".
                    comPort = comPorts [i].Trim ();

                    // Ignore the ATP program com port:
                    if (comPort.ToLower () == frmMainATPForm.m_strComPort.ToLower ().Trim ())
                        continue ;

                    // Any failure on a candidate port, whether opening it or querying its version,
                    // is swallowed, and the port is closed before the next candidate is tried.
                    try
                    {
                        // Try this com port:
                        m_Kramer_SerialCom.OpenCom (comPort, m_nKramer_BaudRate, 8, System.IO.Ports.Parity.None, StopBits.One);

                        // Read Kramer's version:
                        ver = Kramer_Get_Ver ();

                        // Record the Kramer com port to save time if used again:
                        m_strKramer_ComNumber = comPort ;

                        // Got the version correctly, return the version string:
                        return ver ;
                    }
                    catch
                    {
                        // Close the COM:
                        if (m_Kramer_SerialCom.ComIsOpen) m_Kramer_SerialCom.CloseCom () ;
                    }
                }

                // Kramer BAR is not found:
                throw new Exception ("Kramer DVI BAR not found!");
            }
            catch (Exception er)
            {
                // Every error, including the not-found case, is rethrown once with this method's
                // name in front.
                throw new Exception ("Error at 'Find_Kramer_DVI_Bar_Com':" + Environment.NewLine + er.Message);
            }
        }

        private static string Kramer_Get_Ver ()
        {
            try
            {
                SerialCommunication.ComError comError;
                byte[] send;
                byte[] returnData;

                send = Kramer_Controler.Kramer_Serial_Protocol.Get_Version ();
                returnData = m_Kramer_SerialCom.SendRegularMessage (send, true, out comError);
                if (comError != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comError.ToString ());

                comError = Kramer_Controler.Kramer_Serial_Protocol.Check_Response (returnData, 0, false);
                if (comError != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comError.ToString ());

                // Create the version string:
                string ver = "";
                // Formats every byte of the reply, not just its data part, as two hex digits
                // joined by ", "; for example, bytes 0x01 and 0xA2 give "01, A2".
                for (int i = 0; i < returnData.Length; i++)
                {
                    if (i != 0) ver += ", ";
                    ver += returnData [i].ToString ("X2");
                }

                return ver ;
            }
            catch (Exception er)
            {
                throw new Exception ("Error at 'Kramer_Get_Ver':" + Environment.NewLine + er.Message);
            }
        }

        /// <summary>
        /// Both the transfer and the response check must succeed; the raw reply is then written to
        /// the details box.
        /// </summary>
        private void Kramer_Set_Resolution (Kramer_Controler.Kramer_Serial_Protocol.Output_Resolutions resolution)
        {
            try
            {
                SerialCommunication.ComError comError;
                byte[] send;
                byte[] returnData;

                send = Kramer_Controler.Kramer_Serial_Protocol.Set_Output_Resolution (resolution);
                returnData = m_Kramer_SerialCom.SendRegularMessage (send, true, out comError);

                if (comError != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comError.ToString ());
                comError = Kramer_Controler.Kramer_Serial_Protocol.Check_Response (returnData, 0xE6, true);
                if (comError != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comError.ToString ());


                Display_Response (returnData);
            }
            catch (Exception er)
            {
                throw new Exception ("Error at 'Kramer_Set_Resolution':" + Environment.NewLine + er.Message);
            }
        }

        /// <summary>
        /// Same exchange as Kramer_Set_Resolution, with a pattern command and the same response
        /// check arguments.
        /// </summary>
        private void Kramer_Set_Pattern (Kramer_Controler.Kramer_Serial_Protocol.Output_Patterns pattern)
        {
            try
            {
                SerialCommunication.ComError comError;
                byte[] send;
                byte[] returnData;

                send = Kramer_Controler.Kramer_Serial_Protocol.Set_Pattern (pattern);
                returnData = m_Kramer_SerialCom.SendRegularMessage (send, true, out comError); 

                if (comError != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comError.ToString ());
                comError = Kramer_Controler.Kramer_Serial_Protocol.Check_Response (returnData, 0xE6, true);
                if (comError != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comError.ToString ());


                Display_Response (returnData);
            }
            catch (Exception er)
            {
                throw new Exception ("Error at 'Kramer_Set_Pattern':" + Environment.NewLine + er.Message);
            }
        }

        private Kramer_Controler.Kramer_Serial_Protocol.Monitor_Status_1 KramerGet_Monitor_Status ()
        {
            try
            {
                SerialCommunication.ComError comResult;
                byte[] send   ;
                byte[] return_Data ;

                send        = Kramer_Controler.Kramer_Serial_Protocol.Get_Monitor_Status_1 () ;
                return_Data = m_Kramer_SerialCom.SendRegularMessage (send, true, out comResult) ;
                if (comResult != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comResult.ToString ());

                // The raw reply is written to the details before its data part is taken out and
                // checked, so a short reply still shows in the log.
                comResult = Kramer_Controler.Kramer_Serial_Protocol.Check_Response (return_Data, 0xE8, false);
                if (comResult != SerialCommunication.ComError.NoError) throw new Exception ("Communication error: " + comResult.ToString ());

                Display_Response (return_Data) ;

                return_Data = Kramer_Controler.Kramer_Serial_Protocol.Get_Data (return_Data);
                // The status structure is parsed from exactly 8 data bytes. For example, a 7-byte
                // data block throws with "Required: 8 bytes, Received: 7 bytes."
                if (return_Data.Length != 8) throw new Exception ("Message Corrupted: Wrong data size! Required: " + 8 + " bytes, Received: " + return_Data.Length + " bytes.");

    
                Kramer_Controler.Kramer_Serial_Protocol.Monitor_Status_1 monitorStatus1 = new Kramer_Controler.Kramer_Serial_Protocol.Monitor_Status_1 ();
                monitorStatus1.FromBytesArray (return_Data);
                
                AddToGlobalDetails (monitorStatus1.MessageToString ()) ;

                return monitorStatus1 ;
            }
            catch (Exception er)
            {
                throw new Exception ("Error at 'Kramer_Set_Pattern':" + Environment.NewLine + er.Message);
            }
        }

        /// <summary>
        /// Uses the same hex formatting as Kramer_Get_Ver, then adds a newline before writing to
        /// the details.
        /// </summary>
        private void Display_Response (byte[] data)
        {
            // Create the version string:
            string ver = "";
            for (int i = 0; i < data.Length; i++)
            {
                if (i != 0) ver += ", ";
                ver += data [i].ToString ("X2");
            }
            ver += Environment.NewLine ;
            AddToGlobalDetails (ver) ;
        }


        // Dispose forum's object(s):
        // --------------------------
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        // Windows form designer code
        private void InitializeComponent ()
        {
            this.groupBoxTestResult.SuspendLayout ();
            this.panelTestText.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // DVI_In_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (8F, 16F);
            this.Name = "DVI_In_Test";
            this.groupBoxTestResult.ResumeLayout (false);
            this.groupBoxTestResult.PerformLayout ();
            this.panelTestText.ResumeLayout (false);
            this.panelTestText.PerformLayout ();
            this.ResumeLayout (false);
            this.PerformLayout ();
        }
    }
}
