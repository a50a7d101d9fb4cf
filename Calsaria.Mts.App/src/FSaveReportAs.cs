/*
 * Collects a template name and an overwrite choice; the caller reads TemplateName and
 * IsReportOverwrite after an OK result. The OK button has no DialogResult of its own, so the
 * dialog closes with OK only once its click handler accepts a non-empty name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Asks for the name a report template is saved under and whether the template it was
    /// opened from is replaced.
    /// </summary>
    public class FSaveReportAs : FormMts
    {
        private Label lblName;
        private TextBox txtName;
        private CheckBox chkOverwrite;
        private Button cmdOK;
        private Button cmdCancel;

        public FSaveReportAs()
        {
            lblName = new Label { Location = new Point(10, 12), AutoSize = true };
            // Input is limited to 100 characters.
            txtName = new TextBox { Location = new Point(10, 32), Size = new Size(360, 22), MaxLength = 100 };
            chkOverwrite = new CheckBox { Location = new Point(10, 62), AutoSize = true };
            cmdOK = new Button { Location = new Point(130, 92), Size = new Size(120, 26) };
            cmdCancel = new Button { Location = new Point(256, 92), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lblName, txtName, chkOverwrite, cmdOK, cmdCancel });
            cmdOK.Click += cmdOK_Click;
            // Pressing Enter runs the same name check as clicking OK.
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 128);
        }

        public string TemplateName
        {
            // The value is trimmed on every read, so a name made only of spaces counts as empty;
            // the setter stores the text as given.
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        public bool IsReportOverwrite
        {
            // Read-only for the caller; the check box starts unchecked, so the default answer is
            // no.
            get { return chkOverwrite.Checked; }
        }

        public override void Translate()
        {
            Text = Translation.txt_save_as;
            lblName.Text = Translation.txt_name;
            chkOverwrite.Text = Translation.txt_overwrite_question;
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // A template needs a name; the dialog stays open until one is entered.
            if (TemplateName.Length == 0)
            {
                // The error marker next to the box shows the name label text.
                errProvider.SetError(txtName, Translation.txt_name);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
