using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BcomProtocol;
using SerialCommunication;
using TCP_SERVER;

namespace ATP
{
	// Base of every test screen. The main window hosts it inside its tests panel.
	public partial class GeneralTestForm : Form
	{
		#region members
		public const string PASS = "תקין";
		public const string FAIL = "תקול";
		public const string NOT_TESTED = "לא נבדק";
		public const string TESTING = "בבדיקה";
		public const string EXPECTED_RESULT = "Expected result: ";

		public delegate void InvokeDelegateVoid();
		public delegate void InvokeDelegateBool(bool value);
		public delegate void InvokeDelegateInt(int value);
		public delegate void InvokeDelegateIntBool(int index, bool value);
		public delegate void InvokeDelegateIntDeimal(int index, decimal value);
		public delegate void InvokeDelegateInt_TestStatus(int index, TestStatus status);
		public delegate void InvokeDelegateString(string value);
		public delegate void InvokeDelegateStringBool(string value, bool flag);

		/// <summary>
		/// Shared by every test screen, so all tests talk through one serial link.
		/// </summary>
		public static SerialCom			m_SerialCom = new SerialCom();
		public static Server			m_Server = null;
		public static bool				m_bEthernetConnection = false;
		public static bool				m_bSendStartUpCommands = true;
		/// <summary>
		/// These hooks run only for tests built as automatic; null means nothing is called.
		/// </summary>
		public static InvokeDelegateVoid AutomaticTestStart = null;
		public static InvokeDelegateVoid AutomaticTestEnd = null;
		public static InvokeDelegateVoid Open_Com = null;
		public static InvokeDelegateVoid Close_Com = null;

		protected List<ParameterStruct>				m_arParameters = new List<ParameterStruct>();
		protected List<PassFailParameterStruct>		m_arPassFailParameters = new List<PassFailParameterStruct>();
		protected List<DetectionLedParameterStruct>	m_arDetectionLedParameters = new List<DetectionLedParameterStruct>();
		protected List<TitleParameterStruct>		m_arTitleParameters = new List<TitleParameterStruct>();
		/// <summary>
		/// Sent in the order they were added, once per TestLoad while m_bSendStartUpCommands is
		/// set.
		/// </summary>
		private List<byte[]>						m_arStartUpCommands = new List<byte[]>();
		protected Thread			m_Thread = null;
		protected bool				m_bThreadRun = false;
		protected TestStatus		m_TestStatus = TestStatus.Unexecuted;
		protected bool				m_bAutomaticTest = false;
		public bool					m_bDetectionLedUsed = false;
		public bool					m_bForceSerialConnection = false;
		protected string			m_strTestText = "";
		protected string			m_strTestName = "";
		protected int				m_nPanelText_MaximumBottom = 0;
		/// <summary>
		/// Row to resume printing from; 0 means the header row comes next.
		/// </summary>
		public int					m_nCurrentPrintParameter = 0;
		private bool				m_bToolTipPopUped = false;

		protected System.Windows.Forms.Button btnStartTest;
		protected System.Windows.Forms.GroupBox groupBoxTestResult;
		protected System.Windows.Forms.Panel panelTestText;
		protected System.Windows.Forms.Label lblTestNote;
		protected System.Windows.Forms.TextBox txtGlobalDetails;
		protected System.Windows.Forms.Label lblGlobalDetails;
		protected System.Windows.Forms.ToolTip toolTipExpectedResults;
		private System.Windows.Forms.Label lblTestText;
		private System.Windows.Forms.Label lblTestResult;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region properties
		public string TestName { get { return m_strTestName; } }
		public string TestNote { get { return lblTestNote.Text; } set { lblTestNote.Text = value; } }
		public string TestText { get { return m_strTestText; } }
		public string TestNumber { get; set; }
		public string FullTestName { get { return string.Format("{0}.{1}  {2}", frmMainATPForm.TESTS_CHAPTER, TestNumber, TestName); } }
		public TreeNode Tree_Node { get; set; }
		public int List_Index { get; set; }
		public int VideoTestId { get; protected set; } = -1;

