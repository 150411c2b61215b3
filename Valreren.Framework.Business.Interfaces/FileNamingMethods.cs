namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// File naming methods as an enumerator.
	/// </summary>
	public enum FileNamingMethods { Fixed, Addition, Auto,
		// The same three methods as the client's job list, job editor and job runner name them.
		FixedName = Fixed, SelectedFixedName = Fixed, FileExactName = Fixed,
		NameAddition = Addition, SelectedPlusAdditions = Addition, FileNameDateNumber = Addition,
		AutoNumbering = Auto, Automatic = Auto };
}
