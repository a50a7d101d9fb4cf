/*
 * A WPF window that shows measurement devices in two grids: devices found by the last search and
 * devices the user has kept as their own. It lets the user start or cancel a full or known-devices
 * scan, move a device between the grids and open the connectivity help. The constructor takes its
 * lists from the given device manager, which it also stores in a static field. It hides EPSU and
 * WBUSMS devices, sorts by state text then name, and attaches three handlers to the manager's
 * events. Those handlers may be raised off the UI thread, so each On... method re-posts itself to
 * the window's dispatcher before touching controls, and scan completion restores the buttons and
 * rebuilds both grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Globalization;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public partial class UMeasurementDeviceManager : Window
    {
        /// <summary>
        /// Working list behind the known-devices grid. The constructor points it at the manager's
        /// static known list itself, while ShowKnownMeasurementDevices replaces it with a distinct
        /// copy, so edits here reach the manager's list only until the first refresh.
        /// </summary>
        private List<CMeasurementDevice> objKnownMeasurementDevices = new List<CMeasurementDevice>();
        /// <summary>
        /// Working list behind the available-devices grid. It shares the manager's list after the
        /// constructor and holds a distinct copy after each refresh; ReSearchDevices clears both
        /// this list and the manager's list.
        /// </summary>
        private List<CMeasurementDevice> objAvailableMeasurementDevices = new List<CMeasurementDevice>();
        /// <summary>
        /// Records which scan the user last asked for: true for the known-devices-only scan, false
        /// for the full scan.
        /// </summary>
        private bool blnKnownDevices = false;
        /// <summary>
        /// Holds the port selection dialog only while a full scan is being set up; it is set back
        /// to null once its scan ranges have been read.
        /// </summary>
        private SerialPortWindow serialPortWindow;

        /// <summary>
        /// Static, so every new window replaces the manager that all open instances read from in
        /// the refresh and search methods.
        /// </summary>
        public static Calsaria.Mts.Devices.CMeasurementDeviceManager DeviceManager;
        /// <summary>
        /// The three handler delegates are kept in fields so the same instances that are attached
        /// to the manager's events stay reachable.
        /// </summary>
        private SearchingDevicesCompletedHandler wyBusNewDeviceHandler;
        private SearchingDevicesProgressUpdateHandler wyBusProgressHandler;
        private DeviceManagerStateChangedHandler deviceManagerStateHandler;

        /// <summary>
        /// Help files are looked up in a Help folder under the application's startup path, one file
        /// per language; btnDeviceHelp_Click picks one of them.
        /// </summary>
        private string strHelpFileEN = System.Windows.Forms.Application.StartupPath + @"\Help" + @"\calsariaSPEC_en.chm";
        private string strHelpFileDE = System.Windows.Forms.Application.StartupPath + @"\Help" + @"\calsariaSPEC_de.chm";
        /// <summary>
        /// Language code and OS-language flag from the constructor; together they decide which help
        /// file opens.
        /// </summary>
        private string strLanguage = string.Empty;
        private bool blnUseOperatingSystemLanguage;


        /// <summary>
        /// Builds the window from the manager's current lists and state. Controls are first set to
        /// their translated texts, then the two grids are filled, and finally the buttons and
        /// progress bar are set up for the current search state. The event handlers are attached
        /// last, so they only run once the controls above are set up.
        /// </summary>
        public UMeasurementDeviceManager(Calsaria.Mts.Devices.CMeasurementDeviceManager objDeviceManager, string strLanguage, bool blnUseOperatingSystemLanguage)
        {
            InitializeComponent();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Translate();
            // Uses the parameter, not the static DeviceManager field, because that field is only
            // assigned a few lines below.
            this.lblDeviceManagerState.Content = TranslateDeviceManagerState(objDeviceManager.State);

            this.strLanguage = strLanguage;
            this.blnUseOperatingSystemLanguage = blnUseOperatingSystemLanguage;

            DeviceManager = objDeviceManager;

            this.grdAvailableDevices.AutoGenerateColumns = false;
            this.grdKnownDevices.AutoGenerateColumns = false;

            // use a translated text, for the buttom cells
            if (objDeviceManager.AvailableMeasurementDevices.Count > 0)
            {
                // Keeps a reference to the manager's list rather than a copy. Nothing is filled in
                // when the manager's list is empty, so the field keeps its own empty list.
                objAvailableMeasurementDevices = objDeviceManager.AvailableMeasurementDevices;

                foreach (var item in objAvailableMeasurementDevices)
                {
                    // Each device carries its own caption for the delete and select button cells,
                    // so the captions follow the current translation.
                    item.DeleteText = Translation.txt_delete;
                    item.SelectText = Translation.txt_select;
                }
                // don't show the External Power Supply Unit in the availables devices, don't show WBUSMS devices
                grdAvailableDevices.ItemsSource = (objAvailableMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                             p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
            }
            // Known devices come from a static list on the device manager class, not from the
            // instance that was passed in.
            if (CMeasurementDeviceManager.KnownMeasurementDevices.Count > 0)
            {
                objKnownMeasurementDevices = CMeasurementDeviceManager.KnownMeasurementDevices;
                for (int i = 0; i < objKnownMeasurementDevices.Count; i++)
                {
                    // Looks up the active and not-active texts for the current UI culture. A
                    // stored state equal to one of them is replaced with the matching Translation
                    // value, and any other state text is left as it is.
                    string strEnumString = Translation.ResourceManager.GetString("txt_active", Thread.CurrentThread.CurrentUICulture);
                    string strEnumStringNotActive = Translation.ResourceManager.GetString("txt_not_active", Thread.CurrentThread.CurrentUICulture);

                    var item = objKnownMeasurementDevices[i];
                    if (item.DeviceStates == strEnumString)
                        item.DeviceStates = Translation.txt_active;
                    else if (item.DeviceStates == strEnumStringNotActive)
                        item.DeviceStates = Translation.txt_not_active;
                    item.DeleteText = Translation.txt_delete;
                    item.SelectText = Translation.txt_select;
                }
                // don't show the External Power Supply Unit in the known devices, don't show WBUSMS devices
                grdKnownDevices.ItemsSource = (objKnownMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                     p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
            }

            // The progress bar is shown only while the manager is searching or measuring; in every
            // other state it is hidden.
            progressBar.Visibility = (objDeviceManager.State == enmDeviceManagerState.Searching ||
                                        objDeviceManager.State == enmDeviceManagerState.Measuring) ?
                                        Visibility.Visible : Visibility.Hidden;

            // Four button layouts depend on whether known devices exist and whether a search is
            // running. Example: with no known devices during a search, the full-scan button
            // becomes "cancel search" and the grids are locked. With known devices during a
            // search, the known-devices button becomes the cancel button and full scan is
            // disabled.
            if (CMeasurementDeviceManager.KnownMeasurementDevices.Count == 0)
            {
                if (objDeviceManager.State == enmDeviceManagerState.Searching)
                {
                    btnScanKnownDevices.IsEnabled = false;
                    imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_cancel_refresh_24x24.png"));
                    txtFullScan.Text = Translation.txt_cancel_search;
                    txtScanKnownDevices.IsEnabled = false;
                    imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                    txtScanKnownDevices.Text = Translation.txt_scan_my_devices;
                    grdAvailableDevices.IsEnabled = false;
                    grdKnownDevices.IsEnabled = false;
                }
                else
                {
                    // With no known devices and no search running, the full-scan button shows the
                    // txt_full_scan text instead of the txt_scan_all_devices text used elsewhere.
                    imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                    txtFullScan.Text = Translation.txt_full_scan;
                    imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                    txtScanKnownDevices.Text = Translation.txt_scan_my_devices;
                }
            }
            else
            {
                if (objDeviceManager.State == enmDeviceManagerState.Searching)
                {
                    btnFullScan.IsEnabled = false;
                    imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_cancel_refresh_24x24.png"));
                    txtScanKnownDevices.Text = Translation.txt_cancel_search;
                    btnFullScan.IsEnabled = false;
                    imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                    txtFullScan.Text = Translation.txt_scan_all_devices;
                    grdAvailableDevices.IsEnabled = false;
                    grdKnownDevices.IsEnabled = false;
                }
                else
                {
                    imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                    txtScanKnownDevices.Text = Translation.txt_scan_my_devices;
                    imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                    txtFullScan.Text = Translation.txt_scan_all_devices;
                }
            }
            // Measuring overrides the layouts above and disables both scan buttons whatever the
            // device lists contain.
            if (objDeviceManager.State == enmDeviceManagerState.Measuring)
            {
                btnScanKnownDevices.IsEnabled = btnFullScan.IsEnabled = false;
            }

            wyBusNewDeviceHandler = new SearchingDevicesCompletedHandler(objMeasurementDeviceManager_SearchingDevicesCompleted);
            wyBusProgressHandler = new SearchingDevicesProgressUpdateHandler(objMeasurementDeviceManager_SearchingDevicesProgressUpdated);
            deviceManagerStateHandler = new Calsaria.Mts.Devices.DeviceManagerStateChangedHandler(objMeasurementDeviceManager_DeviceManagerStateChanged);

            objDeviceManager.SearchingDevicesCompleted += wyBusNewDeviceHandler;
            objDeviceManager.SearchingDevicesProgressUpdate += wyBusProgressHandler;
            objDeviceManager.DeviceManagerStateChanged += deviceManagerStateHandler;
        }
        /// <summary>
        /// use this function to translate the windows
        /// </summary>
        public void Translate()
        {
            // Sets only the fixed labels, button texts and column headers. The constructor calls
            // this before its state-dependent branches, which may then overwrite the two scan
            // button texts.
            lblDeviceState.Content = Translation.txt_device_state;

            txtClose.Text = Translation.txt_close;
            txtDeviceHelp.Text = Translation.txt_help_with_connectivity_issues;
            lblAvailableDevices.Content = Translation.txt_available_devices;
            lblMyDevices.Content = Translation.txt_my_devices;
            txtFullScan.Text = Translation.txt_scan_all_devices;
            txtScanKnownDevices.Text = Translation.txt_scan_my_devices;

            colKnownDeviceImage.Header = Translation.txt_device_image;
            colKnownSerialNumber.Header = Translation.txt_serial_number;
            colWyBusAddress.Header = Translation.txt_wybus_address;
            colKnownDeviceType.Header = Translation.txt_device_type;
            colKnownDeviceStates.Header = Translation.txt_device_state;

            colAvailableDeviceImage.Header = Translation.txt_device_image;
            colAvailableSerialNumber.Header = Translation.txt_serial_number;
            colAvailableDeviceType.Header = Translation.txt_device_type;
        }

        /// <summary>
        /// auto refresh of the the availabe devices and known device tables
        /// </summary>
        private void ShowMeasurementDevices()
        {
            // Rebuilds both grids from the manager's current lists; each half marshals itself to
            // the UI thread.
            ShowAvailableMeasurementDevices();
            ShowKnownMeasurementDevices();
        }
        private void ShowAvailableMeasurementDevices()
        {
            // Dispatcher.Invoke is synchronous, so a caller on another thread waits until the grid
            // has been rebuilt.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => { ShowAvailableMeasurementDevices(); });
                return;
            }

            // Distinct uses the device type's default equality, so repeated entries in the
            // manager's list appear once. The result is a new list, so later edits to this field
            // no longer change the manager's list.
            objAvailableMeasurementDevices = DeviceManager.AvailableMeasurementDevices.Distinct().ToList();

            foreach (var item in objAvailableMeasurementDevices)
            {
                item.DeleteText = Translation.txt_delete;
                item.SelectText = Translation.txt_select;
            }

            // don't show the External Power Supply Unit in the availables devices, don't show WBUSMS devices
            grdAvailableDevices.ItemsSource = (objAvailableMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                         p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
        }
        private void ShowKnownMeasurementDevices()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => { ShowKnownMeasurementDevices(); });
                return;
            }

            // Only the four English and German state strings are mapped to the current
            // translation; any other stored text is shown unchanged. Sorting by state text then
            // follows the translated values.
            objKnownMeasurementDevices = CMeasurementDeviceManager.KnownMeasurementDevices.Distinct().ToList();
            // we have to translate only the DeviceState in the entry; resson: "Active" is saved in the Entry.xml form device manager
            for (int i = 0; i < objKnownMeasurementDevices.Count; i++)
            {
                var item = objKnownMeasurementDevices[i];
                if (item.DeviceStates == "Active" || item.DeviceStates == "Aktiv")
                    item.DeviceStates = Translation.txt_active;
                else if (item.DeviceStates == "Not Active" || item.DeviceStates == "Nicht Aktiv")
                    item.DeviceStates = Translation.txt_not_active;
                item.DeleteText = Translation.txt_delete;
                item.SelectText = Translation.txt_select;
            }
            // don't show the External Power Supply Unit in the known devices, don't show WBUSMS devices
            grdKnownDevices.ItemsSource = (objKnownMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                 p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
        }

        /// <summary>
        /// Shows the new manager state, rebuilds both grids and sets the progress bar visibility.
        /// It can be called from any thread.
        /// </summary>
        public void OnDeviceManagerStateChanged(enmDeviceManagerState state)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => { OnDeviceManagerStateChanged(state); });
                return;
            }
            lblDeviceManagerState.Content = TranslateDeviceManagerState(state);

            ShowMeasurementDevices();

            progressBar.Visibility = (state == enmDeviceManagerState.Searching ||
                                        state == enmDeviceManagerState.Measuring) ?
                                        Visibility.Visible : Visibility.Hidden;
        }
        /// <summary>
        /// Maps a manager state to display text. Idle is returned as the fixed English "Idle", and
        /// any state without a case, such as Measuring, falls through to the enum name from
        /// ToString.
        /// </summary>
        private string TranslateDeviceManagerState(enmDeviceManagerState deviceManagerState)
        {
            string strState = "";

            switch (deviceManagerState)
            { 
                case enmDeviceManagerState.Connecting:
                    strState = Translation.txt_connecting_devices;
                    break;
                case enmDeviceManagerState.Disconnecting:
                    strState = Translation.txt_disconnecting_devices;
                    break;
                case enmDeviceManagerState.Idle:
                    strState = "Idle";
                    break;
                case enmDeviceManagerState.Sampling:
                    strState = Translation.txt_sampling;
                    break;
                case enmDeviceManagerState.Searching:
                    strState = Translation.txt_searching_devices;
                    break;
                case enmDeviceManagerState.Unknown:
                    strState = Translation.txt_unknown;
                    break;
                default:
                    strState = deviceManagerState.ToString();
                    break;
            }
            return strState;
        }

        /// <summary>
        /// Runs when a search ends, whether it finished or was cancelled. It rebuilds the grids and
        /// puts both scan buttons and both grids back to their enabled idle look.
        /// </summary>
        public void OnSearchingDevicesCompleted()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => { OnSearchingDevicesCompleted(); });
                return;
            }
            // autorefresh if devices are added, changed, removed
            ShowMeasurementDevices();

            // The bar is reset to indeterminate with value 0, so the next search shows an
            // indeterminate bar until the first UpdateProgress call.
            progressBar.Visibility = System.Windows.Visibility.Hidden;
            progressBar.Value = 0;
            progressBar.IsIndeterminate = true;

            txtFullScan.Text = Translation.txt_scan_all_devices;
            imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
            btnFullScan.IsEnabled = true;
            txtScanKnownDevices.Text = Translation.txt_scan_my_devices;
            imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
            btnScanKnownDevices.IsEnabled = true;

            grdAvailableDevices.IsEnabled = true;
            grdKnownDevices.IsEnabled = true;
        }

        /// <summary>
        /// One routine serves both scan buttons, and the manager's state decides whether it starts
        /// or cancels. If a search is running, both buttons and grids are locked and a cancel is
        /// requested; OnSearchingDevicesCompleted unlocks them. Otherwise a new search is started.
        /// </summary>
        private void ReSearchDevices(bool blnKnownDevices)
        {
            if (DeviceManager.State == enmDeviceManagerState.Searching)
            {
                progressBar.Visibility = Visibility.Visible;
                btnFullScan.IsEnabled = false;
                txtFullScan.Text = Translation.txt_scan_all_devices;
                imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                btnScanKnownDevices.IsEnabled = false;
                txtScanKnownDevices.Text = Translation.txt_scan_my_devices;
                imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_refresh_24x24.png"));
                grdAvailableDevices.IsEnabled = false;
                grdKnownDevices.IsEnabled = false;
                DeviceManager.CancelSearchDevices();
            }
            else
            {
                // Only the full scan asks for port ranges. ShowDialog blocks until the dialog
                // closes, and its scanRanges are then handed to the manager.
                if (blnKnownDevices == false)
                {
                    // only in case of full scan
                    serialPortWindow = new SerialPortWindow(DeviceManager.WyBus.AvailableInterfaces, System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductVersion);
                    serialPortWindow.ShowDialog();

                    DeviceManager.SetScanRanges(serialPortWindow.scanRanges);

                    serialPortWindow = null;

                    // If the cancel flag in the WyBus configuration is set after the dialog, the
                    // method returns before any search starts and leaves the buttons and grids
                    // unchanged.
                    if (Calsaria.Mts.Devices.Config.WyBus.CancelSerialPortSearch == true)
                        return;
                }

                // The search is started before the grids are emptied and the available lists are
                // cleared, both the window's and the manager's. The ShowMeasurementDevices call at
                // the end then shows an empty available grid and the known list reloaded from the
                // manager.
                DeviceManager.SearchDevices(blnKnownDevices);
                progressBar.Visibility = Visibility.Visible;
                grdAvailableDevices.ItemsSource = null;
                grdKnownDevices.ItemsSource = null;

                grdAvailableDevices.IsEnabled = false;
                grdKnownDevices.IsEnabled = false;
                objAvailableMeasurementDevices.Clear();
                DeviceManager.AvailableMeasurementDevices.Clear();

                // The button for the chosen scan turns into the cancel button and the other scan
                // button is disabled until the search completes.
                if (blnKnownDevices == true)
                {
                    btnFullScan.IsEnabled = false;
                    txtScanKnownDevices.Text = Translation.txt_cancel_search;
                    imgScanKnownDevices.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_cancel_refresh_24x24.png"));
                }
                else
                {
                    btnScanKnownDevices.IsEnabled = false;
                    txtFullScan.Text = Translation.txt_cancel_search;
                    imgFullScan.Source = new BitmapImage(new Uri("pack://application:,,,/Calsaria.Mts.Measurement;component/Resources/Images/img_cancel_refresh_24x24.png"));
                }
                ShowMeasurementDevices();
            }
        }

        /// <summary>
        /// Always goes through the dispatcher, synchronously. The first progress report switches
        /// the bar from indeterminate to showing the reported value.
        /// </summary>
        private void UpdateProgress(int intProgress)
        {
            this.Dispatcher.Invoke(() =>
            {
                progressBar.IsIndeterminate = false;
                progressBar.Value = intProgress;
            });
        }
        #region button events

        /// <summary>
        /// full scan
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFullScan_Click(object sender, RoutedEventArgs e)
        {

            // Stores the choice in the field and passes it on; false means the full scan, which
            // first opens the port dialog.
            blnKnownDevices = false;
            ReSearchDevices(blnKnownDevices);
        }

        private void btnScanKnownDevices_Click(object sender, RoutedEventArgs e)
        {
            blnKnownDevices = true;
            ReSearchDevices(blnKnownDevices);

        }

        /// <summary>
        /// Closing only closes the window; the handlers remain attached to the manager's events.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Events

        private void grdAvailableDevicesCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void grdKnownDevicesCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Thin adapters that turn the manager's event signatures into calls to the window's own
        /// update methods.
        /// </summary>
        private void objMeasurementDeviceManager_DeviceManagerStateChanged(object sender, enmDeviceManagerState state)
        {
            OnDeviceManagerStateChanged(state);
        }

        /// <summary>
        /// The device list carried by the event is not used; the grids are rebuilt from the
        /// manager's lists instead.
        /// </summary>
        private void objMeasurementDeviceManager_SearchingDevicesCompleted(object sender, List<CMeasurementDevice> objMeasurementDevices)
        {
            OnSearchingDevicesCompleted();
        }

        private void objMeasurementDeviceManager_SearchingDevicesProgressUpdated(object sender, int progress)
        {
            UpdateProgress(progress);
        }
        #endregion

        /// <summary>
        /// Reacts only when a grid cell is selected and that cell lies in the delete column. The
        /// device is removed from the known list, re-added to the available grid if its state shows
        /// it as active, and its entry is deleted from the manager's known-devices file.
        /// </summary>
        private void grdKnownDevices_Selected(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(DataGridCell))
            {
                ((DataGrid)sender).BeginEdit(e);
                if (this.grdKnownDevices.SelectedCells.Count > 0)
                {
                    // check for delete known device
                    if (this.grdKnownDevices.SelectedCells[0].Column.DisplayIndex == colKnownDelete.DisplayIndex)
                    {
                        CMeasurementDevice objMeasurementDevice = grdKnownDevices.CurrentItem as CMeasurementDevice;

                        // Whether this removal also changes the manager's static known list
                        // depends on whether the field still shares it (after the constructor) or
                        // holds a copy (after a refresh).
                        objKnownMeasurementDevices.Remove(objMeasurementDevice);
                        grdKnownDevices.ItemsSource = (objKnownMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                             p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
                        // if device is active add device to available devices
                        if (objMeasurementDevice.DeviceStates == Translation.txt_active)
                        {
                            objAvailableMeasurementDevices.Add(objMeasurementDevice);
                            grdAvailableDevices.ItemsSource = (objAvailableMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                                         p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
                        }

                        DeviceManager.DeleteXmlNode(DeviceManager.KnownDevicesFileName, objMeasurementDevice);
                        grdKnownDevices.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to a selected cell in the select column. The device moves from the available
        /// list to the known list, both grids are rebuilt, and the device is marked active and
        /// written to the known-devices file.
        /// </summary>
        private void grdAvailableDevices_Selected(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(DataGridCell))
            {
                ((DataGrid)sender).BeginEdit(e);
                if (this.grdAvailableDevices.SelectedCells.Count > 0)
                {
                    if (this.grdAvailableDevices.SelectedCells[0].Column.DisplayIndex == colAvailableSelect.DisplayIndex)
                    {
                        CMeasurementDevice objMeasurementDevice = grdAvailableDevices.CurrentItem as CMeasurementDevice;

                        objKnownMeasurementDevices.Add(objMeasurementDevice);
                        objAvailableMeasurementDevices.Remove(objMeasurementDevice);

                        grdAvailableDevices.ItemsSource = (objAvailableMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                                     p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();
                        grdKnownDevices.ItemsSource = (objKnownMeasurementDevices.Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.EPSU &&
                                                                                             p.MeasurementDeviceType != enmMeasurementDeviceType.WBUSMS)).OrderBy(p => p.DeviceStates).ThenBy(p => p.Name).ToList();

                        // The state is set after the known grid was sorted, so the device keeps
                        // its position from its old state text until the next rebuild.
                        objMeasurementDevice.DeviceStates = Translation.txt_active;

                        DeviceManager.WriteXml(DeviceManager.KnownDevicesFileName, objMeasurementDevice);
                        grdAvailableDevices.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the German help file when the language is "de", taken from the installed OS UI
        /// culture if that option is on and from the stored language code otherwise; every other
        /// language opens the English file. Both files open at the same topic id.
        /// </summary>
        private void btnDeviceHelp_Click(object sender, RoutedEventArgs e)
        {
            if (blnUseOperatingSystemLanguage == true)
            {
                if (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "de")
                {
                    System.Windows.Forms.Help.ShowHelp(null, strHelpFileDE, System.Windows.Forms.HelpNavigator.TopicId, "172");
                }
                else
                {
                    System.Windows.Forms.Help.ShowHelp(null, strHelpFileEN, System.Windows.Forms.HelpNavigator.TopicId, "172");
                }
            }
            else
            {
                if (strLanguage == "de")
                {
                    System.Windows.Forms.Help.ShowHelp(null, strHelpFileDE, System.Windows.Forms.HelpNavigator.TopicId, "172");
                }
                else
                {
                    System.Windows.Forms.Help.ShowHelp(null, strHelpFileEN, System.Windows.Forms.HelpNavigator.TopicId, "172");
                }
            }
        }
    }
}
