namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// File naming methods as an enumerator.
	/// </summary>
	public enum FileNamingMethods { Fixed, Addition, Auto };
}
