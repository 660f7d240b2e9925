using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configuration_Control_NS;
using Xunit;

namespace ATP.Tests
{
    // The program's start: the main window's Load asks the general information (answered here as the operator does:
    // serial number, tester, unit type, the UUT simulator's port, OK), reads config_control.ini beside the program and
    // opens the port; its message boxes are answered OK and their text kept.
    public sealed class MainWindowTests : IClassFixture<UutSimulatorFixture>, IDisposable
    {
        readonly UutSimulatorFixture m_Uut;
        frmMainATPForm m_Window;
        string m_Message;

        public MainWindowTests(UutSimulatorFixture uut) { m_Uut = uut; }

        void Start()
        {
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    if (f is frmGeneralInformation)
                    {
                        f.Controls["txtSerialNumber"].Text = "SN-0042";
                        ((ComboBox)f.Controls["cmbUnitType"]).SelectedIndex = 0;
                        f.Controls["cmbComPort"].Text = m_Uut.Port;
                        ((Button)f.Controls["btnOK"]).PerformClick();
                    }
                    else
                    {
                        // Mono's message box draws its text: kept in its field msgbox_text
                        m_Message = (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
                        f.DialogResult = DialogResult.OK;
                    }
            };
            answer.Start();
            m_Window = new frmMainATPForm();
            m_Window.Show();
            answer.Stop();
        }

        bool Unlocked => ScreenHost.Find<ToolStrip>(m_Window, t => t.Items.ContainsKey("toolStripButtonNextTest")).Items["toolStripButtonNextTest"].Enabled;

        [Fact]
        public void StartsWithTheShohamTestsOnTheUnitsPort()
        {
            var config = new Configuration_Control_Manager("config_control.ini");
            Assert.True(config.LoadConfigControlFile());
            Start();
            Assert.Null(m_Message);
            TreeNode list = ScreenHost.Find<TreeView>(m_Window, t => true).Nodes[0];
            Assert.Equal(Enumerable.Range(1, 13).Select(i => "5." + i + " "), list.Nodes.Cast<TreeNode>().Select(n => n.Text.Substring(0, n.Text.IndexOf(' ') + 1)));
            Assert.Equal("SHOHAM ATP    ver. " + config.GetParameterValue("ATP_DOC_DATA", "ATP_Software_Version"), m_Window.Text);
            Assert.True(Unlocked);
            Assert.True(GeneralTestForm.m_SerialCom.ComIsOpen);
            Assert.True(m_Uut.WaitFor("rx 11-40"));   // the UUT monitor polls the temperatures
        }

        [Theory]
        [InlineData("ATP_Software_Version=1.0", "ATP_Software_Version=Not Set Yet!", "ATP software version is not set!")]
        [InlineData("ATL_Revision=A", "", "The key 'ATL_Revision' is missing in section [ATL_DOC_DATA]")]
        [InlineData(null, null, "No configuration control file was loaded!")]
        public void AnUnsetConfigFileLocksTheATP(string line, string replacement, string message)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config_control.ini"), shipped = File.ReadAllText(file);
            try
            {
                if (line == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, shipped.Replace(line, replacement));
                Start();
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
            Assert.Contains(message, m_Message);
            Assert.False(Unlocked);
        }

        public void Dispose()
        {
            m_Window?.Close();
            GeneralTestForm.m_SerialCom.CloseCom();
            frmMainATPForm.m_Unit_Type = Unit_Type.None;
            GeneralTestForm.AutomaticTestStart = GeneralTestForm.AutomaticTestEnd = GeneralTestForm.Open_Com = GeneralTestForm.Close_Com = null;
        }
    }
}
