/*
 * Collects start-of-session details in a dialog. The constructor fills the project label, the
 * default tester, the place-of-test choices and the available serial ports. Set_Ethernet_Details
 * may then adjust the link radio buttons. The OK handler copies the trimmed entries into the
 * public fields before closing with OK. Callers should read those fields only after an OK result,
 * since Cancel leaves their initial defaults.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace ATP
{
    /// <summary>
    /// Start of session dialog: UUT serial number, tester, place of test, unit type, COM port and link
    /// </summary>
    public partial class frmGeneralInformation : Form
    {
        public enum Place_Of_Test { FENVITO, CUSTOMER }

        #region <<------------ Members ------------>>
        public string m_strSerialNumber = "";
        public string m_strTesterName = "";
        public string m_strPlaceOfTest = "";
        public string m_strComPort = "";
        public bool m_bEthernetConnection = false;
        public Unit_Type m_Unit_Type = Unit_Type.None;

        /// <summary>
        /// Maps cmbUnitType's item index to a unit type, so its order must match the designer's
        /// item list.
        /// </summary>
        private static readonly Unit_Type[] m_arUnitTypes = { Unit_Type.Shoham_Without_I7, Unit_Type.Shoham_With_I7 };
        #endregion

        #region <<------------ Constructors ------------>>
        public frmGeneralInformation(string projectName, string partNumber, string defaultTesterName, Place_Of_Test defaultPlaceOfTest)
        {
            InitializeComponent();

            lblProject.Text = "Project: " + projectName + "    Part number: " + partNumber;
            txtTesterName.Text = defaultTesterName;
            cmbPlaceOfTest.Items.AddRange(Enum.GetNames(typeof(Place_Of_Test)));
            // The enum value doubles as the combo index, which holds because the items are the
            // enum's names in declaration order.
            cmbPlaceOfTest.SelectedIndex = (int)defaultPlaceOfTest;
            cmbComPort.Items.AddRange(SerialPort.GetPortNames());
            if (cmbComPort.Items.Count > 0)
                cmbComPort.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// Sets the link choices: Ethernet alone (allowEthernet) or Ethernet beside the serial port (allowEthernetAndSerial)
        /// </summary>
        public void Set_Ethernet_Details(bool allowEthernet, bool allowEthernetAndSerial, bool ethernetSelectedAsDefault)
        {
            rbEthernet.Text = allowEthernetAndSerial ? "Ethernet and serial" : "Ethernet";
            rbEthernet.Enabled = allowEthernet || allowEthernetAndSerial;
            // Ethernet is checked only when it is both enabled and requested; serial takes the
            // check otherwise, so exactly one radio button ends up selected.
            rbEthernet.Checked = rbEthernet.Enabled && ethernetSelectedAsDefault;
            rbSerial.Checked = !rbEthernet.Checked;
        }

        #region <<------------ Events ------------>>
        private void btnOK_Click(object sender, EventArgs e)
        {
            m_strSerialNumber = txtSerialNumber.Text.Trim();
            m_strTesterName = txtTesterName.Text.Trim();
            // Stores the place of test as the enum name's text, not as a Place_Of_Test value.
            m_strPlaceOfTest = cmbPlaceOfTest.Text;
            m_strComPort = cmbComPort.Text.Trim();
            m_bEthernetConnection = rbEthernet.Checked;
            // no unit type chosen leaves None: the ATP opens locked
            if (cmbUnitType.SelectedIndex >= 0)
                m_Unit_Type = m_arUnitTypes[cmbUnitType.SelectedIndex];
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
