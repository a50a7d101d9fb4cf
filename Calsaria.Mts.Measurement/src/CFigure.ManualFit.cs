/*
 * Adds flatness, highest-point and lowest-point results to a CAssessment and picks between a
 * two-point and a three-point manual fit. The base figure, the yaw-line flags and the selected
 * points decide which fit runs. CalculateManualFit first clears dblMaxDeviationManualAsessment. It
 * then works out whether the figure needs two points and hands its arguments unchanged to
 * CalculateManualFitTwoPoints or CalculateManualFitThreePoints.
 */
#region Usings

using System;
using System.Linq;
using System.Collections.Generic;
using Calsaria.Mts.Database;

#endregion

namespace Calsaria.Mts.Measurement {
  public abstract partial class CFigure : CDatabase {
    #region OverRidable public function

    public virtual void CalculateFlatnessQuality(CAssessment objAssessment) {
      // Absolute assessments get no flatness result, and neither does a configured standard whose
      // byte value is 255; in both cases nothing is added.
      if (assessmentMethod == enmAssessmentMethod.Absolute) {
        return;
      }

      var FlatnessStandard = Measurement.CMeasurement.FlatnessStandard;

      if ((byte)FlatnessStandard == 255) {
        return;
      }
      // combines all common functionality for the calculation of the flatness standards  // such as individual lines, flatness of valvery, 2 & 4 point flatness, etc.. within one figure class
      CFlatnessStandard objFlatnessStandard = new CFlatnessStandard(this, FlatnessStandard);

      // The value is named after the standard's ToString and stores 0, while the result of
      // CalculateFlatnessStandard travels in Tag.
      var cevFlatnessStandard = new CAssessmentValue((FlatnessStandard).ToString(), 0, objAssessment.Image, objFlatnessStandard.FlatnessStandardImage) {
        Tag = objFlatnessStandard.CalculateFlatnessStandard()
      };
      objAssessment.AssessmentValues.Add(cevFlatnessStandard);
    }
    public virtual void CalculateObjectInclination(CAssessment objAssessment) {

    }
    public virtual void CalculateHighestPoint(CAssessment objAssessment) {
      CPoint3D ptMaxHeight = FigureHelper.GetMaxHeight();
      objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_highest_point, ptMaxHeight.Z));
      // This takes the first line whose own maximum equals the figure's maximum Z exactly; if none
      // matches, AssociatedLine becomes null.
      CLine line = lstLines.FirstOrDefault(ln => ln.GetMaxHeight() == ptMaxHeight.Z);
      objAssessment.AssociatedLine = line;
    }
    public virtual void CalculateLowestPoint(CAssessment objAssessment) {
      CPoint3D ptMinHeight = FigureHelper.GetMinHeight();
      objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_lowest_point, ptMinHeight.Z));
      // This takes the first line whose own minimum equals the figure's minimum Z exactly, with
      // null when none matches.
      CLine line = lstLines.FirstOrDefault(ln => ln.GetMinHeight() == ptMinHeight.Z);
      objAssessment.AssociatedLine = line;
    }

    /// <summary>
    /// Calculates the manual fit.
    /// </summary>
    /// <param name="blnOnlyMaxDeviation">if set to <c>true</c> [BLN only maximum deviation].</param>
    /// <param name="lstSelectedPoints">The LST selected points.</param>
    /// <param name="lstLines">The LST lines.</param>
    /// <param name="lstSelectedLines">The LST selected lines.</param>
    public virtual void CalculateManualFit(bool blnOnlyMaxDeviation, List<CPoint3DEx> lstSelectedPoints, List<CLine> lstLines, List<CLine> lstSelectedLines) {
      // The deviation is cleared before dispatch, so a call that ends up running no fit leaves it
      // at 0.
      this.dblMaxDeviationManualAsessment = 0;
      bool TwoPoints = false;

      // Base figures not listed here leave TwoPoints false, so they are treated as three-point
      // figures.
      switch (BaseFigure) {
        case enmBaseFigures.Line:
        case enmBaseFigures.ParallelsTwoLines:
        case enmBaseFigures.ParallelsThreeLines:
        case enmBaseFigures.ParallelsFourLines:
        case enmBaseFigures.SquarenessOuterAngle:
        case enmBaseFigures.SquarenessInnerAngle:
        case enmBaseFigures.SquarenessCalsariaScsAngle:
        case enmBaseFigures.GuidewayHorizontalSingle:
        case enmBaseFigures.GuidewayVerticalSingle:
        case enmBaseFigures.GuidewayVerticalInclX:
        case enmBaseFigures.GuidewayVerticalInclY:
        case enmBaseFigures.GuidewayVerticalInclOppInner:
        case enmBaseFigures.GuidewayVerticalOneAboveOther:
        case enmBaseFigures.ParallelsVerticalOppInner:
        case enmBaseFigures.ParallelsVerticalSideBySide:
          TwoPoints = true;
          break;

        case enmBaseFigures.LineWithTwist:
        case enmBaseFigures.ParallelsWithTwistTwoLines:
        case enmBaseFigures.ParallelsWithTwistThreeLines:
        case enmBaseFigures.ParallelsWithTwistFourLines:
        case enmBaseFigures.GridCalsaria:
        case enmBaseFigures.GridUnionJack:
        case enmBaseFigures.Circle:
        case enmBaseFigures.CircleWithTwist:
        case enmBaseFigures.CircleWithTwistStar:
        case enmBaseFigures.GuidewayHorizontal:
          break;

        case enmBaseFigures.SquarenessOuterAngleWithTwist:
        case enmBaseFigures.SquarenessInnerAngleWithTwist:
          // Squareness angles with twist need only two points when twist is not measured.
          if (MeasureTwist == false) {
            TwoPoints = true;
          }
          break;
      }

      // With nothing selected yet, the fit starts from the base-figure choice alone.
      if (lstSelectedPoints.Count == 0) {
        // no points captured yet
        if (TwoPoints == true) {
          // two points needed if MeasureTwist = false
          CalculateManualFitTwoPoints(blnOnlyMaxDeviation, lstSelectedPoints, lstLines, lstSelectedLines);
        } else {
          CalculateManualFitThreePoints(blnOnlyMaxDeviation, lstSelectedPoints, lstLines, lstSelectedLines);
        }
        return;
      }

      // Any of three conditions selects the two-point fit. First, exactly two points are selected
      // and the figure is two-point or has a yaw line selected here or on any line's parent
      // figure. Second, an SCS angle with twist has two points, one of them on a second reference
      // or transversal line. Third, a complex figure has exactly two points on Line figures,
      // whatever the total; for example, three points with two on lines still takes the two-point
      // path.
      if (((TwoPoints == true) || (IsYawLineSelected == true) || (lstLines.Where(p => p.ParentFigure.IsYawLineSelected == true).Count() > 0)) && (lstSelectedPoints.Count == 2)
        || (FigureType == enmFigureType.AngleCalsariaSCSWithTwist && lstSelectedPoints.Find(p => p.ParentStep.ParentLine.LineType == enmLineType.SecondReferenceLine || p.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine) != null && lstSelectedPoints.Count == 2)
        || (FigureType == enmFigureType.ComplexFigure && lstSelectedPoints.Where(p => p.ParentStep.ParentLine.ParentFigure.FigureType == enmFigureType.Line).Count() == 2)) {
        CalculateManualFitTwoPoints(blnOnlyMaxDeviation, lstSelectedPoints, lstLines, lstSelectedLines);
        return;
      }

      // Other counts do nothing: one point, four or more, or two points on a Circle with no yaw
      // line return without fitting.
      if (lstSelectedPoints.Count == 3) {
        CalculateManualFitThreePoints(blnOnlyMaxDeviation, lstSelectedPoints, lstLines, lstSelectedLines);
      }
    }
    #endregion
  }
}
