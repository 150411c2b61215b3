using System;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Translation;

namespace BelnoRen.Views.Settings.Forms
{
    /// <summary>
    /// Asks the GALDALOR add-on module to send VALREREN's data to GALDALOR now. The request is a
    /// VALREREN_Setup event with the text the add-on watches the event log for.
    /// </summary>
    public class SendGALDALORTestData : ValrerenForm
    {
        public const string c_SendRequestText = "Initiating sending VALREREN data to GALDALOR";

        public SendGALDALORTestData(IRcEventLogBroker rcEvLogBroker, string plugInName)
        {
            Text = Translator.Translate("Send test data to GALDALOR");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 110);
            Controls.Add(new Label { Text = Translator.Translate("Click Send to have the add-on module send VALREREN data to GALDALOR now:") + "\n" + plugInName, Bounds = new Rectangle(12, 10, 336, 54) });
            var send = new Button { Text = Translator.Translate("Send"), Bounds = new Rectangle(188, 74, 76, 26) };
            var close = new Button { Text = Translator.Translate("Close"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(272, 74, 76, 26) };
            send.Click += (s, e) =>
            {
                rcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VALREREN_Setup, c_SendRequestText, "", "", "",
                    RcGeneralEvent.RcEventScopes.System, Guid.Empty, plugInName, "", RcGeneralEvent.RcEventTriggers.User, CurrentUser.Name));
                MessageBox.Show(this, Translator.Translate("The add-on module has been asked to send the data."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            };
            Controls.Add(send);
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
