/*
 * Presents a popup for switching the signed-in user or logging off. DefineContent fills it: it
 * stores the current user, lists one clickable entry per user in key order, and dims and disables
 * log-off when nobody is signed in. A click on another user, or on an enabled log-off entry,
 * raises UserSelectionEvent and closes the popup. A click on the current user, or on a disabled
 * log-off entry, only clears the list selection and leaves the popup open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;


namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Interaction logic for UserSelectPopup.xaml
    /// </summary>
    public partial class UserSelectPopup : Popup
    {
        /// <summary>
        /// Log-off is allowed only while someone is signed in; DefineContent resets this flag on
        /// each call.
        /// </summary>
        private bool m_AcceptLogOff = true;
        private string m_CurrentUser = "";
       
        /// <summary>
        /// This event fires when a user selects a new name or no-user (Log off)
        /// </summary>
        public event EventHandler<UserSelectionEventArgs> UserSelectionEvent;


        public UserSelectPopup()
        {
            InitializeComponent();
        }

        public void DefineContent(string currentUser, System.Collections.Generic.SortedList<string, string> listOfUsers)
        {
            m_CurrentUser = currentUser;
            theLogoffListBox.SelectedIndex = -1;
            // An empty current user means there is nobody to log off, so the entry is greyed and
            // clicks on it are ignored.
            if (currentUser.Equals(string.Empty))
            {
                LogOffText.Foreground = new SolidColorBrush(Colors.Silver);
                m_AcceptLogOff = false;
            }
            else
            {
                LogOffText.Foreground = new SolidColorBrush(Colors.White);
                m_AcceptLogOff = true;
            }
            // The list is cleared first so repeated calls replace the entries instead of appending
            // to them. SortedList enumerates by key, so entries appear in user-key order.
            theUsersListBox.Items.Clear();
            foreach (KeyValuePair<string, string> eachUser in listOfUsers)
            {
                AddUser(eachUser.Key, eachUser.Value, eachUser.Key.Equals(currentUser));
            }

        }

        /// <summary>
        /// The user key becomes the item's Name while the text block shows the display name; the
        /// entry for the current user is drawn in silver.
        /// </summary>
        private void AddUser(string userName, string displayName,bool alreadySelected)
        {
            TextBlock tb = new TextBlock();
            tb.Text = displayName;
            if (alreadySelected)
                tb.Foreground = new SolidColorBrush(Colors.Silver);
            else 
                tb.Foreground = new SolidColorBrush(Colors.White);
            tb.FontFamily = new FontFamily(@"Tahoma");
            tb.FontSize = 12;
            tb.Margin = new Thickness(4, 5, 4, 5);
            tb.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(tb_MouseLeftButtonDown);
            ListBoxItem item = new ListBoxItem();
            item.Name = userName;
            item.Content = tb;
            theUsersListBox.Items.Add(item);
        }

        private void tb_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            // Compares the displayed text, which is the display name rather than the key, with the
            // stored current user. On a match it clears the selection and keeps the popup open.
            if ((tb==null) || (tb.Text.Equals(m_CurrentUser)))
            {
                theUsersListBox.SelectedIndex = -1;
            }
            else
            {
                if (UserSelectionEvent != null)
                    UserSelectionEvent(this, new UserSelectionEventArgs(false, tb.Text));
                this.IsOpen = false;
            }
        }

        private void LogOffText_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!m_AcceptLogOff)
            {
                theLogoffListBox.SelectedIndex = -1;
            }
            else
            {
                if (UserSelectionEvent != null)
                    UserSelectionEvent(this, new UserSelectionEventArgs(true, ""));
                this.IsOpen = false;
            }
        }

    }

    public class UserSelectionEventArgs : EventArgs
    {
        public UserSelectionEventArgs(bool doLogOff, string selectedUserName)
        {
            DoLogOff = doLogOff;
            SelectedUserName = selectedUserName;
        }

        /// <summary>
        /// The private setters leave subscribers with read-only values.
        /// </summary>
        public bool DoLogOff { get; private set; }
        public string SelectedUserName { get; private set; }
    }
}
