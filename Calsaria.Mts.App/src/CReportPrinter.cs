/*
 * Builds a measurement report and shows it in a modal report viewer. It first copies the current
 * length and angle units from CMeasurement's static settings. It then writes rendered figure
 * images and formatted assessment texts into the report configuration's elements. Next it fills a
 * schema-based DataSet with five tables and binds those tables, the report definition and one
 * parameter to the viewer's LocalReport. The step order matters: the result texts need the
 * measurement and unit fields assigned first, and the configuration's elements are updated before
 * the viewer loads the report.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;
using Calsaria.Mts.App.Properties;
using Microsoft.Reporting.WinForms;
using System.IO;

namespace Calsaria.Mts.App
{
    internal partial class CReportPrinter : CMts
    {
        /// <summary>
        /// Assigned at the start of each print and read by UpdateMeasurementResultElements.
        /// </summary>
        private CMeasurement objMeasurement = null;
        /// <summary>
        /// Report configuration whose elements get their Image and Text set in place during each
        /// print.
        /// </summary>
        private CReportConfig rc = null;
        private bool blnPrintMeasurementValues = true;
        /// <summary>
        /// These unit and format values are only defaults; PrintMeasurementReport overwrites all
        /// four from CMeasurement before formatting any result.
        /// </summary>
        private LengthUnit assessmentUnit = LengthUnit.Millimeter;
        private AngleUnit angleUnit = AngleUnit.Radian;
        private UnitFormatSettings assessmentUnitFormat = new UnitFormatSettings(1, 2);
        private UnitFormatSettings angleUnitFormat = new UnitFormatSettings(1, 2);
        /// <summary>
        /// Holds the data set built by the most recent print.
        /// </summary>
        private DataSet dsReport = null;
        /// <summary>
        /// Stores the configuration; nothing is rendered or loaded until PrintMeasurementReport is
        /// called.
        /// </summary>
        public CReportPrinter(CReportConfig rc, bool blnPrintMeasurementValues)
        {
            this.rc = rc;
            this.blnPrintMeasurementValues = true;
        }
        /// <summary>
        /// Shows a wait cursor during the work. Any exception is traced and shown in a message box,
        /// and the viewer is not shown.
        /// </summary>
        public void PrintMeasurementReport(CMeasurement objMeasurement, UFigureLayout3D objFigureView, UFigureLayout2D figureLayout2D)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Application.DoEvents();

                this.objMeasurement = objMeasurement;

                // Copied at print time so result texts use whatever units are current then, not
                // the ones in effect when this object was built.
                this.assessmentUnit = CMeasurement.AssessmentUnit;
                this.assessmentUnitFormat = CMeasurement.AssessmentUnitFormat;
                this.angleUnit = CMeasurement.AngleUnit;
                this.angleUnitFormat = CMeasurement.AngleUnitFormat;

                // Both calls change elements of rc before the report definition and data sources
                // are loaded.
                UpdateMeasurementGraphs(objFigureView, figureLayout2D);
                UpdateMeasurementResultElements();

                // Empty image arrays are passed here; the description table is loaded with them.
                dsReport = GetMeasurementReportData(objMeasurement, new byte[] { }, new byte[] { });

                FReportViewer fReportViewer = new FReportViewer();
                fReportViewer.Text = this.rc.Name;
                fReportViewer.reportViewer.Reset();
                // The display name is the measurement name, then the begin date as yyyyMMdd, then
                // the begin time as 24-hour HHmmss, joined by underscores.
                fReportViewer.reportViewer.LocalReport.DisplayName = objMeasurement.Name + "_" + objMeasurement.DateTimeBegin.ToString("yyyyMMdd") + "_" + objMeasurement.DateTimeBegin.ToString("HHmmss");
                // Each data source is registered under the same name as its DataSet table.
                fReportViewer.reportViewer.LocalReport.DataSources.Add(new ReportDataSource("measurement_description", dsReport.Tables["measurement_description"]));
                fReportViewer.reportViewer.LocalReport.DataSources.Add(new ReportDataSource("measurement_settings", dsReport.Tables["measurement_settings"]));
                fReportViewer.reportViewer.LocalReport.DataSources.Add(new ReportDataSource("measurement_results", dsReport.Tables["measurement_results"]));
                fReportViewer.reportViewer.LocalReport.DataSources.Add(new ReportDataSource("measurement_devices", dsReport.Tables["measurement_devices"]));
                fReportViewer.reportViewer.LocalReport.DataSources.Add(new ReportDataSource("measurement_values", dsReport.Tables["measurement_values"]));
                fReportViewer.reportViewer.LocalReport.LoadReportDefinition(new StringReader(GetReportDefinition()));
                // Set after LoadReportDefinition so the parameter can be matched against the
                // loaded definition. The bool is passed as its string form, "True" or "False".
                fReportViewer.reportViewer.LocalReport.SetParameters(new ReportParameter("prmPrintMeasurementValues", this.blnPrintMeasurementValues.ToString()));
                // Attached before ShowDialog, because the report is rendered while the dialog is
                // open.
                fReportViewer.reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;

                // Blocks until the user closes the viewer. The form is then closed and disposed.
                fReportViewer.ShowDialog();
                fReportViewer.Close();
                fReportViewer.Dispose();

                Cursor.Current = Cursors.Default;
                Application.DoEvents();

            }
            catch (Exception e)
            {
                var ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), e);
                CTrace.TraceException(this, ea);
                // The nested message is appended after "\n\r" only when both InnerException levels
                // exist.
                MessageBox.Show(Translation.txt_invalid_file_format + (e.InnerException != null && e.InnerException.InnerException != null ? "\n\r" + e.InnerException.InnerException.Message : ""), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Sets up one camera view per MeasurementGraphics element in every section and stores a
        /// captured image on that element. The 3D camera directions are backed up first and
        /// restored at the end, so the user's view is unchanged afterwards.
        /// </summary>
        private void UpdateMeasurementGraphs(UFigureLayout3D objFigureView, UFigureLayout2D figureLayout2D)
        {
            objFigureView.BackupCameraDirections();
            var reportElements = this.rc.ReportSections.SelectMany(rs => rs.ReportElements).ToList().FindAll(re => re.ElementType == enmReportElementType.MeasurementGraphics);
            foreach (var re in reportElements)
            {
                switch (re.CameraView)
                {
                    case enmCameraView.TopView:
                        objFigureView.SetTopView();
                        break;
                    case enmCameraView.FrontView:
                        objFigureView.SetFrontView();
                        break;
                    case enmCameraView.LeftView:
                        objFigureView.SetLeftView();
                        break;
                    case enmCameraView.RightView:
                        objFigureView.SetRightView();
                        break;
                    case enmCameraView.RearView:
                        objFigureView.SetRearView();
                        break;
                    // Restores the backed-up directions. Camera values not listed here leave the
                    // camera as the previous element set it.
                    case enmCameraView.Default:
                        objFigureView.RestoreCameraDirections();
                        break;
                }
                // Lets the view process the camera change before the image is captured.
                Application.DoEvents();

                // The 2D layout is captured when its ColorSchemaType differs from the enum's
                // default value; otherwise the 3D figure is captured.
                Image image = figureLayout2D.ColorSchemaType != default(enmColorSchemaType) ? figureLayout2D.GetImage() : objFigureView.GetFigureImage();
                Image imageRotated = new Bitmap(image);
                // The copy is rotated 270 degrees, so an 800x600 capture becomes 600x800.
                imageRotated.RotateFlip(RotateFlipType.Rotate270FlipNone);

                // Horizontal elements get the unrotated image; every other orientation gets the
                // rotated copy.
                re.Image = re.Orientation == System.Windows.Forms.Orientation.Horizontal ? image : imageRotated;

                Application.DoEvents();
            }
            objFigureView.RestoreCameraDirections();
        }
        /// <summary>
        /// Fills the Text of each PictureLabel element whose content type is Result. The element
        /// shows "n/a" when the first figure has no assessment of that type, or when that
        /// assessment has no values.
        /// </summary>
        private void UpdateMeasurementResultElements()
        {
            var reportElements = this.rc.ReportSections.SelectMany(rs => rs.ReportElements).ToList().FindAll(re => re.ElementType == enmReportElementType.PictureLabel && re.TextContentType == enmReportTextContentType.Result);
            foreach (CReportElement re in reportElements)
            {
                // Only the measurement's FirstFigure is searched, and only the first matching
                // assessment and its first value are used.
                CAssessment rel = this.objMeasurement.FirstFigure.Assessments.FirstOrDefault(a => a.AssessmentType == re.AssessmentType);
                if (rel != null)
                {
                    if (rel.AssessmentValues.Count > 0)
                    {
                        switch (rel.AssessmentType)
                        {
                            case enmAssessmentType.NormalDeviationSingleRegion:
                                // For this type, the value's Tag is cast to CDatabase and its
                                // string form is shown.
                                re.Text = ((CDatabase)rel.AssessmentValues.First().Tag).ToString();
                                break;
                            default:
                                // Converts the stored value with FromMeters, formats it with the
                                // current FormatString, and appends a space and the unit postfix.
                                re.Text = this.assessmentUnit.FromMeters(rel.AssessmentValues.First().AssessmentValue).ToString(this.assessmentUnitFormat.FormatString) + " " + this.assessmentUnit.GetPostfix();
                                break;
                        }
                    }
                    else re.Text = "n/a";
                }
                else re.Text = "n/a";
            }
        }
        /// <summary>
        /// Reads the table structure from the embedded xsd_measurement_result schema, then fills
        /// the five tables in a fixed order. On failure it traces and shows the exception and
        /// returns null.
        /// </summary>
        private DataSet GetMeasurementReportData(CMeasurement objMeasurement, byte[] bytArrImage, byte[] bytArrImageRotated)
        {
            try
            {
                CTrace.TraceStartMethod(objMeasurement);

                TextReader tr = new StringReader(Resources.xsd_measurement_result);
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(tr);
                tr.Close();
                tr.Dispose();

                var dt1 = ds.Tables["measurement_description"];
                LoadMeasurementDescriptionData(dt1, objMeasurement, bytArrImage, bytArrImageRotated);

                var dt2 = ds.Tables["measurement_settings"];
                LoadMeasurementSettingsData(dt2, objMeasurement);

                var dt3 = ds.Tables["measurement_results"];
                LoadMeasurementResultsData(dt3, objMeasurement);

                var dt4 = ds.Tables["measurement_devices"];
                LoadMeasurementDevices(dt4, objMeasurement);

                DataTable dt5 = ds.Tables["measurement_values"];
                // A simple selected figure contributes its own values. For a complex figure, each
                // child figure's values are appended to the same table in ChildFigures order.
                if (objMeasurement.SelectedFigure.IsComplexFigure == false) LoadMeasurementValues(dt5, objMeasurement.SelectedFigure);
                else
                {
                    foreach (CFigure objChildFigure in objMeasurement.SelectedFigure.ChildFigures)
                    {
                        LoadMeasurementValues(dt5, objChildFigure);
                    }
                }
                return ds;
            }
            catch (Exception e)
            {
                var ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), e);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return null;
            }
        }
    }
}
