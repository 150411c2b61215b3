/*
 * Holds the process-wide alarm tables: one template per alarm and per-owner temporary priority
 * overrides. A template carries the text, default priority, action category, GALDALOR number,
 * condition and display number, keyed by group number and alarm number. LoadFromDisk works out the
 * file paths and loads the shipped definition file, checking it against its schema and for
 * completeness. It then merges in the priorities and categories saved in a user file, rewrites
 * that file, and finally loads the overrides, which look up templates, so definitions must come
 * first. Factory methods combine a template with the owner's override into AlarmParams. Edit
 * methods change priorities, raise static events and persist through StoreOnDisk.
 */
using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;

using BusinessInterfaces = Valreren.Framework.Business.Interfaces;
using System.Xml;
using System.IO;
using System.Reflection;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
    /// <summary>
    /// Every member is static, so all callers share the two dictionaries below and the file paths
    /// set by SetFileNames.
    /// </summary>
    public class AlarmParamsFactory
    {
        /// <summary>
        /// Root element name of both the shipped definitions file and the user attributes file,
        /// which is why one loader and one schema serve both.
        /// </summary>
        public const string c_AlarmDefinitions = "AlarmDefinitions";
        private const string c_AlarmAttributes = "AlarmPrioritiesAndCategories";
        private const string c_TemporaryPriorities = "TemporaryPriorities";
        /// <summary>
        /// The value of c_Version is written on every save and is required of the shipped file. A
        /// user file with any other value, or with no Version attribute (read as "Old"), has its
        /// group 6 alarm numbers passed through AlarmKeyConvert before merging.
        /// </summary>
        private const string c_VersionAttr = "Version";
        private const string c_Version = "6.7";
        private const string c_AlarmGroup = "AlarmGroup";
        private const string c_GroupNo = "GroupNo";
        private const string c_AlarmGroupName = "Name";
        private const string c_Alarm = "Alarm";
        private const string c_AlarmNo = "AlarmNo";
        private const string c_DefaultPriority = "DefPrio";
        private const string c_Owner = "Owner";
        private const string c_OwnerGuid = "Guid";
        private const string c_TempPrio = "TempPrio";
        private const string c_ActionCategory = "ActionCat";
        private const string c_GALDALORAlarmNo = "GALDALORAlarmNo";
        private const string c_Condition = "Condition";
        private const string c_MakersDisplayNo = "MakersDisplayNo";

        /// <summary>
        /// Maps group number to alarm number to template. LoadAlarmDefinitions replaces it as a
        /// whole, and GetTemplate adds placeholder entries for keys it does not find.
        /// </summary>
        protected static AlarmGroupDictionary<AlarmParamsTemplate> m_DefaultAlarmParams = new AlarmGroupDictionary<AlarmParamsTemplate>();
        /// <summary>
        /// Maps owner guid to group number to alarm number to temporary priority.
        /// PutTemporaryPriority fills it, the Clear methods empty it, and
        /// LoadTemporaryAlarmDefinitions replaces it.
        /// </summary>
        private static AlarmOwnerDictionary m_TemporaryPriorities = new AlarmOwnerDictionary();

        /// <summary>
        /// All file paths stay empty until SetFileNames runs, which LoadFromDisk,
        /// LoadDefaultsFromDisk and StoreOnDisk each do first.
        /// </summary>
        private static string m_FileNameAlarmDefinitionsBackUp = "";
        private static string m_FileNameAlarmAttributes = "";
        private static string m_FileNameTemporary = "";
        private static string m_FileNameDataFolder = "";
        private static string m_FileNameAlarmDefinitionsSchema = "";
        private static string m_FileNameTemporarySchema = "";


        /// <summary>
        /// Writes every template's priority, action category, GALDALOR number, condition, display
        /// number and text to the user attributes file in the Data folder. Returns true on success
        /// and false on any exception. Callers in this class ignore the result.
        /// </summary>
        private static bool SaveAlarmAttributes()
        {
            XmlWriter xmlwriter = null;
            bool result = true;

            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                xmlwriter = XmlWriter.Create(m_FileNameAlarmAttributes, settings);

                // Using the same root element, Version attribute and group/alarm nesting as the
                // shipped file lets LoadAlarmDefFile read this file back with the same schema.
                xmlwriter.WriteStartElement(c_AlarmDefinitions);
                xmlwriter.WriteAttributeString(c_VersionAttr, c_Version);
                xmlwriter.WriteComment("NOTE: Only DefPrio and ActionCat values are read from this file");

                int defaultPriority, actionCategory;
                foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> group in m_DefaultAlarmParams)
                {
                    xmlwriter.WriteStartElement(c_AlarmGroup);
                    xmlwriter.WriteAttributeString(c_GroupNo, group.Key.ToString());
                    // The group name comes from EnumWrapper, where LoadAlarmDefFile registers the
                    // Name attributes of the shipped file.
                    xmlwriter.WriteAttributeString(c_AlarmGroupName, EnumWrapper<AlarmGroupEnum>.GetName(group.Key));

                    foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in group.Value)
                    {

                        xmlwriter.WriteStartElement(c_Alarm);
                        xmlwriter.WriteAttributeString(c_AlarmNo, alarm.Key.ToString());
                        // A null priority is written as -1, and the loader turns -1 back into a
                        // null priority. For example, a dynamic-priority alarm is saved as
                        // DefPrio="-1" and reloads as dynamic.
                        if (alarm.Value.Priority == null) defaultPriority = -1;
                        else defaultPriority = alarm.Value.Priority.Value;
                        xmlwriter.WriteAttributeString(c_DefaultPriority, defaultPriority.ToString());

                        // The same -1 rule applies to the action category. On reload, -1 makes the
                        // loader infer a category from the group name and text.
                        if (alarm.Value.ActionCategory == null) actionCategory = -1;
                        else actionCategory = alarm.Value.ActionCategory.Value;
                        xmlwriter.WriteAttributeString(c_ActionCategory, actionCategory.ToString());

                        xmlwriter.WriteAttributeString(c_GALDALORAlarmNo, alarm.Value.GALDALORAlarmNo.ToString());
                        xmlwriter.WriteAttributeString(c_Condition, alarm.Value.Condition);
                        xmlwriter.WriteAttributeString(c_MakersDisplayNo, alarm.Value.MakersDisplayNo);
                        // The text is written as element content. The merge in
                        // LoadAlarmDefinitions uses only the priority and category from this file.
                        xmlwriter.WriteString(alarm.Value.AlarmText);

                        xmlwriter.WriteEndElement();
                    }

                    xmlwriter.WriteEndElement();
                }

                xmlwriter.WriteEndElement();
                // The writer is closed here so that the file is complete before true is returned.
                // The finally block closes it once more and swallows any error from that second
                // close.
                xmlwriter.Close();

                return true;
            }
            catch
            {
                // Any exception, such as the Data folder not existing, lands here and turns the
                // result into false.
                result = false;
            }

            finally
            {
                if (xmlwriter != null)
                {
                    try { xmlwriter.Close(); }
                    catch { }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the temporary priorities as Owner/AlarmGroup/Alarm elements, the nesting
        /// LoadTemporaryAlarmDefinitions reads back. With no overrides, it deletes the file instead
        /// of writing an empty one.
        /// </summary>
        private static void SaveTemporaryAlarmDefinitions()
        {
            // Creates the Data folder if needed, because the writer cannot create a file in a
            // missing folder.
            if (!Directory.Exists(Path.GetDirectoryName(m_FileNameTemporary)))
                Directory.CreateDirectory(Path.GetDirectoryName(m_FileNameTemporary));

            // Deleting the file when nothing is stored means a later LoadTemporaryAlarmDefinitions
            // finds no file and starts with an empty dictionary.
            if (m_TemporaryPriorities.Count == 0)
            {
                if (File.Exists(m_FileNameTemporary))
                    File.Delete(m_FileNameTemporary);
                return;
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter xmlwriter = XmlWriter.Create(m_FileNameTemporary, settings);

            xmlwriter.WriteStartElement(c_TemporaryPriorities);

            foreach (KeyValuePair<Guid, AlarmGroupDictionary<AlarmPriorityTemp>> owner in m_TemporaryPriorities)
            {
                xmlwriter.WriteStartElement(c_Owner);
                xmlwriter.WriteAttributeString(c_OwnerGuid, owner.Key.ToString());

                foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmPriorityTemp>> group in owner.Value)
                {
                    xmlwriter.WriteStartElement(c_AlarmGroup);
                    xmlwriter.WriteAttributeString(c_GroupNo, group.Key.ToString());

                    foreach (KeyValuePair<int, AlarmPriorityTemp> alarm in group.Value)
                    {
                        xmlwriter.WriteStartElement(c_Alarm);
                        xmlwriter.WriteAttributeString(c_AlarmNo, alarm.Key.ToString());
                        // Only the priority value is stored. The owner name and alarm text are
                        // rebuilt on load from ResolveOwners and the templates.
                        xmlwriter.WriteAttributeString(c_TempPrio, alarm.Value.Priority.Value.ToString());

                        xmlwriter.WriteEndElement();
                    }

                    xmlwriter.WriteEndElement();
                }

                xmlwriter.WriteEndElement();
            }

            xmlwriter.WriteEndElement();
            xmlwriter.Close();
        }

        /// <summary>
        /// Computes all file paths from the folder of the executing assembly, or from baseFolder
        /// when that folder exists. Runs only once per process.
        /// </summary>
        protected static void SetFileNames(string baseFolder = "")
        {
            // The guard makes only the first call count. Every call shown here passes an empty
            // string, so a base folder takes effect only if a call with a folder comes first.
            if (m_FileNameDataFolder == "")
            {
                string directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                //the default alarm definition file in the Alarms folder
                string folder = directory + "\\" + "Alarms" + "\\";

                // A non-existing base folder is silently ignored and the assembly folder is used.
                if (baseFolder != "" && System.IO.Directory.Exists(baseFolder))
                {
                    directory = baseFolder;
                    folder = baseFolder + "\\";
                }

                // Example: with an assembly folder A and no base folder, data goes to A\Data and
                // definitions and schemas are read from A\Alarms. With an existing base folder B,
                // they are B\Data and B.
                m_FileNameDataFolder = directory + "\\" + "Data";
                m_FileNameAlarmDefinitionsBackUp = folder + "AlarmDefinitions.xml";
                m_FileNameAlarmAttributes = m_FileNameDataFolder + "\\AlarmPrioritiesAndCategories.xml";
                m_FileNameTemporary = m_FileNameDataFolder + "\\" + "TempPriorities.xml";
                m_FileNameAlarmDefinitionsSchema = folder + "AlarmDefinitions.xsd";
                m_FileNameTemporarySchema = folder + "TemporaryPriorities.xsd";
            }
        }

        /// <summary>
        /// Empty until SetFileNames has run.
        /// </summary>
        public static string AlarmDefinitionsXmlPath
        {
            get { return m_FileNameAlarmDefinitionsBackUp; }
        }

        public static string AlarmDefinitionsXsdPath
        {
            get { return m_FileNameAlarmDefinitionsSchema; }
        }


        /// <summary>
        /// Loads the shipped definitions and overlays the user's saved priorities and categories.
        /// It then installs the result and rewrites the user file. On a missing, invalid or
        /// wrong-version shipped file, it writes a message file next to the assembly and throws
        /// FileFormatException. Whenever it returns, it returns true.
        /// </summary>
        private static bool LoadAlarmDefinitions()
        {
            string exceptionMsg = string.Empty;
            string fileVersion;

            AlarmGroupDictionary<AlarmParamsTemplate> loadedAlarms =
                LoadAlarmDefFile(m_FileNameAlarmDefinitionsBackUp, false, ref exceptionMsg, out fileVersion);

            // Example message: a missing file gives "Default AlarmDefinitions.xml not found". The
            // StreamWriter overwrites any earlier message file.
            if (loadedAlarms == null)
            {
                exceptionMsg = "Default AlarmDefinitions.xml " + exceptionMsg;

                string localPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                localPath = Path.Combine(localPath, "CorruptAlarmDefinitionsException.txt");

                using (StreamWriter outputFile =
new StreamWriter(localPath))
                {
                    outputFile.WriteLine(exceptionMsg);
                }

                throw new FileFormatException(exceptionMsg);
            }

            // A shipped file without a Version attribute reports "Old" and fails here as well.
            if (!fileVersion.Equals(c_Version))
            {
                exceptionMsg = "Default AlarmDefinitions.xml does not have Version=6.7";
                string localPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                localPath = Path.Combine(localPath, "CorruptAlarmDefinitionsException.txt");

                using (StreamWriter outputFile =
new StreamWriter(localPath))
                {
                    outputFile.WriteLine(exceptionMsg);
                }
                throw new FileFormatException(exceptionMsg);
            }

            AlarmGroupDictionary<AlarmParamsTemplate> userLoadedAlarms = null;

            string versionOfUsersParams = string.Empty;

            // The user file is optional. If it exists but fails to load, the loader returns null,
            // so the merge is skipped and the defaults stand unchanged.
            if (File.Exists(m_FileNameAlarmAttributes))
                userLoadedAlarms = LoadAlarmDefFile(m_FileNameAlarmAttributes, true, ref exceptionMsg, out versionOfUsersParams);

            // Merges the user's saved values into the freshly loaded defaults. Only ActionCategory
            // and Priority are taken from the user file; text, GALDALOR number, condition and display
            // number always come from the default file. User entries whose group or number is not
            // in the defaults are ignored. The inner breaks stop at the first match, so a
            // duplicate user entry after it has no effect.
            if (userLoadedAlarms != null)
            {
                foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> group in loadedAlarms)
                {
                    foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> userGroup in userLoadedAlarms)
                    {
                        if (group.Key == userGroup.Key)
                        {
                            foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in group.Value)
                            {
                                foreach (KeyValuePair<int, AlarmParamsTemplate> userAlarm in userGroup.Value)
                                {
                                    int alarmNo = userAlarm.Key;
                                    // Conversion applies only to older user files. Example: an
                                    // entry in group 6 with number 205 in a file without a Version
                                    // attribute becomes 53 and overrides default alarm 53.
                                    if (!versionOfUsersParams.Equals(c_Version))
                                    {
                                        alarmNo = AlarmKeyConvert(alarmNo, userGroup.Key);
                                    }

                                    if (alarm.Key == alarmNo)
                                    {
                                        // The user's category value is copied into the default
                                        // template's existing category object. The user object
                                        // itself is not taken over.
                                        if (alarm.Value.ActionCategory.Value != userAlarm.Value.ActionCategory.Value)
                                        {
                                            alarm.Value.ActionCategory.Value = userAlarm.Value.ActionCategory.Value;
                                        }

                                        // When exactly one side is null, the user's object
                                        // replaces the default's, so a user -1 makes a
                                        // fixed-priority alarm dynamic, and the reverse also
                                        // holds. When both are set, only the value is copied. When
                                        // both are null, nothing changes.
                                        if ((alarm.Value.Priority != null) || (userAlarm.Value.Priority != null))
                                        {
                                            if ((alarm.Value.Priority == null) || (userAlarm.Value.Priority == null))
                                            {
                                                alarm.Value.Priority = userAlarm.Value.Priority;

                                            }
                                            else if (alarm.Value.Priority.Value != userAlarm.Value.Priority.Value)
                                            {
                                                alarm.Value.Priority.Value = userAlarm.Value.Priority.Value;

                                            }
                                        }

                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // Installing a new dictionary drops any placeholder templates that GetTemplate created
            // before this load.
            m_DefaultAlarmParams = loadedAlarms;

            // save default alarm attributes with made changes to file
            SaveAlarmAttributes();

            // Every failure above throws, so this is the only way out of the method.
            return true;
        }

        /// <summary>
        /// Translates alarm numbers found in user files older than c_Version to the current
        /// numbering. Only group 6 is translated, and other groups pass through unchanged. A result
        /// of -1 means the old alarm has no counterpart, and the merge then compares against -1.
        /// </summary>
        private static int AlarmKeyConvert(int alarmNo, int groupNo)
        {
            switch (groupNo)
            {
                case 6:     // GeneralValrerenAlarmGroupNo

                    // The two ranges are checked before the switch, so numbers 200 to 221 and 300
                    // to 319 never reach it. Examples: 200 becomes 48, 221 becomes 69, 300 becomes
                    // 80, and 319 becomes 99.
                    if (alarmNo >= 200 && alarmNo <= 221)
                        // CarrierAlarmNo
                        alarmNo = alarmNo - 200 + 48;

                    else if (alarmNo >= 300 && alarmNo <= 319)
                        // IsoContainerAlarmNo
                        alarmNo = alarmNo - 300 + 80;

                    else
                        switch (alarmNo)
                        {
                            // Numbers not listed in this switch are returned unchanged. For
                            // example, 1 stays 1.
                            case 2:     // GlobalSimulationOnOff
                                alarmNo += 200;
                                break;
                            case 3:     // RfidFailure
                                alarmNo += 200;
                                break;
                            case 4:     // RfidSimulationOnOff
                                alarmNo += 200;
                                break;
                            case 5:     // SimulationRunning
                                alarmNo += 400;
                                break;
                            case 15:    // PortPositioningSimulationOnOff
                                alarmNo += 400;
                                break;
                            case 19:    // RadioCommunication
                                alarmNo += 200;
                                break;
                            case 22:    // RfidPassiveOrActive
                                alarmNo += 200;
                                break;
                            // Examples of the offsets: 100 becomes 0, 101 becomes 201, 102 becomes
                            // 402, and 115 becomes 615.
                            case 100:   // LockCarrierHeightLoaded
                                alarmNo -= 100;
                                break;
                            case 101:   // UnlockCarrierHeightLoaded
                                alarmNo += 100;
                                break;
                            case 102:   // ConnectGroup
                                alarmNo += 300;
                                break;
                            case 103:   // DisconnectGroup
                                alarmNo = -1;
                                break;
                            case 104:   // FetchGroupHook
                                alarmNo += 300;
                                break;
                            case 105:   // DeliverGroupHook
                                alarmNo += 300;
                                break;
                            case 106:   // ConnectAndPrepareRockCrane
                            case 107:   // ConnectAndPrepareTlc
                            case 108:   // DisconnectAndResetRockCrane
                            case 109:   // DisconnectAndResetTlc
                                alarmNo -= 100;
                                break;
                            case 110:   // ReefferFollowers
                                alarmNo += 100;
                                break;
                            case 111:   // ReefferMaster
                                alarmNo -= 100;
                                break;
                            case 112:   // UnreefferFollowers
                                alarmNo += 100;
                                break;
                            case 113:   // UnreefferMaster
                                alarmNo -= 100;
                                break;
                            case 114:   // ConnectReefferMaster
                                alarmNo += 300;
                                break;
                            case 115:   // ConnectJumperMaster
                                alarmNo += 500;
                                break;
                            case 116:   // ReferPmcFollowers
                            case 117:   // DereferPmcFollowers
                            case 118:   // DereferPmcMaster
                                alarmNo += 100;
                                break;
                            case 119:   // ConnectPmcMaster
                                alarmNo += 300;
                                break;
                            case 120:   // RefconfiguratorSystem
                                alarmNo += 100;
                                break;
                            case 121:   // TestIntensify
                            case 122:   // TestCyclonic
                                alarmNo += 300;
                                break;
                            case 123:   // TerminalStatus
                                alarmNo += 100;
                                break;
                            case 124:   // RccScVar
                            case 125:   // RccScGen
                            case 126:   // RccYcCntrl
                            case 127:   // RccCarrierVar
                            case 128:   // RccCarrierGen
                            case 129:   // ProjectSetup
                            case 130:   // SpreaderScan
                            case 131:   // PowerOnOffGen
                            case 132:   // ClearPriorities
                            case 133:   // ClearOwnerDependencies
                            case 134:   // PowerCycle
                            case 135:   // ClearCriticals
                            case 136:   // ClearFrontServers
                            case 137:   // ClearRmmServers
                            case 138:   // ClearAllServers
                                alarmNo -= 100;
                                break;
                            case 139:   // UnlockCarrierHeight
                                alarmNo += 100;
                                break;
                            case 140:   // StopReadEncDone
                            case 141:   // StopReadEnc
                            case 142:   // ReadEncsApproach
                                alarmNo -= 100;
                                break;
                            // Each -1 here marks an old alarm with no counterpart. 404 is the only
                            // case mapped to a fixed number rather than by an offset.
                            case 403:   // SimDataChanged
                                alarmNo = -1;
                                break;
                            case 404:   // RfidFailureIndicator
                                alarmNo = 39;
                                break;
                            case 405:   // RfidLock
                                alarmNo = -1;
                                break;
                            case 406:   // FetchContainerVar
                            case 407:   // AbortContainerFetchVar 
                            case 408:   // DeliverContainerVar
                            case 409:   // DoubleCycleVar
                            case 410:   // AbortContainerDeliverVar
                                // This block maps 406 through 410 to 1 through 5.
                                alarmNo -= 405;
                                break;
                            case 411:   // SpreaderScan
                            case 412:   // TestLifting
                                alarmNo = -1;
                                break;
                            case 413:   // CancelPositioning
                                alarmNo = -1;
                                break;
                            case 414:   // RdcInitializeSimCont
                                alarmNo = -1;
                                break;
                            case 415:   // SuspendCrane
                                alarmNo = -1;
                                break;
                            case 416:   // SetWind
                                alarmNo = -1;
                                break;
                            case 417:   // ApproachPositionBHT - ApproachPositionTLC
                            case 418:
                            case 419:
                            case 420:
                            case 421:
                            case 422:
                            case 423:
                            case 424:
                            case 425:
                                // This block maps 417 through 425 to 14 through 22.
                                alarmNo -= 403;
                                break;
                            case 500:
                            case 501:
                            case 502:
                                alarmNo = -1;
                                break;
                            case 503:   // SpreaderPosition
                            case 504:   // CranePosition
                                // Examples: 503 becomes 204, 504 becomes 205, 505 becomes 215, and
                                // 515 becomes 214.
                                alarmNo = alarmNo - 503 + 204;
                                break;
                            case 505:   // CarrierHeightPosition
                                alarmNo = alarmNo - 505 + 215;
                                break;
                            case 506:   // SpreaderStatusFetch
                            case 507:   // SpreaderStatusDeliver
                            case 508:   // CycleTypeFetch
                            case 509:   // CycleTypeDeliver
                            case 510:   // BlockState
                            case 511:   // BldState
                            case 512:   // BlockHeight
                            case 513:   // FrameIsoContainerOffset
                                alarmNo = -1;
                                break;
                            case 515:   // WindSpeed
                                alarmNo = alarmNo - 515 + 214;
                                break;
                            case 516:   // DoorOpen
                            case 517:   // LifterHeight
                            case 519:   // GantryMode
                            case 520:   // CraneSafe
                            case 522:   // TestLifting
                                alarmNo = -1;
                                break;
                        }

                    break;
            }

            return alarmNo;
        }

        /// <summary>
        /// Reads an alarm definition file into group number, then alarm number, then template.
        /// Returns null with exceptionMsg set on any problem, and never throws. With
        /// readingUsersVersion false (the default file), it also rejects unknown group numbers,
        /// unknown System or ValrerenContainerAlarms numbers and empty alarm texts, and it requires
        /// every group and every listed alarm to be present.
        /// </summary>
        protected static AlarmGroupDictionary<AlarmParamsTemplate> LoadAlarmDefFile(string filePathAndName, bool readingUsersVersion, ref string exceptionMsg, out string fileVersion)
        {
            // "Old" is reported whenever the root element or its Version attribute is missing.
            // That makes LoadAlarmDefinitions reject a shipped file and makes the merge convert
            // user keys.
            fileVersion = "Old";
            if (!File.Exists(filePathAndName))
            {
                // Only a path containing the shipped file name gets this fixed fallback location.
                // The user attributes file has a different name, so it never does.
                if (filePathAndName.Contains("AlarmDefinitions.xml")) filePathAndName = @"c:\AlarmDefinitions.xml";
            }
            System.Diagnostics.Debug.WriteLine("Looking for " + filePathAndName + "...");
            if (!File.Exists(filePathAndName))
            {
                System.Diagnostics.Debug.WriteLine("Could not read  " + filePathAndName + "...");
                // The caller prefixes this text with a file description, and LoadAlarmDefinitions
                // writes it to the message file.
                exceptionMsg = "not found";
                return null;
            }

            // Used only for alarms whose ActionCat attribute is missing or -1.
            AlarmActionCategoryFromR5x valrerenCategoryFinder = new AlarmActionCategoryFromR5x();
            AlarmGroupDictionary<AlarmParamsTemplate> result = new AlarmGroupDictionary<AlarmParamsTemplate>();
            XmlReader xmlReader = null;

            try
            {
                System.Xml.Schema.XmlSchemaSet schemas = new System.Xml.Schema.XmlSchemaSet();
                // The definitions schema path comes from SetFileNames, so that must have run
                // first. The same schema checks both the shipped file and the user file.
                schemas.Add("", m_FileNameAlarmDefinitionsSchema);

                XmlReaderSettings settings = new XmlReaderSettings();
                // Validation errors are raised as XmlSchemaValidationException while reading,
                // which the catch below reports as "not conform".
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;
                settings.Schemas = schemas;
                settings.ValidationType = ValidationType.Schema;
                xmlReader = XmlReader.Create(filePathAndName, settings);

                if (xmlReader.ReadToFollowing(c_AlarmDefinitions))
                {
                    if (xmlReader.MoveToAttribute(c_VersionAttr))
                        fileVersion = xmlReader.ReadContentAsString();
                }

                if (xmlReader.ReadToFollowing(c_AlarmGroup))
                {
                    do
                    {
                        xmlReader.MoveToAttribute(c_GroupNo);
                        // GroupNo is read as an int. A non-numeric value throws and ends in the
                        // catch with a "not valid" message.
                        int groupNo = xmlReader.ReadContentAsInt();

                        // Only the shipped file must use known group numbers. A user file may list
                        // any group, and the merge ignores groups that are not in the defaults.
                        if (!readingUsersVersion && !Enum.IsDefined(typeof(AlarmGroupEnum), groupNo))
                        {
                            xmlReader.Close();
                            exceptionMsg = "not valid: Unexpected alarm group number " + groupNo.ToString();
                            return null;
                        }

                        xmlReader.MoveToAttribute(c_AlarmGroupName);
                        string alarmGroupName = xmlReader.ReadContentAsString();

                        AlarmNumberDictionary<AlarmParamsTemplate> alarmGroup = new AlarmNumberDictionary<AlarmParamsTemplate>();
                        // A repeated group number makes Add throw, so the whole load fails with a
                        // "not valid" message.
                        result.Add(groupNo, alarmGroup);


                        if (xmlReader.ReadToFollowing(c_Alarm))
                        {
                            do
                            {
                                xmlReader.MoveToAttribute(c_AlarmNo);
                                int alarmNo = xmlReader.ReadContentAsInt();

                                // Only the System and ValrerenContainerAlarms groups have their
                                // alarm numbers checked against an enum. Other groups accept any
                                // number.
                                if (!readingUsersVersion)
                                    if ((groupNo == (int)AlarmGroupEnum.System && !Enum.IsDefined(typeof(SystemAlarms), alarmNo)) ||
                                        (groupNo == (int)AlarmGroupEnum.ValrerenContainerAlarms && !Enum.IsDefined(typeof(ValrerenContainerAlarms), alarmNo)))
                                    {
                                        xmlReader.Close();
                                        exceptionMsg = "not valid: Unexpected system or valreren alarm number " + alarmNo.ToString();
                                        return null;
                                    }

                                AlarmPriority defaultPriority = null;

                                // A missing DefPrio attribute or a value of -1 leaves the priority
                                // null. That makes the template dynamic and not editable, because
                                // the constructor below receives defaultPriority != null.
                                if (xmlReader.MoveToAttribute(c_DefaultPriority))
                                {
                                    int defPrio = xmlReader.ReadContentAsInt();
                                    if (defPrio != -1)
                                    {
                                        defaultPriority = new AlarmPriority(defPrio);
                                    }
                                }

                                bool actionCategoryDefined = false;
                                AlarmActionCategory actionCategory = new AlarmActionCategory(AlarmActionCategory.DefaultActionCategory);
                                if (xmlReader.MoveToAttribute(c_ActionCategory))
                                {
                                    int actCat = xmlReader.ReadContentAsInt();
                                    if (actCat != -1)
                                    {
                                        actionCategory = new AlarmActionCategory(actCat);
                                        actionCategoryDefined = true;
                                    }
                                }

                                int galdalorAlarmNo = 0;
                                if (xmlReader.MoveToAttribute(c_GALDALORAlarmNo))
                                {
                                    galdalorAlarmNo = xmlReader.ReadContentAsInt();
                                }

                                string condition = "";
                                if (xmlReader.MoveToAttribute(c_Condition))
                                {
                                    condition = xmlReader.ReadContentAsString();
                                }

                                string makersDisplayNo = "";
                                if (xmlReader.MoveToAttribute(c_MakersDisplayNo))
                                {
                                    makersDisplayNo = xmlReader.ReadContentAsString();
                                }

                                // The element text is the alarm text. In the shipped file, a blank
                                // or whitespace-only text rejects the whole file.
                                String actionText = xmlReader.ReadString();
                                if (!readingUsersVersion && actionText.Trim().Equals(string.Empty))
                                {
                                    xmlReader.Close();
                                    exceptionMsg = "not valid: Empty alarm text in alarm group number " + groupNo.ToString();
                                    return null;
                                }

                                if (!actionCategoryDefined)
                                    actionCategory = new AlarmActionCategory(valrerenCategoryFinder.GetValreren5xCategory(alarmGroupName, actionText));

                                AlarmGroup thisAlarmGroup = new AlarmGroup(groupNo);
                                // Group names from the shipped file are registered so that
                                // SaveAlarmAttributes can write them back.
                                if (!readingUsersVersion)
                                    EnumWrapper<AlarmGroupEnum>.SetName(groupNo, alarmGroupName);
                                AlarmKey key = new AlarmKey(thisAlarmGroup, alarmNo);
                                AlarmParamsTemplate defaultParams;

                                // A blank or missing Condition is stored as "Unconditional", so
                                // templates from this loader never carry an empty condition.
                                if (String.IsNullOrWhiteSpace(condition))
                                    defaultParams = new AlarmParamsTemplate(key, defaultPriority, actionText, (defaultPriority != null), actionCategory, galdalorAlarmNo, makersDisplayNo, "Unconditional");
                                else
                                    defaultParams = new AlarmParamsTemplate(key, defaultPriority, actionText, (defaultPriority != null), actionCategory, galdalorAlarmNo, makersDisplayNo, condition);
                                // A repeated alarm number within one group makes Add throw, and
                                // the load fails with a "not valid" message.
                                alarmGroup.Add(alarmNo, defaultParams);
                            }
                            while (xmlReader.ReadToNextSibling(c_Alarm));
                        }
                    }
                    while (xmlReader.ReadToNextSibling(c_AlarmGroup));
                }

                // The reader is closed before the completeness checks, so their early returns need
                // no cleanup.
                xmlReader.Close();

                // Completeness check for the default file: every AlarmGroupEnum value except
                // ValrerenHwAlarmStart must appear as a group, and every SystemAlarms and
                // ValrerenContainerAlarms value must appear in its group.
                if (!readingUsersVersion)
                {
                    foreach (object alarmGroupO in Enum.GetValues(typeof(AlarmGroupEnum)))
                    {
                        int alarmGroup = (int)alarmGroupO;
                        // This group value is the only one exempt from having to appear in the
                        // file.
                        if (alarmGroup == (int)AlarmGroupEnum.ValrerenHwAlarmStart) continue;

                        bool defined = false;

                        foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> group in result)
                        {
                            if (alarmGroup == group.Key)
                            {
                                defined = true;
                                break;
                            }
                        }

                        if (!defined)
                        {
                            exceptionMsg = "not valid: Alarm group number " + alarmGroup.ToString() + " not in file";
                            return null;
                        }
                    }


                    // Each SystemAlarms value must be a key in the System group. If the System
                    // group itself is missing, alarmFound stays false and the first value fails.
                    foreach (object alarmNoEo in Enum.GetValues(typeof(SystemAlarms)))
                    {
                        int alarmNo = (int)alarmNoEo;

                        bool groupFound = false;
                        bool alarmFound = false;

                        foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> group in result)
                        {
                            if (group.Key == (int)AlarmGroupEnum.System)
                            {
                                groupFound = true;

                                foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in group.Value)
                                {
                                    if (alarmNo == alarm.Key) { alarmFound = true; break; }
                                }
                            }

                            // Only one System group can exist because Add rejects duplicates, so
                            // the search stops once it is found.
                            if (groupFound) break;
                        }

                        if (!alarmFound)
                        {
                            exceptionMsg = "not valid: System alarm number " + alarmNo.ToString() + " not in file";
                            return null;
                        }
                    }


                    foreach (object alarmNoEo in Enum.GetValues(typeof(ValrerenContainerAlarms)))
                    {
                        int alarmNo = (int)alarmNoEo;

                        bool groupFound = false;
                        bool alarmFound = false;

                        foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> group in result)
                        {
                            if (group.Key == (int)AlarmGroupEnum.ValrerenContainerAlarms)
                            {
                                groupFound = true;

                                foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in group.Value)
                                {
                                    if (alarmNo == alarm.Key) { alarmFound = true; break; }
                                }
                            }

                            if (groupFound) break;
                        }

                        if (!alarmFound)
                        {
                            exceptionMsg = "not valid: Valreren container alarm number " + alarmNo.ToString() + " not in file";
                            return null;
                        }
                    }
                }

                return result;
            }

            catch (Exception ex)
            {
                // Schema failures get a fixed message. Any other exception, such as a parse error
                // or a duplicate key, appends its own message after "not valid".
                if (ex is System.Xml.Schema.XmlSchemaValidationException)
                    exceptionMsg = "not conform (schema check failed)";
                else exceptionMsg = "not valid\n" + ex.Message;

                if (xmlReader != null)
                    xmlReader.Close();

                return null;
            }
        }

        /// <summary>
        /// Loads the per-owner overrides. The result is installed only after the whole file has
        /// been read. Returns false and empties the store on a parse error, and it rethrows schema
        /// validation errors.
        /// </summary>
        private static bool LoadTemporaryAlarmDefinitions()
        {

            AlarmOwnerDictionary result = new AlarmOwnerDictionary();
            bool success = true;

            // With no file, the store is emptied and the method still returns true.
            if (File.Exists(m_FileNameTemporary))
            {
                try
                {
                    System.Xml.Schema.XmlSchemaSet schemas = new System.Xml.Schema.XmlSchemaSet();
                    schemas.Add("", m_FileNameTemporarySchema);

                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                    settings.IgnoreWhitespace = true;
                    settings.IgnoreComments = true;
                    settings.Schemas = schemas;
                    settings.ValidationType = ValidationType.Schema;

                    XmlReader xmlReader = XmlReader.Create(m_FileNameTemporary, settings);
                    if (xmlReader.ReadToFollowing(c_Owner))
                    {
                        do
                        {
                            xmlReader.MoveToAttribute(c_OwnerGuid);
                            string owner = xmlReader.ReadContentAsString();
                            // A malformed guid throws FormatException, which is caught below and
                            // yields an empty store and false.
                            Guid ownerGuid = new Guid(owner);

                            AlarmGroupDictionary<AlarmPriorityTemp> alarmGroup = new AlarmGroupDictionary<AlarmPriorityTemp>();
                            result.Add(ownerGuid, alarmGroup);


                            if (xmlReader.ReadToFollowing(c_AlarmGroup))
                            {
                                do
                                {
                                    xmlReader.MoveToAttribute(c_GroupNo);
                                    int groupNo = xmlReader.ReadContentAsInt();


                                    AlarmNumberDictionary<AlarmPriorityTemp> alarmTemp = new AlarmNumberDictionary<AlarmPriorityTemp>();
                                    alarmGroup.Add(groupNo, alarmTemp);


                                    if (xmlReader.ReadToFollowing(c_Alarm))
                                    {
                                        do
                                        {
                                            xmlReader.MoveToAttribute(c_AlarmNo);
                                            int alarmNo = xmlReader.ReadContentAsInt();

                                            xmlReader.MoveToAttribute(c_TempPrio);
                                            int tempPrio = xmlReader.ReadContentAsInt();

                                            AlarmKey key = new AlarmKey(groupNo, alarmNo);
                                            // GetTemplate creates a placeholder for keys missing
                                            // from the definitions. That is why LoadFromDisk loads
                                            // the definitions first.
                                            AlarmParamsTemplate defaultAlarm = GetTemplate(key);

                                            // The owner name is left empty and the owner object
                                            // unset until ResolveOwners matches the guid.
                                            AlarmPriorityTemp alarmPrio = new AlarmPriorityTemp(ownerGuid, "",
                                                tempPrio, groupNo, alarmNo, defaultAlarm.AlarmText);
                                            alarmTemp.Add(alarmNo, alarmPrio);
                                        }
                                        while (xmlReader.ReadToNextSibling(c_Alarm));
                                    }
                                }
                                while (xmlReader.ReadToNextSibling(c_AlarmGroup));
                            }
                        }
                        while (xmlReader.ReadToNextSibling(c_Owner));
                    }

                    xmlReader.Close();
                    m_TemporaryPriorities = result;

                }
                catch (Exception ex)
                {
                    // Schema errors propagate to the caller of LoadFromDisk. Every other error is
                    // swallowed and reported through the false result.
                    if (ex is System.Xml.Schema.XmlSchemaValidationException) throw;
                    success = false;
                    m_TemporaryPriorities = new AlarmOwnerDictionary();
                }
            }
            else
                m_TemporaryPriorities = new AlarmOwnerDictionary();

            return success;
        }

        /// <summary>
        /// Resets to factory state. It deletes the user attributes file and the overrides file,
        /// then reloads. The reload rewrites the attributes file from the shipped defaults and
        /// leaves the overrides empty without raising TemporaryPriorityCleared.
        /// </summary>
        public static void LoadDefaultsFromDisk()
        {
            SetFileNames("");

            if (File.Exists(m_FileNameAlarmAttributes))
                File.Delete(m_FileNameAlarmAttributes);

            if (File.Exists(m_FileNameTemporary))
                File.Delete(m_FileNameTemporary);

            LoadFromDisk();
        }

        /// <summary>
        /// Order matters. Paths first, then definitions, then overrides, whose loading looks up
        /// templates.
        /// </summary>
        public static bool LoadFromDisk()
        {
            SetFileNames("");

            // A definitions failure throws rather than returning false.
            bool getDefaultsSuccessful = LoadAlarmDefinitions();
            bool getTemporarySuccess = LoadTemporaryAlarmDefinitions();
            // Both loads have already run, so this is simply true only when both succeeded.
            return (getDefaultsSuccessful) ? (getTemporarySuccess) : (false);
        }

        /// <summary>
        /// Persists both user files. An empty override store deletes its file rather than writing
        /// one.
        /// </summary>
        public static void StoreOnDisk()
        {
            SetFileNames("");

            SaveAlarmAttributes();
            SaveTemporaryAlarmDefinitions();
        }

        /// <summary>
        /// Resolves the owner guid to a IAlarmable object. 
        /// Typically called on startup. The valid object to use as owner is typical readily
        /// available from e.g BayManager, but during testing this could be either a BayManager's
        /// default bay or a temporary object created just to hold the AlarmableCollection
        /// </summary>
        /// <param name="resolver"></param>
        /// <remarks>As this class must not relay on Valreren.business references IOwnerResolver was introduced
        /// as a way to seperate dependencies, but still let you update the AlarmPriorityTemp objects with alarm owner</remarks>
        public static void ResolveOwners(IOwnerResolver resolver)
        {
            //Resolve owner class
            IAlarmable resolvedOwner;
            // Owners the resolver returns null for are left with no owner object and an empty
            // name.
            foreach (KeyValuePair<Guid, AlarmGroupDictionary<AlarmPriorityTemp>> owner in m_TemporaryPriorities)
            {
                resolvedOwner = resolver.ResolveOwner(owner.Key);
                if (resolvedOwner != null)
                {
                    foreach (AlarmNumberDictionary<AlarmPriorityTemp> AlarmGroup in owner.Value.Values)
                    {
                        foreach (AlarmPriorityTemp alarm in AlarmGroup.Values)
                        {
                            alarm.Owner = resolvedOwner;
                            alarm.OwnerName = resolvedOwner.Name;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// All three events are raised synchronously with a null sender, because the factory has no
        /// instance.
        /// </summary>
        public static event EventHandler<DefaultPriorityChangedEventArgs> DefaultPriorityChanged;
        public static event EventHandler<TemporaryPriorityChangedEventArgs> TemporaryPriorityChanged;
        public static event EventHandler<TemporaryPriorityCanceledEventArgs> TemporaryPriorityCleared;

        private static void OnDefaultPriorityChanged(AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
        {
            if (DefaultPriorityChanged != null)
                DefaultPriorityChanged(null, new DefaultPriorityChangedEventArgs(whichAlarm, newPriority));
        }

        private static void OnTemporaryPriorityChanged(IAlarmable owner, AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
        {
            if (TemporaryPriorityChanged != null)
                TemporaryPriorityChanged(null, new TemporaryPriorityChangedEventArgs(owner, whichAlarm, newPriority));
        }

        private static void OnTemporaryPriorityCleared(Guid owner, AlarmKey whichAlarm)
        {
            if (TemporaryPriorityCleared != null)
                TemporaryPriorityCleared(null, new TemporaryPriorityCanceledEventArgs(owner, whichAlarm));
        }

        /// <summary>
        /// Builds runtime parameters for one alarm of one owner from the template's fixed default
        /// priority and the owner's override, if any. An unknown key gets a placeholder template
        /// with top priority, so only dynamic-priority templates throw here.
        /// </summary>
        public static AlarmParams CreateAlarmParams(IAlarmable owner, AlarmKey whichAlarm)
        {
            AlarmParamsTemplate template = GetTemplate(whichAlarm);

            if (template.Priority == null)
            {
                throw new AlarmParamsException("No default priority exists for this alarm", whichAlarm,
                    template.AlarmText);
            }

            // The temporary priority is null when the owner has no override for this alarm.
            AlarmPriority tempPriority = GetTemporaryPriority(owner.Id, whichAlarm);
            AlarmPriority defaultPriority = template.Priority;

            return new AlarmParams(whichAlarm, defaultPriority, tempPriority, template.AlarmText, template.ActionCategory, template.GALDALORAlarmNo, template.MakersDisplayNo);
        }

        public static AlarmParams CreateAlarmParams(IAlarmable owner, AlarmGroupEnum group, int alarmNo)
        {
            AlarmKey key = new AlarmKey(group, alarmNo);
            return CreateAlarmParams(owner, key);
        }



        /// <summary>
        /// Counterpart of CreateAlarmParams for templates without a fixed priority. The caller
        /// supplies the priority on each call. An unknown key gets a placeholder with top priority
        /// and therefore throws.
        /// </summary>
        public static AlarmParams CreateAlarmParamsDynamic(IAlarmable Owner, AlarmKey whichAlarm, AlarmPriorityEnum desiredPriority)
        {
            AlarmParamsTemplate template = GetTemplate(whichAlarm);

            if (template.Priority != null)
            {
                throw new AlarmParamsException("The alarm template for this alarm does not support dynamic priorities",
                    whichAlarm, template.AlarmText);
            }

            AlarmPriority tempPriority = GetTemporaryPriority(Owner.Id, whichAlarm);
            AlarmPriority defaultPriority = new AlarmPriority(desiredPriority);

            return new AlarmParams(whichAlarm, defaultPriority, tempPriority, template.AlarmText, template.ActionCategory, template.GALDALORAlarmNo, template.MakersDisplayNo);
        }

        /// <summary>
        /// Maps each Condition of the given GALDALOR number in the group to its alarm number. Two alarms
        /// with the same GALDALOR number and Condition, or an unknown group, end in an ArgumentException
        /// naming the conditions collected so far.
        /// </summary>
        public static Dictionary<string, int> GetConditionVariants(int GMSalmNo, int group)
        {
            // Example: if alarms 30 and 31 in the group share GALDALOR number 12 with conditions
            // "A" and "B", then GetConditionVariants(12, group) returns {"A": 30, "B": 31}. An
            // unused number gives an empty dictionary.
            Dictionary<string, int> result = new Dictionary<string, int>();

            try
            {
                // An unknown group number throws KeyNotFoundException from the indexer, and a
                // repeated condition throws from Add. Both are caught below.
                foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in m_DefaultAlarmParams[(int)group])
                    if (alarm.Value.GALDALORAlarmNo == GMSalmNo)
                        result.Add(alarm.Value.Condition, alarm.Key);
            }
            catch (Exception ex)
            {
                string conds = " ";
                foreach (KeyValuePair<string, int> k in result)
                {
                    conds += k.Key;
                }

                // The collected conditions are appended with no separator between them, for
                // example " AB".
                throw new ArgumentException(ex.Message + " " + GMSalmNo.ToString() + " " + group.ToString() + conds);
            }

            return result;
        }

        /// <summary>
        /// Returns the templates regrouped into the serializable AlarmTemplateDictionary shape,
        /// built from a clone of the group dictionary, for an editor to change and hand to
        /// UpdateAllAlarmTemplates.
        /// </summary>
        public static AlarmTemplateDictionary GetCopyOfAllAlarmTemplates()
        {
            AlarmGroupDictionary<AlarmParamsTemplate> copiedAlarms = (AlarmGroupDictionary<AlarmParamsTemplate>)m_DefaultAlarmParams.Clone();
            AlarmTemplateDictionary sortedcollection = new AlarmTemplateDictionary();

            DictionarySerializable<int, IAlarmParamsTemplate> sortedLogs;
            foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmParamsTemplate>> group in copiedAlarms)
            {
                sortedLogs = new DictionarySerializable<int, IAlarmParamsTemplate>();
                sortedcollection.Add(group.Key,sortedLogs);

                foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in group.Value)
                {
                    sortedLogs.Add(alarm.Key, alarm.Value);
                }
            }

            return sortedcollection;
        }

        /// <summary>
        /// Applies edited default priorities. Entries whose template is not priority-editable are
        /// skipped rather than raising the exception ChangeDefaultPriority would throw. Both files
        /// are written once at the end.
        /// </summary>
        public static void UpdateAllAlarmTemplates(AlarmTemplateDictionary editedTemplates)
        {
            AlarmKey alarmKey;
            foreach (KeyValuePair<int, DictionarySerializable<int, IAlarmParamsTemplate>> group in editedTemplates)
            {
                foreach (KeyValuePair<int, IAlarmParamsTemplate> alarm in group.Value)
                    if (alarm.Value.PriorityEditable)
                    {
                        // The key is rebuilt from the template's own group and number rather than
                        // from the dictionary keys.
                        alarmKey = new AlarmKey(alarm.Value.Group, alarm.Value.AlarmNo);
                        ChangeDefaultPriority(alarmKey, (AlarmPriorityEnum)alarm.Value.DefaultPriority, false);
                    }
            }
            StoreOnDisk();
        }

        /// <summary>
        /// Changes a fixed default priority. It does nothing when the value is unchanged and throws
        /// for dynamic-priority templates. An unknown key first gets an editable placeholder, so
        /// that case succeeds.
        /// </summary>
        public static void ChangeDefaultPriority(AlarmKey whichAlarm, AlarmPriorityEnum newPriority, bool doPersist)
        {
            AlarmParamsTemplate paramsTemplate = GetTemplate(whichAlarm);

            if (paramsTemplate.PriorityEditable)
            {
                if (paramsTemplate.PriorityEnum != newPriority)
                {
                    paramsTemplate.PriorityEnum = newPriority;

                    // Overrides equal to the new default are removed first, each raising
                    // TemporaryPriorityCleared, and the default-changed event follows.
                    ClearAllTemporaryIfSamePriority(whichAlarm, newPriority);
                    OnDefaultPriorityChanged(whichAlarm, newPriority);

                    if (doPersist)
                        StoreOnDisk();
                }
            }
            else
            {
                throw new AlarmParamsException("Cannot change default priority on a dynamic priority alarm", whichAlarm,
                    paramsTemplate.AlarmText);
            }
        }


        /// <summary>
        /// Removes every owner's override for this alarm that matches newPriority, because an
        /// override equal to the default has no effect.
        /// </summary>
        private static void ClearAllTemporaryIfSamePriority(AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
        {
            AlarmPriority tempPrio;

            // Iterating over a copied key list keeps the loop valid even if the clean-up inside
            // ClearTemporaryPriority changes the owner dictionary.
            foreach (Guid owner in new List<Guid>(m_TemporaryPriorities.Keys))
            {
                tempPrio = GetTemporaryPriority(owner, whichAlarm);
                if (tempPrio != null)
                    if (tempPrio.EnumValue == newPriority)
                        ClearTemporaryPriority(owner, whichAlarm);
            }
        }

        /// <summary>
        /// Sets one owner's override. Example: with a default of 3, setting 3 removes any existing
        /// override and raises only the cleared event. Setting 2 where none exists adds it and
        /// raises the changed event. Setting 2 again raises nothing.
        /// </summary>
        public static void SetTemporaryPriority(IAlarmable Owner, AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
        {
            bool changed = false;

            // For a dynamic template the default is null, so the branch below always stores an
            // override.
            AlarmPriority defaultPriority = GetDefaultPriority(whichAlarm);
            AlarmPriority tempPriority = GetTemporaryPriority(Owner.Id, whichAlarm);

            // temporary priority is equal to default one
            if (defaultPriority != null && defaultPriority.Value == (int)newPriority)
                ClearTemporaryPriority(Owner.Id, whichAlarm);
            else
            {
                // An existing override is changed in place, so holders of the same AlarmPriority
                // object see the new value.
                if (tempPriority != null)
                {
                    if (tempPriority.EnumValue != newPriority)
                    {
                        changed = true;
                        tempPriority.ChangePriority(newPriority);
                    }
                }
                else
                {
                    changed = true;

                    tempPriority = new AlarmPriority(newPriority);
                    PutTemporaryPriority(Owner, whichAlarm, tempPriority);
                }
            }

            if (changed)
            {
                OnTemporaryPriorityChanged(Owner, whichAlarm, newPriority);
            }
        }

        /// <summary>
        /// Does nothing, and raises no event, when the owner, group or alarm has no override.
        /// </summary>
        public static void ClearTemporaryPriority(Guid ownerGuid, AlarmKey whichAlarm)
        {
            AlarmNumberDictionary<AlarmPriorityTemp> alarmsInGroup = GetAllTemporaryPrioritiesForOwnerAndGroup(ownerGuid, whichAlarm.Group);
            if (alarmsInGroup != null)
            {
                if (alarmsInGroup.ContainsKey(whichAlarm.AlarmNo))
                {
                    alarmsInGroup.Remove(whichAlarm.AlarmNo);
                    CleanUpEmptyDictionaries();
                    OnTemporaryPriorityCleared(ownerGuid, whichAlarm);
                }
            }
        }

        /// <summary>
        /// Removes the owner's whole branch first and then raises one cleared event per former
        /// entry, so handlers already see the owner without overrides.
        /// </summary>
        public static void ClearAllTemporaryPrioritiesForOwner(IAlarmable owner)
        {
            AlarmGroupDictionary<AlarmPriorityTemp> allPriosForOwner = null;
            if (m_TemporaryPriorities.ContainsKey(owner.Id))
            {
                allPriosForOwner = m_TemporaryPriorities[owner.Id];
                m_TemporaryPriorities.Remove(owner.Id);
                CleanUpEmptyDictionaries();
            }

            if (allPriosForOwner == null) return;

            foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmPriorityTemp>> alarmsInGroup in allPriosForOwner)
                foreach (int alarmNo in alarmsInGroup.Value.Keys)
                {
                    AlarmKey key = new AlarmKey(alarmsInGroup.Key, alarmNo);
                    OnTemporaryPriorityCleared(owner.Id, key);
                }
        }

        /// <summary>
        /// The store is swapped for an empty one before any event is raised, so handlers see no
        /// overrides. One cleared event is raised per removed entry.
        /// </summary>
        public static void ClearAllTemporaryPriorities()
        {
            AlarmOwnerDictionary oldPriorities = m_TemporaryPriorities;
            m_TemporaryPriorities = new AlarmOwnerDictionary();

            foreach (KeyValuePair<Guid, AlarmGroupDictionary<AlarmPriorityTemp>> ownerRec in oldPriorities)
                foreach (KeyValuePair<int, AlarmNumberDictionary<AlarmPriorityTemp>> groupRec in ownerRec.Value)
                    foreach (KeyValuePair<int, AlarmPriorityTemp> alarmRec in groupRec.Value)
                    {
                        AlarmGroup group = new AlarmGroup(groupRec.Key);
                        AlarmKey key = new AlarmKey(group, alarmRec.Key);
                        OnTemporaryPriorityCleared(ownerRec.Key, key);
                    }
        }

        public static AlarmGroupDictionary<AlarmPriorityTemp> GetAllTemporaryPrioritiesForOwner(IAlarmable owner)
        {
            return GetAllTemporaryPrioritiesForOwner(owner.Id);
        }

        /// <summary>
        /// Returns null when either the owner or the group has no overrides.
        /// </summary>
        public static AlarmNumberDictionary<AlarmPriorityTemp> GetAllTemporaryPrioritiesForOwnerAndGroup(Guid ownerGuid, AlarmGroup group)
        {
            AlarmGroupDictionary<AlarmPriorityTemp> result = GetAllTemporaryPrioritiesForOwner(ownerGuid);
            if (result == null) return null;

            if (result.ContainsKey(group.Value)) return result[group.Value];

            return null;
        }

        /// <summary>
        /// Returns the stored dictionary rather than a copy, or null when the owner has none.
        /// </summary>
        public static AlarmGroupDictionary<AlarmPriorityTemp> GetAllTemporaryPrioritiesForOwner(Guid ownerGuid)
        {
            if (m_TemporaryPriorities.ContainsKey(ownerGuid))
                return m_TemporaryPriorities[ownerGuid];

            return null;
        }

        /// <summary>
        /// Returns the result of Clone, which is what editors get instead of the live store.
        /// </summary>
        public static AlarmOwnerDictionary GetCopyOfAllTemporaryPriorities()
        {
            return (AlarmOwnerDictionary)m_TemporaryPriorities.Clone();
        }

        /// <summary>
        /// Counts individual overrides across all owners and groups. Example: two owners with one
        /// and three overrides give 4.
        /// </summary>
        public static int TemporaryCount
        {
            get
            {
                int count = 0;
                foreach (AlarmGroupDictionary<AlarmPriorityTemp> ownerLog in m_TemporaryPriorities.Values)
                {
                    foreach (AlarmNumberDictionary<AlarmPriorityTemp> alarmLog in ownerLog.Values)
                    {
                        foreach (AlarmPriorityTemp alarm in alarmLog.Values)
                            count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Counts templates across all groups, including placeholders created by GetTemplate.
        /// </summary>
        public static int TemplateCount
        {
            get
            {
                int count = 0;

                foreach (AlarmNumberDictionary<AlarmParamsTemplate> log in m_DefaultAlarmParams.Values)
                {
                    foreach (AlarmParamsTemplate alarm in log.Values)
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// A pure lookup that creates nothing. It returns null if the owner, group or alarm is
        /// missing.
        /// </summary>
        public static AlarmPriority GetTemporaryPriority(Guid ownerGuid, AlarmKey alarmID)
        {
            AlarmGroupDictionary<AlarmPriorityTemp> AlarmsForOwner = null;
            AlarmNumberDictionary<AlarmPriorityTemp> AlarmsInGroup = null;
            AlarmPriorityTemp alarm = null;

            if (m_TemporaryPriorities.ContainsKey(ownerGuid))
            {
                AlarmsForOwner = m_TemporaryPriorities[ownerGuid];
                if (AlarmsForOwner.ContainsKey(alarmID.Group.Value))
                {
                    AlarmsInGroup = AlarmsForOwner[alarmID.Group.Value];
                    if (AlarmsInGroup.ContainsKey(alarmID.AlarmNo))
                        alarm = AlarmsInGroup[alarmID.AlarmNo];
                }
            }

            if (alarm != null) return alarm.Priority;
            else return null;
        }

        /// <summary>
        /// Creates the owner and group levels on demand and then adds the override. The alarm text
        /// comes from the template, which may be created as a placeholder.
        /// </summary>
        private static void PutTemporaryPriority(IAlarmable owner, AlarmKey whichAlarm, AlarmPriority newTempPriority)
        {
            AlarmGroupDictionary<AlarmPriorityTemp> AlarmsForOwner = null;
            AlarmNumberDictionary<AlarmPriorityTemp> AlarmsInGroup = null;

            if (!m_TemporaryPriorities.ContainsKey(owner.Id))
            {
                AlarmsForOwner = new AlarmGroupDictionary<AlarmPriorityTemp>();
                m_TemporaryPriorities[owner.Id] = AlarmsForOwner;
            }
            else
                AlarmsForOwner = m_TemporaryPriorities[owner.Id];

            if (!AlarmsForOwner.ContainsKey(whichAlarm.Group.Value))
            {
                AlarmsInGroup = new AlarmNumberDictionary<AlarmPriorityTemp>();
                AlarmsForOwner[whichAlarm.Group.Value] = AlarmsInGroup;
            }
            else
                AlarmsInGroup = AlarmsForOwner[whichAlarm.Group.Value];

            // If an entry already exists, only its priority value changes. SetTemporaryPriority
            // calls this only when no override exists.
            if (!AlarmsInGroup.ContainsKey(whichAlarm.AlarmNo))
                AlarmsInGroup[whichAlarm.AlarmNo] = new AlarmPriorityTemp(owner, newTempPriority, whichAlarm, GetAlarmText(whichAlarm));
            else
                AlarmsInGroup[whichAlarm.AlarmNo].Priority.ChangePriority(newTempPriority.Value);
        }

        /// <summary>
        /// Goes through GetTemplate with creation enabled, so it never returns null for an unknown
        /// key.
        /// </summary>
        private static string GetAlarmText(AlarmKey whichAlarm)
        {
            AlarmParamsTemplate template = GetTemplate(whichAlarm);
            return template.AlarmText;
        }

        /// <summary>
        /// Creates and stores a placeholder when the key is unknown.
        /// </summary>
        public static AlarmParamsTemplate GetTemplate(AlarmKey whichAlarm)
        {
            return GetTemplate(whichAlarm, true);
        }

        /// <summary>
        /// With createIfNotExist false, an unknown key returns null. With true, a placeholder is
        /// built and stored, so later lookups return the same object.
        /// </summary>
        public static AlarmParamsTemplate GetTemplate(AlarmKey whichAlarm, bool createIfNotExist)
        {
            AlarmNumberDictionary<AlarmParamsTemplate> alarmsForGroup = null;
            AlarmParamsTemplate alarmTemplate = null;

            if (m_DefaultAlarmParams.ContainsKey(whichAlarm.Group.Value))
            {
                alarmsForGroup = m_DefaultAlarmParams[whichAlarm.Group.Value];
                if (alarmsForGroup.ContainsKey(whichAlarm.AlarmNo))
                    alarmTemplate = alarmsForGroup[whichAlarm.AlarmNo];
            }

            if (alarmTemplate == null && createIfNotExist)
            {
                // Example: group string "X" and alarm 7 give the placeholder text "X Alarm_7".
                string AlarmText = whichAlarm.Group.StringValue + " Alarm_" + whichAlarm.AlarmNo.ToString();
                AlarmPriority defaultPriority = AlarmPriority.TopPriority;
                AlarmActionCategory actionCategory = new AlarmActionCategory(AlarmActionCategory.DefaultActionCategory);
                int galdalorAlarmNo = 999;
                // Picks the highest GALDALOR number from 999 downward that is not used in the group.
                // Example: if 999 and 998 are taken, 997 is used. A new group starts at 999.
                if (alarmsForGroup != null)
                {
                    bool found = true;
                    do
                    {
                        found = true;
                        foreach (KeyValuePair<int, AlarmParamsTemplate> alarm in alarmsForGroup)
                            if (galdalorAlarmNo == alarm.Value.GALDALORAlarmNo) { found = false; --galdalorAlarmNo; break; }
                    }
                    while (!found);
                }

                // The placeholder has top priority and is editable, with the default category, no
                // display number and the "Unconditional" condition.
                alarmTemplate = new AlarmParamsTemplate(whichAlarm, defaultPriority, AlarmText, true, actionCategory, galdalorAlarmNo, "", "Unconditional");

                // An unknown group is added too, so a placeholder can start a new group.
                if (alarmsForGroup == null)
                {
                    alarmsForGroup = new AlarmNumberDictionary<AlarmParamsTemplate>();
                    m_DefaultAlarmParams[whichAlarm.Group.Value] = alarmsForGroup;
                }

                alarmsForGroup[whichAlarm.AlarmNo] = alarmTemplate;
            }

            return alarmTemplate;
        }

        /// <summary>
        /// Returns null for dynamic-priority templates. Unknown keys get a placeholder through
        /// GetTemplate.
        /// </summary>
        private static AlarmPriority GetDefaultPriority(AlarmKey whichAlarm)
        {
            AlarmParamsTemplate alarmTemplate = GetTemplate(whichAlarm);
            return alarmTemplate.Priority;
        }


        /// <summary>
        /// Called by ClearTemporaryPriority and ClearAllTemporaryPrioritiesForOwner after they
        /// remove entries.
        /// </summary>
        private static void CleanUpEmptyDictionaries()
        {
            m_TemporaryPriorities.CleanUp();
        }
    }
}
