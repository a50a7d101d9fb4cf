
/*
 * Shows or hides the 3D value labels of a figure's measure points according to a visibility mode,
 * such as all values, only minimums and maximums, circle or radial lines, or diagonal endpoints.
 * The method first builds the list of figures to walk: the drawn figure itself, or its visible
 * penetrable children for composite figures, plus chain-end children when points are connected.
 * For each figure it gathers measure points and the reference-line points of its without-reference
 * and only-reference counterparts, and takes the extreme points from those variants. Each point's
 * X, Y and Z labels then get a visibility from the mode, unless the selected or hidden label lists
 * override it, and the matching sine, deviation and wobble-difference labels follow. Any exception
 * is traced and shown instead of thrown.
 */
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Calsaria.Mts.Measurement
{
  public partial class UFigureLayout3D
  {
    /// <summary>
    /// The parameter only decides whether extreme points are looked up in the circular direction.
    /// The switch further down reads the member measurementValuesVisibility, which this method may
    /// also rewrite.
    /// </summary>
    public void SetMeasurementValuesVisibility(enmMeasurementValueVisibility measurementValueVilibility)
    {
      // Without a figure there are no labels to update. The rest of the method reads
      // objFigureDrawer.Figure, and reads objFigure again only for the grid check.
      if (objFigure == null)
      {
        return;
      }

      // Composite figures whose points are not connected, the SCS angle types with twist or with
      // children, and both measuring-beam types spread their values over child figures. Only the
      // children that are both penetrable and visible are processed for these.
      try
      {
        //get all lines form the figure
        List<CFigure> lstFig;
        //  //  //一部の図形は子図形を一つの図形に含む
        if ((objFigureDrawer.Figure.IsComplexFigure && !objFigureDrawer.Figure.ConnectPoints)
          || objFigureDrawer.Figure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist
          || (objFigureDrawer.Figure.FigureType == enmFigureType.AngleCalsariaSCS && objFigureDrawer.Figure.ChildFigures.Count > 0)
          || objFigureDrawer.Figure.FigureType == enmFigureType.MeasuringBeam || objFigureDrawer.Figure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
        {
          //all child lines
          lstFig = objFigureDrawer.Figure.ChildFigures.Where(x => x.IsPenetrableFigure && x.IsVisible).ToList();
        }
        else
        {
          // Any other figure carries its own labels and is processed alone.
          lstFig = new List<CFigure>() { objFigureDrawer.Figure };
        }
        //connect points

        if (objFigureDrawer.Figure.ConnectPoints)
        {
          //check first and last child fig visibility
          if (objFigureDrawer.Figure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible && x.IsVisible).Count() != objFigureDrawer.Figure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible).Count() - 1)
          {
            ///図形は閉じていない
            foreach (var childFig in objFigureDrawer.Figure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible && x.IsVisible))
            {
              // A visible child is added only when its ConnectionLineChainLast is not the last
              // entry of any chain. For example, with the chain "A,B,C", a child whose last entry
              // is "C" is skipped here, because it is reached through the chain instead.
              if (objFigureDrawer.Figure.ConnectionLineChains.Find(x => x.Split(',').Last() == childFig.ConnectionLineChainLast) == null)
              {
                lstFig.Add(childFig);
              }
            }
            //first child Figure
            foreach (var firstCh in objFigureDrawer.Figure.ConnectionLineChains.Select(x => x.Split(',').First()))
            {
              // Each chain contributes the child whose ConnectionLineChainFirst equals the chain's
              // first entry, so "A,B,C" adds the child starting at "A". That child may already be
              // in the list and is then visited twice.
              var connectedfirstChildFig = objFigureDrawer.Figure.ChildFigures.Find(x => x.ConnectionLineChainFirst == firstCh);
              lstFig.Add(connectedfirstChildFig);
            }
          }
        }

        // Each figure gets its own six candidate extreme points. There is one pair each for the
        // final result, the without-reference variant and the only-reference variant, and all
        // start as null.
        foreach (var fig in lstFig)
        {
          CPoint3D minPointFinalF = null;
          CPoint3D maxPointFinalF = null;
          CPoint3D minPointWithoutRef = null;
          CPoint3D maxPointWithoutRef = null;
          CPoint3D minPointOnlyRef = null;
          CPoint3D maxPointOnlyRef = null;
          // When results include the reference, the figure's own helper supplies the final
          // extremes directly, and the variant extremes further down are not read.
          if (fig.ShowResultWithReference || fig.IsChildFigure && fig.ParentFigure.ShowResultWithReference)
          {
            minPointFinalF = fig.FigureHelper.GetMinHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
            maxPointFinalF = fig.FigureHelper.GetMaxHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
          }
          // The list stays empty for figures that match neither branch below. Reference-line
          // points from the counterparts can still be appended later.
          var lstPoints = new List<CPoint3DEx>();
          // Wobble figures and the rolled-out wobble view take every point unfiltered.
          if (fig.FigureType == enmFigureType.Wobble || fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
          {
            //wobble visiblity
            lstPoints = fig.GetAllPoints();
          }
          else if (fig.ShowResultWithReference || (fig.IsChildFigure && fig.ParentFigure.ShowResultWithReference))
          {
            //every point

            //フィグがコネクトポイントされ、最初と終わりのフィグが見らえる且つ鎖が有る
            if (fig.IsChildFigure && fig.ParentFigure.ConnectPoints
              && fig.ParentFigure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible && x.IsVisible).Count() != fig.ParentFigure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible).Count() - 1
              && fig.ParentFigure.ConnectionLineChains.Find(x => x.Split(',').Last() == fig.ConnectionLineChainLast) != null)
            {
              // The chain that ends at this child's last entry is split into its members. Only
              // parent points whose line belongs to one of those members are kept, so a connected
              // child shows the points of its whole chain.
              var strConnectionLineChain = fig.ParentFigure.ConnectionLineChains.Find(chain => chain.Split(',').Last() == fig.ConnectionLineChainLast);
              lstPoints = fig.ParentFigure.GetAllPoints().Where(pt => strConnectionLineChain.Split(',').Contains(pt.ParentStep.ParentLine.ConnectionLineChain)).ToList()
              .FindAll(pt => !pt.ParentStep.IsRefLine && !pt.IsComparativeMeasurePoint && !pt.IsNotMeasurePointSame && pt.IsVisible && pt.ParentStep.ParentLine.IsEveryMeasurePointVisible && pt.IsMeasurable);//child add the particular points
            }
            else
            {
              // This keeps measurable, visible, non-comparative points whose line shows every
              // measure point. Points on reference lines and points flagged IsNotMeasurePointSame
              // are left out.
              lstPoints = fig.GetAllPoints().FindAll(pt => !pt.ParentStep.IsRefLine && !pt.IsComparativeMeasurePoint && !pt.IsNotMeasurePointSame && pt.IsVisible && pt.ParentStep.ParentLine.IsEveryMeasurePointVisible && pt.IsMeasurable);//child add the paretn and other points
            }
          }
          // Children find their counterparts by name among the parent's variant figures. Top-level
          // figures use their own variant figures in the else branch.
          if (fig.IsChildFigure)
          {
            if (fig.ParentFigure.WithoutRefFigure != null)
            {
              // The counterpart is looked up by equal Name, and the first match wins.
              var withoutRefInFig = fig.ParentFigure.WithoutRefFigure.ChildFigures.Find(x => x.Name == fig.Name);

              //フィグがコネクトポイントされ、最初と終わりのフィグが見らえる且つ鎖が有る
              if (fig.IsChildFigure && fig.ParentFigure.ConnectPoints
                && fig.ParentFigure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible && x.IsVisible).Count() != fig.ParentFigure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible).Count() - 1
                && fig.ParentFigure.ConnectionLineChains.Find(x => x.Split(',').Last() == fig.ConnectionLineChainLast) != null)
              {
                // The same chain test as for the measure points is applied, but the chain is
                // looked up on the counterpart's parent. Only its visible, measurable
                // reference-line points are appended.
                var strConnectionLineChain = withoutRefInFig.ParentFigure.ConnectionLineChains.Find(chain => chain.Split(',').Last() == withoutRefInFig.ConnectionLineChainLast);
                // The reference-line points of the chain are appended to the points already
                // gathered.
                lstPoints.AddRange(withoutRefInFig.ParentFigure.GetAllPoints().Where(pt => strConnectionLineChain.Split(',').Contains(pt.ParentStep.ParentLine.ConnectionLineChain)).ToList()
                .FindAll(pt => pt.ParentStep.IsRefLine && pt.IsVisible && pt.IsMeasurable));//child add the particular points
              }
              else
              {
                // Without a chain, the counterpart's own visible, measurable reference-line points
                // are appended.
                lstPoints.AddRange(withoutRefInFig.GetAllPoints().FindAll(pt => pt.ParentStep.IsRefLine && pt.IsVisible && pt.IsMeasurable));
              }

              // The variant extremes are read only when results are shown without the reference.
              // Otherwise the final extremes found above stand.
              if (!(fig.ShowResultWithReference))
              {
                minPointWithoutRef = withoutRefInFig.FigureHelper.GetMinHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
                maxPointWithoutRef = withoutRefInFig.FigureHelper.GetMaxHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
              }
            }
            if (fig.ParentFigure.OnlyRefFigure != null)
            {
              // The only-reference variant is handled like the without-reference one, with the
              // counterpart again matched by Name.
              var onlyRefInFig = fig.ParentFigure.OnlyRefFigure.ChildFigures.Find(x => x.Name == fig.Name);

              //フィグがコネクトポイントされ、最初と終わりのフィグが見らえる且つ鎖が有る
              if (fig.IsChildFigure && fig.ParentFigure.ConnectPoints
                && fig.ParentFigure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible && x.IsVisible).Count() != fig.ParentFigure.ChildFigures.Where(x => x.IsEveryMeasurePointVisible).Count() - 1
                && fig.ParentFigure.ConnectionLineChains.Find(x => x.Split(',').Last() == fig.ConnectionLineChainLast) != null)
              {
                // This chain is looked up on the only-reference counterpart's parent, by that
                // counterpart's own last chain entry.
                var strConnectionLineChain = onlyRefInFig.ParentFigure.ConnectionLineChains.Find(chain => chain.Split(',').Last() == onlyRefInFig.ConnectionLineChainLast);
                // The only-reference points are appended to the points already gathered.
                lstPoints.AddRange(onlyRefInFig.ParentFigure.GetAllPoints().Where(pt => strConnectionLineChain.Split(',').Contains(pt.ParentStep.ParentLine.ConnectionLineChain)).ToList()
                .FindAll(pt => pt.ParentStep.IsRefLine && pt.IsVisible && pt.IsMeasurable));//child add the particular points
              }
              else
              {
                // Only the reference-line points of the only-reference child are appended.
                lstPoints.AddRange(onlyRefInFig.GetAllPoints().FindAll(pt => pt.ParentStep.IsRefLine && pt.IsVisible && pt.IsMeasurable));
              }
              if (!(fig.ShowResultWithReference))
              {
                // Each variant keeps its own extremes, and they are merged after both variants are
                // read.
                minPointOnlyRef = onlyRefInFig.FigureHelper.GetMinHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
                maxPointOnlyRef = onlyRefInFig.FigureHelper.GetMaxHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
              }
            }
          }
          else
          {
            //child add the paretn and other previous point
            if (fig.WithoutRefFigure != null)
            {
              // A top-level figure appends reference-line points straight from its
              // without-reference figure, with no chain handling.
              lstPoints.AddRange(fig.WithoutRefFigure.GetAllPoints().FindAll(pt => pt.ParentStep.IsRefLine && pt.IsVisible && pt.IsMeasurable));
              if (!fig.ShowResultWithReference)
              {
                minPointWithoutRef = fig.WithoutRefFigure.FigureHelper.GetMinHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
                maxPointWithoutRef = fig.WithoutRefFigure.FigureHelper.GetMaxHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
              }
            }
            if (fig.OnlyRefFigure != null)
            {
              // The only-reference figure is read the same way, and its points come after the
              // without-reference points.
              lstPoints.AddRange(fig.OnlyRefFigure.GetAllPoints().FindAll(pt => pt.ParentStep.IsRefLine && pt.IsVisible && pt.IsMeasurable));
              if (!fig.ShowResultWithReference)
              {
                minPointOnlyRef = fig.OnlyRefFigure.FigureHelper.GetMinHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
                maxPointOnlyRef = fig.OnlyRefFigure.FigureHelper.GetMaxHeight((measurementValueVilibility == enmMeasurementValueVisibility.MinAndMaxCircleLine) ? enmMeasurementDirection.Circular : enmMeasurementDirection.Unknown);
              }
            }
          }
          // Without a final minimum, the lower of the two variant minimums is used, compared by
          // Min(). For example, with -0.3 from without-reference and -0.1 from only-reference, the
          // without-reference point is chosen. On a tie the only-reference point wins, and if both
          // are null the result stays null.
          if (minPointFinalF == null)
          {
            if (minPointOnlyRef == null)
            {
              minPointFinalF = minPointWithoutRef;
            }
            else if (minPointWithoutRef == null)
            {
              minPointFinalF = minPointOnlyRef;
            }
            else
            {
              if (minPointWithoutRef.Min() < minPointOnlyRef.Min())
              {
                minPointFinalF = minPointWithoutRef;
              }
              else
              {
                minPointFinalF = minPointOnlyRef;
              }
            }
          }
          // The maximum is merged the same way, keeping whichever point has the larger Max(). On a
          // tie the only-reference point wins.
          if (maxPointFinalF == null)
          {
            if (maxPointOnlyRef == null)
            {
              maxPointFinalF = maxPointWithoutRef;
            }
            else if (maxPointWithoutRef == null)
            {
              maxPointFinalF = maxPointOnlyRef;
            }
            else
            {
              if (maxPointWithoutRef.Max() > maxPointOnlyRef.Max())
              {
                maxPointFinalF = maxPointWithoutRef;
              }
              else
              {
                maxPointFinalF = maxPointOnlyRef;
              }
            }
          }
          foreach (var pt in lstPoints)
          {
            //step fir angle
            List<CStepAngle> listOfStepAngles = pt.ParentStep.ParentLine.Steps.SelectMany(x => x.StepAngles).ToList();

            List<enmMeasurementDirection> measuringDirection = new List<enmMeasurementDirection>();
            // Pitch-and-roll figures measure along the step's inclination direction alone.
            if (fig.FigureType == enmFigureType.PitchAndRoll)
            {
              measuringDirection.Add(pt.ParentStep.InclinationDirection);
            }
            else
            {
              measuringDirection = listOfStepAngles.Select(x => x.MeasuringDirection).ToList();
            }

            // These flags record which direction was removed below, so that exactly that direction
            // can be added back after the visibility is decided.
            bool isinterchanged = false;
            bool isAngleTransNorMeasured = false;
            bool isAngleSCSTransReferenced = false;

            // In SCS angle figures, reference lines drop Longitudinal and second or
            // second-transversal lines drop Vertical. List.Remove removes only the first
            // occurrence, so duplicates from several step angles stay in the list.
            if (pt.ParentStep.ParentLine.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCS || pt.ParentStep.ParentLine.ParentFigure.FigureType == enmFigureType.AngleCalsariaSCSLines)
            {
              if (pt.ParentStep.ParentLine.LineType == enmLineType.ReferenceLine || pt.ParentStep.ParentLine.LineType == enmLineType.SecondReferenceLine)
              {
                measuringDirection.Remove(enmMeasurementDirection.Longitudinal);
                isinterchanged = true;
              }
              else if (pt.ParentStep.ParentLine.LineType == enmLineType.SecondLine || pt.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine)
              {
                //鉛直方向
                measuringDirection.Remove(enmMeasurementDirection.Vertical);
                isAngleSCSTransReferenced = true;
              }
            }
            else if (pt.ParentStep.ParentLine.LineType == enmLineType.SecondLine)
            {
              // For a second line, a fixed rotation of 0 or 180 drops Transversal. Any other
              // rotation drops Longitudinal.
              if (pt.ParentStep.ParentLine.ParentFigure.RotationAngleFixed == enmRotationAngle.Angle0
                || pt.ParentStep.ParentLine.ParentFigure.RotationAngleFixed == enmRotationAngle.Angle180)
              {
                //正確な横方向
                measuringDirection.Remove(enmMeasurementDirection.Transversal);
                isAngleTransNorMeasured = true;
              }
              else
              {
                measuringDirection.Remove(enmMeasurementDirection.Longitudinal);
                isinterchanged = true;
              }
            }

            double dblVariance = 1e-3;

            // Visible is the fallback for modes that assign nothing. For example,
            // MinMaxDiagonalEndpoints on a figure that is not a Union Jack grid leaves every label
            // visible.
            Visibility visibility = Visibility.Visible;

            //正しいvisibilityは必ず取得する」
            if (measurementValuesVisibility == enmMeasurementValueVisibility.MinAndMaxCircleLine && pt.ParentStep.ParentLine.ParentFigure.FigureType != enmFigureType.Circle)
            {
              measurementValuesVisibility = enmMeasurementValueVisibility.MinimumsAndMaximums;
            }
            else if (measurementValuesVisibility == enmMeasurementValueVisibility.MinimumsAndMaximums && pt.ParentStep.ParentLine.ParentFigure.FigureType == enmFigureType.Circle)
            {
              measurementValuesVisibility = enmMeasurementValueVisibility.MinAndMaxCircleLine;
            }

            // Every comparison below tests doubles for exact equality. A null extreme point
            // reaching a min or max case throws, and the catch block handles it.
            switch (measurementValuesVisibility)
            {
              case enmMeasurementValueVisibility.All:
                {
                  visibility = Visibility.Visible;
                  break;
                }
              case enmMeasurementValueVisibility.Minimums:
                {
                  // A point counts as a minimum when any one of its X, Y or Z heights equals the
                  // same coordinate of the chosen minimum point, whatever its measuring direction.
                  visibility = (pt.Height.X == minPointFinalF.X || pt.Height.Y == minPointFinalF.Y || pt.Height.Z == minPointFinalF.Z) ? Visibility.Visible : Visibility.Hidden;
                  break;
                }
              case enmMeasurementValueVisibility.Maximums:
                {
                  visibility = pt.Height.X == maxPointFinalF.X || pt.Height.Y == maxPointFinalF.Y || pt.Height.Z == maxPointFinalF.Z ? Visibility.Visible : Visibility.Hidden;
                  break;
                }
              case enmMeasurementValueVisibility.MinimumsAndMaximums:
                {
                  // The point, the minimum, the remaining measuring directions and the maximum are
                  // handed to GetVisibilityForMinimusMaximus.
                  visibility = GetVisibilityForMinimusMaximus(pt, minPointFinalF, measuringDirection, maxPointFinalF);
                  break;
                }
              case enmMeasurementValueVisibility.MinAndMaxCircleLine:
                {
                  // A coordinate counts only if its axis is among the point's measuring
                  // directions. Because && binds tighter than ||, the circular-step condition
                  // applies to the last term, the maximum Z, alone.
                  visibility = ((pt.Height.X == minPointFinalF.X && measuringDirection.Contains(enmMeasurementDirection.Longitudinal)) ||
                                (pt.Height.Y == minPointFinalF.Y && measuringDirection.Contains(enmMeasurementDirection.Transversal)) ||
                                (pt.Height.Z == minPointFinalF.Z && measuringDirection.Contains(enmMeasurementDirection.Vertical)) ||
                                (pt.Height.X == maxPointFinalF.X && measuringDirection.Contains(enmMeasurementDirection.Longitudinal)) ||
                                (pt.Height.Y == maxPointFinalF.Y && measuringDirection.Contains(enmMeasurementDirection.Transversal)) ||
                                (pt.Height.Z == maxPointFinalF.Z && measuringDirection.Contains(enmMeasurementDirection.Vertical) &&
                                pt.ParentStep.MeasurementDirection == enmMeasurementDirection.Circular)) ? Visibility.Visible : Visibility.Hidden;
                  break;
                }
              case enmMeasurementValueVisibility.CircleLines:
                {
                  // Only points whose step is measured circularly are shown.
                  visibility = (pt.ParentStep.MeasurementDirection == enmMeasurementDirection.Circular) ? Visibility.Visible : Visibility.Hidden;
                  break;
                }
              case enmMeasurementValueVisibility.RadialLines:
                {
                  // This mode tests the step's device direction, not its measurement direction.
                  visibility = (pt.ParentStep.DeviceDirection == enmMeasurementDirection.Radial) ? Visibility.Visible : Visibility.Hidden;
                  break;
                }
              case enmMeasurementValueVisibility.None:
                {
                  visibility = Visibility.Hidden;
                  break;
                }
              case enmMeasurementValueVisibility.MinMaxDiagonalEndpoints:
                {
                  // On Union Jack grids the min/max result is extended. A hidden point on a
                  // measured first-diagonal line is still shown if it is either end of the line,
                  // or the middle point.
                  if (objFigure.FigureType == enmFigureType.GridUnionJack)
                  {
                    visibility = GetVisibilityForMinimusMaximus(pt, minPointFinalF, measuringDirection, maxPointFinalF);
                    CLine arrayLine = pt?.ParentStep?.ParentLine;
                    if (visibility == Visibility.Hidden && arrayLine.Direction == enmDirection.Diagonal1 && arrayLine != null && arrayLine.IsMeasured)
                    {
                      if (arrayLine.FirstStep.Point1.IsSamePoint(pt) || arrayLine.LastStep.Point2.IsSamePoint(pt))
                      {
                        visibility = Visibility.Visible;
                      }
                      if (visibility == Visibility.Hidden)
                      {
                        // Integer division gives the middle. For example, 5 steps give 2, so the
                        // point numbered 3 is shown, and 4 steps also give 2 and show point 3.
                        var middlePoint = arrayLine.Steps.Count() / 2;
                        if (pt.PointNumberInLine == middlePoint + 1)
                        {
                          visibility = Visibility.Visible;
                        }
                      }
                    }
                  }
                  break;
                }
            }
            // The direction removed earlier is added back at the end of the list. The flags are
            // set in exclusive branches, so at most one direction returns.
            if (isinterchanged)
            {
              measuringDirection.Add(enmMeasurementDirection.Longitudinal);
            }
            else if (isAngleTransNorMeasured)
            {
              measuringDirection.Add(enmMeasurementDirection.Transversal);
            }
            else if (isAngleSCSTransReferenced)
            {
              measuringDirection.Add(enmMeasurementDirection.Vertical);
            }

            // An explicit selection of this label wins, an explicit hide comes second, and the
            // computed visibility applies only to labels found in neither list. The same order is
            // used for the X, Y and Z labels.
            if (pt.PointValue3DX != null)
            {
              if (lstSelectedTextVisuals.Find(x => x == pt.PointValue3DX) != null)
              {
                pt.PointValue3DX.ParentContainer.Visibility = Visibility.Visible;
              }
              else if (lstHiddenTextVisuals.Find(x => x == pt.PointValue3DX) != null)
              {
                pt.PointValue3DX.ParentContainer.Visibility = Visibility.Hidden;
              }
              else
              {
                pt.PointValue3DX.ParentContainer.Visibility = visibility;
              }
            }
            // The Y label follows the same selected, hidden, computed order.
            if (pt.PointValue3DY != null)
            {
              if (lstSelectedTextVisuals.Find(x => x == pt.PointValue3DY) != null)
              {
                pt.PointValue3DY.ParentContainer.Visibility = Visibility.Visible;
              }
              else if (lstHiddenTextVisuals.Find(x => x == pt.PointValue3DY) != null)
              {
                pt.PointValue3DY.ParentContainer.Visibility = Visibility.Hidden;
              }
              else
              {
                pt.PointValue3DY.ParentContainer.Visibility = visibility;
              }
            }
            // The Z label follows the same selected, hidden, computed order.
            if (pt.PointValue3DZ != null)
            {
              if (lstSelectedTextVisuals.Find(x => x == pt.PointValue3DZ) != null)
              {
                pt.PointValue3DZ.ParentContainer.Visibility = Visibility.Visible;
              }
              else if (lstHiddenTextVisuals.Find(x => x == pt.PointValue3DZ) != null)
              {
                pt.PointValue3DZ.ParentContainer.Visibility = Visibility.Hidden;
              }
              else
              {
                pt.PointValue3DZ.ParentContainer.Visibility = visibility;
              }
            }

            // If any sine point is visible, only the first sine point with this point's number is
            // updated. In min/max mode it stays visible only at the highest or lowest Z over all
            // sine points, hidden ones included. For example, with Z values 0.2, -0.1 and 0.4,
            // only 0.4 and -0.1 stay visible.
            if (fig.SinePoints.Where(x => x.IsMeasurePointVisible).Count() > 0)
            {
              //show only minimum and maximum of sine
              var pointx = fig.SinePoints.Where(x => x.PointNumberInLine == pt.PointNumberInLine).FirstOrDefault();
              if (pointx?.PointValue3DZ != null)
              {
                if (measurementValuesVisibility == enmMeasurementValueVisibility.MinimumsAndMaximums)
                {
                  if (pointx.Height.Z == fig.SinePoints.Max(x => x.Height.Z)
                    || pointx.Height.Z == fig.SinePoints.Min(x => x.Height.Z))
                  {
                    pointx.PointValue3DZ.ParentContainer.Visibility = Visibility.Visible;
                  }
                  else
                  {
                    pointx.PointValue3DZ.ParentContainer.Visibility = Visibility.Hidden;
                  }
                }
                else
                {
                  pointx.PointValue3DZ.ParentContainer.Visibility = visibility;
                }
              }
            }

            // Unlike the sine points, every deviation point with this number is updated. The
            // min/max test runs over all deviation points.
            if (fig.DeviationPoints.Where(x => x.IsMeasurePointVisible).Count() > 0)
            {
              foreach (var p in fig.DeviationPoints.FindAll(x => x.PointNumberInLine == pt.PointNumberInLine))
              {
                if (p.PointValue3DZ != null)
                {
                  if (measurementValuesVisibility == enmMeasurementValueVisibility.MinimumsAndMaximums)
                  {
                    if (p.Height.Z == fig.DeviationPoints.Max(x => x.Height.Z)
                      || p.Height.Z == fig.DeviationPoints.Min(x => x.Height.Z))
                    {
                      p.PointValue3DZ.ParentContainer.Visibility = Visibility.Visible;
                    }
                    else
                    {
                      p.PointValue3DZ.ParentContainer.Visibility = Visibility.Hidden;
                    }
                  }
                  else
                  {
                    p.PointValue3DZ.ParentContainer.Visibility = visibility;
                  }
                }
              }
            }

            // Wobble differences follow the deviation rule: every entry with this point number is
            // updated, and the extremes are taken over the whole list.
            if (fig.WobbleDifferences.Where(x => x.IsMeasurePointVisible).Count() > 0)
            {
              foreach (var p in fig.WobbleDifferences.FindAll(x => x.PointNumberInLine == pt.PointNumberInLine))
              {
                if (p.PointValue3DZ != null)
                {
                  if (measurementValuesVisibility == enmMeasurementValueVisibility.MinimumsAndMaximums)
                  {
                    if (p.Height.Z == fig.WobbleDifferences.Max(x => x.Height.Z)
                      || p.Height.Z == fig.WobbleDifferences.Min(x => x.Height.Z))
                    {
                      p.PointValue3DZ.ParentContainer.Visibility = Visibility.Visible;
                    }
                    else
                    {
                      p.PointValue3DZ.ParentContainer.Visibility = Visibility.Hidden;
                    }
                  }
                  else
                  {
                    p.PointValue3DZ.ParentContainer.Visibility = visibility;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception innerException)
      {
        // An exception stops the remaining figures and points, so labels updated before it keep
        // their new state. The error is traced and then shown to the user.
        ErrorEventArguments objError = new ErrorEventArguments(MethodBase.GetCurrentMethod(), innerException);
        CTrace.TraceException(this, objError);
        CException.ShowException(objError);
      }
    }
  }
}
