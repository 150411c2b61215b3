using System;
using System.Windows.Forms;

namespace SELTEVIA.UtilUI.Message {
  /// <summary>
  /// Message boxes of the application. An error with details asks whether to show them, and
  /// shows them in a <see cref="DefaultMsgBoxDetailsForm"/>.
  /// </summary>
  public static class MsgBox {
    private static string m_defaultCaption = string.Empty;

    /// <summary>
    /// The caption of every message box.
    /// </summary>
    public static string DefaultCaption {
      get { return m_defaultCaption; }
      set { m_defaultCaption = value ?? string.Empty; }
    }

    /// <summary>
    /// When true, an error message tells the user how to see its details.
    /// </summary>
    public static bool DetailsToolTipEnabled { get; set; }

    /// <summary>
    /// Shows an error message; with details, the user may open them.
    /// </summary>
    public static MsgBoxResult Error(IWin32Window owner, string text, object details) {
      if (details == null) {
        return MsgBoxHelper.GetMsgBoxResult(MessageBox.Show(owner, text, DefaultCaption, MessageBoxButtons.OK, MessageBoxIcon.Error));
      }
      string question = DetailsToolTipEnabled ? text + "\n\nShow the details? (They can be copied and sent by email.)" : text + "\n\nShow the details?";
      DialogResult result = MessageBox.Show(owner, question, DefaultCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
      if (result == DialogResult.Yes) {
        using (DefaultMsgBoxDetailsForm form = new DefaultMsgBoxDetailsForm(new MsgBoxEventArgs(text, details))) {
          form.ShowDialog(owner);
        }
      }
      return MsgBoxResult.OK;
    }
  }
}
