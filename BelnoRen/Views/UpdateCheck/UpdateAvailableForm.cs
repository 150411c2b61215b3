using System.Windows.Forms;
using Valreren.Translation;

namespace BelnoRen.Views.UpdateCheck
{
    /// <summary>
    /// Tells the user that the server offers a newer VALREREN version, with its release notes.
    /// </summary>
    public static class UpdateAvailableForm
    {
        public static void ShowMessage(string versionName, string releaseNotes)
        {
            MessageBox.Show(Translator.Translate("A new version is available") + ": " + versionName + "\n\n" + releaseNotes,
                            "VALREREN", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
