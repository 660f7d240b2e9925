using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// The screens share the program's one serial link (GeneralTestForm.m_SerialCom): test classes run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ATP.Tests
{
    // Hosts a test screen as the main window does (Controls.Add, Dock = Fill, InitializeTest, TestLoad) on the shared
    // serial link opened to the UUT simulator's pty, and drives it as the operator does: clicks its buttons, answers its
    // message boxes, waits for its result (the "Status" the screen saves, as the main window saves it).
    public sealed class ScreenHost : IDisposable
    {
        public readonly GeneralTestForm Test;
        readonly Form m_Window = new Form { Width = 1100, Height = 800 };
        readonly System.Windows.Forms.Timer m_Answer = new System.Windows.Forms.Timer { Interval = 200 };
        public DialogResult MessageBoxAnswer = DialogResult.OK;
        public Action<string> OnMessageBox;  // what the operator does on reading a message box, before answering it
        public string LastMessage;

        public ScreenHost(GeneralTestForm test, string port)
        {
            if (!GeneralTestForm.m_SerialCom.ComIsOpen)
                GeneralTestForm.m_SerialCom.OpenCom(port, 115200, 8, Parity.None, StopBits.One);
            GeneralTestForm.m_SerialCom.MESSAGE_TIMEOUT = 3000;
            Test = test;
            m_Answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != m_Window).ToArray())
                {
                    LastMessage = MessageText(f);
                    OnMessageBox?.Invoke(LastMessage);
                    f.DialogResult = MessageBoxAnswer;
                }
            };
            m_Answer.Start();
            m_Window.Controls.Add(test);
            test.Dock = DockStyle.Fill;
            test.Visible = true;
            m_Window.Show();
            test.InitializeTest();
            test.TestLoad();
            Pump(() => false, 100);
        }

        public static bool Pump(Func<bool> until, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T t && match(t))
                    return t;
                T inner = Find(c, match);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        public void Click(string buttonText)
        {
            Button b = Find<Button>(Test, x => x.Text == buttonText);
            Assert.True(b != null, "no button '" + buttonText + "'");
            b.PerformClick();
            Pump(() => false, 50);
        }

        // Mono's MessageBox paints its text (private msgbox_text) instead of holding it in a control
        public static string MessageText(Form f) =>
            f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));

        // Results as the main window saves them: the test's status, a parameter's (null when the test has none of that name)
        public static string Result(GeneralTestForm test) => test.SaveToXml(new XmlDocument()).GetAttribute("Status");

        public static string ParameterResult(GeneralTestForm test, string name) =>
            test.SaveToXml(new XmlDocument()).SelectSingleNode("Parameters/Parameter[@Name='" + name + "']/@Status")?.Value;

        public string Status => Result(Test);

        public string WaitForResult(int timeoutMs = 15000)
        {
            Pump(() => Status == "Pass" || Status == "Fail", timeoutMs);
            return Status;
        }

        // A screen's worker thread ends before its window goes: it still reports to the screen (Invoke) after its result
        public static void WaitForWorker(GeneralTestForm test)
        {
            var worker = (Thread)typeof(GeneralTestForm).GetField("m_Thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(test);
            Pump(() => worker == null || !worker.IsAlive, 10000);
        }

        public void Dispose()
        {
            WaitForWorker(Test);
            m_Answer.Stop();
            Test.TestUnLoad();
            m_Window.Close();
            m_Window.Dispose();
            GeneralTestForm.m_SerialCom.CloseCom();
            Pump(() => false, 50);
        }
    }
}
