using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Dialog to add a user, empty or with a proposed name, or to edit a saved one. OK saves the
    /// user, a new one or the edited one; a name that a user has already is refused (CUser.Save
    /// tells so).
    /// </summary>
    public class FUserNewEdit : FormMts
    {
        private CUser objUser;
        private bool blnIsUserAdded;
        private Label lblFirstName;
        private Label lblLastName;
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private Button cmdOK;
        private Button cmdCancel;

        public FUserNewEdit() : this(null)
        {
        }

        public FUserNewEdit(CUser objUser)
        {
            this.objUser = objUser ?? new CUser();

            lblFirstName = new Label { Location = new Point(12, 15), AutoSize = true };
            txtFirstName = new TextBox { Location = new Point(120, 12), Width = 200, Text = this.objUser.FirstName ?? "" };
            lblLastName = new Label { Location = new Point(12, 45), AutoSize = true };
            txtLastName = new TextBox { Location = new Point(120, 42), Width = 200, Text = this.objUser.LastName ?? "" };
            cmdOK = new Button { Location = new Point(164, 80), Width = 75 };
            cmdCancel = new Button { Location = new Point(245, 80), Width = 75, DialogResult = DialogResult.Cancel };
            cmdOK.Click += cmdOK_Click;
            Controls.AddRange(new Control[] { lblFirstName, txtFirstName, lblLastName, txtLastName, cmdOK, cmdCancel });

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(334, 115);
        }

        /// <summary>
        /// Set once a new user was saved
        /// </summary>
        public bool IsUserAdded
        {
            get { return blnIsUserAdded; }
        }

        public string FirstName
        {
            get { return objUser.FirstName; }
        }

        public string LastName
        {
            get { return objUser.LastName; }
        }

        public override void Translate()
        {
            Text = Translation.txt_first_name + " / " + Translation.txt_last_name;
            lblFirstName.Text = Translation.txt_first_name;
            lblLastName.Text = Translation.txt_last_name;
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            string strFirstName = txtFirstName.Text.Trim();
            string strLastName = txtLastName.Text.Trim();
            if (strFirstName.Length == 0 && strLastName.Length == 0)
                return;

            // an edited user is written under its new name (CUser.Save updates a user that has an
            // id); an unchanged name needs no writing
            bool blnIsNameChanged = objUser.FirstName != strFirstName || objUser.LastName != strLastName;
            objUser.FirstName = strFirstName;
            objUser.LastName = strLastName;
            if (!objUser.Exists && objUser.Save())
            {
                blnIsUserAdded = true;
                DialogResult = DialogResult.OK;
            }
            else if (objUser.Exists && (!blnIsNameChanged || objUser.Save()))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
