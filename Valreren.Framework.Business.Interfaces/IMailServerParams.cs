namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters used when connecting to a mail server
	/// </summary>
	public interface IMailServerParams
	{
		/// <summary>
		/// The name of the mail server
		/// </summary>
		string MailServerName
		{ get; }

		/// <summary>
		/// The port of the mail server
		/// </summary>
		int MailServerPort
		{ get; }

		/// <summary>
		/// The domain name used when sending emails (as seen from the mail server)
		/// </summary>
		string MailSenderDomain
		{ get; }

		/// <summary>
		/// The optional user name for access to the mail server
		/// </summary>
		string MailUsername
		{ get; }

		/// <summary>
		/// The optional password for access to the mail server
		/// </summary>
		string MailPassword
		{ get; }

		/// <summary>
		/// The optional network domain
		/// </summary>
		string MailDomain
		{ get; }

		/// <summary>
		/// Indicates if encryption should be used
		/// </summary>
		bool MailUseSSL
		{ get; }
	}
}
