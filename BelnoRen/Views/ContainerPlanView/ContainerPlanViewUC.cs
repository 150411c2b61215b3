/*
 * Hosts a WPF container plan inside a WinForms user control and keeps the plan's open locations in
 * step with a file on the file server. One ElementHost is kept in a static field. The first view
 * built with the full constructor creates it, loads the open locations, builds or reuses the WPF
 * control, and wires the buttons and events. Each later view moves that same host into its own
 * Controls. Turning edit mode on takes a sorted snapshot of the open locations, and the
 * FinishedWithEditMode handler compares against that snapshot to save or roll back the edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using BaseMonitorWpfLibrary;
using ContainerPlanModel;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using Valreren.Business.Interfaces;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.TechnicalServices.UserTasksCommon;
using Valreren.Foundation.LogHandling.SimpleLogger;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;
using Valreren.Graphics;
using Valreren.ModelViewController;
using Valreren.Remoting.Configuration;
using BelnoRen.Views.ContainerPlanView;
using Valreren.Framework.Business.IBroker;
using Valreren.Translation;
using ValrerenTimeHandling;
using WpfContainerPlan;
using WpfGraphicsLibrary;


namespace BelnoRen.Views.ContainerPlanView
{
    public partial class ContainerPlanViewUC : PictureUCbase
    {
        private const string OPEN_LOCATIONS_FILENAME = "OpenLocations.txt";
        /// <summary>
        /// This is shared by all instances so the WPF plan is built once. A control has one parent
        /// at a time, so the view that added it to its Controls most recently is the one that shows
        /// it.
        /// </summary>
        private static global::System.Windows.Forms.Integration.ElementHost m_TheHostingComponent = null;
        private System.Windows.Forms.Integration.ElementHost m_WpfContainerPlanHost;
        private ContainerPlan m_ContainerPlan;
        private ContainerPlanUserControl m_WpfContainerPlan;
        private int m_StartOverviewIndex;
        /// <summary>
        /// Holds a sorted snapshot taken when edit mode is switched on. It is null when no snapshot
        /// exists and is reset to null after each edit session ends.
        /// </summary>
        private string[] m_OriginalOpenLocations = null;
        private IBusinessObjectList m_AlarmList;
        private bool m_IsTerminal;
        public bool CleanedUp;
        private IFileServerBroker m_FileServer;
        private IFileServerStatus m_FileServerStatus;
        private string m_OriginalCaption = "";



        /// <summary>
        /// Only works on a view built with the full constructor, because the other two constructors
        /// never set m_WpfContainerPlan.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return m_WpfContainerPlan.EditMode;
            }
            set
            {
                // The snapshot is taken only on a false-to-true change, so setting true twice
                // keeps the first snapshot. Sorting lets the later element-by-element comparison
                // ignore order.
                if ((value) && (!EditMode))
                {
                    m_OriginalOpenLocations = m_WpfContainerPlan.GetOpenLocations().ToArray();
                    Array.Sort(m_OriginalOpenLocations);
                }
                m_WpfContainerPlan.EditMode = value;
            }
        }

        public void SelectOverview(int overviewIndex)
        {
            m_WpfContainerPlan.SelectOverview(overviewIndex);
        }

        public ContainerPlanViewUC()
        {
            InitContainerPlanViewUC("ContainerPlanViewUC", false);
        }

        public ContainerPlanViewUC(string initialName, bool isPermanent)
        {
            InitContainerPlanViewUC(initialName, isPermanent);
        }

        /// <summary>
        /// Creates only the designer controls, the name and the permanence flag; no plan, host or
        /// file server is attached.
        /// </summary>
        private void InitContainerPlanViewUC(string initialName, bool isPermanent)
        {
            InitializeComponent();
            this.MyUniqueName = initialName;
            this.AmIpermanent = isPermanent;
        }

        public ContainerPlanViewUC(ContainerPlan containerPlan, int startOverviewIndex, IFileServerBroker fileServer, IFileServerStatus fileServerStatus, IBusinessObjectList alarmList, bool isTerminal, string initialName, bool isPermanent)
        {
            InitializeComponent();
            this.MyUniqueName = initialName;
            this.AmIpermanent = isPermanent;

            m_ContainerPlan = containerPlan;
            m_StartOverviewIndex = startOverviewIndex;
            m_AlarmList = alarmList;
            m_IsTerminal = isTerminal;
            m_FileServer = fileServer;
            m_FileServerStatus = fileServerStatus;

            // Must run after the fields above are set, because startup reads the plan, file
            // server, alarm list and terminal flag.
            StartUpContainerPlan();
        }

        private void StartUpContainerPlan()
        {
            this.Dock = DockStyle.Fill;
            this.BackColor = System.Drawing.Color.FromArgb(236, 233, 216);

            // The first view to start up builds the shared host; later views take the else branch.
            if (m_TheHostingComponent == null)
            {
                m_WpfContainerPlanHost = new System.Windows.Forms.Integration.ElementHost();
                m_TheHostingComponent = m_WpfContainerPlanHost;
                m_TheHostingComponent.Disposed += new EventHandler(m_TheHostingComponent_Disposed);
                m_WpfContainerPlanHost.Dock = DockStyle.Fill;
                Controls.Add(m_WpfContainerPlanHost);

                // If no WPF control exists yet, one is built from this view's plan after the open
                // locations are read. Otherwise the existing instance is reused, and the caption
                // and button wiring below is not done.
                if (ContainerPlanUserControl.Instance == null)
                {
                    // The file server returns raw bytes, so they pass through a temp file to be
                    // split into lines by File.ReadAllLines. The temp file is deleted afterwards.
                    String tempFileOpenLocations = Path.GetTempFileName();
                    File.WriteAllBytes(tempFileOpenLocations, m_FileServer.ReadFile(OPEN_LOCATIONS_FILENAME));
                    string[] openLocations = File.ReadAllLines(tempFileOpenLocations);

                    List<string> openLocList = new List<string>(openLocations);
                    m_ContainerPlan.SetOpenLocations(openLocList);

                    //Finally remove temp file just created
                    File.Delete(tempFileOpenLocations);

                    m_WpfContainerPlan = new ContainerPlanUserControl(m_ContainerPlan, m_StartOverviewIndex, m_AlarmList, BaseMonitor.Instance, m_IsTerminal);
                    m_WpfContainerPlan.InitializeComponent();

                    // The caption label is shown, and follows zoom changes, only when the plan has
                    // exactly one overview.
                    if (m_ContainerPlan.Overviews.Count == 1)
                    {
                        lblViewCaption.Visible = true;
                        m_OriginalCaption = lblViewCaption.Text;
                        m_WpfContainerPlan.OverviewCaptionAdditionChanged += m_WpfContainerPlan_OverviewCaptionAdditionChanged;
                    }

                    butClose.ThisButtonsType = VariousPictureButtonTypes.Close;
                    butClose.VariousPictureButtonClicked += aVariousPictureButtonClicked;
                    butHelp.ThisButtonsType = VariousPictureButtonTypes.Help;
                    butHelp.VariousPictureButtonClicked += aVariousPictureButtonClicked;
                    butPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
                    butPrint.VariousPictureButtonClicked += aVariousPictureButtonClicked;
                }
                else
                    m_WpfContainerPlan = ContainerPlanUserControl.Instance;

                m_WpfContainerPlanHost.Child = m_WpfContainerPlan;

                ContainerSquare.FinishedWithEditMode += new EventHandler(ContainerSquare_FinishedWithEditMode);

                // In terminal mode this handler is never subscribed, so file changes there do not
                // reload the open locations.
                if (!m_IsTerminal)
                    m_FileServerStatus.FileTouched += new System.EventHandler<Valreren.Business.Interfaces.FileChangedEventArgs>(m_FileServerStatus_FileTouched);
            }
            else
            {
                // The WPF control is taken back from the shared host's Child. Controls.Add moves
                // the host out of its previous parent view.
                m_WpfContainerPlanHost = m_TheHostingComponent;
                m_WpfContainerPlan = (ContainerPlanUserControl)m_WpfContainerPlanHost.Child;
                Controls.Add(m_WpfContainerPlanHost);
            }

            CleanedUp = false;
        }

        private void m_WpfContainerPlan_OverviewCaptionAdditionChanged(object sender, OverviewZoomedEventArgs e)
        {
            // A blank or whitespace addition restores the plain caption. Example: with caption
            // "Container Plan" and addition "12", terminal mode shows "Container Plan -> 12".
            // Other modes insert the translated word Bay: "Container Plan -> Bay 12".
            if (e.CaptionAddition.Trim().Equals(string.Empty))
                lblViewCaption.Text = m_OriginalCaption;
            else if (m_IsTerminal)
                lblViewCaption.Text = m_OriginalCaption + " -> " + e.CaptionAddition;
            else
                lblViewCaption.Text = m_OriginalCaption + " -> " + Translator.Translate("Bay") + " " + e.CaptionAddition;
        }

        /// <summary>
        /// Reloads the open locations from the file server into the plan, the same way startup
        /// does. In terminal mode it does nothing.
        /// </summary>
        private void UpdateOpenLocations(bool useThreadSafeRendering)
        {
            if (!m_IsTerminal)
            {
                String tempFileOpenLocations = Path.GetTempFileName();
                File.WriteAllBytes(tempFileOpenLocations, m_FileServer.ReadFile(OPEN_LOCATIONS_FILENAME));
                string[] openLocations = File.ReadAllLines(tempFileOpenLocations);

                List<string> openLocList = new List<string>(openLocations);
                m_ContainerPlan.SetOpenLocations(openLocList);

                //Finally remove temp file just created
                File.Delete(tempFileOpenLocations);
            }
        }



        private void aVariousPictureButtonClicked(object sender, VariousPictureButtonEventArgs e)
        {
            bool doQuickFunctionWhenClicking = false;

            // Close, Print and Help pass false as the second argument and Unknown passes true. Any
            // other enum value throws ArgumentOutOfRangeException.
            switch (e.ThisButtonsType)
            {
                case VariousPictureButtonTypes.Close: doQuickFunctionWhenClicking = true; break;
                case VariousPictureButtonTypes.Print: doQuickFunctionWhenClicking = true; break;
                case VariousPictureButtonTypes.Help: doQuickFunctionWhenClicking = true; break;
                case VariousPictureButtonTypes.Unknown: break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            OnVariousPictureButtonClick(e.ThisButtonsType, !doQuickFunctionWhenClicking);
        }


        private void m_FileServerStatus_FileTouched(object sender, FileChangedEventArgs e)
        {
            // Reacts only to OpenLocations.txt being changed or created; other event types are
            // ignored.
            if (e.FileName == OPEN_LOCATIONS_FILENAME)
                if (e.EventType == FileEvent.Changed || e.EventType == FileEvent.Created)
                {
                    UpdateOpenLocations(true);
                }
        }

        /// <summary>
        /// Compares in order, element by element, with string equality. It returns false when
        /// either array is null, so a missing snapshot counts as a change. Example: {"A1","B2"}
        /// against {"A1","B2"} is true, but against {"A1","B3"} it is false.
        /// </summary>
        private static bool ArraysAreEqual(string[] a, string[] b)
        {
            bool returnValue = false;

            if ((a != null) && (b != null))
            {
                if (a.Length == b.Length)
                {
                    returnValue = true;

                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != b[i])
                            returnValue = false;
                    }
                }
            }

            return returnValue;
        }

        private void ContainerSquare_FinishedWithEditMode(object sender, EventArgs e)
        {
            // Sorted the same way as the snapshot, so only differences in content count.
            string[] newOpenLocations = m_WpfContainerPlan.GetOpenLocations().ToArray();
            Array.Sort(newOpenLocations);

            if (!ArraysAreEqual(m_OriginalOpenLocations, newOpenLocations))
            {
                // Any difference, including having no snapshot at all, asks the user whether to
                // save.
                if (DialogResult.Yes == MessageBox.Show(Translator.Translate("You have made changes to the container plan."
                            + "\n\nDo you want to save them?"), Translator.Translate("Container Plan changed"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    //storing off the open locations file...
                    string tempFile = Path.GetTempFileName();
                    // The new list is written as Unicode text to a temp file so its bytes can be
                    // sent to the file server as the open locations file.
                    File.WriteAllLines(tempFile, newOpenLocations, Encoding.Unicode);
                    m_FileServer.StoreFile(OPEN_LOCATIONS_FILENAME, File.ReadAllBytes(tempFile));
                    File.Delete(tempFile);

                    // Each open location maps to itself. Dictionary.Add throws ArgumentException
                    // if the same location appears twice.
                    var lo = new Dictionary<string, string>();

                    foreach (var oloc in m_WpfContainerPlan.GetOpenLocations())
                        lo.Add(oloc, oloc);

                    // After the file is stored, the broker registered under this name builds and
                    // stores the default automation walk route from the plan and the new open
                    // locations.
                    IRDCServer rdmServer = (IRDCServer)RemotingConfigBase.Instance.GetBroker("ReeferContainerBroker");
                    rdmServer.CreateAndStoreWalkRoute(m_ContainerPlan, RDCwalkRoute.DefaultWalkRouteTypes.automationWalkroute, lo, RDCwalkRoute.DefaultWalkRouteFileName, true);
                }
                else if (m_OriginalOpenLocations != null)
                {
                    // If the user answers No, the plan gets the sorted snapshot back, which undoes
                    // the edits.
                    m_ContainerPlan.SetOpenLocations( new  List<string>(m_OriginalOpenLocations));
                }
            }

            // Cleared in every case so the next edit session takes a fresh snapshot.
            m_OriginalOpenLocations = null;
        }

        private void m_TheHostingComponent_Disposed(object sender, EventArgs e)
        {
        }

        public override void AlarmFlashInternal(Color flashColor)
        {
            // Only Color.Red passes true. Color equality also compares the named state, so a red
            // built with FromArgb passes false.
            ContainerPlanUserControl.AlarmFlashNow(flashColor == Color.Red, this);
        }


        public void ToggleRunTest()
        {
            // Starts or stops the timer, which the designer sets to tick every 30 seconds.
            TestTimer.Enabled = !TestTimer.Enabled;
        }
        private void TestTimer_Tick(object sender, EventArgs e)
        {
            // Uses the static WPF instance rather than this view's field.
            ContainerPlanUserControl.Instance.WriteTestFile();
        }
    }
}
