/*
 * Builds a report element's display label, derives a scaled font for printing, and copies the
 * element. It also saves and loads the element as XML through WriteXml and ReadXml, which share
 * one set of child element names. Whatever WriteXml emits, ReadXml must read back under the same
 * name and numeric width, or a saved report will not load. Most elements are mandatory when
 * loading, while page numbering, module type, camera view and assessment type take defaults when
 * absent.
 */
using System;
using System.Linq;
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;
using Calsaria.Support.Units;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Calsaria.Mts.App
{
    public partial class CReportElement : Calsaria.Mts.Database.CDatabase, IReportElement, ICloneable
    {

        /// <summary>
        /// Get the display text (element name)
        /// </summary>
        /// <returns><i>ElementName</i></returns>
        public string GetDisplayText()
        {
            // The label depends on the text content type. Predefined texts give the localized
            // description of textPredefinedValue. User-defined values and results append the
            // translated value word in brackets right after that description. Fixed report texts
            // give strText, and every other type gives the element name.
            switch (textContentType)
            {
                case enmReportTextContentType.PredefinedTexts:
                    return textPredefinedValue.GetAttributeOfType<LocalizedDescriptionAttribute>().Description; 
                case enmReportTextContentType.UserDefinedValuesTexts:
                case enmReportTextContentType.Result:
                    return textPredefinedValue.GetAttributeOfType<LocalizedDescriptionAttribute>().Description + "(" + Translation.txt_value + ")" ; 
                case enmReportTextContentType.FixReportTexts:
                    return strText;
                default:
                    return strElementName;
            }

        }


        /// <summary>
        /// Gets a scaled font for printing purpose.
        /// </summary>
        /// <returns>The font</returns>
        public Font GetScaledFont()
        {
            try
            {
                // The new font keeps bold, italic and underline from fnt and no other style flag.
                FontStyle fntStyle = FontStyle.Regular;
                if (fnt.Bold) fntStyle |= FontStyle.Bold;
                if (fnt.Italic) fntStyle |= FontStyle.Italic;
                if (fnt.Underline) fntStyle |= FontStyle.Underline;
                
                // Computed left to right as size times scale factor, then divided by 96 and
                // multiplied by 18. A 10 pt font at scale factor 4 gives 10 * 4 / 96 * 18 = 7.5.
                Font scaledFont = new Font(fnt.FontFamily, fnt.Size * (float)decScaleFactor / 96f* 18f, fntStyle);

                return scaledFont;
            }
            catch (Exception ex)
            {
                // When the Font constructor throws, for instance on a computed size of 0, the
                // exception is traced and the unscaled fnt is returned.
                ErrorEventArguments creea = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, creea);
                return fnt;
            }
           
        }


        /// <summary>
        /// Write the XML data
        /// </summary>
        /// <param name="xw">XmlWriter</param>
        public override void WriteXml(XmlWriter xw)
        {
            // Delegates with report_section_element as the start element name.
            WriteXml(xw, "report_section_element");
        }

        /// <summary>
        /// Write the XML data
        /// </summary>
        /// <param name="xw">Xml writer</param>
        /// <param name="strStartElementName">Start element name</param>
        public override void WriteXml(XmlWriter xw, string strStartElementName)
        {
            // With no image, an empty array is encoded, so an empty image element is still written
            // for ReadXml to read.
            byte[] imgArray = img == null ? new byte[0] : ImageToByteArray(img);

            xw.WriteStartElement(strStartElementName);
            // Null IDs are written as the text 0.
            xw.WriteAttributeString("id", ID == null ? "0" : XmlConvert.ToString((int)ID));
            xw.WriteAttributeString("id_report_section", ReportSectionID == null ? "0" : XmlConvert.ToString((int)ReportSectionID));
            xw.WriteElementString("element_name", strElementName);
            xw.WriteElementString("can_grow", XmlConvert.ToString(blnCanGrow));
            
            // Enum values are written as numbers, matching the widths ReadXml expects: a byte for
            // most, and an int for alignment and the predefined text value, since ContentAlignment
            // values go up to 1024.
            xw.WriteElementString("element_type", XmlConvert.ToString(((byte)elementType)));  
            // XmlConvert gives invariant text such as 3.25 or false, independent of the current
            // culture.
            xw.WriteElementString("x", XmlConvert.ToString(decX));
            xw.WriteElementString("y", XmlConvert.ToString(decY));
            xw.WriteElementString("width", XmlConvert.ToString(decWidth));
            xw.WriteElementString("height", XmlConvert.ToString(decHeight));
            xw.WriteElementString("alignment", XmlConvert.ToString(((int)alignment)));
            // OriginalFontName keeps the family name the font was requested with, even if another
            // family was substituted when it was created.
            xw.WriteElementString("font_name", Font.OriginalFontName);
            // ReadXml parses this float back as a decimal and then casts it to float.
            xw.WriteElementString("font_size", XmlConvert.ToString(Font.Size));
            xw.WriteElementString("is_bold", XmlConvert.ToString(Font.Bold));
            xw.WriteElementString("is_italic", XmlConvert.ToString(Font.Italic));
            xw.WriteElementString("is_underline", XmlConvert.ToString(Font.Underline));
            xw.WriteElementString("is_visible", XmlConvert.ToString(blnIsVisible));
            xw.WriteElementString("is_image_visible", XmlConvert.ToString(blnIsImageVisible));
            xw.WriteElementString("is_page_number_automatic", XmlConvert.ToString(blnIsPageNumberAutomatic));
            xw.WriteElementString("current_page", XmlConvert.ToString(intCurrentPage)); 
            xw.WriteElementString("last_page", XmlConvert.ToString(intLastPage));
            xw.WriteElementString("is_text_visible", XmlConvert.ToString(blnIsTextVisible));
            xw.WriteElementString("text_content_type", XmlConvert.ToString((byte)textContentType));
            xw.WriteElementString("module_type", XmlConvert.ToString((byte)moduleType));
            xw.WriteElementString("text_predefined_value", XmlConvert.ToString((int)textPredefinedValue));
            xw.WriteElementString("text", strText);
            xw.WriteElementString("orientation", XmlConvert.ToString ((byte)orientation));
            // ToHtml writes a color name or a #RRGGBB value, and FromHtml reads both.
            xw.WriteElementString("forecolor", ColorTranslator.ToHtml(ForeColor));
            xw.WriteElementString("backcolor", ColorTranslator.ToHtml(BackColor));
            // Read back as a byte, so the written value must be an integer from 0 to 255.
            xw.WriteElementString("thickness", XmlConvert.ToString(Thickness));
            xw.WriteElementString("format", strFormat);
            xw.WriteElementString("border_style", XmlConvert.ToString((byte)borderStyle));
            xw.WriteElementString("camera_view", XmlConvert.ToString((byte)cameraView));
            xw.WriteElementString("assessment_type", XmlConvert.ToString((byte)assessmentType));
            // The image bytes are written as Base64 text inside the element.
            xw.WriteElementString("image", Convert.ToBase64String(imgArray)); 
            xw.WriteEndElement();
        }





        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Produces a shallow copy: value fields are copied, while the font, image and other
            // reference fields point to the same objects as the original.
            return this.MemberwiseClone();
        }
 
        /// <summary>
        /// Read the data from a xml node and store them in the member variables.
        /// </summary>
        /// <param name="xn">XmlNode</param>
        public void ReadXml(XmlNode xn)
        {

            // xn[...] yields the first child element of that name, or null. Mandatory elements
            // therefore throw a NullReferenceException when missing, and unparsable text throws a
            // FormatException from XmlConvert.
            strElementName = xn["element_name"].InnerText;
            blnCanGrow = XmlConvert.ToBoolean(xn["can_grow"].InnerText);

            
            elementType = (enmReportElementType)XmlConvert.ToByte(xn["element_type"].InnerText);
            decX = XmlConvert.ToDecimal(xn["x"].InnerText);
            decY = XmlConvert.ToDecimal(xn["y"].InnerText);
            decWidth = XmlConvert.ToDecimal(xn["width"].InnerText);
            decHeight = XmlConvert.ToDecimal(xn["height"].InnerText);
            alignment = (ContentAlignment)XmlConvert.ToInt32(xn["alignment"].InnerText);
            String strFontName = xn["font_name"].InnerText;
            decimal decFontSize = XmlConvert.ToDecimal(xn["font_size"].InnerText);
            bool blnIsBold = XmlConvert.ToBoolean(xn["is_bold"].InnerText);
            bool blnIsItalic = XmlConvert.ToBoolean(xn["is_italic"].InnerText);
            bool blnIsUnderline = XmlConvert.ToBoolean(xn["is_underline"].InnerText);
            
            FontStyle fntStyle = FontStyle.Regular;
            if (blnIsBold) fntStyle |= FontStyle.Bold;
            if (blnIsItalic) fntStyle |= FontStyle.Italic;
            if (blnIsUnderline) fntStyle |= FontStyle.Underline;
            
            // The font is rebuilt from the stored name, size and style flags, and assigned through
            // the Font property.
            Font = new Font(strFontName, (float)decFontSize, fntStyle);

            blnIsVisible    = XmlConvert.ToBoolean(xn["is_visible"].InnerText);
            blnIsImageVisible = XmlConvert.ToBoolean(xn["is_image_visible"].InnerText);
            // Missing optional elements get defaults: automatic page numbering true, current and
            // last page 1, and module type, camera view and assessment type further down 0.
            blnIsPageNumberAutomatic = xn["is_page_number_automatic"] == null ? true : XmlConvert.ToBoolean(xn["is_page_number_automatic"].InnerText);
            intCurrentPage = xn["current_page"] == null ? 1 : XmlConvert.ToInt32(xn["current_page"].InnerText); 
            intLastPage = xn["last_page"] == null ? 1 : XmlConvert.ToInt32(xn["last_page"].InnerText);
            blnIsTextVisible = XmlConvert.ToBoolean(xn["is_text_visible"].InnerText);
            textContentType = (enmReportTextContentType)XmlConvert.ToByte(xn["text_content_type"].InnerText);
            moduleType = (enmModuleType)(xn["module_type"] == null ? 0 : XmlConvert.ToByte(xn["module_type"].InnerText)); 
            textPredefinedValue = (enmReportPredefinedValue)XmlConvert.ToInt32(xn["text_predefined_value"].InnerText);
            strText = xn["text"].InnerText;
            orientation = (Orientation)XmlConvert.ToByte(xn["orientation"].InnerText);
            this.clrForeColor = ColorTranslator.FromHtml(xn["forecolor"].InnerText);
            this.clrBackColor = ColorTranslator.FromHtml(xn["backcolor"].InnerText);
            // XmlConvert.ToByte throws an OverflowException for values above 255.
            this.bytThickness = XmlConvert.ToByte(xn["thickness"].InnerText);
            this.strFormat = xn["format"].InnerText;
            this.borderStyle = (enmBorderStyle)XmlConvert.ToByte(xn["border_style"].InnerText);
            this.orientation =  (Orientation)XmlConvert.ToByte(xn["orientation"].InnerText);
            this.cameraView = (enmCameraView)(xn["camera_view"] == null ? 0 : XmlConvert.ToByte(xn["camera_view"].InnerText));
            this.assessmentType = (enmAssessmentType)(xn["assessment_type"] == null ? 0 : XmlConvert.ToByte(xn["assessment_type"].InnerText));
            // An empty image element decodes to an empty byte array before it reaches
            // ByteArrayToImage.
            img = ByteArrayToImage(Convert.FromBase64String(xn["image"].InnerText));
        }




    }




}
