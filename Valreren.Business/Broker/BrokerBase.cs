/*
 * Keeps an in-memory list of business objects of type T for one broker, fills it from a data file
 * when the broker is initialized, and writes it back to that file on request, in one of four
 * formats picked by a virtual method. Initialize must run first. It loads the list, which replaces
 * brokerObjects_, and only then attaches the list's change handlers. Additions and removals, and
 * changes raised by a shared interceptor, are sent to connected clients through one TCP messaging
 * server shared by all brokers, unless SYSALIX mode is on. Most reads and writes of the list hold
 * SmartMonitor.Lock on the list's lock object. Subclasses supply InternalInitialize and
 * CanPersist, and may override the load and persist hooks, the acceptance filter, the serializer's
 * known types and the command methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Markup;
using Valreren.Utilities.DataBinding;
using System.Xml;
using JALBERIO.ValreRen.Options;
using Valreren.Foundation.Persistation.CustomSerializing;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Interceptors;
using Valreren.Remoting.Configuration;
using Valreren.Utilities;
using Valreren.Utilities.Collections;
using Valreren.Utilities.EventsAndDelegates;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using Valreren.Utilities.Remoting.Messaging;
using Valreren.Utilities.Transactions;

namespace Valreren.Business.Broker
{
	// A generic BrokerBase implementation that the old-style brokers can use until they are refactored.
	public abstract partial class BrokerBase<T> : MarshalByRefObject, IBroker<T>, IBrokerBase, ICommandable, IBrokerInitializer
		where T : class, IBusinessObject
	{
		private bool m_ReadyForClientConnect = false;
		private bool m_DemoMode = false;

		/// <summary>
		/// A static constructor runs once for each closed generic type, such as BrokerBase&lt;A&gt;
		/// and BrokerBase&lt;B&gt;, so the shared DidAssignEventHandlers flag limits the messaging
		/// setup and the interceptor subscription to the first broker type that is touched.
		/// </summary>
		static BrokerBase()
		{
			if (!CommonBrokerStorage.DidAssignEventHandlers)
			{
				CommonBrokerStorage.DidAssignEventHandlers = true;

				System.Diagnostics.Debug.WriteLine("----INSIDE----");
				// In SYSALIX mode there is no messaging server, and UpdateClients skips sending for
				// the same reason.
				if (!OptionControl.IsSYSALIX)
				{
					// The ?? keeps a manager that is already stored; otherwise the one from the
					// remoting configuration is cast and stored for every broker to use.
					CommonBrokerStorage.notificationManager_ =
						CommonBrokerStorage.notificationManager_ ?? (TcpMessagingServer)
							RemotingConfigBase.Instance.TcpMessagingManager;

					// Listen for changes in inside our deeper process layers,
					// so that we in turn may tell the connected clients that
					// changes has been made, so that they (clients) also can
					// reflect changes in their GUI.
					PropagateBrokerChangesInterceptor.Instance.PropagateChanges +=
						obj_PropagateChanges;
				}
				else
					CommonBrokerStorage.notificationManager_ = null;
			}
		}

		#region Broker

		/// <summary>
		/// Every broker operation reads or writes this list. Each load method replaces it with a
		/// new instance, so handlers attached to an earlier instance would no longer fire;
		/// Initialize therefore attaches them after loading.
		/// </summary>
		protected BusinessObjectList<T> brokerObjects_ = new BusinessObjectList<T>();

		public BrokerBase()
		{
			// GetBrokerName is virtual, so an override runs here before the derived class's
			// constructor body has run.
			brokerObjects_.GetLockObject().Name = GetBrokerName() + "_Objects";

			string message = string.Format("Broker instance created:\n\tType: '{0}'", this.GetType().FullName);
			Log.Information(message, "Business", ValreRenCategory.Broker, ValreRenCategory.Everything);
		}

		/// <summary>
		/// Get or set flag for ready to accept new client-connections.
		/// </summary>
		public bool ReadyForClientConnect
		{
			get { return m_ReadyForClientConnect; }
			set { m_ReadyForClientConnect = value; }
		}

		/// <summary>
		/// All brokers have been created. Good moment to resolve cross broker dependencies or other things.
		/// </summary>
		public virtual void AllBrokersCreated()
		{
		}

		/// <summary>
		/// Time to cleanup. For instance persist data.
		/// </summary>
		public virtual void OnShutDown()
		{
		}

		/// <summary>
		/// Ugly support for unit tests.
		/// </summary>
		public virtual void TestSetup()
		{
		}

		/// <summary>
		/// Invoked on broker creation to let each broker initialize sensibly.
		/// </summary>
		public void Initialize()
		{
			// Order matters: the file is loaded, then the subclass initializes with the loaded
			// objects in place. Handlers are attached last, so objects the subclass adds during
			// InternalInitialize send no client messages.
			Log.Information(MethodBase.GetCurrentMethod().Name + " in broker " + this.GetType().Name, "Business", ValreRenCategory.Everything);
			LoadFromFile();
			InternalInitialize();
			AssignEventHandlers();
		}

		protected abstract void InternalInitialize();

		protected abstract bool CanPersist();

		/// <summary>
		/// Removing works with new delegate instances because delegates compare equal when their
		/// target and method match.
		/// </summary>
		private void RemoveEventHandlers()
		{
			brokerObjects_.ListChanged -= new ListChangedEventHandler(brokerObjects_ListChanged);
			brokerObjects_.ItemRemoved -= new EventHandler<ItemRemovedEventArgs>(brokerObjects_ItemRemoving);
		}

		private void AssignEventHandlers()
		{
			brokerObjects_.ListChanged += new ListChangedEventHandler(brokerObjects_ListChanged);
			brokerObjects_.ItemRemoved += new EventHandler<ItemRemovedEventArgs>(brokerObjects_ItemRemoving);
		}

		/// <summary>
		/// Set by BeforeLoad from the license check; an override of BeforeLoad that skips the base
		/// call leaves it false.
		/// </summary>
		public bool DemoMode
		{
			get { return m_DemoMode; }
		}

		#endregion

		#region Object storage

		/// <summary>
		/// BaseDirectory normally ends with a separator, so GetDirectoryName returns the base
		/// directory itself; for example, a base of C:\App\ gives C:\App\Data. In SYSALIX mode the
		/// folder is CommonApplicationData\JALBERIO\SYSALIX instead. Either folder is created if
		/// missing.
		/// </summary>
		protected string GetThisApplicationsDataFolder()
		{
			string pinDir = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
			var folder = Path.Combine(pinDir, "Data");

			// In SYSALIX mode the common application data folder replaces the Data folder.
			if (OptionControl.IsSYSALIX)
			{
				pinDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					@"JALBERIO\SYSALIX");

				folder = pinDir;
			}

			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}

			return folder;
		}

		/// <summary>
		/// The name comes from T's type name. For example, T named Customer with DataContract gives
		/// Data\Customer.xml. CustomXml and DataContract both use .xml, so changing between them
		/// reads a file written in the other format. A method value matching no case leaves the
		/// name empty.
		/// </summary>
		protected string CalcPersistFileName()
		{
			string folder = GetThisApplicationsDataFolder();

			string persistFile = "";

			switch (GetPersistationMethodToUse())
			{
				case PersistationMethod.Binary:
					persistFile = Path.Combine(folder, typeof(T).Name + ".bin");
					break;

				case PersistationMethod.Xaml:
					persistFile = Path.Combine(folder, typeof(T).Name + ".xaml");
					break;

				case PersistationMethod.CustomXml:
					persistFile = Path.Combine(folder, typeof(T).Name + ".xml");
					break;

				case PersistationMethod.DataContract:
					persistFile = Path.Combine(folder, typeof(T).Name + ".xml");
					break;
			}

			return persistFile;
		}

		/// <summary>
		/// The value chosen here picks both the file extension and the persist and load methods
		/// used.
		/// </summary>
		protected virtual PersistationMethod GetPersistationMethodToUse()
		{
			return PersistationMethod.DataContract;
		}

		// ----

		protected virtual bool AcceptBusinessObject(IBusinessObject bObj)
		{
			// Called for each object read from any file format; an object for which it returns
			// false is dropped from the loaded list.
			return true;
		}

		public void PersistToFile()
		{
			// The whole sequence holds the list lock, so no item can be added or removed between
			// the Before hooks, the write and the After hooks.
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				BeforePersist();

				foreach (IBusinessObjectBase tmpObj in brokerObjects_)
				{
					tmpObj.BeforePersist();
				}

				// The hooks on each side run even when CanPersist returns false; only the write is
				// skipped.
				if (CanPersist())
				{
					switch (GetPersistationMethodToUse())
					{
						case PersistationMethod.Binary:
							PersistToBinaryFile();
							break;

						case PersistationMethod.Xaml:
							PersistToXamlFile();
							break;

						case PersistationMethod.CustomXml:
							PersistToCustomXmlFile();
							break;

						case PersistationMethod.DataContract:
							PersistToDataContractFile();
							break;
					}
				}

				AfterPersit();

				foreach (IBusinessObjectBase tmpObj in brokerObjects_)
				{
					tmpObj.AfterPersist();
				}
			}
		}

		protected void LoadFromFile()
		{
			// No lock is taken here. The per-object BeforeLoad calls run on the list present
			// before loading, and the AfterLoad calls run on the list the load method put in its
			// place.
			BeforeLoad();

			foreach (IBusinessObjectBase tmpObj in brokerObjects_)
			{
				tmpObj.BeforeLoad();
			}

			if (CanPersist())
			{
				switch (GetPersistationMethodToUse())
				{
					case PersistationMethod.Binary:
						LoadFromBinaryFile();
						break;

					case PersistationMethod.Xaml:
						LoadFromXamlFile();
						break;

					case PersistationMethod.CustomXml:
						LoadFromCustomXmlFile();
						break;

					case PersistationMethod.DataContract:
						LoadFromDataContractFile();
						break;
				}
			}

			AfterLoad();

			foreach (IBusinessObjectBase tmpObj in brokerObjects_)
			{
				tmpObj.AfterLoad();
			}
		}

		public virtual void PersistToBinaryFile()
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				try
				{
					try
					{
						// Failures here are ignored. If the folder is still missing, File.Create
						// below throws and the outer catch logs it.
						Directory.CreateDirectory(Path.GetDirectoryName(CalcPersistFileName()));
					}
					catch
					{
					}

					string fileName = CalcPersistFileName();

					using (FileStream fs = File.Create(fileName))
					{
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

						// A plain List<T> is written because LoadFromBinaryFile casts the result
						// to List<T>, so the two must match.
						List<T> tmpList = new List<T>(brokerObjects_);

						formatter.Serialize(fs, tmpList);
						fs.Flush();
					}
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex, ValreRenCategory.Loading);
					Log.DebugWarning(ex.ToString(), "ALARM! COULD NOT PERSIST BROKEROBJECTS!!!", false, ValreRenCategory.Everything, ValreRenCategory.System);
				}
			}
		}

		/// <summary>
		/// A missing file leaves the current list unchanged. Any failure, including a failed cast,
		/// is logged and also leaves the list unchanged.
		/// </summary>
		protected virtual void LoadFromBinaryFile()
		{
			string persistFile = CalcPersistFileName();

			if (File.Exists(persistFile))
			{
				try
				{
					using (FileStream fs = File.OpenRead(persistFile))
					{
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
						formatter.Binder = new MyBinder();

						List<T> tmpList = (List<T>)formatter.Deserialize(fs);

						// Only accept objects belonging to this site.

						List<T> tmpList2 = new List<T>(tmpList);

						foreach (T tmpObject in tmpList)
						{
							IBusinessObject tmpBusinessObject = (IBusinessObject)tmpObject;

							if (AcceptBusinessObject(tmpBusinessObject) == false)
							{
								// Remove drops the first element equal to the rejected object.
								tmpList2.Remove(tmpBusinessObject as T);
							}
						}

						brokerObjects_ = new BusinessObjectList<T>(tmpList2);
					}
				}
				catch (Exception)
				{
					TextLog.WriteToCustomLog("HPLsLog", "Unable to load persisted settings for '" + this.GetType().Name + "' broker");
					Log.DebugWarning("Unable to load persisted settings for '" + this.GetType().Name + "' broker", "Persistence", false, ValreRenCategory.Everything, ValreRenCategory.System);
				}
			}
		}

		protected virtual void LoadFromXamlFile()
		{
			// A missing file leaves the list unchanged. Errors while reading are not caught here,
			// so they reach LoadFromFile and Initialize; the same holds for the two wrappers
			// below.
			string persistFile = CalcPersistFileName();
			if (File.Exists(persistFile))
				LoadPersistedObjects(LoadFromXamlFile(persistFile) as IEnumerable);
		}

		protected virtual void LoadFromCustomXmlFile()
		{
			string persistFile = CalcPersistFileName();
			if (File.Exists(persistFile))
				LoadPersistedObjects(LoadFromCustomXmlFile(persistFile) as IEnumerable);
		}

		protected virtual void LoadFromDataContractFile()
		{
			string persistFile = CalcPersistFileName();
			if (File.Exists(persistFile))
				LoadPersistedObjects(LoadFromDataContractFile(GetPersistationTypesInvolved(), persistFile) as IEnumerable);
		}

		/// <summary>
		/// The XML methods store plain copies of the business objects; each is turned back into a
		/// data-bound object through its copy constructor, as the copies were made. Objects this
		/// broker does not accept are left out, as with the binary file.
		/// </summary>
		private void LoadPersistedObjects(IEnumerable storedCopies)
		{
			// Null comes from the 'as IEnumerable' cast when the file's root object is not a
			// collection, and leaves the list unchanged.
			if (storedCopies == null)
				return;
			List<T> loaded = new List<T>();
			foreach (object stored in storedCopies)
			{
				// The proxy is built for each stored object's own runtime type, and the result is
				// cast to T.
				T obj = (T)DataBoundObject.CreateClassProxy(stored.GetType(), stored);
				if (AcceptBusinessObject(obj))
					loaded.Add(obj);
			}
			brokerObjects_ = new BusinessObjectList<T>(loaded);
		}

		/// <summary>
		/// Resolves each type by joining its type and assembly names; for example, "NS.Customer"
		/// and "Asm" give "NS.Customer, Asm".
		/// </summary>
		private class MyBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type typeToDeserialize = Type.GetType(typeName + ", " + assemblyName);

				return typeToDeserialize;
			}
		}

		public virtual void PersistToXamlFile()
		{
			// An empty list writes nothing, so any earlier file stays in place; the custom XML
			// method below behaves the same way.
			if (brokerObjects_ != null && brokerObjects_.Count != 0)
			{
				using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
				{
					if (!Directory.Exists(Path.GetDirectoryName(CalcPersistFileName())))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(CalcPersistFileName()));
					}

					ArrayList arr = new ArrayList();

					T tmp = brokerObjects_[0];

					// The base type of the first item's runtime type is used for every item. Each
					// item must therefore fit that type's one-argument constructor, which builds
					// the plain copy that gets written.
					Type t = tmp.GetType().BaseType;

					foreach (object o in brokerObjects_)
					{
						object instan = Activator.CreateInstance(t, new object[] {o});
						arr.Add(instan);
					}

					PersistToXamlFile(arr, CalcPersistFileName());
				}
			}
		}

		public static void PersistToXamlFile(object Graph, string fileName)
		{
			// Indented output with no XML declaration, and each attribute on its own line.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "  ";
			settings.OmitXmlDeclaration = true;
			settings.NewLineOnAttributes = true;

			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				// a XamlWriter that uses provided XmlWriter to write XAML output to underlying stream
				XamlWriter.Save(Graph, writer);
			}
		}

		/// <summary>
		/// Returns the root object of the XAML; the caller treats it as an IEnumerable of stored
		/// copies.
		/// </summary>
		public static object LoadFromXamlFile(string fileName)
		{
			object result = null;

			// Use using statement for proper closing of FileSteam & disposing of object.
			using (FileStream fStream = File.OpenRead(fileName))
			{
				result = XamlReader.Load(fStream);
			}

			return result;
		}

		public static void PersistToCustomXmlFile(object Graph, string fileName)
		{
			// Any existing file is deleted first, so the saved document replaces it.
			if (File.Exists(fileName)) File.Delete(fileName);

			// First we retrieve our XmlDocument DOM tree that we need to save to file...
			XmlDocument xDoc = CustomXmlSerializer.Serialize(Graph, 1, "ValrerenData");

			// and now save it!
			xDoc.Save(fileName);
		}

		public virtual void PersistToCustomXmlFile()
		{
			if (brokerObjects_ != null && brokerObjects_.Count != 0)
			{
				using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
				{
					if (!Directory.Exists(Path.GetDirectoryName(CalcPersistFileName())))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(CalcPersistFileName()));
					}

					ArrayList arr = new ArrayList();

					T tmp = brokerObjects_[0];

					Type t = tmp.GetType().BaseType;

					foreach (object o in brokerObjects_)
					{
						object instan = Activator.CreateInstance(t, new object[] {o});
						arr.Add(instan);
					}

					PersistToCustomXmlFile(arr, CalcPersistFileName());
				}
			}
		}

		public static object LoadFromCustomXmlFile(string fileName)
		{
			object result = null;

			XmlDocument xDoc = new XmlDocument();
			// With no resolver, external references in the document are not fetched while it
			// loads.
			xDoc.XmlResolver = null;

			xDoc.Load(fileName);

			// DummyTypeConverter leaves assembly and type names unchanged, so types are resolved
			// by the names stored in the file.
			result = CustomXmlDeserializer.Deserialize(xDoc.OuterXml, 1, new DummyTypeConverter());

			return result;
		}

		/// <summary>
		/// Get a list of types involved in persistation. (Xml & DataContract persistation methods.)
		/// </summary>
		protected virtual List<System.Type> GetPersistationTypesInvolved()
		{
			return new List<System.Type>();
		}

		public static void PersistToDataContractFile(object Graph, List<Type> persistationTypesInvolved,
			string fileName)
		{
			if (File.Exists(fileName)) File.Delete(fileName);

			// Create your serializer.
			System.Runtime.Serialization.DataContractSerializer serializer =
				new System.Runtime.Serialization.DataContractSerializer(typeof (System.Collections.ArrayList),
					persistationTypesInvolved);

			// Create an XmlWriterSettings object with the correct settings.
			XmlWriterSettings settings = new XmlWriterSettings();
			// CloseOutput makes the writer close the file stream it opened when the writer closes.
			settings.CloseOutput = true;
			settings.Indent = true;

			// Create your XmlWriter object and write content.
			using (XmlWriter wr = XmlWriter.Create(fileName, settings))
			{
				serializer.WriteObject(wr, Graph);
				wr.Close();
			}
		}

		public virtual void PersistToDataContractFile()
		{
			// As with the XAML and custom XML methods, the list is copied into plain objects
			// first.
			if (brokerObjects_ != null && brokerObjects_.Count != 0)
			{
				using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
				{
					if (!Directory.Exists(Path.GetDirectoryName(CalcPersistFileName())))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(CalcPersistFileName()));
					}

					ArrayList arr = new ArrayList();

					T tmp = brokerObjects_[0];

					Type t = tmp.GetType().BaseType;

					foreach (object o in brokerObjects_)
					{
						object instan = Activator.CreateInstance(t, new object[] {o});
						arr.Add(instan);
					}

					PersistToDataContractFile(arr, GetPersistationTypesInvolved(), CalcPersistFileName());
				}
			}
			else if (brokerObjects_ != null)
			{
				// Unlike the other two XML methods, an empty list writes an empty ArrayList, so
				// the file is emptied. A null list writes nothing.
				PersistToDataContractFile(new ArrayList(), GetPersistationTypesInvolved(), CalcPersistFileName());
			}
		}

		public static object LoadFromDataContractFile(List<Type> persistationTypesInvolved, string fileName)
		{
			object result = null;

			System.Runtime.Serialization.DataContractSerializer serializer =
				new System.Runtime.Serialization.DataContractSerializer(typeof (System.Collections.ArrayList),
					persistationTypesInvolved);

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.CloseInput = true;

			// The reader opens the file itself, and CloseInput makes Close release the file as
			// well.
			XmlReader reader = XmlReader.Create(fileName, settings);

			result = serializer.ReadObject(reader);

			reader.Close();

			return result;
		}

		protected virtual void BeforeLoad()
		{
			// Runs on every load, before the file is read, so DemoMode reflects the license check
			// at the time of that load.
			m_DemoMode = OptionControl.LicenseFileOK() == false;
		}

		protected virtual void AfterLoad()
		{
		}

		protected virtual void AfterPersit()
		{
		}

		protected virtual void BeforePersist()
		{
		}

		#endregion

		#region Notification manager

		/// <summary>
		/// Gets a reference to the notification manager.
		/// </summary>
		public static TcpMessagingServer NotificationManager
		{
			get { return CommonBrokerStorage.notificationManager_; }
		}

		private void brokerObjects_ItemRemoving(object sender, ItemRemovedEventArgs e)
		{
			// Each removal from the list is sent to clients as the removal event's arguments.
			UpdateClients("BusinessObjectRemovedHandler", e);
		}

		private void brokerObjects_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				// Only additions are sent; other list change types are ignored. NewIndex locates
				// the added item in the list.
				case ListChangedType.ItemAdded:
					ItemAddedEventArgs ee = new ItemAddedEventArgs(brokerObjects_[e.NewIndex]);
					ee.SetNextSerialCreated();

					UpdateClients("BusinessObjectAddedHandler", ee);
					break;
			}
		}


		/// <summary>
		/// Subscribed once in the static constructor. When a PropagateCachedChangesEventArgs scope
		/// is current, the change is added to that scope and sent later with the other collected
		/// changes by EnterScope's callback; otherwise it is sent at once.
		/// </summary>
		private static void obj_PropagateChanges(object sender, PropagateChangesEventArgs e)
		{
			var cache = Scope<PropagateCachedChangesEventArgs>.Current;
			if (cache == null)
			{
				UpdateClients("PropagateChangesHandler", e);
			}
			else
			{
				cache.Add(e);
			}
		}

		#endregion

		protected static void UpdateClients<T1>(string brokerMethod, T1 args)
			where T1 : EventArgs
		{
			// In SYSALIX mode nothing is sent. Otherwise the static constructor set the shared
			// manager, and args go to it.
			if (!OptionControl.IsSYSALIX)
				CommonBrokerStorage.notificationManager_.Send(args);
		}

		#region Scope Usage

		protected void EnterScope(ScopeHelper.ScopeHandler scopeHandler)
		{
			// Runs scopeHandler inside a scope that collects propagated changes; when the callback
			// runs, the collected changes are sent as one message if there are any.
			ScopeHelper.EnterScope(scopeHandler,
				(PropagateCachedChangesEventArgs scopedEvents) =>
				{
					if (scopedEvents.HasEvents)
					{
						UpdateClients("PropagateCachedChangesHandler", scopedEvents);
					}
				},
				true
				);
		}

		#endregion

		#region IBroker implementation

		public IEnumerable<T> GetAll()
		{
			// The copy is taken under the lock and returned as an array, so callers can enumerate
			// it without holding the lock and without seeing later changes.
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				Log.Information(MethodBase.GetCurrentMethod().Name + ", T: " + typeof (T).Name, GetType().Name, ValreRenCategory.Everything);

				var all = new List<T>(brokerObjects_);
				return all.ToArray();
			}
		}

		public IEnumerable GetAllAsUnknown()
		{
			return GetAll();
		}

		/// <summary>
		/// Returns object of the specific designtime type matching the guid.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public T GetByID(Guid id)
		{
			T item = null;

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				// Contains and the indexer run under one lock, so the item cannot be removed
				// between the check and the read. Null is returned when no object has that ID.
				if (brokerObjects_.Contains(id))
					item = brokerObjects_[id];
			}

			return item;
		}

		/// <summary>
		/// Returns broker name for exception logging and debugging purpose.
		/// </summary>
		protected virtual string GetBrokerName()
		{
			return this.ToString();
		}

		public void Clear()
		{
			// Runs without taking the list lock.
			brokerObjects_.Clear();

			Log.Information("All business objects cleared in broker " + this.GetType().Name, "Business", ValreRenCategory.Everything);
		}

		#endregion

		#region ICommandable implementation

		/// <summary>        
		/// Called by the client to perform the command (method call) referenced by the 'commandMethod' key string,         
		/// with the containing objects as parameters to this method.        
		/// </summary>        
		/// <param name="commandRequest"></param>        
		/// <returns></returns>        
		public virtual CommandResult PerformCommand(CommandRequest commandRequest)
		{
			// Default for brokers without commands: a failed result with an empty handle.
			return new CommandResult(Guid.Empty, CommandStatus.Failed, "Operation not supported");
		}

		/// <summary>        
		/// Called by the client to retrieve the actual state of the async command.        
		/// </summary>        
		/// <param name="commandHandle"></param>        
		/// <returns></returns>        
		public virtual CommandResult PollActionState(Guid commandHandle)
		{
			// Default: the given handle is echoed back with Unknown status; CancelCommand below
			// does the same.
			return new CommandResult(commandHandle, CommandStatus.Unknown, "Unknown command handle");
		}

		/// <summary>        
		/// Called by the client (or other entities) to cancel a previously started asynchronous command call.        
		/// </summary>        
		/// <param name="commandHandle"></param>        
		/// <returns></returns>        
		public virtual CommandResult CancelCommand(Guid commandHandle)
		{
			return new CommandResult(commandHandle, CommandStatus.Unknown, "Unknown command handle");
		}

		#endregion

		/// <summary>
		/// Passes names through unchanged; used only by LoadFromCustomXmlFile.
		/// </summary>
		private class DummyTypeConverter : CustomXmlDeserializer.ITypeConverter
		{
			public void ProcessType(ref string assemblyFullName, ref string typeFullName)
			{
			}
		}
	}
}
