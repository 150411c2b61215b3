namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The interface of the Valreren defined user (a user that can't authenticate him/herself, but
	/// has a password).
	/// </summary>
	public interface IValrerenDefinedUser
	{

		/// <summary>
		/// The user name of this user
		/// </summary>
		string ValrerenDefinedUserName { get; }

		/// <summary>
		/// The password of this user, decrypted
		/// </summary>
		string ValrerenDefinedUserPasswordDecrypted { get; }

	}
}
