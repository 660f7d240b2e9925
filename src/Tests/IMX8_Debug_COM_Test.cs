/*
 * Checks the unit's Linux debug console by holding a scripted session over the shared serial port,
 * which is switched from BCOM framing to raw (Regular) reception for the run. The worker thread
 * waits for the login prompt after a power cycle, then for the line to go quiet. It logs in as
 * root by sending one character at a time and waiting for each echo, then types an unsupported
 * command. The check passes when the captured reply contains "command not found". OnDataReceive,
 * running on the serial side, feeds the log, the text box and a sync buffer. The worker blocks on
 * m_Event for string matches or on m_Line_Silence_Event, which the UI timer sets. The finally
 * block restores BCOM mode and detaches the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SerialCommunication;
using System.Threading;

namespace ATP.Tests
{
    public class IMX8_Debug_COM_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// Prompt text used both to detect that boot has finished and to confirm the login request
        /// after Enter.
        /// </summary>
        private const string STR_UNIT_READY = "imx8qm-var-som login: ";
        /// <summary>
        /// Shell prompt expected after login and after each command, used to confirm that the
        /// unit's reply is complete.
        /// </summary>
        private const string STR_ROOT = "root@imx8qm-var-som:~# ";
        /// <summary>
        /// Pause in milliseconds after each step before the next send.
        /// </summary>
        private const int DELAY_BETWEEN_COMMANDS = 500;

        /// <summary>
        /// Each tick adds the timer's Interval to the silence counter. InitializeComponent sets no
        /// Interval, so the WinForms default of 100 ms applies.
        /// </summary>
        private System.Windows.Forms.Timer timerLine_Silense;

        /// <summary>
        /// OnDataReceive sets this when the sync string appears in the buffer. Every sync helper
        /// resets it before waiting.
        /// </summary>
        private System.Threading.ManualResetEvent m_Event = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// An empty value means no sync is armed, and OnDataReceive then stops accumulating text.
        /// </summary>
        string m_str_Sync_String = "";
        /// <summary>
        /// Holds all text received since the current sync was armed, so a prompt split across two
        /// receive chunks still matches.
        /// </summary>
        System.Text.StringBuilder m_str_Prev_Sync_String_Buffer = new StringBuilder(2048);

        /// <summary>
        /// -1 disables silence counting. Otherwise it is the quiet time in milliseconds that
        /// releases m_Line_Silence_Event.
        /// </summary>
        int m_nSilence_Time = -1;
        /// <summary>
        /// Milliseconds since the last non-empty chunk. OnDataReceive resets it to 0 and timer
        /// ticks raise it.
        /// </summary>
        int m_nSilence_Counter = 0;
        System.Threading.ManualResetEvent m_Line_Silence_Event = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// While true, OnDataReceive appends raw bytes to m_arData_Log. The list itself is the lock
        /// object shared by both threads.
        /// </summary>
        bool m_bLog_Data = false;
        List<byte> m_arData_Log = new List<byte>();

        /// <summary>
        /// Carriage return, sent as the Enter key.
        /// </summary>
        byte[] MSG_ENTER = new byte[] { 13 };

		private System.ComponentModel.IContainer components = null;
		
		public IMX8_Debug_COM_Test()
		{
			InitializeComponent();
			
			SetTestName("IMX8 Debug RS232 Uart Test");
            this.m_strTestText = "1.  העבר את כבל תקשורת RS232 לכניסת 'RS-232 IMX8' בצב\"ד." + Environment.NewLine +
                                  "2.  לחץ על כפתור \"Start Test\" בתוכנת ה - ATP." + Environment.NewLine +
                                  "3.  וודא שהפרמטר 'IMX8 Debug COM' הפך ל - 'תקין'." + Environment.NewLine +
                                  "4.  בסיום הבדיקה החזר את כבל ה - RS232 לכניסת \"RS-232 SOFT LOAD\" בצב\"ד.";

            this.m_arParameters.Add(new ParameterStruct("IMX8 Debug COM"));

			lblGlobalDetails.Visible = true;
			txtGlobalDetails.Visible = true;
		}
		
		protected override void Thread_Function()
		{
			try
			{
				Check_IMX_Debug_COM();
			}
			catch
			{
				throw;
			}
		}
		
		private void Check_IMX_Debug_COM()
		{
			try
			{
  				// Reception mode and callbacks are switched before anything is sent, so every
  				// console byte reaches OnDataReceive instead of the BCOM parser.
  				GeneralTestForm.m_SerialCom.m_bReceiveProtocol = SerialCommunication.Communication_Protocol.Regular;
				GeneralTestForm.m_SerialCom.ErrorAtDataReceiveCallback = new SerialCommunication.SerialCom.CallbackErrorMessage(ErrorMessageCallback);
				GeneralTestForm.m_SerialCom.DataReceiveCallback = new SerialCommunication.SerialCom.CallbackDataReceive(OnDataReceive);

				// The WinForms timer is started through Invoke so that it runs on the UI thread,
				// where its ticks are also raised.
				this.Invoke(new GeneralTestForm.InvokeDelegateVoid(this.timerLine_Silense.Start));

				// Clears sync and silence state that an earlier run may have left behind.
				m_str_Sync_String = "";
				m_str_Prev_Sync_String_Buffer.Length = 0;

				m_nSilence_Time = -1;
				m_nSilence_Counter = 0;

				bool bWaitSuccess;
				bool bFunctionSuccess = false;
				int index = 0;

				#region Wait for IMX to start up
				if (m_bThreadRun == false)
					return;
				UpdateTesting(index);

				// If one stage fails, the later stages are skipped and the parameter is marked
				// Fail.
				bWaitSuccess = Wait_For_Unit_To_Startup();
				#endregion

				#region Log into Linux
				if (bWaitSuccess == true)
				{
					if (m_bThreadRun == false)
						return;

					bWaitSuccess = Log_Into_Linux();
				}
				else
					bFunctionSuccess = false;
				#endregion

				#region Check COM
				if (bWaitSuccess == true)
				{
					if (m_bThreadRun == false)
						return;

					bFunctionSuccess = Check_COM();
				}
				else
					bFunctionSuccess = false;
				#endregion

				if (m_bThreadRun == false)
					return;

				AddToGlobalDetails(Environment.NewLine + Environment.NewLine + "Test finished.");
				
				if (bFunctionSuccess)
					m_arParameters[index].paramStatus = TestStatus.Pass;
				else
					m_arParameters[index].paramStatus = TestStatus.Fail;
				UpdateValues(index);
				index++;
				
				UpdateTestStatus();
			}
			catch
			{
				throw;
			}
			finally
			{
  				// This runs on success, on exceptions and on the early stop returns, so later
  				// tests find the port in BCOM mode with no callbacks attached.
  				GeneralTestForm.m_SerialCom.m_bReceiveProtocol = SerialCommunication.Communication_Protocol.BCOM;
				GeneralTestForm.m_SerialCom.ErrorAtDataReceiveCallback = null;
				GeneralTestForm.m_SerialCom.DataReceiveCallback = null;

				this.Invoke(new GeneralTestForm.InvokeDelegateVoid(this.timerLine_Silense.Stop));
			}
		}
		
		private bool Wait_For_Unit_To_Startup()
		{
			Add_To_Burn_Process("Turn the unit OFF and ON!", true);
			Add_To_Burn_Process("Waiting for unit to start up...", true);
            ShowMessageBox("כבה את היחידה והפעל אותה מחדש!", TestName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			// Sync begins only after ShowMessageBox returns, and Sync_On_String clears the buffer,
			// so prompt text received earlier is not counted. The wait is up to 45 s.
			bool bSyncSuccess = Sync_On_String(STR_UNIT_READY, 45000);
			if (bSyncSuccess == false)
			{
				Add_To_Burn_Process(Environment.NewLine + "Waiting for unit to start up FAILED!", true);
				return false;
			}

			// After the prompt, the line must stay quiet for 10 s within a 25 s limit, so trailing
			// boot output has stopped before login starts.
			bSyncSuccess = Wait_For_Line_Silence(10000, 25000);
			if (bSyncSuccess == false)
			{
				Add_To_Burn_Process(Environment.NewLine + "Waiting for unit to start up FAILED!", true);
				return false;
			}
			Add_To_Burn_Process(Environment.NewLine + "Start up detected!", true);
			Thread.Sleep(DELAY_BETWEEN_COMMANDS);
			return true;
		}
		
		private bool Log_Into_Linux()
		{
			try
			{
				Add_To_Burn_Process(Environment.NewLine + "Logging in...", true);
				Add_To_Burn_Process("Detecting Login request...", true);

				// Enter makes the unit print the login prompt again. It must appear within 2.5 s.
				bool bSyncSuccess = Send_Message_And_Sync_On_String(MSG_ENTER, STR_UNIT_READY, 2500);
				if (bSyncSuccess)
				{
					Add_To_Burn_Process(Environment.NewLine + Environment.NewLine + "Detected!", true);
				}
				else
				{
					throw new Exception("Timeout at waiting for Login request!");
				}

				Thread.Sleep(DELAY_BETWEEN_COMMANDS);

				Add_To_Burn_Process(Environment.NewLine + "Logging into Linux...", true);
				// Each letter of "root" must echo within 1 s.
				bSyncSuccess = Send_Message_And_Sync_On_String_Ex("root");
				if (bSyncSuccess == false)
				{
					throw new Exception("Timeout at Login process!");
				}

				Thread.Sleep(DELAY_BETWEEN_COMMANDS);

				// Enter submits the user name. Success requires the root prompt within 2.5 s, with
				// no password step in between.
				bSyncSuccess = Send_Message_And_Sync_On_String(MSG_ENTER, STR_ROOT, 2500);
				if (bSyncSuccess == false)
				{
					throw new Exception("Timeout at Login process!");
				}

				Thread.Sleep(DELAY_BETWEEN_COMMANDS);

				return true;
			}
			catch (Exception ex)
			{
				// Every timeout above throws and ends here, so callers only see false, and the
				// reason is written to the details box.
				Add_To_Burn_Process(Environment.NewLine + "Error at 'Log_Into_Linux':" + Environment.NewLine + ex.Message, true);
				return false;
			}
		}
		
		private bool Check_COM()
		{
			string strData;
			try
			{
				Add_To_Burn_Process(Environment.NewLine + Environment.NewLine + "Checking communicaton...", true);
				Add_To_Burn_Process("Sending unsupported command...", true);

				// Logging starts before typing, so the capture holds both the echoed text and the
				// shell's reply.
				Start_Log_Data();

				bool bSyncSuccess = Send_Message_And_Sync_On_String_Ex("Un Supported Command");
				if (bSyncSuccess == false)
				{
					throw new Exception("Timeout at Checking communicaton!");
				}
				Thread.Sleep(DELAY_BETWEEN_COMMANDS);

				// Waiting for the root prompt after Enter ensures the shell's error line has
				// arrived before logging stops.
				bSyncSuccess = Send_Message_And_Sync_On_String(MSG_ENTER, STR_ROOT, 2500);
				if (bSyncSuccess == false)
				{
					throw new Exception("Timeout at Checking communicaton!");
				}
				
				byte[] arRes = Stop_Log_Data(out strData);
				Thread.Sleep(DELAY_BETWEEN_COMMANDS);

				// The verdict rests on the shell's reply text, not on the echo of the typed
				// command.
				if (strData.Contains("command not found"))
				{
					Add_To_Burn_Process(Environment.NewLine + Environment.NewLine + "Communication check passed successfully! ", true);
					return true;
				}
				else
				{
					Add_To_Burn_Process(Environment.NewLine + Environment.NewLine + "Communication check Failed! ", true);
					return false;
				}
			}
			catch (Exception ex)
			{
				// Logging is also stopped on failure so that m_bLog_Data does not stay true after
				// this method.
				byte[] arRes = Stop_Log_Data(out strData);
				Add_To_Burn_Process(Environment.NewLine + "Error at 'Check_COM':" + Environment.NewLine + ex.Message, true);
				return false;
			}
		}
		
		private bool Wait_For_Line_Silence(int silenceTime, int timeout)
		{
			// The counter is reset and the threshold set before waiting. With the 100 ms interval,
			// a 10000 ms threshold needs 100 ticks with no incoming chunk, and any chunk restarts
			// the count.
			m_Line_Silence_Event.Reset();
			m_nSilence_Counter = 0;
			m_nSilence_Time = silenceTime;

			bool bSuccess = m_Line_Silence_Event.WaitOne(timeout, false);

			// Turns counting off again so ticks after the wait have no effect.
			m_nSilence_Time = -1;

			return bSuccess;
		}
		
		private bool Sync_On_String(string strToSync, int timeout)
		{
			try
			{
				// The event is reset and the buffer cleared before the string is armed, so only
				// data arriving after this call can match.
				m_Event.Reset();

				m_str_Prev_Sync_String_Buffer.Length = 0;
				m_str_Sync_String = strToSync;

				bool bWaitSuccess = m_Event.WaitOne(timeout, false);

				// Disarms the sync so OnDataReceive stops buffering, whether the wait matched or
				// timed out.
				m_str_Sync_String = "";
				
				return bWaitSuccess;
			}
			catch (Exception)
			{
				throw;
			}
		}

		private bool Send_Message_And_Sync_On_String(byte[] msg, string strToSync, int timeout)
		{
			try
			{
				m_Event.Reset();

				m_str_Prev_Sync_String_Buffer.Length = 0;
				// The sync is armed before the send, so a reply that arrives immediately is not
				// missed.
				m_str_Sync_String = strToSync;

				ComError err;
				GeneralTestForm.m_SerialCom.SendRegularMessage(msg, false, out err);

				bool bWaitSuccess = m_Event.WaitOne(timeout, false);

				m_str_Sync_String = "";

				return bWaitSuccess;
			}
			catch (Exception)
			{
				throw;
			}
		}

		private bool Send_Message_And_Sync_On_String_Ex(string msg)
		{
			try
			{
				ComError err;

				// Characters go out one at a time. Each one is armed as its own sync string and
				// must echo within 1000 ms. For "root" that means four sends and four waits, and
				// the first missing echo returns false.
				for (int i = 0; i < msg.Length; i++)
				{
					m_Event.Reset();

					string substr = msg.Substring(i, 1);
					m_str_Prev_Sync_String_Buffer.Length = 0;
					m_str_Sync_String = substr;

					byte[] arMsg = Encoding.ASCII.GetBytes(substr);
					GeneralTestForm.m_SerialCom.SendRegularMessage(arMsg, false, out err);

					bool bWaitSuccess = m_Event.WaitOne(1000, false);

					m_str_Sync_String = "";

					if (bWaitSuccess == false)
						return false;
				}

				return true;
			}
			catch (Exception)
			{
				throw;
			}
		}
		
		private void Start_Log_Data()
		{
			try
			{
				// Logging is switched off while the list is cleared, then back on, so the capture
				// starts empty.
				m_bLog_Data = false;
				lock (m_arData_Log)
					m_arData_Log.Clear();
				m_bLog_Data = true;
			}
			catch (Exception)
			{
				throw;
			}
		}
		
		private byte[] Stop_Log_Data(out string dataStr)
		{
			try
			{
				// Logging stops before the snapshot. The raw bytes are returned, and dataStr gets
				// the ASCII text with line endings normalized and every NUL removed.
				m_bLog_Data = false;
				
				byte[] arRes;
				lock (m_arData_Log)
				{
					arRes = m_arData_Log.ToArray();
					m_arData_Log.Clear();
				}
				
				byte[] arRes_Replace_EOL = Replase_End_Of_Line(arRes);
				dataStr = Encoding.ASCII.GetString(arRes_Replace_EOL);

				int nStart_NULL_Index;
				while ((nStart_NULL_Index = dataStr.IndexOf('\0')) >= 0)
					dataStr = dataStr.Remove(nStart_NULL_Index, 1);
				
				return arRes;
			}
			catch (Exception)
			{
				throw;
			}
		}
		
		private void Add_To_Burn_Process(string str)
		{
			Add_To_Burn_Process(str, false);
		}
		
		private void Add_To_Burn_Process(string str, bool newLine)
		{
			// Called from the worker thread, so it re-enters itself on the UI thread through
			// Invoke before touching the text box.
			if (this.InvokeRequired)
				this.Invoke(new GeneralTestForm.InvokeDelegateStringBool(Add_To_Burn_Process), new object[] { str, newLine });
			else
			{
				if (newLine)
					str += Environment.NewLine;
				this.txtGlobalDetails.AppendText(str);
			}
		}
		
		private void Add_To_Incoming_Data(string str)
		{
			Add_To_Incoming_Data(str, false);
		}
		
		private void Add_To_Incoming_Data(string str, bool newLine)
		{
			if (this.InvokeRequired)
				this.Invoke(new GeneralTestForm.InvokeDelegateStringBool(Add_To_Incoming_Data), new object[] { str, newLine });
			else
			{
				if (newLine)
					str += Environment.NewLine;
				// Writes to the same box as Add_To_Burn_Process, so console output and progress
				// messages interleave in arrival order.
				this.txtGlobalDetails.AppendText(str);
			}
		}
		
		private void OnDataReceive(byte[] data)
		{
			try
			{
				if (data == null)
					return;

				if (data.Length == 0)
					return;
				
				// Any non-empty chunk counts as line activity and restarts the silence count.
				m_nSilence_Counter = 0;

				lock (m_arData_Log)
				{
					// The log is capped. Once it holds more than 524,288 bytes it is cleared
					// before the next append, whether or not logging is on.
					if (m_arData_Log.Count > 1024 * 512)
						m_arData_Log.Clear();
					
					if (m_bLog_Data)
						m_arData_Log.AddRange(data);
				}

				data = Replase_End_Of_Line(data);
				string str = Encoding.ASCII.GetString(data);
				int nStart_NULL_Index;
				while ((nStart_NULL_Index = str.IndexOf('\0')) >= 0)
					str = str.Remove(nStart_NULL_Index, 1);
				
				Add_To_Incoming_Data(str);

				// Matching runs on the accumulated buffer, not the single chunk. m_Event is set
				// once the string occurs anywhere in it.
				if (m_str_Sync_String != "")
				{
					m_str_Prev_Sync_String_Buffer.Append(str);
					if (m_str_Prev_Sync_String_Buffer.ToString().IndexOf(m_str_Sync_String) >= 0)
						m_Event.Set();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Works on a copy and leaves CR LF pairs untouched. The flag is set after an LF. If a CR
		/// that is not followed by LF comes right after an LF, the pair is rewritten as CR LF. For
		/// example, 'a',10,13,'b' becomes 'a',13,10,'b'. A lone CR or lone LF stays as it is.
		/// </summary>
		private byte[] Replase_End_Of_Line(byte[] data)
		{
			int index;
			bool bLastWas_13 = false;
			byte[] res = (byte[])data.Clone();
			for ( index = 0 ; index < res.Length ; index++ )
			{
				if (res[index] == (byte)13)
				{
					if (index < (res.Length - 1))
					{
						if (res[index + 1] == (byte)10)
						{
							index++;
							bLastWas_13 = false;
							continue;
						}
					}

					if (bLastWas_13)
					{
						res[index - 1] = (byte)13;
						res[index] = (byte)10;
					}
					bLastWas_13 = false;
				}
				else if (res[index] == 10)
				{
					bLastWas_13 = true;
				}
				else
					bLastWas_13 = false;
			}

			return res;
		}

		private void ErrorMessageCallback(string msg)
		{
			// The serial layer calls this off the UI thread, so the message box is shown through
			// Invoke.
			this.Invoke(new GeneralTestForm.InvokeDelegateString(ShowErrorAtDataReceiveMessage), new object[] { msg });
		}
		
		private void ShowErrorAtDataReceiveMessage(string msg)
		{
			MessageBox.Show(msg, "Error at data receive", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		private void timerLine_Silense_Tick(object sender, EventArgs e)
		{
			// Does nothing while no silence wait is active, that is, while m_nSilence_Time is -1.
			if (m_nSilence_Time < 0)
				return;
			
			m_nSilence_Counter += this.timerLine_Silense.Interval;

			if (m_nSilence_Counter >= m_nSilence_Time)
				m_Line_Silence_Event.Set();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerLine_Silense = new System.Windows.Forms.Timer(this.components);
			this.groupBoxTestResult.SuspendLayout();
			this.panelTestText.SuspendLayout();
			this.SuspendLayout();
			//
			// timerLine_Silense
			//
			this.timerLine_Silense.Tick += new System.EventHandler(this.timerLine_Silense_Tick);
			// 
			// IMX8_Debug_COM_Test
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.Name = "IMX8_Debug_COM_Test";
			this.groupBoxTestResult.ResumeLayout(false);
			this.groupBoxTestResult.PerformLayout();
			this.panelTestText.ResumeLayout(false);
			this.panelTestText.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
