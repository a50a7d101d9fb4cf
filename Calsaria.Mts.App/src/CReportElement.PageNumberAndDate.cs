/*
 * Turns page-number and print-date report elements into textbox markup inside a report definition
 * XmlDocument, and sends each listed element type to its own builder. UpdateReportDocument is the
 * entry point. It stores the section in the rs field, optionally adds a page-break rectangle, then
 * switches on elementType to one Add…ToReport method. The two builders shown here find the
 * section's ReportItems node by XPath through the caller's namespace manager. They build a
 * Paragraphs node holding an expression and a Style node from fnt and clrForeColor, wrap both in a
 * named Textbox with position and size children, and append it to ReportItems. Any exception in
 * these steps is traced and shown instead of reaching the caller.
 */
using System;
using System.Linq;
using System.Xml;
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;
using System.Windows.Media;
using System.Drawing;


namespace Calsaria.Mts.App
{
	public partial class CReportElement : CDatabase, IReportElement, ICloneable
	{
		/// <summary>
		/// Adds a textbox whose value is a report expression of the form page, separator, total,
		/// where the separator text is strFormat and the optional words come from Translation when
		/// IsTextVisible is set. Automatic mode uses the report's own total page count. Manual mode
		/// shifts the rendered page number by CurrentPage minus one and uses the fixed LastPage
		/// value as the total.
		/// </summary>
		private void AddPageNumberToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
		{
			// Body sits directly under Report, while any other section name is looked up beneath
			// Report/Page, so a section named PageHeader resolves to
			// ns:Report/ns:Page/ns:PageHeader/ns:ReportItems. The ns prefix has to be bound in the
			// manager for the XPath to be evaluated.
			string strTmp = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems"
														: "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";
			// SelectSingleNode returns null when the path matches nothing; the Count read on the
			// next line then throws, and that exception ends in the catch block of
			// UpdateReportDocument.
			XmlNode xnReportItems = xd.SelectSingleNode(strTmp, ns);

			// An empty strElementName falls back to a name built from the current number of
			// children, for example txtPageNumber3 when ReportItems already holds three items.
			// This value is only an intermediate part of the textbox name set further down.
			strTmp = strElementName == "" ? "txtPageNumber" + xnReportItems.ChildNodes.Count.ToString() : strElementName;

			// Stays null if nothing below assigns it, which is the case in manual mode for any
			// CurrentPage outside 1 to 50.
			XmlNode xnParagraphNode = null;
			// Globals!PageNumber and Globals!TotalPages are built-in report globals, and &
			// concatenates in report expressions. With IsTextVisible false and strFormat "/", the
			// result is =Globals!PageNumber & " / " & Globals!TotalPages, rendered as 3 / 10 on
			// the third of ten pages. With IsTextVisible true, the translated page and pages words
			// are wrapped around it.
			if(blnIsPageNumberAutomatic)
				xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber & \" " + strFormat + " \" & Globals!TotalPages" + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""),
						Font, alignment, null, xnReportItems, xd);
			else
			{
				// Manual numbering: each case adds an offset to the rendered page number and
				// hard-codes LastPage as the total, so the first rendered page shows CurrentPage.
				// For CurrentPage 3, LastPage 12 and strFormat "of", the expression is
				// =Globals!PageNumber + 2 & " of " & 12, which shows 3 of 12 on the first rendered
				// page. Addition binds tighter than & in the expression, so the offset is added
				// before the text is joined.
				switch(CurrentPage)
				{
					// With a starting page of 1 no offset is written, so the rendered page number
					// is used as is.
					case 1:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					// Cases 2 to 50 differ only in the offset, which is always the case value
					// minus one.
					case 2:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 1 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 3:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 2 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 4:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 3 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 5:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 4 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 6:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 5 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 7:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 6 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 8:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 7 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 9:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 8 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 10:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 9 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 11:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 10 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 12:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 11 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 13:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 12 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 14:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 13 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 15:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 14 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 16:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 15 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 17:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 16 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 18:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 17 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 19:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 18 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 20:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 19 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 21:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 20 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 22:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 21 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 23:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 22 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 24:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 23 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 25:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 24 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 26:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 25 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 27:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 26 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 28:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 27 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 29:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 28 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 30:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 29 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 31:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 30 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 32:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 31 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 33:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 32 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 34:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 33 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 35:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 34 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 36:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 35 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 37:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 36 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 38:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 37 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 39:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 38 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 40:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 39 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 41:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 40 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 42:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 41 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 43:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 42 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 44:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 43 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 45:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 44 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 46:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 45 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 47:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 46 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 48:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 47 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					case 49:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 48 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
					// 50 is the highest handled starting page; a larger or non-positive
					// CurrentPage matches no case.
					case 50:
						xnParagraphNode = CreateParagraphNode("=" + (IsTextVisible ? "\"" + Translation.txt_page + " \" & " : "") + "Globals!PageNumber + 49 & \" " + strFormat + " \" & " + LastPage.ToString() + (IsTextVisible ? " & \" " + Translation.txt_pages + "\"" : ""), Font, alignment, null, xnReportItems, xd);
						break;
				}
			}

