/*
 * Defines a measuring beam figure built from two child line-with-twist figures: a support
 * (reference) surface numbered 1 and a measured surface numbered 2. CreateFigure creates or reuses
 * both children and copies the REF and main step settings into them. It then gathers their lines
 * into this figure's line list, in an order that depends on how many distinct reference-device
 * names are assigned, runs base figure creation and recalculates margins so the step grid is
 * centred on the object. The assessment overrides run the children first and then the combined
 * lines for flatness, measure straightness on cloned lines, and compute parallelism by panning
 * lines or the measured surface with coefficients fitted on the support surface. The
 * blnMeasureTwist field picks Surface or Line mode throughout, and children are always looked up
 * by FigureNumber, so the numbers 1 and 2 must stay as assigned.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using System.Xml.Schema;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;
using SD = System.Drawing;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Figure class for a measuring beam with 2 fixed supports
    /// </summary>
    public class CFigMeasuringBeamWithFixedSupportPoints : CFigure
    {
        /// <summary>
        /// Set by each CreateFigure call: true when the non-measurement devices carry exactly one
        /// distinct name. It decides whether lines are grouped as all longitudinal lines before all
        /// transversal lines, and whether the first transversal step of each child also gets a
        /// user-action prompt.
        /// </summary>
        private bool blnMeasureFirstLongitudinal;

        #region Properties

        /// <summary>
        /// The length of the measurement section.
        /// </summary>
        [Browsable(true)]
        public override double ObjectLength
        {
            // Pure pass-through to the base value; the override exists only so the attributes
            // above can control how the property shows in the property grid. InitializeObject
            // compares this length with FigureSize plus the left and right margins.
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
        /// The width of the measurement section.
        /// </summary>
        [Browsable(true)]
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
        /// The height of the measurement section.
        /// </summary>
        [Browsable(true)]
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
        /// The 4 margins (top, right, bottom, left) from the board in xy direction.
        /// </summary>
        [Browsable(true)]
        public override CMargin Margin
        {
            // Left, Right, Front and Back are rewritten by UpdateObjectSizeAndMargin after a
            // top-level CreateFigure, so values set here are replaced by the centring calculation
            // on the next rebuild.
            get
            {
                return base.Margin;
            }
            set
            {
                base.Margin = value;
            }
        }

        /// <summary>
        /// States if the measurement is a relative or absolute measurement mode.
        /// </summary>
        [Browsable(true)]
        public override bool IsAbsolute
        {
            // Pass-through; only the attributes differ from the base declaration.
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
        /// Main lines (mapping over figure itself).
        /// </summary>
        [Browsable(false)]
        public override bool ConnectPoints
        {
            // Hidden from the grid; the value is still kept by the base.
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
        /// The distance centered between the support points in x-axis.
        /// </summary>
        [Browsable(true)]
        public override double DistanceCenteredBetweenSupportPoints
        {
            // CreateReferenceSurface subtracts this distance from the usable length between the
            // margins and splits the rest evenly, so it positions the support figure along X.
            get
            {
                return base.DistanceCenteredBetweenSupportPoints;
            }
            set
            {
                base.DistanceCenteredBetweenSupportPoints = value;
            }
        }

        /// <summary>
        /// Defines the measurement type of the geometry.
        /// </summary>
        [Browsable(false)]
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
        /// Proposal string to make 'ShowGridProposal' property visible in PropertyGrid.
        /// </summary>
        [Browsable(true)]
        public override String ShowGridProposal
        {
            get
            {
                return base.ShowGridProposal;
            }
            set
            {
                base.ShowGridProposal = value;
            }
        }

        /// <summary>
        /// The count of measuring steps to calculate a distance of an addition step or an angle.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(nameof(Translation.txt_step_count_x))]
        [LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        [Image("img_step_count_x_20x16")]
        public override Int16 StepCountX
        {
            // CreateSurface2 copies this count into child figure 2; together with StepDistanceX it
            // also sets the X margins in UpdateObjectSizeAndMargin and the diagonal Z offset in
            // CreateFigure.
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
        /// Distance between the measuring steps.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(nameof(Translation.txt_step_distance_x))]
        [LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get
            {
                // Copied into child figure 2 as its step distance; StepCountX * StepDistanceX is
                // the measured length that UpdateObjectSizeAndMargin centres inside ObjectLength.
                return base.StepDistanceX;
            }
            set
            {
                base.StepDistanceX = value;
            }
        }

        /// <summary>
        /// The count of measuring steps per millimetre.
        /// </summary>
        [Browsable(false)]
        public override Byte StepDensityX
        {
            get
            {
                // Hidden from the grid; the constructor path sets blnHasStepDensityTransversal to
                // false for this figure.
                return base.StepDensityX;
            }
            set
            {
                base.StepDensityX = value;
            }
        }

        /// <summary>
        /// The mean of the main measurement device in x-direction.
        /// </summary>
        [LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get
            {
                // Pass-through; the category attribute places the device under the X group of the
                // property grid.
                return base.MeasurementDeviceX;
            }
            set
            {
                base.MeasurementDeviceX = value;
            }
        }

        /// <summary>
        /// The mean of the reference device in x-direction.
        /// </summary>
        [LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get
            {
                // Pass-through for the X reference device.
                return base.ReferenceDeviceX;
            }
            set
            {
                base.ReferenceDeviceX = value;
            }
        }

        /// <summary>
        /// The step count of the reference lines on X axis. Set this property to zero to avoid the use of reference lines.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(nameof(Translation.txt_step_count_x_ref))]
        [LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        [Image("img_step_count_x_20x16")]
        public override Int16 StepCountXREF
        {
            // Becomes StepCountX of the support figure 1 in CreateReferenceSurface, so the support
            // surface is sized by the REF values and not by StepCountX.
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
        /// The x-axis distance of the reference lines from edge.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName(nameof(Translation.txt_step_distance_x_ref))]
        [LocalizedCategory(nameof(Translation.txt_x), enmPropertyCtgOrder.XProps)]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceXREF
        {
            get
            {
                // Becomes StepDistanceX of support figure 1; it does not enter the X offset of
                // figure 1, which comes from DistanceCenteredBetweenSupportPoints.
                return base.StepDistanceXREF;
            }
            set
            {
                base.StepDistanceXREF = value;
            }
        }

        /// <summary>
        /// The count of measuring steps to calculate a distance of an addition step or an angle.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [LocalizedDisplayName(nameof(Translation.txt_step_count_y))]
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        [Image("img_step_count_y_20x16")]
        public override Int16 StepCountY
        {
            get
            {
                // Copied into figure 2 and used in the Y centring of figure 1 and of the margins.
                // GetResultDisplayAssessments hides Y straightness unless this count is above 1.
                return base.StepCountY;
            }
            set
            {
                base.StepCountY = value;
            }
        }

        /// <summary>
        /// Distance between the measure steps.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [LocalizedDisplayName(nameof(Translation.txt_step_distance_y))]
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        [Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get
            {
                // Copied into figure 2; StepCountY * StepDistanceY is the measured width centred
                // by the Front and Back margins.
                return base.StepDistanceY;
            }
            set
            {
                base.StepDistanceY = value;
            }
        }

        /// <summary>
        /// The mean of the main measurement device in y-direction.
        /// </summary>
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get
            {
                // Pass-through for the Y measurement device.
                return base.MeasurementDeviceY;
            }
            set
            {
                base.MeasurementDeviceY = value;
            }
        }

        /// <summary>
        /// The mean of the reference device in y-direction.
        /// </summary>
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get
            {
                // Pass-through for the Y reference device.
                return base.ReferenceDeviceY;
            }
            set
            {
                base.ReferenceDeviceY = value;
            }
        }

        /// <summary>
        /// The step count of the reference lines on Y axis. Set this property to zero to avoid the use of reference lines.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [LocalizedDisplayName(nameof(Translation.txt_step_count_y_ref))]
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        [Image("img_step_count_y_20x16")]
        public override Int16 StepCountYREF
        {
            get
            {
                // Becomes StepCountY of support figure 1 and enters the Y offset that centres
                // figure 1 inside the measured width.
                return base.StepCountYREF;
            }
            set
            {
                base.StepCountYREF = value;
            }
        }

        /// <summary>
        /// The y-axis distance of the reference lines from the edge.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Unknown)]
        [LocalizedDisplayName(nameof(Translation.txt_step_distance_y_ref))]
        [LocalizedCategory(nameof(Translation.txt_y), enmPropertyCtgOrder.YProps)]
        [Image("img_step_distance_y_40x32")]
        public override double StepDistanceYREF
        {
            get
            {
                // Becomes StepDistanceY of support figure 1; StepCountYREF * StepDistanceYREF is
                // the support width subtracted when centring it.
                return base.StepDistanceYREF;
            }
            set
            {
                base.StepDistanceYREF = value;
            }
        }

        /// <summary>
        /// The mean of the main measurement device in z-direction.
        /// </summary>
        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get
            {
                // Hidden from the grid for this figure.
                return base.MeasurementDeviceZ;
            }
            set
            {
                base.MeasurementDeviceZ = value;
            }
        }

        /// <summary>
        /// The mean of the reference device in z-direction.
        /// </summary>
        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get
            {
                // Hidden from the grid for this figure.
                return base.ReferenceDeviceZ;
            }
            set
            {
                base.ReferenceDeviceZ = value;
            }
        }

        /// <summary>
        /// The mean of the yaw measurement device.
        /// </summary>
        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceYaw
        {
            get
            {
                // Hidden from the grid for this figure.
                return base.MeasurementDeviceYaw;
            }
            set
            {
                base.MeasurementDeviceYaw = value;
            }
        }

        /// <summary>
        /// If true the height profile of both planes are used to measure the twisting.
        /// If false the twisting won't be measured.
        /// </summary>
        [Browsable(true)]
        public override bool MeasureTwist
        {
            get
            {
                // Pass-through; the methods of this class read the blnMeasureTwist field directly
                // to switch between Surface and Line assessment and to disable twist steps.
                return base.MeasureTwist;
            }
            set
            {
                base.MeasureTwist = value;
            }
        }

        /// <summary>
        /// The Twist symmetry type.
        /// </summary>
        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown)]
        public override enmTwistSymmetry TwistSymmetry //note: TwistSymmetry assessment is redirected to Flatness anyway
        {
            get
            {
                // Copied into support figure 1 and then overwritten there with Left. Figure 2
                // receives the twistSymmetry field, and the parallelism twist correction reads
                // this property to pick the height on the long line.
                return base.TwistSymmetry;
            }
            set
            {
                base.TwistSymmetry = value;
            }
        }

        /// <summary>
        /// The axis measurement mode for the beam and the lines.
        /// </summary>
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get
            {
                // Hidden from the grid for this figure.
                return base.AxisMeasurementMode;
            }
            set
            {
                base.AxisMeasurementMode = value;
            }
        }

        /// <summary>
        /// The starting point of the figure inside the measurement object.
        /// </summary>
        [Browsable(true), BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CLocationTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
            LocalizedCategory(nameof(Translation.txt_definition_measurement_object), enmPropertyCtgOrder.Figure)
            , LocalizedDisplayName(nameof(Translation.txt_location)), Image("")]
        public override CPoint3D ObjectLocation
        {
            get
            {
                // Both children are placed relative to this point: figure 2 at the margin corner
                // and figure 1 further in by the support offset. The figure title is drawn and
                // rotated around it.
                return base.ObjectLocation;
            }
            set
            {
                base.ObjectLocation = value;
            }
        }

        /// <summary>
        /// size
        /// </summary>
        [Browsable(false)]
        public override CSize3D ObjectSize
        {
            get
            {
                // Hidden from the grid; InitializeObject, UpdateObjectSizeAndMargin and
                // CreateFigure keep it in step with ObjectLength, ObjectWidth and ObjectHeight.
                return base.ObjectSize;
            }
            set
            {
                base.ObjectSize = value;
            }
        }

        /// <summary>
        /// Proposal property to make 'UseGridProposal' visible in PropertyGrid.
        /// </summary>
        [Browsable(false)]
        public override Boolean UseGridProposal
        {
            get
            {
                // Hidden from the grid for this figure.
                return base.UseGridProposal;
            }
            set
            {
                base.UseGridProposal = value;
            }
        }
        #endregion

        ////////////////////////////////////////
        // construction and initialization    //
        ////////////////////////////////////////

        #region CFigMeasuringBeamWithFixedSupportPoints

        /// <summary>
        /// Create new measuring beam figure.
        /// </summary>
        /// <param name="objMeasurement">The measurement object.</param>
        public CFigMeasuringBeamWithFixedSupportPoints(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            // The flags, assessment lists and size checks are applied only after the base
            // constructor has finished.
            InitializeObject();
        }

        /// <summary>
        /// Create new measurement beam figure by reading the content of the 'measurement data setup' from the database.
        /// </summary>
        /// <param name="objMeasurement">The measurement object.</param>
        /// <param name="dr">The datarow.</param>
        /// <param name="cn">The database connection.</param>
        public CFigMeasuringBeamWithFixedSupportPoints(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
            : base(objMeasurement, dr, cn)
        {
            // Runs after the base constructor that receives the data row, so the size comparison
            // in InitializeObject works on whatever lengths and margins the base has set.
            InitializeObject();
        }

        #endregion

        #region InitializeObject

        /// <summary>
        /// Initialize object.
        /// </summary>
        public override void InitializeObject()
        {
            // Declares the figure's capabilities: Y properties and twist are available, circular
            // props and transversal step density are not, and only the measuring child figure is
            // drawn.
            figureType = enmFigureType.MeasuringBeamWithFixedSupportPoints;
            blnHasYProps = true;
            blnHasCircularProps = false;
            blnHasStepDensityTransversal = false;
            blnHasTwist = true;
            blnIsGeometryMeasurement = true;
            blnHasAssessmentScalaPerFigure = true;
            blnHasColoredHeights = false;
            blnHasFigureProposal = true;
            blnDrawOnlyMeasuringSubfigure = true;
            scalaZPosition = enmScalaPosition.None;
            // Multiplier for the figure's scale factor.
            dblScaleFactorMultiplicator = 5;
            strDescription = Translation.txt_measuring_beam;
            vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);

            // Only Line is listed as the selectable assessment mode here, but AssessmentModes
            // below is reset to the single mode chosen by blnMeasureTwist.
            lstAssessmentModes = new List<enmAssessmentMode> { enmAssessmentMode.Line };
            lstAssessmentMethods = new List<enmAssessmentMethod> { enmAssessmentMethod.ISO1101, enmAssessmentMethod.Endpoint, enmAssessmentMethod.LinearRegression };
            // Endpoint is the default method; ISO1101 and LinearRegression are the other two
            // offered.
            assessmentMethod = enmAssessmentMethod.Endpoint;

            // The reference is fixed: figure 1 is always the support figure.
            CanChangeReference = false;

            //size:
            if (FigureSize.Length != 0)
            {
                // Tolerance check of ±0.1 against FigureSize plus the side margins. With
                // FigureSize.Length 100 and margins 5 and 5, an ObjectLength of 110.05 is kept,
                // while 110.2 is replaced, together with the width, by the current ObjectSize
                // values.
                if (dblObjectLength > FigureSize.Length + margin.Left + margin.Right + 0.1 || dblObjectLength < FigureSize.Length + margin.Left + margin.Right - 0.1)
                {
                    dblObjectLength = ObjectSize.Length;
                    dblObjectWidth = ObjectSize.Width;
                }
            }

            // Writes the possibly corrected dimensions back so ObjectSize and the Object*
            // properties agree before the first CreateFigure.
            ObjectSize.Length = ObjectLength;
            ObjectSize.Width = ObjectWidth;
            ObjectSize.Height = ObjectHeight;

            // Makes the next CreateFigure on a top-level figure recalculate the margins.
            UpdateFigure = true;

            // Twist measurement needs a surface fit across both planes, otherwise each line is
            // assessed on its own. The modes list is cleared so it holds only the one matching
            // mode.
            AssessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            AssessmentModes.Clear();
            if (blnMeasureTwist)
            {
                AssessmentModes.Add(enmAssessmentMode.Surface);
            }
            else
            {
                AssessmentModes.Add(enmAssessmentMode.Line);
            }

            // Hides FigureSize from the property grid; the size is edited through ObjectLength,
            // ObjectWidth and ObjectHeight instead.
            FigureSize.MakeBrowsable(false);
        }

        #endregion

        ////////////////////////////////////////
        // public methods                     //
        ////////////////////////////////////////

        #region CreateFigure

        /// <inheritdoc/>
        public override void CreateFigure()
        {
            // Counts distinct device names among the non-measurement (reference) devices. The
            // GroupBy by Name and the FirstOrDefault per group mean that two entries sharing one
            // name count as 1, and no such devices count as 0.
            int lonitudinalNumber = lstFigureDevices.FindAll(dev => !dev.IsMeasurementDevice).Select(md => md.Device).GroupBy(md => md.Name).Select(md => md.FirstOrDefault()).Count();
            // Exactly one distinct reference device name switches to longitudinal-first line
            // ordering; zero or several keep figure-by-figure ordering.
            blnMeasureFirstLongitudinal = lonitudinalNumber == 1;
            // Lines are rebuilt from scratch on every call, so lines of earlier runs are not
            // duplicated.
            Lines.Clear();
            CoordinatePlain = enmCoordinatePlain.XY;

            //Update StepDistanceDiagonal
            dblStepDistanceDiagonal = (dblStepDistanceX * StepCountX + dblStepDistanceY * StepCountY) * 0.33333;

            //Create reference and measurable surfaces:
            //Keep in mind that both twist lines are already measured during the creation of a line --> no new twist lines needed
            CFigure surfaceReference = CreateReferenceSurface(); //figure number 1
            // The support surface is created first. Figure 2 is lifted in Z by 0.8 times
            // dblStepDistanceDiagonal, which must already be computed; for example StepDistanceX
            // 100 × 10 steps plus StepDistanceY 50 × 2 steps gives (1000 + 100) × 0.33333 ≈ 366.7,
            // so the Z offset is about 293.3.
            CFigure surface2 = CreateSurface2(); //figure number 2

            //Add measurement lines from both figures:
            if (!blnMeasureFirstLongitudinal)
            {
                // Figure-by-figure order: every line of the support surface, then every line of
                // the measured surface.
                foreach (CLine line in surfaceReference.Lines)
                {
                    lstLines.Add(line);
                }
                foreach (CLine line in surface2.Lines)
                {
                    lstLines.Add(line);
                }
            }
            else
            {
                // Longitudinal-first order: both figures' longitudinal lines, then both figures'
                // transversal lines, matching the extra prompts on the first transversal steps set
                // in the child builders.
                lstLines.AddRange(surfaceReference.LongitudinalLines);
                lstLines.AddRange(surface2.LongitudinalLines);
                lstLines.AddRange(surfaceReference.TransversalLines);
                lstLines.AddRange(surface2.TransversalLines);
            }

            // Sets the backing field directly so the base creation below sees the mode that
            // matches the twist setting.
            assessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;

            // The base builds the figure from lstLines, so it must run only after both children's
            // lines have been added.
            base.CreateFigure();

            // Margins are recentred only for a top-level figure and only while UpdateFigure is
            // true; child figures keep the margins their parent gave them.
            if (UpdateFigure && IsChildFigure == false)
            {
                UpdateObjectSizeAndMargin();
            }

            // Re-armed so the next call also recentres the margins.
            UpdateFigure = true;
            // Keeps FigureSize and ObjectSize heights equal to ObjectHeight after the base has
            // rebuilt the figure.
            FigureSize.Height = ObjectSize.Height = ObjectHeight;
        }
        #endregion

        #region UpdateObjectSizeAndMargin

        /// <summary>
        /// Centres the measured step grid inside the object by splitting the spare length and width
        /// evenly between opposite margins. When the split has exactly four decimals, half a
        /// ten-thousandth is moved from one side to the other so the total stays equal. If the grid
        /// is longer or wider than the object, both margins on that axis become zero.
        /// </summary>
        public override void UpdateObjectSizeAndMargin()
        {
            try
            {
                ObjectSize.Length = ObjectLength;
                ObjectSize.Width = ObjectWidth;
                ObjectSize.Height = ObjectHeight;

                // Half of 0.001; moved from Left to Right (or Front to Back), so their sum, and
                // with it the object size, is unchanged.
                double marginCorrection = 0.0005;

                // Rounding to 4 decimals makes a tiny negative floating-point remainder count as
                // zero. Example: ObjectLength 1000, StepCountX 10, StepDistanceX 95 leaves 50, so
                // Left and Right both become 25.
                if (Math.Round(ObjectLength - StepCountX * StepDistanceX, 4, MidpointRounding.AwayFromZero) >= 0) //10 / 2 : 10.1 --> 5.00000001
                {
                    margin.Left = (ObjectLength - StepCountX * StepDistanceX) / 2;
                    double value = margin.Left;
                    // Detects a split with exactly four decimals from its text form. For example
                    // 12.3456 gives Right 12.3461 and Left 12.3451; the Millidot length unit is
                    // excluded on this axis only.
                    if (value.ToString().Split('.').Last().Count() == 4 && CMeasurement.LengthUnit != LengthUnit.Millidot) //0.0001, 0.00001, ...
                    {
                        margin.Right = margin.Left + marginCorrection;
                        margin.Left -= marginCorrection;
                    }
                    else
                    {
                        margin.Right = margin.Left;
                    }
                }
                else
                {
                    // Grid at least as long as the object: no room for margins on either side.
                    margin.Left = 0;
                    margin.Right = 0;
                }
                // Same centring on the Y axis using Front and Back; unlike X, there is no Millidot
                // exception here.
                if (Math.Round(ObjectWidth - StepCountY * StepDistanceY, 4, MidpointRounding.AwayFromZero) >= 0) //10 / 2 : 10.1 --> 5.00000001
                {
                    margin.Front = (ObjectWidth - StepCountY * StepDistanceY) / 2;
                    double value = margin.Front;
                    if (value.ToString().Split('.').Last().Count() == 4) //0.0001, 0.00001,
                    {
                        margin.Back = margin.Front + marginCorrection;
                        margin.Front -= marginCorrection;
                    }
                    else
                    {
                        margin.Back = margin.Front;
                    }
                }
                else
                {
                    margin.Front = 0;
                    margin.Back = 0;
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and shown to the user but not rethrown, so the margins may be
                // left partly updated when an exception occurs.
                ErrorEventArguments errorArgs = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errorArgs);
                CException.ShowException(errorArgs);
            }
        }
        #endregion

        #region  Create child figures

        #region CreateReferenceSurface

        /// <summary>
        /// Create support surface
        /// </summary>
        private CFigure CreateReferenceSurface()
        {
            // Free length on each side of the centred support span. Example: ObjectLength 1000,
            // margins 25 and 25, DistanceCenteredBetweenSupportPoints 600 gives (1000 − 50 − 600)
            // / 2 = 175, so figure 1 starts at ObjectLocation.X + 200.
            double maxReferenceDistanceToEdge = (ObjectLength - Margin.Left - Margin.Right - DistanceCenteredBetweenSupportPoints) / 2;

            //Add child figure (first surface):
            CFigure surface1 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
            // An existing child numbered 1 is reused and reconfigured; a new line-with-twist along
            // +X is added only when none exists.
            if (surface1 == null) //monolitical line
            {
                surface1 = new CFigLineWithTwist(ParentMeasurement, enmMeasurementDirection.PosX);
                lstChildFigures.Add(surface1);
            }

            surface1.FigureName = "F " + Translation.txt_support;
            surface1.FigureNumber = 1;
            // The support figure is sized by the REF step settings, not by the main X and Y steps.
            surface1.StepCountX = StepCountXREF;
            surface1.StepCountY = StepCountYREF;
            surface1.StepDistanceX = StepDistanceXREF;
            surface1.StepDistanceY = StepDistanceYREF;
            surface1.TwistSymmetry = TwistSymmetry;
            surface1.ParentFigure = this;
            surface1.CoordinatePlain = enmCoordinatePlain.XY;
            surface1.BaseFigure = enmBaseFigures.LineWithTwist;
            surface1.VersionKey = 2;
            surface1.IsReferenceFigure = true;

            // Y offset centres the support width inside the measured width. Example: StepDistanceY
            // 100 × StepCountY 4 = 400 and REF 50 × 2 = 100 gives Margin.Front + 150.
            surface1.ObjectLocation = new CPoint3D(ObjectLocation.X + Margin.Left + maxReferenceDistanceToEdge, 
                ObjectLocation.Y + Margin.Front + (StepDistanceY * StepCountY - StepDistanceYREF * StepCountYREF) / 2, 
                ObjectLocation.Z);

            surface1.AssessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            // Figure 1 always ends with Left symmetry, whatever TwistSymmetry holds; the
            // parallelism twist correction likewise treats figure number 1 like Left.
            surface1.TwistSymmetry = enmTwistSymmetry.Left;
            // Marks the support figure as focused and selected.
            surface1.IsSubFocused = true;
            surface1.IsFocused = true;
            surface1.IsSelected = true;
            // Every property the child needs is set before it builds its lines; the edits that
            // follow act on the lines it produced.
            surface1.CreateFigure();

            // The first line and the first transversal line of figure 1 are not flagged as
            // reference lines; the transversal line is changed only when one exists.
            surface1.Lines.First().IsReferenceLine = false;

            if (surface1.TransversalLines.Count > 0)
            {
                surface1.TransversalLines.First().IsReferenceLine = false;
            }

            // Styles every support line black with thickness 2; the Select changes the line
            // objects themselves and the list is rebuilt from the same lines.
            surface1.Lines = surface1.Lines.Select(l =>
            {
                l.LineColor = Color.Black;
                l.LineThickness = 2;

                return l;
            }).ToList();

            // Of all twist lines only the first and the last stay in the figure. With twist lines
            // T1 to T4, T2 and T3 are removed; with a single twist line it counts as both first
            // and last, so nothing is removed.
            List<CLine> lstTwistLines = surface1.Lines.FindAll(ln => ln.LineType == enmLineType.TwistLine);

            foreach (CLine line in lstTwistLines.FindAll(ln => !ln.Equals(lstTwistLines.First()) && !ln.Equals(lstTwistLines.Last())))
                surface1.Lines.Remove(line);

            // Without twist measurement the twist lines stay in place but their steps are
            // disabled, so no readings are taken there.
            if (!blnMeasureTwist)
            {
                foreach (CLine line in lstTwistLines)
                {
                    foreach (CStep step in line.Steps)
                    {
                        step.IsDisabled = true;
                    }
                }
            }

            // The first step of the figure prompts the user to measure the reference surface.
            surface1.Lines.First().Steps.First().UserAction = enmUserAction.MeasureReferenceSurface;
            // In longitudinal-first order the transversal lines of figure 1 are reached only after
            // all longitudinal lines, so their first step repeats the prompt.
            if (blnMeasureFirstLongitudinal && blnMeasureTwist && surface1.TransversalLines.Count > 0)
                surface1.TransversalLines.First().FirstStep.UserAction = enmUserAction.MeasureReferenceSurface;

            // The assessment list is rebuilt on every call and always holds one entry: flatness
            // when twist is measured, otherwise X straightness.
            surface1.Assessments.Clear();
            CAssessment StraightnessXAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x) { ParentFigure = surface1 };
            CAssessment flatnessAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, enmMeasurementDirection.PosZ, Properties.Resources.img_result_flatness) { ParentFigure = surface1 };

            surface1.Assessments.Add(blnMeasureTwist ? flatnessAssessment : StraightnessXAssessment);

            return surface1;
        }
        #endregion

        #region CreateSurface2

        /// <summary>
        /// Create measuring surface
        /// </summary>
        private CFigure CreateSurface2()
        {
            // Same reuse-or-create pattern as the support figure, keyed on FigureNumber 2.
            CFigure surface2 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
            if (surface2 == null) //monolitical line
            {
                surface2 = new CFigLineWithTwist(ParentMeasurement, enmMeasurementDirection.PosX);
                lstChildFigures.Add(surface2);
            }

            surface2.FigureName = "F2";
            surface2.FigureNumber = 2;
            // The measured figure uses the main X and Y step settings, unlike figure 1.
            surface2.StepCountX = StepCountX;
            surface2.StepCountY = StepCountY;
            surface2.StepDistanceX = StepDistanceX;
            surface2.StepDistanceY = StepDistanceY;
            // Takes the twistSymmetry field; figure 2 keeps it, unlike figure 1.
            surface2.TwistSymmetry = twistSymmetry;
            surface2.ParentFigure = this;
            surface2.CoordinatePlain = enmCoordinatePlain.XY;
            surface2.BaseFigure = enmBaseFigures.LineWithTwist;
            surface2.VersionKey = 2;
            surface2.IsReferenceFigure = false;

            // Starts at the margin corner and is lifted in Z by 0.8 times the diagonal step
            // distance so it is drawn above the support surface.
            surface2.ObjectLocation = new CPoint3D(ObjectLocation.X + Margin.Left, ObjectLocation.Y + Margin.Front, ObjectLocation.Z + dblStepDistanceDiagonal * 0.8); //vertical offset is changed in updatefigure anyway

            surface2.AssessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            surface2.CreateFigure();

            // Neither the first line nor the first transversal line of figure 2 acts as a
            // reference line; this assumes figure 2 built at least one transversal line.
            surface2.Lines.First().IsReferenceLine = false;
            surface2.TransversalLines.First().IsReferenceLine = false;

            // As for figure 1, twist steps are disabled rather than removed when twist is not
            // measured.
            if (!blnMeasureTwist)
            {
                foreach (CLine line in surface2.Lines.FindAll(ln => ln.LineType == enmLineType.TwistLine))
                {
                    foreach (CStep step in line.Steps)
                    {
                        step.IsDisabled = true;
                    }
                }
            }

            // The first step of the measured figure prompts the user to set the beam on the
            // reference, and in longitudinal-first order with twist the first transversal step
            // repeats that prompt.
            surface2.Lines.First().Steps.First().UserAction = enmUserAction.SetMeasuringBeamOnReference;
            if (blnMeasureFirstLongitudinal && blnMeasureTwist)
                surface2.TransversalLines.First().FirstStep.UserAction = enmUserAction.SetMeasuringBeamOnReference;

            // Rebuilt on each call with the same single flatness-or-straightness choice as figure
            // 1.
            surface2.Assessments.Clear();
            CAssessment StraightnessXAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Properties.Resources.img_result_straightness_x) { ParentFigure = surface2 };
            CAssessment flatnessAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, enmMeasurementDirection.PosZ, Properties.Resources.img_result_flatness) { ParentFigure = surface2 };

            surface2.Assessments.Add(blnMeasureTwist ? flatnessAssessment : StraightnessXAssessment);

            return surface2;
        }
        #endregion

        #endregion

        #region CalculateFlatness

        /// <summary>
        /// Applies the chosen assessment method to the lines and then records the figure's largest
        /// error as flatness. A method or mode not matched below leaves the lines unchanged before
        /// the value is taken.
        /// </summary>
        protected override void CalculateFlatness(CAssessment objAssessment)
        {
            switch (assessmentMethod)
            {
                // Each line is made absolute first and the twist lines are lifted onto the first
                // positive line; base.ToAbsolute is called instead of this class's override, so
                // the per-child pass of ToAbsolute is skipped here.
                case enmAssessmentMethod.Absolute:
                    {
                        foreach (CLine line in lstLines)
                        {
                            line.ToAbsolute(angleType: angleType);
                        }
                        LiftTwistLines();
                        base.ToAbsolute();
                        LiftFigure();
                        break;
                    }
                // Line mode runs the children before the whole figure; Surface mode uses the
                // twist-line reference plane of ToEndPointSurface.
                case enmAssessmentMethod.Endpoint:
                    {
                        switch (assessmentMode)
                        {
                            case enmAssessmentMode.Line:
                                ToEndPointLine();
                                break;
                            case enmAssessmentMode.Surface:
                                ToEndPointSurface();
                                break;
                        }
                        break;
                    }
                // Same split by mode for a linear regression fit.
                case enmAssessmentMethod.LinearRegression:
                    {
                        switch (assessmentMode)
                        {
                            case enmAssessmentMode.Line:
                                ToLinearRegressionLine();
                                break;
                            case enmAssessmentMode.Surface:
                                ToLinearRegressionSurface();
                                break;
                        }
                        break;
                    }
                // Same split by mode for the ISO1101 fit.
                case enmAssessmentMethod.ISO1101:
                    {
                        switch (assessmentMode)
                        {
                            case enmAssessmentMode.Line:
                                ToIso1101Line();
                                break;
                            case enmAssessmentMode.Surface:
                                ToIso1101Surface();
                                break;
                        }
                        break;
                    }
            }
            // Added for every method; the value comes from FigureHelper after the transforms
            // above.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(enmAssessmentType.Flatness.ScriptedTranslation(), FigureHelper.GetMaxError()));
        }
        #endregion

        #region To...

        #region ToAbsolute

        /// <summary>
        /// Converts every child to absolute values, then the figure itself, and tags figure 2 with
        /// "F2". When a second longitudinal line exists the last children with numbers 1 and 2 are
        /// used, otherwise the first ones.
        /// </summary>
        public override void ToAbsolute()
        {
            CFigure surface2 = null;
            if (lstLines.Find(l => l.LineType == enmLineType.SecondLongitudinalLine) == null)
            {
                CFigure surface1 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
                surface2 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
            }
            else
            {
                CFigure surface1 = lstChildFigures.LastOrDefault(f => f.FigureNumber == 1);
                surface2 = lstChildFigures.LastOrDefault(f => f.FigureNumber == 2);
            }

            // Children first, so the base conversion then works on the child lines already
            // converted.
            foreach (CFigure childFigure in lstChildFigures)
                childFigure.ToAbsolute();

            // The tag is set only if a child numbered 2 exists.
            if (surface2 != null)
            {
                surface2.Tag = "F2";
            }

            base.ToAbsolute();
        }
        #endregion

        #region ToEndPoint (Line)

        /// <summary>
        /// Endpoint line assessment: each child fits its own lines, then the base fits the combined
        /// list.
        /// </summary>
        private void ToEndPointLine()
        {
            foreach (CFigure childFigure in lstChildFigures)
                childFigure.ToEndPoint();

            base.ToEndPoint();
        }
        #endregion

        #region ToLinearRegression (Line)

        /// <summary>
        /// Same order as ToEndPointLine, using linear regression.
        /// </summary>
        private void ToLinearRegressionLine()
        {
            foreach (CFigure childFigure in lstChildFigures)
                childFigure.ToLinearRegression();

            base.ToLinearRegression();
        }
        #endregion

        #region ToIso1101 (Line)

        /// <summary>
        /// Same order as ToEndPointLine, using the ISO1101 fit.
        /// </summary>
        private void ToIso1101Line()
        {
            foreach (CFigure childFigure in lstChildFigures)
                childFigure.ToIso1101();

            base.ToIso1101();
        }
        #endregion

        /// <summary>
        /// Twist lines are lifted onto the first positive line before the base surface fit, so both
        /// planes share one height origin.
        /// </summary>
        public override CLinearRegression ToLinearRegressionSurface()
        {
            LiftTwistLines();
            return base.ToLinearRegressionSurface();
        }
        /// <summary>
        /// Same lifting step before the ISO1101 surface fit.
        /// </summary>
        public override CISO1101 ToIso1101Surface()
        {
            LiftTwistLines();
            return base.ToIso1101Surface();
        }
        /// <summary>
        /// Builds the reference plane from three points of the twist lines: the end and start of
        /// the first twist line and the start of the last one. At least one twist line must exist,
        /// otherwise First throws.
        /// </summary>
        public override CEndPoint ToEndPointSurface()
        {
            CLine longLine = lstLines.FirstOrDefault(ln => ln.MeasurementDirection.IsX());
            List<CLine> lstTranslineOnlyTwist = lstLines.FindAll(l => l.LineType == enmLineType.TwistLine);
            LiftTwistLines();
            CPoint3DEx pointReference1 = lstTranslineOnlyTwist.First().LastStep.Point2;
            CPoint3DEx pointReference2 = lstTranslineOnlyTwist.First().FirstStep.Point1;
            CPoint3DEx pointReference3 = lstTranslineOnlyTwist.Last().FirstStep.Point1;
            return base.ToEndPointSurface(pointReference1, pointReference2, pointReference3);
        }

        /// <summary>
        /// Anchors every negative-direction twist line to the first positive-direction line; First
        /// throws if the figure has no positive line.
        /// </summary>
        private void LiftTwistLines()
        {
            CLine firstLongline = lstLines.First(l => l.Direction == enmDirection.Positive);

            foreach (CLine lineTwist in
                lstLines.FindAll(line =>
                    line.Direction == enmDirection.Negative &&
                    line.LineType == enmLineType.TwistLine))
            {
                LiftTwistLine(firstLongline, lineTwist);
            }
        }
        #endregion

        #region CalculateStraightness(X/Y)

        /// <summary>
        /// Reports the figure's largest error in its current state, so the value depends on the
        /// transforms a caller has already applied.
        /// </summary>
        protected override void CalculateStraightness(CAssessment objAssessment)
        {
            double objAssessmentValue = FigureHelper.GetMaxError();
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, objAssessmentValue));
        }

        /// <summary>
        /// Works on clones of the twist transversal lines so the displayed lines keep their state.
        /// Each clone is made absolute and fitted by the chosen method; Absolute and any other
        /// method leave it only absolute. At least one twist line is needed, otherwise Max throws.
        /// </summary>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            List<CLine> lstClonedLines = new List<CLine>(TransversalLines.Select(line => (CLine)line.Clone()));

            lstClonedLines = lstClonedLines.Where(p => p.LineType == enmLineType.TwistLine ||
                                                       p.LineType == enmLineType.SecondTwistLine).ToList();

            foreach (CLine clonedLine in lstClonedLines)
            {
                clonedLine.ToAbsolute(angleType: angleType);
                switch (AssessmentMethod)
                {
                    case enmAssessmentMethod.Endpoint:
                        clonedLine.ToEndPoint();
                        break;
                    case enmAssessmentMethod.LinearRegression:
                        clonedLine.ToEndPoint();
                        clonedLine.ToLinearRegression();
                        break;
                    case enmAssessmentMethod.ISO1101:
                        clonedLine.ToEndPoint();
                        clonedLine.ToIso1101();
                        break;
                }
            }

            // GetMaxError is a peak-to-valley spread and never negative, so lnMaxError is the
            // first line with the largest spread.
            double dblError = Math.Abs(lstClonedLines.Max(line => line.GetMaxError()));
            CLine lnMaxError = lstClonedLines.FirstOrDefault(ln => ln.GetMaxError() == dblError);

            // The associated line is the original transversal line with the same LineNumber as the
            // worst clone, so the result points at a line that is actually displayed.
            objAssessment.Image = Properties.Resources.img_result_straightness_y;
            objAssessment.AssociatedLine = TransversalLines.FirstOrDefault(ln => ln.LineNumber == lnMaxError.LineNumber);
            // The assessment type text with " Y" appended labels the value.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " Y", dblError, Properties.Resources.img_result_straightness_y));
        }

        /// <summary>
        /// Same clone-and-fit scheme on the longitudinal lines of type Line and
        /// SecondLongitudinalLine, reporting the largest spread with an " X" label; no associated
        /// line is set.
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            List<CLine> lstClonedLines = new List<CLine>(LongitudinalLines.Select(line => (CLine)line.Clone()));

            lstClonedLines = lstClonedLines.Where(p => p.LineType == enmLineType.Line ||
                                                      p.LineType == enmLineType.SecondLongitudinalLine).ToList();

            foreach (CLine clonedLine in lstClonedLines)
            {
                clonedLine.ToAbsolute(angleType: angleType);
                switch (AssessmentMethod)
                {
                    case enmAssessmentMethod.Endpoint:
                        clonedLine.ToEndPoint();
                        break;
                    case enmAssessmentMethod.LinearRegression:
                        clonedLine.ToEndPoint();
                        clonedLine.ToLinearRegression();
                        break;
                    case enmAssessmentMethod.ISO1101:
                        clonedLine.ToEndPoint();
                        clonedLine.ToIso1101();
                        break;
                }

            }

            double dblError = Math.Abs(lstClonedLines.Max(line => line.GetMaxError()));
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " X", dblError));
        }
        #endregion

        #region CalculateParallelism

        /// <summary>
        /// Twist measurement compares whole surfaces; otherwise each X line is compared with the
        /// first support line.
        /// </summary>
        protected override void CalculateParallelism(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            if (blnMeasureTwist)
            {
                CalculateParallelismSurface(objAssessment, assessmentMethod);
            }
            else
            {
                CalculateParallelismLine(objAssessment, assessmentMethod);
            }
        }

        /// <summary>
        /// Fits the first line of the support figure, pans every X line by that slope, lifts it and
        /// reports each line other than the reference line itself. Figure 1 is taken from the first
        /// or the last child depending on whether a second longitudinal line exists, and must
        /// exist.
        /// </summary>
        protected void CalculateParallelismLine(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            double dblCoeffA = 0, dblCoeffB = 0;
            CFigure referenceSurface = null;

            if (lstLines.Find(l => l.LineType == enmLineType.SecondLongitudinalLine) == null)
            {
                referenceSurface = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
                CFigure objMeasurableSurface = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
            }
            else
            {
                referenceSurface = lstChildFigures.LastOrDefault(f => f.FigureNumber == 1);
                CFigure objMeasurableSurface = lstChildFigures.LastOrDefault(f => f.FigureNumber == 2);
            }

            // Every X line of both figures, including the reference line; the reference line is
            // panned too but gets no value.
            List<CLine> referenceLines = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            List<CLine> measurableLinesY = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);

            // Marks the support figure as the reference figure before its first line is used.
            referenceSurface.IsReferenceFigure = true;
            CLine referenceLine = referenceSurface.Lines.First();

            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Endpoint:
                {
                    // Slope per unit length from the reference line's end-to-start height
                    // difference. Example: a difference of 0.02 over 10 steps of 100 gives
                    // 0.00002; a line of 5 steps of 100 is then panned by 0.01.
                    CPoint3D totalHeightDifference = referenceLine.GetLastFirstPointHeightDifference() / referenceLine.StepCount / referenceLine.StepDistance;
                    foreach (CLine measurementLine in referenceLines)
                    {
                        string txtParallelism = $"[%txt_parallelism%] {measurementLine.ParentFigure.FigureName}->{referenceLine.ParentFigure.FigureName}";
                        CPoint3D shift = (CPoint3D)totalHeightDifference.Clone();
                        shift *= measurementLine.StepCount * measurementLine.StepDistance;
                        measurementLine.PanLine(shift);
                        measurementLine.LiftLine();
                        // The reference line itself gets no parallelism value.
                        if (!measurementLine.Equals(referenceLine))
                        {
                            objAssessment.AssessmentValues.Add(
                                new CAssessmentValue(
                                    txtParallelism,
                                    Math.Abs(measurementLine.GetLastFirstPointHeightDifference(measurementLine.InclinationDirection)),
                                    Properties.Resources.img_parallelism_x));
                        }
                    }
                    break;
                }
                case enmAssessmentMethod.LinearRegression:
                {
                    // Coefficients of the regression line through the reference line are applied
                    // to every X line, and the regression value is reported.
                    CLinearRegression LRresult = referenceLine.ToLinearRegression(referenceLine.InclinationDirection, true);
                    dblCoeffA = LRresult.Get_Coeff_a();
                    dblCoeffB = LRresult.Get_Coeff_b();
                            
                    foreach (CLine measurementLine in referenceLines)
                    {
                        string txtParallelism = $"[%txt_parallelism%] {measurementLine.ParentFigure.FigureName}->{referenceLine.ParentFigure.FigureName}";
                        measurementLine.PanLine(dblCoeffA, dblCoeffB);
                        measurementLine.LiftLine();
                        if (!measurementLine.Equals(referenceLine))
                        {
                            objAssessment.AssessmentValues.Add(
                                new CAssessmentValue(
                                    txtParallelism,
                                    measurementLine.GetLinearRegressionValue(),
                                    Properties.Resources.img_parallelism_x));
                        }
                    }
                    break;
                }
                case enmAssessmentMethod.ISO1101:
                {
                    // Same as the regression case, using ISO1101 coefficients and each line's
                    // largest error.
                    CISO1101 ISOresult = referenceLine.ToIso1101(referenceLine.InclinationDirection, true);
                    dblCoeffA = ISOresult.Get_Coeff_a();
                    dblCoeffB = ISOresult.Get_Coeff_b();
                            
                    foreach (CLine measurementLine in referenceLines)
                    {
                        string txtParallelism = $"[%txt_parallelism%] {measurementLine.ParentFigure.FigureName}->{referenceLine.ParentFigure.FigureName}";
                        measurementLine.PanLine(dblCoeffA, dblCoeffB);
                        measurementLine.LiftLine();
                        if (!measurementLine.Equals(referenceLine))
                        {
                            objAssessment.AssessmentValues.Add(
                                new CAssessmentValue(
                                    txtParallelism,
                                    (double)measurementLine.GetMaxError(),
                                    Properties.Resources.img_parallelism_x));
                        }
                    }
                    break;
                }
                // Absolute adds no parallelism values.
                case enmAssessmentMethod.Absolute:
                {
                    break;
                }
            }

            // Every child is lifted again after the lines have been panned.
            foreach (CFigure childFigure in lstChildFigures)
                childFigure.LiftFigure();
        }


        /// <summary>
        /// Fits a plane to the support surface, pans the measured surface by that plane and reports
        /// its deviation, then corrects the twist display of each line-with-twist child. Nothing is
        /// reported if either child is missing.
        /// </summary>
        private void CalculateParallelismSurface(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            double dblCoeffA = 0, dblCoeffB = 0, dblCoeffC = 0;
            CFigure objReferenceSurface = null;
            CFigure objMeasurableSurface = null;

            if (lstLines.Find(l => l.LineType == enmLineType.SecondLongitudinalLine) == null)
            {
                objReferenceSurface = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
                objMeasurableSurface = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
            }
            else
            {
                objReferenceSurface = lstChildFigures.LastOrDefault(f => f.FigureNumber == 1);
                objMeasurableSurface = lstChildFigures.LastOrDefault(f => f.FigureNumber == 2);
            }

            if (objMeasurableSurface == null || objReferenceSurface == null)
                return;

            // Both surfaces are made absolute so that the fit and the pan work on the same
            // absolute basis.
            objReferenceSurface.ToAbsolute();
            objMeasurableSurface.ToAbsolute();

            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Endpoint:
                    {
                        // The endpoint plane coefficients a, b and c of the support surface are
                        // applied to the measured surface, and its endpoint value is reported.
                        CEndPoint EPresult = objReferenceSurface.ToEndPointSurface();
                        objReferenceSurface.LiftFigure();
                        dblCoeffA = EPresult.Get_Coeff_a();
                        dblCoeffB = EPresult.Get_Coeff_b();
                        dblCoeffC = EPresult.Get_Coeff_c();

                        objMeasurableSurface.PanFigure(dblCoeffA, dblCoeffB, dblCoeffC);
                        objMeasurableSurface.LiftFigure();
                        objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + objMeasurableSurface.FigureName + " --> " + objReferenceSurface.FigureName, objMeasurableSurface.GetEndPointValue(), Properties.Resources.img_result_parallelism));
                        break;
                    }

                case enmAssessmentMethod.LinearRegression:
                    {
                        // Same sequence with the regression plane; the value reported is the
                        // measured surface's regression value.
                        CLinearRegression EPresult = objReferenceSurface.ToLinearRegressionSurface(false, true);
                        objReferenceSurface.LiftFigure();
                        dblCoeffA = EPresult.Get_Coeff_a();
                        dblCoeffB = EPresult.Get_Coeff_b();
                        dblCoeffC = EPresult.Get_Coeff_c();

                        objMeasurableSurface.PanFigure(dblCoeffA, dblCoeffB, dblCoeffC);
                        objMeasurableSurface.LiftFigure();
                        objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + objMeasurableSurface.FigureName + " --> " + objReferenceSurface.FigureName, objMeasurableSurface.GetLinearRegressionValue(), Properties.Resources.img_result_parallelism));
                        break;
                    }

                case enmAssessmentMethod.ISO1101:
                    {
                        // Same sequence with the ISO1101 plane; the value reported is the largest
                        // error from the measured figure's FigureHelper.
                        CISO1101 EPresult = objReferenceSurface.ToIso1101Surface();
                        objReferenceSurface.LiftFigure();
                        dblCoeffA = EPresult.Get_Coeff_a();
                        dblCoeffB = EPresult.Get_Coeff_b();
                        dblCoeffC = EPresult.Get_Coeff_c();

                        objMeasurableSurface.PanFigure(dblCoeffA, dblCoeffB, dblCoeffC);
                        objMeasurableSurface.LiftFigure();
                        objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + objMeasurableSurface.FigureName + " --> " + objReferenceSurface.FigureName, objMeasurableSurface.FigureHelper.GetMaxError(), Properties.Resources.img_result_parallelism));
                        break;
                    }

                // Absolute adds no deviation value, but the twist correction below still runs.
                case enmAssessmentMethod.Absolute:
                    {
                        break;
                    }
            }

            //rotate twist measurement prooperly
            foreach (CFigure figure in lstChildFigures.Where(p => p.FigureType == enmFigureType.LineWithTwist).ToList())
            {
                // The correction runs only when StepDistanceY or StepDistanceX of the child is not
                // a multiple of 2.
                if (figure.StepDistanceY % 2 != 0 || figure.StepDistanceX % 2 != 0)
                {
                    CLine longLine = figure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosX).First();
                    CLine transLine = figure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosY).First();

                    double dblLiftValue = 0;
                    // Branches on the parent's StepCountY but reads the child's transversal
                    // points. When StepCountY is odd the two middle points are averaged (6 points
                    // gives indices 2 and 3); otherwise the point at index count / 2 is taken (5
                    // points gives index 2).
                    if(StepCountY%2 != 0)
                    {
                        dblLiftValue = (transLine.GetAllPoints().ElementAt(transLine.GetAllPoints().Count() / 2 - 1).Height.Z + transLine.GetAllPoints().ElementAt(transLine.GetAllPoints().Count() / 2).Height.Z) / (double)2;
                    }
                    else
                    {
                        dblLiftValue = transLine.GetAllPoints().ElementAt(transLine.GetAllPoints().Count() / 2).Height.Z;
                    }

                    double dblMinorPosition = 0;
                    // Target height on the long line: the first point for Left symmetry or figure
                    // 1, the mean of the first two points for Center, and otherwise the second
                    // point.
                    if (TwistSymmetry == enmTwistSymmetry.Left || figure.FigureNumber == 1)
                        dblMinorPosition = longLine.GetAllPoints().First().Height.Z;
                    else if (TwistSymmetry == enmTwistSymmetry.Center)
                        dblMinorPosition = (longLine.GetAllPoints().ElementAt(1).Height.Z + longLine.GetAllPoints().First().Height.Z) / (double)2;
                    else
                        dblMinorPosition = longLine.GetAllPoints().ElementAt(1).Height.Z;

                    // Shifts the long line by the target height minus the transversal middle
                    // height, then lifts the whole figure.
                    longLine.LiftLine(dblMinorPosition - dblLiftValue);

                    figure.LiftFigure();
                }
            }
        }
        #endregion

        ///////////////////////
        //// utilities     ////
        ///////////////////////
        #region Utilities

        #region GetResultDisplayAssessments

        /// <inheritdoc/>
        public override List<CAssessment> GetResultDisplayAssessments()
        {
            // Shows every assessment except Y straightness, which is listed only when StepCountY
            // is above 1; with StepCountY 1 it is dropped.
            List<CAssessment> lstDisplayAssessments = new List<CAssessment>();

            foreach (CAssessment assessment in lstAssessments)
            {
                if (assessment.AssessmentType == enmAssessmentType.Straightness)
                {
                    if (assessment.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)
                    {
                        if (StepCountY > 1)
                        {
                            lstDisplayAssessments.Add(assessment);
                        }
                    }
                    else
                    {
                        lstDisplayAssessments.Add(assessment);
                    }
                }
                else
                {
                    lstDisplayAssessments.Add(assessment);
                }
            }
            return lstDisplayAssessments;
        }
        #endregion

        #region DrawFigureName3D

        /// <summary>
        /// Draw title of figure in measurement graphics.
        /// </summary>
        /// <param name="mvFigure">The figure container.</param>
        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
            // Counts the title lines; empty lines do not count and do not add height.
            short shtLineCount = (short)FigureName.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).Count();

            TextVisual3D tvTitle = new TextVisual3D();
            // Placed at the figure origin, pushed 0.02 towards −Y.
            tvTitle.Position = new Point3D(ObjectLocation.X, ObjectLocation.Y - 0.02, ObjectLocation.Z);
            tvTitle.Text = FigureName;

            // The text runs along −X with +Y as up and is right- and top-aligned to the position.
            tvTitle.TextDirection = new Vector3D(-1, 0, 0);
            tvTitle.UpDirection = new Vector3D(0, 1, 0);
            tvTitle.Foreground = System.Windows.Media.Brushes.LightGray;
            tvTitle.Background = null;

            tvTitle.FontFamily = new System.Windows.Media.FontFamily("Arial");
            tvTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tvTitle.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            // Height scales with the average figure extent per line. Example: sizes 900, 60 and 30
            // average to 330, times 0.15 gives 49.5 per line, so 99 for a two-line name.
            tvTitle.Height = shtLineCount * ((FigureSize.Length + FigureSize.Width + FigureSize.Height) / 3) * 0.15;

            // Rotates about the Z axis through ObjectLocation by RotationAngle so the title turns
            // with the figure.
            RotateTransform3D rt = new RotateTransform3D(
                new AxisAngleRotation3D(
                    new Vector3D(0, 0, 1), RotationAngle), ObjectLocation.ToPoint3D());

            tvTitle.Transform = rt;

            mvFigure.Children.Add(tvTitle);
        }
        #endregion

        #region  ShowProposalForm

        /// <summary>
        /// Shows the proposal dialog modally; it is closed and disposed once the user leaves it.
        /// </summary>
        public override void ShowProposalForm(Form frmParent)
        {
            FMeasuringBeamProposal measuringBeamForm = new FMeasuringBeamProposal(this);
            measuringBeamForm.ShowDialog(frmParent);
            measuringBeamForm.Close();
            measuringBeamForm.Dispose();
        }
        #endregion

        #region CreateFigureBase

        /// <summary>
        /// Generate the figure base.
        /// </summary>
        public void CreateFigureBase()
        {
            // Runs only the base figure creation, without rebuilding the children, collecting
            // their lines or recentring the margins as CreateFigure does.
            base.CreateFigure();
        }
        #endregion
        #endregion
    }
}
