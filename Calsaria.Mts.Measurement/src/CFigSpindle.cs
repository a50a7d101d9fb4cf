/*
 * Models a spindle as a vertical cylinder of the given radius. It is measured by four single-step
 * lines placed at quarter positions around a centre at (margin.Left, margin.Front), and its tilt
 * is derived from the opposite pairs of those lines. InitializeObject fixes the spindle's
 * settings, and CreateFigure then builds the four measurement lines plus eight drawing-only lines
 * before handing over to the base class. The size, the 3D model, the assessment values and the 2D
 * circle are all computed from the radius and from the step angles of the first and last lines in
 * each axis pair. CalculateFigureSize stores szFigureSize, which CreateFigureObject3D later reads
 * to place its ring markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Globalization;
using Colors = System.Windows.Media.Colors;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Class for handling spindle objects
    /// </summary>
    public class CFigSpindle : CFigure
    {
        #region Attributes

        /// <summary>
        /// Like the other Browsable(false) overrides in this region, this only forwards to the base
        /// class and hides the member from the property grid. InitializeObject later fixes
        /// IsAbsolute to true and AxisMeasurementMode to SingleAxis.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the diameter of the spindle
        /// </summary>
        [Browsable(true), BrowsableEx(enmPropertyVisibility.Always)]
        [TypeConverter(typeof(CDiameterRadiusTypeConverter))]
        [LocalizedDisplayName("txt_diameter"), LocalizedCategory("txt_spindle_properties", enmPropertyCtgOrder.XProps), Image("img_radius")]
        [IntegerValidator(MinValue = 0, MaxValue = 10000)]
        public override double Radius
        {
            // The grid labels this as a diameter and routes it through
            // CDiameterRadiusTypeConverter, but the figure code treats the stored value as a
            // radius and doubles it wherever a width or diameter is needed.
            get => base.Radius;
            set => base.Radius = value;
        }

        [Browsable(false)]
        public override short StepCountX
        {
            get => base.StepCountX;
            set => base.StepCountX = value;
        }

        [Browsable(false)]
        public override double StepDistanceX
        {
            get => base.StepDistanceX;
            set => base.StepDistanceX = value;
        }

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get => base.MeasurementDeviceX;
            set => base.MeasurementDeviceX = value;
        }

        [Browsable(false)]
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
        public override CMeasurementDevice MeasurementDeviceY
        {
            get => base.MeasurementDeviceY;
            set => base.MeasurementDeviceY = value;
        }

        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get => base.ReferenceDeviceY;
            set => base.ReferenceDeviceY = value;
        }

        [PropertyOrder(5), Browsable(true), ReadOnly(false)]
        [Editor(typeof(CMeasurementDeviceTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [LocalizedCategory("txt_measurement_device_spindle", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device"), Image("")]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            // This is the only device property left visible for a spindle, and it is listed under
            // the spindle's own category. The X and Y device properties above are hidden.
            get => base.MeasurementDeviceZ;
            set => base.MeasurementDeviceZ = value;
        }

        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get => base.AxisMeasurementMode;
            set => base.AxisMeasurementMode = value;
        }

        #endregion

        #region Methods

        #region Constructors

        /// <summary>
        /// Used for a newly created figure. InitializeObject runs after the base constructor has
        /// finished.
        /// </summary>
        public CFigSpindle(CMeasurement objMeasurement) : base(objMeasurement)
        {
            // Only called from CreateSplineFigure()
            InitializeObject();
        }

        /// <summary>
        /// Used when loading from a data row. InitializeObject runs after the base constructor has
        /// read the row, so the fixed spindle settings it assigns replace whatever the base set for
        /// those same members.
        /// </summary>
        public CFigSpindle(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        /// <summary>
        /// Initializes objects members
        /// </summary>
        public override void InitializeObject()
        {
            // Every assignment here is unconditional, so a spindle always ends up with the same
            // flags, modes and camera, whatever was loaded before.
            figureType = enmFigureType.Spindle;

            CanDisableSteps = false;
            CanChangeReference = false;
            // These flags take a snapshot of HasDeviceSteps X/Y/Z at the moment of initialisation.
            // Only the circular-properties flag is forced to true.
            blnHasXProps = HasDeviceStepsX;
            blnHasYProps = HasDeviceStepsY;
            blnHasZProps = HasDeviceStepsZ;
            blnHasCircularProps = true;
            blnIsGeometryMeasurement = true;
            blnHasAlignmentHelp = false;
            HasClosingErrorCorrection = false;
            // The figure is assessed without a reference measurement. Any tilt relative to a
            // reference figure is subtracted separately in the inclination code below.
            wayOfMeasurement = enmWayOfMeasurement.WithoutReference;

            // These go through the property setters, which forward straight to the base class.
            AxisMeasurementMode = enmAxisMeasurementMode.SingleAxis;
            IsAbsolute = true;
            // Each list holds a single entry, so the assessment method is always Absolute and the
            // assessment mode is always Line.
            lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Absolute };
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };
            dblScaleFactorMultiplicator = 4;
            // The camera direction is the +Y unit vector.
            vctCameraDirection = new Vector3D(0, 1, 0);
            // The size is hidden from the grid because CalculateFigureSize derives it from the
            // radius and from the Z range of the steps.
            FigureSize.MakeBrowsable(false);
        }

        #endregion

        #region Figure

        /// <summary>
        /// Procedure to build up the spindle object.
        /// Spline objects are build up from four lines, wherein each line corresponds to one quarter of the object.
        /// </summary>
        public override void CreateFigure()
        {
            //
            // IMPORTANT: To get a linear spindle, use the first two measurement lines
            // Because of historically reasons, if you need two spindle within one measurement for creating a conical spindle, use the last two measurement lines.
            // It was the first approach to create a spline spindle by creating two figures with one measurement line. 
            // Finally the conical spindle was implemented by adding two lines within one figure.
            //
            
            short intLineCount = 0; // Start with the first line

            // Lines are laid out in the XY plane around the centre (margin.Left, margin.Front);
            // each measurement line then runs along +Z from there.
            CoordinatePlain = enmCoordinatePlain.XY;
            // Existing lines are cleared before the twelve new ones below are added.
            Lines.Clear();

            // Every measurement line has one step of this length, so the spindle's Z extent is
            // driven by the radius alone. For example, a radius of 0.02 gives a step distance of
            // 0.24.
            dblStepDistanceZ = dblRadius * 12;

            // First measurement line, j(-)
            var ln = new CLine(this);
            CPoint3D pt = new CPoint3D(margin.Left + dblRadius, margin.Front, 0);
            ln.LineNumber = 1;
            ln.LineLocation = pt;
            ln.StepCount = 1;
            ln.StepDistance = dblStepDistanceZ;
            ln.MeasurementDirection = enmMeasurementDirection.PosZ;
            ln.DeviceDirection = enmMeasurementDirection.PosZ;
            ln.InclinationDirection = enmMeasurementDirection.PosX;
            ln.LineType = enmLineType.SpindleLine;
            // The running index passed in here is 0 to 3 for the four measurement lines.
            ln.CreateLine(intLineCount);
            lstLines.Add(ln);
            intLineCount++;

            // Second measurement line j
            var ln2 = new CLine(this);
            CPoint3D pt2 = new CPoint3D(margin.Left, margin.Front + dblRadius, 0);
            ln2.LineNumber = 2;
            ln2.LineLocation = pt2;
            ln2.StepCount = 1;
            ln2.StepDistance = dblStepDistanceZ;
            ln2.MeasurementDirection = enmMeasurementDirection.PosZ;
            ln2.DeviceDirection = enmMeasurementDirection.PosZ;
            ln2.InclinationDirection = enmMeasurementDirection.PosY;
            ln2.LineType = enmLineType.SpindleLine;
            ln2.CreateLine(intLineCount);
            lstLines.Add(ln2);
            intLineCount++;

            // Third measurement line j(-)
            var ln3 = new CLine(this);
            CPoint3D pt3 = new CPoint3D(margin.Left - dblRadius, margin.Front, 0);
            ln3.LineNumber = 3;
            ln3.LineLocation = pt3;
            ln3.StepCount = 1;
            ln3.StepDistance = dblStepDistanceZ;
            ln3.MeasurementDirection = enmMeasurementDirection.PosZ;
            ln3.DeviceDirection = enmMeasurementDirection.PosZ;
            ln3.InclinationDirection = enmMeasurementDirection.NegX;
            ln3.LineType = enmLineType.SpindleLine;
            ln3.CreateLine(intLineCount);
            lstLines.Add(ln3);
            intLineCount++;

            // Fourth measurement line  j
            CLine ln4 = new CLine(this);
            CPoint3D pt4 = new CPoint3D(margin.Left, margin.Front - dblRadius, 0);
            ln4.LineNumber = 4;
            ln4.LineLocation = pt4;
            ln4.StepCount = 1;
            ln4.StepDistance = dblStepDistanceZ;
            ln4.MeasurementDirection = enmMeasurementDirection.PosZ;
            ln4.DeviceDirection = enmMeasurementDirection.PosZ;
            ln4.InclinationDirection = enmMeasurementDirection.NegY;
            ln4.LineType = enmLineType.SpindleLine;
            ln4.CreateLine(intLineCount);
            lstLines.Add(ln4);
            intLineCount++;

            // The spindle remains open

            // First line of the cross parallel to X axis
            CLine ln5 = new CLine(this);
            ln5.LineNumber = 5;
            ln5.LineType = enmLineType.DrawingLine;
            ln5.Steps.Add(new CStep(ln5, new CPoint3DEx(ln.LineLocation), new CPoint3DEx(margin.Left, margin.Front, 0), 0));
            ln5.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln5);

            // Second line of the cross parallel to Y axis
            CLine ln6 = new CLine(this);
            ln6.LineNumber = 6;
            ln6.LineType = enmLineType.DrawingLine;
            ln6.Steps.Add(new CStep(ln6, new CPoint3DEx(ln2.LineLocation), new CPoint3DEx(margin.Left, margin.Front, 0), 0));
            ln6.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln6);

            // Third line of the cross parallel to ( - )X axis
            CLine ln7 = new CLine(this);
            ln7.LineNumber = 7;
            ln7.LineType = enmLineType.DrawingLine;
            ln7.Steps.Add(new CStep(ln6, new CPoint3DEx(ln3.LineLocation), new CPoint3DEx(margin.Left, margin.Front, 0), 0));
            ln7.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln7);

            // Fourth line of the cross parallel to ( - )Y axis
            CLine ln8 = new CLine(this);
            ln8.LineNumber = 8;
            ln8.LineType = enmLineType.DrawingLine;
            ln8.Steps.Add(new CStep(ln8, new CPoint3DEx(ln4.LineLocation), new CPoint3DEx(margin.Left, margin.Front, 0), 0));
            ln8.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln8);

            // X-Axis
            double dblAxesFactor = 7.5;
            CLine ln9 = new CLine(this);
            ln9.IsDrawing2DSuppressed = true;
            ln9.LineNumber = 9;
            ln9.LineType = enmLineType.DrawingLine;
            ln9.Steps.Add(new CStep(ln9, new CPoint3DEx(dblRadius * dblAxesFactor, 0, 0), new CPoint3DEx(dblRadius * dblAxesFactor, 0, 0), 0));
            ln9.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln9);

            // Y-Axis
            CLine ln10 = new CLine(this);
            ln10.IsDrawing2DSuppressed = true;
            ln10.LineNumber = 10;
            ln10.LineType = enmLineType.DrawingLine;
            ln10.Steps.Add(new CStep(ln10, new CPoint3DEx(0 , dblRadius * dblAxesFactor, 0), new CPoint3DEx(0, dblRadius * dblAxesFactor, 0), 0));
            ln10.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln10);

            // -X-Axis
            CLine ln11 = new CLine(this);
            ln11.IsDrawing2DSuppressed = true;
            ln11.LineNumber = 11;
            ln11.LineType = enmLineType.DrawingLine;
            ln11.Steps.Add(new CStep(ln11, new CPoint3DEx(-dblRadius * dblAxesFactor, 0, 0), new CPoint3DEx(-dblRadius * dblAxesFactor, 0, 0), 0));
            ln11.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln11);

            // -Y-Axis
            CLine ln12 = new CLine(this);
            ln12.IsDrawing2DSuppressed = true;
            ln12.LineNumber = 12;
            ln12.LineType = enmLineType.DrawingLine;
            ln12.Steps.Add(new CStep(ln12, new CPoint3DEx(0, -dblRadius * dblAxesFactor, 0), new CPoint3DEx(0, -dblRadius * dblAxesFactor, 0), 0));
            ln12.Steps.First().StepNumber = ++intLineCount;
            lstLines.Add(ln12);

            // The base class runs only after all twelve lines have been added.
            base.CreateFigure();
        }

        #endregion

        #region Size

        /// <summary>
        /// Returns the size of the spindle in order to calculate the display size and to show all results inside the MeasurementGrid.
        /// </summary>
        /// <returns></returns>
        public override CSize3D CalculateFigureSize()
        {
            try
            {
                // With child figures, this gathers the steps of every visible, non-DirtyLine line
                // of each child. Otherwise it gathers the steps of this figure's own visible
                // lines, already filtered down to visible steps.
                var stps = lstChildFigures.Count != 0 ? lstChildFigures.SelectMany(figures => figures.Lines.FindAll(ln => ln.LineType != enmLineType.DirtyLine && ln.IsVisible)).SelectMany(lines => lines.Steps) : Lines.FindAll(ln => ln.IsVisible).SelectMany(lines => lines.Steps).ToList().FindAll(stp => stp.IsVisible);
                // Filtering again applies the step-level visibility check to the child-figure
                // branch as well.
                var visibleSteps = stps.ToList().FindAll(stp => stp.IsVisible);
                // Width and height both equal the diameter, whatever the steps contain; for
                // example, a radius of 0.02 gives 0.04 for each.
                double dblWidth = 2 * dblRadius;
                double dblHeight = 2 * dblRadius;
                // Depth is the full Z span over both endpoints of every visible step; steps
                // running from Z 0 to 0.24 give a depth of 0.24. With no visible steps the depth
                // is 0, which keeps Max and Min off an empty list.
                double dblDepth = visibleSteps.Count > 0 ? Math.Abs(visibleSteps.Max(step => Math.Max(step.Point1.Z, step.Point2.Z)) - visibleSteps.Min(step => Math.Min(step.Point1.Z, step.Point2.Z))) : 0;

                // Set figure size here
                szFigureSize = new CSize3D(dblWidth, dblHeight, dblDepth);

                return szFigureSize;
            }
            catch (Exception ex)
            {
                var args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowErrorMessage(args);
                // On failure the error is traced and shown, and an empty size is returned.
                // szFigureSize is left as it was if the exception came before the assignment.
                return new CSize3D();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        #endregion

        #region ObjectAs3D

        /// <summary>
        /// Returns the three-dimensional display of a spindle as Mts-Figure object
        /// </summary>
        /// <returns></returns>
        public override List<ModelVisual3D> CreateFigureObject3D(ref List<KeyValuePair<string, Point3D>> lstFigurePoints)
        {
            List<ModelVisual3D> FigureElements = new List<ModelVisual3D>();
            int transparency = 40;
            // An alpha of 40 out of 255 makes the unrotated reference cylinder translucent light
            // grey.
            Material material = new DiffuseMaterial(new SolidColorBrush((System.Windows.Media.Color.FromArgb((byte)transparency, Colors.LightGray.R, Colors.LightGray.G, Colors.LightGray.B))));
            PipeVisual3DEx pipe = new PipeVisual3DEx();
            // The reference cylinder runs from the base at Z + margin.Bottom up to
            // szObjectSize.Height above it, centred on the margin-offset location.
            pipe.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom);
            pipe.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + szObjectSize.Height + margin.Bottom);
            pipe.Diameter = 2 * dblRadius;
            // 200 divisions around the circumference give a smooth round outline.
            pipe.ThetaDiv = 200;
            pipe.Material = material;
            pipe.BackMaterial = material;

            // A thin green ring at szFigureSize.Height above the base. It is 1.01 times the
            // diameter on the outside and 0.9999 times on the inside, and spans ±0.005 × radius in
            // Z, so it encircles the cylinder's surface.
            PipeVisual3D pipeStart = new PipeVisual3D();
            pipeStart.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + szFigureSize.Height + margin.Bottom + dblRadius * 0.005);
            pipeStart.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + szFigureSize.Height + margin.Bottom - dblRadius * 0.005);
            pipeStart.Diameter = 2 * dblRadius * 1.01;
            pipeStart.InnerDiameter = 2 * dblRadius * 0.9999;
            pipeStart.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Green));
            pipeStart.ThetaDiv = 200;
            pipe.Children.Add(pipeStart);

            // The second green ring marks the base of the reference cylinder.
            PipeVisual3D pipeEnd = new PipeVisual3D();
            pipeEnd.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, (ptObjectLocation.Z + margin.Bottom) * 1.001);
            pipeEnd.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom - szFigureSize.Height * 0.001);
            pipeEnd.Diameter = 2 * dblRadius * 1.01;
            pipeEnd.InnerDiameter = 2 * dblRadius * 0.9999;
            pipeEnd.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Green));
            pipeEnd.ThetaDiv = 200;
            pipe.Children.Add(pipeEnd);

            // Add spindle to be the figure instance of the measurement figure
            pipe.Figure = this;

            // Add markers to point out the spindle
            PipeVisual3DEx pipeSpindle = new PipeVisual3DEx();
            pipeSpindle.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom);
            pipeSpindle.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + szObjectSize.Height + margin.Bottom);
            pipeSpindle.Diameter = 2 * dblRadius;
            pipeSpindle.ThetaDiv = 200;
            pipeSpindle.Material = Materials.LightGray;
            pipeSpindle.BackMaterial = Materials.LightGray;

            // The black rings mirror the green ones and are children of the rotated cylinder, so
            // they tilt with it.
            PipeVisual3D pipeSpindleStart = new PipeVisual3D();
            pipeSpindleStart.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, (ptObjectLocation.Z + szFigureSize.Height + margin.Bottom) * 1.001);
            pipeSpindleStart.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, (ptObjectLocation.Z + szFigureSize.Height + margin.Bottom) * 0.9999);
            pipeSpindleStart.Diameter = 2 * dblRadius * 1.01;
            pipeSpindleStart.InnerDiameter = 2 * dblRadius * 0.9999;
            pipeSpindleStart.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Black));
            pipeSpindleStart.ThetaDiv = 200;
            pipeSpindle.Children.Add(pipeSpindleStart);

            PipeVisual3D pipeSpindleEnd = new PipeVisual3D();
            pipeSpindleEnd.Point1 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, (ptObjectLocation.Z + margin.Bottom) * 1.001);
            pipeSpindleEnd.Point2 = new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom - szFigureSize.Height * 0.001);
            pipeSpindleEnd.Diameter = 2 * dblRadius * 1.01;
            pipeSpindleEnd.InnerDiameter = 2 * dblRadius * 0.9999;
            pipeSpindleEnd.Material = new DiffuseMaterial(new SolidColorBrush(Colors.Black));
            pipeSpindleEnd.ThetaDiv = 200;
            pipeSpindle.Children.Add(pipeSpindleEnd);

            // Add spindle to be the figure instance of the measurement figure
            pipeSpindle.Figure = this;

            // A white point light sits 20 object heights above the location and a grey one the
            // same distance below. They are children of the rotated cylinder, so they share its
            // transform.
            Model3DGroup light = new Model3DGroup();
            ModelVisual3D visual3d = new ModelVisual3D();
            light.Children.Add(new PointLight(Colors.White, new Point3D(ptObjectLocation.X, ptObjectLocation.Y, ptObjectLocation.Z + 20 * szObjectSize.Height)));
            light.Children.Add(new PointLight(Colors.Gray, new Point3D(ptObjectLocation.X, ptObjectLocation.Y, ptObjectLocation.Z - 20 * szObjectSize.Height)));
            visual3d.Content = light;
            pipeSpindle.Children.Add(visual3d);

            double? dblXa;
            double? dblYa;

            // For a child figure, the sibling marked as reference supplies an offset that is
            // subtracted from this figure's inclination. A missing reference, a missing value or a
            // non-child figure uses an offset of 0.
            if (IsChildFigure)
            {
                CFigure theReferenceFigure = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure);
                if (theReferenceFigure != null)
                {
                    dblXa = theReferenceFigure.GetInclinationX();
                    if (!dblXa.HasValue) dblXa = 0;
                    dblYa = theReferenceFigure.GetInclinationY();
                    if (!dblYa.HasValue) dblYa = 0;
                }
                else
                {
                    dblXa = 0;
                    dblYa = 0;
                }
            }
            else
            {
                dblXa = 0; dblYa = 0;
            }

            // An exaggeration factor of 1 leaves the tilt unscaled when no compound inclination is
            // available.
            double? dblXr = 1;

            // Relative inclination per axis; the compound value below combines the two.
            double? dblX = GetInclinationX() - dblXa;
            double? dblY = GetInclinationY() - dblYa;
            double? dblInclination = GetCompoundInclination(dblX, dblY);

            if (dblInclination != null)
            {
                // The factor scales the summed inclination to 30 degrees, expressed in the base
                // angle unit. If the sum is a third of that 30°, the factor is 3. For children,
                // the sum runs over all siblings, so each sibling's tilt keeps its proportion to
                // the others.
                double dblSumInclinations = IsChildFigure ? objParentFigure.ChildFigures.Sum(f => (double)f.GetCompoundInclination()) : (double)dblInclination; // The deviation of the relative produced object to its four associated figures (instances) cumulate to the parent figures instance
                dblXr = new double?(AngleUnit.Degree.ConvertFrom(30) / dblSumInclinations);
                // A zero sum makes the division infinite (either sign), so the factor falls back
                // to 1.
                if (Double.IsInfinity((double)dblXr)) dblXr = 1;
            }

            // Incline the object with a manifold of its deviation to get a more pronounced display
            dblInclination = (dblInclination ?? 0) * (double)dblXr;
            // The rotation below is given in degrees, so the scaled angle is converted from the
            // base unit.
            dblInclination = AngleUnit.Degree.ConvertTo((double)dblInclination);

            // The axis (Y, -X, 0) is perpendicular to the inclination vector (X, Y) in the
            // horizontal plane, so the cylinder leans within the plane of its measured
            // inclination. The pivot is the cylinder's mid-height.
            Vector3D axis = new Vector3D((double)dblY, -(double)dblX, 0);
            RotateTransform3D rotation = new RotateTransform3D(new AxisAngleRotation3D(axis, (double)dblInclination), new Point3D(ptObjectLocation.X + margin.Left, ptObjectLocation.Y + margin.Front, ptObjectLocation.Z + margin.Bottom + szObjectSize.Height / 2));
            pipeSpindle.Transform = rotation;
            AttachedProperties.SetName(pipeSpindle, enmFigureType.Spindle.ToString());

            // Red lines run parallel to X and blue lines parallel to Y, each spanning ±5 radii
            // through the unshifted object location, both at the base and at szFigureSize.Height.
            LinesVisual3D lineX1 = new LinesVisual3D();
            lineX1.Points.Add(new Point3D(ptObjectLocation.X - 5 * dblRadius, ptObjectLocation.Y, ptObjectLocation.Z));
            lineX1.Points.Add(new Point3D(ptObjectLocation.X + 5 * dblRadius, ptObjectLocation.Y, ptObjectLocation.Z));
            lineX1.Color = Colors.Red;
            lineX1.Thickness = 1;
            FigureElements.Add(lineX1);

            LinesVisual3D line2 = new LinesVisual3D();
            line2.Points.Add(new Point3D(ptObjectLocation.X, ptObjectLocation.Y - 5 * dblRadius, ptObjectLocation.Z));
            line2.Points.Add(new Point3D(ptObjectLocation.X, ptObjectLocation.Y + 5 * dblRadius, ptObjectLocation.Z));
            line2.Color = Colors.Blue;
            line2.Thickness = 1;
            FigureElements.Add(line2);

            LinesVisual3D line3 = new LinesVisual3D();
            line3.Points.Add(new Point3D(ptObjectLocation.X - 5 * dblRadius, ptObjectLocation.Y, ptObjectLocation.Z + szFigureSize.Height));
            line3.Points.Add(new Point3D(ptObjectLocation.X + 5 * dblRadius, ptObjectLocation.Y, ptObjectLocation.Z + szFigureSize.Height));
            line3.Color = Colors.Red;
            line3.Thickness = 1;
            FigureElements.Add(line3);

            LinesVisual3D line4 = new LinesVisual3D();
            line4.Points.Add(new Point3D(ptObjectLocation.X, ptObjectLocation.Y - 5 * dblRadius, ptObjectLocation.Z + szFigureSize.Height));
            line4.Points.Add(new Point3D(ptObjectLocation.X, ptObjectLocation.Y + 5 * dblRadius, ptObjectLocation.Z + szFigureSize.Height));
            line4.Color = Colors.Blue;
            line4.Thickness = 1;
            FigureElements.Add(line4);

            // The same rotation is applied to each line's UI element, so the measurement lines
            // lean together with the cylinder.
            foreach (var line in lstLines)
            {
                if (line.UIElement != null) line.UIElement.Transform = rotation;
            }

            // Seven comma-separated values, written in invariant culture so the decimal points
            // never collide with the commas: axis X, Y and Z, the angle in degrees, and the pivot
            // X, Y and Z.
            string strPointdesc = axis.X.ToString(CultureInfo.InvariantCulture) + "," + 
                axis.Y.ToString(CultureInfo.InvariantCulture) + "," + 
                axis.Z.ToString(CultureInfo.InvariantCulture) + "," + 
                ((double)dblInclination).ToString(CultureInfo.InvariantCulture) + "," + 
                (ptObjectLocation.X + margin.Left).ToString(CultureInfo.InvariantCulture) + "," + 
                (ptObjectLocation.Y + margin.Front).ToString(CultureInfo.InvariantCulture) + "," + 
                (ptObjectLocation.Z + margin.Bottom + szObjectSize.Height / 2).ToString(CultureInfo.InvariantCulture);
            // The key begins with assessment method, view mode, figure type, object height,
            // diameter and division count, and ends with the rotation description. The value is
            // the tilted cylinder's base point, and the entry is appended to the caller's list.
            KeyValuePair<string, Point3D> pktAssessment = new KeyValuePair<string, Point3D>(this.AssessmentMethod.ToString() + "," + this.ViewMode3D.ToString() + "," + this.FigureType.ToString() + "," + this.szObjectSize.Height.ToString(CultureInfo.InvariantCulture) + "," + pipeSpindle.Diameter.ToString(CultureInfo.InvariantCulture) + "," + pipeSpindle.ThetaDiv.ToString() + "," + strPointdesc, pipeSpindle.Point1);
            lstFigurePoints.Add(pktAssessment);

            // All seven zeros describe the reference cylinder as unrotated.
            strPointdesc = "0,0,0,0,0,0,0";
            KeyValuePair<string, Point3D> pktReference = new KeyValuePair<string, Point3D>(this.AssessmentMethod.ToString() + "," + this.ViewMode3D.ToString() + "," + this.FigureType.ToString() + "," + this.szObjectSize.Height.ToString(CultureInfo.InvariantCulture) + "," + pipe.Diameter.ToString(CultureInfo.InvariantCulture) + "," + pipe.ThetaDiv.ToString() + "," + strPointdesc, pipe.Point1);
            lstFigurePoints.Add(pktReference);

            // The tilted cylinder is added before the reference cylinder, after the four axis
            // lines.
            FigureElements.Add(pipeSpindle);
            FigureElements.Add(pipe);

            return FigureElements;
        }

        /// <summary>
        /// Gets the diameter property of the currernt instance and returns a list of CResultObjectProps objects with the property object type and value
        /// </summary>
        /// <returns> List of CResultObjectProps </returns>
        public override List<CFigureResultDisplayProps> GetResultDisplayProps()
        {
            List<CFigureResultDisplayProps> displayProps = new List<CFigureResultDisplayProps>();
            // The diameter is twice the radius, converted from metres into the measurement's
            // length unit and formatted with its format string and unit postfix. For example, a
            // radius of 0.02 m gives 40 when the unit is millimetres.
            displayProps.Add(new CFigureResultDisplayProps(Properties.Resources.img_radius, Translation.txt_diameter, CMeasurement.LengthUnit.FromMeters(2 * dblRadius).ToString(CMeasurement.LengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix(), false));
            return displayProps;
        }

        /// <summary>
        /// Adds at most one deviation value to the assessment, chosen by the assessment's
        /// measurement direction. Exceptions are traced and shown, then swallowed.
        /// </summary>
        public override void CalculateObjectInclination(CAssessment objAssessment)
        {
            try
            {
                CTrace.TraceStartMethod(objAssessment);

                // Starting from 0 means non-child figures, and children without a reference
                // sibling, have nothing subtracted.
                double? dblXa = 0;
                double? dblYa = 0;

                if (IsChildFigure)
                {
                    CFigure theReferenceFigure = objParentFigure.ChildFigures.FirstOrDefault(f => f.IsReferenceFigure);
                    if (theReferenceFigure != null)
                    {
                        dblXa = theReferenceFigure.GetInclinationX();
                        if (!dblXa.HasValue) dblXa = 0;
                        dblYa = theReferenceFigure.GetInclinationY();
                        if (!dblYa.HasValue) dblYa = 0;
                    }
                }

                // The direction is folded with Abs() before matching. Only the PosX, PosY and
                // MultiDirection cases add a value; any other direction adds none.
                switch (objAssessment.MeasurementDirection.Abs())
                {
                    case enmMeasurementDirection.PosX:
                        double? px = GetInclinationX() - dblXa;
                        // A value is added only when the subtraction yields a result, since a null
                        // inclination stays null.
                        if (px.HasValue) objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_deviation_from_the_true_vertical, (double)px));
                        break;

                    case enmMeasurementDirection.PosY:
                        double? py = GetInclinationY() - dblYa;
                        if (py.HasValue) objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_deviation_from_the_true_vertical, (double)py));
                        break;

                    case enmMeasurementDirection.MultiDirection:
                        // GetCompoundInclination subtracts the reference offset itself, as in the
                        // single-axis cases.
                        double? p = GetCompoundInclination();
                        if (p.HasValue) objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_resulting_deviation_from_true_vertical, (double)p));
                        break;
                }
            }
            catch (Exception ex)
            {
                var args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Returns the inclination of the figure calculated from all measurement points of the horizontal spindle lines.
        /// </summary>
        public override double? GetInclinationX()
        {
            var xlns = lstLines.FindAll(ln => ln.InclinationDirection.IsX());
            if (lstLines.Count > 0)
            {
                CLine ln1 = xlns.First();
                CLine ln2 = xlns.Last();

                // A line without steps counts as angle 0. Otherwise the angle is the first step's
                // X-direction angle.
                double angle1 = ln1.Steps.Count == 0 ? 0 : ln1.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosX).Angle;
                double angle2 = ln2.Steps.Count == 0 ? 0 : ln2.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosX).Angle;
                // Half the difference between opposite sides; for example, angles 0.004 and -0.002
                // give 0.003.
                return (angle1 - angle2) / 2;
            }
            return null;
        }

        /// <summary>
        /// Returns the inclination of the figure calculated from all measurement points of the vertical spindle lines.
        /// </summary>
        public override double? GetInclinationY()
        {
            var ylns = lstLines.FindAll(ln => ln.InclinationDirection.IsY());
            if (lstLines.Count > 0)
            {
                CLine ln1 = ylns.First();
                CLine ln2 = ylns.Last();

                double angle1 = ln1.Steps.Count == 0 ? 0 : ln1.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosY).Angle;
                double angle2 = ln2.Steps.Count == 0 ? 0 : ln2.Steps.First().StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosY).Angle;
                // Angles 0.001 and 0.005 give -0.002.
                return (angle1 - angle2) / 2;
            }
            return null;
        }
        #region IAligneable

        /// <summary>
        /// Left empty, so no figure name is drawn into the 3D scene for a spindle.
        /// </summary>
        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
        }

        #endregion

        #region Produced Object 2D

        /// <summary>
        /// Draws the spindle into the grafics area.
        /// </summary>
        public override void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin)
        {
            // Ensures that the object is always drawn in the upper left corner of the grafics area
            double dblMaxLeft = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(FigureBounds.Location.X, 0);
            // For children, the smallest bounds coordinate across all siblings is used, capped at
            // 0. Its absolute value shifts the drawing so that negative coordinates land inside
            // the area; a minimum X of -0.05 shifts everything by +0.05.
            double dblMaxTop = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(FigureBounds.Location.Y, 0);

            // f2sProportionAdjustment is not used because a spindle has to be displayed as a circle
            float height = (float)((ptObjectLocation.X - dblRadius + Math.Abs(dblMaxLeft)) * dblScaleFactor) + controlMargin.Left;
            float width = (float)((ptObjectLocation.Y - dblRadius + Math.Abs(dblMaxTop)) * dblScaleFactor) + controlMargin.Top;
            // Width and height are both the diameter times the scale, giving a square bounding box
            // and therefore a circle.
            RectangleF rec = new RectangleF(height, width, (float)(Radius * 2 * dblScaleFactor), (float)(Radius * 2 * dblScaleFactor));
            // The pen's thickness comes from the not-measured-step layout setting.
            e.Graphics.DrawEllipse(new Pen(Brushes.Black, IsSubFocused ? Config.MeasurementLayout.NotMeasuredStep.LineThickness : Config.MeasurementLayout.NotMeasuredStep.LineThickness), rec);
        }

        #endregion
        #endregion
        #endregion
    }
}
