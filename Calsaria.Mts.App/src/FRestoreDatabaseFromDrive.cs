/*
 * Shows a confirmation that names the backup file and, when the user confirms, copies the backup
 * over the current database file and then runs the database update on the copy. Success closes the
 * dialog with OK; a failed update or an exception shows a warning and leaves the dialog open, so
 * the user can try again or cancel.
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
    /// Replaces the database by a backup file after the user confirms; a backup of an older
    /// version is then updated.
    /// </summary>
    public class FRestoreDatabaseFromDrive : FormMts
    {
        private string strBackupFileName;
        private Label lblMessage;
        private Button cmdRestore;
        private Button cmdCancel;

        public FRestoreDatabaseFromDrive(string strBackupFileName)
        {
            this.strBackupFileName = strBackupFileName;
            lblMessage = new Label { Location = new Point(10, 10), Size = new Size(420, 54) };
            cmdRestore = new Button { Location = new Point(190, 70), Size = new Size(120, 26) };
            cmdCancel = new Button { Location = new Point(316, 70), Size = new Size(114, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lblMessage, cmdRestore, cmdCancel });
            cmdRestore.Click += cmdRestore_Click;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(440, 106);
        }

        public override void Translate()
        {
            Text = Translation.txt_restore;
            // The file name goes on its own line beneath the warning.
            lblMessage.Text = Translation.msg_attention_data_will_be_overwritten_continue + "\n" + strBackupFileName;
            cmdRestore.Text = Translation.txt_restore;
            cmdCancel.Text = Translation.txt_cancel;
        }

        /// <summary>Copies strBackupFile over strDatabaseFile.</summary>
        public static void RestoreDatabase(string strBackupFile, string strDatabaseFile)
        {
            // Overwriting is allowed, so an existing database file is replaced; a missing or
            // locked file makes the copy throw, which the click handler turns into a warning.
            File.Copy(strBackupFile, strDatabaseFile, true);
        }

        private void cmdRestore_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The copy comes first so that the update runs against the restored file, not the
                // one it replaced.
                RestoreDatabase(strBackupFileName, CDatabase.DatabaseFile);
                // A backup of an older version gets its update scripts now.
                bool blnRestored = new CDatabase().UpdateDatabase();
                // The wait cursor is reset on the normal path here and on the exception path
                // below.
                Cursor.Current = Cursors.Default;
                if (blnRestored)
                {
                    MessageBox.Show(this, Translation.txt_restore + ": " + Translation.txt_completed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.OK;
                }
                else
                    MessageBox.Show(this, Translation.msg_restoring_database_failed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, cea);
                // The exception is logged, but the user sees the same message as for a failed
                // update.
                MessageBox.Show(this, Translation.msg_restoring_database_failed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
