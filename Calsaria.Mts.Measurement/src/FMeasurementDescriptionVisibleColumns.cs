/*
 * Lets the user pick which columns are visible: each recognised column setting is shown as a
 * checkbox item, and the checked states are written back into those same setting objects. The
 * constructor fills the list through LoadSettings before the form is shown. OK copies the check
 * states back through SaveSettings and closes with DialogResult.OK, while Cancel closes without
 * touching any setting. The caller's list and its objects are shared, not copied, so after OK the
 * caller sees the new IsVisible values directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    public partial class FMeasurementDescriptionVisibleColumns : Form
    {
        /// <summary>
        /// Holds the caller's own list. SaveSettings only updates IsVisible on its elements, so no
        /// new list is ever built.
        /// </summary>
        private List<SColumnSettings> lstColumnSettings;
        /// <summary>
        /// Returns the same list passed to the constructor, whose elements carry the edited
        /// IsVisible flags once OK has been pressed.
        /// </summary>
        public List<SColumnSettings> ColumnSettings {  get { return lstColumnSettings; } }
        public FMeasurementDescriptionVisibleColumns(List<SColumnSettings> lstColumnSettings)
        {
            this.lstColumnSettings = lstColumnSettings;

            // Must run before LoadSettings, because LoadSettings adds items to lstColumns, which
            // is created here; in the other order lstColumns would still be null.
            InitializeComponent();

            LoadSettings();

            // Replaces the designer's fixed OK and Cancel captions with translated text.
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        /// <summary>
        /// Reads back every item in the checked list and sets IsVisible on the SColumnSettings that
        /// item carries. Only CheckState.Checked gives true, so Unchecked and Indeterminate both
        /// give false. Settings that LoadSettings did not add to the list are never visited and
        /// keep their value.
        /// </summary>
        private void SaveSettings()
        {
            foreach (KeyValuePair<string, SColumnSettings> column in lstColumns.Items)
            {
                // Items are boxed KeyValuePair values, so IndexOf matches them by value equality
                // of label and settings reference. If the same settings object appeared twice
                // under the same label, both entries would read the state of the first match.
                var checkState = lstColumns.GetItemCheckState(lstColumns.Items.IndexOf(column));

                // Assigning through column.Value compiles only because SColumnSettings is a
                // reference type, so this writes into the object still held in the caller's list.
                column.Value.IsVisible = checkState == CheckState.Checked;
            }
        }

        /// <summary>
        /// Adds one item per recognised DataPropertyName, in the order of the settings list,
        /// labelled with fixed or translated text and pre-checked from IsVisible. Matching is
        /// case-sensitive, and an unmatched or null name adds nothing, so that column cannot be
        /// toggled here. For example, a setting with DataPropertyName "a3" and IsVisible false
        /// appears unchecked with the label A3, while one named "A3" is skipped.
        /// </summary>
        private void LoadSettings()
        {
            // Makes the list display each pair's Key, the label, while the Value keeps the
            // settings object that SaveSettings needs.
            lstColumns.DisplayMember = "Key";
            lstColumns.ValueMember = "Value";

            foreach (SColumnSettings columnSettings in lstColumnSettings)
            {
                switch (columnSettings.DataPropertyName)
                {
                    // The id column and a1 to a9 use fixed labels; every other case takes its
                    // label from Translation.
                    case "id":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("ID", columnSettings), columnSettings.IsVisible);
                        break;
                    case "user_name":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_measurement_engineer_name, columnSettings), columnSettings.IsVisible);
                        break;
                    case "name":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_measurement_name, columnSettings), columnSettings.IsVisible);
                        break;
                    case "description":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_description, columnSettings), columnSettings.IsVisible);
                        break;                    
                    case "company":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_manufacturer, columnSettings), columnSettings.IsVisible);
                        break;
                    case "customer":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_customer, columnSettings), columnSettings.IsVisible);
                        break;
                    case "order_number":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_order, columnSettings), columnSettings.IsVisible);
                        break;
                    case "machine_type":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_object, columnSettings), columnSettings.IsVisible);
                        break;
                    case "serial_number":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_serial_number, columnSettings), columnSettings.IsVisible);
                        break;
                    case "temperature_top_begin":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_temperature_top_begin, columnSettings), columnSettings.IsVisible);
                        break;
                    case "temperature_top_end":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_temperature_top_end, columnSettings), columnSettings.IsVisible);
                        break;
                    case "temperature_bottom_begin":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_temperature_bottom_begin, columnSettings), columnSettings.IsVisible);
                        break;
                    case "temperature_bottom_end":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_temperature_bottom_end, columnSettings), columnSettings.IsVisible);
                        break;                    
                    case "dimension":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_dimension, columnSettings), columnSettings.IsVisible);
                        break;
                    case "material":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_material, columnSettings), columnSettings.IsVisible);
                        break;
                    case "condition":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_condition, columnSettings), columnSettings.IsVisible);
                        break;
                    case "cost_centre":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_cost_centre, columnSettings), columnSettings.IsVisible);
                        break;
                    case "installation_site":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_installation_site, columnSettings), columnSettings.IsVisible);
                        break;
                    case "certificate_number":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_certificate_number, columnSettings), columnSettings.IsVisible);
                        break;
                     case "humidity_begin":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_humidity_begin, columnSettings), columnSettings.IsVisible);
                        break;
                    case "humidity_end":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_humidity_end, columnSettings), columnSettings.IsVisible);
                        break;
                     case "date_time_begin":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_start_date_time, columnSettings), columnSettings.IsVisible);
                        break;
                    case "date_time_end":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_end_date_time, columnSettings), columnSettings.IsVisible);
                        break;
                    case "a1":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A1", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a2":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A2", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a3":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A3", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a4":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A4", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a5":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A5", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a6":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A6", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a7":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A7", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a8":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A8", columnSettings), columnSettings.IsVisible);
                        break;
                    case "a9":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("A9", columnSettings), columnSettings.IsVisible);
                        break;
                }
            }
        }

        /// <summary>
        /// Wired to the form's Load event by the designer and does nothing, since the list is
        /// already filled in the constructor.
        /// </summary>
        private void FSavedMeasurementVisibleColumns_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Commits the check states before closing, so a caller that sees DialogResult.OK can read
        /// the updated flags from ColumnSettings.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            SaveSettings();

            DialogResult = DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Skips SaveSettings, so every IsVisible keeps the value it had when the form opened, and
        /// the caller's objects need no undoing.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }
    }
}
