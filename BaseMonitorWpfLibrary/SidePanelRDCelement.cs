using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Valreren.Domain.DataInterChange.RDCcommon;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// The RDC (hand-held unit) entry of the side panel: an icon for the unit's state and a text.
    /// A click raises RDCelement_MouseDown with the element's command, or first lets the user pick
    /// one from a menu when the element offers several.
    /// </summary>
    public class SidePanelRDCelement : UserControl
    {
        public event EventHandler<RdcCommandEventArgs> RDCelement_MouseDown;

        private readonly SidePanelStandardButton m_Button = new SidePanelStandardButton();
        private readonly Border m_StateBox = new Border() { Width = 12, Height = 12, Margin = new Thickness(6, 0, 6, 0) };
        private RdcCommands m_Command = RdcCommands.NoCommand;
        private bool m_UseMenu = false;
        private List<RdcCommands> m_MenuCommands = null;
        private RDCcommandPopup m_Popup = null;
        private bool m_Connected = false;
        private bool m_Busy = false;
        private string m_LastHeader = null;
        private RDCenums.RdcInfoStates m_LastInfoState;
        private Dictionary<string, string> m_LastResults = null;

        public SidePanelRDCelement(UserControl normalIcon, UserControl connectedIcon, UserControl disconnectedIcon, UserControl busyIcon)
        {
            m_Button.NormalStateIcon = normalIcon;
            m_Button.SteadyStateIcon = connectedIcon;
            m_Button.FlashingStateIconRed = busyIcon;
            m_Button.FlashingStateIconNonRed = disconnectedIcon;
            m_Button.IsSplitScreenButton = false;
            m_Button.SidePanelStandardButton_MouseDown += m_Button_SidePanelStandardButton_MouseDown;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(m_StateBox, Dock.Right);
            panel.Children.Add(m_StateBox);
            panel.Children.Add(m_Button);
            Content = panel;
        }

        /// <summary>
        /// The window the result windows belong to.
        /// </summary>
        public IntPtr OwnerHandle { get; set; }

        /// <summary>
        /// Shows the unit's new state. With useMenu the click offers menuCommands, otherwise it
        /// raises command directly.
        /// </summary>
        public void UpdateRdcElement(RDCenums.RdcIconStates iconState, string iconTooltip, RDCenums.RdcTextStates textState,
            RdcCommands command, string text, string textTooltip, bool useMenu, List<RdcCommands> menuCommands, string clickTooltip)
        {
            m_Command = command;
            m_UseMenu = useMenu && menuCommands != null && menuCommands.Count > 0;
            m_MenuCommands = menuCommands;
            m_Busy = iconState == RDCenums.RdcIconStates.UnderConnection;
            m_Button.MainText = text;
            m_Button.MainTooltip = string.IsNullOrEmpty(textTooltip) ? iconTooltip : textTooltip;
            m_StateBox.ToolTip = clickTooltip;
            switch (textState)
            {
                case RDCenums.RdcTextStates.Success: m_StateBox.Background = new SolidColorBrush(Color.FromRgb(0, 255, 0)); break;
                case RDCenums.RdcTextStates.FailureNotSelectable:
                case RDCenums.RdcTextStates.FailureSelectable: m_StateBox.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0)); break;
                default: m_StateBox.Background = Brushes.Transparent; break;
            }
            m_Button.TextColour = new SolidColorBrush(textState == RDCenums.RdcTextStates.NotSelectable
                || textState == RDCenums.RdcTextStates.FailureNotSelectable ? Colors.Silver : Colors.White);
            UpdateIcon();
        }

        public void RdcConnectionChanged(bool connected)
        {
            m_Connected = connected;
            UpdateIcon();
        }

        /// <summary>
        /// Shows the result of an import or preparation in an info window and keeps it for the
        /// ShowStatus command.
        /// </summary>
        public void OperationCompleted(string header, RDCenums.RdcInfoStates state, Dictionary<string, string> results)
        {
            m_LastHeader = header;
            m_LastInfoState = state;
            m_LastResults = new Dictionary<string, string>(results);
            ShowLastStatus();
        }

        public void OnceAsecond(bool nowRed)
        {
            m_Button.OnceAsecond(nowRed);
        }

        private void UpdateIcon()
        {
            if (m_Busy)
                m_Button.ActualPictureIconState = PictureIconStates.Flashing;
            else
                m_Button.ActualPictureIconState = m_Connected ? PictureIconStates.Steady : PictureIconStates.Normal;
        }

        private void ShowLastStatus()
        {
            if (m_LastHeader == null) return;
            SidepanelRdcInfoWindow w = new SidepanelRdcInfoWindow(m_LastHeader, m_LastInfoState, m_LastResults);
            new System.Windows.Interop.WindowInteropHelper(w).Owner = OwnerHandle;
            w.Show();
        }

        private void m_Button_SidePanelStandardButton_MouseDown(object sender, SidePanelStandardButtonEventArgs e)
        {
            if (!m_UseMenu)
            {
                RaiseCommand(m_Command);
                return;
            }
            if (m_Popup == null)
            {
                m_Popup = new RDCcommandPopup();
                m_Popup.RdcCommandEvent += (s, a) => RaiseCommand(a.RdcCommand);
                m_Popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
                m_Popup.StaysOpen = false;
            }
            m_Popup.DefineContent(m_MenuCommands);
            m_Popup.IsOpen = true;
        }

        private void RaiseCommand(RdcCommands command)
        {
            if (command == RdcCommands.ShowStatus)
                ShowLastStatus();
            if (RDCelement_MouseDown != null)
                RDCelement_MouseDown(this, new RdcCommandEventArgs(command));
        }
    }
}
