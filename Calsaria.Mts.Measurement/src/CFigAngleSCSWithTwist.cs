/*
 * Builds and evaluates a squareness figure for an angle that also has twist surfaces. CreateFigure
 * assembles up to six child figures from the step settings held on this figure, and the Calculate
 * methods derive squareness, straightness and flatness values from the lines of those children.
 * Figures 1 and 2 are combined L1/L2 line figures, and figures 3 to 6 are twist surfaces for F1,
 * F2 and their supports. Figure 2 and figure 6 exist only in the AngleSCS_2_MeasuringPositions
 * layout. Each child is looked up by FigureNumber and reused if present, then configured and
 * built, and its lines are appended to this figure's Lines. CreateFigure must run before any
 * Calculate method, because those read lstChildFigures and the lines it builds, and they pan, lift
 * or convert those lines in place unless they work on clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Calsaria.Mts.Devices;
using System.Windows.Media.Media3D;
using System.Drawing.Design;
using System.Drawing;
using Calsaria.Support.Maths;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Every property override below returns and stores through the base class, so values live in
    /// the base and no override adds logic. The overrides exist to set property-grid attributes
    /// such as visibility, category, localized caption and image for this figure type.
    /// </summary>
    public class CFigAngleSCSWithTwist :CFigSquareness
    {
        /// <summary>
        /// Shown in the property grid. InitializeObject writes this property through the same
        /// override, so any setter logic in the base class also runs there.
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

        /// <summary>
        /// Length of the object, shown in the grid with the L2 caption. CreateFigure copies it into
        /// figures 1 and 2 and into ObjectSize.Length.
        /// </summary>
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

        /// <summary>
        /// Width of the object. CreateFigure copies it into figures 1 and 2 and into
        /// ObjectSize.Width.
        /// </summary>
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

        /// <summary>
        /// Height of the object, shown with the L1 caption. CreateFigure copies it into figures 1
        /// and 2 and into ObjectSize.Height.
        /// </summary>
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

        /// <summary>
        /// Selects the measuring layout. CreateFigure reads it to choose the starting offset
        /// multiplier and to decide whether figures 2 and 6 are built or removed, so changing it
        /// has no effect on the children until CreateFigure runs again.
        /// </summary>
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

        /// <summary>
        /// Passed unchanged to every child figure that CreateFigure configures.
        /// </summary>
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
        /// Hidden from the property grid for this figure type. The stored value is still kept in
        /// the base class.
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

        /// <summary>
        /// Number of steps along L2. CreateFigure uses it as figure 1's X step count, as figure 2's
        /// Z step count, and in the vertical offset of every child.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count_length")]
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

        /// <summary>
        /// Step distance along L2. CreateFigure uses it together with StepCountX in the same
        /// places, with X and Z swapped for figure 2.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance_length")]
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

        /// <summary>
        /// Device for the L2 angle measurement, stored only in the base class. No code shown in
        /// this class reads it.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_measurement_device_angle")]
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
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_reference_device_angle")]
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

        /// <summary>
        /// Step count for the F2 surface. CreateFigure uses it as the X step count of figure 4 (F2)
        /// and of figure 5 (support F2).
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_f2_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF2)]
        [LocalizedDisplayName("txt_step_count_f2")]
        [Image("img_step_count_x_20x16")]
        public override short StepCountXREF
        {
            get
            {

                return base.StepCountXREF;
            }
            set
            {

                base.StepCountXREF = value;
            }
        }

        /// <summary>
        /// Step distance for the F2 surface. It feeds figures 4 and 5 together with StepCountXREF.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_f2_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF2)]
        [LocalizedDisplayName("txt_step_distance_f2")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceXREF
        {
            get
            {
                return base.StepDistanceXREF;
            }
            set
            {

                base.StepDistanceXREF = value;
            }
        }

        /// <summary>
        /// Measurement device for F2, stored in the base class and grouped with the F2 settings in
        /// the grid.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_f2_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF2)]
        [LocalizedDisplayName("txt_measurement_device_f2")]
        public override CMeasurementDevice MeasurementDeviceX_F2
        {
            get
            {
                return base.MeasurementDeviceX_F2;
            }
            set
            {
                base.MeasurementDeviceX_F2 = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_f2_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF2)]
        [LocalizedDisplayName("txt_reference_device_f2")]
        public override CMeasurementDevice ReferenceDeviceX_F2
        {
            get
            {
                return base.ReferenceDeviceX_F2;
            }
            set
            {
                base.ReferenceDeviceX_F2 = value;
            }
        }

        /// <summary>
        /// Number of steps along L1. CreateFigure uses it as figure 1's Z step count, as figure 2's
        /// X step count, and in the vertical offset of every child.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count_height")]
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

        /// <summary>
        /// Step distance along L1. It pairs with StepCountZ in the same places.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance_height")]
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

        /// <summary>
        /// Device for the L1 measurement, stored only in the base class.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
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
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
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

        /// <summary>
        /// Number of steps across the width. CreateFigure passes it to every twist child as
        /// StepCountY and adds StepCountY × StepDistanceY to the offset span.
        /// CalculateFlatnessSurface tests whether it is odd.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [LocalizedCategory("txt_b_width", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_count_width")]
        [Image("img_step_count_y_20x16")]
        public override short StepCountY
        {
            get
            {

                return base.StepCountY;
            }
            set
            {

                base.StepCountY = value;
            }
        }

        /// <summary>
        /// Step distance across the width. It feeds every twist child and the offset span together
        /// with StepCountY.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [LocalizedCategory("txt_b_width", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_distance_width")]
        [Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get
            {

                return base.StepDistanceY;
            }
            set
            {

                base.StepDistanceY = value;
            }
        }

        /// <summary>
        /// Device for the twist measurement, stored in the base class under the width category.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_b_width", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_measurement_device_twist")]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get
            {

                return base.MeasurementDeviceY;
            }
            set
            {

                base.MeasurementDeviceY = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_b_width", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_reference_device_twist")]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get
            {

                return base.ReferenceDeviceY;
            }
            set
            {

                base.ReferenceDeviceY = value;
            }
        }

        /// <summary>
        /// Passed to every twist child. CalculateFlatnessSurface uses it to choose the reference
        /// height on the length line: Left takes the first point, Center takes the mean of the
        /// first two points, and any other value takes the second point.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_b_width", enmPropertyCtgOrder.YProps)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        public override enmTwistSymmetry TwistSymmetry
        {
            get
            {

                return base.TwistSymmetry;
            }
            set
            {
                base.TwistSymmetry = value;
            }
        }

        /// <summary>
        /// Step count for the F1 surface. CreateFigure uses it as the X step count of figure 3 (F1)
        /// and of figure 6 (support F1).
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_f1_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF1)]
        [LocalizedDisplayName("txt_step_count_f1")]
        [Image("img_step_count_x_20x16")]
        public override short StepCountZREF
        {
            get
            {
                return base.StepCountZREF;
            }
            set
            {
                base.StepCountZREF = value;
            }
        }

        /// <summary>
        /// Step distance for the F1 surface. It feeds figures 3 and 6 together with StepCountZREF.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_f1_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF1)]
        [LocalizedDisplayName("txt_step_distance_f1")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceZREF
        {
            get
            {
                return base.StepDistanceZREF;
            }
            set
            {
                base.StepDistanceZREF = value;
            }
        }

        /// <summary>
        /// Measurement device for F1, stored in the base class and grouped with the F1 settings.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("txt_f1_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF1)]
        [LocalizedDisplayName("txt_measurement_device_f1")]
        public override CMeasurementDevice MeasurementDeviceX_F1
        {
            get
            {
                return base.MeasurementDeviceX_F1;
            }
            set
            {
                base.MeasurementDeviceX_F1 = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("txt_f1_support_and_measurement_surface", enmPropertyCtgOrder.MeasuringSurfaceF1)]
        [LocalizedDisplayName("txt_reference_device_f1")]
        public override CMeasurementDevice ReferenceDeviceX_F1
        {
            get
            {
                return base.ReferenceDeviceX_F1;
            }
            set
            {
                base.ReferenceDeviceX_F1 = value;
            }
        }

        /// <summary>
        /// Hidden from the grid for this figure type. The value still passes through to the base
        /// class.
        /// </summary>
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get
            {
                return base.AxisMeasurementMode;
            }
            set
            {
                base.AxisMeasurementMode = value;
            }
        }

        /// <summary>
        /// Hidden from the grid. CreateFigure overwrites its Length, Width and Height from the
        /// three dimension properties on each run.
        /// </summary>
        [Browsable(false)]
        public override CSize3D ObjectSize
        {
            get
            {

                return base.ObjectSize;
            }
            set
            {
                base.ObjectSize = value;
            }
        }

        /// <summary>
        /// Creates a new figure for the given measurement. InitializeObject runs after the base
        /// constructor, so these settings replace any defaults the base set.
        /// </summary>
        public CFigAngleSCSWithTwist(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// Creates the figure from a stored data row over the given compact-SQL connection.
        /// InitializeObject runs after the base constructor has loaded the row, so the type flags
        /// and lists below always win over loaded values. The base-type switch, however, only fires
        /// when the loaded value matches.
        /// </summary>
        public CFigAngleSCSWithTwist(CMeasurement objMeasurement, System.Data.DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        /// <summary>
        /// Sets the fixed traits of this figure type. Both constructors call it, and the flags tell
        /// shared code that this figure has X and Z property groups, measures twist, is a geometry
        /// measurement, and draws only the measuring subfigure.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.AngleCalsariaSCSWithTwist;
            CanDisableSteps = false;
            blnHasXProps = true;
            blnHasYProps = false;
            blnHasZProps = true;
            blnHasTwist = true;
            blnMeasureTwist = true;
            blnHasCircularProps = false;
            blnHasStepDensityLongitudinal = false;
            blnHasStepDensityTransversal = false;
            blnIsGeometryMeasurement = true;
            blnHasInstrumentAngularError = true;
            blnHasAssessmentScalaPerFigure = false;
            blnDrawOnlyMeasuringSubfigure = true;

            // Display parameters: the scale multiplicator is 5, and the 3D camera looks along
            // (-0.25, 0.25, -0.12).
            dblScaleFactorMultiplicator = 5;
            vctCameraDirection = new Vector3D(-0.25, 0.25, -0.12);

            // Only these three assessment methods are offered. The Absolute branches in the
            // Calculate methods run only if assessmentMethod holds Absolute through some other
            // route.
            lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.ISO1101, enmAssessmentMethod.Endpoint, enmAssessmentMethod.LinearRegression };

            // A figure loaded or created with the Calsaria base type is switched to BlueLEVEL. Any
            // other base type is kept.
            if (MeasurementBaseType == enmMeasurementBaseType.Calsaria)
            {
                MeasurementBaseType = enmMeasurementBaseType.BlueLEVEL;
            }

            // The X and Z scales are drawn at opposite front-bottom corners, and the assessment
            // scales are placed the other way round.
            scalaXPosition = enmScalaPosition.FrontLeftBottom;
            scalaZPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaXPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaZPosition = enmScalaPosition.FrontLeftBottom;

            // The reference line may be changed, and only the line assessment mode is offered.
            CanChangeReference = true;
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };

            // Hides the FigureSize property from the grid.
            FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Rebuilds the whole figure. Lines is cleared, then each child is fetched by FigureNumber
        /// or created, configured from this figure's properties, and built. Its first step gets the
        /// user action for that stage, its assessments are replaced, and its lines are appended to
        /// Lines. Children are stacked along Y using a multiplier that drops by 0.5 for each built
        /// child, so later children sit nearer Y = 0. base.CreateFigure runs only after all
        /// children exist.
        /// </summary>
        public override void CreateFigure()
        {
            // This figure's own lines are handled in the XZ plane, while the twist children below
            // are set to the XY plane.
            CoordinatePlain = enmCoordinatePlain.XZ;

            Lines.Clear();
            CFigure x1CombinedLine = null;
            CAssessment objAssessment = null;

            // Starting multiplier: 1.5 for Angle_2_MeasuringPositions and 2.5 for any other
            // layout. With AngleSCS_2_MeasuringPositions, the six children get multipliers 2.5,
            // 2.0, 1.5, 1.0, 0.5 and 0.0. With Angle_2_MeasuringPositions, figures 1, 3, 4 and 5
            // get 1.5, 1.0, 0.5 and 0.0.
            double dblMultiplicator = 0;

            if (ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.Angle_2_MeasuringPositions)
            {
                dblMultiplicator = 1.5;
            }
            else
            {
                dblMultiplicator = 2.5;
            }

            // Reuses an existing figure 1 so the same child object persists across repeated
            // CreateFigure calls. A new one is created and added only when none exists.
            x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
            if (x1CombinedLine == null)
            {
                x1CombinedLine = new CFigCalsariaAngleSCSLines(this.ParentMeasurement);
                lstChildFigures.Add(x1CombinedLine);
            }

            // Name, number and parent are set on every run. Later lookups by FigureNumber and the
            // parent-based filters in the Calculate methods depend on these values.
            x1CombinedLine.FigureName = "L1 -> L2";
            x1CombinedLine.FigureNumber = 1;
            x1CombinedLine.IsAbsolute = IsAbsolute;
            x1CombinedLine.ParentFigure = this;
            x1CombinedLine.BaseFigure = enmBaseFigures.SquarenessCalsariaScsAngle;
            x1CombinedLine.VersionKey = 3;

            // Figure 1 takes this figure's dimensions and step settings unchanged: X is L2 and Z
            // is L1.
            x1CombinedLine.ObjectLength = ObjectLength;
            x1CombinedLine.ObjectWidth = ObjectWidth;
            x1CombinedLine.ObjectHeight = ObjectHeight;

            x1CombinedLine.StepCountX = StepCountX;
            x1CombinedLine.StepCountZ = StepCountZ;
            x1CombinedLine.StepDistanceX = StepDistanceX;
            x1CombinedLine.StepDistanceZ = StepDistanceZ;
            // Offset = multiplier × (larger of the X and Z run lengths + width run length). For
            // example, with StepCountX 10 × 50 = 500, StepCountZ 8 × 50 = 400 and StepCountY 4 ×
            // 100 = 400, the span is 500 + 400 = 900. Figure 1 then sits at Y = 2.5 × 900 = 2250
            // in the AngleSCS_2_MeasuringPositions layout.
            x1CombinedLine.ObjectLocation.Y = dblMultiplicator * (Math.Max((double)StepCountX * StepDistanceX, (double)StepCountZ * StepDistanceZ) + (double)StepCountY * StepDistanceY);

            // The child must build its lines before the next step, because that step indexes into
            // them.
            x1CombinedLine.CreateFigure();

            // Tags the first step of the child's first line with the instruction for this stage.
            // Lines.First() and Steps.First() throw if the child built no line or no step.
            x1CombinedLine.Lines.First().Steps.First().UserAction = enmUserAction.MeasureL1ToL2;

            // Figure 1 gets straightness in X, straightness in Z and squareness. Each assessment's
            // ParentFigure points at the child, so the child's own data is evaluated.
            objAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x);
            objAssessment.ParentFigure = x1CombinedLine;

            CAssessment objAssessment1 = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosZ, Properties.Resources.img_result_straightness_z);
            objAssessment1.ParentFigure = x1CombinedLine;

            CAssessment objAssessment2 = new CAssessment("[%squareness%]", enmAssessmentType.Squareness, enmMeasurementDirection.None, Properties.Resources.img_result_squareness);
            objAssessment2.ParentFigure = x1CombinedLine;

            // Clearing before adding keeps a reused child from collecting duplicate assessments on
            // repeated runs.
            x1CombinedLine.Assessments.Clear();
            x1CombinedLine.Assessments.Add(objAssessment);
            x1CombinedLine.Assessments.Add(objAssessment1);
            x1CombinedLine.Assessments.Add(objAssessment2);

            // Appends the child's line objects to this figure's Lines. The same objects are
            // shared, not copied, so later panning of a child line is seen through both
            // collections.
            Lines.AddRange(x1CombinedLine.Lines);

            // The second line figure exists only in the AngleSCS_2_MeasuringPositions layout,
            // where the angle is measured a second time in the reverse direction.
            if (ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions)
            {
                // Figure 2 sits half a span below figure 1: 2.0 × span.
                dblMultiplicator -= .5;
                x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
                if (x1CombinedLine == null)
                {
                    x1CombinedLine = new CFigCalsariaAngleSCSLines(this.ParentMeasurement);
                    // Figure 1 already exists at this point, so inserting at index 1 is in range.
                    // If figure 1 is the list's first entry, figure 2 lands directly after it.
                    lstChildFigures.Insert(1, x1CombinedLine);
                }

                x1CombinedLine.FigureName = "L2 -> L1";
                x1CombinedLine.FigureNumber = 2;
                x1CombinedLine.IsAbsolute = IsAbsolute;
                x1CombinedLine.ParentFigure = this;
                x1CombinedLine.BaseFigure = enmBaseFigures.SquarenessCalsariaScsAngle;
                x1CombinedLine.VersionKey = 3;

                x1CombinedLine.ObjectLength = ObjectLength;
                x1CombinedLine.ObjectWidth = ObjectWidth;
                x1CombinedLine.ObjectHeight = ObjectHeight;

                // X and Z counts and distances are swapped for figure 2, so its X run is L1 and
                // its Z run is L2. The offset below still uses the unswapped values, so its span
                // matches figure 1's.
                x1CombinedLine.StepCountX = StepCountZ;
                x1CombinedLine.StepCountZ = StepCountX;
                x1CombinedLine.StepDistanceX = StepDistanceZ;
                x1CombinedLine.StepDistanceZ = StepDistanceX;
                x1CombinedLine.ObjectLocation.Y = dblMultiplicator * (Math.Max((double)StepCountX * StepDistanceX, (double)StepCountZ * StepDistanceZ) + (double)StepCountY * StepDistanceY);
                x1CombinedLine.CreateFigure();

                // The first step of figure 2 carries the instruction to place the angle on its
                // height side and measure from L2 to L1.
                x1CombinedLine.Lines.First().Steps.First().UserAction = enmUserAction.PlaceAngleOnItsHeightSideAndMeasureL2ToL1;

                objAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x);
                objAssessment.ParentFigure = x1CombinedLine;

                CAssessment objAssessment3 = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosZ, Properties.Resources.img_result_straightness_z);
                objAssessment3.ParentFigure = x1CombinedLine;

                CAssessment objAssessment4 = new CAssessment("[%squareness%]", enmAssessmentType.Squareness, enmMeasurementDirection.None, Properties.Resources.img_result_squareness);
                objAssessment4.ParentFigure = x1CombinedLine;

                x1CombinedLine.Assessments.Clear();
                x1CombinedLine.Assessments.Add(objAssessment);
                x1CombinedLine.Assessments.Add(objAssessment3);
                x1CombinedLine.Assessments.Add(objAssessment4);

                Lines.AddRange(x1CombinedLine.Lines);
            }
            else
            {
                //Hide Figure
                x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
                // In any other layout, a figure 2 left from an earlier run is dropped from the
                // children, and its lines are removed from this figure's Lines.
                if (x1CombinedLine != null)
                {
                    lstChildFigures.Remove(x1CombinedLine);
                    foreach (var line in x1CombinedLine.Lines)
                    {
                        this.Lines.Remove(line);
                    }
                }
            }

            // The F1 surface sits one step further down. In the AngleSCS_2_MeasuringPositions
            // layout this is 1.5 × span, and in the Angle_2_MeasuringPositions layout 1.0 × span.
            dblMultiplicator -= .5;

            x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 3);
            if (x1CombinedLine == null)
            {
                // New twist figures are created with the PosZ measurement direction.
                x1CombinedLine = new CFigLineWithTwist(this.ParentMeasurement, enmMeasurementDirection.PosZ);
                lstChildFigures.Add(x1CombinedLine);
            }

            x1CombinedLine.FigureName = "F1";
            x1CombinedLine.FigureNumber = 3;
            x1CombinedLine.IsAbsolute = IsAbsolute;
            x1CombinedLine.AssessmentMode = enmAssessmentMode.Surface;
            // F1 takes its X steps from the ZREF settings and its Y steps from the width settings,
            // and it is assessed as a surface.
            x1CombinedLine.StepCountX = StepCountZREF;
            x1CombinedLine.StepCountY = StepCountY;
            x1CombinedLine.StepDistanceX = StepDistanceZREF;
            x1CombinedLine.StepDistanceY = StepDistanceY;
            // The twist symmetry is copied so the child and CalculateFlatnessSurface use the same
            // setting.
            x1CombinedLine.TwistSymmetry = TwistSymmetry;
            x1CombinedLine.ParentFigure = this;
            x1CombinedLine.CoordinatePlain = enmCoordinatePlain.XY;
            x1CombinedLine.BaseFigure = enmBaseFigures.LineWithTwist;
            x1CombinedLine.VersionKey = 2;
            x1CombinedLine.ObjectLocation.Y = dblMultiplicator * (Math.Max((double)StepCountX * StepDistanceX, (double)StepCountZ * StepDistanceZ) + (double)StepCountY * StepDistanceY);
            x1CombinedLine.CreateFigure();

            // After building, the first step is tagged with the F1 measurement instruction.
            x1CombinedLine.Lines.First().Steps.First().UserAction = enmUserAction.MeasureF1;

            // Only the flatness assessment is attached to the F1 figure's Assessments list after
            // it is cleared.
            x1CombinedLine.Assessments.Clear();

            CAssessment objAssessment6 = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x);
            objAssessment6.ParentFigure = x1CombinedLine;
            objAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, enmMeasurementDirection.None, Properties.Resources.img_result_flatness);
            objAssessment.ParentFigure = x1CombinedLine;

            x1CombinedLine.Assessments.Add(objAssessment);

            Lines.AddRange(x1CombinedLine.Lines);
            dblMultiplicator -= .5;

            // Figure 4 is the F2 surface, another half span lower, built from the XREF settings.
            x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 4);
            if (x1CombinedLine == null)
            {
                x1CombinedLine = new CFigLineWithTwist(this.ParentMeasurement, enmMeasurementDirection.PosZ);
                lstChildFigures.Add(x1CombinedLine);
            }

            x1CombinedLine.FigureName = "F2";
            x1CombinedLine.FigureNumber = 4;
            x1CombinedLine.IsAbsolute = IsAbsolute;
            x1CombinedLine.AssessmentMode = enmAssessmentMode.Surface;
            // F2 takes its X steps from the XREF settings. Its Y steps and twist symmetry are the
            // same as F1's.
            x1CombinedLine.StepCountX = StepCountXREF;
            x1CombinedLine.StepCountY = StepCountY;
            x1CombinedLine.StepDistanceX = StepDistanceXREF;
            x1CombinedLine.StepDistanceY = StepDistanceY;
            x1CombinedLine.TwistSymmetry = TwistSymmetry;
            x1CombinedLine.ParentFigure = this;
            x1CombinedLine.CoordinatePlain = enmCoordinatePlain.XY;
            x1CombinedLine.BaseFigure = enmBaseFigures.LineWithTwist;
            x1CombinedLine.VersionKey = 2;
            x1CombinedLine.ObjectLocation.Y = dblMultiplicator * (Math.Max((double)StepCountX * StepDistanceX, (double)StepCountZ * StepDistanceZ) + (double)StepCountY * StepDistanceY);
            x1CombinedLine.CreateFigure();

            x1CombinedLine.Lines.First().Steps.First().UserAction = enmUserAction.MeasureF2;

            x1CombinedLine.Assessments.Clear();

            CAssessment objAssessment7 = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x);
            objAssessment7.ParentFigure = x1CombinedLine;
            objAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, enmMeasurementDirection.None, Properties.Resources.img_result_flatness);
            objAssessment.ParentFigure = x1CombinedLine;

            x1CombinedLine.Assessments.Add(objAssessment);

            Lines.AddRange(x1CombinedLine.Lines);

            // Figure 5 is the support of F2, half a span lower again, with the same XREF step
            // settings as F2.
            dblMultiplicator -= .5;

            x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 5);
            if (x1CombinedLine == null)
            {
                x1CombinedLine = new CFigLineWithTwist(this.ParentMeasurement, enmMeasurementDirection.PosZ);
                lstChildFigures.Add(x1CombinedLine);
            }

            // The name combines the translated support label with "F2". CalculateFlatnessSurface
            // later uses FigureName as the label of the assessment value.
            x1CombinedLine.FigureName = Translation.txt_support + " F2";
            x1CombinedLine.FigureNumber = 5;
            x1CombinedLine.IsAbsolute = IsAbsolute;
            x1CombinedLine.AssessmentMode = enmAssessmentMode.Surface;
            x1CombinedLine.StepCountX = StepCountXREF;
            x1CombinedLine.StepCountY = StepCountY;
            x1CombinedLine.StepDistanceX = StepDistanceXREF;
            x1CombinedLine.StepDistanceY = StepDistanceY;
            x1CombinedLine.TwistSymmetry = TwistSymmetry;
            x1CombinedLine.ParentFigure = this;
            x1CombinedLine.CoordinatePlain = enmCoordinatePlain.XY;
            x1CombinedLine.BaseFigure = enmBaseFigures.LineWithTwist;
            x1CombinedLine.VersionKey = 2;
            x1CombinedLine.ObjectLocation.Y = dblMultiplicator * (Math.Max((double)StepCountX * StepDistanceX, (double)StepCountZ * StepDistanceZ) + (double)StepCountY * StepDistanceY);
            x1CombinedLine.CreateFigure();
            x1CombinedLine.Lines.First().Steps.First().UserAction = enmUserAction.MeasureSupportF2;

            x1CombinedLine.Assessments.Clear();

            CAssessment objAssessment8 = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x);
            objAssessment8.ParentFigure = x1CombinedLine;
            objAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, enmMeasurementDirection.None, Properties.Resources.img_result_flatness);
            objAssessment.ParentFigure = x1CombinedLine;

            x1CombinedLine.Assessments.Add(objAssessment);

            Lines.AddRange(x1CombinedLine.Lines);

            // Figure 6, the support of F1, is built only in the AngleSCS_2_MeasuringPositions
            // layout, where it lands at 0.0 × span.
            if (ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions)
            {
                dblMultiplicator -= .5;

                x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 6);
                if (x1CombinedLine == null)
                {
                    x1CombinedLine = new CFigLineWithTwist(this.ParentMeasurement, enmMeasurementDirection.PosZ);
                    lstChildFigures.Add(x1CombinedLine);
                }

                x1CombinedLine.FigureName = Translation.txt_support + " F1";
                x1CombinedLine.FigureNumber = 6;
                x1CombinedLine.IsAbsolute = IsAbsolute;
                x1CombinedLine.AssessmentMode = enmAssessmentMode.Surface;
                // The support of F1 uses the ZREF step settings, the same as F1 itself.
                x1CombinedLine.StepCountX = StepCountZREF;
                x1CombinedLine.StepCountY = StepCountY;
                x1CombinedLine.StepDistanceX = StepDistanceZREF;
                x1CombinedLine.StepDistanceY = StepDistanceY;
                x1CombinedLine.TwistSymmetry = TwistSymmetry;
                x1CombinedLine.ParentFigure = this;
                x1CombinedLine.CoordinatePlain = enmCoordinatePlain.XY;
                x1CombinedLine.BaseFigure = enmBaseFigures.LineWithTwist;
                x1CombinedLine.VersionKey = 2;
                x1CombinedLine.ObjectLocation.Y = dblMultiplicator * (Math.Max((double)StepCountX * StepDistanceX, (double)StepCountZ * StepDistanceZ) + (double)StepCountY * StepDistanceY);
                x1CombinedLine.CreateFigure();

                x1CombinedLine.Lines.First().Steps.First().UserAction = enmUserAction.MeasureSupportF1;

                x1CombinedLine.Assessments.Clear();

                CAssessment objAssessment9 = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x);
                objAssessment9.ParentFigure = x1CombinedLine;
                objAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, enmMeasurementDirection.None, Properties.Resources.img_result_flatness);
                objAssessment.ParentFigure = x1CombinedLine;

                x1CombinedLine.Assessments.Add(objAssessment);

                Lines.AddRange(x1CombinedLine.Lines);
            }
            else
            {
                //Hide Figure
                x1CombinedLine = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 6);
                // In other layouts, an existing figure 6 is removed from the child list. Lines was
                // cleared at the start of this method and figure 6's lines are not added again in
                // this branch.
                if (x1CombinedLine != null)
                {
                    lstChildFigures.Remove(x1CombinedLine);
                }
            }

            // The base build runs after all children are set up and their lines are in Lines.
            base.CreateFigure();
            // ObjectSize is written after the base build, so when this method returns it holds the
            // three dimension properties.
            ObjectSize.Length = ObjectLength;
            ObjectSize.Width = ObjectWidth;
            ObjectSize.Height = ObjectHeight;
        }

        /// <summary>
        /// Computes squareness for each combined line figure. Within each figure, the reference
        /// line is aligned by the chosen assessmentMethod and the second line is corrected by the
        /// same alignment. Three deviations of the second line are then added as values: maximum
        /// error, end-point difference and linear regression value. The lines are modified in
        /// place, and only the copies used for the readings are clones.
        /// </summary>
        public override void CalculateSquareness(CAssessment objAssessment)
        {
            List<CFigure> lstFigures = new List<CFigure>();
            // Chooses which children to evaluate. For children built by CreateFigure, ParentFigure
            // is this figure, so the filter keeps all of them or none, depending on this figure's
            // IsSecondFigure and whether any of its lines is flagged IsSecondFigureLine.
            if (lstLines.Find(l => l.IsSecondFigureLine) == null)
            {
                lstFigures.AddRange(lstChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList());
            }
            else
            {
                lstFigures.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList());
            }

            // The list is filtered by FigureType, so only figures 1 and 2 are evaluated here and
            // the twist surfaces are skipped.
            foreach (CFigure objFigure in lstFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList())
            {
                CLine objReferenceLine = objFigure.Lines.FirstOrDefault(l => l.IsReferenceLine);
                CLine objSecondLine = objFigure.Lines.FirstOrDefault(l => !l.IsReferenceLine);

                // If a figure lacks either a reference line or a non-reference line, the whole
                // method returns. Values already added for an earlier figure stay in the
                // assessment.
                if (objReferenceLine == null || objSecondLine == null)
                {
                    CTrace.TraceWarning("Either reference or second line is null. Squareness not calculated!");
                    return;
                }

                double dblAValue = 0.0;
                double dblBValue = 0.0;

                // The second line is panned with negated regression or ISO 1101 coefficients. For
                // a reference fit of a = 0.001 and b = 0.02, the second line gets a = -0.001 and b
                // = -0.02.
                double dblSign = -1.0;

                switch (assessmentMethod)
                {
                    // Absolute converts both lines to absolute values using the figure's angleType
                    // and applies no alignment.
                    case enmAssessmentMethod.Absolute:
                        objReferenceLine.ToAbsolute(angleType: angleType);
                        objSecondLine.ToAbsolute(angleType: angleType);
                        break;
                    // The reference line is panned by its own first-to-last height difference.
                    // That difference is then scaled to the second line's length. For example, a
                    // 0.02 difference over 10 × 50 = 500 gives 0.00004 per unit, and over a
                    // 400-long second line this becomes 0.016.
                    case enmAssessmentMethod.Endpoint:
                        var zkmHelperReferenceLine = objReferenceLine.GetLastFirstPointHeightDifference();
                        objReferenceLine.PanLine(zkmHelperReferenceLine);
                        zkmHelperReferenceLine = zkmHelperReferenceLine / (objReferenceLine.StepCount * objReferenceLine.StepDistance);
                        zkmHelperReferenceLine = zkmHelperReferenceLine * (objSecondLine.StepCount * objSecondLine.StepDistance);

                        // Only the component of the scaled difference along the reference line's
                        // inclination axis (X, Y or Z) is applied. The second line is panned along
                        // its own inclination direction.
                        objSecondLine.PanLine(objReferenceLine.InclinationDirection.IsX() ? zkmHelperReferenceLine.X : objReferenceLine.InclinationDirection.IsY() ? zkmHelperReferenceLine.Y : zkmHelperReferenceLine.Z
                                              ,objSecondLine.InclinationDirection);
                        break;

                    // The regression is fitted on the reference line along its inclination
                    // direction. Its a and b coefficients straighten the reference line and, with
                    // opposite sign, the second line.
                    case enmAssessmentMethod.LinearRegression:
                        CLinearRegression objLinearRegression = objReferenceLine.ToLinearRegression(objReferenceLine.InclinationDirection, true);
                        dblAValue = objLinearRegression.Get_Coeff_a();
                        dblBValue = objLinearRegression.Get_Coeff_b();

                        objReferenceLine.PanLine(dblAValue, dblBValue);
                        objSecondLine.PanLine(dblAValue * dblSign, dblBValue * dblSign);
                        break;

                    // Same as the regression case, but the coefficients come from the ISO 1101 fit
                    // of the reference line.
                    case enmAssessmentMethod.ISO1101:
                        CISO1101 objIso1101 = objReferenceLine.ToIso1101(objReferenceLine.InclinationDirection, true);
                        dblAValue = objIso1101.Get_Coeff_a();
                        dblBValue = objIso1101.Get_Coeff_b();

                        objReferenceLine.PanLine(dblAValue, dblBValue);
                        objSecondLine.PanLine(dblAValue * dblSign, dblBValue * dblSign);
                        break;
                }

                // Both lines are lifted after panning, whatever the method.
                objReferenceLine.LiftLine();
                objSecondLine.LiftLine();

                string strAssessmentValueName = string.Empty;
                // The first line figure is labelled reference-to-second ("L1 -> L2" when the
                // indices are 0 and 1), and any later one is labelled second-to-reference ("L2 ->
                // L1"), so the labels follow the measuring direction of each figure.
                if (objFigure == lstFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList().First())
                {
                    strAssessmentValueName = "L" + (objFigure.Lines.IndexOf(objReferenceLine) + 1) + " -> L" + (objFigure.Lines.IndexOf(objSecondLine) + 1);
                }
                else
                {
                    strAssessmentValueName = "L" + (objFigure.Lines.IndexOf(objSecondLine) + 1) + " -> L" + (objFigure.Lines.IndexOf(objReferenceLine) + 1);
                }

                // Each reading is taken from a fresh clone of the second line, so one reading's
                // processing cannot change the next. All three values are stored as absolute
                // amounts, with the figure name appended in brackets.
                var helpLine = (CLine)objSecondLine.Clone();
                objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentValueName + " " + Translation.txt_iso_1101 + "(" + objFigure.FigureName + ")",
                                                        Math.Abs(helpLine.GetMaxError())));

                helpLine = (CLine)objSecondLine.Clone();
                objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentValueName + " " + Translation.txt_end_points + "(" + objFigure.FigureName + ")",
                                                        Math.Abs(helpLine.GetLastFirstPointHeightDifference(helpLine.InclinationDirection))));

                helpLine = (CLine)objSecondLine.Clone();
                objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentValueName + " " + Translation.txt_linear_regression + "(" + objFigure.FigureName + ")",
                                                        Math.Abs(helpLine.GetLinearRegressionValue())));

                // The result image is chosen by the second line's axis: Z when its direction is
                // PosZ or its negative, and X otherwise. With several figures, the last one
                // decides.
                if (objSecondLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ)
                {
                    objAssessment.Image = Properties.Resources.img_result_squareness_z;
                }
                else
                {
                    objAssessment.Image = Properties.Resources.img_result_squareness_x;
                }
            }
        }

        /// <summary>
        /// Computes X straightness of each combined line figure from its first line that runs along
        /// PosX. Each result is added as a value named "X".
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            List<CFigure> lstFigures = new List<CFigure>();
            if (lstLines.Find(l => l.IsSecondFigureLine) == null)
            {
                lstFigures.AddRange(lstChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList());
            }
            else
            {
                lstFigures.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList());
            }

            foreach (CFigure objChildFigure in lstFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList())
            {
                if (objChildFigure.FigureType == enmFigureType.AngleCalsariaSCSLines)
                {
                    // The first line whose direction is PosX is taken. If a figure has none, the
                    // method returns at once, and later figures are not evaluated.
                    var objLine = objChildFigure.Lines.FirstOrDefault(l => l.MeasurementDirection.ToDirection() == enmDirection.PosX);
                    if (objLine == null)
                    {
                        return;
                    }

                    // Unless the assessment is meant to change the figure, the line is cloned
                    // first, so the measured line keeps its state.
                    if (!objAssessment.ApplyToFigure) objLine = (CLine)objLine.Clone();

                    // The line is converted by the selected method, and its maximum error is the
                    // reported value.
                    switch (assessmentMethod)
                    {
                        case enmAssessmentMethod.Absolute:
                            objLine.ToAbsolute(angleType: angleType);
                            break;
                        case enmAssessmentMethod.Endpoint:
                            objLine.ToEndPoint();
                            break;
                        case enmAssessmentMethod.LinearRegression:
                            objLine.ToLinearRegression();
                            break;
                        case enmAssessmentMethod.ISO1101:
                            objLine.ToIso1101();
                            break;
                    }
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("X", objLine.GetMaxError()));
                }
                else
                {
                    List<CLine> lstLines = objChildFigure.LongitudinalLines
                        .Select(line => (CLine)line.Clone()).ToList();

                    foreach (var line in lstLines)
                    {
                        line.ToAbsolute(angleType: angleType);

                        switch (this.AssessmentMethod)
                        {
                            case enmAssessmentMethod.Endpoint:
                                line.ToEndPoint();
                                break;
                            case enmAssessmentMethod.LinearRegression:
                                line.ToEndPoint();
                                line.ToLinearRegression();
                                break;
                            case enmAssessmentMethod.ISO1101:
                                line.ToEndPoint();
                                line.ToIso1101();
                                break;
                        }
                    }

                    double dblResult = Math.Abs((double)lstLines.Max(line => line.GetMaxError()));
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("X", dblResult));
                }                
            }
        }
        /// <summary>
        /// Computes Z straightness for each combined line figure. The Z lines of the matching line
        /// type are optionally aligned, and the largest height span among them is reported as "Z".
        /// </summary>
        protected override void CalculateStraightnessZ(CAssessment objAssessment)
        {
            List<CFigure> lstFigures = new List<CFigure>();
            if (lstLines.Find(l => l.IsSecondFigureLine) == null)
            {
                lstFigures.AddRange(lstChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList());
            }
            else
            {
                lstFigures.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList());
            }

            foreach (CFigure objChildFigure in lstFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList())
            {
                // Lines count when their direction is PosZ or its negative, and their LineType
                // equals the assessment's or the assessment's LineType is Unknown (which accepts
                // any type).
                List<CLine> lstZKMLines = objChildFigure.Lines.FindAll(l => l.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));

                // When OnlyDeviationCalculation is set, the lines are measured as they stand and
                // no alignment is done. Otherwise they are cloned first unless ApplyToFigure is
                // set.
                if (!objAssessment.OnlyDeviationCalculation)
                {
                    if (!objAssessment.ApplyToFigure)
                    {
                        lstZKMLines = lstZKMLines.Select(l => (CLine)l.Clone()).ToList();
                    }
                    // The lines are aligned by the current assessmentMethod before their span is
                    // read.
                    AlignLines(lstZKMLines, assessmentMethod);
                }

                // The result is the largest max-minus-min height over the selected lines. For
                // spans of 0.01 and 0.015, the result is 0.015. If no line matches, LINQ's Max on
                // the empty sequence throws InvalidOperationException.
                double dblResult = lstZKMLines.Max(l => l.GetMaxHeight() - l.GetMinHeight());
                objAssessment.Image=Properties.Resources.img_result_straightness_z;
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("Z", dblResult, Properties.Resources.img_result_straightness_z));
                }
            }

            /// <summary>
            /// Flatness for this figure is always computed on the twist surfaces, using the
            /// figure's current assessmentMethod.
            /// </summary>
            protected override void CalculateFlatness(CAssessment objAssessment)
            {
                CalculateFlatnessSurface(objAssessment, assessmentMethod);
            }

            /// <summary>
            /// Aligns the PosX lines of the F1 and F2 surfaces (figures 3 and 4) with the slope of
            /// each figure's first line, then lifts every twist figure. It adds no assessment
            /// values itself.
            /// </summary>
            protected void CalculateFlatnessLine(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
            {
                List<CFigure> lstFigures = new List<CFigure>();
                if (lstLines.Find(l => l.IsSecondFigureLine) == null)
                {
                    lstFigures.AddRange(lstChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList());
                }
                else
                {
                    lstFigures.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList());
                }

                double dblAValue = 0;
                double dblBValue = 0;
                // Figures 3 and 4 are processed only when present. Figures 5 and 6 are not touched
                // by the alignment.
                CFigure objFigure3 = lstFigures.FirstOrDefault(f => f.FigureNumber == 3);
                CFigure objFigure4 = lstFigures.FirstOrDefault(f => f.FigureNumber == 4);
                List<CFigure> zkmFlatLines = new List<CFigure>();
                if (objFigure3 != null)
                {
                    zkmFlatLines.Add(objFigure3);
                }

                if (objFigure4 != null)
                {
                    zkmFlatLines.Add(objFigure4);
                }


                switch (assessmentMethod)
                {
                    // The slope per unit length is the first line's first-to-last height
                    // difference divided by its step count and step distance. For example, 0.02
                    // over 10 × 50 gives 0.00004.
                    case enmAssessmentMethod.Endpoint:
                        foreach (CFigure objFigLine in zkmFlatLines)
                        {
                            CLine objFirstLine = objFigLine.Lines.First();
                            CPoint3D objAveragePoint = objFirstLine.GetLastFirstPointHeightDifference() / objFirstLine.StepCount / objFirstLine.StepDistance;

                            foreach (var line in objFigLine.Lines.Where(p => p.ParentFigure.FigureType == enmFigureType.LineWithTwist).ToList().FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX))
                            {
                                CPoint3D zkmPoint = (CPoint3D)objAveragePoint.Clone();
                                // Each PosX line is panned by the slope times its own length. A
                                // 400-long line is therefore panned by 0.016 in that example.
                                zkmPoint *= line.StepCount * line.StepDistance;
                                line.PanLine(zkmPoint);
                                line.LiftLine();
                            }
                        }
                        break;
                    // The regression is fitted on each figure's first line along its inclination
                    // direction. Its coefficients pan every PosX line of that figure with the same
                    // sign.
                    case enmAssessmentMethod.LinearRegression:
                        foreach (CFigure objFigLine in zkmFlatLines)
                        {
                            CLine objLine = objFigLine.Lines.First();
                            CLinearRegression objLinReg = objLine.ToLinearRegression(objLine.InclinationDirection,
                                                                        true);
                            dblAValue = objLinReg.Get_Coeff_a();
                            dblBValue = objLinReg.Get_Coeff_b();

                            foreach (var line in objFigLine.Lines.Where(p => p.ParentFigure.FigureType == enmFigureType.LineWithTwist).ToList().FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX))
                            {
                                line.PanLine(dblAValue, dblBValue);
                                line.LiftLine();
                            }

                        }
                        break;
                    // Same pattern as the regression case, but with coefficients from the ISO 1101
                    // fit.
                    case enmAssessmentMethod.ISO1101:
                        foreach (CFigure objFigLine in zkmFlatLines)
                        {
                            CLine objLine = objFigLine.Lines.First();
                            CISO1101 objIso1101 = objLine.ToIso1101(objLine.InclinationDirection,
                                                                       true);
                            dblAValue = objIso1101.Get_Coeff_a();
                            dblBValue = objIso1101.Get_Coeff_b();
                            foreach (var line in objFigLine.Lines.Where(p => p.ParentFigure.FigureType == enmFigureType.LineWithTwist).ToList().FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX))
                            {
                                line.PanLine(dblAValue, dblBValue);
                                line.LiftLine();
                            }
                        }
                        break;
                    // Absolute, and any other method, leaves the lines unpanned.
                    case enmAssessmentMethod.Absolute:
                    default:
                        break;
                }

                // Every twist figure among the selected children is lifted, whatever the method.
                foreach (var line in lstFigures.Where(p => p.FigureType == enmFigureType.LineWithTwist).ToList())
                {
                    line.LiftFigure();
                }
            }

            /// <summary>
            /// Computes flatness of each twist surface (figures 3 to 6, whichever exist) by the
            /// chosen method and adds one value per figure, named by its FigureName. Afterwards,
            /// each twist figure may get a height correction of its length line relative to the
            /// middle of its width line.
            /// </summary>
            private void CalculateFlatnessSurface(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
            {
                // Without any twist children there is nothing to evaluate, and no value is added.
                if (lstChildFigures.Where(p => p.FigureType == enmFigureType.LineWithTwist).Count() == 0)
                {
                    return;
                }

                List<CFigure> lstFigures = new List<CFigure>();
                if (lstLines.Find(l => l.IsSecondFigureLine) == null)
                {
                    lstFigures.AddRange(lstChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList());
                }
                else
                {
                    lstFigures.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList());
                }

                // All selected twist figures are converted to absolute values first, so every
                // method starts from the same data.
                foreach (var line in lstFigures.Where(p => p.FigureType == enmFigureType.LineWithTwist).ToList())
                {
                    line.ToAbsolute();
                }

                // Figure 6 is missing outside the AngleSCS_2_MeasuringPositions layout. The null
                // checks below then skip it.
                CFigure objFigure3 = lstFigures.FirstOrDefault(f => f.FigureNumber == 3);
                CFigure objFigure4 = lstFigures.FirstOrDefault(f => f.FigureNumber == 4);
                CFigure objFigure5 = lstFigures.FirstOrDefault(f => f.FigureNumber == 5);
                CFigure objFigure6 = lstFigures.FirstOrDefault(f => f.FigureNumber == 6);

                // Each present figure is converted to the chosen surface form, and its flatness
                // value is read from that conversion. Absolute and other methods add no value.
                switch (assessmentMethod)
                {
                    // End point: the surface is reduced to its end-point form, and
                    // GetEndPointValue is reported.
                    case enmAssessmentMethod.Endpoint:
                        if (objFigure3 != null)
                        {
                            objFigure3.ToEndPointSurface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure3.FigureName, objFigure3.GetEndPointValue(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure4 != null)
                        {
                            objFigure4.ToEndPointSurface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure4.FigureName, objFigure4.GetEndPointValue(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure5 != null)
                        {
                            objFigure5.ToEndPointSurface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure5.FigureName, objFigure5.GetEndPointValue(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure6 != null)
                        {
                            objFigure6.ToEndPointSurface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure6.FigureName, objFigure6.GetEndPointValue(), Properties.Resources.img_result_flatness));
                        }

                        break;
                    // Linear regression: the surface fit is called with the arguments false and
                    // true, and GetLinearRegressionValue is reported.
                    case enmAssessmentMethod.LinearRegression:
                        if (objFigure3 != null)
                        {
                            objFigure3.ToLinearRegressionSurface(false, true);
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure3.FigureName, objFigure3.GetLinearRegressionValue(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure4 != null)
                        {
                            objFigure4.ToLinearRegressionSurface(false, true);
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure4.FigureName, objFigure4.GetLinearRegressionValue(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure5 != null)
                        {
                            objFigure5.ToLinearRegressionSurface(false, true);
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure5.FigureName, objFigure5.GetLinearRegressionValue(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure6 != null)
                        {
                            objFigure6.ToLinearRegressionSurface(false, true);
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure6.FigureName, objFigure6.GetLinearRegressionValue(), Properties.Resources.img_result_flatness));
                        }

                        break;
                    // ISO 1101: after the surface conversion, the value is the maximum error of
                    // the figure's FigureHelper.
                    case enmAssessmentMethod.ISO1101:
                        if (objFigure3 != null)
                        {
                            objFigure3.ToIso1101Surface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure3.FigureName, objFigure3.FigureHelper.GetMaxError(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure4 != null)
                        {
                            objFigure4.ToIso1101Surface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure4.FigureName, objFigure4.FigureHelper.GetMaxError(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure5 != null)
                        {
                            objFigure5.ToIso1101Surface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure5.FigureName, objFigure5.FigureHelper.GetMaxError(), Properties.Resources.img_result_flatness));
                        }

                        if (objFigure6 != null)
                        {
                            objFigure6.ToIso1101Surface();
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(objFigure6.FigureName, objFigure6.FigureHelper.GetMaxError(), Properties.Resources.img_result_flatness));
                        }

                        break;
                    default:
                        break;
                }

                // This correction runs after the flatness values are stored, so it changes the
                // figures and not the values already added.
                foreach (var myFigure in lstFigures.Where(p => p.FigureType == enmFigureType.LineWithTwist).ToList())
                {
                    if (myFigure.StepDistanceY % 2 != 0 || myFigure.StepDistanceX % 2 != 0)
                    {
                        // The first PosX line is taken as the length line and the first PosY line
                        // as the width line. First throws if a figure has no line on either axis.
                        CLine objTLen = myFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosX).First();
                        CLine objTWidth = myFigure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosY).First();

                        double zzz = 0;

                        // The middle height of the width line is read. When StepCountY is odd, the
                        // two points at Count/2 - 1 and Count/2 are averaged (indices 2 and 3 for
                        // 6 points). Otherwise the point at Count/2 is used (index 2 for 5
                        // points).
                        if (this.StepCountY % 2 != 0)
                        {
                            zzz = (objTWidth.GetAllPoints().ElementAt(objTWidth.GetAllPoints().Count() / 2 - 1).Height.Z + objTWidth.GetAllPoints().ElementAt(objTWidth.GetAllPoints().Count() / 2).Height.Z) / 2;
                        }
                        else
                        {
                            zzz = objTWidth.GetAllPoints().ElementAt(objTWidth.GetAllPoints().Count() / 2).Height.Z;
                        }


                        double dblHelper = 0;
                        // The reference height on the length line follows TwistSymmetry. Left
                        // takes the first point, Center takes the mean of the first two points,
                        // and any other value takes the second point.
                        if (TwistSymmetry == enmTwistSymmetry.Left)
                        {
                            dblHelper = objTLen.GetAllPoints().First().Height.Z;
                        }
                        else if (TwistSymmetry == enmTwistSymmetry.Center)
                        {
                            dblHelper = (objTLen.GetAllPoints().ElementAt(1).Height.Z + objTLen.GetAllPoints().First().Height.Z) / 2;
                        }
                        else
                        {
                            dblHelper = objTLen.GetAllPoints().ElementAt(1).Height.Z;
                        }
                        // The length line is lifted by the reference height minus the width line's
                        // middle height, and the figure is then lifted as a whole. For a reference
                        // of 0.004 and a middle height of 0.001, the lift is 0.003.
                        objTLen.LiftLine(dblHelper - zzz);
                        myFigure.LiftFigure();
                    }
                }
            }
        }
    }
