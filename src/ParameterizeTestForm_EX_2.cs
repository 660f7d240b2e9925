/*
 * Extends the base parameterized test form with six more parameter slots, 13 to 18, each a value
 * text box with name and units labels, all created hidden. The constructors build these controls,
 * then list them after base slots 1 to 12 in the shared value, name and units arrays.
 * InitializeTest lets the base set up first, then places every slot from MAX_NOF_PARAMETERS
 * onward, either stacked under the previous row or as a third column.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ATP
{
    public class ParameterizeTestForm_EX_2 : ParameterizedTestForm
    {
        protected Label lblParameter13Units;
        protected Label lblParameter13Name;
        protected TextBox txtParameter13Name;
        protected Label lblParameter14Units;
        protected Label lblParameter14Name;
        protected TextBox txtParameter14Name;
        protected Label lblParameter15Units;
        protected Label lblParameter15Name;
        protected TextBox txtParameter15Name;
        protected Label lblParameter18Units;
        protected Label lblParameter18Name;
        protected TextBox txtParameter18Name;
        protected Label lblParameter17Units;
        protected Label lblParameter17Name;
        protected TextBox txtParameter17Name;
        protected Label lblParameter16Units;
        protected Label lblParameter16Name;
        protected TextBox txtParameter16Name;

        /// <summary>
        /// X of the third column's text boxes; name labels go 3 pixels left of it and units labels
        /// 106 pixels right.
        /// </summary>
        public int m_nThird_Parameters_Collumn_X_Pos = 318;
        /// <summary>
        /// True continues the existing vertical stack; false builds the third column at
        /// m_nThird_Parameters_Collumn_X_Pos.
        /// </summary>
        public bool m_bPlace_Parameters_Controls_At_Bottom = true;

        private System.ComponentModel.IContainer components = null;

        public ParameterizeTestForm_EX_2()
        {
            InitializeComponent();
            InitializeGUI_Ex();
        }

        public ParameterizeTestForm_EX_2(bool AutomaticTest, bool showBtnStart) : base(AutomaticTest, showBtnStart)
        {
            InitializeComponent();
            InitializeGUI_Ex();
        }

        /// <summary>
        /// Must run after InitializeComponent, since the new fields are null before it. Entry i of
        /// all three arrays belongs to the same slot, and InitializeTest depends on that matching
        /// order.
        /// </summary>
        private void InitializeGUI_Ex()
        {
            m_artxtParamsValues = new TextBox[] { this.txtParameter1Name, this.txtParameter2Name, this.txtParameter3Name, this.txtParameter4Name, this.txtParameter5Name, this.txtParameter6Name, this.txtParameter7Name, this.txtParameter8Name, this.txtParameter9Name, this.txtParameter10Name, this.txtParameter11Name, this.txtParameter12Name, this.txtParameter13Name, this.txtParameter14Name, this.txtParameter15Name, this.txtParameter16Name, this.txtParameter17Name, this.txtParameter18Name};
            m_arlblParamsNames = new Label[] { this.lblParameter1Name, this.lblParameter2Name, this.lblParameter3Name, this.lblParameter4Name, this.lblParameter5Name, this.lblParameter6Name, this.lblParameter7Name, this.lblParameter8Name, this.lblParameter9Name, this.lblParameter10Name, this.lblParameter11Name, this.lblParameter12Name, this.lblParameter13Name, this.lblParameter14Name, this.lblParameter15Name, this.lblParameter16Name, this.lblParameter17Name, this.lblParameter18Name };
            m_arlblParamsUnits = new Label[] { this.lblParameter1Units, this.lblParameter2Units, this.lblParameter3Units, this.lblParameter4Units, this.lblParameter5Units, this.lblParameter6Units, this.lblParameter7Units, this.lblParameter8Units, this.lblParameter9Units, this.lblParameter10Units, this.lblParameter11Units, this.lblParameter12Units, this.lblParameter13Units, this.lblParameter14Units, this.lblParameter15Units, this.lblParameter16Units, this.lblParameter17Units, this.lblParameter18Units};
        }

        public override void InitializeTest()
        {
            base.InitializeTest();

            int i, nY;
            // Row spacing comes from the designer positions of slots 1 and 2: tops of 40 and 68
            // give a step of 28.
            int nYStepSize = m_artxtParamsValues[1].Top - m_artxtParamsValues[0].Top;
            int nYOriginalTopPos = m_artxtParamsValues[0].Top;

            // Only slots at or past MAX_NOF_PARAMETERS move; if that is 18 or more, nothing moves.
            for (i = MAX_NOF_PARAMETERS; i < m_artxtParamsValues.Length; i++)
            {
                if (m_bPlace_Parameters_Controls_At_Bottom == true)
                {
                    // Each row goes one step below the slot before it, and Left keeps its designer
                    // value.
                    m_artxtParamsValues[i].Top = m_artxtParamsValues[i - 1].Top + nYStepSize;
                    m_arlblParamsNames[i].Top = m_arlblParamsNames[i - 1].Top + nYStepSize;
                    m_arlblParamsUnits[i].Top = m_arlblParamsUnits[i - 1].Top + nYStepSize;
                }
                else
                {
                    nY = nYOriginalTopPos;
                    m_artxtParamsValues[i].Top = nY;
                    m_artxtParamsValues[i].Left = m_nThird_Parameters_Collumn_X_Pos;

                    // Labels keep the same vertical offset from their text box that slot 1's
                    // labels have from slot 1's box.
                    m_arlblParamsNames[i].Top = nY - (m_artxtParamsValues[0].Top - m_arlblParamsNames[0].Top);
                    m_arlblParamsNames[i].Left = m_nThird_Parameters_Collumn_X_Pos - 3;
                    m_arlblParamsUnits[i].Top = nY - (m_artxtParamsValues[0].Top - m_arlblParamsUnits[0].Top);
                    m_arlblParamsUnits[i].Left = m_nThird_Parameters_Collumn_X_Pos + 106;

                    // With a first top of 40 and a step of 28, the third column's boxes land at
                    // 40, 68, 96 and so on.
                    nYOriginalTopPos += nYStepSize;
                }
            }
        }

        /// <summary>
        /// The components container is released only when it was created and disposal is explicit.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The new text boxes take tab indexes 18 to 23, so the base pass/fail controls, start
        /// button and details move to 24 to 32. Each SetChildIndex(…, 0) brings a control to the
        /// front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblParameter13Units = new System.Windows.Forms.Label();
            this.lblParameter13Name = new System.Windows.Forms.Label();
            this.txtParameter13Name = new System.Windows.Forms.TextBox();
            this.lblParameter14Units = new System.Windows.Forms.Label();
            this.lblParameter14Name = new System.Windows.Forms.Label();
            this.txtParameter14Name = new System.Windows.Forms.TextBox();
            this.lblParameter15Units = new System.Windows.Forms.Label();
            this.lblParameter15Name = new System.Windows.Forms.Label();
            this.txtParameter15Name = new System.Windows.Forms.TextBox();
            this.lblParameter18Units = new System.Windows.Forms.Label();
            this.lblParameter18Name = new System.Windows.Forms.Label();
            this.txtParameter18Name = new System.Windows.Forms.TextBox();
            this.lblParameter17Units = new System.Windows.Forms.Label();
            this.lblParameter17Name = new System.Windows.Forms.Label();
            this.txtParameter17Name = new System.Windows.Forms.TextBox();
            this.lblParameter16Units = new System.Windows.Forms.Label();
            this.lblParameter16Name = new System.Windows.Forms.Label();
            this.txtParameter16Name = new System.Windows.Forms.TextBox();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // passFail1
            // 
            this.passFail1.TabIndex = 24;
            // 
            // passFail3
            // 
            this.passFail3.TabIndex = 26;
            // 
            // passFail2
            // 
            this.passFail2.TabIndex = 25;
            // 
            // passFail4
            // 
            this.passFail4.TabIndex = 27;
            // 
            // passFail5
            // 
            this.passFail5.TabIndex = 28;
            // 
            // passFail6
            // 
            this.passFail6.TabIndex = 29;
            // 
            // btnStartTest
            // 
            this.btnStartTest.TabIndex = 30;
            // 
            // groupBoxTestResult
            // 
            this.groupBoxTestResult.TabIndex = 31;
            // 
            // txtGlobalDetails
            // 
            this.txtGlobalDetails.TabIndex = 32;
            // 
            // lblParameter13Units
            // 
            this.lblParameter13Units.AutoSize = true;
            this.lblParameter13Units.Location = new System.Drawing.Point(133, 198);
            this.lblParameter13Units.Name = "lblParameter13Units";
            this.lblParameter13Units.Size = new System.Drawing.Size(35, 16);
            this.lblParameter13Units.TabIndex = 70;
            this.lblParameter13Units.Text = "units";
            this.lblParameter13Units.Visible = false;
            // 
            // lblParameter13Name
            // 
            this.lblParameter13Name.AutoSize = true;
            this.lblParameter13Name.Location = new System.Drawing.Point(24, 176);
            this.lblParameter13Name.Name = "lblParameter13Name";
            this.lblParameter13Name.Size = new System.Drawing.Size(36, 16);
            this.lblParameter13Name.TabIndex = 69;
            this.lblParameter13Name.Text = "p12 :";
            this.lblParameter13Name.Visible = false;
            // 
            // txtParameter13Name
            // 
            this.txtParameter13Name.Location = new System.Drawing.Point(27, 195);
            this.txtParameter13Name.Name = "txtParameter13Name";
            this.txtParameter13Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter13Name.Size = new System.Drawing.Size(100, 22);
            this.txtParameter13Name.TabIndex = 18;
            this.txtParameter13Name.Visible = false;
            // 
            // lblParameter14Units
            // 
            this.lblParameter14Units.AutoSize = true;
            this.lblParameter14Units.Location = new System.Drawing.Point(290, 198);
            this.lblParameter14Units.Name = "lblParameter14Units";
            this.lblParameter14Units.Size = new System.Drawing.Size(35, 16);
            this.lblParameter14Units.TabIndex = 73;
            this.lblParameter14Units.Text = "units";
            this.lblParameter14Units.Visible = false;
            // 
            // lblParameter14Name
            // 
            this.lblParameter14Name.AutoSize = true;
            this.lblParameter14Name.Location = new System.Drawing.Point(181, 176);
            this.lblParameter14Name.Name = "lblParameter14Name";
            this.lblParameter14Name.Size = new System.Drawing.Size(36, 16);
            this.lblParameter14Name.TabIndex = 72;
            this.lblParameter14Name.Text = "p12 :";
            this.lblParameter14Name.Visible = false;
            // 
            // txtParameter14Name
            // 
            this.txtParameter14Name.Location = new System.Drawing.Point(184, 195);
            this.txtParameter14Name.Name = "txtParameter14Name";
            this.txtParameter14Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter14Name.Size = new System.Drawing.Size(100, 22);
            this.txtParameter14Name.TabIndex = 20;
            this.txtParameter14Name.Visible = false;
            // 
            // lblParameter15Units
            // 
            this.lblParameter15Units.AutoSize = true;
            this.lblParameter15Units.Location = new System.Drawing.Point(444, 198);
            this.lblParameter15Units.Name = "lblParameter15Units";
            this.lblParameter15Units.Size = new System.Drawing.Size(35, 16);
            this.lblParameter15Units.TabIndex = 76;
            this.lblParameter15Units.Text = "units";
            this.lblParameter15Units.Visible = false;
            // 
            // lblParameter15Name
            // 
            this.lblParameter15Name.AutoSize = true;
            this.lblParameter15Name.Location = new System.Drawing.Point(335, 176);
            this.lblParameter15Name.Name = "lblParameter15Name";
            this.lblParameter15Name.Size = new System.Drawing.Size(36, 16);
            this.lblParameter15Name.TabIndex = 75;
            this.lblParameter15Name.Text = "p12 :";
            this.lblParameter15Name.Visible = false;
            // 
            // txtParameter15Name
            // 
            this.txtParameter15Name.Location = new System.Drawing.Point(338, 195);
            this.txtParameter15Name.Name = "txtParameter15Name";
            this.txtParameter15Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter15Name.Size = new System.Drawing.Size(100, 22);
            this.txtParameter15Name.TabIndex = 22;
            this.txtParameter15Name.Visible = false;
            // 
            // lblParameter18Units
            // 
            this.lblParameter18Units.AutoSize = true;
            this.lblParameter18Units.Location = new System.Drawing.Point(444, 251);
            this.lblParameter18Units.Name = "lblParameter18Units";
            this.lblParameter18Units.Size = new System.Drawing.Size(35, 16);
            this.lblParameter18Units.TabIndex = 85;
            this.lblParameter18Units.Text = "units";
            this.lblParameter18Units.Visible = false;
            // 
            // lblParameter18Name
            // 
            this.lblParameter18Name.AutoSize = true;
            this.lblParameter18Name.Location = new System.Drawing.Point(335, 229);
            this.lblParameter18Name.Name = "lblParameter18Name";
            this.lblParameter18Name.Size = new System.Drawing.Size(36, 16);
            this.lblParameter18Name.TabIndex = 84;
            this.lblParameter18Name.Text = "p12 :";
            this.lblParameter18Name.Visible = false;
            // 
            // txtParameter18Name
            // 
            this.txtParameter18Name.Location = new System.Drawing.Point(338, 248);
            this.txtParameter18Name.Name = "txtParameter18Name";
            this.txtParameter18Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter18Name.Size = new System.Drawing.Size(100, 22);
            this.txtParameter18Name.TabIndex = 23;
            this.txtParameter18Name.Visible = false;
            // 
            // lblParameter17Units
            // 
            this.lblParameter17Units.AutoSize = true;
            this.lblParameter17Units.Location = new System.Drawing.Point(290, 251);
            this.lblParameter17Units.Name = "lblParameter17Units";
            this.lblParameter17Units.Size = new System.Drawing.Size(35, 16);
            this.lblParameter17Units.TabIndex = 82;
            this.lblParameter17Units.Text = "units";
            this.lblParameter17Units.Visible = false;
            // 
            // lblParameter17Name
            // 
            this.lblParameter17Name.AutoSize = true;
            this.lblParameter17Name.Location = new System.Drawing.Point(181, 229);
            this.lblParameter17Name.Name = "lblParameter17Name";
            this.lblParameter17Name.Size = new System.Drawing.Size(36, 16);
            this.lblParameter17Name.TabIndex = 81;
            this.lblParameter17Name.Text = "p12 :";
            this.lblParameter17Name.Visible = false;
            // 
            // txtParameter17Name
            // 
            this.txtParameter17Name.Location = new System.Drawing.Point(184, 248);
            this.txtParameter17Name.Name = "txtParameter17Name";
            this.txtParameter17Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter17Name.Size = new System.Drawing.Size(100, 22);
            this.txtParameter17Name.TabIndex = 21;
            this.txtParameter17Name.Visible = false;
            // 
            // lblParameter16Units
            // 
            this.lblParameter16Units.AutoSize = true;
            this.lblParameter16Units.Location = new System.Drawing.Point(133, 251);
            this.lblParameter16Units.Name = "lblParameter16Units";
            this.lblParameter16Units.Size = new System.Drawing.Size(35, 16);
            this.lblParameter16Units.TabIndex = 79;
            this.lblParameter16Units.Text = "units";
            this.lblParameter16Units.Visible = false;
            // 
            // lblParameter16Name
            // 
            this.lblParameter16Name.AutoSize = true;
            this.lblParameter16Name.Location = new System.Drawing.Point(24, 229);
            this.lblParameter16Name.Name = "lblParameter16Name";
            this.lblParameter16Name.Size = new System.Drawing.Size(36, 16);
            this.lblParameter16Name.TabIndex = 78;
            this.lblParameter16Name.Text = "p12 :";
            this.lblParameter16Name.Visible = false;
            // 
            // txtParameter16Name
            // 
            this.txtParameter16Name.Location = new System.Drawing.Point(27, 248);
            this.txtParameter16Name.Name = "txtParameter16Name";
            this.txtParameter16Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter16Name.Size = new System.Drawing.Size(100, 22);
            this.txtParameter16Name.TabIndex = 19;
            this.txtParameter16Name.Visible = false;
            // 
            // ParameterizeTestForm_EX_2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.lblParameter18Units);
            this.Controls.Add(this.lblParameter18Name);
            this.Controls.Add(this.txtParameter18Name);
            this.Controls.Add(this.lblParameter17Units);
            this.Controls.Add(this.lblParameter17Name);
            this.Controls.Add(this.txtParameter17Name);
            this.Controls.Add(this.lblParameter16Units);
            this.Controls.Add(this.lblParameter16Name);
            this.Controls.Add(this.txtParameter16Name);
            this.Controls.Add(this.lblParameter15Units);
            this.Controls.Add(this.lblParameter15Name);
            this.Controls.Add(this.txtParameter15Name);
            this.Controls.Add(this.lblParameter14Units);
            this.Controls.Add(this.lblParameter14Name);
            this.Controls.Add(this.txtParameter14Name);
            this.Controls.Add(this.lblParameter13Units);
            this.Controls.Add(this.lblParameter13Name);
            this.Controls.Add(this.txtParameter13Name);
            this.Name = "ParameterizeTestForm_EX_2";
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
            this.Controls.SetChildIndex(this.txtParameter13Name, 0);
            this.Controls.SetChildIndex(this.lblParameter13Name, 0);
            this.Controls.SetChildIndex(this.lblParameter13Units, 0);
            this.Controls.SetChildIndex(this.txtParameter14Name, 0);
            this.Controls.SetChildIndex(this.lblParameter14Name, 0);
            this.Controls.SetChildIndex(this.lblParameter14Units, 0);
            this.Controls.SetChildIndex(this.txtParameter15Name, 0);
            this.Controls.SetChildIndex(this.lblParameter15Name, 0);
            this.Controls.SetChildIndex(this.lblParameter15Units, 0);
            this.Controls.SetChildIndex(this.txtParameter16Name, 0);
            this.Controls.SetChildIndex(this.lblParameter16Name, 0);
            this.Controls.SetChildIndex(this.lblParameter16Units, 0);
            this.Controls.SetChildIndex(this.txtParameter17Name, 0);
            this.Controls.SetChildIndex(this.lblParameter17Name, 0);
            this.Controls.SetChildIndex(this.lblParameter17Units, 0);
            this.Controls.SetChildIndex(this.txtParameter18Name, 0);
            this.Controls.SetChildIndex(this.lblParameter18Name, 0);
            this.Controls.SetChildIndex(this.lblParameter18Units, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
