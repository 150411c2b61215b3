using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Valreren.Translation;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// The monitor's top panel: the container search, the license warning strip, the sea or
    /// harbour mode of a ship, the logged-on user and the clock.
    /// </summary>
    public class TopPanelControl : UserControl
    {
        public event EventHandler<UserSelectionEventArgs> UserSelectPopupClicked;
        public event EventHandler<SeaHarbourChangeEventArgs> SeaHarbourChangePopupClicked;

        private readonly ContainerSearchControl m_ContainerSearchControl = new ContainerSearchControl();
        private readonly TopPanelWarningControl m_TopPanelWarningControl = new TopPanelWarningControl();
        private readonly TimeViewingControl m_TimeViewingControl = new TimeViewingControl();
        private readonly TextBlock m_SeaHarbour = new TextBlock() { Foreground = Brushes.White, Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBlock m_User = new TextBlock() { Foreground = Brushes.White, Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        private readonly UserSelectPopup m_UserSelectPopup = new UserSelectPopup();
        private string m_CurrentUser = string.Empty;
        private SortedList<string, string> m_Users = new SortedList<string, string>();

        public TopPanelControl()
        {
            Background = new SolidColorBrush(Color.FromRgb(0x05, 0x22, 0x5C));
            DockPanel panel = new DockPanel() { LastChildFill = true };
            foreach (UIElement right in new UIElement[] { m_TimeViewingControl, m_User, m_SeaHarbour })
            {
                DockPanel.SetDock(right, Dock.Right);
                panel.Children.Add(right);
            }
            DockPanel.SetDock(m_ContainerSearchControl, Dock.Left);
            panel.Children.Add(m_ContainerSearchControl);
            panel.Children.Add(m_TopPanelWarningControl);
            Content = panel;

            m_SeaHarbour.Visibility = Visibility.Collapsed;
            m_SeaHarbour.MouseLeftButtonDown += (s, e) => ShowSeaHarbourPopup();
            m_UserSelectPopup.PlacementTarget = m_User;
            m_UserSelectPopup.UserSelectionEvent += (s, e) =>
            {
                if (UserSelectPopupClicked != null)
                    UserSelectPopupClicked(this, e);
            };
            m_User.MouseLeftButtonDown += (s, e) =>
            {
                m_UserSelectPopup.DefineContent(m_CurrentUser, m_Users);
                m_UserSelectPopup.IsOpen = true;
            };
        }

        public ContainerSearchControl TheContainerSearchControl
        {
            get { return m_ContainerSearchControl; }
        }

        public TopPanelWarningControl TheTopPanelWarningControl
        {
            get { return m_TopPanelWarningControl; }
        }

        public TimeViewingControl TheTimeViewingControl
        {
            get { return m_TimeViewingControl; }
        }

        /// <summary>
        /// Shows who is logged on, only where users log on at all; a click offers to log off or on.
        /// </summary>
        public void UpdateUserInfo(bool useUserAuthentication, bool isLoggedOn, string userName)
        {
            m_CurrentUser = isLoggedOn ? userName : string.Empty;
            m_User.Visibility = useUserAuthentication ? Visibility.Visible : Visibility.Collapsed;
            m_User.Text = isLoggedOn ? userName : Translator.Translate("No user logged on");
        }

        /// <summary>
        /// The users the user pop-up offers to log on, each under its ID made a WPF element name.
        /// </summary>
        public void UpdateUserList(IEnumerable<string> userIDs)
        {
            SortedList<string, string> users = new SortedList<string, string>();
            foreach (string userID in userIDs)
                users[Regex.Replace(userID, @"\W|^(?=\d)", "_")] = userID;
            m_Users = users;
        }

        /// <summary>
        /// Only a ship has a sea and a harbour mode; a terminal shows neither.
        /// </summary>
        public void DecideSeaHarbourMode(bool isShip, bool harbourMode)
        {
            m_SeaHarbour.Visibility = isShip ? Visibility.Visible : Visibility.Collapsed;
            m_SeaHarbour.Text = harbourMode ? Translator.Translate("Harbour mode") : Translator.Translate("Sea mode");
        }

        private void ShowSeaHarbourPopup()
        {
            Dictionary<string, Action> options = new Dictionary<string, Action>();
            options.Add(Translator.Translate("Change to sea mode"), () => OnSeaHarbourChange(SeaHarbourOptions.ChangeToSea));
            options.Add(Translator.Translate("Change to harbour mode"), () => OnSeaHarbourChange(SeaHarbourOptions.ChangeToHarbour));
            OptionsPopup.Show(m_SeaHarbour, options);
        }

        private void OnSeaHarbourChange(SeaHarbourOptions option)
        {
            if (SeaHarbourChangePopupClicked != null)
                SeaHarbourChangePopupClicked(this, new SeaHarbourChangeEventArgs(option));
        }
    }
}
