using Sys = System;
// ReSharper disable InconsistentNaming

namespace ElleRio {
	/// <summary>This class stores information about the build, such as date, revision. </summary>
	internal static class AssemblyConstants {

		public const string ProductVersion = "2.0.2";

		public const string AssemblyVersion = "2.0.2.331";
		public const string AssemblyFileVersion = "2.0.2.331";
		public const string AssemblyInformationalVersion = "2.0.2";

		public const string AssemblyConfiguration = "Release";
		public const string AssemblyProduct = "SELTEVIA .NET Components";
		public const string AssemblyCompany = "SELTEVIA Ltd";
		public const string AssemblyCopyright = "Copyright © SELTEVIA Ltd 2009-11";
		public const string AssemblyTrademark = "";


		#region Compile-Time, Build Information.

		public static string BuildTime {
			get { return "2011/06/13 00:04:23"; }
		}

		public const string LatestRevision = "331";

		public static string LatestRevisionDate {
			get { return "2011/06/12 21:28:52"; }
		}

		public static string RevisionRange {
			// Returns LatestRevision itself, so the range always names a single revision.
			get { return LatestRevision; }
		}

		public static string MixedUpdateRevisions {
			get { return "False"; }
		}

		public static string LocalModifications {
			get { return "False"; }
		}

		public static string RepositoryURL {
			get { return "https://svn.seltevia.example/svn/SELTEVIA_PD/2186 DotNET Components/trunk/vs/ElleRio"; }
		}

		#endregion
	}
}
