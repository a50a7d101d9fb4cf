/*
 * Turns one report element into report-definition XML: an Image node, a Textbox node, and for
 * embedded pictures an EmbeddedImage entry under the report's EmbeddedImages list.
 * AddPictureToReport runs in two phases when the source is "Embedded" and the shared img field is
 * null. First it chooses a default picture from the element's report text, then calls itself to
 * emit it. The emit phase fits the picture inside the element box, appends the Image node to the
 * section and, for embedded sources, calls AddEmbeddedImage, which encodes the same img field.
 * Generated names and z-order come from the section's child count at call time, so call order
 * affects the output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Drawing.Text;

using Microsoft.VisualBasic;

using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;


namespace Calsaria.Mts.App {
	#region << CReportElement >>
	public partial class CReportElement : CDatabase, IReportElement, ICloneable {

		#region AddPictureToReport
		/// <summary>
		/// Adds a picture for this element to xnSection. strSource "Embedded" means the picture
		/// data comes from img, while any other source uses strValue directly as the image Value. A
		/// null decWidth falls back to the element's own width, and strSizing is copied into the
		/// Sizing node as given.
		/// </summary>
		private void AddPictureToReport(string strSource, string strValue, decimal? decWidth, string strSizing, XmlNode xnSection, XmlDocument xd, XmlNamespaceManager ns) {
			// Only an embedded source with no image yet takes the selection path. Here img is
			// filled from the report text, and the method re-enters only if a picture was found.
			if(img == null && strSource == "Embedded") { // the given image is null...
                                                         // if the text is visible exit (the element doesn't have a figure element definition)...
				if(blnIsTextVisible) return;
				// ... else try to load the default image using the text stored in the element
                string strText = GetReportText();
				// For the flatness-quality label, collects the assessments of the first figure and
				// of its direct child figures only. It then chooses a norm image from the first
				// Quality assessment it finds.
				if(strText == Translation.txt_flatness_quality) {
					List<CFigure> figures = new List<CFigure>();
					figures.Add(objMeasurement.FirstFigure);
					foreach(CFigure figure in objMeasurement.FirstFigure.ChildFigures) { figures.Add(figure); }
					List<CAssessment> assessments = new List<CAssessment>();
					foreach(CFigure figure in figures) {
						foreach(CAssessment assessment in figure.Assessments) { assessments.Add(assessment); }
					}
					// Find returns the first Quality assessment in collection order, or null, in
					// which case img stays null and nothing is emitted.
					CAssessment assessment_quality = assessments.Find(p => (p.AssessmentType == enmAssessmentType.Quality));
					if(assessment_quality != null) {
						// Every branch ends in break, so only the first assessment value decides
						// the image. The checks run in a fixed order: a name containing both "ISO"
						// and "DIN" gets the DIN picture, and a first value matching nothing sets
						// img to null.
						foreach(CAssessmentValue assessment_value in assessment_quality.AssessmentValues) {
							if(assessment_value.AssessmentName.Contains("DIN")) {
								img = Properties.Resources.img_quality_norm_din_876_50;
								break;
							}
							else if(assessment_value.AssessmentName.Contains("GGG")) {
								img = Properties.Resources.img_quality_norm_gggp463c_50;
								break;
							}
							else if(assessment_value.AssessmentName.Contains("JIS")) {
								img = Properties.Resources.img_quality_norm_jis_50;
								break;
							}
							else if(assessment_value.AssessmentName.Contains("BS")) {
								img = Properties.Resources.img_quality_norm_bs_817_50;
								break;
							}
							else if(assessment_value.AssessmentName.Contains("ISO")) {
								img = Properties.Resources.img_quality_norm_iso_8512_50;
								break;
							}
							else if(assessment_value.AssessmentName.Contains("ASME")) {
								img = Properties.Resources.img_quality_norm_asme_b89_3_7;
								break;
							}
							else if(assessment_value.AssessmentName.Contains(Translation.txt_none)) {
								img = Properties.Resources.img_quality_norm_none_50;
								break;
							}
							else {
								img = null;
								break;
							}
						}
					}
				}
				else if(strText == Translation.txt_measurement_device_x) {
					// Each device label takes the device's own DeviceImage. If that device is not
					// set on the first figure, img stays null and the element gets no picture.
					if(objMeasurement.FirstFigure.MeasurementDeviceX != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceX.DeviceImage;
					}
				}
				else if(strText == Translation.txt_measurement_device_x_f1) {
					if(objMeasurement.FirstFigure.MeasurementDeviceX_F1 != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceX_F1.DeviceImage;
					}
				}
				else if(strText == Translation.txt_measurement_device_x_f2) {
					if(objMeasurement.FirstFigure.MeasurementDeviceX_F2 != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceX_F2.DeviceImage;
					}
				}
				else if(strText == Translation.txt_measurement_device_y) {
					if(objMeasurement.FirstFigure.MeasurementDeviceY != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceY.DeviceImage;
					}
				}
				else if(strText == Translation.txt_measurement_device_z) {
					if(objMeasurement.FirstFigure.MeasurementDeviceZ != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceZ.DeviceImage;
					}
				}
				else if(strText == Translation.txt_measurement_device_diagonal) {
					if(objMeasurement.FirstFigure.MeasurementDeviceDiagonal != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceDiagonal.DeviceImage;
					}
				}
				else if(strText == Translation.txt_measurement_device_yaw) {
					if(objMeasurement.FirstFigure.MeasurementDeviceYaw != null) {
						img = objMeasurement.FirstFigure.MeasurementDeviceYaw.DeviceImage;
					}
				}
				else if(strText == Translation.txt_reference_device_x) {
					if(objMeasurement.FirstFigure.ReferenceDeviceX != null) {
						img = objMeasurement.FirstFigure.ReferenceDeviceX.DeviceImage;
					}
				}
				else if(strText == Translation.txt_reference_device_x_f1) {
					if(objMeasurement.FirstFigure.ReferenceDeviceX_F1 != null) {
						img = objMeasurement.FirstFigure.ReferenceDeviceX_F1.DeviceImage;
					}
				}
				else if(strText == Translation.txt_reference_device_x_f2) {
					if(objMeasurement.FirstFigure.ReferenceDeviceX_F2 != null) {
						img = objMeasurement.FirstFigure.ReferenceDeviceX_F2.DeviceImage;
					}
				}
				else if(strText == Translation.txt_reference_device_y) {
					if(objMeasurement.FirstFigure.ReferenceDeviceY != null) {
						img = objMeasurement.FirstFigure.ReferenceDeviceY.DeviceImage;
					}
				}
				else if(strText == Translation.txt_reference_device_z) {
					if(objMeasurement.FirstFigure.ReferenceDeviceZ != null) {
						img = objMeasurement.FirstFigure.ReferenceDeviceZ.DeviceImage;
					}
				}
				else if(strText == Translation.txt_reference_device_diagonal) {
					if(objMeasurement.FirstFigure.ReferenceDeviceDiagonal != null) {
						img = objMeasurement.FirstFigure.ReferenceDeviceDiagonal.DeviceImage;
					}
				}
				else if(strText == Translation.txt_length) { img = Properties.Resources.img_step_x; }
				else if(strText == Translation.txt_width) { img = Properties.Resources.img_step_y; }
				else if(strText == Translation.txt_height) { img = Properties.Resources.img_step_z; }
				else if(strText == Translation.txt_centered_distance_support) { img = Properties.Resources.img_distance_between_support_points; }
				else if(strText == Translation.txt_step_count_x || strText == Translation.txt_step_count_x_ref || strText == Translation.txt_step_count_c1 || strText == Translation.txt_step_count_c2) { img = Properties.Resources.img_step_count_x_40x32; }
				else if(strText == Translation.txt_step_count_y || strText == Translation.txt_step_count_y_ref) { img = Properties.Resources.img_step_count_y_40x32; }
				else if(strText == Translation.txt_step_count_z || strText == Translation.txt_step_count_z_ref) { img = Properties.Resources.img_step_count_z_80x64; }
				else if(strText == Translation.txt_step_distance_x || strText == Translation.txt_step_distance_x_ref) { img = Properties.Resources.img_step_distance_x_40x32; }
				else if(strText == Translation.txt_step_distance_y || strText == Translation.txt_step_distance_y_ref) { img = Properties.Resources.img_step_distance_y_40x32; }
				else if(strText == Translation.txt_step_distance_z || strText == Translation.txt_step_distance_z_ref) { img = Properties.Resources.img_step_distance_z_40x32; }
				else if(strText == Translation.txt_step_distance_diagonal) { img = Properties.Resources.img_step_distance_d_40x32; }
				else if(strText == Translation.txt_step_density_x) { img = Properties.Resources.img_measurement_density_x_40x32; }
				else if(strText == Translation.txt_step_density_y) { img = Properties.Resources.img_measurement_density_y_40x32; }
				else if(strText == Translation.txt_step_density_z) { img = Properties.Resources.img_measurement_density_z_40x32; }
				else if(strText == Translation.txt_scatter_limit) { img = Properties.Resources.img_scatter_limit; }
				else if(strText.Contains(Translation.txt_straightness) && (strText.Contains("X") || strText.Contains("LA (" + Translation.txt_angle + ")") || strText.Contains("LB (" + Translation.txt_angle + ")") || strText.Contains("LA (" + Translation.txt_angle + " LA -> LB)") || strText.Contains("LB (" + Translation.txt_angle + " LB -> LA)"))) { img = Properties.Resources.img_result_straightness_x; }
				else if(strText.Contains(Translation.txt_straightness) && strText.Contains("Y")) { img = Properties.Resources.img_result_straightness_y; }
				else if(strText.Contains(Translation.txt_straightness) && (strText.Contains("Z") || strText.Contains("LB (" + Translation.txt_angle + " LA -> LB)") || strText.Contains("LA (" + Translation.txt_angle + " LB -> LA)"))) { img = Properties.Resources.img_result_straightness_z; }
				else if(strText.Contains(Translation.txt_straightness) && strText.Contains("D")) { img = Properties.Resources.img_result_straightness_d; }
				else if(strText.Contains(Translation.txt_straightness)) { img = Properties.Resources.img_result_straightness_40x40; }
				else if(strText.Contains(Translation.txt_flatness)) { img = Properties.Resources.img_result_flatness; }
				else if(strText.Contains(Translation.txt_parallelism) && strText.Contains("X")) { img = Properties.Resources.img_parallelism_x; }
				else if(strText.Contains(Translation.txt_parallelism) && strText.Contains("Y")) { img = Properties.Resources.img_parallelism_y; }
				else if(strText.Contains(Translation.txt_parallelism) && strText.Contains("Z")) { img = Properties.Resources.img_parallelism_z; }
				else if(strText.Contains(Translation.txt_parallelism) && strText.Contains("D")) { img = Properties.Resources.img_parallelism_d; }
				else if(strText.Contains(Translation.txt_parallelism) || strText.Contains(Translation.txt_coplanarity)) { img = Properties.Resources.img_result_parallelism_40x40; }
				else if(strText.Contains(Translation.txt_squareness) || (strText.Contains("L1") && strText.Contains("L2") && (strText.Contains(Translation.txt_iso_1101) || strText.Contains(Translation.txt_end_points) || strText.Contains(Translation.txt_linear_regression)))) { img = Properties.Resources.img_result_squareness; }
				else if(strText.Contains(Translation.txt_index_of_correction)) { img = Properties.Resources.img_result_correction_index; }
				else if(strText.Contains(Translation.txt_instrument_angular_error) || strText.Contains(Translation.txt_angular_error)) { img = Properties.Resources.img_angular_error_32; }
				else if(strText.Contains(Translation.txt_standard_deviation)) { img = Properties.Resources.img_standard_deviation; }
				else if(strText.Contains(Translation.txt_height_difference)) { img = Properties.Resources.img_maximum_deviation; }
				else if(strText.Contains(Translation.txt_pitch)) { img = Properties.Resources.img_pitch_32; }
				else if(strText.Contains(Translation.txt_roll)) { img = Properties.Resources.img_roll_32; }
				else if(strText.Contains(Translation.txt_yaw)) { img = Properties.Resources.img_yaw_32; }
				else if(strText.Contains(Translation.txt_lowest_point)) { img = Properties.Resources.img_result_lowest_point; }
				else if(strText.Contains(Translation.txt_highest_point)) { img = Properties.Resources.img_result_highest_point; }
				else if(strText.Contains(Translation.txt_vertical_deflection)) { img = Properties.Resources.img_result_vertical_deflection; }
				else if(strText.Contains(Translation.txt_closing_error)) { img = Properties.Resources.img_closing_error; }
				else if(strText.Contains(Translation.txt_diameter)) { img = Properties.Resources.img_diameter_32; }
				else if(strText.Contains(Translation.txt_sweep_interval)) {
					// The sweep-interval picture follows the first figure's direction flags,
					// tested in the order X, Y, D, overall. For an overall sweep the first line's
					// absolute measurement direction picks the X picture when it is X and the Y
					// picture otherwise. If no flag is set, img stays null.
					if(objMeasurement.FirstFigure.SweepDirectionX) img = Properties.Resources.img_result_straightness_x;
					else if(objMeasurement.FirstFigure.SweepDirectionY) img = Properties.Resources.img_result_straightness_y;
					else if(objMeasurement.FirstFigure.SweepDirectionD) img = Properties.Resources.img_result_straightness_d;
					else if(objMeasurement.FirstFigure.OverallSweep) img = objMeasurement.FirstFigure.FirstLine.MeasurementDirection.Abs() == enmMeasurementDirection.X ? Properties.Resources.img_result_straightness_x : Properties.Resources.img_result_straightness_y;
				}
				else if(strText == Translation.txt_step_length_x || strText == Translation.txt_step_length_x_ref || strText == Translation.txt_step_length_c1 || strText == Translation.txt_step_length_c2) { img = Properties.Resources.img_figure_size_x_40x32; }
				else if(strText == Translation.txt_step_length_y || strText == Translation.txt_step_length_y_ref) { img = Properties.Resources.img_figure_size_y_40x32; }
				else if(strText == Translation.txt_step_length_z) { img = Properties.Resources.img_figure_size_z_40x32; }
				else if(strText == Translation.txt_step_length_diagonal) { img = Properties.Resources.img_figure_size_d_40x32; }
				else if(strText == Translation.txt_assessment_method) {
					// Only the four listed assessment methods have a picture, and any other value
					// leaves img null.
					if(objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.Absolute) { img = Properties.Resources.img_result_absolute_32; }
					else if(objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.ISO1101) { img = Properties.Resources.img_result_iso1101_32; }
					else if(objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.EndPoint) { img = Properties.Resources.img_result_end_point_32; }
					else if(objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.LinearRegression) { img = Properties.Resources.img_result_linear_regression_32; }
				}
				else if(strText == Translation.txt_customer) { img = Properties.Resources.img_customer; }
				else if(strText == Translation.txt_company) { img = Properties.Resources.img_company; }
				else if(strText == Translation.txt_measurement_name) { img = Properties.Resources.img_measurement_name; }
				else if(strText == Translation.txt_order) { img = Properties.Resources.img_order_number; }
				else if(strText == Translation.txt_serial_number) { img = Properties.Resources.img_barcode; }
				else if(strText == Translation.txt_measurement_engineer_name) { img = Properties.Resources.img_user; }
				else if(strText == Translation.txt_creation_date_time || strText == Translation.txt_start_date_time || strText == Translation.txt_end_date_time) { img = Properties.Resources.img_clock_32; }
				else if(strText.Contains(Translation.txt_temperature)) { img = Properties.Resources.img_temperature; }
				else if(strText == Translation.txt_object) { img = Properties.Resources.img_machine_type; }
				else if(strText == Translation.txt_description) { img = Properties.Resources.img_measurement_description; }
				else if(strText == Translation.txt_certificate_number) { img = Properties.Resources.img_certificate_number_32; }
				else if(strText == Translation.txt_alignment_help_correction) { img = Properties.Resources.img_angle_correction_32; }
				else if(strText.Contains(Translation.txt_alignment_help)) { img = Properties.Resources.img_alignment_help_limit_32; }
				else if(strText == Translation.txt_way_of_measurement) {
					// Unlike the assessment-method case, every way of measurement other than the
					// two blue-level ones falls back to the terminal-input picture, so this label
					// always gets an image.
					if(objMeasurement.FirstFigure.WayOfMeasurement == enmWayOfMeasurement.WithBlueLevelReference) { img = Properties.Resources.img_measurement_with_reference_blue_level; }
					else if(objMeasurement.FirstFigure.WayOfMeasurement == enmWayOfMeasurement.WithoutBlueLevelReference) { img = Properties.Resources.img_measurement_without_reference_blue_level; }
					else { img = Properties.Resources.img_measurement_terminal_input; }
				}
				else {
					// Text that matches no label gets no default picture, so the element emits no
					// Image node at all.
					img = null;
				}
				// Re-enters with the image now set, so the call takes the emit branch. A null
				// width makes it use the element's width, and sizing is forced to FitProportional.
				// strValue passes through but is not used as the Value for an embedded source.
				if(img != null) { AddPictureToReport("Embedded", strValue, null, "FitProportional", xnSection, xd, ns); }
			}
			else {
				// An explicit decWidth only changes the fit and padding calculation below, while
				// the Width node itself comes from the parameterless CreateWidthNode.
				if(!decWidth.HasValue) decWidth = this.decWidth;
				// Embedded names combine the element name with the section's current child count.
				// For example, element "lbl" in a section with 3 children becomes "img_lbl3", and
				// the same name is used for the Value and the EmbeddedImage entry.
				string strEmbeddedImageName = (strSource == "Embedded") ? "img_" + strElementName + xnSection.ChildNodes.Count.ToString() : strValue;
				// compute the left and top padding properties
				// get the resolution of the image
				Graphics gr = Graphics.FromImage(img);
				// The resolution is read from a Graphics created on the image and is used to turn
				// pixel counts into physical size.
				double imgDpiWidth = gr.DpiX;
				double imgDpiHeight = gr.DpiY;
				// convert pixels to inches and to millimiters
				decimal imgInchWidth = img.Width * 25.4m / (decimal)imgDpiWidth;
				decimal imgInchHeight = img.Height * 25.4m / (decimal)imgDpiHeight;
				// compute the scalefactor
				decimal scale_x = 1, scale_y = 1;
				// A zero pixel dimension leaves its scale at 1 instead of dividing by a zero size.
				if(img.Width != 0) scale_x = decWidth.Value / imgInchWidth;
				if(img.Height != 0) scale_y = decHeight / imgInchHeight;
				// Taking the smaller factor fits the whole image inside the box and keeps its
				// aspect ratio. For example, a 40×20 mm box and a 20×20 mm image give scale_x 2
				// and scale_y 1, so the scale is 1.
				decimal scale = Math.Min(scale_x, scale_y);
				// calculate the postscaled width and height
				decimal imgScaledWidth = imgInchWidth * scale;
				decimal imgScaledHeight = imgInchHeight * scale;
				// calculate the left and top padding
				decimal imgPaddingLeft = (decWidth.Value - imgScaledWidth) / 2;
				decimal imgPaddingTop = (decHeight - imgScaledHeight) / 2;
				// A decimal zero can carry trailing scale, such as 0.000. Reassigning a literal 0
				// drops that scale before the value is passed on as padding.
				if(imgPaddingLeft == decimal.Zero) imgPaddingLeft = 0;
				if(imgPaddingTop == decimal.Zero) imgPaddingTop = 0;
				// create the image element
				XmlElement xe_source = xd.CreateElement("Source", xnSection.NamespaceURI);
				xe_source.InnerText = strSource;
				XmlElement xe_mimetype = xd.CreateElement("MIMEType", xnSection.NamespaceURI);
				xe_mimetype.InnerText = "image/png";
				XmlElement xe_sizing = xd.CreateElement("Sizing", xnSection.NamespaceURI);
				xe_sizing.InnerText = strSizing;
				// create the Style element
				XmlElement xe_img_style = xd.CreateElement("Style", xnSection.NamespaceURI);
				// The image style holds the element's border plus the centring paddings in
				// millimetres.
				xe_img_style.AppendChild(CreateBorderNode(Border.ToString(), Thickness, xd, xnSection.NamespaceURI));
				xe_img_style.AppendChild(CreatePaddingLeftNode(imgPaddingLeft, "mm", xd, xnSection.NamespaceURI));
				xe_img_style.AppendChild(CreatePaddingTopNode(imgPaddingTop, "mm", xd, xnSection.NamespaceURI));
				// A PictureLabel that also shows text drops the image's right border. This mirrors
				// AddTextToReport, which drops the textbox's left border when the image is
				// visible.
				if(elementType == enmReportElementType.PictureLabel && blnIsTextVisible) xe_img_style.AppendChild(CreateRightBorderNode("None", xd, xnSection.NamespaceURI));
				// create the image element
				XmlElement xe_img = xd.CreateElement("Image", xd.DocumentElement.NamespaceURI);
				// An unnamed element gets "img" plus the section child count, and a named one gets
				// its name plus "_img".
				xe_img.Attributes.Append(CreateNameAttribute(strElementName == "" ? "img" + xnSection.ChildNodes.Count.ToString() : strElementName + "_img", xd));
				// append to xe_img
				xe_img.AppendChild(xe_source);
				// The Value is the generated embedded name for embedded sources, or strValue
				// otherwise.
				xe_img.AppendChild(CreateValueNode(strEmbeddedImageName, xd, xnSection.NamespaceURI));
				xe_img.AppendChild(xe_mimetype);
				xe_img.AppendChild(xe_sizing);
				// Position and size come from the parameterless overloads, not from decX or the
				// decWidth argument.
				xe_img.AppendChild(CreateTopNode(xd, xnSection.NamespaceURI));
				xe_img.AppendChild(CreateLeftNode(xd, xnSection.NamespaceURI));
				xe_img.AppendChild(CreateHeightNode(xd, xnSection.NamespaceURI));
				xe_img.AppendChild(CreateWidthNode(xd, xnSection.NamespaceURI));
				// ZIndex is the number of children before this node is appended, so each new item
				// stacks above earlier ones. For example, a section holding two items gives the
				// image ZIndex 2.
				xe_img.AppendChild(CreateZIndexNode(xnSection.ChildNodes.Count, xd, xnSection.NamespaceURI));
				xe_img.AppendChild(xe_img_style);
				// append to xnPreviousSection
				xnSection.AppendChild(xe_img);
				// The embedded entry is added only after the Image node, and it reuses
				// strEmbeddedImageName so the Value reference resolves.
				if(strSource == "Embedded") AddEmbeddedImage(strEmbeddedImageName, xd, ns);
			}
		}
		#endregion
		
		#region AddTextToReport
		/// <summary>
		/// Places the text at the element's own x position and width.
		/// </summary>
		private void AddTextToReport(XmlNode xnSection, XmlDocument xd, XmlNamespaceManager ns) {
			AddTextToReport(decX, decWidth, xnSection, xd, ns);
		}

		/// <summary>
		/// Builds a Textbox from the element's text, font, colours, alignment and border. decX and
		/// decWidth replace the element's horizontal position and width, so a caller can put the
		/// text at another offset, such as beside a picture.
		/// </summary>
		private void AddTextToReport(decimal decX, decimal decWidth, XmlNode xnSection, XmlDocument xd, XmlNamespaceManager ns) {
			// instantiate the textbox element
			XmlAttribute xa_txtname = xd.CreateAttribute("Name");
			// An unnamed element uses the same "img" plus child-count pattern as an unnamed
			// picture, and a named one gets its name plus "_txt".
			xa_txtname.Value = strElementName == "" ? "img" + xnSection.ChildNodes.Count.ToString() : strElementName + "_txt";
			XmlElement xe_txtvalue = xd.CreateElement("Value", xnSection.NamespaceURI);
			/* load the text depending on the label type and object measurement */
            xe_txtvalue.InnerText = GetReportText();
			// font element --->
			XmlElement xe_txtfntfamily = xd.CreateElement("FontFamily", xnSection.NamespaceURI);
			xe_txtfntfamily.InnerText = fnt.FontFamily.Name;
			XmlElement xe_txtfntsize = xd.CreateElement("FontSize", xnSection.NamespaceURI);
			// XmlConvert writes the point size culture-invariantly, so 8.25 becomes "8.25pt" even
			// where the comma is the decimal separator.
			xe_txtfntsize.InnerText = XmlConvert.ToString(fnt.SizeInPoints) + "pt";
			XmlElement xe_txtfntstyle = xd.CreateElement("FontWeight", xnSection.NamespaceURI);
			// Only boldness is carried over; other font style flags of fnt are not written.
			xe_txtfntstyle.InnerText = fnt.Bold ? "Bold" : "Normal";
			XmlElement xe_txtclr = xd.CreateElement("Color", xnSection.NamespaceURI);
			// ColorTranslator.ToHtml writes a known colour by name and other colours as #RRGGBB.
			xe_txtclr.InnerText = ColorTranslator.ToHtml(clrForeColor);
			XmlElement xe_txtstyle = xd.CreateElement("Style", xnSection.NamespaceURI);
			xe_txtstyle.AppendChild(xe_txtfntfamily);
			xe_txtstyle.AppendChild(xe_txtfntsize);
			xe_txtstyle.AppendChild(xe_txtfntstyle);
			xe_txtstyle.AppendChild(xe_txtclr);
			// <---
			// create the TextRuns and TextRun element
			XmlElement xe_textrun = xd.CreateElement("TextRun", xnSection.NamespaceURI);
			xe_textrun.AppendChild(xe_txtvalue);
			xe_textrun.AppendChild(xe_txtstyle);
			XmlElement xe_textruns = xd.CreateElement("TextRuns", xnSection.NamespaceURI);
			xe_textruns.AppendChild(xe_textrun);
			// create the right text align style element
			XmlElement xe_txttextalign = xd.CreateElement("TextAlign", xnSection.NamespaceURI);
			// Maps ContentAlignment to horizontal alignment: any Left variant gives "Left", any
			// Right variant gives "Right", and the three Center variants give "Center".
			xe_txttextalign.InnerText = alignment == ContentAlignment.BottomLeft || alignment == ContentAlignment.MiddleLeft || alignment == ContentAlignment.TopLeft ? "Left" : alignment == ContentAlignment.BottomRight || alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.TopRight ? "Right" : "Center";
			XmlElement xe_txttextalign_style = xd.CreateElement("Style", xnSection.NamespaceURI);
			xe_txttextalign_style.AppendChild(xe_txttextalign);
			XmlElement xe_paragraph = xd.CreateElement("Paragraph", xnSection.NamespaceURI);
			xe_paragraph.AppendChild(xe_textruns);
			xe_paragraph.AppendChild(xe_txttextalign_style);
			XmlElement xe_paragraphs = xd.CreateElement("Paragraphs", xnSection.NamespaceURI);
			xe_paragraphs.AppendChild(xe_paragraph);
			// Maps vertical alignment the same way: the Top row gives "Top", the Bottom row gives
			// "Bottom", and the Middle row gives "Middle".
			string strVerticalAlign = alignment == ContentAlignment.TopCenter || alignment == ContentAlignment.TopLeft || alignment == ContentAlignment.TopRight ? "Top" : alignment == ContentAlignment.BottomLeft || alignment == ContentAlignment.BottomCenter || alignment == ContentAlignment.BottomRight ? "Bottom" : "Middle";
			// create the Style element
			XmlElement xe_txt_style = xd.CreateElement("Style", xnSection.NamespaceURI);
			xe_txt_style.AppendChild(CreateBorderNode(Border.ToString(), Thickness, xd, xnSection.NamespaceURI));
			// When the paired picture is visible, the textbox drops its left border so no line is
			// drawn between the picture and the text.
			if(elementType == enmReportElementType.PictureLabel && blnIsImageVisible) xe_txt_style.AppendChild(CreateLeftBorderNode("None", xd, xnSection.NamespaceURI));
			xe_txt_style.AppendChild(CreateBackColorNode(ColorTranslator.ToHtml(clrBackColor), xd, xnSection.NamespaceURI));
			xe_txt_style.AppendChild(CreateVerticalAlignNode(strVerticalAlign, xd, xnSection.NamespaceURI));
			// All four paddings are zero, so the text uses the full box and alignment alone
			// positions it.
			xe_txt_style.AppendChild(CreatePaddingLeftNode(decimal.Zero, xd, xnSection.NamespaceURI));
			xe_txt_style.AppendChild(CreatePaddingRightNode(0, xd, xnSection.NamespaceURI));
			xe_txt_style.AppendChild(CreatePaddingTopNode(decimal.Zero, xd, xnSection.NamespaceURI));
			xe_txt_style.AppendChild(CreatePaddingBottomNode(0, xd, xnSection.NamespaceURI));
			// make the element
			XmlElement xe_textbox = xd.CreateElement("Textbox", xnSection.NamespaceURI);
			xe_textbox.Attributes.Append(xa_txtname);
			// CanGrow follows the element's setting, while KeepTogether is always true.
			xe_textbox.AppendChild(CreateCanGrowNode(blnCanGrow, xd, xnSection.NamespaceURI));
			xe_textbox.AppendChild(CreateKeepTogetherNode(true, xd, xnSection.NamespaceURI));
			xe_textbox.AppendChild(xe_paragraphs);
			xe_textbox.AppendChild(CreateTopNode(xd, xnSection.NamespaceURI));
			// Left and Width come from the parameters, and Top and Height come from the element.
			xe_textbox.AppendChild(CreateLeftNode(decX, xd, xnSection.NamespaceURI));
			xe_textbox.AppendChild(CreateHeightNode(xd, xnSection.NamespaceURI));
			xe_textbox.AppendChild(CreateWidthNode(decWidth, xd, xnSection.NamespaceURI));
			// The z-order uses the same child-count rule as the image, so text appended after a
			// picture gets the next higher index.
			xe_textbox.AppendChild(CreateZIndexNode(xnSection.ChildNodes.Count, xd, xnSection.NamespaceURI));
			xe_textbox.AppendChild(xe_txt_style);
			// add to the previous section node
			xnSection.AppendChild(xe_textbox);
		}
        #endregion

        #region AddEmbeddedImage
        /// <summary>
        /// Adds one EmbeddedImage entry named strEmbeddedImageName, holding the current img field
        /// as base64. It must run while img still holds the picture just placed. The document must
        /// already contain ns:Report/ns:EmbeddedImages, and ns must map the "ns" prefix to the
        /// report namespace.
        /// </summary>
        private void AddEmbeddedImage(string strEmbeddedImageName, XmlDocument xd, XmlNamespaceManager ns) {
			// <EmbeddedImage Name="XXX">
			//   <MIMEType>image/png</MIMEType>
			//   <ImageData>/9j/4AAgQABJRgABAQEASABIAA...</ImageData>
			// </EmbeddedImage>
			string strEmbeddedImagesSelectionString = "ns:Report/ns:EmbeddedImages";
			// Every call appends a new entry here; nothing checks for an existing entry with the
			// same name.
			XmlNode xnEmbeddedImages = xd.SelectSingleNode(strEmbeddedImagesSelectionString, ns);
			// set the embedded image name
			XmlAttribute xa_name = xd.CreateAttribute("Name");
			xa_name.Value = strEmbeddedImageName;
			// embedded image element
			XmlElement xe_mimetype = xd.CreateElement("MIMEType", xnEmbeddedImages.NamespaceURI);
			xe_mimetype.InnerText = "image/png";
			XmlElement xe_imagedata = xd.CreateElement("ImageData", xnEmbeddedImages.NamespaceURI);
			// A null image produces an empty ImageData element rather than skipping the entry.
			xe_imagedata.InnerText = img == null ? "" : Convert.ToBase64String(ImageToByteArray(img));
			XmlNode xn_embeddedimage = xd.CreateElement("EmbeddedImage", xnEmbeddedImages.NamespaceURI);
			xn_embeddedimage.Attributes.Append(xa_name);
			xn_embeddedimage.AppendChild(xe_mimetype);
			xn_embeddedimage.AppendChild(xe_imagedata);
			// The entry joins the shared EmbeddedImages list, not the section, so every Image node
			// in the report can refer to it by name.
			xnEmbeddedImages.AppendChild(xn_embeddedimage);
		}
        #endregion
    }
	#endregion
}
