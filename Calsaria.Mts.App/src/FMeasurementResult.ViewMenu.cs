/*
 * Connects the result window's view menu to the 3D figure view, the persisted measurement layout
 * and the measurement itself. Most toggle handlers read a menu command's IsChecked state and
 * assign it in one chained statement to both objFigureView and MeasurementLayout. They then call
 * Measurement.Config.Save() so the choice is stored. Pitch, roll and yaw toggles instead set draw
 * flags on the view and forward to line-type show and hide helpers, and unit, scaling,
 * alignment-help and export commands hand off to other members of this partial class. Dialog
 * handlers open modal forms over objFigureView and objMeasurement and then bring menu state in
 * line with what the dialog left behind.
 */
namespace Calsaria.Mts.App
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows;

    using Calsaria.Support;
    using Calsaria.Support.Units;
    using melviRia;
    using Calsaria.Mts.Controls;
    using Calsaria.Mts.Measurement;
    using static Calsaria.Mts.Measurement.Config;
    using System.Windows.Documents;


    public partial class FMeasurementResult : FormMtsApp
    {
        /// <summary>
        /// The chained assignment evaluates right to left: the nullable IsChecked is cast to bool
        /// and stored in MeasurementLayout, and that same value is then assigned to the view, so
        /// the two hold identical values afterwards. The cast throws InvalidOperationException if
        /// IsChecked is null. Save comes after both assignments so the stored configuration
        /// contains the new value.
        /// </summary>
        private void mnuResult_ShowCoordinateSystemAxisXButtonClicked(object sender, EventArgs e)
        {

            objFigureView.ShowCoordinateSystemAxisX =
            MeasurementLayout.ShowCoordinateSystemAxisX =
            (bool)mnuResult.cmdShowCoordinateSystemAxisX.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// The Unchecked and Checked handlers repeat the click body and read the current IsChecked
        /// instead of assuming false or true. Whichever of the three events fires, the outcome is
        /// the same, and a second event for one toggle only rewrites the same value and saves
        /// again.
        /// </summary>
        private void mnuResult_ShowCoordinateSystemAxisXUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisX =
            MeasurementLayout.ShowCoordinateSystemAxisX =
            (bool)mnuResult.cmdShowCoordinateSystemAxisX.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Same copy-then-save sequence as the click handler, so a programmatic check of the
        /// command also updates the view and the stored layout.
        /// </summary>
        private void mnuResult_ShowCoordinateSystemAxisXChecked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisX =
            MeasurementLayout.ShowCoordinateSystemAxisX =
            (bool)mnuResult.cmdShowCoordinateSystemAxisX.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Y axis of the plain coordinate system, following the same sequence as X: view flag,
        /// layout flag, save.
        /// </summary>
        private void mnuResult_ShowCoordinateSystemAxisYButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisY =
            MeasurementLayout.ShowCoordinateSystemAxisY =
            (bool)mnuResult.cmdShowCoordinateSystemAxisY.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowCoordinateSystemAxisYUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisY =
            MeasurementLayout.ShowCoordinateSystemAxisY =
            (bool)mnuResult.cmdShowCoordinateSystemAxisY.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowCoordinateSystemAxisYChecked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisY =
            MeasurementLayout.ShowCoordinateSystemAxisY =
            (bool)mnuResult.cmdShowCoordinateSystemAxisY.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Z axis of the plain coordinate system, same sequence as X and Y.
        /// </summary>
        private void mnuResult_ShowCoordinateSystemAxisZButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisZ =
            MeasurementLayout.ShowCoordinateSystemAxisZ =
            (bool)mnuResult.cmdShowCoordinateSystemAxisZ.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowCoordinateSystemAxisZUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisZ =
            MeasurementLayout.ShowCoordinateSystemAxisZ =
            (bool)mnuResult.cmdShowCoordinateSystemAxisZ.IsChecked;
            Measurement.Config.Save();
        }

        private void mnuResult_ShowCoordinateSystemAxisZChecked(object sender, EventArgs e)
        {
            objFigureView.ShowCoordinateSystemAxisZ =
            MeasurementLayout.ShowCoordinateSystemAxisZ =
            (bool)mnuResult.cmdShowCoordinateSystemAxisZ.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// The assessment coordinate system axes are separate properties from the plain ones above.
        /// Toggling ShowAssessmentCoordinateSystemAxisZ leaves ShowCoordinateSystemAxisZ unchanged,
        /// and the reverse also holds.
        /// </summary>
        private void mnuResult_ShowAssessmentCoordinateSystemAxisZUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisZ =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisZ.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentCoordinateSystemAxisZChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisZ =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisZ.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentCoordinateSystemAxisZButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisZ =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisZ.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Assessment Y axis, handled with the same read, assign and save steps as assessment Z.
        /// </summary>
        private void mnuResult_ShowAssessmentCoordinateSystemAxisYUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisY =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisY =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisY.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentCoordinateSystemAxisYChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisY =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisY =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisY.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentCoordinateSystemAxisYButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisY =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisY =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisY.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Assessment X axis, same steps as the other assessment axes.
        /// </summary>
        private void mnuResult_ShowAssessmentCoordinateSystemAxisXUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisX =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisX =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisX.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentCoordinateSystemAxisXChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisX =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisX =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisX.IsChecked;

            Measurement.Config.Save();
        }

        private void mMnuResult_ShowAssessmentCoordinateSystemAxisXButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystemAxisX =
            MeasurementLayout.ShowAssessmentCoordinateSystemAxisX =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystemAxisX.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentCoordinateSystemUnchecked(object sender, EventArgs e)
        {
        }

        private void mnuResult_ShowAssessmentCoordinateSystemChecked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For the master assessment coordinate system switch, the flag is copied only in this
        /// click handler. The Checked and Unchecked handlers above have empty bodies, so a
        /// programmatic change to IsChecked alone does not reach the view or the layout.
        /// </summary>
        private void mnuResult_ShowAssessmentCoordinateSystemButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentCoordinateSystem =
            MeasurementLayout.ShowAssessmentCoordinateSystem =
            (bool)mnuResult.cmdShowAssessmentCoordinateSystem.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// The master axis-label switch is applied only here, like the assessment coordinate system
        /// switch, because its Checked and Unchecked handlers below are empty.
        /// </summary>
        private void mnuResult_ShowAxisLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisLabels =
            MeasurementLayout.ShowAxisLabels =
            (bool)mnuResult.cmdShowAxisLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisLabelsChecked(object sender, EventArgs e)
        {
        }

        private void mnuResult_ShowAxisLabelsUnchecked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Per-axis label flags are independent properties. This handler changes only
        /// ShowAxisXLabels and leaves the master ShowAxisLabels as it was.
        /// </summary>
        private void mnuResult_ShowAxisXLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisXLabels =
            MeasurementLayout.ShowAxisXLabels =
            (bool)mnuResult.cmdShowAxisXLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisXLabelsChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisXLabels =
            MeasurementLayout.ShowAxisXLabels =
            (bool)mnuResult.cmdShowAxisXLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisXLabelsUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisXLabels =
            MeasurementLayout.ShowAxisXLabels =
            (bool)mnuResult.cmdShowAxisXLabels.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Y axis labels use the same three-event pattern, with every handler reading IsChecked.
        /// </summary>
        private void mnuResult_ShowAxisYLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisYLabels =
            MeasurementLayout.ShowAxisYLabels =
            (bool)mnuResult.cmdShowAxisYLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisYLabelsChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisYLabels =
            MeasurementLayout.ShowAxisYLabels =
              (bool)mnuResult.cmdShowAxisYLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisYLabelsUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisYLabels =
            MeasurementLayout.ShowAxisYLabels =
              (bool)mnuResult.cmdShowAxisYLabels.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Z axis labels use the same three-event pattern.
        /// </summary>
        private void mnuResult_ShowAxisZLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisZLabels =
            MeasurementLayout.ShowAxisZLabels =
              (bool)mnuResult.cmdShowAxisZLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisZLabelsChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisZLabels =
            MeasurementLayout.ShowAxisZLabels =
              (bool)mnuResult.cmdShowAxisZLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAxisZLabelsUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAxisZLabels =
            MeasurementLayout.ShowAxisZLabels =
              (bool)mnuResult.cmdShowAxisZLabels.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Assessment axis labels are separate from the plain axis labels above. Here the per-axis
        /// Z flag is copied on all three events.
        /// </summary>
        private void mnuResult_ShowAssessmentAxisZLabelsUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisZLabels =
            MeasurementLayout.ShowAssessmentAxisZLabels =
            (bool)mnuResult.cmdShowAssessmentAxisZLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisZLabelsChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisZLabels =
            MeasurementLayout.ShowAssessmentAxisZLabels =
            (bool)mnuResult.cmdShowAssessmentAxisZLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisZLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisZLabels =
            MeasurementLayout.ShowAssessmentAxisZLabels =
            (bool)mnuResult.cmdShowAssessmentAxisZLabels.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Assessment Y axis labels use the same pattern as assessment Z.
        /// </summary>
        private void mnuResult_ShowAssessmentAxisYLabelsUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisYLabels =
            MeasurementLayout.ShowAssessmentAxisYLabels =
            (bool)mnuResult.cmdShowAssessmentAxisYLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisYLabelsChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisYLabels =
            MeasurementLayout.ShowAssessmentAxisYLabels =
            (bool)mnuResult.cmdShowAssessmentAxisYLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisYLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisYLabels =
            MeasurementLayout.ShowAssessmentAxisYLabels =
            (bool)mnuResult.cmdShowAssessmentAxisYLabels.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Assessment X axis labels use the same pattern.
        /// </summary>
        private void mnuResult_ShowAssessmentAxisXLabelsUnchecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisXLabels =
            MeasurementLayout.ShowAssessmentAxisXLabels =
            (bool)mnuResult.cmdShowAssessmentAxisXLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisXLabelsChecked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisXLabels =
            MeasurementLayout.ShowAssessmentAxisXLabels =
            (bool)mnuResult.cmdShowAssessmentAxisXLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisXLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisXLabels =
            MeasurementLayout.ShowAssessmentAxisXLabels =
            (bool)mnuResult.cmdShowAssessmentAxisXLabels.IsChecked;

            Measurement.Config.Save();
        }

        private void mnuResult_ShowAssessmentAxisLabelsUnchecked(object sender, EventArgs e)
        {
        }

        private void mnuResult_ShowAssessmentAxisLabelsChecked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// As with the plain labels, the master assessment-label switch is applied only on click,
        /// because its Checked and Unchecked handlers are empty.
        /// </summary>
        private void mnuResult_ShowAssessmentAxisLabelsButtonClicked(object sender, EventArgs e)
        {
            objFigureView.ShowAssessmentAxisLabels =
            MeasurementLayout.ShowAssessmentAxisLabels =
            (bool)mnuResult.cmdShowAssessmentAxisLabels.IsChecked;

            Measurement.Config.Save();
        }

        /// <summary>
        /// Unlike the flags above, the pitch, roll and yaw toggles are not written to
        /// MeasurementLayout or saved. They set a draw flag on the view and pass the line type to
        /// OnShowSpecificLineType.
        /// </summary>
        private void mnuResult_ShowPitchChecked(object sender, EventArgs e)
        {
            objFigureView.DrawPitch = true;
            OnShowSpecificLineType(enmLineType.Pitch);
        }

        /// <summary>
        /// Mirror of the pitch check: clears DrawPitch, then hides lines of type Pitch.
        /// </summary>
        private void mnuResult_ShowPitchUnchecked(object sender, EventArgs e)
        {
            objFigureView.DrawPitch = false;
            OnHideSpecificLineType(enmLineType.Pitch);
        }

        /// <summary>
        /// Roll controls two line types. Passing a list with Roll and FrictionSurfaceRoll makes
        /// friction-surface roll lines appear and disappear together with ordinary roll lines.
        /// </summary>
        private void mnuResult_ShowRollChecked(object sender, EventArgs e)
        {
            objFigureView.DrawRoll = true;
            OnShowSpecificLineType(new List<enmLineType> { enmLineType.Roll, enmLineType.FrictionSurfaceRoll });
        }

        /// <summary>
        /// The hide call gets the same two-element list as the show call, so both line types are
        /// hidden again.
        /// </summary>
        private void mnuResult_ShowRollUnchecked(object sender, EventArgs e)
        {
            objFigureView.DrawRoll = false;
            OnHideSpecificLineType(new List<enmLineType> { enmLineType.Roll, enmLineType.FrictionSurfaceRoll });
        }

        /// <summary>
        /// Yaw works like pitch, with a single line type.
        /// </summary>
        private void mnuResult_ShowYawChecked(object sender, EventArgs e)
        {
            objFigureView.DrawYaw = true;
            OnShowSpecificLineType(enmLineType.Yaw);
        }

        private void mnuResult_ShowYawUnchecked(object sender, EventArgs e)
        {
            objFigureView.DrawYaw = false;
            OnHideSpecificLineType(enmLineType.Yaw);
        }

        /// <summary>
        /// ShowDialog is modal, so the code after it runs only once the user has closed the
        /// visibility dialog.
        /// </summary>
        private void mnuResult_ShowHideFigures(object sender, EventArgs e)
        {
            UShowHideFigures frmShowHideFigures = new UShowHideFigures(objFigureView, objMeasurement);
            frmShowHideFigures.ShowDialog();

            frmShowHideFigures = null;

            // If the first figure then has neither a without-reference nor an only-reference
            // variant, both alternative result modes are unchecked. With-reference is forced on
            // and disabled, so the menu cannot switch to a result view that has no figure behind
            // it.
            if (objMeasurement.FirstFigure.WithoutRefFigure == null && objMeasurement.FirstFigure.OnlyRefFigure == null)
            {
                mnuResult.cmdShowResultWithoutReference.IsChecked = false;
                mnuResult.cmdShowResultOnlyReference.IsChecked = false;
                mnuResult.cmdShowResultWithReference.IsChecked = true;
                mnuResult.cmdShowResultWithReference.IsEnabled = false;
            }
        }

        private void mnuResult_ShowHideConnectionFigures(object sender, EventArgs e)
        {
            // For a merged first figure, manual fit is switched off, selected points are cleared
            // and the assessment is recomputed before the dialog opens. The connection dialog
            // therefore starts on a fresh assessment with no selection.
            if (objMeasurement.FirstFigure.IsFigureMerged)
            {
                mnuResult.cmdManualFit.IsChecked = false;
                ClearSelectedPoints();
                objMeasurement.RefreshAssessment();
            }

            UShowHideConnectionFigures frmShowHideConnectionFigures = new UShowHideConnectionFigures(objFigureView, objMeasurement);
            frmShowHideConnectionFigures.ShowDialog();
            frmShowHideConnectionFigures = null;
        }

        /// <summary>
        /// The draw flags are re-read from the pitch, roll and yaw commands so the new view mode
        /// shows the same line set as the menu. IsChecked.Value throws if any of them is null.
        /// Refresh receives true as its first argument only when the mode is Top.
        /// </summary>
        private void mnuResult_ViewMode3DChanged(enmViewMode3D viewMode3D, enmPitchRoll pitchOrRollOrYaw)
        {
            objFigureView.ViewMode = viewMode3D;
            objFigureView.DrawPitch = mnuResult.cmdShowPitch.IsChecked.Value;
            objFigureView.DrawRoll = mnuResult.cmdShowRoll.IsChecked.Value;
            objFigureView.DrawYaw = mnuResult.cmdShowYaw.IsChecked.Value;
            objFigureView.Refresh(viewMode3D == enmViewMode3D.Top, true);
        }

        private void mnuResult_ColoredHeightsButtonClicked(object sender, EventArgs e)
        {
            OnShowColoredHeights();
        }

        private void mnuResult_SetPointValueVisibilityButtonClicked(object sender, EventArgs e)
        {
            OnMeasurementValueVisibilityChanged();
        }

        /// <summary>
        /// The checked state of cmdCameraType maps directly to IsOrtographicCamera: checked means
        /// orthographic, unchecked means perspective. The value is not saved to the configuration.
        /// </summary>
        private void mnuResult_CameraPerspectiveButtonClicked(object sender, EventArgs e)
        {
            objFigureView.IsOrtographicCamera = mnuResult.cmdCameraType.IsChecked.Value;
        }

        private void mnuResult_HomeButtonClicked(object sender, EventArgs e)
        {
            objFigureView.GoHome();
        }

        private void mnuResult_LayoutVisibilityChanged(object sender, enmLayoutVisibility layoutVisibility)
        {
            OnSetLayoutVisibility(layoutVisibility);
        }

        /// <summary>
        /// Check and uncheck both call the same OnAutomaticScalingChanged without passing a
        /// direction.
        /// </summary>
        private void mnuResult_IsAutomaticScalingChecked(object sender, EventArgs e)
        {
            OnAutomaticScalingChanged();
        }

        private void mnuResult_IsAutomaticScalingUnchecked(object sender, EventArgs e)
        {
            OnAutomaticScalingChanged();
        }

        /// <summary>
        /// Returns early while the form's window handle does not exist yet, and when the numeric
        /// control is empty. The entered value is in the assessment unit and is converted to
        /// meters. For example, if that unit were millimetres, an entry of 0.5 would become 0.0005
        /// on the view.
        /// </summary>
        private void mnuResult_ScalingFactorChanged(object sender, EventArgs e)
        {
            if (!IsHandleCreated) return;
            if (!mnuResult.nudMaxScale.Value.HasValue) return;

            // The view update is wrapped in Disable and Enable.
            Disable();
            objFigureView.MaxDefaultAssessmentScaling = CMeasurement.AssessmentUnit.ToMeters((double)mnuResult.nudMaxScale.Value.Value);
            Enable();
        }

        /// <summary>
        /// Uses the same two guards as the maximum scale. The multiplicator is unitless, so it is
        /// passed through as a double with no ToMeters conversion.
        /// </summary>
        private void mnuResult_ScaleFactorMultiplicatorChanged(object sender, EventArgs e)
        {
            if (!IsHandleCreated) return;
            if (!mnuResult.nudScaleFactorMultiplicator.Value.HasValue) return;

            Disable();
            objFigureView.ScaleFactorMultiplicator = (double)mnuResult.nudScaleFactorMultiplicator.Value.Value;
            Enable();
        }

        /// <summary>
        /// The unit and unit-format handlers only forward to the matching On... method, and the
        /// menu supplies no value to them.
        /// </summary>
        private void mnuResult_LengthUnitChanged(object sender, EventArgs e)
        {
            OnLengthUnitChanged();
        }

        private void mnuResult_LengthUnitFormatChanged(object sender, EventArgs e)
        {
            OnLengthUnitFormatChanged();
        }

        private void mnuResult_AngleUnitChanged(object sender, EventArgs e)
        {
            OnAngleUnitChanged();
        }

        private void mnuResult_AngleUnitFormatChanged(object sender, EventArgs e)
        {
            OnAngleUnitFormatChanged();
        }

        private void mnuResult_AssessmentUnitChanged(object sender, EventArgs e)
        {
            OnAssessmentUnitChanged();
        }

        private void mnuResult_AssessmentUnitFormatChanged(object sender, EventArgs e)
        {
            OnAssessmentUnitFormatChanged();
        }

        /// <summary>
        /// The assessment is recomputed for the new norm first. If manual fit is active, the manual
        /// fit is then applied again to the first figure's lines, after the refresh.
        /// </summary>
        private void mnuResult_QualityNormChanged(object sender, EventArgs e)
        {
            objMeasurement.RefreshAssessment();
            if (mnuResult.cmdManualFit.IsChecked.Value) objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);
        }

        /// <summary>
        /// The field is set after OnAlignmentHelpChecked returns, so during that call
        /// blnShowAlignmentHelp still holds its previous value.
        /// </summary>
        private void mnuResult_AlignmentHelpChecked(object sender, EventArgs e)
        {
            OnAlignmentHelpChecked();
            blnShowAlignmentHelp = true;
        }

        /// <summary>
        /// Same ordering as the checked handler: the field becomes false only after
        /// OnAlignmentHelpUnchecked has run.
        /// </summary>
        private void mnuResult_AlignmentHelpUnchecked(object sender, EventArgs e)
        {
            OnAlignmentHelpUnchecked();
            blnShowAlignmentHelp = false;
        }

        /// <summary>
        /// The step 1 limit is stored on the selected figure, then the figure's assessments are
        /// recalculated and the assessment panel is refreshed. Finally the view moves marker 1 to
        /// the same value. There is no HasValue check, so an empty control makes Value.Value throw
        /// InvalidOperationException.
        /// </summary>
        private void mnuResult_AlignmentHelpStep1Changed(object sender, EventArgs e)
        {
            objMeasurement.SelectedFigure.AlignmentHelpStep1 = mnuResult.nudAlignmentLimit1.Value.Value;
            objMeasurement.SelectedFigure.CalculateAssessments();
            objAssessments.Refresh();
            objFigureView.SetAlignmentStepPosition(1, mnuResult.nudAlignmentLimit1.Value.Value);
        }

        /// <summary>
        /// Same sequence for step 2, which moves marker 2 in the view.
        /// </summary>
        private void mnuResult_AlignmentHelpStep2Changed(object sender, EventArgs e)
        {
            objMeasurement.SelectedFigure.AlignmentHelpStep2 = mnuResult.nudAlignmentLimit2.Value.Value;
            objMeasurement.SelectedFigure.CalculateAssessments();
            objAssessments.Refresh();
            objFigureView.SetAlignmentStepPosition(2, mnuResult.nudAlignmentLimit2.Value.Value);
        }

        private void mnuResult_ExportMeasurementToCsvButtonClicked(object sender, EventArgs e)
        {
            ExportMeasurementToCsv();
        }

        private void mnuResult_SpecialExportMeasurementToCsvButtonClicked(object sender, EventArgs e)
        {
            SpecialExportToCsv();
        }

        private void mnuResult_ExportMeasurementButtonClicked(object sender, EventArgs e)
        {
            ExportMeasurement();
        }

        /// <summary>
        /// Before the test export, both alternative result modes are unchecked and both derived
        /// figures of the first figure are set to null. TestExport then runs with only the
        /// with-reference result left.
        /// </summary>
        private void mnuResult_TestExportButtonClicked(object sender, EventArgs e)
        {
            mnuResult.cmdShowResultWithoutReference.IsChecked = false;
            mnuResult.cmdShowResultOnlyReference.IsChecked = false;
            objMeasurement.FirstFigure.WithoutRefFigure = objMeasurement.FirstFigure.OnlyRefFigure = null;
            TestExport();
        }

        private void mnuResult_TestImportButtonClicked(object sender, EventArgs e)
        {
            TestImport();
        }

        private void mnuResult_RemoveTestDataClicked(object sender, EventArgs e)
        {
            RemoveTestData();
        }

        #region Event-Handler

        /// <summary>
        /// Checking the split command splits the figure, and unchecking it reverses the split.
        /// </summary>
        private void cmdSplit_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            SplitFigure();
        }

        private void cmdSplit_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            UnSplitFigure();
        }

        /// <summary>
        /// Only F11 is acted on. Any other key returns at once and the event is left as it arrived.
        /// </summary>
        private void obj3DView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.F11) return;
            SwitchF11Function();

        }

        /// <summary>
        /// Forwards the assessment change arguments unchanged to OnAssessmentChanged.
        /// </summary>
        private void object_AssessmentChanged(object sender, SFigureAssessmentChangedArgs args)
        {
            OnAssessmentChanged(args);
        }

        /// <summary>
        /// The assessment panel reports the newly selected CFigure, which is passed straight to
        /// OnSelectedFigureChanged.
        /// </summary>
        private void objAssessments_SelectedFigureChanged(object sender, CFigure objFigure)
        {
            OnSelectedFigureChanged(objFigure);
        }

        private void objAssessments_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Licence changes are forwarded without arguments, so OnLicenceChanged has to query the
        /// current licence state itself.
        /// </summary>
        private void lic_LicenceChanged(object sender, EventArgs e)
        {
            OnLicenceChanged();
        }

        /// <summary>
        /// Opens a second result window for the measurement supplied by the view, passing true and
        /// the parent image to its constructor. It is shown modally with this form as owner, and
        /// after the dialog returns it is closed and disposed to release its resources.
        /// </summary>
        private void objFigureView_ShowMeasurementResult(CMeasurement objMeasurement, Image imgParent)
        {
            FMeasurementResult frm = new FMeasurementResult(objMeasurement, true, imgParent);

            frm.ShowDialog(this);
            frm.Close();
            frm.Dispose();
        }

        #endregion ---
    }

}