		// Serial link unless the unit talks over Ethernet and the test does not force the serial link
		private bool UseEthernet { get { return m_bEthernetConnection && !m_bForceSerialConnection; } }
		#endregion

		#region C'tor
		public GeneralTestForm() : this(false, true)
		{
		}

		public GeneralTestForm(bool automaticTest) : this(automaticTest, true)
		{
		}

		public GeneralTestForm(bool automaticTest, bool showBtnStart)
		{
			InitializeComponent();
			// An embedded form must not be top-level, or WinForms refuses to add it as a child of
			// the main window's panel.
			TopLevel = false;
			m_bAutomaticTest = automaticTest;
			btnStartTest.Visible = showBtnStart;
			if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
			{
				RightToLeft = RightToLeft.Yes;
				groupBoxTestResult.Text = "תוצאת הבדיקה";
			}
		}
		#endregion

		#region Virtual Functions
		public virtual void InitializeTest()
		{
			SetUnExecuted();
		}

		public virtual void TestLoad()
		{
			// This static flag switches the start-up commands on or off for every test at once.
			if (m_bSendStartUpCommands)
				SendStartUpCommands();
		}

		public virtual void TestUnLoad()
		{
		}

		// Pre-test handling
		public virtual void StartTest()
		{
			m_TestStatus = TestStatus.Started;
			if (m_bAutomaticTest && AutomaticTestStart != null)
				AutomaticTestStart();
		}

		public virtual void UpdateTestChanges()
		{
		}

		public virtual void ShowDetectionLeds(bool bShow)
		{
		}

		public virtual void AddDetectionLedParameter(string name)
		{
		}

		protected virtual void SetPass()
		{
			SetTestStatus(TestStatus.Pass);
		}

		// Prints the test as rows of the report grid. Returns false when the page is full: the next call goes on from the row it stopped at.
		public virtual bool PrintTest(ref PrintInfoStruct printInfo)
		{
			// Row 0 is the test header, then the parameters, pass/fail parameters and detection
			// LEDs. With 2 parameters, 1 pass/fail and no LEDs there are 4 rows: header, two
			// parameters, then the pass/fail row.
			int nofRows = 1 + m_arParameters.Count + m_arPassFailParameters.Count + m_arDetectionLedParameters.Count;

			// A test only starts on a page with MINIMUM_FREE_HEIGHT_FOR_PRINTING_NEW_TEST lines
			// free; otherwise nothing is printed and the header moves to the next page.
			if (m_nCurrentPrintParameter == 0 && printInfo.cur_y + printInfo.line_height * frmMainATPForm.MINIMUM_FREE_HEIGHT_FOR_PRINTING_NEW_TEST > printInfo.pageHeight)
				return false;
			for (; m_nCurrentPrintParameter < nofRows; m_nCurrentPrintParameter++)
			{
				// A row takes line_height * 5/3, so two free lines always fit one. With
				// line_height 15 a row uses 25 and needs 30 free.
				if (printInfo.cur_y + printInfo.line_height * 2 > printInfo.pageHeight)
					return false;
				// Each index goes negative until its own list is reached, which picks the list
				// that the row belongs to.
				int i = m_nCurrentPrintParameter - 1;
				int iPassFail = i - m_arParameters.Count;
				int iLed = iPassFail - m_arPassFailParameters.Count;
				if (i < 0)
				{
					// The number is the text up to the first space. "5.2  Power" gives "5.2" and
					// the name "  Power".
					string number = FullTestName.Split(new char[] { ' ' })[0];
					PrintRow(ref printInfo, number, FullTestName.Substring(number.Length), "", "", StatusText(m_TestStatus), false);
				}
				else if (iPassFail < 0)
				{
					ParameterStruct ps = m_arParameters[i];
					string measured = "";
					// A string parameter always shows its text. A numeric one shows only when it
					// is executed and not used as pass/fail.
					if (ps.ParamIsStringParam)
						measured = ps.paramValueString;
					else if (!ps.UseAsPassFailParameter && ps.paramStatus != TestStatus.Unexecuted)
						measured = ps.paramValue + " " + ps.paramUnits;
					PrintRow(ref printInfo, null, ps.paramName, ps.paramExpectedResultPrint ?? "", measured, ps.PrintParamStatus ? StatusText(ps.paramStatus) : "", ps.ParamRightToLeft);
				}
				else if (iLed < 0)
					PrintRow(ref printInfo, null, m_arPassFailParameters[iPassFail].paramName, "", "", StatusText(m_arPassFailParameters[iPassFail].paramStatus), m_arPassFailParameters[iPassFail].ParamRightToLeft);
				else
					PrintRow(ref printInfo, null, m_arDetectionLedParameters[iLed].paramName, "", "", StatusText(m_arDetectionLedParameters[iLed].paramStatus), m_arDetectionLedParameters[iLed].ParamRightToLeft);
			}
			// Resetting lets the next print job start from the header row.
			m_nCurrentPrintParameter = 0;
			return true;
		}

