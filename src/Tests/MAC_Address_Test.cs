/*
 * Reads the unit's Ethernet details over the serial link and checks its MAC address as a single
 * string parameter. Check_MAC_Address sends one request, unpacks an 18-byte payload into the
 * configuration structure, formats the six MAC bytes as text, and passes the parameter only when
 * the address is not the default one and begins with the expected three-byte prefix.
 */
using System;

namespace ATP.Tests
{
    public partial class MAC_Address_Test : ParameterizedListTestForm
    {
        /// <summary>
        /// First three bytes, as eight characters, that a set address must start with.
        /// </summary>
        private const string BRASARIO_MAC_PREFIX = "00:06:B6";

        //MAC address when MAC isn't set.
        private const string BRASARIO_DEFAUL_MAC_ADDRESS = "00:06:B6:00:11:4C";

        public MAC_Address_Test()
        {
            InitializeComponent();

            SetTestName("MAC Address Verification Test");

            m_strTestText =
                "1.  Press the \"Start Test\" button on the ATP." + Environment.NewLine +
                "2.  Verify that the test result is \"PASS\"." + Environment.NewLine +
                Environment.NewLine +
                "-  If and only if all above mentioned conditions are fully met, then the test result is \"PASS\"." + Environment.NewLine +
                "       Otherwise, the test result should be \"FAIL\"." + Environment.NewLine +
                "-  Proceed to the next test.";

            // String parameter with no numeric comparison; the last argument is the pattern shown
            // as the expected value.
            ParameterStruct prmMAC = new ParameterStruct("MAC Address", "", 0, 0, ParameterComparison.None, "00:06:B6:XX:XX:XX");
            prmMAC.ParamIsStringParam = true;
            m_arParameters.Add(prmMAC);
        }

        protected override void Thread_Function()
        {
            try
            {
                Check_MAC_Address();
            }
            catch
            {
                throw;
            }
        }

        private void Check_MAC_Address()
        {
            try
            {
                SerialCommunication.ComError eComError;
                byte[] arBcomMessage;
                
                int i = 0;      //Parameters' index.

                if (!m_bThreadRun) return;
                UpdateTesting(i);

                arBcomMessage = SendBcomMessage(COM_GET_ETHERNET_DETAILS, true, out eComError);

                // On a communication error only a message box is shown; the status stays unset,
                // but UpdateValues and UpdateTestStatus still run.
                if (eComError != SerialCommunication.ComError.NoError)
                    System.Windows.Forms.MessageBox.Show("Communication error: " + eComError.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                else
                {
                    arBcomMessage = BcomProtocol.Bcom.GetMessage_Byte(arBcomMessage);

                    // The payload must be exactly 18 bytes before BytesToData unpacks it.
                    if (arBcomMessage.Length != 18)
                        throw new Exception("Communication error at 'Get_Ethernet_Details' message: Message corrupted - Received " + arBcomMessage.Length + " bytes. Required " + 18 + " bytes!");

                    Comb_24.Unit_Ethernet_Configuration ethCfg = new Comb_24.Unit_Ethernet_Configuration();
                    ethCfg.BytesToData(arBcomMessage);

                    // Two-digit uppercase hex, e.g. bytes 0x00,0x06,0xB6,0x12,0xAB,0x3C give
                    // "00:06:B6:12:AB:3C"; the result is always 17 characters, so the Substring
                    // below stays in range.
                    string strMac = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", ethCfg.MAC_address_Byte_0, ethCfg.MAC_address_Byte_1, ethCfg.MAC_address_Byte_2, ethCfg.MAC_address_Byte_3, ethCfg.MAC_address_Byte_4, ethCfg.MAC_address_Byte_5);
                    m_arParameters[i].paramValueString = strMac;

                    // The default address is tested first because it carries the expected prefix
                    // and would otherwise pass.
                    if (strMac == BRASARIO_DEFAUL_MAC_ADDRESS)
                    {
                        m_arParameters[i].paramStatus = TestStatus.Fail;
                        ShowErrorMessageBox("Default MAC Address detected (00:06:B6:00:11:4C)!" + Environment.NewLine + "MAC Address has not been set for this unit.");
                    }
                    else
                    {
                        if (strMac.Substring(0, BRASARIO_MAC_PREFIX.Length) == BRASARIO_MAC_PREFIX)
                            m_arParameters[i].paramStatus = TestStatus.Pass;
                        else
                            m_arParameters[i].paramStatus = TestStatus.Fail;
                    }
                }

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
