using Xunit;

namespace ATP.Tests
{
    // 5.4 Discrete In Test (DiscreteInTest): each DISC goes OK when switched on and back off;
    // the operator stops the test when one never changes
    public sealed class DiscreteInTestTests : IClassFixture<MainWindowFixture>
    {
        readonly UutSimulatorFixture m_Uut;
        readonly MainWindow m_Window;

        public DiscreteInTestTests(MainWindowFixture main)
        {
            m_Uut = main.Uut;
            m_Window = main.Window;
        }

        [Theory]
        [InlineData(4, "Pass")]
        [InlineData(3, "Fail")]
        public void EachDiscreteMustBeFlipped(int flipped, string result)
        {
            var host = new ScreenHost(m_Window, 3);
            host.Click("התחל בדיקה");
            // Inputs are switched one at a time and back off, so the shared simulator ends with
            // all discretes off. With 3 flipped, DISC_4 never changes.
            for (int n = 1; n <= flipped; n++)
            {
                m_Uut.Send("dis " + n + " on");
                // Each input must show Pass within 3 s before it is switched back off.
                Assert.True(ScreenHost.Pump(() => ScreenHost.ParameterResult(host.Test, "DISC_" + n) == "Pass", 3000));
                m_Uut.Send("dis " + n + " off");
            }
            if (flipped < 4)
                host.Click("Stop");
            Assert.Equal(result, host.WaitForResult());
        }
    }
}
