using System;

namespace Valreren.Utilities.Remoting.Messaging
{
    /// <summary>
    /// Connection status of a container.
    /// </summary>
    [Serializable()]
    public enum ConnectionStatus
    {
        /// <summary>
        /// Unknown is the last member, so the default value of a field of this type is Connected,
        /// not Unknown.
        /// </summary>
        Connected,
        Closed,
        Disconnected,
        Lost,
        NoResponse,
        Unknown
    }
}
