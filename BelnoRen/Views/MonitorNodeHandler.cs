using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.ModelViewController;
using ValrerenTimeHandling;
using Valreren.Domain.TechnicalServices.RcEventLog;
using BelnoRen.Printing;
using System.Net;
using System.Linq.Expressions;

namespace BelnoRen.Views
{
    /// <summary>
    /// Handler for keeping track of all PCs, if online or offline, and more
    /// </summary>
    public class MonitorNodeHandler
    {
        // Constants
        const string c_MainPCname = "VALREREN Main PC";			// The default name of the majn PC

        const string c_keyName = "UniqueName";					// The key in the windows-registry

        const string c_RegPath = @"Software\Valreren\Valreren6\";	// The general registry path used by VALREREN 6

        const string c_monitorKey = "Monitor";					// The registry key for BelnoRen

        /// <summary>
        /// Negative on purpose: it is added to the current time to get the oldest TimeOfNext that
        /// still runs without asking. -5 * 12 = -60 minutes.
        /// </summary>
        const int c_PrintExportOverdueLimit = -5 * 12;			// Max minutes after Next Print/Export time during which it is still printed automatically

        // Members
        private string m_UsersPCname = string.Empty;			// The name that this user has for this PC, something like "Lab #3 by entrance"

        private string m_MachineName = string.Empty;			// The windows name of this PC

        private string m_WindowsUsersId = string.Empty;			// The name this current user has in windows, the login name

        private string m_MyUniqueName = string.Empty;			// The name this PC has in the monitor nodes collection, something like "Local PC: Lab #3 by entrance"

        private IMonitorNodeBroker m_MonitorNodeBroker = null;	// Communication class for this class towards the VALREREN Data Engine

        private IRcEventLogBroker m_RcEvLogBroker = null;		// Monitor Event Logger

        private IMVCController m_Controller = null;				// Used to get BusinessObjectLists.

        private Form m_Parent = null;							// In order to be able to open modal dialog boxes

        private int m_PEjobInProgress = 0;						// 0= not checked yet, 1 = yes in progress, 2 = not in progress

        private int m_SecondCount = 0;							// For regular low priority operations

        /// <summary>
        /// CTOR
        /// </summary>
        private MonitorNodeHandler()
        {
            // Nothing to do here for now
        }

        /// <summary>
        /// Singleton implementation
        /// </summary>
        public static MonitorNodeHandler Instance
        {
            get
            {
                // Not thread-safe; the instance is expected to be created and used from the UI
                // thread.
                if (m_Instance == null)
                    m_Instance = new MonitorNodeHandler();
                return m_Instance;
            }
        }

        /// <summary>
        /// Register this PC as a MonitorNode and start maintaining the BO collection
        /// </summary>
        /// <param name="monitorNodeBroker">for access to backend/DE</param>
        /// <param name="settingsBroker">to be able to get included nr of monitors</param>
        /// <param name="rcEvLogBroker">to be able to log events on the DE</param>
        /// <param name="parent">Parent window, to be able to open modal dialog boxes</param>
        /// <param name="controller">for collecting business object lists</param>
        /// <returns>false if this monitor application cannot start, for instance, if the unique name is unacceptable, application shall then be closed</returns>
        public static bool CanMonitorStart(IMonitorNodeBroker monitorNodeBroker, ISystemSettingsBroker settingsBroker, IRcEventLogBroker rcEvLogBroker, Form parent, IMVCController controller)
        {
            return Instance.CanMonitorStartP(monitorNodeBroker, settingsBroker, rcEvLogBroker, parent, controller);
        }

