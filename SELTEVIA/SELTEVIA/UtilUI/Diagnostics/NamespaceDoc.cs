using Sys = System;

namespace SELTEVIA.UtilUI.Diagnostics {
	/// <summary>
	/// Contains diagnostic classes.
	/// </summary>
	class NamespaceDoc {
	}
}
