using System.Data.SqlClient;

namespace GALDALOR.Interface.Util.SqlServer
{
    /// <summary>
    ///     Represents the name, instance and version of a SQL Server.
    /// </summary>
    public class BasicSqlServerInfo
    {
        /// <summary>
        ///     Creates an empty instance, filled in by the caller.
        /// </summary>
        public BasicSqlServerInfo()
        {
        }

        /// <summary>
        ///     Reads the server, instance and version of an open SQL connection.
        /// </summary>
        internal BasicSqlServerInfo(SqlConnection con)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con.ConnectionString);
            string[] parts = builder.DataSource.Split('\\');
            ServerName = parts[0];
            InstanceName = parts.Length > 1 ? parts[1] : string.Empty;
            Version = con.ServerVersion;
        }

        public string ServerName { get; set; }

        public string InstanceName { get; set; }

        public string Version { get; set; }

        /// <summary>
        ///     "server\instance (version)", or "server (version)" for the default instance.
        /// </summary>
        public override string ToString()
        {
            string name = string.IsNullOrEmpty(InstanceName) ? ServerName : ServerName + "\\" + InstanceName;
            return string.Format("{0} ({1})", name, Version);
        }
    }
}
