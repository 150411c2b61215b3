namespace Valreren.Framework.Business.IBroker
{
	/// <summary>
	/// Command numbers handed to the system settings broker's PerformCommand.
	/// </summary>
	public enum CommandType
	{
		Backup
	}
}
