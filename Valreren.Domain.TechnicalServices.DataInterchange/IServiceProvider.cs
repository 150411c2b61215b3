using Valreren.Domain.Protocol.Comspec;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.DataInterchange
{
	public interface IServiceProvider
	{
		void OnAcceptConnection(ConnectionState state);
		void OnReceiveData(ConnectionState state);
		void OnDropConnection(ConnectionState state);
		void BeginSendPackage(Package p);
		IServiceProvider Clone(ProtocolVersion ProtocolVersionVersion);

		event System.EventHandler<PlanningSystemEventArgs> PlanningMessageExchanged;
	}
}
