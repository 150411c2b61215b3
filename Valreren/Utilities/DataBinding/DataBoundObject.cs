using System;
using System.IO;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Valreren.Utilities.Reflection;
using Valreren.Interceptors;

using Castle.DynamicProxy;

namespace Valreren.Utilities.DataBinding
{
    /// <summary>
    /// Abstract class that allows classes to Participate in bindings by implementing INotifyPropertyChanged.
    /// This class will intercept property setter calls on inherited classes via Castle Dynamic Proxy.
    /// </summary>
    [DataContract]
    [Serializable]
    public abstract class DataBoundObject : Valreren.Framework.Business.Interfaces.IDataBoundObject, ICloneable
    {
        // statics
        [NonSerialized]
        private static ProxyGenerator proxyGenerator_ = new ProxyGenerator();

        //Events
        [NonSerialized]
        private EventHandler<Valreren.Framework.Business.Interfaces.PropertyUpdateEventArgs> beforePropertyUpdateEvent_ = null;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedEvent_ = null;

        //Members
        private bool interceptionIsSuspended_ = true;

        public DataBoundObject()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(DataBoundObject_PropertyChanged);
        }
        
        protected virtual void DataBoundObject_PropertyChanged(object sender, PropertyChangedEventArgs e) { }

        #region ISerializable Members

        protected virtual void SetObjectData(SerializationInfo info, StreamingContext context, BinaryReader reader)
        {
            interceptionIsSuspended_ = reader.ReadBoolean();
        }

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context, BinaryWriter writer)
        {
            writer.Write(interceptionIsSuspended_);
        }

        #endregion

        //
        // Using Castle Proxy-Dynamic
        //
        public static T CreateClassProxy<T>(params object[] constructorParams) where T : DataBoundObject
        {
            return (T)CreateClassProxy(typeof(T), constructorParams);
        }

        public static T CreateClassProxy<T>(IInterceptor interceptor, params object[] constructorParams) where T : DataBoundObject
        {
            return (T)proxyGenerator_.CreateClassProxy(typeof(T), constructorParams, interceptor);
        }

        public static T CreateClassProxy<T, Interceptor>(params object[] constructorParams) where T : DataBoundObject where Interceptor : IInterceptor, new()
        {
            return CreateClassProxy<T>(new Interceptor(), constructorParams);
        }

        /// <summary>
        /// Creates a dynamic proxy instance that intercepts method calls and raises appropriate 'boiler plate' method execution
        /// foreach method defined by classType
        /// </summary>
        /// <param name="classType">Type of the dynamic proxy instance that is to be created.  Must inherit from DataBoundObject</param>
        /// <param name="constructorParams">parameters to be applied to the constructor of type 'classType'</param>
        /// <returns>a proxy object of type classType</returns>
        public static object CreateClassProxy(Type classType, params object[] constructorParams)
        {
            object proxy = null;

            if (SYSALIXIndicator.IsSYSALIX)
            {
                proxy = Activator.CreateInstance(classType, constructorParams);
            }
            else
            {
                proxy = proxyGenerator_.CreateClassProxy(
                                classType,
                                constructorParams,
                                CastleInterceptor.Instance);

                if (!(proxy is DataBoundObject))
                {
                    throw new Framework.Business.Interfaces.BusinessException("classType = " + classType.FullName + " does not inherit from DataBoundObject");
                }
            }
            return proxy;
        }

        #region IDataBoundObject Members

        public virtual event EventHandler<Valreren.Framework.Business.Interfaces.PropertyUpdateEventArgs> BeforePropertyUpdate
        {
            add { this.beforePropertyUpdateEvent_ += value; }
            remove { this.beforePropertyUpdateEvent_ -= value; }
        }

        public virtual void OnBeforePropertyUpdate(Valreren.Framework.Business.Interfaces.PropertyUpdateEventArgs e)
        {
            if (this.beforePropertyUpdateEvent_ != null)
            {
                foreach (EventHandler<Valreren.Framework.Business.Interfaces.PropertyUpdateEventArgs> handler in this.beforePropertyUpdateEvent_.GetInvocationList())
                {
                    handler(this, e);
                }
            }
        }

        public virtual bool HasBindings
        {
            get
            {
                return propertyChangedEvent_ != null;
            }
        }

        public bool InterceptionIsSuspended
        {
            get { return interceptionIsSuspended_; }
        }

        public void SuspendInterception() 
        {
            if (!interceptionIsSuspended_)
            {
                interceptionIsSuspended_ = true;
            }
        }

        public void ResumeInterception()
        {
            if (interceptionIsSuspended_)
            {
                interceptionIsSuspended_ = false;
            }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            if (HasBindings)
            {
                var changedEvent = new PropertyChangedEventArgs(propertyName);
                foreach (PropertyChangedEventHandler handler in this.propertyChangedEvent_.GetInvocationList())
                {
                    handler(this, changedEvent);
                }
            }
        }


        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChangedEvent_ += value; }
            remove { this.propertyChangedEvent_ -= value; }
        }


        #endregion

        #region IDisposable Members

        public virtual void Dispose() { }

        #endregion


        #region ICloneable Members

        public virtual object Clone()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, this);
                ms.Seek(0, SeekOrigin.Begin);
                DataBoundObject clone = (DataBoundObject)bf.Deserialize(ms);
                clone.PropertyChanged += new PropertyChangedEventHandler(clone.DataBoundObject_PropertyChanged);

                return clone;
            }
        }

        #endregion
    }
}
