/*
 * Polls discrete inputs from the unit and passes each one only when the operator toggles it
 * through its inactive state and then its active state, in list order. A worker thread sends the
 * configured read commands in a loop, turns each reply into a 0 or 1 per input, and hands off to
 * the UI thread to update labels and statuses. The per-input flags, the current index and the
 * all-pass flag are shared between those two threads; UpdateDiscreteStatus runs only through
 * Invoke, so it never overlaps the worker's reads. The default setup tests four inputs packed as
 * bits of one reply word, and Change_Discrete_List can replace the commands, names and active
 * levels before a run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using BcomProtocol;
using SerialCommunication;

namespace ATP.Tests
{
    /// <summary>
    /// Summary description for DiscreteInTest.
    /// </summary>
    public class DiscreteInTest : ParameterizedListTestForm
    {
        #region members & constructor

        #region Constants
        private const int DISC_1_INDEX = 0;
        private const int DISC_2_INDEX = 1;
        private const int DISC_3_INDEX = 2;
        private const int DISC_4_INDEX = 3;

        /// <summary>
        /// Active levels are compared with states that are always reduced to 0 or 1, so any active
        /// mode passed in must be one of these two values.
        /// </summary>
        public const ushort ACTIVE_MODE = 1;
        public const ushort INACTIVE_MODE = 0;

        private const string ACTIVE_MODE_STRING = "ON";
        private const string INACTIVE_MODE_STRING = "OFF";
        #endregion

        #region Members

        /// <summary>
        /// Commands to set. Default is Discrete In Tests
        /// </summary>
        byte[][] m_arMessages = { COM_GET_DISCRETE_IN_RD_CS3 };//commands for mesg
        /// <summary>
        /// Marks for every discrete input whether it reached its active mode [0] and its inactive mode [1].
        /// Default is Discrete In Tests
        /// </summary>
        bool[][] m_arbDiscrete_Status = null;

        /// <summary>
        /// flag that tells whether all discrete inputs passed.
        /// </summary>
        bool m_bAllDiscretePass = false;

        /// <summary>
        /// Holds the actual value which is red from ATP
        /// </summary>
        ushort[] m_arDiscreteState = null;
        /// <summary>
        /// Holds the which active mode ON or OFF is active 
        /// </summary>
        ushort[] m_arDiscreteActiveMode = null;

        /// <summary>
        /// Index of the discrete the operator is expected to toggle now; it only moves forward, by
        /// one, when that discrete passes, and any other discrete that completes a toggle while it
        /// is not current is failed.
        /// </summary>
        private int m_nCurrentTestingDiscrete = 0; // currently tested discrete;
        /// <summary>
        /// Defines weather its a discrete test where we want to split disrcete to bits.
        /// The default is true
        /// </summary>
        public bool m_bUse_Split_Discrete = true;
        #endregion

        #region "Windows Form Designer generated code"
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DiscreteInTest()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            SetTestName("Discrete In Test");

            m_strTestText =
                "1.  לחץ על לחצן \"התחל בדיקה\" בתוכנת ה - ATP." + Environment.NewLine +
                "2.  שנה את מצב מפסק DISC_1 בצב\"ד למצב ON." + Environment.NewLine +
                "3.  וודא שמצב DISC_1 השתנה ממצב \"לא נבדק\" למצב \"תקין\"." + Environment.NewLine +
                "4.  החזר מצב מפסק DISC_1 בצב\"ד למצב OFF." + Environment.NewLine +
                "5.  בצע סעיפים 1 - 4 עבור DISC_2-4.";

            m_arParameters.Add(new ParameterStruct("DISC_1"));
            m_arParameters.Add(new ParameterStruct("DISC_2"));
            m_arParameters.Add(new ParameterStruct("DISC_3"));
            m_arParameters.Add(new ParameterStruct("DISC_4"));

            // Every per-discrete array is sized from the parameter count, so the index of a name
            // in m_arParameters is also its index into the state, flag and active-mode arrays.
            m_arDiscreteState = new ushort[m_arParameters.Count];
            m_arbDiscrete_Status = new bool[m_arParameters.Count][];

            m_arDiscreteActiveMode = new ushort[m_arParameters.Count];
            for (int i = 0; i < m_arbDiscrete_Status.Length; i++)
            {
                m_arbDiscrete_Status[i] = new bool[2];
                // By default a discrete counts as active when its bit reads 1.
                m_arDiscreteActiveMode[i] = ACTIVE_MODE;
            }//for (int i = 0; i < m_arbDiscrete_Status.Length; i++)

            m_strStartButtonText = "התחל בדיקה";
        }
        #endregion

        #endregion


        protected override void Thread_Function()
        {
            try
            {
                CheckDiscrete();
            }
            catch
            {
                throw;
            }
        }//Thread_Function

        /// <summary>
        /// Replaces the commands, names and active levels for a run; the flag and state arrays are
        /// rebuilt to the new name count, but the active-mode array is the caller's own array
        /// object, so it should have the same length as discreteNames.
        /// </summary>
        public void Change_Discrete_List(byte[][] messages, string[] discreteNames, ushort[] discreteActiveMode)
        {
            m_arMessages = messages;
            m_arParameters.Clear();
            for (int i = 0; i < discreteNames.Length; i++)
                m_arParameters.Add(new ParameterStruct(discreteNames[i]));

            m_arDiscreteState = new ushort[m_arParameters.Count];
            m_arbDiscrete_Status = new bool[m_arParameters.Count][];

            for (int i = 0; i < m_arbDiscrete_Status.Length; i++)
            {
                m_arbDiscrete_Status[i] = new bool[2];
            }//for (int i = 0; i < m_arbDiscrete_Status.Length; i++)

            m_arDiscreteActiveMode = discreteActiveMode;
        }//ChangeDiscreteList


        private void CheckDiscrete()
        {
            try
            {
                ComError ATPComError;
                byte[] atpReturnMessage;

                for (int i = 0; i < m_arParameters.Count; i++)
                {
                    // Clears both seen-flags of every discrete so a repeated run starts from
                    // scratch; flag [0] marks that the active level was seen and flag [1] that the
                    // inactive level was seen.
                    m_arbDiscrete_Status[i][0] = m_arbDiscrete_Status[i][1] = false;
                }//for (int i = 0; i < m_arParameters.Count; i++)			

                m_bAllDiscretePass = false;

                m_nCurrentTestingDiscrete = 0;


                // ATP ON
                atpReturnMessage = SendBcomMessage(COM_ATP_ON, true, out ATPComError);
                if (ATPComError != ComError.NoError)
                {
                    throw new Exception("Communication error: " + ATPComError.ToString());
                }	//if (ATPComError != SerialCommunication.ComError.NoError)



                ushort discreteStatus;
                // Loops until UpdateDiscreteStatus reports that all discretes passed or the run is
                // stopped; a discrete that fails is never reset, so the loop then only ends by
                // stopping.
                while (!m_bAllDiscretePass && m_bThreadRun)
                {
                    for (int i = 0; i < m_arMessages.Length; i++)
                    {
                        // Read disc
                        atpReturnMessage = SendBcomMessage(m_arMessages[i], true, out ATPComError);
                        if (ATPComError != ComError.NoError)
                        {
                            throw new Exception("Communication error: " + ATPComError.ToString());
                        }

                        // BitConverter.ToUInt16 needs at least two bytes, hence the length check
                        // on the extracted payload.
                        atpReturnMessage = Bcom.GetMessage_Byte(atpReturnMessage);
                        if (atpReturnMessage.Length < 2)
                        {
                            throw new Exception("Communication error: Message corrupted");
                        }
                        discreteStatus = SerialCom.SwapUshort(BitConverter.ToUInt16(atpReturnMessage, 0));

                        // In split mode one reply word holds four discretes as bits; otherwise
                        // reply i stands for discrete i, which needs as many parameters as
                        // commands.
                        if (m_bUse_Split_Discrete)
                            Split_Discrete(discreteStatus, i);
                        else
                        {
                            // Any nonzero word counts as 1, so it can be compared against an
                            // active mode of 0 or 1.
                            if (discreteStatus != 0)
                                discreteStatus = 1;
                            m_arDiscreteState[i] = discreteStatus;
                        }	//else

                        if (!m_bThreadRun)
                            return;
                    }	//for i

                    if (m_bThreadRun)
                    {
                        // Labels are controls and must be changed on the UI thread; Invoke also
                        // blocks this thread until the update finishes, so the shared flags are
                        // not read while being written.
                        this.Invoke(new InvokeDelegateVoid(UpdateDiscreteStatus));
                        System.Threading.Thread.Sleep(50);
                    }

                }//while (m_bAll || ... )

                // Stopping before every discrete passed records a failure; stopping after all
                // passed records nothing here.
                if ((!m_bThreadRun) && (!m_bAllDiscretePass))
                {
                    SetFail(true);
                    return;
                }

            }
            catch
            {
                throw;
            }
        }//CheckDiscrete




        /// <summary>
        /// Writes entries 0 to 3 from bits 0 to 3 whatever i is, so the state array must have at
        /// least four entries and several commands would overwrite the same entries; for example
        /// word 0x0005 gives states 1, 0, 1, 0.
        /// </summary>
        private void Split_Discrete(ushort discreteStatus, int i)
        {
            ushort tempDiscreteState;
            // Disc 1
            tempDiscreteState = (ushort)(discreteStatus & 0x0001);

            if (tempDiscreteState != 0)
                tempDiscreteState = 1;

            m_arDiscreteState[0] = tempDiscreteState;

            // Disc 2
            tempDiscreteState = (ushort)(discreteStatus & 0x0002);
            if (tempDiscreteState != 0)
                tempDiscreteState = 1;
            m_arDiscreteState[1] = tempDiscreteState;

            // Disc 3
            tempDiscreteState = (ushort)(discreteStatus & 0x0004);
            if (tempDiscreteState != 0)
                tempDiscreteState = 1;

            m_arDiscreteState[2] = tempDiscreteState;

            // Disc 4
            tempDiscreteState = (ushort)(discreteStatus & 0x0008);
            if (tempDiscreteState != 0)
                tempDiscreteState = 1;

            m_arDiscreteState[3] = tempDiscreteState;

        }	//Split_Discrete



        private void UpdateDiscreteStatus()
        {
            try
            {
                if (!m_bThreadRun)
                    return;

                int i;
                ushort temp;

                bool cont_next = false;
                // updates every discrete status.
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    temp = m_arDiscreteState[i];
                    // Only untested discretes are evaluated; passed or failed ones only have their
                    // label redrawn with the latest state.
                    if (m_arParameters[i].paramStatus == TestStatus.Unexecuted)
                    {
                        if (m_arDiscreteState[i] == m_arDiscreteActiveMode[i])
                        {
                            // Reaching the active level before the inactive level was ever seen
                            // fails the discrete at once, as when a switch is already on at the
                            // start of the run.
                            if (!m_arbDiscrete_Status[i][1])
                            {
                                m_arParameters[i].paramStatus = TestStatus.Fail;
                                m_arLabels[i].Text = ACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + FAIL;
                                m_arLabels[i].ForeColor = Color.Red;
                            }//if m_arbDiscrete_Status[0]
                            else
                            {
                                // set as good
                                m_arbDiscrete_Status[i][0] = true;
                                m_arLabels[i].Text = ACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ")";
                            }
                        }//if (m_arDiscreteState[i] == ACTIVE_MODE)
                        else
                        {
                            m_arbDiscrete_Status[i][1] = true;
                            m_arLabels[i].Text = INACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ")";
                        }//if (m_arDiscreteState[i] == ACTIVE_MODE) else.

                        // Example with active mode 1: a poll reading 0 sets flag [1], a later poll
                        // reading 1 sets flag [0], and with both set the discrete passes if it is
                        // the current one, or fails if the operator toggled it out of turn.
                        if (m_arbDiscrete_Status[i][0] && m_arbDiscrete_Status[i][1])
                        {
                            if (i == m_nCurrentTestingDiscrete)
                            {
                                // Test is performed on Current index
                                m_arParameters[i].paramStatus = TestStatus.Pass;
                                if (m_arDiscreteState[i] == m_arDiscreteActiveMode[i])
                                    m_arLabels[i].Text = ACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + PASS;
                                else
                                    m_arLabels[i].Text = INACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + PASS;
                                cont_next = true;
                            }//if (i == m_nCurrentTestingDiscrete)
                            else
                            {
                                // pass/fail depends if the current testing paramerter status is Fail
                                m_arParameters[i].paramStatus = TestStatus.Fail;
                                m_arLabels[i].ForeColor = Color.Red;
                                if (m_arDiscreteState[i] == m_arDiscreteActiveMode[i])
                                    m_arLabels[i].Text = ACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + FAIL;
                                else
                                    m_arLabels[i].Text = INACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + FAIL;
                            }
                        }//if (m_arbDiscrete_Status[0] && m_arbDiscrete_Status[1])
                    }//if (m_arParameters[i].paramStatus == TestStatus.Unexecuted)
                    else if (m_arParameters[i].paramStatus == TestStatus.Pass)
                    {
                        // Parameter status is Pass
                        m_arLabels[i].ForeColor = Color.Black;
                        if (m_arDiscreteState[i] == m_arDiscreteActiveMode[i])
                            m_arLabels[i].Text = ACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + PASS;
                        else
                            m_arLabels[i].Text = INACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + PASS;
                    }	// else if (m_arParameters[i].paramStatus == TestStatus.Pass)
                    else if (m_arParameters[i].paramStatus == TestStatus.Fail)
                    {
                        m_arLabels[i].ForeColor = Color.Red;
                        if (m_arDiscreteState[i] == m_arDiscreteActiveMode[i])
                            m_arLabels[i].Text = ACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + FAIL;
                        else
                            m_arLabels[i].Text = INACTIVE_MODE_STRING + " (" + m_arDiscreteState[i] + ") - " + FAIL;
                    }	//else if (m_arParameters[i].paramStatus == TestStatus.Fail)
                }//for


                // if test is done on current index, continute to next.
                if (cont_next)
                    m_nCurrentTestingDiscrete++;

                // Check pass for all parameters
                bool allPass = true;
                // Discretes that are still untested or failed keep the run going; only all Pass
                // ends the polling loop.
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    if (m_arParameters[i].paramStatus != TestStatus.Pass)
                    {
                        allPass = false;
                        break;
                    }	//if 
                }	//for

                // Check result
                if (allPass)
                {
                    m_bAllDiscretePass = true;
                    SetPass(false);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }	//UpdateDiscreteStatus

        #region Dispose
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">boolean value</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not from a
            // finalizer.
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
            // DiscreteInTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8, 16);
            this.Name = "DiscreteInTest";
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion





    }	//DiscreteInTest
}
