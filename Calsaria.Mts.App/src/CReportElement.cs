/*
 * Holds the layout, style and content settings of one element in a report section. It moves those
 * settings between a SQL Server Compact table, a designer control and report-definition XML. An
 * element is filled from a database row, from a control's position scaled by a factor, or from an
 * XML node, or it keeps its defaults. Save then inserts or updates its row and keeps the new
 * identity, so later saves become updates. The report methods find the ReportItems node of a
 * section in the report XML and append picture, text or page-break rectangle items there, sized
 * from the element's decimal geometry.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Database;
using Microsoft.Reporting.WinForms;
using Calsaria.Mts.Measurement;
using System.IO.Ports;
using System.Data.SqlServerCe;

namespace Calsaria.Mts.App
{
    [Serializable]
    [TypeConverter(typeof(CPropertySortConverter))]
    public partial class CReportElement : CDatabase, IReportElement, ICloneable
    {
        
        #region Members

        /// <summary>
        /// Section reference kept on the instance; the report methods shown take the section as a
        /// parameter instead of reading this field.
        /// </summary>
        private CReportSection rs = null;
        private int? intID = null;
        private int? intReportSectionID = null;
        /// <summary>
        /// Page number of the element, set only by the control-based constructor; Save does not
        /// write it.
        /// </summary>
        private byte bytPage = 1;
        /// <summary>
        /// Factor for turning control pixels into report units; the control-based constructor
        /// receives its own factor and does not store it here.
        /// </summary>
        private decimal decScaleFactor = 1;

        // style
        private enmReportElementType elementType;
        private ContentAlignment alignment = ContentAlignment.MiddleLeft;
        private string strElementName = "";
        /// <summary>
        /// Default font until InitObjectData(DataRow) rebuilds it from the stored name, size and
        /// style flags.
        /// </summary>
        private Font fnt = new Font("Calibri", 12);
        private Color clrBackColor = Color.White;
        private Color clrForeColor = Color.Black;
        private enmBorderStyle borderStyle = enmBorderStyle.None;
        private byte bytThickness = 1;

        //geometry
        private decimal decX = 0;
        private decimal decY = 0;
        private decimal decWidth = 0;
        private decimal decHeight = 0;
        private bool blnIsVisible = true;
        private bool blnCanGrow = false;
        private bool blnIsImageVisible = true;
        private bool blnIsTextVisible = true;
        private bool blnIsPageNumberAutomatic = true;
        private int intCurrentPage = 1;
        private int intLastPage = 1;
        /// <summary>
        /// Kept only in memory; neither Save nor InitObjectData(DataRow) touches it.
        /// </summary>
        private Point ptOriginLocation = new Point(0,0);

        // content
        private enmReportTextContentType textContentType = enmReportTextContentType.FixReportTexts;
        private enmModuleType moduleType = enmModuleType.AllModules;
        private enmReportPredefinedValue textPredefinedValue = enmReportPredefinedValue.Unknown;
        private enmAssessmentType assessmentType = enmAssessmentType.Journal;
        private System.Windows.Forms.Orientation orientation = System.Windows.Forms.Orientation.Horizontal;
        private string strText = "";
        private string strFormat = "";
        private Image img = null;
        private enmCameraView cameraView = enmCameraView.Default;
        private bool blnCreatePageBreak = false;

        /// <summary>
        /// These two flags are not part of the stored row, so they last only as long as this
        /// instance.
        /// </summary>
        private bool blnIsRemoved = false;
        private bool blnIsMoved = false;

        /// <summary>
        /// Static, so one measurement is shared by every element in the process rather than held
        /// per element.
        /// </summary>
        public static CMeasurement objMeasurement;

        #endregion

        #region Public properties

        /// <summary>
        /// Null until the element is loaded from or inserted into the database; Save and Delete
        /// branch on it, and Browsable(false) hides it from a PropertyGrid.
        /// </summary>
        [Browsable(false)]
        public int? ID
        {
            get { return intID; }
            set { intID = value; }
        }
        /// <summary>
        /// Foreign key to the owning section; Save sends it on insert only, so changing it later
        /// does not move an existing row.
        /// </summary>
        [Browsable(false)]
        public int? ReportSectionID
        {
            get { return intReportSectionID; }
            set { intReportSectionID = value; }
        }

        /// <summary>
        /// Hidden from the property grid; no method shown reads it.
        /// </summary>
        [Browsable(false)]
        public decimal ScaleFactor
        {
            get { return decScaleFactor; }
            set { decScaleFactor = value; }
        }

        // style

        public enmReportElementType ElementType
        {
            get { return elementType; }
            set { elementType = value; }
        }

        /// <summary>
        /// Saved as NVarChar(40).
        /// </summary>
        public string ElementName
        {
            get { return strElementName; }
            set { strElementName = value; }
        }

        public ContentAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        /// <summary>
        /// Stored as name (NVarChar(15)), size and bold/italic/underline flags, and rebuilt from
        /// those on load, so other font settings are lost on a round trip.
        /// </summary>
        public Font Font
        {
            get { return fnt; }
            set { fnt = value; }
        }

        public Color ForeColor
        {
            get { return clrForeColor; }
            set { clrForeColor = value; }
        }

        public Color BackColor
        {
            get { return clrBackColor; }
            set { clrBackColor = value; }
        }

        public byte Thickness
        {
            get { return bytThickness; }
            set { bytThickness = value; }
        }

        public enmBorderStyle Border
        {
            get { return borderStyle; }
            set { borderStyle = value; }
        }

        // geometry

        public decimal X
        {
            get { return decX; }
            set  {decX = value;}
        }

        public decimal Y
        {
            get { return decY; }
            set { decY = value; }
        }

        /// <summary>
        /// For a picture-label, the part of this width that equals ControlHeight is used by the
        /// picture and the rest by the text.
        /// </summary>
        public decimal ControlWidth
        {
            get { return decWidth; }
            set { decWidth = value; }
        }

        public decimal ControlHeight
        {
            get { return decHeight; }
            set { decHeight = value; }
        }

        public bool IsVisible
        {
            get { return blnIsVisible; }
            set { blnIsVisible = value; }
        }

        public bool CanGrow
        {
            get { return blnCanGrow; }
            set { blnCanGrow = value; }
        }

        public bool IsImageVisible
        {
            get { return blnIsImageVisible; }
            set { blnIsImageVisible = value; }
        }

        public bool IsTextVisible
        {
            get { return blnIsTextVisible; }
            set { blnIsTextVisible = value; }
        }

        public enmReportTextContentType TextContentType
        {
            get { return textContentType; }
            set { textContentType = value; }
        }

        public enmModuleType ModuleType
        {
            get { return moduleType; }
            set { moduleType = value; }
        }

        public enmReportPredefinedValue TextPredefinedValue
        {
            get { return textPredefinedValue; }
            set { textPredefinedValue = value; }
        }

        public enmAssessmentType AssessmentType
        {
            get { return assessmentType; }
            set { assessmentType = value; }
        }

        public System.Windows.Forms.Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }
        
        /// <summary>
        /// Saved as NVarChar(1024).
        /// </summary>
        public string Text
        {
            get { return strText; }
            set { strText = value; }
        }

        /// <summary>
        /// Saved as NVarChar(20); the control-based constructor presets it for PrintDate and
        /// PageNumber elements.
        /// </summary>
        public string Format
        {
            get { return strFormat; }
            set { strFormat = value; }
        }

        public Image Image
        {
            get { return img; }
            set { img = value; }
        }

        public enmCameraView CameraView
        {
            get { return cameraView; }
            set { cameraView = value; }
        }

        /// <summary>
        /// Stored in is_page_number_automatic along with CurrentPage and LastPage.
        /// </summary>
        public bool IsPageNumberAutoamtic
        {
            get { return blnIsPageNumberAutomatic; }
            set { blnIsPageNumberAutomatic = value; }
        }

        public int CurrentPage
        {
            get { return intCurrentPage; }
            set { intCurrentPage = value; }
        }

        public int LastPage
        {
            get { return intLastPage; }
            set { intLastPage = value; }
        }

        public Point OriginLocation
        {
            get { return ptOriginLocation; }
            set { ptOriginLocation = value; }
        }

        /// <summary>
        /// Marks the element as removed in memory; Delete must still be called to remove its row.
        /// </summary>
        public bool IsRemoved
        {
            get { return blnIsRemoved; }
            set { blnIsRemoved = value; }
        }

        public bool IsMoved
        {
            get { return blnIsMoved; }
            set { blnIsMoved = value; }
        }

        /// <summary>
        /// Not saved to the database; CreatePageBreakRectangle uses Y, not this flag, to place the
        /// break.
        /// </summary>
        public bool CreatePageBreak
        {
            get { return blnCreatePageBreak; }
            set { blnCreatePageBreak = value; }
        }

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Leaves every field at its default; ID stays null, so the first Save inserts.
        /// </summary>
        public CReportElement()
        {
        }

        /// <summary>
        /// Only the element type is set; style and geometry keep their field defaults.
        /// </summary>
        public CReportElement(enmReportElementType elementType)
        {
            this.elementType = elementType;
        }

        /// <summary>
        /// The control must implement IReportElement, since InitObjectData casts it to read the
        /// element type; any other control throws InvalidCastException.
        /// </summary>
        public CReportElement(byte bytPage, Control ctl, decimal decScaleFactor)
        {
            this.bytPage = bytPage;
            InitObjectData(ctl, decScaleFactor);
        }

        /// <summary>
        /// Loads the row with this id; Load's result is ignored, so if no row matches the fields
        /// keep their defaults.
        /// </summary>
        public CReportElement(int intID)
        {
            this.Load(intID);
        }

        /// <summary>
        /// Connection and transaction are assigned before the row is read, so this object works
        /// inside the caller's open connection and transaction.
        /// </summary>
        public CReportElement(DataRow dr, SqlCeConnection cn, SqlCeTransaction trn)
        {
            this.Connection = cn;
            this.Transaction = trn;
            this.InitObjectData(dr);
        }

        public CReportElement(XmlNode xn)
        {
            this.ReadXml(xn);
        }
        #endregion

        #region Database related

        /// <summary>
        /// Reads one element row joined with its font row and fills the fields from it; returns
        /// false if the connection cannot be opened or no row matches.
        /// </summary>
        private bool Load(int intID)
        {
            if (!OpenConnection())
                return false;
            
            string strSQL = "SELECT * FROM report_section_elements ";
            strSQL +=        "INNER JOIN fonts ON fonts.id = report_section_elements.id_font ";
            // The id is an int, so it is appended to the SQL text directly.
            strSQL += "WHERE report_section_elements.id = " + intID.ToString();
            DataRow dr = GetFirstTableRow(GetDatabaseData(strSQL, "report_elements"));
            // No matching row: the connection is closed here and the method reports failure
            // without touching any field.
            if (dr == null)
            {
                CloseConnection();
                return false;
            }          
            // Success depends on every column converting in InitObjectData; one bad value makes
            // the whole load return false.
            return this.InitObjectData(dr);
        }

        public bool Save()
        {
            try
            {
                // Every parameter is built once and shared by the existence check, the insert and
                // the update; each statement uses only the names it refers to. A missing ID is
                // sent as -1 for @id, so the check finds no row and the element is inserted.
                CTrace.TraceStartMethod();

                // insert/update

                SqlCeParameter para_id = new SqlCeParameter("@id", SqlDbType.Int) {Value = !intID.HasValue ? -1 : intID};
                SqlCeParameter para_id_report_section = new SqlCeParameter("@id_report_section", SqlDbType.Int) { Value = intReportSectionID };
                SqlCeParameter para_element_name = new SqlCeParameter("@element_name", SqlDbType.NVarChar, 40) { Value = strElementName };
                SqlCeParameter para_element_type = new SqlCeParameter("@element_type", SqlDbType.TinyInt) { Value = (byte)elementType };
                SqlCeParameter para_alignment = new SqlCeParameter("@alignment", SqlDbType.TinyInt) { Value = (byte)alignment };
                SqlCeParameter para_can_grow = new SqlCeParameter("@can_grow", SqlDbType.Bit) { Value = blnCanGrow ? 1 : 0 };

                SqlCeParameter para_x = new SqlCeParameter("@x", SqlDbType.Decimal) { Value = decX };
                SqlCeParameter para_y = new SqlCeParameter("@y", SqlDbType.Decimal) { Value = decY };
                SqlCeParameter para_width = new SqlCeParameter("@width", SqlDbType.Decimal) { Value = decWidth };
                SqlCeParameter para_height = new SqlCeParameter("@height", SqlDbType.Decimal) { Value = decHeight };

                SqlCeParameter para_font_name = new SqlCeParameter("@font_name", SqlDbType.NVarChar, 15) { Value = fnt.Name};
                SqlCeParameter para_font_size = new SqlCeParameter("@font_size", SqlDbType.Decimal) { Value = fnt.Size};
                SqlCeParameter para_is_bold = new SqlCeParameter("@is_bold", SqlDbType.Bit) { Value = fnt.Bold ? 1 : 0 };
                SqlCeParameter para_is_italic = new SqlCeParameter("@is_italic", SqlDbType.Bit) { Value = fnt.Italic ? 1 : 0 };
                SqlCeParameter para_is_underline = new SqlCeParameter("@is_underline", SqlDbType.Bit) { Value = fnt.Underline ? 1 : 0 };
                SqlCeParameter para_is_visible = new SqlCeParameter("@is_visible", SqlDbType.Bit) { Value = blnIsVisible ? 1 : 0 };
                SqlCeParameter para_is_text_visible = new SqlCeParameter("@is_text_visible", SqlDbType.Bit) { Value = blnIsTextVisible ? 1 : 0 };
                SqlCeParameter para_is_image_visible = new SqlCeParameter("@is_image_visible", SqlDbType.Bit) { Value = blnIsImageVisible ? 1 : 0 };
                SqlCeParameter para_is_page_number_automatic = new SqlCeParameter("@is_page_number_automatic", SqlDbType.Bit) { Value = blnIsPageNumberAutomatic ? 1 : 0 };

                SqlCeParameter para_current_page = new SqlCeParameter("@current_page", SqlDbType.Int) { Value = intCurrentPage };
                SqlCeParameter para_last_page = new SqlCeParameter("@last_page", SqlDbType.Int) { Value = intLastPage };

                SqlCeParameter para_text_content_type = new SqlCeParameter("@text_content_type", SqlDbType.TinyInt) { Value = (byte)textContentType };
                SqlCeParameter para_module_type = new SqlCeParameter("@module_type", SqlDbType.TinyInt) { Value = (byte)moduleType };
                SqlCeParameter para_text_predefined_value = new SqlCeParameter("@text_predefined_value", SqlDbType.Int) { Value = (int)textPredefinedValue };
                SqlCeParameter para_assessment_type = new SqlCeParameter("@assessment_type", SqlDbType.TinyInt) { Value = (byte)assessmentType };
                SqlCeParameter para_orientation = new SqlCeParameter("@orientation", SqlDbType.TinyInt) { Value = (byte)orientation };
                SqlCeParameter para_text = new SqlCeParameter("@text", SqlDbType.NVarChar, 1024) { Value = strText };
                SqlCeParameter para_format = new SqlCeParameter("@Format", SqlDbType.NVarChar, 20) { Value = strFormat };

                SqlCeParameter para_forecolor = new SqlCeParameter("@forecolor", SqlDbType.Int) { Value = clrForeColor.ToArgb() };
                SqlCeParameter para_backcolor = new SqlCeParameter("@backcolor", SqlDbType.Int) { Value = clrBackColor.ToArgb() };
                SqlCeParameter para_border_style = new SqlCeParameter("@border_style", SqlDbType.TinyInt) { Value = (byte)borderStyle };
                SqlCeParameter para_thickness = new SqlCeParameter("@thickness", SqlDbType.TinyInt) { Value = bytThickness };

                SqlCeParameter para_image = new SqlCeParameter("@image", SqlDbType.Image);
                SqlCeParameter para_camera_view = new SqlCeParameter("@camera_view", SqlDbType.TinyInt) { Value = (byte)cameraView };

                // A missing image is stored as DBNull; otherwise the image is turned into bytes
                // with ImageToByteArray, and InitObjectData reverses this with ByteArrayToImage.
                if (img == null)
                    para_image.Value = System.DBNull.Value;
                else
                    para_image.Value = ImageToByteArray(img);

                // parameters

                List<SqlCeParameter> paras = new List<SqlCeParameter>() 
                {
                    para_id,
                    para_id_report_section,
                    para_element_name,
                    para_element_type,
                    para_alignment,
                    para_can_grow,

                    para_x,
                    para_y,
                    para_width,
                    para_height,
                    
                    para_font_name,
                    para_font_size,
                    para_is_bold,
                    para_is_italic,
                    para_is_underline,
                    para_is_visible,
                    para_is_image_visible,
                    para_is_text_visible,
                    para_is_page_number_automatic,

                    para_current_page,
                    para_last_page,

                    para_text_content_type,
                    para_module_type,
                    para_text_predefined_value,
                    para_assessment_type,
                    para_orientation,
                    para_text,
                    para_format,
                    para_image,
                    para_camera_view,

                    para_forecolor,
                    para_backcolor,
                    para_border_style,
                    para_thickness
                };

                // query scalar
                string strSQL = "SELECT id FROM report_section_elements WHERE id = @id";

                // A result of 0 is taken as no existing row for @id and leads to an insert; any
                // other result leads to an update of that row.
                if (GetScalarInt(strSQL, paras) == 0)
                {
                    // The insert lists every stored column except id, which the database assigns.
                    strSQL = "INSERT report_section_elements ";
                    strSQL += "(";
                    strSQL += "id_report_section,";
                    strSQL += "element_name,";
                    strSQL += "element_type,";
                    strSQL += "alignment,";
                    strSQL += "can_grow,";
                    strSQL += "x,";
                    strSQL += "y,";
                    strSQL += "width,";
                    strSQL += "height,";
                    strSQL += "font_name,";
                    strSQL += "font_size,";
                    strSQL += "is_bold,";
                    strSQL += "is_italic,";
                    strSQL += "is_underline,";
                    strSQL += "is_visible,";
                    strSQL += "is_text_visible,";
                    strSQL += "is_image_visible,";
                    strSQL += "is_page_number_automatic,";
                    strSQL += "current_page,";
                    strSQL += "last_page,";
                    strSQL += "text_content_type,";
                    strSQL += "module_type,";
                    strSQL += "text_predefined_value,";
                    strSQL += "assessment_type,";
                    strSQL += "orientation,";
                    strSQL += "text,";
                    strSQL += "format,";
                    strSQL += "forecolor,";
                    strSQL += "backcolor,";
                    strSQL += "border_style,";
                    strSQL += "thickness,";
                    strSQL += "image,";
                    strSQL += "camera_view)";
                    strSQL += "VALUES (";
                    strSQL += "@id_report_section,";
                    strSQL += "@element_name,";
                    strSQL += "@element_type,";
                    strSQL += "@alignment,";
                    strSQL += "@can_grow,";
                    strSQL += "@x,";
                    strSQL += "@y,";
                    strSQL += "@width,";
                    strSQL += "@height,";
                    strSQL += "@font_name,";
                    strSQL += "@font_size,";
                    strSQL += "@is_bold,";
                    strSQL += "@is_italic,";
                    strSQL += "@is_underline,";
                    strSQL += "@is_visible,";
                    strSQL += "@is_text_visible,";
                    strSQL += "@is_image_visible,";
                    strSQL += "@is_page_number_automatic,";
                    strSQL += "@current_page,";
                    strSQL += "@last_page,";
                    strSQL += "@text_content_type,";
                    strSQL += "@module_type,";
                    strSQL += "@text_predefined_value,";
                    strSQL += "@assessment_type,";
                    strSQL += "@orientation,";
                    strSQL += "@text,";
                    strSQL += "@format,";
                    strSQL += "@forecolor,";
                    strSQL += "@backcolor,";
                    strSQL += "@border_style,";
                    strSQL += "@thickness,";
                    strSQL += "@image,";
                    strSQL += "@camera_view)";
                    
                    // A failed insert returns false and leaves intID unchanged, so the next Save
                    // tries to insert again.
                    if (!ExecuteNonQuery(strSQL, paras))
                        return false;

                    // Keeping the identity here makes the next Save find the row and update it
                    // instead of inserting a duplicate.
                    intID = GetIdentity();

                    return true;
                }
                else
                {
                    // The update writes every stored column except id, id_report_section and
                    // element_type, so an element cannot change section or type through Save.
                    strSQL = "UPDATE report_section_elements SET ";
                    strSQL += "element_name = @element_name,";
                    strSQL += "alignment = @alignment,";
                    strSQL += "can_grow = @can_grow,";
                    strSQL += "x = @x,";
                    strSQL += "y = @y,";
                    strSQL += "width = @width,";
                    strSQL += "height = @height,";
                    strSQL += "font_name = @font_name,";
                    strSQL += "font_size = @font_size,";
                    strSQL += "is_bold = @is_bold,";
                    strSQL += "is_italic = @is_italic,";
                    strSQL += "is_underline = @is_underline,";
                    strSQL += "is_visible = @is_visible,";
                    strSQL += "is_text_visible = @is_text_visible,";
                    strSQL += "is_image_visible = @is_image_visible,";
                    strSQL += "is_page_number_automatic = @is_page_number_automatic,";
                    strSQL += "current_page = @current_page,";
                    strSQL += "last_page = @last_page,";
                    strSQL += "text_content_type = @text_content_type,";
                    strSQL += "module_type = @module_type,";
                    strSQL += "text_predefined_value = @text_predefined_Value,";
                    strSQL += "assessment_type = @assessment_type,";
                    strSQL += "orientation = @orientation,";
                    strSQL += "text = @text,";
                    strSQL += "format = @format,";
                    strSQL += "forecolor = @forecolor,";
                    strSQL += "backcolor = @backcolor,";
                    strSQL += "border_style = @border_style,";
                    strSQL += "thickness = @thickness,";
                    strSQL += "image = @image,";
                    strSQL += "camera_view = @camera_view ";
                    strSQL += "WHERE id = @id";
                    
                    return ExecuteNonQuery(strSQL, paras);
                }
               
            }
            catch (Exception ex)
            {
                // Any exception is traced and shown to the user, and Save returns false instead of
                // rethrowing.
                ErrorEventArguments args = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early returns above, so each TraceStartMethod
                // has a matching end.
                CTrace.TraceEndMethod();
            }
        }

        public bool Delete()
        {
            // An element with no ID was never saved, so there is no row to delete and the call
            // counts as success.
            if (!intID.HasValue)
                return true;

            string strSQL = "DELETE FROM report_section_elements WHERE id = " + intID.ToString();
            return ExecuteNonQuery(strSQL);
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Copies one element row into the fields, converting each stored number back to its enum.
        /// The font and the alignment fallback come last. Any missing column or failed conversion
        /// ends in the catch and returns false, and the fields already set keep their new values.
        /// </summary>
        private bool InitObjectData(DataRow dr)
        {
            try
            {
                CTrace.TraceStartMethod(dr);

                this.intID = Convert.ToInt32(dr["id"]);
                this.intReportSectionID = Convert.ToInt32(dr["id_report_section"]);
                this.elementType = (enmReportElementType)Convert.ToByte(dr["element_type"]);
                this.strElementName = Convert.ToString(dr["element_name"]);

                this.decX = Convert.ToDecimal(dr["x"]);
                this.decY = Convert.ToDecimal(dr["y"]);
                this.decWidth = Convert.ToDecimal(dr["width"]);
                this.decHeight = Convert.ToDecimal(dr["height"]);

                // Read as Int16, not byte, and cast to ContentAlignment.
                this.alignment = (ContentAlignment)Convert.ToInt16(dr["alignment"]);
                this.blnCanGrow = Convert.ToBoolean(dr["can_grow"]);
                this.blnIsVisible = Convert.ToBoolean(dr["is_visible"]);
                this.blnIsTextVisible = Convert.ToBoolean(dr["is_text_visible"]);
                this.blnIsImageVisible = Convert.ToBoolean(dr["is_image_visible"]);
                this.blnIsPageNumberAutomatic = Convert.ToBoolean(dr["is_page_number_automatic"]);
                this.intCurrentPage = Convert.ToInt32(dr["current_page"]);
                this.intLastPage = Convert.ToInt32(dr["last_page"]);

                this.textContentType = (enmReportTextContentType)Convert.ToByte(dr["text_content_type"]);
                this.moduleType = (enmModuleType)Convert.ToByte(dr["module_type"]);
                this.textPredefinedValue = (enmReportPredefinedValue)Convert.ToInt32(dr["text_predefined_Value"]);
                this.assessmentType = (enmAssessmentType)Convert.ToByte(dr["assessment_type"]);
                this.orientation = (Orientation)Convert.ToByte(dr["orientation"]);
                this.strText = Convert.ToString(dr["text"]);
                this.strFormat = Convert.ToString(dr["format"]);
                
                // Colours are stored with ToArgb as one 32-bit int holding alpha, red, green and
                // blue; FromArgb restores all four, for example -1 becomes opaque white.
                this.clrBackColor = Color.FromArgb(Convert.ToInt32(dr["backcolor"]));
                this.clrForeColor = Color.FromArgb(Convert.ToInt32(dr["forecolor"]));
                this.borderStyle = (enmBorderStyle)Convert.ToByte(dr["border_style"]);
                this.bytThickness = Convert.ToByte(dr["thickness"]);

                // A DBNull image column yields no image instead of an empty byte array.
                this.img = dr["image"] == System.DBNull.Value ? null : ByteArrayToImage((Byte[])dr["image"]);

                this.cameraView = (enmCameraView)Convert.ToByte(dr["camera_view"]);

                string strFontName = Convert.ToString(dr["font_name"]);
                // Size is read as double and narrowed to float because the Font constructor takes
                // float.
                float fltFontSize = (float)Convert.ToDouble(dr["font_size"]);

                bool blnIsBold = Convert.ToBoolean(dr["is_bold"]);
                bool blnIsItalic = Convert.ToBoolean(dr["is_italic"]);
                bool blnIsUnderline = Convert.ToBoolean(dr["is_underline"]);

                // Style flags are combined with OR, so a row with is_bold and is_italic set gives
                // Bold | Italic, and none set gives Regular.
                FontStyle fst = FontStyle.Regular;
                if (blnIsBold)
                    fst |= FontStyle.Bold;
                if (blnIsItalic)
                    fst |= FontStyle.Italic;
                if (blnIsUnderline)
                    fst |= FontStyle.Underline;

                this.fnt = new Font(strFontName, fltFontSize, fst);

                // ContentAlignment has no member with value 0, so a stored 0 is replaced by the
                // default MiddleLeft.
                if (this.alignment == 0)
                    this.alignment = ContentAlignment.MiddleLeft;

                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments args = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Converts a designer control into report geometry by multiplying its pixel position and
        /// size by the scale factor. For example, a control at (100, 50) sized 200×30 with factor
        /// 0.01 gives X = 1.00, Y = 0.50, width 2.00 and height 0.30.
        /// </summary>
        private void InitObjectData(Control ctl, decimal decScaleFactor)
        {   
            this.decX = (decimal)ctl.Location.X * decScaleFactor;
            this.decY = (decimal)ctl.Location.Y * decScaleFactor;
            this.decWidth = (decimal)ctl.Width * decScaleFactor;
            this.decHeight = (decimal)ctl.Height * decScaleFactor;
            // Only position, size, visibility and element type come from the control; font,
            // colours and text keep their defaults.
            blnIsVisible = ctl.Visible;

            elementType = ((IReportElement)ctl).ElementType;
            // New date and page-number elements get a starting format; other types keep an empty
            // format.
            switch (elementType)
            {
                case enmReportElementType.PrintDate:
                    strFormat = "dd.MM.yyyy";
                    break;
                case enmReportElementType.PageNumber:
                    strFormat = "/";
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Report methods

        /// <summary>
        /// Lays out a picture-label as a square picture on the left with text filling the rest of
        /// the width. For example, with X 1, width 3 and height 0.5 and both parts visible, the
        /// picture is 0.5 wide and the text starts at 1.5 and is 2.5 wide.
        /// </summary>
        private void AddPictureLabelToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
        {
            // construct report item XPath
            string strXPath = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" : "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";

            // get report items node
            XmlNode xnReportItems = xd.SelectSingleNode(strXPath, ns);

            // With the text hidden, the picture takes the full element width instead of a square
            // the size of the height.
            decimal decPictureWidth = this.blnIsTextVisible ? this.decHeight : this.decWidth;

            if (this.blnIsImageVisible)
            {
                AddPictureToReport(decPictureWidth, "FitProportional", xnReportItems, xd, ns);
            }

            // With the image hidden, the text starts at X and uses the full width.
            decimal decTextX = this.blnIsImageVisible ? this.decX + this.decHeight : this.decX;
            decimal decTextWidth = this.blnIsImageVisible ? this.decWidth - this.decHeight : this.decWidth;

            if (this.blnIsTextVisible)
                AddTextToReport(decTextX, decTextWidth, xnReportItems, xd, ns);
        }

        /// <summary>
        /// Adds an empty, visible, solid-bordered rectangle whose page-break setting is Start, so
        /// the report starts a new page before it, just above this element.
        /// </summary>
        private XmlNode CreatePageBreakRectangle(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
        {
            const int intBorderWidth = 1;

            // This path has no Page branch, so it matches sections placed directly under Report,
            // such as Body.
            string strXPath = "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems";
            XmlNode xnReportItems = xd.SelectSingleNode(strXPath, ns);

            XmlNode xnVisibility = xd.CreateElement("Visibility", xnReportItems.NamespaceURI);

            xnVisibility.AppendChild(CreateHiddenNode("false", xd, xnReportItems.NamespaceURI));

            XmlNode xnStyle = xd.CreateElement("Style", xnReportItems.NamespaceURI);

            xnStyle.AppendChild(CreateBorderNode("Solid", intBorderWidth, xd, xnReportItems.NamespaceURI));

            // The name ends in the current number of report items, for example rect_page_break_3
            // when three items already exist, which keeps names distinct within one section.
            XmlNode xnRectangle = CreateRectangleNode("rect_page_break_" + xnReportItems.ChildNodes.Count.ToString(), xd, xnReportItems.NamespaceURI);

            xnRectangle.AppendChild(CreatePageBreakNode("Start", xd, xnReportItems.NamespaceURI));
            xnRectangle.AppendChild(CreateKeepTogetherNode(true, xd, xnReportItems.NamespaceURI));

            // A top of Y - 0.01 and a height of 0.01 make the rectangle end at the element's top;
            // for Y = 5 it spans 4.99 to 5.
            xnRectangle.AppendChild(CreateTopNode(this.decY - 0.01M, xd, xnReportItems.NamespaceURI));
            xnRectangle.AppendChild(CreateLeftNode(xd, xnReportItems.NamespaceURI));
            xnRectangle.AppendChild(CreateHeightNode(0.01M, xd, xnReportItems.NamespaceURI));
            xnRectangle.AppendChild(CreateWidthNode(xd, xnReportItems.NamespaceURI));
            xnRectangle.AppendChild(xnStyle);
            xnRectangle.AppendChild(xnVisibility);
            // The rectangle is attached to the document here; the returned node is the same one,
            // so later changes to it show in the report.
            xnReportItems.AppendChild(xnRectangle);

            return xnRectangle;
        }

        /// <summary>
        /// Adds an embedded picture whose source is an expression taking the first chart value of
        /// the measurement_description dataset.
        /// </summary>
        private void AddMeasurementGraphicToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
        {
            // construct report item XPath
            string strXPath = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" : "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";

            // get report items node
            XmlNode xnReportItems = xd.SelectSingleNode(strXPath, ns);

            // Orientation value 0 is Horizontal and selects the measurement_chart field; Vertical
            // selects measurement_chart_rotated.
            AddPictureToReport("Embedded",
                            "=First(Fields!"  + ((int)this.orientation == 0  ? "measurement_chart.Value" : "measurement_chart_rotated.Value") + ", \"measurement_description\")",
                            null,
                            "FitProportional",
                            xnReportItems,
                            xd,
                            ns);
        }

        #endregion
    }
}
