using System;
using System.Windows.Forms;

namespace SELTEVIA.UtilUI.Message {
  /// <summary>
  /// Maps Windows Forms dialog results onto MsgBoxResult. Both overloads handle the same seven
  /// values and should be kept in step.
  /// </summary>
  public static class MsgBoxHelper {

    /// <summary>
    /// Converts a <see cref="DialogResult"/> to a <see cref="MsgBoxResult"/>.
    /// </summary>
    /// <param name="result">
    /// The <see cref="DialogResult"/>.
    /// </param>
    /// <returns>
    /// A MsgBoxResult.
    /// </returns>
    /// <exception cref="ArgumentException">Thrown when <paramref name="result"/> is not supported.</exception>
    public static MsgBoxResult GetMsgBoxResult(DialogResult result) {
      switch (result) {
        case DialogResult.Retry: return MsgBoxResult.Retry;
        case DialogResult.Cancel: return MsgBoxResult.Cancel;
        case DialogResult.No: return MsgBoxResult.No;
        case DialogResult.Yes: return MsgBoxResult.Yes;
        case DialogResult.OK: return MsgBoxResult.OK;
        case DialogResult.Abort: return MsgBoxResult.Abort;
        case DialogResult.Ignore: return MsgBoxResult.Ignore;
        // Any other value, including DialogResult.None, throws. Use the overload with a default
        // when a dialog can close without one of the mapped results.
        default: throw new ArgumentException(string.Format("Unhandled DialogResult: {0}", result));
      }
    }

    /// <summary>
    /// Converts a <see cref="DialogResult"/> to a <see cref="MsgBoxResult"/>.
    /// </summary>
    /// <param name="result">
    /// The <see cref="DialogResult"/>.
    /// </param>
    /// <param name="default">
    /// The default.
    /// </param>
    /// <returns>
    /// A MsgBoxResult.
    /// </returns>
    public static MsgBoxResult GetMsgBoxResult(DialogResult result, MsgBoxResult @default) {
      switch (result) {
        case DialogResult.Retry: return MsgBoxResult.Retry;
        case DialogResult.Cancel: return MsgBoxResult.Cancel;
        case DialogResult.No: return MsgBoxResult.No;
        case DialogResult.Yes: return MsgBoxResult.Yes;
        case DialogResult.OK: return MsgBoxResult.OK;
        case DialogResult.Abort: return MsgBoxResult.Abort;
        case DialogResult.Ignore: return MsgBoxResult.Ignore;
        // DialogResult.None and any unmapped value fall back to the caller's default instead of
        // throwing.
        default: return @default;
      }
    }
  }
}
