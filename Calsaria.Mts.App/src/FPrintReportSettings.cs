/*
 * Shows the stored report configurations in a grid so the user can pick one for printing, and
 * manages those configurations: add, edit, delete, import, export, renaming and the read-only
 * flag. Rows come from CReportConfig.GetReportConfigsDataTable(). LoadReportConfigs rebinds the
 * grid after every change and reselects the configuration named in
 * Config.LastSettings.PrintConfigurationName. That name is written back each time the form closes.
 * A caller reads SelectedReportConfig and PrintMeasurementValues once the dialog ends with
 * DialogResult.OK. Changes to a name or to the read-only flag go straight to the report_configs
 * table through CDatabase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Reflection;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.App.Properties;
using Path = System.IO.Path;

using ComboBoxItem = Calsaria.Mts.Controls.ComboBoxItem;

namespace Calsaria.Mts.App
{
    public partial class FPrintReportSettings : FormMts
    {

        #region attributes

        // result variables
        private CReportConfig rcSelectedReportConfig = null;
        /// <summary>
        /// Exposed through PrintMeasurementValues and set to true by
        /// chkPrintMeasurementValues_CheckedChanged.
        /// </summary>
        private Boolean blnPrintMeasurementValues = false;

        /// <summary>
        /// Shared by the header click handler and SetCurrentConfig, so a reload after add, edit,
        /// delete or import sorts in the direction last chosen.
        /// </summary>
        private System.ComponentModel.ListSortDirection SortDirection = System.ComponentModel.ListSortDirection.Ascending;

        #endregion attributes


        #region constructors

        /// <summary>
        /// The constructor fills the grid before the language combo; both steps rely on controls
        /// created by InitializeComponent.
        /// </summary>
        public FPrintReportSettings()
        {
            InitializeComponent();
            this.Text = Application.ProductName + " V " + Application.ProductVersion;

            // set translations
            colName.HeaderText = Translation.txt_name;
            colOrientation.HeaderText = Translation.txt_orientation;
            colTotalPages.HeaderText = Translation.txt_pages;
            lblPrintLanguage.Text = Translation.txt_printing_language;
            // The toolbar's OK button is hidden because printing is started with cmdPrint, the
            // Return key or a double click.
            mnuCommitCancelDelete.cmdOK.Visibility = System.Windows.Visibility.Hidden;
            mnuCommitCancelDelete.cmdAdd.Visibility = System.Windows.Visibility.Visible;
            mnuCommitCancelDelete.cmdEdit.Visibility = System.Windows.Visibility.Visible;
            mnuCommitCancelDelete.cmdPrint.Visibility = System.Windows.Visibility.Visible;

            // events
            mnuCommitCancelDelete.cmdAdd.Click += cmdAdd_Click;
            mnuCommitCancelDelete.cmdEdit.Click += cmdEdit_Click;
            mnuCommitCancelDelete.cmdDelete.Click += cmdDelete_Click;
            mnuCommitCancelDelete.cmdPrint.Click += cmdPrint_Click;
            mnuCommitCancelDelete.cmdCancel.Click += cmdCancel_Click;
            mnuCommitCancelDelete.cmdImport.Click += cmdImport_Click;
            mnuCommitCancelDelete.cmdExport.Click += cmdExport_Click;

            // load configs to fill grid
            LoadReportConfigs();

            // This runs last, so preselecting a language fires SelectedIndexChanged only after the
            // grid is loaded.
            InitializeLanguageCombo();
        }

        /// <summary>
        /// Adds 16 languages, each pairing a display name with a code, and preselects the one whose
        /// code equals the stored print language.
        /// </summary>
        private void InitializeLanguageCombo()
        {
            ComboBoxItem english = new ComboBoxItem(new CComboDisplayValueItem("English", "en"), Resources.img_flag_gbr_small);
            ComboBoxItem german = new ComboBoxItem(new CComboDisplayValueItem("German", "de"), Resources.img_flag_ger_small);
            ComboBoxItem french = new ComboBoxItem(new CComboDisplayValueItem("French", "fr"), Resources.img_flag_fra_small);
            ComboBoxItem italian = new ComboBoxItem(new CComboDisplayValueItem("Italian", "it"), Resources.img_flag_ita_small);
            ComboBoxItem japanese = new ComboBoxItem(new CComboDisplayValueItem("Japanese", "ja"), Resources.img_flag_jpn_small);
            ComboBoxItem chineseSimplified = new ComboBoxItem(new CComboDisplayValueItem("Chinese simplified", "zh-chs"), Resources.img_flag_chi_small);
            ComboBoxItem chineseTraditional = new ComboBoxItem(new CComboDisplayValueItem("Chinese traditional", "zh-cht"), Resources.img_flag_twa_small);
            ComboBoxItem korean = new ComboBoxItem(new CComboDisplayValueItem("Korean", "ko"), Resources.img_flag_kor_small);
            ComboBoxItem dutch = new ComboBoxItem(new CComboDisplayValueItem("Dutch", "nl"), Resources.img_flag_ned_small);
            ComboBoxItem czech = new ComboBoxItem(new CComboDisplayValueItem("Czech", "cz"), Resources.img_flag_cze_small);
            ComboBoxItem russian = new ComboBoxItem(new CComboDisplayValueItem("русский", "ru"), Resources.img_flag_rus_small);
            ComboBoxItem polish = new ComboBoxItem(new CComboDisplayValueItem("Polski", "pl"), Resources.img_flag_pol_small);
            ComboBoxItem spanish = new ComboBoxItem(new CComboDisplayValueItem("Español", "es"), Resources.img_flag_esp_small);
            ComboBoxItem thai = new ComboBoxItem(new CComboDisplayValueItem("Thai", "th"), Resources.img_flag_thai_small);
            ComboBoxItem ptbr = new ComboBoxItem(new CComboDisplayValueItem("português do Brasil", "pt-BR"), Resources.img_flag_br_small);
            ComboBoxItem turkey = new ComboBoxItem(new CComboDisplayValueItem("Türkçe", "tr"), Resources.img_flag_tur_small);

            this.cboLanguage.Items.Add(english);
            this.cboLanguage.Items.Add(german);
            this.cboLanguage.Items.Add(french);
            this.cboLanguage.Items.Add(italian);
            this.cboLanguage.Items.Add(japanese);
            this.cboLanguage.Items.Add(chineseSimplified);
            this.cboLanguage.Items.Add(chineseTraditional);
            this.cboLanguage.Items.Add(korean);
            this.cboLanguage.Items.Add(dutch);
            this.cboLanguage.Items.Add(czech);
            this.cboLanguage.Items.Add(russian);
            this.cboLanguage.Items.Add(polish);
            this.cboLanguage.Items.Add(spanish);
            this.cboLanguage.Items.Add(thai);
            this.cboLanguage.Items.Add(ptbr);
            this.cboLanguage.Items.Add(turkey);

            // If no item's code matches the stored value, for example because it is empty, the
            // combo is left with no selection.
            string strLanguage = Config.GeneralSettings.PrintLanguage;
            var allItems = cboLanguage.Items.OfType<ComboBoxItem>().ToList();
            var item = allItems.FirstOrDefault(cbi => ((CComboDisplayValueItem)cbi.Value).ValueMember.ToString() == strLanguage);
            // Setting Text on a DropDownList combo selects the item with that exact text, which
            // fires SelectedIndexChanged and writes the same code back through SetCultureInfo.
            if (item != null) cboLanguage.Text = ((CComboDisplayValueItem)item.Value).DisplayMember;
        }

        #endregion constructors


        #region properties

        /// <summary>
        /// Null until PrintReport runs; read it only after the dialog returns OK.
        /// </summary>
        public CReportConfig SelectedReportConfig
        {
            get { return this.rcSelectedReportConfig; }
        }

        public Boolean PrintMeasurementValues
        {
            get { return this.blnPrintMeasurementValues; }
        }

        #endregion properties


        #region private methods

        /// <summary>
        /// AutoGenerateColumns is switched off so only the four designer columns appear, bound
        /// through their DataPropertyName.
        /// </summary>
        private void LoadReportConfigs()
        {
            grdReportConfigs.AutoGenerateColumns = false;
            grdReportConfigs.DataSource = CReportConfig.GetReportConfigsDataTable();
            SetCurrentConfig();
        }

        /// <summary>
        /// Saves the current row's name, opens the designer for the row's id and reloads the grid
        /// once the modal designer closes.
        /// </summary>
        private void EditReportConfig()
        {
            try
            {
                CTrace.TraceStartMethod();

                // save current selection for next time use
                SaveCurrentConfig();

                // A negative index stops here before any configuration is loaded; exceptions from
                // this block are shown to the user and do not propagate.
                if (grdReportConfigs.CurrentRow.Index < 0) return;
                Int32 intReportConfigId = Convert.ToInt32(((DataRowView)grdReportConfigs.CurrentRow.DataBoundItem)["id"]);
                CReportConfig rcReportConfig = new CReportConfig(intReportConfigId);
                FReportDesignerEx frmReportConfig = new FReportDesignerEx(rcReportConfig);
                frmReportConfig.ShowDialog(this);
                frmReportConfig.Close();
                frmReportConfig.Dispose();
                // The grid is rebuilt from the database, and SetCurrentConfig reselects the name
                // saved at the start of this method.
                LoadReportConfigs();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// The form is hidden while the preselection dialog is open and is shown again only if that
        /// dialog does not return OK.
        /// </summary>
        private void NewReportConfig()
        {
            this.Hide();

            FNewReportPreselection frmNew = new FNewReportPreselection();
            DialogResult res = frmNew.ShowDialog(this);
            // ReportConfig is read before Dispose, because the dialog is not used after it is
            // disposed.
            CReportConfig rcReportConfig = frmNew.ReportConfig;
            frmNew.Dispose();

            if (res == DialogResult.OK)
            {
                FReportDesignerEx frmReportConfig = new FReportDesignerEx(rcReportConfig);
                frmReportConfig.Text = rcReportConfig.Name;

                frmReportConfig.ShowDialog(this);
                frmReportConfig.Close();
                frmReportConfig.Dispose();

                LoadReportConfigs();
            }
            else this.Show();
        }

        /// <summary>
        /// Deletion needs a current row and a Yes answer; the row's id selects the record, and the
        /// grid is reloaded afterwards.
        /// </summary>
        private void DeleteReportConfig()
        {
            if (grdReportConfigs.CurrentRow == null) return;
            if (MessageBox.Show(Translation.msg_delete_template_question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                Int32 intReportConfigId = Convert.ToInt32(((DataRowView)grdReportConfigs.CurrentRow.DataBoundItem)["id"]);
                CReportConfig rc = new CReportConfig(intReportConfigId);
                rc.OpenConnection();
                rc.Delete();
                rc.CloseConnection();
                rc.Dispose();

                LoadReportConfigs();
            }
        }

        /// <summary>
        /// KeyPreview is enabled in InitializeComponent, so these keys reach the form even while
        /// the grid has focus.
        /// </summary>
        private void ProcessKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PrintReport();
                    break;
                case Keys.Escape:
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// The saved name is looked up once in the raw table to set the current cell and the button
        /// states, and a second time after sorting so the selection follows the row to its sorted
        /// position.
        /// </summary>
        private void SetCurrentConfig()
        {
            DataTable dtb = (DataTable)grdReportConfigs.DataSource;

            // If no row has the saved name, for example on first use, nothing is selected and the
            // grid is not sorted.
            DataRow row = dtb.AsEnumerable().ToList().FirstOrDefault(r => r["name"].ToString() == Config.LastSettings.PrintConfigurationName);
            if (row != null)
            {
                int rowindex = dtb.Rows.IndexOf(row);
                grdReportConfigs.CurrentCell = grdReportConfigs.Rows[rowindex].Cells[0];
                EnableDisableElements();

                // The grid always sorts by the first column here, using the direction last chosen
                // from any header.
                grdReportConfigs.Sort(grdReportConfigs.Columns[0], SortDirection);

                BindingSource bs = new BindingSource();
                bs.DataSource = grdReportConfigs.DataSource;
                // Find searches a view of the same table that carries the sort just applied, so n
                // matches the grid's visible row order; the match found above ensures n is not -1.
                int n = bs.Find("name", Config.LastSettings.PrintConfigurationName);
                grdReportConfigs.CurrentCell = grdReportConfigs.Rows[n].Cells[0];
            }
        }

        /// <summary>
        /// Only Config.GeneralSettings.PrintLanguage is updated; the setting is not saved here.
        /// </summary>
        private void SetCultureInfo()
        {
            if (this.cboLanguage.SelectedItem != null)
            {
                ComboBoxItem item = (ComboBoxItem)this.cboLanguage.SelectedItem;
                CComboDisplayValueItem valItem = (CComboDisplayValueItem)item.Value;
                string lang = valItem.ValueMember.ToString();
                Config.GeneralSettings.PrintLanguage = lang;
            }
        }

        /// <summary>
        /// Stores the name of the current row so the next load can reselect it. Any failure, such
        /// as a missing current row, is traced and shown and is not rethrown.
        /// </summary>
        private void SaveCurrentConfig()
        {
            try
            {
                CTrace.TraceStartMethod();
                Config.LastSettings.PrintConfigurationName = ((DataRowView)grdReportConfigs.CurrentRow.DataBoundItem)["name"].ToString();
                Config.Save();
            }
            catch (Exception exc)
            {
                ErrorEventArguments argsErr = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, argsErr);
                CException.ShowException(argsErr);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// The toolbar is disabled while the import dialog is open, and the grid is reloaded so
        /// imported configurations appear.
        /// </summary>
        private void ImportReportConfigs()
        {
            this.EnableButtons(false);
            FReportConfigImportExporter frmExportImport = new FReportConfigImportExporter(enmImportExport.Import);
            frmExportImport.ShowDialog(this);
            frmExportImport.Close();
            frmExportImport.Dispose();
            LoadReportConfigs();
            this.EnableButtons(true);
        }

        /// <summary>
        /// Export leaves the table unchanged, so unlike import no reload follows.
        /// </summary>
        private void ExportReportConfigs()
        {
            FReportConfigImportExporter frmExportImport = new FReportConfigImportExporter(enmImportExport.Export);
            frmExportImport.ShowDialog(this);
            frmExportImport.Close();
            frmExportImport.Dispose();
        }

        /// <summary>
        /// A fresh CReportConfig is built from the current row's id and becomes
        /// SelectedReportConfig before the dialog closes with OK.
        /// </summary>
        private void PrintReport()
        {
            if (grdReportConfigs.CurrentRow == null) return;
            rcSelectedReportConfig = new CReportConfig(Convert.ToInt32(((DataRowView)grdReportConfigs.CurrentRow.DataBoundItem)["id"]));
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Enables/disables buttons active/read-only
        /// </summary>
        private void EnableDisableElements()
        {
            // Edit and Delete stay enabled only for rows that are neither built in nor marked
            // read-only. For example, is_built_in = 0 with is_read_only = 1 disables both.
            if (grdReportConfigs.CurrentRow == null) return;
            DataRowView item = (DataRowView)grdReportConfigs.CurrentRow.DataBoundItem;
            if (item != null)
            {
                mnuCommitCancelDelete.cmdDelete.IsEnabled = mnuCommitCancelDelete.cmdEdit.IsEnabled = !Convert.ToBoolean(item["is_built_in"]) && !Convert.ToBoolean(item["is_read_only"]);
            }
        }

        /// <summary>
        /// Persists a name typed into the grid. Read-only toggles also raise CellValueChanged, but
        /// only the name column passes the check below.
        /// </summary>
        private void UpdateMeasurementData(DataGridViewCellEventArgs e)
        {
            // Ensure that the row and column indices are within range.
            if (e.RowIndex >= 0 && e.ColumnIndex == colName.Index)
            {
                // The id is read from the bound DataRow, so the update targets this record even
                // while the grid is sorted.
                DataRow aRow = ((DataRowView)grdReportConfigs.Rows[e.RowIndex].DataBoundItem).Row;
                Int32 intId = Convert.ToInt32(aRow["id"]);
                String strValueChanged = Convert.ToString(grdReportConfigs[e.ColumnIndex, e.RowIndex].Value);
                // Any single quote in the name is doubled before it is placed inside the SQL
                // string literal.
                String strSql = "UPDATE report_configs SET name = '" + strValueChanged.Replace("'", "''") + "' WHERE id = " + intId.ToString();
                CDatabase cDb = new CDatabase();
                cDb.OpenConnection();
                cDb.ExecuteNonQuery(strSql);
                cDb.Dispose();
            }
        }

        #endregion private methods


        #region events

        // form events

        private void FPrintReportSettings_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both Return and Escape end the dialog; see ProcessKeyDown.
        /// </summary>
        private void FPrintReportSettings_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeyDown(e);
        }

        /// <summary>
        /// This runs on every close, including cancel, so the highlighted row is remembered either
        /// way.
        /// </summary>
        private void FPrintReportSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save current selection for next time use
            SaveCurrentConfig();
        }

        // element events

        private void lstConfigs_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes with OK without changing SelectedReportConfig.
        /// </summary>
        private void lstConfigs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The flag becomes true on any change to the check box, whether it is checked or
        /// unchecked.
        /// </summary>
        private void chkPrintMeasurementValues_CheckedChanged(object sender, EventArgs e)
        {
            blnPrintMeasurementValues = true;
        }

        private void cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetCultureInfo();
        }

        #endregion events

        private void grdReportConfigs_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Fires both for user navigation and for the CurrentCell assignments in SetCurrentConfig
        /// and the header click handler, keeping the button states in step with the row.
        /// </summary>
        private void grdReportConfigs_CurrentCellChanged(object sender, EventArgs e)
        {
            EnableDisableElements();
        }

        /// <summary>
        /// A double click on any cell prints the configuration in that row.
        /// </summary>
        private void grdReportConfigs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            PrintReport();
        }

        /// <summary>
        /// The read-only column is marked ReadOnly, so its value changes only here. A click flips
        /// the box, commits the change to the grid and writes the new flag to the database.
        /// </summary>
        private void grdReportConfigs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == colReadOnly.Index && e.RowIndex != -1)
            {
                DataGridViewCell cell = grdReportConfigs.Rows[e.RowIndex].Cells[colReadOnly.Index];
                // A DBNull value casts to null, and negating it stays null, so it falls into the
                // else branch below and stores 0.
                cell.Value = !(cell.Value as Nullable<bool>);
                grdReportConfigs.CommitEdit(DataGridViewDataErrorContexts.Commit);

                string strUpdate = String.Empty;
                if (cell.Value as Nullable<bool> == true)
                {
                    mnuCommitCancelDelete.cmdDelete.IsEnabled = mnuCommitCancelDelete.cmdEdit.IsEnabled = false;
                    // The record is matched by name, not id, so every configuration sharing that
                    // name gets the same flag.
                    strUpdate = "UPDATE report_configs SET is_read_only = 1 WHERE name = '" + grdReportConfigs.Rows[e.RowIndex].Cells[colName.Index].Value.ToString().Replace("'", "''") + "'";
                }
                else
                {
                    DataRowView item = (DataRowView)grdReportConfigs.CurrentRow.DataBoundItem;
                    // Clearing read-only re-enables Edit and Delete unless the current row is
                    // built in.
                    mnuCommitCancelDelete.cmdDelete.IsEnabled = mnuCommitCancelDelete.cmdEdit.IsEnabled = !Convert.ToBoolean(item["is_built_in"]);
                    strUpdate = "UPDATE report_configs SET is_read_only = 0 WHERE name = '" + grdReportConfigs.Rows[e.RowIndex].Cells[colName.Index].Value.ToString().Replace("'", "''") + "'";
                }
                if (strUpdate != null)
                {
                    CDatabase cDb = new CDatabase();
                    cDb.OpenConnection();
                    cDb.ExecuteNonQuery(strUpdate);
                    cDb.Dispose();
                }
            }
        }

        /// <summary>
        /// Also reached when CellContentClick sets the read-only cell; UpdateMeasurementData
        /// ignores every column but the name.
        /// </summary>
        private void grdReportConfigs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateMeasurementData(e);
        }

        /// <summary>
        /// Flips SortDirection from the clicked column's current sort glyph. A column with no glyph
        /// yet is sorted in whatever direction was last used. Afterwards the saved configuration is
        /// reselected if it is found, otherwise the first row.
        /// </summary>
        private void grdReportConfigs_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex >= -1)
            {
                switch (e.ColumnIndex)
                {
                    case 0:
                        // For example, clicking the Name header while its glyph shows Ascending
                        // sorts it Descending.
                        if (colName.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Ascending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Descending;
                        }
                        else if (colName.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Descending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                        }
                        break;
                    case 1:
                        if (colOrientation.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Ascending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Descending;
                        }
                        else if (colOrientation.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Descending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                        }
                        break;
                    case 2:
                        if (colTotalPages.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Ascending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Descending;
                        }
                        else if (colTotalPages.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Descending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                        }
                        break;
                    case 3:
                        if (colReadOnly.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Ascending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Descending;
                        }
                        else if (colReadOnly.HeaderCell.SortGlyphDirection == System.Windows.Forms.SortOrder.Descending)
                        {
                            SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                        }
                        break;
                }
                // The grid's columns use programmatic sorting, so this call is the only thing that
                // sorts them.
                grdReportConfigs.Sort(grdReportConfigs.Columns[e.ColumnIndex], SortDirection);

                BindingSource bs = new BindingSource();
                bs.DataSource = grdReportConfigs.DataSource;
                int n = bs.Find("name", Config.LastSettings.PrintConfigurationName);
                // Without a match the first row becomes current, so the Edit and Delete states
                // still refer to a real row.
                if (n > -1) grdReportConfigs.CurrentCell = grdReportConfigs.Rows[n].Cells[0];
                else if (grdReportConfigs.Rows.Count > 0) grdReportConfigs.CurrentCell = grdReportConfigs.Rows[0].Cells[0];
            }
        }

        /// <summary>
        /// The toolbar is a WPF control hosted in an ElementHost, so its handlers take
        /// RoutedEventArgs.
        /// </summary>
        private void cmdAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            NewReportConfig();
        }

        private void cmdEdit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EditReportConfig();
        }

        private void cmdDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DeleteReportConfig();
        }

        private void cmdPrint_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PrintReport();
        }

        /// <summary>
        /// Cancel leaves SelectedReportConfig unchanged; the FormClosing handler still saves the
        /// current row name.
        /// </summary>
        private void cmdCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void cmdImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ImportReportConfigs();
        }

        private void cmdExport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ExportReportConfigs();
        }

        /// <summary>
        /// Orientation is shown as text only. For example, a stored 0 displays as landscape and 1
        /// or any other number as portrait.
        /// </summary>
        private void grdReportConfigs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == colOrientation.Index && e.RowIndex >= 0)
                e.Value = Convert.ToInt32(e.Value) == 0 ? Translation.txt_landscape : Translation.txt_portrait;
        }
    }

    partial class FPrintReportSettings
    {
        /// <summary>
        /// Holds designer components that need disposal along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every column sorts programmatically. Orientation, pages and read-only are marked
        /// read-only, which leaves the name as the only cell the user can type into.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboLanguage = new Calsaria.Mts.Controls.ComboBoxMts();
            this.hstCommitCancelDelete = new System.Windows.Forms.Integration.ElementHost();
            this.mnuCommitCancelDelete = new Calsaria.Mts.Controls.UCommitCancelDelete();
            this.lblPrintLanguage = new System.Windows.Forms.Label();
            this.grdReportConfigs = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrientation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTotalPages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReadOnly = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportConfigs)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // cboLanguage
            // 
            this.cboLanguage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboLanguage.DropDownHeight = 200;
            this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLanguage.FormattingEnabled = true;
            this.cboLanguage.IntegralHeight = false;
            this.cboLanguage.ItemHeight = 27;
            this.cboLanguage.Location = new System.Drawing.Point(220, 123);
            this.cboLanguage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(564, 27);
            this.cboLanguage.TabIndex = 7;
            this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
            // 
            // hstCommitCancelDelete
            // 
            this.hstCommitCancelDelete.AutoSize = true;
            this.hstCommitCancelDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstCommitCancelDelete.Location = new System.Drawing.Point(0, 0);
            this.hstCommitCancelDelete.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.hstCommitCancelDelete.Name = "hstCommitCancelDelete";
            this.hstCommitCancelDelete.Size = new System.Drawing.Size(1125, 184);
            this.hstCommitCancelDelete.TabIndex = 9;
            this.hstCommitCancelDelete.Child = this.mnuCommitCancelDelete;
            // 
            // lblPrintLanguage
            // 
            this.lblPrintLanguage.Location = new System.Drawing.Point(4, 123);
            this.lblPrintLanguage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPrintLanguage.Name = "lblPrintLanguage";
            this.lblPrintLanguage.Size = new System.Drawing.Size(207, 46);
            this.lblPrintLanguage.TabIndex = 11;
            this.lblPrintLanguage.Text = "Print Language";
            this.lblPrintLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdReportConfigs
            // 
            this.grdReportConfigs.AllowUserToAddRows = false;
            this.grdReportConfigs.AllowUserToDeleteRows = false;
            this.grdReportConfigs.AllowUserToResizeColumns = true;
            this.grdReportConfigs.AllowUserToResizeRows = false;
            this.grdReportConfigs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdReportConfigs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colOrientation,
            this.colTotalPages,
            this.colReadOnly});
            this.grdReportConfigs.Location = new System.Drawing.Point(2, 169);
            this.grdReportConfigs.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdReportConfigs.MultiSelect = false;
            this.grdReportConfigs.Name = "grdReportConfigs";
            this.grdReportConfigs.RowHeadersVisible = false;
            this.grdReportConfigs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdReportConfigs.Size = new System.Drawing.Size(1225, 448);
            this.grdReportConfigs.TabIndex = 12;
            this.grdReportConfigs.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdReportConfigs_CellContentClick);
            this.grdReportConfigs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdReportConfigs_CellFormatting);
            this.grdReportConfigs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdReportConfigs_CellMouseDoubleClick);
            this.grdReportConfigs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdReportConfigs_CellValueChanged);
            this.grdReportConfigs.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdReportConfigs_ColumnHeaderMouseClick);
            this.grdReportConfigs.CurrentCellChanged += new System.EventHandler(this.grdReportConfigs_CurrentCellChanged);
            this.grdReportConfigs.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdReportConfigs_RowEnter);
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.DataPropertyName = "name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colOrientation
            // 
            this.colOrientation.DataPropertyName = "orientation";
            this.colOrientation.HeaderText = "Orientation";
            this.colOrientation.Name = "colOrientation";
            this.colOrientation.ReadOnly = true;
            this.colOrientation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colTotalPages
            // 
            this.colTotalPages.DataPropertyName = "total_pages";
            this.colTotalPages.HeaderText = "Pages";
            this.colTotalPages.Name = "colTotalPages";
            this.colTotalPages.ReadOnly = true;
            this.colTotalPages.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colReadOnly
            // 
            this.colReadOnly.DataPropertyName = "is_read_only";
            this.colReadOnly.HeaderText = "Read Only";
            this.colReadOnly.Name = "colReadOnly";
            this.colReadOnly.ReadOnly = true;
            this.colReadOnly.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // FPrintReportSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1225, 638);
            this.ControlBox = false;
            this.Controls.Add(this.grdReportConfigs);
            this.Controls.Add(this.lblPrintLanguage);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.hstCommitCancelDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.KeyPreview = true;
            this.Name = "FPrintReportSettings";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "calsariaSPEC V 1.0.0.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FPrintReportSettings_FormClosing);
            this.Load += new System.EventHandler(this.FPrintReportSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FPrintReportSettings_KeyDown);
            this.Controls.SetChildIndex(this.hstCommitCancelDelete, 0);
            this.Controls.SetChildIndex(this.cboLanguage, 0);
            this.Controls.SetChildIndex(this.lblPrintLanguage, 0);
            this.Controls.SetChildIndex(this.grdReportConfigs, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportConfigs)).EndInit();
            this.ResumeLayout(false);

        }

        private ComboBoxMts cboLanguage;
        private ElementHost hstCommitCancelDelete;
        private UCommitCancelDelete mnuCommitCancelDelete;
        private Label lblPrintLanguage;
        private DataGridView grdReportConfigs;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colOrientation;
        private DataGridViewTextBoxColumn colTotalPages;
        private DataGridViewCheckBoxColumn colReadOnly;

    }
}
