using System;
using System.Windows.Forms;

namespace ATP
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMainATPForm mainForm = new frmMainATPForm();
            try
            {
                Application.Run(mainForm);
            }
            catch (ObjectDisposedException) when (mainForm.IsDisposed)
            {
                // Mono: the window closed itself in Load (Cancel, Abort), then Run shows it maximized
            }
        }
    }
}
