/*
 * Holds one report layout configuration (name, page orientation, four margins in millimetres, page
 * count and flags) together with its list of report sections. It moves that data between the
 * report_configs table, an XML export form and a report definition document. Load reads one row
 * and, on request, its section rows; Save writes the config and then every section inside one
 * transaction; Delete removes elements, sections and the config in that order.
 * UpdateReportDocument rewrites page size, margins and width in a report XML, removes the old
 * header, body and footer, sets each body page's vertical offset and then lets each section write
 * itself. The header, footer and body accessors create their section when it is missing, so
 * reading them can change the section list.
 */
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using System;
using SWC = System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using WF = System.Windows.Forms;
using System.Xml;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Bound to a property grid: Browsable, PropertyOrder and the localized names decide which
    /// members show and in what order. The CDatabase base supplies the connection, transaction and
    /// query helpers that the load, save and delete methods call.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(CPropertySortConverter))]
    public class CReportConfig : CDatabase
    {
        /// <summary>
        /// Section names are compared with CReportSection.SectionName. The accessors look up the
        /// header and footer by name alone, while body sections are told apart by page number as
        /// well.
        /// </summary>
        private const string C_PAGE_HEADER = "PageHeader";
        private const string C_PAGE_FOOTER = "PageFooter";
        private const string C_PAGE_BODY = "Body";


        /// <summary>
        /// Null until the config is loaded or inserted. ReportConfigAddDB sends -1 for null, and
        /// ResetIDs sets it back to null.
        /// </summary>
        private int? intID = null;
        private string strName = "";
        private string strReportName = "";
        private WF.Orientation orientation = Orientation.Vertical;
        /// <summary>
        /// UpdateReportDocument appends "mm" to the margins, so they are in millimetres. A new
        /// config starts with 10 on every side.
        /// </summary>
        private decimal decLeftMargin = 10;
        private decimal decRightMargin = 10;
        private decimal decTopMargin = 10;
        private decimal decBottomMargin = 10;
        /// <summary>
        /// The current page lives in memory only: it is neither loaded nor saved, and it only
        /// decides which body section ReportBody returns or creates.
        /// </summary>
        private byte bytCurrentPage = 1;
        private byte bytTotalPages = 1;

        private bool blnIsBuiltIn = false;
        private bool blnIsReadOnly = false;
        /// <summary>
        /// Set from the outcome of the last Save; a new instance starts as true.
        /// </summary>
        private bool blnIsSaved = true;

        /// <summary>
        /// Header, footer and body sections share this list. Sections flagged IsRemoved stay here
        /// until a committed Save drops them.
        /// </summary>
        private List<CReportSection> lstReportSections = new List<CReportSection>();

        #region Public properties

        #region Obligatory fields
        [Browsable(false)]
        public int? ID
        {
            set { intID = value; }
            get { return intID; }
        }

        [Browsable(true)]
        [PropertyOrder(1)]
        [LocalizedDisplayName("txt_name")]
        [Category("Appearance")]
        public string Name
        {
            set { strName = value; }
            get { return strName; }
        }


        [Browsable(false)]
        [PropertyOrder(2)]
        public string ReportName
        {
            set { strReportName = value; }
            get { return strReportName; }
        }
        #endregion

        #region Additional fields
        [Browsable(true)]
        [PropertyOrder(3)]
        [LocalizedDisplayName("txt_orientation")]
        [Category("Appearance")]
        public WF.Orientation Orientation
        {
            set { orientation = value; }
            get { return orientation; }
        }

        [Browsable(true)]
        [PropertyOrder(4)]
        [LocalizedDisplayName("txt_left_margin")]
        [Category("Appearance")]
        [TypeConverter(typeof(CReporConfigLengthConverter))]
        public decimal LeftMargin
        {
            set { decLeftMargin = value; }
            get { return decLeftMargin; }
        }

        [Browsable(true)]
        [PropertyOrder(5)]
        [LocalizedDisplayName("txt_right_margin")]
        [Category("Appearance")]
        [TypeConverter(typeof(CReporConfigLengthConverter))]
        public decimal RightMargin
        {
            set { decRightMargin = value; }
            get { return decRightMargin; }
        }

        [Browsable(true)]
        [PropertyOrder(6)]
        [LocalizedDisplayName("txt_top_margin")]
        [Category("Appearance")]
        [TypeConverter(typeof(CReporConfigLengthConverter))]
        public decimal TopMargin
        {
            set { decTopMargin = value; }
            get { return decTopMargin; }
        }

        [Browsable(true)]
        [PropertyOrder(7)]
        [LocalizedDisplayName("txt_bottom_margin")]
        [Category("Appearance")]
        [TypeConverter(typeof(CReporConfigLengthConverter))]
        public decimal BottomMargin
        {
            set { decBottomMargin = value; }
            get { return decBottomMargin; }
        }

        [Browsable(false)]
        public byte CurrentPage
        {
            set { bytCurrentPage = value; }
            get { return bytCurrentPage; }
        }

        [Browsable(false)]
        public byte TotalPages
        {
            set { bytTotalPages = value; }
            get { return bytTotalPages; }
        }

        [Browsable(false)]
        public bool IsBuiltIn
        {
            set { blnIsBuiltIn = value; }
            get { return blnIsBuiltIn; }
        }

        [Browsable(false)]
        public bool IsReadOnly
        {
            set { blnIsReadOnly = value; }
            get { return blnIsReadOnly; }
        }

        [Browsable(false)]
        public bool IsSaved
        {
            set { blnIsSaved = value; }
            get { return blnIsSaved; }
        }
        #endregion
        #endregion

        #region Child objects
        /// <summary>
        /// Replacing the list swaps the whole section set; the header, footer and body accessors
        /// then search the new list.
        /// </summary>
        [Browsable(false)]
        public List<CReportSection> ReportSections
        {
            set { lstReportSections = value; }
            get { return lstReportSections; }
        }

        /// <summary>
        /// When no header exists, reading this appends a page-1 header with height 80. Even a
        /// property grid reading HeaderHeight therefore adds a section that the next Save writes to
        /// the database.
        /// </summary>
        [Browsable(false)]
        public CReportSection ReportHeader
        {
            get
            {
                CReportSection cSection = lstReportSections.FirstOrDefault(rs => rs.SectionName == C_PAGE_HEADER);
                if (cSection == null)
                {
                    cSection = new CReportSection(C_PAGE_HEADER, 1);
                    cSection.Height = 80;
                    lstReportSections.Add(cSection);
                }
                return cSection;
            }
        }

        /// <summary>
        /// Same lazy creation as the header, but the new footer has height 20.
        /// </summary>
        [Browsable(false)]
        public CReportSection ReportFooter
        {
            get
            {
                CReportSection cSection = lstReportSections.FirstOrDefault(rs => rs.SectionName == C_PAGE_FOOTER);
                if (cSection == null)
                {
                    cSection = new CReportSection(C_PAGE_FOOTER, 1);
                    cSection.Height = 20;
                    lstReportSections.Add(cSection);
                }
                return cSection;
            }
        }

        [Browsable(false)]
        public CReportSection ReportBody
        {
            get
            {
                // The body is looked up per current page, and a missing one is created for the
                // current page.
                CReportSection cSection = lstReportSections.FirstOrDefault(rs => rs.SectionName == C_PAGE_BODY && rs.Page == bytCurrentPage);
                if (cSection == null)
                {
                    // With CurrentPage 3 and bodies only for pages 1 and 2, a page-3 body is
                    // appended at the end of the list, so list order follows creation rather than
                    // page number.
                    cSection = new CReportSection(C_PAGE_BODY, bytCurrentPage);
                    lstReportSections.Add(cSection);
                }
                return cSection;
            }
        }

        /// <summary>
        /// Both get and set go through ReportHeader, so either one may create the header section.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_height")]
        [LocalizedCategory("txt_report_header")]
        [TypeConverter(typeof(CReporConfigLengthConverter))]
        public decimal HeaderHeight
        {
            set { ReportHeader.Height = value; }
            get { return ReportHeader.Height; }
        }


        /// <summary>
        /// Hidden from the grid, but the value is still stored on the header section and saved with
        /// it.
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName("txt_print_on_first_page")]
        [LocalizedCategory("txt_report_header")]
        public bool PrintHeaderOnFirstPage
        {
            set { ReportHeader.PrintOnFirstPage = value; }
            get { return ReportHeader.PrintOnFirstPage; }
        }

        [Browsable(false)]
        [LocalizedDisplayName("txt_print_on_last_page")]
        [LocalizedCategory("txt_report_header")]
        public bool PrintHeaderOnLastPage
        {
            set { ReportHeader.PrintOnLastPage = value; }
            get { return ReportHeader.PrintOnLastPage; }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_height")]
        [LocalizedCategory("txt_report_footer")]
        [TypeConverter(typeof(CReporConfigLengthConverter))]
        public decimal FooterHeight
        {
            set { ReportFooter.Height = value; }
            get { return ReportFooter.Height; }
        }

        #endregion


        #region Constructors
        public CReportConfig()
        {
        }

        /// <summary>
        /// The bool result of Load is discarded here. When no row matches the ID, the object keeps
        /// its defaults and ID stays null.
        /// </summary>
        public CReportConfig(int intID)
        {
            Load(intID);
        }

        public CReportConfig(int intID, bool blnLoadChildObjects)
        {
            Load(intID, blnLoadChildObjects);
        }

        /// <summary>
        /// Loads by name through the private name overload; as with the ID constructor, a missing
        /// row leaves ID null.
        /// </summary>
        public CReportConfig(string strName)
        {
            Load(strName);
        }

        /// <summary>
        /// Built from exported XML. The id attribute is not read, so the result counts as unsaved.
        /// </summary>
        public CReportConfig(XmlNode xn)
        {
            ReadXml(xn);
        }

        #endregion

        #region Public functions

        #region Loading
        /// <summary>
        /// Public entry point; it always loads the sections too.
        /// </summary>
        public bool Load(int intID)
        {
            return Load(intID, true);
        }

        /// <summary>
        /// Opens its own connection and closes it on every path that gets past OpenConnection.
        /// Sections are read inside InitObjectData while this connection is still open, because
        /// GetReportSections queries through it.
        /// </summary>
        private bool Load(int intID, bool blnLoadChildObjects)
        {
            if (!OpenConnection())
                return false;

            string strSelect = "SELECT * FROM report_configs WHERE id= " + intID;

            // GetFirstTableRow gives null when no row matches, and that case returns false without
            // touching any field.
            DataRow dr = GetFirstTableRow(GetDatabaseData(strSelect, "report_configs"));
            if (dr == null)
            {
                CloseConnection();
                return false;
            }

            bool blnReturn = InitObjectData(dr, blnLoadChildObjects);
            CloseConnection();
            return blnReturn;
        }

        /// <summary>
        /// Same flow as the ID load, but it matches on name through a parameter and always loads
        /// the sections. If several configs share a name, the row that GetFirstTableRow picks is
        /// used.
        /// </summary>
        private bool Load(string strName)
        {
            //Open the database
            if (!OpenConnection())
                return false;

            //Setup the SQL Parameters
            SqlCeParameter Name = new SqlCeParameter("@name", SqlDbType.NVarChar, 100);
            Name.Value = strName;

            //Setup the SQL query
            string sql = "SELECT * FROM report_configs WHERE name = @name";

            //Execute the query
            DataRow dr = GetFirstTableRow(GetDatabaseData(sql, new List<SqlCeParameter>() { Name },
                                                          "report_config"));

            //Did we get a result?
            if (dr == null)
            {
                CloseConnection();
                return false;
            }

            //Initialize the data members
            bool blnReturn = InitObjectData(dr);

            //Cleanup and return
            CloseConnection();
            return blnReturn;
        }
        #endregion

        #region Saving
        /// <summary>
        /// Writes the config row first so that intID is known before any section is saved. It then
        /// saves or deletes every section in the same transaction. Failures are OR-ed into blnError
        /// instead of ending the loop, so every section is attempted and any single failure rolls
        /// back the whole set.
        /// </summary>
        public bool Save()
        {
            bool blnError = false;
            //Open the database
            if (!OpenConnection())
                return false;

            //Start the transaction
            BeginTransaction();

            //Add/Update report config
            if (!ReportConfigAddDB())
            {
                RollBackTransaction();
                CloseConnection();
                return false;
            }

            //Save report sections
            foreach (CReportSection cSection in lstReportSections)
            {
                // Each section shares this open connection and transaction and receives the config
                // ID. For a new config, ReportConfigAddDB has just filled that ID in.
                cSection.Connection = Connection;
                cSection.Transaction = Transaction;
                cSection.ReportConfigID = intID;
                if (cSection.IsRemoved)
                {
                    blnError |= !cSection.Delete();
                }
                else
                {
                    blnError |= !cSection.Save();
                }
            }


            if (blnError)
            {
                RollBackTransaction();
            }
            else
            {
                CommitTransaction();
                // Removed sections leave the list only after a commit. After a rollback they stay
                // flagged, so a later Save tries the delete again.
                lstReportSections.RemoveAll(rs => rs.IsRemoved);
            }

            CloseConnection();
            // IsSaved mirrors this call's outcome; an early return after a failed connection or
            // config write leaves it unchanged.
            blnIsSaved = !blnError;

            //Return
            return !blnError;
        }
        #endregion

        #region Deleting
        /// <summary>
        /// Deletes from the bottom up inside one transaction: first the elements of this config's
        /// sections, then the sections, then the config row. The first failed statement rolls back
        /// and returns false. Exceptions are traced, shown to the user and turned into false.
        /// </summary>
        public bool Delete()
        {
            try
            {
                CTrace.TraceStartMethod();

                //Start the transaction
                BeginTransaction();

                //Setup the SQL query
                string sql = "DELETE FROM report_section_elements ";
                sql += "WHERE id_report_section IN (";
                sql += "SELECT report_sections.id FROM report_sections ";
                sql += "INNER JOIN report_configs ON report_configs.id = report_sections.id_report_config ";
                sql += "WHERE report_configs.id=" + intID.ToString() + ")";

                if (!ExecuteNonQuery(sql))
                {
                    RollBackTransaction();
                    return false;
                }


                sql = "DELETE FROM report_sections ";
                sql += "WHERE id_report_config IN(";
                sql += "SELECT id FROM report_configs ";
                sql += "WHERE report_configs.id=" + intID.ToString() + ")";

                if (!ExecuteNonQuery(sql))
                {
                    RollBackTransaction();
                    return false;
                }



                sql = "DELETE FROM report_configs ";
                sql += "WHERE report_configs.id=" + intID.ToString();

                if (!ExecuteNonQuery(sql))
                {
                    RollBackTransaction();
                    return false;
                }

                //Return
                return CommitTransaction();


            }
            catch (Exception ex)
            {
                ErrorEventArguments r = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, r);
                CException.ShowException(r);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region Init functionality 
        /// <summary>
        /// The default overload loads the sections too.
        /// </summary>
        private bool InitObjectData(System.Data.DataRow dr)
        {
            return InitObjectData(dr, true);
        }

        /// <summary>
        /// Copies one report_configs row into the fields. A failed conversion is traced and shown
        /// and returns false, and any fields already assigned keep their new values. With
        /// blnLoadChildObjects false the section list is not touched; GetReportConfigs uses that
        /// for a lighter listing.
        /// </summary>
        private bool InitObjectData(System.Data.DataRow dr, bool blnLoadChildObjects)
        {
            try
            {
                CTrace.TraceStartMethod(dr);

                // intID is set before the sections are read because GetReportSections builds its
                // query from ID.
                intID = Convert.ToInt32(dr["id"]);
                strName = Convert.ToString(dr["name"]);
                strReportName = Convert.ToString(dr["report_name"]);
                // Orientation is stored as its integer enum value, matching the TinyInt that
                // ReportConfigAddDB writes.
                orientation = (Orientation)Convert.ToInt32(dr["orientation"]);
                blnIsBuiltIn = Convert.ToBoolean(dr["is_built_in"]);
                blnIsReadOnly = Convert.ToBoolean(dr["is_read_only"]);
                bytTotalPages = Convert.ToByte(dr["total_pages"]);
                decLeftMargin = Convert.ToDecimal(dr["margin_left"]);
                decRightMargin = Convert.ToDecimal(dr["margin_right"]);
                decTopMargin = Convert.ToDecimal(dr["margin_top"]);
                decBottomMargin = Convert.ToDecimal(dr["margin_bottom"]);


                if (blnLoadChildObjects)
                {
                    // The section query runs before the list is cleared. A null table, which
                    // GetReportSections returns after an error, still leaves the list empty.
                    DataTable dt = GetReportSections();
                    lstReportSections.Clear();
                    if (dt != null)
                    {
                        foreach (DataRow drSections in dt.Rows)
                            lstReportSections.Add(new CReportSection(drSections, Connection, Transaction));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments r = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, r);
                CException.ShowException(r);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region Adding/Updating
        private bool ReportConfigAddDB()
        {
            try
            {
                CTrace.TraceStartMethod();

                //Setup the SQL parameters
                SqlCeParameter ID = new SqlCeParameter("@id", SqlDbType.Int);
                // An unsaved config sends -1 as @id, which is the path toward an insert.
                ID.Value = !intID.HasValue ? -1 : intID;

                SqlCeParameter Name = new SqlCeParameter("@name", SqlDbType.NVarChar, 100);
                Name.Value = strName;

                SqlCeParameter ReportName = new SqlCeParameter("@report_name", SqlDbType.NVarChar, 40);
                ReportName.Value = strReportName;

                SqlCeParameter Orientation = new SqlCeParameter("@orientation", SqlDbType.TinyInt);
                Orientation.Value = orientation;

                SqlCeParameter IsBuiltIn = new SqlCeParameter("@is_built_in", SqlDbType.Bit);
                IsBuiltIn.Value = blnIsBuiltIn;

                SqlCeParameter TotalPages = new SqlCeParameter("@total_pages", SqlDbType.TinyInt);
                TotalPages.Value = bytTotalPages;

                // The margins are sent as Float although they are held as decimal; InitObjectData
                // turns them back with Convert.ToDecimal.
                SqlCeParameter MarginLeft = new SqlCeParameter("@margin_left", SqlDbType.Float);
                MarginLeft.Value = decLeftMargin;

                SqlCeParameter MarginRight = new SqlCeParameter("@margin_right", SqlDbType.Float);
                MarginRight.Value = decRightMargin;

                SqlCeParameter MarginTop = new SqlCeParameter("@margin_top", SqlDbType.Float);
                MarginTop.Value = decTopMargin;

                SqlCeParameter MarginBottom = new SqlCeParameter("@margin_bottom", SqlDbType.Float);
                MarginBottom.Value = decBottomMargin;

                SqlCeParameter IsReadOnly = new SqlCeParameter("@is_read_only", SqlDbType.Bit);
                IsReadOnly.Value = blnIsReadOnly;

                List<SqlCeParameter> prms = new List<SqlCeParameter>() { ID, Name, ReportName, Orientation, IsBuiltIn,
                TotalPages, MarginLeft, MarginRight, MarginTop, MarginBottom, IsReadOnly };


                //Setup the SQL query
                string sql = "SELECT id FROM report_configs WHERE id = @id";

                // A result of 0 from GetScalarInt is taken to mean no matching row, so the insert
                // runs; any other value leads to the update.
                if (GetScalarInt(sql, prms) == 0)
                {
                    //Insert
                    sql = "INSERT report_configs (";
                    sql += "name,";
                    sql += "report_name,";
                    sql += "orientation,";
                    sql += "is_built_in,";
                    sql += "total_pages,";
                    sql += "margin_left,";
                    sql += "margin_right,";
                    sql += "margin_top,";
                    sql += "margin_bottom,";
                    sql += "is_read_only)";
                    sql += "VALUES (";
                    sql += "@name,";
                    sql += "@report_name,";
                    sql += "@orientation,";
                    sql += "@is_built_in,";
                    sql += "@total_pages,";
                    sql += "@margin_left,";
                    sql += "@margin_right,";
                    sql += "@margin_top,";
                    sql += "@margin_bottom,";
                    sql += "@is_read_only)";

                    // The new identity is read back after a successful insert so later
                    // section saves can link to it.
                    if (!ExecuteNonQuery(sql, prms))
                        return false;
                    // The identity read right after the insert becomes intID, which Save then
                    // hands to every section.
                    intID = GetIdentity();
                    return true;
                }

                //Update 
                sql = "UPDATE report_configs SET ";
                sql += "name=@name,";
                sql += "orientation = @orientation,";
                sql += "report_name = @report_name,";
                sql += "is_built_in = @is_built_in,";
                sql += "total_pages = @total_pages,";
                sql += "margin_left = @margin_left,";
                sql += "margin_right = @margin_right,";
                sql += "margin_top = @margin_top,";
                sql += "margin_bottom = @margin_bottom,";
                sql += "is_read_only = @is_read_only ";
                sql += "WHERE id = @id";

                //Return     
                return ExecuteNonQuery(sql, prms);
            }
            catch (Exception ex)
            {
                ErrorEventArguments r = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, r);
                CException.ShowException(r);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region Getting info
        /// <summary>
        ///  Get all the report configs
        /// </summary>
        /// <returns></returns>
        public static List<CReportConfig> GetReportConfigs()
        {
            try
            {
                CTrace.TraceStartMethod();

                CDatabase cDatabase = new CDatabase();

                if (!cDatabase.OpenConnection())
                {
                    CTrace.TraceWarning("Failed to open database");
                    return new List<CReportConfig>();
                }

                //Set up the SQL query
                string sql = "SELECT id FROM report_configs";

                //Get the report configs
                DataTable dataTable = cDatabase.GetDatabaseData(sql, "report_configs");

                //Add all the report configs to the list
                List<CReportConfig> lstDisplayLogs = new List<CReportConfig>();
                foreach (DataRow drDisplayLog in dataTable.Rows)
                {
                    int intDisplayLogID = Convert.ToInt32(drDisplayLog["id"]);
                    // Passing false skips the section query for every listed config.
                    lstDisplayLogs.Add(new CReportConfig(intDisplayLogID, false));
                }

                //Cleanup 
                dataTable.Dispose();
                dataTable = null;

                cDatabase.CloseConnection();
                cDatabase.Dispose();
                cDatabase = null;

                //Return the results
                return lstDisplayLogs;
            }
            catch (Exception ex)
            {
                ErrorEventArguments r = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, r);
                CException.ShowException(r);
                return new List<CReportConfig>();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Returns the raw rows of every config, or null when the connection cannot be opened.
        /// </summary>
        public static DataTable GetReportConfigsDataTable()
        {

            CDatabase cDatabase = new CDatabase();

            if (!cDatabase.OpenConnection())
                return null;

            //Set up the SQL query
            string sql = "SELECT * FROM report_configs";


            //Get the report configs
            DataTable retDT = cDatabase.GetDatabaseData(sql, "report_configs");
            cDatabase.CloseConnection();

            cDatabase.Dispose();
            return retDT;
        }

        #endregion

        /// <summary>
        /// Rewrites a report definition held in xd, whose elements sit in the namespace mapped to
        /// the prefix ns. Page settings are applied first, then the old header, body and footer
        /// nodes are removed, then the body page offsets are computed. Finally each section writes
        /// its own nodes, so the offsets must be set before the section calls.
        /// </summary>
        public void UpdateReportDocument(XmlDocument xd, XmlNamespaceManager ns)
        {
            string basePath = "ns:Report/ns:Page";
            XmlNode xnPage = xd.SelectSingleNode(basePath, ns);
            if (xnPage != null)
            {
                // Vertical gives a page 210 mm wide and 297 mm high, and Horizontal swaps the two;
                // any other value leaves the existing size.
                switch (orientation)
                {
                    case Orientation.Vertical:
                        xnPage["PageHeight"].InnerText = "297mm";
                        xnPage["PageWidth"].InnerText = "210mm";
                        break;
                    case Orientation.Horizontal:
                        xnPage["PageHeight"].InnerText = "210mm";
                        xnPage["PageWidth"].InnerText = "297mm";
                        break;
                }

                // A missing margin element is created in the Page node's namespace and appended,
                // so a template without margins still gets them.
                XmlNode xnLeftMargin = xnPage["LeftMargin"];
                if (xnLeftMargin == null)
                {
                    xnLeftMargin = xd.CreateElement("LeftMargin", xnPage.NamespaceURI);
                    xnPage.AppendChild(xnLeftMargin);
                }
                // XmlConvert formats without culture, so a margin of 12.5 is written as "12.5mm".
                xnLeftMargin.InnerText = XmlConvert.ToString(decLeftMargin) + "mm";

                XmlNode xnRightMargin = xnPage["RightMargin"];
                if (xnRightMargin == null)
                {
                    xnRightMargin = xd.CreateElement("RightMargin", xnPage.NamespaceURI);
                    xnPage.AppendChild(xnRightMargin);
                }
                xnRightMargin.InnerText = XmlConvert.ToString(decRightMargin) + "mm";

                XmlNode xnTopMargin = xnPage["TopMargin"];
                if (xnTopMargin == null)
                {
                    xnTopMargin = xd.CreateElement("TopMargin", xnPage.NamespaceURI);
                    xnPage.AppendChild(xnTopMargin);
                }
                xnTopMargin.InnerText = XmlConvert.ToString(decTopMargin) + "mm";

                XmlNode xnBottomMargin = xnPage["BottomMargin"];
                if (xnBottomMargin == null)
                {
                    xnBottomMargin = xd.CreateElement("BottomMargin", xnPage.NamespaceURI);
                    xnPage.AppendChild(xnBottomMargin);
                }
                xnBottomMargin.InnerText = XmlConvert.ToString(decBottomMargin) + "mm";
            }

            XmlNode XnReport = xd.SelectSingleNode("ns:Report", ns);
            XmlNode xnParent = XnReport.SelectSingleNode("ns:Page", ns);

            // Report width is 210 minus both margins minus 1; with the default margins of 10 and
            // 10 this writes "189mm".
            XnReport["Width"].InnerText = XmlConvert.ToString(210 - decLeftMargin - decRightMargin - 1) + "mm";

            // The existing header, body and footer nodes are removed before the sections write
            // their own.
            XmlNode xnHeader = xd.SelectSingleNode("ns:Report/ns:Page/ns:PageHeader", ns);
            if (xnHeader != null)
                xnParent.RemoveChild(xnHeader);

            XmlNode xnBody = xd.SelectSingleNode("ns:Report/ns:Body", ns);
            if (xnBody != null)
                XnReport.RemoveChild(xnBody);

            XmlNode xnFooter = xd.SelectSingleNode("ns:Report/ns:Page/ns:PageFooter", ns);
            if (xnFooter != null)
                xnParent.RemoveChild(xnFooter);

            // Body sections are handled in list order, not sorted by page. Each one's offset is
            // the sum of the used heights of the bodies before it in the list.
            List<CReportSection> lstBodySections = lstReportSections.FindAll(rs => rs.SectionName == C_PAGE_BODY);
            decimal decPageOffset = 0;
            foreach (CReportSection rs in lstBodySections)
            {
                // Elements are ordered by Y plus their height, except that a tablix counts as Y
                // plus 5. The last element in this order sets the used height of the page, and the
                // first element gets a page break on every page after page 1.
                List<CReportElement> lstSortedElements = rs.ReportElements.OrderBy(re => re.Y + (re.ElementType.IsTablix() ? 5 : re.ControlHeight)).ToList();
                if (lstSortedElements.Count > 0)
                {
                    CReportElement reLast = lstSortedElements.Last();
                    CReportElement reFirst = lstSortedElements.First();
                    reFirst.CreatePageBreak = rs.Page > 1;
                    rs.PageOffset = decPageOffset;
                    // If page 1's last element has Y 100 and height 20, page 1 gets offset 0 and
                    // page 2 gets 120.01. A body with no elements keeps its previous PageOffset
                    // and adds nothing to the running total.
                    decPageOffset += (reLast.Y + reLast.ControlHeight + 0.01M);
                }
            }

            XmlNode xnReportBody = xd.SelectSingleNode(basePath, ns);
            // Every section writes itself, including header and footer, after all body offsets are
            // known.
            foreach (CReportSection rs in lstReportSections)
                rs.UpdateReportDocument(xd, ns);
        }

        public void ResetIDs()
        {
            intID = null;
            foreach (CReportSection cSection in lstReportSections)
            {
                cSection.ID = null;
                foreach (CReportElement cElement in cSection.ReportElements)
                    cElement.ID = null;
            }
        }
        #region NameExists
        /// <summary>
        /// Counts rows with this name, which includes this config's own row once it has been saved.
        /// A failed connection returns true, so callers treat the name as taken.
        /// </summary>
        public bool NameExists()
        {
            //Open the database
            if (!OpenConnection())
                return true;

            //Setup the SQL Parameters
            SqlCeParameter SerialNumber = new SqlCeParameter("@name", SqlDbType.NVarChar, 100);
            SerialNumber.Value = strName;

            //Setup the SQL query
            string sql = "SELECT COUNT(*) FROM report_configs WHERE name = @name";

            //Execute the query
            int intCount = (int)GetScalarInt(sql, new List<SqlCeParameter>() { SerialNumber });

            //Cleanup
            CloseConnection();

            //Return
            return intCount > 0;
        }
        #endregion
        /// <summary>
        /// The copy from CMts.Clone is marked neither built-in nor read-only, so it can be edited.
        /// </summary>
        public CReportConfig Clone()
        {
            CReportConfig newRC = CMts.Clone(this);
            newRC.IsBuiltIn = false;
            newRC.IsReadOnly = false;
            return newRC;
        }

        #region GetReportSections

        /// <summary>
        /// Called from InitObjectData while Load's connection is open. ID was assigned from the row
        /// just before, so it holds a value here. On an exception the error is shown and null is
        /// returned.
        /// </summary>
        private DataTable GetReportSections()
        {
            try
            {
                CTrace.TraceStartMethod();

                //Database query
                string sql = "SELECT * FROM report_sections WHERE id_report_config =" +
                              ID.ToString();

                //Execute the query
                return GetDatabaseData(sql, "report_sections");
            }
            catch (Exception ex)
            {
                ErrorEventArguments r = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, r);
                CException.ShowException(r);
                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region Get ReportSection
        /// <summary>
        /// Returns the first section with that name, or null. For the body name this is the first
        /// body in the list, whatever its page.
        /// </summary>
        public CReportSection GetReportSection(string strSectionName)
        {
            CReportSection cSection = lstReportSections.FirstOrDefault(rs => rs.SectionName == strSectionName);
            return cSection;
        }
        #endregion

        /// <summary>
        /// Uses "report_config" as the element name.
        /// </summary>
        public override void WriteXml(XmlWriter xw)
        {
            WriteXml(xw, "report_config");
        }

        /// <summary>
        /// ID goes into an attribute and all other stored fields into child elements; a null ID
        /// becomes an empty attribute. CurrentPage is not written. Sections are nested under a
        /// report_sections element, and each section writes itself.
        /// </summary>
        public override void WriteXml(XmlWriter xw, string strStartElementName)
        {
            xw.WriteStartElement(strStartElementName);

            xw.WriteAttributeString("id", ID.ToString());
            xw.WriteElementString("name", strName);
            xw.WriteElementString("report_name", strReportName);
            xw.WriteElementString("orientation", XmlConvert.ToString((byte)orientation));
            xw.WriteElementString("is_built_in", XmlConvert.ToString(blnIsBuiltIn));
            xw.WriteElementString("is_read_only", XmlConvert.ToString(blnIsReadOnly));
            xw.WriteElementString("margin_left", XmlConvert.ToString(decLeftMargin));
            xw.WriteElementString("margin_right", XmlConvert.ToString(decRightMargin));
            xw.WriteElementString("margin_top", XmlConvert.ToString(decTopMargin));
            xw.WriteElementString("margin_bottom", XmlConvert.ToString(decBottomMargin));
            xw.WriteElementString("total_pages", XmlConvert.ToString(bytTotalPages));
            //Elements are under report sections
            xw.WriteStartElement("report_sections");
            foreach (CReportSection cSection in lstReportSections)
                cSection.WriteXml(xw);
            xw.WriteEndElement();

            xw.WriteEndElement();
        }

        /// <summary>
        /// Reads the layout that WriteXml produces, except the id attribute. ID therefore stays
        /// null, and Save inserts the config as a new row. is_read_only may be missing and then
        /// counts as false; any other missing element makes the indexer return null and the read
        /// throws. Sections are appended to the current list without clearing it.
        /// </summary>
        public void ReadXml(XmlNode xn)
        {
            strName = Convert.ToString(xn["name"].InnerText);
            strReportName = Convert.ToString(xn["report_name"].InnerText);
            orientation = (Orientation)XmlConvert.ToByte(xn["orientation"].InnerText);
            blnIsBuiltIn = XmlConvert.ToBoolean(xn["is_built_in"].InnerText);
            blnIsReadOnly = xn["is_read_only"] != null && XmlConvert.ToBoolean(xn["is_read_only"].InnerText);
            decLeftMargin = XmlConvert.ToDecimal(xn["margin_left"].InnerText);
            decRightMargin = XmlConvert.ToDecimal(xn["margin_right"].InnerText);
            decTopMargin = XmlConvert.ToDecimal(xn["margin_top"].InnerText);
            decBottomMargin = XmlConvert.ToDecimal(xn["margin_bottom"].InnerText);
            bytTotalPages = XmlConvert.ToByte(xn["total_pages"].InnerText);

            XmlNodeList xnList = xn.SelectNodes("report_sections/report_section");
            foreach (XmlNode xnReportSection in xnList)
                lstReportSections.Add(new CReportSection(xnReportSection));
        }

        #endregion
    }
}
