/*
 * Verifies the EDID stored in the unit against a 128-byte reference file by reading it back
 * through an external Kramer DVI pattern generator on its own serial port. Thread_Function runs
 * Check_EDID, which loads the file, sends one get-EDID request and collects 64 fixed-size
 * responses. It validates those responses and reassembles their payloads into a 512-byte image. It
 * then sets two parameters: the first 128 bytes must equal the file, and the remaining 384 bytes
 * must all be 0xFF. The shared Kramer port's read timeout and receive protocol are changed for the
 * raw read and restored afterwards, including on failure.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Kramer_Controler;

namespace ATP.Tests
{
    /// <summary>
    /// Summary description for EDID_Verify_Test.
    /// </summary>
    public class EDID_Verify_Test_Kramer : ParameterizedListTestForm
    {
        /// <summary>
        /// The reference file must be exactly this size. The value also ends the range compared in
        /// the first check and starts the 0xFF check.
        /// </summary>
        private const int EDID_DATA_SIZE = 128;
        /// <summary>
        /// Used only to size the raw receive buffer at 2 × 2048 = 4096 bytes, well above the 1472
        /// bytes expected.
        /// </summary>
        private const int EEPROM_SIZE = 2048;
        /// <summary>
        /// Size of the reassembled image; 64 groups of 8 bytes fill it exactly.
        /// </summary>
        private const int MAX_KRAMER_EDID_DATA_SIZE = 512;

        /// <summary>
        /// Each response is 23 raw bytes and 64 are expected, 1472 bytes in total.
        /// </summary>
        private const int GET_EDID_RET_MESSAGE_LEN = 23;
        private const int GET_EDID_RET_NUMBER_OF_MESSAGES = 64;

        /// <summary>
        /// File name relative to the application startup folder, set once by the constructor.
        /// </summary>
        private readonly string EDID_FILE_NAME = "";
        //================================================================================
        public EDID_Verify_Test_Kramer(string edid_File_Name)
        {
            InitializeComponent();

            EDID_FILE_NAME = edid_File_Name;

            SetTestName("EDID Verify Test");

            m_strTestText = "1.  Connect a Kramer 840Hxl DVI Pattern Generator to the \"DVI IN\" entry in the T.E." + Environment.NewLine +
                "2.  Connect the Kramer 840Hxl DVI Pattern Generator to a free COM Port of the PC (NOT the com port being used" + Environment.NewLine +
                "        by the ATP program)." + Environment.NewLine +
                "3.  Press on the \"Verify EDID\" button in the ATP software." + Environment.NewLine +
                "4.  Verify that the verification test passed successful by verifying the appearance of \"success\" message at the end of the process."
                + Environment.NewLine +
                Environment.NewLine + "-  If and only if all abovementioned conditions are fully met, then the test result is \"PASS\"." + Environment.NewLine + "       " +
                "Otherwise, the test result should be \"FAIL\"." + Environment.NewLine + "-  Proceed to the next test.";

            // Order matters: Check_EDID sets index 0 from the file comparison and index 1 from the
            // 0xFF check.
            m_arParameters.Add(new ParameterStruct("EDID Data Correct"));

            m_arParameters.Add(new ParameterStruct("Empty space in EEPROM is 0xFF"));

            m_strStartButtonText = "Verify EDID";
        }
        //================================================================================
        public override void InitializeTest()
        {
            base.InitializeTest();
        }
        //================================================================================
        protected override void Thread_Function()
        {
            try
            {
                Check_EDID();
            }
            catch
            {
                throw;
            }
        }
        //================================================================================
        private void Check_EDID()
        {
            try
            {
                #region Read data from file
                string app_Folder = Application.StartupPath;
                // Appends a separator when the startup path lacks a trailing backslash, so the
                // file name joins into a full path.
                if (!app_Folder.EndsWith("\\"))
                    app_Folder += Path.DirectorySeparatorChar;

                if (!File.Exists(app_Folder + EDID_FILE_NAME))
                    throw new Exception("Can't find the EDID file: '" + EDID_FILE_NAME + "'.");
                FileStream file = new FileStream(app_Folder + EDID_FILE_NAME, FileMode.Open, FileAccess.Read);
                byte[] file_edid;
                try
                {
                    // A reference file of any other length aborts before the serial port is
                    // touched. The stream is closed in the finally block either way.
                    if (file.Length != EDID_DATA_SIZE)
                        throw new Exception("EDID file size is incorrect. Need to be " + EDID_DATA_SIZE + " bytes!");
                    file_edid = new byte[file.Length];
                    file.Read(file_edid, 0, file_edid.Length);
                }
                finally
                {
                    file.Close();
                }
                #endregion

                SerialCommunication.ComError commError;
                byte[] bytesReadTemp;
                byte[] bytesRead = new byte[MAX_KRAMER_EDID_DATA_SIZE];
                bool bSame;
                int nCurentParamNum = 0;
                int EDID_Init_Position = 0;
                int GroupNumStart = 0;

                #region Get EDID from unit

                byte[] fromSerial = new byte[2 * EEPROM_SIZE];
                int nBytesRead = 0;

                // Returns without setting any parameter if the test thread has already been
                // stopped.
                if (!m_bThreadRun)
                    return;

                UpdateTesting(nCurentParamNum);

                // Locates the pattern generator's port. A non-null status string is logged to the
                // details box.
                string status = DVI_In_Test.Find_Kramer_DVI_Bar_Com();
                if (status != null)
                    AddToGlobalDetails(status + Environment.NewLine);


                // Send a message to Kramer DVI Pattern Generator to get EDID data, one after another until reaches 512 bytes (256x2)
                byte[] cmdGetMonitorEDID = Kramer_Serial_Protocol.Get_Monitor_EDID();
                // The receive protocol is set to None for this request while the reply is read raw
                // from the port below. Both the protocol and the timeout are put back after
                // reading and again in the finally block.
                DVI_In_Test.m_Kramer_SerialCom.m_bReceiveProtocol = SerialCommunication.Communication_Protocol.None;
                bytesReadTemp = DVI_In_Test.m_Kramer_SerialCom.SendRegularMessage(cmdGetMonitorEDID, false, out commError);

                if (commError != 0)
                    throw new Exception("Communication error: " + commError.ToString());

                // Each Read waits up to 2.5 seconds for data. On timeout SerialPort.Read throws
                // TimeoutException, the empty catch ends the loop, and the byte-count check below
                // decides the outcome.
                DVI_In_Test.m_Kramer_SerialCom.m_SerialPort.ReadTimeout = 2500;	//2.5 sec

                int TotalBytesToRead = GET_EDID_RET_MESSAGE_LEN * GET_EDID_RET_NUMBER_OF_MESSAGES;
                try
                {
                    // Reads accumulate at the current offset and may ask for all the remaining
                    // buffer space, so bytes past 1472 can arrive; they are ignored.
                    while (nBytesRead < TotalBytesToRead)
                    {
                        //Read from the serial port
                        nBytesRead += DVI_In_Test.m_Kramer_SerialCom.m_SerialPort.Read(
                            fromSerial,
                            nBytesRead,
                            fromSerial.Length - nBytesRead);
                    }
                }
                catch
                {
                }
                DVI_In_Test.m_Kramer_SerialCom.m_SerialPort.ReadTimeout = DVI_In_Test.m_Kramer_SerialCom.MESSAGE_TIMEOUT;
                DVI_In_Test.m_Kramer_SerialCom.m_bReceiveProtocol = SerialCommunication.Communication_Protocol.Regular;

                if (nBytesRead < TotalBytesToRead) // Not enough data
                    throw new Exception("Communication error: Not enough data read from unit.");

                EDID_Init_Position = 0;
                // Splits the buffer into consecutive 23-byte messages, where message i starts at
                // 23 × i (e.g. message 2 at byte 46). Each message must pass Check_Response, carry
                // an 18-byte payload and report group number i, so groups must arrive in order 0
                // to 63.
                for (int i = 0; i < GET_EDID_RET_NUMBER_OF_MESSAGES; i++)
                {
                    bytesReadTemp = new byte[GET_EDID_RET_MESSAGE_LEN];
                    Array.Copy(fromSerial, EDID_Init_Position, bytesReadTemp, 0, GET_EDID_RET_MESSAGE_LEN);
                    EDID_Init_Position += GET_EDID_RET_MESSAGE_LEN;
                    commError = Kramer_Serial_Protocol.Check_Response(bytesReadTemp, 253, false);
                    if (commError != 0)
                        throw new Exception("Communication error: " + commError.ToString());

                    Display_Response(bytesReadTemp);

                    bytesReadTemp = Kramer_Serial_Protocol.Get_Data(bytesReadTemp);
                    if (bytesReadTemp.Length != 18)
                        throw new Exception("Message Corrupted: Wrong data size! Required: "
                            + 18 + " bytes, Received: " + bytesReadTemp.Length + " bytes.");

                    Kramer_Serial_Protocol.EDID_Data kramer_EDID = new Kramer_Serial_Protocol.EDID_Data();
                    kramer_EDID.FromBytesArray(bytesReadTemp);

                    if (kramer_EDID.Group_Num != i)
                        throw new Exception("Communication error: Wrong group number at response message #" + i);

                    // Raw data is appended at a running offset. If the groups carried more than
                    // 512 bytes in total, CopyTo would throw ArgumentException.
                    kramer_EDID.EDID_Raw_Data.CopyTo(bytesRead, GroupNumStart);
                    GroupNumStart += kramer_EDID.EDID_Raw_Data.Length;
                }
                #endregion

                #region check 128 bytes of EDID is same to file
                bSame = true;
                // Compares only the first 128 reassembled bytes with the file and stops at the
                // first mismatch.
                for (int i = 0; i < EDID_DATA_SIZE; i++)
                {
                    if (bytesRead[i] != file_edid[i])
                    {
                        bSame = false;
                        break;
                    }
                }
                if (bSame)
                    m_arParameters[nCurentParamNum].paramStatus = TestStatus.Pass;
                else
                    m_arParameters[nCurentParamNum].paramStatus = TestStatus.Fail;
                // Reports the current parameter, then advances the index to 1 for the 0xFF check.
                UpdateValues(nCurentParamNum++);
                #endregion

                #region check 512-128 bytes as 0xff
                bSame = true;
                // Bytes 128 to 511 must all be 0xFF for the second parameter to pass.
                for (int i = EDID_DATA_SIZE; i < MAX_KRAMER_EDID_DATA_SIZE; i++)
                {
                    if (bytesRead[i] != 0xFF)
                    {
                        bSame = false;
                        break;
                    }
                }
                if (bSame)
                    m_arParameters[nCurentParamNum].paramStatus = TestStatus.Pass;
                else
                    m_arParameters[nCurentParamNum].paramStatus = TestStatus.Fail;
                UpdateValues(nCurentParamNum++);
                #endregion

                // Reached only after both parameters have a status; any earlier exception skips
                // it.
                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Restores the shared port even when an exception escapes, so later users of it
                // get the normal timeout and protocol.
                DVI_In_Test.m_Kramer_SerialCom.m_SerialPort.ReadTimeout = DVI_In_Test.m_Kramer_SerialCom.MESSAGE_TIMEOUT;
                DVI_In_Test.m_Kramer_SerialCom.m_bReceiveProtocol = SerialCommunication.Communication_Protocol.Regular;
            }
        }
        //================================================================================
        private void Display_Response(byte[] data)
        {
            // Formats a message as two-digit uppercase hex separated by commas, e.g. {0x01, 0xAB}
            // becomes "01, AB", and appends it as one line to the details.
            string temp_Ret_Data = "";
            for (int j = 0; j < data.Length; j++)
            {
                if (j != 0)
                    temp_Ret_Data += ", ";
                temp_Ret_Data += data[j].ToString("X2");
            }
            temp_Ret_Data += Environment.NewLine;
            AddToGlobalDetails(temp_Ret_Data);
        }

        #region Designer Section
        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
            this.groupBoxTestResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // EDID_Verify_Test_Kramer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Name = "EDID_Verify_Test_Kramer";
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
