/*
 * Builds a report-definition Tablix that lists measurement devices and appends it to the
 * ReportItems of the section named by the given CReportSection. The method finds the target
 * ReportItems node, picks an element name and splits the instance width decWidth into four column
 * widths. It then builds a header row, whose single cell spans all four columns, and a detail row
 * with an image, a direction/REF text, an abs/rel text and a serial-number text. Column and row
 * hierarchies, the dataset binding, position, size and style are added before the finished Tablix
 * is appended. Every node is created in the namespace URI of that ReportItems node, and the method
 * reads the instance state strElementName, decWidth, decHeight, blnCanGrow and Font.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calsaria.Mts;
using Calsaria.Mts.Measurement;
using System.Data.SqlServerCe;
using System.Xml;
using System.Data.SqlClient;
using System.Data.Common;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calsaria.Mts.App {
  public partial class CReportElement : CDatabase, IReportElement, ICloneable {

    /// <summary>
    /// The XPath uses the prefix "ns", so the namespace manager must map that prefix to the
    /// report's namespace. If no node matches, xnPage is null and the first use of it throws a
    /// NullReferenceException.
    /// </summary>
    private void AddMeasurementDevicesTablixToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns) {
      //find the page node that we are going to append this control to.
      String path;
      // Body sits directly under Report, while any other section sits under Report/Page. For
      // example, a section named "X" gives "ns:Report/ns:Page/ns:X/ns:ReportItems".
      if (rs.SectionName == "Body") {
        path = "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems";
      } else {
        path = "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";
      }
      XmlNode xnPage = xd.SelectSingleNode(path, ns);
      String elementName;
      // With no configured name, the default is numbered by the items already in the section. For
      // example, three existing items give "tbxMeasurementDevices3".
      if (strElementName == "") {
        elementName = "tbxMeasurementDevices" + xnPage.ChildNodes.Count.ToString();
      } else {
        elementName = strElementName;
      }
      //remove the spaces from the name
      elementName = elementName.Replace(" ", String.Empty);

      //the column widths are a share of the element width
      Decimal tbxDirectionWidth = (decWidth) * .10m;
      // The four shares add up to 100 percent of decWidth. With decWidth 10 the columns are 1, 3,
      // 2 and 4 wide, and they are applied in that order. So the image cell in the first column
      // gets the 10 percent share and the direction cell gets 30 percent.
      Decimal tbxIconImageWidth = (decWidth) * .30m;
      Decimal tbxAbsRelWidth = (decWidth) * .20m;
      Decimal tbxSNWidth = (decWidth) * .40m;

      //define the tablix columns - this only has to be defined once
      //note: the order of the columns matter. The second TablixColumn node define the second column
      XmlNode xnTablixColumns = xd.CreateElement("TablixColumns", xnPage.NamespaceURI);

      XmlNode xnTablixColumn0 = CreateTablixColumn(tbxDirectionWidth, xd, xnPage.NamespaceURI);
      XmlNode xnTablixColumn1 = CreateTablixColumn(tbxIconImageWidth, xd, xnPage.NamespaceURI);
      XmlNode xnTablixColumn2 = CreateTablixColumn(tbxAbsRelWidth, xd, xnPage.NamespaceURI);
      XmlNode xnTablixColumn3 = CreateTablixColumn(tbxSNWidth, xd, xnPage.NamespaceURI);
      
      // The append order fixes the column order, and it must match the cell order in both rows and
      // the four column TablixMembers below.
      xnTablixColumns.AppendChild(xnTablixColumn0);
      xnTablixColumns.AppendChild(xnTablixColumn1);
      xnTablixColumns.AppendChild(xnTablixColumn2);
      xnTablixColumns.AppendChild(xnTablixColumn3);
      #region First Row
      //This row displays the measurement devices label. It should span all (4) columns
      //display the header - columns are: device, direction, abs-rel, serial-number
      XmlNode xnHeaderParagraph = CreateParagraphNode("=First(Fields!measurement_devices_label.Value, \"measurement_description\")",
        new Font(Font.Name, Font.Size, FontStyle.Bold), 
        ContentAlignment.MiddleCenter, 
        null,
        xnPage, 
        xd);
      // The textbox content must be wrapped in a Paragraphs element, which here holds only the
      // bold, centred label paragraph.
      XmlNode xnParagraphs0 = xd.CreateElement("Paragraphs", xnPage.NamespaceURI);
      xnParagraphs0.AppendChild(xnHeaderParagraph);
      //also set the properties of this text box
      XmlNode xnTbxeHeaderStyle = xd.CreateElement("Style", xnPage.NamespaceURI);
      // The header draws only top and bottom lines, because the left and right sides are set to
      // None. It also gets a Gainsboro background and padding of 2 on every side.
      XmlNode xnTbxHeaderBorder = CreateBorderNode("Solid", xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderTopBorder = CreateTopBorderNode("Solid", xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderBottomBorder = CreateBottomBorderNode("Solid", xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderLeftBorder = CreateLeftBorderNode("None", xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderRightBorder = CreateRightBorderNode("None", xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderBackgroundColor = CreateBackColorNode("Gainsboro", xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderPaddingLeft = CreatePaddingLeftNode(Convert.ToDecimal(2), xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderPaddingRight = CreatePaddingRightNode(2, xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderPaddingTop = CreatePaddingTopNode(Convert.ToDecimal(2), xd, xnPage.NamespaceURI);
      XmlNode xnTbxHeaderPaddingBottom = CreatePaddingBottomNode(2, xd, xnPage.NamespaceURI);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderBorder);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderTopBorder);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderBottomBorder);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderLeftBorder);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderRightBorder);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderBackgroundColor);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderPaddingLeft);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderPaddingRight);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderPaddingTop);
      xnTbxeHeaderStyle.AppendChild(xnTbxHeaderPaddingBottom);

      XmlNode tbxMeasurementDevicesHeader = xd.CreateElement("Textbox", xnPage.NamespaceURI);
      // Report item names must be unique within a report, so every textbox name here is derived
      // from elementName with its own suffix.
      tbxMeasurementDevicesHeader.Attributes.Append(CreateNameAttribute(elementName + "_measurement_devices", xd));
      tbxMeasurementDevicesHeader.AppendChild(CreateCanGrowNode(blnCanGrow,xd, xnPage.NamespaceURI));
      tbxMeasurementDevicesHeader.AppendChild(CreateKeepTogetherNode(true,xd, xnPage.NamespaceURI));
      tbxMeasurementDevicesHeader.AppendChild(xnParagraphs0);
      tbxMeasurementDevicesHeader.AppendChild(xnTbxeHeaderStyle);     

      XmlNode xnMeasurementDevicesHeader = xd.CreateElement("CellContents", xnPage.NamespaceURI);
      xnMeasurementDevicesHeader.AppendChild(tbxMeasurementDevicesHeader);
      // ColSpan 4 stretches this first cell across all four columns.
      xnMeasurementDevicesHeader.AppendChild(CreateColSpanNode(4,xd,xnPage.NamespaceURI));
      
      XmlNode xnHeaderRowTablixCell0 = xd.CreateElement("TablixCell", xnPage.NamespaceURI);
      xnHeaderRowTablixCell0.AppendChild(xnMeasurementDevicesHeader);


      XmlNode xnHeaderRowTablixCells = xd.CreateElement("TablixCells", xnPage.NamespaceURI);
      xnHeaderRowTablixCells.AppendChild(xnHeaderRowTablixCell0);
      // Each row still needs one TablixCell per column, so the three cells covered by the span are
      // added as empty placeholders.
      xnHeaderRowTablixCells.AppendChild(xd.CreateElement("TablixCell", xnPage.NamespaceURI));
      xnHeaderRowTablixCells.AppendChild(xd.CreateElement("TablixCell", xnPage.NamespaceURI));
      xnHeaderRowTablixCells.AppendChild(xd.CreateElement("TablixCell", xnPage.NamespaceURI));
      

      XmlNode xnMeasurementDevicesHeaderTablixRow = xd.CreateElement("TablixRow", xnPage.NamespaceURI);
      // The header row is given height 6, compared with 4 for the detail row.
      xnMeasurementDevicesHeaderTablixRow.AppendChild(CreateHeightNode(new Decimal(6), xd, xnPage.NamespaceURI));
      xnMeasurementDevicesHeaderTablixRow.AppendChild(xnHeaderRowTablixCells);
      #endregion

      #region Second Row

      #region Second Row TablixCell0
      //this row displays the actual devices
      //cell 0 displays an image icon
      XmlNode measurementDevicesImageControl = CreateImageNode(elementName + "_device_image", "Database", "=Fields!device_image.Value", "FitProportional",xd, xnPage.NamespaceURI);
      //add it to the table cell and then the table row.
      XmlNode xnCellContentImage = xd.CreateElement("CellContents", xnPage.NamespaceURI);
      // The image is read from the data source through the device_image field and scaled with
      // FitProportional, which keeps its aspect ratio inside the first column.
      xnCellContentImage.AppendChild(measurementDevicesImageControl);
      XmlNode xnTablixCell0 = xd.CreateElement("TablixCell", xnPage.NamespaceURI);
      xnTablixCell0.AppendChild(xnCellContentImage);
      #endregion

      #region Second Row TablixCell1
      //cell 1 displays the direction or reference
      XmlNode xnDirection = CreateParagraphNode("=Fields!direction.Value + \" \" + IIF (Fields!is_measurement_device.Value, \"\",\"REF\")", 
        this.Font,
        ContentAlignment.MiddleLeft,
        null,
        xnPage,
        xd);
      // The expression joins the direction, a space and either an empty string or "REF", depending
      // on is_measurement_device. For example, a direction d with is_measurement_device false
      // shows "d REF", and with true shows "d " with a trailing space.
      XmlNode xnParagraphs1 = xd.CreateElement("Paragraphs", xnPage.NamespaceURI);
      xnParagraphs1.AppendChild(xnDirection);
      //also set the properties of this text box
      XmlNode xnTbxDirectionStyle = xd.CreateElement("Style", xnPage.NamespaceURI);
      // The overall border is Solid, but all four side borders are set to None, so the detail
      // cells draw no lines. Their text is vertically centred with padding 2.
      XmlNode xnTbxDirectionBorder = CreateBorderNode("Solid", xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionTopBorder = CreateTopBorderNode("None", xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionBottomBorder = CreateBottomBorderNode("None" , xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionLeftBorder = CreateLeftBorderNode("None", xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionRightBorder = CreateRightBorderNode("None", xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionVerticalAlign = CreateVerticalAlignNode("Middle", xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionPaddingLeft = CreatePaddingLeftNode(Convert.ToDecimal(2), xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionPaddingRight = CreatePaddingRightNode(2, xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionPaddingTop = CreatePaddingTopNode(Convert.ToDecimal(2), xd, xnPage.NamespaceURI);
      XmlNode xnTbxDirectionPaddingBottom = CreatePaddingBottomNode(2, xd, xnPage.NamespaceURI);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionBorder);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionTopBorder);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionBottomBorder);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionLeftBorder);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionRightBorder);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionVerticalAlign);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionPaddingLeft);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionPaddingRight);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionPaddingTop);
      xnTbxDirectionStyle.AppendChild(xnTbxDirectionPaddingBottom);
      
      
      XmlNode tbxMeasurementDevicesDirection = xd.CreateElement("Textbox", xnPage.NamespaceURI);
      // This name puts the prefix before elementName, unlike the suffix style of the other
      // textboxes, so it stays distinct from them.
      tbxMeasurementDevicesDirection.Attributes.Append(CreateNameAttribute("txtDeviceDirection_" + elementName, xd));
      tbxMeasurementDevicesDirection.AppendChild(CreateCanGrowNode(blnCanGrow,xd, xnPage.NamespaceURI));
      tbxMeasurementDevicesDirection.AppendChild(CreateKeepTogetherNode(true,xd, xnPage.NamespaceURI));
      tbxMeasurementDevicesDirection.AppendChild(xnParagraphs1);
      tbxMeasurementDevicesDirection.AppendChild(xnTbxDirectionStyle);

      XmlNode xnCellContentDirection = xd.CreateElement("CellContents", xnPage.NamespaceURI);
      xnCellContentDirection.AppendChild(tbxMeasurementDevicesDirection);
      
      XmlNode xnTablixCell1 = xd.CreateElement("TablixCell", xnPage.NamespaceURI);
      xnTablixCell1.AppendChild(xnCellContentDirection);
      #endregion

      #region Second Row TablixCell2
      //cell 2 displays the abs/rel value
      XmlNode xnAbsRel = CreateParagraphNode("=Fields!abs_rel.Value", this.Font, ContentAlignment.MiddleLeft, null, xnPage, xd);
      XmlNode xnParagraphs2 = xd.CreateElement("Paragraphs", xnPage.NamespaceURI);
      xnParagraphs2.AppendChild(xnAbsRel);
      //also set the properties of this text box
      XmlNode tbxAbsRel = xd.CreateElement("Textbox", xnPage.NamespaceURI);
      // The suffix is joined with no separator. For example, "tbxMeasurementDevices3" becomes
      // "tbxMeasurementDevices3txt_abs_rel".
      tbxAbsRel.Attributes.Append(CreateNameAttribute(elementName + "txt_abs_rel", xd));
      tbxAbsRel.AppendChild(CreateCanGrowNode(blnCanGrow,xd, xnPage.NamespaceURI));
      tbxAbsRel.AppendChild(CreateKeepTogetherNode(true,xd, xnPage.NamespaceURI));
      tbxAbsRel.AppendChild(xnParagraphs2);
      // A node can have only one parent, so the direction style is deep-cloned. Appending the
      // original node again would move it out of the direction textbox.
      tbxAbsRel.AppendChild(xnTbxDirectionStyle.Clone());

      XmlNode xnCellContentAbsRel = xd.CreateElement("CellContents", xnPage.NamespaceURI);
      xnCellContentAbsRel.AppendChild(tbxAbsRel);     
      XmlNode xnTablixCell2 = xd.CreateElement("TablixCell", xnPage.NamespaceURI);
      xnTablixCell2.AppendChild(xnCellContentAbsRel);
      #endregion

      #region Second Row TablixCell3
      //cell 3 displays the serial number and axis                                               
      XmlNode xnSn = CreateParagraphNode("=Fields!serial_number_with_axis.Value", 
        new Font(Font.Name, Font.Size, FontStyle.Bold), 
        ContentAlignment.MiddleRight, 
        null,
        xnPage, 
        xd);
      XmlNode xnParagraphs3 = xd.CreateElement("Paragraphs", xnPage.NamespaceURI);
      xnParagraphs3.AppendChild(xnSn);
      //also set the properties of this text box
      XmlNode tbxSn = xd.CreateElement("Textbox", xnPage.NamespaceURI);
      // Like the abs/rel cell, this textbox reuses a clone of the direction style but shows its
      // field bold and right-aligned.
      tbxSn.Attributes.Append(CreateNameAttribute(elementName + "txt_serial_number", xd));
      tbxSn.AppendChild(CreateCanGrowNode(blnCanGrow,xd, xnPage.NamespaceURI));
      tbxSn.AppendChild(CreateKeepTogetherNode(true,xd, xnPage.NamespaceURI));
      tbxSn.AppendChild(xnParagraphs3);
      // This is a second clone, because the first one already belongs to the abs/rel textbox.
      tbxSn.AppendChild(xnTbxDirectionStyle.Clone());
      
      XmlNode xnCellContentSerialNumber = xd.CreateElement("CellContents", xnPage.NamespaceURI);
      xnCellContentSerialNumber.AppendChild(tbxSn);
      XmlNode xnTablixCell3 = xd.CreateElement("TablixCell", xnPage.NamespaceURI);
      xnTablixCell3.AppendChild(xnCellContentSerialNumber);
      #endregion

      //add all of the cells to the rows
      XmlNode xnDeviceDetailsTablixCells = xd.CreateElement("TablixCells", xnPage.NamespaceURI);
      // The cell order must follow the column order: image, direction, abs/rel, then serial
      // number.
      xnDeviceDetailsTablixCells.AppendChild(xnTablixCell0);
      xnDeviceDetailsTablixCells.AppendChild(xnTablixCell1);
      xnDeviceDetailsTablixCells.AppendChild(xnTablixCell2);
      xnDeviceDetailsTablixCells.AppendChild(xnTablixCell3);

      //add the entire row to the tablix
      XmlNode xnDeviceDetailsTablixRow = xd.CreateElement("TablixRow", xnPage.NamespaceURI);
      xnDeviceDetailsTablixRow.AppendChild(CreateHeightNode(new Decimal(4), xd, xnPage.NamespaceURI));
      xnDeviceDetailsTablixRow.AppendChild(xnDeviceDetailsTablixCells);
      #endregion

      #region add all rows to Tablix
      //add the measurement devices tablix row followed by the device details tablix row
      XmlNode xnTablixRows = xd.CreateElement("TablixRows", xnPage.NamespaceURI);
      // The header row must come first so that it lines up with the first member of the row
      // hierarchy, which is the static header member.
      xnTablixRows.AppendChild(xnMeasurementDevicesHeaderTablixRow);
      xnTablixRows.AppendChild(xnDeviceDetailsTablixRow);

      //the body of the tablix consists of the column definition and the rows
      XmlNode xnTablixBody = xd.CreateElement("TablixBody", xnPage.NamespaceURI);
      xnTablixBody.AppendChild(xnTablixColumns);
      xnTablixBody.AppendChild(xnTablixRows);

      //the column hierarchy has one empty member for each of the (4) columns
      XmlNode xnTablixMembers = xd.CreateElement("TablixMembers", xnPage.NamespaceURI);
      // There is one empty, static member per column, so this count must stay equal to the four
      // TablixColumn nodes.
      xnTablixMembers.AppendChild(xd.CreateElement("TablixMember", xnPage.NamespaceURI));
      xnTablixMembers.AppendChild(xd.CreateElement("TablixMember", xnPage.NamespaceURI));
      xnTablixMembers.AppendChild(xd.CreateElement("TablixMember", xnPage.NamespaceURI));
      xnTablixMembers.AppendChild(xd.CreateElement("TablixMember", xnPage.NamespaceURI));
      XmlNode xnTablixColumnHierarchy = xd.CreateElement("TablixColumnHierarchy", xnPage.NamespaceURI);
      xnTablixColumnHierarchy.AppendChild(xnTablixMembers);

      //the header row is kept together with the device details
      XmlNode xnTablixMemberAfter = CreateTablixMemberKeepWithGroup("After", xd, xnPage.NamespaceURI);
      //create the grouping since there can be multiple rows for each device
      XmlNode xnTablixMemberGroup = CreateTablixMemberGroup("device_details_" + elementName, new List<String>(), xd, xnPage.NamespaceURI);
      // The row hierarchy members map to the rows in order. The first member, set to KeepWithGroup
      // After, is the header. The second is a group built with no group expressions for the detail
      // row, whose cells are filled from the measurement_devices fields.
      XmlNode xnTablixMembers2 = xd.CreateElement("TablixMembers", xnPage.NamespaceURI);
      xnTablixMembers2.AppendChild(xnTablixMemberAfter);
      xnTablixMembers2.AppendChild(xnTablixMemberGroup);

      XmlNode xnTablixRowHeaders = xd.CreateElement("TablixRowHierarchy", xnPage.NamespaceURI);
      xnTablixRowHeaders.AppendChild(xnTablixMembers2);

      XmlNode xnTablixStyle = xd.CreateElement("Style", xnPage.NamespaceURI);
      // The tablix itself has no outer border apart from a solid line along its bottom edge.
      XmlNode xnTablixStyleBorder = CreateBorderNode("None", xd, xnPage.NamespaceURI);
      XmlNode xnTablixStyleBottomBorder = CreateBottomBorderNode("Solid", xd, xnPage.NamespaceURI);
      xnTablixStyle.AppendChild(xnTablixStyleBorder);
      xnTablixStyle.AppendChild(xnTablixStyleBottomBorder);
      //assemble everything together
      XmlNode xnTablix = xd.CreateElement("Tablix", xnPage.NamespaceURI);
      // The suffix keeps the Tablix name separate from the header textbox name, which is
      // elementName followed by "_measurement_devices".
      xnTablix.Attributes.Append(CreateNameAttribute(elementName + "_tbx_measurement_devices", xd));
      xnTablix.AppendChild(xnTablixBody);
      xnTablix.AppendChild(xnTablixColumnHierarchy);
      xnTablix.AppendChild(xnTablixRowHeaders);
      // The detail-row fields come from the measurement_devices dataset. The header label uses
      // First with an explicit "measurement_description" scope, so it reads from that other
      // dataset instead.
      xnTablix.AppendChild(CreateDataSetNameNode("measurement_devices", xd, xnPage.NamespaceURI));
    
      xnTablix.AppendChild(CreateTopNode(xd, xnPage.NamespaceURI));
      xnTablix.AppendChild(CreateLeftNode(xd, xnPage.NamespaceURI));
      // Only the height is passed in explicitly, from decHeight. The top, left and width helpers
      // receive no value from this method.
      xnTablix.AppendChild(CreateHeightNode(decHeight, xd,xnPage.NamespaceURI));
      xnTablix.AppendChild(CreateWidthNode(xd, xnPage.NamespaceURI));                    
      // A ZIndex of 2 is assigned in the report item order.
      xnTablix.AppendChild(CreateZIndexNode(2, xd, xnPage.NamespaceURI));
      // The style element is appended after the position and size elements, last among the Tablix
      // children.
      xnTablix.AppendChild(xnTablixStyle);
      //actual add to the page
      xnPage.AppendChild(xnTablix);
      #endregion
    }
  }
}
