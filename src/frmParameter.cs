/*
 * A fixed dialog that lets the user enter values for one or two test parameters. Set_Parameters
 * stores the ParameterStruct objects, fills one row of name label, value box and units label for
 * each, and shows those rows. When OK is pressed, every box is checked for input, each value is
 * parsed and graded through GeneralTestForm, and DialogResult is set. The results are written back
 * into the caller's own ParameterStruct objects. A tooltip on each name label shows the expected
 * result, and it is reset when the mouse re-enters the form so that it can appear again.
 */
namespace ATP
{
    public class frmParameter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Parameters in display order; entry i goes with slot i of the three control arrays.
        /// btnOK_Click assigns fields on the list items, so ParameterStruct must be a reference
        /// type, and the caller's objects receive the parsed value and the status.
        /// </summary>
        private System.Collections.Generic.List<ParameterStruct> m_arParameters = new System.Collections.Generic.List<ParameterStruct>();
        private System.Windows.Forms.TextBox[] m_artxtParamsValues = null;
        private System.Windows.Forms.Label[] m_arlblParamsNames = null;
        private System.Windows.Forms.Label[] m_arlblParamsUnits = null;
        protected System.Windows.Forms.TextBox txtParameter1Name;
        protected System.Windows.Forms.Label lblParameter1Units;
        protected System.Windows.Forms.Label lblParameter1Name;
        protected System.Windows.Forms.Label lblParameter2Units;
        protected System.Windows.Forms.Label lblParameter2Name;
        protected System.Windows.Forms.TextBox txtParameter2Name;
        private System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.ToolTip toolTipExpectedResults;
        /// <summary>
        /// Set by the tooltip's Popup event and cleared by Activate_Tool_Tip.
        /// </summary>
        protected bool m_bToolTipPopUped = false;


        private System.ComponentModel.IContainer components = null;

        public frmParameter()
        {
            InitializeComponent();
            // Without a later call to Set_Parameters, every parameter control stays hidden, as the
            // designer leaves it.
            Initialize_Controls_Arrays();

        }

        public frmParameter(ParameterStruct param1, ParameterStruct param2)
        {
            InitializeComponent();

            Initialize_Controls_Arrays();

            Set_Parameters(param1, param2);
        }

        private void Initialize_Controls_Arrays()
        {
            // Slot i of each array belongs to the same row, so Set_Parameters and btnOK_Click can
            // index all three arrays together.
            m_artxtParamsValues = new System.Windows.Forms.TextBox[] { txtParameter1Name, txtParameter2Name };
            m_arlblParamsNames = new System.Windows.Forms.Label[] { lblParameter1Name, lblParameter2Name };
            m_arlblParamsUnits = new System.Windows.Forms.Label[] { lblParameter1Units, lblParameter2Units };

            // Layout direction and window title follow the application-wide right-to-left setting.
            if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
            {
                RightToLeftLayout = true;
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.Text = "הכנסת ערכים מבוקשים";
            }
            else
            {
                RightToLeftLayout = false;
                this.RightToLeft = System.Windows.Forms.RightToLeft.No;
                this.Text = "Insert required values";
            }
        }

