/*
 * Handler delegate signature for events that carry QueueChangedEventArgs and their sender.
 */
namespace Valreren.Framework.TelraVik
{
    public delegate void QueueChangedEventHandler(object sender, QueueChangedEventArgs e);
}
