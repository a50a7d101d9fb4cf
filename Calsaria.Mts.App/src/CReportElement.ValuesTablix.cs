/*
 * Builds one report table definition as XML and appends it to a section of a report document, so
 * that measurement values can be printed. AddMeasurementValuesTablixToReport finds the section's
 * ReportItems node and sets up eleven columns. It then builds three rows (a figure heading, a row
 * of line headings and a details row) and a nested figure and line row grouping, and appends the
 * finished Tablix element last. The other methods are small factories that create element pieces
 * in the namespace they are given. CreateParagraphNode fixes the Paragraph, TextRuns, TextRun and
 * Value nesting that the builder later walks with XPath when it clones and renames cells.
 */
using System;
using System.Xml;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using System.Drawing;
using System.Collections.Generic;

namespace Calsaria.Mts.App
{
    public partial class CReportElement : CDatabase, IReportElement, ICloneable
    {
        /// <summary>
        /// Adds a new Tablix to fill it with measurement data to the given section
        /// </summary>
        /// <param name="rs">The section to extend</param>
        /// <param name="xd"> The report to print</param>
        /// <param name="ns">The namespace manager to get the correct namespace</param>
        private void AddMeasurementValuesTablixToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
        {
            // Body sits directly under Report, while any other section name is looked up under
            // Report/Page. For SectionName "PageHeader" the path becomes
            // ns:Report/ns:Page/ns:PageHeader/ns:ReportItems. The ns prefix must be mapped in the
            // namespace manager to the report's namespace.
            string msNameXmlPath = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems" : "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";
            // The section must already contain a ReportItems element, because the result is used
            // below without a check. Its NamespaceURI is reused for every element created, so the
            // new table lands in the same namespace as the existing report items.
            XmlNode msNameXmlReportItems = xd.SelectSingleNode(msNameXmlPath, ns);

            // Name identical to the one of the Grid Control
            string name = strElementName == "" ? "tbxMeasurementDevices" + msNameXmlReportItems.ChildNodes.Count : strElementName;
            // Spaces are stripped from both the configured and the generated name, because this
            // name becomes part of every textbox, group and table Name below; "Line Values"
            // becomes "LineValues". With no configured name and three child nodes already in
            // ReportItems, the fallback is "tbxMeasurementDevices3".
            name = name.Replace(" ", string.Empty);

            //Column design
            XmlNode tabColumns = xd.CreateElement("TablixColumns", msNameXmlReportItems.NamespaceURI);
            // The eleven columns form four blocks of a narrow 6.5% column and a wide 15% column,
            // with 4% columns between the blocks at positions 3, 6 and 9. The shares of decWidth
            // add up to 0.98, so a decWidth of 100 gives 6.5, 15, 4, 6.5, 15, 4, 6.5, 15, 4, 6.5
            // and 15, which totals 98. The count must match the eleven TablixCells in every row
            // and the eleven column members below.
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.065M), xd, msNameXmlReportItems.NamespaceURI)); //Point Number Header / Separator Left / Details Number1
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.15M), xd, msNameXmlReportItems.NamespaceURI)); //Value Header / Details Value
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.04M), xd, msNameXmlReportItems.NamespaceURI)); //Percent Sign Header / Empty
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.065M), xd, msNameXmlReportItems.NamespaceURI)); //Point Number Header / Separator Center / Details Number2
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.15M), xd, msNameXmlReportItems.NamespaceURI)); //Value Header/ Details Value
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.04M), xd, msNameXmlReportItems.NamespaceURI)); //Percent Sign Header / Empty
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.065M), xd, msNameXmlReportItems.NamespaceURI)); //Point Number Header / Separator Right / Details Number3
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.15M), xd, msNameXmlReportItems.NamespaceURI)); //Value Header / Details Value
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.04M), xd, msNameXmlReportItems.NamespaceURI)); //Percent Sign Header / Empty
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.065M), xd, msNameXmlReportItems.NamespaceURI)); //Point Number Header / Empty
            tabColumns.AppendChild(CreateTablixColumn((decWidth * 0.15M), xd, msNameXmlReportItems.NamespaceURI)); //Value Header / Empty

            //Table Head Row Design
            #region HeaderRow1
            ///
            /// Row Header 1
            ///

            //Header Row 1, Column 1 & 2: Poinnt Number and Point Name Heading, without line number and split
            XmlNode txtPointNumberHeader1 = CreateParagraphNode("=Fields!figure_name.Value", Font, global::System.Drawing.ContentAlignment.MiddleLeft, null, msNameXmlReportItems, xd);
            // The heading text comes from the figure_name field. CreateParagraphNode returns a
            // single Paragraph, which is wrapped in a Paragraphs element before it goes into the
            // Textbox.
            XmlNode paraHeader1Col1 = xd.CreateElement("Paragraphs", msNameXmlReportItems.NamespaceURI);
            paraHeader1Col1.AppendChild(txtPointNumberHeader1);

            // The figure heading is set off by a solid bottom border and a WhiteSmoke background.
            // The general Border node carries style None in black, and the BottomBorder node sets
            // the one edge that is drawn.
            XmlNode headerRow1Col1Style = xd.CreateElement("Style", msNameXmlReportItems.NamespaceURI);
            headerRow1Col1Style.AppendChild(CreateBorderNode("None", xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreateBottomBorderNode("Solid", xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreateBackColorNode("WhiteSmoke", xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreateVerticalAlignNode("Middle", xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreatePaddingLeftNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreatePaddingRightNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreatePaddingTopNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow1Col1Style.AppendChild(CreatePaddingBottomNode(2, xd, msNameXmlReportItems.NamespaceURI));

            // The first heading textbox is named "txtHeader_" plus the element name. The second
            // row continues with txtLine1Header_ through txtLine4Header_, so each name stays
            // distinct within one table.
            XmlNode txtHeader1Col1 = xd.CreateElement("Textbox", msNameXmlReportItems.NamespaceURI);
            txtHeader1Col1.Attributes.Append(CreateNameAttribute("txtHeader_" + name, xd));
            // CanGrow follows the element's blnCanGrow setting, while KeepTogether is fixed to
            // true for every textbox built here.
            txtHeader1Col1.AppendChild(CreateCanGrowNode(blnCanGrow, xd, msNameXmlReportItems.NamespaceURI));
            txtHeader1Col1.AppendChild(CreateKeepTogetherNode(true, xd, msNameXmlReportItems.NamespaceURI));
            txtHeader1Col1.AppendChild(paraHeader1Col1);
            txtHeader1Col1.AppendChild(headerRow1Col1Style);

            XmlNode tabCellCont1 = xd.CreateElement("CellContents", msNameXmlReportItems.NamespaceURI);
            tabCellCont1.AppendChild(txtHeader1Col1);
            // ColSpan 11 stretches this heading across the whole table, yet the cell holding it is
            // still only the first of the row's eleven TablixCells.
            tabCellCont1.AppendChild(CreateColSpanNode(11, xd, msNameXmlReportItems.NamespaceURI));

            XmlNode tabCell1 = xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI);
            tabCell1.AppendChild(tabCellCont1);

            XmlNode tabCellHeader1 = xd.CreateElement("TablixCells", msNameXmlReportItems.NamespaceURI);
            tabCellHeader1.AppendChild(tabCell1);
            // The ten empty TablixCell elements stand for the columns covered by the span, so the
            // row still has one cell per column (1 + 10 = 11). Removing one would leave the row
            // out of step with the eleven columns.
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader1.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));

            XmlNode tabRowHeader1 = xd.CreateElement("TablixRow", msNameXmlReportItems.NamespaceURI);
            // The first heading row takes its height from the font size, passed as a decimal. A 9
            // pt font gives a height value of 9.
            tabRowHeader1.AppendChild(CreateHeightNode((decimal)Font.Size, xd, msNameXmlReportItems.NamespaceURI));
            tabRowHeader1.AppendChild(tabCellHeader1);
            #endregion

            /// 
            /// Row Header 2
            ///
            #region HeaderRow2
            
            //Header Row 2, Column 1 & 2: Poinnt Number and Point Name Headings
            XmlNode txtLineNumberHeader1 = CreateParagraphNode("=Fields!line_header_1.Value", Font, global::System.Drawing.ContentAlignment.MiddleLeft, null, msNameXmlReportItems, xd);
            // The second heading row shows up to four line headings side by side, taken from
            // line_header_1 through line_header_4. It sits inside the line number group, so it
            // repeats for each such group.
            XmlNode paraHeader2Col1 = xd.CreateElement("Paragraphs", msNameXmlReportItems.NamespaceURI);
            paraHeader2Col1.AppendChild(txtLineNumberHeader1);
            
            XmlNode headerRow2Col1Visibility = xd.CreateElement("Visibility", msNameXmlReportItems.NamespaceURI);
            headerRow2Col1Visibility.AppendChild(CreateHiddenNode("= iif(IsNothing(Fields!line_number_1.Value),true,false)", xd, msNameXmlReportItems.NamespaceURI));
            // Unlike the figure heading, the line headings have a bottom border but no background
            // color.
            XmlNode headerRow2CellStyle = xd.CreateElement("Style", msNameXmlReportItems.NamespaceURI);
            headerRow2CellStyle.AppendChild(CreateBorderNode("None", xd, msNameXmlReportItems.NamespaceURI));
            headerRow2CellStyle.AppendChild(CreateBottomBorderNode("Solid", xd, msNameXmlReportItems.NamespaceURI));
            headerRow2CellStyle.AppendChild(CreatePaddingLeftNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow2CellStyle.AppendChild(CreatePaddingRightNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow2CellStyle.AppendChild(CreatePaddingTopNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow2CellStyle.AppendChild(CreatePaddingBottomNode(2, xd, msNameXmlReportItems.NamespaceURI));
            
            XmlNode txtHeader2Col1 = xd.CreateElement("Textbox", msNameXmlReportItems.NamespaceURI);
            txtHeader2Col1.Attributes.Append(CreateNameAttribute("txtLine1Header_" + name, xd));
            txtHeader2Col1.AppendChild(CreateCanGrowNode(blnCanGrow, xd, msNameXmlReportItems.NamespaceURI));
            txtHeader2Col1.AppendChild(CreateKeepTogetherNode(true, xd, msNameXmlReportItems.NamespaceURI));
            txtHeader2Col1.AppendChild(paraHeader2Col1);
            txtHeader2Col1.AppendChild(headerRow2Col1Visibility);
            txtHeader2Col1.AppendChild(headerRow2CellStyle);
            
            XmlNode tabCellCont2 = xd.CreateElement("CellContents", msNameXmlReportItems.NamespaceURI);
            tabCellCont2.AppendChild(txtHeader2Col1);
            // ColSpan 2 makes each line heading cover one narrow and one wide column (6.5% + 15%).
            // This matches the point number and height cells of the details row beneath it.
            tabCellCont2.AppendChild(CreateColSpanNode(2, xd, msNameXmlReportItems.NamespaceURI));
            
            XmlNode tabCell2 = xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI);
            tabCell2.AppendChild(tabCellCont2);
            
            //Header Row 2, Column 3: Split Header
            XmlNode txtHeaderSplitLeft = CreateParagraphNode("", Font, global::System.Drawing.ContentAlignment.MiddleLeft, null, msNameXmlReportItems, xd);
            XmlNode paraHeader2Col3 = xd.CreateElement("Paragraphs", msNameXmlReportItems.NamespaceURI);
            paraHeader2Col3.AppendChild(txtHeaderSplitLeft);

            XmlNode headerRow2Col3CellStyle = xd.CreateElement("Style", msNameXmlReportItems.NamespaceURI);
            headerRow2Col3CellStyle.AppendChild(CreateBorderNode("None", xd, msNameXmlReportItems.NamespaceURI));
            headerRow2Col3CellStyle.AppendChild(CreatePaddingLeftNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow2Col3CellStyle.AppendChild(CreatePaddingRightNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow2Col3CellStyle.AppendChild(CreatePaddingTopNode(2, xd, msNameXmlReportItems.NamespaceURI));
            headerRow2Col3CellStyle.AppendChild(CreatePaddingBottomNode(2, xd, msNameXmlReportItems.NamespaceURI));

            // Every clone of this separator is renamed below (Center, Right and the three details
            // variants), so each separator textbox keeps a distinct name.
            XmlNode txtHeaderSplitLeftCol3 = xd.CreateElement("Textbox", msNameXmlReportItems.NamespaceURI);
            txtHeaderSplitLeftCol3.Attributes.Append(CreateNameAttribute("txtHeaderSeparatorLeft_" + name, xd));
            txtHeaderSplitLeftCol3.AppendChild(CreateCanGrowNode(blnCanGrow, xd, msNameXmlReportItems.NamespaceURI));
            txtHeaderSplitLeftCol3.AppendChild(CreateKeepTogetherNode(true, xd, msNameXmlReportItems.NamespaceURI));
            txtHeaderSplitLeftCol3.AppendChild(paraHeader2Col3);
            txtHeaderSplitLeftCol3.AppendChild(headerRow2Col3CellStyle);
            
            XmlNode tabCellCont3 = xd.CreateElement("CellContents", msNameXmlReportItems.NamespaceURI);
            tabCellCont3.AppendChild(txtHeaderSplitLeftCol3);
            
            XmlNode tabCell3 = xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI);
            tabCell3.AppendChild(tabCellCont3);

            //Header Row 2, Column 4: Point Number and Point Name Heading
            XmlNode tabCell4 = tabCell2.Clone();
            // XmlNode.Clone is a deep copy, so the new cell keeps the ColSpan, Visibility and
            // style of tabCell2; only the Name, the Value expression and the Hidden expression are
            // replaced. The ns prefix in these XPath queries must map to the namespace URI the
            // elements were created in, otherwise SelectSingleNode returns null.
            XmlNode txtHeader2Col4 = tabCell4.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtHeader2Col4.Attributes["Name"].InnerText = "txtLine2Header_" + name;

            // This Value path mirrors the Paragraph > TextRuns > TextRun > Value nesting that
            // CreateParagraphNode builds. Changing that nesting breaks this lookup and every
            // similar lookup further down.
            XmlNode txtHeader2Col4Value = txtHeader2Col4.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtHeader2Col4Value.InnerText = "=Fields!line_header_2.Value";
            XmlNode txtHeader2Col4Visiblity = txtHeader2Col4.SelectSingleNode("ns:Visibility/ns:Hidden", ns);
            txtHeader2Col4Visiblity.InnerText = "= iif(IsNothing(Fields!line_number_2.Value),true,false)";

            // The XmlNode indexers find CellContents and Textbox by qualified name. This works
            // because the elements were created without a prefix, so their qualified names equal
            // their local names.
            XmlNode tabCell5 = tabCell3.Clone();
            (tabCell5)["CellContents"]["Textbox"].Attributes["Name"].Value = "txtHeaderSeparatorCenter_" + name;

            //Header Row 2, Column 7: Point Number and Point Name Heading
            XmlNode tabCell6 = tabCell2.Clone();
            XmlNode txtHeader2Col6 = tabCell6.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtHeader2Col6.Attributes["Name"].InnerText = "txtLine3Header_" + name;
            XmlNode txtHeader2Col6Value = txtHeader2Col6.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtHeader2Col6Value.InnerText = "=Fields!line_header_3.Value";
            XmlNode txtHeader2Col6Visibility = txtHeader2Col6.SelectSingleNode("ns:Visibility/ns:Hidden", ns);
            txtHeader2Col6Visibility.InnerText = "= iif(IsNothing(Fields!line_number_3.Value),true,false)";

            XmlNode tabCell7 = tabCell3.Clone();
            (tabCell7)["CellContents"]["Textbox"].Attributes["Name"].Value = "txtHeaderSeparatorRight_" + name;

            //Header Row 2, Column 10: Point Number and Point Name Heading
            XmlNode tabCell8 = tabCell2.Clone();
            XmlNode txtHeader2Col9 = tabCell8.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtHeader2Col9.Attributes["Name"].InnerText = "txtLine4Header_" + name;
            XmlNode txtHeader2Col9Value = txtHeader2Col9.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtHeader2Col9Value.InnerText = "=Fields!line_header_4.Value";
            XmlNode txtHeader2Col9Visiblity = txtHeader2Col9.SelectSingleNode("ns:Visibility/ns:Hidden", ns);
            txtHeader2Col9Visiblity.InnerText = "= iif(IsNothing(Fields!line_number_4.Value),true,false)";

            #region HeaderRow2FinalAssembly

            // The eleven cells fill the columns in order. The line headings sit at columns 1, 4, 7
            // and 10, each followed by an empty placeholder for its spanned column, and the
            // separators sit at columns 3, 6 and 9. Adding or removing a cell here shifts every
            // later cell into a different column.
            XmlNode tabCellHeader2 = xd.CreateElement("TablixCells", msNameXmlReportItems.NamespaceURI);
            tabCellHeader2.AppendChild(tabCell2);
            tabCellHeader2.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader2.AppendChild(tabCell3);
            tabCellHeader2.AppendChild(tabCell4);
            tabCellHeader2.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader2.AppendChild(tabCell5);
            tabCellHeader2.AppendChild(tabCell6);
            tabCellHeader2.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));
            tabCellHeader2.AppendChild(tabCell7);
            tabCellHeader2.AppendChild(tabCell8);
            tabCellHeader2.AppendChild(xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI));

            XmlNode tabRowHeader2 = xd.CreateElement("TablixRow", msNameXmlReportItems.NamespaceURI);
            // Heading row 2 and the details row both get a height value of 4, while heading row 1
            // uses the font size.
            tabRowHeader2.AppendChild(CreateHeightNode(4, xd, msNameXmlReportItems.NamespaceURI));
            tabRowHeader2.AppendChild(tabCellHeader2);

            #endregion

            #endregion

            //Data Row
            #region DataRow
            //Data Row 1, Column 1 & 2: Point number and Height
            XmlNode txtPointNumber1 = CreateParagraphNode("=Fields!point_number_in_line_1.Value", Font, global::System.Drawing.ContentAlignment.MiddleLeft, null, msNameXmlReportItems, xd);
            // Each details cell shows one field of the current data row: point_number_in_line_n
            // and height_n for line n from 1 to 4. These cells have no ColSpan, so each one fills
            // exactly one column.
            XmlNode paraPointNumber1 = xd.CreateElement("Paragraphs", msNameXmlReportItems.NamespaceURI);
            paraPointNumber1.AppendChild(txtPointNumber1);

            // Details cells use a padding of 1 instead of the heading padding of 2, and they draw
            // no borders.
            XmlNode dataRow2Cell1_2Style = xd.CreateElement("Style", msNameXmlReportItems.NamespaceURI);
            dataRow2Cell1_2Style.AppendChild(CreateBorderNode("None", xd, msNameXmlReportItems.NamespaceURI));
            dataRow2Cell1_2Style.AppendChild(CreateVerticalAlignNode("Middle", xd, msNameXmlReportItems.NamespaceURI));
            dataRow2Cell1_2Style.AppendChild(CreatePaddingLeftNode(1, xd, msNameXmlReportItems.NamespaceURI));
            dataRow2Cell1_2Style.AppendChild(CreatePaddingRightNode(1, xd, msNameXmlReportItems.NamespaceURI));
            dataRow2Cell1_2Style.AppendChild(CreatePaddingTopNode(1, xd, msNameXmlReportItems.NamespaceURI));
            dataRow2Cell1_2Style.AppendChild(CreatePaddingBottomNode(1, xd, msNameXmlReportItems.NamespaceURI));

            XmlNode txtPointNumber1Cell1 = xd.CreateElement("Textbox", msNameXmlReportItems.NamespaceURI);
            // Details textbox names add the element name without an underscore. For example,
            // "txtPointNumber1" plus "LineValues" gives "txtPointNumber1LineValues".
            txtPointNumber1Cell1.Attributes.Append(CreateNameAttribute("txtPointNumber1" + name, xd));
            txtPointNumber1Cell1.AppendChild(CreateCanGrowNode(blnCanGrow, xd, msNameXmlReportItems.NamespaceURI));
            txtPointNumber1Cell1.AppendChild(CreateKeepTogetherNode(true, xd, msNameXmlReportItems.NamespaceURI));
            txtPointNumber1Cell1.AppendChild(paraPointNumber1);
            txtPointNumber1Cell1.AppendChild(dataRow2Cell1_2Style);

            XmlNode tabCellDataCont1 = xd.CreateElement("CellContents", msNameXmlReportItems.NamespaceURI);
            tabCellDataCont1.AppendChild(txtPointNumber1Cell1);

            XmlNode tabCellData1 = xd.CreateElement("TablixCell", msNameXmlReportItems.NamespaceURI);
            tabCellData1.AppendChild(tabCellDataCont1);

            // The other point number and height cells are clones of this first one with a new Name
            // and Value expression, so they share its font, padding and vertical alignment.
            XmlNode tabCellData2 = tabCellData1.Clone();
            XmlNode txtPointValue1Cell1 = tabCellData2.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointValue1Cell1.Attributes["Name"].Value = "txtPointValue1" + name;
            XmlNode txtPointValue1Cell1Value = txtPointValue1Cell1.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointValue1Cell1Value.InnerText = "=Fields!height_1.Value";

            // The details separators are cloned from the heading separator tabCell3, not from a
            // details cell, so they keep its padding of 2 and its empty text.
            XmlNode tabCellData3 = tabCell3.Clone();
            (tabCellData3)["CellContents"]["Textbox"].Attributes["Name"].Value = "txtDetailsSeparatorLeft_" + name;

            //Data Row 1, Column 4 & 5: Point Number and Height
            XmlNode tabCellData4 = tabCellData1.Clone();
            XmlNode txtPointNumber2Cell1 = tabCellData4.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointNumber2Cell1.Attributes["Name"].Value = "txtPointNumber2" + name;
            XmlNode txtPointNumber2Cell1Value = txtPointNumber2Cell1.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointNumber2Cell1Value.InnerText = "=Fields!point_number_in_line_2.Value";

            XmlNode tabCellData5 = tabCellData1.Clone();
            XmlNode txtPointValue2Cell1 = tabCellData5.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointValue2Cell1.Attributes["Name"].Value = "txtPointValue2" + name;
            XmlNode txtPointValue2Cell1Value = txtPointValue2Cell1.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointValue2Cell1Value.InnerText = "=Fields!height_2.Value";

            XmlNode tabCellData6 = tabCell3.Clone();
            (tabCellData6)["CellContents"]["Textbox"].Attributes["Name"].Value = "txtDetailsSeparatorCenter_" + name;

            //Data Row 1, Column 7 & 8: Point Number and Height
            XmlNode tabCellData7 = tabCellData1.Clone();
            XmlNode txtPointNumber3 = tabCellData7.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointNumber3.Attributes["Name"].Value = "txtPointNumber3" + name;
            XmlNode txtPointNumber3Cell1Value = txtPointNumber3.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointNumber3Cell1Value.InnerText = "=Fields!point_number_in_line_3.Value";

            XmlNode tabCellData8 = tabCellData1.Clone();
            XmlNode txtPointValue3 = tabCellData8.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointValue3.Attributes["Name"].Value = "txtPointValue3" + name;
            XmlNode txtPointValue3Cell1Value = txtPointValue3.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointValue3Cell1Value.InnerText = "=Fields!height_3.Value";

            XmlNode tabCellData9 = tabCell3.Clone();
            (tabCellData9)["CellContents"]["Textbox"].Attributes["Name"].Value = "txtDetailsSeparatorRight_" + name;

            //Data Row 1, Column 10 & 11: Point Number and Height
            XmlNode tabCellData10 = tabCellData1.Clone();
            XmlNode txtPointNumber4 = tabCellData10.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointNumber4.Attributes["Name"].Value = "txtPointNumber4" + name;
            XmlNode txtPointNumber4Cell1Value = txtPointNumber4.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointNumber4Cell1Value.InnerText = "=Fields!point_number_in_line_4.Value";

            XmlNode tabCellData11 = tabCellData1.Clone();
            XmlNode txtPointValue4 = tabCellData11.SelectSingleNode("ns:CellContents/ns:Textbox", ns);
            txtPointValue4.Attributes["Name"].Value = "txtPointValue4" + name;
            XmlNode txtPointValue4Cell1Value = txtPointValue4.SelectSingleNode("ns:Paragraphs/ns:Paragraph/ns:TextRuns/ns:TextRun/ns:Value", ns);
            txtPointValue4Cell1Value.InnerText = "=Fields!height_4.Value";

            XmlNode tabCellsDataRow1 = xd.CreateElement("TablixCells", msNameXmlReportItems.NamespaceURI);
            tabCellsDataRow1.AppendChild(tabCellData1);
            tabCellsDataRow1.AppendChild(tabCellData2);
            tabCellsDataRow1.AppendChild(tabCellData3);
            tabCellsDataRow1.AppendChild(tabCellData4);
            tabCellsDataRow1.AppendChild(tabCellData5);
            tabCellsDataRow1.AppendChild(tabCellData6);
            tabCellsDataRow1.AppendChild(tabCellData7);
            tabCellsDataRow1.AppendChild(tabCellData8);
            tabCellsDataRow1.AppendChild(tabCellData9);
            tabCellsDataRow1.AppendChild(tabCellData10);
            tabCellsDataRow1.AppendChild(tabCellData11);

            XmlNode tabRowDataRow1 = xd.CreateElement("TablixRow", msNameXmlReportItems.NamespaceURI);
            tabRowDataRow1.AppendChild(CreateHeightNode(4, xd, msNameXmlReportItems.NamespaceURI));
            tabRowDataRow1.AppendChild(tabCellsDataRow1);
            #endregion

            //Final Assembly
            #region TabelStructure
            XmlNode tabRows = xd.CreateElement("TablixRows", msNameXmlReportItems.NamespaceURI);
            // The row order must match the order of the leaf members in the row hierarchy. The
            // KeepWithGroup member maps to the figure heading, the empty member inside the line
            // group maps to the line heading row, and the details member maps to the data row.
            tabRows.AppendChild(tabRowHeader1);
            tabRows.AppendChild(tabRowHeader2);
            tabRows.AppendChild(tabRowDataRow1);

            XmlNode tabBody = xd.CreateElement("TablixBody", msNameXmlReportItems.NamespaceURI);
            tabBody.AppendChild(tabColumns);
            tabBody.AppendChild(tabRows);

            // There is one empty column member per column, eleven in all, so the column axis has
            // no grouping.
            XmlNode tabColMembers = xd.CreateElement("TablixMembers", msNameXmlReportItems.NamespaceURI);
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            tabColMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));

            XmlNode tabColHierarchy = xd.CreateElement("TablixColumnHierarchy", msNameXmlReportItems.NamespaceURI);
            tabColHierarchy.AppendChild(tabColMembers);

            //Nodes for individual line number group
            XmlNode tabRowMembers = xd.CreateElement("TablixMembers", msNameXmlReportItems.NamespaceURI);
            // This empty member pairs with heading row 2, so the line headings print once per line
            // number group, above that group's detail rows.
            tabRowMembers.AppendChild(xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI));
            // The details member is created with an empty expression list and carries the data
            // row.
            tabRowMembers.AppendChild(CreateTablixMemberGroup("grpDetails_" + name, new List<string>(), xd, msNameXmlReportItems.NamespaceURI));

            XmlNode tabRowMemberLine = xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI);
            // Rows are grouped and sorted by line_number_1, so all rows that share a line_number_1
            // value fall under one line heading row.
            tabRowMemberLine.AppendChild(CreateGroupNode("grpLineNumber_" + name, new List<string>() { "=Fields!line_number_1.Value" }, xd, msNameXmlReportItems.NamespaceURI));
            tabRowMemberLine.AppendChild(CreateSortExpressionsNode(new List<string>() { "=Fields!line_number_1.Value" }, xd, msNameXmlReportItems.NamespaceURI));
            tabRowMemberLine.AppendChild(tabRowMembers);

                        //Nodes for overall figure group
            XmlNode tabRowMembersFigure = xd.CreateElement("TablixMembers", msNameXmlReportItems.NamespaceURI);
            // The KeepWithGroup After member carries heading row 1, which keeps the figure heading
            // with the rows that follow it.
            tabRowMembersFigure.AppendChild(CreateTablixMemberKeepWithGroup("After", xd, msNameXmlReportItems.NamespaceURI));
            // Order matters here: the heading member comes before the line group, so heading row 1
            // prints before any line headings or details of that figure.
            tabRowMembersFigure.AppendChild(tabRowMemberLine);

            XmlNode tabRowMemberFigure = xd.CreateElement("TablixMember", msNameXmlReportItems.NamespaceURI);
            // The outer group groups and sorts by figure_number. Each figure therefore gets its
            // own figure_name heading, followed by its line groups nested inside it.
            tabRowMemberFigure.AppendChild(CreateGroupNode("grpFigureNumber_" + name, new List<string>() { "=Fields!figure_number.Value" }, xd, msNameXmlReportItems.NamespaceURI));
            tabRowMemberFigure.AppendChild(CreateSortExpressionsNode(new List<string>() { "=Fields!figure_number.Value" }, xd, msNameXmlReportItems.NamespaceURI));
            tabRowMemberFigure.AppendChild(tabRowMembersFigure);

            XmlNode tabRowMemberBundle = xd.CreateElement("TablixMembers", msNameXmlReportItems.NamespaceURI);
            tabRowMemberBundle.AppendChild(tabRowMemberFigure);

            // The resulting row hierarchy is figure group > (heading member, line group > (empty
            // heading member, details)).
            XmlNode tabRowHierarchy = xd.CreateElement("TablixRowHierarchy", msNameXmlReportItems.NamespaceURI);
            tabRowHierarchy.AppendChild(tabRowMemberBundle);

            XmlNode tabVisibility = xd.CreateElement("Visibility", msNameXmlReportItems.NamespaceURI);
            // The whole table is hidden when the report parameter prmPrintMeasurementValues is
            // false, so the report is expected to define that parameter.
            tabVisibility.AppendChild(CreateHiddenNode("=Parameters!prmPrintMeasurementValues.Value=false", xd, msNameXmlReportItems.NamespaceURI));

            XmlNode tabStyle = xd.CreateElement("Style", msNameXmlReportItems.NamespaceURI);
            tabStyle.AppendChild(CreateBorderNode("None", xd, msNameXmlReportItems.NamespaceURI));

            XmlNode tab = xd.CreateElement("Tablix", msNameXmlReportItems.NamespaceURI);
            // The table name uses the same element name, for example
            // "tbxMeasurementValues_LineValues". Two calls with the same element name therefore
            // produce the same table, textbox and group names.
            tab.Attributes.Append(CreateNameAttribute("tbxMeasurementValues_" + name, xd));
            tab.AppendChild(tabBody);
            tab.AppendChild(tabColHierarchy);
            tab.AppendChild(tabRowHierarchy);
            tab.AppendChild(CreateRepeateColumnHeadersNode(true, xd, msNameXmlReportItems.NamespaceURI));
            tab.AppendChild(CreateKeepTogetherNode(true, xd, msNameXmlReportItems.NamespaceURI));
            // Every Fields! expression used above is evaluated against the measurement_values data
            // set.
            tab.AppendChild(CreateDataSetNameNode("measurement_values", xd, msNameXmlReportItems.NamespaceURI));
            tab.AppendChild(CreateTopNode(xd, msNameXmlReportItems.NamespaceURI));
            tab.AppendChild(CreateLeftNode(xd, msNameXmlReportItems.NamespaceURI));
            tab.AppendChild(CreateHeightNode(xd, msNameXmlReportItems.NamespaceURI));
            tab.AppendChild(CreateWidthNode(xd, msNameXmlReportItems.NamespaceURI));
            // ZIndex is the number of child nodes ReportItems has before this table is appended.
            // Two existing items give ZIndex 2, and the table then becomes the third child.
            tab.AppendChild(CreateZIndexNode(msNameXmlReportItems.ChildNodes.Count, xd, msNameXmlReportItems.NamespaceURI));
            tab.AppendChild(tabVisibility);
            tab.AppendChild(tabStyle);

            // Nothing is attached to the report until this last step. All earlier elements are
            // detached nodes owned by xd.
            msNameXmlReportItems.AppendChild(tab);

            #endregion
        }

        /// <summary>
        /// Returns a paragraph XmlNode
        /// </summary>
        /// <param name="strValue">Describes the input value </param>
        /// <param name="fnt">Describes the font settings for this input</param>
        /// <param name="alignment">Describes the content alignment </param>
        /// <param name="strFormat">Describes the format string, if applicable</param>
        /// <param name="xnReportItems">Describes the reference node of the reporting file</param>
        /// <param name="xd">Describes the xml document</param>
        private XmlNode CreateParagraphNode(string strValue, Font fnt, ContentAlignment alignment, string strFormat, XmlNode xnReportItems, XmlDocument xd)
        {
            // Only the horizontal part of the alignment is used: the three Left values give Left,
            // the three Right values give Right, and every other value, including the Center
            // values, gives Center. Vertical alignment is not written here; the builder sets
            // VerticalAlign on the textbox style instead.
            string strAlignment;
            if ((alignment == global::System.Drawing.ContentAlignment.TopLeft) || (alignment == global::System.Drawing.ContentAlignment.MiddleLeft) || (alignment == global::System.Drawing.ContentAlignment.BottomLeft))
            {
                strAlignment = "Left";
            }
            else if ((alignment == global::System.Drawing.ContentAlignment.TopRight) || (alignment == global::System.Drawing.ContentAlignment.MiddleRight) || (alignment == global::System.Drawing.ContentAlignment.BottomRight))
            {
                strAlignment = "Right";
            }
            else
            {
                strAlignment = "Center";
            }

            // The family name, size and bold flag are taken from fnt; other font attributes are
            // not written.
            XmlNode family = xd.CreateElement("FontFamily", xnReportItems.NamespaceURI);
            family.InnerText = fnt.FontFamily.Name;
            XmlNode size = xd.CreateElement("FontSize", xnReportItems.NamespaceURI);
            // XmlConvert formats the float independently of culture, so a size of 8.25 becomes
            // "8.25pt" even where the current culture uses a decimal comma.
            size.InnerText = System.Xml.XmlConvert.ToString(fnt.Size) + "pt";
            XmlNode bold = xd.CreateElement("FontWeight", xnReportItems.NamespaceURI);
            // FontWeight is either Bold or Normal, with nothing in between.
            bold.InnerText = fnt.Bold ? "Bold" : "Normal";
            XmlNode style = xd.CreateElement("Style", xnReportItems.NamespaceURI);
            style.AppendChild(family);
            style.AppendChild(size);
            style.AppendChild(bold);
            // The text color comes from ForeColor, not from fnt, so every text run built here
            // shares that one color.
            style.AppendChild(CreateColorNode(ForeColor, xd, xnReportItems.NamespaceURI));
            // A Format node is added only for a non-null format string. The builder above passes
            // null for every paragraph, so its textboxes carry no format.
            if (strFormat != null)
                style.AppendChild(CreateFormatNode(strFormat, xd, xnReportItems.NamespaceURI));

            // strValue is written verbatim into Value. A leading "=" turns it into an expression
            // such as "=Fields!height_1.Value".
            XmlNode value = xd.CreateElement("Value", xnReportItems.NamespaceURI);
            value.InnerText = strValue;
            XmlNode textruns = xd.CreateElement("TextRun", xnReportItems.NamespaceURI);
            textruns.AppendChild(value);
            textruns.AppendChild(style);
            XmlNode xnTextRuns = xd.CreateElement("TextRuns", xnReportItems.NamespaceURI);
            xnTextRuns.AppendChild(textruns);

            // TextAlign sits in the paragraph's own Style, separate from the text run Style that
            // holds the font and color.
            XmlNode textalign = xd.CreateElement("TextAlign", xnReportItems.NamespaceURI);
            textalign.InnerText = strAlignment;
            XmlNode xnParaStyle = xd.CreateElement("Style", xnReportItems.NamespaceURI);
            xnParaStyle.AppendChild(textalign);
            XmlNode xnPara = xd.CreateElement("Paragraph", xnReportItems.NamespaceURI);
            xnPara.AppendChild(xnTextRuns);
            xnPara.AppendChild(xnParaStyle);

            // The returned Paragraph is detached, and the caller wraps it in a Paragraphs element
            // before appending it.
            return xnPara;
        }

        

        /// <summary>
        /// Returns an attribute with the set name 
        /// </summary>
        /// <param name="strName">New value of the Name attribute</param>
        /// <param name="xd">Xmldocument to create the element</param>
        private XmlAttribute CreateNameAttribute(string strName, XmlDocument xd)
        {
            // The attribute is created without a namespace, so it stays unqualified even on
            // namespaced elements. The builder later finds it again through Attributes["Name"].
            XmlAttribute name = xd.CreateAttribute("Name");
            name.Value = strName;
            return name;
        }

        /// <summary>
        /// Returns a canGrow node
        /// </summary>
        /// <param name="blnCanGrow">New value of the boolean grow property</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateCanGrowNode(bool blnCanGrow, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode canGrow = xd.CreateElement("CanGrow", strNameSpaceURI);
            // XmlConvert writes booleans in lowercase, "true" or "false", rather than the "True"
            // that Boolean.ToString gives.
            canGrow.InnerText = System.Xml.XmlConvert.ToString(blnCanGrow);
            return canGrow;
        }

        /// <summary>
        /// Returns a KeepTogether XmlNode
        /// </summary>
        /// <param name="blnKeepTogether">New value of the boolean keeptogether property</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateKeepTogetherNode(bool blnKeepTogether, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode keepTogether = xd.CreateElement("KeepTogether", strNameSpaceURI);
            keepTogether.InnerText = System.Xml.XmlConvert.ToString(blnKeepTogether);
            return keepTogether;
        }

        /// <summary>
        /// Returns columnspan xmlnode to be added to a cell
        /// </summary>
        /// <param name="intColSpan">Number of columns occupied by the cell</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateColSpanNode(int intColSpan, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode colspan = xd.CreateElement("ColSpan", strNameSpaceURI);
            // The count is written as a plain integer string, so 11 becomes "11". The caller must
            // still add empty cells for the columns the span covers.
            colspan.InnerText = System.Xml.XmlConvert.ToString(intColSpan);
            return colspan;
        }

        /// <summary>
        /// Returns borderstyle node
        /// </summary>
        /// <param name="strStyle">Describes the style of the border</param> 
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBorderStyleNode(string strStyle, XmlDocument xd, string strNameSpaceURI)
        {
            // Inside a Border the line style element is itself named Style, so this node holds
            // text such as "None" or "Solid". It is separate from the Style elements that hold
            // formatting.
            XmlNode borderStyle = xd.CreateElement("Style", strNameSpaceURI);
            borderStyle.InnerText = strStyle;

            return borderStyle;
        }

        /// <summary>
        /// Returns borderwidth XmlNode
        /// </summary>
        /// <param name="decWidth">Describes the width of the border </param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBorderWidthNode(decimal decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            XmlNode borderStyle = xd.CreateElement("Width", strNameSpaceURI);
            // The decWidth parameter hides the class member of the same name and means the border
            // width here; 0.5 becomes "0.5pt".
            borderStyle.InnerText = System.Xml.XmlConvert.ToString(decWidth) + "pt";

            return borderStyle;
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBorderNode(string strStyle, XmlDocument xd, string strNameSpaceURI)
        {
            // This overload gives a black border with no Width node.
            global::System.Drawing.Color clrBorder = global::System.Drawing.Color.Black;
        
            return CreateBorderNode(strStyle, null , clrBorder,xd,strNameSpaceURI);
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="decWidth">Describes the border width</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBorderNode(string strStyle, decimal? decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            // This overload also uses black, but with an optional width; null leaves the Width
            // node out.
            global::System.Drawing.Color clrBorder = global::System.Drawing.Color.Black;

            return CreateBorderNode(strStyle, decWidth, clrBorder, xd, strNameSpaceURI);
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="decWidth">Describes the border width</param>
        /// <param name="clrBorderColor">sets the border color</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBorderNode(string strStyle, decimal? decWidth, global::System.Drawing.Color clrBorderColor, XmlDocument xd, string strNameSpaceURI)
        {
            // The child order is Style, then the optional Width, then Color.
            XmlNode border = xd.CreateElement("Border", strNameSpaceURI);
            border.AppendChild(CreateBorderStyleNode(strStyle, xd, strNameSpaceURI));
            if (decWidth != null)
                border.AppendChild(CreateBorderWidthNode(decWidth.Value, xd, strNameSpaceURI));
            border.AppendChild(CreateColorNode(clrBorderColor, xd, strNameSpaceURI));

            return border;
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateTopBorderNode(string strStyle, XmlDocument xd, string strNameSpaceURI)
        {
            // A null width is passed, so the TopBorder holds only the line style.
            return CreateTopBorderNode(strStyle, null,xd, strNameSpaceURI);
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="decWidth">Describes the border width</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateTopBorderNode(string strStyle, decimal? decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            // Unlike the Border node, TopBorder gets no Color child, only the line style and the
            // optional width.
            XmlNode topBorder = xd.CreateElement("TopBorder", strNameSpaceURI);
            topBorder.AppendChild(CreateBorderStyleNode(strStyle, xd, strNameSpaceURI));
            if (decWidth != null)
                topBorder.AppendChild(CreateBorderWidthNode(decWidth.Value, xd, strNameSpaceURI));

            return topBorder;
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBottomBorderNode(string strStyle, XmlDocument xd, string strNameSpaceURI)
        {
            // This is the form used for the solid underline of both heading rows; the null width
            // leaves out the Width node.
            return CreateBottomBorderNode(strStyle, null ,xd, strNameSpaceURI);
        }

        /// <summary>
        /// Returns border xml node
        /// </summary>
        /// <param name="strStyle">Describes the border type</param>
        /// <param name="decWidth">Describes the border width</param>
        /// <param name="xd">Xmldocument to create the element</param>
        /// <param name="strNameSpaceURI">namespace to use for element creation</param>
        private XmlNode CreateBottomBorderNode(string strStyle, decimal? decWidth, XmlDocument xd, string strNameSpaceURI)
        {
            // BottomBorder has the same layout as TopBorder: the line style and an optional width,
            // with no color.
            XmlNode bottomBorder = xd.CreateElement("BottomBorder", strNameSpaceURI);
            bottomBorder.AppendChild(CreateBorderStyleNode(strStyle, xd, strNameSpaceURI));
            if (decWidth != null)
                bottomBorder.AppendChild(CreateBorderWidthNode(decWidth.Value, xd, strNameSpaceURI));

            return bottomBorder;
        }
    }
}

//EoF
