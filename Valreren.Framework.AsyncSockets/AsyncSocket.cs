using System;
using System.Runtime;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Timers;

using Valreren.Framework.Utilities;


namespace Valreren.Framework.AsyncSockets
{
    /// <summary>
    /// Implementation of a TCP/IP socket using asynchronous transfer. This Socket
    /// can be either a client (the active device initiating the connection) or
    /// a server (passive, waiting for a device to connect).
    /// </summary>
    public class AsyncSocket : IDisposable
    {
        /// <summary>
        /// Client connects out to the remote endpoint; Server listens on the port and takes one
        /// device at a time.
        /// </summary>
        public enum SocketType { Server, Client }

        /// <summary>
        /// Values of the third header byte of an IdenticalChunks packet. On receipt, any value
        /// other than Data is handled as a KeepOn.
        /// </summary>
        internal enum PacketType : int
        {
            KeepOn = 0,
            Data = 1
        }

        public enum SocketMode
        {
            /// <summary>
            /// Bytes are passed on as they arrive, with no framing, so one event may hold part of a
            /// send or several sends.
            /// </summary>
            Raw,
            /// <summary>
            /// Each packet is [length low][length high][type] then the payload, and the length
            /// counts the 3 header bytes.
            /// </summary>
            IdenticalChunks,
            /// <summary>
            /// The name the PLS interface gives the chunk framing: the PLS reads each data packet
            /// as one telegram and both sides send KeepOns.
            /// </summary>
            SendAndReceive = IdenticalChunks
        }
        public enum ReasonType
        {
            OK,
            SystemHungUp,
            UserHungUp,
            OutOfSync,
            NotConnected,
            Undefined
        }

        // timers
        private System.Timers.Timer ConnectTimer;

        private System.Timers.Timer MonitorTimer;
        private Socket mSocket;         // the socket
        private Socket ListenSocket;    // for server sockets.
        private bool HasBeenShutDown = false; //whether or not the thread has been shut down

        private SocketType mType;       // the type of this socket

        // Note: only one side of endpoints is current, dependent on client or server
        private IPEndPoint lep;      // used for listening (server only)
        private IPEndPoint rep;      // the remote endpoint (client only)

        /// <summary>
        /// One of "DISCONNECTED", "CONNECTING...", "DISCONNECTING..." or "CONNECTED". OnStateChange
        /// is raised after each change.
        /// </summary>
        private String MyState = "DISCONNECTED"; //defaults to this, obviously. constantly updated

        // Logging facility

        private static TextLog m_Log = new TextLog("SocketLog");

        // The independent receiving thread object:
        private Thread RxThread;

        private SocketMode myMode;

        // for statistics:
        private long mUserBytesSent;
        private long mUserBytesReceived;
        private long mTotalBytesSent;
        private long mTotalBytesReceived;
        private long mPacketsSent;
        private long mPacketsReceived;
        private long mSessionsServed;
        private bool ListenOngoing;
        private bool mEnabled;
        private bool m_Disposed = false;

        // internal use
        private bool ConnectOngoing = false;
        /// <summary>
        /// Set while a connect or accept is in progress. Connect ticks return at once while it is
        /// set, so overlapping timer ticks don't start a second attempt.
        /// </summary>
        private bool ConnectActive = false;
        /// <summary>
        /// Connection state as last reported through OnConnect/OnDisconnect. The monitor timer
        /// raises an event when Connected differs from it.
        /// </summary>
        private bool LastConnected = false;
        /// <summary>
        /// Refreshed whenever a log line names a remote address. It is shown in the offline log
        /// message and then reset.
        /// </summary>
        private string m_LastIPConnected = "<none>";
        /// <summary>
        /// Guards MonitorTimer_Elapsed against overlapping ticks.
        /// </summary>
        private bool Inside = false;
        private CallbackThreadPool<HandleDataReceivedElement> m_DataReceivedThreadPool;

