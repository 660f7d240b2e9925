/*
 * Drives a version-check test page whose expected versions come from the configuration-control
 * file, picked by the display type chosen in a combo box. The five-argument constructor wires the
 * combo box and stores the shared test list plus this page's index in it; every method that
 * renames the tree node depends on that pair. Init_Parameters builds one string parameter per
 * version name and, when the base flag allows, calls Load_Versions_File, which checks the file's
 * project name and fills each expected result from the section for the current display type.
 * Changing the display type reloads the file, and the extra button sends a single unburned-mode
 * command to the unit.
 */
using Configuration_Control_NS;
using SerialCommunication;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class Final_Version_Test : VersionTest
    {
        private const string UNDEFINED_STR = "Undefined";
        /// <summary>
        /// Chapter prefix for the tree node text; only the five-argument constructor assigns it.
        /// </summary>
        private readonly string TESTS_CHAPTER;
        private ComboBox displaySelectorComboBox;
        private GroupBox displaySelectorGroupBox;
        private LinkLabel linkLabel1;
        private Button cmdButton;
        public string GeneralTestName { get; }
        // Variabale members
        private string[] m_strVersionsDescriptions = null;
        /// <summary>
        /// Copied into linkLabel1.Visible once, in the five-argument constructor; while false the
        /// link label stays hidden.
        /// </summary>
        private bool m_bshowHyperLink = false;
        // constants members
        private readonly string[] VERSION_DESCRIPTIONS = new string[2] { "EITAN Versions", "NAMER Versions" };
        // Class Members
        private Display_Type m_displayType = Display_Type.EITAN;
        /// <summary>
        /// Shared list of test pages held by the caller; with m_testsListIndex it locates the entry
        /// whose Tree_Node this page renames.
        /// </summary>
        private List<GeneralTestForm> m_arTestsList = null;
        /// <summary>
        /// Stays -1 unless the five-argument constructor sets it; every tree-node rename indexes
        /// m_arTestsList with it, so it must be a valid index there.
        /// </summary>
        private int m_testsListIndex = -1;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets only the name; chapter, test list and index keep their defaults, and the combo box
        /// handler is not attached.
        /// </summary>
        public Final_Version_Test(string generalTestName) : base(generalTestName)
        {
            InitializeComponent();
            GeneralTestName = generalTestName;
        }

        public Final_Version_Test(Configuration_Control_Manager configuration_Control_Manager, string testsChapter, string generalTestName, List<GeneralTestForm> testsList, int testsListIndex)
        {
            InitializeComponent();
            TESTS_CHAPTER = testsChapter;
            GeneralTestName = generalTestName;
            SetConfigurationControlManager(configuration_Control_Manager);
            m_arTestsList = testsList;
            m_testsListIndex = testsListIndex;
            VersionDescription = "Shoham - Final Versions";
            // The name stays "... - Undefined" until Load_Versions_File finishes without error.
            m_strTestName = generalTestName + " - Undefined";
            // Init Display Type Selector ComboBox
            displaySelectorComboBox.Items.Clear();
            // Items are the enum names in declaration order, so a combo index equals the enum's
            // integer value; the casts here and in comboBox1_SelectedIndexChanged rely on the enum
            // values running 0, 1, ... in that order.
            displaySelectorComboBox.Items.AddRange(Enum.GetNames(typeof(Display_Type)));
            displaySelectorComboBox.SelectedIndex = (int)m_displayType;
            linkLabel1.Links.Clear();
            linkLabel1.Links.Add(0, linkLabel1.Text.Length, @"f:\projects\17\16_Namer2 (integ)\Software_VDD_Send_To_Customer\VDDs_for_archive\1717_SHOHAM\FRIMWARE KIT\ATP");
            linkLabel1.Visible = m_bshowHyperLink;
            // Attached after SelectedIndex is set, so the initial selection does not load the
            // versions file from inside the constructor.
            displaySelectorComboBox.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            m_strStartButtonText = "קרא גירסאות";
            cmdButton.Text = "Set to Unburned Mode";
            cmdButton.Width = btnStartTest.Width;
            cmdButton.Height = btnStartTest.Height;
        }

        /// <summary>
        /// Re-enters itself through Invoke when called off the UI thread, because the tree node
        /// belongs to a control.
        /// </summary>
        private void UpdateTestNodeText()
        {
            if (InvokeRequired)
                Invoke(new InvokeDelegateVoid(UpdateTestNodeText));
            else
            {
                // Example: chapter "3", TestNumber 2 and name "X - Undefined" give "3.2 X -
                // Undefined".
                m_arTestsList[m_testsListIndex].Tree_Node.Text = TESTS_CHAPTER + "." + m_arTestsList[m_testsListIndex].TestNumber + " " + m_strTestName;
            }
        }

        /// <summary>
        /// Setting SelectedIndex raises the combo box handler only when the index actually changes,
        /// and that handler reloads the versions file; picking the type already shown renames the
        /// node but loads nothing.
        /// </summary>
        public void UpdateTestControlByDisplayType(Display_Type unitType)
        {
            m_displayType = unitType;
            m_arTestsList[m_testsListIndex].Tree_Node.Text = TESTS_CHAPTER + "." + m_arTestsList[m_testsListIndex].TestNumber + " " + GeneralTestName + " - " + m_displayType.ToString();
            displaySelectorComboBox.SelectedIndex = (int)m_displayType;
        }

        /// <summary>
        /// Any failure is reported in a message box and not rethrown, leaving m_bVersionsLoaded
        /// untouched and the name at "... - Undefined".
        /// </summary>
        protected override void Load_Versions_File()
        {
            try
            {
                // clear test name re display type
                m_strTestName = GeneralTestName + " - Undefined";
                // load the configuration control file
                string strVersionsFileName = Application.StartupPath;
                // Ensures a trailing separator so that appending the file name yields a path
                // inside the startup folder.
                if (!strVersionsFileName.EndsWith(Path.DirectorySeparatorChar.ToString())) strVersionsFileName += Path.DirectorySeparatorChar.ToString();
                if (!File.Exists(strVersionsFileName + VersionTest_Base.VERSIONS_FILE_NAME)) throw new Exception("Can't find the file '" + VersionTest_Base.VERSIONS_FILE_NAME + "'.");
                m_configuration_Control_Manager.LoadConfigControlFile();
                string project_Name = frmMainATPForm.PROJECT_NAME;
                // A multi-unit setup expects the project name "SHOHAM" in the file in place of
                // PROJECT_NAME.
                if (frmMainATPForm.MULTI_UNIT_ATP) project_Name = "SHOHAM";
                if (m_configuration_Control_Manager.GetParameterValue("ATL_DOC_DATA", VERSIONS_PROJECT_NAME) != project_Name) throw new Exception("The file '" + VersionTest_Base.VERSIONS_FILE_NAME + "' is not a '" + project_Name + $"' {Configuration_Control.Configuration_Control_Data.FILENAME} file!");
                string strVersionsSection = "";
                // Any display type other than the first one reads the second section.
                if (m_displayType == Display_Type.EITAN) strVersionsSection = "VERSIONS_LIST.EITAN";
                else strVersionsSection = "VERSIONS_LIST.NAMER";
                // Parameter i matches version name i, which holds only if Init_Parameters built
                // m_arParameters from the same names in the same order.
                for (int i = 0; i < m_arVersionsNames_Base.Length; i++)
                {
                    string strVersion = m_configuration_Control_Manager.GetParameterValue(strVersionsSection, m_arVersionsNames_Base[i]);
                    // Case-insensitive check; the first unset version stops the loop, so
                    // parameters before it keep their new expected values while later ones keep
                    // their old ones.
                    if (strVersion.ToLower() == VERSIONS_VERSION_NOT_SET_YET.ToLower()) throw new Exception("'" + m_arVersionsNames_Base[i] + "' version is not set!");
                    m_arParameters[i].paramExpectedResultPrint = strVersion;
                }
                // set the versions flag
                m_bVersionsLoaded = true;
                // set the test name
                m_strTestName = GeneralTestName + " - " + m_displayType.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while trying to load versions file for '" + TestName + "'!" + Environment.NewLine + Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Runs on success and failure alike, so the node shows either the display type or
                // "Undefined"; only the upper bound of the index is checked.
                if (m_testsListIndex < m_arTestsList.Count) UpdateTestNodeText();
            }
        }

        protected override bool Init_Parameters(string[] versionsDescriptions, string[] VersionsNames)
        {
            bool bRes = false;
            try
            {
                // for each parameter init the parameter
                m_strVersionsDescriptions = versionsDescriptions;
                // Cloned so later changes to the caller's array do not alter the names used to
                // index parameters.
                m_arVersionsNames_Base = (string[])VersionsNames.Clone();
                // Cleared first so a repeated call does not append a second set of parameters.
                m_arParameters.Clear();
                for (int i = 0; i < m_arVersionsNames_Base.Length; i++)
                {
                    ParameterStruct arParameter = new ParameterStruct(m_arVersionsNames_Base[i]);
                    arParameter.ParamIsStringParam = true;
                    // Each parameter is a string whose expected value is shown for comparison, and
                    // it takes no part in the pass/fail result.
                    arParameter.UseAsPassFailParameter = false;
                    m_arParameters.Add(arParameter);
                }
                if (m_b_Load_Versions_At_Initialize)
                {
                    // read the versions file and set the parameters
                    Load_Versions_File();
                }
                // True even when Load_Versions_File failed, since that method catches and reports
                // its own errors.
                bRes = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while trying to load the config_control.ini for '" + TestName + "'!" + Environment.NewLine + Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bRes;
        }

        public override void InitializeTest()
        {
            base.InitializeTest();
            displaySelectorGroupBox.Visible = true;
            // Places the selector 30 pixels under panel1 and the command button 50 pixels under
            // the selector.
            displaySelectorGroupBox.Top = panel1.Bottom + 30;
            displaySelectorGroupBox.Left = panelTestText.Left;
            cmdButton.Left = displaySelectorGroupBox.Left;
            cmdButton.Top = displaySelectorGroupBox.Bottom + 50;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_displayType = (Display_Type)displaySelectorComboBox.SelectedIndex;
            // This text has no chapter prefix; Load_Versions_File rewrites the node with the
            // prefix in its finally block.
            m_arTestsList[m_testsListIndex].Tree_Node.Text = GeneralTestName + " - " + m_displayType.ToString();
            // read the versions file and set the parameters
            Load_Versions_File();
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the link data only when it is a string, handing it to the shell to open.
            if (e.Link.LinkData is string target)
            {
                // The LinkData property contains the directory path

                // Open the directory or execute the target file
                Process.Start(target);
            }
        }

        #region Component Designer generated code

        private void cmdButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled during the send so it cannot be clicked again, and re-enabled in
                // finally even if the send throws.
                cmdButton.Enabled = false;
                ComError ret;
                SendBcomMessage(GeneralTestForm.COM_SET_TO_UNBURNED_MODE, true, out ret);
                if (ret != ComError.NoError) throw new Exception("Communication error: " + ret.ToString());
            }
            catch (Exception ex)
            {
                ShowErrorMessageBox(ex.Message);
            }
            finally
            {
                cmdButton.Enabled = true;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container only on explicit disposal, then lets the base release
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.displaySelectorComboBox = new System.Windows.Forms.ComboBox();
            this.displaySelectorGroupBox = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.cmdButton = new System.Windows.Forms.Button();
            this.groupBoxTestResult.SuspendLayout();
            this.panelTestText.SuspendLayout();
            this.displaySelectorGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // displaySelectorComboBox
            // 
            this.displaySelectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.displaySelectorComboBox.FormattingEnabled = true;
            this.displaySelectorComboBox.Location = new System.Drawing.Point(22, 54);
            this.displaySelectorComboBox.Name = "displaySelectorComboBox";
            this.displaySelectorComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.displaySelectorComboBox.Size = new System.Drawing.Size(171, 24);
            this.displaySelectorComboBox.TabIndex = 31;
            // 
            // displaySelectorGroupBox
            // 
            this.displaySelectorGroupBox.Controls.Add(this.linkLabel1);
            this.displaySelectorGroupBox.Controls.Add(this.displaySelectorComboBox);
            this.displaySelectorGroupBox.Location = new System.Drawing.Point(557, 66);
            this.displaySelectorGroupBox.Name = "displaySelectorGroupBox";
            this.displaySelectorGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.displaySelectorGroupBox.Size = new System.Drawing.Size(200, 107);
            this.displaySelectorGroupBox.TabIndex = 32;
            this.displaySelectorGroupBox.TabStop = false;
            this.displaySelectorGroupBox.Text = "בחירת סוג צג";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(19, 18);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.linkLabel1.Size = new System.Drawing.Size(69, 16);
            this.linkLabel1.TabIndex = 33;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Pack Link:";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
            // 
            // cmdButton
            // 
            this.cmdButton.AutoSize = true;
            this.cmdButton.Location = new System.Drawing.Point(352, 166);
            this.cmdButton.Name = "cmdButton";
            this.cmdButton.Size = new System.Drawing.Size(75, 26);
            this.cmdButton.TabIndex = 33;
            this.cmdButton.Text = "button1";
            this.cmdButton.UseVisualStyleBackColor = true;
            this.cmdButton.Click += new System.EventHandler(this.cmdButton_Click);
            // 
            // Final_Version_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdButton);
            this.Controls.Add(this.displaySelectorGroupBox);
            this.Name = "Final_Version_Test";
            this.Controls.SetChildIndex(this.displaySelectorGroupBox, 0);
            this.Controls.SetChildIndex(this.panelTestText, 0);
            this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
            this.Controls.SetChildIndex(this.lblTestNote, 0);
            this.Controls.SetChildIndex(this.lblParametersList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
            this.Controls.SetChildIndex(this.cmdButton, 0);
            this.groupBoxTestResult.ResumeLayout(false);
            this.groupBoxTestResult.PerformLayout();
            this.panelTestText.ResumeLayout(false);
            this.panelTestText.PerformLayout();
            this.displaySelectorGroupBox.ResumeLayout(false);
            this.displaySelectorGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
