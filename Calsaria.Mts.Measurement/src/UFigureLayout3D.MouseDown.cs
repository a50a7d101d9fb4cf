/*
 * Handles a left-button press in the 3D figure view. It hit-tests under the cursor and walks the
 * hit objects in order, and most branches return once one object is handled. Clicking a point
 * label toggles its container. In manual-fit point selection, the click is resolved back to a
 * measured point on a line, run through a chain of pairing and connection checks, and appended to
 * lstSelectedPoints with a numbered label and a hidden marker sphere. Clicking a drawn line
 * changes line or sub-figure selection on the figure and its companion figures, recalculates
 * assessments and raises AssessmentChanged. Pipe and box hits align the parent measurement, and a
 * click on empty space calls AlignNone.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Interaction logic for UFigureLayout3D.xaml
    /// </summary>
    public partial class UFigureLayout3D : UserControl
    {
        /// <summary>
        /// Entry point for a mouse press. Selection state is spread over fields that persist across
        /// clicks (lstSelectedPoints, lstSelectedLines, lstTempLastSelectedPoints,
        /// lstLastSelectedPoints and objFigure.IsYawLineSelected), so each call builds on the
        /// points and lines chosen by earlier clicks.
        /// </summary>
        protected void OnMouseButtonDown(MouseButtonEventArgs e)
        {
            // Tests the current state of the left button taken from the event args, not which
            // button changed, so any press that happens while the left button is down gets past
            // this check.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                // Any press without the left button down leaves every selection and alignment
                // untouched.
                return;
            }

            // HitTest returns the dependency objects under the cursor; an empty list sends control
            // to the final else, which clears the alignment.
            List<DependencyObject> lstDependencyObjects = HitTest(e);

            if (lstDependencyObjects.Count > 0)
            {
                // The wait cursor is set only when something was hit; this method does not reset
                // it.
                Mouse.OverrideCursor = Cursors.Wait;

                // Objects are handled in the order HitTest returns them. A label, model part or
                // pipe with a figure returns at once, so later hits are then ignored; line and box
                // hits let the loop continue.
                foreach (DependencyObject objDependency in lstDependencyObjects)
                {
                    //
                    //Clicked on a BillboardTextVisual3DEx that represent the point on the 3D-Figure.
                    //
                    if (objDependency.GetType() == typeof(BillboardTextVisual3DEx))
                    {
                        // The match above compares exact runtime types, so a class derived from
                        // BillboardTextVisual3DEx would not enter this branch.
                        BillboardTextVisual3DEx BillboardVisual = (BillboardTextVisual3DEx)objDependency;
                        // The label's ParentContainer is the element whose visibility is toggled,
                        // and it is also handed to the new numbered label created further down.
                        ContainerUIElement3D objSelectedContainer = BillboardVisual.ParentContainer;

                        // Hidden becomes Visible and the label moves from the hidden list to the
                        // selected list; Collapsed becomes Hidden and the label moves the other
                        // way. A container that is already Visible is left as it is.
                        switch (objSelectedContainer.Visibility)
                        {
                            case Visibility.Hidden:
                                objSelectedContainer.Visibility = Visibility.Visible;
                                lstSelectedTextVisuals.Add(BillboardVisual);
                                lstHiddenTextVisuals.Remove(BillboardVisual);
                                break;

                            case Visibility.Collapsed:
                                objSelectedContainer.Visibility = Visibility.Hidden;
                                lstSelectedTextVisuals.Remove(BillboardVisual);
                                lstHiddenTextVisuals.Add(BillboardVisual);
                                break;
                        }

                        // From here on, the click is treated as picking a point for a manual fit.
                        // The toggle result above is overridden: the selected-label list is
                        // emptied and the container is forced back to Hidden.
                        if (blnIsManualFitSelected && blnSelectPoints)
                        {
                            //Clear all selected TextVisuals
                            lstSelectedTextVisuals.Clear();
                            // Hiding the container again keeps the original point label out of
                            // view while the numbered selection label takes its place.
                            objSelectedContainer.Visibility = Visibility.Hidden;

                            //Find all points that are in the collection for selected points for Manual Fit that are in the same position as the clicked BillboardTextVisual3DEX
                            List<CPoint3DEx> lstIntersectPoints = new List<CPoint3DEx>();
                            List<Point3D> lstIntersectVisualPoints = new List<Point3D>();
                            Point3D ptSelectedVisualPoint = new Point3D();
                            // The label's 3D position is the key for finding the clicked line,
                            // because the line visuals store the same Point3D values that the
                            // labels are placed at.
                            Point3D ptPosition = BillboardVisual.Position;

                            //
                            //Next step: Select Point in 3D-Model
                            //
                            CLine objParallelLine = null;

                            // An empty selection means a new pick sequence starts, so a yaw-line
                            // choice made in an earlier sequence must not carry over.
                            if (lstSelectedPoints.Count == 0)
                            {
                                // The flag is set again further down when a leader point is
                                // picked.
                                objFigure.IsYawLineSelected = false;
                            }

                            // Lines of connection figures are excluded here and in every later
                            // search that uses this list.
                            List<CLine> lines = objFigure.Lines.Where(p => !p.ParentFigure.IsConnectionFigure).ToList();

                            foreach (CLine objLine in lines)
                            {
                                // The list is rebuilt for each candidate line. After the loop
                                // breaks it still holds the points of the chosen line, and the
                                // index mapping below depends on that.
                                lstIntersectPoints.Clear();

                                // A step counts if it was measured or if its figure is a
                                // Calsaria2D measurement. Each counted step adds Point1 and Point2
                                // once per distinct inclination direction. Example: a step with
                                // angles in X and Y adds P1, P2, P1, P2; a step with only X adds
                                // P1, P2.
                                foreach (CStep objStep in objLine.Steps.Where(p => p.ParentLine.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D || p.IsMeasured))
                                {
                                    // The loop variable is not used; the loop only repeats the two
                                    // additions once per distinct direction.
                                    foreach (enmMeasurementDirection enmMeasurementDirection in objStep.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
                                    {
                                        lstIntersectPoints.Add(objStep.Point1);
                                        lstIntersectPoints.Add(objStep.Point2);
                                    }
                                }

                                // The line's UIElement is cast to ScreenSpaceVisual3D; its Points
                                // are the drawn positions that label positions are compared
                                // against.
                                lstIntersectVisualPoints = ((ScreenSpaceVisual3D)objLine.UIElement).Points.ToList();

                                // Selected Point find in List with Visual Points
                                ptSelectedVisualPoint = lstIntersectVisualPoints.Find(p => p == ptPosition);

                                // Point3D equality is exact here, so a click only matches a line
                                // whose drawn points include the label position with identical
                                // coordinates.
                                if (lstIntersectVisualPoints.FindIndex(p => p == ptPosition) != -1)
                                {
                                    // The type filter below only applies once a first point
                                    // exists, because it compares the candidate line with the line
                                    // of that first point.
                                    if (lstSelectedPoints.Count > 0)
                                    {
                                        // Guideway-horizontal figures skip the filter and may mix
                                        // these line types.
                                        if (objLine.ParentFigure.BaseFigure != enmBaseFigures.GuidewayHorizontal)
                                        {
                                            // Skips a line that does not fit the first point:
                                            // after a SecondReferenceLine, skip SecondLine and
                                            // SecondTransversalLine; after a
                                            // SecondTransversalLine, skip ReferenceLine and
                                            // SecondReferenceLine. Another line drawn through the
                                            // same position can still be chosen later in the loop.
                                            if ((lstSelectedPoints.First().ParentStep.ParentLine.LineType == enmLineType.SecondReferenceLine && 
                                                (objLine.LineType == enmLineType.SecondLine || objLine.LineType == enmLineType.SecondTransversalLine)) ||
                                                (lstSelectedPoints.First().ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine &&
                                                (objLine.LineType == enmLineType.ReferenceLine || objLine.LineType == enmLineType.SecondReferenceLine)))
                                            {
                                                // The continue skips the break, so the search goes
                                                // on with the next line.
                                                continue;
                                            }
                                        }
                                    }

                                    // The first line that contains the position and passes the
                                    // filter becomes the line the point is taken from.
                                    objParallelLine = objLine;

                                    // Breaking here keeps lstIntersectPoints and
                                    // lstIntersectVisualPoints filled with the chosen line's data.
                                    break;
                                }
                            }

                            // No line contained the click, or every match was filtered out. The
                            // method ends with the container hidden and the selected-label list
                            // cleared, but no point is added.
                            if (objParallelLine == null)
                            {
                                return;
                            }

                            //
                            //Next step: Select Point in 3D-Figure
                            //
                            CPoint3DEx objSelectedPoint = null;
                            // Anzahl überprüfen an Index des ausgewählten Punktes
                            int intPointIndex = lstIntersectVisualPoints.FindIndex(p => p.X == ptSelectedVisualPoint.X && p.Y == ptSelectedVisualPoint.Y && p.Z == ptSelectedVisualPoint.Z);

                            // If the earlier Find fell back to (0,0,0), no point at the origin
                            // exists in the list, and the method stops here.
                            if (intPointIndex == -1)
                            {
                                //Point cannot be found
                                return;
                            }

                            //
                            //Selected point on Parallel Line found
                            //
                            objSelectedPoint = lstIntersectPoints[(intPointIndex + 1) * lstIntersectPoints.Count / lstIntersectVisualPoints.Count - 1];

                            // On partial figures, unmeasured steps can only be picked for
                            // Calsaria2D measurements.
                            if (objSelectedPoint.ParentStep.ParentLine.ParentFigure.IsPartial)
                            {
                                if (!objSelectedPoint.ParentStep.IsMeasured)
                                {
                                    if (objSelectedPoint.ParentStep.ParentLine.ParentFigure.MeasurementBaseType != enmMeasurementBaseType.Calsaria2D)
                                    {
                                        // An unmeasured step on a partial figure that is not
                                        // Calsaria2D ends the click with no point added.
                                        return;
                                    }
                                }
                            }

                            // Pitch-and-roll figures skip the leader/follower classification. For
                            // other figure types, the chosen point's position is judged by
                            // comparing the visual index with where that exact object first and
                            // last appears in lstIntersectPoints.
                            if (objFigure.FigureType != enmFigureType.PitchAndRoll)
                            {
                                //
                                //Point that has been selected is follower point and YawLine is selected.
                                //
                                if (intPointIndex == lstIntersectPoints.FindIndex(p => object.ReferenceEquals(p, objSelectedPoint)))
                                {
                                    // A follower point is refused once a yaw line is in the
                                    // selection.
                                    if (objFigure.IsYawLineSelected)
                                    {
                                        //YawLines are not allowed to be connected.
                                        return;
                                    }
                                }
                                else 
                                {
                                    // If the index matches the object's last occurrence instead,
                                    // the point counts as a leader point. An index that matches
                                    // neither occurrence passes through unclassified.
                                    if (intPointIndex == lstIntersectPoints.FindLastIndex(p => object.ReferenceEquals(p, objSelectedPoint)))
                                    {
                                        //Leader-Point has been selected
                                        if (lstSelectedPoints.Count > 0)
                                        {
                                            // A leader point may only follow earlier points if
                                            // those earlier points already started a yaw-line
                                            // selection.
                                            if (!objFigure.IsYawLineSelected)
                                            {
                                                return;
                                            }
                                        }

                                        // Marks the yaw line as selected. Later leader clicks
                                        // depend on this flag, and a follower click is refused
                                        // while it is set.
                                        objFigure.IsYawLineSelected = true;
                                    }
                                }
                            }

                            //
                            //Select points on other lines if point on figure is part of a partial line
                            //
                            if (objFigure.Lines.Find(p => p.ParentFigure.IsPartial) != null)
                            {
                                // The other half is the set of second-figure lines when the point
                                // is on a first-figure line, and the other way round.
                                List<CLine> lstOtherLines;

                                // Which half to search is decided by the chosen point's own line.
                                if (objSelectedPoint.ParentStep.ParentLine.IsSecondFigureLine)
                                {
                                    lstOtherLines = lines.Where(l => !l.IsSecondFigureLine).ToList();
                                }
                                else
                                {
                                    lstOtherLines = lines.Where(l => l.IsSecondFigureLine).ToList();
                                }

                                // lstPoints is rebuilt per line, the same way lstIntersectPoints
                                // was built above.
                                List<CPoint3DEx> lstPoints = new List<CPoint3DEx>();
                                // The placeholder object is only used if blnFoundPoint becomes
                                // true, because a match overwrites it.
                                CPoint3DEx objPointCandidate = new CPoint3DEx();
                                // blnFoundPoint stops both loops at the first partner point found.
                                bool blnFoundPoint = false;

                                foreach (CLine objOtherLine in lstOtherLines)
                                {
                                    lstPoints.Clear();

                                    // Uses the same step filter and per-direction repetition as
                                    // the first line search.
                                    foreach (CStep objStep in objOtherLine.Steps.Where(p => p.ParentLine.ParentFigure.MeasurementBaseType == enmMeasurementBaseType.Calsaria2D || p.IsMeasured))
                                    {
                                        foreach (enmMeasurementDirection enmMeasurementDirection in objStep.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
                                        {
                                            lstPoints.Add(objStep.Point1);
                                            lstPoints.Add(objStep.Point2);
                                        }
                                    }

                                    foreach (CPoint3DEx ptPoint in lstPoints)
                                    {
                                        // The partner is found by exact equality of X, Y and Z on
                                        // the model point, not by list position.
                                        if (ptPoint.X == objSelectedPoint.X && ptPoint.Y == objSelectedPoint.Y && ptPoint.Z == objSelectedPoint.Z)
                                        {
                                            // Only a line that actually has drawn points can
                                            // provide the visual position. Its points replace
                                            // lstIntersectVisualPoints so the position can be read
                                            // from the partner line.
                                            if (((ScreenSpaceVisual3D)objOtherLine.UIElement).Points.Count() > 0)
                                            {
                                                // The flag lets the outer loop over other lines end
                                                // as well.
                                                blnFoundPoint = true;

                                                objPointCandidate = ptPoint;
                                                lstIntersectVisualPoints = ((ScreenSpaceVisual3D)objOtherLine.UIElement).Points.ToList();

                                                // Stops scanning this line's points at the first
                                                // coordinate match.
                                                break; //Break foreach (CPoint3DEx ptPoint in lstPoints)
                                            }
                                        }
                                    }

                                    if (blnFoundPoint)
                                    {
                                        // Stops scanning the remaining other-half lines.
                                        break; //Break foreach (CLine objOtherLine in lstOtherLines)
                                    }
                                }

                                if (blnFoundPoint)
                                {
                                    //Only select visual follower point if we have selected a leader point on the first step.
                                    //Otherwise the visual point of the point that has been paired eariler would be overwritten.
                                    if (!objSelectedPoint.ParentStep.ParentLine.IsSecondFigureLine)
                                    {
                                        // For a leader on a first-figure line, the selection
                                        // switches to the matching point on the second-figure
                                        // line. The line, the visual index and ptPosition are all
                                        // moved there too.
                                        objSelectedPoint = objPointCandidate;
                                        objParallelLine = objSelectedPoint.ParentStep.ParentLine;
                                        // The visual index on the partner line is looked up by X
                                        // and Y only, so a partner point whose Z differs still
                                        // matches.
                                        intPointIndex = ((ScreenSpaceVisual3D)objParallelLine.UIElement).Points.ToList().FindIndex(p => p.X == ptSelectedVisualPoint.X && p.Y == ptSelectedVisualPoint.Y);
                                        // ptPosition becomes the partner line's drawn position,
                                        // and the numbered label and marker sphere are placed
                                        // there.
                                        ptPosition = lstIntersectVisualPoints[intPointIndex];
                                    }

                                    // The line is recorded for both halves. For a second-figure
                                    // point, it is the original parallel line.
                                    lstSelectedLines.Add(objParallelLine);
                                }
                                else
                                {
                                    // No partner point on the other half ends the click.
                                    return;
                                }
                            }
                            else if(!objSelectedPoint.ParentStep.ParentLine.IsSecondFigureLine)
                            {
                                //
                                //LineType of Leader Point must be equal to follower point
                                //
                                List<CLine> lstOtherLines = lines.Where(l => l.IsSecondFigureLine).ToList();
                                // For non-partial figures, a leader on a first-figure line must
                                // have a partner on a second-figure line at the same list index.
                                // objPointCandidate stays null until one is found.
                                CPoint3DEx objPointCandidate = null;

                                foreach (CLine objOtherLine in lstOtherLines)
                                {
                                    // lstIntersectPoints is reused for each second-figure line, so
                                    // after this loop it no longer holds the original line's
                                    // points.
                                    lstIntersectPoints.Clear();

                                    // Here only measured steps count, with no Calsaria2D
                                    // exception.
                                    foreach (CStep objStep in objOtherLine.Steps.Where(p => p.IsMeasured))
                                    {
                                        // The directions loop only repeats the additions, as in
                                        // the earlier searches.
                                        foreach (enmMeasurementDirection enmMeasurementDirection in objStep.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
                                        {
                                            lstIntersectPoints.Add(objStep.Point1);
                                            lstIntersectPoints.Add(objStep.Point2);
                                        }
                                    }

                                    // The visual points of the candidate line are read here so
                                    // ptPosition can be taken from the same index.
                                    lstIntersectVisualPoints = ((ScreenSpaceVisual3D)objOtherLine.UIElement).Points.ToList();

                                    // The same index must exist in both the model point list and
                                    // the visual point list of the candidate line.
                                    if (intPointIndex < lstIntersectPoints.Count && intPointIndex < lstIntersectVisualPoints.Count)
                                    {
                                        // The partner is taken by position, not by searching, so
                                        // the two lines must list their points in the same order.
                                        CPoint3DEx objCandidate = lstIntersectPoints[intPointIndex];

                                        // The point at that index must also have exactly the same
                                        // coordinates.
                                        if (objCandidate.X == objSelectedPoint.X && objCandidate.Y == objSelectedPoint.Y && objCandidate.Z == objSelectedPoint.Z)
                                        {
                                            //Additional checks for different line types
                                            if ((objParallelLine.LineType == enmLineType.ReferenceLine && objOtherLine.LineType != enmLineType.SecondReferenceLine) ||
                                               (objParallelLine.LineType == enmLineType.SecondLine && objOtherLine.LineType != enmLineType.SecondTransversalLine) ||
                                               (objParallelLine.LineType == enmLineType.YawLine && objOtherLine.LineType != enmLineType.SecondYawLine))
                                            {
                                                // Pairs must be ReferenceLine with
                                                // SecondReferenceLine, SecondLine with
                                                // SecondTransversalLine, and YawLine with
                                                // SecondYawLine. A mismatch tries the next
                                                // second-figure line, and any other parallel line
                                                // type accepts any partner.
                                                continue;
                                            }

                                            // From here on, the selection, its line and its drawn
                                            // position all refer to the second-figure partner.
                                            ptPosition = lstIntersectVisualPoints[intPointIndex];
                                            objParallelLine = objOtherLine;
                                            objPointCandidate = objCandidate;
                                            objSelectedPoint = objPointCandidate;
                                            lstSelectedLines.Add(objParallelLine);
                                            // The first valid partner wins.
                                            break; //Break foreach (CLine objOtherLine in lstOtherLines)
                                        }
                                    }
                                }

                                //Special-Case:
                                //The point found on the other line is exactly on the same index in the list of 3D-Points in 3D-Model.

                                if(objPointCandidate == null)
                                {
                                    //Point cannot be found
                                    return;
                                }
                            }
                            else
                            {
                                // A point already on a second-figure line of a non-partial figure
                                // needs no partner search, and its own line is recorded.
                                lstSelectedLines.Add(objParallelLine);
                            }

                            // Only a point not already in the list (by List.Contains) is added. A
                            // repeated click adds nothing and creates no new visuals.
                            if (!lstSelectedPoints.Contains(objSelectedPoint))
                            {
                                // On a Union Jack grid, the centre point is refused.
                                if (objFigure.BaseFigure == enmBaseFigures.GridUnionJack)
                                {
                                    // Position relative to the figure origin (the point minus
                                    // Margin and ObjectLocation) is compared with half the grid
                                    // extent, rounded to 4 decimals. Example: StepCountX 4 and
                                    // StepDistanceX 0.5 give a centre of 1.0, matched by X =
                                    // Margin.Left + ObjectLocation.X + 1.0.
                                    if (Math.Round(objSelectedPoint.X - objFigure.Margin.Left - objFigure.ObjectLocation.X, 4, MidpointRounding.AwayFromZero) == Math.Round(objFigure.StepCountX * objFigure.StepDistanceX / 2, 4, MidpointRounding.AwayFromZero) &&
                                        Math.Round(objSelectedPoint.Y - objFigure.Margin.Front - objFigure.ObjectLocation.Y, 4, MidpointRounding.AwayFromZero) == Math.Round(objFigure.StepCountY * objFigure.StepDistanceY / 2, 4, MidpointRounding.AwayFromZero))
                                    {
                                        //Center point of Union Jack has been selected and cannot be connected.
                                        return;
                                    }
                                }

                                BillboardTextVisual3DEx objBooleanVisual3D;
                                EllipsoidVisual3D objEllipsoidVisual3D;
                                // Largest step distance, used to size the marker sphere.
                                double dblStepDistance = 0;

                                // The rules below only restrict second and later points, and each
                                // rule is judged against the points already selected.
                                if (lstSelectedPoints.Count > 0)
                                {
                                    // Points from another figure than the first selected point are
                                    // only allowed when the figure connects points.
                                    if (objSelectedPoint.ParentStep.ParentLine.ParentFigure != lstSelectedPoints.First().ParentStep.ParentLine.ParentFigure && !objFigure.ConnectPoints)
                                    {
                                        return;
                                    }

                                    // A SecondReferenceLine point may only join a selection made
                                    // entirely on SecondReferenceLine points, except on
                                    // guideway-horizontal figures.
                                    if (objParallelLine.LineType == enmLineType.SecondReferenceLine)
                                    {
                                        if (lstSelectedPoints.Where(p => p.ParentStep.ParentLine.LineType != enmLineType.SecondReferenceLine).Count() > 0)
                                        {
                                            if (objParallelLine.ParentFigure.BaseFigure != enmBaseFigures.GuidewayHorizontal)
                                            {
                                                return;
                                            }
                                        }
                                    }

                                    // The same restriction applies to SecondTransversalLine
                                    // points.
                                    if (objParallelLine.LineType == enmLineType.SecondTransversalLine)
                                    {
                                        if (lstSelectedPoints.Where(p => p.ParentStep.ParentLine.LineType != enmLineType.SecondTransversalLine).Count() > 0)
                                        {
                                            if (objParallelLine.ParentFigure.BaseFigure != enmBaseFigures.GuidewayHorizontal)
                                            {
                                                return;
                                            }
                                        }
                                    }

                                    // A different point object at the same X, Y and Z as a
                                    // selected point is refused, for example the same position
                                    // reached through another line.
                                    foreach (CPoint3DEx objPoint in lstSelectedPoints)
                                    {
                                        if (objPoint.X == objSelectedPoint.X && objPoint.Y == objSelectedPoint.Y && objPoint.Z == objSelectedPoint.Z)
                                        {
                                            return;
                                        }
                                    }

                                    // The first selected point is the reference for the chain and
                                    // line-type rules below.
                                    CPoint3DEx firstPoint = lstSelectedPoints.First();
                                    // blnCheckLineTypes stays true unless the connection-chain
                                    // rule below replaces the line-type checks.
                                    bool blnCheckLineTypes = true;

                                    if (objFigure.ConnectPoints)
                                    {
                                        // The chain rule applies while the measured, first-figure
                                        // connection figures number differently from the
                                        // first-figure non-connection child figures minus one.
                                        // Example: three child figures need two connections; with
                                        // only one measured, the rule applies.
                                        if (objFigure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured && !p.IsSecondFigure).Count() != objFigure.ChildFigures.Where(p => !p.IsConnectionFigure && !p.IsSecondFigure).Count() - 1)
                                        {
                                            // ConnectionLineChains holds comma-separated lists of
                                            // figure names. The chain is the first entry whose
                                            // split names include the first point's figure.
                                            string line = objFigure.ConnectionLineChains.Find(p => p.Split(',').Contains(firstPoint.ParentStep.ParentLine.ParentFigure.FigureName));

                                            // No chain contains the first point's figure, so the
                                            // new point must come from that same figure.
                                            if (line == null)
                                            {
                                                if (firstPoint.ParentStep.ParentLine.ParentFigure.FigureName != objSelectedPoint.ParentStep.ParentLine.ParentFigure.FigureName)
                                                {
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // Inside a chain, the new point's figure name is
                                                // checked with a substring test on the whole chain
                                                // string, not against the split names.
                                                if (!line.Contains(objSelectedPoint.ParentStep.ParentLine.ParentFigure.FigureName))
                                                {
                                                    return;
                                                }
                                            }

                                            // Once the chain rule has decided, the squareness
                                            // line-type checks are skipped.
                                            blnCheckLineTypes = false;
                                        }
                                    }

                                    if (blnCheckLineTypes)
                                    {
                                        // For squareness and SCS angle figures, every point must
                                        // lie on the same line type as the first point.
                                        if (objFigure.BaseFigure == enmBaseFigures.SquarenessInnerAngle ||
                                            objFigure.BaseFigure == enmBaseFigures.SquarenessOuterAngle ||
                                            objFigure.BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngle)
                                        {
                                            //First (Check that reference lines are equal first. Only on these lines, points can be connected.
                                            if (firstPoint.ParentStep.ParentLine.LineType != objParallelLine.LineType)
                                            {
                                                return;
                                            }
                                        }

                                        // With twist, the line type only has to match when the
                                        // first point lies on a SecondReferenceLine or
                                        // SecondTransversalLine.
                                        if (objFigure.BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngleWithTwist)
                                        {
                                            if (firstPoint.ParentStep.ParentLine.LineType == enmLineType.SecondReferenceLine || firstPoint.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine)
                                            {
                                                if (firstPoint.ParentStep.ParentLine.LineType != objParallelLine.LineType)
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }

                                // A third point is refused if it lies on a straight line with the
                                // first two in the XY plane. Z is ignored by zeroing it in both
                                // vectors.
                                if (lstSelectedPoints.Count == 2)
                                {
                                    CPoint3DEx objFirstSelectedPoint = lstSelectedPoints.First();
                                    CPoint3DEx objLastSelectedPoint = lstSelectedPoints.Last();

                                    // v1 runs from the first to the second selected point, and v2
                                    // from the first point to the new one.
                                    Vector3D v1 = new Vector3D(objLastSelectedPoint.X - objFirstSelectedPoint.X, objLastSelectedPoint.Y - objFirstSelectedPoint.Y, 0);
                                    Vector3D v2 = new Vector3D(objSelectedPoint.X - objFirstSelectedPoint.X, objSelectedPoint.Y - objFirstSelectedPoint.Y, 0);

                                    // The absolute cosine between v1 and v2 is rounded to 3
                                    // decimals. Example: first (0,0), second (1,0) and new
                                    // (2,0.001) give about 0.9999999, which rounds to 1 and is
                                    // refused. A new point at (0,1) gives 0 and is accepted.
                                    if (Math.Round(Math.Abs(Vector3D.DotProduct(v1, v2) / (Math.Sqrt(Math.Pow(v1.X, 2) + Math.Pow(v1.Y, 2)) * Math.Sqrt(Math.Pow(v2.X, 2) + Math.Pow(v2.Y, 2)))), 3, MidpointRounding.AwayFromZero) == 1)
                                    {
                                        //Don't draw line if rectangle is selected.
                                        return;
                                    }
                                }

                                //Add Selected Point
                                lstSelectedPoints.Add(objSelectedPoint);

                                //Create new BillboardTextVisual3D that represent its place in the hierarchy
                                objBooleanVisual3D = new BillboardTextVisual3DEx();
                                // The label text is the point's 1-based order in the selection.
                                objBooleanVisual3D.Text = lstSelectedPoints.Count().ToString();
                                objBooleanVisual3D.Position = ptPosition;
                                objBooleanVisual3D.FontSize = 25;
                                objBooleanVisual3D.FontWeight = FontWeights.Bold;
                                objBooleanVisual3D.BorderBrush = Brushes.Black;
                                objBooleanVisual3D.BorderThickness = new Thickness(0.5);
                                objBooleanVisual3D.Background = Brushes.Violet;
                                objBooleanVisual3D.Foreground = Brushes.Black;
                                objBooleanVisual3D.VerticalAlignment = VerticalAlignment.Center;
                                objBooleanVisual3D.HorizontalAlignment = HorizontalAlignment.Center;
                                // Linking the label to the clicked container means a later click
                                // on this label toggles that same container.
                                objBooleanVisual3D.ParentContainer = objSelectedContainer;
                                // The small depth offset keeps the label drawn in front of the
                                // geometry at the same position.
                                objBooleanVisual3D.DepthOffset = 0.01;

                                //Add Parallels Visual
                                objFigureDrawer.FigureModel3D.Children.Add(objBooleanVisual3D);

                                //Create new visual3D for point that has been selected
                                objEllipsoidVisual3D = new EllipsoidVisual3D();
                                // The marker sphere is centred on ptPosition, which may have been
                                // moved to a partner line above.
                                objEllipsoidVisual3D.Center = ptPosition;
                                objEllipsoidVisual3D.Material = new EmissiveMaterial(Brushes.DarkBlue);

                                // A figure without children uses its own step distances; otherwise
                                // the largest step distances over all child figures are used.
                                if (objFigure.ChildFigures.Count == 0)
                                {
                                    dblStepDistance = Math.Max(Math.Max(objFigure.StepDistanceX, objFigure.StepDistanceY), objFigure.StepDistanceZ);
                                }
                                else
                                {
                                    // Max over each axis among the children, then the largest of
                                    // the three.
                                    dblStepDistance = Math.Max(Math.Max(objFigure.ChildFigures.Max(p => p.StepDistanceX), objFigure.ChildFigures.Max(p => p.StepDistanceY)), objFigure.ChildFigures.Max(p => p.StepDistanceZ));
                                }

                                // Example: child step distances up to 0.25 exceed 0.2, so the
                                // radius is 0.05. Grids of at most 0.2 get 0.015.
                                objEllipsoidVisual3D.RadiusY = objEllipsoidVisual3D.RadiusZ = objEllipsoidVisual3D.RadiusX = dblStepDistance > 0.2 ? 0.05 : 0.015;
                                // The marker starts hidden and is only collected in
                                // lstTempLastSelectedPoints here; this method never makes it
                                // visible.
                                objEllipsoidVisual3D.Visible = false;

                                // The marker sphere is added to the same figure model as the
                                // numbered label.
                                objFigureDrawer.FigureModel3D.Children.Add(objEllipsoidVisual3D);

                                //Add to temp list of visible points 
                                lstTempLastSelectedPoints.Add(objEllipsoidVisual3D);

                                //Find out when to set lines visible
                                bool blnSetPointsVisible = false;

                                // Decides whether two points already complete a selection for this
                                // base figure. Any type not listed leaves the flag false.
                                switch (objFigure.BaseFigure)
                                {
                                    //Select Inclination in X and Y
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

                                        // These line, parallel, squareness and vertical guideway
                                        // figures need only two points.
                                        blnSetPointsVisible = true;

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

                                        // Twist lines, grids, circles and horizontal guideways
                                        // leave the flag false, so they complete at three points
                                        // unless another rule below applies.
                                        break;
                                    //Select 3rd point if twist is not measured
                                    case enmBaseFigures.SquarenessCalsariaScsAngleWithTwist:
                                    case enmBaseFigures.ComplexFigure:
                                        if (objFigure.MeasureTwist == false) //Allow two points for measurement without twist: Point 1 and 2 would then be enough for scs, but for norm, yaw line plus 1st point (+1 follower point) and twist would also need to be selected
                                        {
                                            // Without twist, two points are enough for these
                                            // figures.
                                            blnSetPointsVisible = true;
                                        }

                                        break;
                                }

                                // The selection counts as complete at three points, or at two
                                // points when the base figure allows it or a yaw line is set. It
                                // also completes at two points on an SCS-with-twist angle that
                                // includes a SecondReference or SecondTransversal point, or on a
                                // complex figure whose selection has exactly two Line-type points.
                                if ((lstSelectedPoints.Count == 2 && (blnSetPointsVisible || objFigure.IsYawLineSelected)) ||
                                    lstSelectedPoints.Count == 3 ||
                                    (objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist && ((lstSelectedPoints.Find(p => p.ParentStep.ParentLine.LineType == enmLineType.SecondReferenceLine || p.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine) != null &&
                                    lstSelectedPoints.Count == 2))) ||
                                    (objFigure.FigureType == enmFigureType.ComplexFigure && lstSelectedPoints.Where(p => p.ParentStep.ParentLine.ParentFigure.FigureType == enmFigureType.Line).Count() == 2))
                                {
                                    // The previous completed set of markers is dropped from the
                                    // list first.
                                    lstLastSelectedPoints.Clear();
                                    // The markers gathered since the last completed set are moved
                                    // over as the new set.
                                    lstLastSelectedPoints.AddRange(lstTempLastSelectedPoints);
                                    // The temporary list is then emptied for the next selection.
                                    lstTempLastSelectedPoints.Clear();
                                }

                                // Remembers the figure and line of the point just added.
                                figLastParent = objParallelLine.ParentFigure;
                                lnLastSelectedLine = objParallelLine;
                            }
                        }

                        // A label click always ends the method here, whether a point was added or
                        // refused.
                        return;
                    }

                    // In point-selection mode, the first hit that is not a label ends the method
                    // without any further handling.
                    if (SelectPoints)
                    {
                        return;
                    }

                    //
                    //Clicked on model parts
                    //
                    if (objDependency.GetType() == typeof(ModelUIElement3D))
                    {
                        // A model part toggles the same way as a label container: Hidden becomes
                        // Visible, Collapsed becomes Hidden, and Visible stays as it is.
                        ModelUIElement3D objSelectedModelParent = (ModelUIElement3D)objDependency;

                        switch (objSelectedModelParent.Visibility)
                        {
                            case Visibility.Hidden:
                                objSelectedModelParent.Visibility = Visibility.Visible;
                                break;

                            case Visibility.Collapsed:
                                objSelectedModelParent.Visibility = Visibility.Hidden;
                                break;
                        }

                        // A model-part click ends the method, so hits behind it are not processed.
                        return;
                    }
                    //
                    //Select Connection line of figure and deselect previosly selected lines of figure
                    //
                    else if (objDependency.GetType() == typeof(LinesVisual3D))
                    {
                        // A drawn line was clicked. The figures below are updated together so that
                        // related figures stay in step.
                        Mouse.OverrideCursor = Cursors.Wait;
                        LinesVisual3D objVisualLine = (LinesVisual3D)objDependency;
                        // lnClickedLine stays null if no figure owns the clicked visual, and then
                        // no figure raises AssessmentChanged.
                        CLine lnClickedLine = null;

                        // List of figures for which the selection state is to changed. 
                        List<CFigure> lstFigures = new List<CFigure>();

                        // For a figure that is not compared, the list takes the figure and the
                        // companion without-reference and only-reference figures. For a child
                        // figure, these come from its parent.
                        if (!objFigure.IsFigureCompared)
                        {
                            lstFigures.Add(objFigure);

                            if (objFigure.IsChildFigure)
                            {
                                if (objFigure.ParentFigure.WithoutRefFigure != null)
                                {
                                    lstFigures.Add(objFigure.ParentFigure.WithoutRefFigure);
                                }

                                if (objFigure.ParentFigure.OnlyRefFigure != null)
                                {
                                    lstFigures.Add(objFigure.ParentFigure.OnlyRefFigure);
                                }
                            }
                            else
                            {
                                if (objFigure.WithoutRefFigure != null)
                                {
                                    lstFigures.Add(objFigure.WithoutRefFigure);
                                }

                                if (objFigure.OnlyRefFigure != null)
                                {
                                    lstFigures.Add(objFigure.OnlyRefFigure);
                                }
                            }

                            // SCS angle figures with at least two child figures keep their lines
                            // in the children, so the clicked visual is looked up there.
                            if (objFigure.FigureType == enmFigureType.AngleCalsariaSCS || objFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                            {
                                if (objFigure.ChildFigures.Count >= 2)
                                {
                                    // The clicked line is found by matching the hit visual with
                                    // each line's UIElement.
                                    lnClickedLine = lstFigures.SelectMany(p => p.ChildFigures).SelectMany(p => p.Lines).FirstOrDefault(l => objVisualLine.Equals(l.UIElement));
                                }
                                else
                                {
                                    lnClickedLine = lstFigures.SelectMany(p => p.Lines).FirstOrDefault(l => objVisualLine.Equals(l.UIElement));
                                }
                            }
                            else
                            {
                                lnClickedLine = lstFigures.SelectMany(p => p.Lines).FirstOrDefault(l => objVisualLine.Equals(l.UIElement));
                            }
                        }
                        else
                        {
                            lstFigures.Add(objFigure);
                            // For a compared figure, only its child figures' lines are searched,
                            // and only the figure itself is updated.
                            lnClickedLine = objFigure.ChildFigures.SelectMany(p => p.Lines).ToList().FirstOrDefault(l => objVisualLine.Equals(l.UIElement));
                        }

                        // Each figure in the list is updated in turn, and an error message aborts
                        // the remaining figures.
                        foreach (CFigure objFig in lstFigures)
                        {
                            if (objFig.ConnectPoints)
                            {
                                // Figures that connect points are always assessed in surface mode.
                                objFig.AssessmentMode = enmAssessmentMode.Surface;
                            }

                            // Without a resolved line, only the assessment-mode change above takes
                            // effect.
                            if (lnClickedLine != null)
                            {
                                //Connection lines
                                if (objFig.FigureType == enmFigureType.AngleCalsariaSCS || objFig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
                                {
                                    if (objFig.ChildFigures.Count >= 2)
                                    {
                                        // Each figure holds its own CLine objects, so the clicked
                                        // line is found again in that figure by parent figure
                                        // name, line number and line type.
                                        lnClickedLine = objFig.ChildFigures.SelectMany(p => p.Lines).FirstOrDefault(p => p.ParentFigure.FigureName == lnClickedLine.ParentFigure.FigureName && p.LineNumber == lnClickedLine.LineNumber && p.LineType == lnClickedLine.LineType);
                                    }
                                    else
                                    {
                                        lnClickedLine = objFig.Lines.FirstOrDefault(p => p.ParentFigure.FigureName == lnClickedLine.ParentFigure.FigureName && p.LineNumber == lnClickedLine.LineNumber && p.LineType == lnClickedLine.LineType);
                                    }
                                }
                                else
                                {
                                    // The same lookup is used for all non-angle figures.
                                    lnClickedLine = objFig.Lines.FirstOrDefault(p => p.ParentFigure.FigureName == lnClickedLine.ParentFigure.FigureName && p.LineNumber == lnClickedLine.LineNumber && p.LineType == lnClickedLine.LineType);
                                }

                                //Only allow the selection of surface (bounding) lines if we are in surface mode

                                if (objFig.IsComplexFigure && objFig.AssessmentMode == enmAssessmentMode.Surface)
                                {
                                    // In surface mode on a complex figure, only lines of surface
                                    // sub-figures may act as reference. Any other line shows a
                                    // message and ends the whole click.
                                    if (!lnClickedLine.ParentFigure.FigureType.IsSurface())
                                    {
                                        System.Windows.MessageBox.Show(Translation.msg_only_surfaces_can_be_used_as_reference, System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Information);
                                        return;
                                    }

                                    CFigure figSubFigure = lnClickedLine.ParentFigure;

                                    // Selects the sub-figure that owns the clicked line.
                                    objFig.SelectSubFigure(figSubFigure, true);

                                    //Select first/second figure -> the other needed for calculation will be automatically selected
                                    if (objFig.IsFigureMerged)
                                    {
                                        // In a merged figure, the sub-figure with the same name in
                                        // the other half is also selected, with the second
                                        // argument false.
                                        if (figSubFigure.ParentFigure.IsSecondFigure)
                                        {
                                            CFigure figOtherSubFigure = objFig.ChildFigures.Find(p => p.FigureName == figSubFigure.FigureName && !p.ParentFigure.IsSecondFigure);
                                            objFig.SelectSubFigure(figOtherSubFigure, false);
                                        }
                                        else
                                        {
                                            CFigure figOtherSubFigure = objFig.ChildFigures.Find(p => p.FigureName == figSubFigure.FigureName && p.ParentFigure.IsSecondFigure);
                                            objFig.SelectSubFigure(figOtherSubFigure, false);
                                        }
                                    }

                                    //Calculate all assessments (e.g. for without ref, only ref etc.) if we want to display it
                                    if (objFig.ShowResultWithReference)
                                    {
                                        // The flag is raised on the figure and all its children
                                        // for the duration of this one CalculateAssessments call,
                                        // then lowered again in the same order.
                                        objFig.IsCalculatingAssessmentsMainFigure = true;

                                        foreach (CFigure objSubFigure in objFig.ChildFigures)
                                        {
                                            objSubFigure.IsCalculatingAssessmentsMainFigure = true;
                                        }

                                        // The assessments are calculated while the flags are set.
                                        objFig.CalculateAssessments();

                                        objFig.IsCalculatingAssessmentsMainFigure = false;

                                        foreach (CFigure objSubFigure in objFig.ChildFigures)
                                        {
                                            objSubFigure.IsCalculatingAssessmentsMainFigure = false;
                                        }
                                    }

                                    // The companion figures are recalculated even when
                                    // ShowResultWithReference is false.
                                    if (objFig.WithoutRefFigure != null)
                                    {
                                        objFig.WithoutRefFigure.CalculateAssessments();
                                    }

                                    if (objFig.OnlyRefFigure != null)
                                    {
                                        objFig.OnlyRefFigure.CalculateAssessments();
                                    }

                                    //Manual Fit is possible to be calculated 
                                    if (objFig.IsFigureMerged)
                                    {
                                        // With manual fit active, the fit uses the measurement's
                                        // selected points and lines. Otherwise it runs with true
                                        // and empty lists.
                                        if (IsManualFitSelected)
                                        {
                                            objFig.CalculateManualFit(false, objFig.ParentMeasurement.SelectedPoints, objFig.Lines, objFig.ParentMeasurement.SelectedLines);
                                        }
                                        else
                                        {
                                            objFig.CalculateManualFit(true, new List<CPoint3DEx>(), objFig.Lines, new List<CLine>());
                                        }
                                    }
                                }
                                else if (objFig.AssessmentMode != enmAssessmentMode.Surface) //angle lines
                                {
                                    //
                                    //Select new lines
                                    //
                                    if (!objFig.IsChildFigure || objFig.FigureType == enmFigureType.LineWithTwist || objFig.FigureType == enmFigureType.LineWithTwist2d)
                                    {
                                        //figure merged
                                        if (objFig.IsFigureMerged)
                                        {
                                            // In merged line-with-twist or complex figures, a
                                            // selected reference line of the same type as the
                                            // clicked line is deselected first.
                                            if (objFig.FigureType == enmFigureType.LineWithTwist || objFig.FigureType == enmFigureType.LineWithTwist2d
                                                || objFig.FigureType == enmFigureType.ComplexFigure)
                                            {
                                                //Deselect reference lines if another reference line will be selected
                                                foreach (CLine objReferenceLine in objFig.Lines.FindAll(p => p.IsReferenceLine))
                                                {
                                                    // Only reference lines whose type matches the
                                                    // clicked line are deselected.
                                                    if (objReferenceLine.LineType == lnClickedLine.LineType)
                                                    {
                                                        objFig.DeselectLine(objReferenceLine);
                                                    }
                                                }
                                            }
                                            else if (objFig.FigureType == enmFigureType.Squareness || objFig.FigureType == enmFigureType.AngleCalsariaSCS || objFig.FigureType == enmFigureType.AngleCalsariaSCSWithTwist || objFig.FigureType == enmFigureType.GuideWay)
                                            {
                                                //Deselect only lines of the line that will be newly selected for a figure of type line with twist
                                                foreach (CLine objReferenceLine in objFig.Lines.FindAll(p => p.IsReferenceLine))
                                                {
                                                    //special case: connection lines v other and vice versa
                                                    if ((objReferenceLine.LineType == enmLineType.ReferenceLine && lnClickedLine.LineType == enmLineType.SecondLine) ||
                                                       (objReferenceLine.LineType == enmLineType.SecondLine && lnClickedLine.LineType == enmLineType.ReferenceLine) ||
                                                       (objReferenceLine.LineType == enmLineType.SecondReferenceLine && lnClickedLine.LineType == enmLineType.SecondTransversalLine) ||
                                                       (objReferenceLine.LineType == enmLineType.SecondTransversalLine && lnClickedLine.LineType == enmLineType.SecondReferenceLine))
                                                    {
                                                        objFig.DeselectLine(objReferenceLine);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // In a figure that is not merged, existing selections
                                            // in the clicked line's direction are normally
                                            // deselected before the new line is selected.
                                            bool blnFigureDeselected = false;

                                            // A compared figure whose child lines include both Z
                                            // lines and non-Z lines has its whole selection
                                            // cleared instead.
                                            if (objFig.IsFigureCompared)
                                            {
                                                //do not compare the lines: twist vs. non-twist
                                                if (objFig.ChildFigures.SelectMany(p => p.Lines).ToList().Find(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ) != null)
                                                {
                                                    if (objFig.ChildFigures.SelectMany(p => p.Lines).ToList().Find(p => p.MeasurementDirection.Abs() != enmMeasurementDirection.PosZ) != null)
                                                    {
                                                        objFig.Deselect();
                                                        blnFigureDeselected = true;
                                                    }
                                                }
                                            }

                                            if (!blnFigureDeselected)
                                            {
                                                // Deselects only the lines that share the clicked
                                                // line's measurement direction.
                                                objFig.DeselectLine(lnClickedLine.MeasurementDirection);
                                            }
                                        }

                                        // The clicked line is selected after the deselection step.
                                        objFig.SelectLine(lnClickedLine);

                                        if (objFig.IsFigureCompared)
                                        {
                                            //Automatically Select Reference line (a and b), only line which could be selected is a
                                            if (lnClickedLine.LineType == enmLineType.TwistLine || lnClickedLine.LineType == enmLineType.SecondTwistLine)
                                            {
                                                // Clicking a twist line of a compared figure also
                                                // clears the NegZ selection and selects the first
                                                // line of that line's own figure.
                                                objFig.DeselectLine(enmMeasurementDirection.NegZ);
                                                objFig.SelectLine(lnClickedLine.ParentFigure.FirstLine);
                                            }
                                        }

                                        //Manual Fit is possible to be calculated 
                                        if (IsManualFitSelected)
                                        {
                                            // With manual fit active, the fit is recalculated from
                                            // the current selection before the assessment.
                                            objFig.CalculateManualFit(false, objFig.ParentMeasurement.SelectedPoints, objFig.Lines, objFig.ParentMeasurement.SelectedLines);
                                        }

                                        //Calculate the assessment based on the current selection
                                        objFig.CalculateAssessments(objFig.AssessmentMethod);
                                    }
                                }

                                // Raised for every figure whose line was resolved, in surface mode
                                // as well as in line mode.
                                if (AssessmentChanged != null)
                                {
                                    AssessmentChanged(this, new SFigureAssessmentChangedArgs(objFig));
                                }
                            }
                        }
                    }
                    else
                    {
                        //Deselect all lines
                        if (objFigure != null)
                        {
                            // Any other hit that is not a model part or a line clears all line
                            // selections of the figure. This includes pipes and boxes, before they
                            // are handled below.
                            objFigure.DeselectLine();
                        }
                    }

                    // Box and Pipeline could be clicked independently of the other objects on the Visual
                    if (objDependency.GetType() == typeof(PipeVisual3DEx))
                    {
                        // This check runs whatever happened in the line and deselect branches
                        // above, so a pipe can still trigger alignment.
                        PipeVisual3DEx objPipeVisual = (PipeVisual3DEx)objDependency;

                        if (objPipeVisual.Figure != null)
                        {
                            // Spindle pipes align the spindle, and rotary-plate pipes align the
                            // table. Other figure types do nothing.
                            switch (objPipeVisual.Figure.FigureType)
                            {
                                case enmFigureType.Spindle:
                                    objFigure.ParentMeasurement.AlignSpindle();
                                    break;
                                case enmFigureType.RotaryPlate:
                                    objFigure.ParentMeasurement.AlignTable();
                                    break;
                            }

                            // Any pipe with a figure ends the method, even when its figure type
                            // triggers no alignment.
                            return;
                        }
                    }
                    else if (objDependency.GetType() == typeof(BoxVisual3DEx))
                    {
                        // A box with a figure aligns the table, and the loop then goes on to the
                        // next hit.
                        BoxVisual3DEx objBoxVisual = (BoxVisual3DEx)objDependency;

                        if (objBoxVisual.Figure != null)
                        {
                            objFigure.ParentMeasurement.AlignTable();
                        }
                    }
                }
            }
            else
            {
                // A click on empty space clears any alignment, provided a figure and its
                // measurement exist.
                if (objFigure != null && objFigure.ParentMeasurement != null)
                {
                    objFigure.ParentMeasurement.AlignNone();
                }
            }
        }
    }
}
