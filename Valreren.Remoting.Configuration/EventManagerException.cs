/*
 * Exception type for this namespace that carries only a message.
 */
using System;

namespace Valreren.Remoting.Configuration
{
	public class EventManagerException : Exception
	{
		public EventManagerException(string message) : base (message)
		{}
	}
}
