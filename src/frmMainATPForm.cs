/*
 * Runs the main acceptance-test window. Tests_Definition fills m_arTestsList with test pages and
 * mirrors it in a tree whose nodes carry each test's list index, and m_nCurrentTest picks the page
 * on show; every switch unloads, unmarks and hides the old page before it loads, marks and shows
 * the new one. Load and New gather run details in a dialog and load config_control.ini for the
 * chosen unit type, where a failure locks test switching. They then open the COM port, the
 * optional TCP server and the UUT monitor. Results are saved to and loaded from XML keyed by test
 * name, and printing resumes across pages through shared cursor fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Diagnostics;
using ATP.Tests;
using ATP.Customized_Controls;
using Configuration_Control_NS;
using ATP.Configuration_Control;
using ATP.UUT_Monitoring;
using System.Threading;
using TCP_SERVER;


namespace ATP
{
    public partial class frmMainATPForm : Form
    {


        #region <<------------ Constants ------------>>

        /// <summary>
        /// Engine version passed to the About dialog next to m_strFull_ATP_Version. Unlike that
        /// per-run version, it is a compile-time constant and is never read from
        /// config_control.ini.
        /// </summary>
        public const string ATP_ENGINE_VER = "3.5";

        /// <summary>
        /// Location given to every test page before the page is docked to fill the left panel.
        /// InitializeTests resets it to (0,0) on each rebuild, so all pages share one origin and
        /// only visibility tells them apart.
        /// </summary>
        private Point m_ptTestsLocation;

        // TreeViewNodeImageIndex
        public const int TREE_IMAGE_NO_ACTION = 0;
        /// <summary>
        /// Indices into imageListTestsTree. They must follow the key order set in the designer: 0
        /// NoAction, 1 OK, 2 Stop, 3 List_Bullets, 4 GoToNext. Reordering the image list without
        /// changing these constants shows the wrong icon.
        /// </summary>
        public const int TREE_IMAGE_PASS = 1;
        public const int TREE_IMAGE_FAIL = 2;
        /// <summary>
        /// Used for the root "Test list" node as both its normal and its selected image, so the
        /// root keeps the same icon when clicked.
        /// </summary>
        public const int TREE_IMAGE_LIST = 3;
        public const int TREE_IMAGE_CURRENT_TEST = 4;
        //

        public const int COLUMN_TEXT_SPACE = 5;
        /// <summary>
        /// Number of free print lines that must remain under a group header before the first test
        /// of that group may start on the same page. With fewer lines, PrintPage ends the page and
        /// sets m_bSkipFatherPrint, so the header is not printed again on the next page.
        /// </summary>
        public const int MINIMUM_FREE_HEIGHT_FOR_PRINTING_NEW_TEST = 4;

        /// <summary>
        /// ATL document number, one space, then the ATL revision; built in Load_ATP_Sub_Version_INI
        /// and printed in every page title. For unit type None it is only ATL_DOCUMENT_NUMBER,
        /// without a revision.
        /// </summary>
        public  string m_strFull_ATL_Revision;

        // <<------- Multi Unit SFT -------
        public static string m_strSerialNumber = "";
        /// <summary>
        /// Port name from the general-information dialog. It is replaced when the operator picks
        /// another port in frmChooseCOM after a failed open, so OpenCom always retries with the
        /// latest choice. It is public and static, like m_strSerialNumber above, so it can be read
        /// without a form instance.
        /// </summary>
        public static string m_strComPort = "";


        #endregion

        #region <<------------ Members ------------>>


        /// <summary>
        /// Printed in the page title as the document number. It stays "????" until
        /// Load_ATP_Sub_Version_INI reads ATP_Doc_No from config_control.ini, and it is not reset
        /// by New.
        /// </summary>
        public string Atp_Document_Number { get;private set; } = "????";


        /// <summary>
        /// The label texts describe the current state. The two tooltip texts below describe what
        /// the next click does, so EnableVideoDetection pairs each state with the opposite tooltip:
        /// the activated label goes with the deactivate tooltip.
        /// </summary>
        private const string VIDEO_DETECTION_ACTIVATED_TEXT = "Video Detection is Activated";
        private const string VIDEO_DETECTION_DEACTIVATED_TEXT = "Video Detection is Deactivated";

        private const string ACTIVATED_VIDEO_DETECTION_TEXT = "Activated Video Detection";
        private const string DEACTIVATED_VIDEO_DETECTION_TEXT = "Deactivated Video Detection";

        /// <summary>
        /// Text shown in lblComStatus before the UUT monitor reports its first result. It is set
        /// again in black each time a new monitor is created.
        /// </summary>
        private const string IDLE_COMMUNICATION_STR = "idle";

        

        /// <summary>
        /// Win32 SendMessage import, declared with the list-view header and set-font message codes
        /// that follow.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// LVM_FIRST (0x1000) plus 31, which is LVM_GETHEADER: the list-view message that returns
        /// the handle of the header control.
        /// </summary>
        private const int LVM_GETHEADER = 0x1000 + 31;
        private const int WM_SETFONT = 0x0030;


        /// <summary>
        /// Last key code seen by the form. KeyPreview, set in the designer, makes the form get
        /// KeyDown before the focused control, so keys pressed inside a test page land here too.
        /// Get_Last_Pressed_Keys reads and clears it, so each press is consumed once.
        /// </summary>
        private static Keys m_nLastKey = Keys.None;
        /// <summary>
        /// Lock for m_nLastKey, so the read-and-clear in Get_Last_Pressed_Keys cannot interleave
        /// with the write done in KeyDown.
        /// </summary>
        private static readonly object m_ThreadLock_LastKey = new object();



        /// <summary>
        /// Copied from the dialog and pushed to GeneralTestForm.m_bEthernetConnection. On New, its
        /// previous value decides whether the TCP server must be started (serial to Ethernet) or
        /// stopped (Ethernet to serial).
        /// </summary>
        public bool m_bEthernetConnection = false;
        

        /// <summary>
        /// Tester and place are shown in the status strip and printed in the page title. They are
        /// saved as the TeterName and PlaceOfTest elements and restored from them on open.
        /// </summary>
        private String m_strTesterName = "";
        private String m_strPlaceOfTest = "";

        /// <summary>
        /// Positions in m_arTestsList of tests that derive from NewVersionTest_Base; filled by
        /// Tests_Definition. The versions-file code casts the entries back to NewVersionTest_Base,
        /// so every index added here must point at such a test. Cleared and rebuilt with the tests
        /// so the indices stay valid.
        /// </summary>
        private List<int> m_Version_Test_Index = new List<int>();
        /// <summary>
        /// Position of the final-versions test. On open, element 0 identifies the test whose lookup
        /// is retried with a display-type suffix when the plain name is not found.
        /// </summary>
        private List<int> m_Final_Version_Test_Index = new List<int>();

        /// <summary>
        /// Mirrors the Enabled state of the next and previous controls. The tree cannot be disabled
        /// the same way, so its double-click handler reads this flag instead.
        /// </summary>
        private bool m_bEnableTestSwitch = true;

        /// <summary>
        /// While true, EnableTestSwitch returns at once and switching stays as it was. So to lock,
        /// call EnableTestSwitch(false) before setting this; to unlock, clear it before
        /// EnableTestSwitch(true). In the reverse order, the controls keep the wrong state.
        /// </summary>
        private bool m_bATP_Locked = false;

        /// <summary>
        /// Group node at which header printing ran out of room. The next PrintFatherNode call
        /// resumes from it instead of climbing from the test node again; it is cleared once the
        /// header chain finishes.
        /// </summary>
        private TreeNode m_treeNodeCurentFatherPrinting = null;
        /// <summary>
        /// Set when a group header fit on a page but the first test under it did not. The next page
        /// then starts that test without printing the header again, and the flag clears as that
        /// test is reached.
        /// </summary>
        private bool m_bSkipFatherPrint = false;


        /// <summary>
        /// Start time of the run. NewATP resets it, and opening a file restores it from the saved
        /// Ticks. It is shown in the status strip and page title and saved in the file.
        /// </summary>
        private DateTime m_ATP_StartTime = DateTime.Now;
        
       
        /// <summary>
        /// Ordered test pages. A test's position here is also its List_Index and the integer Tag of
        /// its tree node, so the tree, next/previous, saving and printing all share one index
        /// space.
        /// </summary>
        private List<GeneralTestForm> m_arTestsList = new List<GeneralTestForm>();
        /// <summary>
        /// Position of the visible test in m_arTestsList. It is 0-based but shown 1-based: position
        /// 4 of 30 tests reads "5/30" in the status strip.
        /// </summary>
        private int m_nCurrentTest = 0;
        /// <summary>
        /// Root "Test list" node. Every test and group node hangs below it, and the print code
        /// treats it as the upper limit when climbing to group headers.
        /// </summary>
        private TreeNode m_TreeNodeTests = null;
        /// <summary>
        /// Bold version of the tree font. It is created on the first mark and then reused for every
        /// later mark, so only one Font object is made per form.
        /// </summary>
        private Font m_fntMarkedTest = null;

        /// <summary>
        /// Page settings, printer settings and the dialog are shared by page setup, preview and
        /// print, so a printer picked in page setup carries over to both.
        /// </summary>
        private System.Drawing.Printing.PageSettings pgSettings = new System.Drawing.Printing.PageSettings();
        private System.Drawing.Printing.PrinterSettings prtSettings = new System.Drawing.Printing.PrinterSettings();
        private PageSetupDialog pageSetupDialog = new PageSetupDialog();
        /// <summary>
        /// 1-based number of the page being produced, drawn as "Page: N of M". It is advanced only
        /// when another page follows.
        /// </summary>
        private int m_nCurPagePrint = 1;
        /// <summary>
        /// Page total counted by a dry run before preview or print, so that each real page can show
        /// "of M".
        /// </summary>
        private int m_nTotalPagePrint = 0;
        /// <summary>
        /// Copied from e.HasMorePages at the end of each PrintPage call; it is the loop condition
        /// of the dry run.
        /// </summary>
        private bool m_bHasMorePages = true;
        /// <summary>
        /// Index of the next test to print. It advances only after a test prints completely, so a
        /// test split across pages resumes on the next PrintPage call.
        /// </summary>
        private int m_nCurTestPrint = 1;

        /// <summary>
        /// Path of the last save. Null makes Save fall through to Save As; NewATP clears it so a
        /// new run never overwrites the previous file without asking.
        /// </summary>
        private String m_strSaveFileName = null;

        /// <summary>
        /// Version string written into and compared against .atp files. It starts as ATP_VERSION
        /// and is replaced from config_control.ini or reset to ATP_VERSION for unit type None.
        /// </summary>
        public String m_strFull_ATP_Version = ATP_VERSION;


        /// <summary>
        /// Reads and writes config_control.ini. It stays null if its constructor threw in
        /// Load_Configuration_Control_Data.
        /// </summary>
        Configuration_Control_Manager m_configuration_Control_Manager = null;


        /// <summary>
        /// Drives the two seven-segment controls. Index 0 is the first display and index 1 the
        /// second, matching the order of m_agents.
        /// </summary>
        private AgentSevenSegmentUpdater m_agentSevenSegmentUpdater = null;
        /// <summary>
        /// Name and last value for each sensor. Both start at UUT_Monitor.NO_READING, which the
        /// displays show as reset.
        /// </summary>
        private List <Agent> m_agents = null;

        /// <summary>
        /// A new monitor is created at each run start; it reads GeneralTestForm.m_SerialCom and
        /// reports through UpdateSensorEntry and UpdateCommuncationStatus.
        /// </summary>
        private UUT_Monitor m_uUT_Monitor = null;

        /// <summary>
        /// Toggled by the video-detection button. EnableVideoDetection applies it to every test
        /// whose VideoTestId is not -1.
        /// </summary>
        public bool m_bVideoDetectionactivated = false;

        #endregion


        #region <<------------ Static Members  ------------>>
        // <<----------- Multi Unit Members ----------->>
        public static Unit_Type m_Unit_Type = Unit_Type.None;

        #endregion

        #region <<------------ Constructors ------------>>
        /// <summary>
        /// Initialize and show ATP form
        /// </summary>
        public frmMainATPForm()
        {

            // Must run first, because every call below reaches controls that this creates.
            InitializeComponent();

            // Loaded before Load runs Tests_Definition, which hands this manager to the version
            // tests.
            Load_Configuration_Control_Data();
            // While m_Unit_Type is None, PROJECT_NAME is an empty string; with MULTI_UNIT_ATP
            // true, the multi-unit name replaces it in the title.
            String strTitle = PROJECT_NAME;
            if (MULTI_UNIT_ATP) 
                strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
            this.Text = strTitle + " SFT    ver. " + ATP_VERSION;

            // Only the test-page panel follows ATP_RIGHT_TO_LEFT. The designer fixes Panel2, which
            // holds the tree and sensors, to left-to-right.
            if (ATP_RIGHT_TO_LEFT)
                splitContainerTests.Panel1.RightToLeft = RightToLeft.Yes;
            else
                splitContainerTests.Panel1.RightToLeft = RightToLeft.No;

      

            // Replaces the designer's 1008x706 client size with a 1280x980 outer size.
            this.Width = 1280;
            this.Height = 980;

            // Replaces the designer's 800x629 scroll extent, so Panel1 shows scroll bars once it
            // is narrower than 1004 or shorter than 860 pixels.
            splitContainerTests.Panel1.AutoScrollMinSize = new Size(1004, 860);


            // Creates the TCP server and its callbacks without starting it; Strart_Etherner_Server
            // starts it only if the dialog selects Ethernet.
            Init_Etherner_Server();

            // Sets the label and button to the deactivated state. The test list is still empty
            // here, so no test is touched until InitializeTests calls this again.
            EnableVideoDetection(false);

            // Must follow InitializeComponent, because it binds the two seven-segment controls
            // created there.
            InitializeTemperaturesTable();

        }

        /// <summary>
        /// Binds two sensor entries to the two seven-segment controls in the same order, so sensor
        /// index 0 drives the first display and index 1 the second; UpdateSensorEntry relies on
        /// this mapping. The displays start green and reset, with the status label at idle.
        /// </summary>
        private void InitializeTemperaturesTable()
        {
            
            m_agents = new List<Agent>
                {
                    new Agent("GX Sensor[°C]",UUT_Monitor.NO_READING),
                    new Agent("PCB Sensor[°C]",UUT_Monitor.NO_READING)
                };


            m_agentSevenSegmentUpdater = new AgentSevenSegmentUpdater(new []{temperature_Seven_Segment1,temperature_Seven_Segment2});

            // Pushes the initial NO_READING values into the displays before any reading arrives.
            m_agentSevenSegmentUpdater.UpdateAll(m_agents);
            
            m_agentSevenSegmentUpdater.UpdateAllSensorColors(Sensors_Colors.GREEN);

            // ResetSensors is called again at Load and on New to clear any display state left from
            // an earlier run.
            m_agentSevenSegmentUpdater.ResetSensors();
            lblComStatus.Text = IDLE_COMMUNICATION_STR;
        }


        /// <summary>
        /// Callback given to UUT_Monitor. It may be called off the UI thread, so it re-invokes
        /// itself on the UI thread before it touches lblComStatus. true shows green "Valid", false
        /// shows red "Invalid".
        /// </summary>
        private void UpdateCommuncationStatus(bool bValid)
        {
          
            if (this.InvokeRequired)
            {
                // Control.Invoke is synchronous, so the caller waits until the UI thread has run
                // the update.
                this.Invoke(new InvokeMethodUUT_UpdateCommuncationStatus(UpdateCommuncationStatus), new object[] { bValid });
            }
            else
            {
                if (bValid)
                {
                    lblComStatus.Text = "Valid Communication";
                    lblComStatus.ForeColor = Color.Green;
                }
                else
                {
                    lblComStatus.Text = "Invalid  Communication";
                    lblComStatus.ForeColor = Color.Red;
                }
            }

        }

        /// <summary>
        /// Updates the sensor entry (value on Seven Segment and sensor indicator)
        /// </summary>
        /// <param name="parameters">object[] with fixed structure of 2 parameters: 1) int Index , 2) int value of changed sensor. In case the sensor is being reset the second parameter has to be -127 </param>
        private void UpdateSensorEntry(object[] parameters)
        {

            // Same re-invoke pattern as UpdateCommuncationStatus. The array must hold exactly two
            // boxed ints, an index and a value; any other boxed type makes the casts below throw.
            if (this.InvokeRequired)
            {
                // The parameters array is wrapped in a new object[] so that Invoke passes it as
                // one argument instead of spreading its two elements into two arguments.
                this.Invoke(new Action<object[]>(this.UpdateSensorEntry), new object[] { parameters });
            }
            else
            {

                // Index selects the display: 0 for the first seven-segment control and 1 for the
                // second, matching m_agents.
                int index = (int)parameters[0];

                int sensorValue = (int)parameters[1];
                // A value equal to NO_READING resets the display instead of showing a number. For
                // example, (1, NO_READING) clears the second display, while (0, 42) shows 42 on
                // the first.
                if (sensorValue == UUT_Monitor.NO_READING)
                {
                    m_agentSevenSegmentUpdater.ResetSensor(index);
                    
                }
                else
                { 
                    m_agentSevenSegmentUpdater.UpdateValue(index, sensorValue);
                }
            }


        }




        /// <summary>
        /// Resets the status label to idle in black and creates a new monitor bound to the shared
        /// serial port. In both Load and New it runs after OpenCom.
        /// </summary>
        private void InitializeUutMonitor()
        {
            lblComStatus.ForeColor = Color.Black;
            lblComStatus.Text = IDLE_COMMUNICATION_STR;

            

            // The two callbacks are passed as method groups and marshal themselves to the UI
            // thread when called.
            m_uUT_Monitor = new UUT_Monitor(GeneralTestForm.m_SerialCom, UpdateSensorEntry, UpdateCommuncationStatus);
           
        }
      
        /// <summary>
        /// Does nothing while no monitor has been created.
        /// </summary>
        private void StartUutMonitor()
        {
            if (m_uUT_Monitor!=null)
                m_uUT_Monitor.RunMonitor();
        }
        /// <summary>
        /// New calls this before creating a new monitor, so the old monitor stops before the serial
        /// port is closed and reopened.
        /// </summary>
        private void StopUutMonitor()
        {
            if (m_uUT_Monitor!=null)
                 m_uUT_Monitor.StopMonitor();
        }



        /// <summary>
        /// Errors only show a message box; the form keeps running with a null manager.
        /// </summary>
        private void Load_Configuration_Control_Data()
        {
            try
            {
                  m_configuration_Control_Manager = new Configuration_Control_Manager(Configuration_Control_Data.FILENAME);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Detect video tests and pass initial info to them
        /// </summary>
        private void InitializeVideoTests()
        {
            // Only tests whose VideoTestId is not -1 are asked to update; -1 leaves a test out.
            for (int i = 0; i < m_arTestsList.Count; i++)
            {
                if (m_arTestsList[i].VideoTestId != -1)
                {
                    m_arTestsList[i].UpdateTestChanges();
                }
            }
        }

        /// <summary>
        /// Enable video detection for video tests
        /// </summary>
        /// <param name="enabled">True to enable, false to disable</param>
        private void EnableVideoDetection(bool enabled)
        {
            // The button's image and tooltip offer the opposite action: while enabled it offers
            // deactivation, and while disabled it offers activation.
            if (enabled == true)
            {
                videoDetectionToolStripLabel.Text = VIDEO_DETECTION_ACTIVATED_TEXT;
                videoDetectionToolStripLabel.ForeColor = Color.Green;
                btnVideoDetection.Image = ATP.Properties.Resources.red_dis;
                btnVideoDetection.ToolTipText = DEACTIVATED_VIDEO_DETECTION_TEXT;
            }
            else
            {
                videoDetectionToolStripLabel.Text = VIDEO_DETECTION_DEACTIVATED_TEXT;
                videoDetectionToolStripLabel.ForeColor = Color.Red;
                btnVideoDetection.Image = ATP.Properties.Resources.green_en;
                btnVideoDetection.ToolTipText = ACTIVATED_VIDEO_DETECTION_TEXT;
            }

            // Every video test gets the same flag and LED visibility. From the constructor the
            // list is still empty; InitializeTests calls this again once the tests exist.
            for (int i = 0; i < m_arTestsList.Count; i++)
            {
                if (m_arTestsList[i].VideoTestId != -1)
                {
                    m_arTestsList[i].m_bDetectionLedUsed = enabled;
                    m_arTestsList[i].ShowDetectionLeds(enabled);
                }
            }
        }
        #endregion

        #region <<------------ Events ------------>>

        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            DisplayAboutForm();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisplayAboutForm();
        }

        /// <summary>
        /// The title falls back to the multi-unit name only while no unit type is chosen; otherwise
        /// PROJECT_NAME supplies it.
        /// </summary>
        private void DisplayAboutForm()
        {
            String strTitle = PROJECT_NAME;
            if (MULTI_UNIT_ATP && m_Unit_Type == Unit_Type.None) 
                strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
            frmAbout frm = new frmAbout(strTitle,ATP_START_YEAR,m_strFull_ATP_Version,ATP_ENGINE_VER);
            frm.ShowDialog();
        }

        /// <summary>
        /// Builds the tests, asks for run details, then opens communication. Cancelling the dialog
        /// or giving up on the COM port closes the form. In a multi-unit build, unit type None
        /// locks switching and disables Save, while any other type rebuilds the tests for that unit
        /// and loads config_control.ini. A load failure is held back and applied only after the
        /// start-up commands are sent, so its message appears last.
        /// </summary>
        private void frmMainATPForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Stays true unless config_control.ini fails, so unit type None never reaches the
                // error message below.
                bool bFileLoadSuccessfully = true;
                String strFileErrMsg = "";
                // Runs with m_Unit_Type still None; Set_Unit_Tests runs it again once a unit type
                // is chosen.
                InitializeTests();

                m_agentSevenSegmentUpdater.ResetSensors();
                frmGeneralInformation frm = new frmGeneralInformation(PROJECT_NAME, PART_NUMBER, DEFAULT_TESTER_NAME, DEFAULT_PLACE_OF_TEST);
               
                frm.Set_Ethernet_Details(ALLOW_ETHERNET, ALLOW_ETHERNET_AND_SERIAL,ETHERNET_SELECTED_AS_DEFAULT);
                // Any result other than OK closes the form, so nothing below runs without run
                // details.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    m_strSerialNumber = frm.m_strSerialNumber;
                    m_strTesterName = frm.m_strTesterName;
                    m_strPlaceOfTest = frm.m_strPlaceOfTest;
                    m_strComPort = frm.m_strComPort;
                    m_bEthernetConnection = frm.m_bEthernetConnection;
                    lblEthernetServerStatus.Visible = m_bEthernetConnection;
                    // Tests read the connection type from this static copy.
                    GeneralTestForm.m_bEthernetConnection = m_bEthernetConnection;


                    if (MULTI_UNIT_ATP)
                    {
                        m_Unit_Type = frm.m_Unit_Type;
                        // Order matters here: EnableTestSwitch(false) runs before m_bATP_Locked is
                        // set, because a locked ATP ignores EnableTestSwitch.
                        if (m_Unit_Type == Unit_Type.None)
                        {
                            m_strFull_ATP_Version = ATP_VERSION;
                            m_strFull_ATL_Revision = ATL_DOCUMENT_NUMBER;
                            EnableTestSwitch(false);
                            m_bATP_Locked = true;
                            saveToolStripButton.Enabled = false;
                        }
                        else
                        {
                            // Rebuilds the test list for the chosen unit, which also resets
                            // m_nCurrentTest to 0 and hides the pages built earlier.
                            Set_Unit_Tests();
                            if (!m_configuration_Control_Manager.LoadConfigControlFile())
                            {
                                bFileLoadSuccessfully = false;
                                strFileErrMsg = "No configuration control file was loaded!";
                            }
                            else
                            {
                                // Fills strFileErrMsg on failure. On success it also sets
                                // ATP_VERSION, the document numbers and the window title.
                                bFileLoadSuccessfully = Load_ATP_Sub_Version_INI(ref strFileErrMsg);
                            }
                            // There is no else: on failure the lock is applied further down, after
                            // the start-up commands are sent.
                            if (bFileLoadSuccessfully)
                            {
                                m_bATP_Locked = false;
                                EnableTestSwitch(true);
                            }
                            // Save is enabled for any real unit type, even when the file failed to
                            // load.
                            saveToolStripButton.Enabled = true;
                        }
                    }

                    // Starts the server before the port opens. An exception here reaches the outer
                    // catch, and the form stays open without a port or monitor.
                    if (m_bEthernetConnection)
                    {
                        Strart_Etherner_Server();
                    }
                    
                    // OpenCom loops until the port opens, the operator chooses Ignore (true, with
                    // no open port) or the operator gives up (false).
                    bool bComOpen = OpenCom();
                    if (!bComOpen)
                    {
                        // Closing from Load ends the form, and the return skips the rest of the
                        // setup.
                        Close();
                        return;
                    }
                    

                    // Each status label keeps its fixed prefix in Tag, so its text is rebuilt as
                    // prefix plus value instead of being appended to again.
                    lblTesterName.Text = (string)lblTesterName.Tag + m_strTesterName;
                    lblPlaceOfTest.Text = (string)lblPlaceOfTest.Tag + m_strPlaceOfTest;
                    lblAtpStartTime.Text = (string)lblAtpStartTime.Tag + m_ATP_StartTime.ToString();
                    lblUUTSerialNumber.Text = (string)lblUUTSerialNumber.Tag + m_strSerialNumber;

                    ATP_StartUp_Function();

                    // Static hooks through which test pages disable switching during an automatic
                    // test and open or close the port. They are assigned only after the port is
                    // open.
                    GeneralTestForm.AutomaticTestStart = new GeneralTestForm.InvokeDelegateVoid(AutomaticTestStart);
                    GeneralTestForm.AutomaticTestEnd = new GeneralTestForm.InvokeDelegateVoid(AutomaticTestEnd);
                    GeneralTestForm.Open_Com = new GeneralTestForm.InvokeDelegateVoid(Connect_Comm);
                    GeneralTestForm.Close_Com = new GeneralTestForm.InvokeDelegateVoid(Disconnect_Comm);

                    // Sends the start-up commands of the first test. InitializeTests suppressed
                    // them with m_bSendStartUpCommands while loading that test.
                    m_arTestsList[m_nCurrentTest].SendStartUpCommands();
                    // Applied after start-up, so the ATP ends locked even though the unit branch
                    // above left switching untouched.
                    if (!bFileLoadSuccessfully)
                    {
                        EnableTestSwitch(false);
                        m_bATP_Locked = true;
                        MessageBox.Show(strFileErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    treeViewTestsList.Focus();

                    // Init UUT Monitor

                    InitializeUutMonitor();
                    // Monitoring begins last, once the port is open and the tests are ready.
                    StartUutMonitor();

                }
                else
                {
                    // Cancelling the dialog closes the form.
                    Close();

                }


            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }




        /// <summary>
        /// Wrapper that rethrows any exception from Atp_Start_Function unchanged, so the caller's
        /// own handler reports it.
        /// </summary>
        private void ATP_StartUp_Function()
        {
            try
            {
                Atp_Start_Function();
            }
            catch
            { throw; }
        }

        /// <summary>
        /// Hook called at each run start and after each file load, after the status labels are
        /// filled. Its body has no statements.
        /// </summary>
        private void Atp_Start_Function()
        {
        }



        /// <summary>
        /// Initiallize the serial ports and tries to open
        /// </summary>
        /// <returns>true if it's possible to open com port, else false</returns>
        private bool OpenCom()
        {
            try
            {
                // Each pass tries m_strComPort. Retry picks a port and loops, so only success,
                // Ignore, Abort or cancelling the chooser leaves the loop.
                while (true)
                {
                    try
                    {
                        
                        // Fixed framing: 115200 baud, 8 data bits, no parity, one stop bit.
                        GeneralTestForm.m_SerialCom.OpenCom(m_strComPort, 115200, 8, Parity.None, StopBits.One);
                        // Plain serial framing without the RS-485 protocol, using the form's
                        // MESSAGE_TIMEOUT of 3000.
                        GeneralTestForm.m_SerialCom.m_b485Protocol = false;
                        GeneralTestForm.m_SerialCom.MESSAGE_TIMEOUT = MESSAGE_TIMEOUT;
                        // The Connect and Disconnect buttons are swapped only after a successful
                        // open.
                        btnConnect.Enabled = false;
                        btnDisconnect.Enabled = true;

                        
                        return true;
                       
                    }
                    catch (Exception err)
                    {
                        DialogResult answer = MessageBox.Show("An error occurred while trying to open the COM port!" + "\n\n" + "Error: " + err.Message, "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                        // Ignore returns true with no open port, so the run continues and the
                        // Connect button keeps its previous state.
                        if (answer == DialogResult.Ignore)
                        {
                            return true;
                        }

                        // Retry opens the port chooser: OK replaces m_strComPort and loops, cancel
                        // returns false. Abort takes the last else and returns false.
                        if (answer == DialogResult.Retry)
                        {
                            frmChooseCOM frmCom = new frmChooseCOM();
                            if (frmCom.ShowDialog() == DialogResult.OK)
                            {
                                m_strComPort = frmCom.m_strPort;
                            }
                            else
                                return false;
                        }
                        else
                            return false;

                    }
                }
            }
            catch (Exception err)
            {

                throw err;

            }
        }

        /// <summary>
        /// Set the correct number for all tests
        /// </summary>
        /// <param name="fatherTreeNode">Father node of current test group</param>
        /// <param name="startNumber">Parent test number</param>
        private void SetTestsNumbers(TreeNode fatherTreeNode, string startNumber)
        {
            // Sibling counter shared by groups and tests, so both are numbered 1, 2, 3 in tree
            // order.
            int curNumber = 1;

            foreach (TreeNode tn in fatherTreeNode.Nodes)
            {
                // Every child needs a Tag: a Father_Node_Struct for a group, or an int list index
                // for a test.
                if (tn.Tag == null)
                    throw new Exception("Error at 'SetTestsNumbers' function. Node.Tag can't be null!" + Environment.NewLine + "Node name = " + tn.Text);
                
                if (tn.Tag.GetType() == typeof(Father_Node_Struct))
                {
                    // Group text gets the chapter plus the path. With chapter "5", the second
                    // child of the root becomes "5.2  Name", and its children are numbered under
                    // "2.".
                    tn.Text = string.Format("{0}.{1}{2}  {3}", TESTS_CHAPTER, startNumber, curNumber, tn.Text);
                    SetTestsNumbers(tn, startNumber + curNumber.ToString() + ".");
                    ++curNumber;
                }
                else
                {
                    // Tests get only the path, without the chapter, and the tree shows
                    // FullTestName. The third child of that group gets TestNumber "2.3", and a
                    // test directly under the root gets "3".
                    GeneralTestForm Tst = m_arTestsList[(Int32)tn.Tag];
                    Tst.TestNumber = startNumber + curNumber.ToString();
                    tn.Text = Tst.FullTestName;
                    ++curNumber;
                }
            }
        }

        /// <summary>
        /// Switch to next test
        /// </summary>
        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing on the last test: with 30 tests the index stops at 29. While
                // switching is off, the button and menu item are disabled rather than checked
                // here.
                if (m_arTestsList.Count > m_nCurrentTest + 1)
                {
                    // The old test is unloaded, unmarked and hidden before the index moves; the
                    // new one is then loaded, marked and shown in the same order.
                    m_arTestsList[m_nCurrentTest].TestUnLoad();
                    Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, false);
                    m_arTestsList[m_nCurrentTest].Visible = false;
                    ++m_nCurrentTest;

                    m_arTestsList[m_nCurrentTest].TestLoad();
                    Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, true);
                    m_arTestsList[m_nCurrentTest].Visible = true;
                    
                    // Shows the 1-based position over the total, e.g. "Current test: 6/30".
                    lblCurrentTest.Text = string.Format("{0}{1}/{2}", (string)lblCurrentTest.Tag, m_nCurrentTest + 1, m_arTestsList.Count);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switch to previous test
        /// </summary>
        private void previousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing on the first test.
                if (m_nCurrentTest > 0)
                {
                    m_arTestsList[m_nCurrentTest].TestUnLoad();
                    Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, false);
                    m_arTestsList[m_nCurrentTest].Visible = false;
                    --m_nCurrentTest;

                    m_arTestsList[m_nCurrentTest].TestLoad();
                    Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, true);
                    m_arTestsList[m_nCurrentTest].Visible = true;

                    lblCurrentTest.Text = string.Format("{0}{1}/{2}", (string)lblCurrentTest.Tag, m_nCurrentTest + 1, m_arTestsList.Count);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Move to selected test by double click
        /// </summary>
        private void treeViewTestsList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The tree itself is never disabled, so this handler checks the switch flag
                // itself.
                if (!m_bEnableTestSwitch)
                    return;

                if (treeViewTestsList.SelectedNode == null)
                    return;

                if (treeViewTestsList.SelectedNode.Tag == null)
                    return;

                // Group nodes and the root carry a Father_Node_Struct and are ignored; only an int
                // Tag names a test.
                if (treeViewTestsList.SelectedNode.Tag.GetType() == typeof(Father_Node_Struct))
                    return;

                m_arTestsList[m_nCurrentTest].TestUnLoad();
                Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, false);
                m_arTestsList[m_nCurrentTest].Visible = false;
                // The Tag is the test's index in m_arTestsList, set by AddTreeNode.
                // Double-clicking the test already shown unloads and reloads it.
                m_nCurrentTest = (Int32)treeViewTestsList.SelectedNode.Tag;

                m_arTestsList[m_nCurrentTest].TestLoad();
                Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, true);
                m_arTestsList[m_nCurrentTest].Visible = true;

                lblCurrentTest.Text = string.Format("{0}{1}/{2}", (string)lblCurrentTest.Tag, m_nCurrentTest + 1, m_arTestsList.Count);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Start a new ATP
        /// </summary>
        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            // Clears all results and repeats the start-up sequence of Load, with two differences.
            // The previous connection type decides whether the server starts or stops, and the
            // monitor is stopped before the tests are reset.
            try
            {
                bool bFileLoadSuccessfully = true;
                String strFileErrMsg = "";

                String strMessage = "Are you sure you want to start a new ATP?" + Environment.NewLine + "All current test results will be lost!";

                // The default button is No, so pressing Enter keeps the current run.
                if (MessageBox.Show(strMessage, "New ATP", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The version goes back to unknown; only a successful config_control.ini load
                    // for the chosen unit sets it again.
                    ATP_VERSION = "????";
                    if (MULTI_UNIT_ATP)
                        this.Text = "SHOHAM ATP    ver. " + ATP_VERSION;

                    // The monitor stops before NewATP closes the port it reads from.
                    StopUutMonitor();
                    m_agentSevenSegmentUpdater.ResetSensors();
                    // Resets every test and closes the COM port; OpenCom below reopens it.
                    NewATP(true);
                    // Captured before the dialog overwrites m_bEthernetConnection.
                    bool bOldEthernetConnection = m_bEthernetConnection;
                    frmGeneralInformation frm = new frmGeneralInformation(PROJECT_NAME, PART_NUMBER, DEFAULT_TESTER_NAME, DEFAULT_PLACE_OF_TEST);

                    frm.Set_Ethernet_Details(ALLOW_ETHERNET,  ALLOW_ETHERNET_AND_SERIAL, ETHERNET_SELECTED_AS_DEFAULT);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        m_strSerialNumber = frm.m_strSerialNumber;
                        m_strTesterName = frm.m_strTesterName;
                        m_strPlaceOfTest = frm.m_strPlaceOfTest;
                        m_strComPort = frm.m_strComPort;
                        m_bEthernetConnection = frm.m_bEthernetConnection;
                        lblEthernetServerStatus.Visible = m_bEthernetConnection;
                        GeneralTestForm.m_bEthernetConnection = m_bEthernetConnection;


                        if (MULTI_UNIT_ATP)
                        {
                            m_Unit_Type = frm.m_Unit_Type;
                            if (m_Unit_Type == Unit_Type.None)
                            {
                                m_strFull_ATP_Version = ATP_VERSION;
                                m_strFull_ATL_Revision = ATL_DOCUMENT_NUMBER;
                                EnableTestSwitch(false);
                                m_bATP_Locked = true;
                                saveToolStripButton.Enabled = false;
                            }
                            else
                            {
                                Set_Unit_Tests();
                                if (!m_configuration_Control_Manager.LoadConfigControlFile())
                                {
                                    bFileLoadSuccessfully = false;
                                    strFileErrMsg = "No configuration control file was loaded!";
                                }
                                else
                                {
                                    bFileLoadSuccessfully = Load_ATP_Sub_Version_INI(ref strFileErrMsg);
                                }
                                if (bFileLoadSuccessfully)
                                {
                                    m_bATP_Locked = false;
                                    EnableTestSwitch(true);
                                }
                                saveToolStripButton.Enabled = true;
                            }
                        }

                        

                        if (m_bEthernetConnection)
                        {
                            // If the new connection is ethernet and the old was serial -> start the listening server
                            if (!bOldEthernetConnection)
                                Strart_Etherner_Server();
                        }
                        else
                        {
                            // If the new connection is serial and the old was ethernet -> stop the server
                            if (bOldEthernetConnection)
                            {
                                // Errors from stopping the server are discarded, so the switch to
                                // serial carries on.
                                try
                                {
                                    GeneralTestForm.m_Server.StopServer();
                                }
                                catch { }
                            }

                        }

                        bool bComOpen = OpenCom();
                        if (!bComOpen)
                        {
                            // Failing to reopen the port closes the whole form, not just the new
                            // run.
                            Close();
                            return;
                        }

                        lblTesterName.Text = (string)lblTesterName.Tag + m_strTesterName;
                        lblPlaceOfTest.Text = (string)lblPlaceOfTest.Tag + m_strPlaceOfTest;
                        lblAtpStartTime.Text = (string)lblAtpStartTime.Tag + m_ATP_StartTime.ToString();
                        lblUUTSerialNumber.Text = (string)lblUUTSerialNumber.Tag + m_strSerialNumber;

                        ATP_StartUp_Function();

                        GeneralTestForm.AutomaticTestStart = new GeneralTestForm.InvokeDelegateVoid(AutomaticTestStart);
                        GeneralTestForm.AutomaticTestEnd = new GeneralTestForm.InvokeDelegateVoid(AutomaticTestEnd);
                        GeneralTestForm.Open_Com = new GeneralTestForm.InvokeDelegateVoid(Connect_Comm);
                        GeneralTestForm.Close_Com = new GeneralTestForm.InvokeDelegateVoid(Disconnect_Comm);

                        m_arTestsList[m_nCurrentTest].SendStartUpCommands();
                        if (!bFileLoadSuccessfully)
                        {
                            EnableTestSwitch(false);
                            m_bATP_Locked = true;
                            MessageBox.Show(strFileErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        treeViewTestsList.Focus();
                        // Init UUT Monitor

                        InitializeUutMonitor();
                        StartUutMonitor();
                    }
                    else
                    {
                        // Cancelling the dialog here closes the form; NewATP has already cleared
                        // the old results.
                        Close();
                        return;
                    }

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clear all tests results
        /// </summary>
        /// <param name="closeCom">True to close COM port, else false</param>
        private void NewATP(bool closeCom)
        {
            // Precondition: m_arTestsList is not empty, because the current test is unloaded
            // before any count check. The caller handles any exception.
            try
            {
                m_arTestsList[m_nCurrentTest].TestUnLoad();
                Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, false);
                m_arTestsList[m_nCurrentTest].Visible = false;

                // The open-file path passes false, so the port stays open while a file is loaded.
                if (closeCom)
                {
                    GeneralTestForm.m_SerialCom.CloseCom();
                    btnDisconnect.Enabled = false;
                    btnConnect.Enabled = true;
                }
                
                // Every test is reinitialised, not just the visible one.
                for (int i = 0; i < m_arTestsList.Count; i++)
                {
                    GeneralTestForm tst = m_arTestsList[i];
                    tst.InitializeTest();
                }
                if (m_arTestsList.Count > 0)
                {
                    // Start-up commands are suppressed while test 0 loads; callers send them after
                    // setup, and finally restores the flag even on error.
                    GeneralTestForm.m_bSendStartUpCommands = false;
                    m_nCurrentTest = 0;
                    m_arTestsList[m_nCurrentTest].TestLoad();
                    Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, true);
                    m_arTestsList[m_nCurrentTest].Visible = true;
                    lblCurrentTest.Text = string.Format("{0}{1}/{2}", (string)lblCurrentTest.Tag, m_nCurrentTest + 1, m_arTestsList.Count);
                    GeneralTestForm.m_bSendStartUpCommands = true;
                }
                // A new run gets a new start time. Opening a file then overwrites it with the
                // saved ticks.
                m_ATP_StartTime = DateTime.Now;
                // Forces the next Save to ask for a file name.
                m_strSaveFileName = null;
                m_TreeNodeTests.ExpandAll();
                m_TreeNodeTests.EnsureVisible();
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                GeneralTestForm.m_bSendStartUpCommands = true;
            }

            
        }

        /// <summary>
        /// Show the page setup dialog
        /// </summary>
        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog edits the shared pgSettings and prtSettings objects, so preview and
                // print pick up the choice.
                pageSetupDialog.PageSettings = pgSettings;
                pageSetupDialog.PrinterSettings = prtSettings;

                // Orientation and margins cannot be changed here; preview and print force portrait
                // anyway.
                pageSetupDialog.AllowOrientation = false;
                pageSetupDialog.AllowMargins = false;
                pageSetupDialog.ShowDialog();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Preview ATP for printing
        /// </summary>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A dry pass over all pages counts them first, so each real page can print "Page N of
            // M". The preview then renders the pages again through PrintPage.
            try
            {
                // PrintPreviewDialog is itself a Form, so FindForm returns the dialog and these
                // lines style its own window.
                printPreviewDialog1.FindForm().WindowState = FormWindowState.Maximized;
                String strTitle = PROJECT_NAME;
                if (MULTI_UNIT_ATP && m_Unit_Type == Unit_Type.None) 
                    strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
                printPreviewDialog1.FindForm().Text = "Print preview for " + strTitle + " SFT";
                printDocument1.DefaultPageSettings = pgSettings;
                printDocument1.DefaultPageSettings.Landscape = false;
                printDocument1.PrinterSettings = prtSettings;
                printDocument1.DocumentName = strTitle + " ATP";

                // Each test keeps its own print position, which must be rewound before every pass.
                for (int i = 0; i < m_arTestsList.Count; i++)
                    m_arTestsList[i].ResetPrintJob();

                m_nCurPagePrint = 1;
                m_nCurTestPrint = 0;
                m_treeNodeCurentFatherPrinting = null;
                m_bSkipFatherPrint = false;

                // Text is measured with the selected printer's measurement graphics, so line
                // heights match that printer.
                Graphics g = prtSettings.CreateMeasurementGraphics();
                // Printable rectangle is the page bounds minus the margins. An 850x1100 page with
                // margins of 100 gives (100, 100, 650, 900).
                Rectangle pageBounds = new Rectangle(pgSettings.Margins.Left,
                                                        pgSettings.Margins.Top,
                                                        pgSettings.Bounds.Width - pgSettings.Margins.Right - pgSettings.Margins.Left,
                                                        pgSettings.Bounds.Height - pgSettings.Margins.Bottom - pgSettings.Margins.Top);

                // One event-args object is reused for every dry-run call. PrintPage sets its
                // HasMorePages and copies it into m_bHasMorePages.
                PrintPageEventArgs ev = new PrintPageEventArgs(g, pageBounds, pgSettings.Bounds, pgSettings);
                m_bHasMorePages = true;
                m_nTotalPagePrint = 0;
                // Counts pages: if the third call sets HasMorePages false, m_nTotalPagePrint ends
                // at 3. Pages drawn during this pass read a partial total, starting with "of 0".
                while (m_bHasMorePages == true)
                {
                    printDocument1_PrintPage(null, ev);
                    m_nTotalPagePrint++;
                }
                g.Dispose();
                // The preview raises BeginPrint, which rewinds the cursors the dry run left at the
                // end.
                printPreviewDialog1.ShowDialog();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Print ATP
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same dry-run page count as preview, but only after the print dialog is accepted;
            // Print then raises BeginPrint, which rewinds the cursors.
            try
            {
                printDocument1.DefaultPageSettings = pgSettings;
                printDocument1.DefaultPageSettings.Landscape = false;
                printDocument1.PrinterSettings = prtSettings;
                String strTitle = PROJECT_NAME;
                if (MULTI_UNIT_ATP && m_Unit_Type == Unit_Type.None) 
                    strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
                printDocument1.DocumentName = strTitle + " ATP";
                m_nCurPagePrint = 1;
                m_nCurTestPrint = 0;
                m_treeNodeCurentFatherPrinting = null;
                m_bSkipFatherPrint = false;

                PrintDialog pd = new PrintDialog();
                pd.Document = printDocument1;
                pd.UseEXDialog = true;

                // Cancelling leaves no print job.
                if (pd.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i < m_arTestsList.Count; i++)
                        m_arTestsList[i].ResetPrintJob();

                    Graphics g = prtSettings.CreateMeasurementGraphics();
                    Rectangle pageBounds = new Rectangle(pgSettings.Margins.Left,
                                                            pgSettings.Margins.Top,
                                                            pgSettings.Bounds.Width - pgSettings.Margins.Right - pgSettings.Margins.Left,
                                                            pgSettings.Bounds.Height - pgSettings.Margins.Bottom - pgSettings.Margins.Top);

                    PrintPageEventArgs ev = new PrintPageEventArgs(g, pageBounds, pgSettings.Bounds, pgSettings);
                    m_bHasMorePages = true;
                    m_nTotalPagePrint = 0;
                    while (m_bHasMorePages == true)
                    {
                        printDocument1_PrintPage(null, ev);
                        m_nTotalPagePrint++;
                    }
                    g.Dispose();
                    printDocument1.Print();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Send the print job to printer
        /// </summary>
        private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Rewinds every print cursor before a real rendering pass. After a dry run,
            // m_nCurTestPrint would otherwise start past the last test.
            for (int i = 0; i < m_arTestsList.Count; i++)
                m_arTestsList[i].ResetPrintJob();

            m_nCurPagePrint = 1;
            m_nCurTestPrint = 0;
            m_treeNodeCurentFatherPrinting = null;
            m_bSkipFatherPrint = false;
        }

        /// <summary>
        /// Prints any page for preview or for real
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Renders one page: the title, then the tests from m_nCurTestPrint on, then the
            // signature block on the last page. It returns early with HasMorePages true whenever
            // the next part would not fit. m_nCurTestPrint, m_treeNodeCurentFatherPrinting and
            // m_bSkipFatherPrint let the next call resume at that point.
            Font printFont = null;
            try
            {
                Graphics g = e.Graphics;
                
                printFont = new Font("Arial", 10);
                PrintInfoStruct pis = new PrintInfoStruct();
                pis.Page_Left = e.PageBounds.Left + 15;
                pis.Page_Right = e.PageBounds.Right - 39;
                pis.Page_Top = e.PageBounds.Top + 15;
                pis.Page_Bottom = e.PageBounds.Bottom - 70;
                pis.pageWidth = pis.Page_Right - pis.Page_Left;
                pis.pageHeight = pis.Page_Bottom - pis.Page_Top;
                pis.testName_Column = pis.Page_Left;
                // Columns are laid out leftwards from the right edge: comment 100 units, status
                // 110, measured 140, expected 150, and the test name gets the rest. With
                // Page_Right at 800, the column lines fall at 700, 590, 450 and 300.
                pis.comment_Column = pis.Page_Right - 100;
                pis.status_Column = pis.comment_Column - 110;
                pis.measuredResult_Column = pis.status_Column - 140;
                pis.expectedResult_Column = pis.measuredResult_Column - 150;
                // Text starts COLUMN_TEXT_SPACE (5) units to the right of each column line.
                pis.testName_Text = pis.testName_Column + COLUMN_TEXT_SPACE;
                pis.comment_Text = pis.comment_Column + COLUMN_TEXT_SPACE;
                pis.status_Text = pis.status_Column + COLUMN_TEXT_SPACE;
                pis.measuredResult_Text = pis.measuredResult_Column + COLUMN_TEXT_SPACE;
                pis.expectedResult_Text = pis.expectedResult_Column + COLUMN_TEXT_SPACE;
                // One unit of extra spacing is added to each line.
                pis.line_height = printFont.GetHeight(g) + 1;
                pis.cur_y = pis.Page_Top;
                pis.printFont = printFont;
                pis.g = g;

 
                PrintPageTitle(ref pis);              

                // Print the tests

                int i = m_nCurTestPrint;
                for (; i < m_arTestsList.Count; i++)
                {
                    // A test that starts at its first parameter and is its parent's first child
                    // opens a group, so its group headers print first. For a first child directly
                    // under the root, PrintFatherNode prints nothing.
                    if (m_arTestsList[i].m_nCurrentPrintParameter == 0 && m_arTestsList[i].Tree_Node.Index == 0)
                    {
                        if (!m_bSkipFatherPrint)
                        {
                            // False means the headers ran out of room; the rest of them prints on
                            // the next page.
                            bool bFatherPrinted = PrintFatherNode(m_arTestsList[i].Tree_Node, ref pis);
                            if (!bFatherPrinted)
                            {
                                e.HasMorePages = true;
                                return;
                            }
                            m_treeNodeCurentFatherPrinting = null;
                            // If a header leaves fewer than
                            // MINIMUM_FREE_HEIGHT_FOR_PRINTING_NEW_TEST lines, the test goes to
                            // the next page, and m_bSkipFatherPrint stops the header from printing
                            // again there.
                            if (pis.cur_y + pis.line_height * MINIMUM_FREE_HEIGHT_FOR_PRINTING_NEW_TEST > pis.pageHeight)
                            {
                                e.HasMorePages = true;
                                m_bSkipFatherPrint = true;
                                return;
                            }
                        }
                        else
                            m_bSkipFatherPrint = false;
                    }

                    // PrintTest advances pis.cur_y. On false, m_nCurTestPrint stays put, so the
                    // same test continues on the next page.
                    bool bTestPrinted = m_arTestsList[i].PrintTest(ref pis);
                    if (!bTestPrinted)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                    m_nCurTestPrint++;

                    // Fewer than two free lines also ends the page before the next test starts.
                    if (pis.cur_y + pis.line_height * 2 > pis.pageHeight)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                }

                // The signature block needs four lines. If they do not fit, an extra page holds
                // only the title and the block.
                if (pis.cur_y + pis.line_height * 4 > pis.pageHeight)
                {
                    e.HasMorePages = true;
                    return;
                }

                // Signature lines start after the wider label of each pair, so the tester and
                // approver lines align.
                float testerNameWidth = Math.Max(g.MeasureString("Tester name:", pis.printFont).Width, g.MeasureString("Approver name:", pis.printFont).Width);
                float testerSignatureWidth = Math.Max(g.MeasureString("Tester signature:", pis.printFont).Width, g.MeasureString("Approver signature:", pis.printFont).Width);
                testerNameWidth += pis.testName_Text;
                testerSignatureWidth += pis.measuredResult_Column;

                pis.cur_y += pis.line_height * 2;
                g.DrawString("Tester name:", pis.printFont, Brushes.Black, pis.testName_Text, pis.cur_y);
                g.DrawString("Tester signature:", pis.printFont, Brushes.Black, pis.measuredResult_Column, pis.cur_y);
                pis.cur_y += pis.line_height;
                g.DrawLine(Pens.Black, testerNameWidth, pis.cur_y, testerNameWidth + 200, pis.cur_y);
                g.DrawLine(Pens.Black, testerSignatureWidth, pis.cur_y, testerSignatureWidth + 200, pis.cur_y);

                pis.cur_y += pis.line_height * 2;
                g.DrawString("Approver name:", pis.printFont, Brushes.Black, pis.testName_Text, pis.cur_y);
                g.DrawString("Approver signature:", pis.printFont, Brushes.Black, pis.measuredResult_Column, pis.cur_y);
                pis.cur_y += pis.line_height;
                g.DrawLine(Pens.Black, testerNameWidth, pis.cur_y, testerNameWidth + 200, pis.cur_y);
                g.DrawLine(Pens.Black, testerSignatureWidth, pis.cur_y, testerSignatureWidth + 200, pis.cur_y);

                // Only this path ends the document.
                e.HasMorePages = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (printFont != null)
                    printFont.Dispose();
                // Publishes the result for the dry-run loop, which calls this method directly with
                // a null sender.
                m_bHasMorePages = e.HasMorePages;
                // The page number advances only when another page follows, so after the last page
                // it equals the page count.
                if (e.HasMorePages)
                    m_nCurPagePrint++;
            }
        }

        /// <summary>
        /// Prints a single father node in format:
        /// Father_Node1
        /// |---Father_Node2
        /// Father_Node3
        /// this function does the ---
        /// </summary>
        /// <param name="node">Father node to print</param>
        /// <param name="printInfo">Form graphics instance and parameters together with corent current position</param>
        /// <returns>True if finished succesfully, false if there are not all child nodes printed</returns>
        private bool PrintFatherNode(TreeNode node, ref PrintInfoStruct printInfo)
        {
            // Prints the chain of group headers that leads down to a test. With no saved resume
            // point, it climbs from the test's parent while each group is its parent's first
            // child, stopping below the root. It then walks down through Nodes[0], printing one
            // boxed header per group, until it reaches a test node.
            try
            {
                Graphics g = printInfo.g;
                string txtPart;
                // Top of this header block; vertical column lines run from here down to each
                // header's bottom.
                float startPos = printInfo.cur_y;
                Font boldFont = new Font(printInfo.printFont, FontStyle.Bold);
                // Right-to-left format, used for headers whose Father_Node_Struct asks for it.
                StringFormat lt_rt = new StringFormat(StringFormatFlags.DirectionRightToLeft);
                lt_rt.Alignment = StringAlignment.Far;
                
                // Only the first header printed in this call gets a rule above it, except that a
                // group directly under the root always gets one.
                bool bFirstNodeInRun = true;

                // A resumed call starts at the saved group and skips the climb.
                if (m_treeNodeCurentFatherPrinting != null)
                    node = m_treeNodeCurentFatherPrinting;
                else
                {
                    // If the printed node is the first test then it will print the first node of the parent if it's a Father node
                    if (node.Parent.Tag.GetType() == typeof(Father_Node_Struct) && node.Parent != m_TreeNodeTests)
                        node = node.Parent;
                    for (; node.Parent.Tag.GetType() == typeof(Father_Node_Struct) && node.Parent != m_TreeNodeTests && node.Index == 0; node = node.Parent) { }
                }


                for (; node.Tag.GetType() == typeof(Father_Node_Struct); node = node.Nodes[0])
                {
                    // Each header needs two lines. Without room, the group is saved so the next
                    // page resumes here.
                    if (printInfo.cur_y + printInfo.line_height * 2 > printInfo.pageHeight)
                    {
                        m_treeNodeCurentFatherPrinting = node;
                        return false;
                    }


                    // Deeper headers in the same chain sit straight under the previous header's
                    // double rule, so no extra rule is drawn for them.
                    if ((node.Parent.Tag.GetType() == typeof(Father_Node_Struct) && node.Parent == m_TreeNodeTests) ||
                        (node.Parent.Tag.GetType() == typeof(Father_Node_Struct) && bFirstNodeInRun))
                    {
                        printInfo.cur_y += printInfo.line_height / 3;
                        g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Right, printInfo.cur_y);
                    }
                    bFirstNodeInRun = false;
                    printInfo.cur_y += printInfo.line_height / 3;

                    

                    // The first space-separated word is the number set by SetTestsNumbers, e.g.
                    // "5.2". The rest of the text, leading spaces included, starts 5 units past
                    // that word's measured width.
                    string[] lst = node.Text.Split(new char[] { ' ' });
                    txtPart = lst[0].Trim();

                    SizeF txtSize = g.MeasureString(txtPart, printInfo.printFont);
                    g.DrawString(txtPart, boldFont, Brushes.Black, printInfo.testName_Text, printInfo.cur_y);
                    txtPart = (node.Text.Substring(lst[0].Length));
                    if (((Father_Node_Struct)node.Tag).TextRightToLeft)
                        g.DrawString(txtPart, boldFont, Brushes.Black, printInfo.testName_Text + txtSize.Width + 5, printInfo.cur_y,lt_rt);
                    else
                        g.DrawString(txtPart, boldFont, Brushes.Black, printInfo.testName_Text + txtSize.Width + 5, printInfo.cur_y);

                    // Advances one and a third lines and draws a double rule under the header.
                    printInfo.cur_y += printInfo.line_height + printInfo.line_height / 3;
                    g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Right, printInfo.cur_y);

                    printInfo.cur_y += printInfo.line_height / 3;
                    g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Right, printInfo.cur_y);
                    // Verticals run from this header's bottom back up to startPos, so headers
                    // stacked in one call share a single box.
                    g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Left, startPos);
                    g.DrawLine(Pens.Black, printInfo.Page_Right, printInfo.cur_y, printInfo.Page_Right, startPos );
                    g.DrawLine(Pens.Black, printInfo.expectedResult_Column, printInfo.cur_y, printInfo.expectedResult_Column, startPos );
                    g.DrawLine(Pens.Black, printInfo.measuredResult_Column, printInfo.cur_y, printInfo.measuredResult_Column, startPos );
                    g.DrawLine(Pens.Black, printInfo.status_Column, printInfo.cur_y, printInfo.status_Column, startPos );
                    g.DrawLine(Pens.Black, printInfo.comment_Column, printInfo.cur_y, printInfo.comment_Column, startPos );
                }

                m_treeNodeCurentFatherPrinting = null;
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prints the page header and table headers 
        /// </summary>
        /// <param name="printInfo">Form graphics instance and parameters together with corent current position</param>
        private void PrintPageTitle(ref PrintInfoStruct printInfo)
        {
            // Draws the fixed page header and the table heading row, advancing printInfo.cur_y.
            // PrintPage prints tests from the position this leaves.
            try
            {
                Graphics g = printInfo.g;
                SizeF size;

                float textX = printInfo.Page_Left;
                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Right, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height / 2;


                string txt;
                String strTitle = PROJECT_NAME;
                // The project title comes from PROJECT_NAME, and the document number is
                // m_strFull_ATL_Revision.
                txt = "ATL report for " +  strTitle  + " unit. Document no. " + m_strFull_ATL_Revision;
                size = g.MeasureString(txt, printInfo.printFont);
                // Centred across pageWidth: a title 300 wide on a 700-wide page starts at x = 200.
                textX = printInfo.pageWidth / 2 - size.Width / 2;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height;


                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y + printInfo.line_height / 2, printInfo.Page_Right, printInfo.cur_y + printInfo.line_height / 2);
                printInfo.cur_y += printInfo.line_height;

                float txt1Width, txt2Width;
                // The label column is the widest of the three left labels plus 5, so the values
                // after ": " line up.
                txt1Width = Math.Max(g.MeasureString("Date of test", printInfo.printFont).Width, g.MeasureString("Tester name", printInfo.printFont).Width);
                txt1Width = Math.Max(txt1Width, g.MeasureString("Part number", printInfo.printFont).Width);
                txt1Width += 5;
                txt2Width = Math.Max(g.MeasureString("Serial number", printInfo.printFont).Width, g.MeasureString("Place of test", printInfo.printFont).Width);
                txt2Width += 5;

                txt = "Date of test";
                textX = printInfo.testName_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + m_ATP_StartTime.ToString(), printInfo.printFont, Brushes.Black, textX + txt1Width, printInfo.cur_y);

                txt = "Place of test";
                textX = printInfo.measuredResult_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + m_strPlaceOfTest, printInfo.printFont, Brushes.Black, textX + txt1Width, printInfo.cur_y);

                // Logo resource drawn at 80x40 in the comment column, level with the date row.
                g.DrawImage(ATP.Properties.Resources.fenvito_logo, printInfo.comment_Text, printInfo.cur_y, 80, 40);
                
                printInfo.cur_y += printInfo.line_height;

                txt = "Tester name";
                textX = printInfo.testName_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + m_strTesterName, printInfo.printFont, Brushes.Black, textX + txt1Width, printInfo.cur_y);

                txt = "Serial number";
                textX = printInfo.measuredResult_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + m_strSerialNumber, printInfo.printFont, Brushes.Black, textX + txt2Width, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height;

                txt = "Part number";
                textX = printInfo.testName_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + PART_NUMBER, printInfo.printFont, Brushes.Black, textX + txt1Width, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height;

                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y + printInfo.line_height / 2, printInfo.Page_Right, printInfo.cur_y + printInfo.line_height / 2);

                printInfo.cur_y += printInfo.line_height;

                // Offset for the version rows: the widest of three measured labels plus 5.
                txt2Width = Math.Max(g.MeasureString("PC ATP version", printInfo.printFont).Width, g.MeasureString("ATP Document no.", printInfo.printFont).Width);
                txt2Width = Math.Max(txt2Width, g.MeasureString("Page", printInfo.printFont).Width);
                txt2Width += 5;
                txt = "PC SFT version";
                textX = printInfo.testName_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + m_strFull_ATP_Version, printInfo.printFont, Brushes.Black, textX + txt2Width, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height;
                txt = "SFT Document no.";
                textX = printInfo.testName_Text;
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                g.DrawString(": " + Atp_Document_Number, printInfo.printFont, Brushes.Black, textX + txt2Width, printInfo.cur_y);

                textX = printInfo.measuredResult_Text;
                // During the dry run m_nTotalPagePrint is still counting, so only the real pass
                // shows the final total.
                txt = string.Format("Page: {0} of {1}", m_nCurPagePrint, m_nTotalPagePrint);
                g.DrawString(txt, printInfo.printFont, Brushes.Black, textX, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height;

                // newY is the lower of the two rules; the heading row's column dividers start
                // there.
                float newY = printInfo.cur_y + printInfo.line_height * 0.666f;
                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y + printInfo.line_height * 0.333f, printInfo.Page_Right, printInfo.cur_y + printInfo.line_height * 0.333f);
                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y + printInfo.line_height * 0.666f, printInfo.Page_Right, printInfo.cur_y + printInfo.line_height * 0.666f);
                printInfo.cur_y += printInfo.line_height;


                g.DrawString("Test name", printInfo.printFont, Brushes.Black, printInfo.testName_Text, printInfo.cur_y);


                g.DrawString("Expected result", printInfo.printFont, Brushes.Black, printInfo.expectedResult_Text, printInfo.cur_y);
                g.DrawString("Measured result", printInfo.printFont, Brushes.Black, printInfo.measuredResult_Text, printInfo.cur_y);
                g.DrawString("Status", printInfo.printFont, Brushes.Black, printInfo.status_Text, printInfo.cur_y);
                g.DrawString("Comment", printInfo.printFont, Brushes.Black, printInfo.comment_Text, printInfo.cur_y);
                printInfo.cur_y += printInfo.line_height + printInfo.line_height / 3;



                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Right, printInfo.cur_y);
                // Outer verticals run up to Page_Top and close the whole title box; column
                // dividers span only the heading row.
                g.DrawLine(Pens.Black, printInfo.Page_Left, printInfo.cur_y, printInfo.Page_Left, printInfo.Page_Top);
                g.DrawLine(Pens.Black, printInfo.Page_Right, printInfo.cur_y, printInfo.Page_Right, printInfo.Page_Top);
                g.DrawLine(Pens.Black, printInfo.expectedResult_Column, printInfo.cur_y, printInfo.expectedResult_Column, newY);
                g.DrawLine(Pens.Black, printInfo.measuredResult_Column, printInfo.cur_y, printInfo.measuredResult_Column, newY);
                g.DrawLine(Pens.Black, printInfo.status_Column, printInfo.cur_y, printInfo.status_Column, newY);
                g.DrawLine(Pens.Black, printInfo.comment_Column, printInfo.cur_y, printInfo.comment_Column, newY);
            }
            catch (Exception err)
            {
                throw err;
            }
        }




        /// <summary>
        /// Show the save file dialog and save the ATP as user selects
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only .atp files are offered.
                saveFileDialog1.Filter = "ATP files (*.atp)|*.atp";                                

                // The start folder is set only while nothing has been saved in this run.
                if (m_strSaveFileName == null)
                    saveFileDialog1.InitialDirectory = Application.StartupPath;
                String strTitle = PROJECT_NAME;
                if (MULTI_UNIT_ATP && m_Unit_Type == Unit_Type.None) 
                     strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
                // Default name is the title plus the serial number: serial 123 gives "<title>
                // 123.atp".
                saveFileDialog1.FileName = strTitle + " " + m_strSerialNumber + ".atp";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Remembered so later Saves write to the same file without asking.
                    m_strSaveFileName = saveFileDialog1.FileName;
                    SaveATP_File();
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Save ATP to file
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no file yet, Save defers to Save As, which writes only if its dialog is
                // accepted.
                if (m_strSaveFileName == null)
                    saveAsToolStripMenuItem_Click(null, null);
                else
                    SaveATP_File();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Save ATP xml file (.ATP)
        /// </summary>
        private void SaveATP_File()
        {
            // Writes one root element that holds General_ATP_Information and TestsList.
            // openToolStripMenuItem_Click reads the same element names back, so names here must
            // match there, including "TeterName".
            try
            {
                int i;
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement elOtherElement = null;
                XmlElement elMainElement = null;
                XmlAttribute elAttribute = null;



                // Root element whose name the open handler checks before it reads anything.
                elOtherElement = xmlDoc.CreateElement("BRASARIO_ATP");
                xmlDoc.AppendChild(elOtherElement);

                // Built detached, then appended under the root once all its children are added.
                elOtherElement = xmlDoc.CreateElement("General_ATP_Information");

                elMainElement = xmlDoc.CreateElement("TeterName");
                elMainElement.InnerText = m_strTesterName;
                elOtherElement.AppendChild(elMainElement);

                String strTitle = PROJECT_NAME;
                // With MULTI_UNIT_ATP true, the multi-unit name is saved; open compares against
                // the same choice.
                if (MULTI_UNIT_ATP)
                      strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
                elMainElement = xmlDoc.CreateElement("ProjectName");
                elMainElement.InnerText = strTitle;
                elOtherElement.AppendChild(elMainElement);

                elMainElement = xmlDoc.CreateElement("PlaceOfTest");
                elMainElement.InnerText = m_strPlaceOfTest;
                elOtherElement.AppendChild(elMainElement);

                elMainElement = xmlDoc.CreateElement("PartNumber");
                elMainElement.InnerText = PART_NUMBER;
                elOtherElement.AppendChild(elMainElement);

                elMainElement = xmlDoc.CreateElement("SerialNumber");
                elMainElement.InnerText = m_strSerialNumber;
                elOtherElement.AppendChild(elMainElement);

                elMainElement = xmlDoc.CreateElement("ATP_Version");
                elMainElement.InnerText = m_strFull_ATP_Version;
                elOtherElement.AppendChild(elMainElement);

                // The text is only for reading. Open rebuilds the time from the Ticks attribute,
                // which does not depend on date formatting.
                elMainElement = xmlDoc.CreateElement("ATP_StartTime");
                elMainElement.InnerText = m_ATP_StartTime.ToString();
                elAttribute = xmlDoc.CreateAttribute("Ticks");
                elAttribute.InnerText = m_ATP_StartTime.Ticks.ToString();
                elMainElement.Attributes.Append(elAttribute);
                elOtherElement.AppendChild(elMainElement);


                // The unit type is saved as its enum name, and open parses it back with
                // Enum.Parse.
                if (MULTI_UNIT_ATP)
                {
                    elMainElement = xmlDoc.CreateElement("Unit_Type");
                    elMainElement.InnerText = m_Unit_Type.ToString();
                    elOtherElement.AppendChild(elMainElement);
                }

                
                xmlDoc.DocumentElement.AppendChild(elOtherElement);

                elOtherElement = xmlDoc.CreateElement("TestsList");
                // Each test serialises itself; open finds it again by its TestName attribute.
                for (i = 0; i < m_arTestsList.Count; i++)
                {
                    elMainElement = m_arTestsList[i].SaveToXml(xmlDoc);
                    elOtherElement.AppendChild(elMainElement);
                }
                xmlDoc.DocumentElement.AppendChild(elOtherElement);

                // Overwrites any existing file of that name.
                xmlDoc.Save(m_strSaveFileName);

                MessageBox.Show("File saved successfully!", "Save ATP", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Show the open file dialog and open the ATP as user selects
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, resets the tests, then checks the file's root, project and
            // version before it restores the general fields and each test's results. Version and
            // unit checks that fail return early with a message.
            try
            {
                bool bFileLoadSuccessfully = true;
                String strFileErrMsg = "";

                String strMessage = "Warning: all current data will be lost!" + Environment.NewLine + "Do you want to continue anyway?";
                if (MessageBox.Show(strMessage, "Load ATP", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    openFileDialog1.Filter = "ATP files (*.atp)|*.atp";

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // The reset happens before the file is checked, so a file rejected
                            // below leaves the tests in their reset state.
                            NewATP(false);
                        }
                        catch { throw; }             // This for to not ACTIVATE MessageBox

                        int i;
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, loading does not fetch external DTDs or entities that
                        // the file refers to.
                        xmlDoc.XmlResolver = null;
                        XmlNode curTest;

                        xmlDoc.Load(openFileDialog1.FileName);

                        // The root element name must match what SaveATP_File writes.
                        if (xmlDoc.DocumentElement.Name != "BRASARIO_ATP")
                        {
                            MessageBox.Show("The loaded file is not a valid ATP file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        XmlElement xmlGenElement = xmlDoc.DocumentElement["General_ATP_Information"];

                        String strTitle = PROJECT_NAME;
                        if (MULTI_UNIT_ATP) 
                            strTitle = MULTI_UNIT_ATP_PROJECT_NAME; 
                        // The project title must match the one this build saves.
                        if (xmlGenElement["ProjectName"].InnerText != strTitle)
                        {
                           
                            MessageBox.Show("The loaded file is not a '" + strTitle + "' ATP file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        
                        // Single-unit builds need an exact version match before anything is read.
                        // Multi-unit builds check later, after config_control.ini sets the
                        // expected version.
                        if (!MULTI_UNIT_ATP )
                        {
                            if (xmlGenElement["ATP_Version"].InnerText != m_strFull_ATP_Version)
                            {
                              
                                MessageBox.Show("Incorrect ATP version!" + Environment.NewLine +
                                                "The loaded file created using '" + strTitle + "' ATP version " + xmlGenElement["ATP_Version"].InnerText + Environment.NewLine +
                                                "Please use the correct ATP software to open this file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        m_strTesterName = xmlGenElement["TeterName"].InnerText;
                        m_strPlaceOfTest = xmlGenElement["PlaceOfTest"].InnerText;
                        m_strSerialNumber = xmlGenElement["SerialNumber"].InnerText;

                        // Ticks restore the exact saved DateTime whatever text format was stored.
                        m_ATP_StartTime = new DateTime(Int64.Parse(xmlGenElement["ATP_StartTime"].Attributes["Ticks"].InnerText));


                        if (MULTI_UNIT_ATP)
                        {
                            this.Text = "SHOHAM ATP    ver. " + ATP_VERSION;
                            // A missing Unit_Type element throws here, and the outer handler
                            // reports it.
                            m_Unit_Type = (Unit_Type)Enum.Parse(typeof(Unit_Type), xmlGenElement["Unit_Type"].InnerText);
                            // Unit type None locks the ATP and returns before any test results are
                            // loaded.
                            if (m_Unit_Type == Unit_Type.None)
                            {
                                m_strFull_ATP_Version = ATP_VERSION;
                                m_strFull_ATL_Revision = ATL_DOCUMENT_NUMBER;
                                EnableTestSwitch(false);
                                m_bATP_Locked = true;
                                saveToolStripButton.Enabled = false;
                                MessageBox.Show("Error Loading file. Unknown Unit Type!" + Environment.NewLine +
                                                "ATP locked!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // Rebuilds the tests for the file's unit type, replacing the list
                            // NewATP reset above.
                            Set_Unit_Tests();
                            if (!m_configuration_Control_Manager.LoadConfigControlFile())
                            {
                                bFileLoadSuccessfully = false;
                                strFileErrMsg = "No configuration control file was loaded!";
                            }
                            else
                            {
                                bFileLoadSuccessfully = Load_ATP_Sub_Version_INI(ref strFileErrMsg);
                            }
                            if (bFileLoadSuccessfully)
                            {
                                m_bATP_Locked = false;
                                EnableTestSwitch(true);
                                // The version check waits until config_control.ini has set
                                // m_strFull_ATP_Version. A mismatch locks the ATP and returns
                                // without loading results.
                                if (xmlGenElement["ATP_Version"].InnerText != m_strFull_ATP_Version)
                                {
                                    EnableTestSwitch(false);
                                    m_bATP_Locked = true;
                                    saveToolStripButton.Enabled = false;
                                    MessageBox.Show("Incorrect ATP version!" + Environment.NewLine +
                                                    "The loaded file created using '" + strTitle + "' ATP version " + xmlGenElement["ATP_Version"].InnerText + Environment.NewLine +
                                                    "Please use the correct ATP software to open this file." + Environment.NewLine + Environment.NewLine +
                                                    "The ATP program is locked!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            saveToolStripButton.Enabled = true;
                        }

                        


                        xmlGenElement = xmlDoc.DocumentElement["TestsList"];
                        for (i = 0; i < m_arTestsList.Count; i++)
                        {
                            GeneralTestForm tst = m_arTestsList[i];
                            // Each test is found by its exact TestName inside TestDetails; that is
                            // why InitializeTests warns about duplicate names.
                            string strTmp = String.Format("descendant::TestDetails[@TestName='{0}']", tst.TestName);
                            curTest = xmlGenElement.SelectSingleNode(strTmp);

                            // For the final-versions test, a miss on the plain name is retried as
                            // "<name> - <type>" for each Display_Type. The first match also
                            // switches the test to that display type.
                            if (curTest == null && m_Final_Version_Test_Index.Count > 0 && i == m_Final_Version_Test_Index[0])
                            {
                                Final_Version_Test FVT = (Final_Version_Test)tst;
                                Display_Type[] DT_Arr = (Display_Type[])(Enum.GetValues(typeof(Display_Type)));
                                foreach (Display_Type DT in DT_Arr)
                                {
                                    strTmp = String.Format("descendant::TestDetails[@TestName='{0}']", FVT.GeneralTestName + " - " + DT.ToString());
                                    curTest = xmlGenElement.SelectSingleNode(strTmp);
                                    if (curTest != null)
                                    {
                                        FVT.UpdateTestControlByDisplayType(DT);
                                        break;
                                    }
                                }
                            }

                            // A missing or failing test is reported and skipped; the remaining
                            // tests still load.
                            if (curTest == null)
                                MessageBox.Show(String.Format("Erorr Loading '{0}'.{1}Can't find the '{2}' details in the file.", Path.GetFileName(openFileDialog1.FileName), Environment.NewLine, tst.TestName),
                                                "Open file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                            {
                                try
                                {
                                    tst.LoadFromXml(curTest);
                                }
                                catch (Exception err2)
                                {
                                    MessageBox.Show(String.Format("Erorr Loading '{0}'.{1}Error at '{2}' details in the file:{1}{3}",
                                                        Path.GetFileName(openFileDialog1.FileName), Environment.NewLine, tst.TestName, err2.Message),
                                                    "Open file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }

                        lblTesterName.Text = (string)lblTesterName.Tag + m_strTesterName;
                        lblPlaceOfTest.Text = (string)lblPlaceOfTest.Tag + m_strPlaceOfTest;
                        lblAtpStartTime.Text = (string)lblAtpStartTime.Tag + m_ATP_StartTime.ToString();
                        lblUUTSerialNumber.Text = (string)lblUUTSerialNumber.Tag + m_strSerialNumber;
                        // m_nCurrentTest was set to 0 by NewATP or InitializeTests, so this reads
                        // "1/N".
                        lblCurrentTest.Text = string.Format("{0}{1}/{2}", (string)lblCurrentTest.Tag, m_nCurrentTest + 1, m_arTestsList.Count);

                        // As in Load and New, the start-up hook runs before the current test sends
                        // its start-up commands.
                        ATP_StartUp_Function();

                        // Start at test 1 (already selected in function NewATP)
                        m_arTestsList[m_nCurrentTest].SendStartUpCommands();

                        if (!bFileLoadSuccessfully)
                        {
                            EnableTestSwitch(false);
                            m_bATP_Locked = true;
                            
                            MessageBox.Show(strFileErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                        treeViewTestsList.Focus();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Exit the program
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Creates all tests according to the project
        /// </summary>
        private void InitializeTests()
        {
            // Rebuilds the whole test set from Tests_Definition for the current m_Unit_Type.
            // Because the lists, tree and panel are cleared first, it can run again through
            // Set_Unit_Tests.
            try
            {
                m_arTestsList.Clear();
                treeViewTestsList.Nodes.Clear();
                splitContainerTests.Panel1.Controls.Clear();
                // The version index lists are rebuilt with the tests, so their indices stay valid.
                m_Version_Test_Index.Clear();
                m_Final_Version_Test_Index.Clear();
               
                m_ptTestsLocation = new Point(0, 0);



                m_TreeNodeTests = new TreeNode("Test list", TREE_IMAGE_LIST, TREE_IMAGE_LIST);
                // The root carries a Father_Node_Struct, so SetTestsNumbers and the print code
                // treat it as a group.
                m_TreeNodeTests.Tag = new Father_Node_Struct(false);

                Tests_Definition();

                // Numbering runs after every test has its node and before the root goes into the
                // TreeView.
                SetTestsNumbers(m_TreeNodeTests, "");
                treeViewTestsList.Nodes.Add(m_TreeNodeTests);
                m_TreeNodeTests.ExpandAll();
                m_TreeNodeTests.EnsureVisible();

                int i, j;
                GeneralTestForm curTest = null;
                for (i = 0; i < m_arTestsList.Count; i++)
                {
                    curTest = m_arTestsList[i];

                    curTest.Visible = false;
                    // Every page gets the same location and fills the panel; only one is visible
                    // at a time.
                    curTest.Location = m_ptTestsLocation;
                    splitContainerTests.Panel1.Controls.Add(curTest);
                    curTest.Dock = DockStyle.Fill;
                    curTest.InitializeTest();
                    // Pairwise check of trimmed, lower-cased names. Each duplicate pair is
                    // reported twice, as (i,j) and (j,i), and loading continues.
                    for (j = 0; j < m_arTestsList.Count; j++)
                    {
                        if (m_arTestsList[j].TestName.ToLower().Trim() == curTest.TestName.ToLower().Trim() && j != i)
                        {
                            MessageBox.Show("Using a specific test name more than once is not allowed!" + Environment.NewLine + Environment.NewLine +
                                            "'" + curTest.TestName + "' used in tests " + i.ToString() + ", " + j.ToString() + " (zero based)!" + Environment.NewLine + Environment.NewLine +
                                            "It will cause problems loading a saved ATP file!", "Serious error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                // With no tests, m_nCurrentTest keeps its old value and nothing is loaded.
                if (m_arTestsList.Count > 0)
                {
                    GeneralTestForm.m_bSendStartUpCommands = false;
                    m_nCurrentTest = 0;
                    m_arTestsList[m_nCurrentTest].TestLoad();
                    Mark_Test_In_Tree(m_arTestsList[m_nCurrentTest].Tree_Node, true);
                    m_arTestsList[m_nCurrentTest].Visible = true;
                    GeneralTestForm.m_bSendStartUpCommands = true;
                }

                lblCurrentTest.Text = string.Format("{0}{1}/{2}", (string)lblCurrentTest.Tag, m_nCurrentTest + 1, m_arTestsList.Count);

                // Applies the deactivated label, button and LED state to the new video tests.
                EnableVideoDetection(false);

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                GeneralTestForm.m_bSendStartUpCommands = true;
            }
        }

        /// <summary>
        /// Add test node to tree view
        /// </summary>
        /// <param name="listIndex">Test index in list view</param>
        /// <param name="fatherNode">Father node of the new node</param>
        private void AddTreeNode(int listIndex, TreeNode fatherNode)
        {
            // The node's Tag, the test's List_Index and its list position are the same number;
            // double-click and SetTestsNumbers read it back from the Tag. listIndex must already
            // be valid, so callers add the test before the node.
            GeneralTestForm tst = m_arTestsList[listIndex];
            TreeNode tn = new TreeNode(tst.TestName);
            tn.Tag = listIndex;
            fatherNode.Nodes.Add(tn);

            tst.Tree_Node = tn;
            tst.List_Index = listIndex;
        }

        /// <summary>
        /// Disable switch test to prevent cheating on
        /// automatic tests by switch to the next test.
        /// </summary>
        private void AutomaticTestStart()
        {
            // Installed as GeneralTestForm.AutomaticTestStart; it has no effect while the ATP is
            // locked.
            EnableTestSwitch(false);
        }

        /// <summary>
        /// Enable switch test back after automatic test is complete.
        /// </summary>
        private void AutomaticTestEnd()
        {
            EnableTestSwitch(true);
        }

        /// <summary>
        /// Enable or disable the test switch by toolbar buttons and menu items.
        /// Member m_bEnableTestSwitch is the indicator for child classes.
        /// </summary>
        /// <param name="enable">True to enable, False to disable</param>
        private void EnableTestSwitch(bool enable)
        {
            // A locked ATP ignores the call, including calls from automatic tests, so it stays
            // locked.
            if (m_bATP_Locked)
                return;

            m_bEnableTestSwitch = enable;

            toolStripButtonNextTest.Enabled = enable;
            toolStripButtonPrevTest.Enabled = enable;
            previousToolStripMenuItem.Enabled = enable;
            nextToolStripMenuItem.Enabled = enable;
        }

        /// <summary>
        /// Creates text file that contains all the tests and their description
        /// </summary>
        private void CreateAtpTextFile()
        {
            // Writes each test's full name, note if present, and text to "<project> Tests
            // text.txt" in the program folder.
            try
            {
                String path = Application.StartupPath;
                // Adds the trailing separator only when it is missing.
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path += Path.DirectorySeparatorChar.ToString();
                String strTitle = PROJECT_NAME;
                path += strTitle + " Tests text.txt";
                // Encoding.Unicode writes UTF-16 with a byte-order mark, keeping the non-ASCII
                // instruction text intact; false overwrites any existing file.
                StreamWriter fileStr = new StreamWriter(path, false, Encoding.Unicode);

                fileStr.WriteLine(this.Text);
                fileStr.WriteLine();
                for (int i = 0; i < m_arTestsList.Count; i++)
                {
                    fileStr.WriteLine(m_arTestsList[i].FullTestName);
                    fileStr.WriteLine();
                    if (m_arTestsList[i].TestNote != "")
                    {
                        fileStr.Write(m_arTestsList[i].TestNote + Environment.NewLine);
                        fileStr.WriteLine();
                    }
                    fileStr.Write(m_arTestsList[i].TestText + Environment.NewLine);
                    fileStr.WriteLine();
                    fileStr.WriteLine();
                }

                fileStr.Close();

                MessageBox.Show("Export ATP Text done!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception err)
            {
                MessageBox.Show("Error wile trying to write the tests text file." + Environment.NewLine + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void exportATPTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateAtpTextFile();
        }


        /// <summary>
        /// Checks config_control.ini and copies its values into the version fields. Any exception
        /// becomes errMsg with a lock notice and a false return, so callers lock the ATP rather
        /// than fail. A value equal to "Not Set Yet!", the placeholder Create_ATP_INI_Versions_File
        /// writes, is rejected.
        /// </summary>
        private bool Load_ATP_Sub_Version_INI(ref string errMsg)
        {
            try
            {
                // Starts from ATP_VERSION and ATL_DOCUMENT_NUMBER, so a failure part way through
                // leaves those values instead of partial ones.
                if (MULTI_UNIT_ATP)
                {
                    m_strFull_ATP_Version = ATP_VERSION;
                    m_strFull_ATL_Revision = ATL_DOCUMENT_NUMBER;

                }

                String strFolder = Application.StartupPath;
                if (!strFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    strFolder += Path.DirectorySeparatorChar.ToString();
                // The file is looked for in the program folder.
                if (!File.Exists(strFolder + Configuration_Control_Data.FILENAME))
                    throw new Exception("Can't find the file 'config_control.ini'.");


                String strTitle = PROJECT_NAME;
                if (MULTI_UNIT_ATP) 
                    strTitle = MULTI_UNIT_ATP_PROJECT_NAME;
                // ProjectName must match the same title used on save and open.
                if (m_configuration_Control_Manager.GetParameterValue(Configuration_Control_Data.ATL_DOC_DATA, "ProjectName") != strTitle)
                    throw new Exception("The file '" + VersionTest_Base.VERSIONS_FILE_NAME + "' is not a '" + strTitle + $"' {Configuration_Control.Configuration_Control_Data.FILENAME} file!");

                string strATL_Revision = m_configuration_Control_Manager.GetParameterValue(Configuration_Control_Data.ATL_DOC_DATA, "ATL_Revision");
                // The placeholder check ignores case, so "not set yet!" is rejected too.
                if (strATL_Revision.ToLower() == "Not Set Yet!".ToLower())
                {
                    throw new Exception("ATL Revision is not set!");
                }

                    string strATL_Doc_No = m_configuration_Control_Manager.GetParameterValue(Configuration_Control_Data.ATL_DOC_DATA, "ATL_Doc_No");
                    if (strATL_Doc_No.ToLower() == "Not Set Yet!".ToLower())
                    {
                        throw new Exception("ATL document number is not set!");
                    }
                    // ATL_Doc_No "123" and ATL_Revision "B" give "123 B"; a number that already
                    // ends in a space gets no second one.
                    ATL_DOCUMENT_NUMBER = strATL_Doc_No;
                    m_strFull_ATL_Revision = ATL_DOCUMENT_NUMBER;
                    if (!m_strFull_ATL_Revision.EndsWith(" "))
                        m_strFull_ATL_Revision += " ";
                   m_strFull_ATL_Revision += strATL_Revision;




                string strATP_Software_Version = m_configuration_Control_Manager.GetParameterValue(Configuration_Control_Data.ATP_DOC_DATA, "ATP_Software_Version");
                if (strATP_Software_Version.ToLower() == "Not Set Yet!".ToLower())
                {
                    throw new Exception("ATP software version is not set!");

                }
                // The software version becomes both the static ATP_VERSION and the version
                // compared with opened files.
                ATP_VERSION = strATP_Software_Version;
                 m_strFull_ATP_Version = ATP_VERSION;

                 // The window title now shows the loaded version.
                 this.Text = strTitle + " ATP    ver. " + ATP_VERSION;

                Atp_Document_Number = m_configuration_Control_Manager.GetParameterValue(Configuration_Control_Data.ATP_DOC_DATA, "ATP_Doc_No");
                errMsg = "";
                return true;
            }
            catch (Exception err)
            {
               
                errMsg = "Error while trying to load config_control.ini file!" + Environment.NewLine + Environment.NewLine + err.Message +
                         Environment.NewLine + Environment.NewLine + "The ATP program is locked!";
                return false;
            }
        }
       
        /// <summary>
        /// Creates the configuration control file with all available versions.
        /// </summary>
        private void createVersionsFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refuses to write the file if two version tests share a VersionDescription, because
            // descriptions name sections in config_control.ini.
            try
            {
                // first check that there are no more than one description with the same name
                for (int i = 0; i < m_Version_Test_Index.Count; i++)
                {
                    // Compares every ordered pair, so a duplicate is found from either side; the
                    // first one found throws.
                    string strDesc = ((NewVersionTest_Base)(m_arTestsList[m_Version_Test_Index[i]])).VersionDescription;
                    for (int j = 0; j < m_Version_Test_Index.Count; j++)
                    {
                        if (i == j)
                        {
                            continue;
                        }
                        else if (strDesc == ((NewVersionTest_Base)(m_arTestsList[m_Version_Test_Index[j]])).VersionDescription)
                            throw new Exception("The version description '" + strDesc + "' exists more then once!");
                    }
                }

                Create_ATP_Versions_File();
            }
            catch (Exception err)
            {
                MessageBox.Show("Error while trying to create versions file." + Environment.NewLine + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

         /// <summary>
         /// Public entry point; it writes the INI form of the versions file.
         /// </summary>
         public void Create_ATP_Versions_File()
        {
            Create_ATP_INI_Versions_File();
        }

         /// <summary>
         /// Writes a fresh config_control.ini: the document and project keys first, then each
         /// version test's own entries. Every value except ProjectName is the "Not Set Yet!"
         /// placeholder, which Load_ATP_Sub_Version_INI rejects until it is set.
         /// </summary>
         private void Create_ATP_INI_Versions_File()
        {
            try
            {
                // Starts from empty data, so any values the manager held are dropped.
                m_configuration_Control_Manager.ClearConfigControlData();

                String strTitle = PROJECT_NAME;
                if (MULTI_UNIT_ATP) 
                    strTitle = MULTI_UNIT_ATP_PROJECT_NAME;

                m_configuration_Control_Manager.AddConfigControlData(Configuration_Control_Data.ATP_DOC_DATA, "ATP_Software_Version", "Not Set Yet!");
                m_configuration_Control_Manager.AddConfigControlData(Configuration_Control_Data.ATP_DOC_DATA, "ATP_Doc_No", "Not Set Yet!");
                m_configuration_Control_Manager.AddConfigControlData(Configuration_Control_Data.ATL_DOC_DATA, "ProjectName", strTitle);
                m_configuration_Control_Manager.AddConfigControlData(Configuration_Control_Data.ATL_DOC_DATA, "ATL_Doc_No", "Not Set Yet!");
                m_configuration_Control_Manager.AddConfigControlData(Configuration_Control_Data.ATL_DOC_DATA, "ATL_Revision", "Not Set Yet!");
                

                // Single-unit builds write sections for the version tests in the current list.
                if (!MULTI_UNIT_ATP)
                {

                    for (int i = 0; i < m_Version_Test_Index.Count; i++)
                    {
                            NewVersionTest_Base vt = (NewVersionTest_Base)(m_arTestsList[m_Version_Test_Index[i]]);
                            vt.Create_Versions_File(m_configuration_Control_Manager, vt.VersionDescription);
                            // Each single-unit section also gets an ATL_Revision placeholder.
                            m_configuration_Control_Manager.AddConfigControlData(vt.VersionDescription, "ATL_Revision", "Not Set Yet!");
                        
                    }
               }
                else
                {
               
                      // Multi-unit builds use three stand-alone version tests instead of the
                      // current list, so the sections do not depend on which unit type is loaded.
                      List<NewVersionTest_Base> All_Config_Control_Tests =  Get_All_Versions_Tests_For_Multi_Unit_ATP_INI();
                        for (int i = 0; i < All_Config_Control_Tests.Count; i++)
                        {
                            NewVersionTest_Base vt = All_Config_Control_Tests[i];
                            vt.Create_Versions_File(m_configuration_Control_Manager, vt.VersionDescription);
                        }
                      
 
                }
                

                    m_configuration_Control_Manager.SaveConfigControlFile();
                    MessageBox.Show("Versions file created successfully!" + Environment.NewLine +
                                    "The versions are not set yet!" + Environment.NewLine +
                                    "Use the 'Set ATP Versions' software to set the appropriate versions" + Environment.NewLine +
                                    "and then rename the file to '" + VersionTest_Base.VERSIONS_FILE_NAME + "'.",
                                    "Create versions file", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                catch (Exception err)
                {
                    MessageBox.Show("Error while trying to create versions file." + Environment.NewLine + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// Marks the current test with different font and fore/back colors and unmarks the previous one
        /// </summary>
        /// <param name="treeNode">Tree node to mark</param>
        /// <param name="mark">True to mark with bold font and back color, false to remove any marks</param>
        private void Mark_Test_In_Tree(TreeNode treeNode, bool mark)
        {
            // Marking sets the bold font and a yellow background.
            if (mark)
            {
                // The bold font is built from the tree's font the first time any node is marked.
                if (m_fntMarkedTest == null)
                    m_fntMarkedTest = new System.Drawing.Font(treeNode.TreeView.Font, FontStyle.Bold);
                treeNode.NodeFont = m_fntMarkedTest;
                treeNode.BackColor = Color.Yellow;
                // Reassigns the same text, so the node is refreshed with its new font.
                treeNode.Text += string.Empty;
            }
            else
            {
                // Unmarking restores the tree's own font and colours, ForeColor included.
                treeNode.NodeFont = treeNode.TreeView.Font;
                treeNode.ForeColor = treeNode.TreeView.ForeColor;
                treeNode.BackColor = treeNode.TreeView.BackColor;
                treeNode.Text += string.Empty;
            }
        }

        /// <summary>
        /// Initiallize TCP server 
        /// </summary>
        private void Init_Etherner_Server()
        {
            try
            {
                // Created once per form on ETHERNET_PORT; New only starts or stops it.
                GeneralTestForm.m_Server = new Server(null, ETHERNET_PORT);
                GeneralTestForm.m_Server.UpdateServerStatusCallback = new Server.CallbackUpdateServerStatus(UpdateServerStatusCallback);
                GeneralTestForm.m_Server.ServerErrorCallback = new Server.CallbackServerError(ServerErrorCallback);
                GeneralTestForm.m_Server.MESSAGE_TIMEOUT = MESSAGE_TIMEOUT;
            }
            catch { throw; }
        }

        /// <summary>
        /// Start the server
        /// </summary>
        private void Strart_Etherner_Server()
        {
            try
            {
                // A start failure reaches the caller's handler.
                GeneralTestForm.m_Server.StartServer();
            }
            catch { throw; }
        }

        /// <summary>
        /// Callback used by Server after receiving data
        /// </summary>
        /// <param name="msg">server message</param>
        private void UpdateServerStatusCallback(string msg)
        {
            // Re-invokes itself on the UI thread when called from the server's thread.
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegateString(UpdateServerStatusCallback), new object[] { msg });
            else
            {
                // Black marks a normal status; ServerErrorCallback uses red.
                lblEthernetServerStatus.Text = (string)lblEthernetServerStatus.Tag + msg;
                lblEthernetServerStatus.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Callback used by Server in case of error
        /// </summary>
        /// <param name="msg">Error message</param>
        private void ServerErrorCallback(string msg)
        {
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegateString(ServerErrorCallback), new object[] { msg });
            else
            {
                // The message box comes first. Line breaks are flattened to spaces so the text
                // fits the one-line status label.
                MessageBox.Show(msg, "Server error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                lblEthernetServerStatus.Text = (string)lblEthernetServerStatus.Tag + msg.Replace(Environment.NewLine, " ");
                lblEthernetServerStatus.ForeColor = Color.Red;
            }
        }


        private void btnConnect_Click(object sender, EventArgs e)
        {
            Connect_Comm();
           
        }

        private void Connect_Comm()
        {
                // Goes through the same retry dialog as start-up; a false result is ignored here,
                // so the form stays open.
                OpenCom();
               
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            Disconnect_Comm();
        }

        private void Disconnect_Comm()
        {
            // Tests can also reach this through GeneralTestForm.Close_Com.
            GeneralTestForm.m_SerialCom.CloseCom();
            btnDisconnect.Enabled = false;
            btnConnect.Enabled = true;

        }

        private void frmMainATPForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the last key is kept; a second press before a read replaces the first.
            lock (m_ThreadLock_LastKey)
            {
                m_nLastKey = e.KeyCode;
            }
        }

        /// <summary>
        /// Returns the last key and clears it to Keys.None under one lock, so each press is
        /// returned once. With no press since the last call, it returns Keys.None.
        /// </summary>
        public static Keys Get_Last_Pressed_Keys()
        {
            Keys received;
            lock (m_ThreadLock_LastKey)
            {
                received = m_nLastKey;
                m_nLastKey = Keys.None;
            }
            return received;
        }

        #endregion

        /// <summary>
        /// Flips the flag, applies it to the label, the button and every video test, then has each
        /// video test update itself.
        /// </summary>
        private void btnVideoDetection_Click(object sender, EventArgs e)
        {
            m_bVideoDetectionactivated = !m_bVideoDetectionactivated;
            EnableVideoDetection(m_bVideoDetectionactivated);
            InitializeVideoTests();
        }

        #region <<------------ Multi Unit SFT ------------->>

        /// <summary>
        /// Title used for multi-unit builds in the window title, in saved files and in file checks.
        /// </summary>
        public const string MULTI_UNIT_ATP_PROJECT_NAME = "SHOHAM";





        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public static string ATP_UNIT_VERSION
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Computed from the static m_Unit_Type on every read. Both unit variants give the
        /// multi-unit name; any other type gives an empty string.
        /// </summary>
        public static string PROJECT_NAME
        {
            get
            {
                return Get_Project_Name_String(m_Unit_Type);
            }
        }
        
        public static string Get_Project_Name_String(Unit_Type unitType)
        {

            if (unitType == Unit_Type.Shoham_Without_I7)
                return MULTI_UNIT_ATP_PROJECT_NAME;

            else if (unitType == Unit_Type.Shoham_With_I7)
                return MULTI_UNIT_ATP_PROJECT_NAME;
            else
                return "";
        }

        /// <summary>
        /// Both unit variants share one part number; any other type, None included, gives an empty
        /// string.
        /// </summary>
        public string PART_NUMBER
        {
            get
            {
                return Get_Part_Number(m_Unit_Type);
            }
        }

        public static string Get_Part_Number(Unit_Type unitType)
        {

            if (unitType == Unit_Type.Shoham_Without_I7)
                return PART_NUMBER_SHOHAM;

            else if (unitType == Unit_Type.Shoham_With_I7)
                return PART_NUMBER_SHOHAM;
            else
                return "";
        }

        /// <summary>
        /// Every branch returns the same chapter, so group numbers always start with "5.".
        /// </summary>
        public static string TESTS_CHAPTER
        {
            get
            {
                if (m_Unit_Type == Unit_Type.Shoham_Without_I7)
                    return TESTS_CHAPTER_SHOHAM;

                else if (m_Unit_Type == Unit_Type.Shoham_With_I7)
                    return TESTS_CHAPTER_SHOHAM;
                else
                    return TESTS_CHAPTER_SHOHAM;
            }
        }

        /// <summary>
        /// Fixed at true, so every MULTI_UNIT_ATP branch in this class is taken.
        /// </summary>
        public static readonly bool MULTI_UNIT_ATP = true;

        /// <summary>
        /// Builds three stand-alone version tests: the ATP versions test and two final-version
        /// sets. Each is set not to load versions at initialization, linked to the manager and
        /// given its unit type before Init_Versions_Parameters.
        /// </summary>
        private List<NewVersionTest_Base> Get_All_Versions_Tests_For_Multi_Unit_ATP_INI()
        {
            List<NewVersionTest_Base> versionsTests = new List<NewVersionTest_Base>();

            VersionTest atpVersionsTest = new VersionTest(Configuration_Control_Data.ATP_VERSIONS);
            atpVersionsTest.VersionDescription = Configuration_Control_Data.ATP_VERSIONS;
            atpVersionsTest.SetConfigurationControlManager(m_configuration_Control_Manager);
            atpVersionsTest.m_b_Load_Versions_At_Initialize = false;
            atpVersionsTest.m_Unit_Type = Unit_Type.Shoham_Without_I7;
            atpVersionsTest.Init_Versions_Parameters(null, null);
            versionsTests.Add(atpVersionsTest);

            Final_Version_Test finalVersionTest = new Final_Version_Test(Configuration_Control_Data.OPERATIONAL_NAMER_VERSIONS);
            finalVersionTest.VersionDescription = Configuration_Control_Data.OPERATIONAL_NAMER_VERSIONS;
            finalVersionTest.SetConfigurationControlManager(m_configuration_Control_Manager);
            finalVersionTest.m_b_Load_Versions_At_Initialize = false;
            finalVersionTest.m_Unit_Type = Unit_Type.Operational;
            finalVersionTest.Init_Versions_Parameters(null, null);
            versionsTests.Add(finalVersionTest);

            finalVersionTest = new Final_Version_Test(Configuration_Control_Data.OPERATIONAL_EITAN_VERSIONS);
            finalVersionTest.VersionDescription = Configuration_Control_Data.OPERATIONAL_EITAN_VERSIONS;
            finalVersionTest.SetConfigurationControlManager(m_configuration_Control_Manager);
            finalVersionTest.m_b_Load_Versions_At_Initialize = false;
            finalVersionTest.m_Unit_Type = Unit_Type.Operational;
            finalVersionTest.Init_Versions_Parameters(null, null);
            versionsTests.Add(finalVersionTest);

            return versionsTests;
        }

        /// <summary>
        /// Rebuilds all tests for the current m_Unit_Type.
        /// </summary>
        private void Set_Unit_Tests()
        {
            InitializeTests();
        }

        /// <summary>
        /// Creates the tests of the unit and adds them to the tests tree
        /// </summary>
        private void Tests_Definition()
        {
            // Adds every test in run order under the root node. Each AddTreeNode call must
            // directly follow the matching Add, so that Count - 1 is that test's index.
            ParameterizedTestForm paramTest = null;
            ToggleCommand toggleCmd;

            // Created here but added later, at the USB switch position.
            Select_Connection_ParameterizedTestForm selectConnectionTest = new Select_Connection_ParameterizedTestForm();

            // BIT
            BIT_Test_Long_Res bitTest = new BIT_Test_Long_Res(m_Unit_Type == Unit_Type.Shoham_With_I7);
            bitTest.SetTestText("1.\tלחץ על לחצן \"GET BIT\" בתוכנת הבדיקה וודא הודעת PASS .");
            // Most tests here set m_bForceSerialConnection; those that do not keep the class
            // default.
            bitTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(bitTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // RS-422
            RS422_Test_Lorrovex rs422Test = new RS422_Test_Lorrovex(true, false);
            // Start-up command, sent when this test becomes current.
            rs422Test.AddStartUpCommand(GeneralTestForm.COM_IMX_GRADIENT_ON);
            rs422Test.m_bForceSerialConnection = true;
            rs422Test.SetTestName("RS-422 Communication Test");
            rs422Test.SetTestText("1.\tלחץ על לחצן Start Test בתוכנת הבדיקה ופעל עפ\"י הנחיות בסיום וודא הודעת  PASS.");
            m_arTestsList.Add(rs422Test);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // CAN BUS
            CanBus_Test canBusTest = new CanBus_Test();
            canBusTest.AddStartUpCommand(GeneralTestForm.COM_IMX_GRADIENT_ON);
            canBusTest.m_bForceSerialConnection = true;
            canBusTest.SetTestText("1.חבר מתאם USB to CAN BUS לכניסת CAN BUS A בצמת הESS" + Environment.NewLine +
                                   "2.לחץ בתוכנת הבדיקה על כפתור Start Test וודא שהבדיקה עברה בהצלחה." + Environment.NewLine +
                                   "3.בצע סעיפים 1 - 3 עבור ערוץ: CAN - BUS B.");
            m_arTestsList.Add(canBusTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Discrete inputs
            DiscreteInTest discreteInTest = new DiscreteInTest();
            discreteInTest.m_bForceSerialConnection = true;
            discreteInTest.TestNote = "לפני תחילת הבדיקה וודא שמפסקים DISC_1-4 נמצאים במצב OFF!";
            discreteInTest.SetTestText("1.לחץ על לחצן  Start Testבתוכנת הבדיקה" + Environment.NewLine +
                                       "2.העבר לחצן DIS_1 בצמת הESS למצב  ON." + Environment.NewLine +
                                       "3.וודא שמצב DIS_1 השתנה ממצב \"לא נבדק\" למצב \"תקין\"." + Environment.NewLine +
                                       "4.החזר מצב לחצן DIS - 1 בצב\"ד למצב OFF ." + Environment.NewLine +
                                       "5.בצע סעיפים 1 - 4 עבור DIS_2 - 4.");
            m_arTestsList.Add(discreteInTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // 12V power output
            Power_Output_12V_Test power12VTest = new Power_Output_12V_Test();
            power12VTest.SetTestText("1.חבר את היציאות V12 בצמת הESS לצב\"ד עומס 10 אוהם מק\"ט 1717-760." + Environment.NewLine +
                                     "2.הורד את מפסק 12VDC בצב\"ד העומס למצב SHORT ." + Environment.NewLine +
                                     "3.לחץ לחצן 12V_SHORT בתוכנת הבדיקה וודא שהקצר זוהה." + Environment.NewLine +
                                     "4.הרם את מפסק 12VDC בצב\"ד העומס למצב HIGH וודא צריכת זרם של 2.1±0.3A " + Environment.NewLine +
                                     "5.לחץ על לחצן  12V_LOAD_Low וודא צריכת זרם של 1.55±0.3A." + Environment.NewLine +
                                     "6.הורד את מפסק 12VDC בצב\"ד העומס למצב אמצע ונתק את צמת הESS ממנו ." + Environment.NewLine +
                                     "7.הזן את התוצאות המתקבלות בתוכנת הבדיקה לחץ על כפתור \"בדוק תוצאות\" וודא הודעת  PASS.");
            power12VTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(power12VTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Illumination
            paramTest = new ParameterizedTestForm(true, false);
            paramTest.m_bShowAllPassButton = true;
            paramTest.m_bShowClearResultButton = true;
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("Illumination Test");
            paramTest.SetTestText("1.ודא שתאורת המקשים עובדת בכל המקשים." + Environment.NewLine +
                                  "2.לחץ על לחצן  ILUM_PWR_OFF וודא תאורת מקש POWER  כבויה." + Environment.NewLine +
                                  "3.לחץ על לחצן  ILUM_PWR_GREEN_ON וודא שתאורת מקש POWER  דולקת בצבע ירוק." + Environment.NewLine +
                                  "4.לחץ על לחצן  ILUM_PWR_GREEN_OFF וודא שתאורת מקש POWER  כבויה." + Environment.NewLine +
                                  "5.לחץ על לחצן  ILUM_PWR_RED_ON וודא שתאורת מקש POWER  דולקת בצבע אדום." + Environment.NewLine +
                                  "6.לחץ על לחצן  ILUM_PWR_RED_OFF וודא שתאורת מקש POWER  כבויה." + Environment.NewLine +
                                  "7.לחץ על לחצן ILUM_ OFF וודא תאורת מקשים מלבד מקש POWER כבויה." + Environment.NewLine +
                                  "8.לחץ על לחצן ILUM_ ON וודא תאורת מקשים מלבד מקש POWER דולקת.");
            paramTest.AddStartUpCommand(GeneralTestForm.COM_ILLUM_ON);
            paramTest.AddStartUpCommand(GeneralTestForm.COM_ILLUM_MAX);
            paramTest.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_GREEN_ON);
            paramTest.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_GREEN_MAX_ILLUMINATION);
            paramTest.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_RED_OFF);
            paramTest.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_RED_MAX_ILLUMINATION);
            // In this file, a toggle built with true, true, 100 holds one named command plus
            // AddMultiCommand extras; its first number equals the group's total, here 1 + 1 = 2.
            toggleCmd = new ToggleCommand(2, true, true, 100);
            toggleCmd.AddCommand("ILUM PWR OFF", GeneralTestForm.COM_ILLUM_PWR_GREEN_OFF);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_ILLUM_PWR_RED_OFF);
            paramTest.AddToggleCommand(toggleCmd);
            // With false, two AddCommand calls fill the two-command group instead of one command
            // plus extras.
            toggleCmd = new ToggleCommand(2, false);
            toggleCmd.AddCommand("ILUM PWR GREEN ON", GeneralTestForm.COM_ILLUM_PWR_GREEN_ON);
            toggleCmd.AddCommand("ILUM PWR GREEN OFF", GeneralTestForm.COM_ILLUM_PWR_GREEN_OFF);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(2, false);
            toggleCmd.AddCommand("ILUM PWR RED ON", GeneralTestForm.COM_ILLUM_PWR_RED_ON);
            toggleCmd.AddCommand("ILUM PWR RED OFF", GeneralTestForm.COM_ILLUM_PWR_RED_OFF);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(2, false);
            toggleCmd.AddCommand("ILUM OFF", GeneralTestForm.COM_ILLUM_OFF);
            toggleCmd.AddCommand("ILUM ON", GeneralTestForm.COM_ILLUM_ON);
            paramTest.AddToggleCommand(toggleCmd);
            // One pass/fail row per item.
            paramTest.AddPassFailParameter("POWER key Ilum Off");
            paramTest.AddPassFailParameter("POWER key Green Ilum ON/OFF OK");
            paramTest.AddPassFailParameter("POWER key Red Ilum ON/OFF OK");
            paramTest.AddPassFailParameter("Keys Illumination ON/OFF OK");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // DSP-A to LCD
            paramTest = new ParameterizedTestForm(false, false);
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("DSP-A TO Lcd Test");
            paramTest.SetTestText("1.לחץ על לחצן DSP - A_BAR בתוכנת הבדיקה." + Environment.NewLine +
                                  "2.וודא בר רמות אפור נקי מרעשים ורואים את רמות משחור ללבן ללא מריחה ושיבושים." + Environment.NewLine +
                                  "3.לחץ על לחצן DSP - A_COLOR_BAR בתוכנת הבדיקה." + Environment.NewLine +
                                  "4.וודא בר רמות צבע נקיה מרעשים ללא מריחה ושיבושים." + Environment.NewLine +
                                  "5.בסיום לחץ על לחצן PASS / FAIL בהתאם לתוצאת הבדיקה." + Environment.NewLine +
                                  "6.\tבסיום לחץ PASS/FAIL בהתאמה.");
            // DSP-A groups hold four commands, including the OSD clear step.
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A BAR", GeneralTestForm.COM_ATP_ON);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A COLOR BAR", GeneralTestForm.COM_ATP_ON);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_COLOR_BAR);
            paramTest.AddToggleCommand(toggleCmd);
            paramTest.AddPassFailParameter("DSP-A BAR / COLOR BAR OK");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // DSP-B to LCD
            paramTest = new ParameterizedTestForm(false, false);
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("DSP-B TO Lcd Test");
            paramTest.SetTestText("1.לחץ על לחצן DSP - B_BAR בתוכנת הבדיקה." + Environment.NewLine +
                                  "2.וודא בר רמות אפור נקי מרעשים ורואים את רמות משחור ללבן ללא מריחה ושיבושים." + Environment.NewLine +
                                  "3.לחץ על לחצן DSP - B_COLOR_BAR בתוכנת הבדיקה." + Environment.NewLine +
                                  "4.וודא בר רמות צבע נקיה מרעשים ללא מריחה ושיבושים." + Environment.NewLine +
                                  "5.בסיום לחץ על לחצן PASS / FAIL בהתאם לתוצאת הבדיקה." + Environment.NewLine +
                                  "6.\tבסיום לחץ PASS/FAIL בהתאמה.");
            // DSP-B and DSP-D groups hold three commands, with no OSD clear step.
            toggleCmd = new ToggleCommand(3, true, true, 100);
            toggleCmd.AddCommand("DSP-B BAR", GeneralTestForm.COM_ATP_ON);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SHOW_DSP_B);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_B_BAR);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(3, true, true, 100);
            toggleCmd.AddCommand("DSP-B COLOR BAR", GeneralTestForm.COM_ATP_ON);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SHOW_DSP_B);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_B_COLOR_BAR);
            paramTest.AddToggleCommand(toggleCmd);
            paramTest.AddPassFailParameter("DSP-B BAR / COLOR BAR OK");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // DSP-D to LCD
            paramTest = new ParameterizedTestForm(false, false);
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("DSP-D TO Lcd Test");
            paramTest.SetTestText("1.לחץ על לחצן DSP - D_BAR בתוכנת הבדיקה." + Environment.NewLine +
                                  "2.וודא בר רמות אפור נקי מרעשים ורואים את רמות משחור ללבן ללא מריחה ושיבושים." + Environment.NewLine +
                                  "3.לחץ על לחצן DSP - D_COLOR_BAR בתוכנת הבדיקה." + Environment.NewLine +
                                  "4.וודא בר רמות צבע נקיה מרעשים ללא מריחה ושיבושים." + Environment.NewLine +
                                  "5.בסיום לחץ על לחצן PASS / FAIL בהתאם לתוצאת הבדיקה." + Environment.NewLine +
                                  "6.\tבסיום לחץ PASS/FAIL בהתאמה.");
            toggleCmd = new ToggleCommand(3, true, true, 100);
            toggleCmd.AddCommand("DSP-D BAR", GeneralTestForm.COM_ATP_ON);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SHOW_DSP_D__IMX);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_D_BAR);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(3, true, true, 100);
            toggleCmd.AddCommand("DSP-D COLOR BAR", GeneralTestForm.COM_ATP_ON);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SHOW_DSP_D__IMX);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_D_COLOR_BAR);
            paramTest.AddToggleCommand(toggleCmd);
            paramTest.AddPassFailParameter("DSP-D BAR / COLOR BAR OK");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // SDI inputs
            paramTest = new ParameterizedTestForm(true, false);
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("SDI In Test (DSPA SDI_IN 1-4)");
            paramTest.SetTestText("1.חבר בר SDI ברזולוציה של  1080P 30Hz לכניסת וידאו  SDI 1 IN בצמת הESS." + Environment.NewLine +
                                  "2.לחץ על לחצן DSPA_SDI_IN1 בתוכנת ה - ATP." + Environment.NewLine +
                                  "3.וודא שהינך רואה בצג תמונת הוידאו נקיה מרעשים ללא מריחה או שינוי בצבע." + Environment.NewLine +
                                  "4.בסיום לחץ PASS / FAIL בהתאמה." + Environment.NewLine +
                                  "5.בצע את סעיפים 1 - 4עבור כניסות וידאו SDI 2 - 4 IN  שבצמות הESS.");
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A SDI IN1", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_SDI_IN1);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A SDI IN2", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_SDI_IN2);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A SDI IN3", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_SDI_IN3);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A SDI IN4", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_SDI_IN4);
            paramTest.AddToggleCommand(toggleCmd);
            paramTest.AddPassFailParameter("DSP-A SDI IN1");
            paramTest.AddPassFailParameter("DSP-A SDI IN2");
            paramTest.AddPassFailParameter("DSP-A SDI IN3");
            paramTest.AddPassFailParameter("DSP-A SDI IN4");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // PAL video inputs
            paramTest = new ParameterizedTestForm(true, false);
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("Video in Test (DSPA VIN 1-4)");
            paramTest.SetTestText("1.חבר בר PAL לכניסת וידאו SDI 1 IN בצמת הESS." + Environment.NewLine +
                                  "2.בחר בבר חצי מסך כל הצבעים וחצי מסך רמות אפור." + Environment.NewLine +
                                  "3.לחץ על לחצן DSPA_PAL_IN1 בתוכנת ה - ATP." + Environment.NewLine +
                                  "4.וודא שהינך רואה בצג שתמונת הוידאו נקיה מרעשים ללא מריחה או שינוי בצבע ובחצי מסך תחתון רואים רמות אפור המוצגות בהדרגה מרמה בהירה לרמה כהה של צבע אפור." + Environment.NewLine +
                                  "5.בסיום לחץ PASS / FAIL בהתאמה." + Environment.NewLine +
                                  "6.בצע את סעיפים 1 - 5 עבור כניסות וידאו SDI 2 - 4 IN  שבצמות הESS.");
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A PAL IN1", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_PAL_IN1);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A PAL IN2", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_PAL_IN2);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A PAL IN3", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_PAL_IN3);
            paramTest.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A PAL IN4", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_PAL_IN4);
            paramTest.AddToggleCommand(toggleCmd);
            paramTest.AddPassFailParameter("DSP-A PAL IN1");
            paramTest.AddPassFailParameter("DSP-A PAL IN2");
            paramTest.AddPassFailParameter("DSP-A PAL IN3");
            paramTest.AddPassFailParameter("DSP-A PAL IN4");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // IMX8 communication
            IMX8_COM_OK_Test imx8ComTest = new IMX8_COM_OK_Test();
            imx8ComTest.SetTestText("1.\tלחץ בתוכנת הבדיקה על כפתור Start Test וודא הודעת  PASS.");
            imx8ComTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(imx8ComTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // IMX8 to LCD
            paramTest = new ParameterizedTestForm(false, false);
            paramTest.m_bForceSerialConnection = true;
            paramTest.SetTestName("IMX8 TO LCD Test");
            paramTest.SetTestText("1.לחץ על לחצן Gradient_ON IMX_ בתוכנת ה - ATP." + Environment.NewLine +
                                  "2.וודא שהינך רואה על  המסך תמונה נקיה מרעשים ללא מריחה ושיבושים." + Environment.NewLine +
                                  "3.וודא שהינך רואה את כל המסגרת הלבנה המופיעה על הצג בשלמותה." + Environment.NewLine +
                                  "4.לחץ על לחצן Gradient_OFF IMX_ בתוכנת ה - ATPוודא צג חוזר למצבו הקודם." + Environment.NewLine +
                                  "5.בסיום לחץ PASS / FAIL בהתאמה.");
            toggleCmd = new ToggleCommand(3, true, true, 100);
            toggleCmd.AddCommand("IMX Gradient ON", GeneralTestForm.COM_SHOW_DSP_D__IMX);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_D_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_IMX_GRADIENT_ON);
            paramTest.AddToggleCommand(toggleCmd);
            // A plain command, not a toggle group.
            paramTest.AddCommand("IMX Gradient OFF", GeneralTestForm.COM_IMX_GRADIENT_OFF);
            paramTest.AddPassFailParameter("IMX Gradient ON/OFF OK");
            m_arTestsList.Add(paramTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Control Panel BIT
            BIT_Test controlPanelBitTest = new BIT_Test();
            controlPanelBitTest.SetTestName("Control Panel BIT Test");
            controlPanelBitTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(controlPanelBitTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // USB keyboard
            m_arTestsList.Add(new USB_Keyboard_Sim_Test());
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // MAC address
            MAC_Address_Test macAddressTest = new MAC_Address_Test();
            macAddressTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(macAddressTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Watchdog
            ResetTest_Long_Res watchdogTest = new ResetTest_Long_Res();
            watchdogTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(watchdogTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Slave versions
            m_arTestsList.Add(new Slave_VersionTest());
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // RTC format
            RTC_Format rtcFormatTest = new RTC_Format();
            rtcFormatTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(rtcFormatTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // SDI OUT
            SDI_Out_Test sdiOutTest = new SDI_Out_Test(new FenroRex.FenroRex_Response.BIT_NAME[] { FenroRex.FenroRex_Response.BIT_NAME.CD_SDI_Exist_U15 });
            sdiOutTest.m_bForceSerialConnection = true;
            sdiOutTest.m_bDetectionLedUsed = true;
            sdiOutTest.SetTestName("SDI Out Test");
            sdiOutTest.SetTestText("1.חבר צג SDI ליציאת וידאו SDI OUT בצמת הESS." + Environment.NewLine +
                                   "2.לחץ על לחצן SDI OUT בתוכנת ה - ATP." + Environment.NewLine +
                                   "3.וודא שהינך רואה בצג בר רמות אפור נקי מרעשים ושנורית SDI OUT ירוקה.");
            toggleCmd = new ToggleCommand(3, true, true, 100);
            toggleCmd.AddCommand("SDI OUT", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR);
            sdiOutTest.AddToggleCommand(toggleCmd);
            sdiOutTest.AddDetectionLedParameter("SDI OUT");
            m_arTestsList.Add(sdiOutTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // SDI IN1
            SDI_PAL_Inputs_Test sdiInTest = new SDI_PAL_Inputs_Test(true, false, new FenroRex.FenroRex_Response.BIT_NAME[] { FenroRex.FenroRex_Response.BIT_NAME.EQ_SDI1_Exist_U13 }, Video_Type.SDI);
            sdiInTest.m_bForceSerialConnection = true;
            sdiInTest.m_bDetectionLedUsed = true;
            sdiInTest.SetTestName("SDI IN1 Detection Test");
            sdiInTest.SetTestText("1.חבר בר SDI ברזולוציה של  1080P 30Hz לכניסת וידאו  SDI 1 IN בצמת הESS." + Environment.NewLine +
                                  "2.לחץ על לחצן DSP-A SDI IN1 בתוכנת ה - ATP." + Environment.NewLine +
                                  "3.וודא שנורית SDI IN1 ירוקה ושהינך רואה בצג את תמונת הוידאו.");
            toggleCmd = new ToggleCommand(4, true, true, 100);
            toggleCmd.AddCommand("DSP-A SDI IN1", GeneralTestForm.COM_SHOW_DSP_A);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_OSD_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_BAR_CLR_SCR);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DSP_A_SDI_IN1);
            sdiInTest.AddToggleCommand(toggleCmd);
            sdiInTest.AddDetectionLedParameter("SDI IN1");
            m_arTestsList.Add(sdiInTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // USB switch
            selectConnectionTest.SetTestName("USB Switch Test");
            selectConnectionTest.SetTestText("1.לחץ על לחצן USB TO I7 בתוכנת ה - ATP וודא שהמקלדת והעכבר המחוברים ליחידה עובדים במחשב ה - I7 הפנימי." + Environment.NewLine +
                                             "2.לחץ על לחצן USB TO IMX בתוכנת ה - ATP וודא שהמקלדת והעכבר עובדים במעבד ה - IMX." + Environment.NewLine +
                                             "3.בסיום לחץ PASS / FAIL בהתאמה.");
            toggleCmd = new ToggleCommand(2, true, true, 100);
            // The USB routing commands are two-element arrays: element 0 is the named command and
            // element 1 follows it.
            toggleCmd.AddCommand("USB TO I7", GeneralTestForm.COM_SET_USB_TO_I7[0]);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SET_USB_TO_I7[1]);
            selectConnectionTest.AddToggleCommand(toggleCmd, true);
            toggleCmd = new ToggleCommand(2, true, true, 100);
            toggleCmd.AddCommand("USB TO IMX", GeneralTestForm.COM_SET_USB_TO_IMX[0]);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_SET_USB_TO_IMX[1]);
            selectConnectionTest.AddToggleCommand(toggleCmd, true);
            selectConnectionTest.AddPassFailParameter("USB to I7 OK");
            selectConnectionTest.AddPassFailParameter("USB to IMX OK");
            m_arTestsList.Add(selectConnectionTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // DSPs tables
            DSPs_Test dspsTest = new DSPs_Test(false, true, false);
            dspsTest.m_bForceSerialConnection = true;
            dspsTest.SetTestName("DSPs Tables Test");
            dspsTest.SetTestText("1.לחץ על לחצן Start בתוכנת ה - ATP." + Environment.NewLine +
                                 "2.המתן לסיום הספירה לאחור וודא שכל טבלאות ה - DSP תקינות והודעת PASS.");
            m_arTestsList.Add(dspsTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Brightness uniformity
            BrightnessUniformity brightnessTest = new BrightnessUniformity();
            brightnessTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(brightnessTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Internal PC DVI
            Internall_Pattern_Test internalPatternTest = new Internall_Pattern_Test();
            internalPatternTest.SetTestName("Internal PC DVI Test");
            internalPatternTest.SetTestText("1.\tלחץ על לחצן \"Internal DVI\" בתוכנת הבדיקה להצגת תמונת המחשב הפנימי על צג היחידה." + Environment.NewLine +
                                            "2.\tוודא שהינך רואה על המסך את תמונת המחשב הפנימי, נקיה מרעשים וללא שיבושים." + Environment.NewLine +
                                            "3.\tבסיום לחץ PASS / FAIL בהתאמה.");
            toggleCmd = new ToggleCommand(2, true, true, 100);
            toggleCmd.AddCommand("Internal DVI", GeneralTestForm.COM_OSD_BAR_OFF);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_DVI_IN_PC);
            internalPatternTest.AddToggleCommand(toggleCmd);
            internalPatternTest.AddPassFailParameter("Internal PC DVI");
            m_arTestsList.Add(internalPatternTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Internal PC RS-422
            m_arTestsList.Add(new PC_Internal_RS422_Test());
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // G3 USB to serial
            m_arTestsList.Add(new G3_USB_To_Serial_Test());
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Versions
            VersionTest versionTest = new VersionTest("Versions Test");
            versionTest.VersionDescription = Configuration_Control_Data.ATP_VERSIONS;
            versionTest.SetConfigurationControlManager(m_configuration_Control_Manager);
            versionTest.m_Unit_Type = Unit_Type.Shoham_Without_I7;
            versionTest.m_bForceSerialConnection = true;
            versionTest.Init_Versions_Parameters(null, null);
            versionTest.SetTestText("1.\tלחץ על לחצן \"Get Versions\" בתוכנת הבדיקה וודא שכל הגירסאות תקינות והודעת PASS.");
            // The index is taken before Add, so it equals the position the test gets.
            m_Version_Test_Index.Add(m_arTestsList.Count);
            m_arTestsList.Add(versionTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Final versions
            Final_Version_Test finalVersionTest = new Final_Version_Test(m_configuration_Control_Manager, TESTS_CHAPTER, "Final Versions Test", m_arTestsList, m_arTestsList.Count);
            finalVersionTest.m_Unit_Type = Unit_Type.Operational;
            finalVersionTest.m_bForceSerialConnection = true;
            finalVersionTest.Init_Versions_Parameters(null, null);
            finalVersionTest.SetTestText("1.\tבחר את סוג הצג של היחידה." + Environment.NewLine +
                                         "2.\tלחץ על לחצן \"קרא גירסאות\" בתוכנת הבדיקה וודא שכל הגירסאות תקינות והודעת PASS.");
            m_Version_Test_Index.Add(m_arTestsList.Count);
            // Also recorded as the final-versions index used when opening files.
            m_Final_Version_Test_Index.Add(m_arTestsList.Count);
            m_arTestsList.Add(finalVersionTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // IMX8 debug console
            IMX8_Debug_COM_Test imx8DebugComTest = new IMX8_Debug_COM_Test();
            imx8DebugComTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(imx8DebugComTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Touch
            Touch_Test touchTest = new Touch_Test();
            touchTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(touchTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Unit serial number
            Unit_Serial_Number_Test unitSerialNumberTest = new Unit_Serial_Number_Test();
            unitSerialNumberTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(unitSerialNumberTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // UUT and ATP PC addresses (settings)
            string strUUT_IP = Environment.GetEnvironmentVariable("UUT_IP");
            string strATP_PC_IP = Environment.GetEnvironmentVariable("ATP_PC_IP");

            // Ethernet (ping)
            Ethernet_Test ethernetTest = new Ethernet_Test(strUUT_IP, false);
            ethernetTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(ethernetTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Ethernet G3 burst
            Ethernet_G3_Test ethernetG3Test = new Ethernet_G3_Test(strUUT_IP, false);
            ethernetG3Test.SetTestName("Ethernet G3 Burst Test");
            ethernetG3Test.m_bForceSerialConnection = true;
            m_arTestsList.Add(ethernetG3Test);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // Ethernet burst
            Ethernet_Burst_Test ethernetBurstTest = new Ethernet_Burst_Test(strATP_PC_IP, strUUT_IP, Ethernet_Burst_Test.Ethernet_Channel_Speed.SPEED_1Gbps, false, m_Unit_Type != Unit_Type.Shoham_With_I7);
            ethernetBurstTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(ethernetBurstTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // DVI IN (Kramer 840Hxl pattern generator); creates the Kramer port the Kramer EDID test uses
            DVI_In_Test dviInTest = new DVI_In_Test();
            dviInTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(dviInTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // EDID through the Kramer 840Hxl
            EDID_Verify_Test_Kramer edidKramerTest = new EDID_Verify_Test_Kramer("GHD10_DVI3.bin");
            edidKramerTest.SetTestName("EDID Verify Test (Kramer)");
            edidKramerTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(edidKramerTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);

            // EDID EEPROM through the QBridge USB-I2C adapter
            EDID_Verify_Test edidTest = new EDID_Verify_Test(null);
            edidTest.SetTestText("1.  Connect the QBridge USB-I2C adapter to a USB port of the PC and to the DVI IN EDID EEPROM (I2C) of the UUT." + Environment.NewLine +
                                 "2.  Press on the \"Verify EDID\" button in the ATP software and verify the \"Pass!\" message.");
            edidTest.m_bForceSerialConnection = true;
            m_arTestsList.Add(edidTest);
            AddTreeNode(m_arTestsList.Count - 1, m_TreeNodeTests);
        }
        #endregion

        public const string PART_NUMBER_SHOHAM = "1717-000";


        /// <summary>
        /// Static and writable: Load_ATP_Sub_Version_INI sets it from config_control.ini, and New
        /// resets it to "????".
        /// </summary>
        public static string ATP_VERSION = "????";


        public const string UNKNOWN_STR = "????";

        /// <summary>
        /// Replaced by ATL_Doc_No from config_control.ini.
        /// </summary>
        public static string ATL_DOCUMENT_NUMBER = UNKNOWN_STR;


        public const string ATP_DOCUMENT_NUMBER_SHOHAM = UNKNOWN_STR;


        public const string TESTS_CHAPTER_SHOHAM = "5";

        /// <summary>
        /// Applies only to the test-page panel, set in the constructor.
        /// </summary>
        public static readonly bool ATP_RIGHT_TO_LEFT = true;

        #region <<------------ Request Form Info ------------>>
        public const string DEFAULT_TESTER_NAME = "-------------";
        public const frmGeneralInformation.Place_Of_Test DEFAULT_PLACE_OF_TEST = frmGeneralInformation.Place_Of_Test.FENVITO;

        public const string ATP_START_YEAR = "2017";          // Constant

        /// <summary>
        /// Timeout given to both the serial port and the TCP server.
        /// </summary>
        public const int MESSAGE_TIMEOUT = 3000;

        /// <summary>
        /// Passed, with the next two, to frmGeneralInformation.Set_Ethernet_Details.
        /// </summary>
        public const bool ALLOW_ETHERNET = false;   // Constant
        public const bool ALLOW_ETHERNET_AND_SERIAL = true;
        public const bool ETHERNET_SELECTED_AS_DEFAULT = true;
        public const string ETHERNET_IP = null;     // Constant
        public const int ETHERNET_PORT = 8005;      // Constant

        public const ATP_Resolution ATP_RESOLUTION = ATP_Resolution.SXGA;
        #endregion

        #region <<------------ Invoke Delegators ------------>>
        /// <summary>
        /// Update communication status while thread options
        /// </summary>
        /// <param name="val1">True for valid communication, false for invalid</param>
        public delegate void InvokeMethodUUT_UpdateCommuncationStatus(bool val1);

        /// <summary>
        /// Used to re-invoke the server callbacks on the UI thread.
        /// </summary>
        protected delegate void InvokeDelegateString(string str);
        #endregion
    }


    /// <summary>
    /// Resolution choices; this form sets SXGA through ATP_RESOLUTION.
    /// </summary>
    public enum ATP_Resolution { None, HD, SXGA, XGA };
}