		public virtual XmlElement SaveToXml(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("TestDetails");
			element.SetAttribute("TestName", TestName);
			element.SetAttribute("Status", m_TestStatus.ToString());
			XmlElement parameters = doc.CreateElement("Parameters");
			element.AppendChild(parameters);
			foreach (ParameterStruct ps in m_arParameters)
			{
				XmlElement param = AddStatusElement(parameters, "Parameter", ps.paramName, ps.paramStatus);
				// Invariant culture keeps the decimal point the same for LoadFromXml whatever the
				// machine's locale.
				param.SetAttribute("Value", ps.paramValue.ToString(CultureInfo.InvariantCulture));
				// The attribute is always written, because LoadFromXml reads it without a null
				// check and would throw if it were missing.
				param.SetAttribute("ValueString", ps.paramValueString ?? "");
			}
			foreach (PassFailParameterStruct ps in m_arPassFailParameters)
				AddStatusElement(parameters, "PassFailParameter", ps.paramName, ps.paramStatus);
			foreach (DetectionLedParameterStruct ps in m_arDetectionLedParameters)
				AddStatusElement(parameters, "DetectionLedParameter", ps.paramName, ps.paramStatus);
			return element;
		}

		public virtual void LoadFromXml(XmlNode node)
		{
			// Saved entries are matched to the lists by position, not by name. Surplus entries on
			// either side are ignored, so the order of parameters must not change between save and
			// load.
			XmlNodeList list = node.SelectNodes("Parameters/Parameter");
			for (int i = 0; i < list.Count && i < m_arParameters.Count; i++)
			{
				m_arParameters[i].paramValue = decimal.Parse(list[i].Attributes["Value"].Value, CultureInfo.InvariantCulture);
				m_arParameters[i].paramValueString = list[i].Attributes["ValueString"].Value;
				m_arParameters[i].paramStatus = ReadStatus(list[i]);
			}
			list = node.SelectNodes("Parameters/PassFailParameter");
			for (int i = 0; i < list.Count && i < m_arPassFailParameters.Count; i++)
				m_arPassFailParameters[i].paramStatus = ReadStatus(list[i]);
			list = node.SelectNodes("Parameters/DetectionLedParameter");
			for (int i = 0; i < list.Count && i < m_arDetectionLedParameters.Count; i++)
				m_arDetectionLedParameters[i].paramStatus = ReadStatus(list[i]);
			// The overall status is applied last; it sets the result label and the tree image but
			// does not start the test.
			SetTestStatus(ReadStatus(node));
		}
		#endregion

		#region Public Functions
		public void SetTestName(string name)
		{
			m_strTestName = name;
		}

