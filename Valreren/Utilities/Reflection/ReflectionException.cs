using System;

namespace Valreren.Utilities.Reflection
{
	/// <summary>
	/// A type or member did not have the shape a reflection check asked for.
	/// </summary>
	[Serializable]
	public class ReflectionException : Exception
	{
		public ReflectionException(string message) : base (message)
		{}
	}
}
