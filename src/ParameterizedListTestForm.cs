/*
 * Builds a scrollable list of test parameters as name/value label pairs, with optional title rows
 * placed before chosen parameters, and shows each parameter's result text and colour.
 * InitializeTest creates the labels once and only resets them on later calls; when the combined
 * list of titles and parameters is longer than the split index, it is laid out in two columns.
 * StartTest checks the connection, resets the labels on the UI thread and then runs
 * Thread_Function on a background thread, which derived forms override. The worker reports
 * progress through UpdateTesting and UpdateValues, which marshal to the UI thread. m_bThreadRun is
 * shared by the start/stop button, the worker and FinalizeThread, and it decides whether updates
 * are shown and how the run is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace ATP
{
	public class ParameterizedListTestForm : GeneralTestForm
	{
		/// <summary>
		/// Parameter labels
		/// </summary>
		protected List<Label> m_arLabels = new List<Label>();
		/// <summary>
		/// Parameter name labels
		/// </summary>
		protected List<Label> m_arLabelsNames = new List<Label>();
		/// <summary>
		/// Parameter title labels
		/// </summary>
		protected List<Label> m_arLabelsTitles = new List<Label>();
		/// <summary>
		/// Initialize flag
		/// </summary>
		protected bool m_bControlsInitialized = false;
		/// <summary>
		/// Split parameters at index
		/// </summary>
		public int m_nSplitListAtIndex = 15;
		/// <summary>
		/// Space Between Columns
		/// </summary>
		protected int m_nSpace_Between_Columns = 170;
		/// <summary>
		/// Start button text
		/// </summary>
		protected string m_strStartButtonText = "Start Test";
		/// <summary>
		/// flag to allow to perform the test without a com port
		/// </summary>
		protected bool m_bAllow_Test_Start_Without_Com = false;
		/// <summary>
		/// All labels struct
		/// </summary>
		private struct Labels_Pos
		{
			/// <summary>
			/// Index into m_arLabelsNames and m_arLabels when ParameterLabel is true, otherwise
			/// into m_arLabelsTitles.
			/// </summary>
			public int LabelIndex;
			public bool ParameterLabel;
			public Labels_Pos(int index, bool parameterLabel)
			{
				this.LabelIndex = index;
				this.ParameterLabel = parameterLabel;
			}
		}
		/// <summary>
		/// All labels list, ordered
		/// </summary>
		private List<Labels_Pos> m_arAllLabels = new List<Labels_Pos>();

		#region C'tor
		public ParameterizedListTestForm() : base(true)
		{
			InitializeComponent();
		}
		#endregion

		#region Virtual Functions

		/// <summary>
		/// Positions are in panel1 coordinates, and each row, title or parameter, moves down 23
		/// pixels.
		/// </summary>
		public override void InitializeTest()
		{
			int topPos = 10;
			int leftPos = 3;
			int valueLeft = 112;
			int relativeLeft = 0;
			int i;

			base.InitializeTest();

			m_bAutomaticTest = true;

			this.btnStartTest.Text = m_strStartButtonText;

			// Reset path: it indexes m_arLabels with the parameter index, so the parameter count
			// must match the count used when the labels were built.
			if (m_bControlsInitialized)
			{
				for (i = 0; i < m_arParameters.Count; ++i)
				{
					m_arParameters[i].paramStatus = TestStatus.Unexecuted;
					m_arParameters[i].paramValue = decimal.Zero;
					this.m_arLabels[i].Text = NOT_TESTED;
					this.m_arLabels[i].ForeColor = System.Drawing.Color.Black;
				}
			}
			else
			{
				m_bControlsInitialized = true;

				this.SetTestText(m_strTestText);

                // In right-to-left mode the list header gets a different text.
                if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
					lblParametersList.Text = "רשימת פרמטרים:";

				// Keeps a 15 pixel gap under the test text panel. For example, a text bottom of
				// 170 against a header top of 176 moves the header to 185 and panel1 to 185 + (195
				// - 176) = 204, then shrinks the panel to end 10 pixels above the start button.
				if (panelTestText.Bottom + 15 >= lblParametersList.Top)
				{
					// Adjust controls movement
					panel1.Top = panelTestText.Bottom + 15 + (panel1.Top - lblParametersList.Top);
					lblParametersList.Top = panelTestText.Bottom + 15;
					panel1.Height = this.btnStartTest.Top - panel1.Top - 10;
				}

				// j walks m_arTitleParameters only forward and stops at the first title not meant
				// for this parameter, so titles must be sorted by BeforeParameter; a title that is
				// never matched gets no label.
				int j = 0;
				Labels_Pos pos;
				// Create parameters labels
				for (i = 0; i < m_arParameters.Count; ++i)
				{
					// Create Title label
					// Display annotation labels before parameters
					while (m_arTitleParameters.Count > j)
					{
						if (m_arTitleParameters[j].BeforeParameter == i)
						{
							m_arLabelsTitles.Add(new Label());
							panel1.Controls.Add(m_arLabelsTitles[j]);
							m_arLabelsTitles[j].Margin = new System.Windows.Forms.Padding(3);
							m_arLabelsTitles[j].AutoSize = true;
							m_arLabelsTitles[j].Top = topPos;
							m_arLabelsTitles[j].Left = leftPos;
							m_arLabelsTitles[j].UseMnemonic = false;
							m_arLabelsTitles[j].ForeColor = m_arTitleParameters[j].LabelColor;
							m_arLabelsTitles[j].Font = m_arTitleParameters[j].LabelFont;
							m_arLabelsTitles[j].Text = m_arTitleParameters[j].Title;
							if (m_arTitleParameters[j].LabelRTL)
								m_arLabelsTitles[j].RightToLeft = System.Windows.Forms.RightToLeft.Yes;
							m_arLabelsTitles[j].Click += new System.EventHandler(this.parameterLabel_Click);
							topPos += 23;
							// Count - 1 equals j here, so the row points at the title just added.
							pos = new Labels_Pos(this.m_arLabelsTitles.Count - 1, false);
							m_arAllLabels.Add(pos);
							j++;
						}
						else
							break;
					}

					// Labels are added to the panel before their text is set; the auto-sized Right
					// read below reflects the final text.
					m_arLabelsNames.Add(new Label());
					m_arLabels.Add(new Label());
					panel1.Controls.Add(m_arLabelsNames[i]);
					panel1.Controls.Add(m_arLabels[i]);
					m_arLabelsNames[i].Margin = new System.Windows.Forms.Padding(3);
					m_arLabelsNames[i].AutoSize = true;
					m_arLabelsNames[i].UseMnemonic = false;
					m_arLabelsNames[i].Top = topPos;
					m_arLabelsNames[i].Left = leftPos;
					m_arLabels[i].Margin = new System.Windows.Forms.Padding(3);
					m_arLabels[i].AutoSize = true;
					m_arLabels[i].Top = topPos;
					m_arLabels[i].Left = valueLeft;
					m_arLabelsNames[i].Click += new System.EventHandler(this.parameterLabel_Click);
					m_arLabels[i].Click += new System.EventHandler(this.parameterLabel_Click);
					topPos += 23;
					m_arParameters[i].paramStatus = TestStatus.Unexecuted;
					m_arLabels[i].Text = NOT_TESTED;
					m_arLabels[i].ForeColor = System.Drawing.Color.Black;
					m_arLabels[i].Visible = true;
					// Right-to-left names put the colon before the name instead of after it.
					if (m_arParameters[i].ParamRightToLeft)
					{
						m_arLabelsNames[i].RightToLeft = System.Windows.Forms.RightToLeft.Yes;
						m_arLabelsNames[i].Text = ": " + m_arParameters[i].paramName;
					}
					else
					{
						m_arLabelsNames[i].Text = m_arParameters[i].paramName + " :";
					}

					// The expected-result tooltip is attached only to value parameters whose print
					// text is not blank.
					if (!m_arParameters[i].UseAsPassFailParameter)
					{
						if (m_arParameters[i].paramExpectedResultPrint != null)
						{
							if (m_arParameters[i].paramExpectedResultPrint.Trim() != "")
								toolTipExpectedResults.SetToolTip(m_arLabelsNames[i], EXPECTED_RESULT + m_arParameters[i].paramExpectedResultPrint);
						}
					}

					// Tracks the right edge of the widest name label so that all values can start
					// 15 pixels past it in one aligned column.
					if (m_arLabelsNames[i].Right > relativeLeft)
						relativeLeft = m_arLabelsNames[i].Right;
					m_arLabelsNames[i].Visible = true;
					pos = new Labels_Pos(this.m_arLabelsNames.Count - 1, true);
					m_arAllLabels.Add(pos);
				}

				// Example: 10 parameters and 2 titles give 12 rows, so a split of 15 keeps one 500
				// pixel wide column whose maximum height is the last row position plus 10.
				if (m_nSplitListAtIndex >= m_arAllLabels.Count || m_nSplitListAtIndex <= 0)
				{
					for (i = 0; i < m_arParameters.Count; ++i)
					{
						m_arLabels[i].Left = relativeLeft + 15;
					}

					panel1.Width = 500;
					panel1.MaximumSize = new System.Drawing.Size(panel1.Width, topPos + 10);
				}
				else
				{
					// Two-column layout: rows before the split keep their first-pass Top, and only
					// their value labels are realigned.
					relativeLeft = 0;
					int leftKey2 = 0;
					int relativeLeft2 = 0;
					// Set list labels left adjustments in one column
					for (i = 0; i < m_nSplitListAtIndex; i++)
					{
						if (m_arAllLabels[i].ParameterLabel == false)
							continue;
						j = m_arAllLabels[i].LabelIndex;
						if (m_arLabelsNames[j].Right > relativeLeft)
							relativeLeft = m_arLabelsNames[j].Right;
					}
					// Values sit 15 pixels past the widest first-column name, and leftKey2 records
					// the right-most value edge. For example, names ending at 100 put values at
					// 115; if the widest value ends at 200, the second column starts at 200 + 170
					// = 370.
					for (i = 0; i < m_nSplitListAtIndex; i++)
					{
						if (m_arAllLabels[i].ParameterLabel == false)
							continue;
						j = m_arAllLabels[i].LabelIndex;
						m_arLabels[j].Left = relativeLeft + 15;
						if (m_arLabels[j].Right > leftKey2)
							leftKey2 = m_arLabels[j].Right;
					}

					// Set list labels left adjustments in second column
					topPos = 10;
					// Second-column rows restart at the top. Value labels get only their Top here,
					// because their Left depends on the widest second-column name, which is known
					// only after this loop.
					for (i = m_nSplitListAtIndex; i < m_arAllLabels.Count; i++)
					{
						j = m_arAllLabels[i].LabelIndex;
						if (m_arAllLabels[i].ParameterLabel == true)
						{
							m_arLabelsNames[j].Top = topPos;
							m_arLabelsNames[j].Left = leftKey2 + this.m_nSpace_Between_Columns;
							m_arLabels[j].Top = topPos;
							if (m_arLabelsNames[j].Right > relativeLeft2)
								relativeLeft2 = m_arLabelsNames[j].Right;
						}
						else
						{
							m_arLabelsTitles[j].Top = topPos;
							m_arLabelsTitles[j].Left = leftKey2 + this.m_nSpace_Between_Columns;
						}
						topPos += 23;
					}

					relativeLeft = 0;
					// Set list labels left adjustments in second column
					for (i = m_nSplitListAtIndex; i < m_arAllLabels.Count; i++)
					{
						j = m_arAllLabels[i].LabelIndex;
						if (m_arAllLabels[i].ParameterLabel == false)
							continue;
						// Second-column values start 15 pixels past the widest second-column name.
						m_arLabels[j].Left = relativeLeft2 + 15;
						if (m_arLabels[j].Right > relativeLeft)
							relativeLeft = m_arLabels[j].Right;
					}

					panel1.Width = 740;
					// The height limit follows the first column's row count; a split of 15 gives
					// 10 + 345 + 10 = 365.
					panel1.MaximumSize = new System.Drawing.Size(panel1.Width, 10 + 23 * m_nSplitListAtIndex + 10);
				}

				// The details box sits 10 pixels right of the list panel, is top-aligned with it
				// and stretches to 5 pixels short of the form's right edge.
				txtGlobalDetails.Left = panel1.Right + 10;
				lblGlobalDetails.Left = txtGlobalDetails.Left;
				txtGlobalDetails.Top = panel1.Top;
				lblGlobalDetails.Top = lblParametersList.Top;
				txtGlobalDetails.Width = this.Width - txtGlobalDetails.Left - 5;
			}
		}

		/// <summary>
		/// Passes printing to the base form without change.
		/// </summary>
		public override bool PrintTest(ref PrintInfoStruct printInfo)
		{
			try
			{
				return base.PrintTest(ref printInfo);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// After the base loads the parameters, the value labels are rebuilt from the stored
		/// statuses; the labels must already exist, so InitializeTest has to run first.
		/// </summary>
		public override void LoadFromXml(XmlNode node)
		{
			try
			{
				base.LoadFromXml(node);

				for (int i = 0; i < m_arParameters.Count; i++)
				{
					m_arLabels[i].ForeColor = System.Drawing.Color.Black;

					ParameterStruct param = m_arParameters[i];
					// Check status first

					if (param.paramStatus.GetType() == typeof(TestStatus))
					{
						// Statuses other than Unexecuted, Pass and Fail keep the existing text but
						// are reset to black.
						if (param.paramStatus == TestStatus.Unexecuted)
							m_arLabels[i].Text = NOT_TESTED;
						else if (param.paramStatus == TestStatus.Pass)
						{
							if (param.UseAsPassFailParameter)
								m_arLabels[i].Text = String.Format("{0}", PASS);
							else
							{
								// Unlike UpdateValues, the value and units are joined without a
								// space and hex display is not applied.
								if (!param.ParamIsStringParam)
									m_arLabels[i].Text = String.Format("{0}{1}  -  {2}", param.paramValue, param.paramUnits, PASS);
								else
								{
									if (param.paramValueString.Trim() == "")
										m_arLabels[i].Text = String.Format("{0}", PASS);
									else
										m_arLabels[i].Text = String.Format("{0}  -  {1}", param.paramValueString, PASS);
								}
							}
						}
						else if (param.paramStatus == TestStatus.Fail)
						{
							if (param.UseAsPassFailParameter)
								m_arLabels[i].Text = String.Format("{0}", FAIL);
							else
							{
								if (!param.ParamIsStringParam)
									m_arLabels[i].Text = String.Format("{0}{1}  -  {2}", param.paramValue, param.paramUnits, FAIL);
								else
								{
									if (param.paramValueString.Trim() == "")
										m_arLabels[i].Text = String.Format("{0}", FAIL);
									else
										m_arLabels[i].Text = String.Format("{0}  -  {1}", param.paramValueString, FAIL);
								}
							}
							// Failed parameters are shown in red, whatever text format was chosen.
							m_arLabels[i].ForeColor = System.Drawing.Color.Red;
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Passes saving to the base form without change.
		/// </summary>
		public override XmlElement SaveToXml(XmlDocument doc)
		{
			try
			{
				return base.SaveToXml(doc);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Re-enables the start button and refreshes the text of parameters not yet run, leaving
		/// finished results as they are.
		/// </summary>
		public override void TestLoad()
		{
			base.TestLoad();

			btnStartTest.Enabled = true;
			for (int i = 0; i < m_arParameters.Count; i++)
			{
				if (m_arParameters[i].paramStatus == TestStatus.Unexecuted)
				{
					m_arLabels[i].Text = NOT_TESTED;
				}
			}
		}

		public override void TestUnLoad()
		{
			base.TestUnLoad();
		}

		public override void StartTest()
		{
			try
			{
				// The connection check comes before any state changes, so a refused start leaves
				// the previous results on screen.
				if (this.Is_Com_Close() && m_bAllow_Test_Start_Without_Com == false)
				{
					throw new Exception("Can't perform the test. " + Get_Connection_State() + "!");
				}

				// Call pre-test handling
				base.StartTest();

				// Initialize Flags, labels, etc.
				InitControls();
				// Start thread
				m_Thread = new Thread(ParameterizeListTestForm_ThreadFunc);
				// Setting m_bThreadRun before Start is required: the worker returns at once if the
				// flag is clear.
				m_Thread.IsBackground = true;
				m_bThreadRun = true;
				m_Thread.Start();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region Protected Functions

		/// <summary>
		/// Invoke is synchronous, so when this is called off the UI thread, the reset is done
		/// before the caller goes on.
		/// </summary>
		void InitControls()
		{
			try
			{
				if (InvokeRequired)
					Invoke(new InvokeDelegateVoid(InitControls));
				else
				{
					// Clear parameters and labels
					this.SetUnExecuted();
					for (int i = 0; i < m_arParameters.Count; ++i)
					{
						m_arParameters[i].paramStatus = TestStatus.Unexecuted;
						m_arLabels[i].Text = NOT_TESTED;
						m_arLabels[i].ForeColor = System.Drawing.Color.Black;
						m_arParameters[i].paramValue = decimal.Zero;
						// Clearing the string value matters because the string display branches
						// test it for blank text.
						m_arParameters[i].paramValueString = "";
					}
					// Change test button to [STOP]
					btnStartTest.Text = "Stop";
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Event Handler of btnStartTest [start/stop]
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void btnStartTest_Click(object sender, EventArgs e)
		{
			try
			{
				// The same button toggles between start and stop; the stop path only clears the
				// flag and disables the button, and ThreadEnd enables it again.
				if (!this.m_bThreadRun)
				{
					this.StartTest();
				}
				else
				{
					this.m_bThreadRun = false;
					btnStartTest.Enabled = false; // disable start-stop button
					return;
				}
			}
			catch (Exception ex)
			{
				// Errors from StartTest, such as a closed connection, are shown here instead of
				// propagating.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Activate the tool tip when the mouse enters the panel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panel1_MouseEnter(object sender, EventArgs e)
		{
			this.Activate_Tool_Tip();
		}

		private void panel1_Click(object sender, EventArgs e)
		{
			this.panel1.Focus();
		}

		void parameterLabel_Click(object sender, EventArgs e)
		{
			this.panel1.Focus();
		}


		/// <summary>
		/// Update Test [ie. Testing]
		/// </summary>
		/// <param name="index"></param>
		protected void UpdateTesting(int index)
		{
			try
			{
				if (m_bThreadRun == false)
					return;
				if (InvokeRequired)
					Invoke(new InvokeDelegateInt(UpdateTesting), new object[] { index });
				else
				{
					m_arLabels[index].Text = TESTING;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Renders the status already stored in the parameter without recomputing it; statuses
		/// other than Unexecuted, Pass and Fail only reset the colour to black.
		/// </summary>
		protected void UpdateValues(int index)
		{
			try
			{
				if (m_bThreadRun == false)
					return;
				if (InvokeRequired)
					Invoke(new InvokeDelegateInt(UpdateValues), new object[] { index });
				else
				{
					m_arLabels[index].ForeColor = System.Drawing.Color.Black;
					ParameterStruct param = m_arParameters[index];

					// Check status first
					if (param.paramStatus == TestStatus.Unexecuted)
					{
						m_arLabels[index].Text = NOT_TESTED;
					}
					else if (param.paramStatus == TestStatus.Pass)
					{
						if (param.UseAsPassFailParameter)
							m_arLabels[index].Text = String.Format("{0}", PASS);
						else
						{
							if (!param.ParamIsStringParam)
							{
								if (!param.ShowParamValueAsHex)
									m_arLabels[index].Text = String.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, PASS);
								else
									m_arLabels[index].Text = String.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, PASS);
							}
							else
							{
								if (param.paramValueString.Trim() == "")
									m_arLabels[index].Text = String.Format("{0}", PASS);
								else
									m_arLabels[index].Text = String.Format("{0}  -  {1}", param.paramValueString, PASS);
							}
						}
					}
					else if (param.paramStatus == TestStatus.Fail)
					{
						if (param.UseAsPassFailParameter)
							m_arLabels[index].Text = String.Format("{0}", FAIL);
						else
						{
							if (!param.ParamIsStringParam)
							{
								if (!param.ShowParamValueAsHex)
									m_arLabels[index].Text = String.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, FAIL);
								else
									m_arLabels[index].Text = String.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, FAIL);
							}
							else
							{
								if (param.paramValueString.Trim() == "")
									m_arLabels[index].Text = String.Format("{0}", FAIL);
								else
									m_arLabels[index].Text = String.Format("{0}  -  {1}", param.paramValueString, FAIL);
							}
						}
						m_arLabels[index].ForeColor = System.Drawing.Color.Red;
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected void UpdateValues(int index, decimal value)
		{
			try
			{
				if (m_bThreadRun == false)
					return;
				if (InvokeRequired)
					Invoke(new InvokeDelegateIntDeimal(UpdateValues), new object[] { index, value });
				else
				{
					ParameterStruct param = m_arParameters[index];
					// decimal.Round uses banker's rounding by default, so 1.2345 becomes 1.234 and
					// 1.2355 becomes 1.236.
					param.paramValue = decimal.Round(value, 3);
					param.paramStatus = CheckParameterValue(param);

					m_arLabels[index].ForeColor = System.Drawing.Color.Black;

					// Check status first
					if (param.paramStatus == TestStatus.Unexecuted)
					{
						m_arLabels[index].Text = NOT_TESTED;
					}
					else if (param.paramStatus == TestStatus.Pass)
					{
						if (!param.ShowParamValueAsHex)
							m_arLabels[index].Text = String.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, PASS);
						else
							m_arLabels[index].Text = String.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, PASS);
					}
					else if (param.paramStatus == TestStatus.Fail)
					{
						if (!param.ShowParamValueAsHex)
							m_arLabels[index].Text = String.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, FAIL);
						else
							m_arLabels[index].Text = String.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, FAIL);

						m_arLabels[index].ForeColor = System.Drawing.Color.Red;
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Any parameter not in Pass, including an unexecuted one, fails the whole test; an empty
		/// list passes.
		/// </summary>
		protected void UpdateTestStatus()
		{
			try
			{
				int i;

				// check all parameters
				bool allPass = true;
				for (i = 0; i < m_arParameters.Count; ++i)
				{
					if (m_arParameters[i].paramStatus != TestStatus.Pass)
						allPass = false;
				}

				// update result
				if (allPass)
					SetPass(true);
				else
					SetFail(true);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The finally block makes FinalizeThread run even when the flag was cleared before the
		/// worker started or Thread_Function threw.
		/// </summary>
		protected virtual void ParameterizeListTestForm_ThreadFunc()
		{
			try
			{
				// Thread function. Call heavy functions here.
				try
				{
					if (!m_bThreadRun)
						return;
					Thread_Function();
				}
				catch (Exception Err)
				{
					TreatThreadError(Err);
				}

			}
			finally
			{
				FinalizeThread();
			}
		}

		/// <summary>
		///    Thread_Function - Thread Function.
		/// </summary>
		protected virtual void Thread_Function()
		{
			try
			{
				throw new Exception("The method 'Thread_Function' is not implemented.");
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Error handling in the test thread
		/// </summary>
		/// <param name="err"></param>
		protected void TreatThreadError(Exception err)
		{
			// Only acts while the flag is still set; once the flag has been cleared, errors are
			// dropped silently.
			if (m_bThreadRun)
			{
				// Labels of parameters still unexecuted go back to the not-tested text, replacing
				// a testing text left by UpdateTesting.
				Set_Unexecued_Parameters();
				SetFail(true);

				bool rtl_Exception;

				// The exact type is compared, so a class derived from RTL_Exception is shown as a
				// left-to-right message.
				if (err.GetType() == typeof(RTL_Exception))
				{
					if (((RTL_Exception)err).rtl_Exception)
						rtl_Exception = true;
					else
						rtl_Exception = false;
				}
				else
					rtl_Exception = false;

				ShowErrorMessageBox(err.Message, rtl_Exception);
			}
		}

		void Set_Unexecued_Parameters()
		{
			if (InvokeRequired)
				Invoke(new InvokeDelegateVoid(Set_Unexecued_Parameters));
			else
			{
				for (int i = 0; i < m_arParameters.Count; ++i)
				{
					if (m_arParameters[i].paramStatus == TestStatus.Unexecuted)
					{
						m_arLabels[i].Text = NOT_TESTED;
					}
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread. If the flag is still set, it is only cleared; if it was
		/// already cleared, the overall result is computed from the parameter statuses.
		/// </summary>
		protected void FinalizeThread()
		{
			if (m_bThreadRun)
			{
				// Exception or user break
				m_bThreadRun = false;
			}
			else
			{
				// Normal end
				UpdateTestStatus();
			}
			// BeginInvoke queues ThreadEnd on the UI thread without making the worker wait for it.
			BeginInvoke(new InvokeDelegateVoid(ThreadEnd));
		}

		/// <summary>
		/// Runs on the UI thread after every run, however it ended, and restores the start button.
		/// </summary>
		protected virtual void ThreadEnd()
		{
			// Perform automatic test end functions
			EndTest();
			// Change Start Test button
			this.btnStartTest.Text = m_strStartButtonText;
			this.btnStartTest.Enabled = true;
			this.btnStartTest.Focus();
		}
        #endregion

        #region Designer


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
	        // Disposes the designer components only on an explicit dispose, not when called from a
	        // finalizer.
	        if(disposing && (components != null))
	        {
		        components.Dispose();
	        }
	        base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblParametersList = new System.Windows.Forms.Label();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(20, 195);
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.panel1.Size = new System.Drawing.Size(500, 369);
            this.panel1.TabIndex = 20;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
            // 
            // lblParametersList
            // 
            this.lblParametersList.AutoSize = true;
            this.lblParametersList.Location = new System.Drawing.Point(17, 176);
            this.lblParametersList.Name = "lblParametersList";
            this.lblParametersList.Size = new System.Drawing.Size(100, 16);
            this.lblParametersList.TabIndex = 21;
            this.lblParametersList.Text = "Parameters list:";
            // 
            // ParameterizeListTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblParametersList);
            this.Name = "ParameterizeListTestForm";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Scrollable container for every title, name and value label created in InitializeTest.
        /// </summary>
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Label lblParametersList;

        #endregion
    }
}
