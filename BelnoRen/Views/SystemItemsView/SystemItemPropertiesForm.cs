using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;

namespace BelnoRen.Views.SystemItemsView
{
    /// <summary>
    /// Shows the properties of a plug-in (web service client) of the system items list; Help opens
    /// the plug-in's help file, fetched from the server.
    /// </summary>
    public class SystemItemPropertiesForm : ValrerenForm
    {
        public SystemItemPropertiesForm(IWebServiceClient client, IWebServiceClientBroker broker)
        {
            Text = Translator.Translate("Properties") + " - " + client.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 260);
            var text = new TextBox { Multiline = true, ReadOnly = true, Bounds = new Rectangle(12, 12, 396, 200) };
            text.Lines = new[]
            {
                Translator.Translate("Online") + ": " + Translator.Translate(client.Online ? "Yes" : "No"),
                Translator.Translate("Description") + ": " + client.ServiceDescription,
                Translator.Translate("Installed on") + ": " + client.MachineInstalledOn,
                Translator.Translate("Installation folder") + ": " + client.InstallationFolder,
                Translator.Translate("Log files folder") + ": " + client.LogFilesFolder,
                Translator.Translate("Current version") + ": " + client.CurrentVersion,
                Translator.Translate("Next version") + ": " + client.NextVersion,
                Translator.Translate("Uninstalls with Valreren") + ": " + Translator.Translate(client.UninstallsWithValreren ? "Yes" : "No"),
            };
            var help = new Button { Text = Translator.Translate("Help"), Bounds = new Rectangle(250, 224, 76, 26), Enabled = !string.IsNullOrEmpty(client.HelpFile) };
            help.Click += (s, e) =>
            {
                string path = Path.Combine(Path.GetTempPath(), Path.GetFileName(client.HelpFile));
                File.WriteAllBytes(path, broker.GetPlugInHelpFile(client.HelpFile));
                Process.Start(path);
            };
            var close = new Button { Text = Translator.Translate("Close"), DialogResult = DialogResult.OK, Bounds = new Rectangle(332, 224, 76, 26) };
            Controls.AddRange(new Control[] { text, help, close });
            AcceptButton = CancelButton = close;
        }
    }
}
