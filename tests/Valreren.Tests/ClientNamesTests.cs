using System;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.Interfaces;
using Xunit;

namespace Valreren.Tests
{
    public class ClientNamesTests
    {
        [Fact]
        public void EveryUserActionTheClientLogsHasItsOwnCatalogueEntry()
        {
            // The client logs and checks rights under these IDs; an ID without an entry, or one
            // named twice in the enum, cannot be logged or granted.
            foreach (RcUserActionIDs id in Enum.GetValues(typeof(RcUserActionIDs)))
            {
                RcUserAction action = RcUserActions.TheInstance.GetUserActionByID(id);
                Assert.True(action != null && action.ThisObjectIsValid, id.ToString());
            }
            var evt = new RcGeneralEvent(RcUserActionIDs.SwitchHarbourSeaMode, "Sea mode", "", "", Guid.Empty, "User action", "", "anna");
            Assert.Equal(RcGeneralEvent.RcEventTypes.VALREREN_Setup, evt.RcEventType);
        }

        [Fact]
        public void AnAlarmGroupKeepsItsOwnNameBesideItsAliases()
        {
            // The alarm file is written with these names, and its groups are read back by them.
            Assert.Equal("Daikin", new AlarmGroup(AlarmGroupEnum.ReeferDaikin).StringValue);
            Assert.Equal("System", EnumWrapper<AlarmGroupEnum>.GetName((int)AlarmGroupEnum.AnyAlarm));
        }
    }
}
