using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Translation;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// The monitor's side panel: the performance bar, then one section per kind of picture, each
    /// holding a button per picture (container plan, container lists, event list, RDC), the
    /// planning data and LGPRS indicators and the last communicating container. A button asks the
    /// host to open its picture; the host answers through the Update methods.
    /// </summary>
    public class SidePanelControl : UserControl
    {
        public enum SidePanelSections
        {
            Container,
            ContainerList,
            Data,
            Eventlog,
            RDC
        }

        public enum SidePanelIcons
        {
            MainPicture,
            ContainerList,
            OpenLocked,
            OpenUnlocked,
            CreateNewList,
            EventList,
            RDC,
            RDCconnected,
            RDCdisconnected,
            RDCbusy
        }

        /// <summary>
        /// Where the next picture opens; shared by all side panel buttons.
        /// </summary>
        public static SplitScreenStates ActualSplitScreenSelection = SplitScreenStates.Full;

        public event EventHandler<SingleStringArgs> SomeItemClicked;
        public event EventHandler<SingleStringArgs> PrepreparedListSelected;
        public event EventHandler<BuildPrepreparedListListArgs> BuildPrepreparedListList;
        public event EventHandler<PanelHideShowChangedEventArgs> PanelHideShowChanged;
        public event EventHandler<MainPictureSelectedEventArgs> MainPictureSelected;
        public event EventHandler<LaunchPlanningDataViewEventArgs> LaunchPlanningDataView;
        public event EventHandler CreateNewContainerList;

        private readonly PerformanceBarMini m_PerformanceBar = new PerformanceBarMini() { Height = 10, Margin = new Thickness(4) };
        private readonly StackPanel m_Sections = new StackPanel();
        private readonly Dictionary<SidePanelSections, StackPanel> m_SectionPanels = new Dictionary<SidePanelSections, StackPanel>();
        private readonly Dictionary<string, SidePanelStandardButton> m_Items = new Dictionary<string, SidePanelStandardButton>();
        private readonly TextBlock m_LastCommunicating = new TextBlock() { Foreground = Brushes.White, Margin = new Thickness(4) };
        private readonly List<SidePanelRDCelement> m_RdcElements = new List<SidePanelRDCelement>();
        private SidePanelStandardButton m_LGPRSelement = null;
        private LGPRSdisplayStatus m_LastLGPRSstatus = new LGPRSdisplayStatus();
        private SidePanelStandardButton m_PlanningDataElement = null;
        private PlanningSysStatusFileBased m_FileBasedStatus = new PlanningSysStatusFileBased();
        private PlanningSysStatusOnlineType m_OnlineStatus = new PlanningSysStatusOnlineType();
        private bool m_IsShown = true;

        public SidePanelControl()
        {
            Background = new SolidColorBrush(Color.FromRgb(0x05, 0x22, 0x5C));
            Button hideShow = new Button() { Content = "<<", HorizontalAlignment = HorizontalAlignment.Right };
            hideShow.Click += (s, e) =>
            {
                m_IsShown = !m_IsShown;
                hideShow.Content = m_IsShown ? "<<" : ">>";
                foreach (SidePanelStandardButton b in m_Items.Values)
                    b.DoRotate(!m_IsShown);
                if (PanelHideShowChanged != null)
                    PanelHideShowChanged(this, new PanelHideShowChangedEventArgs(m_IsShown));
            };
            StackPanel all = new StackPanel();
            all.Children.Add(hideShow);
            all.Children.Add(m_PerformanceBar);
            all.Children.Add(m_Sections);
            all.Children.Add(m_LastCommunicating);
            Content = new ScrollViewer() { Content = all, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            MouseDown += (s, e) => OnSomeItemClicked(GetType().ToString());
        }

        public PerformanceBarMini ThePerformanceBar
        {
            get { return m_PerformanceBar; }
        }

        #region Picture items

        /// <summary>
        /// Adds a button that opens the picture named uniqueName; the CreateNewList icon makes a
        /// button that creates a container list instead.
        /// </summary>
        public void AddSidePanelItem(string uniqueName, SidePanelSections section, SidePanelIcons icon, string mainText,
            bool isSplitScreenButton, bool isPermanentVisible, string mainTooltip, string buttonTooltip)
        {
            SidePanelStandardButton button = new SidePanelStandardButton();
            button.UniquePictureName = uniqueName;
            button.MainText = mainText;
            button.IsPermanentVisible = isPermanentVisible;
            button.IsSplitScreenButton = isSplitScreenButton;
            button.MainTooltip = mainTooltip;
            button.ButtonTooltip = buttonTooltip;
            button.NormalStateIcon = new SidePanelIcon(icon);
            if (icon == SidePanelIcons.CreateNewList)
                button.SidePanelStandardButton_MouseDown += (s, e) => CreateListClicked();
            else
                button.SidePanelStandardButton_MouseDown += button_SidePanelStandardButton_MouseDown;
            RemoveSidePanelItem(uniqueName);
            m_Items.Add(uniqueName, button);
            GetSection(section).Children.Add(button);
        }

        public void RemoveSidePanelItem(string uniqueName)
        {
            SidePanelStandardButton button;
            if (m_Items.TryGetValue(uniqueName, out button))
            {
                ((Panel)button.Parent).Children.Remove(button);
                m_Items.Remove(uniqueName);
            }
        }

        /// <summary>
        /// The picture named uniqueName is left alone on the screen, so it now fills it.
        /// </summary>
        public void RemoveSplit(string uniqueName)
        {
            UpdateBasicSidePanelItem(uniqueName, true, SplitScreenStates.Full);
        }

        public void UpdateBasicSidePanelItem(string uniqueName, bool isOpen, SplitScreenStates where)
        {
            SidePanelStandardButton button;
            if (m_Items.TryGetValue(uniqueName, out button))
                button.ChangeWhereIsPictureOpen(isOpen, where);
        }

        public void UpdateSidePanelChangedState(string uniqueName, ChangedItemStates state)
        {
            SidePanelStandardButton button;
            if (m_Items.TryGetValue(uniqueName, out button))
                button.ActualChangedItemStates = state;
        }

        public void UpdateParanthesesText(string uniqueName, string text)
        {
            SidePanelStandardButton button;
            if (m_Items.TryGetValue(uniqueName, out button))
                button.TextInParentheses = text;
        }

        private void button_SidePanelStandardButton_MouseDown(object sender, SidePanelStandardButtonEventArgs e)
        {
            OnSomeItemClicked(e.UniquePictureName);
            ActualSplitScreenSelection = e.WhereToOpen;
            MainPictureSelectedEventArgs args = new MainPictureSelectedEventArgs(e.UniquePictureName, e.MainText);
            if (MainPictureSelected != null)
                MainPictureSelected(this, args);
            if (args.Accepted)
                ((SidePanelStandardButton)sender).ChangeWhereIsPictureOpen(true, e.WhereToOpen);
        }

        /// <summary>
        /// Offers a new list and the prepared lists the host names; with no prepared list the new
        /// list is created at once.
        /// </summary>
        private void CreateListClicked()
        {
            BuildPrepreparedListListArgs args = new BuildPrepreparedListListArgs();
            if (BuildPrepreparedListList != null)
                BuildPrepreparedListList(this, args);
            if (args.Options.Count == 0)
            {
                RaiseCreateNewContainerList();
                return;
            }
            Dictionary<string, Action> options = new Dictionary<string, Action>();
            options.Add(Translator.Translate("New container list"), RaiseCreateNewContainerList);
            foreach (KeyValuePair<string, GeneralOptionData> option in args.Options)
            {
                string key = option.Key;
                if (option.Value.Enabled)
                    options[option.Value.DisplayText] = () =>
                    {
                        if (PrepreparedListSelected != null)
                            PrepreparedListSelected(this, new SingleStringArgs(key));
                    };
            }
            OptionsPopup.Show(null, options);
        }

        private void RaiseCreateNewContainerList()
        {
            if (CreateNewContainerList != null)
                CreateNewContainerList(this, EventArgs.Empty);
        }

        #endregion

        #region Status elements

        public void UpdateLastCommunicatingContainer(string text, bool isCommand)
        {
            m_LastCommunicating.Text = text;
            m_LastCommunicating.Foreground = isCommand ? Brushes.Orange : Brushes.White;
        }

        public void AddSidePanelLGPRSelement()
        {
            if (m_LGPRSelement != null) return;
            m_LGPRSelement = new SidePanelStandardButton();
            m_LGPRSelement.MainText = "LGPRS";
            m_LGPRSelement.IsSplitScreenButton = false;
            m_LGPRSelement.NormalStateIcon = new SidePanelIcon(SidePanelIcons.MainPicture);
            GetSection(SidePanelSections.Data).Children.Add(m_LGPRSelement);
            UpdateLGPRSstatus(m_LastLGPRSstatus);
        }

        /// <summary>
        /// A status with a command text shows the running command; an empty command text goes
        /// back to the last link status.
        /// </summary>
        public void UpdateLGPRSstatus(LGPRSdisplayStatus status)
        {
            if (!status.IsCommandStatus)
                m_LastLGPRSstatus = status;
            if (m_LGPRSelement == null) return;
            if (status.IsCommandStatus && !string.IsNullOrEmpty(status.CommandText))
            {
                m_LGPRSelement.TextInParentheses = status.CommandText;
                return;
            }
            LGPRSdisplayStatus s = m_LastLGPRSstatus;
            string text = s.IsActive ? Translator.Translate("active") : Translator.Translate("inactive");
            if (!s.LGMSconnected) text = Translator.Translate("offline");
            else if (!s.CMNconnected) text = Translator.Translate("restarting");
            if (!string.IsNullOrEmpty(s.LastContainer))
                text += ", " + s.LastContainer + " " + (int)s.TimeSinceUpdate.TotalMinutes + " " + Translator.Translate("min. ago");
            m_LGPRSelement.TextInParentheses = text;
            m_LGPRSelement.ActualPictureIconState = !s.IsInAlarm ? PictureIconStates.Normal
                : (s.IsAcknowledged ? PictureIconStates.Steady : PictureIconStates.Flashing);
        }

        public void AddSidePanelPlanningDataElement()
        {
            if (m_PlanningDataElement != null) return;
            m_PlanningDataElement = new SidePanelStandardButton();
            m_PlanningDataElement.MainText = Translator.Translate("Planning data");
            m_PlanningDataElement.IsSplitScreenButton = false;
            m_PlanningDataElement.NormalStateIcon = new SidePanelIcon(SidePanelIcons.MainPicture);
            m_PlanningDataElement.SidePanelStandardButton_MouseDown += (s, e) => PlanningDataClicked();
            GetSection(SidePanelSections.Data).Children.Add(m_PlanningDataElement);
        }

        /// <summary>
        /// Shows the file-based and the online planning link; a further link, when given, is
        /// counted in the alarm state only.
        /// </summary>
        public void UpdatePlanningDataStatus(PlanningSysStatusFileBased fileBased, PlanningSysStatusOnlineType online, PlanningSysStatusBase other)
        {
            m_FileBasedStatus = fileBased;
            m_OnlineStatus = online;
            if (m_PlanningDataElement == null) return;
            m_PlanningDataElement.TextInParentheses = (fileBased.Used ? fileBased.ResultingParenthesisString : online.ResultingParenthesisString).Trim(' ', '(', ')');
            bool inAlarm = false, unacked = false;
            foreach (PlanningSysStatusBase status in new PlanningSysStatusBase[] { fileBased, online, other })
            {
                if (status == null || !status.Enabled || !status.InAlarm) continue;
                inAlarm = true;
                unacked |= !status.AlarmIsAcked;
            }
            m_PlanningDataElement.ActualPictureIconState = !inAlarm ? PictureIconStates.Normal
                : (unacked ? PictureIconStates.Flashing : PictureIconStates.Steady);
        }

        /// <summary>
        /// Offers what the links in use allow: reading a file, reading or sending all online, and
        /// the information and setup views.
        /// </summary>
        private void PlanningDataClicked()
        {
            Dictionary<string, Action> options = new Dictionary<string, Action>();
            if (m_FileBasedStatus.Enabled && m_FileBasedStatus.ManualFileImportEnabled)
                options.Add(Translator.Translate("Read planning file"), () => RaiseLaunchPlanningDataView(PlanningSysDropDownOptions.ReadFile));
            if (m_OnlineStatus.Used)
            {
                options.Add(Translator.Translate("Read all from planning system"), () => RaiseLaunchPlanningDataView(PlanningSysDropDownOptions.ReadAllOnline));
                options.Add(Translator.Translate("Send all to planning system"), () => RaiseLaunchPlanningDataView(PlanningSysDropDownOptions.SendAllOnline));
            }
            options.Add(Translator.Translate("Information"), () => RaiseLaunchPlanningDataView(PlanningSysDropDownOptions.Info));
            options.Add(Translator.Translate("Setup"), () => RaiseLaunchPlanningDataView(PlanningSysDropDownOptions.Setup));
            OptionsPopup.Show(null, options);
        }

        private void RaiseLaunchPlanningDataView(PlanningSysDropDownOptions option)
        {
            if (LaunchPlanningDataView != null)
                LaunchPlanningDataView(this, new LaunchPlanningDataViewEventArgs()
                {
                    SelectedOption = option,
                    ShowPlanningsystem = m_OnlineStatus.Used,
                    LastReadFile = m_FileBasedStatus.LastFileRead
                });
        }

        /// <summary>
        /// Adds the RDC element, showing the given state, and returns it for the host's RDC logic
        /// to drive.
        /// </summary>
        public SidePanelRDCelement AddSidePanelRdcItem(SidePanelSections section, SidePanelIcons icon, SidePanelIcons connectedIcon,
            SidePanelIcons disconnectedIcon, SidePanelIcons busyIcon, RdcCommands command, string text,
            RDCenums.RdcIconStates iconState, RDCenums.RdcTextStates textState, string iconTooltip, string textTooltip,
            string clickTooltip, bool useMenu, List<RdcCommands> menuCommands, IntPtr ownerHandle)
        {
            SidePanelRDCelement element = new SidePanelRDCelement(new SidePanelIcon(icon), new SidePanelIcon(connectedIcon),
                new SidePanelIcon(disconnectedIcon), new SidePanelIcon(busyIcon));
            element.OwnerHandle = ownerHandle;
            element.UpdateRdcElement(iconState, iconTooltip, textState, command, text, textTooltip, useMenu, menuCommands, clickTooltip);
            m_RdcElements.Add(element);
            GetSection(section).Children.Add(element);
            return element;
        }

        #endregion

        public void OnceAsecond(bool nowRed)
        {
            foreach (SidePanelStandardButton b in m_Items.Values)
                b.OnceAsecond(nowRed);
            if (m_LGPRSelement != null) m_LGPRSelement.OnceAsecond(nowRed);
            if (m_PlanningDataElement != null) m_PlanningDataElement.OnceAsecond(nowRed);
            foreach (SidePanelRDCelement e in m_RdcElements)
                e.OnceAsecond(nowRed);
            m_PerformanceBar.OnceAsecond(nowRed);
        }

        public void EscapeWasPressed()
        {
            foreach (SidePanelStandardButton b in m_Items.Values)
                b.EscapeWasPressed();
        }

        private StackPanel GetSection(SidePanelSections section)
        {
            StackPanel panel;
            if (!m_SectionPanels.TryGetValue(section, out panel))
            {
                panel = new StackPanel() { Margin = new Thickness(0, 4, 0, 4) };
                m_SectionPanels.Add(section, panel);
                // Sections are kept in the order of the enumeration, whatever order they are filled in.
                int index = 0;
                foreach (SidePanelSections s in m_SectionPanels.Keys)
                    if (s < section) index++;
                m_Sections.Children.Insert(index, panel);
            }
            return panel;
        }

        private void OnSomeItemClicked(string who)
        {
            if (SomeItemClicked != null)
                SomeItemClicked(this, new SingleStringArgs(who));
        }

        /// <summary>
        /// Icon of a side panel entry; the artwork is not in the source, so it is a blank
        /// placeholder named for the icon.
        /// </summary>
        private class SidePanelIcon : WpfGraphicsLibrary.PlaceholderIcon
        {
            public SidePanelIcon(SidePanelIcons icon)
            {
                Tag = icon;
            }
        }
    }
}
