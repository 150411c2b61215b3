/*
 * Keeps track of the logged-on user of a Windows Forms application through one process-wide
 * instance, which InitUserAuthenticationMonitor must create before most static members are used.
 * SetCurrentUser logs a user in by matching the ID, and the password when passwords are on,
 * against an account list. That list is loaded from the settings broker on first use and reloaded
 * when the settings report account changes. IsCurrentUserAllowed gates privileged actions and
 * falls back to the injected logon-form delegate, then checks the user again. OnceAsecond counts
 * seconds and clears the user after the configured logout time; logins and permitted actions reset
 * that count.
 */
using System;
using System.Windows.Forms;

using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.UserAuthenticationCommon;

namespace Valreren.Foundation.UserAuthenticationMonitor
{
    public class UserAuthenticationMonitor
    {
        /// <summary>
        /// Callers read the current user right after this delegate returns, so only a login the
        /// form completes before returning is seen.
        /// </summary>
        public delegate void ShowLogOnForm(string prechosenUserID,RcUserActionIDs requestedAction,Form parentForm,bool force);

        private readonly ISystemSettingsBroker m_SettingsBroker;
        private readonly ISystemSettings m_Settings;
        private readonly ShowLogOnForm m_ShowLogOnForm;

        /// <summary>
        /// Null until InitUserAuthenticationMonitor; SetCurrentUser, ClearCurrentUser, OnceAsecond,
        /// IsCurrentUserAllowed and GetUserAccountExtracts dereference it without a check.
        /// </summary>
        private static UserAuthenticationMonitor m_UAmonitor = null;

        /// <summary>
        /// Static, so handlers can subscribe before the instance exists; every handler receives the
        /// monitor instance as sender.
        /// </summary>
        private static EventHandler m_CurrentUserChanged;
        private UserAccountExtract m_CurrentUser = null;
        /// <summary>
        /// Seconds counted by OnceAsecond since the last successful login or permitted privileged
        /// action.
        /// </summary>
        private int m_LogOffTimeCounter = 0;
        private UserAccountExtractList m_UserAccountExtractList;

        private UserAuthenticationMonitor(ISystemSettingsBroker settingsBroker,ISystemSettings settings,ShowLogOnForm showLogOnForm)
        {
            m_SettingsBroker = settingsBroker;
            m_Settings = settings;
            m_ShowLogOnForm = showLogOnForm;
        }

        /// <summary>
        /// Counts only when both timed logout and authentication are on. ActualLogOutTime is
        /// multiplied by 60; with a value of 5, the user is cleared on the 301st tick after the
        /// last reset.
        /// </summary>
        public static void OnceAsecond()
        {
            if (m_UAmonitor.m_Settings.SecurityConfigParams.LogOutUserByTimer && m_UAmonitor.m_Settings.SecurityConfigParams.UseUserAuthentication)
            {
                m_UAmonitor.m_LogOffTimeCounter++;
                if (m_UAmonitor.m_LogOffTimeCounter > m_UAmonitor.m_Settings.SecurityConfigParams.ActualLogOutTime * 60)
                    ClearCurrentUser();
            }
        }

        /// <summary>
        /// Initializes the ui monitoring process
        /// </summary>
        /// <returns>true on success, false if already existing</returns>
        public static bool InitUserAuthenticationMonitor(ISystemSettingsBroker settingsBroker,ISystemSettings settings,ShowLogOnForm showLogOnForm)
        {
            // A second call changes nothing, so the first settings and logon delegate stay in
            // force.
            if (m_UAmonitor != null)
                return false;
            m_UAmonitor = new UserAuthenticationMonitor(settingsBroker,settings,showLogOnForm);
            return true;
        }


        /// <summary>
        /// Indicates the current user to the UI monitoring process; should always be used by the UI
        /// when it needs to find out who's logged in (default: null)
        /// </summary>
        public static UserAccountExtract CurrentUser
        {
            get
            {
                UserAccountExtract result = null;
                if (m_UAmonitor != null)
                {
                    // With authentication off, every read yields a new SuperUser, whatever user is
                    // stored.
                    if (!m_UAmonitor.m_Settings.SecurityConfigParams.UseUserAuthentication)
                        result = new SuperUser();
                    else
                        result = m_UAmonitor.m_CurrentUser;
                }
                return result;
            }
        }

        public static string GetCurrentUserAsString()
        {
            UserAccountExtract userAccountExtract = CurrentUser;
            if (userAccountExtract == null)
                return string.Empty;
            return userAccountExtract.UserID;
        }

        /// <summary>
        /// Eventhandler notifying the UI of user changes per other means as the UI
        /// </summary>
        public static event EventHandler CurrentUserChanged
        {
            add { m_CurrentUserChanged += value; }
            remove { m_CurrentUserChanged -= value; }
        }

