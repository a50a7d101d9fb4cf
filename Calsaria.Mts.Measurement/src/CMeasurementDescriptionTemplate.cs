/*
 * Holds one measurement description template: 39 text fields plus a nullable ID. It moves that
 * data between a SQL Server Compact table, XML and a CMeasurement. The constructors fill the
 * object from a database ID (through Load), a DataRow, an XmlNode or a measurement, and only the
 * ID and DataRow routes set the ID. Save inserts when the ID is null, after a count query turns
 * away an exact duplicate, and updates the row with that ID otherwise. A successful insert keeps
 * the new identity, so later saves update the same row. GetAllMeasurementDescriptionTemplates
 * returns one object for each table row.
 */
using Calsaria.Mts.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Xml;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Class to store the measurement description template data in the database.
    /// </summary>
    public class CMeasurementDescriptionTemplate : CDatabase
    {
        // Private members
        private int? intID;
        /// <summary>
        /// Every string field starts as an empty string, not null. An object that was never filled
        /// therefore writes empty elements to XML and empty strings as parameter values.
        /// InitObjectData also treats an empty string as "not set" when it fills the split
        /// temperature and humidity fields.
        /// </summary>
        private string strName = "";
        private string strCompany = "";
        private string strCustomer = "";
        private string strOrderNumber = "";
        private string strMachineType = "";
        private string strDimension = "";
        private string strMaterial = "";
        private string strCondition = "";
        private string strCostCentre = "";
        private string strInstallationSite = "";
        private string strCertificateNumber = "";
        private string strHumidity = "";
        private string strHumidityBegin = "";
        private string strHumidityEnd = "";
        private string strTemperatureBegin = "";
        private string strTemperatureEnd = "";
        private string strTemperatureTopBegin = "";
        private string strTemperatureTopEnd = "";
        private string strTemperatureBottomBegin = "";
        private string strTemperatureBottomEnd = "";
        private string strDescription = "";
        private string strA1Label = "";
        private string strA2Label = "";
        private string strA3Label = "";
        private string strA4Label = "";
        private string strA5Label = "";
        private string strA6Label = "";
        private string strA7Label = "";
        private string strA8Label = "";
        private string strA9Label = "";
        private string strA1 = "";
        private string strA2 = "";
        private string strA3 = "";
        private string strA4 = "";
        private string strA5 = "";
        private string strA6 = "";
        private string strA7 = "";
        private string strA8 = "";
        private string strA9 = "";

        // Public properties 
        public int? ID { get { return intID; } set { intID = value; } }
        /// <summary>
        /// Each property stores and returns its field as given, with no trimming, validation or
        /// length check. The only length information in this class is the parameter sizes declared
        /// in MeasurementDescriptionTemplateAddDB.
        /// </summary>
        public string Name { get { return strName; } set { strName = value; } }
        public string Company { get { return strCompany; } set { strCompany = value; } }
        public string Customer { get { return strCustomer; } set { strCustomer = value; } }
        public string OrderNumber { get { return strOrderNumber; } set { strOrderNumber = value; } }
        public string MachineType { get { return strMachineType; } set { strMachineType = value; } }
        public string Dimension { get { return strDimension; } set { strDimension = value; } }
        public string Material { get { return strMaterial; } set { strMaterial = value; } }
        public string Condition { get { return strCondition; } set { strCondition = value; } }
        public string CostCentre { get { return strCostCentre; } set { strCostCentre = value; } }
        public string InstallationSite { get { return strInstallationSite; } set { strInstallationSite = value; } }
        public string CertificateNumber { get { return strCertificateNumber; } set { strCertificateNumber = value; } }
        public string Humidity { get { return strHumidity; } set { strHumidity = value; } }
        public string HumidityBegin { get { return strHumidityBegin; } set { strHumidityBegin = value; } }
        public string HumidityEnd { get { return strHumidityEnd; } set { strHumidityEnd = value; } }
        public string TemperatureBegin { get { return strTemperatureBegin; } set { strTemperatureBegin = value; } }
        public string TemperatureEnd { get { return strTemperatureEnd; } set { strTemperatureEnd = value; } }
        public string TemperatureTopBegin { get { return strTemperatureTopBegin; } set { strTemperatureTopBegin = value; } }
        public string TemperatureTopEnd { get { return strTemperatureTopEnd; } set { strTemperatureTopEnd = value; } }
        public string TemperatureBottomBegin { get { return strTemperatureBottomBegin; } set { strTemperatureBottomBegin = value; } }
        public string TemperatureBottomEnd { get { return strTemperatureBottomEnd; } set { strTemperatureBottomEnd = value; } }
        public string Description { get { return strDescription; } set { strDescription = value; } }
        public string A1Label { get { return strA1Label; } set { strA1Label = value; } }
        public string A2Label { get { return strA2Label; } set { strA2Label = value; } }
        public string A3Label { get { return strA3Label; } set { strA3Label = value; } }
        public string A4Label { get { return strA4Label; } set { strA4Label = value; } }
        public string A5Label { get { return strA5Label; } set { strA5Label = value; } }
        public string A6Label { get { return strA6Label; } set { strA6Label = value; } }
        public string A7Label { get { return strA7Label; } set { strA7Label = value; } }
        public string A8Label { get { return strA8Label; } set { strA8Label = value; } }
        public string A9Label { get { return strA9Label; } set { strA9Label = value; } }
        public string A1 { get { return strA1; } set { strA1 = value; } }
        public string A2 { get { return strA2; } set { strA2 = value; } }
        public string A3 { get { return strA3; } set { strA3 = value; } }
        public string A4 { get { return strA4; } set { strA4 = value; } }
        public string A5 { get { return strA5; } set { strA5 = value; } }
        public string A6 { get { return strA6; } set { strA6 = value; } }
        public string A7 { get { return strA7; } set { strA7 = value; } }
        public string A8 { get { return strA8; } set { strA8 = value; } }
        public string A9 { get { return strA9; } set { strA9 = value; } }
        
        /// <summary>
        /// Default contructor
        /// </summary>
        public CMeasurementDescriptionTemplate()
        {
        }

        /// <summary>
        /// Load constructor
        /// </summary>
        /// <param name="intID">ID of the measurement description template.</param>
        public CMeasurementDescriptionTemplate(int intID)
        {
            // The Boolean from Load is discarded, so a failed load gives the caller no signal. If
            // the row is missing or conversion fails partway, the object keeps its defaults or the
            // fields that were set before the failure.
            Load(intID);
        }

        /// <summary>
        /// Constructor creates a template object from a data row.
        /// If the data row is null the template data keeps its default values.
        /// </summary>
        /// <param name="dr">DataRow containing the template data to initialize the object with. </param>
        public CMeasurementDescriptionTemplate(DataRow dr)
        {
            // InitObjectData returns false on a null row without touching any field, so the object
            // stays at its defaults with a null ID.
            InitObjectData(dr);
        }

        /// <summary>
        /// Create a object from an xml node.
        /// </summary>
        /// <param name="xn">XmlNode, input xml node.</param>
        public CMeasurementDescriptionTemplate(XmlNode xn)
        {
            // ReadXml never reads the id attribute, so the ID stays null and a later Save takes
            // the insert path with its duplicate check.
            ReadXml(xn);
        }

        /// <summary>
        /// Create a template from the description data of a measurement.
        /// </summary>
        /// <param name="objMeasurement">Measurement to take the description data from.</param>
        public CMeasurementDescriptionTemplate(CMeasurement objMeasurement)
        {
            // The ID is not copied from the measurement, so the new template has a null ID and
            // Save would insert it as a new row.
            CreateTemplateFromMeasurement(objMeasurement);
        }

        /// <summary>
        /// Load with an ID
        /// </summary>
        /// <param name="intID">ID of the measurement descriptiontemplate.</param>
        /// <returns>Boolean true on success.</returns>
        public bool Load(int? intID)
        {
            // A null ID makes MeasurementDescriptionTemplateGetDB return null before any query,
            // and InitObjectData then returns false, so Load(null) reports failure and changes
            // nothing.
            DataRow dr = MeasurementDescriptionTemplateGetDB(intID);
            return InitObjectData(dr);
        }

        /// <summary>
        ///  Trace the start of the method and save the object.
        /// </summary>
        /// <returns>True if succesfull.</returns>
        public bool Save()
        {
            // The finally block writes the end trace even when the add or update throws, so start
            // and end traces stay paired.
            try
            {
                CTrace.TraceStartMethod();
                // Whether this inserts or updates is decided inside by the current ID: null means
                // insert, any value means update of that row.
                return MeasurementDescriptionTemplateAddDB();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }

        }

        /// <summary>
        /// Delete the template specified by intID from the measurement_description_templates table.
        /// </summary>
        /// <param name="intID">Int which specifies the template to delete. </param>
        /// <returns>True if successful, false if a error occurred. </returns>
        public bool Delete(int? intID)
        {
            // The ID to delete comes from the argument, not from this object's own ID, and this
            // object's fields, including its ID, are left as they were after the row is removed.
            try
            {
                CTrace.TraceStartMethod(intID);
                // A null argument returns false inside the callee before any connection is opened.
                return MeasurementDescriptionTemplateDelDB(intID);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary> 
        /// Gets all available templates.
        /// </summary>
        /// <returns>DataTable with all templates.</returns>
        public DataTable GetAllTemplates( )
        {
            // Unlike the other database methods, this one writes no trace entries; the finally
            // block still calls CloseConnection on every exit, including the early null return.
            try
            {
                // Connect to the database
                if (OpenConnection() == false)
                    return null;

                // Fill a data table with all templates
                String strSQL = "SELECT * FROM measurement_description_templates";
                // The second argument names the DataTable that is returned; the query has no
                // filter and no ORDER BY, so row order is whatever the database gives.
                DataTable dt = GetDatabaseData(strSQL, "measurement_description_templates");

                // A null result means the connection could not be opened, and the static list
                // builder turns that into an empty list.
                return dt;
            }
            finally
            {
                // CloseConnection runs even when OpenConnection returned false, because the early
                // return still passes through the finally block.
                CloseConnection();
            }
        }

        /// <summary>
        /// Copy the description data of a measurement into this template.
        /// </summary>
        /// <param name="objMeasurement">Measurement to take the description data from.</param>
        private void CreateTemplateFromMeasurement(CMeasurement objMeasurement)
        {
            // The measurement's values are assigned as they are, with no empty-value fallback like
            // the one in InitObjectData. A null measurement throws NullReferenceException on this
            // first line, before any field is changed.
            strName = objMeasurement.Name;
            strCompany = objMeasurement.Company;
            strCustomer = objMeasurement.Customer;
            strOrderNumber = objMeasurement.OrderNumber;
            strMachineType = objMeasurement.MachineType;
            strDimension = objMeasurement.Dimension;
            strMaterial = objMeasurement.Material;
            strCondition = objMeasurement.Condition;
            strCostCentre = objMeasurement.CostCentre;
            strInstallationSite = objMeasurement.InstallationSite;
            strCertificateNumber = objMeasurement.CertificateNumber;
            strHumidity = objMeasurement.Humidity;
            strHumidityBegin = objMeasurement.HumidityBegin;
            strHumidityEnd = objMeasurement.HumidityEnd;
            strTemperatureBegin = objMeasurement.TemperatureBegin;
            strTemperatureEnd = objMeasurement.TemperatureEnd;
            strTemperatureTopBegin = objMeasurement.TemperatureTopBegin;
            strTemperatureTopEnd = objMeasurement.TemperatureTopEnd;
            strTemperatureBottomBegin = objMeasurement.TemperatureBottomBegin;
            strTemperatureBottomEnd = objMeasurement.TemperatureBottomEnd;
            strDescription = objMeasurement.Description;
            strA1Label = objMeasurement.A1Label;
            strA2Label = objMeasurement.A2Label;
            strA3Label = objMeasurement.A3Label;
            strA4Label = objMeasurement.A4Label;
            strA5Label = objMeasurement.A5Label;
            strA6Label = objMeasurement.A6Label;
            strA7Label = objMeasurement.A7Label;
            strA8Label = objMeasurement.A8Label;
            strA9Label = objMeasurement.A9Label;
            strA1 = objMeasurement.A1;
            strA2 = objMeasurement.A2;
            strA3 = objMeasurement.A3;
            strA4 = objMeasurement.A4;
            strA5 = objMeasurement.A5;
            strA6 = objMeasurement.A6;
            strA7 = objMeasurement.A7;
            strA8 = objMeasurement.A8;
            strA9 = objMeasurement.A9;
        }

        /// <summary>
        /// Intialize the instance variables of the CMeasurementDescriptionTemplate class with the 
        /// data from a given data row. If the data row is null the values of the instance
        /// variabels stay unchanged.
        /// </summary>
        /// <param name="dr">DataRow containing the template. </param>
        /// <returns>True if successful false if a error occurred. </returns>
        private bool InitObjectData(DataRow dr)
        {
            // Check input
            if (dr == null)
                return false;

            // Any exception from a missing column or a failed conversion is caught below and
            // turned into false. Fields assigned before the failing line keep their new values.
            try
            {
                // Trace start of this method 
                CTrace.TraceStartMethod(dr);

                // Fill instance variables
                intID = Convert.ToInt32(dr["id"]);
                // Convert.ToString turns a database NULL (DBNull) into an empty string, so NULL
                // columns look the same as empty text. The fallback block below relies on that.
                // The id column, in contrast, goes through Convert.ToInt32, which throws on DBNull
                // and makes the method return false.
                strName = Convert.ToString(dr["name"]);
                strCompany = Convert.ToString(dr["company"]);
                strCustomer = Convert.ToString(dr["customer"]);
                strOrderNumber = Convert.ToString(dr["order_number"]);
                strMachineType = Convert.ToString(dr["machine_type"]);
                strDimension = Convert.ToString(dr["dimension"]);
                strMaterial = Convert.ToString(dr["material"]);
                strCondition = Convert.ToString(dr["condition"]);
                strCostCentre = Convert.ToString(dr["cost_centre"]);
                strInstallationSite = Convert.ToString(dr["installation_site"]);
                strCertificateNumber = Convert.ToString(dr["certificate_number"]);
                strTemperatureBegin = Convert.ToString(dr["temperature_begin"]);
                strTemperatureEnd = Convert.ToString(dr["temperature_end"]);
                strTemperatureTopBegin = Convert.ToString(dr["temperature_top_begin"]);
                strTemperatureTopEnd = Convert.ToString(dr["temperature_top_end"]);
                strTemperatureBottomBegin = Convert.ToString(dr["temperature_bottom_begin"]);
                strTemperatureBottomEnd = Convert.ToString(dr["temperature_bottom_end"]);
                strHumidity = Convert.ToString(dr["humidity"]);
                strHumidityBegin = Convert.ToString(dr["humidity_begin"]);
                strHumidityEnd = Convert.ToString(dr["humidity_end"]);
                strDescription = Convert.ToString(dr["description"]);
                strA1Label = Convert.ToString(dr["a1_label"]);
                strA2Label = Convert.ToString(dr["a2_label"]);
                strA3Label = Convert.ToString(dr["a3_label"]);
                strA4Label = Convert.ToString(dr["a4_label"]);
                strA5Label = Convert.ToString(dr["a5_label"]);
                strA6Label = Convert.ToString(dr["a6_label"]);
                strA7Label = Convert.ToString(dr["a7_label"]);
                strA8Label = Convert.ToString(dr["a8_label"]);
                strA9Label = Convert.ToString(dr["a9_label"]);
                strA1 = Convert.ToString(dr["a1"]);
                strA2 = Convert.ToString(dr["a2"]);
                strA3 = Convert.ToString(dr["a3"]);
                strA4 = Convert.ToString(dr["a4"]);
                strA5 = Convert.ToString(dr["a5"]);
                strA6 = Convert.ToString(dr["a6"]);
                strA7 = Convert.ToString(dr["a7"]);
                strA8 = Convert.ToString(dr["a8"]);
                strA9 = Convert.ToString(dr["a9"]);

                // Initialize new temperature fields when they are empty
                if (strTemperatureTopBegin == "")
                    strTemperatureTopBegin = strTemperatureBegin;
                // The split top/bottom temperatures are taken from the single begin/end values
                // when the row has them empty. For example, temperature_begin "20.5" with an empty
                // temperature_bottom_begin gives TemperatureBottomBegin "20.5". Because these
                // lines come after every field is read, the copies use the values from this row.
                if (strTemperatureBottomBegin == "")
                    strTemperatureBottomBegin = strTemperatureBegin;
                if (strTemperatureTopEnd == "")
                    strTemperatureTopEnd = strTemperatureEnd;
                if (strTemperatureBottomEnd == "")
                    strTemperatureBottomEnd = strTemperatureEnd;

                // Initialize new humidity fields when they are empty
                if (strHumidityBegin == "")
                    strHumidityBegin = strHumidity;
                // Same fallback for humidity: with humidity "45" and empty humidity_begin and
                // humidity_end, both become "45". A row where humidity itself is empty leaves all
                // three empty.
                if (strHumidityEnd == "")
                    strHumidityEnd = strHumidity;
                
                // Return 
                return true;
            }
            catch (Exception exc)
            {
                // Trace
                ErrorEventArguments errorEvArgs = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), exc);
                // The exception is passed to the trace together with the current method, then
                // swallowed. Callers see only the false result.
                CTrace.TraceException(this, errorEvArgs);

                // Return
                return false;
            }
            finally
            {
                // Trace end of the method
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Get a template from the database.
        /// </summary>
        /// <param name="intID">ID of the template to get</param>
        /// <returns>DataRow with the template.</returns>
        private DataRow MeasurementDescriptionTemplateGetDB(int? intID)
        {
            // The null check sits inside the try, so a null ID still goes through the finally
            // block: CloseConnection and the end trace run even though no connection was opened.
            try
            {
                // Trace start of the method 
                CTrace.TraceStartMethod(intID);

                // Check input
                if (intID == null)
                    return null;

                // Connect to the database
                if (OpenConnection() == false)
                    return null;

                // Create parameters
                SqlCeParameter parID = new SqlCeParameter("@id", SqlDbType.Int) { Value = intID };

                // Create the SQL Query 
                String strSQL = "SELECT * FROM measurement_description_templates WHERE id = @id";

                // Execute the query 
                DataTable dt = GetDatabaseData(strSQL, new List<SqlCeParameter>() { parID }, "measurement_discription_template");
                // Only the first row of the result is used. The query filters on id, so at most
                // one row matches when id is unique in the table.
                return GetFirstTableRow(dt);
            }
            finally
            {
                // Close connection
                CloseConnection();

                // Trace end of the method 
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Add a new or update an existing teimplate in the database. 
        /// </summary>
        /// <returns>True if successful.</returns>
        private bool MeasurementDescriptionTemplateAddDB()
        {
            // Connect to the database
            if (OpenConnection() == false)
                return false;

            // Create parameters
            SqlCeParameter parID = new SqlCeParameter("@id", SqlDbType.Int) { Value = intID };
            // Declared parameter sizes are: name 50; company, customer and installation site 100;
            // order number, material, condition and cost centre 20; machine type 80; dimension 30;
            // certificate 50; every temperature and humidity field 8; description 512; labels 15;
            // A1–A3 10, A4–A6 30 and A7–A9 50.
            SqlCeParameter parName = new SqlCeParameter("@name", SqlDbType.NVarChar, 50) { Value = strName };
            SqlCeParameter parCompany = new SqlCeParameter("@company", SqlDbType.NVarChar, 100) { Value = strCompany };
            SqlCeParameter parCustomer = new SqlCeParameter("@customer", SqlDbType.NVarChar, 100) { Value = strCustomer };
            SqlCeParameter parOrderNumber = new SqlCeParameter("@order_number", SqlDbType.NVarChar, 20) { Value = strOrderNumber };
            SqlCeParameter parMachineType = new SqlCeParameter("@machine_type", SqlDbType.NVarChar, 80) { Value = strMachineType };
            SqlCeParameter parDimension = new SqlCeParameter("@dimension", SqlDbType.NVarChar, 30) { Value = strDimension };
            SqlCeParameter parMaterial = new SqlCeParameter("@material", SqlDbType.NVarChar, 20) { Value = strMaterial };
            SqlCeParameter parCondition = new SqlCeParameter("@condition", SqlDbType.NVarChar, 20) { Value = strCondition };
            SqlCeParameter parCostCentre = new SqlCeParameter("@cost_centre", SqlDbType.NVarChar, 20) { Value = strCostCentre };
            SqlCeParameter parInstallationSite = new SqlCeParameter("@installation_site", SqlDbType.NVarChar, 100) { Value = strInstallationSite };
            SqlCeParameter parCertificateNumber = new SqlCeParameter("@certificate_number", SqlDbType.NVarChar, 50) { Value = strCertificateNumber };
            SqlCeParameter parTemperatureBegin = new SqlCeParameter("@temperature_begin", SqlDbType.NVarChar, 8) { Value = strTemperatureBegin };
            SqlCeParameter parTemperatureEnd = new SqlCeParameter("@temperature_end", SqlDbType.NVarChar, 8) { Value = strTemperatureEnd };
            SqlCeParameter parTemperatureTopBegin = new SqlCeParameter("@temperature_top_begin", SqlDbType.NVarChar, 8) { Value = strTemperatureTopBegin };
            SqlCeParameter parTemperatureTopEnd = new SqlCeParameter("@temperature_top_end", SqlDbType.NVarChar, 8) { Value = strTemperatureTopEnd };
            SqlCeParameter parTemperatureBottomBegin = new SqlCeParameter("@temperature_bottom_begin", SqlDbType.NVarChar, 8) { Value = strTemperatureBottomBegin };
            SqlCeParameter parTemperatureBottomEnd = new SqlCeParameter("@temperature_bottom_end", SqlDbType.NVarChar, 8) { Value = strTemperatureBottomEnd };
            SqlCeParameter parHumidity = new SqlCeParameter("@humidity", SqlDbType.NVarChar, 8) { Value = strHumidity };
            SqlCeParameter parHumidityBegin = new SqlCeParameter("@humidity_begin", SqlDbType.NVarChar, 8) { Value = strHumidityBegin };
            SqlCeParameter parHumidityEnd = new SqlCeParameter("@humidity_end", SqlDbType.NVarChar, 8) { Value = strHumidityEnd };
            SqlCeParameter parDescription = new SqlCeParameter("@description", SqlDbType.NVarChar, 512) { Value = strDescription };
            SqlCeParameter parA1Label = new SqlCeParameter("@a1_label", SqlDbType.NVarChar, 15) { Value = strA1Label };
            SqlCeParameter parA2Label = new SqlCeParameter("@a2_label", SqlDbType.NVarChar, 15) { Value = strA2Label };
            SqlCeParameter parA3Label = new SqlCeParameter("@a3_label", SqlDbType.NVarChar, 15) { Value = strA3Label };
            SqlCeParameter parA4Label = new SqlCeParameter("@a4_label", SqlDbType.NVarChar, 15) { Value = strA4Label };
            SqlCeParameter parA5Label = new SqlCeParameter("@a5_label", SqlDbType.NVarChar, 15) { Value = strA5Label };
            SqlCeParameter parA6Label = new SqlCeParameter("@a6_label", SqlDbType.NVarChar, 15) { Value = strA6Label };
            SqlCeParameter parA7Label = new SqlCeParameter("@a7_label", SqlDbType.NVarChar, 15) { Value = strA7Label };
            SqlCeParameter parA8Label = new SqlCeParameter("@a8_label", SqlDbType.NVarChar, 15) { Value = strA8Label };
            SqlCeParameter parA9Label = new SqlCeParameter("@a9_label", SqlDbType.NVarChar, 15) { Value = strA9Label };
            SqlCeParameter parA1 = new SqlCeParameter("@a1", SqlDbType.NVarChar, 10) { Value = strA1 };
            SqlCeParameter parA2 = new SqlCeParameter("@a2", SqlDbType.NVarChar, 10) { Value = strA2 };
            SqlCeParameter parA3 = new SqlCeParameter("@a3", SqlDbType.NVarChar, 10) { Value = strA3 };
            SqlCeParameter parA4 = new SqlCeParameter("@a4", SqlDbType.NVarChar, 30) { Value = strA4 };
            SqlCeParameter parA5 = new SqlCeParameter("@a5", SqlDbType.NVarChar, 30) { Value = strA5 };
            SqlCeParameter parA6 = new SqlCeParameter("@a6", SqlDbType.NVarChar, 30) { Value = strA6 };
            SqlCeParameter parA7 = new SqlCeParameter("@a7", SqlDbType.NVarChar, 50) { Value = strA7 };
            SqlCeParameter parA8 = new SqlCeParameter("@a8", SqlDbType.NVarChar, 50) { Value = strA8 };
            SqlCeParameter parA9 = new SqlCeParameter("@a9", SqlDbType.NVarChar, 50) { Value = strA9 };

            // Create list with parameters
            List<SqlCeParameter> lstParameters = new List<SqlCeParameter>() { parID, parName, parCompany,
                parCustomer, parOrderNumber, parMachineType, parDimension, parMaterial, parCondition, parCostCentre,
                parInstallationSite, parCertificateNumber, parTemperatureBegin,
                parTemperatureEnd, parTemperatureTopBegin, parTemperatureTopEnd,
                parTemperatureBottomBegin, parTemperatureBottomEnd, parHumidity, parHumidityBegin, 
                parHumidityEnd, parDescription};
            // The one parameter list serves the duplicate count, the insert and the update. The
            // first two statements do not reference @id, but the list still carries it, with this
            // object's null ID on the insert path.
            lstParameters.AddRange(new List<SqlCeParameter>() { parA1Label, parA2Label, parA3Label, parA4Label, parA5Label, parA6Label,
                parA7Label, parA8Label, parA9Label});
            // After these two AddRange calls the list holds 40 parameters: the ID plus the 39 text
            // fields, each added once.
            lstParameters.AddRange(new List<SqlCeParameter>() { parA1, parA2, parA3, parA4, parA5, parA6, parA7,
                parA8, parA9 });

            // Add a new or update
            if (intID == null)
            {
                // Check for existing templates with the same data 
                String strSQL = "SELECT COUNT(*) FROM measurement_description_templates WHERE ";
                // The duplicate test compares all 39 text columns for equality, so one differing
                // field, even only in the A9 value, lets the insert go ahead. The ID is not part
                // of the test.
                strSQL += "name=@name AND ";
                strSQL += "company=@company AND ";
                strSQL += "customer=@customer AND ";
                strSQL += "order_number=@order_number AND ";
                strSQL += "machine_type=@machine_type AND ";
                strSQL += "dimension= @dimension AND ";
                strSQL += "material= @material AND ";
                strSQL += "condition= @condition AND ";
                strSQL += "cost_centre= @cost_centre AND ";
                strSQL += "installation_site= @installation_site AND ";
                strSQL += "certificate_number= @certificate_number AND ";
                strSQL += "humidity= @humidity AND ";
                strSQL += "humidity_begin= @humidity_begin AND ";
                strSQL += "humidity_end= @humidity_end AND ";
                strSQL += "temperature_begin=@temperature_begin AND ";
                strSQL += "temperature_end=@temperature_end AND ";
                strSQL += "temperature_top_begin=@temperature_top_begin AND ";
                strSQL += "temperature_top_end=@temperature_top_end AND ";
                strSQL += "temperature_bottom_begin=@temperature_bottom_begin AND ";
                strSQL += "temperature_bottom_end=@temperature_bottom_end AND ";
                strSQL += "description=@description AND ";
                strSQL += "a1_label=@a1_label AND ";
                strSQL += "a2_label=@a2_label AND ";
                strSQL += "a3_label=@a3_label AND ";
                strSQL += "a4_label=@a4_label AND ";
                strSQL += "a5_label=@a5_label AND ";
                strSQL += "a6_label=@a6_label AND ";
                strSQL += "a7_label=@a7_label AND ";
                strSQL += "a8_label=@a8_label AND ";
                strSQL += "a9_label=@a9_label AND ";
                strSQL += "a1=@a1 AND ";
                strSQL += "a2=@a2 AND ";
                strSQL += "a3=@a3 AND ";
                strSQL += "a4=@a4 AND ";
                strSQL += "a5=@a5 AND ";
                strSQL += "a6=@a6 AND ";
                strSQL += "a7=@a7 AND ";
                strSQL += "a8=@a8 AND ";
                strSQL += "a9=@a9";
                // A count above zero means an identical template already exists. For example,
                // saving a second new object with exactly the same field values makes the insert
                // branch return false and leaves its ID null.
                int? intRecords = GetScalarInt(strSQL, lstParameters);

                // And if no other template has the same data create the new one
                if (intRecords.Value == 0)
                {

                    // Create the SQL code 
                    strSQL = "INSERT measurement_description_templates (";
                    // The column list and the VALUES list below must stay in the same order. Each
                    // column here is matched by position with the parameter placeholder in the
                    // same place after VALUES.
                    strSQL += "name,";
                    strSQL += "company,";
                    strSQL += "customer,";
                    strSQL += "order_number,";
                    strSQL += "machine_type,";
                    strSQL += "dimension,";
                    strSQL += "material,";
                    strSQL += "condition,";
                    strSQL += "cost_centre,";
                    strSQL += "installation_site,";
                    strSQL += "certificate_number,";
                    strSQL += "temperature_begin,";
                    strSQL += "temperature_end,";
                    strSQL += "temperature_top_begin,";
                    strSQL += "temperature_top_end,";
                    strSQL += "temperature_bottom_begin,";
                    strSQL += "temperature_bottom_end,";
                    strSQL += "humidity,";
                    strSQL += "humidity_begin,";
                    strSQL += "humidity_end,";
                    strSQL += "description,";
                    strSQL += "a1_label,a2_label,a3_label,a4_label,a5_label,a6_label,a7_label,a8_label,a9_label,";
                    strSQL += "a1,a2,a3,a4,a5,a6,a7,a8,a9)";
                    strSQL += "VALUES ";
                    strSQL += "(@name,";
                    strSQL += "@company,";
                    strSQL += "@customer,";
                    strSQL += "@order_number,";
                    strSQL += "@machine_type,";
                    strSQL += "@dimension,";
                    strSQL += "@material,";
                    strSQL += "@condition,";
                    strSQL += "@cost_centre,";
                    strSQL += "@installation_site,";
                    strSQL += "@certificate_number,";
                    strSQL += "@temperature_begin,";
                    strSQL += "@temperature_end,";
                    strSQL += "@temperature_top_begin,";
                    strSQL += "@temperature_top_end,";
                    strSQL += "@temperature_bottom_begin,";
                    strSQL += "@temperature_bottom_end,";
                    strSQL += "@humidity,";
                    strSQL += "@humidity_begin,";
                    strSQL += "@humidity_end,";
                    strSQL += "@description,";
                    strSQL += "@a1_label,@a2_label,@a3_label,@a4_label,@a5_label,@a6_label,@a7_label,@a8_label,@a9_label,";
                    strSQL += "@a1,@a2,@a3,@a4,@a5,@a6,@a7,@a8,@a9)";

                    // Execute the query 
                    if (ExecuteNonQuery(strSQL, lstParameters))
                    {
                        // The new identity is stored in the object, so the next Save on this
                        // instance takes the update branch instead of inserting again.
                        intID = GetIdentity();
                        CloseConnection();
                        return true;
                    }
                    else
                    {
                        // When the insert fails, the ID stays null, so calling Save again retries
                        // the insert, including the duplicate check.
                        CloseConnection();
                        return false;
                    }
                }
                else
                {
                    // Failed to add new template because template aleady exists
                    CloseConnection();
                    // A duplicate and a database failure both return false, so the caller cannot
                    // tell them apart from the result alone.
                    return false;
                }
            }
            else
            {
                // Create the SQL statement
                String strSQL = "UPDATE measurement_description_templates SET ";
                // The update writes all 39 text columns of the row whose id equals this object's
                // ID. No duplicate check runs here, so an update can make two rows identical.
                strSQL += "name=@name,";
                strSQL += "company=@company,";
                strSQL += "customer=@customer,";
                strSQL += "order_number=@order_number,";
                strSQL += "machine_type=@machine_type,";
                strSQL += "dimension = @dimension,";
                strSQL += "material = @material,";
                strSQL += "condition = @condition,";
                strSQL += "cost_centre = @cost_centre,";
                strSQL += "installation_site = @installation_site,";
                strSQL += "certificate_number = @certificate_number,";
                strSQL += "temperature_begin=@temperature_begin,";
                strSQL += "temperature_end=@temperature_end,";
                strSQL += "temperature_top_begin=@temperature_top_begin,";
                strSQL += "temperature_top_end=@temperature_top_end,";
                strSQL += "temperature_bottom_begin=@temperature_bottom_begin,";
                strSQL += "temperature_bottom_end=@temperature_bottom_end,";
                strSQL += "humidity=@humidity,";
                strSQL += "humidity_begin=@humidity_begin,";
                strSQL += "humidity_end=@humidity_end,";
                strSQL += "description=@description, ";
                strSQL += "a1_label=@a1_label,";
                strSQL += "a2_label=@a2_label,";
                strSQL += "a3_label=@a3_label,";
                strSQL += "a4_label=@a4_label,";
                strSQL += "a5_label=@a5_label,";
                strSQL += "a6_label=@a6_label,";
                strSQL += "a7_label=@a7_label,";
                strSQL += "a8_label=@a8_label,";
                strSQL += "a9_label=@a9_label,";
                strSQL += "a1=@a1,";
                strSQL += "a2=@a2,";
                strSQL += "a3=@a3,";
                strSQL += "a4=@a4,";
                strSQL += "a5=@a5,";
                strSQL += "a6=@a6,";
                strSQL += "a7=@a7,";
                strSQL += "a8=@a8,";
                strSQL += "a9=@a9 ";
                strSQL += "WHERE id=@id";
                // The result is true or false from ExecuteNonQuery. An ID that matches no row is
                // not detected by any check in this method.
                bool blnResult = ExecuteNonQuery(strSQL, lstParameters);
                CloseConnection();
                return blnResult;
            }
        }

        /// <summary>
        /// Deletes the template form the database.
        /// </summary>
        /// <param name="intID">ID of the measurement description template to be deleted.</param>
        /// <returns>True if successful.</returns>
        private bool MeasurementDescriptionTemplateDelDB(int? intID)
        {
            // This null check is outside the try, so a null ID returns false with no trace entries
            // and no CloseConnection call.
            if (intID == null)
                return false;

            // From here on, the finally block closes the connection and writes the end trace on
            // every exit, including the failed-open return and any exception from the delete.
            try
            {
                // Trace start of method
                CTrace.TraceStartMethod(intID);

                // Connect to the datebase
                if (OpenConnection() == false)
                {
                    // The finally block still runs on this early return and calls CloseConnection.
                    return false;
                }

                // Create parameters
                SqlCeParameter parID = new SqlCeParameter("@id", SqlDbType.Int) { Value = intID };

                // Create the SQL Query 
                String strSQL = "DELETE FROM measurement_description_templates WHERE id = @id";

                // Execute the query 
                return ExecuteNonQuery(strSQL, new List<SqlCeParameter>() { parID });
            }
            finally
            {
                // Close connection
                CloseConnection();

                // Trace end of the method
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Get a list with all measurment description template stored in the database. 
        /// </summary>
        /// <returns>List with measurement desciption templates.</returns>
        public static List<CMeasurementDescriptionTemplate> GetAllMeasurementDescriptionTemplates()
        {
            // Create instance variables
            List<CMeasurementDescriptionTemplate> lstTemplates = new List<CMeasurementDescriptionTemplate>();

            // Get all templates from the database
            CMeasurementDescriptionTemplate objDescriptionTemplate = new CMeasurementDescriptionTemplate();
            // A default-constructed instance is used only to reach the instance query method. Its
            // own fields play no part in the result.
            DataTable dt = objDescriptionTemplate.GetAllTemplates();

            // Return on failure
            if (dt == null)
            {
                // A failed query returns an empty list rather than null, so callers can iterate
                // the result without a null check.
                objDescriptionTemplate.Dispose();
                return lstTemplates;
            }

            // Create a new list of all the templates 
            foreach (DataRow dr in dt.Rows)
            {
                // One object is added per row, even when InitObjectData fails for that row. Such
                // an entry keeps default values, or whatever fields were set before the failure.
                lstTemplates.Add(new CMeasurementDescriptionTemplate(dr));
            }

            // Close object
            dt.Dispose();
            // The rows already used for the objects are no longer needed; each template holds its
            // own copies of the field values as strings.
            dt = null;

            // Return the list of templates
            return lstTemplates;
        }

        /// <summary>
        /// Create a xml node from the template.
        /// </summary>
        /// <param name="xw">XmlWriter, output xml writer.</param>
        public override void WriteXml(XmlWriter xw)
        {
            // Instantiate the node
            xw.WriteStartElement("measurement_description_template");

            // Write the atrribs 
            xw.WriteAttributeString("id", Convert.ToString(intID));

            // Write the tags
            xw.WriteElementString("name", strName);
            // Convert.ToString on a null ID gives an empty string, so an unsaved template is
            // written with an empty id attribute. Each text field becomes a child element named
            // like its database column.
            xw.WriteElementString("company", strCompany);
            xw.WriteElementString("customer", strCustomer);
            xw.WriteElementString("order_number", strOrderNumber);
            xw.WriteElementString("machine_type", strMachineType);
            xw.WriteElementString("dimension", strDimension);
            xw.WriteElementString("material", strMaterial);
            xw.WriteElementString("condition", strCondition);
            xw.WriteElementString("cost_centre", strCostCentre);
            xw.WriteElementString("installation_site", strInstallationSite);
            xw.WriteElementString("certificate_number", strCertificateNumber);
            // The description element is written before the climate fields, an order that differs
            // from the database column order. ReadXml looks elements up by name, so the order does
            // not affect reading back.
            xw.WriteElementString("description", strDescription);
            xw.WriteElementString("temperature_begin", strTemperatureBegin);
            xw.WriteElementString("temperature_end", strTemperatureEnd);
            xw.WriteElementString("temperature_top_begin", strTemperatureTopBegin);
            xw.WriteElementString("temperature_top_end", strTemperatureTopEnd);
            xw.WriteElementString("temperature_bottom_begin", strTemperatureBottomBegin);
            xw.WriteElementString("temperature_bottom_end", strTemperatureBottomEnd);
            xw.WriteElementString("humidity", strHumidity);
            xw.WriteElementString("humidity_begin", strHumidityBegin);
            xw.WriteElementString("humidity_end", strHumidityEnd);
            xw.WriteElementString("a1_label", strA1Label);
            xw.WriteElementString("a2_label", strA2Label);
            xw.WriteElementString("a3_label", strA3Label);
            xw.WriteElementString("a4_label", strA4Label);
            xw.WriteElementString("a5_label", strA5Label);
            xw.WriteElementString("a6_label", strA6Label);
            xw.WriteElementString("a7_label", strA7Label);
            xw.WriteElementString("a8_label", strA8Label);
            xw.WriteElementString("a9_label", strA9Label);
            xw.WriteElementString("a1", strA1);
            xw.WriteElementString("a2", strA2);
            xw.WriteElementString("a3", strA3);
            xw.WriteElementString("a4", strA4);
            xw.WriteElementString("a5", strA5);
            xw.WriteElementString("a6", strA6);
            xw.WriteElementString("a7", strA7);
            xw.WriteElementString("a8", strA8);
            xw.WriteElementString("a9", strA9);

            // End the node
            xw.WriteEndElement();
        }

        /// <summary>
        /// Initialize the object data 
        /// from a xml node. 
        /// </summary>
        /// <param name="xn">The input xml node.</param>
        private void ReadXml(XmlNode xn)
        {
            // Initialize the object
            strName = xn["name"].InnerText;
            // Name, company, customer, order number, machine type, description, temperature begin
            // and temperature end are read without a null check. XML lacking any of these throws
            // NullReferenceException, and fields already assigned keep their new values.
            strCompany = xn["company"].InnerText;
            strCustomer = xn["customer"].InnerText;
            strOrderNumber = xn["order_number"].InnerText;
            strMachineType = xn["machine_type"].InnerText;
            // Every other element is optional: a missing element yields an empty string, so
            // templates written with fewer elements can still be read.
            strDimension = xn["dimension"] == null ? "" : xn["dimension"].InnerText;
            strMaterial = xn["material"] == null ? "" : xn["material"].InnerText;
            strCondition = xn["condition"] == null ? "" : xn["condition"].InnerText;
            strCostCentre = xn["cost_centre"] == null ? "" : xn["cost_centre"].InnerText;
            strInstallationSite = xn["installation_site"] == null ? "" : xn["installation_site"].InnerText;
            strCertificateNumber = xn["certificate_number"] == null ? "" : xn["certificate_number"].InnerText;
            strDescription = xn["description"].InnerText;
            strTemperatureBegin = xn["temperature_begin"].InnerText;
            strTemperatureEnd = xn["temperature_end"].InnerText;
            // Unlike InitObjectData, no fallback from the single temperature values is applied
            // here. A missing top or bottom element stays empty.
            strTemperatureTopBegin = xn["temperature_top_begin"] == null ? "" : xn["temperature_top_begin"].InnerText; 
            strTemperatureTopEnd = xn["temperature_top_end"] == null ? "" : xn["temperature_top_end"].InnerText; 
            strTemperatureBottomBegin = xn["temperature_bottom_begin"] == null ? "" : xn["temperature_bottom_begin"].InnerText; 
            strTemperatureBottomEnd = xn["temperature_bottom_end"] == null ? "" : xn["temperature_bottom_end"].InnerText;
            // Humidity and its begin/end values are read independently, with no copying of
            // humidity into empty begin/end fields as InitObjectData does.
            strHumidity = xn["humidity"] == null ? "" : xn["humidity"].InnerText;
            strHumidityBegin = xn["humidity_begin"] == null ? "" : xn["humidity_begin"].InnerText; 
            strHumidityEnd = xn["humidity_end"] == null ? "" : xn["humidity_end"].InnerText; 
            // The nine labels and nine values follow the same optional-element rule, so XML
            // without them gives 18 empty strings.
            strA1Label = xn["a1_label"] == null ? "" : xn["a1_label"].InnerText;
            strA2Label = xn["a2_label"] == null ? "" : xn["a2_label"].InnerText;
            strA3Label = xn["a3_label"] == null ? "" : xn["a3_label"].InnerText;
            strA4Label = xn["a4_label"] == null ? "" : xn["a4_label"].InnerText;
            strA5Label = xn["a5_label"] == null ? "" : xn["a5_label"].InnerText;
            strA6Label = xn["a6_label"] == null ? "" : xn["a6_label"].InnerText;
            strA7Label = xn["a7_label"] == null ? "" : xn["a7_label"].InnerText;
            strA8Label = xn["a8_label"] == null ? "" : xn["a8_label"].InnerText;
            strA9Label = xn["a9_label"] == null ? "" : xn["a9_label"].InnerText;
            strA1 = xn["a1"] == null ? "" : xn["a1"].InnerText;
            strA2 = xn["a2"] == null ? "" : xn["a2"].InnerText;
            strA3 = xn["a3"] == null ? "" : xn["a3"].InnerText;
            strA4 = xn["a4"] == null ? "" : xn["a4"].InnerText;
            strA5 = xn["a5"] == null ? "" : xn["a5"].InnerText;
            strA6 = xn["a6"] == null ? "" : xn["a6"].InnerText;
            strA7 = xn["a7"] == null ? "" : xn["a7"].InnerText;
            strA8 = xn["a8"] == null ? "" : xn["a8"].InnerText;
            strA9 = xn["a9"] == null ? "" : xn["a9"].InnerText;
        }
    }
}
