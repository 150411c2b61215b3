using System;

namespace GALDALOR.Interface
{
    static class AssemblyConstants
    {

        const string ServerVersion = "0.9.2";                                                             
        const string ValrerenClientVersion = "0.9.2";
        const string ProductName = "GALDALOR Interface";        

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string ServerAssemblyVersion = ServerVersion + ".0";
        internal const string ServerAssemblyFileVersion = ServerVersion + ".0";
        internal const string ServerAssemblyInformationalVersion = ServerVersion;

        internal const string ValrerenClientAssemblyVersion = ValrerenClientVersion + ".0";
        internal const string ValrerenClientAssemblyFileVersion = ValrerenClientVersion + ".0";
        internal const string ValrerenClientAssemblyInformationalVersion = ValrerenClientVersion;

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string AssemblyProduct = ProductName;

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string AssemblyConfiguration =
#if DEBUG
        "Debug";
#else
        "Release";
#endif

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string AssemblyCompany = "Velledex Climate Technologies";

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string AssemblyCopyright = "Copyright © Velledex Climate Technologies 2011-14";

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string AssemblyTrademark = "";

        /// <summary>
        /// Never null.
        /// </summary>
        internal const string LatestRevision
                   = "1543";

        internal static string BuildTime
        {
            get { return "2012-08-30 13:28:54"; }
        }

        internal static string LatestRevisionDate
        {
            get { return "2012-08-30 13:27:39"; }
        }

        /// <summary>
        /// Revision, or a range of revisions.
        /// </summary>
        internal static string RevisionRange
        {
            get { return LatestRevision; }
        }

        /// <summary>
        /// If true, the source used to build this executable
        /// contained a mixture of revisions. For more information, generate
        /// a build report.
        /// </summary>
        internal static bool MixedUpdateRevisions
        {
            get { return "false".Equals("true"); }
        }

        /// <summary>
        /// If true, the source used to build this executable
        /// contained uncommitted changes. For more information, generate
        /// a build report.
        /// </summary>
        internal static bool LocalModifications
        {
            get { return "false".Equals("true"); }
        }

        internal static string RepositoryURL
        {
            get { return "svn://repository.example/se/valreren/MiddleWare/GALDALOR_PlugIn/svnrepos/Trunk"; }
        }


    }
}
