/*
 * Formats the unit's RTC as an automatic test. A click the operator confirms starts a background
 * thread that sends the format command and waits for its reply. The worker reports back to the UI
 * thread through Invoke, which adds a Done or Fail suffix to the status label and records pass or
 * fail. A queued ThreadEnd then clears m_bThreadRun and re-enables the button. That shared flag
 * gates the pass/fail update and the exception report, so once it is cleared those are skipped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class RTC_Format : GeneralTestForm
    {
        /// <summary>
        /// Passed to SendBcomMessage with the format command as its time argument, so the worker
        /// thread, not the UI, is the one that blocks while the unit formats.
        /// </summary>
        private const int FORMAT_TIME = 60000;

        private System.Windows.Forms.Label lblWarningHeb;
        private System.Windows.Forms.Label lblWarningEng;
        private System.Windows.Forms.PictureBox pictureBoxWarning;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;

        public RTC_Format() : base(true) // base(IsAutomaticTest)
        {
            InitializeComponent();

            SetTestName("RTC Format");
        }

        public override void InitializeTest()
        {
            base.InitializeTest();

            //Update test instructions
            SetTestText("1.לחץ על לחצן \"RTC_Format\" בתוכנת ה - ATPוודא שהפירמוט בוצע בהצלחה.");

            // Replaces the designer's "RTC format" caption, and widens the button so the button is
            // wider than the base layout.
            btnStartTest.Text = "RTC Format";
            btnStartTest.Width += 100;

            lblWarningHeb.Text = "הערה:בדיקה זו תבוצע אך ורק ליחידה חדשה בלבד !!!";
            lblWarningEng.Visible = false;
            // Moves the warning icon to the left edge of the instruction panel and places the
            // Hebrew warning 10 pixels to its right; the English warning stays hidden.
            pictureBoxWarning.Left = panelTestText.Left;
            lblWarningHeb.Left = pictureBoxWarning.Right + 10;

            lblStatus.Text = "";
        }

        /// <summary>
        /// Clearing the status and re-enabling the button before the base load lets a rerun start
        /// clean, even if an earlier format left the button disabled.
        /// </summary>
        public override void TestLoad()
        {
            lblStatus.Text = "";
            btnStartTest.Enabled = true;
            base.TestLoad();
        }

        private void btnStartTest_Click(object sender, EventArgs e)
        {
            try
            {
                
                // The early return still shows why the test can't run, using the base connection
                // state text.
                if (Is_Com_Close())
                {
                    MessageBox.Show(@"Can't perform the test. " + Get_Connection_State() + @"!", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }               

                // The default button is Button2 (No), so pressing Enter on the dialog declines the
                // format.
                if (MessageBox.Show("WARNING!!!" + Environment.NewLine + "This step is ONLY for NEW units!" + Environment.NewLine + "DO NOT perform this step for old units!" + Environment.NewLine + Environment.NewLine + "Are you shure you want to do the RTC format?", "RTC format", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    if (RightToLeft == RightToLeft.No)
                        lblStatus.Text = "Formating... ";
                    else
                        lblStatus.Text = "מאפס... ";

                    // Stays disabled until ThreadEnd runs on the UI thread, so a second format
                    // can't start while one is in flight.
                    btnStartTest.Enabled = false;
                    
                    m_Thread = new Thread(FormatRTC);
                    // As a background thread it won't keep the process alive if the form closes
                    // during a format.
                    m_Thread.IsBackground = true;
                    // Set before Start so the worker's catch/finally and UpdateFormatStatus see
                    // the run as active from its first instruction.
                    m_bThreadRun = true;
                    m_Thread.Start();

                    m_TestStatus = TestStatus.Started;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FormatRTC()
        {
            try
            {
                SerialCommunication.ComError comError;
                // The reply bytes aren't examined; only comError decides pass or fail.
                byte[] rxMessage = SendBcomMessage(COM_RTC_FORMAT, true, FORMAT_TIME, out comError);
                if (comError == SerialCommunication.ComError.NoError)
                {                    
                    // Invoke blocks the worker until the label and result have been updated on the
                    // UI thread.
                    Invoke(new InvokeDelegateBool(UpdateFormatStatus), new object[] { true });
                }
                else
                {
                    ShowErrorMessageBox("Communication error: " + comError.ToString());
                    Invoke(new InvokeDelegateBool(UpdateFormatStatus), new object[] { false });
                }               
            }
            catch (Exception exc)
            {
                // Exceptions raised after m_bThreadRun was cleared are swallowed without any
                // message or result.
                if (m_bThreadRun)
                {
                    ShowErrorMessageBox(exc.Message);
                    Invoke(new InvokeDelegateBool(UpdateFormatStatus), new object[] { false });
                }
            }
            finally
            {
                // BeginInvoke queues ThreadEnd after the status update that Invoke has already
                // finished, so the button is re-enabled only after the result is shown.
                if (m_bThreadRun)
                    BeginInvoke(new InvokeDelegateVoid(ThreadEnd));
            }
        }

        /// <summary>
        /// Appends to the text set at the click, e.g. "Formating... " becomes "Formating...
        /// Done!", in English or Hebrew depending on RightToLeft.
        /// </summary>
        private void UpdateFormatStatus(bool pass)
        {
            if (!m_bThreadRun)
                return;

            if (pass)
            {
                if (RightToLeft == RightToLeft.No)
                    lblStatus.Text += "  Done!";
                else
                    lblStatus.Text += "  אופס בהצלחה!";

                SetPass(false);
            }
            else
            {
                if (RightToLeft == RightToLeft.No)
                    lblStatus.Text += "  Fail!";
                else
                    lblStatus.Text += "  נכשל!";

                SetFail(false);
            }
        }

        /// <summary>
        /// Clearing the flag here makes any later UpdateFormatStatus call a no-op.
        /// </summary>
        private void ThreadEnd()
        {
            m_bThreadRun = false;

            btnStartTest.Enabled = true;          
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; each SetChildIndex(x, 0) moves x to the front of the z-order, so the
        /// last one set (groupBoxTestResult) ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTC_Format));
            this.lblWarningHeb = new System.Windows.Forms.Label();
            this.lblWarningEng = new System.Windows.Forms.Label();
            this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartTest
            // 
            this.btnStartTest.Text = "RTC format";
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            // 
            // panelTestText
            // 
            this.panelTestText.Location = new System.Drawing.Point(5, 204);
            // 
            // lblWarningHeb
            // 
            this.lblWarningHeb.AutoSize = true;
            this.lblWarningHeb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblWarningHeb.ForeColor = System.Drawing.Color.Red;
            this.lblWarningHeb.Location = new System.Drawing.Point(520, 84);
            this.lblWarningHeb.Name = "lblWarningHeb";
            this.lblWarningHeb.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblWarningHeb.Size = new System.Drawing.Size(113, 20);
            this.lblWarningHeb.TabIndex = 12;
            this.lblWarningHeb.Text = "lblWarningHeb";
            // 
            // lblWarningEng
            // 
            this.lblWarningEng.AutoSize = true;
            this.lblWarningEng.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblWarningEng.ForeColor = System.Drawing.Color.Red;
            this.lblWarningEng.Location = new System.Drawing.Point(17, 18);
            this.lblWarningEng.Name = "lblWarningEng";
            this.lblWarningEng.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblWarningEng.Size = new System.Drawing.Size(112, 20);
            this.lblWarningEng.TabIndex = 13;
            this.lblWarningEng.Text = "lblWarningEng";
            // 
            // pictureBoxWarning
            // 
            this.pictureBoxWarning.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxWarning.Image")));
            this.pictureBoxWarning.Location = new System.Drawing.Point(387, 84);
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.Size = new System.Drawing.Size(60, 54);
            this.pictureBoxWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWarning.TabIndex = 14;
            this.pictureBoxWarning.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(17, 327);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(59, 16);
            this.lblStatus.TabIndex = 15;
            this.lblStatus.Text = "lblStatus";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblWarningEng);
            this.panel1.Location = new System.Drawing.Point(20, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(308, 132);
            this.panel1.TabIndex = 16;
            // 
            // RTC_Format
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblWarningHeb);
            this.Controls.Add(this.pictureBoxWarning);
            this.Controls.Add(this.panel1);
            this.Name = "RTC_Format";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pictureBoxWarning, 0);
            this.Controls.SetChildIndex(this.lblWarningHeb, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
