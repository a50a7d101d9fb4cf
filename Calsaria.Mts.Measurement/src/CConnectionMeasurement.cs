/*
 * Represents a measured connection between two 3D points that belongs to a parent figure, and
 * handles it as a measurement step. It is built either from two points or from a database row,
 * which InitObjectData copies into the fields. Save writes the state to the
 * connection_measurements table: it tries an UPDATE when an ID is known and falls back to an
 * INSERT, then keeps the new identity. ToFigure turns the connection into a line figure that takes
 * its settings from the parent figure, and ToLine wraps it as the only step of a new CLine.
 * Failures are traced and shown to the user, and the method returns false.
 */
using System;
using Calsaria.Mts.Measurement;
using System.Data.SqlServerCe;
using System.Data;
using System.Reflection;
using Calsaria.Mts;
using System.Windows.Forms;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Database;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    public class CConnectionMeasurement : CStep
    {
        #region Variables
        private CPoint3D ptInclination = new CPoint3D();
        private CPoint3D ptHeight = new CPoint3D();
         
        /// <summary>
        /// Stays null until a row is loaded or inserted, and Save uses null to choose the INSERT
        /// path.
        /// </summary>
        private int? intID = null;
        /// <summary>
        /// Save reads its ID for id_figure and ToFigure copies its plane, way of measurement and
        /// device, so it must be non-null when either runs.
        /// </summary>
        private CFigure figParentFigure;
        /// <summary>
        /// Only the second constructor and the setter assign this, and no method here reads it.
        /// </summary>
        private CFigure figTargetFigure;
        private bool blnIsSelected = false;
        #endregion

        #region Properties
        /// <summary>
        /// Read-only from outside; only InitObjectData and a successful INSERT in Save assign it.
        /// </summary>
        public int? ID
        {
            get { return this.intID; }
        }


        public CFigure TargetFigure
        {
            get { return this.figTargetFigure; }
            set { this.figTargetFigure = value; }
        }

        public CFigure ParentFigure
        {
            get { return this.figParentFigure; }
        }

        public bool IsSelected
        {
            get { return this.blnIsSelected; }
            set { this.blnIsSelected = value; }
        }
        #endregion

        #region Constructores
        public CConnectionMeasurement(CFigure figParentFigure, CPoint3DEx ptPoint1, CPoint3DEx ptPoint2)
        {
            this.ptPoint1 = ptPoint1;
            this.ptPoint2 = ptPoint2;
            this.figParentFigure = figParentFigure;
        }

        public CConnectionMeasurement(CFigure figParentFigure, CFigure figTargetFigure, CPoint3DEx ptPoint1, CPoint3DEx ptPoint2)
        {
            this.ptPoint1 = ptPoint1;
            this.ptPoint2 = ptPoint2;
            this.figParentFigure = figParentFigure;
            this.figTargetFigure = figTargetFigure;
        }

        /// <summary>
        /// The connection is assigned before InitObjectData because later Save and Load calls use
        /// it. If reading the row fails, the object is still created with whatever fields were set
        /// before the error.
        /// </summary>
        public CConnectionMeasurement(CFigure figParentFigure, SqlCeConnection cn, DataRow dr)
        {
            this.figParentFigure = figParentFigure;
            this.Connection = cn;
            
            this.InitObjectData(dr);
        }
        #endregion

        #region Functions
        /// <summary>
        /// Convert throws on DBNull or on unconvertible values. Fields read before the failing
        /// column keep their new values, and if "id" fails then intID stays null, so a later Save
        /// inserts a new row.
        /// </summary>
        private bool InitObjectData(DataRow dr)
        {
            try
            {
                this.intID = Convert.ToInt32(dr["id"]);

                this.ptPoint1.X = Convert.ToDouble(dr["point1_x"]);
                this.ptPoint1.Y = Convert.ToDouble(dr["point1_y"]);
                this.ptPoint1.Z = Convert.ToDouble(dr["point1_z"]);

                this.ptPoint2.X = Convert.ToDouble(dr["point2_x"]);
                this.ptPoint2.Y = Convert.ToDouble(dr["point2_y"]);
                this.ptPoint2.Z = Convert.ToDouble(dr["point2_z"]);

                // IsFocused is an inherited member, while selection is kept in the local field.
                this.IsFocused = Convert.ToBoolean(dr["is_focused"]);
                this.blnIsSelected = Convert.ToBoolean(dr["is_selected"]);

                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments objException = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objException);
                CException.ShowException(objException);
                return false;
            }
        }

        public override bool Save()
        {
            #region Parameters
            // A null intID gives the parameter a null value. Only the UPDATE statement refers to
            // @id, and the INSERT lets the table supply the key.
            SqlCeParameter param_id = new SqlCeParameter("@id", SqlDbType.Int) { Value = intID };
            SqlCeParameter param_id_figure = new SqlCeParameter("@id_figure", SqlDbType.Int) { Value = this.figParentFigure.ID };

            SqlCeParameter param_point1_x = new SqlCeParameter("@point1_x", SqlDbType.Float) { Value = this.ptPoint1.X };
            SqlCeParameter param_point1_y = new SqlCeParameter("@point1_y", SqlDbType.Float) { Value = this.ptPoint1.Y };
            SqlCeParameter param_point1_z = new SqlCeParameter("@point1_z", SqlDbType.Float) { Value = this.ptPoint1.Z };

            SqlCeParameter param_point2_x = new SqlCeParameter("@point2_x", SqlDbType.Float) { Value = this.ptPoint2.X };
            SqlCeParameter param_point2_y = new SqlCeParameter("@point2_y", SqlDbType.Float) { Value = this.ptPoint2.Y };
            SqlCeParameter param_point2_z = new SqlCeParameter("@point2_z", SqlDbType.Float) { Value = this.ptPoint2.Z };

            SqlCeParameter param_is_focused = new SqlCeParameter("@is_focused", SqlDbType.Bit) { Value = this.IsFocused };
            SqlCeParameter param_is_selected = new SqlCeParameter("@is_selected", SqlDbType.Bit) { Value = this.blnIsSelected };

            SqlCeCommand cmd = new SqlCeCommand("", this.Connection);
            cmd.Parameters.Add(param_id);
            cmd.Parameters.Add(param_id_figure);
            cmd.Parameters.Add(param_point1_x);
            cmd.Parameters.Add(param_point1_y);
            cmd.Parameters.Add(param_point1_z);
            cmd.Parameters.Add(param_point2_x);
            cmd.Parameters.Add(param_point2_y);
            cmd.Parameters.Add(param_point2_z);
            cmd.Parameters.Add(param_is_focused);
            cmd.Parameters.Add(param_is_selected);
            #endregion
            string sql = "";
            try
            {
                #region UPDATE
                // If the UPDATE matches no row, for example when intID is 5 but row 5 was deleted,
                // it returns 0 and control falls through to the INSERT. The object then gets a new
                // ID.
                if (intID != null)
                {
                    sql = "UPDATE connection_measurements SET ";
                    sql += "id_figure = @id_figure,";
                    sql += "point1_x = @point1_x,";
                    sql += "point1_y = @point1_y,";
                    sql += "point1_z = @point1_z,";
                    sql += "point2_x = @point2_x,";
                    sql += "point2_y = @point2_y,";
                    sql += "point2_z = @point2_z,";
                    sql += "is_focused = @is_focused,";
                    sql += "is_selected=@is_selected ";
                    sql += "WHERE id = @id";

                    cmd.CommandText = sql;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        return true;
                    }
                }
                #endregion
                #region INSERT
                // The same command and parameter set are reused and only the text changes, so both
                // statements bind from the values gathered above.
                sql = "INSERT connection_measurements(";
                sql += "id_figure, point1_x, point1_y, point1_z, point2_x, point2_y, point2_z, is_focused, is_selected) ";
                sql += "VALUES (";
                sql += "@id_figure, @point1_x, @point1_y, @point1_z, @point2_x, @point2_y, @point2_z, @is_focused, @is_selected)";

                cmd.CommandText = sql;
                if (cmd.ExecuteNonQuery() == 0)
                {
                    return false;
                }
                // Storing the value from GetIdentity makes the next Save take the UPDATE branch
                // for this row.
                this.intID = this.GetIdentity();
                return true;
                #endregion
            }
            catch (SqlCeException ex)
            {
                // Database errors and all other errors are handled the same way: trace, show,
                // return false.
                ErrorEventArguments objException = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objException);
                CException.ShowException(objException);
                return false;
            }
            catch (Exception ex)
            {
                ErrorEventArguments objException = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, objException);
                CException.ShowException(objException);
                return false;
            }
        }

        /// <summary>
        /// Returns false when InitObjectData fails, so the result shows whether
        /// loading worked.
        /// </summary>
        public bool Load(int intID)
        {
            SqlCeParameter param_id = new SqlCeParameter("@id", SqlDbType.Int) { Value = intID };
            // The id argument is concatenated into the query text. InitObjectData then replaces
            // the intID field with the row's own id.
            DataTable dts = this.GetDatabaseData("SELECT * FROM connection_measurements WHERE id = " + intID.ToString(), "connection_measurement");
            DataRow dr = this.GetFirstTableRow(dts);
            return this.InitObjectData(dr);
        }

        /// <summary>
        /// The point coordinates go to the line through CreateFigure. The measured, focused and
        /// selected flags come from this step, and the plane, way of measurement and device come
        /// from the parent figure.
        /// </summary>
        public CFigure ToFigure(CMeasurement objMeasurement)
        {
            CFigure fig = new CFigLine(objMeasurement);
            ((CFigLine)fig).CoordinatePlain = this.figParentFigure.CoordinatePlain;
            ((CFigLine)fig).WayOfMeasurement = this.figParentFigure.WayOfMeasurement;
            ((CFigLine)fig).MeasurementDeviceX = this.figParentFigure.MeasurementDeviceX;
            ((CFigLine)fig).IsMeasured = this.IsMeasured;
            ((CFigLine)fig).IsFocused = this.IsFocused;
            ((CFigLine)fig).IsSelected = this.IsSelected;
            
            ((CFigLine)fig).CreateFigure(this.ptPoint1, this.ptPoint2);
            // ParentFigure is set after CreateFigure, and it points the figure at the connection's
            // parent, not at objMeasurement.
            fig.ParentFigure = this.figParentFigure;
            // The 0.01 is added after CreateFigure, so a line created with length 25.0 reports
            // 25.01.
            fig.ObjectSize.Length = fig.ObjectSize.Length + 0.01;
            return fig;
        }

        /// <summary>
        /// Marks this object as step 1 and as the first and last step and line step, then adds it
        /// to a new CLine owned by the parent figure. Each call builds another line and sets these
        /// flags again on the same object.
        /// </summary>
        public CLine ToLine()
        {
            CLine line = new CLine(this.figParentFigure);
            this.StepNumber = 1;
            this.IsLastStep = true;
            this.IsFirstStep = true;
            this.IsFirstLineStep = true;
            this.IsLastLineStep = true;
            this.SetParentLine(line);
            line.Steps.Add(this);
            return line;
        }
        #endregion            
    }   
}
