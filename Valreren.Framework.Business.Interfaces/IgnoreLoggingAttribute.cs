/*
 * Marker attribute with no data, allowed once on any kind of target; its effect lies in whatever
 * code checks for it.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for IgnoreLoggingAttribute.
	/// </summary>
	[AttributeUsageAttribute(System.AttributeTargets.All, AllowMultiple = false)]
	public class IgnoreLoggingAttribute : Attribute
	{
		public IgnoreLoggingAttribute() : base()
		{
		}
	}
}
