using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Threading;

namespace BelnoRen.Settings 
{
	#region --> DisplaySettings
	public class DisplaySettings : Settings             //_3Apr: this class is the model to be serialized
	{
		#region constructors
		public DisplaySettings()
		{
		}

		public DisplaySettings(string name) : base( name )
		{
		}
		#endregion

		#region Properties
		[XmlIgnore]
		public UserPreferences UserPreference { get { return m_UserPrefs; } set { m_UserPrefs = value; } }
		private UserPreferences m_UserPrefs;        //_3Apr_DSAD-002: preferences instance
		
		[XmlIgnore]
		public CultureInfo CI { get { return m_CultureInfo; } set { m_CultureInfo = value; } }
		private CultureInfo m_CultureInfo;            //DSAD-014

		public string UserPreferenceName
		{	get
			{
				// Reading the name of an unset preference falls back to the standard set and marks
				// the settings changed, so a getter call alone can flag a save.
				if( m_UserPrefs == null ){ SettingsChanged = true; m_UserPrefs = UserPreferences.Standard; }
				return m_UserPrefs.Name;
			}
			set
			{
				// Setting the same name again does nothing: no factory call, no change flag and no
				// event.
				if( m_UserPrefs == null || m_UserPrefs.Name != value )   //_3Apr_DSAD-003: only call the factory update if the user really has changed the preference
				{
					m_UserPrefs = UserPreferences.GetUserPreferences( value );          //_3Apr_DSAD-002
					SettingsChanged = true;
					// The event fires only after the new preferences and the flag are in place, so
					// listeners read the new name.
					if( UserPreferenceNameChanged != null ) UserPreferenceNameChanged(this,EventArgs.Empty);		//bu-009: notify any related control, to update themselves if required
				}
			}
		}


		//DSAD-014
		public string CultureName
		{	get
			{	if( m_CultureInfo == null ){ SettingsChanged = true; m_CultureInfo = Thread.CurrentThread.CurrentUICulture; }
				return m_CultureInfo.Name;		//DSAD-014
			}
			set
			{	if( m_CultureInfo == null || m_CultureInfo.Name != value )      //only call the factory update if the user really has changed the preference
				{	CultureInfo newCulture = new CultureInfo( value );
					m_CultureInfo = newCulture;
					SettingsChanged = true;
					if( LanguageChanged != null ) LanguageChanged(this,EventArgs.Empty);		//bu-009: notify any related control, to update themselves if required
				}
			}
		}
		#endregion


		#region CopyTo
		/// <summary>
		/// Only a DisplaySettings target gets the preference and culture copied; any other target
		/// gets just the base fields.
		/// </summary>
		public override Settings CopyTo( Settings conf ){ DisplaySettings ds = conf as DisplaySettings; if( ds != null ) return CopyTo(ds); return base.CopyTo(conf); }
		private DisplaySettings CopyTo( DisplaySettings conf )
		{
			conf = base.CopyTo(conf) as DisplaySettings;
			if( conf != null )
			{	conf.UserPreferenceName = this.UserPreferenceName;
				conf.CultureName = CultureName;
			}
			return conf;
		}

		public override object Clone(){ DisplaySettings conf = new DisplaySettings(); return CopyTo( conf ); }
		#endregion 

		#region Events
		public event EventHandler LanguageChanged;			//bu-009        //DSAD-014
		public event EventHandler UserPreferenceNameChanged;		//_3Apr				//DSAD-002
		#endregion
	} // end DisplaySettings
	#endregion

}
