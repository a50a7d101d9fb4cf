/*
 * Builds the one data row that a report binds to for a single measurement, in three phases that
 * all write into rowNew. First it copies header fields, icons, translated labels and first-figure
 * statistics, with lengths, angles and assessment values converted into the current units and
 * formatted with their postfix. Then it blanks every result column and walks the first figure and
 * its direct children. Each assessment value goes through a chain of figure-specific branches and,
 * when none of them ends with continue, through a generic mapping by assessment type and
 * direction. Counters kept across figures pick the numeric suffixes of many column names, and the
 * a1 to a9 fields are copied last.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;

using Calsaria;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;



using Graphics = System.Drawing.Graphics;

using Microsoft.Reporting.WinForms;

#endregion

namespace Calsaria.Mts.App
{
  internal partial class CReportPrinter : CMts
  {
    /// <summary>
    /// Fills one new row of dtMeasurementDescription with everything the printed report shows for
    /// objMeasurement, and adds it to the table as the very last step. Values are written by column
    /// name, so every key used here must exist as a column in the table, or the indexer throws.
    /// Before the figure loop, a throw leaves the table without a row at all. Inside the loop, a
    /// throw is traced and that figure or assessment is skipped. bytArrImage and bytArrImageRotated
    /// are stored as given and are not changed here.
    /// </summary>
    private void LoadMeasurementDescriptionData(DataTable dtMeasurementDescription, CMeasurement objMeasurement, byte[] bytArrImage, byte[] bytArrImageRotated)
    {
      // The length format is read once and is shared by every length field below. Assessment and
      // angle values use their own formats.
      UnitFormatSettings udtUnitFormat = CMeasurement.LengthUnitFormat;
      // NewRow gives a row with this table's columns that is not yet part of
      // dtMeasurementDescription, so nothing written below is visible to the report until the row
      // is added at the end. A column that is never assigned keeps its column default.
      DataRow rowNew = dtMeasurementDescription.NewRow();
      // The logo column is set to null here and is not filled anywhere later in this method.
      rowNew["logo"] = null;
      // Each info field is a triplet of icon, label and value. The icon is an embedded resource
      // turned into bytes by the base class's ImageToByteArray on every call, the label is a
      // Translation text in the active language, and the value is copied from objMeasurement.
      rowNew["technician_image"]                  = base.ImageToByteArray(Properties.Resources.img_user);
      rowNew["technician_label"]                  = Translation.txt_measurement_engineer_name;
      // User is dereferenced directly, so the measurement needs a user object for the row to be
      // built at all.
      rowNew["technician_text"]                   = objMeasurement.User.FirstNameLastName;
      rowNew["measurement_name_image"]            = base.ImageToByteArray(Properties.Resources.img_measurement_name);
      rowNew["measurement_name_label"]            = Translation.txt_name;
      // Name, company, customer and the other text properties in this block go in as they are,
      // with no trimming, empty check or formatting done here.
      rowNew["measurement_name_text"]             = objMeasurement.Name;
      rowNew["company_image"]                     = base.ImageToByteArray(Properties.Resources.img_company);
      rowNew["company_label"]                     = Translation.txt_company;
      rowNew["company_text"]                      = objMeasurement.Company;
      rowNew["customer_image"]                    = base.ImageToByteArray(Properties.Resources.img_customer);
      rowNew["customer_label"]                    = Translation.txt_customer;
      rowNew["customer_text"]                     = objMeasurement.Customer;
      // Order number, machine type and serial number follow the same icon, label and value
      // pattern, each with its own resource icon and translated label.
      rowNew["order_number_image"]                = base.ImageToByteArray(Properties.Resources.img_order_number);
      rowNew["order_number_label"]                = Translation.txt_order;
      rowNew["order_number_text"]                 = objMeasurement.OrderNumber;
      rowNew["machine_type_image"]                = base.ImageToByteArray(Properties.Resources.img_machine_type);
      rowNew["machine_type_label"]                = Translation.txt_object;
      rowNew["machine_type_text"]                 = objMeasurement.MachineType;
      rowNew["serial_number_image"]               = base.ImageToByteArray(Properties.Resources.img_barcode);
      rowNew["serial_number_label"]               = Translation.txt_serial_number;
      rowNew["serial_number_text"]                = objMeasurement.SerialNumber;
      rowNew["description_image"]                 = base.ImageToByteArray(Properties.Resources.img_measurement_description_32);
      rowNew["description_label"]                 = Translation.txt_description;
      rowNew["description_text"]                  = objMeasurement.Description;
      // The same clock resource serves the creation, begin and end rows and is converted
      // separately for each of the three image columns.
      rowNew["creation_date_time_image"]          = base.ImageToByteArray(Properties.Resources.img_clock_32);
      rowNew["creation_date_time_label"]          = Translation.txt_creation_date_time;
      // The creation time is the moment the report row is built, not a time stored with the
      // measurement.
      rowNew["creation_date_time_text"]           = DateTime.Now;
      rowNew["date_time_begin_image"]             = base.ImageToByteArray(Properties.Resources.img_clock_32);
      rowNew["date_time_begin_label"]             = Translation.txt_start_date_time;
      // DateTimeBegin and DateTimeEnd are assigned without any ToString here, so the way they are
      // shown is left to the report, unlike the length and angle fields further down, which arrive
      // as finished strings.
      rowNew["date_time_begin_text"]              = objMeasurement.DateTimeBegin;
      rowNew["date_time_end_image"]               = base.ImageToByteArray(Properties.Resources.img_clock_32);
      rowNew["date_time_end_label"]               = Translation.txt_end_date_time;
      rowNew["date_time_end_text"]                = objMeasurement.DateTimeEnd;
      // Temperatures are copied without the unit conversion, format string and postfix that
      // length, angle and assessment values get further down.
      rowNew["temperature_begin_image"]           = base.ImageToByteArray(Properties.Resources.img_temperature);
      rowNew["temperature_begin_label"]           = Translation.txt_before;
      rowNew["temperature_begin_text"]            = objMeasurement.TemperatureBegin;
      rowNew["temperature_end_image"]             = base.ImageToByteArray(Properties.Resources.img_temperature);
      rowNew["temperature_end_label"]             = Translation.txt_after;
      rowNew["temperature_end_text"]              = objMeasurement.TemperatureEnd;
      // The top and bottom temperature pairs repeat the begin and end pattern, sharing the one
      // temperature icon but each with its own translated label.
      rowNew["temperature_top_begin_image"]       = base.ImageToByteArray(Properties.Resources.img_temperature);
      rowNew["temperature_top_begin_label"]       = Translation.txt_temperature_top_begin;
      rowNew["temperature_top_begin_text"]        = objMeasurement.TemperatureTopBegin;
      rowNew["temperature_top_end_image"]         = base.ImageToByteArray(Properties.Resources.img_temperature);
      rowNew["temperature_top_end_label"]         = Translation.txt_temperature_top_end;
      rowNew["temperature_top_end_text"]          = objMeasurement.TemperatureTopEnd;
      rowNew["temperature_bottom_begin_image"]    = base.ImageToByteArray(Properties.Resources.img_temperature);
      rowNew["temperature_bottom_begin_label"]    = Translation.txt_temperature_bottom_begin;
      rowNew["temperature_bottom_begin_text"]     = objMeasurement.TemperatureBottomBegin;
      rowNew["temperature_bottom_end_image"]      = base.ImageToByteArray(Properties.Resources.img_temperature);
      rowNew["temperature_bottom_end_label"]      = Translation.txt_temperature_bottom_end;
      rowNew["temperature_bottom_end_text"]       = objMeasurement.TemperatureBottomEnd;
      // Both chart byte arrays come from the caller, one for the normal chart and one for the
      // rotated chart, so the report layout can use either column.
      rowNew["measurement_chart"]                 = bytArrImage;
      rowNew["measurement_chart_rotated"]         = bytArrImageRotated;
      // This is only a section heading; the settings values themselves come from the step, device
      // and distance fields further down.
      rowNew["measurement_settings_label"]        = Translation.txt_measurement_settings;
      // The heading joins the assessment word, the method name in brackets, and the mode text
      // appended straight after, with no separator added here.
      rowNew["assessments_label"]                 = Translation.txt_assessment + " (" + GetAssessmentMethodName(objMeasurement.AssessmentMethod) + ")" + GetAssessmentModeString(objMeasurement.AssessmentMethod, objMeasurement.AssessmentMode);
      // Like the settings heading, this label has no image or value column of its own; the device
      // names and deviations are filled further down.
      rowNew["measurement_devices_label"]         = Translation.txt_measurement_device;
      rowNew["scatter_limit_image"]               = base.ImageToByteArray(Properties.Resources.img_scatter_limit_20);
      rowNew["scatter_limit_label"]               = Translation.txt_scatter_limit;
      // The scatter limit is converted from its stored value into the current angle unit before
      // formatting, and the unit postfix is appended.
      rowNew["scatter_limit_text"]                = CMeasurement.AngleUnit.ConvertTo(objMeasurement.ScatterLimit).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix();
      // GetMeasurementDevicesList supplies the equipment list as one value, stored here in
      // whatever form it returns.
      rowNew["used_equipment_list"]               = objMeasurement.GetMeasurementDevicesList();
      // These descriptive properties, from dimension through the humidity values, are copied raw
      // with no unit conversion or postfix.
      rowNew["dimension"]                         = objMeasurement.Dimension;
      rowNew["material"]                          = objMeasurement.Material;
      rowNew["condition"]                         = objMeasurement.Condition;
      rowNew["cost_centre"]                       = objMeasurement.CostCentre;
      rowNew["installation_site"]                 = objMeasurement.InstallationSite;
      rowNew["certificate_number"]                = objMeasurement.CertificateNumber;
      // The three humidity fields are independent copies; nothing here derives one from the
      // others.
      rowNew["humidity"]                          = objMeasurement.Humidity;
      rowNew["humidity_begin"]                    = objMeasurement.HumidityBegin;
      rowNew["humidity_end"]                      = objMeasurement.HumidityEnd;
      // This is the version stored with the measurement. The "software_version" field further down
      // is the running application's version, and the two can differ.
      rowNew["software_version_current_measurement"] = objMeasurement.SofwareVersionCurrentMeasurement;
      // These instrument error and deviation fields come from the first figure only. They are left
      // empty when the measurement has no figures.
      rowNew["instrument_angular_error"]          = objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().InstrumentAngularError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : "";
      // Each of these four statistics uses the same guard, angle unit conversion, angle format
      // string and postfix as the angular error above, reading a different property of the first
      // figure.
      rowNew["instrument_parallelism_error"]      = objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().InstrumentParalelismError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : "";
      rowNew["standard_deviation"]                = objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().StandardDeviationAngularError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : "";
      rowNew["standard_deviation_parallelism"]    = objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().StandardDeviationParallelismError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : "";
      // The height-difference arrays are read only above the diagonal. [i, j] with i < j is figure
      // i+1 against figure j+1, so [0, 1] is F1 to F2 and [2, 4] is F3 to F5. The arrays must be
      // at least 5 by 6 for all these reads.
      rowNew["standard_deviation_height_difference"] = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 1]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // Each following column moves along the upper triangle: [0, 2] is F1 to F3 and [1, 2] is F2
      // to F3, so the column named for Fa to Fb reads index [a-1, b-1].
      rowNew["standard_deviation_height_difference_f1_to_f3"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f2_to_f3"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // The F4 group reads column index 3 of the array, pairing rows 0, 1 and 2 with it.
      rowNew["standard_deviation_height_difference_f1_to_f4"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f2_to_f4"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f3_to_f4"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[2, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // The F5 group reads column index 4, ending with [3, 4] for F4 to F5.
      rowNew["standard_deviation_height_difference_f1_to_f5"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f2_to_f5"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f3_to_f5"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[2, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f4_to_f5"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[3, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // The F6 group reads column index 5, the highest column index read, from [0, 5] for F1 to F6
      // up to [4, 5] for F5 to F6.
      rowNew["standard_deviation_height_difference_f1_to_f6"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f2_to_f6"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f3_to_f6"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[2, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f4_to_f6"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[3, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["standard_deviation_height_difference_f5_to_f6"]  = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[4, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // Same pair indexing as the standard deviations above, applied to the height differences
      // themselves.
      rowNew["height_difference"]                 = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 1]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // As with the deviations, the first height_difference column has no pair suffix and holds F1
      // to F2 from [0, 1]; this one holds F1 to F3 from [0, 2].
      rowNew["height_difference_f1_to_f3"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f2_to_f3"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f1_to_f4"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f2_to_f4"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f3_to_f4"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[2, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f1_to_f5"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f2_to_f5"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f3_to_f5"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[2, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f4_to_f5"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[3, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // F6 pairs read column index 5 of HeightDifferenceArray, with the same [a-1, b-1] rule as
      // above.
      rowNew["height_difference_f1_to_f6"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f2_to_f6"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f3_to_f6"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[2, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f4_to_f6"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[3, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      rowNew["height_difference_f5_to_f6"]        = objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[4, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : "";
      // The method text is picked from the first figure's method. A method not listed here prints
      // an empty string.
      rowNew["assessment_method"] = (objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.Absolut ? Translation.txt_absolut : objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.ISO1101 ? Translation.txt_iso_1101 : objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.EndPoints ? Translation.txt_end_points : objMeasurement.FirstFigure.AssessmentMethod == enmAssessmentMethod.LinearRegression ? Translation.txt_linear_regression : string.Empty); 
      // Device names come from FirstFigure. A device slot that is null prints as an empty string,
      // so the column gets text instead of staying unset.
      rowNew["measurement_device_x"]              = (objMeasurement.FirstFigure.MeasurementDeviceX == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceX.Name);
      // The _F1 and _F2 device slots are separate properties from the plain X device, and each is
      // checked for null on its own.
      rowNew["measurement_device_x_f1"]           = (objMeasurement.FirstFigure.MeasurementDeviceX_F1 == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceX_F1.Name);
      rowNew["measurement_device_x_f2"]           = (objMeasurement.FirstFigure.MeasurementDeviceX_F2 == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceX_F2.Name);
      rowNew["measurement_device_y"]              = (objMeasurement.FirstFigure.MeasurementDeviceY == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceY.Name);
      rowNew["measurement_device_z"]              = (objMeasurement.FirstFigure.MeasurementDeviceZ == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceZ.Name);
      rowNew["measurement_device_diagonal"]       = (objMeasurement.FirstFigure.MeasurementDeviceDiagonal == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceDiagonal.Name);
      rowNew["measurement_device_yaw"]            = (objMeasurement.FirstFigure.MeasurementDeviceYaw == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceYaw.Name);
      // Reference devices follow the same null-to-empty rule. The reference set has no yaw slot,
      // so only the measurement devices fill a yaw field.
      rowNew["reference_device_x"]                = (objMeasurement.FirstFigure.ReferenceDeviceX == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceX.Name);
      rowNew["reference_device_x_f1"]             = (objMeasurement.FirstFigure.ReferenceDeviceX_F1 == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceX_F1.Name);
      rowNew["reference_device_x_f2"]             = (objMeasurement.FirstFigure.ReferenceDeviceX_F2 == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceX_F2.Name);
      rowNew["reference_device_y"]                = (objMeasurement.FirstFigure.ReferenceDeviceY == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceY.Name);
      rowNew["reference_device_z"]                = (objMeasurement.FirstFigure.ReferenceDeviceZ == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceZ.Name);
      rowNew["reference_device_diagonal"]         = (objMeasurement.FirstFigure.ReferenceDeviceDiagonal == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceDiagonal.Name);
      // Each device's deviation is shown in the angle unit. A figure without that device leaves
      // the field empty.
      rowNew["standard_deviation_measurement_device_x"]             = (objMeasurement.FirstFigure.MeasurementDeviceX == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceX.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      // Every device, whatever its axis, reports its StandardDeviationHorizontal property here, so
      // the Y, Z, diagonal and yaw rows show that same property of their own device.
      rowNew["standard_deviation_measurement_device_x_f1"]          = (objMeasurement.FirstFigure.MeasurementDeviceX_F1 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceX_F1.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_measurement_device_x_f2"]          = (objMeasurement.FirstFigure.MeasurementDeviceX_F2 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceX_F2.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_measurement_device_y"]             = (objMeasurement.FirstFigure.MeasurementDeviceY == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceY.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_measurement_device_z"]             = (objMeasurement.FirstFigure.MeasurementDeviceZ == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceZ.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_measurement_device_diagonal"]      = (objMeasurement.FirstFigure.MeasurementDeviceDiagonal == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceDiagonal.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_measurement_device_yaw"]           = (objMeasurement.FirstFigure.MeasurementDeviceYaw == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceYaw.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_reference_device_x"]               = (objMeasurement.FirstFigure.ReferenceDeviceX == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceX.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_reference_device_x_f1"]            = (objMeasurement.FirstFigure.ReferenceDeviceX_F1 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceX_F1.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_reference_device_x_f2"]            = (objMeasurement.FirstFigure.ReferenceDeviceX_F2 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceX_F2.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_reference_device_y"]               = (objMeasurement.FirstFigure.ReferenceDeviceY == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceY.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_reference_device_z"]               = (objMeasurement.FirstFigure.ReferenceDeviceZ == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceZ.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      rowNew["standard_deviation_reference_device_diagonal"]        = (objMeasurement.FirstFigure.ReferenceDeviceDiagonal == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceDiagonal.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());
      // Step counts become plain text through ToString, with no unit and no postfix.
      rowNew["step_count_x"]                      = objMeasurement.FirstFigure.StepCountX.ToString();
      rowNew["step_count_x_ref"]                  = objMeasurement.FirstFigure.StepCountXREF.ToString();
      rowNew["step_count_y"]                      = objMeasurement.FirstFigure.StepCountY.ToString();
      rowNew["step_count_y_ref"]                  = objMeasurement.FirstFigure.StepCountYREF.ToString();
      rowNew["step_count_z"]                      = objMeasurement.FirstFigure.StepCountZ.ToString();
      rowNew["step_count_z_ref"]                  = objMeasurement.FirstFigure.StepCountZREF.ToString();
      rowNew["step_count_diagonal"]               = objMeasurement.FirstFigure.StepCountDiagonal.ToString();
      // Step distances go through LengthUnit.FromMeters with udtUnitFormat from the top. For
      // example, 0.1 m prints as 100 with the postfix when the length unit is millimetres.
      rowNew["step_distance_x"]                   = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceX).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_distance_x_ref"]               = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceXREF).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_distance_y"]                   = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceY).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_distance_y_ref"]               = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceYREF).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_distance_z"]                   = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZ).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_distance_z_ref"]               = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZREF).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_distance_diagonal"]            = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceDiagonal).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      // Step densities go into the row unconverted and unformatted, unlike the neighbouring
      // distances.
      rowNew["step_density_x"]                    = objMeasurement.FirstFigure.StepDensityX;
      rowNew["step_density_y"]                    = objMeasurement.FirstFigure.StepDensityY;
      rowNew["step_density_z"]                    = objMeasurement.FirstFigure.StepDensityZ;
      // The support-point distance and the object length, width and height use the same length
      // conversion, format and postfix as the step distances.
      rowNew["distance_centered_between_support_points"] = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.DistanceCenteredBetweenSupportPoints).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["object_length"]                     = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.ObjectLength).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["object_width"]                      = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.ObjectWidth).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["object_height"]                     = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.ObjectHeight).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      // The figure name is the first figure's, even though the loop below also inspects the names
      // of its children.
      rowNew["figure_name"]                       = objMeasurement.FirstFigure.FigureName;
      // This is the product version of the application printing the report.
      rowNew["software_version"]                  = System.Windows.Forms.Application.ProductVersion;

      // Step length is the step distance times the step count, converted after the multiplication.
      // For example, 0.1 m times 12 steps gives 1.2 m, shown as 1200 when the length unit is
      // millimetres.
      rowNew["step_length_x"]                     = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceX * objMeasurement.FirstFigure.StepCountX).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      // The reference and other axes repeat the product rule, each pairing its own distance with
      // its own count; a count of zero gives a length of 0 m before conversion.
      rowNew["step_length_x_ref"]                 = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceXREF * objMeasurement.FirstFigure.StepCountXREF).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_length_y"]                     = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceY * objMeasurement.FirstFigure.StepCountY).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_length_y_ref"]                 = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceYREF * objMeasurement.FirstFigure.StepCountYREF).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_length_z"]                     = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZ * objMeasurement.FirstFigure.StepCountZ).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      rowNew["step_length_z_ref"]                 = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZREF * objMeasurement.FirstFigure.StepCountZREF).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();
      // The diagonal length pairs StepDistanceDiagonal with StepCountDiagonal in the same way.
      rowNew["step_length_diagonal"]              = CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceDiagonal * objMeasurement.FirstFigure.StepCountDiagonal).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix();

      // WayOfMeasurement is stored as whatever text its ToString returns.
      rowNew["way_of_measurement"] = objMeasurement.FirstFigure.WayOfMeasurement.ToString();
      // The device state prints as "ABS" when the first figure is absolute and as "REL" otherwise.
      string strStateMeasurementDevice = (objMeasurement.FirstFigure.IsAbsolute ? "ABS" : "REL");
      // The local is used only for this one column.
      rowNew["state_measurement_device"] = strStateMeasurementDevice;

      // Every result column is first set to an empty string so that a figure with no matching
      // assessment prints blank instead of DBNull. The loop below only overwrites these, so a
      // field stays empty unless some figure supplies it. A new result column must also be added
      // to this list, or it stays DBNull whenever no assessment fills it.
      rowNew["straightness_x"] = string.Empty;
      rowNew["straightness_y"] = string.Empty;
      rowNew["straightness_z"] = string.Empty;
      rowNew["straightness_diagonal"] = string.Empty;
      rowNew["straightness_yaw"] = string.Empty;
      rowNew["flatness"] = string.Empty;
      // The support and plain F1/F2 flatness columns are filled by the FsupportF1F2 and
      // DirectionFsupport child branches, which tell the surfaces apart by figure name.
      rowNew["flatness_f1_support"] = string.Empty;
      rowNew["flatness_f2_support"] = string.Empty;
      rowNew["flatness_fsupport"] = string.Empty;
      rowNew["flatness_f1"] = string.Empty;
      rowNew["flatness_f2"] = string.Empty;
      // The three F parallelism columns are filled only from DirectionFsupportF1 and
      // DirectionFsupportF2 figures, chosen by the name of each value.
      rowNew["parallelism_f2_fsupport"] = string.Empty;
      rowNew["parallelism_f1_fsupport"] = string.Empty;
      rowNew["parallelism_f2_f1"] = string.Empty;
      // The plain coplanarity column comes from the generic mapping, while coplanarity_1 to
      // coplanarity_10 come from direction-selector figures by value position.
      rowNew["coplanarity"] = string.Empty;
      rowNew["coplanarity_1"] = string.Empty;
      rowNew["coplanarity_2"] = string.Empty;
      rowNew["coplanarity_3"] = string.Empty;
      rowNew["coplanarity_4"] = string.Empty;
      rowNew["coplanarity_5"] = string.Empty;
      rowNew["coplanarity_6"] = string.Empty;
      rowNew["coplanarity_7"] = string.Empty;
      rowNew["coplanarity_8"] = string.Empty;
      rowNew["coplanarity_9"] = string.Empty;
      rowNew["coplanarity_10"] = string.Empty;
      // The g pair columns run from g1_g2 to g5_g6, fifteen pairs in all, and are written by the
      // Coplanarity2 to Coplanarity6 reference compensation branches.
      rowNew["coplanarity_g1_g2"] = string.Empty;
      rowNew["coplanarity_g1_g3"] = string.Empty;
      rowNew["coplanarity_g2_g3"] = string.Empty;
      rowNew["coplanarity_g1_g4"] = string.Empty;
      rowNew["coplanarity_g2_g4"] = string.Empty;
      rowNew["coplanarity_g3_g4"] = string.Empty;
      rowNew["coplanarity_g1_g5"] = string.Empty;
      rowNew["coplanarity_g2_g5"] = string.Empty;
      rowNew["coplanarity_g3_g5"] = string.Empty;
      rowNew["coplanarity_g4_g5"] = string.Empty;
      rowNew["coplanarity_g1_g6"] = string.Empty;
      rowNew["coplanarity_g2_g6"] = string.Empty;
      rowNew["coplanarity_g3_g6"] = string.Empty;
      rowNew["coplanarity_g4_g6"] = string.Empty;
      rowNew["coplanarity_g5_g6"] = string.Empty;
      // closing_error_g1 to g6 use the same per-position suffix as the coplanarity compensation
      // children and the space figures under a direction selector.
      rowNew["closing_error"] = string.Empty;
      rowNew["closing_error_g1"] = string.Empty;
      rowNew["closing_error_g2"] = string.Empty;
      rowNew["closing_error_g3"] = string.Empty;
      rowNew["closing_error_g4"] = string.Empty;
      rowNew["closing_error_g5"] = string.Empty;
      rowNew["closing_error_g6"] = string.Empty;
      // The squareness, pitch, roll and yaw columns themselves are written only by the generic
      // mapping.
      rowNew["squareness"] = string.Empty;
      rowNew["pitch"] = string.Empty;
      rowNew["roll"] = string.Empty;
      rowNew["yaw"] = string.Empty;
      // The plain correction_index comes from the generic mapping, while the g and c variants come
      // from the child and direction-selector branches.
      rowNew["correction_index"] = string.Empty;
      rowNew["correction_index_g1"] = string.Empty;
      rowNew["correction_index_g2"] = string.Empty;
      rowNew["correction_index_g3"] = string.Empty;
      rowNew["correction_index_g4"] = string.Empty;
      rowNew["correction_index_g5"] = string.Empty;
      rowNew["correction_index_g6"] = string.Empty;
      // flatness_quality and flatness_norm are written together, from the same FlatnesQuality
      // value.
      rowNew["flatness_quality"] = string.Empty;
      rowNew["flatness_norm"] = string.Empty;
      // The ten straightness_l columns match the limit of 10 lines numbered under a direction
      // selector; UW-type parents also write them by list position.
      rowNew["straightness_l1"] = string.Empty;
      rowNew["straightness_l2"] = string.Empty;
      rowNew["straightness_l3"] = string.Empty;
      rowNew["straightness_l4"] = string.Empty;
      rowNew["straightness_l5"] = string.Empty;
      rowNew["straightness_l6"] = string.Empty;
      rowNew["straightness_l7"] = string.Empty;
      rowNew["straightness_l8"] = string.Empty;
      rowNew["straightness_l9"] = string.Empty;
      rowNew["straightness_l10"] = string.Empty;
      // The l parallelism columns take positions 1 to 3 of a UW4, UW6 or RotU-type figure's
      // values, and RoundnessI also writes parallelism_l2_l1.
      rowNew["parallelism_l2_l1"] = string.Empty;
      rowNew["parallelism_l3_l1"] = string.Empty;
      rowNew["parallelism_l4_l1"] = string.Empty;
      // Highest and lowest point are written only by the generic mapping.
      rowNew["highest_point"] = string.Empty;
      rowNew["lowest_point"] = string.Empty;
      // inclination and inclination_x both receive the X value, while Y and the resulting value
      // have their own columns.
      rowNew["inclination"] = string.Empty;
      rowNew["inclination_x"] = string.Empty;
      rowNew["inclination_y"] = string.Empty;
      rowNew["resulting_inclination"] = string.Empty;
      // P parallelism comes from SD-type figures by value position, and flatness_p1 to p4 from
      // their children by list position.
      rowNew["parallelism_p2_p1"] = string.Empty;
      rowNew["parallelism_p3_p1"] = string.Empty;
      rowNew["parallelism_p4_p1"] = string.Empty;
      rowNew["flatness_p1"] = string.Empty;
      rowNew["flatness_p2"] = string.Empty;
      rowNew["flatness_p3"] = string.Empty;
      rowNew["flatness_p4"] = string.Empty;
      rowNew["flatness_g1"] = string.Empty;
      rowNew["flatness_g2"] = string.Empty;
      rowNew["flatness_g3"] = string.Empty;
      rowNew["flatness_g4"] = string.Empty;
      rowNew["flatness_g5"] = string.Empty;
      rowNew["flatness_g6"] = string.Empty;
      // These four crossed straightness columns are written only for ParallelogramVW-type figures
      // whose parent has StraightnessRelative children.
      rowNew["straightness_l1_l1_l2"] = string.Empty;
      rowNew["straightness_l2_l1_l2"] = string.Empty;
      rowNew["straightness_l1_l2_l1"] = string.Empty;
      rowNew["straightness_l2_l2_l1"] = string.Empty;
      // Six deviation columns cover both directions for the three methods; the VW and VW_12
      // variants fill only the l1_l2 half.
      rowNew["deviation_l1_l2_iso1101"] = string.Empty;
      rowNew["deviation_l1_l2_endpoints"] = string.Empty;
      rowNew["deviation_l1_l2_linear_regression"] = string.Empty;
      rowNew["deviation_l2_l1_iso1101"] = string.Empty;
      rowNew["deviation_l2_l1_endpoints"] = string.Empty;
      rowNew["deviation_l2_l1_linear_regression"] = string.Empty;
      // The nine alignment help columns come from HeightDifferenceSupportPoints values by position
      // and, for positions 3 and 4, also by the figure's assessment method.
      rowNew["alignment_help_first_step_absolute"] = string.Empty;
      rowNew["alignment_help_first_step_iso1101"] = string.Empty;
      rowNew["alignment_help_first_step_endpoints"] = string.Empty;
      rowNew["alignment_help_first_step_linear_regression"] = string.Empty;
      rowNew["alignment_help_last_step_absolute"] = string.Empty;
      rowNew["alignment_help_last_step_iso1101"] = string.Empty;
      rowNew["alignment_help_last_step_endpoints"] = string.Empty;
      rowNew["alignment_help_last_step_linear_regression"] = string.Empty;
      rowNew["alignment_help_correction"] = string.Empty;
      // The vertical deflection columns are filled by FastRoundStandardDeviation_NoNestV2 figures
      // or by RelativeDeviationAngle assessments in the generic mapping.
      rowNew["vertical_deflection_x"] = string.Empty;
      rowNew["vertical_deflection_y"] = string.Empty;
      rowNew["resulting_vertical_deflection"] = string.Empty;
      // The c1 and c2 columns hold the first two circles: geometry comes from the figure-type
      // switch and results from the CircleSmall and direction-selector branches.
      rowNew["diameter_c1"] = string.Empty;
      rowNew["diameter_c2"] = string.Empty;
      rowNew["step_count_c1"] = string.Empty;
      rowNew["step_length_c1"] = string.Empty;
      rowNew["step_count_c2"] = string.Empty;
      rowNew["step_length_c2"] = string.Empty;
      rowNew["flatness_c1"] = string.Empty;
      rowNew["flatness_c2"] = string.Empty;
      rowNew["closing_error_c1"] = string.Empty;
      rowNew["closing_error_c2"] = string.Empty;
      rowNew["correction_index_c1"] = string.Empty;
      rowNew["correction_index_c2"] = string.Empty;
      rowNew["vertical_deflection_x_c1"] = string.Empty;
      rowNew["vertical_deflection_x_c2"] = string.Empty;
      rowNew["vertical_deflection_y_c1"] = string.Empty;
      rowNew["vertical_deflection_y_c2"] = string.Empty;
      // closing_error_x and closing_error_y are written only for OthogonalityRef figures.
      rowNew["closing_error_x"] = string.Empty;
      rowNew["closing_error_y"] = string.Empty;
      // The sweep columns stay empty unless some figure has OverallSweep set.
      rowNew["sweep_height"] = string.Empty;
      rowNew["sweep_interval"] = string.Empty;

      // Only the first figure and its direct children are visited, in that order. Grandchildren
      // are not walked. The order fixes which child becomes l1, l2, p1, g1 and so on below.
      List<CFigure> objFiguresList = new List<CFigure>();
      // The first figure goes in at index 0, which is why child positions, and the suffixes built
      // from them, start at 1.
      objFiguresList.Add(objMeasurement.FirstFigure);
      // ChildFigures is copied into the list once, so the loop below works on this copy of the
      // order.
      foreach (CFigure objFigure in objMeasurement.FirstFigure.ChildFigures)
      {
        objFiguresList.Add(objFigure);
      }
      // intStraighnessCount starts at -1 and goes up once per figure, before that figure's
      // assessments are read. So while assessments are handled it equals the figure's position in
      // objFiguresList: 0 for the first figure, 1 for its first child, 2 for the second child. The
      // "_l", "_p" and "_g" suffixes built from it below are therefore 1-based child numbers.
      int intStraighnessCount = -1;
      // intStraighnessIndex, intCenteredFigures and intSpaceFigures count Line, Circle and Space
      // figures over the whole list and are never reset between figures.
      int intStraighnessIndex = 0;
      int intCenteredFigures = 0;
      int intSpaceFigures = 0;
      // Every figure, the first one included, goes through the same sweep check, type switch and
      // assessment mapping.
      foreach (CFigure objFigure in objFiguresList)
      {
        try
        {
          // Each figure flagged for overall sweep overwrites the two sweep fields, so the last
          // such figure in the list wins.
          if (objFigure.OverallSweep)
          {
            // Sweep height uses the assessment unit and its format, while sweep interval uses the
            // length unit and udtUnitFormat, so the two can show different postfixes.
            rowNew["sweep_height"] = (CMeasurement.AssessmentUnit.FromMeters(objFigure.SweepHeight).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix());
            rowNew["sweep_interval"] = (CMeasurement.LengthUnit.FromMeters(objFigure.SweepInterval).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
          }
          // intStraighnessIndex counts the Line figures seen so far, this one included, for the
          // 1-based straightness suffix under a direction selector.
          if (objFigure.FigureType == enmFigureType.Line)
          {
            intStraighnessIndex++;
          }
          else if (objFigure.FigureType == enmFigureType.Circle)
          {
            // Circles are counted in list order. Only the first two fill the c1/c2 geometry
            // fields, and later circles leave them unchanged.
            intCenteredFigures++;
            // For example, if the only circles are the second and fourth children, the second
            // child makes the counter 1 and fills c1, and the fourth makes it 2 and fills c2.
            if (intCenteredFigures == 1)
            {
              // Diameter is twice the stored radius, converted afterwards: a radius of 0.05 m
              // gives 0.1 m, which prints as 100 with the postfix when the unit is millimetres.
              rowNew["diameter_c1"] = (CMeasurement.LengthUnit.FromMeters(objFigure.Radius * 2).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
              // A circle's step count and step length come from its X step properties.
              rowNew["step_count_c1"] = objFigure.StepCountX.ToString();
              rowNew["step_length_c1"] = (CMeasurement.LengthUnit.FromMeters(objFigure.StepDistanceX).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
            }
            else if (intCenteredFigures == 2)
            {
              rowNew["diameter_c2"] = (CMeasurement.LengthUnit.FromMeters(objFigure.Radius * 2).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
              rowNew["step_count_c2"] = objFigure.StepCountX.ToString();
              rowNew["step_length_c2"] = (CMeasurement.LengthUnit.FromMeters(objFigure.StepDistanceX).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
            }
          }
          else if (objFigure.FigureType == enmFigureType.Space)
          {
            // Space figures only advance their counter here; their results are placed later under
            // a direction selector.
            intSpaceFigures++;
          }
          else if (objFigure.FigureType == enmFigureType.FastRoundStandardDeviation_NoNestV2)
          {
            // These figure types overwrite the c1 or c2 diameter no matter how many circles were
            // counted, so their position in the list decides which value is printed.
            rowNew["diameter_c1"] = (CMeasurement.LengthUnit.FromMeters(objFigure.Radius * 2).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
          }
          else if (objFigure.FigureType == enmFigureType.DirectionL2L1)
          {
            // DirectionL2L1 figures overwrite the c2 diameter in the same way as the branch above
            // does for c1.
            rowNew["diameter_c2"] = (CMeasurement.LengthUnit.FromMeters(objFigure.Radius * 2).ToString(udtUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
          }
          // This must stay after the figure-type switch and before the assessment loop, because
          // the branches below both index objFiguresList with this counter and build column names
          // from it. For example, with the third child figure the counter is 3, so a
          // ParallelogramUW4 parent writes its straightness into "straightness_l3".
          intStraighnessCount++;
          // Only the assessments GetResultDisplayAssessments returns are printed; a figure with an
          // empty list adds no results but has still advanced the counters above.
          List<CAssessment> objAssessmentsList = objFigure.GetResultDisplayAssessments();
          foreach (CAssessment objAssessment in objAssessmentsList)
          {
            try
            {
              // strAssessment is reassigned for every value, so each branch below sees only the
              // current value's text.
              string strAssessment = string.Empty;
              int intAssessmentIndex = 0;
              // intAssessmentIndex is the 1-based position of the value within
              // objAssessment.AssessmentValues. Several branches pick the target column by this
              // position alone, so the order of AssessmentValues decides which field a value lands
              // in.
              foreach (CAssessmentValue objAssessmentValue in objAssessment.AssessmentValues)
              {
                intAssessmentIndex++;
                // Pitch, roll and yaw values are angles and are shown in the angle unit. Every
                // other value is a length in meters and is shown in the assessment unit. For
                // example, a length of 0.000012 m shown in micrometres prints as "12" plus the
                // unit postfix, with the digits set by the format string.
                if (objAssessment.AssessmentType == enmAssessmentType.Pitch || objAssessment.AssessmentType == enmAssessmentType.Roll || objAssessment.AssessmentType == enmAssessmentType.Yaw)
                {
                  strAssessment = CMeasurement.AngleUnit.ConvertTo(objAssessmentValue.AssessmentValue).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix();
                }
                else
                {
                  strAssessment = CMeasurement.AssessmentUnit.FromMeters(objAssessmentValue.AssessmentValue).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix();
                }

                // For flatness quality, the printed field is the value's name and not its number.
                // The formatted number computed above is thrown away for this type.
                if (objAssessment.AssessmentType == enmAssessmentType.FlatnesQuality)
                {
                  // Because FlatnesQuality is tested first in this chain, its values skip every
                  // figure-specific branch and go straight to the generic flatness_quality field.
                  strAssessment = objAssessmentValue.AssessmentName;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.HeightDifferenceSupportPoints)
                {
                  // Support-point values have no continue, so each also reaches the generic
                  // mapping, which has no case for this type and writes nothing more.
                  if (intAssessmentIndex == 1)
                  {
                    rowNew["alignment_help_first_step_absolute"] = strAssessment;
                  }
                  else if (intAssessmentIndex == 2)
                  {
                    rowNew["alignment_help_last_step_absolute"] = strAssessment;
                  }
                  else if (intAssessmentIndex == 3)
                  {
                    // Positions 3 and 4 depend on the figure's method; with the Absolut method or
                    // any method not listed, they write nothing.
                    if (objFigure.AssessmentMethod == enmAssessmentMethod.ISO1101)
                      rowNew["alignment_help_first_step_iso1101"] = strAssessment;
                    else if (objFigure.AssessmentMethod == enmAssessmentMethod.EndPoints)
                      rowNew["alignment_help_first_step_endpoints"] = strAssessment;
                    else if (objFigure.AssessmentMethod == enmAssessmentMethod.LinearRegression)
                      rowNew["alignment_help_first_step_linear_regression"] = strAssessment;
                  }
                  else if (intAssessmentIndex == 4)
                  {
                    if (objFigure.AssessmentMethod == enmAssessmentMethod.ISO1101)
                      rowNew["alignment_help_last_step_iso1101"] = strAssessment;
                    else if (objFigure.AssessmentMethod == enmAssessmentMethod.EndPoints)
                      rowNew["alignment_help_last_step_endpoints"] = strAssessment;
                    else if (objFigure.AssessmentMethod == enmAssessmentMethod.LinearRegression)
                      rowNew["alignment_help_last_step_linear_regression"] = strAssessment;
                  }
                  else if (intAssessmentIndex == 5)
                  {
                    // Positions beyond 5 are ignored for this assessment type.
                    rowNew["alignment_help_correction"] = strAssessment;
                  }
                }
                else if (objFigure.FigureType == enmFigureType.DirectionFsupportF1 || objFigure.FigureType == enmFigureType.DirectionFsupportF2)
                {
                  // Parallelism values are told apart by the value's name. A name with F2 or FB
                  // but neither F1 nor FA goes to F2-to-support. The mirror case goes to
                  // F1-to-support. A name holding one of each goes to F2-to-F1. A name matching
                  // none of these falls through to the generic mapping.
                  if ((objAssessmentValue.AssessmentName.Contains("F2") || objAssessmentValue.AssessmentName.Contains("FB")) && (!objAssessmentValue.AssessmentName.Contains("F1") && !objAssessmentValue.AssessmentName.Contains("FA")))
                  {
                    // Contains is case-sensitive. For example, "F2 - REF" writes
                    // parallelism_f2_fsupport, "F1 - REF" writes parallelism_f1_fsupport, and "FA
                    // - FB" holds one of each and writes parallelism_f2_f1.
                    rowNew["parallelism_f2_fsupport"] = strAssessment;
                    continue;
                  }
                  else if ((objAssessmentValue.AssessmentName.Contains("F1") || objAssessmentValue.AssessmentName.Contains("FA")) && (!objAssessmentValue.AssessmentName.Contains("F2") && !objAssessmentValue.AssessmentName.Contains("FB")))
                  {
                    rowNew["parallelism_f1_fsupport"] = strAssessment;
                    continue;
                  }
                  else if ((objAssessmentValue.AssessmentName.Contains("F1") || objAssessmentValue.AssessmentName.Contains("FA")) && (objAssessmentValue.AssessmentName.Contains("F2") || objAssessmentValue.AssessmentName.Contains("FB")))
                  {
                    // Only these three name cases use continue; everything else on these figure
                    // types drops into the generic mapping.
                    rowNew["parallelism_f2_f1"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.ParallelogramUW4 || objFigure.BaseFigure == enmBaseFigures.ParallelogramUW6 || objFigure.BaseFigure == enmBaseFigures.ParallelogramRotU || objFigure.BaseFigure == enmBaseFigures.ParallelogramRotUNoBottomStep || objFigure.BaseFigure == enmBaseFigures.CompensateParallelogramRotU)
                {
                  // Positions 1 to 3 are the L2, L3 and L4 parallelism against L1; a fourth value
                  // or later has no continue and falls through to the generic mapping.
                  if (intAssessmentIndex == 1)
                  {
                    rowNew["parallelism_l2_l1"] = strAssessment;
                    continue;
                  }
                  else if (intAssessmentIndex == 2)
                  {
                    rowNew["parallelism_l3_l1"] = strAssessment;
                    continue;
                  }
                  else if (intAssessmentIndex == 3)
                  {
                    rowNew["parallelism_l4_l1"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.ParallelogramSD || objFigure.BaseFigure == enmBaseFigures.ParallelogramSDI || objFigure.BaseFigure == enmBaseFigures.ParallelogramSDII || objFigure.BaseFigure == enmBaseFigures.ParallelogramSDII_nr || objFigure.BaseFigure == enmBaseFigures.CompensateParallelogramSDII || objFigure.BaseFigure == enmBaseFigures.CompensateParallelogramSDII_nr)
                {
                  // SD-type figures map positions 1 to 3 to P2, P3 and P4 against P1 the same way,
                  // with later positions falling through.
                  if (intAssessmentIndex == 1)
                  {
                    rowNew["parallelism_p2_p1"] = strAssessment;
                    continue;
                  }
                  else if (intAssessmentIndex == 2)
                  {
                    rowNew["parallelism_p3_p1"] = strAssessment;
                    continue;
                  }
                  else if (intAssessmentIndex == 3)
                  {
                    rowNew["parallelism_p4_p1"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.ParallelogramVW || objFigure.BaseFigure == enmBaseFigures.ParallelogramVW_12 || objFigure.BaseFigure == enmBaseFigures.ParallelogramVW_15)
                {
                  // Only RelativeDeviationLength and Squareness are handled specially here; other
                  // assessment types, and RelativeDeviationLength in Y or diagonal directions,
                  // reach the generic mapping.
                  if (objAssessment.AssessmentType == enmAssessmentType.RelativeDeviationLength)
                  {
                    if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                    {
                      // When the parent has StraightnessRelative children, the first and last such
                      // child fill the crossed L1/L2 fields. The X direction of the first child
                      // goes to "straightness_l2_l1_l2", and the X direction of the last child
                      // goes to "straightness_l1_l2_l1". A single such child counts as both first
                      // and last and matches the first test. Without such siblings, the value
                      // fills both "straightness_l1" and "straightness_x".
                      if (objFigure.ParentFigure != null && objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.StraightnessRelative).Count() > 0)
                      {
                        // First and Last pick the first and last StraightnessRelative children in
                        // ChildFigures order, and each test runs the Where filter again.
                        if (objFigure == objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.StraightnessRelative).First())
                        {
                          rowNew["straightness_l2_l1_l2"] = strAssessment;
                        }
                        else if (objFigure == objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.StraightnessRelative).Last())
                        {
                          rowNew["straightness_l1_l2_l1"] = strAssessment;
                        }
                      }
                      else
                      {
                        // The chained assignment writes the same text into both columns.
                        rowNew["straightness_l1"] = rowNew["straightness_x"] = strAssessment;
                      }
                      // The continue runs in every case here, so a figure that is neither the
                      // first nor the last of those relative children has its X value dropped.
                      continue;
                    }
                    // Z direction mirror of the X block above. The first relative child fills
                    // "straightness_l1_l1_l2" and the last fills "straightness_l2_l2_l1".
                    // Otherwise the value fills both "straightness_l2" and "straightness_z".
                    if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticZ || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicZ)
                    {
                      if (objFigure.ParentFigure != null && objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.StraightnessRelative).Count() > 0)
                      {
                        if (objFigure == objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.StraightnessRelative).First())
                        {
                          rowNew["straightness_l1_l1_l2"] = strAssessment;
                        }
                        else if (objFigure == objFigure.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.StraightnessRelative).Last())
                        {
                          rowNew["straightness_l2_l2_l1"] = strAssessment;
                        }
                      }
                      else
                      {
                        // Z values go to L2 and X values to L1, so one figure with both directions
                        // can fill both.
                        rowNew["straightness_l2"] = rowNew["straightness_z"] = strAssessment;
                      }
                      continue;
                    }
                  }
                  else if (objAssessment.AssessmentType == enmAssessmentType.Squareness)
                  {
                    // The VW and VW_12 variants report only the L1-to-L2 deviation. The method is
                    // recognised by the translated method name inside the value's name, so these
                    // matches follow the language the names were built in. A value naming no known
                    // method is dropped here by the continue.
                    if (objFigure.BaseFigure == enmBaseFigures.ParallelogramVW || objFigure.BaseFigure == enmBaseFigures.ParallelogramVW_12)
                    {
                      if (objAssessmentValue.AssessmentName.Contains(Translation.txt_iso_1101))
                      {
                        rowNew["deviation_l1_l2_iso1101"] = strAssessment;
                      }
                      else if (objAssessmentValue.AssessmentName.Contains(Translation.txt_end_points))
                      {
                        rowNew["deviation_l1_l2_endpoints"] = strAssessment;
                      }
                      else if (objAssessmentValue.AssessmentName.Contains(Translation.txt_linear_regression))
                      {
                        rowNew["deviation_l1_l2_linear_regression"] = strAssessment;
                      }
                      continue;
                    }
                    else
                    {
                      // For the remaining VW base, ParallelogramVW_15, a value whose name has none
                      // of the three method names skips every continue and reaches the generic
                      // squareness field.
                      if (objAssessmentValue.AssessmentName.Contains(Translation.txt_iso_1101))
                      {
                        // The other variants report both directions. "L1 ->" and "L2 ->" inside
                        // the name select the direction, and a name with neither is dropped.
                        if (objAssessmentValue.AssessmentName.Contains("L1 ->"))
                        {
                          rowNew["deviation_l1_l2_iso1101"] = strAssessment;
                        }
                        else if (objAssessmentValue.AssessmentName.Contains("L2 ->"))
                        {
                          rowNew["deviation_l2_l1_iso1101"] = strAssessment;
                        }
                        continue;
                      }
                      else if (objAssessmentValue.AssessmentName.Contains(Translation.txt_end_points))
                      {
                        if (objAssessmentValue.AssessmentName.Contains("L1 ->"))
                        {
                          rowNew["deviation_l1_l2_endpoints"] = strAssessment;
                        }
                        else if (objAssessmentValue.AssessmentName.Contains("L2 ->"))
                        {
                          rowNew["deviation_l2_l1_endpoints"] = strAssessment;
                        }
                        continue;
                      }
                      else if (objAssessmentValue.AssessmentName.Contains(Translation.txt_linear_regression))
                      {
                        if (objAssessmentValue.AssessmentName.Contains("L1 ->"))
                        {
                          rowNew["deviation_l1_l2_linear_regression"] = strAssessment;
                        }
                        else if (objAssessmentValue.AssessmentName.Contains("L2 ->"))
                        {
                          rowNew["deviation_l2_l1_linear_regression"] = strAssessment;
                        }
                        continue;
                      }
                    }
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.Coplanarity2RefCompensation)
                {
                  // Every value of a two-reference compensation overwrites the same column, so
                  // only the last value stays.
                  rowNew["coplanarity_g1_g2"] = strAssessment;
                  continue;
                }
                else if (objFigure.BaseFigure == enmBaseFigures.Coplanarity3RefCompensation)
                {
                  // The column name is built from the value's position. For example, position 2 on
                  // a three-reference compensation writes "coplanarity_g2_g3". The pairs that
                  // exist as columns are g1 to g5 against a higher g.
                  rowNew["coplanarity_g" + intAssessmentIndex.ToString() + "_g3"] = strAssessment;
                  continue;
                }
                else if (objFigure.BaseFigure == enmBaseFigures.Coplanarity4RefCompensation)
                {
                  // For example, position 3 on a four-reference compensation writes
                  // coplanarity_g3_g4.
                  rowNew["coplanarity_g" + intAssessmentIndex.ToString() + "_g4"] = strAssessment;
                  continue;
                }
                else if (objFigure.BaseFigure == enmBaseFigures.Coplanarity5RefCompensation)
                {
                  // For example, position 4 on a five-reference compensation writes
                  // coplanarity_g4_g5.
                  rowNew["coplanarity_g" + intAssessmentIndex.ToString() + "_g5"] = strAssessment;
                  continue;
                }
                else if (objFigure.BaseFigure == enmBaseFigures.Coplanarity6RefCompensation)
                {
                  // For example, position 5 on a six-reference compensation writes
                  // coplanarity_g5_g6.
                  rowNew["coplanarity_g" + intAssessmentIndex.ToString() + "_g6"] = strAssessment;
                  continue;
                }
                else if (objFigure.BaseFigure == enmBaseFigures.RoundnessII)
                {
                  // For RoundnessII, the first value goes to the X straightness field and the
                  // second to the yaw field. Further values fall through to the generic mapping.
                  if (intAssessmentIndex == 1)
                  {
                    rowNew["straightness_x"] = strAssessment;
                    continue;
                  }
                  else if (intAssessmentIndex == 2)
                  {
                    rowNew["straightness_yaw"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.RoundnessI)
                {
                  // For RoundnessI, Up lines give L1 at position 1 and yaw at position 2, and Down
                  // lines give L2. Parallelism and flatness are checked only when the line type is
                  // neither Up nor Down.
                  if (objAssessment.LineType == enmLineType.Up)
                  {
                    // An Up line's third or later value falls through to the generic mapping.
                    if (intAssessmentIndex == 1)
                    {
                      rowNew["straightness_l1"] = strAssessment;
                      continue;
                    }
                    else if (intAssessmentIndex == 2)
                    {
                      rowNew["straightness_yaw"] = strAssessment;
                      continue;
                    }
                  }
                  else if (objAssessment.LineType == enmLineType.Down)
                  {
                    // Every Down value writes straightness_l2, so the last one stays.
                    rowNew["straightness_l2"] = strAssessment;
                    continue;
                  }
                  else if (objAssessment.AssessmentType == enmAssessmentType.ParallelismOfLines)
                  {
                    rowNew["parallelism_l2_l1"] = strAssessment;
                    continue;
                  }
                  else if (objAssessment.AssessmentType == enmAssessmentType.FlatnessFit)
                  {
                    rowNew["flatness"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.Triangle || objFigure.BaseFigure == enmBaseFigures.Circle || objFigure.BaseFigure == enmBaseFigures.Polygon)
                {
                  // Lines that are neither Up nor Down fall through to the generic mapping.
                  if (objAssessment.LineType == enmLineType.Up)
                  {
                    // Each Up value overwrites straightness_l1, leaving the last one.
                    rowNew["straightness_l1"] = strAssessment;
                    continue;
                  }
                  else if (objAssessment.LineType == enmLineType.Down)
                  {
                    rowNew["straightness_l2"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.BaseFigure == enmBaseFigures.OthogonalityRef)
                {
                  // For this reference base, closing errors are split by direction into X and Y.
                  // Any other assessment type falls through.
                  if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                  {
                    // The continue runs for every closing error here, so a closing error in any
                    // other direction is dropped instead of reaching the generic closing_error
                    // field.
                    if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                    {
                      rowNew["closing_error_x"] = strAssessment;
                    }
                    else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticY || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicY)
                    {
                      rowNew["closing_error_y"] = strAssessment;
                    }
                    continue;
                  }
                }
                else if (objFigure.FigureType == enmFigureType.FastRoundStandardDeviation_NoNestV2)
                {
                  // This block is reached only if none of the assessment-type and base-figure
                  // tests above matched, since the chain checks those before this figure type.
                  if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                  {
                    rowNew["vertical_deflection_x"] = strAssessment;
                    continue;
                  }
                  else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticY || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicY)
                  {
                    rowNew["vertical_deflection_y"] = strAssessment;
                    continue;
                  }
                  else if ((int)objAssessment.MeasurementDirection == 255)
                  {
                    // Directions other than X, Y and the integer value 255 fall through to the
                    // generic mapping.
                    rowNew["resulting_vertical_deflection"] = strAssessment;
                    continue;
                  }
                }
                else if (objFigure.FigureType == enmFigureType.DirectionSelector)
                {
                  // Assessment types other than CoplanarityAssessment on a direction-selector
                  // figure fall through to the generic mapping.
                  if (objAssessment.AssessmentType == enmAssessmentType.CoplanarityAssessment)
                  {
                    // Only positions 1 to 10 have "coplanarity_n" columns. Higher positions skip
                    // the continue and reach the generic "coplanarity" field.
                    if (intAssessmentIndex <= 10)
                    {
                      // For example, the third value writes coplanarity_3.
                      rowNew["coplanarity_" + intAssessmentIndex.ToString()] = strAssessment;
                      continue;
                    }
                  }
                }
                else if (objFigure.ParentFigure != null)
                {
                  // The parent-based branches are reached only when the figure itself matched none
                  // of the branches above, so a child whose own base or type is handled there
                  // never gets its parent's mapping.
                  if (objFigure.ParentFigure.FigureType == enmFigureType.FsupportF1F2)
                  {
                    // Names holding only one of F1/F2, and not exactly "F1" or "F2", are the
                    // support-side surfaces. A name that is exactly "F1" or "F2", after trimming,
                    // reaches the plain flatness fields below.
                    if (objFigure.FigureName.Contains("F1") && !objFigure.FigureName.Contains("F2") && objFigure.FigureName.Trim() != "F1" && objFigure.FigureName.Trim() != "F2")
                    {
                      // For example, "F1 top" writes flatness_f1_support, " F1 " trims to F1 and
                      // writes flatness_f1, and a name holding both F1 and F2 also writes
                      // flatness_f1 because the F1 test comes before the F2 test.
                      rowNew["flatness_f1_support"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("F2") && !objFigure.FigureName.Contains("F1") && objFigure.FigureName.Trim() != "F1" && objFigure.FigureName.Trim() != "F2")
                    {
                      rowNew["flatness_f2_support"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("F1"))
                    {
                      rowNew["flatness_f1"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("F2"))
                    {
                      rowNew["flatness_f2"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("L1"))
                    {
                      // L1 and L2 are tried only for names that hold neither F1 nor F2.
                      rowNew["straightness_l1"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("L2"))
                    {
                      rowNew["straightness_l2"] = strAssessment;
                      continue;
                    }
                  }
                  else if (objFigure.ParentFigure.FigureType == enmFigureType.DirectionFsupportF1 || objFigure.ParentFigure.FigureType == enmFigureType.DirectionFsupportF2)
                  {
                    // The support checks must come before the single-letter tests, because
                    // "Auflage" and "REF" names also contain "A" or another letter. Moving them
                    // down would send support values into "flatness_f1". Any name containing a
                    // capital A, for example, lands in F1.
                    if (objFigure.FigureName.Contains("F " + Translation.txt_support) || objFigure.FigureName.Contains("Auflage") || objFigure.FigureName.Contains("REF"))
                    {
                      // The support marker is "F " followed by the translated support word, so it
                      // follows the active language, while "Auflage" and "REF" are fixed strings.
                      rowNew["flatness_fsupport"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("F1") || objFigure.FigureName.Contains("A"))
                    {
                      rowNew["flatness_f1"] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureName.Contains("F2") || objFigure.FigureName.Contains("B"))
                    {
                      // A name with B but no A, F1 or support marker lands in F2; a name matching
                      // none of these tests leaves its value to the generic mapping.
                      rowNew["flatness_f2"] = strAssessment;
                      continue;
                    }
                  }
                  else if (objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramUW4 || objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramUW6 || objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramRotU || objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramRotUNoBottomStep || objFigure.ParentFigure.BaseFigure == enmBaseFigures.CompensateParallelogramRotU)
                  {
                    // This comparison holds for the current figure, since the counter is its own
                    // index. The straightness suffix is the figure's position, so the second child
                    // writes "straightness_l2".
                    if (objFigure == objFiguresList[intStraighnessCount])
                    {
                      // For example, the fourth child in the list writes straightness_l4.
                      rowNew["straightness_l" + intStraighnessCount.ToString()] = strAssessment;
                      continue;
                    }
                  }
                  else if (objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramSD || objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramSDI || objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramSDII || objFigure.ParentFigure.BaseFigure == enmBaseFigures.ParallelogramSDII_nr || objFigure.ParentFigure.BaseFigure == enmBaseFigures.CompensateParallelogramSDII || objFigure.ParentFigure.BaseFigure == enmBaseFigures.CompensateParallelogramSDII_nr)
                  {
                    // Same index rule, writing "flatness_p" plus the figure's position.
                    if (objFigure == objFiguresList[intStraighnessCount])
                    {
                      // The reset list ends at flatness_p4, covering children at positions 1 to 4.
                      rowNew["flatness_p" + intStraighnessCount.ToString()] = strAssessment;
                      continue;
                    }
                  }
                  else if (objFigure.ParentFigure.BaseFigure == enmBaseFigures.Coplanarity2RefCompensation || objFigure.ParentFigure.BaseFigure == enmBaseFigures.Coplanarity3RefCompensation || objFigure.ParentFigure.BaseFigure == enmBaseFigures.Coplanarity4RefCompensation || objFigure.ParentFigure.BaseFigure == enmBaseFigures.Coplanarity5RefCompensation || objFigure.ParentFigure.BaseFigure == enmBaseFigures.Coplanarity6RefCompensation)
                  {
                    // Same index rule, writing the "g" columns by the figure's position for
                    // flatness, closing error and correction index. Other assessment types fall
                    // through.
                    if (objFigure == objFiguresList[intStraighnessCount])
                    {
                      if (objAssessment.AssessmentType == enmAssessmentType.FlatnessFit)
                      {
                        // With g columns up to g6, children at positions 1 to 6 each get their own
                        // flatness, closing error and correction index.
                        rowNew["flatness_g" + intStraighnessCount.ToString()] = strAssessment;
                        continue;
                      }
                      else if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                      {
                        rowNew["closing_error_g" + intStraighnessCount.ToString()] = strAssessment;
                        continue;
                      }
                      else if (objAssessment.AssessmentType == enmAssessmentType.Corrective)
                      {
                        rowNew["correction_index_g" + intStraighnessCount.ToString()] = strAssessment;
                        continue;
                      }
                    }
                  }
                  else if (objFigure.BaseFigure == enmBaseFigures.CircleSmall && intCenteredFigures <= 2)
                  {
                    // The CircleSmall test looks at the figure's own base but sits inside the
                    // parent test, so it applies only to a figure with a parent for which none of
                    // the parent branches above matched.
                    if (objAssessment.AssessmentType == enmAssessmentType.FlatnessFit)
                    {
                      // The suffix is the number of Circle-type figures seen so far, so a
                      // CircleSmall that is the second circle in the list writes flatness_c2.
                      rowNew["flatness_c" + intCenteredFigures.ToString()] = strAssessment;
                    }
                    else if (objAssessment.AssessmentType == enmAssessmentType.Corrective)
                    {
                      rowNew["correction_index_c" + intCenteredFigures.ToString()] = strAssessment;
                    }
                    else if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                    {
                      rowNew["closing_error_c" + intCenteredFigures.ToString()] = strAssessment;
                    }
                    else if (objAssessment.AssessmentType == enmAssessmentType.RelativeDeviationAngle)
                    {
                      // Angle deviations in X or Y go to this circle's deflection fields; other
                      // directions write nothing.
                      if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                        rowNew["vertical_deflection_x_c" + intCenteredFigures.ToString()] = strAssessment;
                      else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticY || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicY)
                        rowNew["vertical_deflection_y_c" + intCenteredFigures.ToString()] = strAssessment;
                    }
                    // This continue runs for every assessment type, so a CircleSmall value of any
                    // other type is dropped instead of being mapped generically.
                    continue;
                  }
                  else if (objFigure.ParentFigure.FigureType == enmFigureType.DirectionSelector)
                  {
                    // Under a direction selector, suffixes come from per-type counters and not
                    // from the list position. Lines are numbered 1 to 10 by their order among
                    // lines, circles 1 to 2, and space figures 1 to 6. Anything beyond those
                    // limits falls through to the generic fields.
                    if (objFigure.FigureType == enmFigureType.Line && intStraighnessIndex <= 10 && objAssessment.AssessmentType == enmAssessmentType.RelativeDeviationLength)
                    {
                      // For example, if the first figure is not a line and the children are a
                      // line, a circle and a line, the second line has intStraighnessIndex 2 and
                      // writes straightness_l2.
                      rowNew["straightness_l" + intStraighnessIndex.ToString()] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureType == enmFigureType.Circle && intCenteredFigures <= 2 && objAssessment.AssessmentType == enmAssessmentType.FlatnessFit)
                    {
                      // The circle number is the same counter the c1/c2 geometry used, so one
                      // circle's results and geometry share a suffix.
                      rowNew["flatness_c" + intCenteredFigures.ToString()] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureType == enmFigureType.Circle && intCenteredFigures <= 2 && objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                    {
                      rowNew["closing_error_c" + intCenteredFigures.ToString()] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureType == enmFigureType.Circle && intCenteredFigures <= 2 && objAssessment.AssessmentType == enmAssessmentType.Corrective)
                    {
                      rowNew["correction_index_c" + intCenteredFigures.ToString()] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureType == enmFigureType.Space && intSpaceFigures <= 6 && objAssessment.AssessmentType == enmAssessmentType.FlatnessFit)
                    {
                      // For example, the third Space figure in the list writes flatness_g3,
                      // closing_error_g3 or correction_index_g3.
                      rowNew["flatness_g" + intSpaceFigures.ToString()] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureType == enmFigureType.Space && intSpaceFigures <= 6 && objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                    {
                      rowNew["closing_error_g" + intSpaceFigures.ToString()] = strAssessment;
                      continue;
                    }
                    else if (objFigure.FigureType == enmFigureType.Space && intSpaceFigures <= 6 && objAssessment.AssessmentType == enmAssessmentType.Corrective)
                    {
                      rowNew["correction_index_g" + intSpaceFigures.ToString()] = strAssessment;
                      continue;
                    }
                  }
                }

                // This is the generic mapping by assessment type and direction. It is reached only
                // when none of the figure-specific branches above executed a continue. A branch
                // that matches the figure but not the value, or that has no continue (the
                // support-point, closing-error-reference and direction-selector coplanarity cases
                // beyond 10), drops through to here. It can then also fill the general field, such
                // as "straightness_x" or "coplanarity".
                if (objAssessment.AssessmentType == enmAssessmentType.RelativeDeviationLength)
                {
                  // RelativeDeviationLength in a direction none of these tests lists writes
                  // nothing.
                  if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                    rowNew["straightness_x"] = strAssessment;
                  else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticY || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicY)
                    rowNew["straightness_y"] = strAssessment;
                  else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticZ || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicZ)
                    rowNew["straightness_z"] = strAssessment;
                  else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Diagonal || objAssessment.MeasurementDirection == enmMeasurementDirection.DiagonalNegative)
                    rowNew["straightness_diagonal"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.FlatnessFit)
                {
                  // Flatness, coplanarity, closing error and correction index each have one
                  // general column that any figure reaching here overwrites, so the last such
                  // value in list order is printed.
                  rowNew["flatness"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.CoplanarityAssessment)
                {
                  rowNew["coplanarity"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                {
                  rowNew["closing_error"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Squareness)
                {
                  rowNew["squareness"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Pitch)
                {
                  // Pitch, roll and yaw values arrive already in the angle unit from the
                  // conversion at the top of the value loop.
                  rowNew["pitch"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Roll)
                {
                  rowNew["roll"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Yaw)
                {
                  rowNew["yaw"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.RelativeDeviationAngle)
                {
                  if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                    rowNew["vertical_deflection_x"] = strAssessment;
                  else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticY || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicY)
                    rowNew["vertical_deflection_y"] = strAssessment;
                  else if ((int)objAssessment.MeasurementDirection == 255)
                    rowNew["resulting_vertical_deflection"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Corrective)
                {
                  rowNew["correction_index"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.FlatnesQuality)
                {
                  // The text here is the value's name, set by the FlatnesQuality step earlier in
                  // this iteration.
                  rowNew["flatness_quality"] = strAssessment;
                  // The norm text is read from the value's Tag through a CDatabase cast. If that
                  // cast throws, the catch below traces it and the rest of this assessment's
                  // values are skipped.
                  rowNew["flatness_norm"] = Convert.ToString(((CDatabase)objAssessmentValue).Tag);
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Highest)
                {
                  // Highest and lowest point are written as converted assessment values.
                  rowNew["highest_point"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Lowest)
                {
                  rowNew["lowest_point"] = strAssessment;
                }
                else if (objAssessment.AssessmentType == enmAssessmentType.Inclination)
                {
                  // X inclination fills both the plain and the _x column through the chained
                  // assignment.
                  if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticX || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicX || objAssessment.MeasurementDirection == enmMeasurementDirection.Horizontal)
                    rowNew["inclination"] = rowNew["inclination_x"] = strAssessment;
                  else if (objAssessment.MeasurementDirection == enmMeasurementDirection.StaticY || objAssessment.MeasurementDirection == enmMeasurementDirection.DynamicY)
                    rowNew["inclination_y"] = strAssessment;
                  else if ((int)objAssessment.MeasurementDirection == 255)
                    rowNew["resulting_inclination"] = strAssessment;
                }
              }
            }
            catch (Exception ex)
            {
              // A failing assessment is traced and skipped so that the other assessments of the
              // same figure still fill their fields.
              ErrorEventArguments oError = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
              // The trace names this method through reflection on the current method.
              CTrace.TraceException(this, oError);
            }
          }
        }
        catch (Exception ex)
        {
          // A failing figure is traced and skipped so that later figures are still read. Values
          // written before the failure stay in the row.
          ErrorEventArguments oError = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
          // This catch also covers the sweep and type switch code that runs before the assessment
          // loop.
          CTrace.TraceException(this, oError);
        }
      }

      // Labels and values for the a1 to a9 fields are copied as stored, after all figure results
      // are in place.
      rowNew["a1_label"] = objMeasurement.A1Label;
      // The labels are copied as stored, with no translation applied.
      rowNew["a2_label"] = objMeasurement.A2Label;
      rowNew["a3_label"] = objMeasurement.A3Label;
      rowNew["a4_label"] = objMeasurement.A4Label;
      rowNew["a5_label"] = objMeasurement.A5Label;
      rowNew["a6_label"] = objMeasurement.A6Label;
      rowNew["a7_label"] = objMeasurement.A7Label;
      rowNew["a8_label"] = objMeasurement.A8Label;
      rowNew["a9_label"] = objMeasurement.A9Label;

      // The a1 to a9 values are copied without any unit conversion or formatting.
      rowNew["a1"] = objMeasurement.A1;
      rowNew["a2"] = objMeasurement.A2;
      rowNew["a3"] = objMeasurement.A3;
      rowNew["a4"] = objMeasurement.A4;
      rowNew["a5"] = objMeasurement.A5;
      rowNew["a6"] = objMeasurement.A6;
      rowNew["a7"] = objMeasurement.A7;
      rowNew["a8"] = objMeasurement.A8;
      rowNew["a9"] = objMeasurement.A9;

      // The row joins the table only here, after every field is set. No row is added unless
      // execution gets this far.
      dtMeasurementDescription.Rows.Add(rowNew);
    }
  }
}
