/*
 * Shows a dialog that fills editable boxes from a measurement's descriptive fields and lists the
 * names of existing templates read from the database. On OK it clones the measurement and saves
 * the clone as a new template with the edited values. Saving is refused if the trimmed name is
 * empty or already used by a template. Pressing Enter on a listed name, or double-clicking it,
 * refills the boxes from that template's row. The figure count picks both which preview control is
 * visible and which one supplies the stored layout image.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Calsaria.Mts.Database;
using Calsaria.Mts.Measurement.Properties;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
 	/// <summary>
	/// form to save measurement as template.
	/// </summary>
    public partial class FSaveMeasurementAsTemplate : FormMts
    {
        /// <summary>
        /// The measurement given to the constructor; its fields fill the boxes on load, and on save
        /// the clone is edited instead of this object.
        /// </summary>
        private CMeasurement objMeasurement;

        #region constructor
		/// <summary>
		/// Constructor
		/// </summary>
        public FSaveMeasurementAsTemplate(CMeasurement objMeasurement)
        {
            InitializeComponent();

            this.objMeasurement = objMeasurement;

			// Both previews sit at the same spot, so exactly one is visible: more than one figure
			// shows the measurement layout, and zero or one shows the figure layout (3 figures
			// gives the measurement layout, 1 gives the figure layout).
			objMeasurementLayout.Visible = objMeasurement.Figures.Count > 1;
            objFigureLayout.Visible = objMeasurement.Figures.Count <= 1;

            // Replaces the designer's English label and button texts with translated strings; the
            // A1 to A9 labels keep their designer texts.
            Translate();
        }
        #endregion

        #region public method
		public override void Translate()
		{
			lblName.Text = Translation.txt_name;
			lblDescription.Text = Translation.txt_description;
			lblCompany.Text = Translation.txt_company;
			lblCustomer.Text = Translation.txt_customer;
			lblMachineType.Text = Translation.txt_machine_type;
			lblDimension.Text = Translation.txt_dimension;
			lblCondition.Text = Translation.txt_condition;
			lblCostCentre.Text = Translation.txt_cost_centre;
			lblInstallationSite.Text = Translation.txt_installation_site;
			lblMaterial.Text = Translation.txt_material;
			cmdOK.Text = Translation.txt_ok;
			cmdCancel.Text = Translation.txt_cancel;
		}

        protected override void OnLoad(EventArgs e) 
        {
            // Both previews are given data even though only one is visible, so either can later
            // supply the image in SaveMeasurementAsTemplate.
            objMeasurementLayout.SetMeasurement(objMeasurement);
            objFigureLayout.SetFigure(objMeasurement.FirstFigure);

            txtName.Text = objMeasurement.Name;
            txtDescription.Text = objMeasurement.Description;
            txtCompany.Text = objMeasurement.Company;
            txtCustomer.Text = objMeasurement.Customer;
            txtMachineType.Text = objMeasurement.MachineType;
            txtMaterial.Text = objMeasurement.Material;
            txtDimension.Text = objMeasurement.Dimension;
            txtCondition.Text = objMeasurement.Condition;
            txtCostCentre.Text = objMeasurement.CostCentre;
            txtInstallationSite.Text = objMeasurement.InstallationSite;
            txtA1.Text = objMeasurement.A1;
            txtA2.Text = objMeasurement.A2;
            txtA3.Text = objMeasurement.A3;
            txtA4.Text = objMeasurement.A4;
            txtA5.Text = objMeasurement.A5;
            txtA6.Text = objMeasurement.A6;
            txtA7.Text = objMeasurement.A7;
            txtA8.Text = objMeasurement.A8;
            txtA9.Text = objMeasurement.A9;

            // load the names of the existing templates
            string strSql = "SELECT * FROM measurements ";
            // The inner join keeps only measurements that have a measurement_templates row, so
            // every listed name belongs to a template.
            strSql += "INNER JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
            CDatabase objDatabase = new CDatabase();
            objDatabase.OpenConnection();
            DataTable objTable = objDatabase.GetDatabaseData(strSql, "name");
			lblExistingTemplateNames.Text = Translation.txt_existing_template_names;
			// Adds one list item per row, so two rows with the same name give two items.
			for(int i = 0; i < objTable.Rows.Count; i++)
                lvExistingNames.Items.Add(objTable.Rows[i]["name"].ToString());
            // List view shows the names as plain items without column headers.
            lvExistingNames.View = System.Windows.Forms.View.List;
        }

        /// <summary>
        /// Load the data of an existing template.
        /// </summary>
        private void LoadExistingTemplate(string strName)
        {
            // load the data of the selected and existing template
            string strSql = "SELECT * FROM measurements ";
            strSql += "INNER JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
            CDatabase objDatabase = new CDatabase();
            objDatabase.OpenConnection();
            DataTable objTable = objDatabase.GetDatabaseData(strSql, "name");
            for(int i = 0; i < objTable.Rows.Count; i++)
            {
                // Exact, case-sensitive comparison; the return stops at the first matching row,
                // and if no row matches, the boxes keep their current text.
                if (objTable.Rows[i]["name"].ToString() == strName)
                {
                    txtName.Text = objTable.Rows[i]["name"].ToString();
                    txtDescription.Text = objTable.Rows[i]["description"].ToString();
                    txtCompany.Text = objTable.Rows[i]["company"].ToString();
                    txtCustomer.Text = objTable.Rows[i]["customer"].ToString();
                    txtMachineType.Text = objTable.Rows[i]["machine_type"].ToString();
                    txtMaterial.Text = objTable.Rows[i]["material"].ToString();
                    txtDimension.Text = objTable.Rows[i]["dimension"].ToString();
                    txtCondition.Text = objTable.Rows[i]["condition"].ToString();
                    txtCostCentre.Text = objTable.Rows[i]["cost_centre"].ToString();
                    txtInstallationSite.Text = objTable.Rows[i]["installation_site"].ToString();
                    txtA1.Text = objTable.Rows[i]["a1"].ToString();
                    txtA2.Text = objTable.Rows[i]["a2"].ToString();
                    txtA3.Text = objTable.Rows[i]["a3"].ToString();
                    txtA4.Text = objTable.Rows[i]["a4"].ToString();
                    txtA5.Text = objTable.Rows[i]["a5"].ToString();
                    txtA6.Text = objTable.Rows[i]["a6"].ToString();
                    txtA7.Text = objTable.Rows[i]["a7"].ToString();
                    txtA8.Text = objTable.Rows[i]["a8"].ToString();
                    txtA9.Text = objTable.Rows[i]["a9"].ToString();
                    return;
                }
            }
        }

        /// <summary>
        /// Save the measurement as a template.
        /// </summary>
        private bool SaveMeasurementAsTemplate()
        {
            // check if template name is defined
            string strTemplateName = txtName.Text.Trim();
            // The name was trimmed first, so a name made only of spaces counts as empty, and the
            // trimmed form is the one stored.
            if (strTemplateName == "")
            {
                MessageBox.Show(this, Translation.err_measurement_name_not_defined,
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtName.Focus();
                return false;
            }
            // check if the name of the template does not exist
            if (TemplateNameExists(strTemplateName) == true)
            {
                // Unlike the empty-name case, focus is not moved to the name box; the method
                // returns false and nothing is saved.
                MessageBox.Show(this, Translation.err_measuring_pattern_name_already_exists,
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // create measurement as new template
            CMeasurement objTemplate = objMeasurement.Clone();
            // Only the object returned by Clone is modified, so the measurement shown in the
            // dialog keeps its own name and fields.
            objTemplate.IsTemplate = true;
            objTemplate.Name = strTemplateName;
            objTemplate.Description = txtDescription.Text.Trim();
            // Uses the same figure-count test as the constructor, so the stored image comes from
            // the preview that was visible.
            objTemplate.LayoutImage = (objMeasurement.Figures.Count > 1) ? objMeasurementLayout.GetImage() : objFigureLayout.GetImage();
            // The user, serial number, order number and both temperatures are cleared instead of
            // copied, since the dialog has no boxes for them.
            objTemplate.User = null;
            objTemplate.SerialNumber = "";
            objTemplate.Company = txtCompany.Text.Trim();
            objTemplate.Customer = txtCustomer.Text.Trim();
            objTemplate.MachineType = txtMachineType.Text.Trim();
            objTemplate.Material = txtMaterial.Text.Trim();
            objTemplate.Dimension = txtDimension.Text.Trim();
            objTemplate.Condition = txtCondition.Text.Trim();
            objTemplate.CostCentre = txtCostCentre.Text.Trim();
            objTemplate.InstallationSite = txtInstallationSite.Text.Trim();
            objTemplate.OrderNumber = "";
            objTemplate.TemperatureBegin = "";
            objTemplate.TemperatureEnd = "";
            objTemplate.A1 = txtA1.Text.Trim();
            objTemplate.A2 = txtA2.Text.Trim();
            objTemplate.A3 = txtA3.Text.Trim();
            objTemplate.A4 = txtA4.Text.Trim();
            objTemplate.A5 = txtA5.Text.Trim();
            objTemplate.A6 = txtA6.Text.Trim();
            objTemplate.A7 = txtA7.Text.Trim();
            objTemplate.A8 = txtA8.Text.Trim();
            objTemplate.A9 = txtA9.Text.Trim();
			// A new Guid is generated for every save, so the template never carries over the
			// source measurement's Guid.
			objTemplate.Guid = Guid.NewGuid().ToString();
            // Returns the result of Save, which cmdOK_Click uses to decide whether the dialog
            // closes.
            return objTemplate.Save(); // save the measurement as the new template
        }

        /// <summary>
        /// Check if an existing template has the name as the one passed as parameter.
        /// </summary>
        private bool TemplateNameExists(string strName)
        {
            CDatabase objDatabase = new CDatabase();
            objDatabase.OpenConnection();
            string strSql = "SELECT COUNT(*) FROM measurement_templates ";
            strSql += "INNER JOIN measurements ON measurements.id = measurement_templates.id_measurement ";
            // Single quotes are doubled so the name stays inside the SQL string literal; for
            // example A'B becomes 'A''B'.
            strSql += "WHERE name ='" + strName.Replace("'", "''") + "'";
            int? intCount = objDatabase.GetScalarInt(strSql);
            // Only the scalar value is needed, so the database object is disposed before the count
            // is examined.
            objDatabase.Dispose();
            // A null count is treated as no match; any count other than zero, for example 2, means
            // the name is taken.
            if (intCount != null)
            {
                if (intCount != 0)
                    return true;
            }
            return false;
        }
        #endregion

        #region event method
        private void FSaveMeasurementAsTemplate_Load(object sender, EventArgs e)
        {
            // Forwards to the OnLoad override, which fills the boxes, the previews and the name
            // list.
            this.OnLoad(e);
        }

        /// <summary>
        /// Save the measurement to the database if the data are defined and the defined name
        /// does not exist in the database.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // On failure the warning has already been shown, so the dialog stays open for the user
            // to change the name.
            if (SaveMeasurementAsTemplate() == true)
            {
                this.Close();
                this.Dispose(); // remove all resources from memory
                this.DialogResult = DialogResult.OK;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close and Dispose so the caller sees Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            this.Dispose();
        }
        #endregion

        private void lvExistingNames_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void lvExistingNames_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key loads a template; all other keys are ignored.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // SelectedItems can be empty when nothing is selected; only the first selected
                // item is loaded.
                if (lvExistingNames.SelectedItems.Count > 0)
                    LoadExistingTemplate(lvExistingNames.SelectedItems[0].Text);
            }
        }

        private void lvExistingNames_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same guard and action as the Enter key, so both ways of choosing a name behave
            // alike.
            if (lvExistingNames.SelectedItems.Count > 0)
                LoadExistingTemplate(lvExistingNames.SelectedItems[0].Text);
        }
    }
}
