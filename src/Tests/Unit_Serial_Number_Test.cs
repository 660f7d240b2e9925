/*
 * Checks that the serial number burned into the unit matches the one the operator types. StartTest
 * refuses a blank entry; otherwise it stores the trimmed text in m_psUnit_Seial_Number and marks
 * it Pass. The test thread then reads a 4-byte serial with COM_GET_UNIT_SERIAL_NUMBER, formats it
 * as a decimal UInt32 and compares the two strings exactly. The typed value is kept out of
 * m_arParameters and spliced in at index 0 only around the base XML load, save and print calls.
 * This way it is stored and printed but is not part of the list the thread fills.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Xml;

using BcomProtocol;


namespace ATP.Tests
{
    /// <summary>
    /// Summary description for Unit_Serial_Number_Test.
    /// </summary>
    public class Unit_Serial_Number_Test : ParameterizedListTestForm
    {
        #region Constants

        /// <summary>
        /// Minimum payload length; only the first 4 bytes are decoded.
        /// </summary>
        private const int SERIAL_NUMBER_RES_LEN = 4;

        #endregion

        #region Designer Generated Code

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtUnit_Seial_Number;
        private RTL_Panel panelUnit_Seial_Number;

        #endregion

        #region Memeber Fields

        /// <summary>
        /// Last typed serial. It refills the text box on load and is the value the read-back is
        /// compared against.
        /// </summary>
        string m_strUnit_Seial_Number = "";
        /// <summary>
        /// Parameter holding the typed value, kept outside m_arParameters except during the
        /// splices.
        /// </summary>
        ParameterStruct m_psUnit_Seial_Number = null;

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors & Destructors

        public Unit_Serial_Number_Test()
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            //
			// Set test properties
			//

            // Set test name
            SetTestName("בדיקת מס\"ד ליחידה");

            // Set test text
            this.m_strTestText = "1.  הרם מפסק RCWS בתיבת הפריסה." + Environment.NewLine +
                "2.  הזן בתוכנת הבדיקה את המס\"ד של היחידה." + Environment.NewLine +
                "3.  לחץ בתוכנת הבדיקה על כפתור \"התחל בדיקה\"." + Environment.NewLine +
                "4.  ודא שהבדיקה עברה בהצלחה." + Environment.NewLine +
                "5.  בתוכנת הבדיקה עבור לבדיקה הבאה.";

            // String parameter with no limits or comparison, flagged not to print a status.
            m_psUnit_Seial_Number = new ParameterStruct("מספר סידורי מוקלד", "", 0, 0, ParameterComparison.None, "");
            m_psUnit_Seial_Number.PrintParamStatus = false;
            m_psUnit_Seial_Number.ParamIsStringParam = true;
            // The only entry in m_arParameters, so it is index 0 while the thread runs.
            ParameterStruct prm = new ParameterStruct("מספר סידורי צרוב ביחידה", "", 0, 0, ParameterComparison.None, "זהה למס\"ד המוקלד");
            prm.ParamIsStringParam = true;
            m_arParameters.Add(prm);

            m_strStartButtonText = "התחל בדיקה";
        }

        #endregion

        #region Test Object

        /// <summary>
        /// Runs the base reset first, then clears the typed value and its status so a new run
        /// starts empty.
        /// </summary>
        public override void InitializeTest()
        {
            base.InitializeTest ();

            m_psUnit_Seial_Number.paramStatus = TestStatus.Unexecuted;
            m_psUnit_Seial_Number.paramValueString = m_strUnit_Seial_Number = "";
        }

        public override void LoadFromXml(XmlNode node)
        {
            try
            {
                // A placeholder label goes in with the parameter so m_arLabels and m_arParameters
                // stay the same length during the base load. The finally removes both even if
                // loading throws.
                m_arLabels.Insert(0, new Label());
                m_arParameters.Insert(0, m_psUnit_Seial_Number);
                base.LoadFromXml (node);

                // The base load has filled the spliced parameter's value; it is copied back to the
                // field and the text box.
                m_strUnit_Seial_Number = m_psUnit_Seial_Number.paramValueString;
                txtUnit_Seial_Number.Text = m_strUnit_Seial_Number;
            }
            catch
            {
                throw;
            }
            finally
            {
                m_arParameters.RemoveAt(0);
                m_arLabels.RemoveAt(0);
            }
        }

        public override XmlElement SaveToXml(XmlDocument doc)
        {
            try
            {
                // Saving uses the same splice, so the typed value is written first, ahead of the
                // read-back parameter. The finally restores the one-entry list.
                m_arParameters.Insert(0, m_psUnit_Seial_Number);
                return base.SaveToXml(doc);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                m_arParameters.RemoveAt(0);
            }
        }

        public override bool PrintTest(ref PrintInfoStruct printInfo)
        {
            try
            {
                // Printing uses the same splice, so the typed serial appears first.
                m_arParameters.Insert(0, m_psUnit_Seial_Number);
                return base.PrintTest(ref printInfo);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                m_arParameters.RemoveAt(0);
            }
        }

        public override void TestLoad()
        {
            base.TestLoad();

            // Restores the typed serial into the text box after the base load.
            txtUnit_Seial_Number.Text = m_strUnit_Seial_Number;
        }

        public override void StartTest()
        {
            try
            {
                // Blank or whitespace-only input shows a right-to-left error box and returns
                // without calling base.StartTest, so the thread never runs.
                if (txtUnit_Seial_Number.Text.Trim() == "")
                {
                    MessageBox.Show("הקלד מספר סידורי!", "שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    return;
                }
                // The trimmed text is stored in both the field and the parameter, which is marked
                // Pass as soon as it is non-empty.
                m_psUnit_Seial_Number.paramValueString = m_strUnit_Seial_Number = txtUnit_Seial_Number.Text.Trim();
                m_psUnit_Seial_Number.paramStatus = TestStatus.Pass;

                base.StartTest();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        #endregion

        #region Test Thread Function

        protected override void Thread_Function()
        {
            try
            {
                Get_Unit_Serial_Number();
            }
            catch
            {
                throw;
            }
        }

        #endregion
        #region Event Handlers

        private void panel1_Resize(object sender, EventArgs e)
        {
            // Keeps the entry panel 20 px below panel1 whenever panel1 resizes.
            panelUnit_Seial_Number.Top = panel1.Bottom + 20;
        }

        private void txtUnit_Seial_Number_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        #endregion

        #region Test Functions

        private void Get_Unit_Serial_Number()
        {
            try
            {
                SerialCommunication.ComError comPortErr;
                byte[] arMsg;
                int iParamIndex = 0;

                UpdateTesting(iParamIndex);

                // Get serial number
                arMsg = SendBcomMessage(COM_GET_UNIT_SERIAL_NUMBER, true, out comPortErr);
                if (comPortErr != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + comPortErr.ToString());
                arMsg = Bcom.GetMessage_Byte(arMsg);
                if (arMsg.Length < SERIAL_NUMBER_RES_LEN)
                    throw new Exception("Communication error: Message corrupted");
                // BitConverter reads in the machine's byte order, little-endian on x86. For
                // example, bytes 39 30 00 00 give 12345 and the string "12345".
                string strUnit_Seial_Number = BitConverter.ToUInt32(arMsg, 0).ToString();

                m_arParameters[iParamIndex].paramValueString = strUnit_Seial_Number;
                // Exact string comparison. The formatted value has no leading zeros, so a typed
                // "012345" fails against 12345, and non-numeric input always fails.
                if (strUnit_Seial_Number == m_strUnit_Seial_Number)
                    m_arParameters[iParamIndex].paramStatus = TestStatus.Pass;
                else
                    m_arParameters[iParamIndex].paramStatus = TestStatus.Fail;

                // Shows the read-back value and its status before the overall status is updated.
                UpdateValues(iParamIndex++);

                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
        }
        
        #endregion

        #region Cleaning Up Resources

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.txtUnit_Seial_Number = new System.Windows.Forms.TextBox();
            this.panelUnit_Seial_Number = new ATP.RTL_Panel();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.panelUnit_Seial_Number.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // btnStartTest
            // 
            this.btnStartTest.TabIndex = 1;
            // 
            // groupBoxTestResult
            // 
            this.groupBoxTestResult.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "מספר סידורי :";
            // 
            // txtUnit_Seial_Number
            // 
            this.txtUnit_Seial_Number.Location = new System.Drawing.Point(6, 23);
            this.txtUnit_Seial_Number.Name = "txtUnit_Seial_Number";
            this.txtUnit_Seial_Number.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtUnit_Seial_Number.Size = new System.Drawing.Size(100, 22);
            this.txtUnit_Seial_Number.TabIndex = 0;
            this.txtUnit_Seial_Number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUnit_Seial_Number_KeyPress);
            // 
            // panelUnit_Seial_Number
            // 
            this.panelUnit_Seial_Number.Controls.Add(this.label2);
            this.panelUnit_Seial_Number.Controls.Add(this.txtUnit_Seial_Number);
            this.panelUnit_Seial_Number.Location = new System.Drawing.Point(20, 107);
            this.panelUnit_Seial_Number.Name = "panelUnit_Seial_Number";
            this.panelUnit_Seial_Number.Size = new System.Drawing.Size(137, 56);
            this.panelUnit_Seial_Number.TabIndex = 0;
            // 
            // Unit_Serial_Number_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.panelUnit_Seial_Number);
            this.Name = "Unit_Serial_Number_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.Controls.SetChildIndex(this.panelUnit_Seial_Number, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.panelUnit_Seial_Number.ResumeLayout(false);
            this.panelUnit_Seial_Number.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
