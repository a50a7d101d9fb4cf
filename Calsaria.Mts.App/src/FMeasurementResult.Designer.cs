namespace Calsaria.Mts.App
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using HelixToolkit.Wpf;
    using Calsaria.Mts.Controls;
    using Calsaria.Mts.Database;
    using Calsaria.Mts.Devices;
    using Calsaria.Mts.Measurement;

    public partial class FMeasurementResult : FormMtsApp
    {
        private void mnuResult_RotatingAxisAlignTableChecked(object sender, EventArgs e)
        {
            this.objMeasurement.AlignTable();
        }

        private void mnuResult_RotatingAxisAlignSpindleChecked(object sender, EventArgs e)
        {
            this.objMeasurement.AlignSpindle();
        }

        private void mnuResult_ManualFitButtonClicked(object sender, EventArgs e)
        {
            this.Disable();
            this.OnManualFitButtonClicked();
            this.Enable();
        }

        private void mnuResult_SelectPoints(object sender, EventArgs e)
        {
            if (this.mnuResult.cmdSelectPoints.IsChecked.Value)
            {
                if (this.mnuResult.pnlAssessmentMode.Visibility == System.Windows.Visibility.Visible)
                {
                    this.mnuResult.optAssessmentModeSurface.IsChecked = true;
                }

                this.mnuResult.pnlAssessmentMode.Visibility = System.Windows.Visibility.Collapsed;
                this.objFigureView.MeasurementValuesVisibility = enmMeasurementValueVisibility.Levels;
                this.mnuResult.cmdCameraType.IsEnabled = false;
                this.mnuResult.cmdCameraType.IsChecked = false;
                this.objFigureView.IsOrtographicCamera = false;
                this.objFigureView.SetMeasurementValuesVisibility(enmMeasurementValueVisibility.Levels);
                this.objFigureView.SelectPoints = true;
            }
            else
            {
                this.objFigureView.SelectedPoints.Clear();
                this.objFigureView.LastSelectedPoints.Clear();
                this.objFigureView.SelectedLines.Clear();
                this.mnuResult.pnlAssessmentMode.Visibility = this.objMeasurement.FirstFigure.AssessmentModes.Count > 1 && (this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.ConnectingLineCurvature || this.objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.CircleHalfMeasurement) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.mnuResult.cmdCameraType.IsEnabled = true;
                this.objFigureView.SelectPoints = false;
                this.objFigureView.Refresh();
            }
        }

        private void mnuResult_LoadNewMeasurements(object sender, EventArgs e)
        {
            if (!this.objMeasurement.FirstFigure.IsFigureCompared && !this.objMeasurement.FirstFigure.IsFigureMerged)
            {
                var objMeasurementViewer = new FSavedMeasurementViewer(this.objMeasurement.DeviceManager, this.objMeasurement.ID, false, null, false, false, false);

                if (this.objMeasurement.SavedMeasurementsColumnIndex != -1)
                {
                    objMeasurementViewer.ColumnIndexGrid = this.objMeasurement.SavedMeasurementsColumnIndex;
                    objMeasurementViewer.SortOrderGrid = this.objMeasurement.SavedMeasurementsSortOrder;
                }

                var result = objMeasurementViewer.ShowDialog(this);

                if (result == DialogResult.OK)
                {
                    this.objMeasurement = objMeasurementViewer.Measurement;
                    objMeasurementViewer.Close();
                    objMeasurementViewer.Dispose();
                    objMeasurementViewer = null;

                    this.Close();
                    this.Dispose();

                    if (this.objMeasurement.IsCompleted)
                    {
                        this.ShowNewMeasurementResultForm(this.objMeasurement);
                    }
                    else
                    {
                        this.ShowMeasurementLayoutForm(this.objMeasurement);
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    this.objMeasurement = objMeasurementViewer.Measurement;
                    objMeasurementViewer.Close();
                    objMeasurementViewer.Dispose();
                    objMeasurementViewer = null;

                    this.Close();
                    this.Dispose();
                }
            }
            else
            {
                var reloadMeasurements = new UReloadMeasurements();

                reloadMeasurements.ShowDialog();
                int intResult = reloadMeasurements.SelectedOption;

                reloadMeasurements = null;

                if (intResult == 0)
                {
                    this.LoadNewSecondMeasurement();
                }
                else if (intResult == 1)
                {
                    this.LoadNewFirstMeasurement();
                }
                else
                {
                    return;
                }

                if (this.objMeasurement.FirstFigure.IsFigureMerged)
                {
                    this.mnuResult.cmdManualFit.IsChecked = false;
                    this.mnuResult.cmdSelectPoints.IsChecked = false;
                    this.mnuResult.cmdSelectPoints.Visibility = System.Windows.Visibility.Collapsed;
                    this.objFigureView.SelectPoints = false;
                    this.mnuResult.cmdCameraType.IsEnabled = true;
                    this.objFigureView.LastSelectedPoints.Clear();
                    this.objFigureView.TempLastSelectedPoints.Clear();
                    this.objFigureView.SelectedPoints.Clear();
                    this.objFigureView.SelectedLines.Clear();
                    this.objMeasurement.SelectedPoints.Clear();
                    this.objFigureView.IsManualFitSelected = false;

                    this.objMeasurement.RefreshAssessment();
                }
            }
        }

        private void mnuResult_ShowResultWithoutReference(object sender, EventArgs e)
        {
            this.Disable();

            if (this.mnuResult.cmdShowResultWithoutReference.IsChecked.Value)
            {
                CFigure clone;

                foreach (var child in this.objMeasurement.FirstFigure.ChildFigures)
                {
                    child.IsVisible = true;
                }

                clone = this.objMeasurement.FirstFigure.Clone(this.objMeasurement, null, true);
                clone.Lines.RemoveAll(p => p.LineType == enmLineType.ConnectingLine);
                clone.IsCalculatingAssessmentsMainFigure = true;
                clone.ShowResultWithReference = false;
                clone.AngleType = enmAngleType.WithoutReferenceCircuits;

                foreach (var childFig in clone.ChildFigures)
                {
                    childFig.IsReferenceFigure =
                        this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.FigureName == childFig.FigureName).IsReferenceFigure;
                    childFig.AngleType = enmAngleType.WithoutReferenceCircuits;
                    childFig.IsCalculatingAssessmentsMainFigure = true;
                }

                this.objMeasurement.FirstFigure.WithoutRefFigure = clone;

                this.objMeasurement.FirstFigure.WithoutRefFigure.CalculateAssessments(this.objMeasurement.FirstFigure.AssessmentMethod);
                this.mnuResult.cmdShowResultWithReference.IsEnabled = true;

                if (this.objMeasurement.FirstFigure.IsAbsolute)
                    this.mnuResult.cmdAbsolut.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.objMeasurement.FirstFigure.WithoutRefFigure = null;

                if (!this.mnuResult.cmdShowResultOnlyReference.IsChecked.Value)
                {
                    this.mnuResult.cmdShowResultWithReference.IsEnabled = false;
                    this.mnuResult.cmdShowResultWithReference.IsChecked = true;
                    this.objMeasurement.FirstFigure.ShowResultWithReference = true;
                    foreach (CFigure child in this.objMeasurement.FirstFigure.ChildFigures) child.ShowResultWithReference = true;
                }

                if (!this.mnuResult.cmdShowResultWithReference.IsChecked.Value)
                {
                    this.mnuResult.cmdAbsolut.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            this.objFigureView.OnAssessmentChanged(this.objMeasurement.FirstFigure);

            if (this.figCurrentFigure != null && this.figCurrentFigure.IsChildFigure)
            {
                this.OnSelectedFigureChanged(this.figCurrentFigure);
            }
            else
            {
                this.OnSelectedFigureChanged(this.objMeasurement.FirstFigure);
            }

            this.Enable();
        }

        private void mnuResult_ShowResultOnlyReference(object sender, EventArgs e)
        {
            this.Disable();

            if (this.mnuResult.cmdShowResultOnlyReference.IsChecked.Value)
            {
                CFigure clone;

                foreach (var child in this.objMeasurement.FirstFigure.ChildFigures)
                {
                    child.IsVisible = true;
                }

                clone = this.objMeasurement.FirstFigure.Clone(this.objMeasurement, null, true);
                clone.Lines.RemoveAll(p => p.LineType == enmLineType.ConnectingLine && p.InclinationDirection == enmMeasurementDirection.Height);
                clone.IsCalculatingAssessmentsMainFigure = true;
                clone.ShowResultWithReference = false;
                clone.AngleType = enmAngleType.OnlyReferenceCircuits;

                foreach (var childFig in clone.ChildFigures)
                {
                    childFig.IsReferenceFigure =
                        this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.FigureName == childFig.FigureName).IsReferenceFigure;
                    childFig.AngleType = enmAngleType.OnlyReferenceCircuits;
                    childFig.IsCalculatingAssessmentsMainFigure = true;
                }

                this.objMeasurement.FirstFigure.OnlyRefFigure = clone;

                this.objMeasurement.FirstFigure.OnlyRefFigure.CalculateAssessments(this.objMeasurement.FirstFigure.AssessmentMethod);
                this.mnuResult.cmdShowResultWithReference.IsEnabled = true;
            }
            else
            {
                this.objMeasurement.FirstFigure.OnlyRefFigure = null;

                if (!this.mnuResult.cmdShowResultWithoutReference.IsChecked.Value)
                {
                    this.mnuResult.cmdShowResultWithReference.IsEnabled = false;
                    this.mnuResult.cmdShowResultWithReference.IsChecked = true;
                    this.objMeasurement.FirstFigure.ShowResultWithReference = true;
                    foreach (CFigure child in this.objMeasurement.FirstFigure.ChildFigures) child.ShowResultWithReference = true;
                }
            }

            this.objFigureView.OnAssessmentChanged(this.objMeasurement.FirstFigure);

            if (this.figCurrentFigure != null && this.figCurrentFigure.IsChildFigure)
            {
                this.OnSelectedFigureChanged(this.figCurrentFigure);
            }
            else
            {
                this.OnSelectedFigureChanged(this.objMeasurement.FirstFigure);
            }

            this.Enable();
        }

        private void mnuResult_ShowResultWithReference(object sender, EventArgs e)
        {
            this.Disable();

            if (this.mnuResult.cmdShowResultWithReference.IsChecked.Value)
            {
                this.objMeasurement.FirstFigure.ShowResultWithReference = true;
                foreach (CFigure child in this.objMeasurement.FirstFigure.ChildFigures) child.ShowResultWithReference = true;

                this.objMeasurement.FirstFigure.IsCalculatingAssessmentsMainFigure = true;

                foreach (CFigure childFig in this.objMeasurement.FirstFigure.ChildFigures)
                {
                    childFig.IsCalculatingAssessmentsMainFigure = true;
                    childFig.IsVisible = true;
                }

                this.objMeasurement.FirstFigure.CalculateAssessments();

                this.objMeasurement.FirstFigure.IsCalculatingAssessmentsMainFigure = false;

                foreach (CFigure childFig in this.objMeasurement.FirstFigure.ChildFigures) childFig.IsCalculatingAssessmentsMainFigure = false;

                if (this.objMeasurement.FirstFigure.IsAbsolute)
                {
                    this.mnuResult.cmdAbsolut.Visibility = System.Windows.Visibility.Visible;
                    if (this.objMeasurement.FirstFigure.FigureType == enmFigureType.Curve)
                        this.mnuResult.pnlShowAbsoluteLines.Visibility = System.Windows.Visibility.Visible;
                    if (this.objMeasurement.FirstFigure.HasAlignmentHelp)
                        this.mnuResult.pnlAlignmentHelp.Visibility = System.Windows.Visibility.Visible;
                }

                if (!this.mnuResult.cmdShowResultWithoutReference.IsChecked.Value && !this.mnuResult.cmdShowResultOnlyReference.IsChecked.Value) this.mnuResult.cmdShowResultWithReference.IsEnabled = false;
            }
            else
            {
                if (!this.mnuResult.cmdShowResultWithoutReference.IsChecked.Value)
                {
                    this.mnuResult.cmdAbsolut.Visibility = System.Windows.Visibility.Collapsed;
                }

                this.mnuResult.pnlShowAbsoluteLines.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuResult.pnlAlignmentHelp.Visibility = System.Windows.Visibility.Collapsed;
                this.objMeasurement.FirstFigure.ShowResultWithReference = false;
                foreach (CFigure child in this.objMeasurement.FirstFigure.ChildFigures) child.ShowResultWithReference = false;
            }

            this.objFigureView.OnAssessmentChanged(this.objMeasurement.FirstFigure);
            this.Enable();
        }

        private void mnuResult_ClosingErrorCorrectionButtonClicked(object sender, EventArgs e)
        {
            this.Disable();

            if (!this.mnuResult.cmdShowResultWithReference.IsChecked.Value && !this.mnuResult.cmdShowResultWithoutReference.IsChecked.Value)
                this.mnuResult.cmdAbsolut.Visibility = System.Windows.Visibility.Collapsed;

            this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn = this.mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
            foreach (CFigure childFig in this.objMeasurement.FirstFigure.ChildFigures)
            {
                childFig.IsClosingErrorCorrectionOn = this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn;
            }

            if (this.objMeasurement.FirstFigure.WithoutRefFigure != null)
            {
                this.objMeasurement.FirstFigure.WithoutRefFigure.IsClosingErrorCorrectionOn = this.mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
                foreach (CFigure childFig in this.objMeasurement.FirstFigure.WithoutRefFigure.ChildFigures)
                {
                    childFig.IsClosingErrorCorrectionOn = this.objMeasurement.FirstFigure.WithoutRefFigure.IsClosingErrorCorrectionOn;
                }
            }

            if (this.objMeasurement.FirstFigure.OnlyRefFigure != null)
            {
                this.objMeasurement.FirstFigure.OnlyRefFigure.IsClosingErrorCorrectionOn = this.mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
                foreach (CFigure childFig in this.objMeasurement.FirstFigure.OnlyRefFigure.ChildFigures)
                {
                    childFig.IsClosingErrorCorrectionOn = this.objMeasurement.FirstFigure.OnlyRefFigure.IsClosingErrorCorrectionOn;
                }
            }

            this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);
            if (this.figCurrentFigure != null && this.figCurrentFigure.IsChildFigure
                                              && (this.figCurrentFigure.ParentFigure.ConnectPoints
                                                  || this.figCurrentFigure.ParentFigure.FigureType
                                                  == enmFigureType.FigureGroup))
            {
                this.OnSelectedFigureChanged(this.figCurrentFigure);
            }

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
            this.Enable();
        }

        private void mnuResult_ConnectPointsButtonClicked(object sender, EventArgs e)
        {
            this.Disable();
            this.mnuResult.cmdManualFit.IsChecked = false;
            this.ClearSelectedPoints();
            this.objMeasurement.RefreshAssessment();
            this.objMeasurement.FirstFigure.ConnectPoints = this.mnuResult.cmdConnectPoints.IsChecked.Value;

            if (this.objMeasurement.FirstFigure.WithoutRefFigure != null)
            {
                this.objMeasurement.FirstFigure.WithoutRefFigure.ConnectPoints = this.objMeasurement.FirstFigure.ConnectPoints;
            }

            if (this.objMeasurement.FirstFigure.OnlyRefFigure != null)
            {
                this.objMeasurement.FirstFigure.OnlyRefFigure.ConnectPoints = this.objMeasurement.FirstFigure.ConnectPoints;
            }

            if (!this.objMeasurement.FirstFigure.ConnectPoints)
            {
                // koppelmodus
                this.mnuResult.cmdShowHideConnectionFigures.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuResult.pnlShowResult.Visibility =
                    this.objMeasurement.FirstFigure.FigureDevices.Where(p => !p.IsMeasurementDevice).Count() > 0
                        ? System.Windows.Visibility.Visible
                        : System.Windows.Visibility.Collapsed;

                this.objMeasurement.FirstFigure.HasAssessmentScalaPerFigure = true;
                this.objMeasurement.FirstFigure.CanChangeReference = true;

                this.objMeasurement.FirstFigure.SelectSubFigure(this.objMeasurement.FirstFigure.ChildFigures.First(), true);

                if (this.objMeasurement.FirstFigure.WithoutRefFigure != null)
                {
                    this.objMeasurement.FirstFigure.WithoutRefFigure.SelectSubFigure(
                        this.objMeasurement.FirstFigure.WithoutRefFigure.ChildFigures.First(), true);
                }

                if (this.objMeasurement.FirstFigure.OnlyRefFigure != null)
                {
                    this.objMeasurement.FirstFigure.OnlyRefFigure.SelectSubFigure(
                        this.objMeasurement.FirstFigure.OnlyRefFigure.ChildFigures.First(), true);
                }

                this.mnuResult.pnlClosingError.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // verbindungsmodus
                this.mnuResult.cmdShowHideConnectionFigures.Visibility = System.Windows.Visibility.Visible;
                this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn = true;

                foreach (CFigure childFig in this.objMeasurement.FirstFigure.ChildFigures)
                {
                    childFig.IsClosingErrorCorrectionOn = true;
                }

                foreach (CFigure childFig in this.objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure))
                    childFig.IsMeasured = true;

                string strHeightDifferences = string.Empty;

                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        strHeightDifferences +=
                            this.objMeasurement.FirstFigure.HeightDifferenceWithoutRefArray[i, j].ToString();
                    }
                }

                strHeightDifferences = strHeightDifferences.Replace("0", "");

                this.mnuResult.pnlShowResult.Visibility =
                    this.objMeasurement.FirstFigure.FigureDevices.Where(p => !p.IsMeasurementDevice).Count() > 0
                    && strHeightDifferences != ""
                    ? System.Windows.Visibility.Visible
                    : System.Windows.Visibility.Collapsed;

                this.objMeasurement.FirstFigure.HasAssessmentScalaPerFigure = false;

                if (this.objMeasurement.FirstFigure.ChildFigures.Where(
                        p => p.IsConnectionFigure && !p.ParentFigure.IsSecondFigure).Count()
                    == this.objMeasurement.FirstFigure.ChildFigures.Where(
                            p => !p.IsConnectionFigure && !p.ParentFigure.IsSecondFigure).Count()
                    - 1)
                {
                    this.objMeasurement.FirstFigure.CanChangeReference = false;
                    foreach (CFigure child in this.objMeasurement.FirstFigure.ChildFigures) child.Deselect();
                }
                else
                {
                    this.objMeasurement.FirstFigure.SelectSubFigure(this.objMeasurement.FirstFigure.ChildFigures.First(), true);
                }

                this.mnuResult.cmdClosingErrorCorrection.IsChecked = true;
                this.objMeasurement.FirstFigure.IsClosingErrorCorrectionOn = this.mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
                this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);

                this.mnuResult.pnlClosingError.Visibility = System.Windows.Visibility.Collapsed;
            }

            this.objFigureView.BackupCameraDirections();

            this.objMeasurement.FirstFigure.AssessmentMode = enmAssessmentMode.Surface;
            this.objMeasurement.ToAssessment(this.objMeasurement.AssessmentMethod, this.objMeasurement.AssessmentMode);

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
            this.OnSelectedFigureChanged(this.figCurrentFigure == null ? this.objMeasurement.FirstFigure : this.figCurrentFigure);

            this.objFigureView.RestoreCameraDirections();
            this.Enable();
        }

        private void mnuResult_ShowAbsoluteLinesChecked(object sender, EventArgs e)
        {
            this.OnShowAbsoluteLinesChecked();
            this.blnShowAbsoluteAssessment = true;

            if (this.blnShowAlignmentHelp)
            {
                this.OnAlignmentHelpUnchecked();
                this.OnAlignmentHelpChecked();
            }

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
        }

        private void mnuResult_ShowAbsoluteLinesUnChecked(object sender, EventArgs e)
        {
            this.OnShowAbsoluteLinesUnchecked();
            this.blnShowAbsoluteAssessment = false;

            if (this.blnShowAlignmentHelp)
            {
                this.OnAlignmentHelpUnchecked();
                this.OnAlignmentHelpChecked();
            }

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
        }

        private void optAssessmentModeSurface_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnAssessmentModeSurfaceSelected();
            Measurement.Config.GeneralSettings.LastSelectedAssessmentMode = enmAssessmentMode.Surface.ToString();
            Measurement.Config.Save();

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
        }

        private void optAssessmentModeLine_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnAssessmentModeLineSelected();
            Measurement.Config.GeneralSettings.LastSelectedAssessmentMode = enmAssessmentMode.Line.ToString();
            Measurement.Config.Save();

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
        }

        private void optAssessmentModeTwist_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnAssessmentModeTwistSelected();

            if (this.mnuResult.cmdManualFit.IsChecked.Value) this.objMeasurement.ToManualFitAssessment(this.objMeasurement.FirstFigure.Lines);
        }

        private void mnuResult_MeasurementDescriptionButtonClicked(object sender, EventArgs e)
        {
            if (this.objMeasurement.FirstFigure.ChildFigures.Find(p => p.IsConnectionFigure) != null)
            {
                foreach (CFigure childFig in this.objMeasurement.FirstFigure.ChildFigures.Where(p => p.IsConnectionFigure))
                {
                    childFig.IsMeasured = true;
                }

                foreach (CFigure child in this.objMeasurement.FirstFigure.ChildFigures)
                {
                    child.IsReferenceFigure = false;
                }

                this.mnuResult.cmdConnectPoints.IsChecked = true;
                this.objMeasurement.FirstFigure.ConnectPoints = true;
                this.objMeasurement.FirstFigure.CalculateAssessments();
                this.OnSelectedFigureChanged(this.objMeasurement.FirstFigure);
            }

            CMeasurement measurement = null;
            string strResultName = this.objMeasurement.FirstFigure.FigureName;

            if (this.objMeasurement.FirstFigure.IsFigureMerged || this.objMeasurement.FirstFigure.IsFigureCompared)
            {
                var selectMeasurement = new USelectMeasurement(
                    this.objMeasurement,
                    this.objSecondMeasurement,
                    this.strFirstFigureName);
                selectMeasurement.ShowDialog();

                if (selectMeasurement.SelectedMeasurement == 0)
                {
                    measurement = this.objMeasurement.Clone();
                    if (this.objMeasurement.FirstFigure.IsFigureCompared)
                        measurement.FirstFigure.FigureName =
                            this.objMeasurement.FirstFigure.ChildFigures.First().IsChildFigure
                                ? this.strFirstFigureName
                                : this.objMeasurement.FirstFigure.ChildFigures.First().FigureName;
                }
                else if (selectMeasurement.SelectedMeasurement == 1)
                    measurement = this.objSecondMeasurement.Clone();
                else
                    return;
            }
            else
            {
                measurement = this.objMeasurement;
            }

            var measurementDescription = new FMeasurementDescription(
                measurement, this.objMeasurement.FirstFigure.IsFigureMerged || this.objMeasurement.FirstFigure.IsFigureCompared);
            measurementDescription.ShowDialog(this);
            measurementDescription.Close();
            measurementDescription.Dispose();

            if (this.objMeasurement.FirstFigure.IsFigureCompared) this.objMeasurement.FirstFigure.FigureName = strResultName;

            if (!this.objMeasurement.FirstFigure.IsFigureMerged && !this.objMeasurement.FirstFigure.IsFigureCompared) this.objMeasurement.Save(false, false);
        }

        private void mnuResult_RemeasureButtonClicked(object sender, EventArgs e)
        {
            this.Remeasure();
        }

        private void mnuResult_PrintButtonClicked(object sender, EventArgs e)
        {
            this.PrintMeasurement();
        }

        private void mnuResult_CloseButtonClicked(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        private void mnuResult_DeleteAndCloseButtonClicked(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                    this,
                    Translation.msg_are_you_sure_you_want_to_delete_the_current_measurement,
                    Application.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Close();
                this.DeleteMeasurement(this.objMeasurement.ID.Value);
            }
        }

        private void mnuResult_HelpButtonClicked(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.helpProvider.HelpNamespace);
        }

        private void mnuResult_ShowGridLinesChecked(object sender, EventArgs e)
        {
            this.objFigureView.ShowGridLines = Measurement.Config.MeasurementLayout.ShowGridLines = true;
            Measurement.Config.Save();
        }

        private void mnuResult_ShowGridLinesUnchecked(object sender, EventArgs e)
        {
            this.objFigureView.ShowGridLines = Measurement.Config.MeasurementLayout.ShowGridLines = false;
            Measurement.Config.Save();
        }

        private void mnuResult_ShowCoordinateSystemButtonClicked(object sender, EventArgs e)
        {
            this.objFigureView.ShowCoordinateSystem =
                Measurement.Config.MeasurementLayout.ShowCoordinateSystem = this.mnuResult.cmdShowCoordinateSystem.IsChecked.Value;
            Measurement.Config.Save();
        }

        private void mnuResult_ShowCoordinateSystemUnchecked(object sender, EventArgs e)
        {
        }

        private void mnuResult_ShowCoordinateSystemChecked(object sender, EventArgs e)
        {
        }
    }
}
