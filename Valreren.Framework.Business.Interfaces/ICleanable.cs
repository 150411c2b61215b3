namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for ICleanable.
	/// </summary>
	public interface ICleanable
	{
    /// <summary>
    /// Returns true when cleanup succeeded and false when it failed.
    /// </summary>
    bool CleanUp(); // Return true if successfull, false otherwise
	}
}
