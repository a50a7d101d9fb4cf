/*
 * Merges a second saved measurement into the first one's figure, runs the point-picking manual fit
 * and switches the result view between assessment methods. LoadNewFirstMeasurement and
 * LoadNewSecondMeasurement pick measurements through modal FSavedMeasurementViewer dialogs.
 * OnMergeFigures then tags the second figure's lines, child figures and assessments and appends
 * them to objMeasurement.FirstFigure. While manual fit is on, SelectPointsOnFigure polls the
 * view's picked points from a worker thread and runs the fit on the UI thread once enough points
 * are picked. The method handlers share one order: disable, recalculate, reapply manual fit if
 * checked, enable, then redraw overlays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

using Microsoft.Reporting.WinForms;

using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
  public partial class FMeasurementResult : FormMtsApp
  {
    /// <summary>
    /// Requires objSecondMeasurement to be loaded. Every second-figure line, child figure and
    /// assessment is tagged before it is appended, so LoadNewSecondMeasurement can later find and
    /// strip them through IsSecondFigure and IsSecondFigureAssessment. Lines are appended as
    /// references, so the same CLine objects then sit in both measurements' line lists.
    /// </summary>
    public void OnMergeFigures()
    {
      // With no current figure, the assessment handlers below recalculate the whole measurement
      // instead of one child figure.
      figCurrentFigure = null;
      // Runs before the append so the second figure's bound and pair lines already carry their
      // ...2 types when both figures share one list; the manual-fit check tells them apart by
      // these types.
      this.SetLineTypeForSecondFigure();
      // LoadNewSecondMeasurement reads this flag through each line's ParentFigure to remove this
      // figure's lines and child figures again.
      this.objSecondMeasurement.FirstFigure.IsSecondFigure = true;
      // Section tells the manual fit which of the two merged figures a line came from.
      foreach (CLine objLine in this.objMeasurement.FirstFigure.Lines)
        objLine.Section = 1;
      foreach (CLine objLine in this.objSecondMeasurement.FirstFigure.Lines)
      {
        objLine.IsSecondFigureLine = true;
        objLine.Section = 2;
      }
      // Each assessment of the second figure keeps the FigureDevices of its own figure after it
      // moves into the first figure's list.
      foreach (CAssessment objAssessment in this.objSecondMeasurement.FirstFigure.Assessments)
      {
        objAssessment.IsSecondFigureAssessment = true;
        objAssessment.FigureDevices = objSecondMeasurement.FirstFigure.FigureDevices;
      }
      // Assessments of child figures take the devices of their own child figure, not of the second
      // figure.
      foreach (CFigure objChildFigure in this.objSecondMeasurement.FirstFigure.ChildFigures)
      {
        foreach (CAssessment objAssessment in objChildFigure.Assessments)
        {
          objAssessment.IsSecondFigureAssessment = true;
          objAssessment.FigureDevices = objChildFigure.FigureDevices;
        }
      }
      // The merged view starts with the first figure's assessment method, and the menu button for
      // that method is checked to match.
      enmSelectedAssessmentMethod = objMeasurement.FirstFigure.AssessmentMethod;
      objMeasurement.FirstFigure.IsFigureMerged = true;
      objMeasurement.FirstFigure.Lines.AddRange(objSecondMeasurement.FirstFigure.Lines);
      objMeasurement.FirstFigure.ChildFigures.AddRange(objSecondMeasurement.FirstFigure.ChildFigures);
      objMeasurement.FirstFigure.Assessments.AddRange(objSecondMeasurement.FirstFigure.Assessments);
      mnuResult.CheckMeasurementMethodButton(objMeasurement.FirstFigure.AssessmentMethod);
      // The absolute button stays shown only when both figures report IsAbsolute; one relative
      // figure is enough to hide it.
      if (!objMeasurement.FirstFigure.IsAbsolute || !objSecondMeasurement.FirstFigure.IsAbsolute)
        mnuResult.cmdAbsolut.Visibility = Visibility.Hidden;
      mnuResult.cmdShowHideFigures.Visibility              = Visibility.Collapsed;
      mnuResult.rgTest.Visibility                          = Visibility.Collapsed;
      mnuResult.cmdSweep.Visibility                        = Visibility.Collapsed;
      mnuResult.cmdColoredHights.Visibility                = Visibility.Collapsed;
      mnuResult.pnlAssessmentMode.Visibility = Visibility.Collapsed;
      // For figures with connected points, closing-error correction is switched on and the
      // measurement is reassessed with its current method and mode before the view is set up.
      if (objMeasurement.FirstFigure.ConnectPoints)
      {
        mnuResult.cmdClosingErrorCorrection.IsChecked      = true;
        objMeasurement.FirstFigure.IsClosingErrorCorrectionOn = mnuResult.cmdClosingErrorCorrection.IsChecked.Value;
        objMeasurement.ToAssessment(objMeasurement.AssessmentMethod, objMeasurement.AssessmentMode);
      }
      // The view gets the merged figure first, then assessments and the manual fit are calculated,
      // and only then is the view told that the assessment changed and the camera reset.
      objFigureView.SetFigure(objMeasurement.FirstFigure);
      objMeasurement.FirstFigure.CalculateAssessments();
      // The fit starts with an empty point list and an empty selected-line list, over all merged
      // lines.
      objMeasurement.FirstFigure.CalculateManualFit(true, new List<CPoint3DEx>(), objMeasurement.FirstFigure.Lines, new List<CLine>());
      objFigureView.OnAssessmentChanged(objMeasurement.FirstFigure);
      objFigureView.GoHome();
    }


    /// <summary>
    /// Maps each of the ten primary line types to its ...2 counterpart; any other type is left as
    /// it is. A second call changes nothing, because the ...2 types match none of the checks.
    /// </summary>
    private void SetLineTypeForSecondFigure()
    {
      foreach (CLine objLine in this.objSecondMeasurement.FirstFigure.Lines)
      {
        if (objLine.LineType == enmLineType.LeftBoundLine)
          objLine.LineType = enmLineType.LeftBoundLine2;
        else if (objLine.LineType == enmLineType.RightBoundLine)
          objLine.LineType = enmLineType.RightBoundLine2;
        else if (objLine.LineType == enmLineType.TopBoundLine)
          objLine.LineType = enmLineType.TopBoundLine2;
        else if (objLine.LineType == enmLineType.BottomBoundLine)
          objLine.LineType = enmLineType.BottomBoundLine2;
        else if (objLine.LineType == enmLineType.FirstLine)
          objLine.LineType = enmLineType.FirstLine2;
        else if (objLine.LineType == enmLineType.SecondLine)
          objLine.LineType = enmLineType.SecondLine2;
        else if (objLine.LineType == enmLineType.FirstPairSecondLine)
          objLine.LineType = enmLineType.FirstPairSecondLine2;
        else if (objLine.LineType == enmLineType.SecondPairSecondLine)
          objLine.LineType = enmLineType.SecondPairSecondLine2;
        else if (objLine.LineType == enmLineType.FirstPairLine)
          objLine.LineType = enmLineType.FirstPairLine2;
        else if (objLine.LineType == enmLineType.SecondPairLine)
          objLine.LineType = enmLineType.SecondPairLine2;
      }
    }


    /// <summary>
    /// An async void UI handler. When manual fit is checked, it awaits the polling loop, which
    /// returns only after manual fit is switched off or the window handle is gone. Unchecking runs
    /// ClearSelectedPoints, whose reset of IsManualFitSelected ends that loop within one poll.
    /// </summary>
    private async void OnManualFitButtonClicked()
    {
      if (mnuResult.cmdManualFit.IsChecked.Value)
      {
        mnuResult.cmdSelectPoints.Visibility = Visibility.Visible;
        objFigureView.IsManualFitSelected    = true;

        // Sweep figures switch to the selected-line assessment mode before picking starts, setting
        // the radio button, the figure's mode and the mode handler together.
        if (objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Sweep)
        {
          mnuResult.optAssessmentModeLine.IsChecked = true;
          objMeasurement.FirstFigure.AssessmentMode = enmAssessmentMode.SelectedLine;
          this.OnAssessmentModeLineSelected();
        }

        await Task.Run(() => SelectPointsOnFigure());
      }
      else
      {
        this.ClearSelectedPoints();
        objMeasurement.RefreshAssessment();
      }
    }


    /// <summary>
    /// Resets all manual-fit state held in the menu, the figure view and the measurement, including
    /// the maximum-deviation results of the last fit. Because IsManualFitSelected becomes false, a
    /// running SelectPointsOnFigure loop stops at its next check.
    /// </summary>
    private void ClearSelectedPoints()
    {
      mnuResult.cmdSelectPoints.IsChecked                    = false;
      mnuResult.cmdSelectPoints.Visibility                   = Visibility.Collapsed;
      // The mode panel comes back only when the figure offers more than one assessment mode; with
      // exactly one mode it stays collapsed.
      mnuResult.pnlAssessmentMode.Visibility                 = (objMeasurement.FirstFigure.AssessmentModes.Count>1) ? Visibility.Visible : Visibility.Collapsed;
      objFigureView.SelectPoints                             = false;
      mnuResult.cmdCameraType.IsEnabled                      = true;
      objFigureView.IsManualFitSelected                      = false;
      objFigureView.LastSelectedPoints.Clear();
      objFigureView.TempLastSelectedPoints.Clear();
      objFigureView.SelectedPoints.Clear();
      objFigureView.SelectedLines.Clear();
      objMeasurement.SelectedPoints.Clear();
      objMeasurement.SelectedLines.Clear();
      objFigureView.IsManualFitSelected                      = false;
      // Maximum deviation goes to 0, both deviation points to null and the direction to Unknown,
      // so no result of an earlier fit remains.
      objMeasurement.FirstFigure.MaxDeviationManualAssessment= 0;
      objMeasurement.FirstFigure.MaxDeviationPointF2         = objMeasurement.FirstFigure.MaxDeviationPointF1 = null;
      objMeasurement.FirstFigure.ManualFitMaxDeviationDirection = enmMaxDeviationDirection.Unknown;
    }


    /// <summary>
    /// Started only through Task.Run from OnManualFitButtonClicked. When the picked points meet the
    /// trigger condition, they move from the view into objMeasurement, the manual fit runs over all
    /// lines, and the view's lists are emptied so the next pick starts a new selection.
    /// </summary>
    private void SelectPointsOnFigure()
    {
      // The loop runs on a worker thread and polls every 100 ms until manual fit is switched off,
      // which sets IsManualFitSelected to false and ends it, or until the form's window is gone.
      // Each check and fit runs on the UI thread, which owns the selection lists and controls.
      while (objFigureView.IsManualFitSelected && this.IsHandleCreated)
      {
        // Invoke blocks the worker until the delegate has finished on the UI thread, so one fit
        // always ends before the next poll starts.
        this.Invoke((MethodInvoker)delegate
        {
        //Dieser Code passiert sobald man Points auswählt
        var isAxis = false;
        // Line-like base figures need only two picked points. Circle and elliptic arcs count as
        // lines only when twist is not measured; otherwise they fall to the three-point rule.
        switch (objMeasurement.FirstFigure.BaseFigure)
        {
          case enmBaseFigures.TestProtocolLine:
          case enmBaseFigures.CustomLine:
          case enmBaseFigures.GeometricApproxLine:
          case enmBaseFigures.LineProfileLine:
          case enmBaseFigures.LinearElementBetweenTwoPoints:
          case enmBaseFigures.LinearElementBetweenTwoPtsParFit:
          case enmBaseFigures.LinearElementBetweenThreePts:
          case enmBaseFigures.TrackFineAlignment:
          case enmBaseFigures.EllipticArcLollipopLine:
          case enmBaseFigures.Sweep:
          case enmBaseFigures.HorizontalRuleOnCurve:
          case enmBaseFigures.VerticalRuleOnCurve:
          case enmBaseFigures.PitchLine:
          case enmBaseFigures.RollLine:
          case enmBaseFigures.YawLine:
            isAxis = true;
            break;
          case enmBaseFigures.CircleArc:
          case enmBaseFigures.EllipticArc:
            if (objMeasurement.FirstFigure.MeasureTwist == false)
              isAxis = true;
            break;
        }

        // Because && binds tighter than ||, any one of four cases starts the fit: a line-like
        // figure or selected yaw line with exactly 2 points; exactly 3 points on any figure; a
        // surface profile polyline with exactly 2 points, none on a TopBoundLine2 or
        // BottomBoundLine2 line; a sweep with exactly 2 points on reference-element lines,
        // whatever the total count. Example: 2 points on a CustomLine figure fire at once, while 2
        // points on a circle arc measuring twist wait for a third.
        if ((isAxis || objMeasurement.FirstFigure.IsYawLineSelected) && objFigureView.SelectedPoints.Count == 2 || objFigureView.SelectedPoints.Count == 3 || ( objMeasurement.FirstFigure.FigureType==enmFigureType.SurfaceProfilePolyline && objFigureView.SelectedPoints.Find(p => p.ParentStep.ParentLine.LineType == enmLineType.TopBoundLine2 || p.ParentStep.ParentLine.LineType == enmLineType.BottomBoundLine2) == null && objFigureView.SelectedPoints.Count == 2) || (objMeasurement.FirstFigure.FigureType == enmFigureType.Sweep && objFigureView.SelectedPoints.Where(p => p.ParentStep.ParentLine.ParentFigure.FigureType == enmFigureType.ReferenceGeometricElement).Count() == 2))
        {
          //die auswählen und die Distanz berechnen sobald zwei Punkte ausgwählt sind
          Disable();
          // The assessment is refreshed before the picks are copied, so the manual fit runs on the
          // current assessment result.
          objMeasurement.RefreshAssessment();
          objMeasurement.SelectedPoints.Clear();
          objMeasurement.SelectedPoints.AddRange(objFigureView.SelectedPoints);
          objMeasurement.SelectedLines.Clear();
          objMeasurement.SelectedLines.AddRange(objFigureView.SelectedLines);
          objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);
          // Emptying the view's lists stops the same picks from firing again on the next poll.
          objFigureView.SelectedPoints.Clear();
          objFigureView.SelectedLines.Clear();
          if (this.objMeasurement.FirstFigure.FigureType == enmFigureType.Rule)
            objFigureView.Figure = this.objMeasurement.FirstFigure;
          Enable();
        }
        });

        // The 100 ms pause runs on the worker thread, so the UI thread stays free between polls.
        Thread.Sleep(100);

      }
    }


    /// <summary>
    /// The sine-fit button is shown and checked exactly when the view can draw a sine fit;
    /// otherwise it is hidden and unchecked.
    /// </summary>
    private void ShowHideSineFit()
    {
      if (!objFigureView.CanDrawSineFit)
      {
        mnuResult.cmdShowSineFit.IsChecked    = false;
        mnuResult.cmdShowSineFit.Visibility   = Visibility.Collapsed;
      }
      else
      {
        mnuResult.cmdShowSineFit.IsChecked    = true;
        mnuResult.cmdShowSineFit.Visibility   = Visibility.Visible;
      }
    }


    /// <summary>
    /// The viewer is built for the current measurement only to call DeleteCurrentMeasurement with
    /// the given ID, which runs on a worker thread. Once it has finished, the viewer is closed and
    /// disposed, and so is this form.
    /// </summary>
    private async void DeleteMeasurement(int ID)
    {
      FSavedMeasurementViewer objSavedMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, objMeasurement.ID, false, null, false, false, false);
      await  Task.Run(() =>
      {
        objSavedMeasurementViewer.DeleteCurrentMeasurement(ID);
      });
      objSavedMeasurementViewer.Close();
      objSavedMeasurementViewer.Dispose();
      objSavedMeasurementViewer = null;
      this.Close();
      this.Dispose();
    }


    /// <summary>
    /// In merge mode the last viewer flag is false and in compare mode true. OK takes the chosen
    /// measurement as the new second one, Retry restarts from choosing the first measurement, and
    /// any other result closes this form. After OK, the earlier second figure's lines, assessments
    /// and child figures are stripped from the first figure before merging or comparing again.
    /// </summary>
    private void LoadNewSecondMeasurement()
    {
      FSavedMeasurementViewer objFormMeasurementViewer = null;
      if (blnMergeFigures)
        objFormMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, objMeasurement.ID, true, objMeasurement.SerialNumber, true, false, false);
      else
        objFormMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, objMeasurement.ID, true, objMeasurement.SerialNumber, true, false, true);

      DialogResult dlgResult     = objFormMeasurementViewer.ShowDialog(this);
      if (dlgResult == DialogResult.OK)
        objSecondMeasurement = objFormMeasurementViewer.Measurement;
      else if (dlgResult == DialogResult.Retry)
      {
        LoadNewFirstMeasurement();
        return;
      }
      else
      {
        this.Close();
        this.Dispose();
        return;
      }
      objFormMeasurementViewer.Close();
      objFormMeasurementViewer.Dispose();
      objFormMeasurementViewer = null;
      if (this.objSecondMeasurement != null)
      {
        // In compare mode, the figure list goes back to holding only the first figure.
        if (this.blnCompareFigures)
        {
          this.objMeasurement.Figures.Clear();
          this.objMeasurement.Figures.Add(this.objFirstFigure);
        }

        List<CLine> lstLinesSecondMeasurement = new List<CLine>();
        // With child figures, lines belong to a child whose parent is the tagged second figure, so
        // the flag is read one level higher; e.g. line to child figure to second figure checks the
        // second figure's IsSecondFigure.
        if(objMeasurement.FirstFigure.ChildFigures.Count>0)
          lstLinesSecondMeasurement = objMeasurement.FirstFigure.Lines.FindAll(l => l.ParentFigure.ParentFigure.IsSecondFigure).ToList();

        else 
          lstLinesSecondMeasurement = objMeasurement.FirstFigure.Lines.FindAll(l => l.ParentFigure.IsSecondFigure).ToList();

        objMeasurement.FirstFigure.Lines.RemoveAll(l => lstLinesSecondMeasurement.Contains(l));
        // Assessments are removed by the flag that OnMergeFigures set on them.
        objMeasurement.FirstFigure.Assessments.RemoveAll(p => p.IsSecondFigureAssessment);
        if (objMeasurement.FirstFigure.ChildFigures.Count > 0)
        {
          List<CFigure> lstChildFiguresSecondMeasurement = new List<CFigure>();
          // Child figures are collected first and removed afterwards, because the list cannot
          // change while it is being enumerated.
          foreach (CFigure childFigure in objMeasurement.FirstFigure.ChildFigures)
          {
            if (childFigure.ParentFigure.IsSecondFigure)
            {
              lstChildFiguresSecondMeasurement.Add(childFigure);
            }
          }

          objMeasurement.FirstFigure.ChildFigures.RemoveAll(p => lstChildFiguresSecondMeasurement.Contains(p));

          
        }

        // The form stays disabled while the figures are rebuilt and the camera is reset.
        Disable();
        if (this.blnMergeFigures)
          this.OnMergeFigures();
        else
          this.OnCompareFigures();
        objFigureView.GoHome();
        Enable();
      }
    }


    /// <summary>
    /// Picks both measurements anew. The first dialog gets no ID or serial number; the second gets
    /// the chosen measurement's ID and serial number. Retry in the second dialog restarts this
    /// whole method, and any other non-OK result closes this form. After two OK results this form
    /// is closed and the pair is passed to ShowMergedMeasurementsResultForm or
    /// ShowCompareMeasurementsResultForm.
    /// </summary>
    private void LoadNewFirstMeasurement()
      
    {
      FSavedMeasurementViewer objFormMeasurementViewer = null;
      if (blnMergeFigures)
        objFormMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, null, true, null, true, true, false);
      else
        objFormMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, null, true, null, true, true, true);
      if (objFormMeasurementViewer.ShowDialog(this) == DialogResult.OK)
        objMeasurement = objFormMeasurementViewer.Measurement;
      else
      {
        this.Close();
        this.Dispose();
        return;
      }
      objFormMeasurementViewer.Close();
      objFormMeasurementViewer.Dispose();
      objFormMeasurementViewer = null;
      objFormMeasurementViewer = null;
      if (blnMergeFigures)
        objFormMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, this.objMeasurement.ID, true, this.objMeasurement.SerialNumber, true, false, false);
      else
        objFormMeasurementViewer = new FSavedMeasurementViewer(objMeasurement.DeviceManager, this.objMeasurement.ID, true, this.objMeasurement.SerialNumber, true, false, true);

      DialogResult dlgResult = objFormMeasurementViewer.ShowDialog(this);
      if (dlgResult == DialogResult.OK)
        objSecondMeasurement = objFormMeasurementViewer.Measurement;
      else if (dlgResult == DialogResult.Retry)
      {
        LoadNewFirstMeasurement();
        return;
      }
      else
      {
        this.Close();
        this.Dispose();
        return;
      }
      objFormMeasurementViewer.Close();
      objFormMeasurementViewer.Dispose();
      objFormMeasurementViewer = null;
      this.Close();
      this.Dispose();
      if (this.blnMergeFigures)
        this.ShowMergedMeasurementsResultForm(objMeasurement, objSecondMeasurement);
      else
        this.ShowCompareMeasurementsResultForm(objMeasurement, objSecondMeasurement);
    }

    //Assessment methodes
    #region Assessment Methodes

    private void mnuResult_AbsoluteButtonChecked(object sender, EventArgs e)
    {
      // Unlike the other method handlers, this one hides the only-reference option and forces the
      // with-reference view on and locked unless the without-reference view is checked.
      Disable();

      enmSelectedAssessmentMethod = enmAssessmentMethod.AbsoluteAssessment;

      // Figures with several assessment modes go back to line mode before the absolute assessment
      // is calculated.
      if (objMeasurement.FirstFigure.AssessmentModes.Count > 1)
        OnAssessmentModeLineSelected();

      mnuResult.cmdShowResultOnlyReference.Visibility = Visibility.Collapsed;
      mnuResult.cmdShowResultOnlyReference.IsChecked  = false;
      objMeasurement.FirstFigure.OnlyRefFigure        = null;
      if (!mnuResult.cmdShowResultWithoutReference.IsChecked.Value)
      {
        mnuResult.cmdShowResultWithReference.IsChecked = true;
        mnuResult.cmdShowResultWithReference.IsEnabled = false;
        objMeasurement.FirstFigure.ShowResultWithReference = true;
      }
      // Merged Rule figures and merged figures with a selected yaw line drop manual fit and clear
      // all picks before the absolute assessment.
      if ((objMeasurement.FirstFigure.FigureType == enmFigureType.Rule || objMeasurement.FirstFigure.IsYawLineSelected) && objMeasurement.FirstFigure.IsFigureMerged)
      {
        mnuResult.cmdManualFit.IsChecked = false;
        objFigureView.IsManualFitSelected = false;
        this.ClearSelectedPoints();
      }

      if(mnuResult.cmdSweep.IsChecked.Value)
      {
        mnuResult.cmdSweep.IsChecked = false;  
      }

      // A selected child figure other than the first figure is reassessed alone and shown again;
      // otherwise the whole measurement is reassessed.
      if (figCurrentFigure != null && figCurrentFigure != objMeasurement.FirstFigure)
      {
        figCurrentFigure.CalculateAssessments(enmAssessmentMethod.AbsoluteAssessment);
        this.OnSelectedFigureChanged(figCurrentFigure);
      }
      else
        objMeasurement.ToAbsolutAssessment();

      // Manual fit is applied again on top of the new assessment, so a checked fit stays in place
      // across a method change.
      if(mnuResult.cmdManualFit.IsChecked.Value)
        objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);

      Enable();
      
      // For subresults, the absolute lines and alignment help are switched off and on again so
      // they are redrawn from the new assessment.
      if (blnShowAbsoluteAssessment && blnIsSubresult)
      {
        OnShowAbsoluteLinesUnchecked();
        OnShowAbsoluteLinesChecked();
      }
      if (blnShowAlignmentHelp && blnIsSubresult)
      {
        OnAlignmentHelpUnchecked();
        OnAlignmentHelpChecked();
      }
    }


    /// <summary>
    /// Same order as the absolute handler, but the only-reference option is shown whenever the
    /// show-result panel is visible, and neither the reference view nor manual fit is changed.
    /// </summary>
    private void mnuResult_EndpointButtonChecked(object sender, EventArgs e)
    {
      Disable();

      enmSelectedAssessmentMethod = enmAssessmentMethod.EndPointsAssessment;

      if (mnuResult.pnlShowResult.Visibility == Visibility.Visible)
      {
        mnuResult.cmdShowResultOnlyReference.Visibility = Visibility.Visible;
      }

      if (figCurrentFigure != null && figCurrentFigure != objMeasurement.FirstFigure)
      {
        figCurrentFigure.CalculateAssessments(enmAssessmentMethod.EndPointsAssessment);
        this.OnSelectedFigureChanged(figCurrentFigure);
      }
      else
      {
        objMeasurement.ToEndPointAssessment();
      }

      if(mnuResult.cmdManualFit.IsChecked.Value)
      {
        objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);
      }
      
      Enable();

      if (blnShowAbsoluteAssessment && blnIsSubresult)
      {
        OnShowAbsoluteLinesUnchecked();
        OnShowAbsoluteLinesChecked();
      }
      if (blnShowAlignmentHelp && blnIsSubresult)
      {
        OnAlignmentHelpUnchecked();
        OnAlignmentHelpChecked();
      }
    }


    /// <summary>
    /// Same pattern as the end-point handler, using the ISO 1101 assessment.
    /// </summary>
    private void mnuResult_Iso1101ButtonChecked(object sender, EventArgs e)
    {
      Disable();

      enmSelectedAssessmentMethod = enmAssessmentMethod.Isosetting1101;

      if (mnuResult.pnlShowResult.Visibility == Visibility.Visible)
        mnuResult.cmdShowResultOnlyReference.Visibility = Visibility.Visible;

      if (figCurrentFigure != null && figCurrentFigure != objMeasurement.FirstFigure)
      {
        figCurrentFigure.CalculateAssessments(enmAssessmentMethod.Isosetting1101);
        this.OnSelectedFigureChanged(figCurrentFigure);
      }
      else
        objMeasurement.ToIso1101Assessment();

      if(mnuResult.cmdManualFit.IsChecked.Value)
        objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);

      Enable();
      
      if (blnShowAbsoluteAssessment && blnIsSubresult)
      {
        OnShowAbsoluteLinesUnchecked();
        OnShowAbsoluteLinesChecked();
      }
      if (blnShowAlignmentHelp && blnIsSubresult)
      {
        OnAlignmentHelpUnchecked();
        OnAlignmentHelpChecked();
      }
    }


    /// <summary>
    /// Same pattern as the end-point handler, using linear regression.
    /// </summary>
    private void mnuResult_LinearRegressionButtonChecked(object sender, EventArgs e)
    {
      Disable();

      enmSelectedAssessmentMethod = enmAssessmentMethod.LinearRegression;
      if (mnuResult.pnlShowResult.Visibility == Visibility.Visible)
        mnuResult.cmdShowResultOnlyReference.Visibility = Visibility.Visible;

      if (figCurrentFigure != null && figCurrentFigure != objMeasurement.FirstFigure)
      {
        figCurrentFigure.CalculateAssessments(enmAssessmentMethod.LinearRegression);
        this.OnSelectedFigureChanged(figCurrentFigure);
      }
      else
        objMeasurement.ToLinearRegressionAssessment();

      if(mnuResult.cmdManualFit.IsChecked.Value)
        objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);

      Enable();
      if (blnShowAbsoluteAssessment && blnIsSubresult)
      {
        OnShowAbsoluteLinesUnchecked();
        OnShowAbsoluteLinesChecked();
      }
      if (blnShowAlignmentHelp && blnIsSubresult)
      {
        OnAlignmentHelpUnchecked();
        OnAlignmentHelpChecked();
      }
    }


    private void mnuResult_AveragedButtonClicked(object sender, System.EventArgs e)
    {
      // Unlike the other method handlers, it leaves enmSelectedAssessmentMethod unchanged and
      // always reassesses the whole measurement, even with a child figure selected.
      Disable();
      if (mnuResult.pnlShowResult.Visibility == Visibility.Visible)
        mnuResult.cmdShowResultOnlyReference.Visibility = Visibility.Visible;

      // Only merged Rule figures drop manual fit here; a selected yaw line does not.
      if (objMeasurement.FirstFigure.FigureType == enmFigureType.Rule && objMeasurement.FirstFigure.IsFigureMerged)
      {
        mnuResult.cmdManualFit.IsChecked = false;
        objFigureView.IsManualFitSelected = false;
        this.ClearSelectedPoints();
      }

      objMeasurement.ToAveragedAssessment();
      if (mnuResult.cmdManualFit.IsChecked.Value)
        objMeasurement.ToManualFitAssessment(objMeasurement.FirstFigure.Lines);
      Enable();
    }


    private void mnuResult_PitchAndRollGeoApproxButtonChecked(object sender, System.EventArgs e)
    {
      // Each pitch-and-roll handler hides the show-result panel, sets the with-reference view,
      // drops both reference figures, switches manual fit off and clears all picks before
      // calculating.
      Disable();
      mnuResult.pnlShowResult.Visibility                         = Visibility.Collapsed;
      mnuResult.cmdShowResultWithoutReference.IsChecked          = false;
      mnuResult.cmdShowResultOnlyReference.IsChecked             = false;
      objMeasurement.FirstFigure.ShowResultWithReference         = true;
      objMeasurement.FirstFigure.WithoutRefFigure                = objMeasurement.FirstFigure.OnlyRefFigure = null;
      mnuResult.cmdManualFit.IsChecked                           = false;
      mnuResult.pnlManualFit.Visibility                          = Visibility.Collapsed;
      this.ClearSelectedPoints();
      objMeasurement.ToPitchAndRollGeoApprox();
      Enable();
    }


    private void mnuResult_PitchAndRollLollipopButtonChecked(object sender, System.EventArgs e)
    {
      Disable();
      mnuResult.pnlShowResult.Visibility                         = Visibility.Collapsed;
      mnuResult.cmdShowResultWithoutReference.IsChecked          = false;
      mnuResult.cmdShowResultOnlyReference.IsChecked             = false;
      objMeasurement.FirstFigure.ShowResultWithReference         = true;
      objMeasurement.FirstFigure.WithoutRefFigure                = objMeasurement.FirstFigure.OnlyRefFigure = null;
      mnuResult.cmdManualFit.IsChecked                           = false;
      mnuResult.pnlManualFit.Visibility                          = Visibility.Collapsed;
      this.ClearSelectedPoints();
      objMeasurement.ToPitchAndRollLollipop();
      Enable();
    }


    private void mnuResult_PitchAndRollLineTwistButtonChecked(object sender, System.EventArgs e)
    {
      // Unlike the other pitch-and-roll handlers, line twist keeps manual fit and shows its panel
      // for merged figures.
      Disable();
      mnuResult.pnlShowResult.Visibility                         = Visibility.Collapsed;
      mnuResult.cmdShowResultWithoutReference.IsChecked          = false;
      mnuResult.cmdShowResultOnlyReference.IsChecked             = false;
      objMeasurement.FirstFigure.ShowResultWithReference         = true;
      objMeasurement.FirstFigure.WithoutRefFigure                = objMeasurement.FirstFigure.OnlyRefFigure = null;
      if(this.objMeasurement.FirstFigure.IsFigureMerged)
        mnuResult.pnlManualFit.Visibility                        = Visibility.Visible;
      objMeasurement.ToPitchAndRollLineTwist();
      Enable();
    }


    private void mnuResult_PitchAndRollBlocksButtonChecked(object sender, System.EventArgs e)
    {
      Disable();
      mnuResult.pnlShowResult.Visibility                         = Visibility.Collapsed;
      mnuResult.cmdShowResultWithoutReference.IsChecked          = false;
      mnuResult.cmdShowResultOnlyReference.IsChecked             = false;
      objMeasurement.FirstFigure.ShowResultWithReference         = true;
      objMeasurement.FirstFigure.WithoutRefFigure                = objMeasurement.FirstFigure.OnlyRefFigure = null;
      mnuResult.cmdManualFit.IsChecked                           = false;
      mnuResult.pnlManualFit.Visibility                          = Visibility.Collapsed;
      this.ClearSelectedPoints();
      objMeasurement.ToPitchAndRollBlocks();
      Enable();
    }
    #endregion

    #region Event handler
  

    void FMeasurementResult_Load(object sender, EventArgs e)
    {
      this.OnLoad();
    }



    void FMeasurementResult_Shown(object sender, EventArgs e)
    {
      this.OnShow();
    }


    void FMeasurementResult_FormClosing(object sender, FormClosingEventArgs e)
    {
      this.OnFormClosing(e);
    }


   

    private void FMeasurementResult_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Removes this form's handler from the LicenceChanged event once the form is closed.
      Program.lic.LicenceChanged -= new EventHandler(lic_LicenceChanged);
    }


    private void mnuResult_RotatingAxisAlignAbsolute(object sender, EventArgs e)
    {
      this.objMeasurement.AlignNone();
    }
    


    #endregion
  }
}
