/*
 * Rebuilds a measurement figure, with everything under it, from one XML node of a saved
 * specification, and keeps the disabled state of line steps. ReadXml first reads the type,
 * direction, reference line and guideway codes that CFigure.Create needs, then sets the remaining
 * properties from child elements. Required elements are read without a check and throw if missing;
 * optional ones are tested against null and fall back to defaults. Measurement bases are looked up
 * by id elsewhere in the same document, and nested lines, child figures, assessments and devices
 * are added before the size calculations run. FreezDisabledSteps and UnfreezeDisabledSteps share
 * lstFreezedDisabledSteps: the first stores a snapshot, the second applies it again to the current
 * steps.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Calsaria.Mts.Measurement
{
    public partial class CFigure
    {
        #region Read Functions

        /// <summary>
        /// This function creates a figure from the xml node
        /// </summary>
        /// <returns>The new created figure</returns>
        private static CFigure ReadXml(XmlNode xn, CMeasurement objMeasurement, CFigure objParentFigure)
        {
            // Used only at the end of the method, to turn the base64 layout image bytes into an
            // image.
            CMts objMts = new CMts();            
            // Elements read as xn["name"].FirstChild.Value are required: if the element or its
            // text is missing, this throws a NullReferenceException. XmlConvert parses
            // independently of the current culture.
            var figureType = (enmFigureType)XmlConvert.ToInt16(xn["figure_type"].FirstChild.Value);
            var referenceLinePosition = (enmReferenceLinePosition)XmlConvert.ToByte(xn["reference_line_position"].FirstChild.Value);
            var guideWayType = (enmGuideWayType)XmlConvert.ToByte(xn["guideway_type"].FirstChild.Value);
            var inclinationDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["inclination_direction"].FirstChild.Value);
            // An absent inclination_direction_z element gives 1, which is againstIncline in
            // enmMeasurementDirection.
            var inclinationDirectionZ = (enmMeasurementDirection)(xn["inclination_direction_z"] == null ? 1 : XmlConvert.ToByte(xn["inclination_direction_z"].FirstChild.Value));
            // An absent rotation_angle_fixed element gives 0, which is None (also Angle0) in
            // enmRotationAngle.
            var rotationAngleFixed = (enmRotationAngle)(xn["rotation_angle_fixed"] != null ? XmlConvert.ToInt16(xn["rotation_angle_fixed"].FirstChild.Value) : 0);
            
            // The margin element must carry all six attributes left, right, front, back, top and
            // bottom. They are later passed to CMargin in the order left, right, back, front, top,
            // bottom.
            var marginLeft = XmlConvert.ToDouble(xn["margin"].Attributes["left"].Value);
            var marginRight = XmlConvert.ToDouble(xn["margin"].Attributes["right"].Value);
            var marginFront = XmlConvert.ToDouble(xn["margin"].Attributes["front"].Value);
            var marginBack = XmlConvert.ToDouble(xn["margin"].Attributes["back"].Value);
            var marginTop = XmlConvert.ToDouble(xn["margin"].Attributes["top"].Value);
            var marginBottom = XmlConvert.ToDouble(xn["margin"].Attributes["bottom"].Value);

            // The four values parsed above must be ready before the figure exists, because
            // CFigure.Create takes them as arguments. The measurement is passed in, and the parent
            // is set right after.
            var figure = CFigure.Create(figureType, inclinationDirection, referenceLinePosition, guideWayType, objMeasurement);
            figure.ParentFigure = objParentFigure;
            // Tag holds the node's id attribute parsed as an int. The element must exist, but an
            // empty id_figure_template_group gives a null group id.
            figure.Tag = XmlConvert.ToInt32(xn.Attributes["id"].Value);
            figure.FigureTemplateGroupID = xn["id_figure_template_group"].FirstChild == null ? null : (short?)XmlConvert.ToInt16(xn["id_figure_template_group"].FirstChild.Value);            
            figure.BaseFigure = (enmBaseFigures)XmlConvert.ToInt16(xn["base_figure_id"].FirstChild.Value);
            figure.FigureNumber = XmlConvert.ToInt16(xn["figure_number"].FirstChild.Value);
            // For figure_name the element must exist, but an empty one gives "". On the next line,
            // InnerText gives "" for an empty description.
            figure.FigureName = xn["figure_name"].FirstChild == null ? "" : xn["figure_name"].FirstChild.Value;
            figure.Description = xn["description"].InnerText;
            figure.RepeatingFiguresCount = XmlConvert.ToByte(xn["repeating_figures_count"].FirstChild.Value);
            figure.ObjectLocation = new CPoint3D(XmlConvert.ToDouble(xn["location"].Attributes["x"].Value), XmlConvert.ToDouble(xn["location"].Attributes["y"].Value), XmlConvert.ToDouble(xn["location"].Attributes["z"].Value));
            // object_size is optional; without it the size is 0 × 0 × 0. With it, the length,
            // width and height attributes are all required.
            figure.ObjectSize = (xn["object_size"] == null ? new CSize3D(0, 0, 0) : new CSize3D(XmlConvert.ToDouble(xn["object_size"].Attributes["length"].Value), XmlConvert.ToDouble(xn["object_size"].Attributes["width"].Value), XmlConvert.ToDouble(xn["object_size"].Attributes["height"].Value)));
            figure.GuideWayType = (enmGuideWayType)XmlConvert.ToByte(xn["guideway_type"].FirstChild.Value);
            figure.MeasureYaw = XmlConvert.ToBoolean(xn["measure_yaw"].FirstChild.Value);
            figure.WayOfMeasurement = (enmWayOfMeasurement)XmlConvert.ToByte(xn["way_of_measurement"].FirstChild.Value);
            figure.JigType = (enmJigType)XmlConvert.ToByte(xn["jig_type"].FirstChild.Value);
            figure.AxisMeasurementMode = (enmAxisMeasurementMode)XmlConvert.ToByte(xn["axis_measurement_mode"].FirstChild.Value);
            figure.CoordinatePlain = (enmCoordinatePlain)XmlConvert.ToByte(xn["coordinate_plain"].FirstChild.Value);
            figure.ReferenceLinePosition = (enmReferenceLinePosition)XmlConvert.ToByte(xn["reference_line_position"].FirstChild.Value);
            figure.InclinationDirection = (enmMeasurementDirection)XmlConvert.ToByte(xn["inclination_direction"].FirstChild.Value);
            figure.InclinationDirectionZ = inclinationDirectionZ;
            figure.RotationAngleFixed = rotationAngleFixed;            
            // Defaults for absent elements: radius 0.5, the REF step counts and distances 0.
            figure.Radius = xn["radius"] == null ? 0.5 : XmlConvert.ToDouble(xn["radius"].FirstChild.Value);
            figure.StepCountX = XmlConvert.ToInt16(xn["step_count_x"].FirstChild.Value);
            figure.StepCountXREF = xn["step_count_x_ref"] == null ? Convert.ToInt16(0) : XmlConvert.ToInt16(xn["step_count_x_ref"].FirstChild.Value);
            figure.StepDistanceX = XmlConvert.ToDouble(xn["step_distance_x"].FirstChild.Value);
            figure.StepDistanceXREF = xn["step_distance_x_ref"] == null ? 0 : XmlConvert.ToDouble(xn["step_distance_x_ref"].FirstChild.Value);
            figure.StepDensityX = XmlConvert.ToByte(xn["step_density_x"].FirstChild.Value);
            figure.StepCountY = XmlConvert.ToInt16(xn["step_count_y"].FirstChild.Value);
            figure.StepCountYREF = xn["step_count_y_ref"] == null ? Convert.ToInt16(0) : XmlConvert.ToInt16(xn["step_count_y_ref"].FirstChild.Value);
            figure.StepDistanceY = XmlConvert.ToDouble(xn["step_distance_y"].FirstChild.Value);
            figure.StepDistanceYREF = xn["step_distance_y_ref"] == null ? 0 : XmlConvert.ToDouble(xn["step_distance_y_ref"].FirstChild.Value);
            figure.StepDensityY = XmlConvert.ToByte(xn["step_density_y"].FirstChild.Value);
            figure.StepCountZ = XmlConvert.ToInt16(xn["step_count_z"].FirstChild.Value);
            figure.StepCountZREF = xn["step_count_z_ref"] == null ? Convert.ToInt16(0) : XmlConvert.ToInt16(xn["step_count_z_ref"].FirstChild.Value);
            figure.StepDistanceZ = XmlConvert.ToDouble(xn["step_distance_z"].FirstChild.Value);
            figure.StepDistanceZREF = xn["step_distance_z_ref"] == null ? 0 : XmlConvert.ToDouble(xn["step_distance_z_ref"].FirstChild.Value);
            figure.StepDensityZ = XmlConvert.ToByte(xn["step_density_z"].FirstChild.Value);
            figure.StepCountDiagonal = XmlConvert.ToInt16(xn["step_count_diagonal"].FirstChild.Value);
            figure.StepDistanceDiagonal = XmlConvert.ToDouble(xn["step_distance_diagonal"].FirstChild.Value);
            // rotation_angle is read from InnerText, not FirstChild. An absent element gives 0,
            // and an absent number_of_rotations gives 1.
            figure.RotationAngle = xn["rotation_angle"] == null ? 0 : XmlConvert.ToDouble(xn["rotation_angle"].InnerText);
            figure.NumberOfRotations = xn["number_of_rotations"] == null ? Convert.ToInt16(1) : XmlConvert.ToInt16(xn["number_of_rotations"].FirstChild.Value);
            // An absent rotation_direction gives 0, which is clockwise.
            figure.rotationDirection = (enmRotationDirection)(xn["rotation_direction"] != null ? XmlConvert.ToByte(xn["rotation_direction"].FirstChild.Value) : 0);
            figure.StartPosition = xn["start_position"] == null ? Convert.ToInt16(0) : XmlConvert.ToInt16(xn["start_position"].FirstChild.Value);
            // Defaults for absent elements: tolerance 1, sine fit allowed, and show_grid_proposal
            // "X".
            figure.Tolerance = xn["tolerance"] == null ? 1 : XmlConvert.ToDouble(xn["tolerance"].FirstChild.Value);
            figure.CanDrawSineFit = xn["can_draw_sine_fit"] == null ? true : XmlConvert.ToBoolean(xn["can_draw_sine_fit"].FirstChild.Value);
            figure.Margin = new CMargin(marginLeft, marginRight, marginBack, marginFront, marginTop, marginBottom);
            // Each of these flags and sizes is optional and reads as false or 0 when its element
            // is absent.
            figure.MeasureLongitudinalLine = (xn["measure_longitudinal_line"] == null ? false : XmlConvert.ToBoolean(xn["measure_longitudinal_line"].InnerText));
            figure.MeasureTwist = (xn["measure_twist"] == null ? false : XmlConvert.ToBoolean(xn["measure_twist"].InnerText));
            figure.ShowGridProposal = xn["show_grid_proposal"] == null ? "X" : xn["show_grid_proposal"].InnerText;
            figure.UseBesselPoints = xn["use_bessel_points"] == null ? false : XmlConvert.ToBoolean(xn["use_bessel_points"].InnerText);
            figure.ConnectPoints = (xn["connect_points"] == null ? false : XmlConvert.ToBoolean(xn["connect_points"].InnerText));
            figure.MeasureSubfiguresFirst = (xn["measure_subfigures_first"] == null ? false : XmlConvert.ToBoolean(xn["measure_subfigures_first"].InnerText));
            figure.IsConnectionFigure = (xn["is_connection_figure"] == null ? false : XmlConvert.ToBoolean(xn["is_connection_figure"].InnerText));
            figure.DistanceCenteredBetweenSupportPoints = (xn["distance_centered_between_support_points"] == null ? 0 : XmlConvert.ToDouble(xn["distance_centered_between_support_points"].InnerText));
            figure.ObjectLength = (xn["object_length"] == null ? 0 : XmlConvert.ToDouble(xn["object_length"].InnerText));
            figure.ObjectWidth = (xn["object_width"] == null ? 0 : XmlConvert.ToDouble(xn["object_width"].InnerText));
            figure.ObjectHeight = (xn["object_height"] == null ? 0 : XmlConvert.ToDouble(xn["object_height"].InnerText));
            // An absent change_of_location gives 0, which is neverChange (also
            // AngleSCS_1_MeasuringPosition).
            figure.ChangeOfLocation = (enmAngleCalsariaSCSChangeOfLocation)(xn["change_of_location"] == null ? 0 : XmlConvert.ToByte(xn["change_of_location"].InnerText));
            // The twist symmetry elements are required and are spelled "symmetrie" in the XML.
            figure.TwistSymmetry = (enmTwistSymmetry)XmlConvert.ToByte(xn["twist_symmetrie"].FirstChild.Value);
            figure.TwistSymmetryRadial = (enmTwistSymmetryRadial)XmlConvert.ToByte(xn["twist_symmetrie_radial"].FirstChild.Value);
            figure.IsFirstFigure = XmlConvert.ToBoolean(xn["is_first_figure"].FirstChild.Value);
            figure.IsLastFigure = XmlConvert.ToBoolean(xn["is_last_figure"].FirstChild.Value);
            figure.IsFocused = XmlConvert.ToBoolean(xn["is_focused"].FirstChild.Value);
            figure.IsSubFocused = XmlConvert.ToBoolean(xn["is_sub_focused"].FirstChild.Value);
            figure.IsSelected = XmlConvert.ToBoolean(xn["is_selected"].FirstChild.Value);
            figure.IsReferenceFigure = XmlConvert.ToBoolean(xn["is_reference_figure"].FirstChild.Value);
            figure.IsMeasuring = XmlConvert.ToBoolean(xn["is_measuring"].FirstChild.Value);
            figure.IsMeasured = XmlConvert.ToBoolean(xn["is_measured"].FirstChild.Value);
            figure.IsAbsolute = XmlConvert.ToBoolean(xn["is_absolute"].FirstChild.Value);
            figure.CanDisableSteps = XmlConvert.ToBoolean(xn["can_disable_steps"].FirstChild.Value);
            // instrument_angular_error is required, while the parallelism error and the standard
            // deviation values and flags are optional and default to 0 or false.
            figure.InstrumentAngularError = XmlConvert.ToDouble(xn["instrument_angular_error"].FirstChild.Value);
            figure.InstrumentParalelismError = (xn["instrument_paralelism_error"] == null ? 0 : XmlConvert.ToDouble(xn["instrument_paralelism_error"].FirstChild.Value));
            figure.StandardDeviationAngularError = (xn["standard_deviation"] == null ? 0 : XmlConvert.ToDouble(xn["standard_deviation"].FirstChild.Value));
            figure.IsStandardDeviationAngularErrorCalculated = (xn["is_standard_deviation_calculated"] == null ? false : XmlConvert.ToBoolean(xn["is_standard_deviation_calculated"].FirstChild.Value));
            figure.StandardDeviationParallelismError = (xn["standard_deviation_parallelism"] == null ? 0 : XmlConvert.ToDouble(xn["standard_deviation_parallelism"].FirstChild.Value));
            figure.IsStandardDeviationParallelismErrorCalculated = (xn["is_standard_deviation_parallelism_calculated"] == null ? false : XmlConvert.ToBoolean(xn["is_standard_deviation_parallelism_calculated"].FirstChild.Value));
            // Any exception in this block is swallowed. Entries filled before the failure keep
            // their parsed values, later ones keep what they held before, and reading carries on
            // below.
            try
            {
            // The height difference arrays are read only for figures that connect points.
            if(figure.ConnectPoints)
            { 
            // Each absent array element leaves its string array null. Its 6 × 6 target is then
            // skipped inside the loop.
            int arrCounter = 0;
            string[] arrStandardDeviationHeightDifference = xn["arr_standard_deviation_height_difference"] == null ? null : Convert.ToString(xn["arr_standard_deviation_height_difference"].FirstChild.Value).Split(';');
            string[] arrIsStandardDeviationHeightDifferenceCalculated = xn["arr_is_standard_deviation_height_difference_calculated"] == null ? null : Convert.ToString(xn["arr_is_standard_deviation_height_difference_calculated"].FirstChild.Value).Split(';');            
            string[] arrHeightDifference = xn["arr_height_difference"] == null ? null : Convert.ToString(xn["arr_height_difference"].FirstChild.Value).Split(';');
            string[] arrHeightDifferenceWithoutRef = xn["arr_height_difference_without_ref"] == null ? null : Convert.ToString(xn["arr_height_difference_without_ref"].FirstChild.Value).Split(';');
            string[] arrHeightDifferenceOnlyRef = xn["arr_height_difference_only_ref"] == null ? null : Convert.ToString(xn["arr_height_difference_only_ref"].FirstChild.Value).Split(';');

            // The flat list is read in row-major order: arrCounter equals i * 6 + j. For example,
            // entry [2, 3] takes element 15. A list shorter than 36 entries makes ElementAt throw
            // at the first missing index, and the catch then ends the fill there.
            for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        if (arrStandardDeviationHeightDifference != null && arrStandardDeviationHeightDifference.Length != 0)
                            figure.StandardDeviationHeightDifferenceArray[i, j] = Convert.ToDouble(arrStandardDeviationHeightDifference.ElementAt(arrCounter));
                        if (arrIsStandardDeviationHeightDifferenceCalculated != null && arrIsStandardDeviationHeightDifferenceCalculated.Length != 0)
                            figure.IsStandardDeviationHeightDifferenceCalculatedArray[i, j] = Convert.ToBoolean(arrIsStandardDeviationHeightDifferenceCalculated.ElementAt(arrCounter));
                        if (arrHeightDifference != null && arrHeightDifference.Length != 0)
                            figure.HeightDifferenceArray[i, j] = Convert.ToDouble(arrHeightDifference.ElementAt(arrCounter));
                        if (arrHeightDifferenceWithoutRef != null && arrHeightDifferenceWithoutRef.Length != 0)
                            figure.HeightDifferenceWithoutRefArray[i, j] = Convert.ToDouble(arrHeightDifferenceWithoutRef.ElementAt(arrCounter));
                        if (arrHeightDifferenceOnlyRef != null && arrHeightDifferenceOnlyRef.Length != 0)
                            figure.HeightDifferenceOnlyRefArray[i, j] = Convert.ToDouble(arrHeightDifferenceOnlyRef.ElementAt(arrCounter));

                        // The counter advances once per cell, whether or not any array was
                        // present. This keeps all five arrays aligned to the same index.
                        arrCounter++;
                    }
                }
            }
            }
            catch
            {
            }
            // Read after the try block, so it is set even if parsing the arrays failed.
            figure.HasConnectionFigureDevice = (xn["has_connection_figure_device"] == null ? false : XmlConvert.ToBoolean(xn["has_connection_figure_device"].FirstChild.Value));

            // These are the reference angles of the figure's first step. Each one is optional and
            // defaults to 0.
            figure.ptFirstStepReferenceAngles.XZ = xn["reference_angle_xz"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_xz"].FirstChild.Value);
            figure.ptFirstStepReferenceAngles.YZ = xn["reference_angle_yz"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_yz"].FirstChild.Value);
            figure.ptFirstStepReferenceAngles.YZ = xn["reference_angle_yz"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_yz"].FirstChild.Value);
            figure.ptFirstStepReferenceAngles.YX = xn["reference_angle_yx"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_yx"].FirstChild.Value);
            figure.ptFirstStepReferenceAngles.ZX = xn["reference_angle_zx"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_zx"].FirstChild.Value);
            figure.ptFirstStepReferenceAngles.ZY = xn["reference_angle_zy"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_zy"].FirstChild.Value);
            figure.ptFirstStepReferenceAngles.DZ = xn["reference_angle_dz"] == null ? 0 : XmlConvert.ToDouble(xn["reference_angle_dz"].FirstChild.Value);
            // The main and assessment scale positions, and the per-figure scale flags below, are
            // required elements.
            figure.scalaXPosition = (enmScalaPosition)XmlConvert.ToByte(xn["scala_x_pos"].FirstChild.Value);
            figure.scalaYPosition = (enmScalaPosition)XmlConvert.ToByte(xn["scala_y_pos"].FirstChild.Value);
            figure.scalaZPosition = (enmScalaPosition)XmlConvert.ToByte(xn["scala_z_pos"].FirstChild.Value);
            figure.AssessmentScalaXPosition = (enmScalaPosition)XmlConvert.ToByte(xn["ass_scala_x_pos"].FirstChild.Value);
            figure.AssessmentScalaYPosition = (enmScalaPosition)XmlConvert.ToByte(xn["ass_scala_y_pos"].FirstChild.Value);
            figure.AssessmentScalaZPosition = (enmScalaPosition)XmlConvert.ToByte(xn["ass_scala_z_pos"].FirstChild.Value);
            figure.HasMainScalaPerFigure = XmlConvert.ToBoolean(xn["has_main_scala_per_figure"].FirstChild.Value);
            figure.HasAssessmentScalaPerFigure = XmlConvert.ToBoolean(xn["has_ass_scala_per_figure"].FirstChild.Value);
            figure.IsFrameDeviceNeeded = XmlConvert.ToBoolean(xn["is_frame_device_needed"].FirstChild.Value);
            figure.IsAutoArranging = XmlConvert.ToBoolean(xn["is_auto_arranging"].FirstChild.Value);
            figure.DrawPointValues = (xn["draw_point_values"] == null ? false : XmlConvert.ToBoolean(xn["draw_point_values"].FirstChild.Value));
            figure.VersionKey = XmlConvert.ToByte(xn["version_key"].FirstChild.Value);
            // Both timestamps are required and are converted to local time by
            // XmlDateTimeSerializationMode.Local.
            figure.DateTimeBegin = XmlConvert.ToDateTime(xn["date_time_begin"].FirstChild.Value, XmlDateTimeSerializationMode.Local);
            figure.DateTimeEnd = XmlConvert.ToDateTime(xn["date_time_end"].FirstChild.Value, XmlDateTimeSerializationMode.Local);
            // The layout_image element must exist. When it is empty the image is null; otherwise
            // its text is decoded from base64 and passed to CMts.ByteArrayToImage.
            figure.LayoutImage = xn["layout_image"].FirstChild == null ? null : objMts.ByteArrayToImage(Convert.FromBase64String(xn["layout_image"].FirstChild.Value));
            // An absent measurement_base_type gives 0.
            figure.MeasurementBaseType = (enmMeasurementBaseType)(xn["measurement_base_type"] == null ? 0 : XmlConvert.ToByte(xn["measurement_base_type"].FirstChild.Value));
            // An id of 0, or a missing element, leaves measurement base X as CFigure.Create set
            // it.
            int idMeasurementBaseX = xn["id_measurement_base_x"] == null ? 0 : XmlConvert.ToInt32(xn["id_measurement_base_x"].FirstChild.Value);
            if (idMeasurementBaseX != 0)
            {
                // The base is looked up in the owning document, not under this node. For id 7 the
                // path is calsariaSPEC/measurement_bases/measurement_base[@id=7].
                XmlNode measurementBaseNode = xn.OwnerDocument.SelectSingleNode("calsariaSPEC/measurement_bases/measurement_base[@id=" + idMeasurementBaseX + "]");
                CMeasurementBase mbsTemp = new CMeasurementBase(measurementBaseNode);
                // A second base is built from the fields of the one read from the node. If that
                // result has no ID, the fixed base with id 1 replaces it.
                mbsTemp = new CMeasurementBase(mbsTemp.MeasurementBaseType, mbsTemp.Length, mbsTemp.MinStepLength, mbsTemp.MaxStepLength, mbsTemp.Width, mbsTemp.ContactAreaLength, mbsTemp.ContactAreaWidth);
                if (mbsTemp.ID == null)
                    mbsTemp = new CMeasurementBase(1); //falls zufälligerweise eine id vergeben ist, die es in der datenbank nicht gibt

                figure.MeasurementBases.MeasurementBaseX = mbsTemp;
            }
            // Same lookup and fallback as for X, applied to the Y base.
            int idMeasurementBaseY = xn["id_measurement_base_y"] == null ? 0 : XmlConvert.ToInt32(xn["id_measurement_base_y"].FirstChild.Value);
            if (idMeasurementBaseY != 0)
            {
                XmlNode measurementBaseNode = xn.OwnerDocument.SelectSingleNode("calsariaSPEC/measurement_bases/measurement_base[@id=" + idMeasurementBaseY + "]");
                CMeasurementBase mbsTemp = new CMeasurementBase(measurementBaseNode);
                mbsTemp = new CMeasurementBase(mbsTemp.MeasurementBaseType, mbsTemp.Length, mbsTemp.MinStepLength, mbsTemp.MaxStepLength, mbsTemp.Width, mbsTemp.ContactAreaLength, mbsTemp.ContactAreaWidth);
                if (mbsTemp.ID == null)
                    mbsTemp = new CMeasurementBase(1); //falls zufälligerweise eine id vergeben ist, die es in der datenbank nicht gibt

                figure.MeasurementBases.MeasurementBaseY = mbsTemp;
            }
            // Same lookup as for X and Y, but no ID check is made before the D base is assigned.
            int idMeasurementBaseD = xn["id_measurement_base_d"] == null ? 0 : XmlConvert.ToInt32(xn["id_measurement_base_d"].FirstChild.Value);
            if (idMeasurementBaseD != 0)
            {
                XmlNode measurementBaseNode = xn.OwnerDocument.SelectSingleNode("calsariaSPEC/measurement_bases/measurement_base[@id=" + idMeasurementBaseD + "]");
                CMeasurementBase mbsTemp = new CMeasurementBase(measurementBaseNode);
                mbsTemp = new CMeasurementBase(mbsTemp.MeasurementBaseType, mbsTemp.Length, mbsTemp.MinStepLength, mbsTemp.MaxStepLength, mbsTemp.Width, mbsTemp.ContactAreaLength, mbsTemp.ContactAreaWidth);
                
                figure.MeasurementBases.MeasurementBaseD = mbsTemp;
            }
            // Lines, child figures, assessments and devices are read in document order. Child
            // figures receive this figure as their parent, and devices get null as their second
            // argument.
            foreach (XmlNode item in xn.SelectNodes("figure_lines/figure_line")) figure.Lines.Add(new CLine(figure, item));
            foreach (XmlNode item in xn.SelectNodes("child_figures/child_figure")) figure.ChildFigures.Add(CFigure.Create(item, figure));
            foreach (XmlNode item in xn.SelectNodes("figure_assessments/figure_assessment")) figure.Assessments.Add(new CAssessment(figure, item));
            foreach (XmlNode item in xn.SelectNodes("measurement_devices/measurement_device")) figure.FigureDevices.Add(new CFigureDevice(item, null));
            // These run only after every nested collection has been filled, so they work on the
            // fully loaded figure.
            figure.CalculateFigureSize();
            figure.CalculateFigureBounds();
            figure.CalculateObjectSize();
            return figure;
        }

        /// <summary>
        /// Freezes the Steps so that disabled Steps on Lines are not disabled on subFigures and vice versa
        /// </summary>
        public void FreezDisabledSteps()
        {
            // Stores a snapshot, across all lines of this figure, of the steps that are both
            // disabled and visible. A later call replaces the snapshot.
            this.lstFreezedDisabledSteps = this.Lines.SelectMany(ln => ln.Steps).ToList().FindAll(stp => stp.IsDisabled && stp.IsVisible);
        }

        /// <summary>
        /// Disables again each step in the current lines that matches a step in the snapshot taken
        /// by FreezDisabledSteps. Steps are matched by step number within the line and by parent
        /// line number, not by reference. Steps not in the snapshot are left unchanged, and nothing
        /// is ever enabled here.
        /// </summary>
        public void UnfreezeDisabledSteps()
        {
            // Flattens the current steps of every line once, so each lookup below searches one
            // list.
            List<CStep> lstStps = this.lstLines.SelectMany(ln => ln.Steps).ToList();
            foreach (CStep stp in lstFreezedDisabledSteps)
            {
                // Takes the first step that matches both numbers. A snapshot step with no match in
                // the current lines is skipped.
                CStep st = lstStps.FirstOrDefault(s => s.StepNumberInLine == stp.StepNumberInLine && s.ParentLine.LineNumber == stp.ParentLine.LineNumber);

                if (st != null)
                {
                    st.IsDisabled = true;
                }
            }
            return;
        }
        #endregion //Read Functions
    }
}
