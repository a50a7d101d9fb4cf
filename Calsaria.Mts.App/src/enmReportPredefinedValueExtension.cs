/*
 * Maps each enmReportPredefinedValue member to the placeholder text that stands for that value in
 * a report template, using one switch that returns a string literal per case. Most tokens are the
 * member name split at its capital letters, lowercased, joined by underscores and wrapped in "<%"
 * and "%>"; a number of cases depart from that rule and must be read as written. The extension
 * method holds no state and reads nothing but its argument, so calls need no set order and the
 * same member always yields the same text. Members without a case of their own fall through to the
 * default.
 */
namespace Calsaria.Mts.App
{
    /// <summary>
    /// Extension methods that turn enmReportPredefinedValue members into template placeholder text
    /// of the form "&lt;%name%&gt;".
    /// </summary>
    public static class enmReportPredefinedValueExtension
    {

        /// <summary>
        /// Returns scriptExpression.
        /// </summary>
        public static string ScriptExpression(this enmReportPredefinedValue predefinedValue)
        {
            // Each returned string is the exact text a report template must contain for the value
            // to be put in. Changing one string means every existing template using the old text
            // needs the same change, or that field stays unfilled. Keep every string unique,
            // because two members sharing one token could not be told apart in a template.
            switch (predefinedValue)
            {
                // Every case ends in a return, so nothing falls through and the order of cases has
                // no effect on the result; a new case can go anywhere in the switch. C# rejects a
                // duplicate case label at compile time, so one member cannot be mapped twice by
                // mistake. As a worked example of the usual naming rule, AssessmentMethod splits
                // into "Assessment" and "Method", becomes "assessment_method", and is returned as
                // "<%assessment_method%>".
                case enmReportPredefinedValue.AssessmentMethod:
                    return "<%assessment_method%>";
                case enmReportPredefinedValue.CertificateNumber:
                    return "<%certificate_number%>";
                // The token here is "manufacturer", not "company". Templates have to use the token
                // text, so renaming the member must not change the string.
                case enmReportPredefinedValue.Company:
                    return "<%manufacturer%>";
                case enmReportPredefinedValue.Condition:
                    return "<%condition%>";
                case enmReportPredefinedValue.CostCentre:
                    return "<%cost_centre%>";
                case enmReportPredefinedValue.Customer:
                    return "<%customer%>";
                // DateTimeBegin and DateTimeEnd split into three words each, so the tokens are
                // "<%date_time_begin%>" and "<%date_time_end%>". Neither is part of the other,
                // because each one is closed by "%>" straight after its last word.
                case enmReportPredefinedValue.DateTimeBegin:
                    return "<%date_time_begin%>";
                case enmReportPredefinedValue.DateTimeEnd:
                    return "<%date_time_end%>";
                case enmReportPredefinedValue.Description:
                    return "<%description%>";
                case enmReportPredefinedValue.Dimension:
                    return "<%dimension%>";
                // The plain humidity token is closed by "%>" right after "humidity", so
                // "<%humidity%>" does not occur inside "<%humidity_begin%>" or "<%humidity_end%>"
                // further down. A text search for the full token of one member therefore does not
                // hit the token of another member that shares its first words.
                case enmReportPredefinedValue.Humidity:
                    return "<%humidity%>";
                case enmReportPredefinedValue.InstallationSite:
                    return "<%installation_site%>";
                // MachineType, Material and MeasurementDirection follow the usual rule, giving
                // "<%machine_type%>", "<%material%>" and "<%measurement_direction%>".
                case enmReportPredefinedValue.MachineType:
                    return "<%machine_type%>";
                case enmReportPredefinedValue.Material:
                    return "<%material%>";
                case enmReportPredefinedValue.MeasurementDirection:
                    return "<%measurement_direction%>";
                // The token is shortened to "engineer_name" and does not follow the member name.
                // Templates rely on the string as written.
                case enmReportPredefinedValue.MeasurementEngineerName:
                    return "<%engineer_name%>";
                // MeasurementName keeps its full name as "<%measurement_name%>", unlike the
                // engineer name token just above, which drops the "measurement" part.
                case enmReportPredefinedValue.MeasurementName:
                    return "<%measurement_name%>";
                case enmReportPredefinedValue.OrderNumber:
                    return "<%order_number%>";
                // ScatterLimit and SerialNumber follow the usual rule: "<%scatter_limit%>" and
                // "<%serial_number%>".
                case enmReportPredefinedValue.ScatterLimit:
                    return "<%scatter_limit%>";
                case enmReportPredefinedValue.SerialNumber:
                    return "<%serial_number%>";
                // Begin and end temperatures use the short "temp_" prefix. The top and bottom
                // temperatures further down spell out "temperature_", so the two groups cannot be
                // found by one common prefix.
                case enmReportPredefinedValue.TemperatureBegin:
                    return "<%temp_begin%>";
                case enmReportPredefinedValue.TemperatureEnd:
                    return "<%temp_end%>";
                // UsedEquipmentList drops the last word of the member name, so its token is
                // "<%used_equipment%>" and not "<%used_equipment_list%>". A template written from
                // the member name alone would miss this.
                case enmReportPredefinedValue.UsedEquipmentList:
                    return "<%used_equipment%>";
                // The two instrument error tokens follow the usual naming rule. Only angular error
                // has a standard deviation token further down, and that one uses the bare
                // "standard_deviation" name.
                case enmReportPredefinedValue.InstrumentAngularError:
                   return "<%instrument_angular_error%>";
                case enmReportPredefinedValue.InstrumentParallelismError:
                    return "<%instrument_parallelism_error%>";
                // The measurement device tokens cover X, Y, Z, Diagonal and Yaw, while the
                // reference device tokens below cover X, Y, Z and Diagonal only; this switch has
                // no reference device yaw token. The F1 and F2 forms further down exist for the X
                // axis only.
                case enmReportPredefinedValue.MeasurementDeviceX:
                    return "<%measurement_device_x%>";
                case enmReportPredefinedValue.MeasurementDeviceY:
                    return "<%measurement_device_y%>";
                case enmReportPredefinedValue.MeasurementDeviceZ:
                    return "<%measurement_device_z%>";
                case enmReportPredefinedValue.MeasurementDeviceDiagonal:
                    return "<%measurement_device_diagonal%>";
                case enmReportPredefinedValue.MeasurementDeviceYaw:
                    return "<%measurement_device_yaw%>";
                case enmReportPredefinedValue.ReferenceDeviceX:
                    return "<%reference_device_x%>";
                case enmReportPredefinedValue.ReferenceDeviceY:
                    return "<%reference_device_y%>";
                case enmReportPredefinedValue.ReferenceDeviceZ:
                   return "<%reference_device_z%>";
                case enmReportPredefinedValue.ReferenceDeviceDiagonal:
                    return "<%reference_device_diagonal%>";
                case enmReportPredefinedValue.StepCountX:
                    return "<%step_count_x%>";
                // The REF variants add "_ref" after the axis letter. The same pattern is used for
                // step distance and step length, and for the Z axis further down.
                case enmReportPredefinedValue.StepCountXREF:
                    return "<%step_count_x_ref%>";
                case enmReportPredefinedValue.StepCountY:
                    return "<%step_count_y%>";
                case enmReportPredefinedValue.StepCountYREF:
                    return "<%step_count_y_ref%>";
                // The Z axis gets its REF form much further down, next to the Z forms for step
                // distance and step length. Diagonal has no REF form in this switch, for step
                // count, step distance or step length.
                case enmReportPredefinedValue.StepCountZ:
                    return "<%step_count_z%>";
                case enmReportPredefinedValue.StepCountDiagonal:
                    return "<%step_count_diagonal%>";
                case enmReportPredefinedValue.StepDistanceX:
                    return "<%step_distance_x%>";
                case enmReportPredefinedValue.StepDistanceXREF:
                    return "<%step_distance_x_ref%>";
                case enmReportPredefinedValue.StepDistanceY:
                    return "<%step_distance_y%>";
                case enmReportPredefinedValue.StepDistanceYREF:
                    return "<%step_distance_y_ref%>";
                case enmReportPredefinedValue.StepDistanceZ:
                    return "<%step_distance_z%>";
                case enmReportPredefinedValue.StepDistanceDiagonal:
                    return "<%step_distance_diagonal%>";
                // Step density has X, Y and Z tokens only, with no diagonal and no REF forms,
                // unlike step count and step distance above.
                case enmReportPredefinedValue.StepDensityX:
                    return "<%step_density_x%>";
                case enmReportPredefinedValue.StepDensityY:
                    return "<%step_density_y%>";
                case enmReportPredefinedValue.StepDensityZ:
                    return "<%step_density_z%>";
                // CenteredDistanceSupport follows the usual rule and becomes
                // "<%centered_distance_support%>".
                case enmReportPredefinedValue.CenteredDistanceSupport:
                    return "<%centered_distance_support%>";
                // The three object size tokens follow one pattern, "object_" plus length, width or
                // height. ObjectInclination further down does not follow it.
                case enmReportPredefinedValue.ObjectLength:
                    return "<%object_length%>";
                case enmReportPredefinedValue.ObjectWidth:
                    return "<%object_width%>";
                case enmReportPredefinedValue.ObjectHeight:
                    return "<%object_height%>";
                case enmReportPredefinedValue.FigureName:
                    return "<%figure_name%>";
                // "<%software_version%>" is not contained in
                // "<%software_version_current_measurement%>" further down, because in the longer
                // token "version" is followed by "_" and not by "%>".
                case enmReportPredefinedValue.SoftwareVersion:
                    return "<%software_version%>";

                // Straightness tokens: per axis, yaw, and L1 to L10.
                case enmReportPredefinedValue.StraightnessX:
                    return "<%straightness_x%>";
                case enmReportPredefinedValue.StraightnessY:
                    return "<%straightness_y%>";
                case enmReportPredefinedValue.StraightnessZ:
                    return "<%straightness_z%>";
                case enmReportPredefinedValue.StraightnessDiagonal:
                    return "<%straightness_diagonal%>";
                case enmReportPredefinedValue.StraightnessYaw:
                    return "<%straightness_yaw%>";
                // Line numbers are written without leading zeros, so L10 gives
                // "<%straightness_l10%>". The L1 token "<%straightness_l1%>" is not part of it,
                // since "%>" follows the 1 directly, while in the L10 token a 0 comes next.
                case enmReportPredefinedValue.Straightness_L1:
                    return "<%straightness_l1%>";
                case enmReportPredefinedValue.Straightness_L2:
                    return "<%straightness_l2%>";
                case enmReportPredefinedValue.Straightness_L3:
                    return "<%straightness_l3%>";
                case enmReportPredefinedValue.Straightness_L4:
                    return "<%straightness_l4%>";
                case enmReportPredefinedValue.Straightness_L5:
                    return "<%straightness_l5%>";
                case enmReportPredefinedValue.Straightness_L6:
                    return "<%straightness_l6%>";
                case enmReportPredefinedValue.Straightness_L7:
                    return "<%straightness_l7%>";
                case enmReportPredefinedValue.Straightness_L8:
                    return "<%straightness_l8%>";
                case enmReportPredefinedValue.Straightness_L9:
                    return "<%straightness_l9%>";
                case enmReportPredefinedValue.Straightness_L10:
                    return "<%straightness_l10%>";
                // Flatness tokens for the support, the faces, the P areas and the G areas, plus
                // the quality value.
                case enmReportPredefinedValue.Flatness:
                    return "<%flatness%>";
                // The member's single underscore sits between Flatness and FSupport, so "FSupport"
                // stays one lowercased word, "fsupport". Flatness_F1_Support further down has a
                // second underscore and yields "flatness_f1_support". The two spellings are
                // different tokens.
                case enmReportPredefinedValue.Flatness_FSupport:
                    return "<%flatness_fsupport%>";
                case enmReportPredefinedValue.Flatness_F1:
                    return "<%flatness_f1%>";
                case enmReportPredefinedValue.Flatness_F2:
                    return "<%flatness_f2%>";
                // The P areas run from P1 to P4 and the G areas from G1 to G6. The G count of six
                // matches the closing error and correction index groups below.
                case enmReportPredefinedValue.Flatness_P1:
                    return "<%flatness_p1%>";
                case enmReportPredefinedValue.Flatness_P2:
                    return "<%flatness_p2%>";
                case enmReportPredefinedValue.Flatness_P3:
                    return "<%flatness_p3%>";
                case enmReportPredefinedValue.Flatness_P4:
                    return "<%flatness_p4%>";
                case enmReportPredefinedValue.Flatness_G1:
                    return "<%flatness_g1%>";
                case enmReportPredefinedValue.Flatness_G2:
                    return "<%flatness_g2%>";
                case enmReportPredefinedValue.Flatness_G3:
                    return "<%flatness_g3%>";
                case enmReportPredefinedValue.Flatness_G4:
                    return "<%flatness_g4%>";
                case enmReportPredefinedValue.Flatness_G5:
                    return "<%flatness_g5%>";
                case enmReportPredefinedValue.Flatness_G6:
                    return "<%flatness_g6%>";
                case enmReportPredefinedValue.Flatness_Quality:
                    return "<%flatness_quality%>";
                // The numbered coplanarity tokens carry a bare number with no letter, from 1 to
                // 10, while the pairwise forms below carry two G area names. "<%coplanarity_1%>"
                // is not part of "<%coplanarity_10%>", because "%>" comes straight after the 1.
                case enmReportPredefinedValue.Coplanarity:
                    return "<%coplanarity%>";
                case enmReportPredefinedValue.Coplanarity_1:
                    return "<%coplanarity_1%>";
                case enmReportPredefinedValue.Coplanarity_2:
                    return "<%coplanarity_2%>";
                case enmReportPredefinedValue.Coplanarity_3:
                    return "<%coplanarity_3%>";
                case enmReportPredefinedValue.Coplanarity_4:
                    return "<%coplanarity_4%>";
                case enmReportPredefinedValue.Coplanarity_5:
                    return "<%coplanarity_5%>";
                case enmReportPredefinedValue.Coplanarity_6:
                    return "<%coplanarity_6%>";
                case enmReportPredefinedValue.Coplanarity_7:
                    return "<%coplanarity_7%>";
                case enmReportPredefinedValue.Coplanarity_8:
                    return "<%coplanarity_8%>";
                case enmReportPredefinedValue.Coplanarity_9:
                    return "<%coplanarity_9%>";
                case enmReportPredefinedValue.Coplanarity_10:
                    return "<%coplanarity_10%>";
                // Coplanarity between two G areas puts the lower index first, so only one of the
                // two orders exists as a token.
                case enmReportPredefinedValue.Coplanarity_G1_G2:
                    return "<%coplanarity_g1_g2%>";
                // The pairs are listed grouped by the higher index: one pair ending in G2, two
                // ending in G3, three in G4, four in G5 and five in G6. That gives 1 + 2 + 3 + 4 +
                // 5 = 15 cases, which is also the number of unordered pairs among six areas.
                case enmReportPredefinedValue.Coplanarity_G1_G3:
                    return "<%coplanarity_g1_g3%>";
                case enmReportPredefinedValue.Coplanarity_G2_G3:
                    return "<%coplanarity_g2_g3%>";
                case enmReportPredefinedValue.Coplanarity_G1_G4:
                    return "<%coplanarity_g1_g4%>";
                case enmReportPredefinedValue.Coplanarity_G2_G4:
                    return "<%coplanarity_g2_g4%>";
                case enmReportPredefinedValue.Coplanarity_G3_G4:
                    return "<%coplanarity_g3_g4%>";
                case enmReportPredefinedValue.Coplanarity_G1_G5:
                    return "<%coplanarity_g1_g5%>";
                case enmReportPredefinedValue.Coplanarity_G2_G5:
                    return "<%coplanarity_g2_g5%>";
                case enmReportPredefinedValue.Coplanarity_G3_G5:
                    return "<%coplanarity_g3_g5%>";
                case enmReportPredefinedValue.Coplanarity_G4_G5:
                    return "<%coplanarity_g4_g5%>";
                case enmReportPredefinedValue.Coplanarity_G1_G6:
                    return "<%coplanarity_g1_g6%>";
                case enmReportPredefinedValue.Coplanarity_G2_G6:
                    return "<%coplanarity_g2_g6%>";
                case enmReportPredefinedValue.Coplanarity_G3_G6:
                    return "<%coplanarity_g3_g6%>";
                case enmReportPredefinedValue.Coplanarity_G4_G6:
                    return "<%coplanarity_g4_g6%>";
                case enmReportPredefinedValue.Coplanarity_G5_G6:
                    return "<%coplanarity_g5_g6%>";
                // The closing error tokens come in three forms: plain, per G area from G1 to G6,
                // and later per C index (C1, C2) and per axis (X, Y). Each form extends
                // "closing_error" with an underscore suffix, so the plain "<%closing_error%>" is
                // not contained in any of the longer ones.
                case enmReportPredefinedValue.ClosingError:
                    return "<%closing_error%>";
                case enmReportPredefinedValue.ClosingError_G1:
                    return "<%closing_error_g1%>";
                case enmReportPredefinedValue.ClosingError_G2:
                    return "<%closing_error_g2%>";
                case enmReportPredefinedValue.ClosingError_G3:
                    return "<%closing_error_g3%>";
                case enmReportPredefinedValue.ClosingError_G4:
                    return "<%closing_error_g4%>";
                case enmReportPredefinedValue.ClosingError_G5:
                    return "<%closing_error_g5%>";
                case enmReportPredefinedValue.ClosingError_G6:
                    return "<%closing_error_g6%>";
                // Squareness, Pitch, Roll and Yaw are single-word tokens. "<%yaw%>" does not occur
                // inside "<%straightness_yaw%>" or "<%measurement_device_yaw%>", because in those
                // tokens "yaw" is preceded by "_" and not by "<%".
                case enmReportPredefinedValue.Squareness:
                    return "<%squareness%>";
                case enmReportPredefinedValue.Pitch:
                    return "<%pitch%>";
                case enmReportPredefinedValue.Roll:
                    return "<%roll%>";
                case enmReportPredefinedValue.Yaw:
                    return "<%yaw%>";
                // The correction index tokens mirror the closing error tokens above: plain, then
                // G1 to G6, with C1 and C2 forms further down.
                case enmReportPredefinedValue.CorrectionIndex:
                    return "<%correction_index%>";
                case enmReportPredefinedValue.CorrectionIndex_G1:
                    return "<%correction_index_g1%>";
                case enmReportPredefinedValue.CorrectionIndex_G2:
                    return "<%correction_index_g2%>";
                case enmReportPredefinedValue.CorrectionIndex_G3:
                    return "<%correction_index_g3%>";
                case enmReportPredefinedValue.CorrectionIndex_G4:
                    return "<%correction_index_g4%>";
                case enmReportPredefinedValue.CorrectionIndex_G5:
                    return "<%correction_index_g5%>";
                case enmReportPredefinedValue.CorrectionIndex_G6:
                    return "<%correction_index_g6%>";
                // Parallelism pairs name the higher index first, as in f2_f1, l3_l1 and p4_p1, or
                // pair a face with fsupport. This is the opposite of the coplanarity and height
                // difference pairs, which put the lower index first. Every L and P pair here has
                // L1 or P1 as its second member.
                case enmReportPredefinedValue.Parallelism_F2_FSupport:
                    return "<%parallelism_f2_fsupport%>";
                case enmReportPredefinedValue.Parallelism_F1_FSupport:
                    return "<%parallelism_f1_fsupport%>";
                case enmReportPredefinedValue.Parallelism_F2_F1:
                    return "<%parallelism_f2_f1%>";
                case enmReportPredefinedValue.Parallelism_L2_L1:
                    return "<%parallelism_l2_l1%>";
                case enmReportPredefinedValue.Parallelism_L3_L1:
                    return "<%parallelism_l3_l1%>";
                case enmReportPredefinedValue.Parallelism_L4_L1:
                    return "<%parallelism_l4_l1%>";
                case enmReportPredefinedValue.Parallelism_P2_P1:
                    return "<%parallelism_p2_p1%>";
                case enmReportPredefinedValue.Parallelism_P3_P1:
                    return "<%parallelism_p3_p1%>";
                case enmReportPredefinedValue.Parallelism_P4_P1:
                    return "<%parallelism_p4_p1%>";
                // HighestPoint and LowestPoint follow the usual rule: "<%highest_point%>" and
                // "<%lowest_point%>".
                case enmReportPredefinedValue.HighestPoint:
                    return "<%highest_point%>";
                case enmReportPredefinedValue.LowestPoint:
                    return "<%lowest_point%>";
                // ObjectInclination maps to the plain "inclination" token, without "object".
                case enmReportPredefinedValue.ObjectInclination:
                    return "<%inclination%>";
                // The axis inclinations and the resulting inclination keep their full names,
                // unlike the object inclination just above. "<%inclination%>" is not part of
                // "<%inclination_x%>" or "<%inclination_y%>", because "%>" follows "inclination"
                // directly.
                case enmReportPredefinedValue.InclinationX:
                    return "<%inclination_x%>";
                case enmReportPredefinedValue.InclinationY:
                    return "<%inclination_y%>";
                case enmReportPredefinedValue.ResultingInclination:
                    return "<%resulting_inclination%>";
                // The alignment help tokens cover four methods (absolute, iso1101, endpoints,
                // linear_regression), each with a first-step and a last-step form. That gives 4 ×
                // 2 = 8 cases, plus the single correction token, for 9 in total. "Iso1101" in the
                // member name becomes "iso1101" in the token.
                case enmReportPredefinedValue.AlignmentHelpFirstStepAbsolute:
                    return "<%alignment_help_first_step_absolute%>";
                case enmReportPredefinedValue.AlignmentHelpLastStepAbsolute:
                    return "<%alignment_help_last_step_absolute%>";
                case enmReportPredefinedValue.AlignmentHelpFirstStepIso1101:
                    return "<%alignment_help_first_step_iso1101%>";
                case enmReportPredefinedValue.AlignmentHelpLastStepIso1101:
                    return "<%alignment_help_last_step_iso1101%>";
                case enmReportPredefinedValue.AlignmentHelpFirstStepEndpoints:
                    return "<%alignment_help_first_step_endpoints%>";
                case enmReportPredefinedValue.AlignmentHelpLastStepEndpoints:
                    return "<%alignment_help_last_step_endpoints%>";
                case enmReportPredefinedValue.AlignmentHelpFirstStepLinearRegression:
                    return "<%alignment_help_first_step_linear_regression%>";
                case enmReportPredefinedValue.AlignmentHelpLastStepLinearRegression:
                    return "<%alignment_help_last_step_linear_regression%>";
                case enmReportPredefinedValue.AlignmentHelpCorrection:
                    return "<%alignment_help_correction%>";
                // The C1 and C2 tokens take the member's "_C1" or "_C2" suffix in lowercase. They
                // appear for diameter, step count, flatness, closing error, correction index, both
                // vertical deflection axes and step length. Diameter has no plain or axis form in
                // this switch.
                case enmReportPredefinedValue.Diameter_C1:
                    return "<%diameter_c1%>";
                case enmReportPredefinedValue.Diameter_C2:
                    return "<%diameter_c2%>";
                case enmReportPredefinedValue.StepCount_C1:
                    return "<%step_count_c1%>";
                case enmReportPredefinedValue.StepCount_C2:
                    return "<%step_count_c2%>";
                case enmReportPredefinedValue.Flatness_C1:
                    return "<%flatness_c1%>";
                case enmReportPredefinedValue.Flatness_C2:
                    return "<%flatness_c2%>";
                case enmReportPredefinedValue.ClosingError_C1:
                    return "<%closing_error_c1%>";
                case enmReportPredefinedValue.ClosingError_C2:
                    return "<%closing_error_c2%>";
                case enmReportPredefinedValue.CorrectionIndex_C1:
                    return "<%correction_index_c1%>";
                case enmReportPredefinedValue.CorrectionIndex_C2:
                    return "<%correction_index_c2%>";
                // Each vertical deflection axis has a plain token and C1 and C2 forms, giving 2 ×
                // 3 = 6 cases. A seventh token holds the resulting deflection.
                case enmReportPredefinedValue.VerticalDeflectionX:
                    return "<%vertical_deflection_x%>";
                case enmReportPredefinedValue.VerticalDeflectionX_C1:
                    return "<%vertical_deflection_x_c1%>";
                case enmReportPredefinedValue.VerticalDeflectionX_C2:
                    return "<%vertical_deflection_x_c2%>";
                case enmReportPredefinedValue.VerticalDeflectionY:
                    return "<%vertical_deflection_y%>";
                case enmReportPredefinedValue.VerticalDeflectionY_C1:
                    return "<%vertical_deflection_y_c1%>";
                case enmReportPredefinedValue.VerticalDeflectionY_C2:
                    return "<%vertical_deflection_y_c2%>";
                case enmReportPredefinedValue.ResultingVerticalDeflection:
                    return "<%resulting_vertical_deflection%>";
                // Step length uses the same axis and REF pattern as step count and step distance:
                // X and Y each with a REF form, then Z, then Diagonal. C1 and C2 forms follow, and
                // the Z REF form comes much further down.
                case enmReportPredefinedValue.StepLengthX:
                    return "<%step_length_x%>";
                case enmReportPredefinedValue.StepLengthXREF:
                    return "<%step_length_x_ref%>";
                case enmReportPredefinedValue.StepLengthY:
                    return "<%step_length_y%>";
                case enmReportPredefinedValue.StepLengthYREF:
                    return "<%step_length_y_ref%>";
                case enmReportPredefinedValue.StepLengthZ:
                    return "<%step_length_z%>";
                case enmReportPredefinedValue.StepLengthDiagonal:
                    return "<%step_length_diagonal%>";
                case enmReportPredefinedValue.StepLength_C1:
                    return "<%step_length_c1%>";
                case enmReportPredefinedValue.StepLength_C2:
                    return "<%step_length_c2%>";
                // The axis closing errors end in "_x" and "_y", while the area forms above end in
                // "_g1" to "_g6". Area and axis tokens therefore never share their full text.
                case enmReportPredefinedValue.ClosingErrorX:
                    return "<%closing_error_x%>";
                case enmReportPredefinedValue.ClosingErrorY:
                    return "<%closing_error_y%>";
                // WayOfMeasurement and StateMeasurementDevice follow the usual rule:
                // "<%way_of_measurement%>" and "<%state_measurement_device%>".
                case enmReportPredefinedValue.WayOfMeasurement:
                    return "<%way_of_measurement%>";
                case enmReportPredefinedValue.StateMeasurementDevice:
                    return "<%state_measurement_device%>";
                // StandardDeviationAngularError uses the generic "standard_deviation" token. The
                // other standard deviations below carry a suffix, so this is the only member bound
                // to the bare name.
                case enmReportPredefinedValue.StandardDeviationAngularError:
                    return "<%standard_deviation%>";
                // These two tokens spell "support" as a separate word after the face name, for
                // example "<%flatness_f1_support%>". The earlier "<%flatness_fsupport%>" is a
                // different placeholder and does not match either of them.
                case enmReportPredefinedValue.Flatness_F1_Support:
                    return "<%flatness_f1_support%>";
                case enmReportPredefinedValue.Flatness_F2_Support:
                    return "<%flatness_f2_support%>";
                // The deviation tokens cover both orders of the two lines, L1_L2 and L2_L1, each
                // with three methods (iso1101, end_points, linear_regression). That gives 2 × 3 =
                // 6 cases. The member's "ISO1101" and "Linear_Regression" parts become "iso1101"
                // and "linear_regression".
                case enmReportPredefinedValue.Deviation_L1_L2_ISO1101:
                    return "<%deviation_l1_l2_iso1101%>";
                // The Endpoints deviations are written "end_points" with an underscore, unlike the
                // "endpoints" spelling in the alignment help tokens above. A template must use the
                // spelling that matches each member.
                case enmReportPredefinedValue.Deviation_L1_L2_Endpoints:
                    return "<%deviation_l1_l2_end_points%>";
                case enmReportPredefinedValue.Deviation_L1_L2_Linear_Regression:
                    return "<%deviation_l1_l2_linear_regression%>";
                case enmReportPredefinedValue.Deviation_L2_L1_ISO1101:
                    return "<%deviation_l2_l1_iso1101%>";
                case enmReportPredefinedValue.Deviation_L2_L1_Endpoints:
                    return "<%deviation_l2_l1_end_points%>";
                case enmReportPredefinedValue.Deviation_L2_L1_Linear_Regression:
                    return "<%deviation_l2_l1_linear_regression%>";
                // These three cases complete the REF forms for the Z axis. Step count, step
                // distance and step length now each have X, Y and Z REF tokens, and none has a
                // diagonal REF token.
                case enmReportPredefinedValue.StepCountZREF:
                    return "<%step_count_z_ref%>";
                case enmReportPredefinedValue.StepDistanceZREF:
                    return "<%step_distance_z_ref%>";
                case enmReportPredefinedValue.StepLengthZREF:
                    return "<%step_length_z_ref%>";
                // The F1 and F2 forms exist only for the X axis of the measurement and reference
                // devices. They add "_f1" or "_f2" after the axis letter, as in
                // "<%measurement_device_x_f1%>".
                case enmReportPredefinedValue.MeasurementDeviceX_F1:
                    return "<%measurement_device_x_f1%>";
                case enmReportPredefinedValue.MeasurementDeviceX_F2:
                    return "<%measurement_device_x_f2%>";
                case enmReportPredefinedValue.ReferenceDeviceX_F1:
                    return "<%reference_device_x_f1%>";
                case enmReportPredefinedValue.ReferenceDeviceX_F2:
                    return  "<%reference_device_x_f2%>";
                // The measurement device standard deviations cover X, X_F1, X_F2, Y, Z, Diagonal
                // and Yaw, which is 7 cases. The reference device ones below cover the same set
                // without Yaw, which is 6 cases. This matches the plain device tokens, where only
                // the measurement device has a yaw token.
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceX:
                    return "<%standard_deviation_measurement_device_x%>";
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F1:
                    return "<%standard_deviation_measurement_device_x_f1%>";
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F2:
                    return "<%standard_deviation_measurement_device_x_f2%>";
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceY:
                    return "<%standard_deviation_measurement_device_y%>";
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceZ:
                    return "<%standard_deviation_measurement_device_z%>";
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceDiagonal:
                    return "<%standard_deviation_measurement_device_diagonal%>";
                case enmReportPredefinedValue.StandardDeviationMeasurementDeviceYaw:
                    return "<%standard_deviation_measurement_device_yaw%>";
                case enmReportPredefinedValue.StandardDeviationReferenceDeviceX:
                    return "<%standard_deviation_reference_device_x%>";
                case enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F1:
                    return "<%standard_deviation_reference_device_x_f1%>";
                case enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F2:
                    return "<%standard_deviation_reference_device_x_f2%>";
                case enmReportPredefinedValue.StandardDeviationReferenceDeviceY:
                    return "<%standard_deviation_reference_device_y%>";
                case enmReportPredefinedValue.StandardDeviationReferenceDeviceZ:
                    return "<%standard_deviation_reference_device_z%>";
                case enmReportPredefinedValue.StandardDeviationReferenceDeviceDiagonal:
                    return "<%standard_deviation_reference_device_diagonal%>";
                // This token begins with the full text of "software_version" but then continues
                // with "_current_measurement". The two software version tokens are therefore
                // separate placeholders.
                case enmReportPredefinedValue.SoftwareVersionCurrentMeasurement:
                    return "<%software_version_current_measurement%>";
                // StandardDeviationParallelism has a single token with no face or line suffix,
                // unlike the paired parallelism tokens above.
                case enmReportPredefinedValue.StandardDeviationParallelism:
                    return "<%standard_deviation_parallelism%>";
                // These four tokens combine two L lines in the order given by the member name.
                // Each order is a separate placeholder.
                case enmReportPredefinedValue.Straightness_L1_L1_L2:
                    return "<%straightness_l1_l1_l2%>";
                case enmReportPredefinedValue.Straightness_L1_L2_L1:
                    return "<%straightness_l1_l2_l1%>";
                case enmReportPredefinedValue.Straightness_L2_L1_L2:
                    return "<%straightness_l2_l1_l2%>";
                case enmReportPredefinedValue.Straightness_L2_L2_L1:
                    return  "<%straightness_l2_l2_l1%>";
                // The top and bottom temperatures each have a begin and an end form, giving four
                // cases. They spell out "temperature_", while the plain begin and end temperatures
                // above use "temp_".
                case enmReportPredefinedValue.TemperatureTopBegin:
                    return "<%temperature_top_begin%>";
                case enmReportPredefinedValue.TemperatureTopEnd:
                    return "<%temperature_top_end%>";
                case enmReportPredefinedValue.TemperatureBottomBegin:
                    return "<%temperature_bottom_begin%>";
                case enmReportPredefinedValue.TemperatureBottomEnd:
                    return "<%temperature_bottom_end%>";
                // The begin and end humidity tokens extend the plain "humidity" token with a
                // suffix. All three exist as separate placeholders.
                case enmReportPredefinedValue.HumidityBegin:
                    return "<%humidity_begin%>";
                case enmReportPredefinedValue.HumidityEnd:
                    return "<%humidity_end%>";
                // Flatness_Norm becomes "<%flatness_norm%>". Like every other flatness variant, it
                // starts with "flatness_", while the plain flatness token has no suffix at all.
                case enmReportPredefinedValue.Flatness_Norm:
                    return "<%flatness_norm%>";
                    // The sweep height and sweep interval tokens follow the same lowercase,
                    // underscore naming as the rest.
                    case enmReportPredefinedValue.SweepHeight:
                    return "<%sweep_height%>";
                // SweepInterval becomes "<%sweep_interval%>" and is the last token in the switch
                // that is not a height difference.
                case enmReportPredefinedValue.SweepInterval:
                    return "<%sweep_interval%>";

                // HeightDifference without a suffix is the F1-to-F2 pair. Its token names both
                // faces, unlike the member. The standard deviation just below follows the same
                // rule.
                case enmReportPredefinedValue.HeightDifference:
                    return "<%height_difference_f1_to_f2%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifference:
                    return "<%standard_deviation_height_difference_f1_to_f2%>";

                // Each height-difference pair below comes with a matching standard-deviation
                // token. The lower face number always comes first, giving 15 pairs for faces F1 to
                // F6 (6 × 5 / 2 = 15).
                case enmReportPredefinedValue.HeightDifferenceF1toF3:
                    // The member spells the pair without separators, as "F1toF3", and the token
                    // splits it into "f1_to_f3". Grouped by the higher face, the pairs are one
                    // ending in F2 (the plain HeightDifference above), two in F3, three in F4,
                    // four in F5 and five in F6. That gives 1 + 2 + 3 + 4 + 5 = 15.
                    return "<%height_difference_f1_to_f3%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF3:
                    return "<%standard_deviation_height_difference_f1_to_f3%>";

                case enmReportPredefinedValue.HeightDifferenceF2toF3:
                    return "<%height_difference_f2_to_f3%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF3:
                    return "<%standard_deviation_height_difference_f2_to_f3%>";

                // The pairs ending in F4 start here: F1, F2 and F3 to F4. Each pair has a value
                // case and a standard deviation case, so this group adds 3 × 2 = 6 cases.
                case enmReportPredefinedValue.HeightDifferenceF1toF4:
                    return "<%height_difference_f1_to_f4%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF4:
                    return "<%standard_deviation_height_difference_f1_to_f4%>";

                case enmReportPredefinedValue.HeightDifferenceF2toF4:
                    return "<%height_difference_f2_to_f4%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF4:
                    return "<%standard_deviation_height_difference_f2_to_f4%>";

                case enmReportPredefinedValue.HeightDifferenceF3toF4:
                    return "<%height_difference_f3_to_f4%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF4:
                    return "<%standard_deviation_height_difference_f3_to_f4%>";

                // The pairs ending in F5 start here: F1 to F4, each paired with F5. Together with
                // their standard deviation cases, this group adds 4 × 2 = 8 cases.
                case enmReportPredefinedValue.HeightDifferenceF1toF5:
                    return "<%height_difference_f1_to_f5%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF5:
                    return "<%standard_deviation_height_difference_f1_to_f5%>";

                case enmReportPredefinedValue.HeightDifferenceF2toF5:
                    return "<%height_difference_f2_to_f5%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF5:
                    return "<%standard_deviation_height_difference_f2_to_f5%>";

                case enmReportPredefinedValue.HeightDifferenceF3toF5:
                    return "<%height_difference_f3_to_f5%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF5:
                    return "<%standard_deviation_height_difference_f3_to_f5%>";

                case enmReportPredefinedValue.HeightDifferenceF4toF5:
                    return "<%height_difference_f4_to_f5%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF5:
                    return "<%standard_deviation_height_difference_f4_to_f5%>";

                // The pairs ending in F6 start here and close the height difference list. Five
                // pairs, each with a standard deviation case, add 10 cases. Across all 15 pairs
                // that makes 30 height difference cases.
                case enmReportPredefinedValue.HeightDifferenceF1toF6:
                    return "<%height_difference_f1_to_f6%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF6:
                    return "<%standard_deviation_height_difference_f1_to_f6%>";

                case enmReportPredefinedValue.HeightDifferenceF2toF6:
                    return "<%height_difference_f2_to_f6%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF6:
                    return "<%standard_deviation_height_difference_f2_to_f6%>";

                case enmReportPredefinedValue.HeightDifferenceF3toF6:
                    return "<%height_difference_f3_to_f6%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF6:
                    return "<%standard_deviation_height_difference_f3_to_f6%>";

                case enmReportPredefinedValue.HeightDifferenceF4toF6:
                    return "<%height_difference_f4_to_f6%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF6:
                    return "<%standard_deviation_height_difference_f4_to_f6%>";

                case enmReportPredefinedValue.HeightDifferenceF5toF6:
                    return "<%height_difference_f5_to_f6%>";
                case enmReportPredefinedValue.StandardDeviationHeightDifferenceF5toF6:
                    return "<%standard_deviation_height_difference_f5_to_f6%>";


                // Unknown and any value without its own case both give the bare token "<%%>", so a
                // new enum member that gets no case here yields "<%%>" instead of throwing. Add a
                // case for every new member, or its placeholder will never be filled in a
                // template.
                case enmReportPredefinedValue.Unknown:
                    // Deleting this case would not change what Unknown returns, because the
                    // default branch below gives the same text. A caller cannot tell from the
                    // result whether the value was Unknown or a member with no case.
                    return "<%%>";
                // Covers any enum value that has no case above, including integers cast to the
                // enum.
                default:
                    // Every path through the switch returns a string literal, so the method never
                    // returns null and never throws for any enum value. The text "<%%>" is the
                    // only token in this switch that has nothing between its delimiters.
                    return "<%%>";

            }
        }
    }
}
