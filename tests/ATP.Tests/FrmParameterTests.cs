using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // frmParameter (no caller in the program) shown as a dialog; the operator's mouse and keys come through the X server
    // (xdotool): one step a timer tick, so the dialog has handled a click (focus) before the keys that follow it; a click
    // on the second box less than Mono's double-click time (500 ms) after one on the first did not move the focus.
    public sealed class FrmParameterTests
    {
        /// <summary>
        /// The call blocks until xdotool exits, so the X server has the events before the tick
        /// returns and the dialog's loop handles them.
        /// </summary>
        static void Operator(string xdotool)
        {
            using (var p = Process.Start(new ProcessStartInfo("xdotool", xdotool) { UseShellExecute = false }))
                p.WaitForExit();
        }

        static string ClickOn(Control c)
        {
            // Aims at the control's centre: a 100×20 box is clicked at (50, 10) of its client
            // area, mapped to screen coordinates.
            Point p = c.PointToScreen(new Point(c.Width / 2, c.Height / 2));
            return $"mousemove {p.X} {p.Y} click 1";
        }

        [Fact]
        public void ChecksTheTypedValuesAgainstTheirLimits()
        {
            // Both limits count as inside. 12.1 lies within 11.5–12.5 and passes. 2.5 is above the
            // 0–2 current limit and fails.
            var volts = new ParameterStruct("Voltage", "V", 11.5m, 12.5m, ParameterComparison.UseMaxMin | ParameterComparison.IncludeMaxMin, "11.5 - 12.5 V");
            var amps = new ParameterStruct("Current", "A", 0m, 2m, ParameterComparison.UseMaxMin | ParameterComparison.IncludeMaxMin, "0 - 2 A");
            using (var dialog = new frmParameter(volts, amps))
            {
                Control box1 = dialog.Controls["txtParameter1Name"], box2 = dialog.Controls["txtParameter2Name"], ok = dialog.Controls["btnOK"];
                string message = null;
                var steps = new Queue<Action>(new Action[]
                {
                    () => Operator(ClickOn(box1)),
                    () => Operator("key End BackSpace type 12.1"),
                    () => Operator(ClickOn(box2)),
                    () => Operator("key End BackSpace"),      // harmless mistake: the current left empty
                    () => Operator(ClickOn(ok)),
                    () =>
                    {
                        // The message box is the newest modal form other than the dialog. Single()
                        // throws if it has no button or more than one, and the tick's catch then
                        // aborts.
                        Form messageBox = Application.OpenForms.Cast<Form>().Last(f => f != dialog && f.Modal);
                        message = ScreenHost.MessageText(messageBox);
                        Operator(ClickOn(messageBox.Controls.OfType<Button>().Single()));
                    },
                    () => Operator(ClickOn(box2)),
                    () => Operator("type 2.5"),
                    () => Operator(ClickOn(ok)),
                });
                // One step per 300 ms. The clicks on the two boxes are two ticks (600 ms) apart,
                // beyond the 500 ms double-click time.
                var timer = new Timer { Interval = 300 };
                // With the queue empty the dialog is aborted so ShowDialog cannot hang. On any
                // exception every modal form is aborted, the newest first, so nested modal loops
                // unwind.
                timer.Tick += (s, e) => { try { if (steps.Count > 0) steps.Dequeue()(); else dialog.DialogResult = DialogResult.Abort; } catch { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray()) f.DialogResult = DialogResult.Abort; } };
                timer.Start();
                // This modal loop drives the timer. The result is OK only if the last OK click was
                // accepted.
                DialogResult result = dialog.ShowDialog();
                timer.Dispose();

                Assert.Equal("לא מולאו כל הפרמטרים הדרושים לבדיקה", message);   // "not all the parameters were filled"
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(12.1m, volts.paramValue);
                Assert.Equal(TestStatus.Pass, volts.paramStatus);
                Assert.Equal(2.5m, amps.paramValue);
                Assert.Equal(TestStatus.Fail, amps.paramStatus);
            }
        }
    }
}
