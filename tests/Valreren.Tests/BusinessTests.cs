using System;
using System.IO;
using System.Linq;
using Valreren.Business.Broker;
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
}
