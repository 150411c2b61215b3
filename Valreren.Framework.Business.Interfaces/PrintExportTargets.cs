namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The possible targets of a print or export job
	/// </summary>
	public enum PrintExportTargets
	{
		/// <summary>
		/// Explicit values keep persisted job targets stable if members are reordered.
		/// </summary>
		Printer = 0,
		Pdf = 1,
		Csv = 2,
		Txt = 3,
		Xls = 4,
		Xlsx = 5
	}
}
