/*
 * Lets individual commands force a serial connection while they run. A flag list kept in step with
 * the command list is filled by the Add overloads. On a click the flag is looked up by button tag.
 * A flagged command saves m_bForceSerialConnection, sets it true, runs the base handler, and
 * restores the saved value in finally.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ATP.Tests
{
    public class Select_Connection_ParameterizedTestForm : ParameterizedTestForm
    {

        /// <summary>
        /// Index matches the button tag only if every command is added through these overloads. A
        /// command added without a flag leaves the list short, and its click then throws
        /// ArgumentOutOfRangeException into the catch.
        /// </summary>
        public List<bool>         m_arForce_Serial_Connection = new List<bool>();  

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// C'tor for just showing the command buttons
        /// </summary>
        public Select_Connection_ParameterizedTestForm() : base(false, false)
        {
            InitializeComponent();
        }

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="AutomaticTest">true means that the test is automatic, i.e., test will start and run without operator intervention</param>
        /// <param name="showBtnStart">show the start test command button</param>
        public Select_Connection_ParameterizedTestForm(bool AutomaticTest, bool showBtnStart) : base(AutomaticTest, showBtnStart)
        {
            InitializeComponent();
        }

        #region ParameterizedTestForm overrides
        protected override void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                

                int nBtnCommandTag;
                nBtnCommandTag = (int)((Button)sender).Tag;

                if (m_arForce_Serial_Connection[nBtnCommandTag])
                {
                    // Restoring in finally keeps the forced value from reaching later clicks, even
                    // if the base handler throws.
                    bool _m_bForceSerialConnection = m_bForceSerialConnection;

                    try
                    {
                        m_bForceSerialConnection = true;

                        base.btnCommand_Click(sender, e);
                    }
                    finally
                    {
                        m_bForceSerialConnection = _m_bForceSerialConnection;
                    }
                }
                else
                {
                    base.btnCommand_Click(sender, e);
                }





            }
            catch (Exception exc)
            {
                // Reports a Tag that isn't an int, a missing flag entry, or anything the base
                // handler lets through.
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }
        #endregion



        #region Connectiona Overridens
        /// <summary>
        /// Adds the toggle command first so the new flag lands at the same index as its command.
        /// </summary>
        internal void AddToggleCommand(ToggleCommand cmd, bool force_Serial_Connection)
        {
            AddToggleCommand(cmd);
            m_arForce_Serial_Connection.Add(force_Serial_Connection);
        }

        internal void AddCommand(string name, byte[] command, bool force_Serial_Connection)
        {
            base.AddCommand(name, command);
            m_arForce_Serial_Connection.Add(force_Serial_Connection);
        }

        /// <summary>
        /// "new" hides the base method only for calls made through this type, where a false flag is
        /// recorded. A call made through a base-typed reference adds no flag.
        /// </summary>
        internal new void AddCommand(string name, byte[] command)
        {
            base.AddCommand(name, command);
            m_arForce_Serial_Connection.Add(false);
        }

        #endregion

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
            components = new System.ComponentModel.Container();
        }
    }
}