        /// <summary>
        /// Method that actually implements Register This as a MonitorNode
        /// </summary>
        /// <param name="monitorNodeBroker">for access to backend/DE</param>
        /// <param name="settingsBroker">to be able to get included nr of monitors</param>
        /// <param name="rcEvLogBroker">to be able to log events on the DE</param>
        /// <param name="parent">Parent window, to be able to open modal dialog boxes</param>
        /// <returns>false if this monitor application cannot start, for instance, if the unique name is unacceptable, application shall then be closed</returns>
        private bool CanMonitorStartP(IMonitorNodeBroker monitorNodeBroker, ISystemSettingsBroker settingsBroker, IRcEventLogBroker rcEvLogBroker, Form parent, IMVCController controller)
        {
            m_MonitorNodeBroker = monitorNodeBroker;
            m_RcEvLogBroker = rcEvLogBroker;
            m_Controller = controller;
            m_Parent = parent;

            // Get name of this PC
            if (!CheckMonitorName())
                return false;

            // Get ip-address
            IPAddress[] addr = Dns.GetHostAddresses(Dns.GetHostName());

            // Convert into list of string
            List<string> theIpList = new List<string>();
            for (int i = 0; i < addr.Length; i++)
                theIpList.Add(addr[i].ToString());

            MonitorNamingResult result = m_MonitorNodeBroker.TrySetMonitorUniqueName(out m_MyUniqueName, m_UsersPCname, m_MachineName, m_WindowsUsersId, theIpList, false);
            switch (result)
            {
                case MonitorNamingResult.FailNoConnection:      // Could not talk to DataEngine

                case MonitorNamingResult.FailNobodyKnows:       // Unexpected error
                    {
                        return false;
                    }

                case MonitorNamingResult.OkFirstToGiveName:     // This PC became ready to play with the Monitor nodes
                case MonitorNamingResult.OkAfterInstanceWentAway:
                default:
                    {
                        // Only after taking over a name left by an instance that went away does it
                        // wait 2 seconds before continuing.
                        if (result == MonitorNamingResult.OkAfterInstanceWentAway)
                            System.Threading.Thread.Sleep(2000); // Give it a chance to get file access if DE is about to start and copy a new (matching) SimpleLogger file

                        // Get included number of monitors
                        int includedMonitors = settingsBroker.MaxNumberOfMonitors;

                        // This PC can only start monitor application if it doesn't exceed the allowed number of monitors
                        bool isAllowedToStart = m_MonitorNodeBroker.IsMonitorAllowedToStart(m_MyUniqueName);
                        // The limit check is done by the data engine for this unique name;
                        // includedMonitors is read only for the message shown to the user.
                        if (!isAllowedToStart)
                        {
                            // Get all Monitor Nodes
                            var theNodes = m_Controller.GetBrokerObjects<IMonitorNodeBroker, IMonitorNode>();

                            // Compose list of Monitor Names and their windows names that alreday are online
                            string existingMonitors = string.Empty;
                            // Only nodes that are online are listed, because those are the ones
                            // the user can exit to free a slot.
                            foreach (IMonitorNode item in theNodes)
                            {
                                if (item.OnlineState == MonitorNodeStates.Online)
                                    existingMonitors += "\n" + item.UserDecidedNamePart + " (" + item.UsersWindowsLoginName + ")";
                            }

                            // The wait form is closed first so it does not cover the modal license
                            // warning.
                            WaitForm.Close();
                            LicenseLimitationWarning z = new LicenseLimitationWarning();
                            z.TopMost = true;
                            z.WarningCaption = Valreren.Translation.Translator.Translate("Too many Monitors");

                            z.LicenseLimIcon = BaseMonitorWpfLibrary.LicenseLimIcons.Error;
                            z.WarningDescription =
                                Valreren.Translation.Translator.Translate("You are attempting to start a BelnoRen, ") +
                                Valreren.Translation.Translator.Translate("however, already the maximum number of Monitors, ") + " " + includedMonitors + ",  " + Valreren.Translation.Translator.Translate("are running.");
                            z.ImmediateRemidy =
                                Valreren.Translation.Translator.Translate("You need to Exit one of the following VALREREN Monitors ") +
                                Valreren.Translation.Translator.Translate("to be able to start this one:") + existingMonitors;
                            z.LinkIntro =
                                Valreren.Translation.Translator.Translate("Note: It is possible to purchase a higher ") +
                                Valreren.Translation.Translator.Translate("number of Monitors, please refer to:");
                            z.ShowDialog(parent);

                            return false;
                        }

                        // Let UI take notice when Local PC online State is Updated etcetera
                        GetLocalNode().PropertyChanged += new PropertyChangedEventHandler(MonitorNodeHandler_PropertyChanged);
                        return true;
                    }
            }
        }

        /// <summary>
        /// Make the print export operations considering changes to the print export jobs
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">arguments</param>
        void MonitorNodeHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is taken from a lambda so a rename of AutoPrintExportJobs stays in step
            // with this comparison. Any change of the job list starts an immediate check.
            if (e.PropertyName.Equals(GetPropertyName(() => GetLocalNode().AutoPrintExportJobs)))
                CheckPrintJobs();
        }

