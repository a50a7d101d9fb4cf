/*
 * Runs one measurement on screen. The constructor builds a CMeasurementProcessor for the given
 * CMeasurement and wires processor, measurement and menu events to this form's handlers. It then
 * sets up the layouts and value grids. OnLoad starts the measurement and, if starting fails,
 * cancels it and goes back to the layout form. After that, the Enter key and the menu buttons
 * drive the processor step by step. Confirming, cancelling or closing ends the session, and
 * confirm and cancel hand over to the result or layout form before this form closes and disposes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementProcess : FormMtsApp
    {

        /// <summary>
        /// Created once in the constructor and used by every step, button and key action
        /// afterwards; InitDataGrid also reads it to choose the slope column header.
        /// </summary>
        private CMeasurementProcessor objMeasurementProcessor = null;
        private List<CFigureDevice> FigureDevices = null;
        private enmMeasurementState previousMeasurementState = enmMeasurementState.DetectedFigure;
        /// <summary>
        /// OnMeasurementStepCompleted only switches the 2D layout into preview mode while this
        /// reference is non-null.
        /// </summary>
        private FIncompleteFigurePreview frmIncompleteFigurePreview = null;
        private bool blnShowIncompleteFigurePreview = false;
        private enmMeasurementState currentMeasurementState = enmMeasurementState.Created;

        public FMeasurementProcess(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            InitializeComponent();

            // Opens the form at the top-left corner of the working area of whichever screen
            // currently holds the mouse cursor.
            Screen objScreen = Screen.FromPoint(Cursor.Position);
            Location = objScreen.WorkingArea.Location;

            this.objMeasurement.ParentForm = this;
            // CreateMeasurementProcessor assigns the field itself as well as returning it. The
            // processor must exist before InitializeForm runs, because InitDataGrid reads its
            // CurrentFigure.
            objMeasurementProcessor = CreateMeasurementProcessor(objMeasurement);
            objMeasurementProcessor.MeasurementCanceled += objMeasurementProcessor_MeasurementCanceled;
            objMeasurementProcessor.PerformUserAction += objMeasurementProcessor_PerformUserAction;
            objMeasurementProcessor.LaserError += objMeasurementProcessor_LaserError;
            objMeasurementProcessor.ReversalMeasurementStateChanged += objMeasurementProcessor_ReversalMeasurementStateChanged;
            objMeasurementProcessor.ScatterLimitChanged += objMeasurementProcessor_ScatterLimitChanged;
            objMeasurementProcessor.CurrentMeasuringFigureChanged += objMeasurementProcessor_CurrentMeasuringFigureChanged;
            mnuProcessing.ObjMeasurement = this.objMeasurement;
            mnuProcessing.Figure = objMeasurement.FirstFigure;
            mnuProcessing.MeasureButtonClicked += mnuProcessing_MeasureButtonClicked;
            mnuProcessing.ContinueButtonClicked += mnuProcessing_ContinueButtonClicked;
            mnuProcessing.BackButtonClicked += mnuProcessing_BackButtonClicked;
            mnuProcessing.RepeatButtonClicked += mnuProcessing_RepeatButtonClicked;
            mnuProcessing.ConfirmButtonClicked += mnuProcessing_ConfirmButtonClicked;
            mnuProcessing.CancelButtonClicked += mnuProcessing_CancelButtonClicked;
            mnuProcessing.SwapReferenceDevicesClicked += mnuProcessing_SwapReferenceDevicesClicked;
            mnuProcessing.PreviewResultClicked += mnuProcessing_PreviewResultClicked;
            mnuProcessing.AngleUnitChanged += mnuProcessing_AngleUnitChanged;
            mnuProcessing.AngleUnitFormatChanged += mnuProcessing_AngleUnitFormatChanged;
            mnuProcessing.HelpButtonClicked += mnuProcessing_HelpButtonClicked;
            // All five terminal monitors share one ValueCommitted handler, so a value committed on
            // any device monitor is handled the same way.
            mnuProcessing.monDevice001.ValueCommitted += monTerminalInput_ValueCommitted;
            mnuProcessing.monDevice002.ValueCommitted += monTerminalInput_ValueCommitted;
            mnuProcessing.monDevice003.ValueCommitted += monTerminalInput_ValueCommitted;
            mnuProcessing.monDevice004.ValueCommitted += monTerminalInput_ValueCommitted;
            mnuProcessing.monDevice005.ValueCommitted += monTerminalInput_ValueCommitted;

            InitializeForm();
        }

        private void InitializeForm()
        {
            Text = Application.ProductName + " V" + Application.ProductVersion;

            InitDataGrid();

            // When the command group is hidden, the 2D layout and the 3D host are widened by its
            // width and docked to fill. BringToFront on the 2D layout makes it the last control
            // docked, so it takes the remaining space beside the value table docked left.
            if (!grpCommands.Visible)
            {
                objFigureLayout2D.Width += grpCommands.Width;
                hstFigureLayout3D.Width += grpCommands.Width;
                tlpMeasurementValues.Dock = DockStyle.Left;
                objFigureLayout2D.Dock = DockStyle.Fill;
                objFigureLayout2D.BringToFront();
                hstFigureLayout3D.Dock = DockStyle.Fill;
            }
            // These panels are WPF elements hosted in the menu, hence System.Windows.Visibility
            // rather than the WinForms Visible flag.
            mnuProcessing.pnlTerminalInput.Visibility = System.Windows.Visibility.Collapsed;
            objFigureLayout2D.LengthUnit = CMeasurement.LengthUnit;
            objFigureLayout2D.LengthUnitFormat = CMeasurement.LengthUnitFormat;

            objFigureLayout3D.ShowGridLines = false;
            objFigureLayout3D.ShowGridLineLabels = false;
            objFigureLayout3D.MeasurementValuesVisibility = enmMeasurementValueVisibility.Everywhere;

            lblMeasuredValuesX.Text = "X";
            lblMeasuredValuesY.Text = "Y";
            lblMeasuredValuesZ.Text = "Z";

            // Continue, back, repeat and confirm all start disabled, so only measuring is possible
            // until the processor reports progress.
            mnuProcessing.cmdContinue.IsEnabled = mnuProcessing.cmdBack.IsEnabled = mnuProcessing.cmdRepeat.IsEnabled = mnuProcessing.cmdConfirm.IsEnabled = false;
            if (objMeasurement != null)
                objFigureLayout2D.SetFigure(objMeasurement.SelectedFigure);

            // Every device panel starts collapsed; SetTerminalInputFocus reveals the first one
            // again for free-placement figures.
            mnuProcessing.pnlDevice001.Visibility = mnuProcessing.pnlDevice002.Visibility = mnuProcessing.pnlDevice003.Visibility = mnuProcessing.pnlDevice004.Visibility = mnuProcessing.pnlDevice005.Visibility = System.Windows.Visibility.Collapsed;
        }

        private CMeasurementProcessor CreateMeasurementProcessor(CMeasurement objMeasurement)
        {
            // The finally block writes the trace end even if constructing the processor or
            // subscribing throws.
            try
            {
                CTrace.TraceStartMethod();
                objMeasurementProcessor = new CMeasurementProcessor(objMeasurement);
                // With a null measurement the processor is still created and returned, but none of
                // the step, device or repaint events are wired.
                if (objMeasurement != null)
                {
                    objMeasurementProcessor.MeasurementStepStateChanged += objMeasurement_MeasurementStateChanged;
                    objMeasurementProcessor.CurrentUsedMeasurementDevicesChanged += objMeasurement_CurrentUsedMeasurementDevicesChanged;
                    objMeasurementProcessor.MeasurementDeviceDirectionChanged += objMeasurement_MeasurementDeviceDirectionChanged;
                    objMeasurementProcessor.CurrentMeasuringLineChanged += objMeasurement_CurrentMeasuringLineChanged;
                    objMeasurementProcessor.CurrentMeasuringFigureChanged += objMeasurement_CurrentMeasuringFigureChanged;
                    objMeasurementProcessor.InstrumentAngularErrorChanged += objMeasurement_InstrumentAngularErrorChanged;
                    objMeasurementProcessor.ZapperStateChanged += objMeasurementProcessor_ZapperStateChanged;
                     
                    objMeasurement.MeasurementStepCompleted += objMeasurement_MeasurementStepCompleted;
                    objMeasurement.RepaintLayoutControls += objMeasurement_RepaintLayoutControls;
                }
                return objMeasurementProcessor;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Removes this form's subscriptions from the device manager and the measurement;
        /// OnFormClosing calls it only after cancelling a measurement that was still running.
        /// </summary>
        private void DettachEvents()
        {
            CTrace.TraceStartMethod();
            objMeasurement.DeviceManager.DettachEvents(this);
            objMeasurement.DetachEvents(this);
            CTrace.TraceEndMethod();
        }

        private void InitDataGrid()
        {
            // Treated as a geometry measurement whenever the processor or its current figure is
            // not yet available, which decides the slope header text below.
            bool blnGeometryMeasurement = objMeasurementProcessor == null || objMeasurementProcessor.CurrentFigure == null || objMeasurementProcessor.CurrentFigure.IsGeometryMeasurement;

            // For a diameter measuring station the counter columns show an angle in degrees; every
            // other base figure labels them as a counter.
            if (objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.DiameterMeasuringStation)
            {
                colCounterX.HeaderText =
                colCounterY.HeaderText =
                colCounterZ.HeaderText =
                colCounterD.HeaderText =
                colCounterLaser.HeaderText = Translation.txt_counter;

            }
            else
            {
                colCounterX.HeaderText =
                colCounterY.HeaderText =
                colCounterZ.HeaderText =
                colCounterD.HeaderText =
                colCounterLaser.HeaderText = Translation.txt_angle + " [°]";
            }
            colInclinationX.HeaderText =
            colInclinationY.HeaderText =
            colInclinationZ.HeaderText =
            colInclinationD.HeaderText =
            colInclinationLaser.HeaderText = CMeasurement.AngleUnit.GetPostfix();

            // The header reads as the assessment unit postfix, "/" and the step-length text; for
            // non-geometry figures it stays empty, and OnLoad also hides these columns then.
            colSlopeD.HeaderText = colSlopeLaser.HeaderText =
            colSlopeX.HeaderText =
            colSlopeY.HeaderText =
            colSlopeZ.HeaderText = blnGeometryMeasurement ? Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmentUnit.GetPostfix() + "/" + Translation.txt_step_length : "";

            // Switching off auto-generation means data binding fills only the columns defined in
            // the designer.
            grdMeasuredValuesX.AutoGenerateColumns = false;
            grdMeasuredValuesY.AutoGenerateColumns = false;
            grdMeasuredValuesZ.AutoGenerateColumns = false;
            grdMeasuredValuesD.AutoGenerateColumns = false;
            grdMeasuredValuesLaser.AutoGenerateColumns = false;
            grdMeasuredValuesLaser.Tag = true;

            // The X, Y, Z and laser grids get the X grid's font family at size 11.
            grdMeasuredValuesX.DefaultCellStyle.Font = new Font(grdMeasuredValuesX.Font.FontFamily, 11);
            grdMeasuredValuesY.DefaultCellStyle.Font = new Font(grdMeasuredValuesX.Font.FontFamily, 11);
            grdMeasuredValuesZ.DefaultCellStyle.Font = new Font(grdMeasuredValuesX.Font.FontFamily, 11);
            grdMeasuredValuesLaser.DefaultCellStyle.Font = new Font(grdMeasuredValuesX.Font.FontFamily, 11);

            // DisplayedCells sizes each column to the rows currently visible, not to every row in
            // the grid.
            grdMeasuredValuesX.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            grdMeasuredValuesY.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            grdMeasuredValuesZ.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            grdMeasuredValuesD.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            grdMeasuredValuesLaser.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

            grdMeasuredValuesX.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdMeasuredValuesY.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdMeasuredValuesZ.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdMeasuredValuesD.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdMeasuredValuesLaser.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        public override void Translate()
        {
            cmdMeasure1.Text = Translation.txt_measure;
            cmdRepeat1.Text = Translation.txt_repeat;
            cmdContinue1.Text = Translation.txt_continue;
            cmdBack1.Text = Translation.txt_back;
            cmdConfirm1.Text = Translation.txt_confirm;
            cmdCancel1.Text = Translation.txt_cancel;
        }

        private void OnBackStep()
        {
            objMeasurementProcessor.BackStep();
        }

        private void OnConfirmMeasurement()
        {
            // Buttons are disabled before confirming so that the menu cannot start another action
            // while the processor finishes.
            EnableButtons(false);
            objMeasurementProcessor.ConfirmMeasurement();
            // After confirmation, a completed measurement goes to the result form and an
            // incomplete one returns to the layout form.
            if (objMeasurement.IsCompleted)
                ShowMeasurementResultForm(objMeasurement);
            else
                ShowMeasurementLayoutForm(objMeasurement);
            Close();
            Dispose();
        }

        private void OnCancelMeasurement()
        {
            // The second button (No) is the default, so pressing Enter on the prompt keeps the
            // measurement running; any answer other than Yes returns without changing anything.
            if (MessageBox.Show(this, Translation.msg_do_you_want_to_cancel_actual_measurement, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            objMeasurementProcessor.CancelMeasurement();
            ShowMeasurementLayoutForm(objMeasurement);
            Close();
            Dispose();
        }

        protected override void OnLoad()
        {
            // Fading out and pumping messages lets the window repaint before StartMeasurement
            // runs.
            FadeOut(50);
            Application.DoEvents();
            // A false return from StartMeasurement cancels the measurement and returns to the
            // layout form, so this form never stays open without a running measurement.
            if(!objMeasurementProcessor.StartMeasurement())
            {
                objMeasurementProcessor.CancelMeasurement();
                ShowMeasurementLayoutForm(objMeasurement);
                Close();
                Dispose();
            }
            else
            {
                FadeIn();
                Refresh();
                hstMnu.Refresh();
                // Slope columns are shown only for geometry measurements, matching the empty
                // header InitDataGrid sets otherwise.
                colSlopeX.Visible =
                colSlopeY.Visible =
                colSlopeZ.Visible =
                colSlopeD.Visible =
                colSlopeLaser.Visible = objMeasurementProcessor.CurrentFigure.IsGeometryMeasurement;
                // Pending layout and paint messages are processed before focus is moved to a
                // terminal input.
                Application.DoEvents();
                SetTerminalInputFocus();
            }
        }

        /// <summary>
        /// Chooses where keyboard input goes for the current figure; with no current figure, focus
        /// is left unchanged.
        /// </summary>
        private void SetTerminalInputFocus()
        {
            if (objMeasurementProcessor.CurrentFigure == null)
                return;
            // Free placement reveals the first device panel and focuses its monitor so values can
            // be typed in directly.
            if (objMeasurementProcessor.CurrentFigure.WayOfMeasurement == enmWayOfMeasurement.FreePlacement)
            {
                mnuProcessing.pnlDevice001.Visibility = System.Windows.Visibility.Visible;
                mnuProcessing.monDevice001.Visibility = System.Windows.Visibility.Visible;
                mnuProcessing.monDevice001.Focus();
            }
            else
            {
                // For other ways of measuring, a figure without a cross laser focuses the 2D
                // layout. Otherwise the first monitor bound to a cross-laser device, checked in
                // order 001 to 005, receives focus; if none matches, focus is not moved.
                CFigureDevice objCFigureDevice1 = objMeasurementProcessor.CurrentFigure.FigureDevices.Find(p => p.Device.MeasurementDeviceType == enmMeasurementDeviceType.CrossLaser);
                if (objCFigureDevice1 == null)
                    objFigureLayout2D.Focus();
                else
                {
                    if (mnuProcessing.monDevice001.MeasurementDevice != null && mnuProcessing.monDevice001.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.CrossLaser)
                        mnuProcessing.monDevice001.Focus();
                    else if (mnuProcessing.monDevice002.MeasurementDevice != null && mnuProcessing.monDevice002.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.CrossLaser)
                        mnuProcessing.monDevice002.Focus();
                    else if (mnuProcessing.monDevice003.MeasurementDevice != null && mnuProcessing.monDevice003.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.CrossLaser)
                        mnuProcessing.monDevice003.Focus();
                    else if (mnuProcessing.monDevice004.MeasurementDevice != null && mnuProcessing.monDevice004.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.CrossLaser)
                        mnuProcessing.monDevice004.Focus();
                    else if (mnuProcessing.monDevice005.MeasurementDevice != null && mnuProcessing.monDevice005.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.CrossLaser)
                        mnuProcessing.monDevice005.Focus();
                }
            } 
        }
        
        private void ProcessKeyDown(KeyEventArgs e)
        {
            // Only Return is handled. In DetectedFigure it measures a step. In Measuring it
            // commits the current step unless the measurement is already complete. Every other
            // state ignores the key.
            if (e.KeyCode == Keys.Return)
            {
                switch (objMeasurement.MeasurementState)
                {
                    case enmMeasurementState.DetectedFigure:
                        objMeasurementProcessor.MeasureStep();
                        break;
                    case enmMeasurementState.Measuring:
                        if (objMeasurement.IsCompleted)
                            break;
                        objMeasurementProcessor.CommitStep();
                        break;
                }
            }
        }

        private void OnFormClosing(FormClosingEventArgs e)
        {
            CTrace.TraceStartMethod(e);
            // The prompt appears only while a measurement is running. Answering No sets e.Cancel
            // and keeps the form open. Answering Yes cancels the measurement and detaches this
            // form's events before closing. When nothing is measuring, the form closes without a
            // prompt.
            if (objMeasurement.IsMeasuring)
            {
                if (MessageBox.Show(this, Translation.msg_do_you_want_to_cancel_actual_measurement, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                objMeasurementProcessor.CancelMeasurement();
                DettachEvents();
            }
            // Forces a full garbage collection while the form closes.
            GC.Collect();
            CTrace.TraceEndMethod();
        }

        private void OnMeasurementStepCompleted(SMeasurementStepCompletedArgs e)
        {
            // The local variable named Text hides the form's Text property; the angle is formatted
            // in the device settings angle unit and goes only to the 2D layout, not to the window
            // title.
            string Text = Angle.ToString(e.Step.MeasuredAngle, Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit, new UnitFormatSettings?(), false, 1, true, true);
            // Preview mode needs both an open incomplete-figure preview and at least one measured
            // step on the current line; for example, a line with steps marked measured, unmeasured
            // gives a count of 1, so preview is on.
            objFigureLayout2D.IsFigurePreview = frmIncompleteFigurePreview != null && objMeasurementProcessor.CurrentLine != null && objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured).Count() >= 1;
            objFigureLayout2D.Text = Text;
            objFigureLayout2D.Text = "";
        }
    }
}
