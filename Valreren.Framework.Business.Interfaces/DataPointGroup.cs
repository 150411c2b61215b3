namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// A broad grouping of data points that matches the load data and measurement sections.
	/// </summary>
	public enum DataPointGroup
	{
		LoadData, 
		Measurement,
		Other,
		Unknown,
		// Named so by the business layer (Valreren.Business).
		Configuration = 4,
	}
}
