using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using SELTEVIA.Util.Logging;

namespace GALDALOR.Interface.Valreren.Client.Application
{
	/// <summary>
	/// Starts and stops the in-process data reading and data handling.
	/// </summary>
	public class ApplicationController : Component
	{
		//
		// Private data.
		//

		private readonly SynchronizationContext m_syncContext;
		private readonly object m_syncRoot;
		private readonly ILog m_log;

		private ApplicationState m_state;

        private DataServiceReader m_dataServiceReader;
        private DataHandler m_dataHandler;

		private IContainer components = null;



		#region Constructors and Destructor

		/// <summary>
		/// Constructs an instance of ApplicationController.
		/// </summary>
		public ApplicationController()
			: this(null)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructs an instance of ApplicationController.
		/// </summary>
		/// <param name="container">Container to add the component to, or null.</param>
		public ApplicationController(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}

			InitializeComponent();

			// Captures the creating thread's context, which is the UI thread when the form builds
			// this component, so the events posted below run there. Without one, the default
			// context posts to thread-pool threads, and handlers must not touch controls directly.
			m_syncContext = SynchronizationContext.Current;
			if (m_syncContext == null)
			{
				m_syncContext = new SynchronizationContext();
			}

			m_syncRoot = new object();
			m_log = LogManager.GetLogger(this);

			m_state = ApplicationState.Stopped;
		}

		/// <summary>
		/// Releases the resources used by the ApplicationController component.
		/// </summary>
		/// <param name="disposing">True if disposing; otherwise false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		/// <summary>
		/// Creates the component container.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#endregion



		#region Public properties

		/// <summary>
		/// Current state of the application.
		/// </summary>
		public ApplicationState State
		{
			get
			{
				lock (m_syncRoot)
				{
					return m_state;
				}
			}
		}

		/// <summary>
		/// Indicates whether the Start method can be called.
		/// </summary>
		public bool CanStart
		{
			get
			{
				return (State == ApplicationState.Stopped);
			}
		}

		/// <summary>
		/// Indicates whether the Stop method can be called.
		/// </summary>
		public bool CanStop
		{
			get
			{
				return (State == ApplicationState.Started);
			}
		}

		#endregion



		#region Public event handling

		/// <summary>
		/// Raised when the application state has changed.
		/// </summary>
		public event EventHandler StateChanged;

		/// <summary>
		/// Raised when an asynchronous start has completed.
		/// </summary>
		public event EventHandler<AsyncCompletedEventArgs> StartCompleted;

		/// <summary>
		/// Raised when an asynchronous stop has completed.
		/// </summary>
		public event EventHandler<AsyncCompletedEventArgs> StopCompleted;

		#endregion



		#region Public methods

		/// <summary>
		/// Starts the data handler and the data service reader.
		/// </summary>
		public void Start()
		{
			// Changes the current directory of the whole process. From here on, relative paths,
			// including the form's LogNow.txt, resolve against the assembly folder.
			string startDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			Environment.CurrentDirectory = startDir;

			// The state check and the move to Starting happen under one lock, so of two concurrent
			// starts only one proceeds. The other throws, and StartAsync reports that through
			// StartCompleted.
			lock (m_syncRoot)
			{
				if (m_state != ApplicationState.Stopped)
				{
					throw new InvalidOperationException(string.Format("Cannot start in state is {0}.", m_state));
				}

				m_state = ApplicationState.Starting;
			}
			RaiseStateChanged();

			try
			{
				// Both objects are created on the first start and reused on every later start.
				if (m_dataHandler == null)
				{
                    m_dataHandler = new DataHandler();
				}

				if (m_dataServiceReader == null)
				{
					m_dataServiceReader = new DataServiceReader();
				}

				// The handler starts before the reader, and StopManagers stops them in reverse
				// order.
				m_dataHandler.StartService();
				m_dataServiceReader.StartService();

				m_state = ApplicationState.Started;
				RaiseStateChanged();
			}
			catch (Exception ex)
			{
				// StopManagers logs and swallows its own errors, so the exception rethrown below
				// is always the start failure.
				StopManagers();

				m_state = ApplicationState.Stopped;
				RaiseStateChanged();

				m_log.Error("An error occured starting the application.", ex);

				throw;
			}
		}

