using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;


namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// Summary description for IBusinessObject.
  /// </summary>
  [Propagate]
  public interface IBusinessObject : IDataBoundObject, IAlarmable
  {
    /// <summary>
    /// Once the object is built, Id is read-only. Redeclared from IAlarmable.
    /// </summary>
    Guid Id
    { // make it readonly after all is built up anyway
      get;
    }

    string Description
    {
      get;
			set;
    }

    string Name
    {
      get;
    }

    bool IsDirty
    {
      get;
    }

    System.Type PrimaryInterfaceType
    {
      get;
    }

    event EventHandler ObjectRemoved;
    void OnObjectRemoved();

    long TransactionNo
    {
      get;
      set;
    }

    /// <summary>
    /// Position in the owning list. It is maintained only while list-position tracking is switched
    /// on.
    /// </summary>
    int IndexInList
    {
      get;
      set;
    }
  }
}
