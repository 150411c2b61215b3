namespace GALDALOR.Interface.Valreren.Client.Application
{
	/// <summary>
	/// State of the in-process application run by <see cref="ApplicationController"/>.
	/// </summary>
	public enum ApplicationState
	{
		Stopped,
		Starting,
		Started,
		Stopping,
	}
}
