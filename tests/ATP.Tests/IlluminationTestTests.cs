using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ATP.Tests
{
    // Illumination Test (a ParameterizedTestForm page, as Tests_Definition builds it): start-up commands on load, a multi
    // command and a toggle command per button; the operator's marks, "Pass All" and "Clear Results" decide the result
    public sealed class IlluminationTestTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public IlluminationTestTests(UutSimulatorFixture uut) { m_Uut = uut; }

        [Fact]
        public void CommandsGoOutAndTheMarksDecide()
        {
            var test = new ParameterizedTestForm(true, false);
            test.m_bShowAllPassButton = true;
            test.m_bShowClearResultButton = true;
            test.m_bForceSerialConnection = true;
            test.AddStartUpCommand(GeneralTestForm.COM_ILLUM_ON);
            test.AddStartUpCommand(GeneralTestForm.COM_ILLUM_MAX);
            test.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_GREEN_ON);
            test.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_GREEN_MAX_ILLUMINATION);
            test.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_RED_OFF);
            test.AddStartUpCommand(GeneralTestForm.COM_ILLUM_PWR_RED_MAX_ILLUMINATION);
            var toggleCmd = new ToggleCommand(2, true, true, 100);
            toggleCmd.AddCommand("ILUM PWR OFF", GeneralTestForm.COM_ILLUM_PWR_GREEN_OFF);
            toggleCmd.AddMultiCommand(GeneralTestForm.COM_ILLUM_PWR_RED_OFF);
            test.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(2, false);
            toggleCmd.AddCommand("ILUM PWR GREEN ON", GeneralTestForm.COM_ILLUM_PWR_GREEN_ON);
            toggleCmd.AddCommand("ILUM PWR GREEN OFF", GeneralTestForm.COM_ILLUM_PWR_GREEN_OFF);
            test.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(2, false);
            toggleCmd.AddCommand("ILUM PWR RED ON", GeneralTestForm.COM_ILLUM_PWR_RED_ON);
            toggleCmd.AddCommand("ILUM PWR RED OFF", GeneralTestForm.COM_ILLUM_PWR_RED_OFF);
            test.AddToggleCommand(toggleCmd);
            toggleCmd = new ToggleCommand(2, false);
            toggleCmd.AddCommand("ILUM OFF", GeneralTestForm.COM_ILLUM_OFF);
            toggleCmd.AddCommand("ILUM ON", GeneralTestForm.COM_ILLUM_ON);
            test.AddToggleCommand(toggleCmd);
            test.AddPassFailParameter("POWER key Ilum Off");
            test.AddPassFailParameter("POWER key Green Ilum ON/OFF OK");
            test.AddPassFailParameter("POWER key Red Ilum ON/OFF OK");
            test.AddPassFailParameter("Keys Illumination ON/OFF OK");
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                Assert.True(m_Uut.WaitFor("rx COM_ILLUM_ON") && m_Uut.WaitFor("rx COM_ILLUM_PWR_RED_MAX_ILLUMINATION"));
                host.Click("ILUM PWR OFF");
                Assert.True(m_Uut.WaitFor("rx COM_ILLUM_PWR_GREEN_OFF") && m_Uut.WaitFor("rx COM_ILLUM_PWR_RED_OFF"));
                host.Click("ILUM PWR GREEN ON");
                host.Click("ILUM PWR GREEN OFF");
                Assert.True(m_Uut.WaitFor("rx COM_ILLUM_PWR_GREEN_ON") && m_Uut.WaitFor("rx COM_ILLUM_PWR_GREEN_OFF"));

                PassFailParameter[] marks = test.Controls.OfType<PassFailParameter>().Where(p => p.Visible).ToArray();
                foreach (PassFailParameter mark in marks.Take(3))
                    ScreenHost.Find<RadioButton>(mark, r => r.Text == "Pass").PerformClick();
                Assert.Equal("Unexecuted", host.Status);
                ScreenHost.Find<RadioButton>(marks[3], r => r.Text == "Fail").PerformClick();
                Assert.Equal("Fail", host.Status);
                host.Click("Pass All");
                Assert.Equal("Pass", host.Status);
                host.Click("Clear Results");
                Assert.Equal("Unexecuted", host.Status);
            }
        }
    }
}
