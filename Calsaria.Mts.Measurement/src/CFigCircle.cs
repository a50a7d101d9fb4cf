/*
 * Models a circular measurement figure: one closed line of equally spaced points around a circle
 * of the given radius, measured in the circular device direction. Both constructors run
 * InitializeObject, which sets the figure's capabilities and assessment choices. CreateFigure
 * rebuilds the single line from the radius and StepCountX, then hands off to the base figure. The
 * absolute and surface assessment methods convert the lines, may apply closing-error correction
 * through CloseFigure, and then lift the figure. The remaining members size the figure as a square
 * of side 2r, report its diameter, step count and step distance, and draw the circle and its
 * helper lines in 2D.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;
using Img = Calsaria.Mts.Measurement.Properties.Resources;

namespace Calsaria.Mts.Measurement
{
    public class CFigCircle : CFigure
    {
        #region Properties

        [Browsable(false)]
        public override bool IsAbsolute
        {
            get => base.IsAbsolute;
            set => base.IsAbsolute = value;
        }
        [Browsable(false)]
        public override bool ConnectPoints
        {
            get => base.ConnectPoints;
            set => base.ConnectPoints = value;
        }
        [Browsable(false)]
        public override enmMeasurementBaseType MeasurementBaseType
        {
            get => base.MeasurementBaseType;
            set => base.MeasurementBaseType = value;
        }
        [Browsable(true), LocalizedDisplayName(nameof(Translation.txt_diameter)), LocalizedCategory(nameof(Translation.txt_circle_properties), enmPropertyCtgOrder.XProps), Image(nameof(Img.img_diameter_32)), IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public override double Radius
        {
            get => base.Radius;
            set => base.Radius = value;
        }
        
        /// <summary>
        /// The attribute declares a range of 4 to 100 for this count. CreateFigure divides by it
        /// both for the step distance and for the step angle.
        /// </summary>
        [PropertyOrder(2), Browsable(true), Editor(typeof(CCircleStepsTypeEditor), typeof(UITypeEditor)), LocalizedDisplayName(nameof(Translation.txt_step_count)), LocalizedCategory(nameof(Translation.txt_circle_properties), enmPropertyCtgOrder.XProps), IntegerValidator(MinValue = 4, MaxValue = 100), Image(nameof(Img.img_step_count_longitudinal_line))]
        public override short StepCountX
        {
            get => base.StepCountX;
            set => base.StepCountX = value;
        }

        /// <summary>
        /// Shown read-only because CreateFigure overwrites it with the chord length derived from
        /// the radius and StepCountX.
        /// </summary>
        [PropertyOrder(3), Browsable(true), ReadOnly(true), LocalizedDisplayName(nameof(Translation.txt_step_distance)), LocalizedCategory(nameof(Translation.txt_circle_properties), enmPropertyCtgOrder.XProps), Image(nameof(Img.img_step_distance_y_40x32))]
        public override double StepDistanceX
        {
            get => base.StepDistanceX;
            set => base.StepDistanceX = value;
        }

        [Browsable(true), LocalizedDisplayName(nameof(Translation.txt_measurement_device)), LocalizedCategory(nameof(Translation.txt_circle_properties), enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get => base.MeasurementDeviceX;
            set => base.MeasurementDeviceX = value;
        }
        [Browsable(true), LocalizedDisplayName(nameof(Translation.txt_reference_device)), LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get => base.ReferenceDeviceX;
            set => base.ReferenceDeviceX = value;
        }

        [Browsable(false)]
        public override short StepCountY
        {
            get => base.StepCountY;
            set => base.StepCountY = value;
        }

        [Browsable(false)]
        public override double StepDistanceY
        {
            get => base.StepDistanceY;
            set => base.StepDistanceY = value;
        }

        [Browsable(false)]
        public override short StepCountZ
        {
            get => base.StepCountZ;
            set => base.StepCountZ = value;
        }

        [Browsable(true)]
        [LocalizedDisplayName(nameof(Translation.txt_reference_device))]
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get => base.ReferenceDeviceY;
            set => base.ReferenceDeviceY = value;
        }

        [Browsable(false)]
        public override CMargin Margin
        {
            get => base.Margin;
            set => base.Margin = value;
        }
        [Browsable(false)]
        public override CSize3D ObjectSize
        {
            get => base.ObjectSize;
            set => base.ObjectSize = value;
        }
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get => base.AxisMeasurementMode;
            set => base.AxisMeasurementMode = value;
        }
        
        [Browsable(false), BrowsableEx(enmPropertyVisibility.Always)]
        public override double RotationAngle
        {
            get => base.RotationAngle;
            set => base.RotationAngle = value;
        }
        
        [Browsable(false)]
        public override bool HasRotation
        {
            // False only for a child figure with a zero rotation angle whose parent is not a
            // complex figure. A top-level circle always reports a rotation.
            get
            {
                if (dblRotationAngle != 0)
                  return true;
                if (!IsChildFigure)
                  return true;
                if (ParentFigure.FigureType == enmFigureType.ComplexFigure)
                  return true;
                return false;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Builds a new circle; InitializeObject then sets its circle-specific settings.
        /// </summary>
        public CFigCircle(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// Builds a circle loaded by the base constructor from a stored data row and connection,
        /// then applies the same circle settings on top of what was loaded.
        /// </summary>
        public CFigCircle(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Runs after the base constructor, so these values replace whatever the base set. The
        /// X/Y/Z property flags copy the device-step state as it is at this moment. Absolute, ISO
        /// 1101 and linear regression are offered for assessment, with surface as the only
        /// assessment mode.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.Circle;
            CanDisableSteps = false;
            CanChangeReference = false;
            blnHasXProps = HasDeviceStepsX;
            blnHasYProps = HasDeviceStepsY;
            blnHasZProps = HasDeviceStepsZ;
            blnHasCircularProps = true;
            blnIsGeometryMeasurement = true;
            HasClosingErrorCorrection = true;
            blnHasAlignmentHelp = false;
            IsAbsolute = true;
            lstAssessmentMethods = new List<enmAssessmentMethod> { enmAssessmentMethod.Absolute, enmAssessmentMethod.ISO1101, enmAssessmentMethod.LinearRegression };
            lstAssessmentModes = new List<enmAssessmentMode> { enmAssessmentMode.Surface };
            dblScaleFactorMultiplicator = 4;
            vctCameraDirection = new Vector3D(0, 0.25, -0.08);
        }

        public override void CreateFigure()
        {
            // The circle line starts at the left and front margins at zero height; the other
            // margins are not used here.
            double dblMarginLeft = Margin.Left, dblMarginFront = Margin.Front, dblMarginDown = 0;

            // This is the chord between neighbouring points, 2r·sin(half-turn / n). For example, r
            // = 0.1 and n = 4 give 2·0.1·sin(45°) ≈ 0.1414.
            StepDistanceX = dblRadius * 2 * Math.Sin(AngleUnit.Radian.ConvertFrom(180) / StepCountX);

            CoordinatePlain = enmCoordinatePlain.XY;

            // Old lines are dropped so that repeated calls never stack extra circles.
            Lines.Clear();

            // The line's StepDistance is the radius rather than the chord, and StepAngle is the
            // full turn divided by the count. For example, n = 4 gives π/2 ≈ 1.571 rad per step.
            CLine objLine = new CLine(this)
            {
                Direction = enmDirection.IncreasingClockwise,
                LineType = enmLineType.CircleLine,
                LineLocation = new(dblMarginLeft, dblMarginFront, dblMarginDown),
                IsFocused = this.IsFocused,
                MeasurementDirection = enmMeasurementDirection.Circular,
                InclinationDirection = enmMeasurementDirection.PosZ,
                DeviceDirection = enmMeasurementDirection.Circular,
                StepDistance = dblRadius,
                StepCount = StepCountX,
                StepAngle = (float)(2 * Math.PI / StepCountX)
            };
            objLine.CreateLine(default);
            Lines.Add(objLine);

            // The base figure logic runs only after the circle line is in Lines, so it works on
            // the rebuilt geometry.
            base.CreateFigure();
        }

        public override CSize3D CalculateFigureSize()
        {
            try
            {
                double dblCountX = default, dblCountY = default, dblCountZ = default;

                // With child figures, steps are gathered from their visible non-dirty lines.
                // Otherwise they come from this figure's visible lines, keeping only visible
                // steps.
                IEnumerable<CStep> steps;
                if (lstChildFigures.Count != 0)
                  steps = lstChildFigures.SelectMany(figures => (figures.Lines.FindAll(ln => ln.LineType != enmLineType.DirtyLine && ln.IsVisible))).SelectMany(lines => lines.Steps);
                else
                {
                  var e = Lines.FindAll(ln => ln.IsVisible).SelectMany(lines => lines.Steps).ToList().FindAll(stp => stp.IsVisible);
                  steps = e;
                }

                // With no visible step, a zero size is returned and the cached szFigureSize is
                // left unchanged.
                if (steps.ToList().FindAll(stp => stp.IsVisible).Count == 0)
                {
                    return new CSize3D(0, 0, 0);
                }

                // The extent depends only on the radius, not on measured step positions, and the
                // height stays zero. For example, r = 0.05 gives 0.1 × 0.1 × 0.
                dblCountX = 2 * dblRadius;
                dblCountY = 2 * dblRadius;
                szFigureSize = new CSize3D(dblCountX, dblCountY, dblCountZ);

                return szFigureSize;
            }
            catch (Exception ex)
            {
                ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, err);
                CException.ShowErrorMessage(err);
                return new CSize3D();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Each line is converted first, so that closing-error correction and lifting act on
        /// absolute heights.
        /// </summary>
        public override void ToAbsolute()
        {
            foreach (CLine line in lstLines)
            {
                line.ToAbsolute(angleType: angleType);
            }
            if (IsClosingErrorCorrectionOn)
                CloseFigure();
            LiftFigure();
        }

        public override void ToEndPoint()
        {
        }

        public override void ToIso1101()
        {
        }

        public override void ToLinearRegression()
        {
        }

        /// <summary>
        /// Converts every line to end-point form and lifts the figure, but returns no result
        /// object.
        /// </summary>
        public override CEndPoint ToEndPointSurface()
        {
            foreach (CLine line in lstLines)
            {
                line.ToEndPoint();
            }
            LiftFigure();
            return null;
        }

        public override CLinearRegression ToLinearRegressionSurface()
        {
            var regression = base.ToLinearRegressionSurface(false, true);
            if (IsClosingErrorCorrectionOn)
                CloseFigure();
            LiftFigure();
            return regression;
        }

        public override CISO1101 ToIso1101Surface()
        {
            var ret = base.ToIso1101Surface();
            if (IsClosingErrorCorrectionOn)
                CloseFigure();
            LiftFigure();
            return ret;
        }

        /// <summary>
        /// Adds one closing-error value to the assessment. The value is taken from the first circle
        /// or second-circle line; if there is none, nothing is added.
        /// </summary>
        public override void CalculateClosingError(CAssessment objAssessment)
        {
            try
            {
                if (blnIsClosingErrorOn) return;
                CLine objLine = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.CircleLine || ln.LineType == enmLineType.SecondCircleLine);
                if (!(objLine is null))
                {
                    // A clone is converted, so the figure's own line keeps its current form.
                    CLine objCopyLine = (CLine)objLine.Clone();

                    objCopyLine.ToAbsolute(angleType: angleType);
                    // The closing error is the height difference in the PosZ direction between the
                    // last and the first point of the converted copy.
                    double dblClosingError = objCopyLine.GetLastFirstPointHeightDifference(enmMeasurementDirection.PosZ);

                    objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_closing_error, dblClosingError, Img.img_closing_error));
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, err);
                CException.ShowException(err);
            }
        }

        /// <summary>
        /// Stored values are in meters and are converted to the measurement's length unit with its
        /// format string and unit postfix. For example, r = 0.05 m is shown as a diameter of 0.1 m,
        /// scaled into the chosen unit.
        /// </summary>
        public override List<CFigureResultDisplayProps> GetResultDisplayProps()
        {
            LengthUnit lengthUnit = CMeasurement.LengthUnit;
            UnitFormatSettings unitFormat = CMeasurement.LengthUnitFormat;
            return new List<CFigureResultDisplayProps>
            {
                new(
                    Img.img_diameter_32,
                    Translation.txt_diameter,
                    lengthUnit.FromMeters(dblRadius * 2).ToString(unitFormat.FormatString) +" "+ lengthUnit.GetPostfix(),
                    false
                ),
                new (
                    Img.img_step_count_x_40x32,
                    Translation.txt_step_count,
                    StepCountX.ToString(),
                    false
                ),
                new(
                    Img.img_step_distance_x_40x32,
                    Translation.txt_step_distance,
                    lengthUnit.FromMeters(StepDistanceX).ToString(unitFormat.FormatString) +" "+ lengthUnit.GetPostfix(),
                    false
                ),
            };
        }

        public override void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin)
        {
          double dblFigurePositionOffsetX;
          double dblFigurePositionOffsetY;
          // The shift is the most negative X/Y location, taken over all sibling figures when this
          // is a child and over its own bounds otherwise. Values are clamped to zero or below, so
          // its absolute value pushes negative coordinates into view.
          if (this.IsChildFigure)
          {
            dblFigurePositionOffsetX = ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X);
            dblFigurePositionOffsetX = Math.Min(dblFigurePositionOffsetX, 0);
            dblFigurePositionOffsetY = ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y);
            dblFigurePositionOffsetY = Math.Min(dblFigurePositionOffsetY, 0);
          }
          else
          {
            dblFigurePositionOffsetX = Math.Min(FigureBounds.Location.X, 0);
            dblFigurePositionOffsetY = Math.Min(FigureBounds.Location.Y, 0);
          }

          // The rectangle's corner is the circle centre minus the radius, scaled and offset by the
          // control margin. For example, margin 10, location X 0.1, r 0.05, no shift and scale
          // 1000 give 10 + 0.05·1000 = 60, with a width of 100.
          var dblPositionX = (float)(controlMargin.Left + (Margin.Left + ObjectLocation.X - Radius + Math.Abs(dblFigurePositionOffsetX)) * dblScaleFactor);
          var dblPositionY = (float)(controlMargin.Top + (Margin.Front + ObjectLocation.Y - Radius + Math.Abs(dblFigurePositionOffsetY)) * dblScaleFactor);

          var rect = new RectangleF(dblPositionX, dblPositionY, (float)(Radius * 2 * dblScaleFactor), (float)(Radius * 2 * dblScaleFactor));
          e.Graphics.DrawEllipse(new Pen(Brushes.Black, IsSubFocused ? Config.MeasurementLayout.NotMeasuredStep.LineThickness : Config.MeasurementLayout.NotMeasuredStep.LineThickness), rect);
        }

        public override void DrawFigureName(Graphics g, Color clrFigureName, UFigureLayout2D objFigureLayout)
        {
            // The name is centred horizontally and aligned to the far (bottom) edge of its layout
            // area.
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Far;

            base.DrawFigureName(g, clrFigureName, objFigureLayout, strFormat);
        }

        public override void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor, Padding margin)
        {
            // The offset is 3% of the mean of length and width. For example, 0.2 and 0.2 give
            // 0.006.
            double dblDistanceGreenLine = (FigureSize.Length + FigureSize.Width) / 2 * 0.03;
            // The helper line runs parallel to the first step of the first line, so the figure
            // must already have a line with at least one step.
            CPoint3D p1 = FirstLine.FirstStep.Point1;
            CPoint3D p2 = FirstLine.FirstStep.Point2;

            DrawParallelLine(g, p1, p2, dblScaleFactor, margin, dblDistanceGreenLine, Color.Red);
        }

        /// <summary>
        /// Correction converts only the first circle or second-circle line to end-point form. It
        /// does nothing when no such line exists.
        /// </summary>
        public override void CloseFigure()
        {
            var line = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.CircleLine || ln.LineType == enmLineType.SecondCircleLine);
            line?.ToEndPoint();
        }

        #endregion
    }
}
