namespace Valreren.Business.Broker
{
  using Valreren.Utilities.Remoting.Messaging;
  using System.Runtime.Remoting;
  using Valreren.Framework.Business.Interfaces;
  using Valreren.Interceptors;

  /// <summary>
  /// Static class, used to define the storage of members in multiple partial classes of a broker.
  /// </summary>
  internal static class CommonBrokerStorage
  {
    /// <summary>
    /// Shared by every partial class of the broker, so one messaging server serves all of them.
    /// </summary>
    public static TcpMessagingServer      notificationManager_ = null;
    public static CastleInterceptorBase   interceptor_         = null;

    /// <summary>
    /// Lets handlers be attached only once across the partial classes; reset it only if they are
    /// detached too.
    /// </summary>
    public static bool DidAssignEventHandlers = false;
  }
}
