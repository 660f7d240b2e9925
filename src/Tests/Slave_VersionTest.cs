/*
 * Reads version strings over the serial link and shows them as parameters of a version test. The
 * two arrays are parallel: entry i of m_arMessages is the request whose reply fills the parameter
 * named by entry i of m_arVersionsNames, which Init_Parameters builds. GetVer walks them in order,
 * and the Internal DVI button sends display-switch commands.
 */
using System;

namespace ATP.Tests
{
    public partial class Slave_VersionTest : VersionTest_Base
    {
        const string VERSION_DESCRIPTION = "MCB15 Slave Versions";

        /// <summary>
        /// Order must match m_arVersionsNames, because GetVer writes the reply to message i into
        /// parameter i.
        /// </summary>
        byte[][] m_arMessages = { COM_GET_SLAVE_ATP_VER, COM_GET_SLAVE_CF_VER };

        string[] m_arVersionsNames = { "SLAVE ATP ver", "CF Image ver" };

        public Slave_VersionTest()
        {
            InitializeComponent();

            SetTestName("Slave Versions Test");

            m_strTestText =
                "  -  לחץ על כפתור \"Internal DVI\" בתוכנת ה - ATP על מנת להציג את תמונת ה - PC הפנימי על צג היחידה." + System.Environment.NewLine +
                "1.  הרץ את תוכנת \"SLAVE_ATP\" במחשב הפנימי של היחידה הנבדקת." + System.Environment.NewLine +
                "2.  הזן את כתובת ה - IP של המחשב הבודק." + System.Environment.NewLine +
                "3.  לחץ על לחצן \"Connect\" בתוכנת ה - \"SLAVE ATP\"." + System.Environment.NewLine +
                "4.  לחץ על לחצן \"GET VERSIONS\" בתוכנת ה - ATP." + System.Environment.NewLine +
                "5.  וודא שהבדיקה עברה בהצלחה.";


            Init_Parameters(VERSION_DESCRIPTION, m_arVersionsNames);

            m_strStartButtonText = "Get Versions";
        }

        protected override void Thread_Function()
        {
            try
            {
                GetVer();
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends two display commands with the serial connection forced on, 25 ms apart, and
        /// restores the previous forced-connection state in finally, also after the early return.
        /// </summary>
        private void btnInternal_DVI_Click(object sender, EventArgs e)
        {
            bool bCurState = m_bForceSerialConnection;

            try
            {
                m_bForceSerialConnection = true;

                if (Is_Com_Close())
                {
                    System.Windows.Forms.MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                SerialCommunication.ComError eComError;

                SendBcomMessage(COM_OSD_BAR_OFF, false, out eComError);
                System.Threading.Thread.Sleep(25);

                SendBcomMessage(COM_DVI_IN_PC, false, out eComError);
            }
            finally
            {
                m_bForceSerialConnection = bCurState;
            }
        }

        /// <summary>
        /// Requests each version in order and stores the returned string in the matching parameter.
        /// The first communication error marks the test failed, shows the error and returns without
        /// UpdateTestStatus; clearing m_bThreadRun stops the loop between messages.
        /// </summary>
        private void GetVer()
        {
            try
            {
                if (!m_bThreadRun) return;

                SerialCommunication.ComError eComError;

                byte[] arBcomMessage;

                for (int i = 0; i < m_arMessages.Length; i++)
                {
                    UpdateTesting(i);

                    arBcomMessage = SendBcomMessage(m_arMessages[i], true, out eComError);

                    if (eComError == SerialCommunication.ComError.NoError)
                    {
                        string strVersion = BcomProtocol.Bcom.GetMessage_String(arBcomMessage);

                        m_arParameters[i].paramValueString = strVersion;

                        // Control.Invoke runs UpdateVersion on the form's UI thread and blocks
                        // this thread until it finishes.
                        this.Invoke(new InvokeDelegateInt(UpdateVersion), i);
                    }

                    else
                    {
                        SetFail(true);
                        ShowErrorMessageBox("Communication error: " + eComError.ToString());
                        return;
                    }

                    if (!m_bThreadRun) return;
                }

                UpdateTestStatus();
            }

            catch
            {
                throw;
            }
        }
    }
}
