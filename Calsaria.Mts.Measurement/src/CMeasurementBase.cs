/*
 * Represents one measurement base from the measurement_bases table: its type, its display name and
 * its dimensions, which are handled as meters when formatted for display. A static cache lets
 * repeated loads by id or by dimensions skip the query. Loading checks the cache first and then
 * the database. A found DataRow is copied into the fields by InitObjectData, which also adds the
 * instance to the cache. A cache hit is instead copied from the cached instance. Save inserts a
 * base only when Exists finds no match. Instances can also be written to and restored from XML,
 * and some base types get their step limits recalculated on restore.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Class for global handling of base data.
    /// When creating a new base the base gets an id when saving it in the mts database.
    /// </summary>
    public class CMeasurementBase : CDatabase, ICloneable
    {
        #region class variables

        // list for caching bases from db to avoid db call each time the base is loaded
        private static HashSet<CMeasurementBase> DatabaseCache = new HashSet<CMeasurementBase>();
        /// <summary>
        /// Stays null until the base is loaded from a row, the cache or XML, or until Save inserts
        /// it or finds a matching row. WriteXml casts it to int, so it must be set before writing.
        /// </summary>
        protected int? intID;
        /// <summary>
        /// Stored as a byte in both the database and XML, so the enum values must fit in a byte.
        /// </summary>
        protected enmMeasurementBaseType measurementBaseType;
        /// <summary>
        /// This flag and the three IsSelected flags are only held in memory. No SQL parameter or
        /// XML element carries them.
        /// </summary>
        protected bool blnSelected;
        /// <summary>
        /// Holds the stored text, which may contain placeholders such as [%txt_measurement_base%].
        /// After loading from a DataRow it holds the translated text instead.
        /// </summary>
        protected string strName = "";
        protected decimal decLength;
        protected decimal decWidth;
        protected decimal decContactAreaWidth;
        protected decimal decContactAreaLength;
        /// <summary>
        /// Min and max step lengths give the range shown by MinMaxStepString. Their mean is
        /// MidStepLength.
        /// </summary>
        protected decimal decMinStepLength;
        protected decimal decMaxStepLength;
        protected bool blnIsSelectedX;
        protected bool blnIsSelectedY;
        protected bool blnIsSelectedD;
        protected byte bytSortOrder;

        #endregion

        #region constructors / destructors / init procedures

        /// <summary>
        /// Leaves every field at its default and ID null. MeasurementBasesGet uses such an instance
        /// only for its database access.
        /// </summary>
        public CMeasurementBase()
        {
        }

        /// <summary>
        /// A constructor cannot report the bool from Load. If no base with this id is found, the
        /// object keeps its defaults and ID stays null.
        /// </summary>
        public CMeasurementBase(int intID)
        {
            Load(intID);
        }

        /// <summary>
        /// The row must hold all the columns InitObjectData reads. On a conversion error the
        /// exception is traced and shown, and the object is left partly filled.
        /// </summary>
        public CMeasurementBase(DataRow dr)
        {
            InitObjectData(dr);
        }

        /// <summary>
        /// Constructor is called when restoring a base from xml.
        /// </summary>
        /// <param name="xn"></param>
        public CMeasurementBase(System.Xml.XmlNode xn)
        {
            // A null node leaves the object empty. A node with a missing child element throws out
            // of the constructor, because ReadXml catches nothing.
            ReadXml(xn);
        }

        /// <summary>
        /// Fills the object from a cached or stored base whose type and six dimensions all match
        /// exactly. If none matches, the fields keep their defaults.
        /// </summary>
        public CMeasurementBase(enmMeasurementBaseType measurementBaseType, decimal decLength, decimal decMinStepLength, decimal decMaxStepLength, decimal decWidth, decimal decContactAreaLength, decimal decContactAreaWidth)
        {
            Load(measurementBaseType, decLength, decMinStepLength, decMaxStepLength, decWidth, decContactAreaLength, decContactAreaWidth);
        }

        #region Load

        /// <summary>
        /// Cache first. Only a cache miss queries the database, and a successful query adds this
        /// instance to the cache for later loads by id.
        /// </summary>
        public bool Load(int intID)
        {
            if (LoadFromCache(intID))
            {
                return true;
            }
            else
            {
                // The query method has no catch of its own. A database exception therefore
                // propagates out of Load, while a failed connection just gives null.
                DataRow drMeasurementBase = MeasurementBaseGetDB(intID);
                // A null row, meaning not found or no connection, makes InitObjectData return
                // false.
                return InitObjectData(drMeasurementBase);
            }
        }

        public bool Load(enmMeasurementBaseType measurementBaseType, decimal decLength, decimal decMinStepLength, decimal decMaxStepLength, decimal decWidth, decimal decContactAreaLength, decimal decContactAreaWidth)
        {
            // A cache hit needs exact decimal equality on all seven values. The name and the id do
            // not take part in the match.
            CMeasurementBase cachedMeasurementBase = DatabaseCache.FirstOrDefault(cache => (cache.MeasurementBaseType == measurementBaseType &&
                                                                                             cache.Length == decLength &&
                                                                                             cache.MinStepLength == decMinStepLength &&
                                                                                             cache.MaxStepLength == decMaxStepLength &&
                                                                                             cache.Width == decWidth &&
                                                                                             cache.ContactAreaLength == decContactAreaLength &&
                                                                                             cache.ContactAreaWidth == decContactAreaWidth));
            if (cachedMeasurementBase != null)
            {
                // Copies the cached values into this instance. This path neither adds to the cache
                // nor touches the database.
                return InitObjectData(cachedMeasurementBase);
            }
            else
            {
                // Uses the same seven values as SQL parameters. The query method handles its own
                // errors and returns null on failure.
                DataRow dr = MeasurementBaseGetDB(measurementBaseType, decLength, decMinStepLength, decMaxStepLength, decWidth, decContactAreaLength, decContactAreaWidth);
                return InitObjectData(dr);
            }
        }

        /// <summary>
        /// Converts the columns of one row into the fields and registers this instance in the
        /// static cache. It returns false for a null row or any conversion error. Sort order and
        /// the selection flags are not read from the row.
        /// </summary>
        private bool InitObjectData(DataRow dr)
        {
            if (dr == null)
            {
                return false;
            }

            try
            {
                intID = Convert.ToInt32(dr["id"]);
                // The column is converted to a byte before the enum cast, matching the TinyInt
                // parameter used on insert.
                measurementBaseType = (enmMeasurementBaseType)Convert.ToByte(dr["base_type"]);
                // Each placeholder is replaced by its translated text. Only the in-memory name
                // changes, and the stored row keeps the placeholder.
                strName = Convert.ToString(dr["name"]).Replace("[%txt_measurement_base%]", Translation.txt_measurement_base_calsaria).Replace("[%txt_flex_base%]", Translation.txt_measurement_base_flex_calsaria).Replace("[%txt_measurement_base_three_points%]", Translation.txt_measurement_base_three_points);
                decLength = Convert.ToDecimal(dr["length"]);
                decWidth = Convert.ToDecimal(dr["width"]);
                decContactAreaLength = Convert.ToDecimal(dr["contact_area_length"]);
                decContactAreaWidth = Convert.ToDecimal(dr["contact_area_width"]);
                decMinStepLength = Convert.ToDecimal(dr["min_step_length"]);
                decMaxStepLength = Convert.ToDecimal(dr["max_step_length"]);

                // Adding only happens after every conversion succeeded, so a row that fails midway
                // never reaches the cache.
                AddToCache(this);
                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return false;
            }
        }

        /// <summary>
        /// Copies id, type, name and the six dimensions through the properties. Sort order and
        /// selection flags keep their current values, and the cache is not changed.
        /// </summary>
        private bool InitObjectData(CMeasurementBase mbCached)
        {
            if (mbCached == null)
            {
                return false;
            }

            ID = mbCached.ID;
            MeasurementBaseType = mbCached.MeasurementBaseType;
            Name = mbCached.Name;
            Length = mbCached.Length;
            MinStepLength = mbCached.MinStepLength;
            MaxStepLength = mbCached.MaxStepLength;
            Width = mbCached.Width;
            ContactAreaLength = mbCached.ContactAreaLength;
            ContactAreaWidth = mbCached.ContactAreaWidth;

            return true;
        }

        /// <summary>
        /// Adds the instance only if no cached entry has the same id and the same seven type and
        /// dimension values. The name is not compared, so a renamed base with unchanged values is
        /// not added again.
        /// </summary>
        private void AddToCache(CMeasurementBase mb)
        {
            CMeasurementBase cachedMeasurementBase = DatabaseCache.FirstOrDefault(cache => (cache.ID == mb.ID &&
                                                                                            cache.MeasurementBaseType == mb.MeasurementBaseType &&
                                                                                            cache.Length == mb.Length &&
                                                                                            cache.MinStepLength == mb.MinStepLength &&
                                                                                            cache.MaxStepLength == mb.MaxStepLength &&
                                                                                            cache.Width == mb.Width &&
                                                                                            cache.ContactAreaLength == mb.ContactAreaLength &&
                                                                                            cache.ContactAreaWidth == mb.ContactAreaWidth));
            if (cachedMeasurementBase == null)
            {
                // The instance itself is stored, not a copy. Later changes to its properties are
                // therefore visible to every cache lookup.
                DatabaseCache.Add(mb);
            }
        }

        /// <summary>
        /// Takes the first cached base with this id. Without one, InitObjectData receives null and
        /// returns false, which sends Load on to the database.
        /// </summary>
        private bool LoadFromCache(int intID)
        {
            CMeasurementBase cachedMeasurementBase = DatabaseCache.FirstOrDefault(mb => (mb.ID == intID));
            return InitObjectData(cachedMeasurementBase);
        }
        #endregion

        /// <summary>
        /// Builds the parameters from the current field values.
        /// </summary>
        private List<System.Data.SqlServerCe.SqlCeParameter> GetSqlCeParameters()
        {
            return GetSqlCeParameters(measurementBaseType, decLength, decMinStepLength, decMaxStepLength, decWidth, decContactAreaLength, decContactAreaWidth);
        }

        /// <summary>
        /// The seven arguments hide the fields of the same names. The name and sort-order
        /// parameters still come from this instance's strName and bytSortOrder, so every call sends
        /// nine parameters, whichever query uses them.
        /// </summary>
        private List<System.Data.SqlServerCe.SqlCeParameter> GetSqlCeParameters(enmMeasurementBaseType measurementBaseType, decimal decLength, decimal decMinStepLength, decimal decMaxStepLength, decimal decWidth, decimal decContactAreaLength, decimal decContactAreaWidth)
        {
            System.Data.SqlServerCe.SqlCeParameter prmMeasurementBaseType = new System.Data.SqlServerCe.SqlCeParameter("@base_type", SqlDbType.TinyInt);
            prmMeasurementBaseType.Value = (byte)measurementBaseType;

            System.Data.SqlServerCe.SqlCeParameter prmName = new System.Data.SqlServerCe.SqlCeParameter("@name", SqlDbType.NVarChar, 50);
            prmName.Value = strName; // leave name value unchanged to save the placeholder text [%txt_measurement_base%]

            System.Data.SqlServerCe.SqlCeParameter prmLength = new System.Data.SqlServerCe.SqlCeParameter("@length", SqlDbType.Decimal);
            prmLength.Value = decLength;

            System.Data.SqlServerCe.SqlCeParameter prmMinStepLength = new System.Data.SqlServerCe.SqlCeParameter("@min_step_length", SqlDbType.Decimal);
            prmMinStepLength.Value = decMinStepLength;

            System.Data.SqlServerCe.SqlCeParameter prmMaxStepLength = new System.Data.SqlServerCe.SqlCeParameter("@max_step_length", SqlDbType.Decimal);
            prmMaxStepLength.Value = decMaxStepLength;

            System.Data.SqlServerCe.SqlCeParameter prmWidth = new System.Data.SqlServerCe.SqlCeParameter("@width", SqlDbType.Decimal);
            prmWidth.Value = decWidth;

            System.Data.SqlServerCe.SqlCeParameter prmContactAreaLength = new System.Data.SqlServerCe.SqlCeParameter("@contact_area_length", SqlDbType.Decimal);
            prmContactAreaLength.Value = decContactAreaLength;

            System.Data.SqlServerCe.SqlCeParameter prmContactAreaWidth = new System.Data.SqlServerCe.SqlCeParameter("@contact_area_width", SqlDbType.Decimal);
            prmContactAreaWidth.Value = decContactAreaWidth;

            System.Data.SqlServerCe.SqlCeParameter prmSortOrder = new System.Data.SqlServerCe.SqlCeParameter("@sort_order", SqlDbType.TinyInt);
            prmSortOrder.Value = bytSortOrder;

            // Queries that mention fewer placeholders, such as Exists, still receive all nine
            // parameters.
            return new List<System.Data.SqlServerCe.SqlCeParameter> { prmMeasurementBaseType, prmName, prmLength, prmMinStepLength, prmMaxStepLength, prmWidth, prmContactAreaLength, prmContactAreaWidth, prmSortOrder };
        }
        #endregion
        #region public static methods

        /// <summary>
        /// Loads all bases of a given measurementBaseType from db. 
        /// If no measurementbasetype is given, all bases are loaded.
        /// </summary>
        /// <param name="measurementBaseType"></param>
        /// <returns></returns>
        public static List<CMeasurementBase> MeasurementBasesGet(enmMeasurementBaseType? measurementBaseType = null)
        {
            try
            {
                // The trace start is matched by TraceEndMethod in the finally block, on both
                // success and failure.
                CTrace.TraceStartMethod(measurementBaseType);
                // This instance serves only as the object that owns the database access. It is
                // disposed once the rows have been read.
                CMeasurementBase mb = new CMeasurementBase();
                List<CMeasurementBase> lstMeasurementBases = new List<CMeasurementBase>();

                // If the connection cannot be opened, the query returns null, reading Rows throws,
                // and the catch below returns null instead of a list.
                foreach (DataRow dr in mb.MeasurementBaseGetDB((byte?)measurementBaseType).Rows)
                {
                    // Each row becomes a new instance through the DataRow constructor, so every
                    // listed base also lands in the static cache.
                    lstMeasurementBases.Add(new CMeasurementBase(dr));
                }

                // This line is skipped when an exception occurs, because Dispose is not in the
                // finally block.
                mb.Dispose();
                return lstMeasurementBases;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(null, ea);
                CException.ShowException(ea);
                // Callers get null on any failure and an empty list when there are no matching
                // rows.
                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion
        #region private methods

        #region Get from database

        /// <summary>
        /// Performs query to get measurement base from database and return result row. If nothing found, null is returned.
        /// </summary>
        /// <param name="intID"></param>
        /// <returns></returns>
        private DataRow MeasurementBaseGetDB(int intID)
        {
            try
            {
                if (!OpenConnection())
                {
                    return null;
                }

                // The id is an int, so concatenating it cannot add anything else to the SQL.
                string strSql = "SELECT * FROM measurement_bases WHERE id =" + intID;
                // The finally block closes the connection even when this query throws. The
                // exception itself is not caught here.
                DataTable dt = GetDatabaseData(strSql, "measurement_bases");
                return GetFirstTableRow(dt);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Performs query to get all measurement bases of the input type from database and returns them, ordered by sort_order.
        /// </summary>
        /// <param name="bytMeasurementBaseType"></param>
        /// <returns></returns>
        private DataTable MeasurementBaseGetDB(byte? bytMeasurementBaseType)
        {
            try
            {
                if (!OpenConnection())
                {
                    return null;
                }

                // With a type of 2 the query reads SELECT * FROM measurement_bases WHERE base_type
                // = 2 ORDER BY sort_order. With null there is neither a WHERE nor an ORDER BY, so
                // every base comes back in database order.
                string strSql = "SELECT * FROM measurement_bases " +
                                (bytMeasurementBaseType != null ? "WHERE base_type = " + bytMeasurementBaseType + " ORDER BY sort_order" : "");

                return GetDatabaseData(strSql, "measurement_bases");
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Performs query to get a measurement base of the input type and dimensions from database and returns it.
        /// </summary>
        private DataRow MeasurementBaseGetDB(enmMeasurementBaseType measurementBaseType, decimal decLength, decimal decMinStepLength, decimal decMaxStepLength, decimal decWidth, decimal decContactAreaLength, decimal decContactAreaWidth)
        {
            // The connection is opened before the try, so a failed open returns at once without
            // reaching the CloseConnection in the finally block.
            if (!OpenConnection())
            {
                return null;
            }

            try
            {
                // All values go in as parameters rather than being concatenated into the SQL,
                // because they are decimals and an enum.
                List<System.Data.SqlServerCe.SqlCeParameter> lstParameters = GetSqlCeParameters(measurementBaseType, decLength, decMinStepLength, decMaxStepLength, decWidth, decContactAreaLength, decContactAreaWidth);
                string strSql = "SELECT * FROM measurement_bases WHERE ";
                strSql += "base_type = @base_type AND ";
                strSql += "length = @length AND ";
                strSql += "min_step_length = @min_step_length AND ";
                strSql += "max_step_length = @max_step_length AND ";
                strSql += "width = @width AND ";
                strSql += "contact_area_length = @contact_area_length AND ";
                strSql += "contact_area_width = @contact_area_width";
                DataTable dt = GetDatabaseData(strSql, lstParameters, "measurement_base");
                if (dt == null)
                {
                    return null;
                }

                // Only the first matching row is used, even when several rows share these
                // dimensions.
                return GetFirstTableRow(dt, true);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                // Errors are traced and shown here, and the caller sees the same null as for a
                // missing row.
                return null;
            }
            finally
            {
                CloseConnection();
            }
        }
        #endregion

        /// <summary>
        /// Returns a formatted string for min-max-step to add to baseDescription.
        /// </summary>
        /// <returns></returns>
        private string GetMinMaxStepString()
        {
            // The unit and format come from CMeasurement static settings. The display follows the
            // current unit setting, while the stored values stay in meters.
            Support.Units.LengthUnit lengthUnit = CMeasurement.LengthUnit;
            Support.Units.UnitFormatSettings lengthFormat = CMeasurement.LengthUnitFormat;

            string strMinLength = lengthUnit.FromMeters((double)decMinStepLength).ToString(lengthFormat.FormatString);
            string strMaxLength = lengthUnit.FromMeters((double)decMaxStepLength).ToString(lengthFormat.FormatString);

            // Both ends share one unit postfix, separated by three dots, for example 150...195
            // followed by the unit's postfix.
            return strMinLength + "..." + strMaxLength + " " + lengthUnit.GetPostfix();
        }
        #endregion
        #region public methods

        /// <summary>
        /// Checks if a matching measurement base exists in database.
        /// </summary>
        /// <returns></returns>
        public bool Exists()
        {
            // The match uses only type, length, width and the two contact-area sizes, so step
            // lengths and name are ignored. The two step parameters are still sent, and the query
            // does not use them.
            try
            {
                List<System.Data.SqlServerCe.SqlCeParameter> lstParameters = GetSqlCeParameters();
                string strSql = "SELECT COUNT(*) FROM measurement_bases WHERE ";
                strSql += "base_type = @base_type AND ";
                strSql += "length = @length AND ";
                strSql += "width = @width AND ";
                strSql += "contact_area_length = @contact_area_length AND ";
                strSql += "contact_area_width = @contact_area_width";
                int? intRows = GetScalarInt(strSql, lstParameters);

                // A null scalar makes this cast throw, and the catch then returns false as if no
                // match existed.
                return ((int)intRows > 0);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return false;
            }
        }

        /// <summary>
        /// Returns true after inserting a new base, or when a matching base already exists and an
        /// id is known or can be read. It returns false if the connection cannot be opened, the
        /// insert fails or an exception occurs. An existing row is never updated.
        /// </summary>
        public bool Save()
        {
            if (!OpenConnection())
            {
                return false;
            }

            try
            {
                // Exists runs while the connection opened above is still open. Only a new base
                // that has no match is inserted. When a match already exists and intID is still
                // null, the id of the matching row is read into intID.
                if (!Exists())
                {
                    // The insert stores the raw strName and bytSortOrder alongside the seven type
                    // and dimension values.
                    List<System.Data.SqlServerCe.SqlCeParameter> lstParameters = GetSqlCeParameters();
                    string strSql = "INSERT measurement_bases (";
                    strSql += "base_type,";
                    strSql += "name,";
                    strSql += "length,";
                    strSql += "min_step_length,";
                    strSql += "max_step_length,";
                    strSql += "width,";
                    strSql += "contact_area_length,";
                    strSql += "contact_area_width,";
                    strSql += "sort_order)";
                    strSql += "VALUES (";
                    strSql += "@base_type,";
                    strSql += "@name,";
                    strSql += "@length,";
                    strSql += "@min_step_length,";
                    strSql += "@max_step_length,";
                    strSql += "@width,";
                    strSql += "@contact_area_length,";
                    strSql += "@contact_area_width,";
                    strSql += "@sort_order)";
                    // The identity is read right after the insert, while the same connection is
                    // still open.
                    if (ExecuteNonQuery(strSql, lstParameters))
                    {
                        // The cast assumes GetIdentity returns a non-null value after a successful
                        // insert.
                        intID = (int)GetIdentity();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (intID == null)
                {
                    string strSqlId = "SELECT id FROM measurement_bases WHERE ";
                    strSqlId += "base_type = @base_type AND ";
                    strSqlId += "length = @length AND ";
                    strSqlId += "width = @width AND ";
                    strSqlId += "contact_area_length = @contact_area_length AND ";
                    strSqlId += "contact_area_width = @contact_area_width";
                    // Uses the same five match columns as Exists. If several rows match, the
                    // scalar query decides which id is returned.
                    intID = GetScalarInt(strSqlId, GetSqlCeParameters());
                }
                // Also false when the lookup returns null, so true always means the base has an
                // id.
                return intID != null;
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy: the clone shares objFigures with the original, and
        /// the clone is not added to the cache.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
        #region overridden methods

        /// <summary>
        /// Writes the id as an attribute and the other values as child elements, in the layout that
        /// ReadXml expects. The raw name is written, so any untranslated placeholder is kept.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter xw)
        {
            xw.WriteStartElement("measurement_base");
            // Throws InvalidOperationException when intID is null, so only loaded or saved bases
            // can be written.
            xw.WriteAttributeString("id", System.Xml.XmlConvert.ToString((int)intID));
            xw.WriteElementString("base_type", System.Xml.XmlConvert.ToString((byte)measurementBaseType));
            xw.WriteElementString("name", strName);
            xw.WriteElementString("length", System.Xml.XmlConvert.ToString(decLength));
            xw.WriteElementString("min_step_length", System.Xml.XmlConvert.ToString(decMinStepLength));
            xw.WriteElementString("max_step_length", System.Xml.XmlConvert.ToString(decMaxStepLength));
            xw.WriteElementString("width", System.Xml.XmlConvert.ToString(decWidth));
            xw.WriteElementString("contact_area_length", System.Xml.XmlConvert.ToString(decContactAreaLength));
            xw.WriteElementString("contact_area_width", System.Xml.XmlConvert.ToString(decContactAreaWidth));
            xw.WriteElementString("sort_order", "0");
            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the layout written by WriteXml. Each element is taken by name, and a missing one
        /// throws NullReferenceException. The base is not added to the cache.
        /// </summary>
        private void ReadXml(System.Xml.XmlNode xn)
        {
            if (xn == null)
            {
                return;
            }
            // Attributes is null for nodes other than elements, so the node must be the
            // measurement_base element itself.
            intID = System.Xml.XmlConvert.ToInt32(xn.Attributes["id"].InnerText);
            measurementBaseType = (enmMeasurementBaseType)System.Xml.XmlConvert.ToByte(xn["base_type"].InnerText);
            // The name is kept as written, without the placeholder translation that InitObjectData
            // applies.
            strName = xn["name"].InnerText;
            decLength = System.Xml.XmlConvert.ToDecimal(xn["length"].InnerText);
            decWidth = System.Xml.XmlConvert.ToDecimal(xn["width"].InnerText);
            decContactAreaLength = System.Xml.XmlConvert.ToDecimal(xn["contact_area_length"].InnerText);
            decContactAreaWidth = System.Xml.XmlConvert.ToDecimal(xn["contact_area_width"].InnerText);
            bytSortOrder = System.Xml.XmlConvert.ToByte(xn["sort_order"].InnerText);

            // recalculate the min and max step length for these base types
            if ((measurementBaseType == enmMeasurementBaseType.Calsaria) || (measurementBaseType == enmMeasurementBaseType.ScrewOnBase))
            {
                // Example in meters: length 0.2 and contact area length 0.03 give 0.2 + 0.01 −
                // 0.06 = 0.15 as the minimum step.
                decMinStepLength = decLength + 10m / 1000 - 2 * decContactAreaLength;
                // With the same length of 0.2 the maximum step is 0.2 − 0.005 = 0.195. The stored
                // min and max elements are ignored for these two types.
                decMaxStepLength = decLength - 5m / 1000;
            }
            else
            {
                // Every other type uses the step lengths stored in the XML unchanged.
                decMinStepLength = System.Xml.XmlConvert.ToDecimal(xn["min_step_length"].InnerText);
                decMaxStepLength = System.Xml.XmlConvert.ToDecimal(xn["max_step_length"].InnerText);
            }
        }

        #endregion
        #region properties

        /// <summary>
        /// Returns the id of this set. Can be set manually.
        /// </summary>
        public int? ID
        {
            get { return intID; }
            set { intID = value; }
        }

        public enmMeasurementBaseType MeasurementBaseType
        {
            get { return measurementBaseType; }
            set { measurementBaseType = value; }
        }

        public bool Selected
        {
            get { return blnSelected; }
            set { blnSelected = value; }
        }

        public string Name
        {
            get { return strName; }
            set { strName = value; }
        }

        public decimal Length
        {
            get { return decLength; }
            set { decLength = value; }
        }

        public decimal Width
        {
            get { return decWidth; }
            set { decWidth = value; }
        }
        
        public decimal ContactAreaLength
        {
            get { return decContactAreaLength; }
            set { decContactAreaLength = value; }
        }

        public decimal ContactAreaWidth
        {
            get { return decContactAreaWidth; }
            set { decContactAreaWidth = value; }
        }

        public decimal MinStepLength
        {
            get { return decMinStepLength; }
            set { decMinStepLength = value; }
        }

        public decimal MaxStepLength
        {
            get { return decMaxStepLength; }
            set { decMaxStepLength = value; }
        }

        public decimal MidStepLength
        {
            // The mean of the step limits. With min 0.15 and max 0.195 it is 0.1725.
            get { return (decMaxStepLength + decMinStepLength) / 2; }
        }

        /// <summary>
        /// Formats the length like GetMinMaxStepString does, converting from meters to the current
        /// display unit.
        /// </summary>
        public string LengthString
        {
            get
            {
                Support.Units.LengthUnit lengthUnit = CMeasurement.LengthUnit;
                Support.Units.UnitFormatSettings lengthFormat = CMeasurement.LengthUnitFormat;
                return lengthUnit.FromMeters((double)decLength).ToString(lengthFormat.FormatString) + " " + lengthUnit.GetPostfix();
            }
        }

        public string MinMaxStepString
        {
            get { return GetMinMaxStepString(); }
        }

        public bool IsSelectedX
        {
            get { return blnIsSelectedX; }
            set { blnIsSelectedX = value; }
        }

        public bool IsSelectedY
        {
            get { return blnIsSelectedY; }
            set { blnIsSelectedY = value; }
        }

        public bool IsSelectedD
        {
            get { return blnIsSelectedD; }
            set { blnIsSelectedD = value; }
        }

        public byte SortOrder
        {
            get { return bytSortOrder; }
            set { bytSortOrder = value; }
        }
        #endregion
        #region collections

        /// <summary>
        /// Nothing in this class fills this list. Clones made by Clone refer to the same list
        /// instance as the original.
        /// </summary>
        protected ListEx<CFigure> objFigures = new ListEx<CFigure>();

        #endregion
    }
}
