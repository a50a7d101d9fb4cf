/*
 * Builds a measurement figure of two lines in the XZ plane: a horizontal reference line along X
 * and a second line running in negative Z from the far end of that line. The property overrides
 * only pass values through to the base class; they exist to change the attributes that decide
 * whether each setting is browsable and what localized name, category and image it carries. Both
 * constructors call InitializeObject after the base constructor to set the figure's flags, scale
 * positions and assessment mode. CreateFigure rebuilds the two lines from the X and Z step
 * settings and then calls the base version. DrawFigureName3D adds a text label sized from the
 * figure, or from its parent's child figures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
    class CFigCalsariaAngleSCSLines : CFigSquareness
    {

        #region Properties


        /// <summary>
        /// Overridden only to make the base property browsable for this figure; the value itself
        /// stays in the base class.
        /// </summary>
        [Browsable(true)]
        public override enmMeasurementBaseType MeasurementBaseType
        {
            get
            {
                return base.MeasurementBaseType;
            }
            set
            {
                base.MeasurementBaseType = value;
            }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_l2_length")]
        [Image("img_step_x")]
        public override double ObjectLength
        {
            get
            {
                return base.ObjectLength;
            }
            set
            {
                base.ObjectLength = value;
            }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_b_width")]
        [Image("img_step_y")]
        public override double ObjectWidth
        {
            get
            {
                return base.ObjectWidth;
            }
            set
            {
                base.ObjectWidth = value;
            }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_l1_height")]
        [Image("img_step_z")]
        public override double ObjectHeight
        {
            get
            {
                return base.ObjectHeight;
            }
            set
            {
                base.ObjectHeight = value;
            }
        }

        [Browsable(true)]
        public override enmAngleCalsariaSCSChangeOfLocation ChangeOfLocation
        {
            get
            {
                return base.ChangeOfLocation;
            }
            set
            {
                base.ChangeOfLocation = value;
            }
        }

        [Browsable(true)]
        public override bool IsAbsolute
        {
            get
            {
                return base.IsAbsolute;
            }
            set
            {
                base.IsAbsolute = value;
            }
        }

        /// <summary>
        /// Hidden from browsing here, while reads and writes still go to the base class.
        /// </summary>
        [Browsable(false)]
        public override bool ConnectPoints
        {
            get
            {
                return base.ConnectPoints;
            }
            set
            {
                base.ConnectPoints = value;
            }
        }

        #region "X"


        /// <summary>
        /// The X settings drive the reference line: StepCountX times StepDistanceX gives its
        /// length, and CreateFigure uses the same product to place the start of the second line.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_horizontal_line_on_measuring_plate", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count")]
        [Image("img_step_count_x_20x16")]
        public override short StepCountX
        {
            get
            {
                return base.StepCountX;
            }
            set
            {
                base.StepCountX = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_horizontal_line_on_measuring_plate", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get
            {
                return base.StepDistanceX;
            }
            set
            {
                base.StepDistanceX = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_horizontal_line_on_measuring_plate", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get
            {
                return base.MeasurementDeviceX;
            }
            set
            {
                base.MeasurementDeviceX = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_horizontal_line_on_measuring_plate", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get
            {
                return base.ReferenceDeviceX;
            }
            set
            {
                base.ReferenceDeviceX = value;
            }
        }

        #endregion
        #region "Z"


        /// <summary>
        /// The Z settings drive the second line: StepCountZ times StepDistanceZ sets the Z height
        /// at which that line starts before running down in negative Z.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_vertical_line_on_measuring_angle", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count")]
        [Image("img_step_count_z_20x16")]
        public override short StepCountZ
        {
            get
            {
                return base.StepCountZ;
            }
            set
            {
                base.StepCountZ = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_vertical_line_on_measuring_angle", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance")]
        [Image("img_step_distance_z_20x16")]
        public override double StepDistanceZ
        {
            get
            {
                return base.StepDistanceZ;
            }
            set
            {
                base.StepDistanceZ = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_vertical_line_on_measuring_angle", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get
            {
                return base.MeasurementDeviceZ;
            }
            set
            {
                base.MeasurementDeviceZ = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_vertical_line_on_measuring_angle", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get
            {
                return base.ReferenceDeviceZ;
            }
            set
            {
                base.ReferenceDeviceZ = value;
            }
        }
        #endregion
        /// <summary>
        /// Hidden from browsing; the base value applies unchanged.
        /// </summary>
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }


        #endregion

        #region Methods


        public CFigCalsariaAngleSCSLines(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// Used when the figure is loaded from a stored row. InitializeObject runs after the base
        /// constructor, so its settings are the ones in place when construction ends.
        /// </summary>
        public CFigCalsariaAngleSCSLines(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
            : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }


        /// <summary>
        /// Only X and Z property groups are enabled, matching the two lines CreateFigure builds in
        /// the XZ plane.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.AngleCalsariaSCSLines;
            CanDisableSteps = false;
            blnHasXProps = true;
            blnHasYProps = false;
            blnHasZProps = true;
            blnHasCircularProps = false;
            blnHasStepDensityLongitudinal = false;
            blnHasStepDensityTransversal = false;
            blnIsGeometryMeasurement = true;
            blnHasInstrumentAngularError = true;
            // The assessment scales take the opposite corners from the drawing scales: X moves
            // from front-left to front-right, and Z from front-right to front-left.
            scalaXPosition = enmScalaPosition.FrontLeftBottom;
            scalaZPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaXPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaZPosition = enmScalaPosition.FrontLeftBottom;

            CanChangeReference = true;


            // Line is the only assessment mode offered.
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };
            FigureSize.MakeBrowsable(false);
        }


        /// <summary>
        /// Fixes the coordinate plane to XZ and clears Lines first, so repeated calls rebuild the
        /// two lines instead of appending more.
        /// </summary>
        public override void CreateFigure()
        {
            CoordinatePlain = enmCoordinatePlain.XZ;
            Lines.Clear();
            // Running index of the first step of each line, passed to CreateLine so step numbering
            // continues across both lines; with StepCountX = 10 the second line's steps start at
            // 10.
            short counter = 0;

            ////reference
            double xRef = Margin.Left;
            double yRef = 0;
            double zRef = Margin.Front;
            var line1 = new CLine(this);
            line1.LineLocation = new CPoint3DEx(xRef, yRef, zRef);
            line1.IsFocused = IsFocused;
            line1.LineType = enmLineType.ReferenceLine;
            line1.DeviceDirection = enmMeasurementDirection.PosX;
            line1.MeasurementDirection = enmMeasurementDirection.PosX;
            line1.InclinationDirection = enmMeasurementDirection.PosZ;
            line1.Direction = enmDirection.Pos;
            line1.StepCount = StepCountX;
            line1.StepDistance = StepDistanceX;
            // Only the first line is flagged as the reference line; the second gets the SecondLine
            // type instead.
            line1.IsReferenceLine = true;
            line1.CreateLine(counter);
            Lines.Add(line1);
            counter += line1.StepCount;

            var line2 = new CLine(this);
            // The second line starts where the reference line ends in X and at the full Z height.
            // Example: Margin.Left 50, 10 steps of 20 and Margin.Front 30, 8 steps of 25 give xRot
            // = 250 and zRot = 230.
            double xRot = xRef + StepCountX * StepDistanceX;
            double yRot = yRef;
            double zRot = zRef + StepCountZ * StepDistanceZ;
            line2.LineLocation = new CPoint3DEx(xRot, yRot, zRot);
            line2.IsFocused = IsFocused;
            line2.LineType = enmLineType.SecondLine;
            // It is measured in negative Z, so its steps run from the top corner back toward the
            // reference line.
            line2.DeviceDirection = enmMeasurementDirection.NegZ;
            line2.MeasurementDirection = enmMeasurementDirection.NegZ;
            line2.InclinationDirection = enmMeasurementDirection.PosX;
            line2.Direction = enmDirection.Neg;
            line2.StepCount = StepCountZ;
            line2.StepDistance = StepDistanceZ;
            line2.CreateLine(counter);
            Lines.Add(line2);
            counter += line2.StepCount;

            // Called last, once both lines are in Lines.
            base.CreateFigure();
        }



        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
            // Counts the non-empty lines of the name when split on carriage returns; the label
            // height scales with this count.
            var linesCount = (short)FigureName.Split(new[] { "\r" }, StringSplitOptions.RemoveEmptyEntries).Count();
            var textVisual = new TextVisual3D();
            textVisual.Text = FigureName;
            textVisual.TextDirection = new Vector3D(1, 0, 0);
            textVisual.UpDirection = new Vector3D(0, 1, 0);
            textVisual.Foreground = System.Windows.Media.Brushes.LightGray;
            textVisual.Background = null;
            textVisual.FontFamily = new System.Windows.Media.FontFamily("Calibri");
            textVisual.HorizontalAlignment = HorizontalAlignment.Left;
            textVisual.VerticalAlignment = VerticalAlignment.Bottom;

            // Inside a parent figure, the label size comes from the largest child dimensions, so
            // labels of sibling figures share one scale rather than each following its own size.
            if (ParentFigure != null)
            {
                var maxX = ParentFigure.ChildFigures.Max(p => p.FigureSize.Length);
                var maxY = ParentFigure.ChildFigures.Max(p => p.FigureSize.Width);
                var maxZ = ParentFigure.ChildFigures.Max(p => p.FigureSize.Height);
                // Height is the line count times the mean of the three maximum dimensions times
                // 0.15. Example: 2 lines with maxima 300, 0 and 300 give 2 * 600 / 3 * 0.15 = 60.
                textVisual.Height = linesCount * (maxX + maxY + maxZ) / 3 * 0.15;
                // The position adds the parent's location to this figure's location, and lowers Y
                // by twice the text height so the label sits below the figure.
                textVisual.Position = new Point3D(ObjectLocation.X + ParentFigure.ObjectLocation.X, ObjectLocation.Y + ParentFigure.ObjectLocation.Y - 2 * textVisual.Height, ObjectLocation.Z + ParentFigure.ObjectLocation.Z);
            }
            else
            {
                // Standalone case: the same formula uses this figure's own size. Example: a
                // single-line name with size 300, 0, 300 gives height 30.
                textVisual.Height = linesCount * (FigureSize.Length + FigureSize.Width + FigureSize.Height) / 3 * 0.15;
                textVisual.Position = new Point3D(ObjectLocation.X, ObjectLocation.Y - 2 * textVisual.Height, ObjectLocation.Z);
            }
            // Rotates the label about the Z axis through ObjectLocation by RotationAngle, so the
            // label turns with the figure.
            var rot = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), RotationAngle), ObjectLocation.ToPoint3D());
            textVisual.Transform = rot;
            mvFigure.Children.Add(textVisual);
        }

        #endregion

    }
}
