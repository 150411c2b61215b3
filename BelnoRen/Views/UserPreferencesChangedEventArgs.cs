/*
 * Two event-argument types: one holds user preferences fixed at construction and exposed
 * read-only; the other holds a person that starts unset and that any handler holding the arguments
 * may assign.
 */
using System;

namespace BelnoRen.Views
{
	public class UserPreferencesChangedEventArgs : EventArgs
	{
		private BelnoRen.Settings.UserPreferences m_UserPreferences;

		/// <summary>
		/// Hidden, so callers must use the constructor that takes preferences.
		/// </summary>
		private UserPreferencesChangedEventArgs()
		{
		}

		public UserPreferencesChangedEventArgs(BelnoRen.Settings.UserPreferences userPreferences)
		{
			m_UserPreferences = userPreferences;
		}

		public BelnoRen.Settings.UserPreferences UserPreferences
		{
			get{ return m_UserPreferences; }
		}
	}

	public class RequiredUserEventArgs : System.EventArgs
	{
		/// <summary>
		/// Stays null until a handler sets CurrentUser.
		/// </summary>
		private Valreren.Framework.Business.Interfaces.Person m_CurrentUser;
		


		public RequiredUserEventArgs()
		{

		}

		public Valreren.Framework.Business.Interfaces.Person CurrentUser
		{
			get{return m_CurrentUser;}
			set{m_CurrentUser = value;}
		}

	}
}
