using System;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// This custom attribute adds additional information to an interface definition or a Business Object.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
  public class PrimaryClientInterfaceAttribute : PrimaryInterfaceBaseAttribute
  {
    /// <summary>
    /// Only one may be placed on a class. It records that class's client interface type.
    /// </summary>
    public PrimaryClientInterfaceAttribute(System.Type interfaceType) : base(interfaceType)
    {
    }
  }
}
