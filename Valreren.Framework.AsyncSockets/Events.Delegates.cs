/*
 * Declares six event-handler delegate types. Each takes the raising object as sender plus its own
 * event-argument type, so subscribers receive data specific to each kind of socket notification.
 */
namespace Valreren.Framework.AsyncSockets
{
    public delegate void OnListenOngoingChangedEventHandler(object sender, ListenOngoingChangedEventArgs e);
    public delegate void OnConnectOngoingChangedEventHandler(object sender, ConnectOngoingChangedEventArgs e);
    public delegate void OnDisconnectOngoingChangedEventHandler(object sender, DisconnectOngoingChangedEventArgs e);
    public delegate void OnDataSentEventHandler(object sender, DataSentEventArgs e);
    public delegate void OnDataReceivedEventHandler(object sender, DataReceivedEventArgs e);
    public delegate void OnDisconnectEventHandler(object sender, DisconnectEventArgs e);
}
