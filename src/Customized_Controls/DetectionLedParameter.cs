/*
 * A user control that pairs a label with an LED bulb showing a result. Pass lights the bulb green,
 * fail lights it orange-red, and unexecuted switches it off. Setting ParameterStatus changes only
 * the display. Handlers of ParameterStatusChanged run only when Fire_ParameterStatusChanged_Event
 * is called.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ATP.Customized_Controls
{
    public partial class DetectionLedParameter : UserControl
    {
        public delegate void statusChanged(DetectionLedParameter detectionLedParameter);

        public DetectionLedParameter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the bulb's own width directly.
        /// </summary>
        public int LedLen
        {
            get
            {
                return ledBulb1.Width;
            }
            set
            {
                ledBulb1.Width = value;
            }
        }

        public string ParameterName
        {
            get
            {
                return lblLedName.Text;
            }
            set
            {
                lblLedName.Text = value;
            }
        }

        public Bulb.LedBulb ColoredLed
        {
            get
            {
                return ledBulb1;
            }
        }

        public event statusChanged ParameterStatusChanged = null;
        public Label ColoredLedLabel { get { return lblLedName; } }
        readonly Color PASS_COLOR = Color.LawnGreen;
        readonly Color FAIL_COLOR = Color.OrangeRed;
        TestStatus m_ParameterStatus = TestStatus.Unexecuted;

        public void SetLedState(bool state)
        {
            ledBulb1.On = state;
        }

        /// <summary>
        /// Only Pass, Fail and Unexecuted change anything; Started or NA is ignored and the
        /// previous status stays.
        /// </summary>
        public TestStatus ParameterStatus
        {
            get
            {
                return m_ParameterStatus;
            }
            set
            {
                if (value == TestStatus.Pass)
                    SetPass();
                else if (value == TestStatus.Fail)
                    SetFail();
                else if (value == TestStatus.Unexecuted)
                    SetUnexecuted();
            }
        }


        void SetFail()
        {
            ledBulb1.On = true;
            ledBulb1.Color = FAIL_COLOR;
            m_ParameterStatus = TestStatus.Fail;
        }

        void SetPass()
        {
            ledBulb1.On = true;
            ledBulb1.Color = PASS_COLOR;
            m_ParameterStatus = TestStatus.Pass;
        }

        /// <summary>
        /// Turns the bulb off but keeps its last color; the next SetPass or SetFail replaces that
        /// color.
        /// </summary>
        void SetUnexecuted()
        {
            ledBulb1.On = false;
            m_ParameterStatus = TestStatus.Unexecuted;
        }

        /// <summary>
        /// Callers raise this themselves after changing the status. It passes this control to each
        /// handler and does nothing when no handler is attached.
        /// </summary>
        public void Fire_ParameterStatusChanged_Event()
        {
            if (ParameterStatusChanged != null)
                ParameterStatusChanged(this);
        }

        public void Enable_Controls(bool enable)
        {
            this.Enabled = enable;
        }

    }
}
