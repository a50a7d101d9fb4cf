/*
 * Fits the heights of a second section (F2) onto a first section (F1) from three selected F2
 * points, then records the largest height deviation between matching F1 and F2 points. It also
 * holds default error and inclination accessors that derived figures can override.
 * CalculateManualFitThreePoints finds the F1 points that share X and Y with the selected F2
 * points. It shifts the flush points by the height offset at the first point, tilts them along the
 * first–second direction and then rotates them about that direction. It then scans point pairs to
 * update dblMaxDeviationManualAsessment, ptMaxDeviationPointF1, ptMaxDeviationPointF2 and
 * enmManualFitMaxDeviationDirection. Points are changed in place inside the figure's lines, so the
 * shift, the tilt and the rotation must run in that order. GetCompoundInclination combines two
 * per-axis inclinations, corrected by a sibling reference figure for section figures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calsaria.Mts.Database;
using Calsaria.Support.Units;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.Windows.Media.Media3D;

namespace Calsaria.Mts.Measurement
{
   public abstract partial class CFigure : CDatabase
   {
      #region Methods

      /// <summary>
      /// When blnOnlyMaxDeviation is true, the fitting and the reset of the stored maximum are
      /// skipped, and only the deviation scan at the end runs, so a maximum from an earlier call
      /// can only grow. Otherwise the fit needs at least one selected line and at least two
      /// selected points, and it leaves without scanning on any failed lookup.
      /// </summary>
      private void CalculateManualFitThreePoints(bool blnOnlyMaxDeviation,
                                                 List<CPoint3DEx> lstSelectedPoints,
                                                 List<CLine> lstLines,
                                                 List<CLine> lstSelectedLines)
      {
         if (!blnOnlyMaxDeviation)
         {
            // Empty selections end the call here, before the deviation scan as well.
            if (lstSelectedLines.Count == 0 || lstSelectedPoints.Count == 0)
               return;

            // Resets the maximum so the scan below starts from zero for this fit.
            this.dblMaxDeviationManualAsessment = 0;

            // The first point is the pivot, the second sets the axis and the last is the third
            // point. ElementAt(1) needs at least two points; with exactly two, the last point is
            // the same as the second.
            var ptFirstPointF2 = lstSelectedPoints.First();
            var ptSecondPointF2 = lstSelectedPoints.ElementAt(1);
            var ptThirdPointF2 = lstSelectedPoints.Last();

            var lstFirstFigureChildFigures = ChildFigures
                              .Where(x => x.lstLines.Exists(y => y.Section.Equals(2)))
                              .ToList<CFigure>();

            var lstSecondFigureChildFigures = ChildFigures
                              .Where(x => x.lstLines.Exists(y => y.Section.Equals(1)))
                              .ToList<CFigure>();

            var figIndexFirstPoint = ChildFigures.Count > 0 ? lstSecondFigureChildFigures.FindIndex(x => x.Lines.Exists((line) => line.Steps.Exists(step => step.Point1 == ptFirstPointF2))) : 0;
            var figIndexSecondPoint = ChildFigures.Count > 0 ? lstSecondFigureChildFigures.FindIndex(x => x.Lines.Exists((line) => line.Steps.Exists(step => step.Point1 == ptSecondPointF2))) : 0;
            var figIndexThirdPoint = ChildFigures.Count > 0 ? lstSecondFigureChildFigures.FindIndex(x => x.Lines.Exists((line) => line.Steps.Exists(step => step.Point1 == ptThirdPointF2))) : 0;

            // Collects both ends of every step on Section 2 lines, which are the F2 candidates for
            // the selected points.
            var lstAllPointsF2 = lstLines
                              .Where(line => line.Section.Equals(2))
                              .SelectMany(line => line.Steps)
                              .SelectMany(step => new[] { step.Point1, step.Point2 })
                              .ToList();

            // Find Line F2 orthogonal to Line F1 containing P1F2
            var firstPointF2 = lstAllPointsF2.FirstOrDefault(pt => pt == ptFirstPointF2);
            // The first selected point must be found among the Section 2 points; otherwise nothing
            // is changed and no deviation is scanned.
            if (firstPointF2 == null)
               return;

            var lnLineFirstPointF2 = firstPointF2.ParentStep.ParentLine;
            // Maps each Second* line type to its F1 counterpart. Any type not listed,
            // SecondYawLine included, falls through to YawLine. A SecondLine point is handled in
            // the lookup below instead, where it matches any line that is not a SecondLine.
            enmLineType lineTypeFirstPointF1 = (lnLineFirstPointF2.LineType == enmLineType.SecondLongitudinalLine ? enmLineType.LongitudinalLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondTransversalLine ? enmLineType.TransversalLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondReferenceLine ? enmLineType.ReferenceLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondTwistLine ? enmLineType.TwistLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondGridLine ? enmLineType.GridLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondCircleLine ? enmLineType.CircleLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondRollLine ? enmLineType.RollLine :
                                         lnLineFirstPointF2.LineType == enmLineType.SecondPitchLine ? enmLineType.PitchLine : enmLineType.YawLine);

            // The point is matched by X and Y on the F1 lines of the mapped type (any line but
            // SecondLine for a SecondLine point), so the first such line in list order wins.
            var lnLineFirstPointF1 = lstLines.FirstOrDefault(line => (lnLineFirstPointF2.LineType == enmLineType.SecondLine ? line.LineType != enmLineType.SecondLine : line.LineType == lineTypeFirstPointF1) && line.Steps.Exists((step) => (step.Point1.X == ptFirstPointF2.X && step.Point1.Y == ptFirstPointF2.Y) || (step.Point2.X == ptFirstPointF2.X && step.Point2.Y == ptFirstPointF2.Y)));
            if (lnLineFirstPointF1 == null)
               return;

            // Find Line F2 orthogonal to Line F1 containing P2F2
            var secondPointF2 = lstAllPointsF2.FirstOrDefault(pt => pt == ptSecondPointF2);
            if (secondPointF2 == null)
               return;

            var lnLineSecondPointF2 = secondPointF2.ParentStep.ParentLine;
            enmLineType lineTypeSecondPointF1 = (lnLineSecondPointF2.LineType == enmLineType.SecondLongitudinalLine ? enmLineType.LongitudinalLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondTransversalLine ? enmLineType.TransversalLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondReferenceLine ? enmLineType.ReferenceLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondTwistLine ? enmLineType.TwistLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondGridLine ? enmLineType.GridLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondCircleLine ? enmLineType.CircleLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondRollLine ? enmLineType.RollLine :
                                          lnLineSecondPointF2.LineType == enmLineType.SecondPitchLine ? enmLineType.PitchLine : enmLineType.YawLine);

            // Same lookup as for the first point: the first F1 line of the mapped type with a step
            // end at the second point's X and Y.
            var lnLineSecondPointF1 = lstLines.FirstOrDefault(line => (lnLineSecondPointF2.LineType == enmLineType.SecondLine ? line.LineType != enmLineType.SecondLine : line.LineType == lineTypeSecondPointF1) && line.Steps.Exists((step) => (step.Point1.X == ptSecondPointF2.X && step.Point1.Y == ptSecondPointF2.Y) || (step.Point2.X == ptSecondPointF2.X && step.Point2.Y == ptSecondPointF2.Y)));
            if (lnLineSecondPointF1 == null)
               return;

            // P1F1 comes from the line of the first selected point and P3F1 from the line of the
            // second, so P3F1 pairs with the second point and P2F1 below pairs with the third.
            List<CPoint3DEx> lstAllBasePointsF1 = lnLineFirstPointF1.GetAllPoints().ToList();
            List<CPoint3DEx> lstAllBasePointsF2 = lnLineSecondPointF1.GetAllPoints().ToList();

            CPoint3DEx P1F1 = lstAllBasePointsF1.Find(step => step.X == ptFirstPointF2.X &&
                                                              step.Y == ptFirstPointF2.Y);

            CPoint3DEx P3F1 = lstAllBasePointsF2.Find(step => step.X == ptSecondPointF2.X &&
                                                              step.Y == ptSecondPointF2.Y);

            // Both F1 counterparts must exist, or the fit stops here without any change.
            if (P1F1 == null || P3F1 == null)
               return;

            // The third point's type is read from its own parent line; unlike the first two, it is
            // not looked up among the Section 2 points first.
            enmLineType lineTypeThirdPointF1 = (ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondLongitudinalLine ? enmLineType.LongitudinalLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondTransversalLine ? enmLineType.TransversalLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondReferenceLine ? enmLineType.ReferenceLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondTwistLine ? enmLineType.TwistLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondGridLine ? enmLineType.GridLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondCircleLine ? enmLineType.CircleLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondRollLine ? enmLineType.RollLine :
                                                              ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondPitchLine ? enmLineType.PitchLine : enmLineType.YawLine);

            // Every F1 point on lines of the mapped type (any line but SecondLine for a SecondLine
            // point), both step ends included.
            var lstAllPointsF1 = lstLines.Where(line => ptThirdPointF2.ParentStep.ParentLine.LineType == enmLineType.SecondLine ? line.LineType != enmLineType.SecondLine : line.LineType == lineTypeThirdPointF1)
                                         .SelectMany(line => line.Steps)
                                        .SelectMany(step => new[] { step.Point1, step.Point2 })
                                        .ToList();

            // First F1 point in list order with the third point's X and Y; heights are not
            // compared.
            CPoint3DEx P2F1 = lstAllPointsF1.Find(step => step.X == ptThirdPointF2.X &&
                                                          step.Y == ptThirdPointF2.Y);

            if (P2F1 == null)
               return;

            // Step 3: Calculate the ∆Z offset for lines L1-F1 and P1-F1
            double deltaZOffset = P1F1.Height.Z - ptFirstPointF2.Height.Z;

            // deltaZOffset lifts F2 so its first point sits at the F1 height; for example, P1F1 Z
            // 5.0 and first F2 point Z 3.5 give +1.5.
            List<CPoint3DEx> lstAllBasePointsFAdapted = new List<CPoint3DEx>();
            List<CPoint3DEx> lstAllExtraPointsFAdapted = new List<CPoint3DEx>();

            // Section figures use Gap_Line and Flush_Line, plain figures use Gap_Other_Line and
            // Flush_Other_Line. Only the Flush list is moved below.
            if (ChildFigures.Count > 0)      // Es kann mehrere Schnitte geben, aber nur einen Gaprestwert abhängig vom Abstand der Schnitte - für alle Schnitte gleich
            {
               lstAllBasePointsFAdapted = lstLines
                              .Where(line => line.LineType == enmLineType.Gap_Line)
                              .SelectMany(line => line.Steps)
                              .SelectMany(step => new[] { step.Point1, step.Point2 })
                              .ToList();

               lstAllExtraPointsFAdapted = lstLines
                              .Where(line => line.LineType == enmLineType.Flush_Line)
                              .SelectMany(line => line.Steps)
                              .SelectMany(step => new[] { step.Point1, step.Point2 })
                              .ToList();
            }
            else
            {
               lstAllBasePointsFAdapted = lstLines
                              .Where(line => line.LineType == enmLineType.Gap_Other_Line)
                              .SelectMany(line => line.Steps)
                              .SelectMany(step => new[] { step.Point1, step.Point2 })
                              .ToList();

               lstAllExtraPointsFAdapted = lstLines
                              .Where(line => line.LineType == enmLineType.Flush_Other_Line)
                              .SelectMany(line => line.Steps)
                              .SelectMany(step => new[] { step.Point1, step.Point2 })
                              .ToList();
            }


            // Adds the offset to every flush point; with the example above, each point rises by
            // 1.5 before either rotation is applied.
            foreach (var point in lstAllExtraPointsFAdapted)
            {

               // These are the point objects held by the steps, so the figure's own lines change.
               point.Height.Z += deltaZOffset;
            }

            #region Berechnung des Drehung für die allAdaptedPoints Gerade und die allPoints_P Gerade
            // Berechnung der Drehung für die allAdaptedPoints Gerade und die allPoints_P Gerade
            double pitchAngle; //pitch
            double rollAngle;  //roll
            double PitchRollAngleDistance = 0;
            double DistancePitchRollpoints = 0;
            double DistanceP1F1P3F1 = 0;
            double DistanceP1F2P2F2 = 0;

            // Spatial distance from P1F1 to P3F1, used as the adjacent side for the F1 slope
            // angle.
            DistancePitchRollpoints = Math.Sqrt(Math.Pow(P3F1.X - P1F1.X, 2) + Math.Pow(P3F1.Y - P1F1.Y, 2) + Math.Pow(P3F1.Height.Z - P1F1.Height.Z, 2));
            DistanceP1F2P2F2 = Math.Sqrt(Math.Pow(ptSecondPointF2.X - ptFirstPointF2.X, 2) + Math.Pow(ptSecondPointF2.Y - ptFirstPointF2.Y, 2) + Math.Pow(ptSecondPointF2.Height.Z - ptFirstPointF2.Height.Z, 2));

            // Atan2 of the height difference over the full spatial distance gives the slope of the
            // first–second line. For example, a rise of 1 over a distance of 100 gives about
            // 0.0100 rad.
            double rotAngle = Math.Atan2(P3F1.Height.Z - P1F1.Height.Z, DistancePitchRollpoints); // die Berechnung des Rotationswinkels zum Anfang der Pitch/Roll Line der F1 Sektion
            // Same slope for the selected F2 points. With an F2 rise of 0.5 over 100 (about 0.0050
            // rad), the difference applied below is about 0.0050 rad.
            pitchAngle = Math.Atan2(ptSecondPointF2.Height.Z - ptFirstPointF2.Height.Z, DistanceP1F2P2F2);       // die Berechnung des Rotationswinkels zum Anfang der Pitch/Roll Line der F2 Sektion

            // Durch die Subtraktion des Rotationswinkels des Design Line vom Rotationswinkel der Line aus den Originaldaten erhalten wir die Drehung die auf alle Punkte angewendet werden muss
            rollAngle = rotAngle - pitchAngle;

            // Adaptierung der Gap Points aller Figuren
            //wenn es sich um einen Querschnitt, also einen Childfigure handelt, werden alle Gap Linien gedreht.
            // Tritt der Fall bei einer einfachen Fläche ein, so gibt es keine Turn-Geraden, da die Pitch and Roll Linien
            // genutzt werden. Childfigures sind Querschnitte
            foreach (var ptB in lstAllExtraPointsFAdapted)
            {

               // The pivot point is left as it is; it is compared on X, Y and Z.
               if (ptB.X != ptFirstPointF2.X || ptB.Y != ptFirstPointF2.Y || ptB.Z != ptFirstPointF2.Z)
               {
                  // v runs from the first to the second F2 point, and u from the first F2 point to
                  // the point being moved.
                  Vector3D v = new Vector3D(ptSecondPointF2.X - ptFirstPointF2.X, ptSecondPointF2.Y - ptFirstPointF2.Y, ptSecondPointF2.Height.Z - ptFirstPointF2.Height.Z);
                  Vector3D u = new Vector3D(ptB.X - ptFirstPointF2.X, ptB.Y - ptFirstPointF2.Y, ptB.Height.Z - ptFirstPointF2.Height.Z);

                  // Berechne Lotrechten verlängerten Vektor f auf der Badegeraden (1,x,0) (X-Achse)
                  if (v.X * u.X + v.Y * u.Y != 0)
                  {
                     // penp is the horizontal normal of v. A point whose plan offset is exactly
                     // perpendicular to v has a zero dot product and keeps its height.
                     Vector3D penp = new Vector3D(v.Y, -v.X, 0);
                     // Projects u onto the normal, so ptF2 is the foot on the cross line through
                     // the pivot. The distance from the point to that foot is its offset along v.
                     // For example, v=(100,0,·) and u=(50,10,0) give penp=(0,-100,0),
                     // proj=(0,10,0) and a distance of 50, positive since the dot product is 5000.
                     Vector3D proj = (Vector3D.DotProduct(u, penp) /
                                      Vector3D.DotProduct(penp, penp)) *
                                     penp;
                     CPoint3DEx ptF2 = new CPoint3DEx(ptFirstPointF2.X + proj.X, ptFirstPointF2.Y + proj.Y, ptFirstPointF2.Height.Z + proj.Z);
                     //ptBase heißt der Punkt, der von dieser Geraden wieder gerade nach unten angesenkt werden würde
                     double lengthP1F2orthogonalF2baseSec = Math.Sign(v.X * u.X + v.Y * u.Y) * Math.Sqrt(Math.Pow(ptB.X - ptF2.X, 2) + Math.Pow(ptB.Y - ptF2.Y, 2) + Math.Pow(ptB.Height.Z - ptF2.Z, 2));
                     // Rotation by rollAngle using the distance along the axis as lever, negative
                     // for points behind the pivot. Example: rollAngle 0.01 rad, distance 100, Z 2
                     // give sin·100 + cos·2 ≈ 1.0 + 2.0 = 3.0.
                     ptB.Height.Z = Math.Sin(rollAngle) * lengthP1F2orthogonalF2baseSec + Math.Cos(rollAngle) * ptB.Height.Z;
                  }
               }
            }

            // Adaptierung der Ground Points P für 2. Gerade P1F1 P, 2 Punkt ist P1F1
            var P1P3_Adapted = new Vector3D(ptSecondPointF2.X - ptFirstPointF2.X, ptSecondPointF2.Y - ptFirstPointF2.Y, ptSecondPointF2.Height.Z - ptFirstPointF2.Height.Z);
            // Both vectors start at the first F2 point: P1P3_Adapted points to the second point
            // (the axis), and P1P2_Adapted points to the third.
            var P1P2_Adapted = new Vector3D(ptThirdPointF2.X - ptFirstPointF2.X, ptThirdPointF2.Y - ptFirstPointF2.Y, ptThirdPointF2.Height.Z - ptFirstPointF2.Height.Z);
            // Projects the third point onto the axis. For example, axis (100,0,0) and third offset
            // (40,30,0) give the foot at (40,0,0) from the pivot, at a distance of 30.
            var projonP1P3vectorOnP1F2P2F2vector = (Vector3D.DotProduct(P1P2_Adapted, P1P3_Adapted) /
                                                   Vector3D.DotProduct(P1P3_Adapted, P1P3_Adapted)) *
                                                   P1P3_Adapted;

            CPoint3DEx projonP1P3vectorOnP1F2P2F2ptF2 = new CPoint3DEx(ptFirstPointF2.X + projonP1P3vectorOnP1F2P2F2vector.X, ptFirstPointF2.Y + projonP1P3vectorOnP1F2P2F2vector.Y, ptFirstPointF2.Height.Z + projonP1P3vectorOnP1F2P2F2vector.Z);

            // Same construction in F1: the axis runs from P1F1 to P3F1, and ptF1_P is the foot of
            // P2F1 on it.
            Vector3D v_P = new Vector3D(P3F1.X - P1F1.X, P3F1.Y - P1F1.Y, P3F1.Height.Z - P1F1.Height.Z);
            Vector3D u_P = new Vector3D(P2F1.X - P1F1.X, P2F1.Y - P1F1.Y, P2F1.Height.Z - P1F1.Height.Z);
            Vector3D proj_P = (Vector3D.DotProduct(u_P, v_P) / Vector3D.DotProduct(v_P, v_P)) * v_P;
            CPoint3DEx ptF1_P = new CPoint3DEx(P1F1.X + proj_P.X, P1F1.Y + proj_P.Y, P1F1.Height.Z + proj_P.Z);

            // Perpendicular distance of the third point from the axis in F1, used as the adjacent
            // side of the cross slope.
            DistanceP1F1P3F1 = Math.Sqrt(Math.Pow(P2F1.X - ptF1_P.X, 2) + Math.Pow(P2F1.Y - ptF1_P.Y, 2) + Math.Pow(P2F1.Height.Z - ptF1_P.Height.Z, 2));
            PitchRollAngleDistance = Math.Sqrt(Math.Pow(ptThirdPointF2.X - projonP1P3vectorOnP1F2P2F2ptF2.X, 2) + Math.Pow(ptThirdPointF2.Y - projonP1P3vectorOnP1F2P2F2ptF2.Y, 2) + Math.Pow(ptThirdPointF2.Height.Z - projonP1P3vectorOnP1F2P2F2ptF2.Height.Z, 2));

            double rotAngle_P = Math.Atan2(P2F1.Height.Z - ptF1_P.Z, DistanceP1F1P3F1); // die Berechnung des Rotationswinkels der Pitch/Roll-Line der F1 Sektion
            // Cross slope of the third point about the axis in F1 and in F2. Their difference
            // becomes the rotation about the axis applied to every flush point.
            double rotAngle_P_Adapted = Math.Atan2(ptThirdPointF2.Height.Z - projonP1P3vectorOnP1F2P2F2ptF2.Z, PitchRollAngleDistance);       // die Berechnung des Rotationswinkels der Pitch/Roll-Line der F2 Sektion

            // Durch die Subtraktion des Rotationswinkels des Design Line vom Rotationswinkel der Line aus den Originaldaten erhalten wir die Drehung die auf alle Punkte angewendet werden muss
            rollAngle = rotAngle_P - rotAngle_P_Adapted;

            // Adaptierung der Ground Points P
            foreach (var ptP in lstAllExtraPointsFAdapted)
            {

               // Skips the pivot, as in the first pass; heights here already carry the offset and
               // the first rotation.
               if (ptP.X != ptFirstPointF2.X || ptP.Y != ptFirstPointF2.Y || ptP.Z != ptFirstPointF2.Z)
               {
                  //wenn es sich um einen Querschnitt, also einen Childfigure handelt, werden alle Gap Linien gedreht.
                  // Tritt der Fall bei einer einfachen Fläche ein, so gibt es keine Turn-Geraden, da die Pitch and Roll Linien
                  // genutzt werden. Childfigures sind Querschnitte
                  Vector3D uu = new Vector3D(ptP.X - ptFirstPointF2.X, ptP.Y - ptFirstPointF2.Y, ptP.Height.Z - ptFirstPointF2.Height.Z);
                  // Foot of the point on the first–second axis; the distance to it is the lever
                  // for the rotation about that axis.
                  Vector3D proj_uP = (Vector3D.DotProduct(uu, P1P3_Adapted) / Vector3D.DotProduct(P1P3_Adapted, P1P3_Adapted)) * P1P3_Adapted;
                  CPoint3DEx ptF2_P = new CPoint3DEx(ptFirstPointF2.X + proj_uP.X, ptFirstPointF2.Y + proj_uP.Y, ptFirstPointF2.Height.Z + proj_uP.Z);
                  // The lever starts unsigned. The checks below negate it when the point's offset
                  // from the axis runs opposite to the third point's offset on the coordinate
                  // tested.
                  double lengthP1F2orthogonalF2extraSec = Math.Sqrt(Math.Pow(ptP.X - ptF2_P.X, 2) + Math.Pow(ptP.Y - ptF2_P.Y, 2) + Math.Pow(ptP.Height.Z - ptF2_P.Z, 2));

                  // Vorzeichen abhängig von der Seite der Geraden, auf der der Punkt liegt
                  if (ptThirdPointF2.X - projonP1P3vectorOnP1F2P2F2ptF2.X < 0)
                  {
                     // The tests run in order: a negative X offset of the third point first, then
                     // a negative Y, then a positive X, then a positive Y. For example, if the
                     // third point lies at -3 in X from its foot, a point lying to the +X of its
                     // own foot gets a negative lever.
                     if (ptF2_P.X - ptP.X < 0)
                        lengthP1F2orthogonalF2extraSec = -lengthP1F2orthogonalF2extraSec;
                  }
                  else if (ptThirdPointF2.Y - projonP1P3vectorOnP1F2P2F2ptF2.Y < 0)
                  {
                     if (ptF2_P.Y - ptP.Y < 0)
                        lengthP1F2orthogonalF2extraSec = -lengthP1F2orthogonalF2extraSec;
                  }
                  else if (ptThirdPointF2.X - projonP1P3vectorOnP1F2P2F2ptF2.X > 0)
                  {
                     if (ptF2_P.X - ptP.X > 0)
                        lengthP1F2orthogonalF2extraSec = -lengthP1F2orthogonalF2extraSec;
                  }
                  else if (ptThirdPointF2.Y - projonP1P3vectorOnP1F2P2F2ptF2.Y > 0 && ptF2_P.Y - ptP.Y > 0)
                  {
                     lengthP1F2orthogonalF2extraSec = -lengthP1F2orthogonalF2extraSec;
                  }

                  // Rotates about the axis with the signed lever. This acts on heights already
                  // changed by the first pass, so the order of the two passes matters.
                  ptP.Height.Z = Math.Sin(rollAngle) * lengthP1F2orthogonalF2extraSec + Math.Cos(rollAngle) * ptP.Height.Z;
               }
            }
            #endregion

            //ebene Flächen werden einfach gelegt
            if (lstChildFigures.Count > 0 && ConnectPoints == false)
            {
               // Child figures are chosen by their first line, so each child figure needs at least
               // one line.
               var lstSelectedChildFigures = lstChildFigures.Where(c => lstSelectedLines.Contains(c.Lines[0])).
                                                             ToList<CFigure>();

               foreach (CFigure fig in lstSelectedChildFigures)
               {
                  var lstAllPoints = fig.Lines.SelectMany(line => line.Steps)
                                             .SelectMany(step => new[] { step.Point1, step.Point2 })
                                             .ToList();
                  // Min throws on an empty sequence, so each selected child figure needs at least
                  // one step. Subtracting the minimum moves the lowest point to 0; for example,
                  // heights 1.2 and 1.8 become 0 and 0.6.
                  double sectionMinPoint = lstAllPoints.Min(pt => pt.Height.Z);

                  foreach (var point in lstAllPoints)
                  {
                     point.Height.Z -= sectionMinPoint;
                  }
               }
            }
         }

         #region Prüfung der maximalen Abweichung

         // The scan also runs when blnOnlyMaxDeviation is true; which branch runs depends on
         // whether child figures exist.
         if (lstChildFigures.Count == 0)
         {
            List<CPoint3DEx> lstAllPointsF1 = new List<CPoint3DEx>();
            List<CPoint3DEx> lstAllPointsF2 = new List<CPoint3DEx>();

            List<CStep> lstAllStepss = new List<CStep>();

            // For pitch-and-roll figures only roll lines are compared. Each step is added to
            // lstAllStepss once per end point, so an index into lstAllPointsF1 is also an index
            // into lstAllStepss.
            if (FigureType == enmFigureType.PitchAndRoll)
            {
               foreach (var fLine in lstLines.Where(line => line.LineType == enmLineType.RollLine))
               {
                  foreach (var step in fLine.Steps)
                  {
                     lstAllPointsF1.Add(step.Point1);
                     lstAllStepss.Add(step);
                     lstAllPointsF1.Add(step.Point2);
                     lstAllStepss.Add(step);
                  }
               }

               foreach (var fLine in lstLines.Where(line => line.LineType == enmLineType.SecondRollLine))
               {
                  foreach (var step in fLine.Steps)
                  {
                     lstAllPointsF2.Add(step.Point1);
                     lstAllPointsF2.Add(step.Point2);

                  }
               }
            }
            else
            {
               // For other figures, every line that is not a SecondLine counts as F1 and the
               // SecondLine lines count as F2.
               lstAllPointsF1 = lstLines.Where(line => line.LineType != enmLineType.SecondLine)
                                        .SelectMany(line => line.Steps)
                                        .SelectMany(step => new[] { step.Point1, step.Point2 })
                                        .ToList();

               lstAllPointsF2 = lstLines.Where(line => line.LineType == enmLineType.SecondLine)
                                        .SelectMany(line => line.Steps)
                                        .SelectMany(step => new[] { step.Point1, step.Point2 })
                                        .ToList();
            }

            foreach (var ptF1 in lstAllPointsF1)
            {
               enmLineType thirdPointType = enmLineType.Unknown;
               if (FigureType == enmFigureType.PitchAndRoll)
               {
                  // FindIndex uses Equals and returns the first match, so a repeated point
                  // resolves to the step of its first occurrence.
                  int indexOfPoint = lstAllPointsF1.FindIndex(x => x.Equals(ptF1));
                  var pointSection = lstAllStepss.ElementAt(indexOfPoint).ParentLine.LineType;
                  if (pointSection == enmLineType.YawLine)
                     thirdPointType = enmLineType.SecondYawLine;
               }

               if (thirdPointType == enmLineType.SecondYawLine)
               {
                  // For yaw-line points, the last F2 point with the same Y is taken and the
                  // Height.Y values are compared, giving direction Y.
                  var ptF2 = lstAllPointsF2.FindLast(pt => pt.Y == ptF1.Y);
                  if (ptF2 != null)
                  {
                     var deviation = Math.Abs(ptF2.Height.Y - ptF1.Height.Y);
                     // The strict comparison keeps the earlier pair when two deviations are equal;
                     // the maximum starts from zero or, in the deviation-only case, from the
                     // earlier value.
                     if (deviation > dblMaxDeviationManualAsessment)
                     {
                        dblMaxDeviationManualAsessment = deviation;
                        ptMaxDeviationPointF1 = ptF1;
                        ptMaxDeviationPointF2 = ptF2;
                        enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Y;
                     }
                  }
               }
               else
               {
                  // Otherwise, the first F2 point with the same X and Y is taken and the heights
                  // are compared; for example, Z 2.30 against 2.25 gives 0.05 in direction Z.
                  var ptF2 = lstAllPointsF2.Find(pt => pt.X == ptF1.X &&
                                                       pt.Y == ptF1.Y);
                  if (ptF2 != null)
                  {
                     var deviation = Math.Abs(ptF2.Height.Z - ptF1.Height.Z);
                     if (deviation > dblMaxDeviationManualAsessment)
                     {
                        dblMaxDeviationManualAsessment = deviation;
                        ptMaxDeviationPointF1 = ptF1;
                        ptMaxDeviationPointF2 = ptF2;
                        enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Z;
                     }
                  }
               }
            }
         }
         else
         {
            // First throws if no line of the section exists. The figure used is the parent of the
            // line's parent figure, so the section figures are its children.
            CFigure fig1 = lstLines.First(line => line.Section.Equals(1)).ParentFigure.ParentFigure;
            CFigure fig2 = lstLines.First(line => line.Section.Equals(2)).ParentFigure.ParentFigure;

            List<CFigure> lstFig1ChildFigures = fig1.ChildFigures.Where(x => x.lstLines.Exists(y => y.Section.Equals(1))).ToList<CFigure>();
            List<CFigure> lstFig2ChildFigures = fig2.ChildFigures.Where(x => x.lstLines.Exists(y => y.Section.Equals(2))).ToList<CFigure>();

            // Section figures are paired by position, so the i-th F1 section is compared with the
            // i-th F2 section. The F2 list needs at least as many entries as the F1 list.
            for (int i = 0; i < lstFig1ChildFigures.Count; i++)
            {
               //ich muss mit dem Index i die F1 und F2 Sektion referenzieren - siehe Excel Tabelle
               List<CPoint3DEx> lstAllPointsF1 = lstFig1ChildFigures[i].Lines.SelectMany(line => line.Steps)
                                                   .SelectMany(step => new[] { step.Point1, step.Point2 })
                                                   .ToList();

               List<CPoint3DEx> lstAllPointsF2 = lstFig2ChildFigures[i].Lines.SelectMany(line => line.Steps)
                                                   .SelectMany(step => new[] { step.Point1, step.Point2 })
                                                   .ToList();

               foreach (var ptF1 in lstAllPointsF1)
               {
                  if (fig1.BaseFigure == enmBaseFigures.SquarenessCalsariaScsAngleWithTwist &&
                      ptF1.ParentStep.ParentLine.LineType == enmLineType.SecondLine)
                  {
                     // For SecondLine points of this base figure, the points are matched on Z
                     // alone and the deviation is taken in Height.X, giving direction X.
                     var ptF2 = lstAllPointsF2.Find(pt => pt.Z == ptF1.Z);
                     if (ptF2 != null)
                     {
                        var deviation = Math.Abs(ptF2.Height.X - ptF1.Height.X);
                        if (deviation > dblMaxDeviationManualAsessment)
                        {
                           dblMaxDeviationManualAsessment = deviation;
                           ptMaxDeviationPointF1 = ptF1;
                           ptMaxDeviationPointF2 = ptF2;
                           enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.X;
                        }
                     }
                  }
                  else
                  {
                     // Every other point is matched on X and Y, and the Height.Z difference is
                     // compared, as in the plain-figure branch.
                     var ptF2 = lstAllPointsF2.Find(pt => pt.X == ptF1.X &&
                                                          pt.Y == ptF1.Y);
                     if (ptF2 != null)
                     {
                        var deviation = Math.Abs(ptF2.Height.Z - ptF1.Height.Z);
                        if (deviation > dblMaxDeviationManualAsessment)
                        {
                           dblMaxDeviationManualAsessment = deviation;
                           ptMaxDeviationPointF1 = ptF1;
                           ptMaxDeviationPointF2 = ptF2;
                           enmManualFitMaxDeviationDirection = enmMaxDeviationDirection.Z;
                        }
                     }
                  }
               }
            }
         }
         #endregion
      }

      /// <summary>
      /// Default for derived figures that have no own end-point assessment; it returns the helper's
      /// maximum error.
      /// </summary>
      public virtual double GetEndPointValue()
      {
         return FigureHelper.GetMaxError();
      }
      /// <summary>
      /// Same default as GetEndPointValue; derived figures can override either one separately.
      /// </summary>
      public virtual double GetLinearRegressionValue()
      {
         return FigureHelper.GetMaxError();
      }

      /// <summary>
      /// Figures without an own inclination return null here, which makes GetCompoundInclination
      /// return null unless values are passed in.
      /// </summary>
      public virtual double? GetInclinationX()
      {
         return null;
      }

      public virtual double? GetInclinationY()
      {
         return null;
      }

      /// <summary>
      /// Uses the figure's own inclinations for both axes.
      /// </summary>
      public double? GetCompoundInclination()
      {
         return GetCompoundInclination(null, null);
      }

      /// <summary>
      /// Each axis takes the passed value if present. Otherwise it takes the figure's inclination,
      /// which for a section figure is reduced by that of the reference section among its siblings.
      /// </summary>
      public double? GetCompoundInclination(double? dblInclX, double? dblInclY)
      {
         double? dblSectionInclX = 0, dblSectionInclY = 0;

         if (this.IsChildFigure)
         {
            // The reference can be this figure itself, and its correction then cancels its own
            // value to zero. A missing reference, or a null inclination on it, counts as 0.
            CFigure refFigure = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure);
            if (refFigure != null)
            {
               dblSectionInclX = refFigure.GetInclinationX();
               if (!dblSectionInclX.HasValue)
                  dblSectionInclX = 0;

               dblSectionInclY = refFigure.GetInclinationY();
               if (!dblSectionInclY.HasValue)
                  dblSectionInclY = 0;
            }
         }
         // A passed value is used as given, without the reference correction. For example, an own
         // X of 0.30 and a reference X of 0.10 give 0.20; a null own value stays null through the
         // lifted subtraction.
         double? inclX = dblInclX.HasValue ? dblInclX : GetInclinationX() - dblSectionInclX;
         double? inclY = dblInclY.HasValue ? dblInclY : GetInclinationY() - dblSectionInclY;
         // A quarter circle of 90 degrees, converted through AngleUnit.Degree, is handed to the
         // compound calculation.
         var inConvertedQuarterCircle = AngleUnit.Degree.ConvertFrom(90);

         // Both axes need a value; if either is null, no compound inclination is returned.
         if (inclX.HasValue && inclY.HasValue)
            return CMts.CalculateCompoundInclination((double)inclX, (double)inclY, inConvertedQuarterCircle);

         else return null;
      }

      /// <summary>
      /// Method to align all point in a list of lines to match the desired fit method (best fit or three 
      /// point fit) depending on the minimised algorithm, set via the parameter assessmentMethod.
      /// </summary>
      /// <param name="lstLines">List of lines to be aligned.</param>
      /// <param name="assessmentMethod">Assessment method that defines the value to be minimised.</param>
      protected void AlignLines(List<CLine> lstLines, enmAssessmentMethod assessmentMethod)
      {
         // Passes null as the third argument of the full overload.
         AlignLines(lstLines, assessmentMethod, null);
      }

      #endregion Methods
   }
}
