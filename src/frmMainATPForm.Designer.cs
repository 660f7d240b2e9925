namespace ATP
{
    partial class frmMainATPForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainATPForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrintPrevie = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPrevTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnConnect = new System.Windows.Forms.ToolStripButton();
            this.btnDisconnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVideoDetection = new System.Windows.Forms.ToolStripButton();
            this.videoDetectionToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportATPTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createVersionsFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblTesterName = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPlaceOfTest = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAtpStartTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblUUTSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblEthernetServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblCurrentTest = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainerTests = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewTestsList = new System.Windows.Forms.TreeView();
            this.imageListTestsTree = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.temperature_Seven_Segment1 = new ATP.Customized_Controls.Temperature_Seven_Segment();
            this.temperature_Seven_Segment2 = new ATP.Customized_Controls.Temperature_Seven_Segment();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.lblComStatus = new System.Windows.Forms.Label();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTests)).BeginInit();
            this.splitContainerTests.Panel2.SuspendLayout();
            this.splitContainerTests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.printToolStripButton,
            this.toolStripButtonPrintPrevie,
            this.toolStripSeparator,
            this.toolStripButtonPrevTest,
            this.toolStripButtonNextTest,
            this.toolStripSeparator4,
            this.helpToolStripButton,
            this.toolStripSeparator5,
            this.btnConnect,
            this.btnDisconnect,
            this.toolStripSeparator6,
            this.btnVideoDetection,
            this.videoDetectionToolStripLabel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1008, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openToolStripButton.Text = "&Open";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printToolStripButton.Text = "&Print";
            this.printToolStripButton.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripButtonPrintPrevie
            // 
            this.toolStripButtonPrintPrevie.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrintPrevie.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrintPrevie.Image")));
            this.toolStripButtonPrintPrevie.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrintPrevie.Name = "toolStripButtonPrintPrevie";
            this.toolStripButtonPrintPrevie.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPrintPrevie.Text = "Print preview";
            this.toolStripButtonPrintPrevie.ToolTipText = "Print preview";
            this.toolStripButtonPrintPrevie.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonPrevTest
            // 
            this.toolStripButtonPrevTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrevTest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrevTest.Image")));
            this.toolStripButtonPrevTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrevTest.Name = "toolStripButtonPrevTest";
            this.toolStripButtonPrevTest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPrevTest.Text = "Previous test";
            this.toolStripButtonPrevTest.ToolTipText = "Previous test";
            this.toolStripButtonPrevTest.Click += new System.EventHandler(this.previousToolStripMenuItem_Click);
            // 
            // toolStripButtonNextTest
            // 
            this.toolStripButtonNextTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNextTest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNextTest.Image")));
            this.toolStripButtonNextTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNextTest.Name = "toolStripButtonNextTest";
            this.toolStripButtonNextTest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNextTest.Text = "Next test";
            this.toolStripButtonNextTest.ToolTipText = "Next test";
            this.toolStripButtonNextTest.Click += new System.EventHandler(this.nextToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripButton.Image")));
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Text = "About";
            this.helpToolStripButton.ToolTipText = "About";
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // btnConnect
            // 
            this.btnConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnConnect.Image")));
            this.btnConnect.ImageTransparentColor = System.Drawing.Color.White;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(23, 22);
            this.btnConnect.ToolTipText = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDisconnect.Enabled = false;
            this.btnDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("btnDisconnect.Image")));
            this.btnDisconnect.ImageTransparentColor = System.Drawing.Color.White;
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(23, 22);
            this.btnDisconnect.ToolTipText = "Disconnect";
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // btnVideoDetection
            // 
            this.btnVideoDetection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnVideoDetection.Image = ((System.Drawing.Image)(resources.GetObject("btnVideoDetection.Image")));
            this.btnVideoDetection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVideoDetection.Name = "btnVideoDetection";
            this.btnVideoDetection.Size = new System.Drawing.Size(23, 22);
            this.btnVideoDetection.Text = "toolStripButton1";
            this.btnVideoDetection.Visible = false;
            this.btnVideoDetection.Click += new System.EventHandler(this.btnVideoDetection_Click);
            // 
            // videoDetectionToolStripLabel
            // 
            this.videoDetectionToolStripLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.videoDetectionToolStripLabel.Name = "videoDetectionToolStripLabel";
            this.videoDetectionToolStripLabel.Size = new System.Drawing.Size(92, 22);
            this.videoDetectionToolStripLabel.Text = "toolStripLabel1";
            this.videoDetectionToolStripLabel.Visible = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.testToolStripMenuItem,
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1008, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.pageSetupToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(143, 6);
            // 
            // pageSetupToolStripMenuItem
            // 
            this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
            this.pageSetupToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.pageSetupToolStripMenuItem.Text = "Page Set&up";
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripMenuItem.Image")));
            this.printPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(143, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previousToolStripMenuItem,
            this.nextToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.testToolStripMenuItem.Text = "&Test";
            // 
            // previousToolStripMenuItem
            // 
            this.previousToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("previousToolStripMenuItem.Image")));
            this.previousToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.previousToolStripMenuItem.Name = "previousToolStripMenuItem";
            this.previousToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.previousToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.previousToolStripMenuItem.Text = "&Previous";
            this.previousToolStripMenuItem.Click += new System.EventHandler(this.previousToolStripMenuItem_Click);
            // 
            // nextToolStripMenuItem
            // 
            this.nextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("nextToolStripMenuItem.Image")));
            this.nextToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
            this.nextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.nextToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.nextToolStripMenuItem.Text = "&Next";
            this.nextToolStripMenuItem.Click += new System.EventHandler(this.nextToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportATPTextToolStripMenuItem,
            this.createVersionsFileToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(46, 20);
            this.toolStripMenuItem1.Text = "Tools";
            // 
            // exportATPTextToolStripMenuItem
            // 
            this.exportATPTextToolStripMenuItem.Name = "exportATPTextToolStripMenuItem";
            this.exportATPTextToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.exportATPTextToolStripMenuItem.Text = "Export ATP text";
            this.exportATPTextToolStripMenuItem.Click += new System.EventHandler(this.exportATPTextToolStripMenuItem_Click);
            // 
            // createVersionsFileToolStripMenuItem
            // 
            this.createVersionsFileToolStripMenuItem.Name = "createVersionsFileToolStripMenuItem";
            this.createVersionsFileToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.createVersionsFileToolStripMenuItem.Text = "Create config_control.ini file";
            this.createVersionsFileToolStripMenuItem.Click += new System.EventHandler(this.createVersionsFileToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblTesterName,
            this.lblPlaceOfTest,
            this.lblAtpStartTime,
            this.lblUUTSerialNumber,
            this.lblEthernetServerStatus,
            this.lblCurrentTest});
            this.statusStrip1.Location = new System.Drawing.Point(0, 682);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1008, 24);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblTesterName
            // 
            this.lblTesterName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblTesterName.Name = "lblTesterName";
            this.lblTesterName.Size = new System.Drawing.Size(80, 19);
            this.lblTesterName.Tag = "Tester name: ";
            this.lblTesterName.Text = "Tester name: ";
            // 
            // lblPlaceOfTest
            // 
            this.lblPlaceOfTest.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblPlaceOfTest.Name = "lblPlaceOfTest";
            this.lblPlaceOfTest.Size = new System.Drawing.Size(81, 19);
            this.lblPlaceOfTest.Tag = "Place of test: ";
            this.lblPlaceOfTest.Text = "Place of test: ";
            // 
            // lblAtpStartTime
            // 
            this.lblAtpStartTime.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblAtpStartTime.Name = "lblAtpStartTime";
            this.lblAtpStartTime.Size = new System.Drawing.Size(88, 19);
            this.lblAtpStartTime.Tag = "ATP start time: ";
            this.lblAtpStartTime.Text = "SFT start time: ";
            // 
            // lblUUTSerialNumber
            // 
            this.lblUUTSerialNumber.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblUUTSerialNumber.Name = "lblUUTSerialNumber";
            this.lblUUTSerialNumber.Size = new System.Drawing.Size(114, 19);
            this.lblUUTSerialNumber.Tag = "UUT serial number: ";
            this.lblUUTSerialNumber.Text = "UUT serial number: ";
            // 
            // lblEthernetServerStatus
            // 
            this.lblEthernetServerStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblEthernetServerStatus.Name = "lblEthernetServerStatus";
            this.lblEthernetServerStatus.Size = new System.Drawing.Size(130, 19);
            this.lblEthernetServerStatus.Tag = "Ethernet Server status: ";
            this.lblEthernetServerStatus.Text = "Ethernet Server status: ";
            // 
            // lblCurrentTest
            // 
            this.lblCurrentTest.Name = "lblCurrentTest";
            this.lblCurrentTest.Size = new System.Drawing.Size(500, 19);
            this.lblCurrentTest.Spring = true;
            this.lblCurrentTest.Tag = "Current test: ";
            this.lblCurrentTest.Text = "Current test: ";
            this.lblCurrentTest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // splitContainerTests
            // 
            this.splitContainerTests.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTests.Location = new System.Drawing.Point(0, 49);
            this.splitContainerTests.Name = "splitContainerTests";
            // 
            // splitContainerTests.Panel1
            // 
            this.splitContainerTests.Panel1.AutoScroll = true;
            this.splitContainerTests.Panel1.AutoScrollMinSize = new System.Drawing.Size(800, 629);
            this.splitContainerTests.Panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            // 
            // splitContainerTests.Panel2
            // 
            this.splitContainerTests.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainerTests.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainerTests.Size = new System.Drawing.Size(1008, 633);
            this.splitContainerTests.SplitterDistance = 803;
            this.splitContainerTests.TabIndex = 2;
            this.splitContainerTests.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewTestsList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(197, 629);
            this.splitContainer1.SplitterDistance = 310;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeViewTestsList
            // 
            this.treeViewTestsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewTestsList.ImageIndex = 0;
            this.treeViewTestsList.ImageList = this.imageListTestsTree;
            this.treeViewTestsList.Location = new System.Drawing.Point(0, 0);
            this.treeViewTestsList.Name = "treeViewTestsList";
            this.treeViewTestsList.SelectedImageIndex = 0;
            this.treeViewTestsList.Size = new System.Drawing.Size(197, 310);
            this.treeViewTestsList.TabIndex = 1;
            this.treeViewTestsList.DoubleClick += new System.EventHandler(this.treeViewTestsList_DoubleClick);
            // 
            // imageListTestsTree
            // 
            this.imageListTestsTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTestsTree.ImageStream")));
            this.imageListTestsTree.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListTestsTree.Images.SetKeyName(0, "NoAction.bmp");
            this.imageListTestsTree.Images.SetKeyName(1, "OK.bmp");
            this.imageListTestsTree.Images.SetKeyName(2, "Stop.bmp");
            this.imageListTestsTree.Images.SetKeyName(3, "List_Bullets.bmp");
            this.imageListTestsTree.Images.SetKeyName(4, "GoToNext.bmp");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.temperature_Seven_Segment1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.temperature_Seven_Segment2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer2, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.45454F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.45454F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090909F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(306, 315);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // temperature_Seven_Segment1
            // 
            this.temperature_Seven_Segment1.Location = new System.Drawing.Point(4, 4);
            this.temperature_Seven_Segment1.Margin = new System.Windows.Forms.Padding(4);
            this.temperature_Seven_Segment1.Name = "temperature_Seven_Segment1";
            this.temperature_Seven_Segment1.SensorText = "Sensor 1";
            this.temperature_Seven_Segment1.SensorValue = 0;
            this.temperature_Seven_Segment1.Size = new System.Drawing.Size(260, 135);
            this.temperature_Seven_Segment1.TabIndex = 8;
            // 
            // temperature_Seven_Segment2
            // 
            this.temperature_Seven_Segment2.Location = new System.Drawing.Point(4, 147);
            this.temperature_Seven_Segment2.Margin = new System.Windows.Forms.Padding(4);
            this.temperature_Seven_Segment2.Name = "temperature_Seven_Segment2";
            this.temperature_Seven_Segment2.SensorText = "Sensor 2";
            this.temperature_Seven_Segment2.SensorValue = 0;
            this.temperature_Seven_Segment2.Size = new System.Drawing.Size(260, 135);
            this.temperature_Seven_Segment2.TabIndex = 7;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 289);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.lblComStatus);
            this.splitContainer2.Size = new System.Drawing.Size(300, 23);
            this.splitContainer2.SplitterDistance = 100;
            this.splitContainer2.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "ComStatus:";
            this.label1.Visible = false;
            // 
            // lblComStatus
            // 
            this.lblComStatus.AutoSize = true;
            this.lblComStatus.Location = new System.Drawing.Point(3, -1);
            this.lblComStatus.Name = "lblComStatus";
            this.lblComStatus.Size = new System.Drawing.Size(68, 13);
            this.lblComStatus.TabIndex = 2;
            this.lblComStatus.Text = "lblComStatus";
            this.lblComStatus.Visible = false;
            // 
            // printDocument1
            // 
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // frmMainATPForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 706);
            this.Controls.Add(this.splitContainerTests);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMainATPForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New ATP";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMainATPForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMainATPForm_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainerTests.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTests)).EndInit();
            this.splitContainerTests.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previousToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainerTests;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrevTest;
        private System.Windows.Forms.ToolStripButton toolStripButtonNextTest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ImageList imageListTestsTree;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintPrevie;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripStatusLabel lblTesterName;
        private System.Windows.Forms.ToolStripStatusLabel lblPlaceOfTest;
        private System.Windows.Forms.ToolStripStatusLabel lblAtpStartTime;
        private System.Windows.Forms.ToolStripStatusLabel lblUUTSerialNumber;
        private System.Windows.Forms.ToolStripStatusLabel lblCurrentTest;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportATPTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createVersionsFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblEthernetServerStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnConnect;
        private System.Windows.Forms.ToolStripButton btnDisconnect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnVideoDetection;
        private System.Windows.Forms.ToolStripLabel videoDetectionToolStripLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeViewTestsList;
        private System.Windows.Forms.Label lblComStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Customized_Controls.Temperature_Seven_Segment temperature_Seven_Segment1;
        private Customized_Controls.Temperature_Seven_Segment temperature_Seven_Segment2;
        private System.Windows.Forms.SplitContainer splitContainer2;
    }
}
