using System;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Reflection;

namespace Valreren.Utilities.Collections
{
  [Serializable()]
  public class ItemRemovedEventArgs : BusinessObjectChangedEventArgs
  {
    private Guid id_;
    private string interfaceName_;

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemRemovedEventArgs"/> class.
    /// </summary>
    /// <param name="item">The id.</param>
    public ItemRemovedEventArgs(IBusinessObject item)
      : base()
    {
      this.id_ = item.Id;

      // Only the id and interface name are kept so the event still serializes without the object
      // itself.
      Type primaryInterfaceType = Valreren.Utilities.Reflection.ReflectionHelper.GetPrimaryInterface<Framework.Business.Interfaces.PrimaryClientInterfaceAttribute>(item);
      // Without a primary interface the name is an empty string, never null.
      interfaceName_ = primaryInterfaceType != null ? primaryInterfaceType.Name : "";
    }

    /// <summary>
    /// Gets the id.
    /// </summary>
    public Guid Id
    {
      get { return id_; }
    }

    /// <summary>
    /// Gets the name of the interface type.
    /// </summary>
    /// <value>The name of the interface type.</value>
    public string InterfaceName
    {
      get { return interfaceName_; }
    }
  }
}