		// Shows the test instructions; the panel takes the height of the text (up to m_nPanelText_MaximumBottom when set)
		public void SetTestText(string text)
		{
			m_strTestText = text;
			lblTestText.Text = text;
			// A height of 0 lets the text wrap at the label's width and grow downward; 6 pixels
			// are added as a margin.
			lblTestText.Height = TextRenderer.MeasureText(text, lblTestText.Font, new Size(lblTestText.Width, 0), TextFormatFlags.WordBreak | TextFormatFlags.ExpandTabs).Height + 6;
			panelTestText.Height = lblTestText.Height;
			// The panel scrolls, so text past the limit stays reachable. With Top 10 and a limit
			// of 400 the height becomes 390.
			if (m_nPanelText_MaximumBottom > 0 && panelTestText.Bottom > m_nPanelText_MaximumBottom)
				panelTestText.Height = m_nPanelText_MaximumBottom - panelTestText.Top;
		}

		public void SetTestText(string text, string endText)
		{
			SetTestText(text + endText);
		}

		public void ResetPrintJob()
		{
			m_nCurrentPrintParameter = 0;
		}

		public void AddStartUpCommand(byte[] cmd)
		{
			m_arStartUpCommands.Add(cmd);
		}

		public void SendStartUpCommands()
		{
			ComError comError;

			// When the link is closed nothing is sent and no error is reported.
			if (Is_Com_Close())
				return;
			foreach (byte[] cmd in m_arStartUpCommands)
			{
				SendBcomMessage(cmd, true, out comError);
				// Sending stops at the first error; the remaining commands are not sent.
				if (comError != ComError.NoError)
					break;
			}
		}

		public byte[] SendBcomMessage(byte[] data, bool waitForAnswer, out ComError comError)
		{
			if (UseEthernet)
				return m_Server.SendBcomMessage(data, waitForAnswer, out comError);
			return m_SerialCom.SendBcomMessage(data, waitForAnswer, out comError);
		}

		public byte[] SendBcomMessage(byte[] data, bool waitForAnswer, int timeout, out ComError comError)
		{
			if (UseEthernet)
				return m_Server.SendBcomMessage(data, waitForAnswer, timeout, out comError);
			return m_SerialCom.SendBcomMessage(data, waitForAnswer, timeout, out comError);
		}

