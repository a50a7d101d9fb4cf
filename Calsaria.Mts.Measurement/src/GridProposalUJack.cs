/*
 * Builds step-grid proposals for a U-Jack from platform, plate and baselength settings, and
 * defines a circle figure with radial twist lines. GridProposalUJack runs one GridProposal for X
 * and one for Y, each forced to an even step count. Only if both succeed does it take every pair
 * of X and Y rows and form the diagonal from their column-2 distances. It then runs a third
 * GridProposal on that length and keeps the distinct results that fit in dtGridProposalDiagonal.
 * CFigCircleWithTwistStar lays out one circle line plus one outward twist line per circle point,
 * and hides several base properties from the property grid.
 */
using System;
using System.Data;
using System.ComponentModel;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;
using System.Configuration;
using System.Collections.Generic;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Holds the input settings for the three inner GridProposal objects. Callers set the
    /// properties, call CalculateGridProposal, and then read dtGridProposalX, dtGridProposalY and
    /// dtGridProposalDiagonal.
    /// </summary>
    internal class GridProposalUJack
    {
        #region Members
        /// <summary>
        /// The rounding step and overlap are handed to every GridProposal built in
        /// CalculateGridProposal; the constructor stores them as absolute values.
        /// </summary>
        private double dblRoundStep;
        private double dblOverlapping;

        /// <summary>
        /// Decides whether the Flexbase inputs (minimum baselength and StepFlex) are passed on to
        /// the inner proposals.
        /// </summary>
        bool bIsFlexbase;
        private bool bEvenNrSteps;

        /// <summary>
        /// Rebuilt on every CalculateGridProposal call; the instances made by the constructor only
        /// exist until then.
        /// </summary>
        private GridProposal gridProposalX;
        private GridProposal gridProposalY;
        /// <summary>
        /// Replaced once per X/Y row pair during the diagonal search, so after a call it holds the
        /// proposal for the last pair tried.
        /// </summary>
        private GridProposal gridProposalDiagonal;
        #endregion

        #region Properties
        /// <summary>
        /// Flexbase mode selection
        /// <para>true: Flexbase mode</para>
        /// <para>false: Fixbase mode</para>
        /// </summary>
        public bool Flexbase
        {
            get { return bIsFlexbase; }
            set { bIsFlexbase = value; }
        }

        /// <summary>
        /// Baselength in X-direction
        /// <para>Flexbase: maximum baselength</para>
        /// </summary>
        public double BaselengthXMax
        {
            // Passed as BaselengthMax to the X proposal and also to every diagonal proposal.
            get { return dblBaselengthXMax; }
            set { dblBaselengthXMax = value; }
        }

        /// <summary>
        /// Baselength in X-direction
        /// <para>Flexbase: minimum baselength</para>
        /// </summary>
        public double BaselengthXMin
        {
            // Used only when Flexbase is true, for the X proposal and for every diagonal proposal.
            get { return dblBaselengthXMin; }
            set { dblBaselengthXMin = value; }
        }

        /// <summary>
        /// Baselength in Y-direction
        /// <para>Flexbase: maximum baselength</para>
        /// </summary>
        public double BaselengthYMax
        {
            // Passed as BaselengthMax to the Y proposal only.
            get { return dblBaselengthYMax; }
            set { dblBaselengthYMax = value; }
        }

        /// <summary>
        /// Baselength in Y-direction
        /// <para>Flexbase: minimum baselength</para>
        /// </summary>
        public double BaselengthYMin
        {
            // Used only in Flexbase mode, and only for the Y proposal.
            get { return dblBaselengthYMin; }
            set { dblBaselengthYMin = value; }
        }

        /// <summary>
        /// Step greater than zero
        /// </summary>
        public double StepFlex
        {
            // Shared by the X, Y and diagonal proposals, and passed on only in Flexbase mode.
            get { return dblStepFlex; }
            set { dblStepFlex = value; }
        }

        /// <summary>
        /// Platform area in X-direction
        /// <para>length of platform</para>
        /// </summary>
        public double BaseAreaLongX
        {
            // Also becomes BaseAreaLong of each diagonal proposal, which caps the allowed diagonal
            // offset through Math.Min with 8.
            get { return dblBaseAreaLongX; }
            set { dblBaseAreaLongX = value; }
        }

        /// <summary>
        /// Platform area in X-direction
        /// <para>width of platform</para>
        /// </summary>
        public double BaseAreaTransX
        {
            // Passed to the X proposal; the diagonal proposals use a transverse area of 0 instead.
            get { return dblBaseAreaTransX; }
            set { dblBaseAreaTransX = value; }
        }

        /// <summary>
        /// Platform area in Y-direction
        /// <para>length of platform</para>
        /// </summary>
        public double BaseAreaLongY
        {
            // Passed only to the Y proposal.
            get { return dblBaseAreaLongY; }
            set { dblBaseAreaLongY = value; }
        }

        /// <summary>
        /// Platform area in Y-direction
        /// <para>width of platform</para>
        /// </summary>
        public double BaseAreaTransY
        {
            get { return dblBaseAreaTransY; }
            set { dblBaseAreaTransY = value; }
        }

        /// <summary>
        /// Plate on X platform
        /// </summary>
        public double PlateX
        {
            // Plate length for the X proposal. The diagonal plate is computed from row distances,
            // not from PlateX or PlateY.
            get { return dblPlateX; }
            set { dblPlateX = value; }
        }

        /// <summary>
        /// Plate on Y platform
        /// </summary>
        public double PlateY
        {
            get { return dblPlateY; }
            set { dblPlateY = value; }
        }

        /// <summary>
        /// Border between inside and outside steps
        /// <para>false: minimum number of steps</para>
        /// </summary>
        /// <remarks>Inoperative in diagonal grid proposal</remarks>
        public bool HasBorder
        {
            // Passed to the X and Y proposals only.
            get { return bHasBorder; }
            set { bHasBorder = value; }
        }

        /// <summary>
        /// Even number of steps on measurement section
        /// <para>default: even number of steps</para>
        /// </summary>
        public bool EvenNrSteps
        {
            get { return bEvenNrSteps; }
            set { bEvenNrSteps = value; }
        }

        #region Members
        /// <summary>
        /// All lengths start as NaN until the caller sets them, and they are passed to the inner
        /// proposals unchanged.
        /// </summary>
        private double dblBaselengthXMax = double.NaN;      // in measure units
        private double dblBaselengthXMin = double.NaN;      // in measure units
        private double dblBaselengthYMax = double.NaN;      // in measure units
        private double dblBaselengthYMin = double.NaN;      // in measure units

        private double dblStepFlex = double.NaN;            // in measure units

        /// <summary>
        /// If this stays NaN, Math.Min(NaN, 8) is also NaN, so the offset test in the diagonal
        /// search is false and no diagonal row is kept.
        /// </summary>
        private double dblBaseAreaLongX = double.NaN;       // in measure units
        private double dblBaseAreaTransX = double.NaN;      // in measure units
        private double dblBaseAreaLongY = double.NaN;       // in measure units
        private double dblBaseAreaTransY = double.NaN;      // in measure units
        private double dblPlateX = double.NaN;              // in measure units
        private double dblPlateY = double.NaN;              // in measure units

        /// <summary>
        /// Defaults to true. The diagonal proposals do not read it and always use false.
        /// </summary>
        private bool bHasBorder = true;
        #endregion
        #endregion

        #region Constructor
        public GridProposalUJack(double _dblRoundStep = 5, double _dblOverlapping = 5)
        {
            // Math.Abs turns negative arguments positive; for example, -5 is stored as 5.
            dblRoundStep = Math.Abs(_dblRoundStep);
            dblOverlapping = Math.Abs(_dblOverlapping);

            // Rows are later filled by index 0 to 5, so column order matters. The columns are the
            // X and Y row indices, the step count, the step length, the step count times the step
            // length, and the end offset.
            dtGridProposalDiagonal.Columns.Add("xRow",        typeof(int));
            dtGridProposalDiagonal.Columns.Add("yRow",        typeof(int));
            dtGridProposalDiagonal.Columns.Add("NrSteps",     typeof(int));
            dtGridProposalDiagonal.Columns.Add("Steplength",  typeof(double));
            dtGridProposalDiagonal.Columns.Add("Gridsize",    typeof(double));
            dtGridProposalDiagonal.Columns.Add("First",       typeof(double));

            // Placeholders built with the fixed values 5 and 5, whatever the constructor arguments
            // were; CalculateGridProposal replaces them.
            gridProposalX = new GridProposal(5, 5);
            gridProposalY = new GridProposal(5, 5);
            gridProposalDiagonal = new GridProposal(5, 5);
        }

        #endregion

        #region Localization
        /// <summary>
        /// Null until the first call in which both the X and Y calculations succeed; from then on
        /// they are set from the inner proposals' dtGridProposal.
        /// </summary>
        public DataTable dtGridProposalX;
        public DataTable dtGridProposalY;
        /// <summary>
        /// Created once, with its schema added in the constructor. Later calls only clear its rows,
        /// so the columns persist.
        /// </summary>
        public DataTable dtGridProposalDiagonal = new DataTable("GridProposalDiagonal");
        #endregion

        #region Method
        /// <summary>
        /// Berechnen der Wegstruktur beim U-Jack
        /// </summary>
        /// <returns>true if grid proposals for X, Y and the diagonal were found</returns>
        public bool CalculateGridProposal()
        {
            // Stays false on the early return when the X or Y calculation fails. In that case all
            // output tables keep whatever the previous call left, because they are reassigned or
            // cleared only after both succeed.
            bool blResult = false;

            #region Calculate X and Y

            // CMeasurement.LengthUnit is read on each call, so a change of unit takes effect on
            // the next calculation.
            gridProposalX = new GridProposal(dblRoundStep, dblOverlapping)
            {
                IsLengthUnitInch = CMeasurement.LengthUnit == LengthUnit.Inch,
                BaseAreaLong = dblBaseAreaLongX,
                BaseAreaTrans = dblBaseAreaTransX,
                Flexbase = bIsFlexbase,
                BaselengthMax = dblBaselengthXMax
            };
            // Minimum baselength and StepFlex are set on the proposal only in Flexbase mode;
            // otherwise they are not assigned here.
            if (gridProposalX.Flexbase)
            {
                gridProposalX.BaselengthMin = dblBaselengthXMin;
                gridProposalX.StepFlex = dblStepFlex;
            }
            gridProposalX.Plate = dblPlateX;
            gridProposalX.HasBorder = bHasBorder;
            gridProposalX.EvenNrSteps = true;     // U-Jack muss mit gerader Schrittanzahl gerastert werden!

            gridProposalY = new GridProposal(dblRoundStep, dblOverlapping)
            {
                IsLengthUnitInch = CMeasurement.LengthUnit == LengthUnit.Inch,
                BaseAreaLong = dblBaseAreaLongY,
                BaseAreaTrans = dblBaseAreaTransY,
                Flexbase = bIsFlexbase,
                BaselengthMax = dblBaselengthYMax
            };
            if (gridProposalY.Flexbase)
            {
                gridProposalY.BaselengthMin = dblBaselengthYMin;
                gridProposalY.StepFlex = dblStepFlex;
            }
            gridProposalY.Plate = dblPlateY;
            gridProposalY.HasBorder = bHasBorder;
            gridProposalY.EvenNrSteps = true;     // U-Jack muss mit gerader Schrittanzahl gerastert werden!

            // Both proposals are computed with the argument false. The || short-circuits, so Y is
            // not calculated at all when X fails.
            if (gridProposalX.CalculateGridProposal(false) == false ||
                gridProposalY.CalculateGridProposal(false) == false)
            { return blResult; }

            dtGridProposalX = gridProposalX.dtGridProposal;
            dtGridProposalY = gridProposalY.dtGridProposal;
            // Only the rows are removed; the columns added in the constructor remain.
            dtGridProposalDiagonal.Rows.Clear();
            #endregion

            #region Calculate exact diagonal
            // Tries every combination of rows; for example, 3 X rows and 4 Y rows lead to 12
            // diagonal proposals.
            for (int xRow = 0; xRow < gridProposalX.dtGridProposal.Rows.Count; xRow++)      // Iterate X grid
            {
                for (int yRow = 0; yRow < gridProposalY.dtGridProposal.Rows.Count; yRow++)  // Iterate Y grid
                {
                    if (xRow < gridProposalX.dtGridProposal.Rows.Count &&                   // Verify indices for safety
                        yRow < gridProposalY.dtGridProposal.Rows.Count)
                    {
                        // Column 2 of each X and Y row is unboxed straight to double, so it must
                        // hold a double or the cast throws.
                        double xDistance = (double)gridProposalX.dtGridProposal.Rows[xRow].ItemArray[2];    // Get exact distance from X grid
                        double yDistance = (double)gridProposalY.dtGridProposal.Rows[yRow].ItemArray[2];    // Get exact distance from Y grid

                        // Pythagoras over the two distances; for example, 300 and 400 give a
                        // diagonal of 500.
                        double dblPlateDiagonal = Math.Sqrt((xDistance * xDistance) + (yDistance * yDistance));

                        // A fresh proposal per pair, using the X-side long area and baselengths
                        // with a transverse area of 0.
                        gridProposalDiagonal = new GridProposal(dblRoundStep, dblOverlapping)
                        {
                            BaseAreaLong = dblBaseAreaLongX,
                            IsLengthUnitInch = CMeasurement.LengthUnit == LengthUnit.Inch,
                            BaseAreaTrans = 0,
                            Flexbase = bIsFlexbase,
                            BaselengthMax = dblBaselengthXMax
                        };
                        if (gridProposalDiagonal.Flexbase)
                        {
                            gridProposalDiagonal.BaselengthMin = dblBaselengthXMin;
                            gridProposalDiagonal.StepFlex = dblStepFlex;
                        }
                        // The computed diagonal takes the place of the plate length, and border
                        // handling is always off for the diagonal.
                        gridProposalDiagonal.Plate = dblPlateDiagonal;
                        gridProposalDiagonal.HasBorder = false;
                        gridProposalDiagonal.EvenNrSteps = true;     // U-Jack muss mit gerader Schrittanzahl gerastert werden!

                        // A pair whose diagonal calculation fails adds no rows, and the loop moves
                        // on to the next Y row.
                        if (gridProposalDiagonal.CalculateGridProposal(false))
                        {
                            // The duplicate check is reset for each X/Y pair, so the same step
                            // count and length coming from another pair is added again.
                            List<string> lstCheckDouble = new List<string>();
                            for (int iGridProp = 0; iGridProp < gridProposalDiagonal.dtGridProposal.Rows.Count; iGridProp++)
                            {
                                // Column 0 must hold an int and column 1 a double, or these
                                // unboxing casts throw.
                                int NrSteps = (int)gridProposalDiagonal.dtGridProposal.Rows[iGridProp].ItemArray[0];
                                double steplength = (double)gridProposalDiagonal.dtGridProposal.Rows[iGridProp].ItemArray[1];
                                double gridsize = NrSteps * steplength;                                                         // Freiraum
                                // This is half the difference between the diagonal and the grid,
                                // that is, the overhang at each end. It is negative when the grid
                                // is longer than the diagonal. For example, a diagonal of 500 with
                                // 8 steps of 61 gives a gridsize of 488 and a first of 6.
                                double first = (dblPlateDiagonal - gridsize) / 2;                                               // Abstand

                                // Keeps a proposal only when the absolute overhang is below both
                                // BaseAreaLong and 8. With BaseAreaLong 300, a first of 6 is kept
                                // and a first of 10 is dropped.
                                if (iGridProp < gridProposalDiagonal.dtGridProposal.Rows.Count &&
                                    Math.Abs(first) < Math.Min(gridProposalDiagonal.BaseAreaLong,
                                    8))
                                {
                                    // Builds a format string with TrailingDigits zeros after the
                                    // point; for 2 digits it becomes {0:0.00}.
                                    string fmt = "{0:0.";
                                    for (int i = 0; i < CMeasurement.LengthUnitFormat.TrailingDigits; i++)
                                    { fmt += "0"; }
                                    fmt += "}";
                                    // The key is the step count plus the step length rounded by
                                    // that format in the current culture. For example, 8 steps of
                                    // 61.004 and 8 steps of 60.998 both round to 61.00 and give
                                    // the same key, so only the first is added.
                                    if (lstCheckDouble.Contains(NrSteps + "," + string.Format(fmt, steplength)) == false)
                                    {
                                        lstCheckDouble.Add(NrSteps + "," + string.Format(fmt, steplength));

                                        // Fields are set by index in the constructor's column
                                        // order. The xRow and yRow values link each row back to
                                        // dtGridProposalX and dtGridProposalY.
                                        DataRow dr = dtGridProposalDiagonal.NewRow();
                                        dr.SetField(0, xRow);
                                        dr.SetField(1, yRow);
                                        dr.SetField(2, NrSteps);
                                        dr.SetField(3, steplength);
                                        dr.SetField(4, gridsize);
                                        dr.SetField(5, first);
                                        dtGridProposalDiagonal.Rows.Add(dr);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            // True only when all three tables have rows. X and Y can both succeed and the result
            // still be false if no diagonal passes the filter.
            blResult = dtGridProposalX.Rows.Count > 0 && dtGridProposalY.Rows.Count > 0 && dtGridProposalDiagonal.Rows.Count > 0;

            return blResult;
        }
        #endregion
    }

    #region CFigCircleWithTwistStar
    /// <summary>
    /// Circle figure with radial twist lines.
    /// </summary>
    public class CFigCircleWithTwistStar : CFigure
    {
        #region Properties

        #region Overriden
        /// <summary>
        /// Browsable(false) hides these inherited members from the property grid, while
        /// Browsable(true) members are shown. The getters and setters only forward to the base.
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

        [Browsable(true)]
        public override double Radius
        {
            get { return base.Radius; }
            set { base.Radius = value; }
        }

        /// <summary>
        /// Platform: Step count
        /// </summary>
        [LocalizedDisplayName("txt_step_count")]
        [LocalizedCategory("txt_circle_properties", enmPropertyCtgOrder.XProps)]
        [System.Configuration.IntegerValidator(MinValue = 2, MaxValue = 100)]
        [Image("img_step_count_longitudinal_line")]
        public override Int16 StepCountX
        {
            // Number of points on the circle. CreateFigure divides the full turn by it and builds
            // one twist line per point; for example, 8 gives a 45-degree step.
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }

        /// <summary>
        /// Platform: Measurement device
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_measurement_device")]
        [LocalizedCategory("txt_circle_properties", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        /// <summary>
        /// Twist: Step count
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_step_count")]
        [System.Configuration.IntegerValidator(MinValue = 1, MaxValue = 10)]
        [LocalizedCategory("txt_twist", enmPropertyCtgOrder.YProps)]
        [Image("img_step_count_transversal")]
        public override Int16 StepCountY
        {
            // Points per twist line; each twist line takes the next StepCountY coordinate indices.
            get { return base.StepCountY; }
            set { base.StepCountY = value; }
        }

        /// <summary>
        /// Twist: Step distance
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_step_distance")]
        [LocalizedCategory("txt_twist", enmPropertyCtgOrder.YProps)]
        [Image("img_step_distance_transversal")]
        public override double StepDistanceY
        {
            // Spacing between points on each twist line. StepDistanceY times StepCountY also
            // shifts the circle centre away from the margins.
            get { return base.StepDistanceY; }
            set { base.StepDistanceY = value; }
        }

        /// <summary>
        /// Twist: Measurement device
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_measurement_device")]
        [LocalizedCategory("txt_twist", enmPropertyCtgOrder.YProps)]
        [TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [Image("")]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get { return base.MeasurementDeviceY; }
            set { base.MeasurementDeviceY = value; }
        }

        [Browsable(false)]
        public override Int16 StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }

        [Browsable(false)]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }

        [Browsable(false)]
        public override enmWayOfMeasurement WayOfMeasurement
        {
            get { return base.WayOfMeasurement; }
            set { base.WayOfMeasurement = value; }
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
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }
        #endregion

        #region Localization
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Both constructors run InitializeObject after the base constructor, so its assignments
        /// override any values the base set for those members.
        /// </summary>
        public CFigCircleWithTwistStar(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigCircleWithTwistStar(CMeasurement objMeasurement, DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }
        #endregion

        #region Methods
        //
        // InitializeObject
        //
        public override void InitializeObject()
        {
            figureType = enmFigureType.CircleWithTwistWheel;

            // Variablen (Settings)
            CanDisableSteps = false;
            CanChangeReference = false;
            // The X, Y and Z property groups follow whether devices have steps in each direction,
            // read once at this point.
            blnHasXProps = HasDeviceStepsX;
            blnHasYProps = HasDeviceStepsY;
            blnHasZProps = HasDeviceStepsZ;

            dblScaleFactorMultiplicator = 5;
            blnHasCircularProps = true;

            IsAbsolute = true;

            blnIsGeometryMeasurement = true;

            wayOfMeasurement = enmWayOfMeasurement.WithoutReference;

            lstAssessmentModes = new List<enmAssessmentMode> { enmAssessmentMode.Surface, enmAssessmentMode.Line };
        }

        //
        // CreateFigure
        //
        /// <summary>
        /// Diese Function erstellt die Figure.
        /// Die Lines werden erstellt und der Figure hinzugelegt.        
        /// Zusätzlich Koordinaten der Line werden hier auch gesetzt.
        /// </summary>
        public override void CreateFigure()
        {
            double dblLeftMargin = Margin.Left;     // Abstand der nach links nach der letzten Koordinate eingehalten werden muss.
            double dblFrontMargin = Margin.Front;    // Abstand der nach vorne nach der letzten Koordinate eingehalten werden muss.
            double dblZ = 0;
            // Running start index for each line's coordinates. The circle takes 0 to StepCountX-1,
            // and each twist line takes the next StepCountY indices. With 8 circle points and 3
            // twist steps, the twist lines start at 8, 11, …, 29, for 32 coordinates in all.
            short shtLastCoordinateIndex = 0;

            double dblX, dblY;

            CoordinatePlain = enmCoordinatePlain.XY;
            // Lines in List löschen und CLine erstellen
            Lines.Clear();

            // ==== Erste Line (Kreis)              ...1
            CLine objLine = new CLine(this)
            {
                Direction = enmDirection.Direction1,
                LineType = enmLineType.CircleLine
            };
            // The circle centre uses the same offset on X and Y: margin + StepDistanceX/2 +
            // StepDistanceY*StepCountY/2. For example, a margin of 0, StepDistanceX 100,
            // StepDistanceY 20 and StepCountY 5 give (100, 100).
            objLine.LineLocation = new CPoint3DEx(dblLeftMargin + StepDistanceX / 2 + StepDistanceY * StepCountY / 2, dblFrontMargin + StepDistanceX / 2 + StepDistanceY * StepCountY / 2, dblZ);
            objLine.IsFocused = IsFocused;
            objLine.MeasurementDirection = enmMeasurementDirection.Circular;
            objLine.InclinationDirection = enmMeasurementDirection.PosZ;
            objLine.DeviceDirection = enmMeasurementDirection.Circular;      // Achse selectieren in welcher gemessen wird.
            // For the circle line, the step distance is the radius rather than a spacing between
            // points.
            objLine.StepDistance = dblRadius;
            objLine.StepCount = StepCountX;
            // Angle between circle points; 8 points give 2π/8, about 0.785 rad.
            objLine.StepAngle = (float)(Math.PI * 2.0 / StepCountX);
            objLine.CreateLine(shtLastCoordinateIndex);
            Lines.Add(objLine);
            shtLastCoordinateIndex += StepCountX;

            // ==== Zweite Line (Pseudostern)       
            double dblStepAngle = 2 * Math.PI / StepCountX;
            double dblLineStepAngle = 0;

            // Builds one twist line per circle point. The angle starts at 0 and advances by the
            // same amount as on the circle, so line i sits at i*2π/StepCountX.
            for (int i = 0; i < StepCountX; i++)
            {
                // The start of twist line i lies at dblRadius from the centre of the circle, at
                // the current angle.
                dblX = dblLeftMargin + StepDistanceX / 2 + dblRadius * Math.Cos(dblLineStepAngle) + StepDistanceY * StepCountY / 2;
                dblY = dblFrontMargin + StepDistanceX / 2 + dblRadius * Math.Sin(dblLineStepAngle) + StepDistanceY * StepCountY / 2;

                CLine objLine2 = new CLine(this)
                {
                    Direction = enmDirection.Direction2,
                    LineType = enmLineType.TwistLine
                };
                objLine2.LineLocation = new CPoint3D(dblX, dblY, 0);
                objLine2.IsFocused = IsFocused;
                objLine2.MeasurementDirection = enmMeasurementDirection.PosY;
                objLine2.InclinationDirection = enmMeasurementDirection.PosZ;
                objLine2.DeviceDirection = enmMeasurementDirection.Radial;         // Achse selectieren in welcher gemessen wird.
                objLine2.StepDistance = StepDistanceY;
                objLine2.StepCount = StepCountY;
                // Here StepAngle holds this line's angle around the centre, not the spacing
                // between points used on the circle line.
                objLine2.StepAngle = dblLineStepAngle;
                objLine2.CreateLine(shtLastCoordinateIndex);
                Lines.Add(objLine2);
                shtLastCoordinateIndex += StepCountY;

                dblLineStepAngle += dblStepAngle;
            }

            // Base processing runs only after all circle and twist lines have been added to Lines.
            base.CreateFigure();
        }

        //
        // CalculateFlatness
        //
        protected override void CalculateFlatness(CAssessment objAssessment)
        {
        }

        #region toPlot...

        /// <summary>
        /// Bezogen auf die Rundheitsmessung, wird damit in Absolute Werte umgewandelt
        /// </summary>
        public override void ToAbsolute()
        {
            // Converts every line, circle and twist alike, to absolute values.
            foreach (CLine objLine in lstLines)
            {
                objLine.ToAbsolute();
            }

            return;
        }

        /// <summary>
        /// Bezogen auf die Rundheitsmessung, wird damit in Endpoint Werte umgewandelt
        /// </summary>
        public override Support.Maths.CEndPoint ToEndPointSurface()
        {
            foreach (CLine objLine in lstLines)
            {
                objLine.ToEndPoint();
            }

            // Each line is converted in place. The returned end point is always (0, 0, 0), not a
            // value derived from the lines.
            return new Support.Maths.CEndPoint(0, 0, 0);
        }

        //
        // ToLinearRegression
        //
        public override void ToLinearRegression()
        {
            // Adds nothing to the base behaviour.
            base.ToLinearRegression();
        }

        //
        // LinearRegression Surface
        //
        public override Support.Maths.CLinearRegression ToLinearRegressionSurface()
        {
            // The base reference is computed first, then LiftFigure changes the figure, and the
            // earlier result is returned.
            Support.Maths.CLinearRegression objReference = base.ToLinearRegressionSurface();

            LiftFigure();

            return objReference;
        }

        //
        // ISO1101 Surface
        //
        public override Support.Maths.CISO1101 ToIso1101Surface()
        {
            // Follows the same order as the linear regression: the base ISO 1101 reference first,
            // then LiftFigure.
            Support.Maths.CISO1101 objReference = base.ToIso1101Surface();

            LiftFigure();

            return objReference;
        }
        #endregion

        #endregion
    }
    #endregion
}
