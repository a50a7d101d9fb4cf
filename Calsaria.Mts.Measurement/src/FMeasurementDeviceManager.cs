/*
 * Shows two grids of measurement devices: those the manager reports as available, and the saved
 * known list. Card readers are filtered out of both. A checked list of bus serial ports holds the
 * port selection, which is stored in the WyBus configuration. The constructor stores the manager
 * in a static field that later methods read, binds both grids, checks the saved ports, sets the
 * buttons from the manager's scan state and subscribes to four manager events. Those events may
 * arrive on other threads, so their handlers re-enter on the UI thread through Invoke before they
 * rebuild grids or move the progress bar. Scan buttons start SearchDevices or, while a scan runs,
 * call CancelSearchDevices; Select and Delete clicks move a device between the working lists and
 * update the known-devices file, and closing saves the checked ports and unsubscribes before
 * Close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calsaria.Mts.Devices;
using Calsaria.WyBus;

using System.Reflection;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Dialog that lists available and saved ("my") measurement devices, lets the user choose
    /// serial ports and starts or cancels full or known-only scans. Measurement card readers are
    /// filtered out of both lists everywhere they are loaded.
    /// </summary>
    public class FMeasurementDeviceManager : Controls.FormMts
    {
        #region Members
        /// <summary>
        /// Measurement Device Manager
        /// </summary>
        public static CMeasurementDeviceManager objMeasurementDeviceManager = null;

        private CMeasurementDevice objSelectedMeasurementDevice = null;
        /// <summary>
        /// Selected Measurement Device
        /// </summary>
        public CMeasurementDevice SelectedMeasurementDevice
        {
            get { return objSelectedMeasurementDevice; }
        }

        /// <summary>
        /// True indicates that known devices should searched for
        /// False indicates that new devices should be searched for
        /// </summary>
        private bool blnKnownDevices = false;

        /// <summary>
        /// Working copies bound to the grids. They are rebuilt from the manager on every refresh,
        /// so local adds and removes last only until the next ShowMeasurementDevices.
        /// </summary>
        private List<CMeasurementDevice> objKnownMeasurementDevices = new List<CMeasurementDevice>();
        /// <summary>
        /// Whenever this list is rebuilt from the manager it is ordered by SerialNumberWyBus. A
        /// device put back by a Delete click is appended at the end instead, and stays there until
        /// the next rebuild sorts it again.
        /// </summary>
        private List<CMeasurementDevice> objAvailableMeasurementDevices = new List<CMeasurementDevice>();

        /// <summary>
        /// Event handler for search device completed notification
        /// </summary>
        private SearchingDevicesCompletedHandler wyBusNewDeviceHandler = null;

        /// <summary>
        /// Event handler for search device progress update notification
        /// </summary>
        private SearchingDevicesProgressUpdateHandler wyBusProgressHandler = null;

        /// <summary>
        /// Event Handler for device manager state change
        /// </summary>
        private DeviceManagerStateChangedHandler deviceManagerStateHandler = null;
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FMeasurementDeviceManager(CMeasurementDeviceManager MeasurementDeviceManager)
        {
            // Must come first: Translate and every later step in this constructor write to
            // controls that only exist once InitializeComponent has created them.
            InitializeComponent();
            // Overwrites the designer's English texts (title, labels, button column texts) with
            // translated ones. The scan-button texts are set further down, depending on the
            // manager's state.
            Translate();

            // With auto generation off, the grid shows only the designer columns. These are bound
            // through DataPropertyName to DeviceImage, Name and DeviceTypeName, plus an unbound
            // Select button column, so other public properties of the device class never turn into
            // columns.
            grdAvailableMeasurementDevices.AutoGenerateColumns = false;
            // The known grid has the same three bound columns plus DeviceStates and an unbound
            // Delete button column.
            grdKnownMeasurementDevices.AutoGenerateColumns = false;

            //--------------------------------------
            // Load Known Measurement Devices
            //--------------------------------------
            // filter out measurement card readers
            //--------------------------------------
            if (CMeasurementDeviceManager.KnownMeasurementDevices.Count > 0)
            {
                // Filters card readers out of the static known list. The grid gets a second,
                // sorted list, so sorting does not reorder this one.
                objKnownMeasurementDevices =
                    CMeasurementDeviceManager.KnownMeasurementDevices.FindAll(md => md.MeasurementDeviceType != enmMeasurementDeviceType.MeasurementCardReader).ToList();

                // Sorted by device state text first, then by name, so entries sharing a state are
                // grouped together.
                grdKnownMeasurementDevices.DataSource =
                    objKnownMeasurementDevices.OrderBy(p => p.DeviceStates)
                                              .ThenBy(p => p.Name)
                                              .ToList();
            }

            //-------------------------------------
            // Load Available Measurement Devices
            //-------------------------------------
            // filter out measurment card reader
            //-------------------------------------
            objAvailableMeasurementDevices = MeasurementDeviceManager.AvailableMeasurementDevices.FindAll(md => md.MeasurementDeviceType != enmMeasurementDeviceType.MeasurementCardReader).OrderBy(md => md.SerialNumberWyBus).ToList();

            // The first binding uses the working list itself. The refresh and click paths later
            // wrap it in a new BindingSource instead.
            grdAvailableMeasurementDevices.DataSource = this.objAvailableMeasurementDevices;

            // Must be assigned before LoadConfiguration, which reads the bus from this static
            // field.
            objMeasurementDeviceManager = MeasurementDeviceManager;

            //-------------------------
            // Load Device Management
            // Configuration
            //-------------------------
            LoadConfiguration();
            
            //----------------------
            // Set-up state buttons
            //----------------------
            this.progressBar.Visible = MeasurementDeviceManager.State == enmDeviceManagerState.ScanningForMeasurementDevices ||
                                       MeasurementDeviceManager.State == enmDeviceManagerState.Refreshing;

            // Default look of the known-scan button. The branches below repeat or replace it
            // depending on the scan mode and on whether a scan is running.
            this.cmdScanKnownDevices.Image = Properties.Resources.img_refresh_24x24;
            this.cmdScanKnownDevices.Text = Translation.txt_scan_my_devices;

            //----------------------
            // Scan all devices
            // (Default)
            //----------------------
            if (!MeasurementDeviceManager.KnownDevicesOnly)
            {
                // A full scan reports percentages through UpdateProgress, so it uses a continuous
                // bar.
                this.progressBar.Style = ProgressBarStyle.Continuous;

                //---------------
                // Searching...
                // Cancel Search
                //---------------
                if (MeasurementDeviceManager.State == enmDeviceManagerState.ScanningForMeasurementDevices)
                {
                    // A full scan is already running: the full-scan button becomes the cancel
                    // button. A click then reaches ReSearchDevices, which sees the scanning state
                    // and cancels instead of starting a new scan.
                    cmdFullScan.Image = Properties.Resources.img_cancel_refresh_24x24;
                    cmdFullScan.Text = Translation.txt_cancel_search;

                    // disable search for known devices
                    cmdScanKnownDevices.Enabled = false;

                    cmdScanKnownDevices.Image = Properties.Resources.img_refresh_24x24;
                    cmdScanKnownDevices.Text = Translation.txt_scan_my_devices;

                    // Disabled grids raise no CellClick, so Select and Delete cannot change the
                    // working lists while a scan is filling them. Only OnSearchingDevicesCompleted
                    // or UpdateConfiguration enables them again.
                    grdAvailableMeasurementDevices.Enabled = false;
                    grdKnownMeasurementDevices.Enabled = false;
                }
                //------------------
                // Not Searching...
                //------------------
                else
                {
                    // No scan is running in full mode, so both buttons show their start labels and
                    // keep the enabled state set by the designer.
                    cmdFullScan.Image = Properties.Resources.img_refresh_24x24;
                    cmdFullScan.Text = Translation.txt_full_scan;

                    cmdScanKnownDevices.Image = Properties.Resources.img_refresh_24x24;
                    cmdScanKnownDevices.Text = Translation.txt_scan_my_devices;
                }
            }
            //--------------------------
            // Scan for known devices only
            //--------------------------
            else
            {
                // A known-only scan shows an indeterminate marquee bar.
                this.progressBar.Style = ProgressBarStyle.Marquee;
                // MarqueeAnimationSpeed is the delay in milliseconds between marquee updates.
                // ReSearchDevices uses the same value of 20 when it starts a known-only scan.
                this.progressBar.MarqueeAnimationSpeed = 20;

                //---------------
                // Searching...
                // Cancel search
                //---------------
                if (MeasurementDeviceManager.State == enmDeviceManagerState.ScanningForMeasurementDevices)
                {
                    // A known-only scan is running: the known-scan button becomes the cancel
                    // button, which mirrors the full-scan branch above.
                    cmdScanKnownDevices.Image = Properties.Resources.img_cancel_refresh_24x24;
                    cmdScanKnownDevices.Text = Translation.txt_cancel_search;

                    // disable search for new devices
                    cmdFullScan.Enabled = false;
                    
                    // The disabled full-scan button still gets its start label, so it reads
                    // correctly once the completion handler enables it again.
                    cmdFullScan.Image = Properties.Resources.img_refresh_24x24;
                    cmdFullScan.Text = Translation.txt_scan_all_devices;

                    // Disabled for the same reason as in the full-scan branch, so no Select or
                    // Delete click changes the lists mid-scan.
                    grdAvailableMeasurementDevices.Enabled = false;
                    grdKnownMeasurementDevices.Enabled = false;
                }
                //-----------------------
                // Not Searching...
                // Scan for Known Devices
                //-----------------------
                else
                {
                    // Idle in known-only mode: both buttons show start labels. In this mode the
                    // full-scan label is txt_scan_all_devices, while idle full mode uses
                    // txt_full_scan.
                    cmdScanKnownDevices.Image = Properties.Resources.img_refresh_24x24;
                    cmdScanKnownDevices.Text = Translation.txt_scan_my_devices;

                    cmdFullScan.Image = Properties.Resources.img_refresh_24x24;
                    cmdFullScan.Text = Translation.txt_scan_all_devices;
                }
            }
            // During a refresh neither scan can be started or cancelled from this dialog. This
            // overrides the states set above.
            if (MeasurementDeviceManager.State == enmDeviceManagerState.Refreshing)
            {
                // The chained assignment sets both buttons to false in one statement, so a dialog
                // opened during a refresh has no usable scan button until an event re-enables
                // them.
                cmdScanKnownDevices.Enabled = cmdFullScan.Enabled = false;
            }
            //------------------------------------
            // Register for event notification
            //------------------------------------
            wyBusNewDeviceHandler = new SearchingDevicesCompletedHandler(objMeasurementDeviceManager_SearchingDevicesCompleted);
            // The delegates are kept in fields so CloseForm can remove exactly these instances.
            // The port-list handler is removed by method group instead; that works because
            // delegate equality compares target and method.
            wyBusProgressHandler = new SearchingDevicesProgressUpdateHandler(objMeasurementDeviceManager_SearchingDevicesProgressUpdated);
            deviceManagerStateHandler = new DeviceManagerStateChangedHandler(objMeasurementDeviceManager_DeviceManagerStateChanged);

            // Subscribes on the passed instance. CloseForm unsubscribes through the static field,
            // which was set to this same instance above.
            MeasurementDeviceManager.SearchingDevicesCompleted += wyBusNewDeviceHandler;
            MeasurementDeviceManager.SearchingDevicesProgressUpdate += wyBusProgressHandler;
            // State changes rebuild both grids and show or hide the progress bar, so a scan or
            // refresh started elsewhere is also reflected here.
            MeasurementDeviceManager.DeviceManagerStateChanged += deviceManagerStateHandler;

            // Reacts to serial ports being added or removed by reloading the port list.
            MeasurementDeviceManager.SerialPortListChanged += this.objMeasurementDeviceManager_SerialPortListChanged;

        }//FMeasurementDeviceSelector
        #endregion


        #region Methods
        /// <summary>
        /// Translate
        /// </summary>
        public override void Translate()
        {
            // The window title is the product name plus its version, replacing the designer text.
            this.Text = Application.ProductName + " V" + Application.ProductVersion.ToString();
            // The remaining texts come from the Translation resources. Scan-button texts are set
            // in the constructor and the scan handlers, because they depend on state.
            cmdClose.Text = Translation.txt_close;
            cmdHelp.Text = Translation.txt_help;
            lblSerialPorts.Text = Translation.txt_serial_ports;
            lblAvailableDevices.Text = Translation.txt_available_devices;
            lblMyDevices.Text = Translation.txt_my_devices;
            // For these button columns UseColumnTextForButtonValue is set in the designer. The
            // column Text therefore appears on every Delete and Select button cell.
            colDeleteKnown.Text = Translation.txt_delete;
            colSelectAvailable.Text = Translation.txt_select;

        }//Translate
        /// <summary>
        /// Show Measurement Devices
        /// </summary>
        private void ShowMeasurementDevices()
        {
            //------------------------------------
            // Schedule a new task on the UI Thread
            // We need to do this since the search
            // for devices is done on a separate
            // thread
            //------------------------------------
            // Note the following message is 
            // typically displayed when closing
            // the application with the device
            // selector open:
            //
            // Invoke or BeginInvoke cannot be 
            // called on a control until 
            // the window handle has been created.
            //
            //-------------------------------------
            this.ShowAvailableMeasurementDevices();
            // Each call checks InvokeRequired on its own grid and marshals itself, so this method
            // can be called from a manager event thread as well as from the UI thread.
            this.ShowKnownMeasurementDevices();

        }//ShowMeasurementDevices
        /// <summary>
        /// Show Available Measurement Devices
        /// </summary>
        private void ShowAvailableMeasurementDevices()
        {
            //-----------------------------
            // Schedule a new task on the 
            // UI Thread
            //-----------------------------
            if (grdAvailableMeasurementDevices.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run the delegate. The
                // delegate calls this method again, and on the UI thread the InvokeRequired check
                // is false, so the rebuild below runs there.
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.ShowAvailableMeasurementDevices();
                }
                ));
                // Without this return the worker thread would go on to touch the grid after the UI
                // thread has already rebuilt it.
                return;
            }

            // Reloads from the manager, which discards any local adds or removes made since the
            // last refresh.
            objAvailableMeasurementDevices = objMeasurementDeviceManager.AvailableMeasurementDevices.FindAll(md => md.MeasurementDeviceType != enmMeasurementDeviceType.MeasurementCardReader).OrderBy(md => md.SerialNumberWyBus).ToList();

            // A new BindingSource is used so the grid rebuilds its rows from the new list.
            grdAvailableMeasurementDevices.DataSource = new BindingSource(objAvailableMeasurementDevices, null);

            //--------------------------------------
            // Invalidate and force repaint
            //--------------------------------------
            grdAvailableMeasurementDevices.Invalidate();

        }//ShowAvailableMeasurementDevices
        /// <summary>
        /// Show Known Measurement Devices
        /// </summary>
        private void ShowKnownMeasurementDevices()
        {
            //---------------------------
            // Schedule a new task on the
            // UI Thread
            //---------------------------
            if (grdKnownMeasurementDevices.InvokeRequired)
            {
                // Same marshalling as for the available grid. The calling thread waits in Invoke
                // until the known grid is rebuilt on the UI thread.
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.ShowKnownMeasurementDevices();
                }
                ));
                return;
            }

            // Reads the static known list again, so it picks up entries written by WriteXml and
            // removed by DeleteXmlNode.
            objKnownMeasurementDevices = CMeasurementDeviceManager.KnownMeasurementDevices.FindAll(md => md.MeasurementDeviceType != enmMeasurementDeviceType.MeasurementCardReader).ToList();

            // The grid is bound to a sorted copy, not to objKnownMeasurementDevices itself. Later
            // adds and removes therefore go through the working list and need a new binding to
            // show. Example: states "Active" and "Inactive" put all Active entries first, each
            // group ordered by name.
            grdKnownMeasurementDevices.DataSource = new BindingSource(
                    objKnownMeasurementDevices.OrderBy(p => p.DeviceStates)
                                            .ThenBy(p => p.Name)
                                            .ToList(),
                null);

            //--------------------------------------
            // Invalidate and force repaint
            //--------------------------------------
            grdKnownMeasurementDevices.Invalidate();

        }//ShowKnownMeasurementDevices
        /// <summary>
        /// Draws the Empty Grid Information
        /// (Centers the "no instruments found"
        /// over the grid)
        /// </summary>
        /// <param name="e"></param>
        private void DrawEmptyGridInfo(PaintEventArgs e, DataGridView grid)
        {
            //---------------------
            // Check if grid empty
            //---------------------
            if (grid.Rows.Count == 0)
            {
                //-------------------------
                // Centered Format String
                //-------------------------
                StringFormat format = new StringFormat();
                // Centering on both axes inside the grid's ClientRectangle puts the message in the
                // middle of the empty grid area whatever the grid's current size. The SizeChanged
                // handlers repaint on resize for this reason.
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // 28 pt bold in the form's font family. The font is created on each paint and
                // disposed at the end of this block.
                Font defaultFont = new Font(Font.FontFamily, 28, FontStyle.Bold);
                
                //----------------
                // Known Devices
                //----------------
                if (grid == grdKnownMeasurementDevices)
                {
                    // Nothing is drawn once the grid has any row, so this message only shows while
                    // no known device is bound. It is drawn in white over the grid's background.
                    e.Graphics.DrawString(Translation.txt_no_measurement_devices,
                                          defaultFont,
                                          Brushes.White,
                                          grid.ClientRectangle,
                                          format);                    
                }
                //------------------
                // Available Devices
                //------------------
                else
                {
                    // The message depends on the manager's state at paint time. An empty grid
                    // during a scan shows the searching text, during a refresh "please wait..."
                    // and otherwise the "no additional devices" text. ReSearchDevices clears the
                    // data source before a scan, so the searching text appears at once.
                    switch (objMeasurementDeviceManager.State)
                    {
                        case enmDeviceManagerState.ScanningForMeasurementDevices:
                            {
                                e.Graphics.DrawString(Translation.txt_searching_measurement_devices,
                                          defaultFont,
                                          Brushes.White,
                                          grid.ClientRectangle,
                                          format);             
                                break;
                            }
                        case enmDeviceManagerState.Refreshing:
                            {
                                e.Graphics.DrawString(Translation.msg_please_wait + "...",
                                          defaultFont,
                                          Brushes.White,
                                          grid.ClientRectangle,
                                          format);
                                
                                break;
                            }
                        default:
                            {
                                e.Graphics.DrawString(Translation.txt_no_additional_measurement_devices_found,
                                          defaultFont,
                                          Brushes.White,
                                          grid.ClientRectangle,
                                          format);
                                break;
                            }
                    }
                }

                // The font is created anew on each paint of an empty grid and released here,
                // before the next paint.
                defaultFont.Dispose();
                defaultFont = null;
            }
        }//DrawEmptyGridInfo
        /// <summary>
        /// Loads the Configuration
        /// </summary>
        public void LoadConfiguration()
        {
            // Any exception is traced and swallowed, so the dialog still opens with whatever ports
            // were checked up to that point.
            try
            {
                // This config section holds the saved serial port URLs that are matched against
                // the list items below.
                CfgWyBusSection cfgWyBus = Devices.Config.WyBus;

                // Points the checked list box at the manager's bus so it shows that bus's
                // interfaces.
                this.lstSerialPorts.WyBusInstance = objMeasurementDeviceManager.WyBus;

                // -1 means that no saved port has been found among the list items yet.
                int index = -1;

                //-----------------------------
                // Enable all selected serial
                // ports
                //-----------------------------
                // check if on of the saved COM Ports
                // is contained in the check list
                // NOTE: we have to use itf.ToString, since the items in the checklistbox are displayed as required, item
                // is not the same as itf.ToString
                //-----------------------------

                foreach (string itf in cfgWyBus.SerialPorts)
                {
                    // GetItemIndex matches by substring of each item's display text. The loop
                    // stops at the first saved port that has any match. It only decides between
                    // the default and the check-saved branch.
                    index = GetItemIndex(itf);
                    if (index != -1)
                    {
                        break;
                    }
                }

                //-------------------------
                // Default...?
                // 
                // If none of the saved serial
                // ports is listed enable first
                // port by default
                //-------------------------
                //--------------------------
                // Enable / check all saved 
                // serial ports
                //--------------------------
                if (index == -1)
                {
                    // No saved port is listed. With at least one item the first item is checked as
                    // the default; with an empty list nothing is checked.
                    if (lstSerialPorts.Items.Count > 0)
                    {
                        lstSerialPorts.SetItemChecked(0, true);
                    }
                }
                else
                {
                    // At least one saved port is listed: check every saved port that can be found.
                    // Missing ones are skipped.
                    foreach (string itf in cfgWyBus.SerialPorts)
                    {
                        // Ports that are saved but no longer listed return -1 and are skipped.
                        // Their URLs stay in the config only until SaveConfiguration rewrites the
                        // list from the checked items.
                        int pos = GetItemIndex(itf);   
                        if ((pos >= 0) && (pos < this.lstSerialPorts.Items.Count))
                        {
                            // SetItemChecked raises ItemCheck. That handler takes no action, so
                            // checking here has no side effect beyond the check mark.
                            lstSerialPorts.SetItemChecked(pos, true);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // GetCurrentMethod tags the trace with this method, so a failure in loading ports
                // is traced against LoadConfiguration.
                ErrorEventArguments arguments = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), e);
                CTrace.TraceException(this, arguments);
            }

        }//LoadConfiguration
        /// <summary>
        /// Updates the configuration
        /// </summary>
        public void UpdateConfiguration()
        {
            // Can be triggered by the port-change event from another thread, so it re-enters on
            // the UI thread.
            if (InvokeRequired)
            {
                // Reached when the port-list event fires on another thread. Invoke waits until the
                // UI thread has finished the whole reload.
                Invoke(new MethodInvoker(UpdateConfiguration));
                return;
            }

            // The wait cursor covers the time spent in ListInterfaces, which runs synchronously
            // here on the UI thread.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Every interactive control is disabled while the port list and the saved selection
            // are rebuilt. All of them, grids included, are enabled again at the end, whatever
            // state they had before.
            cmdFullScan.Enabled = false;
            cmdScanKnownDevices.Enabled = false;
            cmdClose.Enabled = false;
            grdAvailableMeasurementDevices.Enabled = false;
            grdKnownMeasurementDevices.Enabled = false;
            lstSerialPorts.Enabled = false;

            // Identifies this machine. It is compared against AllowedBlueToothHardware to decide
            // whether Bluetooth SPP ports are offered.
            String strManufacturerModel = CMts.GetHardwareManufacturerAndModel();

            CfgWyBusSection cfgWyBus = Devices.Config.WyBus;

            // Re-pointing the list box at the bus before ListInterfaces lets the list show the
            // refreshed interfaces.
            this.lstSerialPorts.WyBusInstance = objMeasurementDeviceManager.WyBus;

            // Refreshes the bus's interface list before filtering and checking below.
            objMeasurementDeviceManager.WyBus.ListInterfaces();

            //----------------------------
            // Only allowed hardware has a
            // bluetooth port which works
            // with the devices
            //----------------------------
            if (!CMeasurementDeviceManager.AllowedBlueToothHardware.Contains(strManufacturerModel))
            {
                // On hardware not in the allowed list, every Bluetooth SPP interface the bus
                // reports is removed from the list box by object, so it can neither be checked nor
                // saved. Example: with wired COM3 and a Bluetooth port on unlisted hardware, only
                // COM3 remains.
                foreach (WyBusInterface itf in objMeasurementDeviceManager.WyBus.AvailableInterfaces.FindAll(itf => itf.PortType == WyBusSerialPortType.BlueToothSPP))
                {
                    this.lstSerialPorts.Items.Remove(itf);
                }
            }

            //--------------
            // Null Control
            //--------------
            if (cfgWyBus.SerialPorts == null)
            {
                // A missing list becomes an empty one. The empty-list branch that follows then
                // fills it with defaults.
                cfgWyBus.SerialPorts = new List<String>();
            }

            //-----------------------------
            // Load Configuration on empty
            // SerialPorts
            //-----------------------------
            if (cfgWyBus.SerialPorts.Count == 0)
            {
                // only take Calsaria Ports
                cfgWyBus.SerialPorts = objMeasurementDeviceManager.WyBus.AvailableInterfaces.FindAll(i => i.IsCalsariaPort
                                                      && ((i.PortType==WyBusSerialPortType.BlueToothSPP 
                                                                                    && (CMeasurementDeviceManager.AllowedBlueToothHardware.Contains(strManufacturerModel))
                                                                                 ) || i.PortType!=WyBusSerialPortType.BlueToothSPP)).Select(i=>i.URL).ToList();
            }

            //---------------------------
            // Load Last Saved kown COM
            // ports check the checkbox
            //---------------------------
            foreach (string itf in cfgWyBus.SerialPorts)
            {
                // With an empty saved list, the default chosen above is the URL of every
                // Calsaria-flagged interface, minus Bluetooth SPP ports on hardware not in the
                // allowed list. That default is only set on the config object here; it is written
                // to disk the next time SaveConfiguration runs. Each saved URL is then looked up
                // and checked if listed.
                int pos = GetItemIndex(itf);
                if ((pos >= 0) && (pos < this.lstSerialPorts.Items.Count))
                {
                    // Checking leaves earlier checks in place. Items checked before this reload
                    // stay checked if they are still in the list.
                    lstSerialPorts.SetItemChecked(pos, true);
                }
            }

            //-------------------
            // Re-enable Buttons
            //-------------------
            cmdFullScan.Enabled = true;
            // The buttons come back enabled even if a scan is still running. Their cancel labels
            // from the scan handlers are not changed here.
            cmdScanKnownDevices.Enabled = true;
            cmdClose.Enabled = true;
            grdAvailableMeasurementDevices.Enabled = true;
            grdKnownMeasurementDevices.Enabled = true;
            lstSerialPorts.Enabled = true;

            // Restores the normal cursor after the synchronous reload.
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }//UpdateConfiguration
        /// <summary>
        /// Returns the index of the specified item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private int GetItemIndex(String item)
        {
            // Position of the item being tested. It is returned as the list index of the first
            // match.
            int index = 0;

            foreach (Object o in this.lstSerialPorts.Items)
            {
                // A substring test on the item's display text, so a shorter entry can match a
                // longer one. Example: "COM1" matches an item showing "COM12" if that item comes
                // first. An empty string would match the first item.
                if (o.ToString().Contains(item))
                {
                    // Only the first match counts; later items that also contain the string are
                    // never seen.
                    return index;
                }
                index++;
            }

            // -1 means no item's text contains the string. Callers use it to skip the entry or to
            // fall back to the default port.
            return -1;

        }//GetItemIndex
        /// <summary>
        /// Saves the Configuration
        /// </summary>
        private void SaveConfiguration()
        {
            // Replaces the saved list wholesale with the URLs of the ports checked now; with
            // nothing checked an empty list is saved. Every checked item must be a WyBusInterface.
            Devices.Config.WyBus.SerialPorts = new List<String>();

            // Each checked item is cast to WyBusInterface, and its URL, not its display text, is
            // stored. Loading matches these URLs against display text with Contains, so a saved
            // port is found again only if its item's text contains its URL.
            foreach (WyBusInterface serialPort in this.lstSerialPorts.CheckedItems)
            {
                Devices.Config.WyBus.SerialPorts.Add(serialPort.URL);
            }
            // Persists the whole configuration, including the port list that was just rebuilt.
            Devices.Config.Save();
        }//SaveConfiguration
        /// <summary>
        /// Closes the Form
        /// </summary>
        private void CloseForm()
        {
            //-------------------------------
            // Deregister event notification
            //-------------------------------
            objMeasurementDeviceManager.SearchingDevicesCompleted -= wyBusNewDeviceHandler;
            // Handlers are removed before Close, so manager events raised later do not reach this
            // form or try to Invoke on its destroyed handle.
            objMeasurementDeviceManager.SearchingDevicesProgressUpdate -= wyBusProgressHandler;
            objMeasurementDeviceManager.DeviceManagerStateChanged -= deviceManagerStateHandler;
            objMeasurementDeviceManager.SerialPortListChanged -= this.objMeasurementDeviceManager_SerialPortListChanged;

            // Close runs after the port selection was saved in OnClose, and after the unsubscribe
            // above.
            this.Close();
        }//CloseForm
        /// <summary>
        /// Form Close Handler
        /// </summary>
        private void OnClose()
        {
            //-------------
            // Save Dialog
            //-------------
            this.DialogResult = DialogResult.Cancel;

            //-------------------------
            // Save Settings (Default)
            // And Close Dialog
            //-------------------------
            {
                //-----------------
                // Save serial
                // port settings
                //-----------------
                SaveConfiguration();

                //------------------
                // Close the form
                //------------------
                CloseForm();
            }


        }//OnClose
        /// <summary>
        /// On Key Down Event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyPreview is enabled in the designer, so these keys reach the form even when a grid
            // or the port list has focus.
            switch (e.KeyData)
            {
                case Keys.Escape:
                    {
                        // Escape acts like the Close button: it saves the checked ports, sets the
                        // Cancel result and closes.
                        OnClose();
                        break;
                    }
                case Keys.F5:
                    {
                        // Saves first so the reload in UpdateConfiguration finds and re-checks the
                        // current selection.
                        SaveConfiguration();
                        // F5 saves the current selection first, so the reload in
                        // UpdateConfiguration re-checks exactly those ports after refreshing the
                        // interface list.
                        UpdateConfiguration();
                        break;
                    }
            }
            // The base handler still runs for every key, including the two handled above.
            base.OnKeyDown(e);
        }//OnKeyDown
        /// <summary>
        /// Device state has changed
        /// </summary>
        /// <param name="state"></param>
        private void OnDeviceManagerStateChanged(enmDeviceManagerState state)
        {
            // State changes come from the manager, possibly from another thread. Invoke re-runs
            // this method with the same state on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(
                    delegate()
                    {
                        OnDeviceManagerStateChanged(state);
                    }
                    ));
                return;
            }

            // Rebuilds both grids from the manager on every state change. Local adds and removes
            // not yet reflected in the manager's lists are dropped here.
            ShowMeasurementDevices();

            // The bar is visible only while scanning or refreshing. Its style is left as set by
            // whoever started the scan.
            this.progressBar.Visible = state == enmDeviceManagerState.ScanningForMeasurementDevices ||
                                       state == enmDeviceManagerState.Refreshing;
        }//OnDeviceManagerStateChanged
        /// <summary>
        /// Refresh Available Devices is completed
        /// </summary>
        private void OnSearchingDevicesCompleted()
        {
            // The completion event can come from the scanning thread. Invoke moves the whole reset
            // onto the UI thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(OnSearchingDevicesCompleted));
                return;
            }

            // Shows the final scan result from the manager before the buttons are re-enabled.
            ShowMeasurementDevices();
            
            // The bar is hidden and reset to zero and continuous, ready for the next full scan.
            // Otherwise a marquee left from a known-only scan or a cancel would stay set.
            this.progressBar.Visible = false;
            this.progressBar.Value = 0;
            this.progressBar.Style = ProgressBarStyle.Continuous;

            // Both buttons get their start labels and become enabled, whichever scan ran or was
            // cancelled. The full-scan button uses txt_scan_all_devices here, not txt_full_scan.
            this.cmdFullScan.Text = Translation.txt_scan_all_devices;
            this.cmdFullScan.Image = Properties.Resources.img_refresh_24x24;
            this.cmdFullScan.Enabled = true;

            this.cmdScanKnownDevices.Text = Translation.txt_scan_my_devices;
            this.cmdScanKnownDevices.Image = Properties.Resources.img_refresh_24x24;
            this.cmdScanKnownDevices.Enabled = true;

            // Re-enables Select and Delete clicks, which were blocked while the scan ran.
            grdAvailableMeasurementDevices.Enabled = true;
            grdKnownMeasurementDevices.Enabled = true;

            // The help button text tells the user when neither list has any device.
            if (this.objKnownMeasurementDevices.Count == 0 && this.objAvailableMeasurementDevices.Count == 0)
            {
                // Example: both working lists are empty after the scan, so the button reads Help
                // followed by " - " and the no-devices text. With one device in either list it
                // reads just the help text.
                this.cmdHelp.Text = Translation.txt_help + " - " + Translation.txt_no_measurement_devices;
            }
            else
            {
                this.cmdHelp.Text = Translation.txt_help;
            }
        }//OnSearchingDevicesCompleted
        /// <summary>
        /// ReSearch all measurement devices
        /// </summary>
        private void ReSearchDevices(bool blnKnownDevices)
        {
            //----------------------
            // Stop Search...
            // "Cancel Search" Button
            //----------------------
            if (objMeasurementDeviceManager.State == enmDeviceManagerState.ScanningForMeasurementDevices)
            {
                
                // Cancel path: both buttons are disabled and show start labels. They are
                // re-enabled in OnSearchingDevicesCompleted or UpdateConfiguration, so neither can
                // be pressed again until one of those runs.
                cmdFullScan.Enabled = false;
                cmdFullScan.Text = Translation.txt_scan_all_devices;
                cmdFullScan.Image = Properties.Resources.img_refresh_24x24;

                cmdScanKnownDevices.Enabled = false;
                cmdScanKnownDevices.Text = Translation.txt_scan_my_devices;
                cmdScanKnownDevices.Image = Properties.Resources.img_refresh_24x24;
                
                // The cancel is only requested here. The grids and buttons stay locked and wait
                // for the manager's events to update the dialog.
                objMeasurementDeviceManager.CancelSearchDevices();
                 
                // Marquee shows indefinite activity while the cancel finishes, because no
                // percentage is known.
                this.progressBar.Style = ProgressBarStyle.Marquee;

                grdAvailableMeasurementDevices.Enabled = false;
                grdKnownMeasurementDevices.Enabled = false;

                // The help text reflects the working lists as they were when cancel was pressed;
                // the lists are not rebuilt first.
                if (this.objKnownMeasurementDevices.Count == 0 && this.objAvailableMeasurementDevices.Count == 0)
                {
                    this.cmdHelp.Text = Translation.txt_help + " - " + Translation.txt_no_measurement_devices;
                }
                else
                {
                    this.cmdHelp.Text = Translation.txt_help;
                }
            }
            //------------------------------
            // Search for new devices
            // "Full Scan" Button Pressed
            // OR
            // "Scan Known Devices" Pressed
            //------------------------------
            else
            {
                // Persists the current port selection before the scan starts.
                SaveConfiguration();

                //---------------------------------
                // Clear Data grids. If no
                // measurement devices are found
                // we would still have data bound
                // to the grid
                //---------------------------------

                grdAvailableMeasurementDevices.DataSource = null;
                // Both grids are unbound so the old rows disappear. The empty-grid painter then
                // shows the searching message while the manager scans.
                grdKnownMeasurementDevices.DataSource = null;

                // Disabled grids raise no CellClick, so the lists cannot change during the scan.
                grdAvailableMeasurementDevices.Enabled = false;
                grdKnownMeasurementDevices.Enabled = false;

                //--------------
                // Start search
                //--------------
                objMeasurementDeviceManager.SearchDevices(blnKnownDevices);

                //------------
                // Show progr
                //------------
                this.progressBar.Visible = true;
                
                //------------------------------
                // Updatre Search Button
                // "Cancel Search"
                //------------------------------
                if (blnKnownDevices)
                {
                    // Known-only scan: the other scan button is locked, and this one becomes the
                    // cancel button for this scan.
                    cmdFullScan.Enabled = false;

                    cmdScanKnownDevices.Text = Translation.txt_cancel_search;
                    cmdScanKnownDevices.Image = Properties.Resources.img_cancel_refresh_24x24;
                    // A known-only scan gets a marquee at 20 ms per update, the same as the
                    // constructor uses for this mode.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.MarqueeAnimationSpeed = 20;
               }
                else
                {
                    // Full scan: the known-scan button is locked and the full-scan button becomes
                    // cancel. The continuous bar is then filled by UpdateProgress.
                    cmdScanKnownDevices.Enabled = false;

                    cmdFullScan.Text = Translation.txt_cancel_search;
                    cmdFullScan.Image = Properties.Resources.img_cancel_refresh_24x24;
                    progressBar.Style = ProgressBarStyle.Continuous;
                }

                //-------------------------
                // Show Measurement Devices
                //-------------------------
                ShowMeasurementDevices();

            }
        }//ReSearchDevices
        /// <summary>
        /// Updates the Progess Bar
        /// </summary>
        /// <param name="intProgress"></param>
        private void UpdateProgress(int intProgress)
        {
            //--------------------------------------------------
            // Schedule the task on the UI Thread via a lambda
            //--------------------------------------------------
            if (progressBar.IsHandleCreated)
            {
                // Without a handle (not yet created or already destroyed) the update is dropped
                // instead of invoked. Invoke blocks the reporting thread until the bar is set.
                // With the designer's default range of 0 to 100, a report of 45 fills 45%; a value
                // outside the range makes the Value setter throw.
                progressBar.Invoke(new Action(() =>
                {
                    // Forces continuous style, because a marquee bar cannot show a percentage.
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Value = intProgress;
                }));
            }
        }//UpdateProgress
        #endregion


        #region Event handlers
        /// <summary>
        /// Form load handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FMeasurementDeviceSelector_Load(object sender, EventArgs e)
        {
        }//FMeasurementDeviceSelector_Load
        /// <summary>
        /// Form shown handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FMeasurementDeviceSelector_Shown(object sender, EventArgs e)
        {
            // Puts keyboard focus on the available grid when the dialog first appears.
            this.grdAvailableMeasurementDevices.Focus();
        }//FMeasurementDeviceSelector_Shown
        /// <summary>
        /// Check / Uncheck COM Port
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstSerialPorts_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The early return before the handle exists has the same effect as reaching the end.
            // Check changes are only read later, from CheckedItems, in SaveConfiguration.
            if (lstSerialPorts.IsHandleCreated == false)
            {
                return;
            }
        }//lstSerialPorts_ItemCheck
        /// <summary>
        /// Close Dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdClose_Click(object sender, EventArgs e)
        {
            // Same path as Escape: save the ports, set the Cancel result and close.
            OnClose();
        }//cmdClose_Click
        /// <summary>
        /// Search again for all Measurement Devices
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdFullScan_Click(object sender, EventArgs e)
        {
            //----------------------
            // Search for new devices
            //----------------------
            blnKnownDevices = false;

            // The field keeps the last requested scan mode. ReSearchDevices gets the mode as an
            // argument and does not read the field.
            this.ReSearchDevices(blnKnownDevices);
        }//cmdFullScan_Click
        /// <summary>
        /// Search Measurement Devices
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdScanKnownDevices_Click(object sender, EventArgs e)
        {
            //--------------------------
            // Refresh Known Devices
            // in Background
            //--------------------------
            blnKnownDevices = true;
            // While a scan is running, this click cancels instead, whatever mode is passed.
            this.ReSearchDevices(blnKnownDevices);
        }//cmdScanKnownDevices_Click


        /// <summary>
        /// State changed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>
        void objMeasurementDeviceManager_DeviceManagerStateChanged(object sender, enmDeviceManagerState state)
        {
            // Only forwards. OnDeviceManagerStateChanged does its own thread marshalling.
            OnDeviceManagerStateChanged(state);
        }//objMeasurementDeviceManager_DeviceManagerStateChanged
        /// <summary>
        /// Measurement Devices Search completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="objMeasurementDevices"></param>
        void objMeasurementDeviceManager_SearchingDevicesCompleted(object sender, List<CMeasurementDevice> objMeasurementDevices)
        {
            // The list passed with the event is not used. The grids are rebuilt from the manager's
            // own lists instead.
            OnSearchingDevicesCompleted();
        }//objMeasurementDeviceManager_SearchingDevicesCompleted
        /// <summary>
        /// Measurement Devices Search progress updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progress"></param>
        void objMeasurementDeviceManager_SearchingDevicesProgressUpdated(object sender, int progress)
        {
            // Progress arrives as an int. UpdateProgress marshals it to the progress bar.
            UpdateProgress(progress);
        }//objMeasurementDeviceManager_SearchingDevicesProgressUpdated
        /// <summary>
        /// Serial port list changed notification handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objMeasurementDeviceManager_SerialPortListChanged(object sender, EventArgs e)
        {
            //--------------------------------------
            // Update configuration to check if new
            // serial ports where added
            //--------------------------------------
            UpdateConfiguration();

            //---------------------------------------
            // refresh measurement devices attached
            // to serial ports
            //---------------------------------------
            ShowMeasurementDevices();
        }//objMeasurementDeviceManager_SerialPortListChanged
                
        /// <summary>
        /// Paint Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdAvailableMeasurementDevices_Paint(object sender, PaintEventArgs e)
        {
            //----------------------------
            // Grid is empty draw additional
            // information
            //----------------------------
            this.DrawEmptyGridInfo(e, this.grdAvailableMeasurementDevices);
        }//	grdAvailableMeasurementDevices_Paint
        /// <summary>
        /// Grid Click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdAvailableMeasurementDevices_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Traces entry with the click arguments. TraceEndMethod at the end closes the pair.
            CTrace.TraceStartMethod(e);

            // Only the Select button column adds a device; clicks on other cells do nothing.
            if (e.ColumnIndex == colSelectAvailable.Index)
            {
                // Columns are filtered first, so only Select-column clicks reach this cast. The
                // row's bound object is the device instance held in
                // objAvailableMeasurementDevices.
                CMeasurementDevice measurementDevice = (CMeasurementDevice)grdAvailableMeasurementDevices.Rows[e.RowIndex].DataBoundItem;

                //----------------------
                // do not allow to add
                // clino 2000 to known
                // measurement devices
                // (only for inclino)
                //----------------------
                if (measurementDevice.DeviceTypeName == enmCalsariaDeviceType.inclino2000.ToString())
                {
                    // The device type name is compared with the enum member's name as a string. A
                    // match shows the warning, and the device is neither added nor saved.
                    MessageBox.Show(Translation.msg_clino2000_cannot_be_used_for_sampling, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Moves the device from the available list to the known list locally. Both grids
                // are then rebound from the updated lists.
                objKnownMeasurementDevices.Add(measurementDevice);
                // Remove finds the same instance that was just read from the grid, so it leaves
                // the available list even if another entry looks identical.
                objAvailableMeasurementDevices.Remove(measurementDevice);

                // A new BindingSource makes the available grid drop the removed row.
                this.grdAvailableMeasurementDevices.DataSource = new BindingSource(objAvailableMeasurementDevices, null);

                // Rebinds a freshly sorted copy that includes the added device. Its state is set
                // only after this, so the device is sorted here by its state before the change.
                this.grdKnownMeasurementDevices.DataSource = new BindingSource(
                    objKnownMeasurementDevices.OrderBy(p => p.DeviceStates)
                                            .ThenBy(p => p.Name)
                                            .ToList(),
                null);
                // The device is marked active only after the known grid was bound; the new state
                // text then counts for sorting from the next rebind on.
                measurementDevice.DeviceStates = Translation.txt_active;
                // Saves the added device to the known-devices file.
                objMeasurementDeviceManager.WriteXml(objMeasurementDeviceManager.KnownDevicesFileName, measurementDevice);

                // Focus our own grid (to finish legacy behaviour in cell edit for known device grid : it terminates the edition of the cell
                // for which the combobox was edited.
                this.grdAvailableMeasurementDevices.Focus();

            }
            // Reached on every click, including clicks outside the Select column.
            CTrace.TraceEndMethod();
        }//grdAvailableMeasurementDevices_CellClick
        /// <summary>
        /// Paint event handler for list of known instruments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdKnownMeasurementDevices_Paint(object sender, PaintEventArgs e)
        {
            //----------------------------
            // Grid is empty draw additional
            // information
            //----------------------------
            this.DrawEmptyGridInfo(e, this.grdKnownMeasurementDevices);
        }//grdKnownMeasurementDevices_Paint
        /// <summary>
        /// Grid Click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdKnownMeasurementDevices_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Pairs with TraceEndMethod at the end of this handler.
            CTrace.TraceStartMethod(e);

            // Only the Delete button column removes a device.
            if (e.ColumnIndex == colDeleteKnown.Index)
            {
                // Only Delete-column clicks get here. The bound item is the same instance that
                // sits in objKnownMeasurementDevices, so the Remove below finds it.
                CMeasurementDevice measurementDevice = (CMeasurementDevice)grdKnownMeasurementDevices.Rows[e.RowIndex].DataBoundItem;

                // Only the working list changes here. The static known list in the manager is not
                // touched by this line.
                objKnownMeasurementDevices.Remove(measurementDevice);

                // Rebinds a new sorted copy, without the deleted device.
                this.grdKnownMeasurementDevices.DataSource = new BindingSource(
                    objKnownMeasurementDevices.OrderBy(p => p.DeviceStates)
                                            .ThenBy(p => p.Name)
                                            .ToList(),
                null);

                // when we delete an active device, it might be visible in the list
                // of known device, so we add it in the list of available devices
                // (else we would have to disconnect, reconnect usb / serial / wylerbus to have
                // it listed in the available list)
                if (measurementDevice.DeviceStates == Translation.txt_active)
                {
                    // Only a device whose state text equals the translated active text is moved
                    // back, so it can be selected again without re-plugging it. It is appended
                    // without sorting.
                    objAvailableMeasurementDevices.Add(measurementDevice);
                    // The available grid is rebound only when a device was put back.
                    this.grdAvailableMeasurementDevices.DataSource = new BindingSource(objAvailableMeasurementDevices, null);
                }

                // Removes the device from the known-devices file.
                objMeasurementDeviceManager.DeleteXmlNode(objMeasurementDeviceManager.KnownDevicesFileName, measurementDevice);

                // Focus our own grid (to finish legacy behaviour in cell edit for known device grid : it terminates the edition of the cell
                // for which the combobox was edited.
                this.grdKnownMeasurementDevices.Focus();
            }
            // Reached on every click, including clicks outside the Delete column.
            CTrace.TraceEndMethod();
        }//grdKnownMeasurementDevices_CellClick

        /// <summary>
        /// Update Configuration Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdUpdateSerialPorts_Click(object sender, EventArgs e)
        {
            // Reloads interfaces and re-checks saved ports. It does not save the current checks
            // first, unlike the F5 path.
            UpdateConfiguration();
        }//cmdUpdateSerialPorts_Click

        /// <summary>
        /// Size Changed event handler
        /// Used for invalidation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdAvailableMeasurementDevices_SizeChanged(object sender, EventArgs e)
        {
            //--------------------------------------
            // Invalidate and force repaint
            //--------------------------------------
            grdAvailableMeasurementDevices.Invalidate();
        }//grdAvailableMeasurementDevices_SizeChanged
        /// <summary>
        /// Size Changed event handler
        /// Used for invalidation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdKnownMeasurementDevices_SizeChanged(object sender, EventArgs e)
        {
            //--------------------------------------
            // Invalidate and force repaint
            //--------------------------------------
            grdKnownMeasurementDevices.Invalidate();
        }//grdKnownMeasurementDevices_SizeChanged
        /// <summary>
        /// Help topic for the device manager
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file's index at the given keyword; the ENTER sent next is meant to
            // confirm the index choice.
            Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.Index, "CALSARIA");
            // SendKeys sends ENTER to whichever window is active at that moment, which is expected
            // to be the help viewer opened by ShowHelp.
            SendKeys.Send("{ENTER}");
        }//cmdHelp_Click
        #endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when there is one, then lets the base
            // form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose

        /// <summary>
        /// Form for selecting Calsaria measurement devices attached
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementDeviceManager));
            this.grdAvailableMeasurementDevices = new System.Windows.Forms.DataGridView();
            this.colImageAvailable = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNameAvailable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDeviceTypeAvailable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSelectAvailable = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cmdFullScan = new System.Windows.Forms.Button();
            this.lstSerialPorts = new Calsaria.WyBus.Controls.WyBusInterfaceCheckedListBox();
            this.lblSerialPorts = new System.Windows.Forms.Label();
            this.lblAvailableDevices = new System.Windows.Forms.Label();
            this.grdKnownMeasurementDevices = new System.Windows.Forms.DataGridView();
            this.colImageKnown = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNameKnown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDeviceTypeKnown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDeviceStatesKnown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDeleteKnown = new System.Windows.Forms.DataGridViewButtonColumn();
            this.lblMyDevices = new System.Windows.Forms.Label();
            this.cmdScanKnownDevices = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.tableLayoutPanelDeviceManagement = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSerialPorts = new System.Windows.Forms.Panel();
            this.tableLayoutPanelPorts = new System.Windows.Forms.TableLayoutPanel();
            this.pnlDevices = new System.Windows.Forms.Panel();
            this.tableLayoutPanelDeviceSelection = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelDevices = new System.Windows.Forms.TableLayoutPanel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmdHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAvailableMeasurementDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdKnownMeasurementDevices)).BeginInit();
            this.tableLayoutPanelDeviceManagement.SuspendLayout();
            this.pnlSerialPorts.SuspendLayout();
            this.tableLayoutPanelPorts.SuspendLayout();
            this.pnlDevices.SuspendLayout();
            this.tableLayoutPanelDeviceSelection.SuspendLayout();
            this.tableLayoutPanelDevices.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // grdAvailableMeasurementDevices
            // 
            this.grdAvailableMeasurementDevices.AllowUserToAddRows = false;
            this.grdAvailableMeasurementDevices.AllowUserToDeleteRows = false;
            this.grdAvailableMeasurementDevices.AllowUserToResizeColumns = false;
            this.grdAvailableMeasurementDevices.AllowUserToResizeRows = false;
            this.grdAvailableMeasurementDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdAvailableMeasurementDevices.ColumnHeadersVisible = false;
            this.grdAvailableMeasurementDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colImageAvailable,
            this.colNameAvailable,
            this.colDeviceTypeAvailable,
            this.colSelectAvailable});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdAvailableMeasurementDevices.DefaultCellStyle = dataGridViewCellStyle1;
            this.grdAvailableMeasurementDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAvailableMeasurementDevices.Location = new System.Drawing.Point(4, 67);
            this.grdAvailableMeasurementDevices.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdAvailableMeasurementDevices.MultiSelect = false;
            this.grdAvailableMeasurementDevices.Name = "grdAvailableMeasurementDevices";
            this.grdAvailableMeasurementDevices.RowHeadersVisible = false;
            this.grdAvailableMeasurementDevices.RowTemplate.Height = 40;
            this.grdAvailableMeasurementDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdAvailableMeasurementDevices.Size = new System.Drawing.Size(724, 505);
            this.grdAvailableMeasurementDevices.TabIndex = 3;
            this.grdAvailableMeasurementDevices.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdAvailableMeasurementDevices_CellClick);
            this.grdAvailableMeasurementDevices.SizeChanged += new System.EventHandler(this.grdAvailableMeasurementDevices_SizeChanged);
            this.grdAvailableMeasurementDevices.Paint += new System.Windows.Forms.PaintEventHandler(this.grdAvailableMeasurementDevices_Paint);
            // 
            // colImageAvailable
            // 
            this.colImageAvailable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colImageAvailable.DataPropertyName = "DeviceImage";
            this.colImageAvailable.HeaderText = "Image";
            this.colImageAvailable.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colImageAvailable.MinimumWidth = 40;
            this.colImageAvailable.Name = "colImageAvailable";
            this.colImageAvailable.ReadOnly = true;
            // 
            // colNameAvailable
            // 
            this.colNameAvailable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNameAvailable.DataPropertyName = "Name";
            this.colNameAvailable.HeaderText = "Name";
            this.colNameAvailable.MinimumWidth = 70;
            this.colNameAvailable.Name = "colNameAvailable";
            this.colNameAvailable.ReadOnly = true;
            // 
            // colDeviceTypeAvailable
            // 
            this.colDeviceTypeAvailable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDeviceTypeAvailable.DataPropertyName = "DeviceTypeName";
            this.colDeviceTypeAvailable.HeaderText = "Device Type";
            this.colDeviceTypeAvailable.MinimumWidth = 50;
            this.colDeviceTypeAvailable.Name = "colDeviceTypeAvailable";
            this.colDeviceTypeAvailable.ReadOnly = true;
            // 
            // colSelectAvailable
            // 
            this.colSelectAvailable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSelectAvailable.HeaderText = "Select";
            this.colSelectAvailable.MinimumWidth = 80;
            this.colSelectAvailable.Name = "colSelectAvailable";
            this.colSelectAvailable.ReadOnly = true;
            this.colSelectAvailable.Text = "Select";
            this.colSelectAvailable.UseColumnTextForButtonValue = true;
            // 
            // cmdFullScan
            // 
            this.cmdFullScan.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_refresh_24x24;
            this.cmdFullScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdFullScan.Location = new System.Drawing.Point(4, 5);
            this.cmdFullScan.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdFullScan.Name = "cmdFullScan";
            this.cmdFullScan.Size = new System.Drawing.Size(358, 58);
            this.cmdFullScan.TabIndex = 2;
            this.cmdFullScan.Text = "Full Scan";
            this.cmdFullScan.UseVisualStyleBackColor = true;
            this.cmdFullScan.Click += new System.EventHandler(this.cmdFullScan_Click);
            // 
            // lstSerialPorts
            // 
            this.lstSerialPorts.CheckOnClick = true;
            this.lstSerialPorts.ColumnWidth = 1800;
            this.lstSerialPorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSerialPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstSerialPorts.FormattingEnabled = true;
            this.lstSerialPorts.Location = new System.Drawing.Point(4, 97);
            this.lstSerialPorts.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lstSerialPorts.Name = "lstSerialPorts";
            this.lstSerialPorts.Size = new System.Drawing.Size(1464, 205);
            this.lstSerialPorts.TabIndex = 4;
            this.lstSerialPorts.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstSerialPorts_ItemCheck);
            // 
            // lblSerialPorts
            // 
            this.lblSerialPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialPorts.Location = new System.Drawing.Point(4, 31);
            this.lblSerialPorts.Margin = new System.Windows.Forms.Padding(4, 31, 4, 0);
            this.lblSerialPorts.Name = "lblSerialPorts";
            this.lblSerialPorts.Size = new System.Drawing.Size(459, 61);
            this.lblSerialPorts.TabIndex = 6;
            this.lblSerialPorts.Text = "Serial Ports";
            this.lblSerialPorts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAvailableDevices
            // 
            this.lblAvailableDevices.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAvailableDevices.Location = new System.Drawing.Point(4, 15);
            this.lblAvailableDevices.Margin = new System.Windows.Forms.Padding(4, 15, 4, 0);
            this.lblAvailableDevices.Name = "lblAvailableDevices";
            this.lblAvailableDevices.Size = new System.Drawing.Size(294, 45);
            this.lblAvailableDevices.TabIndex = 7;
            this.lblAvailableDevices.Text = "Available Devices";
            this.lblAvailableDevices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdKnownMeasurementDevices
            // 
            this.grdKnownMeasurementDevices.AllowUserToAddRows = false;
            this.grdKnownMeasurementDevices.AllowUserToDeleteRows = false;
            this.grdKnownMeasurementDevices.AllowUserToResizeColumns = false;
            this.grdKnownMeasurementDevices.AllowUserToResizeRows = false;
            this.grdKnownMeasurementDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdKnownMeasurementDevices.ColumnHeadersVisible = false;
            this.grdKnownMeasurementDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colImageKnown,
            this.colNameKnown,
            this.colDeviceTypeKnown,
            this.colDeviceStatesKnown,
            this.colDeleteKnown});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdKnownMeasurementDevices.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdKnownMeasurementDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdKnownMeasurementDevices.Location = new System.Drawing.Point(736, 67);
            this.grdKnownMeasurementDevices.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdKnownMeasurementDevices.MultiSelect = false;
            this.grdKnownMeasurementDevices.Name = "grdKnownMeasurementDevices";
            this.grdKnownMeasurementDevices.RowHeadersVisible = false;
            this.grdKnownMeasurementDevices.RowTemplate.Height = 40;
            this.grdKnownMeasurementDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdKnownMeasurementDevices.Size = new System.Drawing.Size(724, 505);
            this.grdKnownMeasurementDevices.TabIndex = 8;
            this.grdKnownMeasurementDevices.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdKnownMeasurementDevices_CellClick);
            this.grdKnownMeasurementDevices.SizeChanged += new System.EventHandler(this.grdKnownMeasurementDevices_SizeChanged);
            this.grdKnownMeasurementDevices.Paint += new System.Windows.Forms.PaintEventHandler(this.grdKnownMeasurementDevices_Paint);
            // 
            // colImageKnown
            // 
            this.colImageKnown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colImageKnown.DataPropertyName = "DeviceImage";
            this.colImageKnown.HeaderText = "Image";
            this.colImageKnown.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colImageKnown.MinimumWidth = 40;
            this.colImageKnown.Name = "colImageKnown";
            this.colImageKnown.ReadOnly = true;
            // 
            // colNameKnown
            // 
            this.colNameKnown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNameKnown.DataPropertyName = "Name";
            this.colNameKnown.HeaderText = "Name";
            this.colNameKnown.MinimumWidth = 70;
            this.colNameKnown.Name = "colNameKnown";
            this.colNameKnown.ReadOnly = true;
            // 
            // colDeviceTypeKnown
            // 
            this.colDeviceTypeKnown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDeviceTypeKnown.DataPropertyName = "DeviceTypeName";
            this.colDeviceTypeKnown.HeaderText = "Device Type";
            this.colDeviceTypeKnown.MinimumWidth = 50;
            this.colDeviceTypeKnown.Name = "colDeviceTypeKnown";
            this.colDeviceTypeKnown.ReadOnly = true;
            // 
            // colDeviceStatesKnown
            // 
            this.colDeviceStatesKnown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDeviceStatesKnown.DataPropertyName = "DeviceStates";
            this.colDeviceStatesKnown.HeaderText = "Device States";
            this.colDeviceStatesKnown.MinimumWidth = 100;
            this.colDeviceStatesKnown.Name = "colDeviceStatesKnown";
            this.colDeviceStatesKnown.ReadOnly = true;
            // 
            // colDeleteKnown
            // 
            this.colDeleteKnown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDeleteKnown.HeaderText = "Delete";
            this.colDeleteKnown.MinimumWidth = 80;
            this.colDeleteKnown.Name = "colDeleteKnown";
            this.colDeleteKnown.ReadOnly = true;
            this.colDeleteKnown.Text = "Delete";
            this.colDeleteKnown.UseColumnTextForButtonValue = true;
            // 
            // lblMyDevices
            // 
            this.lblMyDevices.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMyDevices.Location = new System.Drawing.Point(736, 15);
            this.lblMyDevices.Margin = new System.Windows.Forms.Padding(4, 15, 4, 0);
            this.lblMyDevices.Name = "lblMyDevices";
            this.lblMyDevices.Size = new System.Drawing.Size(294, 45);
            this.lblMyDevices.TabIndex = 10;
            this.lblMyDevices.Text = "My Devices";
            this.lblMyDevices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdScanKnownDevices
            // 
            this.cmdScanKnownDevices.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdScanKnownDevices.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_refresh_24x24;
            this.cmdScanKnownDevices.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdScanKnownDevices.Location = new System.Drawing.Point(736, 5);
            this.cmdScanKnownDevices.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdScanKnownDevices.Name = "cmdScanKnownDevices";
            this.cmdScanKnownDevices.Size = new System.Drawing.Size(358, 62);
            this.cmdScanKnownDevices.TabIndex = 11;
            this.cmdScanKnownDevices.Text = "Scan Known Devices";
            this.cmdScanKnownDevices.UseVisualStyleBackColor = true;
            this.cmdScanKnownDevices.Click += new System.EventHandler(this.cmdScanKnownDevices_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdClose.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_dialog_cancel_24x24;
            this.cmdClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdClose.Location = new System.Drawing.Point(1140, 5);
            this.cmdClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(320, 62);
            this.cmdClose.TabIndex = 1;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // tableLayoutPanelDeviceManagement
            // 
            this.tableLayoutPanelDeviceManagement.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelDeviceManagement.ColumnCount = 1;
            this.tableLayoutPanelDeviceManagement.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDeviceManagement.Controls.Add(this.pnlSerialPorts, 0, 0);
            this.tableLayoutPanelDeviceManagement.Controls.Add(this.pnlDevices, 0, 1);
            this.tableLayoutPanelDeviceManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDeviceManagement.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDeviceManagement.Name = "tableLayoutPanelDeviceManagement";
            this.tableLayoutPanelDeviceManagement.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tableLayoutPanelDeviceManagement.RowCount = 2;
            this.tableLayoutPanelDeviceManagement.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelDeviceManagement.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelDeviceManagement.Size = new System.Drawing.Size(1478, 1044);
            this.tableLayoutPanelDeviceManagement.TabIndex = 13;
            // 
            // pnlSerialPorts
            // 
            this.pnlSerialPorts.Controls.Add(this.tableLayoutPanelPorts);
            this.pnlSerialPorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSerialPorts.Location = new System.Drawing.Point(3, 3);
            this.pnlSerialPorts.Name = "pnlSerialPorts";
            this.pnlSerialPorts.Size = new System.Drawing.Size(1472, 307);
            this.pnlSerialPorts.TabIndex = 0;
            // 
            // tableLayoutPanelPorts
            // 
            this.tableLayoutPanelPorts.ColumnCount = 1;
            this.tableLayoutPanelPorts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPorts.Controls.Add(this.lblSerialPorts, 0, 0);
            this.tableLayoutPanelPorts.Controls.Add(this.lstSerialPorts, 0, 1);
            this.tableLayoutPanelPorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPorts.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelPorts.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanelPorts.Name = "tableLayoutPanelPorts";
            this.tableLayoutPanelPorts.RowCount = 2;
            this.tableLayoutPanelPorts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelPorts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPorts.Size = new System.Drawing.Size(1472, 307);
            this.tableLayoutPanelPorts.TabIndex = 13;
            // 
            // pnlDevices
            // 
            this.pnlDevices.Controls.Add(this.tableLayoutPanelDeviceSelection);
            this.pnlDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDevices.Location = new System.Drawing.Point(3, 316);
            this.pnlDevices.Name = "pnlDevices";
            this.pnlDevices.Size = new System.Drawing.Size(1472, 725);
            this.pnlDevices.TabIndex = 1;
            // 
            // tableLayoutPanelDeviceSelection
            // 
            this.tableLayoutPanelDeviceSelection.ColumnCount = 1;
            this.tableLayoutPanelDeviceSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDeviceSelection.Controls.Add(this.tableLayoutPanelDevices, 0, 0);
            this.tableLayoutPanelDeviceSelection.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanelDeviceSelection.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanelDeviceSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDeviceSelection.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDeviceSelection.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanelDeviceSelection.Name = "tableLayoutPanelDeviceSelection";
            this.tableLayoutPanelDeviceSelection.RowCount = 3;
            this.tableLayoutPanelDeviceSelection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDeviceSelection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanelDeviceSelection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelDeviceSelection.Size = new System.Drawing.Size(1472, 725);
            this.tableLayoutPanelDeviceSelection.TabIndex = 13;
            // 
            // tableLayoutPanelDevices
            // 
            this.tableLayoutPanelDevices.ColumnCount = 2;
            this.tableLayoutPanelDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelDevices.Controls.Add(this.lblAvailableDevices, 0, 0);
            this.tableLayoutPanelDevices.Controls.Add(this.grdKnownMeasurementDevices, 1, 1);
            this.tableLayoutPanelDevices.Controls.Add(this.lblMyDevices, 1, 0);
            this.tableLayoutPanelDevices.Controls.Add(this.grdAvailableMeasurementDevices, 0, 1);
            this.tableLayoutPanelDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDevices.Location = new System.Drawing.Point(4, 5);
            this.tableLayoutPanelDevices.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanelDevices.Name = "tableLayoutPanelDevices";
            this.tableLayoutPanelDevices.RowCount = 2;
            this.tableLayoutPanelDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanelDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanelDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanelDevices.Size = new System.Drawing.Size(1464, 577);
            this.tableLayoutPanelDevices.TabIndex = 12;
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Location = new System.Drawing.Point(4, 602);
            this.progressBar.Margin = new System.Windows.Forms.Padding(4, 15, 4, 5);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(1464, 26);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.cmdFullScan, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdClose, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdScanKnownDevices, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdHelp, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 648);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 15, 4, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1464, 72);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // cmdHelp
            // 
            this.helpProvider.SetHelpNavigator(this.cmdHelp, System.Windows.Forms.HelpNavigator.Index);
            this.cmdHelp.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_help_24;
            this.cmdHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdHelp.Location = new System.Drawing.Point(370, 5);
            this.cmdHelp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdHelp.Name = "cmdHelp";
            this.helpProvider.SetShowHelp(this.cmdHelp, true);
            this.cmdHelp.Size = new System.Drawing.Size(358, 62);
            this.cmdHelp.TabIndex = 12;
            this.cmdHelp.Text = "Help - No Measurement Devices found";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // FMeasurementDeviceManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1478, 1044);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanelDeviceManagement);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.Name = "FMeasurementDeviceManager";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Device Management";
            this.Load += new System.EventHandler(this.FMeasurementDeviceSelector_Load);
            this.Shown += new System.EventHandler(this.FMeasurementDeviceSelector_Shown);
            this.Controls.SetChildIndex(this.tableLayoutPanelDeviceManagement, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAvailableMeasurementDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdKnownMeasurementDevices)).EndInit();
            this.tableLayoutPanelDeviceManagement.ResumeLayout(false);
            this.pnlSerialPorts.ResumeLayout(false);
            this.tableLayoutPanelPorts.ResumeLayout(false);
            this.pnlDevices.ResumeLayout(false);
            this.tableLayoutPanelDeviceSelection.ResumeLayout(false);
            this.tableLayoutPanelDevices.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }//InitializeComponent

        /// <summary>
        /// Data source is set in code. Its Paint handler draws the empty-state message and its
        /// CellClick handles Select.
        /// </summary>
        private System.Windows.Forms.DataGridView grdAvailableMeasurementDevices;
        private System.Windows.Forms.Button cmdFullScan;
        private System.Windows.Forms.Label lblSerialPorts;
        private System.Windows.Forms.Label lblAvailableDevices;
        /// <summary>
        /// A checked list whose items are bus interfaces. SaveConfiguration casts each checked item
        /// to WyBusInterface, and GetItemIndex matches saved URLs against the item text.
        /// </summary>
        private Calsaria.WyBus.Controls.WyBusInterfaceCheckedListBox lstSerialPorts;
        /// <summary>
        /// Data source is a sorted copy of the known list. CellClick on the Delete column removes a
        /// device.
        /// </summary>
        private System.Windows.Forms.DataGridView grdKnownMeasurementDevices;
        private System.Windows.Forms.Label lblMyDevices;
        /// <summary>
        /// Starts a known-only scan, or cancels a running one while it shows the cancel label.
        /// </summary>
        private System.Windows.Forms.Button cmdScanKnownDevices;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDeviceManagement;
        private System.Windows.Forms.Panel pnlSerialPorts;
        private System.Windows.Forms.Panel pnlDevices;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPorts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDeviceSelection;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDevices;
        /// <summary>
        /// Holds the four bottom buttons, one per 25% column, with Close in the last column.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridViewImageColumn colImageAvailable;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNameAvailable;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDeviceTypeAvailable;
        /// <summary>
        /// Its Index tells Select clicks apart from clicks on other cells in the available grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn colSelectAvailable;
        /// <summary>
        /// Shown only while scanning or refreshing. It is continuous for full scans and a marquee
        /// for known-only scans and cancels.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// Its text is also used as a no-devices hint after a scan or cancel.
        /// </summary>
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.DataGridViewImageColumn colImageKnown;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNameKnown;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDeviceTypeKnown;
        /// <summary>
        /// Bound to DeviceStates, the first sort key for the known grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colDeviceStatesKnown;
        /// <summary>
        /// Its Index tells Delete clicks apart from clicks on other cells in the known grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn colDeleteKnown;
        #endregion

    }//FMeasurementDeviceSelector
}//Calsaria.Mts.Measurement
