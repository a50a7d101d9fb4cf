/*
 * Acts as the application's main menu window: a WPF menu hosted in the form raises events, and
 * each handler opens a modal dialog for creating, loading, merging, comparing, importing or
 * exporting measurements and data. A single static device manager is shared by every instance and
 * passed to each dialog that needs it; the constructor reads the known devices, starts the device
 * search and checks the free space on drive C. When a measurement form is opened the menu hides
 * itself, and it shows itself again when a selection dialog returns nothing. Licence changes
 * update which menu buttons are enabled. Closing asks for confirmation, cancels and disposes the
 * device manager on a worker thread while pumping messages, and then ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using Properties = Calsaria.Mts.App.Properties;


namespace Calsaria.Mts.App
{
    public partial class FMenu : FormMtsApp
    {
        #region private Variables

        /// <summary>
        /// Created once when the type is initialized and shared by all FMenu instances.
        /// DisposeDeviceManager sets it to null during shutdown, so code that reaches it after
        /// closing starts sees null.
        /// </summary>
        static CMeasurementDeviceManager objDeviceManager = new CMeasurementDeviceManager();

        #endregion

        #region public properties
        /// <summary>
        /// Static accessor so other forms can reach the same device manager without holding an
        /// FMenu reference; it returns null once the application has begun closing.
        /// </summary>
        public static CMeasurementDeviceManager DeviceManager
        {
            get { return objDeviceManager; }
        }
        #endregion

        #region constructor & destructor

        public FMenu()
        {
            // Must run first, because mnuMain, the status labels and the other controls used
            // further down are created here.
            InitializeComponent();
            // Set default location, within active/primary screen
            Screen screen = Screen.FromPoint(Cursor.Position);
            // Moves the form to the top-left corner of the working area of the screen under the
            // mouse pointer, so it opens on that screen rather than on the primary one.
            Location = screen.WorkingArea.Location;

            // Sets the title, UI culture and licence-dependent menu buttons before any menu events
            // are wired.
            InitializeForm();
            // React to state changes of the measurement device manager
            objDeviceManager.DeviceManagerStateChanged += new Devices.DeviceManagerStateChangedHandler(objDeviceManager_DeviceManagerStateChanged);

            // Search for mts device after read of known devices
            if (objDeviceManager.ReadMeasurementDevices(objDeviceManager.KnownDevicesFileName) > 0)
            {
                // The argument is true only when reading the known-devices file returned at least
                // one device; an empty or unreadable list gives false on the next branch.
                objDeviceManager.SearchDevices(true);
            }
            else
            {
                objDeviceManager.SearchDevices(false);
            }

            // Check disk space
            DriveInfo di = new DriveInfo("C");
            // A drive that is not ready skips the whole check, so the low-space label stays
            // hidden.
            if (di.IsReady)
            {
                // Bytes are divided by 2^30 as a double, giving GiB; for example 322122547 bytes
                // gives about 0.3, which is below the 0.5 threshold and shows the label.
                double availableSpace = di.AvailableFreeSpace / 1073741824.0;
                CTrace.TraceInformation("Available free space on C:\\ drive : " + availableSpace.ToString() + " GB");
                // Show a message ti the operator if there is not enough disk space available (500 MB)
                if (availableSpace < 0.5)
                {
                    // The label is only ever made visible here; nothing in this form hides it
                    // again while the application runs.
                    lblLowDiskSpace.Visible = true;
                }
            }

            // If the flatness standard is set to "Multipoint Spline Curved Arc" the replace it with "Multipoint Spline curved Arc (CNC-Machines)"
            // because "Multipoint Spline curved Arc" will not be available anymore.
            if (Measurement.Config.GeneralSettings.FlatnessStandard == enmFlatnessStandard.MultipointSplineCurvedArc)
            {
                // The stored setting is replaced and saved at once, so the old value is migrated
                // only the first time the constructor runs after it was stored.
                Measurement.Config.GeneralSettings.FlatnessStandard = enmFlatnessStandard.MultipointSplineCurvedArcCNC;
                Measurement.Config.Save();
            }

            // Handler names must match the event names exactly as UMenuMain declares them,
            // including their spelling.
            mnuMain.NewMeasuerementButtonClicked += mnuMain_NewMeasuerementButtonClicked;
            mnuMain.NewMeasurementFromTemplateButtonClicked += mnuMain_NewMeasurementFromTemplateButtonClicked;
            mnuMain.LoadMeasurementButtonClicked += mnuMain_LoadMeasurementButtonClicked;
            mnuMain.ExitApplicationButtonClicked += mnuMain_ExitApplicationButtonClicked;
            mnuMain.HelpButtonClicked += mnuMain_HelpButtonClicked;
            mnuMain.LicenceButtonClicked += mnuMain_LicenceButtonClicked;
            mnuMain.CurrentLanguageChanged += mnuMain_CurrentLanguageChanged;
            mnuMain.ImportButtonClicked += mnuMain_ImportButtonClicked;
            mnuMain.ExportButtonClicked += mnuMain_ExportButtonClicked;
            mnuMain.ImportReportButtonClicked += mnuMain_ImportReportButtonClicked;
            mnuMain.ExportReportButtonClicked += mnuMain_ExportReportButtonClicked;
            // These four are WPF buttons inside the hosted menu, so their handlers take
            // RoutedEventArgs rather than the EventArgs used by the menu's own events.
            mnuMain.cmdExportTemplates.Click += cmdExportTemplates_Click;
            mnuMain.cmdImportTemplates.Click += cmdImportTemplates_Click;
            mnuMain.cmdImportMeasurementDescriptionTemplates.Click += cmdImportMeasurementDescriptionTemplates_Click;
            mnuMain.cmdExportMeasurementDescriptionTemplates.Click += cmdExportMeasurementDescriptionTemplates_Click;
            mnuMain.BackupDatabaseClicked += mnuMain_BackupDatabaseClicked;
            mnuMain.cmdRestore.Click += cmdRestore_Click;

            // This subscription takes part in every constructor run, like the others above, with
            // no unsubscription in the shown code.
            mnuMain.DeviceConfigButtonClicked += mnuMain_DeviceConfigButtonClicked;

            // Replaces the designer placeholder text with the translated caption and the version
            // read from the database.
            lblDatabaseVersion.Text = Translation.txt_database_version + ": " + CDatabase.DatabaseVersion().ToString();
            // The WyBus version comes from the shared device manager's WyBus object, so this
            // relies on the manager having been created by the static initializer.
            lblWyBusDllVersion.Text = Translation.txt_wybus_dll_version + ": " + objDeviceManager.WyBus.Version;
        }

        /// <summary>
        /// Called from the constructor and again after the licence dialog closes, so the title,
        /// culture and licence-based button states are refreshed after a licence change.
        /// </summary>
        private void InitializeForm()
        {
            CTrace.TraceStartMethod();
            // Replaces the designer title with the product name and version, for example
            // "calsariaSPEC V" followed by the assembly's product version.
            Text = System.Windows.Forms.Application.ProductName + " V" + System.Windows.Forms.Application.ProductVersion.ToString();
            // LoadConfiguration only calls OnUseOperatingSystemLanguageChanged, which does nothing
            // until the window handle exists; the Translate call on the next line is what sets the
            // culture during construction.
            LoadConfiguration();
            Translate();

            // New measurements are possible only with a valid licence; the quality norm button is
            // shown only when the Export feature group is licensed. Tooltips and the licence label
            // are set only by OnLicenceChanged.
            mnuMain.cmdNewMeasurement.IsEnabled = Program.lic.IsValid;
            mnuMain.cmdNewMeasurementFromTemplate.IsEnabled = Program.lic.IsValid;
            mnuMain.cmdQualityNorm.Visibility = Program.lic.LicencedFeatures.Contains(enmFigureAndFunctionGroups.Export) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            CTrace.TraceEndMethod();
        }

        #endregion constructor & destructor

        #region private methods

        private void LoadConfiguration()
        {
            // At construction time this returns early, because no window handle has been created
            // yet.
            OnUseOperatingSystemLanguageChanged();
        }

        /// <summary>
        /// Translates the language
        /// </summary>
        public override void Translate()
        {
            // Only sets the current thread's UI culture; with the system-language option it uses
            // the installed OS UI culture, otherwise the configured culture name, which makes
            // CultureInfo throw if the name is not a known culture.
            if (Config.GeneralSettings.UseOperatingSystemLanguage)
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
            else
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Config.GeneralSettings.Language);
        }

        /// <summary>
        /// Lets the operator pick a saved measurement and opens it in the form that matches its
        /// state; the menu hides itself only when a measurement was picked.
        /// </summary>
        private void LoadMeasurement()
        {
            CTrace.TraceStartMethod();
            Cursor.Current = Cursors.WaitCursor;
            CMeasurement measurement = null;

            // The same viewer used by MergeFigures and CompareFigures, here with all flags false
            // and no preselected ID or serial number.
            FSavedMeasurementViewer form = new FSavedMeasurementViewer(objDeviceManager,
                                                                       null,
                                                                       false,
                                                                       null,
                                                                       false,
                                                                       false,
                                                                       false);

            // Any result other than OK, such as Cancel or closing the dialog, leaves measurement
            // null and leads to the Show branch below.
            if (form.ShowDialog(this) == DialogResult.OK)
                measurement = form.Measurement;

            // The viewer is closed and disposed before the next form opens; only the chosen
            // measurement object is kept.
            form.Close();
            form.Dispose();
            form = null;

            if (measurement != null)
            {
                // A completed measurement opens in its result view; an incomplete one goes back to
                // the layout form so measuring can continue.
                if (measurement.IsCompleted)
                    ShowMeasurementResultForm(measurement);
                else
                    ShowMeasurementLayoutForm(measurement);

                // The menu stays alive but hidden while the measurement form is open.
                Hide();
            }
            else
            {
                // With nothing selected, the menu is shown again, for example after the operator
                // cancels the viewer.
                Show();
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Creates a new measurement bound to the shared device manager, lets the operator choose
        /// figures, and opens the layout form. The trend and comparison choices instead switch to
        /// selecting two saved measurements. Any exception is traced and shown to the operator.
        /// </summary>
        private void CreateMeasurement()
        {
            try
            {
                CTrace.TraceStartMethod();
                CMeasurement measurement = new CMeasurement(objDeviceManager);

                // Create a new measurement and aggregation figure
                FMeasurementFigureSelector figFactory = new FMeasurementFigureSelector(measurement);
                // The selector fills in the measurement's figures and reports whether a trend or
                // comparison was chosen instead of normal figures.
                DialogResult dialogResult = figFactory.ShowDialog(this);
                if (dialogResult != DialogResult.OK)
                {
                    // On cancel, the unused measurement is disposed and nothing is shown or
                    // hidden, so the menu stays as it was.
                    measurement.Dispose();
                    measurement = null;
                    return;
                }

                // Trend and comparison do not use the measurement created above; they continue in
                // MergeFigures or CompareFigures, which pick two saved measurements.
                if (figFactory.FigureTrendSelected)
                {
                    MergeFigures();
                    return;
                }

                else if (figFactory.FigureComparisonSelected)
                {
                    CompareFigures();
                    return;
                }

                else
                {
                    // Only the normal path copies the selected figures into the new measurement.
                    measurement.Figures.AddRange(figFactory.SelectedFigures);
                }

                // A fresh GUID string gives each newly created measurement its own identifier.
                measurement.Guid = Guid.NewGuid().ToString();

                // These are static CMeasurement settings shared by all measurements. They are
                // copied from the current configuration each time a measurement is created, so
                // changed unit settings apply from then on. The angle values come from the device
                // configuration and the rest from the measurement configuration.
                CMeasurement.AngleUnit = Devices.Config.GeneralSettings.AngleUnit;
                CMeasurement.AssessmentUnit = Measurement.Config.GeneralSettings.AssessmentUnit;
                CMeasurement.LengthUnit = Measurement.Config.GeneralSettings.LengthUnit;
                CMeasurement.AngleUnitFormat = Devices.Config.GeneralSettings.AngleUnitFormat;
                CMeasurement.AssessmentUnitFormat = Measurement.Config.GeneralSettings.AssessmenthUnitFormat;
                CMeasurement.LengthUnitFormat = Measurement.Config.GeneralSettings.LengthUnitFormat;

                // Close and release the measurement figure factory selector
                figFactory.Close();
                // The selector is released only after its figures have been copied into the
                // measurement.
                figFactory.Dispose();

                if (dialogResult != DialogResult.OK)
                {
                    measurement = null;
                    return;
                }

                // The layout form is shown before the menu hides, so one of the two windows stays
                // visible.
                ShowMeasurementLayoutForm(measurement);
                Hide();
            }
            catch (Exception ex)
            {
                // The exception is wrapped with the current method for tracing and then displayed;
                // the menu's visibility is left as it was when the exception occurred.
                ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, err);
                CException.ShowException(err);
            }
            finally
            {
                // Runs on every exit path, including the early returns for cancel, trend and
                // comparison.
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Two-step selection of saved measurements for a trend view: the first viewer picks
        /// measurement one, and the second viewer receives its ID and serial number to pick
        /// measurement two. A Retry result from the second viewer restarts the whole method from
        /// the first selection.
        /// </summary>
        private void MergeFigures()
        {
            CTrace.TraceStartMethod();
            Cursor.Current = Cursors.WaitCursor;
            CMeasurement measurement = null;

            // Flag set differs from LoadMeasurement; the third, fifth and sixth arguments are true
            // and the last is false, which distinguishes merging from comparing.
            FSavedMeasurementViewer form = new FSavedMeasurementViewer(objDeviceManager,
                                                                       null,
                                                                       true,
                                                                       null,
                                                                       true,
                                                                       true,
                                                                       false);

            if (form.ShowDialog(this) == DialogResult.OK)
                measurement = form.Measurement;

            form.Close();
            form.Dispose();
            form = null;

            if (measurement != null)
            {
                CMeasurement measurement2 = null;
                
                // The first measurement's ID and serial number are passed in, and the sixth flag
                // is now false.
                form = new FSavedMeasurementViewer(objDeviceManager,
                                                    measurement.ID,
                                                    true,
                                                    measurement.SerialNumber,
                                                    true,
                                                    false,
                                                    false);
                // Three outcomes are handled: OK gives the second measurement, Retry goes back to
                // step one, and anything else leaves measurement2 null and shows the menu.
                DialogResult dlgRes = form.ShowDialog(this);
                if (dlgRes == DialogResult.OK)
                    measurement2 = form.Measurement;
                else if (dlgRes == DialogResult.Retry)
                {
                    // The recursive call repeats both selections; each Retry adds one level of
                    // recursion before the first viewer opens again.
                    MergeFigures(); // open again measurement one selection
                    return;
                }


                form.Close();
                form.Dispose();
                form = null;

                if (measurement2 != null)
                {
                    // Both measurements were chosen, so the merged result form opens and the menu
                    // hides.
                    ShowMergedMeasurementsResultForm(measurement, measurement2);
                    Hide();
                    return;
                }
                else
                {
                    Show();
                }
            }
            else
            {
                Show();
            }
            // Reached only on paths that show the menu again; the Retry and success paths return
            // before this line.
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Same two-step flow as MergeFigures, but the last viewer flag is true in both dialogs and
        /// the result is shown in the comparison result form.
        /// </summary>
        private void CompareFigures()
        {
            CTrace.TraceStartMethod();
            Cursor.Current = Cursors.WaitCursor;
            CMeasurement measurement = null;

            FSavedMeasurementViewer form = new FSavedMeasurementViewer(objDeviceManager,
                                                                       null,
                                                                       true,
                                                                       null,
                                                                       true,
                                                                       true,
                                                                       true);
            
            if (form.ShowDialog(this) == DialogResult.OK)
                measurement = form.Measurement;
            
            form.Close();
            form.Dispose();
            form = null;
            
            if (measurement != null)
            {
                CMeasurement measurement2 = null;

                form = new FSavedMeasurementViewer(objDeviceManager,
                                                    measurement.ID,
                                                    true,
                                                    measurement.SerialNumber,
                                                    true,
                                                    false,
                                                    true);
                
                DialogResult dlgRes = form.ShowDialog(this);
                if (dlgRes == DialogResult.OK)
                    measurement2 = form.Measurement;
                else if (dlgRes == DialogResult.Retry)
                {
                    // Restarts both selections from the first viewer, as MergeFigures does on
                    // Retry.
                    CompareFigures(); // open again measurement one selection
                    return;
                }

                form.Close();
                form.Dispose();
                form = null;

                if (measurement2 != null)
                {
                    // Both measurements were chosen, so the comparison result form opens and the
                    // menu hides.
                    ShowCompareMeasurementsResultForm(measurement, measurement2);
                    Hide();
                    return;
                }
                else
                {
                    Show();
                }
            }
            else
            {
                Show();
            }
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Builds a new measurement from a template and opens its layout form. Unlike the other
        /// flows, the menu is hidden before the dialog opens and is shown again only when no
        /// measurement results.
        /// </summary>
        private void CreateMeasurementFromTemplate()
        {
            try
            {
                CTrace.TraceStartMethod();
                FMeasurementTemplateSelector templateSelector = new FMeasurementTemplateSelector(objDeviceManager);
                Hide();
                // The dialog result is not checked; whether to continue is decided only by whether
                // the selector produced a measurement.
                templateSelector.ShowDialog(this);
                CMeasurement measurement = templateSelector.Measurement;
                
                templateSelector.Close();
                templateSelector.Dispose();

                // A null measurement, for example after the operator cancels, brings the menu
                // back.
                if (measurement == null)
                {
                    Show();
                    return;
                }
                else
                {
                    // The menu stays hidden while the layout form is open.
                    ShowMeasurementLayoutForm(measurement);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, err);
                CException.ShowException(err);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Switches the UI culture and retranslates open forms. Only forms whose direct base type
        /// is FormMtsApp match, so forms deriving through an intermediate class are skipped. FMenu
        /// itself matches, so it is translated in the loop and again on the last line.
        /// </summary>
        private void SetLanguage()
        {
            Thread.CurrentThread.CurrentUICulture = Config.GeneralSettings.UseOperatingSystemLanguage ?
                CultureInfo.InstalledUICulture : new CultureInfo(Config.GeneralSettings.Language);

            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().BaseType == typeof(FormMtsApp))
                    ((FormMtsApp)form).Translate();
            }

            Translate();
        }

        /// <summary>
        /// Handles the device manager state after it has changed
        /// </summary>
        private void SetDeviceManagerState(enmDeviceManagerState deviceManagerState)
        {
            switch (deviceManagerState)
            {
                case enmDeviceManagerState.MeasurementDeviceSelected:
                    break;

                case enmDeviceManagerState.DeviceConnected:
                    break;

                case enmDeviceManagerState.DeviceError:
                    break;

                default:
                    return;
            }
            // After state has been set, updata all child forms
            // already done, because all measurement xcess are controlled due to the csActive flag 
        }

        /// <summary>
        /// Imports measurement description templates from every file returned by GetImportFiles,
        /// one XML reader per file.
        /// </summary>
        private void ImportMeasurementDescriptionTemplates()
        {
            // The form is disabled for the whole import and enabled again at the end, also when
            // the import throws.
            this.Enabled = false;
            CImportExport importExport = new CImportExport();

            List<string> fileNames = importExport.GetImportFiles();

            // Import each selected file
            try
            {
                foreach (string fileName in fileNames)
                {
                    // Each file gets its own reader, and the inner finally closes it even when
                    // importing that file throws; such an exception then skips the remaining files
                    // and leaves this method.
                    importExport.OpenXmlReader(fileName);
                    try
                    {
                        importExport.ImportMeasurementDescriptionTemplates(importExport.Document);
                    }
                    finally
                    {
                        importExport.CloseXmlReader();
                    }
                }
            }
            finally
            {
                // Disposal and re-enabling run whether the loop finished or threw.
                importExport.Dispose();
                importExport = null;
                this.Enabled = true;
            }

            // Shown only when no exception occurred, including when the file list was empty and
            // the loop did not run.
            MessageBox.Show(this, Translation.txt_data_import_completed, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Writes all measurement description templates from the database into one XML file chosen
        /// through OpenXmlWriter; the form stays disabled until the completion message is closed.
        /// </summary>
        private void ExportMeasurementDescriptionTemplates()
        {
            this.Enabled = false;
            CImportExport importExport = new CImportExport();

            // Ask operator for export location
            if (!importExport.OpenXmlWriter(null))
            {
                this.Enabled = true;
                return;
            }

            // Load all measurement description templates from the database
            List<CMeasurementDescriptionTemplate> templates = CMeasurementDescriptionTemplate.GetAllMeasurementDescriptionTemplates();

            // Start document
            importExport.WriteStartDocumentAndRoot();
            // This wrapper element is nested inside the root written just above; the
            // WriteEndElement after the loop closes it, and the next call closes the root, so the
            // start and end calls must stay in matching order.
            importExport.Writer.WriteStartElement("measurement_description_templates");

            // Write each template
            foreach (CMeasurementDescriptionTemplate template in templates)
                template.WriteXml(importExport.Writer);

            // End document
            importExport.Writer.WriteEndElement();
            importExport.WriteEndDocumentAndRoot();

            // The writer is released before the message box, while the form is still disabled.
            importExport.Dispose();
            importExport = null;

            MessageBox.Show(this, Translation.txt_data_export_completed, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Enabled = true;
        }

        #endregion private methods

        #region event handling

        /// <summary>
        /// After the thread culture and the open forms are updated, the WPF menu is translated on
        /// its own because it is not a Form, and the help namespace is fetched again under the new
        /// UI culture.
        /// </summary>
        private void OnLanguageChanged(EventArgs e)
        {
            CTrace.TraceStartMethod(e);

            SetLanguage();
            mnuMain.Translate();

            helpProvider.HelpNamespace = CHelp.GetHelpFileName();
            CTrace.TraceEndMethod();
        }

        private void OnScatterLimitChanged()
        {
            // Like the other handlers in this group, it does nothing before the window handle
            // exists.
            if (!IsHandleCreated)
                return;
        }

        private void OnAutodetectingStableValueTimeoutChanged()
        {
            if (!IsHandleCreated)
                return;

            // Applies the same culture choice as Translate before calling it; the override then
            // sets the culture again from the same settings.
            if (!Config.GeneralSettings.UseOperatingSystemLanguage)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Config.GeneralSettings.Language);
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
            }
            Translate();
        }

        private void OnAngleIntegrationTimeChanged()
        {
            if (!IsHandleCreated)
            {

            }
        }

        private void OnUseOperatingSystemLanguageChanged()
        {
            // Returns early during construction, when LoadConfiguration calls this before the
            // handle is created.
            if (!IsHandleCreated)
                return;

            Translate();
        }

        /// <summary>
        /// Shows the licence maintenance dialog modally, then reruns InitializeForm so the title,
        /// culture and licence-dependent button states reflect any change made in the dialog. The
        /// form's own Cursor property is set here, not Cursor.Current, and is reset explicitly
        /// afterwards.
        /// </summary>
        private void OnShowLicenceData()
        {
            Cursor = Cursors.WaitCursor;
            FLicenceMaintenance form = new FLicenceMaintenance();
            form.ShowDialog(this);
            form.Close();
            form.Dispose();
            form = null;
            Cursor = Cursors.Default;
            InitializeForm();
        }

        private void OnLicenceChanged()
        {
            // The licence can change on a thread other than the UI thread; Invoke runs this method
            // again on the UI thread and blocks the caller until it finishes, and that second call
            // takes the else branch.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    OnLicenceChanged();
                }));
                return;
            }
            else
            {
                mnuMain.cmdNewMeasurement.IsEnabled = Program.lic.IsValid;
                mnuMain.cmdNewMeasurementFromTemplate.IsEnabled = Program.lic.IsValid;
                mnuMain.cmdQualityNorm.Visibility = Program.lic.LicencedFeatures.Contains(enmFigureAndFunctionGroups.Export) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

                // A valid licence clears the tooltips; otherwise the licence status message
                // explains why the buttons are disabled.
                mnuMain.cmdNewMeasurement.ToolTip = Program.lic.IsValid ? null : Program.lic.Licence.StatusMessage;
                mnuMain.cmdNewMeasurementFromTemplate.ToolTip = Program.lic.IsValid ? null : Program.lic.Licence.StatusMessage;

                // The red label is empty with a valid licence and shows the status message
                // otherwise.
                lblLicenceInfo.Text = Program.lic.IsValid ? "" : Program.lic.Licence.StatusMessage;
            }
        }

        /// <summary>
        /// Disposes device manager
        /// </summary>
        private void DisposeDeviceManager()
        {
            // Runs on the worker thread started by CloseApplication; the field is set to null
            // after disposal, so DeviceManager returns null from then on.
            CTrace.TraceStartMethod();
            objDeviceManager.Dispose();
            objDeviceManager = null;
            CTrace.TraceEndMethod();
        }

        #endregion event handling

        #region overrides

        /// <summary>
        /// Asks the operator whether to close the application and closes it on confirmation
        /// </summary>
        private void CloseApplication()
        {
            // Used by the menu's Exit button; the Cancel flag set when the operator answers No is
            // not read by anyone, so the menu simply stays open.
            CloseApplication(new CancelEventArgs());
        }

        /// <summary>
        /// Asks the operator whether to close the application and closes it on confirmation
        /// </summary>
        private void CloseApplication(CancelEventArgs e)
        {

            // No is the default button, so pressing Enter keeps the application open. On Yes, the
            // process ends inside this method through Environment.Exit, so the caller's code after
            // this call does not run. On No, Cancel is set so a pending form close is stopped.
            if (MessageBox.Show(this, Translation.msg_do_you_want_to_close_the_application, System.Windows.Forms.Application.ProductName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.Enabled = false;

                // Program.State is set to Closing before the device manager is cancelled.
                Program.State = enmApplicationState.Closing;
                FInfo wyBusWaitInfo = new FInfo(Translation.txt_waiting_for_wybus);
                wyBusWaitInfo.Show(this);

                try
                {
                    // Only WyBusException is caught and traced here; any other exception from
                    // Cancel leaves the method before shutdown continues.
                    DeviceManager.Cancel();
                }
                catch (WyBus.WyBusException ex)
                {
                    ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                    CTrace.TraceException(null, err);
                }
                // The device manager is disposed in a new thread because otherwise the form freezes for about 2-5 seconds
                Thread disposeThread = new Thread(DisposeDeviceManager);
                disposeThread.Start();
                // Polls until the worker has finished, running DoEvents on each pass; the main
                // form is disabled, so operator input to it is not accepted during the wait.
                while (disposeThread.ThreadState != System.Threading.ThreadState.Stopped)
                {
                    System.Windows.Forms.Application.DoEvents();
                }


                wyBusWaitInfo.Dispose();
                try
                {
                 System.Windows.Forms.Application.ExitThread();
                 // Ends the process with exit code 0 right after ExitThread; no code after this
                 // line runs.
                 Environment.Exit(0);
                }
                catch (NullReferenceException e1)
                {
                    MessageBox.Show(e1.Message);
                }
                catch (IndexOutOfRangeException e2)
                {
                    MessageBox.Show(e2.Message);
                }

            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Raises the Closing event of a MtsForm or derived object
        /// To prevent application from being closed, set the Cancel property of the event argument to true
        /// </summary>
        /// <param name="e">A CancelEventArgs, which indicates the reason why this form is about to be closed and if the 
        /// closing should be prevented</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // CloseApplication runs before the base call, so e.Cancel is already set when
            // base.OnClosing raises the Closing event; on Yes the process has already exited.
            CloseApplication(e);
            base.OnClosing(e);
        }

        #endregion overrides

        #region events

        private void FMenu_Load(object sender, EventArgs e)
        {
            // Program.State becomes Idle once the form has loaded.
            Program.State = enmApplicationState.Idle;
            BringToFront();

            // Subscribed on load and removed in FMenu_FormClosed; removing with a new delegate
            // works because delegates compare equal by target and method.
            Program.lic.LicenceChanged += new EventHandler(lic_LicenceChanged);
        }

        private void FMenu_Activated(object sender, EventArgs e)
        {
            // Runs every time the form is activated, for example when it is shown again after a
            // measurement form, so the menu is reinitialized each time.
            mnuMain.Initialize();
        }

        private void FMenu_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }

        private void FMenu_SizeChanged(object sender, EventArgs e)
        {
            // Centres the logos panel using the form's outer size; with the designer values, Width
            // 2464 and panel width 1200 give Left 632, and Height 1529 and panel height 615 give
            // Top 457.
            pnlLogos.Left = (this.Width - pnlLogos.Width) / 2;
            pnlLogos.Top = (this.Height - pnlLogos.Height) / 2;
        }

        private void FMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaches from the licence object so its event no longer calls into the closed form.
            Program.lic.LicenceChanged -= new EventHandler(lic_LicenceChanged);
        }

        private void objDeviceManager_DeviceManagerStateChanged(object sender, Devices.enmDeviceManagerState state)
        {
            // Forwards the manager's state to SetDeviceManagerState, which does not change this
            // form for any state.
            SetDeviceManagerState(state);
        }

        private void mnuMain_NewMeasuerementButtonClicked(object sender, EventArgs e)
        {
            CreateMeasurement();
        }

        private void mnuMain_NewMeasurementFromTemplateButtonClicked(object sender, EventArgs e)
        {
            CreateMeasurementFromTemplate();
        }

        private void mnuMain_LoadMeasurementButtonClicked(object sender, EventArgs e)
        {
            LoadMeasurement();
        }

        private void mnuMain_ExitApplicationButtonClicked(object sender, EventArgs e)
        {
            CloseApplication();
        }

        private void mnuMain_HelpButtonClicked(object sender, EventArgs e)
        {
            // Opens the help file whose name was set in the designer and refreshed on each
            // language change.
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        private void mnuMain_LicenceButtonClicked(object sender, EventArgs e)
        {
            OnShowLicenceData();
        }

        private void mnuMain_CurrentLanguageChanged(object sender, EventArgs e)
        {
            OnLanguageChanged(e);
        }

        private void mnuMain_ExportButtonClicked(object sender, EventArgs e)
        {
            // Menu buttons are disabled while the modal export dialog is open and enabled again
            // after it closes.
            EnableButtons(false);
            FExportMeasurements export = new FExportMeasurements(objDeviceManager);
            export.ShowDialog(this);
            EnableButtons(true);
        }

        private void mnuMain_ImportButtonClicked(object sender, EventArgs e)
        {
            EnableButtons(false);

            CImportExport importExport = new CImportExport();

            // The completion message appears only when ImportAllMeasurements returns true.
            if (importExport.ImportAllMeasurements())
                MessageBox.Show(this, Translation.txt_data_import_completed, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            importExport.Dispose();

            EnableButtons(true);
        }

        private void mnuMain_ExportReportButtonClicked(object sender, EventArgs e)
        {
            EnableButtons(false);
            // The same dialog class serves import and export; the enum argument selects the
            // direction.
            FReportConfigImportExporter configExporter = new FReportConfigImportExporter(enmImportExport.Export);
            configExporter.ShowDialog(this);
            configExporter.Close();
            configExporter.Dispose();
            EnableButtons(true);
        }

        private void mnuMain_ImportReportButtonClicked(object sender, EventArgs e)
        {
            EnableButtons(false);
            FReportConfigImportExporter configImporter = new FReportConfigImportExporter(enmImportExport.Import);
            configImporter.ShowDialog(this);
            configImporter.Close();
            configImporter.Dispose();
            EnableButtons(true);
        }

        private void cmdExportTemplates_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EnableButtons(false);
            FExportMeasutrementTemplates exporter = new FExportMeasutrementTemplates(objDeviceManager);
            exporter.ShowDialog(this);
            EnableButtons(true);
        }

        /// <summary>
        /// Calls the same ImportAllMeasurements as the measurement import button.
        /// </summary>
        private void cmdImportTemplates_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EnableButtons(false);

            CImportExport importExport = new CImportExport();

            if (importExport.ImportAllMeasurements())
                MessageBox.Show(this, Translation.txt_data_import_completed, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            importExport.Dispose();

            EnableButtons(true);
        }

        private void cmdExportMeasurementDescriptionTemplates_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ExportMeasurementDescriptionTemplates();
        }

        private void cmdImportMeasurementDescriptionTemplates_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ImportMeasurementDescriptionTemplates();
        }

        private void mnuMain_BackupDatabaseClicked(object sender, EventArgs e)
        {
            EnableButtons(false);
            CBackupRestoreDatabase backupDb = new CBackupRestoreDatabase();
            // Buttons stay disabled until the backup call returns.
            backupDb.BackupDatabaseToDirecotry();
            EnableButtons(true);
        }

        private void cmdRestore_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EnableButtons(false);
            CBackupRestoreDatabase backupDb = new CBackupRestoreDatabase();
            // Buttons stay disabled until the restore call returns.
            backupDb.RestoreDatabaseFromDirectory();
            EnableButtons(true);
        }

        private void cboLanguage_DropDownItemClicked(object sender, EventArgs e)
        {

        }

        private void pnlMenuMeasuring_ButtonMoreClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Opens the WyBus configuration dialog on the shared device manager, with the form's
            // cursor set to wait until the dialog closes.
            FConfigWyBus configWyBus = new FConfigWyBus(objDeviceManager);
            configWyBus.ShowDialog(this);
            Cursor = Cursors.Default;
        }

        private void nudScatterLimit_NumericUpDownValueChanged(object sender, EventArgs e)
        {
            OnScatterLimitChanged();
        }

        private void nudAutodetectingValueTimeout_NumericUpDownValueChanged(object sender, EventArgs e)
        {
            OnAutodetectingStableValueTimeoutChanged();
        }

        private void nudAngleIntegrationTime_NumericUpDownValueChanged(object sender, EventArgs e)
        {
            OnAngleIntegrationTimeChanged();
        }

        private void chkUseSystemLanguage_CheckBoxCheckChanged(object sender, EventArgs e)
        {
            OnUseOperatingSystemLanguageChanged();
        }

        /// <summary>
        /// Fills the database with test data from the delivered template figures; its button is
        /// hidden in the designer. Each of 501 passes (j from 0 to 500 inclusive) creates one
        /// measurement per top-level template figure. For example, 3 template rows give 1503
        /// measurements, named "Measurement 1" to "Measurement 1503". The work runs on the UI
        /// thread with the button disabled.
        /// </summary>
        private void cmdGenerateMeasurements_Click(object sender, EventArgs e)
        {
            cmdGenerateMeasurements.Enabled = false;
            CDatabase db = new CDatabase();
            db.OpenConnection();

            CUser user = new CUser(1);
            // Makes sure a user with ID 1 exists, because every generated measurement is assigned
            // to that user.
            if (!user.Exists)
            {
                user.FirstName = "Test user";
                user.LastName = "TestUSerius";
                user.Save();
            }



            int jj = 1;
            for (int j = 0; j <= 500; j++)
            {

                // The query is repeated on each pass and selects only figures without a
                // measurement and without a parent figure from the delivered template database.
                System.Data.DataTable templateFigures = db.GetDatabaseData($"SELECT * FROM measurement_figures WHERE id_measurement IS NULL AND id_parent_figure IS NULL", "calsaria_delivered_templates");

                foreach (DataRow templateFigure in templateFigures.Rows)
                {
                    CMeasurement meas = new CMeasurement();
                    int id = Convert.ToInt32(templateFigure["id"]);
                    // The column values are converted and cast to the enum types; a NULL column
                    // makes Convert throw, which leaves the button disabled.
                    enmFigureType figType = (enmFigureType)Convert.ToInt16(templateFigure["figure_type"]);
                    Measurement.enmReferenceLinePosition refLinePos = (Measurement.enmReferenceLinePosition)Convert.ToByte(templateFigure["reference_line_position"]);

                    // Read figure data
                    CFigure fig = CFigure.Create(figType, meas, templateFigure, db.Connection, refLinePos);
                    fig.CreateFigure();
                    // A clone is added, not the figure that was read, so each measurement gets its
                    // own figure object.
                    meas.Figures.Add(fig.Clone());
                    meas.Name = "Measurement " + jj.ToString();
                    meas.User.ID = 1;
                    meas.SerialNumber = "0";
                    // Saves without asking the user and without the remeasure prompt.
                    meas.Save(false, false);
                    jj += 1;
                }
            }


            db.CloseConnection();
            db.Dispose();
            cmdGenerateMeasurements.Enabled = true;
        }

        private void mnuMain_DeviceConfigButtonClicked(object sender, EventArgs e)
        {
            // Opens the device configuration dialog modally and disposes it after it closes.
            FConfigLaser fConfigLaser = new FConfigLaser();
            fConfigLaser.ShowDialog(this);
            fConfigLaser.Dispose();
        }


        private void lic_LicenceChanged(object sender, EventArgs e)
        {
            // Delegates to OnLicenceChanged, which moves the update onto the UI thread when
            // needed.
            OnLicenceChanged();
        }

        #endregion events
    }
}
