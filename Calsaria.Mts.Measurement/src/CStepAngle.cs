/*
 * Holds one measured angle of a measurement step and moves it between three forms: a SQL Server
 * Compact row in step_angles, an XML element, and in-memory fields. Objects are built from a
 * DataRow, from an XmlNode or from a pair of directions. Save writes them back, updating the row
 * whose id matches ID and inserting a new row when there is no ID or nothing was updated. The
 * derived Angle combines five fields and is written by each save and XML export but never read
 * back. Static helpers pick angles out of a list by device and inclination direction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Clone gives a copy with no database identity and no parent, so one reading can be attached
    /// to another step and saved as a new row.
    /// </summary>
    public class CStepAngle : CDatabase, ICloneable
    {
        #region Properties
        /// <summary>
        /// Null until the object is loaded from a row or inserted by Save. Save uses it to choose
        /// between UPDATE and INSERT, and Clone resets it.
        /// </summary>
        private long? lngID;
        public long? ID
        {
            get { return lngID; }
            set { lngID = value; }
        }

        /// <summary>
        /// Replaced from ParentStep.ID at the start of every Save, so a value set through StepID
        /// does not survive saving; it becomes null when ParentStep is null.
        /// </summary>
        private int? intStepID;
        public int? StepID
        {
            get { return intStepID; }
            set { intStepID = value; }
        }

        /// <summary>
        /// Neither stored in the database nor written to XML. The constructors take it from the
        /// caller, and GetStepAngle walks from it up to the owning figure.
        /// </summary>
        private CStep stpParentStep;
        public CStep ParentStep
        {
            get { return stpParentStep; }
            set { stpParentStep = value; }
        }

        /// <summary>
        /// Persisted as a TinyInt and exported as a byte, so the enum values must fit in a byte.
        /// </summary>
        private enmMeasurementDirection deviceDirection;
        public enmMeasurementDirection DeviceDirection
        {
            get { return deviceDirection; }
            set { deviceDirection = value; }
        }

        /// <summary>
        /// Matched alongside DeviceDirection by the static lookups, and also reported as
        /// MeasuringDirection.
        /// </summary>
        private enmMeasurementDirection inclinationDirection;
        public enmMeasurementDirection InclinationDirection
        {
            get { return inclinationDirection; }
            set { inclinationDirection = value; }
        }

        /// <summary>
        /// Direction this angle is measured in, which is its inclination direction.
        /// </summary>
        public enmMeasurementDirection MeasuringDirection => InclinationDirection;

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
        /// ReferenceAngleX, Y, Z and D are saved and exported, but none of them enters Angle.
        /// </summary>
        private double dblReferenceAngleX;
        public double ReferenceAngleX
        {
            get { return dblReferenceAngleX; }
            set { dblReferenceAngleX = value; }
        }

        private double dblReferenceAngleY;
        public double ReferenceAngleY
        {
            get { return dblReferenceAngleY; }
            set { dblReferenceAngleY = value; }
        }

        private double dblReferenceAngleZ;
        public double ReferenceAngleZ
        {
            get { return dblReferenceAngleZ; }
            set { dblReferenceAngleZ = value; }
        }

        private double dblReferenceAngleD;
        public double ReferenceAngleD
        {
            get { return dblReferenceAngleD; }
            set { dblReferenceAngleD = value; }
        }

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

        /// <summary>
        /// Of the three delta values, only this one is subtracted in Angle; DeltaMeasuredAngle and
        /// DeltaReferenceAngle are only stored.
        /// </summary>
        private double dblDeltaRefAngle;
        public double DeltaRefAngle
        {
            get { return dblDeltaRefAngle; }
            set { dblDeltaRefAngle = value; }
        }

        private double dblDeltaMeasuredAngle;
        public double DeltaMeasuredAngle
        {
            get { return dblDeltaMeasuredAngle; }
            set { dblDeltaMeasuredAngle = value; }
        }

        private double dblDeltaReferenceAngle;
        public double DeltaReferenceAngle
        {
            get { return dblDeltaReferenceAngle; }
            set { dblDeltaReferenceAngle = value; }
        }

        /// <summary>
        /// Computed on every read, e.g. measured 1.50, reference 0.20, delta ref 0.05, line
        /// reversal 0.10, line average -0.30 gives 1.50 - 0.20 - 0.05 + 0.10 - 0.30 = 1.05.
        /// ReversalAngle and StepReversalAngle play no part.
        /// </summary>
        public double Angle
        {
            get
            {
                return dblMeasuredAngle - dblReferenceAngle - dblDeltaRefAngle + dblLineReversalAngle + dblLineAverageAngle;
            }
        }

        /// <summary>
        /// No column or XML element is written or read for Height, so it exists only in memory.
        /// </summary>
        private double dblHeight;
        public double Height
        {
            get { return dblHeight; }
            set { dblHeight = value; }
        }

        /// <summary>
        /// Also memory-only, yet it is added into Angle. Its effect reaches the database and XML
        /// only through the saved angle value.
        /// </summary>
        private double dblLineAverageAngle;
        public double LineAverageAngle
        {
            get { return dblLineAverageAngle; }
            set { dblLineAverageAngle = value; }
        }
        #endregion

        /// <summary>
        /// Connection is assigned before InitObjectData so the object can save itself later. If dr
        /// is null, every field keeps its default and ID stays null.
        /// </summary>
        public CStepAngle(CStep stpParentStep, DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn)
        {
            Connection = cn;
            this.InitObjectData(dr);
            this.stpParentStep = stpParentStep;
        }

        /// <summary>
        /// ID stays null, so the first Save of an object built this way inserts a new row.
        /// </summary>
        public CStepAngle(CStep stpParentStep, enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
        {
            this.stpParentStep = stpParentStep;
            this.deviceDirection = deviceDirection;
            this.inclinationDirection = inclinationDirection;
        }

        /// <summary>
        /// ReadXml throws if a required element is missing, so a bad node fails construction rather
        /// than producing a partial object.
        /// </summary>
        public CStepAngle(CStep stpParentStep, XmlNode xn)
        {
            this.stpParentStep = stpParentStep;
            this.ReadXml(xn);
        }

        /// <summary>
        /// Returns InitObjectData's result, which is false when the fetched row is null and leaves
        /// the fields as they were.
        /// </summary>
        public bool Load(Int64 lngID)
        {
            string strQuery;
            DataRow dr;

            strQuery = "SELECT * FROM step_angles WHERE id=" + lngID.ToString();

            dr = this.GetFirstTableRow(this.GetDatabaseData(strQuery, "step_angle"));
            return this.InitObjectData(dr);
        }

        public bool Save()
        {
            // Taking the key from the parent here keeps id_line_step in step with ParentStep even
            // if the parent was saved after this object was created.
            this.intStepID = this.stpParentStep?.ID;

            System.Data.SqlServerCe.SqlCeParameter cm1;
            System.Data.SqlServerCe.SqlCeParameter cm2;
            System.Data.SqlServerCe.SqlCeParameter cm3;
            System.Data.SqlServerCe.SqlCeParameter cm4;
            System.Data.SqlServerCe.SqlCeParameter cm5;
            System.Data.SqlServerCe.SqlCeParameter cm6;
            System.Data.SqlServerCe.SqlCeParameter cm7;
            System.Data.SqlServerCe.SqlCeParameter cm8;
            System.Data.SqlServerCe.SqlCeParameter cm9;
            System.Data.SqlServerCe.SqlCeParameter cm10;
            System.Data.SqlServerCe.SqlCeParameter cm11;
            System.Data.SqlServerCe.SqlCeParameter cm12;
            System.Data.SqlServerCe.SqlCeParameter cm13;
            System.Data.SqlServerCe.SqlCeParameter cm14;
            System.Data.SqlServerCe.SqlCeParameter cm15;
            System.Data.SqlServerCe.SqlCeParameter cm16;
            System.Data.SqlServerCe.SqlCeParameter cm17;
            string strQuery;

            // @id is attached to both the UPDATE and the INSERT command; the INSERT text does not
            // reference it.
            cm1 = new System.Data.SqlServerCe.SqlCeParameter("@id", SqlDbType.BigInt);
            cm1.Value = lngID;

            cm2 = new System.Data.SqlServerCe.SqlCeParameter("@id_line_step", SqlDbType.Int);
            cm2.Value = this.intStepID;

            // The enum is cast to byte to match the TinyInt column.
            cm3 = new System.Data.SqlServerCe.SqlCeParameter("@device_direction", SqlDbType.TinyInt);
            cm3.Value = (byte)this.deviceDirection;

            cm4 = new System.Data.SqlServerCe.SqlCeParameter("@inclination_direction", SqlDbType.TinyInt);
            cm4.Value = this.inclinationDirection;

            cm5 = new System.Data.SqlServerCe.SqlCeParameter("@measured_angle", SqlDbType.Float);
            cm5.Value = this.dblMeasuredAngle;

            cm6 = new System.Data.SqlServerCe.SqlCeParameter("@reference_angle", SqlDbType.Float);
            cm6.Value = this.dblReferenceAngle;

            cm7 = new System.Data.SqlServerCe.SqlCeParameter("@reference_angle_x", SqlDbType.Float);
            cm7.Value = this.dblReferenceAngleX;

            cm8 = new System.Data.SqlServerCe.SqlCeParameter("@reference_angle_y", SqlDbType.Float);
            cm8.Value = this.dblReferenceAngleY;

            cm9 = new System.Data.SqlServerCe.SqlCeParameter("@reference_angle_z", SqlDbType.Float);
            cm9.Value = this.dblReferenceAngleZ;

            cm10 = new System.Data.SqlServerCe.SqlCeParameter("@reference_angle_d", SqlDbType.Float);
            cm10.Value = this.dblReferenceAngleD;

            cm11 = new System.Data.SqlServerCe.SqlCeParameter("@reversal_angle", SqlDbType.Float);
            cm11.Value = this.dblReversalAngle;

            cm12 = new System.Data.SqlServerCe.SqlCeParameter("@step_reversal_angle", SqlDbType.Float);
            cm12.Value = this.dblStepReversalAngle;

            cm13 = new System.Data.SqlServerCe.SqlCeParameter("@line_reversal_angle", SqlDbType.Float);
            cm13.Value = this.dblLineReversalAngle;

            cm14 = new System.Data.SqlServerCe.SqlCeParameter("@delta_ref_angle", SqlDbType.Float);
            cm14.Value = this.dblDeltaRefAngle;

            cm15 = new System.Data.SqlServerCe.SqlCeParameter("@delta_measured_angle", SqlDbType.Float);
            cm15.Value = this.dblDeltaMeasuredAngle;

            cm16 = new System.Data.SqlServerCe.SqlCeParameter("@delta_reference_angle", SqlDbType.Float);
            cm16.Value = this.dblDeltaReferenceAngle;

            // Stores Angle as computed at this moment, including LineAverageAngle, which has no
            // column of its own.
            cm17 = new System.Data.SqlServerCe.SqlCeParameter("@angle", SqlDbType.Float);
            cm17.Value = this.Angle;

            strQuery = "UPDATE step_angles SET ";
            strQuery += "id_line_step=@id_line_step,";
            strQuery += "device_direction=@device_direction,";
            strQuery += "inclination_direction=@inclination_direction,";
            strQuery += "measured_angle=@measured_angle,";
            strQuery += "reference_angle=@reference_angle,";
            strQuery += "reference_angle_x=@reference_angle_x,";
            strQuery += "reference_angle_y=@reference_angle_y,";
            strQuery += "reference_angle_z=@reference_angle_z,";
            strQuery += "reference_angle_d=@reference_angle_d,";
            strQuery += "reversal_angle=@reversal_angle,";
            strQuery += "step_reversal_angle=@step_reversal_angle,";
            strQuery += "line_reversal_angle=@line_reversal_angle,";
            strQuery += "delta_ref_angle=@delta_ref_angle,";
            strQuery += "delta_measured_angle=@delta_measured_angle,";
            strQuery += "delta_reference_angle=@delta_reference_angle,";
            strQuery += "angle=@angle ";
            strQuery += "WHERE id = @id";

            try
            {
                // One command serves both statements; only CommandText changes before the INSERT,
                // and the parameter collection is reused as is.
                System.Data.SqlServerCe.SqlCeCommand cmCommand = new System.Data.SqlServerCe.SqlCeCommand(strQuery, this.Connection);
                cmCommand.Parameters.Add(cm1);
                cmCommand.Parameters.Add(cm2);
                cmCommand.Parameters.Add(cm3);
                cmCommand.Parameters.Add(cm4);
                cmCommand.Parameters.Add(cm5);
                cmCommand.Parameters.Add(cm6);
                cmCommand.Parameters.Add(cm7);
                cmCommand.Parameters.Add(cm8);
                cmCommand.Parameters.Add(cm9);
                cmCommand.Parameters.Add(cm10);
                cmCommand.Parameters.Add(cm11);
                cmCommand.Parameters.Add(cm12);
                cmCommand.Parameters.Add(cm13);
                cmCommand.Parameters.Add(cm14);
                cmCommand.Parameters.Add(cm15);
                cmCommand.Parameters.Add(cm16);
                cmCommand.Parameters.Add(cm17);

                // intResult stays 0 when ID is null, which sends a new object straight to the
                // INSERT branch. An UPDATE that matches no row, for example after the row was
                // deleted, also ends up there.
                int intResult = 0;
                if (this.ID != null)
                    intResult = cmCommand.ExecuteNonQuery();
                if (intResult == 0)
                {
                    strQuery = "INSERT step_angles ";
                    strQuery += "(id_line_step, ";
                    strQuery += "device_direction,";
                    strQuery += "inclination_direction,";
                    strQuery += "measured_angle,";
                    strQuery += "reference_angle,";
                    strQuery += "reference_angle_x,";
                    strQuery += "reference_angle_y,";
                    strQuery += "reference_angle_z,";
                    strQuery += "reference_angle_d,";
                    strQuery += "reversal_angle,";
                    strQuery += "step_reversal_angle,";
                    strQuery += "line_reversal_angle,";
                    strQuery += "delta_ref_angle,";
                    strQuery += "delta_measured_angle,";
                    strQuery += "delta_reference_angle,";
                    strQuery += "angle)";
                    strQuery += "VALUES";
                    strQuery += "(@id_line_step,";
                    strQuery += "@device_direction,";
                    strQuery += "@inclination_direction,";
                    strQuery += "@measured_angle,";
                    strQuery += "@reference_angle,";
                    strQuery += "@reference_angle_x,";
                    strQuery += "@reference_angle_y,";
                    strQuery += "@reference_angle_z,";
                    strQuery += "@reference_angle_d,";
                    strQuery += "@reversal_angle,";
                    strQuery += "@step_reversal_angle,";
                    strQuery += "@line_reversal_angle,";
                    strQuery += "@delta_ref_angle,";
                    strQuery += "@delta_measured_angle,";
                    strQuery += "@delta_reference_angle,";
                    strQuery += "@angle)";

                    cmCommand.CommandText = strQuery;
                    intResult = cmCommand.ExecuteNonQuery();
                    // The value from GetIdentity becomes ID, so the next Save takes the UPDATE
                    // path instead of inserting a duplicate.
                    this.lngID = (long)this.GetIdentity();
                }
                cmCommand.Dispose();
                cmCommand = null;

                return true;
            }
            catch (System.Data.SqlServerCe.SqlCeException exc)
            {
                // Both handlers trace and display the exception and then return false rather than
                // rethrowing, so callers learn of a failed save only from the result.
                ErrorEventArguments objErrArgs = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objErrArgs);
                CException.ShowException(objErrArgs);
                return false;
            }
            catch (Exception exc)
            {
                ErrorEventArguments objErrArgs = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), exc);
                CTrace.TraceException(this, objErrArgs);
                CException.ShowException(objErrArgs);
                return false;
            }
        }

        /// <summary>
        /// Copies the table columns into the fields, with no notion of a parent. The angle column
        /// is not read back because Angle is always recomputed.
        /// </summary>
        private bool InitObjectData(DataRow dr)
        {
            if (dr == null)
                return false;

            // Convert throws on a DBNull in any of these columns, so every column read here must
            // hold a value.
            this.lngID = Convert.ToInt64(dr["id"]);
            this.intStepID = Convert.ToInt32(dr["id_line_step"]);
            this.deviceDirection = (enmMeasurementDirection)Convert.ToByte(dr["device_direction"]);
            this.inclinationDirection = (enmMeasurementDirection)Convert.ToByte(dr["inclination_direction"]);
            this.dblMeasuredAngle = Convert.ToDouble(dr["measured_angle"]);
            this.dblReferenceAngle = Convert.ToDouble(dr["reference_angle"]);
            this.dblReferenceAngleX = Convert.ToDouble(dr["reference_angle_x"]);
            this.dblReferenceAngleY = Convert.ToDouble(dr["reference_angle_y"]);
            this.dblReferenceAngleZ = Convert.ToDouble(dr["reference_angle_z"]);
            this.dblReferenceAngleD = Convert.ToDouble(dr["reference_angle_d"]);
            this.dblReversalAngle = Convert.ToDouble(dr["reversal_angle"]);
            this.dblStepReversalAngle = Convert.ToDouble(dr["step_reversal_angle"]);
            this.dblLineReversalAngle = Convert.ToDouble(dr["line_reversal_angle"]);
            this.dblDeltaRefAngle = Convert.ToDouble(dr["delta_ref_angle"]);
            this.dblDeltaMeasuredAngle = Convert.ToDouble(dr["delta_measured_angle"]);
            this.dblDeltaReferenceAngle = Convert.ToDouble(dr["delta_reference_angle"]);
            return true;
        }

        #region IClonable member

        /// <summary>
        /// Writes one step_angle element with the identifiers as attributes and every stored value
        /// as a child element. Doubles go through XmlConvert so the text does not depend on the
        /// current culture.
        /// </summary>
        public override void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("step_angle");
            // id and id_line_step are written as 0 when null. ReadXml reads neither, so after a
            // round trip ID and StepID are null and the next Save inserts.
            xw.WriteAttributeString("id", this.ID == null ? "0" : ID.ToString());
            xw.WriteAttributeString("id_line_step", this.StepID == null ? "0" : XmlConvert.ToString(this.StepID.Value));
            xw.WriteElementString("device_direction", XmlConvert.ToString((byte)this.deviceDirection));
            xw.WriteElementString("inclination_direction", XmlConvert.ToString((byte)this.inclinationDirection));
            xw.WriteElementString("measured_angle", XmlConvert.ToString(this.dblMeasuredAngle));
            xw.WriteElementString("reference_angle", XmlConvert.ToString(this.dblReferenceAngle));
            xw.WriteElementString("reference_angle_x", XmlConvert.ToString(this.dblReferenceAngleX));
            xw.WriteElementString("reference_angle_y", XmlConvert.ToString(this.dblReferenceAngleY));
            xw.WriteElementString("reference_angle_z", XmlConvert.ToString(this.dblReferenceAngleZ));
            xw.WriteElementString("reference_angle_d", XmlConvert.ToString(this.dblReferenceAngleD));
            xw.WriteElementString("reversal_angle", XmlConvert.ToString(this.dblReversalAngle));
            xw.WriteElementString("step_reversal_angle", XmlConvert.ToString(this.dblStepReversalAngle));
            xw.WriteElementString("line_reversal_angle", XmlConvert.ToString(this.dblLineReversalAngle));
            xw.WriteElementString("delta_ref_angle", XmlConvert.ToString(this.dblDeltaRefAngle));
            xw.WriteElementString("delta_measured_angle", XmlConvert.ToString(this.dblDeltaMeasuredAngle));
            xw.WriteElementString("delta_reference_angle", XmlConvert.ToString(this.dblDeltaReferenceAngle));
            // Exported for readers of the XML only; ReadXml ignores it because Angle is derived.
            xw.WriteElementString("angle", XmlConvert.ToString(this.Angle));
            xw.WriteEndElement();
        }

        /// <summary>
        /// device_direction, inclination_direction, measured_angle, reference_angle and the three
        /// reversal and delta-ref elements are required. A missing or empty one makes the indexer
        /// or FirstChild null and throws.
        /// </summary>
        public void ReadXml(XmlNode xn)
        {
            this.deviceDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["device_direction"].FirstChild.Value);
            this.inclinationDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["inclination_direction"].FirstChild.Value);
            this.dblMeasuredAngle = XmlConvert.ToDouble(xn["measured_angle"].FirstChild.Value);
            this.dblReferenceAngle = XmlConvert.ToDouble(xn["reference_angle"].FirstChild.Value);
            // These six elements are optional; when an element is absent the field is set to 0
            // rather than keeping its previous value.
            this.dblReferenceAngleX = xn["reference_angle_x"] != null ? XmlConvert.ToDouble(xn["reference_angle_x"].FirstChild.Value) : 0;
            this.dblReferenceAngleY = xn["reference_angle_y"] != null ? XmlConvert.ToDouble(xn["reference_angle_y"].FirstChild.Value) : 0;
            this.dblReferenceAngleZ = xn["reference_angle_z"] != null ? XmlConvert.ToDouble(xn["reference_angle_z"].FirstChild.Value) : 0;
            this.dblReferenceAngleD = xn["reference_angle_d"] != null ? XmlConvert.ToDouble(xn["reference_angle_d"].FirstChild.Value) : 0;
            this.dblReversalAngle = XmlConvert.ToDouble(xn["reversal_angle"].FirstChild.Value);
            this.dblStepReversalAngle = XmlConvert.ToDouble(xn["step_reversal_angle"].FirstChild.Value);
            this.dblLineReversalAngle = XmlConvert.ToDouble(xn["line_reversal_angle"].FirstChild.Value);
            this.dblDeltaRefAngle = XmlConvert.ToDouble(xn["delta_ref_angle"].FirstChild.Value);
            this.dblDeltaMeasuredAngle = xn["delta_measured_angle"] != null ? XmlConvert.ToDouble(xn["delta_measured_angle"].FirstChild.Value) : 0;
            this.dblDeltaReferenceAngle = xn["delta_reference_angle"] != null ? XmlConvert.ToDouble(xn["delta_reference_angle"].FirstChild.Value) : 0;
        }

        /// <summary>
        /// MemberwiseClone copies every field of this class; only the parent reference and ID are
        /// then cleared. Saving the copy inserts a row with a null id_line_step unless a new
        /// ParentStep is attached first.
        /// </summary>
        public object Clone()
        {
            CStepAngle clone = (CStepAngle)this.MemberwiseClone();
            clone.ID = null;
            clone.ParentStep = null;
            return clone;
        }
        #endregion

        #region Static Properties
        /// <summary>
        /// Returns the first angle whose device and inclination directions match once each is
        /// passed through Abs(). Passing MultiDirection as the inclination accepts any inclination,
        /// and a null list gives null.
        /// </summary>
        public static CStepAngle GetStepAngle(List<CStepAngle> lstStepAngles, enmMeasurementDirection deviceDirection, enmMeasurementDirection inclinationDirection)
        {
            CStepAngle saResult;

            if (lstStepAngles == null)
                return null;
            // For example, asking for PosX with PosZ also matches an entry whose directions have
            // the same Abs() values, and the first such entry in list order wins.
            saResult = lstStepAngles.FirstOrDefault(sa => sa.DeviceDirection.Abs() == deviceDirection.Abs() && (sa.inclinationDirection.Abs() == inclinationDirection.Abs() || inclinationDirection == enmMeasurementDirection.MultiDirection));
            // The fallback runs only when the strict search failed on a non-empty list. It reads
            // the figure through the first element's ParentStep and ParentLine, so those
            // references must be set.
            if (saResult == null && lstStepAngles.Count > 0)
            {
                // The fallback is enabled when the figure itself uses a global reference, or when
                // it is a child figure whose parent figure does.
                if (lstStepAngles.First().ParentStep.ParentLine.ParentFigure.IsChildFigure && lstStepAngles.First().ParentStep.ParentLine.ParentFigure.ParentFigure.UseGlobalReference ||
                    lstStepAngles.First().ParentStep.ParentLine.ParentFigure.UseGlobalReference)
                {
                    // This pass drops the device direction and matches on inclination alone, so
                    // any device direction is accepted when a global reference applies.
                    saResult = lstStepAngles.FirstOrDefault(sa => sa.inclinationDirection.Abs() == inclinationDirection.Abs() || inclinationDirection == enmMeasurementDirection.MultiDirection);
                }
            }
            return saResult;
        }

        /// <summary>
        /// Unlike GetStepAngle, this compares DeviceDirection exactly and ignores inclination. A
        /// null list gives an empty list, never null.
        /// </summary>
        public static List<CStepAngle> GetStepAngles(List<CStepAngle> lstStepAngles, enmMeasurementDirection measurementDirection)
        {
            if (lstStepAngles == null)
                return new List<CStepAngle>();
            return lstStepAngles.FindAll(sa => sa.DeviceDirection == measurementDirection);
        }

        /// <summary>
        /// StepAngleXZ, XY, YZ, YX and DZ only fix the direction pair and inherit every matching
        /// and fallback rule of GetStepAngle.
        /// </summary>
        public static CStepAngle StepAngleXZ(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngle(lstStepAngles, enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
        }

        public static CStepAngle StepAngleXY(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngle(lstStepAngles, enmMeasurementDirection.PosX, enmMeasurementDirection.PosY);
        }

        public static CStepAngle StepAngleYZ(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngle(lstStepAngles, enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
        }

        public static CStepAngle StepAngleYX(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngle(lstStepAngles, enmMeasurementDirection.PosY, enmMeasurementDirection.PosX);
        }

        public static CStepAngle StepAngleDZ(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngle(lstStepAngles, enmMeasurementDirection.PosDiagonal, enmMeasurementDirection.PosZ);
        }

        /// <summary>
        /// StepAnglesX, Y, Z, D and C fix the device direction for GetStepAngles, so each returns a
        /// new list, possibly empty.
        /// </summary>
        public static List<CStepAngle> StepAnglesX(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngles(lstStepAngles, enmMeasurementDirection.PosX);
        }

        public static List<CStepAngle> StepAnglesY(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngles(lstStepAngles, enmMeasurementDirection.PosY);
        }

        public static List<CStepAngle> StepAnglesZ(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngles(lstStepAngles, enmMeasurementDirection.PosZ);
        }

        public static List<CStepAngle> StepAnglesD(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngles(lstStepAngles, enmMeasurementDirection.PosDiagonal);
        }

        public static List<CStepAngle> StepAnglesC(List<CStepAngle> lstStepAngles)
        {
            return GetStepAngles(lstStepAngles, enmMeasurementDirection.Center);
        }

        /// <summary>
        /// Requires exact equality of both directions with the step's own, with no Abs() and no
        /// fallback. Unlike the other overload it has no null check, so lstStepAngles and stp must
        /// not be null.
        /// </summary>
        public static List<CStepAngle> GetStepAngles(List<CStepAngle> lstStepAngles, CStep stp)
        {
            return lstStepAngles.FindAll(sa=> sa.deviceDirection == stp.DeviceDirection && sa.InclinationDirection == stp.InclinationDirection);
        }
        #endregion

    }
}