        /// <summary>
        /// Constructor for creating an AsyncSocket. The paremeters define whether the socket will be client or server and
        /// the corresponding endpoint IP and port.
        /// </summary>
        /// <param name="someIP">The IP client: destination endpoint, server: source endpoints.</param>
        /// <param name="somePort">The port.</param>
        /// <param name="someType">The socket type : Server (listen) or Client.</param>
        /// <param name="someMode">The socket mode : Raw mode - plain data chunks or
        /// IdenticalChunks - length-prefixed data chunks.</param>
        public AsyncSocket(string someIP, int somePort, SocketType someType, SocketMode someMode, string threadName)
        {
            mType = someType;
            myMode = someMode;
            if (mType == SocketType.Client)
            {
                CheckAndMakeClientSocket();
                ListenSocket = null;
                // IPAddress.Parse throws FormatException for a string that is not an IP address.
                rep = new IPEndPoint(IPAddress.Parse(someIP), somePort);
                lep = null;
            }
            else
            {
                CheckAndMakeListenSocket();
                mSocket = null;
                // A server does not use someIP and listens on all local addresses.
                lep = new IPEndPoint(IPAddress.Any, somePort);
                rep = null;
            }
            // Both timers start ticking here, but no connect or listen happens until Start sets
            // mEnabled.
            ConnectTimer = new System.Timers.Timer(1000);
            ConnectTimer.Elapsed += new ElapsedEventHandler(ConnectTimer_Elapsed);
            ConnectTimer.Enabled = true;
            LastConnected = false;

            MonitorTimer = new System.Timers.Timer(1000);
            MonitorTimer.Elapsed += new ElapsedEventHandler(MonitorTimer_Elapsed);
            MonitorTimer.Enabled = true;
            ResetStatistics();  // gets the statistics going

            // insert our own handler for incoming data (internal usage):
            OnDataReceived += new OnDataReceivedEventHandler(AsyncSocket_OnDataReceived);
            // insert our own handlers for sent data (statistics uasge):
            OnDataSent += new OnDataSentEventHandler(AsyncSocket_OnDataSent);
            // Insert our own handler for connect (internal usage)
            OnConnect += new EventHandler(AsyncSocket_OnConnect);
            // These internal handlers are subscribed before any caller can subscribe, so they run
            // first. Statistics, LastConnected and State are updated before user handlers are
            // called.
            OnDisconnect += new OnDisconnectEventHandler(AsyncSocket_OnDisconnect);
            OnConnectOngoingChanged +=
                new OnConnectOngoingChangedEventHandler(AsyncSocket_OnConnectOngoingChanged);
            OnDisconnectOngoingChanged +=
                new OnDisconnectOngoingChangedEventHandler(AsyncSocket_OnDisconnectOngoingChanged);

            ConnectOngoing = false;

            ListenOngoing = false;

            mEnabled = false;
            m_DataReceivedThreadPool = new CallbackThreadPool<HandleDataReceivedElement>();

            // Runs for the object's lifetime and stops once Dispose sets m_Disposed. As a
            // background thread it does not keep the process alive.
            RxThread = new Thread(new ThreadStart(ReceivingThread));
            RxThread.Name = threadName;
            RxThread.IsBackground = true;
            RxThread.Start();
        }


