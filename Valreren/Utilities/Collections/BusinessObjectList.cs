using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities.DataBinding;
using Valreren.Utilities.Serialization;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities.Reflection;

namespace Valreren.Utilities.Collections
{
  /// <summary>
  /// This class is an implementation of the standard BindingList where T: IBusinessObject.
  /// The SortableBindingList exposes business objects via binding to client UI;
  /// In addition, it supports the SmartMonitor mutual access functionality: use using (SmartMonitor.Lock(myBusinessObjectList)) to
  /// lock access by other threads to the business object.
  /// </summary>
  /// <seealso cref="Valreren.Framework.Clients.Interfaces.IBusinessObjectList">IBusinessObjectList Comentary</seealso>
  /// <seealso cref="Valreren.Framework.Clients.Interfaces.DataBinding.ISortableBindingList">ISortableBindingList~T Comentary. </seealso>
  /// <seealso cref="Valreren.Utilities.DataBinding.SortableBindingList{T}.IBusinessObject">IBusinessObject Comentary. </seealso>
  /// <seealso cref="Valreren.Framework.Utilities.SmartMonitor">SmartMonitor Comentary</seealso>
  [Serializable()]
  public class BusinessObjectList<T> : BindingList<T>, IBusinessObjectList<T>
    where T : class, IBusinessObject
  {
    // A T.Id-indexed dictionary of objects of type IBusinessObject
    private Dictionary<Guid, T> objects_ = new Dictionary<Guid, T>();

    //Should thus Business Object List keep track of the positions of its contained items; if yes, they are constantly being
    // updated to properly reflect changes to positions in the list
    [NonSerialized]
    bool trackListPositions_ = false;

    // A lock object used to lock access to this collection
    [NonSerialized]
    LockObject lockObject_ = new LockObject();

    /// <summary>
    /// Occurs when an item has been removed from the list.
    /// </summary>
    public event EventHandler<ItemRemovedEventArgs> ItemRemoved;

    // A public constructor (needed for serizalizing classes - for some reason othwerwise it didn't work).
    // Avoid using it if you can.
    public BusinessObjectList()
    {
      // Do nothing
    }

    // The lock object is not serialized, so a deserialized list gets a new one.
    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
      lockObject_ = new LockObject();
    }

    #region IEnmerable Interface and such
    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns></returns>
    public new IEnumerator GetEnumerator()
    {
      // The enumerator holds the lock until the caller finishes or disposes the iteration, so a
      // long or abandoned foreach keeps other threads out; items come in dictionary order, not
      // list order.
      using (SmartMonitor.Lock(lockObject_))
      {
        foreach (object obj in objects_.Values)
        {
          yield return obj;
        }
      }
    }
    #endregion IEnmerable Interface

    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjectList&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="range">The range.</param>
    public BusinessObjectList(IEnumerable<T> range)
      : this()
    {
      // Items go in without an id check, so a range with a repeated id throws from the dictionary
      // add in InsertItem.
      using(Valreren.Framework.Utilities.SmartMonitor.Lock(lockObject_))
      {
        AddRangeWithoutPresenceCheck(range);
      }
    }

    /// <summary>
    /// Creates the specified business object list.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static BusinessObjectList<T> Create()
    {
      return new BusinessObjectList<T>();
    }

    /// <summary>
    /// Creates a new business object list containing objects of the type you request.
    /// </summary>
    /// <typeparam name="BusinessObjectType">Type of the business object.</typeparam>
    /// <returns>A new business object list that contains objects of the type you request.</returns>
    public static IBusinessObjectList Create<BusinessObjectType>()
      where BusinessObjectType : class, IBusinessObject
    {
      // The type must be an interface deriving from IBusinessObject; a concrete class is rejected
      // even though the generic constraint allows it.
      Type interfaceType = typeof(BusinessObjectType);
      if (interfaceType == null) throw new ArgumentNullException("A valid business interface for the list to be created must be supplied");
      if (!interfaceType.IsInterface ||
        !Utilities.Reflection.ReflectionHelper.InterfaceInheritsFrom(interfaceType, typeof(IBusinessObject)))
      {
        throw new ArgumentOutOfRangeException("Only business interface types (must inherit from IBusinessObject) can be passed to this method");
      }

      // The list is built by reflection so callers that hold only the interface type get back the
      // non-generic IBusinessObjectList.
      Type businessObjectListType = typeof(BusinessObjectList<>).MakeGenericType(new Type[] { interfaceType });

      IBusinessObjectList newBusinessObjectList = (IBusinessObjectList)Activator.CreateInstance(businessObjectListType);

      return newBusinessObjectList;
    }

