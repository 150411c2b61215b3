/*
 * Wraps SQL Server discovery and connection queries. Each query has a synchronous form and an
 * Async form that runs it through delegate BeginInvoke and reports the outcome through an event.
 * Every callback gets the originating delegate back from the AsyncResult and calls EndInvoke to
 * collect the result or the thrown exception. It then raises the matching event with that
 * exception, a cancelled flag of false, the caller's userState and the result. The events are
 * raised on the worker thread that ran the call, not on the caller's thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using SELTEVIA.Util.EventArgs;
using SELTEVIA.Util.Logging;

namespace GALDALOR.Interface.Util.SqlServer
{
	/// <summary>
	/// Provides help functions for dealing with SQL Servers
	/// </summary>
	public sealed class SqlServerHelper
	{
		#region Delegates
		/// <summary>
		/// These signatures match the synchronous methods, so BeginInvoke and EndInvoke can wrap
		/// them directly.
		/// </summary>
		private delegate IList<BasicSqlServerInfo> EnumerateServersDelegate();
		private delegate SqlServerVersion GetServerVersionDelegate(string connectionString);
		private delegate DetailedSqlServerInfo GetDetailedServerInfoDelegate(string connectionString);
		#endregion

		#region Fields
		private readonly ILog m_log;
		#endregion

		#region Events
		/// <summary>
		/// Event that is raised when SQL server enumeration has completed
		/// </summary>
		public event EventHandler<AsyncCompletedEventArgsEx<IList<BasicSqlServerInfo>>> EnumerateServersCompleted = null;
		/// <summary>
		/// Raised when the GetServerVersionAsync has completed
		/// </summary>
		public event EventHandler<AsyncCompletedEventArgsEx<SqlServerVersion>> GetServerVersionCompleted = null;
		/// <summary>
		/// Raised when the GetDetailedServerInformationAsync method has completed
		/// </summary>
		public event EventHandler<AsyncCompletedEventArgsEx<DetailedSqlServerInfo>> GetDetailedServerInfoCompleted = null;
		#endregion

		#region Construction
		/// <summary>
		/// Constructor
		/// </summary>
		public SqlServerHelper()
		{
			m_log = LogManager.GetLogger(this);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Enumerates SQL servers visible on the network
		/// </summary>
		public IList<BasicSqlServerInfo> EnumerateServers()
		{
			List<BasicSqlServerInfo> result = new List<BasicSqlServerInfo>();
			try
			{
				// GetDataSources searches the network and returns one row per instance it finds.
				DataTable serverTable = SqlDataSourceEnumerator.Instance.GetDataSources();
				DataRow row;
				BasicSqlServerInfo serverInfo;
				foreach (var item in serverTable.Rows)
				{
					row = (DataRow)item;
					serverInfo = new BasicSqlServerInfo();
					foreach (DataColumn column in serverTable.Columns)
					{
						// Values are copied by column name. A column that is absent leaves that
						// property at its default.
						if (column.ColumnName.Equals("ServerName")) serverInfo.ServerName = row[column].ToString();
						if (column.ColumnName.Equals("InstanceName")) serverInfo.InstanceName = row[column].ToString();
						if (column.ColumnName.Equals("Version")) serverInfo.Version = row[column].ToString();
					}
					m_log.Debug(serverInfo.ToString());
					result.Add(serverInfo);
				}
				return result;
			}
			catch (Exception ex)
			{
				m_log.Error("An error occurred enumerationg SQL servers.", ex);
				// A bare throw keeps the stack trace. On the async path the exception resurfaces
				// from EndInvoke and becomes the event's error.
				throw;
			}
		}

		/// <summary>
		/// Starts an asynchronous enumeration of SQL Servers
		/// </summary>
		/// <param name="userState">The user state</param>
		public void EnumerateServersAsync(object userState)
		{
			// The call returns immediately, and userState comes back as asyncResult.AsyncState in
			// the callback.
			new EnumerateServersDelegate(EnumerateServers).BeginInvoke(new AsyncCallback(EnumerateServersCallback), userState);
		}

		private void EnumerateServersCallback(IAsyncResult asyncResult)
		{
			Exception ex = null;
			IList<BasicSqlServerInfo> serverInfos = null;
			try
			{
				// The cast to AsyncResult recovers the delegate that started the call. EndInvoke
				// returns its result or rethrows whatever it threw.
				serverInfos = ((EnumerateServersDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
			}
			catch (Exception exIn)
			{
				ex = exIn;
			}

			// With no subscribers the result is discarded, but EndInvoke has still been called.
			if (EnumerateServersCompleted != null) EnumerateServersCompleted(this, new AsyncCompletedEventArgsEx<IList<BasicSqlServerInfo>>(ex, false, asyncResult.AsyncState, serverInfos));
		}

		/// <summary>
		/// Opens a connection to the server, grabs its version then returns it
		/// </summary>
		public SqlServerVersion GetServerVersion(string connectionString)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				// ServerVersion is read while the connection is open, and the using block disposes
				// the connection after the object is built.
				return new SqlServerVersion(conn.ServerVersion);
			}
		}

		/// <summary>
		/// Starts an asynchronous call to the GetServerVersion method
		/// </summary>
		public void GetServerVersionAsync(string connectionString, object userState)
		{
			// This works like EnumerateServersAsync, with the connection string passed through to
			// GetServerVersion.
			new GetServerVersionDelegate(GetServerVersion).BeginInvoke(connectionString, new AsyncCallback(GetServerVersionCallback), userState);
		}

		private void GetServerVersionCallback(IAsyncResult asyncResult)
		{
			Exception ex = null;
			SqlServerVersion ssql = null;
			try
			{
				// A failed Open, for example from a bad connection string, surfaces here and is
				// passed on as the event's error.
				ssql = ((GetServerVersionDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
			}
			catch (Exception exIn)
			{
				ex = exIn;
			}

			if (GetServerVersionCompleted != null) GetServerVersionCompleted(this, new AsyncCompletedEventArgsEx<SqlServerVersion>(ex, false, asyncResult.AsyncState, ssql));
		}


		/// <summary>
		/// Gets detailed information about a SQL Server given the connection string.
		/// </summary>
		public DetailedSqlServerInfo GetDetailedServerInfo(string connectionString)
		{
			// The connection is disposed once the DetailedSqlServerInfo constructor returns.
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				//connect to the database
				conn.Open();
				//new up an object to get the sql server info and return it
				return new DetailedSqlServerInfo(conn);
			}
		}

		/// <summary>
		/// Starts an asynchronous call to get detailed information about a SQL Server given the connection string.
		/// </summary>
		/// <param name="connectionString">Connection string</param>
		public void GetDetailedServerInfoAsync(string connectionString, object userState)
		{
			// The outcome is reported only through GetDetailedServerInfoCompleted.
			new GetDetailedServerInfoDelegate(GetDetailedServerInfo).BeginInvoke(connectionString, new AsyncCallback(GetDetailedServerInfoCallback), userState);
		}

		private void GetDetailedServerInfoCallback(IAsyncResult asyncResult)
		{
			Exception ex = null;
			DetailedSqlServerInfo dssi = null;
			try
			{
				// Exceptions from Open or from the DetailedSqlServerInfo constructor are caught
				// here, leaving dssi null.
				dssi = ((GetDetailedServerInfoDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
			}
			catch (Exception exIn)
			{
				ex = exIn;
			}

			if (GetDetailedServerInfoCompleted != null) GetDetailedServerInfoCompleted(this, new AsyncCompletedEventArgsEx<DetailedSqlServerInfo>(ex, false, asyncResult.AsyncState, dssi));
		}
		#endregion
	}
}