        /// <summary>
        /// Checks if we have a ListenSocket object, and if not, creates one.
        /// </summary>
        private void CheckAndMakeListenSocket()
        {
            if (ListenSocket == null)
            {
                ListenSocket = new Socket(AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
            }
        }


        /// <summary>
        /// Checks if we have a mSocket object, and if not, creates one.
        /// </summary>
        private void CheckAndMakeClientSocket()
        {
            if (mSocket == null)
                mSocket = new Socket(AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
            SetNoLinger();
        }

        /// <summary>
        /// Method to start the socket.
        /// This sets the socket into "enabled" mode, which means it will attempt to connect/listen.
        /// </summary>
        public void Start()
        {
            // Start may be called only once while enabled; a second call throws.
            if (mEnabled)
            {
                throw (new InvalidOperationException("allready enabled!"));
            }
            mEnabled = true;
        }

        public void Shutdown()
        {
            if (HasBeenShutDown) //whoa! this shouldn't be called twice!!
                return;

            // Cleared first so the connect timer makes no new attempt while the socket is torn
            // down.
            mEnabled = false; //no more retrying
            // Only a connected socket is closed and disposed here; otherwise Shutdown just stops
            // the retries.
            if (Connected)
            {

                mSocket.Shutdown(SocketShutdown.Both);
                mSocket.Close();
                MyState = "DISCONNECTED";
                if (OnStateChange != null)
                    OnStateChange(this, new EventArgs());

                // Dropping the reference makes Connected false.
                mSocket = null; //no more Connected status!!! arg!!!
                Dispose();
            }
        }
        /// <summary>
        /// Turns lingering off on mSocket, so that closing the socket returns at once
        /// while any queued data is still sent in the background.
        /// </summary>
        private void SetNoLinger()
        {
            LingerOption lingOption = new LingerOption(false, 0);
            mSocket.SetSocketOption(SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.Linger, lingOption);
        }

        /// <summary>
        /// Sends a KeepOn message if we're connected to the peer
        /// and if it's using IdenticalChunks mode.
        /// </summary>
        private void SendKeepOn()
        {
            // Raw peers cannot tell a KeepOn from data, so only IdenticalChunks sockets send them.
            if (Connected && (myMode == SocketMode.IdenticalChunks))
            {
                // A KeepOn is a bare header: length 3 (the header only), type 0 (KeepOn), no
                // payload.
                byte[] aMessage = new byte[3];  // length = 3 bytes
                aMessage[0] = 3;
                aMessage[1] = 0;
                aMessage[2] = 0;
                // create a transaction object:
                Transaction aTransaction = new Transaction(mSocket, 0, 3);
                AsyncCallback aCallback = new AsyncCallback(SendCallbackKeepOn);

                mSocket.BeginSend(aMessage, 0, aMessage.GetUpperBound(0) + 1, SocketFlags.None,
                    aCallback, aTransaction);
            }
        }


        /// <summary>
        /// Makes the local socket transmit a packet of data. How the transmission is
        /// actually performed depends on the socket mode.
        /// </summary>
        /// <param name="someData">The actual data to send.</param>
        /// <param name="transmissionHandle">The handle uniquely identifying this transmission.</param>
        public void SendData(byte[] someData, out long transmissionHandle)
        {
            if (Connected)
            {
                if (myMode == SocketMode.IdenticalChunks)
                {
                    // The chunk mode: we send length field to begin with, then a byte that contains the packet
                    // type (= data), then the actual data.
                    short aLength = (short)(someData.GetUpperBound(0) + 1);
                    aLength += 3;
                    byte[] aMessage = new byte[aLength];
                    someData.CopyTo(aMessage, 3);
                    // Low byte first, matching how ReceivingThread reads the length.
                    aMessage[0] = (byte)(aLength % 256);
                    aMessage[1] = (byte)(aLength / 256);
                    aMessage[2] = 1;
                    // create a transaction object:
                    Transaction aTransaction = new Transaction(mSocket, aLength - 3, aLength);
                    AsyncCallback aCallback = new AsyncCallback(SendCallback);


                    mSocket.BeginSend(aMessage, 0, aMessage.GetUpperBound(0) + 1, SocketFlags.None,
                    aCallback, aTransaction);

                    // The handle is returned at once; completion is reported later through
                    // OnDataSent.
                    transmissionHandle = aTransaction.TransHandle;
                }
                else
                {
                    // Raw mode! Send the array bytes:
                    int aLength = someData.GetUpperBound(0) + 1;
                    byte[] aMessage = new byte[aLength];
                    someData.CopyTo(aMessage, 0);
                    // create a transaction object:
                    Transaction aTransaction = new Transaction(mSocket, aLength, aLength);
                    AsyncCallback aCallback = new AsyncCallback(SendCallback);
                    try
                    {
                        mSocket.BeginSend(aMessage, 0, aMessage.GetUpperBound(0) + 1, SocketFlags.None,
                            aCallback, aTransaction);
                    }
                    catch (SocketException aSocEx)
                    {
                        int anHErrorCode = aSocEx.ErrorCode;
                        WriteLog("Exception on SendData (Raw mode):", aSocEx, mSocket);
                    }

                    transmissionHandle = aTransaction.TransHandle;
                }
            }
            else
            {
                // Transaction never issues 0, because its handles start at 1.
                transmissionHandle = 0L; // means transmission failure
            }
        }


        /// <summary>
        /// Uses the exception and socket to build a useful error string for the user
        /// </summary>
        /// <param name="ex">exception to build for</param>
        /// <param name="sock">socket to build for</param>
        /// <returns></returns>
        private string GetSocketExcptionDetails(Exception ex, Socket sock = null)
        {
            string sLogString = "";
            string sRemoteIPString = "";
            string sInnerEx = "";

            // A socket closed by Dispose (under a connect or send, say) has no remote end point to
            // read; the line goes without it.
            EndPoint remoteEndPoint = null;
            try { if (sock != null) remoteEndPoint = sock.RemoteEndPoint; }
            catch (ObjectDisposedException) { }
            if ((remoteEndPoint != null) && (remoteEndPoint is System.Net.IPEndPoint))
            {
                IPEndPoint remoteIP = (remoteEndPoint as IPEndPoint);
                if (remoteIP.Address != null)
                {
                    sRemoteIPString = "(Remote IP: " + remoteIP.Address.ToString() + "): ";
                    // Side effect: the address is kept for the offline message in
                    // MonitorTimer_Elapsed.
                    m_LastIPConnected = remoteIP.Address.ToString();
                }
                else sRemoteIPString = "(Remote IP: <none>): ";
            }

            sLogString = sRemoteIPString;

            if (ex != null)
            {
                if (ex.InnerException != null) sInnerEx = "  InnerMessage: " + ex.InnerException.Message;
                if (ex is SocketException)
                {
                    SocketException SocEx = (SocketException)ex;
                    sLogString = sLogString + SocEx.Message + " - [" + SocEx.SocketErrorCode.ToString() + "|" + SocEx.NativeErrorCode.ToString() + "]" + sInnerEx;
                }
                else
                {
                    sLogString = sLogString + ex.Message + sInnerEx;
                }
            }

            // Strips the trailing space and colon when there is no exception text, e.g. "(Remote
            // IP: x): " becomes "(Remote IP: x)".
            return sLogString.Trim().Trim(':');
        }



        /// <summary>
        /// Adds an event handler for the OnConnect event.
        /// This event is fired whenever the connection is successfully established.
        /// This is applicable to both clients and servers!
        /// </summary>
        public event EventHandler OnConnect;

        /// <summary>
        /// Adds an event handler for the OnDisconnect event.
        /// This event is fired whenever the connection is terminated by the remote unit.
        /// This is applicable to both clients and servers!
        /// </summary>
        public event OnDisconnectEventHandler OnDisconnect;

        /// <summary>
        /// Adds an event handler for the OnDataReceived event.
        /// This event is fired whenever any data has been fetched from the socket by the
        /// (background thread) socket receiver mechanism. As a rule of thumb the event should
        /// occur at each request - but not necessarily, since the Internet buffers make several
        /// packets to arrive as one. Always collect however many packets available.
        /// This is applicable to both clients and servers!
        /// </summary>
        public event OnDataReceivedEventHandler OnDataReceived;

        /// <summary>
        /// Adds an event handler for the OnDataSent event.
        /// This event is fired whenever any data has been sent fromt the local socket.
        /// The result of the send is also reported in the event.
        /// This is applicable to both clients and servers!
        /// </summary>
        public event OnDataSentEventHandler OnDataSent;

        /// <summary>
        /// Raised when a client connect attempt begins and again when it has completed.
        /// </summary>
        public event OnConnectOngoingChangedEventHandler OnConnectOngoingChanged;
        public event OnDisconnectOngoingChangedEventHandler OnDisconnectOngoingChanged;
        /// <summary>
        /// Raised when a server starts waiting in Accept and again after a device has been
        /// accepted.
        /// </summary>
        public event OnListenOngoingChangedEventHandler OnListenOngoingChanged;

        /// <summary>
        /// True if the remote and local socket are connected.
        /// This is applicable to both clients and servers!
        /// </summary>
        public bool Connected
        {
            get
            {
                // mSocket is null while a server waits for a device and after a lost socket was
                // dropped; both read as not connected.
                if (mSocket != null)
                    return mSocket.Connected;
                else
                    return false;
            }
        }


        /// <summary>
        /// The wait interval between connection requests if no connection has been made. To
        /// save processor time the value in millisec should be as high as possible.
        /// </summary>
        public long ConnectInterval
        {
            get
            {
                return (long)ConnectTimer.Interval;
            }
            set
            {
                // Takes effect on the next retry. System.Timers.Timer rejects values of zero or
                // less.
                ConnectTimer.Interval = value;
            }
        }

        /// <summary>
        /// The number of user bytes (only user data, no protocol overhead) sent by the local side.
        /// This is applicable to both clients and servers!
        /// </summary>
        public long UserBytesSent
        {
            get
            {
                return mUserBytesSent;
            }
        }

        /// <summary>
        /// Event fired on each tick of the connect timer.
        /// </summary>
        protected event EventHandler OnTimerTick;

        /// <summary>
        /// The number of transmitted bytes from the local side. This is the number of user bytes
        /// plus protocol overhead data.
        /// This is applicable to both clients and servers!
        /// </summary>
        public long TotalBytesSent
        {
            get
            {
                return mTotalBytesSent;
            }
        }


        /// <summary>
        /// The number of user bytes received on the local side.
        /// This is applicable to both clients and servers!
        /// </summary>
        public long UserBytesReceived
        {
            get
            {
                return mUserBytesReceived;
            }
        }


        /// <summary>
        /// The number of (total) bytes received on the local side.
        /// This is the number of user bytes + protocol overhead data.
        /// This is applicable to both clients and servers!
        /// </summary>
        public long TotalBytesReceived
        {
            get
            {
                return mTotalBytesReceived;
            }
        }

        /// <summary>
        /// The number of packets sent on the local side.
        /// This is applicable to both clients and servers!
        /// </summary>
        public long PacketsSent
        {
            get
            {
                return mPacketsSent;
            }
        }


        /// <summary>
        /// The number of packets received on the local side.
        /// </summary>
        public long PacketsReceived
        {
            get
            {
                return mPacketsReceived;
            }
        }


        /// <summary>
        /// The number of sessions served by local socket (only applicable to servers).
        /// </summary>
        public long SessionsServed
        {
            get
            {
                return mSessionsServed;
            }
        }


        /// <summary>
        /// Returns the socket mode.
        /// </summary>
        public SocketMode Mode { get { return myMode; } }

        /// <summary>
        /// Returns the status (string) of the Socket
        /// </summary>
        public String State { get { return MyState; } }

        /// <summary>
        /// Returns the IP address of the remote side of the connection.
        /// </summary>
        public string RemoteIP
        {
            get
            {
                // Placeholder when the remote endpoint is not an IPEndPoint.
                IPEndPoint aRemoteEndPoint = mSocket.RemoteEndPoint as IPEndPoint;
                if (aRemoteEndPoint != null)
                    return aRemoteEndPoint.Address.ToString();
                else
                    return "???.???.???.???";
            }
        }

        /// <summary>
        /// Event fired when a KeepOn packet has been received from the peer.
        /// </summary>
        public event EventHandler OnKeepOnReceived;

        /// <summary>
        /// Event fired when some socket statistics has updated. This equals to traffic has occurred.
        /// </summary>
        public event EventHandler OnStatisticsUpdated;

        public event EventHandler OnStateChange;

        private bool Disposed { get { return m_Disposed; } }

        #region Callback methods

        /// <summary>
        /// Callback function for our connect wait timer
        /// Checks if the socket is not connected and if not
        /// tries to establish connection.
        /// </summary>
        /// <param name="sender">the timer that elapsed</param>
        /// <param name="e">e is not used</param>
        private void ConnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // A connect or accept is still in progress, so this tick does nothing.
            if (ConnectActive)
                return;

            if (OnTimerTick != null)
                OnTimerTick(this, new EventArgs());

            if (mEnabled)
            {
                if (mType == SocketType.Client)
                {

                    // Recreates the socket if it was dropped.
                    CheckAndMakeClientSocket();

                    // ConnectOngoing stays set until ConnectCallback runs, so each attempt gets
                    // its callback before the next one begins.
                    if (!mSocket.Connected && !ConnectOngoing)
                    {
                        ConnectOngoing = true;
                        if (OnConnectOngoingChanged != null)
                            OnConnectOngoingChanged(this, new ConnectOngoingChangedEventArgs(ConnectOngoing));
                        AsyncCallback aCallback = new AsyncCallback(ConnectCallback);
                        try
                        {
                            ConnectActive = true;
                            // mSocket is passed as state so ConnectCallback ends the connect on
                            // the same socket.
                            mSocket.BeginConnect(rep, aCallback, mSocket);
                        }
                        catch (SocketException aSocEx)
                        {
                            // Clearing ConnectActive and ConnectOngoing lets later ticks run and
                            // connect again.
                            ConnectActive = false;
                            ConnectOngoing = false;
                            if (OnConnectOngoingChanged != null)
                                OnConnectOngoingChanged(this, new ConnectOngoingChangedEventArgs(ConnectOngoing));
                            int anHErrorCode = aSocEx.ErrorCode;
                            WriteLog("Exception TimerElapsed (BeginConnect):", aSocEx, mSocket);
                            TextLog.WriteErrorLog("Socket error on BeginConnect: " + aSocEx.ErrorCode);
                        }
                    }
                }
                else
                {
                    // A server only listens while it has no connected device.
                    if (!Connected && !ListenOngoing)
                    {
                        CheckAndMakeListenSocket();
                        ListenOngoing = true;
                        if (OnListenOngoingChanged != null) OnListenOngoingChanged(this, new ListenOngoingChangedEventArgs(ListenOngoing));
                        try
                        {
                            // A fresh ListenSocket is bound on every round because it is closed after
                            // each accepted connection.
                            ListenSocket.Bind(lep);
                            ConnectActive = true;
                            // Backlog of 0; connections are taken one at a time by the Accept below.
                            ListenSocket.Listen(0);

                            // Accept blocks this timer thread until a device connects.
                            // ConnectActive makes the other ticks return meanwhile.
                            mSocket = ListenSocket.Accept();
                            // Receive and send time out after 40 s. ReceivingThread catches a
                            // receive timeout and keeps waiting while the socket stays connected.
                            mSocket.ReceiveTimeout = 40000;
                            mSocket.SendTimeout = 40000;
                            WriteLog("Device connected", null, mSocket);
                        }
                        catch (Exception anEx)
                        {
                            ConnectActive = false;
                            WriteLog("Exception on Accept():", anEx, mSocket);
                            // A failed bind or accept drops the listener, so a later tick binds a
                            // fresh one and listens again.
                            ListenSocket.Close();
                            ListenSocket = null;
                            ListenOngoing = false;
                            if (OnListenOngoingChanged != null) OnListenOngoingChanged(this, new ListenOngoingChangedEventArgs(ListenOngoing));
                            return;
                        }

                        SetNoLinger();
                        // The listener is closed once a device is accepted, so no second device
                        // can connect until this one is gone.
                        ListenSocket.Close();
                        ListenSocket = null;
                        ListenOngoing = false;
                        if (OnListenOngoingChanged != null) OnListenOngoingChanged(this, new ListenOngoingChangedEventArgs(ListenOngoing));
                        if (mSocket.Connected)
                        {
                            if (OnConnect != null)
                                OnConnect(this, new EventArgs());
                        }
                        ConnectActive = false;
                    }
                }
            }   //if (mEnabled)
        }


        /// <summary>
        /// Handles incoming data for our own (internal)
        /// use. Updates the statistics and then passes
        /// the user. really interested in the events to
        /// handlers:
        /// </summary>
        /// <param name="e"></param>
        private void AsyncSocket_OnDataReceived(object sender, DataReceivedEventArgs e)
        {
            byte[] aData = e.GetData();
            if (Mode == SocketMode.IdenticalChunks)
            {
                mUserBytesReceived += aData.GetUpperBound(0) + 1;
                // Adds back the 3 header bytes stripped by ReceivingThread. KeepOn packets never
                // reach this handler, so they are not counted here.
                mTotalBytesReceived += aData.GetUpperBound(0) + 1 + 3;
            }
            else
            {
                mUserBytesReceived += aData.GetUpperBound(0) + 1;
                mTotalBytesReceived += aData.GetUpperBound(0) + 1;
            }
            // One event counts as one packet, though in Raw mode one event may hold several sends.
            mPacketsReceived++;

            // indicate that we want to update statistics:
            if (OnStatisticsUpdated != null)
                OnStatisticsUpdated(this, new EventArgs());
        }
        #endregion


        #region Statistics handling


        /// <summary>
        /// Handles data sent event for our own (internal) use.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AsyncSocket_OnDataSent(object sender, DataSentEventArgs e)
        {
            // Only successful sends are counted.
            if (e.Reason == ReasonType.OK)
            {
                mUserBytesSent += e.UserBytesSent;
                mTotalBytesSent += e.BytesSentTotal;
                mPacketsSent++;
                // indicate that we want some statistics unpdated:
                if (OnStatisticsUpdated != null)
                    OnStatisticsUpdated(this, new EventArgs());
            }
        }


        /// <summary>
        /// Increase the number of sessions
        /// </summary>
        private void AsyncSocket_OnConnect(object sender, EventArgs e)
        {
            // Marks the connection as reported so MonitorTimer_Elapsed does not raise OnConnect a
            // second time.
            LastConnected = true;
            // Counts every connection, client ones included.
            mSessionsServed++;
            if (OnStatisticsUpdated != null)
                OnStatisticsUpdated(this, new EventArgs());
        }

        /// <summary>
        /// Method to monitor whether or not the socket is totally connected
        /// If this method notices that something unusual is happening (ie, we are 
        /// no longer connected), then it will fire off a function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonitorTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick that overlaps a running one is dropped.
            if (Inside)
                return;
            Inside = true;
            // Inside is cleared however the tick ends, so a send that throws on a socket closed
            // meanwhile does not stop the monitor.
            try
            {
                // One KeepOn per tick, i.e. every second.
                SendKeepOn();
                // Events fire only when the state differs from the one last reported. This is the only
                // place OnDisconnect is raised.
                if (Connected != LastConnected)
                {
                    if (Connected)
                    {
                        if (OnConnect != null)
                            OnConnect(this, new EventArgs());
                    }
                    else
                    {
                        WriteLog("Device Reported Offline (Remote IP: " + m_LastIPConnected + ")", null, null);
                        m_LastIPConnected = "<none>";
                        if (OnDisconnect != null) OnDisconnect(this, new DisconnectEventArgs(ReasonType.SystemHungUp));
                    }
                }
            }
            finally
            {
                Inside = false;
            }
        }


