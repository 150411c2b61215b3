using System;
using System.Collections.Generic;

using Valreren.Utilities.Reflection;
using Valreren.Utilities.Collections;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>
    /// Arguments assocaited with a valreren event
    /// </summary>
    [Serializable]
    public class BusinessObjectEventArgs : Valreren.Utilities.Collections.BusinessObjectChangedEventArgs
    {
        [NonSerialized]
        private static Dictionary<string, System.Guid> guids_ =
            new Dictionary<string, System.Guid>();

        private string primaryClientInterfaceName_;
        [NonSerialized]
        private IBusinessObjectList list_;
        [NonSerialized]
        private IBusinessObject object_;

        [NonSerialized]
        private Guid id_;
        [NonSerialized]
        private int index_ = -1;

        private string idAsString_ = String.Empty;

        public BusinessObjectEventArgs(string primaryClientInterfaceName, Guid id)
        {
            // these params are used primarily for casting
            primaryClientInterfaceName_ = primaryClientInterfaceName;
            id_ = id;

            // Since the Event args will always have an Id and this cast is an expensive operation,
            // only create a real id in the get method when a member variable is requested.
            // This will decrease the overhead of cross AppDomain calls and a reduce the amount of
            // data serialized.
            idAsString_ = id_.ToString();
            index_ = -1;
        }

        public BusinessObjectEventArgs(IBusinessObject businessObject) 
            :
            this("", businessObject.Id)
        {
            // caller can set ref to list if this is a list item changed event
            index_ = -1;

            // cache primary client interface name
            primaryClientInterfaceName_ =
                ReflectionHelper.GetPrimaryInterface<PrimaryClientInterfaceAttribute>(
                        businessObject).Name;
        }
               
        /// <summary>
        /// PIC of the bod+ foo that performed the change associated with these args
        /// </summary>
        public string PrimaryClientInterfaceName
        {
            get { return primaryClientInterfaceName_; }
        }

        /// <summary>
        /// id of the bod/foo associated with event
        /// </summary>
        /// <remarks>
        /// Since the Event args will always have an Id and this cast is an expensive operation, only create a real 
        /// id in the get method when a member variable is requested.  This will decrease the overhead of cross AppDomain calls and
        /// a reduce the amount of data serialized.
        /// </remarks>        
        public Guid Id 
        { 
            get 
            {
                lock (guids_)
                {
                    if (!guids_.ContainsKey(idAsString_))
                    {
                        id_ = new Guid(idAsString_);
                        guids_.Add(idAsString_, id_);
                    }

                    if (id_ == System.Guid.Empty)
                    {
                        id_ = guids_[idAsString_];
                    }
                }
                
                return id_; 
            }
        }

        /// <summary>
        /// ref to bod associatedwith event
        /// </summary>
        public IBusinessObject Object
        {
            get { return object_; }
            set { object_ = value; }
        }

        /// <summary>
        /// ref to list associated associated with event
        /// </summary>
        public IBusinessObjectList List
        {
            get { return list_; }
            set { list_ = value; }
        }
    }
}