    #region Indexer
    /// <summary>
    /// Gets or sets the <see cref="Valreren.Framework.Clients.Interfaces.IBusinessObject"/> with the specified id.
    /// </summary>
    /// <exception cref="BusinessException">Setting an object different from T</exception>
    /// <value></value>
    public T this[Guid id]
    {
      get
      {
        using(SmartMonitor.Lock(lockObject_))
        {
          T value = null;
          // An unknown id yields null instead of throwing.
          if (objects_.ContainsKey(id)) value = objects_[id];

          return value;
        }
      }

      set
      {
        if (value is T)
        {
          using(SmartMonitor.Lock(lockObject_))
          {
            // Assigning by id updates only the dictionary; the bound list underneath does not gain
            // or replace an item.
            objects_[id] = value;
            Renumerate();
          }
        }
        else
        {
          throw new BusinessException("Only objects of type T: " + typeof(T).FullName + " are allowed");
        }
      }
    }
    #endregion
    #region standard ListBase methods replacement

    /// <summary>
    /// Checks the name.
    /// </summary>
    /// <param name="item">The item.</param>
    private void CheckName(T item)
    {
      if (item.Name == null) throw new NullReferenceException("Business object must have a unique name");
    }

    private bool VerifyProxy(T item)
    {
      return true;
    }

    /// <summary>
    /// Raises the <see cref="E:System.Collections.ObjectModel.Collection`1.InsertItem"/> event.
    /// </summary>
    /// <param name="index">The zero-based index at which newItem should be inserted.</param>
    /// <param name="item">The object to insert.</param>
    protected override void SetItem(int index, T item)
    {
      CheckName(item);

      // The replaced item's dictionary slot is reused under its old id, so the new item is
      // reachable by the old id and not by its own.
      T oldObject = this[index];
      objects_[oldObject.Id] = item;

      base.SetItem(index, item);
      Renumerate();
    }

    /// <summary>
    /// Raises the <see cref="E:System.Collections.ObjectModel.Collection`1.InsertItem"/> event.
    /// </summary>
    /// <param name="index">The zero-based index at which newItem should be inserted.</param>
    protected override void RemoveItem(int index)
    {
      T item = this[index];
      // The dictionary entry goes first so that ItemRemoved handlers, raised last, no longer find
      // the item by id.
      objects_.Remove(item.Id);
      base.RemoveItem(index);
      Renumerate();
      OnItemRemoved(item);
    }

    /// <summary>
    /// Clears the items.
    /// </summary>
    protected override void ClearItems()
    {
      objects_.Clear();
      base.ClearItems();
    }

    /// <summary>
    /// Raises AddingNew event (reimplemented from System.ComponentModel.BindingList).
    /// </summary>
    /// <param name="e">A value of type System.ComponentModel.AddingNewEventArgs that contains the event data.</param>
    protected override void OnAddingNew(AddingNewEventArgs e)
    {
      // The base call lets handlers supply NewObject; the list then adds it through InsertItem,
      // which also enters it in the dictionary.
      base.OnAddingNew(e);
      Renumerate();
    }

    /// <summary>
    /// Raises the <see cref="E:System.Collections.ObjectModel.Collection`1.InsertItem"/> event.
    /// </summary>
    /// <param name="index">The zero-based index at which newItem should be inserted.</param>
    /// <param name="item">The object to insert.</param>
    protected override void InsertItem(int index, T item)
    {
      VerifyProxy(item);
      CheckName(item);
      // Dictionary.Add throws on a duplicate id before the base list changes, which keeps the
      // dictionary and the list the same size.
      objects_.Add(item.Id, item);
      base.InsertItem(index, item);
      Renumerate();
    }

