/*
 * Reacts to assessment events for the measurement result form. An assessment change is moved onto
 * the UI thread. It then redraws the 2D layout, the figure view and the assessment list, and sets
 * the ribbon's alignment toggle and the visibility of the assessment-mode panel to match the
 * figure. The line, surface and twist option handlers set the measurement's assessment mode
 * between Disable and Enable. Licence changes decide whether remeasuring is allowed, using
 * IsMeasurementLicensed to check the measured figures against the licensed features.
 * SwitchF11Function shows or hides the menu and the second split panel.
 */
using Xceed.Wpf.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Ribbon;

//==============================================================================
namespace Calsaria.Mts.App
{
    public partial class FMeasurementResult : FormMtsApp
    {
        #region Action

        private void OnAssessmentChanged(SFigureAssessmentChangedArgs args)
        {
            try
            {
                CTrace.TraceStartMethod();

                // Invoke runs this method again on the UI thread with the same args. The return
                // stops the worker-thread call from touching any controls.
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate { OnAssessmentChanged(args); }));
                    return;
                }

                // Refresh
                if (figureLayout2D.Visible) figureLayout2D.Invalidate();
                objFigureView.Refresh(false, false);
                objAssessments.ShowAssessment();

                // Activate assessment menu based on view mode in 3D-View
                switch (args.ViewMode3D)
                {
                    // A toggle is set only while it is still unchecked. View modes not listed here
                    // leave all three toggles as they are.
                    case enmViewMode3D.LineAssessment: if (!mnuResult.cmdRaAbsolut.IsChecked.Value) mnuResult.cmdRaAbsolut.IsChecked = true; break;
                    case enmViewMode3D.SurfaceAssessmentAnsi1: if (!mnuResult.cmdRaAlignSpindle.IsChecked.Value) mnuResult.cmdRaAlignSpindle.IsChecked = true; break;
                    case enmViewMode3D.SurfaceAssessmenIso: if (!mnuResult.cmdRaAlignWorkingPlate.IsChecked.Value) mnuResult.cmdRaAlignWorkingPlate.IsChecked = true; break;
                }

                // Activate assessment mode if available
                // Only a part surface(mashing) with no child figure has a surface and line assessment

                mnuResult.pnlAssessmentMode.Visibility = args.Figure.AssessmentModes.Count > 1 &&
                                                             ((this.figCurrentFigure == null || !this.figCurrentFigure.IsChildFigure) &&
                                                              args.AssessmentMethod != enmAssessmentMethod.FigureToPlane &&
                                                              args.Figure.ChildFigures.Find(p => p.IsConnectionFigure) == null &&
                                                              !objFigureView.SelectPoints && !objMeasurement.FirstFigure.IsFigureCompared)

                                                        ? Visibility.Visible
                                                        : Visibility.Collapsed;

                // Display sweep length
                mnuResult.lblSweepDistance.Content = CMeasurement.LengthUnit.FromMeters(Convert.ToInt16(mnuResult.nudStepNumberForScan.Value) * objMeasurement.FirstFigure.StepDistanceX).ToString() + " " + CMeasurement.LengthUnit.GetPostfix();