        // Insert our own handler for disconnect
        private void AsyncSocket_OnDisconnect(object sender, DisconnectEventArgs e)
        {
            LastConnected = false;
            // For a server, Connected becomes false so the connect timer listens for the next
            // device.
            if (mType == SocketType.Server)
                mSocket = null;
        }

        private void AsyncSocket_OnConnectOngoingChanged(object sender, ConnectOngoingChangedEventArgs e)
        {
            // State follows the connect attempt: "CONNECTING..." while it runs, then the actual
            // connection state.
            if (e.IsOngoing)
                MyState = "CONNECTING...";
            else
            {
                if (Connected)
                    MyState = "CONNECTED";
                else
                    MyState = "DISCONNECTED";
            }
            if (OnStateChange != null)
                OnStateChange(this, new EventArgs());
        }
        // Insert our own handler for disconnect
        private void AsyncSocket_OnDisconnectOngoingChanged(object sender, DisconnectOngoingChangedEventArgs e)
        {
            if (e.IsOngoing)
                MyState = "DISCONNECTING...";
            else
            {
                if (Connected)
                    MyState = "CONNECTED";
                else
                    MyState = "DISCONNECTED";
            }
            if (OnStateChange != null)
                OnStateChange(this, new EventArgs());
        }

        #endregion

