/*
 * Runs the BIT screen against the UUT simulator with bit 35 of its BIT word cleared, once per unit
 * type, and checks that only the With-I7 type counts that bit: Fail with its C_to_D_com_ok item
 * failed, otherwise Pass with no such item.
 */
using Xunit;

namespace ATP.Tests
{
    // 5.1 BIT Test (BIT_Test_Long_Res): bit 35 (C_to_D_com_ok) is tested only with an I7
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
            // Each row opens its own window, so the unit type entered in its information dialog
            // applies to that run.
            using (var w = new MainWindow(m_Uut.Port, unitType: withI7 ? Unit_Type.Shoham_With_I7 : Unit_Type.Shoham_Without_I7))
            {
                var host = new ScreenHost(w, 0);
                host.Click("Get BIT");
                Assert.Equal(result, host.WaitForResult());
                Assert.Equal(withI7 ? "Fail" : null, ScreenHost.ParameterResult(host.Test, "C_to_D_com_ok"));
            }
        }
    }
}
