using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;

namespace ATP.Tests
{
	/// <summary>
	/// Summary description for CanBus_Test.
	/// </summary>
	public class CanBus_Test : ParameterizedListTestForm
	{
		#region Constants

		/// <summary>
		/// Number of frames sent per channel, and the exact number of echoes required back.
		/// </summary>
		private const int ATP_RXTX_FIFO_MEMBERS = 100;
		private const float MESSAGE_INTERVAL = 1;

		private const uint CAN_BUS_MSG_ID = 0x201;

		#endregion

		#region Members
		/// <summary>
		/// Even-numbered frames carry this pattern and odd-numbered ones all zeros. The check after
		/// receiving picks the expected data by the same parity, so both must change together.
		/// </summary>
		private byte[] CAN_MSG_55 = new byte[] { 0x55, 0xAA, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 };
		private byte[] CAN_MSG_00 = new byte[8];

		// bool flag to check if Canbus is already Initilized. We do not want to re initilize for every test.
		bool m_bCanbusInitialized = false;
		#endregion

		#region "Windows Form Designer generated code"
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CanBus_Test()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SetTestName("CAN-BUS Communication Test");

			m_strTestText = "1.  חבר מתאם USB to CAN BUS 120 Ohm לכניסת CAN BUS A בצב\"ד." + Environment.NewLine +
				"2.  לחץ על כפתור 'Start Test' בתוכנת ה - ATP." + Environment.NewLine +
				"3.  וודא שהבדיקה עברה בהצלחה." + Environment.NewLine +
				"4.  בצע סעיפים 1-3 עבור ערוץ: 'CAN-BUS-B'." + Environment.NewLine +
				"5.  בסיום נתק את מחבר USB to CAN BUS 120Ohm מהצב\"ד.";

			m_arParameters.Add(new ParameterStruct("CAN-BUS-A"));
			m_arParameters.Add(new ParameterStruct("CAN-BUS-B"));
			
			txtGlobalDetails.Visible = true;
			lblGlobalDetails.Visible = true;
		}//Constructor




		#endregion

		/// <summary>
		/// Closes the PC adapter only if this form opened it, and clears the flag so the next run
		/// initializes it again.
		/// </summary>
		public override void TestUnLoad()
		{
			// Parent class
			base.TestUnLoad();

			// Unload Canbus connection
			if (m_bCanbusInitialized)
			{
				try
				{
					PCAN_USB.Close();
					m_bCanbusInitialized = false;
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}	//catch
			}	//if (m_bCanbusInitialized)
		}//TestUnLoad

		protected override void Thread_Function()
		{
			try
			{
				Can_Bus_Test();
			}	//try
			catch
			{
				throw;
			}	//catch
		}//Thread_Function



		#region Test functions



		private void Can_Bus_Test()
		{
			try
			{
				// Start Echo test on Can A
				int paramIndex = 0;
				Can_Bus_Echo_Test(ref paramIndex, true);
				// The operator moves the adapter between the two calls. Channel A is tested first,
				// then B, with paramIndex carried across.
				ShowMessageBox("העבר את מתאם התקשורת USB to CAN-BUS לכניסת 'CAN-BUS-B' בצב\"ד." + Environment.NewLine +
					"לחץ OK להמשך.", "Can Bus Test", System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);

				// Start Echo test on Can B
				Can_Bus_Echo_Test(ref paramIndex, false);

				// Update pass/fail.
				UpdateTestStatus();
			}	//try
			catch
			{
				throw;
			}
		}	//Can_Bus_Test



		/// <summary>
		/// A received frame copied out of the read buffer; the data array is cloned so the stored
		/// bytes stay as received.
		/// </summary>
		public class Can_Messge_Replay
		{
			public uint Msg_ID;
			public byte[] Msg_Data;
			public Can_Messge_Replay(uint msg_ID, byte[] msg_Data)
			{
				Msg_ID = msg_ID;
				Msg_Data = (byte[])msg_Data.Clone();
			}
		}	//class Can_Messge_Replay



