namespace ATP.Tests
{
    partial class Ethernet_Test
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.btnCloseCom = new System.Windows.Forms.Button();
            this.btnInternal_DVI = new System.Windows.Forms.Button();
            this.btnPC_Power_ON = new System.Windows.Forms.Button();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCloseCom
            // 
            this.btnCloseCom.Location = new System.Drawing.Point(530, 475);
            this.btnCloseCom.Name = "btnCloseCom";
            this.btnCloseCom.Size = new System.Drawing.Size(165, 34);
            this.btnCloseCom.TabIndex = 31;
            this.btnCloseCom.Text = "Close COM";
            this.btnCloseCom.UseVisualStyleBackColor = true;
            this.btnCloseCom.Click += new System.EventHandler(this.btnCloseCom_Click);
            // 
            // btnInternal_DVI
            // 
            this.btnInternal_DVI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInternal_DVI.Location = new System.Drawing.Point(248, 592);
            this.btnInternal_DVI.Name = "btnInternal_DVI";
            this.btnInternal_DVI.Size = new System.Drawing.Size(133, 35);
            this.btnInternal_DVI.TabIndex = 71;
            this.btnInternal_DVI.Text = "Internal PC";
            this.btnInternal_DVI.UseVisualStyleBackColor = true;
            this.btnInternal_DVI.Visible = false;
            this.btnInternal_DVI.Click += new System.EventHandler(this.btnInternal_DVI_Click);
            // 
            // btnPC_Power_ON
            // 
            this.btnPC_Power_ON.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPC_Power_ON.Location = new System.Drawing.Point(387, 592);
            this.btnPC_Power_ON.Name = "btnPC_Power_ON";
            this.btnPC_Power_ON.Size = new System.Drawing.Size(133, 35);
            this.btnPC_Power_ON.TabIndex = 72;
            this.btnPC_Power_ON.Text = "PC POWER ON";
            this.btnPC_Power_ON.UseVisualStyleBackColor = true;
            this.btnPC_Power_ON.Visible = false;
            this.btnPC_Power_ON.Click += new System.EventHandler(this.btnPC_Power_On_Click);
            // 
            // Ethernet_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Controls.Add(this.btnPC_Power_ON);
            this.Controls.Add(this.btnInternal_DVI);
            this.Controls.Add(this.btnCloseCom);
            this.Name = "Ethernet_Test";
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.Controls.SetChildIndex(this.btnCloseCom, 0);
            this.Controls.SetChildIndex(this.btnInternal_DVI, 0);
            this.Controls.SetChildIndex(this.btnPC_Power_ON, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCloseCom;
        private System.Windows.Forms.Button btnInternal_DVI;
        private System.Windows.Forms.Button btnPC_Power_ON;
    }
}
