/*
 * Builds 3D labels, 2D outlines and deep copies of a measurement figure. For the 3D view it adds
 * WPF text labels for the first two guideway lines. For 2D drawings it builds a GDI+ outline
 * polygon of the figure's point extent in a chosen coordinate plane, and draws offset arrow lines.
 * Both 2D helpers share one origin shift, taken from the smallest bounds location among sibling
 * child figures (or the figure itself) and capped at zero, before scaling by a factor and adding a
 * margin. Clone creates a new figure through the Create factory, copies settings field by field,
 * clones or shares lines by figure type, and clones child figures recursively in order. It then
 * rebuilds assessments, connection measurements and devices, and recomputes geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using HelixToolkit.Wpf;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using drawing = System.Drawing;
using Point3D = System.Windows.Media.Media3D.Point3D;
using System.Drawing.Drawing2D;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
        // Draw the names L1 and L2 besides the points
        private void DrawFigureNameGuideway(ModelVisual3D mvFigure)
        {
            CLine lnLine1;
            CLine lnLine2;

            // Takes the first line typed ReferenceLine or SecondReferenceLine as L1; if the figure
            // has no such line, no L1 label is added.
            lnLine1 = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.ReferenceLine || ln.LineType == enmLineType.SecondReferenceLine);
            if (lnLine1 != null)
            {
                TextVisual3D tv3DLine1ID = new TextVisual3D();
                tv3DLine1ID.Position = new Point3D(lnLine1.LineLocation.X, lnLine1.LineLocation.Y, lnLine1.LineLocation.Z);
                Point3D pt3DLine1IDOld = tv3DLine1ID.Position;
                // The suffix appears only when the line is both compared and marked for renaming,
                // e.g. a second-figure line gives "L1 (2)", any other gives "L1 (1)"; otherwise
                // the text is just "L1".
                tv3DLine1ID.Text = "L1" + (lnLine1.IsCompared && lnLine1.RenameLine ? lnLine1.IsSecondFigureLine ? " (2)" : " (1)" : "");
                // Default orientation: text runs along +X and stands up along +Z; the guideway
                // cases below override one or both vectors.
                tv3DLine1ID.TextDirection = new Vector3D(1, 0, 0);
                tv3DLine1ID.UpDirection = new Vector3D(0, 0, 1);
                // For this figure, the name is not drawn at the same point as the line position, so it is necessary to uses different parameters
                if (this.BaseFigure == enmBaseFigures.GuidewayVerticalInclX)
                {
                    // When the absolute inclination direction is PosY the text runs along -Y,
                    // otherwise along -X; the up direction stays +Z.
                    tv3DLine1ID.TextDirection = InclinationDirection.Abs() == enmMeasurementDirection.PosY ? new Vector3D(0, -1, 0) : new Vector3D(-1, 0, 0);
                }
                else if (this.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
                {
                    tv3DLine1ID.TextDirection = InclinationDirection.Abs() == enmMeasurementDirection.PosY ? new Vector3D(0, -1, 0) : new Vector3D(-1, 0, 0);
                }
                else if (this.BaseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
                {
                    // For one-above-other guideways the label lies flat: it reads along -X with +Y
                    // as its up direction.
                    tv3DLine1ID.TextDirection = new Vector3D(-1, 0, 0);
                    tv3DLine1ID.UpDirection = new Vector3D(0, 1, 0);
                }
                // No background brush, so only the light gray glyphs are rendered over the model.
                tv3DLine1ID.Foreground = System.Windows.Media.Brushes.LightGray;
                tv3DLine1ID.Background = null;
                tv3DLine1ID.FontFamily = new System.Windows.Media.FontFamily("Arial");
                tv3DLine1ID.HorizontalAlignment = HorizontalAlignment.Left;
                tv3DLine1ID.VerticalAlignment = VerticalAlignment.Bottom;
                // Text height is 15 % of the mean of the three figure dimensions, e.g. length
                // 1000, width 500, height 300 give a mean of 600 and a height of 90.
                tv3DLine1ID.Height = ((this.FigureSize.Length + this.FigureSize.Width + this.FigureSize.Height) / 3.0) * 0.15;
                RotateTransform3D rotationTwist = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), this.RotationAngle), this.ObjectLocation.ToPoint3D());
                tv3DLine1ID.Transform = rotationTwist;
                TranslateTransform3D translation = new TranslateTransform3D(new Vector3D(pt3DLine1IDOld.X - tv3DLine1ID.Position.X, pt3DLine1IDOld.Y - tv3DLine1ID.Position.Y, pt3DLine1IDOld.Z - tv3DLine1ID.Position.Z));
                tv3DLine1ID.Transform = translation;
                mvFigure.Children.Add(tv3DLine1ID);
            }

            // Same procedure as L1, for the first line typed SecondLine or SecondTransversalLine;
            // no label when none exists.
            lnLine2 = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondLine || ln.LineType == enmLineType.SecondTransversalLine);
            if (lnLine2 != null)
            {
                TextVisual3D tv3DLine2ID = new TextVisual3D();
                tv3DLine2ID.Position = new Point3D(lnLine2.LineLocation.X, lnLine2.LineLocation.Y, lnLine2.LineLocation.Z);
                Point3D pt3DLine2IDOld = tv3DLine2ID.Position;
                tv3DLine2ID.Text = "L2" + (lnLine2.IsCompared && lnLine2.RenameLine ? lnLine2.IsSecondFigureLine ? " (2)" : " (1)" : "");
                tv3DLine2ID.TextDirection = new Vector3D(1, 0, 0);
                tv3DLine2ID.UpDirection = new Vector3D(0, 0, 1);
                // Orientation rules match the L1 label so both names read the same way in each
                // guideway layout.
                if (this.BaseFigure == enmBaseFigures.GuidewayVerticalInclX)
                {
                    tv3DLine2ID.TextDirection = InclinationDirection.Abs() == enmMeasurementDirection.PosY ? new Vector3D(0, -1, 0) : new Vector3D(-1, 0, 0);
                }
                else if (this.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
                {
                    tv3DLine2ID.TextDirection = InclinationDirection.Abs() == enmMeasurementDirection.PosY ? new Vector3D(0, -1, 0) : new Vector3D(-1, 0, 0);
                }
                else if (this.BaseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
                {
                    tv3DLine2ID.TextDirection = new Vector3D(-1, 0, 0);
                    tv3DLine2ID.UpDirection = new Vector3D(0, 1, 0);
                }
                tv3DLine2ID.Foreground = System.Windows.Media.Brushes.LightGray;
                tv3DLine2ID.Background = null;
                tv3DLine2ID.FontFamily = new System.Windows.Media.FontFamily("Arial");
                tv3DLine2ID.HorizontalAlignment = HorizontalAlignment.Left;
                tv3DLine2ID.VerticalAlignment = VerticalAlignment.Bottom;
                tv3DLine2ID.Height = ((this.FigureSize.Length + this.FigureSize.Width + this.FigureSize.Height) / 3.0) * 0.15;
                RotateTransform3D rotationTwist = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), this.RotationAngle), this.ObjectLocation.ToPoint3D());
                tv3DLine2ID.Transform = rotationTwist;
                TranslateTransform3D translation = new TranslateTransform3D(new Vector3D(pt3DLine2IDOld.X - tv3DLine2ID.Position.X, pt3DLine2IDOld.Y - tv3DLine2ID.Position.Y, pt3DLine2IDOld.Z - tv3DLine2ID.Position.Z));
                tv3DLine2ID.Transform = translation;
                mvFigure.Children.Add(tv3DLine2ID);
            }
        }



        /// <summary>
        /// Returns a four-corner rectangle enclosing all of the figure's points projected onto the
        /// requested plane, scaled and offset into drawing coordinates.
        /// </summary>
        public virtual GraphicsPath GetGraphicPath(double dblScaleFactor, System.Windows.Forms.Padding margin, enmCoordinatePlain coordinatePlain)
        {
            GraphicsPath gpPath = new GraphicsPath();
            // The extents come from every point of the figure; an empty list makes Min throw
            // InvalidOperationException.
            List<CPoint3DEx> lstPoints = this.GetAllPoints();
            double dblMinXPos = lstPoints.Min(pt => pt.X);
            double dblMaxXPos = lstPoints.Max(pt => pt.X);
            double dblMinYPos = lstPoints.Min(pt => pt.Y);
            double dblMaxYPos = lstPoints.Max(pt => pt.Y);
            double dblMinZPos = lstPoints.Min(pt => pt.Z);
            double dblMaxZPos = lstPoints.Max(pt => pt.Z);
            // For a child figure the shift is the smallest X bounds location among all siblings,
            // so siblings share one origin; the value is capped at 0, so only negative locations
            // shift the drawing, e.g. -50 gives -50 while 20 gives 0.
            double dblXPos = this.IsChildFigure ? Math.Min(this.ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(this.FigureBounds.Location.X, 0);
            double dblYPos = this.IsChildFigure ? Math.Min(this.ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(this.FigureBounds.Location.Y, 0);
            PointF ptfXY1 = new PointF(0, 0);
            PointF ptfXY2 = new PointF(0, 0);
            PointF ptfXY3 = new PointF(0, 0);
            PointF ptfXY4 = new PointF(0, 0);
            // Make sure the shape is not a single point
            if (dblMinXPos == dblMaxXPos)
            {
                dblMinXPos -= 0.001;
                dblMaxXPos += 0.001;
            }
            if (dblMinYPos == dblMaxYPos)
            {
                dblMinYPos -= 0.001;
                dblMaxYPos += 0.001;
            }

            // An enum value not handled below leaves all four corners at (0,0).
            switch (coordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    // Corners go min-min, max-min, max-max, min-max so the polygon traces the
                    // rectangle in order; e.g. min X 10, shift -50, scale 2, left margin 5 gives
                    // (10 + 50) * 2 + 5 = 125.
                    ptfXY1 = new PointF((float)(dblMinXPos - dblXPos), (float)(dblMinYPos - dblYPos));
                    ptfXY1.X *= (float)dblScaleFactor;
                    ptfXY1.Y *= (float)dblScaleFactor;
                    ptfXY1.X += margin.Left;
                    // The left margin is added to X while the top margin is subtracted from Y,
                    // applied after scaling so margins stay in drawing units.
                    ptfXY1.Y -= margin.Top;
                    ptfXY2 = new PointF((float)(dblMaxXPos - dblXPos), (float)(dblMinYPos - dblYPos));
                    ptfXY2.X *= (float)dblScaleFactor;
                    ptfXY2.Y *= (float)dblScaleFactor;
                    ptfXY2.X += margin.Left;
                    ptfXY2.Y -= margin.Top;
                    ptfXY3 = new PointF((float)(dblMaxXPos - dblXPos), (float)(dblMaxYPos - dblYPos));
                    ptfXY3.X *= (float)dblScaleFactor;
                    ptfXY3.Y *= (float)dblScaleFactor;
                    ptfXY3.X += margin.Left;
                    ptfXY3.Y -= margin.Top;
                    ptfXY4 = new PointF((float)(dblMinXPos - dblXPos), (float)(dblMaxYPos - dblYPos));
                    ptfXY4.X *= (float)dblScaleFactor;
                    ptfXY4.Y *= (float)dblScaleFactor;
                    ptfXY4.X += margin.Left;
                    ptfXY4.Y -= margin.Top;
                    break;
                case enmCoordinatePlain.XZ:
                    // In the XZ plane the horizontal axis is X combined with the X shift, and the
                    // vertical axis is Z with no shift.
                    ptfXY1 = new PointF((float)(dblMinXPos + dblXPos), (float)(dblMinZPos));
                    ptfXY1.X *= (float)dblScaleFactor;
                    ptfXY1.Y *= (float)dblScaleFactor;
                    ptfXY1.X += margin.Left;
                    ptfXY1.Y -= margin.Top;
                    ptfXY2 = new PointF((float)(dblMaxXPos + dblXPos), (float)(dblMinZPos));
                    ptfXY2.X *= (float)dblScaleFactor;
                    ptfXY2.Y *= (float)dblScaleFactor;
                    ptfXY2.X += margin.Left;
                    ptfXY2.Y -= margin.Top;
                    ptfXY3 = new PointF((float)(dblMaxXPos + dblXPos), (float)(dblMaxZPos));
                    ptfXY3.X *= (float)dblScaleFactor;
                    ptfXY3.Y *= (float)dblScaleFactor;
                    ptfXY3.X += margin.Left;
                    ptfXY3.Y -= margin.Top;
                    ptfXY4 = new PointF((float)(dblMinXPos + dblXPos), (float)(dblMaxZPos));
                    ptfXY4.X *= (float)dblScaleFactor;
                    ptfXY4.Y *= (float)dblScaleFactor;
                    ptfXY4.X += margin.Left;
                    ptfXY4.Y -= margin.Top;
                    break;
                case enmCoordinatePlain.YZ:
                    // In the YZ plane Y takes the horizontal axis, combined with the Y shift, and
                    // Z the vertical axis.
                    ptfXY1 = new PointF((float)(dblMinYPos + dblYPos), (float)(dblMinZPos));
                    ptfXY1.X *= (float)dblScaleFactor;
                    ptfXY1.Y *= (float)dblScaleFactor;
                    ptfXY1.X += margin.Left;
                    ptfXY1.Y -= margin.Top;
                    ptfXY2 = new PointF((float)(dblMaxYPos + dblYPos), (float)(dblMinZPos));
                    ptfXY2.X *= (float)dblScaleFactor;
                    ptfXY2.Y *= (float)dblScaleFactor;
                    ptfXY2.X += margin.Left;
                    ptfXY2.Y -= margin.Top;
                    ptfXY3 = new PointF((float)(dblMaxYPos + dblYPos), (float)(dblMaxZPos));
                    ptfXY3.X *= (float)dblScaleFactor;
                    ptfXY3.Y *= (float)dblScaleFactor;
                    ptfXY3.X += margin.Left;
                    ptfXY3.Y -= margin.Top;
                    ptfXY4 = new PointF((float)(dblMinYPos + dblYPos), (float)(dblMaxZPos));
                    ptfXY4.X *= (float)dblScaleFactor;
                    ptfXY4.Y *= (float)dblScaleFactor;
                    ptfXY4.X += margin.Left;
                    ptfXY4.Y -= margin.Top;
                    break;
            }
            // AddPolygon closes the shape, so the last corner connects back to the first.
            gpPath.AddPolygon(new PointF[] { ptfXY1, ptfXY2, ptfXY3, ptfXY4 });
            return gpPath;
        }

        /// <summary>
        /// Does nothing at this level; a derived figure can override it to draw its own coordinate
        /// system lines.
        /// </summary>
        public virtual void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor, System.Windows.Forms.Padding margin)
        {
        }
        

        /// <summary>
        /// Draws an arrow from a point beside ptPoint1 to a point beside ptPoint2, shifted sideways
        /// from the segment by dblOffsetPixels; only X and Y of the points are used.
        /// </summary>
        protected void DrawParallelLine(Graphics g, CPoint3D ptPoint1, CPoint3D ptPoint2, double dblScaleFactor, System.Windows.Forms.Padding margin, double dblOffsetPixels, drawing.Color clr)
        {
            // Same origin shift as in GetGraphicPath, so lines line up with the figure outline.
            double dblXPos = this.IsChildFigure ? Math.Min(this.ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(this.FigureBounds.Location.X, 0);
            double dblYPos = this.IsChildFigure ? Math.Min(this.ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(this.FigureBounds.Location.Y, 0);

            // Distance between the points
            double dblD = Math.Sqrt((ptPoint1.X - ptPoint2.X) * (ptPoint1.X - ptPoint2.X) + (ptPoint1.Y - ptPoint2.Y) * (ptPoint1.Y - ptPoint2.Y));

            // Calculate coordinates of parallel lines points
            float xmp1 = (float)(ptPoint1.X + (dblOffsetPixels * (ptPoint2.Y - ptPoint1.Y) / dblD));
            // The shift vector is the segment direction rotated by 90 degrees and scaled to the
            // offset: (dy, -dx) / d * offset. E.g. points (0,0) and (10,0) with offset 5 give d =
            // 10 and a shift of (0, -5).
            float xmp2 = (float)(ptPoint2.X + (dblOffsetPixels * (ptPoint2.Y - ptPoint1.Y) / dblD));

            // Both ends get the same shift, so the new segment stays parallel and equal in length;
            // coincident points make dblD zero and the results NaN.
            float ymp1 = (float)(ptPoint1.Y + (dblOffsetPixels * (ptPoint1.X - ptPoint2.X) / dblD));
            float ymp2 = (float)(ptPoint2.Y + (dblOffsetPixels * (ptPoint1.X - ptPoint2.X) / dblD));

            // The origin shift is subtracted after the perpendicular offset, so the offset is
            // applied in the points' own units before scaling.
            xmp1 -= (float)dblXPos;
            xmp2 -= (float)dblXPos;

            ymp1 -= (float)dblYPos;
            ymp2 -= (float)dblYPos;

            // The arrow cap is attached to the end, so the arrowhead sits at the ptPoint2 side.
            AdjustableArrowCap adjustableArrowCap = new AdjustableArrowCap(5, 5);
            drawing.Pen pe = new drawing.Pen(clr, 1.5F);
            pe.CustomEndCap = adjustableArrowCap;

            // Scale then add left and top margins, turning figure coordinates into drawing
            // coordinates.
            g.DrawLine(pe, new PointF(xmp1 * (float)dblScaleFactor + margin.Left, ymp1 * (float)dblScaleFactor + margin.Top), new PointF(xmp2 * (float)dblScaleFactor + margin.Left, ymp2 * (float)dblScaleFactor + margin.Top));
        }

        /// <summary>
        /// Clone with no parent measurement, no parent figure and figure-type rules applied.
        /// </summary>
        public CFigure Clone()
        {
            return Clone(null);
        }
        public CFigure Clone(CMeasurement objParentMeasurement)
        {
            return this.Clone(objParentMeasurement, null, false);
        }
        /// <summary>
        /// Creates an independent figure copy; objParentFigure becomes the clone's parent (null for
        /// a top-level figure) and blnIgnoreFigureType forces every line to be cloned rather than
        /// shared.
        /// </summary>
        public CFigure Clone(CMeasurement objParentMeasurement, CFigure objParentFigure, bool blnIgnoreFigureType)
        {
            // The factory receives figure type, inclination, reference line position, guideway
            // type and parent measurement; all other state is copied below.
            CFigure fig = CFigure.Create(this.figureType, this.InclinationDirection, this.referenceLinePosition, this.guideWayType, objParentMeasurement);
            fig.ParentFigure = objParentFigure;
            // The clone gets no ID, so it does not carry the database identity of the original.
            fig.ID = null;
            fig.BaseFigure = this.baseFigure;
            // Location and both sizes are duplicated through their Clone methods rather than
            // assigned directly.
            fig.ObjectLocation = (CPoint3D)this.ptObjectLocation.Clone();
            fig.FigureSize = (CSize3D)this.szFigureSize.Clone();
            fig.ObjectSize = (CSize3D)this.szObjectSize.Clone();
            fig.FigureNumber = this.shtFigureNumber;
            fig.FigureName = this.strFigureName;
            fig.FigureTemplateName = this.strFigureTemplateName;
            fig.IsAbsolute = this.IsAbsolute;
            fig.Description = this.strDescription;
            fig.GuideWayType = this.guideWayType;
            fig.WayOfMeasurement = this.wayOfMeasurement;
            fig.MeasureYaw = this.blnMeasureYaw;
            fig.JigType = this.JigType;
            fig.AxisMeasurementMode = this.AxisMeasurementMode;
            fig.CoordinatePlain = this.CoordinatePlain;
            fig.MeasurementDirection = this.MeasurementDirection;
            fig.InclinationDirection = this.InclinationDirection;
            fig.IsClosingErrorCorrectionOn = this.IsClosingErrorCorrectionOn;
            fig.MeasurementBaseType = this.measurementBaseType;
            // Each measurement base is cloned when present; a null base stays null on the clone.
            fig.MeasurementBases.MeasurementBaseX = this.MeasurementBases.MeasurementBaseX == null ? null : (CMeasurementBase)this.MeasurementBases.MeasurementBaseX.Clone();
            fig.MeasurementBases.MeasurementBaseY = this.MeasurementBases.MeasurementBaseY == null ? null : (CMeasurementBase)this.MeasurementBases.MeasurementBaseY.Clone();
            fig.MeasurementBases.MeasurementBaseD = this.MeasurementBases.MeasurementBaseD == null ? null : (CMeasurementBase)this.MeasurementBases.MeasurementBaseD.Clone();
            fig.bytVersionKey = this.bytVersionKey;
            fig.RotationAngle = this.dblRotationAngle;
            fig.Radius = this.dblRadius;
            fig.StepCountX = this.shtStepCountX;
            fig.StepCountXREF = this.shtStepCountXREF;
            fig.StepDistanceX = this.dblStepDistanceX;
            fig.StepDistanceXREF = this.dblStepDistanceXREF;
            fig.StepDensityX = this.bytStepDensityX;
            fig.StepCountY = this.shtStepCountY;
            fig.StepCountYREF = this.shtStepCountYREF;
            fig.StepDistanceY = this.dblStepDistanceY;
            fig.StepDistanceYREF = this.dblStepDistanceYREF;
            fig.bytStepDensityY = this.bytStepDensityY;
            fig.StepCountZ = this.shtStepCountZ;
            fig.StepCountZREF = this.shtStepCountZREF;
            fig.StepDistanceZ = this.dblStepDistanceZ;
            fig.StepDistanceZREF = this.dblStepDistanceZREF;
            fig.StepDensityZ = this.bytStepDensityZ;
            fig.inclinationDirectionZ = this.inclinationDirectionZ;
            fig.rotationAngleFixed = this.rotationAngleFixed;
            fig.StepCountDiagonal = this.shtStepCountDiagonal;
            fig.StepDistanceDiagonal = this.dblStepDistanceDiagonal;
            fig.NumberOfRotations = this.shtNumberOfRotations;
            fig.rotationDirection = this.rotationDirection;
            fig.StartPosition = this.shtStartPosition;
            fig.Tolerance = this.dblTolerance;
            fig.CanDrawSineFit = this.blnCanDrawSineFit;
            // The margin object is duplicated through its Clone method.
            fig.Margin = (CMargin)this.margin.Clone();
            fig.MeasureLongitudinalLine = this.blnMeasureLongitudinalLine;
            fig.MeasureTwist = this.blnMeasureTwist;
            fig.ShowGridProposal = this.strShowGridProposal;
            fig.UseBesselPoints = this.blnUseBesselPoints;
            fig.ConnectPoints = this.blnConnectPoints;
            fig.MeasureSubfiguresFirst = this.blnMeasureSubfiguresFirst;
            fig.IsConnectionFigure = this.blnIsConnectionFigure;
            fig.DistanceCenteredBetweenSupportPoints = this.dblDistanceCenteredBetweenSupportPoints;
            fig.ObjectLength = this.dblObjectLength;
            fig.ObjectWidth = this.dblObjectWidth;
            fig.ObjectHeight = this.dblObjectHeight;
            fig.ChangeOfLocation = this.ChangeOfLocation;
            fig.TwistSymmetry = this.twistSymmetry;
            fig.TwistSymmetryRadial = this.twistSymmetryRadial;
            fig.ReferenceLinePosition = this.referenceLinePosition;
            fig.ViewMode3D = this.viewMode3D;
            fig.FirstStepReferenceAngles = (CFirstReferenceAngles)this.FirstStepReferenceAngles.Clone();
            fig.IsFirstFigure = this.IsFirstFigure;
            fig.IsLastFigure = this.IsLastFigure;
            fig.IsFocused = this.blnIsFocused;
            // A clone never starts in the measuring state, whatever the original's state.
            fig.IsMeasuring = false;
            fig.IsMeasured = this.blnIsMeasured;
            fig.CanDisableSteps = this.CanDisableSteps;
            fig.IsFrameDeviceNeeded = this.blnIsFrameDeviceNeeded;
            fig.IsAutoArranging = this.blnIsAutoArranging;
            // The layout image is duplicated through Image.Clone when present, otherwise left
            // null.
            fig.LayoutImage = this.imgLayoutImage == null ? null : (System.Drawing.Image)this.imgLayoutImage.Clone();
            // Begin and end times are set to the moment of cloning, not copied from the original.
            fig.DateTimeBegin = DateTime.Now;
            fig.DateTimeEnd = DateTime.Now;
            fig.ScalaXPosition = this.scalaXPosition;
            fig.ScalaYPosition = this.scalaYPosition;
            fig.ScalaZPosition = this.scalaZPosition;
            fig.AssessmentScalaXPosition = this.assessmentScalaXPosition;
            fig.AssessmentScalaYPosition = this.assessmentScalaYPosition;
            fig.AssessmentScalaZPosition = this.assessmentScalaZPosition;
            fig.HasMainScalaPerFigure = this.blnHasMainScalaPerFigure;
            fig.HasAssessmentScalaPerFigure = this.blnHasAssessmentScalaPerFigure;
            fig.DrawPointValues = this.blnDrawPointValues;
            fig.InstrumentAngularError = this.dblInstrumentAngularError;
            fig.InstrumentParalelismError = this.dblInstrumentParalelismError;
            fig.StandardDeviationAngularError = this.dblStandardDeviationAngularError;
            fig.IsStandardDeviationAngularErrorCalculated = this.blnIsStandardDeviationAngularErrorCalculated;
            fig.StandardDeviationParallelismError = this.dblStandardDeviationParallelismError;
            fig.IsStandardDeviationParallelismErrorCalculated = this.blnIsStandardDeviationParallelismErrorCalculated;
            fig.StandardDeviationHeightDifferenceArray = this.arrStandardDeviationHeightDifference;
            fig.IsStandardDeviationHeightDifferenceCalculatedArray = this.arrIsStandardDeviationHeightDifferenceCalculated;
            fig.HeightDifferenceArray = this.arrHeightDifference;
            fig.HeightDifferenceWithoutRefArray = this.arrHeightDifferenceWithoutRef;
            fig.HeightDifferenceOnlyRefArray = this.arrHeightDifferenceOnlyRef;
            fig.AngleType = this.angleType;
            fig.ShowResultWithReference = this.blnShowResultWithReference;
            fig.WithoutRefFigure = this.WithoutRefFigure;
            fig.OnlyRefFigure = this.OnlyRefFigure;
            // Decides per line whether the clone shares the original line object or gets its own
            // copy.
            foreach (CLine ln in this.lstLines)
            {
                // If the parent figure is one of the four SCS angle or measuring beam types, the
                // original line object itself is added to the clone, with its parent figure left
                // unchanged.
                if (!blnIgnoreFigureType && this.IsChildFigure)
                {
                    if (this.ParentFigure.figureType == enmFigureType.AngleCalsariaSCS ||
                        this.ParentFigure.figureType == enmFigureType.AngleCalsariaSCSWithTwist ||
                        this.ParentFigure.figureType == enmFigureType.MeasuringBeam ||
                        this.ParentFigure.figureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                    {
                        fig.Lines.Add(ln);
                        continue;
                    }
                }
                // The same sharing applies when this figure itself is one of those four types;
                // passing blnIgnoreFigureType as true skips both checks.
                if (!blnIgnoreFigureType)
                {
                    if (this.figureType == enmFigureType.AngleCalsariaSCS ||
                        this.figureType == enmFigureType.AngleCalsariaSCSWithTwist ||
                        this.figureType == enmFigureType.MeasuringBeam ||
                        this.figureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                    {
                        fig.Lines.Add(ln);
                        continue;
                    }
                }

                // Every other line is cloned and reparented to the new figure so it refers to the
                // clone, not the original.
                CLine lnLine = (CLine)ln.Clone();
                lnLine.SetParentFigure(fig);
                fig.Lines.Add(lnLine);
            }
            // Children are cloned recursively with the clone as parent and in the original order,
            // which the assessment mapping below depends on.
            foreach (CFigure child in this.lstChildFigures)
            {
                fig.ChildFigures.Add(child.Clone(objParentMeasurement, fig, blnIgnoreFigureType));   // the child figures are take over in the same order
            }

            // Emptied first so the clone holds only the assessments rebuilt here.
            fig.Assessments.Clear();
            foreach (CAssessment a in this.lstAssessments)
            {
                // A new assessment is built from name, type, direction and image, then given line
                // type, figure scope and deviation-only flag, and attached to the clone.
                CAssessment objAssessment = new CAssessment(a.AssessmentName, a.AssessmentType, a.MeasurementDirection, a.Image);
                objAssessment.LineType = a.LineType;
                objAssessment.ApplyToFigure = a.ApplyToFigure;
                objAssessment.OnlyDeviationCalculation = a.OnlyDeviationCalculation;
                objAssessment.ParentFigure = fig;

                // The assessment object of the cloned figure must contain references to the corresponding child figures in the corresponding order
                foreach (CFigure f in a.ChainedFigures)
                {
                    // Each chained figure is located by its index among the original children and
                    // replaced by the clone at that index; figures not found (index -1) or out of
                    // range are skipped.
                    int intFigureIndex = this.lstChildFigures.IndexOf(f);
                    if (intFigureIndex >= 0 && intFigureIndex < fig.ChildFigures.Count)
                    {
                        objAssessment.ChainedFigures.Add(fig.ChildFigures[intFigureIndex]);
                    }
                }
                fig.Assessments.Add(objAssessment);
            }
            // Connection measurements are rebuilt with cloned endpoints and owned by the new
            // figure.
            fig.ConnectionMeasurements.Clear();
            foreach (CConnectionMeasurement cm in this.lstConnectionMeasurements)
            {
                CConnectionMeasurement cmClone = new CConnectionMeasurement(fig, (CPoint3DEx)cm.Point1.Clone(), (CPoint3DEx)cm.Point2.Clone());
                fig.ConnectionMeasurements.Add(cmClone);
            }

            fig.FigureDevices = new CFigureDeviceList();
            // The device list is cloned and its Figure set to the clone so devices refer to the
            // copy.
            fig.FigureDevices = this.lstFigureDevices.Clone();
            fig.FigureDevices.Figure = fig;

            // Complex figures regenerate their structure before sizes and bounds are calculated.
            if (fig.IsComplexFigure)
            {
                fig.CreateFigure();
            }

            // Size, bounds and object size are recalculated in that order before InitializeObject
            // runs.
            fig.CalculateFigureSize();
            fig.CalculateFigureBounds();
            fig.CalculateObjectSize();
            fig.InitializeObject();

            // It is asserted here that the number of lines and the number of steps is equal in the clone and the original
            fig.assessmentMethod = assessmentMethod;
            // Assigned after InitializeObject, so the clone ends with the original's assessment
            // method and mode whatever the preceding calls set.
            fig.assessmentMode = assessmentMode;

            var QueryStepAngl = fig.Lines.SelectMany(ln => ln.Steps).ToList().SelectMany((stp)=>stp.StepAngles).ToList();

            return fig;
        }
    }
}
