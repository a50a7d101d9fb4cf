/*
 * Builds and evaluates a measuring-beam figure from three child line-with-twist figures: a support
 * figure numbered 1 and two surfaces numbered 2 and 3, named "F1" and "F2". CreateFigure reuses or
 * creates these children and places them from ObjectLocation, the margins and a derived diagonal
 * step distance. It then gathers their lines into this figure, either child by child or, when
 * exactly one distinct non-measurement device name is present, all longitudinal lines before all
 * transversal ones. The assessment methods convert the children to absolute, endpoint,
 * linear-regression or ISO 1101 values, lifting twist lines onto the support line where surfaces
 * are involved. Parallelism pans each compared line or surface by coefficients read from the
 * support, so the support is always converted first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Calsaria.Mts.Measurement.Properties;
using Calsaria.Support.Maths;
using Calsaria.Mts.Devices;
using Control = System.Windows.Controls.Control;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Color = System.Drawing.Color;
using Brushes = System.Windows.Media.Brushes;
using FontFamily = System.Windows.Media.FontFamily;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Keeps its three children in lstChildFigures and finds them again by FigureNumber 1, 2 and 3
    /// on every rebuild. Their lines are copied into this figure's own lstLines, so the base
    /// evaluation sees the whole beam.
    /// </summary>
    public class CFigMeasuringBeam : CFigure
    {
        #region Fields

        /// <summary>
        /// Set by CreateFigure: true only when the figure's non-measurement devices, grouped by
        /// Name, come to exactly one group. It orders lstLines longitudinal-first and, when twist
        /// is measured, adds the user-action prompt to the first transversal step of each child.
        /// </summary>
        private bool blnMeasureFirstLongitudinal;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The overrides in this region return and store the base value unchanged. They only set
        /// the attributes the property grid reads, such as Browsable, category, display name and
        /// image.
        /// </summary>
        [Browsable(true)]
        public override double ObjectLength
        { get { return base.ObjectLength; } set { base.ObjectLength = value; } }

        [Browsable(true)]
        public override double ObjectWidth
        { get { return base.ObjectWidth; } set { base.ObjectWidth = value; } }

        [Browsable(true)]
        public override double ObjectHeight
        { get { return base.ObjectHeight; } set { base.ObjectHeight = value; } }

        /// <summary>
        /// Margin is recomputed by UpdateObjectSizeAndMargin on each top-level build, and its Left
        /// and Front values offset every child's location.
        /// </summary>
        [Browsable(true)]
        public override CMargin Margin
        { get { return base.Margin; } set { base.Margin = value; } }

        [Browsable(true)]
        public override bool IsAbsolute
        { get { return base.IsAbsolute; } set { base.IsAbsolute = value; } }

        [Browsable(false)]
        public override bool ConnectPoints
        { get { return base.ConnectPoints; } set { base.ConnectPoints = value; } }

        /// <summary>
        /// When set, the support child takes the REF step values instead of the X and Y ones, is
        /// centred in X and Y, has its twist symmetry forced to Left and keeps only its outer twist
        /// lines.
        /// </summary>
        [Browsable(true)]
        public override bool UseBesselPoints
        { get { return base.UseBesselPoints; } set { base.UseBesselPoints = value; } }

        /// <summary>
        /// Hidden because CreateFigure overwrites it with 0.56 × ObjectLength on every build, so an
        /// edited value would not last. For example, a length of 2.0 gives 1.12.
        /// </summary>
        [Browsable(false)]
        public override double DistanceCenteredBetweenSupportPoints
        {
            get { return base.DistanceCenteredBetweenSupportPoints; }
            set { base.DistanceCenteredBetweenSupportPoints = value; }
        }

        [Browsable(false)]
        public override enmMeasurementBaseType MeasurementBaseType
        {
            get { return base.MeasurementBaseType; }
            set { base.MeasurementBaseType = value; }
        }

        [Browsable(true)]
        public override string ShowGridProposal
        {
            get { return base.ShowGridProposal; }
            set { base.ShowGridProposal = value; }
        }

        /// <summary>
        /// StepCountX × StepDistanceX is the measured length that UpdateObjectSizeAndMargin
        /// subtracts from ObjectLength, and both values are passed to all three children.
        /// </summary>
        [Browsable(true), LocalizedDisplayName("txt_step_count_x"), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), Image("img_step_count_x_20x16")]
        public override short StepCountX
        { get { return base.StepCountX; } set { base.StepCountX = value; } }

        [Browsable(true), LocalizedDisplayName("txt_step_distance_x"), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        { get { return base.StepDistanceX; } set { base.StepDistanceX = value; } }

        [Browsable(false)]
        public override byte StepDensityX { get { return base.StepDensityX; } set { base.StepDensityX = value; } }

        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        { get { return base.MeasurementDeviceX; } set { base.MeasurementDeviceX = value; } }

        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        { get { return base.ReferenceDeviceX; } set { base.ReferenceDeviceX = value; } }

        /// <summary>
        /// The REF counts and distances are read only when UseBesselPoints is set.
        /// CreateReferenceSurface then gives them to the support child and centres its shorter span
        /// inside the main one.
        /// </summary>
        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown), LocalizedDisplayName("txt_step_count_x_ref"), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), Image("img_step_count_x_20x16")]
        public override short StepCountXREF
        { get { return base.StepCountXREF; } set { base.StepCountXREF = value; } }

        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown), LocalizedDisplayName("txt_step_distance_x_ref"), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), Image("img_step_distance_x_40x32")]
        public override double StepDistanceXREF
        { get { return base.StepDistanceXREF; } set { base.StepDistanceXREF = value; } }

        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown), LocalizedDisplayName("txt_step_count_y"), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), Image("img_step_count_y_20x16")]
        public override short StepCountY
        { get { return base.StepCountY; } set { base.StepCountY = value; } }

        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown), LocalizedDisplayName("txt_step_distance_y"), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        { get { return base.StepDistanceY; } set { base.StepDistanceY = value; } }

        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown), LocalizedDisplayName("txt_step_count_y_ref"), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), Image("img_step_count_y_20x16")]
        public override short StepCountYREF
        { get { return base.StepCountYREF; } set { base.StepCountYREF = value; } }

        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown), LocalizedDisplayName("txt_step_distance_y_ref"), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), Image("img_step_distance_y_40x32")]
        public override double StepDistanceYREF
        { get { return base.StepDistanceYREF; } set { base.StepDistanceYREF = value; } }

        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY
        { get { return base.MeasurementDeviceY; } set { base.MeasurementDeviceY = value; } }

        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        { get { return base.ReferenceDeviceY; } set { base.ReferenceDeviceY = value; } }

        /// <summary>
        /// The Z and yaw devices are hidden from the grid; the children are all built in the XY
        /// coordinate plain.
        /// </summary>
        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ
        { get { return base.MeasurementDeviceZ; } set { base.MeasurementDeviceZ = value; } }

        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ
        { get { return base.ReferenceDeviceZ; } set { base.ReferenceDeviceZ = value; } }

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceYaw
        { get { return base.MeasurementDeviceYaw; } set { base.MeasurementDeviceYaw = value; } }

        /// <summary>
        /// MeasureTwist drives most of the build. It selects Surface or Line assessment mode,
        /// flatness or straightness assessments on the children, whether twist steps are disabled,
        /// and surface or line parallelism.
        /// </summary>
        [Browsable(true)]
        public override bool MeasureTwist { get { return base.MeasureTwist; } set { base.MeasureTwist = value; } }

        [Browsable(true), BrowsableEx(enmPropertyVisibility.Unknown)]
        public override enmTwistSymmetry TwistSymmetry
        { get { return base.TwistSymmetry; } set { base.TwistSymmetry = value; } }

        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode { get { return base.AxisMeasurementMode; } set { base.AxisMeasurementMode = value; } }

        /// <summary>
        /// Origin for all three children: each is placed at ObjectLocation plus Margin.Left and
        /// Margin.Front, with F1 and F2 raised in Z.
        /// </summary>
        [Browsable(true), BrowsableEx(enmPropertyVisibility.Always),
         Editor(typeof(CLocationTypeEditor), typeof(UITypeEditor)), LocalizedCategory("txt_definition_measurement_object", enmPropertyCtgOrder.Figure), LocalizedDisplayName("txt_location"), Image("")]
        public override CPoint3D ObjectLocation
        {
            get { return base.ObjectLocation; }
            set { base.ObjectLocation = value; }
        }

        /// <summary>
        /// Hidden because InitializeObject, CreateFigure and UpdateObjectSizeAndMargin copy
        /// ObjectLength, ObjectWidth and ObjectHeight into it.
        /// </summary>
        [Browsable(false)]
        public override CSize3D ObjectSize
        {
            get { return base.ObjectSize; }
            set { base.ObjectSize = value; }
        }

        [Browsable(false)]
        public override bool UseGridProposal
        {
            get { return base.UseGridProposal; }
            set { base.UseGridProposal = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// InitializeObject runs after the base constructor, so its settings are applied on top of
        /// what the base constructor set up.
        /// </summary>
        public CFigMeasuringBeam(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// For a stored figure InitializeObject also runs after the base constructor. Its length
        /// check therefore compares against the FigureSize and margin values present once the base
        /// constructor has read the row.
        /// </summary>
        public CFigMeasuringBeam(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
            : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        #endregion Constructors

        #region Methods

        #region Initialize

        /// <summary>
        /// Sets the fixed traits of a measuring beam, then checks ObjectLength against FigureSize
        /// and the margins. It also copies the dimensions into ObjectSize and picks the single
        /// assessment mode from blnMeasureTwist. UpdateFigure is left set, so the next CreateFigure
        /// recomputes the margins.
        /// </summary>
        public override void InitializeObject()
        {
            figureType = enmFigureType.MeasuringBeam;
            blnHasYProps = true;
            blnHasCircularProps = false;
            blnHasStepDensityTransversal = false;
            // This only declares that the figure supports twist. Whether twist is actually
            // measured comes from blnMeasureTwist, which is read further down.
            blnHasTwist = true;
            blnIsGeometryMeasurement = true;
            blnHasAssessmentScalaPerFigure = true;
            blnHasColoredHeights = false;
            blnHasFigureProposal = true;
            blnDrawOnlyMeasuringSubfigure = true;

            scalaZPosition = enmScalaPosition.None;

            dblScaleFactorMultiplicator = 5.0;

            strDescription = Translation.txt_measuring_beam;
            
            vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);

            lstAssessmentModes = new List<enmAssessmentMode> { enmAssessmentMode.Line };
            // ISO1101, Endpoint and LinearRegression are offered, with Endpoint as the starting
            // method. CalculateFlatness also handles Absolute when assessmentMethod holds it.
            lstAssessmentMethods = new List<enmAssessmentMethod>
                                     {
                                         enmAssessmentMethod.ISO1101,
                                         enmAssessmentMethod.Endpoint,
                                         enmAssessmentMethod.LinearRegression
                                     };
            assessmentMethod = enmAssessmentMethod.Endpoint;

            CanChangeReference = false;

            if (FigureSize.Length != 0) // if Figure is newly created, FigureSize is {0,0,0}, so don't check
            {
                // The stored length must equal FigureSize.Length plus both margins within 0.1. For
                // example, FigureSize.Length 1.0 with margins of 0.05 allows lengths from 1.0 to
                // 1.2. An ObjectLength of 1.25 is reset to ObjectSize.Length, and the width is
                // reset along with it.
                if (dblObjectLength > FigureSize.Length + margin.Left + margin.Right + 0.1 ||
                    dblObjectLength < FigureSize.Length + margin.Left + margin.Right - 0.1)
                {
                    // Object contains grid, changing size doesn't make sense (figure size wouldn't be changed), 
                    // so in this case reset Size to Figure Size.
                    dblObjectLength = ObjectSize.Length;
                    dblObjectWidth = ObjectSize.Width;
                }
            }

            // ObjectSize follows the possibly reset properties, so the later margin and location
            // calculations see one consistent size.
            ObjectSize.Length = ObjectLength;
            ObjectSize.Width = ObjectWidth;
            ObjectSize.Height = ObjectHeight;

            UpdateFigure = true;
            // The mode list is cleared before the single mode is added, so it always holds exactly
            // one entry: Surface with twist, Line without.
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
            FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Creates the calculated Measuring Beam
        /// </summary>
        public override void CreateFigure()
        {
            // Rebuilds the beam. It clears the lines, then builds the support and both surfaces,
            // each reusing an existing child with the same FigureNumber. It copies their lines in
            // and runs the base build. For a top-level figure with UpdateFigure set, it also
            // recomputes the margins. Devices are grouped by Name, so two entries for the same
            // device count once.
            var devices = lstFigureDevices.FindAll(dev => dev.IsMeasurementDevice == false).Select(md => md.Device)
                                          .GroupBy(md => md.Name)
                                          .Select(md => md.FirstOrDefault());
            int nDevices = devices.Count();
            // For example, two non-measurement entries with the same name form one group and give
            // longitudinal-first ordering, while two different names give child-by-child ordering.
            blnMeasureFirstLongitudinal = nDevices == 1;

            Lines.Clear();
            CoordinatePlain = enmCoordinatePlain.XY;
            // This is a third of the summed X and Y measured lengths, used to raise the surfaces
            // in Z. For example, 10 × 0.1 in X and 2 × 0.1 in Y give (1.0 + 0.2) × 0.33333 ≈ 0.4.
            // F1 then sits 0.32 and F2 0.6 above ObjectLocation.Z.
            dblStepDistanceDiagonal = ((dblStepDistanceX*StepCountX) + (dblStepDistanceY*StepCountY))*0.33333;

            // calculate Bessel Points
            DistanceCenteredBetweenSupportPoints = ObjectLength*0.56;

            // create support line(s)
            CFigure cFigSupport = CreateReferenceSurface();
            // create riicht (and maybe middle) line(s)
            CFigure cFigSurf1 = CreateSurface1();
            // create optional additional line(s)
            CFigure cFigSurf2 = CreateSurface2();

            // Child by child: all support lines, then all F1 lines, then all F2 lines. The other
            // branch puts every longitudinal line of the three children before any transversal
            // line. That is why the Create methods also mark the first transversal step with a
            // user action in that case.
            if (!blnMeasureFirstLongitudinal)
            {
                foreach (CLine line in cFigSupport.Lines)
                {
                    lstLines.Add(line);
                }
                foreach (CLine line in cFigSurf1.Lines)
                {
                    lstLines.Add(line);
                }
                foreach (CLine line in cFigSurf2.Lines)
                {
                    lstLines.Add(line);
                }
            }
            else
            {
                lstLines.AddRange(cFigSupport.LongitudinalLines);
                lstLines.AddRange(cFigSurf1.LongitudinalLines);
                lstLines.AddRange(cFigSurf2.LongitudinalLines);
                lstLines.AddRange(cFigSupport.TransversalLines);
                lstLines.AddRange(cFigSurf1.TransversalLines);
                lstLines.AddRange(cFigSurf2.TransversalLines);
            }

            // Set on the field before base.CreateFigure, so the base build sees the mode that
            // matches MeasureTwist.
            assessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            base.CreateFigure();
            // Child figures skip the margin update. UpdateFigure is set back to true afterwards,
            // so a caller that clears it suppresses the update for one build only.
            if (UpdateFigure && !IsChildFigure)
            {
                UpdateObjectSizeAndMargin();
            }
            UpdateFigure = true;
            // Height is written last, so FigureSize and ObjectSize both carry ObjectHeight after
            // the base build.
            FigureSize.Height = ObjectSize.Height = ObjectHeight;
        }

        /// <summary>
        /// Splits the space left over by the measured steps evenly between opposite margins: along
        /// X for Left and Right, along Y for Front and Back. Any exception is traced and shown
        /// rather than passed on, and the margins stay as far as they got.
        /// </summary>
        public override void UpdateObjectSizeAndMargin()
        {
            try
            {
                ObjectSize.Length = ObjectLength;
                ObjectSize.Width = ObjectWidth;
                ObjectSize.Height = ObjectHeight;

                const double eps = 0.0005;
                // Rounding to 4 decimals lets a tiny negative leftover from floating-point
                // products count as zero. For example, a length of 1.1 with 10 steps of 0.1 leaves
                // 0.1, giving Left and Right of 0.05. A length of 0.9 leaves a negative remainder,
                // and both margins become 0.
                if (Math.Round(ObjectLength - (StepCountX*StepDistanceX), 4, MidpointRounding.AwayFromZero) >= 0.0)
                {
                    margin.Left = (ObjectLength - (StepCountX*StepDistanceX))/2;
                    var tmp = margin.Left;
                    // When the margin's text after the last '.' has exactly four characters, the
                    // two halves are shifted by eps in opposite directions and their sum is kept.
                    // For example, 0.0125 becomes Left 0.013 and Right 0.012. In X this shift is
                    // skipped for inch units.
                    if (tmp.ToString().Split('.').Last().Count() == 4 &&
                        CMeasurement.LengthUnit != Calsaria.Support.Units.LengthUnit.Inch)
                    {
                        // div factor 0.1 makes uneven numbers
                        margin.Right = margin.Left - eps;
                        margin.Left += eps;
                    }
                    else
                    {
                        margin.Right = margin.Left;
                    }
                }
                else
                {
                    margin.Right = margin.Left = 0.0;
                }
                if (Math.Round(ObjectWidth - (StepCountY*StepDistanceY), 4, MidpointRounding.AwayFromZero) >= 0.0)
                {
                    margin.Front = (ObjectWidth - (StepCountY*StepDistanceY))/2;
                    var tmp = margin.Front;
                    // The Y margins use the same four-character test and eps shift, but without
                    // the inch check.
                    if (tmp.ToString().Split('.').Last().Count() == 4)
                    {
                        // div factor 0.1 makes uneven numbers
                        margin.Back = margin.Front - eps;
                        margin.Front += eps;
                    }
                    else
                    {
                        margin.Back = margin.Front;
                    }
                }
                else
                {
                    margin.Front = margin.Back = 0.0;
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
        }

        #endregion Initialize

        #region Create

        /// <summary>
        /// Creates the reference surface.
        /// </summary>
        /// <returns> </returns>
        private CFigure CreateReferenceSurface()
        {
            // With Bessel points the support's shorter REF span is centred in X. For example, 10 ×
            // 0.1 = 1.0 against 2 × 0.3 = 0.6 gives an offset of 0.2 on each side. Without Bessel
            // points the offset is 0.
            double deltaSteps = UseBesselPoints ? (StepCountX*StepDistanceX - StepCountXREF*StepDistanceXREF)/2 : 0;
            // An existing child numbered 1 is reused, so repeated builds update the same support
            // figure. A new twist-line figure in PosY direction is created and added only when
            // none exists.
            var cFigSupport = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
            if (cFigSupport == null)
            {
                cFigSupport = new CFigLineWithTwist(ParentMeasurement, enmMeasurementDirection.PosY);
                lstChildFigures.Add(cFigSupport);
            }
            cFigSupport.FigureName = "F " + Translation.txt_support;
            cFigSupport.FigureNumber = 1;
            // calculate step count and distance
            cFigSupport.StepCountX = UseBesselPoints ? StepCountXREF : StepCountX;
            cFigSupport.StepCountY = UseBesselPoints ? StepCountYREF : StepCountY;
            cFigSupport.StepDistanceX = UseBesselPoints ? StepDistanceXREF : StepDistanceX;
            cFigSupport.StepDistanceY = UseBesselPoints ? StepDistanceYREF : StepDistanceY;
            // This value is replaced further down, where Bessel points force Left symmetry.
            cFigSupport.TwistSymmetry = TwistSymmetry;
            cFigSupport.ParentFigure = this;
            cFigSupport.CoordinatePlain = enmCoordinatePlain.XY;
            cFigSupport.BaseFigure = enmBaseFigures.LineWithTwist;
            cFigSupport.VersionKey = 2;
            cFigSupport.IsReferenceFigure = true;
            if (!UseBesselPoints)
            {
                cFigSupport.ObjectLocation = new CPoint3D(ObjectLocation.X + Margin.Left + deltaSteps,
                                                          ObjectLocation.Y + Margin.Front, ObjectLocation.Z);
            }
            else
            {
                // The Y offset centres the REF span inside the measured Y span in the same way the
                // X offset does.
                cFigSupport.ObjectLocation = new CPoint3D(ObjectLocation.X + Margin.Left + deltaSteps,
                                                          ObjectLocation.Y + Margin.Front +
                                                          (StepDistanceY*StepCountY - StepDistanceYREF*StepCountYREF)/2,
                                                          ObjectLocation.Z);
            }
            cFigSupport.AssessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            cFigSupport.TwistSymmetry = UseBesselPoints ? enmTwistSymmetry.Left : twistSymmetry;
            cFigSupport.IsSubFocused = true;
            cFigSupport.IsFocused = true;
            cFigSupport.IsSelected = true;
            // CreateFigure runs after all the settings above because it builds the lines from
            // them. The flags and colours that follow are set on its result.
            cFigSupport.CreateFigure();
            // After building, the first line and the first transversal line are no longer marked
            // as reference lines. The transversal one is guarded because the support may have no
            // transversal lines.
            cFigSupport.Lines.First().IsReferenceLine = false;
            if (cFigSupport.TransversalLines.Count > 0)
            {
                cFigSupport.TransversalLines.First().IsReferenceLine = false;
            }

            // The Select sets colour and thickness as a side effect. ToList forces it to run and
            // assigns the same lines back, now black and 2 wide.
            cFigSupport.Lines = cFigSupport.Lines.Select(
                l =>
                {
                    l.LineColor = Color.Black;
                    l.LineThickness = 2;
                    return l;
                }).ToList();
            var lstTwistLines = cFigSupport.Lines.FindAll(ln => ln.LineType == enmLineType.TwistLine);
            // With Bessel points only the first and last twist lines stay; for example, twist
            // lines A, B, C and D keep A and D. Removal iterates a separate filtered list, so
            // changing Lines does not disturb the loop.
            if (UseBesselPoints)
            {
                foreach (var line in lstTwistLines.FindAll(ln => !ln.Equals(lstTwistLines.First()) &&
                                                                 !ln.Equals(lstTwistLines.Last())))
                {
                    cFigSupport.Lines.Remove(line);
                }
            }

            // Without twist measurement the twist lines stay in the figure, but every step on them
            // is disabled.
            if (blnMeasureTwist == false)
            {
                foreach (var line in lstTwistLines)
                {
                    foreach (var step in line.Steps)
                    {
                        step.IsDisabled = true;
                    }
                }
            }

            // The first step prompts the user to measure the reference surface. With
            // longitudinal-first ordering and twist, the first transversal step starts a separate
            // block and gets the same prompt.
            cFigSupport.Lines.First().Steps.First().UserAction = enmUserAction.MeasureReferenceSurface;
            if (blnMeasureFirstLongitudinal && blnMeasureTwist)
            {
                cFigSupport.TransversalLines.First().FirstStep.UserAction = enmUserAction.MeasureReferenceSurface;
            }
            // Both assessments are built, but only one is added: flatness with twist, straightness
            // along X without.
            cFigSupport.Assessments.Clear();
            var objStraightnessAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX,
                                           Resources.img_result_straightness_x) {ParentFigure = cFigSupport};
            var objFlatnessAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, default(enmMeasurementDirection),
                                         Resources.img_result_flatness) {ParentFigure = cFigSupport};
            cFigSupport.Assessments.Add(blnMeasureTwist ? objFlatnessAssessment : objStraightnessAssessment);
            return cFigSupport;
        }

        /// <summary>
        /// Creates the surface1.
        /// </summary>
        /// <returns> </returns>
        private CFigure CreateSurface1()
        {
            // F1 is found or created like the support but uses the main X and Y step values with
            // no Bessel centring. It sits 0.8 × dblStepDistanceDiagonal above ObjectLocation.Z.
            var cSurface1 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
            if (cSurface1 == null)
            {
                cSurface1 = new CFigLineWithTwist(ParentMeasurement, enmMeasurementDirection.PosY);
                lstChildFigures.Add(cSurface1);
            }
            cSurface1.FigureName = "F1";
            cSurface1.FigureNumber = 2;
            cSurface1.StepCountX = StepCountX;
            cSurface1.StepCountY = StepCountY;
            cSurface1.StepDistanceX = StepDistanceX;
            cSurface1.StepDistanceY = StepDistanceY;
            cSurface1.TwistSymmetry = twistSymmetry;
            cSurface1.ParentFigure = this;
            cSurface1.CoordinatePlain = enmCoordinatePlain.XY;
            cSurface1.BaseFigure = enmBaseFigures.LineWithTwist;
            cSurface1.VersionKey = 2;
            cSurface1.IsReferenceFigure = false;
            cSurface1.ObjectLocation = new CPoint3D(ObjectLocation.X + Margin.Left, ObjectLocation.Y + Margin.Front,
                                                    ObjectLocation.Z + dblStepDistanceDiagonal*0.8);
            cSurface1.AssessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            cSurface1.CreateFigure();
            cSurface1.Lines.First().IsReferenceLine = false;
            cSurface1.TransversalLines.First().IsReferenceLine = false;

            cSurface1.Lines = cSurface1.Lines.Select(
                l =>
                {
                    l.LineColor = Color.Black;
                    l.LineThickness = 2;
                    return l;
                }).ToList();

            if (blnMeasureTwist == false)
            {
                foreach (var line in cSurface1.Lines.FindAll(ln => ln.LineType == enmLineType.TwistLine))
                {
                    foreach (var step in line.Steps)
                    {
                        step.IsDisabled = true;
                    }
                }
            }

            // The first step of F1 asks the user to set the beam on the reference; the transversal
            // prompt follows the same rule as for the support.
            cSurface1.Lines.First().Steps.First().UserAction = enmUserAction.SetMeasuringBeamOnReference;
            if (blnMeasureFirstLongitudinal && blnMeasureTwist)
            {
                cSurface1.TransversalLines.First().FirstStep.UserAction = enmUserAction.SetMeasuringBeamOnReference;
            }
            cSurface1.Assessments.Clear();
            var objStraightnessAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX,
                                           Resources.img_result_straightness_x) {ParentFigure = cSurface1};
            var objFlatnessAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, default(enmMeasurementDirection),
                                         Resources.img_result_flatness) {ParentFigure = cSurface1};
            cSurface1.Assessments.Add(blnMeasureTwist ? objFlatnessAssessment : objStraightnessAssessment);
            return cSurface1;
        }

        /// <summary>
        /// Creates the surface2.
        /// </summary>
        /// <returns> </returns>
        private CFigure CreateSurface2()
        {
            // F2 is built like F1, but it sits 1.5 × dblStepDistanceDiagonal above
            // ObjectLocation.Z and its Y-direction lines are turned into Z-direction lines.
            var cSurface2 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 3);
            if (cSurface2 == null)
            {
                cSurface2 = new CFigLineWithTwist(ParentMeasurement, enmMeasurementDirection.PosY);
                lstChildFigures.Add(cSurface2);
            }
            cSurface2.FigureName = "F2";
            cSurface2.FigureNumber = 3;
            cSurface2.StepCountX = StepCountX;
            cSurface2.StepCountY = StepCountY;
            cSurface2.StepDistanceX = StepDistanceX;
            cSurface2.StepDistanceY = StepDistanceY;
            cSurface2.TwistSymmetry = twistSymmetry;
            cSurface2.ParentFigure = this;
            cSurface2.CoordinatePlain = enmCoordinatePlain.XY;
            cSurface2.BaseFigure = enmBaseFigures.LineWithTwist;
            cSurface2.VersionKey = 2;
            cSurface2.IsReferenceFigure = false;
            cSurface2.ObjectLocation = new CPoint3D(ObjectLocation.X + Margin.Left, ObjectLocation.Y + Margin.Front,
                                                    ObjectLocation.Z + 1.5*dblStepDistanceDiagonal);
            cSurface2.AssessmentMode = blnMeasureTwist ? enmAssessmentMode.Surface : enmAssessmentMode.Line;
            cSurface2.CreateFigure();
            cSurface2.Lines = cSurface2.Lines.Select(
                l =>
                {
                    l.LineColor = Color.Black;
                    l.LineThickness = 2;
                    return l;
                }).ToList();
            // Every line measured along Y, in either sign, has its line and step measurement and
            // device directions set to PosZ. Its steps are enabled only when twist is measured.
            // Unlike the other children, F2 selects these lines by direction, not by TwistLine
            // type.
            foreach (var line in cSurface2.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY))
            {
                line.DeviceDirection = line.MeasurementDirection = enmMeasurementDirection.PosZ;
                foreach (var step in line.Steps)
                {
                    step.IsDisabled = !blnMeasureTwist;
                    step.DeviceDirection = step.MeasurementDirection = enmMeasurementDirection.PosZ;
                }
            }

            // The first step of F2 prompts the user to rotate the beam.
            cSurface2.Lines.First().Steps.First().UserAction = enmUserAction.RotateMeasuringBeam;
            if (blnMeasureFirstLongitudinal && blnMeasureTwist)
            {
                cSurface2.TransversalLines.First().FirstStep.UserAction = enmUserAction.RotateMeasuringBeam;
            }
            cSurface2.Assessments.Clear();
            var objStraightnessAssessment = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX,
                                           Resources.img_result_straightness_x) {ParentFigure = cSurface2};
            var objFlatnessAssessment = new CAssessment("[%flatness%]", enmAssessmentType.Flatness, default(enmMeasurementDirection),
                                         Resources.img_result_flatness) {ParentFigure = cSurface2};
            cSurface2.Assessments.Add(blnMeasureTwist ? objFlatnessAssessment : objStraightnessAssessment);
            return cSurface2;
        }

        #endregion Create

        #region Calculate

        /// <summary>
        /// Converts the figure according to the assessmentMethod field, not a parameter, and the
        /// current assessmentMode. It then records the figure helper's maximum error as the
        /// flatness value. An unmatched mode or method adds the value without converting.
        /// </summary>
        protected override void CalculateFlatness(CAssessment objAssessment)
        {
            switch (assessmentMethod)
            {
                // Every line is made absolute first, and the twist lines are then lifted onto the
                // support line. Only after that are the base conversion and the figure lift
                // applied, so both see the lifted lines.
                case enmAssessmentMethod.Absolute:
                    foreach (var l in lstLines)
                    {
                        l.ToAbsolute(null, angleType);
                    }
                    LiftTwistLines();
                    base.ToAbsolute();
                    LiftFigure();
                    break;
                case enmAssessmentMethod.Endpoint:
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
                case enmAssessmentMethod.LinearRegression:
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
                case enmAssessmentMethod.ISO1101:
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

            objAssessment.AssessmentValues.Add(new CAssessmentValue(enmAssessmentType.Flatness.ScriptedTranslation(), FigureHelper.GetMaxError()));
        }

        /// <summary>
        /// Corrects the given data to their absolute values
        /// </summary>
        public override void ToAbsolute()
        {
            // When a line of type SecondLongitudinalLine exists, the last children numbered 2 and
            // 3 are tagged; otherwise the first ones are. Every child is converted before the base
            // conversion, and the tags are set whether or not those children were found.
            CFigure surf1 = null, surf2 = null;

            if (lstLines.Find(l => l.LineType == enmLineType.SecondLongitudinalLine) == null)
            {
                surf1 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
                surf2 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 3);
            }
            else
            {
                surf1 = lstChildFigures.LastOrDefault(f => f.FigureNumber == 2);
                surf2 = lstChildFigures.LastOrDefault(f => f.FigureNumber == 3);
            }

            foreach (CFigure cFig in lstChildFigures)
            {
                cFig.ToAbsolute();
            }
            if (surf1 != null)
            {
                surf1.Tag = "F1";
            }
            if (surf2 != null)
            {
                surf2.Tag = "F2";
            }

            base.ToAbsolute();
        }

        /// <summary>
        /// Corrects the given data to their endpoint values
        /// </summary>
        private void ToEndPointLine()
        {
            // Each child is converted first and the figure's own conversion follows. The
            // regression and ISO 1101 variants below keep the same order.
            foreach (CFigure cFig in lstChildFigures)
            {
                cFig.ToEndPoint();
            }
            base.ToEndPoint();
        }

        /// <summary>
        /// Corrects the given data to their linear regression values
        /// </summary>
        private void ToLinearRegressionLine()
        {
            foreach (CFigure cFig in lstChildFigures)
            {
                cFig.ToLinearRegression();
            }
            base.ToLinearRegression();
        }

        /// <summary>
        /// Corrects the given data to their iso1101 values
        /// </summary>
        private void ToIso1101Line()
        {
            foreach (CFigure cFig in lstChildFigures)
            {
                cFig.ToIso1101();
            }
            base.ToIso1101();
        }

        /// <summary>
        /// Corrects the given data to their linear regression values
        /// </summary>
        public override CLinearRegression ToLinearRegressionSurface()
        {
            // Twist lines are lifted onto the support line before the base surface fit, so the fit
            // uses twist heights that rest on the support.
            LiftTwistLines();
            return base.ToLinearRegressionSurface();
        }

        public override CISO1101 ToIso1101Surface()
        {
            LiftTwistLines();
            return base.ToIso1101Surface();
        }

        /// <summary>
        /// Corrects the given data to their endpoint values
        /// </summary>
        public override CEndPoint ToEndPointSurface()
        {
            // The twist lines are looked up before lifting, and the plane points are read after
            // it: the end of the first twist line, the start of the first twist line and the start
            // of the last one. At least one twist line is needed because First throws on an empty
            // list. With one twist line, the last two points are the same.
            var arrTwistLines = lstLines.FindAll(l => l.LineType == enmLineType.TwistLine || l.LineType == enmLineType.SecondTwistLine);
            LiftTwistLines();
            var pnt1 = arrTwistLines.First().LastStep.Point2;
            var pnt2 = arrTwistLines.First().FirstStep.Point1;
            var pnt3 = arrTwistLines.Last().FirstStep.Point1;
            return base.ToEndPointSurface(pnt1, pnt2, pnt3);
        }

        /// <summary>
        /// Lifts the twist lines to the support line
        /// </summary>
        private void LiftTwistLines()
        {
            // The first line running left to right serves as the support line, and First throws
            // when there is none. Only twist lines running front to back are lifted onto it
            // through LiftTwistLine.
            var lnSupport = lstLines.First(l => l.Direction == enmDirection.FromLeftToRight);
            var lstTwistLines = lstLines.FindAll(line => line.Direction == enmDirection.FromFrontToBack && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

            foreach (var line in lstTwistLines)
            {
                LiftTwistLine(lnSupport, line);
            }
        }

        /// <summary>
        /// Straightness of the whole beam is the figure helper's maximum error, labelled with the
        /// assessment's own name.
        /// </summary>
        protected override void CalculateStraightness(CAssessment objAssessment)
        {
            double ret = FigureHelper.GetMaxError();
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, ret));
        }

        /// <summary>
        /// Works on the lines Clone returns for the twist-type transversal lines. Each is made
        /// absolute, then reduced: Endpoint alone, or Endpoint followed by regression or ISO 1101,
        /// while Absolute leaves it absolute. The largest error, made positive, is reported. The
        /// assessment is linked to the figure's own transversal line that has the same LineNumber
        /// as the line producing it.
        /// </summary>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            // This local list hides the lstLines field for the rest of the method.
            List<CLine> lstLines =
                TransversalLines.Select(line => (CLine) line.Clone()).ToList();
            lstLines = lstLines.Where(p => p.LineType == enmLineType.TwistLine || p.LineType == enmLineType.SecondTwistLine).ToList();
            foreach (var l in lstLines)
            {
                l.ToAbsolute(null, angleType);
                switch (AssessmentMethod)
                {
                    case enmAssessmentMethod.Endpoint:
                        l.ToEndPoint();
                        break;
                    case enmAssessmentMethod.LinearRegression:
                        l.ToEndPoint();
                        l.ToLinearRegression();
                        break;
                    case enmAssessmentMethod.ISO1101:
                        l.ToEndPoint();
                        l.ToIso1101();
                        break;
                }
            }
            double dblError = Math.Abs(lstLines.Max(line => line.GetMaxError()));
            CLine lnMaxError = lstLines.FirstOrDefault(ln => ln.GetMaxError() == dblError);
            objAssessment.Image = Resources.img_result_straightness_y;
            objAssessment.AssociatedLine = TransversalLines.FirstOrDefault(ln => ln.LineNumber == lnMaxError.LineNumber);

            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " Y",
                                                                    dblError,
                                                                    Resources.img_result_straightness_y));
        }

        /// <summary>
        /// Same as the Y variant, but for longitudinal lines of type Line or SecondLongitudinalLine
        /// and without an associated line or image. The value name ends in " X".
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            List<CLine> lstLines =
                LongitudinalLines.Select(line => (CLine) line.Clone()).ToList();
            lstLines = lstLines.Where(p => p.LineType == enmLineType.Line || p.LineType == enmLineType.SecondLongitudinalLine).ToList();
            foreach (var l in lstLines)
            {
                l.ToAbsolute(null, angleType);
                switch (AssessmentMethod)
                {
                    case enmAssessmentMethod.Endpoint:
                        l.ToEndPoint();
                        break;
                    case enmAssessmentMethod.LinearRegression:
                        l.ToEndPoint();
                        l.ToLinearRegression();
                        break;
                    case enmAssessmentMethod.ISO1101:
                        l.ToEndPoint();
                        l.ToIso1101();
                        break;
                }
            }
            double dblError = Math.Abs(lstLines.Max(line => line.GetMaxError()));
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " X",
                                                                    dblError));
        }

        /// <summary>
        /// With twist, F1 and F2 are compared with the support as surfaces. Without twist, each
        /// X-direction line is compared with the support line.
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
        /// Calculates the parallelism straightness.
        /// </summary>
        /// <param name="objAssessment"> The assessment. </param>
        /// <param name="assessmentMethod"> The assessment method. </param>
        protected void CalculateParallelismLine(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            // The support is chosen first or last as in ToAbsolute. With no support child, the
            // method returns without adding values.
            double iA = 0, iB = 0;
            CFigure cSupport = null;
            if (lstLines.Find(l => l.LineType == enmLineType.SecondLongitudinalLine) == null)
            {
                cSupport = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
            }
            else
            {
                cSupport = lstChildFigures.LastOrDefault(f => f.FigureNumber == 1);
            }
            //if support is not defined because of changed number configuration, return
            if (cSupport == null)
            {
                return;
            }

            // All X-direction lines of the beam are compared, including the support line itself.
            // It is panned and lifted with the rest but skipped when values are added.
            var lnmXs = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            cSupport.IsReferenceFigure = true;
            CLine supportLine = cSupport.Lines.First();
            switch (assessmentMethod)
            {
                // The support's end-to-end height difference divided by its StepCount and
                // StepDistance is a gradient per unit length; for example, 0.002 over 10 steps of
                // 0.1 gives 0.002. A compared line of 5 steps of 0.2, length 1.0, is then panned
                // by 0.002. The reported value is the absolute end-to-end height difference left
                // along its inclination direction.
                case enmAssessmentMethod.Endpoint:
                    // calculate angle (tan)
                    CPoint3D diff = supportLine.GetLastFirstPointHeightDifference() / supportLine.StepCount / supportLine.StepDistance;
                    //height difference / stepcount / stepdistance = gradient
                    foreach (var cCompLine in lnmXs)
                    {
                        var sAssText = "[%txt_parallelism%] " + cCompLine.ParentFigure.FigureName + "->" + supportLine.ParentFigure.FigureName;
                        // Each line scales a clone of the gradient by its own length, StepCount ×
                        // StepDistance, so lines of different lengths are panned by their own
                        // amount.
                        var angl = (CPoint3D)diff.Clone();
                        angl *= cCompLine.StepCount*cCompLine.StepDistance;
                        cCompLine.PanLine(angl);

                        cCompLine.LiftLine();
                        if (!cCompLine.Equals(supportLine))
                        {
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(sAssText,
                                                                                    Math.Abs(cCompLine.GetLastFirstPointHeightDifference(cCompLine.InclinationDirection)),
                                                                                    Resources.img_parallelism_x));
                        }
                    }
                    break;
                // Regression and ISO 1101 compute the support fit once and pan every compared line
                // by its a and b coefficients. The reported value is the line's regression value
                // or its maximum error.
                case enmAssessmentMethod.LinearRegression:
                    CLinearRegression cSupportLinReg = supportLine.ToLinearRegression(supportLine.InclinationDirection, true);
                    iA = cSupportLinReg.Get_Coeff_a();
                    iB = cSupportLinReg.Get_Coeff_b();
                    foreach (var cCompLine in lnmXs)
                    {
                        var sAssText = "[%txt_parallelism%] " + cCompLine.ParentFigure.FigureName + "->" + supportLine.ParentFigure.FigureName;
                        cCompLine.PanLine(iA, iB);
                        cCompLine.LiftLine();
                        if (!cCompLine.Equals(supportLine))
                        {
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(sAssText,
                                                                                    cCompLine.GetLinearRegressionValue(),
                                                                                    Resources.img_parallelism_x));
                        }
                    }
                    break;
                case enmAssessmentMethod.ISO1101:
                    CISO1101 cSupportIso1101 = supportLine.ToIso1101(supportLine.InclinationDirection, true);
                    iA = cSupportIso1101.Get_Coeff_a();
                    iB = cSupportIso1101.Get_Coeff_b();
                    foreach (var cCompLine in lnmXs)
                    {
                        var sAssText = "[%txt_parallelism%] " + cCompLine.ParentFigure.FigureName + "->" + supportLine.ParentFigure.FigureName;
                        cCompLine.PanLine(iA, iB);
                        cCompLine.LiftLine();
                        if (!cCompLine.Equals(supportLine))
                        {
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(sAssText,
                                                                                    cCompLine.GetMaxError(),
                                                                                    Resources.img_parallelism_x));
                        }
                    }
                    break;
            }
            // Every child is lifted at the end, also when the method matched no case, for example
            // Absolute.
            foreach (CFigure lin in lstChildFigures)
            {
                lin.LiftFigure();
            }
        }

        /// <summary>
        /// Surface measurement
        /// </summary>
        /// <param name="objAssessment"> </param>
        /// <param name="assessmentMethod"> </param>
        private void CalculateParallelismSurface(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            // Needs all three children, chosen first or last as in ToAbsolute, and returns without
            // values if any is missing. Each child is made absolute, and the support's fitted
            // plane gives coefficients a, b and c. F1 and F2 are panned by that plane and lifted
            // before their deviation is read.
            double iA = 0, iB = 0, iC;

            CFigure cSupport = null, cSurf1 = null, cSurf2 = null;
            if (lstLines.Find(l => l.LineType == enmLineType.SecondLongitudinalLine) == null)
            {
                cSupport = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);
                cSurf1 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
                cSurf2 = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 3);
            }
            else
            {
                cSupport = lstChildFigures.LastOrDefault(f => f.FigureNumber == 1);
                cSurf1 = lstChildFigures.LastOrDefault(f => f.FigureNumber == 2);
                cSurf2 = lstChildFigures.LastOrDefault(f => f.FigureNumber == 3);
            }
            //if support is not defined because of changed number configuration, return
            if (cSurf1 == null || cSurf2 == null || cSupport == null)
            {
                return;
            }
            cSupport.ToAbsolute();
            cSurf1.ToAbsolute();
            cSurf2.ToAbsolute();
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Endpoint:
                    // The support is converted and lifted before its coefficients are read, and
                    // both surfaces use those same coefficients.
                    CEndPoint cSupportEndPoint = cSupport.ToEndPointSurface();
                    cSupport.LiftFigure();
                    iA = cSupportEndPoint.Get_Coeff_a();
                    iB = cSupportEndPoint.Get_Coeff_b();
                    iC = cSupportEndPoint.Get_Coeff_c();

                    cSurf1.PanFigure(iA, iB, iC);
                    cSurf1.LiftFigure();
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + cSurf1.FigureName + " --> " + cSupport.FigureName,
                                                                            cSurf1.GetEndPointValue(),
                                                                            Resources.img_result_parallelism));
                    cSurf2.PanFigure(iA, iB, iC);
                    cSurf2.LiftFigure();
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + cSurf2.FigureName + " --> " + cSupport.FigureName,
                                                                            cSurf2.GetEndPointValue(),
                                                                            Resources.img_result_parallelism));

                    break;
                case enmAssessmentMethod.LinearRegression:
                    CLinearRegression cSupportLinReg = cSupport.ToLinearRegressionSurface(false, true);
                    cSupport.LiftFigure();
                    iA = cSupportLinReg.Get_Coeff_a();
                    iB = cSupportLinReg.Get_Coeff_b();
                    iC = cSupportLinReg.Get_Coeff_c();

                    cSurf1.PanFigure(iA, iB, iC);
                    cSurf1.LiftFigure();
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + cSurf1.FigureName + " --> " + cSupport.FigureName,
                                                                            cSurf1.GetLinearRegressionValue(),
                                                                            Resources.img_result_parallelism));
                    cSurf2.PanFigure(iA, iB, iC);
                    cSurf2.LiftFigure();
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + cSurf2.FigureName + " --> " + cSupport.FigureName,
                                                                            cSurf2.GetLinearRegressionValue(),
                                                                            Resources.img_result_parallelism));
                    break;
                case enmAssessmentMethod.ISO1101:
                    CISO1101 cSupportIso1101 = cSupport.ToIso1101Surface();
                    cSupport.LiftFigure();
                    iA = cSupportIso1101.Get_Coeff_a();
                    iB = cSupportIso1101.Get_Coeff_b();
                    iC = cSupportIso1101.Get_Coeff_c();

                    cSurf1.PanFigure(iA, iB, iC);
                    cSurf1.LiftFigure();
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + cSurf1.FigureName + " --> " + cSupport.FigureName,
                                                                            cSurf1.FigureHelper.GetMaxError(),
                                                                            Resources.img_result_parallelism));
                    cSurf2.PanFigure(iA, iB, iC);
                    cSurf2.LiftFigure();
                    objAssessment.AssessmentValues.Add(new CAssessmentValue("[%txt_deviation%] " + cSurf2.FigureName + " --> " + cSupport.FigureName,
                                                                            cSurf2.FigureHelper.GetMaxError(),
                                                                            Resources.img_result_parallelism));
                    break;
                // Absolute adds no values, but the child adjustment below still runs.
                case enmAssessmentMethod.Absolute:
                    break;
            }
            // For each LineWithTwist child whose StepDistanceY is not an even whole number, the
            // first X line is lifted so that the chosen twist height lines up with the middle
            // height of the first Y line. For example, a StepDistanceY of 0.1 gives 0.1 % 2 = 0.1,
            // so the adjustment runs.
            var lstSurfaces = lstChildFigures.Where(p => p.FigureType == enmFigureType.LineWithTwist).ToList();
            foreach (CFigure figure in lstSurfaces)
            {
                // Bessel points
                if (figure.StepDistanceY % 2 != 0)
                {
                    CLine absLine = figure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosX)
                                          .First();
                    CLine twstLine = figure.Lines.Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosY).First();
                    double fltAbsHeight = 0.0;
                    // when count of steps is not even, use height between next middle points, else center of two steps
                    if (StepCountY%2 != 0)
                    {
                        // An odd StepCountY on the beam averages the two points around the middle
                        // of the twist line; with four points, indices 1 and 2. Otherwise the
                        // point at Count/2 is used; with three points, index 1.
                        fltAbsHeight = (twstLine.GetAllPoints().ElementAt(twstLine.GetAllPoints().Count()/2 - 1).Height.Z +
                                        twstLine.GetAllPoints().ElementAt(twstLine.GetAllPoints().Count()/2).Height.Z)/2;
                    }
                    else
                    {
                        fltAbsHeight = twstLine.GetAllPoints().ElementAt(twstLine.GetAllPoints().Count()/2).Height.Z;
                    }
                    double fltTwistHeight = 0.0;
                    // The support child, or Left symmetry, uses the first X point, Center averages
                    // the first two, and any other symmetry uses the second. The line is lifted by
                    // the difference; for example, a twist height of 0.004 and a middle height of
                    // 0.001 lift it by 0.003.
                    if (TwistSymmetry == enmTwistSymmetry.Left || figure.FigureNumber == 1)
                    {
                        fltTwistHeight = absLine.GetAllPoints().First().Height.Z;
                    }
                    else if (TwistSymmetry == enmTwistSymmetry.Center)
                    {
                        fltTwistHeight = (absLine.GetAllPoints().ElementAt(1).Height.Z + absLine.GetAllPoints().First().Height.Z)/2;
                    }
                    else
                    {
                        fltTwistHeight = absLine.GetAllPoints().ElementAt(1).Height.Z;
                    }
                    absLine.LiftLine(fltTwistHeight - fltAbsHeight);
                    figure.LiftFigure();
                }
            }
        }

        #endregion Calculate

        #region Draw

        /// <summary>
        /// Returns every assessment except straightness along Y, in either sign, when StepCountY is
        /// 1 or less.
        /// </summary>
        public override List<CAssessment> GetResultDisplayAssessments()
        {
            List<CAssessment> ret = new List<CAssessment>();
            foreach (var assessment in lstAssessments)
            {
                if (assessment.AssessmentType == enmAssessmentType.Straightness)
                {
                    if (assessment.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)
                    {
                        if (StepCountY > 1)
                        {
                            ret.Add(assessment);
                        }
                    }
                    else
                    {
                        ret.Add(assessment);
                    }
                }
                else
                {
                    ret.Add(assessment);
                }
            }
            return ret;
        }

        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
            // Counts the lines of the name, ignoring empty ones, to scale the text height. For
            // example, two lines with a figure size of 1.0 × 0.2 × 0.3 give 2 × 0.5 × 0.15 = 0.15.
            short nrLines = (short) FigureName.Split(new[] {"\n"}, StringSplitOptions.RemoveEmptyEntries).Count();
            TextVisual3D textVis = new TextVisual3D
            {
                // set position of figure name
                Position = new Point3D(ObjectLocation.X, ObjectLocation.Y - 0.02, ObjectLocation.Z),
                // set text
                Text = FigureName,
                // set display direction of the text
                TextDirection = new Vector3D(-1, 0, 0),
                // set up direction of text
                UpDirection = new Vector3D(0, 1, 0),
                Foreground = Brushes.LightGray,
                Background = null,
                // set font of text
                FontFamily = new FontFamily("Arial"),
                // set horizontal alignment of text
                HorizontalAlignment = HorizontalAlignment.Right,
                // set vertical alignment of text
                VerticalAlignment = VerticalAlignment.Top,
                // set height of text
                Height =  nrLines * (FigureSize.Length + FigureSize.Width + FigureSize.Height) / 3 * 0.15
            };
            // The label is rotated about the Z axis through ObjectLocation by RotationAngle, which
            // AxisAngleRotation3D takes in degrees.
            RotateTransform3D rotatefigurename = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), RotationAngle), ObjectLocation.ToPoint3D());
            textVis.Transform = rotatefigurename;
            mvFigure.Children.Add(textVis);
        }

        #endregion Draw

        /// <summary>
        /// Shows the proposal form.
        /// </summary>
        public override void ShowProposalForm(Form frmParent)
        {
            // The form is shown modally with this figure, then closed and disposed after it
            // returns.
            FMeasuringBeamProposal frmProposal = new FMeasuringBeamProposal(this);
            frmProposal.ShowDialog(frmParent);
            frmProposal.Close();
            frmProposal.Dispose();
        }

        /// <summary>
        /// Runs only the CFigure build, skipping the child rebuild and line collection done by this
        /// class's CreateFigure.
        /// </summary>
        public void CreateFigureBase()
        {
            base.CreateFigure();
        }

        #endregion Methods
    }
}
