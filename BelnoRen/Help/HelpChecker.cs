/*
 * Answers whether a help bookmark ID is registered for a given help-file name, using a fixed table
 * that the constructor fills once. The constructor writes a 727-row, two-column string array, one
 * row per accepted pair, with the rows for each file name kept together in one contiguous block.
 * CheckCombination scans that array from row 0 to the last row, comparing whole strings. It
 * returns true at the first row whose bookmark cell and file cell both equal its arguments, and
 * false after a full pass without such a row. The array is the instance's only state and nothing
 * shown changes it after construction, so every check on one instance sees the same rows, and no
 * check can run before the constructor has filled them.
 */
namespace BelnoRen.Help
{
    /// <summary>
    /// 
    /// Class to check the consistency between the parameters helpfile and helpfile context
    /// by using the IDs.
    /// Should only be used unit test phase as this is very time consuming algorithm.
    /// 
    /// Types of different scenarios possible:
    /// A) helpfile and id are right.
    /// B) helpfile and id are wrong
    /// 
    /// </summary>
    public class HelpChecker
    {
        /// <summary>
        /// A compile-time constant whose value is true. A C# const is copied into each caller's
        /// compiled code, so a caller in another assembly sees a changed value only after that
        /// caller is rebuilt. It plays no part in CheckCombination's answer.
        /// </summary>
        public const bool bConversionWentWell = true;

        /// <summary>
        /// The lookup table, indexed [row, column]. Column 0 holds the bookmark ID that
        /// CheckCombination compares with its bookmark argument, and column 1 holds the help-file
        /// name compared with its file argument. Only the constructor writes it, and the field is
        /// private, so after construction its contents are exactly the rows listed there. Its row
        /// count is fixed when the constructor allocates it, so the number of rows written must
        /// equal the allocated size exactly, neither more nor fewer.
        /// </summary>
        private string[,] sAllowedCombinations;

        /// <summary>
        /// Returns true when the bookmark is registered for the given helpfile.
        /// </summary>
        public bool CheckCombination(string file, string bookmark)
        {
            // GetUpperBound(0) gives the last valid row index, 726 for the 727-row table, so
            // adding 1 yields the row count and the loop visits indices 0 through 726. The != test
            // ends the loop correctly only because index starts at 0 and grows by exactly one per
            // pass. Because the bound is read from the array rather than written as a literal, the
            // scan keeps in step if the allocation size changes. A lookup that finds nothing makes
            // one bookmark comparison per row, 727 in all.
            for (int index = 0; index != sAllowedCombinations.GetUpperBound(0) + 1; index++)
            {
                // string == compares characters ordinally, so a match must be exact and
                // case-sensitive: "tid_main_intro" does not match "TID_Main_Intro", and a value
                // with a trailing space matches nothing. The bookmark is tested first and only
                // rows that pass it reach the file test. A null bookmark equals only a null cell.
                // Every row has non-null text in both cells, so a null bookmark finds no row and
                // the call returns false.
                if (sAllowedCombinations[index, 0] == bookmark)
                {
                    // When the bookmark matches but the file does not, the loop goes on rather
                    // than returning false, so a bookmark listed under several files would be
                    // accepted with any of them. Example: CheckCombination("AlarmSystem",
                    // "TID_Alarm_Summary") reaches row 45, where both cells match, and returns
                    // true after 46 bookmark comparisons. CheckCombination("Main",
                    // "TID_Alarm_Summary") also matches the bookmark at row 45, fails the file
                    // test there, scans on to row 726 and returns false.
                    if (sAllowedCombinations[index, 1] == file)
                        return true;
                }
            }
            // Reached only after every row has been scanned without both cells matching. So false
            // covers an unknown bookmark, a known bookmark paired with a different file, and a
            // file name that differs only in case. It also covers arguments passed in the wrong
            // order: the file parameter comes first, but the table keeps the bookmark in column 0,
            // so swapped arguments never line up with a row.
            return false;
        }

