/*
 * Starts database backup and restore from the user interface with modal dialogs shown over the
 * active form. Backup hands all the work to its dialog. Restore first asks for a .sdf file in the
 * configured backup directory, then passes the chosen path to a restore dialog.
 */
namespace Calsaria.Mts.App;

using System.Windows.Forms;
using Calsaria.Mts.Measurement;

public class CBackupRestoreDatabase
{

  #region public methods

  /// <summary>
  /// Always returns true. The dialog's result is not checked, so callers cannot tell whether a
  /// backup took place.
  /// </summary>
  public bool BackupDatabaseToDirecotry()
  {
    CTrace.TraceStartMethod();

    var frmSaveSensor = new FBackupDatabaseToDrive();
    frmSaveSensor.ShowDialog(Form.ActiveForm);
    frmSaveSensor.Dispose();
    frmSaveSensor = null;

    CTrace.TraceEndMethod();

    return true;
  }

  //---------------------------------------------------------------------------------------------

  public void RestoreDatabaseFromDirectory()
  {
    CTrace.TraceStartMethod();

    var dlgOpenFileDialog = new OpenFileDialog();

    dlgOpenFileDialog.InitialDirectory = Calsaria.Mts.Measurement.Config.ImportExport.DatabaseBackupPath;
    dlgOpenFileDialog.Filter = "sdf|*.sdf";
    var drResult = dlgOpenFileDialog.ShowDialog(Form.ActiveForm);

    // Cancelling or closing the file dialog skips the restore completely.
    if (drResult == DialogResult.OK)
    {
      var strBackupFileName = dlgOpenFileDialog.FileName;

      var frmRestoreDatabase = new FRestoreDatabaseFromDrive(strBackupFileName);
      frmRestoreDatabase.ShowDialog(Form.ActiveForm);
      frmRestoreDatabase.Close();
      frmRestoreDatabase.Dispose();
    }

    CTrace.TraceEndMethod();
  }

  #endregion

} // end of class
