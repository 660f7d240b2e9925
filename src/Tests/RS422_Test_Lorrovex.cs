/*
 * Tests RS-422 channels by sending one BCOM command per channel and reading byte 1 of the reply.
 * With the loopback switch on it must be 0x03, and after the switch is turned off it must be 0x01.
 * The first four parameters at most form the RS-422-CH1 group and the rest form RS-422-CH2, and
 * each group gets its own switch prompts and send passes. In loopback-only mode the second pass is
 * skipped, and only the 0x03 result decides. Callers can replace the default five-channel list
 * with CreateChannelsList followed by AddChannelToList.
 */
using System;
using System.Windows.Forms;
using ATP;
using SerialCommunication;
using BcomProtocol;

namespace ATP.Tests
{
	public class RS422_Test_Lorrovex : ParameterizedListTestForm
	{
		private const byte LOOP_BACK_OK = 0x03;			// Loop Back OK
		private const byte NO_LOOP_BACK = 0x1;			// No Loop back
		private const int RESPONSE_INDEX = 1;			// Second byte is the response
	
		/// <summary>
		/// Command per parameter. Position i must match the i-th ParameterStruct that
		/// Constructor_Function adds.
		/// </summary>
		byte[][] m_arMessages = new byte[][]
								{
									GeneralTestForm.COM_UART_422_1__TST_FPGA_IP1_TO_422_A,
									GeneralTestForm.COM_UART_422_1__TST_FPGA_IP2_TO_422_A,
									GeneralTestForm.COM_UART_422_1__TST_FPGA_IP3_TO_422_A,
									GeneralTestForm.COM_UART_422_1__TST_407_UART5_TO_422_A,
									
									GeneralTestForm.COM_UART_422_2__TST_407_UART5_TO_422_B,
								};

		/// <summary>
		/// When false, no switch prompts are shown, and the switches must already be in the right
		/// state for each pass.
		/// </summary>
		bool m_bShowMessages = true;
		bool m_bCheckWithLoopbackOnly = false;
        /// <summary>
        /// Reply timeout in milliseconds for every command sent by Check422_Lorrovex.
        /// </summary>
        int m_nTimeout = 3 * 1000;

        /// <summary>
        /// A non-empty value replaces the built-in switch prompt. The matching disconnect text
        /// works the same way.
        /// </summary>
        public string m_strConnectLoopback = "";
        public string m_strDisconnectLoopback = "";

		private System.ComponentModel.IContainer components = null;

		public RS422_Test_Lorrovex()
		{
			InitializeComponent();
			
			Constructor_Function();
		}

        public RS422_Test_Lorrovex(bool showMesages, bool checkWithLoopbackOnly)
		{
			InitializeComponent();

			m_bCheckWithLoopbackOnly = checkWithLoopbackOnly;
			m_bShowMessages = showMesages;

			Constructor_Function();
		}
		
		private void Constructor_Function()
		{
			SetTestName("RS422 Communication");

			m_strTestText = "";
			
			m_arParameters.Add(new ParameterStruct("RS-422-CH1 - FPGA_IP1"));
			m_arParameters.Add(new ParameterStruct("RS-422-CH1 - FPGA_IP2"));
			m_arParameters.Add(new ParameterStruct("RS-422-CH1 - FPGA_IP3"));
			m_arParameters.Add(new ParameterStruct("RS-422-CH1 - 407_UART5"));
			
			m_arParameters.Add(new ParameterStruct("RS-422-CH2 - 407_UART5"));

            // This runs after the parameters are added, because the instruction text names
            // m_arParameters[0].
            if (ATP.frmMainATPForm.ATP_RIGHT_TO_LEFT)
            {
                this.m_strTestText = "1.  חבר \"LOOPBACK\" לערוץ  '" + this.m_arParameters[0].paramName + "' בצב\"ד." + Environment.NewLine +
                "2.  לחץ על הכפתור 'Start Test' ופעל על פי ההוראות שיופיעו על המסך." + Environment.NewLine +
                "3.  וודא שכל הערוצים עברו את הבדיקה בהצלחה!";
            }
            else
            {
                this.m_strTestText = "1)  Connect a loopback connector to '" + this.m_arParameters[0].paramName + "' port in the T.E." + Environment.NewLine +
                "2)  Press the 'Start Test' button and continue by the software orders." + Environment.NewLine +
                "3)  Verify all channel passed!";
            }
		}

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

        public void CreateChannelsList(int numberOfChannels)
        {
            // Clears the parameters and sizes a fresh command array. Each AddChannelToList call
            // stores its command at the current parameter count, so command and parameter stay
            // paired. Calling it more than numberOfChannels times throws IndexOutOfRangeException.
            this.m_arParameters.Clear();
            this.m_arMessages = new byte[numberOfChannels][];
        }

        public void AddChannelToList(ParameterStruct channel, byte[] command)
        {
            this.m_arMessages[m_arParameters.Count] = command;
            this.m_arParameters.Add(channel);
        }

