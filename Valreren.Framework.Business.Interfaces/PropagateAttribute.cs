using System;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// Provides propagation information for a particular property or method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface, AllowMultiple=false, Inherited=true)]
  public class PropagateAttribute : System.Attribute
  {
    /// <summary>
    /// Optional type that a method 
    /// should be propagated to.
    /// </summary>
    public System.Type InterfaceType;

    /// <summary>
    /// Default constructor
    /// </summary>
    public PropagateAttribute()
    {
    }
  }
}