        /// <summary>
        /// Sets the current user to the defined value; is provided for the UI, to be able to change the current user
        /// w/o resetting it to null (==LockedUser), but basically the UI is not supposed to use this method.
        /// </summary>
        /// <param name="userID">valid user</param>
        /// <param name="password">valid password</param>
        /// <returns>true on success (user & password are valid), false otherwise</returns>
        public static bool SetCurrentUser(string userID,string password)
        {
            // The first extract whose UserID matches by case-sensitive comparison wins, and with
            // UsePasswords off the password is ignored. Success resets the logout counter and
            // raises CurrentUserChanged even if the same user was already current.
            foreach (UserAccountExtract extract in m_UAmonitor.UserAccountExtracts.UserExtracts)
                if (extract.UserID.Equals(userID) && (!m_UAmonitor.m_Settings.SecurityConfigParams.UsePasswords || extract.Password.Equals(password)))
                {
                    m_UAmonitor.m_LogOffTimeCounter = 0;
                    m_UAmonitor.m_CurrentUser = extract;
                    if(m_CurrentUserChanged!=null)
                        m_CurrentUserChanged(m_UAmonitor,new EventArgs());
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Sets the CurrentUser to null (==LockedUser)
        /// </summary>
        public static void ClearCurrentUser()
        {
            // The event is raised even when no user was logged in.
            m_UAmonitor.m_CurrentUser = null;
            if(m_CurrentUserChanged!=null)
                m_CurrentUserChanged(m_UAmonitor,new EventArgs());
        }

        /// <summary>
        /// Show the UI for allowing the user to log in (wrapper to provide the possibility to avoid showing
        /// it, if he's logged in already)
        /// </summary>
        /// <param name="userID">user to log in with (maybe null, maybe invalid)</param>
        /// <param name="parent">parent form to show the logon form centered</param>
        /// <param name="force">indicates of the form may be omitted, if there's already a user logged in</param>
        /// <returns>success if desired user</returns>
        public static bool LogUserIn(string userID,Form parent,bool force)
        {
            if (m_UAmonitor != null)
            {
                // Without passwords a direct login is tried first. If it fails and force is set,
                // the result is false and no form is shown; otherwise the form is shown. A null
                // userID never matches, so it also goes to the form.
                if (!m_UAmonitor.m_Settings.SecurityConfigParams.UsePasswords)
                {
                    if (SetCurrentUser(userID, ""))
                        return true;
                    if(force)
                        return false;
                }

                m_UAmonitor.m_ShowLogOnForm(userID, RcUserActionIDs.Undefined, parent, force);

                // True only if the form left the requested user logged in; another user logged in
                // by the form stays current, but the result is false.
                if (m_UAmonitor.m_CurrentUser == null)
                    return false;
                if (m_UAmonitor.m_CurrentUser.UserID.Equals(userID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in this order: unknown action throws; unprivileged actions pass; with
        /// authentication off, only User_Setup actions still need a permitted user; a permitted
        /// current user passes; otherwise the logon form is shown once and the user is checked
        /// again.
        /// </summary>
        public static bool IsCurrentUserAllowed(RcUserActionIDs actionID,Control onParentForm)
        {
            // find the action
            RcUserAction action = RcUserActions.TheInstance.GetUserActionByID(actionID);
            if (action == null)
                throw new ArgumentException("Action ID "+actionID+" is not in use");

            // action not a privileged one?
            if (!action.Privilliged)
                return true;

            // user is not required to logon in this mode?
            if (!m_UAmonitor.m_Settings.SecurityConfigParams.UseUserAuthentication && action.EventType!=RcGeneralEvent.RcEventTypes.User_Setup)
                return true;

            // already logged on?
            if (m_UAmonitor.m_CurrentUser != null && m_UAmonitor.m_CurrentUser.IsUserPermitted(actionID))
            {
                m_UAmonitor.m_LogOffTimeCounter = 0;
                return true;
            }

            // user needs to logon
            m_UAmonitor.m_ShowLogOnForm(null, actionID, GetControlsForm(onParentForm), false);

            // logged on?
            if (m_UAmonitor.m_CurrentUser != null && m_UAmonitor.m_CurrentUser.IsUserPermitted(actionID))
            {
                // Each granted privileged action restarts the logout countdown.
                m_UAmonitor.m_LogOffTimeCounter = 0;
                return true;
            }

            // user not permitted to perform that action
            return false;
        }

        /// <summary>
        /// Walks up the parent chain to the first Form, starting with the control itself; a null
        /// control, or a chain that holds no Form, ends in a NullReferenceException.
        /// </summary>
        public static Form GetControlsForm(Control control)
        {
            Form form = control as Form;
            if (form != null)
                return form;
            form = control.Parent as Form;
            if (form != null)
                return form;
            return GetControlsForm(control.Parent);
        }

        private UserAccountExtractList UserAccountExtracts
        {
            get
            {
                // The first access loads the list and subscribes to account changes, so the
                // handler is attached only once.
                if (m_UserAccountExtractList == null)
                {
                    m_UserAccountExtractList = ((IUserAuthenticationMonitor) m_SettingsBroker).GetUserAccountExtracts();
                    m_Settings.UserAccountsChanged += mySettings_UserAccountsChanged;
                }
                return m_UserAccountExtractList;
            }
        }

        /// <summary>
        /// A static entry point to the cached list that loads it on first use.
        /// </summary>
        public static UserAccountExtractList GetUserAccountExtracts
        {
            get { return m_UAmonitor.UserAccountExtracts; }
        }

        private void mySettings_UserAccountsChanged(object sender, EventArgs e)
        {
            // Replaces the cached list so later SetCurrentUser calls see the new accounts; the
            // current user keeps the extract it had.
            m_UserAccountExtractList = ((IUserAuthenticationMonitor) m_SettingsBroker).GetUserAccountExtracts();
        }
    }
}
