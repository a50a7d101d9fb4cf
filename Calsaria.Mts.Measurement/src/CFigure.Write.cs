/*
 * Aligns a figure's lines by a chosen assessment method, converts the figure into a
 * CInterfaceFigure, and writes the whole figure as XML. AlignLines fits each CLine by one of four
 * methods and then corrects each line's height. ToInterfaceFigure sorts the lines by direction
 * into the interface frame's longitudinal and transversal lists. WriteXml writes scalar settings,
 * flattened 6×6 result arrays and the layout image first, then nested lines, child figures,
 * assessments and devices. It calls itself for each child figure, so a figure tree becomes nested
 * XML elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;

namespace Calsaria.Mts.Measurement {
    public abstract partial class CFigure : CDatabase {

        #region get results

        /// <summary>
        /// evaluates the measurement of the figure according to drawing specification 
        /// and stores the evaluation in the line objects, 
        /// using the chosen algorithm
        /// </summary>
        /// <param name="assessmentMethod">endpoints, linear regression, ISO1101 or absolute algorithm</param>
        protected void AlignLines(List<CLine> lstLines, enmAssessmentMethod assessmentMethod, enmMeasurementDirection? inclinationDirection) {
            // The method picks one alignment per call for all lines. An enum value matching none
            // of the four cases leaves the lines unaligned, but the height correction below still
            // runs.
            switch (assessmentMethod) {
                //align lines over endpoints
                case enmAssessmentMethod.Endpoint:
                    // Endpoint alignment uses only the ToEndPoint call, with no extra yaw pass.
                    foreach (CLine l in lstLines) {
                        l.ToEndPoint();
                    }
                    break;
                //align lines over linear regression
                case enmAssessmentMethod.LinearRegression:
                    foreach (CLine l in lstLines) {
                        // The plain regression fit always runs first. The yaw-direction fit is an
                        // extra pass on top of it, not a replacement.
                        l.ToLinearRegression();
                        // The yaw check reads each line's own ParentFigure rather than this
                        // figure, so lines owned by another figure follow that figure's setting.
                        if (l.ParentFigure.MeasureYaw) {
                            l.ToLinearRegression(l.InclinationDirectionYaw);
                        }
                    }
                    break;
                //align lines according to ISO1101
                case enmAssessmentMethod.ISO1101:
                    foreach (CLine l in lstLines) {
                        // Like the regression case, the ISO 1101 fit runs once in the default
                        // direction and again in the line's yaw direction only when its parent
                        // figure measures yaw.
                        l.ToIso1101();
                        if (l.ParentFigure.MeasureYaw) {
                            l.ToIso1101(l.InclinationDirectionYaw);
                        }
                    }
                    break;
                //align lines absolute
                case enmAssessmentMethod.Absolute:
                    foreach (CLine l in lstLines) {
                        // Absolute alignment passes null as the first argument and this figure's
                        // angleType. Unlike the other cases, it has no yaw pass.
                        l.ToAbsolute(null, this.angleType);
                    }
                    break;
            }
            //correct height
            foreach (CLine l in lstLines) {
                // LiftLine runs after whichever alignment was chosen, so the height correction
                // always works on the aligned values.
                l.LiftLine();
            }
        }

        #endregion

        #region Interface figure / general

        /// <summary>
        /// Builds a transfer object from the figure's step grid and its lines. Each CLine converts
        /// itself through ToInterfaceLine, and this method only sorts the results by direction.
        /// </summary>
        public CInterfaceFigure ToInterfaceFigure() {
            try {
                // The trace start is paired with TraceEndMethod in the finally block, so the end
                // is logged even when a line conversion throws.
                CTrace.TraceStartMethod();
                // Step counts are passed as count plus one. For example, shtStepCountY = 4 and
                // shtStepCountX = 10 give 5 and 11. The counts and distances are given Y before X,
                // while the densities are given X before Y.
                CInterfaceFigure ifFrame = new CInterfaceFigure(this.shtStepCountY + 1, this.shtStepCountX + 1, this.dblStepDistanceY, this.dblStepDistanceX, this.bytStepDensityX, this.bytStepDensityY);
                //lines
                List<CLine> lstLongitudinalLinesX = lstLines.FindAll(l => l.Direction == enmDirection.Longitudinal);
                // Only lines whose Direction is Longitudinal land here. Lines with any other
                // direction than the two filtered values are left out of the interface figure.
                foreach (CLine l in lstLongitudinalLinesX) {
                    CInterfaceLine ifLine = l.ToInterfaceLine();
                    ifFrame.LongitudinalLines.Add(ifLine);
                }
                //lines
                List<CLine> lstLongitudinalLinesY = lstLines.FindAll(l => l.Direction == enmDirection.Transversal);
                // Despite its name, this list holds the Transversal lines found just above, and
                // they go to TransversalLines.
                foreach (CLine l in lstLongitudinalLinesY) {
                    CInterfaceLine ifLine = l.ToInterfaceLine();
                    ifFrame.TransversalLines.Add(ifLine);
                }
                // The frame is returned before the finally block runs, so the trace end follows a
                // successful build as well as a failed one.
                return ifFrame;
            }
            finally {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region write xml

        /// <summary>
        /// Top-level figures use the element name measurement_figure. Child figures go through the
        /// overload below with child_figure.
        /// </summary>
        public override void WriteXml(XmlWriter xw) {
            this.WriteXml(xw,"measurement_figure");
        }

        /// <summary>
        /// Writes one complete element: attributes, scalar child elements, then four wrapper
        /// elements for nested objects. The element name is the only part the caller chooses.
        /// </summary>
        public override void WriteXml(XmlWriter xw, string strStartElementName) {
            // The image is converted before any XML is written. If ImageToByteArray throws,
            // nothing of this figure has been written yet.
            byte[] flImage;
            if (imgLayoutImage == null) {
                // With no layout image, the empty array encodes to an empty Base64 string, so
                // layout_image is still written but has no content.
                flImage = new byte[0];
            }
            else {
                flImage = this.ImageToByteArray(this.imgLayoutImage);
            }

            // Attributes have to follow the start element directly, before any child element.
            // XmlWriter rejects WriteAttributeString once element content has been written.
            xw.WriteStartElement(strStartElementName);
            xw.WriteAttributeString("id", this.ID.ToString());
            // id_measurement is left out entirely when the figure has no measurement ID, rather
            // than written empty.
            if (this.MeasurementID.HasValue) {
                xw.WriteAttributeString("id_measurement", this.MeasurementID.ToString());
            }
            xw.WriteElementString("id_figure_template_group", this.FigureTemplateGroupID.ToString());
            // Enum fields are cast to short or byte before XmlConvert, so the numeric code is
            // stored, not the enum name.
            xw.WriteElementString("base_figure_id", XmlConvert.ToString((short)this.baseFigure));
            xw.WriteElementString("figure_number", this.FigureNumber.ToString());
            xw.WriteElementString("figure_name", this.FigureName);
            xw.WriteElementString("figure_template_name", this.FigureTemplateName);
            xw.WriteElementString("description", this.Description);
            xw.WriteElementString("figure_type", XmlConvert.ToString((short)this.figureType));
            xw.WriteElementString("repeating_figures_count", XmlConvert.ToString(this.RepeatingFiguresCount));

            //location of object (origin in 3D)
            this.ObjectLocation.WriteXml(xw,"location");
            //size of object in 3 dimensions
            this.ObjectSize.WriteXml(xw,"object_size");

            //guideway properties
            xw.WriteElementString("guideway_type", XmlConvert.ToString((short)this.GuideWayType));

            //measurement properties
            xw.WriteElementString("way_of_measurement", XmlConvert.ToString((short)this.wayOfMeasurement));
            xw.WriteElementString("measure_yaw", XmlConvert.ToString(this.blnMeasureYaw));
            xw.WriteElementString("measurement_base_type", XmlConvert.ToString((byte)this.measurementBaseType));
            // A missing measurement base is written as 0. When a base exists, ID.Value throws
            // InvalidOperationException if its nullable ID has no value.
            xw.WriteElementString("id_measurement_base_x", XmlConvert.ToString(this.MeasurementBases.MeasurementBaseX == null ? 0 : this.MeasurementBases.MeasurementBaseX.ID.Value));
            xw.WriteElementString("id_measurement_base_y", XmlConvert.ToString(this.MeasurementBases.MeasurementBaseY == null ? 0 : this.MeasurementBases.MeasurementBaseY.ID.Value));
            xw.WriteElementString("id_measurement_base_d", XmlConvert.ToString(this.MeasurementBases.MeasurementBaseD == null ? 0 : this.MeasurementBases.MeasurementBaseD.ID.Value));
            xw.WriteElementString("jig_type", XmlConvert.ToString((short)this.JigType));
            xw.WriteElementString("axis_measurement_mode", XmlConvert.ToString((short)this.AxisMeasurementMode));
            xw.WriteElementString("coordinate_plain", XmlConvert.ToString((short)this.CoordinatePlain));
            xw.WriteElementString("reference_line_position", XmlConvert.ToString((short)this.ReferenceLinePosition));
            xw.WriteElementString("measurement_direction", XmlConvert.ToString((short)this.MeasurementDirection));
            xw.WriteElementString("inclination_direction", XmlConvert.ToString((short)this.InclinationDirection));
            xw.WriteElementString("inclination_direction_z", XmlConvert.ToString((short)this.InclinationDirectionZ));
            xw.WriteElementString("rotation_angle_fixed", XmlConvert.ToString((short)this.RotationAngleFixed));
            xw.WriteElementString("radius", XmlConvert.ToString(this.dblRadius));
            // Each axis writes count, reference count, distance, reference distance and density in
            // the same order. The Z axis follows the same pattern, and diagonal has only count and
            // distance.
            xw.WriteElementString("step_count_x", XmlConvert.ToString(this.StepCountX));
            xw.WriteElementString("step_count_x_ref", XmlConvert.ToString(this.StepCountXREF));
            xw.WriteElementString("step_distance_x", XmlConvert.ToString(this.StepDistanceX));
            xw.WriteElementString("step_distance_x_ref", XmlConvert.ToString(this.StepDistanceXREF));
            xw.WriteElementString("step_density_x", XmlConvert.ToString(this.StepDensityX));
            xw.WriteElementString("step_count_y", XmlConvert.ToString(this.StepCountY));
            xw.WriteElementString("step_count_y_ref", XmlConvert.ToString(this.StepCountYREF));
            xw.WriteElementString("step_distance_y", XmlConvert.ToString(this.StepDistanceY));
            xw.WriteElementString("step_distance_y_ref", XmlConvert.ToString(this.StepDistanceYREF));
            xw.WriteElementString("step_density_y", XmlConvert.ToString(this.StepDensityY));
            xw.WriteElementString("step_count_z", XmlConvert.ToString(this.StepCountZ));
            xw.WriteElementString("step_count_z_ref", XmlConvert.ToString(this.StepCountZREF));
            xw.WriteElementString("step_distance_z", XmlConvert.ToString(this.StepDistanceZ));
            xw.WriteElementString("step_distance_z_ref", XmlConvert.ToString(this.StepDistanceZREF));
            xw.WriteElementString("step_density_z", XmlConvert.ToString(this.StepDensityZ));
            xw.WriteElementString("step_count_diagonal", XmlConvert.ToString(this.StepCountDiagonal));
            xw.WriteElementString("step_distance_diagonal", XmlConvert.ToString(this.StepDistanceDiagonal));
            xw.WriteElementString("rotation_angle", XmlConvert.ToString(this.dblRotationAngle));
            xw.WriteElementString("number_of_rotations", XmlConvert.ToString(this.NumberOfRotations));
            xw.WriteElementString("rotation_direction", XmlConvert.ToString((short)this.rotationDirection));
            xw.WriteElementString("start_position", XmlConvert.ToString(this.shtStartPosition));
            xw.WriteElementString("tolerance", XmlConvert.ToString(this.dblTolerance));
            xw.WriteElementString("can_draw_sine_fit", XmlConvert.ToString(this.blnCanDrawSineFit));
            //figure margin
            this.margin.WriteXml(xw);
            xw.WriteElementString("measure_longitudinal_line", XmlConvert.ToString(this.blnMeasureLongitudinalLine));
            xw.WriteElementString("measure_twist", XmlConvert.ToString(this.blnMeasureTwist));
            xw.WriteElementString("show_grid_proposal", this.strShowGridProposal);
            xw.WriteElementString("use_bessel_points", XmlConvert.ToString(this.blnUseBesselPoints));
            xw.WriteElementString("connect_points", XmlConvert.ToString(this.blnConnectPoints));
            xw.WriteElementString("measure_subfigures_first", XmlConvert.ToString(this.blnMeasureSubfiguresFirst));
            xw.WriteElementString("is_connection_figure", XmlConvert.ToString(this.blnIsConnectionFigure));
            xw.WriteElementString("distance_centered_between_support_points", XmlConvert.ToString(this.dblDistanceCenteredBetweenSupportPoints));
            xw.WriteElementString("object_length", XmlConvert.ToString(this.dblObjectLength));
            xw.WriteElementString("object_width", XmlConvert.ToString(this.dblObjectWidth));
            xw.WriteElementString("object_height", XmlConvert.ToString(this.dblObjectHeight));
            xw.WriteElementString("change_of_location", XmlConvert.ToString((byte)this.ChangeOfLocation));
            //for twist
            xw.WriteElementString("twist_symmetrie", XmlConvert.ToString((byte)this.twistSymmetry));
            xw.WriteElementString("twist_symmetrie_radial", XmlConvert.ToString((byte)this.twistSymmetryRadial));
            xw.WriteElementString("is_first_figure", XmlConvert.ToString(this.IsFirstFigure));
            xw.WriteElementString("is_last_figure", XmlConvert.ToString(this.IsLastFigure));
            xw.WriteElementString("is_focused", XmlConvert.ToString(this.IsFocused));
            xw.WriteElementString("is_sub_focused", XmlConvert.ToString(this.IsSubFocused));
            xw.WriteElementString("is_selected", XmlConvert.ToString(this.IsSelected));
            xw.WriteElementString("is_reference_figure", XmlConvert.ToString(this.IsReferenceFigure));
            xw.WriteElementString("is_measuring", XmlConvert.ToString(this.IsMeasuring));
            xw.WriteElementString("is_measured", XmlConvert.ToString(this.IsMeasured));
            xw.WriteElementString("is_absolute", XmlConvert.ToString(this.IsAbsolute));
            xw.WriteElementString("can_disable_steps", XmlConvert.ToString(this.CanDisableSteps));
            // is_visible is written as the constant "true", whatever the figure's visibility is.
            xw.WriteElementString("is_visible", "true");

            xw.WriteElementString("instrument_angular_error", XmlConvert.ToString(this.dblInstrumentAngularError));
            xw.WriteElementString("instrument_paralelism_error", XmlConvert.ToString(this.dblInstrumentParalelismError));
            xw.WriteElementString("standard_deviation", XmlConvert.ToString(this.dblStandardDeviationAngularError));
            xw.WriteElementString("is_standard_deviation_calculated", XmlConvert.ToString(this.blnIsStandardDeviationAngularErrorCalculated));
            xw.WriteElementString("standard_deviation_parallelism", XmlConvert.ToString(this.dblStandardDeviationParallelismError));
            xw.WriteElementString("is_standard_deviation_parallelism_calculated", XmlConvert.ToString(this.blnIsStandardDeviationParallelismErrorCalculated));

            // The five arrays are flattened into semicolon-separated strings that all share the
            // same element order.
            string strStandardDeviationHeightDifference = string.Empty;
            string strIsStandardDeviationHeightDifferenceCalculated = string.Empty;
            string strHeightDifference = string.Empty;
            string strHeightDifferenceWithoutRef = string.Empty;
            string strHeightDifferenceOnlyRef = string.Empty;

            // Traversal is row by row with y as the first index. For example, [0,0] through [0,5]
            // come first, then [1,0], for 36 values in total. Each array must be at least 6×6 in
            // both dimensions, or indexing throws.
            for (int y = 0; y < 6; y++) {
                for (int x = 0; x < 6; x++) {
                    // These values use ToString rather than XmlConvert, so their text follows the
                    // current culture. A decimal written as 0,5 does not clash with the semicolon
                    // separator.
                    strStandardDeviationHeightDifference += this.arrStandardDeviationHeightDifference[y, x].ToString();
                    strIsStandardDeviationHeightDifferenceCalculated += this.arrIsStandardDeviationHeightDifferenceCalculated[y, x].ToString();
                    strHeightDifference += this.arrHeightDifference[y, x].ToString();
                    strHeightDifferenceWithoutRef += this.arrHeightDifferenceWithoutRef[y, x].ToString();
                    strHeightDifferenceOnlyRef += this.arrHeightDifferenceOnlyRef[y, x].ToString();

                    // A separator follows every cell except the last one, [5,5], giving 36 values
                    // and 35 semicolons with no trailing separator.
                    if (y != 5 || x != 5) {
                        strStandardDeviationHeightDifference += ";";
                        strIsStandardDeviationHeightDifferenceCalculated += ";";
                        strHeightDifference += ";";
                        strHeightDifferenceWithoutRef += ";";
                        strHeightDifferenceOnlyRef += ";";
                    }
                }
            }
            // Each flattened string is written in one call, so a reader has to split on semicolons
            // in the same row-major order to rebuild the 6×6 grid.
            xw.WriteElementString("arr_standard_deviation_height_difference", strStandardDeviationHeightDifference);
            xw.WriteElementString("arr_is_standard_deviation_height_difference_calculated", strIsStandardDeviationHeightDifferenceCalculated);
            xw.WriteElementString("arr_height_difference", strHeightDifference);
            xw.WriteElementString("arr_height_difference_without_ref", strHeightDifferenceWithoutRef);
            xw.WriteElementString("arr_height_difference_only_ref", strHeightDifferenceOnlyRef);

            //device parameter
            xw.WriteElementString("has_connection_figure_device", XmlConvert.ToString(this.blnHasConnectionFigureDevice));

            // The seven reference angles stored for the first step are written as separate
            // elements, one per angle component.
            xw.WriteElementString("reference_angle_xz", XmlConvert.ToString(this.ptFirstStepReferenceAngles.XZ));
            xw.WriteElementString("reference_angle_xy", XmlConvert.ToString(this.ptFirstStepReferenceAngles.XY));
            xw.WriteElementString("reference_angle_yz", XmlConvert.ToString(this.ptFirstStepReferenceAngles.YZ));
            xw.WriteElementString("reference_angle_yx", XmlConvert.ToString(this.ptFirstStepReferenceAngles.YX));
            xw.WriteElementString("reference_angle_zx", XmlConvert.ToString(this.ptFirstStepReferenceAngles.ZX));
            xw.WriteElementString("reference_angle_zy", XmlConvert.ToString(this.ptFirstStepReferenceAngles.ZY));
            xw.WriteElementString("reference_angle_dz", XmlConvert.ToString(this.ptFirstStepReferenceAngles.DZ));

            // Scale positions for display and for assessment are stored as byte codes, each paired
            // with a per-figure flag below.
            xw.WriteElementString("scala_x_pos", XmlConvert.ToString((byte)this.scalaXPosition));
            xw.WriteElementString("scala_y_pos", XmlConvert.ToString((byte)this.scalaYPosition));
            xw.WriteElementString("scala_z_pos", XmlConvert.ToString((byte)this.scalaZPosition));
            xw.WriteElementString("ass_scala_x_pos", XmlConvert.ToString((byte)this.assessmentScalaXPosition));
            xw.WriteElementString("ass_scala_y_pos", XmlConvert.ToString((byte)this.assessmentScalaYPosition));
            xw.WriteElementString("ass_scala_z_pos", XmlConvert.ToString((byte)this.assessmentScalaZPosition));
            xw.WriteElementString("has_main_scala_per_figure", XmlConvert.ToString(this.blnHasMainScalaPerFigure));
            xw.WriteElementString("has_ass_scala_per_figure", XmlConvert.ToString(this.blnHasAssessmentScalaPerFigure));
            xw.WriteElementString("is_frame_device_needed", XmlConvert.ToString(this.blnIsFrameDeviceNeeded));
            xw.WriteElementString("is_auto_arranging", XmlConvert.ToString(this.blnIsAutoArranging));
            xw.WriteElementString("draw_point_values", XmlConvert.ToString(this.blnDrawPointValues));

            xw.WriteElementString("version_key", XmlConvert.ToString(this.VersionKey));

            // Local mode converts the timestamps to local time and writes them with the local UTC
            // offset.
            xw.WriteElementString("date_time_begin", XmlConvert.ToString(this.dtDateTimeBegin, XmlDateTimeSerializationMode.Local));
            xw.WriteElementString("date_time_end", XmlConvert.ToString(this.dtDateTimeEnd, XmlDateTimeSerializationMode.Local));
            // The image bytes are embedded inline as Base64 text inside the figure element.
            xw.WriteElementString("layout_image", Convert.ToBase64String(flImage));

            // Nested collections come after all scalar elements. Each line writes its own element
            // inside figure_lines.
            xw.WriteStartElement("figure_lines");
            foreach (CLine l in this.Lines) {
                l.WriteXml(xw);
            }
            xw.WriteEndElement(); //end figure_lines

            //write child figures
            xw.WriteStartElement("child_figures");
            // Recursion writes each child figure with all of its own lines, children, assessments
            // and devices, so the XML depth matches the figure tree.
            foreach (CFigure f in this.ChildFigures) {
                f.WriteXml(xw, "child_figure");
            }
            // The child_figures wrapper is closed even when there are no children, so an empty
            // element is still written.
            xw.WriteEndElement();

            xw.WriteStartElement("figure_assessments");
            // Assessments are read from the lstAssessments field directly and each is written as
            // figure_assessment.
            foreach (CAssessment a in this.lstAssessments) {
                a.WriteXml(xw, "figure_assessment");
            }
            xw.WriteEndElement(); //end figure_assessments

            xw.WriteStartElement("measurement_devices");
            // Each device attached to the figure writes itself under the element name
            // measurement_device.
            foreach (CFigureDevice fd in this.lstFigureDevices) {
                fd.WriteXml(xw, "measurement_device");
            }
            xw.WriteEndElement(); //end measurement_devices

            // This closes the element opened with strStartElementName. Every start call above has
            // a matching end, so the writer's nesting stays balanced for the caller.
            xw.WriteEndElement(); //end figure
        }
        #endregion
    }
}
