/*
 * Builds Helix/WPF 3D visuals for special figure views: pipes overlaid on the current figure, a
 * combined pitch-and-roll line twist with optional yaw lines, a rolled-out wobble figure and a
 * flat polar wobble plot. Each method works on the shared fig and adds visuals to mvFigure. Most
 * of them also set view flags and the coordinate system before passing the finished figure to
 * CreateFigure. CreatePitchAndRollLineTwist calls MovePitchLineToCenter and then CreateYawLine,
 * and its first pass must finish before the yaw pass begins, because the yaw copies are taken from
 * pitch lines that the first pass has already moved and lifted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Linq;
using HelixToolkit.Wpf;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    public partial class CFigureDrawer3D
    {
        #region Public Functions

        /// <summary>
        /// Each key is a comma-separated record of 13 fields: assessment method, view mode, figure
        /// type, step length, diameter, theta divisions, rotation axis X/Y/Z, angle, and rotation
        /// center X/Y/Z. The value is the pipe's start point. Matching entries become pink pipes in
        /// mvFigure, which is not cleared first, so repeated calls add more pipes. Any failure is
        /// traced and shown, and pipes added before the failing entry stay.
        /// </summary>
        public void DrawImportedPipes(List<KeyValuePair<string, Point3D>> lstImportedPipes, enmFigureType ImportedFigureType)
        {
            try
            {
                for (int i = 0; i < lstImportedPipes.Count; i++)
                {
                    string[] strSplit = lstImportedPipes[i].Key.Split(',');

                    string strAssessmentMethod = strSplit.First();

                    enmAssessmentMethod objAssessmentMethod = enmAssessmentMethod.Absolute;

                    Enum.TryParse(strAssessmentMethod, out objAssessmentMethod);

                    // A record is drawn only if its assessment method, view mode and figure type
                    // all match, and WorkPlate records are always skipped.
                    if (objAssessmentMethod == fig.AssessmentMethod)
                    {
                        enmViewMode3D enmMode = enmViewMode3D.Unknown;

                        Enum.TryParse(strSplit[1], out enmMode);

                        if (fig.ViewMode3D == enmMode)
                        {
                            string strFigureType = strSplit[2];
                            enmFigureType enmType;

                            enmType = enmFigureType.Line;
                            Enum.TryParse(strFigureType, out enmType);

                            if (enmType == ImportedFigureType && enmType != enmFigureType.WorkPlate)
                            {
                                // Decimal fields are parsed with the invariant culture, so they
                                // must use '.' as the separator. A record with fewer than 13
                                // fields throws and ends the whole loop in the catch.
                                double dblStepLengthTemp = Convert.ToDouble(strSplit[3], CultureInfo.InvariantCulture);
                                double dblPipeDiameterTemp = Convert.ToDouble(strSplit[4], CultureInfo.InvariantCulture);
                                int intThetaDivTemp = Convert.ToInt32(strSplit[5]);

                                // Rotations Transform
                                double dblX = Convert.ToDouble(strSplit[6], CultureInfo.InvariantCulture);
                                double dblY = Convert.ToDouble(strSplit[7], CultureInfo.InvariantCulture);
                                double dblZ = Convert.ToDouble(strSplit[8], CultureInfo.InvariantCulture);

                                double dblAngle = Convert.ToDouble(strSplit[9], CultureInfo.InvariantCulture);

                                double dblCenterX = Convert.ToDouble(strSplit[10], CultureInfo.InvariantCulture);
                                double dblCenterY = Convert.ToDouble(strSplit[11], CultureInfo.InvariantCulture);
                                double dblCenterZ = Convert.ToDouble(strSplit[12], CultureInfo.InvariantCulture);

                                Point3D centerPoint = new Point3D(dblCenterX, dblCenterY, dblCenterZ);

                                // AxisAngleRotation3D takes its angle in degrees and turns about
                                // the given axis through centerPoint rather than through the
                                // origin.
                                RotateTransform3D rotTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(dblX, dblY, dblZ), dblAngle), centerPoint);

                                Point3D pt3D = lstImportedPipes[i].Value;

                                PipeVisual3D pipe = new PipeVisual3D();
                                pipe.Point1 = new Point3D(pt3D.X, pt3D.Y, pt3D.Z);
                                // The pipe starts upright along +Z before the rotation is applied.
                                // For example, a start of (10,5,0) with step length 20 ends at
                                // (10,5,20).
                                pipe.Point2 = new Point3D(pt3D.X, pt3D.Y, pt3D.Z + dblStepLengthTemp);
                                pipe.Diameter = dblPipeDiameterTemp;
                                pipe.ThetaDiv = intThetaDivTemp;
                                pipe.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Pink));
                                pipe.BackMaterial = new DiffuseMaterial(new SolidColorBrush(Colors.Pink));
                                pipe.Transform = rotTransform;

                                mvFigure.Children.Add(pipe);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments objError = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objError);
                CException.ShowException(objError);
            }
        }

        public ModelVisual3D CreatePitchAndRollLineTwist()
        {
            // The previous model is cleared so that only the twist figure is shown.
            mvFigure.Children.Clear();

            // fig is reassigned to the result of Clone, and every change below (moving, retyping,
            // removing lines) is made on that result.
            fig = fig.Clone();

            // Pass 0 handles the first figure's pitch, roll and multi-axis lines. Pass 1 handles
            // the second figure's lines and runs only if some line has IsSecondFigureLine set.
            for (int intIterator = 0; intIterator <= 1; intIterator++)
            {
                if (intIterator == 1)
                {
                    if (fig.Lines.Find(p => p.IsSecondFigureLine) == null)
                        break;
                }

                CLine lnPitch = null;

                if (intIterator == 0)
                    lnPitch = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.PitchLine);
                else
                    lnPitch = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondPitchLine);

                {
                    // The pitch line for the pass is required, and a missing one throws here.
                    lnPitch.LastStep.IsVisible = true;

                    MovePitchLineToCenter(lnPitch);

                    lnPitch.ToAbsolute(true);

                    // Absolute assessment keeps the absolute coordinates. Any other method also
                    // converts the pitch line to end-point form.
                    if (fig.AssessmentMethod != enmAssessmentMethod.Absolute)
                        lnPitch.ToEndPoint();

                    CLine lnRoll = null;

                    if (intIterator == 0)
                        lnRoll = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.RollLine);
                    else
                        lnRoll = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondRollLine);

                    // The measured roll line is dropped, and the multi-axis lines retyped below
                    // take its place as roll lines.
                    fig.Lines.Remove(lnRoll);

                    fig.TwistSymmetry = enmTwistSymmetry.Center;

                    List<CLine> lstMultiAxisPart = new List<CLine>();

                    if (intIterator == 0)
                    {
                        lstMultiAxisPart = fig.Lines.FindAll(l => l.LineType == enmLineType.MultiAxisStepLine);
                        // This Select changes the lines that are still in fig.Lines: they become
                        // visible, take the roll line type and are made absolute.
                        lstMultiAxisPart = lstMultiAxisPart.Select(ln =>
                        {
                            ln.IsVisible = true;
                            ln.LineType = enmLineType.RollLine;
                            ln.ToAbsolute(true);
                            return ln;
                        }).ToList();
                    }
                    else
                    {
                        lstMultiAxisPart = fig.Lines.FindAll(l => l.LineType == enmLineType.SecondMultiAxisLine);
                        lstMultiAxisPart = lstMultiAxisPart.Select(ln =>
                        {
                            ln.IsVisible = true;
                            ln.LineType = enmLineType.SecondRollLine;
                            ln.ToAbsolute(true);
                            return ln;
                        }).ToList();

                    }


                    // The twist lines are shifted in X by half the pitch step distance so they sit
                    // between pitch steps. With StepDistance 100, the line location, step
                    // locations and both points all move by +50.
                    foreach (CLine lnTwist in lstMultiAxisPart)
                    {
                        lnTwist.LineLocation.X += lnPitch.StepDistance / 2;
                        foreach (CStep stp in lnTwist.Steps)
                        {
                            stp.StepLocation.X += lnPitch.StepDistance / 2;
                            stp.Point1.X += lnPitch.StepDistance / 2;
                            stp.Point2.X += lnPitch.StepDistance / 2;
                        }
                    }

                    // One height difference, taken from the first twist line, is used for every
                    // twist line. First() throws if the figure has no multi-axis lines for this
                    // pass.
                    CPoint3D objDifferenceToSubtract = lstMultiAxisPart.First().GetLastFirstPointHeightDifference();

                    foreach (CLine lnTwist in lstMultiAxisPart)
                    {
                        // Only non-absolute assessment pans the twist lines by that difference
                        // before they are lifted onto the pitch line.
                        if (fig.AssessmentMethod != enmAssessmentMethod.Absolute)
                            lnTwist.PanLine(objDifferenceToSubtract);

                        fig.LiftTwistLine(lnPitch, lnTwist);

                    }
                }
            }

            // Lifting runs after both passes, so the first and second figures are lifted together
            // in Z.
            fig.LiftFigure(enmMeasurementDirection.Z);

            for (int intIterator = 0; intIterator <= 1; intIterator++)
            {
                if (intIterator == 1)
                {
                    if (fig.Lines.Find(p => p.IsSecondFigureLine) == null)
                        break;
                }

                // CreateYawLine adds a yaw line only when MeasureYaw is set, so the lookup below
                // can return null.
                fig = CreateYawLine(fig, intIterator);

                CLine lnYaw = null;

                if (intIterator == 0)
                    lnYaw = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.YawLine);
                else
                    lnYaw = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondYawLine);

                if (lnYaw != null)
                {
                    lnYaw.ToAbsolute(true);
                    lnYaw.ToEndPoint();
                    lnYaw.LiftLine();

                    // The yaw line is hidden for Absolute assessment and shown otherwise.
                    lnYaw.IsVisible = !(fig.AssessmentMethod == enmAssessmentMethod.Absolute);
                }
            }


            // The scale factor is set before CalculateSizeAndBounds so the computed bounds use it.
            fig.ScaleFactorMultiplicator = 2;

            fig.CalculateSizeAndBounds();

            InitMinMax();

            // All axis scales are turned off, and only the main scale is created below.
            fig.ScalaZPosition = enmScalaPosition.None;
            fig.AssessmentScalaZPosition = enmScalaPosition.None;

            objCoordinateSystem.CreateCoordinateSystem(false);

            objCoordinateSystem.Scala.CreateMainScala();

            blnDrawFallingLines = false;

            blnDrawPointValues = false;

            blnZoom = true;
            blnSetCameraPosition = true;

            fig.IsMeasured = true;

            fig.ScalaYPosition = enmScalaPosition.None;

            // figPitchAndRollLineTwist refers to the same object as fig, so setting its view mode
            // to Unknown also changes the figure passed to CreateFigure.
            figPitchAndRollLineTwist = fig;

            figPitchAndRollLineTwist.ViewMode3D = enmViewMode3D.Unknown;

            blnDrawDashedLine = true;

            return CreateFigure(fig);
        }

        /// <summary>
        /// Copies the pitch line of pass i into a yaw line. The pitch line keeps only its Z data
        /// and the yaw copy keeps only its Y data. The yaw line is appended to fig, and the same
        /// object is returned.
        /// </summary>
        private CFigure CreateYawLine(CFigure fig, int i)
        {
            CLine lnPitch = null;

            if (i == 0)
                lnPitch = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.PitchLine);
            else
                lnPitch = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondPitchLine);

            if (lnPitch != null
                && fig.MeasureYaw
                )
            {
                // The clone is taken before the loop that clears the pitch heights.
                CLine lnYaw = (CLine)lnPitch.Clone();
                lnYaw.LineType = (i == 0) ? enmLineType.YawLine : enmLineType.SecondYawLine;

                foreach (CStep stp in lnPitch.Steps)
                {
                    stp.Point1.Height.Y = 0;
                    stp.Point2.Height.Y = 0;

                    // Each pitch step loses its Y-direction step angle. If none exists,
                    // Remove(null) simply returns false.
                    CStepAngle objStepAngle = stp.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosY);
                    stp.StepAngles.Remove(objStepAngle);
                }


                foreach (CStep stp in lnYaw.Steps)
                {
                    // The yaw copy is shifted back by half the Y step distance. With StepDistanceY
                    // 40, a point at Y 20 moves to Y 0.
                    stp.Point1.Y -= fig.StepDistanceY / 2;
                    stp.Point2.Y -= fig.StepDistanceY / 2;

                    stp.Point1.Height.Z = 0;
                    stp.Point2.Height.Z = 0;

                    CStepAngle objStepAngle = stp.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ);
                    stp.StepAngles.Remove(objStepAngle);

                }

                fig.Lines.Add(lnYaw);
            }

            return fig;
        }

        /// <summary>
        /// Puts the pitch line and each of its steps at Y = StepDistanceY/2 and location Z 0,
        /// keeping their X. For example, StepDistanceY 40 gives Y 20. A null line is ignored.
        /// </summary>
        private void MovePitchLineToCenter(CLine lnPitch)
        {
            if (lnPitch == null)
                return;

            //adjust pitch line to center
            lnPitch.LineLocation = new CPoint3D(lnPitch.LineLocation.X, fig.StepDistanceY / 2, 0);
            foreach (CStep stp in lnPitch.Steps)
            {
                stp.StepLocation = new CPoint3D(stp.StepLocation.X, fig.StepDistanceY / 2, 0);
                stp.Point1.Y = stp.Point2.Y = fig.StepDistanceY / 2;
            }
        }

        /// <summary>
        /// Replaces fig (through ref) with a new single-line figure made of the first step of each
        /// wobble line. It decides whether a sine fit may be drawn, stores half-differences between
        /// opposite steps in WobbleDifferences, and returns the model built by CreateFigure.
        /// </summary>
        private ModelVisual3D CreateWobbleRolledOut(ref CFigure fig)
        {
            List<CLine> lstRollLines = fig.Lines.Where(p => p.LineType == enmLineType.WobbleLine).ToList();
            List<CStep> lstRollLinesSteps = lstRollLines.SelectMany(p => p.Steps).ToList();


            fig.CanDrawSineFit = true;

            double dblTolerance = CMeasurement.AngleUnit.ConvertFrom(fig.Tolerance);

            if (Math.Abs(fig.Lines[0].FirstStep.Height.Z) < dblTolerance && Math.Abs(fig.Lines[1].FirstStep.Height.Z) < dblTolerance)
                fig.CanDrawSineFit = false;

            if (fig.CanDrawSineFit)
            {
                // Lines are compared as pairs, (i-2, i-1) against (i, i+1), so an even line count
                // is assumed. The fit is disabled if the next pair is all within tolerance, if
                // both signs flip, or if one sign flips while the other value is near zero. For
                // example, 0.5/0.3 followed by -0.4/-0.2 disables it.
                for (int i = 2; i < fig.Lines.Count(); i += 2)
                {
                    double dblHeight1 = fig.Lines[i - 2].FirstStep.Height.Z;
                    double dblHeight2 = fig.Lines[i - 1].FirstStep.Height.Z;
                    double dblHeight3 = fig.Lines[i].FirstStep.Height.Z;
                    double dblHeight4 = fig.Lines[i + 1].FirstStep.Height.Z;

                    if ((Math.Abs(dblHeight3) <= dblTolerance && Math.Abs(dblHeight4) <= dblTolerance)
                        || (Math.Sign(dblHeight1) != Math.Sign(dblHeight3) && Math.Sign(dblHeight2) != Math.Sign(dblHeight4))
                        || (Math.Sign(dblHeight1) != Math.Sign(dblHeight3) && Math.Abs(dblHeight4) <= dblTolerance)
                        || (Math.Sign(dblHeight2) != Math.Sign(dblHeight4) && Math.Abs(dblHeight3) <= dblTolerance))
                    {
                        fig.CanDrawSineFit = false;
                        break;
                    }
                }
            }

            // The result is kept in a field because fig is replaced below.
            blnCanDrawSineFit = fig.CanDrawSineFit;

            //calculate roll line difference
            int intNumberOfStepSegments = lstRollLinesSteps.Count() - 1;
            // Each difference is half of a step height minus the height half a rotation ahead,
            // with the index taken modulo the segment count. For 9 steps (N = 8) and one rotation,
            // j = 0..3 gives (s[j]-s[j+4])/2, and j = 4..7 gives (s[j]-s[(j+4)%8])/2, for example
            // (s7-s3)/2.
            List<double> lstWobbleDifference = new List<double>();

            for (int i = 0; i < fig.NumberOfRotations; i++)
            {
                for (int j = 0; j < intNumberOfStepSegments / 2 / fig.NumberOfRotations; j++)
                {
                    lstWobbleDifference.Add((lstRollLinesSteps[i * intNumberOfStepSegments / 2 + j].Height.Z
                        - lstRollLinesSteps[i * intNumberOfStepSegments / 2 + j + (intNumberOfStepSegments / 2 / fig.NumberOfRotations)].Height.Z) / 2);
                }
                for (int j = (intNumberOfStepSegments / 2 / fig.NumberOfRotations); j < (intNumberOfStepSegments / fig.NumberOfRotations); j++)
                {
                    lstWobbleDifference.Add((lstRollLinesSteps[(i * intNumberOfStepSegments / 2 + j) % intNumberOfStepSegments].Height.Z
                        - lstRollLinesSteps[(i * intNumberOfStepSegments / 2 + j + (intNumberOfStepSegments / 2 / fig.NumberOfRotations)) % intNumberOfStepSegments].Height.Z) / 2);
                }
            }
            // The first value is repeated at the end so the curve closes, which gives N+1 values.
            lstWobbleDifference.Add(lstWobbleDifference[0]); //close the wobble

            //create step list with wobble difference
            CLine lnRollLinesRolledOut = (CLine)lstRollLines.First().Clone();

            // These settings are read now because fig is replaced by a new figure below.
            enmRotationDirection enmRotationDirection = fig.RotationDirection;
            short shrtStartPosition = fig.StartPosition;
            bool blnShowMeasurement = fig.ShowMeasurement;
            bool blnShowSineFit = fig.ShowSineFit;
            bool blnShowWobble = fig.ShowWobble;

            // The fields mdX and mdY receive clones of the devices, and mdY stays null when the
            // figure has no Y device.
            mdX = (Calsaria.Mts.Devices.CMeasurementDevice)fig.MeasurementDeviceX.Clone();
            mdY = fig.MeasurementDeviceY == null ? null : (Calsaria.Mts.Devices.CMeasurementDevice)fig.MeasurementDeviceY.Clone();

            lnRollLinesRolledOut.Steps.Clear();
            foreach (CLine lnTemp in lstRollLines)
            {
                // The rolled-out line gets one step per wobble line, namely that line's first
                // step.
                lnRollLinesRolledOut.Steps.Add(lnTemp.FirstStep);

            }
            lnRollLinesRolledOut.StepCount = Convert.ToInt16(lnRollLinesRolledOut.Steps.Count);
            fig = new CFigLine(new CMeasurement(), lnRollLinesRolledOut);
            fig.NumberOfRotations = lnRollLinesRolledOut.ParentFigure.NumberOfRotations;

            fig.ViewMode3D = enmViewMode3D.WobbleRolledOut;
            fig.RotationDirection = enmRotationDirection;
            fig.StartPosition = shrtStartPosition;
            fig.ShowMeasurement = blnShowMeasurement;
            fig.ShowSineFit = blnShowSineFit;
            fig.ShowWobble = blnShowWobble;

            fig.CanDrawSineFit = blnCanDrawSineFit;

            // Each difference becomes a point with X equal to its index and Z height equal to the
            // difference.
            for (int i = 0; i < lstWobbleDifference.Count; i++)
            {
                CPoint3DEx objPoint = new CPoint3DEx(i, 0, 0);
                objPoint.Height = new CPoint3D(0, 0, lstWobbleDifference[i]);
                fig.WobbleDifferences.Add(objPoint);
            }

            //Create model from figure

            blnIsRotationEnabled = false;

            return CreateFigure(fig);
        }

        /// <summary>
        /// Draws the deviation points as a flat polar plot around ObjectLocation. It adds the red
        /// connecting line, black spokes, angle labels and a reference ellipse to mvFigure, then
        /// sets the camera to look straight down Z.
        /// </summary>
        private void CreateWobble2D()
        {
            // Point2 of every step of the non-multi-axis lines supplies the X/Y of the
            // DeviationPoints entry with the same index, so DeviationPoints must have at least
            // that many entries.
            List<CPoint3DEx> lstHeights = fig.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine).SelectMany(p => p.Steps).Select(p => p.Point2).ToList();

            foreach (var pt in lstHeights)
            {
                int i = lstHeights.FindIndex(p => p == pt); ;
                fig.DeviationPoints[i].X = pt.X;
                fig.DeviationPoints[i].Y = pt.Y;
            }

            blnIsRotationEnabled = false;

            InitMinMaxHeights();

            objCoordinateSystem.Scala.Figure = fig;

            objCoordinateSystem.CreateCoordinateSystem(false);

            objCoordinateSystem.Scala.CreateMainScala();

            #region 2D wobble
            //x=cos(phi)*r
            //y=sin(phi)*r
            double dblMilliTanFactor = fig.DeviationPoints.Max(p => Math.Abs(p.Height.Z));
            // The largest absolute deviation adds half a unit to the radius. For example, a
            // maximum of 4 gives a factor of 0.125.
            double dblFactorChangeScaleFactorToSmallerUnit = 1.0 / dblMilliTanFactor / 2;

            // The step angle is 360·NumberOfRotations/(count-1) degrees, rounded to three places
            // and converted to radians. One rotation with 9 points gives 45°.
            double dblAnglePerPoint = Math.Round(360.0 * fig.NumberOfRotations / (fig.DeviationPoints.Count - 1), 3, MidpointRounding.AwayFromZero) * 2 * Math.PI / 360;

            LinesVisual3D lv3DTestLine = new LinesVisual3D();
            AttachedProperties.SetName(lv3DTestLine, "2D_line_" + fig.FigureNumber);
            lv3DTestLine.Color = Colors.Red;
            lv3DTestLine.DepthOffset = 0.0001;
            lv3DTestLine.Thickness = 3;

            for (int i = 1; i < fig.DeviationPoints.Count; i++)
            {
                LinesVisual3D lv3DTestLine3 = new LinesVisual3D();
                AttachedProperties.SetName(lv3DTestLine3, "center_line_" + i);
                lv3DTestLine3.Color = Colors.Black;
                lv3DTestLine3.DepthOffset = 0.0001;
                lv3DTestLine3.Thickness = 2;

                Point3D objPointCenter = new Point3D(fig.ObjectLocation.X, fig.ObjectLocation.Y, fig.ObjectLocation.Z);
                // Point i-1 sits at angle (i-1)·step plus StartPosition degrees. Its radius is
                // StepDistanceX or StepDistanceY plus the scaled deviation, so unequal step
                // distances give an ellipse.
                Point3D objPointEnd = new Point3D(Math.Cos((i - 1) * dblAnglePerPoint + fig.StartPosition * 2 * Math.PI / 360) * (fig.StepDistanceX + fig.DeviationPoints[i - 1].Height.Z * dblFactorChangeScaleFactorToSmallerUnit) + fig.ObjectLocation.X,
                                                  Math.Sin((i - 1) * dblAnglePerPoint + fig.StartPosition * 2 * Math.PI / 360) * (fig.StepDistanceY + fig.DeviationPoints[i - 1].Height.Z * dblFactorChangeScaleFactorToSmallerUnit) + fig.ObjectLocation.Y,
                                                  fig.ObjectLocation.Z);

                // LinesVisual3D treats points as pairs, so each iteration adds one segment from
                // point i-1 to point i.
                lv3DTestLine.Points.Add(objPointEnd);

                // Only the first iteration labels point 0 and draws its spoke, because later
                // iterations handle point i.
                if (i == 1)
                {
                    lv3DTestLine.Children.Add(DrawPointValue(fig.DeviationPoints[i - 1], objPointEnd, enmMeasurementDirection.Z));

                    LinesVisual3D lv3DTestLine2 = new LinesVisual3D();
                    AttachedProperties.SetName(lv3DTestLine2, "center_line_" + (i - 1));
                    lv3DTestLine2.Color = Colors.Black;
                    lv3DTestLine2.DepthOffset = 0.0001;
                    lv3DTestLine2.Thickness = 2;
                    lv3DTestLine2.Points.Add(objPointCenter);
                    lv3DTestLine2.Points.Add(objPointEnd);
                    mvFigure.Children.Add(lv3DTestLine2);
                }

                Point3D objPoint = new Point3D(Math.Cos(i * dblAnglePerPoint + fig.StartPosition * 2 * Math.PI / 360) * (fig.StepDistanceX + fig.DeviationPoints[i].Height.Z * dblFactorChangeScaleFactorToSmallerUnit) + fig.ObjectLocation.X,
                                               Math.Sin(i * dblAnglePerPoint + fig.StartPosition * 2 * Math.PI / 360) * (fig.StepDistanceY + fig.DeviationPoints[i].Height.Z * dblFactorChangeScaleFactorToSmallerUnit) + fig.ObjectLocation.Y,
                                               fig.ObjectLocation.Z);
                lv3DTestLine.Points.Add(objPoint);

                lv3DTestLine.Children.Add(DrawPointValue(fig.DeviationPoints[i], objPoint, enmMeasurementDirection.Z));

                lv3DTestLine3.Points.Add(objPointCenter);
                lv3DTestLine3.Points.Add(objPoint);
                mvFigure.Children.Add(lv3DTestLine3);

                BillboardTextVisual3D objBillboardTextVisual3DAngle = new BillboardTextVisual3D();
                Point3D objPointAngle = new Point3D(Math.Cos((i - 1) * dblAnglePerPoint + fig.StartPosition * 2 * Math.PI / 360) * (fig.StepDistanceX) + fig.ObjectLocation.X,
                    Math.Sin((i - 1) * dblAnglePerPoint + fig.StartPosition * 2 * Math.PI / 360) * (fig.StepDistanceY) + fig.ObjectLocation.Y,
                    fig.ObjectLocation.Z);

                objBillboardTextVisual3DAngle.Position = objPointAngle;
                // The label is in degrees, taken modulo 360. With StartPosition 90 and a 45° step,
                // point 6 shows 0°.
                objBillboardTextVisual3DAngle.Text = (Math.Round((i - 1) * dblAnglePerPoint * 360 / (2 * Math.PI) + fig.StartPosition, 3, MidpointRounding.AwayFromZero) % 360) + "°";
                objBillboardTextVisual3DAngle.BorderThickness = new Thickness(0);
                objBillboardTextVisual3DAngle.FontSize = 16;
                objBillboardTextVisual3DAngle.DepthOffset = 0.0001;
                objBillboardTextVisual3DAngle.VerticalAlignment = VerticalAlignment.Top;

                objBillboardTextVisual3DAngle.Foreground = Brushes.Black;

                mvFigure.Children.Add(objBillboardTextVisual3DAngle);
            }

            mvFigure.Children.Add(lv3DTestLine);

            LinesVisual3D lv3DTestLine4 = new LinesVisual3D();
            AttachedProperties.SetName(lv3DTestLine4, "circle_line_" + fig.FigureNumber);
            lv3DTestLine4.Color = Colors.Black;
            lv3DTestLine4.DepthOffset = 0.0001;
            lv3DTestLine4.Thickness = 1;
            // The reference ellipse at the base radius is built from one-degree segments, each
            // added as a pair of points.
            for (double alpha = Math.PI / 180; alpha < 2 * Math.PI; alpha += Math.PI / 180)
            {
                lv3DTestLine4.Points.Add(new Point3D(Math.Cos(alpha - Math.PI / 180) * (fig.StepDistanceX) + fig.ObjectLocation.X, Math.Sin(alpha - Math.PI / 180) * (fig.StepDistanceY) + fig.ObjectLocation.Y, fig.ObjectLocation.Z));
                lv3DTestLine4.Points.Add(new Point3D(Math.Cos(alpha) * (fig.StepDistanceX) + fig.ObjectLocation.X, Math.Sin(alpha) * (fig.StepDistanceY) + fig.ObjectLocation.Y, fig.ObjectLocation.Z));

            }
            mvFigure.Children.Add(lv3DTestLine4);

            #endregion

            #region Scaling and Camera angle

            // A Y-up camera facing -Z shows the plot in the XY plane.
            vctUpDirection = new Vector3D(0, 1, 0);

            vctCameraDirection = new Vector3D(0, 0.001, -1);

            #endregion
        }

        #endregion
    }
}
