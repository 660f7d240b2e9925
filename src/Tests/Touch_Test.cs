/*
 * Runs a touch-screen check on the unit. Thread_Function first calls Reset_UUT, which resets the
 * unit and passes only if one bit of the 8-byte BIT reply is set, then waits two seconds and runs
 * Check_Touch. Check_Touch prompts the operator in English or Hebrew depending on
 * frmMainATPForm.ATP_RIGHT_TO_LEFT, and polls COM_GET_TOUCH_DETAILS_BCOM every 50 ms. Each reply
 * is decoded by API_Parse_Get_Touch_Details_Response. The five parameters are filled in order:
 * three corner hits inside a ±20 box, one idle-release reading, and a held-press check from
 * Check_Touch_Pressed. Every polling loop also watches m_bThreadRun and stops early when it turns
 * false, leaving the current parameter's status unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using BcomProtocol;


namespace ATP.Tests
{
    /// <summary>
    /// Summary description for Touch_Test.
    /// </summary>
    public class Touch_Test : ParameterizedListTestForm
    {
        #region Constants

        /// <summary>
        /// Per-step timeout in ms. At 50 ms per read this allows about 60 reads before a corner or
        /// press wait fails. Check_Touch_Pressed multiplies it by 5 for its hold phase, giving
        /// 15000 ms or about 300 reads.
        /// </summary>
        private const int TOUCH_TIMEOUT = 3000;
        /// <summary>
        /// Sleep between touch reads, and also the amount added to the elapsed counters. Elapsed
        /// time is counted from these increments rather than measured, so time spent on serial
        /// traffic makes each real wait longer than the counted value.
        /// </summary>
        private const int TOUCH_GET_STATUS_INTERVAL = 50;

        /// <summary>
        /// Half-width of the accepted square around each target, applied to both axes. For (20,20)
        /// a press at x 0..40 and y 0..40 passes; for (1900,1060) it must be at x 1880..1920 and y
        /// 1040..1080.
        /// </summary>
        private const UInt16 TOUCH_POINT_OFFSET = 20;
        private const UInt16 TOUCH_POINT_X_OFFSET = 20;
        private const UInt16 TOUCH_POINT_Y_OFFSET = 20;

        #endregion

        #region Memeber Fields

        /// <summary>
        /// Corner targets compared with the x/y decoded from the touch reply. Their order in
        /// m_arTouch_Points sets both the prompt order and the parameter order.
        /// </summary>
        Point m_pntTouch_Up_Left_Location = new Point(20,20);
        Point m_pntTouch_Down_Left_Location = new Point(20, 1060);
        Point m_pntTouch_Down_Right_Location = new Point(1900, 1060);
        /// <summary>
        /// Filled in the constructor. Check_Touch indexes it in step with parameters 0 to 2.
        /// </summary>
        Point[] m_arTouch_Points = null;

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Sets the test name, the operator steps shown on the form, the target list and the five
        /// result parameters. It also shows the global details box, where every parsed touch
        /// reading gets logged.
        /// </summary>
        public Touch_Test()
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            //
			// Set test properties
			//

            // Set test name
            SetTestName("CPU C Touch Test");

            // Set test text
            this.m_strTestText = "1.  לחץ על לחצן \"Start Test\" בתוכנת ה - ATP" + Environment.NewLine +
                "2.  עקוב אחרי הוראות ההפעלה המוצגות בתוכנת ה - ATP ובצע אותן." + Environment.NewLine +
                Environment.NewLine +
                    "כשתתבקש:" + Environment.NewLine +
                    "-  לחץ בעזרת האצבע על צג היחידה בפינה השמאלית העליונה וודא הודעת \"PASS\" בתוכנת ה - ATP." + Environment.NewLine +
                    "-  לחץ בעזרת האצבע על צג היחידה בפינה השמאלית התחתונה וודא הודעת \"PASS\" בתוכנת ה - ATP." + Environment.NewLine +
                    "-  לחץ בעזרת האצבע על צג היחידה בפינה הימנית התחתונה וודא הודעת \"PASS\" בתוכנת ה - ATP." + Environment.NewLine +
                    "-  שחרר את לחיצתך על צג היחידה וודא הודעת \"PASS\" בתוכנת ה - ATP." + Environment.NewLine +
                    "-  לחץ בעזרת האצבע במרכז הצד הימני של צג היחידה והזז את האצבע תוך כדי לחיצה למרכז הצד השמאלי של הצג ובחזרה לצד ימין." + Environment.NewLine +
                    "*  מעבר מצידו האחד של הצג לצידו השני יימשך כשלוש שניות!" + Environment.NewLine +
                    "    המשך להזיז את האצבע מימין לשמאל ובחזרה עד שתתבקש לשחרר את לחיצתך (15 שניות) וודא הודעת \"PASS\" בתוכנת ה - ATP.";

            // Order is upper-left, lower-left, lower-right, matching the first three parameters
            // added below.
            m_arTouch_Points = new Point[] {m_pntTouch_Up_Left_Location, m_pntTouch_Down_Left_Location, m_pntTouch_Down_Right_Location};
            
            // Check_Touch fills indices 0 to 4 in exactly this order through iParamIndex.
            // Inserting or reordering a line here shifts which result each step writes.
            m_arParameters.Add(new ParameterStruct("Touch point Up Left"));
            m_arParameters.Add(new ParameterStruct("Touch point Down Left"));
            m_arParameters.Add(new ParameterStruct("Touch point Down Right"));
            m_arParameters.Add(new ParameterStruct("Touch released"));
            m_arParameters.Add(new ParameterStruct("Touch pressed"));

            //////////// Global details control ////////////
            lblGlobalDetails.Visible = true;
            txtGlobalDetails.Visible = true;
        }

        #endregion

        #region Test Thread Function

        /// <summary>
        /// The reset must succeed before any touch polling. A false result, from a clear BIT bit or
        /// a stopped thread, is turned into an exception here.
        /// </summary>
        protected override void Thread_Function()
        {
            try
            {
                // Reset
                if (!Reset_UUT())
                    throw new Exception("Reset was not successfull at Reset_UUT");
                // Extra settle time after the reset, on top of the 4000 ms wait inside Reset_UUT,
                // before touch reads begin.
                Thread.Sleep(2000);
                // Check touch
                Check_Touch();
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Communication Functions

        /// <summary>
        /// Resets the unit and reads its BIT report. Returns true only if bit lngBit of the
        /// assembled 64-bit value is set, and marks the test failed otherwise. If m_bThreadRun is
        /// cleared partway through, it returns false without calling SetFail.
        /// </summary>
        private bool Reset_UUT()
        {
            bool bRetVal = false;

            try
            {
                int iMsgExpectedLength = 8;

                SerialCommunication.ComError comPortErr;
                byte[] arMsg;
                int i;
                bool bBitResponseAtOn = true;
                // Milliseconds to wait after COM_RESET before asking for BIT.
                int iBIT_Power_On_Delay = 4000;

                // deafult is: LMT support at PortC3
                ulong lngBit = 8;

                // Only the port error of the reset reply is checked; its contents are not used.
                arMsg = SendBcomMessage(COM_RESET, false, out comPortErr);
                if (comPortErr != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + comPortErr.ToString());

                Thread.Sleep(iBIT_Power_On_Delay);

                // Discards whatever arrived during the 4000 ms wait, so those bytes are not read
                // as part of the BIT reply.
                ClearRxBuffer();
                arMsg = SendBcomMessage(COM_GET_BIT, true, out comPortErr);
                // Checked after the send returns: a stop request ends the method with false.
                if (!m_bThreadRun)
                    return bRetVal;

                if (comPortErr != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + comPortErr.ToString());
                arMsg = Bcom.GetMessage_Byte(arMsg);
                // The first 8 payload bytes form the BIT word, so a shorter payload is treated as
                // corrupted.
                if (arMsg.Length < iMsgExpectedLength)
                    throw new Exception("Communication error: Message corrupted");
                if (!m_bThreadRun)
                    return bRetVal;

                // Convert received msg bytes to bits
                ulong lngBitsBuff = 0;
                // Fixed at false, so the else branch runs and byte 0 becomes the least significant
                // byte.
                bool bBIT_InNetworkOrder = false;
                if (bBIT_InNetworkOrder)
                {
                    for (i = 0; i < iMsgExpectedLength; i++)
                        lngBitsBuff |= (UInt64)arMsg[i] << (iMsgExpectedLength - 1 - i) * 8;
                }
                else
                {
                    // Little-endian packing: byte i fills bits 8i..8i+7. For example,
                    // arMsg[0]=0x0C with all other bytes zero gives 0x0C.
                    for (i = 0; i < iMsgExpectedLength; i++)
                        lngBitsBuff |= (UInt64)arMsg[i] << i * 8;
                }

                // Check received bits
                if (bBitResponseAtOn)
                {
                    // lngBit 8 is bit 3 of byte 0. With 0x0C, 0x0C & 8 = 8 and the reset passes;
                    // with 0x04 the result is 0 and it fails.
                    if ((lngBit & lngBitsBuff) != 0)
                        bRetVal = true;
                    else
                        bRetVal = false;
                }
                else
                {
                    // Inverted sense, used when bBitResponseAtOn is false: passes when the bit is
                    // clear.
                    if ((lngBit & lngBitsBuff) == 0)
                        bRetVal = true;
                    else
                        bRetVal = false;
                }
                if (!bRetVal)
                {
                    SetFail(true);
                }
            }
            catch
            {
                // An exception thrown before the bit check leaves bRetVal false, so the test is
                // marked failed before the exception is rethrown.
                if (!bRetVal)
                    SetFail(true);

                throw;
            }

            return bRetVal;
        }

        #endregion

        #region Test Functions

        /// <summary>
        /// Each step begins only after its ShowMessageBox call returns. Results go into
        /// m_arParameters and are shown through UpdateTesting and UpdateValues; UpdateTestStatus
        /// runs once all five steps are done.
        /// </summary>
        private void Check_Touch()
        {
            try
            {
                SerialCommunication.ComError comPortErr;
                byte[] arMsg;
                int iParamIndex = 0;

                // This first prompt also asks for the upper-left press, so the loop shows no extra
                // prompt for i = 0.
                if (!frmMainATPForm.ATP_RIGHT_TO_LEFT)
                    ShowMessageBox("Make sure that there is no presuere on the touch screen." + Environment.NewLine +
                        "Press OK to continue" + Environment.NewLine +
                        Environment.NewLine +
                        "and than press at the Upper Left corner of the UUT display with your finger.",
                        "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                else
                    ShowMessageBox("וודא שלא מופעל שום לחץ על מסך המגע." + Environment.NewLine +
                        "לחץ OK להמשך" + Environment.NewLine +
                        Environment.NewLine +
                        "לאחר מכן לחץ באצבעך על הפינה השמאלית העליונה של צג היחידה.",
                        "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                int i, j;
                bool bPressed;
                UInt16 x, y;
                bool bTouch_pressed;
                int k;
                // k holds the index whose prompt was last shown. Starting at 0 suppresses a prompt
                // for the first corner; for i = 1 and 2, k differs from i, so each later corner
                // gets exactly one prompt.
                for (i = 0, k = 0; i < m_arTouch_Points.Length; i++)
                {
                    if (k != i)
                    {
                        if (i == 1)
                        {
                            if (!frmMainATPForm.ATP_RIGHT_TO_LEFT)
                                ShowMessageBox("Press at the Lower Left corner of the UUT display with your finger.",
                                    "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            else
                                ShowMessageBox("לחץ באצבעך על הפינה השמאלית התחתונה של צג היחידה.",
                                    "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                        else if (i == 2)
                        {
                            if (!frmMainATPForm.ATP_RIGHT_TO_LEFT)
                                ShowMessageBox("Press at the Lower Right corner of the UUT display with your finger.",
                                    "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            else
                                ShowMessageBox("לחץ באצבעך על הפינה הימנית התחתונה של צג היחידה.",
                                    "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }

                        k = i;
                    }

                    // Marks the current parameter as under test before polling starts.
                    UpdateTesting(iParamIndex);

                    // j counts elapsed ms in 50 ms steps. The loop exits on a hit (Pass), on
                    // reaching 3000 (Fail), or when m_bThreadRun goes false (no status set).
                    for (j = 0; m_bThreadRun; )
                    {
                        Thread.Sleep(TOUCH_GET_STATUS_INTERVAL);

                        // Get touch info
                        arMsg = SendBcomMessage(COM_GET_TOUCH_DETAILS_BCOM, true, out comPortErr);
                        if (comPortErr != SerialCommunication.ComError.NoError)
                            throw new Exception("Communication error: " + comPortErr.ToString());
                        arMsg = Bcom.GetMessage_Byte(arMsg);

                        API_Parse_Get_Touch_Details_Response(arMsg, out bPressed, out x, out y);

                        // A pressed reading outside the box is ignored and polling continues, so a
                        // touch in the wrong place never fails early; it only runs out the
                        // timeout.
                        if (bPressed)
                            if (x >= m_arTouch_Points[i].X - TOUCH_POINT_OFFSET && x <= m_arTouch_Points[i].X + TOUCH_POINT_OFFSET
                                && y >= m_arTouch_Points[i].Y - TOUCH_POINT_OFFSET && y <= m_arTouch_Points[i].Y + TOUCH_POINT_OFFSET)
                            {
                                m_arParameters[iParamIndex].paramStatus = TestStatus.Pass;
                                break;
                            }

                        // Check timeout
                        j += TOUCH_GET_STATUS_INTERVAL;
                        if (j >= TOUCH_TIMEOUT)
                        {
                            m_arParameters[iParamIndex].paramStatus = TestStatus.Fail;
                            break;
                        }
                    }
                    // Leaves the corner loop without calling UpdateValues for the unfinished step.
                    if (!m_bThreadRun)
                    {
                        break;
                    }

                    // Displays the result, then advances iParamIndex to the next parameter.
                    UpdateValues(iParamIndex++);
                }

                if (!m_bThreadRun)
                    return;

                //
                // Check touch released
                //
                if (!frmMainATPForm.ATP_RIGHT_TO_LEFT)
                    ShowMessageBox("Release the touch screen and make sure that there is no presuere on it." + Environment.NewLine +
                        "Press OK to continue",
                        "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                else
                    ShowMessageBox("הרם את אצבעך ממסך המגע וודא שלא מופעל עליו שום לחץ." + Environment.NewLine +
                        "לחץ OK להמשך",
                        "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                // The release check (index 3) takes a single reading after OK rather than polling.
                // It passes only if that one reading reports not pressed.
                UpdateTesting(iParamIndex);

                // Get touch info
                arMsg = SendBcomMessage(COM_GET_TOUCH_DETAILS_BCOM, true, out comPortErr);
                if (comPortErr != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + comPortErr.ToString());
                arMsg = Bcom.GetMessage_Byte(arMsg);

                API_Parse_Get_Touch_Details_Response(arMsg, out bPressed, out x, out y);
                if (!bPressed)
                    m_arParameters[iParamIndex].paramStatus = TestStatus.Pass;
                else
                    m_arParameters[iParamIndex].paramStatus = TestStatus.Fail;

                UpdateValues(iParamIndex++);

                if (!m_bThreadRun)
                    return;

                //
                // Check touch pressed
                //
                bTouch_pressed = Check_Touch_Pressed(ref iParamIndex);
                // Check_Touch_Pressed returns true when stopped early, so its result must be
                // discarded here if m_bThreadRun is false.
                if (!m_bThreadRun)
                    return;
                // Index 4, the last parameter.
                if (bTouch_pressed)
                    m_arParameters[iParamIndex].paramStatus = TestStatus.Pass;
                else
                    m_arParameters[iParamIndex].paramStatus = TestStatus.Fail;

                UpdateValues(iParamIndex++);

                if (!frmMainATPForm.ATP_RIGHT_TO_LEFT)
                    ShowMessageBox("Release the touch screen." + Environment.NewLine +
                        "Press OK to finish test",
                        "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                else
                    ShowMessageBox("הרם את אצבעך ממסך המגע." + Environment.NewLine +
                        "לחץ OK לסיום הבדיקה",
                        "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                // Runs only after the final release prompt is acknowledged.
                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Two-phase check. It first waits up to 3000 ms for any press, ignoring position. It then
        /// requires the press to stay down on every 50 ms read for 15000 ms; a single not-pressed
        /// reading in this hold phase fails. Failures are described in global details. paramIndex
        /// is only read, for UpdateTesting; the caller sets the status.
        /// </summary>
        private bool Check_Touch_Pressed(ref int paramIndex)
        {
            if (!frmMainATPForm.ATP_RIGHT_TO_LEFT)
                ShowMessageBox("Press on the UUT display with your finger and move your finger on the screen while presing it until you will be notify to release the touch." + Environment.NewLine +
                    "Press OK to continue",
                    "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            else
                ShowMessageBox("לחץ בעזרת האצבע במרכז הצד הימני של צג היחידה והזז את האצבע תוך כדי לחיצה למרכז הצד השמאלי של הצג ובחזרה לצד ימין." + Environment.NewLine +
                    "*  מעבר מצידו האחד של הצג לצידו השני יימשך כשלוש שניות!" + Environment.NewLine +
                    "המשך להזיז את האצבע מימין לשמאל ובחזרה עד שתתבקש לשחרר את לחיצתך." + Environment.NewLine +
                    "לחץ OK להמשך",
                    "Touch Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

            UpdateTesting(paramIndex);

            SerialCommunication.ComError comPortErr;
            byte[] arMsg;
            int i;
            bool bPressed;
            UInt16 x, y;

            // Check if touch is pressed

            for (i = 0; m_bThreadRun; )
            {
                Thread.Sleep(TOUCH_GET_STATUS_INTERVAL);

                // Get touch info
                arMsg = SendBcomMessage(COM_GET_TOUCH_DETAILS_BCOM, true, out comPortErr);
                if (comPortErr != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + comPortErr.ToString());
                arMsg = Bcom.GetMessage_Byte(arMsg);

                API_Parse_Get_Touch_Details_Response(arMsg, out bPressed, out x, out y);
                if (bPressed)
                {
                    // Any press counts here; the x, y values are not checked.
                    break;
                }

                // Check timeout
                i += TOUCH_GET_STATUS_INTERVAL;
                if (i >= TOUCH_TIMEOUT)
                {
					AddToGlobalDetails("No press detected in " + TOUCH_TIMEOUT + "ms");
					return false;
                }
            }

            // Check timeout of released touch

            for(i = 0; m_bThreadRun; )
            {
				Thread.Sleep(TOUCH_GET_STATUS_INTERVAL);

				// Get touch info
				arMsg = SendBcomMessage(COM_GET_TOUCH_DETAILS_BCOM, true, out comPortErr);
				if (comPortErr != SerialCommunication.ComError.NoError)
					throw new Exception("Communication error: " + comPortErr.ToString());
				arMsg = Bcom.GetMessage_Byte(arMsg);

				API_Parse_Get_Touch_Details_Response(arMsg, out bPressed, out x, out y);
            	// One released reading is enough to fail, so briefly lifting the finger while
            	// moving it ends the check.
            	if(!bPressed)
            	{
					AddToGlobalDetails("Touch release detected while touch is being pressed!");
					return false;
            	}

				// Check timeout
				i += TOUCH_GET_STATUS_INTERVAL;
				// 3000*5 = 15000 ms of continuous press ends the hold phase with success.
				if (i >= TOUCH_TIMEOUT*5)
				{
					break;
				}
            }
            
            // Also reached when m_bThreadRun turns false during either loop, without a full hold.
            // Callers must check m_bThreadRun before trusting true.
            return true;
        }

        #endregion

        #region API

        // if the msg is too short to be parsed, exception will be thrown
        public void API_Parse_Get_Touch_Details_Response(byte[] msg, out bool pressed, out UInt16 x, out UInt16 y)
        {
            // Needs 5 bytes: byte 0 is the press flag, bytes 1–2 are x and bytes 3–4 are y. Any
            // extra bytes are ignored.
            if (msg.Length < 5)
                throw new Exception("Error at 'API_Parse_Get_Touch_Details_Response': Message too short");

            // Any nonzero byte counts as pressed.
            pressed = Convert.ToBoolean(msg[0]);
            // BitConverter reads in the machine's byte order, little-endian on x86. For example,
            // bytes 01 14 00 1C 04 give pressed, x = 20, y = 1052.
            x = BitConverter.ToUInt16(msg, 1);
            y = BitConverter.ToUInt16(msg, 3);

			// Logs every reading, so the global details box gets one line per 50 ms poll.
			AddToGlobalDetails(String.Format("X = {0}, Y = {1}, Pressed = {2}", x, y, pressed));
        }

        #endregion

        #region Cleaning Up Resources

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // InitializeComponent here never assigns components, so only base.Dispose does any
            // work.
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
            this.groupBoxTestResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // Touch_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Name = "Touch_Test";
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
