/*
 * Builds the 3D view of a figure in a Helix viewport. It throws away the previous drawer and every
 * viewport child, creates a new CFigureDrawer3D from the current figure and display flags, and
 * then adds the figure geometry, its frame, imported points, coordinate systems, scales,
 * selected-point markers and lights in that order. In the two wobble view modes it finds the
 * largest height spread within any single rotation. That spread and the other wobble results are
 * written back both to the control's figure and to the drawer's figure. Camera direction, up
 * direction, rotation and zoom follow the call's arguments together with the drawer's own flags.
 * DrawImportedPoints repeats the imported-point dispatch against the current drawer, and
 * OnAssessmentChanged forwards a figure to AssessmentChanged subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using WColors = System.Windows.Media.Colors;
using WPoint = System.Windows.Point;
using System.Windows.Controls;
using System.Windows.Media;
using WFormControl = System.Windows.Forms.Control;
using System.Windows.Media.Media3D;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.Windows.Automation;
using HelixToolkit.Wpf;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Figure 3D-Layoutsteuerung
    /// </summary>
    public partial class UFigureLayout3D : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Legt die Figure der Nestlinge in Form einer Liste sowie den Referenzpunkt fest
        /// </summary>
        /// <param name="blnSetCameraPosition">Legt die neue Position der Kamera fest</param>
        /// <param name="blnZoom">Legt fest ob auf die Figure hereingezoomt werden soll</param>
        private void SetFigureThread(bool blnSetCameraPosition, bool blnZoom)
        {
            // The Z-up model direction and the wait cursor are set before the guard below, so they
            // apply even when no figure is built.
            CTrace.TraceStartMethod(blnSetCameraPosition, blnZoom);
            this.hvpFigure.ModelUpDirection = new Vector3D(0, 0, 1);
            this.hvpFigure.Cursor = System.Windows.Input.Cursors.Wait;
            // With no figure, or while layout is suspended, nothing is rebuilt and the existing
            // viewport content stays as it is.
            if (this.objFigure == null || this.blnIsLayoutSuspended)
                return;

            // Grayscale rendering, automatic hinting and display formatting apply to all text
            // drawn inside the viewport, such as scale labels.
            TextOptions.SetTextRenderingMode(this.hvpFigure, TextRenderingMode.Grayscale);
            TextOptions.SetTextHintingMode(this.hvpFigure, TextHintingMode.Auto);
            TextOptions.SetTextFormattingMode(this.hvpFigure, TextFormattingMode.Display);

            // The old drawer is disposed and every child is removed before a new drawer is made,
            // so a rebuild never stacks a second copy of the figure on top of the first.
            if (this.objFigureDrawer != null)
                this.objFigureDrawer.Dispose();
            while (this.hvpFigure.Children.Count > 0)
                this.hvpFigure.Children.RemoveAt(0);

            // The drawer receives the figure together with the assessment scaling settings, which
            // are automatic scaling, default maximum assessment value and scale multiplicator.
            this.objFigureDrawer = new CFigureDrawer3D(objFigure, this.blnIsAutomaticAssessmentScaling,
                                                                  this.dblMaxDefaultAssessmentValue,
                                                                  this.dblScaleFactorMultiplicator);

            // These flags are copied onto the drawer before CreateFigure runs. The camera and zoom
            // steps near the end read them back from the drawer, OR-ed with the method arguments.
            this.objFigureDrawer.Zoom = blnZoom;
            this.objFigureDrawer.SetCameraPosition = blnSetCameraPosition;
            this.objFigureDrawer.Sweep = blnSweep;
            this.objFigureDrawer.ShowMeasurement = blnShowMeasurement;
            this.objFigureDrawer.ShowSineFit = blnShowSineFit;
            this.objFigureDrawer.ShowWobble = blnShowWobble;

            // The figure's camera direction is the fallback, used only when the drawer reports no
            // direction of its own.
            Vector3D vecCameraDirection = objFigure.CameraDirection;

            // Pitch and roll follow the control's flags directly. Yaw is drawn only when the flag
            // is set and the assessment method is not Absolute.
            this.hvpFigure.Children.Add(this.objFigureDrawer.CreateFigure(this.blnDrawPitch, 
                                                                          this.blnDrawRoll, 
                                                                          objFigure.AssessmentMethod != enmAssessmentMethod.Absolute && this.blnDrawYaw));

            // The framework and the falling lines are added only for a single figure that is
            // neither merged nor compared.
            if (!objFigure.IsFigureMerged && !objFigure.IsFigureCompared)
            {
                this.hvpFigure.Children.Add(this.objFigureDrawer.CreateFigureFrameWork());
                this.hvpFigure.Children.Add(this.objFigureDrawer.FallingLines);
            }

            // In the wobble views the drawer's MaxWobble is not used. The value is recomputed from
            // the deviation points, one slice per rotation.
            if (objFigure.ViewMode3D == enmViewMode3D.WobbleRolledOut || objFigure.ViewMode3D == enmViewMode3D.Wobble2D)
            {
                // Only the rolled-out view takes fresh sine offset, deviation points and sine-fit
                // flag from the drawer. Wobble2D keeps whatever values these fields already hold.
                if (objFigure.ViewMode3D == enmViewMode3D.WobbleRolledOut)
                {
                    this.dblSineOffset = objFigureDrawer.SineOffset;
                    this.lstDeviationPoints = objFigureDrawer.DeviationPoints;
                    this.blnCanDrawSineFit = objFigureDrawer.CanDrawSineFit;
                }

                // The value -1 stays the result when NumberOfRotations is zero or negative,
                // because the loop then never runs.
                double dblDiff = -1;
                List<CPoint3DEx> lstDeviationTemp = new List<CPoint3DEx>();
                for (int i = 0; i < objFigure.NumberOfRotations; i++)
                {
                    // Splits the deviation points into one slice per rotation, with
                    // Convert.ToInt32 rounding the start and length to the nearest integer (ties
                    // to even). The last slice takes one extra point. For example, with 9 points
                    // and 2 rotations the length is 4.5, which rounds to 4. Slice 0 is indices 0
                    // to 3, and slice 1 skips 4 and takes 5, giving indices 4 to 8.
                    lstDeviationTemp = this.lstDeviationPoints.Skip(Convert.ToInt32(i * Convert.ToDouble(this.lstDeviationPoints.Count) / Convert.ToDouble(objFigure.NumberOfRotations)))
                                              .Take(Convert.ToInt32(Convert.ToDouble(this.lstDeviationPoints.Count) / Convert.ToDouble(objFigure.NumberOfRotations)) + (i == objFigure.NumberOfRotations - 1 ? 1 : 0))
                                              .ToList();

                    // The range of Height.Z (max minus min) is taken per slice, and the largest
                    // range over all slices is kept. An empty slice would make Max throw
                    // InvalidOperationException.
                    if ((lstDeviationTemp.Max(p => p.Height.Z) - lstDeviationTemp.Min(p => p.Height.Z)) > dblDiff)
                        dblDiff = lstDeviationTemp.Max(p => p.Height.Z) - lstDeviationTemp.Min(p => p.Height.Z);
                }

                this.dblMaxWobble = dblDiff;
            }
            else
            {
                this.dblMaxWobble = this.objFigureDrawer.MaxWobble;
            }

            // Each chained assignment writes the same value to the control field, the control's
            // figure and the drawer's figure, so both figure references report identical wobble
            // data.
            this.objFigureDrawer.Figure.MaxWobble = objFigure.MaxWobble = this.dblMaxWobble;
            this.objFigureDrawer.Figure.SineOffset = objFigure.SineOffset = this.dblSineOffset;
            this.objFigureDrawer.Figure.DeviationPoints = objFigure.DeviationPoints = this.lstDeviationPoints;
            this.objFigureDrawer.Figure.CanDrawSineFit = objFigure.CanDrawSineFit = this.blnCanDrawSineFit;

            // Imported points are drawn only when some exist. Block views and work plates get
            // boxes, while spindles and rotary plates get pipes.
            if (this.lstImportedFigurePoints.Count > 0)
            {
                if (objFigure.ViewMode3D == enmViewMode3D.PitchAndRollBlocks || objFigure.FigureType == enmFigureType.WorkPlate)
                {
                    this.objFigureDrawer.DrawImportedBoxes(this.lstImportedFigurePoints, objFigure.FigureType);
                }
                else
                {
                    if (objFigure.FigureType == enmFigureType.Spindle || objFigure.FigureType == enmFigureType.RotaryPlate)
                    {
                        this.objFigureDrawer.DrawImportedPipes(this.lstImportedFigurePoints, objFigure.FigureType);
                    }
                    else if (objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.Spindle ||
                                                                    p.FigureType == enmFigureType.RotaryPlate ||
                                                                    p.FigureType == enmFigureType.WorkPlate).Count() > 0)
                    {
                        foreach (CFigure figChild in objFigure.ChildFigures)
                        {
                            this.objFigureDrawer.DrawImportedBoxes(this.lstImportedFigurePoints, figChild.FigureType);
                            this.objFigureDrawer.DrawImportedPipes(this.lstImportedFigurePoints, figChild.FigureType);
                        }
                    }
                    else
                    {
                        // Plain figures with no such children get the imported points drawn as
                        // points.
                        this.objFigureDrawer.DrawImportedPoints(this.lstImportedFigurePoints);
                    }
                }
            }

            // Counts how many of the drawer's points already appear in lstFigurePoints, using
            // Contains and the point type's equality. If even one is missing, the whole set is
            // appended. For example, with 5 drawer points of which 3 are present, all 5 are added
            // and those 3 then appear twice.
            int intLength = 0;
            for (int i = 0; i < this.objFigureDrawer.FigurePoints.Count; i++)
            {
                if (this.lstFigurePoints.Contains(this.objFigureDrawer.FigurePoints[i]))
                    intLength++;
            }

            if (intLength != this.objFigureDrawer.FigurePoints.Count)
                this.lstFigurePoints.AddRange(this.objFigureDrawer.FigurePoints);

            // Both coordinate systems come from the drawer's coordinate system object and are
            // added as separate viewport children.
            this.CoordinateSystem = this.objFigureDrawer.CoordinateSystem.CreateCoordinateSystem();

            this.AssessmentCoordinateSystem = this.objFigureDrawer.CoordinateSystem.CreateAssessmentCoordinateSystem();

            this.hvpFigure.Children.Add(this.CoordinateSystem);
            this.hvpFigure.Children.Add(this.AssessmentCoordinateSystem);

            // The visuals just added are remembered as the previous ones.
            this.PreviousCoordinateSystem = this.CoordinateSystem;
            this.PreviousAssessmentCoordinateSystem = this.AssessmentCoordinateSystem;

            // Grid lines belong to the drawer's scala and are shown only while the grid option is
            // on.
            if (this.blnShowGridLines == true)
            {
                this.hvpFigure.Children.Add(this.objFigureDrawer.CoordinateSystem.Scala.GridLines);
            }

            // Alignment help elements are added after the coordinate systems, so the viewport
            // already holds the rebuilt figure when they are placed.
            if (this.blnIsAlignmentHelpOn == true)
            {
                ShowAlignmentHelpElements();
            }

            // A manual maximum deviation of zero counts as not set. Otherwise its two points F1
            // and F2 are marked on the drawing.
            if (this.objFigure.MaxDeviationManualAssessment != 0)
            {
                this.objFigureDrawer.DrawMaxDevationManualAssessment(this.objFigure.MaxDeviationPointF1,
                                                                      this.objFigure.MaxDeviationPointF2);
            }

            // Each point picked earlier for a manual fit is made visible again and snapped onto a
            // matching second-figure line. A line point matches when two coordinates equal the
            // marker centre exactly, and the third coordinate is then copied from it. The first
            // matching line wins because of break. Which two coordinates are compared depends on
            // the base figure, the yaw selection and the last selected line.
            if (this.blnIsManualFitSelected)
            {
                foreach (EllipsoidVisual3D eli in this.lstLastSelectedPoints)
                {
                    eli.Visible = true;

                    // Side-by-side vertical parallels use the lines of the last parent, matched on
                    // Y and Z, and X is taken over.
                    if (objFigure.BaseFigure == enmBaseFigures.ParallelsVerticalSideBySide)
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && 
                                                                             p.ParentFigure == figLastParent))
                        {
                            // The index check guards the snap, because Find returns a zero point
                            // when nothing matches. The marker only moves when a real match
                            // exists.
                            Point3D pHelp = objLine.UIElement.Points.ToList().Find(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z);
                            if (objLine.UIElement.Points.Where(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z).ToList().FindIndex(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z) != -1)
                            {
                                eli.Center = new Point3D(pHelp.X, eli.Center.Y, eli.Center.Z);
                                break;
                            }
                        }
                    }
                    else if (objFigure.BaseFigure == enmBaseFigures.ParallelsVerticalOppInner)
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && 
                                                                             p.ParentFigure == figLastParent))
                        {
                            Point3D pHelp = objLine.UIElement.Points.ToList().Find(p => p.X == eli.Center.X && p.Z == eli.Center.Z);
                            if (objLine.UIElement.Points.Where(p => p.X == eli.Center.X && p.Z == eli.Center.Z).ToList().FindIndex(p => p.X == eli.Center.X && p.Z == eli.Center.Z) != -1)
                            {
                                eli.Center = new Point3D(eli.Center.X, pHelp.Y, eli.Center.Z);
                                break;
                            }
                        }
                    }
                    else if (objFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && 
                                                                             p.ParentFigure == figLastParent))
                        {
                            if (objLine.LineType == lnLastSelectedLine.LineType)
                            {
                                Point3D pHelp;
                                if (objFigure.RotationAngleFixed == enmRotationAngle.Angle0 || objFigure.RotationAngleFixed == enmRotationAngle.Angle180)
                                {
                                    pHelp = objLine.UIElement.Points.ToList().Find(p => p.X == eli.Center.X && p.Z == eli.Center.Z);
                                    if (objLine.UIElement.Points.Where(p => p.X == eli.Center.X && p.Z == eli.Center.Z).ToList().FindIndex(p => p.X == eli.Center.X && p.Z == eli.Center.Z) != -1)
                                    {
                                        eli.Center = new Point3D(eli.Center.X, pHelp.Y, eli.Center.Z);
                                        break;
                                    }
                                }
                                else
                                {
                                    pHelp = objLine.UIElement.Points.ToList().Find(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z);
                                    if (objLine.UIElement.Points.Where(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z).ToList().FindIndex(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z) != -1)
                                    {
                                        eli.Center = new Point3D(pHelp.X, eli.Center.Y, eli.Center.Z);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (objFigure.IsYawLineSelected)
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && 
                                                                             p.ParentFigure == figLastParent))
                        {
                            Point3D pHelp;

                            if (objFigure.RotationAngleFixed == enmRotationAngle.Angle0 || objFigure.RotationAngleFixed == enmRotationAngle.Angle180)
                            {
                                pHelp = objLine.UIElement.Points.ToList().FindLast(p => p.X == eli.Center.X && p.Z == eli.Center.Z);
                                if (objLine.UIElement.Points.Where(p => p.X == eli.Center.X && p.Z == eli.Center.Z).ToList().FindLastIndex(p => p.X == eli.Center.X && p.Z == eli.Center.Z) != -1)
                                {
                                    eli.Center = new Point3D(eli.Center.X, pHelp.Y, eli.Center.Z);
                                    break;
                                }
                            }
                            else
                            {
                                pHelp = objLine.UIElement.Points.ToList().FindLast(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z);
                                if (objLine.UIElement.Points.Where(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z).ToList().FindLastIndex(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z) != -1)
                                {
                                    eli.Center = new Point3D(pHelp.X, eli.Center.Y, eli.Center.Z);
                                    break;
                                }
                            }
                        }
                    }
                    else if (lnLastSelectedLine.LineType == enmLineType.SecondTransversalLine && lnLastSelectedLine.ParentFigure.FigureType != enmFigureType.GuideWay)
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && p.LineType == lnLastSelectedLine.LineType))
                        {
                            Point3D pHelp = objLine.UIElement.Points.ToList().Find(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z);
                            if (objLine.UIElement.Points.Where(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z).ToList().FindIndex(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z) != -1)
                            {
                                eli.Center = new Point3D(pHelp.X, eli.Center.Y, eli.Center.Z);
                                break;
                            }
                        }
                    }
                    else if (objFigure.BaseFigure == enmBaseFigures.GuidewayVerticalInclX || objFigure.BaseFigure == enmBaseFigures.GuidewayVerticalSingle || objFigure.BaseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && 
                                                                             p.ParentFigure == figLastParent))
                        {
                            if (objLine.LineType == lnLastSelectedLine.LineType)
                            {
                                Point3D pHelp;
                                if (objFigure.RotationAngleFixed == enmRotationAngle.Angle0 || objFigure.RotationAngleFixed == enmRotationAngle.Angle180)
                                {
                                    pHelp = objLine.UIElement.Points.ToList().Find(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z);
                                    if (objLine.UIElement.Points.Where(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z).ToList().FindIndex(p => p.Y == eli.Center.Y && p.Z == eli.Center.Z) != -1)
                                    {
                                        eli.Center = new Point3D(pHelp.X, eli.Center.Y, eli.Center.Z);
                                        break;
                                    }
                                }
                                else
                                {
                                    pHelp = objLine.UIElement.Points.ToList().Find(p => p.X == eli.Center.X && p.Z == eli.Center.Z);
                                    if (objLine.UIElement.Points.Where(p => p.X == eli.Center.X && p.Z == eli.Center.Z).ToList().FindIndex(p => p.X == eli.Center.X && p.Z == eli.Center.Z) != -1)
                                    {
                                        eli.Center = new Point3D(eli.Center.X, pHelp.Y, eli.Center.Z);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (CLine objLine in objFigure.Lines.Where(p => p.IsSecondFigureLine == true && 
                                                                        !p.ParentFigure.IsConnectionFigure &&
                                                                       (objFigure.ConnectPoints &&
                                                                       ((objFigure.ChildFigures.Where(q => q.IsConnectionFigure &&
                                                                                                        q.IsMeasured &&
                                                                                                        q.IsSecondFigure == false).Count() ==
                                                                         objFigure.ChildFigures.Where(q => !q.IsConnectionFigure &&
                                                                                                           !q.ParentFigure.IsSecondFigure).Count() - 1) ||
                                                                        objFigure.ConnectionLineChains.Find(q => q.Split(',').Contains(p.ParentFigure.FigureName)) != null) ||
                                                                    p.ParentFigure == figLastParent))
                                                                    .ToArray())
                        {
                            Point3D pHelp = objLine.UIElement.Points.ToList().Find(p => p.X == eli.Center.X && p.Y == eli.Center.Y);
                            if (objLine.UIElement.Points.Where(p => p.X == eli.Center.X && p.Y == eli.Center.Y).ToList().FindIndex(p => p.X == eli.Center.X && p.Y == eli.Center.Y) != -1)
                            {
                                eli.Center = new Point3D(eli.Center.X, eli.Center.Y, pHelp.Z);
                                break;
                            }
                        }
                    }

                    // The marker becomes part of the figure model, so it renders together with the
                    // freshly built figure.
                    this.objFigureDrawer.FigureModel3D.Children.Add(eli);
                }
            }

            // The assessment scala is only created when an assessment axis is drawn. Otherwise the
            // field is cleared, so no scala is added below.
            this.MainScala = this.objFigureDrawer.CoordinateSystem.Scala.CreateMainScala();
            if(this.objFigureDrawer.CoordinateSystem.DrawAssessmentAxis == true)
            {
                this.AssessmentScala = this.objFigureDrawer.CoordinateSystem.Scala.CreateAssessmentScala();
            }
            else
            {
                this.AssessmentScala = null;
            }

            this.hvpFigure.Children.Add(this.MainScala);
            if(this.AssessmentScala != null)
            {
                this.hvpFigure.Children.Add(this.AssessmentScala);
            }
           
            // These references are updated even when the assessment scala is null.
            this.PreviousMainScala = this.MainScala;
            this.PreviousAssessmentScala = this.AssessmentScala;

            // Lights are added after all geometry.
            ModelVisual3D mv3d = this.CreateLights();
            this.hvpFigure.Children.Add(mv3d);

            // Rotation is switched on before the camera is changed, and afterwards it takes the
            // drawer's setting.
            this.hvpFigure.IsRotationEnabled = true;
            // A direction or up vector from the drawer overrides the figure's camera direction and
            // the current up direction. The casts unwrap nullable values already checked for null.
            if (objFigureDrawer.CameraDirection != null)
                vecCameraDirection = (Vector3D)objFigureDrawer.CameraDirection;

            if (objFigureDrawer.UpDirection != null)
                this.hvpFigure.Camera.UpDirection = (Vector3D)objFigureDrawer.UpDirection;

            // The camera is turned with zero animation time whenever either the argument or the
            // drawer asks for a new position.
            if (blnSetCameraPosition || objFigureDrawer.SetCameraPosition)
            {
                this.hvpFigure.ChangeCameraDirection(vecCameraDirection, 0);
            }

            this.hvpFigure.IsRotationEnabled = objFigureDrawer.IsRotationEnabled;
            this.hvpFigure.Cursor = System.Windows.Input.Cursors.Hand;

            // Measurement value visibility and the depth offset are applied again, because every
            // visual was recreated above.
            this.SetMeasurementValuesVisibility(this.measurementValuesVisibility);
            this.SetDepthOffset();

            // With manual fit selected the method ends here, so the view is not zoomed.
            if (this.blnIsManualFitSelected)
                return;

            // Zoom runs if either the argument or the drawer's Zoom flag is set.
            if (blnZoom || objFigureDrawer.Zoom)
                this.ZoomFigure();

            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Zeichnet die importierten Punkte
        /// </summary>
        public void DrawImportedPoints()
        {
            // Repeats the imported-point dispatch against the existing drawer, without rebuilding
            // the viewport. For children, only work plates get boxes and every other child type
            // gets pipes, so each child is drawn once.
            if (objFigure.ViewMode3D == enmViewMode3D.PitchAndRollBlocks || objFigure.FigureType == enmFigureType.WorkPlate)
            {
                this.objFigureDrawer.DrawImportedBoxes(this.lstImportedFigurePoints, objFigure.FigureType);
            }
            else
            {
                if (objFigure.FigureType == enmFigureType.Spindle || objFigure.FigureType == enmFigureType.RotaryPlate)
                {
                    this.objFigureDrawer.DrawImportedPipes(this.lstImportedFigurePoints, objFigure.FigureType);
                }
                else if (objFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.Spindle ||
                                                                p.FigureType == enmFigureType.RotaryPlate ||
                                                                p.FigureType == enmFigureType.WorkPlate).Count() > 0)
                {
                    foreach (CFigure figChild in objFigure.ChildFigures)
                    {
                        if (figChild.FigureType == enmFigureType.WorkPlate)
                            this.objFigureDrawer.DrawImportedBoxes(this.lstImportedFigurePoints, figChild.FigureType);
                        else
                            this.objFigureDrawer.DrawImportedPipes(this.lstImportedFigurePoints, figChild.FigureType);
                    }
                }
                else
                {
                    this.objFigureDrawer.DrawImportedPoints(this.lstImportedFigurePoints);
                }
            }
        }

        /// <summary>
        /// Löst das Event aus, das den Assesment-Wert aus der Figure-Klasse aktualisiert
        /// </summary>
        /// <param name="fig">Die Figure deren Feature gerade aktualisiert wird</param>
        public void OnAssessmentChanged(CFigure fig)
        {
            // The figure is wrapped in SFigureAssessmentChangedArgs with this control as sender.
            // Without subscribers the null-conditional call does nothing.
            this.AssessmentChanged?.Invoke(this, new SFigureAssessmentChangedArgs(fig));
        }
    }
}
