/*
 * Shows the state of the shared Program.lic in a fixed dialog: a multi-line status label and a
 * list of licensed feature groups. Translate sets the texts and then calls ShowLicence, so the
 * dialog stays empty until Translate has run. The check button runs Program.lic.CheckLicence with
 * this form as owner and then calls ShowLicence again. GetLicenceStateText is static and depends
 * only on its CLicence argument and the configured protection type.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// The licence dialog: the protection in use, whether the licence is valid, the licensed
    /// feature groups and the message of the last check. "Check again" runs the licence check
    /// with this dialog as owner.
    /// </summary>
    public class FLicenceMaintenance : FormMts
    {
        private Label lblLicenceState;
        private ListBox lstFeatures;
        private Button cmdCheck;
        private Button cmdClose;

        public FLicenceMaintenance()
        {
            lblLicenceState = new Label { Location = new Point(10, 10), Size = new Size(420, 70) };
            lstFeatures = new ListBox { Location = new Point(10, 84), Size = new Size(420, 150) };
            cmdCheck = new Button { Location = new Point(190, 244), Size = new Size(120, 26) };
            cmdClose = new Button { Location = new Point(316, 244), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lblLicenceState, lstFeatures, cmdCheck, cmdClose });
            cmdCheck.Click += cmdCheck_Click;
            CancelButton = cmdClose;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(440, 280);
        }

        public override void Translate()
        {
            Text = Translation.txt_licence_information;
            cmdCheck.Text = Translation.txt_retry;
            cmdClose.Text = Translation.txt_close;
            // The data is loaded here rather than in the constructor, so each retranslation also
            // refreshes the licence display.
            ShowLicence();
        }

        /// <summary>Text of the licence state of lic, one item per line.</summary>
        public static string GetLicenceStateText(CLicence lic)
        {
            // For a valid licence the text has two lines, "type: <ProtectionType>" and "state: <ok
            // text>". An invalid licence shows the invalid-data message on the second line
            // instead.
            string strText = Translation.txt_licence_type + ": " + Config.GeneralSettings.ProtectionType.ToString() + Environment.NewLine +
                             Translation.txt_licence_state + ": " + (lic.IsValid ? Translation.txt_ok : Translation.msg_invalid_licence_data_detected);
            // A third line is added only when the inner Licence exists and has a non-empty status
            // message. lic itself is used without a null check.
            if (lic.Licence != null && !string.IsNullOrEmpty(lic.Licence.StatusMessage))
                strText += Environment.NewLine + lic.Licence.StatusMessage;
            return strText;
        }

        private void ShowLicence()
        {
            lblLicenceState.Text = GetLicenceStateText(Program.lic);
            // Clearing first keeps repeated calls, from Translate or from a check, from adding the
            // same entries again.
            lstFeatures.Items.Clear();
            // Distinct lists each feature group once, even if LicencedFeatures contains it more
            // than once.
            foreach (enmFigureAndFunctionGroups feature in Program.lic.LicencedFeatures.Distinct())
                lstFeatures.Items.Add(feature.ToString());
        }

        private void cmdCheck_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Program.lic.CheckLicence(this, false);
            Cursor = Cursors.Default;
            // Called after the check so that the label and the list show the result of the new
            // check.
            ShowLicence();
        }
    }
}
