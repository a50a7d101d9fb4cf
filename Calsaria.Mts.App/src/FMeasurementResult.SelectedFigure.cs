/*
 * Drives the result form's ribbon and figure view when the user changes the selected figure, the
 * layout split, colour schemes, line visibility, alignment help or the assessment method.
 * OnSelectedFigureChanged is the hub: it backs up the camera of the previous figure, resolves the
 * assessment method through SetCurrentSelectedAssessmentMethod and GetDefaultAssessment,
 * recalculates assessments, loads the figure into objFigureView and then sets ribbon visibility
 * for it. figCurrentFigure holds the previously shown figure until the end of that method. Closing
 * the form saves the measurement when allowed and returns to either the layout form or the menu
 * form.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using Microsoft.Win32;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Rectangle = System.Drawing.Rectangle;
using TabControl = System.Windows.Forms.TabControl;
using TextBox = System.Windows.Forms.TextBox;
using UserControl = System.Windows.Forms.UserControl;

#endregion

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Layout of the result form.<br/>
    /// Shows results of a measurement as layout on the screen.
    /// </summary>
    public partial class FMeasurementResult : FormMtsApp
    {
        #region MEthodsRegion

        /// <summary>
        /// Only the two "all values" states are rewritten: either becomes AllValuesWithoutCurvature
        /// when the figure has C device steps, otherwise AllValues. Any other visibility state
        /// passes through unchanged but is still saved and pushed to the view.
        /// </summary>
        private void UpdateMeasurementValuesVisibility()
        {
            switch (Measurement.Config.MeasurementLayout.MeasurementValueVisibility)
            {
                case enmMeasurementValueVisibility.AllValues:
                    Measurement.Config.MeasurementLayout.MeasurementValueVisibility =
                        objFigureView.Figure.HasDeviceStepsC
                            ? enmMeasurementValueVisibility.AllValuesWithoutCurvature
                            : enmMeasurementValueVisibility.AllValues;
                    break;
                case enmMeasurementValueVisibility.AllValuesWithoutCurvature:
                    Measurement.Config.MeasurementLayout.MeasurementValueVisibility =
                        objFigureView.Figure.HasDeviceStepsC
                            ? enmMeasurementValueVisibility.AllValuesWithoutCurvature
                            : enmMeasurementValueVisibility.AllValues;
                    break;
            }

            // The config is saved before the view is updated, and the text-visual selections are
            // cleared because they belong to the old visibility state.
            Measurement.Config.Save();
            objFigureView.SelectedTextVisuals.Clear();
            objFigureView.HiddenTextVisuals.Clear();
            objFigureView.MeasurementValuesVisibility = Measurement.Config.MeasurementLayout.MeasurementValueVisibility;
        }

        /// <summary>
        /// Panel1 of the splitter holds the figure layout and Panel2 the measurement layout. A
        /// value not matched by the switch leaves both panels as they are.
        /// </summary>
        private void OnSetLayoutVisibility(enmLayoutVisibility layoutVisibility)
        {
            switch (layoutVisibility)
            {
                case enmLayoutVisibility.FigureLayout:
                    sptResult.Panel1Collapsed = false;
                    sptResult.Panel2Collapsed = true;
                    break;
                case enmLayoutVisibility.MeasurementLayout:
                    sptResult.Panel1Collapsed = true;
                    sptResult.Panel2Collapsed = false;
                    break;
                case enmLayoutVisibility.BothLayouts:
                    sptResult.Panel1Collapsed = false;
                    sptResult.Panel2Collapsed = false;
                    break;
            }

            // Panel sizes change, so the figure view is refit to its new area.
            objFigureView.ZoomExtents();
        }

        /// <summary>
        /// The menu is disabled around the scaling change so no other command runs while the view
        /// recalculates.
        /// </summary>
        private void OnAutomaticScalingChanged()
        {
            Disable();
            objFigureView.IsAutomaticAssessmentScaling = (bool)mnuResult.chkIsAutomaticScaling.IsChecked;
            Enable();
        }

        /// <summary>
        /// Each call moves the colour schema one step along the cycle None, TrueColor, Green,
        /// Grayscale, None, keeping the current step in the button's Tag. A null Tag counts as
        /// None, so the first click gives TrueColor.
        /// </summary>
        private void OnShowColoredHeights()
        {
            CTrace.TraceStartMethod();
            var schemaType = mnuResult.cmdColoredHights.Tag == null
                ? enmColorSchemaType.None
                : (enmColorSchemaType)mnuResult.cmdColoredHights.Tag;
            switch (schemaType)
            {
                case enmColorSchemaType.None:
                    mnuResult.cmdColoredHights.Tag = enmColorSchemaType.TrueColor;
                    break;
                case enmColorSchemaType.TrueColor:
                    mnuResult.cmdColoredHights.Tag = enmColorSchemaType.Green;
                    break;
                case enmColorSchemaType.Green:
                    mnuResult.cmdColoredHights.Tag = enmColorSchemaType.Grayscale;
                    break;
                case enmColorSchemaType.Grayscale:
                    mnuResult.cmdColoredHights.Tag = enmColorSchemaType.None;
                    break;
            }

            // Read back from the Tag so the view uses the state just stored, e.g. Green after
            // Grayscale.
            schemaType = (enmColorSchemaType)mnuResult.cmdColoredHights.Tag;
            // The 2D coloured layout and the hosted figure view are mutually exclusive: None shows
            // the figure view, any colour schema shows the 2D layout.
            figureLayout2D.Visible = schemaType != enmColorSchemaType.None;
            hstFigureView.Visible = schemaType == enmColorSchemaType.None;
            figureLayout2D.ColorSchemaType = schemaType;
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Wraps the single type in a one-element list so both overloads share the same refresh
        /// logic.
        /// </summary>
        private void OnShowSpecificLineType(enmLineType lineType)
        {
            OnShowSpecificLineType([lineType]);
        }

        /// <summary>
        /// The menu is disabled and DoEvents lets it repaint before the line loop starts.
        /// </summary>
        private void OnShowSpecificLineType(List<enmLineType> lineTypes)
        {
            mnuResult.IsEnabled = false;
            Application.DoEvents();
            foreach (var lineType in lineTypes)
            {
                objFigureView.ShowHideLine(lineType, true);
            }

            // One refresh after all lines are changed, rather than one per line type.
            objFigureView.Refresh(false, false);
            mnuResult.IsEnabled = true;
        }

        /// <summary>
        /// Single-type overload of the hide path; it forwards a one-element list.
        /// </summary>
        private void OnHideSpecificLineType(enmLineType lineType)
        {
            OnHideSpecificLineType([lineType]);
        }

        /// <summary>
        /// Mirror of the show overload, passing false so each listed line type is hidden.
        /// </summary>
        private void OnHideSpecificLineType(List<enmLineType> lineTypes)
        {
            mnuResult.IsEnabled = false;
            Application.DoEvents();
            foreach (var lineType in lineTypes)
            {
                objFigureView.ShowHideLine(lineType, false);
            }

            objFigureView.Refresh(false, false);
            mnuResult.IsEnabled = true;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Catch the FormClosing event of the form and resume the predecessor form.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A sub-result form does no saving or navigation; it only runs the forced collection
            // at the end.
            if (!blnIsSubresult)
            {
                // With no measurement there is nothing to save, so the menu form is shown and the
                // method returns after collecting.
                if (objMeasurement == null)
                {
                    // Hide this form and open the menu form.
                    ShowMenuForm();
                    // A full blocking generation-2 collection, then a wait for finalizers,
                    // releases the closed form's resources before the next form takes over.
                    GC.Collect(2, GCCollectionMode.Forced);
                    GC.WaitForPendingFinalizers();
                    return;
                }

                // Only save measurement if it is not merged or compared and not remeasured.
                if (!objMeasurement.FirstFigure.IsFigureMerged && !objMeasurement.FirstFigure.IsFigureCompared &&
                    !blnIsRemeasuring)
                    objMeasurement.Save();
                // If any figure is still unmeasured the user goes back to the measurement layout
                // to finish it; otherwise the menu form opens.
                if (objMeasurement.Figures.FindAll(f => !f.IsMeasured).Count > 0)
                    ShowMeasurementLayoutForm(objMeasurement);
                else
                    ShowMenuForm();
            }

            GC.Collect(2, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
        }

        #endregion

        /// <summary>
        /// Must be called before figCurrentFigure is updated, because the previous figure drives
        /// the camera backup, the compared-line start and the closing-error branch. Assessments for
        /// the figure and its without/only-reference companions are recalculated with the resolved
        /// method before the view is refreshed.
        /// </summary>
        private void OnSelectedFigureChanged(CFigure objFigure)
        {
            if (!objFigure.IsFigureMerged)
            {
                // The camera is backed up only when leaving a non-child figure;
                // RestoreCameraDirections later reapplies it for non-child targets.
                if (figCurrentFigure != null && !figCurrentFigure.IsChildFigure)
                {
                    objFigureView.BackupCameraDirections();
                }
            }

            if (objFigure is CFigComplexFigure)
            {
                // This method only sets this flag; it later enables the connect-points switching
                // for complex and twist figures.
                _setComplexFigure = true;
            }

            // The method is resolved from the ribbon first so the assessment calculations below
            // use it.
            enmSelectedAssessmentMethod = SetCurrentSelectedAssessmentMethod(enmSelectedAssessmentMethod);

            // Skipped only on the first selection of a top-level figure, when there is no previous
            // figure.
            if (figCurrentFigure != null || objFigure.IsChildFigure)
            {
                objFigure.IsClosingErrorCorrectionOn = mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
                if (objFigure.IsChildFigure)
                {
                    // Children of a compared figure are always assessed in line mode.
                    if (objFigure.ParentFigure.IsFigureCompared)
                    {
                        objFigure.AssessmentMode = enmAssessmentMode.Line;
                    }

                    objFigure.ShowResultWithReference = objFigure.ParentFigure.ShowResultWithReference;
                    mnuResult.grpQualityNorms.Visibility = objFigure.FigureType.IsGrid()
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    mnuResult.cmdShowHideFigures.Visibility = Visibility.Collapsed;
                    // Set assessments to apply them to the figure
                    foreach (var ass in objFigure.Assessments) ass.ApplyToFigure = true;
                    // Also calculate the assessments for the "without/only ref" figures if they exists
                    if (objFigure.ParentFigure.WithoutRefFigure != null)
                    {
                        // The companion child is the first child of the parent's without-reference
                        // figure with the same name and figure type.
                        objFigure.WithoutRefFigure = objFigure.ParentFigure.WithoutRefFigure.ChildFigures
                            .Where(p => p.FigureName == objFigure.FigureName && p.FigureType == objFigure.FigureType)
                            .First();
                        foreach (var ass in objFigure.WithoutRefFigure.Assessments) ass.ApplyToFigure = true;
                        objFigure.WithoutRefFigure.CalculateAssessments(enmSelectedAssessmentMethod);
                    }
                    else
                    {
                        objFigure.WithoutRefFigure = null;
                    }

                    if (objFigure.ParentFigure.OnlyRefFigure != null)
                    {
                        // Same lookup as above, against the parent's only-reference figure.
                        objFigure.OnlyRefFigure = objFigure.ParentFigure.OnlyRefFigure.ChildFigures
                            .Where(p => p.FigureName == objFigure.FigureName && p.FigureType == objFigure.FigureType)
                            .First();
                        foreach (var ass in objFigure.OnlyRefFigure.Assessments) ass.ApplyToFigure = true;
                        objFigure.OnlyRefFigure.CalculateAssessments(enmSelectedAssessmentMethod);
                    }
                    else
                    {
                        objFigure.OnlyRefFigure = null;
                    }
                }
                else
                {
                    // For the first figure all lines are deselected and one start line is chosen;
                    // other figures are reset only when they contain compared lines.
                    if (objFigure.CanChangeReference)
                    {
                        if (objFigure == objMeasurement.FirstFigure)
                        {
                            foreach (var tmpLine in objFigure.Lines) objFigure.DeselectLine(tmpLine);
                            // if the figure is a comparison we should use the first line from the previous figure as starting point
                            if (objFigure.IsFigureCompared)
                                objFigure.SelectLine(figCurrentFigure != null
                                    ? figCurrentFigure.FirstLine
                                    : objFigure.FirstLine);
                            else
                                objFigure.SelectLine(objFigure.FirstLine);
                        }
                        else
                        {
                            // A figure with any compared line is treated as changed, so its
                            // selection restarts at the first line.
                            if (objFigure.Lines.Where(p => p.IsCompared).Count() > 0)
                            {
                                // Changed figures, deselect any lines
                                foreach (var tmpLine in objFigure.Lines) objFigure.DeselectLine(tmpLine);
                                // and select the first one
                                objFigure.SelectLine(objFigure.FirstLine);
                            }
                        }
                    }
                    
                    mnuResult.grpQualityNorms.Visibility = objFigure.FigureType.IsGrid()
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    // The show/hide-figures command appears only for figures with children that
                    // neither connect points nor are compared.
                    mnuResult.cmdShowHideFigures.Visibility = objFigure.ChildFigures.Count > 0 &&
                                                              !objFigure.ConnectPoints &&
                                                              !objFigure.IsFigureCompared
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    // The companions of a top-level figure are recalculated here; child figures
                    // did this in the branch above.
                    if (objFigure.WithoutRefFigure != null) objFigure.WithoutRefFigure.CalculateAssessments(enmSelectedAssessmentMethod);
                    if (objFigure.OnlyRefFigure != null) objFigure.OnlyRefFigure.CalculateAssessments(enmSelectedAssessmentMethod);
                }

                // The EndPoints option is offered only when the figure supports it and the
                // measurement does not connect points.
                mnuResult.cmdEndPoints.Visibility = objFigure.AssessmentMethods.Contains(enmAssessmentMethod.EndPoints) &&
                                                    !objMeasurement.FirstFigure.ConnectPoints
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                if (objFigure.ShowResultWithReference)
                {
                    // The flag is set on the figure and all its children while the main
                    // calculation runs, so the computed fixpoint is also handed to the child
                    // figures, then cleared.
                    objFigure.IsCalculatingAssessmentsMainFigure = true;
                    foreach (var tmpChildFigure in objFigure.ChildFigures)
                        tmpChildFigure.IsCalculatingAssessmentsMainFigure = true;

                    objFigure.CalculateAssessments(enmSelectedAssessmentMethod);
                    // return the calculated fixpoint as well to the child figures
                    objFigure.IsCalculatingAssessmentsMainFigure = false;
                    foreach (var tmpChildFigure in objFigure.ChildFigures)
                        tmpChildFigure.IsCalculatingAssessmentsMainFigure = false;
                }
            }

            if (!objFigure.IsFigureMerged)
            {
                // After the calculations above, the stored method is replaced by the first
                // figure's own assessment method.
                enmSelectedAssessmentMethod = objMeasurement.FirstFigure.AssessmentMethod;
                objFigureView.SetFigure(objFigure);
                objFigureView.Refresh(objFigure, true, false);
                // The wobble rolled-out view is reapplied by calling its ribbon handler directly
                // with null arguments.
                if (objFigure.ViewMode3D == enmViewMode3D.WobbleRolledOut)
                {
                    mnuResult_ViewWobbleRolledOutChecked(null, null);
                }
                objAssessments.Refresh();
                // Child figures go to the home camera; top-level figures get the directions saved
                // at the start of this method.
                if (objFigure.IsChildFigure)
                {
                    objFigureView.GoHome();
                }
                else
                {
                    objFigureView.RestoreCameraDirections();
                }
            }

            // From here on figCurrentFigure refers to the newly selected figure.
            figCurrentFigure = objFigure;

            mnuResult.cmdAbsolut.Visibility = objFigure.IsAbsolute && objFigure.FigureType != enmFigureType.Profile
                ? Visibility.Visible
                : Visibility.Collapsed;
            mnuResult.pnlAlignmentHelp.Visibility = mnuResult.cmdShowResultWithReference.IsChecked.Value &&
                                                    objFigure.HasAlignmentHelp && objFigure.IsAbsolute &&
                                                    !objFigure.IsFigureMerged
                ? Visibility.Visible
                : Visibility.Collapsed;
            mnuResult.pnlShowAbsoluteLines.Visibility = mnuResult.cmdShowResultWithReference.IsChecked.Value &&
                                                        objFigure.FigureType == enmFigureType.MagicLine &&
                                                        objFigure.IsAbsolute &&
                                                        !objFigure.IsFigureMerged
                ? Visibility.Visible
                : Visibility.Collapsed;
            mnuResult.cmdColoredHights.Visibility = objFigure.HasColoredHeights && !objFigure.IsFigureMerged &&
                                                    !objFigure.IsFigureCompared
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Counts the method radio buttons that are visible; the panel is shown only when at
            // least two remain, since one choice needs no selector.
            var visibleAssessmentMethods =
                mnuResult.pnlAssessmentMethods.Items.Cast<RibbonRadioButton>().ToList()
                    .FindAll(b => b.Visibility == Visibility.Visible);


            if (visibleAssessmentMethods.Count <= 1)
                mnuResult.pnlAssessmentMethods.Visibility = Visibility.Collapsed;
            else
                mnuResult.pnlAssessmentMethods.Visibility = Visibility.Visible;
            // The mode panel is hidden when there is at most one mode, or for child figures,
            // absolute assessment, figures with a connection child, point selection, or compared
            // measurements.
            mnuResult.pnlAssessmentMode.Visibility = objMeasurement.SelectedFigure.AssessmentModes.Count <= 1 ||
                                                     (figCurrentFigure != null && figCurrentFigure.IsChildFigure ||
                                                      objMeasurement.AssessmentMethod ==
                                                      enmAssessmentMethod.Absolute ||
                                                      objMeasurement.SelectedFigure.ChildFigures
                                                          .Find(p => p.IsConnectionFigure) != null ||
                                                      objFigureView.SelectPoints ||
                                                      objMeasurement.FirstFigure.IsFigureCompared)
                ? Visibility.Collapsed
                : Visibility.Visible;
            if (!objMeasurement.FirstFigure.IsFigureMerged && !objMeasurement.FirstFigure.IsFigureCompared)
            {
                // Surface figures built on a line with rotation and width show the mode panel
                // without the line option.
                if (objMeasurement.SelectedFigure.BaseFigure == enmBaseFigures.FigureLineWithRotationAndWidth &&
                    objMeasurement.SelectedFigure.FigureType == enmFigureType.Surface)
                {
                    mnuResult.pnlAssessmentMode.Visibility = Visibility.Visible;
                    mnuResult.optAssessmentModeLine.Visibility = Visibility.Collapsed;
                }

                // The && binds tighter than ||, so this covers non-partial lines or any profile;
                // for these the panel is shown but the line, surface and twist options are all
                // hidden.
                if (objMeasurement.SelectedFigure.FigureType == enmFigureType.Line &&
                    !objMeasurement.SelectedFigure.IsPartial ||
                    objMeasurement.SelectedFigure.FigureType == enmFigureType.Profile)
                {
                    mnuResult.pnlAssessmentMode.Visibility = Visibility.Visible;
                    mnuResult.optAssessmentModeLine.Visibility = Visibility.Collapsed;
                    mnuResult.optAssessmentModeSurface.Visibility = Visibility.Collapsed;
                    mnuResult.optAssessmentModeTwist.Visibility = Visibility.Collapsed;
                }
            }


            // The absolute command is hidden when neither reference view is checked, overriding
            // the visibility set above.
            if (!mnuResult.cmdShowResultWithReference.IsChecked.Value &&
                !mnuResult.cmdShowResultWithoutReference.IsChecked.Value) mnuResult.cmdAbsolut.Visibility = Visibility.Collapsed;

            // Layout is updated before the type-specific controls are set.
            mnuResult.UpdateLayout();


            switch (objFigure.FigureType)
            {
                case enmFigureType.MagicLine:
                    // For a magic line the alignment range spans all steps of the first line, e.g.
                    // 20 steps give limits 1 and 20 with a maximum of 20.
                    mnuResult.nudAlignmentLimit1.Value = 1;
                    mnuResult.nudAlignmentLimit2.Value = objFigure.FirstLine.Steps.Count;
                    mnuResult.nudAlignmentLimit2.Maximum = objFigure.FirstLine.Steps.Count;
                    mnuResult.Visibility = Visibility.Visible;
                    break;
                case enmFigureType.Wobble30:
                    // Wobble30 figures have no scaling panel; every other type shows it.
                    mnuResult.pnlScaling.Visibility = Visibility.Collapsed;
                    break;
                default:
                    mnuResult.pnlScaling.Visibility = Visibility.Visible;
                    break;
            }

            // Alignment help is rebuilt for all figures so the new figure gets its own values.
            if (blnShowAlignmentHelp)
            {
                TryToAddAlignmentHelpToAllFigures();
                objAssessments.Refresh();
            }

            if (_setComplexFigure && mnuResult.cmdConnectPoints.IsChecked.HasValue)
            {
                // Leaving a complex figure for a twist line with connect points on turns the
                // option off and hides it; _pointWasSelected remembers this.
                if (objFigure is CFigLineWithTwist && mnuResult.cmdConnectPoints.IsChecked.Value)
                {
                    _pointWasSelected = true;
                    mnuResult.cmdConnectPoints.IsChecked = false;
                    mnuResult.cmdConnectPoints.Visibility = Visibility.Hidden;
                    mnuResult_ConnectPointsButtonClicked(null, null);
                }
                else if (objFigure is CFigComplexFigure && mnuResult.cmdConnectPoints.IsChecked.HasValue &&
                         !mnuResult.cmdConnectPoints.IsChecked.Value &&
                         _pointWasSelected)
                {
                    mnuResult.cmdConnectPoints.IsChecked = true;
                    mnuResult.cmdConnectPoints.Visibility = Visibility.Visible;
                    mnuResult_ConnectPointsButtonClicked(null, null);
                    _pointWasSelected = false;
                }
            }
        }

        /// <summary>
        /// Checked ribbon buttons override the passed method in a fixed order, so the last checked
        /// one wins: Averaged beats LinearRegression, which beats Absolute, EndPoints and Iso1101.
        /// With none checked the passed value is kept.
        /// </summary>
        private enmAssessmentMethod SetCurrentSelectedAssessmentMethod(enmAssessmentMethod enmAssessmentMethod)
        {
            if (mnuResult.cmdIso1101.IsChecked.HasValue && mnuResult.cmdIso1101.IsChecked.Value)
            {
                enmAssessmentMethod = enmAssessmentMethod.Iso1101;
            }

            if (mnuResult.cmdEndPoints.IsChecked.HasValue && mnuResult.cmdEndPoints.IsChecked.Value)
            {
                enmAssessmentMethod = enmAssessmentMethod.EndPoints;
            }

            if (mnuResult.cmdAbsolut.IsChecked.HasValue && mnuResult.cmdAbsolut.IsChecked.Value)
            {
                enmAssessmentMethod = enmAssessmentMethod.Absolute;
            }

            if (mnuResult.cmdLinearRegression.IsChecked.HasValue && mnuResult.cmdLinearRegression.IsChecked.Value)
            {
                enmAssessmentMethod = enmAssessmentMethod.LinearRegression;
            }

            if (mnuResult.cmdAveraged.IsChecked.HasValue && mnuResult.cmdAveraged.IsChecked.Value)
            {
                enmAssessmentMethod = enmAssessmentMethod.Averaged;
            }

            // A method whose button is visible is marked checked; a hidden one falls back to
            // GetDefaultAssessment, whose result is returned without being checked here. Methods
            // outside these five pass through unchanged.
            switch (enmAssessmentMethod)
            {
                case enmAssessmentMethod.Iso1101:
                    if (mnuResult.cmdIso1101.Visibility == Visibility.Visible)
                    {
                        mnuResult.cmdIso1101.IsChecked = true;
                    }
                    else
                    {
                        enmAssessmentMethod = GetDefaultAssessment();
                    }

                    break;
                case enmAssessmentMethod.EndPoints:
                    if (mnuResult.cmdEndPoints.Visibility == Visibility.Visible)
                    {
                        mnuResult.cmdEndPoints.IsChecked = true;
                    }
                    else
                    {
                        enmAssessmentMethod = GetDefaultAssessment();
                    }

                    break;
                case enmAssessmentMethod.Absolute:
                    if (mnuResult.cmdAbsolut.Visibility == Visibility.Visible)
                    {
                        mnuResult.cmdAbsolut.IsChecked = true;
                    }
                    else
                    {
                        enmAssessmentMethod = GetDefaultAssessment();
                    }

                    break;
                case enmAssessmentMethod.LinearRegression:
                    if (mnuResult.cmdLinearRegression.Visibility == Visibility.Visible)
                    {
                        mnuResult.cmdLinearRegression.IsChecked = true;
                    }
                    else
                    {
                        enmAssessmentMethod = GetDefaultAssessment();
                    }

                    break;
                case enmAssessmentMethod.Averaged:
                    if (mnuResult.cmdAveraged.Visibility == Visibility.Visible)
                    {
                        mnuResult.cmdAveraged.IsChecked = true;
                    }
                    else
                    {
                        enmAssessmentMethod = GetDefaultAssessment();
                    }

                    break;
            }

            return enmAssessmentMethod;
        }

        /// <summary>
        /// Chooses the first visible of Iso1101, Absolute and Averaged in that order, and EndPoints
        /// when none of them is visible, whatever its visibility.
        /// </summary>
        private enmAssessmentMethod GetDefaultAssessment()
        {
            if (mnuResult.cmdIso1101.Visibility == Visibility.Visible)
            {
                return enmAssessmentMethod.Iso1101;
            }
            else if (mnuResult.cmdAbsolut.Visibility == Visibility.Visible)
            {
                return enmAssessmentMethod.Absolute;
            }
            else if (mnuResult.cmdAveraged.Visibility == Visibility.Visible)
            {
                return enmAssessmentMethod.Averaged;
            }

            return enmAssessmentMethod.EndPoints;
        }
        /// <summary>
        /// Adds an alignment-help assessment to the selected figure if it lacks one, switches the
        /// view's alignment help on and rebuilds the entries across all figures.
        /// </summary>
        private void OnAlignmentHelpChecked()
        {
            CFigure figSelected = objMeasurement.SelectedFigure;
            if (figSelected == null) return;
            CAssessment objAssessment =
                figSelected.Assessments.FirstOrDefault(ass => ass.AssessmentType == enmAssessmentType.AlignmentHelp);
            if (objAssessment == null)
            {
                figSelected.Assessments.Add(new CAssessment(Translation.txt_assessment,
                    enmAssessmentType.AlignmentHelp, null));
            }

            objFigureView.IsAlignmentHelpOn = true;
            TryToAddAlignmentHelpToAllFigures();
            objAssessments.Refresh();
        }

        /// <summary>
        /// Any existing alignment-help entries are removed first, so repeated calls never stack
        /// duplicates. Only line figures get a newly calculated entry; other figures are left
        /// without one.
        /// </summary>
        private void TryToAddAlignmentHelpToAllFigures()
        {
            foreach (var tmpFigure in objMeasurement.AllFigures)
            {
                tmpFigure.Assessments.RemoveAll(ass => ass.AssessmentType == enmAssessmentType.AlignmentHelp);

                var objAssessment = new CAssessment(Translation.txt_assessment,
                    enmAssessmentType.AlignmentHelp, null);

                if (tmpFigure is CFigLine figLine)
                {
                    figLine.CalculateAligmentHelp(objAssessment);
                    tmpFigure.Assessments.Add(objAssessment);
                }
            }
        }

        /// <summary>
        /// The selected figure's entry is removed first, then every figure is cleared, so no
        /// alignment-help assessment is left anywhere.
        /// </summary>
        private void OnAlignmentHelpUnchecked()
        {
            CFigure figSelected = objMeasurement.SelectedFigure;
            if (figSelected == null) return;
            CAssessment objAssessment =
                figSelected.Assessments.FirstOrDefault(ass => ass.AssessmentType == enmAssessmentType.AlignmentHelp);
            if (objAssessment != null)
            {
                figSelected.Assessments.Remove(objAssessment);
            }


            foreach (var tmpFigure in objMeasurement.AllFigures)
            {
                tmpFigure.Assessments.RemoveAll(ass => ass.AssessmentType == enmAssessmentType.AlignmentHelp);
            }

            objFigureView.IsAlignmentHelpOn = false;
            objAssessments.Refresh();
        }

        /// <summary>
        /// F11 runs SwitchF11Function; every key, F11 included, is then passed to the base handler
        /// for normal processing.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F11:
                    SwitchF11Function();
                    break;
            }

            base.OnKeyDown(e);
        }
    }
}
