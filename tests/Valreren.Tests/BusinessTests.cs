using System;
using System.IO;
using System.Linq;
using Valreren.Business.Alarms;
using Valreren.Business.Broker;
using Valreren.Business.Interfaces;
using Valreren.Framework.Business.Interfaces;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// The container broker's list of recently deleted containers (Data\RecentlyDeletedContainers.dat):
    /// a container that comes back gets its last known location again, also after a restart.
    /// </summary>
    public class RecentlyDeletedContainersTests
    {
        private static readonly TimeSpan Hour = TimeSpan.FromHours(1);

        [Fact]
        public void DeletedContainerKeepsItsLocationOverARestartUntilItComesBack()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "010203");
            list.TimeToKeep = TimeSpan.FromDays(7); // runs the maintenance pass that writes the file

            var afterRestart = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);

            Assert.Equal("010203", afterRestart.GetLastKnownLocationForContainer("MSKU1234565", true));
            Assert.Equal("", afterRestart.GetLastKnownLocationForContainer("MSKU1234565", false));
            Assert.Equal("", afterRestart.GetLastKnownLocationForContainer("UNKN0000000", false));
        }

        [Fact]
        public void EntriesOlderThanTheKeepTimeAreDroppedFromListAndFile()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "010203");
            list.TimeToKeep = TimeSpan.FromDays(7);
            Assert.Single(File.ReadAllLines(file));

            System.Threading.Thread.Sleep(20);
            list.TimeToKeep = TimeSpan.FromMilliseconds(1);

            Assert.Empty(list.CurrentInList());
            Assert.Empty(File.ReadAllLines(file));
        }

        [Fact]
        public void AddingAContainerAgainKeepsOnlyItsNewestLocation()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "010203");
            list.AddContainer("MSKU1234565", "040506");

            Assert.Equal("040506", list.CurrentInList().Single().LastKnownLocation);
        }
    }

    /// <summary>
    /// Alarm priorities (Alarms\AlarmDefinitions.xml defaults, Data\TempPriorities.xml overrides):
    /// an operator's temporary priority for one owner's alarm is stored and comes back after a
    /// reload; setting it to the default again removes the override.
    /// </summary>
    public class AlarmPriorityTests
    {
        /// <summary>Gives the factory its folder before anything else loads it.</summary>
        private class FactoryFolder : AlarmParamsFactory
        {
            public static void Use(string folder) { SetFileNames(folder); }
        }

        [Fact]
        public void TemporaryPriorityOutlivesAReloadAndTheDefaultPriorityRemovesIt()
        {
            string folder = ProgramRunner.NewTempFolder();
            foreach (string file in Directory.GetFiles(Path.Combine(ProgramRunner.BinFolder(".."), "DataEngine", "files", "Alarms")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            FactoryFolder.Use(folder);
            Assert.True(AlarmParamsFactory.LoadFromDisk());

            var container = new AlarmOwner("MSKU1234565");
            var alarm = new AlarmKey(AlarmGroupEnum.System, 1);   // DefPrio 0, Important
            AlarmParamsFactory.SetTemporaryPriority(container, alarm, AlarmPriorityEnum.Normal);
            AlarmParamsFactory.StoreOnDisk();
            AlarmParamsFactory.ClearAllTemporaryPriorities();
            Assert.True(AlarmParamsFactory.LoadFromDisk());

            Assert.Equal(AlarmPriorityEnum.Normal, AlarmParamsFactory.GetTemporaryPriority(container.Id, alarm).EnumValue);
            Assert.Equal(AlarmPriorityEnum.Normal, AlarmParamsFactory.CreateAlarmParams(container, alarm).Priority.EnumValue);

            AlarmParamsFactory.SetTemporaryPriority(container, alarm, AlarmPriorityEnum.Important);
            Assert.Null(AlarmParamsFactory.GetTemporaryPriority(container.Id, alarm));
        }
    }

    /// <summary>
    /// One alarm and its owner's counters (Alarm with an AlarmOwner, as the brokers pair them for
    /// system alarms): it appears after its delay, is acknowledged and de-acknowledged, and once
    /// its condition is gone it stays until someone acknowledges it.
    /// </summary>
    public class AlarmAcknowledgeTests
    {
        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                System.Threading.Thread.Sleep(20);
            Assert.True(condition());
        }

        [Fact]
        public void AcknowledgedAndDeAcknowledgedAlarmMovesBetweenTheOwnersCountsAndLeavesOnlyWhenAckedAndGone()
        {
            var owner = new AlarmOwner("System");
            var parameters = new AlarmParams(new AlarmKey(AlarmGroupEnum.System, 1), new AlarmPriority(AlarmPriorityEnum.Important),
                null, "Device Went Offline", new AlarmActionCategory(1), 0, "");
            var alarm = new Alarm(parameters, owner, TimeSpan.FromMilliseconds(10), TimeSpan.FromMilliseconds(10), AlarmCreator.VALREREN, "test");

            alarm.SetAlarmCondition();
            WaitFor(() => alarm.InAlarm);
            Assert.Equal(1, owner.UnackedAlarms);

            Assert.True(alarm.Acknowledge(new Person("operator")));
            Assert.Equal("operator", alarm.AckName);
            Assert.Equal((1, 0), (owner.AckedAlarms, owner.UnackedAlarms));
            Assert.False(alarm.Acknowledge(new Person("operator")));

            Assert.True(alarm.DeAcknowledge());
            Assert.Equal((0, 1), (owner.AckedAlarms, owner.UnackedAlarms));

            alarm.ClearAlarmCondition();
            WaitFor(() => !alarm.InAlarm_Filtered);
            Assert.True(alarm.InAlarm);   // gone, but not yet acknowledged

            Assert.True(alarm.Acknowledge(null));
            Assert.False(alarm.InAlarm);
            Assert.Equal((0, 0), (owner.AckedAlarms, owner.UnackedAlarms));
            Assert.Empty(owner.Alarms);
        }
    }
}
