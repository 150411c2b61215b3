using System;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// This custom attribute adds additional information to an interface definition or a Business Object.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
  public class PrimaryInterfaceBaseAttribute : System.Attribute
  {
    /// <summary>
    /// The interface type given when the attribute is applied to a class or interface.
    /// </summary>
    public System.Type InterfaceType;

    public PrimaryInterfaceBaseAttribute(System.Type interfaceType) : base()
    {
      this.InterfaceType = interfaceType;
    }
  }
}
