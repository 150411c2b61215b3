using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using ALVITIA.JC.MC.Foundation.BackupRestore;
using ALVITIA.Valreren.Utils.Domain.LoadData.Navis;
using ALVITIA.Valreren6.Business.LoadData;
using Castle.DynamicProxy;
using Ionic.Zip;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using Valreren.Domain.LoadData.BaplieReader;
using Valreren.Domain.LoadData.GenericCsvReader;
using Valreren.Domain.LoadData.LoadStarReader;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.ActionsServer;
using Valreren.Domain.TechnicalServices.BackupRestore;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Foundation.UserAuthenticationServer;
using Valreren.Framework.Business.IBroker;
using IMailServerParams = Valreren.Framework.Business.Interfaces.IMailServerParams;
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

        [Fact]
        public void AnArchiveWhoseMachineFileHoldsAnotherTypeIsRefused()
        {
            var bin = new MemoryStream();
            new BinaryFormatter().Serialize(bin, new Hashtable { { "m_Chunks", "no backup" } });
            string zip = Path.Combine(ProgramRunner.NewTempFolder(), "foreign.zip");
            using (var archive = new ZipFile())
            {
                archive.AddEntry("BackUpInfo/BackUpMachine.bin", bin.ToArray());
                archive.Save(zip);
            }
            Assert.Throws<SerializationException>(() => BackUpMachine.ReadBackup(zip));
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

    public class LoadDataReaderTests
    {
        static LoadDataStatus Strict(string file) => new LoadDataStatus(LoadDataImportStrictnesses.RejectIfAnyError, LoadDataImportLocationRequirements.MustBeNotEmpty,
            LoadDataImportBadSetpointResults.BadRecord, LoadDataImportErrorAlarmSettings.AlarmIfRecordRejected, file);

        [Fact]
        public void BaplieFileGivesItsReefersAndRejectsABadContainerId()
        {
            string edi = "UNB+UNOA:2+SENDER+RECEIVER+261201:0900+1'UNH+1+BAPLIE:D:95B:UN:SMDG20'\r\n" +
                "LOC+147+0120182:88'LOC+9+DEHAM:139:6'LOC+11+NLRTM:139:6'MEA+WT++KGM:21000'TMP+2+-18.0:CEL'EQD+CN+ABCU1234567+45R1:102:5'\r\n" +
                "LOC+147+0120184:88'LOC+9+DEHAM:139:6'LOC+11+NLRTM:139:6'TMP+2+5.0:CEL'EQD+CN+AB12+45R1:102:5'UNT+12+1'UNZ+1+1'";
            var status = new ReaderStatusData("BAPLIE");

            var message = new BaplieMessage(Encoding.ASCII.GetBytes(edi), Strict("bay.edi"), status);

            Assert.Equal(2, message.Containers.Count);
            BaplieContainer reefer = message.Containers[0];
            Assert.True(reefer.MetaData_HasUsefulData);
            Assert.Equal("ABCU1234567", reefer.ContainerId);
            Assert.Equal("120182", reefer.Position);
            Assert.Equal("DEHAM", reefer.LoadPort);
            Assert.Equal("NLRTM", reefer.DischargePort);
            Assert.Equal(-18.0, reefer.Temperature);
            Assert.False(message.Containers[1].MetaData_HasUsefulData);
            Assert.Contains("invalid container id", status.TopOfErrorLog);
        }

        [Fact]
        public void LoadStarLinesGiveReefersAndAShortLineIsRejected()
        {
            string file = "ABCU1234567,010203,21.5,R,40,DEHAM,x,Booking 7,-18.0C,30,85,5,3,x,x\r\nDEFU7654321,010204\r\n";
            var status = new ReaderStatusData("LoadStar");

            var message = new LoadStarMessage(Encoding.ASCII.GetBytes(file), Strict("load.txt"), status);

            LoadStarContainer reefer = message.Containers[0];
            Assert.True(reefer.MetaData_HasUsefulData);
            Assert.Equal("ABCU1234567", reefer.ContainerId);
            Assert.Equal("010203", reefer.Position);
            Assert.Equal("40' 21500kg", reefer.Size_InFeetAndAndWeightInKg);
            Assert.Equal(-18.0, reefer.Temperature);
            Assert.Equal(30, reefer.Ventilation);
            Assert.False(message.Containers[1].MetaData_HasUsefulData);
            Assert.Contains("14 commas", status.TopOfErrorLog);
        }

        [Fact]
        public void NavisExportGivesItsReefersAndRejectsBadLines()
        {
            string file = "Unit\tPosition\tType\tTemp\tOut\tIn\r\nABCU1234567\t010203\t45R1\t-18.5\u00b0C\tVESSEL1\tTRUCK\r\nAB12\t010204\t45R1\t5.0 C\tV\tT\r\n" +
                "DEFU7654321\t010205\r\nGHIU1111111\t010206\t45R1\t4,5\u00b0C\tV\tT\r\n";
            var status = new ReaderStatusData("Navis");

            NavisResult result = new NavisReader(false, false).ReadNavis(file, Strict("navis.txt"), status);

            Assert.Equal(2, result.Records.Length);
            NavisRecord reefer = result.Records[0];
            Assert.Equal("ABCU1234567", reefer.ContainerID);
            Assert.Equal("010203", reefer.Location);
            Assert.Equal(-18.5, reefer.Temp);
            Assert.Equal(TemperatureUnit.Celcius, reefer.Unit);
            Assert.Equal(4.5, result.Records[1].Temp);
            Assert.Equal(new[] { ErrorReason.BadContainerID, ErrorReason.MalformedLine }, result.RejectedRecords.Select(r => r.Error).ToArray());
        }

        [Fact]
        public void CsvFormatMapsColumnsAndMarksAnUnreadableCell()
        {
            var format = new CsvReaderFormat { Delimiter = ";", NumberOfHeaderLines = 1 };
            format.ColumnNumber2DataPointMapping[1] = new ColumnNumber2DataPoint(CsvReaderFormat.ContainerID_string, typeof(string));
            format.ColumnNumber2DataPointMapping[2] = new ColumnNumber2DataPoint("Generic_LoadData_Temperature", typeof(double));
            format.ColumnNumber2DataPointMapping[3] = new ColumnNumber2DataPoint("Generic_LoadData_Location", typeof(string));
            format = CsvReaderFormat.Load(format.Save());

            DataTable rows = format.ParseFile(Encoding.ASCII.GetBytes("id;setpoint;position\r\n\"ABCU1234567\";-18,5;010203\r\nDEFU7654321;warm;010204\r\n"));

            Assert.Equal(2, rows.Rows.Count);
            Assert.False(rows.Rows[0].HasErrors);
            Assert.Equal("ABCU1234567", rows.Rows[0][CsvReaderFormat.ContainerID_string]);
            Assert.Equal(-18.5, rows.Rows[0]["Generic_LoadData_Temperature"]);
            Assert.Equal("010203", rows.Rows[0]["Generic_LoadData_Location"]);
            Assert.True(rows.Rows[1].HasErrors);
            Assert.Contains("Error parsing 'warm'", rows.Rows[1].RowError);
        }

        [Fact]
        public void CsvFormatMappingSomeColumnsReadsTheLinesWithoutErrors()
        {
            var format = new CsvReaderFormat { Delimiter = ";" };
            format.ColumnNumber2DataPointMapping[1] = new ColumnNumber2DataPoint(CsvReaderFormat.ContainerID_string, typeof(string));
            format.ColumnNumber2DataPointMapping[3] = new ColumnNumber2DataPoint("Generic_LoadData_Location", typeof(string));

            DataTable rows = format.ParseFile(Encoding.ASCII.GetBytes("ABCU1234567;-18,5;010203;banana\r\n"));

            Assert.False(rows.HasErrors);
            Assert.Equal("010203", rows.Rows[0]["Generic_LoadData_Location"]);
        }

        /// <summary>
        /// The format editor's preview of a file for a format whose delimiter is left empty splits
        /// the lines at the delimiter guessed from the file, and the format keeps its empty one.
        /// </summary>
        [Fact]
        public void PreviewWithoutDelimiterSplitsAtTheGuessedOne()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "plan.csv");
            File.WriteAllLines(file, new[] { "id;setpoint;position" }.Concat(Enumerable.Range(1, 20).Select(i => "ABCU" + (1234500 + i) + ";-18.5;0102" + i.ToString("00"))));
            var format = new CsvReaderFormat { Delimiter = "" };

            DataTable rows = format.ParseAllColumnsWithoutMapping(file);

            Assert.Equal(21, rows.Rows.Count);
            Assert.Equal("ABCU1234501", rows.Rows[1]["1"]);
            Assert.Equal("-18.5", rows.Rows[1]["2"]);
            Assert.Equal("010220", rows.Rows[20]["3"]);
            Assert.Equal("", format.Delimiter);
        }
    }

    public class AlarmActionTests
    {
        class MailServer : IMailServerParams
        {
            public string MailServerName { get; set; }
            public int MailServerPort { get { return 25; } }
            public string MailSenderDomain { get { return "example.org"; } }
            public string MailUsername { get { return ""; } }
            public string MailPassword { get { return ""; } }
            public string MailDomain { get { return ""; } }
            public bool MailUseSSL { get { return false; } }
        }

        /// <summary>
        /// Demo rule set, saved to and read back from its XML files as the settings broker does,
        /// e-mail actions only, evaluated for a new alarm of the given category.
        /// </summary>
        static string[] Evaluate(int alarmCategory, bool emailEnabled)
        {
            string folder = ProgramRunner.NewTempFolder();
            new ActionsGeneralCommon(folder, "Config", true);
            var rules = new ActionsGeneralCommon(folder, "Config", false);
            foreach (var spec in rules.Actions.ActionSpec.Where(s => s.ActionTypeRow.UniqueName != ActionTypeTags.EmailNotification.ToString()).ToList())
                rules.Actions.ActionSpec.Rows.Remove(spec);
            rules.EmailNotificationParms.EmailCommonParameters[0].EmailNotificationEnabled = emailEnabled;
            string pickup = ProgramRunner.NewTempFolder();
            var performer = new ActionsPerformer(rules, null, new MailServer { MailServerName = pickup });
            var answers = new Dictionary<string, object>
            {
                [ActionTags.EmailNotificationOptionEnabled.ToString()] = true,
                [ActionTags.Alarm.ToString()] = true,
                [ActionTags.AlarmPriority.ToString()] = alarmCategory,
                [ActionTags.AlarmText.ToString()] = "High supply temperature",
                [ActionTags.ContainerId.ToString()] = "ABCU1234567",
                [ActionTags.OperandProgramName.ToString()] = "VALREREN",
                [ActionTags.EventType.ToString()] = "Alarm",
                [ActionTags.OperandHospitalName.ToString()] = "harbour",
            };
            performer.OperandNeeded += (s, e) => { if (answers.ContainsKey(e.m_OperandName)) e.Value = answers[e.m_OperandName]; };

            performer.EvaluateAndExecute();

            return Directory.GetFiles(pickup).Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void NewAlarmOfACategorySendsThatCategorysEmail()
        {
            string mail = Assert.Single(Evaluate(1, true));

            Assert.Contains("To: ImportantReceiver@somewhere.com", mail);
            Assert.Contains("From: harbour@example.org", mail);
            Assert.Contains("Subject: VALREREN Alarm: High supply temperature", mail);
            Assert.Contains("Container: ABCU1234567", mail);
        }

        [Fact]
        public void NothingIsSentWhenNotificationIsDisabledOrNoConditionHolds()
        {
            Assert.Empty(Evaluate(1, false));
            Assert.Empty(Evaluate(7, true));
        }
    }

    public class UserAuthenticationTests
    {
        /// <summary>
        /// The file server and event log brokers the server is handed, kept in memory: files by
        /// name, events in a list.
        /// </summary>
        class Brokers : IInterceptor
        {
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly List<RcGeneralEvent> Events = new List<RcGeneralEvent>();

            public void Intercept(IInvocation call)
            {
                object[] a = call.Arguments;
                switch (call.Method.Name)
                {
                    case "FileExists": call.ReturnValue = Files.ContainsKey((string)a[0]); break;
                    case "ReadFile": call.ReturnValue = Files[(string)a[0]]; break;
                    case "StoreFile": Files[(string)a[0]] = (byte[])a[1]; break;
                    case "RcSubmitEvent": Events.Add((RcGeneralEvent)a[0]); break;
                    default: throw new NotSupportedException(call.Method.Name);
                }
            }
        }

        [Fact]
        public void RoleAndAccountAreCreatedStoredAndChecked()
        {
            var brokers = new Brokers();
            var proxies = new ProxyGenerator();
            var server = new UserAuthenticationServer(proxies.CreateInterfaceProxyWithoutTarget<IFileServerBroker>(brokers),
                proxies.CreateInterfaceProxyWithoutTarget<IRcEventLogBroker>(brokers), false);
            var permissions = new PermissionNode(server.GetOriginalPermissionNode());
            Func<PermissionNode, IEnumerable<PermissionNode>> all = null;
            all = n => new[] { n }.Concat((n.SubNodes ?? new List<PermissionNode>()).SelectMany(all));
            foreach (PermissionNode node in all(permissions)) node.Checked = node.ActionID == RcUserActionIDs.AcknowledgeAlarm;

            Assert.True(server.CreateOrEditUserRole(-1, "Night shift", "Acknowledges alarms", permissions));
            Assert.True(server.CreateOrEditUser("anna", "secret", "Night shift", "Anna", "operator"));
            Assert.False(server.CreateOrEditUser("bob", "secret", "No such role", "Bob", ""));

            UserAccountExtract anna = server.GetUserAccountExtracts().UserExtracts.Single(u => u.UserID == "anna");
            Assert.True(anna.IsUserPermitted(RcUserActionIDs.AcknowledgeAlarm));
            Assert.False(anna.IsUserPermitted(RcUserActionIDs.DeleteUser));
            Assert.Equal("anna", UserAccountList.Load(brokers.Files.Values.Last()).GetUserAccount("anna").UserID);
            Assert.Equal(new[] { RcUserActionIDs.CreateNewUserRole, RcUserActionIDs.CreateNewUser }, brokers.Events.Select(e => e.RcUserActionID).ToArray());

            int roleId = server.GetUserRoleList().GetRoleId("Night shift");
            Assert.False(server.DeleteRole(roleId, out bool notFound, out bool roleInUse));
            Assert.True(roleInUse);
        }

        /// <summary>
        /// A password with Danish letters is stored in the accounts file and read back as it was
        /// set, so the user logs on with the password they chose.
        /// </summary>
        [Fact]
        public void PasswordWithLettersBeyondAsciiIsStoredAsSet()
        {
            const string password = "k\u00f8lerum-\u00e6\u00e5";
            var accounts = new UserAccountList();
            Assert.True(accounts.AddUserAccount("soren", password, "S\u00f8ren", "", 1, "Night shift"));

            Assert.Equal(password, UserAccountList.Load(accounts.Save()).GetUserAccount("soren").Password);
        }
    }
}