		/// <summary>
		/// Starts the application on a background thread.
		/// </summary>
		/// <param name="userState">State passed on to the StartCompleted event.</param>
		public void StartAsync(object userState)
		{
			// BeginInvoke runs Start on a thread-pool thread, and StartCallback runs on that
			// thread when it finishes.
			Action asyncAction = this.Start;
			asyncAction.BeginInvoke(this.StartCallback, userState);
		}



		/// <summary>
		/// Stops the data service reader and the data handler.
		/// </summary>
		public void Stop()
		{
			lock (m_syncRoot)
			{
				// Stopping in any state other than Started is a silent no-op, so StopCompleted
				// then reports success.
				if (m_state != ApplicationState.Started)
				{
					return;
				}
				m_state = ApplicationState.Stopping;
			}
			RaiseStateChanged();

			StopManagers();

			m_state = ApplicationState.Stopped;
			RaiseStateChanged();
		}

		/// <summary>
		/// Stops the data service reader and the data handler, logging any error.
		/// </summary>
		private void StopManagers()
		{
			try
			{
                // Errors are logged, not rethrown, so Stop always ends in Stopped.
                m_dataServiceReader.StopService();
                m_dataHandler.StopService();
			}
			catch (Exception ex)
			{
				m_log.Error("An error occurred stopping the Import Manager.", ex);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Stops the application on a background thread.
		/// </summary>
		/// <param name="userState">State passed on to the StopCompleted event.</param>
		public void StopAsync(object userState)
		{
			Action asyncAction = this.Stop;
			asyncAction.BeginInvoke(this.StopCallback, userState);
		}

		#endregion



		#region Callbacks

		/// <summary>
		/// Completes an asynchronous start and raises StartCompleted.
		/// </summary>
		/// <param name="asyncResult">Result of the asynchronous call.</param>
		private void StartCallback(IAsyncResult asyncResult)
		{
			Exception error = null;

			try
			{
				// EndInvoke rethrows any exception from Start, and it becomes the Error of
				// StartCompleted.
				var asyncAction = (Action)((AsyncResult)asyncResult).AsyncDelegate;
				asyncAction.EndInvoke(asyncResult);
			}
			catch (Exception ex)
			{
				error = ex;
			}

			// asyncResult.AsyncState is the userState given to StartAsync, handed back unchanged
			// in the event args.
			m_syncContext.Post(delegate(object userState)
			                   	{
			                   		if (this.StartCompleted != null)
			                   		{
			                   			this.StartCompleted(this, new AsyncCompletedEventArgs(error, false, userState));
			                   		}
			                   	}, asyncResult.AsyncState);
		}

		/// <summary>
		/// Completes an asynchronous stop and raises StopCompleted.
		/// </summary>
		/// <param name="asyncResult">Result of the asynchronous call.</param>
		private void StopCallback(IAsyncResult asyncResult)
		{
			Exception error = null;

			try
			{
				var asyncAction = (Action)((AsyncResult)asyncResult).AsyncDelegate;
				asyncAction.EndInvoke(asyncResult);
			}
			catch (Exception ex)
			{
				error = ex;
			}

			m_syncContext.Post(delegate(object userState)
			                   	{
			                   		if (this.StopCompleted != null)
			                   		{
			                   			this.StopCompleted(this, new AsyncCompletedEventArgs(error, false, userState));
			                   		}
			                   	}, asyncResult.AsyncState);
		}

		#endregion



		#region Private helper methods

		/// <summary>
		/// Raises the StateChanged event on the synchronization context.
		/// </summary>
		private void RaiseStateChanged()
		{
			// Post is asynchronous, so a handler may run after the state has moved on. Handlers
			// read State when they run rather than relying on this event's timing.
			m_syncContext.Post(state =>
			                   	{
			                   		if (StateChanged != null)
			                   		{
			                   			StateChanged(this, EventArgs.Empty);
			                   		}
			                   	}, null);
		}

		#endregion
	}
}