        /// <summary>
        /// Expects one call per form: entries accumulate in m_arParameters, and the control arrays
        /// have only two slots, so a third entry would index past them. param1 is required and
        /// throws if null. A null param2 leaves the second row hidden.
        /// </summary>
        public void Set_Parameters(ParameterStruct param1, ParameterStruct param2)
        {
            try
            {
                if (param1 != null)
                    m_arParameters.Add(param1);
                else
                    throw new System.Exception("Error at 'Set_Parameters'. 'param1' variable can't be null!");

                if (param2 != null)
                    m_arParameters.Add(param2);


                for (int i = 0; i < m_arParameters.Count; i++)
                {
                    // The label shows the name followed by " :", so a name of Voltage appears as
                    // "Voltage :". The box is pre-filled with the current value as text.
                    m_arlblParamsNames[i].Text = m_arParameters[i].paramName + " :";
                    m_arlblParamsUnits[i].Text = m_arParameters[i].paramUnits;
                    m_artxtParamsValues[i].Text = (m_arParameters[i].paramValue).ToString();

                    // The expected-result tooltip is attached only when that text is not blank
                    // after trimming.
                    if (m_arParameters[i].paramExpectedResultPrint.Trim() != "")
                        toolTipExpectedResults.SetToolTip(m_arlblParamsNames[i],
                            "Expected result: " + m_arParameters[i].paramExpectedResultPrint);

                    m_arlblParamsNames[i].Visible = true;
                    m_arlblParamsUnits[i].Visible = true;
                    m_artxtParamsValues[i].Visible = true;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        #region Event handlers

        /// <summary>
        /// Key filter shared by both value boxes. It accepts digits, Backspace, a single decimal
        /// point, and a minus sign only when the caret is at position 0 and the text has no minus
        /// yet. Other keys are swallowed through Handled: typing '-' at the start of "12" gives
        /// "-12", but typing it after the 1 is ignored.
        /// </summary>
        private void txtParameter1Name_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (((System.Windows.Forms.TextBox)sender).Text.IndexOf('.') >= 0) e.Handled = true;
            }
            else if (e.KeyChar == '-')
            {
                if (((System.Windows.Forms.TextBox)sender).SelectionStart != 0)
                    e.Handled = true;
                else if (((System.Windows.Forms.TextBox)sender).Text.IndexOf('-') >= 0)
                    e.Handled = true;
            }
            else if ((!(char.IsNumber(e.KeyChar))) && (e.KeyChar != (char)System.Windows.Forms.Keys.Back))
            {
                e.Handled = true;
            }

        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {

                // Every box is checked before any value is parsed, so a single blank entry leaves
                // all parameters unchanged and keeps the dialog open.
                for (int i = 0; i < m_arParameters.Count; i++)
                {
                    if (m_artxtParamsValues[i].Text.Trim() == "")
                    {
                        if (frmMainATPForm.ATP_RIGHT_TO_LEFT)
                            System.Windows.Forms.MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                        else
                            System.Windows.Forms.MessageBox.Show("There are some missing parameters", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                        return;
                    }
                }

                for (int i = 0; i < m_arParameters.Count; i++)
                {

                    // Each row is parsed and then graded in turn, so if the second row fails to
                    // parse, the first has already been updated. The error is shown in a message
                    // box, and the dialog stays open.
                    m_arParameters[i].paramValue = GeneralTestForm.ParseDecimal(m_artxtParamsValues[i].Text.Trim());

                    m_arParameters[i].paramStatus = GeneralTestForm.CheckParameterValue(m_arParameters[i]);
                }


                // Setting DialogResult closes the form when it is shown modally and tells the
                // caller that the values were accepted.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        private void frmParameter_MouseEnter(object sender, System.EventArgs e)
        {
            Activate_Tool_Tip();
        }

        /// <summary>
        /// After a tooltip has popped up, turning Active off and back on resets it, so that it can
        /// show again when the mouse returns to the form.
        /// </summary>
        protected void Activate_Tool_Tip()
        {
            if (m_bToolTipPopUped)
            {
                toolTipExpectedResults.Active = false;
                m_bToolTipPopUped = false;
                toolTipExpectedResults.Active = true;
            }
        }
        private void toolTipExpectedResults_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
        {
            m_bToolTipPopUped = true;
        }
        #endregion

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
            this.components = new System.ComponentModel.Container();
            this.txtParameter1Name = new System.Windows.Forms.TextBox();
            this.lblParameter1Units = new System.Windows.Forms.Label();
            this.lblParameter1Name = new System.Windows.Forms.Label();
            this.lblParameter2Units = new System.Windows.Forms.Label();
            this.lblParameter2Name = new System.Windows.Forms.Label();
            this.txtParameter2Name = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.toolTipExpectedResults = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txtParameter1Name
            // 
            this.txtParameter1Name.Location = new System.Drawing.Point(15, 26);
            this.txtParameter1Name.Name = "txtParameter1Name";
            this.txtParameter1Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter1Name.Size = new System.Drawing.Size(100, 20);
            this.txtParameter1Name.TabIndex = 2;
            this.txtParameter1Name.Visible = false;
            this.txtParameter1Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtParameter1Name_KeyPress);
            // 
            // lblParameter1Units
            // 
            this.lblParameter1Units.AutoSize = true;
            this.lblParameter1Units.Location = new System.Drawing.Point(121, 29);
            this.lblParameter1Units.Name = "lblParameter1Units";
            this.lblParameter1Units.Size = new System.Drawing.Size(29, 13);
            this.lblParameter1Units.TabIndex = 37;
            this.lblParameter1Units.Text = "units";
            this.lblParameter1Units.Visible = false;
            // 
            // lblParameter1Name
            // 
            this.lblParameter1Name.AutoSize = true;
            this.lblParameter1Name.Location = new System.Drawing.Point(12, 10);
            this.lblParameter1Name.Name = "lblParameter1Name";
            this.lblParameter1Name.Size = new System.Drawing.Size(25, 13);
            this.lblParameter1Name.TabIndex = 38;
            this.lblParameter1Name.Text = "p1 :";
            this.lblParameter1Name.Visible = false;
            // 
            // lblParameter2Units
            // 
            this.lblParameter2Units.AutoSize = true;
            this.lblParameter2Units.Location = new System.Drawing.Point(121, 73);
            this.lblParameter2Units.Name = "lblParameter2Units";
            this.lblParameter2Units.Size = new System.Drawing.Size(29, 13);
            this.lblParameter2Units.TabIndex = 41;
            this.lblParameter2Units.Text = "units";
            this.lblParameter2Units.Visible = false;
            // 
            // lblParameter2Name
            // 
            this.lblParameter2Name.AutoSize = true;
            this.lblParameter2Name.Location = new System.Drawing.Point(12, 51);
            this.lblParameter2Name.Name = "lblParameter2Name";
            this.lblParameter2Name.Size = new System.Drawing.Size(25, 13);
            this.lblParameter2Name.TabIndex = 40;
            this.lblParameter2Name.Text = "p2 :";
            this.lblParameter2Name.Visible = false;
            // 
            // txtParameter2Name
            // 
            this.txtParameter2Name.Location = new System.Drawing.Point(15, 70);
            this.txtParameter2Name.Name = "txtParameter2Name";
            this.txtParameter2Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter2Name.Size = new System.Drawing.Size(100, 20);
            this.txtParameter2Name.TabIndex = 39;
            this.txtParameter2Name.Visible = false;
            this.txtParameter2Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtParameter1Name_KeyPress);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(15, 103);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 42;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // toolTipExpectedResults
            // 
            this.toolTipExpectedResults.AutoPopDelay = 6000;
            this.toolTipExpectedResults.InitialDelay = 300;
            this.toolTipExpectedResults.ReshowDelay = 100;
            this.toolTipExpectedResults.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipExpectedResults_Popup);
            // 
            // frmParameter
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 138);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblParameter2Units);
            this.Controls.Add(this.lblParameter2Name);
            this.Controls.Add(this.txtParameter2Name);
            this.Controls.Add(this.lblParameter1Name);
            this.Controls.Add(this.lblParameter1Units);
            this.Controls.Add(this.txtParameter1Name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmParameter";
            this.MouseEnter += new System.EventHandler(this.frmParameter_MouseEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
