/*
 * Runs a one-parameter loopback test of the "CPU C to I7" UART link and offers two buttons that
 * send command sequences to the unit. The worker thread asks the unit to open its COM port,
 * rejects two error codes, then calls Check_Uart with the port open, expecting LOOP_BACK_OK,
 * closes the port and calls it again, expecting NO_LOOP_BACK. The parameter passes only when both
 * replies match. Check_Uart and both button handlers force a serial connection for their sends and
 * restore the previous setting in a finally block, so the forced state never outlives one call.
 */
using SerialCommunication;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class G3_USB_To_Serial_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// Reply expected while the unit's port is open, because data sent over the UART comes
        /// back.
        /// </summary>
        private const byte LOOP_BACK_OK = 3;
        /// <summary>
        /// Reply expected after the port is closed, when no loopback should occur.
        /// </summary>
        private const byte NO_LOOP_BACK = 1;
        /// <summary>
        /// The UART reply payload must hold at least two bytes; the result is taken from the
        /// second.
        /// </summary>
        private const int RESPONSE_INDEX = 1;
        // usb test states
        public const byte USB_TEST_PORT_ERROR = 4; // error
        public const byte USB_OPEN_PORT_OK = 3;
        public const byte USB_OPEN_PORT_FAIL = 1;   // error
        private Button btnInternal_DVI;
        private Button btnPC_Power_ON;

        public G3_USB_To_Serial_Test()
        {
            InitializeComponent();
            // init sfr tet parameters
            SetTestName("PC-I7 UART Test");
            TestNote = "שים לב: על מנת שהבדיקה תעבור בהצלחה יש לוודא שה - COM של מחשב ה - I7 ביחידה הנבדקת מוגדר כ - COM1";
            m_strTestText =
            "  -  לחץ על כפתור \"Internal PC\" בתוכנת ה - ATP על מנת להציג את תמונת ה - PC הפנימי על צג היחידה ולמתג אליו את ערוצי ה - USB." + Environment.NewLine +
            "  -  אם אינך רואה את מערכת ההפעלה Windows לחץ על כפתור \"PC POWER ON\" בתוכנת ה - ATP." + Environment.NewLine + Environment.NewLine +
            "1.  וודא שכתובת IP של מחשב הבדיקה היא: 192.168.1.40." + Environment.NewLine +
            "2.  כנס לספריית ATP SLAVE בשולחן העבודה של מחשב ה - I7 הפנימי ביחידה הנבדקת והפעל שם את תוכנת \"SLAVE_ATP\" כ - ADMINISTRATOR." + Environment.NewLine +
            "3.  הזן בתוכנת ה - \"SLAVE ATP\" את כתובת ה - IP של המחשב הבודק." + Environment.NewLine +
            "4.  לחץ על לחצן \"Connect\" בתוכנת ה - \"SLAVE ATP\"." + Environment.NewLine +
            "5.  לחץ על לחצן \"Start Test\" בתוכנת ה - ATP." + Environment.NewLine +
            "6.  וודא שהבדיקה עברה בהצלחה.";
            // The single parameter lives at index 0, which Check_G3_USB_To_Serial uses as
            // testIndex.
            m_arParameters.Add(new ParameterStruct("CPU C to I7 UART"));
            lblGlobalDetails.Visible = true;
            txtGlobalDetails.Visible = true;
        }

        public override void InitializeTest()
        {
            base.InitializeTest();
            // Anchored top-left and placed under panel1, replacing the designer's bottom anchor so
            // the buttons follow the panel instead of the form's lower edge.
            btnInternal_DVI.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnInternal_DVI.Left = panel1.Left;
            btnInternal_DVI.Top = panel1.Bottom + 30;
            btnPC_Power_ON.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnPC_Power_ON.Left = panel1.Left;
            btnPC_Power_ON.Top = btnInternal_DVI.Bottom + 10;
        }

        /// <summary>
        /// Any exception from the check passes unchanged to the caller of Thread_Function.
        /// </summary>
        protected override void Thread_Function()
        {
            try
            {
                Check_G3_USB_To_Serial();
            }
            catch
            {
                throw;
            }
        }

        private void Check_G3_USB_To_Serial()
        {
            try
            {
                ComError retVal;
                byte[] arRes;
                bool bTestRes = true;
                ParameterStruct arParameter;
                int testIndex = 0;

                arParameter = m_arParameters[testIndex];
                UpdateTesting(testIndex);

                arRes = SendBcomMessage(COM_G3_USB_OPEN_COM, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                // Strips the protocol framing, leaving the payload whose first byte is the
                // open-port status.
                arRes = BcomProtocol.Bcom.GetMessage_Byte(arRes);
                if (arRes.Length < 1) throw new Exception("Communication error: Message corrupted");
                // Marks the test failed and returns without running either UART check; the port
                // was not opened, so nothing is closed.
                if (arRes[0] == USB_TEST_PORT_ERROR)
                {
                    ShowErrorMessageBox("The unit didn't found the 'CPU C to I7' COM Port!");
                    SetFail(true);
                    return;
                }
                if (arRes[0] == USB_OPEN_PORT_FAIL)
                {
                    ShowErrorMessageBox("Error at Open 'CPU C to I7' COM port!");
                    SetFail(true);
                    return;
                }

                byte bCurrentRes;
                // If the first check throws, the port is closed before rethrowing so the unit is
                // not left with it open; that close's result is not checked.
                try
                {
                    bCurrentRes = Check_Uart();
                }
                catch
                {
                    SendBcomMessage(COM_G3_USB_CLOSE_COM, true, out retVal);
                    throw;
                }
                if (bCurrentRes != LOOP_BACK_OK) bTestRes = false;
                //check if error then quit
                SendBcomMessage(COM_G3_USB_CLOSE_COM, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                // When the run is stopped, this returns after the port is closed, leaving the
                // parameter status unchanged.
                if (!m_bThreadRun) return;
                // The second check must now report no loopback; a byte.MaxValue from a stopped run
                // matches neither code and so counts as a failure.
                bCurrentRes = Check_Uart();
                if (bCurrentRes != NO_LOOP_BACK) bTestRes = false;
                // Example: replies 3 then 1 give Pass; 3 then 3 means data still looped back after
                // the close and give Fail.
                if (bTestRes) arParameter.paramStatus = TestStatus.Pass;
                else arParameter.paramStatus = TestStatus.Fail;
                UpdateValues(testIndex);
                testIndex++;
                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the UART reply byte, or byte.MaxValue when the thread was stopped after the
        /// send, and throws on a closed connection, a communication error or a payload under two
        /// bytes.
        /// </summary>
        private byte Check_Uart()
        {
            byte[] arRes;
            ComError retVal;
            // Saved so the finally block can restore the caller's setting whether the method
            // returns or throws.
            bool bForceSerialConf = m_bForceSerialConnection;
            try
            {
                m_bForceSerialConnection = true;
                // Checked after forcing the serial connection, so the test needs the serial link
                // to be open.
                if (Is_Com_Close()) throw new Exception("Can't perform the test. " + Get_Connection_State() + "!");
                arRes = SendBcomMessage(COM_TST_UART5_TO_I7, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                if (!m_bThreadRun) return byte.MaxValue;
                arRes = BcomProtocol.Bcom.GetMessage_Byte(arRes);
                if (arRes.Length < 2) throw new Exception("Communication error: Message corrupted");
                return arRes[RESPONSE_INDEX];
            }
            finally
            {
                m_bForceSerialConnection = bForceSerialConf;
            }
        }

        private void btnInternal_DVI_Click(object sender, EventArgs e)
        {
            // Sends four commands in order: show the internal PC, clear the display bar, then both
            // USB-switch commands; the first failure stops the sequence and is shown in a message
            // box.
            bool bForceSerialConf = m_bForceSerialConnection;
            try
            {
                m_bForceSerialConnection = true;
                // Refuses to send when the connection is closed, reporting its state instead of
                // throwing.
                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                ComError retVal;
                SendBcomMessage(COM_SHOW_DSP_C__I7, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                SendBcomMessage(COM_DSP_C_BAR_CLR_SCR, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                SendBcomMessage(COM_SET_USB_TO_I7[0], true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                SendBcomMessage(COM_SET_USB_TO_I7[1], true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                m_bForceSerialConnection = bForceSerialConf;
            }

        }

        private void btnPC_Power_ON_Click(object sender, EventArgs e)
        {
            // Sends power OK, push and release of the power button in that order; a failed step
            // stops the rest, so the button is never left pushed by a later step.
            bool bForceSerialConf = m_bForceSerialConnection;
            try
            {
                m_bForceSerialConnection = true;
                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                ComError retVal;
                SendBcomMessage(COM_I7_POWER_OK, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                SendBcomMessage(COM_I7_PUSH_POWER_BOTTOM, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
                SendBcomMessage(COM_I7_RELEASE_POWER_BOTTOM, true, out retVal);
                if (retVal != ComError.NoError) throw new Exception("Communication error: " + retVal.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                m_bForceSerialConnection = bForceSerialConf;
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer container only on explicit disposal before the base releases its
            // own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnInternal_DVI = new System.Windows.Forms.Button();
            this.btnPC_Power_ON = new System.Windows.Forms.Button();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInternal_DVI
            // 
            this.btnInternal_DVI.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnInternal_DVI.Location = new System.Drawing.Point(248, 592);
            this.btnInternal_DVI.Name = "btnInternal_DVI";
            this.btnInternal_DVI.Size = new System.Drawing.Size(133, 35);
            this.btnInternal_DVI.TabIndex = 70;
            this.btnInternal_DVI.Text = "Internal PC";
            this.btnInternal_DVI.UseVisualStyleBackColor = true;
            this.btnInternal_DVI.Click += new System.EventHandler(this.btnInternal_DVI_Click);
            // 
            // btnPC_Power_ON
            // 
            this.btnPC_Power_ON.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPC_Power_ON.Location = new System.Drawing.Point(387, 592);
            this.btnPC_Power_ON.Name = "btnPC_Power_ON";
            this.btnPC_Power_ON.Size = new System.Drawing.Size(133, 35);
            this.btnPC_Power_ON.TabIndex = 73;
            this.btnPC_Power_ON.Text = "PC POWER ON";
            this.btnPC_Power_ON.UseVisualStyleBackColor = true;
            this.btnPC_Power_ON.Click += new System.EventHandler(this.btnPC_Power_ON_Click);
            // 
            // G3_USB_To_Serial_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnPC_Power_ON);
            this.Controls.Add(this.btnInternal_DVI);
            this.Name = "G3_USB_To_Serial_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.Controls.SetChildIndex(this.btnInternal_DVI, 0);
            this.Controls.SetChildIndex(this.btnPC_Power_ON, 0);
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
