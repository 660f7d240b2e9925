/*
 * Extends the parameterized test form with six more pass/fail controls (passFail7 to passFail12)
 * and a seventh command button. The constructors create these controls and then rebuild the base's
 * arrays so that they include them. InitializeTest then moves every pass/fail entry from index
 * MAX_NOF_PASS_FAIL_PARAMETERS upward, either below the earlier entries or into a second column
 * beside them.
 */
namespace ATP
{
    public class ParameterizeTestForm_EX : ParameterizedTestForm
    {
        private const int MAX_NOF_PASS_FAIL_PARAMETERS_EX = 12;
        protected System.Windows.Forms.Button btnCommand7;

        /// <summary>
        /// Left pixel coordinate of the extra pass/fail column, used only when
        /// m_bPlace_Pass_Fail_Controls_At_Bottom is false.
        /// </summary>
        public int m_nSecond_Pass_Fail_Params_X_Pos = 489;

        public bool m_bPlace_Pass_Fail_Controls_At_Bottom = false;

        private System.ComponentModel.IContainer components = null;

        #region public functions
        public ParameterizeTestForm_EX() {
            // InitializeComponent must run first, because InitializeGUI_Ex stores the controls it
            // creates, and those fields are null until then.
            InitializeComponent();
            InitializeGUI_Ex();
        }

        public ParameterizeTestForm_EX(bool AutomaticTest, bool showBtnStart) :base(AutomaticTest, showBtnStart) {
            InitializeComponent();
            InitializeGUI_Ex();
        }
        #endregion

        #region private functions

        private void InitializeGUI_Ex() {
            // Replaces the base's pass/fail array with all twelve controls, so index i holds
            // passFail(i+1).
            m_arPassFailParameterControls = new PassFailParameter[] { passFail1, passFail2, passFail3, passFail4, passFail5, passFail6
                                                                       ,passFail7, passFail8, passFail9, passFail10, passFail11, passFail12};


            // Only entries from MAX_NOF_PASS_FAIL_PARAMETERS upward are subscribed here; the lower
            // entries are not wired in this method.
            for (int i = MAX_NOF_PASS_FAIL_PARAMETERS; i < m_arPassFailParameterControls.Length; i++)
            {
                m_arPassFailParameterControls[i].ParameterStatusChanged += new PassFailParameter.statusChanged(passFail_ParameterStatusChanged);

            }


            // btnCommand7 is added as the last command button and uses the same click handler as
            // the others.
            m_arbtnCommands = new System.Windows.Forms.Button[] { btnCommand1, btnCommand2, btnCommand3, btnCommand4, btnCommand5, btnCommand6, btnCommand7 };

            btnCommand7.Click += new System.EventHandler(btnCommand_Click);
        }
        #endregion


        public override void InitializeTest()
        {
            base.InitializeTest();

            int i;
            // Row spacing is measured from the first two entries; for example, tops of 20 and 65
            // give a spacing of 45.
            int nPassFailParamDist = (this.m_arPassFailParameterControls[1].Top - this.m_arPassFailParameterControls[0].Top);

            for (i = MAX_NOF_PASS_FAIL_PARAMETERS; i < this.m_arPassFailParameterControls.Length; i++)
            {
                // When true, each entry goes one spacing below the previous one, at the first
                // entry's left edge: with a spacing of 45, a previous top of 290 gives 335. When
                // false, entry i takes the top of entry i - MAX_NOF_PASS_FAIL_PARAMETERS and the
                // fixed second-column X.
                if (this.m_bPlace_Pass_Fail_Controls_At_Bottom)
                {
                    this.m_arPassFailParameterControls[i].Top = this.m_arPassFailParameterControls[i - 1].Top + nPassFailParamDist;
                    this.m_arPassFailParameterControls[i].Left = this.m_arPassFailParameterControls[0].Left;
                }
                else
                {
                    this.m_arPassFailParameterControls[i].Top = this.m_arPassFailParameterControls[i - MAX_NOF_PASS_FAIL_PARAMETERS].Top;
                    this.m_arPassFailParameterControls[i].Left = m_nSecond_Pass_Fail_Params_X_Pos;
                }
            }





        }