		public static decimal ParseDecimal(string value)
		{
			// Accepts sign and thousands separators with '.' as the decimal point. "1,234.5" gives
			// 1234.5; bad input throws FormatException.
			return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// With no flags set the value always passes. Min 5 inclusive and max 10 exclusive make 10
		/// fail and 5 pass.
		/// </summary>
		public static TestStatus CheckParameterValue(ParameterStruct param)
		{
			bool pass = true;

			if ((param.comparison & ParameterComparison.UseMinValue) != 0)
			{
				if ((param.comparison & ParameterComparison.IncludeMinValue) != 0)
					pass = param.paramValue >= param.paramMinValue;
				else
					pass = param.paramValue > param.paramMinValue;
			}
			// The maximum is checked only when the minimum passed.
			if (pass && (param.comparison & ParameterComparison.UseMaxValue) != 0)
			{
				if ((param.comparison & ParameterComparison.IncludeMaxValue) != 0)
					pass = param.paramValue <= param.paramMaxValue;
				else
					pass = param.paramValue < param.paramMaxValue;
			}
			return pass ? TestStatus.Pass : TestStatus.Fail;
		}
		#endregion

		#region Protected Functions
		// fromThread: called from the test thread, the status is set on the UI thread
		protected void SetPass(bool fromThread)
		{
			// Invoke blocks the test thread until the UI thread has set the status.
			if (fromThread)
				Invoke(new InvokeDelegateVoid(SetPass));
			else
				SetPass();
		}

		protected void SetFail()
		{
			SetTestStatus(TestStatus.Fail);
		}

		protected void SetFail(bool fromThread)
		{
			if (fromThread)
				Invoke(new InvokeDelegateVoid(SetFail));
			else
				SetFail();
		}

		protected void SetUnExecuted()
		{
			SetTestStatus(TestStatus.Unexecuted);
		}

		// Automatic test end functions
		protected void EndTest()
		{
			if (m_bAutomaticTest && AutomaticTestEnd != null)
				AutomaticTestEnd();
		}

		protected bool Is_Com_Close()
		{
			// Over Ethernet the link counts as closed when there is no server or the unit has not
			// connected to it.
			if (UseEthernet)
				return m_Server == null || !m_Server.UnitConnected;
			return !m_SerialCom.ComIsOpen;
		}

		protected string Get_Connection_State()
		{
			if (UseEthernet)
				return Is_Com_Close() ? "The unit is not connected to the Ethernet server" : "The unit is connected to the Ethernet server";
			return Is_Com_Close() ? "The communication port is closed" : "The communication port is open";
		}

		protected void OpenCom()
		{
			if (Open_Com != null)
				Open_Com();
		}

		protected void CloseCom()
		{
			if (Close_Com != null)
				Close_Com();
		}

		protected void ClearRxBuffer()
		{
			// This acts on the serial port even when the test talks over Ethernet.
			m_SerialCom.ClearRxBuffer();
		}

		protected FenroRex.FenroRex_Response Get_Bit()
		{
			ComError comError;
			byte[] rcv = SendBcomMessage(COM_GET_BIT, true, out comError);
			// Communication failures surface as exceptions, so callers must catch them.
			if (comError != ComError.NoError)
				throw new Exception("Communication error: " + comError.ToString());
			FenroRex.FenroRex_Response response = new FenroRex.FenroRex_Response();
			response.FromBytesArray(Bcom.GetMessage_Byte(rcv));
			return response;
		}

		protected void AddToGlobalDetails(string text)
		{
			if (InvokeRequired)
				Invoke(new InvokeDelegateString(AddToGlobalDetails), new object[] { text });
			else
				txtGlobalDetails.AppendText(text + Environment.NewLine);
		}

		// Shows a message box from any thread; the calling thread waits until the operator answers it
		protected void ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			if (InvokeRequired)
				Invoke(new MethodInvoker(() => MessageBox.Show(text, caption, buttons, icon, defaultButton)));
			else
				MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}

		protected void ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			ShowMessageBox(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		protected void ShowErrorMessageBox(string message)
		{
			ShowErrorMessageBox(message, false);
		}

		protected void ShowErrorMessageBox(string message, bool rightToLeft)
		{
			if (InvokeRequired)
				Invoke(new InvokeDelegateStringBool(ShowErrorMessageBox), new object[] { message, rightToLeft });
			else
				MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
								rightToLeft ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0);
		}

		protected void Activate_Tool_Tip()
		{
			// Toggling Active off and on closes a shown tip so that it can pop up again; the flag
			// limits this to after a popup.
			if (m_bToolTipPopUped)
			{
				toolTipExpectedResults.Active = false;
				m_bToolTipPopUped = false;
				toolTipExpectedResults.Active = true;
			}
		}
		#endregion

		#region Private Functions
		// Shows the overall result in the result box and on the test's tree node
		private void SetTestStatus(TestStatus status)
		{
			// Unexecuted, Started and NA keep the no-action image.
			int image = frmMainATPForm.TREE_IMAGE_NO_ACTION;

			m_TestStatus = status;
			if (status == TestStatus.Pass)
			{
				lblTestResult.Text = PASS;
				lblTestResult.ForeColor = Color.Green;
				image = frmMainATPForm.TREE_IMAGE_PASS;
			}
			else if (status == TestStatus.Fail)
			{
				lblTestResult.Text = FAIL;
				lblTestResult.ForeColor = Color.Red;
				image = frmMainATPForm.TREE_IMAGE_FAIL;
			}
			else
			{
				// Started and NA are also shown as not tested.
				lblTestResult.Text = NOT_TESTED;
				lblTestResult.ForeColor = Color.Black;
			}
			if (Tree_Node != null)
			{
				Tree_Node.ImageIndex = image;
				Tree_Node.SelectedImageIndex = image;
			}
		}

