/*
 * Lets the user copy the database file to a folder of their choice. The constructor builds the
 * dialog in code and fills the folder box from the stored backup path, and Translate sets the
 * texts. Browse fills the box from a folder picker. Backup rejects a blank box, calls the static
 * BackupDatabase with the current time, and then stores and saves the folder. Any failure is
 * traced and shown, and the dialog stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Copies the database file into a folder the user picks, under a name with the date and time
    /// of the backup, e.g. calsaria_20240131_141500.sdf. The folder is kept as the backup path.
    /// </summary>
    public class FBackupDatabaseToDrive : FormMts
    {
        private Label lblTargetDirectory;
        private TextBox txtTargetDirectory;
        private Button cmdBrowse;
        private Button cmdBackup;
        private Button cmdCancel;

        public FBackupDatabaseToDrive()
        {
            lblTargetDirectory = new Label { Location = new Point(10, 12), AutoSize = true };
            txtTargetDirectory = new TextBox { Location = new Point(10, 32), Size = new Size(380, 22) };
            cmdBrowse = new Button { Location = new Point(396, 30), Size = new Size(34, 24), Text = "..." };
            cmdBackup = new Button { Location = new Point(190, 70), Size = new Size(120, 26) };
            // CancelButton below also maps the Escape key to this button, which sets the form's
            // DialogResult to Cancel.
            cmdCancel = new Button { Location = new Point(316, 70), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lblTargetDirectory, txtTargetDirectory, cmdBrowse, cmdBackup, cmdCancel });
            cmdBrowse.Click += cmdBrowse_Click;
            cmdBackup.Click += cmdBackup_Click;
            AcceptButton = cmdBackup;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(440, 106);

            // This path may be empty, for example before the first backup; the Backup click then
            // refuses to run until a folder is entered.
            txtTargetDirectory.Text = Measurement.Config.ImportExport.DatabaseBackupPath;
        }

        public override void Translate()
        {
            Text = Translation.txt_backup;
            lblTargetDirectory.Text = Translation.txt_target_directory;
            cmdBackup.Text = Translation.txt_backup;
            cmdCancel.Text = Translation.txt_cancel;
        }

        /// <summary>
        /// Copies the database file strDatabaseFile into strTargetDirectory (created if missing)
        /// and returns the path of the copy.
        /// </summary>
        public static string BackupDatabase(string strDatabaseFile, string strTargetDirectory, DateTime dtmBackup)
        {
            Directory.CreateDirectory(strTargetDirectory);
            // The name is the database name, an underscore, the timestamp as yyyyMMdd_HHmmss, and
            // the original extension. Two backups in the same second get the same name.
            string strBackupFile = Path.Combine(strTargetDirectory,
                Path.GetFileNameWithoutExtension(strDatabaseFile) + "_" + dtmBackup.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(strDatabaseFile));
            // Overwrite is true, so a second backup within the same second replaces the first
            // instead of throwing.
            File.Copy(strDatabaseFile, strBackupFile, true);
            return strBackupFile;
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The picker opens at the folder already typed, if there is one.
                dlg.SelectedPath = txtTargetDirectory.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtTargetDirectory.Text = dlg.SelectedPath;
            }
        }

        private void cmdBackup_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTargetDirectory.Text))
            {
                // Whitespace-only input is rejected as well. The error marker reuses the label
                // text as its message.
                errProvider.SetError(txtTargetDirectory, Translation.txt_target_directory);
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                BackupDatabase(CDatabase.DatabaseFile, txtTargetDirectory.Text, DateTime.Now);
                // The folder is stored and saved only after the copy succeeds. If the copy throws,
                // this is skipped and the previous path is kept.
                Measurement.Config.ImportExport.DatabaseBackupPath = txtTargetDirectory.Text;
                Measurement.Config.Save();
                Cursor.Current = Cursors.Default;
                MessageBox.Show(this, Translation.txt_backup + ": " + Translation.txt_completed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // This ends the dialog with OK when it is shown modally. After a failure, the
                // dialog stays open with the same input.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The cursor is reset here as well, because the reset on the success path is
                // skipped when the copy throws.
                Cursor.Current = Cursors.Default;
                ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, cea);
                CException.ShowException(cea);
            }
        }
    }
}
