/*
 * Prepares the measurement result window each time it is shown. It first copies export units and
 * layout flags from the measurement configuration into the form and its figure view. It then
 * chooses the flatness standard, assessment method, 3D view mode and assessment mode from the
 * first figure, and runs an assessment with them. Ribbon controls are shown, hidden or checked
 * according to the first figure's type, base figure, child figures and merge or compare state.
 * Between Disable and Enable, one of three setup paths runs: merging figures, comparing figures,
 * or showing the single first figure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Forms;
using System.Windows.Shapes;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;
using Application = System.Windows.Forms.Application;
using Form = System.Windows.Forms.Form;
using Point = System.Windows.Point;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Dieses Formular zeigt die komplette Analyse eines Messung an.
    /// </summary>
    public partial class FMeasurementResult : FormMtsApp
    {
        #region << Content >>

        #region << FormMtsApp >>

        /// <inheritdoc />
        protected void OnShow()
        {
            // The start trace is paired with the end trace as the last statement of the method.
            CTrace.TraceStartMethod();
            // Pending Windows Forms messages are processed before the long setup begins.
            Application.DoEvents();

            // Unit choices for the normal and the special CSV export are read from the general
            // settings into the form's fields.
            this.selectedLengthUnit = Measurement.Config.GeneralSettings.CsvLengthUnit;
            this.selectedMeasurementDirectionUnit = Measurement.Config.GeneralSettings.CsvMeasurementDirectionUnit;
            this.selectedAngleUnit = Measurement.Config.GeneralSettings.CsvAngleUnit;
            this.selectedLengthUnitSpecialCSVExport = Measurement.Config.GeneralSettings.SpecialCsvLengthUnit;
            this.selectedAngleUnitSpecialCSVExport = Measurement.Config.GeneralSettings.SpecialCsvAngleUnit;

            // The figure view takes its value visibility, grid lines and overall axis-label flag
            // straight from the layout configuration.
            this.objFigureView.MeasurementValuesVisibility = Measurement.Config.MeasurementLayout.MeasurementValueVisibility;
            this.objFigureView.ShowGridLines = Measurement.Config.MeasurementLayout.ShowGridLines;
            this.objFigureView.ShowAxisLabels = Measurement.Config.MeasurementLayout.ShowAxisLabels;
            // When the overall axis-label flag is on, the three per-axis label flags are cleared
            // in both the view and the configuration. This keeps the overall and per-axis flags
            // from being on together. When the overall flag is off, the per-axis flags are read
            // from the configuration.
            if (Measurement.Config.MeasurementLayout.ShowAxisLabels)
            {
                this.objFigureView.ShowAxisXLabels = false;
                this.objFigureView.ShowAxisYLabels = false;
                this.objFigureView.ShowAxisZLabels = false;

                Measurement.Config.MeasurementLayout.ShowAxisXLabels = false;
                Measurement.Config.MeasurementLayout.ShowAxisYLabels = false;
                Measurement.Config.MeasurementLayout.ShowAxisZLabels = false;
                // The configuration is saved inside each branch that clears flags, so one call can
                // save it up to four times.
                Measurement.Config.Save();
            } 
            else
            {
                this.objFigureView.ShowAxisXLabels = Measurement.Config.MeasurementLayout.ShowAxisXLabels;
                this.objFigureView.ShowAxisYLabels = Measurement.Config.MeasurementLayout.ShowAxisYLabels;
                this.objFigureView.ShowAxisZLabels = Measurement.Config.MeasurementLayout.ShowAxisZLabels;
            }

            // Uses the same rule as the axis labels: an enabled overall assessment-axis flag
            // clears and saves the X, Y and Z assessment-axis flags.
            this.objFigureView.ShowAssessmentAxisLabels = Measurement.Config.MeasurementLayout.ShowAssessmentAxisLabels;
            if (Measurement.Config.MeasurementLayout.ShowAssessmentAxisLabels)
            {
                this.objFigureView.ShowAssessmentAxisXLabels = false;
                this.objFigureView.ShowAssessmentAxisYLabels = false;
                this.objFigureView.ShowAssessmentAxisZLabels = false;

                Measurement.Config.MeasurementLayout.ShowAssessmentAxisXLabels = false;
                Measurement.Config.MeasurementLayout.ShowAssessmentAxisYLabels = false;
                Measurement.Config.MeasurementLayout.ShowAssessmentAxisZLabels = false;
                Measurement.Config.Save();
            }
            else
            {
                this.objFigureView.ShowAssessmentAxisXLabels = Measurement.Config.MeasurementLayout.ShowAssessmentAxisXLabels;
                this.objFigureView.ShowAssessmentAxisYLabels = Measurement.Config.MeasurementLayout.ShowAssessmentAxisYLabels;
                this.objFigureView.ShowAssessmentAxisZLabels = Measurement.Config.MeasurementLayout.ShowAssessmentAxisZLabels;
            }
            
            this.objFigureView.ShowCoordinateSystem = Measurement.Config.MeasurementLayout.ShowCoordinateSystem;

            // Uses the same rule for the coordinate system: if it is shown, its per-axis flags are
            // cleared in the view and in the configuration, then the configuration is saved.
            if (Measurement.Config.MeasurementLayout.ShowCoordinateSystem)
            {
                this.objFigureView.ShowCoordinateSystemAxisX = false;
                Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisX = false;
                this.objFigureView.ShowCoordinateSystemAxisY = false;
                Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisY = false;
                this.objFigureView.ShowCoordinateSystemAxisZ = false;
                Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisZ = false;
                Measurement.Config.Save();
            }
            else
            {
                this.objFigureView.ShowCoordinateSystemAxisX = Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisX;
                this.objFigureView.ShowCoordinateSystemAxisY = Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisY;
                this.objFigureView.ShowCoordinateSystemAxisZ = Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisZ;
            }

            // The assessment coordinate system follows the same pattern. Only its per-axis flags
            // are assigned to the view here.
            if (Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystem)
            {
                this.objFigureView.ShowAssessmentCoordinateSystemAxisX = false;
                Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisX = false;
                this.objFigureView.ShowAssessmentCoordinateSystemAxisY = false;
                Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisY = false;
                this.objFigureView.ShowAssessmentCoordinateSystemAxisZ = false;
                Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ = false;
                Measurement.Config.Save();
            }
            else
            {
                this.objFigureView.ShowAssessmentCoordinateSystemAxisX = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisX;
                this.objFigureView.ShowAssessmentCoordinateSystemAxisY = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisY;
                this.objFigureView.ShowAssessmentCoordinateSystemAxisZ = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ;
            }
            
            // FlatnessStandard is set through the CMeasurement type itself, so the value is shared
            // rather than held by this form's measurement.
            CMeasurement.FlatnessStandard = Measurement.Config.GeneralSettings.FlatnessStandard;
            // For every figure type other than TranslationHorizonatal, MinimumZone is not kept,
            // and the ASME entry is removed from the quality-norm selector.
            if (objMeasurement.FirstFigure.FigureType != enmFigureType.TranslationHorizonatal)
            {
                if (CMeasurement.FlatnessStandard == enmFlatnessStandard.MinimumZone)
                {
                    CMeasurement.FlatnessStandard = enmFlatnessStandard.LeastSquares;
                    // The menu is told about the replacement so that its selection matches the
                    // LeastSquares standard now in effect.
                    mnuResult.OnQualityNormChanged(CMeasurement.FlatnessStandard);
                }
                mnuResult.cmdQualityNorm.Items.Remove(mnuResult.stpQualityNormASME);
            }

            // The three wobble views are only made visible here, for WobbleHolder figures. Nothing
            // in this method hides them.
            if (this.objMeasurement.FirstFigure.FigureType == enmFigureType.WobbleHolder)
            {
                mnuResult.cmdViewWobbleRolledOut.Visibility = Visibility.Visible;
                mnuResult.cmdViewWobble2D.Visibility = Visibility.Visible;
                mnuResult.cmdViewWobble3D.Visibility = Visibility.Visible;
            }

            // Merged figures lose the absolute-lines and alignment-help panels.
            if (this.objMeasurement.FirstFigure.IsFigureMerged)
            {
                mnuResult.pnlShowAbsoluteLines.Visibility = Visibility.Collapsed;
                mnuResult.pnlAlignmentHelp.Visibility = Visibility.Collapsed;
            }

            // The second splitter panel is collapsed when the measurement holds exactly one
            // figure.
            this.sptResult.Panel2Collapsed = (this.objMeasurement.Figures.Count == 1);
            // Picks the preferred assessment method. It is LeastCircumscribedCircle by default and
            // MinimumZoneCircle for cylinder, oil-hole, countersink and external-angle base
            // figures.
            enmAssessmentMethod enmAssessmentMethod = enmAssessmentMethod.LeastCircumscribedCircle;
            if (objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Cylinder ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.CylinderOffset ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.CylinderOffsetDiscrete ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.OilHole ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Countersink ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Countersink2 ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Countersink3 ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.AngleExternal)
                enmAssessmentMethod = enmAssessmentMethod.MinimumZoneCircle;

            // Fallback when the figure does not offer the preferred method. A sub-result keeps the
            // figure's current method. Otherwise the first offered method is used, or LeastSquares
            // when none is offered. Example: a non-sub-result Cylinder figure that offers only
            // LeastSquares and MinimumZoneCircle keeps MinimumZoneCircle. If it offers only
            // LeastSquares, it gets LeastSquares.
            if (!this.objMeasurement.FirstFigure.AssessmentMethods.Contains(enmAssessmentMethod))
                enmAssessmentMethod = this.blnIsSubresult ? this.objMeasurement.FirstFigure.AssessmentMethod : (this.objMeasurement.FirstFigure.AssessmentMethods.Count == 0 ? enmAssessmentMethod.LeastSquares : this.objMeasurement.FirstFigure.AssessmentMethods.First());

            // The 3D view mode is the figure's first offered mode, or Standard when the list is
            // empty.
            enmViewMode3D enmViewMode3D = this.objMeasurement.FirstFigure.ViewModes3D.Count == 0 ? enmViewMode3D.Standard : this.objMeasurement.FirstFigure.ViewModes3D.First();

            // This applies to composite figures with child figures, except Countersink3 and the
            // three angular-measurement base figures.
            if (this.objMeasurement.FirstFigure.ChildFigures.Count > 0 &&
                objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.Countersink3 &&
                objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.AngularMeasurement &&
                objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.TwoPointAngularMeasurement &&
                objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.AngularMeasurementDeviceMount)
            {
                // With connected points, closing-error correction is forced on and the figure is
                // assessed as a surface. The closing-error and assessment-mode panels are hidden
                // so that the user cannot change these settings.
                if (objMeasurement.FirstFigure.ConnectPoints)
                {
                    mnuResult.cmdClosingErrorCorrection.IsChecked = true;
                    this.objMeasurement.FirstFigure.AssessmentMode = this.objMeasurement.AssessmentMode =
                        enmAssessmentMode.Surface;
                    // The flag is read back from the checkbox just set, so it is true here.
                    this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn =
                        mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
                    this.mnuResult.pnlClosingError.Visibility = Visibility.Collapsed;
                    this.mnuResult.pnlAssessmentMode.Visibility = Visibility.Collapsed;

                    // Per-figure assessment scales are switched off for connected composites.
                    this.objMeasurement.FirstFigure.HasAssessmentScalaPerFigure = false;

                    // Checks whether every gap between the real sub-figures has a measured
                    // connection figure. Example: 4 non-connection children and 3 measured
                    // connection figures give 3 == 4 - 1. The reference is then locked and all
                    // children are deselected. Otherwise the reference stays changeable and the
                    // first real child is selected.
                    if (this.objMeasurement.FirstFigure.ChildFigures
                            .Where(p => p.IsConnectionFigure && p.IsMeasured).Count() ==
                        this.objMeasurement.FirstFigure.ChildFigures.Where(p => !p.IsConnectionFigure).Count() - 1)
                    {
                        this.objMeasurement.FirstFigure.CanChangeReference = false;
                        foreach (var objSubFigure in this.objMeasurement.FirstFigure.ChildFigures)
                            objSubFigure.Deselect();
                    }
                    else
                    {
                        this.objMeasurement.FirstFigure.CanChangeReference = true;
                        // First requires at least one child that is not a connection figure. LINQ
                        // throws InvalidOperationException on an empty sequence.
                        this.objMeasurement.FirstFigure.SelectSubFigure(
                            this.objMeasurement.FirstFigure.ChildFigures.Where(p => !p.IsConnectionFigure).ToList()
                                .First(), true);
                    }
                }
                else
                {
                    // Without connected points, all children are deselected so that only the first
                    // non-connection child ends up selected.
                    foreach (var objSubFigure in this.objMeasurement.FirstFigure.ChildFigures)
                        objSubFigure.Deselect();
                    this.objMeasurement.FirstFigure.SelectSubFigure(
                        this.objMeasurement.FirstFigure.ChildFigures.Where(p => !p.IsConnectionFigure).ToList()
                            .First(), true);
                }
            }

            // For a figure without children that is assessed as a surface (mode panel visible and
            // surface option checked), every line loses its reference and selected flags.
            if (objMeasurement.FirstFigure.ChildFigures.Count == 0 && this.mnuResult.pnlAssessmentMode.Visibility == Visibility.Visible &&
                this.mnuResult.optAssessmentModeSurface.IsChecked.Value)
            {
                foreach (var objLine in objMeasurement.FirstFigure.Lines)
                    objLine.IsReferenceLine = objLine.IsSelected = false;
            }

            // Measured reference angles are updated only when at least one of the seven first-step
            // reference angles is nonzero. When all seven are zero, nothing happens.
            if (objMeasurement.FirstFigure.FirstStepReferenceAngles.XZ == 0 &&
                objMeasurement.FirstFigure.FirstStepReferenceAngles.XY == 0 &&
                objMeasurement.FirstFigure.FirstStepReferenceAngles.YZ == 0 &&
                objMeasurement.FirstFigure.FirstStepReferenceAngles.YX == 0 &&
                objMeasurement.FirstFigure.FirstStepReferenceAngles.ZX == 0 &&
                objMeasurement.FirstFigure.FirstStepReferenceAngles.ZY == 0 &&
                objMeasurement.FirstFigure.FirstStepReferenceAngles.DZ == 0)
            {

            }
            else
                objMeasurement.FirstFigure.UpdateMeasuredReferenceAngles();

            // The measurement's assessment mode becomes the figure's first offered mode, or None.
            // This replaces any mode assigned to the measurement earlier in this method, while the
            // figure's own AssessmentMode is left as it was.
            this.objMeasurement.AssessmentMode = this.objMeasurement.FirstFigure.AssessmentModes.Count == 0
                ? enmAssessmentMode.None
                : this.objMeasurement.FirstFigure.AssessmentModes.First();
            // The sweep command is visible for Torus, Torus2 and CylinderExtensionMeasurement base
            // figures, for TranslationHorizonatal figures, and for contours that are not partial.
            // It is collapsed in every other case.
            this.mnuResult.cmdSweep.Visibility = objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.Torus && objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.Torus2 &&
                                                 objMeasurement.FirstFigure.BaseFigure != enmBaseFigures.CylinderExtensionMeasurement && 
                                                 (objMeasurement.FirstFigure.FigureType != enmFigureType.Contour || objMeasurement.FirstFigure.IsPartial) && objMeasurement.FirstFigure.FigureType != enmFigureType.TranslationHorizonatal
                ? Visibility.Collapsed : Visibility.Visible;
          
            // Line selection is offered only for the torus and cylinder-extension base figures,
            // the same figures that always get the sweep command.
            if (objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Torus ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Torus2 ||
                objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.CylinderExtensionMeasurement)
            {
                this.mnuResult.cmdSelectLines.Visibility = Visibility.Visible;
            }

            // The assessment runs before the ribbon buttons are checked, so the menu shows the
            // method and mode that were actually applied.
            this.objMeasurement.ToAssessment(enmAssessmentMethod, this.objMeasurement.AssessmentMode);

            //view.
            this.mnuResult.CheckMeasurementMethodButton(enmAssessmentMethod);
            // The scale multiplicator control is filled from the figure after its view mode button
            // is checked.
            this.mnuResult.CheckViewModeButton(enmViewMode3D);
            this.mnuResult.nudScaleFactorMultiplicator.Value =
                this.objMeasurement.FirstFigure.ScaleFactorMultiplicator;
            SetupMaxValueControls();

            // The assessments control receives the measurement only after ToAssessment has run on
            // it.
            this.objAssessments.Measurement = this.objMeasurement;

            if (this.objMeasurement.FirstFigure.FigureType == enmFigureType.Bore ||
                this.objMeasurement.FirstFigure.FigureType == enmFigureType.Shaft)
            {
                // For bores and shafts, the last used assessment mode is restored by comparing the
                // saved text with the enum name "Line". Any other saved text selects Surface.
                if (Measurement.Config.GeneralSettings.LastSelectedAssessmentMode == enmAssessmentMode.Line.ToString())
                    this.mnuResult.optAssessmentModeLine.IsChecked = true;
                else
                    this.mnuResult.optAssessmentModeSurface.IsChecked = true;
            }

            // Concentricity and parallel-reference figures are shown absolutely. Alignment is
            // removed and the figure view is redrawn at once.
            if (this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Concentricity ||
                this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.ParallelReference)
            {
                this.mnuResult.cmdRaAbsolut.IsChecked = true;
                this.objMeasurement.AlignNone();
                this.objFigureView.Refresh();
            }

            // Disable and the Enable call near the end bracket the mode-specific setup and the
            // visibility updates in between.
            Disable();

            // Merge mode hides re-measuring, merges the figures and then treats the first figure
            // as selected.
            if (this.blnMergeFigures)
            {
                this.mnuResult.cmdRemeasure.Visibility = Visibility.Collapsed;
                OnMergeFigures();
                OnSelectedFigureChanged(this.objMeasurement.FirstFigure);

                // After merging, contour, wobble, flat-circle, wobble-definition and
                // flatness-rectangle figures get closing-error correction forced on. They are then
                // re-assessed with whatever method and mode the measurement holds at that point.
                if (this.objMeasurement.FirstFigure.FigureType == enmFigureType.Contour || 
                    this.objMeasurement.FirstFigure.FigureType == enmFigureType.Wobble || 
                    this.objMeasurement.FirstFigure.FigureType == enmFigureType.FlatCircle || 
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.FlatnessRectangle || 
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.FlatnessRectangleRollPitch || 
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.FlatnessRectangleRollPitch45 || 
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.FlatnessRectangleRollPitchDiagonal || 
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.FlatnessRectangleDiagonal || 
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.FlatnessRectangleDiagonal45 || 
                    this.objMeasurement.FirstFigure.FigureType == enmFigureType.WobbleDefinition)
                {
                    mnuResult.cmdClosingErrorCorrection.IsChecked = true;
                    this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn =
                        mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
                    this.objMeasurement.ToAssessment(objMeasurement.AssessmentMethod,
                        objMeasurement.AssessmentMode);
                }
            }
            else if (this.blnCompareFigures)
            {
                // Compare mode fixes the assessment to line mode and hides the mode panel and
                // re-measuring before the figures are compared.
                this.mnuResult.pnlAssessmentMode.Visibility = Visibility.Collapsed;
                this.mnuResult.optAssessmentModeLine.IsChecked = true;
                // The handler is called directly with null arguments, so the line-mode handling
                // runs even when the option was already checked and WPF raises no Checked event.
                this.optAssessmentModeLine_Checked(null, null);
                this.mnuResult.cmdRemeasure.Visibility = Visibility.Collapsed;
                OnCompareFigures();
            }
            else
            {
                // In the normal path, the 2D layout receives the first figure before it becomes
                // the selected figure.
                this.figureLayout2D.SetFigure(this.objMeasurement.FirstFigure);
                OnSelectedFigureChanged(this.objMeasurement.FirstFigure);
            }

            // Measurement-value visibility is updated after the path-specific setup, because that
            // setup may have changed the selected figure.
            UpdateMeasurementValuesVisibility();

            // Special export is offered only for concentricity figures that are not merged.
            mnuResult.rgSpecialExport.Visibility = this.objMeasurement.FirstFigure.FigureType == enmFigureType.Concentricity && !this.objMeasurement.FirstFigure.IsFigureMerged
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Manual fitting is offered only for merged figures that are not concentricity
            // figures.
            mnuResult.pnlManualFit.Visibility = this.objMeasurement.FirstFigure.IsFigureMerged && this.objMeasurement.FirstFigure.FigureType != enmFigureType.Concentricity
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Point selection stays collapsed. Only its tooltip is prepared below.
            mnuResult.cmdSelectPoints.Visibility = Visibility.Collapsed;

            // twoPoints chooses between the two-point and the three-point fitting hint. It is true
            // for cylinder, oil-hole, countersink, torus, slot and cylinder-extension base
            // figures.
            bool twoPoints = false;
            switch (this.objMeasurement.FirstFigure.BaseFigure)
            {
                case enmBaseFigures.Cylinder:
                case enmBaseFigures.CylinderOffset:
                case enmBaseFigures.CylinderOffsetDiscrete:
                case enmBaseFigures.OilHole:
                case enmBaseFigures.Countersink2:
                case enmBaseFigures.Countersink:
                case enmBaseFigures.Countersink3:
                case enmBaseFigures.Torus:
                case enmBaseFigures.Slot:
                case enmBaseFigures.Slot1:
                case enmBaseFigures.Slot2:
                case enmBaseFigures.Slot3:
                case enmBaseFigures.CylinderExtensionMeasurement:
                case enmBaseFigures.Slot4:
                    twoPoints = true;
                    break;
                // The two angular base figures need only two points when they do not measure
                // twist. Otherwise they fall back to three points.
                case enmBaseFigures.TwoPointAngularMeasurement:
                case enmBaseFigures.AngularMeasurementDeviceMount:
                    if (!this.objMeasurement.FirstFigure.MeasureTwist)
                        twoPoints = true;
                    break;
            }

            // The three-point hint adds the rule that the third point must not lie on the line
            // through the first two.
            if (twoPoints)
                mnuResult.cmdSelectPoints.ToolTip = Translation.msg_select_2_points_on_the_second_figure_to_manually_fit_the_2_figures;
            else
                mnuResult.cmdSelectPoints.ToolTip =
                    Translation.msg_select_3_points_on_the_second_figure_to_manually_fit_the_2_figures + "\n\r" +
                    Translation.msg_the_third_point_cannot_be_on_the_connection_line_passing_through_first_and_second_point;

            // The software version of the measurement is turned into a number by removing the
            // dots. For example, "2.2.10" becomes 2210. An empty string gives 0, which counts as
            // an old version in the check below.
            int swVersion = this.objMeasurement.SofwareVersionCurrentMeasurement == string.Empty
                ? 0
                : Convert.ToInt32(this.objMeasurement.SofwareVersionCurrentMeasurement.Replace(".", ""));

            // Concatenates the printed values of the 6 by 6 height-difference array, 36 cells in
            // all, row by row.
            var strHeightArray = string.Empty;
            for (var x = 0; x < 6; x++)
            {
                for (var y = 0; y < 6; y++)
                {
                    strHeightArray += this.objMeasurement.FirstFigure.HeightDifferenceWithoutRefArray[x, y].ToString();
                }
            }
            // After all '0' characters are removed, the text is empty only when every printed cell
            // contains nothing but zeros. For example, a cell printing "10" still leaves "1".
            strHeightArray = strHeightArray.Replace("0", "");
            // Result display is hidden for contours, including composites with a contour child,
            // that were measured with a multi-axis device by software version 2210 or lower.
            if ((this.objMeasurement.FirstFigure.FigureType == enmFigureType.Contour ||
                 this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.FigureType == enmFigureType.Contour) != null) &&
                this.objMeasurement.FirstFigure.FigureDevices.Find(p => p.IsMeasurementDevice && p.Device.IsMultiAxisDevice) != null &&
                swVersion <= 2210)
                mnuResult.pnlShowResult.Visibility = Visibility.Collapsed;
            else
            {
                // Otherwise, the result panel is hidden when there is no non-measurement device,
                // when the figure is compared or merged, or when points are connected and all
                // height differences are zero. It is also hidden for CylinderDiscrete without a
                // longitudinal line and for the listed parallel, concentricity, external-angle and
                // intersection base figures.
                mnuResult.pnlShowResult.Visibility = this.objMeasurement.FirstFigure.FigureDevices.Where(p => !p.IsMeasurementDevice).Count() <= 0 ||
                                                     this.objMeasurement.FirstFigure.IsFigureCompared ||
                                                     this.objMeasurement.FirstFigure.IsFigureMerged ||
                                                     (this.objMeasurement.FirstFigure.ConnectPoints && strHeightArray == "") ||
                                                     (this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.CylinderDiscrete && !this.objMeasurement.FirstFigure.MeasureLongitudinalLine) ||
                                                     this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.ParallelSlot ||
                                                     this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.ParallelSurfaces ||
                                                     this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.ParallelSlotTwist ||
                                                     this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.ParallelReference ||
                                                     this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Concentricity ||
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.AngleExternal ||
                    this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.IntersectionPoint
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }

            // Re-enables the form after the setup that began with Disable.
            Enable();
            
            // Closes the trace opened at the start of the method.
            CTrace.TraceEndMethod();
        }

        /// <inheritdoc />
        public override void Translate()
        {
        }
        #endregion

        #endregion
    }
}
