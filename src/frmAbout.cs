/*
 * Fills the designer-built about dialog's window title and labels from the caller's title, version
 * strings and start year.
 */
using System;
using System.Windows.Forms;

namespace ATP
{
    /// <summary>
    /// About box: project, ATP version and engine version
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout(string title, string startYear, string version, string engineVersion)
        {
            InitializeComponent();

            this.Text = "About " + title + " ATP";
            lblTitle.Text = title + " ATP";
            lblVersion.Text = "Version: " + version + Environment.NewLine + "Engine version: " + engineVersion;
            // The range ends at the clock's current year when the form is built; startYear is
            // shown exactly as given.
            lblCopyright.Text = "Copyright © Fenvito " + startYear + "-" + DateTime.Now.Year;
        }
    }
}