        /// <summary>
        /// Check that this PC has already been registered with a friendly name. If not, prompt for one. Return false
        /// if there is a problem with the user's choice.
        /// </summary>
        /// <returns>True if we are OK to continue</returns>
        private bool CheckMonitorName()
        {
            m_MachineName = System.Environment.MachineName;
            m_WindowsUsersId = System.Environment.UserName;

            string monitorWindowsName = string.Empty;
            // Read this PC's name from registry

            RegistryKey monitorRegKey = null;
            try
            {
                monitorRegKey = Registry.CurrentUser.OpenSubKey(c_RegPath + c_monitorKey);
                // A missing key makes OpenSubKey return null, and the NullReferenceException is
                // swallowed by the catch, which leaves the name empty and leads to the first-time
                // prompt.
                monitorWindowsName = monitorRegKey.GetValue(c_keyName, string.Empty).ToString();
            }
            catch { } 
            finally
            {
                if(monitorRegKey !=null)
                    monitorRegKey.Close();
            }                    

            if (monitorWindowsName.Equals(string.Empty))
            {
                // This is first time, or the registry value has been deleted ==> create it
                return EditMonitorName(string.Empty);
            }

            // This is not first time, continue =>
            m_UsersPCname = monitorWindowsName;
            return true;
        }

        /// <summary>
        /// Method to handle the modifaction of Monitors name. This method can be used both when creating a new Monitors name and when modifying an existing one.
        /// </summary>
        /// <param name="oldName">if invoked from LocationProps, this is the current description, otherwise empty string</param>
        /// <returns>true if new value was entered, false if operation is canceled</returns>
        private bool EditMonitorName(string oldName)
        {
            string usersDesription = oldName;
            // The PC running the data engine gets the fixed main name with no prompt; any other PC
            // is asked for a description.
            if (string.IsNullOrEmpty(usersDesription) && this.IsThisMainPC())
                usersDesription = c_MainPCname;
            else
            {
                if (string.IsNullOrEmpty(usersDesription))
                    usersDesription = m_MonitorNodeBroker.GetDefaultPCname(System.Environment.MachineName);

                // Prompt the user for a pc description/full name/user reference name/friendly name/user decided name...
                EditNodeDescription frmDescription = new EditNodeDescription();
                frmDescription.TopMost = true;
                frmDescription.TheText = usersDesription;
                frmDescription.TheCaption = Valreren.Translation.Translator.Translate("Enter PC description");
                frmDescription.TheGuide = Valreren.Translation.Translator.Translate("Please enter a unique, significant description of this PC, for example, where it is located");
                // Loops until an acceptable text is entered; closing the dialog without a valid
                // text brings it back, so this prompt cannot be cancelled.
                while (true)
                {
                    frmDescription.ShowDialog(m_Parent);
                    usersDesription = frmDescription.TheText;

                    // Check that it is acceptable
                    if (string.IsNullOrEmpty(usersDesription) || Regex.IsMatch(usersDesription, @"[^\w\ -]"))
                        frmDescription.TheGuide = Valreren.Translation.Translator.Translate("Your description of this PC was empty or contained invalid characters. Please try again");
                    else
                        break; // Accept
                }
            }

            // Write this PC's name to registry
            RegistryKey monitorRegKey = null;
            try
            {
                // Only a failed registry write aborts; the name is stored locally only after the
                // write succeeds.
                monitorRegKey = null;
                monitorRegKey = Registry.CurrentUser.CreateSubKey(c_RegPath + c_monitorKey);
                monitorRegKey.SetValue(c_keyName, usersDesription);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (monitorRegKey != null)
                    monitorRegKey.Close();
            }

            // Also save locally
            m_UsersPCname = usersDesription;

            // Reports a change only when the name is new or differs from oldName; keeping the same
            // name returns false, so callers do nothing further.
            return string.IsNullOrEmpty(oldName) || !usersDesription.Equals(oldName);
        }

        /// <summary>
        /// Determine if there is other VALREREN party running on this PC
        /// </summary>
        /// <returns>true if this is main PC, that is, the data engine is running on it</returns>
        private bool IsThisMainPC()
        {
            // Just to be sure, check if other parts are running
            Process[] processes = Process.GetProcessesByName("VALREREN6.DataEngine");
            // The data engine is detected by process name only, so a renamed engine process makes
            // this PC prompt like any other.
            return processes.Length > 0;
        }

