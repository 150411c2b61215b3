using System;
using System.Reflection;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// Serializable because instances travel between server and clients over remoting.
  /// </summary>
  [Serializable]
  public class BrokerPropertyChangedEventArgs<T> : EventArgs where T : class, IBusinessObject
  {
    object[] args_;
    UpdateMany<T> update_;
    string brokerMethod_;
    string propertyName_;
    PropertyInfo property_;

    /// <summary>
    /// Stores only the name. The property lookup is done by the public constructor, so this one
    /// stays free of reflection.
    /// </summary>
    private BrokerPropertyChangedEventArgs(string propertyName)
    {
      propertyName_ = propertyName;
      
      // Now we are not getting the property in the constructor
      // because that required a Valreren 5 dll on the client,
      // since that GetProperty caused the Valreren.BusinessObjects.Container
      // class file to get loaded when that class was used, and that class uses 
      // some Valreren 5 stuff (GetValrerenResource)
    }

    /// <summary>
    /// args are extra parameters kept alongside brokerMethod and update for whoever handles the
    /// event.
    /// </summary>
    public BrokerPropertyChangedEventArgs(string propertyName, UpdateMany<T> update, string brokerMethod, params object[] args) 
      : this(propertyName)
    {
      Type type = typeof(T);
        
      // Property is null when propertyName is null, when no public property of that name exists,
      // or when a proxy type has no base type.
      property_ = GetProperty(type, propertyName);
      brokerMethod_ = brokerMethod;
      update_ = update;
      args_ = args;
    }

    /// <summary>
    /// A type whose name starts with "CProxy", in any case, is swapped for its direct base type
    /// before lookup. Only one level is stripped.
    /// </summary>
    private PropertyInfo GetProperty(Type type, string propertyName)
    {
      // is this class a proxy? 
      if (type.Name.StartsWith("CProxy", StringComparison.OrdinalIgnoreCase))
        // true
        // then get the base class type, because that's the class we need to get .GetProperty from
        type = type.BaseType;

      if (type == null || propertyName == null) {
        return null;
      }

      PropertyInfo ret = type.GetProperty(propertyName);

      return ret;
    }

    private MethodInfo GetSetter(Type type, string propertyName)
    {
      string methodName = "set_" + propertyName;

      // is this class a proxy? 
      if (type.Name.StartsWith("CProxy", StringComparison.OrdinalIgnoreCase))
        // true
        // then get the base class type, because that's the class we need to get .GetMethod from
        type = type.BaseType;

      if (type == null) return null;

      MethodInfo ret = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
      if (ret != null)
        return ret;
      else
        if (type.BaseType != null) // otherwise, we are at the top level
          return GetSetter(type.BaseType, propertyName);
    
      return null;
    }

    public object[] Args
    {
      get { return args_; }
    }

    public UpdateMany<T> Update
    {
      get { return update_; }
    }

    public string BrokerMethod
    {
      get { return brokerMethod_; }
    }

    public string PropertyName
    {
      get { return propertyName_; }
    }

    public PropertyInfo Property
    {
      get { return property_; }
    }
  }
}
