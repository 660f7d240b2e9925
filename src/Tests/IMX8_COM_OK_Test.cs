/*
 * Runs a one-parameter check that asks the unit for its bit report over the BCOM link, builds a
 * 64-bit word from the first eight payload bytes, and passes the parameter when bit 34 of that
 * word is set. Thread_Function, the base form's worker entry, calls Check_IMX_COM_OK_Bit. That
 * method reads m_bThreadRun between steps, so a stop request ends the run with no verdict. It
 * writes the result into m_arParameters[0] and then refreshes the display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SerialCommunication;
using BcomProtocol;

namespace ATP.Tests
{
    public class IMX8_COM_OK_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// Bit position in the assembled word. Under the little-endian assembly below, 1ul &lt;&lt;
        /// 34 selects bit 2 of payload byte 4.
        /// </summary>
        public const int IMX8_COM_OK_INDEX = 34;

        private System.ComponentModel.IContainer components = null;

        public IMX8_COM_OK_Test()
        {
            InitializeComponent();
            
            SetTestName("IMX8 UART Test");
            this.m_strTestText = "1.  לחץ על כפתור \"Start Test\" בתוכנת ה - ATP." + Environment.NewLine +
                "2.  וודא שהפרמטר 'IMX8 COM' הפך ל - 'תקין'.";
            // Check_IMX_COM_OK_Bit reaches this single entry as index 0.
            this.m_arParameters.Add(new ParameterStruct("IMX8 COM"));
        }

        protected override void Thread_Function()
        {
            try
            {
                Check_IMX_COM_OK_Bit();
            }
            catch
            {
                throw;
            }
        }

        private void Check_IMX_COM_OK_Bit()
        {
            try
            {
                int bytes_to_check = 8;
                ComError err;
                byte[] res;


                ulong com_ok_bits = 1ul << IMX8_COM_OK_INDEX;

                int index = 0;

                if (m_bThreadRun == false)
                    return;

                UpdateTesting(index);

                // Communication failures come back in err rather than as an exception, so err is
                // checked after the stop flag.
                res = SendBcomMessage(GeneralTestForm.COM_GET_BIT, true, out err);

                if (m_bThreadRun == false)
                    return;

                if (err != ComError.NoError)
                    throw new Exception("Communication error: " + err.ToString());

                // Only the payload is kept. Fewer than eight payload bytes cannot fill the word,
                // so that case is reported as corruption.
                res = Bcom.GetMessage_Byte(res);
                if (res.Length < bytes_to_check)
                    throw new Exception("Communication error: Message corrupted");


                if (m_bThreadRun == false)
                    return;

                bool bRes;
                int i;

                ulong value = 0;

                // BSWAP is fixed to false, so payload byte 0 becomes the least significant byte.
                // For example, payload 00 00 00 00 04 00 00 00 gives 4 << 32, which is exactly 1ul
                // << 34, so the bit test passes.
                bool BSWAP = false;
                if (BSWAP)
                {
                    for (i = 0; i < bytes_to_check; i++)
                        value |= ((ulong)res[i]) << ((bytes_to_check - 1 - i) * 8);
                }
                else
                {
                    for (i = 0; i < bytes_to_check; i++)
                        value |= ((ulong)res[i]) << i * 8;
                }

                // isPositive is fixed to true, so a set bit means Pass and a clear bit means Fail.
                bool isPositive = true;
                if (isPositive)
                {
                    if ((com_ok_bits & value) != 0)
                        bRes = true;
                    else
                        bRes = false;
                }
                else
                {
                    if ((com_ok_bits & value) == 0)
                        bRes = true;
                    else
                        bRes = false;
                }


                if (bRes)
                    m_arParameters[index].paramStatus = TestStatus.Pass;
                else
                    m_arParameters[index].paramStatus = TestStatus.Fail;
                // The parameter row is refreshed first, then the overall status is recomputed from
                // all parameters.
                UpdateValues(index);
                index++;

                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.groupBoxTestResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // IMX8_COM_OK_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Name = "IMX8_COM_OK_Test";
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