        #region Private data transmission methods


        /// <summary>
        /// Resets the socket statistics.
        /// </summary>
        public void ResetStatistics()
        {
            // Also called by the constructor, before any handler can subscribe.
            mUserBytesSent = 0;
            mTotalBytesSent = 0;
            mPacketsSent = 0;
            mUserBytesReceived = 0;
            mTotalBytesReceived = 0;
            mPacketsReceived = 0;
            mSessionsServed = 0;
            if (OnStatisticsUpdated != null)
                OnStatisticsUpdated(this, new EventArgs());
        }



        /// <summary>
        /// Callback function for asynchronous sending of a KeepOn message on a socket.
        /// This function is called when a transmission is complete. It completes the
        /// send and updates the statistics.
        /// </summary>
        /// <param name="ar"></param>
        public void SendCallbackKeepOn(IAsyncResult ar)
        {
#pragma warning disable CS0168 // variable declared but not used.
            try
            {
                Transaction aTransaction = ar.AsyncState as Transaction;
                // Uses the socket stored at send time, since mSocket may have been replaced or
                // cleared meanwhile.
                aTransaction.s.EndSend(ar);
                mUserBytesSent += aTransaction.UserBytes;
                mTotalBytesSent += aTransaction.TotalBytes;
                mPacketsSent++;
                if (OnStatisticsUpdated != null)
                    OnStatisticsUpdated(this, new EventArgs());

            }
            catch (Exception ex)
            {
                WriteLog("Exception on KeepOn-callback:", ex);
            }
#pragma warning restore CS0168
        }