                // For figures that are neither merged nor compared, the blocks below replace the
                // panel visibility worked out above. A Cylinder5Axis SplineY2ZLine figure always
                // gets the panel, with only the line option hidden. A non-partial surface or a
                // hole gets the panel with the line, surface and twist options all hidden.
                if (!args.Figure.IsFigureMerged && !args.Figure.IsFigureCompared)
                {
                    // Resetting menu for single cylinder barrel (tapper over X with elevation)
                    if (args.Figure.BaseFigure == enmBaseFigures.Cylinder5Axis
                        && args.Figure.FigureType == enmFigureType.SplineY2ZLine)
                    {
                        mnuResult.pnlAssessmentMode.Visibility = System.Windows.Visibility.Visible;
                        mnuResult.optAssessmentModeLine.Visibility = System.Windows.Visibility.Hidden;
                    }

                    // Resetting menu for Surface-Assessment
                    if ((args.Figure.FigureType == enmFigureType.Surface
                        && !args.Figure.IsPartial)
                        || args.Figure.FigureType == enmFigureType.Hole)
                    {
                        mnuResult.pnlAssessmentMode.Visibility = System.Windows.Visibility.Visible;
                        mnuResult.optAssessmentModeLine.Visibility = System.Windows.Visibility.Hidden;
                        mnuResult.optAssessmentModeSurface.Visibility = System.Windows.Visibility.Hidden;
                        mnuResult.optAssessmentModeTwist.Visibility = System.Windows.Visibility.Hidden;
                    }

                }
            }
            catch (Exception exc)
            {
                // The exception is traced and shown to the user here, so a failed refresh does not
                // pass the exception back to the code that raised the event.
                ErrorEventArguments arg = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), exc);
                CTrace.TraceException(this, arg);
                CException.ShowException(arg);
            }
            finally
            {
                // Runs on every path, including the early return after Invoke, so each start trace
                // has a matching end trace.
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// The surface mode is set only if its option is checked. The selected figure's line
        /// selection is cleared either way.
        /// </summary>
        private void OnAssessmentModeSurfaceSelected()
        {
            // Disable and Enable wrap the mode assignment, so the form stays locked with a wait
            // cursor until the assignment returns.
            Disable();

            if (mnuResult.optAssessmentModeSurface.IsChecked.Value)
                objMeasurement.AssessmentMode = enmAssessmentMode.Surface;

            objMeasurement.SelectedFigure.DeselectLine();
            Enable();
        }

        private void OnAssessmentModeLineSelected()
        {
            Disable();
            if (mnuResult.optAssessmentModeLine.IsChecked.Value)
                objMeasurement.AssessmentMode = enmAssessmentMode.Lines;
            Enable();
        }

        private void OnAssessmentModeTwistSelected()
        {
            Disable();
            if (mnuResult.optAssessmentModeTwist.IsChecked.Value)
                objMeasurement.AssessmentMode = enmAssessmentMode.Twist;
            Enable();
        }

        private void OnLicenceChanged()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate { OnLicenceChanged(); }));
                    return;
                }

                // Remeasure needs a valid licence, a licence for every measured figure, a result
                // that is not a subresult, and a first figure that is not merged.
                mnuResult.cmdRemeasure.IsEnabled = Program.lic.IsValid && IsMeasurementLicensed() && !blnIsSubresult
                    && !objMeasurement.FirstFigure.IsFigureMerged;
                // The status message is shown as a tooltip only when a licence object exists and a
                // licence or subresult condition fails. A merged figure alone disables the button
                // with no tooltip.
                mnuResult.cmdRemeasure.ToolTip = Program.lic.Licence != null && (!Program.lic.IsValid || !IsMeasurementLicensed() || blnIsSubresult)
                    ? Program.lic.Licence.StatusMessage : null;
                lblLicenceInfo.Text = Program.lic.IsValid ? "" : Program.lic.Licence.StatusMessage;
            }
            catch
            { }
        }

        private void OnShowAbsoluteLinesChecked()
        {
            objFigureView.ShowAbsoluteAssessment = true;
        }

        private void OnShowAbsoluteLinesUnchecked()
        {
            objFigureView.ShowAbsoluteAssessment = false;
        }

        /// <summary>
        /// Returns true when there is no measurement or no figures. Otherwise it returns false at
        /// the first figure whose VersionKey, cast through int to the feature enum, is not in
        /// LicencedFeatures.
        /// </summary>
        private bool IsMeasurementLicensed()
        {
            if (objMeasurement == null) return true;

            List<CFigure> lstMeasuredFigures = objMeasurement.GetAllFigures();
            foreach (CFigure fig in lstMeasuredFigures)
                if (!Program.lic.LicencedFeatures.Contains((enmFigureAndFunctionGroups)((int)fig.VersionKey))) return false;

            return true;
        }

        /// <summary>
        /// Switch function F11. 
        ///  Show and hide the menu bar for selected items.
        /// </summary>
        private void SwitchF11Function()
        {
            // Suspending layout lets the menu hide or show and the panel collapse with a single
            // relayout. When blnIsF11On is true the menu is hidden, and each call flips it.
            SuspendLayout();

            if (this.blnIsF11On)
            {
                hstMenu.Visible = true;
                sptMain.Panel2Collapsed = false;
                blnIsF11On = false;
            }
            else
            {
                hstMenu.Visible = false;
                sptMain.Panel2Collapsed = true;
                blnIsF11On = true;
            }
            
            ResumeLayout();
        }

        /// <summary>
        /// Split figure.
        /// </summary>
        private void SplitFigure()
        {

        }

        private void UnSplitFigure()
        {

        }
        #endregion

        #region Methods

        /// <summary>
        /// Marshals to the UI thread like the event handlers do. DoEvents lets the enabled state
        /// and the cursor repaint before the caller goes on.
        /// </summary>
        private void Enable()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { Enable(); }));
                return;
            }
            Enabled = true;
            Cursor = Cursors.Default;
            System.Windows.Forms.Application.DoEvents();
        }

        private void Disable()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { Disable(); }));
                return;
            }
            // The wait cursor is set before the form is disabled, and DoEvents paints both before
            // the caller's work starts.
            Cursor = Cursors.WaitCursor;
            Enabled = false;
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion
    }
}
