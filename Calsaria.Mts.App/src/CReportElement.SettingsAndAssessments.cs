/*
 * Generates report definition (RDL) XML for two data-bound tables: one lists measurement settings,
 * the other lists assessment results. Each is added to the ReportItems of the report section it
 * belongs to. Both methods follow the same steps. They find the section's ReportItems node, derive
 * a name and column widths from the element's own fields (strElementName, Font, decWidth,
 * decHeight, blnCanGrow), and build a tablix body of three rows. They then build column and row
 * hierarchies that match that body, and append the finished Tablix as the last child of
 * ReportItems. The row hierarchy uses a static header row and a group on figure_name that holds a
 * figure-name row and a details row. Each figure in the dataset therefore gets its own heading
 * followed by its rows.
 */
using Calsaria.Mts.Measurement;
using System;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.App
{
    public partial class CReportElement : CDatabase, IReportElement, ICloneable
    {
        /// <summary>
        /// Adds a three-column table (image, label, value) bound to the measurement_settings
        /// dataset. It reads the section's current child count for naming and changes the document
        /// only with the final append, so the count stays the same for every name this call builds.
        /// </summary>
        private void AddMeasurementSettingsTablixToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
        {
            // Border width passed to the explicit top, bottom, left and right borders of the
            // tablix style; only the bottom border is drawn solid.
            int intBorderWidth = 1;

            // The Body section sits directly under Report, while every other section name is
            // looked up under Report/Page. The caller's namespace manager must bind the prefix
            // "ns" to the report's namespace, or the query finds nothing.
            string strXPath = (rs.SectionName == "Body") ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" :
                                                         "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";

            // SelectSingleNode returns null when the path does not match. The next line then
            // throws when it reads ChildNodes, so the section must already have a ReportItems
            // node.
            XmlNode reportItemsNode = xd.SelectSingleNode(strXPath, ns);

            // Without an explicit element name, the current number of report items becomes the
            // suffix. For example, with two items already in the section the name is
            // "tbxMeasurementSettings2". Later elements see a larger count, so their names differ.
            string strName = (strElementName == "") ? "tbxMeasurementSettings" + reportItemsNode.ChildNodes.Count.ToString() : strElementName;
            // Spaces are removed because strName is the prefix of every textbox, image and group
            // name built below. A user-supplied name such as "My Settings" becomes "MySettings".
            strName = strName.Replace(" ", string.Empty);

            // The font is rebuilt with GraphicsUnit.Pixel so that Height is the line height in
            // pixels. The fixed column widths below scale from that height.
            double dblFontHeight = new Font(this.Font.Name, this.Font.Size, this.Font.Style, GraphicsUnit.Pixel).Height;
            // The image column is 0.6 font heights wide and the value column 1.5. The label column
            // gets whatever remains of decWidth. For a 15 pixel font and a width of 100, the
            // columns are 9, 68.5 and 22.5.
            decimal decColWidth = (decimal)(dblFontHeight * 0.6);
            decimal decColWidth2 = (decimal)(dblFontHeight * 1.5);
            // The three widths add up to exactly decWidth, so the table fills the element's width.
            decimal decColWidth1 = this.decWidth - decColWidth - decColWidth2;

            //tablix columns
            XmlNode tablixColumnsNode = xd.CreateElement("TablixColumns", reportItemsNode.NamespaceURI);
            // The columns are appended in display order: narrow image column, remainder-width
            // label column, then value column. The cells of every row below follow the same order.
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth, xd, reportItemsNode.NamespaceURI));
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth1, xd, reportItemsNode.NamespaceURI)); 
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth2, xd, reportItemsNode.NamespaceURI));

            //header Row
            XmlNode headerParagraph = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            // First(..., "measurement_description") takes the label from the first row of a
            // different dataset. The header text therefore comes from measurement_description, not
            // from the measurement_settings rows this table iterates.
            headerParagraph.AppendChild(CreateParagraphNode("=First(Fields!measurement_settings_label.Value, \"measurement_description\")", new Font(this.Font.Name, this.Font.Size, FontStyle.Bold), ContentAlignment.MiddleCenter, null, reportItemsNode, xd));

            XmlNode settingsHeaderTextBoxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // The textbox name is prefixed with "txtHeader_" and made unique per table by strName.
            settingsHeaderTextBoxNode.Attributes.Append(CreateNameAttribute("txtHeader_" + strName, xd));
            settingsHeaderTextBoxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            settingsHeaderTextBoxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            settingsHeaderTextBoxNode.AppendChild(headerParagraph);
            // The Gainsboro background marks the header row. The figure-name row below uses the
            // same helper with WhiteSmoke, so the two rows look different.
            settingsHeaderTextBoxNode.AppendChild(CreateMeasurementTablixRow1CellStyle("Gainsboro", reportItemsNode, xd));

            XmlNode headerCellContents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            headerCellContents.AppendChild(settingsHeaderTextBoxNode);
            // A ColSpan of 3 makes the header cell cover all three columns.
            headerCellContents.AppendChild(CreateColSpanNode(3, xd, reportItemsNode.NamespaceURI));

            XmlNode tablixCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            tablixCell.AppendChild(headerCellContents);

            //blank cell to span rest of row
            XmlNode tablixCellsNode = xd.CreateElement("TablixCells", reportItemsNode.NamespaceURI);
            tablixCellsNode.AppendChild(tablixCell);
            // A tablix row needs one TablixCell per column. The two columns covered by the span
            // are filled with empty cells.
            tablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));
            tablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));

            XmlNode tablixRow = xd.CreateElement("TablixRow", reportItemsNode.NamespaceURI);
            // The header and figure-name rows share height 6; the details row below uses 4.
            tablixRow.AppendChild(CreateHeightNode(6, xd, reportItemsNode.NamespaceURI));
            tablixRow.AppendChild(tablixCellsNode);


            // figure name row
            XmlNode settingsFigureNameParagraph = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            // The figure name is read per row without First(). Because this row belongs to the
            // figure_name group, each group prints its own name.
            settingsFigureNameParagraph.AppendChild(CreateParagraphNode("=Fields!figure_name.Value", new Font(this.Font.Name, this.Font.Size, FontStyle.Regular), ContentAlignment.MiddleLeft, null, reportItemsNode, xd));

            XmlNode settingsFigureTextBoxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            settingsFigureTextBoxNode.Attributes.Append(CreateNameAttribute("txtMeasurementSettingsFigureGroup_" + strName, xd));
            settingsFigureTextBoxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            settingsFigureTextBoxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            settingsFigureTextBoxNode.AppendChild(settingsFigureNameParagraph);
            // Same construction as the header textbox, except for the lighter WhiteSmoke
            // background and the bound field.
            settingsFigureTextBoxNode.AppendChild(CreateMeasurementTablixRow1CellStyle("WhiteSmoke", reportItemsNode, xd));

            XmlNode figureCellContents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            figureCellContents.AppendChild(settingsFigureTextBoxNode);
            // This row also spans all three columns, again followed by two empty cells.
            figureCellContents.AppendChild(CreateColSpanNode(3, xd, reportItemsNode.NamespaceURI));

            XmlNode figureTablixCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            figureTablixCell.AppendChild(figureCellContents);

            XmlNode figureTablixCellsNode = xd.CreateElement("TablixCells", reportItemsNode.NamespaceURI);
            figureTablixCellsNode.AppendChild(figureTablixCell);
            // The empty placeholders keep the cell count equal to the three declared columns.
            figureTablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));
            figureTablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));

            XmlNode figureTablixRow = xd.CreateElement("TablixRow", reportItemsNode.NamespaceURI);
            figureTablixRow.AppendChild(CreateHeightNode(6, xd, reportItemsNode.NamespaceURI));
            figureTablixRow.AppendChild(figureTablixCellsNode);


            // image and values row
            XmlNode imageNode = CreateImageNode("imgMeasurementSettings_" + strName, "Database", "=Fields!setting_image.Value",
                "FitProportional", xd, reportItemsNode.NamespaceURI);

            // The image is a Database source read from setting_image and scaled with
            // FitProportional. It sits directly in the first cell without a textbox.
            XmlNode settingImageCellContentsNode = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            settingImageCellContentsNode.AppendChild(imageNode);

            XmlNode settingImageCellNode = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            settingImageCellNode.AppendChild(settingImageCellContentsNode);

            // The label paragraph uses the element's font unchanged, while the value cell uses a
            // bold copy of it.
            XmlNode settingNameParagraph = CreateParagraphNode("=Fields!setting_label.Value", this.Font, ContentAlignment.MiddleLeft, null, reportItemsNode, xd);

            XmlNode settingNameParagraphs = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            settingNameParagraphs.AppendChild(settingNameParagraph);

            // This style is shared by the label and value cells. The Border node sets the default
            // to Solid, and each side is then overridden to None, so neither cell draws lines.
            XmlNode settingNameStyleNode = xd.CreateElement("Style", reportItemsNode.NamespaceURI);
            settingNameStyleNode.AppendChild(CreateBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            // The per-side overrides take precedence over the default Border node, which is why
            // each side is listed explicitly.
            settingNameStyleNode.AppendChild(CreateTopBorderNode("None", xd, reportItemsNode.NamespaceURI));
            settingNameStyleNode.AppendChild(CreateBottomBorderNode("None", xd, reportItemsNode.NamespaceURI));
            settingNameStyleNode.AppendChild(CreateLeftBorderNode("None", xd, reportItemsNode.NamespaceURI));
            settingNameStyleNode.AppendChild(CreateRightBorderNode("None", xd, reportItemsNode.NamespaceURI));
            settingNameStyleNode.AppendChild(CreateVerticalAlignNode("Middle", xd, reportItemsNode.NamespaceURI));
            settingNameStyleNode.AppendChild(CreatePaddingLeftNode(2, xd, reportItemsNode.NamespaceURI));
            settingNameStyleNode.AppendChild(CreatePaddingRightNode(2, xd, reportItemsNode.NamespaceURI));
            // Padding is set on the left, right and top only; this style has no bottom padding,
            // unlike the assessments table.
            settingNameStyleNode.AppendChild(CreatePaddingTopNode(2, xd, reportItemsNode.NamespaceURI));

            //measurement setting name
            XmlNode settingNameCellTextboxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // Each textbox name combines a fixed prefix with strName, so two settings tables in
            // one report do not share textbox names.
            settingNameCellTextboxNode.Attributes.Append(CreateNameAttribute("txtSettingName_" + strName, xd));
            settingNameCellTextboxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            settingNameCellTextboxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            settingNameCellTextboxNode.AppendChild(settingNameParagraphs);
            settingNameCellTextboxNode.AppendChild(settingNameStyleNode);

            XmlNode settingNameCellContentsNode = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            settingNameCellContentsNode.AppendChild(settingNameCellTextboxNode);

            XmlNode measurementSettingCellNode = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            measurementSettingCellNode.AppendChild(settingNameCellContentsNode);

            //measurement setting value
            XmlNode recordSetNameParagraph = CreateParagraphNode("=Fields!setting_value.Value", new Font(this.Font.Name, this.Font.Size, FontStyle.Bold), ContentAlignment.MiddleRight, null, reportItemsNode, xd);

            // The bound value is shown bold and right-aligned in the third column, next to its
            // left-aligned label.
            XmlNode settingValueParagraphs = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            settingValueParagraphs.AppendChild(recordSetNameParagraph);

            XmlNode settingValueTextboxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // The "txtgSettingValue_" prefix appears only here; any expression that refers to this
            // textbox must use the same spelling.
            settingValueTextboxNode.Attributes.Append(CreateNameAttribute("txtgSettingValue_" + strName, xd));
            settingValueTextboxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            settingValueTextboxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            settingValueTextboxNode.AppendChild(settingValueParagraphs);
            // An XmlNode can have only one parent, and appending an already attached node would
            // move it out of the label textbox. A clone gives the value cell the same borders and
            // padding.
            settingValueTextboxNode.AppendChild(settingNameStyleNode.Clone());

            XmlNode settingValueCellContentsNode = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            settingValueCellContentsNode.AppendChild(settingValueTextboxNode);

            XmlNode valueCellNode = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            valueCellNode.AppendChild(settingValueCellContentsNode);

            //values row 
            XmlNode settingsTablixRowNode = xd.CreateElement("TablixRow", reportItemsNode.NamespaceURI);
            // This is the details row that repeats once per dataset row inside its figure group.
            settingsTablixRowNode.AppendChild(CreateHeightNode(4, xd, reportItemsNode.NamespaceURI));

            XmlNode tablixCellsSettingsNode = xd.CreateElement("TablixCells", reportItemsNode.NamespaceURI);
            // The order image, label, value must match the column order declared in TablixColumns.
            tablixCellsSettingsNode.AppendChild(settingImageCellNode);
            tablixCellsSettingsNode.AppendChild(measurementSettingCellNode);
            tablixCellsSettingsNode.AppendChild(valueCellNode);

            settingsTablixRowNode.AppendChild(tablixCellsSettingsNode);

            //table rows
            XmlNode tablixRows = xd.CreateElement("TablixRows", reportItemsNode.NamespaceURI);
            // The rows are listed in the same order as the leaves of the row hierarchy below:
            // static header first, then the group's figure-name row, then the details row.
            tablixRows.AppendChild(tablixRow);
            tablixRows.AppendChild(figureTablixRow);
            tablixRows.AppendChild(settingsTablixRowNode);

            //tablix body node
            XmlElement tablixBodyNode = xd.CreateElement("TablixBody", reportItemsNode.NamespaceURI);
            // The body holds the column widths and the row templates; the hierarchies attached to
            // the tablix decide how often each row repeats.
            tablixBodyNode.AppendChild(tablixColumnsNode);
            tablixBodyNode.AppendChild(tablixRows);

            //columns
            XmlNode columnsNode = xd.CreateElement("TablixMembers", reportItemsNode.NamespaceURI);
            // One empty, static TablixMember per column; the count must stay at three to match
            // TablixColumns.
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));

            XmlNode columnHierarchyNode = xd.CreateElement("TablixColumnHierarchy", reportItemsNode.NamespaceURI);
            columnHierarchyNode.AppendChild(columnsNode);

            //row members
            XmlNode rowMembersNode = xd.CreateElement("TablixMembers", reportItemsNode.NamespaceURI);
            // The first leaf inside the group maps to the figure-name row. KeepWithGroup "After"
            // keeps that row on the same page as the detail rows that follow it.
            rowMembersNode.AppendChild(CreateTablixMemberKeepWithGroup("After", xd, reportItemsNode.NamespaceURI));
            // An empty group-expression list creates a details group, so the values row repeats
            // for each dataset row within the current figure.
            rowMembersNode.AppendChild(CreateTablixMemberGroup(strName + "_details", new List<string>(), xd, reportItemsNode.NamespaceURI));
            

            //settings_results figure members
            XmlNode groupi1 = xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI);
            // Grouping on figure_name with the same expression as the sort gives one heading per
            // distinct figure, with the figures in sorted order.
            groupi1.AppendChild(CreateGroupNode(strName + "_figure_name", new List<string>() { "=Fields!figure_name.Value" }, xd, reportItemsNode.NamespaceURI));
            // The sort applies to the group instances, so figures appear ordered by name, not in
            // dataset order.
            groupi1.AppendChild(CreateSortExpressionsNode(new List<string>() { "=Fields!figure_name.Value" }, xd, reportItemsNode.NamespaceURI));
            groupi1.AppendChild(rowMembersNode);

            XmlNode figuremembersGroup = xd.CreateElement("TablixMembers", reportItemsNode.NamespaceURI);
            // The empty static member comes first and maps to the header row, so the header is
            // printed once above all figure groups.
            figuremembersGroup.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            figuremembersGroup.AppendChild(groupi1);

            XmlNode rowHierarchyNode = xd.CreateElement("TablixRowHierarchy", reportItemsNode.NamespaceURI);
            rowHierarchyNode.AppendChild(figuremembersGroup);

            //cell and table styles
            XmlNode tablixStyleNode = xd.CreateElement("Style", reportItemsNode.NamespaceURI);
            // Borders are off by default; the explicit side overrides that follow leave only the
            // bottom edge of the whole table drawn.
            tablixStyleNode.AppendChild(CreateBorderNode("None", xd, reportItemsNode.NamespaceURI));
            tablixStyleNode.AppendChild(CreateTopBorderNode("None", intBorderWidth, xd, reportItemsNode.NamespaceURI));
            // Only the bottom border is solid, with width intBorderWidth.
            tablixStyleNode.AppendChild(CreateBottomBorderNode("Solid", intBorderWidth, xd, reportItemsNode.NamespaceURI));
            tablixStyleNode.AppendChild(CreateLeftBorderNode("None", intBorderWidth, xd, reportItemsNode.NamespaceURI));
            tablixStyleNode.AppendChild(CreateRightBorderNode("None", intBorderWidth, xd, reportItemsNode.NamespaceURI));

            // The tablix name is derived from the same child count as strName, because nothing has
            // been appended yet. It gets the shorter "tbx" prefix, and a user-supplied name is
            // used without removing spaces.
            string strReportItemName = (strElementName == "") ? "tbx" + reportItemsNode.ChildNodes.Count.ToString() : strElementName;
            // The tablix element and its Name attribute come from a shared helper; the assessments
            // method builds its own element inline instead.
            XmlNode tablixNode = CreateTablixNode(strReportItemName, xd, reportItemsNode.NamespaceURI);
            tablixNode.AppendChild(tablixBodyNode);
            tablixNode.AppendChild(columnHierarchyNode);
            tablixNode.AppendChild(rowHierarchyNode);
            // The row data comes from the measurement_settings dataset, and every unqualified
            // Fields! reference above resolves against it.
            tablixNode.AppendChild(CreateDataSetNameNode("measurement_settings", xd, reportItemsNode.NamespaceURI));

            tablixNode.AppendChild(CreateTopNode(xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(CreateLeftNode(xd, reportItemsNode.NamespaceURI));
            // The table height is the element's decHeight, while the three row heights above are
            // fixed.
            tablixNode.AppendChild(CreateHeightNode(this.decHeight, xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(CreateWidthNode(xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(tablixStyleNode);

            // Appending last places the table after existing report items. It also makes the child
            // count one higher for the next element added to this section.
            reportItemsNode.AppendChild(tablixNode);
        }

        /// <summary>
        /// Adds a four-column table (two images, label, value) bound to measurement_results. It
        /// follows the same outline as the settings method, with a header row, a figure_name group
        /// row and a details row, but uses its own styles and naming scheme.
        /// </summary>
        private void AddMeasurementAssessmentsTablixToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
        {

            // Same section lookup as the settings table: Body directly under Report, other
            // sections under Report/Page.
            string strXPath = (rs.SectionName == "Body") ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" :
                                                           "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";

            // A null result here makes the next line throw, so the section must already have a
            // ReportItems node.
            XmlNode reportItemsNode = xd.SelectSingleNode(strXPath, ns);

            // Default name is "tbxMeasurementAssesments" plus the current item count. Spaces are
            // removed on the next line because strName prefixes every inner name.
            string strName = (strElementName == "") ? "tbxMeasurementAssesments" + reportItemsNode.ChildNodes.Count.ToString() : strElementName;
            strName = strName.Replace(" ", string.Empty);

            // The widths are derived from the pixel line height, as in the settings table.
            double dblFontHeight = new Font(this.Font.Name, this.Font.Size, this.Font.Style, GraphicsUnit.Pixel).Height;
            decimal decColWidth = (decimal)(dblFontHeight * 0.6);
            // Both image columns are 0.6 font heights wide, and the value column is 1.5.
            decimal decColWidth0 = (decimal)(dblFontHeight * 0.6);
            decimal decColWidth1 = (decimal)(dblFontHeight * 1.5);
            // The label column takes what is left after two image columns and the value column.
            // For a 15 pixel font and width 100, that is 100 - 9 - 9 - 22.5 = 59.5.
            decimal decColWidth2 = this.decWidth - decColWidth0 - decColWidth0 - decColWidth1;

            //tablix columns
            XmlNode tablixColumnsNode = xd.CreateElement("TablixColumns", reportItemsNode.NamespaceURI);
            // The display order is image, second image, label (remaining width), value. The
            // values-row cells below are appended in the same order.
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth, xd, reportItemsNode.NamespaceURI));
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth0, xd, reportItemsNode.NamespaceURI));
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth2, xd, reportItemsNode.NamespaceURI));
            tablixColumnsNode.AppendChild(CreateTablixColumn(decColWidth1, xd, reportItemsNode.NamespaceURI));


            //header Row
            XmlNode headerParagraph = CreateParagraphNode("=First(Fields!assessments_label.Value, \"measurement_description\")", new Font(this.Font.Name, this.Font.Size, FontStyle.Bold), ContentAlignment.MiddleCenter, null, reportItemsNode, xd);

            // The header reads assessments_label from the first row of the measurement_description
            // dataset.
            XmlNode headerParagraphs = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            headerParagraphs.AppendChild(headerParagraph);

            // Unlike the settings table, this header draws solid top and bottom borders and keeps
            // its style inline rather than using a shared helper.
            XmlNode measurementHeaderStyle = xd.CreateElement("Style", reportItemsNode.NamespaceURI);
            measurementHeaderStyle.AppendChild(CreateBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreateTopBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreateBottomBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreateLeftBorderNode("None", xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreateRightBorderNode("None", xd, reportItemsNode.NamespaceURI));
            // The Gainsboro background marks the header, and padding of 2 is applied on all four
            // sides.
            measurementHeaderStyle.AppendChild(CreateBackColorNode("Gainsboro", xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreatePaddingLeftNode(2, xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreatePaddingRightNode(2, xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreatePaddingTopNode(2, xd, reportItemsNode.NamespaceURI));
            measurementHeaderStyle.AppendChild(CreatePaddingBottomNode(2, xd, reportItemsNode.NamespaceURI));

            XmlNode assessmentHeaderCellTextboxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // Inner names here use strName as a prefix followed by a fixed suffix, the reverse of
            // the settings table's prefix-first scheme.
            assessmentHeaderCellTextboxNode.Attributes.Append(CreateNameAttribute(strName + "_assessment_header", xd));
            assessmentHeaderCellTextboxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            assessmentHeaderCellTextboxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            assessmentHeaderCellTextboxNode.AppendChild(headerParagraphs);
            assessmentHeaderCellTextboxNode.AppendChild(measurementHeaderStyle);

            XmlNode headerCellContents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            headerCellContents.AppendChild(assessmentHeaderCellTextboxNode);
            // The header cell spans all four columns.
            headerCellContents.AppendChild(CreateColSpanNode(4, xd, reportItemsNode.NamespaceURI));

            XmlNode tablixCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            tablixCell.AppendChild(headerCellContents);

            //blank cell to span rest of row
            XmlNode tablixCellsNode = xd.CreateElement("TablixCells", reportItemsNode.NamespaceURI);
            tablixCellsNode.AppendChild(tablixCell);
            // Three empty cells fill the columns covered by the span, keeping four cells per row.
            tablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));
            tablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));
            tablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));

            XmlNode tablixRow = xd.CreateElement("TablixRow", reportItemsNode.NamespaceURI);
            // The header and figure rows have height 6; the details row below uses 5.2.
            tablixRow.AppendChild(CreateHeightNode(6, xd, reportItemsNode.NamespaceURI));
            tablixRow.AppendChild(tablixCellsNode);

            //figure name row
            XmlNode measurementFigureNameParagraph = CreateParagraphNode("=Fields!figure_name.Value", this.Font, ContentAlignment.MiddleLeft, null, reportItemsNode, xd);

            // The figure name is evaluated within the figure_name group, so each group shows its
            // own figure.
            XmlNode measurementFigureParagraphs = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            measurementFigureParagraphs.AppendChild(measurementFigureNameParagraph);

            // The figure row also has top and bottom rules, with a WhiteSmoke background to set it
            // apart from the header.
            XmlNode measurementFigureStyle = xd.CreateElement("Style", reportItemsNode.NamespaceURI);
            measurementFigureStyle.AppendChild(CreateBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreateTopBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreateBottomBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreateLeftBorderNode("None", xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreateRightBorderNode("None", xd, reportItemsNode.NamespaceURI));
            // The background differs from the header, while borders and padding are identical.
            measurementFigureStyle.AppendChild(CreateBackColorNode("WhiteSmoke", xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreatePaddingLeftNode(2, xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreatePaddingRightNode(2, xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreatePaddingTopNode(2, xd, reportItemsNode.NamespaceURI));
            measurementFigureStyle.AppendChild(CreatePaddingBottomNode(2, xd, reportItemsNode.NamespaceURI));

            XmlNode measurementFigureTextboxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // The "_assessment_group" suffix names the textbox that prints each figure's heading.
            measurementFigureTextboxNode.Attributes.Append(CreateNameAttribute(strName + "_assessment_group", xd));
            measurementFigureTextboxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            measurementFigureTextboxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            measurementFigureTextboxNode.AppendChild(measurementFigureParagraphs);
            measurementFigureTextboxNode.AppendChild(measurementFigureStyle);

            XmlNode figureCellContents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            figureCellContents.AppendChild(measurementFigureTextboxNode);
            // The figure heading spans all four columns.
            figureCellContents.AppendChild(CreateColSpanNode(4, xd, reportItemsNode.NamespaceURI));

            XmlNode figureTablixCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            figureTablixCell.AppendChild(figureCellContents);

            //blank cell to span rest of row
            XmlNode figureTablixCellsNode = xd.CreateElement("TablixCells", reportItemsNode.NamespaceURI);
            figureTablixCellsNode.AppendChild(figureTablixCell);
            // Empty placeholders for the three spanned columns.
            figureTablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));
            figureTablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));
            figureTablixCellsNode.AppendChild(xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI));

            XmlNode figureTablixRow = xd.CreateElement("TablixRow", reportItemsNode.NamespaceURI);
            figureTablixRow.AppendChild(CreateHeightNode(6, xd, reportItemsNode.NamespaceURI));
            figureTablixRow.AppendChild(figureTablixCellsNode);


            // image and values row
            XmlNode imageNode = CreateImageNode(strName + "_image", "Database", "=Fields!result_image.Value", "FitProportional", xd, reportItemsNode.NamespaceURI);

            // The first image comes from result_image as a Database source scaled with
            // FitProportional.
            XmlNode imageCellContents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            imageCellContents.AppendChild(imageNode);

            XmlNode imageCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            imageCell.AppendChild(imageCellContents);

            // The second image column reads result_image_1 and gets its own name suffix, so the
            // two images do not share a name.
            XmlNode imageNode1 = CreateImageNode(strName + "_image_1", "Database", "=Fields!result_image_1.Value", "FitProportional", xd, reportItemsNode.NamespaceURI);

            XmlNode imageCell1Contents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            imageCell1Contents.AppendChild(imageNode1);

            XmlNode imageCell1 = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            imageCell1.AppendChild(imageCell1Contents);

            // The result label uses the element's font unchanged, aligned left.
            XmlNode measurementLabelParagraph = CreateParagraphNode("=Fields!result_label.Value", this.Font, ContentAlignment.MiddleLeft, null, reportItemsNode, xd);

            XmlNode measurementLabelParagraphs = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            measurementLabelParagraphs.AppendChild(measurementLabelParagraph);

            // This style is shared by the label and value cells. Every side is overridden to None,
            // so data rows have no cell lines, and padding is 2 on all four sides.
            XmlNode dataStyle = xd.CreateElement("Style", reportItemsNode.NamespaceURI);
            dataStyle.AppendChild(CreateBorderNode("Solid", xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreateTopBorderNode("None", xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreateBottomBorderNode("None", xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreateLeftBorderNode("None", xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreateRightBorderNode("None", xd, reportItemsNode.NamespaceURI));
            // Text is centred vertically so it lines up beside the two images in the same row.
            dataStyle.AppendChild(CreateVerticalAlignNode("Middle", xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreatePaddingLeftNode(2, xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreatePaddingRightNode(2, xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreatePaddingTopNode(2, xd, reportItemsNode.NamespaceURI));
            dataStyle.AppendChild(CreatePaddingBottomNode(2, xd, reportItemsNode.NamespaceURI));

            //measurement label textbox
            XmlNode measurementLabelCellTextboxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // The "_assessment_name" suffix names the label textbox in each details row.
            measurementLabelCellTextboxNode.Attributes.Append(CreateNameAttribute(strName + "_assessment_name", xd));
            measurementLabelCellTextboxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            measurementLabelCellTextboxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            measurementLabelCellTextboxNode.AppendChild(measurementLabelParagraphs);
            measurementLabelCellTextboxNode.AppendChild(dataStyle);

            XmlNode labelCellContents = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            labelCellContents.AppendChild(measurementLabelCellTextboxNode);

            XmlNode labelCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            labelCell.AppendChild(labelCellContents);

            //measurement result
            XmlNode measurementResultParagraph = CreateParagraphNode("=Fields!result_value.Value", new Font(this.Font.Name, this.Font.Size, FontStyle.Bold), ContentAlignment.MiddleRight, null, reportItemsNode, xd);

            // The result value is bold and right-aligned, next to the left-aligned label.
            XmlNode measurementResultParagraphs = xd.CreateElement("Paragraphs", reportItemsNode.NamespaceURI);
            measurementResultParagraphs.AppendChild(measurementResultParagraph);

            XmlNode measurementResultTextboxNode = xd.CreateElement("Textbox", reportItemsNode.NamespaceURI);
            // The "_assessment_value" suffix names the value textbox.
            measurementResultTextboxNode.Attributes.Append(CreateNameAttribute(strName + "_assessment_value", xd));
            measurementResultTextboxNode.AppendChild(CreateCanGrowNode(this.blnCanGrow, xd, reportItemsNode.NamespaceURI));
            measurementResultTextboxNode.AppendChild(CreateKeepTogetherNode(true, xd, reportItemsNode.NamespaceURI));
            measurementResultTextboxNode.AppendChild(measurementResultParagraphs);
            // The style is cloned because dataStyle is already attached to the label textbox, and
            // AppendChild would move it out of that textbox.
            measurementResultTextboxNode.AppendChild(dataStyle.Clone());

            XmlNode resultValueCellContentsNode = xd.CreateElement("CellContents", reportItemsNode.NamespaceURI);
            resultValueCellContentsNode.AppendChild(measurementResultTextboxNode);

            XmlNode resultValueCell = xd.CreateElement("TablixCell", reportItemsNode.NamespaceURI);
            resultValueCell.AppendChild(resultValueCellContentsNode);

            // values row
            XmlNode assesmentValuesRow = xd.CreateElement("TablixRow", reportItemsNode.NamespaceURI);
            // Detail rows are 5.2 high. The decimal literal suffix m is needed because the helper
            // takes a decimal height.
            assesmentValuesRow.AppendChild(CreateHeightNode(5.2m, xd, reportItemsNode.NamespaceURI));

            XmlNode valuesRowCells = xd.CreateElement("TablixCells", reportItemsNode.NamespaceURI);
            // The cells are appended in column order: image, second image, label, value.
            valuesRowCells.AppendChild(imageCell);
            valuesRowCells.AppendChild(imageCell1);
            valuesRowCells.AppendChild(labelCell);
            valuesRowCells.AppendChild(resultValueCell);

            assesmentValuesRow.AppendChild(valuesRowCells);


            //tablix rows
            XmlNode tablixRows = xd.CreateElement("TablixRows", reportItemsNode.NamespaceURI);
            // The row order must match the row hierarchy's leaves: header, then figure heading,
            // then details.
            tablixRows.AppendChild(tablixRow);
            tablixRows.AppendChild(figureTablixRow);
            tablixRows.AppendChild(assesmentValuesRow);

            // tablix body node
            XmlNode tablixBodyNode = xd.CreateElement("TablixBody", reportItemsNode.NamespaceURI);
            tablixBodyNode.AppendChild(tablixColumnsNode);
            tablixBodyNode.AppendChild(tablixRows);

            // table columns
            XmlNode columnsNode = xd.CreateElement("TablixMembers", reportItemsNode.NamespaceURI);
            // Four static column members, one for each declared column.
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            columnsNode.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));

            XmlNode columnHierarchyNode = xd.CreateElement("TablixColumnHierarchy", reportItemsNode.NamespaceURI);
            columnHierarchyNode.AppendChild(columnsNode);

            // 3rd level row members - assessment (row) members
            XmlNode group1 = CreateGroupNode(strName + "_figure_name", new List<string>() { "=Fields!figure_name.Value" }, xd, reportItemsNode.NamespaceURI);
            // Sorting on the same figure_name expression that defines the group orders the figure
            // groups by name.
            XmlNode groupSortExpressions = CreateSortExpressionsNode(new List<string>() { "=Fields!figure_name.Value" }, xd, reportItemsNode.NamespaceURI);
            //destination - 3rd assesment - rowmemebes
            XmlNode assesmentRowMembers = xd.CreateElement("TablixMembers", reportItemsNode.NamespaceURI);
            // The first leaf inside the group maps to the figure-name row and keeps that row with
            // the details that follow it.
            assesmentRowMembers.AppendChild(CreateTablixMemberKeepWithGroup("After", xd, reportItemsNode.NamespaceURI));
            // An empty expression list makes this a details group, so the values row repeats once
            // per measurement_results row.
            assesmentRowMembers.AppendChild(CreateTablixMemberGroup(strName + "_details", new List<string>(), xd, reportItemsNode.NamespaceURI));

            //destination - 2nd - group
            XmlNode groupi1 = xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI);
            groupi1.AppendChild(group1);
            groupi1.AppendChild(groupSortExpressions);
            groupi1.AppendChild(assesmentRowMembers);

            // used to group assessment measurement figures - 2nd figure_name member
            XmlNode figuremembersGroup = xd.CreateElement("TablixMembers", reportItemsNode.NamespaceURI);
            // The leading static member maps to the header row, so the header appears once before
            // all figure groups.
            figuremembersGroup.AppendChild(xd.CreateElement("TablixMember", reportItemsNode.NamespaceURI));
            figuremembersGroup.AppendChild(groupi1);

            //destination for above
            XmlNode rowHierarchyNode = xd.CreateElement("TablixRowHierarchy", reportItemsNode.NamespaceURI);
            rowHierarchyNode.AppendChild(figuremembersGroup);

            // style for tablix - cell borders
            XmlNode tablixStyleNode = xd.CreateElement("Style", reportItemsNode.NamespaceURI);
            // Only the bottom border of the whole table is drawn. No width is passed, unlike the
            // settings table's explicit intBorderWidth.
            tablixStyleNode.AppendChild(CreateBorderNode("None", xd, reportItemsNode.NamespaceURI));
            tablixStyleNode.AppendChild(CreateBottomBorderNode("Solid", xd, reportItemsNode.NamespaceURI));

            // build tablix node
            XmlNode tablixNode = xd.CreateElement("Tablix", reportItemsNode.NamespaceURI);

            // The Tablix element is built inline, and its name is strName plus "_tbxAssessments"
            // rather than the "tbx" plus count used for the settings table.
            tablixNode.Attributes.Append(CreateNameAttribute(strName + "_tbxAssessments", xd));
            tablixNode.AppendChild(tablixBodyNode);
            tablixNode.AppendChild(columnHierarchyNode);
            tablixNode.AppendChild(rowHierarchyNode);
            // Unqualified Fields! references in this table resolve against the measurement_results
            // dataset.
            tablixNode.AppendChild(CreateDataSetNameNode("measurement_results", xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(CreateTopNode(xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(CreateLeftNode(xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(CreateHeightNode(this.decHeight, xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(CreateWidthNode(xd, reportItemsNode.NamespaceURI));
            // A ZIndex of 1 is set only on this table, which affects its stacking order relative
            // to overlapping report items.
            tablixNode.AppendChild(CreateZIndexNode(1, xd, reportItemsNode.NamespaceURI));
            tablixNode.AppendChild(tablixStyleNode);

            // Appended after all existing items, which also raises the count that the next
            // generated default name will use.
            reportItemsNode.AppendChild(tablixNode);
        }
    }
}
