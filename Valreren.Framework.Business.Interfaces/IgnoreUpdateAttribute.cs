/*
 * Marker attribute with no data, allowed once on a method or property and marked as inherited by
 * members that override them.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for IgnoreUpdateAttribute.
	/// </summary>
	[AttributeUsageAttribute(System.AttributeTargets.Method | System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class IgnoreUpdateAttribute : Attribute
	{
		public IgnoreUpdateAttribute() : base()
		{
		}
	}
}
