/*
 * Lists saved measurement templates from the database and returns a new measurement built as a
 * copy of the one the user picks. Two controls show the same query result: a ListView for the
 * large and small icon views, and a DataGridView for the details view. The view field decides
 * which control is visible and whose selection counts, and OnListViewModeChanged keeps it in step
 * and carries the selection across. ShowMeasurementTemplates refills both controls on load and
 * after each filter change, then starts LoadImages to add layout thumbnails. Name and field edits
 * go straight to the measurements table, and grid column order, width and visibility are kept in
 * the configuration.
 */
namespace Calsaria.Mts.App
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    using Calsaria.Mts.Controls;
    using Calsaria.Mts.Database;
    using Calsaria.Mts.Devices;
    using Calsaria.Mts.Measurement;
using View = System.Windows.Forms.View;

    public class FMeasurementTemplateSelector : FormMtsApp
    {
        /// <summary>
        /// Visible in the two icon views. Each item's Tag holds the template id as a boxed int, and
        /// its image key is the same id as text, which is the key LoadImagesThread adds thumbnails
        /// under.
        /// </summary>
        private ListViewMts lvwMeasurementTemplates;
        private System.Windows.Forms.ImageList imgSmallList;
        private ColumnHeader colName;
        private ColumnHeader colDescription;
        private ImageList imgLargeList;
        private System.Windows.Forms.Integration.ElementHost hstMenu;
        private UMenuLoadTemplate mnuExportTemplates;
        private PictureBox picBranding;
        /// <summary>
        /// Visible in the details view and bound to the DataTable from ShowMeasurementTemplates.
        /// Each designer column is matched to a table column by DataPropertyName, and column
        /// settings in the configuration are keyed by that same name.
        /// </summary>
        private Mts.Controls.DataGridViewMts grdMeasurementTemplates;
        private ContextMenuStrip cmsSavedMeasurementsGrid;
        private ToolStripMenuItem mnuConfiguration;
        private DataGridViewTextBoxColumn colID;
        private DataGridViewTextBoxColumn colUserName;
        private DataGridViewTextBoxColumn colTemplateName;
        private DataGridViewTextBoxColumn colTemplateDescription;
        private DataGridViewTextBoxColumn colCompany;
        private DataGridViewTextBoxColumn colCustomer;
        private DataGridViewTextBoxColumn colMachineType;
        private DataGridViewTextBoxColumn colDimension;
        private DataGridViewTextBoxColumn colCondition;
        private DataGridViewTextBoxColumn colCostCenter;
        private DataGridViewTextBoxColumn colInstallationSite;
        private DataGridViewTextBoxColumn colCreationDateTime;
        private DataGridViewTextBoxColumn colMaterial;
        private DataGridViewTextBoxColumn colA1;
        private DataGridViewTextBoxColumn colA2;
        private DataGridViewTextBoxColumn colA3;
        private DataGridViewTextBoxColumn colA4;
        private DataGridViewTextBoxColumn colA5;
        private DataGridViewTextBoxColumn colA6;
        private DataGridViewTextBoxColumn colA7;
        private DataGridViewTextBoxColumn colA8;
        private DataGridViewTextBoxColumn colA9;
        /// <summary>
        /// Passed to the CMeasurement constructor when a template is loaded. It stays null when the
        /// form is built with the parameterless constructor.
        /// </summary>
        private CMeasurementDeviceManager objDeviceManager = null;
        /// <summary>
        /// Starts as Details, matching the designer state where the grid is visible and the
        /// ListView hidden. CreateMeasurementFromTemplate reads it to decide which control's
        /// selection to use.
        /// </summary>
        private View view = View.Details;

        /// <summary>
        /// Set by the OK and double-click handlers to the result of CreateMeasurementFromTemplate,
        /// so after an attempt with nothing selected it is null.
        /// </summary>
        public CMeasurement Measurement { get { return objMeasurement; } }
        private System.ComponentModel.IContainer components = null;

        #region Constructors
        /// <summary>
        /// Builds only the designer controls. None of this form's menu handlers are attached and
        /// the saved column settings are not applied.
        /// </summary>
        public FMeasurementTemplateSelector()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The menu handlers, the visible delete button and the first pass of SetColumnsSettings
        /// all depend on this constructor. SetColumnDisplayIndex and SaveColumnWidth need the
        /// settings entries that pass creates.
        /// </summary>
        public FMeasurementTemplateSelector(CMeasurementDeviceManager objDeviceManager)
        {
            this.InitializeComponent();
            this.objDeviceManager = objDeviceManager;
            
            //Export/Import Template Menu
            this.mnuExportTemplates.FilterType = enmFilterType.MeasurementTemplates;
            this.mnuExportTemplates.OkButtonClicked += new EventHandler(this.mnuMeasurementTemplate_OkButtonClicked);
            this.mnuExportTemplates.CancelButtonClicked += new EventHandler(this.mnuMeasurementTemplate_CancelButtonClicked);
            this.mnuExportTemplates.DeleteButtonClicked += new EventHandler(this.mnuMeasurementTemplate_DeleteButtonClicked);
            this.mnuExportTemplates.LargeIconsButtonClicked += new EventHandler(this.mnuMeasurementTemplate_LargeIconsButtonClicked);
            this.mnuExportTemplates.SmallIconsButtonClicked += new EventHandler(this.mnuMeasurementTemplate_SmallIconsButtonClicked);
            this.mnuExportTemplates.DetailsButtonClicked += new EventHandler(this.mnuMeasurementTemplate_DetailsButtonClicked);
            this.mnuExportTemplates.FilterChanged += new UMenuLoadTemplate.FilterChangedEventHandler(this.mnuMeasurementTemplate_FilterChanged);
            this.mnuExportTemplates.HelpButtonClicked += new EventHandler(this.mnuMeasurementTemplate_HelpButtonClicked);
            // The delete button is hidden by default in this menu and is shown only in this
            // dialog.
            this.mnuExportTemplates.cmdDelete.Visibility = System.Windows.Visibility.Visible;

            // Datagrid columns
            this.grdMeasurementTemplates.AutoGenerateColumns = false;
            // Column settings are applied once here, before the first load, so the saved layout is
            // in place when rows arrive.
            this.SetColumnsSettings();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Only the editable data columns get translated headers. The id, user, creation time and
        /// A1 to A9 columns keep their designer text.
        /// </summary>
        public override void Translate()
        {
            //Title
            this.Text = Translation.txt_measuring_pattern;

            // Datagrid columns
            this.colTemplateName.HeaderText = Translation.txt_measurement_name;
            this.colTemplateDescription.HeaderText = Translation.txt_description;
            this.colCompany.HeaderText = Translation.txt_manufacturer;
            this.colCustomer.HeaderText = Translation.txt_customer;
            this.colMachineType.HeaderText = Translation.txt_object;
            this.colDimension.HeaderText = Translation.txt_dimensions;
            this.colCondition.HeaderText = Translation.txt_condition;
            this.colCostCenter.HeaderText = Translation.txt_cost_centre;
            this.colInstallationSite.HeaderText = Translation.txt_installation_site;
            this.colMaterial.HeaderText = Translation.txt_material;
        }

        /// <summary>
        /// Runs one query and refills both views from its result. The menu's FilterChanged event
        /// supplies the SQL and its parameters, while the Load handler passes null and an empty
        /// list to get the default query.
        /// </summary>
        private void ShowMeasurementTemplates(string strSQL, List<SqlCeParameter> lstParameters)
        {
            // Nothing is loaded before the window handle exists. The Load handler calls this again
            // with the default query once the form is shown.
            if (!this.IsHandleCreated)
                return;

            // A new database object is made on each call and released in the finally block below.
            CDatabase objDB = new CDatabase();
            try
            {
                // When the connection cannot be opened, both views keep whatever they showed
                // before.
                if (!objDB.OpenConnection())
                {
                    CTrace.TraceWarning("Opening database failed");
                    return;
                }

                // A null query means the default: templates that have at least one figure, newest
                // id first. DISTINCT removes the duplicate rows the join to measurement_figures
                // gives for templates with several figures.
                if (strSQL == null)
                {
                    strSQL = "SELECT DISTINCT measurements.id,measurements.name,measurements.description,version_key,customer,company,machine_type,dimension,condition,cost_centre,installation_site,creation_date_time,material,a1,a2,a3,a4,a5,a6,a7,a8,a9 ";
                    strSQL += "FROM measurements ";
                    strSQL += "INNER JOIN measurement_templates ON measurement_templates.id_measurement =  measurements.id ";
                    strSQL += "INNER JOIN measurement_figures ON measurement_figures.id_measurement = measurements.id ";
                    strSQL += "ORDER BY id DESC";
                }
                // The rows come back as one DataTable. It feeds the ListView loop first and is
                // then bound to the grid.
                DataTable dt = objDB.GetDatabaseData(strSQL, lstParameters, "measurement_templates");

                // One 10-point regular font in the form's family is created per load and shared by
                // every item added below.
                Font fontText = new Font(this.Font.FontFamily, 10, FontStyle.Regular);

                // Old items are cleared so that a filter change replaces the list instead of
                // adding to it. The image lists are not cleared, so thumbnails read earlier are
                // reused by LoadImagesThread.
                this.lvwMeasurementTemplates.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    //Load measurement
                    Int32 intIDMeasurement = Convert.ToInt32(row["id"]);
                    string strName = Convert.ToString(row["name"]);
                    string strDescription = Convert.ToString(row["description"]);                    
                    // version_key is read as a byte and cast to the figure group enum. Only
                    // templates whose group is in the licensed features are added to the ListView.
                    enmFigureAndFunctionGroups enmMeasurementGroup = (enmFigureAndFunctionGroups)Convert.ToByte(row["version_key"]);

                    //Check licence to see if it's possible to load this measurement
                    if(Program.lic.LicencedFeatures.Contains(enmMeasurementGroup))
                    {
                        //and add to listview
                        ListViewItem lvwItem = new ListViewItem(strName, intIDMeasurement.ToString());
                        // The item's image key, set in the constructor call above, is the id as
                        // text. The Tag must be a boxed int, because DeleteMeasurementTemplate
                        // compares it with intID.Equals and SaveChanges casts it with (int).
                        lvwItem.Tag = intIDMeasurement;
                        lvwItem.ForeColor = Color.Black;
                        lvwItem.Font = fontText;
                        // Only the name and description go into the ListView. The other fields are
                        // seen only in the grid.
                        lvwItem.SubItems.Add(strDescription);

                        this.lvwMeasurementTemplates.Items.Add(lvwItem);
                    }
                }

                // The grid is bound to every row returned, including those the licence check left
                // out of the ListView. OnListViewModeChanged maps selections between the two views
                // by template id.
                this.grdMeasurementTemplates.DataSource = dt;

                // Images are requested after the items exist, because LoadImagesThread walks the
                // ListView items to decide which images to read.
                this.LoadImages();
            }
            finally
            {
                // The connection is disposed on every path, including the early return when
                // opening fails.
                objDB.Dispose();
            }
        }

        /// <summary>
        /// Loads the selected template by id and clones it. The clone becomes a new measurement:
        /// IsTemplate is cleared, its first figure gets focus, it gets a fresh GUID, and each
        /// figure is created and initialised. When nothing is selected in the visible view, a
        /// warning box is shown and null is returned.
        /// </summary>
        private CMeasurement CreateMeasurementFromTemplate()
        {
            // The selection is checked only in the view currently shown. The hidden view may still
            // hold an older selection.
            if (((this.lvwMeasurementTemplates.SelectedItems.Count == 0) && (this.view != View.Details)) || ((this.grdMeasurementTemplates.SelectedRows.Count == 0) && (this.view == View.Details)))
            {
                MessageBox.Show(this, Translation.msg_no_measuring_pattern_selected, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            CDatabase objDB = new CDatabase();
            objDB.OpenConnection();

            //Measurement
            int intIDMeasurement = this.view == View.Details ? (int)((DataRowView) this.grdMeasurementTemplates.CurrentCell.OwningRow.DataBoundItem)["id"] : (int)this.lvwMeasurementTemplates.SelectedItems[0].Tag;

            //Measurement header
            CMeasurement objSavedMeasurement = new CMeasurement(intIDMeasurement, this.objDeviceManager);

            //Measurement
            this.objMeasurement = objSavedMeasurement.Clone();
            // Only the clone is changed from here on, and objSavedMeasurement is not touched by
            // the lines below.
            this.objMeasurement.IsTemplate = false;
            // Focus starts on the first figure, so the new measurement opens at its beginning.
            this.objMeasurement.FocusFigure(this.objMeasurement.FirstFigure);

            //GUID
            this.objMeasurement.Guid = Guid.NewGuid().ToString();

            // Each figure of the copy is built and initialised before the measurement is handed
            // back to the caller.
            foreach (CFigure objFigure in this.objMeasurement.Figures)
            {
                // CreateFigure is called before InitializeObject for each figure, in that order.
                objFigure.CreateFigure();
                objFigure.InitializeObject();
            }

            objDB.Dispose();

            // The same object is both stored in objMeasurement and returned. The callers assign
            // the return value to objMeasurement again.
            return this.objMeasurement;
        }

        /// <summary>
        /// For the two icon views the ListView's own View property is set. For Details only the
        /// visibility changes, and the ListView keeps its last icon view for the next switch back.
        /// </summary>
        private void OnListViewModeChanged(View view)
        {
            this.view = view;

            switch (view)
            {
                case View.LargeIcon:
                    this.lvwMeasurementTemplates.Visible = true;
                    this.grdMeasurementTemplates.Visible = false;
                    this.lvwMeasurementTemplates.View = view;
                    break;
                case View.SmallIcon:
                    this.lvwMeasurementTemplates.Visible = true;
                    this.grdMeasurementTemplates.Visible = false;
                    this.lvwMeasurementTemplates.View = view;
                    break;
                case View.Details:
                    this.lvwMeasurementTemplates.Visible = false;
                    this.grdMeasurementTemplates.Visible = true;
                    break;
            }

            // The selection is carried over by template id from the view being left, so the same
            // template stays selected after switching.
            if (view == View.Details)
            {
                // When the ListView has no selection, nothing is carried over and the grid keeps
                // whatever rows it had selected.
                if (this.lvwMeasurementTemplates.SelectedIndices.Count > 0)
                {
                    // All grid rows are deselected first, so only one row is left selected.
                    for (int i = 0; i < this.grdMeasurementTemplates.Rows.Count; i++)
                        this.grdMeasurementTemplates.Rows[i].Selected = false;
                    // MultiSelect is off on the ListView, so at most one item is selected and
                    // index 0 is that item.
                    int intListID = Convert.ToInt32(this.lvwMeasurementTemplates.SelectedItems[0].Tag);
                    foreach (DataGridViewRow row in this.grdMeasurementTemplates.Rows)
                        if (Convert.ToInt32(((DataRowView)row.DataBoundItem)["id"]) == intListID)
                            row.Selected = true;
                    // Focus moves to the grid, so keyboard input goes to the view now shown.
                    this.grdMeasurementTemplates.Focus();
                }
            }
            else
            {
                // The same mapping as above, from the grid row to the ListView item.
                if (this.grdMeasurementTemplates.SelectedRows.Count > 0)
                {
                    for (int i = 0; i < this.lvwMeasurementTemplates.Items.Count; i++)
                        this.lvwMeasurementTemplates.Items[i].Selected = false;
                    int intGridID = Convert.ToInt32(((DataRowView)this.grdMeasurementTemplates.SelectedRows[0].DataBoundItem)["id"]);
                    // A grid row whose template failed the licence check has no ListView item, so
                    // in that case the ListView ends up with nothing selected.
                    foreach (ListViewItem item in this.lvwMeasurementTemplates.Items)
                        if (Convert.ToInt32(item.Tag) == intGridID)
                            item.Selected = true;
                    this.lvwMeasurementTemplates.Focus();
                }
            }
        }

        /// <summary>
        /// Starts the thread and returns at once. The images are read later, when the UI thread
        /// runs the call that LoadImagesThread marshals back to it.
        /// </summary>
        private void LoadImages()
        {
            CTrace.TraceStartMethod();

            // The worker runs in an STA apartment. LoadImagesThread marshals its work back to the
            // UI thread straight away.
            Thread thread = new Thread(() => this.LoadImagesThread());
            // The apartment state can only be set before the thread starts, which is why this line
            // comes before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Adds the layout image of each listed template to the image lists, keyed by the template
        /// id as text. Any exception is traced and shown to the user, and it is not rethrown.
        /// </summary>
        private void LoadImagesThread()
        {
            if (this.InvokeRequired)
            {
                // Every call made on the worker thread is sent back to the UI thread here and run
                // there in full, so the ImageLists and ListView are only touched on the thread
                // that owns them. The worker thread started by LoadImages only waits for that
                // call.
                this.Invoke(new Action(() => this.LoadImagesThread()));
                return;
            }
            try
            {
                CTrace.TraceStartMethod();
                CDatabase objDB = new CDatabase();

                // Database non-error
                objDB.OpenConnection();

                // Check every image
                foreach (ListViewItem item in this.lvwMeasurementTemplates.Items)
                {
                    // Tag is the template id set by ShowMeasurementTemplates.
                    Int32 measurementID = Convert.ToInt32(item.Tag);

                    // A template whose image is already in either list is skipped, so reloading
                    // after a filter change only reads new layout images.
                    if ((this.imgSmallList.Images[measurementID.ToString()] == null) && (this.imgLargeList.Images[measurementID.ToString()] == null))
                    {
                        // Only the layout_image column is read, with one query for each template
                        // that has no cached image.
                        string sql = "SELECT layout_image FROM measurements WHERE id =" + measurementID.ToString();
                        DataRow measurementRow = objDB.GetFirstTableRow(objDB.GetDatabaseData(sql, "measurement_image"), true);
                        if (measurementRow != null)
                        {
                            // The cell is cast directly to a byte array, and the converted image
                            // is checked for null before it is used.
                            Image measurementImage = objDB.ByteArrayToImage((Byte[])measurementRow["layout_image"]);

                            if (measurementImage != null)
                            {
                                // Add the image to the lists that already hold images
                                if (this.imgSmallList.Images.Count > 0)
                                    this.imgSmallList.Images.Add(measurementID.ToString(), measurementImage);
                                // An empty list gets no layout images, so that view shows no
                                // thumbnails. For example, when both lists hold the designer
                                // image, a template with id 17 is added under the key "17" to both
                                // lists.
                                if (this.imgLargeList.Images.Count > 0)
                                    this.imgLargeList.Images.Add(measurementID.ToString(), measurementImage);
                                measurementImage.Dispose();
                                measurementImage = null;
                            }
                        }
                        measurementRow = null;
                    }
                    // The loop runs on the UI thread and reads one image per template, so pending
                    // messages are pumped after each item to keep the dialog repainting and
                    // responsive.
                    System.Windows.Forms.Application.DoEvents();
                }
                objDB.Dispose();
            }
            catch (Exception exc)
            {
                // A failure from the database or from an image conversion ends the loop. It is
                // traced with this method's details and then shown to the user.
                ErrorEventArguments objEventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objEventArgs);
                CException.ShowException(objEventArgs);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Get selected measurement ID
        /// </summary>
        private int? GetSelectedMeasurementID()
        {
            // The view is chosen by grid visibility, which OnListViewModeChanged keeps in step
            // with the view field.
            int? intID = null;

            if (this.grdMeasurementTemplates.Visible) // DetailsView
            {
                if (this.grdMeasurementTemplates.SelectedRows.Count <= 0)
                    return null;

                // The id comes from the row of the current cell, not from SelectedRows. The grid
                // uses single full-row selection.
                intID = (int)((DataRowView)this.grdMeasurementTemplates.CurrentCell.OwningRow.DataBoundItem)["id"];
            }
            else // Thumbnails
            {
                if (this.lvwMeasurementTemplates.SelectedItems.Count <= 0)
                    return null;

                // Returns null when the visible view has no selection, so callers only need to
                // check HasValue.
                intID = Convert.ToInt32(this.lvwMeasurementTemplates.SelectedItems[0].Tag);
            }
            return intID;
        }

        /// <summary>
        /// Asks for confirmation with No as the default button, deletes the template by id, and
        /// removes the matching entry from both views, so no reload is needed.
        /// </summary>
        private void DeleteMeasurementTemplate()
        {
            CTrace.TraceStartMethod();
        
            // Asking msg
            if(MessageBox.Show(this, Translation.msg_do_you_really_want_to_delete_measurement_template, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                return;

            // Get selected measurement ID
            int? intID = this.GetSelectedMeasurementID();
            // The question is asked before the selection is checked. With nothing selected, the
            // user still sees the question and then nothing happens.
            if(!intID.HasValue)
                return;

            // The grid row and the list item are only removed when the database delete reports
            // success. Each loop stops at the first match, because ids are unique.
            if(CMeasurement.Delete(intID.Value))
            {
                // Remove from grid
                foreach(DataGridViewRow row in this.grdMeasurementTemplates.Rows)
                {
                    // The id column must hold an int for this cast to work. intID.Equals compares
                    // the nullable value with the boxed int.
                    if (intID.Equals((int)((DataRowView)row.DataBoundItem)["id"]))
                    {
                        // The loop breaks right after the removal, because the foreach must not
                        // continue over a collection that has changed.
                        this.grdMeasurementTemplates.Rows.Remove(row);
                        this.grdMeasurementTemplates.Invalidate();
                        break;
                    }
                }

                // Remove from ListView
                foreach(ListViewItem item in this.lvwMeasurementTemplates.Items)
                {
                    // intID.Equals(item.Tag) is true only when Tag is a boxed int with the same
                    // value, which is how ShowMeasurementTemplates sets it.
                    if (intID.Equals(item.Tag))
                    {
                        this.lvwMeasurementTemplates.Items.Remove(item);
                        this.lvwMeasurementTemplates.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one edited grid cell back to the measurements table. The target field is chosen
        /// from the grid column's Name. This runs from both CellValueChanged and CellEndEdit.
        /// </summary>
        private void SaveChanges(DataGridViewCellEventArgs e)
        {
            // A negative row index belongs to the header row, which has no data behind it.
            if (e.RowIndex < 0)
                return;
            // Get data bound in a comfortable row
            DataRow row = ((DataRowView)(this.grdMeasurementTemplates.Rows[e.RowIndex].DataBoundItem)).Row;
            
            // The id is taken from the bound DataRow, so it matches the database even when the id
            // column is hidden or moved.
            Int32 intID = Convert.ToInt32(row["id"]);
            // Convert.ToString turns a null or DBNull cell into an empty string, so clearing a
            // cell stores ''.
            string txtValue = Convert.ToString(this.grdMeasurementTemplates[e.ColumnIndex, e.RowIndex].Value);
            string columnName = this.grdMeasurementTemplates.Columns[e.ColumnIndex].Name;
            // Single quotes are doubled because the value is placed inside a quoted SQL literal,
            // so "O'Neil" is written as 'O''Neil'.
            string sqlValue = txtValue.Replace("'", "''");

            // Stays null for columns the switch does not list, and then the database is not
            // touched.
            string strSQL = null;

            // The name is matched against both ListView and grid column names. Columns not listed
            // here, such as id, user and creation time, produce no update.
            switch (columnName)
            {
                // Each pair of case labels writes the same field, so a name edit maps to the name
                // column whichever column name arrives.
                case "colName":
                case "colTemplateName": strSQL = "UPDATE measurements SET name = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colDescription":
                case "colTemplateDescription": strSQL = "UPDATE measurements SET description = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colCompany": strSQL = "UPDATE measurements SET company = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colCustomer": strSQL = "UPDATE measurements SET customer ='" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colOrderNumber": strSQL = "UPDATE measurements SET order_number='" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colMachineType": strSQL = "UPDATE measurements SET machine_type = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colDimension":  strSQL = "UPDATE measurements SET dimension = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colCondition": strSQL = "UPDATE measurements SET condition = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colCostCenter":  strSQL = "UPDATE measurements SET cost_centre = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colInstallationSite": strSQL = "UPDATE measurements SET installation_site = '" + sqlValue + "' WHERE id =" + intID.ToString(); break;
                case "colMaterial": strSQL = "UPDATE measurements SET material = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA1": strSQL = "UPDATE measurements SET a1 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA2": strSQL = "UPDATE measurements SET a2 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA3": strSQL = "UPDATE measurements SET a3 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA4": strSQL = "UPDATE measurements SET a4 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA5": strSQL = "UPDATE measurements SET a5 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA6": strSQL = "UPDATE measurements SET a6 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA7": strSQL = "UPDATE measurements SET a7 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA8": strSQL = "UPDATE measurements SET a8 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
                case "colA9": strSQL = "UPDATE measurements SET a9 = '" + sqlValue + "' WHERE id = " + intID.ToString(); break;
            }

            // The update runs on a connection opened just for it and disposed straight after.
            if (strSQL != null)
            {
                CDatabase objDB = new CDatabase();
                objDB.OpenConnection();
                objDB.ExecuteNonQuery(strSQL);
                objDB.Dispose();

                // After a rename in the grid, the ListView label is updated to match, so icon
                // views show the new name without a reload.
                if (columnName == this.colName.Name || columnName == this.colTemplateName.Name)
                {
                    // The ListView collection is copied to a list so that LINQ can search it by
                    // Tag.
                    var items = Enumerable.Cast<ListViewItem>((System.Collections.IEnumerable)this.lvwMeasurementTemplates.Items).ToList();
                    // The cast (int)li.Tag needs every Tag to be a boxed int. A template that is
                    // not in the ListView, such as one that failed the licence check, gives null
                    // here and nothing changes.
                    var rowLVI = items.FirstOrDefault((ListViewItem li) => (int)li.Tag == intID);
                    if (rowLVI != null)
                    { 
                        rowLVI.Name = txtValue;
                        // SubItems[0] is the item's own text, so the label shown in both icon
                        // views changes.
                        rowLVI.SubItems[0].Text = txtValue;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a ListView rename to the database and then to the grid's DataTable, so the
        /// details view shows the new name without a reload.
        /// </summary>
        private void SaveChanges(LabelEditEventArgs e)
        {
            // A null label means the user ended the edit without changing the text, so nothing is
            // saved.
            if (e.Label == null)
                return;
            
            ListViewItem objListViewItem = this.lvwMeasurementTemplates.Items[e.Item];

            string strLabel = e.Label;

            //Generate SQL to update on 'measurements' the new name where id = ...
            int intIDMeasurement = Convert.ToInt32(objListViewItem.Tag);

            //If the new name it's blank, cancel edit
            if (strLabel == "")
            {
                // Cancelling keeps the old label, and nothing is written to the database.
                e.CancelEdit = true;
            }
            else
            {
                // Single quotes are doubled for the SQL literal, the same way as in the grid
                // overload.
                string strSQL = "UPDATE measurements SET name = '" + strLabel.Replace("'", "''") + "' ";
                strSQL = strSQL + "WHERE id = " + intIDMeasurement.ToString();

                CDatabase objDB = new CDatabase();
                if (objDB.OpenConnection())
                {
                    objDB.ExecuteNonQuery(strSQL);
                    objDB.CloseConnection();
                    objDB.Dispose();
                    objDB = null;

                    //Update datatable
                    DataTable dtbActural = (DataTable)this.grdMeasurementTemplates.DataSource;
                    // A filter such as "id=17" finds the bound row, and setting its name updates
                    // the grid cell shown for it.
                    DataRow[] arRows = dtbActural.Select("id=" + intIDMeasurement.ToString());
                    if (arRows.Length > 0)
                        arRows[0]["name"] = strLabel;
                }
            }
        }

        /// <summary>
        /// Passes the stored settings list to the column dialog. On OK the settings are applied to
        /// the grid, stored back and saved. On Cancel nothing is applied or saved.
        /// </summary>
        private void ShowColumnsConfig()
        {
            // Get config settings
            List<SColumnSettings> lst = Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings;

            // Show form
            FMeasurementTemplatesVisibleColumns form = new FMeasurementTemplatesVisibleColumns(lst);
            // The dialog is disposed right after closing. Only its result is used after that.
            DialogResult enmResult = form.ShowDialog(this);
            form.Dispose();

            // Check user clicked "OK"
            if (enmResult == DialogResult.OK)
            {
                // Load columns settings
                this.SetColumnsSettings();

                // Save changes
                Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings = lst;
                // The configuration is written with Modified, so only changed sections are saved.
                Config.Save(ConfigurationSaveMode.Modified);
            }
        }

        /// <summary>
        /// Applies the saved visibility, width and position to each grid column. A column with no
        /// saved entry gets a new entry at its current display index and width, and is hidden.
        /// After this runs, every column has an entry, which SetColumnDisplayIndex and
        /// SaveColumnWidth rely on.
        /// </summary>
        private void SetColumnsSettings()
        {
            try
            {
                // Get config settings
                List<SColumnSettings> list = Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings;

                // Every grid column is visited in designer order, and each is matched to its
                // settings entry by DataPropertyName.
                foreach (DataGridViewColumn col in this.grdMeasurementTemplates.Columns)
                {
                    // Check if is defined column in config file
                    SColumnSettings cs = list.FirstOrDefault((SColumnSettings c) => c.DataPropertyName == col.DataPropertyName);
                    // The user column always goes to the else branch, so it is hidden every time
                    // the settings are applied.
                    if (cs != null && col.Name != this.colUserName.Name)
                    {
                        // A saved position at or past the column count is ignored, and that column
                        // keeps its designer settings. For example, with 22 columns a saved
                        // position of 22 is skipped.
                        if (cs.Position >= this.grdMeasurementTemplates.ColumnCount)
                            continue;

                        col.Visible = cs.IsVisible;
                        col.Width = cs.Width;
                        // A saved Position of 3, for example, moves the column to the fourth
                        // display slot, and the others shift to make room. During the constructor
                        // this raises ColumnDisplayIndexChanged before the handle exists, so
                        // SetColumnDisplayIndex ignores it.
                        col.DisplayIndex = (cs.Position);
                    }
                    else
                    {
                        // Add new columns settings in list
                        list.Add(new SColumnSettings(col.DataPropertyName, col.DisplayIndex, col.Width, false));
                        // The new entry is stored with IsVisible false, which matches the column
                        // being hidden here.
                        col.Visible = false;
                    }
                }

                // Save changes
                Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings = list.OrderBy((SColumnSettings cs) => cs.Position).ToList();
                // The list is sorted by position before it is stored, so the saved order follows
                // the display order.
                Config.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception exc)
            {
                ErrorEventArguments objEventArgs = new ErrorEventArguments(MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objEventArgs);
                CException.ShowException(objEventArgs);
            }
        }

        private void SetColumnDisplayIndex(DataGridViewColumnEventArgs e)
        {
            // Width and order changes made while the form is still being built come before the
            // handle exists and are not saved.
            if (!this.IsHandleCreated)
                return;

            List<SColumnSettings> list = Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings;
            // First throws if the column has no settings entry. SetColumnsSettings, called from
            // the constructor, adds an entry for every column.
            list.First((SColumnSettings cs) => cs.DataPropertyName == e.Column.DataPropertyName).Position = e.Column.DisplayIndex;
            // The list is re-sorted by position after each move, to keep the stored order matching
            // the display order.
            Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings = list.OrderBy((SColumnSettings cs) => cs.Position).ToList();
            // The configuration is saved to disk straight away on every move.
            Config.Save(ConfigurationSaveMode.Modified);
        }

        private void SaveColumnWidth(DataGridViewColumnEventArgs e)
        {
            if (!this.IsHandleCreated)
                return;

            List<SColumnSettings> list = Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings;
            // First throws when no entry has this column's DataPropertyName, the same as in
            // SetColumnDisplayIndex.
            list.First((SColumnSettings cs) => cs.DataPropertyName == e.Column.DataPropertyName).Width = e.Column.Width;
            // The list is stored back without sorting, because a width change does not alter any
            // Position.
            Config.LastSettings.SavedMeasurementTemplatesTableColumnsSettings = list;
            Config.Save(ConfigurationSaveMode.Modified);
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// The window handle exists by the time Load runs, so ShowMeasurementTemplates passes its
        /// first check. The null query selects the default set of templates.
        /// </summary>
        private void FMeasurementTemplateSelector_Load(object sender, EventArgs e)
        {
            this.ShowMeasurementTemplates(null, new List<SqlCeParameter>());
        }

        private void lvwMeasurementTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double click in the icon views works like OK. On success the form closes and is
        /// disposed; with nothing selected, a warning appears and the form stays open.
        /// </summary>
        private void lvwMeasurementTemplates_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.objMeasurement = this.CreateMeasurementFromTemplate();
            if (this.objMeasurement != null)
            {
                //Close form
                this.Close();
                // The form is disposed right after closing. The created measurement is kept in
                // objMeasurement for the caller.
                this.Dispose();
            }
        }

        private void lvwMeasurementTemplates_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            this.SaveChanges(e);
        }

        private void lvwMeasurementTemplates_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 starts renaming the selected item, the same key that starts an edit in a grid
            // cell.
            if (e.KeyCode == Keys.F2 && (lvwMeasurementTemplates.SelectedItems.Count > 0))
                lvwMeasurementTemplates.SelectedItems[0].BeginEdit();
        }

        /// <summary>
        /// Shared by the menu's OK button and by a double click on a grid row. The form is only
        /// closed when a measurement was built.
        /// </summary>
        private void mnuMeasurementTemplate_OkButtonClicked(object sender, EventArgs e)
        {
            this.objMeasurement = this.CreateMeasurementFromTemplate();
            if (this.objMeasurement != null)
            {
                //Close form
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// No measurement is built here. The form is closed and disposed straight away.
        /// </summary>
        private void mnuMeasurementTemplate_CancelButtonClicked(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        private void mnuMeasurementTemplate_DeleteButtonClicked(object sender, EventArgs e)
        {
            this.DeleteMeasurementTemplate();
        }

        private void mnuMeasurementTemplate_LargeIconsButtonClicked(object sender, EventArgs e)
        {
            this.OnListViewModeChanged(View.LargeIcon);
        }

        private void mnuMeasurementTemplate_SmallIconsButtonClicked(object sender, EventArgs e)
        {
            this.OnListViewModeChanged(View.SmallIcon);
        }

        private void mnuMeasurementTemplate_DetailsButtonClicked(object sender, EventArgs e)
        {
            this.OnListViewModeChanged(View.Details);
        }

        private void mnuMeasurementTemplate_HelpButtonClicked(object sender, EventArgs e)
        {
            // Opens the help file that InitializeComponent sets on helpProvider from
            // CHelp.GetHelpFileName.
            Help.ShowHelp(this, this.helpProvider.HelpNamespace);
        }

        /// <summary>
        /// Each filter change reloads both views with the menu's query and parameters.
        /// </summary>
        private void mnuMeasurementTemplate_FilterChanged(object sender, enmFilterType filterType, string strSQL, List<SqlCeParameter> lstParameters, string searchText = "")
        {
            this.ShowMeasurementTemplates(strSQL, lstParameters);
        }

        private void grdMeasurementTemplates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click inside a cell being edited stays an edit and does not open the
            // template.
            if (this.grdMeasurementTemplates.IsCurrentCellInEditMode)
                return;

            // A double click on a row works like the OK button.
            this.mnuMeasurementTemplate_OkButtonClicked(this, new EventArgs());
        }

        private void grdMeasurementTemplates_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.SaveChanges(e);
        }

        private void grdMeasurementTemplates_MouseDown(object sender, MouseEventArgs e)
        {
            // The column configuration menu opens only on a right click over the grid.
            if (e.Button == MouseButtons.Right)
                this.cmsSavedMeasurementsGrid.Show(grdMeasurementTemplates, e.X, e.Y);
        }

        private void grdMeasurementTemplates_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            this.SetColumnDisplayIndex(e);
        }

        private void grdMeasurementTemplates_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            this.SaveColumnWidth(e);
        }

        /// <summary>
        /// The value is saved as soon as it changes. CellEndEdit saves it again with the same
        /// value.
        /// </summary>
        private void grdMeasurementTemplates_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.SaveChanges(e);
        }

        /// <summary>
        /// Sorts only the ListView, by item text. The grid keeps its own row order.
        /// </summary>
        private void cmdOrderAZ_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.lvwMeasurementTemplates.Sorting = SortOrder.Ascending;
            this.lvwMeasurementTemplates.Sort();
        }

        private void cmdOrderZA_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.lvwMeasurementTemplates.Sorting = SortOrder.Descending;
            this.lvwMeasurementTemplates.Sort();
        }

        private void mnuConfiguration_Click(object sender, EventArgs e)
        {
            this.ShowColumnsConfig();
        }
        #endregion Events

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here. It owns the image lists and the
            // context menu created with it in InitializeComponent.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form's controls. The grid and the ListView both fill the area below the menu
        /// host, the grid starts visible and the ListView hidden, and the SetChildIndex calls leave
        /// the grid at the front. The ListView allows label editing with single selection, and the
        /// grid allows column reordering with single full-row selection and no user-added or
        /// user-deleted rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementTemplateSelector));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lvwMeasurementTemplates = new Calsaria.Mts.Controls.ListViewMts();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.imgLargeList = new System.Windows.Forms.ImageList(this.components);
            this.imgSmallList = new System.Windows.Forms.ImageList(this.components);
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuExportTemplates = new UMenuLoadTemplate();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.grdMeasurementTemplates = new Mts.Controls.DataGridViewMts();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemplateName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemplateDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMachineType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDimension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCostCenter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInstallationSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreationDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsSavedMeasurementsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementTemplates)).BeginInit();
            this.cmsSavedMeasurementsGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // lvwMeasurementTemplates
            // 
            this.lvwMeasurementTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colDescription});
            this.lvwMeasurementTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwMeasurementTemplates.FullRowSelect = true;
            this.lvwMeasurementTemplates.GridLines = true;
            this.lvwMeasurementTemplates.LabelEdit = true;
            this.lvwMeasurementTemplates.LargeImageList = this.imgLargeList;
            this.lvwMeasurementTemplates.Location = new System.Drawing.Point(0, 138);
            this.lvwMeasurementTemplates.MultiSelect = false;
            this.lvwMeasurementTemplates.Name = "lvwMeasurementTemplates";
            this.lvwMeasurementTemplates.Size = new System.Drawing.Size(1428, 571);
            this.lvwMeasurementTemplates.SmallImageList = this.imgSmallList;
            this.lvwMeasurementTemplates.TabIndex = 0;
            this.lvwMeasurementTemplates.UseCompatibleStateImageBehavior = false;
            this.lvwMeasurementTemplates.View = System.Windows.Forms.View.Details;
            this.lvwMeasurementTemplates.Visible = false;
            this.lvwMeasurementTemplates.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvwMeasurementTemplates_AfterLabelEdit);
            this.lvwMeasurementTemplates.SelectedIndexChanged += new System.EventHandler(this.lvwMeasurementTemplates_SelectedIndexChanged);
            this.lvwMeasurementTemplates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwMeasurementTemplates_KeyDown);
            this.lvwMeasurementTemplates.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwMeasurementTemplates_MouseDoubleClick);
            // 
            // colName
            // 
            this.colName.Tag = "2";
            this.colName.Text = "Name";
            this.colName.Width = 225;
            // 
            // colDescription
            // 
            this.colDescription.Tag = "8";
            this.colDescription.Text = "Description";
            this.colDescription.Width = 902;
            // 
            // imgLargeList
            // 
            this.imgLargeList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLargeList.ImageStream")));
            this.imgLargeList.TransparentColor = System.Drawing.Color.Transparent;
            if(this.imgLargeList.Images.Count > 0) this.imgLargeList.Images.SetKeyName(0, "img_ok_24.png");
            // 
            // imgSmallList
            // 
            this.imgSmallList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgSmallList.ImageStream")));
            this.imgSmallList.TransparentColor = System.Drawing.Color.Transparent;
            if(this.imgSmallList.Images.Count > 0) this.imgSmallList.Images.SetKeyName(0, "img_ok_24.png");
            // 
            // hstMenu
            // 
            this.hstMenu.AutoSize = true;
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1428, 138);
            this.hstMenu.TabIndex = 1;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnuExportTemplates;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.Color.Transparent;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.App.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(1229, 0);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 20);
            this.picBranding.TabIndex = 8;
            this.picBranding.TabStop = false;
            // 
            // grdMeasurementTemplates
            // 
            this.grdMeasurementTemplates.AllowUserToAddRows = false;
            this.grdMeasurementTemplates.AllowUserToDeleteRows = false;
            this.grdMeasurementTemplates.AllowUserToOrderColumns = true;
            this.grdMeasurementTemplates.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.grdMeasurementTemplates.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasurementTemplates.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.grdMeasurementTemplates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasurementTemplates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colID,
            this.colUserName,
            this.colTemplateName,
            this.colTemplateDescription,
            this.colCompany,
            this.colCustomer,
            this.colMachineType,
            this.colDimension,
            this.colCondition,
            this.colCostCenter,
            this.colInstallationSite,
            this.colCreationDateTime,
            this.colMaterial,
            this.colA1,
            this.colA2,
            this.colA3,
            this.colA4,
            this.colA5,
            this.colA6,
            this.colA7,
            this.colA8,
            this.colA9});
            this.grdMeasurementTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasurementTemplates.Location = new System.Drawing.Point(0, 138);
            this.grdMeasurementTemplates.MultiSelect = false;
            this.grdMeasurementTemplates.Name = "grdMeasurementTemplates";
            this.grdMeasurementTemplates.RowHeadersVisible = false;
            this.grdMeasurementTemplates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasurementTemplates.Size = new System.Drawing.Size(1428, 571);
            this.grdMeasurementTemplates.TabIndex = 9;
            this.grdMeasurementTemplates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementTemplates_CellDoubleClick);
            this.grdMeasurementTemplates.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementTemplates_CellEndEdit);
            this.grdMeasurementTemplates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementTemplates_CellValueChanged);
            this.grdMeasurementTemplates.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMeasurementTemplates_ColumnDisplayIndexChanged);
            this.grdMeasurementTemplates.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMeasurementTemplates_ColumnWidthChanged);
            this.grdMeasurementTemplates.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMeasurementTemplates_MouseDown);
            // 
            // colID
            // 
            this.colID.DataPropertyName = "id";
            this.colID.FillWeight = 5F;
            this.colID.HeaderText = "id";
            this.colID.Name = "colID";
            // 
            // colUserName
            // 
            this.colUserName.DataPropertyName = "user_name";
            this.colUserName.HeaderText = "User";
            this.colUserName.Name = "colUserName";
            this.colUserName.ReadOnly = true;
            // 
            // colTemplateName
            // 
            this.colTemplateName.DataPropertyName = "name";
            this.colTemplateName.FillWeight = 50F;
            this.colTemplateName.HeaderText = "Name";
            this.colTemplateName.Name = "colTemplateName";
            this.colTemplateName.Width = 250;
            // 
            // colTemplateDescription
            // 
            this.colTemplateDescription.DataPropertyName = "description";
            this.colTemplateDescription.FillWeight = 70F;
            this.colTemplateDescription.HeaderText = "Description";
            this.colTemplateDescription.Name = "colTemplateDescription";
            this.colTemplateDescription.Width = 975;
            // 
            // colCompany
            // 
            this.colCompany.DataPropertyName = "company";
            this.colCompany.HeaderText = "Company";
            this.colCompany.Name = "colCompany";
            // 
            // colCustomer
            // 
            this.colCustomer.DataPropertyName = "customer";
            this.colCustomer.HeaderText = "Customer";
            this.colCustomer.Name = "colCustomer";
            // 
            // colMachineType
            // 
            this.colMachineType.DataPropertyName = "machine_type";
            this.colMachineType.HeaderText = "Machine Type";
            this.colMachineType.Name = "colMachineType";
            // 
            // colDimension
            // 
            this.colDimension.DataPropertyName = "dimension";
            this.colDimension.HeaderText = "Dimension";
            this.colDimension.Name = "colDimension";
            // 
            // colCondition
            // 
            this.colCondition.DataPropertyName = "condition";
            this.colCondition.HeaderText = "Condition";
            this.colCondition.Name = "colCondition";
            // 
            // colCostCenter
            // 
            this.colCostCenter.DataPropertyName = "cost_centre";
            this.colCostCenter.HeaderText = "Cost Center";
            this.colCostCenter.Name = "colCostCenter";
            // 
            // colInstallationSite
            // 
            this.colInstallationSite.DataPropertyName = "installation_site";
            this.colInstallationSite.HeaderText = "Installation Site";
            this.colInstallationSite.Name = "colInstallationSite";
            // 
            // colCreationDateTime
            // 
            this.colCreationDateTime.DataPropertyName = "creation_date_time";
            this.colCreationDateTime.HeaderText = "Creation Date Time";
            this.colCreationDateTime.Name = "colCreationDateTime";
            this.colCreationDateTime.ReadOnly = true;
            // 
            // colMaterial
            // 
            this.colMaterial.DataPropertyName = "material";
            this.colMaterial.HeaderText = "Material";
            this.colMaterial.Name = "colMaterial";
            // 
            // colA1
            // 
            this.colA1.DataPropertyName = "a1";
            this.colA1.HeaderText = "A1";
            this.colA1.Name = "colA1";
            // 
            // colA2
            // 
            this.colA2.DataPropertyName = "a2";
            this.colA2.HeaderText = "A2";
            this.colA2.Name = "colA2";
            // 
            // colA3
            // 
            this.colA3.DataPropertyName = "a3";
            this.colA3.HeaderText = "A3";
            this.colA3.Name = "colA3";
            // 
            // colA4
            // 
            this.colA4.DataPropertyName = "a4";
            this.colA4.HeaderText = "A4";
            this.colA4.Name = "colA4";
            // 
            // colA5
            // 
            this.colA5.DataPropertyName = "a5";
            this.colA5.HeaderText = "A5";
            this.colA5.Name = "colA5";
            // 
            // colA6
            // 
            this.colA6.DataPropertyName = "a6";
            this.colA6.HeaderText = "A6";
            this.colA6.Name = "colA6";
            // 
            // colA7
            // 
            this.colA7.DataPropertyName = "a7";
            this.colA7.HeaderText = "A7";
            this.colA7.Name = "colA7";
            // 
            // colA8
            // 
            this.colA8.DataPropertyName = "a8";
            this.colA8.HeaderText = "A8";
            this.colA8.Name = "colA8";
            // 
            // colA9
            // 
            this.colA9.DataPropertyName = "a9";
            this.colA9.HeaderText = "A9";
            this.colA9.Name = "colA9";
            // 
            // cmsSavedMeasurementsGrid
            // 
            this.cmsSavedMeasurementsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConfiguration});
            this.cmsSavedMeasurementsGrid.Name = "cmsSavedMeasurementsGrid";
            this.cmsSavedMeasurementsGrid.Size = new System.Drawing.Size(149, 26);
            // 
            // mnuConfiguration
            // 
            this.mnuConfiguration.Image = global::Calsaria.Mts.App.Properties.Resources.img_config_24;
            this.mnuConfiguration.Name = "mnuConfiguration";
            this.mnuConfiguration.Size = new System.Drawing.Size(148, 22);
            this.mnuConfiguration.Text = "Configuration";
            this.mnuConfiguration.Click += new System.EventHandler(this.mnuConfiguration_Click);
            // 
            // FMeasurementTemplateSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1428, 709);
            this.ControlBox = false;
            this.Controls.Add(this.grdMeasurementTemplates);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.lvwMeasurementTemplates);
            this.Controls.Add(this.hstMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.helpProvider.SetHelpKeyword(this, "46");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FMeasurementTemplateSelector";
            this.helpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FMeasurementTemplateSelector";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FMeasurementTemplateSelector_Load);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.lvwMeasurementTemplates, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            this.Controls.SetChildIndex(this.grdMeasurementTemplates, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementTemplates)).EndInit();
            this.cmsSavedMeasurementsGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion InitializeComponent
        #endregion Windows Form Designer generated code
    }
}
