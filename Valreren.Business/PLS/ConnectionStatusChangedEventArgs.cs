/*
 * Defines the handler signature and event arguments that report whether a connection is open.
 */
using System;
namespace Valreren.Business.PLS
{
    /// <summary>
    /// Handler of PLSInterface.ConnectionStatusChanged.
    /// </summary>
    public delegate void ConnectionStatusChangedHandler(object sender, ConnectionStatusChangedEventArgs e);

    public class ConnectionStatusChangedEventArgs : System.EventArgs
    {
        private bool m_open = false;

        public ConnectionStatusChangedEventArgs(bool open)
        {
            m_open = open;
        }
        public bool ConnectionOpen
        {
            get { return m_open; }
            // Settable, so a handler can change the reported state after construction.
            set { m_open = value; }
        }
    }
}
