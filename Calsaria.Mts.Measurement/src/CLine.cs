/*
 * Models one measurement line of a figure as an ordered list of steps, each joining two points
 * whose Height values carry the measured deviation. A line is built in one of three ways: by
 * CreateLine, which lays out StepCount steps from LineLocation; from a database row; or from an
 * XML node. Save and WriteXml write the same field set back. After measurement, ToAbsolute turns
 * the step angles into point heights. The alignment methods (ToLinearRegression, ToIso1101, the
 * surface variants, PanLine, LiftLine, ToEndPoint) then shift those heights in place, so each
 * result depends on which corrections ran before. Height queries such as GetMinHeight,
 * GetMaxHeight and GetPoints read the same point objects that those methods change.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data;
using System.Linq;
using Calsaria.Mts.Database;
using System.Xml;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Calsaria.Support.Maths;
using HelixToolkit.Wpf;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;
using System.Drawing;

namespace Calsaria.Mts.Measurement
{
    [Serializable]
    public class CLine : CDatabase, ICloneable
    {
        #region declarations
        /// <summary>
        /// Precision given to every point built in CreateLine and to the zero point in
        /// GetLastFirstPointHeightDifference. LineLocation itself is built with 3 decimals when
        /// read from the database or XML.
        /// </summary>
        private const int C_DECIMALS = 15;
        /// <summary>
        /// Steps in line order. CreateLine, LoadStepsDB and ReadXml fill it. FirstStep and LastStep
        /// use list position, while PanLine(double, ...) multiplies by StepNumberInLine, so the two
        /// should agree.
        /// </summary>
        private List<CStep> lstSteps = new List<CStep>();
        /// <summary>
        /// Extent of the line from LineLocation to the farthest Point2 on each axis.
        /// CalculateLineSize recomputes it; it does not follow step changes by itself.
        /// </summary>
        private CSize3D szLineSize = new CSize3D();
        private CPoint3D ptLineLocation = new CPoint3D(3);
        /// <summary>
        /// Number of steps CreateLine lays out. CreateLine raises 0 to 1 before building.
        /// </summary>
        private Int16 shtStepCount = 1;
        /// <summary>
        /// Length of each straight step, and the radius of the circle for a Circular line.
        /// </summary>
        private double dblStepDistance = 0.1d;
        /// <summary>
        /// Angle in radians, passed to Math.Cos and Math.Sin. It is the heading of every planar
        /// step, or the angle added per step on a Circular line.
        /// </summary>
        private double dblStepAngle;

        private double dblReversalInclination;
        /// <summary>
        /// Kept at 1 or more by the StepDensity setter. ReadXml writes this field directly, so a 0
        /// read from XML is kept.
        /// </summary>
        private Byte bytStepDensity = 1;
        private bool blnIsFocused;
        private bool blnIsSubFocused;
        private bool blnIsMultiaxisMeasurementLine;
        private bool blnIsCrossMeasuringLine;
        private bool blnIsVisible = true;
        private CFigure objParentFigure;
        /// <summary>
        /// Both dates start at 1 January 1753, the earliest value a SQL Server datetime column
        /// accepts. ReadXml clamps older dates to the same floor.
        /// </summary>
        private DateTime dtDateTimeBegin = new DateTime(1753, 1, 1);
        private DateTime dtDateTimeEnd = new DateTime(1753, 1, 1);

        //Measured Geometry
        private float fltStraightness = 0F;

        /// <summary>
        /// Unit reported for the line's lengths. It is only stored and returned in this class.
        /// </summary>
        private LengthUnit lengthUnit = Support.Units.LengthUnit.Millimeter;
        private Color? clrLineColor;
        private Int16 shtLineThickness = 1;
        private bool blnIsRequired = true;
        private bool blnIsSecondFigureLine = false;
        private bool blnIsCompared = false;
        private bool blnRenameLine = false;
        #endregion

        #region constructors
        /// <summary>
        /// Creates an empty line tied to a figure. Its steps must then come from a CreateLine
        /// overload or be added to Steps directly.
        /// </summary>
        public CLine(CFigure objFigure)
        {
            this.objParentFigure = objFigure;
        }

        /// <summary>
        /// Builds the line from a figure_lines row. The connection is set first because
        /// InitObjectData loads the steps through it. A failure inside is reported and leaves the
        /// line partly filled, since the returned flag is not checked here.
        /// </summary>
        public CLine(CFigure objFigure, DataRow dr, SqlCeConnection cn)
        {
            this.objParentFigure = objFigure;
            this.Connection = cn;
            InitObjectData(dr);
        }

        /// <summary>
        /// Builds the line from an element in the layout WriteXml produces. ID and FigureID are not
        /// read from it, so they stay null and a later Save inserts a new row.
        /// </summary>
        public CLine(CFigure fig, XmlNode xn)
        {
            objParentFigure = fig;
            ReadXml(xn);
        }
        #endregion

        #region CRUD-functions
        /// <summary>
        /// Replaces the steps with StepCount new ones chained from LineLocation, and returns this
        /// line, or null after the error has been traced and shown. shtFigureStepCount is the
        /// number of steps already in the figure, so StepNumber continues the figure-wide count.
        /// With 10 earlier steps and StepCount 3, the steps get StepNumber 11, 12 and 13, and
        /// StepNumberInLine 1, 2 and 3.
        /// </summary>
        public CLine CreateLine(short shtFigureStepCount)
        {
            try
            {
                CTrace.TraceStartMethod();
                
                // A count of 0 would leave the line without steps, so it is raised to 1. A
                // negative count is not changed; the loop then never runs and the line ends up
                // empty.
                if (this.shtStepCount == 0)
                    this.shtStepCount = 1;

                this.Steps.Clear();
                // Both points start at LineLocation. ptPoint1 is the start of the current step and
                // is moved to that step's end at the bottom of the loop.
                CPoint3DEx ptPoint1 = new CPoint3DEx(LineLocation.X, LineLocation.Y, LineLocation.Z, C_DECIMALS);
                CPoint3DEx ptPoint2 = new CPoint3DEx(LineLocation.X, LineLocation.Y, LineLocation.Z, C_DECIMALS); 

                // Start and end angle of the first chord on a Circular line. Both advance by
                // StepAngle on every pass, so consecutive chords share an endpoint angle.
                double dblNextAngle = 0;
                double dblNextAngle2 = dblStepAngle;

                for (int i = 1; i <= shtStepCount; i++)
                {
                    CStep stp = null;

                    switch (MeasurementDirection)
                    {
                        case enmMeasurementDirection.PosX:
                        case enmMeasurementDirection.PosY:
                        case enmMeasurementDirection.PosDiagonal:
                        case enmMeasurementDirection.NegDiagonal:
                            // Positive and diagonal lines step forward along the StepAngle
                            // heading. Example: location (0, 0, 0), StepDistance 0.1, StepAngle 0
                            // and three steps give steps from 0 to 0.1, 0.1 to 0.2 and 0.2 to 0.3
                            // on X. The Y component comes only from the sine of StepAngle, so the
                            // heading alone decides which way the line runs in the plane.
                            ptPoint2 = new CPoint3DEx(ptPoint1.X + dblStepDistance * (float)Math.Cos(dblStepAngle), ptPoint1.Y + dblStepDistance * (float)Math.Sin(dblStepAngle), ptPoint1.Z, C_DECIMALS);
                            stp = new CStep(this, ptPoint1, ptPoint2, dblStepDistance);
                            break;

                        case enmMeasurementDirection.NegX:
                        case enmMeasurementDirection.NegY:
                            // Negative X and Y lines use the same heading but subtract it. With
                            // StepAngle 0, a NegX line runs from 0 to -0.1, then -0.1 to -0.2, and
                            // so on.
                            ptPoint2 = new CPoint3DEx(ptPoint1.X - dblStepDistance * (float)Math.Cos(dblStepAngle), ptPoint1.Y - dblStepDistance * (float)Math.Sin(dblStepAngle), ptPoint1.Z, C_DECIMALS);
                            stp = new CStep(this, ptPoint1, ptPoint2, dblStepDistance);
                            break;

                        case enmMeasurementDirection.PosZ:
                            // Vertical lines ignore StepAngle and move only Z, by StepDistance per
                            // step.
                            ptPoint2 = new CPoint3DEx(ptPoint1.X, ptPoint1.Y, ptPoint1.Z + this.StepDistance, C_DECIMALS);
                            stp = new CStep(this, ptPoint1, ptPoint2, dblStepDistance);
                            break;

                        case enmMeasurementDirection.NegZ:
                            ptPoint2 = new CPoint3DEx(ptPoint1.X, ptPoint1.Y, ptPoint1.Z - this.StepDistance, C_DECIMALS);
                            stp = new CStep(this, ptPoint1, ptPoint2, dblStepDistance);
                            break;

                        case enmMeasurementDirection.Circular:
                            // Circular steps are chords of a circle of radius StepDistance around
                            // LineLocation, from angle dblNextAngle to dblNextAngle2. Example:
                            // radius 10 and StepAngle π/2 give a first chord from (10, 0) to (0,
                            // 10) relative to the centre. Its length √200 ≈ 14.14 replaces
                            // StepDistance as StepLength. This case leaves ptPoint2 as it was, so
                            // StepLocation for these steps is LineLocation, the centre.
                            stp = new CStep(this, new CPoint3DEx(dblStepDistance * (float)Math.Cos(dblNextAngle), dblStepDistance * (float)Math.Sin(dblNextAngle), 0F), new CPoint3DEx(this.StepDistance * (float)Math.Cos(dblNextAngle2), dblStepDistance * (float)Math.Sin(dblNextAngle2), 0F), dblStepDistance);
                            stp.Point1 = stp.Point1.AddPoint(LineLocation);
                            stp.Point2 = stp.Point2.AddPoint(LineLocation);
                            stp.StepLength = Math.Sqrt(Math.Pow((stp.Point1.X - stp.Point2.X), 2) + Math.Pow((stp.Point1.Y - stp.Point2.Y), 2));
                            break;
                    }

                    // Each step copies the line's directions, visibility and focus. A
                    // MeasurementDirection without a case above leaves stp null; the resulting
                    // exception is caught below, so CreateLine returns null.
                    stp.DeviceDirection = this.DeviceDirection;
                    stp.MeasurementDirection = this.MeasurementDirection;
                    stp.InclinationDirection = this.InclinationDirection;
                    stp.StepNumber = (Int16)(shtFigureStepCount + i);
                    stp.StepNumberInLine = (Int16)(this.Steps.Count + 1);
                    stp.IsVisible = this.IsVisible;
                    stp.IsFocused = this.IsFocused;
                    stp.StepLocation = new CPoint3D(ptPoint1.X, ptPoint1.Y, ptPoint1.Z, C_DECIMALS);
                    stp.Point1.ParentStep = stp.Point2.ParentStep = stp;
                    // Each step starts with one angle entry for InclinationDirection, plus a
                    // second for InclinationDirectionYaw when a yaw axis is set. ToAbsolute later
                    // turns each entry into a height on its axis.
                    stp.StepAngles.Add(new CStepAngle(stp, this.DeviceDirection, this.InclinationDirection));

                    if (InclinationDirectionYaw != enmMeasurementDirection.None)
                    {
                        stp.StepAngles.Add(new CStepAngle(stp, this.DeviceDirection, this.InclinationDirectionYaw));
                    }

                    this.Steps.Add(stp);

                    //Set next Values
                    ptPoint1 = (CPoint3DEx)ptPoint2.Clone();

                    dblNextAngle = dblNextAngle + this.dblStepAngle;
                    dblNextAngle2 = dblNextAngle2 + this.dblStepAngle;
                }

                // Marks the two ends of the chain. GetPoints relies on these flags to add the one
                // extra closing point of the line.
                if (this.Steps.Count > 0)
                {
                    Steps[0].IsFirstLineStep = true;
                    Steps[Steps.Count - 1].IsLastLineStep = true;
                }

                // LineSize is refreshed from the new steps' Point2 values.
                CalculateLineSize();

                return this;
            }
            catch (Exception ex)
            {
                // Failures are traced and shown to the user, not thrown, so callers see only the
                // null result.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowErrorMessage(args);

                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        public CLine CreateLine(short shtFigureStepCount, CLine objBaseLine)
        {
            return null;
        }

        /// <summary>
        /// Adds a single step between two given points without clearing the existing steps. It sets
        /// no step numbers and no first or last flags, then refreshes LineSize.
        /// </summary>
        public CLine CreateLine(CPoint3DEx ptPoint1, CPoint3DEx ptPoint2)
        {
            CStep objStep = new CStep(this, ptPoint1, ptPoint2, enmMeasurementDirection.None, 0D);
            this.Steps.Add(objStep);
            CalculateLineSize();

            return this;
        }

        /// <summary>
        /// Writes the line row first, because each step needs the new LineID before its own Save.
        /// Each step then gets this line's connection and ID. Returns false only when no ID came
        /// back from the line row.
        /// </summary>
        public virtual bool Save()
        {
            this.ID = LineAddDB();

            if (this.ID == null)
                return false;

            foreach (CStep stp in Steps)
            {
                stp.Connection = this.Connection;
                stp.LineID = this.ID;
                stp.Save();
            }

            return true;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Fills every persisted field from a figure_lines row, then loads the steps. ID must be
        /// set before LoadStepsDB, which queries by it. Values go through the property setters, so
        /// StepDensity is clamped to at least 1. IsFocused and IsVisible act only on the steps
        /// present before the new ones are loaded.
        /// </summary>
        private bool InitObjectData(DataRow dr)
        {
            if (dr == null)
                return false;

            try
            {
                this.ID = Convert.ToInt32(dr["id"]);
                this.FigureID = Convert.ToInt32(dr["id_figure"]);
                this.LineNumber = Convert.ToInt16(dr["line_number"]);
                this.LineType = (enmLineType)Convert.ToByte(dr["line_type"]);
                // Coordinates are narrowed to float, and the location keeps 3 decimals.
                this.LineLocation = new CPoint3D((float)Convert.ToDouble(dr["location_x"]), (float)Convert.ToDouble(dr["location_y"]), (float)Convert.ToDouble(dr["location_z"]), 3);
                this.MeasurementDirection = (enmMeasurementDirection)Convert.ToByte(dr["measurement_direction"]);
                this.DeviceDirection = (enmMeasurementDirection)Convert.ToByte(dr["device_direction"]);
                this.InclinationDirection = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction"]);
                this.InclinationDirectionYaw = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction_yaw"]);
                this.Direction = (enmDirection)Convert.ToByte(dr["direction"]);
                this.dblReversalInclination = Convert.ToDouble(dr["reversal_inclination"]);
                this.StepCount = Convert.ToInt16(dr["step_count"]);
                this.StepDistance = Convert.ToDouble(dr["step_distance"]);
                this.StepDensity = Convert.ToByte(dr["step_density"]);
                this.StepAngle = Convert.ToDouble(dr["step_angle"]);
                this.IsFirstLine = Convert.ToBoolean(dr["is_first_line"]);
                this.IsLastLine = Convert.ToBoolean(dr["is_last_line"]);
                this.IsFocused = Convert.ToBoolean(dr["is_focused"]);
                this.IsSubFocused = Convert.ToBoolean(dr["is_sub_focused"]);
                this.IsReferenceLine = Convert.ToBoolean(dr["is_reference_line"]);
                this.IsMultiaxisMeasurementLine = Convert.ToBoolean(dr["is_multiaxis_measurement_line"]);
                this.IsCrossMeasuringLine = Convert.ToBoolean(dr["is_cross_measuring_line"]);
                this.IsVisible = Convert.ToBoolean(dr["is_visible"]);
                this.IsSelected = Convert.ToBoolean(dr["is_selected"]);
                this.IsMeasured = Convert.ToBoolean(dr["is_measured"]);
                this.DateTimeBegin = Convert.ToDateTime(dr["date_time_begin"]);
                this.DateTimeEnd = Convert.ToDateTime(dr["date_time_end"]);

                this.LoadStepsDB();

                CalculateLineSize();

                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);

                return false;
            }
        }

        /// <summary>
        /// Copies the line's focus flag onto every current step. The IsFocused setter calls it, so
        /// steps added later keep their own flag until IsFocused is set again.
        /// </summary>
        private void SetFocus()
        {
            foreach (CStep stp in Steps)
            {
                stp.IsFocused = this.blnIsFocused;
            }
        }

        /// <summary>
        /// Same as SetFocus for the sub-focus flag, called by the IsSubFocused setter.
        /// </summary>
        private void SetSubFocus()
        {
            foreach (CStep stp in Steps)
            {
                stp.IsSubFocused = this.blnIsSubFocused;
            }
        }

        /// <summary>
        /// Writes the line to figure_lines and returns its database id. With an ID set, it opens
        /// only that row and updates it in place; with no ID, it opens the table directly and
        /// inserts. If an ID is set but no row matches, HasRows is false and the else branch
        /// inserts a new row. The result set stays on the written row, so the id read after Update
        /// belongs to that row.
        /// </summary>
        private Int32? LineAddDB()
        {
            SqlCeResultSet rst;

            if (this.ID != null)
                rst = GetSqlCeResultSet("SELECT * FROM figure_lines WHERE id = " + this.ID.ToString(), CommandType.Text, "PK_line_id");
            else
                rst = GetSqlCeResultSet("figure_lines", CommandType.TableDirect, "PK_line_id");

            if (rst.HasRows)
            {
                if (this.ID != null)
                {
                    // ReadFirst moves onto the single matching row, so the Set calls below change
                    // it in place.
                    rst.ReadFirst();
                    rst.SetInt32(rst.GetOrdinal("id_figure"), this.FigureID.Value);
                    rst.SetInt16(rst.GetOrdinal("line_number"), this.LineNumber);
                    rst.SetByte(rst.GetOrdinal("line_type"), (Byte)this.LineType);
                    rst.SetDouble(rst.GetOrdinal("location_x"), this.LineLocation.X);
                    rst.SetDouble(rst.GetOrdinal("location_y"), this.LineLocation.Y);
                    rst.SetDouble(rst.GetOrdinal("location_z"), this.LineLocation.Z);
                    rst.SetByte(rst.GetOrdinal("measurement_direction"), (Byte)this.MeasurementDirection);
                    rst.SetByte(rst.GetOrdinal("device_direction"), (Byte)this.DeviceDirection);
                    rst.SetByte(rst.GetOrdinal("inclination_direction"), (Byte)this.InclinationDirection);
                    rst.SetByte(rst.GetOrdinal("inclination_direction_yaw"), (Byte)this.InclinationDirectionYaw);
                    rst.SetByte(rst.GetOrdinal("direction"), (Byte)this.Direction);
                    rst.SetDouble(rst.GetOrdinal("reversal_inclination"), this.dblReversalInclination);
                    rst.SetInt16(rst.GetOrdinal("step_count"), this.StepCount);
                    rst.SetDouble(rst.GetOrdinal("step_distance"), this.StepDistance);
                    rst.SetByte(rst.GetOrdinal("step_density"), this.StepDensity);
                    rst.SetDouble(rst.GetOrdinal("step_angle"), this.StepAngle);
                    rst.SetBoolean(rst.GetOrdinal("is_first_line"), this.IsFirstLine);
                    rst.SetBoolean(rst.GetOrdinal("is_last_line"), this.IsLastLine);
                    rst.SetBoolean(rst.GetOrdinal("is_focused"), this.IsFocused);
                    rst.SetBoolean(rst.GetOrdinal("is_sub_focused"), this.IsSubFocused);
                    rst.SetBoolean(rst.GetOrdinal("is_reference_line"), this.IsReferenceLine);
                    rst.SetBoolean(rst.GetOrdinal("is_multiaxis_measurement_line"), this.IsMultiaxisMeasurementLine);
                    rst.SetBoolean(rst.GetOrdinal("is_cross_measuring_line"), this.IsCrossMeasuringLine);
                    rst.SetBoolean(rst.GetOrdinal("is_visible"), this.IsVisible);
                    rst.SetBoolean(rst.GetOrdinal("is_selected"), this.IsSelected);
                    rst.SetBoolean(rst.GetOrdinal("is_measured"), this.IsMeasured);
                    rst.SetDateTime(rst.GetOrdinal("date_time_begin"), this.DateTimeBegin);
                    rst.SetDateTime(rst.GetOrdinal("date_time_end"), this.DateTimeEnd);
                }
                else
                {
                    SqlCeUpdatableRecord rcd = rst.CreateRecord();
                    rcd.SetInt32(rcd.GetOrdinal("id_figure"), this.FigureID.Value);
                    rcd.SetInt16(rcd.GetOrdinal("line_number"), this.LineNumber);
                    rcd.SetByte(rcd.GetOrdinal("line_type"), (Byte)this.LineType);
                    rcd.SetDouble(rcd.GetOrdinal("location_x"), this.LineLocation.X);
                    rcd.SetDouble(rcd.GetOrdinal("location_y"), this.LineLocation.Y);
                    rcd.SetDouble(rcd.GetOrdinal("location_z"), this.LineLocation.Z);
                    rcd.SetByte(rcd.GetOrdinal("measurement_direction"), (Byte)this.MeasurementDirection);
                    rcd.SetByte(rcd.GetOrdinal("device_direction"), (Byte)this.DeviceDirection);
                    rcd.SetByte(rcd.GetOrdinal("inclination_direction"), (Byte)this.InclinationDirection);
                    rcd.SetByte(rcd.GetOrdinal("inclination_direction_yaw"), (Byte)this.InclinationDirectionYaw);
                    rcd.SetByte(rcd.GetOrdinal("direction"), (Byte)this.Direction);
                    rcd.SetDouble(rcd.GetOrdinal("reversal_inclination"), this.dblReversalInclination);
                    rcd.SetInt16(rcd.GetOrdinal("step_count"), this.StepCount);
                    rcd.SetDouble(rcd.GetOrdinal("step_distance"), this.StepDistance);
                    rcd.SetByte(rcd.GetOrdinal("step_density"), this.StepDensity);
                    rcd.SetDouble(rcd.GetOrdinal("step_angle"), this.StepAngle);
                    rcd.SetBoolean(rcd.GetOrdinal("is_first_line"), this.IsFirstLine);
                    rcd.SetBoolean(rcd.GetOrdinal("is_last_line"), this.IsLastLine);
                    rcd.SetBoolean(rcd.GetOrdinal("is_focused"), this.IsFocused);
                    rcd.SetBoolean(rcd.GetOrdinal("is_sub_focused"), this.IsSubFocused);
                    rcd.SetBoolean(rcd.GetOrdinal("is_reference_line"), this.IsReferenceLine);
                    rcd.SetBoolean(rcd.GetOrdinal("is_multiaxis_measurement_line"), this.IsMultiaxisMeasurementLine);
                    rcd.SetBoolean(rcd.GetOrdinal("is_cross_measuring_line"), this.IsCrossMeasuringLine);
                    rcd.SetBoolean(rcd.GetOrdinal("is_visible"), this.IsVisible);
                    rcd.SetBoolean(rcd.GetOrdinal("is_selected"), this.IsSelected);
                    rcd.SetBoolean(rcd.GetOrdinal("is_measured"), this.IsMeasured);
                    rcd.SetDateTime(rcd.GetOrdinal("date_time_begin"), this.DateTimeBegin);
                    rcd.SetDateTime(rcd.GetOrdinal("date_time_end"), this.DateTimeEnd);

                    // PositionOnInsertedRow leaves the cursor on the new record, so the id column
                    // read after Update is the value the database gave it.
                    rst.Insert(rcd, DbInsertOptions.PositionOnInsertedRow);
                }

                rst.Update();
                // The stored id is written back to ID, so later saves of this object update the
                // same row instead of adding another.
                this.ID = Convert.ToInt32(rst["id"]);
                rst.Close();
                rst.Dispose();
                rst = null;
                return ID;
            }
            else
            {
                // Reached when the result set has no rows: an empty table, or an ID with no
                // matching row. The record is built and inserted the same way as in the branch
                // above.
                SqlCeUpdatableRecord rcd = rst.CreateRecord();
                rcd.SetInt32(rcd.GetOrdinal("id_figure"), this.FigureID.Value);
                rcd.SetInt16(rcd.GetOrdinal("line_number"), this.LineNumber);
                rcd.SetByte(rcd.GetOrdinal("line_type"), (Byte)this.LineType);
                rcd.SetDouble(rcd.GetOrdinal("location_x"), this.LineLocation.X);
                rcd.SetDouble(rcd.GetOrdinal("location_y"), this.LineLocation.Y);
                rcd.SetDouble(rcd.GetOrdinal("location_z"), this.LineLocation.Z);
                rcd.SetByte(rcd.GetOrdinal("measurement_direction"), (Byte)this.MeasurementDirection);
                rcd.SetByte(rcd.GetOrdinal("device_direction"), (Byte)this.DeviceDirection);
                rcd.SetByte(rcd.GetOrdinal("inclination_direction"), (Byte)this.InclinationDirection);
                rcd.SetByte(rcd.GetOrdinal("inclination_direction_yaw"), (Byte)this.InclinationDirectionYaw);
                rcd.SetByte(rcd.GetOrdinal("direction"), (Byte)this.Direction);
                rcd.SetDouble(rcd.GetOrdinal("reversal_inclination"), this.dblReversalInclination);
                rcd.SetInt16(rcd.GetOrdinal("step_count"), this.StepCount);
                rcd.SetDouble(rcd.GetOrdinal("step_distance"), this.StepDistance);
                rcd.SetByte(rcd.GetOrdinal("step_density"), this.StepDensity);
                rcd.SetDouble(rcd.GetOrdinal("step_angle"), this.StepAngle);
                rcd.SetBoolean(rcd.GetOrdinal("is_first_line"), this.IsFirstLine);
                rcd.SetBoolean(rcd.GetOrdinal("is_last_line"), this.IsLastLine);
                rcd.SetBoolean(rcd.GetOrdinal("is_focused"), this.IsFocused);
                rcd.SetBoolean(rcd.GetOrdinal("is_sub_focused"), this.IsSubFocused);
                rcd.SetBoolean(rcd.GetOrdinal("is_reference_line"), this.IsReferenceLine);
                rcd.SetBoolean(rcd.GetOrdinal("is_multiaxis_measurement_line"), this.IsMultiaxisMeasurementLine);
                rcd.SetBoolean(rcd.GetOrdinal("is_cross_measuring_line"), this.IsCrossMeasuringLine);
                rcd.SetBoolean(rcd.GetOrdinal("is_visible"), this.IsVisible);
                rcd.SetBoolean(rcd.GetOrdinal("is_selected"), this.IsSelected);
                rcd.SetBoolean(rcd.GetOrdinal("is_measured"), this.IsMeasured);
                rcd.SetDateTime(rcd.GetOrdinal("date_time_begin"), this.DateTimeBegin);
                rcd.SetDateTime(rcd.GetOrdinal("date_time_end"), this.DateTimeEnd);

                rst.Insert(rcd, DbInsertOptions.PositionOnInsertedRow);
                rst.Update();
                this.ID = Convert.ToInt32(rst["id"]);
                rst.Close();
                rst.Dispose();
                rst = null;
                return ID;
            }
        }

        /// <summary>
        /// Replaces the steps with those saved under this line's ID, in step_number_in_line order.
        /// When no table comes back, it returns false and keeps the current steps, because Clear
        /// runs only after the null check.
        /// </summary>
        private bool LoadStepsDB()
        {
            string strQuery = "SELECT * FROM line_steps WHERE id_line = " + this.ID.ToString() + " ORDER BY step_number_in_line";
            DataTable dtbl = this.GetDatabaseData(strQuery, "steps");

            if (dtbl == null)
                return false;

            this.Steps.Clear();

            foreach (DataRow dr in dtbl.Rows)
            {
                Steps.Add(new CStep(this, dr, this.Connection));
            }

            return true;
        }
        #endregion

        #region public functions
        /// <summary>
        /// Sets LineSize to the largest offset of any step's Point2 from LineLocation on each axis,
        /// or zero with no steps. Only Point2 is read, and the maximum is signed. A PosX line of
        /// three 0.1 steps from the origin gives (0.3, 0, 0), while the same NegX line gives -0.1
        /// on X, the end point nearest the start.
        /// </summary>
        public void CalculateLineSize()
        {
            double maxX = Steps.Count == 0 ? 0 : Steps.Max(step => step.Point2.X - ptLineLocation.X);
            double maxY = Steps.Count == 0 ? 0 : Steps.Max(step => step.Point2.Y - ptLineLocation.Y);
            double maxZ = Steps.Count == 0 ? 0 : Steps.Max(steps => steps.Point2.Z - ptLineLocation.Z);

            this.LineSize = new CSize3D(maxX, maxY, maxZ);
        }

        /// <summary>
        /// Clears the measured flag on the line and on every step, and the next-step marker.
        /// GetFirstNotMeasuredStep then returns the first enabled step again.
        /// </summary>
        public void ResetMeasurement()
        {
            this.IsMeasured = false;

            foreach (CStep stp in Steps)
            {
                stp.IsMeasured = false;
                stp.IsNextStep = false;
            }
        }

        /// <summary>
        /// Height change from the first point of FirstStep to the last point of LastStep, on the
        /// axis of inclinationDirection; other directions return 0. Both properties are null when
        /// there are no steps, so the line needs at least one. Example: a first height of 0.000 and
        /// a last of 0.006 on Z give 0.006.
        /// </summary>
        public double GetLastFirstPointHeightDifference(enmMeasurementDirection inclinationDirection)
        {
            switch (inclinationDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    return this.LastStep.Point2.Height.X - this.FirstStep.Point1.Height.X;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    return this.LastStep.Point2.Height.Y - this.FirstStep.Point1.Height.Y;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    return this.LastStep.Point2.Height.Z - this.FirstStep.Point1.Height.Z;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same difference for all three axes at once, but taken between the first and last visible
        /// steps, so hidden steps at either end are skipped. With no visible step it returns a zero
        /// point. ToEndPoint passes this value to PanLine.
        /// </summary>
        public CPoint3D GetLastFirstPointHeightDifference()
        {
            CPoint3D objPoint = new CPoint3D(C_DECIMALS);

            CStep objFirstStep = lstSteps.FirstOrDefault(stp => stp.IsVisible == true);
            CStep objLastStep = lstSteps.LastOrDefault(stp => stp.IsVisible == true);

            if (objFirstStep == null)
                return new CPoint3D(0, 0, 0);

            objPoint.X = (objLastStep.Point2.Height.X - objFirstStep.Point1.Height.X);
            objPoint.Y = (objLastStep.Point2.Height.Y - objFirstStep.Point1.Height.Y);
            objPoint.Z = (objLastStep.Point2.Height.Z - objFirstStep.Point1.Height.Z);

            return objPoint;
        }

        /// <summary>
        /// Fits the points without changing them. It then evaluates the fitted line a + b·x at the
        /// line's first and last positions and returns the size of the height difference. Example:
        /// a = 0.5, b = 0.01 and X from 0 to 0.3 give |0.5 − 0.503| = 0.003. Directions other than
        /// ±X, ±Y and ±Z leave both heights 0, so the result is 0.
        /// </summary>
        public double GetLinearRegressionValue()
        {
            CLinearRegression lr = ToLinearRegression(InclinationDirection, true);
            double a = lr.Get_Coeff_a();
            double b = lr.Get_Coeff_b();

            double dblHeight1 = 0;
            double dblHeight2 = 0;

            switch (MeasurementDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    dblHeight1 = a + b * FirstStep.Point1.X;
                    dblHeight2 = a + b * LastStep.Point2.X;
                    break;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    dblHeight1 = a + b * FirstStep.Point1.Y;
                    dblHeight2 = a + b * LastStep.Point2.Y;
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    dblHeight1 = a + b * FirstStep.Point1.Z;
                    dblHeight2 = a + b * LastStep.Point2.Z;
                    break;
            }
            return Math.Abs(dblHeight1 - dblHeight2);
        }

        /// <summary>
        /// One point per step plus the closing point, sorted by position.
        /// </summary>
        public List<CPoint3DEx> GetPoints()
        {
            return GetPoints(false, false);
        }

        public List<CPoint3DEx> GetPoints(bool blnDistinct)
        {
            return GetPoints(blnDistinct, false);
        }

        /// <summary>
        /// Collects points from the steps and returns them sorted by X, then Y, then Z, each
        /// rounded to 3 decimals for the comparison, so the order follows position, not step order.
        /// With blnDistinct, each distinct endpoint is added once. Otherwise each step adds its
        /// start point: Point1 for positive directions, Point2 for negative ones. The flagged end
        /// step also adds its other point, so three steps give four points.
        /// </summary>
        public List<CPoint3DEx> GetPoints(bool blnDistinct, bool blnOrdered)
        {
            List<CPoint3DEx> lstPoints = new List<CPoint3DEx>();
            CStep stpLast = null;

            // blnOrdered only reverses the step order for negative directions. Because the output
            // is sorted anyway, it changes which step counts as the previous one when
            // IsFirstPartialPoint is set, and which of two equal points is kept.
            var stpResult = enmMeasurementDirectionExtensions.IsNegative(this.MeasurementDirection) && blnOrdered
                ? lstSteps.OrderByDescending(stp => stp.StepNumber).ToList()
                : lstSteps;

            foreach (CStep objStep in stpResult)
            {
                // True for the first step taken and after a disabled step, so the point that opens
                // each run of enabled steps is flagged as a partial start. The flag is written
                // onto the step's own point objects, so it stays set after this call until the
                // next call overwrites it.
                bool blnDisabledBefore = stpLast == null || stpLast.IsDisabled == true ? true : false;

                if (blnDistinct == true)
                {
                    // Equals decides what counts as a duplicate. Each check scans the list so far,
                    // so n points cost about n² comparisons.
                    if (lstPoints.Find(p => p.Equals(objStep.Point1)) == null)
                        lstPoints.Add(objStep.Point1);

                    if (lstPoints.Find(p => p.Equals(objStep.Point2)) == null)
                        lstPoints.Add(objStep.Point2);
                }
                else
                {
                    if (enmMeasurementDirectionExtensions.IsNegative(this.MeasurementDirection) == false)
                    {
                        objStep.Point1.IsFirstPartialPoint = blnDisabledBefore;
                        lstPoints.Add(objStep.Point1);

                        if (objStep.IsLastLineStep)
                        {
                            // The closing point is flagged as a partial start only when its own
                            // step is disabled.
                            objStep.Point2.IsFirstPartialPoint = objStep.IsDisabled;
                            lstPoints.Add(objStep.Point2);
                        }
                    }
                    else
                    {
                        objStep.Point2.IsFirstPartialPoint = blnDisabledBefore;
                        lstPoints.Add(objStep.Point2);

                        if (objStep.IsFirstLineStep)
                        {
                            objStep.Point1.IsFirstPartialPoint = objStep.IsDisabled;
                            lstPoints.Add(objStep.Point1);
                        }
                    }
                }

                stpLast = objStep;
            }

            // Rounding to 3 decimals lets points that differ only past the third decimal compare
            // equal on that key. Such ties keep their collected order, because OrderBy is a stable
            // sort.
            return lstPoints.OrderBy(pt => Math.Round(pt.X, 3, MidpointRounding.AwayFromZero))
                            .ThenBy(pt => Math.Round(pt.Y, 3, MidpointRounding.AwayFromZero))
                            .ThenBy(pt => Math.Round(pt.Z, 3, MidpointRounding.AwayFromZero))
                            .ToList();
        }

        /// <summary>
        /// Returns both endpoints of every step in step order, without sorting. A position where
        /// one step ends and the next begins therefore appears twice, and n steps give 2n entries.
        /// </summary>
        public List<CPoint3DEx> GetAllPoints()
        {
            List<CPoint3DEx> lstPoints = new List<CPoint3DEx>();

            foreach (CStep objStep in lstSteps)
            {
                lstPoints.Add(objStep.Point1);
                lstPoints.Add(objStep.Point2);
            }

            return lstPoints;
        }

        /// <summary>
        /// Uses the line's InclinationDirection and leaves out dirty steps.
        /// </summary>
        public double GetMinHeight()
        {
            return GetMinHeight(this.InclinationDirection, true);
        }

        public double GetMinHeight(enmMeasurementDirection inclinationDirection)
        {
            return GetMinHeight(inclinationDirection, true);
        }

        /// <summary>
        /// Lowest point height on the axis of inclinationDirection across the kept steps, checking
        /// both endpoints of each step; returns 0 when no step is left. For None, Circular or
        /// diagonal directions, it takes the lowest value over all three height axes of GetPoints,
        /// which reads every step, dirty or not. Example: minima of X −0.2, Y 0.1 and Z 0.05 give
        /// −0.2.
        /// </summary>
        public double GetMinHeight(enmMeasurementDirection inclinationDirection, bool blnIgnoreDirtySteps)
        {
            double objMinValue = 0;
            List<CStep> lstResult = blnIgnoreDirtySteps
                ? lstSteps.FindAll(stp => stp.IsDirty == false)
                : lstSteps;

            if (lstResult.Count == 0)
                return 0;

            switch (inclinationDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    objMinValue = lstResult.Min(step => Math.Min(step.Point1.Height.X, step.Point2.Height.X));
                    break;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    objMinValue = lstResult.Min(step => Math.Min(step.Point1.Height.Y, step.Point2.Height.Y));
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    objMinValue = lstResult.Min(step => Math.Min(step.Point1.Height.Z, step.Point2.Height.Z));
                    break;
                default:
                    List<CPoint3DEx> lstPoints = GetPoints();
                    double dblTempMinX = lstPoints.Min(pt => pt.Height.X);
                    double dblTempMinY = lstPoints.Min(pt => pt.Height.Y);
                    double dblTempMinZ = lstPoints.Min(pt => pt.Height.Z);

                    objMinValue = new List<double>() { dblTempMinX, dblTempMinY, dblTempMinZ }.Min();
                    break;
            }
            return objMinValue;
        }

        /// <summary>
        /// Unlike the short GetMinHeight overloads, these pass false, so dirty steps count toward
        /// the maximum.
        /// </summary>
        public double GetMaxHeight()
        {
            return GetMaxHeight(this.InclinationDirection, false);
        }

        public double GetMaxHeight(enmMeasurementDirection inclinationDirection)
        {
            return GetMaxHeight(inclinationDirection, false);
        }

        /// <summary>
        /// Mirror of GetMinHeight: the highest height on the chosen axis over both endpoints of
        /// each kept step, 0 when no step is left, and the highest over all three axes of GetPoints
        /// for other directions.
        /// </summary>
        public double GetMaxHeight(enmMeasurementDirection inclinationDirection, bool blnIgnoreDirtySteps)
        {
            double objMaxValue = 0;

            List<CStep> lstResult = blnIgnoreDirtySteps 
                ? lstSteps.FindAll(stp => stp.IsDirty == false)
                : lstSteps;

            if (lstResult.Count == 0)
                return 0;

            switch (inclinationDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    objMaxValue = lstResult.Max(step => Math.Max(step.Point1.Height.X, step.Point2.Height.X));
                    break;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    objMaxValue = lstResult.Max(step => Math.Max(step.Point1.Height.Y, step.Point2.Height.Y));
                    break;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    objMaxValue = lstResult.Max(step => Math.Max(step.Point1.Height.Z, step.Point2.Height.Z));
                    break;
                default:
                    List<CPoint3DEx> lstPoints = GetPoints();
                    double dblMaxX = lstPoints.Max(pt => pt.Height.X);
                    double dblMaxY = lstPoints.Max(pt => pt.Height.Y);
                    double dblMaxZ = lstPoints.Max(pt => pt.Height.Z);

                    objMaxValue = new List<double>() { dblMaxX, dblMaxY, dblMaxZ }.Max();
                    break;
            }

            return objMaxValue;
        }

        /// <summary>
        /// Returns the first point, in step order, whose Z height equals the highest Z height; X
        /// and Y heights are not considered. Max throws on an empty sequence, so the line needs at
        /// least one step.
        /// </summary>
        public CPoint3DEx GetMaxHeightPoint()
        {
            List<CPoint3DEx> lstPoints = GetAllPoints();
            double dblMaxHeight = lstPoints.Max(p => p.Height.Z);

            return lstPoints.FirstOrDefault(p => p.Height.Z == dblMaxHeight);
        }

        /// <summary>
        /// Mirror of GetMaxHeightPoint: the first point whose Z height equals the lowest Z height.
        /// It also needs at least one step.
        /// </summary>
        public CPoint3DEx GetMinHeightPoint()
        {
            List<CPoint3DEx> lstPoints = GetAllPoints();
            double dblMaxHeight = lstPoints.Min(p => p.Height.Z);

            return lstPoints.FirstOrDefault(p => p.Height.Z == dblMaxHeight);
        }

        /// <summary>
        /// Spread between the highest and lowest height on the line's InclinationDirection.
        /// Following the two default overloads, the maximum includes dirty steps and the minimum
        /// leaves them out. Example: a maximum of 0.012 and a minimum of −0.004 give 0.016.
        /// </summary>
        public float GetMaxError()
        {
            return (float)Math.Abs(GetMaxHeight() - GetMinHeight());
        }

        /// <summary>
        /// First step still waiting for measurement, skipping disabled steps; null when none is
        /// left.
        /// </summary>
        public CStep GetFirstNotMeasuredStep()
        {
            return lstSteps.FirstOrDefault(s => s.IsMeasured == false && s.IsDisabled == false);
        }

        /// <summary>
        /// Latest measured step in list order, or null when none has been measured.
        /// </summary>
        public CStep GetLastMeasuredStep()
        {
            return lstSteps.LastOrDefault(s => s.IsMeasured == true);
        }

        /// <summary>
        /// True when this line is the last entry in the parent figure's Lines list whose
        /// MeasurementDirection matches direction after Abs() is applied to both. Returns false
        /// without a parent or without any matching line.
        /// </summary>
        public bool IsLastLineInDirection(enmMeasurementDirection direction)
        {
            if (ParentFigure == null)
                return false;

            List<CLine> lstLines = objParentFigure.Lines.FindAll(l => l.MeasurementDirection.Abs() == direction.Abs());

            if (lstLines.Count == 0)
                return false;

            return lstLines[lstLines.Count - 1].Equals(this);
        }

        /// <summary>
        /// Passes default, which is null for bool?, so the figure's IsGeometryMeasurement decides
        /// the mode; plain angles are used.
        /// </summary>
        public void ToAbsolute()
        {
            ToAbsolute(default, enmAngleType.Angle);
        }

        public void ToAbsolute(enmAngleType angleType)
        {
            ToAbsolute(default, angleType);
        }

        public void ToAbsolute(bool blnIsGeometryMeasurement)
        {
            ToAbsolute(blnIsGeometryMeasurement, enmAngleType.Angle);
        }

        /// <summary>
        /// Rebuilds every point height from the step angles. A null flag takes
        /// IsGeometryMeasurement from the parent figure, so that case needs a parent. In geometry
        /// mode, each axis keeps a running height: a step's Point1 starts at the previous step's
        /// end, and Point2 adds the step height from CalculateStepHeightNew. Otherwise both points
        /// of a step get the chosen angle value, so heights do not build up.
        /// </summary>
        public void ToAbsolute(bool? blnIsGeometryMeasurement, enmAngleType angleType)
        {
            if (lstSteps.Count == 0)
                return;

            blnIsGeometryMeasurement = blnIsGeometryMeasurement == null
                ? ParentFigure.IsGeometryMeasurement
                : blnIsGeometryMeasurement;

            double runningHeightX = 0;
            double runningHeightY = 0;
            double runningHeightZ = 0;

            // Heights are replaced, not adjusted, so earlier PanLine, LiftLine or regression
            // corrections are discarded.
            foreach (CStep stp in this.lstSteps)
            {
                stp.Height = new CPoint3D();
                stp.Point1.Height = new CPoint3D();
                stp.Point2.Height = new CPoint3D();

                // One pass per inclination axis the step has an angle for. An axis with no angle
                // on this step keeps its just-reset height and does not move that axis's running
                // total.
                var inclinationDirections = stp.StepAngles
                    .Select(sa => sa.InclinationDirection)
                    .Distinct()
                    .ToList();

                //using STEP_ANGLES
                stp.Height = stp.CalculateStepHeightNew(blnIsGeometryMeasurement.Value, angleType);

                // i stays 1 throughout, so the factors below multiply by 1.
                int i = 1;
                foreach (var inclinationDirection in inclinationDirections)
                {
                    CStepAngle objAngle = stp.StepAngles.FirstOrDefault(sa => sa.InclinationDirection == inclinationDirection);

                    double dblAngle = objAngle.Angle;

                    // Picks the angle for the non-geometry heights: the plain angle, or the
                    // measured or reference angle less its delta. The geometry branch uses
                    // stp.Height instead, already computed for angleType.
                    switch (angleType)
                    {
                        case enmAngleType.Angle:
                            dblAngle = objAngle.Angle;
                            break;
                        case enmAngleType.MeasuredAngle:
                            dblAngle = objAngle.MeasuredAngle - objAngle.DeltaMeasuredAngle;
                            break;
                        case enmAngleType.ReferenceAngle:
                            dblAngle = objAngle.ReferenceAngle - objAngle.DeltaReferenceAngle;
                            break;
                    }

                    switch (inclinationDirection)
                    {
                        case enmMeasurementDirection.PosX:
                        case enmMeasurementDirection.NegX:

                            if (blnIsGeometryMeasurement.Value)
                            {
                                stp.Point1.Height.X = runningHeightX;
                                stp.Point2.Height.X = runningHeightX + stp.Height.X * i;
                            }
                            else
                            {
                                stp.Point1.Height.X = dblAngle * i;
                                stp.Point2.Height.X = dblAngle * i;
                            }

                            stp.RunningHeight.X = stp.Point2.Height.X;
                            runningHeightX = stp.RunningHeight.X;

                            break;
                        case enmMeasurementDirection.PosY:
                        case enmMeasurementDirection.NegY:

                            if (blnIsGeometryMeasurement.Value)
                            {
                                stp.Point1.Height.Y = runningHeightY;
                                stp.Point2.Height.Y = runningHeightY + stp.Height.Y * i;
                            }
                            else
                            {
                                stp.Point1.Height.Y = dblAngle * i;
                                stp.Point2.Height.Y = dblAngle * i;
                            }

                            stp.RunningHeight.Y = stp.Point2.Height.Y;
                            runningHeightY = stp.RunningHeight.Y;

                            break;
                        case enmMeasurementDirection.PosZ:
                        case enmMeasurementDirection.NegZ:

                            // Example with step Z heights 0.002, −0.001 and 0.003: the points run
                            // 0 to 0.002, 0.002 to 0.001 and 0.001 to 0.004, each Point1 equal to
                            // the previous Point2.
                            if (blnIsGeometryMeasurement.Value)
                            {
                                stp.Point1.Height.Z = runningHeightZ;
                                stp.Point2.Height.Z = runningHeightZ + stp.Height.Z * i;
                            }
                            else
                            {
                                stp.Point1.Height.Z = dblAngle * i;
                                stp.Point2.Height.Z = dblAngle * i;
                            }

                            stp.RunningHeight.Z = stp.Point2.Height.Z;
                            runningHeightZ = stp.RunningHeight.Z;

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For the listed line types, takes the height difference between the first and last
        /// visible points and spreads it over all steps with PanLine(CPoint3D). Any other type
        /// keeps a zero movement, and nothing changes.
        /// </summary>
        public void ToEndPoint()
        {
            CPoint3D objMovement = new CPoint3D();

            CStep objFirstStep = this.lstSteps.Find(step => step.IsFirstLineStep == true);
            CStep objLastStep = this.lstSteps.Find(step => step.IsLastLineStep == true);

            switch (LineType)
            {
                case enmLineType.Line:
                case enmLineType.GridLine:
                case enmLineType.CircleLine:
                case enmLineType.ReferenceLine:
                case enmLineType.SecondLine:
                case enmLineType.PitchLine:
                case enmLineType.RollLine:
                case enmLineType.YawLine:
                case enmLineType.SecondLongitudinalLine:
                case enmLineType.SecondReferenceLine:
                case enmLineType.SecondTransversalLine:
                case enmLineType.SecondGridLine:
                case enmLineType.SecondCircleLine:
                case enmLineType.SecondPitchLine:
                case enmLineType.SecondRollLine:
                case enmLineType.SecondYawLine:
                case enmLineType.WobbleLine:
                    objMovement = GetLastFirstPointHeightDifference();
                    break;
                case enmLineType.TwistLine:
                case enmLineType.SecondTwistLine:
                    objMovement = GetLastFirstPointHeightDifference();
                    break;
            }

            // PanLine runs only when some axis differs, which also skips line types without a
            // case.
            if (objMovement.X != 0 || objMovement.Y != 0 || objMovement.Z != 0)
                PanLine(objMovement);
        }

        public CLinearRegression ToLinearRegression()
        {
            return ToLinearRegression(this.InclinationDirection);
        }

        public CLinearRegression ToLinearRegression(enmMeasurementDirection inclinationDirection)
        {
            return ToLinearRegression(inclinationDirection, false);
        }

        /// <summary>
        /// Fits a CLinearRegression with x as the position along the measurement axis and y as the
        /// height on the inclination axis. x is X for ±X, Y for ±Y and Z for every other direction;
        /// y is Z for ±Z, Y for ±Y and X otherwise. Unless only coefficients are wanted, PanLine
        /// then subtracts a + b·x from the heights of each non-dirty step. Dirty steps still feed
        /// the fit through GetPoints.
        /// </summary>
        public CLinearRegression ToLinearRegression(enmMeasurementDirection inclinationDirection, bool blnPerformOnlyCoefficientCalculaton)
        {
            List<CPoint3DEx> lstPoints = GetPoints();

            double[] x_hop = lstPoints.Select(p => ((MeasurementDirection == enmMeasurementDirection.PosX || MeasurementDirection == enmMeasurementDirection.NegX) ? p.X : ((MeasurementDirection == enmMeasurementDirection.PosY || MeasurementDirection == enmMeasurementDirection.NegY) ? p.Y : p.Z))).ToArray();
            double[] y_hop = lstPoints.Select(p => (inclinationDirection == enmMeasurementDirection.PosZ || inclinationDirection == enmMeasurementDirection.NegZ ? p.Height.Z : (inclinationDirection == enmMeasurementDirection.PosY || inclinationDirection == enmMeasurementDirection.NegY ? p.Height.Y : p.Height.X))).ToArray();

            CLinearRegression objRegression = new CLinearRegression(x_hop, y_hop, lstPoints.Count);

            double a = objRegression.Get_Coeff_a();
            double b = objRegression.Get_Coeff_b();

            if (blnPerformOnlyCoefficientCalculaton)
                return objRegression;

            PanLine(a, b, inclinationDirection);

            return objRegression;
        }

        public CISO1101 ToIso1101()
        {
            return ToIso1101(this.InclinationDirection);
        }

        public CISO1101 ToIso1101(enmMeasurementDirection inclinationDirection)
        {
            return ToIso1101(inclinationDirection, false);
        }

        /// <summary>
        /// Takes the same inputs as ToLinearRegression, but the coefficients come from CISO1101,
        /// which starts from the regression's a and b. Unless only coefficients are wanted, the
        /// heights are corrected with CISO1101's a and b through PanLine.
        /// </summary>
        public CISO1101 ToIso1101(enmMeasurementDirection inclinationDirection, bool blnPerformOnlyCoefficienCalculation)
        {
            List<CPoint3DEx> lstPoints = GetPoints();

            double[] x_hop = lstPoints.Select(p => ((MeasurementDirection == enmMeasurementDirection.PosX || MeasurementDirection == enmMeasurementDirection.NegX) ? p.X : ((MeasurementDirection == enmMeasurementDirection.PosY || MeasurementDirection == enmMeasurementDirection.NegY) ? p.Y : p.Z))).ToArray();
            double[] y_hop = lstPoints.Select(p => (inclinationDirection == enmMeasurementDirection.PosZ || inclinationDirection == enmMeasurementDirection.NegZ ? p.Height.Z : (inclinationDirection == enmMeasurementDirection.PosY || inclinationDirection == enmMeasurementDirection.NegY ? p.Height.Y : p.Height.X))).ToArray();

            CLinearRegression objRegression = new CLinearRegression(x_hop, y_hop, lstPoints.Count);
            CISO1101 objISO = new CISO1101(x_hop, y_hop, lstPoints.Count, objRegression.Get_Coeff_a(), objRegression.Get_Coeff_b());

            double a = objISO.Get_Coeff_a();
            double b = objISO.Get_Coeff_b();
            double c = objISO.Get_Coeff_c();

            if (blnPerformOnlyCoefficienCalculation)
                return objISO;

            this.PanLine(a, b, inclinationDirection);

            return objISO;
        }

        public virtual CLinearRegression ToLinearRegressionSurface()
        {
            return ToLinearRegressionSurface(false);
        }

        /// <summary>
        /// Fits a plane through three coordinate arrays in which the array for the inclination axis
        /// carries heights instead of positions; only PosX, PosY and PosZ are recognised. Unless
        /// only parameters are wanted, a + b·Y − c·X is subtracted from each point's Z height.
        /// Example: a = 0.01, b = 0.001 and c = 0.002 at X 10, Y 5 give 0.01 + 0.005 − 0.02 =
        /// −0.005, so that height rises by 0.005.
        /// </summary>
        public virtual CLinearRegression ToLinearRegressionSurface(bool blnCalculateOnlyParameters)
        {
            List<CPoint3DEx> lstPoints = GetPoints(false);

            double[] x_hop = lstPoints.Select(p => (double)(this.InclinationDirection == enmMeasurementDirection.PosX ? p.Height.X : p.X)).ToArray();
            double[] y_hop = lstPoints.Select(p => (double)(this.InclinationDirection == enmMeasurementDirection.PosY ? p.Height.Y : p.Y)).ToArray();
            double[] z_hop = lstPoints.Select(p => (double)(this.InclinationDirection == enmMeasurementDirection.PosZ ? p.Height.Z : p.Z)).ToArray();

            CLinearRegression objLR = new CLinearRegression(x_hop, y_hop, z_hop, lstPoints.Count);

            if (blnCalculateOnlyParameters)
                return objLR;

            double a = objLR.Get_Coeff_a();
            double b = objLR.Get_Coeff_b();
            double c = objLR.Get_Coeff_c();

            // Every step is corrected, dirty or not, and only Height.Z changes, whatever the
            // inclination axis.
            foreach (CStep s in this.lstSteps)
            {
                s.Point1.Height.Z -= (float)(a + b * s.Point1.Y - c * s.Point1.X);
                s.Point2.Height.Z -= (float)(a + b * s.Point2.Y - c * s.Point2.X);
            }
            CalculateLineSize();

            return objLR;
        }

        public virtual CISO1101 ToIso1101Surface()
        {
            return ToIso1101Surface(false);
        }

        /// <summary>
        /// Same as ToLinearRegressionSurface, but the plane comes from CISO1101, started from the
        /// regression's a, b and c. Errors are traced and shown, and give null.
        /// </summary>
        public virtual CISO1101 ToIso1101Surface(bool blnCalculateOnlyParameter)
        {
            try
            {
                CTrace.TraceStartMethod();

                List<CPoint3DEx> lstPoints = this.GetPoints();
                double[] x_hop = lstPoints.Select(p => (double)(this.InclinationDirection == enmMeasurementDirection.PosX ? p.Height.X : p.X)).ToArray();
                double[] y_hop = lstPoints.Select(p => (double)(this.InclinationDirection == enmMeasurementDirection.PosY ? p.Height.Y : p.Y)).ToArray();
                double[] z_hop = lstPoints.Select(p => (double)(this.InclinationDirection == enmMeasurementDirection.PosZ ? p.Height.Z : p.Z)).ToArray();

                CLinearRegression lr = new CLinearRegression(x_hop, y_hop, z_hop, lstPoints.Count);
                CISO1101 iso = new CISO1101(x_hop, y_hop, z_hop, lstPoints.Count, lr.Get_Coeff_a(), lr.Get_Coeff_b(), lr.Get_Coeff_c());

                if (blnCalculateOnlyParameter)
                    return iso;

                double a = iso.Get_Coeff_a();
                double b = iso.Get_Coeff_b();
                double c = iso.Get_Coeff_c();

                foreach (CStep s in this.lstSteps)
                {
                    s.Point1.Height.Z -= (float)(a + b * s.Point1.Y - c * s.Point1.X);
                    s.Point2.Height.Z -= (float)(a + b * s.Point2.Y - c * s.Point2.X);
                }
                CalculateLineSize();

                return iso;
            }
            catch (Exception ex)
            {
                ErrorEventArguments objArgs = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objArgs);
                CException.ShowException(objArgs);

                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Tilts the line so its last point drops by ptPanValue while the first point stays where
        /// it is. The total is split evenly; step k's Point2 is lowered by k shares, and each
        /// Point1 is reset to the previous step's adjusted Point2. Example: four steps and a Z
        /// difference of 0.008 give shares of 0.002, so the four end points drop by 0.002, 0.004,
        /// 0.006 and 0.008.
        /// </summary>
        public void PanLine(CPoint3D ptPanValue)
        {
            CStep objLastStep = null;

            ptPanValue = ptPanValue / lstSteps.Count;

            int i = 1;
            foreach (CStep objStep in lstSteps)
            {
                // Copying the previous end keeps neighbouring steps joined. The first step's
                // Point1 is never changed.
                if (objLastStep != null)
                {
                    objStep.Point1.Height.X = objLastStep.Point2.Height.X;
                    objStep.Point1.Height.Y = objLastStep.Point2.Height.Y;
                    objStep.Point1.Height.Z = objLastStep.Point2.Height.Z;
                }

                objStep.Point2.Height.X -= i * ptPanValue.X;
                objStep.Point2.Height.Y -= i * ptPanValue.Y;
                objStep.Point2.Height.Z -= i * ptPanValue.Z;

                objLastStep = objStep;
                i = i + 1;
            }
        }

        /// <summary>
        /// Same tilt on a single axis, but the multiplier is each step's StepNumberInLine instead
        /// of a counter. It matches PanLine(CPoint3D) only while those numbers run 1, 2, 3 in list
        /// order. A direction without a case changes nothing.
        /// </summary>
        public void PanLine(double dblPanValue, enmMeasurementDirection inclinationDirection)
        {
            CStep objLastStep = null;

            dblPanValue = dblPanValue / lstSteps.Count;

            foreach (CStep objStep in lstSteps)
            {
                switch (inclinationDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:

                        if (objLastStep != null)
                            objStep.Point1.Height.X = objLastStep.Point2.Height.X;

                        objStep.Point2.Height.X -= objStep.StepNumberInLine * dblPanValue;
                        break;

                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:

                        if (objLastStep != null)
                            objStep.Point1.Height.Y = objLastStep.Point2.Height.Y;

                        objStep.Point2.Height.Y -= objStep.StepNumberInLine * dblPanValue;
                        break;

                    case enmMeasurementDirection.PosZ:
                    case enmMeasurementDirection.NegZ:

                        if (objLastStep != null)
                            objStep.Point1.Height.Z = objLastStep.Point2.Height.Z;

                        objStep.Point2.Height.Z -= objStep.StepNumberInLine * dblPanValue;
                        break;
                }
                objLastStep = objStep;
            }
        }

        public void PanLine(double dblA, double dblB)
        {
            PanLine(dblA, dblB, InclinationDirection);
        }

        /// <summary>
        /// Subtracts the line a + b·position from both point heights of every non-dirty step. The
        /// step's DeviceDirection picks the position coordinate: Y for ±Y, X for ±X and Circular, Z
        /// for ±Z. The inclination direction picks which height axis changes. Combinations without
        /// a case leave the step unchanged. Example: a = 0.001, b = 0.01 and X = 0.2 lower a height
        /// of 0.005 to 0.002.
        /// </summary>
        public void PanLine(double dblA, double dblB, enmMeasurementDirection inclinationDirection)
        {
            foreach (CStep objStep in lstSteps.FindAll(stp => stp.IsDirty == false))
            {
                switch (objStep.DeviceDirection)
                {
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:

                        switch (inclinationDirection)
                        {
                            case enmMeasurementDirection.PosX:
                            case enmMeasurementDirection.NegX:
                                objStep.Point1.Height.X -= dblA + dblB * objStep.Point1.Y;
                                objStep.Point2.Height.X -= dblA + dblB * objStep.Point2.Y;
                                break;
                            case enmMeasurementDirection.PosY:
                            case enmMeasurementDirection.NegY:
                                objStep.Point1.Height.Y -= dblA + dblB * objStep.Point1.Y;
                                objStep.Point2.Height.Y -= dblA + dblB * objStep.Point2.Y;
                                break;
                            case enmMeasurementDirection.PosZ:
                            case enmMeasurementDirection.NegZ:
                                objStep.Point1.Height.Z -= dblA + dblB * objStep.Point1.Y;
                                objStep.Point2.Height.Z -= dblA + dblB * objStep.Point2.Y;
                                break;
                        }
                        break;

                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                    case enmMeasurementDirection.Circular:

                        switch (inclinationDirection)
                        {
                            case enmMeasurementDirection.PosX:
                            case enmMeasurementDirection.NegX:
                                objStep.Point1.Height.X -= dblA + dblB * objStep.Point1.X;
                                objStep.Point2.Height.X -= dblA + dblB * objStep.Point2.X;
                                break;
                            case enmMeasurementDirection.PosY:
                            case enmMeasurementDirection.NegY:
                                objStep.Point1.Height.Y -= dblA + dblB * objStep.Point1.X;
                                objStep.Point2.Height.Y -= dblA + dblB * objStep.Point2.X;
                                break;
                            case enmMeasurementDirection.PosZ:
                                objStep.Point1.Height.Z -= dblA + dblB * objStep.Point1.X;
                                objStep.Point2.Height.Z -= dblA + dblB * objStep.Point2.X;
                                break;
                        }
                        break;

                    case enmMeasurementDirection.PosZ:
                    case enmMeasurementDirection.NegZ:

                        switch (inclinationDirection)
                        {
                            case enmMeasurementDirection.PosX:
                            case enmMeasurementDirection.NegX:
                                objStep.Point1.Height.X -= dblA + dblB * objStep.Point1.Z;
                                objStep.Point2.Height.X -= dblA + dblB * objStep.Point2.Z;
                                break;
                            case enmMeasurementDirection.PosY:
                            case enmMeasurementDirection.NegY:
                                objStep.Point1.Height.Y -= dblA + dblB * objStep.Point1.Z;
                                objStep.Point2.Height.Y -= dblA + dblB * objStep.Point2.Z;
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the figure's existing yaw line, or makes one: a clone of this line whose
        /// inclination and step angles are only those of InclinationDirectionYaw, with the other
        /// two height axes set to 0. The yaw angles are then removed from this line's steps. The
        /// new line is added to the parent figure, whose size and bounds are recalculated, so a
        /// parent is required.
        /// </summary>
        public virtual CLine CreateYawLine()
        {
            CLine objLine = ParentFigure.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.YawLine);

            if (objLine != null)
                return objLine;

            // The clone is taken before the yaw angles are stripped from this line below.
            objLine = (CLine)this.Clone();
            objLine.InclinationDirection = this.InclinationDirectionYaw;
            objLine.LineType = enmLineType.YawLine;

            foreach (CStep stp in objLine.Steps)
            {
                stp.InclinationDirection = this.InclinationDirectionYaw;

                // reset the heights of the original directions
                switch (InclinationDirectionYaw.Abs())
                {
                    case enmMeasurementDirection.PosX:
                        stp.Point1.Height.Y = stp.Point2.Height.Y = stp.Height.Y = stp.Point1.Height.Z = stp.Point2.Height.Z = stp.Height.Z = 0;
                        break;
                    case enmMeasurementDirection.PosY:
                        stp.Point1.Height.X = stp.Point2.Height.X = stp.Height.X = stp.Point1.Height.Z = stp.Point2.Height.Z = stp.Height.Z = 0;
                        break;
                    case enmMeasurementDirection.PosZ:
                        stp.Point1.Height.X = stp.Point2.Height.X = stp.Height.X = stp.Point1.Height.Y = stp.Point2.Height.Y = stp.Height.Y = 0;
                        break;
                }

                // Matches are collected with FindAll first, because removing from StepAngles while
                // enumerating it would throw.
                List<CStepAngle> lstStepAngles = stp.StepAngles
                    .FindAll(sa => sa.InclinationDirection != this.InclinationDirectionYaw);

                foreach (var sa in lstStepAngles)
                {
                    stp.StepAngles.Remove(sa);
                }
            }

            // remove orginals from baseline if available
            foreach (CStep stp in this.lstSteps)
            {
                List<CStepAngle> lstStepAngles = stp.StepAngles
                    .FindAll(sa => sa.InclinationDirection == this.InclinationDirectionYaw);

                foreach (CStepAngle sa in lstStepAngles)
                {
                    stp.StepAngles.Remove(sa);
                }
            }

            this.ParentFigure.Lines.Add(objLine);
            this.ParentFigure.CalculateSizeAndBounds();

            return objLine;
        }

        /// <summary>
        /// Shifts the line so its lowest height on the inclination axis becomes 0, or its highest
        /// when the direction is negative. Example: heights 0.003, −0.002 and 0.005 in a positive
        /// direction become 0.005, 0 and 0.007. The minimum leaves dirty steps out, while the
        /// maximum includes them.
        /// </summary>
        public void LiftLine()
        {
            LiftLine(this.InclinationDirection.IsNegative()
                    ? this.GetMaxHeight(this.InclinationDirection)
                    : this.GetMinHeight(this.InclinationDirection));
        }

        public void LiftLine(enmMeasurementDirection inclinationDirection)
        {
            LiftLine(inclinationDirection.IsNegative()
                    ? this.GetMaxHeight(inclinationDirection)
                    : this.GetMinHeight(inclinationDirection), inclinationDirection);
        }

        public void LiftLine(double dblValue)
        {
            LiftLine(dblValue, enmMeasurementDirection.None);
        }

        /// <summary>
        /// Lowers both point heights of every step, dirty ones included, by dblValue on the given
        /// axis. With None, the first step's parent-line direction is taken and then kept for the
        /// remaining steps, since the parameter is overwritten inside the loop.
        /// </summary>
        public void LiftLine(double dblValue, enmMeasurementDirection inclinationDirection)
        {
            foreach (CStep stp in lstSteps)
            {
                inclinationDirection = inclinationDirection == enmMeasurementDirection.None
                    ? stp.ParentLine.InclinationDirection
                    : inclinationDirection;

                switch (inclinationDirection)
                {
                    case enmMeasurementDirection.PosX:
                    case enmMeasurementDirection.NegX:
                        stp.Point1.Height.X -= dblValue;
                        stp.Point2.Height.X -= dblValue;
                        break;
                    case enmMeasurementDirection.PosY:
                    case enmMeasurementDirection.NegY:
                        stp.Point1.Height.Y -= dblValue;
                        stp.Point2.Height.Y -= dblValue;
                        break;
                    case enmMeasurementDirection.PosZ:
                    case enmMeasurementDirection.NegZ:
                        stp.Point1.Height.Z -= dblValue;
                        stp.Point2.Height.Z -= dblValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Changes the parent reference only; the figure's Lines list is not touched.
        /// </summary>
        public void SetParentFigure(CFigure objFigure)
        {
            objParentFigure = objFigure;
        }

        /// <summary>
        /// Shallow copy that gets its own steps, location and size. ID is cleared so that Save
        /// inserts a new row instead of updating this one. The cloned steps are re-parented to the
        /// copy; other references, such as the parent figure and UIElement, stay shared with the
        /// original.
        /// </summary>
        public object Clone()
        {
            CLine clone = (CLine)this.MemberwiseClone();
            clone.ID = null;
            clone.Steps = this.Steps.Select(step => (CStep)step.Clone()).ToList();
            clone.LineLocation = (CPoint3D)LineLocation.Clone();
            clone.LineSize = (CSize3D)LineSize.Clone();

            foreach (CStep stp in clone.Steps)
            {
                stp.SetParentLine(clone);
            }

            return clone;
        }

        public override void WriteXml(XmlWriter xw)
        {
            WriteXml(xw, "figure_line");
        }

        /// <summary>
        /// Writes the line element with its fields and a line_steps child holding each step, the
        /// layout ReadXml expects. A null FigureID is written as -1, and the dates as local time.
        /// </summary>
        public override void WriteXml(XmlWriter xw, string strStartElementName)
        {
            xw.WriteStartElement(strStartElementName);
            xw.WriteAttributeString("id", this.ID.ToString());
            xw.WriteAttributeString("id_figure", XmlConvert.ToString(this.FigureID ?? -1));
            xw.WriteElementString("line_number", XmlConvert.ToString(this.LineNumber));
            xw.WriteElementString("line_type", XmlConvert.ToString((Byte)this.LineType));
            this.LineLocation.WriteXml(xw, "location");
            xw.WriteElementString("measurement_direction", XmlConvert.ToString((Byte)this.MeasurementDirection));
            xw.WriteElementString("device_direction", XmlConvert.ToString((Byte)this.DeviceDirection));
            xw.WriteElementString("inclination_direction", XmlConvert.ToString((Byte)this.InclinationDirection));
            xw.WriteElementString("inclination_direction_yaw", XmlConvert.ToString((Byte)this.InclinationDirectionYaw));
            xw.WriteElementString("direction", XmlConvert.ToString((Byte)this.Direction));
            xw.WriteElementString("reversal_inclination", XmlConvert.ToString(this.dblReversalInclination));
            xw.WriteElementString("step_count", XmlConvert.ToString(this.StepCount));
            xw.WriteElementString("step_distance", XmlConvert.ToString(this.StepDistance));
            xw.WriteElementString("step_density", XmlConvert.ToString(this.StepDensity));
            xw.WriteElementString("step_angle", XmlConvert.ToString(this.StepAngle));
            xw.WriteElementString("is_first_line", XmlConvert.ToString(this.IsFirstLine));
            xw.WriteElementString("is_last_line", XmlConvert.ToString(this.IsLastLine));
            xw.WriteElementString("is_focused", XmlConvert.ToString(this.blnIsFocused));
            xw.WriteElementString("is_sub_focused", XmlConvert.ToString(this.blnIsSubFocused));
            xw.WriteElementString("is_multiaxis_measurement_line", XmlConvert.ToString(this.blnIsMultiaxisMeasurementLine));
            xw.WriteElementString("is_cross_measuring_line", XmlConvert.ToString(this.blnIsCrossMeasuringLine));
            xw.WriteElementString("is_visible", XmlConvert.ToString(this.blnIsVisible));
            xw.WriteElementString("is_selected", XmlConvert.ToString(this.IsSelected));
            xw.WriteElementString("is_reference_line", XmlConvert.ToString(this.IsReferenceLine));
            xw.WriteElementString("is_measured", XmlConvert.ToString(this.IsMeasured));
            xw.WriteElementString("date_time_begin", XmlConvert.ToString(this.DateTimeBegin, XmlDateTimeSerializationMode.Local));
            xw.WriteElementString("date_time_end", XmlConvert.ToString(this.DateTimeEnd, XmlDateTimeSerializationMode.Local));
            xw.WriteStartElement("line_steps");
            foreach (CStep stp in this.Steps)
            {
                stp.WriteXml(xw);
            }
            xw.WriteEndElement();
            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the fields WriteXml writes, except id and id_figure. Several values go straight
        /// into fields, so setter effects are skipped: focus and visibility are not pushed to
        /// steps, and a step_density of 0 is not raised to 1. A missing element throws, since each
        /// read dereferences its child node. Steps are appended to the existing list.
        /// </summary>
        private void ReadXml(System.Xml.XmlNode xn)
        {
            this.LineNumber = XmlConvert.ToInt16(xn["line_number"].FirstChild.Value);
            LineType = (enmLineType)XmlConvert.ToByte(xn["line_type"].FirstChild.Value);
            ptLineLocation = new CPoint3D(XmlConvert.ToDouble(xn["location"].Attributes["x"].Value), XmlConvert.ToDouble(xn["location"].Attributes["y"].Value), XmlConvert.ToDouble(xn["location"].Attributes["z"].Value), 3);
            MeasurementDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["measurement_direction"].FirstChild.Value);
            DeviceDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["device_direction"].FirstChild.Value);
            InclinationDirection = (enmMeasurementDirection)Convert.ToByte(xn["inclination_direction"].FirstChild.Value);
            InclinationDirectionYaw = (enmMeasurementDirection)Convert.ToByte(xn["inclination_direction_yaw"].FirstChild.Value);
            Direction = (enmDirection)XmlConvert.ToByte(xn["direction"].FirstChild.Value);
            dblReversalInclination = XmlConvert.ToDouble(xn["reversal_inclination"].FirstChild.Value);
            shtStepCount = XmlConvert.ToInt16(xn["step_count"].FirstChild.Value);
            dblStepDistance = XmlConvert.ToDouble(xn["step_distance"].FirstChild.Value);
            this.bytStepDensity = XmlConvert.ToByte(xn["step_density"].FirstChild.Value);
            this.dblStepAngle = XmlConvert.ToDouble(xn["step_angle"].FirstChild.Value);
            this.IsFirstLine = XmlConvert.ToBoolean(xn["is_first_line"].FirstChild.Value);
            this.IsLastLine = XmlConvert.ToBoolean(xn["is_last_line"].FirstChild.Value);
            this.blnIsFocused = XmlConvert.ToBoolean(xn["is_focused"].FirstChild.Value);
            this.blnIsSubFocused = XmlConvert.ToBoolean(xn["is_sub_focused"].FirstChild.Value);
            this.blnIsMultiaxisMeasurementLine = XmlConvert.ToBoolean(xn["is_multiaxis_measurement_line"].FirstChild.Value);
            this.blnIsCrossMeasuringLine = XmlConvert.ToBoolean(xn["is_cross_measuring_line"].FirstChild.Value);
            this.blnIsVisible = XmlConvert.ToBoolean(xn["is_visible"].FirstChild.Value);
            this.IsSelected = XmlConvert.ToBoolean(xn["is_selected"].FirstChild.Value);
            this.IsReferenceLine = XmlConvert.ToBoolean(xn["is_reference_line"].FirstChild.Value);
            this.IsMeasured = XmlConvert.ToBoolean(xn["is_measured"].FirstChild.Value);
            this.dtDateTimeBegin = XmlConvert.ToDateTime(xn["date_time_begin"].FirstChild.Value, XmlDateTimeSerializationMode.Local);
            this.dtDateTimeEnd = XmlConvert.ToDateTime(xn["date_time_end"].FirstChild.Value, XmlDateTimeSerializationMode.Local);

            // Dates before 1 January 1753 are raised to it, matching the field defaults.
            if (dtDateTimeBegin < new DateTime(1753, 1, 1))
                dtDateTimeBegin = new DateTime(1753, 1, 1);
            if (dtDateTimeEnd < new DateTime(1753, 1, 1))
                dtDateTimeEnd = new DateTime(1753, 1, 1);

            foreach (XmlNode xn1 in xn.SelectNodes("line_steps/line_step"))
            {
                lstSteps.Add(new CStep(this, xn1));
            }
        }

        public override string ToString()
        {
            return "{" +
                "LineNumber=" + LineNumber.ToString() + " " +
                "IsMeasured=" + IsMeasured.ToString() + " " +
                "LibeType=" + LineType.ToString() + " " +
                "}";
        }

        /// <summary>
        /// Flattens the line into an interface object. Its points come from GetPoints in position
        /// order, each with X, Y, the Z height and the partial-start flag.
        /// </summary>
        public CInterfaceLine ToInterfaceLine()
        {
            CInterfaceLine objLine = new CInterfaceLine();

            objLine.LineNumber = this.LineNumber;
            objLine.IsFirstLine = this.IsFirstLine;
            objLine.IsLastLine = this.IsLastLine;
            objLine.LineNumber = LineNumber;

            foreach (CPoint3DEx point in GetPoints(false, true))
            {

                CInterfacePoint objPoint = new CInterfacePoint(point.X, point.Y, point.Height.Z, point.IsFirstPartialPoint);
                objLine.Points.Add(objPoint);
            }

            return objLine;
        }

        /// <summary>
        /// Disposes every step before dropping the 3D visual and calling the base dispose.
        /// </summary>
        public override void Dispose()
        {
            foreach (CStep stp in Steps)
            {
                stp.Dispose();
            }

            UIElement = null;
            base.Dispose();
        }
        #endregion


        #region "properties"
        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        public Int32? ID { get; set; }

        /// <summary>
        /// Must have a value before Save, because LineAddDB reads FigureID.Value.
        /// </summary>
        public Int32? FigureID { get; set; }

        public Int16 LineNumber { get; set; }

        public enmLineType LineType { get; set; }

        /// <summary>
        /// Which of two merged figures the line came from (1 the first, 2 the second; set by the
        /// result's merge of two measurements, which is not saved); 0 for none
        /// </summary>
        public int Section { get; set; }

        /// <summary>
        /// Start point of the line: CreateLine chains steps from it and CalculateLineSize measures
        /// from it. Changing it does not move existing steps.
        /// </summary>
        public CPoint3D LineLocation
        {
            get { return ptLineLocation; }
            set { ptLineLocation = value; }
        }

        public CSize3D LineSize
        {
            get { return szLineSize; }
            set { szLineSize = value; }
        }

        /// <summary>
        /// Assigning a new list does not re-parent its steps; Clone calls SetParentLine itself for
        /// that.
        /// </summary>
        public List<CStep> Steps
        {
            get { return lstSteps; }
            set { lstSteps = value; }
        }

        public CStep CurrentStep { get; set; }

        /// <summary>
        /// Last step in list order, or null when there are none. Several height methods use it
        /// without a null check.
        /// </summary>
        public CStep LastStep
        {
            get
            {
                if (Steps.Count > 0)
                {
                    return Steps[Steps.Count - 1];
                }
                else
                {
                    return null;
                }
            }
        }

        public CStep FirstStep
        {
            get
            {
                if (this.Steps.Count > 0)
                {
                    return Steps[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// First step not marked disabled, or null.
        /// </summary>
        public CStep FirstEnabledStep => lstSteps.FirstOrDefault(stp => !stp.IsDisabled);

        public CStep FirstDisabledStep => lstSteps.FirstOrDefault(stp => stp.IsDisabled);

        /// <summary>
        /// Richtung in der die Linie auf dem Messobjekt liegt
        /// Gets or sets the current direction
        /// </summary>
        public enmMeasurementDirection MeasurementDirection { get; set; }

        /// <summary>
        /// Gets or sets the start direction.
        /// </summary>
        /// <remarks>Richtung in der die Linie auf dem Gerät liegt</remarks>
        public enmMeasurementDirection DeviceDirection { get; set; }

        /// <summary>
        /// Gets or sets the start direction.
        /// </summary>
        /// <remarks>Richtung in die die Abweichung "Höhenunterschied" festgestellt wird</remarks>
        public enmMeasurementDirection InclinationDirection { get; set; }

        public enmMeasurementDirection InclinationDirectionYaw { get; set; }

        /// <summary>
        /// Every inclination axis that appears in any step angle, each listed once.
        /// </summary>
        public List<enmMeasurementDirection> InclinationDirections
        {
            get
            {
                return this.lstSteps
                    .SelectMany(stp => stp.StepAngles)
                    .Select(sa => sa.InclinationDirection)
                    .Distinct().ToList();
            }
        }

        /// <summary>
        /// Gets or sets the direction
        /// </summary>
        public enmDirection Direction { get; set; }

        public double ReversalInclination
        {
            get { return dblReversalInclination; }
            set { dblReversalInclination = value; }
        }

        public Int16 StepCount
        {
            get { return shtStepCount; }
            set { shtStepCount = value; }
        }

        public double StepDistance
        {
            get { return dblStepDistance; }
            set { dblStepDistance = value; }
        }

        /// <summary>
        /// Gets or sets the stepdensity
        /// </summary>
        public Byte StepDensity
        {
            get { return bytStepDensity; }
            // 0 is replaced by 1, so values set through this property are always at least 1.
            set { bytStepDensity = value > 0 ? value : (Byte)1; }
        }

        public double StepAngle
        {
            get { return dblStepAngle; }
            set { dblStepAngle = value; }
        }

        public bool IsFocused
        {
            get { return blnIsFocused; }
            // Setting it also pushes the value to every current step through SetFocus.
            set
            {
                blnIsFocused = value;
                SetFocus();
            }
        }

        public bool IsSubFocused
        {
            get { return blnIsSubFocused; }
            // Setting it also pushes the value to every current step through SetSubFocus.
            set
            {
                blnIsSubFocused = value;
                SetSubFocus();
            }
        }
        /// <summary>
        /// SubFocused means that the line is part of a multiaxis-measurement
        /// </summary>
        public bool IsMultiaxisMeasurementLine
        {
            get { return blnIsMultiaxisMeasurementLine; }
            set
            {
                blnIsMultiaxisMeasurementLine = value;
            }
        }
        public bool IsCrossMeasuringLine
        {
            get { return blnIsCrossMeasuringLine; }
            set
            {
                blnIsCrossMeasuringLine = value;
            }
        }

        public bool IsVisible
        {
            get { return blnIsVisible; }
            // Setting it pushes the value to every current step. CreateLine also copies it to the
            // steps it builds.
            set
            {
                blnIsVisible = value;

                foreach (CStep stp in Steps)
                {
                    stp.IsVisible = value;
                }
            }
        }

        public bool IsSelected { get; set; }

        public bool IsMeasured { get; set; }

        public bool IsFirstLine { get; set; }

        public bool IsLastLine { get; set; }

        public bool IsMouseHovered { get; set; }

        public bool IsReferenceLine { get; set; }

        /// <summary>
        /// Entry of this line in a connection line chain: the chains (CFigure.ConnectionLineChains)
        /// list the names of the linked figures, comma separated.
        /// </summary>
        public string ConnectionLineChain => objParentFigure?.FigureName;

        /// <summary>
        /// The values of all measure points of the line are shown while the line is visible.
        /// </summary>
        public bool IsEveryMeasurePointVisible => IsVisible;

        /// <summary>
        /// Gets or sets the IsFirstNotMeasuredLine in figure.
        /// Example: If first 4 lines in figure are measured, 
        /// fifth line would be the IsFirstNotMeasuredLine
        /// </summary>
        public bool IsFirstNotMeasuredLine => this.Equals(
            ParentFigure.Lines.FirstOrDefault(ln => ln.IsMeasured == false && ln.Steps.FindAll(stp => stp.IsDisabled == false).Count > 0));

        public bool IsDrawing2DSuppressed { get; set; }

        public DateTime DateTimeBegin
        {
            get { return dtDateTimeBegin; }
            set { dtDateTimeBegin = value; }
        }

        public DateTime DateTimeEnd
        {
            get { return dtDateTimeEnd; }
            set { dtDateTimeEnd = value; }
        }

        public CFigure ParentFigure => objParentFigure;

        public LengthUnit LengthUnit
        {
            get { return lengthUnit; }
            set { lengthUnit = value; }
        }

        //Measured Geometry
        public float Straightness => fltStraightness;

        /// <summary>
        /// Gets or sets UIElement
        /// </summary>
        public LinesVisual3D UIElement { get; set; }

        public Color? LineColor
        {
            get { return clrLineColor; }
            set { clrLineColor = value; }
        }

        public Int16 LineThickness
        {
            get { return shtLineThickness; }
            set { shtLineThickness = value; }
        }

        public bool IsRequired
        {
            get { return blnIsRequired; }
            set { blnIsRequired = value; }
        }

        public bool IsSecondFigureLine
        {
            get { return blnIsSecondFigureLine; }
            set { blnIsSecondFigureLine = value; }
        }

        public bool IsCompared
        {
            get { return blnIsCompared; }
            set { blnIsCompared = value; }
        }

        public bool RenameLine
        {
            get { return blnRenameLine; }
            set { blnRenameLine = value; }
        }
        #endregion
    }
}
