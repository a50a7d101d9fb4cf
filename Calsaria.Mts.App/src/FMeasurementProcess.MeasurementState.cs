/*
 * Reacts to state changes reported by the measurement processor by updating the ribbon buttons,
 * the five device monitors, the 2D and 3D figure layouts and a floating preview window for the
 * incomplete figure. Each call first moves onto the form's UI thread and records the new state in
 * currentMeasurementState. When the measurement is complete, a clone of the selected figure (or of
 * its parent) is assessed and shown in the 3D layout. Otherwise the reported state decides the
 * button set and what the 2D layout shows. The field frmIncompleteFigurePreview is shared state:
 * ShowIncompleteFigurePreview creates it, and the state handler shows, hides or refreshes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Calsaria.Mts;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using static Calsaria.Mts.Measurement.Config;
using Calsaria.Support.Units;
using static Calsaria.Mts.Measurement.CMeasurement;
using static Calsaria.Mts.Measurement.CMeasurementProcessor;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementProcess : FormMtsApp
    {
        /// <summary>
        /// Handles one state notification. A finished measurement takes the first branch whatever
        /// state is reported; otherwise the preview updates shared by all states run first, then
        /// the state switch, then the final hiding of the preview window and the redraw.
        /// </summary>
        private void OnMeasurementStateChanged(CMeasurementProcessor objMeasurementProcessor, enmMeasurementState measurementState, SMeasurementStepCompletedArgs args)
        {
            // If the function got called from a thread different than the one that UI control was created on do this:
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the processor's thread waits until the UI thread has
                // rerun this method with the same arguments before it goes on.
                Invoke(new MethodInvoker(delegate
                {
                    OnMeasurementStateChanged(objMeasurementProcessor, measurementState, args);
                    return;
                }));
            }
            else
            {
                // Normal thread
                currentMeasurementState = measurementState;

                // Completion is read from the form's own measurement object, not from
                // measurementState, so this branch wins even when a different state is reported.
                if (objMeasurement.IsCompleted == true)
                {
                    // Measurement was completed
                    // =========================
                    mnuProcessing.pnlPreviewResult.Visibility = Visibility.Collapsed;
                    mnuProcessing.cmdPreviewResult.IsChecked = false;
                    // A preview window that is still open is handled through the same handler as
                    // the preview toggle button, with the button unchecked first and null sender
                    // and arguments.
                    if (frmIncompleteFigurePreview != null) 
                        this.mnuProcessing_PreviewResultClicked(null, null);

                    // Once the measurement is finished only Back and Confirm stay available.
                    this.mnuProcessing.cmdMeasure.IsEnabled = false;
                    this.mnuProcessing.cmdContinue.IsEnabled = false;
                    this.mnuProcessing.cmdBack.IsEnabled = true;
                    this.mnuProcessing.cmdRepeat.IsEnabled = false;
                    this.mnuProcessing.cmdConfirm.IsEnabled = true;

                    // Disable devices
                    this.mnuProcessing.monDevice001.IsEnabled = this.mnuProcessing.monDevice002.IsEnabled = this.mnuProcessing.monDevice003.IsEnabled = this.mnuProcessing.monDevice004.IsEnabled = this.mnuProcessing.monDevice005.IsEnabled = false;

                    // The form stays disabled with a wait cursor while the figure is cloned and
                    // assessed; both are restored at the end of this branch.
                    this.Enabled = false;
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // wegen outputlistener (USB-Timing)
                    System.Windows.Forms.Application.DoEvents();

                    // Default settings for 3D preview
                    objMeasurement.SelectedFigure.IsClosingErrorCorrectionOn = false;
                    // These defaults are set on the selected figure before the clone below is
                    // made.
                    objMeasurement.SelectedFigure.AssessmentMode = enmAssessmentMode.Nominal2D;

                    // Turn on closing error correction for connection figures
                    if (objMeasurement.SelectedFigure.IsConnectionFigure == true)
                        objMeasurement.SelectedFigure.ParentFigure.IsClosingErrorCorrectionOn = true;
                    else if (objMeasurement.SelectedFigure.ChildFigures.Find(p => p.IsConnectionFigure == true) != null)
                        objMeasurement.SelectedFigure.IsClosingErrorCorrectionOn = true;

                    // Takes the first offered 3D view mode, or None when the figure offers none.
                    objMeasurement.SelectedFigure.ViewMode3D = objMeasurement.SelectedFigure.ViewModes3D.Count > 0 ? objMeasurement.SelectedFigure.ViewModes3D[0] : enmViewMode3D.None;

                    // Display no measuring values for a finished measurement
                    objFigureLayout3D.MeasurementValuesVisibility = enmMeasurementValueVisibility.None;

                    // For a child figure the whole parent is cloned, so the 3D view shows the
                    // parent together with its children rather than the single child.
                    CFigure objFigure = (objMeasurementProcessor.Measurement.SelectedFigure.IsChildFigure ? objMeasurementProcessor.Measurement.SelectedFigure.ParentFigure.Clone(objMeasurement) : objMeasurementProcessor.Measurement.SelectedFigure.Clone(objMeasurement));
                    objFigure.UpdateMeasuredReferenceAngles();

                    objFigure.RedrawOnAssessmentChange = true;
                    // Nominal2D is the assessment mode for ordinary figures; connected and star
                    // figures overwrite it below.
                    objFigure.AssessmentMode = enmAssessmentMode.Nominal2D;

                    // Star measurements are assessed with closing error too:
                    if (objFigure.ConnectPoints || objFigure.FigureType == enmFigureType.Star)
                    {
                        // for connected figures reference cannnot changed:
                        if (objFigure.ChildFigures.Where(p => p.IsConnectionFigure == true && p.IsMeasured == true).Count() ==
                            objFigure.ChildFigures.Where(p => p.IsConnectionFigure == false).Count() - 1  || objFigure.FigureType == enmFigureType.Star)
                        {
                            // The reference is locked for every star figure. It is also locked
                            // when the measured connection children number one less than the
                            // non-connection children. Example: four line children need three
                            // connections, so with three measured connections the count check 3 ==
                            // 4 - 1 holds. The || is applied after both counts are compared.
                            objFigure.CanChangeReference = false;
                        }
                        else
                        {
                            // Connected figures with connections still unmeasured keep a
                            // changeable reference.
                            objFigure.CanChangeReference = true;
                        }

                        // .. otherwise NGL curves would look bad
                        objFigure.AssessmentMode = enmAssessmentMode.NominalGeometricalReference2D;
                        // Connected and star figures always use RingSegmentMax_15. Other figures
                        // use their first assessment method and are not assessed when they have
                        // none.
                        objFigure.HasAssessmentScalaPerFigure = false;
                        // .. and for ICP and PC compare always the first line with the parent line
                        objFigure.CalculateAssessments(enmAssessmentMethod.RingSegmentMax_15);
                    }
                    else
                        if (objFigure.AssessmentMethods.Count > 0)
                             objFigure.CalculateAssessments(objFigure.AssessmentMethods[0]);

                    // Unlike the default set earlier, the clone keeps its current view mode when
                    // it offers none.
                    if (objFigure.ViewModes3D.Count > 0)
                        objFigure.ViewMode3D = objFigure.ViewModes3D[0];

                    // Zooming is skipped for an Undefined view mode, which a clone with no offered
                    // modes can still have.
                    this.objFigureLayout3D.SetFigure(objFigure);
                    if (objFigure.ViewMode3D != enmViewMode3D.Undefined)
                        objFigureLayout3D.ZoomFigurePreview(false);

                    // The hosted 3D layout takes the place of the 2D layout; the
                    // Ready_for_Measurement case switches them back.
                    this.objFigureLayout2D.Visible = false;
                    this.hstFigureLayout3D.Visible = true;

                    this.Enabled = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    // The preview button panel is visible for polynomial figures and for the Line,
                    // Star, ContourMeasurement, Bearing_Diameter, Bearing_ReferenceValue and LMS
                    // types, and collapsed for every other figure. Example: a non-polynomial Line
                    // figure gets Visible. With no current figure the panel keeps its previous
                    // visibility.
                    if (objMeasurementProcessor.CurrentFigure != null)
                        mnuProcessing.pnlPreviewResult.Visibility = ((objMeasurementProcessor.CurrentFigure.WayOfMeasurement != enmWayOfMeasurement.Polynomial &&
                                                                      objMeasurementProcessor.CurrentFigure.FigureType != enmFigureType.Line &&
                                                                      objMeasurementProcessor.CurrentFigure.FigureType != enmFigureType.Star &&
                                                                      objMeasurementProcessor.CurrentFigure.FigureType != enmFigureType.ContourMeasurement &&
                                                                      objMeasurementProcessor.CurrentFigure.FigureType != enmFigureType.Bearing_Diameter &&
                                                                      objMeasurementProcessor.CurrentFigure.FigureType != enmFigureType.Bearing_ReferenceValue &&
                                                                      objMeasurementProcessor.CurrentFigure.FigureType != enmFigureType.LMS)
                                                                     ? Visibility.Collapsed : Visibility.Visible);
                    // When the panel has just been collapsed, an open preview window goes through
                    // the toggle handler so the button state and the window stay in step.
                    if (mnuProcessing.pnlPreviewResult.Visibility == Visibility.Collapsed && frmIncompleteFigurePreview != null)
                    {
                        mnuProcessing.cmdPreviewResult.IsChecked = false;
                        this.mnuProcessing_PreviewResultClicked(null, null);
                    }

                    // The 2D layout is in preview mode only while a preview window exists and the
                    // current line has at least one measured step.
                    objFigureLayout2D.IsFigurePreview = (frmIncompleteFigurePreview != null && objMeasurementProcessor.CurrentLine != null && objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured == true).Count() >= 1);
                    objFigureLayout2D.Text = args.Info;

                    // A preview window is created only when the setting asks for it, none exists
                    // yet, at least one step of the current line is measured and the processor is
                    // waiting for the user to confirm the device references.
                    if (blnShowIncompleteFigurePreview == true && frmIncompleteFigurePreview == null && objMeasurementProcessor.CurrentFigure != null && objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured == true).Count() >= 1 && measurementState == enmMeasurementState.Waiting_VerifyDeviceReferencesConfirmation)
                    {
                        ShowIncompleteFigurePreview();
                    }

                    // States not listed here get only the shared updates above and the hiding and
                    // redraw below.
                    switch (measurementState)
                    {
                        // Measuring started
                        case enmMeasurementState.Measuring_Started:
                            // While a step is being measured only Cancel stays enabled, and the
                            // reference devices cannot be swapped.
                            this.mnuProcessing.cmdMeasure.IsEnabled = false;
                            this.mnuProcessing.cmdContinue.IsEnabled = false;
                            this.mnuProcessing.cmdBack.IsEnabled = false;
                            this.mnuProcessing.cmdRepeat.IsEnabled = false;
                            this.mnuProcessing.cmdCancel.IsEnabled = true;
                            this.mnuProcessing.cmdSwapReferenceDevices.IsEnabled = false;

                            break;

                        // Waiting for Device references confirmation
                        case enmMeasurementState.Waiting_VerifyDeviceReferencesConfirmation:
                            // Continue accepts the measured step and Repeat measures it again.
                            this.mnuProcessing.cmdMeasure.IsEnabled = false;
                            this.mnuProcessing.cmdContinue.IsEnabled = true;
                            this.mnuProcessing.cmdRepeat.IsEnabled = true;
                            this.mnuProcessing.cmdCancel.IsEnabled = true;

                            // Builds one line per measured angle, converted to the display unit
                            // and formatted; with no angles the text stays empty.
                            string strAngles = "";
                            // show angles
                            foreach (double dblAngle in args.Angles)
                            {
                                strAngles += args.AngleUnit.ConvertTo(dblAngle).ToString(args.FormatSettings.FormatString) + "\n";
                            }
                            // Polynomial figures keep the info text set above instead of the angle
                            // list.
                            if (args.Figure.WayOfMeasurement != enmWayOfMeasurement.Polynomial)
                            {
                                objFigureLayout2D.IsFigurePreview = (frmIncompleteFigurePreview != null && objMeasurementProcessor.CurrentLine != null && objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured == true).Count() >= 1);
                                objFigureLayout2D.Text = strAngles;
                            }
                            if (frmIncompleteFigurePreview != null && objMeasurementProcessor.CurrentLine != null && mnuProcessing.pnlPreviewResult.Visibility == Visibility.Visible)
                            {
                                // The window is hidden until the current line has a measured step,
                                // and redrawn with the latest values once it has one.
                                if (objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured == true).Count() < 1)
                                    frmIncompleteFigurePreview.Visible = false;
                                else
                                {
                                    frmIncompleteFigurePreview.Visible = true;
                                    frmIncompleteFigurePreview.UpdateFigure();
                                }
                            }
                            SetTerminalInputFocus();
                            break;

                        case enmMeasurementState.Figure_Completed:
                            // With MeasureAllFigures off and no figure left to measure, the user
                            // can only go back or confirm.
                            if (GeneralSettings.MeasureAllFigures == false && objMeasurementProcessor.CurrentFigure == null)
                            {
                                this.mnuProcessing.cmdContinue.IsEnabled = false;
                                this.mnuProcessing.cmdBack.IsEnabled = true;
                                this.mnuProcessing.cmdConfirm.IsEnabled = true;
                            }
                            this.ShowMeasurementValues();

                            // The monitors of all five devices are cleared after each finished
                            // figure.
                            List<UDeviceMonitorWPF> lstDevices = new List<UDeviceMonitorWPF>
                            {
                                mnuProcessing.monDevice001,
                                mnuProcessing.monDevice002,
                                mnuProcessing.monDevice003,
                                mnuProcessing.monDevice004,
                                mnuProcessing.monDevice005
                            };
                            foreach (UDeviceMonitorWPF objDevice in lstDevices)
                                    objDevice.Clear();
                            break;

                        // Filter is set, ready for measurement
                        case enmMeasurementState.Ready_for_Measurement:
                            // Measuring and device interaction are enabled again, and Continue,
                            // Repeat and Confirm wait for the next result.
                            this.mnuProcessing.cmdMeasure.IsEnabled = true;
                            this.mnuProcessing.cmdContinue.IsEnabled = false;
                            this.mnuProcessing.cmdRepeat.IsEnabled = false;
                            this.mnuProcessing.cmdConfirm.IsEnabled = false;

                            // Enable devices
                            this.mnuProcessing.monDevice001.IsEnabled = this.mnuProcessing.monDevice002.IsEnabled = this.mnuProcessing.monDevice003.IsEnabled = this.mnuProcessing.monDevice004.IsEnabled = this.mnuProcessing.monDevice005.IsEnabled = true;
                            this.mnuProcessing.cmdSwapReferenceDevices.IsEnabled = true;

                            // No way back from the very first measurable step
                            this.mnuProcessing.cmdBack.IsEnabled = !(
                                                                        (objMeasurementProcessor.CurrentFigure.IsFirstFigure || GeneralSettings.MeasureAllFigures == false) &&
                                                                        ( (!objMeasurementProcessor.CurrentFigure.IsChildFigure && objMeasurementProcessor.CurrentLine.IsFirstNotMeasuredLine) ||
                                                                           (objMeasurementProcessor.CurrentFigure.IsChildFigure && objMeasurementProcessor.CurrentLine == objMeasurementProcessor.CurrentFigure.FirstLine) ) &&
                                                                        ( (!objMeasurementProcessor.CurrentFigure.IsChildFigure && objMeasurementProcessor.CurrentStep.IsFirstMeasurableStep) ||
                                                                    (objMeasurementProcessor.CurrentFigure.IsChildFigure && objMeasurementProcessor.CurrentStep == objMeasurementProcessor.CurrentFigure.FirstLine.FirstStep) )
                                                                      );


                            this.ShowMeasurementValues();
                            // Shows the progress as step number over the figure's total, for
                            // example "3/12".
                            this.mnuProcessing.txtCurrentStep.Content = objMeasurementProcessor.CurrentStep.StepNumber.ToString() + "/" + objMeasurementProcessor.CurrentFigure.StepCountTotal.ToString();

                            // Returns from the 3D view to the 2D layout when the 3D view is still
                            // showing.
                            if (this.hstFigureLayout3D.Visible == true)
                            {
                                this.hstFigureLayout3D.Visible = false;
                                this.objFigureLayout2D.Visible = true;
                            }

                            SetTerminalInputFocus();
                            break;

                        // Measurement completed and preview mode is on
                        case enmMeasurementState.Measurement_Completed:
                            // Uses the same button set as a finished measurement, but shows the
                            // selected figure itself, not a clone, under a preview title.
                            this.mnuProcessing.cmdMeasure.IsEnabled = false;
                            this.mnuProcessing.cmdMeasure.IsEnabled = false;
                            this.mnuProcessing.cmdContinue.IsEnabled = false;
                            this.mnuProcessing.cmdBack.IsEnabled = true;
                            this.mnuProcessing.cmdRepeat.IsEnabled = false;
                            this.mnuProcessing.cmdConfirm.IsEnabled = true;

                            objFigureLayout3D.SetFigure(objMeasurement.SelectedFigure);
                            objFigureLayout3D.Title = Translation.txt_preview + " - " + objMeasurement.SelectedFigure.FigureName;

                            this.objFigureLayout2D.Visible = false;
                            this.hstFigureLayout3D.Visible = true;
                            break;
                    }
                    // With no measured step on the current line there is nothing to preview, so
                    // the window is hidden.
                    if(objMeasurementProcessor.CurrentLine != null)
                    {
                        if (objMeasurementProcessor.CurrentLine.Steps.Where(p => p.IsMeasured == true).Count() < 1)
                        {
                            if (frmIncompleteFigurePreview != null) 
                                frmIncompleteFigurePreview.Visible = false;
                        }
                    }

                    // The preview window stays visible only while the processor waits for the user
                    // to confirm the device references.
                    if (measurementState != enmMeasurementState.Waiting_VerifyDeviceReferencesConfirmation)
                    {
                        if (frmIncompleteFigurePreview != null) frmIncompleteFigurePreview.Visible = false;
                    }

                    // The ribbon and the 2D layout are told to lay out and repaint so the changed
                    // enabled states and texts appear.
                    mnuProcessing.InvalidateArrange();
                    mnuProcessing.InvalidateVisual();
                    objFigureLayout2D.Invalidate();
                }
            }
        }

        /// <summary>
        /// Creates the preview window at 90 % of the 2D layout's width and 80 % of its height (a
        /// 1000×600 layout gives 900×480). It has no control box and is placed 70 and 140 pixels
        /// right of and below the layout's location. It is shown as owned by the measurement's
        /// parent form.
        /// </summary>
        private void ShowIncompleteFigurePreview()
        {
            frmIncompleteFigurePreview = new FIncompleteFigurePreview(objMeasurementProcessor, true);
            frmIncompleteFigurePreview.ClientSize = new System.Drawing.Size(Convert.ToInt32(objFigureLayout2D.Width * 0.9), Convert.ToInt32(objFigureLayout2D.Height * 0.8));
            frmIncompleteFigurePreview.ControlBox = false;
            frmIncompleteFigurePreview.MaximizeBox = false;
            frmIncompleteFigurePreview.MinimizeBox = false;
            frmIncompleteFigurePreview.StartPosition = FormStartPosition.Manual;
            frmIncompleteFigurePreview.Location = new System.Drawing.Point(objFigureLayout2D.Location.X + 70, objFigureLayout2D.Location.Y + 140);
            frmIncompleteFigurePreview.Show(this.objMeasurement.ParentForm);
        }
    }
}
