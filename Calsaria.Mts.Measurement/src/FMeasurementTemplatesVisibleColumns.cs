/*
 * Shows a set of column settings as a checkable list and, on OK, writes each item's check state
 * into that setting's IsVisible flag. The constructor loads the items from the given list. OK
 * saves the states and closes with DialogResult.OK; Cancel closes with DialogResult.Cancel and
 * writes nothing. It accepts a narrower set of column names than the description dialog: there are
 * no engineer, temperature or humidity entries, and the dimension column uses the txt_dimensions
 * label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    public partial class FMeasurementTemplatesVisibleColumns : Form
    {
        /// <summary>
        /// The caller's list itself, not a copy; its elements are the objects SaveSettings changes.
        /// </summary>
        private List<SColumnSettings> lstColumnSettings;
        /// <summary>
        /// Gives back the constructor's list, so after OK the same references carry the edited
        /// visibility.
        /// </summary>
        public List<SColumnSettings> ColumnSettings {  get { return lstColumnSettings; } }
        public FMeasurementTemplatesVisibleColumns(List<SColumnSettings> lstColumnSettings)
        {
            this.lstColumnSettings = lstColumnSettings;

            // Creates lstColumns, which LoadSettings needs to exist before it adds items.
            InitializeComponent();

            LoadSettings();

            // Overrides the designer's English button captions with translated strings.
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        /// <summary>
        /// Reads every list item's check state and stores true in IsVisible only for
        /// CheckState.Checked. Settings skipped by LoadSettings keep their current visibility.
        /// </summary>
        private void SaveSettings()
        {
            foreach (KeyValuePair<string, SColumnSettings> column in lstColumns.Items)
            {
                // IndexOf compares the boxed pairs by label and settings reference, so each item
                // finds its own position unless an identical pair was added twice.
                var checkState = lstColumns.GetItemCheckState(lstColumns.Items.IndexOf(column));

                // Writes into the shared settings object; this only compiles because
                // SColumnSettings is a reference type.
                column.Value.IsVisible = checkState == CheckState.Checked;
            }
        }

        /// <summary>
        /// Adds a checked or unchecked item for each setting whose DataPropertyName matches a case,
        /// in list order. Names that match no case, including null, are left out silently. For
        /// example, a "temperature_top_begin" setting is accepted by the description dialog but
        /// gets no item here.
        /// </summary>
        private void LoadSettings()
        {
            // Displays the pair's Key as the item text and keeps the settings object reachable
            // through Value.
            lstColumns.DisplayMember = "Key";
            lstColumns.ValueMember = "Value";

            foreach (SColumnSettings columnSettings in lstColumnSettings)
            {
                switch (columnSettings.DataPropertyName)
                {
                    // The "id" and "a1" to "a9" entries get untranslated labels; the rest come
                    // from Translation.
                    case "id":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>("ID", columnSettings), columnSettings.IsVisible);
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
                    case "dimension":
                        lstColumns.Items.Add(new KeyValuePair<string, SColumnSettings>(Translation.txt_dimensions, columnSettings), columnSettings.IsVisible);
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
        /// Attached to Load by the designer; it is empty because all setup happens in the
        /// constructor.
        /// </summary>
        private void FSavedMeasurementVisibleColumns_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves before setting the result, so the flags are already updated when the caller sees
        /// OK.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            SaveSettings();

            DialogResult = DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Closes without saving, so the settings stay exactly as they were passed in.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }
    }
}
