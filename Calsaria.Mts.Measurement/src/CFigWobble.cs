/*
 * Defines a wobble figure: a measurement figure whose steps lie on a circle that is swept over one
 * or more full rotations. The property overrides mostly forward to the base and change only
 * attributes, hiding inherited grid and size settings and exposing step count, rotations,
 * direction, start position, tolerance and devices. Both constructors run InitializeObject, which
 * fixes the figure type, multi-axis mode and view modes and sets the step distances and radius to
 * 1. CreateFigure builds, for each step angle, a visible X wobble line paired with a hidden Y
 * multi-axis line under one line number, and GetMultiAxisStep uses that shared number to find the
 * partner step. DrawObject paints the circle plus an arrow whose orientation follows the first
 * unmeasured step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement.Properties;
using System.Configuration;
using System.Drawing.Design;

namespace Calsaria.Mts.Measurement
{
    public class CFigWobble : CFigure
    {
       /// <summary>
       /// This and the other overrides that only forward to the base exist to set attributes;
       /// Browsable(false) keeps inherited settings out of the property grid without changing their
       /// behavior.
       /// </summary>
       [Browsable(false)]
        public override bool IsAbsolute
        {
            get { return base.IsAbsolute; }
            set { base.IsAbsolute = value; }
        }

        [Browsable(false)]
        public override bool ConnectPoints
        {
            get { return base.ConnectPoints; }
            set { base.ConnectPoints = value; }
        }

        [Browsable(false)]
        public override enmMeasurementBaseType MeasurementBaseType
        {
            get { return base.MeasurementBaseType; }
            set { base.MeasurementBaseType = value; }
        }

      

        /// <summary>
        /// Steps per rotation: CreateFigure divides by this value when it spreads angles over a
        /// turn. The validator attribute declares the range 4 to 100.
        /// </summary>
        [PropertyOrder(2)]
        [Browsable(true)]
        [Editor(typeof(CCircleStepsTypeEditor), typeof(UITypeEditor))]
        [LocalizedDisplayName("txt_step_count")]
        [LocalizedCategory("txt_wobble_properties", enmPropertyCtgOrder.XProps)]
        [IntegerValidator(MinValue = 4, MaxValue = 100)]
        [ImageAttribute("img_step_count_longitudinal_line")]
        public override short StepCountX
        {
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }
        

        /// <summary>
        /// Kept out of view and read-only; InitializeObject sets it to 1, and DrawObject uses it as
        /// the circle radius and the arrow size base.
        /// </summary>
        [PropertyOrder(3)]
        [Browsable(false)]
        [ReadOnly(true)]
        public override double StepDistanceX
        {
            get { return base.StepDistanceX; }
            set { base.StepDistanceX = value; }
        }
        
        /// <summary>
        /// Number of turns CreateFigure loops over; zero or a negative value produces no lines.
        /// </summary>
        [PropertyOrder(4)]
        [Browsable(true)]
        [LocalizedDisplayName("txt_number_of_rotations")]
        [LocalizedCategory("txt_wobble_properties", enmPropertyCtgOrder.XProps)]
        public override short NumberOfRotations
        {
            get { return base.NumberOfRotations; }
            set { base.NumberOfRotations = value; }
        }

        /// <summary>
        /// Chooses whether CreateFigure mirrors each angle within its turn, and which arrow
        /// orientation set DrawObject uses.
        /// </summary>
        [PropertyOrder(5)]
        [Browsable(true)]
        [LocalizedDisplayName("txt_rotation_direction")]
        [LocalizedCategory("txt_wobble_properties", enmPropertyCtgOrder.XProps)]
        public override enmRotationDirection RotationDirection
        {
            get { return base.RotationDirection; }
            set { base.RotationDirection = value; }
        }

        /// <summary>
        /// Read as degrees: CreateFigure divides it by 360 and adds it as a fraction of a turn, so
        /// 90 shifts every step by π/2.
        /// </summary>
        [PropertyOrder(6)]
        [Browsable(true)]
        [LocalizedDisplayName("txt_start_position")]
        [LocalizedCategory("txt_wobble_properties", enmPropertyCtgOrder.XProps)]
        public override short StartPosition
        {
            get { return base.StartPosition; }
            set { base.StartPosition = value; }
        }

        [PropertyOrder(7)]
        [Browsable(true)]
        [LocalizedDisplayName("txt_tolerance")]
        [LocalizedCategory("txt_wobble_properties", enmPropertyCtgOrder.XProps)]
        public override double Tolerance
        {
            get { return base.Tolerance; }
            set { base.Tolerance = value; }
        }

        /// <summary>
        /// Only the measurement device is offered for X; the X reference device is hidden below,
        /// while Y shows both.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_measurement_device")]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        [Browsable(false)]
        [LocalizedDisplayName("txt_reference_device")]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get { return base.ReferenceDeviceX; }
            set { base.ReferenceDeviceX = value; }
        }

        [Browsable(false)]
        public override short StepCountY
        {
            get { return base.StepCountY; }
            set { base.StepCountY = value; }
        }

        [Browsable(false)]
        public override double StepDistanceY
        {
            get { return base.StepDistanceY; }
            set { base.StepDistanceY = value; }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_measurement_device")]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get { return base.MeasurementDeviceY; }
            set { base.MeasurementDeviceY = value; }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_reference_device")]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get { return base.ReferenceDeviceY; }
            set { base.ReferenceDeviceY = value; }
        }

        [Browsable(false)]
        public override CMargin Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        [Browsable(false)]
        public override CSize3D ObjectSize
        {
            get { return base.ObjectSize; }
            set { base.ObjectSize = value; }
        }

        [Browsable(false)]
        public override CSize3D FigureSize
        {
            get { return base.FigureSize; }
            set { base.FigureSize = value; }
        }

        /// <summary>
        /// Always true and has no setter, so a wobble figure always reports rotation.
        /// </summary>
        [Browsable(false)]
        public override bool HasRotation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Both constructors call InitializeObject after the base constructor has run, so any of
        /// the fields it assigns that the base had set are overwritten.
        /// </summary>
        public CFigWobble(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigWobble(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        public override void InitializeObject()
        {
            figureType = enmFigureType.Wobble;
            CanDisableSteps = false;
            CanChangeReference = false;
            blnHasXProps = HasDeviceStepsX;
            blnHasYProps = HasDeviceStepsY;
            blnHasZProps = HasDeviceStepsZ;
            blnHasCircularProps = true;
            blnIsGeometryMeasurement = false;
            blnHasAlignmentHelp = false;
            IsAbsolute = true;

            AxisMeasurementMode = enmAxisMeasurementMode.MultiAxis;
            // None is the only assessment method offered.
            lstAssessmentMethods = new List<enmAssessmentMethod> { enmAssessmentMethod.None };
            dblScaleFactorMultiplicator = 4;
            vctCameraDirection = new Vector3D(0, 1, 0);
            viewMode3D = enmViewMode3D.WobbleRolledOut;
            // Three view modes are offered; the rolled-out view is the default set just above.
            lstViewModes3D = new List<enmViewMode3D> { enmViewMode3D.WobbleRolledOut, enmViewMode3D.Wobble3D, enmViewMode3D.Wobble2D };

            // Chained assignment: dblRadius, StepDistanceY and StepDistanceX all become 1, which
            // is why CalculateFigureSize yields a 2 by 2 size by default.
            StepDistanceX = StepDistanceY = dblRadius = 1;
        }


        public override void CreateFigure()
        {
            // Every line starts at the same margin corner with z 0; the position on the circle is
            // carried by the step angle, not the location.
            double x = (Margin.Left);
            double y = (Margin.Front);
            double z = 0;
            double startangle = 0;

            this.CoordinatePlain = enmCoordinatePlain.XY;

            Lines.Clear();

            // Incremented once per X/Y pair, so both lines for one angle share a number, which
            // GetMultiAxisStep relies on.
            short lineNumber = 0;
            short addStep = 0;
            for (int i = 0; i < NumberOfRotations; i++)
            {
                // From the second turn on j starts at 1, because j equal to StepCountX in the
                // previous turn already produced the angle that j 0 would give here. With 4 steps
                // and 2 rotations that is 5 pairs, then 4, so 9 pairs in total.
                if (i != 0)
                {
                    addStep = 1;
                }

                for (int j = addStep; j <= StepCountX; j++)
                {
                    CLine ln = new CLine(this);

                    ln.IsMultiaxisMeasurementLine = true;
                    ln.Direction = enmDirection.X;
                    ln.LineType = enmLineType.WobbleLine;
                    ln.LineNumber = lineNumber;
                    ln.IsFocused = IsFocused;
                    ln.MeasurementDirection = enmMeasurementDirection.PosX;
                    ln.InclinationDirection = enmMeasurementDirection.PosZ;
                    ln.DeviceDirection = enmMeasurementDirection.PosX;
                    ln.StepDistance = StepDistanceX;
                    ln.StepCount = 1;
                    // Angle in radians is i·2π + 2π·(j/StepCountX + StartPosition/360); with
                    // StepCountX 8, StartPosition 0, i 0 and j 2 it is 2π·0.25 = π/2.
                    ln.StepAngle = ((i) * 2 * Math.PI) + (2 * Math.PI * (Convert.ToDouble(j) / (Convert.ToDouble(StepCountX)) + (Convert.ToDouble(StartPosition) / 360)));

                    // Keeps the unmirrored angle, so the value passed to CreateLine is taken
                    // before any clockwise mirroring.
                    startangle = ln.StepAngle;
                    if (RotationDirection == enmRotationDirection.Clockwise)
                    {
                        // Clockwise mirrors the angle inside the same turn: the value becomes i·2π
                        // + 2π − (angle − i·2π). For i 0 and an angle of π/2 the result is 3π/2.
                        ln.StepAngle = ((i) * 2 * Math.PI) + (2 * Math.PI) - (ln.StepAngle - ((i) * 2 * Math.PI));
                    }

                    ln.LineLocation = new CPoint3DEx(x, y, z);
                    // Passes the unmirrored angle in whole degrees minus 1: π/2 becomes 90, then
                    // 89. Convert.ToInt16 rounds and throws OverflowException once the value
                    // leaves the Int16 range.
                    ln.CreateLine(Convert.ToInt16(Math.Round((startangle * 360) / (2 * Math.PI)) - 1));
                    Lines.Add(ln);

                    // Second line for the same angle: a hidden Y multi-axis line carrying the
                    // partner step.
                    ln = new CLine(this);
                    ln.Direction = enmDirection.Y;
                    ln.LineType = enmLineType.MultiAxisStepLine;
                    ln.IsVisible = false;
                    ln.LineNumber = lineNumber;
                    ln.IsFocused = IsFocused;
                    ln.MeasurementDirection = enmMeasurementDirection.PosY;
                    ln.InclinationDirection = enmMeasurementDirection.PosZ;
                    ln.DeviceDirection = enmMeasurementDirection.PosY;
                    ln.StepDistance = StepDistanceY;
                    ln.StepCount = 1;
                    // Adds 90° for counterclockwise and 270° for clockwise. After clockwise
                    // mirroring both cases end 90° ahead of the X line: for X at 30°,
                    // counterclockwise gives Y 120°; clockwise gives X 330°, Y 300° mirrored to
                    // 60°, which is 330° + 90° modulo a turn.
                    ln.StepAngle = ((i) * 2 * Math.PI) + 2 * Math.PI * (Convert.ToDouble(j) / (Convert.ToDouble(StepCountX)) + (Convert.ToDouble(StartPosition + ((RotationDirection == enmRotationDirection.Counterclockwise) ? 90 : 270)) / 360));

                    startangle = ln.StepAngle;
                    if (RotationDirection == enmRotationDirection.Clockwise)
                    {
                        ln.StepAngle = ((i) * 2 * Math.PI) + (2 * Math.PI) - (ln.StepAngle - ((i) * 2 * Math.PI));
                    }

                    ln.LineLocation = new CPoint3DEx(x, y, z);
                    // Here the start value includes the offset, so in the counterclockwise example
                    // above CreateLine receives 119.
                    ln.CreateLine(Convert.ToInt16(Math.Round((startangle * 360) / (2 * Math.PI)) - 1));
                    Lines.Add(ln);

                    lineNumber++;
                }

            }
            
            // The base step runs only after Lines holds every pair.
            base.CreateFigure();
        }
        
        /// <summary>
        /// Returns the first step of the hidden Y line whose line number matches the reference
        /// step's parent line, or null for a null reference or no match. Errors are traced and
        /// shown, then null is returned.
        /// </summary>
        public override CStep GetMultiAxisStep(CStep stpReference)
        {
            try
            {
                if (stpReference == null) return null;

                CLine objMultiLine = lstLines.FirstOrDefault(l => l.LineNumber == stpReference.ParentLine.LineNumber && l.LineType == enmLineType.MultiAxisStepLine);
                return objMultiLine != null ? objMultiLine.FirstStep : null;
            }
            catch (Exception ex)
            {
                ErrorEventArguments eea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
                CException.ShowException(eea);

                return null;
            }
        }

        /// <summary>
        /// Returns a zero size when no visible step exists on any visible line; that path leaves
        /// szFigureSize untouched. Otherwise the size is a 2·dblRadius square with depth 0, cached
        /// in szFigureSize. Errors return a default CSize3D, and the finally block ends tracing on
        /// every path, the early return included.
        /// </summary>
        public override CSize3D CalculateFigureSize()
        {
            try
            {
                double dblFigWidth = 0;
                double dblFigHeight = 0;
                double dblFigDepth = 0;

                if (Lines.FindAll(ln => ln.IsVisible).SelectMany(lines => lines.Steps).ToList().FindAll(stp => stp.IsVisible).Count == 0) return new CSize3D(0, 0, 0);

                dblFigWidth = 2 * dblRadius;
                dblFigHeight = 2 * dblRadius;

                szFigureSize = new CSize3D(dblFigWidth, dblFigHeight, dblFigDepth);

                return szFigureSize;
            }
            catch (Exception ex)
            {
                ErrorEventArguments eea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
                CException.ShowErrorMessage(eea);

                return new CSize3D();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Does nothing; InitializeObject already marks the figure absolute.
        /// </summary>
        public override void ToAbsolute() { return; }
   
        /// <summary>
        /// Three rows: step count, rotations and direction text; Counterclockwise shows the
        /// anticlockwise text and any other value the clockwise text.
        /// </summary>
        public override List<CFigureResultDisplayProps> GetResultDisplayProps()
        {
            return new List<CFigureResultDisplayProps>
            {
                new CFigureResultDisplayProps(Resources.img_step_count_x_40x32, Translation.txt_step_count, StepCountX.ToString(), false),
                new CFigureResultDisplayProps(null, Translation.txt_number_of_rotations, NumberOfRotations.ToString(), false),
                new CFigureResultDisplayProps(null, Translation.txt_rotation_direction, RotationDirection == enmRotationDirection.Counterclockwise ? Translation.txt_anticlockwise : Translation.txt_clockwise, false)
            };
        }

       
        #region Figure Drawing

        /// <summary>
        /// Two origins are computed: flX/flY from ptObjectLocation and the margin field for the
        /// arrow, and flX2D/flY2D from ObjectLocation, Margin and the control margin for the
        /// circle. A negative bounds location shifts both right or down by its absolute value.
        /// </summary>
        public override void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin)
        {
            CPoint3D ptOLocation = ptObjectLocation;

            double dblXTempShift = Math.Min(FigureBounds.Location.X, 0);
            double dblYTempShift = Math.Min(FigureBounds.Location.Y, 0);

            // Subtracting one step distance moves from the circle center to the top-left of its
            // bounding square; the Y line also uses StepDistanceX, which equals StepDistanceY
            // after InitializeObject.
            float flX = (float)((ptOLocation.X - StepDistanceX + Math.Abs(dblXTempShift)) * dblScaleFactor + margin.Left);
            float flY = (float)((ptOLocation.Y - StepDistanceX + Math.Abs(dblYTempShift)) * dblScaleFactor + margin.Top);

            float flX2D = (float)(controlMargin.Left + (Margin.Left + ObjectLocation.X - dblStepDistanceX + Math.Abs(dblXTempShift)) * dblScaleFactor);
            float flY2D = (float)(controlMargin.Top + (Margin.Front + ObjectLocation.Y - dblStepDistanceX + Math.Abs(dblYTempShift)) * dblScaleFactor);

            // Bounding square of side 2·dblStepDistanceX scaled, so with distance 1 and scale 50
            // the circle is 100 px wide.
            RectangleF rec = new RectangleF(flX2D, flY2D, (float)(dblStepDistanceX * 2 * dblScaleFactor), (float)(dblStepDistanceX * 2 * dblScaleFactor));
            // Both branches of the IsSubFocused test give the same thickness.
            e.Graphics.DrawEllipse(new Pen(Brushes.Black, (IsSubFocused) ? Config.MeasurementLayout.NotMeasuredStep.LineThickness : Config.MeasurementLayout.NotMeasuredStep.LineThickness), rec);

            //show arrow
            Image ArrowImg = new Bitmap(
                Resources.img_arrow_gray_right,
                Convert.ToInt32((dblStepDistanceX / 5 * dblScaleFactor)),
                Convert.ToInt32((dblStepDistanceX / 5 / Resources.img_arrow_gray_right.Width * Resources.img_arrow_gray_right.Height * dblScaleFactor)));

            // Arrow width is dblStepDistanceX/5 scaled, and the height keeps the bitmap's aspect
            // ratio; distance 1 at scale 50 gives width 10 px. The code set below tells the switch
            // where to place the rotated arrow.
            int rotation = 0;

            // First unmeasured step across all lines in list order; when every step is measured no
            // arrow is drawn.
            CStep stp = lstLines.SelectMany(ln => ln.Steps).FirstOrDefault(stpr => !stpr.IsMeasured);

            if (stp != null)
            {
                // StepNumber modulo 360 picks one of four 90° sectors centered on 0, 90, 180 and
                // 270. A step number of 100 falls in the 45 to 135 sector. The clockwise branch
                // uses the mirrored rotations and swaps codes 2 and 4.
                if (rotationDirection == enmRotationDirection.Counterclockwise)
                {
                    if ((stp.StepNumber % 360 < 45) || (stp.StepNumber % 360 >= 315))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        rotation = 1;
                    }
                    else if ((stp.StepNumber % 360 >= 45) && (stp.StepNumber % 360 < 135))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        rotation = 2;
                    }
                    else if ((stp.StepNumber % 360 >= 135) && (stp.StepNumber % 360 < 225))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        rotation = 3;
                    }
                    else if ((stp.StepNumber % 360 >= 225) && (stp.StepNumber % 360 < 315))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                        rotation = 4;
                    }
                }
                else
                {
                    if ((stp.StepNumber % 360 < 45) || (stp.StepNumber % 360 >= 315))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        rotation = 1;
                    }
                    else if ((stp.StepNumber % 360 >= 45) && (stp.StepNumber % 360 < 135))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        rotation = 4;
                    }
                    else if ((stp.StepNumber % 360 >= 135) && (stp.StepNumber % 360 < 225))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        rotation = 3;
                    }
                    else if ((stp.StepNumber % 360 >= 225) && (stp.StepNumber % 360 < 315))
                    {
                        ArrowImg.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                        rotation = 2;
                    }
                }

                // Positions are relative to the bounding square's top-left: code 1 against the
                // right edge, code 2 against the bottom, code 3 at 0.5 radius from the left, code
                // 4 ending at 0.5 radius from the top, the others at 1.4 radius along the square.
                switch (rotation)
                {
                    case 1:
                        e.Graphics.DrawImage(ArrowImg, new PointF(flX + (float)(dblStepDistanceX * 2 * dblScaleFactor) - ArrowImg.Width, flY + (float)(dblStepDistanceX * 1.4 * dblScaleFactor - (ArrowImg.Height / 2))));
                        break;
                    case 2:
                        e.Graphics.DrawImage(ArrowImg, new PointF(flX + (float)(dblStepDistanceX * 1.4 * dblScaleFactor) - (ArrowImg.Width / 2), flY + (float)(dblStepDistanceX * 2 * dblScaleFactor) - ArrowImg.Height));
                        break;
                    case 3:
                        e.Graphics.DrawImage(ArrowImg, new PointF(flX + (float)(dblStepDistanceX * 0.5 * dblScaleFactor) - ArrowImg.Width, flY + (float)(dblStepDistanceX * 1.4 * dblScaleFactor - (ArrowImg.Height / 2))));
                        break;
                    case 4:
                        e.Graphics.DrawImage(ArrowImg, new PointF(flX + (float)(dblStepDistanceX * 1.4 * dblScaleFactor) - (ArrowImg.Width / 2), flY + (float)(dblStepDistanceX * 0.5 * dblScaleFactor) - ArrowImg.Height));
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// The name is centered horizontally and aligned to the far (bottom) edge of its layout
        /// area before the base overload draws it.
        /// </summary>
        public override void DrawFigureName(Graphics g, Color clrFigureName, UFigureLayout2D objFigureLayout)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Far;
            base.DrawFigureName(g, clrFigureName, objFigureLayout, sf);
        }
        #endregion
    }
}
