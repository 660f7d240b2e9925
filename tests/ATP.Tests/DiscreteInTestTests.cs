using Xunit;

namespace ATP.Tests
{
    // Discrete In Test (DiscreteInTest, as Tests_Definition builds it): each DISC goes OK when switched on and back off;
    // the operator stops the test when one never changes
    public sealed class DiscreteInTestTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public DiscreteInTestTests(UutSimulatorFixture uut) { m_Uut = uut; }

        [Theory]
        [InlineData(4, "Pass")]
        [InlineData(3, "Fail")]
        public void EachDiscreteMustBeFlipped(int flipped, string result)
        {
            var test = new DiscreteInTest();
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("התחל בדיקה");
                for (int n = 1; n <= flipped; n++)
                {
                    m_Uut.Send("dis " + n + " on");
                    Assert.True(ScreenHost.Pump(() => ScreenHost.ParameterResult(test, "DISC_" + n) == "Pass", 3000));
                    m_Uut.Send("dis " + n + " off");
                }
                if (flipped < 4)
                    host.Click("Stop");
                Assert.Equal(result, host.WaitForResult());
            }
        }
    }
}
