using System;

namespace Valreren.Business.IBroker
{
  /// <summary>
  /// Used to communicate the results of
  /// IBrowsable.BrowseFolder
  /// </summary>
  [Serializable]
  public class BrowseResult
  {
    /// <summary>
    /// Both arrays stay null until set. Do not assume an empty array.
    /// </summary>
    public string[] Folders { get; set; }
    public string[] Files { get; set; }
  }
}
