using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ATP.Tests
{
    // The main window (frmMainATPForm) as Program.Main shows it, on the UUT simulator's pty. The test answers its dialogs:
    // the general-information dialog (Serial, the unit type, Port, Ethernet), message boxes (their texts go to Messages,
    // OnMessageBox acts on them as the operator would, then Answer), file dialogs (FileName typed in, then Save/Open).
    // Click("newToolStripMenuItem") clicks a menu item or toolbar button of the window by its designer name.
    public sealed class MainWindow : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        public readonly frmMainATPForm Form = new frmMainATPForm();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<string> OnMessageBox;
        public string Serial = "SN-1", Port, FileName;
        public bool Ethernet;
        readonly Unit_Type m_UnitType;
        public int InformationDialogs;
        /// <summary>
        /// The WinForms timer ticks on the UI thread, so it also answers dialogs inside any modal
        /// loop the window opens.
        /// </summary>
        readonly Timer m_Answer = new Timer { Interval = 100 };

        // Application.StartupPath is the folder of the process's argv[0], the test host's: point it at the program copied
        // beside the tests (its config_control.ini there), as when ATP.exe is started
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);
        /// <summary>
        /// The static constructor runs before the Form field initializer creates frmMainATPForm, so
        /// StartupPath is already redirected when the window reads its files.
        /// </summary>
        static MainWindow() { mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATP.exe") }); }

        public MainWindow(string port, bool ethernet = false, Unit_Type unitType = Unit_Type.Shoham_With_I7)
        {
            Port = port;
            Ethernet = ethernet;
            m_UnitType = unitType;
            // ToArray copies the list because answering closes forms, which changes OpenForms.
            m_Answer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) AnswerDialog(f); };
            m_Answer.Start();
            Form.Show();
            // The pump gives the general-information dialog time to be answered and the window
            // time to load before the test goes on.
            ScreenHost.Pump(() => false, 200);
        }

        void AnswerDialog(Form f)
        {
            if (f is frmGeneralInformation)
            {
                InformationDialogs++;
                f.Controls.Find("txtSerialNumber", true)[0].Text = Serial;
                ((ComboBox)f.Controls.Find("cmbUnitType", true)[0]).SelectedIndex = (int)m_UnitType - 1;
                f.Controls.Find("cmbComPort", true)[0].Text = Port;
                RadioButton link = (RadioButton)f.Controls.Find(Ethernet ? "rbEthernet" : "rbSerial", true)[0];
                // The link is checked only when the dialog enables it. A disabled choice keeps
                // what the dialog set.
                link.Checked = link.Enabled;
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                return;
            }
            // A file dialog is recognised by an editable combo plus a Save or Open button. The "&"
            // mnemonic is stripped before comparing.
            ComboBox fileName = ScreenHost.Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown);
            Button saveOpen = ScreenHost.Find<Button>(f, b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open");
            if (fileName != null && saveOpen != null)
            {
                fileName.Text = FileName;
                saveOpen.PerformClick();
                return;
            }
            // Everything else is taken as a message box. The handler runs before the answer, so it
            // can change Answer.
            Messages.Add(ScreenHost.MessageText(f));
            OnMessageBox?.Invoke(Messages[Messages.Count - 1]);
            f.DialogResult = Answer;
        }

        /// <summary>
        /// GetField returns null for a wrong name, so a misspelt field ends in a
        /// NullReferenceException.
        /// </summary>
        public T Get<T>(string field) { return (T)typeof(frmMainATPForm).GetField(field, Private).GetValue(Form); }

        public List<GeneralTestForm> Tests => Get<List<GeneralTestForm>>("m_arTestsList");

        public void Click(string item)
        {
            Get<ToolStripItem>(item).PerformClick();
            ScreenHost.Pump(() => false, 300);
        }

        public static void Raise(object target, string onEvent, EventArgs args)
        {
            // The method is looked up by the exact runtime type of args, which must match what the
            // On… method declares.
            target.GetType().GetMethod(onEvent, Private, null, new[] { args.GetType() }, null).Invoke(target, new object[] { args });
        }

        // Double-click on the test's node in the tree
        public void Goto(int test)
        {
            TreeView tree = Get<TreeView>("treeViewTestsList");
            tree.SelectedNode = Tests[test].Tree_Node;
            Raise(tree, "OnDoubleClick", EventArgs.Empty);
            ScreenHost.Pump(() => false, 100);
        }

        public void Dispose()
        {
            // Every screen's worker finishes before the monitor, the server and the serial port
            // are shut down.
            Tests.ForEach(ScreenHost.WaitForWorker);
            m_Answer.Stop();
            typeof(frmMainATPForm).GetMethod("StopUutMonitor", Private).Invoke(Form, null);
            GeneralTestForm.m_Server.StopServer();
            // These statics outlive the window. They are reset so the next MainWindow starts on
            // the serial link.
            GeneralTestForm.m_bEthernetConnection = false;
            GeneralTestForm.m_SerialCom.CloseCom();
            Form.Close();
            Form.Dispose();
            // What Mono still holds keeps the whole window alive: the screens dropped when the tests were defined again stay
            // open forms, the screens' tool tip windows and the menus' drop-downs stay in its handle table
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            Type hwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
            // Mono's Hwnd table holds every native window. Disposing each remaining control
            // releases the window.
            foreach (object h in ((Hashtable)hwnd.GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values.Cast<object>().ToArray())
                Control.FromHandle((IntPtr)hwnd.GetProperty("Handle").GetValue(h))?.Dispose();
            ScreenHost.Pump(() => false, 100);
        }
    }

    // The main window for a test class (IClassFixture<MainWindowFixture>): the UUT simulator (Uut) and the window on its pty
    // ("Shoham with I7") serve all the class's tests, as the operator goes from screen to screen
    public sealed class MainWindowFixture : IDisposable
    {
        public readonly UutSimulatorFixture Uut = new UutSimulatorFixture();
        public readonly MainWindow Window;

        public MainWindowFixture() { Window = new MainWindow(Uut.Port); }

        public void Dispose()
        {
            Window.Dispose();
            Uut.Dispose();
        }
    }
}
