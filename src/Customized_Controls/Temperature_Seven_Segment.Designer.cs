namespace ATP.Customized_Controls
{
    partial class Temperature_Seven_Segment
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSensorText = new System.Windows.Forms.Label();
            this.lblSensorValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSensorText
            // 
            this.lblSensorText.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSensorText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.lblSensorText.Location = new System.Drawing.Point(0, 0);
            this.lblSensorText.Name = "lblSensorText";
            this.lblSensorText.Size = new System.Drawing.Size(260, 28);
            this.lblSensorText.TabIndex = 0;
            this.lblSensorText.Text = "Sensor";
            this.lblSensorText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSensorValue
            // 
            this.lblSensorValue.BackColor = System.Drawing.Color.Black;
            this.lblSensorValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSensorValue.Font = new System.Drawing.Font("Courier New", 48F, System.Drawing.FontStyle.Bold);
            this.lblSensorValue.ForeColor = System.Drawing.Color.Lime;
            this.lblSensorValue.Location = new System.Drawing.Point(0, 28);
            this.lblSensorValue.Name = "lblSensorValue";
            this.lblSensorValue.Size = new System.Drawing.Size(260, 107);
            this.lblSensorValue.TabIndex = 1;
            this.lblSensorValue.Text = "0";
            this.lblSensorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Temperature_Seven_Segment
            // 
            this.Controls.Add(this.lblSensorValue);
            this.Controls.Add(this.lblSensorText);
            this.Name = "Temperature_Seven_Segment";
            this.Size = new System.Drawing.Size(260, 135);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSensorText;
        private System.Windows.Forms.Label lblSensorValue;
    }
}
