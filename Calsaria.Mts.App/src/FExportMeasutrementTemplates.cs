/*
 * Shows measurements that have template records in a grid, lets the operator tick rows and export
 * them, and writes cell edits straight back to the measurements table. The constructor wires the
 * menu's events. On load, the built-in query fills a DataTable that becomes the grid's DataSource.
 * Filter changes reload it with the menu's own SQL, and check all, uncheck all and export all work
 * on that same table through its is_selected column. An edited cell is first committed to the
 * table by the dirty-state handler; CellEndEdit then builds a single-column UPDATE for that row's
 * id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    public partial class FExportMeasutrementTemplates : FormMts
    {
        

        #region initialization
        /// <summary>
        /// InitializeComponent must run before the menu is touched, because it creates
        /// mnuExportMeasurementTemplates and the grid that every wired handler relies on.
        /// </summary>
        public FExportMeasutrementTemplates( Calsaria.Mts.Devices.CMeasurementDeviceManager objDeviceManager)
        {
            this.objDeviceManager = objDeviceManager;
            InitializeComponent();

            // InitializeForm sets FilterType again further down, so the value in force once
            // construction ends is ExportMeasurementTemplates.
            mnuExportMeasurementTemplates.FilterType = enmFilterType.ExportMeasurements;
            

            // All the check, uncheck and export handlers cast the grid's DataSource to a
            // DataTable, so they need a successful load to have happened first.
            mnuExportMeasurementTemplates.ExportMeasurementsClicked += this.mnuExportMeasurementTemplates_ExportMeasurementsClicked;
            mnuExportMeasurementTemplates.CheckAllClicked += this.mnuExportMeasurementTemplates_CheckAllClicked;
            mnuExportMeasurementTemplates.UnCheckAllClicked += this.mnuExportMeasurementTemplates_UnCheckAllClicked;

            mnuExportMeasurementTemplates.CancelButtonClicked += this.mnuExportMeasurementTemplates_CancelButtonClicked;
            mnuExportMeasurementTemplates.HelpButtonClicked += this.mnuExportMeasurementTemplates_HelpButtonClicked;

            mnuExportMeasurementTemplates.FilterChanged += this.mnuExportMeasurementTemplates_FilterChanged;

            //set the position of the window to the top left of the working area
            Screen objWindowsScreen = Screen.FromPoint(Cursor.Position);
            // The screen is found from the cursor, so on a multi-monitor setup the form goes to
            // the top-left of the working area (taskbar excluded) of the screen the mouse is on.
            Location = objWindowsScreen.WorkingArea.Location;   

            InitializeForm();

            // translate the UI
            Translate();
        }

        /// <summary>
        /// Runs after InitializeComponent, so its settings override the designer's values for the
        /// same properties.
        /// </summary>
        private void InitializeForm()
        {
            // In Windows Forms, setting Anchor resets Dock to None, so both views lose the
            // designer's Dock.Fill and stretch with all four form edges from their designer
            // bounds.
            this.grdMeasurementTemplates.Anchor = this.lvwMeasurements.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
           
            //default is show measurement templates
            mnuExportMeasurementTemplates.FilterType = enmFilterType.ExportMeasurementTemplates;

        }

        #endregion

        #region overrides
        /// <summary>
        /// Only the text columns are translated; ID, Export and A1 to A9 keep the header text set
        /// in the designer.
        /// </summary>
        public override void Translate()
        {
            //column headers
            colName.HeaderText = Translation.txt_name;
            colMachineType.HeaderText = Translation.txt_machine_type;
            colDimension.HeaderText = Translation.txt_dimension;
            colMaterial.HeaderText = Translation.txt_material;
            colCondition.HeaderText = Translation.txt_condition;
            colCostCentre.HeaderText = Translation.txt_cost_centre;
            colInstallationSite.HeaderText = Translation.txt_installation_site;
            colCompany.HeaderText = Translation.txt_company;
            colCustomer.HeaderText = Translation.txt_customer;
            colDescription.HeaderText = Translation.txt_description;

            //translate ribbon panes
            mnuExportMeasurementTemplates.tabMeasurementTemplates.Header = Translation.txt_measurement;
        }
        #endregion

        #region method

        /// <summary>
        /// A null SQL string makes the overload below use its built-in query, and the empty list
        /// means that query runs without parameters.
        /// </summary>
        private void LoadMeasurementIntoGrid()
        {
            LoadMeasurementIntoGrid(null, new List<SqlCeParameter>());
        }

        /// <summary>
        /// Replaces the grid's DataSource with a new DataTable read from the query in strSQL, or
        /// from the built-in query when strSQL is null.
        /// </summary>
        private void LoadMeasurementIntoGrid(string strSQL, List<SqlCeParameter> lstParameters)
        {
            CTrace.TraceStartMethod();

           
            // With auto-generation off, only the designer columns are shown, bound through their
            // DataPropertyName; extra result columns such as serial_number or user_name stay in
            // the table but get no grid column.
            this.grdMeasurementTemplates.AutoGenerateColumns = false;

            // get the measurement templates
            Calsaria.Mts.Database.CDatabase objDatabase = new Calsaria.Mts.Database.CDatabase();

            // If the connection does not open, nothing is queried and the grid keeps its previous
            // DataSource, which is null before the first successful load.
            if (objDatabase.OpenConnection())
            {
                if (strSQL == null)
                {
                    // The constant 'False' starts every row unticked, and the Export column is
                    // bound to is_selected.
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
                    strSQL += "measurements.a1,";
                    strSQL += "measurements.a2,";
                    strSQL += "measurements.a3,";
                    strSQL += "measurements.a4,";
                    strSQL += "measurements.a5,";
                    strSQL += "measurements.a6,";
                    strSQL += "measurements.a7,";
                    strSQL += "measurements.a8,";
                    strSQL += "measurements.a9,";
                    // LEFT JOIN keeps measurements that have no matching user; user_name is then
                    // null for those rows.
                    strSQL += "(users.first_name + ' ' + users.last_name) as user_name FROM measurements ";
                    strSQL += "LEFT JOIN users ON users.id = measurements.id_user ";
                    // The INNER JOIN keeps only measurements with a template row. A measurement
                    // with two template rows would appear twice, but DISTINCT merges the identical
                    // rows back into one.
                    strSQL += "INNER JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
                    strSQL += "WHERE measurement_templates.id_measurement IS NOT NULL ";
                    strSQL += "ORDER BY id DESC ";
                }

                // A query from the filter menu must also return the is_selected and id columns,
                // because the primary key below and the check, export and save code all read them
                // by name.
                DataTable dtTest = objDatabase.GetDatabaseData(strSQL, lstParameters, "measurements");
                // Keying the table on id requires each id to be unique and non-null; setting the
                // key on a table with a duplicate id throws.
                dtTest.PrimaryKey = new DataColumn[] { dtTest.Columns["id"] };
                this.grdMeasurementTemplates.DataSource = dtTest;
            }

            // Runs whether or not the connection opened.
            objDatabase.Dispose();
            objDatabase = null;

            CTrace.TraceEndMethod();

        }

        /// <summary>
        /// Writes to the DataTable rather than to grid cells; data binding then redraws every check
        /// box as ticked.
        /// </summary>
        private void OnCheckAll()
        {
            DataTable dt = (DataTable)this.grdMeasurementTemplates.DataSource;
            foreach (DataRow row in dt.Rows)
            {
                row["is_selected"] = true;
            }
        }

        /// <summary>
        /// Same as OnCheckAll, but it clears the flag on every loaded row.
        /// </summary>
        private void OnUncheckAll()
        {
            DataTable dt = (DataTable)this.grdMeasurementTemplates.DataSource;
            foreach (DataRow row in dt.Rows)
            {
                row["is_selected"] = false;
            }
        }

        /// <summary>
        /// Collects the ticked rows and passes them to CImportExport. Any exception is traced and
        /// shown to the operator instead of leaving this method.
        /// </summary>
        private void OnExportMeasurements()
        {
            try
            {
                CTrace.TraceStartMethod();
              
                // get the check boxes and get the record to export
                DataTable dt = (DataTable)this.grdMeasurementTemplates.DataSource;
                // AcceptChanges ends any pending row edits and marks rows Unchanged, so the select
                // below sees committed values.
                dt.AcceptChanges();

                // The filter expression is just the column name, so a row matches when is_selected
                // evaluates to true. For example, 3 ticked rows out of 10 give an array of 3.
                DataRow[] drSelected = dt.Select("is_selected");
                 
                List<DataRow> lstRecordsToExport = drSelected.ToList();
                
                // CImportExport receives whole DataRows, so it can read any column the query
                // returned, not only those shown in the grid.
                Calsaria.Mts.Measurement.CImportExport objImportExport = new Calsaria.Mts.Measurement.CImportExport();
                objImportExport.ExportMeasurements(lstRecordsToExport);
                
                objImportExport.Dispose();
            }
            catch (Exception ex)
            {
                ErrorEventArguments objE = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objE);

                // The same argument object is both traced and shown, so the log and the message
                // refer to the same method and exception.
                CException.ShowException(objE);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Saves one edited cell at once as an UPDATE on the measurements row whose id is bound to
        /// the grid row, independent of any export.
        /// </summary>
        private void SaveChanges(DataGridViewCellEventArgs e)
        {
            //invoke when operator chnage any cell, save the changes in database.
            
            if (e.RowIndex >= 0)
            {
                // A RowIndex of -1 means a header cell, which the enclosing check skips.
                // DataBoundItem is a DataRowView because the DataSource is a DataTable.
                DataRowView selectedRow = (DataRowView)this.grdMeasurementTemplates.Rows[e.RowIndex].DataBoundItem;
                DataRow row = selectedRow.Row;
                // The id comes from the bound row rather than from the read-only ID cell, so it
                // does not depend on where that column is shown.
                int iMeasurementID = Convert.ToInt32(row["id"]);

                // Convert.ToString turns a null or DBNull cell into an empty string, so clearing a
                // cell stores ''. Doubling single quotes keeps the value inside the quoted SQL
                // literal, e.g. 5' gap becomes 5'' gap.
                string strValue = Convert.ToString(this.grdMeasurementTemplates[e.ColumnIndex, e.RowIndex].Value).Replace("'", "''");

                string strSQL = null;

                // The switch uses the column's designer Name, not its header, so translated
                // headers do not change which database column is updated. Columns without a case,
                // such as colExport and colID, leave strSQL null and nothing is written.
                switch (this.grdMeasurementTemplates.Columns[e.ColumnIndex].Name)
                {
                    // Both column names update the same name field.
                    case "colName":
                    case "colTemplateName":

                        strSQL = "UPDATE measurements SET name = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colDescription":

                        strSQL = "UPDATE measurements SET description = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colCompany":

                        strSQL = "UPDATE measurements SET company = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colCustomer":

                        strSQL = "UPDATE measurements SET customer ='" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colOrderNumber":

                        strSQL = "UPDATE measurements SET order_number='" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colMachineType":

                        strSQL = "UPDATE measurements SET machine_type = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colDimension":

                        strSQL = "UPDATE measurements SET dimension = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colCondition":

                        strSQL = "UPDATE measurements SET condition = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colCostCentre":

                        strSQL = "UPDATE measurements SET cost_centre = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;


                    case "colInstallationSite":

                        strSQL = "UPDATE measurements SET installation_site = '" + strValue + "' WHERE id =" + iMeasurementID.ToString();
                        break;

                    
                    case "colCertificateNumber":

                        strSQL = "UPDATE measurements SET certificate_number = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colTemperatureBegin":

                        strSQL = "UPDATE measurements SET temperature_begin = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colTemperatureEnd":

                        strSQL = "UPDATE measurements SET temperature_end = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colTemperatureTopBegin":

                        strSQL = "UPDATE measurements SET temperature_top_begin = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colTemperatureTopEnd":

                        strSQL = "UPDATE measurements SET temperature_top_end = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colTemperatureBottomBegin":

                        strSQL = "UPDATE measurements SET temperature_bottom_begin = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colTemperatureBottomEnd":

                        strSQL = "UPDATE measurements SET temperature_bottom_end = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colHumidity":

                        strSQL = "UPDATE measurements SET humidity = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colHumidityBegin":
                        
                        strSQL = "UPDATE measurements SET humidity_begin = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colHumidityEnd":

                        strSQL = "UPDATE measurements SET humidity_end = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colMaterial":

                        strSQL = "UPDATE measurements SET material = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA1":

                        strSQL = "UPDATE measurements SET a1 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA2":

                        strSQL = "UPDATE measurements SET a2 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA3":

                        strSQL = "UPDATE measurements SET a3 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA4":

                        strSQL = "UPDATE measurements SET a4 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA5":

                        strSQL = "UPDATE measurements SET a5 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA6":

                        strSQL = "UPDATE measurements SET a6 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA7":

                        strSQL = "UPDATE measurements SET a7 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA8":

                        strSQL = "UPDATE measurements SET a8 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;

                    case "colA9":

                        strSQL = "UPDATE measurements SET a9 = '" + strValue + "' WHERE id = " + iMeasurementID.ToString();
                        break;
                }

                // save the value in database
                if (strSQL != null)
                {
                    // Each edit opens its own connection and is written to the database at once,
                    // before any export and with no undo.
                    Calsaria.Mts.Database.CDatabase objDatabase = new Calsaria.Mts.Database.CDatabase();
                    objDatabase.OpenConnection();
                    objDatabase.ExecuteNonQuery(strSQL);
                    objDatabase.Dispose();
                }
            }
        }
        #endregion

        #region  button handling
        /// <summary>
        /// when the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FExportMeasutrementTemplates_Load(object sender, EventArgs e)
        {
            //hide the top level parent
            if (Parent != null) Parent.Hide();

            // The first fill uses the built-in query; the filter menu can replace it later.
            LoadMeasurementIntoGrid();
        }

        #endregion

        #region filter
        /// <summary>
        /// Only strSQL and lstParameters are used; filterType and searchText are ignored, and a
        /// null strSQL falls back to the built-in query.
        /// </summary>
        private void mnuExportMeasurementTemplates_FilterChanged(object sender, enmFilterType filterType, string strSQL, List<SqlCeParameter> lstParameters, string searchText = "")
        {
            LoadMeasurementIntoGrid(strSQL,lstParameters);
        }
        #endregion

        #region events
        private void mnuExportMeasurementTemplates_HelpButtonClicked(object sender, EventArgs e)
        {

        }
        

        /// <summary>
        /// Check all measurement templates.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuExportMeasurementTemplates_CheckAllClicked(object sender, EventArgs e)
        {
           OnCheckAll();
        }

        private void mnuExportMeasurementTemplates_UnCheckAllClicked(object sender, EventArgs e)
        {
            OnUncheckAll();
        }
        private void mnuExportMeasurementTemplates_ExportMeasurementsClicked(object sender, EventArgs e)
        {
            OnExportMeasurements();
        }

        private void mnuExportMeasurementTemplates_CancelButtonClicked(object sender, EventArgs e)
        {
            //close the dialog
            this.DialogResult = DialogResult.Cancel;
            // The DialogResult is set before Close so a caller that opened the form modally sees
            // Cancel.
            Close();
        }
        #endregion
        /// <summary>
        /// Commit the edited cell value as the user changes it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurementTemplates_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box cell otherwise stays dirty until focus leaves it. Committing on each
            // change writes the tick into is_selected at once, so check all and export read
            // current values.
            if (this.grdMeasurementTemplates.IsCurrentCellDirty)
            {
                // commit the edit so the value is written to the data source
                grdMeasurementTemplates.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void grdMeasurementTemplates_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // CellEndEdit also fires for the Export check box, but SaveChanges has no case for
            // colExport, so ticking a row writes nothing to the database.
            SaveChanges(e);
        }
    }
}