			// Creating every node with the ReportItems namespace URI keeps the new elements in the
			// report's default namespace. Without it they would be written in no namespace and
			// would not match prefixed lookups such as the one above.
			XmlNode xnParagraphs = xd.CreateElement("Paragraphs", xnReportItems.NamespaceURI);
			// Paragraphs holds exactly the one paragraph built above.
			xnParagraphs.AppendChild(xnParagraphNode);

			XmlElement xeFontFamily = xd.CreateElement("FontFamily", xnReportItems.NamespaceURI);
			// The style's font data comes from the fnt field, while the paragraph above was given
			// the Font property.
			xeFontFamily.InnerText = fnt.FontFamily.Name;

			XmlElement xeFontSize = xd.CreateElement("FontSize", xnReportItems.NamespaceURI);
			// XmlConvert formats the size without regard to culture, so 9.5 points becomes 9.5pt
			// even where the decimal separator is a comma.
			xeFontSize.InnerText = XmlConvert.ToString(fnt.SizeInPoints) + "pt";

			XmlElement xeFontWeight = xd.CreateElement("FontWeight", xnReportItems.NamespaceURI);
			// Only boldness is carried over into this style; italic and underline of fnt are not
			// written here.
			xeFontWeight.InnerText = fnt.Bold ? "Bold" : "Normal";

			XmlElement xeColor = xd.CreateElement("Color", xnReportItems.NamespaceURI);
			// ColorTranslator.ToHtml yields a colour name for named colours and a #RRGGBB string
			// otherwise, so any alpha in clrForeColor is not kept.
			xeColor.InnerText = ColorTranslator.ToHtml(clrForeColor);

			// Style gathers the four text settings followed by a padding of 1 on each side,
			// created by helpers that receive only the value, the document and the namespace.
			XmlElement xeStyle = xd.CreateElement("Style", xnReportItems.NamespaceURI);
			xeStyle.AppendChild(xeFontFamily);
			xeStyle.AppendChild(xeFontSize);
			xeStyle.AppendChild(xeFontWeight);
			xeStyle.AppendChild(xeColor);
			xeStyle.AppendChild(CreatePaddingLeftNode(1, xd, xnReportItems.NamespaceURI));
			xeStyle.AppendChild(CreatePaddingRightNode(1, xd, xnReportItems.NamespaceURI));
			xeStyle.AppendChild(CreatePaddingTopNode(1, xd, xnReportItems.NamespaceURI));
			xeStyle.AppendChild(CreatePaddingBottomNode(1, xd, xnReportItems.NamespaceURI));

