/*
 * Models one measurement step on a line: two endpoint points, step length, location, grid
 * position, directions, status flags, a set of angles, derived heights and a list of per-axis
 * CStepAngle objects. A step is built blank, from endpoint points (StepSize is then derived from
 * their differences), from a database row (fields, then step angles, then StepSize), or from an
 * XML node. Save writes the step row through StepAddDB, which updates an existing row or inserts a
 * new one, and then saves every step angle on the same connection. Heights come from the step
 * angles as length times tangent per inclination axis, and Clone deep-copies points and angles for
 * a new, unsaved step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Xml;
using Calsaria.Mts.Database;
using Calsaria.Support;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Serializable for binary serialization; the GraphicsPath and the two WPF visuals are marked
    /// NonSerialized, so a deserialized step has those fields null.
    /// </summary>
    [Serializable()]
    public class CStep : CDatabase, ICloneable
    {
        /// <summary>
        /// Precision argument handed to the point constructors for the location and both endpoints;
        /// Height and RunningHeight are created with 12 instead.
        /// </summary>
        private const int C_DECIMALS = 15;

        #region Constructor/Destructor

        /// <summary>
        /// Parameterless constructor for derived types; it sets no parent line, so members that
        /// reach through ParentLine need SetParentLine first.
        /// </summary>
        protected CStep()
        {

        }

        /// <summary>
        /// Endpoints keep their default points and StepSize is not computed here, so a step built
        /// this way reports a default StepSize until its points are given through another path.
        /// </summary>
        public CStep(CLine objLine, double dblStepLength)
        {
            objParentLine = objLine;
            this.dblStepLength = dblStepLength;
        }

        /// <summary>
        /// StepSize is derived from the two points at construction only; assigning Point1 or Point2
        /// later does not recompute it.
        /// </summary>
        public CStep(CLine objLine, CPoint3DEx objPoint1, CPoint3DEx objPoint2, double dblStepLength)
        {
            objParentLine = objLine;
            ptPoint1 = objPoint1;
            ptPoint2 = objPoint2;
            this.dblStepLength = dblStepLength;
            CalculateStepSize();
        }

        /// <summary>
        /// Same as the four-argument constructor, with MeasurementDirection set before StepSize is
        /// computed.
        /// </summary>
        public CStep(CLine objLine, CPoint3DEx objPoint1, CPoint3DEx objPoint2, enmMeasurementDirection measurementDirection, double dblStepLength)
        {
            objParentLine = objLine;
            ptPoint1 = objPoint1;
            ptPoint2 = objPoint2;
            MeasurementDirection = measurementDirection;
            this.dblStepLength = dblStepLength;
            CalculateStepSize();
        }

        /// <summary>
        /// Connection is assigned before InitObjectData because that call loads the step angles and
        /// hands this connection to each CStepAngle. If InitObjectData fails it returns false,
        /// which is ignored here, and CalculateStepSize still runs on whatever points were read.
        /// </summary>
        public CStep( CLine objLine, DataRow dr, SqlCeConnection cn )
        {
            objParentLine = objLine;
            Connection = cn;
            InitObjectData( dr );
            CalculateStepSize();
        }

        /// <summary>
        /// Loads everything from the XML node; StepSize is not computed here, so it keeps its
        /// initial value, and ID stays null because ReadXml does not read the id attribute.
        /// </summary>
        public CStep( CLine objLine, XmlNode xn )
        {
            objParentLine = objLine;
            ReadXml( xn );
        }

        #endregion

        #region Public variables

        public int? ID { get; set; }

        public int? LineID { get; set; }

        public short StepNumber { get; set; }

        public short StepNumberInLine { get; set; }

        /// <summary>
        /// Stored and loaded as its own three columns or XML attributes; no code in this class
        /// derives it from the endpoints.
        /// </summary>
        private CPoint3D ptStepLocation = new CPoint3D(C_DECIMALS);
        public CPoint3D StepLocation
        {
            get { return ptStepLocation; }
            set { ptStepLocation = value; }
        }

        /// <summary>
        /// Absolute per-axis distance between Point1 and Point2, filled by CalculateStepSize; it
        /// holds no sign of direction.
        /// </summary>
        private CSize3D szStepSize = new CSize3D();
        public CSize3D StepSize
        {
            get { return szStepSize; }
            set { szStepSize = value; }
        }

        /// <summary>
        /// Protected so derived steps can replace the endpoint objects directly; InitObjectData
        /// points their ParentStep back at this step.
        /// </summary>
        protected CPoint3DEx ptPoint1 = new CPoint3DEx(C_DECIMALS);
        public CPoint3DEx Point1
        {
            get { return ptPoint1; }
            set { ptPoint1 = value; }
        }

        protected CPoint3DEx ptPoint2 = new CPoint3DEx(C_DECIMALS);
        public CPoint3DEx Point2
        {
            get { return ptPoint2; }
            set { ptPoint2 = value; }
        }

        /// <summary>
        /// Distance covered by one step; CalculateStepHeight and CalculateStepHeightNew multiply
        /// the tangent of each angle by it.
        /// </summary>
        private double dblStepLength;
        public double StepLength
        {
            get { return dblStepLength; }
            set { dblStepLength = value; }
        }

        public short GridPosX { get; set; }

        public short GridPosY { get; set; }

        public enmMeasurementDirection DeviceDirection { get; set; }

        public enmMeasurementDirection MeasurementDirection { get; set; }

        public enmMeasurementDirection InclinationDirection { get; set; }

        public enmRotateDevice RotateDevice { get; set; }

        public bool IsFirstStep { get; set; }

        public bool IsLastStep { get; set; }

        public bool IsFirstLineStep { get; set; }

        public bool IsLastLineStep { get; set; }

        /// <summary>
        /// True only when this step is the last step of ParentLine.Steps whose IsDisabled is false;
        /// when every step is disabled the search yields null and the result is false. Needs a
        /// parent line.
        /// </summary>
        public bool IsLastLineMeasurableStep
        {
            get { return this.Equals(ParentLine.Steps.LastOrDefault<CStep>(stp => !stp.IsDisabled)); }
        }

        /// <summary>
        /// Mirror of IsLastLineMeasurableStep: compared with the first non-disabled step of the
        /// parent line.
        /// </summary>
        public bool IsFirstLineMeasurableStep
        {
            get { return this.Equals(ParentLine.Steps.FirstOrDefault<CStep>(stp => !stp.IsDisabled)); }
        }

        /// <summary>
        /// Searches the steps of all lines of a figure in line order, then step order, for the
        /// first non-disabled step. For a child figure the search runs over the lines of the
        /// child's parent figure, so the first measurable step is judged across the whole parent
        /// figure.
        /// </summary>
        public bool IsFirstMeasurableStep
        {
            get { return this.Equals(ParentLine.ParentFigure.IsChildFigure ? ParentLine.ParentFigure.ParentFigure.Lines.SelectMany(ln => ln.Steps).FirstOrDefault<CStep>(stp => !stp.IsDisabled) : ParentLine.ParentFigure.Lines.SelectMany(ln => ln.Steps).FirstOrDefault<CStep>(stp => !stp.IsDisabled)); }
        }

        public bool IsLastFigureStep { get; set; }

        public bool IsFirstFigureStep { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsMeasured { get; set; }

        public bool IsFocused { get; set; }

        public bool IsSubFocused { get; set; }

        public bool IsNextStep { get; set; }

        public bool IsDirty { get; set; }

        private bool blnIsVisible = true;
        public bool IsVisible
        {
            get { return blnIsVisible; }
            set { blnIsVisible = value; }
        }

        /// <summary>
        /// True when the step lies on a reference line.
        /// </summary>
        public bool IsRefLine => ParentLine != null && ParentLine.IsReferenceLine;

        /// <summary>
        /// Raw angle as read; Angle subtracts the reference and delta values from it. Stored in the
        /// database after rounding to single precision.
        /// </summary>
        private double dblMeasuredAngle;
        public double MeasuredAngle
        {
            get { return dblMeasuredAngle; }
            set { dblMeasuredAngle = value; }
        }

        private double dblReferenceAngle;
        public double ReferenceAngle
        {
            get { return dblReferenceAngle; }
            set { dblReferenceAngle = value; }
        }

        /// <summary>
        /// Kept and persisted, but neither ReversalAngle nor StepReversalAngle enters the Angle sum
        /// below; only LineReversalAngle does.
        /// </summary>
        private double dblReversalAngle;
        public double ReversalAngle
        {
            get { return dblReversalAngle; }
            set { dblReversalAngle = value; }
        }

        private double dblStepReversalAngle;
        public double StepReversalAngle
        {
            get { return dblStepReversalAngle; }
            set { dblStepReversalAngle = value; }
        }

        private double dblLineReversalAngle;
        public double LineReversalAngle
        {
            get { return dblLineReversalAngle; }
            set { dblLineReversalAngle = value; }
        }

        private double dblDeltaRefAngle;
        public double DeltaRefAngle
        {
            get { return dblDeltaRefAngle; }
            set { dblDeltaRefAngle = value; }
        }

        /// <summary>
        /// Computed on each read and never stored in a field. Example: measured 0.010, reference
        /// 0.002, delta 0.001 and line reversal 0.0005 give 0.010 - 0.002 - 0.001 + 0.0005 =
        /// 0.0075.
        /// </summary>
        public double Angle
        {
            get { return dblMeasuredAngle - dblReferenceAngle - dblDeltaRefAngle + dblLineReversalAngle; }
        }
        
        /// <summary>
        /// The same object is returned by CalculateStepHeight and CalculateStepHeightNew, so
        /// callers holding the result see later recalculations of this step.
        /// </summary>
        private CPoint3D ptHeight = new CPoint3D(12);
        public CPoint3D Height
        {
            get { return ptHeight; }
            set { ptHeight = value; }
        }

        private CPoint3D ptRunningHeight = new CPoint3D(12);
        public CPoint3D RunningHeight
        {
            get { return ptRunningHeight; }
            set { ptRunningHeight = value; }
        }

        /// <summary>
        /// Excluded from binary serialization together with the WPF visuals; after deserialization
        /// this field is null, not an empty path.
        /// </summary>
        [NonSerialized()]
        private GraphicsPath gpDrawingCoordinates = new GraphicsPath();
        public GraphicsPath DrawingCoordinates
        {
            get { return gpDrawingCoordinates; }
            set { gpDrawingCoordinates = value; }
        }

        public enmUserAction UserAction { get; set; }

        /// <summary>
        /// Default of 1 January 1753, the lower bound of the SQL Server datetime type; ReadXml
        /// lifts any earlier value up to this date so that a save does not write a smaller date.
        /// </summary>
        private DateTime dtMeasuringDateTime = new DateTime(1753, 1, 1);
        public DateTime MeasuringDateTime
        {
            get { return dtMeasuringDateTime; }
            set { dtMeasuringDateTime = value; }
        }

        /// <summary>
        /// Read-only to callers; SetParentLine is the only way to change it after construction, for
        /// instance after Clone, which keeps the original parent.
        /// </summary>
        private CLine objParentLine;
        public CLine ParentLine
        {
            get { return objParentLine; }
        }

        #region Measurement Units

        /// <summary>
        /// Units default to millimetres for lengths and micrometres for assessment; neither is
        /// persisted by StepAddDB or WriteXml, so loaded steps start with these defaults.
        /// </summary>
        private LengthUnit lengthUnit = LengthUnit.mm;
        public LengthUnit LengthUnit
        {
            get { return lengthUnit; }
            set { lengthUnit = value; }
        }

        private LengthUnit assessmentUnit = LengthUnit.um;
        public LengthUnit AssesmentUnit
        {
            get { return assessmentUnit; }
            set { assessmentUnit = value; }
        }

        #endregion

        #region Wpf Variables

        /// <summary>
        /// UI visuals attached to this step; Dispose clears both references.
        /// </summary>
        [NonSerialized()]
        private System.Windows.Media.Media3D.Visual3D vsUIElement;
        public System.Windows.Media.Media3D.Visual3D UIElement
        {
            get { return vsUIElement; }
            set { vsUIElement = value; }
        }

        [NonSerialized()]
        private System.Windows.Media.Media3D.Visual3D vsUIElement2;
        public System.Windows.Media.Media3D.Visual3D UIElement2
        {
            get { return vsUIElement2; }
            set { vsUIElement2 = value; }
        }

        #endregion

        /// <summary>
        /// For a step of a child figure the name is the figure's name; otherwise it is the text
        /// from MeasurementDirection.ToString(0) followed by StepNumberInLine. Needs ParentLine and
        /// its figure to be set.
        /// </summary>
        public string StepName
        {
            get { return ParentLine.ParentFigure.IsChildFigure ? ParentLine.ParentFigure.FigureName : MeasurementDirection.ToString(0) + StepNumberInLine.ToString(); }
        }

        /// <summary>
        /// Per-axis angles of this step; loaded from the step_angles table or XML, saved by Save
        /// after the step row, and rebuilt with this step as parent by Clone.
        /// </summary>
        private List<CStepAngle> lstStepAngles = new List<CStepAngle>();
        public List <CStepAngle> StepAngles
        {
            get { return lstStepAngles; }
            set { lstStepAngles = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The step row is written first so that ID is set before the angles are saved. Each angle
        /// receives this step's connection; the loop stops at the first angle whose Save returns
        /// false, leaving angles saved before it in place.
        /// </summary>
        public virtual bool Save()
        {
            ID = StepAddDB();
            if (!ID.HasValue)
                return false;
            // Angles are saved in list order; a false result here returns false to the caller with
            // the step row already written.
            foreach (CStepAngle stepAngle in lstStepAngles)
            {
                stepAngle.Connection = Connection;
                if (!stepAngle.Save())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes all persisted fields to the line_steps table and returns the row's id. LineID
        /// must have a value: both branches call LineID.Value, which throws
        /// InvalidOperationException when it is null. Flags such as IsFirstFigureStep, the units
        /// and StepAngles are not part of the row.
        /// </summary>
        public int? StepAddDB()
        {
            // With an ID the result set is narrowed to that row by query; without one the whole
            // table is opened in TableDirect mode, which is only used to insert a record.
            SqlCeResultSet objResultSet = (ID != null) ? GetSqlCeResultSet("SELECT * FROM line_steps WHERE id = " + ID.ToString(), CommandType.Text, "PK_step_id")
                                                       : GetSqlCeResultSet("line_steps", CommandType.TableDirect, "PK_step_id");

            // A step without a row (new, or its row deleted with its figure's lines) is inserted anew.
            if (!objResultSet.HasRows) ID = null;
            if (objResultSet.HasRows || ID == null)
            {
                // ID still set here means the row exists, so its columns are overwritten in place;
                // otherwise a new record is built and inserted.
                if (ID != null)
                {
                    objResultSet.ReadFirst();
                    // Column writes mirror the reads in InitObjectData one to one, so adding a
                    // column means touching the update branch, the insert branch and
                    // InitObjectData alike.
                    objResultSet.SetInt32(objResultSet.GetOrdinal("id_line"), LineID.Value);
                    objResultSet.SetInt16(objResultSet.GetOrdinal("step_number"), StepNumber);
                    objResultSet.SetInt16(objResultSet.GetOrdinal("step_number_in_line"), StepNumberInLine);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("location_x"), StepLocation.X);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("location_y"), StepLocation.Y);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("location_z"), StepLocation.Z);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("point1_x"), Point1.X);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("point1_y"), Point1.Y);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("point1_z"), Point1.Z);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("point2_x"), Point2.X);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("point2_y"), Point2.Y);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("point2_z"), Point2.Z);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("step_length"), StepLength);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("height_x"), ptHeight.X);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("height_y"), ptHeight.Y);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("height_z"), ptHeight.Z);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("running_height_x"), ptRunningHeight.X);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("running_height_y"), ptRunningHeight.Y);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("running_height_z"), ptRunningHeight.Z);
                    objResultSet.SetInt16(objResultSet.GetOrdinal("grid_pos_x"), GridPosX);
                    objResultSet.SetInt16(objResultSet.GetOrdinal("grid_pos_y"), GridPosY);
                    objResultSet.SetByte(objResultSet.GetOrdinal("device_direction"), (byte)DeviceDirection);
                    objResultSet.SetByte(objResultSet.GetOrdinal("measurement_direction"), (byte)MeasurementDirection);
                    objResultSet.SetByte(objResultSet.GetOrdinal("inclination_direction"), (byte)InclinationDirection);
                    objResultSet.SetByte(objResultSet.GetOrdinal("rotate_device"), (byte)RotateDevice);
                    objResultSet.SetByte(objResultSet.GetOrdinal("user_action"), (byte)UserAction);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_first_step"), IsFirstStep);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_last_step"), IsLastStep);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_first_line_step"), IsFirstLineStep);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_last_line_step"), IsLastLineStep);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_disabled"), IsDisabled);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_measured"), IsMeasured);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_focused"), IsFocused);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_sub_focused"), IsSubFocused);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_dirty"), IsDirty);
                    objResultSet.SetBoolean(objResultSet.GetOrdinal("is_visible"), IsVisible);
                    // Set Database fields to float data type
                    objResultSet.SetDouble(objResultSet.GetOrdinal("measured_angle"), (double)(float)dblMeasuredAngle); // Cast to double with float conversion to provide enough digits behind comma
                    // Each angle is narrowed to float and widened back before storing. Example:
                    // 0.1 is stored as 0.100000001490116, the value a single-precision column
                    // holds, so rereading the row gives back the same number that was written.
                    objResultSet.SetDouble(objResultSet.GetOrdinal("reference_angle"), (double)(float)dblReferenceAngle);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("reversal_angle"), (double)(float)dblReversalAngle);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("step_reversal_angle"), (double)(float)dblStepReversalAngle);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("line_reversal_angle"), (double)(float)dblLineReversalAngle);
                    objResultSet.SetDouble(objResultSet.GetOrdinal("delta_ref_angle"), (double)(float)dblDeltaRefAngle);
                    // Angle is summed from the full-precision fields and rounded only afterwards,
                    // so the stored angle can differ in the last digits from a sum of the stored,
                    // already rounded parts.
                    objResultSet.SetDouble(objResultSet.GetOrdinal("angle"), (double)(float)Angle);

                    objResultSet.SetDateTime(objResultSet.GetOrdinal("date_time"), MeasuringDateTime);
                }
                else
                {
                    // New rows receive the same column set as updated ones; PositionOnInsertedRow
                    // leaves the cursor on the new row so that its id can be read after Update.
                    SqlCeUpdatableRecord objRecord = objResultSet.CreateRecord();
                    objRecord.SetInt32(objRecord.GetOrdinal("id_line"), LineID.Value);
                    objRecord.SetInt16(objRecord.GetOrdinal("step_number"), StepNumber);
                    objRecord.SetInt16(objRecord.GetOrdinal("step_number_in_line"), StepNumberInLine);
                    objRecord.SetDouble(objRecord.GetOrdinal("location_x"), StepLocation.X);
                    objRecord.SetDouble(objRecord.GetOrdinal("location_y"), StepLocation.Y);
                    objRecord.SetDouble(objRecord.GetOrdinal("location_z"), StepLocation.Z);
                    objRecord.SetDouble(objRecord.GetOrdinal("point1_x"), Point1.X);
                    objRecord.SetDouble(objRecord.GetOrdinal("point1_y"), Point1.Y);
                    objRecord.SetDouble(objRecord.GetOrdinal("point1_z"), Point1.Z);
                    objRecord.SetDouble(objRecord.GetOrdinal("point2_x"), Point2.X);
                    objRecord.SetDouble(objRecord.GetOrdinal("point2_y"), Point2.Y);
                    objRecord.SetDouble(objRecord.GetOrdinal("point2_z"), Point2.Z);
                    objRecord.SetDouble(objRecord.GetOrdinal("step_length"), StepLength);
                    objRecord.SetDouble(objRecord.GetOrdinal("height_x"), ptHeight.X);
                    objRecord.SetDouble(objRecord.GetOrdinal("height_y"), ptHeight.Y);
                    objRecord.SetDouble(objRecord.GetOrdinal("height_z"), ptHeight.Z);
                    objRecord.SetDouble(objRecord.GetOrdinal("running_height_x"), ptRunningHeight.X);
                    objRecord.SetDouble(objRecord.GetOrdinal("running_height_y"), ptRunningHeight.Y);
                    objRecord.SetDouble(objRecord.GetOrdinal("running_height_z"), ptRunningHeight.Z);
                    objRecord.SetInt16(objRecord.GetOrdinal("grid_pos_x"), GridPosX);
                    objRecord.SetInt16(objRecord.GetOrdinal("grid_pos_y"), GridPosY);
                    objRecord.SetByte(objRecord.GetOrdinal("device_direction"), (byte)DeviceDirection);
                    objRecord.SetByte(objRecord.GetOrdinal("measurement_direction"), (byte)MeasurementDirection);
                    objRecord.SetByte(objRecord.GetOrdinal("inclination_direction"), (byte)InclinationDirection);
                    objRecord.SetByte(objRecord.GetOrdinal("rotate_device"), (byte)RotateDevice);
                    objRecord.SetByte(objRecord.GetOrdinal("user_action"), (byte)UserAction);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_first_step"), IsFirstStep);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_last_step"), IsLastStep);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_first_line_step"), IsFirstLineStep);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_last_line_step"), IsLastLineStep);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_disabled"), IsDisabled);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_measured"), IsMeasured);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_focused"), IsFocused);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_sub_focused"), IsSubFocused);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_dirty"), IsDirty);
                    objRecord.SetBoolean(objRecord.GetOrdinal("is_visible"), IsVisible);
                    // Set Database fields to float data type
                    objRecord.SetDouble(objRecord.GetOrdinal("measured_angle"), (double)(float)dblMeasuredAngle); // Cast to double with float conversion to provide enough digits behind comma
                    objRecord.SetDouble(objRecord.GetOrdinal("reference_angle"), (double)(float)dblReferenceAngle);
                    objRecord.SetDouble(objRecord.GetOrdinal("reversal_angle"), (double)(float)dblReversalAngle);
                    objRecord.SetDouble(objRecord.GetOrdinal("step_reversal_angle"), (double)(float)dblStepReversalAngle);
                    objRecord.SetDouble(objRecord.GetOrdinal("line_reversal_angle"), (double)(float)dblLineReversalAngle);
                    objRecord.SetDouble(objRecord.GetOrdinal("delta_ref_angle"), (double)(float)dblDeltaRefAngle);
                    objRecord.SetDouble(objRecord.GetOrdinal("angle"), (double)(float)Angle);
                    objRecord.SetDateTime(objRecord.GetOrdinal("date_time"), MeasuringDateTime);
                    objResultSet.Insert(objRecord, DbInsertOptions.PositionOnInsertedRow);
                }
            }

            // update the PK values
            objResultSet.Update();
            // Reads the id of the row the cursor rests on, the updated row or the one just
            // inserted, and makes it this step's ID.
            ID = Convert.ToInt32(objResultSet["id"]);
            objResultSet.Close();
            objResultSet.Dispose();
            objResultSet = null;

            return ID;
        }

        #region Private methods

        /// <summary>
        /// Fills every persisted field from a line_steps row and then loads the step's angles.
        /// Returns false for a null row; any conversion failure, such as a missing column or DBNull
        /// in a numeric column, is traced and shown, returns false, and leaves fields read before
        /// it set.
        /// </summary>
        private bool InitObjectData( DataRow dr )
        {
            if (dr == null)
                return false;

            try
            {
                // ID is read first because LoadStepAngles uses it to select the angle rows.
                ID = Convert.ToInt32(dr["id"]);
                LineID = Convert.ToInt32(dr["id_line"]);
                StepNumber = Convert.ToInt16(dr["step_number"]);
                StepNumberInLine = Convert.ToInt16(dr["step_number_in_line"]);
                // Location and endpoints are replaced by new objects, while Height and
                // RunningHeight are filled in place below, so references to the old height objects
                // held elsewhere remain valid.
                StepLocation = new CPoint3D(Convert.ToDouble(dr["location_x"]), Convert.ToDouble(dr["location_y"]), Convert.ToDouble(dr["location_z"]), C_DECIMALS);
                Point1 = new CPoint3DEx(Convert.ToDouble(dr["point1_x"]), Convert.ToDouble(dr["point1_y"]), Convert.ToDouble(dr["point1_z"]), C_DECIMALS);
                Point2 = new CPoint3DEx(Convert.ToDouble(dr["point2_x"]), Convert.ToDouble(dr["point2_y"]), Convert.ToDouble(dr["point2_z"]), C_DECIMALS);
                dblStepLength = Convert.ToDouble(dr["step_length"]);
                ptHeight.X = Convert.ToDouble(dr["height_x"]);
                ptHeight.Y = Convert.ToDouble(dr["height_y"]);
                ptHeight.Z = Convert.ToDouble(dr["height_z"]);
                ptRunningHeight.X = Convert.ToDouble(dr["running_height_x"]);
                ptRunningHeight.Y = Convert.ToDouble(dr["running_height_y"]);
                ptRunningHeight.Z = Convert.ToDouble(dr["running_height_z"]);
                GridPosX = Convert.ToInt16(dr["grid_pos_x"]);
                GridPosY = Convert.ToInt16(dr["grid_pos_y"]);
                DeviceDirection = (enmMeasurementDirection)Convert.ToByte(dr["device_direction"]);
                MeasurementDirection = (enmMeasurementDirection)Convert.ToByte(dr["measurement_direction"]);
                InclinationDirection = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction"]);
                RotateDevice = (enmRotateDevice)Convert.ToByte(dr["rotate_device"]);
                UserAction = (enmUserAction)Convert.ToByte(dr["user_action"]);
                IsFirstStep = Convert.ToBoolean(dr["is_first_step"]);
                IsLastStep = Convert.ToBoolean(dr["is_last_step"]);
                IsFirstLineStep = Convert.ToBoolean(dr["is_first_line_step"]);
                IsLastLineStep = Convert.ToBoolean(dr["is_last_line_step"]);
                IsDisabled = Convert.ToBoolean(dr["is_disabled"]);
                IsMeasured = Convert.ToBoolean(dr["is_measured"]);
                IsFocused = Convert.ToBoolean(dr["is_focused"]);
                IsSubFocused = Convert.ToBoolean(dr["is_sub_focused"]);
                IsDirty = Convert.ToBoolean(dr["is_dirty"]);
                IsVisible = Convert.ToBoolean(dr["is_visible"]);
                dblMeasuredAngle = Convert.ToDouble(dr["measured_angle"]);
                dblReferenceAngle = Convert.ToDouble(dr["reference_angle"]);
                dblReversalAngle = Convert.ToDouble(dr["reversal_angle"]);
                dblStepReversalAngle = Convert.ToDouble(dr["step_reversal_angle"]);
                dblLineReversalAngle = Convert.ToDouble(dr["line_reversal_angle"]);
                dblDeltaRefAngle = Convert.ToDouble(dr["delta_ref_angle"]);
                dtMeasuringDateTime = Convert.ToDateTime(dr["date_time"]);
                // The new endpoint objects replace the ones created with the field initialisers,
                // so their back reference to this step is set here.
                Point1.ParentStep = this;
                Point2.ParentStep = this;

                // Runs last, after ID and Connection are both set.
                LoadStepAngles();
                return true;
            }
            catch (Exception ex)
            {
                // The error is traced and shown to the user but not rethrown; the constructor goes
                // on with a partly filled step.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return false;
            }
        }

        /// <summary>
        /// Replaces StepAngles with the rows of step_angles whose id_line_step equals this step's
        /// ID; each angle is built with this step as parent and the current connection.
        /// </summary>
        private void LoadStepAngles()
        {
            string strSql = "SELECT * FROM step_angles WHERE id_line_step = " + ID.ToString();
            DataTable dtStepAngles = GetDatabaseData(strSql, "step_angles");
            // Clearing first makes a reload replace the list instead of appending duplicates.
            lstStepAngles.Clear();
            foreach (DataRow dr in dtStepAngles.Rows)
            {
                lstStepAngles.Add(new CStepAngle(this, dr, Connection));
            }
            dtStepAngles.Dispose();
            dtStepAngles = null;
        }

        /// <summary>
        /// Per-axis absolute differences between the endpoints. Example: Point1 (0, 0, 0) and
        /// Point2 (100, -20, 0) give a StepSize of (100, 20, 0).
        /// </summary>
        private void CalculateStepSize()
        {
            double dblX = 0;
            double dblY = 0;
            double dblZ = 0;

            dblX = Math.Abs(ptPoint2.X - ptPoint1.X);
            dblY = Math.Abs(ptPoint2.Y - ptPoint1.Y);
            dblZ = Math.Abs(ptPoint2.Z - ptPoint1.Z);

            szStepSize = new CSize3D(dblX, dblY, dblZ);
        }

        /// <summary>
        /// Sets one Height component per step angle to StepLength times tan of the chosen angle;
        /// Math.Tan treats the value as radians. Example: length 100 and angle 0.001 give 100 *
        /// tan(0.001), about 0.1000000333. Components without a matching angle keep their previous
        /// value, and a later angle on the same axis overwrites an earlier one.
        /// </summary>
        public CPoint3D CalculateStepHeight(enmAngleType angleType)
        {
            // Calculate height for this step

            double dblStepAngle = 0; // in step angles there can be different unit (h, mm/m, rad, ...)
            // dblStepAngle lives outside the loop, so an angleType not listed in the switch reuses
            // the value from the previous angle, or 0 for the first.
            foreach (CStepAngle stepAngle in StepAngles)
            {
                switch (angleType)
                {
                    case enmAngleType.Angle:
                        dblStepAngle = stepAngle.Angle;
                        break;
                    case enmAngleType.MeasuredAngle:
                        dblStepAngle = stepAngle.MeasuredAngle;
                        break;
                    case enmAngleType.ReferenceAngle:
                        dblStepAngle = stepAngle.ReferenceAngle;
                        break;
                
                }
                // Positive and negative directions of an axis write the same component; the sign
                // of the height comes from the angle alone.
                switch (stepAngle.InclinationDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        ptHeight.X = dblStepLength * Math.Tan(dblStepAngle);
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        ptHeight.Y = dblStepLength * Math.Tan(dblStepAngle);
                        break;
                    case enmMeasurementDirection.PosZ:
                    case enmMeasurementDirection.NegZ:
                        ptHeight.Z = dblStepLength * Math.Tan(dblStepAngle);
                        break;
                }
            }

            // Returns the step's own Height object, not a copy.
            return ptHeight;
        }

        /// <summary>
        /// Like CalculateStepHeight, but the measured and reference choices subtract their delta
        /// angles, and the length factor is StepLength only for a geometry measurement, otherwise
        /// 1. Example: angle 0.002 without geometry gives tan(0.002), about 0.002000002667; with
        /// StepLength 200 it gives about 0.4000005333.
        /// </summary>
        public CPoint3D CalculateStepHeightNew(bool blnIsGeometryMeasurement, enmAngleType angleType)
        {
            // Calculate height for this step

            foreach (CStepAngle stepAngle in lstStepAngles)
            {
                // Reset for each angle, so an angleType not handled below yields 0 and sets that
                // axis's height to 0.
                double dblStepAngle = 0;
                switch (angleType)
                {
                    case enmAngleType.Angle:
                        dblStepAngle = stepAngle.Angle;
                        break;
                    case enmAngleType.MeasuredAngle:
                        dblStepAngle = stepAngle.MeasuredAngle - stepAngle.DeltaMeasuredAngle;
                        break;
                    case enmAngleType.ReferenceAngle:
                        dblStepAngle = stepAngle.ReferenceAngle - stepAngle.DeltaReferenceAngle;
                        break;
                }
                switch (stepAngle.InclinationDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        // With a factor of 1 the result is the slope itself rather than a height
                        // over the step length.
                        ptHeight.X = (blnIsGeometryMeasurement ? dblStepLength : 1) * Math.Tan(dblStepAngle);
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        ptHeight.Y = (blnIsGeometryMeasurement ? dblStepLength : 1) * Math.Tan(dblStepAngle);
                        break;
                    case enmMeasurementDirection.PosZ:
                        ptHeight.Z = (blnIsGeometryMeasurement ? dblStepLength : 1) * Math.Tan(dblStepAngle);
                        break;
                    case enmMeasurementDirection.NegZ:
                        ptHeight.Z = (blnIsGeometryMeasurement ? dblStepLength : 1) * Math.Tan(dblStepAngle);
                        break;
                }
            }
            return ptHeight;
        }

        /// <summary>
        /// Rebuilds the measured angle of selected step angles from the height difference of the
        /// endpoints and sets their reference angle to 0. Only three pairs are handled: X
        /// inclination along Y, and Z inclination along X or Y; any other pair leaves that angle
        /// unchanged. Exceptions are traced and shown, not rethrown.
        /// </summary>
        public void CalculateAngleFromPoints()
        {
            // Calculate inclinationn angle from points
            try
            {
                foreach (CStepAngle stepAngle in lstStepAngles)
                {
                    // Both the angle's inclination direction and the step's measurement direction
                    // are folded with enmMeasurementDirectionExtensions.Abs and compared against
                    // the Pos values, so negative directions follow the same cases.
                    enmMeasurementDirection enmDirection = enmMeasurementDirectionExtensions.Abs(stepAngle.InclinationDirection);
                    switch (enmDirection)
                    {
                        case enmMeasurementDirection.PosX:
                            switch (enmMeasurementDirectionExtensions.Abs(MeasurementDirection))
                            {
                                case enmMeasurementDirection.PosY:
                                    // Gradient ON Y-Axis
                                    stepAngle.MeasuredAngle = Math.Atan2(Point2.Height.X - Point1.Height.X, Point2.Y - Point1.Y);
                                    // Atan2 takes the height rise over the run along the
                                    // measurement axis. Example: Z heights 0 and 0.05 over an X
                                    // run of 100 give atan2(0.05, 100), about 0.0005 radians;
                                    // reference is cleared so the measured value stands alone.
                                    stepAngle.ReferenceAngle = 0;
                                    break;
                            }
                            break;
                        case enmMeasurementDirection.PosZ:
                            switch (enmMeasurementDirectionExtensions.Abs(MeasurementDirection))
                            {
                                case enmMeasurementDirection.PosX:
                                    // Gradient ON X-Axis
                                    stepAngle.MeasuredAngle = Math.Atan2(Point2.Height.Z - Point1.Height.Z, Point2.X - Point1.X);
                                    stepAngle.ReferenceAngle = 0;
                                    break;
                                case enmMeasurementDirection.PosY:
                                    // Gradient ON Y-Axis
                                    stepAngle.MeasuredAngle = Math.Atan2(Point2.Height.Z - Point1.Height.Z, Point2.Y - Point1.Y);
                                    stepAngle.ReferenceAngle = 0;
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
        }

        /// <summary>
        /// Returns the Angle of the first step angle whose folded inclination direction is PosX, or
        /// 0 when there is none; the Y and Z versions below work the same way.
        /// </summary>
        public double AngleInclinationX()
        {
            CStepAngle objAngle = lstStepAngles.FirstOrDefault(sa => enmMeasurementDirectionExtensions.Abs(sa.InclinationDirection) == enmMeasurementDirection.PosX);
            return (objAngle != null) ? objAngle.Angle : 0;
        }

        public double AngleInclinationY()
        {
            CStepAngle objAngle = lstStepAngles.FirstOrDefault(sa => enmMeasurementDirectionExtensions.Abs(sa.InclinationDirection) == enmMeasurementDirection.PosY);
            return (objAngle != null) ? objAngle.Angle : 0;
        }

        public double AngleInclinationZ()
        {
            CStepAngle objAngle = lstStepAngles.FirstOrDefault(sa => enmMeasurementDirectionExtensions.Abs(sa.InclinationDirection) == enmMeasurementDirection.PosZ);
            return (objAngle != null) ? objAngle.Angle : 0;
        }

        /// <summary>
        /// Like the three methods above, but also skips angles whose Angle is exactly 0. The stored
        /// direction is folded with Abs, while the argument is compared as given.
        /// </summary>
        public double AngleForInclination(enmMeasurementDirection inclinationDirection)
        {
            CStepAngle objAngle = lstStepAngles.FirstOrDefault(sa => enmMeasurementDirectionExtensions.Abs(sa.InclinationDirection) == inclinationDirection && sa.Angle != 0);
            return (objAngle != null) ? objAngle.Angle : 0;
        }

        /// <summary>
        /// Needed after Clone or when moving a step between lines, since ParentLine has no setter.
        /// </summary>
        public void SetParentLine(CLine objLine)
        {
            objParentLine = objLine;
        }

        #endregion

        #region XML

        /// <summary>
        /// Writes the step as a line_step element: ids as attributes, with a null ID or LineID
        /// written as "0", then one child element per field and a step_angles element holding each
        /// angle's own XML. Unlike the database row it also writes the figure flags and the
        /// computed angle.
        /// </summary>
        public override void WriteXml( XmlWriter xw )
        {
            xw.WriteStartElement("line_step");
            xw.WriteAttributeString("id", ID == null ? "0" : ID.ToString());
            xw.WriteAttributeString("id_line", LineID == null ? "0" : LineID.ToString());
            xw.WriteElementString("step_number", XmlConvert.ToString(StepNumber));
            xw.WriteElementString("step_number_in_line", XmlConvert.ToString(StepNumberInLine));
            StepLocation.WriteXml(xw, "location");
            ptPoint1.WriteXml(xw, "point_1");
            ptPoint2.WriteXml(xw, "point_2");
            xw.WriteElementString("step_length", XmlConvert.ToString(StepLength));
            ptHeight.WriteXml(xw, "height");
            ptRunningHeight.WriteXml(xw, "running_height");
            xw.WriteElementString("grid_pos_x", XmlConvert.ToString(GridPosX));
            xw.WriteElementString("grid_pos_y", XmlConvert.ToString(GridPosY));
            xw.WriteElementString("device_direction", XmlConvert.ToString((byte)DeviceDirection));
            xw.WriteElementString("measurement_direction", XmlConvert.ToString((byte)MeasurementDirection));
            xw.WriteElementString("inclination_direction", XmlConvert.ToString((byte)InclinationDirection));
            xw.WriteElementString("rotate_device", XmlConvert.ToString((byte)RotateDevice));
            xw.WriteElementString("user_action", XmlConvert.ToString((byte)UserAction));
            xw.WriteElementString("is_disabled", XmlConvert.ToString(IsDisabled));
            xw.WriteElementString("is_first_step", XmlConvert.ToString(IsFirstStep));
            xw.WriteElementString("is_last_step", XmlConvert.ToString(IsLastStep));
            xw.WriteElementString("is_first_line_step", XmlConvert.ToString(IsFirstLineStep));
            xw.WriteElementString("is_last_line_step", XmlConvert.ToString(IsLastLineStep));
            // The figure flags exist only in XML; StepAddDB and InitObjectData do not store them.
            xw.WriteElementString("is_first_figure_step", XmlConvert.ToString(IsFirstFigureStep));
            xw.WriteElementString("is_last_figure_step", XmlConvert.ToString(IsLastFigureStep));
            xw.WriteElementString("is_focused", XmlConvert.ToString(IsFocused));
            xw.WriteElementString("is_sub_focused", XmlConvert.ToString(IsSubFocused));
            xw.WriteElementString("is_measured", XmlConvert.ToString(IsMeasured));
            xw.WriteElementString("is_dirty", XmlConvert.ToString(IsDirty));
            xw.WriteElementString("is_visible", XmlConvert.ToString(IsVisible));
            xw.WriteElementString("measured_angle", XmlConvert.ToString(MeasuredAngle));
            xw.WriteElementString("reference_angle", XmlConvert.ToString(ReferenceAngle));
            xw.WriteElementString("reversal_angle", XmlConvert.ToString(ReversalAngle));
            xw.WriteElementString("step_reversal_angle", XmlConvert.ToString(StepReversalAngle));
            xw.WriteElementString("line_reversal_angle", XmlConvert.ToString(LineReversalAngle));
            xw.WriteElementString("delta_ref_angle", XmlConvert.ToString(DeltaRefAngle));
            // Written for readers of the file; ReadXml does not read it back, since Angle is
            // recomputed from the other angle fields.
            xw.WriteElementString("angle", XmlConvert.ToString(Angle));
            // The date is written in local time, and ReadXml parses it with the same Local mode.
            xw.WriteElementString("date_time", XmlConvert.ToString(MeasuringDateTime, XmlDateTimeSerializationMode.Local));
            
            // The step_angles wrapper is always written, empty when the step has no angles, and
            // ReadXml finds each angle through the step_angles/step_angle path.
            xw.WriteStartElement("step_angles");
            foreach (CStepAngle stepAngle in lstStepAngles)
            {
                stepAngle.WriteXml(xw);
            }
            xw.WriteEndElement();
            
            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the elements written by WriteXml, except the id attributes and the computed angle.
        /// Any missing element or bad value raises an exception that is caught and written to the
        /// console; fields read before the failure keep their new values, the rest keep their
        /// defaults, and no angles are loaded.
        /// </summary>
        public void ReadXml( XmlNode xn )
        {
            try
            {
                // Each value element is read through FirstChild, so an empty element has no child
                // and throws, which ends the read at that field.
                StepNumber = XmlConvert.ToInt16(xn["step_number"].FirstChild.Value);
                StepNumberInLine = XmlConvert.ToInt16(xn["step_number_in_line"].FirstChild.Value);
                StepLocation = new CPoint3D( XmlConvert.ToDouble(xn["location"].Attributes["x"].Value),
                                             XmlConvert.ToDouble(xn["location"].Attributes["y"].Value),
                                             XmlConvert.ToDouble(xn["location"].Attributes["z"].Value));
                ptPoint1 = new CPoint3DEx(XmlConvert.ToDouble(xn["point_1"].Attributes["x"].Value),
                                          XmlConvert.ToDouble(xn["point_1"].Attributes["y"].Value),
                                          XmlConvert.ToDouble(xn["point_1"].Attributes["z"].Value));
                // A point's height is taken from the attributes of the first child node under
                // point_1, read after the point itself has been created.
                ptPoint1.Height = new CPoint3D(XmlConvert.ToDouble(xn["point_1"].FirstChild.Attributes["x"].Value),
                                               XmlConvert.ToDouble(xn["point_1"].FirstChild.Attributes["y"].Value),
                                               XmlConvert.ToDouble(xn["point_1"].FirstChild.Attributes["z"].Value));
                ptPoint2 = new CPoint3DEx(XmlConvert.ToDouble(xn["point_2"].Attributes["x"].Value),
                                          XmlConvert.ToDouble(xn["point_2"].Attributes["y"].Value),
                                          XmlConvert.ToDouble(xn["point_2"].Attributes["z"].Value));
                ptPoint2.Height = new CPoint3D(XmlConvert.ToDouble(xn["point_2"].FirstChild.Attributes["x"].Value),
                                               XmlConvert.ToDouble(xn["point_2"].FirstChild.Attributes["y"].Value),
                                               XmlConvert.ToDouble(xn["point_2"].FirstChild.Attributes["z"].Value));
                StepLength = XmlConvert.ToDouble(xn["step_length"].FirstChild.Value);
                ptHeight = new CPoint3D(Convert.ToDouble(xn["height"].Attributes["x"].Value, System.Globalization.CultureInfo.InvariantCulture),
                                        XmlConvert.ToDouble(xn["height"].Attributes["y"].Value),
                                        XmlConvert.ToDouble(xn["height"].Attributes["z"].Value));
                ptRunningHeight = new CPoint3D(Convert.ToDouble(xn["running_height"].Attributes["x"].Value, System.Globalization.CultureInfo.InvariantCulture),
                                               XmlConvert.ToDouble(xn["running_height"].Attributes["y"].Value),
                                               XmlConvert.ToDouble(xn["running_height"].Attributes["z"].Value));
                GridPosX = XmlConvert.ToInt16(xn["grid_pos_x"].FirstChild.Value);
                GridPosY = XmlConvert.ToInt16(xn["grid_pos_y"].FirstChild.Value);
                DeviceDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["device_direction"].FirstChild.Value);
                MeasurementDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["measurement_direction"].FirstChild.Value);
                InclinationDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["inclination_direction"].FirstChild.Value);
                RotateDevice = (enmRotateDevice)XmlConvert.ToByte(xn["rotate_device"].FirstChild.Value);
                UserAction = (enmUserAction)XmlConvert.ToByte(xn["user_action"].FirstChild.Value);
                IsDisabled = XmlConvert.ToBoolean(xn["is_disabled"].FirstChild.Value);
                IsFirstStep = XmlConvert.ToBoolean(xn["is_first_step"].FirstChild.Value);
                IsLastStep = XmlConvert.ToBoolean(xn["is_last_step"].FirstChild.Value);
                IsFirstLineStep = XmlConvert.ToBoolean(xn["is_first_line_step"].FirstChild.Value);
                IsLastLineStep = XmlConvert.ToBoolean(xn["is_last_line_step"].FirstChild.Value);
                IsFirstFigureStep = XmlConvert.ToBoolean(xn["is_first_figure_step"].FirstChild.Value);
                IsLastFigureStep = XmlConvert.ToBoolean(xn["is_last_figure_step"].FirstChild.Value);
                IsFocused = XmlConvert.ToBoolean(xn["is_focused"].FirstChild.Value);
                IsSubFocused = XmlConvert.ToBoolean(xn["is_sub_focused"].FirstChild.Value);
                IsMeasured = XmlConvert.ToBoolean(xn["is_measured"].FirstChild.Value);
                IsDirty = XmlConvert.ToBoolean(xn["is_dirty"].FirstChild.Value);
                IsVisible = XmlConvert.ToBoolean(xn["is_visible"].FirstChild.Value);
                dblMeasuredAngle = XmlConvert.ToDouble(xn["measured_angle"].FirstChild.Value);
                dblReferenceAngle = XmlConvert.ToDouble(xn["reference_angle"].FirstChild.Value);
                dblReversalAngle = XmlConvert.ToDouble(xn["reversal_angle"].FirstChild.Value);
                dblStepReversalAngle = XmlConvert.ToDouble(xn["step_reversal_angle"].FirstChild.Value);
                dblLineReversalAngle = XmlConvert.ToDouble(xn["line_reversal_angle"].FirstChild.Value);
                dblDeltaRefAngle = XmlConvert.ToDouble(xn["delta_ref_angle"].FirstChild.Value);
                // Local mode mirrors how WriteXml formats the date.
                MeasuringDateTime = XmlConvert.ToDateTime(xn["date_time"].FirstChild.Value, XmlDateTimeSerializationMode.Local);
                // Dates before 1753-01-01 are raised to that date, the same value as the field's
                // default.
                if (MeasuringDateTime < new DateTime(1753, 1, 1))
                    MeasuringDateTime = new DateTime(1753, 1, 1);

                // Angles are appended without clearing the list first, so calling ReadXml on a
                // step that already has angles adds to them.
                foreach (XmlNode xnInclAngle in xn.SelectNodes("step_angles/step_angle"))
                {
                    lstStepAngles.Add(new CStepAngle(this, xnInclAngle));
                }
            }
            catch ( Exception ex )
            {
                // The error only reaches the console; the constructor that called this method
                // continues with a partly filled step.
                Console.WriteLine( ex );
            }

        }

        #endregion

        #endregion

        #region Interface implementation

        #region ICloneable Members

        /// <summary>
        /// Produces a new, unsaved step: value fields, flags and LineID are copied, the parent
        /// line, the drawing path and the UI visuals stay shared references, while points,
        /// location, size, heights and step angles are cloned.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies references, so each object that must not be shared with the
            // source is replaced below.
            CStep objStep = (CStep)this.MemberwiseClone();
            // A null ID makes the next StepAddDB insert a new row instead of overwriting the
            // source step's row.
            objStep.ID = null;
            // Point clones replace the shared endpoint objects so moving one step's points does
            // not move the other's.
            objStep.Point1 = (CPoint3DEx)Point1.Clone();
            objStep.Point2 = (CPoint3DEx)Point2.Clone();
            objStep.StepLocation = (CPoint3D)StepLocation.Clone();
            objStep.StepSize = (CSize3D)StepSize.Clone();
            objStep.Height = (CPoint3D)Height.Clone();
            objStep.RunningHeight = (CPoint3D)RunningHeight.Clone();
            // A fresh list is needed because the member-wise copy still points at the source's
            // list; each cloned angle is reparented to the new step.
            objStep.StepAngles = new List<CStepAngle>();
            foreach (CStepAngle objAngle in lstStepAngles)
            {
                CStepAngle objClone = (CStepAngle)objAngle.Clone();
                objClone.ParentStep = objStep;
                objStep.StepAngles.Add(objClone);
            }

            return objStep;
        }

        #endregion

        #endregion

        /// <summary>
        /// Short text for tracing: step number, location, both points, the computed Angle and
        /// Height.
        /// </summary>
        public override string ToString()
        {
            string str = "{";
            str += "StepNumber=" + StepNumber.ToString() + " ";
            str += "Location=" + ptStepLocation.ToString() + " ";
            str += "Point1=" + ptPoint1.ToString() + " ";
            str += "Point2=" + ptPoint2.ToString() + " ";
            str += "Inclination" + Angle.ToString() + " ";
            str += "StepHeight" + Height.ToString();
            str += "}";
            return str;
        }

        /// <summary>
        /// Clears both UI visuals, disposes both endpoint points, and finally disposes the base
        /// part; the points must not be used after this call.
        /// </summary>
        public override void Dispose()
        {
            this.UIElement = null;
            this.UIElement2 = null;
            ptPoint1.Dispose();
            ptPoint2.Dispose();
            base.Dispose();
        }
    }
}
