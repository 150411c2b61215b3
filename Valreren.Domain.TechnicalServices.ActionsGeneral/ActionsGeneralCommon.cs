/*
 * Holds five typed DataSets that configure alarm-driven actions (conditions, action types and
 * specs, email notification settings, email templates and digital output parameters), fills them
 * with seed rows, and loads and saves them as one XML file per dataset. The folder constructor
 * reads the files only when all five exist, then always runs CreateDefaultData and finally
 * overwrites the files through SaveActionsGeneral. CreateDefaultData adds a full seed set for
 * fresh data, or only tops up a few short tables when data was read. File names come from
 * BuildXMLfileName, so a read and a later save find the same files only while both get the same
 * folder and suffix.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// The attribute allows runtime serialization of an instance together with its five DataSet
    /// fields.
    /// </summary>
    [Serializable()]
    public class ActionsGeneralCommon
    {
        /// <summary>
        /// Each of these five datasets is stored in its own XML file, named by BuildXMLfileName
        /// from the dataset's type and the caller's suffix.
        /// </summary>
        private ActionsDataSet _actions;
        private ConditionsDataSet _conditions;
        private EmailNotificationDataSet _EmailNotificationParms;
        private EmailTemplateDataSet _EmailTemplates;
        private IOparametersDataSet _VariousParameters;

        public ActionsDataSet Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        public ConditionsDataSet Conditions
        {
            get { return _conditions; }
            set { _conditions = value; }
        }

        public EmailNotificationDataSet EmailNotificationParms
        {
            get { return _EmailNotificationParms; }
            set { _EmailNotificationParms = value; }
        }

        public EmailTemplateDataSet EmailTemplates
        {
            get { return _EmailTemplates; }
            set { _EmailTemplates = value; }
        }

        /// <summary>
        /// Holds the IOparameters table. SaveActionsGeneral refuses to write this dataset while
        /// that table has no rows.
        /// </summary>
        public IOparametersDataSet VariousParameters
        {
            get { return _VariousParameters; }
            set { _VariousParameters = value; }
        }

        /// <summary>
        /// Gives every instance five empty datasets before any row is added or read, so the public
        /// constructors and CreateDefaultData can dereference them without null checks. Both public
        /// constructors chain to this one.
        /// </summary>
        private ActionsGeneralCommon()
        {
            Actions = new ActionsDataSet();
            Conditions = new ConditionsDataSet();
            EmailNotificationParms = new EmailNotificationDataSet();
            EmailTemplates = new EmailTemplateDataSet();
            VariousParameters = new IOparametersDataSet();
        }

        /// <summary>
        /// Initializes a new instance of the ActionsGeneralCommon class.
        /// Default data is created if 'createDefaultData' or 'createDemoTestData' is true.
        /// </summary>
        /// <param name="createDefaultData">specifies whether default data should be created</param>
        /// <param name="createDemoTestData">specifies whether demo/test default data should be created</param>
        public ActionsGeneralCommon(bool createDefaultData, bool createDemoTestData)
            : this()
        {
            // Either flag alone is enough to seed. For example, (false, true) produces the demo
            // variant, because only createDemoTestData is passed on. With (false, false) the
            // datasets stay empty and no file is touched.
            if (createDefaultData || createDemoTestData)
                CreateDefaultData(createDemoTestData, false);
        }

        /// <summary>
        /// Initializes a new instance of the ActionsGeneralCommon class.
        /// Reads xml-files from specified folder with specified xml-filenames.
        /// If specified folder does not exist or one or more xml-files does not exist in specified folder, new default
        /// data will be created dependent on 'createTestData'.
        /// </summary>
        /// <param name="XMLfilesFolder">Folder where xml-files are placed</param>
        /// <param name="fileNameSuffix">File name suffix to xml-file name</param>
        /// <param name="createTestData">specifies whether test data should be created</param>
        public ActionsGeneralCommon(string XMLfilesFolder, string fileNameSuffix, bool createTestData)
            : this()
        {
            // Tells CreateDefaultData whether rows came from files. When true, it skips the full
            // seeding and only tops up tables whose row counts match the checks at its end.
            bool oldDataRead = false;

            // With createTestData set, nothing is read. Fresh test data is seeded and then written
            // over any existing files by the save at the end.
            if (!createTestData)
            {
                if (Directory.Exists(XMLfilesFolder))
                {
                    // These are full paths such as folder plus "<full type name><suffix>.xml".
                    // They must be built exactly as SaveActionsGeneral builds them, or a saved set
                    // would never be found again.
                    string actionsFilenameX = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(ActionsDataSet), fileNameSuffix));
                    string conditionsFilenameX = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(ConditionsDataSet), fileNameSuffix));
                    string EmailNotificationParmsFilenameX = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(EmailNotificationDataSet), fileNameSuffix));
                    string EmailTemplatesFilenameX = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(EmailTemplateDataSet), fileNameSuffix));
                    string VariousParametersFilenameX = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(IOparametersDataSet), fileNameSuffix));

                    // This fixed-name file differs from the name BuildXMLfileName gives the
                    // IOparameters dataset, so it is checked for separately.
                    string oldConfigFilename = Path.Combine(XMLfilesFolder, "Valreren.Domain.TechnicalServices.ActionsGeneral.VariousParametersDataSetConfig.xml");

                    // When that file is present, it is deleted and replaced by a fresh
                    // IOparameters file under the current name. The replacement holds the same
                    // three digital output rows that CreateDefaultData seeds.
                    if (File.Exists(oldConfigFilename))
                    {
                        //Old VariousParameters xml-file will be igored and new one will be made
                        File.Delete(oldConfigFilename);

                        // The clear before adding means the written file holds exactly the three
                        // rows. The clear after writing leaves the dataset empty, so these rows
                        // come back only through the file read below or through the defaults.
                        VariousParameters.Clear();
                        IOparametersDataSet.IOparametersDataTable aIOpDT = VariousParameters.IOparameters;
                        aIOpDT.AddIOparametersRow(IOtypeTags.DigitalOutput.ToString(), (byte)0);
                        aIOpDT.AddIOparametersRow(IOtypeTags.DigitalOutput.ToString(), (byte)1);
                        aIOpDT.AddIOparametersRow(IOtypeTags.DigitalOutput.ToString(), (byte)2);
                        VariousParameters.WriteXml(VariousParametersFilenameX);
                        VariousParameters.Clear();
                    }

                    // All five files must be present. If any is missing, none is read and the
                    // whole seed set is created instead. The save at the end then overwrites the
                    // files that did exist.
                    if (File.Exists(actionsFilenameX) &&
                        File.Exists(conditionsFilenameX) &&
                        File.Exists(EmailNotificationParmsFilenameX) &&
                        File.Exists(EmailTemplatesFilenameX) &&
                        File.Exists(VariousParametersFilenameX))
                    {
                        //Lese de forskellige xml-filer ind i typed datasets
                        Actions.ReadXml(actionsFilenameX);
                        // The read order has no dependency between datasets, since each file is
                        // loaded into its own dataset.
                        Conditions.ReadXml(conditionsFilenameX);
                        EmailNotificationParms.ReadXml(EmailNotificationParmsFilenameX);
                        EmailTemplates.ReadXml(EmailTemplatesFilenameX);
                        VariousParameters.ReadXml(VariousParametersFilenameX);

                        //Old data found and read
                        oldDataRead = true;
                    }
                }
            }

            //Set new defaults (in all cases, also if old data read)
            CreateDefaultData(createTestData, oldDataRead);

            //Save all DataSet's
            SaveActionsGeneral(XMLfilesFolder, fileNameSuffix, true);
        }


        #region NON - PUBLIC METHODS

        /// <summary>
        /// All datasets are saved as xml-files in specified folder with specified xml-filenames
        /// </summary>
        /// <param name="XMLfilesFolder">Folder where xml-files are placed</param>
        /// <param name="fileNameSuffix">File name suffix to xml-file name</param>
        /// <param name="overWrite">If true and xml-file already exists, the file is deleted before new file is saved, if false and xml-file already exists, the
        /// file will not be saved and method will return false</param>
        public bool SaveActionsGeneral(string XMLfilesFolder, string fileNameSuffix, bool overWrite)
        {
            // A missing folder skips all writing, yet the method still returns true.
            if (Directory.Exists(XMLfilesFolder))
            {
                // One variable is reused for each of the five paths. Files are handled one at a
                // time, so a false return partway through leaves the earlier files of this call
                // already written.
                string XMLfilePathAndName;

                XMLfilePathAndName = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(ActionsDataSet), fileNameSuffix));
                // The rule for an existing file is: with overWrite, delete it and write anew;
                // without overWrite, stop at once and return false.
                if (File.Exists(XMLfilePathAndName))
                    if (overWrite)
                        File.Delete(XMLfilePathAndName);
                    else
                        return false;
                Actions.WriteXml(XMLfilePathAndName);

                // The same check-then-write step follows for the conditions dataset.
                XMLfilePathAndName = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(ConditionsDataSet), fileNameSuffix));
                if (File.Exists(XMLfilePathAndName))
                    if (overWrite)
                        File.Delete(XMLfilePathAndName);
                    else
                        return false;
                Conditions.WriteXml(XMLfilePathAndName);

                // The same check-then-write step follows for the email notification dataset.
                XMLfilePathAndName = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(EmailNotificationDataSet), fileNameSuffix));
                if (File.Exists(XMLfilePathAndName))
                    if (overWrite)
                        File.Delete(XMLfilePathAndName);
                    else
                        return false;
                EmailNotificationParms.WriteXml(XMLfilePathAndName);

                // The same check-then-write step follows for the email template dataset.
                XMLfilePathAndName = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(EmailTemplateDataSet), fileNameSuffix));
                if (File.Exists(XMLfilePathAndName))
                    if (overWrite)
                        File.Delete(XMLfilePathAndName);
                    else
                        return false;
                EmailTemplates.WriteXml(XMLfilePathAndName);

                XMLfilePathAndName = Path.Combine(XMLfilesFolder, BuildXMLfileName(typeof(IOparametersDataSet), fileNameSuffix));
                // An empty IOparameters table is never written. Instead, a diagnostic file is
                // produced and false is returned, so any existing IOparameters file is left
                // untouched.
                if (VariousParameters.IOparameters.Count == 0)
                {
                    try
                    {
                        // The suffix is appended to the full path that already ends in ".xml". For
                        // example, "X.xml" becomes "X.xmlerr", which sits beside the real file
                        // without replacing it.
                        XMLfilePathAndName += "err";
                        if (File.Exists(XMLfilePathAndName))
                            File.Delete(XMLfilePathAndName);
                        using (StreamWriter sw = new StreamWriter(XMLfilePathAndName))
                        {
                            sw.WriteLine("VariousParameters.IOparameters.Count was 0");
                            sw.WriteLine("Call stack:");
                            // Only the method name of each frame on the current call stack is
                            // written, one per line, to show which caller reached the save with no
                            // rows.
                            StackTrace st = new StackTrace();
                            foreach (StackFrame sf in st.GetFrames())
                                sw.WriteLine(sf.GetMethod().Name);
                        }
                    }
                    catch { }
                    // The empty catch above drops any I/O error while writing the diagnostic, so
                    // the result is false either way.
                    return false;
                }
                else
                {
                    // The same overwrite rule as for the other four files applies here.
                    if (File.Exists(XMLfilePathAndName))
                        if (overWrite)
                            File.Delete(XMLfilePathAndName);
                        else
                            return false;
                    VariousParameters.WriteXml(XMLfilePathAndName);
                }
            }
            // True is returned both after all five files are written and when the folder was
            // missing.
            return true;
        }

        /// <summary>
        /// Type.ToString gives the namespace-qualified type name. For example, a type
        /// N.ActionsDataSet with suffix "_1" gives "N.ActionsDataSet_1.xml". A null suffix
        /// concatenates as empty, giving "N.ActionsDataSet.xml".
        /// </summary>
        private string BuildXMLfileName(Type dataSet, string fileNameSuffix)
        {
            return (dataSet.ToString() + fileNameSuffix + ".xml");
        }

        /// <summary>
        /// Seeds every table in dependency order: operators and operands before comparisons,
        /// comparisons and boolean operators before conditions, then action types, templates, email
        /// parameters and IO parameters, and finally action specs. Each step references earlier
        /// rows by table position. With oldDataRead set, only the count-checked top-ups run, and
        /// each of those appends one row when a table holds exactly the expected shorter count.
        /// </summary>
        private void CreateDefaultData(bool forDemoOrTestPurpose, bool oldDataRead)
        {
            #region "Add rows to Conditions datasets"
            #region "Add rows to ConditionsDataSet.NumCompOperatorsDataTable"
            // The table variables are taken outside the if blocks because later steps, including
            // the top-ups, index into them even when nothing is seeded here.
            ConditionsDataSet.NumCompOperatorsDataTable NumCompOperatorsDT = Conditions.NumCompOperators;
            if (!oldDataRead)
            {
                NumCompOperatorsDT.AddNumCompOperatorsRow(ActionOperatorTags.Equals.ToString());             // NumCompOperatorID is 0
                NumCompOperatorsDT.AddNumCompOperatorsRow(ActionOperatorTags.NotEqual.ToString());           // NumCompOperatorID is 1
            }
            #endregion

            #region "Add rows to ConditionsDataSet.NumOperandsDataTable"
            ConditionsDataSet.NumOperandsDataTable NumOperandsDT = Conditions.NumOperands;
            if (!oldDataRead)
            {
                // Every operand row gets the same three arguments: a flag, a tag name (empty here
                // when the flag is true) and a numeric value. Rows 2 to 4 pass byte values 1, 2
                // and 3 where rows 0, 1 and 5 pass 0.0.
                NumOperandsDT.AddNumOperandsRow(false, ActionTags.ActionCategory.ToString(), 0.0);  // NumOperandID is 0
                NumOperandsDT.AddNumOperandsRow(true, String.Empty, 0.0);                           // NumOperandID is 1
                NumOperandsDT.AddNumOperandsRow(true, String.Empty, (byte)1);                       // NumOperandID is 2
                NumOperandsDT.AddNumOperandsRow(true, String.Empty, (byte)2);                       // NumOperandID is 3
                NumOperandsDT.AddNumOperandsRow(true, String.Empty, (byte)3);                       // NumOperandID is 4
                NumOperandsDT.AddNumOperandsRow(false, ActionTags.AlarmGroup.ToString(), 0.0);      // NumOperandID is 5
            }
            #endregion

            #region "Add rows to ConditionsDataSet.NumComparisonsDataTable"
            ConditionsDataSet.NumComparisonsDataTable NumComparisonsDT = Conditions.NumComparisons;
            if (!oldDataRead)
            {
                // Each comparison row joins a left operand row, a right operand row and an
                // operator row. For example, comparison 1 pairs operand 0 (the action category
                // tag) with operand 2 (value 1) under operator 0 (Equals). Comparison 5 pairs
                // operand 5 with operand 1 under NotEqual.
                NumComparisonsDT.AddNumComparisonsRow(NumOperandsDT[0], NumOperandsDT[1], NumCompOperatorsDT[0]);   // NumComparisonID is 0
                NumComparisonsDT.AddNumComparisonsRow(NumOperandsDT[0], NumOperandsDT[2], NumCompOperatorsDT[0]);   // NumComparisonID is 1
                NumComparisonsDT.AddNumComparisonsRow(NumOperandsDT[0], NumOperandsDT[3], NumCompOperatorsDT[0]);   // NumComparisonID is 2
                NumComparisonsDT.AddNumComparisonsRow(NumOperandsDT[0], NumOperandsDT[4], NumCompOperatorsDT[0]);   // NumComparisonID is 3
                NumComparisonsDT.AddNumComparisonsRow(NumOperandsDT[5], NumOperandsDT[1], NumCompOperatorsDT[0]);   // NumComparisonID is 4
                NumComparisonsDT.AddNumComparisonsRow(NumOperandsDT[5], NumOperandsDT[1], NumCompOperatorsDT[1]);   // NumComparisonID is 5
            }
            #endregion

            #region "Add rows to ConditionsDataSet.BoolComparisonsDataTable"
            ConditionsDataSet.BoolOperatorsDataTable BoolOperatorsDT = Conditions.BoolOperators;
            if (!oldDataRead)
            {
                // The first argument is the row's numeric value: 0 for IsFalse and 1 for IsTrue.
                // Later code uses row 0 and row 1 to choose which of the two applies.
                BoolOperatorsDT.AddBoolOperatorsRow((Int16)0, ActionOperatorTags.IsFalse.ToString());   // BoolComparisonID is 0
                BoolOperatorsDT.AddBoolOperatorsRow((Int16)1, ActionOperatorTags.IsTrue.ToString());    // BoolComparisonID is 1
            }
            #endregion

            #region "Add rows to ConditionsDataSet.ConditionsDataTable"
            ConditionsDataSet.ConditionsDataTable ConditionsDT = Conditions.Conditions;
            if (!oldDataRead)
            {
                // The first three conditions have no row in the first argument and test a single
                // tag with IsTrue. The conditions that follow pass one of these three rows as
                // their first argument.
                ConditionsDT.AddConditionsRow(null, null, null, BoolOperatorsDT[1], false, false, ActionTags.IsNewAlarm.ToString(), null, null);                                    // ConditionID = 0
                ConditionsDT.AddConditionsRow(null, null, null, BoolOperatorsDT[1], false, false, ActionTags.IsWithdrawnAlarm.ToString(), null, null);                                // ConditionID = 1
                ConditionsDT.AddConditionsRow(null, null, null, BoolOperatorsDT[1], false, false, ActionTags.IsAlarmCategoryChanged.ToString(), null, null);                             // ConditionID = 2

                // Conditions 3 to 6 are linked to condition 0 and use comparisons 0 to 3, one per
                // action category value 0 to 3. Action specs 0 to 3 below use them.
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[0], null, false, false, String.Empty, null, null);                                               // ConditionID = 3
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[1], null, false, false, String.Empty, null, null);                                               // ConditionID = 4
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[2], null, false, false, String.Empty, null, null);                                               // ConditionID = 5
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[3], null, false, false, String.Empty, null, null);                                               // ConditionID = 6
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[4], null, false, false, String.Empty, null, null);                                               // ConditionID = 7
                // Conditions 8 and 9 share comparison 5 and the special reefer tag but differ in
                // the boolean operator, IsFalse versus IsTrue. This lets the normal and special
                // digital output actions select opposite cases.
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[5], BoolOperatorsDT[0], false, false, ActionTags.IsSpecialReefer.ToString(), null, null);        // ConditionID = 8
                ConditionsDT.AddConditionsRow(ConditionsDT[0], null, NumComparisonsDT[5], BoolOperatorsDT[1], false, false, ActionTags.IsSpecialReefer.ToString(), null, null);        // ConditionID = 9

                // Conditions 10 to 12 are linked to condition 1 and test that no unacknowledged
                // alarm of the given kind remains (IsFalse). The reset-output action specs use
                // them.
                ConditionsDT.AddConditionsRow(ConditionsDT[1], null, NumComparisonsDT[4], BoolOperatorsDT[0], false, false, ActionTags.AnyUnackedSystemAlarm.ToString(), null, null);   // ConditionID = 10
                ConditionsDT.AddConditionsRow(ConditionsDT[1], null, NumComparisonsDT[5], BoolOperatorsDT[0], false, false, ActionTags.AnyUnackedNormalReeferAlarm.ToString(), null, null);   // ConditionID = 11
                ConditionsDT.AddConditionsRow(ConditionsDT[1], null, NumComparisonsDT[5], BoolOperatorsDT[0], false, false, ActionTags.AnyUnackedSpecialReeferAlarm.ToString(), null, null);   // ConditionID = 12

                // Conditions 13 to 16 are linked to condition 2. For each reefer alarm tag there
                // is one IsFalse row and one IsTrue row, used in pairs by the reset and soft-set
                // action specs.
                ConditionsDT.AddConditionsRow(ConditionsDT[2], null, NumComparisonsDT[5], BoolOperatorsDT[0], false, false, ActionTags.AnyUnackedNormalReeferAlarm.ToString(), null, null);   // ConditionID = 13
                ConditionsDT.AddConditionsRow(ConditionsDT[2], null, NumComparisonsDT[5], BoolOperatorsDT[1], false, false, ActionTags.AnyUnackedNormalReeferAlarm.ToString(), null, null);   // ConditionID = 14
                ConditionsDT.AddConditionsRow(ConditionsDT[2], null, NumComparisonsDT[5], BoolOperatorsDT[0], false, false, ActionTags.AnyUnackedSpecialReeferAlarm.ToString(), null, null);   // ConditionID = 15
                ConditionsDT.AddConditionsRow(ConditionsDT[2], null, NumComparisonsDT[5], BoolOperatorsDT[1], false, false, ActionTags.AnyUnackedSpecialReeferAlarm.ToString(), null, null);   // ConditionID = 16
            }
            #endregion
            #endregion

            #region "Add rows to Actions datasets"
            #region "Add rows to ActionsDataSet.ActionTypeDataTable"
            ActionsDataSet.ActionTypeDataTable ActionTypeDT = Actions.ActionType;
            if (!oldDataRead)
            {
                // Position matters: index 0 (email) is used by all four email action specs and all
                // four email parameter rows, and indexes 1 to 3 by the set, reset and soft-set
                // output specs.
                ActionTypeDT.AddActionTypeRow(ActionTypeTags.EmailNotification.ToString(), "Send an Email Notification");         // ActionTypeID is 0
                ActionTypeDT.AddActionTypeRow(ActionTypeTags.DigitalOutputAlarmSet.ToString(), "Setting digital output when new alarm");     // ActionTypeID is 1
                ActionTypeDT.AddActionTypeRow(ActionTypeTags.DigitalOutputAlarmReset.ToString(), "Resetting digital output when no alarm");  // ActionTypeID is 2
                ActionTypeDT.AddActionTypeRow(ActionTypeTags.DigitalOutputAlarmSoftSet.ToString(), "Soft setting digital output when alarm category is changed");  // ActionTypeID is 3
            }
            #endregion
            #endregion

            #region "Add rows to EmailTemplates datasets"
            #region "Add rows to EmailTemplateDataSet.EmailTemplateDataTable"
            EmailTemplateDataSet.EmailTemplateDataTable EmailTemplateDT = EmailTemplates.EmailTemplate;
            if (!oldDataRead)
            {
                // The body text contains double-bracket placeholders such as [[ContainerID]].
                // Nothing in this class fills them in; they are stored as plain text in the
                // template row.
                string EmailText = "\r\nPosition: [[ContainerDataPoint.Generic_LoadData_Location]]\r\nAlarm Text: [[ContainerID]] [[AlarmDescription]] ALARM\r\n\r\nExp.Setp: [[ContainerDataPoint.Generic_LoadData_Temperature]]\r\nSupply: [[ContainerDataPoint.Generic_Measurement_SupplyTemp]]\r\nReturn: [[ContainerDataPoint.Generic_Measurement_ReturnTemp]]\r\nContents: [[ContainerDataPoint.Generic_LoadData_NatureOfCargo]]\r\nType: [[ContainerDataPoint.Generic_General_ControllerType]]";
                // Unlike the other seeded tables, the template ID is passed explicitly as the
                // first argument, so the IDs 0 to 4 do not depend on how IDs are generated.
                EmailTemplateDT.AddEmailTemplateRow(0/*ID*/, "Standard VALREREN 5"/*Name*/, "default"/*Culture*/, "[[AppName]] [[NotificationType]] [[ContainerID]]"/*Subject*/, "[[InstallationName]]@[[FromDomain]]"/*Sender*/, EmailText);

                EmailText = "Container: [[ContainerID]]\r\nPosition: [[ContainerDataPoint.Generic_LoadData_Location]]\r\nAlarm Text: [[AlarmDescription]]\r\nGenerated by: [[GeneratedBy]]\r\nNo. of alarms this container: [[ContainerAlarmCount]]\r\n\r\nExp.Setp: [[ContainerDataPoint.Generic_LoadData_Temperature]]\r\nSupply: [[ContainerDataPoint.Generic_Measurement_SupplyTemp]]\r\nReturn: [[ContainerDataPoint.Generic_Measurement_ReturnTemp]]\r\n";
                EmailTemplateDT.AddEmailTemplateRow(1/*ID*/, "Standard VALREREN 6 (proposal)"/*Name*/, "default"/*Culture*/, "[[AppName]] [[NotificationType]]: [[AlarmDescription]]"/*Subject*/, "[[InstallationName]]@[[FromDomain]]"/*Sender*/, EmailText);

                EmailText = "Container: [[ContainerID]]\r\nPosition: [[ContainerDataPoint.Generic_LoadData_Location]]\r\nAlarmtekst: [[AlarmDescription]]\r\nGenereret af: [[GeneratedBy]]\r\nAntal alarmer denne container: [[ContainerAlarmCount]]\r\n\r\nForv.setp: [[ContainerDataPoint.Generic_LoadData_Temperature]]\r\nIndblæsning: [[ContainerDataPoint.Generic_Measurement_SupplyTemp]]\r\nRetur: [[ContainerDataPoint.Generic_Measurement_ReturnTemp]]\r\n";
                // This is a copy of template 1 with Danish labels and the culture "da-DK". The
                // demo setup links it to the third email parameter row.
                EmailTemplateDT.AddEmailTemplateRow(2/*ID*/, "Standard VALREREN 6 (forslag)"/*Name*/, "da-DK"/*Culture*/, "[[AppName]] [[NotificationType]]: [[AlarmDescription]]"/*Subject*/,
                    "[[InstallationName]]@[[FromDomain]]"/*Sender*/, EmailText);
            }

            // These two count checks run for both fresh and read data. Fresh seeding leaves 3
            // rows, so this check adds template 3, and the next check then sees 4 and adds
            // template 4, giving 5. Read data with 4 rows gains only template 4, and read data
            // with 5 rows gains nothing.
            if (EmailTemplateDT.Rows.Count == 3)
            {
                //Template 3 left out by mistake in first release
                string EmailText = "\r\nPosition: [[ContainerDataPoint.Generic_LoadData_Location]]\r\nAlarm Text: [[ContainerID]] [[AlarmDescription]] ALARM\r\n\r\nExp.Setp: [[ContainerDataPoint.Generic_LoadData_Temperature]]\r\nAct.Setp: [[ContainerDataPoint.Generic_Setpoint_Temperature]]\r\nSupply: [[ContainerDataPoint.Generic_Measurement_SupplyTemp]]\r\nReturn: [[ContainerDataPoint.Generic_Measurement_ReturnTemp]]\r\nContents: [[ContainerDataPoint.Generic_LoadData_NatureOfCargo]]\r\nType: [[ContainerDataPoint.Generic_General_ControllerType]]";
                EmailTemplateDT.AddEmailTemplateRow(3/*ID*/, "Standard VALREREN 5 plus act.SP"/*Name*/, "default"/*Culture*/, "[[AppName]] [[NotificationType]] [[ContainerID]]"/*Subject*/, "[[InstallationName]]@[[FromDomain]]"/*Sender*/, EmailText);
            }

            if (EmailTemplateDT.Rows.Count == 4)
            {
                //Template 4 left out by mistake in first release
                string EmailText = "\r\nAlarm Text: [[AlarmDescription]]\r\nItem: [[ItemDescription]]";
                EmailTemplateDT.AddEmailTemplateRow(4/*ID*/, "System alarm or general alarm"/*Name*/, "default"/*Culture*/, "[[AppName]] [[NotificationType]]"/*Subject*/, "[[InstallationName]]@[[FromDomain]]"/*Sender*/, EmailText);
            }
            #endregion
            #endregion

            #region "Add rows to SendEmailNotification datasets"
            #region "Add rows to EmailNotificationDataSet.EmailCommonParameters and EmailNotificationDataSet.EmailRecipient"
            string Path = String.Empty;
            string SendersId = String.Empty;
            string FromDomain = String.Empty;

            EmailNotificationDataSet.EmailCommonParametersDataTable EmailCommonParametersDT = EmailNotificationParms.EmailCommonParameters;
            if (!oldDataRead)
            {
                if (forDemoOrTestPurpose)
                {
                    Path = "C:\\temp\\EmailTest";
                    SendersId = "Some ID";
                    FromDomain = "some.com";
                }
                // One common-parameters row is added, with SendOnlyApprovedEmails set to true.
                // Every email parameter row below links to this row as EmailCommonParametersDT[0].
                EmailCommonParametersDT.AddEmailCommonParametersRow(true/*SendOnlyApprovedEmails*/);
            }

            // Without demo data, recipients get placeholder descriptions and empty addresses. The
            // demo flag swaps in descriptive names and sample addresses.
            string Receiver1Desc = "Receiver 1 description";
            string Receiver1EmailAddr = String.Empty;
            string Receiver2Desc = "Receiver 2 description";
            string Receiver2EmailAddr = String.Empty;
            string Receiver3Desc = "Receiver 3 description";
            string Receiver3EmailAddr = String.Empty;
            string Receiver4Desc = "Receiver 4 description";
            string Receiver4EmailAddr = String.Empty;

            if (forDemoOrTestPurpose)
            {
                Receiver1Desc = "The cargo responsible";
                Receiver1EmailAddr = "SetpointReceiver@somewhere.com";
                Receiver2Desc = "The machinery responsible";
                Receiver2EmailAddr = "ImportantReceiver@somewhere.com";
                Receiver3Desc = "The responsible for other";
                Receiver3EmailAddr = "OthersReceiver@somewhere.com";
                Receiver4Desc = "The responsible for system alarms";
                Receiver4EmailAddr = "SystemAlarmsReceiver@somewhere.com";
            }

            EmailNotificationDataSet.EmailRecipientDataTable EmailRecipientDT = EmailNotificationParms.EmailRecipient;
            if (!oldDataRead)
            {
                EmailRecipientDT.AddEmailRecipientRow(Receiver1Desc/*Description*/, Receiver1EmailAddr/*EmailAddress*/); 
                EmailRecipientDT.AddEmailRecipientRow(Receiver2Desc/*Description*/, Receiver2EmailAddr/*EmailAddress*/);
                EmailRecipientDT.AddEmailRecipientRow(Receiver3Desc/*Description*/, Receiver3EmailAddr/*EmailAddress*/);
            }
            // This top-up also runs for read data. A read file with exactly three recipients gains
            // a fourth row, which, because the folder constructor reads only without test data,
            // gets the placeholder description and an empty address.
            if (EmailRecipientDT.Rows.Count == 3)
                EmailRecipientDT.AddEmailRecipientRow(Receiver4Desc/*Description*/, Receiver4EmailAddr/*EmailAddress*/);
            #endregion

            #region "Add rows to EmailNotificationDataSet.SendEmailNotificationParametersDataTable"
            EmailNotificationDataSet.SendEmailNotificationParametersDataTable SendEmailNotificationParametersDT = EmailNotificationParms.SendEmailNotificationParameters;
            if (!oldDataRead)
            {
                // All email parameter rows use action type 0 and the single common-parameters row.
                // Without demo data, each row uses template 0. With demo data, templateIdx selects
                // templates 0, 1 and 2 in turn.
                SendEmailNotificationParametersDT.AddSendEmailNotificationParametersRow(ActionTypeDT[0].ID/*ActionTypeID*/, EmailTemplateDT[0].ID/*EmailTemplateID*/,
                    EmailCommonParametersDT[0]/*EmailCommonParametersRow*/);
                int templateIdx = 0;
                if (forDemoOrTestPurpose)
                    templateIdx = 1;
                SendEmailNotificationParametersDT.AddSendEmailNotificationParametersRow(ActionTypeDT[0].ID/*ActionTypeID*/, EmailTemplateDT[templateIdx].ID/*EmailTemplateID*/,
                    EmailCommonParametersDT[0]/*EmailCommonParametersRow*/);
                templateIdx = 0;
                if (forDemoOrTestPurpose)
                    templateIdx = 2;
                SendEmailNotificationParametersDT.AddSendEmailNotificationParametersRow(ActionTypeDT[0].ID/*ActionTypeID*/, EmailTemplateDT[templateIdx].ID/*EmailTemplateID*/,
                    EmailCommonParametersDT[0]/*EmailCommonParametersRow*/);
            }
            // This fourth row points at template 3. It relies on the template top-up above having
            // already brought that table to at least four rows.
            if (SendEmailNotificationParametersDT.Rows.Count == 3)
                SendEmailNotificationParametersDT.AddSendEmailNotificationParametersRow(ActionTypeDT[0].ID/*ActionTypeID*/, EmailTemplateDT[3].ID/*EmailTemplateID*/,
                    EmailCommonParametersDT[0]/*EmailCommonParametersRow*/);
            #endregion

            #region "Add rows to EmailNotificationDataSet.EmailRecipientsDataTable"
            EmailNotificationDataSet.EmailRecipientsDataTable EmailRecipientsDT = EmailNotificationParms.EmailRecipients;
            if (!oldDataRead)
            {
                // Email parameter rows 0 to 2 are linked one-to-one to recipients 0 to 2. Demo
                // data also links recipient 2 to parameter rows 0 and 1, so that recipient appears
                // under all three. No recipient link is created here for parameter row 3 or
                // recipient 3.
                EmailRecipientsDT.AddEmailRecipientsRow(SendEmailNotificationParametersDT[0]/*SendEmailNotificationParametersRow*/, EmailRecipientDT[0]/*EmailRecipientRow*/);
                EmailRecipientsDT.AddEmailRecipientsRow(SendEmailNotificationParametersDT[1]/*SendEmailNotificationParametersRow*/, EmailRecipientDT[1]/*EmailRecipientRow*/);
                EmailRecipientsDT.AddEmailRecipientsRow(SendEmailNotificationParametersDT[2]/*SendEmailNotificationParametersRow*/, EmailRecipientDT[2]/*EmailRecipientRow*/);
                if (forDemoOrTestPurpose)
                {
                    EmailRecipientsDT.AddEmailRecipientsRow(SendEmailNotificationParametersDT[0]/*SendEmailNotificationParametersRow*/, EmailRecipientDT[2]/*EmailRecipientRow*/);
                    EmailRecipientsDT.AddEmailRecipientsRow(SendEmailNotificationParametersDT[1]/*SendEmailNotificationParametersRow*/, EmailRecipientDT[2]/*EmailRecipientRow*/);
                }
            }
            #endregion
            #endregion

            #region "Add rows to VariousParameters datasets"
            #region "Add rows to IOparametersDataSet.IOparametersDataTable"
            // Three digital output rows numbered 0, 1 and 2, the same three that the replacement
            // file at the top of the folder constructor gets. Action specs below refer to these
            // rows by position.
            IOparametersDataSet.IOparametersDataTable IOparameters = VariousParameters.IOparameters;
            if (!oldDataRead)
            {
                IOparameters.AddIOparametersRow(IOtypeTags.DigitalOutput.ToString(), (byte)0);
                IOparameters.AddIOparametersRow(IOtypeTags.DigitalOutput.ToString(), (byte)1);
                IOparameters.AddIOparametersRow(IOtypeTags.DigitalOutput.ToString(), (byte)2);
            }
            #endregion
            #endregion

            #region "Add rows to Actions datasets"
            // Each action spec combines an action type row, a condition ID and a parameter ID. The
            // last ID points into the email parameter table for email specs, and into IOparameters
            // for the digital output specs. This block runs only for fresh data, after every table
            // it indexes has been filled.
            ActionsDataSet.ActionSpecDataTable ActionSpec = Actions.ActionSpec;
            if (!oldDataRead)
            {
                #region "Send email"
                string ActionCatDescription = "0: Setpoint alarms (highest priority)";
                string ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "SendEmail (Cat=Setpoint)";
                    ActionCatRemark = "Send alarm email if alarm category is 'Setpoint alarm'";
                }
                // The email specs pair conditions 3 to 6 with email parameter rows 0 to 3 in
                // order. This one matches action category 0 through condition 3.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[0]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[3].ID/*ConditionID*/, EmailNotificationParms.SendEmailNotificationParameters[0].ID/*SendEmailNotificationParametersRow*/);
                ActionCatDescription = "1: Container alarms (high priority)";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "SendEmail (Cat=Important)";
                    ActionCatRemark = "Send alarm email if alarm category is 'Important alarm'";
                }
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[0]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[4].ID/*ConditionID*/, EmailNotificationParms.SendEmailNotificationParameters[1].ID/*SendEmailNotificationParametersRow*/);
                ActionCatDescription = "2: Container alarms (norm. priority)";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "SendEmail (Cat=Others)";
                    ActionCatRemark = "Send alarm email if alarm category is 'Other alarm'";
                }
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[0]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[5].ID/*ConditionID*/, EmailNotificationParms.SendEmailNotificationParameters[2].ID/*SendEmailNotificationParametersRow*/);
                ActionCatDescription = "3: System alarms";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "SendEmail (Cat=SystemAlarm)";
                    ActionCatRemark = "Send alarm email if alarm category is 'System alarm'";
                }
                // Parameter row 3 exists only because of the top-up step that adds a fourth email
                // parameter row. Without it, this index would fall outside the table.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[0]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[6].ID/*ConditionID*/, EmailNotificationParms.SendEmailNotificationParameters[3].ID/*SendEmailNotificationParametersRow*/);
                #endregion

                #region "Set digital output"
                ActionCatDescription = "Action category 5";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Set dig.out (Cat=SystemAlarm)";
                    ActionCatRemark = "Set digital output if alarm category is 'System alarm'";
                }
                // The three set specs use action type 1 and pair conditions 7, 8 and 9 with
                // digital outputs 0, 1 and 2 respectively.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[1]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[7].ID/*ConditionID*/, VariousParameters.IOparameters[0].ID/*IOparametersRow*/);
                ActionCatDescription = "Action category 6";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Set dig.out (Cat=NormalReeferAlarm)";
                    ActionCatRemark = "Set digital output if alarm category is 'Normal reefer alarm'";
                }
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[1]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[8].ID/*ConditionID*/, VariousParameters.IOparameters[1].ID/*IOparametersRow*/);
                ActionCatDescription = "Action category 7";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Set dig.out (Cat=SpecialReeferAlarm)";
                    ActionCatRemark = "Set digital output if alarm category is 'Special reefer alarm'";
                }
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[1]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[9].ID/*ConditionID*/, VariousParameters.IOparameters[2].ID/*IOparametersRow*/);
                #endregion

                #region "Reset digital output"
                ActionCatDescription = "Action category 8";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Reset dig.out (Cat=SystemAlarm)";
                    ActionCatRemark = "Reset digital output if alarm category is 'System alarm'";
                }
                // The reset specs use action type 2. Conditions 10, 11 and 12 map to outputs 0, 1
                // and 2, the same outputs the set specs drive.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[2]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[10].ID/*ConditionID*/, VariousParameters.IOparameters[0].ID/*IOparametersRow*/);
                ActionCatDescription = "Action category 9";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Reset dig.out (Cat=NormalReeferAlarm)";
                    ActionCatRemark = "Reset digital output if alarm category is 'Normal reefer alarm'";
                }
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[2]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[11].ID/*ConditionID*/, VariousParameters.IOparameters[1].ID/*IOparametersRow*/);
                ActionCatDescription = "Action category 10";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Reset dig.out (Cat=SpecialReeferAlarm)";
                    ActionCatRemark = "Reset digital output if alarm category is 'Special reefer alarm'";
                }
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[2]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[12].ID/*ConditionID*/, VariousParameters.IOparameters[2].ID/*IOparametersRow*/);

                ActionCatDescription = "Action category 11";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Reset dig.out (Cat=NormalReeferAlarm)";
                    ActionCatRemark = "Reset digital output if alarm category is 'Normal reefer alarm' and changed from special";
                }
                // A second reset for output 1, selected by condition 13, which is linked to
                // condition 2 and tests the normal reefer tag with IsFalse.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[2]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[13].ID/*ConditionID*/, VariousParameters.IOparameters[1].ID/*IOparametersRow*/);
                #endregion

                #region "Digital output soft set"
                ActionCatDescription = "Action category 12";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Soft set dig.out (Cat=NormalReeferAlarm)";
                    ActionCatRemark = "Soft set digital output if alarm category is 'Normal reefer alarm' and changed from special";
                }
                // Action type 3 drives output 1 under condition 14, which is the IsTrue
                // counterpart of condition 13. Together they cover both outcomes for this output.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[3]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[14].ID/*ConditionID*/, VariousParameters.IOparameters[1].ID/*IOparametersRow*/);
                #endregion
                #region "Reset digital output"
                ActionCatDescription = "Action category 13";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Reset dig.out (Cat=SpecialReeferAlarm)";
                    ActionCatRemark = "Reset digital output if alarm category is 'Special reefer alarm' and changed from normal";
                }
                // Output 2 gets the same reset and soft-set pairing, driven by conditions 15 and
                // 16 on the special reefer tag.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[2]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[15].ID/*ConditionID*/, VariousParameters.IOparameters[2].ID/*IOparametersRow*/);
                #endregion
                #region "Digital output soft set"
                ActionCatDescription = "Action category 14";
                ActionCatRemark = String.Empty;
                if (forDemoOrTestPurpose)
                {
                    ActionCatDescription = "Soft set dig.out (Cat=SpecialReeferAlarm)";
                    ActionCatRemark = "Soft set digital output if alarm category is 'Special reefer alarm' and changed from normal";
                }
                // This is the last seeded row. On fresh data there are 14 action specs: 4 email, 3
                // set, 4 reset, 1 soft set, 1 more reset and this second soft set.
                ActionSpec.AddActionSpecRow(ActionCatDescription/*ActionCategoryDescription*/, ActionCatRemark/*Remark*/, ActionTypeDT[3]/*ActionTypeRow*/, true/*Valid*/, ConditionsDT[16].ID/*ConditionID*/, VariousParameters.IOparameters[2].ID/*IOparametersRow*/);
                #endregion
            }
            #endregion
        }

        #endregion
    }
}
