/*
 * Holds one row of the SQL Server Compact users table in memory and moves it between the database,
 * DataRow and XML forms. Connection handling and query helpers come from the CDatabase base. On
 * their normal path the database methods open a connection for their work and close it afterwards,
 * except that Load by id reuses a connection already set. Constructors load by id, by names or
 * guid, from a DataRow, or from XML, which inserts a user not yet stored. Row data always passes
 * through InitObjectData, and new rows go through Save, which refuses names already stored in
 * either order. Failures are traced and shown, then reported as false or null instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;

using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Represents the user object.
    /// </summary>
    /// <seealso cref="CMeasurementValue"/>
	/// <seealso cref="CLine"/>
	/// <seealso cref="CTransducerSerie"/>
	/// <seealso cref="CTransducerStep"/>
	/// <seealso cref="CMeasurement"/>
	/// <seealso cref="CPoint2D"/>
	/// <seealso cref="CPoint3D"/>
	/// <seealso cref="CFigure"/>
	/// <seealso cref="CMeasurementDeviceManager"/>
	/// <seealso cref="CMeasurementDevice"/>
	/// <seealso cref="CTransducerSerieGenerator"/>
	/// <seealso cref="CTransducerStepGenerator"/>
	/// <seealso cref="CMrrStep"/>
	/// <seealso cref="CMrrSerie"/>
	/// <seealso cref="CMrrSerieGenerator"/>
	/// <seealso cref="CMrrStepGenerator"/>
	/// <seealso cref="CMeasurementProcessor"/>
	/// <seealso cref="CTransducerSerieProcessor"/>
	/// <seealso cref="CMrrSerieProcessor"/>
	/// <seealso cref="CEventDispatcher"/>
	/// <seealso cref="SMeasurementStepCompletedArgs"/>
	/// <seealso cref="SFigureAssessmentChangedArgs"/>
	/// <seealso cref="SMeasurementDeviceChangedArgs"/>
    /// <seealso cref="CUser"/>
    /// <seealso cref="CTolerances"/>

    public class CUser : CDatabase, ICloneable
    {
        /// <summary>
        /// Null until a row is read or a save succeeds; Exists and the id written to XML depend on
        /// it.
        /// </summary>
        private int? intID;
		
        public int? ID
		{
			get { return intID; }
			set { intID = value; }
		}


        /// <summary>
        /// Empty by default, so the FirstNameLastName of a user that was never loaded is a single
        /// space.
        /// </summary>
        private string strFirstName = "";
		public string FirstName
		{
			get { return strFirstName; }
			set { strFirstName = value; }
		}

		private string strLastName = "";
		public string LastName
		{
			get { return strLastName; }
			set { strLastName = value; }
		}

        public string FirstNameLastName
        {
            get { return strFirstName + " " + strLastName; }
        }	

		/// <summary>
		/// Held as text; UserAddDB parses a non-empty value with System.Guid, so it must be in a
		/// format that constructor accepts.
		/// </summary>
		public string Guid
		{
            get;
            set;
        }

        public bool Exists
        {
            get { return intID != null; }
        }
        
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public CUser()
        {}

        /// <summary>
        /// Initializes a new instance, build with all available parameters.
        /// </summary>
        public CUser(int intID, SqlCeConnection cn)
		{
            // Setting Connection first makes Load use this connection and leave it open instead of
            // opening and closing its own.
            Connection = cn;
            Load(intID);
		}

        /// <summary>
        /// Initializes a new instance, build with all available parameters.
        /// </summary>
        public CUser(int intID)
		{
            Load(intID);
		}

        /// <summary>
        /// Initializes a new instance, build with all available parameters.
        /// </summary>
        public CUser(DataRow dr)
        {
            InitObjectData(dr);
        }

        /// <summary>
        /// Initializes a new instance, build with all available parameters.
        /// </summary>
        public CUser(XmlNode xn)
        {
            // Besides reading the values, this can insert the user into the database; see ReadXml.
            ReadXml(xn);
        }

        public CUser(string strFirstName, string strLastName, string strGuid)
        {
            // Matches on both names or on the guid; if nothing matches, the object keeps its empty
            // defaults and ID stays null.
            Load(strFirstName, strLastName, strGuid);
        }

        #region Database methods

        /// <summary>
        ///  Loads the user with the specified id from the database.
        /// </summary>
        /// <returns>
        ///  Returns false if an error occurred; otherwise, true.
        /// </returns>
        public bool Load(int intID)
        {
            DataRow dr;

            try
            {
                // True means the connection was opened here and must also be closed here.
                bool blnConnectionIsClosed = false;

                if (Connection == null)
                {                    
                    OpenConnection();
                    blnConnectionIsClosed = true;
                }

                // An id with no row leaves the object unchanged and still returns true, so callers
                // check Exists to learn whether the user was found.
                dr = GetFirstTableRow(UserGetDB(intID));

                if (dr != null)
                {
                    InitObjectData(dr);
                }

                if (blnConnectionIsClosed)
                {                    
                    CloseConnection();
                }

                return true;
            }
            catch (Exception e)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(this, EE);
                CException.ShowException(EE);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        public bool Load(string strFirstName, string strLastName, string strGuid)
        {
            if (!OpenConnection())
            {
                return false;
            }

            SqlCeParameter FIRST_NAME = new SqlCeParameter("@first_name", SqlDbType.NVarChar) { Value = strFirstName };
            SqlCeParameter LAST_NAME = new SqlCeParameter("@last_name", SqlDbType.NVarChar) { Value = strLastName };
            SqlCeParameter GUID = new SqlCeParameter("@guid", SqlDbType.UniqueIdentifier) { Value = strGuid };

            List<SqlCeParameter> parameters = new List<SqlCeParameter>() { FIRST_NAME, LAST_NAME, GUID };

            try
            {
                // A row matches either by the exact name pair or by the guid; when several rows
                // match, only the first is used.
                string strSql = $"SELECT * FROm users WHERE (first_name=@first_name AND last_name=@last_name) OR guid=@guid";
                DataTable dt = GetDatabaseData(strSql, parameters, "user");
                DataRow dr = GetFirstTableRow(dt, true);

                // False when no row matched, since InitObjectData rejects a null row.
                return InitObjectData(dr) ;
            }
            catch (Exception e)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(this, EE);
                CException.ShowException(EE);

                return false;
            }
            finally
            { 
                // Closes the connection in every case, even one that was set before this call.
                CloseConnection(); 
            }
        }

        /// <summary>
        ///  Stores the user object in the SqlCe database.
        /// </summary>
        /// <returns>
        ///   Returns true if the user was stored.
        /// </returns>
        public bool Save()
        {
            OpenConnection();

            // Names are compared joined and in both orders (see UserExists), so saving a user
            // whose names are already stored returns false with a warning and writes nothing. That
            // includes this same user after it was loaded.
            if (UserExists(FirstName, LastName))
            {
                MessageBox.Show(Translation.msg_user_already_exists, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // UserAddDB returns null on failure, which makes Save return false.
            ID = UserAddDB();

            CloseConnection();

            return ID != null;
        }

        public bool Delete()
        {
            try
            {
                CTrace.TraceStartMethod();

                // With ID null, ID.ToString() is empty and the statement has no value; the failure
                // that follows is caught and the method returns false.
                string strSql = "DELETE FROM users WHERE id = " + ID.ToString();

                OpenConnection();

                SqlCeCommand cmd = new SqlCeCommand(strSql, Connection);
                cmd.ExecuteNonQuery();

                CloseConnection();

                return true;
            }
            catch (Exception e)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(this, EE);
                CException.ShowErrorMessage(EE);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        private bool InitObjectData(DataRow dr)
        {
            try
            {
                // Null means no row was found; ReadXml treats the false result as "not in the
                // database".
                if (dr == null)
                {
                    return false;
                }

                CTrace.TraceStartMethod(dr);

                // A DBNull id throws here and is reported as false, while Convert.ToString turns
                // DBNull text columns into empty strings. A System.Guid value becomes its
                // hyphenated 36-character form, which UserAddDB can parse back.
                ID = Convert.ToInt32(dr["id"]);
                strFirstName = Convert.ToString(dr["first_name"]);
                strLastName = Convert.ToString(dr["last_name"]);

                Guid = Convert.ToString(dr["guid"]);

                return true;
            }
            catch (Exception e)
            {
                ErrorEventArguments EA = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(this, EA);
                CException.ShowException(EA);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        public static List<CUser> GetUsersList()
        {

            CTrace.TraceStartMethod();

            List<CUser> lst = new List<CUser>();
            // Serves only as the connection holder for the query and is disposed in finally.
            CUser g = new CUser();

            try
            {
                g.OpenConnection();

                DataTable dt = g.GetDatabaseData("SELECT * FROM users", "users");
                
                foreach (DataRow dr in dt.Rows)
                {
                    // Each user is built from its DataRow alone, so no further query runs per
                    // user.
                    lst.Add(new CUser(dr));
                }

                return lst;
            }
            catch (Exception e)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(g, EE);
                CException.ShowException(EE);

                // On failure the users added so far are returned, possibly none.
                return lst;
            }
            finally
            {
                g.Dispose();
                g = null;

                CTrace.TraceEndMethod();
            }
        }

        private DataTable UserGetDB(int intID)
        {
            try
            {
                CTrace.TraceStartMethod(intID);

                // The id is formatted from an int, so only digits and a sign enter the statement.
                string strSql = "SELECT * FROM users WHERE id =" + intID.ToString();

                return GetDatabaseData(strSql, "user");
            }
            catch (Exception e)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(this, EE);
                CException.ShowException(EE);

                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        private int? UserAddDB()
        {
            SqlCeResultSet rs = null;

            try
            {
                CTrace.TraceStartMethod();

                // With no ID this opens the table directly and always inserts. With an ID that is
                // not found, it also falls through and inserts a new row. The guid column is only
                // written on insert.
                rs = ID == null ?
                    GetSqlCeResultSet("users", CommandType.TableDirect) :
                    GetSqlCeResultSet("SELECT * FROM users WHERE id = " + ID.ToString(), CommandType.Text);

                if (rs.HasRows && ID != null)
                {
                    // Update path: only the two name columns are written; the guid is left as
                    // stored.
                    rs.ReadFirst();

                    rs.SetString(rs.GetOrdinal("first_name"), strFirstName);
                    rs.SetString(rs.GetOrdinal("last_name"), strLastName);

                    rs.Update();
                }
                else
                {
                    var updrec = rs.CreateRecord();

                    updrec["first_name"] = strFirstName;
                    updrec["last_name"] = strLastName;
                    if (!string.IsNullOrEmpty(Guid))
                    {
                        updrec["guid"] = new System.Guid(Guid);
                    }
                
                    // PositionOnInsertedRow leaves the result set on the new row, so the id read
                    // below is the one the database assigned to it.
                    rs.Insert(updrec, DbInsertOptions.PositionOnInsertedRow);
                    rs.Update();
                }

                // Read from the row the result set is positioned on, the updated or the inserted
                // one, and kept in ID.
                ID = Convert.ToInt32( rs["id"] );

                rs.Close();
                rs.Dispose();
                rs = null;

                return ID;
            }
            catch (Exception ex)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);

                CTrace.TraceException(this, EE);
                CException.ShowException(EE);

                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Checks whether a user with the specified first name and last name already exists.
        /// </summary>
        /// <param name="strFirstName"></param>
        /// <param name="strLastName"></param>
        /// <returns><code>true</code> if the user already exists; otherwise, <code>false</code>.</returns>
        public bool UserExists(string strFirstName, string strLastName)
        {
            try
            {
                CTrace.TraceStartMethod();

                // Get first_name+last_name combination
                string strFirstLastName = strFirstName + strLastName;

                // The names are joined without a separator. For example, first "Ann" and last
                // "Lee" give "AnnLee", which matches a stored pair Ann/Lee, a reversed pair
                // Lee/Ann, and also a split such as An/nLee.
                SqlCeParameter FIRST_LAST_NAME = new SqlCeParameter("@first_last_name", SqlDbType.NVarChar) { Value = strFirstLastName };
                List<SqlCeParameter> parameters = new List<SqlCeParameter>() { FIRST_LAST_NAME };

                // Check whether the specified combination already exists or its reverse version: last_name+first_name
                string strSql = "SELECT * FROM users ";
                strSql += "WHERE (first_name + last_name) = @first_last_name ";
                strSql += "OR (last_name + first_name) = @first_last_name";

                DataTable dt = GetDatabaseData(strSql, parameters, "user");

                // Any matching row counts, whichever order matched.
                bool blnExists = dt.Rows.Count > 0;

                dt.Dispose();

                return blnExists;
            }
            catch (Exception e)
            {
                ErrorEventArguments EE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), e);

                CTrace.TraceException(this, EE);
                CException.ShowException(EE);

                // Returns true on error, so Save treats a failed check as a duplicate and inserts
                // nothing.
                return true;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        /// <summary>
        ///  Writes the user object to the XML writer.
        /// </summary>
        public override void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("user");

            // A null ID writes an empty id attribute. ReadXml does not read this attribute; it
            // finds the user by names.
            xw.WriteAttributeString("id", ID.ToString());
            xw.WriteElementString("first_name", strFirstName);
            xw.WriteElementString("last_name", strLastName);
            xw.WriteElementString("guid", Guid);

            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the user from a xml node and stores it in the database if it doesn't exist yet.
        /// </summary>
        /// <remarks>
        /// This method doesn't check the values.
        /// </remarks>
        private void ReadXml(XmlNode xn)
        {
            if (xn == null)
            {
                return;
            }

            // All three child elements must exist; a missing one makes the indexer return null and
            // InnerText throw, and nothing here catches it.
            strFirstName = xn["first_name"].InnerText;
            strLastName = xn["last_name"].InnerText;
            Guid = xn["guid"].InnerText;
            OpenConnection();

            SqlCeParameter FIRST_NAME = new SqlCeParameter("@first_name", SqlDbType.NVarChar) { Value = strFirstName };
            SqlCeParameter LAST_NAME = new SqlCeParameter("@last_name", SqlDbType.NVarChar) { Value = strLastName };

            List<SqlCeParameter> parameters = new List<SqlCeParameter>() { FIRST_NAME, LAST_NAME };

            // The lookup uses only the name pair; the guid from the XML is used only if the user
            // has to be inserted.
            string strSql = "SELECT * FROM users WHERE (first_name=@first_name AND last_name=@last_name) ";

            // First, we try to load the user.
            DataRow dr= GetFirstTableRow(GetDatabaseData(strSql, parameters, "user"));

            // With no matching row, Save inserts the user with the names and guid from the XML and
            // sets ID; if Save refuses, ID stays null.
            if (!InitObjectData(dr))
            {
                Save();
            }

            CloseConnection();
        }

        public object Clone()
        {
            // Shallow copy: every field, including ID and the fields of the CDatabase base, is
            // copied, and members of reference type are shared with the original.
            return this.MemberwiseClone();
        }
    }
}
