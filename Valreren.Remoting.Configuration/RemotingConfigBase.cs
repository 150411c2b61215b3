/*
 * Reads the client's remoting settings from the application configuration and resolves remote
 * broker proxies. Instance builds the single configuration on first use: RemotingeConfigSYSALIX
 * when IsSYSALIX is set, otherwise the type named in the RemotingConfigurator setting. It then
 * calls Configure once. Configure loads the remoting configuration file, the Castle interceptor,
 * the client-update, compression and test flags, then hands over to the subclass's
 * InternalConfigure. Subclasses supply broker URLs and types for the TypeEntry values in
 * remotableObjects_, which GetBroker uses to return proxies.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Metadata;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Channels;
using Valreren.Framework.Remoting.IConfiguration;
using Valreren.Framework.Business.IBroker;
using Castle.DynamicProxy;
using System.Text.RegularExpressions;
using Valreren.Utilities.Reflection;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Remoting.Messaging;
using Valreren.Interceptors;
using System.IO;
using Valreren.Utilities.Compression;
using System.IO.Compression;
using Valreren.Utilities;

namespace Valreren.Remoting.Configuration
{
	public abstract class RemotingConfigBase : IRemotingConfig
	{
		#region Protected fields

		/// <summary>
		/// Each constructor call stores its instance here, so Instance returns the most recently
		/// constructed configuration.
		/// </summary>
		private static IRemotingConfig config_;
		protected string serverName_ = "localhost";
		/// <summary>
		/// -1 means unset; the constructor rejects that value.
		/// </summary>
		protected int clientNotificationPort_ = -1;
		/// <summary>
		/// Keyed by broker name; GetBroker(string) throws for any name not present.
		/// </summary>
		protected Dictionary<string, TypeEntry> remotableObjects_ = new Dictionary<string, TypeEntry>();
		protected IInterceptor castleInterceptor_ = new StandardInterceptor();
		protected bool isContainerCompressionEnabled_ = false;
		protected Type compressorType_ = null;
		#endregion
		#region Private fields

		private bool enableClientUpdates_ = true;
		private bool configured_ = false;
		private bool isInTestMode_ = false;		
		private bool isInStressMode_ = false;
		#endregion
		#region Constructor

		/// <summary>
		/// A missing or empty ClientNotificationPort throws NullReferenceException, and a
		/// non-integer or -1 throws ArgumentException. For example, "8085" is stored as 8085.
		/// </summary>
		protected RemotingConfigBase()
		{
			string stringPort = ConfigurationManager.AppSettings["ClientNotificationPort"];
			if (string.IsNullOrEmpty(stringPort))
			{
				throw new NullReferenceException("A port for client notifications must be supplied in the config file, tag: 'clientNotificationPort'");
			}
			if (int.TryParse(stringPort, out clientNotificationPort_) && clientNotificationPort_ != -1)
			{
			}
			else
			{
				throw new ArgumentException("The supplied port must be an integer > 0. Value is: '" + stringPort + "'");
			}
			config_ = this;
		}
		#endregion
		#region Singleton

		public static IRemotingConfig Instance
		{
			get
			{
				if (JALBERIO.ValreRen.Options.OptionControl.IsSYSALIX)
				{
					if (config_ == null)
					{
						config_ = new RemotingeConfigSYSALIX();
						config_.Configure();
					}
				}
				else
				{
					if (config_ == null)
					{
						string configuratorTypeName = ConfigurationManager.AppSettings["RemotingConfigurator"];
						if (configuratorTypeName == null)
							throw new ConfigurationErrorsException("Unable to find type RemotingConfigurator in app.config = " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
						Type configuratorType = System.Type.GetType(configuratorTypeName);
						// Passing true allows a non-public constructor, such as the protected one
						// here.
						config_ = Activator.CreateInstance(configuratorType, true) as IRemotingConfig;
						config_.Configure();
					}
				}
				return config_;
			}
		}
		#endregion
		#region Overriden methods

		public virtual TcpMessagingManagerBase TcpMessagingManager
		{
			get { throw new NotImplementedException("No messaging manager is available"); }
		}

		public bool EnableClientUpdates
		{
			get
			{
				return enableClientUpdates_;
			}
		}

		/// <summary>
		/// Appends ".rem" unless the name already ends with it in any case: "OrderBroker" becomes
		/// "OrderBroker.rem", while "Order.REM" is unchanged.
		/// </summary>
		protected string GetRemotingName(string remoteObjectName)
		{
			string pName = (remoteObjectName.EndsWith(
				".rem",
				StringComparison.OrdinalIgnoreCase))
				? remoteObjectName
				: remoteObjectName + ".rem";
			return pName;
		}

		/// <summary>
		/// Runs once: configured_ is set only after InternalConfigure returns, so an exception
		/// leaves it false and a later call starts over. Remoting-file errors are logged rather
		/// than thrown. A missing CastleInterceptor setting makes Type.GetType throw.
		/// </summary>
		public void Configure()
		{
			if (configured_) return;

			#region Configure remoting
			try
			{
				RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
			}
			catch (Exception e)
			{
				ExceptionHelper.HandleException(e, ValreRenCategory.CommonAssembly);
			}
			#endregion
			#region Instantiate castle interceptor
			string castleInterceptorType = ConfigurationManager.AppSettings["CastleInterceptor"];
			Type castInterceptType = System.Type.GetType(castleInterceptorType);
			castleInterceptor_ = Activator.CreateInstance(castInterceptType, true) as IInterceptor;
			CastleInterceptorBase.Instance = castleInterceptor_;
			#endregion
			#region Read remoting client configuration
			string enableClient = ConfigurationManager.AppSettings["EnableClientUpdates"];
			// A missing or unparsable value falls back to true.
			if (!bool.TryParse(enableClient, out enableClientUpdates_))
			{
				enableClientUpdates_ = true;
			}
			#endregion
			#region Read container compressor configuration
			string compressContainer = ConfigurationManager.AppSettings.Get("EnableContainerCompression");
			// TryParse leaves false for a missing or unparsable value.
			bool.TryParse(compressContainer, out isContainerCompressionEnabled_);

			string containerCompressor = ConfigurationManager.AppSettings.Get("ContainerCompressor");
			if (!string.IsNullOrEmpty(containerCompressor))
			{
				compressorType_ = System.Type.GetType(containerCompressor);
			}
			#endregion
			#region Test Mode
			string value = ConfigurationManager.AppSettings["TestMode"];
			if (!string.IsNullOrEmpty(value))
				bool.TryParse(value, out isInTestMode_);			
			#endregion
			InternalConfigure();
			configured_ = true;
		}

		protected abstract void InternalConfigure();

		public int ClientNotificationPort { get { return clientNotificationPort_; } }

		public string ServerName { get { return serverName_; } }

		#endregion
		#region Public methods and properties

		public abstract string Type
		{
			get;
		}

		protected abstract string GetBrokerUrl(TypeEntry entry);

		protected abstract Type GetBrokerType(TypeEntry entry);

		protected string GetRemotingName(TypeEntry entry)
		{
			string url = GetBrokerUrl(entry);
			url = Regex.Match(url, @"(?<=.*\:\d+/).*(?=\.)", RegexOptions.IgnoreCase).Value;
			return url;
		}

		protected virtual bool InternalConnect() { return true; }
		/// <summary>
		/// Throws for an unknown name. It returns null when InternalConnect reports the broker
		/// unreachable; otherwise it returns a proxy from Activator.GetObject.
		/// </summary>
		public object GetBroker(string brokerName)
		{
			if (string.IsNullOrEmpty(brokerName) || !remotableObjects_.ContainsKey(brokerName))
				throw new Valreren.Framework.Remoting.IConfiguration.ConfigurationException("No broker of supplied type has been configuring for access via remoting: " + brokerName);

			TypeEntry entry = remotableObjects_[brokerName];
			object broker = null;
			Type brokerType = GetBrokerType(entry);
			string url = GetBrokerUrl(entry);
			// Returns true to indicate if the broker is reachable
			bool connected = InternalConnect();
			if (connected)
				broker = Activator.GetObject(brokerType, url);
			return broker;
		}

		public object GetBroker(Type brokerType, Type businessType)
		{
			object result = null;
			//Try to find the broker by searching by type of the brokers in the config
			foreach (TypeEntry entry in remotableObjects_.Values)
			{
				string fullname = Assembly.CreateQualifiedName(entry.AssemblyName, entry.TypeName);
				Type brokerImplType = System.Type.GetType(fullname);
				if (brokerImplType.InterfaceInheritsFrom(brokerType))
				{
					result = GetBroker(GetRemotingName(entry));
					break;
				}
			}
			if (result == null)
			{
				//Didn't find it, try one last attempt by the configured name
				string name = brokerType.Name;
				if (name.StartsWith("I", StringComparison.OrdinalIgnoreCase))
					name = name.Remove(0, 1);
				result = GetBroker(name);
			}
			return result;
		}

		public BrokerType GetBroker<BrokerType, BusinessType>()
			where BrokerType : IBroker<BusinessType>
			where BusinessType : class, IBusinessObject
		{
			return (BrokerType)GetBroker(typeof(BrokerType), typeof(BusinessType));
		}

		public IInterceptor CastleInterceptor { get { return castleInterceptor_; } }

		public virtual void Start()
		{
		}

		public virtual void OnShutDown()
		{
		}

		public Stream GetCompressor()
		{
			MemoryStream stream = new MemoryStream();
			return GetCompressor(stream, CompressionMode.Compress);
		}

		/// <summary>
		/// Returns the input stream unchanged unless compression is enabled and a compressor type
		/// is set. That type needs a (Stream, CompressionMode) constructor.
		/// </summary>
		public Stream GetCompressor(Stream stream, CompressionMode mode)
		{
			Stream compressor = stream;
			if (isContainerCompressionEnabled_ && compressorType_ != null)
			{
				compressor = (Stream)Activator.CreateInstance(compressorType_, new object[] { stream, mode });
			}
			return compressor;
		}

		public Stream GetCompressor(byte[] buffer, CompressionMode mode)
		{
			MemoryStream stream = new MemoryStream(buffer);
			return GetCompressor(stream, mode);
		}

		public bool IsContainerCompressionEnabled { get { return isContainerCompressionEnabled_; } }
		public bool IsInTestMode { get { return isInTestMode_; } }
		/// <summary>
		/// The only setter; TestMode, by contrast, is read from configuration.
		/// </summary>
		public virtual bool IsInStressMode
		{
			get { return isInStressMode_; }
			set { isInStressMode_ = value; }
		}
		#endregion
	}
}
