/*
 * Fills the texts of a report's FixReportTexts elements with data from the current measurement,
 * and returns the report layout as one XML string. Elements from all report sections are handled
 * in a single flat list. Names lose characters that are not letters or digits. Texts first get
 * scalar values from the measurement and its first figure, then assessment values gathered by
 * walking the first figure and its direct children. Each value is routed by assessment type,
 * figure type, base figure, parent, direction, name or position, and values that no branch claims
 * fall into a generic switch. Because tokens are replaced wholesale, the first write wins, and
 * unfilled tokens are blanked afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace Calsaria.Mts.App
{
    internal partial class CReportPrinter : CMts
    {
        /// <summary>
        /// Builds the report definition for the current measurement. Every FixReportTexts element
        /// gets its $-placeholders replaced with formatted measurement data. Whatever the data did
        /// not fill is then blanked. Finally the localized layout is loaded and updated, and
        /// returned as an XML string. The element texts are changed in place, so a second call
        /// finds no placeholders left to fill in them.
        /// </summary>
        private string GetReportDefinition()
        {
            // Get length unit format //
            UnitFormatSettings objLengthUnitFormat = CMeasurement.LengthUnitFormat;
            // Get all report elements //
            List<CReportSection> _listReportSections = rc.ReportSections;
            // Flattens all sections into one list, so every element is processed once, whatever
            // section it belongs to. An empty section list gives an empty list, and the loop then
            // does nothing.
            List<CReportElement> _listReportElements = _listReportSections.SelectMany(rs => rs.ReportElements).ToList();

            // Replace $-values with current measurement data //
            foreach (CReportElement objReportElement in _listReportElements)
            {
                // Replace any special characters occuring in ElementName with empty character //
                if (!Regex.IsMatch(objReportElement.ElementName, "^[a-zA-Z0-9]+$"))
                {
                    // The foreach walks the string as it was when the loop started. Reassigning
                    // ElementName inside the loop therefore does not disturb the iteration. A
                    // repeated character is met again after it is already gone, and that Replace
                    // is then a no-op.
                    foreach (char c in objReportElement.ElementName)
                    {
                        // Replace removes every occurrence of the character at once. Letters and
                        // digits outside A-Z, a-z and 0-9 fail the regex above but pass
                        // Char.IsLetterOrDigit, so they are kept.
                        if (!Char.IsLetterOrDigit(c)) objReportElement.ElementName = objReportElement.ElementName.Replace(c.ToString(), "");
                    }
                }

                // Only FixReportTexts elements are filled here; elements of any other content type
                // keep their text unchanged. Every Replace below swaps all occurrences of a token.
                // Once a token has been replaced, later Replace calls for the same token find
                // nothing, so the first value written wins.
                if (objReportElement.TextContentType == enmReportTextContentType.FixReportTexts)
                {
                    // Assessment method //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AssessmentMethod.ScriptExpression(),
                        objMeasurement.AssessmentMethod.GetAttributeOfType<LocalizedDescriptionAttribute>().Description);

                    // Certificate number //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CertificateNumber.ScriptExpression(),
                        objMeasurement.CertificateNumber);

                    // Company //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Company.ScriptExpression(),
                        objMeasurement.Company);

                    // Condition //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Condition.ScriptExpression(),
                        objMeasurement.Condition);

                    // CostCentre //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CostCentre.ScriptExpression(),
                        objMeasurement.CostCentre);

                    // Customer //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Customer.ScriptExpression(),
                        objMeasurement.Customer);

                    // DateTimeBegin //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.DateTimeBegin.ScriptExpression(),
                        objMeasurement.DateTimeBegin.ToShortDateString());

                    // DateTimeEnd //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.DateTimeEnd.ScriptExpression(),
                        objMeasurement.DateTimeEnd.ToShortDateString());

                    // Description //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Description.ScriptExpression(),
                        objMeasurement.Description);

                    // Dimension //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Dimension.ScriptExpression(),
                        objMeasurement.Dimension);

                    // Humidity //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Humidity.ScriptExpression(),
                        objMeasurement.Humidity);

                    // HumidityBegin //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HumidityBegin.ScriptExpression(),
                        objMeasurement.HumidityBegin);

                    // HumidityEnd //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HumidityEnd.ScriptExpression(),
                        objMeasurement.HumidityEnd);

                    // InstallationSite //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InstallationSite.ScriptExpression(),
                        objMeasurement.InstallationSite);

                    // MachineType //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MachineType.ScriptExpression(),
                        objMeasurement.MachineType);

                    // Material //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Material.ScriptExpression(),
                        objMeasurement.Material);

                    // MeasurementEngineerName //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementEngineerName.ScriptExpression(),
                        objMeasurement.User.FirstNameLastName);

                    // MeasurementName //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementName.ScriptExpression(),
                        objMeasurement.Name);

                    // OrderNumber //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.OrderNumber.ScriptExpression(),
                        objMeasurement.OrderNumber);

                    // ScatterLimit //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ScatterLimit.ScriptExpression(),
                        objMeasurement.ScatterLimit.ToString("0.000"));

                    // SerialNumber //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SerialNumber.ScriptExpression(),
                        objMeasurement.SerialNumber);

                    // TemperatureBegin //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.TemperatureBegin.ScriptExpression(),
                        objMeasurement.TemperatureBegin);

                    // TemperatureEnd //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.TemperatureEnd.ScriptExpression(),
                        objMeasurement.TemperatureEnd);

                    // TemperatureTopBegin //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.TemperatureTopBegin.ScriptExpression(),
                        objMeasurement.TemperatureTopBegin);

                    // TemperatureTopEnd //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.TemperatureTopEnd.ScriptExpression(),
                        objMeasurement.TemperatureTopEnd);

                    // TemperatureBottomBegin //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.TemperatureBottomBegin.ScriptExpression(),
                        objMeasurement.TemperatureBottomBegin);

                    // TemperatureBottomEnd //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.TemperatureBottomEnd.ScriptExpression(),
                        objMeasurement.TemperatureBottomEnd);

                    // UsedEquipmentList //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.UsedEquipmentList.ScriptExpression(),
                        objMeasurement.GetMeasurementDevicesList());

                    // InstrumentAngularError //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InstrumentAngularError.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().InstrumentAngularError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : String.Empty);

                    // InstrumentParallelismError //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InstrumentParallelismError.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().InstrumentParalelismError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : String.Empty);

                    // StandardDeviationAngularError //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationAngularError.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().StandardDeviationAngularError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : String.Empty);

                    // StandardDeviationParallelism //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationParallelism.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AngleUnit.ConvertTo(objMeasurement.Figures.First().StandardDeviationParallelismError).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifference (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifference.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 1]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF1toF3 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF3.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF2toF3 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF3.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF1toF4 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF4.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF2toF4 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF4.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF3toF4 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF4.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[2, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF1toF5 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF2toF5 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF3toF5 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[2, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF4toF5 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[3, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF1toF6 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[0, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF2toF6 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[1, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF3toF6 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[2, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF4toF6 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[3, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // StandardDeviationHeightDifferenceF5toF6 (Absolute) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationHeightDifferenceF5toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().StandardDeviationHeightDifferenceArray[4, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifference (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifference.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 1]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF1toF3 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF1toF3.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF2toF3 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF2toF3.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 2]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF1toF4 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF1toF4.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF2toF4 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF2toF4.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF3toF4 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF3toF4.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[2, 3]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF1toF5 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF1toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF2toF5 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF2toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF3toF5 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF3toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[2, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF4toF5 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF4toF5.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[3, 4]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF1toF6 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF1toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[0, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF2toF6 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF2toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[1, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF3toF6 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF3toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[2, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF4toF6 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF4toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[3, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // HeightDifferenceF5toF6 (Relative) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HeightDifferenceF5toF6.ScriptExpression(),
                        objMeasurement.Figures.Count > 0 ? CMeasurement.AssessmentUnit.FromMeters(objMeasurement.Figures.First().HeightDifferenceArray[4, 5]).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix() : String.Empty);

                    // Measurement device X //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceX.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceX == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceX.Name);

                    // Measurement device X1 //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceX_F1.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceX_F1 == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceX_F1.Name);

                    // Measurement device X2 //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceX_F2.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceX_F2 == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceX_F2.Name);

                    // Measurement device Y //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceY.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceY == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceY.Name);

                    // Measurement device Z //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceZ.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceZ == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceZ.Name);

                    // Measurement device diagonal //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceDiagonal.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceDiagonal == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceDiagonal.Name);

                    // Measurement device yaw //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.MeasurementDeviceYaw.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceYaw == null ? "" : objMeasurement.FirstFigure.MeasurementDeviceYaw.Name);

                    // Reference device X //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ReferenceDeviceX.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceX == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceX.Name);

                    // Reference device X1 //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ReferenceDeviceX_F1.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceX_F1 == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceX_F1.Name);

                    // Reference device X2 //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ReferenceDeviceX_F2.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceX_F2 == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceX_F2.Name);

                    // Reference device Y //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ReferenceDeviceY.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceY == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceY.Name);

                    // Reference device Z //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ReferenceDeviceZ.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceZ == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceZ.Name);

                    // Reference device diagonal //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ReferenceDeviceDiagonal.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceDiagonal == null ? "" : objMeasurement.FirstFigure.ReferenceDeviceDiagonal.Name);

                    // StandardDeviationMeasurementDeviceX (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceX.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceX == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceX.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationMeasurementDeviceX1 (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F1.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceX_F1 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceX_F1.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationMeasurementDeviceX2 (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F2.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceX_F2 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceX_F2.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationMeasurementDeviceY (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceY.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceY == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceY.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationMeasurementDeviceZ (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceZ.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceZ == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceZ.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationMeasurementDeviceDiagonal (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceDiagonal.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceDiagonal == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceDiagonal.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationMeasurementDeviceYaw (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationMeasurementDeviceYaw.ScriptExpression(),
                        objMeasurement.FirstFigure.MeasurementDeviceYaw == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.MeasurementDeviceYaw.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationReferenceDeviceX (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationReferenceDeviceX.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceX == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceX.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationReferenceDeviceX1 (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F1.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceX_F1 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceX_F1.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationReferenceDeviceX2 (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F2.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceX_F2 == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceX_F2.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationReferenceDeviceY (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationReferenceDeviceY.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceY == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceY.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationReferenceDeviceZ (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationReferenceDeviceZ.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceZ == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceZ.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StandardDeviationReferenceDeviceDiagonal (Angle) //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StandardDeviationReferenceDeviceDiagonal.ScriptExpression(),
                        objMeasurement.FirstFigure.ReferenceDeviceDiagonal == null ? "" : CMeasurement.AngleUnit.ConvertTo(objMeasurement.FirstFigure.ReferenceDeviceDiagonal.StandardDeviationHorizontal).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix());

                    // StepCountX //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountX.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountX.ToString());

                    // StepCountXREF //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountXREF.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountXREF.ToString());

                    // StepCountY //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountY.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountY.ToString());

                    // StepCountYREF //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountYREF.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountYREF.ToString());

                    // StepCountZ //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountZ.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountZ.ToString());

                    // StepCountZREF //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountZREF.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountZREF.ToString());

                    // StepCountDiagonal //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCountDiagonal.ScriptExpression(),
                        objMeasurement.FirstFigure.StepCountDiagonal.ToString());

                    // StepDistanceX //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceX.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceX).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDistanceXREF //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceXREF.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceXREF).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDistanceY //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceY.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceY).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDistanceYREF //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceYREF.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceYREF).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDistanceZ //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceZ.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZ).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDistanceZREF //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceZREF.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZREF).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDistanceDiagonal //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDistanceDiagonal.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceDiagonal).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // StepDensityX //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDensityX.ScriptExpression(),
                        objMeasurement.FirstFigure.StepDensityX.ToString());

                    // StepDensityY //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDensityY.ScriptExpression(),
                        objMeasurement.FirstFigure.StepDensityY.ToString());

                    // StepDensityZ //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepDensityZ.ScriptExpression(),
                        objMeasurement.FirstFigure.StepDensityZ.ToString());

                    // CenteredDistanceSupport //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CenteredDistanceSupport.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.DistanceCenteredBetweenSupportPoints).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // ObjectLength //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ObjectLength.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.ObjectLength).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // ObjectWidth //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ObjectWidth.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.ObjectWidth).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // ObjectHeight //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ObjectHeight.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.ObjectHeight).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // FigureName //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.FigureName.ScriptExpression(),
                        objMeasurement.FirstFigure.FigureName);

                    // SoftwareVersion //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SoftwareVersion.ScriptExpression(),
                        Application.ProductVersion);

                    //StepLengthX//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthX.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceX * objMeasurement.FirstFigure.StepCountX).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    //StepLengthXREF//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthXREF.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceXREF * objMeasurement.FirstFigure.StepCountXREF).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    //StepLengthY//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthY.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceY * objMeasurement.FirstFigure.StepCountY).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    //StepLengthYREF//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthYREF.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceYREF * objMeasurement.FirstFigure.StepCountYREF).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    //StepLengthZ//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthZ.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZ * objMeasurement.FirstFigure.StepCountZ).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    //StepLengthZREF//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthZREF.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceZREF * objMeasurement.FirstFigure.StepCountZREF).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    //StepLengthDiagonal//
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLengthDiagonal.ScriptExpression(),
                        CMeasurement.LengthUnit.FromMeters(objMeasurement.FirstFigure.StepDistanceDiagonal * objMeasurement.FirstFigure.StepCountDiagonal).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

                    // WayOfMeasurement //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.WayOfMeasurement.ScriptExpression(),
                        objMeasurement.FirstFigure.WayOfMeasurement.ToString());

                    // StateMeasurementDevice //
                    string stateMeasurementDevice = objMeasurement.FirstFigure.IsAbsolute ? "ABS" : "REL";
                    // IsAbsolute is printed as the literal "ABS", otherwise "REL", with no
                    // localization.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StateMeasurementDevice.ScriptExpression(),
                        stateMeasurementDevice);

                    // SoftwareVersionCurrentMeasurement //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SoftwareVersionCurrentMeasurement.ScriptExpression(),
                        objMeasurement.SofwareVersionCurrentMeasurement);

                    // Index 0 is always the first figure and its direct children follow in order.
                    // Grandchildren are not included. The index of each figure in this list is
                    // what currentSurface tracks below.
                    List<CFigure> _listFigures = new List<CFigure>();
                    // The figure list and the three counters below are declared inside the
                    // per-element block, so they are rebuilt for every FixReportTexts element. The
                    // whole figure walk therefore repeats for each element, and each element's
                    // text is filled on its own. A value written into one element never removes a
                    // token from another element's text.
                    _listFigures.Add(objMeasurement.FirstFigure);
                    // ChildFigures is taken in its own order. That order fixes the list positions
                    // read by the Straightness_L, Flatness_P and Flatness_G branches. It also
                    // decides which of two figures writes first to a shared token such as
                    // Diameter_C1 or Flatness_G2.
                    foreach (CFigure cFigure in objMeasurement.FirstFigure.ChildFigures)
                    {
                        // Adding each child figure itself, rather than a value taken from it, is
                        // what lets the branches below compare objFigures with
                        // _listFigures[currentSurface] to confirm the position before building an
                        // indexed token name.
                        _listFigures.Add(cFigure);
                    }
                   
                    // Starts at -1 so that after the increment further down it equals the figure's
                    // index in _listFigures (0 for the first figure). The three counters count
                    // figures of their type seen so far, including the current one. They are used
                    // to number placeholders such as Straightness_L3 or Flatness_C2.
                    int currentSurface = -1;
                    // straightness is raised only for figures whose FigureType is Straightness,
                    // and it is read only in the branch for children of a Sweep figure. Example:
                    // with children S, D, S in that order, the second S sees straightness 2 and
                    // fills Straightness_L2, while the D in between leaves the count at 1.
                    int straightness = 0;
                    // drilling_template is read in two places. In the Sweep-parent branch it
                    // numbers a template's own flatness, closing error and correction index. In
                    // the FlatnessMeasurement branch, a later flatness child borrows the count of
                    // templates seen so far. Example: list order D, then a FlatnessMeasurement
                    // child, gives that child the _C1 suffix.
                    int drilling_template = 0;
                    // milling_template is read only in the Sweep-parent branch, where values 1 to
                    // 6 select the _G suffix. Example: the fourth milling template under a sweep
                    // fills Flatness_G4, unless an earlier figure such as a guide-canting child at
                    // list index 4 has already filled that token.
                    int milling_template = 0;
                    // Figures are visited in list order. Because the first replacement of a token
                    // wins, an earlier figure takes precedence over a later one for any shared
                    // placeholder.
                    foreach (CFigure objFigures in _listFigures)
                    {
                        // A failure in one figure is logged by the outer catch, and the loop moves
                        // on to the next figure. The placeholders that figure would have filled
                        // stay unfilled and are blanked further down.
                        try
                        {
							// SweepHeight && SweepInterval//
							if (objFigures.OverallSweep)
							{
								// Only the first figure with OverallSweep fills SweepHeight and
								// SweepInterval. After that the tokens are gone. The height uses
								// the assessment unit and the interval uses the length unit.
								objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SweepHeight.ScriptExpression(),
													CMeasurement.AssessmentUnit.FromMeters(objFigures.SweepHeight).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix());

								// The interval is formatted with objLengthUnitFormat, which was
								// read once at the top of the method, while the height reads
								// CMeasurement.AssessmentUnitFormat at this point. Example: an
								// interval of 0.5 prints as 500, followed by a space and the
								// length postfix, if the length unit is millimetres and the format
								// shows no decimals.
								objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SweepInterval.ScriptExpression(),
													CMeasurement.LengthUnit.FromMeters(objFigures.SweepInterval).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
							}

                            // These type checks run before the assessments and regardless of base
                            // figure. A figure is therefore counted even when its assessments
                            // later throw or are claimed by a base-figure branch. The checks form
                            // one else-if chain on FigureType, so each figure raises at most one
                            // of the three counters.
                            if (objFigures.FigureType == enmFigureType.Straightness)
                            {
                                // Counted before this figure's assessments are read. The first
                                // straightness figure therefore maps to Straightness_L1 in the
                                // sweep branch.
                                straightness++;
                            }
                            else if (objFigures.FigureType == enmFigureType.DrillingTemplate)
                            {
                                // Counted here and read later for the _C placeholders. Only the
                                // first and second drilling templates get diameter and step
                                // values; a third one is still counted but writes nothing here.
                                drilling_template++;
                                // A GetDiameterFS1 figure placed earlier in the list takes
                                // Diameter_C1 first. The first drilling template's diameter write
                                // then finds no token, but StepCount_C1 and StepLength_C1 still
                                // come from this template. The order of the figures in the list
                                // decides which radius the report shows.
                                if(drilling_template == 1)
                                {
									// Diameter is twice the stored radius, converted from meters.
									// For example, a radius of 0.025 m gives 0.05 m before
									// conversion, which is 50 if the length unit is millimeters.
									objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Diameter_C1.ScriptExpression(),
													CMeasurement.LengthUnit.FromMeters(objFigures.Radius * 2).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

									// Step count and step length for a drilling template come from
									// its X axis only.
									objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCount_C1.ScriptExpression(),
													objFigures.StepCountX.ToString());

                                    // This is the single step distance, not distance times count
                                    // as with StepLengthX above.
                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLength_C1.ScriptExpression(),
													CMeasurement.LengthUnit.FromMeters(objFigures.StepDistanceX).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

								}
                                else if(drilling_template == 2)
                                {
									// Works the same way for the second template. Example: a
									// radius of 0.04 doubles to 0.08 before conversion and prints
									// as 80 plus the postfix in millimetres with a format that
									// shows no decimals. A GetDiameterFS2 figure earlier in the
									// list would already have taken Diameter_C2.
									objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Diameter_C2.ScriptExpression(),
													CMeasurement.LengthUnit.FromMeters(objFigures.Radius * 2).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());

									// StepCountX is printed with ToString() and no format string.
									// The count is therefore not passed through
									// objLengthUnitFormat or any unit conversion, unlike the
									// diameter and step length written next to it.
									objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCount_C2.ScriptExpression(),
													objFigures.StepCountX.ToString());

                                    // Example: a step distance of 0.1 with StepCountX of 20 prints
                                    // as 100 plus the postfix in millimetres. The product of 2
                                    // that StepLengthX would show is not formed for the _C tokens.
                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLength_C2.ScriptExpression(),
													CMeasurement.LengthUnit.FromMeters(objFigures.StepDistanceX).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
								}
							}
							else if (objFigures.FigureType == enmFigureType.MillingTemplate)
							{
								// Only counted. The count selects the _G1 to _G6 placeholders in
								// the sweep branch, where values above 6 are ignored.
								milling_template++;

							}
							else if (objFigures.FigureType == enmFigureType.GetDiameterFS1)
							{
								// This shares the Diameter_C1 token with the first drilling
								// template. Whichever of the two comes first in _listFigures fills
								// it.
								objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Diameter_C1.ScriptExpression(),
												CMeasurement.LengthUnit.FromMeters(objFigures.Radius * 2).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
							}
							else if (objFigures.FigureType == enmFigureType.GetDiameterFS2)
							{
								// This shares the Diameter_C2 token with the second drilling
								// template, and the earlier figure in the list wins.
								objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Diameter_C2.ScriptExpression(),
												CMeasurement.LengthUnit.FromMeters(objFigures.Radius * 2).ToString(objLengthUnitFormat.FormatString) + " " + CMeasurement.LengthUnit.GetPostfix());
							}

                            // Must run exactly once per figure, before the assessments, so that
                            // currentSurface matches the figure's index. The comparisons with
                            // _listFigures[currentSurface] below rely on this.
                            currentSurface++;
                            // Each assessment is processed on its own. An empty list means the
                            // figure contributes nothing beyond the settings handled above.
                            List<CAssessment> _listAssessments = objFigures.GetResultDisplayAssessments();
                            // GetResultDisplayAssessments is called once per figure, and its list
                            // order decides which assessment reaches a shared token first.
                            // Example: if a figure returns two Flatness assessments that both fall
                            // to the generic switch, only the first one's first value fills
                            // Flatness, and the second finds the token gone.
                            foreach (CAssessment objAssessment in _listAssessments)
                            {
                                 // A failure in one assessment skips that assessment's remaining
                                 // values only. The next assessment of the same figure is still
                                 // processed.
                                 try
                                {

                                    // Every path through the value loop assigns tempValue before
                                    // any Replace uses it. This initial empty string is therefore
                                    // never written into the text; it only gives the variable a
                                    // value before the loop starts.
                                    string tempValue = String.Empty;

                                    // This is a 1-based position within this assessment's values,
                                    // reset for each assessment. Several mappings below rely on
                                    // the values arriving in a fixed order.
                                    int count = 0;
                                    // Each value is routed independently. A continue ends only the
                                    // current value's handling, and the next value of the same
                                    // assessment is routed again from the top with count one
                                    // higher. An assessment with no values writes nothing and
                                    // leaves count at 0.
                                    foreach (CAssessmentValue val in objAssessment.AssessmentValues)
                                    {
										// Incremented before any branch, so a value skipped by
										// continue still advances the position.
										count++;
										// Angular, roll and yaw values are angles and use the
										// angle unit. All other values are lengths in meters and
										// are shown in the assessment unit.
										if (objAssessment.AssessmentType == enmAssessmentType.Angular || objAssessment.AssessmentType == enmAssessmentType.Roll || objAssessment.AssessmentType == enmAssessmentType.Yaw)
										{
											// Angle-type values go through ConvertTo on the angle
											// unit instead of FromMeters. Example: if ConvertTo
											// yields 12.3456 and the angle format string is 0.00,
											// the text becomes 12.35, followed by a space and the
											// angle postfix.
											tempValue = CMeasurement.AngleUnit.ConvertTo(val.AssessmentValue).ToString(CMeasurement.AngleUnitFormat.FormatString) + " " + CMeasurement.AngleUnit.GetPostfix();
										}
										else
										{
											// Example: a value of 0.000012 with a micrometre
											// assessment unit and format string 0.0 prints as
											// 12.0, followed by a space and the unit postfix. The
											// format and the postfix are read from CMeasurement
											// again for every value, so both reflect the settings
											// at print time.
											tempValue = CMeasurement.AssessmentUnit.FromMeters(val.AssessmentValue).ToString(CMeasurement.AssessmentUnitFormat.FormatString) + " " + CMeasurement.AssessmentUnit.GetPostfix();
										}
                                   
                                        // The quality assessment prints the value's name instead
                                        // of a number. This overrides the formatted text above,
                                        // and the text then goes to Flatness_Quality in the
                                        // switch.
                                        if (objAssessment.AssessmentType == enmAssessmentType.Flatness_Quality)
                                        {
                                            // This test is the first in the chain of routing
                                            // branches and ends it. A Flatness_Quality value
                                            // therefore skips every figure-type and base-figure
                                            // branch below and goes straight to the switch,
                                            // whatever kind of figure it belongs to.
                                            tempValue = val.AssessmentName;
                                        }
                                        else if (objAssessment.AssessmentType == enmAssessmentType.AlignmentHelp)
                                        {
                                            // Alignment help values are mapped purely by position.
                                            // The order is first step absolute, last step
                                            // absolute, first step, last step and correction.
                                            // Reordering the values would put numbers under the
                                            // wrong labels.
                                            if (count == 1)
                                            {
                                                // The first value is written without regard to the
                                                // figure's assessment method, unlike the third and
                                                // fourth values. Because
                                                // AlignmentHelpFirstStepAbsolute is a single token,
                                                // only the first AlignmentHelp assessment in the
                                                // whole walk fills it; later ones find the token
                                                // gone.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepAbsolute.ScriptExpression(),
                                                tempValue);
                                                // The continue statements skip the generic switch
                                                // below, so this value is not also written to a
                                                // type-based placeholder.
                                                continue;
                                            }
                                            // The count tests are separate if statements, but each
                                            // of the first four ends in continue, so at most one
                                            // of them acts on a given value.
                                            if (count == 2) {
                                                // The second value fills
                                                // AlignmentHelpLastStepAbsolute in the same way,
                                                // independent of the figure's assessment method.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepAbsolute.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            // The method is read from objFigures.AssessmentMethod,
                                            // the figure's own setting. It is not
                                            // objMeasurement.AssessmentMethod, which fills the
                                            // AssessmentMethod token at the top, so the two can
                                            // differ between report fields.
                                            if (count == 3)
                                            {
                                                // The third and fourth values go to the placeholder
                                                // of the figure's own assessment method. With any
                                                // other method the value is dropped but still skips
                                                // the switch.
                                                if (objFigures.AssessmentMethod == enmAssessmentMethod.Iso1101)
                                                {
                                                    // Example: for an Iso1101 figure whose third value
                                                    // formats as 0.8 plus the postfix, that text lands
                                                    // in AlignmentHelpFirstStepIso1101. The Endpoints
                                                    // and LinearRegression first-step tokens stay in
                                                    // place for the blanking pass.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepIso1101.ScriptExpression(),
                                                    tempValue);
                                                }
                                                else if(objFigures.AssessmentMethod == enmAssessmentMethod.Endpoints)
                                                {
                                                    // An Endpoints figure sends its third value to the
                                                    // Endpoints first-step token instead.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepEndpoints.ScriptExpression(),
                                                    tempValue);
                                                }
                                                else if(objFigures.AssessmentMethod == enmAssessmentMethod.LinearRegression)
                                                {
                                                    // A LinearRegression figure sends its third value to
                                                    // the LinearRegression first-step token.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepLinearRegression.ScriptExpression(),
                                                    tempValue);
                                                }
                                                continue;
                                            }
                                            // The fourth value uses the same method selection as
                                            // the third, writing to the last-step token of the
                                            // figure's own method. The first-step and last-step
                                            // pair of one method therefore always comes from the
                                            // same assessment.
                                            if (count == 4)
                                            {
                                                if (objFigures.AssessmentMethod == enmAssessmentMethod.Iso1101)
                                                {
                                                    // Example: an Iso1101 figure's fourth value fills
                                                    // AlignmentHelpLastStepIso1101.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepIso1101.ScriptExpression(),
                                                    tempValue);
                                                }
                                                else if (objFigures.AssessmentMethod == enmAssessmentMethod.Endpoints)
                                                {
                                                    // An Endpoints figure's fourth value fills the
                                                    // Endpoints last-step token.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepEndpoints.ScriptExpression(),
                                                    tempValue);
                                                }
                                                else if (objFigures.AssessmentMethod == enmAssessmentMethod.LinearRegression)
                                                {
                                                    // A LinearRegression figure's fourth value fills the
                                                    // LinearRegression last-step token.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepLinearRegression.ScriptExpression(),
                                                    tempValue);
                                                }
                                                continue;
                                            }
                                            // The fifth value has no continue. It also reaches the
                                            // generic switch, whose case is chosen by the
                                            // assessment type. Any values after the fifth go
                                            // straight to the switch.
                                            if (count == 5)
                                            {
                                                // The switch has no AlignmentHelp case and no
                                                // default. After this write, the fifth value and any
                                                // later values of an AlignmentHelp assessment
                                                // therefore change nothing more in the text.
                                                // Example: a sixth value passes through the switch
                                                // and leaves the text as it was.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpCorrection.ScriptExpression(),
                                                    tempValue);
                                            }
                                        }
                                        else if (objFigures.FigureType == enmFigureType.TorqueWrench || objFigures.FigureType == enmFigureType.AngularMeasurement)
                                        {
                                            // Matching is by substring on the assessment name. "B"
                                            // and "A" match any name containing those capital
                                            // letters, and the support text comes from the current
                                            // translation. The support pairs are tested before the
                                            // F2-F1 pair, so a name matching both goes to the
                                            // support placeholder.
                                            if ((val.AssessmentName.Contains("F2") || val.AssessmentName.Contains("B")) && (val.AssessmentName.Contains("F "+ Translation.txt_support)||val.AssessmentName.Contains("REF")))
                                            {
                                                // Example: a name "F2 - REF" contains F2 and REF, so
                                                // it fills Parallelism_F2_FSupport here. The
                                                // placeholder is fixed by the name alone, so the
                                                // assessment type plays no part in this choice.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_F2_FSupport.ScriptExpression(),
                                                    tempValue);
                                                // Ending here keeps a support value away from the F1
                                                // test below. A support name that contains both B
                                                // and A would otherwise match the F1 support pattern
                                                // as well.
                                                continue;
                                            }
                                            // Example: "F1 - REF" contains neither F2 nor B, so it
                                            // fails the first test and fills
                                            // Parallelism_F1_FSupport here.
                                            if ((val.AssessmentName.Contains("F1") || val.AssessmentName.Contains("A")) && (val.AssessmentName.Contains("F "+ Translation.txt_support) || val.AssessmentName.Contains("REF")))
                                            {
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_F1_FSupport.ScriptExpression(),
                                                    tempValue);
                                                // A name that matches this second test ends here
                                                // even if it also contains F2 or B. The F2-F1 test
                                                // below therefore never sees a name with a support
                                                // part that contains F1 or A.
                                                continue;
                                            }
                                            // A value that matches none of the three patterns
                                            // falls through to the generic switch by assessment
                                            // type.
                                            if ((val.AssessmentName.Contains("F2") || val.AssessmentName.Contains("B")) && (val.AssessmentName.Contains("F1")||val.AssessmentName.Contains("A")))
                                            {
                                                // Example: "F2 - F1" contains F2 and F1 and no
                                                // support or REF part, so it fills
                                                // Parallelism_F2_F1. Any name that contains a
                                                // support or REF part together with F2 or B has
                                                // already ended in the first test, so this token
                                                // only receives names without such a part.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_F2_F1.ScriptExpression(),
                                                    tempValue);
                                                // This continue keeps the parallelism value out of
                                                // the generic switch, where its assessment type
                                                // could otherwise select a second placeholder for
                                                // the same number.
                                                continue;
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.NormalPlane || objFigures.BaseFigure == enmBaseFigures.NormalPlaneOddToLeft || objFigures.BaseFigure == enmBaseFigures.NormalPlaneOddToRight || objFigures.BaseFigure == enmBaseFigures.NormalPlaneSectionCalculation || objFigures.BaseFigure == enmBaseFigures.NormalPlaneSectionCalculationOdd)
                                        {
                                            // Normal-plane values are positional. The first three
                                            // go to the parallelism placeholders of lines 2, 3 and
                                            // 4 against line 1. From the fourth on they reach the
                                            // switch.
                                            if (count == 1)
                                            {
                                                // Example: a NormalPlane figure with values v1, v2,
                                                // v3 and v4 in one assessment writes v1 to
                                                // Parallelism_L2_L1, v2 to L3_L1 and v3 to L4_L1,
                                                // and passes v4 to the switch. The assessment type
                                                // is not checked, and count restarts for each
                                                // assessment, so each assessment offers its first
                                                // value to Parallelism_L2_L1 and only the first
                                                // offer lands.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L2_L1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            // The second position always targets the L3 token,
                                            // whatever the value's name says. If the values were
                                            // stored in another order, the report would show them
                                            // under different line labels.
                                            if (count == 2)
                                            {
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L3_L1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            if (count == 3)
                                            {
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L4_L1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.PlanarMeasurement || objFigures.BaseFigure == enmBaseFigures.PlanarMeasurementWith3Points || objFigures.BaseFigure == enmBaseFigures.PlanarMeasurementOddTo4Line || objFigures.BaseFigure == enmBaseFigures.PlanarMeasurementOddTo4LineOddToLeft || objFigures.BaseFigure == enmBaseFigures.PlanarMeasurementOddTo4LineOddToRight || objFigures.BaseFigure == enmBaseFigures.PlanarMeasurementSectionCalculation)
                                        {
                                            // Planar values are positional in the same way,
                                            // mapping to P2, P3 and P4 against P1.
                                            if (count == 1)
                                            {
                                                // Example: a PlanarMeasurement figure with values
                                                // p1, p2, p3 and p4 writes p1 to Parallelism_P2_P1,
                                                // p2 to P3_P1 and p3 to P4_P1, and passes p4 to the
                                                // switch. As in the normal-plane branch, the
                                                // assessment type is not checked.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_P2_P1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            if (count == 2)
                                            {
                                                // The second position targets the P3 token
                                                // regardless of the assessment type.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_P3_P1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            if (count == 3)
                                            {
                                                // The third position targets the P4 token;
                                                // Parallelism_P4_P1 is also reused by every later
                                                // assessment's third value, but only the first write
                                                // lands.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_P4_P1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.CylinderMeasurement || objFigures.BaseFigure == enmBaseFigures.HoleCylinder || objFigures.BaseFigure == enmBaseFigures.ShaftCylinder)
                                        {
                                            // Cylinder straightness is split by direction. X
                                            // (including BXYInverted and Null) is one line and Z
                                            // (including BZXInverted) is the other. Y straightness
                                            // is not handled here and reaches the switch.
                                            if (objAssessment.AssessmentType == enmAssessmentType.Straightness)
                                            {
                                                // Null direction is grouped with X here, the same
                                                // grouping used in the generic switch and in the
                                                // other direction tests.
                                                if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                                {
                                                    // A parent with any SweepCalculatorHelpFigure child
                                                    // marks a cylinder measured with sweep. In that case
                                                    // the first and last such children get the cross
                                                    // placeholders. Any helper in between gets none.
                                                    if (objFigures.ParentFigure != null && objFigures.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.SweepCalculatorHelpFigure).Count() > 0) //Cylinder found with sweep
                                                    {
                                                        // Reference comparison against the first matching
                                                        // child in the parent's list order.
                                                        if (objFigures == objFigures.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.SweepCalculatorHelpFigure).First())
                                                        {
                                                                // If the parent has only one helper child, First and
                                                                // Last are the same figure, and this first test
                                                                // wins. Straightness_L1_L2_L1 then stays in place
                                                                // for the blanking pass.
                                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2_L1_L2.ScriptExpression(),
                                                                tempValue);
                                                            
                                                        }
                                                        else if (objFigures == objFigures.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.SweepCalculatorHelpFigure).Last())
                                                        {
                                                                // Reached only for the last helper when at least two
                                                                // helpers exist. The X-direction values of that
                                                                // helper fill Straightness_L1_L2_L1.
                                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1_L2_L1.ScriptExpression(),
                                                                tempValue);
                                                            
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without sweep, the same value fills both the line
                                                        // placeholder and the X straightness placeholder.
                                                        objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1.ScriptExpression(),
                                                            tempValue)
                                                        .Replace(enmReportPredefinedValue.StraightnessX.ScriptExpression(),
                                                            tempValue);
                                                    }
                                                    // Reached for every X-direction value, even when
                                                    // neither the first nor the last helper matched.
                                                    // Such a value never reaches the switch.
                                                    continue;
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Z || objAssessment.MeasurementDirection == enmMeasurementDirection.BZXInverted) 
                                                {
                                                    // The Z branch repeats the sweep test of the X
                                                    // branch with the mirrored tokens: the first helper
                                                    // goes to Straightness_L1_L1_L2 and the last helper
                                                    // to Straightness_L2_L2_L1.
                                                    if (objFigures.ParentFigure != null && objFigures.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.SweepCalculatorHelpFigure).Count() > 0) //Cylinder found with sweep
                                                    {
                                                        // The same rule applies here: with a single helper,
                                                        // First and Last coincide, and only this
                                                        // first-helper token is filled.
                                                        if (objFigures == objFigures.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.SweepCalculatorHelpFigure).First())
                                                        {

                                                            // The first helper's Z values fill the L1_L1_L2
                                                            // cross token; only its first value prints, since
                                                            // later ones find the token gone.
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1_L1_L2.ScriptExpression(),
                                                            tempValue);

                                                        }
                                                        else if (objFigures == objFigures.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.SweepCalculatorHelpFigure).Last())
                                                        {

                                                            // The last helper's Z values fill
                                                            // Straightness_L2_L2_L1.
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2_L2_L1.ScriptExpression(),
                                                            tempValue);

                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The two chained Replace calls are independent. If
                                                        // an earlier figure already filled Straightness_L2,
                                                        // StraightnessZ can still take this value, and the
                                                        // reverse holds as well.
                                                        objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2.ScriptExpression(),
                                                            tempValue)
                                                        .Replace(enmReportPredefinedValue.StraightnessZ.ScriptExpression(),
                                                            tempValue);
                                                    }
                                                    // Every Z-direction straightness value of a cylinder
                                                    // ends here, so the StraightnessZ case of the switch
                                                    // never receives one of them.
                                                    continue;
                                                }
                                            }
                                            else if (objAssessment.AssessmentType == enmAssessmentType.Squareness)
                                            {
                                                // For CylinderMeasurement and HoleCylinder, only the
                                                // L1 to L2 deviation is filled, chosen by which
                                                // localized method name the value's name contains.
                                                // For ShaftCylinder the direction marker "L1 ->" or
                                                // "L2 ->" selects the placeholder.
                                                if (objFigures.BaseFigure == enmBaseFigures.CylinderMeasurement || objFigures.BaseFigure == enmBaseFigures.HoleCylinder)
                                                {
                                                    // The three method names are tested in the order ISO
                                                    // 1101, end points, linear regression. A name that
                                                    // contains more than one of them goes to the first
                                                    // in that order.
                                                    if (val.AssessmentName.Contains(Translation.txt_iso_1101))
                                                    {
                                                            // Example: a CylinderMeasurement squareness value
                                                            // whose name contains the ISO 1101 text fills
                                                            // Deviation_L1_L2_ISO1101.
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_ISO1101.ScriptExpression(),
                                                            tempValue);
                                                        
                                                    }
                                                    else if (val.AssessmentName.Contains(Translation.txt_end_points))
                                                    {
                                                            // A name with the end-points text fills the
                                                            // Endpoints L1_L2 token instead.
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_Endpoints.ScriptExpression(),
                                                            tempValue);
                                                        
                                                    }
                                                    else if (val.AssessmentName.Contains(Translation.txt_linear_regression))
                                                    {
                                                            // A name with the linear-regression text fills the
                                                            // Linear_Regression L1_L2 token.
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_Linear_Regression.ScriptExpression(),
                                                            tempValue);
                                                        
                                                    }
                                                    // Every squareness value of these two base figures
                                                    // stops here, including one that matches no method
                                                    // name.
                                                    continue;
                                                }
                                                else
                                                {
                                                    // Squareness matching no localized method name falls
                                                    // through to the generic Squareness placeholder.
                                                    if (val.AssessmentName.Contains(Translation.txt_iso_1101))
                                                    {
                                                        // Example: a name with the ISO 1101 text and "L2 ->"
                                                        // fills Deviation_L2_L1_ISO1101. The "L1 ->" test
                                                        // comes first, so a name that contains both markers
                                                        // goes to the L1_L2 token.
                                                        if (val.AssessmentName.Contains("L1 ->"))
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_ISO1101.ScriptExpression(),
                                                            tempValue);
                                                        else if (val.AssessmentName.Contains("L2 ->"))
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L2_L1_ISO1101.ScriptExpression(),
                                                            tempValue);
                                                        // A name that has the ISO 1101 text but neither
                                                        // direction marker writes nothing and still ends
                                                        // here, so it does not reach the generic Squareness
                                                        // token.
                                                        continue;
                                                    }
                                                    else if (val.AssessmentName.Contains(Translation.txt_end_points))
                                                    {
                                                        if (val.AssessmentName.Contains("L1 ->"))
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_Endpoints.ScriptExpression(),
                                                            tempValue);
                                                        else if (val.AssessmentName.Contains("L2 ->"))
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L2_L1_Endpoints.ScriptExpression(),
                                                            tempValue);
                                                        // The end-points case follows the same rule: the
                                                        // marker picks the direction, and a missing marker
                                                        // drops the value.
                                                        continue;
                                                    }
                                                    else if (val.AssessmentName.Contains(Translation.txt_linear_regression))
                                                    {
                                                        if (val.AssessmentName.Contains("L1 ->"))
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_Linear_Regression.ScriptExpression(),
                                                            tempValue);
                                                        else if (val.AssessmentName.Contains("L2 ->"))
                                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L2_L1_Linear_Regression.ScriptExpression(),
                                                            tempValue);
                                                        // The linear-regression case is tested last. A
                                                        // squareness value of this figure that matched none
                                                        // of the three names continues past this block into
                                                        // the switch.
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideCantingGenerated)
                                        {
                                            // Every value of this figure targets the same token,
                                            // so only the first value is printed.
                                            objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G1_G2.ScriptExpression(),
                                                tempValue);
                                            // This continue stops every GuideCantingGenerated
                                            // value from reaching the switch, so a Coplanarity
                                            // value of this figure never fills the generic
                                            // Coplanarity token.
                                            continue;
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenter)
                                        {
                                            // The placeholder name is built from the value's
                                            // position. For example, count 2 gives
                                            // "Coplanarity_G2_G3". When the built name is not a
                                            // member of the enum, TryParse returns false and
                                            // leaves enumtype at the enum's default value. The
                                            // result of TryParse is not checked.
                                            string enumString = "Coplanarity_G" + count.ToString() + "_G3";
                                            // Enum.TryParse as called here is case-sensitive. The
                                            // built text must match the spelling of an enum member
                                            // exactly. Example: count 1 builds Coplanarity_G1_G3.
                                            Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                            // Each position has its own token, so unlike the plain
                                            // GuideCantingGenerated branch, several values of one
                                            // assessment can appear in the report.
                                            objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                tempValue);
                                            // Every value of this figure ends here, so none
                                            // reaches the generic Coplanarity case.
                                            continue;
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenterAndFixedDistance)
                                        {
                                            // The same scheme with a _G4 suffix: positions 1, 2
                                            // and 3 build Coplanarity_G1_G4, Coplanarity_G2_G4 and
                                            // Coplanarity_G3_G4.
                                            string enumString = "Coplanarity_G" + count.ToString() + "_G4";
                                            Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                            objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                tempValue);
                                            continue;
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenterAndFixedDistanceWithFlip)
                                        {
                                            // The _G5 variant: positions 1 to 4 build
                                            // Coplanarity_G1_G5 up to Coplanarity_G4_G5.
                                            string enumString = "Coplanarity_G" + count.ToString() + "_G5";
                                            Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                            objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                tempValue);
                                            continue;
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenterAndFixedDistanceToCenter)
                                        {
                                            // The _G6 variant: positions 1 to 5 build
                                            // Coplanarity_G1_G6 up to Coplanarity_G5_G6.
                                            string enumString = "Coplanarity_G" + count.ToString() + "_G6";
                                            Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                            objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                tempValue);
                                            continue;
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.InclinationMeasurement)
                                        {
                                            // Inclination values are positional: the first is X
                                            // straightness and the second is yaw. From the third
                                            // on they reach the switch.
                                            if (count == 1)
                                            {
                                                // Example: an InclinationMeasurement assessment with
                                                // values a, b and c writes a to StraightnessX and b
                                                // to StraightnessYaw, and passes c to the switch.
                                                // Because count restarts per assessment, every
                                                // assessment offers its first value to
                                                // StraightnessX.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessX.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            if (count == 2)
                                            {
                                                // StraightnessYaw is also written by the GuideBed
                                                // branch for line L1, so whichever of the two
                                                // figures comes first in the list fills it.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessYaw.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideBed)
                                        {
                                            // LineType is checked before AssessmentType.
                                            // Parallelism and flatness are reached only for
                                            // assessments whose line type is neither L1 nor L2.
                                            if (objAssessment.LineType == enmLineType.L1)
                                            {
                                                // For line L1 only the first two values are mapped.
                                                // A third value of an L1 assessment falls through to
                                                // the switch.
                                                if (count == 1)
                                                {
                                                    // Example: an L1 assessment of a GuideBed with
                                                    // values a, b and c writes a to Straightness_L1 and
                                                    // b to StraightnessYaw, and passes c to the switch.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                if (count == 2)
                                                {
                                                    // This is the second of the two places that write
                                                    // StraightnessYaw; the generic Yaw case writes a
                                                    // different token.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessYaw.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                            }
                                            else if (objAssessment.LineType == enmLineType.L2)
                                            {
                                                // Every value of an L2 assessment targets
                                                // Straightness_L2, whatever its assessment type.
                                                // Only its first value is printed, and none reaches
                                                // the switch.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            else if (objAssessment.AssessmentType == enmAssessmentType.Parallelism)
                                            {
                                                // Every such parallelism value targets
                                                // Parallelism_L2_L1, the same token that the first
                                                // position of a NormalPlane figure fills. Whichever
                                                // figure comes first in the list wins.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L2_L1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            else if (objAssessment.AssessmentType == enmAssessmentType.Flatness)
                                            {
                                                // This writes the generic Flatness token directly,
                                                // the one the switch would choose for a Flatness
                                                // assessment. GuideBed assessments of other types,
                                                // with a line type other than L1 or L2, fall through
                                                // to the switch.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.GuideBedInclination || objFigures.BaseFigure == enmBaseFigures.InclinationMeasurementWiderangeUpTo90 || objFigures.BaseFigure == enmBaseFigures.GuideBedInclinationWiderangeUpTo90)
                                        {
                                            // For these three base figures the line type alone
                                            // decides. Every value of an L1 assessment targets
                                            // Straightness_L1 and every value of an L2 assessment
                                            // targets Straightness_L2, whatever the assessment
                                            // type. Other line types go to the switch.
                                            if (objAssessment.LineType == enmLineType.L1)
                                            {
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            else if (objAssessment.LineType == enmLineType.L2)
                                            {
                                                // Because all values of an L2 assessment target one
                                                // token, only the first one prints.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.BaseFigure == enmBaseFigures.SingleHoleEvaluation)
                                        {
                                            // Single-hole closing error is split by direction. Any
                                            // direction other than X or Y is dropped without
                                            // reaching the switch.
                                            if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                                            {
                                                // The direction groups match the generic switch:
                                                // Null and BXYInverted join X.
                                                if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                                {
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingErrorX.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Y || objAssessment.MeasurementDirection == enmMeasurementDirection.BYXInverted)
                                                {
                                                    // BYXInverted counts as Y here.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingErrorY.ScriptExpression(),
                                                        tempValue);
                                                }
                                                // Every closing-error value of a single-hole figure
                                                // ends here, whatever its direction. Assessments of
                                                // other types of such a figure reach the switch.
                                                continue;
                                            }
                                        }
                                        else if (objFigures.FigureType == enmFigureType.GetDiameterFS1)
                                        {
                                            // Directions other than X, Y and Resulting fall
                                            // through to the generic switch.
                                            if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                            {
                                                // This branch is tested on FigureType only after
                                                // every base-figure branch above has failed. A
                                                // GetDiameterFS1 figure whose base figure matches
                                                // one of those branches is therefore routed there
                                                // instead. Its Diameter_C1 write already happened in
                                                // the figure-type block before the assessments.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionX.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Y || objAssessment.MeasurementDirection == enmMeasurementDirection.BYXInverted)
                                            {
                                                // Y and BYXInverted values fill VerticalDeflectionY,
                                                // the same token the generic VerticalDeflection case
                                                // uses, so the earlier writer in the walk wins.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionY.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                            else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Resulting)
                                            {
                                                // The Resulting direction fills
                                                // ResultingVerticalDeflection.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ResultingVerticalDeflection.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.FigureType == enmFigureType.Sweep)
                                        {
                                            // Coplanarity_1 to Coplanarity_10 exist as tokens, so
                                            // only the first ten values are mapped. Later ones
                                            // reach the generic Coplanarity case.
                                            if (objAssessment.AssessmentType == enmAssessmentType.Coplanarity && count <= 10)
                                            {
                                                // Example: the fourth Coplanarity value of a Sweep
                                                // figure builds Coplanarity_4. Values of other
                                                // assessment types of a Sweep figure reach the
                                                // switch.
                                                string enumString = "Coplanarity_" + count.ToString();
                                                Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                    tempValue);
                                                continue;
                                            }
                                        }
                                        else if (objFigures.ParentFigure != null)
                                        {
                                            // The parent's type is tested first, and the later
                                            // tests run in the order written. A child of a
                                            // Flatness figure is therefore never tested against
                                            // the TorqueWrench, normal-plane, planar or
                                            // guide-canting parent branches.
                                            if (objFigures.ParentFigure.FigureType == enmFigureType.Flatness)
                                            {
                                                // A name containing F1 that is not exactly "F1"
                                                // after trimming is treated as the support surface.
                                                // This test must come before the plain F1 test, or
                                                // support values would land in Flatness_F1.
                                                if (objFigures.FigureName.Contains("F1") && objFigures.FigureName.Trim() != "F1")
                                                {
                                                    // Example: a child named "F1 support" contains F1
                                                    // and trims to more than "F1", so it fills
                                                    // Flatness_F1_Support. A child named " F1 " trims to
                                                    // exactly "F1" and goes on to the plain F1 test.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F1_Support.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureName.Contains("F2") && objFigures.FigureName.Trim() != "F2")
                                                {
                                                    // A name such as "F2 ext" fills Flatness_F2_Support.
                                                    // A name containing F1 with extra text has already
                                                    // been taken by the F1 support test above, even if
                                                    // it also contains F2.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F2_Support.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureName.Contains("F1"))
                                                {
                                                    // Every value of every assessment of such a child
                                                    // targets Flatness_F1, so only the first value
                                                    // written prints.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F1.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureName.Contains("F2"))
                                                {
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F2.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureName.Contains("L1"))
                                                {
                                                    // Names without F1 or F2 are then checked for L1 and
                                                    // L2 to map the straightness lines of a flatness
                                                    // figure. A name with none of the four, such as one
                                                    // with F3, falls through to the switch.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureName.Contains("L2"))
                                                {
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                            }
                                            else if (objFigures.ParentFigure.FigureType == enmFigureType.TorqueWrench || objFigures.ParentFigure.FigureType == enmFigureType.AngularMeasurement)
                                            {
                                                // Support or REF names are tested first, because a
                                                // support name can also contain F1, A, F2 or B.
                                                if ((objFigures.FigureName.Contains("F "+ Translation.txt_support) || objFigures.FigureName.Contains("REF")))
                                                {
                                                    // Example: a child named "REF" fills
                                                    // Flatness_FSupport, one named "A" fills Flatness_F1
                                                    // and one named "B" fills Flatness_F2. The
                                                    // assessment type is not checked, so every value of
                                                    // the child targets the same token.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_FSupport.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if ((objFigures.FigureName.Contains("F1")||objFigures.FigureName.Contains("A")))
                                                {
                                                    // A name that contains both an F1 or A part and an
                                                    // F2 or B part goes here, because this test comes
                                                    // before the F2 test.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F1.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if ((objFigures.FigureName.Contains("F2") || objFigures.FigureName.Contains("B")))
                                                {
                                                    // F2 or B names without a support, REF, F1 or A part
                                                    // fill Flatness_F2. A name that matches none of the
                                                    // three tests falls through to the switch.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F2.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                            }
                                            else if (objFigures.ParentFigure.BaseFigure == enmBaseFigures.NormalPlane || objFigures.ParentFigure.BaseFigure == enmBaseFigures.NormalPlaneOddToLeft || objFigures.ParentFigure.BaseFigure == enmBaseFigures.NormalPlaneOddToRight || objFigures.ParentFigure.BaseFigure == enmBaseFigures.NormalPlaneSectionCalculation || objFigures.ParentFigure.BaseFigure == enmBaseFigures.NormalPlaneSectionCalculationOdd)
                                            {
                                                // Placeholder numbering uses the figure's list
                                                // index. The first child is index 1, so the first
                                                // child maps to Straightness_L1. The comparison
                                                // holds as long as currentSurface was advanced once
                                                // per figure.
                                                if (objFigures == _listFigures[currentSurface])
                                                {
                                                    // Example: the child at list index 2 builds
                                                    // Straightness_L2. Every value of every assessment
                                                    // of that child targets this one token, so only its
                                                    // first value prints.
                                                    string enumString = "Straightness_L" + currentSurface.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                            }
                                            else if (objFigures.ParentFigure.BaseFigure == enmBaseFigures.PlanarMeasurement || objFigures.ParentFigure.BaseFigure == enmBaseFigures.PlanarMeasurementWith3Points || objFigures.ParentFigure.BaseFigure == enmBaseFigures.PlanarMeasurementOddTo4Line || objFigures.ParentFigure.BaseFigure == enmBaseFigures.PlanarMeasurementOddTo4LineOddToLeft || objFigures.ParentFigure.BaseFigure == enmBaseFigures.PlanarMeasurementOddTo4LineOddToRight || objFigures.ParentFigure.BaseFigure == enmBaseFigures.PlanarMeasurementSectionCalculation)
                                            {
                                                // Every value of every assessment of such a child
                                                // targets the same Flatness_P token, so only the
                                                // first value written prints.
                                                if (objFigures == _listFigures[currentSurface])
                                                {
                                                    // Example: the child at list index 2 fills
                                                    // Flatness_P2.
                                                    string enumString = "Flatness_P" + currentSurface.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                            }
                                            else if (objFigures.ParentFigure.BaseFigure == enmBaseFigures.GuideCantingGenerated || objFigures.ParentFigure.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenter || objFigures.ParentFigure.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenterAndFixedDistance || objFigures.ParentFigure.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenterAndFixedDistanceWithFlip || objFigures.ParentFigure.BaseFigure == enmBaseFigures.GuideCantingGeneratedWithCenterAndFixedDistanceToCenter)
                                            {
                                                // Unlike the normal-plane and planar parent
                                                // branches, this one checks the assessment type.
                                                // Assessments other than flatness, closing error and
                                                // correction index fall through to the switch.
                                                if (objFigures == _listFigures[currentSurface])
                                                {
                                                    if (objAssessment.AssessmentType == enmAssessmentType.Flatness)
                                                    {
                                                        // Example: the child at list index 3 with a flatness
                                                        // assessment fills Flatness_G3. Indexes above 6
                                                        // build names with no matching placeholder among the
                                                        // ones blanked below.
                                                        string enumString = "Flatness_G" + currentSurface.ToString();
                                                        Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                        objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                                tempValue);
                                                        continue;
                                                    }
                                                    else if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                                                    {
                                                        // Example: the child at list index 2 with a
                                                        // closing-error assessment fills ClosingError_G2.
                                                        string enumString = "ClosingError_G" + currentSurface.ToString();
                                                        Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                        objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                            tempValue);
                                                        continue;
                                                    }
                                                    else if (objAssessment.AssessmentType == enmAssessmentType.CorrectionIndex)
                                                    {
                                                        // Example: the child at list index 4 with a
                                                        // correction-index assessment fills
                                                        // CorrectionIndex_G4.
                                                        string enumString = "CorrectionIndex_G" + currentSurface.ToString();
                                                        Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                        objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                            tempValue);
                                                        continue;
                                                    }
                                                }
                                            }
                                            else if (objFigures.BaseFigure == enmBaseFigures.FlatnessMeasurement && drilling_template <= 2)
                                            {
                                                // The test combines the figure's own BaseFigure with
                                                // drilling_template and sits inside the block for
                                                // figures that have a parent. It is therefore
                                                // reached only by a child whose parent matched none
                                                // of the earlier parent tests. Example: after one
                                                // drilling template, such a child's flatness fills
                                                // Flatness_C1.
                                                if (objAssessment.AssessmentType == enmAssessmentType.Flatness)
                                                {
                                                    // Example: after the second drilling template, a
                                                    // flatness figure fills Flatness_C2.
                                                    string enumString = "Flatness_C" + drilling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.AssessmentType == enmAssessmentType.CorrectionIndex)
                                                {
                                                    // Example: after two drilling templates, a
                                                    // correction-index value fills CorrectionIndex_C2.
                                                    string enumString = "CorrectionIndex_C" + drilling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                                                {
                                                    // Closing error uses the same running template
                                                    // count, so a flatness figure after the first
                                                    // template fills ClosingError_C1.
                                                    string enumString = "ClosingError_C" + drilling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.AssessmentType == enmAssessmentType.VerticalDeflection)
                                                {
                                                    // Vertical deflection is split by direction into the
                                                    // X and Y _C tokens. Resulting and any other
                                                    // direction write nothing here and, because of the
                                                    // continue below, never reach the switch.
                                                    if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                                    {
                                                        string enumString = "VerticalDeflectionX_C" + drilling_template.ToString();
                                                        Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                        objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                            tempValue);
                                                    }
                                                    else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Y || objAssessment.MeasurementDirection == enmMeasurementDirection.BYXInverted)
                                                    {
                                                        // Example: a Y value after the second template fills
                                                        // VerticalDeflectionY_C2.
                                                        string enumString = "VerticalDeflectionY_C" + drilling_template.ToString();
                                                        Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                        objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                            tempValue);
                                                    }
                                                }
                                                // Every value of this branch stops here, matched or
                                                // not, so none of them reaches the generic switch.
                                                continue;
                                            }
                                            else if (objFigures.ParentFigure.FigureType == enmFigureType.Sweep)
                                            {
                                                // Example: the third straightness child of a sweep
                                                // fills Straightness_L3. Past ten, the values reach
                                                // the switch and can only fill the direction-based
                                                // placeholders.
                                                if (objFigures.FigureType == enmFigureType.Straightness && straightness <= 10 && objAssessment.AssessmentType == enmAssessmentType.Straightness)
                                                {
                                                    // The suffix comes from the running straightness
                                                    // count, not from currentSurface. Siblings of other
                                                    // types in between therefore do not shift the
                                                    // numbering.
                                                    string enumString = "Straightness_L" + straightness.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureType == enmFigureType.DrillingTemplate && drilling_template <= 2 && objAssessment.AssessmentType == enmAssessmentType.Flatness)
                                                {
                                                    // Drilling templates under a sweep use the same _C
                                                    // tokens as the FlatnessMeasurement branch, and
                                                    // whichever figure writes first wins. Other
                                                    // assessment types of a template, and templates past
                                                    // the second, reach the switch.
                                                    string enumString = "Flatness_C" + drilling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureType == enmFigureType.DrillingTemplate && drilling_template <= 2 && objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                                                {
                                                    // Example: the first drilling template under a sweep
                                                    // sends its closing error to ClosingError_C1.
                                                    string enumString = "ClosingError_C" + drilling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureType == enmFigureType.DrillingTemplate && drilling_template <= 2 && objAssessment.AssessmentType == enmAssessmentType.CorrectionIndex)
                                                {
                                                    // Example: the second template's correction index
                                                    // fills CorrectionIndex_C2.
                                                    string enumString = "CorrectionIndex_C" + drilling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureType == enmFigureType.MillingTemplate && milling_template <= 6 && objAssessment.AssessmentType == enmAssessmentType.Flatness)
                                                {
                                                    // Milling templates number from 1 to 6 and reuse the
                                                    // _G tokens of the guide-canting figures. Whichever
                                                    // writes first wins.
                                                    string enumString = "Flatness_G" + milling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureType == enmFigureType.MillingTemplate && milling_template <= 6 && objAssessment.AssessmentType == enmAssessmentType.ClosingError)
                                                {
                                                    // Example: the second milling template's closing
                                                    // error fills ClosingError_G2. A guide-canting child
                                                    // at list index 2 would compete for the same token.
                                                    string enumString = "ClosingError_G" + milling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                                else if (objFigures.FigureType == enmFigureType.MillingTemplate && milling_template <= 6 && objAssessment.AssessmentType == enmAssessmentType.CorrectionIndex)
                                                {
                                                    // Correction index follows the same numbering, so
                                                    // the sixth milling template fills
                                                    // CorrectionIndex_G6.
                                                    string enumString = "CorrectionIndex_G" + milling_template.ToString();
                                                    Enum.TryParse(enumString, out enmReportPredefinedValue enumtype);
                                                    objReportElement.Text = objReportElement.Text.Replace(enumtype.ScriptExpression(),
                                                        tempValue);
                                                    continue;
                                                }
                                            }
                                        }

                                        // The generic mapping, reached only by values that no
                                        // branch above ended with continue. The placeholder
                                        // depends only on the type and direction, so across all
                                        // figures the first matching value fills it.
                                        switch (objAssessment.AssessmentType)
                                        {
                                            // Each inverted direction joins its first axis:
                                            // BXYInverted joins X, BYXInverted joins Y and
                                            // BZXInverted joins Z. These are the same groupings
                                            // used in the figure branches above.
                                            case enmAssessmentType.Straightness:
                                                // Null direction is treated as X.
                                                if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                                {
                                                    // StraightnessX may already be gone at this point,
                                                    // filled earlier in the walk by a non-sweep cylinder
                                                    // or by the first value of an InclinationMeasurement
                                                    // assessment.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessX.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Y || objAssessment.MeasurementDirection == enmMeasurementDirection.BYXInverted)
                                                {
                                                    // StraightnessY has no figure-specific writer above,
                                                    // so only this case fills it.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessY.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Z || objAssessment.MeasurementDirection == enmMeasurementDirection.BZXInverted)
                                                {
                                                    // StraightnessZ can already have been taken by the
                                                    // non-sweep cylinder Z branch.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessZ.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Diagonal1 || objAssessment.MeasurementDirection == enmMeasurementDirection.Diagonal2)
                                                {
                                                    // Diagonal1 and Diagonal2 share
                                                    // StraightnessDiagonal, so the first of the two
                                                    // reached in the walk fills it.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessDiagonal.ScriptExpression(),
                                                        tempValue);
                                                }
                                                // Straightness in any other direction writes
                                                // nothing.
                                                break;
                                            // This catches every Flatness value not claimed above.
                                            // With several flatness figures, the earliest
                                            // unclaimed value in list order prints.
                                            case enmAssessmentType.Flatness:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // The generic Coplanarity token receives Sweep values
                                            // past the tenth and Coplanarity values of figures
                                            // without their own branch. No guide-canting value
                                            // reaches it.
                                            case enmAssessmentType.Coplanarity:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // No closing-error value of a single-hole figure
                                            // arrives here; every one of them ends in the
                                            // direction branch above.
                                            case enmAssessmentType.ClosingError:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // Squareness of a ShaftCylinder whose name has no
                                            // method text arrives here, as does squareness of
                                            // figures without a cylinder base figure.
                                            case enmAssessmentType.Squareness:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Squareness.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            case enmAssessmentType.Angular:
                                                // The Angular type fills the Pitch placeholder.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Pitch.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // Roll values were formatted with the angle unit at
                                            // the top of the loop, like Angular and Yaw.
                                            case enmAssessmentType.Roll:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Roll.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // Yaw fills the Yaw token, not StraightnessYaw; only
                                            // the inclination and guide-bed branches write
                                            // StraightnessYaw.
                                            case enmAssessmentType.Yaw:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Yaw.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // Directions other than X, Y and Resulting write
                                            // nothing here.
                                            case enmAssessmentType.VerticalDeflection:
                                                if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                                {
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionX.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Y || objAssessment.MeasurementDirection == enmMeasurementDirection.BYXInverted)
                                                {
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionY.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Resulting)
                                                {
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ResultingVerticalDeflection.ScriptExpression(),
                                                        tempValue);
                                                }
                                                break;
                                            // Correction-index values of guide-canting children
                                            // and drilling templates usually end in their own _G
                                            // or _C branches; the rest arrive here.
                                            case enmAssessmentType.CorrectionIndex:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            case enmAssessmentType.Flatness_Quality:
                                                // Flatness_Quality holds the name set above. The
                                                // norm comes from the value's Tag, and
                                                // Convert.ToString gives an empty string for a null
                                                // Tag.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_Quality.ScriptExpression(),
                                                    tempValue);
                                                // The first Flatness_Quality value reaching the
                                                // switch sets both tokens together, so the quality
                                                // name and the norm in the report come from the same
                                                // assessment value.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_Norm.ScriptExpression(),
                                                    Convert.ToString(val.Tag));
                                                break;
                                            case enmAssessmentType.HighestLowestPoint:
                                                // HighestLowestPoint fills only HighestPoint, and
                                                // MinMaxLowestPoint fills only LowestPoint.
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HighestPoint.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            case enmAssessmentType.MinMaxLowestPoint:
                                                objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.LowestPoint.ScriptExpression(),
                                                    tempValue);
                                                break;
                                            // X inclination fills two tokens at once; the
                                            // Resulting direction fills ResultingInclination, and
                                            // any other direction writes nothing.
                                            case enmAssessmentType.MaximumInclination:
                                                if (objAssessment.MeasurementDirection == enmMeasurementDirection.X || objAssessment.MeasurementDirection == enmMeasurementDirection.BXYInverted || objAssessment.MeasurementDirection == enmMeasurementDirection.Null)
                                                {
                                                    // X inclination fills both InclinationX and
                                                    // ObjectInclination with the same text.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InclinationX.ScriptExpression(),
                                                        tempValue)
                                                    .Replace(enmReportPredefinedValue.ObjectInclination.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Y || objAssessment.MeasurementDirection == enmMeasurementDirection.BYXInverted)
                                                {
                                                    // Y and BYXInverted values fill InclinationY only.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InclinationY.ScriptExpression(),
                                                        tempValue);
                                                }
                                                else if (objAssessment.MeasurementDirection == enmMeasurementDirection.Resulting)
                                                {
                                                    // Only Resulting fills ResultingInclination.
                                                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ResultingInclination.ScriptExpression(),
                                                        tempValue);
                                                }
                                                break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The error is logged and report generation continues, so a
                                    // partial report is still produced.
                                    ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                                    // CTrace.TraceException is passed the current method and the
                                    // exception. Values of this assessment written before the
                                    // throw stay in the text.
                                    CTrace.TraceException(this, err);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error is logged and the remaining figures are still processed.
                            ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                            // Writes already made for this figure, including sweep and drilling
                            // settings, stay in the text. The counters keep any increments made
                            // before the throw.
                            CTrace.TraceException(this, err);
                        }
                    }

                    // Replace unused predefined values with empty string //
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_F2_FSupport.ScriptExpression(), "");
                    // This must run after all figures, so that any placeholder the data did not
                    // fill is removed instead of printed as raw script text. Tokens already filled
                    // are unaffected.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_F1_FSupport.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_F2_F1.ScriptExpression(), "");
                    // The direction-based straightness tokens are blanked only now, after the
                    // switch has seen every value. A direction with no straightness value becomes
                    // an empty spot in the report.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessX.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessY.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessZ.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessDiagonal.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StraightnessYaw.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F1_Support.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F2_Support.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_FSupport.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_F2.ScriptExpression(), "");
                    // Coplanarity here is the generic token filled by the switch; the numbered
                    // tokens follow.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity.ScriptExpression(), "");
                    // Blanking covers only positions 1 to 10, which matches the count limit in the
                    // sweep branch.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_7.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_8.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_9.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_10.ScriptExpression(), "");
                    // Covers every pair that the GuideCanting branches can build for G3 to G6,
                    // with counts 1 to 5.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G1_G2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G1_G3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G2_G3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G1_G4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G2_G4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G3_G4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G1_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G2_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G3_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G4_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G1_G6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G2_G6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G3_G6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G4_G6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Coplanarity_G5_G6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError.ScriptExpression(), "");
                    // ClosingError_G1 to G6 match the suffixes built by the guide-canting child
                    // branch and the milling branch.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_G1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_G2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_G3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_G4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_G6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Squareness.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Pitch.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Roll.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Yaw.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionX.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionY.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ResultingVerticalDeflection.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex.ScriptExpression(), "");
                    // CorrectionIndex_G1 to G6 correspond to the same two sources as the _G
                    // closing-error tokens.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_G1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_G2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_G3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_G4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_G6.ScriptExpression(), "");
                    // The quality and norm tokens are removed together, because only the switch
                    // fills them and it always fills them together.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_Quality.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_Norm.ScriptExpression(), "");
                    // Straightness_L1 to L10 cover the sweep limit of ten and the normal-plane
                    // child indexes.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L6.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L7.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L8.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L9.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L10.ScriptExpression(), "");
                    // The Parallelism_L tokens come from the positional NormalPlane branch and the
                    // GuideBed parallelism branch.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L2_L1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L3_L1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_L4_L1.ScriptExpression(), "");
                    // HighestPoint and LowestPoint come from two separate assessment types in the
                    // switch, so either one can remain and be blanked on its own.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.HighestPoint.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.LowestPoint.ScriptExpression(), "");
                    // ObjectInclination is filled only together with InclinationX for X-direction
                    // maximum inclination.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ObjectInclination.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InclinationX.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.InclinationY.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ResultingInclination.ScriptExpression(), "");
                    // These three correspond to the three positional planar values.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_P2_P1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_P3_P1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Parallelism_P4_P1.ScriptExpression(), "");
                    // Flatness_P1 to P4 correspond to children at list indexes 1 to 4 under a
                    // planar parent.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_P1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_P2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_P3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_P4.ScriptExpression(), "");
                    // G1 to G6 cover the milling limit of six.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_G1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_G2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_G3.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_G4.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_G5.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_G6.ScriptExpression(), "");
                    // The four cross straightness tokens come from the sweep-helper cylinder
                    // branch.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1_L1_L2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L1_L2_L1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2_L1_L2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Straightness_L2_L2_L1.ScriptExpression(), "");
                    // The six deviation tokens are L1_L2 and L2_L1 for each of the three methods,
                    // filled by the cylinder squareness branch.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_ISO1101.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_Endpoints.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L1_L2_Linear_Regression.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L2_L1_ISO1101.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L2_L1_Endpoints.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Deviation_L2_L1_Linear_Regression.ScriptExpression(), "");
                    // The nine alignment-help tokens are the two absolute steps, the first and
                    // last step for each of three methods, and the correction. One figure fills at
                    // most one method's pair, and the remaining tokens are removed here.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepAbsolute.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepAbsolute.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepIso1101.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepIso1101.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepEndpoints.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepEndpoints.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpFirstStepLinearRegression.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpLastStepLinearRegression.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.AlignmentHelpCorrection.ScriptExpression(), "");
                    // The _C1 and _C2 diameter, step count and step length tokens are set in the
                    // figure-type block before the assessments.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Diameter_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Diameter_C2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCount_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepCount_C2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLength_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.StepLength_C2.ScriptExpression(), "");
                    // The flatness, closing error, correction index and vertical deflection _C
                    // tokens come from the FlatnessMeasurement and Sweep-parent branches.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Flatness_C2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingError_C2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.CorrectionIndex_C2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionX_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionX_C2.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionY_C1.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.VerticalDeflectionY_C2.ScriptExpression(), "");
                    // ClosingErrorX and ClosingErrorY come from the single-hole branch only.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingErrorX.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.ClosingErrorY.ScriptExpression(), "");
                    // SweepHeight and SweepInterval remain at this point only when no figure in
                    // the list had OverallSweep set.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SweepHeight.ScriptExpression(), "");
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.SweepInterval.ScriptExpression(), "");
                    // Also blanks the Unknown placeholder.
                    objReportElement.Text = objReportElement.Text.Replace(enmReportPredefinedValue.Unknown.ScriptExpression(), "");

                }
            }

            // Replace $-values in measurement device dependend elements //
            XmlDocument d = new XmlDocument();
            // The layout is a byte-array resource named after the report. It is looked up in the
            // current UI culture, falling back through the resource manager's culture chain. If no
            // resource exists, the result is null and the MemoryStream constructor throws.
            byte[] bytes = (byte[])Properties.Resources.ResourceManager.GetObject(rc.ReportName, Thread.CurrentThread.CurrentUICulture);
            // The MemoryStream(byte[]) constructor wraps the resource array without copying it,
            // and XmlDocument.Load reads the layout from it.
            MemoryStream stream = new MemoryStream(bytes);
            // Load reads the whole stream, so the stream can be closed right after.
            d.Load(stream);
            // Close releases the stream; the Dispose call that follows has no further effect on a
            // MemoryStream.
            stream.Close();
            stream.Dispose();
            // The namespace manager is built on the document's own NameTable, so the prefixes it
            // registers resolve against the names loaded from the resource.
            XmlNamespaceManager mgr = new XmlNamespaceManager(d.NameTable);
            // The 2008 report definition namespace and the designer namespace are registered under
            // the ns and rd prefixes. XPath queries on this document can then use those prefixes.
            mgr.AddNamespace("ns", "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition");
            // Namespace URIs are compared as exact, case-sensitive strings. This URI must match
            // the one the layout declares, or queries with the rd prefix will find nothing.
            mgr.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

            // This is a static field, so it applies to every CReportElement. It is assigned before
            // the update call.
            CReportElement.objMeasurement = objMeasurement;
            // Works on the in-memory document only; the resource itself is not changed.
            rc.UpdateReportDocument(d, mgr);

            // Get report definition document data as XML string // 
            string rdlReport = d.OuterXml;

            // Returns the whole updated layout as one XML string.
            return rdlReport;
        }
    }
}
