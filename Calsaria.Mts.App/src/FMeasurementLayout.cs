/*
 * Lets the user lay out a measurement's figures before measuring. A single-figure view and a
 * whole-measurement view share one split panel, next to a property grid and a row of add-figure
 * buttons. Menu, layout, grid, measurement and licence events each go to a private On... method,
 * which changes the measurement and then redraws. The constructor builds the controls, clears this
 * form's handlers on the measurement and wires the menu. OnLoad, run from the Load event, binds
 * the measurement to the views and attaches measurement and device handlers; FormClosed detaches
 * them. Starting a measurement selects devices, writes every figure's parameters to
 * measurement_figures, and then opens the processing form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Calsaria.Support;
using Calsaria.Support.Units;

using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;

using Calsaria.Mts.App.Properties;

namespace Calsaria.Mts.App
{

    public partial class FMeasurementLayout : FormMtsApp
    {

        #region Constructor

        /// <summary>
        /// Set to true by SplitterMoving and cleared only after SaveSplitDistanceToConfig has
        /// written a new distance. SplitterMoved events that arrive while it is false, such as
        /// those raised when SetSplitterDistance assigns SplitterDistance in code, are therefore
        /// not saved.
        /// </summary>
        private bool blnIsSplitterMoving = false;

        /// <summary>
        /// InitializeComponent has to run first, because DettachEvents and InitControls and the
        /// lines below use controls it creates. The base constructor receives the measurement; the
        /// objMeasurement member used throughout this class is what the later lines read.
        /// </summary>
        public FMeasurementLayout(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            this.InitializeComponent();
            // Asks the measurement and its device manager to drop handlers registered for this
            // form. OnLoad later calls AttachEvents, so this step keeps the form from ending up
            // with a second set of handlers.
            this.DettachEvents();
            this.InitControls();

            // Makes this form the measurement's parent form. StartMeasurement sets it back to this
            // form when a started run does not lead to measuring.
            objMeasurement.ParentForm = this;

            // The proposal button is hidden for Cylinder, Hemisphere, Grid and Angle figures.
            // OnFocusedFigureChanged applies the same rule each time the focus moves, so both
            // places must be changed together.
            if (objMeasurement.SelectedFigure.FigureType == enmFigureType.Cylinder ||
                objMeasurement.SelectedFigure.FigureType == enmFigureType.Hemisphere ||
                objMeasurement.SelectedFigure.FigureType == enmFigureType.Grid ||
                objMeasurement.SelectedFigure.FigureType == enmFigureType.Angle
                )
            {
                this.mnuLayout.cmdMeasurementProposal.Visibility = System.Windows.Visibility.Collapsed;
            }

            // cmdAddLine starts disabled (Enabled is false in InitializeComponent). A
            // remeasurement enables it here; otherwise only OnFigurePropertyChanged or
            // OnFigureCreated enable it, once the figure has child figures.
            if (objMeasurement.IsRemeasuring) cmdAddLine.Enabled = true;
            this.mnuLayout.Measurement = objMeasurement;
            // Enabled only when a figure is selected and offers a proposal. The null check must
            // come first, because HasFigureProposal is read from SelectedFigure.
            this.mnuLayout.cmdMeasurementProposal.IsEnabled = objMeasurement.SelectedFigure != null && objMeasurement.SelectedFigure.HasFigureProposal;
            // InitControls has already set this button from LicencedFeatures.Contains. This
            // assignment runs later, so IsFeatureSet decides the final state.
            this.mnuLayout.cmdAddFigure.IsEnabled = Program.lic.IsFeatureSet(enmFigureAndFunctionGroups.MultibleMeasurementFigures);

            // Events

            CSubFiguresTypeEditor.PropertyValueChanged += new Calsaria.Mts.Measurement.PropertyValueChangedEventHandler(CSubFiguresTypeEditor_PropertyValueChanged);
            // FSubFigures and CSubFiguresTypeEditor raise their PropertyValueChanged through
            // static events, and both feed the same handler. That handler works on the figure
            // currently shown in fpgFigure, not on the sender.
            FSubFigures.PropertyValueChanged += new Calsaria.Mts.Measurement.PropertyValueChangedEventHandler(CSubFiguresTypeEditor_PropertyValueChanged);
            this.mnuLayout.SaveMeasurementButtonClicked += new EventHandler(mnuLayout_SaveMeasurementButtonClicked);
            this.mnuLayout.SaveMeasurementAsTemplateButtonClicked += new EventHandler(mnuLayout_SaveMeasurementAsTemplateButtonClicked);
            this.mnuLayout.AddFigureButtonClicked += new EventHandler(mnuLayout_AddFigureButtonClicked);
            this.mnuLayout.MeasurementDescriptionButtonClicked += new EventHandler(mnuLayout_MeasurementDescriptionButtonClicked);
            this.mnuLayout.MeasurementProposalButtonClicked += new EventHandler(mnuLayout_MeasurementProposalButtonClicked);
            this.mnuLayout.StartMeasurementButtonClicked += new EventHandler(mnuLayout_StartMeasurementButtonClicked);
            this.mnuLayout.CloseButtonClicked += new EventHandler(mnuLayout_CloseButtonClicked);
            this.mnuLayout.DeleteAndCloseButtonClicked += new EventHandler(mnuResult_DeleteAndCloseButtonClicked);
            this.mnuLayout.ShowGridLinesChecked += new EventHandler(mnuLayout_ShowGridLinesChecked);
            this.mnuLayout.ShowGridLinesUnchecked += new EventHandler(mnuLayout_ShowGridLinesUnchecked);
            this.mnuLayout.ShowAxisLabelsChecked += new EventHandler(mnuLayout_ShowAxisLabelsChecked);
            this.mnuLayout.ShowAxisLabelsUnchecked += new EventHandler(mnuLayout_ShowAxisLabelsUnchecked);
            this.mnuLayout.LayoutVisibilityChanged += new LayoutVisibilityChangedHandler(mnuLayout_LayoutVisibilityChanged);
            this.mnuLayout.MergeFiguresClicked += new EventHandler(mnuLayout_MergeFiguresClicked);
            this.mnuLayout.AddAssessmentClicked += new EventHandler(mnuLayout_AddAssessmentClicked);
            this.mnuLayout.AddLinkMeasurementClicked += new EventHandler(mnuLayout_AddLinkMeasurementClicked);
            this.mnuLayout.LengthUnitChanged += new EventHandler(mnuLayout_LengthUnitChanged);
            this.mnuLayout.LengthUnitFormatChanged += new EventHandler(mnuLayout_LengthUnitFormatChanged);
            this.mnuLayout.HelpButtonClicked += new EventHandler(mnuLayout_HelpButtonClicked);
            // Puts keyboard focus in the property grid. OnLoad does the same again once the grid
            // has a selected object.
            fpgFigure.Focus();
           
            // Füge die Layouts und PropertyGrid der Anwendung hinzu
            sptFiguresAndProperties.Dock = DockStyle.Fill;

            // With Dock Fill, the control at the front of the z-order is docked last. BringToFront
            // therefore lets the split container take only the space that the top-docked menu host
            // leaves free.
            sptFiguresAndProperties.BringToFront();

            // These are static fields shared by every form instance, so the grid proposal editor
            // always works with the form built most recently and with that form's two layout
            // views.
            CGridProposalTypeEditor.MeasurementLayout = this;
            CGridProposalTypeEditor.FigureLayout2D = objFigureLayout;
            CGridProposalTypeEditor.MeasurementLayout2D = objMeasurementLayout;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets up the form after InitializeComponent. The title built from the product name and
        /// version replaces the text set in InitializeComponent, and both view backgrounds come
        /// from the measurement layout configuration.
        /// </summary>
        private void InitControls()
        {
            Text = Application.ProductName + " " + Application.ProductVersion + " (Layout)";

            objMeasurementLayout.BackColor = Calsaria.Mts.Measurement.Config.MeasurementLayout.MeasurementLayoutBackColor;
            objFigureLayout.BackColor = Calsaria.Mts.Measurement.Config.MeasurementLayout.FigureLayoutBackColor;

            // The link-measurement button starts enabled. OnFigureAdded and FigureLinkingCompleted
            // switch it on and off later.
            mnuLayout.cmdAddLinkMeasurement.IsEnabled = true;
            mnuLayout.cmdAddFigure.IsEnabled = Program.lic.LicencedFeatures.Contains(enmFigureAndFunctionGroups.MultibleMeasurementFigures);
        }

        /// <summary>
        /// Subscribes to device-search completion, repaint requests and figure add and remove on
        /// the measurement. It is called only from OnLoad; DettachEvents is the matching step that
        /// removes these handlers.
        /// </summary>
        private void AttachEvents()
        {
            objMeasurement.DeviceManager.SearchingDevicesCompleted += new SearchingDevicesCompletedHandler(objDeviceManager_SearchingDevicesCompleted);
            objMeasurement.RepaintLayoutControls += new EventHandler(objMeasurement_RepaintLayoutControls);
            objMeasurement.FigureAdded += new FigureEventHandler(objMeasurement_FigureAdded);
            objMeasurement.FigureRemoved += new FigureEventHandler(objMeasurement_FigureRemoved);
        }

        /// <summary>
        /// Called from the constructor, from FormClosed and from CancelMeasurement, and wrapped in
        /// trace start and end calls. It passes this form so that the measurement and the device
        /// manager can drop the handlers that belong to it.
        /// </summary>
        private void DettachEvents()
        {
            CTrace.TraceStartMethod();
            objMeasurement.DeviceManager.DettachEvents(this);
            objMeasurement.DetachEvents(this);
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Replaces the view titles set in InitializeComponent with translated texts.
        /// </summary>
        public override void Translate()
        {
            objFigureLayout.Title = Translation.txt_single_view;
            objMeasurementLayout.Title = Translation.txt_general_overview;
        }

        /// <summary>
        /// Opens the figure selector as a modal dialog and adds whatever figures it reports as
        /// selected. A completed measurement cannot take new figures, so the method returns at once
        /// in that case.
        /// </summary>
        private void AddMeasurementFigure()
        {
            if (objMeasurement.IsCompleted) return;
            FMeasurementFigureSelector frmMeasurementFigureSelector = new FMeasurementFigureSelector(objMeasurement);
            frmMeasurementFigureSelector.ShowDialog(this);
            // Reads SelectedFigures after ShowDialog returns, whatever the dialog result was. The
            // selector is then closed, disposed and released, and the form is redrawn.
            objMeasurement.Figures.AddRange(frmMeasurementFigureSelector.SelectedFigures);
            frmMeasurementFigureSelector.Close(); frmMeasurementFigureSelector.Dispose(); frmMeasurementFigureSelector = null;
            Refresh();
        }

        /// <summary>
        /// Shows the description dialog modally for the current measurement, passing false as its
        /// second argument, and disposes it once it closes.
        /// </summary>
        private void ShowMeasurementDescription()
        {
            CTrace.TraceStartMethod();
            FMeasurementDescription frmMeasurementDescription = new FMeasurementDescription(objMeasurement, false);
            frmMeasurementDescription.ShowDialog(this);
            frmMeasurementDescription.Close(); 
            frmMeasurementDescription.Dispose(); 
            frmMeasurementDescription = null;
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Marks which figures take part, checks the parameters, prepares the devices, saves the
        /// figure geometry and hands over to the processing form. Menu and figure view stay
        /// disabled from the parameter check onward, so the user cannot edit while a start is under
        /// way.
        /// </summary>
        private void StartMeasurement()
        {
            // Picks which figures are selected. Take a first figure with three child lines: the
            // parent is deselected and all three children are selected. A figure with no children
            // is selected itself. SelectDevices later uses IsSelected to choose the devices.
            if (objMeasurement.FirstFigure.ChildFigures.Count > 0)
            {
                objMeasurement.FirstFigure.IsSelected = false;
                foreach (CFigure fig in objMeasurement.FirstFigure.ChildFigures)
                    fig.IsSelected = true;
            }
            else
            {
                objMeasurement.FirstFigure.IsSelected = true;
            }


            // When the selected figure is a child, focus moves to its parent so the views show the
            // whole figure.
            if (objMeasurement.SelectedFigure.IsChildFigure) objMeasurement.SelectedFigure.ParentFigure.Focus();

            mnuLayout.IsEnabled = objFigureLayout.Enabled = false;
            //Prüft ob alle Messparameter eingegeben wurden
            if (!objMeasurement.CheckMeasurementParameters())
            {
                // Parameters are missing, so the controls are enabled again and nothing else runs.
                // MeasurementState stays as it was.
                mnuLayout.IsEnabled = objFigureLayout.Enabled = true;
                return;
            }

            objMeasurement.MeasurementState = enmMeasurementState.MeasurementStarted;

            // Device search is cancelled when the first figure is measured by hand or when every
            // one of its figure devices is of type SEXXXM. With two devices that are both SEXXXM,
            // the count 2 equals 2 and the search is cancelled. With no devices at all, 0 equals 0
            // and it is cancelled as well.
            if (objMeasurement.FirstFigure.WayOfMeasurement == enmWayOfMeasurement.ByHand || objMeasurement.FirstFigure.FigureDevices.Where(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.SEXXXM).Count() == objMeasurement.FirstFigure.FigureDevices.Count())
            {
                objMeasurement.DeviceManager.CancelSearchDevices();
            }
            else
            {
                // Otherwise an info window is shown, owned by the active form, and handed to the
                // device manager while it waits for the search to finish. The window is then
                // closed and disposed.
                FInfo frmInfo = new FInfo();
                frmInfo.Show(Form.ActiveForm);
                objMeasurement.DeviceManager.WaitUntilSearchingDevicesFinished(frmInfo);
                frmInfo.Close();
                frmInfo.Dispose();
            }

            //Setzt die Messgeräte für die Figuren
            SelectDevices();

            // Figur in der Datenbank updaten

            UpdateBaseFigure(objMeasurement);

            //Startet Messung
            ShowMeasurementProcessingForm(objMeasurement);

            // IsMeasuring decides what happens next. If the processing form has started measuring,
            // this form closes and disposes itself. Otherwise editing continues: the controls are
            // enabled again and the measurement's ParentForm points back here.
            if (objMeasurement.IsMeasuring)
            {
                Close();
                Dispose();
            }
            else
            {
                mnuLayout.IsEnabled = objFigureLayout.Enabled = true;
                //Das der Messung zugrunde liegende Format wird wieder auf dieses Fenster gesetzt
                objMeasurement.ParentForm = this;
            }
        }

        /// <summary>
        /// Works out which hardware the run needs and passes it to the device manager. First it
        /// gathers the figures, then it refreshes their device objects, then it collects figure
        /// devices without duplicates. Only SE30M, SE50M and SE50MS devices go into the main list,
        /// while display assignments are built from all collected figure devices. Any exception is
        /// traced and shown, and SelectDevices on the device manager is then not called.
        /// </summary>
        private void SelectDevices()
        {
            try
            {
                CTrace.TraceStartMethod();
                List<CFigureDevice> lstFigureDevicesToSelect = new List<CFigureDevice>();
                List<CFigure> lstFigure;

                // When MeasureAllFigures is off, only the selected figure is used; when it is on,
                // every top-level figure is used.
                if (!Calsaria.Mts.Measurement.Config.GeneralSettings.MeasureAllFigures)
                {
                    lstFigure = new List<CFigure>();
                    lstFigure.Add(objMeasurement.SelectedFigure);
                }
                else
                {
                    lstFigure = new List<CFigure>(objMeasurement.Figures);
                }
                // The children are gathered with ToList before AddRange runs, so the list is not
                // changed while it is being read. Only direct children are added: one figure with
                // two children gives a list of three.
                lstFigure.AddRange(lstFigure.SelectMany(f => f.ChildFigures).ToList());
                // Device objects are refreshed before collecting, so the serial number and
                // direction checks below work on the device manager's current instances.
                UpdateFigureMeasurementDevices(lstFigure);
                foreach (CFigure fig in lstFigure)
                {
                    // A figure counts if it is selected, or if all figures are measured, and in
                    // both cases only if it is not measured by hand.
                    if ((fig.IsSelected || Calsaria.Mts.Measurement.Config.GeneralSettings.MeasureAllFigures) && fig.WayOfMeasurement != enmWayOfMeasurement.ByHand)
                    {
                        foreach (CFigureDevice fd in fig.FigureDevices)
                        {
                            if (fd.Device != null)
                            {
                                // A figure device is skipped when the list already has an entry
                                // with the same SerialNumberWithAxis, whose absolute direction
                                // equals this device's direction, and which is not SEXXXM. Because
                                // of the last condition, figure devices of type SEXXXM are never
                                // dropped as duplicates.
                                if (lstFigureDevicesToSelect.Find(sd => sd.Device.SerialNumberWithAxis == fd.Device.SerialNumberWithAxis && sd.DeviceDirection.Abs() == fd.DeviceDirection &&
                                    !(sd.Device.MeasurementDeviceType == enmMeasurementDeviceType.SEXXXM)) == null)
                                    lstFigureDevicesToSelect.Add(fd);
                            }
                        }
                    }
                }
                // SEXXXM devices are left out of the device list, but they stay in
                // lstFigureDevicesToSelect for GetDisplayDevices.
                List<CMeasurementDevice> lstMeasurementDevicesToSelect = lstFigureDevicesToSelect.FindAll(md => !(md.Device.MeasurementDeviceType == enmMeasurementDeviceType.SEXXXM)).Select(md => md.Device).ToList();

                List<CMeasurementDevice> lstDevices = new List<CMeasurementDevice>();

                //Gleiche Geräte (Seriennummer mit Achse) aus Liste lstMeasurementDevicesToSelect löschen
                //Messung besteht aus je einem Ring (4 Messpunkte) an 2 Seiten, mit zwei SE50M an der gleichen Seite Sensoren 
                foreach (CMeasurementDevice md in lstMeasurementDevicesToSelect.GroupBy(md => md.SerialNumberWithAxis).Select(md => md.First()))
                {
                    if (!lstDevices.Exists(dd => dd.SerialNumberWithAxis == md.SerialNumberWithAxis))
                        lstDevices.Add(md);
                }

                // Only the SE30M, SE50M and SE50MS types are passed on as measuring devices.
                lstDevices = lstDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.SE30M || md.MeasurementDeviceType == enmMeasurementDeviceType.SE50M || md.MeasurementDeviceType == enmMeasurementDeviceType.SE50MS);

                List<string> lstDisplayDevices = GetDisplayDevices(lstFigureDevicesToSelect);

                objMeasurement.DeviceManager.SelectDevices(lstDevices, lstDisplayDevices);
                
            }
            catch (Exception exc)
            {
                ErrorEventArguments ea = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Builds one text entry for each assignment of a sensor to a display device. For every
        /// display device it looks at the collected figure devices whose device's parent has that
        /// display's serial number. One such device gives "&lt;display&gt;s=[&lt;device&gt;]".
        /// Otherwise the directions NegativX, PositivY, NegativZ and ZDirectionParallelToX are
        /// checked in that order. A measuring device on its own gets the next single channel
        /// letter, a to d. A measuring device with a non-measuring partner in the same direction
        /// gets a channel pair, "ab" first and "cd" after that. An entry is skipped when an earlier
        /// entry already contains the same bracketed device text.
        /// </summary>
        private List<string> GetDisplayDevices(List<CFigureDevice> lstFigureDevicesToSelect)
        {
            try
            {
                CTrace.TraceStartMethod(lstFigureDevicesToSelect);
                List<string> lstResult = new List<string>();

                foreach (CMeasurementDevice objDisplayDevice in objMeasurement.DeviceManager.DisplayDevices)
                {
                    // Both channel counters start again for each display device. Pairs and singles
                    // advance separately: an X pair takes "ab" and leaves strChannel at "a", so a
                    // later single Y device on the same display still gets "a".
                    string strChannel = "a";
                    string strChannelPair = "ab";
                    
                    // The null filter runs first, so the second lambda never reads SerialNumber
                    // from a missing parent.
                    List<CFigureDevice> lstFD = lstFigureDevicesToSelect.FindAll(md => md.Device.ParentDevice != null).FindAll(md => md.Device.ParentDevice.SerialNumber == objDisplayDevice.SerialNumber);
                   
                    // With exactly one device under the display, the suffix "s" is used and the
                    // direction checks are skipped. For a display "D1" with one device "M1", the
                    // entry is "D1s=[M1]".
                    if (lstFD.Count == 1)
                    {
                        string strDevice = "[" + lstFD.First().Device.SerialNumberWyBus + "]";
                        string strEntry = objDisplayDevice.SerialNumberWyBus + "s=" + strDevice;
                        // Contains matches the text anywhere, so "[M1]" is also found inside a
                        // pair entry "[M1]-[R1]". A device that already appears in a pair is not
                        // listed again on its own.
                        if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                        continue;
                    }
                    
                    // IsMeasurementDevice separates the measuring device in a direction from its
                    // partner. Only the first match of each kind is used.
                    CFigureDevice xp = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.NegativXDirection && fd.IsMeasurementDevice);
                    if (xp != null)
                    {
                        CFigureDevice xpr = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.NegativXDirection && !fd.IsMeasurementDevice);
                        if (xpr == null)
                        {
                            string strDevice = "[" + xp.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannel + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            // The letter advances a, b, c, d and then stays at d, because the last
                            // branch of the ternary returns "d" for both "c" and "d". Two single
                            // devices on "D1", "M1" in X and "M2" in Y, give "D1a=[M1]" and
                            // "D1b=[M2]".
                            strChannel = strChannel == "a" ? "b" : (strChannel == "b" ? "c" : "d");
                        }
                        else
                        {
                            // A pair is written as both bracketed serials joined by a hyphen, for
                            // example "D1ab=[M1]-[R1]".
                            string strDevice = "[" + xp.Device.SerialNumberWyBus + "]-[" + xpr.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannelPair + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            // Every pair after the first on the same display gets "cd", so a third
                            // pair would be labelled "cd" as well.
                            strChannelPair = "cd";
                        }
                    }
                    // The Y direction goes through the same single and pair steps as X.
                    CFigureDevice yp = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.PositivYDirection && fd.IsMeasurementDevice);
                    if (yp != null)
                    {
                        CFigureDevice ypr = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.PositivYDirection && !fd.IsMeasurementDevice);
                        if (ypr == null)
                        {
                            string strDevice = "[" + yp.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannel + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            strChannel = (strChannel == "a" ? "b" : (strChannel == "b" ? "c" : "d"));
                        }
                        else
                        {
                            string strDevice = "[" + yp.Device.SerialNumberWyBus + "]-[" + ypr.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannelPair + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            strChannelPair = "cd";
                        }
                    }
                    // The Z direction goes through the same single and pair steps as X.
                    CFigureDevice zp = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.NegativZDirection && fd.IsMeasurementDevice);
                    if (zp != null)
                    {
                        CFigureDevice zpr = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.NegativZDirection && !fd.IsMeasurementDevice);
                        if (zpr == null)
                        {
                            string strDevice = "[" + zp.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannel + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            strChannel = strChannel == "a" ? "b" : (strChannel == "b" ? "c" : "d");
                        }
                        else
                        {
                            string strDevice = "[" + zp.Device.SerialNumberWyBus + "]-[" + zpr.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannelPair + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            strChannelPair = "cd";
                        }
                    }
                    // Devices in the ZDirectionParallelToX direction are checked last, with the
                    // same rules.
                    CFigureDevice pzp = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.ZDirectionParallelToX && fd.IsMeasurementDevice);
                    if (pzp != null)
                    {
                        CFigureDevice pzpr = lstFD.FirstOrDefault(fd => fd.DeviceDirection.Abs() == enmMeasurementDirection.ZDirectionParallelToX && !fd.IsMeasurementDevice);
                        if (pzpr == null)
                        {
                            string strDevice = "[" + pzp.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannel + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            strChannel = (strChannel == "a" ? "b" : (strChannel == "b" ? "c" : "d"));
                        }
                        else
                        {
                            string strDevice = "[" + pzp.Device.SerialNumberWyBus + "]-[" + pzpr.Device.SerialNumberWyBus + "]";
                            string strEntry = objDisplayDevice.SerialNumberWyBus + strChannelPair + "=" + strDevice;
                            if (lstResult.FirstOrDefault(s => s.Contains(strDevice)) == null) lstResult.Add(strEntry);
                            strChannelPair = "cd";
                        }
                    }
                }
                return lstResult;
            }
            catch (Exception exc)
            {
                ErrorEventArguments ea = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                // On failure the exception is traced and shown, and an empty list is returned, so
                // SelectDevices goes on with no display assignments.
                return new List<string>();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// For each figure that is in scope, every figure device whose serial number and axis are
        /// known to the device manager is pointed at the manager's current device object. SEXXXM
        /// devices and devices the manager does not know keep the object they already had.
        /// </summary>
        private void UpdateFigureMeasurementDevices(List<CFigure> objFigures)
        {
            foreach (CFigure fig in objFigures)
            {
                // This comes down to MeasureAllFigures or IsFocused. Note that it tests focus,
                // while the loop in SelectDevices tests IsSelected.
                if (Calsaria.Mts.Measurement.Config.GeneralSettings.MeasureAllFigures || (!Calsaria.Mts.Measurement.Config.GeneralSettings.MeasureAllFigures && fig.IsFocused))
                {
                    foreach (CFigureDevice fd in fig.FigureDevices)
                    {
                        if (fd.Device != null)
                        {
                            CMeasurementDevice objMd = objMeasurement.DeviceManager.MeasurementDevices.Find(md=> md.SerialNumberWithAxis == fd.Device.SerialNumberWithAxis);
                            if(objMd != null && !(fd.Device.MeasurementDeviceType == enmMeasurementDeviceType.SEXXXM)) fd.SetDevice(objMeasurement.DeviceManager.GetMeasurementDevice(fd.Device.SerialNumberWithAxis));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current geometry of every top-level figure and its children back to
        /// measurement_figures. For each figure it opens a connection, looks up the matching row
        /// id, updates the figure and then each child over that same connection, and closes the
        /// connection. An exception from the lookup ends the loop and is traced and shown.
        /// </summary>
        private void UpdateBaseFigure(CMeasurement measurement)
        {
            try
            {
                CTrace.TraceStartMethod(measurement);

                foreach (CFigure fig in objMeasurement.Figures)
                {
                    fig.OpenConnection();
                    // The BaseFigure enum's integer value goes into the query text. The condition
                    // on id_measurement restricts the lookup to rows that no measurement owns.
                    string strSql = "SELECT id FROM measurement_figures WHERE base_figure_id = " + (int)fig.BaseFigure + " ";
                    strSql += "AND id_measurement IS NULL AND id_measurement IS NULL";
                    // intFigureID is null when the lookup yields no value. In SQL, comparing with
                    // NULL matches no row, so the later update then changes nothing.
                    int? intFigureID = fig.GetScalarInt(strSql);

                    UpdateBaseFigure(fig, intFigureID);

                    foreach (CFigure cf in fig.ChildFigures)
                    {
                        cf.Connection = fig.Connection;
                        UpdateBaseFigure(cf, intFigureID);
                    }
                    fig.CloseConnection();
                }
            }
            catch (Exception exc)
            {
                ErrorEventArguments ea = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Copies about forty figure properties into typed SqlCe parameters and runs a single
        /// UPDATE. A top-level figure is found by id. A child is found by its parent's id plus its
        /// FigureNumber: a child with FigureNumber 2 under parent row 17 updates the row with
        /// id_parent_figure 17 and figure_number 2. Errors are traced and shown here, so the
        /// caller's loop goes on with the next figure.
        /// </summary>
        private void UpdateBaseFigure(CFigure fig, int? intFigureID)
        {
            try
            {
                CTrace.TraceStartMethod(fig, intFigureID);
                System.Data.SqlServerCe.SqlCeParameter paramFigureID = new System.Data.SqlServerCe.SqlCeParameter("@id", System.Data.SqlDbType.Int) { Value = intFigureID };
                System.Data.SqlServerCe.SqlCeParameter paramFigureNumber = new System.Data.SqlServerCe.SqlCeParameter("@figure_number", System.Data.SqlDbType.SmallInt) { Value = fig.FigureNumber };
                // The three location parameters come from ObjectLocation. OnFigureCreated shifts a
                // new child's location before it is written here.
                System.Data.SqlServerCe.SqlCeParameter paramLocationX = new System.Data.SqlServerCe.SqlCeParameter("@location_x", System.Data.SqlDbType.Float) { Value = fig.ObjectLocation.X };
                System.Data.SqlServerCe.SqlCeParameter paramLocationY = new System.Data.SqlServerCe.SqlCeParameter("@location_y", System.Data.SqlDbType.Float) { Value = fig.ObjectLocation.Y };
                System.Data.SqlServerCe.SqlCeParameter paramLocationZ = new System.Data.SqlServerCe.SqlCeParameter("@location_z", System.Data.SqlDbType.Float) { Value = fig.ObjectLocation.Z };
                System.Data.SqlServerCe.SqlCeParameter paramWayOfMeasurement = new System.Data.SqlServerCe.SqlCeParameter("@way_of_measurement", System.Data.SqlDbType.TinyInt) { Value = fig.WayOfMeasurement };
                System.Data.SqlServerCe.SqlCeParameter paramMeasureYaw = new System.Data.SqlServerCe.SqlCeParameter("@measure_yaw", System.Data.SqlDbType.Bit) { Value = fig.MeasureYaw };
                System.Data.SqlServerCe.SqlCeParameter paramJigType = new System.Data.SqlServerCe.SqlCeParameter("@jig_type", System.Data.SqlDbType.TinyInt) { Value = fig.JigType };
                System.Data.SqlServerCe.SqlCeParameter paramAxisMeasurementMode = new System.Data.SqlServerCe.SqlCeParameter("@axis_measurement_mode", System.Data.SqlDbType.TinyInt) { Value = fig.AxisMeasurementMode };
                System.Data.SqlServerCe.SqlCeParameter paramCoordinatePlain = new System.Data.SqlServerCe.SqlCeParameter("@coordinate_plain", System.Data.SqlDbType.TinyInt) { Value = fig.CoordinatePlain };
                System.Data.SqlServerCe.SqlCeParameter paramReferenceLinePosition = new System.Data.SqlServerCe.SqlCeParameter("@reference_line_position", System.Data.SqlDbType.TinyInt) { Value = fig.ReferenceLinePosition };
                System.Data.SqlServerCe.SqlCeParameter paramMeasurementDirection = new System.Data.SqlServerCe.SqlCeParameter("@measurement_direction", System.Data.SqlDbType.TinyInt) { Value = fig.MeasurementDirection };
                System.Data.SqlServerCe.SqlCeParameter paramInclinationDirection = new System.Data.SqlServerCe.SqlCeParameter("@inclination_direction", System.Data.SqlDbType.TinyInt) { Value = fig.InclinationDirection };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountX = new System.Data.SqlServerCe.SqlCeParameter("@step_count_x", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountX };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountXREF = new System.Data.SqlServerCe.SqlCeParameter("@step_count_x_ref", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountXREF };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceX = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_x", System.Data.SqlDbType.Float) { Value = fig.StepDistanceX };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceXREF = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_x_ref", System.Data.SqlDbType.Float) { Value = fig.StepDistanceXREF };
                System.Data.SqlServerCe.SqlCeParameter paramStepDensityX = new System.Data.SqlServerCe.SqlCeParameter("@step_density_x", System.Data.SqlDbType.TinyInt) { Value = fig.StepDensityX };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountY = new System.Data.SqlServerCe.SqlCeParameter("@step_count_y", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountY };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountYREF = new System.Data.SqlServerCe.SqlCeParameter("@step_count_y_ref", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountYREF };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceY = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_y", System.Data.SqlDbType.Float) { Value = fig.StepDistanceY };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceYREF = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_y_ref", System.Data.SqlDbType.Float) { Value = fig.StepDistanceYREF };
                System.Data.SqlServerCe.SqlCeParameter paramStepDensityY = new System.Data.SqlServerCe.SqlCeParameter("@step_density_y", System.Data.SqlDbType.TinyInt) { Value = fig.StepDensityY };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountZ = new System.Data.SqlServerCe.SqlCeParameter("@step_count_z", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountZ };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountZREF = new System.Data.SqlServerCe.SqlCeParameter("@step_count_z_ref", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountZREF };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceZ = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_z", System.Data.SqlDbType.Float) { Value = fig.StepDistanceZ };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceZREF = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_z_ref", System.Data.SqlDbType.Float) { Value = fig.StepDistanceZREF };
                System.Data.SqlServerCe.SqlCeParameter paramStepDensityZ = new System.Data.SqlServerCe.SqlCeParameter("@step_density_z", System.Data.SqlDbType.TinyInt) { Value = fig.StepDensityZ };
                System.Data.SqlServerCe.SqlCeParameter paramStepCountDiagonal = new System.Data.SqlServerCe.SqlCeParameter("@step_count_diagonal", System.Data.SqlDbType.SmallInt) { Value = fig.StepCountDiagonal };
                System.Data.SqlServerCe.SqlCeParameter paramStepDistanceDiagonal = new System.Data.SqlServerCe.SqlCeParameter("@step_distance_diagonal", System.Data.SqlDbType.Float) { Value = fig.StepDistanceDiagonal };
                // The six margin parameters come from the figure's Margin sides.
                System.Data.SqlServerCe.SqlCeParameter paramMarginLeft = new System.Data.SqlServerCe.SqlCeParameter("@margin_left", System.Data.SqlDbType.Float) { Value = fig.Margin.Left };
                System.Data.SqlServerCe.SqlCeParameter paramMarginRight = new System.Data.SqlServerCe.SqlCeParameter("@margin_right", System.Data.SqlDbType.Float) { Value = fig.Margin.Right };
                System.Data.SqlServerCe.SqlCeParameter paramMarginBack = new System.Data.SqlServerCe.SqlCeParameter("@margin_back", System.Data.SqlDbType.Float) { Value = fig.Margin.Back };
                System.Data.SqlServerCe.SqlCeParameter paramMarginFront = new System.Data.SqlServerCe.SqlCeParameter("@margin_front", System.Data.SqlDbType.Float) { Value = fig.Margin.Front };
                System.Data.SqlServerCe.SqlCeParameter paramMarginTop = new System.Data.SqlServerCe.SqlCeParameter("@margin_top", System.Data.SqlDbType.Float) { Value = fig.Margin.Top };
                System.Data.SqlServerCe.SqlCeParameter paramMarginBottom = new System.Data.SqlServerCe.SqlCeParameter("@margin_bottom", System.Data.SqlDbType.Float) { Value = fig.Margin.Bottom };
                System.Data.SqlServerCe.SqlCeParameter paramTwistSymmetry = new System.Data.SqlServerCe.SqlCeParameter("@twist_symmetry", System.Data.SqlDbType.TinyInt) { Value = fig.TwistSymmetry };
                System.Data.SqlServerCe.SqlCeParameter paramIsFirstFigure = new System.Data.SqlServerCe.SqlCeParameter("@is_first_figure", System.Data.SqlDbType.Bit) { Value = fig.IsFirstFigure };
                System.Data.SqlServerCe.SqlCeParameter paramIsLastFigure = new System.Data.SqlServerCe.SqlCeParameter("@is_last_figure", System.Data.SqlDbType.Bit) { Value = fig.IsLastFigure };
                System.Data.SqlServerCe.SqlCeParameter paramIsAbsolute = new System.Data.SqlServerCe.SqlCeParameter("@is_absolute", System.Data.SqlDbType.Bit) { Value = fig.IsAbsolute };
                System.Data.SqlServerCe.SqlCeParameter paramTwistSymmetryRadial = new System.Data.SqlServerCe.SqlCeParameter("@twist_symmetry_radial", System.Data.SqlDbType.TinyInt) { Value = fig.TwistSymmetryRadial };
                System.Data.SqlServerCe.SqlCeParameter paramMeasurementBaseType = new System.Data.SqlServerCe.SqlCeParameter("@measurement_base_type", System.Data.SqlDbType.TinyInt) { Value = fig.MeasurementBaseType };
                System.Data.SqlServerCe.SqlCeParameter paramRadius = new System.Data.SqlServerCe.SqlCeParameter("@radius", System.Data.SqlDbType.Float) { Value = fig.Radius };
                System.Data.SqlServerCe.SqlCeParameter paramObjectLength = new System.Data.SqlServerCe.SqlCeParameter("@object_length", System.Data.SqlDbType.Float) { Value = fig.ObjectLength };
                System.Data.SqlServerCe.SqlCeParameter paramObjectWidth = new System.Data.SqlServerCe.SqlCeParameter("@object_width", System.Data.SqlDbType.Float) { Value = fig.ObjectWidth };
                System.Data.SqlServerCe.SqlCeParameter paramObjectHeight = new System.Data.SqlServerCe.SqlCeParameter("@object_height", System.Data.SqlDbType.Float) { Value = fig.ObjectHeight };
                System.Data.SqlServerCe.SqlCeParameter paramDistanceCenteredBetweenSupportPoints = new System.Data.SqlServerCe.SqlCeParameter("@distance_centered_between_support_points", System.Data.SqlDbType.Float) { Value = fig.DistanceCenteredBetweenSupportPoints };
                System.Data.SqlServerCe.SqlCeParameter paramShowGridProposal = new System.Data.SqlServerCe.SqlCeParameter("@show_grid_proposal", System.Data.SqlDbType.NVarChar) { Value = fig.ShowGridProposal };
                // Each column in the SET list is bound to the parameter with the same name, so a
                // column added here also needs a matching parameter added to the list below.
                string strSql = "UPDATE measurement_figures SET ";
                strSql += "location_x = @location_x, ";
                strSql += "location_y = @location_y, ";
                strSql += "location_z = @location_z, ";
                strSql += "way_of_measurement = @way_of_measurement, ";
                strSql += "measure_yaw = @measure_yaw, ";
                strSql += "jig_type = @jig_type,";
                strSql += "axis_measurement_mode = @axis_measurement_mode,";
                strSql += "coordinate_plain = @coordinate_plain,";
                strSql += "reference_line_position = @reference_line_position,";
                strSql += "step_count_x = @step_count_x,";
                strSql += "step_count_x_ref = @step_count_x_ref,";
                strSql += "step_distance_x = @step_distance_x,";
                strSql += "step_distance_x_ref = @step_distance_x_ref,";
                strSql += "step_density_x = @step_density_x,";
                strSql += "step_count_y = @step_count_y,";
                strSql += "step_count_y_ref = @step_count_y_ref,";
                strSql += "step_distance_y = @step_distance_y,";
                strSql += "step_distance_y_ref = @step_distance_y_ref,";
                strSql += "step_density_y = @step_density_y,";
                strSql += "step_count_z = @step_count_z,";
                strSql += "step_count_z_ref = @step_count_z_ref,";
                strSql += "step_distance_z = @step_distance_z,";
                strSql += "step_distance_z_ref = @step_distance_z_ref,";
                strSql += "step_density_z = @step_density_z,";
                strSql += "step_count_diagonal = @step_count_diagonal,";
                strSql += "step_distance_diagonal = @step_distance_diagonal,";
                strSql += "margin_left = @margin_left,";
                strSql += "margin_right = @margin_right,";
                strSql += "margin_back = @margin_back,";
                strSql += "margin_front = @margin_front,";
                strSql += "margin_top = @margin_top,";
                strSql += "margin_bottom = @margin_bottom,";
                strSql += "twist_symmetry = @twist_symmetry,";
                strSql += "is_first_figure = @is_first_figure,";
                strSql += "is_last_figure = @is_last_figure,";
                strSql += "is_absolute = @is_absolute,";
                strSql += "twist_symmetry_radial = @twist_symmetry_radial,";
                strSql += "measurement_base_type = @measurement_base_type,";
                strSql += "radius = @radius,";
                strSql += "object_length = @object_length,";
                strSql += "object_width = @object_width,";
                strSql += "object_height = @object_height, ";
                strSql += "distance_centered_between_support_points = @distance_centered_between_support_points, ";
                strSql += "show_grid_proposal = @show_grid_proposal ";
                // Children have no row id of their own here. They are matched through
                // id_parent_figure together with the figure number that OnFigureCreated assigns.
                strSql += "WHERE " + (fig.IsChildFigure ? "id_parent_figure = @id AND figure_number = @figure_number" : "id=@id");

                List<System.Data.SqlServerCe.SqlCeParameter> parameters = new List<System.Data.SqlServerCe.SqlCeParameter>();
                parameters.Add(paramFigureID);
                parameters.Add(paramFigureNumber);
                parameters.Add(paramLocationX);
                parameters.Add(paramLocationY);
                parameters.Add(paramLocationZ);
                parameters.Add(paramWayOfMeasurement);
                parameters.Add(paramMeasureYaw);
                parameters.Add(paramJigType);
                parameters.Add(paramAxisMeasurementMode);
                parameters.Add(paramCoordinatePlain);
                parameters.Add(paramReferenceLinePosition);
                parameters.Add(paramMeasurementDirection);
                parameters.Add(paramInclinationDirection);
                parameters.Add(paramStepCountX);
                parameters.Add(paramStepCountXREF);
                parameters.Add(paramStepDistanceX);
                parameters.Add(paramStepDistanceXREF);
                parameters.Add(paramStepDensityX);
                parameters.Add(paramStepCountY);
                parameters.Add(paramStepCountYREF);
                parameters.Add(paramStepDistanceY);
                parameters.Add(paramStepDistanceYREF);
                parameters.Add(paramStepDensityY);
                parameters.Add(paramStepCountZ);
                parameters.Add(paramStepCountZREF);
                parameters.Add(paramStepDistanceZ);
                parameters.Add(paramStepDistanceZREF);
                parameters.Add(paramStepDensityZ);
                parameters.Add(paramStepCountDiagonal);
                parameters.Add(paramStepDistanceDiagonal);
                parameters.Add(paramMarginLeft);
                parameters.Add(paramMarginRight);
                parameters.Add(paramMarginBack);
                parameters.Add(paramMarginFront);
                parameters.Add(paramMarginTop);
                parameters.Add(paramMarginBottom);
                parameters.Add(paramTwistSymmetry);
                parameters.Add(paramIsFirstFigure);
                parameters.Add(paramIsLastFigure);
                parameters.Add(paramIsAbsolute);
                parameters.Add(paramTwistSymmetryRadial);
                parameters.Add(paramMeasurementBaseType);
                parameters.Add(paramRadius);
                parameters.Add(paramObjectLength);
                parameters.Add(paramObjectWidth);
                parameters.Add(paramObjectHeight);
                parameters.Add(paramDistanceCenteredBetweenSupportPoints);
                parameters.Add(paramShowGridProposal);

                // The statement runs on the figure's connection. For a child, that is the parent's
                // connection, which the caller has opened beforehand.
                fig.ExecuteNonQuery(strSql, parameters);
            }
            catch (Exception exc)
            {
                ErrorEventArguments ea = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Asks for confirmation, with No as the default button, and returns on any answer other
        /// than Yes. It then stamps the modification time, saves, detaches handlers, disposes the
        /// measurement, closes and disposes this form, and shows the menu form. Save runs before
        /// the measurement is disposed.
        /// </summary>
        private void CancelMeasurement()
        {
            if (MessageBox.Show(this, Translation.msg_do_you_want_to_cancel_actual_measurement, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;

            // UtcNow.Ticks counts 100-nanosecond intervals since the start of year 1 in UTC,
            // stored as a long.
            objMeasurement.ModificationTimeStamp = System.DateTime.UtcNow.Ticks;
            objMeasurement.Save();
            DettachEvents();
            objMeasurement.Dispose();
            Close();
            Dispose();
            ShowMenuForm();
        }

        /// <summary>
        /// The parameter has the same name as the class member, so this method marks the
        /// measurement it is given as unsaved and then refreshes the grid.
        /// </summary>
        private void OnMeasurementPropertyChanged(CMeasurement objMeasurement)
        {
            objMeasurement.IsSaved = false;
            fpgFigure.Refresh();
        }

        /// <summary>
        /// Handles a property edit for one figure. Children are rearranged, and the figure is then
        /// rebuilt: for a child, the parent is recreated, since the parent draws its children. For
        /// a top-level figure the Add Line button follows whether it has children. Both views are
        /// then repainted at once, the measurement is marked unsaved and the grid reloads the
        /// figure's properties.
        /// </summary>
        private void OnFigurePropertyChanged(CFigure objFigure, PropertyValueChangedEventArgs e)
        {
            objFigure.AutoArrangeChildFigures();

            if (objFigure.IsChildFigure)
                objFigure.ParentFigure.CreateFigure();
            else
            {
                objFigure.CreateFigure();
                if (objFigure.ChildFigures.Count > 0) cmdAddLine.Enabled = true;
                else cmdAddLine.Enabled = false;
            }

            objMeasurementLayout.Refresh();
            objFigureLayout.Refresh();
            objMeasurement.IsSaved = false;
            fpgFigure.UpdateObjectProperties();
        }

        /// <summary>
        /// Called by the Load event. With zero or one figure only the single-figure view is shown;
        /// with more figures only the overview is shown. The views and the grid start on the first
        /// figure. The unit and the axis labels come from the configuration. The add-figure button
        /// panel is shown only when the first figure is a ReferenceSystem with no base figure.
        /// </summary>
        protected override void OnLoad()
        {
            CTrace.TraceStartMethod();
            // Without a measurement nothing is bound and no handlers are attached, which also
            // leaves AttachEvents unrun.
            if (objMeasurement == null) return;
            if (objMeasurement.Figures.Count <= 1) OnSetLayoutVisibility(enmLayoutVisibility.FigureLayout);
            else OnSetLayoutVisibility(enmLayoutVisibility.MeasurementLayout);
            objMeasurementLayout.SetMeasurement(objMeasurement);
            objFigureLayout.SetFigure(objMeasurement.FirstFigure);
            fpgFigure.SelectedObject = objMeasurement.FirstFigure;

            objFigureLayout.LengthUnit = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit;
            objFigureLayout.ShowAxisLabels = Calsaria.Mts.Measurement.Config.MeasurementLayout.ShowAxisLabels;
            fplFigures.Visible = objMeasurement.FirstFigure.FigureType == enmFigureType.ReferenceSystem && objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.None;
            // Subscribes to licence changes; FormClosed removes this subscription again.
            Program.lic.LicenceChanged += new EventHandler(lic_LicenceChanged);
            AttachEvents();
            fpgFigure.Focus();
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Both the checked and the unchecked menu events end up here, and the state is read from
        /// the button instead of from the event. IsChecked is a nullable bool, and Value throws if
        /// it has no value. The setting is stored, applied to both views and saved to the
        /// configuration.
        /// </summary>
        private void OnShowGridLinesChanged()
        {
            Calsaria.Mts.Measurement.Config.MeasurementLayout.ShowGridLines = mnuLayout.cmdShowGridLines.IsChecked.Value;
            objMeasurementLayout.ShowGridLines = mnuLayout.cmdShowGridLines.IsChecked.Value;
            objFigureLayout.ShowGridLines = mnuLayout.cmdShowGridLines.IsChecked.Value;
            Calsaria.Mts.Measurement.Config.Save();
        }

        /// <summary>
        /// Same pattern as grid lines. It also enables the grid-lines button only while axis labels
        /// are on, without changing the grid-lines setting itself.
        /// </summary>
        private void OnShowAxisLabelsChanged()
        {
            Calsaria.Mts.Measurement.Config.MeasurementLayout.ShowAxisLabels = mnuLayout.cmdShowAxisLabels.IsChecked.Value;
            objMeasurementLayout.ShowAxisLabels = mnuLayout.cmdShowAxisLabels.IsChecked.Value;
            objFigureLayout.ShowAxisLabels = mnuLayout.cmdShowAxisLabels.IsChecked.Value;
            mnuLayout.cmdShowGridLines.IsEnabled = mnuLayout.cmdShowAxisLabels.IsChecked.Value;
            Calsaria.Mts.Measurement.Config.Save();
        }

        /// <summary>
        /// Ignores changes that arrive before the window handle exists. CMeasurement.LengthUnit is
        /// static, so the new unit applies to every measurement. The grid is refreshed at once, and
        /// the views are invalidated so that they repaint on the next paint cycle.
        /// </summary>
        private void OnLengthUnitChanged(LengthUnit lengthUnit)
        {
            if (!this.IsHandleCreated) return;
            CMeasurement.LengthUnit = lengthUnit;
            fpgFigure.Refresh();
            objFigureLayout.LengthUnit = lengthUnit;
            objFigureLayout.Invalidate();
            objMeasurementLayout.LengthUnit = lengthUnit;
            objMeasurementLayout.Invalidate();
        }

        /// <summary>
        /// Sets the shared CMeasurement format and redraws the grid and both views. The handle
        /// check for this path is done in its menu handler.
        /// </summary>
        private void OnLengthUnitFormatChanged(UnitFormatSettings unitFormatSettings)
        {
            CMeasurement.LengthUnitFormat = unitFormatSettings;
            fpgFigure.Refresh();
            objFigureLayout.LengthUnitFormat = unitFormatSettings;
            objFigureLayout.Invalidate();
            objMeasurementLayout.LengthUnitFormat = unitFormatSettings;
            objMeasurementLayout.Invalidate();
        }

        /// <summary>
        /// Collapses one or neither split panel. Any value other than the three handled leaves the
        /// panels as they are.
        /// </summary>
        private void OnSetLayoutVisibility(enmLayoutVisibility layoutVisibility)
        {
            switch (layoutVisibility)
            {
                case enmLayoutVisibility.FigureLayout:
                    sptFigures.Panel1Collapsed = false;
                    sptFigures.Panel2Collapsed = true;
                    break;
                case enmLayoutVisibility.MeasurementLayout:
                    sptFigures.Panel1Collapsed = true;
                    sptFigures.Panel2Collapsed = false;
                    break;
                case enmLayoutVisibility.BothLayouts:
                    sptFigures.Panel1Collapsed = false;
                    sptFigures.Panel2Collapsed = false;
                    break;
            }
        }

        /// <summary>
        /// A null link is ignored. Merging needs at least two linked figures and adding an
        /// assessment needs at least one: with one figure, Merge is disabled and Add Assessment is
        /// enabled.
        /// </summary>
        private void OnFigureLinkChanged(CRubberBand objFigureLink)
        {
            if (objFigureLink == null) return;
            mnuLayout.cmdMerge.IsEnabled = objFigureLink.Figures.Count > 1;
            mnuLayout.cmdAddAssessment.IsEnabled = objFigureLink.Figures.Count > 0;
        }

        /// <summary>
        /// After an add, one figure gives the single view only, while more figures show both views.
        /// Unlike OnLoad, a count above one never hides the single view.
        /// </summary>
        private void OnFigureAdded(CFigure f)
        {
            OnSetLayoutVisibility(objMeasurement.Figures.Count <= 1 ? enmLayoutVisibility.FigureLayout : enmLayoutVisibility.BothLayouts);
            objFigureLayout.SetFigure(f);
            fpgFigure.SelectedObject = f;

            // Merge and link measurement are enabled only when more than one figure is still
            // unmeasured. With three figures of which two are measured, one remains and both
            // buttons are disabled.
            mnuLayout.cmdMerge.IsEnabled = mnuLayout.cmdAddLinkMeasurement.IsEnabled = objMeasurement.Figures.FindAll(fig => !fig.IsMeasured).Count > 1;
        }

        private void OnFigureRemoved(CFigure f)
        {
            // Only the first figure's children are checked. The Add Line button is disabled once
            // that figure has none left.
            if (objMeasurement.FirstFigure.ChildFigures.Count == 0) cmdAddLine.Enabled = false;
        }

        /// <summary>
        /// blnSetFigure is true when the overview changes focus, because the single view then has
        /// to load the figure. It is false when the single view itself changes focus, since it
        /// already shows the figure.
        /// </summary>
        private void OnFocusedFigureChanged(CFigure objFigure, bool blnSetFigure)
        {
            if (blnSetFigure) objFigureLayout.SetFigure(objFigure);
            // The figure type is taken from the measurement's SelectedFigure, while the proposal
            // flag comes from the figure that has just been focused.
            if (objMeasurement.SelectedFigure.FigureType == enmFigureType.Cylinder ||
                objMeasurement.SelectedFigure.FigureType == enmFigureType.Hemisphere ||
                objMeasurement.SelectedFigure.FigureType == enmFigureType.Grid ||
                objMeasurement.SelectedFigure.FigureType == enmFigureType.Angle)
            {
                this.mnuLayout.cmdMeasurementProposal.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.mnuLayout.cmdMeasurementProposal.Visibility = objFigure.HasFigureProposal ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
                            

            objMeasurementLayout.Invalidate();
            objFigureLayout.Invalidate();
            // A focused child opens the first open FSubFigures form, or reuses it and selects the
            // child there. Focus then moves to the parent, and the grid keeps its object and only
            // refreshes its properties. A top-level figure becomes the grid's selected object
            // instead.
            if (objFigure.IsChildFigure)
            {
                // This is null when no FSubFigures form is open; otherwise it is the first one in
                // the order of Application.OpenForms.
                FSubFigures frm = Application.OpenForms.OfType<FSubFigures>().Count() == 0 ? null : Application.OpenForms.OfType<FSubFigures>().First();
                if (frm == null)
                {
                    frm = new FSubFigures(objFigure.ParentFigure);
                    frm.Show(this);
                }
                else
                {
                    frm.SelectFigure(objFigure);
                }
                objFigure.ParentFigure.Focus();
                fpgFigure.UpdateObjectProperties();
            }
            else
            {
                fpgFigure.SelectedObject = objFigure;
            }
        }

        /// <summary>
        /// Called when the device search finishes. Each top-level figure's devices are replaced by
        /// the found device with the same SerialNumberWithAxis; child figures are not visited here.
        /// Devices that were not found keep their current object.
        /// </summary>
        private void OnSearchingDevicesCompleted(List<CMeasurementDevice> objMeasurementDevices)
        {
            foreach (CFigure fig in objMeasurement.Figures)
            {
                foreach (CFigureDevice fd in fig.FigureDevices)
                {
                    if (fd.Device != null)
                    {
                        CMeasurementDevice measurementDevice = objMeasurementDevices.Find(md => md.SerialNumberWithAxis == fd.Device.SerialNumberWithAxis);
                        if (measurementDevice != null) fd.SetDevice(measurementDevice);
                    }
                }
            }
        }

        private void OnFigureGridSelectedObjectChanged()
        {
            // A null check comes first, because the cast below needs the grid to hold a CFigure.
            if (fpgFigure.SelectedObject == null) return;

            CFigure objFig = (CFigure)fpgFigure.SelectedObject;
            string strItemLabel = objFig.IsChildFigure ? objFig.ParentFigure.FigureName + " (" + objFig.FigureName + ")" : objFig.FigureName;
            fpgFigure.Refresh();
        }

        /// <summary>
        /// Attaches a newly drawn figure as a child of the first ReferenceSystem figure and
        /// rebuilds that parent's assessments, methods and modes from its children. Nothing happens
        /// when the measurement has no ReferenceSystem figure. Afterwards the bounds are
        /// recalculated, the view and grid are refreshed, open FSubFigures forms are refreshed and
        /// the measurement is marked unsaved.
        /// </summary>
        private void OnFigureCreated(CFigure fig)
        {
            // Standardfigur, die bei einer Neuanlage eines Messauftrags nach dem
            // Messaufwand erstellt wird.

            CFigure fclStandard = objMeasurement.Figures.FirstOrDefault(f => f.FigureType == enmFigureType.ReferenceSystem);
            if (fclStandard != null)
            {
                // Anzahl der Zusatzfiguren vom gleichen Typ in der Figure Manager durchsuchen,
                // daraus ergibt sich die Figurennummer für die neue Figur, z.B. Line1, Line2 usw.
                // Koordinaten der Figurenelemente neu durch addieren der Standardkoordinaten neu berechnen,
                // andernfalls werden alle Elemente am Koordinatenursprung gezeichnet.

                int intCountFigures = fclStandard.ChildFigures.FindAll(f => f.FigureType == fig.FigureType).Count;
                // Each offset is the smallest existing child bound on that axis, capped at 0. For
                // children at X = -20 and X = 5, the new figure moves by -20 in X. If all children
                // have positive X, or there are no children, the offset is 0.
                double dblX = fclStandard.ChildFigures.Count > 0 ? Math.Min(fclStandard.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : 0;
                double dblY = fclStandard.ChildFigures.Count > 0 ? Math.Min(fclStandard.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : 0;

                fig.ObjectLocation.AddX(dblX);
                fig.ObjectLocation.AddY(dblY);
                // The count is taken before the figure is added, so names start at 0: the first
                // Line becomes "L0" and a third Line becomes "L2", using the first letter of the
                // enum name.
                fig.FigureName = fig.FigureType.ToString().Substring(0, 1) + (intCountFigures).ToString();
                // Also taken before adding: with three existing children the new one gets number
                // 4. UpdateBaseFigure uses this number to find a child's row.
                fig.FigureNumber = (short)(fclStandard.ChildFigures.Count + 1);
                fig.ParentFigure = fclStandard;
                fclStandard.ChildFigures.Add(fig);
                fclStandard.CreateFigure();

                // Sets the Browsable attribute of the new figure's RotationAngle property to true,
                // so that the property grid lists it.
                CMts.SetAttributValue(fig, "RotationAngle", "browsable", typeof(System.ComponentModel.BrowsableAttribute), true);
                // The assessments are rebuilt from scratch. A single parallelism assessment in the
                // NegativX direction is added when at least one child is a Grid, Circle or
                // LineWithTwist.
                fclStandard.Assessments.Clear();

                if (fclStandard.ChildFigures.FindAll(f => f.FigureType == enmFigureType.Grid ||
                     f.FigureType == enmFigureType.Circle || f.FigureType == enmFigureType.LineWithTwist).Count > 0)
                {
                    CAssessment objParallelism = new CAssessment(Translation.txt_parallelism, enmAssessmentType.Parallelism, enmMeasurementDirection.NegativXDirection, Resources.img_result_parallelism);
                    objParallelism.ParentFigure = fclStandard;
                    fclStandard.Assessments.Add(objParallelism);
                }
                // The parent gets each assessment method that every child has. Children with
                // {MinimumZone, LeastSquaresFitting} and {MinimumZone} give the parent
                // {MinimumZone}.
                fclStandard.AssessmentMethods.Clear();
                // Wenn alle Figuren nach "Chebychev + Rechtwinkeligkeit" geprüft werden, so wird die Haupt-Figur
                // ebenfalls nach dieser Methode geprüft

                if (fclStandard.ChildFigures.FindAll(f => f.AssessmentMethods.Contains(enmAssessmentMethod.ChebychevPlusAngularity)).Count == fclStandard.ChildFigures.Count)
                    fclStandard.AssessmentMethods.Add(enmAssessmentMethod.ChebychevPlusAngularity);

                // Wenn alle Figuren nach "Minimum Zone" geprüft werden, so wird die Haupt-Figur
                // ebenfalls nach "Minimum zone" geprüft

                if (fclStandard.ChildFigures.FindAll(f => f.AssessmentMethods.Contains(enmAssessmentMethod.MinimumZone)).Count == fclStandard.ChildFigures.Count)
                    fclStandard.AssessmentMethods.Add(enmAssessmentMethod.MinimumZone);

                // Wenn alle Figuren nach "Konstruierter Halbkreis mit kleinstem
                // Radius Point B" geprüft werden, so wird die Haupt-Figur
                // ebenfalls nach dieser Methode geprüft

                if (fclStandard.ChildFigures.FindAll(f => f.AssessmentMethods.Contains(enmAssessmentMethod.SmallestCircumscribedEnvelope)).Count == fclStandard.ChildFigures.Count)
                    fclStandard.AssessmentMethods.Add(enmAssessmentMethod.SmallestCircumscribedEnvelope);


                // Wenn alle Figuren nach "Konstruierter Halbkreis mit größtem
                // innen angelegtem Durchmesser Point A" geprüft werden, so wird die Haupt-Figur
                // ebenfalls nach dieser Methode geprüft

                if (fclStandard.ChildFigures.FindAll(f => f.AssessmentMethods.Contains(enmAssessmentMethod.LeastSquaresFitting)).Count == fclStandard.ChildFigures.Count)
                    fclStandard.AssessmentMethods.Add(enmAssessmentMethod.LeastSquaresFitting);

                // Modes follow the same rule. Standard is added before
                // MaterialSimulationCondition, so when all children share both, Standard becomes
                // the active mode. With no shared mode the active mode is Undefined.
                fclStandard.AssessmentModes.Clear();
                if (fclStandard.ChildFigures.FindAll(f => f.AssessmentModes.Contains(enmAssessmentMode.Standard)).Count == fclStandard.ChildFigures.Count)
                    fclStandard.AssessmentModes.Add(enmAssessmentMode.Standard);

                if (fclStandard.ChildFigures.FindAll(f => f.AssessmentModes.Contains(enmAssessmentMode.MaterialSimulationCondition)).Count == fclStandard.ChildFigures.Count)
                    fclStandard.AssessmentModes.Add(enmAssessmentMode.MaterialSimulationCondition);
                fclStandard.AssessmentMode = fclStandard.AssessmentModes.Count > 0 ? fclStandard.AssessmentModes[0] : enmAssessmentMode.Undefined;
                fclStandard.InitializeObject();

                // A child has just been added, so the count is at least 1 at this point and the
                // button ends up enabled.
                if (fclStandard.ChildFigures.Count > 0) cmdAddLine.Enabled = true;
                else cmdAddLine.Enabled = false;


                // Bounds are computed before the size, which the order of calls here keeps. The
                // view and the grid then show the new layout.
                objMeasurement.CalculateMeasurementBounds();
                objMeasurement.CalculateMeasurementSize();
                objFigureLayout.Refresh();
                fpgFigure.UpdateObjectProperties();

                #region Prüfe, ob ein Subfiguren-Formular vorhanden ist
                // prüfe, ob ein Subfiguren-Formular vorhanden ist. Sollte dieses vorhanden sein und dort eine interaktive
                // Formularänderung vorhanden ist, muss diese aktualisiert werden. Aber erst vollständig initialisieren!

                List<FSubFigures> lstSubFigure = Application.OpenForms.OfType<FSubFigures>().ToList();
                // Open sub-figure forms are refreshed only after the parent has been fully rebuilt
                // above.
                foreach (FSubFigures f in lstSubFigure) f.Refresh();
                #endregion

                objMeasurement.IsSaved = false;
            }
        }

        /// <summary>
        /// Saves only when the distance differs from the stored one and a drag was seen. The flag
        /// is cleared only after a save, so a drag that ends at the stored distance leaves it set.
        /// Modified mode writes only changed settings.
        /// </summary>
        private void SaveSplitDistanceToConfig(SplitterEventArgs e)
        {
            if (Config.LastSettings.LayoutScreenSplitDistance != e.SplitX && blnIsSplitterMoving)
            {
                Config.LastSettings.LayoutScreenSplitDistance = e.SplitX;
                Config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                blnIsSplitterMoving = false;
            }
        }

        /// <summary>
        /// A stored distance of 0 means none has been saved yet. In that case it is the width minus
        /// 500, or the current distance when that result is not positive: width 1400 gives 900,
        /// while width 400 keeps the current value. Setting SplitterDistance throws when the value
        /// breaks the panel minimum sizes, and the empty catch ignores that.
        /// </summary>
        private void SetSplitterDistance()
        {
            try
            {
                sptFiguresAndProperties.SplitterDistance = Config.LastSettings.LayoutScreenSplitDistance == 0 ? sptFiguresAndProperties.Width - 500 <= 0 ? sptFiguresAndProperties.SplitterDistance : sptFiguresAndProperties.Width - 500 : Config.LastSettings.LayoutScreenSplitDistance;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Löscht die Messung mit den ID-Nummern
        /// </summary>
        private async void DeleteMeasurement(int ID)
        {
            //Messung mit ID-Nummer löschen..
            FSavedMeasurementViewer frmSavedMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, objMeasurement.ID, false, null, false, false, false);

            // Lösche die aktuelle Messung in der Datenbank

            await System.Threading.Tasks.Task.Run(() =>
            {
                // The delete runs on a thread-pool thread. After the await, WinForms resumes on
                // the UI thread, so the close and dispose calls below run there.
                frmSavedMeasurementViewer.DeleteCurrentMeasurement(ID);
            });

            // The viewer is created only to perform the delete and is released once it is done.
            frmSavedMeasurementViewer.Close(); frmSavedMeasurementViewer.Dispose(); frmSavedMeasurementViewer = null;

            // This form is closed and disposed, and control goes back to the menu form.
            Close();
            Dispose();
            ShowMenuForm();
        }

        /// <summary>
        /// The new modifier hides a base member with the same name. When the event arrives on
        /// another thread, the method runs itself again on the UI thread through Invoke and
        /// returns. Start is possible only with a valid licence. The licence status message appears
        /// as the tooltip and in the red label; both are cleared when the licence is valid.
        /// </summary>
        private new void OnLicenceChanged()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { this.OnLicenceChanged(); }));
            }
            else
            {
                mnuLayout.cmdStartMeasurement.IsEnabled = Program.lic.IsValid;
                mnuLayout.cmdStartMeasurement.ToolTip = Program.lic.IsValid ? null : Program.lic.Licence.StatusMessage;

                lblLicenceInfo.Text = Program.lic.IsValid ? "" : Program.lic.Licence.StatusMessage;
            }
        }

        #endregion

        #region Control Events

        private void FMeasurementEdit_Load(object sender, EventArgs e)
        {
            OnLoad();
        }

        /// <summary>
        /// The stored split distance is applied once the form is visible.
        /// </summary>
        private void FMeasurementEdit_Shown(object sender, EventArgs e)
        {
            SetSplitterDistance();
        }

        /// <summary>
        /// Reapplied on every resize, since a maximised or resized form changes the width used for
        /// the default.
        /// </summary>
        private void FMeasurementEdit_SizeChanged(object sender, EventArgs e)
        {
            SetSplitterDistance();
        }

        /// <summary>
        /// Removing the handler with a new delegate works because delegates compare equal when
        /// target and method match.
        /// </summary>
        private void FMeasurementEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            DettachEvents();
            Program.lic.LicenceChanged -= new EventHandler(lic_LicenceChanged);
        }

        #endregion

        #region mnuLayout Events

        /// <summary>
        /// The form is disabled while saving so that no input reaches it, and enabled again
        /// afterwards. The timestamp is set before saving so it is stored with the rest.
        /// </summary>
        private void mnuLayout_SaveMeasurementButtonClicked(object sender, EventArgs e)
        {
            this.Enabled = false;
            objMeasurement.ModificationTimeStamp = System.DateTime.UtcNow.Ticks;
            objMeasurement.Save();
            this.Enabled = true;
        }

        private void mnuLayout_SaveMeasurementAsTemplateButtonClicked(object sender, EventArgs e)
        {
            objMeasurement.SaveMeasurementAsTemplate();
        }

        private void mnuLayout_AddFigureButtonClicked(object sender, EventArgs e)
        {
            AddMeasurementFigure();
        }

        private void mnuLayout_MeasurementDescriptionButtonClicked(object sender, EventArgs e)
        {
            ShowMeasurementDescription();
        }

        /// <summary>
        /// Opens the focused figure's proposal form, then repaints both views and the grid, since
        /// the proposal may change the figure.
        /// </summary>
        private void mnuLayout_MeasurementProposalButtonClicked(object sender, EventArgs e)
        {
            objMeasurement.FocusedFigure.ShowProposalForm(this);
            objFigureLayout.Refresh();
            objMeasurementLayout.Refresh();
            fpgFigure.Refresh();
        }

        private void mnuLayout_StartMeasurementButtonClicked(object sender, EventArgs e)
        {
            // StartMeasurement is queued on the message loop, so the menu's click handler returns
            // first. This matters because StartMeasurement may close and dispose this form.
            this.BeginInvoke(new Action(() => this.StartMeasurement()));
        }

        private void mnuLayout_CloseButtonClicked(object sender, EventArgs e)
        {
            // Asks for confirmation, saves, disposes the measurement and returns to the menu.
            CancelMeasurement();
        }

        private void mnuLayout_LayoutVisibilityChanged(object sender, enmLayoutVisibility layoutVisibility)
        {
            OnSetLayoutVisibility(layoutVisibility);
        }

        private void mnuLayout_ShowAxisLabelsUnchecked(object sender, EventArgs e)
        {
            OnShowAxisLabelsChanged();
        }

        private void mnuLayout_ShowAxisLabelsChecked(object sender, EventArgs e)
        {
            OnShowAxisLabelsChanged();
        }

        private void mnuLayout_ShowGridLinesUnchecked(object sender, EventArgs e)
        {
            OnShowGridLinesChanged();
        }

        private void mnuLayout_ShowGridLinesChecked(object sender, EventArgs e)
        {
            OnShowGridLinesChanged();
        }

        /// <summary>
        /// Unlike cancelling, this dialog keeps Yes as the default button. ID.Value throws if the
        /// measurement has no ID.
        /// </summary>
        private void mnuResult_DeleteAndCloseButtonClicked(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Translation.msg_are_you_sure_you_want_to_delete_the_current_measurement, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Close();
                DeleteMeasurement(objMeasurement.ID.Value); // Messung wird gelöscht
            }
        }

        private void mnuLayout_AddAssessmentClicked(object sender, EventArgs e)
        {
            // Switches the overview's selection band so that linked figures receive an assessment.
            // OnFigureLinkChanged then updates the buttons.
            objMeasurementLayout.FigureLinkAction = enmRubberBandAction.AddAssessment;
        }

        private void mnuLayout_MergeFiguresClicked(object sender, EventArgs e)
        {
            objMeasurementLayout.FigureLinkAction = enmRubberBandAction.MergeFigures;
        }

        private void mnuLayout_AddLinkMeasurementClicked(object sender, EventArgs e)
        {
            // Puts both views into add-assessment linking, unlike the two handlers above, which
            // set only the overview.
            objMeasurementLayout.FigureLinkAction = objFigureLayout.FigureLinkAction = enmRubberBandAction.AddAssessment;
        }

        private void mnuLayout_LengthUnitChanged(object sender, EventArgs e)
        {
            if (!this.IsHandleCreated) return;
            // The selected combo item is a CComboDisplayValueItem, and its ValueMember holds the
            // LengthUnit.
            OnLengthUnitChanged((LengthUnit)((CComboDisplayValueItem)mnuLayout.cboLengthUnit.SelectedItem).ValueMember);
        }

        private void mnuLayout_LengthUnitFormatChanged(object sender, EventArgs e)
        {
            if (!this.IsHandleCreated) return;
            OnLengthUnitFormatChanged((UnitFormatSettings)mnuLayout.cboLengthUnitFormat.SelectedItem);
        }

        private void mnuLayout_HelpButtonClicked(object sender, EventArgs e)
        {
            // Opens the help file that InitializeComponent assigned to helpProvider.HelpNamespace.
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        #endregion

        #region fclGrid PropertyGrid Events

        private void CSubFiguresTypeEditor_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // The figure comes from the grid and not from the sender, so edits made in sub-figure
            // editors apply to the figure selected in fpgFigure. Casting null gives null, which
            // the next line checks for.
            CFigure objF = (CFigure) fpgFigure.SelectedObject;
            if (objF == null) return;
            OnFigurePropertyChanged(objF, e);
        }

        private void pgFigure_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The sender is cast to PropertyGrid, and its selected object is taken to be a
            // CFigure.
            CFigure objFigure = (CFigure)((PropertyGrid)s).SelectedObject;
            OnFigurePropertyChanged(objFigure, e);
        }

        private void fpgFigure_SelectedObjectsChanged(object sender, EventArgs e)
        {
            OnFigureGridSelectedObjectChanged();
        }

        #endregion

        #region objMeasurementLayout Events

        private void objMeasurementLayout_FocusedFigureChanged(object sender, CFigure objFigure)
        {
            // The overview passes true, so the single view loads the newly focused figure.
            OnFocusedFigureChanged(objFigure, true);
        }

        private void objMeasurementLayout_FigureLinkChanged(object sender, CRubberBand objFigureLink)
        {
            OnFigureLinkChanged(objFigureLink);
        }

        private void objMeasurementLayout_FigureLinkingCompleted(object sender, EventArgs e)
        {
            // Once linking is done, link and merge stay disabled until OnFigureAdded enables them
            // again.
            mnuLayout.cmdAddLinkMeasurement.IsEnabled = mnuLayout.cmdMerge.IsEnabled = false;
        }

        #endregion

        #region objFigureLayout Events

        private void objFigureLayout_FigureSet(object sender, CFigure fig)
        {
            // The picture shows the figure's layout image, scaled to fit through the Zoom
            // background layout, and the label text is cleared.
            picFigureType.BackgroundImage = fig.LayoutImage;
            lblFigureType.Text = "";
        }

        private void objFigureLayout_FocusedFigureChanged(object sender, CFigure objFigure)
        {
            // The single view passes false, because it already shows the figure.
            OnFocusedFigureChanged(objFigure, false);
        }

        private void objFigureLayout_FigureCreated(object sender, CFigure fig)
        {
            // Figures that the single view reports as created are attached to the reference system
            // in OnFigureCreated.
            OnFigureCreated(fig);
        }

        #endregion

        #region objMeasurement Events

        private void objMeasurement_RepaintLayoutControls(object sender, EventArgs e)
        {
            // Refresh repaints both views at once instead of waiting for the next paint cycle.
            objFigureLayout.Refresh();
            objMeasurementLayout.Refresh();
        }

        private void objMeasurement_FigureAdded(object sender, CFigure objFigure)
        {
            OnFigureAdded(objFigure);
        }

        private void objMeasurement_FigureRemoved(object sender, CFigure objFigure)
        {
            // Only updates the Add Line button state.
            OnFigureRemoved(objFigure);
        }

        #endregion

        #region objDeviceManager Events

        private void objDeviceManager_SearchingDevicesCompleted(object sender, List<CMeasurementDevice> objMeasurementDevices)
        {
            // Forwards the devices found by the search so that the figures' device references are
            // updated.
            OnSearchingDevicesCompleted(objMeasurementDevices);
        }

        #endregion

        #region lic Events

        private void lic_LicenceChanged(object sender, EventArgs e)
        {
            OnLicenceChanged();
        }

        #endregion

        #region Paint

        #region Paint Events

        private void picFigureType_Paint(object sender, PaintEventArgs e)
        {
            // Draws a strip 22 pixels wide in ControlDark along the left edge of the picture box,
            // one pixel shorter than its height.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlDark), new System.Drawing.Rectangle(0, 0, 22, this.picFigureType.Height - 1));
        }

        #endregion
        #endregion

        private void sptFiguresAndProperties_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Saves the new distance only after a drag, which blnIsSplitterMoving records.
            SaveSplitDistanceToConfig(e);
        }

        private void sptFiguresAndProperties_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // Marks that the user is dragging, so that the next SplitterMoved is saved.
            blnIsSplitterMoving = true;
        }

        private void cmdAddLine_Click(object sender, EventArgs e)
        {
            // Puts the single view into drawing mode for this figure type. Figures the view then
            // reports through FigureCreated are handled in OnFigureCreated.
            objFigureLayout.PrepareNewFigureRubber(enmFigureType.Line);
        }

        private void cmdAddLineWithTwist_Click(object sender, EventArgs e)
        {
            objFigureLayout.PrepareNewFigureRubber(enmFigureType.LineWithTwist);
        }

        private void cmdAddLineWithTwist2D_Click(object sender, EventArgs e)
        {
            // The button for the 2D variant passes the LineWithTwistAndTail type.
            objFigureLayout.PrepareNewFigureRubber(enmFigureType.LineWithTwistAndTail);
        }

        private void cmdAddGrid_Click(object sender, EventArgs e)
        {
            objFigureLayout.PrepareNewFigureRubber(enmFigureType.Grid);
        }

        private void cmdAddCircle_Click(object sender, EventArgs e)
        {
            objFigureLayout.PrepareNewFigureRubber(enmFigureType.Circle);
        }

        private void cmdAddCircleWithTwist_Click(object sender, EventArgs e)
        {
            objFigureLayout.PrepareNewFigureRubber(enmFigureType.CircleWithTwist);
        }
    }
}
