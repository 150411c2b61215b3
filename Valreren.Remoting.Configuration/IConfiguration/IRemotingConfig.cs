using System;
using System.IO;
using System.IO.Compression;
using Castle.DynamicProxy;
using Valreren.Utilities.Remoting.Messaging;

namespace Valreren.Framework.Remoting.IConfiguration
{
	/// <summary>
	/// How a program reaches the brokers: the remoting configuration that RemotingConfigBase.Instance
	/// hands out.
	/// </summary>
	public interface IRemotingConfig
	{
		string Type { get; }

		void Configure();

		void OnShutDown();

		object GetBroker(string brokerName);

		object GetBroker(Type brokerType, Type businessType);

		BrokerType GetBroker<BrokerType, BusinessType>()
			where BrokerType : Valreren.Framework.Business.IBroker.IBroker<BusinessType>
			where BusinessType : class, Valreren.Framework.Business.Interfaces.IBusinessObject;

		string ServerName { get; }

		int ClientNotificationPort { get; }

		bool EnableClientUpdates { get; }

		TcpMessagingManagerBase TcpMessagingManager { get; }

		IInterceptor CastleInterceptor { get; }

		Stream GetCompressor();

		Stream GetCompressor(Stream stream, CompressionMode mode);

		Stream GetCompressor(byte[] buffer, CompressionMode mode);

		bool IsContainerCompressionEnabled { get; }

		bool IsInTestMode { get; }

		bool IsInStressMode { get; set; }
	}
}
