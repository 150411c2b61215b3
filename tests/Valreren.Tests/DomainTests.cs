using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ALVITIA.JC.MC.Foundation.BackupRestore;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using Valreren.Domain.TechnicalServices.BackupRestore;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Xunit;

namespace Valreren.Tests
{
    public class BackupTests
    {
        [Fact]
        public void UserAccountsAreZippedAndRestored()
        {
            string engine = ProgramRunner.NewTempFolder();
            string files = Path.Combine(engine, "Data", "FileServerFiles");
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, "UserAccounts.xml"), "<Accounts><User>anna</User></Accounts>");
            File.WriteAllText(Path.Combine(files, "UserRoles.xml"), "<Roles />");
            File.WriteAllText(Path.Combine(files, "Other.xml"), "not in the chunk");
            string target = ProgramRunner.NewTempFolder();

            var backup = new JalvaNor(ProgramRunner.NewTempFolder(), engine, ProgramRunner.NewTempFolder(), ProgramRunner.NewTempFolder());
            string zip = backup.CreateBackup(new List<AllDefinedChunks> { AllDefinedChunks.UserAccounts }, target);

            Assert.EndsWith("_Ua.zip", zip);
            File.Delete(Path.Combine(files, "UserAccounts.xml"));

            var restore = new JalvaNor(ProgramRunner.NewTempFolder(), engine, ProgramRunner.NewTempFolder(), ProgramRunner.NewTempFolder());
            restore.MountBackupFile(zip);
            Assert.Equal(AllDefinedChunks.UserAccounts, Assert.Single(restore.GetAvailableChunks()));
            restore.Restore(restore.AvailableChunks);

            Assert.Equal("<Accounts><User>anna</User></Accounts>", File.ReadAllText(Path.Combine(files, "UserAccounts.xml")));
        }

        [Fact]
        public void MountingAMissingArchiveThrowsBackupException()
        {
            var restore = new JalvaNor(false);
            Assert.Throws<BackupException>(() => restore.MountBackupFile(Path.Combine(ProgramRunner.NewTempFolder(), "none.zip")));
        }
    }

    public class EventLogTests
    {
        [Fact]
        public void SubmittedEventIsStoredAndReadBack()
        {
            string folder = ProgramRunner.NewTempFolder();
            var storage = new RcEventLogStorage(folder,
                (out int keepMonths, out int newCargoDays, out string logFilesFolder, out string siteName) =>
                {
                    keepMonths = 36; newCargoDays = 5; logFilesFolder = folder; siteName = "Test";
                    return true;
                },
                (out List<string> ids) => { ids = new List<string>(); return true; });
            var written = new ManualResetEvent(false);
            storage.EventsWrittenToFile += (s, e) => written.Set();
            storage.Start(true);

            storage.RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Operation, "Door opened", "open", "closed", "",
                RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Gate 4", "", RcGeneralEvent.RcEventTriggers.System, "test"));

            Assert.True(written.WaitOne(20000));
            RcGeneralEvent stored = storage.RcGetFullEventLog(false, 0, RcEventLogStorage.DummyEventID).Single();
            Assert.Equal("Door opened", stored.RcEventDescription);
            Assert.Equal("open", stored.NewValue);
            Assert.Equal("Gate 4", stored.RcItemDescription);
        }
    }

    public class RdcDataFileTests
    {
        static RdcPlusToValrerenXmlFileData InspectedContainer(string containerId)
        {
            var file = new RdcPlusToValrerenXmlFileData { FileFormatVersion = FileFormatVersions.v1_1, UserName = "inspector", RdcName = "RDC+ 7" };
            file.CreatedDateTime.SetAll(new DateTime(2026, 12, 1, 9, 0, 0), new DateTime(2026, 12, 1, 8, 0, 0));
            file.LastUpdatedDateTime.SetAll(new DateTime(2026, 12, 1, 9, 30, 0), new DateTime(2026, 12, 1, 8, 30, 0));
            file.ContainerData.ContainerID = containerId;
            file.ContainerData.Location = "010203";
            var setpoint = new RdcPlusValrerenXmlFileDataPoint { DataPointID = ContainerDataPoint.Generic_LoadData_Temperature, DataPointType = Kind.Temperature };
            setpoint.SetValueAsDouble(-18.5);
            file.ContainerData.DataPoints.Add(setpoint);
            return file;
        }

        [Fact]
        public void InspectionFileIsWrittenAndReadBack()
        {
            string xml = InspectedContainer("ABCU1234567").BuildXmlFileContent();

            Assert.True(RdcPlusToValrerenXmlFileData.ReadXmlFileContent(xml, out RdcPlusToValrerenXmlFileData read, out ReadXmlFileContentFailures failure));
            Assert.Equal("ABCU1234567", read.ContainerData.ContainerID);
            Assert.Equal("inspector", read.UserName);
            bool valid = false;
            Assert.Equal(-18.5, read.ContainerData.DataPoints.Single().GetValueAsDouble(ref valid));
            Assert.True(valid);
        }

        [Fact]
        public void InvalidContainerIdWritesNothingAndBadContentIsFatal()
        {
            Assert.Equal("", InspectedContainer("ABC1").BuildXmlFileContent());
            Assert.False(RdcPlusToValrerenXmlFileData.ReadXmlFileContent("<RdcPlusToValrerenXmlFileData><UserName>", out RdcPlusToValrerenXmlFileData read, out ReadXmlFileContentFailures failure));
            Assert.Equal(ReadXmlFileContentFailures.Fatal, failure);
            Assert.Null(read);
        }
    }
}
