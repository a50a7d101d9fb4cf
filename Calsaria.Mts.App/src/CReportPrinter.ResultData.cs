/*
 * Fills report DataTables from a measurement's figures: display settings, assessment results, the
 * devices used, and per-point measured values. Each loader walks the figures (and their child
 * figures at the depth each loader chooses) and appends rows. Column names must match the tables
 * the caller passes in. Images are stored as byte arrays through ImageToByteArray. Lengths are
 * formatted through the instance fields assessmentUnit and assessmentUnitFormat. Angles are
 * formatted either through the static CMeasurement.AngleUnit or, for measured values, through the
 * instance angleUnit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Calsaria.Mts.App.Properties;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;

namespace Calsaria.Mts.App
{
    partial class CReportPrinter : CMts
    {
        #region private members
        /// <summary>
        /// Maps an assessment method to its display text; ISO1101 is returned as a fixed,
        /// untranslated literal, and any method not listed yields an empty string.
        /// </summary>
        private string GetAssessmentMethodName(enmAssessmentMethod assessmentMethod)
        {
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.AbsolutCalculation:
                    return Translation.txt_absolut;
                case enmAssessmentMethod.EndPoints:
                    return Translation.txt_end_points;
                case enmAssessmentMethod.ISO1101:
                    return "ISO1101";
                case enmAssessmentMethod.LinearRegression:
                    return Translation.txt_linear_regression;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the parenthesised, translated mode suffix shown next to a method name, e.g.
        /// Surface gives "(" + txt_surface + ")". None and any mode not listed give an empty
        /// string.
        /// </summary>
        private string GetAssessmentModeString(enmAssessmentMethod assessmentMethod, enmAssessmentMode assessmentMode)
        {
            // An absolute calculation never shows a mode, whatever assessmentMode holds.
            if (assessmentMethod == enmAssessmentMethod.AbsolutCalculation)
                return "";

            switch (assessmentMode)
            {
                case enmAssessmentMode.Line:
                    return "(" + Translation.txt_line + ")";
                case enmAssessmentMode.Surface:
                    return "(" + Translation.txt_surface + ")";
                case enmAssessmentMode.Twist:
                    return "(" + Translation.txt_twist + ")";
                case enmAssessmentMode.None:
                    return "";
            }

            return "";
        }

        /// <summary>
        /// Visits only the top-level figures; the per-figure overload recurses into children
        /// itself.
        /// </summary>
        private void LoadMeasurementSettingsData(DataTable dtMeasurementSettings, CMeasurement objMeasurement)
        {

            foreach (CFigure fig in objMeasurement.Figures)
            {
                LoadMeasurementSettingsData(fig, dtMeasurementSettings);
            }
        }

        /// <summary>
        /// Adds one row per result display property of the figure, then recurses, so rows come out
        /// depth-first with each parent before its descendants. Every row carries its own figure's
        /// name.
        /// </summary>
        private void LoadMeasurementSettingsData(CFigure fig, DataTable dtMeasurementSettings)
        {
            List<CFigureResultDisplayProps> displayProps = fig.ResultDisplayProps;
            foreach (CFigureResultDisplayProps displayProp in displayProps)
            {

                DataRow dr2 = dtMeasurementSettings.NewRow();
                dr2["figure_name"] = fig.FigureName;
                dr2["setting_image"] = ImageToByteArray(displayProp.PropertyImage);
                dr2["setting_label"] = displayProp.PropertyName;
                dr2["setting_value"] = displayProp.PropertyValue;

                dtMeasurementSettings.Rows.Add(dr2);
            }

            // Recursion has no depth limit, so the figure's whole child tree is covered.
            foreach (CFigure childFigure in fig.ChildFigures)
                LoadMeasurementSettingsData(childFigure, dtMeasurementSettings);

        }

        /// <summary>
        /// For each top-level figure, the rows of its direct children are added before the figure's
        /// own rows. The per-figure overload does not recurse, so only these two levels are read.
        /// </summary>
        private void LoadMeasurementResultsData(DataTable dtMeasurementResults, CMeasurement objMeasurement)
        {
            foreach (CFigure fig in objMeasurement.Figures)
            {
                foreach (CFigure childFigure in fig.ChildFigures)
                    LoadMeasurementResultsData(dtMeasurementResults, childFigure);

                LoadMeasurementResultsData(dtMeasurementResults, fig);
            }
        }

        /// <summary>
        /// For every assessment, adds one row per non-NaN value. After those value rows, it may add
        /// wobble rows for the same assessment, so a figure with several assessments repeats those
        /// wobble rows once per assessment.
        /// </summary>
        private void LoadMeasurementResultsData(DataTable dtMeasurementResults, CFigure fig)
        {
            foreach (CAssessment assessment in fig.Assessments)
            {
                foreach (CAssessmentValue assessmentValue in assessment.AssessmentValues)
                {
                    // A NaN value produces no row at all.
                    if (Double.IsNaN(assessmentValue.AssessmentValue))
                        continue;

                    // Direction markers are removed before the comparison, so a value named with
                    // either marker still matches the plain translated text and gets an axis
                    // suffix.
                    var strValueName = assessmentValue.AssessmentName.Replace("(L1 -> L2)", "").Replace("(L2 -> L1)", "");
                    if (strValueName == Translation.txt_vertical_deflection || strValueName == Translation.txt_inclination)
                    {
                        // Abs() folds the sign of the direction, so negative and positive X both
                        // give " X"; directions other than X and Y get no suffix.
                        if (assessment.MeasurementDirection.Abs() == enmMeasurementDirection.X)
                            strValueName += " X";
                        else if (assessment.MeasurementDirection.Abs() == enmMeasurementDirection.Y)
                            strValueName += " Y";
                    }

                    DataRow dr = dtMeasurementResults.NewRow();
                    dr["is_header"] = false;
                    dr["figure_id"] = fig.ID.ToString();
                    dr["figure_name"] = fig.FigureName;
                    // Only crownland figures use the per-value image, and only when one is set;
                    // otherwise the assessment's image is used.
                    dr["result_image"] = ImageToByteArray(fig.BaseFigure == enmBaseFigures.LeantechCrownland && assessmentValue.AssessmentImage != null ? assessmentValue.AssessmentImage : assessment.Image);
                    dr["result_image_1"] = ImageToByteArray(assessmentValue.AlignmentMethodImage);
                    // After translation, the generic words (straightness, flatness, etc.) are
                    // removed by plain substring replacement, leaving only the qualifying part of
                    // the label.
                    dr["result_label"] = CMts.TranslateScriptedValue(Translation.ResourceManager, strValueName).Replace(Translation.txt_straightness, "").Replace(Translation.txt_flatness, "").Replace(Translation.txt_parallelism, "").Replace(Translation.txt_deviation, "").Replace(Translation.txt_step, "").Replace(Translation.txt_coplanarity, "");
                    // Values are stored in metres and converted to the report's length unit. For
                    // example, if assessmentUnit is micrometres, 0.000012 becomes 12, formatted
                    // with assessmentUnitFormat and followed by the unit postfix.
                    var result = assessmentUnit.FromMeters(assessmentValue.AssessmentValue).ToString(assessmentUnitFormat.FormatString) + " " + assessmentUnit.GetPostfix();
                    // Transformation-mode results are not lengths; the text of the value's Tag
                    // replaces the formatted number.
                    if ( assessment.AssessmentType == enmAssessmentType.TCP_TransformationMode)
                    {
                        result = ((CDatabase)assessmentValue).Tag.ToString();
                    }
                    dr["result_value"] = result;
                    // For angle-type assessments, the length text is overwritten with an angle in
                    // CMeasurement.AngleUnit. TCP transformation mode is not in this list, so its
                    // Tag text is kept.
                    if (assessment.AssessmentType == enmAssessmentType.FigureDeviation ||
                        assessment.AssessmentType == enmAssessmentType.FigureInclination ||
                        assessment.AssessmentType == enmAssessmentType.AngleDeviation ||
                        assessment.AssessmentType == enmAssessmentType.FigureAngle ||
                        assessment.AssessmentType == enmAssessmentType.Circularity)
                        dr["result_value"] = CMeasurement.AngleUnit.ConvertTo(Convert.ToDouble(assessmentValue.AssessmentValue)).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix();
                    dtMeasurementResults.Rows.Add(dr);
                }


                // Wobble rows appear for wobble-detail views or round figures. For a round figure
                // in another view mode, the label below can switch to "deviation center".
                if (fig.ViewMode3D == enmViewMode3D.WobbleDetail3D || fig.FigureType == enmFigureType.LeantechRound)
                {
                    DataRow dr = dtMeasurementResults.NewRow();
                    dr["is_header"] = false;
                    dr["figure_id"] = fig.ID.ToString();
                    dr["figure_name"] = fig.FigureName;
                    dr["result_image"] = ImageToByteArray(Resources.img_maximum_deviation);
                    // The deviation-center label can only appear through the LeantechRound branch,
                    // because WobbleDeviationCenter3D fails the WobbleDetail3D test.
                    dr["result_label"] = CMts.TranslateScriptedValue(Translation.ResourceManager, fig.ViewMode3D == enmViewMode3D.WobbleDeviationCenter3D ? Translation.txt_deviation + " " + Translation.txt_center : Translation.txt_wobble);
                    dr["result_value"] = CMeasurement.AngleUnit.ConvertTo(Convert.ToDouble(fig.MaxWobble)).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix();
                    dtMeasurementResults.Rows.Add(dr);

                    // The sine offset row is added only when a sine fit can be drawn and the view
                    // is not deviation-center.
                    if (fig.ViewMode3D != enmViewMode3D.WobbleDeviationCenter3D && fig.CanDrawSineFit == true)
                    {
                        dr = dtMeasurementResults.NewRow();
                        dr["is_header"] = false;
                        dr["figure_id"] = fig.ID.ToString();
                        dr["figure_name"] = fig.FigureName;
                        dr["result_image"] = ImageToByteArray(Resources.img_average);
                        dr["result_label"] = CMts.TranslateScriptedValue(Translation.ResourceManager, Translation.txt_sine_offset);
                        dr["result_value"] = CMeasurement.AngleUnit.ConvertTo(Convert.ToDouble(fig.SineOffset)).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix();
                        dtMeasurementResults.Rows.Add(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Appends device rows per figure in a fixed order: X, its F1/F2 surface devices, their
        /// reference devices, then Y, Z and yaw. Measurement devices carry the figure's
        /// absolute/relative flag; reference devices pass null, which leaves abs_rel empty.
        /// </summary>
        private void LoadMeasurementDevices(DataTable dtMeasurementDevices, CMeasurement objMeasurement)
        {


            foreach (CFigure fig in objMeasurement.Figures)
            {
                if (fig.MeasurementDeviceX != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.MeasurementDeviceX, enmMeasurementDirection.X, true, fig.IsAbsolute, string.Empty);

                if (fig.MeasurementDeviceX_F1 != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.MeasurementDeviceX_F1, enmMeasurementDirection.X, true, fig.IsAbsolute, "F1");

                if (fig.MeasurementDeviceX_F2 != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.MeasurementDeviceX_F2, enmMeasurementDirection.X, true, fig.IsAbsolute, "F2");

                if (fig.ReferenceDeviceX != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.ReferenceDeviceX, enmMeasurementDirection.X, false, null, string.Empty);

                if (fig.ReferenceDeviceX_F1 != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.ReferenceDeviceX_F1, enmMeasurementDirection.X, false, null, "F1");

                if (fig.ReferenceDeviceX_F2 != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.ReferenceDeviceX_F2, enmMeasurementDirection.X, false, null, "F2");

                if (fig.MeasurementDeviceY != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.MeasurementDeviceY, enmMeasurementDirection.Y, true, fig.IsAbsolute, string.Empty);

                if (fig.ReferenceDeviceY != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.ReferenceDeviceY, enmMeasurementDirection.Y, false, null, string.Empty);

                if (fig.MeasurementDeviceZ != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.MeasurementDeviceZ, enmMeasurementDirection.Z, true, fig.IsAbsolute, string.Empty);

                if (fig.ReferenceDeviceZ != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.ReferenceDeviceZ, enmMeasurementDirection.Z, false, null, string.Empty);

                // The yaw device is passed with the Roll direction. Its X/Y/Z label comes from the
                // IsX/IsY checks in AddMeasurementDeviceToTable.
                if (fig.MeasurementDeviceYaw != null)
                    AddMeasurementDeviceToTable(dtMeasurementDevices, fig.MeasurementDeviceYaw, enmMeasurementDirection.Roll, true, fig.IsAbsolute, string.Empty);
            }
        }

        

        /// <summary>
        /// Lays out the measured heights of up to four lines side by side. The columns carry
        /// suffixes _1 to _4, one per line slot, and each row holds one point of each line. Figures
        /// built only from shaped bases or assessments produce no rows.
        /// </summary>
        private void LoadMeasurementValues(DataTable dtMeasurementValues, CFigure fig)
        {
            if (fig.BaseFigure == enmBaseFigures.LeantechCube
                || fig.BaseFigure == enmBaseFigures.LeantechPrism
                || fig.BaseFigure == enmBaseFigures.LeantechPyramid
                || fig.BaseFigure == enmBaseFigures.LeantechRound
                || fig.BaseFigure == enmBaseFigures.AssessmentOnly)
                return;

            // iLineCounter is the column slot (1–4) for the current line; iLineCounter2 is the
            // running line number shown in the header within the current direction.
            int iLineCounter = 1;
            int iLineCounter2 = 1;
            // Lines are grouped by unsigned direction, starting from the first line's direction;
            // both counters restart whenever the direction changes.
            enmMeasurementDirection measurementDirection = fig.FirstLine.MeasurementDirection.Abs();
            // Assessment-only lines and hidden lines are left out, so they take no slot and no
            // header number.
            List<CLine> lines = fig.Lines.FindAll(l => l.LineType != enmLineType.AssessmentOnly && l.IsVisible);
            foreach (CLine line in lines)
            {
               if (measurementDirection != line.MeasurementDirection.Abs())
                {
                    iLineCounter = 1;
                    iLineCounter2 = 1;
                    measurementDirection = line.MeasurementDirection.Abs();
                }
               

                List<CPoint3DEx> pts = line.GetPoints(true);
                // Points are ordered by their number in the line, so rows are created in point
                // order.
                pts = pts.OrderBy(pt => pt.PointNumberInLine).ToList();


                List<enmMeasurementDirection> inclinationDirections;
                // For round figures and wobble views, the points are replaced by each step's
                // second point, with that point's height set to the step's height.
                if (fig.FigureType == enmFigureType.LeantechRound || fig.ViewMode3D == enmViewMode3D.WobbleDetail3D)
                {
                    pts.Clear();
                    foreach (CStep stp in line.Steps)
                    {
                        CStep step = (CStep)stp.Clone();
                        step.Point2.Height = step.Height;
                        pts.Add(step.Point2);
                    }
                }

               
               
                inclinationDirections = line.InclinationDirections;
                foreach (CPoint3DEx pt in pts)
                {
                    foreach (enmMeasurementDirection direction in inclinationDirections)
                    {
                        DataRow[] dr = dtMeasurementValues.Select("figure_number=" + fig.FigureNumber.ToString() +
                                                                  " AND line_number_1 =" +
                                                                  (line.LineNumber - iLineCounter + 1).ToString() + 
                                                                  " AND step_number_in_line_1 =" + pt.ParentStep.StepNumberInLine.ToString() +
                                                                  " AND measurement_direction_1=" + ((int) line.MeasurementDirection.Abs()).ToString() +
                                                                  "AND point_number_in_line_1=" + pt.PointNumberInLine.ToString());
                        // Reuses the matching row, or starts a detached new row when none exists
                        // yet.
                        DataRow dr2 = dr.Length == 0 ? dtMeasurementValues.NewRow() : dr[0];


                        // Takes the height component that matches the inclination direction;
                        // anything that is neither X nor Y reads Z.
                        double height = direction.IsX()? pt.Height.X: direction.IsY()? pt.Height.Y: pt.Height.Z;
                        

                        // The header is the translated line direction plus the running number,
                        // e.g. the third transversal line of a group gives txt_transversal + " 3".
                        // Pitch and roll lines use a fixed header instead.
                        string strHeader = (line.MeasurementDirection.IsX() ? Translation.txt_longitudinal : line.MeasurementDirection.IsY() ? Translation.txt_transversal : line.MeasurementDirection.IsD() ? Translation.txt_diagonal : line.MeasurementDirection.IsC() ? "Circular" : Translation.txt_vertical) + " " + iLineCounter2.ToString();
                        if (line.LineType == enmLineType.Pitch) strHeader = Translation.txt_pitch;
                        else if (line.LineType == enmLineType.Roll) strHeader = Translation.txt_roll;


                        // For these figures with two inclination directions, both readings of a
                        // point share a row: the Z reading goes to slot 1, and the Y reading goes
                        // to slot 2 under a yaw or "Optical" header. Round and wobble figures
                        // always write to slot 1.
                        if ((fig.BaseFigure == enmBaseFigures.LeantechCrownland || fig.BaseFigure == enmBaseFigures.LeantechOctahedron || fig.BaseFigure == enmBaseFigures.LeantechFiveAxis) && inclinationDirections.Count == 2)
                        {
                            if (direction.Abs() == enmMeasurementDirection.Z)
                            {
                                iLineCounter = 1;

                            }
                            else if (direction.Abs() == enmMeasurementDirection.Y)
                            {
                                strHeader = fig.BaseFigure == enmBaseFigures.LeantechFiveAxis ? Translation.txt_yaw : "Optical";
                                iLineCounter = 2;
                            }
                        }
                        else if(fig.FigureType == enmFigureType.LeantechRound || fig.ViewMode3D == enmViewMode3D.WobbleDetail3D)
                            iLineCounter = 1;

                        dr2["measurement_values_header"] = Translation.txt_value;
                        dr2["id_figure"] = fig.ID ?? 0;
                        dr2["figure_number"] = fig.FigureNumber;
                        dr2["figure_name"] = fig.FigureName;
                        dr2["is_absolute"] = fig.IsAbsolute;
                        dr2["line_number_" + iLineCounter.ToString()] = line.LineNumber;
                        dr2["line_header_" + iLineCounter.ToString()] = strHeader;
                        dr2["line_type_" + iLineCounter.ToString()] = line.LineType;
                        dr2["measurement_direction_" + iLineCounter.ToString()] = line.MeasurementDirection.Abs();
                        dr2["step_number_in_line_" + iLineCounter.ToString()] = pt.ParentStep.StepNumberInLine;
                        dr2["point_number_in_line_" + iLineCounter.ToString()] = pt.PointNumberInLine;
                        dr2["inclination_direction_" + iLineCounter.ToString()] = direction;
                        // Five-axis, round and wobble heights are angles in the instance angle
                        // unit. Negative heights of partial figures are shown as "n.d.". Every
                        // other height is a length converted from metres.
                        if (fig.BaseFigure == enmBaseFigures.LeantechFiveAxis || fig.FigureType == enmFigureType.LeantechRound || fig.ViewMode3D == enmViewMode3D.WobbleDetail3D)
                            dr2["height_" + iLineCounter.ToString()] = angleUnit.ConvertTo(height).ToString(angleUnitFormat.FormatString) + " " + angleUnit.GetPostfix();
                        else if (fig.IsPartial && height < 0)
                            dr2["height_" + iLineCounter.ToString()] = "n.d.";
                        else
                            dr2["height_" + iLineCounter.ToString()] = assessmentUnit.FromMeters(height).ToString(assessmentUnitFormat.FormatString) + " " + assessmentUnit.GetPostfix();
                        
                        dr2["tag_" + iLineCounter.ToString()] = pt.ToString();

                        // Rows found by the lookup are already in the table and were updated in
                        // place; only newly created rows are added.
                        if (dr2.RowState == DataRowState.Detached)
                            dtMeasurementValues.Rows.Add(dr2);
                    }

                }

                // After each line, the slot advances and wraps from 4 back to 1. For example, the
                // fifth line of a direction goes to slot 1, finds no row with its own line number,
                // and starts new rows.
                iLineCounter++;
                iLineCounter2++;
                if (iLineCounter == 5)
                    iLineCounter = 1;
            }
        }

        /// <summary>
        /// Appends one device row. The direction label is the surface name plus an axis letter,
        /// e.g. "F1 X"; an empty surface name leaves a leading space. abs_rel is "ABS", "REL", or
        /// empty when blnIsAbsolute is null.
        /// </summary>
        private void AddMeasurementDeviceToTable(DataTable dt, CMeasurementDevice md ,enmMeasurementDirection direction, bool blnIsMeasurementDevice, bool? blnIsAbsolute, string strSurfaceName )
        {
                DataRow dr = dt.NewRow();
                    dr["direction"] = strSurfaceName + " " + (direction.IsX() ? "X" : direction.IsY() ? "Y" : "Z" );
                    dr["serial_number"] = md.SerialNumber;
                    dr["serial_number_with_axis"] = md.SerialNumberWithAxis;
                    dr["is_measurement_device"] = blnIsMeasurementDevice;
                    dr["abs_rel"] = blnIsAbsolute == null ? "" : blnIsAbsolute.Value ? "ABS": "REL" ;
                    dr["device_type"] = md.MeasurementDeviceType;
                    dr["calsaria_device_type"] = md.CalsariaDeviceType;
                    dr["device_image"] = ImageToByteArray(md.DeviceImage);
                    dt.Rows.Add(dr);
        }

        #endregion
    }
}
