/*
 * Connects the measurement form to the measurement processor, the device monitors and its own
 * buttons and menu. Processor events can arrive on other threads, so each handler that touches
 * controls first checks InvokeRequired and re-enters itself on the UI thread through a synchronous
 * Invoke. From there the handlers either hand work back to objMeasurementProcessor (measure,
 * commit, back, repeat, swap) or call form-level routines such as OnCancelMeasurement and
 * OnConfirmMeasurement. Modal dialogs show user instructions, laser errors and direction changes,
 * while shared form state (mnuProcessing, objFigureLayout2D, the preview form and its flag) is
 * updated as figures, lines and states change. On close, events are detached before the processor
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;

namespace Calsaria.Mts.App
{
    #region FMeasurementProcess

    public partial class FMeasurementProcess : FormMtsApp
    {
        #region Methods (2) 

        // Private Methods (2) 

        private Brush GetBrush(CFigureDevice fd)
        {
            // The colour is picked from the direction after Abs(), so horizontal and weather
            // station share red, and any direction value not listed here falls to a transparent
            // brush.
            switch (fd.DeviceDirection.Abs())
            {
                case enmMeasurementDirection.Horizontal:
                case enmMeasurementDirection.WeatherStation:
                    return Brushes.Red;
                case enmMeasurementDirection.Vertical:
                    return Brushes.Blue;
                case enmMeasurementDirection.Slope:
                    return Brushes.Green;
                case enmMeasurementDirection.Yaw:
                    return Brushes.BlueViolet;
                default:
                    return Brushes.Transparent;
            }
        }

        #endregion Methods 
         
        #region Event Handlers (66) 

        // Private Event Handlers (66) 

        private void OnMeasurementDeviceDirectionChanged(List<CFigureDevice> lstFigureDevices)
        {
            // An empty list returns before any marshalling, so no dialog opens when no device
            // changed direction.
            if (lstFigureDevices.Count == 0)
                return;

            // Invoke is synchronous, so the raising thread stays blocked until the dialog below
            // has been closed on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { OnMeasurementDeviceDirectionChanged(lstFigureDevices); }));
                return;
            }

            // zeige Meldung an
            FChangeDeviceMessageBox dlg = new FChangeDeviceMessageBox(Translation.msg_attention_change_of_direction, objMeasurement.DeviceManager, lstFigureDevices);
            // ShowDialog blocks until the user dismisses the message; a form shown modally is not
            // disposed on close, so Close and Dispose release it explicitly.
            dlg.ShowDialog(this);
            dlg.Close();
            dlg.Dispose();
        }

        /// <summary>
        /// There is no InvokeRequired check here, so callers must already be on the UI thread. Rows
        /// 0 to 4 of tlpMeasurementValues belong to X, Y, Z, D and yaw; a hidden row gets absolute
        /// height 0 and a shown row 100 percent, so shown rows share the space equally (X and Z
        /// shown gives each half).
        /// </summary>
        private void OnCurrentMeasuringFigureChanged(CFigure objFigure)
        {
            // The grid is rebuilt for the new figure before its rows and columns are shown or
            // hidden below.
            InitDataGrid();

            if (!objFigure.HasDeviceStepsX)
            {
                tlpMeasurementValues.RowStyles[0].SizeType = SizeType.Absolute;
                tlpMeasurementValues.RowStyles[0].Height = 0f;
            }
            else
            {
                tlpMeasurementValues.RowStyles[0].SizeType = SizeType.Percent;
                tlpMeasurementValues.RowStyles[0].Height = 100f;
            }

            if (!objFigure.HasDeviceStepsY)
            {

                tlpMeasurementValues.RowStyles[1].SizeType = SizeType.Absolute;
                tlpMeasurementValues.RowStyles[1].Height = 0f;
            }
            else
            {
                tlpMeasurementValues.RowStyles[1].SizeType = SizeType.Percent;
                tlpMeasurementValues.RowStyles[1].Height = 100f;
            }

            if (!objFigure.HasDeviceStepsZ)
            {

                tlpMeasurementValues.RowStyles[2].SizeType = SizeType.Absolute;
                tlpMeasurementValues.RowStyles[2].Height = 0f;
            }
            else
            {
                tlpMeasurementValues.RowStyles[2].SizeType = SizeType.Percent;
                tlpMeasurementValues.RowStyles[2].Height = 100f;
            }

            if (!objFigure.HasDeviceStepsD)
            {

                tlpMeasurementValues.RowStyles[3].SizeType = SizeType.Absolute;
                tlpMeasurementValues.RowStyles[3].Height = 0f;
            }
            else
            {
                tlpMeasurementValues.RowStyles[3].SizeType = SizeType.Percent;
                tlpMeasurementValues.RowStyles[3].Height = 100f;
            }

            if (!objFigure.MeasureYaw)
            {

                tlpMeasurementValues.RowStyles[4].SizeType = SizeType.Absolute;
                tlpMeasurementValues.RowStyles[4].Height = 0f;
            }
            else
            {
                tlpMeasurementValues.RowStyles[4].SizeType = SizeType.Percent;
                tlpMeasurementValues.RowStyles[4].Height = 100f;
            }

            // For multi-axis, simple level and angular proofs, the figure name columns are left as
            // they are. For other figures, all five name columns follow complexity, and a child
            // figure takes the value from its parent instead of from itself.
            if (objFigure.FigureType != enmFigureType.MultiAxisMeasurementProof &&
                objFigure.FigureType != enmFigureType.SimpleLevelProof &&
                objFigure.FigureType != enmFigureType.AngularMeasurementProof)
            {
                colFigureNameX.Visible =
                colFigureNameY.Visible =
                colFigureNameZ.Visible =
                colFigureNameD.Visible =
                colFigureNameLaser.Visible =
                objFigure.IsChildFigure ? objFigure.ParentFigure.IsComplexFigure : objFigure.IsComplexFigure;
            }

            // The swap-device panel appears only for a 360 angular X modifier that has no
            // autocollimation telescope among its devices; an empty device list also counts as
            // none and shows the panel.
            if (objFigure.FigureType == enmFigureType.AngularMeasurementModifierX &&
                objFigure.WayOfMeasurement == enmWayOfMeasurement._360   &&
                objFigure.FigureDevices.Where(p=>p.Device.MeasurementDeviceType == enmMeasurementDeviceType.AutoCollimationTelescope).Count() == 0)
                mnuProcessing.ShowSwapDevicePanel();
            else
                mnuProcessing.HideSwapDevicesPanel();

            

            // All five slope headers get the same text: for geometry measurements the assessment
            // unit postfix, a slash and the translated step length text, otherwise an empty
            // string.
            colSlopeZ.HeaderText = colSlopeLaser.HeaderText = colSlopeD.HeaderText = colSlopeY.HeaderText = colSlopeX.HeaderText = objFigure.IsGeometryMeasurement ? Measurement.Config.GeneralSettings.AssessmentUnit.GetPostfix() + "/" + Translation.txt_step_length : "";
        }

        /// <summary>
        /// The sender is cast to CMeasurementProcessor, so only the processor may raise this event;
        /// a null line or a processor without a current figure ends the handler after that cast.
        /// </summary>
        private void OnCurrentMeasuringLineChanged(object sender, CLine objLine)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { OnCurrentMeasuringLineChanged(sender, objLine); }));
                return;
            }

            // Handling of measuring lines of a level proof
            CMeasurementProcessor objMeasurementProcessor = (CMeasurementProcessor)sender;

            if (objLine == null || objMeasurementProcessor.CurrentFigure == null) return;

            //Quer- und Höhenwinkel
            if (objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.AngularMeasurementModifierX &&
                !objMeasurementProcessor.ReferenceDevicesSwapped)
            {
                // Swapping is offered only while the references have not been swapped yet, the
                // parent figure's device is multiaxis and the line is not the last one in the
                // horizontal or vertical direction. For this figure type the line's begin time is
                // also stamped each time it becomes current.
                mnuProcessing.cmdSwapReferenceDevices.IsEnabled =
                    objLine.ParentFigure.IsMeasurementDeviceMultiaxis() &&
                    !(objLine.IsLastLineInDirection(enmMeasurementDirection.Horizontal) ||
                      objLine.IsLastLineInDirection(enmMeasurementDirection.Vertical));
                objLine.DateTimeBegin = DateTime.Now;
            }
            
            //Straightness proof
            if (objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.StraightnessMeasurementProof)
                if (objMeasurementProcessor.CurrentFigure.Lines.Where(p => p.IsMeasured).Count() == 0 || objMeasurementProcessor.CurrentFigure.Lines.Where(p => p.IsMeasured).Count() == 2)
                    objFigureLayout2D.SetCoordinatePlain(enmCoordinatePlain.XY);
                else
                    objFigureLayout2D.SetCoordinatePlain(enmCoordinatePlain.YZ);
            
            //Level proof
            else if (objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.AngularMeasurementProof)
            {                
                // The line must be one of CurrentFigure.Lines, or Find yields null. Lines of a
                // straightness sub-figure and reference lines are drawn in XY, other lines in YZ.
                // Straightness proofs above use a count of measured lines instead: 0 or 2 gives
                // XY, while 1 or 3 and more gives YZ.
                if (objMeasurementProcessor.CurrentFigure.Lines.Find(p => p == objLine).ParentFigure.FigureType == enmFigureType.Straightness)
                    objFigureLayout2D.SetCoordinatePlain(enmCoordinatePlain.XY);
                else if (objLine.IsReferenceLine)
                    objFigureLayout2D.SetCoordinatePlain(enmCoordinatePlain.XY);
                else
                    objFigureLayout2D.SetCoordinatePlain(enmCoordinatePlain.YZ);
            }
        }

        /// <summary>
        /// Main method for all processes concerning the intrumental correction and indicator correction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="objFigure"></param>
        private void OnInstrumentAngularErrorChanged(object sender, CFigure objFigure)
        {
            // Marshalled so that the monitor controls in mnuProcessing are only updated on the UI
            // thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { OnInstrumentAngularErrorChanged(sender, objFigure); }));
                return;
            }
        
            //Instrumental correction necessity figures. & Indicator bias figures.
            bool manualZero = true;

            // When the manual instrumental angular error setting is on and the current figure
            // still has an error of exactly 0, manualZero becomes false and neither monitor below
            // is updated.
            if (Measurement.Config.GeneralSettings.ManualInstrumentalAngularError && objMeasurementProcessor.CurrentFigure.InstrumentAngularError == 0)
            {
                manualZero = false;
            }

            // Three parts must all hold. First, the figure kind qualifies: angular measurement,
            // straightness proof, a selected angular proof, an absolute plane or single-point
            // straight figure, or a child of an absolute Euclidian figure. Second, the first
            // figure device points in slope or autocollimation direction. Third, manualZero is
            // set. FigureDevices must not be empty, because First() is taken.
            if ((  
                     objFigure.FigureType == enmFigureType.AngularMeasurement 
                  || objFigure.FigureType == enmFigureType.StraightnessMeasurementProof 
                  || objMeasurement.SelectedFigure.FigureType == enmFigureType.AngularMeasurementProof 
                  || ((objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.Plane_Twoline || objMeasurementProcessor.CurrentFigure.BaseFigure == enmBaseFigures.Straight_Onepoint) 
                      && objMeasurementProcessor.CurrentFigure.IsAbsolute) 
                  || (objFigure.ParentFigure != null 
                      && (objFigure.ParentFigure.BaseFigure == enmBaseFigures.Euclidian_Threeline || objFigure.ParentFigure.BaseFigure == enmBaseFigures.Euclidian_Twoline)
                      && objFigure.ParentFigure.IsAbsolute)
                ) 
                && (objFigure.FigureDevices.First().DeviceDirection == enmMeasurementDirection.Slope 
                    || objFigure.FigureDevices.First().DeviceDirection == enmMeasurementDirection.AutoCollimation) 
                && manualZero)
            {
                // The figure's instrumental angular error always goes to monDevice002 when the
                // conditions hold; monDevice003 also gets the device itself, unless that device is
                // an autocollimation telescope.
                mnuProcessing.monDevice002.SetInstrumentAngularError(objFigure.InstrumentAngularError);

                if (!(objFigure.FigureDevices.First().Device.MeasurementDeviceType == enmMeasurementDeviceType.AutoCollimationTelescope))
                    mnuProcessing.monDevice003.SetMeasurementDevice(objFigure.FigureDevices.First().Device, objFigure.InstrumentAngularError);

            }
        }
        
        /// <summary>
        /// The form is disabled while an instruction dialog is open, and the finally block enables
        /// it again even if a dialog throws. Because callers reach this through a synchronous
        /// Invoke, they read args.Cancel only after the choice below has been made.
        /// </summary>
        private void OnPerformUserAction(CPerformUserActionEventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { OnPerformUserAction(args); }));
                return;
            }

            try
            {
                this.Enabled = false;

                switch (args.UserAction)
                {
                    case enmUserAction.None:
                        break;
                    case enmUserAction.CompleteFigureOrContinue:


                        // The incomplete figure preview is owned by the measurement's parent form;
                        // its Action is read before the dialog is closed and disposed.
                        FIncompleteFigurePreview frmIncompletePreview = new FIncompleteFigurePreview(objMeasurementProcessor, false);                        
                        frmIncompletePreview.ShowDialog(objMeasurement.ParentForm);
                        enmIncompleteMeasurementAction action = frmIncompletePreview.Action;
                        frmIncompletePreview.Close();
                        frmIncompletePreview.Dispose();

                        // Cancel all cancels the measurement and sets Cancel. Continuing at the
                        // previous location clears Cancel, and a plain continue sets it. Any other
                        // action leaves args.Cancel as the processor passed it.
                        switch (action)
                        {
                            case enmIncompleteMeasurementAction.CancelAll:
                                OnCancelMeasurement();
                                args.Cancel = true;
                                break;
                            case enmIncompleteMeasurementAction.ContinueAtPreviousLocation:
                                args.Cancel = false;
                                break;
                            case enmIncompleteMeasurementAction.Continue:
                                args.Cancel = true;
                                break;
                        }

                        this.Enabled = false;
                        break;
                    case enmUserAction.MakeReversalMeasurement:
                        // The reversal measurement is delegated to the processor's current
                        // measurement device, with no dialog.
                        objMeasurementProcessor.MeasurementDevice.PerformReversalMeasurement();
                        break;
                    case enmUserAction.DisplayInfo:
                        // Each remaining action shows the same info dialog with empty text and a
                        // picture of the step the user has to carry out, then closes and disposes
                        // it.
                        FInfoEx frmInfoEx = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_support_measuring_beam);
                        frmInfoEx.ShowDialog(this);
                        frmInfoEx.Close();
                        frmInfoEx.Dispose();
                        break;
                    case enmUserAction.Move_Support_And_Measure:


                        FInfoEx frmInfoEx1 = null;
                        // A simple level proof uses the second support picture here, so for that
                        // figure type this action looks the same as Move_Support_And_Measure_2.
                        if (objMeasurementProcessor.CurrentFigure.FigureType == enmFigureType.SimpleLevelProof)
                            frmInfoEx1 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_move_straight_edge_to_support_and_measure_2);
                        else
                            frmInfoEx1 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_move_straight_edge_to_support_and_measure_1);

                        frmInfoEx1.ShowDialog(this);
                        frmInfoEx1.Close();
                        frmInfoEx1.Dispose();
                        break;
                    case enmUserAction.Move_Support_And_Measure_2:

                        FInfoEx frmInfoEx2 = null;
                        frmInfoEx2 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_move_straight_edge_to_support_and_measure_2);

                        frmInfoEx2.ShowDialog(this);
                        frmInfoEx2.Close();
                        frmInfoEx2.Dispose();
                        break;
                    case enmUserAction.MoveEquipmentToL1AndMeasure:
                        FInfoEx frmInfoEx3 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_l1);
                        frmInfoEx3.ShowDialog(this);
                        frmInfoEx3.Close();
                        frmInfoEx3.Dispose();
                        break;

                    case enmUserAction.MoveEquipmentToL2AndMeasure:
                        FInfoEx frmInfoEx4 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_l2);
                        frmInfoEx4.ShowDialog(this);
                        frmInfoEx4.Close();
                        frmInfoEx4.Dispose();
                        break;

                    case enmUserAction.MoveSupportToF1AndMeasure:
                        FInfoEx frmInfoEx5 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_support_f1);
                        frmInfoEx5.ShowDialog(this);
                        frmInfoEx5.Close();
                        frmInfoEx5.Dispose();
                        break;

                    case enmUserAction.MoveSupportToF2AndMeasure:
                        FInfoEx frmInfoEx6 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_support_f2);
                        frmInfoEx6.ShowDialog(this);
                        frmInfoEx6.Close();
                        frmInfoEx6.Dispose();
                        break;

                    case enmUserAction.MoveEquipmentFromL1ToL2AndMeasure:
                        FInfoEx frmInfoEx7 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_l1_to_l2);
                        frmInfoEx7.ShowDialog(this);
                        frmInfoEx7.Close();
                        frmInfoEx7.Dispose();
                        break;

                    case enmUserAction.MoveEquipmentFromL2ToL1AndMeasure:
                        FInfoEx frmInfoEx8 = new FInfoEx(objMeasurement.DeviceManager, "", Properties.Resources.img_measure_l2_to_l1);
                        frmInfoEx8.ShowDialog(this);
                        frmInfoEx8.Close();
                        frmInfoEx8.Dispose();
                        break;

                }
            }
            finally
            {
                this.Enabled = true;
            }
        }

        private void OnZapperStateChanged(SZapperStateEventArgs e)
        {
            // This check happens before marshalling, so zapper signals during a reversal
            // measurement are dropped on the raising thread.
            if (objMeasurement.IsReversalMeasuring)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { OnZapperStateChanged(e); }));
                return;
            }

            // Only a true state triggers an action. The step runs on the thread pool through
            // Task.Run, so the UI thread is not held while the processor measures or commits;
            // which step runs depends on the current measurement state.
            if (e.CurrentState == true)
            {
                switch (objMeasurement.MeasurementState)
                {
                    case enmMeasurementState.MeasureStep:
                        Task.Run(() => objMeasurementProcessor.MeasureStep());
                        break;
                    case enmMeasurementState.ConfirmStep:
                        // In the confirm state, nothing is committed once the measurement is
                        // already completed.
                        if (objMeasurement.IsCompleted)
                            break;
                        Task.Run(() => objMeasurementProcessor.CommitStep());
                        break;
                }
                
            }
        }

        private void OnLaserError(object sender, SLaserErrorEventArgs args)
        {
            try
            {
                // A laser event that arrives after the form is disposed is ignored before any
                // Invoke is tried on it.
                if (IsDisposed)
                    return;

                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => { OnLaserError(sender, args); }));
                    return;
                }

                // Errors are only reported during a normal measurement; during a reversal
                // measurement or while idle they are ignored.
                if (objMeasurement.IsReversalMeasuring)
                    return;

                if (!objMeasurement.IsMeasuring)
                    return;

                // The device may be null when the event has no sender; then the error-clearing
                // calls below are skipped.
                CMeasurementDevice dev = (sender == null ? null : (CMeasurementDevice)sender);

                // show error
                string s = Translation.txt_laser_error_has_occured + "\n\n";
                // The message is the translated header, a blank line, then the error code and the
                // description, each after a tab-separated label.
                s += "Code :\t" + args.ErrorCode.ToString() + "\n";
                s += "Message:\t" + args.ErrorDescription;
                DialogResult result = MessageBox.Show(this, s, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                // Any answer other than Yes clears the device error and then cancels the whole
                // measurement. Yes resets the current line so it can be measured again, then
                // clears the error.
                if (result != DialogResult.Yes)
                {
                    if (dev != null)
                        dev.ClearError();
                    OnCancelMeasurement();
                    return;
                }

                // do it again, no problem
                objMeasurementProcessor.ResetLine();
                if (dev != null)
                    dev.ClearError();
            }
            catch (ThreadAbortException)
            {
                // do nothing
            }
            catch (Exception ex)
            {
                // The current method and the exception are wrapped for the trace log and then
                // shown to the user.
                ErrorEventArguments args2 = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args2);
                CException.ShowException(args2);
            }
        }

        private void OnReversalMeasurementStateChanged(Devices.enmReversalMeasurementState reversalMeasurementState)
        {
            // Only a cancelled reversal measurement resets the unit combo boxes, using the angle
            // unit postfix and format string from the device general settings.
            if (reversalMeasurementState == Devices.enmReversalMeasurementState.RM_MEASUREMENT_CANCELLED)
            {
                mnuProcessing.cboAngleUnit.Text = Support.Units.AngleUnitExtensionMethods.GetPostfix(Devices.Config.GeneralSettings.AngleUnit);
                mnuProcessing.cboAngleUnitFormat.Text = Devices.Config.GeneralSettings.AngleUnitFormat.FormatString;
            }
        }

        private void FMeasurementProcess_Load(object sender, EventArgs e)
        {
            // Form lifecycle events only forward to the form routines OnLoad, OnFormClosing and
            // ProcessKeyDown.
            OnLoad();
        }

        private void FMeasurementProcess_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnFormClosing(e);
        }

        private void FMeasurementProcess_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Events are detached before the processor is disposed, so no processor event comes
            // back into this form during or after disposal.
            DettachEvents();
            objMeasurementProcessor.Dispose();
        }

        private void FMeasurementProcess_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeyDown(e);
        }

        private void cmdMeasure_Click(object sender, EventArgs e)
        {
            // The form buttons call the processor directly on the UI thread, unlike the zapper
            // path, which uses Task.Run.
            objMeasurementProcessor.MeasureStep(0);
        }

        private void cmdContinue_Click(object sender, EventArgs e)
        {
            objMeasurementProcessor.CommitStep();
        }

        private void cmdBack_Click(object sender, EventArgs e)
        {
            objMeasurementProcessor.BackStep();
        }

        private void cmdRepeat_Click(object sender, EventArgs e)
        {
            objMeasurementProcessor.RepeatStep();
        }

        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            OnConfirmMeasurement();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            OnCancelMeasurement();
        }

        private void mnuProcessing_SwapReferenceDevicesClicked(object sender, EventArgs e)
        {
            // SwapReference returning true disables the swap button, and false keeps it enabled;
            // nothing happens without a processor.
            if (objMeasurementProcessor != null)
                mnuProcessing.cmdSwapReferenceDevices.IsEnabled = !objMeasurementProcessor.SwapReference(this);
        }

        private void mnuProcessing_PreviewResultClicked(object sender, EventArgs e)
        {
            // The flag follows the check state. A preview opens only when none is open, a current
            // figure exists, the current line has at least one measured step and the state is
            // ConfirmStep. IsChecked must have a value.
            if (mnuProcessing.cmdPreviewResult.IsChecked.Value)
            {
                blnShowIncompleteFigurePreview = true;
                if (frmIncompleteFigurePreview == null && objMeasurementProcessor.CurrentFigure != null && objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured).Count() >= 1)
                    if (currentMeasurementState == enmMeasurementState.ConfirmStep)
                    {
                        ShowIncompleteFigurePreview();
                        // The layout is marked as a preview only if ShowIncompleteFigurePreview
                        // actually left a preview form behind.
                        objFigureLayout2D.IsFigurePreview = (frmIncompleteFigurePreview != null);
                        objFigureLayout2D.Refresh();
                    }
            }
            else
            {
                blnShowIncompleteFigurePreview = false;
                if (frmIncompleteFigurePreview != null)
                {
                    // Unchecking closes, disposes and forgets the preview form, so a later check
                    // can open a fresh one.
                    frmIncompleteFigurePreview.Close();
                    frmIncompleteFigurePreview.Dispose();
                    frmIncompleteFigurePreview = null;
                    objFigureLayout2D.IsFigurePreview = (frmIncompleteFigurePreview != null);
                    objFigureLayout2D.Refresh();

                }
            }
        }

        private void mnuProcessing_MeasureButtonClicked(object sender, EventArgs e)
        {
            objMeasurementProcessor.MeasureStep(0);
        }

        private void mnuProcessing_ContinueButtonClicked(object sender, EventArgs e)
        {
            objMeasurementProcessor.CommitStep();

            // If committing the step marked the measurement as cancelled, the layout form is shown
            // again and this form is closed and disposed.
            if(objMeasurementProcessor.IsMeasurementCancelled)
            {
                    ShowMeasurementLayoutForm(objMeasurement);
                    this.Close();
                    this.Dispose();
            }
        }
        private void mnuProcessing_BackButtonClicked(object sender, EventArgs e)
        {
            // The menu back button goes through OnBackStep, while cmdBack above calls the
            // processor's BackStep directly.
            OnBackStep();
        }

        private void mnuProcessing_RepeatButtonClicked(object sender, EventArgs e)
        {
            objMeasurementProcessor.RepeatStep();
        }

        private void mnuProcessing_ConfirmButtonClicked(object sender, EventArgs e)
        {
            OnConfirmMeasurement();
        }

        private void mnuProcessing_CancelButtonClicked(object sender, EventArgs e)
        {
            OnCancelMeasurement();
        }

        private void mnuProcessing_AngleUnitFormatChanged(object sender, EventArgs e)
        {
            // Unit and format changes from the menu are passed to the form routines without
            // arguments.
            OnAngleUnitFormatChanged();
        }

        private void mnuProcessing_AngleUnitChanged(object sender, EventArgs e)
        {
            OnAngleUnitChanged();
        }

        private void mnuProcessing_HelpButtonClicked(object sender, EventArgs e)
        {
            // Help opens the file set as the help provider's namespace.
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        private void grdMeasuredValues_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The sender is cast to DataGridView, so this handler is meant only for grid cell
            // formatting events.
            OnCellFormatting((DataGridView)sender, e);
        }

        private void objMeasurementLayout_FocusedFigureChanged(object sender, CFigure objFigure)
        {
            // The figure focused in the layout becomes the one drawn in the 2D view.
            objFigureLayout2D.SetFigure(objFigure);
        }

        private void objMeasurement_MeasurementStepCompleted(object sender, SMeasurementStepCompletedArgs e)
        {
            OnMeasurementStepCompleted(e);
        }

        private void objMeasurement_RepaintLayoutControls(object sender, EventArgs e)
        {
            objFigureLayout2D.Refresh();
        }

        private void objMeasurement_MeasurementStateChanged(object sender, enmMeasurementState measurementState, SMeasurementStepCompletedArgs args)
        {
            // The sender is cast to CMeasurementProcessor, so this event must come from the
            // processor.
            OnMeasurementStateChanged((CMeasurementProcessor)sender, measurementState, args);
        }

        private void objMeasurement_MeasurementDeviceDirectionChanged(object sender, CFigure fig, List<CFigureDevice> lstFigureDevices)
        {
            // The figure argument is ignored; only the list of changed devices is passed on.
            OnMeasurementDeviceDirectionChanged(lstFigureDevices);
        }

        private void objMeasurement_CurrentUsedMeasurementDevicesChanged(object sender, CFigure objCurrentFigure, List<CFigureDevice> lstLastFigureDevices, List<CFigureDevice> lstFigureDevices)
        {
            // Both the previous and the new device lists are forwarded, so the form can compare
            // them.
            OnCurrentUsedMeasurementDevicesChanged(lstLastFigureDevices, lstFigureDevices);
        }

        private void objMeasurement_CurrentMeasuringFigureChanged(object sender, CFigure objFigure)
        {
        }

        private void objMeasurement_CurrentMeasuringLineChanged(object sender, CLine objLine)
        {
            // The original sender is passed on, because OnCurrentMeasuringLineChanged casts it to
            // the processor.
            OnCurrentMeasuringLineChanged(sender, objLine);
        }

        private void objMeasurement_InstrumentAngularErrorChanged(object sender, CFigure objFigure)
        {
            OnInstrumentAngularErrorChanged(sender, objFigure);
        }

        private void objMeasurementProcessor_ScatterLimitChanged(object sender, double dblNewScatterLimit)
        {
            // The new scatter limit is converted into the configured angle unit and written with
            // the configured format string.
            mnuProcessing.txtScatterLimit.Content = Support.Units.AngleUnitExtensionMethods.ConvertTo(Devices.Config.GeneralSettings.AngleUnit, dblNewScatterLimit).ToString(Devices.Config.GeneralSettings.AngleUnitFormat.FormatString);
        }

        private void monTerminalInput_ValueCommitted(object sender, CMeasurementDevice md, double dblValue)
        {
            // A value typed at the terminal is forwarded together with the device it belongs to.
            OnTerminalInputCommitted(md, dblValue);
        }

        private void tlpMeasurementValues_Paint(object sender, PaintEventArgs e)
        {
        }

        private void objMeasurementProcessor_MeasurementCanceled(object sender, CMeasurement objMeasurement)
        {
            // A cancel raised by the processor takes the same path as the cancel buttons.
            OnCancelMeasurement();
        }

        private void objMeasurementProcessor_PerformUserAction(object sender, CPerformUserActionEventArgs args)
        {
            // User actions from the processor go to OnPerformUserAction, which marshals itself
            // onto the UI thread.
            OnPerformUserAction(args);
        }

        private void objMeasurementProcessor_ZapperStateChanged(object sender, SZapperStateEventArgs e)
        {
            // Zapper events are filtered and marshalled in OnZapperStateChanged, not here.
            OnZapperStateChanged(e);
        }

        private void objMeasurementProcessor_LaserError(object objSender, SLaserErrorEventArgs args)
        {
            // Laser errors keep their sender, so the device's error can be cleared afterwards.
            OnLaserError(objSender, args);
        }

        #endregion Event Handlers 

    }

    #endregion FMeasurementProcess
}
