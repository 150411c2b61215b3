/*
 * Generic base for business objects that keeps a name, a description, an id held both as a Guid
 * and as a string, a transaction number and a dirty flag. It also keeps per-object alarm
 * bookkeeping: a list of alarm ids plus separate counts of acknowledged and unacknowledged alarms,
 * changed through AlarmAdded, AlarmRemoved, AlarmAcknowledged and AlarmDeAcknowledged. Those are
 * the same calls Alarm's InAlarm and IsAcked setters and its DeAcknowledge make on their owner.
 * GetObjectData and SetObjectData write and read the fields in one fixed binary order. AfterLoad
 * then empties the alarm bookkeeping again. Equality and hashing use only the description and the
 * id string.
 */
using System;
using System.Runtime.Serialization;

using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.DataBinding;
using Valreren.Foundation.Persistation.CustomSerializing;

namespace Valreren.Business
{
    [XmlIgnoreBaseType]
    [Serializable]
    [DataContract]
    public class BusinessObjectBase<T> : DataBoundObject, IBusinessObjectBase where T : class, IBusinessObject
	{
        /// <summary>
        /// Set from PrimaryClientInterfaceAttribute by the name constructor, or restored from its
        /// assembly-qualified name on load.
        /// </summary>
        protected Type primaryInterfaceType_ = null;
        protected string name_ = string.Empty;
        protected string description_ = string.Empty;
        private string idAsString_;
        private bool isDirty_ = false;
        private long TransactionNo_;

        /// <summary>
        /// -1 means no position has been assigned.
        /// </summary>
        [NonSerialized]
        private int IndexInList_ = -1;

        [NonSerialized]
        private Castle.DynamicProxy.IInterceptor interceptor_ = null;

        [NonSerialized]
        private bool hasInterceptor_ = true;

        /// <summary>
        /// Not serialized; rebuilt from idAsString_ when loading and whenever Id finds the two out
        /// of step.
        /// </summary>
        [NonSerialized]
        protected Guid id_ = Guid.NewGuid();

        [NonSerialized]
        private EventHandler ObjectRemoved_;

        /// <summary>
        /// Ids of alarms reported through AlarmAdded. m_AckedAlarms and m_UnackedAlarms count the
        /// same alarms split by acknowledgement.
        /// </summary>
        private System.Collections.Generic.List<Guid> m_AlarmList = new System.Collections.Generic.List<Guid>();
        private int m_AckedAlarms = 0;
        private int m_UnackedAlarms = 0;

        public BusinessObjectBase()
            : base()
        {
        }

        /// <summary>
        /// bob must be a BusinessObjectBase&lt;T&gt;; otherwise the as-cast yields null and the
        /// first field read throws.
        /// </summary>
        public BusinessObjectBase( object bob )
        {
            BusinessObjectBase<T> newObject = bob as BusinessObjectBase<T>;

            this.description_ = newObject.description_;
            this.idAsString_ = newObject.idAsString_;
            this.id_ = newObject.id_;
            ResumeInterception();
            this.TransactionNo_ = newObject.TransactionNo_;
        }

        /// <summary>
        /// Leaves every field at its initializer; the stored values are read in SetObjectData.
        /// </summary>
        protected BusinessObjectBase( SerializationInfo info, StreamingContext context )
            : base()
        {
        }

        /// <summary>
        /// Reads in exactly the order GetObjectData writes: description, id string, transaction
        /// number, name, interface type name, alarm count, that many Guid strings, acked count,
        /// unacked count. Example: two alarms give a count of 2 followed by two Guid strings.
        /// Changing one side without the other misaligns every later field.
        /// </summary>
        protected override void SetObjectData( SerializationInfo info, StreamingContext context, System.IO.BinaryReader reader )
        {
            base.SetObjectData( info, context, reader );
            this.description_ = reader.ReadString();
            this.idAsString_ = reader.ReadString();
            this.TransactionNo_ = reader.ReadInt64();
            this.id_ = new Guid( idAsString_ );
            name_ = reader.ReadString();

            string typeAssemblyName = reader.ReadString();
            // An empty string means no type. Type.GetType returns null for a name it cannot
            // resolve.
            primaryInterfaceType_ = typeAssemblyName.Length > 0 ? Type.GetType( typeAssemblyName ) : null;
            int listLength = reader.ReadInt32();
            for ( int i = 0; i < listLength; i++ )
                m_AlarmList.Add( new Guid( reader.ReadString() ) );
            m_AckedAlarms = reader.ReadInt32();
            m_UnackedAlarms = reader.ReadInt32();
        }

