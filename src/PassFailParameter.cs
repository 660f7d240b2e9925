/*
 * A small control with a name label and Pass and Fail radio buttons. A click on either button
 * stores the matching status and raises ParameterStatusChanged. Setting ParameterStatus from code
 * only moves the buttons and raises no event.
 */
using System.Windows.Forms;

namespace ATP
{
	// A parameter the operator checks by eye and marks Pass or Fail
	public class PassFailParameter : UserControl
	{
		public delegate void statusChanged(PassFailParameter passFailParameter);

		public event statusChanged ParameterStatusChanged = null;
		TestStatus m_ParameterStatus = TestStatus.Unexecuted;
		private Label lblName;
		private RadioButton rbPass;
		private RadioButton rbFail;

		public PassFailParameter()
		{
			InitializeComponent();
		}

		public string ParameterName
		{
			get { return lblName.Text; }
			set { lblName.Text = value; }
		}

		// Setting the status does not raise ParameterStatusChanged; the operator's click does
		public TestStatus ParameterStatus
		{
			get { return m_ParameterStatus; }
			set
			{
				m_ParameterStatus = value;
				// Setting Unexecuted clears both buttons.
				rbPass.Checked = (value == TestStatus.Pass);
				rbFail.Checked = (value == TestStatus.Fail);
			}
		}

		public void Fire_ParameterStatusChanged_Event()
		{
			if (ParameterStatusChanged != null)
				ParameterStatusChanged(this);
		}

		public void Enable_Controls(bool enable)
		{
			this.Enabled = enable;
		}

		private void rbPassFail_Click(object sender, System.EventArgs e)
		{
			// Both buttons share this handler; any sender other than rbPass counts as Fail.
			m_ParameterStatus = (sender == rbPass) ? TestStatus.Pass : TestStatus.Fail;
			Fire_ParameterStatusChanged_Event();
		}

		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.rbPass = new System.Windows.Forms.RadioButton();
			this.rbFail = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(0, 0);
			this.lblName.Name = "lblName";
			this.lblName.Text = "Name";
			// 
			// rbPass
			// 
			this.rbPass.Location = new System.Drawing.Point(3, 17);
			this.rbPass.Name = "rbPass";
			this.rbPass.Size = new System.Drawing.Size(60, 20);
			this.rbPass.Text = "Pass";
			this.rbPass.Click += new System.EventHandler(this.rbPassFail_Click);
			// 
			// rbFail
			// 
			this.rbFail.Location = new System.Drawing.Point(70, 17);
			this.rbFail.Name = "rbFail";
			this.rbFail.Size = new System.Drawing.Size(60, 20);
			this.rbFail.Text = "Fail";
			this.rbFail.Click += new System.EventHandler(this.rbPassFail_Click);
			// 
			// PassFailParameter
			// 
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.rbPass);
			this.Controls.Add(this.rbFail);
			this.Name = "PassFailParameter";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Size = new System.Drawing.Size(135, 39);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
