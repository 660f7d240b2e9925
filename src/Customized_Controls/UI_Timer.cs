/*
 * Shows an mm:ss countdown under an editable seconds box, both built in code. StartTimer copies
 * the box's value into m_nSecondsLeft and starts a one-second Windows Forms timer whose ticks
 * count it down on the UI thread. Reaching zero sets IsTerminatedAfterTimeElapsed and calls
 * StopTimer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ATP.Customized_Controls
{
    /// <summary>
    /// A countdown of a test's duration: the operator sets the seconds while configuration is allowed,
    /// StartTimer counts them down to zero (IsTerminatedAfterTimeElapsed), StopTimer ends it before
    /// </summary>
    public class UI_Timer : UserControl
    {
        private NumericUpDown numSeconds = new NumericUpDown();
        private Label lblTime = new Label();
        private Timer m_Timer = new Timer();
        private int m_nSecondsLeft;

        public bool IsTimerRunning { get; private set; }
        public bool IsTerminatedAfterTimeElapsed { get; private set; }

        public bool AllowConfiguration
        {
            get { return numSeconds.Enabled; }
            set { numSeconds.Enabled = value; }
        }

        public UI_Timer(int count, bool allowConfiguration)
        {
            // Maximum is raised before Value is set, because NumericUpDown's default range is 0 to
            // 100 and a count outside the range throws.
            numSeconds.Maximum = 100000;
            numSeconds.Value = count;
            numSeconds.Location = new Point(0, 40);
            numSeconds.Width = 100;
            numSeconds.Enabled = allowConfiguration;
            numSeconds.ValueChanged += (s, e) => ShowTime((int)numSeconds.Value);
            lblTime.Font = new Font(FontFamily.GenericMonospace, 36F, FontStyle.Bold);
            lblTime.Location = new Point(0, 70);
            lblTime.AutoSize = true;
            RightToLeft = RightToLeft.No;
            Controls.Add(numSeconds);
            Controls.Add(lblTime);
            ShowTime(count);
            m_Timer.Interval = 1000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
        }

        public void StartTimer()
        {
            // Edits made to the box while the timer runs do not change this countdown.
            m_nSecondsLeft = (int)numSeconds.Value;
            IsTerminatedAfterTimeElapsed = false;
            IsTimerRunning = true;
            ShowTime(m_nSecondsLeft);
            m_Timer.Start();
        }

        public void StopTimer()
        {
            m_Timer.Stop();
            // IsTerminatedAfterTimeElapsed is left as it is, so a stop before zero keeps it false.
            IsTimerRunning = false;
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            // Starting from 3, the ticks show 00:02, 00:01 and 00:00, and the last one ends the
            // run; starting from 0, the first tick ends it.
            ShowTime(m_nSecondsLeft = Math.Max(m_nSecondsLeft - 1, 0));
            if (m_nSecondsLeft <= 0)
            {
                IsTerminatedAfterTimeElapsed = true;
                StopTimer();
            }
        }

        private void ShowTime(int seconds)
        {
            // 125 shows "02:05"; past 99 minutes the field widens, so 6000 gives "100:00".
            lblTime.Text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
