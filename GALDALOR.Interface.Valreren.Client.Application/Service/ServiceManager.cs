using System;
using System.ServiceProcess;
using System.ComponentModel;
using System.Threading;
using System.Configuration.Install;
using System.Reflection;

namespace GALDALOR.Interface.Valreren.Client.Application.Service
{
    /// <summary>
    /// Offers an interface for managing a service.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Provides methods for retrieving and modifying the status of a service.
    /// Modifying the status of a service involves sending asynchronous commands to
    /// the underlying service controller.  Consequently, the status of the service
    /// may not be immediately available from the <see cref="ServiceController.Status"/>
    /// property.  
    /// </para>
    /// <para>
    /// To detect changes in the status of the service, the <see cref="StateChanged"/>
    /// event may be subscribed to.  The events are always published on the
    /// main thread captured by the <see cref="ServiceManager"/> component.
    /// </para>
    /// <para>
    /// When using a ServiceManager within a user interface that is subscribed to events
    /// to track the status of the service, the <see cref="StateChanged"/>
    /// events will be delivered safely using the UI message pump. This is important
    /// when Windows Forms or Windows Presentation Foundation components are to receive the events.
    /// </para>
    /// </remarks>
    public class ServiceManager : System.ComponentModel.Component
    {
        private readonly SynchronizationContext m_syncContext;
        private readonly object m_syncRoot;
        private readonly string m_serviceName;
        private readonly Timer m_timer;

        private ServiceController m_sc;
        private States m_state;

        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Disposes resources used by this component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) m_timer.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Defines the delegate used to handle <see cref="StateChanged"/> events.
        /// </summary>
        public delegate void StateChangedEventHandler(States state);

