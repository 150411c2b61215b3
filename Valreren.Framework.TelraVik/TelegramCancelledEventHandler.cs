/*
 * Handler delegate for telegram cancellation events; it receives TelegramCancelledEventArgs.
 */
namespace Valreren.Framework.TelraVik
{
    public delegate void TelegramCancelledEventHandler(object sender, TelegramCancelledEventArgs args);
}
