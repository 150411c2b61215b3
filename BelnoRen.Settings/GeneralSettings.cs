/*
 * Two settings models: GeneralSettings holds a Locked flag and GeneralUserSettings adds an
 * AdvancedUser flag, each setter raising SettingsChanged only when the value really differs.
 * Copying goes from the most general level down: each CopyTo(Settings) override checks the
 * target's runtime type, lets the base copy run first, then sets its own flag on the result. Clone
 * copies into a fresh instance of the same class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BelnoRen.Settings 
{
	#region --> GeneralSettings
	public class GeneralSettings : Settings
	{	public GeneralSettings() : base()
		{
		}

		public GeneralSettings( string name ) : base( name )
		{
		}

		private bool m_Locked;
		public bool Locked { get { return m_Locked; } set { if(m_Locked != value){SettingsChanged = true; m_Locked=value;} } }


		#region CopyTo
		public override Settings CopyTo( Settings copy )
		{	GeneralSettings gs = copy as GeneralSettings;
			if( gs != null ) return CopyTo( gs );
			return base.CopyTo( copy );
		}

		private GeneralSettings CopyTo( GeneralSettings conf )
		{	conf = base.CopyTo( conf ) as GeneralSettings;
			// Going through the setter marks the target changed only if its Locked value differed.
			if( conf != null ) conf.Locked = this.Locked;
			return conf;
		}

		public override object Clone(){ GeneralSettings conf = new GeneralSettings(); return CopyTo( conf ); }
		#endregion 
	} // end GeneralSettings
	#endregion


	#region --> GeneralUserSettings
	public class GeneralUserSettings : GeneralSettings
	{	public GeneralUserSettings() : base() { }
		public GeneralUserSettings( string name ) : base( name ) { }

		private bool m_AdvancedUser;
		public bool AdvancedUser { get { return m_AdvancedUser; } set { if(value!=m_AdvancedUser){ m_AdvancedUser = value; SettingsChanged = true; } } }

		#region CopyTo
		public override Settings CopyTo( Settings conf ) { if( conf is GeneralUserSettings ) return CopyTo((GeneralUserSettings)conf); return base.CopyTo(conf); }
		public GeneralUserSettings CopyTo( GeneralUserSettings conf )
		{	conf= base.CopyTo( (Settings)conf ) as GeneralUserSettings;
			if( conf != null ) conf.AdvancedUser = this.AdvancedUser;
			return conf;
		}

		public override object Clone(){ GeneralUserSettings conf = new GeneralUserSettings(); return CopyTo( conf ); }
		#endregion 
	}
	#endregion
}