		/// <summary>
		/// paramIndex selects the parameter to record and is advanced once per recorded result, so
		/// the second call writes CAN-BUS-B. The early returns taken when m_bThreadRun is cleared
		/// record nothing and leave paramIndex unchanged.
		/// </summary>
		private void Can_Bus_Echo_Test(ref int paramIndex, bool canA)
		{
			Stopwatch sw = new Stopwatch();
			try
			{
				SerialCommunication.ComError ATPComError;
				PCAN_USB.TPCANMsg Message;  // A CAN Message structure
				uint iBuffer;
				byte[] atpReturnMessage;

				long lFreq = Stopwatch.Frequency;
				long lFreqMs = lFreq / 1000;
				// Send slot length in Stopwatch ticks. With a Frequency of 10,000,000, lFreqMs is
				// 10,000 and a 1 ms slot is 10,000 ticks, so the 100 frames take at least 100 ms.
				long lSendTimeIntervalTicks = (long)(MESSAGE_INTERVAL * lFreqMs);

				List<Can_Messge_Replay> ReceivedMessgaes = new List<Can_Messge_Replay>();

				// Init CAN BUS on ATP
				SendBcomMessage(COM_ATP_ON, true, out ATPComError);
				if (ATPComError != SerialCommunication.ComError.NoError)
				{
					throw new Exception("Communication error: " + ATPComError.ToString());
				}	//if (ATPComError != SerialCommunication.ComError.NoError)

				// Wait for response
				Thread.Sleep(100);

				// Stop echo test
				SendBcomMessage(COM_STOP_CAN_ECHO, true, out ATPComError);

				// Wait for response
				Thread.Sleep(100);

				// Start canbus echo
				SendBcomMessage(COM_START_CAN_ECHO, true, out ATPComError);
				if (ATPComError != SerialCommunication.ComError.NoError)
				{
					throw new Exception("Communication error: " + ATPComError.ToString());
				}	//if (ATPComError != SerialCommunication.ComError.NoError)

				// Wait for response
				Thread.Sleep(100);

				// Send measure command

				if (canA)
					SendBcomMessage(COM_CAN_A_TEST, true, out ATPComError);
				else
					SendBcomMessage(COM_CAN_B_TEST, true, out ATPComError);
				if (ATPComError != SerialCommunication.ComError.NoError)
				{
					throw new Exception("Communication error: " + ATPComError.ToString());
				}	//if (ATPComError != SerialCommunication.ComError.NoError)

				// Wait for response
				Thread.Sleep(100);

				if (!m_bThreadRun)
					return;

				////////////// Send messages

				if (!m_bCanbusInitialized)
				{
					// Init CAN in PC
					iBuffer = PCAN_USB.Init(284, 0);
					if (iBuffer != PCAN_USB.PCAN_ERROR_OK)
					{
						ShowErrorMessageBox("Error at Init CAN.  Error # 0x" + iBuffer.ToString("X"));
						m_arParameters[paramIndex].paramStatus = TestStatus.Fail;
						UpdateValues(paramIndex);
						paramIndex++;
						return;
					}	//if (iBuffer != PCAN_USB.PCAN_ERROR_OK)

					//Reset all errors register
					PCAN_USB.ResetClient();

					// Set only after a successful Init, so a failed Init is tried again on the
					// next run. The adapter stays open between runs until TestUnLoad.
					m_bCanbusInitialized = true;
				}	//if its the first time the test was executed
				else
				{
					//Reset all errors register
					PCAN_USB.ResetClient();
				}	// else

				if (!m_bThreadRun)
					return;
				
				// Mark testing
				UpdateTesting(paramIndex);
				Thread.Sleep(150);

				// Get any input messages the PC had received until this moment, to clear the PC buffer
				do
				{
					// Frames already queued on the PC are discarded so only echoes of this run are
					// counted. Any read result other than OK or empty aborts.
					iBuffer = PCAN_USB.Read(out Message);
					if (iBuffer == PCAN_USB.PCAN_ERROR_OK) //Not read all messeges
					{
						continue;
					}	//if (iBuffer == PCAN_USB.PCAN_ERROR_OK)  //Not read all messeges
					else
					{
						if (iBuffer == PCAN_USB.PCAN_ERROR_QRCVEMPTY)
							break;
						else
						{
							throw new Exception("CAN bus error: Error # 0x" + iBuffer.ToString("X"));
						}	// else
					}	//else
				}
				while (!Convert.ToBoolean(iBuffer & PCAN_USB.PCAN_ERROR_QRCVEMPTY));

				if (!m_bThreadRun)
					return;

				// Send parameters (ATP_RXTX_FIFO_MEMBERS messeges)
				int i;
				for (i = 0; i < ATP_RXTX_FIFO_MEMBERS; i++)
				{
					// The stopwatch times one slot per frame and is reset after it.
					sw.Start();
					if (i % 2 == 0)
					{
						// Send message with data
						Send_Can_Bus_Message(CAN_BUS_MSG_ID, CAN_MSG_55);
					}	//if
					else
					{
						// Send message without data
						Send_Can_Bus_Message(CAN_BUS_MSG_ID, CAN_MSG_00);
					}	// else

					// The slot is spent reading, so echoes are collected while sending instead of
					// piling up; an empty queue just keeps the wait going.
					while (sw.ElapsedTicks < lSendTimeIntervalTicks)
					{
						iBuffer = PCAN_USB.Read(out Message);
						if (iBuffer == PCAN_USB.PCAN_ERROR_OK) //Not read all messeges
						{
							if (Message.MSGTYPE == PCAN_USB.PCAN_MESSAGE_STANDARD)
							{
								ReceivedMessgaes.Add(new Can_Messge_Replay(Message.ID, Message.DATA));
							}	//if (Message.MSGTYPE == PCAN_USB.PCAN_MESSAGE_STANDARD)
							else
							{
								m_arParameters[paramIndex].paramStatus = TestStatus.Fail;
								UpdateValues(paramIndex);
								paramIndex++;

								SetFail(true);
								throw new Exception("CAN bus error: Illegal message type received. 'Extended' messege type recieved.");
							}	// else
						}	//if (iBuffer == PCAN_USB.PCAN_ERROR_OK)  //Not read all messeges
						else
						{
							if (iBuffer == PCAN_USB.PCAN_ERROR_QRCVEMPTY)
								continue;
							else
							{
								throw new Exception("CAN bus error: Error # 0x" + iBuffer.ToString("X"));
							}	// else
						}	//else
					}	//while
					sw.Reset();
				}		//for i

				sw.Reset();
				// Keep collecting messages until the receive queue is empty and at least 150 ms have passed.
				sw.Start();
				if (!m_bThreadRun)
					return;
				// Keeps reading while the last read returned a frame, or until 150 ms have passed,
				// so late echoes are still counted. It ends only on an empty read after that time.
				do
				{
					iBuffer = PCAN_USB.Read(out Message);
					if (iBuffer == PCAN_USB.PCAN_ERROR_OK) //Not read all messeges
					{
						// A non-standard frame fails this channel, advances paramIndex and throws,
						// which ends the whole test.
						if (Message.MSGTYPE == PCAN_USB.PCAN_MESSAGE_STANDARD)
						{
							ReceivedMessgaes.Add(new Can_Messge_Replay(Message.ID, Message.DATA));
						}	//if (Message.MSGTYPE == PCAN_USB.PCAN_MESSAGE_STANDARD)
						else
						{
							m_arParameters[paramIndex].paramStatus = TestStatus.Fail;
							UpdateValues(paramIndex);
							paramIndex++;

							SetFail(true);
							throw new Exception("CAN bus error: Illegal message type received. 'Extended' messege type recieved.");
						}	// else
					}	//if (iBuffer == PCAN_USB.PCAN_ERROR_OK)  //Not read all messeges
					else
					{
						if (iBuffer == PCAN_USB.PCAN_ERROR_QRCVEMPTY)
							continue;
						else
						{
							throw new Exception("CAN bus error: Error # 0x" + iBuffer.ToString("X"));
						}	// else
					}	//else
				}
				while (!(Convert.ToBoolean(iBuffer & PCAN_USB.PCAN_ERROR_QRCVEMPTY)) || sw.ElapsedMilliseconds < 150);

				sw.Stop();

				// Check for count of received messages
				if (ReceivedMessgaes.Count != ATP_RXTX_FIFO_MEMBERS)
				{
					// Any count other than exactly ATP_RXTX_FIFO_MEMBERS fails, more as well as
					// fewer, and the data is then not compared.
					AddToGlobalDetails("Test fail. Received only " + ReceivedMessgaes.Count + " of " + ATP_RXTX_FIFO_MEMBERS + " messages!");
					m_arParameters[paramIndex].paramStatus = TestStatus.Fail;
					UpdateValues(paramIndex);
					paramIndex++;
					return;
				}	//if (ReceivedMessgaes.Count != ATP_RXTX_FIFO_MEMBERS)

				bool passTest = true;

				// Loop to chack every message if:
				// * Same size
				// * Same data
				for (i = 0; i < ATP_RXTX_FIFO_MEMBERS; i++)
				{
					// Assumes echoes arrive in the order they were sent.
					if (i % 2 == 0)
						atpReturnMessage = CAN_MSG_55;
					else
						atpReturnMessage = CAN_MSG_00;

					// Check data size
					if (ReceivedMessgaes[i].Msg_Data.Length != atpReturnMessage.Length)
					{
						AddToGlobalDetails("Error at message #" + i + ". Received data size is different than required (" + ReceivedMessgaes[i].Msg_Data.Length +
							" instead of " + atpReturnMessage.Length + ")!");
						passTest = false;
						// A size mismatch is logged and checking moves on, so every bad frame is
						// reported. Within a frame only the first differing byte is logged.
						continue;
					}	//if (ReceivedMessgaes[i].Msg_Data.Length != atpReturnMessage.Length)

					// Check every byte
					for (int j = 0; j < atpReturnMessage.Length; j++)
					{
						// Compare
						if (atpReturnMessage[j] != ReceivedMessgaes[i].Msg_Data[j])
						{
							AddToGlobalDetails("Error at message #" + i + ". Wrong data received!" + Environment.NewLine +
								"Send   : " + Bytes_Array_To_String(atpReturnMessage) + Environment.NewLine +
								"Recieve: " + Bytes_Array_To_String(ReceivedMessgaes[i].Msg_Data));
							passTest = false;
							break;
						}	//if (atpReturnMessage[j] != ReceivedMessgaes[i].Msg_Data[j])
					}	// for
				}	//for i

				if (passTest)
					m_arParameters[paramIndex].paramStatus = TestStatus.Pass;
				else
					m_arParameters[paramIndex].paramStatus = TestStatus.Fail;
				UpdateValues(paramIndex);
				paramIndex++;
			}	//try
			catch
			{
				throw;
			}
			finally
			{
				sw.Stop();
			}
		}	//Can_Bus_Echo_Test


