/*
 * Lays a figure's measured steps out on an ellipse around ObjectLocation and draws wobble and
 * sine-fit views of their heights in a HelixToolkit scene (mvFigure). DrawSineFit fits a curve to
 * step height against angle and stores the result's third coefficient in fig.SineOffset, which
 * CreateWobble3D later subtracts from every height it draws. DrawSineFit also samples the fitted
 * curve, records whole-step samples in fig.SinePoints and fig.DeviationPoints, and draws the curve
 * and deviation lollipops. CreateWobble3D overwrites each used step's Point2 X/Y in place, so
 * those steps are shared state between the two methods. Dispose releases the coordinate system and
 * clears and nulls the visual containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Calsaria.Support.Maths;


namespace Calsaria.Mts.Measurement
{
    public partial class CFigureDrawer3D
    {
        #region Methods

        #region Wobble3D
        private void CreateWobble3D()
        {
            // Multi-axis step lines are left out here, unlike in DrawSineFit; the remaining steps
            // are flattened in line order.
            List<CLine> lstUsedLines = (from p in fig.Lines where p.LineType != enmLineType.MultiAxisStepLine select p).ToList();
            List<CStep> lstUsedSteps = lstUsedLines.SelectMany(p => p.Steps).ToList();

            // Count − 1 intervals, so the first and last step sit a whole number of rotations
            // apart. Example: 8 steps, 1 rotation gives 360/7 = 51.428571…, rounded to 51.429°
            // before conversion to radians.
            Int32 intSumStep = lstUsedSteps.Count - 1;
            Double dblBle = Math.Round(360d * fig.NumberOfRotations / intSumStep, 3, MidpointRounding.AwayFromZero) * 2d * Math.PI / 360d;

            foreach (CStep stp in lstUsedSteps)
            {
                // The index is found by searching the list, giving the first entry that compares
                // equal to stp with ==.
                Int32 iIndex = lstUsedSteps.FindIndex(p => p == stp);

                // The step distances act as the ellipse's semi-axes. Example: angle 0,
                // StepDistanceX 50, ObjectLocation.X 10 gives X = 60. The step's own end point is
                // rewritten here.
                stp.Point2.X = (Math.Cos(iIndex * dblBle + (fig.StartPosition / 360d * 2d * Math.PI))) * fig.StepDistanceX + fig.ObjectLocation.X;
                stp.Point2.Y = (Math.Sin(iIndex * dblBle + (fig.StartPosition / 360d * 2d * Math.PI))) * fig.StepDistanceY + fig.ObjectLocation.Y;

                DrawLollipop(stp.Point2, Colors.Red, Brushes.LightPink, false);

                BillboardTextVisual3D txtAngle = new BillboardTextVisual3D();
                txtAngle.Position = stp.Point2.ToPoint3D();
                // Label in degrees, rounded to 3 decimals and wrapped by % 360. Example: 45° per
                // step, StartPosition 90, index 3 gives 225°. With one rotation, the last index
                // wraps back to StartPosition.
                txtAngle.Text = (Math.Round(iIndex * dblBle * 360 / (2d * Math.PI) + fig.StartPosition, 3, MidpointRounding.AwayFromZero) % 360).ToString() + "°";
                txtAngle.BorderThickness = new Thickness(0);
                txtAngle.FontSize = 16d;
                txtAngle.DepthOffset = 0.0001d;
                txtAngle.VerticalAlignment = VerticalAlignment.Top;
                txtAngle.Foreground = Brushes.Black;

                mvFigure.Children.Add(txtAngle);
            }

            // dblMax starts at the highest Z and dblMin at the lowest. The loop below pulls dblMax
            // down to the smallest pair average and dblMin up to the largest.
            double dblMax = lstUsedSteps.Max(p => p.Point2.Height.Z);
            double dblMin = lstUsedSteps.Min(p => p.Point2.Height.Z);

            // Runs only when there are at least 3 steps. Otherwise dblMaxWobble stays at lowest −
            // highest Z, which is zero or negative.
            for(int i = 0; i < intSumStep / 2; i++)
            {
                // Integer division gives the partner half a rotation ahead. Example: 9 steps, 1
                // rotation gives offset 8/2/1 = 4, i.e. 4 × 45° = 180°. 17 steps over 2 rotations
                // gives 16/2/2 = 4.
                double dblAvg = (lstUsedSteps[i].Point2.Height.Z + 
                                 lstUsedSteps[i + intSumStep / 2 / fig.NumberOfRotations].Point2.Height.Z) / 2d;

                if (dblAvg < dblMax)
                {
                    dblMax = dblAvg;
                }

                if (dblAvg > dblMin)
                {
                    dblMin = dblAvg;
                }
            }
            
            // Spread between the largest and smallest average of opposite heights.
            dblMaxWobble = dblMin - dblMax;

            InitMinMaxHeights();

            // The figure is handed over after the step points have been moved, so the coordinate
            // system is built from the new positions.
            objCoordinateSystem.Scala.Figure = fig;
            objCoordinateSystem.CreateCoordinateSystem(false);
            objCoordinateSystem.Scala.CreateMainScala();

            // One line per opposite pair, joining angle f to angle f + π. Heights come from each
            // step's end point minus SineOffset, so SineOffset should already be set, as
            // DrawSineFit does.
            for (int f = 0; f < intSumStep / 2; f++)
            {
                LinesVisual3D line = new LinesVisual3D();
                // Names are unique per figure and index, e.g. "3D_line_2_0".
                AttachedProperties.SetName(line,"3D_line_" + fig.FigureNumber + "_" + f);
                line.Color = Colors.Black;
                line.DepthOffset = 0.0001;

                line.Thickness = 3;

                // The Z value is height minus SineOffset, scaled by dblAssessmentFactor and raised
                // to ObjectLocation.Z, so an unscaled height equal to the offset lies in the base
                // plane.
                line.Points.Add(new Point3D(Math.Cos(f * dblBle + (fig.StartPosition / 360d * 2d * Math.PI)) * fig.StepDistanceX + fig.ObjectLocation.X,
                                            Math.Sin(f * dblBle + (fig.StartPosition / 360d * 2d * Math.PI)) * fig.StepDistanceY + fig.ObjectLocation.Y,
                                            (lstUsedSteps[f].Point2.Height.Z - fig.SineOffset) * dblAssessmentFactor + fig.ObjectLocation.Z));

                // Same position shifted by π; its height comes from the partner step, found with
                // the same offset as in the averaging loop.
                line.Points.Add(new Point3D(Math.Cos(f * dblBle + Math.PI + (fig.StartPosition / 360d * 2d * Math.PI)) * fig.StepDistanceX + fig.ObjectLocation.X,
                                            Math.Sin(f * dblBle + Math.PI + (fig.StartPosition / 360d * 2d * Math.PI)) * fig.StepDistanceY + fig.ObjectLocation.Y,
                                            (lstUsedSteps[f + intSumStep / 2 / fig.NumberOfRotations].Point2.Height.Z - fig.SineOffset) * dblAssessmentFactor + fig.ObjectLocation.Z));

                mvFigure.Children.Add(line);
            }

            // Reference ellipse in the base plane (ObjectLocation.Z), drawn in 1° segments.
            LinesVisual3D line2 = new LinesVisual3D();
            AttachedProperties.SetName(line2,"circle_line_" + fig.FigureNumber);
            line2.Color = Colors.Black;
            line2.DepthOffset = 0.0001;

            line2.Thickness = 1;

             // LinesVisual3D joins points in pairs, so each pass adds both ends of one segment,
             // from i − 1° to i.
             for (double i = 2 * Math.PI / 360; i < 2 * Math.PI; i = i + 2 * Math.PI / 360)
            {
                line2.Points.Add(new Point3D(Math.Cos(i - 2 * Math.PI / 360) * fig.StepDistanceX + fig.ObjectLocation.X,
                                            Math.Sin(i - 2 * Math.PI / 360) * fig.StepDistanceY + fig.ObjectLocation.Y, fig.ObjectLocation.Z));

                line2.Points.Add(new Point3D(Math.Cos(i) * fig.StepDistanceX + fig.ObjectLocation.X,
                Math.Sin(i) * fig.StepDistanceY + fig.ObjectLocation.Y, fig.ObjectLocation.Z));
            }

            mvFigure.Children.Add(line2);

            // Fixed oblique view, mirrored in vctCameraDirection.
            fig.CameraDirection = new Vector3D(0.1d, 0.25d, -0.12d);
            vctCameraDirection = fig.CameraDirection;
        }
        #endregion

        #region SineFit
        private void DrawSineFit()
        {
            try
            {
                // Looks straight along +Y, so the curve is seen side-on.
                fig.CameraDirection = new Vector3D(0, 1d, 0);
                vctCameraDirection = fig.CameraDirection;

                // All lines are used here, including multi-axis step lines.
                List<CStep> lstUsedSteps = fig.Lines.SelectMany(p => p.Steps).ToList();

                Point3D p2;

                p2 = new Point3D();
                List<double> lstRad = new List<double>();
                List<double> lstHeights = new List<double>();
                double dblPivot = 0;
                // Samples of the drawn curve per step.
                double dblMultiplier = 10d;
                // Degrees per step, in radians. Example: one rotation over 8 steps
                // gives 45° per step.
                double dblF = (360d * fig.NumberOfRotations / lstUsedSteps.Count) * 2d * Math.PI / 360d;

                for (int i = 0; i < lstUsedSteps.Count; i++)
                {
                    // Angles are wrapped into [0, 2π). Example: StartPosition 270 and 2 × 45°
                    // gives 360°, which becomes 0.
                    lstRad.Add(((i * dblF) + ((fig.StartPosition * 2 * Math.PI) / 360d)) % (2 * Math.PI));

                    // When the fit cannot be drawn, every height is zero and the fit still runs on
                    // them.
                    if (blnCanDrawSineFit)
                    {
                        // Each step contributes its start height; the closing sample below adds
                        // the last step's end height, giving Count + 1 samples.
                        lstHeights.Add(lstUsedSteps[i].Point1.Height.Z);
                    }
                    else
                    {
                        lstHeights.Add(0d);
                    }
                }

                // The closing angle is 2π plus the start, wrapped, i.e. the start angle again.
                lstRad.Add(((2 * Math.PI) + ((fig.StartPosition * 2 * Math.PI) / 360d)) % (2 * Math.PI));

                if (blnCanDrawSineFit)
                {
                    lstHeights.Add(lstUsedSteps.Last().Point2.Height.Z);
                }
                else
                {
                    lstHeights.Add(0d);
                }

                Fitlin fit = new Fitlin(lstRad.ToArray(), lstHeights.ToArray(), null, Fitlin.SinToApproximate);

                fit.Fit();

                // Stored both on the figure and in the field; CreateWobble3D reads fig.SineOffset.
                fig.SineOffset = dblSineOffset = fit.A[2];

                dblPivot = 0d;

                List<CPoint3DEx> lstSinePoints = new List<CPoint3DEx>();
                List<Double> lstRadians = new List<double>();
                double dblIncrement = fig.NumberOfRotations * 360;
                // Example: 1 rotation and 8 steps on the first line give 360/8/10 = 4.5° per
                // sample, so d runs 0, 4.5 … 360.
                double dblIncrementPerPoint = fig.NumberOfRotations * 360d / Convert.ToDouble(fig.FirstLine.StepCount) / dblMultiplier;

                #region Sinus Kurve zeichnen
                for (double d = 0; d <= dblIncrement; d += dblIncrementPerPoint)
                {
                    double dblRadians = (d + fig.StartPosition) * 2d * Math.PI / 360d;

                    CPoint3DEx sinePoint = new CPoint3DEx(dblPivot, 0, 0);
                    // The offset is removed so the drawn curve is centred on zero height.
                    sinePoint.Height = new CPoint3D(0, 0, (fit.CalculatePoint(dblRadians) - dblSineOffset));

                    lstSinePoints.Add(sinePoint);

                    // True every tenth sample, at whole pivots, i.e. one sample per step boundary.
                    if (dblPivot % 1d == 0d)
                    {
                         lstRadians.Add(dblRadians);

                        fig.SinePoints.Add(sinePoint);
                    }

                    dblPivot += 1d / dblMultiplier;
                    // Rounding stops drift from repeated 0.1 sums (0.1 + 0.1 + 0.1 =
                    // 0.30000000000000004), which would let the whole-number test miss.
                    dblPivot = Math.Round(dblPivot, 2, MidpointRounding.AwayFromZero);
                }
                #endregion

                #region Abweichung der Messpunkte zur Sinus Kurve ausrechnen
                // Clones keep the sine points' X positions; only the heights are replaced below.
                lstDeviationPoints = fig.SinePoints.Select(p => (CPoint3DEx)p.Clone()).ToList();

                for (Int32 i = 0; i < fig.SinePoints.Count - 1; i++)
                {
                    // Z ends as measured − (fit − offset) − offset, i.e. measured minus the full
                    // fitted value.
                    lstDeviationPoints[i].Height = lstUsedSteps[i].Point1.Height - fig.SinePoints[i].Height;
                    lstDeviationPoints[i].Height.Z -= dblSineOffset;
                }

                // The last whole-pivot sample pairs with the end point of the last step. Example:
                // 8 steps give 9 sine points, and index 9 − 2 = 7.
                lstDeviationPoints.Last().Height = lstUsedSteps[lstDeviationPoints.Count - 2].Point2.Height - fig.SinePoints.Last().Height;
                lstDeviationPoints.Last().Height.Z -= dblSineOffset;

                fig.DeviationPoints.AddRange(lstDeviationPoints);
                #endregion


                // Runs only after the deviation points have been added to the figure.
                InitMinMax();

                #region Zeichne Sinus-Kurve
                LinesVisual3D sineLine = new LinesVisual3D();
                AttachedProperties.SetName(sineLine, "sine_fit_line");
                sineLine.Color = Colors.Orange;
                sineLine.Thickness = 6;
                sineLine.DepthOffset = 0.001;

                dblPivot = 0;
                
                foreach(CPoint3DEx p in lstSinePoints)
                {
                    p2 = p.ToPoint3D(dblAssessmentFactor, enmMeasurementDirection.Z);
                    sineLine.Points.Add(p2);

                    // Every point after the first is added twice, so the list reads p0, p1, p1,
                    // p2, p2 … and each consecutive pair joins neighbours.
                    if (p != lstSinePoints.First())
                    {
                        sineLine.Points.Add(p2);
                    }

                    if (dblPivot % 1d == 0d)
                    {
                        // Value labels are children of the sine line, so they appear only when the
                        // line itself is added.
                        sineLine.Children.Add(DrawPointValue(p, p2, enmMeasurementDirection.Z));
                    }

                    dblPivot += 1d / dblMultiplier;
                    dblPivot = Math.Round(dblPivot, 2, MidpointRounding.AwayFromZero);
                }

                // The fit, SineOffset and deviation points are computed even when the curve is not
                // shown.
                if (ShowSineFit && blnCanDrawSineFit)
                {
                    mvFigure.Children.Add(sineLine);
                }

                for (Int32 i = 0; i < fig.SinePoints.Count - 1; i++)
                {
                    if (blnShowWobble)
                    {
                        // Every deviation point but the last is drawn here; the last is drawn just
                        // after the loop.
                        DrawLollipop(lstDeviationPoints[i], Colors.Black, Brushes.DarkGoldenrod, true);
                    }
                }

                if (blnShowWobble)
                {
                    DrawLollipop(lstDeviationPoints.Last(), Colors.Black, Brushes.DarkGoldenrod, true);
                }
                #endregion

                objCoordinateSystem.Scala.Figure = fig;
                objCoordinateSystem.CreateCoordinateSystem(false);
                objCoordinateSystem.Scala.CreateMainScala();
            }
            catch (Exception ex)
            {
                // Errors are traced and not rethrown; values set before the failure, such as
                // SineOffset, stay in place.
                ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, err);
            }
        }
        #endregion

        #region Mouse Events
        /// <summary>
        /// Hides the clicked 3D container instead of removing it.
        /// </summary>
        private void ce_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ((ContainerUIElement3D)sender).Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Each field is released only if set and then nulled, so a second call skips them all.
        /// </summary>
        public void Dispose()
        {
            if (objCoordinateSystem != null)
            {
                objCoordinateSystem.Dispose();
                objCoordinateSystem = null;
            }

            if (lvFallingLines != null)
            {
                lvFallingLines.Points.Clear();
                lvFallingLines = null;
            }

            if (mvAlignmentHelpElements != null)
            {
                mvAlignmentHelpElements.Children.Clear();
                mvAlignmentHelpElements = null;
            }

            if (mvFigure != null)
            {
                mvFigure.Children.Clear();
                mvFigure = null;
            }

            if (mvFigureObject != null)
            {
                mvFigureObject.Children.Clear();
                mvFigureObject = null;
            }

            if (lvFigureFramework != null)
            {
                lvFigureFramework.Points.Clear();
                lvFigureFramework.Children.Clear();

                lvFigureFramework = null;
            }

            GC.Collect();
        }
        #endregion

        #endregion
    }
}
