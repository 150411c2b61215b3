/*
 * Handler delegate for retransmission events; it receives TelegramRetransmittedEventArgs.
 */
namespace Valreren.Framework.TelraVik
{
    public delegate void TelegramRetransmittedEventHandler(object sender, TelegramRetransmittedEventArgs args);
}