        /// <summary>
        /// Method that regularly checks if Monitor node properties has changed and successively executes Pre-programmed Print/Export jobs
        /// </summary>
        public static void OnceAsecond()
        {
            Instance.OnceAsecondP();
        }

        /// <summary>
        /// Method that actually does the regular checks
        /// </summary>
        private void OnceAsecondP()
        {
            m_SecondCount++;

            // update mysel in the monitors collection every 15 seconds
            if (m_SecondCount > 15)
            {
                m_SecondCount = 0;
                m_MonitorNodeBroker.ImAlive(m_MyUniqueName);
            }
        }

        /// <summary>
        /// Method that maintains the "My Online status"
        /// </summary>
        public static void MonitorIsClosing()
        {
            Instance.MonitorIsClosingP();
        }

        /// <summary>
        /// Method that actually destroys the Node object for this PC in the Monitor nodes collection
        /// </summary>
        private void MonitorIsClosingP()
        {
            try
            {
                m_MonitorNodeBroker.ImClosing(m_MyUniqueName);
            }
            catch { } // just give up
        }

        /// <summary>
        /// Method for letting the user change the PC name he has taken for the PC he is using
        /// </summary>
        /// <param name="newName">the new name for this PC</param>
        /// <returns>true if is successful</returns>
        public static bool TryChangeUserDecidedName(ref string newName)
        {
            // EditMonitorName has already written the new name to the registry before the data
            // engine is asked, so a failure below still leaves the new name stored locally.
            if (Instance.EditMonitorName(Instance.m_UsersPCname))
            {
                newName = Instance.m_UsersPCname;

                // Get ip-address
                IPAddress[] addr = Dns.GetHostAddresses(Dns.GetHostName());

                // Convert into list of string
                List<string> theIpList = new List<string>();
                for (int i = 0; i < addr.Length; i++)
                    theIpList.Add(addr[i].ToString());

                MonitorNamingResult result = Instance.m_MonitorNodeBroker.TrySetMonitorUniqueName(out Instance.m_MyUniqueName, Instance.m_UsersPCname, Instance.m_MachineName, Instance.m_WindowsUsersId, theIpList, false);

                switch (result)
                {
                    case MonitorNamingResult.FailNoConnection:  // Could not talk to DataEngine

                    case MonitorNamingResult.FailNobodyKnows:   // Unexpected error
                        return false;

                    default:
                        break;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// method that determines if the given node is the local pc/ this monitor
        /// </summary>
        /// <param name="selectedNode">the node that shall be checked</param>
        /// <returns>true if this pc/monitor is the given one</returns>
        public static bool IsLocalPC(IMonitorNode selectedNode)
        {
            // All three must match; a node with the same PC name but another Windows login counts
            // as a different monitor.
            return
                (Instance.m_MachineName.Equals(selectedNode.MonitorMachineName) &&
                Instance.m_UsersPCname.Equals(selectedNode.UserDecidedNamePart) &&
                Instance.m_WindowsUsersId.Equals(selectedNode.UsersWindowsLoginName));
        }

        /// <summary>
        /// method that returns the Monitor node object that represents this PC/monitor
        /// </summary>
        /// <returns>this PC/monitor's node, or null If not found</returns>
        public static IMonitorNode GetLocalNode()
        {
            var monitorNodes = Instance.m_Controller.GetBrokerObjects<IMonitorNodeBroker, IMonitorNode>();

            if (monitorNodes != null)
            {
                foreach (IMonitorNode node in monitorNodes)
                    if (IsLocalPC(node)) return node;
            }
            return null;
        }

        /// <summary>
        /// Method that returns a Print/Export job definition from within the local node repo
        /// </summary>
        /// <param name="jobId">key to job</param>
        /// <returns>matching job</returns>
        public static AutoPrintExportJob GetPrintExportJob(string jobId)
        {
            IMonitorNode localNode = GetLocalNode();

            // Returns null when no local node is found.
            if (localNode != null && localNode.AutoPrintExportJobs != null)
            {
                foreach (AutoPrintExportJob job in localNode.AutoPrintExportJobs)
                    if (job.Id.Equals(jobId)) return job;
            }

            return null;
        }

        /// <summary>
        /// Method that administrates a create new/edit existing Pre-programmed Auto Print/Export job
        /// </summary>
        /// <param name="jobChangeType">indicating create new or edit existing, or print/export right away</param>
        /// <param name="id">In case of update existing, the id of job to update</param>
        /// <param name="jobTitle">the name of this job</param>
        /// <param name="listName">name of container list version to print/export</param>
        /// <param name="printExportTarget">the target</param>
        /// <param name="method">a file-naming method, in case of export</param>
        /// <param name="fileName">file name after a file naming method has been decided, in case of export</param>
        /// <param name="folderPath">destination folder, in case of export</param>
        /// <param name="landscape">true for landscape</param>
        /// <param name="timeOfFirst">when first up</param>
        /// <param name="timeOfLast">when last job</param>
        /// <param name="interval">how often</param>
        /// <param name="printerName">in case of print job</param>
        /// <param name="useLmt"> local time or not</param>
        /// <returns>the result of the print/export or of storing the job</returns>
        public static HeaderAndFooterPrinter.PrintExportResult SetPrintExportJob(JobChangeType jobChangeType, string id, string jobTitle, string listName, PrintExportTargets printExportTarget, string printerName, FileNamingMethods method, string folderPath, string fileName, bool landscape, DateTime timeOfFirst, DateTime timeOfLast, TimeSpan interval, bool useLmt)
        {
            // Immediate print or export happens only when no time window is given, that is,
            // MinValue to MaxValue; any other window is sent to the data engine as a scheduled
            // job.
            if (jobChangeType == JobChangeType.PrintExportNow && timeOfFirst.Equals(DateTime.MinValue) && timeOfLast.Equals(DateTime.MaxValue))
            {
                DateTime now = ValrerenTime.UtcNow;
                if (useLmt)
                    now = ValrerenTime.Now;
                return Instance.DoPrintExport(listName, printExportTarget, Instance.ComposeDestination(printExportTarget, printerName, useLmt, method, folderPath, fileName), landscape, BaseMonitor.Instance.DateTimeAsStandard(now, true, true, useLmt));
            }

            // This is to be executed by Monitor node handler
            bool isOk = Instance.m_MonitorNodeBroker.SetPrintExportJob(Instance.m_MyUniqueName, jobChangeType, id, jobTitle, listName, printExportTarget, printerName, method, folderPath, fileName, landscape, timeOfFirst, timeOfLast, interval, useLmt);

            if (isOk)
            {
                // Log this
                RcUserActionIDs rcIdToLog = RcUserActionIDs.LogWhenPushButtonLogOff;
                switch (jobChangeType)
                {
                    case JobChangeType.NewPrintExportJob:
                        rcIdToLog = RcUserActionIDs.CreateAutoPrintExportJob;
                        break;
                    case JobChangeType.UpdatePrintExportJob:
                        rcIdToLog = RcUserActionIDs.EditAutoPrintExportJob;
                        break;

                    default:
                        break;
                }

                Instance.m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(rcIdToLog, "", "", "", Guid.Empty, jobTitle, "", Valreren.Foundation.UserAuthenticationMonitor.UserAuthenticationMonitor.CurrentUser.UserID));

                return HeaderAndFooterPrinter.PrintExportResult.Success;
            }

            return HeaderAndFooterPrinter.PrintExportResult.OtherError;
        }

        /// <summary>
        /// Method that regularly checks what the Monitor node properties has
        /// </summary>
        public static void Regularly()
        {
            Instance.CheckPrintJobs();
        }

        /// <summary>
        /// Method for performing any AutoPrintExport jobs that have passed time of next
        /// </summary>
        private void CheckPrintJobs()
        {
            // Instance variable flags reentance
            if (m_PEjobInProgress > 0)
            {
                if (m_PEjobInProgress > 1) m_PEjobInProgress = 0;  // Expected to never happen but in case of errors flag is reset
                return;
            }

            IMonitorNode localNode = GetLocalNode();
            if (localNode == null) return;

            // There needs to be jobs
            if (localNode.AutoPrintExportJobs == null || localNode.AutoPrintExportJobs.Count == 0) return;

            // The flag is set only after the early returns above, so a run with no local node or
            // no jobs leaves it unchanged and the next call starts a fresh check.
            m_PEjobInProgress = 1;  // First, and only chance to flag re-entance

            // Walk through AutoPrintExport jobs
            try
            {
                foreach (AutoPrintExportJob item in localNode.AutoPrintExportJobs)
                    CheckPrintJob(item); // Well this can open up for re-entance...
            }
            finally
            {
                // Setting 2 instead of 0 makes the next call reset and skip; the call after that does
                // the work. The flag is set to 2 also when CheckPrintJob throws.
                m_PEjobInProgress = 2;
            }
        }

        /// <summary>
        /// single print/export job
        /// </summary>
        /// <param name="job">which</param>
        private void CheckPrintJob(AutoPrintExportJob job)
        {
            // Not supposed to start
            if ((job.UseLmt && job.TimeOfFirst > ValrerenTime.Now) || (!job.UseLmt && job.TimeOfFirst > ValrerenTime.UtcNow)) return;

            DateTime timeNow = ValrerenTime.UtcNow;
            if (job.UseLmt) timeNow = ValrerenTime.Now;

            // Time for execution?
            bool executeNow = job.TimeOfNext <= timeNow;

            // Not time for execution
            if (!executeNow) return;

            // It's printing time, but is it overdue?
            DateTime overdueLimit = timeNow.AddMinutes(c_PrintExportOverdueLimit);
            // Short-circuit order matters: the user is prompted only when the job is past the
            // overdue limit.
            if (job.TimeOfNext > overdueLimit || PrintThoughOverdue(timeNow, job))
            {
                // Execute the print export now
                DateTime now = ValrerenTime.UtcNow;
                if (job.UseLmt) now = ValrerenTime.Now;

                HeaderAndFooterPrinter.PrintExportResult printExportResult = DoPrintExport(job.ContainerListName, job.PrintExportTarget, ComposeDestination(job), job.Landscape, BaseMonitor.Instance.DateTimeAsStandard(now, true, true, job.UseLmt));
                if (printExportResult != HeaderAndFooterPrinter.PrintExportResult.Success)
                {
                    // Compose message
                    string printErrName = string.Empty;
                    switch (printExportResult)
                    {
                        case HeaderAndFooterPrinter.PrintExportResult.OtherError:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed");
                            break;

                        case HeaderAndFooterPrinter.PrintExportResult.PrinterNotAvailable:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed as selected printer is not available");
                            break;

                        case HeaderAndFooterPrinter.PrintExportResult.FileNotWriteable:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed as selected file is read-only or similar");
                            break;

                        case HeaderAndFooterPrinter.PrintExportResult.FolderNotFound:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed as selected destination folder was not found");
                            break;

                        case HeaderAndFooterPrinter.PrintExportResult.FolderNotWriteable:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed as file could not be written to selected folder");
                            break;

                        case HeaderAndFooterPrinter.PrintExportResult.DriveNotFound:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed as selected destination drive was not found");
                            break;

                        case HeaderAndFooterPrinter.PrintExportResult.ContainerListNotFound:
                            printErrName = Valreren.Translation.Translator.Translate("Print/export failed as selected container list version was not found");
                            break;

                        default:
                            // Success never reaches this switch; any other result not listed here
                            // throws instead of raising an alarm with an empty text.
                            throw new ArgumentOutOfRangeException();
                    }

                    // Actually log System Alarm
                    m_MonitorNodeBroker.UpdateSystemAlarm(true, printErrName, 0, false, true, m_UsersPCname + " - " + m_WindowsUsersId, true);
                }
            }

            // Calculate next Print/Export
            m_MonitorNodeBroker.CalcNextPrintExportTime(m_MyUniqueName, job.Id);
        }

        /// <summary>
        /// create destination from given job
        /// </summary>
        /// <param name="job">which job</param>
        /// <returns>output file name or printer name</returns>
        private string ComposeDestination(AutoPrintExportJob job)
        {
            return ComposeDestination(job.PrintExportTarget, job.PrinterName, job.UseLmt, job.FileNamingMethod, job.FolderPath, job.FileName);
        }

        /// <summary>
        /// create destination from given parameters
        /// </summary>
        /// <param name="target">what kind of file</param>
        /// <param name="printerName">which printer</param>
        /// <param name="useLmt">use local time for the date stamp or not</param>
        /// <param name="method">aqute timestamp name, or numeric</param>
        /// <param name="folder">folder portion of file name</param>
        /// <param name="fileName">file name portion</param>
        /// <returns>ready for use destination</returns>
        private string ComposeDestination(PrintExportTargets target, string printerName, bool useLmt, FileNamingMethods method, string folder, string fileName)
        {
            string destination;
            if (target == PrintExportTargets.Printer)
                destination = printerName;
            else
            {
                if (method == FileNamingMethods.FileExactName)
                    destination = System.IO.Path.Combine(folder, fileName + "." + target.ToString());
                else
                {
                    DateTime now = ValrerenTime.UtcNow;
                	if (useLmt) now = ValrerenTime.Now;
                    string dateString = now.ToString("yyMMdd");
                    int fileNumber = 1;

                    // Numbers the file so an existing export is never overwritten: with date
                    // 240115 and files ...2401151 and ...2401152 present, the result ends in
                    // 2401153. Numbering restarts at 1 each call, and the date follows the job's
                    // clock choice.
                    while (true)
                    {
                        if (method == FileNamingMethods.FileNameDateNumber)
                            destination = System.IO.Path.Combine(folder, fileName + AutoPrintAdministrator.c_FileNameDelimiter + dateString + fileNumber + "." + target.ToString());
                        else
                            destination = System.IO.Path.Combine(folder, dateString + fileNumber + "." + target.ToString());

                        // Avoid replacing existing file(s)
                        if (System.IO.File.Exists(destination))
                            fileNumber++;
                        else
                            break;
                    }
                }
            }

            return destination;
        }

        /// <summary>
        /// Print/export wit times as standard
        /// </summary>
        /// <param name="whichList">Container list</param>
        /// <param name="printExportTarget">Printer, PDF file or CSV file</param>
        /// <param name="destination">Destination Printer name folder and file name</param>
        /// <param name="landscape">Yes for landscape</param>
        /// <param name="now">actual time of call</param>
        /// <returns>result code</returns>
        private HeaderAndFooterPrinter.PrintExportResult DoPrintExport(string whichList, PrintExportTargets printExportTarget, string destination, bool landscape, string now)
        {
            return BaseMonitor.Instance.DoHiddenAutoPrintExport(whichList, printExportTarget, destination, landscape, now);
        }

        /// <summary>
        /// Query user about a print/export that is delayed more than 60 minutes.
        /// </summary>
        /// <param name="timeNow">actual time of call</param>
        /// <param name="job">Print/Export job</param>
        /// <returns>true if print/export is to execute</returns>
        private bool PrintThoughOverdue(DateTime timeNow, AutoPrintExportJob job)
        {
            TimeSpan delay = timeNow.Subtract(job.TimeOfNext);
            bool proceed = MessageBox.Show(Valreren.Translation.Translator.Translate("The Print/Export job") + "\n   " + job.JobTitle + "\n" + Valreren.Translation.Translator.Translate("should have executed more than ") + delay.TotalHours.ToString("0") + Valreren.Translation.Translator.Translate(" hours ago.") + "\n\n" +
                Valreren.Translation.Translator.Translate("Do you want to run it now?") + "\n\n" + Valreren.Translation.Translator.Translate("Note that data might have changed in the mean time"),Valreren.Translation.Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            return proceed;
        }
        #region Help Methods



        /// <summary>
        /// Method that extracts a property name from an expression, provides simpler refactoring but retains standard programming
        /// </summary>
        /// <typeparam name="T">type of the property - Can be anything really</typeparam>
        /// <param name="propertyExpression">the expression from which the properrty name shall be retrieved</param>
        /// <returns>the name of the property Expression is Lambda,  ()=> theProperty.MyValue</returns>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // Only a plain member access is supported; other lambda bodies make the cast give null
            // and the call throw.
            return (propertyExpression.Body as MemberExpression).Member.Name;
        }
        #endregion

        #region Summary Names
        /// <summary>
        /// IN ANOTHER PROJECT AND ANOTHER CONTEXT THIS IS VALREREN ALARM LOG (wheres BELNOREN IS JUST THAT SIMPLE...)
        /// 
        /// What this application considers "the whole alarm log or also referred to as release 6.5 oand up"
        /// </summary>
        public static string Release6_4AlarmSummaryDisplayName = "Alarm Summary";

        /// <summary>
        /// What this application considers "the container view of the alarm log or also referred to as container alarm summary"
        /// </summary>
        public static string ContainerAlarmSummaryDisplayName = "Container Alarm Summary";

        /// <summary>
        /// What this application considers "the systems view of the alarm log or also referred to as system alarm summary"
        /// </summary>
        public static string SystemAlarmSummaryDisplayName = "System Alarm Summary";
        #endregion
        // Singleton implementation
        private static MonitorNodeHandler m_Instance = null;		// The singleton instance
    }
}
