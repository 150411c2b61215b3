/*
 * Binding-list contracts that find, name, test and remove business objects by Guid. The generic
 * form adds a typed Guid indexer and typed lookup, limited to reference types implementing
 * IBusinessObject.
 */
using System;
using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// Summary description for IBusinessObjectList.
  /// </summary>
  public interface IBusinessObjectList : IBindingList
  {
    void    Remove(Guid id);
    string  GetName(Guid id);
    bool    Contains(Guid id);
    object  Find(Guid id);
    void    TrackListPositions(bool doTrack);
  }

  public interface IBusinessObjectList<T> : IBusinessObjectList where T : class, IBusinessObject
  {
    new T     this[Guid id] { get; set; }
    T         FindT(Guid id);
  }
}
