using System;

namespace SELTEVIA.UtilUI.Message {
  /// <summary>
  /// What a message box shows: its text and the details (often an exception) behind it.
  /// </summary>
  public class MsgBoxEventArgs : EventArgs {
    public MsgBoxEventArgs(string text, object details) {
      Text = text;
      Details = details;
    }

    public string Text { get; private set; }

    public object Details { get; private set; }
  }
}
