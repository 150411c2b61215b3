using System;

namespace GALDALOR.Interface.Util.SqlServer
{
    /// <summary>
    /// Sql Server的版本
    /// </summary>
    public class SqlServerVersion
    {
        /// <summary>
        /// Set once in the constructor and never changed, so MajorVersion always returns the value
        /// it got from the version text.
        /// </summary>
        private MajorVersions m_majorVersion;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="version"></param>
        internal SqlServerVersion(string version)
        {
            // Null, empty or whitespace-only text gives Unknown, so the prefix checks below are
            // never run on null.
            if (version == null || version.Trim().Length == 0)
            {
                this.m_majorVersion = SqlServerVersion.MajorVersions.Unknown;
                return;
            }
            // Matched by prefix only, so "10.50.1600" also maps to SqlServer2008. Any version text
            // whose leading part is not listed here, such as "11.", falls through to Unknown.
            if (version.StartsWith("8."))
                this.m_majorVersion = SqlServerVersion.MajorVersions.SqlServer2000;
            else if (version.StartsWith("9."))
                this.m_majorVersion = SqlServerVersion.MajorVersions.SqlServer2005;
            else if (version.StartsWith("10."))
                this.m_majorVersion = SqlServerVersion.MajorVersions.SqlServer2008;
            else
                this.m_majorVersion = SqlServerVersion.MajorVersions.Unknown;
        }

        /// <summary>
        /// Sql Server的主版本信息
        /// </summary>
        public SqlServerVersion.MajorVersions MajorVersion
        {
            get { return m_majorVersion; }
        }

        /// <summary>
        /// Sql Server的主版本
        /// </summary>
        public enum MajorVersions
        {
            /// <summary>
            /// Microsoft SQL Server 2000
            /// </summary>
            SqlServer2000,
            /// <summary>
            /// Microsoft SQL Server 2005
            /// </summary>
            SqlServer2005,
            /// <summary>
            /// Microsoft SQL Server 2008
            /// </summary>
            SqlServer2008,
            /// <summary>
            /// 未知
            /// </summary>
            Unknown,
        }
    }
}
