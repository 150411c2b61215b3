using System;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// This custom attribute adds additional information to an interface definition or a Business Object.
  /// </summary>
  [AttributeUsage(AttributeTargets.Interface, AllowMultiple=false)]
  public class PrimaryServerInterfaceAttribute : PrimaryInterfaceBaseAttribute
  {
    /// <summary>
    /// Only one may be placed on an interface. It records that interface's server interface type.
    /// </summary>
    public PrimaryServerInterfaceAttribute(System.Type interfaceType) : base(interfaceType)
    {
    }
  }
}