    /// <summary>
    /// Raises the ItemRemoved event for the removed item.
    /// </summary>
    /// <param name="item">The removed item.</param>
    protected void OnItemRemoved(T item)
    {
      if (ItemRemoved != null)
      {
        ItemRemovedEventArgs args = new ItemRemovedEventArgs(item);
        // Each removal event takes the next value of a process-wide counter, so handlers can order
        // removals across all lists.
        args.SetNextSerialCreated();
        ItemRemoved(this, args);
      }
    }
    #endregion standard ListBase methods replacement

    #region Addition/Removal with Id Checking
    /// <summary>
    /// Adds an item to the collection; throws if an item with the same id is already in the list.
    /// </summary>
    /// <param name="item">The item.</param>
    public void Add(T item)
    {
      // -- Lock object --
      using (SmartMonitor.Lock(lockObject_))
      {
        VerifyProxy(item);
        // Add new object if new ID
        if (!Contains(item.Id))
        {
          base.Add(item);
        }
        else
        {
          throw new ArgumentOutOfRangeException("Business object is already in list" + item);
        }
      }
    }

    /// <summary>
    /// Adds an item to the collection without checking whether it is already in the list.
    /// </summary>
    /// <param name="item">The item.</param>
    public void AddWithoutPresenceCheck(T item)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        VerifyProxy(item);
        // A duplicate id still fails in InsertItem's dictionary add; only the explicit check is
        // skipped.
        base.Add(item);
      }
    }
    #endregion Addition/Removal with Id Checking

    #region Additional Methods

    /// <summary>
    /// Indexes follow the list order, and nothing happens while tracking is off.
    /// </summary>
    private void Renumerate()
    {
      //should list positions tracking be enabled for this list?
      if (trackListPositions_)
      {
        lock (lockObject_)
        {
          int i = 0;
          foreach (T value in Items)
          {
            IBusinessObject item = value as IBusinessObject;
            item.IndexInList = i++;
          }
        }
      }
    }

    /// <summary>
    /// Enables or disables tracking of the list positions of the contained items.
    /// </summary>
    /// <param name="doTrack">if set to <c>true</c> list positions are tracked.</param>
    public void TrackListPositions(bool doTrack)
    {
      lock (lockObject_)
      {
        bool changed = doTrack != trackListPositions_;
        trackListPositions_ = doTrack;
        // Items are renumbered only when tracking is switched on; switching it off leaves the old
        // indexes on the items.
        if (changed && doTrack) Renumerate();
      }
    }
    #endregion Addition/Removal with Id Checking
    #region Obtain Existing or Create New Object

    /// <summary>
    /// Gets the new or existing.
    /// </summary>
    /// <typeparam name="BaseType">The type of the ase type.</typeparam>
    /// <param name="id">The id.</param>
    /// <param name="createdNew">if set to <c>true</c> [created new].</param>
    /// <param name="constructorParams">The constructor params.</param>
    /// <returns></returns>
    public BaseType GetNewOrExisting<BaseType>(Guid id, out Boolean createdNew, params object[] constructorParams)
  where BaseType : class, T
    {
      T ret = null;
      createdNew = false;

      // -- Lock object --
      using (SmartMonitor.Lock(lockObject_))
      {
        // Creation and insertion share one lock, so concurrent callers with the same id get a
        // single instance.
        ret = GetNewOrExistingOutsideList<BaseType>(id, out createdNew, constructorParams);
        if (createdNew) AddNewlyCreatedObject(ret);
      }

      return (BaseType)ret;
    }

    /// <summary>
    /// Gets a new or existing object - outside then list (that is, without putting the object into the collection)
    /// </summary>
    /// <typeparam name="BaseType">The type of the ase type.</typeparam>
    /// <param name="id">The id.</param>
    /// <param name="createdNew">if set to <c>true</c> [created new].</param>
    /// <param name="constructorParams">The constructor params.</param>
    /// <returns></returns>
    public BaseType GetNewOrExistingOutsideList<BaseType>(Guid id, out Boolean createdNew, params object[] constructorParams)
      where BaseType : class, T
    {
      T ret = null;
      createdNew = false;

      // -- Lock object --
      using (SmartMonitor.Lock(lockObject_))
      {
        if (!objects_.ContainsKey(id))
        {
          // A new object is made through a data-bound class proxy, and the requested id is not
          // passed to it; the caller's constructor parameters decide its id.
          ret = (T)(DataBoundObject.CreateClassProxy
          (typeof(BaseType),
            constructorParams));

          CheckName(ret);
          createdNew = true;
        }
        else ret = objects_[id];
      }
      return (BaseType)ret;

    }

    /// <summary>
    /// Adds the newly created object.
    /// </summary>
    /// <param name="newlyCreatedObject">The newly created object.</param>
    public void AddNewlyCreatedObject(T newlyCreatedObject)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        // Interception resumes before the add so that later property changes on the proxy are
        // observed.
        newlyCreatedObject.ResumeInterception();
        this.Add(newlyCreatedObject);
      }
    }

    /// <summary>
    /// Makes the new.
    /// </summary>
    /// <typeparam name="BaseType">The type of the ase type.</typeparam>
    /// <param name="id">The id.</param>
    /// <param name="constructorParams">The constructor params.</param>
    /// <returns></returns>
    public BaseType MakeNew<BaseType>(Guid id, params object[] constructorParams)
    where BaseType : class, T
    {
      T ret = null;
      using (SmartMonitor.Lock(lockObject_))
      {
        // An existing id makes this return null instead of the existing object.
        if (!objects_.ContainsKey(id))
        {
          ret = (T)(DataBoundObject.CreateClassProxy
             (typeof(BaseType),
             constructorParams));

          CheckName(ret);
          ret.ResumeInterception();
          AddWithoutPresenceCheck(ret);

          Renumerate();
        }
      }// Lock object

      return (BaseType)ret;
    }


    /// <summary>
    /// Gets a new or exisiting object
    /// </summary>
    /// <typeparam name="BaseType">The type of the ase type.</typeparam>
    /// <param name="id">The id.</param>
    /// <param name="constructorParams">The constructor params.</param>
    /// <returns></returns>
    public BaseType GetNewOrExisting<BaseType>(Guid id, params object[] constructorParams)
      where BaseType : class, T
    {
      Boolean createdNew = false;

      return GetNewOrExisting<BaseType>(id,
        out createdNew,
        constructorParams);
    }

    /// <summary>
    /// Get a new object of type T
    /// </summary>
    /// <typeparam name="BaseType"></typeparam>
    /// <param name="constructorParams"></param>
    /// <returns></returns>
    public BaseType GetNew<BaseType>(params object[] constructorParams)
      where BaseType : class, T
    {
      // Guid.Empty is only a lookup key here; the created object's own id decides where it lands
      // in the list.
      return GetNewOrExisting<BaseType>(Guid.Empty, constructorParams);
    }

    /// <summary>
    /// Gets an existing object of type T
    /// </summary>
    /// <typeparam name="BaseType"></typeparam>
    /// <param name="id"></param>
    /// <returns></returns>
    public BaseType GetExisting<BaseType>(Guid id)
      where BaseType : class, T
    {
      BaseType value = null;
      using (SmartMonitor.Lock(lockObject_))
      {
        // The cast throws InvalidCastException if the stored item is a T but not a BaseType; a
        // missing id returns null.
        value = (BaseType)Find(id);
      }

      return value;
    }
    
    #endregion Obtain Existing or Create New Object
    #region Searches and Removals
    /// <summary>
    /// Removes all elements that match the conditions defined by the specified predicate.
    /// </summary>
    /// <param name="match">The match.</param>
    /// <returns></returns>
    public int RemoveAll(Predicate<T> match)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        // Matches are gathered first because removing while walking the list would shift the
        // indexes being read.
        List<T> tbr = FindAll(match);
        foreach (T item in tbr)
        {
          base.Remove(item);
        }

        return tbr.Count;
      }
    }
    
    /// <summary>
    /// Retrieves all the elements that match the conditions defined by the specified predicate.
    /// </summary>
    /// <param name="match">The match.</param>
    /// <returns></returns>
    public List<T> FindAll(Predicate<T> match)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        List<T> result = new List<T>();
        // The scan runs from the end, so matches come back in reverse list order.
        for (int i = Count - 1; i >= 0; i--)
        {
          if (match(this[i]))
          {
            result.Add(this[i]);
          }
        }

        return result;
      }
    }
    
    /// <summary>
    /// Searches for an element that matches the conditions defined by the specified predicate.
    /// </summary>
    /// <param name="match">The match.</param>
    /// <returns></returns>
    public T Find(Predicate<T> match)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        for (int i = 0; i < Count; i++)
        {
          if (match(this[i]))
          {
            // The first match in list order wins.
            return this[i];
          }
        }// for i
      } // Locking block

      return default(T);
    }
    
    /// <summary>
    /// Removes the specified id.
    /// </summary>
    /// <param name="id">The id.</param>
    public void Remove(Guid id)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        T item = (T)Find(id);
        if (item != null)
        {
          // The object is told of its removal before leaving the list, so it is still findable by
          // id during that call.
          item.OnObjectRemoved();
          Remove(item);
        }
      }
    }
    
    /// <summary>
    /// Removes the specified match.
    /// </summary>
    /// <param name="match">The match.</param>
    public void Remove(Predicate<T> match)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        T item = Find(match);
        // Only the first match is removed; see RemoveAll for every match.
        if (item != null) Remove(item);
      }
    }
    
    /// <summary>
    /// Finds the specified id.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <returns></returns>
    public Object Find(Guid id)
    {
      using(SmartMonitor.Lock(lockObject_))
      {
        T temp = null;
        if (this.objects_.TryGetValue(id, out temp))
        {
          return temp;
        }

        return null;// we did not find it...
      }
    }

    /// <summary>
    /// Finds the typified (type T).
    /// </summary>
    /// <param name="id">The id.</param>
    /// <returns></returns>
    public T FindT(Guid id)
    {
      using(SmartMonitor.Lock(lockObject_))
      {
        T temp = null;
        if (this.objects_.TryGetValue(id, out temp))
        {
          return temp;
        }

        return null;// we did not find it...
      }
    }

    
    /// <summary>
    /// Gets the name indexed by the provided id.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <returns></returns>
    public String GetName(Guid id)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        T item = (T)Find(id);
        if (item != null)
        {
          return item.Name;
        }
        else
        {
          return null;
        }
      }
    }
    /// <summary>
    /// Containses the specified horizon id.
    /// </summary>
    /// <param name="id">The unique id.</param>
    /// <returns></returns>
    public bool Contains(Guid id)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        T item = (T)Find(id);
        return (item != null);
      }
    }

    /// <summary>
    /// Adds a IEnumerable list of items into the collection.  
    /// </summary>
    /// <param name="range">The range to add.</param>
    public void AddRange(IEnumerable<T> range)
    {
      using (SmartMonitor.Lock(lockObject_))
      {
        foreach (T item in range)
        {
          VerifyProxy(item);
          // Do not add if we already hold one with that id
          if (!Contains(item.Id))
          {
            // Items already present, or repeated within the range, are skipped silently instead of
            // throwing.
            Add(item);
          }
        }
      }
    }

    /// <summary>
    /// Adds the range without presence check.
    /// </summary>
    /// <param name="range">The range.</param>
    public void AddRangeWithoutPresenceCheck(IEnumerable<T> range)
    {
      using(SmartMonitor.Lock(lockObject_))
      {
        foreach (T item in range)
        {
          VerifyProxy(item);
          // Do not check
          AddWithoutPresenceCheck(item);
        }
      }
    }

    /// <summary>
    /// Gets the lock object.
    /// </summary>
    /// <returns></returns>
    public LockObject GetLockObject()
    {
      // Callers can lock this object to run several operations as one unit against other users of
      // the list.
      return this.lockObject_;
    }

    /// <summary>
    /// Gets the item at.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public T GetItemAt(int index)
    {
      return this[index];
    }
    #endregion searches and removals
  }
}