        /// <summary>
        /// BinaryWriter.Write(string) rejects null, so description_ and name_ must be non-null
        /// here.
        /// </summary>
        protected override void GetObjectData( SerializationInfo info, StreamingContext context, System.IO.BinaryWriter writer )
        {
            base.GetObjectData( info, context, writer );
            writer.Write( this.description_ );
            // Falls back to id_ when idAsString_ was never set, so the reader's new
            // Guid(idAsString_) always gets a parseable string.
            writer.Write( this.idAsString_ ?? this.id_.ToString() );
            writer.Write( this.TransactionNo_ );
            writer.Write( this.name_ );
            // An empty string stands for an unset primaryInterfaceType_.
            writer.Write( this.primaryInterfaceType_ != null ? this.primaryInterfaceType_.AssemblyQualifiedName : string.Empty );
            writer.Write( m_AlarmList.Count );
            foreach ( Guid alarmID in m_AlarmList )
            {
                writer.Write( alarmID.ToString() );
            }
            writer.Write( m_AckedAlarms );
            writer.Write( m_UnackedAlarms );

        }
        
        /// <summary>
        /// Throws BusinessException when the runtime type lacks PrimaryClientInterfaceAttribute. It
        /// then brings the two id forms into agreement, filling idAsString_ from the fresh id_ or
        /// parsing an existing string into id_.
        /// </summary>
        protected BusinessObjectBase(string name) : this()
		{
            name_ = name;

            PrimaryClientInterfaceAttribute primaryClientAttribute = null;
            if ( !Utilities.Reflection.ReflectionHelper.TypeHasAttribute<PrimaryClientInterfaceAttribute>( this.GetType(), ref primaryClientAttribute ) )
            {
                throw new BusinessException( "Business objects must be marked with the PrimaryClientInterfaceAttribute attribute to indicate which interface is the primary one to be used by the client" );
            }
            primaryInterfaceType_ = primaryClientAttribute.InterfaceType;

            if ( idAsString_ == null )
            {
                this.idAsString_ = this.id_.ToString();
            }
            else
            {
                id_ = new Guid( idAsString_ );
            }
		}

        /// <summary>
        /// Builds a proxy of T through CreateClassProxy with the given constructor arguments. The
        /// as-cast returns null if the result is not a T.
        /// </summary>
        public T Create( params object[] constructorParams )
        {
            // This is not nice, but it the way that works best with the Castle Framework...
            return CreateClassProxy( typeof( T ), constructorParams ) as T;
        }

        [DataMember]
        public string IdAsString
        {
            get { return idAsString_; }
            set { idAsString_ = value; }
        }

        public long TransactionNo
        {
            get { return TransactionNo_; }
            set { TransactionNo_ = value; }
        }

        #region IBusinessObjectBase Members

        public virtual void BeforePersist()
        {
        }

        public virtual void AfterPersist()
        {
        }

        public virtual void BeforeLoad()
        {
        }

        /// <summary>
        /// Drops any restored alarm ids and counts. Alarm.AfterLoad calls this first, then restarts
        /// its own pending delay timer.
        /// </summary>
        public virtual void AfterLoad()
        {
			m_AlarmList = new System.Collections.Generic.List<Guid>();
			m_AckedAlarms = 0;
			m_UnackedAlarms = 0;
        }

        #endregion

        #region IBusinessObject Members


        /// <summary>
        /// Re-parses idAsString_ when id_ is empty or differs from it. As a result, setting
        /// IdAsString to another Guid string changes Id on the next read, and a string that is not
        /// a Guid makes the Guid constructor throw.
        /// </summary>
        public virtual Guid Id
		{
			get
			{
                if ( idAsString_ != null && ( id_ == Guid.Empty || id_.ToString() != idAsString_ ) )
                {
                    id_ = new Guid( idAsString_ );
                }

                return id_;
			}
		}

		public virtual string Name
		{
			get { return name_; }
		}

        [DataMember]
        public virtual string Description
        {
            get { return description_; }
            set { description_ = value; }
        }

		/// <summary>
		/// Alarm's InAlarm setter calls this on a false-to-true change, passing its current
		/// acknowledgement state. There is no duplicate check, so the same id reported twice is
		/// stored twice and counted twice.
		/// </summary>
		[Propagate]
		public virtual void AlarmAdded( Guid whichAlarm, bool Acknowledged )
		{
			Alarms.Add( whichAlarm );
			if ( Acknowledged )
				m_AckedAlarms++;
			else
				m_UnackedAlarms++;
            OnPropertyChanged( "AlarmAdded" );
		}

