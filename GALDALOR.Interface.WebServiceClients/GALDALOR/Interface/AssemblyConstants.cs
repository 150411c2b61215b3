namespace GALDALOR.Interface
{
	static class AssemblyConstants
	{
		#region Current version
		/* The version of the server will change as additional
		 * web services are added. The versions for the server
		 * and the Valreren client must also match. */
		private const string ServerVersion = "0.9.2";
		/// <summary>
		/// The Valreren client version must match ServerVersion.
		/// </summary>
		private const string ValrerenClientVersion = "0.9.2";
		#endregion
		
		#region Assembly constant expressions (no need to edit)
		#region Product name
		private const string ProductName = "GALDALOR Interface";
		#endregion
		
		#region Server constants
		internal const string ServerAssemblyVersion = ServerVersion + ".0";
		internal const string ServerAssemblyFileVersion = ServerVersion + ".0";
		/// <summary>
		/// The informational version keeps the three-part form.
		/// </summary>
		internal const string ServerAssemblyInformationalVersion = ServerVersion;
		#endregion
		
		#region Valreren client constants
		internal const string ValrerenClientAssemblyVersion = ValrerenClientVersion + ".0";
		internal const string ValrerenClientAssemblyFileVersion = ValrerenClientVersion + ".0";
		internal const string ValrerenClientAssemblyInformationalVersion = ValrerenClientVersion;
		#endregion
		#endregion
		
		internal const string AssemblyProduct = ProductName;
		internal const string AssemblyConfiguration = "Debug";

		internal const string AssemblyCompany = "Example Industries";
		internal const string AssemblyCopyright = "Copyright © Example Industries 2011-14";
		internal const string AssemblyTrademark = "";

		#region Subversion information
		// Last values from ".svn\all-wcprops"
		internal const string LatestRevision = "1543";
		internal static string BuildTime
		{
			get
			{
				return "2012-08-30 13:28:54";
			}
		}
		internal static string LatestRevisionDate
		{
			get
			{
				return "2012-08-30 13:27:39";
			}
		}
		/// <summary>
		/// This is currently just LatestRevision, with no lower bound.
		/// </summary>
		internal static string RevisionRange {
			get {
				return LatestRevision;
			}
		}
		// Last values from ".svn/entries"
		internal static bool MixedUpdateRevisions {
			// The value is parsed from a string literal, so the result only changes if that
			// literal is edited.
			get {
				return bool.Parse("false");
			}
		}
		internal static bool LocalModifications {
			get {
				return bool.Parse("false");
			}
		}
		internal static string RepositoryURL {
			get {
				return "svn://10.100.28.45/se/valreren/MiddleWare/GALDALOR_PlugIn/svnrepos/Trunk";
			}
		}
		#endregion
	}
}
