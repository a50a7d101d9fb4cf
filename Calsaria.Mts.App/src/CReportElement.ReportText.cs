/*
 * Builds the text a report element shows, choosing by the element's TextContentType. Fixed texts
 * return the stored strText unchanged. Predefined captions return either a data-bound label
 * expression (for A1 to A9) or the localized description attached to the enum value. User-defined
 * values and results return a report expression that reads one column from the first row of the
 * measurement_description dataset. The two date columns are wrapped in a Format call whose pattern
 * is taken from the current culture at the moment of the call, and the method itself assigns no
 * fields.
 */
using System;
using System.ComponentModel;
using Calsaria.Mts.Measurement;
using Calsaria.Mts.Database;
using System.Globalization;


namespace Calsaria.Mts.App
{
    /// <summary>
    /// Elemente des CReport.
    /// </summary>
    public partial class CReportElement : CDatabase, IReportElement, ICloneable
    {
        #region Public Functions

        /// <summary>
        /// Gibt den entsprechenden Text für das Element zurück
        /// </summary>
        /// <returns></returns>
        public string GetReportText()
        {
            // Joins the culture's short date pattern and long time pattern with one space into a
            // single custom format string for date and time. For de-DE this gives "dd.MM.yyyy" + "
            // " + "HH:mm:ss" = "dd.MM.yyyy HH:mm:ss"; for en-US it gives "M/d/yyyy h:mm:ss tt".
            // The value is read from CurrentCulture on the calling thread when the text is
            // generated, so the pattern written into the expression follows the culture of the
            // generating code, not that of whoever later renders the report. Only the two date
            // cases use it, but it is built on every call.
            string shortDatePattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
                                      CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

            // TextContentType selects one of three behaviours. PredefinedTexts gives a caption;
            // UserDefinedValuesTexts and Result share one mapping and give a data-bound value;
            // FixReportTexts and any other value give the stored text. Each case section ends in a
            // return, so no section falls through to the next.
            switch (TextContentType)
            {
                // Captions. Only the nine A values produce an expression here; every other value
                // becomes a localized caption text through the default label.
                case enmReportTextContentType.PredefinedTexts:
                    {
                        // Switches on the field textPredefinedValue. The same field drives the
                        // data branch below, so one enum value can serve as either a caption or a
                        // value, depending on TextContentType.
                        switch (textPredefinedValue)
                        {
                            // A1 to A9 have no fixed caption, so their labels are read from the
                            // dataset instead. The returned string is a report expression, not
                            // display text: the leading "=" marks it as an expression, and
                            // First(...) takes the value from the first row of the named dataset,
                            // here column a1_label of measurement_description. A1 with
                            // PredefinedTexts therefore shows the stored label, while A1 with
                            // UserDefinedValuesTexts reads column a1.
                            case enmReportPredefinedValue.A1:
                                return "=First(Fields!a1_label.Value, \"measurement_description\")";
                            // Same pattern as A1, continuing through A9: the digit in the enum
                            // name and the digit in the column name must agree, here a2. The
                            // dataset name inside the expression is escaped with backslashes, so
                            // the resulting string holds literal double quotes around
                            // measurement_description.
                            case enmReportPredefinedValue.A2:
                                return "=First(Fields!a2_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A3:
                                return "=First(Fields!a3_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A4:
                                return "=First(Fields!a4_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A5:
                                return "=First(Fields!a5_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A6:
                                return "=First(Fields!a6_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A7:
                                return "=First(Fields!a7_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A8:
                                return "=First(Fields!a8_label.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A9:
                                return "=First(Fields!a9_label.Value, \"measurement_description\")";
                            // Every other value, including the many that the data branch maps to
                            // columns, becomes its static caption. The
                            // LocalizedDescriptionAttribute on the enum member is fetched through
                            // EnumHelper, and its Description is returned. No null check is made
                            // on the attribute here, so each member reaching this label must carry
                            // one. The text is fixed when this method runs and does not change
                            // with the dataset.
                            default:
                                return EnumHelper.GetAttributeOfType<LocalizedDescriptionAttribute>(textPredefinedValue).Description;
                        }
                    }

                // Data-bound values. UserDefinedValuesTexts and Result share this section, so both
                // content types yield the identical expression for the same enum value. Making
                // them differ would require giving one of the labels its own section.
                case enmReportTextContentType.UserDefinedValuesTexts:
                case enmReportTextContentType.Result:
                    {
                        // Apart from the two date cases and the default, each case returns an
                        // expression of the form =First(Fields!<column>.Value,
                        // "measurement_description"), which at render time shows that column's
                        // value from the first row of the dataset. Column names are spelled out
                        // case by case and do not follow from the enum names by one fixed rule, so
                        // each string must match the dataset column exactly. A C# switch allows
                        // each enum value only once, and values without a case reach the default.
                        switch (textPredefinedValue)
                        {
                            // Header data of the measurement. Through the temperature cases, each
                            // column is the enum name in snake case with _text appended, as in
                            // Company → company_text and MachineType → machine_type_text.
                            // MeasurementEngineerName is the one exception.
                            case enmReportPredefinedValue.Company:
                                return "=First(Fields!company_text.Value, \"measurement_description\")";
                            // Customer reads customer_text as a plain value with no formatting,
                            // like Company above.
                            case enmReportPredefinedValue.Customer:
                                return "=First(Fields!customer_text.Value, \"measurement_description\")";
                            // Description reads description_text; this is the description column,
                            // not the dataset name that appears in every expression.
                            case enmReportPredefinedValue.Description:
                                return "=First(Fields!description_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MachineType:
                                return "=First(Fields!machine_type_text.Value, \"measurement_description\")";
                            // MeasurementEngineerName reads the column technician_text. Because
                            // the enum name and the column name differ, searching for one does not
                            // find the other.
                            case enmReportPredefinedValue.MeasurementEngineerName:
                                return "=First(Fields!technician_text.Value, \"measurement_description\")";
                            // MeasurementName reads measurement_name_text. The Unknown case near
                            // the end of this switch returns exactly the same expression.
                            case enmReportPredefinedValue.MeasurementName:
                                return "=First(Fields!measurement_name_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.OrderNumber:
                                return "=First(Fields!order_number_text.Value, \"measurement_description\")";
                            // ScatterLimit reads scatter_limit_text as is. Unlike the two date
                            // fields, it gets no Format call, so it shows as the dataset delivers
                            // it.
                            case enmReportPredefinedValue.ScatterLimit:
                                return "=First(Fields!scatter_limit_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.SerialNumber:
                                return "=First(Fields!serial_number_text.Value, \"measurement_description\")";
                            // These are the only cases that use shortDatePattern. The value from
                            // First(...) is passed to Format, with the culture pattern inserted
                            // between escaped quotes. Traced for de-DE, DateTimeBegin returns
                            // =Format(First(Fields!date_time_begin_text.Value,
                            // "measurement_description"),"dd.MM.yyyy HH:mm:ss"). The pattern is
                            // placed verbatim, so it is fixed into the expression at generation
                            // time.
                            case enmReportPredefinedValue.DateTimeBegin:
                                return "=Format(First(Fields!date_time_begin_text.Value, \"measurement_description\"),\"" + shortDatePattern + "\")";
                            // DateTimeEnd builds the same Format wrapper around date_time_end_text
                            // with the same culture pattern, so within one call begin and end are
                            // formatted alike.
                            case enmReportPredefinedValue.DateTimeEnd:
                                return "=Format(First(Fields!date_time_end_text.Value, \"measurement_description\"), \"" + shortDatePattern + "\")";
                            // The temperatures at begin and end, overall and for top and bottom,
                            // are passed through unformatted; each reads its own _text column.
                            case enmReportPredefinedValue.TemperatureBegin:
                                return "=First(Fields!temperature_begin_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.TemperatureEnd:
                                return "=First(Fields!temperature_end_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.TemperatureTopBegin:
                                return "=First(Fields!temperature_top_begin_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.TemperatureTopEnd:
                                return "=First(Fields!temperature_top_end_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.TemperatureBottomBegin:
                                return "=First(Fields!temperature_bottom_begin_text.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.TemperatureBottomEnd:
                                return "=First(Fields!temperature_bottom_end_text.Value, \"measurement_description\")";
                            // From here on, the columns carry no _text suffix, so
                            // UsedEquipmentList reads used_equipment_list.
                            case enmReportPredefinedValue.UsedEquipmentList:
                                return "=First(Fields!used_equipment_list.Value, \"measurement_description\")";
                            // Dimension, Material and Condition read columns named exactly
                            // dimension, material and condition.
                            case enmReportPredefinedValue.Dimension:
                                return "=First(Fields!dimension.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Material:
                                return "=First(Fields!material.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Condition:
                                return "=First(Fields!condition.Value, \"measurement_description\")";
                            // Measurement direction, cost centre, installation site and
                            // certificate number follow. Each is read as a plain value from its
                            // snake-case column.
                            case enmReportPredefinedValue.MeasurementDirection:
                                return "=First(Fields!measurement_direction.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CostCentre:
                                return "=First(Fields!cost_centre.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.InstallationSite:
                                return "=First(Fields!installation_site.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CertificateNumber:
                                return "=First(Fields!certificate_number.Value, \"measurement_description\")";
                            // Humidity, HumidityBegin and HumidityEnd read three separate columns:
                            // humidity, humidity_begin and humidity_end. None is derived from the
                            // others here.
                            case enmReportPredefinedValue.Humidity:
                                return "=First(Fields!humidity.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HumidityBegin:
                                return "=First(Fields!humidity_begin.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HumidityEnd:
                                return "=First(Fields!humidity_end.Value, \"measurement_description\")";
                            // In this branch, A1 to A9 read the value columns a1 to a9, while the
                            // PredefinedTexts branch reads their captions from a1_label to
                            // a9_label. Since one element returns one string, showing a caption
                            // beside its value takes two elements with the same
                            // textPredefinedValue and different content types.
                            case enmReportPredefinedValue.A1:
                                return "=First(Fields!a1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A2:
                                return "=First(Fields!a2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A3:
                                return "=First(Fields!a3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A4:
                                return "=First(Fields!a4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A5:
                                return "=First(Fields!a5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A6:
                                return "=First(Fields!a6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A7:
                                return "=First(Fields!a7.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A8:
                                return "=First(Fields!a8.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.A9:
                                return "=First(Fields!a9.Value, \"measurement_description\")";

                            #region Laser Tracker XD Apps texts
                            // Values grouped under the laser tracker region. The region only
                            // groups the source: the switch treats these labels like any other,
                            // and all of them read from the same measurement_description dataset.
                            case enmReportPredefinedValue.SoftwareVersionCurrentMeasurement:
                                return "=First(Fields!software_version_current_measurement.Value, \"measurement_description\")";
                            // Instrument errors read instrument_angular_error and
                            // instrument_parallelism_error, each from its own column.
                            case enmReportPredefinedValue.InstrumentAngularError:
                                return "=First(Fields!instrument_angular_error.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.InstrumentParallelismError:
                                return "=First(Fields!instrument_parallelism_error.Value, \"measurement_description\")";
                            // StandardDeviationAngularError reads the column standard_deviation,
                            // without the angular_error part of its name. Its neighbour
                            // StandardDeviationParallelism, by contrast, reads
                            // standard_deviation_parallelism.
                            case enmReportPredefinedValue.StandardDeviationAngularError:
                                return "=First(Fields!standard_deviation.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationParallelism:
                                return "=First(Fields!standard_deviation_parallelism.Value, \"measurement_description\")";
                            // StandardDeviationHeightDifference reads the unsuffixed column; its
                            // pair variants follow below.
                            case enmReportPredefinedValue.StandardDeviationHeightDifference:
                                return "=First(Fields!standard_deviation_height_difference.Value, \"measurement_description\")";
                            // The pair variants run over every index pair up to F6, with the lower
                            // index first, and each column name mirrors the enum as _fX_to_fY. For
                            // second index n there are n−1 pairs, so 2+3+4+5 = 14 suffixed cases,
                            // from F1toF3 to F5toF6.
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF3:
                                return "=First(Fields!standard_deviation_height_difference_f1_to_f3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF3:
                                return "=First(Fields!standard_deviation_height_difference_f2_to_f3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF4:
                                return "=First(Fields!standard_deviation_height_difference_f1_to_f4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF4:
                                return "=First(Fields!standard_deviation_height_difference_f2_to_f4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF4:
                                return "=First(Fields!standard_deviation_height_difference_f3_to_f4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF5:
                                return "=First(Fields!standard_deviation_height_difference_f1_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF5:
                                return "=First(Fields!standard_deviation_height_difference_f2_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF5:
                                return "=First(Fields!standard_deviation_height_difference_f3_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF5:
                                return "=First(Fields!standard_deviation_height_difference_f4_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF6:
                                return "=First(Fields!standard_deviation_height_difference_f1_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF6:
                                return "=First(Fields!standard_deviation_height_difference_f2_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF6:
                                return "=First(Fields!standard_deviation_height_difference_f3_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF6:
                                return "=First(Fields!standard_deviation_height_difference_f4_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationHeightDifferenceF5toF6:
                                return "=First(Fields!standard_deviation_height_difference_f5_to_f6.Value, \"measurement_description\")";
                            // HeightDifference and its pair variants mirror the standard deviation
                            // block above case for case, reading height_difference and
                            // height_difference_fX_to_fY. A pair added to one block has no effect
                            // on the other.
                            case enmReportPredefinedValue.HeightDifference:
                                return "=First(Fields!height_difference.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF1toF3:
                                return "=First(Fields!height_difference_f1_to_f3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF2toF3:
                                return "=First(Fields!height_difference_f2_to_f3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF1toF4:
                                return "=First(Fields!height_difference_f1_to_f4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF2toF4:
                                return "=First(Fields!height_difference_f2_to_f4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF3toF4:
                                return "=First(Fields!height_difference_f3_to_f4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF1toF5:
                                return "=First(Fields!height_difference_f1_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF2toF5:
                                return "=First(Fields!height_difference_f2_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF3toF5:
                                return "=First(Fields!height_difference_f3_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF4toF5:
                                return "=First(Fields!height_difference_f4_to_f5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF1toF6:
                                return "=First(Fields!height_difference_f1_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF2toF6:
                                return "=First(Fields!height_difference_f2_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF3toF6:
                                return "=First(Fields!height_difference_f3_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF4toF6:
                                return "=First(Fields!height_difference_f4_to_f6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.HeightDifferenceF5toF6:
                                return "=First(Fields!height_difference_f5_to_f6.Value, \"measurement_description\")";
                            #endregion

                            #region Laser Comparator XD Apps texts
                            // Values grouped under the laser comparator region, again plain
                            // First(...) reads from measurement_description. AssessmentMethod
                            // reads assessment_method.
                            case enmReportPredefinedValue.AssessmentMethod:
                                return "=First(Fields!assessment_method.Value, \"measurement_description\")";
                            // Measurement device values per axis: X, X split into F1 and F2, Y, Z,
                            // diagonal and yaw. Each has its own column, such as
                            // measurement_device_x_f1.
                            case enmReportPredefinedValue.MeasurementDeviceX:
                                return "=First(Fields!measurement_device_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MeasurementDeviceX_F1:
                                return "=First(Fields!measurement_device_x_f1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MeasurementDeviceX_F2:
                                return "=First(Fields!measurement_device_x_f2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MeasurementDeviceY:
                                return "=First(Fields!measurement_device_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MeasurementDeviceZ:
                                return "=First(Fields!measurement_device_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MeasurementDeviceDiagonal:
                                return "=First(Fields!measurement_device_diagonal.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.MeasurementDeviceYaw:
                                return "=First(Fields!measurement_device_yaw.Value, \"measurement_description\")";
                            // Reference device values cover X, X_F1, X_F2, Y, Z and diagonal, read
                            // from reference_device_<axis>.
                            case enmReportPredefinedValue.ReferenceDeviceX:
                                return "=First(Fields!reference_device_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ReferenceDeviceX_F1:
                                return "=First(Fields!reference_device_x_f1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ReferenceDeviceX_F2:
                                return "=First(Fields!reference_device_x_f2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ReferenceDeviceY:
                                return "=First(Fields!reference_device_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ReferenceDeviceZ:
                                return "=First(Fields!reference_device_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ReferenceDeviceDiagonal:
                                return "=First(Fields!reference_device_diagonal.Value, \"measurement_description\")";
                            // Standard deviations for the measurement device follow the same axis
                            // list as the device values above, yaw included, with the prefix
                            // standard_deviation_.
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceX:
                                return "=First(Fields!standard_deviation_measurement_device_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F1:
                                return "=First(Fields!standard_deviation_measurement_device_x_f1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F2:
                                return "=First(Fields!standard_deviation_measurement_device_x_f2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceY:
                                return "=First(Fields!standard_deviation_measurement_device_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceZ:
                                return "=First(Fields!standard_deviation_measurement_device_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceDiagonal:
                                return "=First(Fields!standard_deviation_measurement_device_diagonal.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationMeasurementDeviceYaw:
                                return "=First(Fields!standard_deviation_measurement_device_yaw.Value, \"measurement_description\")";
                            // Reference device standard deviations cover the same six axes as the
                            // reference device values, with the prefix
                            // standard_deviation_reference_device_.
                            case enmReportPredefinedValue.StandardDeviationReferenceDeviceX:
                                return "=First(Fields!standard_deviation_reference_device_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F1:
                                return "=First(Fields!standard_deviation_reference_device_x_f1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F2:
                                return "=First(Fields!standard_deviation_reference_device_x_f2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationReferenceDeviceY:
                                return "=First(Fields!standard_deviation_reference_device_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationReferenceDeviceZ:
                                return "=First(Fields!standard_deviation_reference_device_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StandardDeviationReferenceDeviceDiagonal:
                                return "=First(Fields!standard_deviation_reference_device_diagonal.Value, \"measurement_description\")";
                            // Step counts per axis and diagonal. The REF variants read columns
                            // ending in _ref, so StepCountXREF reads step_count_x_ref.
                            case enmReportPredefinedValue.StepCountX:
                                return "=First(Fields!step_count_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCountXREF:
                                return "=First(Fields!step_count_x_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCountY:
                                return "=First(Fields!step_count_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCountYREF:
                                return "=First(Fields!step_count_y_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCountZ:
                                return "=First(Fields!step_count_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCountZREF:
                                return "=First(Fields!step_count_z_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCountDiagonal:
                                return "=First(Fields!step_count_diagonal.Value, \"measurement_description\")";
                            // Step distances per axis and diagonal, with REF variants for X and Y.
                            // The upper-case REF in the enum becomes lower-case _ref in the
                            // column.
                            case enmReportPredefinedValue.StepDistanceX:
                                return "=First(Fields!step_distance_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDistanceXREF:
                                return "=First(Fields!step_distance_x_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDistanceY:
                                return "=First(Fields!step_distance_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDistanceYREF:
                                return "=First(Fields!step_distance_y_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDistanceZ:
                                return "=First(Fields!step_distance_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDistanceDiagonal:
                                return "=First(Fields!step_distance_diagonal.Value, \"measurement_description\")";
                            // Step densities are mapped for X, Y and Z.
                            case enmReportPredefinedValue.StepDensityX:
                                return "=First(Fields!step_density_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDensityY:
                                return "=First(Fields!step_density_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepDensityZ:
                                return "=First(Fields!step_density_z.Value, \"measurement_description\")";
                            // CenteredDistanceSupport reads
                            // distance_centered_between_support_points, whose word order differs
                            // from the enum name.
                            case enmReportPredefinedValue.CenteredDistanceSupport:
                                return "=First(Fields!distance_centered_between_support_points.Value, \"measurement_description\")";
                            // Object dimensions and identification: length, width, height and
                            // figure name, each from a separate column.
                            case enmReportPredefinedValue.ObjectLength:
                                return "=First(Fields!object_length.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ObjectWidth:
                                return "=First(Fields!object_width.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ObjectHeight:
                                return "=First(Fields!object_height.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.FigureName:
                                return "=First(Fields!figure_name.Value, \"measurement_description\")";
                            // SoftwareVersion reads software_version. This is a different column
                            // from software_version_current_measurement, which
                            // SoftwareVersionCurrentMeasurement reads in the tracker region.
                            case enmReportPredefinedValue.SoftwareVersion:
                                return "=First(Fields!software_version.Value, \"measurement_description\")";
                            // Straightness per axis, diagonal and yaw, read from
                            // straightness_<axis>.
                            case enmReportPredefinedValue.StraightnessX:
                                return "=First(Fields!straightness_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StraightnessY:
                                return "=First(Fields!straightness_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StraightnessZ:
                                return "=First(Fields!straightness_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StraightnessDiagonal:
                                return "=First(Fields!straightness_diagonal.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StraightnessYaw:
                                return "=First(Fields!straightness_yaw.Value, \"measurement_description\")";
                            // Flatness overall, then per support and face (F1, F2, FSupport), per
                            // P1 to P4 and per G1 to G6. Each suffix is lower-cased into the
                            // column, so Flatness_FSupport reads flatness_fsupport.
                            case enmReportPredefinedValue.Flatness:
                                return "=First(Fields!flatness.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_F1_Support:
                                return "=First(Fields!flatness_f1_support.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_F2_Support:
                                return "=First(Fields!flatness_f2_support.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_FSupport:
                                return "=First(Fields!flatness_fsupport.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_F1:
                                return "=First(Fields!flatness_f1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_F2:
                                return "=First(Fields!flatness_f2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_P1:
                                return "=First(Fields!flatness_p1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_P2:
                                return "=First(Fields!flatness_p2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_P3:
                                return "=First(Fields!flatness_p3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_P4:
                                return "=First(Fields!flatness_p4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_G1:
                                return "=First(Fields!flatness_g1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_G2:
                                return "=First(Fields!flatness_g2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_G3:
                                return "=First(Fields!flatness_g3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_G4:
                                return "=First(Fields!flatness_g4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_G5:
                                return "=First(Fields!flatness_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_G6:
                                return "=First(Fields!flatness_g6.Value, \"measurement_description\")";
                            // Parallelism between faces. The face named first in the enum also
                            // comes first in the column, so Parallelism_F2_F1 reads
                            // parallelism_f2_f1.
                            case enmReportPredefinedValue.Parallelism_F2_FSupport:
                                return "=First(Fields!parallelism_f2_fsupport.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Parallelism_F1_FSupport:
                                return "=First(Fields!parallelism_f1_fsupport.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Parallelism_F2_F1:
                                return "=First(Fields!parallelism_f2_f1.Value, \"measurement_description\")";
                            // Coplanarity overall, for indices 1 to 10, and for G pairs.
                            case enmReportPredefinedValue.Coplanarity:
                                return "=First(Fields!coplanarity.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_1:
                                return "=First(Fields!coplanarity_1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_2:
                                return "=First(Fields!coplanarity_2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_3:
                                return "=First(Fields!coplanarity_3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_4:
                                return "=First(Fields!coplanarity_4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_5:
                                return "=First(Fields!coplanarity_5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_6:
                                return "=First(Fields!coplanarity_6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_7:
                                return "=First(Fields!coplanarity_7.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_8:
                                return "=First(Fields!coplanarity_8.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_9:
                                return "=First(Fields!coplanarity_9.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_10:
                                return "=First(Fields!coplanarity_10.Value, \"measurement_description\")";
                            // The G pairs follow the same ordering as the height differences. For
                            // second index n from 2 to 6 there are n−1 pairs, so 1+2+3+4+5 = 15
                            // cases, from G1_G2 to G5_G6.
                            case enmReportPredefinedValue.Coplanarity_G1_G2:
                                return "=First(Fields!coplanarity_g1_g2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G1_G3:
                                return "=First(Fields!coplanarity_g1_g3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G2_G3:
                                return "=First(Fields!coplanarity_g2_g3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G1_G4:
                                return "=First(Fields!coplanarity_g1_g4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G2_G4:
                                return "=First(Fields!coplanarity_g2_g4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G3_G4:
                                return "=First(Fields!coplanarity_g3_g4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G1_G5:
                                return "=First(Fields!coplanarity_g1_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G2_G5:
                                return "=First(Fields!coplanarity_g2_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G3_G5:
                                return "=First(Fields!coplanarity_g3_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G4_G5:
                                return "=First(Fields!coplanarity_g4_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G1_G6:
                                return "=First(Fields!coplanarity_g1_g6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G2_G6:
                                return "=First(Fields!coplanarity_g2_g6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G3_G6:
                                return "=First(Fields!coplanarity_g3_g6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G4_G6:
                                return "=First(Fields!coplanarity_g4_g6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Coplanarity_G5_G6:
                                return "=First(Fields!coplanarity_g5_g6.Value, \"measurement_description\")";
                            // Closing error overall and per group G1 to G6, read from
                            // closing_error and closing_error_g1 to closing_error_g6.
                            case enmReportPredefinedValue.ClosingError:
                                return "=First(Fields!closing_error.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_G1:
                                return "=First(Fields!closing_error_g1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_G2:
                                return "=First(Fields!closing_error_g2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_G3:
                                return "=First(Fields!closing_error_g3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_G4:
                                return "=First(Fields!closing_error_g4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_G5:
                                return "=First(Fields!closing_error_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_G6:
                                return "=First(Fields!closing_error_g6.Value, \"measurement_description\")";
                            // Squareness, pitch, roll and yaw each read a single column of the
                            // same name in lower case.
                            case enmReportPredefinedValue.Squareness:
                                return "=First(Fields!squareness.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Pitch:
                                return "=First(Fields!pitch.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Roll:
                                return "=First(Fields!roll.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Yaw:
                                return "=First(Fields!yaw.Value, \"measurement_description\")";
                            // Correction index overall and per group G1 to G6, covering the same
                            // groups as the closing error above.
                            case enmReportPredefinedValue.CorrectionIndex:
                                return "=First(Fields!correction_index.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_G1:
                                return "=First(Fields!correction_index_g1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_G2:
                                return "=First(Fields!correction_index_g2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_G3:
                                return "=First(Fields!correction_index_g3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_G4:
                                return "=First(Fields!correction_index_g4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_G5:
                                return "=First(Fields!correction_index_g5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_G6:
                                return "=First(Fields!correction_index_g6.Value, \"measurement_description\")";
                            // Flatness quality and flatness norm read flatness_quality and
                            // flatness_norm.
                            case enmReportPredefinedValue.Flatness_Quality:
                                return "=First(Fields!flatness_quality.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_Norm:
                                return "=First(Fields!flatness_norm.Value, \"measurement_description\")";
                            // Straightness per line L1 to L10. The column uses the lower-case line
                            // id, so Straightness_L10 reads straightness_l10.
                            case enmReportPredefinedValue.Straightness_L1:
                                return "=First(Fields!straightness_l1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L2:
                                return "=First(Fields!straightness_l2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L3:
                                return "=First(Fields!straightness_l3.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L4:
                                return "=First(Fields!straightness_l4.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L5:
                                return "=First(Fields!straightness_l5.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L6:
                                return "=First(Fields!straightness_l6.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L7:
                                return "=First(Fields!straightness_l7.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L8:
                                return "=First(Fields!straightness_l8.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L9:
                                return "=First(Fields!straightness_l9.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L10:
                                return "=First(Fields!straightness_l10.Value, \"measurement_description\")";
                            // Parallelism of lines L2, L3 and L4, each measured against L1.
                            case enmReportPredefinedValue.Parallelism_L2_L1:
                                return "=First(Fields!parallelism_l2_l1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Parallelism_L3_L1:
                                return "=First(Fields!parallelism_l3_l1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Parallelism_L4_L1:
                                return "=First(Fields!parallelism_l4_l1.Value, \"measurement_description\")";
                            // Highest and lowest point are read as stored, from highest_point and
                            // lowest_point.
                            case enmReportPredefinedValue.HighestPoint:
                                return "=First(Fields!highest_point.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.LowestPoint:
                                return "=First(Fields!lowest_point.Value, \"measurement_description\")";
                            // ObjectInclination reads the column inclination, without the object
                            // prefix. The X, Y and resulting inclinations read inclination_x,
                            // inclination_y and resulting_inclination.
                            case enmReportPredefinedValue.ObjectInclination:
                                return "=First(Fields!inclination.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.InclinationX:
                                return "=First(Fields!inclination_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.InclinationY:
                                return "=First(Fields!inclination_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ResultingInclination:
                                return "=First(Fields!resulting_inclination.Value, \"measurement_description\")";
                            // Parallelism of P2, P3 and P4 against P1, built in the same form as
                            // the L group above.
                            case enmReportPredefinedValue.Parallelism_P2_P1:
                                return "=First(Fields!parallelism_p2_p1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Parallelism_P3_P1:
                                return "=First(Fields!parallelism_p3_p1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Parallelism_P4_P1:
                                return "=First(Fields!parallelism_p4_p1.Value, \"measurement_description\")";
                            // Straightness variants with three line ids. The column repeats the
                            // ids in enum order, so Straightness_L2_L1_L2 reads
                            // straightness_l2_l1_l2.
                            case enmReportPredefinedValue.Straightness_L1_L1_L2:
                                return "=First(Fields!straightness_l1_l1_l2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L1_L2_L1:
                                return "=First(Fields!straightness_l1_l2_l1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L2_L1_L2:
                                return "=First(Fields!straightness_l2_l1_l2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Straightness_L2_L2_L1:
                                return "=First(Fields!straightness_l2_l2_l1.Value, \"measurement_description\")";
                            // Deviation between L1 and L2 in both directions, each in three
                            // variants: ISO1101, Endpoints and Linear_Regression. ISO1101 becomes
                            // iso1101 in the column, and Linear_Regression becomes
                            // linear_regression.
                            case enmReportPredefinedValue.Deviation_L1_L2_ISO1101:
                                return "=First(Fields!deviation_l1_l2_iso1101.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Deviation_L1_L2_Endpoints:
                                return "=First(Fields!deviation_l1_l2_endpoints.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Deviation_L1_L2_Linear_Regression:
                                return "=First(Fields!deviation_l1_l2_linear_regression.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Deviation_L2_L1_ISO1101:
                                return "=First(Fields!deviation_l2_l1_iso1101.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Deviation_L2_L1_Endpoints:
                                return "=First(Fields!deviation_l2_l1_endpoints.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Deviation_L2_L1_Linear_Regression:
                                return "=First(Fields!deviation_l2_l1_linear_regression.Value, \"measurement_description\")";
                            // Alignment help for the first and the last step, each in the same
                            // four variants (Absolute, Iso1101, Endpoints, LinearRegression), plus
                            // one correction value. The enum joins words without underscores while
                            // the columns separate them, so AlignmentHelpFirstStepLinearRegression
                            // reads alignment_help_first_step_linear_regression.
                            case enmReportPredefinedValue.AlignmentHelpFirstStepAbsolute:
                                return "=First(Fields!alignment_help_first_step_absolute.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpFirstStepIso1101:
                                return "=First(Fields!alignment_help_first_step_iso1101.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpFirstStepEndpoints:
                                return "=First(Fields!alignment_help_first_step_endpoints.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpFirstStepLinearRegression:
                                return "=First(Fields!alignment_help_first_step_linear_regression.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpLastStepAbsolute:
                                return "=First(Fields!alignment_help_last_step_absolute.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpLastStepIso1101:
                                return "=First(Fields!alignment_help_last_step_iso1101.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpLastStepEndpoints:
                                return "=First(Fields!alignment_help_last_step_endpoints.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpLastStepLinearRegression:
                                return "=First(Fields!alignment_help_last_step_linear_regression.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.AlignmentHelpCorrection:
                                return "=First(Fields!alignment_help_correction.Value, \"measurement_description\")";
                            // Values per C1 and C2: diameter, step count, flatness, correction
                            // index and closing error, each read from a column ending in _c1 or
                            // _c2.
                            case enmReportPredefinedValue.Diameter_C1:
                                return "=First(Fields!diameter_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Diameter_C2:
                                return "=First(Fields!diameter_c2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCount_C1:
                                return "=First(Fields!step_count_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepCount_C2:
                                return "=First(Fields!step_count_c2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_C1:
                                return "=First(Fields!flatness_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.Flatness_C2:
                                return "=First(Fields!flatness_c2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_C1:
                                return "=First(Fields!correction_index_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.CorrectionIndex_C2:
                                return "=First(Fields!correction_index_c2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_C1:
                                return "=First(Fields!closing_error_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingError_C2:
                                return "=First(Fields!closing_error_c2.Value, \"measurement_description\")";
                            // Vertical deflection in X and Y and their resulting value, followed
                            // by X and Y per C1 and C2.
                            case enmReportPredefinedValue.VerticalDeflectionX:
                                return "=First(Fields!vertical_deflection_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.VerticalDeflectionY:
                                return "=First(Fields!vertical_deflection_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ResultingVerticalDeflection:
                                return "=First(Fields!resulting_vertical_deflection.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.VerticalDeflectionX_C1:
                                return "=First(Fields!vertical_deflection_x_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.VerticalDeflectionX_C2:
                                return "=First(Fields!vertical_deflection_x_c2.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.VerticalDeflectionY_C1:
                                return "=First(Fields!vertical_deflection_y_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.VerticalDeflectionY_C2:
                                return "=First(Fields!vertical_deflection_y_c2.Value, \"measurement_description\")";
                            // Step lengths per axis and diagonal, with REF variants for X and Y,
                            // plus values per C1 and C2.
                            case enmReportPredefinedValue.StepLengthX:
                                return "=First(Fields!step_length_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLengthXREF:
                                return "=First(Fields!step_length_x_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLengthY:
                                return "=First(Fields!step_length_y.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLengthYREF:
                                return "=First(Fields!step_length_y_ref.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLengthZ:
                                return "=First(Fields!step_length_z.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLengthDiagonal:
                                return "=First(Fields!step_length_diagonal.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLength_C1:
                                return "=First(Fields!step_length_c1.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StepLength_C2:
                                return "=First(Fields!step_length_c2.Value, \"measurement_description\")";
                            // Closing error split into X and Y, read from closing_error_x and
                            // closing_error_y. These are separate from the overall closing_error
                            // and from the per-group and per-C columns.
                            case enmReportPredefinedValue.ClosingErrorX:
                                return "=First(Fields!closing_error_x.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.ClosingErrorY:
                                return "=First(Fields!closing_error_y.Value, \"measurement_description\")";
                            #endregion
							#region Laser  Radar XD Apps texts
                            // Values grouped under the laser radar region: way of measurement,
                            // device state, sweep height and sweep interval, each from its
                            // snake-case column.
                            case enmReportPredefinedValue.WayOfMeasurement:
                                return "=First(Fields!way_of_measurement.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.StateMeasurementDevice:
                                return "=First(Fields!state_measurement_device.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.SweepHeight:
                                return "=First(Fields!sweep_height.Value, \"measurement_description\")";
                            case enmReportPredefinedValue.SweepInterval:
                                return "=First(Fields!sweep_interval.Value, \"measurement_description\")";
							#endregion
                            // Unknown reads the measurement name column, the same expression as
                            // MeasurementName. An element left at Unknown under a data-bound
                            // content type therefore still shows a value.
                            case enmReportPredefinedValue.Unknown:
                                return "=First(Fields!measurement_name_text.Value, \"measurement_description\")";
                            // Any enum value without a case in this section returns an empty
                            // string rather than an expression, so the element renders blank. A
                            // newly added enum value needs a case here to show data, whereas the
                            // PredefinedTexts branch covers it through its description attribute.
                            default:
                                return "";
                        }
                    }
                // Fixed texts, and any content type not handled above, return strText exactly as
                // stored. No expression is built and no culture formatting is applied, and a null
                // strText is returned as null.
                case enmReportTextContentType.FixReportTexts:
                default:
                    return strText;
            }
        }
        #endregion
    }
}
