/*
 * Lists the machine's serial port names in a combo box and, on OK, hands the chosen name back
 * through m_strPort.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace ATP
{
    /// <summary>
    /// Lets the user choose another serial port
    /// </summary>
    public partial class frmChooseCOM : Form
    {
        public string m_strPort = "";

        public frmChooseCOM()
        {
            InitializeComponent();

            cmbComPort.Items.AddRange(SerialPort.GetPortNames());
            if (cmbComPort.Items.Count > 0)
                cmbComPort.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Reads Text rather than the selection, because the box is editable and a typed port
            // name counts too.
            m_strPort = cmbComPort.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