        #region Dispose and InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.passFail7 = new ATP.PassFailParameter();
            this.passFail8 = new ATP.PassFailParameter();
            this.passFail9 = new ATP.PassFailParameter();
            this.passFail10 = new ATP.PassFailParameter();
            this.passFail11 = new ATP.PassFailParameter();
            this.passFail12 = new ATP.PassFailParameter();
            this.btnCommand7 = new System.Windows.Forms.Button();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtParameter1Name
            // 
            this.txtParameter1Name.TabIndex = 7;
            // 
            // txtParameter2Name
            // 
            this.txtParameter2Name.TabIndex = 8;
            // 
            // txtParameter3Name
            // 
            this.txtParameter3Name.TabIndex = 9;
            // 
            // txtParameter4Name
            // 
            this.txtParameter4Name.TabIndex = 10;
            // 
            // txtParameter5Name
            // 
            this.txtParameter5Name.TabIndex = 11;
            // 
            // passFail1
            // 
            this.passFail1.TabIndex = 19;
            // 
            // passFail3
            // 
            this.passFail3.TabIndex = 21;
            // 
            // passFail2
            // 
            this.passFail2.TabIndex = 20;
            // 
            // passFail4
            // 
            this.passFail4.TabIndex = 22;
            // 
            // passFail5
            // 
            this.passFail5.TabIndex = 23;
            // 
            // txtParameter10Name
            // 
            this.txtParameter10Name.TabIndex = 16;
            // 
            // txtParameter8Name
            // 
            this.txtParameter8Name.TabIndex = 14;
            // 
            // txtParameter9Name
            // 
            this.txtParameter9Name.TabIndex = 15;
            // 
            // txtParameter6Name
            // 
            this.txtParameter6Name.TabIndex = 12;
            // 
            // txtParameter7Name
            // 
            this.txtParameter7Name.TabIndex = 13;
            // 
            // passFail6
            // 
            this.passFail6.TabIndex = 24;
            // 
            // txtParameter12Name
            // 
            this.txtParameter12Name.TabIndex = 18;
            // 
            // txtParameter11Name
            // 
            this.txtParameter11Name.TabIndex = 17;
            // 
            // btnStartTest
            // 
            this.btnStartTest.TabIndex = 31;
            // 
            // groupBoxTestResult
            // 
            this.groupBoxTestResult.TabIndex = 32;
            // 
            // txtGlobalDetails
            // 
            this.txtGlobalDetails.TabIndex = 33;
            // 
            // panelTestText
            // 
            this.panelTestText.TabIndex = 34;
            // 
            // passFail7
            // 
            this.passFail7.AutoSize = true;
            this.passFail7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.passFail7.Location = new System.Drawing.Point(18, 176);
            this.passFail7.Name = "passFail7";
            this.passFail7.ParameterName = "name";
            this.passFail7.ParameterStatus = ATP.TestStatus.Unexecuted;
            this.passFail7.Size = new System.Drawing.Size(135, 39);
            this.passFail7.TabIndex = 25;
            this.passFail7.Visible = false;
            // 
            // passFail8
            // 
            this.passFail8.AutoSize = true;
            this.passFail8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.passFail8.Location = new System.Drawing.Point(26, 221);
            this.passFail8.Name = "passFail8";
            this.passFail8.ParameterName = "name";
            this.passFail8.ParameterStatus = ATP.TestStatus.Unexecuted;
            this.passFail8.Size = new System.Drawing.Size(135, 39);
            this.passFail8.TabIndex = 26;
            this.passFail8.Visible = false;
            // 
            // passFail9
            // 
            this.passFail9.AutoSize = true;
            this.passFail9.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.passFail9.Location = new System.Drawing.Point(195, 185);
            this.passFail9.Name = "passFail9";
            this.passFail9.ParameterName = "name";
            this.passFail9.ParameterStatus = ATP.TestStatus.Unexecuted;
            this.passFail9.Size = new System.Drawing.Size(135, 39);
            this.passFail9.TabIndex = 27;
            this.passFail9.Visible = false;
            // 
            // passFail10
            // 
            this.passFail10.AutoSize = true;
            this.passFail10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.passFail10.Location = new System.Drawing.Point(204, 240);
            this.passFail10.Name = "passFail10";
            this.passFail10.ParameterName = "name";
            this.passFail10.ParameterStatus = ATP.TestStatus.Unexecuted;
            this.passFail10.Size = new System.Drawing.Size(135, 39);
            this.passFail10.TabIndex = 28;
            this.passFail10.Visible = false;
            // 
            // passFail11
            // 
            this.passFail11.AutoSize = true;
            this.passFail11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.passFail11.Location = new System.Drawing.Point(348, 185);
            this.passFail11.Name = "passFail11";
            this.passFail11.ParameterName = "name";
            this.passFail11.ParameterStatus = ATP.TestStatus.Unexecuted;
            this.passFail11.Size = new System.Drawing.Size(135, 39);
            this.passFail11.TabIndex = 29;
            this.passFail11.Visible = false;
            // 
            // passFail12
            // 
            this.passFail12.AutoSize = true;
            this.passFail12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.passFail12.Location = new System.Drawing.Point(348, 240);
            this.passFail12.Name = "passFail12";
            this.passFail12.ParameterName = "name";
            this.passFail12.ParameterStatus = ATP.TestStatus.Unexecuted;
            this.passFail12.Size = new System.Drawing.Size(135, 39);
            this.passFail12.TabIndex = 30;
            this.passFail12.Visible = false;
            // 
            // btnCommand7
            // 
            this.btnCommand7.Location = new System.Drawing.Point(236, 561);
            this.btnCommand7.Name = "btnCommand7";
            this.btnCommand7.Size = new System.Drawing.Size(197, 30);
            this.btnCommand7.TabIndex = 6;
            this.btnCommand7.Text = "button7";
            this.btnCommand7.UseVisualStyleBackColor = true;
            this.btnCommand7.Visible = false;
            // 
            // ParameterizeTestForm_EX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnCommand7);
            this.Controls.Add(this.passFail12);
            this.Controls.Add(this.passFail11);
            this.Controls.Add(this.passFail10);
            this.Controls.Add(this.passFail9);
            this.Controls.Add(this.passFail8);
            this.Controls.Add(this.passFail7);
            this.Name = "ParameterizeTestForm_EX";
            this.Controls.SetChildIndex(this.passFail7, 0);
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
            this.Controls.SetChildIndex(this.passFail8, 0);
            this.Controls.SetChildIndex(this.passFail9, 0);
            this.Controls.SetChildIndex(this.passFail10, 0);
            this.Controls.SetChildIndex(this.passFail11, 0);
            this.Controls.SetChildIndex(this.passFail12, 0);
            this.Controls.SetChildIndex(this.btnCommand7, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
