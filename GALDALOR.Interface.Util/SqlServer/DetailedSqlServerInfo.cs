using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GALDALOR.Interface.Util.SqlServer
{
    /// <summary>
    ///     Represents detailed SQL Server information for the connection.
    /// </summary>
    public sealed class DetailedSqlServerInfo : BasicSqlServerInfo
    {
        #region Member Variables

        private IList<string> m_databases;

        #endregion

        #region Constructor

        /// <summary>
        ///     Requests information from the specified SQL connection.
        /// </summary>
        /// <param name="con">
        ///     The SQL connection.
        /// </param>
        internal DetailedSqlServerInfo(SqlConnection con) : base(con)
        {
            // The list is filled once here and is not refreshed if databases are later added or
            // dropped.
            m_databases = new List<string>();

            // GetSchema needs an open connection. The first column of the SqlClient "Databases"
            // collection holds the database name.
            foreach (DataRow row in con.GetSchema("Databases").Rows)
                m_databases.Add(row[0].ToString());
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Gets the available databases on the SQL Server instance.
        /// </summary>
        public IList<string> Databases
        {
            // Returns the same mutable list on every call, so changes made by callers are visible
            // to all users.
            get { return m_databases; }
        }

        #endregion
    }
}
