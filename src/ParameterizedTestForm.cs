/*
 * Runs a manual test step on a form with a fixed pool of input slots: twelve numeric parameters
 * with units, six command buttons, twelve pass/fail selectors and twenty-one detection LEDs, all
 * created hidden. Callers fill the slots through the Add methods. Each one shows the next free
 * control and appends a record to a list held by the base class, so slot i of each control array
 * pairs with entry i of its list. InitializeTest then lays out the visible controls and resets
 * their statuses to Unexecuted. The result is decided either by the start button, which checks
 * every entry at once, or by status-change events from pass/fail and LED controls, which recompute
 * it and call SetPass or SetFail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Xml;
using System.Threading;

namespace ATP
{
	public class ParameterizedTestForm : GeneralTestForm
	{
		#region members
		/// <summary>
		/// X positions used by the layout code. PARAMS_X is the first parameter column. COMMANDS_X
		/// is the other column for pass/fail rows or split-off parameters. PASS_FAIL_PARAMS_X is
		/// where the designer puts passFail1 to passFail6, and PARAMS_X_2 is where it puts
		/// textboxes 7 to 12.
		/// </summary>
		protected const int		PARAMS_X = 20;
		protected const int		COMMANDS_X = 318;
		protected const int		PASS_FAIL_PARAMS_X = 489;
		protected const int		PARAMS_X_2 = 650;
		/// <summary>
		/// MAX_NOF_PARAMETERS / 2, which is six, is the row count of one parameter column in
		/// InitializeTest. MAX_NOF_PASS_FAIL_PARAMETERS is the first pass/fail slot whose event
		/// InitializeGUI attaches by hand.
		/// </summary>
		protected const int		MAX_NOF_PARAMETERS = 12;
		protected const int		MAX_NOF_COMMANDS = 6;
		protected const int		MAX_NOF_PASS_FAIL_PARAMETERS = 6;
		
		private const int		NOF_PARAMETERS_AT_COLUMN = 6;
		
		protected System.Windows.Forms.Label lblParameter2Units;
		protected System.Windows.Forms.Label lblParameter1Units;
		protected System.Windows.Forms.Label lblParameter2Name;
		protected System.Windows.Forms.Label lblParameter1Name;
		protected System.Windows.Forms.TextBox txtParameter1Name;
		protected System.Windows.Forms.TextBox txtParameter2Name;
		protected System.Windows.Forms.Label lblParameter4Units;
		protected System.Windows.Forms.Label lblParameter3Units;
		protected System.Windows.Forms.Label lblParameter4Name;
		protected System.Windows.Forms.Label lblParameter3Name;
		protected System.Windows.Forms.TextBox txtParameter3Name;
		protected System.Windows.Forms.TextBox txtParameter4Name;
		protected System.Windows.Forms.Label lblParameter5Units;
		protected System.Windows.Forms.Label lblParameter5Name;
		protected System.Windows.Forms.TextBox txtParameter5Name;
		protected System.Windows.Forms.Button btnCommand1;
		protected System.Windows.Forms.Button btnCommand2;
		protected System.Windows.Forms.Button btnCommand3;
		protected System.Windows.Forms.Button btnCommand4;
		protected System.Windows.Forms.Button btnCommand5;
		protected PassFailParameter passFail1;
		protected PassFailParameter passFail3;
		protected PassFailParameter passFail2;
		protected PassFailParameter passFail4;
		protected PassFailParameter passFail5;
		protected System.Windows.Forms.Label lblParameter10Units;
		protected System.Windows.Forms.Label lblParameter10Name;
		protected System.Windows.Forms.TextBox txtParameter10Name;
		protected System.Windows.Forms.Label lblParameter9Units;
		protected System.Windows.Forms.Label lblParameter8Units;
		protected System.Windows.Forms.Label lblParameter9Name;
		protected System.Windows.Forms.Label lblParameter8Name;
		protected System.Windows.Forms.TextBox txtParameter8Name;
		protected System.Windows.Forms.TextBox txtParameter9Name;
		protected System.Windows.Forms.Label lblParameter7Units;
		protected System.Windows.Forms.Label lblParameter6Units;
		protected System.Windows.Forms.Label lblParameter7Name;
		protected System.Windows.Forms.Label lblParameter6Name;
		protected System.Windows.Forms.TextBox txtParameter6Name;
		protected System.Windows.Forms.TextBox txtParameter7Name;
		protected System.Windows.Forms.Button btnCommand6;
		protected PassFailParameter passFail6;
		protected System.Windows.Forms.Label lblParameter12Units;
		protected System.Windows.Forms.Label lblParameter12Name;
		protected System.Windows.Forms.TextBox txtParameter12Name;
		protected System.Windows.Forms.Label lblParameter11Units;
		protected System.Windows.Forms.Label lblParameter11Name;
		protected System.Windows.Forms.TextBox txtParameter11Name;
		private System.Windows.Forms.Button ClearResults_button;
		private System.Windows.Forms.Button passAll_button;
		protected PassFailParameter passFail12;
		protected PassFailParameter passFail10;
		protected PassFailParameter passFail11;
		protected PassFailParameter passFail8;
		protected PassFailParameter passFail9;
		protected PassFailParameter passFail7;
		private Customized_Controls.DetectionLedParameter detectionLedParameter1;
		private Customized_Controls.DetectionLedParameter detectionLedParameter2;
		private Customized_Controls.DetectionLedParameter detectionLedParameter3;
		private Customized_Controls.DetectionLedParameter detectionLedParameter4;
		private Customized_Controls.DetectionLedParameter detectionLedParameter5;
		private Customized_Controls.DetectionLedParameter detectionLedParameter6;
		private Customized_Controls.DetectionLedParameter detectionLedParameter7;
		private Customized_Controls.DetectionLedParameter detectionLedParameter8;
		private Customized_Controls.DetectionLedParameter detectionLedParameter9;
		private Customized_Controls.DetectionLedParameter detectionLedParameter10;
		private Customized_Controls.DetectionLedParameter detectionLedParameter11;
		private Customized_Controls.DetectionLedParameter detectionLedParameter12;
		private Customized_Controls.DetectionLedParameter detectionLedParameter13;
		private Customized_Controls.DetectionLedParameter detectionLedParameter14;
		private Customized_Controls.DetectionLedParameter detectionLedParameter15;
		private Customized_Controls.DetectionLedParameter detectionLedParameter16;
		private Customized_Controls.DetectionLedParameter detectionLedParameter17;
		private Customized_Controls.DetectionLedParameter detectionLedParameter18;
		private Customized_Controls.DetectionLedParameter detectionLedParameter19;
		private Customized_Controls.DetectionLedParameter detectionLedParameter20;
		private Customized_Controls.DetectionLedParameter detectionLedParameter21;
		/// <summary>
		/// Slot arrays filled by InitializeGUI in designer order. Entry i of each is the control
		/// for item i of the matching base-class list, which is why every Add method uses the
		/// current list count as the slot index.
		/// </summary>
		protected TextBox[]		m_artxtParamsValues = null;
		protected Label[]		m_arlblParamsNames = null;
		protected Label[]		m_arlblParamsUnits = null;
		protected Button[]		m_arbtnCommands = null;
		protected PassFailParameter[] m_arPassFailParameterControls = null;
		protected Customized_Controls.DetectionLedParameter[] m_arDetectionLedControls = null;
		/// <summary>
		/// Parallel to m_arbtnCommands: button i sends m_arCommands[i], found through the index
		/// stored in the button's Tag.
		/// </summary>
		protected List<ToggleCommand>			  m_arCommands = new List<ToggleCommand>();
		/// <summary>
		/// First parameter index that InitializeTest moves into a separate column. The default -1
		/// means no split, and 0 also means no split because only values above zero are acted on.
		/// </summary>
		public int				m_nSplitParameterIndex = -1;
		/// <summary>
		/// First pass/fail index that starts a second column in
		/// OrganizeLargeAmountOfPassFailParams. A negative value keeps all rows in one column.
		/// </summary>
		public int				m_nSplitPassFailParameterIndex = -1;
		/// <summary>
		/// Read by InitializeTest to show or hide the Clear Results and Pass All buttons, so these
		/// must be set before it runs.
		/// </summary>
		public bool				m_bShowClearResultButton = false;
		public bool				m_bShowAllPassButton = false;
		/// <summary>
		/// When true, SetLedDetectionPosition moves the LEDs next to the pass/fail rows instead of
		/// leaving them beside the command buttons.
		/// </summary>
		public bool				m_bAlignDetectionLedsPosition = false;
		/// <summary>
		/// Pixel gap between a command button's right edge and the LED placed beside it.
		/// </summary>
		public int				HorzDetectionledDistance = 30;
		/// <summary>
		/// In the list-based AlignLedParametersPosition, LEDs whose index is at or below this value
		/// get a fixed 60-pixel offset instead of horzDistance. With the default -1, every LED uses
		/// horzDistance.
		/// </summary>
		public int				ChangeWidthDetectionLedControlIndex = -1;
		private System.ComponentModel.IContainer components = null;
		#endregion
			
		#region function members
		/// <summary>
		/// The constructors differ only in the base arguments and the LED flag. InitializeComponent
		/// must run before InitializeGUI, which collects the controls it creates into arrays.
		/// </summary>
		public ParameterizedTestForm()
		{
			InitializeComponent();
			InitializeGUI();
		}

		public ParameterizedTestForm(bool AutomaticTest, bool showBtnStart) : base(AutomaticTest, showBtnStart)
		{
			InitializeComponent();
			InitializeGUI();
		}

		public ParameterizedTestForm(bool AutomaticTest, bool showBtnStart, bool bDetectionLedUsed) : base(AutomaticTest, showBtnStart)
		{
			InitializeComponent();
			InitializeGUI();
			// Set after InitializeGUI, so nothing in InitializeGUI can depend on it. The other
			// constructors keep whatever value the base class gives.
			m_bDetectionLedUsed = bDetectionLedUsed;
		}

		/// <summary>
		/// Collects the designer fields into the slot arrays. The order inside each initializer
		/// decides which control is slot 0, 1 and so on, and it must match across the name, value
		/// and units arrays.
		/// </summary>
		private void InitializeGUI()
		{
			m_artxtParamsValues = new TextBox[] { txtParameter1Name,txtParameter2Name,txtParameter3Name,txtParameter4Name,
												  txtParameter5Name,txtParameter6Name,txtParameter7Name,txtParameter8Name,
												  txtParameter9Name,txtParameter10Name,txtParameter11Name,txtParameter12Name};
			m_arlblParamsNames = new Label[] { lblParameter1Name,lblParameter2Name,lblParameter3Name,lblParameter4Name,
												 lblParameter5Name,lblParameter6Name,lblParameter7Name,lblParameter8Name,
												 lblParameter9Name,lblParameter10Name,lblParameter11Name,lblParameter12Name};
			m_arlblParamsUnits = new Label[] { lblParameter1Units,lblParameter2Units,lblParameter3Units,lblParameter4Units,
												 lblParameter5Units,lblParameter6Units,lblParameter7Units,lblParameter8Units,
												 lblParameter9Units,lblParameter10Units,lblParameter11Units,lblParameter12Units};
			m_arbtnCommands = new Button[] { btnCommand1, btnCommand2, btnCommand3, btnCommand4, btnCommand5, btnCommand6 };
			m_arPassFailParameterControls = new PassFailParameter[] { passFail1, passFail2, passFail3, passFail4, passFail5, passFail6,
																	  passFail7, passFail8, passFail9, passFail10, passFail11, passFail12 };
			// The designer attaches passFail_ParameterStatusChanged only to passFail1 through
			// passFail6, so this loop attaches the same handler to slots 6 to 11.
			for (int i = MAX_NOF_PASS_FAIL_PARAMETERS; i < m_arPassFailParameterControls.Length; i++)
			{
				m_arPassFailParameterControls[i].ParameterStatusChanged += new PassFailParameter.statusChanged(passFail_ParameterStatusChanged);
			}
			m_arDetectionLedControls = new Customized_Controls.DetectionLedParameter[] { detectionLedParameter1, detectionLedParameter2, detectionLedParameter3,
																						 detectionLedParameter4, detectionLedParameter5, detectionLedParameter6,
																						 detectionLedParameter7, detectionLedParameter8, detectionLedParameter9,
																						 detectionLedParameter10, detectionLedParameter11, detectionLedParameter12,
																						 detectionLedParameter13, detectionLedParameter14, detectionLedParameter15,
																						 detectionLedParameter16, detectionLedParameter17, detectionLedParameter18,
																						 detectionLedParameter19, detectionLedParameter20, detectionLedParameter21};
			// Each of the 21 LEDs starts hidden with a transparent background, an LED length of 25
			// and a bold label. Each one raises LedDetection_ParameterStatusChanged when its
			// status is fired. AddDetectionLedParameter and ShowDetectionLeds make them visible
			// later.
			for (int i = 0; i < m_arDetectionLedControls.Length; i++)
			{
				m_arDetectionLedControls[i].Visible = false;
				m_arDetectionLedControls[i].BackColor = Color.Transparent;
				m_arDetectionLedControls[i].LedLen = 25;
				m_arDetectionLedControls[i].ColoredLedLabel.Font = new Font(m_arDetectionLedControls[i].ColoredLedLabel.Font,FontStyle.Bold);
				m_arDetectionLedControls[i].ParameterStatusChanged += new Customized_Controls.DetectionLedParameter.statusChanged(LedDetection_ParameterStatusChanged);
			}
			// In right-to-left mode the start button caption is replaced with a localized one.
			if (frmMainATPForm.ATP_RIGHT_TO_LEFT) btnStartTest.Text = "בדוק תוצאות";
		}
		
		/// <summary>
		/// Returns false at the first LED record that is not Pass. With no LED records it returns
		/// true, so SetPass is then not blocked.
		/// </summary>
		private bool AreAllDetectionLedsPassed()
		{
			TestStatus status;

			for (int i = 0; i < m_arDetectionLedParameters.Count; i++)
			{
				status = m_arDetectionLedParameters[i].paramStatus;
				if (status != TestStatus.Pass) return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the given status into each pass/fail record and its control, then fires the
		/// control's event. The status-change handlers then recompute the overall result as if the
		/// operator had clicked each row. Only the first m_arPassFailParameters.Count slots are
		/// touched.
		/// </summary>
		private void SetAllPass(TestStatus passFail)
		{
			for (int i = 0; i < m_arPassFailParameters.Count; i++)
			{
				m_arPassFailParameters[i].paramStatus = passFail;
				m_arPassFailParameterControls[i].ParameterStatus = passFail;
				m_arPassFailParameterControls[i].Fire_ParameterStatusChanged_Event();
			}
		}

		//The straight forward way to do this year, without multi parameters
		public void AddParameter(string name, string units, decimal min, decimal max,
								   ParameterComparison comp, string paramExpectedResultPrint)
		{			
			try
			{
				// Delegates with parameterRightToLeft set to false.
				AddParameter(name, units, min, max, comp, paramExpectedResultPrint, false);
			}
			catch (Exception e) { throw e; }	
		}

		//This time there is a RightToLeft paramater to the parameters (TextBox)
		public void AddParameter(string name, string units, decimal min, decimal max,
								 ParameterComparison comp, string paramExpectedResultPrint, 
								 bool parameterRightToLeft)
		{
			try
			{
				// The twelve textboxes cap the count. The thirteenth call throws before any
				// control or list changes.
				if (m_arParameters.Count == m_artxtParamsValues.Length)
				{
					throw new Exception("Can't add more then " + m_artxtParamsValues.Length.ToString() + " parameters");
				}
				ParameterStruct ps = new ParameterStruct();
				ps.paramName = name;
				ps.paramUnits = units;
				ps.paramMaxValue = max;
				ps.paramMinValue = min;
				ps.paramValue = 0;
				ps.paramStatus = TestStatus.Unexecuted;
				ps.comparison = comp;
				ps.paramExpectedResultPrint = paramExpectedResultPrint;
				ps.ParamRightToLeft = parameterRightToLeft;
				// The slot index is the count read before the Add at the end, so every line here
				// targets the new slot. Example: with three parameters already added, the new one
				// fills slot 3, which is txtParameter4Name, starting with the text "0".
				m_artxtParamsValues[m_arParameters.Count].Visible = true;
				m_artxtParamsValues[m_arParameters.Count].Text = ps.paramValue.ToString();
				m_arlblParamsUnits[m_arParameters.Count].Visible = true;
				m_arlblParamsUnits[m_arParameters.Count].Text = ps.paramUnits;
				m_arlblParamsNames[m_arParameters.Count].Visible = true;
				m_arlblParamsNames[m_arParameters.Count].Text = ps.paramName + " :";
				// The tooltip on the name label is set only when the expected-result text is
				// non-null and not blank after trimming.
				if (paramExpectedResultPrint != null)
				{
					if (paramExpectedResultPrint.Trim() != "")
						toolTipExpectedResults.SetToolTip(m_arlblParamsNames[m_arParameters.Count], EXPECTED_RESULT + paramExpectedResultPrint);
				}
				m_arParameters.Add(ps);
			}
			catch (Exception e) { throw e; }	
		}

		public void AddCommand(string name, byte[] command)
		{
			try
			{
				if (m_arCommands.Count == m_arbtnCommands.Length)
				{
					throw new Exception("Can't add more then " + m_arbtnCommands.Length.ToString() + " commands");
				}
				// Wraps the byte command in a new ToggleCommand and registers it through
				// AddToggleCommand, so plain commands and toggles share the btnCommand_Click path.
				ToggleCommand cmd = new ToggleCommand(1, false);
				cmd.AddCommand(name, command);
				AddToggleCommand(cmd);
			}
			catch (Exception e) { throw e; }
		}

		public void AddToggleCommand(ToggleCommand cmd)
		{
			try
			{
				// Capacity is the six buttons. The check is repeated here because AddToggleCommand
				// is public and can be called directly.
				if (m_arCommands.Count == m_arbtnCommands.Length)
				{
					throw new Exception("Can't add more then " + m_arbtnCommands.Length.ToString() + " commands");
				}
				m_arCommands.Add(cmd);
				// The button first shows the name of step 0. Its Tag keeps the list index, which
				// btnCommand_Click casts back to int.
				m_arbtnCommands[m_arCommands.Count - 1].Text = cmd.CommandsNames[0];
				m_arbtnCommands[m_arCommands.Count - 1].Tag = (m_arCommands.Count - 1);
				m_arbtnCommands[m_arCommands.Count - 1].Visible = true;
			}
			catch (Exception e) { throw e; }
		}

		public void AddPassFailParameter(string name)
		{			
			try
			{
				AddPassFailParameter(name, false);
			}
			catch (Exception e) { throw e; }
		}

		public virtual void AddPassFailParameter(string name, bool parameterRightToLeft)
		{			
			try
			{
				if (m_arPassFailParameters.Count == m_arPassFailParameterControls.Length)
				{
					throw new Exception("Can't add more then " + m_arPassFailParameterControls.Length.ToString() + " PassFailParameter");
				}
				// The slot index is the count before the Add below. It is also stored in the
				// control's Tag so passFail_ParameterStatusChanged can write back into the right
				// record. The visible name gets a " :" suffix like the parameter labels.
				int ind = m_arPassFailParameters.Count;
				PassFailParameterStruct ps = new PassFailParameterStruct();
				ps.paramName = name;
				ps.paramStatus = TestStatus.Unexecuted;
				ps.ParamRightToLeft = parameterRightToLeft;
				m_arPassFailParameterControls[ind].Visible = true;
				m_arPassFailParameterControls[ind].ParameterName = name + " :";
				m_arPassFailParameterControls[ind].Tag = ind;
				m_arPassFailParameters.Add(ps);
			}
			catch (Exception e) { throw e; }
		}

		public override void AddDetectionLedParameter(string name)
		{
			try
			{
				AddDetectionLedParameter(name, false);
			}
			catch (Exception e) { throw e; }
		}
		
		public virtual void AddDetectionLedParameter(string name, bool parameterRightToLeft)
		{
			try
			{
				if (m_arDetectionLedParameters.Count == m_arDetectionLedControls.Length)
				{
					throw new Exception("Can't add more then " + m_arDetectionLedControls.Length.ToString() + " Detection Led parameters!");
				}
				// Same slot scheme for LEDs, capped at 21. The name is shown without a suffix, and
				// the Tag lets LedDetection_ParameterStatusChanged find the record.
				int ind = m_arDetectionLedParameters.Count;
				DetectionLedParameterStruct ps = new DetectionLedParameterStruct();
				ps.paramName = name;
				ps.paramStatus = TestStatus.Unexecuted;
				ps.ParamRightToLeft = parameterRightToLeft;
				m_arDetectionLedControls[ind].Visible = true;
				m_arDetectionLedControls[ind].ParameterName = name;
				m_arDetectionLedControls[ind].Tag = ind;
				m_arDetectionLedParameters.Add(ps);
			}
			catch (Exception e) { throw e; }
		}
		
		//In case of change in the test, the test must be updated with changes
		public override void UpdateTestChanges()
		{
			// Resets every LED, pass/fail and parameter status to Unexecuted. LEDs go through
			// UpdateDetectionLed, which fires their event. While any LED is Unexecuted, the LED
			// handler makes no pass or fail decision, and SetUnExecuted then sets the overall
			// result. Pass/fail controls are set without a Fire call.
			int i;

			for (i = 0; i < m_arDetectionLedParameters.Count; i++)
			{
				UpdateDetectionLed(i, TestStatus.Unexecuted);
			}
			for (i = 0; i < m_arPassFailParameters.Count; i++)
			{
				m_arPassFailParameters[i].paramStatus = TestStatus.Unexecuted;
				m_arPassFailParameterControls[i].ParameterStatus = TestStatus.Unexecuted;
			}
			for (i = 0; i < m_arParameters.Count; i++)
			{
				m_arParameters[i].paramStatus = TestStatus.Unexecuted;
			}			
			SetUnExecuted();
		}

		/// <summary>
		/// Lines up LEDs start to end-1 beside pass/fail rows chosen by the index list: entry i -
		/// start names the row whose Top LED i takes. So the list needs at least end - start
		/// entries.
		/// </summary>
		protected virtual void AlignLedParametersPosition(int start, int end, int[] passFailParameterContorolsIndList, int horzDistance)
		{
			int maxNameIndex = start;
			int maxNameLength = m_arDetectionLedControls[start].ParameterName.Length;
			int minLeft;
			int i;

			// Finds the longest LED name. On ties the first one keeps the role because the
			// comparison is strict.
			for (i = start + 1; i < end; i++)
			{
				if (maxNameLength < m_arDetectionLedControls[i].ParameterName.Length)
				{
					maxNameLength = m_arDetectionLedControls[i].ParameterName.Length;
					maxNameIndex = i;
				}
			}
			// Every other LED is padded on the left with spaces to that length and given the
			// longest one's width, so all have equal text length and control width. Example: "A",
			// "BBB", "CC" become "  A", "BBB", " CC".
			for (i = start; i < end; i++)
			{
				if (i != maxNameIndex)
				{
					m_arDetectionLedControls[i].ParameterName = m_arDetectionLedControls[i].ParameterName.PadLeft(maxNameLength, ' ');
					m_arDetectionLedControls[i].Width = m_arDetectionLedControls[maxNameIndex].Width;
				}
			}
			// Despite its name, minLeft ends up as the smallest Right edge among the listed
			// pass/fail controls. Each LED is placed at that x plus an offset, so the LED column
			// clears the narrowest of those rows.
			minLeft = m_arPassFailParameterControls[passFailParameterContorolsIndList[0]].Right;
			for (i = 0; i < passFailParameterContorolsIndList.Length; i++)
			{
				if (minLeft > m_arPassFailParameterControls[passFailParameterContorolsIndList[i]].Right)
				{
					minLeft = m_arPassFailParameterControls[passFailParameterContorolsIndList[i]].Right;
				}
			}
			for (i = start; i < end; i++)
			{
				m_arDetectionLedControls[i].Top = m_arPassFailParameterControls[passFailParameterContorolsIndList[i - start]].Top;
				// LEDs above ChangeWidthDetectionLedControlIndex use horzDistance; the rest use a
				// fixed 60. BringToFront keeps them on top of overlapping controls.
				if (i > ChangeWidthDetectionLedControlIndex)
				{
					m_arDetectionLedControls[i].Left = minLeft + horzDistance;
				}
				else
				{
					m_arDetectionLedControls[i].Left = minLeft + 60;
				}
				m_arDetectionLedControls[i].BringToFront();
			}
		}

		/// <summary>
		/// Same alignment, but LED i sits beside pass/fail control i. This is the overload
		/// SetLedDetectionPosition uses.
		/// </summary>
		protected virtual void AlignLedParametersPosition(int start, int end, int horzDistance = 60)
		{
			int maxNameIndex = start;
			int maxNameLength = m_arDetectionLedControls[start].ParameterName.Length;
			int minLeft;
			int i;

			for (i = start + 1; i < end; i++)
			{
				if (maxNameLength < m_arDetectionLedControls[i].ParameterName.Length)
				{
					maxNameLength = m_arDetectionLedControls[i].ParameterName.Length;
					maxNameIndex = i;
				}
			}
			for (i = start; i < end; i++)
			{
				if (i != maxNameIndex)
				{
					m_arDetectionLedControls[i].ParameterName = m_arDetectionLedControls[i].ParameterName.PadLeft(maxNameLength, ' ');
					m_arDetectionLedControls[i].Width = m_arDetectionLedControls[maxNameIndex].Width;
				}
			}
			end = Math.Min(end, m_arPassFailParameterControls.Length);	// LEDs beside the pass/fail rows only
			// minLeft is the smallest Right edge of pass/fail controls start to end-1. Index start
			// is read before the loop, so start must be below 12. Name padding above still covered
			// the unclipped range.
			minLeft = m_arPassFailParameterControls[start].Right;
			for (i = start + 1; i < end; i++)
			{
				if (minLeft > m_arPassFailParameterControls[i].Right)
				{
					minLeft = m_arPassFailParameterControls[i].Right;
				}
			}
			for (i = start; i < end; i++)
			{
				m_arDetectionLedControls[i].Top = m_arPassFailParameterControls[i].Top;
				m_arDetectionLedControls[i].Left = minLeft + horzDistance;
				m_arDetectionLedControls[i].BringToFront();
			}
		}

		/// <summary>
		/// Applies to all six buttons, hidden ones included.
		/// </summary>
		public void Set_Command_Buttons_Width(int width)
		{
			for (int i = 0; i < m_arbtnCommands.Length; i++)
				m_arbtnCommands[i].Width = width;
		}

		/// <summary>
		/// Restacks the visible pass/fail rows from the first row's Top, each row one control
		/// height plus 10 px below the previous. The first column starts at the panel's right edge.
		/// At m_nSplitPassFailParameterIndex the stack restarts at the top, at x - 30. Example: top
		/// 284, height 39, split 3, x 318 puts rows 0 to 2 at 284, 333 and 382, and row 3 back at
		/// 284 at x 288.
		/// </summary>
		private void OrganizeLargeAmountOfPassFailParams(int x)
		{
			int xIndented = panelTestText.Right;
			int yIndented = m_arPassFailParameterControls[0].Top;
			int yIndentedOffset = m_arPassFailParameterControls[0].Height + 10;
			for (int i = 0; i < m_arPassFailParameters.Count; i++)
			{
				if (i == m_nSplitPassFailParameterIndex)
				{
					xIndented = x - 30;
					yIndented = m_arPassFailParameterControls[0].Top;
				}
				m_arPassFailParameterControls[i].Left = xIndented;
				m_arPassFailParameterControls[i].Top = yIndented;
				yIndented += yIndentedOffset;
			}
		}

		//Enable all test controls
		protected void EnableTestControls(bool enabled)
		{
			// Re-enters itself on the UI thread through Invoke when called from another thread.
			// Only buttons of added commands change, plus the start button.
			if (this.InvokeRequired)
				this.Invoke(new InvokeDelegateBool(EnableTestControls), new object[] { enabled });
			else
			{
				for (int i = 0; i < m_arCommands.Count; i++)
				{
					m_arbtnCommands[i].Enabled = enabled;
				}
				btnStartTest.Enabled = enabled;
			}
		}

		//Show, Hide, detection leds for the parameterized test form
		public override void ShowDetectionLeds(bool bShow)
		{
			// Only LEDs that were added are touched, so unused slots stay hidden.
			for (int i = 0; i < m_arDetectionLedParameters.Count; i++)
			{
				m_arDetectionLedControls[i].Visible = bShow;
			}
		}

		//Initialize the test with the needed parameters
		public override void InitializeTest()
		{
			// Lays out the form and then resets all statuses. Layout steps run in order, and each
			// later step may move controls an earlier one placed.
			base.InitializeTest();

			//Initializa the GUI
			ClearResults_button.Left = panelTestText.Left;
			// Clear Results goes at the panel's left edge, 100 px below the start button's top.
			// Pass All goes 20 px under Clear Results.
			ClearResults_button.Top = btnStartTest.Top + 100;
			passAll_button.Left = ClearResults_button.Left;
			passAll_button.Top = ClearResults_button.Bottom + 20;
			ClearResults_button.Visible = m_bShowClearResultButton;
			passAll_button.Visible = m_bShowAllPassButton;
			int i;

			// If the first parameter label sits less than 20 px below the test text panel, all
			// parameter rows, command buttons and pass/fail controls shift down together. Example:
			// panel bottom 300 and label top 282 give an offset of 38. A repeated call does not
			// shift again because the moved label then passes the test.
			if (panelTestText.Bottom + 20 > m_arlblParamsNames[0].Top)
			{
				int offset = (panelTestText.Bottom + 20) - m_arlblParamsNames[0].Top;
				i = 0;
				while (i < m_arlblParamsNames.Length)
				{
					m_arlblParamsNames[i].Top += offset;
					m_artxtParamsValues[i].Top += offset;
					m_arlblParamsUnits[i].Top += offset;
					i++;
				}
				i = 0;
				while (i < m_arbtnCommands.Length)
				{
					m_arbtnCommands[i].Top += offset;
					i++;
				}
				i = 0;
				while (i < m_arPassFailParameterControls.Length)
				{
					m_arPassFailParameterControls[i].Top += offset;
					i++;
				}
			}

			//Case of only commands and no parameters
			if (m_arParameters.Count == 0)
			{
				// With no numeric parameters, the commands take the first column.
				i = 0;
				while (i < m_arCommands.Count)
					m_arbtnCommands[i++].Left = PARAMS_X;
			}

			// Pass/fail column: PARAMS_X when there are neither parameters nor commands,
			// COMMANDS_X when exactly one of the two groups exists, otherwise the designer column
			// PASS_FAIL_PARAMS_X. Example: two commands and no parameters give 318.
			int xPassFailTextBox;
			//Calc x of PassFailParameter
			if (m_arCommands.Count == 0 && m_arParameters.Count == 0)
				xPassFailTextBox = PARAMS_X;
			else if (m_arParameters.Count == 0 || m_arCommands.Count == 0)
				xPassFailTextBox = COMMANDS_X;
			else
				xPassFailTextBox = PASS_FAIL_PARAMS_X;
			if (xPassFailTextBox != PASS_FAIL_PARAMS_X)		//No need to organize if not moved
			{
				// Without a split index, rows keep their Top and only change column. With one,
				// OrganizeLargeAmountOfPassFailParams also restacks them into two columns.
				if (m_nSplitPassFailParameterIndex < 0)
				{
					i = 0;
					while(i < m_arPassFailParameters.Count)
					{
						m_arPassFailParameterControls[i].Left = xPassFailTextBox;
						i++;
					}
				}
				else
				{
					OrganizeLargeAmountOfPassFailParams(xPassFailTextBox);
				}
			}

			//Move parameters if needed
			if (m_arPassFailParameters.Count == 0 && m_arCommands.Count == 0 && m_arParameters.Count > MAX_NOF_PARAMETERS / 2)
			{
				// With more than six parameters and no pass/fail rows, parameters 7 onward take
				// the COMMANDS_X column. Their designer Tops already match rows 1 to 6, so only
				// Left changes, with units 6 px right of the textbox.
				i = MAX_NOF_PARAMETERS / 2;
				while (i < m_arParameters.Count)
				{
					m_arlblParamsNames[i].Left = 315;
					m_artxtParamsValues[i].Left = COMMANDS_X;
					m_arlblParamsUnits[i].Left = m_artxtParamsValues[i].Right + 6;
					i++;
				}
			}
			else if (m_arPassFailParameters.Count == 0 && m_arCommands.Count > 0 && m_arParameters.Count > MAX_NOF_PARAMETERS / 2)
			{
				i = MAX_NOF_PARAMETERS / 2;
				while (i < m_arParameters.Count)
				{
					m_arlblParamsNames[i].Left = 315;
					m_artxtParamsValues[i].Left = COMMANDS_X;
					m_arlblParamsUnits[i].Left = m_artxtParamsValues[i].Right + 6;
					i++;
				}
				// Commands move to the PASS_FAIL_PARAMS_X column left free by the absent pass/fail
				// rows. At their designer x of 236 and width 197 they would reach 433, past the
				// new parameter column at 318.
				i = 0;
				while (i < m_arCommands.Count)
				{
					m_arbtnCommands[i].Left = PASS_FAIL_PARAMS_X;
					i++;
				}
			}

			//Case need to split parameters
			if (m_nSplitParameterIndex > 0)	//Splited
			{
				// The variable now holds the column for the split-off parameters: COMMANDS_X when
				// there are no pass/fail rows, otherwise PARAMS_X_2.
				if (m_arPassFailParameters.Count == 0)	//Means CommandTest
					xPassFailTextBox = COMMANDS_X;
				else
					xPassFailTextBox = PARAMS_X_2;
				// Restacks from the first label's top at 44 px per row, with the textbox 19 px and
				// the units 22 px below the label. Example: split 4 with label top 282 puts
				// parameters from index 4 at label tops 282, 326 and 370.
				int yPosition = m_arlblParamsNames[0].Top;
				i = m_nSplitParameterIndex;
				while (i < m_arParameters.Count)
				{
					m_arlblParamsNames[i].Top = yPosition;
					m_artxtParamsValues[i].Top = yPosition + 19;
					m_arlblParamsUnits[i].Top = yPosition + 22;
					yPosition += 44;
					m_arlblParamsNames[i].Left = xPassFailTextBox - 3;
					m_artxtParamsValues[i].Left = xPassFailTextBox;
					m_arlblParamsUnits[i].Left = m_artxtParamsValues[i].Right + 6;
					i++;
				}
				// Commands leave the COMMANDS_X column, since at x 236 to 433 they would overlap
				// the split-off parameters.
				if (xPassFailTextBox == COMMANDS_X && m_arCommands.Count > 0)
				{
					i = 0;
					while (i < m_arCommands.Count)
					{
						m_arbtnCommands[i].Left = PASS_FAIL_PARAMS_X;
						i++;
					}
				}
			}
			
			//Initialize parameters and status
			ParameterStruct ps;
			PassFailParameterStruct pfps;
			DetectionLedParameterStruct dlps;

			// Clears values and statuses, and turns each value box black to drop any earlier red
			// fail mark.
			for (i = 0; i < m_arParameters.Count; i++)
			{
				ps = m_arParameters[i];
				ps.paramValue = 0;
				ps.paramValueString = "";
				ps.paramStatus = TestStatus.Unexecuted;
				m_artxtParamsValues[i].Text = ps.paramValue.ToString();
				m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Black;
			}

			for (i = 0; i < m_arPassFailParameters.Count; i++)
			{
				pfps = m_arPassFailParameters[i];
				pfps.paramStatus = TestStatus.Unexecuted;
				m_arPassFailParameterControls[i].ParameterStatus = TestStatus.Unexecuted;
			}

			for (i = 0; i < m_arDetectionLedParameters.Count; i++)
			{
				dlps = m_arDetectionLedParameters[i];
				dlps.paramStatus = TestStatus.Unexecuted;
				m_arDetectionLedControls[i].ParameterStatus = TestStatus.Unexecuted;
			}

			// Each toggle command goes back to its first step, and its button caption follows.
			for (i = 0; i < m_arCommands.Count; i++)
			{
				ToggleCommand cmd = m_arCommands[i];
				cmd.CurrentCommand = 0;
				m_arbtnCommands[i].Text = cmd.CommandsNames[0];
			}
			// Runs last because it reads button and pass/fail positions set above.
			SetLedDetectionPosition();
		}

		protected virtual void SetLedDetectionPosition()
		{
			// With LEDs in use, LED i is placed beside command button i for each added command,
			// HorzDetectionledDistance px to its right. LEDs beyond the command count keep their
			// positions unless alignment follows.
			if (m_bDetectionLedUsed)
			{
				//Set all detection leds just on the right side of the commands or in the far right bottom
				for (int i = 0; i < m_arCommands.Count; i++)
				{
					m_arDetectionLedControls[i].Top = m_arbtnCommands[i].Top;
					m_arDetectionLedControls[i].Left = m_arbtnCommands[i].Right + HorzDetectionledDistance;
					m_arDetectionLedControls[i].BringToFront();
				}
				// Alignment then moves the first LEDs, up to twelve, next to the pass/fail rows
				// with a 60 px gap, overriding the placement above.
				if (m_bAlignDetectionLedsPosition)
					AlignLedParametersPosition(0, m_arDetectionLedParameters.Count, 60);
			}
		}

		public override bool PrintTest(ref PrintInfoStruct printInfo)
		{
			try
			{
				return base.PrintTest(ref printInfo);
			}
			catch (Exception e) { throw e; }
		}

		public override void LoadFromXml(XmlNode node)
		{
			try
			{
				// After the base class reads the records, copies them into the controls: value
				// text, red when Fail, and pass/fail and LED statuses. No
				// Fire_ParameterStatusChanged_Event call is made here.
				base.LoadFromXml(node);
				for (int i = 0; i < m_arParameters.Count; i++)
				{
					m_artxtParamsValues[i].Text = m_arParameters[i].paramValue.ToString();
					if (m_arParameters[i].paramStatus == TestStatus.Fail)
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Red;
					else
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Black;
				}
				for (int i = 0; i < m_arPassFailParameters.Count; i++)
				{
					m_arPassFailParameterControls[i].ParameterStatus = m_arPassFailParameters[i].paramStatus;
				}
				for (int i = 0; i < m_arDetectionLedParameters.Count; i++)
				{
					m_arDetectionLedControls[i].ParameterStatus = m_arDetectionLedParameters[i].paramStatus;
				}
			}
			catch (Exception e) { throw e; }
		}

		public override XmlElement SaveToXml(XmlDocument doc)
		{
			try
			{
				return base.SaveToXml(doc);
			}
			catch (Exception e) { throw e; }
		}

		//Reload test
		public override void TestLoad()
		{
			try
			{
				// Redisplays the loaded values and statuses and resets each toggle to step 0.
				// Errors here are shown in a message box instead of being thrown to the caller.
				base.TestLoad();
				for (int i = 0; i < m_arParameters.Count; i++)
				{
					m_artxtParamsValues[i].Text = m_arParameters[i].paramValue.ToString();
					if (m_arParameters[i].paramStatus == TestStatus.Fail)
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Red;
					else
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Black;
				}
				if (m_arParameters.Count != 0)
				{
					for (int i = 0; i < m_arPassFailParameters.Count; i++)
					{
						m_arPassFailParameterControls[i].ParameterStatus = m_arPassFailParameters[i].paramStatus;
					}
				}
				for (int i = 0; i < m_arCommands.Count; i++)
				{
					ToggleCommand cmd = m_arCommands[i];
					cmd.CurrentCommand = 0;
					m_arbtnCommands[i].Text = cmd.CommandsNames[0];
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		//Unload test
		public override void TestUnLoad()
		{
			base.TestUnLoad();
		}

		protected override void SetPass()
		{
			// With LEDs in use, a pass is ignored unless every LED record is Pass. Every path here
			// that calls SetPass, including Pass All, goes through this gate.
			if (m_bDetectionLedUsed)
			{
				if (AreAllDetectionLedsPassed() == false) return;
			}
			base.SetPass();
		}

		protected void UpdateDetectionLed(int index, TestStatus parameterStatus)
		{
			// Marshals to the UI thread when needed. Firing the event makes
			// LedDetection_ParameterStatusChanged store the status in the LED record and recompute
			// the result.
			if (this.InvokeRequired)
				this.Invoke(new InvokeDelegateInt_TestStatus(UpdateDetectionLed), new object[] { index, parameterStatus });
			else
			{
				m_arDetectionLedControls[index].ParameterStatus = parameterStatus;
				m_arDetectionLedControls[index].Fire_ParameterStatusChanged_Event();
			}
		}
		#endregion
					
		#region events
		private void ClearResults_button_Click(object sender, EventArgs e)
		{
			// Resets the pass/fail rows through their events, then sets the overall result to
			// Unexecuted.
			SetAllPass(TestStatus.Unexecuted);
			SetUnExecuted();
		}

		private void PassAll_button_Click(object sender, EventArgs e)
		{
			// Marks every pass/fail row Pass and calls SetPass. Numeric parameters are not
			// checked, and with LEDs in use SetPass does nothing unless all LEDs already passed.
			SetAllPass(TestStatus.Pass);
			SetPass();	
		}

		protected virtual void btnStartTest_Click(object sender, EventArgs e)
		{
			try
			{
				// Validates first, then judges all three groups; allPass becomes false on any
				// failing parameter or any Fail status.
				bool allPass = true;
				ParameterStruct ps;				
				PassFailParameterStruct pfps;								
				DetectionLedParameterStruct dlps;

				//First check all params are OK
				for (int i = 0; i < m_arParameters.Count; i++)
				{
					// A blank value box or a pass/fail row still Unexecuted stops the check with a
					// message, in the right-to-left or English text, without changing the result.
					if (m_artxtParamsValues[i].Text.Trim() == "")
					{
						if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
							MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						else
							MessageBox.Show("There are some missing parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				for (int i = 0; i < m_arPassFailParameters.Count; i++)
				{
					if (m_arPassFailParameterControls[i].ParameterStatus == TestStatus.Unexecuted)
					{
						if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
							MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						else
							MessageBox.Show("There are some missing parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				
				//Check parameters
				for (int i = 0; i < m_arParameters.Count; i++)
				{
					ps = m_arParameters[i];
					// ParseDecimal and CheckParameterValue from the base class decide each status.
					// Boxes that do not pass turn red until the next accepted keypress or reset.
					ps.paramValue = ParseDecimal(m_artxtParamsValues[i].Text.Trim());
					ps.paramStatus = CheckParameterValue(ps);
					if (ps.paramStatus == TestStatus.Pass) 
					{
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Black;
					}
					else 
					{
						allPass = false;
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Red;
					}
				}

				//Check passfail parameters
				for (int i = 0; i < m_arPassFailParameters.Count; i++)
				{
					pfps = m_arPassFailParameters[i];
					// The control's status is copied into the record, and only Fail clears
					// allPass.
					pfps.paramStatus = m_arPassFailParameterControls[i].ParameterStatus;
					if (pfps.paramStatus == TestStatus.Fail)
						allPass = false;
				}

				//Check detection led parameters
				for (int i = 0; i < m_arDetectionLedParameters.Count; i++)
				{
					// An Unexecuted LED does not clear allPass. Because SetPass then requires all
					// LEDs to be Pass, the result can stay unchanged with neither SetPass nor
					// SetFail taking effect.
					dlps = m_arDetectionLedParameters[i];
					dlps.paramStatus = m_arDetectionLedControls[i].ParameterStatus;
					if (dlps.paramStatus == TestStatus.Fail)
						allPass = false;
				}
				
				//Pass or Fail
				if (allPass) SetPass(); else SetFail();
			}
			catch (Exception ex)
			{
				// Any exception, for example from parsing a value, is shown and the step is set to
				// Fail.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				SetFail();
			}
		}

		/// <summary>
		/// Filters typing in the value boxes to digits, backspace, one decimal point and one
		/// leading minus. Char.IsNumber also accepts non-ASCII numeric characters.
		/// </summary>
		private void txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			//Don't allow a point to already exist in the text box            
			if (e.KeyChar == '.')
			{
				// The check looks at the whole text, so a point is refused even when the selection
				// being replaced holds the existing one.
				if (((TextBox)sender).Text.IndexOf('.') >= 0)//If the text already contains a point
					e.Handled = true;
			}
			//Don't allow a minus inside the text:
			else if(e.KeyChar == '-')
			{
				// A minus is accepted only with the caret at position 0 and only if the text has
				// no minus yet.
				if(((TextBox)sender).SelectionStart != 0)
				{
					e.Handled = true;
				}
				else
				{
					if(((TextBox)sender).Text.IndexOf('-') >= 0)
						e.Handled = true;
				}
			}
			//Only allow numbers and the delete key to be typed in:
			else if (!Char.IsNumber(e.KeyChar) && (e.KeyChar != '\b'))
				e.Handled = true;

			// Any accepted key, backspace included, turns the text black again, clearing a red
			// fail mark.
			if (!e.Handled) ((TextBox)sender).ForeColor = System.Drawing.Color.Black;
		}

		protected virtual void btnCommand_Click(object sender, EventArgs e)
		{
			try
			{
				// Stops with the connection state in the message when the port is closed, so no
				// command is sent.
				if (Is_Com_Close())
				{
					MessageBox.Show("Can't perform the test. " + Get_Connection_State() + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				int ind = (int)((Button)sender).Tag;
				SerialCommunication.ComError comErr;
				ToggleCommand cmd = m_arCommands[ind];
				// Toggle mode sends the current step without waiting, then advances and wraps.
				// Example: with two steps the button cycles 0, 1, 0, and its caption always names
				// the step the next click will send.
				if (cmd.MultiCommand == false)
				{
					SendBcomMessage(cmd.Commands[cmd.CurrentCommand], false, out comErr);
					cmd.CurrentCommand++;
					if (cmd.CurrentCommand == cmd.NumberOfCommands)
						cmd.CurrentCommand = 0;
					m_arbtnCommands[ind].Text = cmd.CommandsNames[cmd.CurrentCommand];
				}
				else
				{
					((Button)sender).Enabled = false;
					// Multi mode disables the button and sends every step in order. A step that
					// waits for an answer stops the sequence on a communication error. Steps that
					// do not wait are separated by CommandDelay, with no delay after the last.
					for (int i = 0; i < cmd.NumberOfCommands; i++)
					{
						SendBcomMessage(cmd.Commands[i], cmd.WaitForAnswerOnThisCommand[i], out comErr);
						if (cmd.WaitForAnswerOnThisCommand[i])
						{
							if (comErr != SerialCommunication.ComError.NoError)
							{
								MessageBox.Show(comErr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								break;
							}
						}
						else
						{
							if (i != cmd.NumberOfCommands - 1)
								System.Threading.Thread.Sleep(cmd.CommandDelay);
						}	
					}
					((Button)sender).Enabled = true;
					((Button)sender).Focus();
				}
			} 
			catch (Exception ex)
			{
				// Re-enables the button so an error does not leave it disabled.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				((Button)sender).Enabled = true;
			}
		}

		/// <summary>
		/// Stores the clicked row's status through its Tag and re-judges the step.
		/// </summary>
		protected virtual void passFail_ParameterStatusChanged(PassFailParameter passFailParameter)
		{
			int		i;
			bool    isPass = false, isFail = false, isUnexecuted = false;
			TestStatus passFailStatus;

			if (m_bDetectionLedUsed == false)
			{
				// Without LEDs, this handler decides only when there are no numeric parameters;
				// otherwise the start button decides. Once no row is Unexecuted, any Fail gives
				// SetFail, else any Pass gives SetPass.
				if (m_arParameters.Count == 0)	//Only passfail parameters
				{
					PassFailParameterStruct pfs = m_arPassFailParameters[(int)passFailParameter.Tag];
					pfs.paramStatus = passFailParameter.ParameterStatus;
					m_arPassFailParameters[(int)passFailParameter.Tag] = pfs;
					for (i = 0; i < m_arPassFailParameters.Count; i++)
					{
						passFailStatus = m_arPassFailParameters[i].paramStatus;
						if (passFailStatus == TestStatus.Pass) isPass = true;
						else if (passFailStatus == TestStatus.Fail) isFail = true;
						else if (passFailStatus == TestStatus.Unexecuted) isUnexecuted = true;
					}
					if (!isUnexecuted)
					{
						if (isFail) SetFail();
						else if (isPass) SetPass();
					}
				}
				else return;
			}
			else
			{
				// With LEDs, flags are collected for pass/fail rows, LEDs and numeric parameters.
				// Parameters are re-parsed and recoloured from their boxes on every click.
				PassFailParameterStruct  pfs = m_arPassFailParameters[(int)passFailParameter.Tag];
				pfs.paramStatus = passFailParameter.ParameterStatus;
				m_arPassFailParameters[(int)passFailParameter.Tag] = pfs;
				for (i = 0; i < m_arPassFailParameters.Count; i++)
				{
					passFailStatus = m_arPassFailParameters[i].paramStatus;
					if (passFailStatus == TestStatus.Pass) isPass = true;
					else if (passFailStatus == TestStatus.Fail) isFail = true;
					else if (passFailStatus == TestStatus.Unexecuted) isUnexecuted = true;
				}

				bool isPassLed = false, isFailLed = false, isUnexecutedLed = false;
				for(i=0; i<m_arDetectionLedParameters.Count; i++)
				{
					passFailStatus = m_arDetectionLedParameters[i].paramStatus;
					if (passFailStatus == TestStatus.Pass) isPassLed = true;
					else if (passFailStatus == TestStatus.Fail) isFailLed = true;
					else if (passFailStatus == TestStatus.Unexecuted) isUnexecutedLed = true;
				}

				bool isPassParameters = true, isUnexecutedParameters = false;
				for (i = 0; i < m_arParameters.Count; i++)
				{
					ParameterStruct ps = m_arParameters[i];
					ps.paramValue = ParseDecimal(m_artxtParamsValues[i].Text.Trim());
					ps.paramStatus = CheckParameterValue(ps);
					if (ps.paramStatus == TestStatus.Pass)
					{
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Black;
					}
					else
					{
						isPassParameters = false;
						m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Red;
					}
					if (ps.paramStatus == TestStatus.Unexecuted)
					{
						isUnexecutedParameters = true;
					}
				}

				// No decision is made while anything is Unexecuted. SetPass needs at least one
				// passing row, at least one passing LED and all parameters passing, so with no LED
				// records it never passes. Then any failure calls SetFail.
				if (!isUnexecuted && !isUnexecutedLed && !isUnexecutedParameters)
				{
					if (isPass && isPassLed && isPassParameters) SetPass();
					if (isFail || isFailLed || (!isPassParameters)) SetFail();
				}
			}
		}
		
		protected virtual void LedDetection_ParameterStatusChanged(Customized_Controls.DetectionLedParameter detectionLedParameter)
		{
			// Ignored when LEDs are not in use. Otherwise the LED's status is stored through its
			// Tag before judging.
			if (m_bDetectionLedUsed == false)
			{
				return;
			}
			else
			{
				int		i;
				bool    isPassLed = false, isFailLed = false, isUnexecutedLed = false;
				TestStatus passFailStatus;
				DetectionLedParameterStruct pfs = m_arDetectionLedParameters[(int)detectionLedParameter.Tag];
				pfs.paramStatus = detectionLedParameter.ParameterStatus;
				m_arDetectionLedParameters[(int)detectionLedParameter.Tag] = pfs;

				// With only LEDs, the same rule as for pass/fail rows applies: once none is
				// Unexecuted, any Fail fails the step, else any Pass passes it.
				if (m_arPassFailParameters.Count == 0)	//Only detection led parameters
				{
					for (i = 0; i < m_arDetectionLedParameters.Count; i++)
					{
						passFailStatus = m_arDetectionLedParameters[i].paramStatus;
						if (passFailStatus == TestStatus.Pass) isPassLed = true;
						else if (passFailStatus == TestStatus.Fail) isFailLed = true;
						else if (passFailStatus == TestStatus.Unexecuted) isUnexecutedLed = true;
					}
					if (!isUnexecutedLed)
					{
						if (isFailLed) SetFail();
						else if (isPassLed) SetPass();
					}
				}
				else
				{
					// The variables are reused here: the ...Led flags now hold the pass/fail row
					// results and the ...FailParams flags hold the LED results.
					isPassLed = false;
					isFailLed = false;
					isUnexecutedLed = false;
					for (i = 0; i < m_arPassFailParameters.Count; i++)
					{
						passFailStatus = m_arPassFailParameters[i].paramStatus;
						if (passFailStatus == TestStatus.Pass) isPassLed = true;
						else if (passFailStatus == TestStatus.Fail) isFailLed = true;
						else if (passFailStatus == TestStatus.Unexecuted) isUnexecutedLed = true;
					}
					bool isPassFailParams = false, isFailFailParams = false, isUnexecutedFailParams = false;
					for (i = 0; i < m_arDetectionLedParameters.Count; i++)
					{
						passFailStatus = m_arDetectionLedParameters[i].paramStatus;
						if (passFailStatus == TestStatus.Pass) isPassFailParams = true;
						else if (passFailStatus == TestStatus.Fail) isFailFailParams = true;
						else if (passFailStatus == TestStatus.Unexecuted) isUnexecutedFailParams = true;
					}
					bool isPassParameters = true, isUnexecutedParameters = false;
					for (i = 0; i < m_arParameters.Count; i++)
					{
						ParameterStruct ps = m_arParameters[i];
						ps.paramValue = ParseDecimal(m_artxtParamsValues[i].Text.Trim());
						ps.paramStatus = CheckParameterValue(ps);
						if (ps.paramStatus == TestStatus.Pass)
						{
							m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Black;
						}
						else
						{
							isPassParameters = false;
							m_artxtParamsValues[i].ForeColor = System.Drawing.Color.Red;
						}
						if (ps.paramStatus == TestStatus.Unexecuted)
						{
							isUnexecutedParameters = true;
						}
					}

					// Same combined rule as in passFail_ParameterStatusChanged. There is no
					// decision while anything is Unexecuted, and SetPass is still subject to the
					// LED gate in the override above.
					if (!isUnexecutedLed && !isUnexecutedFailParams && !isUnexecutedParameters)
					{
						if (isPassLed && isPassFailParams && isPassParameters) SetPass();
						if (isFailLed || isFailFailParams || !(isPassParameters)) SetFail();
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the component container only on explicit disposal, then lets the base form
			// release its own controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the whole pool of controls hidden, except the LEDs, which InitializeGUI hides.
		/// Value boxes are wired to txt_KeyPress, command buttons to btnCommand_Click, and
		/// passFail1 to passFail6 to the status handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblParameter2Units = new System.Windows.Forms.Label();
			this.lblParameter1Units = new System.Windows.Forms.Label();
			this.lblParameter2Name = new System.Windows.Forms.Label();
			this.lblParameter1Name = new System.Windows.Forms.Label();
			this.txtParameter1Name = new System.Windows.Forms.TextBox();
			this.txtParameter2Name = new System.Windows.Forms.TextBox();
			this.lblParameter4Units = new System.Windows.Forms.Label();
			this.lblParameter3Units = new System.Windows.Forms.Label();
			this.lblParameter4Name = new System.Windows.Forms.Label();
			this.lblParameter3Name = new System.Windows.Forms.Label();
			this.txtParameter3Name = new System.Windows.Forms.TextBox();
			this.txtParameter4Name = new System.Windows.Forms.TextBox();
			this.lblParameter5Units = new System.Windows.Forms.Label();
			this.lblParameter5Name = new System.Windows.Forms.Label();
			this.txtParameter5Name = new System.Windows.Forms.TextBox();
			this.btnCommand1 = new System.Windows.Forms.Button();
			this.btnCommand2 = new System.Windows.Forms.Button();
			this.btnCommand3 = new System.Windows.Forms.Button();
			this.btnCommand4 = new System.Windows.Forms.Button();
			this.btnCommand5 = new System.Windows.Forms.Button();
			this.passFail1 = new PassFailParameter();
			this.passFail3 = new PassFailParameter();
			this.passFail2 = new PassFailParameter();
			this.passFail4 = new PassFailParameter();
			this.passFail5 = new PassFailParameter();
			this.lblParameter10Units = new System.Windows.Forms.Label();
			this.lblParameter10Name = new System.Windows.Forms.Label();
			this.txtParameter10Name = new System.Windows.Forms.TextBox();
			this.lblParameter9Units = new System.Windows.Forms.Label();
			this.lblParameter8Units = new System.Windows.Forms.Label();
			this.lblParameter9Name = new System.Windows.Forms.Label();
			this.lblParameter8Name = new System.Windows.Forms.Label();
			this.txtParameter8Name = new System.Windows.Forms.TextBox();
			this.txtParameter9Name = new System.Windows.Forms.TextBox();
			this.lblParameter7Units = new System.Windows.Forms.Label();
			this.lblParameter6Units = new System.Windows.Forms.Label();
			this.lblParameter7Name = new System.Windows.Forms.Label();
			this.lblParameter6Name = new System.Windows.Forms.Label();
			this.txtParameter6Name = new System.Windows.Forms.TextBox();
			this.txtParameter7Name = new System.Windows.Forms.TextBox();
			this.btnCommand6 = new System.Windows.Forms.Button();
			this.passFail6 = new PassFailParameter();
			this.lblParameter12Units = new System.Windows.Forms.Label();
			this.lblParameter12Name = new System.Windows.Forms.Label();
			this.txtParameter12Name = new System.Windows.Forms.TextBox();
			this.lblParameter11Units = new System.Windows.Forms.Label();
			this.lblParameter11Name = new System.Windows.Forms.Label();
			this.txtParameter11Name = new System.Windows.Forms.TextBox();
			this.ClearResults_button = new System.Windows.Forms.Button();
			this.passAll_button = new System.Windows.Forms.Button();
			this.passFail12 = new PassFailParameter();
			this.passFail10 = new PassFailParameter();
			this.passFail11 = new PassFailParameter();
			this.passFail8 = new PassFailParameter();
			this.passFail9 = new PassFailParameter();
			this.passFail7 = new PassFailParameter();
			this.detectionLedParameter1 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter2 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter3 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter4 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter5 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter6 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter7 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter8 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter9 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter10 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter11 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter12 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter13 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter14 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter15 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter16 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter17 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter18 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter19 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter20 = new Customized_Controls.DetectionLedParameter();
			this.detectionLedParameter21 = new Customized_Controls.DetectionLedParameter();
			this.groupBoxTestResult.SuspendLayout();
			this.panelTestText.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnStartTest
			// 
			this.btnStartTest.TabIndex = 24;
			this.btnStartTest.Text = "Check results";
			this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
			// 
			// groupBoxTestResult
			// 
			this.groupBoxTestResult.TabIndex = 25;
			// 
			// txtGlobalDetails
			// 
			this.txtGlobalDetails.TabIndex = 26;
			// 
			// lblParameter2Units
			// 
			this.lblParameter2Units.AutoSize = true;
			this.lblParameter2Units.Location = new System.Drawing.Point(126, 348);
			this.lblParameter2Units.Name = "lblParameter2Units";
			this.lblParameter2Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter2Units.TabIndex = 37;
			this.lblParameter2Units.Text = "units";
			this.lblParameter2Units.Visible = false;
			// 
			// lblParameter1Units
			// 
			this.lblParameter1Units.AutoSize = true;
			this.lblParameter1Units.Location = new System.Drawing.Point(126, 304);
			this.lblParameter1Units.Name = "lblParameter1Units";
			this.lblParameter1Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter1Units.TabIndex = 36;
			this.lblParameter1Units.Text = "units";
			this.lblParameter1Units.Visible = false;
			// 
			// lblParameter2Name
			// 
			this.lblParameter2Name.AutoSize = true;
			this.lblParameter2Name.Location = new System.Drawing.Point(17, 326);
			this.lblParameter2Name.Name = "lblParameter2Name";
			this.lblParameter2Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter2Name.TabIndex = 35;
			this.lblParameter2Name.Text = "p2 :";
			this.lblParameter2Name.Visible = false;
			// 
			// lblParameter1Name
			// 
			this.lblParameter1Name.AutoSize = true;
			this.lblParameter1Name.Location = new System.Drawing.Point(17, 282);
			this.lblParameter1Name.Name = "lblParameter1Name";
			this.lblParameter1Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter1Name.TabIndex = 34;
			this.lblParameter1Name.Text = "p1 :";
			this.lblParameter1Name.Visible = false;
			// 
			// txtParameter1Name
			// 
			this.txtParameter1Name.Location = new System.Drawing.Point(PARAMS_X, 301);
			this.txtParameter1Name.Name = "txtParameter1Name";
			this.txtParameter1Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter1Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter1Name.TabIndex = 6;
			this.txtParameter1Name.Visible = false;
			this.txtParameter1Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtParameter2Name
			// 
			this.txtParameter2Name.Location = new System.Drawing.Point(PARAMS_X, 345);
			this.txtParameter2Name.Name = "txtParameter2Name";
			this.txtParameter2Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter2Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter2Name.TabIndex = 7;
			this.txtParameter2Name.Visible = false;
			this.txtParameter2Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// lblParameter4Units
			// 
			this.lblParameter4Units.AutoSize = true;
			this.lblParameter4Units.Location = new System.Drawing.Point(126, 436);
			this.lblParameter4Units.Name = "lblParameter4Units";
			this.lblParameter4Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter4Units.TabIndex = 43;
			this.lblParameter4Units.Text = "units";
			this.lblParameter4Units.Visible = false;
			// 
			// lblParameter3Units
			// 
			this.lblParameter3Units.AutoSize = true;
			this.lblParameter3Units.Location = new System.Drawing.Point(126, 392);
			this.lblParameter3Units.Name = "lblParameter3Units";
			this.lblParameter3Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter3Units.TabIndex = 42;
			this.lblParameter3Units.Text = "units";
			this.lblParameter3Units.Visible = false;
			// 
			// lblParameter4Name
			// 
			this.lblParameter4Name.AutoSize = true;
			this.lblParameter4Name.Location = new System.Drawing.Point(17, 414);
			this.lblParameter4Name.Name = "lblParameter4Name";
			this.lblParameter4Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter4Name.TabIndex = 41;
			this.lblParameter4Name.Text = "p4 :";
			this.lblParameter4Name.Visible = false;
			// 
			// lblParameter3Name
			// 
			this.lblParameter3Name.AutoSize = true;
			this.lblParameter3Name.Location = new System.Drawing.Point(17, 370);
			this.lblParameter3Name.Name = "lblParameter3Name";
			this.lblParameter3Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter3Name.TabIndex = 40;
			this.lblParameter3Name.Text = "p3 :";
			this.lblParameter3Name.Visible = false;
			// 
			// txtParameter3Name
			// 
			this.txtParameter3Name.Location = new System.Drawing.Point(PARAMS_X, 389);
			this.txtParameter3Name.Name = "txtParameter3Name";
			this.txtParameter3Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter3Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter3Name.TabIndex = 8;
			this.txtParameter3Name.Visible = false;
			this.txtParameter3Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtParameter4Name
			// 
			this.txtParameter4Name.Location = new System.Drawing.Point(PARAMS_X, 433);
			this.txtParameter4Name.Name = "txtParameter4Name";
			this.txtParameter4Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter4Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter4Name.TabIndex = 9;
			this.txtParameter4Name.Visible = false;
			this.txtParameter4Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// lblParameter5Units
			// 
			this.lblParameter5Units.AutoSize = true;
			this.lblParameter5Units.Location = new System.Drawing.Point(126, 480);
			this.lblParameter5Units.Name = "lblParameter5Units";
			this.lblParameter5Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter5Units.TabIndex = 46;
			this.lblParameter5Units.Text = "units";
			this.lblParameter5Units.Visible = false;
			// 
			// lblParameter5Name
			// 
			this.lblParameter5Name.AutoSize = true;
			this.lblParameter5Name.Location = new System.Drawing.Point(17, 458);
			this.lblParameter5Name.Name = "lblParameter5Name";
			this.lblParameter5Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter5Name.TabIndex = 45;
			this.lblParameter5Name.Text = "p5 :";
			this.lblParameter5Name.Visible = false;
			// 
			// txtParameter5Name
			// 
			this.txtParameter5Name.Location = new System.Drawing.Point(PARAMS_X, 477);
			this.txtParameter5Name.Name = "txtParameter5Name";
			this.txtParameter5Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter5Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter5Name.TabIndex = 10;
			this.txtParameter5Name.Visible = false;
			this.txtParameter5Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// btnCommand1
			// 
			this.btnCommand1.Location = new System.Drawing.Point(236, 297);
			this.btnCommand1.Name = "btnCommand1";
			this.btnCommand1.Size = new System.Drawing.Size(197, 30);
			this.btnCommand1.TabIndex = 0;
			this.btnCommand1.Text = "button1";
			this.btnCommand1.UseVisualStyleBackColor = true;
			this.btnCommand1.Visible = false;
			this.btnCommand1.Click += new System.EventHandler(this.btnCommand_Click);
			// 
			// btnCommand2
			// 
			this.btnCommand2.Location = new System.Drawing.Point(236, 341);
			this.btnCommand2.Name = "btnCommand2";
			this.btnCommand2.Size = new System.Drawing.Size(197, 30);
			this.btnCommand2.TabIndex = 1;
			this.btnCommand2.Text = "button2";
			this.btnCommand2.UseVisualStyleBackColor = true;
			this.btnCommand2.Visible = false;
			this.btnCommand2.Click += new System.EventHandler(this.btnCommand_Click);
			// 
			// btnCommand3
			// 
			this.btnCommand3.Location = new System.Drawing.Point(236, 385);
			this.btnCommand3.Name = "btnCommand3";
			this.btnCommand3.Size = new System.Drawing.Size(197, 30);
			this.btnCommand3.TabIndex = 2;
			this.btnCommand3.Text = "button3";
			this.btnCommand3.UseVisualStyleBackColor = true;
			this.btnCommand3.Visible = false;
			this.btnCommand3.Click += new System.EventHandler(this.btnCommand_Click);
			// 
			// btnCommand4
			// 
			this.btnCommand4.Location = new System.Drawing.Point(236, 429);
			this.btnCommand4.Name = "btnCommand4";
			this.btnCommand4.Size = new System.Drawing.Size(197, 30);
			this.btnCommand4.TabIndex = 3;
			this.btnCommand4.Text = "button4";
			this.btnCommand4.UseVisualStyleBackColor = true;
			this.btnCommand4.Visible = false;
			this.btnCommand4.Click += new System.EventHandler(this.btnCommand_Click);
			// 
			// btnCommand5
			// 
			this.btnCommand5.Location = new System.Drawing.Point(236, 473);
			this.btnCommand5.Name = "btnCommand5";
			this.btnCommand5.Size = new System.Drawing.Size(197, 30);
			this.btnCommand5.TabIndex = 4;
			this.btnCommand5.Text = "button5";
			this.btnCommand5.UseVisualStyleBackColor = true;
			this.btnCommand5.Visible = false;
			this.btnCommand5.Click += new System.EventHandler(this.btnCommand_Click);
			// 
			// passFail1
			// 
			this.passFail1.AutoSize = true;
			this.passFail1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail1.Location = new System.Drawing.Point(PASS_FAIL_PARAMS_X, 284);
			this.passFail1.Margin = new System.Windows.Forms.Padding(4);
			this.passFail1.Name = "passFail1";
			this.passFail1.ParameterName = "Name";
			this.passFail1.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail1.Size = new System.Drawing.Size(135, 39);
			this.passFail1.TabIndex = 18;
			this.passFail1.Visible = false;
			this.passFail1.ParameterStatusChanged += new ATP.PassFailParameter.statusChanged(this.passFail_ParameterStatusChanged);
			// 
			// passFail3
			// 
			this.passFail3.AutoSize = true;
			this.passFail3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail3.Location = new System.Drawing.Point(PASS_FAIL_PARAMS_X, 372);
			this.passFail3.Margin = new System.Windows.Forms.Padding(5);
			this.passFail3.Name = "passFail3";
			this.passFail3.ParameterName = "Name";
			this.passFail3.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail3.Size = new System.Drawing.Size(135, 39);
			this.passFail3.TabIndex = 20;
			this.passFail3.Visible = false;
			this.passFail3.ParameterStatusChanged += new ATP.PassFailParameter.statusChanged(this.passFail_ParameterStatusChanged);
			// 
			// passFail2
			// 
			this.passFail2.AutoSize = true;
			this.passFail2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail2.Location = new System.Drawing.Point(PASS_FAIL_PARAMS_X, 328);
			this.passFail2.Margin = new System.Windows.Forms.Padding(5);
			this.passFail2.Name = "passFail2";
			this.passFail2.ParameterName = "Name";
			this.passFail2.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail2.Size = new System.Drawing.Size(135, 39);
			this.passFail2.TabIndex = 19;
			this.passFail2.Visible = false;
			this.passFail2.ParameterStatusChanged += new ATP.PassFailParameter.statusChanged(this.passFail_ParameterStatusChanged);
			// 
			// passFail4
			// 
			this.passFail4.AutoSize = true;
			this.passFail4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail4.Location = new System.Drawing.Point(PASS_FAIL_PARAMS_X, 416);
			this.passFail4.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this.passFail4.Name = "passFail4";
			this.passFail4.ParameterName = "Name";
			this.passFail4.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail4.Size = new System.Drawing.Size(135, 39);
			this.passFail4.TabIndex = 21;
			this.passFail4.Visible = false;
			this.passFail4.ParameterStatusChanged += new ATP.PassFailParameter.statusChanged(this.passFail_ParameterStatusChanged);
			// 
			// passFail5
			// 
			this.passFail5.AutoSize = true;
			this.passFail5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail5.Location = new System.Drawing.Point(PASS_FAIL_PARAMS_X, 460);
			this.passFail5.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this.passFail5.Name = "passFail5";
			this.passFail5.ParameterName = "Name";
			this.passFail5.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail5.Size = new System.Drawing.Size(135, 39);
			this.passFail5.TabIndex = 22;
			this.passFail5.Visible = false;
			this.passFail5.ParameterStatusChanged += new ATP.PassFailParameter.statusChanged(this.passFail_ParameterStatusChanged);
			// 
			// lblParameter10Units
			// 
			this.lblParameter10Units.AutoSize = true;
			this.lblParameter10Units.Location = new System.Drawing.Point(756, 436);
			this.lblParameter10Units.Name = "lblParameter10Units";
			this.lblParameter10Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter10Units.TabIndex = 61;
			this.lblParameter10Units.Text = "units";
			this.lblParameter10Units.Visible = false;
			// 
			// lblParameter10Name
			// 
			this.lblParameter10Name.AutoSize = true;
			this.lblParameter10Name.Location = new System.Drawing.Point(647, 414);
			this.lblParameter10Name.Name = "lblParameter10Name";
			this.lblParameter10Name.Size = new System.Drawing.Size(36, 16);
			this.lblParameter10Name.TabIndex = 60;
			this.lblParameter10Name.Text = "p10 :";
			this.lblParameter10Name.Visible = false;
			// 
			// txtParameter10Name
			// 
			this.txtParameter10Name.Location = new System.Drawing.Point(PARAMS_X_2, 433);
			this.txtParameter10Name.Name = "txtParameter10Name";
			this.txtParameter10Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter10Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter10Name.TabIndex = 15;
			this.txtParameter10Name.Visible = false;
			this.txtParameter10Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// lblParameter9Units
			// 
			this.lblParameter9Units.AutoSize = true;
			this.lblParameter9Units.Location = new System.Drawing.Point(756, 392);
			this.lblParameter9Units.Name = "lblParameter9Units";
			this.lblParameter9Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter9Units.TabIndex = 59;
			this.lblParameter9Units.Text = "units";
			this.lblParameter9Units.Visible = false;
			// 
			// lblParameter8Units
			// 
			this.lblParameter8Units.AutoSize = true;
			this.lblParameter8Units.Location = new System.Drawing.Point(756, 348);
			this.lblParameter8Units.Name = "lblParameter8Units";
			this.lblParameter8Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter8Units.TabIndex = 58;
			this.lblParameter8Units.Text = "units";
			this.lblParameter8Units.Visible = false;
			// 
			// lblParameter9Name
			// 
			this.lblParameter9Name.AutoSize = true;
			this.lblParameter9Name.Location = new System.Drawing.Point(647, 370);
			this.lblParameter9Name.Name = "lblParameter9Name";
			this.lblParameter9Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter9Name.TabIndex = 57;
			this.lblParameter9Name.Text = "p9 :";
			this.lblParameter9Name.Visible = false;
			// 
			// lblParameter8Name
			// 
			this.lblParameter8Name.AutoSize = true;
			this.lblParameter8Name.Location = new System.Drawing.Point(647, 326);
			this.lblParameter8Name.Name = "lblParameter8Name";
			this.lblParameter8Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter8Name.TabIndex = 56;
			this.lblParameter8Name.Text = "p8 :";
			this.lblParameter8Name.Visible = false;
			// 
			// txtParameter8Name
			// 
			this.txtParameter8Name.Location = new System.Drawing.Point(PARAMS_X_2, 345);
			this.txtParameter8Name.Name = "txtParameter8Name";
			this.txtParameter8Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter8Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter8Name.TabIndex = 13;
			this.txtParameter8Name.Visible = false;
			this.txtParameter8Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtParameter9Name
			// 
			this.txtParameter9Name.Location = new System.Drawing.Point(PARAMS_X_2, 389);
			this.txtParameter9Name.Name = "txtParameter9Name";
			this.txtParameter9Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter9Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter9Name.TabIndex = 14;
			this.txtParameter9Name.Visible = false;
			this.txtParameter9Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// lblParameter7Units
			// 
			this.lblParameter7Units.AutoSize = true;
			this.lblParameter7Units.Location = new System.Drawing.Point(756, 304);
			this.lblParameter7Units.Name = "lblParameter7Units";
			this.lblParameter7Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter7Units.TabIndex = 55;
			this.lblParameter7Units.Text = "units";
			this.lblParameter7Units.Visible = false;
			// 
			// lblParameter6Units
			// 
			this.lblParameter6Units.AutoSize = true;
			this.lblParameter6Units.Location = new System.Drawing.Point(126, 524);
			this.lblParameter6Units.Name = "lblParameter6Units";
			this.lblParameter6Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter6Units.TabIndex = 54;
			this.lblParameter6Units.Text = "units";
			this.lblParameter6Units.Visible = false;
			// 
			// lblParameter7Name
			// 
			this.lblParameter7Name.AutoSize = true;
			this.lblParameter7Name.Location = new System.Drawing.Point(647, 282);
			this.lblParameter7Name.Name = "lblParameter7Name";
			this.lblParameter7Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter7Name.TabIndex = 53;
			this.lblParameter7Name.Text = "p7 :";
			this.lblParameter7Name.Visible = false;
			// 
			// lblParameter6Name
			// 
			this.lblParameter6Name.AutoSize = true;
			this.lblParameter6Name.Location = new System.Drawing.Point(17, 502);
			this.lblParameter6Name.Name = "lblParameter6Name";
			this.lblParameter6Name.Size = new System.Drawing.Size(29, 16);
			this.lblParameter6Name.TabIndex = 52;
			this.lblParameter6Name.Text = "p6 :";
			this.lblParameter6Name.Visible = false;
			// 
			// txtParameter6Name
			// 
			this.txtParameter6Name.Location = new System.Drawing.Point(PARAMS_X, 521);
			this.txtParameter6Name.Name = "txtParameter6Name";
			this.txtParameter6Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter6Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter6Name.TabIndex = 11;
			this.txtParameter6Name.Visible = false;
			this.txtParameter6Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtParameter7Name
			// 
			this.txtParameter7Name.Location = new System.Drawing.Point(PARAMS_X_2, 301);
			this.txtParameter7Name.Name = "txtParameter7Name";
			this.txtParameter7Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter7Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter7Name.TabIndex = 12;
			this.txtParameter7Name.Visible = false;
			this.txtParameter7Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// btnCommand6
			// 
			this.btnCommand6.Location = new System.Drawing.Point(236, 517);
			this.btnCommand6.Name = "btnCommand6";
			this.btnCommand6.Size = new System.Drawing.Size(197, 30);
			this.btnCommand6.TabIndex = 5;
			this.btnCommand6.Text = "button6";
			this.btnCommand6.UseVisualStyleBackColor = true;
			this.btnCommand6.Visible = false;
			this.btnCommand6.Click += new System.EventHandler(this.btnCommand_Click);
			// 
			// passFail6
			// 
			this.passFail6.AutoSize = true;
			this.passFail6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail6.Location = new System.Drawing.Point(PASS_FAIL_PARAMS_X, 504);
			this.passFail6.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
			this.passFail6.Name = "passFail6";
			this.passFail6.ParameterName = "Name";
			this.passFail6.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail6.Size = new System.Drawing.Size(135, 39);
			this.passFail6.TabIndex = 23;
			this.passFail6.Visible = false;
			this.passFail6.ParameterStatusChanged += new ATP.PassFailParameter.statusChanged(this.passFail_ParameterStatusChanged);
			// 
			// lblParameter12Units
			// 
			this.lblParameter12Units.AutoSize = true;
			this.lblParameter12Units.Location = new System.Drawing.Point(756, 524);
			this.lblParameter12Units.Name = "lblParameter12Units";
			this.lblParameter12Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter12Units.TabIndex = 67;
			this.lblParameter12Units.Text = "units";
			this.lblParameter12Units.Visible = false;
			// 
			// lblParameter12Name
			// 
			this.lblParameter12Name.AutoSize = true;
			this.lblParameter12Name.Location = new System.Drawing.Point(647, 502);
			this.lblParameter12Name.Name = "lblParameter12Name";
			this.lblParameter12Name.Size = new System.Drawing.Size(36, 16);
			this.lblParameter12Name.TabIndex = 66;
			this.lblParameter12Name.Text = "p12 :";
			this.lblParameter12Name.Visible = false;
			// 
			// txtParameter12Name
			// 
			this.txtParameter12Name.Location = new System.Drawing.Point(PARAMS_X_2, 521);
			this.txtParameter12Name.Name = "txtParameter12Name";
			this.txtParameter12Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter12Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter12Name.TabIndex = 17;
			this.txtParameter12Name.Visible = false;
			this.txtParameter12Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// lblParameter11Units
			// 
			this.lblParameter11Units.AutoSize = true;
			this.lblParameter11Units.Location = new System.Drawing.Point(756, 480);
			this.lblParameter11Units.Name = "lblParameter11Units";
			this.lblParameter11Units.Size = new System.Drawing.Size(35, 16);
			this.lblParameter11Units.TabIndex = 65;
			this.lblParameter11Units.Text = "units";
			this.lblParameter11Units.Visible = false;
			// 
			// lblParameter11Name
			// 
			this.lblParameter11Name.AutoSize = true;
			this.lblParameter11Name.Location = new System.Drawing.Point(647, 458);
			this.lblParameter11Name.Name = "lblParameter11Name";
			this.lblParameter11Name.Size = new System.Drawing.Size(36, 16);
			this.lblParameter11Name.TabIndex = 64;
			this.lblParameter11Name.Text = "p11 :";
			this.lblParameter11Name.Visible = false;
			// 
			// txtParameter11Name
			// 
			this.txtParameter11Name.Location = new System.Drawing.Point(PARAMS_X_2, 477);
			this.txtParameter11Name.Name = "txtParameter11Name";
			this.txtParameter11Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtParameter11Name.Size = new System.Drawing.Size(100, 22);
			this.txtParameter11Name.TabIndex = 16;
			this.txtParameter11Name.Visible = false;
			this.txtParameter11Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// ClearResults_button
			// 
			this.ClearResults_button.AutoSize = true;
			this.ClearResults_button.Location = new System.Drawing.Point(PARAMS_X, 562);
			this.ClearResults_button.Name = "ClearResults_button";
			this.ClearResults_button.Size = new System.Drawing.Size(200, 26);
			this.ClearResults_button.TabIndex = 68;
			this.ClearResults_button.Text = "Clear Results";
			this.ClearResults_button.UseVisualStyleBackColor = true;
			this.ClearResults_button.Click += new System.EventHandler(this.ClearResults_button_Click);
			// 
			// passAll_button
			// 
			this.passAll_button.AutoSize = true;
			this.passAll_button.Location = new System.Drawing.Point(236, 562);
			this.passAll_button.Name = "passAll_button";
			this.passAll_button.Size = new System.Drawing.Size(200, 23);
			this.passAll_button.TabIndex = 69;
			this.passAll_button.Text = "Pass All";
			this.passAll_button.UseVisualStyleBackColor = true;
			this.passAll_button.Click += new System.EventHandler(this.PassAll_button_Click);
			// 
			// passFail12
			// 
			this.passFail12.AutoSize = true;
			this.passFail12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail12.Location = new System.Drawing.Point(334, 431);
			this.passFail12.Margin = new System.Windows.Forms.Padding(12, 9, 12, 9);
			this.passFail12.Name = "passFail12";
			this.passFail12.ParameterName = "Name";
			this.passFail12.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail12.Size = new System.Drawing.Size(135, 39);
			this.passFail12.TabIndex = 75;
			this.passFail12.Visible = false;
			// 
			// passFail10
			// 
			this.passFail10.AutoSize = true;
			this.passFail10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail10.Location = new System.Drawing.Point(334, 323);
			this.passFail10.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
			this.passFail10.Name = "passFail10";
			this.passFail10.ParameterName = "Name";
			this.passFail10.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail10.Size = new System.Drawing.Size(135, 39);
			this.passFail10.TabIndex = 73;
			this.passFail10.Visible = false;
			// 
			// passFail11
			// 
			this.passFail11.AutoSize = true;
			this.passFail11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail11.Location = new System.Drawing.Point(334, 377);
			this.passFail11.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
			this.passFail11.Name = "passFail11";
			this.passFail11.ParameterName = "Name";
			this.passFail11.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail11.Size = new System.Drawing.Size(135, 39);
			this.passFail11.TabIndex = 74;
			this.passFail11.Visible = false;
			// 
			// passFail8
			// 
			this.passFail8.AutoSize = true;
			this.passFail8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail8.Location = new System.Drawing.Point(334, 215);
			this.passFail8.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this.passFail8.Name = "passFail8";
			this.passFail8.ParameterName = "Name";
			this.passFail8.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail8.Size = new System.Drawing.Size(135, 39);
			this.passFail8.TabIndex = 71;
			this.passFail8.Visible = false;
			// 
			// passFail9
			// 
			this.passFail9.AutoSize = true;
			this.passFail9.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail9.Location = new System.Drawing.Point(334, 269);
			this.passFail9.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this.passFail9.Name = "passFail9";
			this.passFail9.ParameterName = "Name";
			this.passFail9.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail9.Size = new System.Drawing.Size(135, 39);
			this.passFail9.TabIndex = 72;
			this.passFail9.Visible = false;
			// 
			// passFail7
			// 
			this.passFail7.AutoSize = true;
			this.passFail7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.passFail7.Location = new System.Drawing.Point(334, 161);
			this.passFail7.Margin = new System.Windows.Forms.Padding(5);
			this.passFail7.Name = "passFail7";
			this.passFail7.ParameterName = "Name";
			this.passFail7.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.passFail7.Size = new System.Drawing.Size(135, 39);
			this.passFail7.TabIndex = 70;
			this.passFail7.Visible = false;
			// 
			// detectionLedParameter1
			// 
			this.detectionLedParameter1.AutoSize = true;
			this.detectionLedParameter1.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter1.LedLen = 31;
			this.detectionLedParameter1.Location = new System.Drawing.Point(27, 176);
			this.detectionLedParameter1.Margin = new System.Windows.Forms.Padding(4);
			this.detectionLedParameter1.Name = "detectionLedParameter1";
			this.detectionLedParameter1.ParameterName = "lblSubject";
			this.detectionLedParameter1.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter1.Size = new System.Drawing.Size(163, 68);
			this.detectionLedParameter1.TabIndex = 68;
			// 
			// detectionLedParameter2
			// 
			this.detectionLedParameter2.AutoSize = true;
			this.detectionLedParameter2.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter2.LedLen = 31;
			this.detectionLedParameter2.Location = new System.Drawing.Point(115, 176);
			this.detectionLedParameter2.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter2.Name = "detectionLedParameter2";
			this.detectionLedParameter2.ParameterName = "lblSubject";
			this.detectionLedParameter2.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter2.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter2.TabIndex = 69;
			// 
			// detectionLedParameter3
			// 
			this.detectionLedParameter3.AutoSize = true;
			this.detectionLedParameter3.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter3.LedLen = 31;
			this.detectionLedParameter3.Location = new System.Drawing.Point(180, 176);
			this.detectionLedParameter3.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter3.Name = "detectionLedParameter3";
			this.detectionLedParameter3.ParameterName = "lblSubject";
			this.detectionLedParameter3.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter3.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter3.TabIndex = 70;
			// 
			// detectionLedParameter4
			// 
			this.detectionLedParameter4.AutoSize = true;
			this.detectionLedParameter4.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter4.LedLen = 31;
			this.detectionLedParameter4.Location = new System.Drawing.Point(236, 176);
			this.detectionLedParameter4.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter4.Name = "detectionLedParameter4";
			this.detectionLedParameter4.ParameterName = "lblSubject";
			this.detectionLedParameter4.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter4.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter4.TabIndex = 71;
			// 
			// detectionLedParameter5
			// 
			this.detectionLedParameter5.AutoSize = true;
			this.detectionLedParameter5.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter5.LedLen = 31;
			this.detectionLedParameter5.Location = new System.Drawing.Point(291, 176);
			this.detectionLedParameter5.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter5.Name = "detectionLedParameter5";
			this.detectionLedParameter5.ParameterName = "lblSubject";
			this.detectionLedParameter5.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter5.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter5.TabIndex = 72;
			// 
			// detectionLedParameter6
			// 
			this.detectionLedParameter6.AutoSize = true;
			this.detectionLedParameter6.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter6.LedLen = 31;
			this.detectionLedParameter6.Location = new System.Drawing.Point(291, 176);
			this.detectionLedParameter6.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter6.Name = "detectionLedParameter6";
			this.detectionLedParameter6.ParameterName = "lblSubject";
			this.detectionLedParameter6.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter6.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter6.TabIndex = 73;
			// 
			// detectionLedParameter7
			// 
			this.detectionLedParameter7.AutoSize = true;
			this.detectionLedParameter7.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter7.LedLen = 31;
			this.detectionLedParameter7.Location = new System.Drawing.Point(256, 176);
			this.detectionLedParameter7.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter7.Name = "detectionLedParameter7";
			this.detectionLedParameter7.ParameterName = "lblSubject";
			this.detectionLedParameter7.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter7.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter7.TabIndex = 74;
			// 
			// detectionLedParameter8
			// 
			this.detectionLedParameter8.AutoSize = true;
			this.detectionLedParameter8.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter8.LedLen = 31;
			this.detectionLedParameter8.Location = new System.Drawing.Point(271, 176);
			this.detectionLedParameter8.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter8.Name = "detectionLedParameter8";
			this.detectionLedParameter8.ParameterName = "lblSubject";
			this.detectionLedParameter8.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter8.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter8.TabIndex = 75;
			// 
			// detectionLedParameter9
			// 
			this.detectionLedParameter9.AutoSize = true;
			this.detectionLedParameter9.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter9.LedLen = 31;
			this.detectionLedParameter9.Location = new System.Drawing.Point(271, 176);
			this.detectionLedParameter9.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter9.Name = "detectionLedParameter9";
			this.detectionLedParameter9.ParameterName = "lblSubject";
			this.detectionLedParameter9.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter9.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter9.TabIndex = 76;
			// 
			// detectionLedParameter10
			// 
			this.detectionLedParameter10.AutoSize = true;
			this.detectionLedParameter10.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter10.LedLen = 31;
			this.detectionLedParameter10.Location = new System.Drawing.Point(281, 176);
			this.detectionLedParameter10.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter10.Name = "detectionLedParameter10";
			this.detectionLedParameter10.ParameterName = "lblSubject";
			this.detectionLedParameter10.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter10.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter10.TabIndex = 77;
			// 
			// detectionLedParameter11
			// 
			this.detectionLedParameter11.AutoSize = true;
			this.detectionLedParameter11.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter11.LedLen = 31;
			this.detectionLedParameter11.Location = new System.Drawing.Point(281, 176);
			this.detectionLedParameter11.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter11.Name = "detectionLedParameter11";
			this.detectionLedParameter11.ParameterName = "lblSubject";
			this.detectionLedParameter11.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter11.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter11.TabIndex = 78;
			// 
			// detectionLedParameter12
			// 
			this.detectionLedParameter12.AutoSize = true;
			this.detectionLedParameter12.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter12.LedLen = 31;
			this.detectionLedParameter12.Location = new System.Drawing.Point(281, 160);
			this.detectionLedParameter12.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter12.Name = "detectionLedParameter12";
			this.detectionLedParameter12.ParameterName = "lblSubject";
			this.detectionLedParameter12.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter12.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter12.TabIndex = 79;
			// 
			// detectionLedParameter13
			// 
			this.detectionLedParameter13.AutoSize = true;
			this.detectionLedParameter13.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter13.LedLen = 31;
			this.detectionLedParameter13.Location = new System.Drawing.Point(281, 176);
			this.detectionLedParameter13.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter13.Name = "detectionLedParameter13";
			this.detectionLedParameter13.ParameterName = "lblSubject";
			this.detectionLedParameter13.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter13.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter13.TabIndex = 80;
			// 
			// detectionLedParameter14
			// 
			this.detectionLedParameter14.AutoSize = true;
			this.detectionLedParameter14.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter14.LedLen = 31;
			this.detectionLedParameter14.Location = new System.Drawing.Point(271, 176);
			this.detectionLedParameter14.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter14.Name = "detectionLedParameter14";
			this.detectionLedParameter14.ParameterName = "lblSubject";
			this.detectionLedParameter14.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter14.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter14.TabIndex = 81;
			// 
			// detectionLedParameter15
			// 
			this.detectionLedParameter15.AutoSize = true;
			this.detectionLedParameter15.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter15.LedLen = 31;
			this.detectionLedParameter15.Location = new System.Drawing.Point(271, 171);
			this.detectionLedParameter15.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter15.Name = "detectionLedParameter15";
			this.detectionLedParameter15.ParameterName = "lblSubject";
			this.detectionLedParameter15.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter15.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter15.TabIndex = 82;
			// 
			// detectionLedParameter16
			// 
			this.detectionLedParameter16.AutoSize = true;
			this.detectionLedParameter16.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter16.LedLen = 31;
			this.detectionLedParameter16.Location = new System.Drawing.Point(291, 176);
			this.detectionLedParameter16.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter16.Name = "detectionLedParameter16";
			this.detectionLedParameter16.ParameterName = "lblSubject";
			this.detectionLedParameter16.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter16.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter16.TabIndex = 83;
			// 
			// detectionLedParameter17
			// 
			this.detectionLedParameter17.AutoSize = true;
			this.detectionLedParameter17.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter17.LedLen = 31;
			this.detectionLedParameter17.Location = new System.Drawing.Point(256, 176);
			this.detectionLedParameter17.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter17.Name = "detectionLedParameter17";
			this.detectionLedParameter17.ParameterName = "lblSubject";
			this.detectionLedParameter17.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter17.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter17.TabIndex = 84;
			// 
			// detectionLedParameter18
			// 
			this.detectionLedParameter18.AutoSize = true;
			this.detectionLedParameter18.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter18.LedLen = 31;
			this.detectionLedParameter18.Location = new System.Drawing.Point(281, 171);
			this.detectionLedParameter18.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter18.Name = "detectionLedParameter18";
			this.detectionLedParameter18.ParameterName = "lblSubject";
			this.detectionLedParameter18.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter18.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter18.TabIndex = 85;
			// 
			// detectionLedParameter19
			// 
			this.detectionLedParameter19.AutoSize = true;
			this.detectionLedParameter19.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter19.LedLen = 31;
			this.detectionLedParameter19.Location = new System.Drawing.Point(281, 176);
			this.detectionLedParameter19.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter19.Name = "detectionLedParameter19";
			this.detectionLedParameter19.ParameterName = "lblSubject";
			this.detectionLedParameter19.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter19.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter19.TabIndex = 86;
			// 
			// detectionLedParameter20
			// 
			this.detectionLedParameter20.AutoSize = true;
			this.detectionLedParameter20.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter20.LedLen = 31;
			this.detectionLedParameter20.Location = new System.Drawing.Point(281, 171);
			this.detectionLedParameter20.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter20.Name = "detectionLedParameter20";
			this.detectionLedParameter20.ParameterName = "lblSubject";
			this.detectionLedParameter20.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter20.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter20.TabIndex = 87;
			// 
			// detectionLedParameter21
			// 
			this.detectionLedParameter21.AutoSize = true;
			this.detectionLedParameter21.BackColor = System.Drawing.Color.White;
			this.detectionLedParameter21.LedLen = 31;
			this.detectionLedParameter21.Location = new System.Drawing.Point(281, 171);
			this.detectionLedParameter21.Margin = new System.Windows.Forms.Padding(5);
			this.detectionLedParameter21.Name = "detectionLedParameter21";
			this.detectionLedParameter21.ParameterName = "lblSubject";
			this.detectionLedParameter21.ParameterStatus = ATP.TestStatus.Unexecuted;
			this.detectionLedParameter21.Size = new System.Drawing.Size(217, 84);
			this.detectionLedParameter21.TabIndex = 87;
			// 
			// ParameterizedTestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.Controls.Add(this.detectionLedParameter21);
			this.Controls.Add(this.detectionLedParameter20);
			this.Controls.Add(this.detectionLedParameter19);
			this.Controls.Add(this.detectionLedParameter18);
			this.Controls.Add(this.detectionLedParameter17);
			this.Controls.Add(this.detectionLedParameter16);
			this.Controls.Add(this.detectionLedParameter15);
			this.Controls.Add(this.detectionLedParameter14);
			this.Controls.Add(this.detectionLedParameter13);
			this.Controls.Add(this.detectionLedParameter12);
			this.Controls.Add(this.detectionLedParameter11);
			this.Controls.Add(this.detectionLedParameter10);
			this.Controls.Add(this.detectionLedParameter9);
			this.Controls.Add(this.detectionLedParameter8);
			this.Controls.Add(this.detectionLedParameter7);
			this.Controls.Add(this.detectionLedParameter6);
			this.Controls.Add(this.detectionLedParameter5);
			this.Controls.Add(this.detectionLedParameter4);
			this.Controls.Add(this.detectionLedParameter3);
			this.Controls.Add(this.detectionLedParameter2);
			this.Controls.Add(this.detectionLedParameter1);
			this.Controls.Add(this.passFail12);
			this.Controls.Add(this.passFail10);
			this.Controls.Add(this.passFail11);
			this.Controls.Add(this.passFail8);
			this.Controls.Add(this.passFail9);
			this.Controls.Add(this.passFail7);
			this.Controls.Add(this.passAll_button);
			this.Controls.Add(this.ClearResults_button);
			this.Controls.Add(this.lblParameter12Units);
			this.Controls.Add(this.lblParameter12Name);
			this.Controls.Add(this.txtParameter12Name);
			this.Controls.Add(this.lblParameter11Units);
			this.Controls.Add(this.lblParameter11Name);
			this.Controls.Add(this.txtParameter11Name);
			this.Controls.Add(this.passFail6);
			this.Controls.Add(this.btnCommand6);
			this.Controls.Add(this.lblParameter10Units);
			this.Controls.Add(this.lblParameter10Name);
			this.Controls.Add(this.txtParameter10Name);
			this.Controls.Add(this.lblParameter9Units);
			this.Controls.Add(this.lblParameter8Units);
			this.Controls.Add(this.lblParameter9Name);
			this.Controls.Add(this.lblParameter8Name);
			this.Controls.Add(this.txtParameter8Name);
			this.Controls.Add(this.txtParameter9Name);
			this.Controls.Add(this.lblParameter7Units);
			this.Controls.Add(this.lblParameter6Units);
			this.Controls.Add(this.lblParameter7Name);
			this.Controls.Add(this.lblParameter6Name);
			this.Controls.Add(this.txtParameter6Name);
			this.Controls.Add(this.txtParameter7Name);
			this.Controls.Add(this.passFail4);
			this.Controls.Add(this.passFail5);
			this.Controls.Add(this.passFail2);
			this.Controls.Add(this.passFail3);
			this.Controls.Add(this.passFail1);
			this.Controls.Add(this.btnCommand5);
			this.Controls.Add(this.btnCommand4);
			this.Controls.Add(this.btnCommand3);
			this.Controls.Add(this.btnCommand2);
			this.Controls.Add(this.btnCommand1);
			this.Controls.Add(this.lblParameter5Units);
			this.Controls.Add(this.lblParameter5Name);
			this.Controls.Add(this.txtParameter5Name);
			this.Controls.Add(this.lblParameter4Units);
			this.Controls.Add(this.lblParameter3Units);
			this.Controls.Add(this.lblParameter4Name);
			this.Controls.Add(this.lblParameter3Name);
			this.Controls.Add(this.txtParameter3Name);
			this.Controls.Add(this.txtParameter4Name);
			this.Controls.Add(this.lblParameter2Units);
			this.Controls.Add(this.lblParameter1Units);
			this.Controls.Add(this.lblParameter2Name);
			this.Controls.Add(this.lblParameter1Name);
			this.Controls.Add(this.txtParameter1Name);
			this.Controls.Add(this.txtParameter2Name);
			this.Name = "ParameterizedTestForm";
			this.Controls.SetChildIndex(this.panelTestText, 0);
			this.Controls.SetChildIndex(this.lblTestNote, 0);
			this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
			this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
			this.Controls.SetChildIndex(this.btnStartTest, 0);
			this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
			this.Controls.SetChildIndex(this.txtParameter2Name, 0);
			this.Controls.SetChildIndex(this.txtParameter1Name, 0);
			this.Controls.SetChildIndex(this.lblParameter1Name, 0);
			this.Controls.SetChildIndex(this.lblParameter2Name, 0);
			this.Controls.SetChildIndex(this.lblParameter1Units, 0);
			this.Controls.SetChildIndex(this.lblParameter2Units, 0);
			this.Controls.SetChildIndex(this.txtParameter4Name, 0);
			this.Controls.SetChildIndex(this.txtParameter3Name, 0);
			this.Controls.SetChildIndex(this.lblParameter3Name, 0);
			this.Controls.SetChildIndex(this.lblParameter4Name, 0);
			this.Controls.SetChildIndex(this.lblParameter3Units, 0);
			this.Controls.SetChildIndex(this.lblParameter4Units, 0);
			this.Controls.SetChildIndex(this.txtParameter5Name, 0);
			this.Controls.SetChildIndex(this.lblParameter5Name, 0);
			this.Controls.SetChildIndex(this.lblParameter5Units, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter1, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter2, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter3, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter4, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter5, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter6, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter7, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter8, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter9, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter10, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter11, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter12, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter13, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter14, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter15, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter16, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter17, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter18, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter19, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter20, 0);
			this.Controls.SetChildIndex(this.detectionLedParameter21, 0);
			this.Controls.SetChildIndex(this.btnCommand1, 0);
			this.Controls.SetChildIndex(this.btnCommand2, 0);
			this.Controls.SetChildIndex(this.btnCommand3, 0);
			this.Controls.SetChildIndex(this.btnCommand4, 0);
			this.Controls.SetChildIndex(this.btnCommand5, 0);
			this.Controls.SetChildIndex(this.passFail1, 0);
			this.Controls.SetChildIndex(this.passFail3, 0);
			this.Controls.SetChildIndex(this.passFail2, 0);
			this.Controls.SetChildIndex(this.passFail5, 0);
			this.Controls.SetChildIndex(this.passFail4, 0);
			this.Controls.SetChildIndex(this.txtParameter7Name, 0);
			this.Controls.SetChildIndex(this.txtParameter6Name, 0);
			this.Controls.SetChildIndex(this.lblParameter6Name, 0);
			this.Controls.SetChildIndex(this.lblParameter7Name, 0);
			this.Controls.SetChildIndex(this.lblParameter6Units, 0);
			this.Controls.SetChildIndex(this.lblParameter7Units, 0);
			this.Controls.SetChildIndex(this.txtParameter9Name, 0);
			this.Controls.SetChildIndex(this.txtParameter8Name, 0);
			this.Controls.SetChildIndex(this.lblParameter8Name, 0);
			this.Controls.SetChildIndex(this.lblParameter9Name, 0);
			this.Controls.SetChildIndex(this.lblParameter8Units, 0);
			this.Controls.SetChildIndex(this.lblParameter9Units, 0);
			this.Controls.SetChildIndex(this.txtParameter10Name, 0);
			this.Controls.SetChildIndex(this.lblParameter10Name, 0);
			this.Controls.SetChildIndex(this.lblParameter10Units, 0);
			this.Controls.SetChildIndex(this.btnCommand6, 0);
			this.Controls.SetChildIndex(this.passFail6, 0);
			this.Controls.SetChildIndex(this.txtParameter11Name, 0);
			this.Controls.SetChildIndex(this.lblParameter11Name, 0);
			this.Controls.SetChildIndex(this.lblParameter11Units, 0);
			this.Controls.SetChildIndex(this.txtParameter12Name, 0);
			this.Controls.SetChildIndex(this.lblParameter12Name, 0);
			this.Controls.SetChildIndex(this.lblParameter12Units, 0);
			this.Controls.SetChildIndex(this.ClearResults_button, 0);
			this.Controls.SetChildIndex(this.passAll_button, 0);
			this.Controls.SetChildIndex(this.passFail7, 0);
			this.Controls.SetChildIndex(this.passFail9, 0);
			this.Controls.SetChildIndex(this.passFail8, 0);
			this.Controls.SetChildIndex(this.passFail11, 0);
			this.Controls.SetChildIndex(this.passFail10, 0);
			this.Controls.SetChildIndex(this.passFail12, 0);
			this.groupBoxTestResult.ResumeLayout(false);
			this.groupBoxTestResult.PerformLayout();
			this.panelTestText.ResumeLayout(false);
			this.panelTestText.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
