/*
 * Shows saved measurements that have no row in measurement_templates, either as an editable grid
 * or as a large or small icon list, and hands the one the user picks back through Measurement
 * after the form closes itself. LoadMeasurementIntoGrid runs the query on a background task. It
 * can narrow the rows to measurements whose figures match each other or the measurement in ID,
 * then applies the search text and binds the result to the grid. The same DataTable in
 * dtMeasurements then feeds the list view and its thumbnails, so grid and list show the same rows.
 * Grid edits are written straight back to the measurements table, and deletions remove the
 * database record, the grid row and the list item. Column width, order and visibility are kept in
 * Config.LastSettings. Constructor flags decide which modes are active, and events from the hosted
 * menu drive reloads, view switches, loading and deleting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using View = System.Windows.Forms.View;


namespace Calsaria.Mts.App
{
    /// <summary>
    /// Loads a measurement from the database.
    /// </summary>
    public partial class FSavedMeasurementViewer : FormMts
    {
        /// <summary>
        /// Worker thread started by LoadMeasurementIntoListView. A running one is aborted and
        /// joined before a new one is created, so at most one is referenced here at a time.
        /// </summary>
        private Thread trdLoadListView;
        /// <summary>
        /// Passed to every CMeasurement this form creates, both the loaded result and a preview.
        /// </summary>
        private CMeasurementDeviceManager objDeviceManager = null;
        /// <summary>
        /// Result of the dialog, set by LoadMeasurement just before the form closes. It stays null
        /// when the user cancels or goes back.
        /// </summary>
        private CMeasurement objMeasurement = null;
        /// <summary>
        /// Set once the list view has been filled. It is cleared on every filter change, so the
        /// next switch to an icon view refills the list from the new rows.
        /// </summary>
        private bool blnIsListViewLoaded = false;
        /// <summary>
        /// Stop signal polled by the list and image loops. FormClosing and FilterChanged set it,
        /// and LoadMeasurementIntoListView clears it again just before it starts a new load.
        /// </summary>
        private bool blnStopLoadingView = false;
        /// <summary>
        /// When set, grid columns lose their sort mode and the query is narrowed to completed
        /// measurements ordered by end date, newest first.
        /// </summary>
        private bool blnLoadOnlyCompletedMeasurements = false;
        /// <summary>
        /// Read by the caller after the dialog has closed. It is non-null only after a successful
        /// OK or double click.
        /// </summary>
        public CMeasurement Measurement
        {
            get { return objMeasurement; }
        }

        /// <summary>
        /// Measurement whose grid row is highlighted in violet. With blnDisableModules it is also
        /// the reference whose figure every other row is compared against; CreateFigureSQL looks it
        /// up by id_measurement.
        /// </summary>
        private int? ID = null;
        /// <summary>
        /// When not null, the Back button is shown and completed-only queries are restricted to
        /// this serial number. The highlighted row is also made read-only, and the OK handling then
        /// refuses it.
        /// </summary>
        private string SerialNumber = null;
        /// <summary>
        /// Turns on the serial number grouping and figure comparison inside
        /// LoadMeasurementIntoGrid, shows the progress group while loading and hides the delete
        /// button.
        /// </summary>
        private bool blnDisableModules = false; 
        private bool blnFilterEntries = false;
        /// <summary>
        /// Switches the comparison to the reduced figure query. In this mode only
        /// rotation_angle_fixed is compared, and only longitudinal-line figures that are absolute
        /// with connect_points false are kept.
        /// </summary>
        private bool blnCompareFigures = false;
        /// <summary>
        /// Current result set shared by grid and list. It is the grid's DataSource, reused by the
        /// list loader when it is not null, and searched by primary key when a row is deleted.
        /// </summary>
        private DataTable dtMeasurements = null;
        /// <summary>
        /// Index of the grid column to sort by, -1 for none. It is re-applied after every reload
        /// and copied onto the loaded measurement.
        /// </summary>
        private int columnIndexGrid = -1;
        /// <summary>
        /// Sort direction paired with columnIndexGrid; anything other than Ascending re-sorts
        /// descending.
        /// </summary>
        private SortOrder sortOrderGrid = SortOrder.None;
        /// <summary>
        /// Setting the sort column does not re-sort by itself; the value takes effect the next time
        /// LoadMeasurementIntoGrid binds the grid.
        /// </summary>
        public int ColumnIndexGrid
        {
            set { columnIndexGrid = value; }
            get { return columnIndexGrid; }
        }
        public SortOrder SortOrderGrid
        {
            set { sortOrderGrid = value; }
            get { return sortOrderGrid; }
        }
        /// <summary>
        /// Grid row index of the highlighted ID row, or -1 when ID is absent from the grid.
        /// SetFirstMeasurementRowBackcolor sets it, and the list view uses it to decide whether to
        /// highlight ID.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Constructor.
        /// </summary>
        public FSavedMeasurementViewer(CMeasurementDeviceManager objDeviceManager, int? ID, bool blnLoadOnlyCompletedMeasurements, string SerialNumber, bool blnDisableModules, bool blnFilterEntries, bool blnCompareFigures)
        {
            this.objDeviceManager = objDeviceManager;
            this.ID = ID;
            this.blnLoadOnlyCompletedMeasurements = blnLoadOnlyCompletedMeasurements;
            this.SerialNumber = SerialNumber;
            this.blnDisableModules = blnDisableModules;
            this.blnFilterEntries = blnFilterEntries;
            this.blnCompareFigures = blnCompareFigures;
            // mnuLoadMeasurement and every grid column are created in this call, so each statement
            // below that touches them has to come after it.
            InitializeComponent();

            // The delete button is visible by default and hidden as soon as either comparison mode
            // is requested.
            mnuLoadMeasurement.cmdDelete.Visibility = System.Windows.Visibility.Visible;
            if (blnDisableModules)
            {
                mnuLoadMeasurement.DisableModules = true;
                mnuLoadMeasurement.cmdDelete.Visibility = System.Windows.Visibility.Hidden;
            }
            if (blnCompareFigures)
            {
                mnuLoadMeasurement.CompareFigures = true;
                mnuLoadMeasurement.cmdDelete.Visibility = System.Windows.Visibility.Hidden;
            }

            mnuLoadMeasurement.FilterType = enmFilterType.SavedMeasurements;
            // Each menu event is turned by one handler below into a load, close, delete, view
            // switch, filtered reload or help call.
            mnuLoadMeasurement.OkButtonClicked += new System.EventHandler(mnuLoadMeasurement_OkButtonClicked);
            mnuLoadMeasurement.CancelButtonClicked += new System.EventHandler(mnuLoadMeasurement_CancelButtonClicked);
            mnuLoadMeasurement.BackButtonClicked += new System.EventHandler(mnuLoadMeasurement_BackButtonClicked);
            mnuLoadMeasurement.DeleteButtonClicked += new System.EventHandler(mnuLoadMeasurement_DeleteButtonClicked);
            mnuLoadMeasurement.LargeIconsButtonClicked += new System.EventHandler(mnuLoadMeasurement_LargeIconsButtonClicked);
            mnuLoadMeasurement.SmallIconsButtonClicked += new System.EventHandler(mnuLoadMeasurement_SmallIconsButtonClicked);
            mnuLoadMeasurement.DetailsButtonClicked += new System.EventHandler(mnuLoadMeasurement_DetailsButtonClicked);
            mnuLoadMeasurement.FilterChanged += new UMenuLoadTemplate.FilterChangedEventHandler(mnuLoadMeasurement_FilterChanged);
            mnuLoadMeasurement.HelpButtonClicked += new System.EventHandler(mnuLoadMeasurement_HelpButtonClicked);
            // Applies the saved column settings before the window handle exists. The width and
            // display-index handlers therefore return early instead of saving every change that
            // the settings cause.
            InitializeForm();
            Translate();
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        private void InitializeForm()
        {
            SetColumnsSettings();
        }

        /// <summary>
        /// Translation.
        /// </summary>
        override public void Translate()
        {
            // Columns not assigned here, such as ID, creation date, A1 to A9 and IsSelected, keep
            // the header text set in the designer.
            colUser.HeaderText = Translation.txt_measurement_engineer_name;
            colName.HeaderText = Translation.txt_name;
            colCompany.HeaderText = Translation.txt_manufacturer;
            colCustomer.HeaderText = Translation.txt_customer;
            colOrderNumber.HeaderText = Translation.txt_order;
            colMachineType.HeaderText = Translation.txt_object;
            colSerialNumber.HeaderText = Translation.txt_serial_number;
            colDescription.HeaderText = Translation.txt_description;
            colDimension.HeaderText = Translation.txt_dimension;
            colMaterial.HeaderText = Translation.txt_material;
            colCostCentre.HeaderText = Translation.txt_cost_centre;
            colInstallationSite.HeaderText = Translation.txt_installation_site;
            colCondition.HeaderText = Translation.txt_condition;
            colCertificateNumber.HeaderText = Translation.txt_certificate_number;
            colTemperatureBegin.HeaderText = Translation.txt_temperature_begin;
            colTemperatureEnd.HeaderText = Translation.txt_temperature_end;
            colTemperatureTopBegin.HeaderText = Translation.txt_temperature_top_begin;
            colTemperatureTopEnd.HeaderText = Translation.txt_temperature_top_end;
            colTemperatureBottomBegin.HeaderText = Translation.txt_temperature_bottom_begin;
            colTemperatureBottomEnd.HeaderText = Translation.txt_temperature_bottom_end;
            colHumidity.HeaderText = Translation.txt_humidity;
            colHumidityBegin.HeaderText = Translation.txt_humidity_begin;
            colHumidityEnd.HeaderText = Translation.txt_humidity_end;
            colDateTimeBegin.HeaderText = Translation.txt_start_date_time;
            colDateTimeEnd.HeaderText = Translation.txt_end_date_time;

            mnuLoadMeasurement.tabMeasurementTemplates.Header = Translation.txt_measurement;

            mnuConfiguration.Text = Translation.txt_configuration;
        }

        /// <summary>
        /// Loads all measurement into the grid. 
        /// Depending on a parameter the measurements will afterwards be loaded
        /// into the list view also. This is necessary because when actualizing the
        /// filter the list view must be populated also.
        /// </summary>
        /// <param name="blnLoadIntoGridOnly">When true the measurements will not be loaded into the list view. See explanation above.</param>
        private void LoadMeasurementIntoGrid(bool blnLoadIntoGridOnly)
        {
            // A null SQL makes the loader build its default query. An empty search text keeps
            // every returned row, because IndexOf with an empty string returns 0.
            LoadMeasurementIntoGrid(blnLoadIntoGridOnly, null, new List<SqlCeParameter>(), string.Empty);
        }

        /// <summary>
        /// This method is async void, so it returns to its caller at the first await and callers
        /// cannot wait for it. Everything after the Task.Run runs later on the UI thread: search
        /// filtering, binding, re-sorting, highlighting and starting the list view load.
        /// </summary>
        private async void LoadMeasurementIntoGrid(bool blnLoadIntoGridOnly, string strSQL, List<SqlCeParameter> lstParameters, string searchText)
        {
            CTrace.TraceStartMethod();
            // The form stays disabled until the end of the method, which blocks input while the
            // background query runs. If the connection can't be opened, the method goes straight
            // to disposal and enables the form again.
            this.Enabled = false;
            if (blnDisableModules) mnuLoadMeasurement.grpProgress.Visibility = System.Windows.Visibility.Visible;
            grdMeasurements.AutoGenerateColumns = false;
            CDatabase objDatabase = new CDatabase();
            // In completed-only mode sorting is switched off on every column, so clicking a header
            // leaves the date order of the query alone.
            if (blnLoadOnlyCompletedMeasurements)
            {
                foreach (DataGridViewColumn column in grdMeasurements.Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            if (SerialNumber != null) mnuLoadMeasurement.cmdBack.Visibility = System.Windows.Visibility.Visible;
            if (objDatabase.OpenConnection())
            {
                // The lambda runs on a thread pool thread. It touches only the database, local
                // tables, the captured strSQL parameter and the fields dtMeasurements, ID,
                // SerialNumber and the mode flags, and leaves all control access to the code after
                // the await.
                await Task.Run( () => {
                    //construct whole SQL if it's not set with the filter
                    if (strSQL == null)
                    {
                        strSQL = "SELECT DISTINCT measurements.id,";
                        strSQL += "measurements.name,";
                        strSQL += "measurements.description,";
                        strSQL += "measurements.company,";
                        strSQL += "measurements.customer,";
                        strSQL += "measurements.machine_type,";
                        strSQL += "measurements.serial_number,";
                        strSQL += "creation_date_time,";
                        strSQL += "order_number,";
                        strSQL += "measurements.date_time_begin,";
                        strSQL += "measurements.date_time_end,";
                        strSQL += "measurements.temperature_begin,";
                        strSQL += "measurements.temperature_end,";
                        strSQL += "measurements.temperature_top_begin,";
                        strSQL += "measurements.temperature_top_end,";
                        strSQL += "measurements.temperature_bottom_begin,";
                        strSQL += "measurements.temperature_bottom_end,";
                        strSQL += "measurements.dimension,";
                        strSQL += "measurements.material,";
                        strSQL += "measurements.condition,";
                        strSQL += "measurements.cost_centre,";
                        strSQL += "measurements.installation_site,";
                        strSQL += "measurements.certificate_number,";
                        strSQL += "measurements.humidity,";
                        strSQL += "measurements.humidity_begin,";
                        strSQL += "measurements.humidity_end,";
                        strSQL += "measurements.a1,";
                        strSQL += "measurements.a2,";
                        strSQL += "measurements.a3,";
                        strSQL += "measurements.a4,";
                        strSQL += "measurements.a5,";
                        strSQL += "measurements.a6,";
                        strSQL += "measurements.a7,";
                        strSQL += "measurements.a8,";
                        strSQL += "measurements.a9,";
                        strSQL += "measurements.is_completed,";
                        strSQL += "measurements.is_selected,";
                        strSQL += "(users.first_name + ' ' + users.last_name) as user_name FROM measurements ";
                        strSQL += "INNER JOIN users ON users.id = measurements.id_user ";
                        strSQL += "LEFT JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
                        strSQL += "WHERE measurement_templates.id_measurement IS NULL ";
                        strSQL += "ORDER BY id DESC ";
                    }
                    if (blnLoadOnlyCompletedMeasurements)
                    {
                        // string.Replace changes the query only where it contains exactly "ORDER
                        // BY id DESC", which the default query does. For example "... IS NULL
                        // ORDER BY id DESC " becomes "... IS NULL AND measurements.is_completed =
                        // 1 ORDER BY date_time_end DESC ".
                        strSQL = strSQL.Replace("ORDER BY id DESC", "AND measurements.is_completed = 1 ORDER BY date_time_end DESC");
                        if (SerialNumber != null)
                        {
                            // A second rewrite puts the serial number condition in front of the
                            // new ORDER BY. Single quotes in the value are doubled, so a serial
                            // number O'1 ends up as the literal 'O''1'.
                            strSQL = strSQL.Replace("ORDER BY date_time_end DESC", "AND measurements.serial_number = '" + SerialNumber.Replace("'", "''") + "' ORDER BY date_time_end DESC ");
                        }
                    }
                    // The result replaces the shared dtMeasurements; the filter's parameters are
                    // passed through unchanged.
                    dtMeasurements = objDatabase.GetDatabaseData(strSQL, lstParameters, "measurements");
                    //block the modules on the left and compare or load the ID passed here
                    #region Disable modules
                    if (blnDisableModules)
                    {
                        //Compare different Measurement IDs with same Serial Number
                        DataTable dtMeasurementsFinalTemp = new DataTable();
                        // These three tables copy the column names of the query result. FinalTemp
                        // collects rows whose serial number occurs more than once, TempFull
                        // collects compare-figures candidates, and Comparer collects groups of
                        // rows with matching figures. Columns are added by name only, so they take
                        // DataTable's default string type.
                        DataTable dtMeasurementsFinalTempFull = new DataTable();
                        DataTable dtMeasurementsFinalComparer = new DataTable();
                        foreach (DataColumn dc in dtMeasurements.Columns)
                        {
                            dtMeasurementsFinalTemp.Columns.Add(dc.ColumnName);
                            dtMeasurementsFinalTempFull.Columns.Add(dc.ColumnName);
                            dtMeasurementsFinalComparer.Columns.Add(dc.ColumnName);
                        }
                        // measurementSN maps each id to its serial number. duplicateSN receives
                        // one entry for each serial number that occurs in more than one row.
                        Dictionary<int, string> measurementSN = new Dictionary<int, string>();
                        Dictionary<int, string> duplicateSN = new Dictionary<int, string>();
                        List<string> lstUniqueSN = new List<string>();
                        foreach(DataRow dr in dtMeasurements.Rows)
                        {
                            // This ID and SerialNumber are locals of the loop body that shadow the
                            // fields of the same names; the fields keep their values.
                            int ID = Convert.ToInt32(dr["id"]);
                            string SerialNumber = Convert.ToString(dr["serial_number"]);
                            measurementSN.Add(ID, SerialNumber);
                        }
                        foreach(var kv in measurementSN)
                        {
                            // A serial number counts as repeated when two or more rows carry it.
                            // The Contains test below keeps only the first id met for each such
                            // number.
                            if (measurementSN.Select(p => p.Value).ToList().FindAll(p => p == kv.Value).Count > 1)
                            {
                                if (!duplicateSN.Select(p => p.Value).ToList().Contains(kv.Value)) duplicateSN.Add(kv.Key, kv.Value);
                            }
                        }
                        // lstUniqueSN holds the repeated serial numbers. With rows 5(A), 4(B),
                        // 3(A) and 2(C) it holds just A.
                        lstUniqueSN = duplicateSN.OrderByDescending(p => p.Key).Select(p => p.Value).ToList();
                        // Rebuilds the rows grouped by serial number, in order of first
                        // appearance, and skips serial numbers that occur once. Example: rows
                        // 5(A), 4(B), 3(A), 2(C), 1(B) give 5, 3, 4, 1; row 2 is dropped because C
                        // occurs once.
                        for (int i = 0; i < dtMeasurements.Rows.Count; i++)
                        {
                            string strCurrentSerialNumber = Convert.ToString(dtMeasurements.Rows[i]["serial_number"]);
                            // j starts at i so that row i itself is taken. When the outer loop
                            // later reaches another row of the same serial number, all its ids are
                            // already present and nothing is added.
                            for (int j = i; j < dtMeasurements.Rows.Count; j++)
                            {
                                if(Convert.ToString(dtMeasurements.Rows[j]["serial_number"]) != strCurrentSerialNumber)
                                {
                                    continue;
                                }
                                DataRow dr = dtMeasurementsFinalTemp.NewRow();
                                foreach (DataColumn dc in dtMeasurements.Columns)
                                {
                                    dr[dc.ColumnName] = dtMeasurements.Rows[j][dc.ColumnName];
                                }
                                // Without this id check, a serial number group would be added a
                                // second time when the outer loop reaches the group's second row.
                                bool blnAlreadyAdded = false;
                                foreach(DataRow row in dtMeasurementsFinalTemp.Rows)
                                {
                                    if (Convert.ToInt32(row["id"]) == Convert.ToInt32(dtMeasurements.Rows[j]["id"]))
                                    {
                                        blnAlreadyAdded = true;
                                        break;
                                    }
                                }
                                // List.Find returns null when nothing matches, so this is a
                                // membership test on lstUniqueSN. An empty serial number in the
                                // list still passes, because Find then returns "" rather than
                                // null.
                                if (lstUniqueSN.Find(p => p == strCurrentSerialNumber) != null && !blnAlreadyAdded)
                                {
                                    dtMeasurementsFinalTemp.Rows.Add(dr);
                                }

                                
                            }
                        }
                        // Three lists that stay index-aligned: for each kept measurement they hold
                        // its grid row, its first figure row and the table of that figure's child
                        // figures.
                        List<DataRow> lstSmallFigures = new List<DataRow>();
                        List<DataRow> lstBigFigures = new List<DataRow>();
                        List<DataTable> lstChildFigures = new List<DataTable>();
                        for (int i = 0; i < dtMeasurementsFinalTemp.Rows.Count; i++)
                        {
                            DataRow row = dtMeasurementsFinalTemp.Rows[i];
                            // CreateFigureSQL selects by id_measurement, and only Rows[0] is used,
                            // so each measurement is represented by the first figure row the query
                            // returns.
                            strSQL = CreateFigureSQL(Convert.ToInt32(row["id"]));
                            DataTable dtFigures = objDatabase.GetDatabaseData(strSQL, "measurement_figures");
                            DataRow drFigure = dtFigures.Rows[0];
                            // Only measurements whose figure measures a longitudinal line take
                            // part; the others end up in neither result table.
                            if (Convert.ToBoolean(drFigure["measure_longitudinal_line"]))
                            {
                                if(blnCompareFigures)
                                {
                                    // In compare-figures mode a figure must also be absolute with
                                    // connect_points false. Such rows are copied into
                                    // dtMeasurementsFinalTempFull; the others skip the rest of the
                                    // loop and are not compared at all.
                                    if (Convert.ToBoolean(drFigure["is_absolute"]) && !Convert.ToBoolean(drFigure["connect_points"]))
                                    {
                                        DataRow drMeasurementFinalFull = dtMeasurementsFinalTempFull.NewRow();
                                        foreach (DataColumn dc in dtMeasurementsFinalTempFull.Columns)
                                        {
                                            drMeasurementFinalFull[dc.ColumnName] = row[dc.ColumnName];
                                        }
                                        dtMeasurementsFinalTempFull.Rows.Add(drMeasurementFinalFull);
                                    }
                                    else continue;
                                }
                                lstBigFigures.Add(drFigure);
                                lstSmallFigures.Add(row);
                                // Child figures are those whose id_parent_figure equals this
                                // figure's id.
                                strSQL = CreateChildFigureSQL(Convert.ToInt32(drFigure["id"]));
                                DataTable dtChildFigures = objDatabase.GetDatabaseData(strSQL, "measurement_figures");
                                lstChildFigures.Add(dtChildFigures);
                            }

                        }
                        //Compare by comparing figure properties of different figures from different Measurements with same serial number
                        List<int> lstIndexCount = new List<int>();
                        // blnFirstLoopForLocaitons stays true until row i finds its first match,
                        // so row i enters the result once, directly ahead of its first partner.
                        bool blnFirstLoopForLocaitons = true;
                        // Pairwise grouping: row i is compared with the following rows of the same
                        // serial number. Every row placed in a group is recorded in lstIndexCount,
                        // so it is neither compared again nor added twice.
                        for (int i = 0; i < lstBigFigures.Count; i++)
                        {
                            if (lstIndexCount.Contains(i))
                                continue;
                            blnFirstLoopForLocaitons = true;
                            DataRow dr = lstSmallFigures[i];
                            DataRow drTemp = dtMeasurementsFinalComparer.NewRow();
                            foreach (DataColumn dc in dtMeasurementsFinalTemp.Columns)
                            {
                                drTemp[dc.ColumnName] = dr[dc.ColumnName];
                            }

                            DataRow drCurrentBigFigure = lstBigFigures[i];
                            List<double?> lstCurrentBigFigProperties = new List<double?>();
                            // The base properties of row i are built once and reused for every
                            // partner j.
                            AddFigureProperties(ref lstCurrentBigFigProperties, drCurrentBigFigure);

                            DataTable dtCurrentChildFigures = lstChildFigures[i];
                            List<double?> lstCurrentChildFigProperties = new List<double?>();
                            // The properties of all children of row i are appended into one list.
                            // Two measurements therefore match only when their children agree in
                            // number, order and values.
                            if (dtCurrentChildFigures.Rows.Count > 0)
                            {
                                foreach (DataRow drCurrentChildFig in dtCurrentChildFigures.Rows)
                                {
                                    AddChildFigureProperties(ref lstCurrentChildFigProperties, drCurrentChildFig);
                                }
                            }

                            for (int j = i + 1; j < lstBigFigures.Count; j++)
                            {
                                if (lstIndexCount.Contains(j))
                                    continue;
                                DataRow drNextSmallFigure = lstSmallFigures[j];
                                if (drNextSmallFigure == dr) continue;
                                // FinalTemp is grouped by serial number, so the first row with a
                                // different serial number ends the group. This comparison trims
                                // spaces, so "A " and "A" count as equal here.
                                if (Convert.ToString(dr["serial_number"]).Trim() != Convert.ToString(drNextSmallFigure["serial_number"]).Trim())
                                {
                                    //No more items of this Serial Number left
                                    break;
                                }
                                DataRow drNextBigFigure = lstBigFigures[j];

                                List<double?> lstNextBigFigProperties = new List<double?>();
                                AddFigureProperties(ref lstNextBigFigProperties, drNextBigFigure);

                                DataTable dtNextChildFigures = lstChildFigures[j];
                                List<double?> lstNextChildFigProperties = new List<double?>();

                                // When neither side has children, the base properties decide. When
                                // both have children, only the child properties are compared and
                                // base differences are ignored. A pair in which just one side has
                                // children never matches.
                                if (dtCurrentChildFigures.Rows.Count == 0 && dtNextChildFigures.Rows.Count == 0)
                                {
                                    //Compare base figure properties only
                                    if (Enumerable.SequenceEqual(lstCurrentBigFigProperties, lstNextBigFigProperties))
                                    {
                                        // On the first match, row i is added together with its
                                        // partner; later matches add only the partner. Example:
                                        // for rows p, q, r of one serial number where only p and r
                                        // match, the group is p, r. q is then tried as i, finds no
                                        // free partner and is left out.
                                        if (blnFirstLoopForLocaitons)
                                        {
                                            lstIndexCount.Add(i);
                                            dtMeasurementsFinalComparer.Rows.Add(drTemp);
                                        }
                                        DataRow drTempNext = lstSmallFigures[j];
                                        DataRow drTemp2 = dtMeasurementsFinalComparer.NewRow();
                                        foreach (DataColumn dc in dtMeasurementsFinalTemp.Columns)
                                        {
                                            drTemp2[dc.ColumnName] = drTempNext[dc.ColumnName];
                                        }
                                        dtMeasurementsFinalComparer.Rows.Add(drTemp2);
                                        lstIndexCount.Add(j);
                                        blnFirstLoopForLocaitons = false;
                                    }
                                }
                                else if (dtCurrentChildFigures.Rows.Count > 0 && dtNextChildFigures.Rows.Count > 0)
                                {
                                    foreach (DataRow drNextChildFig in dtNextChildFigures.Rows)
                                    {
                                        AddChildFigureProperties(ref lstNextChildFigProperties, drNextChildFig);
                                    }
                                    // SequenceEqual compares element by element in order. Lists of
                                    // different length never match, and equal nullable doubles
                                    // compare equal.
                                    if (Enumerable.SequenceEqual(lstCurrentChildFigProperties, lstNextChildFigProperties))
                                    {
                                        if (blnFirstLoopForLocaitons)
                                        {
                                            lstIndexCount.Add(i);
                                            dtMeasurementsFinalComparer.Rows.Add(drTemp);
                                        }
                                        DataRow drTempNext = lstSmallFigures[j];
                                        DataRow drTemp2 = dtMeasurementsFinalComparer.NewRow();
                                        foreach (DataColumn dc in dtMeasurementsFinalTemp.Columns)
                                        {
                                            drTemp2[dc.ColumnName] = drTempNext[dc.ColumnName];
                                        }
                                        dtMeasurementsFinalComparer.Rows.Add(drTemp2);
                                        lstIndexCount.Add(j);
                                        blnFirstLoopForLocaitons = false;
                                    }
                                }
                            }

                        }
                        // In compare-figures mode the result is the table of absolute, unconnected
                        // longitudinal-line rows; otherwise it is the grouped table of matching
                        // figures. Either way, rows whose serial number occurs once have been
                        // removed.
                        if (blnCompareFigures) dtMeasurements = dtMeasurementsFinalTempFull;
                        else dtMeasurements = dtMeasurementsFinalComparer;
                    }
                    //figure id was passed for compare
                    if (ID.HasValue && blnDisableModules)
                    {
                        // With a reference in ID, the remaining rows are filtered again and keep
                        // only those whose figure matches the reference figure.
                        strSQL = CreateFigureSQL(ID.Value);
                        //get base figure props
                        DataTable dtFigures = objDatabase.GetDatabaseData(strSQL, "measurement_figures");
                        DataRow drFigure = dtFigures.Rows[0];
                        List<double?> lstFigureProperties = new List<double?>();
                        AddFigureProperties(ref lstFigureProperties, drFigure);
                        //get child figure props
                        strSQL = CreateChildFigureSQL(Convert.ToInt32(drFigure["id"]));
                        DataTable dtChildFigures = objDatabase.GetDatabaseData(strSQL, "measurement_figures");
                        List<double?> lstChildFigureProperties = new List<double?>();
                        // In compare-figures mode the reference's children are not collected,
                        // because only the rotation angle is compared below.
                        if (dtChildFigures.Rows.Count > 0 && !blnCompareFigures)
                        {
                            foreach (DataRow drChildFigures in dtChildFigures.Rows)
                            {
                                AddChildFigureProperties(ref lstChildFigureProperties, drChildFigures);
                            }
                        }

                        //compare with other measurements in the grid
                        DataTable dtGridTemp = new DataTable();
                        dtGridTemp.Clear();
                        foreach (DataColumn dc in dtMeasurements.Columns)
                            dtGridTemp.Columns.Add(dc.ColumnName);
                        for (int i = 0; i < dtMeasurements.Rows.Count; i++)
                        {
                            DataRow drCompare = dtMeasurements.Rows[i];
                            DataRow drTemp = dtGridTemp.NewRow();
                            foreach (DataColumn dcCompare in dtMeasurements.Columns)
                            {
                                drTemp[dcCompare.ColumnName] = drCompare[dcCompare.ColumnName];
                            }
                            // Each row loads its own first figure and child figures again. It is
                            // copied into dtGridTemp only when it passes the test for the current
                            // mode.
                            strSQL = CreateFigureSQL(Convert.ToInt32(drCompare["id"]));
                            DataTable dtCompareFigures = objDatabase.GetDatabaseData(strSQL, "measurement_figures");
                            DataRow drCompareFigure = dtCompareFigures.Rows[0];
                            List<double?> lstCompareFigureProperties = new List<double?>();
                            AddFigureProperties(ref lstCompareFigureProperties, drCompareFigure);
                            strSQL = CreateChildFigureSQL(Convert.ToInt32(drCompareFigure["id"]));
                            DataTable dtCompareChildFigures = objDatabase.GetDatabaseData(strSQL, "measurement_figures");
                            // In compare-figures mode the property list holds only
                            // rotation_angle_fixed, so First() is that angle. A row is kept when
                            // its angle equals the reference angle, or when (its angle + 180) %
                            // 360 equals it. Example: reference 90 keeps rows at 90 and at 270,
                            // since (270 + 180) % 360 = 90.
                            if (blnCompareFigures)
                            {
                                var temp = lstFigureProperties.First();
                                var comparer = lstCompareFigureProperties.First();
                                if (temp != comparer)
                                {
                                    comparer = lstFigureProperties.First();
                                    var temp2 = lstCompareFigureProperties.First() + 180;
                                    double temp3 = 360;
                                    var comparer2 = (temp2 % temp3);
                                    if (temp == comparer2)
                                    {
                                        dtGridTemp.Rows.Add(drTemp);
                                    }
                                }
                                else dtGridTemp.Rows.Add(drTemp);
                            }
                            else if (dtChildFigures.Rows.Count == 0 && dtCompareChildFigures.Rows.Count == 0)
                            {
                                //compare base figures only
                                if (Enumerable.SequenceEqual(lstFigureProperties, lstCompareFigureProperties))
                                {
                                    dtGridTemp.Rows.Add(drTemp);
                                }
                            }
                            else if (dtChildFigures.Rows.Count > 0 && dtCompareChildFigures.Rows.Count == dtChildFigures.Rows.Count)
                            {
                                // When the reference has children, a row qualifies only with the
                                // same number of children and an equal child property list; base
                                // properties are not compared then. A reference without children
                                // accepts only rows without children, compared by base properties.
                                List<double?> lstCompareChildFigureProperties = new List<double?>();
                                foreach (DataRow drCompareChildFigures in dtCompareChildFigures.Rows)
                                {
                                    AddChildFigureProperties(ref lstCompareChildFigureProperties, drCompareChildFigures);
                                }
                                if (Enumerable.SequenceEqual(lstChildFigureProperties, lstCompareChildFigureProperties))
                                {
                                    dtGridTemp.Rows.Add(drTemp);
                                }
                            }
                        }
                        // The filtered copy becomes the shared result. Its columns are strings,
                        // like the other tables built above.
                        dtMeasurements = dtGridTemp;
                    }
                    #endregion
                    if (dtMeasurements != null)
                    {
                        // The primary key on id is what lets DeleteMeasurement and
                        // DeleteCurrentMeasurement find a row with Rows.Find.
                        dtMeasurements.PrimaryKey = new DataColumn[] { dtMeasurements.Columns["id"] };
                    }
                });

                //Begin the search text search
                List<DataRow> toRemoveRows = new List<DataRow>();
                // This runs back on the UI thread after the await. A row is kept when any of its
                // values, as text, contains searchText, ignoring case; for example "ab" keeps a
                // row named "Lab 3". Rows are collected first and removed afterwards, because a
                // DataRowCollection cannot be changed while it is being enumerated.
                if (dtMeasurements != null)
                {
                    foreach (DataRow row in dtMeasurements.Rows)
                    {
                        bool found = false;
                        foreach (var item in row.ItemArray)
                        {
                            string text = item.ToString();
                            if (text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            toRemoveRows.Add(row);
                        }
                    }
                    foreach (DataRow removeRow in toRemoveRows)
                    {
                        dtMeasurements.Rows.Remove(removeRow);
                    }
                    // AutoGenerateColumns is off, so binding follows the designer's
                    // DataPropertyName mapping. Result columns with no grid column, such as
                    // is_completed, are not shown but can still be read through the bound DataRow.
                    grdMeasurements.DataSource = dtMeasurements;
                    // Rebinding drops the grid's sort, so the stored column and direction are
                    // applied again. Any direction other than Ascending, including None, sorts
                    // descending.
                    if (columnIndexGrid != -1)
                    {
                        grdMeasurements.Columns[columnIndexGrid].HeaderCell.SortGlyphDirection = sortOrderGrid;
                        grdMeasurements.Sort(grdMeasurements.Columns[columnIndexGrid], sortOrderGrid == SortOrder.Ascending
                                       ? ListSortDirection.Ascending : ListSortDirection.Descending);
                    }
                    // The highlight comes after sorting because it records a row index, and
                    // sorting changes row indexes.
                    SetFirstMeasurementRowBackcolor(ID);
                }
                else
                {
                    grdMeasurements.DataSource = null;
                }
            }
            // Disposal runs whether or not the connection was opened.
            objDatabase.Dispose();
            objDatabase = null;

            // With blnLoadIntoGridOnly false, the list view is refilled from the dtMeasurements
            // just bound, search filtering included.
            if (!blnLoadIntoGridOnly) LoadMeasurementIntoListView();
            if (blnDisableModules) mnuLoadMeasurement.grpProgress.Visibility = System.Windows.Visibility.Collapsed;
            this.Enabled = true;
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Builds the query for the figures of measurement ID; callers use only its first row. The
        /// compare-figures variant selects just the columns that mode reads.
        /// </summary>
        private string CreateFigureSQL(int? ID)
        {
            string strSQL = "";
            if (blnCompareFigures)
            {
                strSQL = "SELECT DISTINCT id,";
                strSQL += "rotation_angle_fixed,";
                strSQL += "is_absolute, ";
                strSQL += "measure_longitudinal_line, ";
                strSQL += "connect_points ";
                strSQL += "FROM measurement_figures ";
                strSQL += "WHERE id_measurement = " + ID;
                return strSQL;
            }
            strSQL = "SELECT DISTINCT id,";
            strSQL += "figure_type,";
            strSQL += "measure_twist,";
            strSQL += "measure_yaw,";
            strSQL += "twist_symmetry,";
            strSQL += "twist_symmetry_radial,";
            strSQL += "axis_measurement_mode,";
            strSQL += "guideway_type,";
            strSQL += "jig_type,";
            strSQL += "reference_line_position,";
            strSQL += "change_of_location,";
            strSQL += "radius,";
            strSQL += "rotation_angle,";
            strSQL += "rotation_angle_fixed,";
            strSQL += "step_count_x,";
            strSQL += "step_distance_x,";
            strSQL += "step_count_y,";
            strSQL += "step_distance_y,";
            strSQL += "step_count_z,";
            strSQL += "step_distance_z,";
            strSQL += "step_count_x_ref,";
            strSQL += "step_distance_x_ref,";
            strSQL += "step_count_y_ref,";
            strSQL += "step_distance_y_ref,";
            strSQL += "step_count_z_ref,";
            strSQL += "step_distance_z_ref,";
            strSQL += "step_count_diagonal,";
            strSQL += "step_distance_diagonal,";
            strSQL += "object_length,";
            strSQL += "object_width,";
            strSQL += "distance_centered_between_support_points,";
            strSQL += "location_x,";
            strSQL += "location_y,";
            strSQL += "location_z,";
            strSQL += "margin_left, ";
            strSQL += "margin_right, ";
            strSQL += "margin_front, ";
            strSQL += "margin_back, ";
            strSQL += "margin_bottom, ";
            strSQL += "margin_top, ";
            strSQL += "is_absolute, ";
            strSQL += "measure_longitudinal_line, ";
            strSQL += "connect_points ";
            strSQL += "FROM measurement_figures ";
            strSQL += "WHERE id_measurement = " + ID;
            return strSQL;
        }

        /// <summary>
        /// Selects the compared columns of every figure whose parent is figure ID, matching the
        /// fields that AddChildFigureProperties reads.
        /// </summary>
        private string CreateChildFigureSQL(int? ID)
        {
            string strSQL = "SELECT figure_type,twist_symmetry,twist_symmetry_radial,change_of_location,radius,rotation_angle,step_count_x,step_distance_x,step_count_y,step_distance_y,step_count_z,step_distance_z,step_count_x_ref,step_distance_x_ref,step_count_y_ref,step_distance_y_ref,step_count_z_ref,step_distance_z_ref,location_x,location_y,location_z,margin_left,margin_right,margin_front,margin_back,margin_bottom,margin_top";
            strSQL += " FROM measurement_figures WHERE id_parent_figure = " + ID;
            return strSQL;
        }

        /// <summary>
        /// Appends a fixed sequence of numeric figure values so that two figures can be compared
        /// with SequenceEqual. The order of the Add calls is part of the comparison and must be the
        /// same for both sides. The list passed in is extended, not replaced.
        /// </summary>
        private void AddFigureProperties(ref List<double?> lstFigureProperties, DataRow row)
        {
            if(blnCompareFigures)
            {
                // Compare-figures mode reduces a figure to this single angle, which is why callers
                // there read it with First().
                lstFigureProperties.Add(Convert.ToDouble(row["rotation_angle_fixed"]));
            }
            else
            {
                lstFigureProperties.Add(Convert.ToDouble(row["figure_type"]));
                lstFigureProperties.Add(Convert.ToDouble(row["measure_twist"]));
                lstFigureProperties.Add(Convert.ToDouble(row["measure_yaw"]));
                lstFigureProperties.Add(Convert.ToDouble(row["twist_symmetry"]));
                lstFigureProperties.Add(Convert.ToDouble(row["twist_symmetry_radial"]));
                lstFigureProperties.Add(Convert.ToDouble(row["axis_measurement_mode"]));
                lstFigureProperties.Add(Convert.ToDouble(row["guideway_type"]));
                lstFigureProperties.Add(Convert.ToDouble(row["jig_type"]));
                lstFigureProperties.Add(Convert.ToDouble(row["reference_line_position"]));
                lstFigureProperties.Add(Convert.ToDouble(row["change_of_location"]));
                lstFigureProperties.Add(Convert.ToDouble(row["radius"]));
                lstFigureProperties.Add(Convert.ToDouble(row["rotation_angle"]));
                lstFigureProperties.Add(Convert.ToDouble(row["rotation_angle_fixed"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_x"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_x"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_y"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_y"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_z"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_z"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_x_ref"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_x_ref"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_y_ref"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_y_ref"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_z_ref"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_z_ref"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_count_diagonal"]));
                lstFigureProperties.Add(Convert.ToDouble(row["step_distance_diagonal"]));
                lstFigureProperties.Add(Convert.ToDouble(row["object_length"]));
                lstFigureProperties.Add(Convert.ToDouble(row["object_width"]));
                lstFigureProperties.Add(Convert.ToDouble(row["distance_centered_between_support_points"]));
                lstFigureProperties.Add(Convert.ToDouble(row["location_x"]));
                lstFigureProperties.Add(Convert.ToDouble(row["location_y"]));
                lstFigureProperties.Add(Convert.ToDouble(row["location_z"]));
                // Margins are rounded to three decimals, away from zero at midpoints, so 12.3401
                // and 12.3399 both become 12.34 and compare equal. All other values are compared
                // exactly as converted.
                lstFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_left"]), 3, MidpointRounding.AwayFromZero));
                lstFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_right"]), 3, MidpointRounding.AwayFromZero));
                lstFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_front"]), 3, MidpointRounding.AwayFromZero));
                lstFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_back"]), 3, MidpointRounding.AwayFromZero));
                lstFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_bottom"]), 3, MidpointRounding.AwayFromZero));
                lstFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_top"]), 3, MidpointRounding.AwayFromZero));
                lstFigureProperties.Add(Convert.ToDouble(row["connect_points"]));
            }
        }

        /// <summary>
        /// Works like AddFigureProperties for one child figure row. It is called once per child, so
        /// the values of all children end up in one list, one block after another.
        /// </summary>
        private void AddChildFigureProperties(ref List<double?> lstChildFigureProperties, DataRow row)
        {
            lstChildFigureProperties.Add(Convert.ToDouble(row["figure_type"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["twist_symmetry"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["twist_symmetry_radial"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["change_of_location"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["radius"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["rotation_angle"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_count_x"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_distance_x"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_count_y"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_distance_y"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_count_z"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_distance_z"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_count_x_ref"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_distance_x_ref"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_count_y_ref"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_distance_y_ref"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_count_z_ref"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["step_distance_z_ref"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["location_x"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["location_y"]));
            lstChildFigureProperties.Add(Convert.ToDouble(row["location_z"]));
            lstChildFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_left"]), 3, MidpointRounding.AwayFromZero));
            lstChildFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_right"]), 3, MidpointRounding.AwayFromZero));
            lstChildFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_front"]), 3, MidpointRounding.AwayFromZero));
            lstChildFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_back"]), 3, MidpointRounding.AwayFromZero));
            lstChildFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_bottom"]), 3, MidpointRounding.AwayFromZero));
            lstChildFigureProperties.Add(Math.Round(Convert.ToDouble(row["margin_top"]), 3, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Load measurements into the List View using a separate thread to ensure GUI responsiveness.
        /// </summary>
        private void LoadMeasurementIntoListView()
        {
            // Only one loader thread is kept. An earlier one is aborted and waited for before the
            // stop flag is cleared for the new one.
            if (trdLoadListView != null)
            {
                trdLoadListView.Abort();
                trdLoadListView.Join();
            }
            blnStopLoadingView = false;
            trdLoadListView = new Thread(LoadMeasurementIntoListViewThread);
            trdLoadListView.Start();
        }
        /// <summary>
        /// Thread that loads all measurements from the database into the list view.
        /// This thread prevents the GUI from being unresponsive during the load process.
        /// </summary>
        private void LoadMeasurementIntoListViewThread()
        {
            // The method re-enters itself on the UI thread through Invoke. Its body runs there,
            // while the started thread waits inside Invoke until the body returns.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(LoadMeasurementIntoListViewThread));
                return;
            }

            CTrace.TraceStartMethod();
            CDatabase objDatabase = new CDatabase();
            if (objDatabase.OpenConnection())
            {
                // The date range comes from the menu's date pickers and is passed as the
                // parameters date_begin and date_end.
                SqlCeParameter date_begin = new SqlCeParameter("date_begin", SqlDbType.DateTime)
                {
                    Value = mnuLoadMeasurement.dtpDateBegin.SelectedDate
                };

                SqlCeParameter date_end = new SqlCeParameter("date_end", SqlDbType.DateTime)
                {
                    Value = mnuLoadMeasurement.dtpDateEnd.SelectedDate
                };

                var parameters = new List<SqlCeParameter>() { date_begin, date_end };

                string strSQL = "SELECT measurements.* FROM measurements ";
                strSQL += "LEFT JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
                strSQL += "WHERE measurement_templates.id_measurement is null ORDER BY id DESC";
                // When any filter is set, the menu's own SQL replaces the default.
                strSQL = mnuLoadMeasurement.IsAnyFilterSet() ? mnuLoadMeasurement.SQL : strSQL;

                lvwMeasurements.Clear();

                // The query runs only when no grid load has produced dtMeasurements yet. Otherwise
                // the list shows exactly the rows bound to the grid.
                if (dtMeasurements == null) dtMeasurements = objDatabase.GetDatabaseData(strSQL, parameters, "measurements");

                List<int> lstMeasurementIDs = new List<int>();
                foreach (DataRow dr in dtMeasurements.Rows)
                {
                    // The stop flag ends the loop early; items already added stay in the list.
                    if (blnStopLoadingView)
                    {
                        break;
                    }

                    int intMeasurementID = Convert.ToInt32(dr["id"]);
                    string strMeasurementName = Convert.ToString(dr["name"]);
                    string strMeasurementDescription = Convert.ToString(dr["description"]);

                    lstMeasurementIDs.Add(intMeasurementID);

                    // The image key is the id as text, the same key LoadImagesThread uses for
                    // thumbnails, so an item shows its picture once that key exists. The Tag holds
                    // the id as a boxed int, which the id comparisons elsewhere test against.
                    ListViewItem lviewItem = new ListViewItem(strMeasurementName, intMeasurementID.ToString());
                    lviewItem.Tag = intMeasurementID;
                    lviewItem.SubItems.Add(strMeasurementDescription);

                    lvwMeasurements.Items.Add(lviewItem);
                }
                // selectedIndex is a grid row index. The grid may be sorted differently from the
                // list, so the list item is found by its measurement id.
                if (selectedIndex != -1)
                {
                    for(int i = 0; i < lvwMeasurements.Items.Count; i ++) lvwMeasurements.Items[i].Selected = ID.Value.Equals(lvwMeasurements.Items[i].Tag);
                    lvwMeasurements.Focus();
                }
                objDatabase.Dispose();
                objDatabase = null;

                // Thumbnails are requested after the items exist, for the ids in list order.
                LoadImages(lstMeasurementIDs);
                blnIsListViewLoaded = true;
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Load images of the measurements into the list view.
        /// </summary>
        /// <param name="lstMeasurementIds"></param>
        private void LoadImages(List<int> lstMeasurementIds)
        {
            // Starts a separate MTA thread for each call. Like the list loader, it hands its
            // actual work to the UI thread.
            Thread trdLoadImage = new Thread(LoadImagesThread);
            trdLoadImage.SetApartmentState(ApartmentState.MTA);
            trdLoadImage.Start(lstMeasurementIds);
        }
        private void LoadImagesThread(Object objMeasurementIds)
        {
            // Re-invokes onto the UI thread, so the image lists and the list view are updated from
            // there.
            if (InvokeRequired)
            {
                Invoke(new Action(() => LoadImagesThread(objMeasurementIds)));
                return;
            }
            var lstMeasurementIds = (List<int>)objMeasurementIds;
            String strIds = String.Join<int>(",", lstMeasurementIds);
            CDatabase objDatabase = new CDatabase();
            objDatabase.OpenConnection();

            // Layout is suspended for the whole loop and resumed after it.
            SuspendLayout();
            foreach (ListViewItem lvwItem in lvwMeasurements.Items)
            {
                // An exception for one item is swallowed, and the loop carries on with the next
                // item.
                try
                {
                    int intMeasurementID = Convert.ToInt32(lvwItem.Tag);
                    //set image
                    if (imgLargeList.Images[intMeasurementID.ToString()] == null && imgSmallList.Images[intMeasurementID.ToString()] == null)
                    {
                        // The database is asked only for ids that have no image in either list
                        // yet, so a list refill reuses thumbnails fetched before.
                        DataRow drMeasurement = objDatabase.GetFirstTableRow(objDatabase.GetDatabaseData("SELECT layout_image FROM measurements WHERE id =" + intMeasurementID.ToString(), "layout_image"));
                        if (drMeasurement != null)
                        {
                            // A null layout_image becomes an empty byte array. An image is added
                            // only when ByteArrayToImage returns one, and then under the same id
                            // key in both lists.
                            Image measurementImage = objDatabase.ByteArrayToImage(drMeasurement["layout_image"] == DBNull.Value ? new byte[] { } : (byte[])drMeasurement["layout_image"]);


                            if (measurementImage != null)
                            {
                                imgSmallList.Images.Add(intMeasurementID.ToString(), measurementImage);
                                imgLargeList.Images.Add(intMeasurementID.ToString(), measurementImage);
                            }
                        }
                    }

                    if (blnStopLoadingView)
                    {
                        break;
                    }

                    // DoEvents lets the UI process messages between images. That is how a close or
                    // filter change can set blnStopLoadingView while this loop runs.
                    Application.DoEvents();
                }
                catch { }
            }
            ResumeLayout();

            objDatabase.Dispose();
            objDatabase = null;
        }
        /// <summary>
        /// Load measurement with the given ID.
        /// </summary>
        /// <param name="intMeasurementID"></param>
        private void LoadMeasurement(int intMeasurementID)
        {
            CTrace.TraceStartMethod();
            //Load the measurement and set the return value.
            objMeasurement = new CMeasurement(objDeviceManager);
            // Loads the measurement for this id; its first figure, if there is one, then takes the
            // measurement's name.
            objMeasurement.Load(intMeasurementID);
            if (objMeasurement.FirstFigure != null) objMeasurement.FirstFigure.FigureName = objMeasurement.Name;
            // Marked as saved, and the grid's sort column and order are stored on the measurement
            // so they go along with the result.
            objMeasurement.IsSaved = true;
            objMeasurement.SavedMeasurementsColumnIndex = columnIndexGrid;
            objMeasurement.SavedMeasurementsSortOrder = sortOrderGrid;
            // These are static members of CMeasurement, refreshed from the device and measurement
            // general settings; they affect every CMeasurement, not just this one.
            CMeasurement.AngleUnit = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit;
            CMeasurement.AngleUnitFormat = Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnitFormat;
            CMeasurement.AssessmentUnit = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmentUnit;
            CMeasurement.AssessmentUnitFormat = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmenthUnitFormat;
            CMeasurement.LengthUnit = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit;
            CMeasurement.LengthUnitFormat = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnitFormat;
            // Closing here ends the dialog. Callers set DialogResult before calling, and the
            // result is read through Measurement.
            Close();

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Deletes a measurements from the database.
        /// Deleted measurements can not be undone.
        /// </summary>
        /// <param name="intMeasurementID"></param>
        private void DeleteMeasurement(int intMeasurementID)
        {
            CTrace.TraceStartMethod();
            // The prompt here appears only when exactly one row is selected; its default button is
            // No.
            if(grdMeasurements.SelectedRows.Count == 1)
            {
                if (MessageBox.Show(this, Translation.msg_do_you_really_want_to_delete_measurement, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }
            
            CTrace.TraceInformation("Deleting measurement. Measurement ID=" + intMeasurementID.ToString());
            // The grid row and list item are removed only when CMeasurement.Delete reports
            // success. The row is found by the primary key set in LoadMeasurementIntoGrid.
            if(CMeasurement.Delete(intMeasurementID))
            {
                DataTable dtMeasurements = (DataTable)grdMeasurements.DataSource;
                DataRow dr = dtMeasurements.Rows.Find(intMeasurementID);
                dtMeasurements.Rows.Remove(dr);

                foreach (ListViewItem lvwItem in lvwMeasurements.Items)
                {
                    // int.Equals(object) is true only for a boxed int of the same value, which is
                    // what the list items' Tag holds.
                    if (intMeasurementID.Equals(lvwItem.Tag))
                    {
                        lvwMeasurements.Items.Remove(lvwItem);
                        lvwMeasurements.Refresh();
                        break;
                    }
                }
            }
            CTrace.TraceInformation("Measurement deleted! Measurement ID=" + intMeasurementID.ToString());
        }

        /// <summary>
        /// Public entry that can be called from any thread. It marshals itself onto the UI thread,
        /// refreshes the grid without touching the list view, waits 200 ms and then deletes the
        /// measurement without asking.
        /// </summary>
        public void DeleteCurrentMeasurement(int ID)
        {
            if(this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate ()
                {
                    DeleteCurrentMeasurement(ID);
                });
                return;
            }
            // LoadMeasurementIntoGrid is async void and returns at its first await. The grid
            // rebinding it performs runs only once the UI thread is free again.
            LoadMeasurementIntoGrid(true);
            Thread.Sleep(200);
            if (CMeasurement.Delete(ID))
            {
                // The row is removed from whatever table the grid is bound to at this moment; the
                // list view is not updated here.
                DataTable dtMeasurements = (DataTable)grdMeasurements.DataSource;
                DataRow dr = dtMeasurements.Rows.Find(ID);
                dtMeasurements.Rows.Remove(dr);
            }
            CTrace.TraceInformation("Measurement deleted! Measurement ID=" + ID.ToString());
        }
        /// <summary>
        /// Loads the measurement of the selected table row.
        /// </summary>
        /// <param name="e"></param>
        private void ShowSelectedMeasuementPreview(DataGridViewCellEventArgs e)
        {
            // Header cells report row index -1 and are ignored.
            if (e.RowIndex < 0) return;

            // The id is read from the bound DataRow rather than the visible cell, so column order
            // and display format play no part.
            DataRowView drv = grdMeasurements.Rows[e.RowIndex].DataBoundItem as DataRowView;
            DataRow dr = drv.Row;
            int intMeasurementID = Convert.ToInt16(dr["id"]);

            CMeasurement objMeasurementPreview = new CMeasurement(objDeviceManager);
            objMeasurementPreview.Load(intMeasurementID);
        }
        /// <summary>
        /// Sets the mode of the list view.
        /// Details: Measurement Grid is shown.
        /// Large and Small Icons: ListView is shown. 
        /// </summary>
        /// <param name="view">Display mode.</param>
        private void OnListViewModeChanged(View view)
        {
            this.SuspendLayout();

            Cursor.Current = Cursors.WaitCursor;

            // Details shows the grid and any other view shows the list. Both controls fill the
            // same area, so the other one is hidden.
            if (view == View.Details)
            {
                grdMeasurements.Visible = true;
                lvwMeasurements.Visible = false;

                // The grid row whose id matches the first selected list item is selected, and
                // every other row is deselected.
                if (lvwMeasurements.SelectedIndices.Count > 0)
                {
                    for (int i = 0; i < grdMeasurements.Rows.Count; i++) grdMeasurements.Rows[i].Selected = lvwMeasurements.SelectedItems[0].Tag.Equals(Convert.ToInt32(((DataRowView)grdMeasurements.Rows[i].DataBoundItem)["id"]));
                    grdMeasurements.Focus();
                }
            }
            else
            {
                // The list is loaded the first time an icon view is chosen, and again after every
                // filter change.
                if (!blnIsListViewLoaded) LoadMeasurementIntoListView();
                grdMeasurements.Visible = false;
                lvwMeasurements.Visible = true;
                lvwMeasurements.View = view;
                lvwMeasurements.Invalidate();

                if (grdMeasurements.SelectedRows.Count > 0)
                {
                    // The grid may be sorted differently from the list, so items are matched by
                    // measurement id.
                    int intGridID = Convert.ToInt32(((DataRowView)grdMeasurements.SelectedRows[0].DataBoundItem)["id"]);
                    for(int i = 0; i<lvwMeasurements.Items.Count; i ++) lvwMeasurements.Items[i].Selected = intGridID.Equals(lvwMeasurements.Items[i].Tag);
                    // The ID item gets a highlight like the grid's reference row, drawn here as
                    // bold text on violet.
                    foreach (ListViewItem lvwItem in lvwMeasurements.Items)
                        if (selectedIndex != -1 && ID.Value.Equals(lvwItem.Tag)){
                            lvwItem.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
                            lvwItem.BackColor = System.Drawing.Color.Violet;
                        }
                    lvwMeasurements.Focus();
                }
            }

            this.ResumeLayout();

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Load the selected measurement out of the table or the list view.
        /// </summary>
        private void OnLoadMeasurement()
        {
                // The selection is read from the grid when the Details option is checked,
                // otherwise from the list. A null id means nothing is selected, and nothing
                // happens.
                int? intMeasurementID = GetSelectedMeasurementID();
                if (!intMeasurementID.HasValue) return;

                this.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // The id is read again from the control that is visible. LoadMeasurement closes
                // the form, so the lines after it run after the close.
                if (mnuLoadMeasurement.optShowDetails.IsChecked.Value)
                {
                    if (grdMeasurements.CurrentRow == null) return;
                    intMeasurementID = Convert.ToInt32(((DataRowView)grdMeasurements.Rows[grdMeasurements.CurrentCell.RowIndex].DataBoundItem).Row["id"]);
                    LoadMeasurement(intMeasurementID.Value);
                }
                else
                {
                    if (!(lvwMeasurements.SelectedItems.Count > 0)) return;
                    intMeasurementID = Convert.ToInt32(lvwMeasurements.SelectedItems[0].Tag);
                    LoadMeasurement(intMeasurementID.Value);
                }
                this.Enabled = true;
                this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Called whenever a row is painted: completed measurements are green, others orange, each
        /// with a darker selection colour.
        /// </summary>
        private void SetRowBackcolor(DataGridViewRowPrePaintEventArgs e)
        {
            DataRowView drv = grdMeasurements.Rows[e.RowIndex].DataBoundItem as DataRowView;
            DataRow dr = drv.Row;
            Boolean is_completed = Convert.ToBoolean(dr["is_completed"]);
            // Rows flagged in colIsSelected keep the violet highlight from
            // SetFirstMeasurementRowBackcolor and are not recoloured.
            if(Convert.ToBoolean(grdMeasurements.Rows[e.RowIndex].Cells["colIsSelected"].Value)) return;
            grdMeasurements.Rows[e.RowIndex].DefaultCellStyle.BackColor = is_completed ? System.Drawing.Color.LightGreen : System.Drawing.Color.Orange;
            // ControlPaint.Dark with 0.05 gives a shade just slightly darker than LightGreen for
            // selected completed rows.
            grdMeasurements.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = is_completed ? System.Windows.Forms.ControlPaint.Dark(System.Drawing.Color.LightGreen, 0.05f) : System.Drawing.Color.DarkOrange;
        }
        /// <summary>
        /// Finds the grid row whose ID cell text equals id and marks it as the reference row. The
        /// comparison is on text, so id 7 matches the cell "7".
        /// </summary>
        private void SetFirstMeasurementRowBackcolor(int? id)
        {
            if (!id.HasValue) return;
            // Reset first, so an old index does not survive when id is no longer in the grid, for
            // example after a filter.
            selectedIndex = -1;
            foreach (DataGridViewRow row in grdMeasurements.Rows)
            {
                if (row.Cells["colID"].Value.ToString() == id.ToString())
                {
                    selectedIndex = row.Index;
                    break;
                }
            }
            if (selectedIndex == -1) return;
            // Writing the IsSelected cell raises CellValueChanged, but UpdateMeasurementData has
            // no case for colIsSelected, so nothing reaches the database. The flag is what
            // SetRowBackcolor checks.
            grdMeasurements.Rows[selectedIndex].Cells["colIsSelected"].Value = true;
            grdMeasurements.Rows[selectedIndex].Selected = true;
            grdMeasurements.Rows[selectedIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Violet;
            grdMeasurements.Rows[selectedIndex].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkViolet;

            // With a serial number the reference row becomes read-only and OK is disabled. The OK
            // and double-click handlers refuse read-only rows, so this measurement cannot be
            // loaded from here.
            if (SerialNumber != null)
            {
                grdMeasurements.Rows[selectedIndex].ReadOnly = true;
                mnuLoadMeasurement.cmdOK.IsEnabled = false;
            }
        }
        /// <summary>
        /// Updates the corresponding data in the database after cell value was changed. 
        /// </summary>
        /// <param name="e"></param>
        private void UpdateMeasurementData(DataGridViewCellEventArgs e)
        {
            // Writes one edited cell straight to the measurements table; a negative row index is
            // ignored.
            if (e.RowIndex < 0) return;
            DataRowView drv = grdMeasurements.Rows[e.RowIndex].DataBoundItem as DataRowView;
            DataRow dr = drv.Row;
            int intMeasurementID = Convert.ToInt32(dr["id"]);
            // The cell value is turned into text with single quotes doubled, so "O'Neil" is
            // written through the literal 'O''Neil'. A null cell becomes an empty string.
            var val = Convert.ToString(grdMeasurements[e.ColumnIndex, e.RowIndex].Value).Replace("'", "''");
            DataGridViewColumn column = grdMeasurements.Columns[e.ColumnIndex];
            string strSQL = null;
            // Each case maps a grid column to its database column. Columns without a case leave
            // strSQL null and nothing is written; these include ID, user, serial number, creation
            // date, begin and end dates and IsSelected.
            switch (column.Name)
            {
                case "colName":
                    {
                        strSQL = "UPDATE measurements SET name = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colDescription":
                    {
                        strSQL = "UPDATE measurements SET description = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colCompany":
                    {
                        strSQL = "UPDATE measurements SET company = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colCustomer":
                    {
                        strSQL = "UPDATE measurements SET customer ='" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colOrderNumber":
                    {
                        strSQL = "UPDATE measurements SET order_number='" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colMachineType":
                    {
                        strSQL = "UPDATE measurements SET machine_type = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colDimension":
                    {
                        strSQL = "UPDATE measurements SET dimension = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colCondition":
                    {
                        strSQL = "UPDATE measurements SET condition = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colCostCentre":
                    {
                        strSQL = "UPDATE measurements SET cost_centre = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colInstallationSite":
                    {
                        strSQL = "UPDATE measurements SET installation_site = '" + val + "' WHERE id =" + intMeasurementID;
                        break;
                    }
                case "colCertificateNumber":
                    {
                        strSQL = "UPDATE measurements SET certificate_number = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colTemperatureBegin":
                    {
                        strSQL = "UPDATE measurements SET temperature_begin = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colTemperatureEnd":
                    {
                        strSQL = "UPDATE measurements SET temperature_end = '"+ val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colTemperatureTopBegin":
                    {
                        strSQL = "UPDATE measurements SET temperature_top_begin = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colTemperatureTopEnd":
                    {
                        strSQL = "UPDATE measurements SET temperature_top_end = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colTemperatureBottomBegin":
                    {
                        strSQL = "UPDATE measurements SET temperature_bottom_begin = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colTemperatureBottomEnd":
                    {
                        strSQL = "UPDATE measurements SET temperature_bottom_end = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colHumidity":
                    {
                        strSQL = "UPDATE measurements SET humidity = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colHumidityBegin":
                    {
                        strSQL = "UPDATE measurements SET humidity_begin = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colHumidityEnd":
                    {
                        strSQL = "UPDATE measurements SET humidity_end = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colMaterial":
                    {
                        strSQL = "UPDATE measurements SET material = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA1":
                    {
                        strSQL = "UPDATE measurements SET a1 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA2":
                    {
                        strSQL = "UPDATE measurements SET a2 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA3":
                    {
                        strSQL = "UPDATE measurements SET a3 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA4":
                    {
                        strSQL = "UPDATE measurements SET a4 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA5":
                    {
                        strSQL = "UPDATE measurements SET a5 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA6":
                    {
                        strSQL = "UPDATE measurements SET a6 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA7":
                    {
                        strSQL = "UPDATE measurements SET a7 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA8":
                    {
                        strSQL = "UPDATE measurements SET a8 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
                case "colA9":
                    {
                        strSQL = "UPDATE measurements SET a9 = '" + val + "' WHERE id = " + intMeasurementID;
                        break;
                    }
            }

            // Each edit opens its own connection and disposes it afterwards.
            if(strSQL != null)
            {
                CDatabase objDatabase = new CDatabase();
                objDatabase.OpenConnection();
                objDatabase.ExecuteNonQuery(strSQL);
                objDatabase.Dispose();
            }
        }
        /// <summary>
        /// Deletes the measurements of the selected rows.
        /// </summary>
        private void OnDeleteMeasurement()
        {
            // Cells[0] is the first column of the Columns collection, colID, whatever display
            // order the user chose. Rows whose value doesn't parse as an int are skipped.
            List<int> toDeleteIds = new List<int>();
            foreach(var row in grdMeasurements.SelectedRows)
            {
                int ID;
                if(int.TryParse(((DataGridViewRow)row).Cells[0].Value.ToString(), out ID))
                {
                    toDeleteIds.Add(ID);
                }
            }
            // With several rows, one prompt lists all ids: each "?" in the translated message is
            // replaced by ": " plus the ids and " ?", so ids 12 and 7 give ": 12,7 ?". Answering
            // No deletes none of them.
            if(grdMeasurements.SelectedRows.Count > 1)
            {
                if (MessageBox.Show(this, Translation.msg_do_you_really_want_to_delete_measurement.Replace("?",": " + String.Join<int>(",", toDeleteIds) + " ?"), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }
            // Each id goes through DeleteMeasurement, which asks again only when exactly one row
            // is selected at that moment.
            foreach(var ID in toDeleteIds)
            {
                DeleteMeasurement(ID);
            }
        }
        /// <summary>
        /// Load columns settings from the config. This settngs dtermine which columns are visible.
        /// </summary>
        private void SetColumnsSettings()
        {
            // Each grid column is matched to a saved setting by DataPropertyName. A matching
            // setting sets visibility, width and display position. A column with no setting gets a
            // new hidden entry with its current position and width, so from here on every column
            // has an entry, which SaveColumnWidth and SetColumnDisplayIndex need for their First
            // lookups.
            var columns = Config.LastSettings.SavedMeasurementTableColumnsSettings;
            foreach (DataGridViewColumn col in grdMeasurements.Columns)
            {
                SColumnSettings columnSetting = columns.FirstOrDefault(cs => cs.DataPropertyName == col.DataPropertyName);
                if (columnSetting != null)
                {
                    col.Visible = columnSetting.IsVisible;
                    col.Width = columnSetting.Width;
                    col.DisplayIndex = columnSetting.Position;
                }
                else
                {
                    columns.Add(new SColumnSettings(col.DataPropertyName, col.DisplayIndex, col.Width, false));
                    col.Visible = false;
                }
            }
            // The settings are stored sorted by position and saved through Config.Save.
            Config.LastSettings.SavedMeasurementTableColumnsSettings = columns.OrderBy(cs => cs.Position).ToList();
            Config.Save(ConfigurationSaveMode.Modified);
        }
        /// <summary>
        /// Helper function for the selected ID.
        /// </summary>
        /// <returns></returns>
        private int? GetSelectedMeasurementID()
        {
            // When the Details option is checked, the grid is visible and the id comes from the
            // current cell's row. Otherwise it comes from the first selected list item's Tag. The
            // result is null when nothing is selected.
            if (mnuLoadMeasurement.optShowDetails.IsChecked.Value)
            {
                if (grdMeasurements.CurrentRow == null) return null;
                int intMeasurementID = Convert.ToInt32(((DataRowView)grdMeasurements.Rows[grdMeasurements.CurrentCell.RowIndex].DataBoundItem).Row["id"]);
                return intMeasurementID;
            }
            else
            {
                if (!(lvwMeasurements.SelectedItems.Count > 0)) return null;
                int intMeasurementID = Convert.ToInt32(lvwMeasurements.SelectedItems[0].Tag);
                return intMeasurementID;
            }
            
        }

        /// <summary>
        /// Stores the column width in the settings.
        /// </summary>
        /// <param name="e"></param>
        private void SaveColumnWidth(DataGridViewColumnEventArgs e)
        {
            // Events raised before the handle exists, during the constructor's SetColumnsSettings,
            // are ignored, so applying saved settings does not write them back one by one.
            if (!IsHandleCreated) return;
            var columnSettings = Config.LastSettings.SavedMeasurementTableColumnsSettings;
            // Updates this column's entry in place; the list is then reassigned and saved.
            columnSettings.First(cs => cs.DataPropertyName == e.Column.DataPropertyName).Width = e.Column.Width;
            Config.LastSettings.SavedMeasurementTableColumnsSettings = columnSettings;
            Config.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Stores the display index to the settings.
        /// </summary>
        /// <param name="e"></param>
        private void SetColumnDisplayIndex(DataGridViewColumnEventArgs e)
        {
            if (!IsHandleCreated) return;
            var columnSettings = Config.LastSettings.SavedMeasurementTableColumnsSettings;
            // The list is re-sorted by position after the change, so it stays in the order
            // SetColumnsSettings leaves it.
            columnSettings.First(cs => cs.DataPropertyName == e.Column.DataPropertyName).Position = e.Column.DisplayIndex;
            Config.LastSettings.SavedMeasurementTableColumnsSettings = columnSettings.OrderBy(cs => cs.Position).ToList();
            Config.Save(ConfigurationSaveMode.Modified);
        }
        /// <summary>
        /// Stores the actual sorted column and sort order.
        /// </summary>
        /// <param name="e"></param>
        private void SelectedColumnHeaderChanged(DataGridViewCellMouseEventArgs e)
        {
            // Stores the clicked column and its current sort glyph. LoadMeasurementIntoGrid
            // re-applies them after each reload, and LoadMeasurement copies them onto the result.
            columnIndexGrid = e.ColumnIndex;
            sortOrderGrid = grdMeasurements.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection;
            // Sorting moves rows, so the reference row is searched for and highlighted again.
            if (ID != null) SetFirstMeasurementRowBackcolor(ID.Value);
        }
        /// <summary>
        /// Shows the dialog for configuring which columns are visible.
        /// </summary>
        private void ShowColumnsConfig()
        {
            // The dialog receives the current settings list. After OK, the settings are applied to
            // the grid columns and saved again in position order.
            var settings = Config.LastSettings.SavedMeasurementTableColumnsSettings;
            FMeasurementDescriptionVisibleColumns fConfigColumns = new FMeasurementDescriptionVisibleColumns(settings);
            DialogResult dlgResult = fConfigColumns.ShowDialog(this);
            fConfigColumns.Dispose();
            if (dlgResult == DialogResult.OK)
            {
                SetColumnsSettings();
                Config.LastSettings.SavedMeasurementTableColumnsSettings = settings.OrderBy(cs => cs.Position).ToList();
                Config.Save(ConfigurationSaveMode.Modified);
                
            }
        }
        /// <summary>
        /// Changes the format of cell values.
        /// </summary>
        /// <param name="e"></param>
        private void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            // Begin and end dates equal to 1 January 1753 are shown as "n/a". A value that can't
            // be converted to DateTime is left unchanged, and the exception is swallowed.
            if (e.ColumnIndex == colDateTimeBegin.Index || e.ColumnIndex == colDateTimeEnd.Index)
            {
                try
                {
                    var date = Convert.ToDateTime(e.Value);
                    if (date == new DateTime(1753, 1, 1)) e.Value = "n/a";
                }
                catch { }
       
            }
        }

        /// <summary>
        /// Loads the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FSavedMeasurementViewer_Load(object sender, EventArgs e)
        {
            // Hides the parent control, if there is one, while this form is open.
            if(Parent != null) Parent.Hide();
        }
        #region Events
        /// <summary>
        /// Closing of the dialog.
        /// Stop loading list view thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void FSavedMeasurementViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the list and image loops at their next check of the flag.
            blnStopLoadingView = true;
        }

        /// <summary>
        /// Ok button of the mnu was clicked.
        /// Load selected measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_OkButtonClicked(object sender, EventArgs e)
        {
            // Nothing happens without a current grid row, or when that row is read-only, as the
            // reference row is when a serial number was given. DialogResult is set first because
            // LoadMeasurement closes the form.
            if (grdMeasurements.CurrentRow == null || grdMeasurements.CurrentRow.ReadOnly) return;
            DialogResult = DialogResult.OK;
            OnLoadMeasurement();
        }
        /// <summary>
        /// Cancel button of the mnu was clicked.
        /// Close button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_CancelButtonClicked(object sender, EventArgs e)
        {
            // Cancel leaves Measurement null.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Close this window and return to Measurement Description
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_BackButtonClicked(object sender, EventArgs e)
        {
            // Retry is what tells the caller that Back was pressed rather than Cancel.
            DialogResult = DialogResult.Retry;
            Close();
        }
        /// <summary>
        /// Delete button of the mnu was clicked.
        /// Delete selected measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_DeleteButtonClicked(object sender, EventArgs e)
        {
            OnDeleteMeasurement();
        }

        /// <summary>
        /// Large icons button of the mnu was clicked.
        /// Change the mode of the list view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_LargeIconsButtonClicked(object sender, EventArgs e)
        {
            OnListViewModeChanged(View.LargeIcon);
        }
        /// <summary>
        /// Small icons button of the mnu was clicked.
        /// Change the mode of the list view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_SmallIconsButtonClicked(object sender, EventArgs e)
        {
            OnListViewModeChanged(View.SmallIcon);
        }
        /// <summary>
        /// Details button of the mnu was clicked.
        /// Change the mode of the list view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLoadMeasurement_DetailsButtonClicked(object sender, EventArgs e)
        {
            OnListViewModeChanged(View.Details);
        }

        /// <summary>
        /// Marks the list as out of date and stops any running list or image loop. It then reloads
        /// the grid with the filter's SQL, parameters and search text, and refills the list
        /// afterwards.
        /// </summary>
        private void mnuLoadMeasurement_FilterChanged(object sender, enmFilterType filterType, string strSQL, List<SqlCeParameter> lstParameters, string searchText = "")
        {
            blnIsListViewLoaded = false;
            blnStopLoadingView = true;
            LoadMeasurementIntoGrid(false, strSQL, lstParameters,searchText);
        }

        private void mnuLoadMeasurement_HelpButtonClicked(object sender, EventArgs e)
        {
            // Opens the help file set in the designer through CHelp.GetHelpFileName.
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        /// <summary>
        /// Cell in the grid was double clicked.
        /// Load selected measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Same guard and order as the OK button: read-only rows are refused, and DialogResult
            // is set before the form closes.
            if (grdMeasurements.CurrentRow == null || grdMeasurements.CurrentRow.ReadOnly) return;
            DialogResult = DialogResult.OK;
            OnLoadMeasurement();
        }
        /// <summary>
        /// Handels the change of a cell value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every committed cell edit is written to the database at once; there is no separate
            // save step.
            UpdateMeasurementData(e);
        }

        private void grdMeasurements_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void grdMeasurements_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Row colours are decided each time a row is painted, so they follow the bound data
            // without any separate refresh.
            SetRowBackcolor(e);
        }
        /// <summary>
        /// Displays a context menu at mous position.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_MouseDown(object sender, MouseEventArgs e)
        {
            // Right clicks anywhere on the grid open the context menu that holds the column
            // configuration entry.
            if (e.Button == MouseButtons.Right) cmsSavedMeasurementsGrid.Show(grdMeasurements, e.X, e.Y);
        }
        /// <summary>
        /// Stores the column width.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            SaveColumnWidth(e);
        }
        /// <summary>
        /// Stores the column position.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            SetColumnDisplayIndex(e);
        }
        /// <summary>
        /// Stores the sorted column orders.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SelectedColumnHeaderChanged(e);
        }
        /// <summary>
        /// Changes the format of cell values.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            FormatCell(e);
        }
        /// <summary>
        /// Enables the OK button depending on the selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdMeasurements_SelectionChanged(object sender, EventArgs e)
        {
            // With a serial number, OK is off when there is no current row or it is the read-only
            // reference row. It is on when exactly one other row is selected, and left unchanged
            // otherwise. Without a serial number, OK is on exactly when one row is selected.
            if(SerialNumber != null)
            {
                if (grdMeasurements.CurrentRow == null || grdMeasurements.CurrentRow.ReadOnly)
                {
                    mnuLoadMeasurement.cmdOK.IsEnabled = false;
                }
                else
                {
                    if (grdMeasurements.SelectedRows.Count == 1)
                    {
                        mnuLoadMeasurement.cmdOK.IsEnabled = true;
                    }
                }
            }else
            {
                mnuLoadMeasurement.cmdOK.IsEnabled = grdMeasurements.SelectedRows.Count == 1;
            }
        }
        /// <summary>
        /// Configure the visible columns.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuConfiguration_Click(object sender, EventArgs e)
        {
            ShowColumnsConfig();
        }
        /// <summary>
        /// List View item has been double clicked.
        /// Load selected measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwMeasurements_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Sets DialogResult to OK before loading, like the grid double click, but without the
            // read-only check.
            DialogResult = DialogResult.OK;
            OnLoadMeasurement();
        }

        private void lvwMeasurements_ItemSelectionChanged(object sender, EventArgs e)
        {
            // With a serial number and a highlighted reference, OK is disabled while the list item
            // at selectedIndex is selected, and enabled otherwise.
            if(SerialNumber != null && selectedIndex != -1)
            {
                if (lvwMeasurements.Items[selectedIndex].Selected) mnuLoadMeasurement.cmdOK.IsEnabled = false;
                else mnuLoadMeasurement.cmdOK.IsEnabled = true;
            }
        }
        #endregion

        private void FSavedMeasurementViewer_Shown(object sender, EventArgs e)
        {
            // Brings the form to the front once it is first shown.
            this.BringToFront();
        }
    }
}
