/*
 * Checks SDI or PAL video inputs on a parameterized test form. When detection LEDs are used, every
 * click first sends COM_ATP_ON. An SDI form resets only LED 0 (and only for button 0), while a PAL
 * form resets the LED at the clicked tag. After the button's commands run, tags 0 and 1 wait, read
 * the BIT response and set a LED by comparing a named field with Video_Input. SDI checks
 * m_bitNames[0] for tag 0, and PAL checks m_bitNames[tag]. With SDI and tag 1, the BIT is read but
 * no LED changes.
 */
using System;
using FenroRex;
using System.Threading;
using System.Windows.Forms;

namespace ATP.Tests
{
    public class SDI_PAL_Inputs_Test : ParameterizedTestForm
    {
        /// <summary>
        /// Pause in milliseconds before each step of a multi-command sequence.
        /// </summary>
        private const int TEST_DELAY = 50;
        private const int FIRST_DETECTION_LED_INDEX = 0;
        /// <summary>
        /// Tags 0 and 1 are the only buttons that read the BIT response.
        /// </summary>
        private const int SECOND_DETECTION_LED_INDEX = 1;

        FenroRex_Response.BIT_NAME[] m_bitNames;

        /// <summary>
        /// Selects which LED is reset and which BIT field is compared after a click.
        /// </summary>
        Video_Type m_videoType;

        public SDI_PAL_Inputs_Test(bool AutomaticTest, bool showBtnStart, FenroRex_Response.BIT_NAME[] bitNames, Video_Type videoType)
            : base(AutomaticTest, showBtnStart)
        {
            m_bitNames = bitNames;
            m_videoType = videoType;
        }

        /// <summary>
        /// Used for PAL, where the button tag picks the BIT field, so m_bitNames needs at least two
        /// entries for tags 0 and 1.
        /// </summary>
        private bool CheckVideoInputExistance(FenroRex_Response response, int dspIndex)
        {
            return (response.Get_BIT_Value(m_bitNames[dspIndex]) == (uint)FenroRex_Response.Video_Input_Output.Video_Input);
        }
        /// <summary>
        /// Used for SDI, where only the first BIT field is checked.
        /// </summary>
        private bool CheckVideoInputExistance(FenroRex_Response response)
        {
            return (response.Get_BIT_Value(m_bitNames[0]) == (uint)FenroRex_Response.Video_Input_Output.Video_Input);
        }

        /// <summary>
        /// Sleeps 2000 ms for either video type, on the UI thread, since it is called from the
        /// click handler.
        /// </summary>
        private void Delay()
        {
            int nDelay;
            if (m_videoType == Video_Type.SDI)
                nDelay = 2000;
            else
                nDelay = 2000;
            Thread.Sleep(nDelay);
        }

        #region ParameterizedTestForm overrides
        protected override void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                if (Is_Com_Close())
                {
                    MessageBox.Show(@"Can't perform the test. " + Get_Connection_State() + @"!", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int nCommandIndex, nBtnCommandTag;
                // The tag is kept in nBtnCommandTag because the sequence loop below reuses
                // nCommandIndex as its counter.
                nBtnCommandTag = nCommandIndex = (int)((Button)sender).Tag;

                SerialCommunication.ComError comError;
                if (m_bDetectionLedUsed)
                {
                    if (m_videoType == Video_Type.SDI)
                    {
                        if (nCommandIndex == FIRST_DETECTION_LED_INDEX)
                        {
                            UpdateDetectionLed(FIRST_DETECTION_LED_INDEX, TestStatus.Unexecuted);
                        }
                    }
                    else
                    {
                        UpdateDetectionLed(nCommandIndex, TestStatus.Unexecuted);
                    }

                    // Unlike the LED reset, ATP mode is switched on for every click while LEDs are
                    // used; a failed reply throws and skips everything below.
                    SendBcomMessage(COM_ATP_ON, true, out comError);

                    if (comError != SerialCommunication.ComError.NoError)
                        throw new Exception("Communication error: " + comError.ToString());
                }

                ToggleCommand cmd = m_arCommands[nCommandIndex];
                if (!cmd.MultiCommand)
                {
                    // Sends the current step without waiting, then advances with wraparound: with
                    // three commands 0→1→2→0. The caption shows the next command's name.
                    SendBcomMessage(cmd.Commands[cmd.CurrentCommand], false, out comError);

                    cmd.CurrentCommand++;
                    if (cmd.CurrentCommand == cmd.NumberOfCommands)
                        cmd.CurrentCommand = 0;

                    m_arbtnCommands[nCommandIndex].Text = cmd.CommandsNames[cmd.CurrentCommand];
                }
                else
                {
                    ((Button)sender).Enabled = false;
                    //run through all the sequence commands and execute them
                    //one by one
                    for (nCommandIndex = 0; nCommandIndex < cmd.NumberOfCommands; nCommandIndex++)
                    {
                        Thread.Sleep(TEST_DELAY);
                        ClearRxBuffer();
                        // Clearing the receive buffer first keeps an earlier reply from being read
                        // as this step's answer. A failure on a step that waits ends the sequence,
                        // and other steps are followed by CommandDelay except the last.
                        SendBcomMessage(cmd.Commands[nCommandIndex], cmd.WaitForAnswerOnThisCommand[nCommandIndex], out comError);

                        if (cmd.WaitForAnswerOnThisCommand[nCommandIndex])
                        {
                            if (comError != SerialCommunication.ComError.NoError)
                            {
                                MessageBox.Show(comError.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        else
                            if (nCommandIndex != (cmd.NumberOfCommands - 1))
                                Thread.Sleep(cmd.CommandDelay);
                    }
                }

                if (m_bDetectionLedUsed)
                {
                    if ((nBtnCommandTag == FIRST_DETECTION_LED_INDEX) || (nBtnCommandTag == SECOND_DETECTION_LED_INDEX))
                    {
                        // Controls stay disabled during the delay and BIT read; the finally block
                        // re-enables them.
                        EnableTestControls(false);
                        Delay();
                        FenroRex_Response response = Get_Bit();
                        if ((nBtnCommandTag == FIRST_DETECTION_LED_INDEX) && (m_videoType == Video_Type.SDI))
                        {
                            if (CheckVideoInputExistance(response)) UpdateDetectionLed(FIRST_DETECTION_LED_INDEX, TestStatus.Pass); else UpdateDetectionLed(FIRST_DETECTION_LED_INDEX, TestStatus.Fail);
                        }
                        if (m_videoType == Video_Type.PAL)
                        {
                            if (CheckVideoInputExistance(response, nBtnCommandTag)) UpdateDetectionLed(nBtnCommandTag, TestStatus.Pass); else UpdateDetectionLed(nBtnCommandTag, TestStatus.Fail);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                ((Button)sender).Enabled = true;
                ((Button)sender).Focus();
                // Also runs after the early return for a closed connection, so the controls come
                // back on every path.
                if (m_bDetectionLedUsed)
                {
                    EnableTestControls(true);
                }
            }
        }
        #endregion
    }
}