		/// <summary>
		/// List.Remove drops only the first matching id and does nothing when the id is absent. The
		/// counter is decremented either way.
		/// </summary>
		[Propagate]
		public virtual void AlarmRemoved( Guid whichAlarm, bool Acknowledged )
		{
			Alarms.Remove( whichAlarm );
			if ( Acknowledged )
				m_AckedAlarms--;
			else
				m_UnackedAlarms--;
            OnPropertyChanged( "AlarmRemoved" );
        }

		/// <summary>
		/// Moves one alarm from unacknowledged to acknowledged; for example 3 unacked and 1 acked
		/// become 2 and 2. Alarm's IsAcked setter calls this only on a false-to-true change.
		/// </summary>
		[Propagate]
		public virtual void AlarmAcknowledged()
		{
			m_AckedAlarms++;
			m_UnackedAlarms--;
            OnPropertyChanged( "AlarmAcknowledged" );
        }

		[Propagate]
		public virtual void AlarmDeAcknowledged()
		{
			m_AckedAlarms--;
			m_UnackedAlarms++;
            OnPropertyChanged( "AlarmDeAcknowledged" );
		}

        /// <summary>
        /// Replaces the list instead of clearing it, so a list obtained earlier from Alarms keeps
        /// its old contents.
        /// </summary>
        public virtual void ClearAlarms()
        {
            m_AlarmList = new System.Collections.Generic.List<Guid>();
            m_AckedAlarms = 0;
            m_UnackedAlarms = 0;
        }

		public virtual int AckedAlarms
		{
			get { return m_AckedAlarms; }
		}

		public virtual int UnackedAlarms
		{
			get { return m_UnackedAlarms; }
		}

		/// <summary>
		/// Returns the live list, so changes made by callers alter this object's bookkeeping
		/// directly.
		/// </summary>
		public virtual System.Collections.Generic.List<Guid> Alarms
		{
			get { return m_AlarmList; }
		}

        #endregion IBusinessObject Members

        #region IBusinessContainer Members

        /// <summary>
        /// Throws unless a derived class overrides it.
        /// </summary>
        public virtual bool Save()
        {
            throw new NotImplementedException( "This business object does not implement Save" );
        }

        #endregion IBusinessContainer Members

        /// <summary>
        /// Also set to true by OnPropertyChanged whenever a change notification is actually raised.
        /// </summary>
        public virtual bool IsDirty
        {
            get { return isDirty_; }

            [Valreren.Framework.Business.Interfaces.IgnoreUpdate()]
            set { isDirty_ = value; }
        }

        private Castle.DynamicProxy.IInterceptor GetInterceptor()
        {
            return Interceptors.CastleInterceptorBase.Instance;
        }

        /// <summary>
        /// Only when the shared interceptor is a NotifyPropertyChangedInterceptor does a change
        /// mark the object dirty and reach DataBoundObject. Otherwise both the notification and the
        /// dirty flag are skipped.
        /// </summary>
        public override void OnPropertyChanged( string propertyName )
        {
            Castle.DynamicProxy.IInterceptor interceptor = GetInterceptor();
            if ( interceptor != null )
                if ( interceptor is Valreren.Interceptors.NotifyPropertyChangedInterceptor )
                {
                    isDirty_ = true;
                    base.OnPropertyChanged( propertyName );
                }
        }

        public Type PrimaryInterfaceType
        {
            get { return primaryInterfaceType_; }
        }

        public int IndexInList
        {
            get { return IndexInList_; }
            set { IndexInList_ = value; }
        }

        public event EventHandler ObjectRemoved
        {
            add { ObjectRemoved_ += value; }
            remove { ObjectRemoved_ -= value; }
        }

        /// <summary>
        /// Raises ObjectRemoved when it has subscribers.
        /// </summary>
        public void OnObjectRemoved()
        {
            if ( ObjectRemoved_ != null )
                ObjectRemoved_( this, new System.EventArgs() );
        }

        #region IEquatable implementation
        /// <summary>
        /// Compares only description_ and idAsString_, so name_, id_ and the alarm bookkeeping do
        /// not affect equality. Two objects with null id strings and equal descriptions are equal.
        /// </summary>
        public override bool Equals( object obj )
        {
            BusinessObjectBase<T> rhs = obj as BusinessObjectBase<T>;
            return rhs != null &&
                this.description_ == rhs.description_ &&
                this.idAsString_ == rhs.idAsString_;
        }

        /// <summary>
        /// Uses the same two fields as Equals, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // A null idAsString_ or description_ contributes zero.
            return ( this.idAsString_ == null ? 0 : this.idAsString_.GetHashCode() ) ^ ( this.description_ == null ? 0 : this.description_.GetHashCode() );
        }
        #endregion
    }
}
