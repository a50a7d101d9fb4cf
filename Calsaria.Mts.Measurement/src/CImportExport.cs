/*
 * Moves measurement data between the database and files: XML export and import of measurements
 * with their measurement bases and description templates, a semicolon-separated CSV export of raw
 * step data, a CSV export of processed pitch, roll and yaw angles, and a CSV round trip of figure
 * points for testing. XML output goes through the shared writer xw, which CreateXmlWriter opens
 * after a save dialog. Callers write the root with WriteStartDocumentAndRoot, add content, and
 * finish with WriteEndDocumentAndRoot and CloseXmlWriter. Import loads a schema-validated file
 * into doc with OpenXmlReader, saves bases and templates before measurements, and releases both
 * with CloseXmlReader. Unit choices made in the CSV dialogs stay in fields, so the next export
 * offers them again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Xml;
using System.Xml.Schema;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Derives from CDatabase, whose OpenConnection, GetDatabaseData and CloseConnection serve
    /// ExportAllMeasurements. Each Open call overwrites xw or xr, so one instance works with one
    /// writer and one reader at a time.
    /// </summary>
    public class CImportExport : CDatabase
    {
        /// <summary>
        /// Validating reader created by OpenXmlReader. doc.Load reads it to the end, and
        /// CloseXmlReader disposes it and sets it to null.
        /// </summary>
        private XmlReader xr;

        /// <summary>
        /// Writer for the current XML export. It is null when the save dialog was cancelled or
        /// after CloseXmlWriter, and WriteStartDocumentAndRoot and WriteEndDocumentAndRoot do
        /// nothing while it is null.
        /// </summary>
        private XmlWriter xw;

        /// <summary>
        /// The whole imported file held in memory. ImportAllMeasurements and the two import helpers
        /// query it with XPath paths under the root element, and CloseXmlReader drops it.
        /// </summary>
        private XmlDocument doc;

        /// <summary>
        /// Closed, disposed and nulled by CloseXmlWriter, and by ExportMeasurement after a flush,
        /// whenever it is not null.
        /// </summary>
        private FileStream fs;

        /// <summary>
        /// Closed first in CloseXmlWriter, ahead of fs and the writer, when it is not null.
        /// </summary>
        private GZipStream zip;

        private List<CMeasurementBase> lstMeasurementBasesDB = [];

        /// <summary>
        /// Name/position pairs filled by TestImport. The field is readonly, so the list handed out
        /// by ImportedFigurePoints stays the same instance while TestImport clears and refills it
        /// in place.
        /// </summary>
        private readonly List<KeyValuePair<string, Point3D>> lstImportedFigurePoints = [];

        /// <summary>
        /// Length unit for ExportToCsv. It presets the unit dialog and is overwritten with the
        /// user's choice, so the next export starts from the last selection.
        /// </summary>
        private LengthUnit selectedLengthUnit;

        /// <summary>
        /// Unit for the measurement-direction column of ExportToCsv, which holds the Atan2 heading
        /// of each step. It is kept across exports like selectedLengthUnit.
        /// </summary>
        private AngleUnit selectedMeasurementDirectionUnit;

        /// <summary>
        /// Unit for the measured and reference angle columns of ExportToCsv.
        /// </summary>
        private AngleUnit selectedAngleUnit;

        /// <summary>
        /// Length unit for ExportProcessedDataToCsv. It is kept apart from selectedLengthUnit so
        /// the two exports remember their own choices.
        /// </summary>
        private LengthUnit selectedLengthUnitSpecialCSVExport;

        /// <summary>
        /// Angle unit for the Pitch, Roll and Yaw rows of ExportProcessedDataToCsv, passed to
        /// ProcessData for each row.
        /// </summary>
        private AngleUnit selectedAngleUnitSpecialCSVExport;

        /// <summary>
        /// Exposes the open export writer so callers can write their own elements between
        /// WriteStartDocumentAndRoot and WriteEndDocumentAndRoot. It is null outside an open
        /// export.
        /// </summary>
        public XmlWriter Writer
        {
            get
            {
                return xw;
            }
        }

        /// <summary>
        /// Reader from the last OpenXmlReader. doc.Load has already read it to the end, so callers
        /// work with Document instead.
        /// </summary>
        public XmlReader Reader
        {
            get
            {
                return xr;
            }
        }

        /// <summary>
        /// Document loaded by OpenXmlReader. It is null before a successful open and after
        /// CloseXmlReader.
        /// </summary>
        public XmlDocument Document
        {
            get
            {
                return doc;
            }
        }

        /// <summary>
        /// Results of the last TestImport: each key is the name rebuilt from the leading fields of
        /// a row, each value the X, Y and Z read from its last three fields.
        /// </summary>
        public List<KeyValuePair<string, Point3D>> ImportedFigurePoints
        {
            get
            {
                return lstImportedFigurePoints;
            }
        }

        /// <summary>
        /// Lets a caller preset or read the ExportToCsv length unit that the unit dialog starts
        /// from.
        /// </summary>
        public LengthUnit SelectedLengthUnit
        {
            get
            {
                return selectedLengthUnit;
            }


            set
            {
                selectedLengthUnit = value;
            }
        }
        /// <summary>
        /// Preset or read the direction unit used for the Atan2 column of ExportToCsv.
        /// </summary>
        public AngleUnit SelectedMeasurementDirectionUnit
        {
            get
            {
                return selectedMeasurementDirectionUnit;
            }


            set
            {
                selectedMeasurementDirectionUnit = value;
            }
        }

        /// <summary>
        /// Preset or read the angle unit used for measured and reference angles in ExportToCsv.
        /// </summary>
        public AngleUnit SelectedAngleUnit
        {
            get
            {
                return selectedAngleUnit;
            }


            set
            {
                selectedAngleUnit = value;
            }
        }
        /// <summary>
        /// Preset or read the length unit offered first by ExportProcessedDataToCsv.
        /// </summary>
        public LengthUnit SelectedLengthUnitSpecialCSVExport
        {
            get
            {
                return selectedLengthUnitSpecialCSVExport;
            }


            set
            {
                selectedLengthUnitSpecialCSVExport = value;
            }
        }
        /// <summary>
        /// Preset or read the angle unit offered first by ExportProcessedDataToCsv.
        /// </summary>
        public AngleUnit SelectedAngleUnitSpecialCSVExport
        {
            get
            {
                return selectedAngleUnitSpecialCSVExport;
            }


            set
            {
                selectedAngleUnitSpecialCSVExport = value;
            }
        }

        #region Xml export / import

        /// <summary>
        /// Opens XML writer
        /// </summary>
        /// <returns>True if writer was opened sucessufuly, False otherwise</returns>
        public bool OpenXmlWriter(CMeasurement objMeasurement)
        {
            // CreateXmlWriter shows the save dialog. A cancelled dialog yields null, which becomes
            // false here and leaves xw null.
            xw = CreateXmlWriter(objMeasurement);
            return xw == null ? false : true;
        }

        /// <summary>
        /// Closes XML writer
        /// </summary>
        /// <returns>True if writer was closed sucessufuly, False otherwise</returns>
        public bool CloseXmlWriter()
        {
            // Streams are closed before the writer. All three fields are nulled, so a repeated
            // call finds nothing to close and Dispose can call this at any time.
            if (zip != null)
            {
                zip.Close();
                zip.Dispose();
                zip = null;
            }
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
            if (xw != null)
            {
                xw.Dispose();
                xw = null;
            }
            // The result is always true, and the callers in this class discard it.
            return true;
        }

        /// <summary>
        /// Opens XML reader
        /// </summary>
        /// <returns>True if reader was opened sucessufuly, False otherwise</returns>
        public bool OpenXmlReader(string strFileName)
        {
            // Refresh paints the info form at once, because loading runs synchronously on this
            // thread and would otherwise delay painting until it finishes.
            FInfo fInfo = new(Translation.txt_loading_data);
            fInfo.Show();
            fInfo.Refresh();
            try
            {
                // The settings make the reader validate against the embedded schema. No
                // ValidationEventHandler is attached, so a validation error is thrown as
                // XmlSchemaValidationException, which the catch below turns into a message.
                XmlReaderSettings set = GetXmlReaderSettings();

                xr = XmlReader.Create(strFileName, set);
                doc = new XmlDocument();
                // Load pulls the whole file through the validating reader, so the complete
                // document is validated here, before anything is imported.
                doc.Load(xr);
                XmlNode xrootNode = doc.DocumentElement;
                // A root without program_version reads as 1.0.0.0. Otherwise the value is the one
                // WriteStartDocumentAndRoot wrote from Application.ProductVersion. Version throws
                // on text it cannot parse, and that exception reaches the caller because only
                // schema errors are caught here.
                ProgramVersion = new Version(xrootNode.Attributes["program_version"] == null ? "1.0.0.0" : xrootNode.Attributes["program_version"]!.Value);
            }
            catch (XmlSchemaValidationException ex)
            {
                // On a schema error the info form is closed before the message is shown, and false
                // tells the caller not to use doc.
                fInfo.Close();
                fInfo.Dispose();
                fInfo = null;
                ErrorEventArguments e = new(MethodBase.GetCurrentMethod()!, ex);
                CTrace.TraceException(ex, e);
                _ = MessageBox.Show(Form.ActiveForm,
                    Translation.msg_corrupted_xml_file_please_contact_calsaria_ag_and_send_xml_file_and_log_files,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
            fInfo.Close();
            fInfo.Dispose();
            fInfo = null;
            return true;
        }

        /// <summary>
        /// Closes XML reader
        /// </summary>
        /// <returns>True if reader was closed sucessufuly, False otherwise</returns>
        public bool CloseXmlReader()
        {
            // Closing drops both the reader and the loaded document, so Reader and Document return
            // null afterwards.
            if (xr != null)
            {
                xr.Close();
                xr.Dispose();
                xr = null;
            }
            if (doc != null)
            {
                doc = null;
            }
            return true;
        }

        /// <summary>
        /// Builds the settings used by OpenXmlReader. The schema is read again from the resources
        /// on every call.
        /// </summary>
        private XmlReaderSettings GetXmlReaderSettings()
        {
            XmlSchema schema = LoadXmlSchema();

            XmlReaderSettings set = new()
            {
            };
            // The returned schema object is not needed; adding it to the set is what makes it
            // available for validation.
            _ = set.Schemas.Add(schema);
            // ValidationType.Schema turns on validation against Schemas. The flags assigned next
            // replace the defaults instead of adding to them.
            set.ValidationType = ValidationType.Schema;
            //The AllowXmlAttributes flag specifies that unknown xml attributes are allowed and should not be validated, the property change is necessary due to the XmlWriter class only supporting an upper case character at the start of a xml attribute.
            set.ValidationFlags = XmlSchemaValidationFlags.AllowXmlAttributes;
            return set;
        }

        /// <summary>
        /// Writes start of xml document and root node
        /// </summary>
        public void WriteStartDocumentAndRoot()
        {
            // Without an open writer, for example after a cancelled save dialog, this method and
            // WriteEndDocumentAndRoot return without writing.
            if (xw == null)
            {
                return;
            }
            // WriteStartDocument(true) writes the XML declaration with standalone="yes".
            xw.WriteStartDocument(true);
            // The root stays open until WriteEndDocumentAndRoot, or an explicit WriteEndElement as
            // in ExportMeasurement, closes it.
            xw.WriteStartElement("calsariaSPEC");
            // creation_date is local time in XML date-time form. OpenXmlReader reads
            // program_version back into ProgramVersion.
            xw.WriteAttributeString("creation_date", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
            xw.WriteAttributeString("program_version", Application.ProductVersion.ToString());

        }

        /// <summary>
        /// Writes end of xml document and root node
        /// </summary>
        public void WriteEndDocumentAndRoot()
        {
            if (xw == null)
            {
                return;
            }
            // WriteEndElement closes the root, and WriteEndDocument then closes anything still
            // open.
            xw.WriteEndElement();
            xw.WriteEndDocument();
        }

        /// <summary>
        /// Displays a dialog with xml filter to import xml file
        /// </summary>
        /// <returns>List of import filenames</returns>
        public List<string> GetImportFiles()
        {
            // A cancelled dialog returns this empty list, so callers test Count instead of
            // checking for null.
            List<string> lstFileName = [];
            // Multiselect is left at its default of false, so FileNames holds one name when the
            // dialog is accepted.
            OpenFileDialog ofd = new() { Filter = "calsariaSPEC|*.xml" };

            if (ofd.ShowDialog() != DialogResult.OK)
            {
                ofd.Dispose();
                return lstFileName;
            }
            lstFileName = [.. ofd.FileNames];
            ofd.Dispose();
            ofd = null;
            return lstFileName;
        }

        /// <summary>
        /// Exports measurements to XML file
        /// </summary>
        /// <param name="lstRows">Rows of the measurements to export</param>
        /// <returns>True if measurements were exported sucessfuly, False otherwise</returns>
        public bool ExportMeasurements(List<DataRow> lstRows)
        {
            // OpenXmlWriter(null) shows the save dialog with no suggested file name. Cancelling
            // ends the export before the progress form appears.
            if (!OpenXmlWriter(null))
            {
                return false;
            }
            FInfo infoForm = new("Reading data ...");
            infoForm.Show();
            infoForm.Refresh();
            //start 'wylerspec'
            WriteStartDocumentAndRoot();

            //measurement base source data
            ExportMeasurementBases(xw);

            //description templates
            ExportMeasurementDescriptionTemplates(xw);

            //loop trough measurements
            int counter = 0;
            // By this point the root, every measurement base and every description template in the
            // database have been written ahead of the selected measurements. That is the order
            // ImportAllMeasurements saves them in. maxRows turns the counter into a percentage;
            // with an empty list the loop body never runs, so no division happens.
            int maxRows = lstRows.Count;
            foreach (DataRow dr in lstRows)
            {
                // Each row must have an id column. The measurement is reloaded by that id and
                // written with its own WriteXml, so the rows only choose which measurements are
                // exported.
                int intId = Convert.ToInt32(dr["id"]);
                CMeasurement measurement = new();
                _ = measurement.Load(intId);
                measurement.WriteXml(xw);
                // The pre-increment counts this measurement before dividing. For the 3rd of 8
                // rows, 3 / 8 * 100 = 37.5, which Convert.ToInt16 rounds to 38 because ties go to
                // the even number.
                int progress = Convert.ToInt16((float)++counter / maxRows * 100);
                infoForm.SetInfo("Exporting data (" + progress + "%) ...");
            }
            //ende root element
            WriteEndDocumentAndRoot();

            //write file
            xw.Flush();
            // This runs after the Flush above, so buffered output has reached the file before the
            // writer and any streams are disposed.
            _ = CloseXmlWriter();

            infoForm.Close();
            infoForm.Dispose();
            return true;
        }

        /// <summary>
        /// Writes every base returned by CMeasurementBase.MeasurementBasesGet inside one
        /// measurement_bases element. ImportMeasurementBases reads them back from this path under
        /// the root.
        /// </summary>
        private void ExportMeasurementBases(XmlWriter xw)
        {
            xw.WriteStartElement("measurement_bases");
            foreach (CMeasurementBase measurementBase in CMeasurementBase.MeasurementBasesGet())
            {
                measurementBase.WriteXml(xw);
            }
            xw.WriteEndElement();
        }

        /// <summary>
        /// Writes every template from GetAllMeasurementDescriptionTemplates inside one element.
        /// ImportMeasurementDescriptionTemplates reads them back from this path.
        /// </summary>
        private void ExportMeasurementDescriptionTemplates(XmlWriter xw)
        {
            xw.WriteStartElement("measurement_description_templates");
            foreach (CMeasurementDescriptionTemplate descriptionTemplate in CMeasurementDescriptionTemplate.GetAllMeasurementDescriptionTemplates())
            {
                descriptionTemplate.WriteXml(xw);
            }
            xw.WriteEndElement();
        }

        /// <summary>
        /// Exports a single measurement with only the bases its figures use, rather than all bases
        /// in the database. Unlike ExportMeasurements, it writes no description templates.
        /// </summary>
        public bool ExportMeasurement(CMeasurement objMeasurement)
        {
            if (objMeasurement == null)
            {
                return false;
            }
            // The measurement's name and start time become the suggested file name in
            // CreateXmlWriter.
            if (!OpenXmlWriter(objMeasurement))
            {
                return false;
            }

            WriteStartDocumentAndRoot();

            // Collects the bases of each figure in AllFigures, in figure order.
            List<CFigure> lstFigures = objMeasurement.AllFigures;
            List<CMeasurementBase> lstMeasurementBases = [];
            foreach (CFigure fig in lstFigures)
            {
                lstMeasurementBases.AddRange(fig.MeasurementBases.GetMeasurementBasesList());
            }
            // The element name matches ExportMeasurementBases, so import handles files from both
            // export paths alike.
            xw.WriteStartElement("measurement_bases");
            foreach (CMeasurementBase measurementBase in lstMeasurementBases)
            {
                measurementBase.WriteXml(xw);
            }
            xw.WriteEndElement();

            // The measurement element follows the bases directly under the root, where
            // ImportAllMeasurements looks for it.
            objMeasurement.WriteXml(xw);

            // Closes the calsariaSPEC root opened by WriteStartDocumentAndRoot.
            xw.WriteEndElement();

            // WriteEndDocument and Flush write the remaining output while the writer is still
            // open.
            xw.WriteEndDocument();
            xw.Flush();

            // The file stream is flushed and released here, so CloseXmlWriter afterwards finds fs
            // already null.
            if (fs != null)
            {
                fs.Flush();
                fs.Close();
                fs.Dispose();
                fs = null;
            }

            // Releases zip, if set, and disposes the writer.
            _ = CloseXmlWriter();

            return true;
        }
        #endregion

        #region Xml import / export all measurements

        /// <summary>
        /// Reads every measurement row, each joined with its measurement_templates row if there is
        /// one, and passes the rows to ExportMeasurements, which then shows the save dialog.
        /// </summary>
        public bool ExportAllMeasurements()
        {
            // The connection is needed only for the query. It is closed before ExportMeasurements,
            // which loads each measurement through CMeasurement.Load.
            if (!OpenConnection())
            {
                CTrace.TraceWarning("Opening connection failed");
                return false;
            }
            string strQuery = "SELECT * FROM measurements ";
            strQuery += "LEFT JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id";
            DataTable dtMeasurements = GetDatabaseData(strQuery, "measurement");

            _ = CloseConnection();

            // Rows are copied into a list because ExportMeasurements takes List<DataRow>. The
            // table is disposed once the export has returned.
            _ = ExportMeasurements([.. dtMeasurements.Rows.Cast<DataRow>()]);
            dtMeasurements.Dispose();
            dtMeasurements = null;

            return true;
        }

        /// <summary>
        /// Imports the chosen XML files. For each file, bases and templates are saved first. Each
        /// measurement is then created, or replaced by guid when the file's copy is newer.
        /// </summary>
        public bool ImportAllMeasurements()
        {
            try
            {
                bool success = true;
                List<string> lstFileNames = GetImportFiles();
                // A cancelled file dialog returns false before anything is opened or saved.
                if (lstFileNames.Count == 0)
                {
                    return false;
                }

                foreach (string strFileName in lstFileNames)
                {

                    // A file that fails schema validation ends the import with false, and files
                    // after it are not read. OpenXmlReader has already shown the message.
                    if (!OpenXmlReader(strFileName))
                    {
                        return false;
                    }
                    FInfo fInfo = new(Translation.txt_importing_data);
                    fInfo.Show();

                    //import measurement bases
                    ImportMeasurementBases(doc);

                    //import measurement description templates
                    ImportMeasurementDescriptionTemplates(doc);

                    // Only measurement elements directly under the root are read. The bases and
                    // templates of a file without any have already been saved before it is
                    // reported as invalid.
                    XmlNodeList xmlOldMeasurements = doc.SelectNodes("calsariaSPEC/measurement")!;
                    int maxRows = xmlOldMeasurements.Count;
                    int counter = 0;


                    if (xmlOldMeasurements.Count == 0)
                    {
                        fInfo.Close();
                        fInfo.Dispose();
                        fInfo = null;
                        _ = MessageBox.Show(Translation.msg_invalid_measurement_data + "!\n\r" + Translation.msg_data_is_either_report_or_measurement_description, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    // Errors inside this loop end the current file only. The catch shows them and
                    // marks the result as failed, and the outer loop goes on to the next file.
                    try
                    {
                        //loop trough measurements
                        foreach (XmlNode xmlMeasurementNode in xmlOldMeasurements)
                        {
                            int intId = XmlConvert.ToInt32(xmlMeasurementNode.Attributes!["id"]!.Value);

                            // is_measurement_template is optional and defaults to false.
                            bool blnIsMeasurementTemplate = xmlMeasurementNode.Attributes["is_measurement_template"] != null ? XmlConvert.ToBoolean(xmlMeasurementNode.Attributes["is_measurement_template"]!.Value) : false;

                            // An empty guid element produces a new guid, so the measurement is
                            // stored as a new record. A missing guid element throws, which the
                            // catch below reports.
                            string guid = xmlMeasurementNode["guid"]!.FirstChild == null ? Guid.NewGuid().ToString() : xmlMeasurementNode["guid"]!.FirstChild!.Value;
                            // A missing modification_time_stamp counts as 0, so an existing
                            // measurement is replaced only if its own stamp is below 0.
                            long modificationTimeStamp = xmlMeasurementNode["modification_time_stamp"] == null ? 0 : Convert.ToInt64(xmlMeasurementNode["modification_time_stamp"]!.FirstChild!.Value);
                            // Built from the guid. Its Exists and ModificationTimeStamp decide on
                            // the next line whether the file's copy is written.
                            CMeasurement measurement = new(guid);
                            // Imports when no stored measurement exists or when the file's stamp
                            // is strictly larger. Example: stored 100 and file 120 imports; file
                            // 100 or 90 is skipped but still counts toward the progress.
                            if ((measurement.Exists && modificationTimeStamp > measurement.ModificationTimeStamp) || !measurement.Exists)
                            {
                                // Existing figures are removed before new ones are built from the
                                // file, so figures are replaced as a whole and not merged.
                                measurement.DeleteFigures();
                                measurement.Figures.Clear();
                                CUser user = new(xmlMeasurementNode.SelectSingleNode("user")!);
                                // The state stays Importing while fields and figures are filled,
                                // and returns to Unknown after Save.
                                measurement.MeasurementState = enmMeasurementState.Importing;
                                measurement.User = user;
                                // Required elements such as name, company, order_number,
                                // machine_type, serial_number, description, the two dates,
                                // is_completed and layout_image are read with !, so a missing one
                                // throws. Optional elements fall back to empty text or defaults.
                                measurement.Name = xmlMeasurementNode["name"]!.FirstChild!.Value;
                                measurement.IsTemplate = blnIsMeasurementTemplate;
                                measurement.Company = xmlMeasurementNode["company"]!.InnerText;
                                measurement.Customer = xmlMeasurementNode["customer"]!.FirstChild == null ? "" : xmlMeasurementNode["customer"]!.FirstChild!.Value;
                                measurement.OrderNumber = xmlMeasurementNode["order_number"]!.InnerText;
                                measurement.MachineType = xmlMeasurementNode["machine_type"]!.InnerText;
                                measurement.SerialNumber = xmlMeasurementNode["serial_number"]!.InnerText;
                                // A blank or whitespace-only serial number is stored as "-".
                                measurement.SerialNumber = measurement.SerialNumber.Trim() == "" ? "-" : measurement.SerialNumber;
                                measurement.Dimension = xmlMeasurementNode["dimension"] == null ? "" : xmlMeasurementNode["dimension"]!.InnerText;
                                measurement.Material = xmlMeasurementNode["material"] == null ? "" : xmlMeasurementNode["material"]!.InnerText;
                                measurement.Condition = xmlMeasurementNode["condition"] == null ? "" : xmlMeasurementNode["condition"]!.InnerText;
                                measurement.CostCentre = xmlMeasurementNode["cost_centre"] == null ? "" : xmlMeasurementNode["cost_centre"]!.InnerText;
                                measurement.InstallationSite = xmlMeasurementNode["installation_site"] == null ? "" : xmlMeasurementNode["installation_site"]!.InnerText;
                                measurement.CertificateNumber = xmlMeasurementNode["certificate_number"] == null ? "" : xmlMeasurementNode["certificate_number"]!.InnerText;
                                measurement.Description = xmlMeasurementNode["description"]!.InnerText;
                                // Begin and end are parsed as local time. Both elements must exist
                                // and hold text.
                                measurement.DateTimeBegin = XmlConvert.ToDateTime(xmlMeasurementNode["date_time_begin"]!.FirstChild!.Value, XmlDateTimeSerializationMode.Local);
                                measurement.DateTimeEnd = XmlConvert.ToDateTime(xmlMeasurementNode["date_time_end"]!.FirstChild!.Value, XmlDateTimeSerializationMode.Local);
                                // XmlConvert uses the XML number format, so a decimal point is
                                // expected whatever the culture of the PC is.
                                measurement.ScatterLimit = xmlMeasurementNode["scatter_limit"] == null ? 0.0 : XmlConvert.ToDouble(xmlMeasurementNode["scatter_limit"]!.InnerText);
                                // Stores the same stamp that decided the import above, so a later
                                // import compares against it.
                                measurement.ModificationTimeStamp = xmlMeasurementNode["modification_time_stamp"] == null ? 0 : XmlConvert.ToInt64(xmlMeasurementNode["modification_time_stamp"]!.FirstChild!.Value);
                                measurement.TemperatureBegin = xmlMeasurementNode["temperature_begin"] == null ? "" : xmlMeasurementNode["temperature_begin"]!.InnerText;
                                measurement.TemperatureEnd = xmlMeasurementNode["temperature_end"] == null ? "" : xmlMeasurementNode["temperature_end"]!.InnerText;
                                measurement.TemperatureTopBegin = xmlMeasurementNode["temperature_top_begin"] == null ? "" : xmlMeasurementNode["temperature_top_begin"]!.InnerText;
                                measurement.TemperatureTopEnd = xmlMeasurementNode["temperature_top_end"] == null ? "" : xmlMeasurementNode["temperature_top_end"]!.InnerText;
                                measurement.TemperatureBottomBegin = xmlMeasurementNode["temperature_bottom_begin"] == null ? "" : xmlMeasurementNode["temperature_bottom_begin"]!.InnerText;
                                measurement.TemperatureBottomEnd = xmlMeasurementNode["temperature_bottom_end"] == null ? "" : xmlMeasurementNode["temperature_bottom_end"]!.InnerText;
                                measurement.Humidity = xmlMeasurementNode["humidity"] == null ? "" : xmlMeasurementNode["humidity"]!.InnerText;
                                measurement.HumidityBegin = xmlMeasurementNode["humidity_begin"] == null ? "" : xmlMeasurementNode["humidity_begin"]!.InnerText;
                                measurement.HumidityEnd = xmlMeasurementNode["humidity_end"] == null ? "" : xmlMeasurementNode["humidity_end"]!.InnerText;
                                measurement.IsCompleted = XmlConvert.ToBoolean(xmlMeasurementNode["is_completed"]!.FirstChild!.Value);
                                measurement.Guid = guid;
                                // layout_image must be present. An empty element means no image;
                                // otherwise its Base64 text is decoded and turned into an image by
                                // ByteArrayToImage.
                                measurement.LayoutImage = xmlMeasurementNode["layout_image"]!.FirstChild == null ? null : ByteArrayToImage(Convert.FromBase64String(xmlMeasurementNode["layout_image"]!.FirstChild!.Value!));
                                // A missing label element falls back to A1 through A9, but a
                                // present empty one throws at FirstChild.Value.
                                measurement.A1Label = xmlMeasurementNode["a1_label"] == null ? "A1" : xmlMeasurementNode["a1_label"]!.FirstChild!.Value;
                                measurement.A2Label = xmlMeasurementNode["a2_label"] == null ? "A2" : xmlMeasurementNode["a2_label"]!.FirstChild!.Value;
                                measurement.A3Label = xmlMeasurementNode["a3_label"] == null ? "A3" : xmlMeasurementNode["a3_label"]!.FirstChild!.Value;
                                measurement.A4Label = xmlMeasurementNode["a4_label"] == null ? "A4" : xmlMeasurementNode["a4_label"]!.FirstChild!.Value;
                                measurement.A5Label = xmlMeasurementNode["a5_label"] == null ? "A5" : xmlMeasurementNode["a5_label"]!.FirstChild!.Value;
                                measurement.A6Label = xmlMeasurementNode["a6_label"] == null ? "A6" : xmlMeasurementNode["a6_label"]!.FirstChild!.Value;
                                measurement.A7Label = xmlMeasurementNode["a7_label"] == null ? "A7" : xmlMeasurementNode["a7_label"]!.FirstChild!.Value;
                                measurement.A8Label = xmlMeasurementNode["a8_label"] == null ? "A8" : xmlMeasurementNode["a8_label"]!.FirstChild!.Value;
                                measurement.A9Label = xmlMeasurementNode["a9_label"] == null ? "A9" : xmlMeasurementNode["a9_label"]!.FirstChild!.Value;
                                // Values are read with InnerText, so an empty element yields ""
                                // without throwing.
                                measurement.A1 = xmlMeasurementNode["a1"] == null ? "" : xmlMeasurementNode["a1"]!.InnerText;
                                measurement.A2 = xmlMeasurementNode["a2"] == null ? "" : xmlMeasurementNode["a2"]!.InnerText;
                                measurement.A3 = xmlMeasurementNode["a3"] == null ? "" : xmlMeasurementNode["a3"]!.InnerText;
                                measurement.A4 = xmlMeasurementNode["a4"] == null ? "" : xmlMeasurementNode["a4"]!.InnerText;
                                measurement.A5 = xmlMeasurementNode["a5"] == null ? "" : xmlMeasurementNode["a5"]!.InnerText;
                                measurement.A6 = xmlMeasurementNode["a6"] == null ? "" : xmlMeasurementNode["a6"]!.InnerText;
                                measurement.A7 = xmlMeasurementNode["a7"] == null ? "" : xmlMeasurementNode["a7"]!.InnerText;
                                measurement.A8 = xmlMeasurementNode["a8"] == null ? "" : xmlMeasurementNode["a8"]!.InnerText;
                                measurement.A9 = xmlMeasurementNode["a9"] == null ? "" : xmlMeasurementNode["a9"]!.InnerText;
                                measurement.SofwareVersionCurrentMeasurement = xmlMeasurementNode["software_version_current_measurement"] == null ? "" : xmlMeasurementNode["software_version_current_measurement"]!.InnerText;

                                // These calculations run before any figure is added, so they work
                                // only from the fields set above.
                                measurement.CalculateMeasurementLocation();
                                measurement.CalculateMeasurementSize();
                                measurement.CalculateMeasurementBounds();

                                // Each figure is built from its XML by CFigure.Create, with this
                                // measurement as parent, and appended to Figures.
                                foreach (XmlNode xmlFigure in xmlMeasurementNode.SelectNodes("measurement_figures/measurement_figure")!)
                                {
                                    _ = measurement.Figures.Add(CFigure.Create(xmlFigure, measurement));
                                }

                                // The return value of Save is discarded, so the loop goes on
                                // regardless of it.
                                _ = measurement.Save(false, false);
                                measurement.MeasurementState = enmMeasurementState.Unknown;
                            }
                            // The connection is closed and the object disposed for every
                            // measurement, whether it was imported or skipped.
                            _ = measurement.CloseConnection();
                            measurement.Dispose();
                            // Progress is computed as in ExportMeasurements, for example 1 of 3
                            // gives 33.
                            int progress = Convert.ToInt16((float)++counter / maxRows * 100);
                            fInfo.SetInfo("Importing data (" + progress + "%)...");
                        }
                    }
                    catch (Exception ex)
                    {

                        // fInfo is nulled here so the null-conditional calls after CloseXmlReader
                        // skip it.
                        fInfo.Close();
                        fInfo.Dispose();
                        fInfo = null;
                        CException.ShowException(new ErrorEventArguments(MethodBase.GetCurrentMethod()!, ex));
                        success = false;
                    }
                    // This runs whether the loop succeeded or failed, so the next file can be
                    // loaded into fresh xr and doc fields.
                    _ = CloseXmlReader();

                    fInfo?.Close();
                    fInfo?.Dispose();
                    fInfo = null;
                }
                // True only if the measurement loop of every file finished without an exception.
                return success;
            }
            catch (XmlSchemaValidationException ex)
            {
                // Catches schema errors raised in this method outside OpenXmlReader and shows the
                // same message that OpenXmlReader uses.
                ErrorEventArguments e = new(MethodBase.GetCurrentMethod()!, ex);
                CTrace.TraceException(ex, e);
                _ = MessageBox.Show(Form.ActiveForm,
                    Translation.msg_corrupted_xml_file_please_contact_calsaria_ag_and_send_xml_file_and_log_files, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure outside the per-file loop, such as in the dialog, the bases or
                // the templates, is traced and shown, and the import stops.
                ErrorEventArguments e = new(MethodBase.GetCurrentMethod()!, ex);
                CTrace.TraceException(ex, e);
                CException.ShowException(e);
                return false;
            }
        }

        /// <summary>
        /// Imports measurement bases from XmlDocument
        /// </summary>
        private void ImportMeasurementBases(XmlDocument doc)
        {
            // Each base in the file is built from its node and saved. Whether Save inserts or
            // updates is decided inside CMeasurementBase.
            foreach (XmlNode xmlMeasurementBase in doc.SelectNodes("calsariaSPEC/measurement_bases/measurement_base")!)
            {
                CMeasurementBase measurementBase = new(xmlMeasurementBase);
                _ = measurementBase.Save();
            }
        }

        public void ImportMeasurementDescriptionTemplates(XmlDocument doc)
        {
            // Saves each description template from the file in document order. Unlike
            // ImportMeasurementBases, this method is public.
            foreach (XmlNode xmlDescriptionTemplate in doc.SelectNodes("calsariaSPEC/measurement_description_templates/measurement_description_template")!)
            {
                CMeasurementDescriptionTemplate measurementDescriptionTemplate = new(xmlDescriptionTemplate);
                _ = measurementDescriptionTemplate.Save();
            }
        }
        #endregion

        #region Export csv
        /// <summary>
        /// Writes one measurement as semicolon-separated text: an 01 record with the measurement
        /// data, an 01 record with column titles, then one 02 record per step angle. Semicolons are
        /// removed from most text fields so they cannot shift the columns.
        /// </summary>
        public bool ExportToCsv(CMeasurement objMeasurement)
        {
            try
            {
                // The dialog is preset with the last units. Cancelling ends the export before the
                // file dialog appears.
                USelectUnitForCSVExport usUnit = new(true, false);
                usUnit.SelectedLengthUnit = selectedLengthUnit;
                usUnit.SelectedMeasurementDirectionUnit = selectedMeasurementDirectionUnit;
                usUnit.SelectedAngleUnit = selectedAngleUnit;
                usUnit.AddLengthUnit();
                usUnit.AddMeasurementDirectionUnit();
                usUnit.AddAngleUnit();
                usUnit.ShowDialog();
                if (usUnit.IsCancelled)
                {
                    return false;
                }
                // The choices are stored back so the next export starts with them.
                selectedLengthUnit = usUnit.SelectedLengthUnit;
                selectedMeasurementDirectionUnit = usUnit.SelectedMeasurementDirectionUnit;
                selectedAngleUnit = usUnit.SelectedAngleUnit;

                SaveFileDialog ofd = new() { Filter = "CSV|*.csv" };
                // The suggested name is the measurement name followed by the start date and time
                // as yyyyMMdd_HHmmss.
                ofd.FileName = objMeasurement.Name + "_" + objMeasurement.DateTimeBegin.ToString("yyyyMMdd") + "_" + objMeasurement.DateTimeBegin.ToString("HHmmss");

                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // StreamWriter creates or overwrites the chosen file. An IOException here or while
                // writing is shown by the catch below.
                StreamWriter sw = new(ofd.FileName);
                // The first record holds the guid, the descriptive fields and the nine label/value
                // pairs. Dates use the translated numeric date-time format.
                string strLine = "01;";
                strLine += objMeasurement.Guid + ";";
                strLine += objMeasurement.Name.Replace(";", "") + ";";
                strLine += objMeasurement.Description.Replace(";", "") + ";";
                strLine += objMeasurement.DateTimeBegin.ToString(Translation.numeric_date_and_time_format) + ";";
                strLine += objMeasurement.DateTimeEnd.ToString(Translation.numeric_date_and_time_format) + ";";
                strLine += objMeasurement.User.FirstNameLastName.Replace(";", "") + ";";
                strLine += objMeasurement.SerialNumber.Replace(";", "") + ";";
                strLine += objMeasurement.MachineType.Replace(";", "") + ";";
                strLine += objMeasurement.Dimension.Replace(";", "") + ";";
                strLine += objMeasurement.Material.Replace(";", "") + ";";
                strLine += objMeasurement.Condition.Replace(";", "") + ";";
                strLine += objMeasurement.CostCentre + ";";
                strLine += objMeasurement.InstallationSite.Replace(";", "") + ";";
                strLine += objMeasurement.CertificateNumber.Replace(";", "") + ";";
                strLine += objMeasurement.OrderNumber.Replace(";", "") + ";";
                strLine += objMeasurement.TemperatureTopBegin.Replace(";", "") + ";";
                strLine += objMeasurement.TemperatureTopEnd.Replace(";", "") + ";";
                strLine += objMeasurement.TemperatureBottomBegin.Replace(";", "") + ";";
                strLine += objMeasurement.TemperatureBottomEnd.Replace(";", "") + ";";
                strLine += objMeasurement.HumidityBegin.Replace(";", "") + ";";
                strLine += objMeasurement.HumidityEnd.Replace(";", "") + ";";
                // Company and customer can hold line breaks, which would split the record, so
                // these are removed as well.
                strLine += objMeasurement.Company.Replace(";", "").Replace("\n", "").Replace("\r", "") + ";";
                strLine += objMeasurement.Customer.Replace(";", "").Replace("\n", "").Replace("\r", "") + ";";
                strLine += objMeasurement.A1Label.Replace(";", "") + ";";
                strLine += objMeasurement.A1.Replace(";", "") + ";";
                strLine += objMeasurement.A2Label.Replace(";", "") + ";";
                strLine += objMeasurement.A2.Replace(";", "") + ";";
                strLine += objMeasurement.A3Label.Replace(";", "") + ";";
                strLine += objMeasurement.A3.Replace(";", "") + ";";
                strLine += objMeasurement.A4Label.Replace(";", "") + ";";
                strLine += objMeasurement.A4.Replace(";", "") + ";";
                strLine += objMeasurement.A5Label.Replace(";", "") + ";";
                strLine += objMeasurement.A5.Replace(";", "") + ";";
                strLine += objMeasurement.A6Label.Replace(";", "") + ";";
                strLine += objMeasurement.A6.Replace(";", "") + ";";
                strLine += objMeasurement.A7Label.Replace(";", "") + ";";
                strLine += objMeasurement.A7.Replace(";", "") + ";";
                strLine += objMeasurement.A8Label.Replace(";", "") + ";";
                strLine += objMeasurement.A8.Replace(";", "") + ";";
                strLine += objMeasurement.A9Label.Replace(";", "") + ";";
                strLine += objMeasurement.A9.Replace(";", "") + ";";
                sw.WriteLine(strLine);

                // Column titles for the 02 records. The unit postfixes show which unit the numbers
                // were converted to.
                strLine = "01;";
                strLine += "figure_number;";
                strLine += "figure_name;";
                strLine += "line_number;";
                strLine += "step_number;";
                strLine += "step_number_in_line;";
                strLine += "step_date_time;";
                strLine += "point1_x (" + selectedLengthUnit.GetPostfix() + ");";
                strLine += "point1_y (" + selectedLengthUnit.GetPostfix() + ");";
                strLine += "point1_z (" + selectedLengthUnit.GetPostfix() + ");";
                strLine += "point2_x (" + selectedLengthUnit.GetPostfix() + ");";
                strLine += "point2_y (" + selectedLengthUnit.GetPostfix() + ");";
                strLine += "point2_z (" + selectedLengthUnit.GetPostfix() + ");";
                strLine += "measurement_direction (" + selectedMeasurementDirectionUnit.GetPostfix() + ");";
                strLine += "step_inclination_direction;";
                strLine += "measured_inclination (" + selectedAngleUnit.GetPostfix() + ");";
                strLine += "reference_inclination_x (" + selectedAngleUnit.GetPostfix() + ");";
                strLine += "reference_inclination_y (" + selectedAngleUnit.GetPostfix() + ");";
                strLine += "reference_inclination_z (" + selectedAngleUnit.GetPostfix() + ");";
                strLine += "reference_inclination_d (" + selectedAngleUnit.GetPostfix() + ");";
                strLine += "measurement_device_type_measurement_device;";
                strLine += "calsaria_device_type_measurement_device;";
                strLine += "serial_number_measurement_device;";
                strLine += "measurement_device_type_reference_device;";
                strLine += "calsaria_device_type_reference_device;";
                strLine += "serial_number_reference_device;";
                sw.WriteLine(strLine);

                // A complex figure is exported through its child figures, and a simple one through
                // itself.
                foreach (CFigure figure in objMeasurement.Figures)
                {
                    List<CFigure> lstFigures;

                    // Add root figure to lsit, if it is the only figure and not a composite figure
                    if (!figure.IsComplexFigure)
                    {
                        lstFigures = [];
                        lstFigures.Add(figure);
                    }
                    else
                    {
                        lstFigures = figure.ChildFigures;
                    }

                    foreach (CFigure f in lstFigures)
                    {
                        // Reference devices, not the measurement device, on each axis with the
                        // sign ignored, taken from the figure being written. Which of them exist
                        // decides the reference columns further down.
                        CFigureDevice? fdX = f.FigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX);
                        CFigureDevice? fdY = f.FigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY);
                        CFigureDevice? fdZ = f.FigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosZ);

                        foreach (CLine line in f.Lines)
                        {
                            foreach (CStep stp in line.Steps)
                            {
                                // For non-grid figures, the first step whose MeasuringDateTime
                                // equals this fixed value ends the line, and later steps of that
                                // line are not written. Grid figures go on and write "n.d." for
                                // the time and angles.
                                if (stp.MeasuringDateTime == new DateTime(1753, 1, 1) &&
                                    stp.ParentLine!.ParentFigure!.FigureType != enmFigureType.Grid)
                                {
                                    break;
                                }
                                // One 02 record is written per step angle, so a step with several
                                // inclination directions yields several records.
                                foreach (CStepAngle sa in stp.StepAngles)
                                {
                                    // Devices here are searched on the root figure. The
                                    // measurement device must lie on the step's measurement axis
                                    // and either match the angle's inclination direction exactly
                                    // or be MultiDirection. The reference device also accepts the
                                    // absolute value of that direction.
                                    CFigureDevice? measurementDevice = figure.FigureDevices.FirstOrDefault(f => f.IsMeasurementDevice && f.DeviceDirection.Abs() == stp.MeasurementDirection.Abs() && (f.InclinationDirection == sa.InclinationDirection || f.InclinationDirection == enmMeasurementDirection.MultiDirection));
                                    CFigureDevice? referenceDevice = figure.FigureDevices.FirstOrDefault(f => !f.IsMeasurementDevice && f.DeviceDirection.Abs() == stp.MeasurementDirection.Abs() && (f.InclinationDirection == sa.InclinationDirection || f.InclinationDirection == sa.InclinationDirection.Abs() || f.InclinationDirection == enmMeasurementDirection.MultiDirection));

                                    strLine = "02;";
                                    strLine += f.FigureNumber + ";";
                                    strLine += f.FigureName.Replace(";", "") + ";";
                                    strLine += line.LineNumber + ";";
                                    strLine += stp.StepNumber + ";";
                                    strLine += stp.StepNumberInLine + ";";
                                    strLine += (stp.MeasuringDateTime == new DateTime(1753, 1, 1) ? "n.d." : stp.MeasuringDateTime.ToString(Translation.numeric_date_and_time_format)) + ";";
                                    // Positions are converted from meters with FromMeters and
                                    // printed with five decimals.
                                    strLine += selectedLengthUnit.FromMeters(stp.Point1.X).ToString("0.00000") + ";";
                                    strLine += selectedLengthUnit.FromMeters(stp.Point1.Y).ToString("0.00000") + ";";
                                    strLine += selectedLengthUnit.FromMeters(stp.Point1.Z).ToString("0.00000") + ";";
                                    strLine += selectedLengthUnit.FromMeters(stp.Point2.X).ToString("0.00000") + ";";
                                    strLine += selectedLengthUnit.FromMeters(stp.Point2.Y).ToString("0.00000") + ";";
                                    strLine += selectedLengthUnit.FromMeters(stp.Point2.Z).ToString("0.00000") + ";";
                                    // The heading from Point1 to Point2 in the XY plane:
                                    // Math.Atan2 of the Y and X differences in radians, passed to
                                    // ConvertTo. Example: Point1 (0,0) and Point2 (1,1) give
                                    // atan2(1,1) ≈ 0.7854.
                                    strLine += selectedMeasurementDirectionUnit.ConvertTo(Math.Atan2(stp.Point2.Y - stp.Point1.Y, stp.Point2.X - stp.Point1.X)).ToString("0.000000000000000000000") + ";";
                                    // The inclination direction is written as its byte value.
                                    strLine += ((byte)stp.InclinationDirection) + ";";
                                    // Angles are printed with 21 decimals, or "n.d." for the fixed
                                    // unmeasured time.
                                    strLine += (stp.MeasuringDateTime == new DateTime(1753, 1, 1) ? "n.d." : selectedAngleUnit.ConvertTo(sa.MeasuredAngle).ToString("0.000000000000000000000")) + ";";
                                    strLine += (stp.MeasuringDateTime == new DateTime(1753, 1, 1) ? "n.d." : selectedAngleUnit.ConvertTo(sa.ReferenceAngleX).ToString("0.000000000000000000000")) + ";";
                                    strLine += (stp.MeasuringDateTime == new DateTime(1753, 1, 1) ? "n.d." : selectedAngleUnit.ConvertTo(sa.ReferenceAngleY).ToString("0.000000000000000000000")) + ";";
                                    strLine += (stp.MeasuringDateTime == new DateTime(1753, 1, 1) ? "n.d." : selectedAngleUnit.ConvertTo(sa.ReferenceAngleZ).ToString("0.000000000000000000000")) + ";";
                                    strLine += (stp.MeasuringDateTime == new DateTime(1753, 1, 1) ? "n.d." : selectedAngleUnit.ConvertTo(sa.ReferenceAngleD).ToString("0.000000000000000000000")) + ";";

                                    // Without a matching measurement device, both type columns
                                    // read 0 and the serial number is empty.
                                    strLine += ((byte)(measurementDevice == null ? 0 : measurementDevice.Device.MeasurementDeviceType)) + ";";
                                    strLine += ((byte)(measurementDevice == null ? 0 : measurementDevice.Device.CalsariaDeviceType)) + ";";
                                    strLine += (measurementDevice == null ? "" : measurementDevice.Device.SerialNumber) + ";";
                                    // With reference devices on all three axes and a figure with
                                    // rotation, the serial number comes from the Y device and the
                                    // two type columns from the Z device. This branch adds no
                                    // closing semicolon.
                                    if (((fdX != null && fdY != null && fdZ != null && f.HasRotation)))
                                    {
                                        strLine += (referenceDevice == null ? "" : fdY!.Device != null && fdX!.Device != null ? fdY.Device.SerialNumber : referenceDevice.Device.SerialNumber) + ";";
                                        strLine += ((byte)(referenceDevice == null ? 0 : (fdY!.Device != null && fdX!.Device != null && f.HasRotation ? fdZ!.Device.MeasurementDeviceType : 0))) + ";";
                                        strLine += ((byte)(referenceDevice == null ? 0 : (fdY!.Device != null && fdX!.Device != null && f.HasRotation ? fdZ!.Device.CalsariaDeviceType : 0))) + ";";
                                        strLine += (referenceDevice == null ? "" : (fdY!.Device != null && fdX!.Device != null && f.HasRotation ? fdZ!.Device.SerialNumber : ""));
                                    }
                                    else if (fdX != null)
                                    {
                                        // Otherwise the X reference device fills the columns, and
                                        // its serial number falls back to the matched
                                        // referenceDevice's when the X device has no Device.
                                        strLine += (referenceDevice == null ? "" : (fdX.Device != null ? fdX.Device.SerialNumber : referenceDevice.Device.SerialNumber)) + ";";
                                        strLine += ((byte)(referenceDevice == null ? 0 : (fdX.Device != null ? fdX.Device.MeasurementDeviceType : 0))) + ";";
                                        strLine += ((byte)(referenceDevice == null ? 0 : (fdX.Device != null ? fdX.Device.CalsariaDeviceType : 0))) + ";";
                                    }
                                    else if (fdY != null)
                                    {
                                        // Used only when there is no X reference device. With none
                                        // on X or Y, the record ends after the measurement device
                                        // columns.
                                        strLine += (referenceDevice == null ? "" : (fdY.Device != null ? fdY.Device.SerialNumber : referenceDevice.Device.SerialNumber)) + ";";
                                        strLine += ((byte)(referenceDevice == null ? 0 : (fdY.Device != null ? fdY.Device.MeasurementDeviceType : 0))) + ";";
                                        strLine += ((byte)(referenceDevice == null ? 0 : (fdY.Device != null ? fdY.Device.CalsariaDeviceType : 0))) + ";";
                                    }

                                    sw.WriteLine(strLine);
                                }
                            }
                        }
                    }
                }
                // Closing flushes the buffered records to the file.
                sw.Close();
                sw.Dispose();

                return true;
            }
            catch (NullReferenceException ex)
            {
                // Only null-reference and IO errors become a message and false. Other exceptions
                // reach the caller.
                _ = MessageBox.Show(Form.ActiveForm, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch (IOException ex)
            {
                _ = MessageBox.Show(Form.ActiveForm, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Writes processed data of the first figure as rows instead of columns: X, Y and Z of each
        /// pitch-line step, then the Pitch, Roll and, when present, Yaw angles per step. Both flags
        /// are applied by ProcessData and appended to the file name.
        /// </summary>
        public bool ExportProcessedDataToCsv(CMeasurement objMeasurement, bool blnShiftFirstAngleToZero, bool blnDifferenceToPreviousAngle)
        {
            try
            {
                // Ask for units
                USelectUnitForCSVExport usUnit = new(false, false);
                // Uses the separate special-export units and offers no measurement-direction unit.
                usUnit.SelectedLengthUnit = selectedLengthUnitSpecialCSVExport;
                usUnit.SelectedAngleUnit = selectedAngleUnitSpecialCSVExport;
                usUnit.AddLengthUnit();
                usUnit.AddAngleUnit();
                usUnit.ShowDialog();
                if (usUnit.IsCancelled)
                {
                    return false;
                }
                selectedLengthUnitSpecialCSVExport = usUnit.SelectedLengthUnit;
                selectedAngleUnitSpecialCSVExport = usUnit.SelectedAngleUnit;

                SaveFileDialog ofd = new()
                {
                    Filter = "CSV|*.csv",
                    FileName = objMeasurement.Name + "_" + objMeasurement.DateTimeBegin.ToString("yyyyMMdd") + "_" + objMeasurement.DateTimeBegin.ToString("HHmmss") + "_SpecialExport"
                };

                // Example: with both flags the suggested name ends in
                // _SpecialExport_ShiftFirstAngleToZero_DifferenceToPreviousAngle.
                if (blnShiftFirstAngleToZero)
                {
                    ofd.FileName += "_ShiftFirstAngleToZero";
                }
                if (blnDifferenceToPreviousAngle)
                {
                    ofd.FileName += "_DifferenceToPreviousAngle";
                }

                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                StreamWriter sw = new(ofd.FileName);
                string strLine = string.Empty;

                double dblFirstAngle = 0.0; ;
                double dblPreviousAngle = 0.0;

                // CreateYawLine changes the figure it receives, so it is given the result of Clone
                // rather than FirstFigure itself.
                CFigure fig = objMeasurement.FirstFigure.Clone();
                fig = CreateYawLine(fig);

                // Pitch and roll lines are needed for the rows below. A yaw line exists only when
                // CreateYawLine added one.
                CLine pitchLine = fig.Lines.Find(p => p.LineType == enmLineType.PitchLine);
                CLine rollLine = fig.Lines.Find(p => p.LineType == enmLineType.RollLine);
                CLine yawLine = fig.Lines.Find(p => p.LineType == enmLineType.YawLine);

                strLine += "X (" + selectedLengthUnitSpecialCSVExport.GetPostfix() + ");";
                // Positions come from the StepLocation of the pitch line's steps, so each of these
                // rows has one column per pitch step.
                foreach (CStep step in pitchLine.Steps)
                {
                    strLine += selectedLengthUnitSpecialCSVExport.FromMeters(step.StepLocation.X).ToString("0.00000") + ";";
                }
                sw.WriteLine(strLine);


                strLine = "Y (" + selectedLengthUnitSpecialCSVExport.GetPostfix() + ");";
                foreach (CStep step in pitchLine.Steps)
                {
                    strLine += selectedLengthUnitSpecialCSVExport.FromMeters(step.StepLocation.Y).ToString("0.00000") + ";";
                }
                sw.WriteLine(strLine);


                strLine = "Z (" + selectedLengthUnitSpecialCSVExport.GetPostfix() + "); ";
                foreach (CStep step in pitchLine.Steps)
                {
                    strLine += selectedLengthUnitSpecialCSVExport.FromMeters(step.StepLocation.Z).ToString("0.00000") + ";";
                }
                sw.WriteLine(strLine);

                // The first pitch angle is the Z height of the first step's Point1. ProcessData
                // subtracts it when shifting is on.
                dblFirstAngle = pitchLine.Steps.First().Point1.Height.Z;
                strLine = "Pitch (" + selectedAngleUnitSpecialCSVExport.GetPostfix() + ");";
                strLine += ProcessData(pitchLine, dblFirstAngle, ref dblPreviousAngle, blnShiftFirstAngleToZero, blnDifferenceToPreviousAngle, selectedAngleUnitSpecialCSVExport);
                sw.WriteLine(strLine);

                dblFirstAngle = rollLine.Steps.First().Point1.Height.Z;
                strLine = "Roll (" + selectedAngleUnitSpecialCSVExport.GetPostfix() + ");";
                // The previous angle is reset to 0 before each row, so differences do not carry
                // over from pitch into roll or yaw.
                dblPreviousAngle = 0.0;
                strLine += ProcessData(rollLine, dblFirstAngle, ref dblPreviousAngle, blnShiftFirstAngleToZero, blnDifferenceToPreviousAngle, selectedAngleUnitSpecialCSVExport);
                sw.WriteLine(strLine);

                if (yawLine != null)
                {
                    dblPreviousAngle = 0.0;
                    // Yaw uses the Y height, matching the choice ProcessData makes for yaw lines.
                    dblFirstAngle = yawLine.Steps.First().Point1.Height.Y;
                    strLine = "Yaw (" + selectedAngleUnitSpecialCSVExport.GetPostfix() + ");";
                    strLine += ProcessData(yawLine, dblFirstAngle, ref dblPreviousAngle, blnShiftFirstAngleToZero, blnDifferenceToPreviousAngle, selectedAngleUnitSpecialCSVExport);
                    sw.WriteLine(strLine);
                }


                sw.Close();
                sw.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing pitch or roll line, is shown as a message and
                // returns false.
                _ = MessageBox.Show(Form.ActiveForm, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Returns one line's angles in the given unit, each followed by a semicolon. Per step, the
        /// raw angle (Z height, or Y for yaw) is optionally reduced by the first angle and then by
        /// the previous shifted value. Example: raw 0.10, 0.12 and 0.15 with both flags give
        /// shifted values 0, 0.02 and 0.05 and differences 0, 0.02 and 0.03.
        /// </summary>
        private string ProcessData(CLine line, double dblFirstStepAngle, ref double dblPreviousAngle, bool blnShiftFirstAngleToZero, bool blnDifferenceToPreviousAngle, AngleUnit selectedAngleUnit)
        {
            double dblCurrentAngle = 0;
            double dblCurrentStorageAngleBeforeShiftAndDifferenceProcessing = 0;
            string strLine = string.Empty;

            foreach (CStep stp in line.Steps)
            {
                if (line.LineType == enmLineType.YawLine)
                {
                    dblCurrentAngle = stp.Point1.Height.Y;
                }
                else
                {
                    dblCurrentAngle = stp.Point1.Height.Z;
                }

                if (blnShiftFirstAngleToZero)
                {
                    dblCurrentAngle -= dblFirstStepAngle;
                }

                // The shifted value is kept before differencing, so each step subtracts the
                // previous shifted angle and not the previous difference.
                dblCurrentStorageAngleBeforeShiftAndDifferenceProcessing = dblCurrentAngle;
                if (blnDifferenceToPreviousAngle)
                {
                    dblCurrentAngle -= dblPreviousAngle;
                }

                string strCurrentLine = selectedAngleUnit.ConvertTo(dblCurrentAngle).ToString("0.000000000000000000000");
                strLine += strCurrentLine + ";";

                // Written back through ref, so the caller holds the last stored value. The callers
                // reset it to 0 before each row.
                dblPreviousAngle = dblCurrentStorageAngleBeforeShiftAndDifferenceProcessing;
            }
            //Since the steps are saved point 1 to point 2 the last step takes the value from his constant end point (= Point 2) and not from the moving device (= Point 1).
            if (line.LineType == enmLineType.RollLine)
            {
                // This extra value gives the roll row one more column than the line has steps; for
                // example, 10 steps yield 11 values.
                dblCurrentAngle = line.LastStep.Point2.Height.Z;

                if (blnShiftFirstAngleToZero)
                {
                    dblCurrentAngle -= dblFirstStepAngle;
                }

                dblCurrentStorageAngleBeforeShiftAndDifferenceProcessing = dblCurrentAngle;
                if (blnDifferenceToPreviousAngle)
                {
                    dblCurrentAngle -= dblPreviousAngle;
                }

                string strCurrentLine = selectedAngleUnit.ConvertTo(dblCurrentAngle).ToString("0.000000000000000000000");
                strLine += strCurrentLine + ";";

                dblPreviousAngle = dblCurrentStorageAngleBeforeShiftAndDifferenceProcessing;
            }
            return strLine;
        }
        #endregion

        #region Test functions
        /// <summary>
        /// Writes figure points for TestImport. The first line holds the figure type, product
        /// version, index of the reference line and index of the reference child figure (FindIndex
        /// gives -1 when there is none). A column-title line follows, then one line per point.
        /// </summary>
        public bool TestExport(CMeasurement objMeasurement, List<KeyValuePair<string, Point3D>> lstFigurePoints)
        {
            try
            {
                // The file goes into the common documents folder under company and product name,
                // named by GetFilename, so TestImport's dialog can suggest the same file. If that
                // folder does not exist, StreamWriter throws and the catch shows the error.
                StreamWriter sw = new(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\" + GetFilename(objMeasurement));

                int intPitchLineId = objMeasurement.FirstFigure.Lines.FindIndex(p => p.IsReferenceLine);
                int intSquarenessId = objMeasurement.FirstFigure.ChildFigures.FindIndex(p => p.IsReferenceFigure);
                string strHeader = objMeasurement.FirstFigure.FigureType.ToString() + ";" + Application.ProductVersion + ";" + intPitchLineId + ";" + intSquarenessId;

                sw.WriteLine(strHeader);

                strHeader = "assessment_method;view_mode;is_closing_correction_on;connect_points;line_number;X;Y;Z;";

                sw.WriteLine(strHeader);
                for (int i = 0; i < lstFigurePoints.Count; i++)
                {
                    // The comma-separated parts of each key become separate fields. Example: key
                    // "a,b" with point (1,2,3) gives "a;b;1;2;3;".
                    string[] strParts = lstFigurePoints[i].Key.Split(',');
                    string strData = strParts.First() + ";";
                    for (int part = 1; part < strParts.Count(); part++)
                    {
                        strData += strParts[part] + ";";
                    }
                    strData += lstFigurePoints[i].Value.X.ToString() + ";";
                    strData += lstFigurePoints[i].Value.Y.ToString() + ";";
                    strData += lstFigurePoints[i].Value.Z.ToString() + ";";
                    sw.WriteLine(strData);
                }
                sw.Close();
                sw.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(Form.ActiveForm, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Reads a TestExport file back. It checks the figure type, loads matching configuration
        /// files, restores the selected reference line and sub-figure, and fills
        /// lstImportedFigurePoints.
        /// </summary>
        public bool TestImport(CMeasurement objMeasurement)
        {
            try
            {
                // The list is cleared first, so a cancelled import leaves it empty and a failing
                // one leaves it partly filled.
                lstImportedFigurePoints.Clear();
                OpenFileDialog ofd = new()
                {
                    Filter = "CSV|*.csv",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\",
                    FileName = GetFilename(objMeasurement),
                };

                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                StreamReader sr = new(ofd.FileName);
                // The first line is the TestExport header. Its parts are the figure type, product
                // version, reference line index and reference figure index.
                string[] strParts = sr.ReadLine()!.Split(';');
                enmFigureType figureType = enmFigureType.Line;
                // If the text does not parse, TryParse sets the enum's default value, which then
                // has to match the current figure type.
                _ = Enum.TryParse(strParts[0], out figureType);
                if (figureType != objMeasurement.FirstFigure.FigureType)
                {
                    _ = MessageBox.Show(Translation.msg_imported_measurement_does_not_have_same_figure_type_as_current_measurement, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The stored product version selects which configuration files are loaded below.
                string strProductVersionConfig = strParts[1];

                DirectoryInfo diConfig = new(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\config");
                // Picks the first configuration file whose name contains both the version and the
                // module name but not "backup". If there is none, the current configuration stays
                // loaded.
                FileInfo? fileConfigMeasurement = diConfig.GetFiles().Where(p => p.Name.Contains(strProductVersionConfig) && p.Name.Contains("Calsaria.Mts.Measurement") && !p.Name.Contains("backup")).FirstOrDefault();
                if (fileConfigMeasurement != null)
                {
                    Config.Load(fileConfigMeasurement.FullName);
                }
                FileInfo? fileConfigDevices = diConfig.GetFiles().Where(p => p.Name.Contains(strProductVersionConfig) && p.Name.Contains("Calsaria.Mts.Devices") && !p.Name.Contains("backup")).FirstOrDefault();
                if (fileConfigDevices != null)
                {
                    Devices.Config.Load(fileConfigDevices.FullName);
                }

                int intPitchlineId = Convert.ToInt32(strParts[2]);
                // The index is used only if it is within range, so the -1 that TestExport writes
                // when there is no reference line is skipped.
                if (intPitchlineId > -1 && intPitchlineId < objMeasurement.FirstFigure.Lines.Count)
                {
                    objMeasurement.FirstFigure.DeselectLine();
                    objMeasurement.FirstFigure.SelectLine(objMeasurement.FirstFigure.Lines[intPitchlineId]);
                    // Deselect comes before select and CalculateAssessments after, so the
                    // assessments use the restored reference line.
                    objMeasurement.FirstFigure.CalculateAssessments();
                }
                int intSquarenessId = Convert.ToInt32(strParts[3]);
                if (intSquarenessId > -1 && intSquarenessId < objMeasurement.FirstFigure.ChildFigures.Count)
                {
                    // Restores the reference child figure only when the index is valid.
                    objMeasurement.FirstFigure.SelectSubFigure(objMeasurement.FirstFigure.ChildFigures[intSquarenessId], true);
                }
                // The rest of the file is read at once. Removing \r makes Windows and Unix line
                // ends split the same way.
                string strAllLines = sr.ReadToEnd();
                strAllLines = strAllLines.Replace("\r", "");
                string[] lines = strAllLines.Split('\n');

                // Skip(1) drops the column-title line. The first empty line ends the loop, which
                // also covers the empty entry after a final line break.
                foreach (string line in lines.Skip(1))
                {
                    if (line == "")
                    { break; }

                    string[] lineParts = line.Split(';');

                    // Empty fields are dropped, including the one after each line's trailing
                    // semicolon.
                    lineParts = lineParts.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                    string name = "";
                    // All fields except the last three form the name, and the last three are
                    // parsed as X, Y and Z.
                    for (int i = 0; i < lineParts.Count() - 3; i++)
                    {
                        name += lineParts[i];
                        if (i != lineParts.Count() - 3)
                        {
                            name += ",";
                        }
                    }
                    lstImportedFigurePoints.Add(new KeyValuePair<string, Point3D>(name, new Point3D(Convert.ToDouble(lineParts[lineParts.Count() - 3]), Convert.ToDouble(lineParts[lineParts.Count() - 2]), Convert.ToDouble(lineParts[lineParts.Count() - 1]))));
                }
                sr.Close();
                sr.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(Form.ActiveForm, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Builds the test file name from a module code for the first figure's base figure, the
        /// measurement name reduced to letters and digits, and the start time. Example: name "Bed
        /// 2/A" with base figure Line gives &lt;module text&gt;_1_1_Bed2A_yyyyMMdd_HHmmss.csv.
        /// </summary>
        private string GetFilename(CMeasurement measurement)
        {
            string strModule = string.Empty;
            switch (measurement.FirstFigure.BaseFigure)
            {
                case enmBaseFigures.Line: strModule = "1_1"; break;
                case enmBaseFigures.ParallelsTwoLines: strModule = "1_2"; break;
                case enmBaseFigures.ParallelsThreeLines: strModule = "1_3"; break;
                case enmBaseFigures.ParallelsFourLines: strModule = "1_4"; break;
                case enmBaseFigures.LineWithTwist: strModule = "2_1"; break;
                case enmBaseFigures.ParallelsWithTwistTwoLines: strModule = "2_2"; break;
                case enmBaseFigures.ParallelsWithTwistThreeLines: strModule = "2_3"; break;
                case enmBaseFigures.ParallelsWithTwistFourLines: strModule = "2_4"; break;
                case enmBaseFigures.LineWithTwist2d: strModule = "2_5"; break;
                case enmBaseFigures.ParallelsWithTwist2dTwoLines: strModule = "2_6"; break;
                case enmBaseFigures.ParallelsWithTwist2dThreeLines: strModule = "2_7"; break;
                case enmBaseFigures.ParallelsWithTwist2dFourLines: strModule = "2_8"; break;
                case enmBaseFigures.MeasuringBeamBessel: strModule = "2_9"; break;
                case enmBaseFigures.MeasuringBeamFixedSupportPoints: strModule = "2_10"; break;
                case enmBaseFigures.SquarenessOuterAngle: strModule = "3_1"; break;
                case enmBaseFigures.SquarenessInnerAngle: strModule = "3_2"; break;
                case enmBaseFigures.SquarenessCalsariaScsAngle: strModule = "3_3"; break;
                case enmBaseFigures.SquarenessCalsariaScsAngleWithTwist: strModule = "3_4"; break;
                case enmBaseFigures.ParallelsVerticalSideBySide: strModule = "3_6"; break;
                case enmBaseFigures.ParallelsVerticalOppInner: strModule = "3_7"; break;
                case enmBaseFigures.GridCalsaria: strModule = "4_1"; break;
                case enmBaseFigures.GridUnionJack: strModule = "4_2"; break;
                case enmBaseFigures.Circle: strModule = "5_1"; break;
                case enmBaseFigures.CircleWithTwist: strModule = "5_2"; break;
                case enmBaseFigures.CoplanarityTwoCircles: strModule = "5_3"; break;
                case enmBaseFigures.GuidewayHorizontalSingle: strModule = "6_1"; break;
                case enmBaseFigures.GuidewayVerticalSingle: strModule = "6_2"; break;
                case enmBaseFigures.GuidewayHorizontal: strModule = "6_3"; break;
                case enmBaseFigures.GuidewayVerticalInclX: strModule = "6_4"; break;
                case enmBaseFigures.GuidewayVerticalInclOppInner: strModule = "6_5"; break;
                case enmBaseFigures.GuidewayVerticalOneAboveOther: strModule = "6_6"; break;
                case enmBaseFigures.Spindle: strModule = "7_1"; break;
                case enmBaseFigures.WorkPlate: strModule = "7_2"; break;
                case enmBaseFigures.RotaryPlate: strModule = "7_3"; break;
                case enmBaseFigures.SpindleToWorkPlate: strModule = "7_4"; break;
                case enmBaseFigures.SpindleToRotaryPlate: strModule = "7_5"; break;
                case enmBaseFigures.PitchAndRoll: strModule = "8_1"; break;
                case enmBaseFigures.CoplanarityTwoGrids: strModule = "9_1"; break;
                case enmBaseFigures.CoplanarityThreeGrids: strModule = "9_2"; break;
                case enmBaseFigures.CoplanarityFourGrids: strModule = "9_3"; break;
                case enmBaseFigures.CoplanarityFiveGrids: strModule = "9_4"; break;
                // Any base figure not listed above maps to 10_1.
                default: strModule = "10_1"; break;
            }

            string strNameDescrption = string.Empty;
            string measurementName = measurement.Name;
            // Spaces, punctuation and path characters are dropped, so the name can be used in a
            // file name.
            foreach (char c in measurementName)
            {
                if (char.IsLetterOrDigit(c))
                {
                    strNameDescrption += c.ToString();
                }
            }
            return Translation.txt_module + "_" + strModule + "_" + strNameDescrption + "_" + measurement.DateTimeBegin.ToString("yyyyMMdd") + "_" + measurement.DateTimeBegin.ToString("HHmmss") + ".csv";
        }
        #endregion

        /// <summary>
        /// If the figure has a pitch line and MeasureYaw is set, splits its data. The pitch line
        /// keeps its Z heights and loses Y, and a clone of it becomes a yaw line that keeps Y,
        /// loses Z and moves half a step distance in Y. Otherwise the figure is returned unchanged.
        /// </summary>
        private CFigure CreateYawLine(CFigure fig)
        {
            CLine pitchLine = fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.PitchLine);
            if (pitchLine != null && fig.MeasureYaw)
            {
                CLine yawLine = (CLine)pitchLine.Clone();
                yawLine.LineType = enmLineType.YawLine;
                // Pitch steps lose their Y heights and their Y-direction step angle.
                foreach (CStep stp in pitchLine.Steps)
                {
                    stp.Point1.Height.Y = stp.Point2.Height.Y = 0;
                    _ = stp.StepAngles.Remove(stp.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosY));
                }
                foreach (CStep stp in yawLine.Steps)
                {
                    // Yaw points move by half of StepDistanceY; for example, StepDistanceY 0.2
                    // lowers Y by 0.1.
                    stp.Point1.Y -= fig.StepDistanceY / 2;
                    stp.Point2.Y -= fig.StepDistanceY / 2;
                    stp.Point1.Height.Z = stp.Point2.Height.Z = 0;
                    _ = stp.StepAngles.Remove(stp.StepAngles.FirstOrDefault(sa => sa.InclinationDirection.Abs() == enmMeasurementDirection.PosZ));
                }

                // The yaw line is appended, and ExportProcessedDataToCsv finds it by its line
                // type.
                fig.Lines.Add(yawLine);
            }
            return fig;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled. Otherwise it creates or overwrites the chosen
        /// file.
        /// </summary>
        private XmlWriter CreateXmlWriter(CMeasurement objMeasurement)
        {
            SaveFileDialog sfd = new() { Filter = "calsariaSPEC|*.xml" };
            if (objMeasurement != null)
            {
                sfd.FileName = objMeasurement.Name + "_" + objMeasurement.DateTimeBegin.ToString("yyyyMMdd") + "_" + objMeasurement.DateTimeBegin.ToString("HHmmss");
            }

            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            string strFileName = sfd.FileName;

            // Indent makes the output readable. Entitize writes line breaks inside text as
            // character references so they survive being read back, which matters for multi-line
            // fields such as company.
            XmlWriterSettings set = new()
            {
                Indent = true,
                NewLineHandling = NewLineHandling.Entitize
            };

            return XmlWriter.Create(strFileName, set);
        }

        /// <summary>
        /// Parses the schema text stored in the resources. Problems in the schema itself go to
        /// ValidationCallback instead of being thrown.
        /// </summary>
        private XmlSchema LoadXmlSchema()
        {
            return XmlSchema.Read(new StringReader(Properties.Resources.calsariaSOFT), ValidationCallback);
        }

        /// <summary>
        /// Reports schema-reading problems on the console, prefixed by their severity. Document
        /// validation errors do not come here.
        /// </summary>
        private static void ValidationCallback(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Warning)
            {
                Console.Write("WARNING: ");
            }
            else if (args.Severity == XmlSeverityType.Error)
            {
                Console.Write("ERROR: ");
            }
            Console.WriteLine(args.Message);
        }

        /// <summary>
        /// Releases the reader and document first, then the writer and its streams.
        /// </summary>
        public override void Dispose()
        {
            _ = CloseXmlReader();
            _ = CloseXmlWriter();
        }
    }
}
