/*
 * Handles the main form's menu commands and places pictures in the two panels of splitMainWindow.
 * Most menu handlers open a dialog or call a toggle on m_ContainerBroker, m_StatBroker or
 * m_SettingsBroker, and update the item's caption or check mark from the result. Container history
 * runs in steps: pick a container, pick one of its log files, load the XML, then open either a
 * temp-log view or a trend view. For panels, a picture chosen on sidePanelControl1 goes to
 * OpenSubWindow; MakeRoomForNewContent frees a panel for it, Rearrange moves the shown pictures to
 * match the split selection, and ClearPanelContent removes a picture and releases it through
 * CloseContent. Each panel is read through its first control only, so each is handled as holding
 * at most one picture.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using BelnoRen.Printing;
using BelnoRen.Views.ContainerPlanView;
using BaseMonitorWpfLibrary;
using DevExpress.XtraEditors;
using System.Diagnostics;
using Valreren.ModelViewController;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Translation;
using Valreren.Foundation.UserAuthenticationMonitor;
using WpfContainerPlan;
using BelnoRen.Views.Settings.Controls;
using Rc = Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace BelnoRen.Views
{
  /// <summary>
  /// Main Belnoren form
  /// </summary>
  public partial class BaseMonitor : MVCViewBase, IContainerActionHandler, IPrintable
  {
    #region Container History
    /// <summary>
    /// Loads the chosen container log as XML and shows it; the tempLog flag from
    /// ChooseContainerForm picks a temp-log view when true and a trend view when false.
    /// </summary>
    private void iHistoryMenu_ContainerHistory_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The initial value is always overwritten, because GetContainerName returns it through an
      // out parameter.
      bool tempLog = true;
      Cursor = Cursors.WaitCursor;
      // Besides filling the picker, this list decides whether the current log can be offered when
      // the chosen container has no archived files.
      List<String> activeLogNames = m_ContainerBroker.GetContainerNamesHavingLogFiles(true, true, null);
      String containerName = ChooseContainerForm.GetContainerName(Translator.Translate("Show historic container data"), activeLogNames, out tempLog);

      Cursor = Cursors.Arrow;

      // An empty name ends the handler with no further action.
      if (containerName != "")
      {
        List<String> archivedLogNames = m_ContainerBroker.GetContainerNamesHavingLogFiles(false, true, containerName);
        String logFileName = "";
        // Display entry that stands for the active log; it is compared with the chosen name
        // further down to tell it apart from archived file names.
        String cStr = containerName + " " + Translator.Translate("(Current)");

        if (archivedLogNames.Count == 0)
        {
          if (activeLogNames.Contains(containerName))
            logFileName = cStr;    //No archived logs, but active one exist
        }
        else
        { //log's on zipped files
          List<String> allZipped = m_ContainerBroker.GetFileNamesOfArchivedFiles(containerName);
          // The names are sorted ascending, the current entry is appended, then the whole list is
          // reversed; for example [a, b] plus the current entry becomes [current, b, a].
          allZipped.Sort();  //Alphabetic sorting
          if (m_ContainerBroker.GetContainerNamesHavingLogFiles(true, false, containerName).Contains(containerName))
            allZipped.Add(cStr);   //Add "Current" container history to list

          allZipped.Reverse();  //Latest first
          // A picker opens only when there are two or more choices; a single entry is used
          // directly, and an empty list leaves the name empty so nothing opens.
          if (allZipped.Count > 1)
          {
            //Let user select among files
            logFileName = ChooseLogFileForm.GetLogFileName(allZipped);
          }
          else if (allZipped.Count == 1)
            logFileName = allZipped[0];
          else
            logFileName = "";
        }

        if (logFileName != "")
        {
          string tempLogContent = "";

          bool currentLog;
          // Only the current entry reads the live log; every other name is an archived file name.
          if (logFileName == cStr)
          {
            tempLogContent = m_ContainerBroker.GetActiveXMLLog(containerName);
            currentLog = true;
          }
          else
          {
            tempLogContent = m_ContainerBroker.GetArchivedXMLLog(logFileName);
            currentLog = false;
          }
          // Empty content shows an information box instead of opening a view.
          if (tempLogContent.Length > 0)
          {
            if (tempLog)
            {
              // Both views open non-modal and are owned by this form, so several can be open at
              // once.
              TempLog.TempLogView logForm = new BelnoRen.Views.TempLog.TempLogView(tempLogContent);
              logForm.Owner = this;
              logForm.Show(this);
            }
            else
            {
              Trend.ContainerTrend tForm = new BelnoRen.Views.Trend.ContainerTrend(tempLogContent, currentLog);
              tForm.Owner = this;
              tForm.Show(this);
            }
          }
          else
            MessageBox.Show(Translator.Translate("No historic data available"), Translator.Translate("History for container " + containerName), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }

    }
    #endregion

    private void iToolsMenu_GhostWizard_ItemClick(object sender, ItemClickEventArgs e)
    {
      System.Windows.Forms.MessageBox.Show("(future)");
    }

    /// <summary>
    /// Opens the digital I/O simulation window
    /// </summary>
    private void iSimulationMenu_DigIO_ItemClick(object sender, ItemClickEventArgs e)
    {

      // Only one simulation window is created; a click while the field is set does nothing.
      if (m_DigitalIOsimulation == null)
      {
        m_DigitalIOsimulation = new DigitalIOsimulation(true);
        m_DigitalIOsimulation.FormClosed += new FormClosedEventHandler(m_DigitalIOsimulation_FormClosed);
        m_DigitalIOsimulation.Show(this);
      }
    }

    /// <summary>
    /// Start demo data communication
    /// </summary>
    private void iSimulationMenu_RDC_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Does nothing when there is no RDC object.
        if (m_RDCmainObject != null)
            m_RDCmainObject.StartDemo();
    }

    #region Data simulation and alarm simulation

    private void iSimulationMenu_DataSimu_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Works only in demo mode; the toggle returns the new state, so true means simulation is
      // running and the caption offers to stop it.
      if (m_StatBroker.DemoMode) 
      {
          if (m_ContainerBroker.ToggleDataSimulation())
              iSimulationMenu_DataSimu.Caption = Translator.Translate("Stop data simulation");
          else
        iSimulationMenu_DataSimu.Caption = Translator.Translate("Start data simulation");
      }
    }

    /// <summary>
    /// Same pattern as data simulation: the caption follows the state returned by the toggle.
    /// </summary>
    private void iSimulationMenu_AlarmSimu_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (m_StatBroker.DemoMode)
      {
          if (m_ContainerBroker.ToggleAlarmSimulation())
              iSimulationMenu_AlarmSimu.Caption = Translator.Translate("Stop alarm simulation");
          else
          iSimulationMenu_AlarmSimu.Caption = Translator.Translate("Start alarm simulation");
      }
    }

    private void iSimulationMenu_SetLicenseData_ItemClick(object sender, ItemClickEventArgs e)
    {
        DemoSetLicenseData f = new DemoSetLicenseData(m_SettingsBroker);
        f.ShowDialog(this);
    }

    #endregion

    #region Settings

    private void iSettingsMenu_ClockSetting_ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    /// <summary>
    /// Opening the User Administrator form
    /// </summary>
    private void iSettingsMenu_UserAdministrator_ItemClick(object sender, ItemClickEventArgs e)
    {
      UserAdministrator f = new UserAdministrator();
      f.ShowDialog(this);
    }

    #endregion

    #region Commissioning

    /// <summary>
    /// Master group configuration
    /// </summary>
    private void iCommisioningMenu_ConfigureMasterGroups_ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    /// <summary>
    /// Permanent alarm priorities configuration
    /// </summary>
    private void iCommisioningMenu_PermanentAlarmPriorities_ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    private void iCommisioningMenu_CreateContainerPlan_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Returns early if the current user lacks the container plan permission.
        if (!UserAuthenticationMonitor.IsCurrentUserAllowed(Rc.GenerateContainerPlan, this))
            return;

        bool vessel = true;
        // The plan type defaults to vessel and switches to terminal when the first statistics
        // object is a terminal.
        if (m_StatBroker.GetAll().First().IsTerminal)
            vessel = false;

        // In demo mode the user picks the type instead: Yes gives the vessel generator, No the
        // terminal generator, and Cancel ends the handler.
        if (m_StatBroker.DemoMode)
        {
            DialogResult res = MessageBox.Show(this,
              Translator.Translate("Answer 'Yes' to use a BAPLIE file") + Environment.NewLine +
              Translator.Translate("Answer 'No' to use a RefConfig XML file"),
              Translator.Translate("Yes:Vessel - No:Terminal"), MessageBoxButtons.YesNoCancel);
            if (DialogResult.Cancel.Equals(res))
                return;
            vessel = DialogResult.Yes.Equals(res);
        }

        Form form = null;
        if (vessel)
        {
            form = new BayPlanGeneratorForm();
        }
        else
        {
            form = new StackPlanGeneratorForm();
        }

        // CreateControl forces creation of the form and its child controls before it is shown
        // modally.
        form.CreateControl();
        form.ShowDialog(this);

    }

    private void iCommisioningMenu_EditContainerPlan_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Works only when a container plan control exists and the site is not a terminal.
      if (m_ContainerPlanUC != null && !m_Statistics.IsTerminal)
      {
        // A pending suppression skips exactly one toggle; the flag is cleared after every click,
        // so the next click is handled normally.
        if (!SuppressEditContainerPlanClick)
        {
          bool allow = !m_ContainerPlanUC.EditMode;
          // Permission is checked only when entering edit mode; leaving it never needs a check.
          if (allow && !UserAuthenticationMonitor.IsCurrentUserAllowed(Rc.GenerateContainerPlan, this))
            return;
          // The check mark is set from the same value as EditMode, so the menu and the plan stay
          // in step.
          iCommisioningMenu_EditContainerPlan.Checked = allow;
          m_ContainerPlanUC.EditMode = allow;
        }
        SuppressEditContainerPlanClick = false;
      }
    }

    private void iCommisioningMenu_UpdateDefaultRdcWalkRoute_ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    private void iCommisioningMenu_ValrerenSetup_ItemClick(object sender, ItemClickEventArgs e)
    {
      Form setup = new SettingsForm();
      setup.ShowDialog();
    }

    #endregion

    #region Settings 2

    private void iSettingsMenu_ViewLicenseSettings_ItemClick(object sender, ItemClickEventArgs e)
    {
        LicenseSettings f = new LicenseSettings(m_SettingsBroker, m_StatBroker);
        f.ShowDialog(this);   
    }

    #endregion

    #region Help

    private void iHelpMenu_UserHelp_ItemClick(object sender, ItemClickEventArgs e)
    {
      controller_.ShowHelp();
    }

    private void iHelpMenu_About_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The cursor is restored after the modal WPF dialog returns.
      Cursor cs = this.Cursor;
      this.Cursor = Cursors.WaitCursor;
      AboutBaseShape aB = new AboutBaseShape(m_StatBroker, m_Statistics);
      // Lets the WPF window receive keyboard input while it runs inside the WinForms message loop.
      ElementHost.EnableModelessKeyboardInterop(aB);
      WindowInteropHelper wh = new WindowInteropHelper(aB);
      // Makes this form the owner of the WPF window, so the dialog stays above it.
      wh.Owner = this.Handle;
      aB.ShowDialog();
      this.Cursor = cs;
    }

    private void iHelpMenu_ThirdPartySW_ItemClick(object sender, ItemClickEventArgs e)
    {
      About3rdPartySW about = new About3rdPartySW();
      about.ShowDialog(this);
    }

    /// <summary>
    /// Rebuilds the PDF list each time the popup opens; ClearLinks stops items from earlier
    /// openings from piling up.
    /// </summary>
    private void popupMenu_PDFfiles_BeforePopup(object sender, CancelEventArgs e)
    {
      PopupMenu pm = sender as PopupMenu;
      pm.ClearLinks();

      string defPath = MainForm.ExecutingDir + @"\Help";

      //Updated to get help files from culture specific folder!!!
      string sUiCultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
      // Uses a folder named after the UI culture, falling back to the configured DefaultCulture if
      // it is missing; for example, culture de-DE with no Help\de-DE folder and DefaultCulture
      // en-US gives Help\en-US\PDF.
      string sPath = defPath + @"\" + sUiCultureName;
      if (!Directory.Exists(sPath))
        sPath = defPath + @"\" + ConfigurationManager.AppSettings.Get("DefaultCulture");            
      sPath += @"\PDF";

      // The search includes subfolders, and the result is kept in the pdfFiles field.
      if (Directory.Exists(sPath))
        pdfFiles = Directory.GetFiles(sPath, "*.pdf", SearchOption.AllDirectories);

      // When the folder is missing the check stops before pdfFiles is read, and a single
      // placeholder item is shown.
      if (!Directory.Exists(sPath) || pdfFiles.Length == 0)
      {
        BarLargeButtonItem pdfItemDummy = new BarLargeButtonItem(barManager1, "<" + Translator.Translate("No PDF files found") + ">");
        pm.ItemLinks.Add(pdfItemDummy);
      }
      else
      {
        foreach (String fileN in pdfFiles)
        {
          BarLargeButtonItem pdfItem = new BarLargeButtonItem(barManager1, Path.GetFileNameWithoutExtension(fileN));
          pdfItem.Hint = Path.GetFileNameWithoutExtension(fileN);
          // The full path is stored in Description, and the click handler reads it back from
          // there.
          pdfItem.Description = fileN;
          pdfItem.ItemClick += new ItemClickEventHandler(PDFfileItem_ItemClick);
          pdfItem.ShowCaptionOnBar = true;
          pm.ItemLinks.Add(pdfItem);
        }
      }
    }

    private void PDFfileItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The file is checked again because it may be gone since the menu was built; Process.Start
      // opens it with the program associated with PDF files.
      if (File.Exists(e.Item.Description))
        Process.Start(e.Item.Description);
    }

    #endregion

    #region Debug
    private void iDebugMenu_OpenOldDebugForm_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Yes runs a domain account routine; No opens the data engine debugger instead.
        if (System.Windows.Forms.MessageBox.Show("Want to create user Valreren?", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) ==System.Windows.Forms.DialogResult.Yes)
        {
            //http://msdn.microsoft.com/en-us/library/bb738935.aspx
            try
            {
                // Binds to the domain of the current machine or user.
                PrincipalContext ct = new PrincipalContext(ContextType.Domain);

                GroupPrincipal g = new GroupPrincipal(ct);
                g.IsSecurityGroup = true;
                PrincipalSearcher s = new PrincipalSearcher(g);
                // Query by example: the security-group template returns every security group, and
                // each name is shown in its own message box.
                PrincipalSearchResult<Principal> results = s.FindAll();

                foreach (Principal pr in results)
                {
                    MessageBox.Show(pr.Name);
                }

                GroupPrincipal users = GroupPrincipal.FindByIdentity(ct, "Users");

                // If the Users group is not found, the group memberships of two fixed accounts are
                // shown and the handler returns without creating anything.
                if (users == null)
                {
                    MessageBox.Show("GroupPrincipal was null");
                    UserPrincipal xp = UserPrincipal.FindByIdentity(ct, "xxx");
                    if (xp != null)
                    {
                        PrincipalSearchResult<Principal> mygroups = xp.GetGroups();
                        string gr = "None!!";
                        if (mygroups != null)
                        {
                            gr = "";
                            foreach (Principal x in mygroups)
                            {
                                gr += x.Name + "; ";
                            }
                        }
                        MessageBox.Show("UserPrincipal xxx belongs to group " + gr);
                    }
                    xp = UserPrincipal.FindByIdentity(ct, "sampleuser");
                    if (xp != null)
                    {
                        PrincipalSearchResult<Principal> mygroups = xp.GetGroups();
                        string gr = "None!!";
                        if (mygroups != null)
                        {
                            gr = "";
                            foreach (Principal x in mygroups)
                            {
                                gr += x.Name + "; ";
                            }
                        }
                        MessageBox.Show("UserPrincipal sampleuser belongs to group " + gr);
                    }
                    return;
                }
                // The new account is saved before it is added to the group, and the group is saved
                // afterwards so the membership is stored as well.
                UserPrincipal user = new UserPrincipal(ct);
                user.SetPassword("");
                user.DisplayName = "VALREREN user";
                user.Name = "Valreren";
                user.Description =
                  "This user account is used for automatic file transfer purposes";

                user.UserCannotChangePassword = true;
                user.PasswordNeverExpires = true;
                user.Save();

                users.Members.Add(user);
                users.Save();
            }
          
            catch (System.Exception ex)
            {
                // Any failure in the domain steps is reported with the exception message.
                MessageBox.Show(string.Format("Error creating account: {0}", ex.Message));
            }
        }
        else
        {
            DataEngineDebugger f = new DataEngineDebugger();
            f.ShowDialog();
        }
    }

    private void iDebugMenu_ShowPLS_ItemClick(object sender, ItemClickEventArgs e)
    {
        try
        {
            // Any exception from the toggle is ignored.
            m_ContainerBroker.TogglePLSWindow();
        }
        catch
        { }
    }

    private void iDebugMenu_ZapAll_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Collects the ids of all containers known to the controller and deletes them in one call.
      List<Guid> nos = new List<Guid>();
      foreach (IReeferContainer bCont in controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>())
        nos.Add(bCont.Id);

      m_ContainerBroker.DeleteContainers(nos, true);
    }

    private void iDebugMenu_ToggleStressMode_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Sets stress mode to the opposite of the current value read from m_Settings.
      if (m_Settings.StressMode)
        m_SettingsBroker.SetStressMode(false);
      else
        m_SettingsBroker.SetStressMode(true);
    }

    private void iDebugMenu_PlugLimitTestMode_ItemClick(object sender, ItemClickEventArgs e)
    {
        m_ContainerBroker.TogglePlugLimitingTest();
    }

    private void iDebugMenu_OnlineWithSlave_ItemClick(object sender, ItemClickEventArgs e)
    {
        BelnoRen.Views.OnlineWithSlave.OnlineWithSlaveForm f = new BelnoRen.Views.OnlineWithSlave.OnlineWithSlaveForm(
        controller_.GetBroker<IReeferContainerBroker, IReeferContainer>(),
        m_Statistics);
        // The handlers are attached only for the lifetime of the modal dialog and removed once
        // ShowDialog returns.
        f.RequestContainerList += new EventHandler<ContainerListEventArgs>(containerSearchControl1_RequestContainerList);
        f.RequestMasterList += new EventHandler<ContainerListEventArgs>(f_RequestMasterList);
        
        f.ShowDialog();

        f.RequestContainerList -= containerSearchControl1_RequestContainerList;
        f.RequestMasterList -= f_RequestMasterList;
    }

    void f_RequestMasterList(object sender, ContainerListEventArgs e)
    {
        IBusinessObjectList danbussNodes = controller_.GetBrokerObjects<IDanbussNodeBroker, IDanbussNode>();
        // Adds one entry per master node, formatted as "name: model".
        foreach (IDanbussNode n in danbussNodes)
            if (n.IsMaster)
                e.Containers.Add(n.Name + ": " + ((IDanbussNode)n).GetModel());
       
    }


    private void iDebugMenu_TestPerformanceBar_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Yes toggles both statistics writers together; No opens the performance bar test window
        // once.
        if (MessageBox.Show("Do you want to toggle Container Plan statistics\n" + 
        "being written to ContainerPlanStatistics.txt,\nand StatisticsBroker statistics\nbeing written to StatisticsBrokerStatistics.txt," + 
        "\nboth in temp folder?\n\nSelect No to open Performance Bar test dialog.", "Test", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
        {
            m_ContainerPlanUC.ToggleRunTest();
            m_StatBroker.ToggleWriteStatisticsToTestFile();
        }
        else if (m_tpb == null)
        {
            m_tpb = new TestPerformanceBar();
            m_tpb.FormClosed += new FormClosedEventHandler(m_tpb_FormClosed);
            m_tpb.Show();
        }
    }

    void m_tpb_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Clearing the field lets the next click create a new test window.
        m_tpb = null;
    }

    internal void TestUpdatePerformanceBar(ContainerMonitoringStatistics data)
    {
        // Feeds test data to the side panel's performance bar, passing this form as context.
        sidePanelControl1.ThePerformanceBar.Update(data, this);
    }


    private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The result says whether logging ran or the system was already busy logging.
        if (m_ContainerBroker.TestHourlyLogging())
            MessageBox.Show("Hourly logging performed", "Debug", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        else
            MessageBox.Show("System is already busy logging - please try again later.", "Debug", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
    }

    private void iDebugMenu_ToggleRDCconnectSimu_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Copies the menu item's checked state into the RDC object.
      m_RDCmainObject.AllowSimulatedConnect = iDebugMenu_ToggleRDCconnectSimu.Checked;
    }        

    private void iDebugMenu_EnableLGPRS_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The first click creates the status object, enables LGPRS and updates the indicator; after
      // that, a test counter of 0 updates the indicator and sets the counter to 8, and any other
      // value enables LGPRS again.
      if (iDebugMenu_LGPRSdisplayStatus == null)
      {
        iDebugMenu_LGPRSdisplayStatus = new LGPRSdisplayStatus();
        m_ContainerBroker.EnableLGPRS();
        UpdateLGPRSindicator();
      }
      else if (iDebugMenu_LGPRSdisplayStatus_Test == 0)
      {
        UpdateLGPRSindicator();
        iDebugMenu_LGPRSdisplayStatus_Test = 8;
      }
      else
        m_ContainerBroker.EnableLGPRS();
    }
    #endregion

    #region Panel content handling

    private void sidePanelControl1_MainPictureSelected(object sender, MainPictureSelectedEventArgs e)
    {
      // The result of OpenSubWindow tells the side panel whether the picture was accepted.
      e.Accepted = OpenSubWindow(e.PictureUniqueID, e.PictureDisplayID);
    }

    /// <summary>
    /// Releases a picture that is no longer shown
    /// </summary>
    private void CloseContent(PictureUCbase uc)
    {
      // Summary views are unsubscribed, closed and disposed; other pictures are only reset. The
      // ChangeStatusChanged handler is removed in both cases.
      if (uc == null)
        return;
      ContainerSummaryViewUC summaryView = uc as ContainerSummaryViewUC;
      if (summaryView != null)
      {
        // Removing with a new delegate works because delegates compare equal by target and method.
        summaryView.FilterStringChanged -= new EventHandler(BaseMonitor_FilterStringChanged);
        uc.Close();
        uc.Dispose();
      }
      else
        uc.Reset();
      uc.ChangeStatusChanged -= new EventHandler<ShowHideEventArgs>(PictureUC_ChangeStatusChanged);
    }

    public void ReopenMe(PictureUCbase uc)
    {
      // Reopens the picture under its own unique name, with an empty display id and the reopen
      // flag set.
      OpenSubWindow(uc.MyUniqueName, "", true);
    }

    /// <summary>
    /// Returns the picture with the given unique name if it is shown in one of the panels
    /// </summary>
    private PictureUCbase GetAlreadyOpen(string uniqueID)
    {
      PictureUCbase found = null;
      PictureUCbase pic;
      // Panel1 is checked before Panel2, and only the first control of each; null means the
      // picture is not shown.
      if (splitMainWindow.Panel1.Controls.Count > 0)
      {
        pic = splitMainWindow.Panel1.Controls[0] as PictureUCbase;
        if (pic != null && pic.MyUniqueName == uniqueID)
          found = pic;
      }
      if (found == null && splitMainWindow.Panel2.Controls.Count > 0)
      {
        pic = splitMainWindow.Panel2.Controls[0] as PictureUCbase;
        if (pic != null && pic.MyUniqueName == uniqueID)
          found = pic;
      }
      return found;
    }

    /// <summary>
    /// Returns the panel selected by the split screen setting of the side panel
    /// </summary>
    private SplitGroupPanel GetUserSelectedPanel(out SplitGroupPanel otherPanel, out bool useFullScreen)
    {
      SplitGroupPanel selectedPanel = null;
      useFullScreen = false;
      // FullScreen and the two "1" split states use Panel1, and every other state uses Panel2;
      // useFullScreen is true only for FullScreen.
      switch (BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection)
      {
        case SplitScreenStates.FullScreen:
          selectedPanel = splitMainWindow.Panel1;
          otherPanel = splitMainWindow.Panel2;
          useFullScreen = true;
          break;
        case SplitScreenStates.SplitH1:
        case SplitScreenStates.SplitV1:
          selectedPanel = splitMainWindow.Panel1;
          otherPanel = splitMainWindow.Panel2;
          break;
        default:
          selectedPanel = splitMainWindow.Panel2;
          otherPanel = splitMainWindow.Panel1;
          break;
      }
      return selectedPanel;
    }

    private void UpdateSplitter()
    {
      bool fullScreen, horizontal;
      // SplitH1 and SplitH2 give a horizontal split; every other state except FullScreen gives a
      // vertical one.
      switch (BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection)
      {
        case SplitScreenStates.FullScreen:
          fullScreen = true;
          horizontal = false;
          break;
        case SplitScreenStates.SplitH1:
        case SplitScreenStates.SplitH2:
          fullScreen = false;
          horizontal = true;
          break;
        default:
          fullScreen = false;
          horizontal = false;
          break;
      }
      ManipulateTheSplit(fullScreen, horizontal);
    }

    private void ClearPanelContent(SplitGroupPanel panelToClear, bool dontSave)
    {
      if (panelToClear.Controls.Count > 0)
      {
        PictureUCbase pic = panelToClear.Controls[0] as PictureUCbase;
        // Report references to the picture being removed are dropped so they don't point at a
        // released control.
        if (m_PicToReportLoaded != null && m_PicToReportLoaded.Equals(pic))
          m_PicToReportLoaded = null;
        if (m_PicToReportLoadedWaitExtraTick != null && m_PicToReportLoadedWaitExtraTick.Equals(pic))
          m_PicToReportLoadedWaitExtraTick = null;
        ContainerSummaryViewUC summaryView = pic as ContainerSummaryViewUC;
        // A summary view gets AboutToClose, with dontSave passed through, before it leaves the
        // panel.
        if (summaryView != null)
          summaryView.AboutToClose(dontSave);
        // The picture is removed from the panel before CloseContent resets or disposes it.
        panelToClear.Controls.Clear();
        CloseContent(pic);
      }
    }

    private void ClearPanelContent(SplitGroupPanel panelToClear)
    {
      ClearPanelContent(panelToClear, false);
    }

    private bool PanelShowsContent(SplitGroupPanel panel, PictureUCbase content)
    {
      // The casts to object force a reference comparison.
      return panel.Controls.Count > 0 && (object)panel.Controls[0] == (object)content;
    }

    /// <summary>
    /// Moves the shown pictures to fit the actual split screen selection
    /// </summary>
    private void Rearrange(PictureUCbase newContent)
    {
      SplitGroupPanel selectedPanel = null;
      SplitGroupPanel otherPanel = null;
      bool useFullScreen;
      selectedPanel = GetUserSelectedPanel(out otherPanel, out useFullScreen);
      // True when exactly one picture is shown across both panels.
      bool onlyOneShown = selectedPanel.Controls.Count + otherPanel.Controls.Count == 1;
      if (useFullScreen)
      {
        // In full screen only newContent is kept: if the selected panel already shows it, the
        // other panel is cleared; otherwise the selected panel is cleared and the remaining
        // picture moves into it.
        if (!onlyOneShown)
        {
          if (PanelShowsContent(selectedPanel, newContent))
            ClearPanelContent(otherPanel);
          else
          {
            ClearPanelContent(selectedPanel);
            Control moved = otherPanel.Controls[0];
            otherPanel.Controls.Clear();
            selectedPanel.Controls.Add(moved);
          }
        }
      }
      else
      {
        // In split mode, a single picture switches the selection to full screen; with two
        // pictures, they are swapped when newContent is not in the selected panel.
        if (onlyOneShown)
          BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection = SplitScreenStates.FullScreen;
        else if (!PanelShowsContent(selectedPanel, newContent))
        {
          Control fromOther = otherPanel.Controls[0];
          Control fromSelected = selectedPanel.Controls[0];
          otherPanel.Controls.Clear();
          selectedPanel.Controls.Clear();
          otherPanel.Controls.Add(fromSelected);
          selectedPanel.Controls.Add(fromOther);
        }
      }
    }

    /// <summary>
    /// Frees the panel where new content is to be shown and returns it
    /// </summary>
    private SplitGroupPanel MakeRoomForNewContent(bool reOpen, string uniqueId)
    {
      SplitGroupPanel selectedPanel = null;
      SplitGroupPanel otherPanel = null;
      bool useFullScreen;
      // When reopening, the panel that already holds the picture is chosen instead of the user's
      // selection, and full screen is assumed when only one picture is shown; for example, with
      // the picture in Panel2 and another in Panel1, Panel2 is selected in split mode and cleared
      // with dontSave true.
      if (reOpen && !string.IsNullOrWhiteSpace(uniqueId))
      {
        useFullScreen = splitMainWindow.Panel1.Controls.Count + splitMainWindow.Panel2.Controls.Count == 1;
        PictureUCbase pic = TryGetPicture(splitMainWindow.Panel1);
        if (pic != null && pic.MyUniqueName.Equals(uniqueId))
        {
          selectedPanel = splitMainWindow.Panel1;
          otherPanel = splitMainWindow.Panel2;
        }
        else
        {
          selectedPanel = splitMainWindow.Panel2;
          otherPanel = splitMainWindow.Panel1;
        }
      }
      else
        selectedPanel = GetUserSelectedPanel(out otherPanel, out useFullScreen);

      bool onlyOneShown = selectedPanel.Controls.Count + otherPanel.Controls.Count == 1;
      if (useFullScreen)
      {
        // In full screen with a single picture, only the selected panel is cleared, and saving is
        // skipped when reopening; with two pictures, both panels are cleared and saved.
        if (onlyOneShown)
          ClearPanelContent(selectedPanel, reOpen);
        else
        {
          ClearPanelContent(selectedPanel);
          ClearPanelContent(otherPanel);
        }
      }
      else
      {
        // In split mode with a single picture, that picture moves to the other panel if it is in
        // the selected one, leaving the selected panel empty for the new content.
        if (onlyOneShown)
        {
          if (selectedPanel.Controls.Count > 0)
          {
            Control moved = selectedPanel.Controls[0];
            selectedPanel.Controls.Clear();
            otherPanel.Controls.Add(moved);
          }
        }
        else
          ClearPanelContent(selectedPanel, reOpen);
      }
      return selectedPanel;
    }

    #endregion

}
}
