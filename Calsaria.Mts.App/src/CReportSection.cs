/*
 * Holds one report section (such as page header, page footer or body) with its layout settings and
 * child elements, and moves it between three forms: rows in report_sections and
 * report_section_elements, an XML export node, and the report definition XML. A section is built
 * from an ID, a DataRow, an XmlNode or a name, and loading from the database or XML also reads its
 * elements. Save writes the section first, through an insert-or-update keyed on ID, then saves or
 * deletes each element with the section's ID and the shared connection and transaction.
 * UpdateReportDocument makes sure the section's node exists in the report definition and then
 * hands the document to each element.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Xml;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using System.Reflection;

namespace Calsaria.Mts.App
{
    [Serializable]
    public class CReportSection : CDatabase
    {
        /// <summary>
        /// Null until the section is loaded from or inserted into the database; Save sends -1 for
        /// it and Delete does nothing while it is null.
        /// </summary>
        private int? intID = null;
        public int? ID
        {
            get{ return intID;}
            set{ intID=value;}
        }

        private int? intReportConfigID = null;
        public int? ReportConfigID
        {
            get { return intReportConfigID; }
            set { intReportConfigID = value; }
        }

        /// <summary>
        /// Page number; stays 1 unless a constructor, loader or caller sets it.
        /// </summary>
        private byte bytPage = 1;
        public byte Page
        {
            get { return bytPage; }
            set { bytPage = value; }
        }

        private String strSectionName = "";
        public string SectionName
        {
            get { return strSectionName; }
            set { strSectionName = value; }
        }

        private bool blnIsVisible = true;
        public bool IsVisible
        {
            get { return blnIsVisible; }
            set { blnIsVisible = value; }
        }

        /// <summary>
        /// Section height, written into the report definition in millimetres.
        /// </summary>
        private decimal decHeight = 80;
        public decimal Height
        {
            get { return decHeight; }
            set { decHeight = value; }
        }

        private bool blnPrintOnFirstPage = true;
        public bool PrintOnFirstPage
        {
            get { return blnPrintOnFirstPage; }
            set { blnPrintOnFirstPage = value; }
        }

        private bool blnPrintOnLastPage = true;
        public bool PrintOnLastPage
        {
            get { return blnPrintOnLastPage; }
            set { blnPrintOnLastPage = value; }
        }

        /// <summary>
        /// Child elements; Save deletes those flagged IsRemoved and then drops them from this list.
        /// </summary>
        private List<CReportElement> lstReportElements = new List<CReportElement>();
        public List<CReportElement> ReportElements
        {
            get { return lstReportElements; }
            set { lstReportElements = value; }
        }

        private decimal decPageOffset = 0;
        /// <summary>
        /// Vertical position in mm where the section is starting on the page. 
        /// </summary>
        public decimal PageOffset
        {
            get { return decPageOffset; }
            set { decPageOffset = value; }
        }

        private Boolean blnIsRemoved = false;
        public bool IsRemoved
        {
            get { return blnIsRemoved; }
            set { blnIsRemoved = value; }
        }

        #region Construction

        /// <summary>
        /// Builds an unsaved section; a null page keeps the default page 1.
        /// </summary>
        public CReportSection(String strSectionName, byte? bytPage)
        {
            this.strSectionName = strSectionName;

            if (bytPage != null)
                Page = bytPage.Value;
        }

        /// <summary>
        /// The result of Load is not kept, so if no row matches, the object keeps its defaults with
        /// a null ID.
        /// </summary>
        public CReportSection(int intID)
        {
            Load(intID);
        }

        /// <summary>
        /// Connection and transaction are set before InitObjectData so the element query and the
        /// created elements use them.
        /// </summary>
        public CReportSection(DataRow dr, SqlCeConnection cn, SqlCeTransaction trn)
        {
            this.Connection = cn;
            this.Transaction = trn;

            InitObjectData(dr);
        }

        public CReportSection(XmlNode xn)
        {
            ReadXml(xn);
        }

        /// <summary>
        /// Returns false if the connection cannot open, no row matches or the row cannot be
        /// converted; the connection is closed on both row paths before InitObjectData runs.
        /// </summary>
        private bool Load(int intID)
        {
            String strSql = "SELECT * FROM report_sections WHERE id = " + intID;

            if (!OpenConnection())
                return false;

            DataRow dr = GetFirstTableRow(GetDatabaseData(strSql, "report_sections"));

            if (dr == null)
            {
                CloseConnection();
                return false;
            }

            CloseConnection();

            return InitObjectData(dr);
        }

        #endregion

        #region IDatabase

        /// <summary>
        /// The section is written first so that a newly inserted section's ID exists before it is
        /// copied into each element's ReportSectionID. The first element that fails to save or
        /// delete stops the loop with false; elements after it are not touched and no element is
        /// removed from the list.
        /// </summary>
        public bool Save()
        {
            bool blnSuccess = false;

            if (ReportSectionAddDB())
            {
                foreach (CReportElement re in lstReportElements)
                {
                    re.Connection = Connection;
                    re.Transaction = Transaction;
                    re.ReportSectionID = intID;
                    if(re.IsRemoved)
                    {
                        if (!re.Delete())
                            return false;
                    }
                    else
                    {
                        if (!re.Save())
                            return false;
                    }

                }
                //remove removed elements
                lstReportElements.RemoveAll(re => re.IsRemoved);
                blnSuccess = true;    
            }

            return blnSuccess;
        }

        /// <summary>
        /// Removes the element rows before the section row, and runs the second statement only if
        /// the first succeeded. A section that was never saved (null ID) counts as deleted.
        /// </summary>
        public bool Delete()
        {
            if (intID == null)
                return true;

            String strSql = "DELETE FROM report_section_elements WHERE id_report_section =" + intID;
            bool blnSuccess = ExecuteNonQuery(strSql);

            if (blnSuccess)
            {
                strSql = "DELETE FROM report_sections WHERE id = " + intID;
                blnSuccess = ExecuteNonQuery(strSql);
            }

            return blnSuccess;
        }

        /// <summary>
        /// Copies the columns of a report_sections row into the fields, then appends one
        /// CReportElement per element row. Any conversion or lookup failure is traced, shown to the
        /// user and returns false; fields set before the failure keep their new values. Elements
        /// are appended to any already in the list, not replacing them.
        /// </summary>
        private bool InitObjectData(DataRow dr)
        {
            if (dr == null)
                return false;

            try
            {
                CTrace.TraceStartMethod(dr);

                intID = Convert.ToInt32(dr["id"]);
                intReportConfigID = Convert.ToInt32(dr["id_report_config"]);
                bytPage = Convert.ToByte(dr["page"]);
                strSectionName = Convert.ToString(dr["section_name"]);
                blnIsVisible = Convert.ToBoolean(dr["is_visible"]);
                decHeight = Convert.ToDecimal(dr["height"]);
                blnPrintOnFirstPage = Convert.ToBoolean(dr["print_on_first_page"]);
                blnPrintOnLastPage = Convert.ToBoolean(dr["print_on_last_page"]);

                // Depends on intID, so it must run after the id column has been read.
                DataTable dt = GetReportSectionElements();

                if (dt != null)
                {
                    foreach (DataRow drReportSectionElement in dt.Rows)
                        lstReportElements.Add(new CReportElement(drReportSectionElement, Connection, Transaction));
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments eea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
                CException.ShowException(eea);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        private bool ReportSectionAddDB()
        {
            try
            {
                SqlCeParameter prId = new SqlCeParameter("@id", SqlDbType.Int) { Value = (intID != null ? intID : -1) };
                SqlCeParameter prReportConfigId = new SqlCeParameter("@id_report_config", SqlDbType.Int) { Value = intReportConfigID };
                SqlCeParameter prPage = new SqlCeParameter("@page", SqlDbType.TinyInt) { Value = bytPage };
                SqlCeParameter prSectionName = new SqlCeParameter("@section_name", SqlDbType.NVarChar, 30) { Value = strSectionName };
                SqlCeParameter prIsVisible = new SqlCeParameter("@is_visible", SqlDbType.Bit) { Value = blnIsVisible };
                SqlCeParameter prHeight = new SqlCeParameter("@height", SqlDbType.Decimal) { Value = decHeight };
                // The print flags are sent as 1 or 0, while is_visible is passed as a bool.
                SqlCeParameter prPrintOnFirstPage = new SqlCeParameter("@print_on_first_page", SqlDbType.Bit) { Value = blnPrintOnFirstPage ? 1 : 0 };
                SqlCeParameter prPrintOnLastPage = new SqlCeParameter("@print_on_last_page", SqlDbType.Bit) { Value = blnPrintOnLastPage ? 1 : 0 };

                List<SqlCeParameter> lstParameters = new List<SqlCeParameter>() { prId, prReportConfigId, prPage, prSectionName, prIsVisible, prHeight, prPrintOnFirstPage, prPrintOnLastPage };

                string strSql = "SELECT id FROM report_sections WHERE id = @id";

                int? intReportSectionID = GetScalarInt(strSql, lstParameters);

                if (intReportSectionID == 0)//does not exist
                {
                    strSql = "INSERT report_sections (";
                    strSql += "id_report_config,";
                    strSql += "section_name,";
                    strSql += "page,";
                    strSql += "is_visible,";
                    strSql += "height,";
                    strSql += "print_on_first_page,";
                    strSql += "print_on_last_page)";
                    strSql += "VALUES (";
                    strSql += "@id_report_config,";
                    strSql += "@section_name,";
                    strSql += "@page,";
                    strSql += "@is_visible,";
                    strSql += "@height,";
                    strSql += "@print_on_first_page,";
                    strSql += "@print_on_last_page)";

                    if (!ExecuteNonQuery(strSql, lstParameters))
                        return false;

                    // Save relies on this value when it sets the elements' ReportSectionID.
                    intID = GetIdentity();

                    return true;
                }
                else
                {
                    strSql = "UPDATE report_Sections SET ";
                    strSql += "height = @height,";
                    strSql += "is_visible = @is_visible,";
                    strSql += "page = @page,";
                    strSql += "print_on_first_page=@print_on_first_page,";
                    strSql += "print_on_last_page=@print_on_last_page ";
                    strSql += "WHERE id=@id";
                    return ExecuteNonQuery(strSql, lstParameters);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments eea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
                CException.ShowException(eea);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Returns all element rows for this section's ID, or null after a traced and shown error;
        /// InitObjectData then adds no elements.
        /// </summary>
        private DataTable GetReportSectionElements()
        {
            try
            {
                CTrace.TraceStartMethod();

                String strSql = "SELECT * FROM report_section_elements WHERE id_report_section=" + intID;

                DataTable dt = GetDatabaseData(strSql, "report_section_selements");

                return dt;

            }
            catch (Exception ex)
            {
                ErrorEventArguments eea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
                CException.ShowException(eea);

                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        #endregion

        /// <summary>
        /// Body lives directly under Report, every other section under Report/Page. Errors are
        /// traced and shown but not thrown, so the caller sees no failure.
        /// </summary>
        public void UpdateReportDocument(XmlDocument xd, XmlNamespaceManager ns)
        {
            try
            {
                CTrace.TraceStartMethod(xd, ns);

                // For SectionName "PageHeader" the path is ns:Report/ns:Page/ns:PageHeader; for
                // "Body" it is ns:Report/ns:Body.
                String strSectionFullPath = SectionName == "Body"? "ns:Report/ns:" + SectionName : "ns:Report/ns:Page/ns:" + SectionName; 

                XmlNode xn = xd.SelectSingleNode(strSectionFullPath, ns);

                // create @strSectionName if not exists
                if (xn == null)
                {
                    // Only PageHeader, PageFooter and Body are created here; a missing node with
                    // any other name stays missing, yet the element loop below still runs.
                    switch (strSectionName)
                    {
                        case "PageHeader":
                        case "PageFooter":
                            {
                                // if there are any elements (textboxes) inside section then create it
                                if (lstReportElements.Count > 0)
                                {
                                    // New nodes take the namespace URI of the existing Page node,
                                    // so they sit in the document's namespace and later
                                    // ns-prefixed queries can find them.
                                    XmlNode xnPage = xd.SelectSingleNode("ns:Report/ns:Page", ns);
                                    xn = xd.CreateElement(strSectionName, xnPage.NamespaceURI);
                                    xn.AppendChild(xd.CreateElement("Height", xnPage.NamespaceURI));
                                    xn.AppendChild(xd.CreateElement("PrintOnFirstPage", xnPage.NamespaceURI));
                                    xn.AppendChild(xd.CreateElement("PrintOnLastPage", xnPage.NamespaceURI));

                                    if (lstReportElements.Count > 0)
                                        xn.AppendChild(xd.CreateElement("ReportItems", xnPage.NamespaceURI));

                                    // XmlConvert writes culture-independent text, so a height of
                                    // 80 becomes "80mm" and the flags become lowercase true or
                                    // false.
                                    xn["Height"].InnerText = XmlConvert.ToString(decHeight) + "mm";
                                    xn["PrintOnFirstPage"].InnerText = XmlConvert.ToString(blnPrintOnFirstPage);
                                    xn["PrintOnLastPage"].InnerText = XmlConvert.ToString(blnPrintOnLastPage);

                                    xnPage.AppendChild(xn);
                                }
                                break;
                            }
                        case "Body":
                            {
                                // Body gets ReportItems only when there are elements, then its
                                // Height, and is appended as the last child of Report.
                                XmlNode xnReport = xd.SelectSingleNode("ns:Report", ns);
                                xn = xd.CreateElement(strSectionName, xnReport.NamespaceURI);

                                if (lstReportElements.Count > 0)
                                    xn.AppendChild(xd.CreateElement("ReportItems", xnReport.NamespaceURI));

                                xn.AppendChild(xd.CreateElement("Height", xnReport.NamespaceURI));
                                xn["Height"].InnerText = XmlConvert.ToString(decHeight) + "mm";

                                xnReport.AppendChild(xn);
                                break;
                            }
                    }
                }

                // Each element is passed this section together with the document and namespace
                // manager.
                foreach (CReportElement re in lstReportElements)
                    re.UpdateReportDocument(this, xd, ns);
            }
            catch (Exception ex)
            {
                ErrorEventArguments eea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, eea);
                CException.ShowException(eea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        #region IXmlCommunication implementation

        /// <summary>
        /// Uses report_section as the wrapping element name.
        /// </summary>
        public override void WriteXml(XmlWriter xw)
        {
            WriteXml(xw, "report_section");
        }

        public override void WriteXml(XmlWriter xw, string strStartElementName)
        {
            xw.WriteStartElement(strStartElementName);
            // A null ID or config ID writes an empty attribute, since ToString on a nullable
            // without a value returns an empty string.
            xw.WriteAttributeString("id", ID.ToString());
            xw.WriteAttributeString("id_report_config", ReportConfigID.ToString());

            xw.WriteElementString("section_name", strSectionName);
            xw.WriteElementString("is_visible", XmlConvert.ToString(blnIsVisible));
            xw.WriteElementString("height", XmlConvert.ToString(decHeight));
            xw.WriteElementString("page", XmlConvert.ToString(bytPage));
            xw.WriteElementString("print_on_first_page", XmlConvert.ToString(blnPrintOnFirstPage));
            xw.WriteElementString("print_on_last_page", XmlConvert.ToString(blnPrintOnLastPage));

            // ReadXml reads elements from report_section_elements/report_section_element, so the
            // element writer's name has to match that path.
            xw.WriteStartElement("report_section_elements");
            foreach (CReportElement re in lstReportElements)
                re.WriteXml(xw);
            xw.WriteEndElement();

            xw.WriteEndElement();// strStartElementName
        }

        public void ReadXml(XmlNode xn)
        {
            strSectionName = xn["section_name"].InnerText;
            blnIsVisible = XmlConvert.ToBoolean(xn["is_visible"].InnerText);
            decHeight = XmlConvert.ToDecimal(xn["height"].InnerText);
            bytPage = XmlConvert.ToByte(xn["page"].InnerText);
            blnPrintOnFirstPage = XmlConvert.ToBoolean(xn["print_on_first_page"].InnerText);
            blnPrintOnLastPage = XmlConvert.ToBoolean(xn["print_on_last_page"].InnerText);

            // Elements are appended to any already in the list.
            XmlNodeList n1 = xn.SelectNodes("report_section_elements/report_section_element");

            foreach (XmlNode xnSectionElement in n1)
                lstReportElements.Add(new CReportElement(xnSectionElement));
        }
        #endregion
    }
}
