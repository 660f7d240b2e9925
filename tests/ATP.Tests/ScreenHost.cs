using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// The screens share the program's one serial link (GeneralTestForm.m_SerialCom): test classes run one after another, on
// one thread (xunit.runner.json: maxParallelThreads 1), the thread of the windows a class fixture keeps for its tests
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ATP.Tests
{
    // A test screen of the main window (MainWindow.Tests, in the tree's order), shown as the operator shows it (double-click
    // on its node) and driven as the operator does: clicks its buttons, acts on its message boxes (the window answers
    // them), waits for its result (the "Status" the screen saves, as the main window saves it).
    public sealed class ScreenHost
    {
        public readonly MainWindow Window;
        public readonly GeneralTestForm Test;

        public ScreenHost(MainWindow window, int test)
        {
            Window = window;
            // Every screen's worker is awaited first, since a late Invoke from one would land
            // while another screen runs.
            window.Tests.ForEach(WaitForWorker);     // the screen shown before is done
            // Clears the previous test's answers so they never reply to this screen's boxes.
            window.OnMessageBox = null;
            window.Goto(test);
            Test = window.Tests[test];
            Assert.True(Test.Visible, "test " + test + " not shown");
        }

        public Action<string> OnMessageBox { set { Window.OnMessageBox = value; } }   // what the operator does on reading a message box
        public string LastMessage => Window.Messages.LastOrDefault();

        public static bool Pump(Func<bool> until, int timeoutMs)
        {
            // The condition is checked before the deadline, so Pump(() => false, n) is a plain n
            // ms wait that keeps the UI running.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end)
                    return false;
                // DoEvents runs the workers' Invoke calls and shows the message boxes. A bare
                // Sleep would block them and the wait would always time out.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Depth-first, in Controls order, returning the first match or null. Hidden controls match
        /// too, unless match checks Visible.
        /// </summary>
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
            // Gives the click's handlers and first UI updates time to run before the caller
            // checks.
            Pump(() => false, 50);
        }

        // Mono's MessageBox paints its text (private msgbox_text) instead of holding it in a control
        public static string MessageText(Form f) =>
            f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));

        // Results as the main window saves them: the test's status, a parameter's (null when the test has none of that name)
        public static string Result(GeneralTestForm test) => test.SaveToXml(new XmlDocument()).GetAttribute("Status");

        public static string ParameterResult(GeneralTestForm test, string name) =>
            test.SaveToXml(new XmlDocument()).SelectSingleNode("Parameters/Parameter[@Name='" + name + "']/@Status")?.Value;

        public static XmlElement[] Parameters(GeneralTestForm test) =>
            test.SaveToXml(new XmlDocument()).SelectNodes("Parameters/Parameter").Cast<XmlElement>().ToArray();

        public static string[] ParameterResults(GeneralTestForm test) => Parameters(test).Select(e => e.GetAttribute("Status")).ToArray();

        public string Status => Result(Test);

        public string WaitForResult(int timeoutMs = 15000)
        {
            // On timeout it returns whatever status is saved, for example Unexecuted, so the
            // caller's assert shows it.
            Pump(() => Status == "Pass" || Status == "Fail", timeoutMs);
            return Status;
        }

        // A screen's worker thread ends before its window goes: it still reports to the screen (Invoke) after its result
        public static void WaitForWorker(GeneralTestForm test)
        {
            // m_Thread is null until a screen starts a worker. The wait gives up after 10 s even
            // if the worker still runs.
            var worker = (Thread)typeof(GeneralTestForm).GetField("m_Thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(test);
            Pump(() => worker == null || !worker.IsAlive, 10000);
        }
    }
}
