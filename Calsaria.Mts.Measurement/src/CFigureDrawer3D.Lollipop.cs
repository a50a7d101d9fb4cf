/*
 * Draws pitch, roll and yaw readings as a side-view "lollipop" chart. Each reading becomes a
 * vertical stem with a ball on top, standing on a horizontal base line. CreatePitchAndRollLollipop
 * gathers the figure and any reference clones, and runs a second pass when second-figure lines
 * exist. It measures each line's height span and stacks yaw, roll and pitch as bands one above the
 * other, scaled by a shared factor. DrawLollipops picks the colours and draws each base line, then
 * hands every point to DrawLollipop, which adds the stem, the ball and the value label to
 * mvFigure. The method ends by setting a fixed camera with rotation turned off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using HelixToolkit.Wpf;

namespace Calsaria.Mts.Measurement
{
    public partial class CFigureDrawer3D
    {
        public ModelVisual3D CreatePitchAndRollLollipop(Boolean blnDrawPitch, Boolean blnDrawRoll, Boolean blnDrawYaw)
        {
            // Output from any earlier drawing is removed, so the returned visual holds only this
            // chart.
            mvFigure.Children.Clear();

            List<CFigure> lstFigures = new List<CFigure>();

            if(fig.WithoutRefFigure != null)
            {
                lstFigures.Add(fig.WithoutRefFigure.Clone());
            }
            if (fig.OnlyRefFigure != null)
            {
                lstFigures.Add(fig.OnlyRefFigure.Clone());
            }

            // fig is replaced by a clone, so the caller's figure is not changed by the Z shifts
            // made below; the reference clones were taken before this point, from the figure as it
            // was.
            fig = fig.Clone();
            if (fig.ShowResultWithReference)
            {
                lstFigures.Insert(0, fig);
            }

            // Pass 0 draws the main pitch/roll/yaw lines and pass 1 the second-figure lines; pass
            // 1 is skipped when fig has no line marked IsSecondFigureLine.
            for (Int32 j = 0; j <= 1; j++)
            {
                if (j == 1 && fig.Lines.Find(p => p.IsSecondFigureLine) == null)
                    break;
                for (Int32 i = 0; i < lstFigures.Count; i++)
                {
                    // The figure for drawing and measurement purpose
                    CFigure figDraw = CreateYawLine(lstFigures[i], j);
                    Double dblPitch, dblRoll, dblYaw, dblYawDifference, dblPitchMin, dblRollMin, dblYawMin, dblz, dblz2;

                    CLine ln = null, lnRoll = null, lnYaw = null;
                    if (j == 0)
                    {
                        ln = figDraw.Lines.FirstOrDefault(x => x.LineType == enmLineType.PitchLine);
                        lnRoll = figDraw.Lines.FirstOrDefault(x => x.LineType == enmLineType.RollLine);
                        lnYaw = figDraw.Lines.FirstOrDefault(x => x.LineType == enmLineType.YawLine);
                    }
                    else
                    {
                        ln = figDraw.Lines.FirstOrDefault(x => x.LineType == enmLineType.SecondPitchLine);
                        lnRoll = figDraw.Lines.FirstOrDefault(x => x.LineType == enmLineType.SecondRollLine);
                        lnYaw = figDraw.Lines.FirstOrDefault(x => x.LineType == enmLineType.SecondYawLine);

                    }
                    // The pitch line is flattened into the X axis: position Z/Y and height Y are
                    // zeroed, leaving only Height.Z as the value to draw.
                    if (ln != null)
                    {
                        foreach (CStep stp in ln.Steps)
                        {
                            stp.Point1.Z = stp.Point2.Z = stp.Point1.Y = stp.Point2.Y =
                            stp.Point1.Height.Y = stp.Point2.Height.Y = 0;
                        }
                    }
                          
                    dblPitch = 0; dblRoll = 0;
                    dblYaw = 0; dblYawDifference = 0;
                    dblPitchMin = 0; dblRollMin = 0; dblYawMin = 0;
                    dblz = 0;
                    dblz2 = 0;
                  
                    Double dblOverallZ = dblPitch + dblRoll + dblYaw;

                    if (lnYaw != null && blnDrawYaw)
                    {
                        foreach (CStep stp in lnYaw.Steps)
                        {
                            // Yaw readings are carried in Height.Y, so they are copied into
                            // Height.Z before the Y parts are cleared, and they are then measured
                            // in Z like the other lines.
                            stp.Point1.Height.Z = stp.Point1.Height.Y;
                            stp.Point2.Height.Z = stp.Point2.Height.Y;
                            stp.Point1.Z = stp.Point1.Y = stp.Point2.Z =
                            stp.Point2.Y = stp.Point1.Height.Y =
                            stp.Point2.Height.Y = 0;
                        }
                        dblYawMin = lnYaw.GetMinHeight(enmMeasurementDirection.Z,false);
                        dblYawDifference = lnYaw.GetMaxHeight(enmMeasurementDirection.Z,false);

                        // A line whose readings are all negative gets its maximum clamped to 0, so
                        // its span runs from its minimum up to the base line. For example, min -3
                        // and max -1 give a span of 3, not 2.
                        dblYawDifference = dblYawMin < 0 &&
                                       dblYawDifference < 0 ? 0 : dblYawDifference;
                        dblYaw = (lnYaw == null ? 0 : dblYawDifference - dblYawMin);
                        dblOverallZ += dblYaw;
                    }
                    if (lnRoll != null && blnDrawRoll)
                    {
                        foreach (CStep stp in lnRoll.Steps)
                        {
                            stp.Point1.Z = stp.Point1.Y = stp.Point2.Z =
                            stp.Point2.Y = stp.Point1.Height.Y =
                            stp.Point2.Height.Y = 0;
                        }
                        dblRollMin = lnRoll.GetMinHeight(enmMeasurementDirection.Z);
                        dblz = lnRoll.GetMaxHeight(enmMeasurementDirection.Z);

                        //	Wenn Maximum UND Minimum unter 0 dann gleich Null
                        dblz = dblRollMin < 0 &&
                                       dblz < 0 ? 0 : dblz;

                        dblRoll = (lnRoll == null ? 0 : dblz - dblRollMin);
                        dblOverallZ += dblRoll;
                    }
                    if (ln != null && blnDrawPitch)
                    {
                        dblPitchMin = ln.GetMinHeight(enmMeasurementDirection.Z);
                        dblz2 = ln.GetMaxHeight(enmMeasurementDirection.Z);

                        dblz2 = dblPitchMin < 0 && dblz2 < 0 ? 0 : dblz2;
                        dblPitch = (ln == null ? 0 : dblz2 - dblPitchMin);
                        dblOverallZ += dblPitch;
                    }

                    // The bounds height is the sum of the three spans, which puts the stacked
                    // bands into one box of the figure's length.
                    fig.FigureBounds = new CRectangle3D(new CPoint3D(0, 0, 0),
                        new CSize3D(fig.FigureSize.Length, 0, dblPitch + dblRoll + dblYaw));

                    #region Set Maximum and Clip Plane Height
                    //Position right at 0
                    ptMinPosition = new CPoint3D(0, 0, 0);
                    ptMinHeight = new CPoint3D(0, 0, 0);
                    // dblOverallZ starts at 0 and holds the sum of the drawn spans. It is the same
                    // as the bounds height when every line is drawn, but it leaves out a line
                    // whose flag is off.
                    ptMaxHeight = new CPoint3D(0, 0, dblOverallZ * 0.6);

                    ptMinObjectPosition = new CPoint3D(ptMinObjectPosition.X, 0, 0);
                    ptMaxObjectPosition = new CPoint3D(ptMaxObjectPosition.X, 0, 0);

                    fig.ScaleFactorMultiplicator = 0.75;
                    // Converts measured heights into scene units as (Length + Width +
                    // FigureSize.Height) / Z range / 3 / 0.75. Width is 0 here and only
                    // ptMaxHeight.Z contributes to the range. For example, Length 100, Height 20
                    // and an overall Z of 10 (range 6) give 120 / 6 / 3 / 0.75 ≈ 8.89.
                    dblAssessmentFactor =
                    (fig.FigureBounds.Size.Length +
                        fig.FigureBounds.Size.Width +
                        fig.FigureSize.Height) /
                    (ptMaxHeight.X - ptMinHeight.X +
                    ptMaxHeight.Y - ptMinHeight.Y +
                    ptMaxHeight.Z - ptMinHeight.Z) / 3 / fig.ScaleFactorMultiplicator;

                    //Grafik Radius Berechnung
                    InitMinMaxPositions();
                    #endregion

                    #region Draw Pitch
                    if (ln != null && blnDrawPitch)
                    {
                        // Pitch is the top band. Its base line sits above the yaw and roll spans
                        // and is raised further by any negative pitch minimum, so its lowest stem
                        // just reaches the top of the roll band.
                        Double dblZ2 = (dblYaw + dblRoll - (dblPitchMin < 0 ? dblPitchMin : 0)) * dblAssessmentFactor;
                        ln.LineLocation = new CPoint3D(ptMinObjectPosition.X, 0,dblZ2);
                        foreach (var pt in ln.GetAllPoints())
                        {
                            pt.Z = dblZ2;
                        }
                        DrawLollipops(ln, j);
                    }
                    #endregion
                    #region DrawRoll
                    if (lnRoll != null && blnDrawRoll)
                    {
                        // Roll sits directly on the yaw band. For example, yaw min -2 and max 3
                        // give a yaw span of 5; a roll minimum of -1 puts the roll base line at 6
                        // × factor, so its lowest stem ends at 5 × factor, the top of yaw.
                        Double dblZ = (dblYaw - (dblRollMin < 0 ? dblRollMin : 0)) * dblAssessmentFactor;
                        lnRoll.LineLocation = new CPoint3D(0,0, dblZ);
                        foreach (var pt in lnRoll.GetAllPoints())
                        {
                            pt.X += 0.001;
                            pt.Z = dblZ;
                        }
                        DrawLollipops(lnRoll, j);
                    }
                    #endregion
                    #region DrawYaw
                    if (lnYaw != null && blnDrawYaw)
                    {
                        // Yaw is the bottom band. Raising its base line by its negative minimum
                        // keeps every yaw stem at or above Z = 0.
                        Double dblZ = -dblYawMin * dblAssessmentFactor;
                        lnYaw.LineLocation = new CPoint3D(0, 0, dblZ);
                        foreach (var pt in lnYaw.GetAllPoints())
                        {
                            pt.Z = dblZ;
                        }
                        DrawLollipops(lnYaw, j);
                    }
                    #endregion
                }
            }
            fig.CalculateSizeAndBounds();

            fig.CameraDirection = new Vector3D(0, -1, 0);

            // All lines of the gathered figures are pressed onto the Y = 0 plane, the plane that
            // the near-Y camera below looks at face on.
            foreach (CLine ln in lstFigures
                .SelectMany(p => p.Lines))
            {
                ln.LineLocation.Y = 0;
                foreach (var stp in ln.Steps)
                {
                    stp.Point1.Y = stp.Point2.Y = 0;
                }
            }
            objCoordinateSystem.DrawAssessmentAxis = false;
            objCoordinateSystem.Scala.Figure = fig;

            vctUpDirection = new Vector3D(0, 0, 1);
            // The camera looks almost straight along +Y, with Z as up. The small X part keeps the
            // view from being exactly axis-aligned.
            vctCameraDirection = new Vector3D(0.001, 1, 0);

            blnDrawFallingLines = false;
            blnSetCameraPosition = true;
            
            blnZoom = true;
            blnIsRotationEnabled = false;
            return mvFigure;
        }


        /// <summary>
        /// i is the pass index from CreatePitchAndRollLollipop. Pass 1 colours every line orange.
        /// In pass 0 the colour comes from the parent figure's AngleType: Angle colours pitch blue,
        /// roll red and any other line green; MeasuredAngle gives yellow and any other type black.
        /// </summary>
        private void DrawLollipops(CLine ln, Int32 i)
        {
            Brush bshLolliBrush = null;
            Color clrLineColor = new Color();

            if (i == 0)
            {
                if (ln.ParentFigure.AngleType == enmAngleType.Angle)
                {
                    bshLolliBrush = ln.LineType == enmLineType.PitchLine ? Brushes.DarkBlue : (ln.LineType == enmLineType.RollLine ? Brushes.DarkRed : Brushes.DarkGreen);
                    clrLineColor = ln.LineType == enmLineType.PitchLine ? Colors.Blue : (ln.LineType == enmLineType.RollLine ? Colors.Red : Colors.Green);
                }
                else if (ln.ParentFigure.AngleType == enmAngleType.MeasuredAngle)
                {
                    bshLolliBrush = Brushes.Yellow;
                    clrLineColor = Colors.Yellow;
                }
                else
                {
                    bshLolliBrush = Brushes.Black;
                    clrLineColor = Colors.Black;
                }
            }
            else
            {
                bshLolliBrush = Brushes.DarkOrange;
                clrLineColor = Colors.Orange;
            }
  
            if (ln != null)
            {
                // The base line ends at the last visible step; without a visible step no base
                // line is drawn.
                CStep stpPitchLeftLast = ln.Steps.LastOrDefault(stp => stp.IsVisible);

                if (stpPitchLeftLast != null)
                {
                    // The base line runs from the object's minimum X to the end of the last
                    // visible step, at the Z where the line was stacked.
                    LinesVisual3D lv3d = new LinesVisual3D();
                    lv3d.Points.Add(new Point3D(ptMinObjectPosition.X, 0, ln.LineLocation.Z));
                    lv3d.Points.Add(new Point3D(stpPitchLeftLast.Point2.X, 0, ln.LineLocation.Z));
                    lv3d.Thickness = 1;
                    lv3d.Color = clrLineColor;
                    mvFigure.Children.Add(lv3d);
                }

                // Stems are drawn at each step's Point1, so a roll line would lack a stem at its
                // end point; this extra call adds one at the last step's Point2.
                if (ln.LineType == enmLineType.RollLine)
                {
                    DrawLollipop(ln.LastStep.Point2, clrLineColor, bshLolliBrush, false);
                }

                foreach (CStep stp in ln.Steps)
                {   
                    DrawLollipop(stp.Point1, clrLineColor, bshLolliBrush, false);
                }
            }
        }

        /// <summary>
        /// Draws one stem from pt up by its scaled Height.Z, with a ball and a value label at the
        /// tip, and records the stem's ends in lstFigurePoints unless the figure is a wobble or the
        /// view is rolled out.
        /// </summary>
        private void DrawLollipop(CPoint3DEx pt, Color clrLineColor, Brush bshLolliBrush, Boolean blnBringToFront)
        {
            // In the wobble views the sine offset is taken out of the height only while drawing.
            // Every call in this file passes false, so the offset added back further down restores
            // the point's original height.
            if(fig.ViewMode3D == enmViewMode3D.WobbleRolledOut && !blnBringToFront)
            {
                pt.Height.Z -= dblSineOffset;
            }
            else if(fig.ViewMode3D == enmViewMode3D.Wobble3D && !blnBringToFront)
            {
                pt.Height.Z -= fig.SineOffset;
            }
            Point3D pt3dLineStart = new Point3D(pt.X, pt.Y, pt.Z);
            Point3D pt3dLineEnd = new Point3D();
            if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut || fig.FigureType == enmFigureType.Wobble)
            {
                // Wobble figures and the rolled-out view draw stems at the full assessment factor,
                // and other views at 0.75 of it. For example, a height of 2 with a factor of 8.89
                // gives 17.8 or 13.3.
                pt3dLineEnd = new Point3D(pt.X, pt.Y, pt.Z + (pt.Height.Z * dblAssessmentFactor));
            }           
            else
            {
                pt3dLineEnd = new Point3D(pt.X, pt.Y, pt.Z + (pt.Height.Z * dblAssessmentFactor * 0.75));
            }
       
            LinesVisual3D lv3d = new LinesVisual3D();
            lv3d.Points.Add(new Point3D(pt3dLineStart.X, pt3dLineStart.Y, pt3dLineStart.Z));
            lv3d.Points.Add(new Point3D(pt3dLineEnd.X, pt3dLineEnd.Y, pt3dLineEnd.Z));
            lv3d.Thickness = 5;
            if (blnBringToFront)
            {
                // A small depth offset lets a brought-to-front stem win depth tests against stems
                // at the same place.
                lv3d.DepthOffset = 0.0001;
            }
            lv3d.Color = clrLineColor;

            // The ball radius is 0.3 % of the object's X extent, so 100 units of length give a
            // radius of 0.3.
            Double dblRadius = (ptMaxObjectPosition.X - ptMinObjectPosition.X) * 0.003;
            EllipsoidVisual3D ellHead = new EllipsoidVisual3D();
            ellHead.Center = pt3dLineEnd;
            ellHead.RadiusX = dblRadius;
            ellHead.RadiusY = dblRadius;
            ellHead.RadiusZ = dblRadius;
            ellHead.Fill = bshLolliBrush;
            mvFigure.Children.Add(ellHead);
            // The ball has already taken the tip as its centre. Only the label anchor is moved one
            // radius past the ball, up for a positive reading and down for a negative one, and the
            // alignment below keeps the text outside the ball.
            pt3dLineEnd.Z = pt.Height.Z >= 0 ? pt3dLineEnd.Z + dblRadius : pt3dLineEnd.Z - dblRadius;

            ContainerUIElement3D t = DrawPointValue(pt, pt3dLineEnd,
                enmMeasurementDirection.Z, pt.Height.Z >= 0 ? VerticalAlignment.Bottom : VerticalAlignment.Top);

            lv3d.Children.Add(t);

            mvFigure.Children.Add(lv3d);

            if (fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
            {
                pt.Height.Z += dblSineOffset;
            }
            else if (fig.ViewMode3D == enmViewMode3D.Wobble3D)
            {
                pt.Height.Z += fig.SineOffset;
            }

            if(fig.FigureType == enmFigureType.Wobble || fig.ViewMode3D == enmViewMode3D.WobbleRolledOut)
                return;

            // The key joins the assessment method, view mode, closing-error-correction flag,
            // connect-points flag and line number. Both the stem base and the moved label anchor
            // are stored under it.
            lstFigurePoints.Add(new KeyValuePair<String, Point3D>(
                fig.AssessmentMethod.ToString() + "," +
                fig.ViewMode3D.ToString() + "," +
                fig.IsClosingErrorCorrectionOn.ToString() + "," +
                fig.ConnectPoints.ToString() + "," +
                pt.ParentStep.ParentLine.LineNumber.ToString()
                ,pt3dLineStart));

            lstFigurePoints.Add(new KeyValuePair<String, Point3D>(
                fig.AssessmentMethod.ToString() + "," +
                fig.ViewMode3D.ToString() + "," +
                fig.IsClosingErrorCorrectionOn.ToString() + "," +
                fig.ConnectPoints.ToString() + "," +
                pt.ParentStep.ParentLine.LineNumber.ToString()
                , pt3dLineEnd));
        }
    }
}