        /// <summary>
        /// Callback function for asynchronous sending of a data buffer on a socket.
        /// This function is called when a transmission is complete. On success the
        /// OnDataSent event is fired with result OK; on failure the error is logged.
        /// </summary>
        /// <param name="ar"></param>
        public void SendCallback(IAsyncResult ar)
        {
#pragma warning disable CS0168 // variable declared but not used.
            try
            {
                Transaction aTransaction = ar.AsyncState as Transaction;
                aTransaction.s.EndSend(ar);
                // OnDataSent is raised only on success. A failed send is only logged, so its
                // handle never gets an event.
                if (OnDataSent != null)
                    OnDataSent(this, new DataSentEventArgs(aTransaction.TransHandle,
                        ReasonType.OK, aTransaction.UserBytes, aTransaction.TotalBytes));
            }
            catch (Exception ex)
            {
                WriteLog("Exception on Send-callback:", ex, ((Transaction)ar.AsyncState).s);
            }
#pragma warning restore CS0168
        }


        /// <summary>
        /// Callback function for completing a connection attempt.
        /// </summary>
        /// <param name="ar">an object that implements the IAsyncResult interface.
        /// The object holds the mSocket object the connection was made on in the
        /// AsyncState property.</param>
        private void ConnectCallback(IAsyncResult ar)
        {
#pragma warning disable CS0168 // variable declared but not used.
            Socket aSocket = null;
            try
            {
                aSocket = ar.AsyncState as Socket;
                try
                {
                    // A failed connect lands in the catch below. ConnectOngoing is still reset
                    // afterwards so the next tick retries.
                    aSocket.EndConnect(ar);
                }
                catch (SocketException SocEx)
                {
                    int anHErrorCode = SocEx.ErrorCode;
                    // Error code 10061 is left out of the logs; every other connect error is
                    // logged.
                    if (anHErrorCode != 10061)
                    {
                        WriteLog("Exception on Connect-callback:", SocEx, aSocket);
                        TextLog.WriteErrorLog("Socket error on EndConnect: " + SocEx.ErrorCode);
                    }
                    // A socket whose connect failed cannot connect again under Mono, so the next
                    // tick makes a new one.
                    mSocket = null;
                    aSocket.Close();
                }
                ConnectOngoing = false;
                if (OnConnectOngoingChanged != null)
                    OnConnectOngoingChanged(this, new ConnectOngoingChangedEventArgs(ConnectOngoing));
                if (Connected)
                {
                    if (OnConnect != null)
                        OnConnect(this, new EventArgs());     // let it be known
                }
            }
            catch (Exception ex)
            {
                WriteLog("Exception on Connect-callback(2):", ex, aSocket);
            }
            // Cleared on every path so the connect timer can run again.
            ConnectActive = false;
#pragma warning restore CS0168
        }