        /// <summary>
        /// Defines the possible states that the service may be in.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// The service is not currently installed.
            /// </summary>
            NotInstalled,
            /// <summary>
            /// The service is installed and currently stopped.
            /// </summary>
            Stopped,
            /// <summary>
            /// The service is commencing a transition to the <see cref="Started"/> state.
            /// </summary>
            Starting,
            /// <summary>
            /// The service is installed and started.
            /// </summary>
            Started,
            /// <summary>
            /// The service is commencing a transition to the <see cref="Stopped"/> state.
            /// </summary>
            Stopping,
            /// <summary>
            /// The service state is not known, possibly due to a control error.
            /// </summary>
            Unknown,
            /// <summary>
            /// The service is commencing an uninstall and is applying underlying
            /// commands to its old <see cref="ServiceController"/> instance before discarding it.
            /// </summary>
            Uninstalling,
            /// <summary>
            /// The service is commencing an install and is applying underlying
            /// commands to its new <see cref="ServiceController"/> instance.
            /// </summary>
            Installing,
        }

        /// <summary>
        /// Event is fired on the context of the thread for the main thread for this
        /// instance. This event is fired when the state of the service has changed.
        /// </summary>
        public event StateChangedEventHandler StateChanged;
        /// <summary>
        /// Event raised when the service has completed a <see cref="StartAsync"/>
        /// operation.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> StartCompleted;
        /// <summary>
        /// Event raised when the service has completed a <see cref="StopAsync"/>
        /// operation.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> StopCompleted;
        /// <summary>
        /// Event raised when the service has completed an <see cref="InstallAsync"/>
        /// operation.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> InstallCompleted;
        /// <summary>
        /// Event raised when the service has completed an <see cref="UninstallAsync"/>
        /// operation.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> UninstallCompleted;
        /// <summary>
        /// Instantiates a new instance of the <see cref="ServiceManager"/> class.
        /// </summary>
        public ServiceManager()
            : this(null)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="ServiceManager"/> class.
        /// </summary>
        /// <param name="container">
        /// Container that the service manager component will be nested within.
        /// </param>
        public ServiceManager(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }

            InitializeComponent();

            // Captures the constructing thread's context so events are delivered there. With no
            // current context, a plain SynchronizationContext is used, whose Send runs the
            // callback directly on the calling pool thread.
            m_syncContext = SynchronizationContext.Current;
            if (m_syncContext == null)
            {
                m_syncContext = new SynchronizationContext();
            }

            m_syncRoot = new object();
            // The name is read from a Service instance, whose constructor sets it last, so it
            // matches the name the installer registers. Constructing that Service also constructs
            // its ApplicationController.
            m_serviceName = new GALDALOR.Interface.Valreren.Client.Application.Service.Service().ServiceName;
            // The timer is created unarmed. It is only started after m_sc and m_state are set, so
            // a refresh cannot run against a half-built instance.
            m_timer = new Timer(new TimerCallback(RefreshTimerCallback));

            try
            {
                ServiceController sc;
                // If no installed service matches, m_sc stays null and m_state keeps its default
                // value, NotInstalled, the first enum member.
                ServiceController[] scList = GetServices();
                for (int i = 0; i < scList.Length; i++)
                {
                    sc = scList[i];
                    if (sc.ServiceName.Equals(m_serviceName))
                    {
                        m_sc = sc;
                        m_state = GetStatus(m_sc.Status);
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while enumerating or reading status leaves the state Unknown. If
                // m_sc is still null, the refresh timer searches again.
                m_state = States.Unknown;
            }
            // Refresh every 5000 ms, with the first tick 5 s after construction.
            m_timer.Change(5000, 5000);
        }

        /// <summary>
        /// Returns the current state of the managed service
        /// </summary>
        [Browsable(false)]
        public States State
        {
            // Reads and writes share the lock used by the check-and-transition blocks in Start,
            // Stop, Install and Uninstall.
            get { lock (m_syncRoot) { return m_state; } }
            private set { lock (m_syncRoot) { m_state = value; } }
        }
        [Browsable(false)]
        public bool IsInstalled
        {
            get { return State != States.NotInstalled; }
        }
        [Browsable(false)]
        public bool CanStart
        {
            // The Can* properties mirror the guards in the operations, but the state may change
            // before the call, so the operation can still throw InvalidOperationException.
            get { return State == States.Stopped; }
        }
        [Browsable(false)]
        public bool CanStop
        {
            get { return State == States.Started; }
        }
        [Browsable(false)]
        public bool CanInstall
        {
            get { return State == States.NotInstalled; }
        }
        [Browsable(false)]
        public bool CanUninstall
        {
            get { return State == States.Stopped; }
        }
        /// <summary>
        /// Starts the service synchronously.
        /// </summary>
        /// <remarks>
        /// This method will post the command to start the service and wait for the
        /// status of the service to enter the <see cref="States.Started"/> state.
        /// Corrupted services, or services with a slow startup time may generate
        /// timeouts.
        /// </remarks>
        public void Start()
        {
            // The check and the move to Starting happen under one lock, so of two concurrent calls
            // only one passes. The other sees Starting and throws.
            lock (m_syncRoot)
            {
                if (m_state != States.Stopped) throw new InvalidOperationException(string.Format("Cannot start service in state {0}.", m_state));
                m_state = States.Starting;
            }
            // Raised outside the lock: Send blocks until the handler finishes on the captured
            // thread, and a handler reading State needs the lock.
            RaiseStateChangedEvent();

            try
            {
                m_sc.Start();

                // Polls every 500 ms. StartPending keeps waiting with no limit and Running ends
                // the wait. Any other status is tolerated until the counter passes 30, so the 32nd
                // such poll (about 15.5 s of sleeping) throws.
                int timeout = 0;
                bool waiting;
                ServiceControllerStatus scStatus;
                do
                {
                    lock (m_syncRoot) { m_sc.Refresh(); scStatus = m_sc.Status; }
                    switch (scStatus)
                    {
                        case ServiceControllerStatus.StartPending: waiting = true; break;
                        case ServiceControllerStatus.Running: waiting = false; break;
                        case ServiceControllerStatus.StopPending:
                        default: if (timeout++ > 30) throw new Exception(string.Format("Service entered {0} status during start.", scStatus)); waiting = true; break;
                    }
                    if (waiting) Thread.Sleep(500);
                } while (waiting);

                State = States.Started;
                RaiseStateChangedEvent();
            }
            catch (Exception err)
            {
                // Any failure, including the counter limit, reverts to Stopped and rethrows to the
                // caller or to StartWorker.
                State = States.Stopped;
                RaiseStateChangedEvent();
                throw err;
            }
        }

        /// <summary>
        /// Starts the service asynchronously.
        /// </summary>
        /// <param name="userState">The state object to be captured and then dispatched through
        /// the <see cref="StartCompleted"/> event.</param>
        /// <remarks>
        /// See <see cref="Start"/> for possible exceptions and other limitations.
        /// </remarks>
        public void StartAsync(object userState)
        {
            // Runs Start on a pool thread, so guard failures reach the caller only through
            // StartCompleted's Error, not as a thrown exception.
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartWorker), userState);
        }

        private void StartWorker(object userState)
        {
            Exception err = null;
            try { Start(); }
            catch (Exception e) { err = e; }
            // The completion event is sent on the captured context and the worker blocks until
            // handlers return. Cancelled is always false.
            m_syncContext.Send((s) =>
            {
                if (StartCompleted != null) StartCompleted(this, new AsyncCompletedEventArgs(err, false, userState));
            }, null);
        }

        /// <summary>
        /// Stops the service synchronously.
        /// </summary>
        /// <remarks>
        /// This method will post the command to stop the service and wait for the
        /// status of the service to enter the <see cref="States.Stopped"/> state.
        /// </remarks>
        public void Stop()
        {
            lock (m_syncRoot)
            {
                // Only Started may be stopped. The check and the move to Stopping are one locked
                // step, as in Start.
                if (m_state != States.Started) throw new InvalidOperationException(string.Format("Cannot stop managed service in state {0}.", m_state));
                m_state = States.Stopping;
            }
            RaiseStateChangedEvent();

            try
            {
                m_sc.Stop();

                bool waiting;
                ServiceControllerStatus scStatus;
                do
                {
                    lock (m_syncRoot) { m_sc.Refresh(); scStatus = m_sc.Status; }
                    switch (scStatus)
                    {
                        // Running still counts as waiting because the stop request may not be
                        // reflected yet. There is no poll limit here, unlike Start.
                        case ServiceControllerStatus.StopPending:
                        case ServiceControllerStatus.Running:
                            waiting = true;
                            break;
                        case ServiceControllerStatus.Stopped:
                            waiting = false;
                            break;
                        // A start-pending or any other status during stop fails at once.
                        case ServiceControllerStatus.StartPending:
                        default:
                            throw new Exception(string.Format("Service entered {0} status during stop.", scStatus));
                    }
                    if (waiting) Thread.Sleep(500);
                } while (waiting);

                State = States.Stopped;
                RaiseStateChangedEvent();
            }
            catch (Exception err)
            {
                // On failure the state reverts to Started whatever the service reports. The
                // refresh timer reconciles it on a later tick.
                State = States.Started;
                RaiseStateChangedEvent();
                throw err;
            }
        }

        /// <summary>
        /// Stops the service asynchronously.
        /// </summary>
        /// <param name="userState">The state object to be captured and then dispatched through
        /// the <see cref="StopCompleted"/> event.</param>
        /// <remarks>
        /// See <see cref="Stop"/> for possible exceptions and other limitations.
        /// </remarks>
        public void StopAsync(object userState)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(StopWorker), userState);
        }

        private void StopWorker(object userState)
        {
            Exception err = null;
            try { Stop(); }
            catch (Exception e) { err = e; }
            m_syncContext.Send((s) =>
            {
                if (StopCompleted != null) StopCompleted(this, new AsyncCompletedEventArgs(err, false, userState));
            }, null);
        }

        /// <summary>
        /// Installs the service synchronously.
        /// </summary>
        public void Install()
        {
            lock (m_syncRoot)
            {
                if (m_state != States.NotInstalled) throw new InvalidOperationException(string.Format("Cannot install managed service in state {0}.", m_state));
                m_state = States.Installing;
            }
            RaiseStateChangedEvent();

            try
            {
                // Runs the installers of this assembly, i.e. the Installer class, which also
                // starts the service after registering it.
                AssemblyInstaller ai = new AssemblyInstaller();
                ai.UseNewContext = true;
                ai.Assembly = Assembly.GetExecutingAssembly();
                ai.Install(null);

                // The lookup and the update of m_sc and m_state are one locked step, so a refresh
                // tick cannot see a new controller with an old state.
                lock (m_syncRoot)
                {
                    // Starts at Unknown, so if the new service is not found, the state is Unknown
                    // rather than NotInstalled. A found service may already be Starting or
                    // Started.
                    m_state = States.Unknown;
                    ServiceController[] scList = GetServices();
                    ServiceController sc;
                    for(int i = 0; i < scList.Length; i++)
                    {
                        sc = scList[i];
                        Console.Out.WriteLine("Service name: " + sc.ServiceName);
                        if (sc.ServiceName.Equals(m_serviceName))
                        {
                            m_sc = sc;
                            m_state = GetStatus(m_sc.Status);
                            break;
                        }
                    }
                }
                RaiseStateChangedEvent();
            }
            catch (Exception err)
            {
                // A failed install leaves Unknown, not NotInstalled, so CanInstall is false until
                // a refresh settles the real state.
                State = States.Unknown;
                RaiseStateChangedEvent();
                throw err;
            }
        }

        /// <summary>
        /// Installs the service asynchronously.
        /// </summary>
        /// <param name="userState">The state object to be captured and then dispatched through
        /// the <see cref="InstallCompleted"/> event.</param>
        public void InstallAsync(object userState)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(InstallWorker), userState);
        }

        private void InstallWorker(object userState)
        {
            Exception err = null;
            try { Install(); }
            catch (Exception e) { err = e; }
            m_syncContext.Send((s) =>
            {
                if (InstallCompleted != null) InstallCompleted(this, new AsyncCompletedEventArgs(err, false, userState));
            }, null);
        }

        /// <summary>
        /// Uninstalls the service synchronously.
        /// </summary>
        public void Uninstall()
        {
            lock (m_syncRoot)
            {
                // Only a Stopped service can be uninstalled.
                if (m_state != States.Stopped) throw new InvalidOperationException(string.Format("Cannot uninstall managed service in state {0}.", m_state));
                m_state = States.Uninstalling;
            }
            RaiseStateChangedEvent();

            try
            {
                AssemblyInstaller ai = new AssemblyInstaller();
                ai.UseNewContext = true;
                ai.Assembly = Assembly.GetExecutingAssembly();
                // The Installer's BeforeUninstall handler stops the service and removes the
                // integration before the registration is removed.
                ai.Uninstall(null);

                // Dropping the controller makes the refresh timer search by name again instead of
                // refreshing a removed service.
                lock (m_syncRoot) { m_sc = null; }
                m_state = States.NotInstalled;
                RaiseStateChangedEvent();
            }
            catch (Exception err)
            {
                // On failure the state reverts to Stopped, the state Uninstall started from.
                m_state = States.Stopped;
                RaiseStateChangedEvent();
                throw err;
            }
        }

        /// <summary>
        /// Uninstalls the service asynchronously.
        /// </summary>
        /// <param name="userState">The state object to be captured and then dispatched through
        /// the <see cref="UninstallCompleted"/> event.</param>
        public void UninstallAsync(object userState)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(UninstallWorker), userState);
        }

        private void UninstallWorker(object userState)
        {
            Exception err = null;
            try { Uninstall(); }
            catch (Exception e) { err = e; }
            m_syncContext.Send((s) =>
            {
                if (UninstallCompleted != null) UninstallCompleted(this, new AsyncCompletedEventArgs(err, false, userState));
            }, null);
        }

        /// <summary>
        /// Send blocks the caller until handlers finish. Never call this while holding m_syncRoot,
        /// because the handler runs on another thread and reads State. Handlers get State as it is
        /// when the callback runs, which may be newer than the change that raised it.
        /// </summary>
        private void RaiseStateChangedEvent()
        {
            m_syncContext.Send((s) =>
            {
                if (StateChanged != null) StateChanged(State);
            }, null);
        }
        
        /// <summary>
        /// The installed Windows services. Where the platform has no service control manager
        /// (Mono throws NotImplementedException), no service is installed.
        /// </summary>
        private static ServiceController[] GetServices()
        {
            try
            {
                return ServiceController.GetServices();
            }
            catch (NotImplementedException)
            {
                return new ServiceController[0];
            }
        }

        /// <summary>
        /// Timer callbacks run on pool threads and may overlap. TryEnter with a 1000 ms limit skips
        /// this tick instead of queuing behind an operation holding the lock.
        /// </summary>
        private void RefreshTimerCallback(object timerState)
        {
            bool lockTaken = false;
            try
            {
                try
                {
                    if (System.Threading.Monitor.TryEnter(m_syncRoot, 1000))
                    {
                        lockTaken = true;
                        switch (m_state)
                        {
                            // No refresh during install or uninstall, since those operations set
                            // the final state themselves.
                            case States.Installing:
                            case States.Uninstalling: return;
                        }
                        States state = m_state;

                        // Re-searches when no controller is held: nothing was found at
                        // construction, after uninstall, or after an InvalidOperationException
                        // below.
                        if (m_sc == null)
                        {
                            ServiceController sc;
                            ServiceController[] scList = GetServices();
                            for (int i = 0; i < scList.Length; i++)
                            {
                                sc = scList[i];
                                if (sc.ServiceName.Equals(m_serviceName))
                                {
                                    m_sc = sc;
                                    state = GetStatus(m_sc.Status);
                                    break;
                                }
                            }
                        }

                        if (m_sc != null)
                        {
                            // Refresh discards the controller's cached status so GetStatus sees
                            // the service's current status.
                            m_sc.Refresh();
                            state = GetStatus(m_sc.Status);
                        }
                        else
                        {
                            state = States.NotInstalled;
                        }

                        if (m_state != state)
                        {
                            m_state = state;
                            // The lock is released before raising the event, for the same reason
                            // as in the operations. Clearing the flag keeps finally from exiting a
                            // second time.
                            System.Threading.Monitor.Exit(m_syncRoot);
                            lockTaken = false;
                            RaiseStateChangedEvent();
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    // ServiceController throws InvalidOperationException when the named service no
                    // longer exists. The state is set to NotInstalled and the controller dropped,
                    // so the next tick searches again.
                    if (lockTaken)
                    {
                        m_state = States.NotInstalled;
                        m_sc = null;
                        System.Threading.Monitor.Exit(m_syncRoot);
                        lockTaken = false;
                        RaiseStateChangedEvent();
                    }
                }
                catch (Exception) {}
            }
            finally
            {
                // Releases only if still held. Paths that already exited cleared the flag.
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_syncRoot);
                }
            }
        }

        /// <summary>
        /// Paused, PausePending and ContinuePending map to Unknown, which none of the Can*
        /// properties accept.
        /// </summary>
        private States GetStatus(ServiceControllerStatus status)
        {
            switch (status)
            {
                case ServiceControllerStatus.StartPending:
                    return States.Starting;
                case ServiceControllerStatus.Running:
                    return States.Started;
                case ServiceControllerStatus.Stopped: 
                    return States.Stopped;
                case ServiceControllerStatus.StopPending: 
                    return States.Stopping;
                default:
                    return States.Unknown;
            }
        }
    }
}
