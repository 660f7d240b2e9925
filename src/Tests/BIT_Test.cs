/*
 * Reads the unit's built-in-test word over the Bcom link and turns it into one pass/fail result
 * per listed subsystem. Thread_Function runs GetBIT, which sends COM_GET_BIT, extracts a 16-bit
 * status from the reply and hands it to CheckBIT_Status. CheckBIT_Status walks the set bits of
 * m_nBIT_Mask from lowest to highest and pairs the n-th set bit with the n-th entry of
 * m_arParameters, so the constructor's parameter order is the bit order. Communication failures
 * are thrown to the caller, while a cleared m_bThreadRun makes GetBIT return without touching any
 * result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using SerialCommunication;
using BcomProtocol;

namespace ATP.Tests
{
    /// <summary>
    /// Summary description for BIT_Test.
    /// </summary>
    public class BIT_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// Default polarity of the BIT word: true means a set bit reports a passing subsystem.
        /// </summary>
        public const bool BIT_RESULT_1_IS_PASS = true;

        /// <summary>
        /// Selects which bits of the BIT word are tested; clear bits are skipped. It has twelve set
        /// bits (0, 1, 3-6, 8-12 and 14), one for each entry the constructor adds to
        /// m_arParameters.
        /// </summary>
        private const UInt16 m_nBIT_Mask = 0x5F7B;

        /// <summary>
        /// Polarity used by CheckBIT_Status, taken from BIT_RESULT_1_IS_PASS.
        /// </summary>
        private bool m_bOne_IS_PASS = BIT_RESULT_1_IS_PASS;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public BIT_Test()
        {

            InitializeComponent();

            SetTestName("BIT Test");

            m_strTestText = "1.  Press on the 'Get BIT' button in the PC." + Environment.NewLine +
                            "  -  Verify the test passed successfully!";

                        // Order matters: the n-th parameter is judged by the n-th set bit of
                        // m_nBIT_Mask. FlashCs reads bit 0, Ram bit 1 and Sw bit 3, because bit 2
                        // is masked out. Adding, removing or reordering entries requires changing
                        // the mask to match.
                        m_arParameters.Add(new ParameterStruct("FlashCs"));
                        m_arParameters.Add(new ParameterStruct("Ram"));
                        m_arParameters.Add(new ParameterStruct("Sw"));
                        m_arParameters.Add(new ParameterStruct("TmprH"));
                        m_arParameters.Add(new ParameterStruct("TmprL"));
                        m_arParameters.Add(new ParameterStruct("Ps"));
                        m_arParameters.Add(new ParameterStruct("SPI_OK"));
                        m_arParameters.Add(new ParameterStruct("OsdFpgaLoaded"));
                        m_arParameters.Add(new ParameterStruct("SysFpgaLoaded"));
                        m_arParameters.Add(new ParameterStruct("CliFpgaLoaded"));
                        m_arParameters.Add(new ParameterStruct("GrapDB_OK"));
                        m_arParameters.Add(new ParameterStruct("CON_SPI_OK"));
            m_strStartButtonText = "Get BIT";
        }

        #region Methods (Public)
        #endregion

        #region Methods (Private)

        ////  Thread for general tests
        protected override void Thread_Function()
        {
            try
            {
                GetBIT();
            }
            catch { throw; }
        }

        #region Test General Procedures

        private void GetBIT()
        {
            try
            {
                // A stop request before or after the exchange ends the procedure silently and
                // leaves the parameter results untouched.
                if (!m_bThreadRun)
                    return;

                ComError err;

                byte[] rcv;

                rcv = SendBcomMessage(COM_GET_BIT, true, out err);     //Get command for Get BIT.

                if (!m_bThreadRun)
                    return;

                // Any link error aborts the test, and the exception passes unchanged through
                // Thread_Function.
                if (err != ComError.NoError)
                    throw new Exception("Communication error: " + err.ToString());

                rcv = Bcom.GetMessage_Byte(rcv);
                // Fewer than two payload bytes cannot hold the 16-bit BIT word.
                if (rcv.Length < 2)
                    throw new Exception("Communication error: Message corrupted");


                //*** Get BIT Result

                UInt16 bit = SerialCom.SwapUshort(BitConverter.ToUInt16(rcv, 0));

                // The two payload bytes were read with BitConverter and passed through
                // SerialCom.SwapUshort, then widened to UInt32 by this call.
                CheckBIT_Status(bit);

                // Runs only after every parameter has received Pass or Fail, so the overall status
                // covers the whole word.
                UpdateTestStatus();

            }
            catch
            {
                throw;
            }
        }



        private void CheckBIT_Status(UInt32 bit)
        {
            try
            {
                int index;

                // Single-bit probe that advances through the word. It is not reset between
                // parameters, so each parameter continues from the bit after the previous one.
                UInt32 mask = 1;

                // Both branches walk the bits identically and differ only in whether a set or a
                // clear bit counts as Pass.
                if (m_bOne_IS_PASS)
                {
                    for (index = 0; index < m_arParameters.Count; index++)
                    {
                        // Skips masked-out positions. For example, after Ram at bit 1 the probe
                        // moves to 4 (bit 2, clear in the mask) and then to 8 (bit 3) for Sw.
                        while ((m_nBIT_Mask & mask) == 0)
                        {
                            mask <<= 1;
                        }

                        // Example: a word of 0x0003 passes FlashCs and Ram and fails every later
                        // parameter, including Sw, since bit 3 is clear.
                        if ((mask & bit) != 0)
                        {
                            m_arParameters[index].paramStatus = TestStatus.Pass;
                            UpdateValues(index);
                        }
                        else
                        {
                            m_arParameters[index].paramStatus = TestStatus.Fail;
                            UpdateValues(index);
                        }
                        // Moves past the bit just used, so the search for the next parameter
                        // starts one position higher.
                        mask <<= 1;
                    }
                }
                else // if zero is pass
                {
                    for (index = 0; index < m_arParameters.Count; index++)
                    {
                        while ((m_nBIT_Mask & mask) == 0)
                        {
                            mask <<= 1;
                        }

                        // Inverted polarity: with a word of 0x0003, FlashCs and Ram fail here and
                        // the other ten parameters pass.
                        if ((mask & bit) == 0)
                        {
                            m_arParameters[index].paramStatus = TestStatus.Pass;
                            UpdateValues(index);
                        }
                        else
                        {
                            m_arParameters[index].paramStatus = TestStatus.Fail;
                            UpdateValues(index);
                        }
                        mask <<= 1;
                    }
                }

            }
            catch (Exception)
            {
                throw;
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
            // Designer components are released only on explicit disposal; the base form then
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
            this.groupBoxTestResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // BIT_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Name = "BIT_Test";
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