        private void WriteLog(string logString, Exception ex = null, Socket sock = null)
        {
            m_Log.WriteToLog(logString + " " + GetSocketExcptionDetails(ex, sock), true, LogLevel.Normal);
        }

        #endregion

        #region Receiving thread methods

        /// <summary>
        /// This is the background receiving thread. While connected it reads the available
        /// data from the socket with Receive, collects it in a buffer and passes complete
        /// packets (IdenticalChunks mode) or all received bytes (Raw mode) on to
        /// HandleDataReceived. While not connected it resets the buffer and sleeps.
        /// </summary>
        private void ReceivingThread()
        {

#pragma warning disable CS0168 // variable declared but not used.
            try
            {

                // Collects bytes until a packet is complete. Its size equals the largest length a
                // short header can hold.
                byte[] aDataArray = new byte[short.MaxValue];
                // Each Receive reads at most 1000 bytes.
                byte[] NewDataArray = new byte[1000];
                int RxCount = 0;
                short aPacketSize = 0;
                while (!Disposed)
                {
                    if (Connected)
                    {
                        // wait for data to become available:
                        int numReadBytes = 0;
                        do
                        {
                            //Receive the new data here...
                            try
                            {
                                // Never reads past the free space left in aDataArray.
                                numReadBytes = mSocket.Receive(NewDataArray, 0,
                                    Math.Min(NewDataArray.Length, aDataArray.Length - RxCount), SocketFlags.None);
                                // A read of 0 bytes without an error means the peer has closed the
                                // connection; closing this end ends the wait below.
                                if (numReadBytes == 0)
                                    mSocket.Close();
                            }
                            catch (SocketException se)
                            {
                                if (!mSocket.Connected)
                                {
                                    //for some reason we aren't connected now.
                                    // whether or not numReadBytes is ZERo doesn't matter. We EXPECT this in this error!!!
                                    WriteLog("Exception on Receiving thread:", se, mSocket);
                                }
                                // A receive timeout ends up here, and the loop retries while the
                                // socket stays connected.
                                numReadBytes = 0;
                            }
                        }
                        while ((numReadBytes == 0) && mSocket.Connected);
                        //ok...now we either have data or the socket is
                        // no longer connected. If connected is false, the socket
                        // is closed and released.

                        //It's important to note. If the mSocket is disconnected, then numReadBytes wwill return zero.
                        if (!mSocket.Connected)
                        {
                            // Closing and dropping the socket makes Connected false, so the next
                            // loop round resets the buffer.
                            try { mSocket.Close(); }
                            catch { }
                            if (mSocket != null)
                                mSocket = null;
                        }
                        // Bytes read before the connection was lost are still processed.
                        for (int i = 0; i < numReadBytes; i++)
                        {
                            aDataArray[RxCount + i] = NewDataArray[i];
                        }

                        RxCount += numReadBytes;
                        if (myMode == SocketMode.IdenticalChunks)
                        {
                            // = chunk mode: format is [length][length][type]<block of data>

                            if (RxCount > 2)
                                aPacketSize = (short)(aDataArray[0] + aDataArray[1] * 256);
                            // Packets are cut while the buffer holds a full header and at least
                            // aPacketSize bytes. A length below 3 cannot frame a packet.
                            while ((RxCount > 2) && (RxCount >= aPacketSize))
                            {
                                if (aPacketSize < 3)
                                {
                                    // the length field cannot describe a packet: the stream is out of sync
                                    WriteLog("Packet out of sync on Receiving thread:", null, mSocket);
                                    if (mSocket != null)
                                    {
                                        try { mSocket.Close(); }
                                        catch { }
                                        mSocket = null;
                                    }
                                    // The connection is dropped and the buffer discarded. The
                                    // thread then waits for a new connection.
                                    RxCount = 0;
                                    aPacketSize = 0;
                                    break;
                                }
                                else
                                {
                                    PacketType aType = (PacketType)aDataArray[2];
                                    // KeepOn packets have length 3 and so give an empty payload.
                                    byte[] aRxData = new byte[aPacketSize - 3];
                                    for (int i = 3; i < aPacketSize; i++)
                                    {
                                        aRxData[i - 3] = aDataArray[i];
                                    }
                                    // Moves leftover bytes to the front. Example: RxCount 10 with
                                    // an 8-byte packet leaves 2 bytes, which wait until a third
                                    // byte completes the header.
                                    for (int i = aPacketSize; i < RxCount; i++)
                                    {
                                        aDataArray[i - aPacketSize] = aDataArray[i];
                                    }
                                    // true: the packet is handed to the pool if it has a free
                                    // thread.
                                    HandleDataReceived(true, aType, aRxData);
                                    aRxData = null;
                                    RxCount -= aPacketSize;
                                    if (RxCount > 2)
                                        aPacketSize = (short)(aDataArray[0] + aDataArray[1] * 256);
                                }
                            }// while((rxcount > 2) && (rxcount >= aPacketSize))
                        }  // if Identical
                        else
                        {       // raw mode
                            // Raw mode passes on everything received in one go and empties the
                            // buffer.
                            byte[] aRxData = new byte[RxCount];
                            for (int i = 0; i < RxCount; i++)
                            {
                                aRxData[i] = aDataArray[i];
                            }
                            HandleDataReceived(true, PacketType.Data, aRxData);
                            aRxData = null;
                            RxCount = 0;
                        }  //else (raw mode)

                    }   // if connected
                    else
                    {
                        // Partial data from the old connection is discarded so it is never joined
                        // with a new one. The thread polls every 500 ms.
                        aPacketSize = 0;
                        RxCount = 0;
                        Thread.Sleep(500);
                    }
                }   // while(!Disposed)
            }
            catch (Exception)
            {
            }
#pragma warning restore CS0168
        }


