/*
 * Declares the handler delegate for events that carry TelegramCallbackEventArgs.
 */
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik
{
    public delegate void TelegramCallbackEventHandler(object sender, TelegramCallbackEventArgs e);
}
