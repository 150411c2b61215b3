namespace Valreren.Business.Interfaces
{
	/// <summary>
	/// Kinds of change reported through FileTouched.
	/// </summary>
	public enum FileEvent
	{
		Created,
		Changed,
		Deleted,
		// Named so by the business layer (Valreren.Business): an existing file written again.
		Modified = Changed,
		// Named so by the client (BelnoRen, BelnoRen.Settings).
		Change = Changed,
		Touched = Changed,
		Create = Created,
		Discarded = Deleted,
	}

	public interface IFileServerStatus : Valreren.Framework.Business.Interfaces.IBusinessObject
	{
		/// <summary>
		/// Raised when the file server sees a file created, changed or deleted.
		/// </summary>
		event System.EventHandler<FileChangedEventArgs> FileTouched;
	}
}