        /// <summary>
        /// Raises OnDataReceived for Data packets and OnKeepOnReceived for any other type. With
        /// createThread set and a free pool thread the event is raised on the pool; otherwise it
        /// runs on the calling thread, so a full pool makes the receiving thread wait for the
        /// handlers.
        /// </summary>
        internal void HandleDataReceived(bool createThread, PacketType aType, byte[] RxData)
        {

            if (createThread && (m_DataReceivedThreadPool.NoOfThreads < m_DataReceivedThreadPool.MaxThreads))
            {
                HandleDataReceivedElement element = new HandleDataReceivedElement(this, aType, RxData);
                m_DataReceivedThreadPool.Start(element);
            }
            else
            {
                if (aType == PacketType.Data)
                {
                    if (OnDataReceived != null)
                        OnDataReceived(this, new DataReceivedEventArgs(RxData));
                }
                else
                {
                    if (OnKeepOnReceived != null)
                        OnKeepOnReceived(this, new EventArgs());
                }
            }
        }

        #endregion

        /// <summary>
        /// Size of the pool used to raise receive events. When every thread is busy, events run on
        /// the receiving thread.
        /// </summary>
        public int MaxThreads
        {
            get
            {
                return m_DataReceivedThreadPool.MaxThreads;
            }
            set
            {
                m_DataReceivedThreadPool.MaxThreads = value;
            }
        }


        #region IDisposable Members

        /// <summary>
        /// Releases the resources of the socket.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Implements IDisposable to release resources
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set first so ReceivingThread leaves its loop.
                m_Disposed = true;

                // dispose all managed resources
                ConnectTimer.Enabled = false;
                MonitorTimer.Enabled = false;
                if (RxThread != null)
                {
                    if (RxThread.IsAlive)
                    {
                        // A thread cannot abort itself here. When Dispose runs on the receiving
                        // thread, that thread exits through m_Disposed instead.
                        if (RxThread != Thread.CurrentThread)
                            RxThread.Abort();
                    }
                }
                if (ListenSocket != null)
                {
                    ListenSocket.Close();
                }
                if (mSocket != null)
                {
                    mSocket.Close();
                }

            }
        }
        #endregion

        /// <summary>
        /// Holds the information about one transmission.
        /// </summary>
        private class Transaction
        {
            /// <summary>
            /// Socket the send was started on.
            /// </summary>
            public Socket s;
            public long TransHandle;
            /// <summary>
            /// Payload bytes only. TotalBytes also includes the 3-byte header in IdenticalChunks
            /// mode.
            /// </summary>
            public int UserBytes;
            public int TotalBytes;

            /// <summary>
            /// Shared by all sockets. Handles start at 1 so that 0 can mean failure in SendData.
            /// </summary>
            private static long NextHandle = 1L;

            public Transaction(Socket aSocket, int NoOfUserBytes, int NoOfTotalBytes)
            {
                s = aSocket;
                UserBytes = NoOfUserBytes;
                TotalBytes = NoOfTotalBytes;
                TransHandle = NextHandle;
                NextHandle++;
            }
        }


    }
}
