/*
 * Shows a scrolling list of measured parameters with their pass/fail results, plus manual
 * pass/fail controls, for one test step. InitializeTest builds the title, name and value labels
 * once and lays them out in one or two columns; later calls only reset them. LoadFromXml, TestLoad
 * and the UpdateValues overloads repaint the value labels from m_arParameters, which shares its
 * indexes with m_arLabels and m_arLabelsNames. StartTest checks the connection, resets every
 * control and runs Thread_Function on a background thread; that thread's label updates go back to
 * the UI thread through Invoke while m_bThreadRun is set. When the thread ends, FinalizeThread
 * decides whether to recompute the overall status and posts ThreadEnd to close the test. In manual
 * runs, btnStartTest_Click validates and parses the typed values, and
 * passFail_ParameterStatusChanged combines parameter, pass-fail and detection LED results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Threading;
using System.Media;

namespace ATP
{
	/// <summary>
	/// Thread_Function is virtual and its default throws, so a runnable test overrides it.
	/// UpdateTesting and the UpdateValues overloads are the protected hooks it can use to repaint a
	/// parameter row from the worker thread.
	/// </summary>
	public class PassFailListTestForm_EX1 : ParameterizedTestForm
	{
        /// <summary>
        /// Scrolling, bordered container for every title, name and value label created in
        /// InitializeTest; its width and maximum height are set there from the chosen layout.
        /// </summary>
        protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Label lblParametersList;

        /// <summary>
        /// Value labels showing NOT_TESTED, TESTING or the result text; index i matches
        /// m_arParameters[i] because both are filled in the same loop.
        /// </summary>
        protected List<Label> m_arLabels = new List<Label>();
        /// <summary>
        /// Name labels, one per parameter, in the same index order as m_arLabels.
        /// </summary>
        protected List<Label> m_arLabelsNames = new List<Label>();
        /// <summary>
        /// Title labels in the order their m_arTitleParameters entries were placed, so title label
        /// n belongs to title entry n.
        /// </summary>
        protected List<Label> m_arLabelsTitles = new List<Label>();

        // Struct for all labels
        private struct labels_pos
        {
            /// <summary>
            /// LabelIndex points into m_arLabelsNames (and m_arLabels) when ParameterLabel is true,
            /// otherwise into m_arLabelsTitles.
            /// </summary>
            public int LabelIndex; public bool ParameterLabel;

            public labels_pos(int index, bool parameterLabel)
            {
                LabelIndex = index;
                ParameterLabel = parameterLabel;
            }
        };

        /// <summary>
        /// Every title and parameter row in display order, top to bottom. The column split counts
        /// positions in this list, so titles take up row slots just like parameters.
        /// </summary>
        private List<labels_pos> m_arAllLabels = new List<labels_pos>();

        /// <summary>
        /// Set by the first InitializeTest so labels are created only once; later calls take the
        /// reset path instead.
        /// </summary>
        private bool m_bControlsInitialized = false;
        /// <summary>
        /// Position in m_arAllLabels at which the second column starts; zero, a negative value, or
        /// a value not less than the row count keeps a single column. Example: 3 titles and 20
        /// parameters make 23 rows, so with 15 the first 15 rows stay left and the other 8 move
        /// right.
        /// </summary>
        public int m_nSplitListAtIndex = 15;
        /// <summary>
        /// Horizontal gap in pixels between the right edge of column one's value labels and the
        /// left edge of column two's names.
        /// </summary>
        protected int m_nSpace_Between_Columns = 170;

        /// <summary>
        /// When true, StartTest runs even if Is_Com_Close reports the connection closed.
        /// </summary>
        protected bool m_bAllow_Test_Start_Without_Com = false;
        
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Both constructors build only panel1 and lblParametersList; the labels inside the panel
		/// are not created until InitializeTest.
		/// </summary>
		public PassFailListTestForm_EX1(bool AutomaticTest, bool showBtnStart, bool bDetectionLedUsed) : base(AutomaticTest, showBtnStart, bDetectionLedUsed)
		{
			InitializeComponent();
		}

		public PassFailListTestForm_EX1()
		{
			InitializeComponent();
		}

		public override void AddPassFailParameter(string name, bool parameterRightToLeft)
		{
			try
			{
				// Capacity is the fixed length of m_arPassFailParameterControls. With 4 controls,
				// the fifth call throws here before any state changes.
				if (m_arPassFailParameters.Count == m_arPassFailParameterControls.Length)
				{
					throw new Exception("Can't add more then " + m_arPassFailParameterControls.Length.ToString() + " PassFailParameter");
				}
				// The new entry's position equals the current count, so list entry n and control n
				// stay paired. The same index goes into the control's Tag so status events can
				// find their entry.
				int nIndex = m_arPassFailParameters.Count;
				PassFailParameterStruct passFailParam = new PassFailParameterStruct();
				passFailParam.paramName = name;
				passFailParam.paramStatus = TestStatus.Unexecuted;
                passFailParam.ParamRightToLeft = parameterRightToLeft;
				m_arPassFailParameterControls[nIndex].Visible = true;
				m_arPassFailParameterControls[nIndex].ParameterName = name + " :";
				m_arPassFailParameterControls[nIndex].Tag = nIndex;
				// Each added control gets this handler; it copies the control's status into
				// m_arPassFailParameters through the Tag index.
				m_arPassFailParameterControls[nIndex].ParameterStatusChanged += new PassFailParameter.statusChanged(PassFailListTestForm_ParameterStatusChanged);
				m_arPassFailParameters.Add(passFailParam);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        public override void InitializeTest()
        {
            // Adding Parameters Controls
            int y = 10;
            int x = 3;
            int nDistanceOfValueFromName = 112;

            // Base initialization runs first; the code below then reads m_arParameters,
            // m_arTitleParameters and the base form's controls.
            base.InitializeTest();

            int i;
            int nTitleParameterNumber;
            int nColumn2_MaxRight;
            int nLabelIndex;
            int nLabel1_MaxRight = 0;

            // Set to true on every call, after base.InitializeTest has run.
            m_bAutomaticTest = true;

            // Check if it is first initialize or not
            if (m_bControlsInitialized)
            {
                // Initialize all controls
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    // Repeat calls reset only status, value and the value label. Label positions
                    // and the texts of names and titles from the first call are kept.
                    m_arParameters[i].paramStatus = TestStatus.Unexecuted;

                    // Update all parameters view
                    m_arParameters[i].paramValue = 0;
                    m_arLabels[i].Text = NOT_TESTED;
                    m_arLabels[i].ForeColor = Color.Black;
                }
            }
            else
            {
                // The flag is set before building so that any later call takes the reset path
                // above.
                m_bControlsInitialized = true;

                // Set panel size
                SetTestText(m_strTestText);

                // With the right-to-left UI setting, the list caption is replaced by its
                // right-to-left language text.
                if (frmMainATPForm.ATP_RIGHT_TO_LEFT == true)
                    lblParametersList.Text = "רשימת פרמטרים:";

                // Set new panel size 
                if ((panelTestText.Bottom + 15) >= lblParametersList.Top)
                {
                    // If the test text reaches within 15 px of the caption, the caption moves to
                    // 15 px below the text and the panel keeps its old gap under the caption. The
                    // panel then ends 10 px above the start button. The panel moves first because
                    // its offset uses the caption's old Top. Example: text bottom 200, caption top
                    // 176 and panel top 195 give caption top 215 and panel top 215 + 19 = 234.
                    panel1.Top = panelTestText.Bottom + 15 + (panel1.Top - lblParametersList.Top);
                    lblParametersList.Top = panelTestText.Bottom + 15;
                    panel1.Height = btnStartTest.Top - panel1.Top - 10;
                }

                // Create all parameters labels
                labels_pos Labels_Position;
                nColumn2_MaxRight = 0;
                nTitleParameterNumber = 0;
                // Rows are laid out top to bottom, 23 px apart, starting at y = 10. Any titles due
                // before parameter i come first, then the parameter's name and value labels share
                // one row.
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    // Titles are taken in list order while their BeforeParameter equals the
                    // current index, so the list must be sorted by that field. A title whose index
                    // is never reached, or is out of order, is not shown and holds back the titles
                    // after it.
                    while (m_arTitleParameters.Count > nTitleParameterNumber)
                    {
                        if (m_arTitleParameters[nTitleParameterNumber].BeforeParameter == i)
                        {
                            // The new label lands at index nTitleParameterNumber because exactly
                            // one title label is added per counter step.
                            m_arLabelsTitles.Add(new Label());
                            panel1.Controls.Add(m_arLabelsTitles[nTitleParameterNumber]);
                            m_arLabelsTitles[nTitleParameterNumber].Margin = new Padding(3);
                            m_arLabelsTitles[nTitleParameterNumber].AutoSize = true;
                            m_arLabelsTitles[nTitleParameterNumber].Top = y;
                            m_arLabelsTitles[nTitleParameterNumber].Left = x;
                            m_arLabelsTitles[nTitleParameterNumber].UseMnemonic = false;

                            m_arLabelsTitles[nTitleParameterNumber].ForeColor = m_arTitleParameters[nTitleParameterNumber].LabelColor;
                            m_arLabelsTitles[nTitleParameterNumber].Font = m_arTitleParameters[nTitleParameterNumber].LabelFont;
                            m_arLabelsTitles[nTitleParameterNumber].Text = m_arTitleParameters[nTitleParameterNumber].Title;
                            if (m_arTitleParameters[nTitleParameterNumber].LabelRTL == true)
                                m_arLabelsTitles[nTitleParameterNumber].RightToLeft = RightToLeft.Yes;
                            m_arLabelsTitles[nTitleParameterNumber].Click += new EventHandler(this.parameterLabel_Click);

                            y += 23;

                            // Save label position
                            Labels_Position = new labels_pos(m_arLabelsTitles.Count - 1, false);
                            // Records the title's slot in the combined row order used by the
                            // column split.
                            m_arAllLabels.Add(Labels_Position);
                            nTitleParameterNumber++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Create label, and add to the panel.
                    m_arLabelsNames.Add(new Label());
                    m_arLabels.Add(new Label());
                    panel1.Controls.Add(m_arLabelsNames[i]);
                    panel1.Controls.Add(m_arLabels[i]);
                    m_arLabelsNames[i].Margin = new Padding(3);
                    m_arLabelsNames[i].AutoSize = true;
                    m_arLabelsNames[i].UseMnemonic = false;
                    m_arLabelsNames[i].Top = y;
                    m_arLabelsNames[i].Left = x;
                    m_arLabels[i].Margin = new Padding(3);
                    m_arLabels[i].AutoSize = true;
                    m_arLabels[i].Top = y;
                    // Temporary position: both layout branches below move every value label to
                    // just right of the widest name in its column.
                    m_arLabels[i].Left = nDistanceOfValueFromName;
                    m_arLabelsNames[i].Click += new EventHandler(this.parameterLabel_Click);
                    m_arLabels[i].Click += new EventHandler(this.parameterLabel_Click);
                    y += 23;

                    // Set the label values
                    m_arParameters[i].paramStatus = TestStatus.Unexecuted;
                    m_arLabels[i].Text = NOT_TESTED;
                    m_arLabels[i].ForeColor = Color.Black;
                    m_arLabels[i].Visible = true;

                    if (m_arParameters[i].ParamRightToLeft == true)
                    {
                        m_arLabelsNames[i].RightToLeft = RightToLeft.Yes;
                        m_arLabelsNames[i].Text = ": " + m_arParameters[i].paramName;
                    }
                    else
                    {
                        m_arLabelsNames[i].Text = m_arParameters[i].paramName + " :";
                    }

                    // Only measured-value parameters, not plain pass/fail ones, get an
                    // expected-result tooltip, and only when the text is non-null and not blank.
                    if (m_arParameters[i].UseAsPassFailParameter == false)
                    {
                        if (m_arParameters[i].paramExpectedResultPrint != null)
                        {
                            if (m_arParameters[i].paramExpectedResultPrint.Trim() != "")
                                toolTipExpectedResults.SetToolTip(m_arLabelsNames[i], EXPECTED_RESULT + m_arParameters[i].paramExpectedResultPrint);
                        }
                    }

                    // Right is read after Text is set so it reflects the auto-sized width. The
                    // widest name sets the value column in the single-column layout.
                    if (m_arLabelsNames[i].Right > nLabel1_MaxRight)
                        nLabel1_MaxRight = m_arLabelsNames[i].Right;
                    m_arLabelsNames[i].Visible = true;

                    // Save label position
                    Labels_Position = new labels_pos(m_arLabelsNames.Count - 1, true);
                    m_arAllLabels.Add(Labels_Position);
                }

                // Check if need to split list.
                if ((m_nSplitListAtIndex >= m_arAllLabels.Count) || (m_nSplitListAtIndex <= 0))
                {
                    // Set pannel position and size
                    for (i = 0; i < m_arParameters.Count; i++)
                    {
                        // Single column: every value label starts 15 px right of the widest name,
                        // so a widest name ending at 140 puts all values at 155.
                        m_arLabels[i].Left = nLabel1_MaxRight + 15;
                    }

                    // Fixed width for one column. The maximum height is the final y plus 10, so 12
                    // rows give 10 + 12 * 23 + 10 = 296.
                    panel1.Width = 500;
                    panel1.MaximumSize = new Size(panel1.Width, y + 10);
                }
                else
                {
                    // calc max value x for all lables
                    nLabel1_MaxRight = 0;
                    // Two columns: first find the widest name among the parameter rows before the
                    // split, skipping title rows.
                    int nLabel2_MaxRight = 0;
                    nColumn2_MaxRight = 0;

                    // Check all labels before index: m_nSplitListAtIndex
                    for (i = 0; i < m_nSplitListAtIndex; i++)
                    {
                        if (m_arAllLabels[i].ParameterLabel == false)
                            continue;
                        nLabelIndex = m_arAllLabels[i].LabelIndex;

                        if (m_arLabelsNames[nLabelIndex].Right > nLabel1_MaxRight)
                            nLabel1_MaxRight = m_arLabelsNames[nLabelIndex].Right;
                    }

                    // update the lables position
                    for (i = 0; i < m_nSplitListAtIndex; i++)
                    {
                        if (m_arAllLabels[i].ParameterLabel == false)
                            continue;
                        nLabelIndex = m_arAllLabels[i].LabelIndex;
                        // Column one values start 15 px right of that widest name.
                        // nLabel2_MaxRight then records the farthest value right edge, and column
                        // two is measured from it.
                        m_arLabels[nLabelIndex].Left = nLabel1_MaxRight + 15;

                        if (m_arLabels[nLabelIndex].Right > nLabel2_MaxRight)
                            nLabel2_MaxRight = m_arLabels[nLabelIndex].Right;
                    }

                    // Restart y
                    y = 10;

                    // Start all labels in column 2
                    for (i = m_nSplitListAtIndex; i < m_arAllLabels.Count; i++)
                    {
                        // Rows from the split onward restart at y = 10 and start at
                        // nLabel2_MaxRight + m_nSpace_Between_Columns, so values ending at 260 put
                        // column two at 430. Value labels only get their Top here; their Left
                        // waits until the widest column-two name is known.
                        nLabelIndex = m_arAllLabels[i].LabelIndex;

                        // Label
                        if (m_arAllLabels[i].ParameterLabel == true)
                        {
                            m_arLabelsNames[nLabelIndex].Top = y;
                            m_arLabelsNames[nLabelIndex].Left = nLabel2_MaxRight + m_nSpace_Between_Columns;
                            m_arLabels[nLabelIndex].Top = y;

                            if (m_arLabelsNames[nLabelIndex].Right > nColumn2_MaxRight)
                                nColumn2_MaxRight = m_arLabelsNames[nLabelIndex].Right;
                        }
                        // Title
                        else
                        {
                            m_arLabelsTitles[nLabelIndex].Top = y;
                            m_arLabelsTitles[nLabelIndex].Left = nLabel2_MaxRight + m_nSpace_Between_Columns;
                        }

                        y += 23;
                    }

                    // calc max value x for column 2
                    nLabel1_MaxRight = 0;

                    // Check all labels after index: m_nSplitListAtIndex
                    for (i = m_nSplitListAtIndex; i < m_arAllLabels.Count; i++)
                    {
                        // Second pass: with the widest column-two name known, each value in that
                        // column is placed 15 px after it.
                        nLabelIndex = m_arAllLabels[i].LabelIndex;

                        if (m_arAllLabels[i].ParameterLabel == false)
                            continue;

                        m_arLabels[nLabelIndex].Left = nColumn2_MaxRight + 15;
                        if (m_arLabels[nLabelIndex].Right > nLabel1_MaxRight)
                            nLabel1_MaxRight = m_arLabels[nLabelIndex].Right;
                    }

                    // Set pannel position and size
                    panel1.Width = 740;
                    // The panel is wider for two columns, and its maximum height fits the split
                    // count of rows: a split at 15 gives 10 + 23 * 15 + 10 = 365.
                    panel1.MaximumSize = new Size(panel1.Width, 10 + (23 * m_nSplitListAtIndex) + 10);
                }

                // Set global details buffer position
                txtGlobalDetails.Left = panel1.Right + 10;
                // The caption follows the box's Left. Tops align with the panel and the list
                // caption, and the box width runs to 5 px short of the form's right edge.
                lblGlobalDetails.Left = txtGlobalDetails.Left;
                txtGlobalDetails.Top = panel1.Top;
                lblGlobalDetails.Top = lblParametersList.Top;
                txtGlobalDetails.Width = this.Width - txtGlobalDetails.Left - 5;

                // Top postion for paramater list passFail
                y = panel1.Bottom + 20;

                // Every pass-fail control in the array, including ones still hidden, is stacked
                // below the panel. Stacking starts 20 px under the panel and leaves a 20 px gap
                // after each control's height.
                for (i = 0; i < m_arPassFailParameterControls.Length; i++)
                {
                    m_arPassFailParameterControls[i].Left = panel1.Left;
                    m_arPassFailParameterControls[i].Top = y;
                    y += m_arPassFailParameterControls[i].Height + 20;
                }
            }
        }

        /// <summary>
        /// InitializeTest uses the button's Top to shorten the panel when the test text overlaps
        /// the caption. Moving the button before the first InitializeTest can therefore change the
        /// panel height.
        /// </summary>
        public void SetStartButtonPosition(int top, int left)
        {
            btnStartTest.Top = top;
            btnStartTest.Left = left;
        }

        public override bool PrintTest(ref PrintInfoStruct printInfo)
        {
            try
            {
                return base.PrintTest(ref printInfo);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override void LoadFromXml(XmlNode node)
        {
            try
            {
                base.LoadFromXml(node);
                int i;

                // The labels are indexed here, so InitializeTest must already have built them.
                // Unexecuted rows show NOT_TESTED and pure pass/fail rows show PASS or FAIL.
                // Numeric rows show value and units joined without a space, and string rows show
                // the string or just the verdict when it is blank. Failed rows turn red, and hex
                // display is not applied on this path.
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    m_arLabels[i].ForeColor = Color.Black;

                    // update view
                    ParameterStruct param = m_arParameters[i];
                    if (param.paramStatus == TestStatus.Unexecuted)
                        m_arLabels[i].Text = NOT_TESTED;
                    else if (param.paramStatus == TestStatus.Pass)
                    {
                        if (param.UseAsPassFailParameter == true)
                            m_arLabels[i].Text = string.Format("{0}", PASS);
                        else
                        {
                            if (param.ParamIsStringParam == false)
                                m_arLabels[i].Text = string.Format("{0}{1}  -  {2}", param.paramValue, param.paramUnits, PASS);
                            else
                            {
                                // A blank string value shows only the verdict; paramValueString
                                // must be non-null here because Trim is called on it.
                                if (param.paramValueString.Trim() == "")
                                    m_arLabels[i].Text = string.Format("{0}", PASS);
                                else
                                    m_arLabels[i].Text = string.Format("{0}  -  {1}", param.paramValueString, PASS);
                            }
                        }
                    }
                    else if (param.paramStatus == TestStatus.Fail)
                    {
                        if (param.UseAsPassFailParameter == true)
                            m_arLabels[i].Text = string.Format("{0}", FAIL);
                        else
                        {
                            if (param.ParamIsStringParam == false)
                                m_arLabels[i].Text = string.Format("{0}{1}  -  {2}", param.paramValue, param.paramUnits, FAIL);
                            else
                            {
                                if (param.paramValueString.Trim() == "")
                                    m_arLabels[i].Text = string.Format("{0}", FAIL);
                                else
                                    m_arLabels[i].Text = string.Format("{0}  -  {1}", param.paramValueString, FAIL);
                            }
                        }

                        m_arLabels[i].ForeColor = Color.Red;
                    }
                }

                return;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override XmlElement SaveToXml(XmlDocument doc)
        {
            try
            {
                return base.SaveToXml(doc);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override void TestLoad()
        {
            base.TestLoad();
            // The start button is enabled on every load. Only unexecuted rows get their text
            // refreshed, so results already shown stay in place.
            this.btnStartTest.Enabled = true;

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
                // Check connection. If there hasn't connection, throw exception
                if (Is_Com_Close() && m_bAllow_Test_Start_Without_Com == false)
                    throw new Exception("Can't perform the test. " + Get_Connection_State() + "!");

                // The connection check runs before any reset, so a refused start leaves the
                // previous results on screen; m_bAllow_Test_Start_Without_Com skips the check.
                base.StartTest();
                // Runs on the UI thread before the worker exists, so the worker starts from
                // unexecuted statuses.
                InitControls();

                // Launch the thread
                m_Thread = new Thread(new ThreadStart(ParameterizeListTestForm_ThreadFunc));
                // The thread is a background thread, so it does not keep the process alive.
                // m_bThreadRun is set before Start because ParameterizeListTestForm_ThreadFunc
                // returns at once when it is false.
                m_Thread.IsBackground = true;
                m_bThreadRun = true;
                m_Thread.Start();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        protected virtual void InitControls()
        {
            try
            {
                // When called from another thread, it calls itself again on the UI thread through
                // Invoke, since it writes to controls.
                if (this.InvokeRequired)
                    this.Invoke(new InvokeDelegateVoid(InitControls));
                else
                {
                    // Set status to unexecuted
                    SetUnExecuted();

                    // Initialize parameters and passFailParameters at the begining of each test
                    for (int i = 0; i < m_arParameters.Count; i++)
                    {
                        // Values are zeroed and string values emptied, so string rows show only
                        // the verdict until a new string is set.
                        m_arParameters[i].paramStatus = TestStatus.Unexecuted;
                        m_arLabels[i].Text = NOT_TESTED;
                        m_arLabels[i].ForeColor = Color.Black;
                        m_arParameters[i].paramValue = 0;
                        m_arParameters[i].paramValueString = "";
                    }

                    for (int i = 0; i < m_arPassFailParameters.Count; i++)
                    {
                        // Only the first m_arPassFailParameters.Count controls are reset: those
                        // AddPassFailParameter has paired with list entries.
                        m_arPassFailParameterControls[i].ParameterStatus = TestStatus.Unexecuted;
                        m_arPassFailParameters[i].paramStatus = TestStatus.Unexecuted;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void btnStartTest_Click(object sender, System.EventArgs e)
        {
            try
            {
                int i;
                // bAllPass starts true and is cleared by any value that fails its check or any
                // failed pass-fail control. With no parameters and no pass-fail controls, the test
                // passes.
                bool bAllPass = true;

                // Check if all the parameters are there
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    // Each of the four checks returns with a missing-parameters message before
                    // anything is parsed, leaving the test status unchanged. The checks cover a
                    // blank text box, an unexecuted detection LED or pass-fail control, or an
                    // unexecuted parameter status.
                    if (m_artxtParamsValues[i].Text.Trim() == "")
                    {
                        if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
                            MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                            MessageBox.Show("There are some missing parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                }

                // Detection LED controls are checked only when the form was built with detection
                // LEDs in use.
                if (m_bDetectionLedUsed)
                {
                    // Check if all the parameters are there
                    for (i = 0; i < m_arDetectionLedParameters.Count; i++)
                    {
                        if (m_arDetectionLedControls[i].ParameterStatus == TestStatus.Unexecuted)
                        {
                            if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
                                MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                MessageBox.Show("There are some missing parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                // Check if all the parameters are there
                for (i = 0; i < m_arPassFailParameters.Count; i++)
                {
                    if (m_arPassFailParameterControls[i].ParameterStatus == TestStatus.Unexecuted)
                    {
                        if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
                            MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                            MessageBox.Show("There are some missing parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                }

                // Check if all the parameters are there
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    if (m_arParameters[i].paramStatus == TestStatus.Unexecuted)
                    {
                        if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
                            MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                            MessageBox.Show("There are some missing parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Parse and update all the parameters
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    ParameterStruct param = m_arParameters[i];
                    // An exception from parsing or checking is caught below, shown in a message
                    // box, and fails the test. A value that does not pass turns its text box red.
                    param.paramValue = GeneralTestForm.ParseDecimal(m_artxtParamsValues[i].Text.Trim());
                    param.paramStatus = GeneralTestForm.CheckParameterValue(param);

                    // Update view
                    if (param.paramStatus == TestStatus.Pass)
                    {
                        m_artxtParamsValues[i].ForeColor = Color.Black;
                    }
                    else
                    {
                        bAllPass = false;
                        m_artxtParamsValues[i].ForeColor = Color.Red;
                    }
                }

                // Parse and update all the passFailParameters
                for (i = 0; i < m_arPassFailParameters.Count; i++)
                {
                    PassFailParameterStruct passFailParam = m_arPassFailParameters[i];
                    // Only Fail counts against the result here, since unexecuted controls were
                    // already rejected above.
                    passFailParam.paramStatus = m_arPassFailParameterControls[i].ParameterStatus;
                    if (passFailParam.paramStatus == TestStatus.Fail)
                        bAllPass = false;
                }

                // Update the test status.
                if (bAllPass)
                    SetPass();
                else
                    SetFail();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetFail();
            }
        }

        public override void UpdateTestChanges()
        {
            base.UpdateTestChanges();

            // Repaints every row with bCheckThread false, so it works whether or not the worker is
            // running.
            for (int i = 0; i < m_arParameters.Count; i++)
            {
                UpdateValues(i, false);
            }
        }

        protected override void passFail_ParameterStatusChanged(PassFailParameter passFailParameter)
        {
            int i;
            bool passFound = false;
            bool failFound = false;
            bool unExecutedFound = false;
            TestStatus tmpCompositeStatus;

            // If there are no parameters - update the status as the parameter status
            if (m_arParameters.Count == 0)
            {
                // With no measured parameters, the pass-fail list alone decides. The changed
                // control's status is stored through its Tag index. Once no entry is unexecuted,
                // any Fail gives SetFail, otherwise any Pass gives SetPass. Example: Pass, Fail,
                // Pass gives SetFail, while Pass, Unexecuted leaves the status unchanged.
                PassFailParameterStruct passFail = m_arPassFailParameters[(int)passFailParameter.Tag];
                passFail.paramStatus = passFailParameter.ParameterStatus;
                m_arPassFailParameters[(int)passFailParameter.Tag] = passFail;

                for (i = 0; i < m_arPassFailParameters.Count; i++)
                {
                    tmpCompositeStatus = m_arPassFailParameters[i].paramStatus;
                    if (tmpCompositeStatus == TestStatus.Pass)
                        passFound = true;
                    else if (tmpCompositeStatus == TestStatus.Fail)
                        failFound = true;
                    else if (tmpCompositeStatus == TestStatus.Unexecuted)
                        unExecutedFound = true;
                }

                if (unExecutedFound == false)
                {
                    if (failFound)
                        SetFail();
                    else if (passFound)
                        SetPass();
                }
            }

            // If DetectionLed used - update with all info
            if (m_bDetectionLedUsed)
            {
                // With detection LEDs, the pass-fail, detection LED and parameter statuses are all
                // gathered; when both blocks run, the flags set in the block above carry over.
                PassFailParameterStruct passFail = m_arPassFailParameters[(int)passFailParameter.Tag];
                passFail.paramStatus = passFailParameter.ParameterStatus;
                m_arPassFailParameters[(int)passFailParameter.Tag] = passFail;

                for (i = 0; i < m_arPassFailParameters.Count; i++)
                {
                    tmpCompositeStatus = m_arPassFailParameters[i].paramStatus;
                    if (tmpCompositeStatus == TestStatus.Pass)
                        passFound = true;
                    else if (tmpCompositeStatus == TestStatus.Fail)
                        failFound = true;
                    else if (tmpCompositeStatus == TestStatus.Unexecuted)
                        unExecutedFound = true;
                }

                bool detectionLedPassFound = false;
                bool detectionLedFailFound = false;
                bool detectionLedUnexecutedFound = false;
                for (i = 0; i < m_arDetectionLedParameters.Count; i++)
                {
                    tmpCompositeStatus = m_arDetectionLedParameters[i].paramStatus;
                    if (tmpCompositeStatus == TestStatus.Pass)
                        detectionLedPassFound = true;
                    else if (tmpCompositeStatus == TestStatus.Fail)
                        detectionLedFailFound = true;
                    else if (tmpCompositeStatus == TestStatus.Unexecuted)
                        detectionLedUnexecutedFound = true;
                }

                // passFlag clears on any parameter that is not Pass, and that parameter's text box
                // turns red; with no parameters it stays true.
                bool passFlag = true;
                bool unexcutedFlag = false;
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    ParameterStruct param = m_arParameters[i];

                    // Update the view of detectionLedParamsText
                    if (param.paramStatus == TestStatus.Pass)
                    {
                        m_artxtParamsValues[i].ForeColor = Color.Black;
                    }
                    else
                    {
                        passFlag = false;
                        m_artxtParamsValues[i].ForeColor = Color.Red;
                    }

                    // Check if there is flag not executed
                    if (param.paramStatus == TestStatus.Unexecuted)
                    {
                        unexcutedFlag = true;
                    }
                }

                // Update the test status.
                if ((unExecutedFound == false) && (detectionLedUnexecutedFound == false) && (unexcutedFlag == false))
                {
                    // A verdict is given only when nothing in the three groups is unexecuted. Pass
                    // needs a passed pass-fail entry, a passed LED and all parameters passing. The
                    // fail check runs second, so any failure ends with SetFail. With no pass-fail
                    // entries and nothing failed, neither is called.
                    if ((passFound) && (detectionLedPassFound == true) && (passFlag == true))
                        SetPass();

                    if ((failFound) || (detectionLedFailFound == true) || (passFlag == false))
                        SetFail();
                }
            }
        }

        private void PassFailListTestForm_ParameterStatusChanged(PassFailParameter passFailParameter)
        {
            // Stores the control's new status in the list entry at the control's Tag index, set by
            // AddPassFailParameter.
            m_arPassFailParameters[(int)passFailParameter.Tag].paramStatus = passFailParameter.ParameterStatus;
        }

        private void panel1_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Activate_Tool_Tip();
        }

        private void panel1_Click(System.Object sender, System.EventArgs e)
        {
            panel1.Focus();
        }
		
		private void parameterLabel_Click(System.Object sender, System.EventArgs e)
		{
			// Title, name and value labels all send clicks here, so clicking anywhere in the list
			// moves focus to the panel, as panel1_Click does.
			panel1.Focus();
		}

        protected void UpdateTesting(int index)
        {
            try
            {
                // Ignored while m_bThreadRun is false, so a call after the run ended does not
                // overwrite the row.
                if (!m_bThreadRun)
                    return;

                // From the worker thread, it calls itself again through Invoke, which waits until
                // the UI thread has shown TESTING for the row.
                if (this.InvokeRequired)
                    this.Invoke(new InvokeDelegateInt(UpdateTesting), new object[] { index });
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
        protected virtual void UpdateValues(int index, bool bCheckThread)
        {
            try
            {
                // bCheckThread true applies the running-thread guard for calls from the worker;
                // UpdateTestChanges passes false so it repaints regardless.
                if ((bCheckThread) && (!m_bThreadRun))
                    return;

                if (this.InvokeRequired)
                    this.Invoke(new InvokeDelegateIntBool(UpdateValues), new object[] { index, bCheckThread });
                else
                {
                    m_arLabels[index].ForeColor = Color.Black;

                    // update view
                    ParameterStruct param = m_arParameters[index];
                    if (param.paramStatus == TestStatus.Unexecuted)
                    {
                        m_arLabels[index].Text = NOT_TESTED;
                    }
                    else if (param.paramStatus == TestStatus.Pass)
                    {
                        if (param.UseAsPassFailParameter == true)
                            m_arLabels[index].Text = string.Format("{0}", PASS);
                        else
                        {
                            if (param.ParamIsStringParam == false)
                            {
                                // Hex display casts the decimal to uint. 255 shows as 0xFF and
                                // 10.7 truncates to 0xA. A value of -1 or below throws
                                // OverflowException, which is rethrown.
                                if (param.ShowParamValueAsHex == false)
                                    m_arLabels[index].Text = string.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, PASS);
                                else
                                    m_arLabels[index].Text = string.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, PASS);
                            }
                            else
                            {
                                if (param.paramValueString.Trim() == "")
                                    m_arLabels[index].Text = string.Format("{0}", PASS);
                                else
                                    m_arLabels[index].Text = string.Format("{0}  -  {1}", param.paramValueString, PASS);
                            }
                        }
                    }
                    else if (param.paramStatus == TestStatus.Fail)
                    {
                        if (param.UseAsPassFailParameter == true)
                            m_arLabels[index].Text = string.Format("{0}", FAIL);
                        else
                        {
                            if (param.ParamIsStringParam == false)
                            {
                                if (param.ShowParamValueAsHex == false)
                                    m_arLabels[index].Text = string.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, FAIL);
                                else
                                    m_arLabels[index].Text = string.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, FAIL);
                            }
                            else
                            {
                                if (param.paramValueString.Trim() == "")
                                    m_arLabels[index].Text = string.Format("{0}", FAIL);
                                else
                                    m_arLabels[index].Text = string.Format("{0}  -  {1}", param.paramValueString, FAIL);
                            }
                        }
                        m_arLabels[index].ForeColor = Color.Red;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        protected void UpdateValues(int index, decimal value)
        {
            try
            {
                if (!m_bThreadRun)
                    return;

                if (this.InvokeRequired)
                    this.Invoke(new InvokeDelegateIntDeimal(UpdateValues), new object[] { index, value });
                else
                {
                    // Stores a worker measurement rounded to three decimals with Decimal.Round's
                    // default to-even rule: 1.23456 becomes 1.235 and 1.2345 becomes 1.234.
                    // CheckParameterValue then judges it and the row is repainted. This overload
                    // has no pure pass/fail or string branches, so it suits numeric rows only.
                    ParameterStruct param = m_arParameters[index];
                    param.paramValue = Decimal.Round(value, 3);

                    param.paramStatus = CheckParameterValue(param);

                    m_arLabels[index].ForeColor = Color.Black;

                    // update view
                    if (param.paramStatus == TestStatus.Unexecuted)
                    {
                        m_arLabels[index].Text = NOT_TESTED;
                    }
                    else if (param.paramStatus == TestStatus.Pass)
                    {
                        if (param.ShowParamValueAsHex == false)
                            m_arLabels[index].Text = string.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, PASS);
                        else
                            m_arLabels[index].Text = string.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, PASS);
                    }
                    else if (param.paramStatus == TestStatus.Fail)
                    {
                        if (param.ShowParamValueAsHex == false)
                            m_arLabels[index].Text = string.Format("{0} {1}  -  {2}", param.paramValue, param.paramUnits, FAIL);
                        else
                            m_arLabels[index].Text = string.Format("0x{0:X} {1}  -  {2}", (uint)param.paramValue, param.paramUnits, FAIL);

                        m_arLabels[index].ForeColor = Color.Red;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected virtual void UpdateTestStatus()
        {
            try
            {
                int i;
                // Every parameter must be Pass for SetPass(true); any other status, including
                // unexecuted, gives SetFail(true). With no parameters, the test passes.
                bool testStatus = true;

                // Go over all the parameters
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    if (m_arParameters[i].paramStatus != TestStatus.Pass)
                        testStatus = false;
                }

                if (testStatus)
                    SetPass(true);
                else
                    SetFail(true);

            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Thread Functions

        protected virtual void ParameterizeListTestForm_ThreadFunc()
        {
            try
            {
                // If the flag was cleared before the thread got here, it returns without running,
                // and the finally block still calls FinalizeThread.
                if (!m_bThreadRun)
                    return;

                // Any exception from Thread_Function goes to TreatThreadError, and FinalizeThread
                // runs in every case.
                Thread_Function();

            }
            catch (Exception exc)
            {
                TreatThreadError(exc);
            }
            finally
            {
                FinalizeThread();
            }
        }

        protected virtual void Thread_Function()
        {
            try
            {
                // The default body throws, so a form that does not override Thread_Function ends
                // each run through TreatThreadError with a failed result and an error box.
                throw new Exception("The method 'Thread_Function' is not implemented.");
            }
            catch
            {
                throw;
            }
        }

        protected void TreatThreadError(System.Exception err)
        {

            // Acts only while the run is still flagged active; if the flag was already cleared,
            // the error is not shown.
            if (m_bThreadRun)
            {

                Set_Unexecued_Parameters();

                SetFail(true);

                bool rtl_Exception;
                // Exact type comparison: only an RTL_Exception itself, not a subclass, passes its
                // rtl_Exception flag to the message box; every other exception is shown left to
                // right.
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

        private void Set_Unexecued_Parameters()
        {
            // Marshals to the UI thread, then resets only the unexecuted rows' text, such as rows
            // left showing TESTING by UpdateTesting.
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegateVoid(Set_Unexecued_Parameters));
            else
            {
                for (int i = 0; i < m_arParameters.Count; i++)
                {
                    if (m_arParameters[i].paramStatus == TestStatus.Unexecuted)
                    {
                        m_arLabels[i].Text = NOT_TESTED;
                    };
                }
            }
        }

        protected void FinalizeThread()
        {
            // If m_bThreadRun is still set when a run gets here, it is cleared and the run's own
            // verdict stands. If the flag was already false, UpdateTestStatus recomputes the
            // overall status from the parameters.
            if (m_bThreadRun)
            {
                m_bThreadRun = false;
            }
            else
            {
                UpdateTestStatus();
            }

            // BeginInvoke posts ThreadEnd to the UI thread without waiting, so the worker can exit
            // while the test is closed and the start button re-enabled.
            this.BeginInvoke(new InvokeDelegateVoid(ThreadEnd));
        }

        protected virtual void ThreadEnd()
        {
            // Runs on the UI thread through FinalizeThread's BeginInvoke.
            EndTest();
            this.btnStartTest.Enabled = true;
            this.btnStartTest.Focus();
        }

        #endregion Thread Functions


		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit dispose, before the base form
			// releases its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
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
            // 
            // panel1
            // 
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
            // PassFailListTestForm_EX1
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

    }
}
