using Xunit;

namespace ATP.Tests
{
    // BIT Test (BIT_Test_Long_Res, as Tests_Definition builds it): bit 35 (C_to_D_com_ok) is tested only with an I7
    public sealed class BitTestTests : IClassFixture<UutSimulatorFixture>
    {
        readonly UutSimulatorFixture m_Uut;

        public BitTestTests(UutSimulatorFixture uut) { m_Uut = uut; }

        [Theory]
        [InlineData(false, "Pass")]
        [InlineData(true, "Fail")]
        public void TheUnitTypesMaskDecidesWhichBitsCount(bool withI7, string result)
        {
            m_Uut.Send("bit clear 35");
            var test = new BIT_Test_Long_Res(withI7);
            test.m_bForceSerialConnection = true;
            using (var host = new ScreenHost(test, m_Uut.Port))
            {
                host.Click("Get BIT");
                Assert.Equal(result, host.WaitForResult());
                Assert.Equal(withI7 ? "Fail" : null, ScreenHost.ParameterResult(test, "C_to_D_com_ok"));
            }
        }
    }
}
