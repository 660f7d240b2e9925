/*
 * Drives the main window through its tree, menu items and toolbar buttons against one shared UUT
 * simulator, each test opening its own MainWindow on the simulator's pty and disposing it at the
 * end. RunThreeTests puts a Pass and two Fails into tests 0, 11 and 5 so that saving, opening and
 * printing have mixed results to carry. The texts that MainWindow collects from message boxes
 * stand in for what the operator reads. Files the tests write, in the temp folder or beside the
 * program, are deleted or restored in finally blocks.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Configuration_Control_NS;
using Xunit;

namespace ATP.Tests
{
    // The main window's own jobs, each run through its menu items and toolbar buttons (MainWindow)
    public sealed class MainWindowTests : IClassFixture<UutSimulatorFixture>
    {
        /// <summary>
        /// Shared by every test of the class, so a change sent to it, such as a cleared bit, lasts
        /// until it is sent back.
        /// </summary>
        readonly UutSimulatorFixture m_Uut;

        public MainWindowTests(UutSimulatorFixture uut) { m_Uut = uut; }

        /// <summary>
        /// Picks the first button whose text matches exactly; with no match Find gives null and
        /// PerformClick throws.
        /// </summary>
        static void Press(GeneralTestForm test, string button) { ScreenHost.Find<Button>(test, b => b.Text == button).PerformClick(); }

        static void Mark(GeneralTestForm test, string parameter, string passFail)
        {
            // A prefix match, so "POWER key Red" picks the mark named "POWER key Red Ilum ON/OFF
            // OK"; when several names share a prefix, the first one found wins.
            PassFailParameter p = ScreenHost.Find<PassFailParameter>(test, x => x.ParameterName.StartsWith(parameter));
            ScreenHost.Find<RadioButton>(p, r => r.Text == passFail).PerformClick();
        }

        // BIT Test → Pass, IMX8 UART Test → Fail (bit 34 cleared), Illumination Test → Fail (one of its four marks)
        void RunThreeTests(MainWindow w)
        {
            Press(w.Tests[0], "Get BIT");
            // The Pump result is not checked here; a missing Pass shows up in the later asserts on
            // the results.
            ScreenHost.Pump(() => ScreenHost.Result(w.Tests[0]) == "Pass", 5000);
            // With bit 34 cleared the IMX8 UART test fails. The bit is set again once that result
            // is in, so later tests see a passing unit.
            m_Uut.Send("bit clear 34");
            // The screen is shown through the tree first, as the operator would, before its button
            // is pressed.
            w.Goto(11);
            Press(w.Tests[11], "Start Test");
            ScreenHost.Pump(() => ScreenHost.Result(w.Tests[11]) == "Fail", 10000);
            m_Uut.Send("bit set 34");
            w.Goto(5);
            // Three marks pass and one fails, which leaves the Illumination Test at Fail.
            foreach (string mark in new[] { "POWER key Ilum Off", "POWER key Green", "Keys Illumination" })
                Mark(w.Tests[5], mark, "Pass");
            Mark(w.Tests[5], "POWER key Red", "Fail");
        }

        // The program's start: the general-information dialog answered as the operator does, config_control.ini read
        // beside the program (its version in the title), the Shoham tests under chapter 5, the unit's port open and polled
        [Fact]
        public void StartsWithTheShohamTestsOnTheUnitsPort()
        {
            // Loaded on its own here so the version in the window title can be compared with the
            // file's value.
            var config = new Configuration_Control_Manager("config_control.ini");
            Assert.True(config.LoadConfigControlFile());
            using (var w = new MainWindow(m_Uut.Port))
            {
                // No message box came up during start-up.
                Assert.Empty(w.Messages);
                // Keeps each node text up to and including its first space: "5.2  RS-422
                // Communication Test" gives "5.2 ".
                Assert.Equal(Enumerable.Range(1, 13).Select(i => "5." + i + " "), w.Tests.Take(13).Select(t => t.Tree_Node.Text.Substring(0, t.Tree_Node.Text.IndexOf(' ') + 1)));
                Assert.Equal("SHOHAM ATP    ver. " + config.GetParameterValue("ATP_DOC_DATA", "ATP_Software_Version"), w.Form.Text);
                Assert.True(GeneralTestForm.m_SerialCom.ComIsOpen);
                Assert.True(m_Uut.WaitFor("rx 11-40"));   // the UUT monitor polls the temperatures
            }
        }

        [Fact]
        public void NextPreviousAndDoubleClickShowAndMarkTheTestUnlessAnAutomaticTestRuns()
        {
            using (var w = new MainWindow(m_Uut.Port))
            {
                // Next moves from test 0 to test 1, which becomes the only visible screen, and its
                // node turns bold on yellow.
                w.Click("nextToolStripMenuItem");
                TreeNode node = w.Tests[1].Tree_Node;
                Assert.True(w.Tests[1].Visible && !w.Tests[0].Visible && node.NodeFont.Bold && node.BackColor == Color.Yellow);
                Assert.Equal("5.2  RS-422 Communication Test", node.Text);
                Assert.EndsWith("2/" + w.Tests.Count, w.Get<ToolStripStatusLabel>("lblCurrentTest").Text);
                w.Click("previousToolStripMenuItem");
                // Going to test 11 also takes the bold mark off test 1's node.
                w.Goto(11);
                Assert.True(w.Tests[11].Visible && !w.Tests[0].Visible && !w.Tests[1].Tree_Node.NodeFont.Bold);

                // While this automatic test runs, Next is disabled and a double-click on another
                // test leaves the running screen in view.
                Press(w.Tests[11], "Start Test");
                Assert.False(w.Get<ToolStripMenuItem>("nextToolStripMenuItem").Enabled);
                w.Goto(0);
                Assert.True(w.Tests[11].Visible);
                ScreenHost.Pump(() => ScreenHost.Result(w.Tests[11]) == "Pass", 10000);
                // An extra pump after the Pass gives the window time to enable Next again.
                ScreenHost.Pump(() => false, 200);
                Assert.True(w.Get<ToolStripMenuItem>("nextToolStripMenuItem").Enabled);
            }
        }

        // A key pressed on a control of the window (WM_KEYDOWN) reaches the window's KeyDown first (KeyPreview)
        [Fact]
        public void KeysPressedInTheWindowAreKeptForGetLastPressedKeys()
        {
            using (var w = new MainWindow(m_Uut.Port))
            {
                TreeView tree = w.Get<TreeView>("treeViewTestsList");
                // 0x100 is WM_KEYDOWN, carrying F5 as its wParam and addressed to the tree's
                // handle.
                Message keyDown = Message.Create(tree.Handle, 0x100, (IntPtr)Keys.F5, IntPtr.Zero);
                // Handed to the tree's own key processing, which lets the form's KeyPreview see
                // the key first.
                typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { keyDown });
                Assert.Equal(Keys.F5, frmMainATPForm.Get_Last_Pressed_Keys());
                // The stored key is handed out once; a second read returns None.
                Assert.Equal(Keys.None, frmMainATPForm.Get_Last_Pressed_Keys());
            }
        }

        [Fact]
        public void SaveAsWritesEveryTestsResultsAndOpenRestoresThem()
        {
            // A fresh name for each run, so runs never share a file.
            string file = Path.Combine(Path.GetTempPath(), "atp-test-" + Guid.NewGuid().ToString("N") + ".atp");
            try
            {
                using (var w = new MainWindow(m_Uut.Port) { FileName = file })
                {
                    RunThreeTests(w);
                    // MainWindow answers the save dialog by typing FileName and pressing Save.
                    w.Click("saveAsToolStripMenuItem");
                    Assert.Contains("File saved successfully!", w.Messages);

                    var xml = new XmlDocument();
                    xml.Load(file);
                    Assert.Equal("BRASARIO_ATP", xml.DocumentElement.Name);
                    Assert.Equal("SN-1", xml.SelectSingleNode("//SerialNumber").InnerText);
                    Assert.Equal("Shoham_With_I7", xml.SelectSingleNode("//Unit_Type").InnerText);
                    // The failed mark is stored under its full name with its Status attribute.
                    Assert.Equal("Fail", xml.SelectSingleNode("//TestDetails[@TestName='Illumination Test']/Parameters/PassFailParameter[@Name='POWER key Red Ilum ON/OFF OK']/@Status").Value);

                    // The information dialog shown by New now enters SN-2, so the SN-1 seen after
                    // Open can only have come from the file.
                    w.Serial = "SN-2";
                    w.Click("newToolStripMenuItem");
                    Assert.All(w.Tests, t => Assert.Equal("Unexecuted", ScreenHost.Result(t)));
                    w.Click("openToolStripMenuItem");
                    // Results of tests 0, 11 and 5 restored as Pass, Fail and Fail.
                    Assert.Equal(new[] { "Pass", "Fail", "Fail" }, new[] { 0, 11, 5 }.Select(i => ScreenHost.Result(w.Tests[i])));
                    Assert.EndsWith("SN-1", w.Get<ToolStripStatusLabel>("lblUUTSerialNumber").Text);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Each row changes one element of a saved file. A file of another project is refused but
        /// leaves Next enabled, while a wrong ATP version or an unknown unit type disables Next.
        /// </summary>
        [Theory]
        [InlineData("ProjectName", "NAMER", "The loaded file is not a 'SHOHAM' ATP file!", false)]
        [InlineData("ATP_Version", "0.9", "Incorrect ATP version!", true)]
        [InlineData("Unit_Type", "None", "Unknown Unit Type!", true)]
        public void OpenRefusesAFileOfAnotherProjectOrVersionAndAnUnknownUnitLocks(string element, string value, string message, bool locks)
        {
            string file = Path.Combine(Path.GetTempPath(), "atp-test-" + Guid.NewGuid().ToString("N") + ".atp");
            try
            {
                using (var w = new MainWindow(m_Uut.Port) { FileName = file })
                {
                    // A fresh window's Save As gives a valid file to change.
                    w.Click("saveAsToolStripMenuItem");
                    var xml = new XmlDocument();
                    xml.Load(file);
                    xml.SelectSingleNode("//" + element).InnerText = value;
                    xml.Save(file);

                    w.Click("openToolStripMenuItem");
                    Assert.Contains(w.Messages, m => m.Contains(message));
                    // The lock is seen as Next being disabled.
                    Assert.Equal(locks, !w.Get<ToolStripMenuItem>("nextToolStripMenuItem").Enabled);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // Print preview/print need a printer (and Mono has no PrinterSettings.CreateMeasurementGraphics): the pages are
        // rendered here through printDocument1's own BeginPrint/PrintPage handlers onto A4 bitmaps (1/100 inch units)
        [Fact]
        public void ReportPagesRenderThroughThePrintPageHandler()
        {
            using (var w = new MainWindow(m_Uut.Port))
            {
                RunThreeTests(w);
                PrintDocument doc = w.Get<PrintDocument>("printDocument1");
                Func<Bitmap[]> print = () =>
                {
                    // Begin-print is raised before each pass, as a print job starts.
                    MainWindow.Raise(doc, "OnBeginPrint", new PrintEventArgs());
                    var pages = new System.Collections.Generic.List<Bitmap>();
                    PrintPageEventArgs e;
                    do
                    {
                        // 827 by 1169 hundredths of an inch is an A4 page (8.27 by 11.69 inches).
                        var page = new Bitmap(827, 1169);
                        Graphics g = Graphics.FromImage(page);
                        g.Clear(Color.White);
                        // Margins of 50 on each side: 827 - 100 = 727 wide and 1169 - 100 = 1069
                        // high.
                        e = new PrintPageEventArgs(g, new Rectangle(50, 50, 727, 1069), new Rectangle(0, 0, 827, 1169), null);
                        MainWindow.Raise(doc, "OnPrintPage", e);
                        pages.Add(page);
                    }
                    while (e.HasMorePages && pages.Count < 50);
                    return pages.ToArray();
                };
                int count = print().Length;
                // The first pass only counts the pages; the count is stored in the form's
                // page-total field before the second pass renders the report.
                typeof(frmMainATPForm).GetField("m_nTotalPagePrint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(w.Form, count);
                Bitmap[] report = print();
                for (int i = 0; i < report.Length; i++)
                    report[i].Save(Path.Combine(Path.GetTempPath(), $"atp-report-page-{i + 1}.png"));

                Assert.Empty(w.Messages);
                Assert.InRange(count, 2, 49);
                Assert.Equal(count, report.Length);
            }
        }

        [Fact]
        public void ExportAtpTextWritesEveryTestsTextBesideTheProgram()
        {
            // The export goes to a fixed name in the program's folder, removed afterwards.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SHOHAM Tests text.txt");
            try
            {
                using (var w = new MainWindow(m_Uut.Port))
                {
                    w.Click("exportATPTextToolStripMenuItem");
                    Assert.Contains("Export ATP Text done!", w.Messages);
                    // Read as UTF-16 (Encoding.Unicode).
                    string text = File.ReadAllText(file, Encoding.Unicode);
                    // Every test's full name appears, each followed by a line break.
                    Assert.All(w.Tests, t => Assert.Contains(t.FullTestName + Environment.NewLine, text));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // Tools → Create config_control.ini file writes the template; loading a config not set, set wrong or missing locks the ATP
        [Theory]
        [InlineData(null, null, "ATL Revision is not set!")]
        [InlineData("ProjectName=SHOHAM", "ProjectName=NAMER", "The file 'config_control.ini' is not a 'SHOHAM' config_control.ini file!")]
        [InlineData("ATL_Doc_No=ATL-1717-000", "ATL_Doc_No=Not Set Yet!", "ATL document number is not set!")]
        [InlineData("ATL_Revision=A", "", "The key 'ATL_Revision' is missing in section [ATL_DOC_DATA]")]
        [InlineData("ATL_Revision=A", null, "No configuration control file was loaded!")]
        public void ConfigControlFileNotSetLocksTheAtpWithItsMessage(string setting, string changed, string message)
        {
            // The shipped file is kept in memory and written back in finally, so the other tests
            // load it unchanged.
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config_control.ini");
            string shipped = File.ReadAllText(ini);
            try
            {
                using (var w = new MainWindow(m_Uut.Port))
                {
                    // A null setting uses the menu's template, whose values read "Not Set Yet!". A
                    // null change deletes the file. Otherwise one setting is replaced, for example
                    // "ATL_Revision=A" becomes empty so the key is missing.
                    if (setting == null)
                    {
                        w.Click("createVersionsFileToolStripMenuItem");
                        Assert.Contains("ATP_Software_Version=Not Set Yet!", File.ReadAllLines(ini));
                        Assert.Contains("[VERSIONS_LIST.ATP_VERSIONS]", File.ReadAllLines(ini));
                    }
                    else if (changed == null)
                        File.Delete(ini);
                    else
                        File.WriteAllText(ini, shipped.Replace(setting, changed));

                    // New loads the config file again, which shows the row's message and disables
                    // Next.
                    w.Click("newToolStripMenuItem");
                    Assert.Contains(w.Messages, m => m.Contains(message));
                    Assert.False(w.Get<ToolStripMenuItem>("nextToolStripMenuItem").Enabled);
                }
            }
            finally
            {
                File.WriteAllText(ini, shipped);
            }
        }

        [Fact]
        public void DisconnectClosesThePortAndConnectOpensIt()
        {
            using (var w = new MainWindow(m_Uut.Port))
            {
                // Disconnect closes the serial port, and Connect reopens it and then disables
                // itself.
                w.Click("btnDisconnect");
                Assert.False(GeneralTestForm.m_SerialCom.ComIsOpen);
                w.Click("btnConnect");
                Assert.True(GeneralTestForm.m_SerialCom.ComIsOpen);
                Assert.False(w.Get<ToolStripButton>("btnConnect").Enabled);
            }
        }

        [Fact]
        public void AboutShowsTheProgramsVersions()
        {
            using (var w = new MainWindow(m_Uut.Port))
            {
                w.Click("aboutToolStripMenuItem");
                // The About text carries the program name and its version numbers.
                Assert.Contains(w.Messages, m => m.Contains("SHOHAM ATP") && m.Contains("Version: 1.0") && m.Contains("3.5"));
            }
        }

        // New asks again and clears every result; choosing "Ethernet and serial" starts the server on port 8005, the unit
        // (the simulator, UUT_TCP) connects and a screen that does not force the serial link (Slave Versions) talks over
        // it; back to serial stops the server
        [Fact]
        public void NewClearsTheResultsAndSwitchesToTheEthernetLinkAndBack()
        {
            // UUT_TCP is set only while this simulator starts, so only it connects to the
            // program's Ethernet port; clearing it keeps other fixtures on serial.
            Environment.SetEnvironmentVariable("UUT_TCP", "127.0.0.1:" + frmMainATPForm.ETHERNET_PORT);
            var uut = new UutSimulatorFixture();
            Environment.SetEnvironmentVariable("UUT_TCP", null);
            using (uut)
            using (var w = new MainWindow(uut.Port))
            {
                Press(w.Tests[0], "Get BIT");
                Assert.True(ScreenHost.Pump(() => ScreenHost.Result(w.Tests[0]) == "Pass", 5000));
                // With Ethernet set, the information dialog shown by New picks the Ethernet option
                // if it is enabled.
                w.Ethernet = true;
                w.Click("newToolStripMenuItem");
                Assert.Contains(w.Messages, m => m.StartsWith("Are you sure you want to start a new ATP?"));
                // Two information dialogs so far: one at start-up and one for New.
                Assert.Equal(2, w.InformationDialogs);
                Assert.Equal("Unexecuted", ScreenHost.Result(w.Tests[0]));

                ToolStripStatusLabel status = w.Get<ToolStripStatusLabel>("lblEthernetServerStatus");
                // On failure the status text is shown as the assertion message.
                Assert.True(ScreenHost.Pump(() => status.Text.Contains("Unit connected from 127.0.0.1"), 5000), status.Text);
                // Screen 17 is Slave Versions, which does not force the serial link.
                var slaveVersions = new ScreenHost(w, 17);
                slaveVersions.Click("Get Versions");
                Assert.Equal("Pass", slaveVersions.WaitForResult());
                // The "tcp rx" line shows the command arrived over the TCP link.
                Assert.True(uut.WaitFor("tcp rx COM_GET_SLAVE_ATP_VER"));

                w.Ethernet = false;
                // Back to serial, the server stops, the simulator sees its connection dropped and
                // the server status label is hidden.
                w.Click("newToolStripMenuItem");
                Assert.True(uut.WaitFor("tcp dropped"));
                Assert.False(status.Visible);
            }
        }
    }
}
