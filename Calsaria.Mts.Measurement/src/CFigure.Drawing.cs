/*
 * Corrects the stored reference angles of a figure's measuring steps, and draws the figure as a 2D
 * outline with its name and as a 3D text label. UpdateMeasuredReferenceAngles visits every step of
 * every line, or hands the work to the non-connection children of a complex figure. For each step
 * angle it writes ReferenceAngle as a raw per-axis angle shifted by the matching offset in
 * ptFirstStepReferenceAngles: positive inclination directions subtract the offset and negative
 * ones add it. The 2D methods scale model coordinates by a scale factor, add the control margins
 * and, for names, flip Y against the layout height. DrawFigureName3D places, orients and sizes a
 * text visual per base figure and adds it to the figure's 3D visual. Several virtual members do
 * nothing in this class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Mts;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Grundklasse der Figuren nach dem Baukastenprinzip.
    /// </summary>
    public abstract partial class CFigure : CDatabase
    {
        #region Public methods

        /// <summary>
        /// Rewrites ReferenceAngle on the step angles of this figure's lines and reads the offsets
        /// in ptFirstStepReferenceAngles, so those offsets must hold the first-step values before
        /// the call.
        /// </summary>
        public void UpdateMeasuredReferenceAngles()
            
        {
            // A complex figure only delegates: each child that is not a connection figure corrects
            // its own steps, and the parent's own lines are left untouched because of the return.
            if (IsComplexFigure)
            {
                foreach (var childFigure in lstChildFigures.Where(p => !p.IsConnectionFigure))
                {
                    childFigure.UpdateMeasuredReferenceAngles();
                }

                return;
            }

            var lineX = FirstLineX;
            var lineY = FirstLineY;
            var lineZ = FirstLineZ;
            var lineD = FirstLineD;

            var firstStepLineXObj = lineX?.FirstStep;
            var firstStepLineYObj = lineY?.FirstStep;
            var firstStepLineZObj = lineZ?.FirstStep;
            var firstStepLineDObj = lineD?.FirstStep;

            var lineXstepAngleOnBaseZPos =
                firstStepLineXObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ);
            var lineXstepAngleOnBaseYPos =
                firstStepLineXObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosY);
            var lineYStepAngleOnBaseZPos =
                firstStepLineYObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ);
            var lineYstepAngleOnBaseXPos =
                firstStepLineYObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosX);
            var lineZstepAngleOnBaseXPos =
                firstStepLineZObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosX);
            var lineZstepAngleOnBaseYPos =
                firstStepLineZObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosY);
            var lineDstepAngleOnBaseYPos =
                firstStepLineDObj?.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ);

            var referenceAngleXY = lineXstepAngleOnBaseYPos?.ReferenceAngle;
            var referenceAngleXZ = lineXstepAngleOnBaseZPos?.ReferenceAngle;
            var referenceAngleYX = lineYstepAngleOnBaseXPos?.ReferenceAngle;
            var referenceAngleYZ = lineYStepAngleOnBaseZPos?.ReferenceAngle;
            var referenceAngleZY = lineZstepAngleOnBaseYPos?.ReferenceAngle;
            var referenceAngleZX = lineZstepAngleOnBaseXPos?.ReferenceAngle;
            var referenceAngleDZ = lineDstepAngleOnBaseYPos?.ReferenceAngle;


            // Working values shared by all cases; every case assigns the ones it reads before
            // using them, so nothing carries over from one step angle to the next.
            double x = 0;
            double y = 0;
            double z = 0;
            double d = 0;
           var bHasRotation =false;
            // FirstOrDefault yields null when no non-measurement device lies on that axis; the
            // rotation checks below test for that null before touching Device.
            var deviceX = lstFigureDevices.FirstOrDefault(fd =>
                !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX);

            var deviceY = lstFigureDevices.FirstOrDefault(fd =>
                !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY);

            foreach (var l in lstLines)
            {
                foreach (var step in l.Steps)
                {
                    // Heading of the step in the XY plane in degrees. A step from (0,0) to (1,1)
                    // gives 45, one from (0,0) to (-1,0) gives 180, and a zero-length step gives 0
                    // because Math.Atan2(0,0) is 0.
                    var yaw = Math.Atan2((step.Point2.Y - step.Point1.Y), (step.Point2.X - step.Point1.X)) * 180 / Math.PI;
                // The step's device direction, compared after Abs(), selects which raw axis angle
                // is read and which first-step offsets are applied.
                switch (step.DeviceDirection.Abs())
                    {
                        case enmMeasurementDirection.PosX:
                        {
                        // Inclination directions that no case lists leave the step angle's
                        // ReferenceAngle as it was.
                        foreach (var stepAngle in step.StepAngles)
                            {
                                switch (stepAngle.InclinationDirection)
                                {
                                    // Positive Z inclination subtracts both offsets. Example:
                                    // ReferenceAngleX 0.5 and XZ 0.2 give x = 0.3.
                                    case enmMeasurementDirection.PosZ:
                                        x = stepAngle.ReferenceAngleX;
                                        y = stepAngle.ReferenceAngleY;

                                        x -= ptFirstStepReferenceAngles.XZ;
                                        y -= ptFirstStepReferenceAngles.YZ;


                                        // Only when both axis devices exist, each has a Device
                                        // attached and HasRotation is set are x and y merged with
                                        // the step's yaw by CMts.GetResultingAngle, and
                                        // bHasRotation is raised.
                                        if (deviceX != null &&
                                            deviceY != null &&
                                            deviceX.Device != null &&
                                            deviceY.Device != null &&
                                            HasRotation)
                                        {
                                            stepAngle.ReferenceAngle = (double)CMts.GetResultingAngle((double)x, (double)y, yaw);
                                            bHasRotation = true;
                                        }

                                        // The plain X component becomes the reference only while
                                        // bHasRotation is still false.
                                        if (!bHasRotation)
                                        {
                                            stepAngle.ReferenceAngle = x;
                                        }

                                        break;
                                    // Mirror of the positive case with the offsets added. Example:
                                    // ReferenceAngleX 0.5 and XZ 0.2 give x = 0.7.
                                    case enmMeasurementDirection.NegZ:
                                        x = stepAngle.ReferenceAngleX;
                                        y = stepAngle.ReferenceAngleY;

                                        x += ptFirstStepReferenceAngles.XZ;
                                        y += ptFirstStepReferenceAngles.YZ;

                                        if (deviceX != null &&
                                            deviceY != null &&
                                            deviceX.Device != null &&
                                            deviceY.Device != null &&
                                            HasRotation)
                                        {
                                            stepAngle.ReferenceAngle = (double)CMts.GetResultingAngle((double)x, (double)y, yaw);
                                            bHasRotation = true;
                                        }

                                        if (!bHasRotation)
                                        {
                                            stepAngle.ReferenceAngle = x;
                                        }

                                        break;
                                    // A Y inclination on an X step involves only one axis, so
                                    // there is no rotation merge: the X raw angle is shifted by
                                    // the XY offset.
                                    case enmMeasurementDirection.PosY:
                                        x = stepAngle.ReferenceAngleX;
                                        x -= ptFirstStepReferenceAngles.XY;

                                        stepAngle.ReferenceAngle = x;
                                        break;
                                    case enmMeasurementDirection.NegY:
                                        x = stepAngle.ReferenceAngleX;
                                        x += ptFirstStepReferenceAngles.XY;

                                        stepAngle.ReferenceAngle = x;
                                        break;
                                }
                            }
                        }
                            break;
                        // Steps along Y follow the same scheme as X steps. The fallback keeps the
                        // Y component, and an X inclination is corrected by the YX offset.
                        case enmMeasurementDirection.PosY:
                        {
                        foreach (var stepAngle in step.StepAngles)
                            {
                                switch (stepAngle.InclinationDirection)
                                {
                                    case enmMeasurementDirection.PosZ:
                                        x = stepAngle.ReferenceAngleX;
                                        y = stepAngle.ReferenceAngleY;

                                        x -= ptFirstStepReferenceAngles.XZ;
                        
                                        y -= ptFirstStepReferenceAngles.YZ;
                                    
                                      
                                        // Same rotation condition as for X steps, with x and y
                                        // passed to GetResultingAngle in the same order; only the
                                        // fallback component differs.
                                        if (deviceX != null &&
                                            deviceY != null &&
                                            deviceX.Device != null &&
                                            deviceY.Device != null &&
                                            HasRotation)
                                        {
                                            stepAngle.ReferenceAngle =
                                                (double)CMts.GetResultingAngle(x, y, yaw);
                                            bHasRotation = true;
                                        }

                                        if (!bHasRotation)
                                        {
                                            // Without the rotation merge, the Y component is the
                                            // reference for a Y step.
                                            stepAngle.ReferenceAngle = y;
                                        }

                                        break;
                                    case enmMeasurementDirection.NegZ:
                                        x = stepAngle.ReferenceAngleX;
                                        y = stepAngle.ReferenceAngleY;

                                        x += ptFirstStepReferenceAngles.XZ;
                                        y += ptFirstStepReferenceAngles.YZ;

                                        if (deviceX != null &&
                                            deviceY != null &&
                                            deviceX.Device != null &&
                                            deviceY.Device != null &&
                                            HasRotation)
                                        {
                                            stepAngle.ReferenceAngle =
                                                (double)CMts.GetResultingAngle(x, y, yaw);
                                            bHasRotation = true;
                                        }

                                        if (!bHasRotation)
                                        {
                                            stepAngle.ReferenceAngle = y;
                                        }

                                        break;
                                    // An X inclination on a Y step shifts only the Y raw angle, by
                                    // the YX offset.
                                    case enmMeasurementDirection.PosX:
                                        y = stepAngle.ReferenceAngleY;
                                        y -= ptFirstStepReferenceAngles.YX;

                                        stepAngle.ReferenceAngle = y;
                                        break;
                                    case enmMeasurementDirection.NegX:
                                        y = stepAngle.ReferenceAngleY;
                                        y += ptFirstStepReferenceAngles.YX;

                                        stepAngle.ReferenceAngle = y;
                                        break;
                                }
                            }
                        }
                            break;
                        // Steps along Z read only ReferenceAngleZ. X inclinations take the ZX
                        // offset and Y inclinations the ZY offset, with the offset added for
                        // negative directions. Example: 0.4 with ZX 0.1 gives 0.3 for PosX and 0.5
                        // for NegX.
                        case enmMeasurementDirection.PosZ:
                        {
                            foreach (var stepAngle in step.StepAngles)
                            {
                                switch (stepAngle.InclinationDirection)
                                {
                                    case enmMeasurementDirection.PosX:
                                        z = stepAngle.ReferenceAngleZ;

                                        z -= ptFirstStepReferenceAngles.ZX;

                                        stepAngle.ReferenceAngle = z;
                                        break;
                                    case enmMeasurementDirection.NegX:
                                        z = stepAngle.ReferenceAngleZ;

                                        z += ptFirstStepReferenceAngles.ZX;

                                        stepAngle.ReferenceAngle = z;
                                        break;
                                    case enmMeasurementDirection.PosY:
                                        z = stepAngle.ReferenceAngleZ;

                                        z -= ptFirstStepReferenceAngles.ZY;

                                        stepAngle.ReferenceAngle = z;
                                        break;
                                    case enmMeasurementDirection.NegY:
                                        z = stepAngle.ReferenceAngleZ;

                                        z += ptFirstStepReferenceAngles.ZY;

                                        stepAngle.ReferenceAngle = z;
                                        break;
                                }
                            }
                        }
                            break;
                        // The inner test on the unfolded DeviceDirection separates steps that are
                        // exactly PosDiagonal from any other direction that Abs() maps onto this
                        // case.
                        case enmMeasurementDirection.PosDiagonal:
                        {
                            foreach (var stepAngle in step.StepAngles)
                            {
                                // An exact PosDiagonal step is shifted by the DZ offset; continue
                                // skips the second switch, so that angle is not corrected a second
                                // time.
                                if (step.DeviceDirection == enmMeasurementDirection.PosDiagonal)
                                {
                                    switch (stepAngle.InclinationDirection)
                                    {
                                        case enmMeasurementDirection.PosZ:
                                            d = stepAngle.ReferenceAngleD;

                                            d -= ptFirstStepReferenceAngles.DZ;

                                            stepAngle.ReferenceAngle = d;
                                            break;
                                        case enmMeasurementDirection.NegZ:
                                            d = stepAngle.ReferenceAngleD;

                                            d += ptFirstStepReferenceAngles.DZ;

                                            stepAngle.ReferenceAngle = d;
                                            break;
                                    }

                                    continue;
                                }

                                // Any other direction that reaches this case shifts
                                // ReferenceAngleD by the XY offset instead of DZ.
                                switch (stepAngle.InclinationDirection)
                                {
                                    case enmMeasurementDirection.PosZ:
                                        d = stepAngle.ReferenceAngleD;

                                        d -= ptFirstStepReferenceAngles.XY;

                                        stepAngle.ReferenceAngle = d;
                                        break;
                                    case enmMeasurementDirection.NegZ:
                                        d = stepAngle.ReferenceAngleD;

                                        d += ptFirstStepReferenceAngles.XY;

                                        stepAngle.ReferenceAngle = d;
                                        break;
                                }
                            }
                        }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one semicolon-separated row per step, first for the longitudinal and then for the
        /// transversal lines: line number, step number, axis tag X or Y, both endpoint coordinates
        /// and the first step angle with 13 decimals.
        /// </summary>
        private void ExportFigureTemp()
        {
            StreamWriter w = new StreamWriter("c:\\temp\\figure.csv");

            foreach (var l in LongitudinalLines)
            {
                foreach (var step in l.Steps)
                {
                    var sOut = l.LineNumber + ";";
                    sOut += step.StepNumber + ";";
                    sOut += "X;";
                    sOut += step.Point1.X + ";";
                    sOut += step.Point1.Y + ";";
                    sOut += step.Point1.Z + ";";
                    sOut += step.Point2.X + ";";
                    sOut += step.Point2.Y + ";";
                    sOut += step.Point2.Z + ";";

                    // First() throws InvalidOperationException for a step without step angles, and
                    // the rows written before it stay unclosed in the writer.
                    sOut += step.StepAngles.First().Angle.ToString("0.0000000000000") + ";";


                    w.WriteLine(sOut);
                }
            }

            foreach (var l in TransversalLines)
            {
                foreach (var step in l.Steps)
                {
                    var sOut = l.LineNumber + ";";
                    sOut += step.StepNumber + ";";
                    sOut += "Y;";
                    sOut += step.Point1.X + ";";
                    sOut += step.Point1.Y + ";";
                    sOut += step.Point1.Z + ";";
                    sOut += step.Point2.X + ";";
                    sOut += step.Point2.Y + ";";
                    sOut += step.Point2.Z + ";";

                    sOut += step.StepAngles.First().Angle.ToString("0.0000000000000") + ";";
                    w.WriteLine(sOut);
                }
            }

            w.Close();
            w.Dispose();
            w = null;
        }

        /// <summary>
        /// The base implementation draws nothing.
        /// </summary>
        public virtual void DrawFigureObject(Graphics g, double dblScaleFactor, Padding margin)
        {
        }

        /// <summary>
        /// The base version returns an empty list and leaves the caller's point list as it is; ref
        /// lets an override replace that list object.
        /// </summary>
        public virtual List<ModelVisual3D> CreateFigureObject3D(ref List<KeyValuePair<string, Point3D>> lstFigurePoints)
        {
            return new List<ModelVisual3D>();
        }

        /// <summary>
        /// Setzt die Flags DeviceRotationFlag der Geräte.
        /// Muss vor jeder Messung durchgeführt werden, damit sicher gestellt ist, dass
        /// die Geräte auch alle Schritte rotieren.
        /// </summary>
        public virtual void SetDeviceRotationFlags()
        {
        }

        /// <summary>
        /// No-op in this class, like AutoArrangeChildFigures below.
        /// </summary>
        public virtual void CloseFigure()
        {
        }

        public virtual void AutoArrangeChildFigures()
        {
           
        }

        #endregion

        #region Methods for 2D
        /// <summary>
        /// Vordefinierte Methode um ein gefülltes Figurobjekt zu zeichnen.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="dblScaleFactor"></param>
        /// <param name="controlMargin"></param>
        public virtual void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin)
        {
            // A complex figure without children has nothing to enclose, so nothing is painted.
            if (figureType == enmFigureType.ComplexFigure && lstChildFigures.Count == 0)
            {
                return;
            }

            // Child figures get a darker fill at alpha 10, while stand-alone figures use plain
            // dark gray at alpha 5.
            Brush bshObjectFill = this.IsChildFigure
                ? new SolidBrush(Color.FromArgb(10, ControlPaint.Dark(Color.DarkGray)))
                : new SolidBrush(Color.FromArgb(5, Color.DarkGray));
            Pen p = new Pen(Color.DarkGray, 1);

            p.DashStyle = DashStyle.Dash;

            // A complex figure that is itself a child draws at the margin origin instead of its
            // own location. Example: ObjectLocation.X 2, scale 100 and left margin 10 give x =
            // 210.
            float x = (float)(((IsComplexFigure && IsChildFigure) ? 0 : ObjectLocation.X) * dblScaleFactor) + controlMargin.Left;
            float y = (float)(((IsComplexFigure && IsChildFigure) ? 0 : ObjectLocation.Y) * dblScaleFactor) + controlMargin.Top;
            // Length maps to the horizontal extent and Width to the vertical one; Y is not flipped
            // here, unlike in DrawFigureName.
            float w = (float)(ObjectSize.Length * dblScaleFactor);
            float h = (float)(ObjectSize.Width * dblScaleFactor);

            // Nothing is drawn for a zero length or width, or when ObjectSize equals FigureSize
            // within 0.001; the coordinates computed above have no side effects.
            if (ObjectSize.Length == 0 || 
                ObjectSize.Width == 0 ||
                FigureSize.Equals(ObjectSize, 0.001))
            {
                return;
            }

            e.Graphics.FillRectangle(bshObjectFill, x, y, w, h);
            
            e.Graphics.DrawRectangle(p, x, y, w, h);
        }

        /// <summary>
        /// Variant that shifts the rectangle back by one step distance in X and by dblOffset minus
        /// a step distance in Y, and takes its size from the arguments; the size test below still
        /// checks ObjectSize, not dblLength and dblWidth.
        /// </summary>
        public virtual void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin, 
            double dblOffset, double dblStepDistanceX, double dblStepDistanceY, double dblLength, double dblWidth)
        {
            if (figureType == enmFigureType.ComplexFigure && lstChildFigures.Count == 0)
            {
                return;
            }

            Brush bshObjectFill = this.IsChildFigure
                ? new SolidBrush(Color.FromArgb(10, ControlPaint.Dark(Color.DarkGray)))
                : new SolidBrush(Color.FromArgb(5, Color.DarkGray));
            Pen p = new Pen(Color.DarkGray, 1);

            p.DashStyle = DashStyle.Dash;

            // Example: ObjectLocation (1,1), step distances 0.1, dblOffset 0.2, scale 100 and zero
            // margins give x = 90 and y = (1 + 0.2 − 0.1) × 100 = 110.
            float x = (float)(((IsComplexFigure && IsChildFigure) ? 0 : ObjectLocation.X - dblStepDistanceX) * dblScaleFactor) + controlMargin.Left;
            float y = (float)(((IsComplexFigure && IsChildFigure) ? 0 : ObjectLocation.Y + dblOffset -
                               dblStepDistanceY) * dblScaleFactor) + controlMargin.Top;
            float w = (float)(dblLength * dblScaleFactor);
            float h = (float)(dblWidth * dblScaleFactor);

            if (ObjectSize.Length == 0 ||
                ObjectSize.Width == 0 ||
                    FigureSize.Equals(ObjectSize, 0.001))
            {
                return;
            }

            e.Graphics.FillRectangle(bshObjectFill, x, y, w, h);

            e.Graphics.DrawRectangle(p, x, y, w, h);
        }

        /// <summary>
        /// Vordefinierte Methode um den Figurnamen zu zeichnen.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clrFigureName"></param>
        /// <param name="objFigureLayout"></param>
        public virtual void DrawFigureName(Graphics g, Color clrFigureName, UFigureLayout2D objFigureLayout)
        {
            // Centres the text on the computed anchor both horizontally and vertically, then
            // defers to the overload that takes the format.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            DrawFigureName(g, clrFigureName, objFigureLayout, sf);
        }

        /// <summary>
        /// Vordefinierte Methode um den Figurnamen zu zeichnen.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clrFigureName"></param>
        /// <param name="objFigureLayout"></param>
        /// <param name="sf"></param>
        public virtual void DrawFigureName(Graphics g, Color clrFigureName, UFigureLayout2D objFigureLayout, StringFormat sf)
        {
            // Um die Textpositionen dynamisch zu machen, wird zunächst anhand der kleinsten vorhanden X- bzw. Y-Position 
            // und dessen Abmessungen benutzt, um einen Offset zu bestimmen. So liegt zumindest der Figurname bei einem 
            // Wireframe (z.B. bei den mehrarmigen Winkeln oder Vierfach-Leisten) innerhalb des von der Figur belegten 
            // Bereichs.
            // Prüfe ob die aktuelle Figur ein Childelement ist.
            double dblEffectiveX = IsChildFigure 
                // Childelement: Prüfe kleinste X-Wert unter den Childelemente der übergeordneten Figur;                
                ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0d) 
                // Keine Childelement: Prüfe kleinste X-Wert der Figur und verwende 0, sofern der X-Wert nicht negativ ist.
                : Math.Min(FigureBounds.Location.X, 0d);
            // Example for X: child bounds starting at −0.5 and 1.0 give −0.5, and subtracting it
            // below moves the name 0.5 units to the right; with no negative bound the value is 0
            // and nothing shifts.
            double dblEffectiveY = IsChildFigure 
                // Childelement: Prüfe kleinste Y-Wert unter den Childelemente der übergeordneten Figur;
                ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0d) 
                // Keine Childelement: Prüfe kleinste Y-Wert der Figur und verwende 0, sofern der Y-Wert nicht negativ ist.
                : Math.Min(FigureBounds.Location.Y, 0d);

            // Den zunächst fest angenommenen Punkt für den Figurnamen bestimmen                        
            var ptFigureName = new PointF(
                (float)(ObjectLocation.X * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left), 
                (float)(objFigureLayout.Height - ObjectLocation.Y * objFigureLayout.ScaleFactor - objFigureLayout.Margin.Bottom));

            // Number of extra step distances added past the end of the step run when placing the
            // name: 0.1 by default, and 2, 0.5 or 0.25 for this figure type depending on the
            // parent's MeasureTwist and changeOfLocation.
            double dblXOffset = 0.1;
            // bei Winkelfiguren muss wegen ihrer implizierten Nullpunktsverschiebung X-Wert angeglichen werden
            if (this.figureType == enmFigureType.AngleCalsariaSCSLines)
            {
                dblXOffset = this.ParentFigure.MeasureTwist 
                    ? 2 
                    : this.ParentFigure.changeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions
                       ? 0.5
                        : 0.25;
            }

            // Horizontal is the plane's first axis times ScaleFactor plus the left margin.
            // Vertical is Height minus the second axis times ScaleFactor minus the bottom margin,
            // because screen Y grows downward.
            switch (objFigureLayout.CoordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    // Rotated children of a complex figure, except circles, put the name at the X
                    // projection of their step run, StepCountX × StepDistanceX ×
                    // cos(RotationAngle). Example: 10 steps of 0.1 at 60° add 0.5.
                    if (this.IsChildFigure && this.ParentFigure.FigureType == enmFigureType.ComplexFigure && this.RotationAngle != 0 &&
                        FigureType != enmFigureType.Circle && FigureType != enmFigureType.CircleWithTwist)
                    {
                        ptFigureName = new PointF(
                            (float)((ObjectLocation.X + ParentFigure.ObjectLocation.X - dblEffectiveX + StepCountX * StepDistanceX* Math.Cos(RotationAngle * Math.PI / 180)) * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left), 
                            (float)(objFigureLayout.Height - ((ObjectLocation.Y + ParentFigure.ObjectLocation.Y) - dblEffectiveY) * objFigureLayout.ScaleFactor - objFigureLayout.Margin.Bottom));
                    }
                    else if (this.IsChildFigure && !this.ParentFigure.MeasureLongitudinalLine)
                    {
                        ptFigureName = new PointF(
                            (float)(ObjectLocation.X + FirstLine.LineLocation.X * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left), 
                            (float)(objFigureLayout.Height - (ObjectLocation.Y + FirstLine.LineLocation.Y * objFigureLayout.ScaleFactor) - objFigureLayout.Margin.Bottom));
                    }
                    else if (this.IsChildFigure && this.ParentFigure.baseFigure == enmBaseFigures.CoplanarityTwoCircles)
                    {
                        // The first child is offset by 2.1 radii and any other child by 2 radii,
                        // with the radius multiplied by ScaleFactor.
                        ptFigureName = new PointF(
                            (float)(ObjectLocation.X + ParentFigure.ObjectLocation.X - dblEffectiveX + objFigureLayout.Margin.Left + (ParentFigure.ChildFigures.First() == this ? 2.1 : 2) * Radius * objFigureLayout.ScaleFactor), 
                            (float)(objFigureLayout.Height - ((ObjectLocation.Y + ParentFigure.ObjectLocation.Y) - dblEffectiveY) * objFigureLayout.ScaleFactor - objFigureLayout.Margin.Bottom));
                    }
                    else
                    {
                        // Default placement: a circle's name sits one radius to the right, and any
                        // other figure's name sits (StepCountX + dblXOffset) step distances along;
                        // e.g. 10 steps of 0.2 give 2.02. Children add the parent's location, and
                        // subtracting Radius before the flip moves the anchor down on screen.
                        ptFigureName = new PointF(
                            (float)((ObjectLocation.X + (this.IsChildFigure ? ParentFigure.ObjectLocation.X : 0) - dblEffectiveX + ((FigureType == enmFigureType.Circle || FigureType == enmFigureType.CircleWithTwist) ? Radius : (StepCountX + dblXOffset) * StepDistanceX)) * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left), 
                            (float)(objFigureLayout.Height - ((ObjectLocation.Y + (this.IsChildFigure ? ParentFigure.ObjectLocation.Y : 0)) - dblEffectiveY - Radius) * objFigureLayout.ScaleFactor - objFigureLayout.Margin.Bottom));
                    }
                    break;
                case enmCoordinatePlain.YZ:
                    // In the YZ plane, Y runs horizontally and Z vertically; no step lead is added
                    // and Z gets no shift for negative bounds.
                    ptFigureName = new PointF(
                        (float)((ObjectLocation.Y + (this.IsChildFigure ? ParentFigure.ObjectLocation.Y : 0) - dblEffectiveY) * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left),
                        (float)(objFigureLayout.Height - (ObjectLocation.Z + (this.IsChildFigure ? ParentFigure.ObjectLocation.Z : 0)) * objFigureLayout.ScaleFactor - objFigureLayout.Margin.Bottom));
                    break;
                case enmCoordinatePlain.XZ:
                    // In the XZ plane, X gets a lead of (StepCountZ + dblXOffset) Z step distances
                    // and Z runs vertically without a shift for negative bounds.
                    ptFigureName = new PointF(
                        (float)((ObjectLocation.X + (this.IsChildFigure ? ParentFigure.ObjectLocation.X : 0) - dblEffectiveX + ((StepCountZ + dblXOffset) * StepDistanceZ)) * objFigureLayout.ScaleFactor + objFigureLayout.Margin.Left), 
                        (float)(objFigureLayout.Height - (ObjectLocation.Z + (this.IsChildFigure ? ParentFigure.ObjectLocation.Z : 0)) * objFigureLayout.ScaleFactor - objFigureLayout.Margin.Bottom));
                    break;
            }

            // The text is turned into path geometry so that it can be rotated by a matrix before
            // it is filled.
            GraphicsPath gp = new GraphicsPath();

            if (figureType == enmFigureType.AngleCalsariaSCSLines)
            {
                // The first child of this type in the parent's list is labelled L2 and every later
                // one L1.
                if (this == this.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First())
                {
                    gp.AddString(Translation.txt_support + " L2",
                        new FontFamily("Calibri"),
                        (int)FontStyle.Bold,
                        30f * 1,
                        ptFigureName, sf);
                }
                else
                {
                    gp.AddString(Translation.txt_support + " L1",
                        new FontFamily("Calibri"),
                        (int)FontStyle.Bold,
                        30f * 1,
                        ptFigureName, sf);
                }
            }
            else
            {
                // Size 30 is given in the path's world units, so the name keeps the same size
                // whatever ScaleFactor is.
                gp.AddString(this.FigureName,
                    new FontFamily("Calibri"),
                    (int)FontStyle.Bold,
                    30f * 1,
                    ptFigureName, sf);
            }

            Matrix matrix = new Matrix(); //Create an empty Matrix

            // Rotates about the name's own anchor; the angle is negated because, with Y flipped, a
            // positive model angle appears as a negative rotation on screen.
            matrix.RotateAt(-(float)this.RotationAngle, ptFigureName);

            gp.Transform(matrix);

            // The path is only filled, with no outline stroke.
            g.FillPath(new SolidBrush(clrFigureName), gp);
        }

        #endregion

        #region Methods for 3D

        public virtual void DrawFigureName3D(ModelVisual3D mvFigure)
        {
            // These three vertical guideway base figures are labelled by DrawFigureNameGuideway,
            // and nothing below runs for them.
            if (this.BaseFigure == enmBaseFigures.GuidewayVerticalInclX ||
                this.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner ||
                this.BaseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
            {
                DrawFigureNameGuideway(mvFigure);
                return;
            }

            // Rows are counted by splitting on carriage returns with empty pieces dropped, so
            // "A\rB" gives 2; an empty name gives 0 rows and therefore a text height of 0 below.
            var numberOfRows = FigureName.Split(new string[] { "\r" }, StringSplitOptions.RemoveEmptyEntries).Count();

            HelixToolkit.Wpf.TextVisual3D textVisual = new HelixToolkit.Wpf.TextVisual3D();

            // Default anchor: one radius to the left of the object location.
            textVisual.Position = new Point3D(ObjectLocation.X - Radius, ObjectLocation.Y, ObjectLocation.Z);

            // Für diese Figur ist eine eigene Stelle festgelegt                
            if (IsChildFigure && this.ParentFigure.BaseFigure == enmBaseFigures.LineWithTwist &&
                !this.ParentFigure.MeasureLongitudinalLine)
            {
                // The name goes to the first line's location, offset by the object location; Z
                // stays the object's own.
                textVisual.Position = new Point3D(ObjectLocation.X + FirstLine.LineLocation.X,
                    ObjectLocation.Y + FirstLine.LineLocation.Y, ObjectLocation.Z);
            }
            else if (IsChildFigure && this.ParentFigure.BaseFigure == enmBaseFigures.CoplanarityTwoCircles)
            {
                // The first non-connection child sits 1.02 radii to the left and the last 0.9
                // radii; with a single child the first branch wins, and any middle child keeps the
                // default.
                if (this == ParentFigure.ChildFigures.Where(p => !p.IsConnectionFigure).First())
                {
                    textVisual.Position = new Point3D(ObjectLocation.X - Radius * 1.02, ObjectLocation.Y, ObjectLocation.Z);
                }
                else if (this == ParentFigure.ChildFigures.Where(p => !p.IsConnectionFigure).Last())
                {
                    textVisual.Position = new Point3D(ObjectLocation.X - Radius * 0.9, ObjectLocation.Y, ObjectLocation.Z);
                }
            }

            // These base-figure positions overwrite any child-based position chosen above.
            switch (BaseFigure)
            {
                case enmBaseFigures.SquarenessOuterAngle:
                case enmBaseFigures.SquarenessInnerAngle:
                    // For squareness angles the name sits 0.3 above the top of the Z step run.
                    // Example: 5 steps of 0.2 put it at Z + 1.3.
                    textVisual.Position = new Point3D(ObjectLocation.X, ObjectLocation.Y + 0.02, ObjectLocation.Z + (StepCountZ * StepDistanceZ) + 0.3);
                    break;
                case enmBaseFigures.SquarenessCalsariaScsAngle:
                case enmBaseFigures.SquarenessCalsariaScsAngleWithTwist:
                    // Y is mirrored and then moved a further 0.3 in the negative direction.
                    textVisual.Position = new Point3D(ObjectLocation.X, -ObjectLocation.Y - 0.3, ObjectLocation.Z);
                    break;
                case enmBaseFigures.GuidewayVerticalSingle:
                    // The name is placed exactly at the first line's location, without the object
                    // location.
                    textVisual.Position = new Point3D(FirstLine.LineLocation.X, FirstLine.LineLocation.Y, FirstLine.LineLocation.Z);
                    break;
            }

            textVisual.Text = FigureName;

            // Children whose lines all have RenameLine get the suffix (2) or (1) from the parent's
            // IsSecondFigure; a child with no lines also matches, because 0 equals 0.
            if (IsChildFigure && this.Lines.Where(p => p.RenameLine).Count() == this.Lines.Count)
            {
                textVisual.Text =
                    textVisual.Text + (this.ParentFigure.IsSecondFigure ? " (2)" : " (1)");
            }

            // Text reads along +X by default; two guideway bases reverse it to read along −X.
            textVisual.TextDirection = new Vector3D(1d, 0d, 0d);

            
            if (BaseFigure == enmBaseFigures.GuidewayVerticalSingle || BaseFigure == enmBaseFigures.GuidewayVerticalInclX)
            {
                textVisual.TextDirection = new Vector3D(-1d, 0d, 0d);
            }


            // With Z as the up direction the text stands upright in the XZ plane for these bases;
            // all other bases keep it lying in the XY plane.
            if (BaseFigure == enmBaseFigures.SquarenessInnerAngle || BaseFigure == enmBaseFigures.SquarenessOuterAngle || BaseFigure == enmBaseFigures.GuidewayVerticalSingle)
            {
                textVisual.UpDirection = new Vector3D(0d, 0d, 1d);
            }
            else
            {
                textVisual.UpDirection = new Vector3D(0d, 1d, 0d);
            }

            textVisual.Foreground = System.Windows.Media.Brushes.LightGray;
            textVisual.Background = System.Windows.Media.Brushes.Transparent;
            textVisual.FontFamily = new System.Windows.Media.FontFamily("Calibri");
            textVisual.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textVisual.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // Height grows with the row count and with the mean of the three figure dimensions,
            // times 0.15. Example: 2 rows of a 1×1×1 figure give 0.3.
            textVisual.Height = (numberOfRows) * ((FigureSize.Length + FigureSize.Width + FigureSize.Height) / 3) * 0.15;

            // Rotates the label about the Z axis through the object location by RotationAngle,
            // replacing any transform set on the visual before.
            RotateTransform3D rtX = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), RotationAngle),
                ObjectLocation.ToPoint3D());

            textVisual.Transform = rtX;

            mvFigure.Children.Add(textVisual);
        }
        #endregion
    }
}
