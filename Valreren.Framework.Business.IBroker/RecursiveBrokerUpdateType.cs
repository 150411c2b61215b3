/*
 * Declares a delegate for handlers that take many business objects along with one change event.
 */
using System.Diagnostics.CodeAnalysis;
using Valreren.Framework.Business.Interfaces;
using System.Collections.Generic;

namespace Valreren.Framework.Business.IBroker
{
	public delegate void UpdateMany<T>(IEnumerable<T> list, BrokerPropertyChangedEventArgs<T> e) where T : class, IBusinessObject;
}