        /// <summary>
        /// Class to check the consistency between the parameters helpfile and helpfile context
        /// by using the IDs.
        /// </summary>
        public HelpChecker()
        {
            //first parameter combination alarm - second ID
            sAllowedCombinations = new string[727, 2];

            // Row 0 opens the first block, 35 rows (0 to 34) for file "Main". Each row takes two
            // assignments, the bookmark into column 0 and the file into column 1. Both are needed:
            // a row whose file cell is left unset stays null, and then its bookmark is accepted
            // only with a null file argument. Row indexes are written as literals and must be
            // unique and consecutive. Reusing an index overwrites the earlier pair and leaves some
            // other row null, and an index of 727 or more throws IndexOutOfRangeException during
            // construction.
            sAllowedCombinations[0,0] = "TID_ConfiguringVALREREN6";
            sAllowedCombinations[0,1] = "Main";

            // Bookmark IDs here take the form TID_<topic> for a topic and
            // TID_<topic>_ANCH_<anchor> for an anchor inside that topic. The lookup does not parse
            // that form. Each anchor is a separate row, so accepting a new anchor needs its own
            // row even when its topic row is already listed, and listing a topic does not make any
            // of its anchors acceptable.
            sAllowedCombinations[1,0] = "TID_ConfiguringVALREREN6_ANCH_Overview";
            sAllowedCombinations[1,1] = "Main";

            sAllowedCombinations[2,0] = "TID_ConfiguringVALREREN6_ANCH_PurchaseTimeConfiguration";
            sAllowedCombinations[2,1] = "Main";

            sAllowedCombinations[3,0] = "TID_ConfiguringVALREREN6_ANCH_RuntimeConfiguration";
            sAllowedCombinations[3,1] = "Main";

            sAllowedCombinations[4,0] = "TID_ConfiguringVALREREN6_ANCH_ViewingPurchaseTimeConfiguration";
            sAllowedCombinations[4,1] = "Main";

            // TID_ContactInformation and its single anchor sit in rows 5 and 6. Trace:
            // CheckCombination("Main", "TID_ContactInformation_ANCH_AboutUs") compares the
            // bookmark with rows 0 to 6, matches at row 6, confirms "Main" in column 1 and returns
            // true after 7 bookmark comparisons.
            sAllowedCombinations[5,0] = "TID_ContactInformation";
            sAllowedCombinations[5,1] = "Main";

            sAllowedCombinations[6,0] = "TID_ContactInformation_ANCH_AboutUs";
            sAllowedCombinations[6,1] = "Main";

            // In this block each topic row comes before its anchors, and topics follow one another
            // by name. The scan does not depend on that order: any row can hold any pair, and a
            // lookup costs the same wherever its row sits except for how far the loop runs. A new
            // row can therefore go anywhere, as long as indexes stay unique and the allocated size
            // is raised to match.
            sAllowedCombinations[7,0] = "TID_Main_Intro";
            sAllowedCombinations[7,1] = "Main";

            sAllowedCombinations[8,0] = "TID_Main_Intro_ANCH_WelcomeToVALREREN6";
            sAllowedCombinations[8,1] = "Main";

            sAllowedCombinations[9,0] = "TID_Main_Intro_ANCH_WelcomeUsersGuide";
            sAllowedCombinations[9,1] = "Main";

            // Rows 10 to 21 hold TID_PurposesAndRoles and its eleven anchors, the largest topic in
            // this block. A bookmark that is misspelt by a single letter still costs the full
            // 727-comparison scan, because == does no prefix, partial or fuzzy matching and gives
            // no hint of the nearest row.
            sAllowedCombinations[10,0] = "TID_PurposesAndRoles";
            sAllowedCombinations[10,1] = "Main";

            sAllowedCombinations[11,0] = "TID_PurposesAndRoles_ANCH_CargoSupervisorRole";
            sAllowedCombinations[11,1] = "Main";

            sAllowedCombinations[12,0] = "TID_PurposesAndRoles_ANCH_ClaimHandlerRole";
            sAllowedCombinations[12,1] = "Main";

            sAllowedCombinations[13,0] = "TID_PurposesAndRoles_ANCH_ContainerRepairerRole";
            sAllowedCombinations[13,1] = "Main";

            sAllowedCombinations[14,0] = "TID_PurposesAndRoles_ANCH_Overview";
            sAllowedCombinations[14,1] = "Main";

            sAllowedCombinations[15,0] = "TID_PurposesAndRoles_ANCH_OverviewOfUserRoles";
            sAllowedCombinations[15,1] = "Main";

            // Purpose1OfPRODUCT to Purpose3OfPRODUCT are three separate strings, each with its own
            // row. A lookup of a fourth numbered anchor such as Purpose4OfPRODUCT returns false,
            // since nothing here builds IDs from a pattern and no row holds that text.
            sAllowedCombinations[16,0] = "TID_PurposesAndRoles_ANCH_Purpose1OfPRODUCT";
            sAllowedCombinations[16,1] = "Main";

            sAllowedCombinations[17,0] = "TID_PurposesAndRoles_ANCH_Purpose2OfPRODUCT";
            sAllowedCombinations[17,1] = "Main";

            sAllowedCombinations[18,0] = "TID_PurposesAndRoles_ANCH_Purpose3OfPRODUCT";
            sAllowedCombinations[18,1] = "Main";

            sAllowedCombinations[19,0] = "TID_PurposesAndRoles_ANCH_REFCONmaintainerRole";
            sAllowedCombinations[19,1] = "Main";

            sAllowedCombinations[20,0] = "TID_PurposesAndRoles_ANCH_TheDataResponsibleRole";
            sAllowedCombinations[20,1] = "Main";

            sAllowedCombinations[21,0] = "TID_PurposesAndRoles_ANCH_TheITmaintainer";
            sAllowedCombinations[21,1] = "Main";

            // Rows 22 to 26 cover TID_Searching_the_Online_Help. The comparison treats underscores
            // as ordinary characters, so TID_Searching_the_Online_Help and
            // TID_SearchingTheOnlineHelp are different bookmarks and only the first is accepted.
            sAllowedCombinations[22,0] = "TID_Searching_the_Online_Help";
            sAllowedCombinations[22,1] = "Main";

            sAllowedCombinations[23,0] = "TID_Searching_the_Online_Help_ANCH_List_of_Topics";
            sAllowedCombinations[23,1] = "Main";

            sAllowedCombinations[24,0] = "TID_Searching_the_Online_Help_ANCH_Overview";
            sAllowedCombinations[24,1] = "Main";

            sAllowedCombinations[25,0] = "TID_Searching_the_Online_Help_ANCH_Search_Criteria_Syntax";
            sAllowedCombinations[25,1] = "Main";

            sAllowedCombinations[26,0] = "TID_Searching_the_Online_Help_ANCH_Using_the_Help_Search_Tab";
            sAllowedCombinations[26,1] = "Main";

            // Rows 27 to 34 close the Main block. The end of a block is marked only by the change
            // of text in column 1. There is no separate range table, so CheckCombination checks
            // rows of every block on every call rather than jumping straight to the requested
            // file's rows.
            sAllowedCombinations[27,0] = "TID_Using_the_Online_Help";
            sAllowedCombinations[27,1] = "Main";

            sAllowedCombinations[28,0] = "TID_Using_the_Online_Help_ANCH_Buttons";
            sAllowedCombinations[28,1] = "Main";

            sAllowedCombinations[29,0] = "TID_Using_the_Online_Help_ANCH_InformationPane";
            sAllowedCombinations[29,1] = "Main";

            sAllowedCombinations[30,0] = "TID_Using_the_Online_Help_ANCH_Navigation_Pane";
            sAllowedCombinations[30,1] = "Main";

            sAllowedCombinations[31,0] = "TID_Using_the_Online_Help_ANCH_Overview";
            sAllowedCombinations[31,1] = "Main";

            sAllowedCombinations[32,0] = "TID_Using_the_Online_Help_ANCH_Using_the_Help_Contents_Tab";
            sAllowedCombinations[32,1] = "Main";

            sAllowedCombinations[33,0] = "TID_Using_the_Online_Help_ANCH_Using_the_Help_Index_Tab";
            sAllowedCombinations[33,1] = "Main";

            sAllowedCombinations[34,0] = "TID_Using_the_Online_Help_ANCH_UsingFavoritesTab";
            sAllowedCombinations[34,1] = "Main";

            // Rows 35 to 92, 58 rows, list file "AlarmSystem". Trace:
            // CheckCombination("AlarmSystem", "TID_Actual_Expected_SP_differ") compares the
            // bookmark with rows 0 to 35, matches at row 35, confirms the file and returns true
            // after 36 bookmark comparisons.
            sAllowedCombinations[35,0] = "TID_Actual_Expected_SP_differ";
            sAllowedCombinations[35,1] = "AlarmSystem";

            sAllowedCombinations[36,0] = "TID_Actual_Expected_SP_differ_ANCH_HowToActUponThisAlarm";
            sAllowedCombinations[36,1] = "AlarmSystem";

            sAllowedCombinations[37,0] = "TID_Actual_Expected_SP_differ_ANCH_Overview";
            sAllowedCombinations[37,1] = "AlarmSystem";

            sAllowedCombinations[38,0] = "TID_Actual_Expected_SP_differ_ANCH_SetpointAlarmParameters";
            sAllowedCombinations[38,1] = "AlarmSystem";

            // TID_Alarm_propagation, rows 39 to 44, has a topic row and five anchors, and each
            // must be listed to be accepted. A file argument written "Alarmsystem" with a
            // lower-case s passes the bookmark test at the matching row but fails the file test,
            // and the call ends false.
            sAllowedCombinations[39,0] = "TID_Alarm_propagation";
            sAllowedCombinations[39,1] = "AlarmSystem";

            sAllowedCombinations[40,0] = "TID_Alarm_propagation_ANCH_AlarmExtensions";
            sAllowedCombinations[40,1] = "AlarmSystem";

            sAllowedCombinations[41,0] = "TID_Alarm_propagation_ANCH_AlarmIndicationAt_a_glance";
            sAllowedCombinations[41,1] = "AlarmSystem";

            sAllowedCombinations[42,0] = "TID_Alarm_propagation_ANCH_AlarmIndicationInMonitor";
            sAllowedCombinations[42,1] = "AlarmSystem";

            sAllowedCombinations[43,0] = "TID_Alarm_propagation_ANCH_AlarmIndicationMonitorNotActive";
            sAllowedCombinations[43,1] = "AlarmSystem";

            sAllowedCombinations[44,0] = "TID_Alarm_propagation_ANCH_Overview";
            sAllowedCombinations[44,1] = "AlarmSystem";

            // TID_Alarm_Summary holds rows 45 to 54 with nine anchors. Anchor suffixes repeat
            // across topics: ColumnSpecifications also appears under TID_ContSumm_columns,
            // TID_Event_list, TID_PCTcommStatisticsList and TID_SystemDevicesList. Only the whole
            // string decides which row matches, so a suffix alone never selects a row.
            sAllowedCombinations[45,0] = "TID_Alarm_Summary";
            sAllowedCombinations[45,1] = "AlarmSystem";

            sAllowedCombinations[46,0] = "TID_Alarm_Summary_ANCH_AcknowledgeStateIndication";
            sAllowedCombinations[46,1] = "AlarmSystem";

            sAllowedCombinations[47,0] = "TID_Alarm_Summary_ANCH_AcknowledgingAlarms";
            sAllowedCombinations[47,1] = "AlarmSystem";

            sAllowedCombinations[48,0] = "TID_Alarm_Summary_ANCH_ColumnSpecifications";
            sAllowedCombinations[48,1] = "AlarmSystem";

            sAllowedCombinations[49,0] = "TID_Alarm_Summary_ANCH_DeAcknowledgingAlarm";
            sAllowedCombinations[49,1] = "AlarmSystem";

            sAllowedCombinations[50,0] = "TID_Alarm_Summary_ANCH_IndicationOfTemporaryListChanges";
            sAllowedCombinations[50,1] = "AlarmSystem";

            sAllowedCombinations[51,0] = "TID_Alarm_Summary_ANCH_Opening_AlarmSumm";
            sAllowedCombinations[51,1] = "AlarmSystem";

            sAllowedCombinations[52,0] = "TID_Alarm_Summary_ANCH_Overview";
            sAllowedCombinations[52,1] = "AlarmSystem";

            sAllowedCombinations[53,0] = "TID_Alarm_Summary_ANCH_SelectingAlarms";
            sAllowedCombinations[53,1] = "AlarmSystem";

            sAllowedCombinations[54,0] = "TID_Alarm_Summary_ANCH_SortingAlarms";
            sAllowedCombinations[54,1] = "AlarmSystem";

            // TID_AlarmOptionsSetup, rows 55 to 61, carries anchor SetpointAlarmParameters, the
            // same suffix as row 38 under TID_Actual_Expected_SP_differ. The two rows stay
            // distinct because their topic parts differ, and both are accepted with "AlarmSystem".
            sAllowedCombinations[55,0] = "TID_AlarmOptionsSetup";
            sAllowedCombinations[55,1] = "AlarmSystem";

            sAllowedCombinations[56,0] = "TID_AlarmOptionsSetup_ANCH_GMSalarmParameters";
            sAllowedCombinations[56,1] = "AlarmSystem";

            sAllowedCombinations[57,0] = "TID_AlarmOptionsSetup_ANCH_LossOfPowerSurveillanceParameters";
            sAllowedCombinations[57,1] = "AlarmSystem";

            sAllowedCombinations[58,0] = "TID_AlarmOptionsSetup_ANCH_Overview";
            sAllowedCombinations[58,1] = "AlarmSystem";

            sAllowedCombinations[59,0] = "TID_AlarmOptionsSetup_ANCH_RemoteOperationsParameters";
            sAllowedCombinations[59,1] = "AlarmSystem";

            sAllowedCombinations[60,0] = "TID_AlarmOptionsSetup_ANCH_SetpointAlarmParameters";
            sAllowedCombinations[60,1] = "AlarmSystem";

            sAllowedCombinations[61,0] = "TID_AlarmOptionsSetup_ANCH_WrongIDsurveillanceParameters";
            sAllowedCombinations[61,1] = "AlarmSystem";

            // Rows 62 to 67 list TID_Alarms_Missing_Or_Wrong_ID. The topics TID_Alarm_Summary,
            // TID_AlarmOptionsSetup, TID_Alarms_Missing_Or_Wrong_ID and TID_AlarmSystem_Intro
            // share a leading Alarm. Matching is on the full string, so none of them accepts
            // another's anchors.
            sAllowedCombinations[62,0] = "TID_Alarms_Missing_Or_Wrong_ID";
            sAllowedCombinations[62,1] = "AlarmSystem";

            sAllowedCombinations[63,0] = "TID_Alarms_Missing_Or_Wrong_ID_ANCH_DetectingMissingIDalarm";
            sAllowedCombinations[63,1] = "AlarmSystem";

            sAllowedCombinations[64,0] = "TID_Alarms_Missing_Or_Wrong_ID_ANCH_HowTheWrongIDalarmWorks";
            sAllowedCombinations[64,1] = "AlarmSystem";

            sAllowedCombinations[65,0] = "TID_Alarms_Missing_Or_Wrong_ID_ANCH_HowToActUponTheseAlarms";
            sAllowedCombinations[65,1] = "AlarmSystem";

            sAllowedCombinations[66,0] = "TID_Alarms_Missing_Or_Wrong_ID_ANCH_Overview";
            sAllowedCombinations[66,1] = "AlarmSystem";

            sAllowedCombinations[67,0] = "TID_Alarms_Missing_Or_Wrong_ID_ANCH_SettingsRegardingMissingOrWrongIDalarms";
            sAllowedCombinations[67,1] = "AlarmSystem";

            // TID_AlarmSystem_Intro, rows 68 to 74, is the only topic in this block whose name
            // contains the file name. Others in the block, such as TID_LossOfPower_Alarm or
            // TID_Special_reefers, do not, so the file for a bookmark cannot be derived from the
            // bookmark text. It is read only from column 1.
            sAllowedCombinations[68,0] = "TID_AlarmSystem_Intro";
            sAllowedCombinations[68,1] = "AlarmSystem";

            sAllowedCombinations[69,0] = "TID_AlarmSystem_Intro_ANCH_AcknowledgingContainersAlarms";
            sAllowedCombinations[69,1] = "AlarmSystem";

            sAllowedCombinations[70,0] = "TID_AlarmSystem_Intro_ANCH_AlarmHandling";
            sAllowedCombinations[70,1] = "AlarmSystem";

            sAllowedCombinations[71,0] = "TID_AlarmSystem_Intro_ANCH_AlarmsGeneratedByController";
            sAllowedCombinations[71,1] = "AlarmSystem";

            sAllowedCombinations[72,0] = "TID_AlarmSystem_Intro_ANCH_AlarmsGeneratedByVALREREN";
            sAllowedCombinations[72,1] = "AlarmSystem";

            sAllowedCombinations[73,0] = "TID_AlarmSystem_Intro_ANCH_Overview";
            sAllowedCombinations[73,1] = "AlarmSystem";

            sAllowedCombinations[74,0] = "TID_AlarmSystem_Intro_ANCH_ReservationRegardingAlarmTexts";
            sAllowedCombinations[74,1] = "AlarmSystem";

            // Rows 75 to 77 hold three anchors of TID_Container_handling_mode, and no row holds
            // the bare topic ID. So CheckCombination("AlarmSystem", "TID_Container_handling_mode")
            // compares all 727 bookmarks and returns false, while each of the three anchored IDs
            // is accepted.
            sAllowedCombinations[75,0] = "TID_Container_handling_mode_ANCH_ChangingMode";
            sAllowedCombinations[75,1] = "AlarmSystem";

            sAllowedCombinations[76,0] = "TID_Container_handling_mode_ANCH_ModeIndication";
            sAllowedCombinations[76,1] = "AlarmSystem";

            sAllowedCombinations[77,0] = "TID_Container_handling_mode_ANCH_Overview";
            sAllowedCombinations[77,1] = "AlarmSystem";

            // TID_LossOfPower_Alarm, rows 78 to 85, has seven anchors. Length does not change how
            // an ID is matched. A long anchor such as HandlingDeliberateDisconnectsInTerminals
            // must agree in every character, and one that differs only in its last letter still
            // fails.
            sAllowedCombinations[78,0] = "TID_LossOfPower_Alarm";
            sAllowedCombinations[78,1] = "AlarmSystem";

            sAllowedCombinations[79,0] = "TID_LossOfPower_Alarm_ANCH_ConfigureLossOfPowerSurveillance";
            sAllowedCombinations[79,1] = "AlarmSystem";

            sAllowedCombinations[80,0] = "TID_LossOfPower_Alarm_ANCH_HandlingDeliberateDisconnectsInTerminals";
            sAllowedCombinations[80,1] = "AlarmSystem";

            sAllowedCombinations[81,0] = "TID_LossOfPower_Alarm_ANCH_HandlingDeliberateDisconnectsOnShips";
            sAllowedCombinations[81,1] = "AlarmSystem";

            sAllowedCombinations[82,0] = "TID_LossOfPower_Alarm_ANCH_HowLossOfPowerDetectionWorks";
            sAllowedCombinations[82,1] = "AlarmSystem";

            sAllowedCombinations[83,0] = "TID_LossOfPower_Alarm_ANCH_HowToAvoidAlarmOnDeliberateDisconnect";
            sAllowedCombinations[83,1] = "AlarmSystem";

            sAllowedCombinations[84,0] = "TID_LossOfPower_Alarm_ANCH_Limitations";
            sAllowedCombinations[84,1] = "AlarmSystem";

            sAllowedCombinations[85,0] = "TID_LossOfPower_Alarm_ANCH_Overview";
            sAllowedCombinations[85,1] = "AlarmSystem";

            // Rows 86 to 88 are TID_Special_reefers and two anchors. Trace:
            // "TID_Special_reefers_ANCH_Overview" with file "AlarmSystem" matches at row 87 after
            // 88 bookmark comparisons. The lower-case reefers must be given exactly as written.
            sAllowedCombinations[86,0] = "TID_Special_reefers";
            sAllowedCombinations[86,1] = "AlarmSystem";

            sAllowedCombinations[87,0] = "TID_Special_reefers_ANCH_Overview";
            sAllowedCombinations[87,1] = "AlarmSystem";

            sAllowedCombinations[88,0] = "TID_Special_reefers_ANCH_SelectingSpecialReefer";
            sAllowedCombinations[88,1] = "AlarmSystem";

            // Rows 89 to 92 end the AlarmSystem block with TID_UserGeneratedAlarm. Row 93 switches
            // column 1 to "ContainerSummary". An ID from the alarm block paired with
            // "ContainerSummary" finds its row, fails the file test there, scans to the end and
            // returns false.
            sAllowedCombinations[89,0] = "TID_UserGeneratedAlarm";
            sAllowedCombinations[89,1] = "AlarmSystem";

            sAllowedCombinations[90,0] = "TID_UserGeneratedAlarm_ANCH_CreatingUserAlarm";
            sAllowedCombinations[90,1] = "AlarmSystem";

            sAllowedCombinations[91,0] = "TID_UserGeneratedAlarm_ANCH_Overview";
            sAllowedCombinations[91,1] = "AlarmSystem";

            sAllowedCombinations[92,0] = "TID_UserGeneratedAlarm_ANCH_RemovingUserAlarm";
            sAllowedCombinations[92,1] = "AlarmSystem";

            // Rows 93 to 134, 42 rows, belong to file "ContainerSummary". The topics here use two
            // name styles, ContainerSummary and ContSumm. Each row stands alone, so each form is
            // accepted only where it is spelled exactly as written in its own row.
            sAllowedCombinations[93,0] = "TID_ContainerSummary_Intro";
            sAllowedCombinations[93,1] = "ContainerSummary";

            sAllowedCombinations[94,0] = "TID_ContainerSummary_Intro_ANCH_BandsAndColumns";
            sAllowedCombinations[94,1] = "ContainerSummary";

            sAllowedCombinations[95,0] = "TID_ContainerSummary_Intro_ANCH_ColourCodesWithinList";
            sAllowedCombinations[95,1] = "ContainerSummary";

            sAllowedCombinations[96,0] = "TID_ContainerSummary_Intro_ANCH_Overview";
            sAllowedCombinations[96,1] = "ContainerSummary";

            sAllowedCombinations[97,0] = "TID_ContainerSummary_Intro_ANCH_StandardPredefinedAndUserdefinedLists";
            sAllowedCombinations[97,1] = "ContainerSummary";

            // TID_ContSumm_columns, rows 98 to 102, is a topic separate from
            // TID_ContainerSummary_Intro. An anchor such as AlarmIndicationColumn is accepted only
            // with the ContSumm_columns topic part in front of it.
            sAllowedCombinations[98,0] = "TID_ContSumm_columns";
            sAllowedCombinations[98,1] = "ContainerSummary";

            sAllowedCombinations[99,0] = "TID_ContSumm_columns_ANCH_AlarmIndicationColumn";
            sAllowedCombinations[99,1] = "ContainerSummary";

            sAllowedCombinations[100,0] = "TID_ContSumm_columns_ANCH_BaseStatusIndicationColumn";
            sAllowedCombinations[100,1] = "ContainerSummary";

            sAllowedCombinations[101,0] = "TID_ContSumm_columns_ANCH_ColumnSpecifications";
            sAllowedCombinations[101,1] = "ContainerSummary";

            sAllowedCombinations[102,0] = "TID_ContSumm_columns_ANCH_Overview";
            sAllowedCombinations[102,1] = "ContainerSummary";

            // Rows 103 to 109 list seven anchors of TID_HowToUseFilterBuilder without a bare topic
            // row. Only these seven anchored IDs are accepted for that topic, and the bare topic
            // ID costs a full scan and returns false.
            sAllowedCombinations[103,0] = "TID_HowToUseFilterBuilder_ANCH_ColumnNameSelection";
            sAllowedCombinations[103,1] = "ContainerSummary";

            sAllowedCombinations[104,0] = "TID_HowToUseFilterBuilder_ANCH_CombinationTypes";
            sAllowedCombinations[104,1] = "ContainerSummary";

            sAllowedCombinations[105,0] = "TID_HowToUseFilterBuilder_ANCH_CriterionSelection";
            sAllowedCombinations[105,1] = "ContainerSummary";

            sAllowedCombinations[106,0] = "TID_HowToUseFilterBuilder_ANCH_Examples";
            sAllowedCombinations[106,1] = "ContainerSummary";

            sAllowedCombinations[107,0] = "TID_HowToUseFilterBuilder_ANCH_OtherHints";
            sAllowedCombinations[107,1] = "ContainerSummary";

            sAllowedCombinations[108,0] = "TID_HowToUseFilterBuilder_ANCH_Overview";
            sAllowedCombinations[108,1] = "ContainerSummary";

            sAllowedCombinations[109,0] = "TID_HowToUseFilterBuilder_ANCH_ParameterSelection";
            sAllowedCombinations[109,1] = "ContainerSummary";

            // TID_Setting_up_a_Sorting_Filter, rows 110 to 116, includes the numbered anchors
            // CustomisingSortingFilter1 to CustomisingSortingFilter3. Each is its own row, as with
            // the Purpose anchors in the Main block, and no other number is accepted.
            sAllowedCombinations[110,0] = "TID_Setting_up_a_Sorting_Filter";
            sAllowedCombinations[110,1] = "ContainerSummary";

            sAllowedCombinations[111,0] = "TID_Setting_up_a_Sorting_Filter_ANCH_CustomisingSortingFilter1";
            sAllowedCombinations[111,1] = "ContainerSummary";

            sAllowedCombinations[112,0] = "TID_Setting_up_a_Sorting_Filter_ANCH_CustomisingSortingFilter2";
            sAllowedCombinations[112,1] = "ContainerSummary";

            sAllowedCombinations[113,0] = "TID_Setting_up_a_Sorting_Filter_ANCH_CustomisingSortingFilter3";
            sAllowedCombinations[113,1] = "ContainerSummary";

            sAllowedCombinations[114,0] = "TID_Setting_up_a_Sorting_Filter_ANCH_FilterStatusBar";
            sAllowedCombinations[114,1] = "ContainerSummary";

            sAllowedCombinations[115,0] = "TID_Setting_up_a_Sorting_Filter_ANCH_InitiallySelectingSortingFilter";
            sAllowedCombinations[115,1] = "ContainerSummary";

            sAllowedCombinations[116,0] = "TID_Setting_up_a_Sorting_Filter_ANCH_Overview";
            sAllowedCombinations[116,1] = "ContainerSummary";

            // Rows 117 to 124 list TID_Setting_up_Container_Summary. Anchors such as
            // InstallingPredefinedCONT_SUMM mix upper-case words into mixed-case text. The ordinal
            // comparison takes them literally, so case in these parts must match as well.
            sAllowedCombinations[117,0] = "TID_Setting_up_Container_Summary";
            sAllowedCombinations[117,1] = "ContainerSummary";

            sAllowedCombinations[118,0] = "TID_Setting_up_Container_Summary_ANCH_InstallingPredefinedCONT_SUMM";
            sAllowedCombinations[118,1] = "ContainerSummary";

            sAllowedCombinations[119,0] = "TID_Setting_up_Container_Summary_ANCH_OverallProcedure";
            sAllowedCombinations[119,1] = "ContainerSummary";

            sAllowedCombinations[120,0] = "TID_Setting_up_Container_Summary_ANCH_Overview";
            sAllowedCombinations[120,1] = "ContainerSummary";

            sAllowedCombinations[121,0] = "TID_Setting_up_Container_Summary_ANCH_SelectingColumnOrder";
            sAllowedCombinations[121,1] = "ContainerSummary";

            sAllowedCombinations[122,0] = "TID_Setting_up_Container_Summary_ANCH_SelectingColumns";
            sAllowedCombinations[122,1] = "ContainerSummary";

            sAllowedCombinations[123,0] = "TID_Setting_up_Container_Summary_ANCH_SelectingName";
            sAllowedCombinations[123,1] = "ContainerSummary";

            sAllowedCombinations[124,0] = "TID_Setting_up_Container_Summary_ANCH_SortingTheContainers";
            sAllowedCombinations[124,1] = "ContainerSummary";

            // TID_Using_the_Container_Summary, rows 125 to 134, closes this block with nine
            // anchors. Cost example: a hit at row 134 needs 135 bookmark comparisons. The same
            // bookmark with a wrong file fails the file test there and scans to the end, 727
            // bookmark comparisons in all.
            sAllowedCombinations[125,0] = "TID_Using_the_Container_Summary";
            sAllowedCombinations[125,1] = "ContainerSummary";

            sAllowedCombinations[126,0] = "TID_Using_the_Container_Summary_ANCH_ChangingColumnWidths";
            sAllowedCombinations[126,1] = "ContainerSummary";

            sAllowedCombinations[127,0] = "TID_Using_the_Container_Summary_ANCH_FindingContainers";
            sAllowedCombinations[127,1] = "ContainerSummary";

            sAllowedCombinations[128,0] = "TID_Using_the_Container_Summary_ANCH_LockedOrUnlockedCONT_SUMM";
            sAllowedCombinations[128,1] = "ContainerSummary";

            sAllowedCombinations[129,0] = "TID_Using_the_Container_Summary_ANCH_MakingChangesToCONT_SUMM";
            sAllowedCombinations[129,1] = "ContainerSummary";

            sAllowedCombinations[130,0] = "TID_Using_the_Container_Summary_ANCH_Opening_ContSumm";
            sAllowedCombinations[130,1] = "ContainerSummary";

            sAllowedCombinations[131,0] = "TID_Using_the_Container_Summary_ANCH_OperatingSelectedContainer";
            sAllowedCombinations[131,1] = "ContainerSummary";

            sAllowedCombinations[132,0] = "TID_Using_the_Container_Summary_ANCH_OperatingTheCONT_SUMM";
            sAllowedCombinations[132,1] = "ContainerSummary";

            sAllowedCombinations[133,0] = "TID_Using_the_Container_Summary_ANCH_SelectingOrderOfContainers";
            sAllowedCombinations[133,1] = "ContainerSummary";

            sAllowedCombinations[134,0] = "TID_Using_the_Container_Summary_ANCH_SelectingSortingFilter";
            sAllowedCombinations[134,1] = "ContainerSummary";

            // Rows 135 to 168, 34 rows, belong to file "ContainerPlan". The two generator topics,
            // _Ship and _Terminal, keep separate anchor lists. Suffixes appear in both lists:
            // InvokingContainerPlanGenerator, Overview, Procedure, SaveTheContainerPlan and
            // ViewingTheResult. Each full ID is still its own row.
            sAllowedCombinations[135,0] = "TID_Container_Plan_Generator_Ship";
            sAllowedCombinations[135,1] = "ContainerPlan";

            sAllowedCombinations[136,0] = "TID_Container_Plan_Generator_Ship_ANCH_ContainerButsideBasicBay";
            sAllowedCombinations[136,1] = "ContainerPlan";

            sAllowedCombinations[137,0] = "TID_Container_Plan_Generator_Ship_ANCH_ContainerOnDisabledLocation";
            sAllowedCombinations[137,1] = "ContainerPlan";

            sAllowedCombinations[138,0] = "TID_Container_Plan_Generator_Ship_ANCH_EnabledAndDisabledLocations";
            sAllowedCombinations[138,1] = "ContainerPlan";

            sAllowedCombinations[139,0] = "TID_Container_Plan_Generator_Ship_ANCH_InvokingContainerPlanGenerator";
            sAllowedCombinations[139,1] = "ContainerPlan";

            sAllowedCombinations[140,0] = "TID_Container_Plan_Generator_Ship_ANCH_Overview";
            sAllowedCombinations[140,1] = "ContainerPlan";

            sAllowedCombinations[141,0] = "TID_Container_Plan_Generator_Ship_ANCH_Procedure";
            sAllowedCombinations[141,1] = "ContainerPlan";

            sAllowedCombinations[142,0] = "TID_Container_Plan_Generator_Ship_ANCH_SaveTheContainerPlan";
            sAllowedCombinations[142,1] = "ContainerPlan";

            sAllowedCombinations[143,0] = "TID_Container_Plan_Generator_Ship_ANCH_ViewingTheResult";
            sAllowedCombinations[143,1] = "ContainerPlan";

            // The _Terminal topic has five anchors, against eight for _Ship. An anchor found only
            // under _Ship, such as EnabledAndDisabledLocations, returns false when it is given
            // with the _Terminal topic part, because no row holds that combined string.
            sAllowedCombinations[144,0] = "TID_Container_Plan_Generator_Terminal";
            sAllowedCombinations[144,1] = "ContainerPlan";

            sAllowedCombinations[145,0] = "TID_Container_Plan_Generator_Terminal_ANCH_InvokingContainerPlanGenerator";
            sAllowedCombinations[145,1] = "ContainerPlan";

            sAllowedCombinations[146,0] = "TID_Container_Plan_Generator_Terminal_ANCH_Overview";
            sAllowedCombinations[146,1] = "ContainerPlan";

            sAllowedCombinations[147,0] = "TID_Container_Plan_Generator_Terminal_ANCH_Procedure";
            sAllowedCombinations[147,1] = "ContainerPlan";

            sAllowedCombinations[148,0] = "TID_Container_Plan_Generator_Terminal_ANCH_SaveTheContainerPlan";
            sAllowedCombinations[148,1] = "ContainerPlan";

            sAllowedCombinations[149,0] = "TID_Container_Plan_Generator_Terminal_ANCH_ViewingTheResult";
            sAllowedCombinations[149,1] = "ContainerPlan";

            // TID_ContainerPlan_Intro, rows 150 to 154, has both Overview and OverviewZoomLevel
            // anchors. == compares whole strings, so one ID being a prefix of another causes no
            // false match: each lookup finds only its own row.
            sAllowedCombinations[150,0] = "TID_ContainerPlan_Intro";
            sAllowedCombinations[150,1] = "ContainerPlan";

            sAllowedCombinations[151,0] = "TID_ContainerPlan_Intro_ANCH_ContainerPlanTooltip";
            sAllowedCombinations[151,1] = "ContainerPlan";

            sAllowedCombinations[152,0] = "TID_ContainerPlan_Intro_ANCH_DetailZoomLevel";
            sAllowedCombinations[152,1] = "ContainerPlan";

            sAllowedCombinations[153,0] = "TID_ContainerPlan_Intro_ANCH_Overview";
            sAllowedCombinations[153,1] = "ContainerPlan";

            sAllowedCombinations[154,0] = "TID_ContainerPlan_Intro_ANCH_OverviewZoomLevel";
            sAllowedCombinations[154,1] = "ContainerPlan";

            sAllowedCombinations[155,0] = "TID_ContPlan_indications";
            sAllowedCombinations[155,1] = "ContainerPlan";

            sAllowedCombinations[156,0] = "TID_ContPlan_indications_ANCH_Legend";
            sAllowedCombinations[156,1] = "ContainerPlan";

            sAllowedCombinations[157,0] = "TID_ContPlan_indications_ANCH_Overview";
            sAllowedCombinations[157,1] = "ContainerPlan";

            sAllowedCombinations[158,0] = "TID_ContPlan_indications_ANCH_TextIndications";
            sAllowedCombinations[158,1] = "ContainerPlan";

            // Rows 159 to 164 list TID_Editing_the_Container_Plan and five anchors, written with
            // underscores between words. TID_ContPlan_indications, rows 155 to 158, uses an
            // abbreviation instead, and both spellings are accepted in this one block.
            sAllowedCombinations[159,0] = "TID_Editing_the_Container_Plan";
            sAllowedCombinations[159,1] = "ContainerPlan";

            sAllowedCombinations[160,0] = "TID_Editing_the_Container_Plan_ANCH_EnablingAndDisablingLocations";
            sAllowedCombinations[160,1] = "ContainerPlan";

            sAllowedCombinations[161,0] = "TID_Editing_the_Container_Plan_ANCH_Exceptions";
            sAllowedCombinations[161,1] = "ContainerPlan";

            sAllowedCombinations[162,0] = "TID_Editing_the_Container_Plan_ANCH_HowToEditContainerPlan";
            sAllowedCombinations[162,1] = "ContainerPlan";

            sAllowedCombinations[163,0] = "TID_Editing_the_Container_Plan_ANCH_Overview";
            sAllowedCombinations[163,1] = "ContainerPlan";

            sAllowedCombinations[164,0] = "TID_Editing_the_Container_Plan_ANCH_TooltipInEditMode";
            sAllowedCombinations[164,1] = "ContainerPlan";

            // Rows 165 to 168 end the ContainerPlan block. Anchor OperatingSelectedContainer also
            // appears at row 131 under TID_Using_the_Container_Summary. Each full ID is tied to
            // the file in its own row, so pairing either ID with the other's file returns false.
            sAllowedCombinations[165,0] = "TID_Using_the_Container_Plan";
            sAllowedCombinations[165,1] = "ContainerPlan";

            sAllowedCombinations[166,0] = "TID_Using_the_Container_Plan_ANCH_Opening_ContPlan";
            sAllowedCombinations[166,1] = "ContainerPlan";

            sAllowedCombinations[167,0] = "TID_Using_the_Container_Plan_ANCH_OperatingSelectedContainer";
            sAllowedCombinations[167,1] = "ContainerPlan";

            sAllowedCombinations[168,0] = "TID_Using_the_Container_Plan_ANCH_ZoomingCONTAINER_PLAN";
            sAllowedCombinations[168,1] = "ContainerPlan";

            // Rows 169 to 225, 57 rows, belong to file "ContainerDetails". Trace:
            // CheckCombination("ContainerDetails", "TID_ChangeContainerIDoperation") matches at
            // row 169, confirms the file and returns true after 170 bookmark comparisons.
            sAllowedCombinations[169,0] = "TID_ChangeContainerIDoperation";
            sAllowedCombinations[169,1] = "ContainerDetails";

            sAllowedCombinations[170,0] = "TID_ChangeContainerIDoperation_ANCH_CommunicationKeyChange";
            sAllowedCombinations[170,1] = "ContainerDetails";

            sAllowedCombinations[171,0] = "TID_ChangeContainerIDoperation_ANCH_GreatestCautionNeeded";
            sAllowedCombinations[171,1] = "ContainerDetails";

            sAllowedCombinations[172,0] = "TID_ChangeContainerIDoperation_ANCH_HowToChangeTheID";
            sAllowedCombinations[172,1] = "ContainerDetails";

            sAllowedCombinations[173,0] = "TID_ChangeContainerIDoperation_ANCH_Overview";
            sAllowedCombinations[173,1] = "ContainerDetails";

            sAllowedCombinations[174,0] = "TID_ChangeContainerIDoperation_ANCH_UnwantedSituations";
            sAllowedCombinations[174,1] = "ContainerDetails";

            sAllowedCombinations[175,0] = "TID_ChangeContainerIDoperation_ANCH_WhatHappensWhenChangingID";
            sAllowedCombinations[175,1] = "ContainerDetails";

            // TID_ContainerDetails_Intro, rows 176 to 180, has four anchors. The file name and
            // this topic share text, but they are compared against different arguments. The plain
            // string "ContainerDetails" given as a bookmark matches no row.
            sAllowedCombinations[176,0] = "TID_ContainerDetails_Intro";
            sAllowedCombinations[176,1] = "ContainerDetails";

            sAllowedCombinations[177,0] = "TID_ContainerDetails_Intro_ANCH_ContainerConnectionTypes";
            sAllowedCombinations[177,1] = "ContainerDetails";

            sAllowedCombinations[178,0] = "TID_ContainerDetails_Intro_ANCH_ErrorCodes";
            sAllowedCombinations[178,1] = "ContainerDetails";

            sAllowedCombinations[179,0] = "TID_ContainerDetails_Intro_ANCH_LocatingContainerDetails";
            sAllowedCombinations[179,1] = "ContainerDetails";

            sAllowedCombinations[180,0] = "TID_ContainerDetails_Intro_ANCH_Overview";
            sAllowedCombinations[180,1] = "ContainerDetails";

            sAllowedCombinations[181,0] = "TID_ContItem_indications";
            sAllowedCombinations[181,1] = "ContainerDetails";

            sAllowedCombinations[182,0] = "TID_ContItem_indications_ANCH_Legend";
            sAllowedCombinations[182,1] = "ContainerDetails";

            sAllowedCombinations[183,0] = "TID_ContItem_indications_ANCH_Overview";
            sAllowedCombinations[183,1] = "ContainerDetails";

            // Rows 184 to 186 cover TID_MeasurementResolution with two anchors, and rows 187 to
            // 193 cover TID_RemoteOperations with six. Anchor
            // IndicationOfRemoteOperationInCONTAINER_ITEM keeps an upper-case part that must be
            // matched exactly.
            sAllowedCombinations[184,0] = "TID_MeasurementResolution";
            sAllowedCombinations[184,1] = "ContainerDetails";

            sAllowedCombinations[185,0] = "TID_MeasurementResolution_ANCH_Overview";
            sAllowedCombinations[185,1] = "ContainerDetails";

            sAllowedCombinations[186,0] = "TID_MeasurementResolution_ANCH_TemperatureResolutionExample";
            sAllowedCombinations[186,1] = "ContainerDetails";

            sAllowedCombinations[187,0] = "TID_RemoteOperations";
            sAllowedCombinations[187,1] = "ContainerDetails";

            sAllowedCombinations[188,0] = "TID_RemoteOperations_ANCH_HowRemoteOperationGenerallyWorks";
            sAllowedCombinations[188,1] = "ContainerDetails";

            sAllowedCombinations[189,0] = "TID_RemoteOperations_ANCH_HowRemoteOperationIsCarriedOut";
            sAllowedCombinations[189,1] = "ContainerDetails";

            sAllowedCombinations[190,0] = "TID_RemoteOperations_ANCH_IndicationOfRemoteOperationInCONTAINER_ITEM";
            sAllowedCombinations[190,1] = "ContainerDetails";

            sAllowedCombinations[191,0] = "TID_RemoteOperations_ANCH_IndicationOfRemoteOperationInSidePanel";
            sAllowedCombinations[191,1] = "ContainerDetails";

            sAllowedCombinations[192,0] = "TID_RemoteOperations_ANCH_Overview";
            sAllowedCombinations[192,1] = "ContainerDetails";

            sAllowedCombinations[193,0] = "TID_RemoteOperations_ANCH_RemoteOperationFailureAlarm";
            sAllowedCombinations[193,1] = "ContainerDetails";

            // Rows 194 to 220 hold the TID_Subpage_ topics: Alarms, Communication, Data, Events,
            // Operations and Summary. Communication and Data both carry DataFieldColours and
            // DataFieldDescriptions anchors, and the topic part keeps them apart as four separate
            // rows.
            sAllowedCombinations[194,0] = "TID_Subpage_Alarms";
            sAllowedCombinations[194,1] = "ContainerDetails";

            sAllowedCombinations[195,0] = "TID_Subpage_Alarms_ANCH_ColumnsInContainerAlarmSummary";
            sAllowedCombinations[195,1] = "ContainerDetails";

            sAllowedCombinations[196,0] = "TID_Subpage_Alarms_ANCH_Overview";
            sAllowedCombinations[196,1] = "ContainerDetails";

            sAllowedCombinations[197,0] = "TID_Subpage_Communication";
            sAllowedCombinations[197,1] = "ContainerDetails";

            sAllowedCombinations[198,0] = "TID_Subpage_Communication_ANCH_DataFieldColours";
            sAllowedCombinations[198,1] = "ContainerDetails";

            sAllowedCombinations[199,0] = "TID_Subpage_Communication_ANCH_DataFieldDescriptions";
            sAllowedCombinations[199,1] = "ContainerDetails";

            sAllowedCombinations[200,0] = "TID_Subpage_Communication_ANCH_Overview";
            sAllowedCombinations[200,1] = "ContainerDetails";

            sAllowedCombinations[201,0] = "TID_Subpage_Data";
            sAllowedCombinations[201,1] = "ContainerDetails";

            sAllowedCombinations[202,0] = "TID_Subpage_Data_ANCH_DataFieldColours";
            sAllowedCombinations[202,1] = "ContainerDetails";

            sAllowedCombinations[203,0] = "TID_Subpage_Data_ANCH_DataFieldDescriptions";
            sAllowedCombinations[203,1] = "ContainerDetails";

            sAllowedCombinations[204,0] = "TID_Subpage_Data_ANCH_Overview";
            sAllowedCombinations[204,1] = "ContainerDetails";

            sAllowedCombinations[205,0] = "TID_Subpage_Events";
            sAllowedCombinations[205,1] = "ContainerDetails";

            sAllowedCombinations[206,0] = "TID_Subpage_Events_ANCH_CommentsToContainerEventLog";
            sAllowedCombinations[206,1] = "ContainerDetails";

            sAllowedCombinations[207,0] = "TID_Subpage_Events_ANCH_Overview";
            sAllowedCombinations[207,1] = "ContainerDetails";

            sAllowedCombinations[208,0] = "TID_Subpage_Operations";
            sAllowedCombinations[208,1] = "ContainerDetails";

            // Anchor ChangeContainerID under TID_Subpage_Operations, row 209, differs from the
            // topic TID_ChangeContainerIDoperation at row 169. Both are accepted with
            // "ContainerDetails", each as its own string.
            sAllowedCombinations[209,0] = "TID_Subpage_Operations_ANCH_ChangeContainerID";
            sAllowedCombinations[209,1] = "ContainerDetails";

            sAllowedCombinations[210,0] = "TID_Subpage_Operations_ANCH_ChangingAsetpoint";
            sAllowedCombinations[210,1] = "ContainerDetails";

            sAllowedCombinations[211,0] = "TID_Subpage_Operations_ANCH_DeleteContainerRecord";
            sAllowedCombinations[211,1] = "ContainerDetails";

            sAllowedCombinations[212,0] = "TID_Subpage_Operations_ANCH_Overview";
            sAllowedCombinations[212,1] = "ContainerDetails";

            sAllowedCombinations[213,0] = "TID_Subpage_Operations_ANCH_RefreshNow";
            sAllowedCombinations[213,1] = "ContainerDetails";

            sAllowedCombinations[214,0] = "TID_Subpage_Operations_ANCH_StartDefrost";
            sAllowedCombinations[214,1] = "ContainerDetails";

            sAllowedCombinations[215,0] = "TID_Subpage_Summary";
            sAllowedCombinations[215,1] = "ContainerDetails";

            // TID_Subpage_Summary, rows 215 to 220, includes anchor HISTORIC_TABULAR_VIEW in upper
            // case. The Historics block lists a topic TID_HistoricTabularView, but the lookup
            // treats the two as unrelated strings in different files.
            sAllowedCombinations[216,0] = "TID_Subpage_Summary_ANCH_HISTORIC_TABULAR_VIEW";
            sAllowedCombinations[216,1] = "ContainerDetails";

            sAllowedCombinations[217,0] = "TID_Subpage_Summary_ANCH_OperationsArea";
            sAllowedCombinations[217,1] = "ContainerDetails";

            sAllowedCombinations[218,0] = "TID_Subpage_Summary_ANCH_Overview";
            sAllowedCombinations[218,1] = "ContainerDetails";

            sAllowedCombinations[219,0] = "TID_Subpage_Summary_ANCH_SetpointArea";
            sAllowedCombinations[219,1] = "ContainerDetails";

            sAllowedCombinations[220,0] = "TID_Subpage_Summary_ANCH_TheLoadDataArea";
            sAllowedCombinations[220,1] = "ContainerDetails";

            // Rows 221 to 225 end the ContainerDetails block with TID_Using_Container_Details and
            // four anchors. Row 226 starts "DigitalIO", so IDs from here on pair with that file
            // until column 1 changes again.
            sAllowedCombinations[221,0] = "TID_Using_Container_Details";
            sAllowedCombinations[221,1] = "ContainerDetails";

            sAllowedCombinations[222,0] = "TID_Using_Container_Details_ANCH_EditableFieldsInCONTAINER_DETAILS";
            sAllowedCombinations[222,1] = "ContainerDetails";

            sAllowedCombinations[223,0] = "TID_Using_Container_Details_ANCH_IdentificationField";
            sAllowedCombinations[223,1] = "ContainerDetails";

            sAllowedCombinations[224,0] = "TID_Using_Container_Details_ANCH_MinimisingRestoringContainerDetails";
            sAllowedCombinations[224,1] = "ContainerDetails";

            sAllowedCombinations[225,0] = "TID_Using_Container_Details_ANCH_Using_the_tabs";
            sAllowedCombinations[225,1] = "ContainerDetails";

            // Rows 226 to 233, 8 rows, belong to file "DigitalIO", the smallest block. Trace:
            // CheckCombination("DigitalIO", "TID_DigitalIOviewer_ANCH_Overview") matches at row
            // 233 after 234 bookmark comparisons.
            sAllowedCombinations[226,0] = "TID_DigitalIO_Intro";
            sAllowedCombinations[226,1] = "DigitalIO";

            sAllowedCombinations[227,0] = "TID_DigitalIO_Intro_ANCH_DigitalInputs";
            sAllowedCombinations[227,1] = "DigitalIO";

            sAllowedCombinations[228,0] = "TID_DigitalIO_Intro_ANCH_DigitalOutputs";
            sAllowedCombinations[228,1] = "DigitalIO";

            sAllowedCombinations[229,0] = "TID_DigitalIO_Intro_ANCH_Overview";
            sAllowedCombinations[229,1] = "DigitalIO";

            // TID_DigitalIOviewer is a topic separate from TID_DigitalIO_Intro, with viewer joined
            // on without an underscore. A lookup written TID_DigitalIO_viewer matches no row and
            // returns false.
            sAllowedCombinations[230,0] = "TID_DigitalIOviewer";
            sAllowedCombinations[230,1] = "DigitalIO";

            sAllowedCombinations[231,0] = "TID_DigitalIOviewer_ANCH_DescriptionDigitalIOviewer";
            sAllowedCombinations[231,1] = "DigitalIO";

            sAllowedCombinations[232,0] = "TID_DigitalIOviewer_ANCH_OpeningTheDigitalIOviewer";
            sAllowedCombinations[232,1] = "DigitalIO";

            sAllowedCombinations[233,0] = "TID_DigitalIOviewer_ANCH_Overview";
            sAllowedCombinations[233,1] = "DigitalIO";

            // Rows 234 to 247, 14 rows, list file "PrintAndExport". TID_AutoPrintExport and
            // TID_PrintAndExport_Intro word their topics differently. Only the exact strings
            // written here are accepted, so the two spellings cannot stand in for each other.
            sAllowedCombinations[234,0] = "TID_AutoPrintExport";
            sAllowedCombinations[234,1] = "PrintAndExport";

            sAllowedCombinations[235,0] = "TID_AutoPrintExport_ANCH_AutomaticPrintExportAdministrator";
            sAllowedCombinations[235,1] = "PrintAndExport";

            sAllowedCombinations[236,0] = "TID_AutoPrintExport_ANCH_AutomaticPrintExportEditor";
            sAllowedCombinations[236,1] = "PrintAndExport";

            sAllowedCombinations[237,0] = "TID_AutoPrintExport_ANCH_AutomaticPrintExportJobDataFields";
            sAllowedCombinations[237,1] = "PrintAndExport";

            sAllowedCombinations[238,0] = "TID_AutoPrintExport_ANCH_Overview";
            sAllowedCombinations[238,1] = "PrintAndExport";

            sAllowedCombinations[239,0] = "TID_AutoPrintExport_ANCH_TheBackgroundScheduler";
            sAllowedCombinations[239,1] = "PrintAndExport";

            sAllowedCombinations[240,0] = "TID_PrintAndExport_Intro";
            sAllowedCombinations[240,1] = "PrintAndExport";

            sAllowedCombinations[241,0] = "TID_PrintAndExport_Intro_ANCH_Overview";
            sAllowedCombinations[241,1] = "PrintAndExport";

            sAllowedCombinations[242,0] = "TID_PrintAndExport_Intro_ANCH_Procedure";
            sAllowedCombinations[242,1] = "PrintAndExport";

            // Rows 243 to 247 cover TID_PrintPreview. Its anchors contain upper-case parts such as
            // PRINT_PREVIEW, compared case-sensitively like every other character.
            sAllowedCombinations[243,0] = "TID_PrintPreview";
            sAllowedCombinations[243,1] = "PrintAndExport";

            sAllowedCombinations[244,0] = "TID_PrintPreview_ANCH_ExportThePRINT_PREVIEW";
            sAllowedCombinations[244,1] = "PrintAndExport";

            sAllowedCombinations[245,0] = "TID_PrintPreview_ANCH_ManipulateThePRINT_PREVIEW";
            sAllowedCombinations[245,1] = "PrintAndExport";

            sAllowedCombinations[246,0] = "TID_PrintPreview_ANCH_Overview";
            sAllowedCombinations[246,1] = "PrintAndExport";

            sAllowedCombinations[247,0] = "TID_PrintPreview_ANCH_PrintThePreview";
            sAllowedCombinations[247,1] = "PrintAndExport";

            // Rows 248 to 289, 42 rows, list file "Historics". Trace:
            // CheckCombination("Historics", "TID_Container_trend_ANCH_Zooming") reaches row 259
            // and returns true after 260 bookmark comparisons.
            sAllowedCombinations[248,0] = "TID_Container_History_Entry";
            sAllowedCombinations[248,1] = "Historics";

            sAllowedCombinations[249,0] = "TID_Container_History_Entry_ANCH_HowToSelect";
            sAllowedCombinations[249,1] = "Historics";

            sAllowedCombinations[250,0] = "TID_Container_History_Entry_ANCH_Overview";
            sAllowedCombinations[250,1] = "Historics";

            // TID_Container_trend, rows 251 to 259, has eight anchors. The lower-case trend must
            // be given as written, so TID_Container_Trend fails at every row and the call returns
            // false.
            sAllowedCombinations[251,0] = "TID_Container_trend";
            sAllowedCombinations[251,1] = "Historics";

            sAllowedCombinations[252,0] = "TID_Container_trend_ANCH_OpeningContainerTrend";
            sAllowedCombinations[252,1] = "Historics";

            sAllowedCombinations[253,0] = "TID_Container_trend_ANCH_Overview";
            sAllowedCombinations[253,1] = "Historics";

            sAllowedCombinations[254,0] = "TID_Container_trend_ANCH_Scrolling";
            sAllowedCombinations[254,1] = "Historics";

            sAllowedCombinations[255,0] = "TID_Container_trend_ANCH_SelectingDataPoints";
            sAllowedCombinations[255,1] = "Historics";

            sAllowedCombinations[256,0] = "TID_Container_trend_ANCH_UnderstandingContainerTrend";
            sAllowedCombinations[256,1] = "Historics";

            sAllowedCombinations[257,0] = "TID_Container_trend_ANCH_UnderstandingDots";
            sAllowedCombinations[257,1] = "Historics";

            sAllowedCombinations[258,0] = "TID_Container_trend_ANCH_ViewingOldLogFiles";
            sAllowedCombinations[258,1] = "Historics";

            sAllowedCombinations[259,0] = "TID_Container_trend_ANCH_Zooming";
            sAllowedCombinations[259,1] = "Historics";

            // TID_Event_list, rows 260 to 269, has nine anchors. TID_Event_logging, rows 270 to
            // 273, is a separate topic with its own Overview anchor. The two share a leading
            // Event_ but cannot match each other, because the whole string is compared.
            sAllowedCombinations[260,0] = "TID_Event_list";
            sAllowedCombinations[260,1] = "Historics";

            sAllowedCombinations[261,0] = "TID_Event_list_ANCH_ColumnSpecifications";
            sAllowedCombinations[261,1] = "Historics";

            sAllowedCombinations[262,0] = "TID_Event_list_ANCH_EventScopes";
            sAllowedCombinations[262,1] = "Historics";

            sAllowedCombinations[263,0] = "TID_Event_list_ANCH_EventTypes";
            sAllowedCombinations[263,1] = "Historics";

            sAllowedCombinations[264,0] = "TID_Event_list_ANCH_FreezingTheList";
            sAllowedCombinations[264,1] = "Historics";

            sAllowedCombinations[265,0] = "TID_Event_list_ANCH_NumberOfRecords";
            sAllowedCombinations[265,1] = "Historics";

            sAllowedCombinations[266,0] = "TID_Event_list_ANCH_Opening_EventLog";
            sAllowedCombinations[266,1] = "Historics";

            sAllowedCombinations[267,0] = "TID_Event_list_ANCH_Overview";
            sAllowedCombinations[267,1] = "Historics";

            sAllowedCombinations[268,0] = "TID_Event_list_ANCH_SortingEvents";
            sAllowedCombinations[268,1] = "Historics";

            sAllowedCombinations[269,0] = "TID_Event_list_ANCH_TriggingTypes";
            sAllowedCombinations[269,1] = "Historics";

            sAllowedCombinations[270,0] = "TID_Event_logging";
            sAllowedCombinations[270,1] = "Historics";

            sAllowedCombinations[271,0] = "TID_Event_logging_ANCH_EventLogStorageHousekeeping";
            sAllowedCombinations[271,1] = "Historics";

            sAllowedCombinations[272,0] = "TID_Event_logging_ANCH_HowToUseEventLogging";
            sAllowedCombinations[272,1] = "Historics";

            sAllowedCombinations[273,0] = "TID_Event_logging_ANCH_Overview";
            sAllowedCombinations[273,1] = "Historics";

            // TID_Historics_Intro, rows 274 to 280, repeats the file name in its topic. The file
            // argument is still checked against column 1, so pairing this ID with any other file
            // fails.
            sAllowedCombinations[274,0] = "TID_Historics_Intro";
            sAllowedCombinations[274,1] = "Historics";

            sAllowedCombinations[275,0] = "TID_Historics_Intro_ANCH_DecidingArchivingDuration";
            sAllowedCombinations[275,1] = "Historics";

            sAllowedCombinations[276,0] = "TID_Historics_Intro_ANCH_DecidingLogFileLocation";
            sAllowedCombinations[276,1] = "Historics";

            sAllowedCombinations[277,0] = "TID_Historics_Intro_ANCH_DecidingNewCargoLimit";
            sAllowedCombinations[277,1] = "Historics";

            sAllowedCombinations[278,0] = "TID_Historics_Intro_ANCH_LogFilePhilosophy";
            sAllowedCombinations[278,1] = "Historics";

            sAllowedCombinations[279,0] = "TID_Historics_Intro_ANCH_Overview";
            sAllowedCombinations[279,1] = "Historics";

            sAllowedCombinations[280,0] = "TID_Historics_Intro_ANCH_PeriodicLoggingParameters";
            sAllowedCombinations[280,1] = "Historics";

            // Rows 281 to 285 cover TID_HistoricTabularView. Anchor Opening_HistoricTabView is
            // shortened differently from its topic, and each string is matched exactly as written.
            sAllowedCombinations[281,0] = "TID_HistoricTabularView";
            sAllowedCombinations[281,1] = "Historics";

            sAllowedCombinations[282,0] = "TID_HistoricTabularView_ANCH_ChangingTimeBase";
            sAllowedCombinations[282,1] = "Historics";

            sAllowedCombinations[283,0] = "TID_HistoricTabularView_ANCH_Opening_HistoricTabView";
            sAllowedCombinations[283,1] = "Historics";

            sAllowedCombinations[284,0] = "TID_HistoricTabularView_ANCH_Overview";
            sAllowedCombinations[284,1] = "Historics";

            sAllowedCombinations[285,0] = "TID_HistoricTabularView_ANCH_ScrollingTheList";
            sAllowedCombinations[285,1] = "Historics";

            // Rows 286 to 289 end the Historics block with TID_Periodic_logging and three anchors.
            // A lookup that misses every row, here or anywhere, still scans all 727 rows before
            // returning false.
            sAllowedCombinations[286,0] = "TID_Periodic_logging";
            sAllowedCombinations[286,1] = "Historics";

            sAllowedCombinations[287,0] = "TID_Periodic_logging_ANCH_HowPeriodicLoggingWorks";
            sAllowedCombinations[287,1] = "Historics";

            sAllowedCombinations[288,0] = "TID_Periodic_logging_ANCH_HowToUsePeriodicLogging";
            sAllowedCombinations[288,1] = "Historics";

            sAllowedCombinations[289,0] = "TID_Periodic_logging_ANCH_Overview";
            sAllowedCombinations[289,1] = "Historics";

            // Rows 290 to 322, 33 rows, list file "GMSdata". No topic name in this block contains
            // that file name. The file is a separate value that callers must supply correctly;
            // nothing derives it from the bookmark.
            sAllowedCombinations[290,0] = "TID_GALDALORLogInterface_Intro";
            sAllowedCombinations[290,1] = "GMSdata";

            sAllowedCombinations[291,0] = "TID_GALDALORLogInterface_Intro_ANCH_Background";
            sAllowedCombinations[291,1] = "GMSdata";

            sAllowedCombinations[292,0] = "TID_GALDALORLogInterface_Intro_ANCH_CheckingTheType";
            sAllowedCombinations[292,1] = "GMSdata";

            sAllowedCombinations[293,0] = "TID_GALDALORLogInterface_Intro_ANCH_TheDataTransferLink";
            sAllowedCombinations[293,1] = "GMSdata";

            sAllowedCombinations[294,0] = "TID_GALDALORLogInterface_Intro_ANCH_WhenIsUserInteractionRequired";
            sAllowedCombinations[294,1] = "GMSdata";

            // TID_GALDALORSetup, rows 295 to 300, has five anchors. Anchor GMSalarmSettings
            // resembles row 56's GMSalarmParameters under TID_AlarmOptionsSetup. They are
            // different strings, each accepted with its own file.
            sAllowedCombinations[295,0] = "TID_GALDALORSetup";
            sAllowedCombinations[295,1] = "GMSdata";

            sAllowedCombinations[296,0] = "TID_GALDALORSetup_ANCH_EmailServerSettings";
            sAllowedCombinations[296,1] = "GMSdata";

            sAllowedCombinations[297,0] = "TID_GALDALORSetup_ANCH_GMSalarmSettings";
            sAllowedCombinations[297,1] = "GMSdata";

            sAllowedCombinations[298,0] = "TID_GALDALORSetup_ANCH_MethodForExportingData";
            sAllowedCombinations[298,1] = "GMSdata";

            sAllowedCombinations[299,0] = "TID_GALDALORSetup_ANCH_Overview";
            sAllowedCombinations[299,1] = "GMSdata";

            sAllowedCombinations[300,0] = "TID_GALDALORSetup_ANCH_SelectingTheDriveAndFolder";
            sAllowedCombinations[300,1] = "GMSdata";

            // TID_Transferring_data_automatically_ships, rows 301 to 308, and
            // TID_Transferring_data_manually, rows 309 to 315, share anchor suffixes such as
            // EmailRegularity, OtherInformation and PrincipleSketch. Each combination is its own
            // row, so each must be listed to be accepted.
            sAllowedCombinations[301,0] = "TID_Transferring_data_automatically_ships";
            sAllowedCombinations[301,1] = "GMSdata";

            sAllowedCombinations[302,0] = "TID_Transferring_data_automatically_ships_ANCH_CustomersResponsibility";
            sAllowedCombinations[302,1] = "GMSdata";

            sAllowedCombinations[303,0] = "TID_Transferring_data_automatically_ships_ANCH_EmailRegularity";
            sAllowedCombinations[303,1] = "GMSdata";

            sAllowedCombinations[304,0] = "TID_Transferring_data_automatically_ships_ANCH_OtherInformation";
            sAllowedCombinations[304,1] = "GMSdata";

            sAllowedCombinations[305,0] = "TID_Transferring_data_automatically_ships_ANCH_Overview";
            sAllowedCombinations[305,1] = "GMSdata";

            sAllowedCombinations[306,0] = "TID_Transferring_data_automatically_ships_ANCH_PrincipleSketch";
            sAllowedCombinations[306,1] = "GMSdata";

            sAllowedCombinations[307,0] = "TID_Transferring_data_automatically_ships_ANCH_VALRERENServerFacts";
            sAllowedCombinations[307,1] = "GMSdata";

            sAllowedCombinations[308,0] = "TID_Transferring_data_automatically_ships_ANCH_REFCONsFileNaming";
            sAllowedCombinations[308,1] = "GMSdata";

            sAllowedCombinations[309,0] = "TID_Transferring_data_manually";
            sAllowedCombinations[309,1] = "GMSdata";

            sAllowedCombinations[310,0] = "TID_Transferring_data_manually_ANCH_EmailRegularity";
            sAllowedCombinations[310,1] = "GMSdata";

            sAllowedCombinations[311,0] = "TID_Transferring_data_manually_ANCH_OtherInformation";
            sAllowedCombinations[311,1] = "GMSdata";

            sAllowedCombinations[312,0] = "TID_Transferring_data_manually_ANCH_Overview";
            sAllowedCombinations[312,1] = "GMSdata";

            sAllowedCombinations[313,0] = "TID_Transferring_data_manually_ANCH_PrincipleSketch";
            sAllowedCombinations[313,1] = "GMSdata";

            sAllowedCombinations[314,0] = "TID_Transferring_data_manually_ANCH_ProcedureForDataTransfer";
            sAllowedCombinations[314,1] = "GMSdata";

            sAllowedCombinations[315,0] = "TID_Transferring_data_manually_ANCH_REFCONsFileNaming";
            sAllowedCombinations[315,1] = "GMSdata";

            // Rows 316 to 322 end this block with TID_TroubleShootingGALDALOR and six anchors. The
            // capital S in TroubleShooting here differs from Troubleshooting in
            // TID_ModemTroubleshooting_Intro, and the two spellings are not interchangeable.
            sAllowedCombinations[316,0] = "TID_TroubleShootingGALDALOR";
            sAllowedCombinations[316,1] = "GMSdata";

            sAllowedCombinations[317,0] = "TID_TroubleShootingGALDALOR_ANCH_CannotCreateOrDeleteFilesInLogFilesFolder";
            sAllowedCombinations[317,1] = "GMSdata";

            sAllowedCombinations[318,0] = "TID_TroubleShootingGALDALOR_ANCH_CouldNotSendGMSdataByEmail";
            sAllowedCombinations[318,1] = "GMSdata";

            sAllowedCombinations[319,0] = "TID_TroubleShootingGALDALOR_ANCH_CouldNotUploadToGMSbyWebService";
            sAllowedCombinations[319,1] = "GMSdata";

            sAllowedCombinations[320,0] = "TID_TroubleShootingGALDALOR_ANCH_GALDALOR_PLUGINwentOffline";
            sAllowedCombinations[320,1] = "GMSdata";

            sAllowedCombinations[321,0] = "TID_TroubleShootingGALDALOR_ANCH_GMSfileSendingHasStopped";
            sAllowedCombinations[321,1] = "GMSdata";

            sAllowedCombinations[322,0] = "TID_TroubleShootingGALDALOR_ANCH_Overview";
            sAllowedCombinations[322,1] = "GMSdata";

            // Rows 323 to 367, 45 rows, list file "LoadDataImport". Trace:
            // CheckCombination("LoadDataImport", "TID_CSVformatEditor") matches at row 331,
            // confirms the file and returns true after 332 bookmark comparisons.
            sAllowedCombinations[323,0] = "TID_Automatic_Load_Data_File_Transfer";
            sAllowedCombinations[323,1] = "LoadDataImport";

            sAllowedCombinations[324,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_AutomaticPLANNING_DATAfileTransfer";
            sAllowedCombinations[324,1] = "LoadDataImport";

            sAllowedCombinations[325,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_AutomaticRecreation";
            sAllowedCombinations[325,1] = "LoadDataImport";

            sAllowedCombinations[326,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_EstablishingOnlineConnection";
            sAllowedCombinations[326,1] = "LoadDataImport";

            sAllowedCombinations[327,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_FileErrorAlarmingOptions";
            sAllowedCombinations[327,1] = "LoadDataImport";

            sAllowedCombinations[328,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_LoadDataFileTransferRouting";
            sAllowedCombinations[328,1] = "LoadDataImport";

            sAllowedCombinations[329,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_Overview";
            sAllowedCombinations[329,1] = "LoadDataImport";

            sAllowedCombinations[330,0] = "TID_Automatic_Load_Data_File_Transfer_ANCH_SettingUpAutomaticLoadDataFileTransfer";
            sAllowedCombinations[330,1] = "LoadDataImport";

            // TID_CSVformatEditor, rows 331 to 338, has seven anchors. Every anchor row repeats
            // the file name in column 1, because each row is checked on its own. Nothing carries a
            // file over from a topic row to its anchors.
            sAllowedCombinations[331,0] = "TID_CSVformatEditor";
            sAllowedCombinations[331,1] = "LoadDataImport";

            sAllowedCombinations[332,0] = "TID_CSVformatEditor_ANCH_AutomaticFormatDetection";
            sAllowedCombinations[332,1] = "LoadDataImport";

            sAllowedCombinations[333,0] = "TID_CSVformatEditor_ANCH_ColumnsInMappingGrid";
            sAllowedCombinations[333,1] = "LoadDataImport";

            sAllowedCombinations[334,0] = "TID_CSVformatEditor_ANCH_ExampleOfFullyConfiguredCSVformatEditor";
            sAllowedCombinations[334,1] = "LoadDataImport";

            sAllowedCombinations[335,0] = "TID_CSVformatEditor_ANCH_HowToConfigureCSVformat";
            sAllowedCombinations[335,1] = "LoadDataImport";

            sAllowedCombinations[336,0] = "TID_CSVformatEditor_ANCH_OpeningTheCSVformatEditor";
            sAllowedCombinations[336,1] = "LoadDataImport";

            sAllowedCombinations[337,0] = "TID_CSVformatEditor_ANCH_Overview";
            sAllowedCombinations[337,1] = "LoadDataImport";

            sAllowedCombinations[338,0] = "TID_CSVformatEditor_ANCH_UnderstandingPartsOfCSVformatEditor";
            sAllowedCombinations[338,1] = "LoadDataImport";

            // TID_LoadDataImport_Intro, rows 339 to 347, has eight anchors. Some, such as
            // WhatIsPLANNING_DATA and WhyArePLANNING_DATAimportant, join upper-case and mixed-case
            // parts, and the exact spelling counts.
            sAllowedCombinations[339,0] = "TID_LoadDataImport_Intro";
            sAllowedCombinations[339,1] = "LoadDataImport";

            sAllowedCombinations[340,0] = "TID_LoadDataImport_Intro_ANCH_AboutDeleteCandidates";
            sAllowedCombinations[340,1] = "LoadDataImport";

            sAllowedCombinations[341,0] = "TID_LoadDataImport_Intro_ANCH_PlannedAndUnplannedContainers";
            sAllowedCombinations[341,1] = "LoadDataImport";

            sAllowedCombinations[342,0] = "TID_LoadDataImport_Intro_ANCH_PossibleInterfaceTypes";
            sAllowedCombinations[342,1] = "LoadDataImport";

            sAllowedCombinations[343,0] = "TID_LoadDataImport_Intro_ANCH_UnderstandingTheDataFlow";
            sAllowedCombinations[343,1] = "LoadDataImport";

            sAllowedCombinations[344,0] = "TID_LoadDataImport_Intro_ANCH_WhatIsPLANNING_DATA";
            sAllowedCombinations[344,1] = "LoadDataImport";

            sAllowedCombinations[345,0] = "TID_LoadDataImport_Intro_ANCH_WhenAreContainersDeleted";
            sAllowedCombinations[345,1] = "LoadDataImport";

            sAllowedCombinations[346,0] = "TID_LoadDataImport_Intro_ANCH_WhyArePLANNING_DATAimportant";
            sAllowedCombinations[346,1] = "LoadDataImport";

            sAllowedCombinations[347,0] = "TID_LoadDataImport_Intro_ANCH_WorkingScheduleFlexibility";
            sAllowedCombinations[347,1] = "LoadDataImport";

            // Rows 348 to 352 list TID_PDfileReadingRules and rows 353 to 358
            // TID_PDimportFileErrorLog. Both begin with TID_PD, but a shared start has no effect
            // on the match.
            sAllowedCombinations[348,0] = "TID_PDfileReadingRules";
            sAllowedCombinations[348,1] = "LoadDataImport";

            sAllowedCombinations[349,0] = "TID_PDfileReadingRules_ANCH_Overview";
            sAllowedCombinations[349,1] = "LoadDataImport";

            sAllowedCombinations[350,0] = "TID_PDfileReadingRules_ANCH_RequirementsToContainerRecord";
            sAllowedCombinations[350,1] = "LoadDataImport";

            sAllowedCombinations[351,0] = "TID_PDfileReadingRules_ANCH_RequirementsToImportFile";
            sAllowedCombinations[351,1] = "LoadDataImport";

            sAllowedCombinations[352,0] = "TID_PDfileReadingRules_ANCH_UserSelectedRules";
            sAllowedCombinations[352,1] = "LoadDataImport";

            sAllowedCombinations[353,0] = "TID_PDimportFileErrorLog";
            sAllowedCombinations[353,1] = "LoadDataImport";

            sAllowedCombinations[354,0] = "TID_PDimportFileErrorLog_ANCH_ExampleOfFileWithFewErrors";
            sAllowedCombinations[354,1] = "LoadDataImport";

            sAllowedCombinations[355,0] = "TID_PDimportFileErrorLog_ANCH_FileRejection";
            sAllowedCombinations[355,1] = "LoadDataImport";

            sAllowedCombinations[356,0] = "TID_PDimportFileErrorLog_ANCH_Overview";
            sAllowedCombinations[356,1] = "LoadDataImport";

            sAllowedCombinations[357,0] = "TID_PDimportFileErrorLog_ANCH_ViewingImportStatus";
            sAllowedCombinations[357,1] = "LoadDataImport";

            sAllowedCombinations[358,0] = "TID_PDimportFileErrorLog_ANCH_WhyRejected";
            sAllowedCombinations[358,1] = "LoadDataImport";

            // Rows 359 to 363 cover TID_PlanningDataElement with four anchors. A lookup of its
            // Overview anchor ends at row 360 after 361 bookmark comparisons.
            sAllowedCombinations[359,0] = "TID_PlanningDataElement";
            sAllowedCombinations[359,1] = "LoadDataImport";

            sAllowedCombinations[360,0] = "TID_PlanningDataElement_ANCH_Overview";
            sAllowedCombinations[360,1] = "LoadDataImport";

            sAllowedCombinations[361,0] = "TID_PlanningDataElement_ANCH_PossibleSelections";
            sAllowedCombinations[361,1] = "LoadDataImport";

            sAllowedCombinations[362,0] = "TID_PlanningDataElement_ANCH_TheArrowIndicator";
            sAllowedCombinations[362,1] = "LoadDataImport";

            sAllowedCombinations[363,0] = "TID_PlanningDataElement_ANCH_TheText";
            sAllowedCombinations[363,1] = "LoadDataImport";

            // Rows 364 to 367 end the LoadDataImport block with
            // TID_Transferring_the_Load_Data_File. TID_Automatic_Load_Data_File_Transfer at row
            // 323 is a different topic in the same file, and each has its own rows.
            sAllowedCombinations[364,0] = "TID_Transferring_the_Load_Data_File";
            sAllowedCombinations[364,1] = "LoadDataImport";

            sAllowedCombinations[365,0] = "TID_Transferring_the_Load_Data_File_ANCH_FileTransferProcedure";
            sAllowedCombinations[365,1] = "LoadDataImport";

            sAllowedCombinations[366,0] = "TID_Transferring_the_Load_Data_File_ANCH_Overview";
            sAllowedCombinations[366,1] = "LoadDataImport";

            sAllowedCombinations[367,0] = "TID_Transferring_the_Load_Data_File_ANCH_UsingImportContainersDialog";
            sAllowedCombinations[367,1] = "LoadDataImport";

            // Row 368 opens the 76-row block for "MaintainingVALREREN", the second largest after
            // "BelnoRen". The topic TID_Maintaining_VALREREN_Intro has an underscore before
            // VALREREN where the file name has none. The two values are compared against different
            // arguments, and neither can stand in for the other.
            sAllowedCombinations[368,0] = "TID_Maintaining_VALREREN_Intro";
            // Rows 368 to 443 belong to file "MaintainingVALREREN".
            sAllowedCombinations[368,1] = "MaintainingVALREREN";

            sAllowedCombinations[369,0] = "TID_Maintaining_VALREREN_Intro_ANCH_Glossary";
            sAllowedCombinations[369,1] = "MaintainingVALREREN";

            sAllowedCombinations[370,0] = "TID_Maintaining_VALREREN_Intro_ANCH_Overview";
            sAllowedCombinations[370,1] = "MaintainingVALREREN";

            sAllowedCombinations[371,0] = "TID_Maintaining_VALREREN_Intro_ANCH_The_Reefer_Container";
            sAllowedCombinations[371,1] = "MaintainingVALREREN";

            sAllowedCombinations[372,0] = "TID_Maintaining_VALREREN_Intro_ANCH_TheExternalPartners";
            sAllowedCombinations[372,1] = "MaintainingVALREREN";

            sAllowedCombinations[373,0] = "TID_Maintaining_VALREREN_Intro_ANCH_TheHardware";
            sAllowedCombinations[373,1] = "MaintainingVALREREN";

            sAllowedCombinations[374,0] = "TID_Maintaining_VALREREN_Intro_ANCH_TheSoftware";
            sAllowedCombinations[374,1] = "MaintainingVALREREN";

            // Rows 375 to 378 list TID_MasterGroups with three anchors. Rows 379 and 380 list
            // TID_OtherTroubleShootingTools with only its Overview anchor, so that topic accepts
            // just two IDs.
            sAllowedCombinations[375,0] = "TID_MasterGroups";
            sAllowedCombinations[375,1] = "MaintainingVALREREN";

            sAllowedCombinations[376,0] = "TID_MasterGroups_ANCH_EditingTheMasterGroups";
            sAllowedCombinations[376,1] = "MaintainingVALREREN";

            sAllowedCombinations[377,0] = "TID_MasterGroups_ANCH_Overview";
            sAllowedCombinations[377,1] = "MaintainingVALREREN";

            sAllowedCombinations[378,0] = "TID_MasterGroups_ANCH_ViewingTheMasterGroup";
            sAllowedCombinations[378,1] = "MaintainingVALREREN";

            sAllowedCombinations[379,0] = "TID_OtherTroubleShootingTools";
            sAllowedCombinations[379,1] = "MaintainingVALREREN";

            sAllowedCombinations[380,0] = "TID_OtherTroubleShootingTools_ANCH_Overview";
            sAllowedCombinations[380,1] = "MaintainingVALREREN";

            sAllowedCombinations[381,0] = "TID_PCTcommStatisticsList";
            sAllowedCombinations[381,1] = "MaintainingVALREREN";

            sAllowedCombinations[382,0] = "TID_PCTcommStatisticsList_ANCH_ColumnSpecifications";
            sAllowedCombinations[382,1] = "MaintainingVALREREN";

            sAllowedCombinations[383,0] = "TID_PCTcommStatisticsList_ANCH_OpeningPCTcommunicationStatisticsList";
            sAllowedCombinations[383,1] = "MaintainingVALREREN";

            sAllowedCombinations[384,0] = "TID_PCTcommStatisticsList_ANCH_Overview";
            sAllowedCombinations[384,1] = "MaintainingVALREREN";

            sAllowedCombinations[385,0] = "TID_PCTcommStatisticsList_ANCH_PCTcommunicationStatisticsListWindow";
            sAllowedCombinations[385,1] = "MaintainingVALREREN";

            sAllowedCombinations[386,0] = "TID_R6softwarerPackage";
            sAllowedCombinations[386,1] = "MaintainingVALREREN";

            sAllowedCombinations[387,0] = "TID_R6softwarerPackage_ANCH_NotesAboutMain_PC";
            sAllowedCombinations[387,1] = "MaintainingVALREREN";

            sAllowedCombinations[388,0] = "TID_R6softwarerPackage_ANCH_Overview";
            sAllowedCombinations[388,1] = "MaintainingVALREREN";

            sAllowedCombinations[389,0] = "TID_R6softwarerPackage_ANCH_SoftwarePartsOnSERVER_PC";
            sAllowedCombinations[389,1] = "MaintainingVALREREN";

            // Rows 390 to 395 list TID_VALREREN_Setup. It is a different string from
            // TID_Maintaining_VALREREN_Intro and from TID_ValrerenDataService, whose casing also
            // differs.
            sAllowedCombinations[390,0] = "TID_VALREREN_Setup";
            sAllowedCombinations[390,1] = "MaintainingVALREREN";

            sAllowedCombinations[391,0] = "TID_VALREREN_Setup_ANCH_CleaningUpExplanation";
            sAllowedCombinations[391,1] = "MaintainingVALREREN";

            sAllowedCombinations[392,0] = "TID_VALREREN_Setup_ANCH_ContainerDeletionParameters";
            sAllowedCombinations[392,1] = "MaintainingVALREREN";

            sAllowedCombinations[393,0] = "TID_VALREREN_Setup_ANCH_DataObsoletion";
            sAllowedCombinations[393,1] = "MaintainingVALREREN";

            sAllowedCombinations[394,0] = "TID_VALREREN_Setup_ANCH_Overview";
            sAllowedCombinations[394,1] = "MaintainingVALREREN";

            sAllowedCombinations[395,0] = "TID_VALREREN_Setup_ANCH_UnplannedContainerExplanation";
            sAllowedCombinations[395,1] = "MaintainingVALREREN";

            // TID_ValrerenDataService, rows 396 to 404, has eight anchors. Because == is ordinal,
            // TID_VALRERENDataService or TID_ValRerenDataService would not match these rows.
            sAllowedCombinations[396,0] = "TID_ValrerenDataService";
            sAllowedCombinations[396,1] = "MaintainingVALREREN";

            sAllowedCombinations[397,0] = "TID_ValrerenDataService_ANCH_HowPlugInIsInstalled";
            sAllowedCombinations[397,1] = "MaintainingVALREREN";

            sAllowedCombinations[398,0] = "TID_ValrerenDataService_ANCH_HowPlugInIsUpdated";
            sAllowedCombinations[398,1] = "MaintainingVALREREN";

            sAllowedCombinations[399,0] = "TID_ValrerenDataService_ANCH_HowToSupervisePlugIn";
            sAllowedCombinations[399,1] = "MaintainingVALREREN";

            sAllowedCombinations[400,0] = "TID_ValrerenDataService_ANCH_MakeSoftwareUsingWEB_SERVICE";
            sAllowedCombinations[400,1] = "MaintainingVALREREN";

            sAllowedCombinations[401,0] = "TID_ValrerenDataService_ANCH_Overview";
            sAllowedCombinations[401,1] = "MaintainingVALREREN";

            sAllowedCombinations[402,0] = "TID_ValrerenDataService_ANCH_PlugInDetailsAndUpdateInfo";
            sAllowedCombinations[402,1] = "MaintainingVALREREN";

            sAllowedCombinations[403,0] = "TID_ValrerenDataService_ANCH_PlugInListInMANAGER_NAME";
            sAllowedCombinations[403,1] = "MaintainingVALREREN";

            sAllowedCombinations[404,0] = "TID_ValrerenDataService_ANCH_PlugIns";
            sAllowedCombinations[404,1] = "MaintainingVALREREN";

            // Rows 405 to 410 list TID_REFCONexternalInterfaces and rows 411 to 417
            // TID_REFCONhardware. Anchor RDC in row 414 has no tie to the "RDCinVALREREN" block. A
            // bookmark is accepted only with the file written in its own row.
            sAllowedCombinations[405,0] = "TID_REFCONexternalInterfaces";
            sAllowedCombinations[405,1] = "MaintainingVALREREN";

            sAllowedCombinations[406,0] = "TID_REFCONexternalInterfaces_ANCH_AlarmExtensionInterfaces";
            sAllowedCombinations[406,1] = "MaintainingVALREREN";

            sAllowedCombinations[407,0] = "TID_REFCONexternalInterfaces_ANCH_GMSinterface";
            sAllowedCombinations[407,1] = "MaintainingVALREREN";

            sAllowedCombinations[408,0] = "TID_REFCONexternalInterfaces_ANCH_Overview";
            sAllowedCombinations[408,1] = "MaintainingVALREREN";

            sAllowedCombinations[409,0] = "TID_REFCONexternalInterfaces_ANCH_PLANNING_SYSTEMinterface";
            sAllowedCombinations[409,1] = "MaintainingVALREREN";

            sAllowedCombinations[410,0] = "TID_REFCONexternalInterfaces_ANCH_TheWEB_SERVICE";
            sAllowedCombinations[410,1] = "MaintainingVALREREN";

            sAllowedCombinations[411,0] = "TID_REFCONhardware";
            sAllowedCombinations[411,1] = "MaintainingVALREREN";

            sAllowedCombinations[412,0] = "TID_REFCONhardware_ANCH_MoreThanOneMonitor";
            sAllowedCombinations[412,1] = "MaintainingVALREREN";

            sAllowedCombinations[413,0] = "TID_REFCONhardware_ANCH_Overview";
            sAllowedCombinations[413,1] = "MaintainingVALREREN";

            sAllowedCombinations[414,0] = "TID_REFCONhardware_ANCH_RDC";
            sAllowedCombinations[414,1] = "MaintainingVALREREN";

            sAllowedCombinations[415,0] = "TID_REFCONhardware_ANCH_RMMmasterExtensions";
            sAllowedCombinations[415,1] = "MaintainingVALREREN";

            sAllowedCombinations[416,0] = "TID_REFCONhardware_ANCH_SimpleSolutionWithRS2LAN";
            sAllowedCombinations[416,1] = "MaintainingVALREREN";

            sAllowedCombinations[417,0] = "TID_REFCONhardware_ANCH_TheMostSimplePCTsolution";
            sAllowedCombinations[417,1] = "MaintainingVALREREN";

            // TID_SystemDevicesList, rows 418 to 424, has six anchors, including
            // ColumnSpecifications, a suffix several topics share. Only the full ID with
            // "MaintainingVALREREN" finds this row.
            sAllowedCombinations[418,0] = "TID_SystemDevicesList";
            sAllowedCombinations[418,1] = "MaintainingVALREREN";

            sAllowedCombinations[419,0] = "TID_SystemDevicesList_ANCH_ColumnSpecifications";
            sAllowedCombinations[419,1] = "MaintainingVALREREN";

            sAllowedCombinations[420,0] = "TID_SystemDevicesList_ANCH_OpeningSystemDevicesList";
            sAllowedCombinations[420,1] = "MaintainingVALREREN";

            sAllowedCombinations[421,0] = "TID_SystemDevicesList_ANCH_Overview";
            sAllowedCombinations[421,1] = "MaintainingVALREREN";

            sAllowedCombinations[422,0] = "TID_SystemDevicesList_ANCH_RemoveOfflineDevices";
            sAllowedCombinations[422,1] = "MaintainingVALREREN";

            sAllowedCombinations[423,0] = "TID_SystemDevicesList_ANCH_ResetStatistics";
            sAllowedCombinations[423,1] = "MaintainingVALREREN";

            sAllowedCombinations[424,0] = "TID_SystemDevicesList_ANCH_SystemDevicesListWindow";
            sAllowedCombinations[424,1] = "MaintainingVALREREN";

            // Rows 425 to 429 cover TID_ThirdParty_Software_on_VALREREN_PC with four anchors. Its
            // mixed separators and capitals must be reproduced exactly for a lookup to succeed.
            sAllowedCombinations[425,0] = "TID_ThirdParty_Software_on_VALREREN_PC";
            sAllowedCombinations[425,1] = "MaintainingVALREREN";

            sAllowedCombinations[426,0] = "TID_ThirdParty_Software_on_VALREREN_PC_ANCH_Overview";
            sAllowedCombinations[426,1] = "MaintainingVALREREN";

            sAllowedCombinations[427,0] = "TID_ThirdParty_Software_on_VALREREN_PC_ANCH_ProtectionAgainstComputerViruses";
            sAllowedCombinations[427,1] = "MaintainingVALREREN";

            sAllowedCombinations[428,0] = "TID_ThirdParty_Software_on_VALREREN_PC_ANCH_REFCONonPublicNetworks";
            sAllowedCombinations[428,1] = "MaintainingVALREREN";

            sAllowedCombinations[429,0] = "TID_ThirdParty_Software_on_VALREREN_PC_ANCH_WindowsUpdates";
            sAllowedCombinations[429,1] = "MaintainingVALREREN";

            // TID_UnderstandingInstallationAndUpdate, rows 430 to 438, has eight anchors, as many
            // as TID_ValrerenDataService. Each of them uses one row of the 727-row allocation.
            sAllowedCombinations[430,0] = "TID_UnderstandingInstallationAndUpdate";
            sAllowedCombinations[430,1] = "MaintainingVALREREN";

            sAllowedCombinations[431,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_DetectingUpdateIsAvailable";
            sAllowedCombinations[431,1] = "MaintainingVALREREN";

            sAllowedCombinations[432,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_InstallingPRODUCT_NAMEonNewPC";
            sAllowedCombinations[432,1] = "MaintainingVALREREN";

            sAllowedCombinations[433,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_Overview";
            sAllowedCombinations[433,1] = "MaintainingVALREREN";

            sAllowedCombinations[434,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_StartingTheUpdate";
            sAllowedCombinations[434,1] = "MaintainingVALREREN";

            sAllowedCombinations[435,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_TheCUSTOMER_DISK";
            sAllowedCombinations[435,1] = "MaintainingVALREREN";

            sAllowedCombinations[436,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_TheInstallationSet";
            sAllowedCombinations[436,1] = "MaintainingVALREREN";

            sAllowedCombinations[437,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_TheUpdateSet";
            sAllowedCombinations[437,1] = "MaintainingVALREREN";

            sAllowedCombinations[438,0] = "TID_UnderstandingInstallationAndUpdate_ANCH_UpdatingExistingPRODUCT_NAME";
            sAllowedCombinations[438,1] = "MaintainingVALREREN";

            // Rows 439 to 443 end this block with TID_UpdatingAplugIn. Row 444 switches column 1
            // to "ModemTSG".
            sAllowedCombinations[439,0] = "TID_UpdatingAplugIn";
            sAllowedCombinations[439,1] = "MaintainingVALREREN";

            sAllowedCombinations[440,0] = "TID_UpdatingAplugIn_ANCH_DecidingTheUpdate";
            sAllowedCombinations[440,1] = "MaintainingVALREREN";

            sAllowedCombinations[441,0] = "TID_UpdatingAplugIn_ANCH_DetectingAnUpdate";
            sAllowedCombinations[441,1] = "MaintainingVALREREN";

            sAllowedCombinations[442,0] = "TID_UpdatingAplugIn_ANCH_Overview";
            sAllowedCombinations[442,1] = "MaintainingVALREREN";

            sAllowedCombinations[443,0] = "TID_UpdatingAplugIn_ANCH_PlugInRequiringREFCONupdate";
            sAllowedCombinations[443,1] = "MaintainingVALREREN";

            // Rows 444 to 495, 52 rows, list file "ModemTSG". TID_Change_of_Container_ID here
            // differs from TID_ChangeContainerIDoperation at row 169, which belongs to
            // "ContainerDetails", so each is accepted only with its own file.
            sAllowedCombinations[444,0] = "TID_Change_of_Container_ID";
            sAllowedCombinations[444,1] = "ModemTSG";

            sAllowedCombinations[445,0] = "TID_Change_of_Container_ID_ANCH_ChangeProcedure";
            sAllowedCombinations[445,1] = "ModemTSG";

            // TID_Checking_Alarms, rows 446 to 451, has five anchors. Trace:
            // CheckCombination("ModemTSG", "TID_Checking_Alarms_ANCH_Overview") matches at row 450
            // after 451 bookmark comparisons.
            sAllowedCombinations[446,0] = "TID_Checking_Alarms";
            sAllowedCombinations[446,1] = "ModemTSG";

            sAllowedCombinations[447,0] = "TID_Checking_Alarms_ANCH_ContainerIDisMissing";
            sAllowedCombinations[447,1] = "ModemTSG";

            sAllowedCombinations[448,0] = "TID_Checking_Alarms_ANCH_ContainerIDwrongOrPlanningDataMissing";
            sAllowedCombinations[448,1] = "ModemTSG";

            sAllowedCombinations[449,0] = "TID_Checking_Alarms_ANCH_ModemNotConnectedToController";
            sAllowedCombinations[449,1] = "ModemTSG";

            sAllowedCombinations[450,0] = "TID_Checking_Alarms_ANCH_Overview";
            sAllowedCombinations[450,1] = "ModemTSG";

            sAllowedCombinations[451,0] = "TID_Checking_Alarms_ANCH_WARNINGpossibleLossOfPower";
            sAllowedCombinations[451,1] = "ModemTSG";

            // Rows 452 and 453 hold TID_Checking_the_Power_Cabling, and rows 454 to 456 hold
            // TID_Checking_the_Symptoms. These are short topics with an Overview anchor each, plus
            // a CheckProcedure anchor for the second.
            sAllowedCombinations[452,0] = "TID_Checking_the_Power_Cabling";
            sAllowedCombinations[452,1] = "ModemTSG";

            sAllowedCombinations[453,0] = "TID_Checking_the_Power_Cabling_ANCH_Overview";
            sAllowedCombinations[453,1] = "ModemTSG";

            sAllowedCombinations[454,0] = "TID_Checking_the_Symptoms";
            sAllowedCombinations[454,1] = "ModemTSG";

            sAllowedCombinations[455,0] = "TID_Checking_the_Symptoms_ANCH_CheckProcedure";
            sAllowedCombinations[455,1] = "ModemTSG";

            sAllowedCombinations[456,0] = "TID_Checking_the_Symptoms_ANCH_Overview";
            sAllowedCombinations[456,1] = "ModemTSG";

            // TID_Checking_Your_Containers, rows 457 to 462, has five anchors. Its CheckProcedure
            // anchor shares a suffix with row 455 but is a separate full ID.
            sAllowedCombinations[457,0] = "TID_Checking_Your_Containers";
            sAllowedCombinations[457,1] = "ModemTSG";

            sAllowedCombinations[458,0] = "TID_Checking_Your_Containers_ANCH_ActivatingTheModemRemedyList";
            sAllowedCombinations[458,1] = "ModemTSG";

            sAllowedCombinations[459,0] = "TID_Checking_Your_Containers_ANCH_CheckProcedure";
            sAllowedCombinations[459,1] = "ModemTSG";

            sAllowedCombinations[460,0] = "TID_Checking_Your_Containers_ANCH_GeneralCheckingTools";
            sAllowedCombinations[460,1] = "ModemTSG";

            sAllowedCombinations[461,0] = "TID_Checking_Your_Containers_ANCH_Overview";
            sAllowedCombinations[461,1] = "ModemTSG";

            sAllowedCombinations[462,0] = "TID_Checking_Your_Containers_ANCH_UnderstandingFlowchart";
            sAllowedCombinations[462,1] = "ModemTSG";

            // TID_Finding_a_Ghost_Container, rows 463 to 469, has six anchors.
            // ComparingActualSetpointAndExpectedSetpoints is among the longest IDs in the table,
            // and length does not change how it is compared.
            sAllowedCombinations[463,0] = "TID_Finding_a_Ghost_Container";
            sAllowedCombinations[463,1] = "ModemTSG";

            sAllowedCombinations[464,0] = "TID_Finding_a_Ghost_Container_ANCH_ComparingActualSetpointAndExpectedSetpoints";
            sAllowedCombinations[464,1] = "ModemTSG";

            sAllowedCombinations[465,0] = "TID_Finding_a_Ghost_Container_ANCH_FinalCheckForCertainty";
            sAllowedCombinations[465,1] = "ModemTSG";

            sAllowedCombinations[466,0] = "TID_Finding_a_Ghost_Container_ANCH_LookingForContainerIDsimilarity";
            sAllowedCombinations[466,1] = "ModemTSG";

            sAllowedCombinations[467,0] = "TID_Finding_a_Ghost_Container_ANCH_ManualInspection";
            sAllowedCombinations[467,1] = "ModemTSG";

            sAllowedCombinations[468,0] = "TID_Finding_a_Ghost_Container_ANCH_Overview";
            sAllowedCombinations[468,1] = "ModemTSG";

            sAllowedCombinations[469,0] = "TID_Finding_a_Ghost_Container_ANCH_UsingTheRMMmasterNumber";
            sAllowedCombinations[469,1] = "ModemTSG";

            sAllowedCombinations[470,0] = "TID_Locating_the_Modem";
            sAllowedCombinations[470,1] = "ModemTSG";

            sAllowedCombinations[471,0] = "TID_Locating_the_Modem_ANCH_Overview";
            sAllowedCombinations[471,1] = "ModemTSG";

            sAllowedCombinations[472,0] = "TID_ModemTroubleshooting_Intro";
            sAllowedCombinations[472,1] = "ModemTSG";

            sAllowedCombinations[473,0] = "TID_ModemTroubleshooting_Intro_ANCH_CommunicationPath";
            sAllowedCombinations[473,1] = "ModemTSG";

            sAllowedCombinations[474,0] = "TID_ModemTroubleshooting_Intro_ANCH_Overview";
            sAllowedCombinations[474,1] = "ModemTSG";

            sAllowedCombinations[475,0] = "TID_ModemTroubleshooting_Intro_ANCH_REFCONsystemMustWork";
            sAllowedCombinations[475,1] = "ModemTSG";

            sAllowedCombinations[476,0] = "TID_ModemTroubleshooting_Intro_ANCH_UpdatingPLANNING_DATA";
            sAllowedCombinations[476,1] = "ModemTSG";

            // Rows 477 to 481 list TID_RMM_Modem_Facts. Anchor ConnectorSpecificationsRMMmk4b ends
            // in lower-case letters and a digit that must all match exactly.
            sAllowedCombinations[477,0] = "TID_RMM_Modem_Facts";
            sAllowedCombinations[477,1] = "ModemTSG";

            sAllowedCombinations[478,0] = "TID_RMM_Modem_Facts_ANCH_ConnectorSpecificationsRMMmk4b";
            sAllowedCombinations[478,1] = "ModemTSG";

            sAllowedCombinations[479,0] = "TID_RMM_Modem_Facts_ANCH_LEDappearanceExamples";
            sAllowedCombinations[479,1] = "ModemTSG";

            sAllowedCombinations[480,0] = "TID_RMM_Modem_Facts_ANCH_LEDinterpretation";
            sAllowedCombinations[480,1] = "ModemTSG";

            sAllowedCombinations[481,0] = "TID_RMM_Modem_Facts_ANCH_Overview";
            sAllowedCombinations[481,1] = "ModemTSG";

            // Rows 482 to 493 hold four TID_Symptom_ topics. Each has an Overview anchor and one
            // more: CheckAndRepairProcedure, CheckProcedure or GhostExplanation.
            sAllowedCombinations[482,0] = "TID_Symptom_Never_Communicated";
            sAllowedCombinations[482,1] = "ModemTSG";

            sAllowedCombinations[483,0] = "TID_Symptom_Never_Communicated_ANCH_CheckAndRepairProcedure";
            sAllowedCombinations[483,1] = "ModemTSG";

            sAllowedCombinations[484,0] = "TID_Symptom_Never_Communicated_ANCH_Overview";
            sAllowedCombinations[484,1] = "ModemTSG";

            sAllowedCombinations[485,0] = "TID_Symptom_No_Data_from_Container";
            sAllowedCombinations[485,1] = "ModemTSG";

            sAllowedCombinations[486,0] = "TID_Symptom_No_Data_from_Container_ANCH_CheckProcedure";
            sAllowedCombinations[486,1] = "ModemTSG";

            sAllowedCombinations[487,0] = "TID_Symptom_No_Data_from_Container_ANCH_Overview";
            sAllowedCombinations[487,1] = "ModemTSG";

            sAllowedCombinations[488,0] = "TID_Symptom_No_Location_Wrong_or_No_ID";
            sAllowedCombinations[488,1] = "ModemTSG";

            sAllowedCombinations[489,0] = "TID_Symptom_No_Location_Wrong_or_No_ID_ANCH_GhostExplanation";
            sAllowedCombinations[489,1] = "ModemTSG";

            sAllowedCombinations[490,0] = "TID_Symptom_No_Location_Wrong_or_No_ID_ANCH_Overview";
            sAllowedCombinations[490,1] = "ModemTSG";

            sAllowedCombinations[491,0] = "TID_Symptom_Stopped_Communicating";
            sAllowedCombinations[491,1] = "ModemTSG";

            sAllowedCombinations[492,0] = "TID_Symptom_Stopped_Communicating_ANCH_CheckAndRepairProcedure";
            sAllowedCombinations[492,1] = "ModemTSG";

            sAllowedCombinations[493,0] = "TID_Symptom_Stopped_Communicating_ANCH_Overview";
            sAllowedCombinations[493,1] = "ModemTSG";

            // Rows 494 and 495 close the ModemTSG block with TID_Typical_Errors and its Overview
            // anchor.
            sAllowedCombinations[494,0] = "TID_Typical_Errors";
            sAllowedCombinations[494,1] = "ModemTSG";

            sAllowedCombinations[495,0] = "TID_Typical_Errors_ANCH_Overview";
            sAllowedCombinations[495,1] = "ModemTSG";

            // Row 496 opens the largest block, 82 rows for "BelnoRen", the same text as the first
            // part of this namespace. Matching still uses only the text stored in column 1 and
            // ignores any such likeness.
            sAllowedCombinations[496,0] = "TID_BackupFunction";
            // Rows 496 to 577 belong to file "BelnoRen".
            sAllowedCombinations[496,1] = "BelnoRen";

            sAllowedCombinations[497,0] = "TID_BackupFunction_ANCH_BackupChunks";
            sAllowedCombinations[497,1] = "BelnoRen";

            sAllowedCombinations[498,0] = "TID_BackupFunction_ANCH_BackupDialog";
            sAllowedCombinations[498,1] = "BelnoRen";

            sAllowedCombinations[499,0] = "TID_BackupFunction_ANCH_BackupProcedure";
            sAllowedCombinations[499,1] = "BelnoRen";

            sAllowedCombinations[500,0] = "TID_BackupFunction_ANCH_InspectingBackup";
            sAllowedCombinations[500,1] = "BelnoRen";

            sAllowedCombinations[501,0] = "TID_BackupFunction_ANCH_Overview";
            sAllowedCombinations[501,1] = "BelnoRen";

            sAllowedCombinations[502,0] = "TID_BackupFunction_ANCH_RestoringBackup";
            sAllowedCombinations[502,1] = "BelnoRen";

            // TID_ClockConfiguration, rows 503 to 506, and TID_ClockSetting, rows 515 to 523, are
            // topics separate from TID_ClockInVALREREN, rows 507 to 514. Their shared leading
            // Clock gives no match between them.
            sAllowedCombinations[503,0] = "TID_ClockConfiguration";
            sAllowedCombinations[503,1] = "BelnoRen";

            sAllowedCombinations[504,0] = "TID_ClockConfiguration_ANCH_ClockConfigurationOptions";
            sAllowedCombinations[504,1] = "BelnoRen";

            sAllowedCombinations[505,0] = "TID_ClockConfiguration_ANCH_MatchingChosenTimeSynchronisationSolution";
            sAllowedCombinations[505,1] = "BelnoRen";

            sAllowedCombinations[506,0] = "TID_ClockConfiguration_ANCH_Overview";
            sAllowedCombinations[506,1] = "BelnoRen";

            sAllowedCombinations[507,0] = "TID_ClockInVALREREN";
            sAllowedCombinations[507,1] = "BelnoRen";

            sAllowedCombinations[508,0] = "TID_ClockInVALREREN_ANCH_ClockConfigurationAndClockSetting";
            sAllowedCombinations[508,1] = "BelnoRen";

            sAllowedCombinations[509,0] = "TID_ClockInVALREREN_ANCH_ClockSystemOverview";
            sAllowedCombinations[509,1] = "BelnoRen";

            sAllowedCombinations[510,0] = "TID_ClockInVALREREN_ANCH_Overview";
            sAllowedCombinations[510,1] = "BelnoRen";

            sAllowedCombinations[511,0] = "TID_ClockInVALREREN_ANCH_SymbolsUsedInIllustration";
            sAllowedCombinations[511,1] = "BelnoRen";

            sAllowedCombinations[512,0] = "TID_ClockInVALREREN_ANCH_UseOfWindowsDateAndTime";
            sAllowedCombinations[512,1] = "BelnoRen";

            // Anchors UTCsynchronisationVeryImportant and UTCveryImportant are both listed, in
            // rows 513 and 514. == finds whichever full string is passed, and each still needs its
            // own row.
            sAllowedCombinations[513,0] = "TID_ClockInVALREREN_ANCH_UTCsynchronisationVeryImportant";
            sAllowedCombinations[513,1] = "BelnoRen";

            sAllowedCombinations[514,0] = "TID_ClockInVALREREN_ANCH_UTCveryImportant";
            sAllowedCombinations[514,1] = "BelnoRen";

            // TID_ClockSetting has eight anchors in rows 516 to 523. Trace:
            // CheckCombination("BelnoRen", "TID_ClockSetting_ANCH_SettingTimeZone") returns true
            // at row 522 after 523 bookmark comparisons.
            sAllowedCombinations[515,0] = "TID_ClockSetting";
            sAllowedCombinations[515,1] = "BelnoRen";

            sAllowedCombinations[516,0] = "TID_ClockSetting_ANCH_AdvanceRetardLMToffset";
            sAllowedCombinations[516,1] = "BelnoRen";

            sAllowedCombinations[517,0] = "TID_ClockSetting_ANCH_CurrentREFCONtime";
            sAllowedCombinations[517,1] = "BelnoRen";

            sAllowedCombinations[518,0] = "TID_ClockSetting_ANCH_LMTsynchronisationWarning";
            sAllowedCombinations[518,1] = "BelnoRen";

            sAllowedCombinations[519,0] = "TID_ClockSetting_ANCH_NotChangeableMessage";
            sAllowedCombinations[519,1] = "BelnoRen";

            sAllowedCombinations[520,0] = "TID_ClockSetting_ANCH_Overview";
            sAllowedCombinations[520,1] = "BelnoRen";

            sAllowedCombinations[521,0] = "TID_ClockSetting_ANCH_SettingTheUTC";
            sAllowedCombinations[521,1] = "BelnoRen";

            sAllowedCombinations[522,0] = "TID_ClockSetting_ANCH_SettingTimeZone";
            sAllowedCombinations[522,1] = "BelnoRen";

            sAllowedCombinations[523,0] = "TID_ClockSetting_ANCH_UsingAdvanceRetard";
            sAllowedCombinations[523,1] = "BelnoRen";

            // TID_ConfigurationExport, rows 524 to 530, has six anchors. Similar wording under
            // TID_ManagerAdministrationTab, such as ExportConfiguration, belongs to file "Manager"
            // as a different string.
            sAllowedCombinations[524,0] = "TID_ConfigurationExport";
            sAllowedCombinations[524,1] = "BelnoRen";

            sAllowedCombinations[525,0] = "TID_ConfigurationExport_ANCH_ConfigExportChunks";
            sAllowedCombinations[525,1] = "BelnoRen";

            sAllowedCombinations[526,0] = "TID_ConfigurationExport_ANCH_ConfigExportProcedure";
            sAllowedCombinations[526,1] = "BelnoRen";

            sAllowedCombinations[527,0] = "TID_ConfigurationExport_ANCH_ConfigurationExportDialog";
            sAllowedCombinations[527,1] = "BelnoRen";

            sAllowedCombinations[528,0] = "TID_ConfigurationExport_ANCH_ImportingConfig";
            sAllowedCombinations[528,1] = "BelnoRen";

            sAllowedCombinations[529,0] = "TID_ConfigurationExport_ANCH_InspectingExportedConfig";
            sAllowedCombinations[529,1] = "BelnoRen";

            sAllowedCombinations[530,0] = "TID_ConfigurationExport_ANCH_Overview";
            sAllowedCombinations[530,1] = "BelnoRen";

            // Rows 531 to 538 list TID_Container_Quick_Search and TID_Context_menus_general. Each
            // topic row precedes its anchors, though the scan would accept them in any order.
            sAllowedCombinations[531,0] = "TID_Container_Quick_Search";
            sAllowedCombinations[531,1] = "BelnoRen";

            sAllowedCombinations[532,0] = "TID_Container_Quick_Search_ANCH_HowToSearch";
            sAllowedCombinations[532,1] = "BelnoRen";

            sAllowedCombinations[533,0] = "TID_Container_Quick_Search_ANCH_Overview";
            sAllowedCombinations[533,1] = "BelnoRen";

            sAllowedCombinations[534,0] = "TID_Context_menus_general";
            sAllowedCombinations[534,1] = "BelnoRen";

            sAllowedCombinations[535,0] = "TID_Context_menus_general_ANCH_ContainerCommandSection";
            sAllowedCombinations[535,1] = "BelnoRen";

            sAllowedCombinations[536,0] = "TID_Context_menus_general_ANCH_IllustrativeExample";
            sAllowedCombinations[536,1] = "BelnoRen";

            sAllowedCombinations[537,0] = "TID_Context_menus_general_ANCH_OtherSections";
            sAllowedCombinations[537,1] = "BelnoRen";

            sAllowedCombinations[538,0] = "TID_Context_menus_general_ANCH_Overview";
            sAllowedCombinations[538,1] = "BelnoRen";

            // TID_BelnoRen_BasePicture, rows 539 to 549, has ten anchors, the most of any topic in
            // this block. Each one costs a row of its own.
            sAllowedCombinations[539,0] = "TID_BelnoRen_BasePicture";
            sAllowedCombinations[539,1] = "BelnoRen";

            sAllowedCombinations[540,0] = "TID_BelnoRen_BasePicture_ANCH_CaptionBar";
            sAllowedCombinations[540,1] = "BelnoRen";

            sAllowedCombinations[541,0] = "TID_BelnoRen_BasePicture_ANCH_ContainerDetails";
            sAllowedCombinations[541,1] = "BelnoRen";

            sAllowedCombinations[542,0] = "TID_BelnoRen_BasePicture_ANCH_IncreasingThePictureArea";
            sAllowedCombinations[542,1] = "BelnoRen";

            sAllowedCombinations[543,0] = "TID_BelnoRen_BasePicture_ANCH_ListChangedIndication";
            sAllowedCombinations[543,1] = "BelnoRen";

            sAllowedCombinations[544,0] = "TID_BelnoRen_BasePicture_ANCH_MenuBar";
            sAllowedCombinations[544,1] = "BelnoRen";

            sAllowedCombinations[545,0] = "TID_BelnoRen_BasePicture_ANCH_Overview";
            sAllowedCombinations[545,1] = "BelnoRen";

            sAllowedCombinations[546,0] = "TID_BelnoRen_BasePicture_ANCH_PictureArea";
            sAllowedCombinations[546,1] = "BelnoRen";

            sAllowedCombinations[547,0] = "TID_BelnoRen_BasePicture_ANCH_SidePanel";
            sAllowedCombinations[547,1] = "BelnoRen";

            sAllowedCombinations[548,0] = "TID_BelnoRen_BasePicture_ANCH_StatisticsInSIDE_PANEL";
            sAllowedCombinations[548,1] = "BelnoRen";

            sAllowedCombinations[549,0] = "TID_BelnoRen_BasePicture_ANCH_TopPanel";
            sAllowedCombinations[549,1] = "BelnoRen";

            // Rows 550 to 552 hold TID_BelnoRen_Intro with two anchors. StartingCLIENT_NAME
            // includes an upper-case part taken literally by the comparison.
            sAllowedCombinations[550,0] = "TID_BelnoRen_Intro";
            sAllowedCombinations[550,1] = "BelnoRen";

            sAllowedCombinations[551,0] = "TID_BelnoRen_Intro_ANCH_Overview";
            sAllowedCombinations[551,1] = "BelnoRen";

            sAllowedCombinations[552,0] = "TID_BelnoRen_Intro_ANCH_StartingCLIENT_NAME";
            sAllowedCombinations[552,1] = "BelnoRen";

            // TID_SelectingDriveAndFolder, rows 553 to 562, has nine anchors. Row 300,
            // TID_GALDALORSetup_ANCH_SelectingTheDriveAndFolder under "GMSdata", is a different ID
            // in a different file.
            sAllowedCombinations[553,0] = "TID_SelectingDriveAndFolder";
            sAllowedCombinations[553,1] = "BelnoRen";

            sAllowedCombinations[554,0] = "TID_SelectingDriveAndFolder_ANCH_AutomaticReestablishment";
            sAllowedCombinations[554,1] = "BelnoRen";

            sAllowedCombinations[555,0] = "TID_SelectingDriveAndFolder_ANCH_ChooseMainPCfolderDialog";
            sAllowedCombinations[555,1] = "BelnoRen";

            sAllowedCombinations[556,0] = "TID_SelectingDriveAndFolder_ANCH_CreateNewFolder";
            sAllowedCombinations[556,1] = "BelnoRen";

            sAllowedCombinations[557,0] = "TID_SelectingDriveAndFolder_ANCH_DefiningWindowsUser";
            sAllowedCombinations[557,1] = "BelnoRen";

            sAllowedCombinations[558,0] = "TID_SelectingDriveAndFolder_ANCH_HowToEditDriveAndPath";
            sAllowedCombinations[558,1] = "BelnoRen";

            sAllowedCombinations[559,0] = "TID_SelectingDriveAndFolder_ANCH_ManageNetworkDrives";
            sAllowedCombinations[559,1] = "BelnoRen";

            sAllowedCombinations[560,0] = "TID_SelectingDriveAndFolder_ANCH_ManualActionNeededToMakeSharingWork";
            sAllowedCombinations[560,1] = "BelnoRen";

            sAllowedCombinations[561,0] = "TID_SelectingDriveAndFolder_ANCH_Overview";
            sAllowedCombinations[561,1] = "BelnoRen";

            sAllowedCombinations[562,0] = "TID_SelectingDriveAndFolder_ANCH_SharingLocalFolder";
            sAllowedCombinations[562,1] = "BelnoRen";

            // Rows 563 to 566 cover TID_The_AtAglance_window. The capitals in AtAglance must match
            // as written, or the lookup scans all rows and returns false.
            sAllowedCombinations[563,0] = "TID_The_AtAglance_window";
            sAllowedCombinations[563,1] = "BelnoRen";

            sAllowedCombinations[564,0] = "TID_The_AtAglance_window_ANCH_OpeningClosingAtAglance";
            sAllowedCombinations[564,1] = "BelnoRen";

            sAllowedCombinations[565,0] = "TID_The_AtAglance_window_ANCH_Overview";
            sAllowedCombinations[565,1] = "BelnoRen";

            sAllowedCombinations[566,0] = "TID_The_AtAglance_window_ANCH_WhatAtAglanceShows";
            sAllowedCombinations[566,1] = "BelnoRen";

            // TID_The_PERFORMANCE_BAR, rows 567 to 574, has seven anchors. Its upper-case topic
            // part is matched exactly, the same as any lower-case text.
            sAllowedCombinations[567,0] = "TID_The_PERFORMANCE_BAR";
            sAllowedCombinations[567,1] = "BelnoRen";

            sAllowedCombinations[568,0] = "TID_The_PERFORMANCE_BAR_ANCH_DynamicListEntryPosition";
            sAllowedCombinations[568,1] = "BelnoRen";

            sAllowedCombinations[569,0] = "TID_The_PERFORMANCE_BAR_ANCH_HowThePERFORMANCE_BARworks";
            sAllowedCombinations[569,1] = "BelnoRen";

            sAllowedCombinations[570,0] = "TID_The_PERFORMANCE_BAR_ANCH_MinimumHeightOfColouredArea";
            sAllowedCombinations[570,1] = "BelnoRen";

            sAllowedCombinations[571,0] = "TID_The_PERFORMANCE_BAR_ANCH_OpeningRelatedList";
            sAllowedCombinations[571,1] = "BelnoRen";

            sAllowedCombinations[572,0] = "TID_The_PERFORMANCE_BAR_ANCH_Overview";
            sAllowedCombinations[572,1] = "BelnoRen";

            sAllowedCombinations[573,0] = "TID_The_PERFORMANCE_BAR_ANCH_PERFORMANCE_BARcolours";
            sAllowedCombinations[573,1] = "BelnoRen";

            sAllowedCombinations[574,0] = "TID_The_PERFORMANCE_BAR_ANCH_Purpose";
            sAllowedCombinations[574,1] = "BelnoRen";

            // Rows 575 to 577 close the BelnoRen block with TID_The_taskbar_notify_icon. Row 578
            // moves column 1 to "Manager".
            sAllowedCombinations[575,0] = "TID_The_taskbar_notify_icon";
            sAllowedCombinations[575,1] = "BelnoRen";

            sAllowedCombinations[576,0] = "TID_The_taskbar_notify_icon_ANCH_Notify_icon_menu";
            sAllowedCombinations[576,1] = "BelnoRen";

            sAllowedCombinations[577,0] = "TID_The_taskbar_notify_icon_ANCH_Overview";
            sAllowedCombinations[577,1] = "BelnoRen";

            // Rows 578 to 608, 31 rows, list file "Manager". Trace: CheckCombination("Manager",
            // "TID_ManagerUpdatesTab_ANCH_CheckingForUpdate") matches at row 597 after 598
            // bookmark comparisons.
            sAllowedCombinations[578,0] = "TID_ManagerAdministrationTab";
            sAllowedCombinations[578,1] = "Manager";

            sAllowedCombinations[579,0] = "TID_ManagerAdministrationTab_ANCH_ExportConfiguration";
            sAllowedCombinations[579,1] = "Manager";

            sAllowedCombinations[580,0] = "TID_ManagerAdministrationTab_ANCH_ImportConfiguration";
            sAllowedCombinations[580,1] = "Manager";

            sAllowedCombinations[581,0] = "TID_ManagerAdministrationTab_ANCH_ImportContainerPlan";
            sAllowedCombinations[581,1] = "Manager";

            sAllowedCombinations[582,0] = "TID_ManagerAdministrationTab_ANCH_ImportLicenseFile";
            sAllowedCombinations[582,1] = "Manager";

            sAllowedCombinations[583,0] = "TID_ManagerAdministrationTab_ANCH_ManagerBackupFunction";
            sAllowedCombinations[583,1] = "Manager";

            sAllowedCombinations[584,0] = "TID_ManagerAdministrationTab_ANCH_Overview";
            sAllowedCombinations[584,1] = "Manager";

            sAllowedCombinations[585,0] = "TID_ManagerAdministrationTab_ANCH_RestoreFunction";
            sAllowedCombinations[585,1] = "Manager";

            // TID_ManagerMonitorTab, rows 586 to 589, includes anchor 1networkConnector, whose
            // suffix starts with a digit. The comparison treats the digit like any other
            // character.
            sAllowedCombinations[586,0] = "TID_ManagerMonitorTab";
            sAllowedCombinations[586,1] = "Manager";

            sAllowedCombinations[587,0] = "TID_ManagerMonitorTab_ANCH_1networkConnector";
            sAllowedCombinations[587,1] = "Manager";

            sAllowedCombinations[588,0] = "TID_ManagerMonitorTab_ANCH_MoreNetworkConnectors";
            sAllowedCombinations[588,1] = "Manager";

            sAllowedCombinations[589,0] = "TID_ManagerMonitorTab_ANCH_Overview";
            sAllowedCombinations[589,1] = "Manager";

            sAllowedCombinations[590,0] = "TID_ManagerSupervisorTab";
            sAllowedCombinations[590,1] = "Manager";

            sAllowedCombinations[591,0] = "TID_ManagerSupervisorTab_ANCH_CommisioningMode";
            sAllowedCombinations[591,1] = "Manager";

            sAllowedCombinations[592,0] = "TID_ManagerSupervisorTab_ANCH_Overview";
            sAllowedCombinations[592,1] = "Manager";

            sAllowedCombinations[593,0] = "TID_ManagerSupervisorTab_ANCH_StatesOfREFCONsServices";
            sAllowedCombinations[593,1] = "Manager";

            sAllowedCombinations[594,0] = "TID_ManagerSupervisorTab_ANCH_WhyStopVALREREN";
            sAllowedCombinations[594,1] = "Manager";

            // TID_ManagerUpdatesTab, rows 595 to 601, has six anchors, each a separate row paired
            // with "Manager".
            sAllowedCombinations[595,0] = "TID_ManagerUpdatesTab";
            sAllowedCombinations[595,1] = "Manager";

            sAllowedCombinations[596,0] = "TID_ManagerUpdatesTab_ANCH_AutomaticUpdateDetectionPrerequisites";
            sAllowedCombinations[596,1] = "Manager";

            sAllowedCombinations[597,0] = "TID_ManagerUpdatesTab_ANCH_CheckingForUpdate";
            sAllowedCombinations[597,1] = "Manager";

            sAllowedCombinations[598,0] = "TID_ManagerUpdatesTab_ANCH_DecidingWhetherToUpgrade";
            sAllowedCombinations[598,1] = "Manager";

            sAllowedCombinations[599,0] = "TID_ManagerUpdatesTab_ANCH_Overview";
            sAllowedCombinations[599,1] = "Manager";

            sAllowedCombinations[600,0] = "TID_ManagerUpdatesTab_ANCH_UpdateInstallationProgress";
            sAllowedCombinations[600,1] = "Manager";

            sAllowedCombinations[601,0] = "TID_ManagerUpdatesTab_ANCH_UpdateWasDetected";
            sAllowedCombinations[601,1] = "Manager";

            // Rows 602 to 608 list TID_REFCONmanager_Intro under "Manager", while other topics
            // beginning with REFCON sit under "MaintainingVALREREN". A shared start in the ID does
            // not decide the file.
            sAllowedCombinations[602,0] = "TID_REFCONmanager_Intro";
            sAllowedCombinations[602,1] = "Manager";

            sAllowedCombinations[603,0] = "TID_REFCONmanager_Intro_ANCH_ManagerStartIdent";
            sAllowedCombinations[603,1] = "Manager";

            sAllowedCombinations[604,0] = "TID_REFCONmanager_Intro_ANCH_MANAGERtaskbarIcon";
            sAllowedCombinations[604,1] = "Manager";

            sAllowedCombinations[605,0] = "TID_REFCONmanager_Intro_ANCH_OpeningTheMANAGER";
            sAllowedCombinations[605,1] = "Manager";

            sAllowedCombinations[606,0] = "TID_REFCONmanager_Intro_ANCH_Overview";
            sAllowedCombinations[606,1] = "Manager";

            sAllowedCombinations[607,0] = "TID_REFCONmanager_Intro_ANCH_UnderstandingTheMANAGER";
            sAllowedCombinations[607,1] = "Manager";

            sAllowedCombinations[608,0] = "TID_REFCONmanager_Intro_ANCH_WhenDoYouUseTheMANAGER";
            sAllowedCombinations[608,1] = "Manager";

            // Row 609 opens the 36-row block for "RDCinVALREREN". TID_Operating_RDC_from_VALREREN,
            // rows 609 to 618, has nine anchors.
            sAllowedCombinations[609,0] = "TID_Operating_RDC_from_VALREREN";
            // Rows 609 to 644 belong to file "RDCinVALREREN".
            sAllowedCombinations[609,1] = "RDCinVALREREN";

            sAllowedCombinations[610,0] = "TID_Operating_RDC_from_VALREREN_ANCH_Exceptions";
            sAllowedCombinations[610,1] = "RDCinVALREREN";

            sAllowedCombinations[611,0] = "TID_Operating_RDC_from_VALREREN_ANCH_OptionMenu";
            sAllowedCombinations[611,1] = "RDCinVALREREN";

            sAllowedCombinations[612,0] = "TID_Operating_RDC_from_VALREREN_ANCH_Overview";
            sAllowedCombinations[612,1] = "RDCinVALREREN";

            sAllowedCombinations[613,0] = "TID_Operating_RDC_from_VALREREN_ANCH_RDC_ELEMENTdetails";
            sAllowedCombinations[613,1] = "RDCinVALREREN";

            sAllowedCombinations[614,0] = "TID_Operating_RDC_from_VALREREN_ANCH_RDC_ELEMENTextension";
            sAllowedCombinations[614,1] = "RDCinVALREREN";

            sAllowedCombinations[615,0] = "TID_Operating_RDC_from_VALREREN_ANCH_RDC_SHORTstatusViewer";
            sAllowedCombinations[615,1] = "RDCinVALREREN";

            sAllowedCombinations[616,0] = "TID_Operating_RDC_from_VALREREN_ANCH_RDCmainSchedule";
            sAllowedCombinations[616,1] = "RDCinVALREREN";

            sAllowedCombinations[617,0] = "TID_Operating_RDC_from_VALREREN_ANCH_RDCsidePanelElement";
            sAllowedCombinations[617,1] = "RDCinVALREREN";

            sAllowedCombinations[618,0] = "TID_Operating_RDC_from_VALREREN_ANCH_RemovingRDCalarmFromSHORT_PRODUCT_NAME";
            sAllowedCombinations[618,1] = "RDCinVALREREN";

            // Rows 619 to 621 hold TID_Preparing_PC_for_RDC_MarkII and two anchors. MarkII is
            // matched exactly, including its capitals.
            sAllowedCombinations[619,0] = "TID_Preparing_PC_for_RDC_MarkII";
            sAllowedCombinations[619,1] = "RDCinVALREREN";

            sAllowedCombinations[620,0] = "TID_Preparing_PC_for_RDC_MarkII_ANCH_PreparationProcedure";
            sAllowedCombinations[620,1] = "RDCinVALREREN";

            sAllowedCombinations[621,0] = "TID_Preparing_PC_for_RDC_MarkII_ANCH_WindowsXPonly";
            sAllowedCombinations[621,1] = "RDCinVALREREN";

            // Rows 622 to 630 list TID_RDC_CreatingCustomWalkRoute and
            // TID_RDC_Default_WalkRoute_Organisation. Walkroute and WalkRoute differ in case
            // between rows, and each is accepted only as spelled in its own row.
            sAllowedCombinations[622,0] = "TID_RDC_CreatingCustomWalkRoute";
            sAllowedCombinations[622,1] = "RDCinVALREREN";

            sAllowedCombinations[623,0] = "TID_RDC_CreatingCustomWalkRoute_ANCH_Customisation";
            sAllowedCombinations[623,1] = "RDCinVALREREN";

            sAllowedCombinations[624,0] = "TID_RDC_CreatingCustomWalkRoute_ANCH_ExportingDefaultWalkroute";
            sAllowedCombinations[624,1] = "RDCinVALREREN";

            sAllowedCombinations[625,0] = "TID_RDC_CreatingCustomWalkRoute_ANCH_ImportingTextfile";
            sAllowedCombinations[625,1] = "RDCinVALREREN";

            sAllowedCombinations[626,0] = "TID_RDC_CreatingCustomWalkRoute_ANCH_Overview";
            sAllowedCombinations[626,1] = "RDCinVALREREN";

            sAllowedCombinations[627,0] = "TID_RDC_Default_WalkRoute_Organisation";
            sAllowedCombinations[627,1] = "RDCinVALREREN";

            sAllowedCombinations[628,0] = "TID_RDC_Default_WalkRoute_Organisation_ANCH_HowDefaultWalkRouteIsOrganisedShip";
            sAllowedCombinations[628,1] = "RDCinVALREREN";

            sAllowedCombinations[629,0] = "TID_RDC_Default_WalkRoute_Organisation_ANCH_HowDefaultWalkrouteOrganisedTerminal";
            sAllowedCombinations[629,1] = "RDCinVALREREN";

            sAllowedCombinations[630,0] = "TID_RDC_Default_WalkRoute_Organisation_ANCH_Overview";
            sAllowedCombinations[630,1] = "RDCinVALREREN";

            // TID_RDC_Preparation_Selection, rows 631 to 638, has seven anchors. A hit on the last
            // one, row 638, costs 639 bookmark comparisons.
            sAllowedCombinations[631,0] = "TID_RDC_Preparation_Selection";
            sAllowedCombinations[631,1] = "RDCinVALREREN";

            sAllowedCombinations[632,0] = "TID_RDC_Preparation_Selection_ANCH_DefiningSortingOrder";
            sAllowedCombinations[632,1] = "RDCinVALREREN";

            sAllowedCombinations[633,0] = "TID_RDC_Preparation_Selection_ANCH_Overview";
            sAllowedCombinations[633,1] = "RDCinVALREREN";

            sAllowedCombinations[634,0] = "TID_RDC_Preparation_Selection_ANCH_RDC_PreparationSelectionDialog";
            sAllowedCombinations[634,1] = "RDCinVALREREN";

            sAllowedCombinations[635,0] = "TID_RDC_Preparation_Selection_ANCH_SelectingAnRDClist";
            sAllowedCombinations[635,1] = "RDCinVALREREN";

            sAllowedCombinations[636,0] = "TID_RDC_Preparation_Selection_ANCH_SelectingFilter";
            sAllowedCombinations[636,1] = "RDCinVALREREN";

            sAllowedCombinations[637,0] = "TID_RDC_Preparation_Selection_ANCH_UsingFilterOrList";
            sAllowedCombinations[637,1] = "RDCinVALREREN";

            sAllowedCombinations[638,0] = "TID_RDC_Preparation_Selection_ANCH_UsingSelectedCONT_SUMM";
            sAllowedCombinations[638,1] = "RDCinVALREREN";

            // Rows 639 to 644 end this block with TID_RDCinVALREREN_Intro, whose topic repeats the
            // file name. The file is still checked separately against column 1.
            sAllowedCombinations[639,0] = "TID_RDCinVALREREN_Intro";
            sAllowedCombinations[639,1] = "RDCinVALREREN";

            sAllowedCombinations[640,0] = "TID_RDCinVALREREN_Intro_ANCH_Overview";
            sAllowedCombinations[640,1] = "RDCinVALREREN";

            sAllowedCombinations[641,0] = "TID_RDCinVALREREN_Intro_ANCH_RDCmonitoredContainers";
            sAllowedCombinations[641,1] = "RDCinVALREREN";

            sAllowedCombinations[642,0] = "TID_RDCinVALREREN_Intro_ANCH_RecommendedSchedule";
            sAllowedCombinations[642,1] = "RDCinVALREREN";

            sAllowedCombinations[643,0] = "TID_RDCinVALREREN_Intro_ANCH_TheHandheldComputer";
            sAllowedCombinations[643,1] = "RDCinVALREREN";

            sAllowedCombinations[644,0] = "TID_RDCinVALREREN_Intro_ANCH_WhyUseRDC";
            sAllowedCombinations[644,1] = "RDCinVALREREN";

            // Rows 645 to 657, 13 rows, list file "EmailNotification": TID_EmailNotification_Intro
            // with six anchors and TID_EmailNotificationSetup with five.
            sAllowedCombinations[645,0] = "TID_EmailNotification_Intro";
            sAllowedCombinations[645,1] = "EmailNotification";

            sAllowedCombinations[646,0] = "TID_EmailNotification_Intro_ANCH_ActionCategoriesAndNotificationGroups";
            sAllowedCombinations[646,1] = "EmailNotification";

            sAllowedCombinations[647,0] = "TID_EmailNotification_Intro_ANCH_CustomersContribution";
            sAllowedCombinations[647,1] = "EmailNotification";

            sAllowedCombinations[648,0] = "TID_EmailNotification_Intro_ANCH_EmailTemplates";
            sAllowedCombinations[648,1] = "EmailNotification";

            sAllowedCombinations[649,0] = "TID_EmailNotification_Intro_ANCH_Installation";
            sAllowedCombinations[649,1] = "EmailNotification";

            sAllowedCombinations[650,0] = "TID_EmailNotification_Intro_ANCH_Overview";
            sAllowedCombinations[650,1] = "EmailNotification";

            sAllowedCombinations[651,0] = "TID_EmailNotification_Intro_ANCH_TheSendingOfEmails";
            sAllowedCombinations[651,1] = "EmailNotification";

            // Trace: CheckCombination("EmailNotification",
            // "TID_EmailNotificationSetup_ANCH_Overview") matches at row 657 after 658 bookmark
            // comparisons. The same ID with "Main" scans all 727 rows and returns false.
            sAllowedCombinations[652,0] = "TID_EmailNotificationSetup";
            sAllowedCombinations[652,1] = "EmailNotification";

            sAllowedCombinations[653,0] = "TID_EmailNotificationSetup_ANCH_ActionCategoryGroupConfiguration";
            sAllowedCombinations[653,1] = "EmailNotification";

            sAllowedCombinations[654,0] = "TID_EmailNotificationSetup_ANCH_AddingAnEMAILrecipient";
            sAllowedCombinations[654,1] = "EmailNotification";

            sAllowedCombinations[655,0] = "TID_EmailNotificationSetup_ANCH_CommonConfiguration";
            sAllowedCombinations[655,1] = "EmailNotification";

            sAllowedCombinations[656,0] = "TID_EmailNotificationSetup_ANCH_EditingRecipientList";
            sAllowedCombinations[656,1] = "EmailNotification";

            sAllowedCombinations[657,0] = "TID_EmailNotificationSetup_ANCH_Overview";
            sAllowedCombinations[657,1] = "EmailNotification";

            // Rows 658 to 680, 23 rows, list file "UserAuthentication" under four topics: _Intro,
            // Administration, DailyUse and Setup.
            sAllowedCombinations[658,0] = "TID_UserAuthentication_Intro";
            sAllowedCombinations[658,1] = "UserAuthentication";

            sAllowedCombinations[659,0] = "TID_UserAuthentication_Intro_ANCH_Overview";
            sAllowedCombinations[659,1] = "UserAuthentication";

            sAllowedCombinations[660,0] = "TID_UserAuthentication_Intro_ANCH_PurposeOfUSER_AUTHENTICATION";
            sAllowedCombinations[660,1] = "UserAuthentication";

            sAllowedCombinations[661,0] = "TID_UserAuthentication_Intro_ANCH_SecurityLevels";
            sAllowedCombinations[661,1] = "UserAuthentication";

            sAllowedCombinations[662,0] = "TID_UserAuthenticationAdministration";
            sAllowedCombinations[662,1] = "UserAuthentication";

            sAllowedCombinations[663,0] = "TID_UserAuthenticationAdministration_ANCH_ExampleUserAccountsAndRoles";
            sAllowedCombinations[663,1] = "UserAuthentication";

            sAllowedCombinations[664,0] = "TID_UserAuthenticationAdministration_ANCH_Overview";
            sAllowedCombinations[664,1] = "UserAuthentication";

            sAllowedCombinations[665,0] = "TID_UserAuthenticationAdministration_ANCH_UserAccountEditor";
            sAllowedCombinations[665,1] = "UserAuthentication";

            sAllowedCombinations[666,0] = "TID_UserAuthenticationAdministration_ANCH_UserAdministratorAccess";
            sAllowedCombinations[666,1] = "UserAuthentication";

            sAllowedCombinations[667,0] = "TID_UserAuthenticationAdministration_ANCH_UserAdministratorDialogBox";
            sAllowedCombinations[667,1] = "UserAuthentication";

            sAllowedCombinations[668,0] = "TID_UserAuthenticationAdministration_ANCH_UserRoleAdministratorDialogBox";
            sAllowedCombinations[668,1] = "UserAuthentication";

            sAllowedCombinations[669,0] = "TID_UserAuthenticationAdministration_ANCH_UserRoleEditor";
            sAllowedCombinations[669,1] = "UserAuthentication";

            // TID_UserAuthenticationDailyUse, rows 670 to 677, has seven anchors. Trace: its
            // WhoIsLoggedOn anchor matches at row 677 after 678 bookmark comparisons.
            sAllowedCombinations[670,0] = "TID_UserAuthenticationDailyUse";
            sAllowedCombinations[670,1] = "UserAuthentication";

            sAllowedCombinations[671,0] = "TID_UserAuthenticationDailyUse_ANCH_AutomaticLogOffByTimeout";
            sAllowedCombinations[671,1] = "UserAuthentication";

            sAllowedCombinations[672,0] = "TID_UserAuthenticationDailyUse_ANCH_EnteringUserIDandPassword";
            sAllowedCombinations[672,1] = "UserAuthentication";

            sAllowedCombinations[673,0] = "TID_UserAuthenticationDailyUse_ANCH_LoggingOff";
            sAllowedCombinations[673,1] = "UserAuthentication";

            sAllowedCombinations[674,0] = "TID_UserAuthenticationDailyUse_ANCH_LoggingOnAtDemand";
            sAllowedCombinations[674,1] = "UserAuthentication";

            sAllowedCombinations[675,0] = "TID_UserAuthenticationDailyUse_ANCH_LoggingOnByChoice";
            sAllowedCombinations[675,1] = "UserAuthentication";

            sAllowedCombinations[676,0] = "TID_UserAuthenticationDailyUse_ANCH_Overview";
            sAllowedCombinations[676,1] = "UserAuthentication";

            sAllowedCombinations[677,0] = "TID_UserAuthenticationDailyUse_ANCH_WhoIsLoggedOn";
            sAllowedCombinations[677,1] = "UserAuthentication";

            sAllowedCombinations[678,0] = "TID_UserAuthenticationSetup";
            sAllowedCombinations[678,1] = "UserAuthentication";

            sAllowedCombinations[679,0] = "TID_UserAuthenticationSetup_ANCH_Overview";
            sAllowedCombinations[679,1] = "UserAuthentication";

            sAllowedCombinations[680,0] = "TID_UserAuthenticationSetup_ANCH_SecuritySetupAccess";
            sAllowedCombinations[680,1] = "UserAuthentication";

            // Rows 681 to 710, 30 rows, list file "PlanningSystemInterface".
            // TID_PlanningSystemInterface_Intro has ten anchors, rows 682 to 691.
            sAllowedCombinations[681,0] = "TID_PlanningSystemInterface_Intro";
            sAllowedCombinations[681,1] = "PlanningSystemInterface";

            sAllowedCombinations[682,0] = "TID_PlanningSystemInterface_Intro_ANCH_CommunicationStatus";
            sAllowedCombinations[682,1] = "PlanningSystemInterface";

            sAllowedCombinations[683,0] = "TID_PlanningSystemInterface_Intro_ANCH_Data_transferred_from_VALREREN";
            sAllowedCombinations[683,1] = "PlanningSystemInterface";

            sAllowedCombinations[684,0] = "TID_PlanningSystemInterface_Intro_ANCH_Data_transferred_to_VALREREN";
            sAllowedCombinations[684,1] = "PlanningSystemInterface";

            sAllowedCombinations[685,0] = "TID_PlanningSystemInterface_Intro_ANCH_OptionsMenu";
            sAllowedCombinations[685,1] = "PlanningSystemInterface";

            sAllowedCombinations[686,0] = "TID_PlanningSystemInterface_Intro_ANCH_Overview";
            sAllowedCombinations[686,1] = "PlanningSystemInterface";

            sAllowedCombinations[687,0] = "TID_PlanningSystemInterface_Intro_ANCH_Overview_of_transferred_data";
            sAllowedCombinations[687,1] = "PlanningSystemInterface";

            sAllowedCombinations[688,0] = "TID_PlanningSystemInterface_Intro_ANCH_PLAN_SYS_INTERFACEfailureAlarm";
            sAllowedCombinations[688,1] = "PlanningSystemInterface";

            sAllowedCombinations[689,0] = "TID_PlanningSystemInterface_Intro_ANCH_PurposesOfPLAN_SYS_INTERFACE";
            sAllowedCombinations[689,1] = "PlanningSystemInterface";

            sAllowedCombinations[690,0] = "TID_PlanningSystemInterface_Intro_ANCH_RequestAllCommand";
            sAllowedCombinations[690,1] = "PlanningSystemInterface";

            sAllowedCombinations[691,0] = "TID_PlanningSystemInterface_Intro_ANCH_SendAllCommand";
            sAllowedCombinations[691,1] = "PlanningSystemInterface";

            // TID_PlanningSystemInterfaceLiveWindow, rows 692 to 696, and
            // TID_PlanningSystemInterfaceSetup, rows 697 to 703, follow. Each starts with the same
            // text as the _Intro topic, but each is matched only as a whole string.
            sAllowedCombinations[692,0] = "TID_PlanningSystemInterfaceLiveWindow";
            sAllowedCombinations[692,1] = "PlanningSystemInterface";

            sAllowedCombinations[693,0] = "TID_PlanningSystemInterfaceLiveWindow_ANCH_Overview";
            sAllowedCombinations[693,1] = "PlanningSystemInterface";

            sAllowedCombinations[694,0] = "TID_PlanningSystemInterfaceLiveWindow_ANCH_ShowOrHideAliveMessages";
            sAllowedCombinations[694,1] = "PlanningSystemInterface";

            sAllowedCombinations[695,0] = "TID_PlanningSystemInterfaceLiveWindow_ANCH_StatusIndication";
            sAllowedCombinations[695,1] = "PlanningSystemInterface";

            sAllowedCombinations[696,0] = "TID_PlanningSystemInterfaceLiveWindow_ANCH_TheListOfMessages";
            sAllowedCombinations[696,1] = "PlanningSystemInterface";

            sAllowedCombinations[697,0] = "TID_PlanningSystemInterfaceSetup";
            sAllowedCombinations[697,1] = "PlanningSystemInterface";

            sAllowedCombinations[698,0] = "TID_PlanningSystemInterfaceSetup_ANCH_AdvancedOptions";
            sAllowedCombinations[698,1] = "PlanningSystemInterface";

            sAllowedCombinations[699,0] = "TID_PlanningSystemInterfaceSetup_ANCH_CommunicationSetup";
            sAllowedCombinations[699,1] = "PlanningSystemInterface";

            sAllowedCombinations[700,0] = "TID_PlanningSystemInterfaceSetup_ANCH_Overview";
            sAllowedCombinations[700,1] = "PlanningSystemInterface";

            sAllowedCombinations[701,0] = "TID_PlanningSystemInterfaceSetup_ANCH_PreparingPLANNING_SYSTEM";
            sAllowedCombinations[701,1] = "PlanningSystemInterface";

            sAllowedCombinations[702,0] = "TID_PlanningSystemInterfaceSetup_ANCH_TimerBasedDataTransmission";
            sAllowedCombinations[702,1] = "PlanningSystemInterface";

            sAllowedCombinations[703,0] = "TID_PlanningSystemInterfaceSetup_ANCH_TransmissionLogFiles";
            sAllowedCombinations[703,1] = "PlanningSystemInterface";

            // TID_PlanningSystemInterfaceTroubleShooting, rows 704 to 710, has six anchors written
            // with underscores between words, and these must be passed exactly as written.
            sAllowedCombinations[704,0] = "TID_PlanningSystemInterfaceTroubleShooting";
            sAllowedCombinations[704,1] = "PlanningSystemInterface";

            sAllowedCombinations[705,0] = "TID_PlanningSystemInterfaceTroubleShooting_ANCH_Change_Container_ID_does_not_work";
            sAllowedCombinations[705,1] = "PlanningSystemInterface";

            sAllowedCombinations[706,0] = "TID_PlanningSystemInterfaceTroubleShooting_ANCH_No_Connection_to_Terminal_System";
            sAllowedCombinations[706,1] = "PlanningSystemInterface";

            sAllowedCombinations[707,0] = "TID_PlanningSystemInterfaceTroubleShooting_ANCH_Not_All_Containers_Are_Deleted";
            sAllowedCombinations[707,1] = "PlanningSystemInterface";

            sAllowedCombinations[708,0] = "TID_PlanningSystemInterfaceTroubleShooting_ANCH_Overview";
            sAllowedCombinations[708,1] = "PlanningSystemInterface";

            sAllowedCombinations[709,0] = "TID_PlanningSystemInterfaceTroubleShooting_ANCH_Request_for_Reefer_Monitor_Data";
            sAllowedCombinations[709,1] = "PlanningSystemInterface";

            sAllowedCombinations[710,0] = "TID_PlanningSystemInterfaceTroubleShooting_ANCH_Starting_Up";
            sAllowedCombinations[710,1] = "PlanningSystemInterface";

            // Rows 711 to 726, 16 rows, form the last block, file "FourpoleMonitoring" with a
            // lower-case p. The topic TID_FourPoleMonitoring_Intro uses a capital P, so giving
            // "FourPoleMonitoring" as the file fails the file test at every row and the call
            // returns false.
            sAllowedCombinations[711,0] = "TID_Fourpole_maintenance";
            sAllowedCombinations[711,1] = "FourpoleMonitoring";

            sAllowedCombinations[712,0] = "TID_Fourpole_maintenance_ANCH_ChangingTheFourPoleConfiguration";
            sAllowedCombinations[712,1] = "FourpoleMonitoring";

            sAllowedCombinations[713,0] = "TID_Fourpole_maintenance_ANCH_EditingUsersDescription";
            sAllowedCombinations[713,1] = "FourpoleMonitoring";

            sAllowedCombinations[714,0] = "TID_Fourpole_maintenance_ANCH_ExchangingPlugs";
            sAllowedCombinations[714,1] = "FourpoleMonitoring";

            sAllowedCombinations[715,0] = "TID_Fourpole_maintenance_ANCH_FMMsInSystemDevicesList";
            sAllowedCombinations[715,1] = "FourpoleMonitoring";

            sAllowedCombinations[716,0] = "TID_Fourpole_maintenance_ANCH_FMUsInSystemDevicesList";
            sAllowedCombinations[716,1] = "FourpoleMonitoring";

            sAllowedCombinations[717,0] = "TID_Fourpole_maintenance_ANCH_FourPoleConfiguration";
            sAllowedCombinations[717,1] = "FourpoleMonitoring";

            sAllowedCombinations[718,0] = "TID_Fourpole_maintenance_ANCH_InspectingTheFourPoleConfiguration";
            sAllowedCombinations[718,1] = "FourpoleMonitoring";

            sAllowedCombinations[719,0] = "TID_Fourpole_maintenance_ANCH_ReplacingAstation";
            sAllowedCombinations[719,1] = "FourpoleMonitoring";

            sAllowedCombinations[720,0] = "TID_Fourpole_maintenance_ANCH_UnderstandingTheFMM";
            sAllowedCombinations[720,1] = "FourpoleMonitoring";

            // TID_FourPoleMonitoring_Intro covers rows 721 to 726. Casing also differs between the
            // two topics of this block, TID_Fourpole_maintenance and TID_FourPoleMonitoring_Intro,
            // and each is matched as written.
            sAllowedCombinations[721,0] = "TID_FourPoleMonitoring_Intro";
            sAllowedCombinations[721,1] = "FourpoleMonitoring";

            sAllowedCombinations[722,0] = "TID_FourPoleMonitoring_Intro_ANCH_AlarmsRelatedToFourPoleMonitoring";
            sAllowedCombinations[722,1] = "FourpoleMonitoring";

            sAllowedCombinations[723,0] = "TID_FourPoleMonitoring_Intro_ANCH_CONT_SUMMcolumnsRelevantToFourpole";
            sAllowedCombinations[723,1] = "FourpoleMonitoring";

            sAllowedCombinations[724,0] = "TID_FourPoleMonitoring_Intro_ANCH_Overview";
            sAllowedCombinations[724,1] = "FourpoleMonitoring";

            sAllowedCombinations[725,0] = "TID_FourPoleMonitoring_Intro_ANCH_ThePredefinedFourPoleList";
            sAllowedCombinations[725,1] = "FourpoleMonitoring";

            // Row 726 is the last index of the 727-row allocation. Every row from 0 to 726 now
            // holds two non-null strings, and GetUpperBound(0) returns 726 in CheckCombination.
            // Adding a pair means writing index 727 and raising the allocation to 728 rows;
            // otherwise the assignment throws IndexOutOfRangeException each time a HelpChecker is
            // constructed.
            sAllowedCombinations[726,0] = "TID_FourPoleMonitoring_Intro_ANCH_UsingFourPoleMonitoring";
            sAllowedCombinations[726,1] = "FourpoleMonitoring";
        }
    }
}
