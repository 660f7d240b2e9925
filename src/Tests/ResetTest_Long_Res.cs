using System;
using System.Windows.Forms;
using BcomProtocol;

namespace ATP.Tests
{
    public partial class ResetTest_Long_Res : ParameterizedListTestForm
    {

        public const int AFTER_RESET_BIT_INDEX = 3;

        /// <summary>
        /// When true the test passes only if the after-reset bit is set in the BIT word read after
        /// the reset; when false it passes only if that bit is clear.
        /// </summary>
        public bool m_b1_IS_WD_OCCURRED = true;

        /// <summary>
        /// Milliseconds the test thread sleeps after sending COM_RESET before asking the unit for
        /// BIT again.
        /// </summary>
        public int RESET_TIME = 4000;



        public ResetTest_Long_Res()
        {
            InitializeComponent();

            SetTestName("Watchdog Test");

            m_strTestText =
                "1.  לחץ על כפתור \"Start Test\" בתוכנת ה - ATP." + Environment.NewLine +
                "2.  וודא שהפרמטר 'After Reset' הפך ל - 'תקין'.";

            m_arParameters.Add(new ParameterStruct("After Reset"));
        }

        protected override void Thread_Function()
        {
            try
            {
                Check_Reset_Bit();
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads BIT, resets the unit, waits RESET_TIME and reads BIT again; only the second reply
        /// is judged, and its error code is the one checked below.
        /// </summary>
        private void Check_Reset_Bit()
        {
            try
            {
                // Eight bytes make the 64-bit BIT word; a shorter payload is rejected as corrupted
                // before any byte is indexed.
                const int n_BIT_SIZE = 4 * 2;
                // Mask 8 is 1 << 3, i.e. bit 3 of the assembled word.
                const UInt64 n_BIT_AFTER_RESET = 8;

                SerialCommunication.ComError eComError;
                byte[] arBcomMessage;

                int i = 0;          //Parameters' index.

                // A stop request returns without setting a status, here and at each later check.
                if (!m_bThreadRun) return;
                UpdateTesting(i);

                //Send the get Bit message to the unit
                arBcomMessage = SendBcomMessage(COM_GET_BIT, true, out eComError);

                // Sent without waiting for an answer; the unit's state is read only after the
                // sleep below.
                arBcomMessage = SendBcomMessage(COM_RESET, false, out eComError);

                

                // The receive buffer is cleared after this wait so bytes left over from before the
                // reset are not parsed as the BIT reply.
                System.Threading.Thread.Sleep(this.RESET_TIME);

                //Clear the communication receive buffer
                ClearRxBuffer();
                
                //Send the get Bit message to the unit
                arBcomMessage = SendBcomMessage(COM_GET_BIT, true, out eComError);

                //Exit the thread, to stop testing.
                if (!m_bThreadRun) return;


                //Error?
                if (eComError != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + eComError.ToString());

                // Check length
                arBcomMessage = BcomProtocol.Bcom.GetMessage_Byte(arBcomMessage);

                //Message corrupted?
                if (arBcomMessage.Length < n_BIT_SIZE)
                    throw new Exception("Communication error: Message corrupted");

                //Exit the thread, to stop testing.
                if (!m_bThreadRun) return;



                //Extract the BIT variable from the unit
                bool bTestPass;

                UInt64 nBIT = 0;
                bool bBigEndian = false;
                if (!bBigEndian)
                {
                    // Little-endian: byte c fills bits 8c to 8c+7, so a payload starting {0x08, 0,
                    // ...} gives nBIT = 8, which matches the mask.
                    for (int c = 0; c < n_BIT_SIZE; c++)
                        nBIT |= (UInt64)arBcomMessage[c] << c * 8;
                }
                else
                {
                    for (int c = 0; c < n_BIT_SIZE; c++)
                        nBIT |= (UInt64)arBcomMessage[c] << (byte)((n_BIT_SIZE - 1 - c) * 8);
                }

                if (this.m_b1_IS_WD_OCCURRED)
                {
                    //Parse the BIT variable, according to the test definition
                    if ((n_BIT_AFTER_RESET & nBIT) != 0) // indicates on watch dog
                        bTestPass = true;
                    else
                        bTestPass = false;
                }
                else
                {
                    //Parse the BIT variable, according to the test definition
                    if ((n_BIT_AFTER_RESET & nBIT) == 0) // indicates on watch dog
                        bTestPass = true;
                    else
                        bTestPass = false;
                }
                    //Indicate that the test has passed in the ATP
                if (bTestPass)
                    m_arParameters[i].paramStatus = TestStatus.Pass;

                //Indicate that the test has failed in the ATP
                else
                    m_arParameters[i].paramStatus = TestStatus.Fail;

                //Update the parameter list status in the atp GUI
                UpdateValues(i);

                i++;

                UpdateTestStatus();
            }

            catch
            {
                throw;
            }
        }
    }
}
