/*
 * Changes how the command buttons run: the button whose Tag is 0 runs the base handler with a
 * serial connection forced, and the other buttons run it unchanged.
 */
using System;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class Internall_Pattern_Test : ParameterizedTestForm
    {
        private System.ComponentModel.IContainer components = null;

        public Internall_Pattern_Test()
            : base(false, false)
        {
            InitializeComponent();
        }
        protected override void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                // Tag must hold a boxed int; anything else throws here and is shown in the message
                // box.
                int nIndex = (int)((Button)sender).Tag;
                if (nIndex == 0)
                {
                    //Force serial connection...
                    bool bForceState = m_bForceSerialConnection;
                    // The finally block restores the previous flag even if the base handler
                    // throws, so the forced mode lasts only for this click.
                    try
                    {
                        m_bForceSerialConnection = true;
                        base.btnCommand_Click(sender, e);
                    }
                    finally
                    {
                        m_bForceSerialConnection = bForceState;
                    }
                }
                else
                {
                    base.btnCommand_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
