/*
 * Shows the stored measurement description templates in a grid and lets the user pick, delete,
 * import or export them. Picking a template (double-click or Commit) copies the selected grid row
 * into a new CMeasurementDescriptionTemplate and closes the form with DialogResult.OK, so the
 * caller reads it through MeasurementDescriptionTemplate. Column visibility, width and order are
 * kept in Config.MeasurementDescription.SavedMeasurementTableColumnsSettings. The constructor
 * applies them to the grid, the grid's width and order events write each change back, and the
 * context menu opens a dialog for editing visibility. Templates are loaded from the database on
 * Load and loaded again after an import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Configuration;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;

namespace Calsaria.Mts.Measurement
{
    public partial class FMeasurementDescriptionTemplates : FormMts
    {
        #region Attributes

        /// <summary>
        /// Stays null until CommitTemplate runs to the end. It is built from the grid row's values,
        /// not reloaded from the database. The locals named mdt in ShowTemplates and DeleteTemplate
        /// hide this field and never touch it.
        /// </summary>
        private CMeasurementDescriptionTemplate mdt;

        #endregion

        #region Public members

        /// <summary>
        /// Returns null when the form was closed through Cancel or before any template was
        /// committed.
        /// </summary>
        public CMeasurementDescriptionTemplate MeasurementDescriptionTemplate
        {
            get
            {
                return mdt;
            }
        }
        #endregion

        #region Helper functions

        public FMeasurementDescriptionTemplates()
        {
            // Must run first, because the handler wiring and SetColumnsSettings below use the
            // controls it creates. The title set next replaces the designer's Text.
            InitializeComponent();
            Text = Application.ProductName + " V" + Application.ProductVersion.ToString();
            mnuCommitCancelDelete.Commit += mnuCommitCancelDelete_Commit;
            mnuCommitCancelDelete.Cancel += mnuCommitCancelDelete_Cancel;
            mnuCommitCancelDelete.Delete += mnuCommitCancelDelete_Delete;
            // Export and import are buttons inside the hosted UCommitCancelDelete control, so
            // their handlers take RoutedEventArgs rather than WinForms event args.
            mnuCommitCancelDelete.cmdExport.Click += cmdExport_Click;
            mnuCommitCancelDelete.cmdImport.Click += cmdImport_Click;
            // Runs before the window handle exists. Width and order events raised while settings
            // are applied are therefore dropped by the IsHandleCreated checks in SaveColumnWidth
            // and SetColumnDisplayIndex, and do not write back half-applied values.
            SetColumnsSettings();
        }

        /// <summary>
        /// Only these nineteen headers are translated. Material, CreationDate and A1 to A9 keep
        /// their designer header texts.
        /// </summary>
        public override void Translate()
        {
            colName.HeaderText = Translation.txt_measurement_name;
            colCompany.HeaderText = Translation.txt_manufacturer;
            colCustomer.HeaderText = Translation.txt_customer; 
            colCostCentre.HeaderText = Translation.txt_cost_centre; 
            colCondition.HeaderText = Translation.txt_condition; 
            colDimension.HeaderText = Translation.txt_dimensions;
            colInstallationSite.HeaderText = Translation.txt_installation_site; 
            colCertificateNumber.HeaderText = Translation.txt_certificate_number; 
            colDateBegin.HeaderText = Translation.txt_start_date_time; 
            colDateEnd.HeaderText = Translation.txt_end_date_time; 
            colOrderNumber.HeaderText = Translation.txt_order; 
            colMachineType.HeaderText = Translation.txt_object; 
            colTemperatureTopBegin.HeaderText = Translation.txt_temperature_top_begin; 
            colTemperatureTopEnd.HeaderText = Translation.txt_temperature_top_end; 
            colTemperatureBottomBegin.HeaderText = Translation.txt_temperature_bottom_begin;  
            colTemperatureBottomEnd.HeaderText = Translation.txt_temperature_bottom_end; 
            colDescription.HeaderText = Translation.txt_description; 
            colHumidityBegin.HeaderText = Translation.txt_humidity_begin; 
            colHumidityEnd.HeaderText = Translation.txt_humidity_end;
        }
        private void ShowTemplates()
        {
            CTrace.TraceStartMethod();

            // With auto-generation off, only the designer columns are shown, each bound by
            // DataPropertyName. Other table fields such as id, the a*_label values and
            // temperature_begin stay reachable through each row's DataBoundItem.
            grdMeasurementDescriptionTemplates.AutoGenerateColumns = false;

            CMeasurementDescriptionTemplate mdt = new CMeasurementDescriptionTemplate();

            DataTable dt = mdt.GetAllTemplates();

            grdMeasurementDescriptionTemplates.DataSource = dt;

            // The helper object is disposed once the table is bound; the grid keeps the DataTable
            // itself as its DataSource.
            mdt.Dispose();

            CTrace.TraceEndMethod();
        }
       
        private void CommitTemplate()
        {
            if (grdMeasurementDescriptionTemplates.CurrentRow == null)
            {
                return;
            }
            // DataBoundItem is a DataRowView because the DataSource is a DataTable. Every field
            // read below must exist in that table, even fields that have no grid column.
            DataRow dr = ((DataRowView)grdMeasurementDescriptionTemplates.CurrentRow.DataBoundItem).Row;

            //If the selected template is not empty, show a warning that existing data will be overwritten

            string company = Convert.ToString(dr["company"]);
            string customer = Convert.ToString(dr["customer"]);
            string order_number = Convert.ToString(dr["order_number"]);
            string machine_type = Convert.ToString(dr["machine_type"]);
            string dimension = Convert.ToString(dr["dimension"]);
            string material = Convert.ToString(dr["material"]);
            string condition = Convert.ToString(dr["condition"]);
            string cost_centre = Convert.ToString(dr["cost_centre"]);
            string installation_site = Convert.ToString(dr["installation_site"]);
            string certificate_number = Convert.ToString(dr["certificate_number"]);
            string temperature_begin = Convert.ToString(dr["temperature_begin"]);
            string temperature_end = Convert.ToString(dr["temperature_end"]);
            string temperature_top_begin = Convert.ToString(dr["temperature_top_begin"]);
            string temperature_top_end = Convert.ToString(dr["temperature_top_end"]);
            string temperature_bottom_begin = Convert.ToString(dr["temperature_bottom_begin"]);
            string temperature_bottom_end = Convert.ToString(dr["temperature_bottom_end"]);
            string description = Convert.ToString(dr["description"]);
            string humidity = Convert.ToString(dr["humidity"]);
            string humidity_begin = Convert.ToString(dr["humidity_begin"]);
            string humidity_end = Convert.ToString(dr["humidity_end"]);
            string a1 = Convert.ToString(dr["a1"]);
            string a2 = Convert.ToString(dr["a2"]);
            string a3 = Convert.ToString(dr["a3"]);
            string a4 = Convert.ToString(dr["a4"]);
            string a5 = Convert.ToString(dr["a5"]);
            string a6 = Convert.ToString(dr["a6"]);
            string a7 = Convert.ToString(dr["a7"]);
            string a8 = Convert.ToString(dr["a8"]);
            string a9 = Convert.ToString(dr["a9"]);

            // Convert.ToString turns DBNull into an empty string, so a field that is null in the
            // database counts as empty. Name and the a*_label fields are not part of this check.
            if (company != "" ||
                customer != "" ||
                order_number != "" ||
                machine_type != "" ||
                dimension != "" ||
                material != "" ||
                condition != "" ||
                cost_centre != "" ||
                installation_site != "" ||
                certificate_number != "" ||
                temperature_begin != "" ||
                temperature_end != "" ||
                temperature_top_begin != "" ||
                temperature_top_end != "" ||
                temperature_bottom_begin != "" ||
                temperature_bottom_end != "" ||
                description != "" ||
                humidity != "" ||
                humidity_begin != "" ||
                humidity_end != "" ||
                a1 != "" ||
                a2 != "" ||
                a3 != "" ||
                a4 != "" ||
                a5 != "" ||
                a6 != "" ||
                a7 != "" ||
                a8 != "" ||
                a9 != "")
            {
                if (MessageBox.Show(this, Translation.msg_attention_data_will_be_overwritten_continue,
                    Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Answering No leaves mdt unchanged and keeps the form open.
                    return;
                }
            }

            // A new object replaces any earlier one. The id is not copied, so the result carries
            // only the template's values.
            mdt = new CMeasurementDescriptionTemplate();
            mdt.Name = Convert.ToString(dr["name"]);
            mdt.Company = Convert.ToString(dr["company"]);
            mdt.Customer = Convert.ToString(dr["customer"]);
            mdt.OrderNumber = Convert.ToString(dr["order_number"]);
            mdt.MachineType = Convert.ToString(dr["machine_type"]);
            mdt.Dimension = Convert.ToString(dr["dimension"]);
            mdt.Material = Convert.ToString(dr["material"]);
            mdt.Condition = Convert.ToString(dr["condition"]);
            mdt.CostCentre = Convert.ToString(dr["cost_centre"]);
            mdt.InstallationSite = Convert.ToString(dr["installation_site"]);
            mdt.CertificateNumber = Convert.ToString(dr["certificate_number"]);
            mdt.TemperatureBegin = Convert.ToString(dr["temperature_begin"]);
            mdt.TemperatureEnd = Convert.ToString(dr["temperature_end"]);
            mdt.TemperatureTopBegin = Convert.ToString(dr["temperature_top_begin"]);
            mdt.TemperatureTopEnd = Convert.ToString(dr["temperature_top_end"]);
            mdt.TemperatureBottomBegin = Convert.ToString(dr["temperature_bottom_begin"]);
            mdt.TemperatureBottomEnd = Convert.ToString(dr["temperature_bottom_end"]);
            mdt.Humidity = Convert.ToString(dr["humidity"]);
            mdt.HumidityBegin = Convert.ToString(dr["humidity_begin"]);
            mdt.HumidityEnd = Convert.ToString(dr["humidity_end"]);
            mdt.Description = Convert.ToString(dr["description"]);

            mdt.A1Label = Convert.ToString(dr["a1_label"]);
            mdt.A2Label = Convert.ToString(dr["a2_label"]);
            mdt.A3Label = Convert.ToString(dr["a3_label"]);
            mdt.A4Label = Convert.ToString(dr["a4_label"]);
            mdt.A5Label = Convert.ToString(dr["a5_label"]);
            mdt.A6Label = Convert.ToString(dr["a6_label"]);
            mdt.A7Label = Convert.ToString(dr["a7_label"]);
            mdt.A8Label = Convert.ToString(dr["a8_label"]);
            mdt.A9Label = Convert.ToString(dr["a9_label"]);

            mdt.A1 = Convert.ToString(dr["a1"]);
            mdt.A2 = Convert.ToString(dr["a2"]);
            mdt.A3 = Convert.ToString(dr["a3"]);
            mdt.A4 = Convert.ToString(dr["a4"]);
            mdt.A5 = Convert.ToString(dr["a5"]);
            mdt.A6 = Convert.ToString(dr["a6"]);
            mdt.A7 = Convert.ToString(dr["a7"]);
            mdt.A8 = Convert.ToString(dr["a8"]);
            mdt.A9 = Convert.ToString(dr["a9"]);

            // The caller sees OK only on this path; Cancel sets DialogResult.Cancel instead.
            DialogResult = DialogResult.OK;
            this.Close();
        }
        private void DeleteTemplate()
        {
            if (grdMeasurementDescriptionTemplates.CurrentRow == null)
            {
                return;
            }
            // Disabling the form blocks other input while the question is open. Both the early
            // return and the normal end enable it again.
            Enabled = false;
            // Button2 makes No the default, so pressing Enter does not delete.
            if (MessageBox.Show(this,
                Translation.msg_delete_template_question,
                Application.ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                Enabled = true;
                return;
            }
            // id is read from the bound row; it has no grid column.
            int id = Convert.ToInt32(((DataRowView)grdMeasurementDescriptionTemplates.CurrentRow.DataBoundItem).Row["id"]);
            //Delete record
            CMeasurementDescriptionTemplate mdt = new CMeasurementDescriptionTemplate(id);
            bool result = mdt.Delete(id);
            mdt.Dispose();

            // The row is removed from the grid only when Delete reports success. This keeps the
            // grid in step with the database without reloading it.
            if (result)
            {
                grdMeasurementDescriptionTemplates.Rows.Remove(grdMeasurementDescriptionTemplates.CurrentRow);
            }
            Enabled = true;
        }
        private void ExportTemplates()
        {
            CTrace.TraceStartMethod();

            //Open XML writer
            CImportExport exporter = new CImportExport();
            // If the writer cannot be opened, the method returns after a trace warning and shows
            // the user no message.
            if (!exporter.OpenXmlWriter(null))
            {
                CTrace.TraceWarning("Failed to open export file for exporting measurement description templates");
                return;
            }
            //Get templates
            List<CMeasurementDescriptionTemplate> templates = CMeasurementDescriptionTemplate.GetAllMeasurementDescriptionTemplates();

            //Start writing to XML
            exporter.WriteStartDocumentAndRoot();
            // A wrapper element inside the document root holds one element per template, each
            // written by the template itself. The wrapper must be closed before
            // WriteEndDocumentAndRoot closes the root.
            exporter.Writer.WriteStartElement("measurement_description_templates");

            foreach (CMeasurementDescriptionTemplate t in templates)
            {
                t.WriteXml(exporter.Writer);
            }
            exporter.Writer.WriteEndElement();

            //End doc
            exporter.WriteEndDocumentAndRoot();
            exporter.CloseXmlWriter();
            exporter.Dispose();
            exporter = null;
            MessageBox.Show(this, Translation.txt_data_export_completed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            CTrace.TraceEndMethod();
        }

        private void ImportTemplates()
        {
            // The form stays disabled while files are read and is enabled again in the finally
            // block.
            Enabled = false;
            CTrace.TraceStartMethod();
            CImportExport importer = new CImportExport();
            var file_names = importer.GetImportFiles();
            // Disposing closes an open reader, and the form is enabled again also when the
            // import throws.
            try
            {
                // Each file is opened, imported from importer.Document and closed in turn, so only
                // one reader is open at a time.
                foreach (string importFile in file_names)
                {
                    importer.OpenXmlReader(importFile);
                    importer.ImportMeasurementDescriptionTemplates(importer.Document);
                    importer.CloseXmlReader();
                }
            }
            finally
            {
                importer.Dispose();
                importer = null;
                Enabled = true;
            }

            // Runs only if every file imported without an exception. It reloads the grid so
            // imported templates show up.
            ShowTemplates();
            CTrace.TraceEndMethod();
            MessageBox.Show(this, Translation.txt_data_import_completed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ShowColumnVisibilityConfig()
        {
            // The dialog gets the list read from the config. After OK, SetColumnsSettings
            // reapplies and saves the settings first, and then this same list is stored and saved
            // again.
            var cols_settings = Config.MeasurementDescription.SavedMeasurementTableColumnsSettings;
            FMeasurementDescriptionVisibleColumns fcc = new FMeasurementDescriptionVisibleColumns(cols_settings);

            if (fcc.ShowDialog(this) == DialogResult.OK)
            {
                SetColumnsSettings(); //Update grid columns
                Config.MeasurementDescription.SavedMeasurementTableColumnsSettings = cols_settings;
                Config.Save(ConfigurationSaveMode.Modified);
            }
        }

        /// <summary>
        /// Matches each grid column to its saved setting by DataPropertyName and applies
        /// visibility, width and position. It then writes the whole list back sorted by Position.
        /// </summary>
        private void SetColumnsSettings()
        {
            var cols_settings = Config.MeasurementDescription.SavedMeasurementTableColumnsSettings;
            foreach (DataGridViewColumn col in grdMeasurementDescriptionTemplates.Columns)
            {
                SColumnSettings setting = cols_settings.FirstOrDefault(cs => cs.DataPropertyName == col.DataPropertyName);
                if (setting != null)  //col name found in settings properties
                {
                    // Setting DisplayIndex to a value of ColumnCount or more would throw. For
                    // example, with 30 columns a saved Position of 30 is skipped, and that column
                    // keeps its designer width and visibility.
                    if (setting.Position < grdMeasurementDescriptionTemplates.ColumnCount) //Position currently exists as column
                    {
                        col.Visible = setting.IsVisible;
                        col.Width = setting.Width;
                        col.DisplayIndex = setting.Position;
                    }
                }
                else //no such property in settings properties - e.g. new column added to grid that's never been added to config file
                {
                    // A column with no saved setting is recorded with its current display index
                    // and width and is marked hidden. After this loop every grid column has a
                    // setting, which First in the two methods below relies on.
                    cols_settings.Add(new SColumnSettings(col.DataPropertyName, col.DisplayIndex, col.Width, false));  // add it to the array to save
                    col.Visible = false;
                }
            }
            //Even if none of the above happened, repull settings, reorder and save them
            Config.MeasurementDescription.SavedMeasurementTableColumnsSettings = cols_settings.OrderBy(cs => cs.Position).ToList<SColumnSettings>();
            Config.Save(ConfigurationSaveMode.Modified);
        }

        private void SetColumnDisplayIndex(DataGridViewColumnEventArgs e)
        {
            // Ignores changes raised while the form is still being built, for example by
            // SetColumnsSettings in the constructor.
            if (!IsHandleCreated)
            {
                return;
            }
            var cols_settings = Config.MeasurementDescription.SavedMeasurementTableColumnsSettings;
            // First throws if no setting matches. The list is re-sorted so its order follows the
            // new positions.
            cols_settings.First(cs => cs.DataPropertyName == e.Column.DataPropertyName).Position = e.Column.DisplayIndex;
            Config.MeasurementDescription.SavedMeasurementTableColumnsSettings = cols_settings.OrderBy(cs => cs.Position).ToList<SColumnSettings>();
            Config.Save(ConfigurationSaveMode.Modified);
        }

        private void SaveColumnWidth(DataGridViewColumnEventArgs e)
        {
            // Same guard as SetColumnDisplayIndex. The list is stored without re-sorting, because
            // a width change does not affect order.
            if (!IsHandleCreated)
            {
                return;
            }
            var cols_settings = Config.MeasurementDescription.SavedMeasurementTableColumnsSettings;
            cols_settings.First(cs => cs.DataPropertyName == e.Column.DataPropertyName).Width = e.Column.Width;
            Config.MeasurementDescription.SavedMeasurementTableColumnsSettings = cols_settings;
            Config.Save(ConfigurationSaveMode.Modified);
        }
        #endregion

        #region Event handlers
        private void FMeasurementDescriptionTemplates_Load(object sender, EventArgs e)
        {
            ShowTemplates();
        }
        private void grdMeasurementDescriptionTemplates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            CommitTemplate();
        }
        private void grdMeasurementDescriptionTemplates_MouseDown(object sender, MouseEventArgs e)
        {
            
            // Only the right button opens the menu, placed at the click point in grid coordinates.
            if (e.Button == MouseButtons.Right)
            {
                cmnDescriptionTemplates.Show(grdMeasurementDescriptionTemplates, new System.Drawing.Point(e.X, e.Y));
            }
        }
        private void grdMeasurementDescriptionTemplates_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            SetColumnDisplayIndex(e);
        }

        private void grdMeasurementDescriptionTemplates_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            SaveColumnWidth(e);
        }
        private void mnuCommitCancelDelete_Delete()
        {
            DeleteTemplate();
        }
        private void mnuCommitCancelDelete_Cancel()
        {
            // mdt is left as it is, and the caller sees Cancel.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void mnuCommitCancelDelete_Commit()
        {
            CommitTemplate();
        }
        private void mnuConfiguration_Click(object sender, EventArgs e)
        {
            ShowColumnVisibilityConfig();
        }
        private void cmdImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ImportTemplates();
        }
        private void cmdExport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ExportTemplates();
        }
        #endregion

    }
}
