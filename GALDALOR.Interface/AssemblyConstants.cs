namespace GALDALOR.Interface
{
	///
	/// This file is generated during the build.  Any changes you make will be lost!
	/// Do not checkin this file on build!
	///
	internal static class AssemblyConstants
	{
    #region Script Constants

    /// <summary>
    /// These private values are not referenced by the members below; the public constants repeat
    /// them in expanded form.
    /// </summary>
    private const string ServerVersion = "0.9.2";
    private const string ValrerenClientVersion = "0.9.2";
    private const string ProductName = "GALDALOR Interface";

    /// <summary>
    /// Assembly versions use the four-part major.minor.build.revision form, so the informational
    /// versions are the same number without the trailing ".0".
    /// </summary>
    internal const string ServerAssemblyVersion = "0.9.2.0";
    internal const string ServerAssemblyFileVersion = "0.9.2.0";
    internal const string ServerAssemblyInformationalVersion = "0.9.2";

    /// <summary>
    /// The client carries its own version constants so it can be versioned apart from the server,
    /// even though both currently match.
    /// </summary>
    internal const string ValrerenClientAssemblyVersion = "0.9.2.0";
    internal const string ValrerenClientAssemblyFileVersion = "0.9.2.0";
    internal const string ValrerenClientAssemblyInformationalVersion = "0.9.2";

    internal const string AssemblyProduct = "GALDALOR Interface";
    /// <summary>
    /// Written at build time from the active build configuration, so it reflects how this binary
    /// was built.
    /// </summary>
    internal const string AssemblyConfiguration = "Debug";
    internal const string AssemblyCompany = "Velledex Climate Technologies";
    internal const string AssemblyCopyright = "Copyright © Velledex Climate Technologies 2011-14";
    internal const string AssemblyTrademark = "";

    #endregion Script Constants

    /// <summary>Latest revision for any file.</summary>
    internal const string LatestRevision = "1543";

    /// <summary>Time that the build completed.</summary>
    internal static string BuildTime { get { return "2012-08-30 13:28:54"; } }

    /// <summary>Revision ranges for any file.</summary>
    internal static string RevisionRange { get { return LatestRevision; } }

    /// <summary>Returns 'true' if the build for this project contained a mixed-revision (i.e., modified) sources.</summary>
    internal static bool MixedUpdateRevisions { get { return "false" == "true"; } }

    /// <summary>Latest revision date/time for any file.</summary>
    internal static string LatestRevisionDate { get { return "2012-08-30 13:27:39"; } }

    /// <summary>Returns 'true' if the build for this project contained source files with local modifications not yet checked in.</summary>
    internal static bool LocalModifications { get { return "false" == "true"; } }

    /// <summary>The repository for the source used in this build.</summary>
    internal static string RepositoryURL { get { return "svn://10.100.28.45/se/valreren/MiddleWare/GALDALOR_PlugIn/svnrepos/Trunk"; } }

	}
}
