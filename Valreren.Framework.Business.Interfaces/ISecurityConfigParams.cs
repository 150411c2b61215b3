namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters defining security
	/// </summary>
	public interface ISecurityConfigParams
	{
		/// <summary>
		/// If True - the user does not control which parameters are enabled - license does
		/// </summary>
		bool DecidedByLicense
		{ get; }

		/// <summary>
		/// True actually configured to use User Authentication even though it could be
		/// decided by license
		/// </summary>
		bool UseUserAuthentication
		{ get; }

		/// <summary>
		/// Use users and passwords
		/// </summary>
		bool UsePasswords
		{ get; }

		/// <summary>
		/// Require a user to be logged on when the machine's windows user is logged
		/// </summary>
		bool BindToWindowsUser
		{ get; }

		/// <summary>
		/// True if Valreren should log out by timer
		/// </summary>
		bool LogOutUserByTimer
		{ get; }

		/// <summary>
		/// User controlled wished value for maximum log out time
		/// </summary>
		int MaxLogOutTime
		{ get; }

		/// <summary>
		/// Value currently being used in system
		/// </summary>
		int ActualLogOutTime
		{ get; }

		/// <summary>
		/// This property controls the Valreren Administrators password
		/// (user "Administrator" of "Administrator").
		/// The Setter property checks that the password has enough
		/// difficulty, and the getter will return a totally unencrypted password.
		/// </summary>
		string UserAdmPassword
		{ get; }

	}
}
