namespace ATP
{
    partial class frmGeneralInformation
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
            this.lblProject = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.lblTesterName = new System.Windows.Forms.Label();
            this.txtTesterName = new System.Windows.Forms.TextBox();
            this.lblPlaceOfTest = new System.Windows.Forms.Label();
            this.cmbPlaceOfTest = new System.Windows.Forms.ComboBox();
            this.lblUnitType = new System.Windows.Forms.Label();
            this.cmbUnitType = new System.Windows.Forms.ComboBox();
            this.lblComPort = new System.Windows.Forms.Label();
            this.cmbComPort = new System.Windows.Forms.ComboBox();
            this.groupBoxLink = new System.Windows.Forms.GroupBox();
            this.rbSerial = new System.Windows.Forms.RadioButton();
            this.rbEthernet = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(12, 15);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(60, 13);
            this.lblProject.TabIndex = 0;
            this.lblProject.Text = "Project:";
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new System.Drawing.Point(12, 48);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(100, 13);
            this.lblSerialNumber.TabIndex = 1;
            this.lblSerialNumber.Text = "UUT serial number:";
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new System.Drawing.Point(150, 45);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new System.Drawing.Size(240, 20);
            this.txtSerialNumber.TabIndex = 2;
            // 
            // lblTesterName
            // 
            this.lblTesterName.AutoSize = true;
            this.lblTesterName.Location = new System.Drawing.Point(12, 78);
            this.lblTesterName.Name = "lblTesterName";
            this.lblTesterName.Size = new System.Drawing.Size(70, 13);
            this.lblTesterName.TabIndex = 3;
            this.lblTesterName.Text = "Tester name:";
            // 
            // txtTesterName
            // 
            this.txtTesterName.Location = new System.Drawing.Point(150, 75);
            this.txtTesterName.Name = "txtTesterName";
            this.txtTesterName.Size = new System.Drawing.Size(240, 20);
            this.txtTesterName.TabIndex = 4;
            // 
            // lblPlaceOfTest
            // 
            this.lblPlaceOfTest.AutoSize = true;
            this.lblPlaceOfTest.Location = new System.Drawing.Point(12, 108);
            this.lblPlaceOfTest.Name = "lblPlaceOfTest";
            this.lblPlaceOfTest.Size = new System.Drawing.Size(72, 13);
            this.lblPlaceOfTest.TabIndex = 5;
            this.lblPlaceOfTest.Text = "Place of test:";
            // 
            // cmbPlaceOfTest
            // 
            this.cmbPlaceOfTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlaceOfTest.Location = new System.Drawing.Point(150, 105);
            this.cmbPlaceOfTest.Name = "cmbPlaceOfTest";
            this.cmbPlaceOfTest.Size = new System.Drawing.Size(240, 21);
            this.cmbPlaceOfTest.TabIndex = 6;
            // 
            // lblUnitType
            // 
            this.lblUnitType.AutoSize = true;
            this.lblUnitType.Location = new System.Drawing.Point(12, 138);
            this.lblUnitType.Name = "lblUnitType";
            this.lblUnitType.Size = new System.Drawing.Size(55, 13);
            this.lblUnitType.TabIndex = 7;
            this.lblUnitType.Text = "Unit type:";
            // 
            // cmbUnitType
            // 
            this.cmbUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnitType.Items.AddRange(new object[] {
            "Shoham without I7",
            "Shoham with I7"});
            this.cmbUnitType.Location = new System.Drawing.Point(150, 135);
            this.cmbUnitType.Name = "cmbUnitType";
            this.cmbUnitType.Size = new System.Drawing.Size(240, 21);
            this.cmbUnitType.TabIndex = 8;
            // 
            // lblComPort
            // 
            this.lblComPort.AutoSize = true;
            this.lblComPort.Location = new System.Drawing.Point(12, 168);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(56, 13);
            this.lblComPort.TabIndex = 9;
            this.lblComPort.Text = "COM port:";
            // 
            // cmbComPort
            // 
            this.cmbComPort.Location = new System.Drawing.Point(150, 165);
            this.cmbComPort.Name = "cmbComPort";
            this.cmbComPort.Size = new System.Drawing.Size(240, 21);
            this.cmbComPort.TabIndex = 10;
            // 
            // groupBoxLink
            // 
            this.groupBoxLink.Controls.Add(this.rbSerial);
            this.groupBoxLink.Controls.Add(this.rbEthernet);
            this.groupBoxLink.Location = new System.Drawing.Point(12, 195);
            this.groupBoxLink.Name = "groupBoxLink";
            this.groupBoxLink.Size = new System.Drawing.Size(378, 50);
            this.groupBoxLink.TabIndex = 11;
            this.groupBoxLink.TabStop = false;
            this.groupBoxLink.Text = "Link";
            // 
            // rbSerial
            // 
            this.rbSerial.AutoSize = true;
            this.rbSerial.Checked = true;
            this.rbSerial.Location = new System.Drawing.Point(15, 20);
            this.rbSerial.Name = "rbSerial";
            this.rbSerial.Size = new System.Drawing.Size(51, 17);
            this.rbSerial.TabIndex = 0;
            this.rbSerial.TabStop = true;
            this.rbSerial.Text = "Serial";
            // 
            // rbEthernet
            // 
            this.rbEthernet.AutoSize = true;
            this.rbEthernet.Location = new System.Drawing.Point(138, 20);
            this.rbEthernet.Name = "rbEthernet";
            this.rbEthernet.Size = new System.Drawing.Size(120, 17);
            this.rbEthernet.TabIndex = 1;
            this.rbEthernet.Text = "Ethernet";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(234, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            // 
            // frmGeneralInformation
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 297);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.lblTesterName);
            this.Controls.Add(this.txtTesterName);
            this.Controls.Add(this.lblPlaceOfTest);
            this.Controls.Add(this.cmbPlaceOfTest);
            this.Controls.Add(this.lblUnitType);
            this.Controls.Add(this.cmbUnitType);
            this.Controls.Add(this.lblComPort);
            this.Controls.Add(this.cmbComPort);
            this.Controls.Add(this.groupBoxLink);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeneralInformation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "General information";
            this.groupBoxLink.ResumeLayout(false);
            this.groupBoxLink.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.TextBox txtSerialNumber;
        private System.Windows.Forms.Label lblTesterName;
        private System.Windows.Forms.TextBox txtTesterName;
        private System.Windows.Forms.Label lblPlaceOfTest;
        private System.Windows.Forms.ComboBox cmbPlaceOfTest;
        private System.Windows.Forms.Label lblUnitType;
        private System.Windows.Forms.ComboBox cmbUnitType;
        private System.Windows.Forms.Label lblComPort;
        private System.Windows.Forms.ComboBox cmbComPort;
        private System.Windows.Forms.GroupBox groupBoxLink;
        private System.Windows.Forms.RadioButton rbSerial;
        private System.Windows.Forms.RadioButton rbEthernet;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