		private static string StatusText(TestStatus status)
		{
			// Printed statuses are the English enum names, except Unexecuted.
			return status == TestStatus.Unexecuted ? "Not tested" : status.ToString();
		}

		private static TestStatus ReadStatus(XmlNode node)
		{
			// Throws when the attribute is missing or names no TestStatus member.
			return (TestStatus)Enum.Parse(typeof(TestStatus), node.Attributes["Status"].Value);
		}

		private static XmlElement AddStatusElement(XmlElement parameters, string elementName, string name, TestStatus status)
		{
			XmlElement element = parameters.OwnerDocument.CreateElement(elementName);
			element.SetAttribute("Name", name);
			element.SetAttribute("Status", status.ToString());
			parameters.AppendChild(element);
			return element;
		}

		// One row of the report grid, in the style of the main window's father nodes: number in bold, then the texts of the columns
		private void PrintRow(ref PrintInfoStruct printInfo, string number, string name, string expected, string measured, string status, bool nameRightToLeft)
		{
			Graphics g = printInfo.g;
			float startPos = printInfo.cur_y;
			// Parameter rows are indented by 15. The header row puts the name 5 past the bold
			// number instead.
			float nameX = printInfo.testName_Text + 15;
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);

			// A third of a line is left above and below the text, so a row is line_height * 5/3
			// tall.
			printInfo.cur_y += printInfo.line_height / 3;
			if (number != null)
			{
				Font boldFont = new Font(printInfo.printFont, FontStyle.Bold);
				g.DrawString(number, boldFont, Brushes.Black, printInfo.testName_Text, printInfo.cur_y);
				nameX = printInfo.testName_Text + g.MeasureString(number, boldFont).Width + 5;
				boldFont.Dispose();
			}
			if (nameRightToLeft)
				format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			// The name does not wrap and is clipped at the expected-result column.
			g.DrawString(name, printInfo.printFont, Brushes.Black, new RectangleF(nameX, printInfo.cur_y, printInfo.expectedResult_Column - nameX, printInfo.line_height), format);
			g.DrawString(expected, printInfo.printFont, Brushes.Black, new RectangleF(printInfo.expectedResult_Text, printInfo.cur_y, printInfo.measuredResult_Column - printInfo.expectedResult_Text, printInfo.line_height));
			g.DrawString(measured, printInfo.printFont, Brushes.Black, new RectangleF(printInfo.measuredResult_Text, printInfo.cur_y, printInfo.status_Column - printInfo.measuredResult_Text, printInfo.line_height));
			g.DrawString(status, printInfo.printFont, Brushes.Black, printInfo.status_Text, printInfo.cur_y);
			printInfo.cur_y += printInfo.line_height + printInfo.line_height / 3;
			g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Right, printInfo.cur_y);
			// Grid lines run from the row's top edge down to its new bottom.
			foreach (float x in new float[] { printInfo.Page_Left, printInfo.Page_Right, printInfo.expectedResult_Column, printInfo.measuredResult_Column, printInfo.status_Column, printInfo.comment_Column })
				g.DrawLine(Pens.Black, x, printInfo.cur_y, x, startPos);
			format.Dispose();
		}

		private void toolTipExpectedResults_Popup(object sender, PopupEventArgs e)
		{
			m_bToolTipPopUped = true;
		}
		#endregion

		#region Designer
		protected override void Dispose(bool disposing)
		{
			// This is designer code; components owns the tooltip.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnStartTest = new System.Windows.Forms.Button();
			this.groupBoxTestResult = new System.Windows.Forms.GroupBox();
			this.lblTestResult = new System.Windows.Forms.Label();
			this.panelTestText = new System.Windows.Forms.Panel();
			this.lblTestText = new System.Windows.Forms.Label();
			this.lblTestNote = new System.Windows.Forms.Label();
			this.txtGlobalDetails = new System.Windows.Forms.TextBox();
			this.lblGlobalDetails = new System.Windows.Forms.Label();
			this.toolTipExpectedResults = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxTestResult.SuspendLayout();
			this.panelTestText.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnStartTest
			// 
			this.btnStartTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnStartTest.Location = new System.Drawing.Point(20, 574);
			this.btnStartTest.Name = "btnStartTest";
			this.btnStartTest.Size = new System.Drawing.Size(150, 35);
			this.btnStartTest.TabIndex = 0;
			this.btnStartTest.Text = "Start Test";
			this.btnStartTest.UseVisualStyleBackColor = true;
			// 
			// groupBoxTestResult
			// 
			this.groupBoxTestResult.Controls.Add(this.lblTestResult);
			this.groupBoxTestResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxTestResult.Location = new System.Drawing.Point(580, 565);
			this.groupBoxTestResult.Name = "groupBoxTestResult";
			this.groupBoxTestResult.Size = new System.Drawing.Size(210, 60);
			this.groupBoxTestResult.TabIndex = 1;
			this.groupBoxTestResult.TabStop = false;
			this.groupBoxTestResult.Text = "Test result";
			// 
			// lblTestResult
			// 
			this.lblTestResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTestResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.lblTestResult.Name = "lblTestResult";
			this.lblTestResult.Text = NOT_TESTED;
			this.lblTestResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelTestText
			// 
			this.panelTestText.AutoScroll = true;
			this.panelTestText.Controls.Add(this.lblTestText);
			this.panelTestText.Location = new System.Drawing.Point(10, 10);
			this.panelTestText.Name = "panelTestText";
			this.panelTestText.Size = new System.Drawing.Size(780, 30);
			this.panelTestText.TabIndex = 2;
			// 
			// lblTestText
			// 
			this.lblTestText.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTestText.Name = "lblTestText";
			this.lblTestText.Size = new System.Drawing.Size(760, 30);
			this.lblTestText.UseMnemonic = false;
			// 
			// lblTestNote
			// 
			this.lblTestNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTestNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblTestNote.ForeColor = System.Drawing.Color.Red;
			this.lblTestNote.Location = new System.Drawing.Point(220, 565);
			this.lblTestNote.Name = "lblTestNote";
			this.lblTestNote.Size = new System.Drawing.Size(350, 60);
			this.lblTestNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTestNote.TabIndex = 3;
			this.lblTestNote.Text = "";
			// 
			// txtGlobalDetails
			// 
			this.txtGlobalDetails.Location = new System.Drawing.Point(530, 195);
			this.txtGlobalDetails.Multiline = true;
			this.txtGlobalDetails.Name = "txtGlobalDetails";
			this.txtGlobalDetails.ReadOnly = true;
			this.txtGlobalDetails.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtGlobalDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtGlobalDetails.Size = new System.Drawing.Size(265, 350);
			this.txtGlobalDetails.TabIndex = 4;
			this.txtGlobalDetails.Visible = false;
			// 
			// lblGlobalDetails
			// 
			this.lblGlobalDetails.AutoSize = true;
			this.lblGlobalDetails.Location = new System.Drawing.Point(527, 176);
			this.lblGlobalDetails.Name = "lblGlobalDetails";
			this.lblGlobalDetails.TabIndex = 5;
			this.lblGlobalDetails.Text = "Details:";
			this.lblGlobalDetails.Visible = false;
			// 
			// toolTipExpectedResults
			// 
			this.toolTipExpectedResults.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipExpectedResults_Popup);
			// 
			// GeneralTestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(800, 629);
			this.Controls.Add(this.btnStartTest);
			this.Controls.Add(this.groupBoxTestResult);
			this.Controls.Add(this.panelTestText);
			this.Controls.Add(this.lblTestNote);
			this.Controls.Add(this.txtGlobalDetails);
			this.Controls.Add(this.lblGlobalDetails);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "GeneralTestForm";
			this.groupBoxTestResult.ResumeLayout(false);
			this.panelTestText.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
