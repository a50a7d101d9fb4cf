/*
 * Lists saved measurements that have no measurement template in a grid bound to a DataTable, lets
 * the user tick rows through an is_selected column, and passes the ticked rows to CImportExport
 * for export. The constructor wires the hosted menu's events to handlers, and the Load handler
 * fills the grid with the default query. A FilterChanged event reloads the grid with SQL and
 * parameters supplied by the menu. Check all, uncheck all and export all cast the grid's
 * DataSource to a DataTable, so they depend on a load having succeeded. RowPrePaint colours each
 * row from its is_completed value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using View = System.Windows.Forms.View;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Form to export saved measurements.
    /// </summary>
    public partial class FExportMeasurements : Mts.Controls.FormMts
    {
        /// <summary>
        /// Device manager given at construction and handed to each CMeasurement created for a
        /// preview.
        /// </summary>
        private CMeasurementDeviceManager objDeviceManager = null;
        private CMeasurement objMeasurement = null;

        public CMeasurement Measurement { get { return objMeasurement; } }

        /// <summary>
        /// InitializeComponent must run first because it creates mnuMeasurementTemplates, whose
        /// properties and events are used next. Translate runs last so its texts overwrite the
        /// designer's column headers.
        /// </summary>
        public FExportMeasurements(CMeasurementDeviceManager objDeviceManager)
        {
            this.objDeviceManager = objDeviceManager;

            InitializeComponent();

            mnuMeasurementTemplates.FilterType = enmFilterType.ExportMeasurements;
            // Each menu action is routed to a handler below. FilterChanged replaces the grid's
            // content with the menu's query.
            mnuMeasurementTemplates.ExportMeasurementsClicked += mnuExportMeasurement_ExportMeasurementsClicked;
            mnuMeasurementTemplates.CheckAllClicked += mnuExportMeasurement_CheckAllClicked;
            mnuMeasurementTemplates.UnCheckAllClicked += mnuExportMeasurement_UnCheckAllClicked;
            mnuMeasurementTemplates.CancelButtonClicked += mnuExportMeasurement_CancelButtonClicked;
            mnuMeasurementTemplates.HelpButtonClicked += mnuExportMeasurement_HelpButtonClicked;
            mnuMeasurementTemplates.FilterChanged += mnuExportMeasurement_FilterChanged;

            InitializeForm();
            Translate();
        }

        #region Private

        private void InitializeForm()
        {
            // In WinForms, Anchor and Dock exclude each other, so this replaces the designer's
            // Dock.Fill on both views. The controls keep their designer position and size and
            // stretch with the form.
            grdMeasurements.Anchor = lvwMeasurements.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
        }

        /// <summary>
        /// Only the headers listed here are translated. The Export, ID, User and Creation date
        /// columns keep the text set in the designer.
        /// </summary>
        public override void Translate()
        {
            colName.HeaderText = Translation.txt_name;
            colCompany.HeaderText = Translation.txt_company;
            colCustomer.HeaderText = Translation.txt_customer;
            colOrderNumber.HeaderText = Translation.txt_order;
            colMachineType.HeaderText = Translation.txt_machine_type;
            colSerialNumber.HeaderText = Translation.txt_serial_number;
            colDescription.HeaderText = Translation.txt_description;
            mnuMeasurementTemplates.tabMeasurementTemplates.Header = Translation.txt_measurement;
        }

        private void LoadMeasurementIntoGrid()
        {
            // A null SQL string selects the built-in default query below, with no parameters.
            LoadMeasurementIntoGrid(null, new List<SqlCeParameter>());
        }

        /// <summary>
        /// A supplied SQL string runs as given with its parameters. If the connection cannot be
        /// opened, DataSource is left unchanged, so the grid keeps its previous table or stays
        /// unbound.
        /// </summary>
        private void LoadMeasurementIntoGrid(string strSQL, List<SqlCeParameter> lstParameters)
        {
            CTrace.TraceStartMethod();
            // Only the designer columns are shown; each binds to a result column through its
            // DataPropertyName.
            grdMeasurements.AutoGenerateColumns = false;

            CDatabase objDatabase = new CDatabase();
            if (objDatabase.OpenConnection())
            {
                if (strSQL == null)
                {
                    // The constant is_selected column gives every row an unticked Export box. The
                    // LEFT JOIN plus IS NULL keeps only measurements with no measurement_templates
                    // row. The INNER JOIN drops measurements without a matching user. DISTINCT
                    // removes duplicate joined rows, and rows are ordered by descending id.
                    strSQL = "SELECT DISTINCT 'False' as is_selected,";
                    strSQL += "measurements.id,";
                    strSQL += "measurements.name,";
                    strSQL += "measurements.description,";
                    strSQL += "measurements.company,";
                    strSQL += "measurements.customer,";
                    strSQL += "measurements.machine_type,";
                    strSQL += "measurements.serial_number,";
                    strSQL += "measurements.date_time_begin,";
                    strSQL += "measurements.date_time_end,";
                    strSQL += "measurements.is_completed,";
                    strSQL += "(users.first_name + ' ' + users.last_name) as user_name FROM measurements ";
                    strSQL += "INNER JOIN users ON users.id = measurements.id_user ";
                    strSQL += "LEFT JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
                    strSQL += "WHERE measurement_templates.id_measurement IS NULL ";
                    strSQL += "ORDER BY id DESC ";
                }
                DataTable dtbData = objDatabase.GetDatabaseData(strSQL, lstParameters, "measurements");
                // Setting the primary key requires unique, non-null ids, so a filter query that
                // returns the same id twice makes this assignment throw.
                dtbData.PrimaryKey = new DataColumn[] { dtbData.Columns["id"] };
                grdMeasurements.DataSource = dtbData;
            }
            objDatabase.Dispose();
            objDatabase = null;

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Collects every row whose is_selected is true and exports them in one call. If nothing is
        /// ticked, an empty list is passed. Exceptions are traced and shown to the user, not
        /// rethrown.
        /// </summary>
        private void OnExportMeasurements()
        {
            try
            {
                CTrace.TraceStartMethod();

                DataTable dtbMeasurements = (DataTable)grdMeasurements.DataSource;
                // Commits pending row edits so every row is Unchanged before filtering.
                dtbMeasurements.AcceptChanges();
                // A filter expression made of a single column name selects the rows where that
                // column evaluates to true.
                DataRow[] arySelectedRows = dtbMeasurements.Select("is_selected");
                List<DataRow> lstSelectedRows = arySelectedRows.ToList();

                CImportExport objImportExport = new CImportExport();
                objImportExport.ExportMeasurements(lstSelectedRows);

                objImportExport.Dispose();
            }
            catch (System.Exception objException)
            {
                ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), objException);

                CTrace.TraceException(this, objErrorEventArguments);
                CException.ShowException(objErrorEventArguments);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Writes directly to the bound DataRows; the grid shows the change through data binding.
        /// This requires the grid to have been loaded.
        /// </summary>
        private void OnCheckAll()
        {
            DataTable dtbMeasurements = (DataTable)grdMeasurements.DataSource;
            foreach (DataRow drMeasurement in dtbMeasurements.Rows)
                drMeasurement["is_selected"] = true;
        }

        private void OnUncheckAll()
        {
            DataTable dtbMeasurements = (DataTable)grdMeasurements.DataSource;
            foreach (DataRow drMeasurement in dtbMeasurements.Rows)
                drMeasurement["is_selected"] = false;
        }

        /// <summary>
        /// Header clicks arrive with RowIndex -1 and are ignored. Otherwise the measurement whose
        /// id is in the clicked row is loaded through the device manager.
        /// </summary>
        private void ShowSelectedMeasuementPreview(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            DataRow drMeasurement = ((DataRowView)grdMeasurements.Rows[e.RowIndex].DataBoundItem).Row;

            int iMeasurementID = Convert.ToInt32(drMeasurement["id"]);

            CMeasurement clsMeasurement = new CMeasurement(objDeviceManager);
            clsMeasurement.Load(iMeasurementID);
        }

        /// <summary>
        /// Details mode shows the grid. Any other View hides the grid and shows the list view in
        /// that mode. Layout is suspended and a wait cursor is shown during the switch.
        /// </summary>
        private void OnListViewModeChanged(System.Windows.Forms.View view)
        {
            SuspendLayout();
            Cursor.Current = Cursors.WaitCursor;

            if (view == View.Details)
            {
                grdMeasurements.Visible = true;
                lvwMeasurements.Visible = false;
            }
            else
            {
                grdMeasurements.Visible = false;
                lvwMeasurements.Visible = true;
                lvwMeasurements.View = view;
                lvwMeasurements.Invalidate();
            }
            ResumeLayout();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns null when nothing is selected. In details mode the id comes from the row of the
        /// current cell; otherwise it comes from the Tag of the first selected list item.
        /// </summary>
        private int? GetSelectedMeasurementID()
        {
            if (mnuMeasurementTemplates.optShowDetails.IsChecked.Value)
            {
                if (grdMeasurements.CurrentRow == null)
                    return null;
                else
                {
                    int iMeasurementID = Convert.ToInt32(((DataRowView)grdMeasurements.Rows[grdMeasurements.CurrentCell.RowIndex].DataBoundItem).Row["id"]);
                    return iMeasurementID;
                }
            }
            else
            {
                if (lvwMeasurements.SelectedItems.Count <= 0)
                    return null;
                else
                {
                    int iMeasurementID = Convert.ToInt32(lvwMeasurements.SelectedItems[0].Tag);
                    return iMeasurementID;
                }
            }
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Event 'Load' of the form 'FSavedMeasurementViewer'. Does something when the form opens.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void FSavedMeasurementViewer_Load(object sender, EventArgs e)
        {
            // Hides the parent control, if there is one, before filling the grid.
            if (Parent != null)
                Parent.Hide();

            LoadMeasurementIntoGrid();
        }

        /// <summary>
        /// Event 'Closing' of the form 'FSavedMeasurementViewer'. Does something when the form closes.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void FSavedMeasurementViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Event 'ExportMeasurementsClicked' of the current form. Export the selected measurements.
        /// </summary>
        /// <param name="sender">The object which invoked the event.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_ExportMeasurementsClicked(object sender, EventArgs e)
        {
            OnExportMeasurements();
        }

        /// <summary>
        /// Event 'CheckAllClicked' of the current form. Check all measurements in grid.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_CheckAllClicked(object sender, EventArgs e)
        {
            OnCheckAll();
        }

        /// <summary>
        /// Event 'UnCheckAllClicked' of the current form. Uncheck all measurements in grid.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_UnCheckAllClicked(object sender, EventArgs e)
        {
            OnUncheckAll();
        }

        /// <summary>
        /// Event 'CancelButtonClicked' of the current form. Close form window.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_CancelButtonClicked(object sender, EventArgs e)
        {
            // A caller that opened the form with ShowDialog receives Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Event 'LargeIconsButtonClicked' of the current form. Shows measurement list as large icons.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_LargeIconsButtonClicked(object sender, EventArgs e)
        {
            OnListViewModeChanged(System.Windows.Forms.View.LargeIcon);
        }

        /// <summary>
        /// Event 'SmallIconsButtonClicked' of the current form. Shows measurement list as small icons.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_SmallIconsButtonClicked(object sender, EventArgs e)
        {
            OnListViewModeChanged(System.Windows.Forms.View.SmallIcon);
        }

        /// <summary>
        /// Event 'DetailsButtonClicked' of the current form. Shows measurement list as details.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_DetailsButtonClicked(object sender, EventArgs e)
        {
            OnListViewModeChanged(System.Windows.Forms.View.Details);
        }

        /// <summary>
        /// Event 'HelpButtonClicked' of the current form. Show help contents.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuExportMeasurement_HelpButtonClicked(object sender, EventArgs e)
        {
            // Opens the help file whose name CHelp supplied to helpProvider in
            // InitializeComponent.
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        /// <summary>
        /// Event 'FilterChanged' of the menu. Reloads the grid with the filtered measurements.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="filterType">Type of the filter.</param>
        /// <param name="strSQL">SQL statement of the filter.</param>
        /// <param name="lstParameters">Parameters of the SQL statement.</param>
        /// <param name="searchText">Search text.</param>
        private void mnuExportMeasurement_FilterChanged(object sender, enmFilterType filterType, string strSQL, List<SqlCeParameter> lstParameters, string searchText = "")
        {
            // The menu's SQL replaces the default query. It must return the columns the grid and
            // RowPrePaint read, including id and is_completed.
            LoadMeasurementIntoGrid(strSQL, lstParameters);
        }

        /// <summary>
        /// A checkbox edit otherwise stays pending until the cell loses focus. Committing it at
        /// once writes the tick into the DataRow, so a following export or Select sees it.
        /// </summary>
        private void grdMeasurements_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (grdMeasurements.IsCurrentCellDirty)
            {
                grdMeasurements.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void grdMeasurements_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void grdMeasurements_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {

        }

        /// <summary>
        /// Paints completed measurements light green and others orange. Selected rows use a green
        /// darkened by 5 percent, or dark orange. Convert.ToBoolean fails on DBNull, so
        /// is_completed must be present and non-null in every row.
        /// </summary>
        private void grdMeasurements_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            DataRow drMeasurement = ((DataRowView)grdMeasurements.Rows[e.RowIndex].DataBoundItem).Row;

            bool blnIsCompleted = Convert.ToBoolean(drMeasurement["is_completed"]);
            grdMeasurements.Rows[e.RowIndex].DefaultCellStyle.BackColor = blnIsCompleted ? Color.LightGreen : Color.Orange;
            grdMeasurements.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = blnIsCompleted ? ControlPaint.Dark(Color.LightGreen, 0.05f) : Color.DarkOrange;
        }

        #endregion

    }
}
