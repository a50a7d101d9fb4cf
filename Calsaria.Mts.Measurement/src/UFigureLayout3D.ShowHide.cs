/*
 * Drives what the 3D figure viewport shows and how it reacts to the mouse. Line visuals are added
 * to or removed from the figure's visual, and a set of alignment arrows is shown, hidden and
 * positioned under chosen steps of the first line. Refresh overloads route to SetFigure, and
 * billboard text depth offsets are set by projection mode. Clicks and hovers are probed over a 5
 * by 5 pixel grid around the cursor so that thin geometry is easier to hit.
 */
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using Calsaria.Mts;

using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Interaction logic for UFigureLayout3D.xaml
    /// </summary>
    public partial class UFigureLayout3D : UserControl
    {

        /// <summary>
        /// Visible when a coordinate of pt.Height equals the min or max height point on an axis and
        /// that axis, after Abs(), is among the inclination directions. Z is also compared after
        /// rounding to 9 decimals, so Z values differing only past that digit still count as equal.
        /// </summary>
        private static Visibility GetVisibilityForMinimusMaximus(CPoint3DEx pt, CPoint3D ptMinHeight, List<enmMeasurementDirection> lstInclinationDirections, CPoint3D ptMaxHeight)
        {
            Visibility vsResult = Visibility.Hidden;
            if ((pt.Height.X == ptMinHeight.X && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.X)) ||
                (pt.Height.Y == ptMinHeight.Y && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.Y)) ||
                (pt.Height.Z == ptMinHeight.Z && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.Z)) ||
                ((Math.Round(pt.Height.Z, 9, MidpointRounding.AwayFromZero) == Math.Round(ptMinHeight.Z, 9, MidpointRounding.AwayFromZero) && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.Z))) ||
                (pt.Height.X == ptMaxHeight.X && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.X)) ||
                (pt.Height.Y == ptMaxHeight.Y && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.Y)) ||
                (pt.Height.Z == ptMaxHeight.Z && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.Z)) ||
                ((Math.Round(pt.Height.Z, 9, MidpointRounding.AwayFromZero) == Math.Round(ptMaxHeight.Z, 9, MidpointRounding.AwayFromZero) && (from p in lstInclinationDirections select p.Abs()).Contains(enmMeasurementDirection.Z))))
            {
                vsResult = Visibility.Visible;
            }
            return vsResult;
        }
        /// <summary>
        /// Unlike the min/max check above, this one ignores measurement directions and tests only
        /// against the minimum: any one matching coordinate makes the point visible.
        /// </summary>
        private Visibility GetVisibilityForMinMaxEnpoints(CPoint3DEx pt, CPoint3D ptMinHeight)
        {
            Visibility vsResult = Visibility.Hidden;
            if (pt.Height.X == ptMinHeight.X || pt.Height.Y == ptMinHeight.Y || pt.Height.Z == ptMinHeight.Z)
            {
                vsResult = Visibility.Visible;
            }
            return vsResult;
        }

        /// <summary>
        /// The figure visual is looked up among the viewport's children on each pass. If it is not
        /// there, showing adds nothing, and the lookups return null so hiding removes nothing.
        /// </summary>
        public void ShowHideLine(enmLineType lineType, bool blnShow)
        {
            foreach (CLine ln in objFigureDrawer.Figure.Lines.FindAll(l => l.LineType == lineType))
            {
                ModelVisual3D figureElement = hvpFigure.Children.OfType<ModelVisual3D>().FirstOrDefault(element => element == objFigureDrawer.Figure.UIElement) as ModelVisual3D;
                ModelVisual3D lineElement = figureElement?.Children.OfType<ModelVisual3D>().FirstOrDefault(element => element == ln.UIElement) as ModelVisual3D;
                // Each add first checks that the visual is not already a child, so calling show
                // twice adds no duplicates.
                if (blnShow)
                {
                    if (lineElement  == null && figureElement != null && ln.UIElement != null) figureElement.Children.Add(ln.UIElement);
                    // A line without its own visual is drawn by its steps, so each step's two
                    // visuals are added instead.
                    if (ln.UIElement == null)
                    {
                        foreach (CStep stp in ln.Steps)
                        {
                            if (figureElement?.Children.OfType<ModelVisual3D>().FirstOrDefault(element => element == stp.UIElement) == null && figureElement != null && stp.UIElement != null) figureElement.Children.Add(stp.UIElement);
                            if (figureElement?.Children.OfType<ModelVisual3D>().FirstOrDefault(element => element == stp.UIElement2) == null && figureElement != null && stp.UIElement2 != null) figureElement.Children.Add(stp.UIElement2);
                        }
                    }
                }
                else
                {
                    // Step visuals are removed whether or not the line has its own visual, so
                    // hiding works for either way of drawing a line.
                    if (lineElement != null) figureElement.Children.Remove(ln.UIElement);
                    foreach (CStep stp in ln.Steps)
                    {
                        if (figureElement?.Children.OfType<ModelVisual3D>().FirstOrDefault(element => element == stp.UIElement) != null && figureElement != null) figureElement.Children.Remove(stp.UIElement);
                        if (figureElement?.Children.OfType<ModelVisual3D>().FirstOrDefault(element => element == stp.UIElement2) != null && figureElement != null) figureElement.Children.Remove(stp.UIElement2);
                    }
                }
            }

        }

        public void ShowAlignmentHelpElements()
        {
            // The viewport holds the alignment arrows as one container visual; the arrows are then
            // placed under steps 1 and 2 of the first line.
            hvpFigure.Children.Add(objFigureDrawer.AlignmentHelpElements);
            SetAlignmentStepPosition(1, objFigure.AlignmentHelpStep1);
            SetAlignmentStepPosition(2, objFigure.AlignmentHelpStep2);
        }

        public void HideAlignmentHelpElements()
        {
            hvpFigure.Children.Remove(objFigureDrawer.AlignmentHelpElements);
        }

        /// <summary>
        /// bytAlignmentHelpStep is the 1-based index of the arrow in the container, and
        /// intStepNumber selects the step by StepNumberInLine. Lines.First() throws if the figure
        /// has no lines. An unknown step number or a container with too few arrows leaves the arrow
        /// where it is.
        /// </summary>
        public void SetAlignmentStepPosition(byte bytAlignmentHelpStep, int intStepNumber)
        {
            CLine ln = objFigure.Lines.First();
            CStep stp = ln.Steps.FirstOrDefault(s => s.StepNumberInLine == intStepNumber);
            if (stp == null) return;

            // The offset below the step is 2% of the line width for NEGATIVE_X_POSITIVE_YP lines
            // and 2% of the length otherwise. Example: Length 1000 gives 20.
            double dblRelationFromAxisToOutsideCooordinate = ln.Direction == enmDirection.NEGATIVE_X_POSITIVE_YP ? ln.LineSize.Width * 0.02 : ln.LineSize.Length * 0.02;
            ModelVisual3D modArrows = objFigureDrawer.AlignmentHelpElements;
            if (modArrows.Children.Count < bytAlignmentHelpStep) return;
            TruncatedConeVisual3D truArrow = (TruncatedConeVisual3D)modArrows.Children[bytAlignmentHelpStep - 1];

            // The arrow is centred on the step along the line's run axis, Y for this direction and
            // X otherwise. It is placed below Point1 by the offset plus the cone height. Example:
            // Point1 (0,0,0), StepLength 100, offset 20, height h gives Origin (50,0,-20-h) on the
            // X branch.
            if (ln.Direction == enmDirection.NEGATIVE_X_POSITIVE_YP)
            {
                truArrow.Origin = new Point3D(stp.Point1.X, stp.Point1.Y + stp.StepLength / 2, stp.Point1.Z - dblRelationFromAxisToOutsideCooordinate - truArrow.Height);
            }
            else
            {
                truArrow.Origin = new Point3D(stp.Point1.X + stp.StepLength / 2, stp.Point1.Y, stp.Point1.Z - dblRelationFromAxisToOutsideCooordinate - truArrow.Height);
            }
        }
        #region Interface Implementation

        /// <summary>
        /// Only sets a flag. With no counter, one ResumeLayout clears any number of SuspendLayout
        /// calls.
        /// </summary>
        public void SuspendLayout()
        {
            this.blnIsLayoutSuspended = true;
        }

        public void ResumeLayout()
        {
            this.blnIsLayoutSuspended = false;
        }

        public void Refresh()
        {
            // Defaults: keep the camera position but zoom.
            this.Refresh(false, true);
        }

        public void Refresh(bool blnSetCameraPosition, bool blnZoom)
        {
            this.SetFigure(this.objFigure, blnSetCameraPosition, blnZoom);
        }

        public void Refresh(CFigure fig, bool blnSetCameraPosition, bool blnZoom)
        {
            // Replaces the displayed figure with fig, whereas the other overloads redraw
            // objFigure.
            this.SetFigure(fig, blnSetCameraPosition, blnZoom);
        }

        private List<DependencyObject> HitTest(MouseButtonEventArgs e)
        {
            // Tests the 25 points from p-2 to p+2 on each axis, so a click up to 2 pixels from a
            // visual can still hit it.
            Point p = e.GetPosition(hvpFigure);
            int blurFactor = 2;
            // Returns the shared field, not a copy, so the next call clears a list an earlier
            // caller may still hold.
            lstHitTestResult.Clear();
            for (double x = p.X - blurFactor; x <= p.X + blurFactor; x++)
            {
                for (double y = p.Y - blurFactor; y <= p.Y + blurFactor; y++)
                {
                    var parameters = new PointHitTestParameters(new Point(x, y));
                    VisualTreeHelper.HitTest(hvpFigure, null, MyHitTestResult, parameters);
                }
            }
            return lstHitTestResult;
        }

        private void SetDepthOffset()
        {
            // Nothing to update before a figure drawer exists. Orthographic views get much smaller
            // offsets than perspective ones, and scale labels use their own pair of values.
            if (objFigureDrawer != null)
            {
                foreach (BillboardTextVisual3D btv in objFigureDrawer.BillBoardVisuals)
                {
                    btv.DepthOffset = hvpFigure.Orthographic ? 1E-06 : 0.01;
                }
                foreach (BillboardTextVisual3D btv in objFigureDrawer.CoordinateSystem.Scala.BillBoardTextVisuals)
                {
                    btv.DepthOffset = hvpFigure.Orthographic ? 0.000025 : 0.005;
                }
            }
        }


        #endregion Interface Implementation

        #region Event Handler

        protected void HoverFigure(MouseEventArgs e)
        {
            var revealed = false;

            Point p = e.GetPosition(hvpFigure);
            int blurFactor = 2;
            // Probes the same 5 by 5 grid as HitTest, but with FindNearestPoint, and it keeps
            // probing after a hit.
            for (double x = p.X - blurFactor; x <= p.X + blurFactor; x++)
            {
                for (double y = p.Y - blurFactor; y <= p.Y + blurFactor; y++)
                {
                    if (hvpFigure.FindNearestPoint(new Point(x, y)).HasValue)
                    {
                        revealed = true;
                    }
                }
            }

            // OverrideCursor applies to the whole application, so the hand or arrow chosen here
            // replaces every element's own cursor until it is set again.
            if (revealed)
            {
                Mouse.OverrideCursor = Cursors.Hand;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        #endregion Event Handler

    }
}
