using System;

namespace Valreren.Framework.Remoting.IConfiguration
{
	/// <summary>
	/// The remoting configuration cannot give what was asked for, such as a broker it has no entry for.
	/// </summary>
	public class ConfigurationException : Exception
	{
		public ConfigurationException(string message) : base (message)
		{}
	}
}
