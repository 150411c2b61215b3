/*
 * Hosts the main monitor window's content panes and housekeeping: it builds or reuses the views
 * for alarm summaries, the container plan, the task viewer, the event log, system devices and
 * named container lists, and places them into the two panels of the main splitter. It also keeps
 * the side panel's item list and change markers in step with those views. Timer ticks drive the
 * clock blink, the once-a-second authentication check, the periodic planning indicator refresh and
 * a delayed "construction finished" report for each newly placed view. It also covers hidden
 * print/export of a list, container plan and walk route setup, the compact at-a-glance window and
 * the container action popup menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Deployment.Application;
using BaseMonitorWpfLibrary;
using Microsoft.Win32;

using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using BelnoRen.Properties;
using Valreren.Business.Interfaces;
using Valreren.Graphics;

using Valreren.ModelViewController;
using BelnoRen.Printing;
using Valreren.Translation;
using Valreren.Utilities;
using Valreren.Utilities.Collections;
using Valreren.Foundation.UserAuthenticationMonitor;

using BelnoRen.Views.ContainerPlanView;
using BelnoRen.Settings;

using Valreren.Remoting.Configuration;
using WpfContainerPlan;
using Valreren.Foundation.LogHandling.SimpleLogger;
using Valreren.Domain.DataInterChange.RDCclient;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.DataInterChange;

namespace BelnoRen.Views
{
    public partial class BaseMonitor : MVCViewBase, IContainerActionHandler, IPrintable
    {
        
        #region Open/Close sub windows

        
        /// <summary>
        /// Resolves an id to a view, creating it on first use. The five fixed ids are each cached
        /// in their own field, so later calls return the same instance. Any other id is matched
        /// against the saved container list layouts by name; those views are not cached in fields,
        /// so unless reOpen is set an already open one is looked up and reused. Returns null when
        /// nothing matches or when the container plan is requested but none is loaded.
        /// alreadyDisplayed is true only if the id is open now and reOpen is false.
        /// </summary>
        private PictureUCbase PrepareContent(string uniqueId, bool hidden, out bool alreadyDisplayed, bool reOpen)
        {
            PictureUCbase pic = null;
            alreadyDisplayed = false;


            #region Waitform handling
            // Records whether a wait form was already showing before this call, so only a wait
            // form that this call opened gets closed here.
            bool weWaited = false;
            
            Action<string> showWaitForm = text =>
                {
                    // WaitForm.Active() is read before Show, so an outer caller's wait form stays
                    // open when this method finishes.
                    weWaited = WaitForm.Active();
                    WaitForm.Show(text, true);
                };
            Action closeWaitForm = () =>
                {
                    if (!weWaited)
                        WaitForm.Close();
                };
            #endregion

            if (uniqueId.Equals(c_ContainerAlarmSummary))
            {
                if (m_ContainerAlarmSummaryUC == null)
                {
                    showWaitForm(Translator.Translate("Preparing Alarm Summary..."));
                    m_ContainerAlarmSummaryUC = new AlarmSummaryViewUC(c_ContainerAlarmSummary, true, true, false);
                    m_ContainerAlarmSummaryUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;
                    closeWaitForm();
                }
                pic = m_ContainerAlarmSummaryUC;
            }
            else if (uniqueId.Equals(c_SystemAlarmSummary))
            {
                if (m_SystemAlarmSummaryUC == null)
                {
                    showWaitForm(Translator.Translate("Preparing Alarm Summary..."));
                    m_SystemAlarmSummaryUC = new AlarmSummaryViewUC(c_SystemAlarmSummary, true, false, true);
                    m_SystemAlarmSummaryUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;
                    closeWaitForm();
                }
                pic = m_SystemAlarmSummaryUC;
            }
            else if (uniqueId.Equals(c_ContainerPlan))
            {
                if (m_ContainerPlanUC == null)
                {
                    // Without a loaded plan no view is created and pic stays null, so the caller
                    // gets nothing to place and the user only sees the error box.
                    if (m_ContainerPlan == null)
                    {
                        System.Windows.Forms.MessageBox.Show(Translator.Translate("No container plan is currently available."), Translator.Translate("Error"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        showWaitForm(Translator.Translate("Preparing Container Plan..."));


                        // Passes the file server broker, the first file server status object
                        // (First throws if there are none) and the alarm list.
                        m_ContainerPlanUC = new ContainerPlanViewUC(m_ContainerPlan, 0,
                                                                    controller_.GetBroker<IFileServerBroker, IFileServerStatus>(),
                                                                    controller_.GetBrokerObjects<IFileServerBroker, IFileServerStatus>().Cast<IFileServerStatus>().First() as IFileServerStatus,
                                                                    controller_.GetBrokerObjects<IAlarmBroker, IAlarm>(), m_Statistics.IsTerminal, c_ContainerPlan, true);

                        m_ContainerPlanUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;
                        closeWaitForm();
                    }
                }
                pic = m_ContainerPlanUC;
            }
            else if (uniqueId.Equals(c_UserTasksViewer))
            {
                if (m_UserTasksViewerUC == null)
                {
                    showWaitForm(Translator.Translate("Preparing Task Viewer..."));
                    m_UserTasksViewerUC = new UserTasksViewerUC(c_UserTasksViewer, false, m_TemporaryUserTaskServer);
                    m_UserTasksViewerUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;

                    closeWaitForm();
                }
                pic = m_UserTasksViewerUC;
            }
            else if (uniqueId.Equals(c_EventList))
            {
                if (m_RcEventLogUC == null)
                {
                    showWaitForm(Translator.Translate("Preparing Event Log..."));

                    m_RcEventLogUC = new RcEventLogViewUC(c_EventList, false);

                    m_RcEventLogUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;

                    closeWaitForm();
                }
                pic = m_RcEventLogUC;
            }
            else if (uniqueId.Equals(c_SystemDevices))
            {
                if (m_SystemDevicesUC == null)
                {
                    showWaitForm(Translator.Translate("Preparing System Devices..."));
                    m_SystemDevicesUC = new SystemItemsViewUC(c_SystemDevices, false);
                    m_SystemDevicesUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;
                    closeWaitForm();
                }
                pic = m_SystemDevicesUC;
            }
            else
            {
                // Any id that is not one of the fixed views is taken to be the name of a container
                // list layout; the name must match exactly.
                List<LayoutSetting> layoutSettings = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.FlashingGrid]);
                if (layoutSettings != null)
                {
                    foreach (var layoutSetting in layoutSettings)
                    {
                        if (layoutSetting.Name.Equals(uniqueId))
                        {
                            // With reOpen a fresh view is always built, even if a view with this
                            // id is already open.
                            if(!reOpen)
                                pic = GetAlreadyOpen(uniqueId);
                            if (pic == null)
                            {
                                showWaitForm(Translator.Translate("Preparing Container List..."));

                                // The hidden flag is passed through so the list can be built
                                // without being shown.
                                var containerSummaryViewUC = new ContainerSummaryViewUC(m_Statistics.IsTerminal, uniqueId, false, hidden);
                                containerSummaryViewUC.VariousPictureButtonClicked += someVariousPictureButtonClicked;
                                containerSummaryViewUC.CurrentLayout = layoutSetting;
                                pic = containerSummaryViewUC;
                                closeWaitForm();
                            }
                            // Stops at the first layout with a matching name, so duplicate names
                            // after the first are ignored.
                            break;
                        }
                    }
                }
            }

            // Checked after creation, so the flag describes the panels as they are, not the object
            // returned; reOpen forces false so the caller places the new view.
            alreadyDisplayed = (GetAlreadyOpen(uniqueId) != null) && !reOpen;
            return pic;
        }

        private PictureUCbase PrepareContent(string uniqueId, bool hidden, out bool alreadyDisplayed)
        {
            return PrepareContent(uniqueId, hidden, out alreadyDisplayed, false);
        }

        /// <summary>
        /// Tries uniqueId first and then DisplayID as a fallback. An already open view is only
        /// rearranged. Otherwise a splitter panel is cleared for it, the view is added, and its
        /// handlers are hooked. Returns false only when neither id resolves to a view.
        /// </summary>
        private bool OpenSubWindow(string uniqueId, string DisplayID, bool reOpen)
        {
            bool returnValue = false;
            bool alreadyDisplayed = false;

            PictureUCbase pic = PrepareContent(uniqueId, false, out alreadyDisplayed, reOpen);
            if (pic == null)
                pic = PrepareContent(DisplayID, false, out alreadyDisplayed, reOpen);
            
            if (pic != null)
            {
                if (alreadyDisplayed)
                {
                    Rearrange(pic);
                }
                else
                {
                    // MakeRoomForNewContent returns the panel that receives the view; the view is
                    // added only after that panel has been prepared.
                    var splitter = MakeRoomForNewContent(reOpen, uniqueId);
                    splitter.Controls.Add(pic);

                    var summary = pic as ContainerSummaryViewUC;
                    if (summary != null)
                    {
                        // Only container lists report filter changes; the handler stores their
                        // filter text and recounts rows.
                        summary.FilterStringChanged += new EventHandler(BaseMonitor_FilterStringChanged);
                    }

                    pic.ChangeStatusChanged += PictureUC_ChangeStatusChanged;

                    // Picked up by timer1_Tick, which calls ConstructionFinished on this view two
                    // ticks later.
                    m_PicToReportLoaded = pic;
                }
                // Runs for both the rearranged and the newly added case.
                UpdateSplitter();
                returnValue = true;
            }
            
            return returnValue;
        }

        private bool OpenSubWindow(string uniqueId, string DisplayID)
        {
            return OpenSubWindow(uniqueId, DisplayID, false);
        }

        #endregion

        #region Methods supporting sidepanel

        /// <summary>
        /// Turns a view's show/hide change into a side panel marker. Container lists are keyed by
        /// their sanitized layout name, other views by MyUniqueName; senders that are neither are
        /// ignored. A show gives NewAlarm for alarm summaries and NewActivity for any other view,
        /// and a hide sends None.
        /// </summary>
        private void PictureUC_ChangeStatusChanged(object sender, ShowHideEventArgs e)
        {
            string uniqueName = String.Empty;
            ContainerSummaryViewUC containerSummary = sender as ContainerSummaryViewUC;
            if (containerSummary != null)
                uniqueName = RemoveInvalidCharacters(containerSummary.CurrentLayout.Name);
            else
            {
                PictureUCbase thePic = sender as PictureUCbase;
                if (thePic == null) return;
                uniqueName = thePic.MyUniqueName;
            }

            ChangedItemStates sitemState = ChangedItemStates.None;
            if (e.DoShow)
            {
                if (sender is AlarmSummaryViewUC)
                    sitemState = ChangedItemStates.NewAlarm;
                else
                    sitemState = ChangedItemStates.NewActivity;
            }

            sidePanelControl1.UpdateSidePanelChangedState(uniqueName, sitemState);
        }
        #endregion

        #region Printing

        /// <summary>
        /// Builds a fresh view that is never shown, only for printing or exporting the named list,
        /// and always tears it down again. Alarm summary names map to the matching alarm view; any
        /// other name must match a layout. An unknown name gives ContainerListNotFound, and any
        /// exception during printing gives OtherError.
        /// </summary>
        public BelnoRen.Printing.HeaderAndFooterPrinter.PrintExportResult 
            DoHiddenAutoPrintExport(string whichList, PrintExportTargets printExportTarget, string destination, bool landscape, string now)
        {
            PictureUCbase alreadyDisplayed = null;
            if (whichList.Equals(MonitorNodeHandler.ContainerAlarmSummaryDisplayName) || whichList.Equals(MonitorNodeHandler.Release6_4AlarmSummaryDisplayName))
                alreadyDisplayed = new AlarmSummaryViewUC(c_ContainerAlarmSummary, true, true, false);
            else if (whichList.Equals(MonitorNodeHandler.SystemAlarmSummaryDisplayName))
                alreadyDisplayed = new AlarmSummaryViewUC(c_SystemAlarmSummary, true, false, true);
            else
            {
                List<LayoutSetting> layoutSettings = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.FlashingGrid]);
                if (layoutSettings != null)
                {
                    foreach (var layoutSetting in layoutSettings)
                    {
                        if (layoutSetting.Name.Equals(whichList))
                        {
                            // The last constructor argument is true here, so the list is built
                            // hidden.
                            alreadyDisplayed = new ContainerSummaryViewUC(m_Statistics.IsTerminal, whichList, false, true)
                            {
                                CurrentLayout = layoutSetting
                            };
                            break;
                        }
                    }
                }
            }
            
            if(alreadyDisplayed==null)
                return HeaderAndFooterPrinter.PrintExportResult.ContainerListNotFound;
            try
            {
                // Parented to HiddenPanel for the duration of the print; the finally block removes
                // it again.
                HiddenPanel.Controls.Add(alreadyDisplayed);
                return alreadyDisplayed.PrintExportMe(printExportTarget, destination, landscape, now);
            }
            catch
            {
                return HeaderAndFooterPrinter.PrintExportResult.OtherError;
            }
            finally
            {
                // Cleanup runs on success and on error, so the temporary view never stays in
                // HiddenPanel and is always closed and disposed.
                if (HiddenPanel.Controls.Contains(alreadyDisplayed))
                    HiddenPanel.Controls.Remove(alreadyDisplayed);
                alreadyDisplayed.Close();
                alreadyDisplayed.Dispose();
            }
        }
        #endregion

        #region Event handlers
        private void BaseMonitor_FilterStringChanged(object sender, EventArgs e)
        {
            ContainerSummaryViewUC containerView = sender as ContainerSummaryViewUC;
            if (containerView != null)
                m_FilterStrings[containerView.CurrentLayout.Name] = containerView.GetFilterString();

            UpdateRowCount();
        }

        private void ManipulateTheSplit(bool isFullScreen, bool isSplitterHorizontal)
        {
            ManipulateTheSplit(isFullScreen, isSplitterHorizontal, false);
        }

        /// <summary>
        /// Full screen shows only Panel1. Otherwise both panels are shown and the orientation is
        /// set. The control's Horizontal flag is the inverse of the splitter line's orientation,
        /// which is why a mismatch is detected with ==. After a layout change or a window resize, a
        /// panel that has shrunk below a quarter of the size moves the splitter to one third or two
        /// thirds. Example: height 800, Panel1 150 high (below 200) gives SplitterPosition 266.
        /// </summary>
        private void ManipulateTheSplit(bool isFullScreen, bool isSplitterHorizontal, bool windowSizeChanged)
        {
            bool layouthasChanged = false;
            if (isFullScreen)
            {
                splitMainWindow.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            }
            else
            {
                if (splitMainWindow.PanelVisibility != DevExpress.XtraEditors.SplitPanelVisibility.Both ||
                    splitMainWindow.Horizontal == isSplitterHorizontal)
                {
                    splitMainWindow.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                    splitMainWindow.Horizontal = !isSplitterHorizontal;
                    layouthasChanged = true;
                }

                // Without a layout change or resize the user's own splitter position is left
                // alone.
                if (layouthasChanged || windowSizeChanged)
                {
                    if (isSplitterHorizontal)
                    {
                        if(splitMainWindow.Panel1.Height<splitMainWindow.Height/4)
                            splitMainWindow.SplitterPosition = splitMainWindow.Height / 3;
                        else if (splitMainWindow.Panel2.Height < splitMainWindow.Height / 4)
                            splitMainWindow.SplitterPosition = 2 * splitMainWindow.Height / 3;
                    }
                    else
                    {
                        if (splitMainWindow.Panel1.Width<splitMainWindow.Width/4)
                            splitMainWindow.SplitterPosition = splitMainWindow.Width / 3;
                        else if (splitMainWindow.Panel2.Width < splitMainWindow.Width / 4)
                            splitMainWindow.SplitterPosition = 2 * splitMainWindow.Width / 3;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the buttons on each view's title area. Close only has an effect in split mode;
        /// it passes the name of the view in the other panel to RemoveSplit. Help opens help for
        /// the view's unique name, and any button type not handled here throws.
        /// </summary>
        private void someVariousPictureButtonClicked(object sender, VariousPictureButtonEventArgs e)
        {
            var selectedPicture = sender as PictureUCbase;
            if (selectedPicture == null)
                return;

            switch (e.ThisButtonsType)
            {
                case VariousPictureButtonTypes.Close:
                    if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.None) return;
                    PictureUCbase pic1 = TryGetPicture(splitMainWindow.Panel1);
                    PictureUCbase pic2 = TryGetPicture(splitMainWindow.Panel2);

                    if (pic1.MyUniqueName.Equals(selectedPicture.MyUniqueName))
                        sidePanelControl1.RemoveSplit(pic2.MyUniqueName);
                    else
                        sidePanelControl1.RemoveSplit(pic1.MyUniqueName);
                    break;
                    
                case VariousPictureButtonTypes.Help:
                    HelpButtonAction(selectedPicture.MyUniqueName);
                    break;
                case VariousPictureButtonTypes.Options:
                    System.Windows.Forms.MessageBox.Show("Not implemented yet: Options menu for event list");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the first control of the panel as a view, or null if the panel is empty or holds
        /// something else.
        /// </summary>
        private PictureUCbase TryGetPicture(DevExpress.XtraEditors.SplitGroupPanel sgp)
        {
            if (sgp.Controls.Count == 0)
                return null;

            return sgp.Controls[0] as PictureUCbase;
        }
        
        /// <summary>
        /// Adds a side panel entry for a newly saved container list layout and updates the entry of
        /// the layout it was created from. If the old list sits in Panel2 the "Changed" variant of
        /// the current split orientation is passed; otherwise the plain one is passed. In no-split
        /// mode None is passed.
        /// </summary>
        public void NewContainerSummaryCreated(string nameOfOld, LayoutSetting theNew)
        {
            string theNewName = RemoveInvalidCharacters(theNew.Name);

            sidePanelControl1.AddSidePanelItem(theNewName, SidePanelControl.SidePanelSections.Data,
                                               SidePanelControl.SidePanelIcons.ContainerList, theNew.Name, true, false, 
                                               Translator.Translate("Open unlocked Container List"), Translator.Translate("Select where to open"));

            bool isFirstPanel = true;
            string oldName = RemoveInvalidCharacters(nameOfOld);
            PictureUCbase pic2 = TryGetPicture(splitMainWindow.Panel2);
            if ((pic2 != null) && pic2.MyUniqueName.Equals(oldName)) isFirstPanel = false;


            SplitScreenStates newScreen = SplitScreenStates.None;
            if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.Horizontal || SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalChanged)
            {
                if (isFirstPanel)
                    newScreen = SplitScreenStates.Horizontal;
                else
                    newScreen = SplitScreenStates.HorizontalChanged;
            }
            else
                if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.Vertical || SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.VerticalChanged)
                {
                    if (isFirstPanel)
                        newScreen = SplitScreenStates.Vertical;
                    else
                        newScreen = SplitScreenStates.VerticalChanged;
                }
            sidePanelControl1.UpdateBasicSidePanelItem(oldName, false, newScreen);

        }

        /// <summary>
        /// Reacts to a deleted container list. Without a split, the first saved layout is opened
        /// through the DisplayID argument, and then the side panel item and stored filter are
        /// dropped. Those removals only happen when at least one layout exists, because the loop
        /// body runs once and then breaks. In split mode, if either panel shows the deleted list,
        /// RemoveSplit gets the other panel's view name; the side panel item is then removed in
        /// every case.
        /// </summary>
        public void ContainerSummaryDeleted(string name)
        {
            if(SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.None)
            {
                var layoutSettings = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.FlashingGrid]);
                if (layoutSettings != null)
                {
                    foreach (var layoutSetting in layoutSettings)
                    {
                        OpenSubWindow("", layoutSetting.Name);
                        sidePanelControl1.RemoveSidePanelItem(RemoveInvalidCharacters(name));
                        if (m_FilterStrings.ContainsKey(name))
                            m_FilterStrings.Remove(name);
                        break;
                    }
                }
            }
            else
            {
                string name2remove = RemoveInvalidCharacters(name);
                PictureUCbase pic1 = TryGetPicture(splitMainWindow.Panel1);
                PictureUCbase pic2 = TryGetPicture(splitMainWindow.Panel2);
                if ((pic1 != null) && (pic2 != null))
                {
                    if (pic1.MyUniqueName.Equals(name2remove))
                        sidePanelControl1.RemoveSplit(pic2.MyUniqueName);
                    else
                        if (pic2.MyUniqueName.Equals(name2remove))
                            sidePanelControl1.RemoveSplit(pic1.MyUniqueName);
                }
                sidePanelControl1.RemoveSidePanelItem(name2remove);
            }
        }


        /// <summary>
        /// Widens the left side panel to 200 when shown and narrows it to 30 when hidden. It then
        /// re-applies the split with windowSizeChanged set, because the main area's size has
        /// changed and the splitter position needs checking again.
        /// </summary>
        private void sidePanelControl1_PanelHideShowChanged(object sender, PanelHideShowChangedEventArgs e)
        {
            if (e.IsShown)
                LeftSidePanel.Width = 200;
            else
                LeftSidePanel.Width = 30;
            ManipulateTheSplit(SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.None,
                               SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.Horizontal || SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalChanged, true);
        }

        #endregion

        #region Setup of data handling and planning system

        /// <summary>
        /// configured is true if the container plan option is on or the system runs in demo mode.
        /// available is true only if the broker actually returns a plan. When a plan exists,
        /// outside demo mode and with walk route creation enabled, a default walk route is created
        /// if none is stored. Terminals get a relative route; other installations get an absolute
        /// one built from the file server's open location list. Finally the reefer containers are
        /// hooked to the plan.
        /// </summary>
        private void PrepareContainerPlan(out bool configured, out bool available)
        {
            configured = false;
            available = false;

            configured = m_SettingsBroker.OptionEnabled(Valreren.Utilities.ConfigOptions.ContainerPlan) || m_StatBroker.DemoMode;
            if (configured)
            {
                IContainerPlanBroker plcontPlanBroker = (IContainerPlanBroker)RemotingConfigBase.Instance.GetBroker("ContainerPlanBroker");
                m_ContainerPlan = plcontPlanBroker.GetContainerPlan();
                if (m_ContainerPlan != null)
                {
                    available = true;
                    if (!m_StatBroker.DemoMode && m_SettingsBroker.OptionEnabled(Valreren.Utilities.ConfigOptions.EnableWalkRouteCreation))
                    {
                        var walkRoute = m_ContainerBroker.GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);
                        if (walkRoute == null)
                        {
                            if (m_Statistics.IsTerminal)
                                m_ContainerBroker.CreateAndStoreWalkRoute(m_ContainerPlan, RDCwalkRoute.DefaultWalkRouteTypes.Relative, null, RDCwalkRoute.DefaultWalkRouteFileName, false);
                            else
                            {
                                var plFileBroker = (IFileServerBroker)RemotingConfigBase.Instance.GetBroker("FileServerBroker");
                                // Each line of the file becomes both key and value, so duplicate
                                // lines collapse into one entry. If the file read returns null, an
                                // empty dictionary is passed on.
                                var locationsFileBytes = plFileBroker.ReadFile("OpenLocations.txt");
                                var openLocationsDic = new Dictionary<string, string>();
                                var tempFile = Path.GetTempFileName();
                                if (locationsFileBytes != null)
                                {
                                    File.WriteAllBytes(tempFile, locationsFileBytes);
                                    var linesInFile = File.ReadAllLines(tempFile);
                                    File.Delete(tempFile);
                                    foreach (var item in linesInFile)
                                        openLocationsDic[item] = item;
                                }
                                m_ContainerBroker.CreateAndStoreWalkRoute(m_ContainerPlan, RDCwalkRoute.DefaultWalkRouteTypes.Absolute, openLocationsDic, RDCwalkRoute.DefaultWalkRouteFileName, false);
                            }
                        }
                    }
                    // Hooking runs whenever a plan is available, whether or not a walk route was
                    // created.
                    var cons = (BusinessObjectList<IReeferContainer>)controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>();
                    m_ContainerPlan.HookContainers(cons);


                }
            }
        }

        #endregion Setup of data handling and planning system

        /// <summary>
        /// Opens the compact at-a-glance window and hides the main window. The first position is
        /// computed from the last non-minimized size and then remembered, so later openings reuse
        /// where the user left it. Example: width 1280, toolbar docked top, window 300 wide: x
        /// stays 1280, and 300 &lt; 1210 gives X = 1280 - 70 - 300 = 910. A window too wide for
        /// that margin is centered horizontally instead, and it is centered vertically when it
        /// fits.
        /// </summary>
        private void OpenAtAglanceForm()
        {
            var atAGlanceWindow = new AtAglance();
            if (m_AtAglanceInitialLocation == System.Drawing.Point.Empty)
            {
                var newPoint = new System.Drawing.Point(0, 0);
                int x = m_LastNonMinimizedSize.Width;
                int y = m_LastNonMinimizedSize.Height - 22;
                if (!bar2.IsFloating)
                {
                    if (bar2.DockStyle == DevExpress.XtraBars.BarDockStyle.Top || bar2.DockStyle == DevExpress.XtraBars.BarDockStyle.Bottom)
                        y -= 29;
                    else
                        if (bar2.DockStyle == DevExpress.XtraBars.BarDockStyle.Left || bar2.DockStyle == DevExpress.XtraBars.BarDockStyle.Right)
                            x -= 29;
                }
              
                if (atAGlanceWindow.Size.Width < x)
                {
                    if (atAGlanceWindow.Size.Width < x - 70)
                        newPoint.X = x - 70 - atAGlanceWindow.Size.Width;
                    else
                        newPoint.X = (x - atAGlanceWindow.Size.Width) / 2;
                }
                if (atAGlanceWindow.Size.Height < y)
                    newPoint.Y = (y - atAGlanceWindow.Size.Height) / 2;
                m_AtAglanceInitialLocation = newPoint;
            }
            atAGlanceWindow.Location = m_AtAglanceInitialLocation;
            atAGlanceWindow.Show();
            atAGlanceWindow.Focus();
            // TopMost is set after Show and Focus, so the small window stays above other windows
            // while the main one is hidden.
            atAGlanceWindow.TopMost = true;
            atAGlanceWindow.FormClosed += AtAGlance_FormClosed;
            AtAGlanceFormAsIAlarmFlash = atAGlanceWindow;
            AtAGlanceForm = atAGlanceWindow;

            Hide();
        }

        /// <summary>
        /// Saves the small window's position for next time, detaches this handler, and restores the
        /// main window's last non-minimized state, location and size. It then opens the container
        /// alarm summary if any reefer alarm is unacknowledged, or else the system alarm summary if
        /// any system alarm is unacknowledged.
        /// </summary>
        private void AtAGlance_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_AtAglanceInitialLocation = AtAGlanceForm.Location;
            ((Form)sender).FormClosed -= AtAGlance_FormClosed;
            AtAGlanceFormAsIAlarmFlash = null;
            AtAGlanceForm = null;
            base.Show();
            WindowState = m_LastNonMinimizedState;
            Location = m_LastNonMinimizedLocation;
            Size = m_LastNonMinimizedSize;
            if (m_Statistics.NoOfUnackedSpecialReeferAlarms > 0 || m_Statistics.NoOfUnackedStandardReeferAlarms > 0)
                OpenSubWindow(c_ContainerAlarmSummary, "");
            else if(m_Statistics.NoOfUnackedSystemAlarms > 0)
                OpenSubWindow(c_SystemAlarmSummary, "");
        }

        #region Clock and sidepanel content updating
        /// <summary>
        /// The loaded-view handoff works over two ticks: OpenSubWindow sets m_PicToReportLoaded,
        /// the next tick moves it to the wait slot, and the tick after that reports it. The wait
        /// slot is checked before it is refilled, so a view never moves and reports in the same
        /// tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //Waiting for one extra tick to count up the alarms and update the green lines after a pic is loaded.
            if (m_PicToReportLoadedWaitExtraTick != null)   //This pic is ready
            {
                m_PicToReportLoadedWaitExtraTick.ConstructionFinished();
                m_PicToReportLoadedWaitExtraTick = null;
            }

            if (m_PicToReportLoaded != null)   //In last tick we found a pic, now wait one tick and then report ready.
            {
                m_PicToReportLoadedWaitExtraTick = m_PicToReportLoaded;
                m_PicToReportLoaded = null;
            }

            // Mid-cycle blink: the current flip state is shown again without toggling it.
            if (m_SecondCount == m_TimesAsecond2)
                topPanelControl1.TheTimeViewingControl.TwiceAsecond(m_Flip);

            m_SecondCount++;

            // Ticks per second are worked out once from the timer interval. Example: 250 ms gives
            // m_TimesAsecond 4 and m_TimesAsecond2 2. With those values the count runs 0 to 4 and
            // resets when it passes 4, so the once-a-second block runs every fifth tick.
            if (m_LastReadInterval == 0)
            {
                m_LastReadInterval = timer1.Interval;
                if (m_LastReadInterval < 1000)
                {
                    m_TimesAsecond = 1000 / m_LastReadInterval;
                    m_TimesAsecond2 = m_TimesAsecond / 2;
                }
            }
            
            if (m_SecondCount > m_TimesAsecond)
            {
                m_Flip = !m_Flip;
                topPanelControl1.TheTimeViewingControl.TwiceAsecond(m_Flip);
                UserAuthenticationMonitor.OnceAsecond();
                m_SecondCount = 0;
                m_3timesAminuteCount++; //Update indicatorbar 3 times a minute
            }

            // The planning indicator refresh runs on the 21st once-a-second cycle, after which the
            // counter restarts.
            if (m_3timesAminuteCount > 20)
            {
                m_3timesAminuteCount = 0;
                UpdatePlanningIndicator(true);
            }
        }
         
        /// <summary>
        /// Returns the alarm broker's current list; UpdatePerformanceBar scans it for critical
        /// planning system alarms.
        /// </summary>
        public IBusinessObjectList<IAlarm> GetAllAlarms()
        {
            return controller_.GetBrokerObjects<IAlarmBroker, IAlarm>();
        }

        /// <summary>
        /// Collects counters from m_Statistics, the master node state and the alarm list into one
        /// statistics object for the side panel's performance bar. The container alarm count is the
        /// sum of standard and special reefer alarms.
        /// </summary>
        private void UpdatePerformanceBar()
        {
            var performanceData = new ContainerMonitoringStatistics();
            performanceData.AnyUnackedContainerAlarm = m_Statistics.NoOfUnackedSpecialReeferAlarms > 0 ||
                                               m_Statistics.NoOfUnackedStandardReeferAlarms > 0;
            performanceData.AnyUnackedSystemAlarm = m_Statistics.NoOfUnackedSystemAlarms > 0;
            IDanbussNodeBroker nodeBroker = controller_.GetBroker<IDanbussNodeBroker, IDanbussNode>();
            performanceData.AnyCriticalMasterAlarm = nodeBroker.AnyGroupWithNoOnlineMaster;
            IBusinessObjectList<IAlarm> theAlarms = GetAllAlarms();
            bool critPlanningSystemAlarm = false;
            // Only alarms in the System group are checked, and the loop stops at the first one
            // whose alarm number is in the listed set.
            foreach (IAlarm theAlarm in theAlarms)
            {
                if ((AlarmGroupEnum)theAlarm.Key.Group.Value != AlarmGroupEnum.System)
                    continue;

                if (theAlarm.Key.AlarmNo == 7 ||
                    theAlarm.Key.AlarmNo == 3 ||
                    theAlarm.Key.AlarmNo == 6 ||
                    theAlarm.Key.AlarmNo == 13)
                {
                    critPlanningSystemAlarm = true;
                    break;
                }
            }
            performanceData.AnyCriticalPlanningsystemAlarm = critPlanningSystemAlarm;
            performanceData.NoOfContainersMissingModem = m_Statistics.NoOfContainersMissingModem;
            performanceData.NoOfContainersNoController = m_Statistics.NoOfContainersNoController;
            performanceData.NoOfContainersShouldHaveModem = m_Statistics.NoOfContainersShouldHaveModem;
            performanceData.NoOfContainersWithAlarm = m_Statistics.NoOfStandardReeferAlarms +
                                               m_Statistics.NoOfSpecialReeferAlarms;
            performanceData.NoOfObsoleteContainers = m_Statistics.NoOfObsoleteContainers;
            performanceData.NoOfPCTmonitoredContainers = m_Statistics.NoOfPCTmonitoredContainers;
            performanceData.NoOfRDCmonitoredContainers = m_Statistics.NoOfRDCmonitoredContainers;
            performanceData.NoOfForpoleMonitoredContainers = m_Statistics.NoOfFourpoleMonitoredContainers;
            performanceData.NoOfSystemItemsWithAlarm = m_Statistics.NoOfSystemAlarms;
            performanceData.TotalPlanned = m_Statistics.NoOfPlannedContainers;

            sidePanelControl1.ThePerformanceBar.Update(performanceData, this);
        }

        private void CheckOnGALDALOR(string containerID, out bool existsOnGALDALOR, out bool modemOnGALDALOR)
        {
            existsOnGALDALOR = false;
            modemOnGALDALOR = false;
        }

        
        /// <summary>
        /// Stores the targets first, even when the list is empty. With no targets only the base
        /// menu is shown, or nothing if that is null. Otherwise the container options menu is
        /// adapted to the targets, merged with the base menu, and shown at the mouse position.
        /// </summary>
        public void HandleContainerAction(List<IReeferContainer> targetContainers, DevExpress.XtraBars.PopupMenu baseMenu)
        {
            m_TargetContainers = targetContainers;
            if (targetContainers == null || targetContainers.Count == 0)
            {
                if(baseMenu != null)
                {
                    baseMenu.ShowPopup(Control.MousePosition);
                }
                return;
            }

            CustomizeContainerActionMenu(targetContainers);
            DevExpress.XtraBars.PopupMenu newTotalMenu = PopupMenuHelper.MergeMenus(ContainerOptions, baseMenu);
            newTotalMenu.ShowPopup(Control.MousePosition);

        }
    }

    #endregion
}
