/*
 * Ribbon handlers for the result form keep the ribbon controls, the figure view (objFigureView)
 * and the measurement's FirstFigure in step. The sweep handlers set the figure's sweep flags and
 * cap the scan step number at the longest line, then recalculate the assessments. The display
 * toggles copy checkbox states into both the view and the figure, redraw the view and copy its
 * MaxWobble back into the figure. The view-mode handlers switch ViewMode3D, show or collapse
 * ribbon panels and reset the maximum scale. Several handlers call other handlers directly with
 * null arguments, so those handlers must not read sender or e.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;

namespace Calsaria.Mts.App {
    public partial class FMeasurementResult : FormMtsApp {
        #region ribbon
        /// <summary>
        /// Caps the step entered in the ribbon at the largest step count among the lines of the
        /// active sweep direction, then stores it on the figure. For example, X lines with 12, 15
        /// and 9 steps and an entry of 20 give 15. With no direction flag set, every line except
        /// Check lines counts. Max throws InvalidOperationException if no line matches.
        /// </summary>
        private void mnuResult_StepNumberForScanChanged(object sender, EventArgs e) {
            if (objMeasurement.FirstFigure.SweepDirectionX) {
                if (mnuResult.nudStepNumberForScan.Value > objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.X).Max(p => p.Steps.Count())) mnuResult.nudStepNumberForScan.Value = objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.X).Max(p => p.Steps.Count());
            }
            else if (objMeasurement.FirstFigure.SweepDirectionY) {
                if (mnuResult.nudStepNumberForScan.Value > objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.Y).Max(p => p.Steps.Count())) mnuResult.nudStepNumberForScan.Value = objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.Y).Max(p => p.Steps.Count());
            }
            else {
                if (mnuResult.nudStepNumberForScan.Value > objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.Check).Max(p => p.Steps.Count())) mnuResult.nudStepNumberForScan.Value = objMeasurement.FirstFigure.Lines.Where(p => p.LineType != enmLineType.Check).Max(p => p.Steps.Count());
            }
            // Convert.ToInt16 throws OverflowException for values above 32767, so the step count
            // must fit a short.
            objMeasurement.FirstFigure.StepNumberForScan = Convert.ToInt16(mnuResult.nudStepNumberForScan.Value);
            // The same three-call refresh sequence ends every sweep-related handler, so a changed
            // step or flag reaches both the assessment list and the measurement.
            objAssessments.Refresh();
            objMeasurement.FirstFigure.CalculateAssessments();
            objMeasurement.RefreshAssessment();
        }

        /// <summary>
        /// Hides the sweep range and direction options and clears every sweep flag. The step
        /// handler then falls back to its non-Check branch.
        /// </summary>
        private void mnuResult_SweepUnchecked(object sender, EventArgs e) {
            mnuResult.pnlSweepRange.Visibility  = Visibility.Collapsed;
            mnuResult.optMeasurementDirectionX.Visibility = Visibility.Collapsed;
            mnuResult.optMeasurementDirectionY.Visibility = Visibility.Collapsed;
            mnuResult.optMeasurementDirectionD.Visibility = Visibility.Collapsed;
            // The chained assignment runs right to left and sets all six flags, including the
            // view's Sweep, to false.
            objFigureView.Sweep = objMeasurement.FirstFigure.Sweep = objMeasurement.FirstFigure.OverallSweep = objMeasurement.FirstFigure.SweepDirectionX = objMeasurement.FirstFigure.SweepDirectionY = objMeasurement.FirstFigure.SweepDirectionD = false;
            objAssessments.Refresh();
            objMeasurement.FirstFigure.CalculateAssessments();
            objMeasurement.RefreshAssessment();
        }
        /// <summary>
        /// Only Surface and SurfaceDiagonal figures offer direction options, and D appears only for
        /// SurfaceDiagonal. Other figure types sweep with no direction flag set.
        /// </summary>
        private void mnuResult_SweepChecked(object sender, EventArgs e) {
            mnuResult.pnlSweepRange.Visibility = Visibility.Visible;
            if (objMeasurement.FirstFigure.FigureType == enmFigureType.Surface || objMeasurement.FirstFigure.FigureType == enmFigureType.SurfaceDiagonal) {
                mnuResult.optMeasurementDirectionX.Visibility = Visibility.Visible;
                mnuResult.optMeasurementDirectionY.Visibility = Visibility.Visible;
                if (objMeasurement.FirstFigure.FigureType == enmFigureType.SurfaceDiagonal) mnuResult.optMeasurementDirectionD.Visibility = Visibility.Visible;
                // The X handler is also called directly, because setting IsChecked on an option
                // that is already checked raises no Checked event.
                mnuResult.optMeasurementDirectionX.IsChecked = true;
                optMeasurementDirectionX_Checked(null, null);
            }
            // Sets Sweep after the direction handler has run. For non-surface figures this is the
            // only flag change.
            objFigureView.Sweep = objMeasurement.FirstFigure.Sweep = objMeasurement.FirstFigure.OverallSweep = true;
            objAssessments.Refresh();
            objMeasurement.FirstFigure.CalculateAssessments();
            objMeasurement.RefreshAssessment();
        }
        /// <summary>
        /// Clears Y and D before setting X, so at most one direction flag is set. The step value is
        /// only ever lowered, and StepNumberForScan is written here only when it is. With X lines
        /// of 10 and 14 steps and a step of 18, both become 14; a step of 8 is left as it is.
        /// </summary>
        private void optMeasurementDirectionX_Checked(object sender, RoutedEventArgs e) {
            objMeasurement.FirstFigure.SweepDirectionY = false;
            objMeasurement.FirstFigure.SweepDirectionD = false;
            objMeasurement.FirstFigure.SweepDirectionX = true; 
            if (mnuResult.nudStepNumberForScan.Value > objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.X).Max(p => p.Steps.Count())) {
                mnuResult.nudStepNumberForScan.Value = objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.X).Max(p => p.Steps.Count());
                objMeasurement.FirstFigure.StepNumberForScan = Convert.ToInt16(mnuResult.nudStepNumberForScan.Value);
            }
            objAssessments.Refresh();
            objMeasurement.FirstFigure.CalculateAssessments();
            objMeasurement.RefreshAssessment();
        }
        /// <summary>
        /// Mirrors the X handler for Y lines, clearing X and D first.
        /// </summary>
        private void optMeasurementDirectionY_Checked(object sender, RoutedEventArgs e) {
            objMeasurement.FirstFigure.SweepDirectionX = false;
            objMeasurement.FirstFigure.SweepDirectionD = false;
            objMeasurement.FirstFigure.SweepDirectionY = true; 
            if (mnuResult.nudStepNumberForScan.Value > objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.Y).Max(p => p.Steps.Count())) {
                mnuResult.nudStepNumberForScan.Value = objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.Y).Max(p => p.Steps.Count());
                objMeasurement.FirstFigure.StepNumberForScan = Convert.ToInt16(mnuResult.nudStepNumberForScan.Value);
            }
            objAssessments.Refresh();
            objMeasurement.FirstFigure.CalculateAssessments();
            objMeasurement.RefreshAssessment();
        }
        /// <summary>
        /// Mirrors the X handler for D lines, clearing X and Y first. Max throws
        /// InvalidOperationException if the figure has no D lines.
        /// </summary>
        private void optMeasurementDirectionD_Checked(object sender, RoutedEventArgs e) {
            objMeasurement.FirstFigure.SweepDirectionX = false;
            objMeasurement.FirstFigure.SweepDirectionY = false;
            objMeasurement.FirstFigure.SweepDirectionD = true; 
            if (mnuResult.nudStepNumberForScan.Value > objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.D).Max(p => p.Steps.Count())) {
                mnuResult.nudStepNumberForScan.Value = objMeasurement.FirstFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.D).Max(p => p.Steps.Count());
                objMeasurement.FirstFigure.StepNumberForScan = Convert.ToInt16(mnuResult.nudStepNumberForScan.Value);
            }
            objAssessments.Refresh();
            objMeasurement.FirstFigure.CalculateAssessments();
            objMeasurement.RefreshAssessment();
        }

        /// <summary>
        /// Opens the line selection dialog modally on the current view and measurement. Afterwards
        /// it unchecks cmdSelectLines, so the button acts as a one-shot command.
        /// </summary>
        private void mnuResult_SelectLines(object sender, EventArgs e) {
            USelectLines    objSelectLines = new USelectLines(objFigureView, objMeasurement);
            objSelectLines.ShowDialog();
            objSelectLines = null;
            mnuResult.cmdSelectLines.IsChecked = false;
        }
        /// <summary>
        /// When both wobble and sine fit are off, measurement display is forced on and its checkbox
        /// disabled, so the view never shows nothing. Turning wobble on enables the checkbox again.
        /// </summary>
        private void mnuResult_ShowWobble(object sender, EventArgs e) {
            objFigureView.ShowWobble = objMeasurement.FirstFigure.ShowWobble = mnuResult.cmdShowWobble.IsChecked.Value;
            if (!mnuResult.cmdShowSineFit.IsChecked.Value && !mnuResult.cmdShowWobble.IsChecked.Value) {
                mnuResult.cmdShowMeasurement.IsEnabled = false;
                mnuResult.cmdShowMeasurement.IsChecked = true;
                objFigureView.ShowMeasurement = objMeasurement.FirstFigure.ShowMeasurement = true;
            }
            else {
                if (mnuResult.cmdShowWobble.IsChecked.Value) mnuResult.cmdShowMeasurement.IsEnabled = true;
            }
            // MaxWobble is read only after the redraw, so the figure and the assessments get the
            // value computed for the new display state.
            objFigureView.Refresh(objMeasurement.FirstFigure, false, true);
            objMeasurement.FirstFigure.MaxWobble = objFigureView.MaxWobble;
            objAssessments.Refresh();
        }
        /// <summary>
        /// Same rule as the wobble handler, except that here it is turning sine fit on that enables
        /// the measurement checkbox.
        /// </summary>
        private void mnuResult_ShowSineFit(object sender, EventArgs e) {
            objFigureView.ShowSineFit = objMeasurement.FirstFigure.ShowSineFit = mnuResult.cmdShowSineFit.IsChecked.Value;
            if (!mnuResult.cmdShowSineFit.IsChecked.Value && !mnuResult.cmdShowWobble.IsChecked.Value) {
                mnuResult.cmdShowMeasurement.IsEnabled = false;
                mnuResult.cmdShowMeasurement.IsChecked = true;
                objFigureView.ShowMeasurement = objMeasurement.FirstFigure.ShowMeasurement = true;
            }
            else {
                if (mnuResult.cmdShowSineFit.IsChecked.Value) mnuResult.cmdShowMeasurement.IsEnabled = true;
            }
            objFigureView.Refresh(objMeasurement.FirstFigure, false, true);
            objMeasurement.FirstFigure.MaxWobble = objFigureView.MaxWobble;
            objAssessments.Refresh();
        }
        /// <summary>
        /// nudTolerance.Value is nullable, and .Value throws InvalidOperationException if the field
        /// is empty. The redraw and the MaxWobble copy follow so the assessments use the new
        /// tolerance.
        /// </summary>
        private void mnuResult_ToleranceChanged(object sender, EventArgs e) {
            objMeasurement.FirstFigure.Tolerance = mnuResult.nudTolerance.Value.Value;
            objFigureView.Refresh(objMeasurement.FirstFigure, false, true);
            objMeasurement.FirstFigure.MaxWobble = objFigureView.MaxWobble;
            objAssessments.Refresh();
            ShowHideSineFit();
        }
        /// <summary>
        /// Copies the measurement checkbox into the view and the figure, then redraws and updates
        /// MaxWobble like the other display toggles.
        /// </summary>
        private void mnuResult_ShowMeasurement(object sender, EventArgs e) {
            objFigureView.ShowMeasurement = objMeasurement.FirstFigure.ShowMeasurement = mnuResult.cmdShowMeasurement.IsChecked.Value;
            objFigureView.Refresh(objMeasurement.FirstFigure, false, true);
            objMeasurement.FirstFigure.MaxWobble = objFigureView.MaxWobble;
            objAssessments.Refresh();
        }
        /// <summary>
        /// Changes no flag of its own. It reapplies the measurement-enabling rule and redraws, but
        /// does not copy MaxWobble into the figure.
        /// </summary>
        private void mnuResult_ShowWobbleDifferences(object sender, EventArgs e) {
            if (!mnuResult.cmdShowSineFit.IsChecked.Value && !mnuResult.cmdShowWobble.IsChecked.Value) {
                mnuResult.cmdShowMeasurement.IsEnabled = false;
                mnuResult.cmdShowMeasurement.IsChecked = true;
                objFigureView.ShowMeasurement = objMeasurement.FirstFigure.ShowMeasurement = true;
            }
            else {
                if (mnuResult.cmdShowSineFit.IsChecked.Value) mnuResult.cmdShowMeasurement.IsEnabled = true;
            }
            objFigureView.Refresh(objMeasurement.FirstFigure, false, true);
            objAssessments.Refresh();
        }
        /// <summary>
        /// Compare mode on the rolled-out view, with the scaling and wobble-result panels, the Z
        /// axis and all axis-label buttons shown.
        /// </summary>
        private void mnuResult_ViewWobbleRolledOutChecked(object sender, EventArgs e) {
            mnuResult.pnlScaling.Visibility           = Visibility.Visible;
            mnuResult.pnlWobbleResult.Visibility      = Visibility.Visible;
            mnuResult.cmdShowCoordinateSystemAxisZ.Visibility = Visibility.Visible;
            mnuResult.cmdShowAxisLabels.Visibility = mnuResult.cmdShowAxisXLabels.Visibility = mnuResult.cmdShowAxisYLabels.Visibility = mnuResult.cmdShowAxisZLabels.Visibility = Visibility.Visible;
            objMeasurement.FirstFigure.ViewMode3D = enmViewMode3D.Diagonal3DRolledOutCompare;
            objFigureView.Refresh(objMeasurement.FirstFigure, true, true);
            // The maximum scale is the largest value from GetMaxHeight, taken in meters and
            // converted into the assessment unit; Max throws if that sequence is empty.
            mnuResult.nudMaxScale.Value = CMeasurement.AssessmentUnit.FromMeters(objMeasurement.FirstFigure.FigureHelper.GetMaxHeight().Max());
            objFigureView.GoHome();
            objAssessments.Refresh();
            ShowHideSineFit();
        }
        /// <summary>
        /// The 2D rolled-out view hides scaling and labels and turns automatic scaling back on. It
        /// checks all three display options and runs their handlers in order: measurement, sine
        /// fit, wobble. Each handler redraws the view, and with both wobble and sine fit checked
        /// the measurement checkbox ends up enabled.
        /// </summary>
        private void mnuResult_ViewWobble2DChecked(object sender, EventArgs e) {
            mnuResult.pnlScaling.Visibility = Visibility.Collapsed;
            mnuResult.chkIsAutomaticScaling.IsChecked = true;
            mnuResult.pnlWobbleResult.Visibility = Visibility.Collapsed;
            mnuResult.cmdShowCoordinateSystemAxisZ.Visibility = Visibility.Collapsed;
            mnuResult.cmdShowAxisLabels.Visibility = mnuResult.cmdShowAxisXLabels.Visibility = mnuResult.cmdShowAxisYLabels.Visibility = mnuResult.cmdShowAxisZLabels.Visibility = Visibility.Collapsed;
            objMeasurement.FirstFigure.ViewMode3D = enmViewMode3D.Diagonal3DRolledOut;
            mnuResult.cmdShowMeasurement.IsChecked = true;
            mnuResult.cmdShowSineFit.IsChecked = true;
            mnuResult.cmdShowWobble.IsChecked = true;
            mnuResult_ShowMeasurement(null, null);
            mnuResult_ShowSineFit(null, null);
            mnuResult_ShowWobble(null, null);
            // A final redraw with true as the second argument follows the handlers' own redraws,
            // after ViewMode3D has been switched.
            objFigureView.Refresh(objMeasurement.FirstFigure, true, true);
            mnuResult.nudMaxScale.Value = CMeasurement.AssessmentUnit.FromMeters(objMeasurement.FirstFigure.FigureHelper.GetMaxHeight().Max());
            objFigureView.GoHome();
            objAssessments.Refresh();
        }
        /// <summary>
        /// The plain 3D view shows scaling and the Z axis but no result panel or labels, and resets
        /// the display options the same way as the 2D view.
        /// </summary>
        private void mnuResult_ViewWobble3DChecked(object sender, EventArgs e) {
            mnuResult.pnlScaling.Visibility = Visibility.Visible;
            mnuResult.pnlWobbleResult.Visibility = Visibility.Collapsed;
            mnuResult.cmdShowCoordinateSystemAxisZ.Visibility = Visibility.Visible;
            mnuResult.cmdShowAxisLabels.Visibility = mnuResult.cmdShowAxisXLabels.Visibility = mnuResult.cmdShowAxisYLabels.Visibility = mnuResult.cmdShowAxisZLabels.Visibility = Visibility.Collapsed;
            objMeasurement.FirstFigure.ViewMode3D = enmViewMode3D.Diagonal3D;
            mnuResult.cmdShowMeasurement.IsChecked = true;
            mnuResult.cmdShowSineFit.IsChecked = true;
            mnuResult.cmdShowWobble.IsChecked = true;
            mnuResult_ShowMeasurement(null, null);
            mnuResult_ShowSineFit(null, null);
            mnuResult_ShowWobble(null, null);
            objFigureView.Refresh(objMeasurement.FirstFigure, true, true);
            // Subtracts the figure's SineOffset before conversion. For example, heights of 3e-6
            // and 5e-6 m with an offset of 1e-6 m give a scale of 4e-6 m in the assessment unit.
            mnuResult.nudMaxScale.Value = CMeasurement.AssessmentUnit.FromMeters(objMeasurement.FirstFigure.FigureHelper.GetMaxHeight().Max() - objMeasurement.FirstFigure.SineOffset);
            objFigureView.GoHome();
            objAssessments.Refresh();
        }
        #endregion

        /// <summary>
        /// Disposes the components container only on an explicit dispose, not from a finalizer,
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
