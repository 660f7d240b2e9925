/*
 * Wraps two designer labels, one for the sensor name and one for its value. SensorValue and
 * SensorColor keep their own copies, so their getters return the last value set even after
 * ResetSensor changes the text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ATP.Customized_Controls
{
    /// <summary>
    /// Temperature display: the sensor name above its value, drawn big in the sensor colour
    /// </summary>
    public partial class Temperature_Seven_Segment : UserControl
    {
        private const string RESET_TEXT = "---";
        private int m_nSensorValue = 0;
        private Sensors_Colors m_SensorColor = Sensors_Colors.GREEN;

        public Temperature_Seven_Segment()
        {
            InitializeComponent();
        }

        public string SensorText
        {
            get
            {
                return lblSensorText.Text;
            }
            set
            {
                lblSensorText.Text = value;
            }
        }

        public int SensorValue
        {
            get
            {
                return m_nSensorValue;
            }
            set
            {
                m_nSensorValue = value;
                lblSensorValue.Text = value.ToString();
            }
        }

        /// <summary>
        /// Matches the field's initial value, so the designer treats GREEN as unchanged.
        /// </summary>
        [DefaultValue(Sensors_Colors.GREEN)]
        public Sensors_Colors SensorColor
        {
            get
            {
                return m_SensorColor;
            }
            set
            {
                m_SensorColor = value;
                // Only the value label is coloured: RED shows red, BLUE shows sky blue, and GREEN
                // or any other value shows lime.
                if (value == Sensors_Colors.RED)
                    lblSensorValue.ForeColor = Color.Red;
                else if (value == Sensors_Colors.BLUE)
                    lblSensorValue.ForeColor = Color.DeepSkyBlue;
                else
                    lblSensorValue.ForeColor = Color.Lime;
            }
        }

        /// <summary>
        /// Blanks the display (no reading)
        /// </summary>
        public void ResetSensor()
        {
            // The name and the stored SensorValue are kept; the next SensorValue set replaces the
            // dashes.
            lblSensorValue.Text = RESET_TEXT;
        }
    }
}
