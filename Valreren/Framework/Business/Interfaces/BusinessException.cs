using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// A business object or list was used against its rules.
	/// </summary>
	[Serializable]
	public class BusinessException : Exception
	{
		public BusinessException(string message) : base (message)
		{}
	}
}
