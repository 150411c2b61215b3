using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// Contains the event arguments that are passed with the PropertyUpdate event.
  /// </summary>
  public class PropertyUpdateEventArgs : CancelEventArgs
  {
    private string propertyName_;
    private object value_;

    /// <summary>
    /// Initializes a new instance of the PropertyUpdateEventArgs class with a specified property name and value.
    /// </summary>
    /// <param name="propertyName">The name of the property that needs to be updated.</param>
    /// <param name="value">The value of the property that needs to be updated.</param>
    public PropertyUpdateEventArgs(string propertyName, object value) : base(false)
    {
      propertyName_ = propertyName;
      value_ = value;
    }

    /// <summary>
    /// Gets the name of the property that needs to be updated.
    /// </summary>
    public string PropertyName
    {
      get
      {
        return propertyName_;
      }
    }

    /// <summary>
    /// Gets the value of the property that will be updated.
    /// </summary>
    public object Value
    {
      get
      {
        return value_;
      }
    }
  }
}
