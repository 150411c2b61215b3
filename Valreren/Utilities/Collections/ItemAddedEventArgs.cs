using System;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Reflection;

namespace Valreren.Utilities.Collections
{
  /// <summary>
  /// Event data for an addition; it inherits the shared serial numbering from its base.
  /// </summary>
  [Serializable()]
  public class ItemAddedEventArgs : BusinessObjectChangedEventArgs
  {
    private IBusinessObject object_;
    /// <summary>
    /// Initializes a new instance of the <see cref="ItemAddedEventArgs"/> class.
    /// </summary>
    /// <param name="obj">The added object.</param>
    public ItemAddedEventArgs(IBusinessObject obj)
      : base()
    {
      // The reference is kept as given, so it reflects later changes to the object.
      this.object_ = obj;
    }

    /// <summary>
    /// Gets the created object.
    /// </summary>
    /// <value>The object_.</value>
    public IBusinessObject Object
    {
      get { return object_; }
    }

  }
}
