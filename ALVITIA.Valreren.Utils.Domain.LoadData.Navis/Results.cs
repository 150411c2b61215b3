/*
 * Defines the status values and the base class that gives each parse result a status.
 */
#region


#endregion

namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	public enum Status
	{
		Good = 0,
		Bad = 1,
		Unknown = 2
	}

	public abstract class Result
	{
		public Status Status { get { return _status; } }
		protected Status _status = Status.Unknown;

		/// <summary>
		/// Subclasses start as Bad, which replaces the Unknown initializer; NavisRecord sets Good.
		/// </summary>
		public Result() { _status = Status.Bad; }
	}
}
