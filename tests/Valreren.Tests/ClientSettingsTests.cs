using Valreren.Business.Settings;
using Valreren.Framework.Business.Interfaces;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// The clock configuration a new system starts with, as the setup tab's radio pairs and the
    /// clock-setting dialog read it: each default is one of the two choices they offer.
    /// </summary>
    public class ClockConfigurationTests
    {
        [Fact]
        public void AShipKeepsItsOwnClockSteppedByHandAndATerminalFollowsTheMainPcByTimeZone()
        {
            var ship = new ClockConfigParams(false);
            ship.SetDefaultValues();
            Assert.Equal(ClockConfigMainRule.RespectValrerenClock, ship.MainRule);
            Assert.Equal(ClockConfigLMTsetMethod.AdvanceRetardOnly, ship.HowSetLMT);
            Assert.Equal(ClockConfigControlOrigin.SetOnMainPC, ship.WhereToSet);
            Assert.Equal(60, ship.AdvanceRetardStepSize);

            var terminal = new ClockConfigParams(true);
            terminal.SetDefaultValues();
            Assert.Equal(ClockConfigMainRule.AllClocksOnMainPC, terminal.MainRule);
            Assert.Equal(ClockConfigLMTsetMethod.NoLMTsetMethod, terminal.HowSetLMT);
            Assert.Equal(ClockConfigControlOrigin.SetOnMainPC, terminal.WhereToSet);
        }
    }
}
