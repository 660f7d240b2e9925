/*
 * Checks an EDID EEPROM against a reference file, reading it through a USB-to-I2C bridge on a
 * background thread. The click handler starts Verify_EDID. That method loads a 128-byte file from
 * the application folder, opens the bridge, and compares the first 128 EEPROM bytes with the file.
 * It then requires the remaining 1920 bytes to be 0xFF. The result is added to the status label
 * and recorded as pass or fail on the UI thread through Update_Verification_Status; when the
 * thread ends, the bridge is closed and the button re-enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace ATP.Tests
{
    public class EDID_Verify_Test : GeneralTestForm
    {
        // Consts:
        // -------
        private const int EDID_DATA_SIZE = 128;
        /// <summary>
        /// Together, the 128 EDID bytes and the 1920 filler bytes read in Verify_EDID cover offsets
        /// 0 to 2047 of this size.
        /// </summary>
        private const int EEPROM_SIZE    = 2048;

        // Forum's objects:
        // ----------------
        private Label lblStatus;

        // Members:
        // --------
        private readonly string EDID_FILE_NAME = "GHD10_DVI3.bin";

        /// <summary>
        /// One bridge object per form. m_bI2c_Is_Open records whether Open_USB_Device finished all
        /// its steps, so that Close_I2C knows whether to close.
        /// </summary>
        private QBridge_I2C_USB.QBridge_I2C_USB_API m_QBridge = new QBridge_I2C_USB.QBridge_I2C_USB_API () ;
        private bool        m_bI2c_Is_Open = false ;
        /// <summary>
        /// Cleared at the start of each run; set to the reason for a mismatch and added to the
        /// label on failure.
        /// </summary>
        private string      m_strErrorString = "" ;

        private System.ComponentModel.IContainer components = null;

        public EDID_Verify_Test (string edid_File_Name) : base (true)
        {
            // Required for Windows Form Designer support
            InitializeComponent ();

            // A null name keeps the default file name; a readonly field may still be assigned in
            // the constructor.
            if (edid_File_Name != null)
                EDID_FILE_NAME = edid_File_Name ; 

            SetTestName ("EDID Verify Test");
        }

        public override void InitializeTest ()
        {
            base.InitializeTest () ;

            // Test specific:
            btnStartTest.Text = "Verify EDID";

            lblStatus.Text = "" ;
        }

        public override void TestLoad ()
        {
            lblStatus.Text = "" ;
            btnStartTest.Enabled = true ;

            base.TestLoad () ;
        }


        //  --------------------
        //  User interface
        //  --------------------
        //
        private void btnStartTest_Click (object sender, EventArgs e)
        {
            try
            {
                if (Is_Com_Close ())
                {
                    MessageBox.Show ("Can't perform the test. " + Get_Connection_State () + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The label text follows the form's RightToLeft setting, with a localized string
                // in the right-to-left branch.
                if (RightToLeft == RightToLeft.No)
                    lblStatus.Text = "Verifying... ";
                else lblStatus.Text = "מאמת... ";
                // The button stays disabled until ThreadEnd enables it again.
                btnStartTest.Enabled = false;
                            
                m_Thread = new Thread (this.Verify_EDID);
                m_Thread.IsBackground = true;
                m_bThreadRun = true;
                m_Thread.Start ();
                m_TestStatus = TestStatus.Started;
            }
            catch (Exception er)
            {
                MessageBox.Show (er.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //  ---------
        //  Thread(s)
        //  ---------
        //
        private void Verify_EDID ()
        {
            try
            {
                m_strErrorString = "" ;

                byte[] compData, fileData, eeData ;


                // Load EDID file:
                string path = Application.StartupPath ;
                // Makes sure there is a separator between the folder and the file name.
                if (!path.EndsWith ("\\")) path += System.IO.Path.DirectorySeparatorChar ;

                if (!System.IO.File.Exists (path + EDID_FILE_NAME)) throw new Exception ("Can't find the EDID file: '" + EDID_FILE_NAME + "'.");

                System.IO.FileStream fs = new System.IO.FileStream (path + EDID_FILE_NAME, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // A file of any size other than exactly 128 bytes is rejected before reading, and
                // the stream is closed first.
                if (fs.Length != EDID_DATA_SIZE) { fs.Close (); throw new Exception ("EDID file size is incorrect. Need to be 128 bytes!"); }

                fileData = new byte [fs.Length];
                fs.Read (fileData, 0, fileData.Length);
                fs.Close ();


                // Read Datasheet from EEPROM:
                //
                Open_USB_Device () ;

                // First verify tha actual EDID:
                // -----------------------------
                compData = Read_EEPROM (0, EDID_DATA_SIZE);
                // Stops at the first byte that differs. The return still runs the finally block,
                // which closes the bridge and queues ThreadEnd.
                for (int i = 0; i < EDID_DATA_SIZE; i++)
                {
                    if (compData [i] != fileData[i])
                    {
                        m_strErrorString = "  -  EDID data is incorrect!";
                        Invoke(new InvokeDelegateBool(Update_Verification_Status), false);
                        return;
                    }
                }

                // Now verify the dummy bytes:
                // ---------------------------
                int dummySize = 0x780;  // This is (2K - 128 bytes) = 1920 dummy bytes ...
                // Reads offsets 128 to 2047; the first byte that is not 0xFF fails the test.
                eeData = Read_EEPROM (EDID_DATA_SIZE, dummySize);
                for (int i = 0; i < dummySize; i++)
                {
                    if (eeData [i] != 0xFF)
                    {
                        m_strErrorString = "  -  Empty space in EEPROM is different than 0xFF!";
                        Invoke(new InvokeDelegateBool(Update_Verification_Status), false);
                        return;
                    }
                }

                // All verified OK:
                // ----------------
                Invoke (new InvokeDelegateBool (Update_Verification_Status), true);
            }
            catch (Exception er)
            {
                // Exceptions from the file, the bridge or the reads fail the test; if m_bThreadRun
                // has been cleared, nothing is reported.
                if (m_bThreadRun)
                {
                    SetFail(true);
                    Invoke(new InvokeDelegateBool(Update_Verification_Status), false);
                    ShowErrorMessageBox (er.Message);
                }
            }
            finally
            {
                if (m_bThreadRun)
                {
                    // Close errors are ignored, so ThreadEnd is still queued while m_bThreadRun is
                    // set.
                    try
                    {
                        Close_I2C ();
                    }
                    catch { }

                    BeginInvoke (new InvokeDelegateVoid (ThreadEnd));
                }
            }
        }

        private void Update_Verification_Status (bool pass)
        {
            // Results that arrive after m_bThreadRun was cleared are ignored.
            if (!m_bThreadRun) return ;

            if (pass)
            {
                if (RightToLeft == RightToLeft.No)
                    lblStatus.Text += "  Pass!";
                else lblStatus.Text += "  תקין!" ;
                SetPass(false);
            }
            else
            {
                if (RightToLeft == RightToLeft.No)
                    lblStatus.Text += "  Fail!" + m_strErrorString;
                else lblStatus.Text += "  נכשל!" + m_strErrorString;
                SetFail(false);
            }
        }

        private void ThreadEnd ()
        {
            m_bThreadRun = false;
            btnStartTest.Enabled = true;
        }


        //  ----------------
        //  I2C interface :
        //  ----------------
        //
        private void Open_USB_Device ()
        {
            try
            {
                // Three steps must succeed in order: open the USB device, open I2C, then set the
                // 100 kHz clock. Any failure closes USB and rethrows, and m_bI2c_Is_Open stays
                // false.
                QBridge_I2C_USB.QP_ERROR res = m_QBridge.OpenUSB () ;
                if (res != QBridge_I2C_USB.QP_ERROR.SUCCESS) throw new Exception ("Error at 'OpenUSB': " + res.ToString ());

                res = m_QBridge.I2COpen () ;
                if (res != QBridge_I2C_USB.QP_ERROR.SUCCESS) throw new Exception ("Error at 'I2COpen': " + res.ToString ());

                res = m_QBridge.SetI2C100k ();
                if (res != QBridge_I2C_USB.QP_ERROR.SUCCESS) throw new Exception ("Error at 'SetI2C100k': " + res.ToString ());

                m_bI2c_Is_Open = true;
            }
            catch { m_QBridge.CloseUSB (); throw; }
        }

        private void Close_I2C ()
        {
            try
            {
                if (m_bI2c_Is_Open)
                {
                    // The flag is cleared first, so a failed close is not tried again. If I2CClose
                    // fails, CloseUSB is never reached.
                    m_bI2c_Is_Open = false;
                    QBridge_I2C_USB.QP_ERROR res;

                    res = m_QBridge.I2CClose();
                    if (res != QBridge_I2C_USB.QP_ERROR.SUCCESS) throw new Exception("Error at 'I2CClose': " + res.ToString());

                    res = m_QBridge.CloseUSB();
                    if (res != QBridge_I2C_USB.QP_ERROR.SUCCESS) throw new Exception("Error at 'CloseUSB': " + res.ToString());
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Reads in chunks of at most 32 bytes, moving the address and the output offset forward by
        /// each chunk. For example, 128 bytes from address 0 take four reads, at 0, 32, 64 and 96;
        /// 1920 bytes from address 128 take 60 reads, ending at address 2047.
        /// </summary>
        private byte[] Read_EEPROM (ushort readAddress, int length)
        {
            try
            {
                QBridge_I2C_USB.QP_ERROR       i2cResult ;
                byte[]      returnData = new byte[length] ;
                byte[]      buffer ;
                
                int  readSize ;
                int  lengthToRead = length;
                int  bufferOffset = 0;

                while (lengthToRead > 0)
                {
                    if (lengthToRead > 32) 
                        readSize = 32;
                    else readSize = lengthToRead;

                    i2cResult = m_QBridge.FastRd (readSize, readAddress, out buffer);
                    if (i2cResult == QBridge_I2C_USB.QP_ERROR.SUCCESS)
                    {
                        buffer.CopyTo (returnData, bufferOffset);
                    }
                    else
                    {
                        // A failed chunk throws, and the bytes already read are discarded.
                        throw new Exception ("Error at 'FastRd': " + i2cResult.ToString ());
                    }

                    lengthToRead -= readSize;
                    readAddress  += (ushort) readSize;
                    bufferOffset += readSize;
                }

                return returnData ;
            }
            catch { throw; }
        }


        // Dispose forum's object(s):
        // --------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Windows form designer code
        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartTest
            // 
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(17, 251);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(59, 16);
            this.lblStatus.TabIndex = 15;
            this.lblStatus.Text = "lblStatus";
            // 
            // EDID_Verify_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.lblStatus);
            this.Name = "EDID_Verify_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
