/*
 * Builds the XML fragments of an RDLC report layout for one report element, then places lines and
 * rectangles into a section of the report document. Each Create helper makes a new element in the
 * given XmlDocument and namespace and returns it unattached, so the caller decides where it goes
 * and in what order. Position and size overloads without an explicit value read the element's own
 * decX, decY, decWidth and decHeight, and every Top value is shifted by the member rs's
 * PageOffset. AddLineToReport and AddRectangleToReport find the target ReportItems node by section
 * name, build the item from these helpers and append it there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.App
{
    public partial class CReportElement : CDatabase, IReportElement, ICloneable
    {
        #region " RDLC Helper Function "

        /// <summary>
        /// Left border with style only. Passing null as the width means no BorderWidth child is
        /// written.
        /// </summary>
        private XmlNode CreateLeftBorderNode(string strStyle, XmlDocument xd, string strNameSpaceURI)
        {
            return CreateLeftBorderNode(strStyle, null, xd, strNameSpaceURI);
        }

        /// <summary>
        /// The width is optional: when decWidth is null only the BorderStyle child is added, so the
        /// border keeps whatever width the report defaults to.
        /// </summary>
        private XmlNode CreateLeftBorderNode(string strStyle, decimal? decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            var xnLeftBorder = xd.CreateElement("LeftBorder", strNameSpaceURI);
            xnLeftBorder.AppendChild(CreateBorderStyleNode(strStyle, xd, strNameSpaceURI));
            if (decWidth != null)
                xnLeftBorder.AppendChild(CreateBorderWidthNode((decimal)decWidth, xd, strNameSpaceURI));
            return xnLeftBorder;
        }

        private XmlNode CreateRightBorderNode(string strStyle, XmlDocument xd, string strNameSpaceURI)
        {
            return CreateRightBorderNode(strStyle, null, xd, strNameSpaceURI);
        }

        /// <summary>
        /// Mirrors the left-border overload: a null width leaves out the BorderWidth child and
        /// writes only the style.
        /// </summary>
        private XmlNode CreateRightBorderNode(string strStyle, decimal? decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            var xnLeftBorder = xd.CreateElement("RightBorder", strNameSpaceURI);
            xnLeftBorder.AppendChild(CreateBorderStyleNode(strStyle, xd, strNameSpaceURI));
            if (decWidth != null)
                xnLeftBorder.AppendChild(CreateBorderWidthNode((decimal)decWidth, xd, strNameSpaceURI));
            return xnLeftBorder;
        }

        private XmlNode CreateVerticalAlignNode(string strVerticalAlign, XmlDocument xd, string strNameSpaceURI)
        {
            var xnVerticalAlign = xd.CreateElement("VerticalAlign", strNameSpaceURI);
            xnVerticalAlign.InnerText = strVerticalAlign;

            return xnVerticalAlign;
        }

        /// <summary>
        /// Defaults the unit to points, so a padding of 2 becomes "2pt".
        /// </summary>
        private XmlNode CreatePaddingLeftNode(decimal decPadding, XmlDocument xd, string strNameSpaceURI)
        {
            return CreatePaddingLeftNode(decPadding, "pt", xd, strNameSpaceURI);
        }

        private XmlNode CreatePaddingLeftNode(decimal decPadding, string strUnit, XmlDocument xd, string strNameSpaceURI)
        {
            var xnPaddingLeft = xd.CreateElement("PaddingLeft", strNameSpaceURI);
            // XmlConvert formats the decimal with the invariant culture, so the text keeps a dot
            // separator on every locale; 2.5 with "mm" gives "2.5mm".
            xnPaddingLeft.InnerText = XmlConvert.ToString(decPadding) + strUnit;

            return xnPaddingLeft;
        }

        /// <summary>
        /// Unlike left and top padding, right padding takes a whole number and the unit is always
        /// points.
        /// </summary>
        private XmlNode CreatePaddingRightNode(int intPadding, XmlDocument xd, string strNameSpaceURI)
        {
            var xnPaddingRight = xd.CreateElement("PaddingRight", strNameSpaceURI);
            xnPaddingRight.InnerText = XmlConvert.ToString(intPadding) + "pt";

            return xnPaddingRight;
        }

        private XmlNode CreatePaddingTopNode(decimal decPadding, XmlDocument xd, string strNameSpaceURI)
        {
            return CreatePaddingTopNode(decPadding, "pt", xd, strNameSpaceURI);
        }

        private XmlNode CreatePaddingTopNode(decimal decPadding, string strUnit, XmlDocument xd, string strNameSpaceURI)
        {
            var xnPaddingTop = xd.CreateElement("PaddingTop", strNameSpaceURI);
            xnPaddingTop.InnerText = XmlConvert.ToString(decPadding) + strUnit;

            return xnPaddingTop;
        }

        private XmlNode CreatePaddingBottomNode(int intPadding, XmlDocument xd, string strNameSpaceURI)
        {
            var xnPaddingBottom = xd.CreateElement("PaddingBottom", strNameSpaceURI);
            xnPaddingBottom.InnerText = XmlConvert.ToString(intPadding) + "pt";

            return xnPaddingBottom;
        }

        /// <summary>
        /// Wraps a single KeepWithGroup value in its own TablixMember, giving a member with no
        /// group of its own.
        /// </summary>
        private XmlNode CreateTablixMemberKeepWithGroup(string strKeepWithGroup, XmlDocument xd, string strNameSpaceURI)
        {
            var xnKeepWithGroup = xd.CreateElement("KeepWithGroup", strNameSpaceURI);
            xnKeepWithGroup.InnerText = strKeepWithGroup;

            var xnTablixMember = xd.CreateElement("TablixMember", strNameSpaceURI);
            xnTablixMember.AppendChild(xnKeepWithGroup);

            return xnTablixMember;
        }

        /// <summary>
        /// Produces a TablixMember whose only child is a named Group built from the expressions.
        /// </summary>
        private XmlNode CreateTablixMemberGroup(string strName, List<string> lstGroupExpressions, XmlDocument xd, string strNameSpaceURI)
        {
            var xnGroup = xd.CreateElement("TablixMember", strNameSpaceURI);
            xnGroup.AppendChild(CreateGroupNode(strName, lstGroupExpressions, xd, strNameSpaceURI));

            return xnGroup;
        }

        private XmlNode CreateGroupExpressionNode(string strGroupExpression, XmlDocument xd, string strNameSpaceURI)
        {
            var xnGroupExpression = xd.CreateElement("GroupExpression", strNameSpaceURI);
            xnGroupExpression.InnerText = strGroupExpression;

            return xnGroupExpression;
        }

        /// <summary>
        /// Each expression becomes one GroupExpression child. A null list throws at the foreach; an
        /// empty list is allowed.
        /// </summary>
        private XmlNode CreateGroupNode(string strName, List<string> lstGroupExpressions, XmlDocument xd, string strNameSpaceURI)
        {
            var xnGroupExpressions = xd.CreateElement("GroupExpressions", strNameSpaceURI);
            foreach (string strGroupExpression in lstGroupExpressions)
                xnGroupExpressions.AppendChild(CreateGroupExpressionNode(strGroupExpression, xd, strNameSpaceURI));

            XmlNode xnGroup = xd.CreateElement("Group", strNameSpaceURI);
            xnGroup.Attributes.Append(CreateNameAttribute(strName, xd));
            // The GroupExpressions container is only attached when it has entries, so an empty
            // list yields a Group that carries just its Name attribute.
            if (lstGroupExpressions.Count > 0)
                xnGroup.AppendChild(xnGroupExpressions);

            return xnGroup;
        }

        /// <summary>
        /// Unlike CreateGroupNode, an empty list still returns an empty SortExpressions element,
        /// which the caller must avoid appending if it is not wanted.
        /// </summary>
        private XmlNode CreateSortExpressionsNode(List<string> lstSortExpressions, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnSortExpressions;

            xnSortExpressions = xd.CreateElement("SortExpressions", strNameSpaceURI);
            foreach (string strSortExpression in lstSortExpressions)
                xnSortExpressions.AppendChild(CreateSortExpressionNode(strSortExpression, xd, strNameSpaceURI));

            return xnSortExpressions;
        }

        /// <summary>
        /// Each sort expression is wrapped in a Value child, not set as the SortExpression's own
        /// text.
        /// </summary>
        private XmlNode CreateSortExpressionNode(string strSortExpression, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnSortExpression;

            xnSortExpression = xd.CreateElement("SortExpression", strNameSpaceURI);
            xnSortExpression.AppendChild(CreateValueNode(strSortExpression, xd, strNameSpaceURI));

            return xnSortExpression;
        }

        private XmlNode CreateValueNode(string strValue, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnValue;

            xnValue = xd.CreateElement("Value", strNameSpaceURI);
            xnValue.InnerText = strValue;

            return xnValue;
        }

        private XmlNode CreateTablixNode(string strName, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnTablix;

            xnTablix = xd.CreateElement("Tablix", strNameSpaceURI);
            xnTablix.Attributes.Append(CreateNameAttribute(strName, xd));

            return xnTablix;
        }

        private XmlNode CreateDataSetNameNode(string strDataSetName, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnDataSetName;

            xnDataSetName = xd.CreateElement("DataSetName", strNameSpaceURI);
            xnDataSetName.InnerText = strDataSetName;

            return xnDataSetName;
        }

        /// <summary>
        /// Uses the element's own decY; the page offset is still added by the overload.
        /// </summary>
        private XmlNode CreateTopNode(XmlDocument xd, string strNameSpaceURI)
        {
            return CreateTopNode(decY, xd, strNameSpaceURI);
        }

        private XmlNode CreateTopNode(decimal decY, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnTop;

            xnTop = xd.CreateElement("Top", strNameSpaceURI);
            // The member rs's PageOffset is added to every top position, so with decY 10 and
            // PageOffset 5 the text is "15mm". Left, width and height get no such shift.
            xnTop.InnerText = XmlConvert.ToString(decY + rs.PageOffset) + "mm";

            return xnTop;
        }

        /// <summary>
        /// Uses the element's own decX, with no offset applied.
        /// </summary>
        private XmlNode CreateLeftNode(XmlDocument xd, string strNameSpaceURI)
        {
            return CreateLeftNode(decX, xd, strNameSpaceURI);
        }

        private XmlNode CreateLeftNode(decimal decX, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnLeft;

            xnLeft = xd.CreateElement("Left", strNameSpaceURI);
            // All positions and sizes are written in millimetres.
            xnLeft.InnerText = XmlConvert.ToString(decX) + "mm";

            return xnLeft;
        }

        /// <summary>
        /// Uses the element's own decHeight.
        /// </summary>
        private XmlNode CreateHeightNode(XmlDocument xd, string strNameSpaceURI)
        {
            return CreateHeightNode(decHeight, xd, strNameSpaceURI);
        }

        private XmlNode CreateHeightNode(decimal decHeight, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnHeight;

            xnHeight = xd.CreateElement("Height", strNameSpaceURI);
            xnHeight.InnerText = XmlConvert.ToString(decHeight) + "mm";

            return xnHeight;
        }

        /// <summary>
        /// Uses the element's own decWidth, passed through the clamping overload.
        /// </summary>
        private XmlNode CreateWidthNode(XmlDocument xd, string strNameSpaceURI)
        {
            return CreateWidthNode(decWidth, xd, strNameSpaceURI);
        }

        private XmlNode CreateWidthNode(decimal decWidth, XmlDocument xd, string strNameSpaceURI)
        {

            // Negative widths are clamped, so -3 becomes "0mm". Height and the tablix column width
            // have no such guard.
            if (decWidth < decimal.Zero) { decWidth = 0; };

            XmlNode xnWidth;

            xnWidth = xd.CreateElement("Width", strNameSpaceURI);
            xnWidth.InnerText = XmlConvert.ToString(decWidth) + "mm";

            return xnWidth;
        }

        private XmlNode CreateColorNode(Color clr, XmlDocument xd, string strNameSpaceUri)
        {
            var xnColor = xd.CreateElement("Color", strNameSpaceUri);
            // ColorTranslator.ToHtml writes a named colour where one exists and "#RRGGBB"
            // otherwise; any alpha in the colour is dropped.
            xnColor.InnerText = ColorTranslator.ToHtml(clr);

            return xnColor;
        }

        private XmlNode CreateZIndexNode(int intIndex, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnZIndex;

            xnZIndex = xd.CreateElement("ZIndex", strNameSpaceURI);
            xnZIndex.InnerText = XmlConvert.ToString(intIndex);

            return xnZIndex;
        }

        /// <summary>
        /// The colour is passed as ready-made text and written unchanged, unlike CreateColorNode
        /// which converts a Color.
        /// </summary>
        private XmlNode CreateBackColorNode(string strColor, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnBackgroundColor;

            xnBackgroundColor = xd.CreateElement("BackgroundColor", strNameSpaceURI);
            xnBackgroundColor.InnerText = strColor;

            return xnBackgroundColor;
        }

        private XmlNode CreateFormatNode(string strFormat, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnFormat;

            xnFormat = xd.CreateElement("Format", strNameSpaceURI);
            xnFormat.InnerText = strFormat;

            return xnFormat;
        }

        private XmlNode CreateHiddenNode(string strValue, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnHidden;

            xnHidden = xd.CreateElement("Hidden", strNameSpaceURI);
            xnHidden.InnerText = strValue;

            return xnHidden;
        }

        /// <summary>
        /// Only the Name attribute is set; callers append position, size and style children
        /// themselves.
        /// </summary>
        private XmlNode CreateRectangleNode(string strName, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnRectangle = xd.CreateElement("Rectangle", strNameSpaceURI);
            xnRectangle.Attributes.Append(CreateNameAttribute(strName, xd));

            return xnRectangle;
        }

        /// <summary>
        /// Nests the break location inside a PageBreak element, so the caller attaches one node.
        /// </summary>
        private XmlNode CreatePageBreakNode(string strBreakLocation, XmlDocument xd, string strNameSpaceURI)
        {
            var xnBreakLocation = xd.CreateElement("BreakLocation", strNameSpaceURI);
            xnBreakLocation.InnerText = strBreakLocation;
            var xnPageBreak = xd.CreateElement("PageBreak", strNameSpaceURI);
            xnPageBreak.AppendChild(xnBreakLocation);

            return xnPageBreak;
        }

        /// <summary>
        /// The width is written as given in millimetres, with no clamp for negative values.
        /// </summary>
        private XmlNode CreateTablixColumn(decimal decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnWidth = xd.CreateElement("Width", strNameSpaceURI);
            xnWidth.InnerText = XmlConvert.ToString(decWidth) + "mm";

            XmlNode xnTablixColumn = xd.CreateElement("TablixColumn", strNameSpaceURI);
            xnTablixColumn.AppendChild(xnWidth);

            return xnTablixColumn;
        }

        private XmlNode CreateRepeateColumnHeadersNode(bool blnRepeatHeader, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode xnRepeatColumnHeaders;

            xnRepeatColumnHeaders = xd.CreateElement("RepeatColumnHeaders", strNameSpaceURI);
            // XmlConvert writes lowercase "true" or "false".
            xnRepeatColumnHeaders.InnerText = XmlConvert.ToString(blnRepeatHeader);

            return xnRepeatColumnHeaders;
        }

        /// <summary>
        /// The image always gets MIME type image/png and FitProportional sizing whatever is passed
        /// in; only name, source and value vary.
        /// </summary>
        private XmlNode CreateImageNode(string strName, string strSource, string strValue, string strSizing, XmlDocument xd, string strNameSpaceURI)
        {
            // The Name attribute is created without a namespace, as the other Name attributes in
            // this code are.
            var xaValue = xd.CreateAttribute("Name");
            xaValue.Value = strName;

            var xnSource = xd.CreateElement("Source", strNameSpaceURI);
            xnSource.InnerText = strSource;

            var xnValue = xd.CreateElement("Value", strNameSpaceURI);
            xnValue.InnerText = strValue;

            var xnMIMEType = xd.CreateElement("MIMEType", strNameSpaceURI);
            xnMIMEType.InnerText = "image/png";

            var xnSizing = xd.CreateElement("Sizing", strNameSpaceURI);
            xnSizing.InnerText = "FitProportional";

            // An overall solid border is written first, then each of the four sides is set to
            // None, so the image is drawn without a visible frame.
            var xnStyle = xd.CreateElement("Style", strNameSpaceURI);
            xnStyle.AppendChild(CreateBorderNode("Solid", xd, strNameSpaceURI));
            xnStyle.AppendChild(CreateTopBorderNode("None", xd, strNameSpaceURI));
            xnStyle.AppendChild(CreateBottomBorderNode("None", xd, strNameSpaceURI));
            xnStyle.AppendChild(CreateLeftBorderNode("None", xd, strNameSpaceURI));
            xnStyle.AppendChild(CreateRightBorderNode("None", xd, strNameSpaceURI));

            var xnImage = xd.CreateElement("Image", strNameSpaceURI);
            xnImage.Attributes.Append(xaValue);
            xnImage.AppendChild(xnSource);
            xnImage.AppendChild(xnValue);
            xnImage.AppendChild(xnMIMEType);
            xnImage.AppendChild(xnSizing);
            xnImage.AppendChild(xnStyle);

            return xnImage;
        }

        /// <summary>
        /// Style for a measurement table row cell: solid top and bottom lines one unit wide, no
        /// left or right lines, so cells in a row read as one horizontal band. xnReportItems is
        /// only used for its namespace URI.
        /// </summary>
        private XmlNode CreateMeasurementTablixRow1CellStyle(string strColor, XmlNode xnReportItems, XmlDocument xd)
        {
            int bytBorderWidth = 1;

            var xnBorder = CreateBorderNode("Solid", xd, xnReportItems.NamespaceURI);
            var xnTopBorder = CreateTopBorderNode("Solid", bytBorderWidth, xd, xnReportItems.NamespaceURI);
            var xnBottomBorder = CreateBottomBorderNode("Solid", bytBorderWidth, xd, xnReportItems.NamespaceURI);
            var xnLeftBorder = CreateLeftBorderNode("None", xd, xnReportItems.NamespaceURI);
            var xnRightBorder = CreateRightBorderNode("None", xd, xnReportItems.NamespaceURI);
            var xnBackColor = CreateBackColorNode(strColor, xd, xnReportItems.NamespaceURI);
            // Every side gets 2pt of padding.
            var xnPaddingLeft = CreatePaddingLeftNode(2, xd, xnReportItems.NamespaceURI);
            var xnPaddingRight = CreatePaddingRightNode(2, xd, xnReportItems.NamespaceURI);
            var xnPaddingTop = CreatePaddingTopNode(2, xd, xnReportItems.NamespaceURI);
            var xnPaddingBottom = CreatePaddingBottomNode(2, xd, xnReportItems.NamespaceURI);

            // Children are appended in a fixed order: borders, then background colour, then
            // padding.
            var xnStyle = xd.CreateElement("Style", xnReportItems.NamespaceURI);
            xnStyle.AppendChild(xnBorder);
            xnStyle.AppendChild(xnTopBorder);
            xnStyle.AppendChild(xnBottomBorder);
            xnStyle.AppendChild(xnLeftBorder);
            xnStyle.AppendChild(xnRightBorder);
            xnStyle.AppendChild(xnBackColor);
            xnStyle.AppendChild(xnPaddingLeft);
            xnStyle.AppendChild(xnPaddingRight);
            xnStyle.AppendChild(xnPaddingTop);
            xnStyle.AppendChild(xnPaddingBottom);

            return xnStyle;
        }

        /// <summary>
        /// Adds this element as a Line item to the ReportItems of the section named by rs. The
        /// prefix "ns" in the namespace manager must map to the report's namespace or the lookup
        /// finds nothing.
        /// </summary>
        private void AddLineToReport(CReportSection rs,
                                     XmlDocument xd,
                                     XmlNamespaceManager ns)
        {
            // Body sits directly under Report, any other section such as a page header is looked
            // up under Report/Page.
            string strSectionPath = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" : "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";
            // If the section path does not match, this returns null and the next line throws.
            XmlNode xnSection = xd.SelectSingleNode(strSectionPath, ns);
            XmlNode xnLine = xd.CreateElement("Line", xnSection.NamespaceURI);
            XmlAttribute xaValue = xd.CreateAttribute("Name");
            // Without a set name the line is named from the item count before it is appended, so a
            // section holding three items gives "ln3".
            xaValue.Value = strElementName == "" ? "ln" + xnSection.ChildNodes.Count.ToString() : strElementName;
            XmlElement xeZIndex = xd.CreateElement("ZIndex", xnSection.NamespaceURI);
            // The ZIndex uses the same count, so each added item stacks above those already in the
            // section.
            xeZIndex.InnerText = xnSection.ChildNodes.Count.ToString();

            xnLine.Attributes.Append(xaValue);

            // A horizontal line runs through the vertical centre of the element box: decY 20 and
            // decHeight 6 give a top of 23mm plus the page offset, with zero height and the full
            // width.
            if (orientation == Orientation.Horizontal)
            {
                xnLine.AppendChild(CreateTopNode(decY + (decHeight / 2), xd, xnSection.NamespaceURI));
                xnLine.AppendChild(CreateLeftNode(xd, xnSection.NamespaceURI));
                xnLine.AppendChild(CreateHeightNode(0, xd, xnSection.NamespaceURI));
                xnLine.AppendChild(CreateWidthNode(xd, xnSection.NamespaceURI));
            }
            else
            {
                // A vertical line runs through the horizontal centre: decX 10 and decWidth 4 give
                // a left of 12mm, with zero width and the full height.
                xnLine.AppendChild(CreateTopNode(xd, xnSection.NamespaceURI));
                xnLine.AppendChild(CreateLeftNode(decX + (decWidth / 2), xd, xnSection.NamespaceURI));
                xnLine.AppendChild(CreateHeightNode(xd, xnSection.NamespaceURI));
                xnLine.AppendChild(CreateWidthNode(0, xd, xnSection.NamespaceURI));
            }

            xnLine.AppendChild(xeZIndex);

            XmlElement xeStyle = xd.CreateElement("Style", xnSection.NamespaceURI);
            // The line is drawn by the border of its Style, using the element's thickness and
            // foreground colour.
            xeStyle.AppendChild(CreateBorderNode("Solid", bytThickness, ForeColor, xd, xnSection.NamespaceURI));

            xnLine.AppendChild(xeStyle);

            xnSection.AppendChild(xnLine);
        }

        /// <summary>
        /// Adds this element as a Rectangle item to the named section, finding the section the same
        /// way as AddLineToReport.
        /// </summary>
        private void AddRectangleToReport(CReportSection rs,
                                          XmlDocument xd,
                                          XmlNamespaceManager ns)
        {
            string strSectionPath = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" : "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";
            XmlNode xnSection = xd.SelectSingleNode(strSectionPath, ns);
            // Defaults the name to "rct" followed by the current item count in the section.
            string strName = strElementName == "" ? "rct" + xnSection.ChildNodes.Count.ToString() : strElementName;

            XmlNode xnStyle = xd.CreateElement("Style", xnSection.NamespaceURI);
            // The rectangle's outline is a solid border of the element's thickness and colour.
            xnStyle.AppendChild(CreateBorderNode("Solid", bytThickness, clrForeColor, xd, xnSection.NamespaceURI));
            XmlNode xnRectangle = CreateRectangleNode(strName, xd, xnSection.NamespaceURI);
            // Top, Left, Width and Height come from the element's own fields; Width goes through
            // the clamp for negative values.
            xnRectangle.AppendChild(CreateTopNode(xd, xnSection.NamespaceURI));
            xnRectangle.AppendChild(CreateLeftNode(xd, xnSection.NamespaceURI));
            xnRectangle.AppendChild(CreateWidthNode(xd, xnSection.NamespaceURI));
            xnRectangle.AppendChild(CreateHeightNode(xd, xnSection.NamespaceURI));

            xnRectangle.AppendChild(xnStyle);

            xnSection.AppendChild(xnRectangle);
        }

        /// <summary>
        /// Convenience overload that passes an "Embedded" source and an empty value on to the full
        /// AddPictureToReport.
        /// </summary>
        private void AddPictureToReport(decimal? decWidth,
                                        string strSizing,
                                        XmlNode xnSection,
                                        XmlDocument xd,
                                        XmlNamespaceManager ns)
        {
            AddPictureToReport("Embedded", "", decWidth, strSizing, xnSection, xd, ns);
        }

        #endregion
    }
}