			// The textbox itself is attached to ReportItems only in the final step, so an
			// exception earlier in this method leaves no partial textbox there.
			XmlNode xnTextbox = xd.CreateElement("Textbox", xnReportItems.NamespaceURI);
			// The final name prefixes the intermediate one with PageNumber and the child count,
			// for example PageNumber3_txtPageNumber3 for the default name, or PageNumber3_Footer
			// for an element named Footer. Since each call appends one item, the count differs
			// between calls in one section, and two elements with the same strElementName still
			// get different names.
			strTmp = "PageNumber" + xnReportItems.ChildNodes.Count.ToString() + "_" + strTmp;
			xnTextbox.Attributes.Append(CreateNameAttribute(strTmp, xd));
			// CanGrow follows blnCanGrow while KeepTogether is always true. Top, Left, Height and
			// Width come from helpers that are given only the document and namespace.
			xnTextbox.AppendChild(CreateCanGrowNode(blnCanGrow, xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateKeepTogetherNode(true, xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(xnParagraphs);
			xnTextbox.AppendChild(CreateTopNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateLeftNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateHeightNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateWidthNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(xeStyle);
			// Appending makes the new textbox the last report item of the section.
			xnReportItems.AppendChild(xnTextbox); 
		}

		/// <summary>
		/// Adds a textbox showing the report's execution time. It is built step by step like the
		/// page-number textbox, except for its value and where strFormat is used.
		/// </summary>
		private void AddPrintDateToReport(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
		{
			// Same section lookup as for page numbers: Body directly under Report, any other
			// section under Report/Page.
			string strTmp = rs.SectionName == "Body" ? "ns:Report/ns:" + rs.SectionName + "/ns:ReportItems"
														: "ns:Report/ns:Page/ns:" + rs.SectionName + "/ns:ReportItems";
			// As above, an unmatched path yields null and the next line throws into the caller's
			// catch block.
			XmlNode xnReportItems = xd.SelectSingleNode(strTmp, ns);

			// The fallback name and the PageNumber prefix added below are the same as for page
			// numbers. A print date in a section with two items and no element name is therefore
			// called PageNumber2_txtPageNumber2.
			strTmp = strElementName == "" ? "txtPageNumber" + xnReportItems.ChildNodes.Count.ToString() : strElementName;

			// Globals!ExecutionTime is the built-in date and time at which the report run started.
			// Here strFormat is passed as the format argument, whereas the page-number builder
			// puts it into the expression text and passes null.
			XmlNode xnParagraphNode = CreateParagraphNode("=Globals!ExecutionTime", Font, alignment, strFormat, xnReportItems, xd);

			XmlNode xnParagraphs = xd.CreateElement("Paragraphs", xnReportItems.NamespaceURI);
			xnParagraphs.AppendChild(xnParagraphNode);

			XmlElement xeFontFamily = xd.CreateElement("FontFamily", xnReportItems.NamespaceURI);
			// Font family, size and weight again come from the fnt field, not from the Font
			// property given to the paragraph.
			xeFontFamily.InnerText = fnt.FontFamily.Name;

			XmlElement xeFontSize = xd.CreateElement("FontSize", xnReportItems.NamespaceURI);
			// Invariant formatting keeps the point size readable regardless of the machine's
			// culture.
			xeFontSize.InnerText = XmlConvert.ToString(fnt.SizeInPoints) + "pt";

			XmlElement xeFontWeight = xd.CreateElement("FontWeight", xnReportItems.NamespaceURI);
			xeFontWeight.InnerText = fnt.Bold ? "Bold" : "Normal";

			XmlElement xeColor = xd.CreateElement("Color", xnReportItems.NamespaceURI);
			// Alpha of clrForeColor is dropped by the HTML colour conversion.
			xeColor.InnerText = ColorTranslator.ToHtml(clrForeColor);

			// Style children are appended in the same order and with the same padding of 1 as for
			// page numbers.
			XmlElement xeStyle = xd.CreateElement("Style", xnReportItems.NamespaceURI);
			xeStyle.AppendChild(xeFontFamily);
			xeStyle.AppendChild(xeFontSize);
			xeStyle.AppendChild(xeFontWeight);
			xeStyle.AppendChild(xeColor);
			xeStyle.AppendChild(CreatePaddingLeftNode(1, xd, xnReportItems.NamespaceURI));
			xeStyle.AppendChild(CreatePaddingRightNode(1, xd, xnReportItems.NamespaceURI));
			xeStyle.AppendChild(CreatePaddingTopNode(1, xd, xnReportItems.NamespaceURI));
			xeStyle.AppendChild(CreatePaddingBottomNode(1, xd, xnReportItems.NamespaceURI));

			// All textbox children are added before the textbox is attached to ReportItems in the
			// final step.
			XmlNode xnTextbox = xd.CreateElement("Textbox", xnReportItems.NamespaceURI);
			// The child count is read again here, before this textbox is appended.
			strTmp = "PageNumber" + xnReportItems.ChildNodes.Count.ToString() + "_" + strTmp;
			xnTextbox.Attributes.Append(CreateNameAttribute(strTmp, xd));
			xnTextbox.AppendChild(CreateCanGrowNode(blnCanGrow, xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateKeepTogetherNode(true, xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(xnParagraphs);
			xnTextbox.AppendChild(CreateTopNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateLeftNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateHeightNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(CreateWidthNode(xd, xnReportItems.NamespaceURI));
			xnTextbox.AppendChild(xeStyle);
			// The print-date textbox becomes the last report item of the section.
			xnReportItems.AppendChild(xnTextbox);
		}

		/// <summary>
		/// Addiert die Report Elemente zum XML Dokument.
		/// </summary>
		/// <param name="rs">Die Report Sektion</param>
		/// <param name="xd">Das XML Dokument</param>
		/// <param name="ns">Der Default Namensraum</param>
		public void UpdateReportDocument(CReportSection rs, XmlDocument xd, XmlNamespaceManager ns)
		{
			// Every builder call runs inside this try, so a failure in any of them is handled here
			// and does not reach the caller. The caller therefore carries on without knowing that
			// this element was not fully added.
			try
			{
				// The section is stored in the rs field before any builder runs, so code that
				// reads that field during the calls below sees the current section.
				this.rs = rs;

				// When CreatePageBreak is set, the break rectangle is created first, before the
				// element's own markup.
				if(CreatePageBreak)
					CreatePageBreakRectangle(rs, xd, ns);

				// Each listed enum member maps to exactly one builder; a type without a case adds
				// nothing to the document.
				switch(elementType)
				{
					case enmReportElementType.PictureLabel:
						AddPictureLabelToReport(rs, xd, ns);
						break;
					case enmReportElementType.MeasurementGraphics:
						AddMeasurementGraphicToReport(rs, xd, ns);
						break;
					case enmReportElementType.Line:
						AddLineToReport(rs, xd, ns);
						break;
					case enmReportElementType.MeasurementSettings:
						AddMeasurementSettingsTablixToReport(rs, xd, ns);
						break;
					case enmReportElementType.MeasurementAssessments:
						AddMeasurementAssessmentsTablixToReport(rs, xd, ns);
						break;
					case enmReportElementType.MeasurementDevices:
						AddMeasurementDevicesTablixToReport(rs, xd, ns);
						break;
					case enmReportElementType.MeasurementValues:
						AddMeasurementValuesTablixToReport(rs, xd, ns);
						break;
					// Page numbers and print dates are the two textbox types built by the methods
					// above; the other cases delegate to their own builders.
					case enmReportElementType.PageNumber:
						AddPageNumberToReport(rs, xd, ns);
						break;
					case enmReportElementType.Rectangle:
						AddRectangleToReport(rs, xd, ns);
						break;
					case enmReportElementType.PrintDate:
						AddPrintDateToReport(rs, xd, ns);
						break;
				}
			}
			catch(Exception ex)
			{
				// The current method is captured by reflection together with the exception, so the
				// trace and the message can name where the failure was handled.
				ErrorEventArguments err = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
				// The same error arguments are first written to the trace and then shown to the
				// user.
				CTrace.TraceException(this, err);
				CException.ShowException(err);
			}
		}
	}
}