		private void Check422()
		{
			try
			{
				// With the default five parameters, CH1 covers indices 0 to 3 and CH2 covers index
				// 4 alone. With three parameters, only CH1 runs, covering all three.
				int cnt = Math.Min(4, m_arParameters.Count);
				Check422_Lorrovex(0, cnt, "RS-422-CH1");
				if (m_arParameters.Count > cnt)
					Check422_Lorrovex(cnt, m_arParameters.Count - cnt, "RS-422-CH2");

				UpdateTestStatus();
			}
			catch
			{
				throw;
			}
		}

		private void Check422_Lorrovex(int start_Index, int cnt, string channel_Name)
		{
			try
			{
				ComError err;
				byte[] res;

				int i;
				ParameterStruct param;

				// Per channel, [0] holds the loopback-pass result and [1] holds the
				// no-loopback-pass result.
				bool[][] bRes = new bool[cnt][];
				for (i = 0 ; i < cnt ; i++)
					bRes[i] = new bool[2];

				#region Update UI
				if (m_bThreadRun == false)
					return;
				UpdateTesting(start_Index);
				#endregion

                if (m_bShowMessages)
                {
                    if (m_strConnectLoopback == "")
                    {
                        if (ATP.frmMainATPForm.ATP_RIGHT_TO_LEFT)
                            this.ShowMessageBox("הרם מפסק " + channel_Name + "' בצב\"ד." + Environment.NewLine + "לחץ OK להמשך.", channel_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        else
                            this.ShowMessageBox("Activate " + channel_Name + " switch in test equipment" + Environment.NewLine + "Press OK to continue.", channel_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                    else
                        this.ShowMessageBox(m_strConnectLoopback + Environment.NewLine + "Press OK to continue.", channel_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }

				// Send messages
				if (m_bThreadRun == false)
					return;

				for (i = 0 ; i < cnt ; i++)
				{
                    // Any communication error or reply shorter than two bytes throws, which ends
                    // the whole test before this group's results are written.
                    res = SendBcomMessage(m_arMessages[start_Index + i], true, m_nTimeout, out err);


					if (m_bThreadRun == false)
						return;

					if (err != ComError.NoError)
						throw new Exception("Communication error: " + err.ToString());

					res = Bcom.GetMessage_Byte(res);
					if (res.Length < 2)
						throw new Exception("Communication error: Message corrupted");

					// Any reply value other than LOOP_BACK_OK counts as a failure for this pass.
					if (res[RESPONSE_INDEX] == LOOP_BACK_OK)
						bRes[i][0] = true;
					else
						bRes[i][0] = false;
				}

				if (m_bCheckWithLoopbackOnly == false)
				{
					if (m_bShowMessages)
					{
                        if (m_strDisconnectLoopback == "")
                        {
                            if (ATP.frmMainATPForm.ATP_RIGHT_TO_LEFT)
                                this.ShowMessageBox("הורד מפסק " + Environment.NewLine + "לחץ OK להמשך.", channel_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            else
                                this.ShowMessageBox("Deactivate " + channel_Name + " switch in test equipment" + Environment.NewLine + "Press OK to continue.", channel_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                        else
                            this.ShowMessageBox(m_strDisconnectLoopback + Environment.NewLine + "Press OK to continue.", channel_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					}
					
					// Send messages
					for (i = 0 ; i < cnt ; i++)
					{
                        res = SendBcomMessage(m_arMessages[start_Index + i], true, m_nTimeout, out err);

						if (m_bThreadRun == false)
							return;

						if (err != ComError.NoError)
							throw new Exception("Communication error: " + err.ToString());
						
						res = Bcom.GetMessage_Byte(res);
						if (res.Length < 2)
							throw new Exception("Communication error: Message corrupted");
						
						// Here only NO_LOOP_BACK counts, which shows the channel stops echoing
						// once the switch is off.
						if (res[RESPONSE_INDEX] == NO_LOOP_BACK)
							bRes[i][1] = true;
						else
							bRes[i][1] = false;
					}
				}


				// Update results
				for (i = 0 ; i < cnt ; i++)
				{
					// Results are written only after both passes, so an abort partway through
					// leaves this group's statuses unchanged.
					param = m_arParameters[start_Index + i];

					if (m_bCheckWithLoopbackOnly == false)
					{
						// A channel passes only if it answered correctly in both switch states.
						if (bRes[i][0] && bRes[i][1])
							param.paramStatus = TestStatus.Pass;
						else
							param.paramStatus = TestStatus.Fail;
					}
					else
					{
						if (bRes[i][0])
							param.paramStatus = TestStatus.Pass;
						else
							param.paramStatus = TestStatus.Fail;
					}

                    // Refreshes each row by its absolute index, so CH2 rows start after the CH1
                    // count.
                    UpdateValues(start_Index + i);
				}
			}
			catch
			{
				throw;
			}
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
			this.groupBoxTestResult.SuspendLayout();
			this.SuspendLayout();
			// 
			// RS422_Test_Lorrovex
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.Name = "RS422_Test_Lorrovex";
			this.groupBoxTestResult.ResumeLayout(false);
			this.groupBoxTestResult.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
