namespace SELTEVIA.UtilUI.Message {
  /// <summary>
  /// The button a message box was closed with.
  /// </summary>
  public enum MsgBoxResult {
    OK,
    Cancel,
    Abort,
    Retry,
    Ignore,
    Yes,
    No,
  }
}
