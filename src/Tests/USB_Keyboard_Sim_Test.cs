/*
 * Checks key input routed to USB: the unit under test is asked to emit ten digit keys in turn, and
 * each key reported back is compared with the one requested. Check_USB, run from Thread_Function,
 * switches the communication mux and drains any pending key first. For each digit it patches byte
 * 5 of a copy of COM_KEY_TO_USB_BY_SOP, sends it and compares the answer from Get_Key_From_UUT
 * with the expected Keys value. m_arKeys and m_arReply_Keys are parallel arrays indexed by the
 * same n. Every command send in this file forces m_bForceSerialConnection to true and restores the
 * previous value in a finally block. Two extra buttons, placed by InitializeTest, let the operator
 * show and power the internal PC before starting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using SerialCommunication;
using BcomProtocol;
using System.Text;


namespace ATP.Tests
{
    /// <summary>
    /// Summary description for USB_Keyboard_Sim_Test.
    /// </summary>
    public class USB_Keyboard_Sim_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// ASCII bytes '1' to '9' then '0', written into the key command one per round.
        /// </summary>
        private byte[] m_arKeys = null;

        /// <summary>
        /// Expected replies in the same order as m_arKeys: entry n here must match the byte sent
        /// from entry n there.
        /// </summary>
        private Keys[] m_arReply_Keys = new Keys[] { Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.D0 };

        #region Switch USB Commands
        private Button btnInternal_DVI;
        private Button btnPC_Power_ON;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructor
        public USB_Keyboard_Sim_Test()
        {

            InitializeComponent();

            SetTestName("PC-I7 RS TO USB Test");

            m_strTestText = "  -  לחץ על כפתור \"Internal PC\" בתוכנת ה - ATP על מנת להציג את תמונת ה - PC הפנימי על צג היחידה ולמתג אליו את ערוצי ה - USB." + Environment.NewLine +
                "  -  אם אינך רואה את מערכת ההפעלה Windows לחץ על כפתור \"PC POWER ON\" בתוכנת ה - ATP." + Environment.NewLine + Environment.NewLine +
                "1.  וודא שכתובת IP של מחשב הבדיקה היא: 192.168.1.40." + Environment.NewLine +
                "2.  כנס לספריית ATP SLAVE בשולחן העבודה של מחשב ה - I7 הפנימי ביחידה הנבדקת והפעל שם את תוכנת \"SLAVE_ATP\" כ - ADMINISTRATOR." + Environment.NewLine +
                "3.  הזן בתוכנת ה - \"SLAVE ATP\" את כתובת ה - IP של המחשב הבודק." + Environment.NewLine +
                "4.  לחץ על לחצן \"Connect\" בתוכנת ה - \"SLAVE ATP\"." + Environment.NewLine + Environment.NewLine +
                "* שים לב: במהלך בדיקה זו אין לגעת במקלדת ובעכבר המחוברים ליחידה הנבדקת!" + Environment.NewLine + Environment.NewLine +
                "5.  לחץ על לחצן \"Start Test\" בתוכנת ה - ATP." + Environment.NewLine +
                "6.  ודא שהבדיקה עברה בהצלחה.";
            // The whole key sequence produces a single parameter result.
            m_arParameters.Add(new ParameterStruct("USB Communication"));

            lblGlobalDetails.Visible = true;
            txtGlobalDetails.Visible = true;

            // Ten bytes, so the loop in Check_USB runs ten rounds.
            m_arKeys = Encoding.ASCII.GetBytes(new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
        }
        #endregion

        #region Methods (Public)

        public override void InitializeTest()
        {
            base.InitializeTest();

            // The designer anchors these buttons to the bottom. Here they are re-anchored to the
            // top and stacked under panel1, 30 and then 10 pixels apart.
            btnInternal_DVI.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnInternal_DVI.Left = panel1.Left;
            btnInternal_DVI.Top = panel1.Bottom + 30;

            btnPC_Power_ON.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnPC_Power_ON.Left = panel1.Left;
            btnPC_Power_ON.Top = btnInternal_DVI.Bottom + 10;
        }
        #endregion

        #region Methods (Private)

        ////  Thread for general tests
        protected override void Thread_Function()
        {
            try
            {
                Check_USB();
            }
            catch { throw; }
        }

        #region Test General Procedures

        private void Check_USB()
        {
            try
            {
                ComError err;

                int paramIndex = 0;

                // A copy is used because byte 5 is overwritten for every key, and the shared
                // command array must stay unchanged.
                byte[] comm = (byte[])COM_KEY_TO_USB_BY_SOP.Clone();


                //*** Set Com Mux to CPU - D


                if (!m_bThreadRun) return;

                // Remembers the caller's setting; the finally block restores it even when the stop
                // check returns early or the send throws.
                bool bVal = m_bForceSerialConnection;
                try
                {
                    m_bForceSerialConnection = true;

                    SendBcomMessage(COM_SET_COM_MUX_TO_CPU_D, true, out err);
                    if (!m_bThreadRun) return;
                    if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());
                }
                finally
                {
                    m_bForceSerialConnection = bVal;
                }

                // Like any other request, this throws on a link error, which aborts the test
                // before any key is sent.
                Get_Key_From_UUT();           // Make sure there are no Key waiting to be sent


                System.Threading.Thread.Sleep(100);

                // Marks the single parameter as in progress while the ten keys are sent.
                UpdateTesting(paramIndex);

                // Starts true and is only ever cleared, so one wrong key fails the test while the
                // loop still sends and logs the remaining keys.
                bool res = true;

                for (int n = 0; n < m_arKeys.Length; n++)
                {
                    AddToGlobalDetails("Sending request for key " + m_arReply_Keys[n].ToString());
                    // Byte 5 of the command carries the key code. For example, round 0 sends the
                    // ASCII byte for '1' and expects Keys.D1.
                    comm[5] = m_arKeys[n];

                    bVal = m_bForceSerialConnection;
                    try
                    {
                        m_bForceSerialConnection = true;
                        SendBcomMessage(comm, true, out err);     //Set Key to send in USB.
                        if (!m_bThreadRun) return;
                        if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());
                    }
                    finally
                    {
                        m_bForceSerialConnection = bVal;
                    }

                    Thread.Sleep(100);
                    // Waits 100 ms after each send before asking for the key.
                    Keys ky = Get_Key_From_UUT();
                    if (ky != Keys.None)
                    {
                        if (ky != m_arReply_Keys[n]) res = false;
                        AddToGlobalDetails("Received key = " + ky.ToString() + ".  (1)");
                    }
                    else
                    {
                        // A Keys.None reply gets one retry after 10 ms; if the retry also returns
                        // None or a different key, the round fails.
                        Thread.Sleep(10);
                        ky = Get_Key_From_UUT();
                        if (ky != m_arReply_Keys[n]) res = false;
                        AddToGlobalDetails("Received key = " + ky + ".  (2)");
                    }

                }

                // Reached only if no stop request returned early; a stopped run leaves the
                // parameter without Pass or Fail.
                if (res) m_arParameters[paramIndex].paramStatus = TestStatus.Pass;
                else m_arParameters[paramIndex].paramStatus = TestStatus.Fail;

                UpdateValues(paramIndex);
                paramIndex++;

                UpdateTestStatus();
            }
            catch { throw; }
        }

        private Keys Get_Key_From_UUT()
        {
            ComError err;
            byte[] rcv = SendBcomMessage(COM_GET_KEY, true, out err);    //Get command for Key.
            if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

            rcv = Bcom.GetMessage_Byte(rcv);
            // Four payload bytes are needed for the 32-bit key code, which is read in machine byte
            // order with no SwapUshort and cast straight to Keys. Check_USB treats Keys.None as no
            // key received yet.
            if (rcv.Length < 4) throw new Exception("Communication error: Message corrupted");

            return (Keys)BitConverter.ToInt32(rcv, 0);
        }

        /// <summary>
        /// Set USB to I7.
        /// 
        /// A special function to switch USB to I7, 
        /// in order to run the ATP in I7 and use the Check_keys function
        /// that uses the I7 to send and receive keys.
        /// 
        /// It's a special function only for this case!!!
        /// Not for use in REGULAR switch to I7/DVI mode!
        /// (or it will STACK!!!)
        /// 
        /// </summary>
        private void btnInternal_DVI_Click(object sender, EventArgs e)
        {
            // The four messages go out in order, and the first failure skips the rest and reports
            // the error. The forced serial setting is restored on every path.
            bool bVal = m_bForceSerialConnection;
            try
            {
                m_bForceSerialConnection = true;

                // This check is inside the try, so returning here still restores
                // m_bForceSerialConnection.
                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ComError err;
                SendBcomMessage(COM_SHOW_DSP_C__I7, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                SendBcomMessage(COM_DSP_C_BAR_CLR_SCR, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                // COM_SET_USB_TO_I7 holds two messages, sent as separate exchanges, [0] before
                // [1].
                SendBcomMessage(COM_SET_USB_TO_I7[0], true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                SendBcomMessage(COM_SET_USB_TO_I7[1], true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_bForceSerialConnection = bVal;
            }
        }

        private void btnPC_Power_ON_Click(object sender, EventArgs e)
        {
            // Saves and restores the forced serial setting around the sends, in the same way as
            // btnInternal_DVI_Click.
            bool bVal = m_bForceSerialConnection;
            try
            {
                m_bForceSerialConnection = true;

                if (Is_Com_Close())
                {
                    MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ComError err;
                SendBcomMessage(COM_I7_POWER_OK, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                // After COM_I7_POWER_OK, push and release are sent back to back with no delay
                // between them; any failure stops the sequence and shows the error.
                SendBcomMessage(COM_I7_PUSH_POWER_BOTTOM, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());

                SendBcomMessage(COM_I7_RELEASE_POWER_BOTTOM, true, out err);
                if (err != ComError.NoError) throw new Exception("Communication error: " + err.ToString());


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_bForceSerialConnection = bVal;
            }
        }
        #endregion

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, before the base form
            // disposes its own resources.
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
            this.btnInternal_DVI.TabIndex = 71;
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
            this.btnPC_Power_ON.TabIndex = 74;
            this.btnPC_Power_ON.Text = "PC POWER ON";
            this.btnPC_Power_ON.UseVisualStyleBackColor = true;
            this.btnPC_Power_ON.Click += new System.EventHandler(this.btnPC_Power_ON_Click);
            // 
            // USB_Keyboard_Sim_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnPC_Power_ON);
            this.Controls.Add(this.btnInternal_DVI);
            this.Name = "USB_Keyboard_Sim_Test";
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
