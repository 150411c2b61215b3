/*
 * Plain data holder pairing a Valreren6Apps value with a file path and recursive and exclude
 * flags.
 */
using ALVITIA.VALREREN6.Install;

namespace Valreren.Domain.TechnicalServices.BackupRestore
{
	class TargetFileSpec
	{
		/// <summary>
		/// Copies arguments unchecked, so a null path is accepted.
		/// </summary>
		public TargetFileSpec(Valreren6Apps whichApp, string path, bool recursive, bool exclude)
		{
			App = whichApp;
			FilePath = path;
			Recursive = recursive;
			Exclude = exclude;
		}
		
		public Valreren6Apps App { get; set; }
		public string FilePath { get; set; }
		public bool Recursive { get; set; }
		public bool Exclude { get; set; }
	}
}