		private void Send_Can_Bus_Message(uint id, byte[] data)
		{
			// Check that the data length isn't higher than 8 bytes
			if (data.Length > 8)
			{
				// Classic CAN frames carry at most 8 data bytes; LEN is set from data.Length and
				// relies on this bound.
				throw new Exception("Canbus message data size is more than 8 bytes!");
			}	//if (data.Length > 8)

			uint iBuffer;
			PCAN_USB.TPCANMsg CANMsg = new PCAN_USB.TPCANMsg();
			CANMsg.MSGTYPE = PCAN_USB.PCAN_MESSAGE_STANDARD;
			// We give to the CAN message a new ID
			CANMsg.ID = id;
			// We insert the data bytes
			CANMsg.DATA = new byte[data.Length];
			data.CopyTo(CANMsg.DATA, 0);
			// We define the Length of the message
			CANMsg.LEN = (byte)data.Length;


			// The message is sent to the CAN Bus
			iBuffer = PCAN_USB.Write(ref CANMsg);
			if (iBuffer != PCAN_USB.PCAN_ERROR_OK)
			{
				throw new Exception("Error at Write to CAN.  Error # 0x" + iBuffer.ToString("X"));
			}	//if (iBuffer != PCAN_USB.PCAN_ERROR_OK)
		}	//Send_Can_Bus_Message



		/// <summary>
		/// Formats bytes as hex, e.g. { 0x55, 0xAA } gives "0x55, 0xAA"; an empty array gives "".
		/// </summary>
		private string Bytes_Array_To_String(byte[] data)
		{
			string retVal = "";
			for (int i = 0; i < data.Length; i++)
			{
				if (i == 0)
					retVal += "0x" + data[i].ToString("X2");
				else
					retVal += ", 0x" + data[i].ToString("X2");
			}	//for i

			return retVal;
		}	//Bytes_Array_To_String


		#endregion

		#region Dispose
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">boolean value</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTestResult.SuspendLayout();
			this.SuspendLayout();

			// 
			// CanBus_Test
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8, 16);
			this.Name = "CanBus_Test";
			this.groupBoxTestResult.ResumeLayout(false);
			this.groupBoxTestResult.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}	//public class CanBus_Test
}	//namespace ATP.Tests
