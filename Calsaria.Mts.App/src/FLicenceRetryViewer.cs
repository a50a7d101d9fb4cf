/*
 * Asks what to do after a failed licence check, using two buttons whose DialogResult values, Retry
 * or OK, close the form and tell the caller the choice. The message is built entirely from
 * translation strings in Translate and carries no details of the actual licence.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Asked when no licence was found: Retry (DialogResult.Retry) checks again, for example after
    /// the dongle was plugged in; OK goes on without a licence.
    /// </summary>
    public class FLicenceRetryViewer : FormMts
    {
        private Label lblMessage;
        private Button cmdRetry;
        private Button cmdOK;

        public FLicenceRetryViewer()
        {
            lblMessage = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleCenter };
            cmdRetry = new Button { DialogResult = DialogResult.Retry, Location = new Point(80, 70), Size = new Size(120, 26) };
            cmdOK = new Button { DialogResult = DialogResult.OK, Location = new Point(220, 70), Size = new Size(120, 26) };
            Controls.AddRange(new Control[] { lblMessage, cmdRetry, cmdOK });
            // Enter triggers Retry and Esc triggers OK, so Esc goes on without retrying.
            AcceptButton = cmdRetry;
            CancelButton = cmdOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 110);
            MinimizeBox = MaximizeBox = false;
        }

        public override void Translate()
        {
            Text = Application.ProductName;
            // Uses the same two strings that GetLicenceStateText shows for an invalid licence.
            lblMessage.Text = Translation.txt_licence_state + ": " + Translation.msg_invalid_licence_data_detected;
            cmdRetry.Text = Translation.txt_retry;
            cmdOK.Text = Translation.txt_ok;
        }
    }
}
