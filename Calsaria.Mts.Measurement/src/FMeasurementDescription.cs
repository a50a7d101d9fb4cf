/*
 * Shows the descriptive data of one measurement in a modal Windows Forms dialog, lets the user
 * edit it, and writes it back when OK is pressed. The constructor stores the measurement, builds
 * the controls, replaces the designer captions with translated ones, and then copies every field
 * from the measurement into the controls. Per-control Validating handlers enforce the compulsory
 * fields chosen in the configuration and mark failures with an ErrorProvider, and edit and
 * selection handlers re-run validation to switch the OK button. OK validates all controls again,
 * copies the trimmed values back, saves the measurement, remembers the engineer in the
 * configuration and refreshes two statically shared views. Other buttons copy the fields to or
 * from a description template, or add, edit and delete engineers through a user dialog followed by
 * a refill of the combo box.
 */
using System;
using System.Windows.Forms;

using System.Data;


namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Class for FMeasurementDescription.
    /// </summary>
    public class FMeasurementDescription : Form
    {
        /// <summary>
        /// The measurement being edited in place. InitializeForm reads from it and
        /// SetMeasurementDescription writes to it. The edit handlers also clear its IsSaved flag as
        /// soon as a wired text box or the engineer selection changes, even if the dialog is later
        /// cancelled.
        /// </summary>
        private CMeasurement objMeasurement;
        /// <summary>
        /// Shared by all instances of this form. When other code has set it,
        /// SetMeasurementDescription calls ShowAssessment on it after saving so the assessment
        /// shows the new description; while it is null nothing is refreshed.
        /// </summary>
        public static UMeasurementAssessment objMeasurementAssessment = null;

        /// <summary>
        /// Owns the ErrorProvider, which is created with this container, and is disposed in Dispose
        /// when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Label lblCompany;
        private TextBox txtCompany;
        private TextBox txtCustomer;
        private Label lblCustomer;
        private TextBox txtMachineType;
        private Label lblMachineType;
        private TextBox txtDescription;
        private Label lblDescription;
        private TextBox txtOrderNumber;
        private Label lblOrderNumber;
        private Button cmdOK;
        private Button cmdCancel;
        private PictureBox picCompany;
        private PictureBox picCustomer;
        private PictureBox picOrder;
        private PictureBox picMachineType;
        private Label lblUser;
        private PictureBox picUser;
        /// <summary>
        /// Bound in InitializeUserCombo to the user list. Its items are cast to CUser in AddUser,
        /// EditUser and DeleteUser, so the bound list must hold CUser objects.
        /// </summary>
        private ComboBox cboUser;
        private Button cmdAddCustomer;
        private Button cmdDeleteCustomer;
        /// <summary>
        /// Shows an icon beside each control whose Validating handler cancelled. The icon is
        /// removed only by that control's Validated handler, which runs after validation passes.
        /// </summary>
        private ErrorProvider errProvider;
        private Button cmdEditCustomer;
        private TextBox txtName;
        private Label lblName;
        private PictureBox picName;
        private TextBox txtInstallationSite;
        private PictureBox picBranding;
        private Label lblTemperatureBegin;
        private Label lblTemperaturEnd;
        private PictureBox picSerialNumber;
        private TextBox txtSerialNumber;
        private Label lblSerialNumber;
        private Button cmdSaveAsTemplate;
        private Button cmdLoadTemplate;
        private Panel panel1;
        private PictureBox picDimension;
        private TextBox txtDimension;
        private Label lblDimension;
        private PictureBox picCertificateNumber;
        private TextBox txtCertificateNumber;
        private Label lblCertificateNumber;
        private PictureBox picCondition;
        private TextBox txtCondition;
        private Label lblCondition;
        private PictureBox picMaterial;
        private TextBox txtMaterial;
        private Label lblMaterial;
        private PictureBox picHumidity;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private TextBox txtHumidityBegin;
        private Label lblHumidity;
        private Label lblStartDate;
        private Label lblEndDate;
        private PictureBox picCostCentre;
        private TextBox txtCostCentre;
        private Label lblCostCentre;
        private PictureBox picInstallationSite;
        private Label lblInstallationSite;
        /// <summary>
        /// The A-labels are captions for the nine free fields txtA1 to txtA9. Their text comes from
        /// the measurement or a template rather than from translation, can be renamed by
        /// double-clicking, and is saved back as A1Label to A9Label.
        /// </summary>
        private Label lblA3;
        private Label lblA2;
        private Label lblA1;
        private TextBox txtA3;
        private TextBox txtA2;
        private TextBox txtA1;
        private TextBox txtA6;
        private TextBox txtA5;
        private TextBox txtA4;
        private Label lblA6;
        private Label lblA5;
        private Label lblA4;
        private TextBox txtA9;
        private TextBox txtA8;
        private TextBox txtA7;
        private Label lblA9;
        private Label lblA8;
        private Label lblA7;
        /// <summary>
        /// A hidden overlay text box used to rename an A-label in place. While it is visible, its
        /// Tag holds the label being edited.
        /// </summary>
        private TextBox txtEdit;
        private PictureBox picTemperatureBottom;
        private PictureBox picTemperatureTop;
        private TextBox txtTemperatureBottomEnd;
        private TextBox txtTemperatureBottomBegin;
        private TextBox txtTemperatureTopEnd;
        private Label lblTemperatureBottom;
        private TextBox txtTemperatureTopBegin;
        private Label lblTemperatureTop;
        private TextBox txtHumidityEnd;
        private TextBox txtStartDate;
        private TextBox txtEndDate;
        /// <summary>
        /// Hidden in InitializeForm. Its only effect is to re-enable txtSerialNumber after
        /// InitializeForm has disabled it for a completed measurement.
        /// </summary>
        private Button cmdModifySerialNumber;


        /// <summary>
        /// Constructor for FMeasurementDescription.
        /// </summary>
        /// <param name="objMeasurement">Measurement to show data from.</param>
        /// <param name="blnIsFigureMergedOrCompared">true if figure merged or compared.</param>
        public FMeasurementDescription(CMeasurement objMeasurement, bool blnIsFigureMergedOrCompared)
        {
            // Stored before InitializeComponent and InitializeForm run, because binding the combo
            // box in InitializeUserCombo can raise cboUser_SelectedIndexChanged. That handler
            // writes objMeasurement.IsSaved without a handle check, so the field must already be
            // set.
            this.objMeasurement = objMeasurement;

            this.Text = Application.ProductName + "V " + Application.ProductVersion.ToString();

            // Required for Windows Form Designer support
            InitializeComponent();

            // Runs after InitializeComponent because the labels and buttons exist only from then
            // on. It replaces the designer's placeholder captions, including the form title set by
            // the designer.
            TranslateForm();

            // Fills the controls while the window handle does not exist yet. textBox_TextChanged
            // and cboUser_SelectedValueChanged return early in that state, so the first full
            // validation happens in FMeasurementDescription_Load.
            InitializeForm(blnIsFigureMergedOrCompared);
        } // Constructor


        /// <summary>
        /// Translate form of FMeasurementDescription.
        /// </summary>
        private void TranslateForm()
        {
            // A trailing "*" marks a compulsory field. The engineer always gets one, and the five
            // other marked labels follow the same configuration flags that ValidateCompany,
            // ValidateCustomer, ValidateOrderNumber, ValidateMachineType and ValidateSerialNumber
            // test. For example, with IsCustomerInputCompulsory true the label reads the
            // translated customer text plus "*", and an empty txtCustomer fails validation.
            this.Text = Translation.txt_measurement_description;
            lblUser.Text = Translation.txt_measurement_engineer_name + "*";
            lblName.Text = Translation.txt_measurement_name;
            lblCompany.Text = Translation.txt_manufacturer + (Config.MeasurementDescription.IsCompanyInputCompulsory ? "*" : "");
            lblCustomer.Text = Translation.txt_customer + (Config.MeasurementDescription.IsCustomerInputCompulsory ? "*" : "");
            lblOrderNumber.Text = Translation.txt_order + (Config.MeasurementDescription.IsOrderNumberInputCompulsory ? "*" : "");
            lblMachineType.Text = Translation.txt_object + (Config.MeasurementDescription.IsMachineTypeInputCompulsory ? "*" : "");
            lblSerialNumber.Text = Translation.txt_serial_number + (Config.MeasurementDescription.IsSerialNumberInputCompulsory ? "*" : "");
            lblDimension.Text = Translation.txt_dimensions;
            lblMaterial.Text = Translation.txt_material;
            lblCondition.Text = Translation.txt_condition;
            lblCostCentre.Text = Translation.txt_cost_centre;
            lblInstallationSite.Text = Translation.txt_installation_site;
            lblCertificateNumber.Text = Translation.txt_certificate_number;
            lblTemperatureBegin.Text = Translation.txt_begin;
            lblTemperaturEnd.Text = Translation.txt_end;
            lblTemperatureTop.Text = Translation.txt_temperature_top;
            lblTemperatureBottom.Text = Translation.txt_temperature_bottom;
            lblHumidity.Text = Translation.txt_humidity;
            lblDescription.Text = Translation.txt_description;
            cmdCancel.Text = Translation.txt_cancel;
            cmdOK.Text = Translation.txt_ok;
            lblStartDate.Text = Translation.txt_start_date_time;
            lblEndDate.Text = Translation.txt_end_date_time;
            cmdLoadTemplate.Text = Translation.txt_load_template;
            cmdSaveAsTemplate.Text = Translation.txt_save_as_template;
        } // TranslateForm()


        /// <summary>
        /// Initializing form of FMeasurementDescription.
        /// </summary>
        /// <param name="blnIsFigureMergedOrCompared">true if figure merged or compared.</param>
        private void InitializeForm(bool blnIsFigureMergedOrCompared)
        {
            // A failure while filling is traced and shown to the user but not rethrown, so the
            // dialog still opens with whatever fields were filled before the exception.
            try
            {
                // Paired with TraceEndMethod in the finally block, so the trace stays balanced on
                // both the success and the failure path.
                CTrace.TraceStartMethod();

                // The combo box is filled first so that the SelectedValue or Text assignment below
                // can match an item in the list.
                InitializeUserCombo();
                cmdModifySerialNumber.Visible = false;

                // The first figure's name takes precedence over the measurement's own name.
                // SetMeasurementDescription writes the edited name back to both.
                if (objMeasurement.FirstFigure != null)
                {
                    txtName.Text = objMeasurement.FirstFigure.FigureName;
                }
                else
                {
                    txtName.Text = objMeasurement.Name;
                }

                // A measurement that already has an engineer selects that engineer by ID.
                // Otherwise the combo box text is set to the name last stored in the
                // configuration. SetMeasurementDescription stores that name as FirstNameLastName,
                // the same property the combo box displays, so the text can line up with a listed
                // item.
                if (objMeasurement.User.ID != null)
                {
                    cboUser.SelectedValue = objMeasurement.User.ID;
                }
                else
                {
                    cboUser.Text = Config.MeasurementDescription.LastUser;
                }

                // Plain one-to-one copies from the measurement. SetMeasurementDescription writes
                // the same fields back after trimming.
                txtCompany.Text = objMeasurement.Company;
                txtCustomer.Text = objMeasurement.Customer;
                txtOrderNumber.Text = objMeasurement.OrderNumber;
                txtMachineType.Text = objMeasurement.MachineType;
                txtSerialNumber.Text = objMeasurement.SerialNumber;
                txtDimension.Text = objMeasurement.Dimension;
                txtMaterial.Text = objMeasurement.Material;
                txtCondition.Text = objMeasurement.Condition;
                txtCostCentre.Text = objMeasurement.CostCentre;
                txtInstallationSite.Text = objMeasurement.InstallationSite;
                txtCertificateNumber.Text = objMeasurement.CertificateNumber;
                txtHumidityBegin.Text = objMeasurement.HumidityBegin;
                txtHumidityEnd.Text = objMeasurement.HumidityEnd;
                txtDescription.Text = objMeasurement.Description;

                txtTemperatureTopBegin.Text = objMeasurement.TemperatureTopBegin;
                txtTemperatureTopEnd.Text = objMeasurement.TemperatureTopEnd;
                txtTemperatureBottomBegin.Text = objMeasurement.TemperatureBottomBegin;
                txtTemperatureBottomEnd.Text = objMeasurement.TemperatureBottomEnd;
                // Start and end are shown as the short date plus the short time in the current
                // culture. The designer disables both boxes, and neither value is ever written
                // back.
                txtStartDate.Text = objMeasurement.DateTimeBegin.ToShortDateString() + " " + objMeasurement.DateTimeBegin.ToShortTimeString(); 
                txtEndDate.Text = objMeasurement.DateTimeEnd.ToShortDateString() + " " + objMeasurement.DateTimeEnd.ToShortTimeString(); 

                // The engineer stays editable unless the measurement is completed, except while it
                // is still measuring or has no database ID yet. For example, with IsCompleted
                // true, IsMeasuring false and an ID set, the expression is false and the combo box
                // is disabled; with IsCompleted false it is always enabled.
                cboUser.Enabled = !objMeasurement.IsCompleted || objMeasurement.IsMeasuring || (objMeasurement.ID == null);
                // Uses the same rule as the engineer combo box. cmdModifySerialNumber_Click can
                // re-enable the box afterwards.
                txtSerialNumber.Enabled = !objMeasurement.IsCompleted || objMeasurement.IsMeasuring || (objMeasurement.ID == null);

                // Each measurement carries its own captions for the nine free fields. Any renaming
                // done through txtEdit ends up in these labels and is saved back from them.
                lblA1.Text = objMeasurement.A1Label;
                lblA2.Text = objMeasurement.A2Label;
                lblA3.Text = objMeasurement.A3Label;
                lblA4.Text = objMeasurement.A4Label;
                lblA5.Text = objMeasurement.A5Label;
                lblA6.Text = objMeasurement.A6Label;
                lblA7.Text = objMeasurement.A7Label;
                lblA8.Text = objMeasurement.A8Label;
                lblA9.Text = objMeasurement.A9Label;

                txtA1.Text = objMeasurement.A1;
                txtA2.Text = objMeasurement.A2;
                txtA3.Text = objMeasurement.A3;
                txtA4.Text = objMeasurement.A4;
                txtA5.Text = objMeasurement.A5;
                txtA6.Text = objMeasurement.A6;
                txtA7.Text = objMeasurement.A7;
                txtA8.Text = objMeasurement.A8;
                txtA9.Text = objMeasurement.A9;

                // A merged or compared figure is shown read-only. Every direct text box, button
                // and combo box is disabled, including OK, so Cancel is the only way to close the
                // dialog.
                if (blnIsFigureMergedOrCompared)
                {
                    // this.Controls lists only the form's direct children. The two template
                    // buttons sit inside panel1, so the loop does not reach them.
                    foreach (Control objControl in this.Controls)
                    {
                        // Cancel is skipped so the locked dialog can still be closed.
                        if (objControl != cmdCancel)
                        {
                            if ((objControl is TextBox) ||
                               (objControl is Button) ||
                               (objControl is ComboBox))
                            {
                                objControl.Enabled = false;
                            }
                        }
                    }
                    // Disabled explicitly because they are children of panel1 and were not reached
                    // by the loop above.
                    cmdLoadTemplate.Enabled = false;
                    cmdSaveAsTemplate.Enabled = false;
                }
            }
            catch (Exception objException)
            {
                // The error is wrapped with the current method for the trace and for the message
                // shown to the user.
                ErrorEventArguments objEEA = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), objException);
                CTrace.TraceException(this, objEEA);
                CException.ShowException(objEEA);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        } // InitializeForm(bool blnIsFigureMergedOrCompared)


        /// <summary>
        /// Initializing user combo box.
        /// </summary>
        private void InitializeUserCombo()
        {
            // The binding resolves these member names on the list items. The displayed text is
            // also what ValidateUser searches with FindString and what SetMeasurementDescription
            // stores as the last user.
            cboUser.DisplayMember = "FirstNameLastName";
            cboUser.ValueMember = "id";
            // Assigning the data source replaces all items and can raise the selection events.
            // cboUser_SelectedIndexChanged then clears IsSaved and re-evaluates the OK button.
            cboUser.DataSource = CUser.GetUsersList();

            // With an empty list nothing is selected, SelectedItem stays null, and ValidateUser
            // reports a missing engineer. Otherwise the first user is preselected so the box is
            // never blank after a refill.
            if (cboUser.Items.Count > 0)
            {
                cboUser.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Write measurement description to measurement object.
        /// </summary>
        private void SetMeasurementDescription()
        {
            // Called only from cmdOK_Click after ValidateChildren has succeeded. Every text value
            // is trimmed before it is stored, so whitespace-only input is saved as an empty
            // string.
            objMeasurement.Name = txtName.Text.Trim();
            // When a first figure exists, the name is mirrored to it so both always carry the
            // same name after OK.
            if (objMeasurement.FirstFigure != null)
            {
                objMeasurement.FirstFigure.FigureName = objMeasurement.Name;
            }
            // The selected value is converted to a 16-bit ID. Convert.ToInt16 turns a null value
            // into 0 and throws OverflowException for values outside -32768 to 32767. A new CUser
            // is built from that ID rather than reusing the selected item.
            objMeasurement.User = new CUser(System.Convert.ToInt16(cboUser.SelectedValue));
            objMeasurement.Company = txtCompany.Text.Trim();
            objMeasurement.Customer = txtCustomer.Text.Trim();
            objMeasurement.OrderNumber = txtOrderNumber.Text.Trim();
            objMeasurement.MachineType = txtMachineType.Text.Trim();
            objMeasurement.SerialNumber = txtSerialNumber.Text.Trim();
            objMeasurement.Dimension = txtDimension.Text.Trim();
            objMeasurement.Material = txtMaterial.Text.Trim();
            objMeasurement.Condition = txtCondition.Text.Trim();
            objMeasurement.CostCentre = txtCostCentre.Text.Trim();
            objMeasurement.InstallationSite = txtInstallationSite.Text.Trim();
            objMeasurement.CertificateNumber = txtCertificateNumber.Text.Trim();

            objMeasurement.TemperatureTopBegin = txtTemperatureTopBegin.Text.Trim();
            objMeasurement.TemperatureTopEnd = txtTemperatureTopEnd.Text.Trim();
            objMeasurement.TemperatureBottomBegin = txtTemperatureBottomBegin.Text.Trim();
            objMeasurement.TemperatureBottomEnd = txtTemperatureBottomEnd.Text.Trim();

            objMeasurement.HumidityBegin = txtHumidityBegin.Text.Trim();
            objMeasurement.HumidityEnd = txtHumidityEnd.Text.Trim();

            objMeasurement.Description = txtDescription.Text.Trim();
            // Captions are read from the labels themselves, so renames made through txtEdit are
            // saved with the measurement.
            objMeasurement.A1Label = lblA1.Text.Trim();
            objMeasurement.A2Label = lblA2.Text.Trim();
            objMeasurement.A3Label = lblA3.Text.Trim();
            objMeasurement.A4Label = lblA4.Text.Trim();
            objMeasurement.A5Label = lblA5.Text.Trim();
            objMeasurement.A6Label = lblA6.Text.Trim();
            objMeasurement.A7Label = lblA7.Text.Trim();
            objMeasurement.A8Label = lblA8.Text.Trim();
            objMeasurement.A9Label = lblA9.Text.Trim();

            objMeasurement.A1 = txtA1.Text.Trim();
            objMeasurement.A2 = txtA2.Text.Trim();
            objMeasurement.A3 = txtA3.Text.Trim();
            objMeasurement.A4 = txtA4.Text.Trim();
            objMeasurement.A5 = txtA5.Text.Trim();
            objMeasurement.A6 = txtA6.Text.Trim();
            objMeasurement.A7 = txtA7.Text.Trim();
            objMeasurement.A8 = txtA8.Text.Trim();
            objMeasurement.A9 = txtA9.Text.Trim();

            // Saves the measurement before the configuration and the dependent views are updated.
            // There is no try block here, so an exception leaves cmdOK_Click before DialogResult
            // is set, and the dialog stays open.
            objMeasurement.Save(false, false);

            // This name pre-fills the combo box in InitializeForm the next time a measurement
            // without an engineer is opened.
            Config.MeasurementDescription.LastUser = objMeasurement.User.FirstNameLastName;
            Config.Save();

            // The assessment and the figure property grid are statically shared views. They are
            // refreshed only if they exist, so they show the saved description at once.
            if (objMeasurementAssessment != null)
            {
                objMeasurementAssessment.ShowAssessment();
            }

            if (UFigurePropertyGrid.objFigurePropertyGrid != null)
            {
                UFigurePropertyGrid.objFigurePropertyGrid.Refresh();
            }
        } // SetMeasurementDescription()


        /// <summary>
        /// Add new user to database.
        /// </summary>
        private void AddUser()
        {
            // The entered names are copied out before the dialog is disposed. The new user is then
            // found again by name in the refilled list, because the dialog exposes no ID here.
            bool blnIsUserAdded = false;
            string strFirstName = string.Empty;
            string strLastName = string.Empty;

            FUserNewEdit objFUserNewEdit = new FUserNewEdit();

            objFUserNewEdit.ShowDialog(this);
            if (objFUserNewEdit.IsUserAdded == true)
            {
                blnIsUserAdded = true;
                strFirstName = objFUserNewEdit.FirstName;
                strLastName = objFUserNewEdit.LastName;
            }
            // ShowDialog has already returned at this point. Close and Dispose release the
            // dialog's window and resources.
            objFUserNewEdit.Close();
            objFUserNewEdit.Dispose();

            // The list is refilled even when nothing was added, which resets the selection to the
            // first user through InitializeUserCombo.
            InitializeUserCombo();
            if (blnIsUserAdded == true)
            {
                // A linear search that selects the first item whose first and last names both
                // equal the entered ones. If two users share a name, the earlier one is chosen; if
                // none matches, the first user stays selected.
                for (int intCountPoint = 0; intCountPoint < cboUser.Items.Count; intCountPoint++)
                {
                    if (((CUser)cboUser.Items[intCountPoint]).FirstName == strFirstName &&
                       ((CUser)cboUser.Items[intCountPoint]).LastName == strLastName)
                    {
                        cboUser.SelectedIndex = intCountPoint;
                        break;
                    }
                }
            }
        } // AddUser()


        /// <summary>
        /// Edit user in database.
        /// </summary>
        private void EditUser()
        {
            CUser objCurrentUser;

            // Without a selected value there is no user to edit, so the method returns before any
            // tracing starts.
            if (cboUser.SelectedValue == null)
            {
                return;
            }

            CTrace.TraceStartMethod();

            // Kept before the refill, because InitializeUserCombo replaces all items and resets
            // the selection to the first one.
            objCurrentUser = (CUser)cboUser.SelectedItem;

            // The dialog receives the selected user so it opens in edit mode with that user's
            // data.
            FUserNewEdit objFUserAddingEditing = new FUserNewEdit((CUser)cboUser.SelectedItem);

            objFUserAddingEditing.ShowDialog(this);
            objFUserAddingEditing.Close();
            objFUserAddingEditing.Dispose();

            // Refills only the combo, so text typed since opening stays in the other fields.
            InitializeUserCombo();
            // Reselects the edited user by ID after the refill. If that ID is no longer in the
            // list, the value assignment finds no match.
            cboUser.SelectedValue = objCurrentUser.ID;
            cboUser.SelectedItem = objCurrentUser;
            CTrace.TraceEndMethod();
        } // EditUser()


        /// <summary>
        /// Delete user in database.
        /// </summary>
        private void DeleteUser()
        {
            // With nothing selected there is no user to delete, so no confirmation is asked.
            if (cboUser.SelectedValue == null)
            {
                return;
            }

            // Ask for confirmation before deleting the user.
            if (MessageBox.Show(this, Translation.msg_do_you_want_to_delete_user,
                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    // The selected item is cast to CUser, which the binding in InitializeUserCombo
                    // supplies.
                    CUser objUser = (CUser)cboUser.SelectedItem;

                    // Test if there is at least one measurement with this user as measurement engineer.
                    objUser.OpenConnection();
                    // Counts the measurements whose id_user equals this user's ID. The connection
                    // is opened just before the query and closed right after, outside any finally
                    // block.
                    DataTable dtbMeasurementEngineerRestriction = objUser.GetDatabaseData("SELECT * FROM measurements WHERE id_user=" + objUser.ID.ToString(), "measurements");
                    objUser.Connection.Close();

                    // A user still referenced by at least one measurement is kept, and only a
                    // warning is shown.
                    if (dtbMeasurementEngineerRestriction.Rows.Count > 0)
                    {
                        // User is assigned to at least one measurement and can not be deleted for this reason.
                        MessageBox.Show("User is assigned to at least one measurement and can not be deleted for this reason",
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            dtbMeasurementEngineerRestriction.Dispose();
                            dtbMeasurementEngineerRestriction = null;
                    }
                    else
                    {
                        // After deleting, InitializeForm(false) refills the combo box and also
                        // reloads every field from objMeasurement. Text typed into the form but
                        // not yet saved is replaced by the measurement's stored values.
                        objUser.Delete();
                        InitializeForm(false);
                    }
                }
                catch (Exception objException)
                {
                    // Failures here are traced and reported with ShowErrorMessage. InitializeForm
                    // uses ShowException instead.
                    ErrorEventArguments objEEA = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), objException);
                    CTrace.TraceException(this, objEEA);
                    CException.ShowErrorMessage(objEEA);
                }
                finally
                {
                    CTrace.TraceEndMethod();
                }
            }
        } // DeleteUser()


        /// <summary>
        /// Validate name.
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateName(System.ComponentModel.CancelEventArgs e)
        {
        } // ValidateName(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validate company.
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateCompany(System.ComponentModel.CancelEventArgs e)
        {
            // The check applies only when the configuration makes the company compulsory. Text
            // that is empty after trimming fails, so "   " counts as empty and cancels validation.
            if (!Config.MeasurementDescription.IsCompanyInputCompulsory)
                return;

            if (txtCompany.Text.Trim() == "")
            {
                // The error icon stays until txtCompany_Validated clears it after a later
                // validation passes.
                errProvider.SetError(txtCompany, Translation.err_company_not_defined);
                e.Cancel = true;
            }
        } // ValidateCompany(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validate customer.
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateCustomer(System.ComponentModel.CancelEventArgs e)
        {
            // Follows the same pattern as ValidateCompany, driven by IsCustomerInputCompulsory and
            // ending in txtCustomer_Validated.
            if (!Config.MeasurementDescription.IsCustomerInputCompulsory)
            {
                return;
            }
            
            if (txtCustomer.Text.Trim() == "")
            {
                errProvider.SetError(txtCustomer, Translation.err_customer_not_defined);
                e.Cancel = true;
            }
        } // ValidateCustomer(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validate order number.
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateOrderNumber(System.ComponentModel.CancelEventArgs e)
        {
            // Applies only when IsOrderNumberInputCompulsory is set. Whitespace-only text fails
            // the same way as empty text.
            if (!Config.MeasurementDescription.IsOrderNumberInputCompulsory)
                return;

            if (txtOrderNumber.Text.Trim() == "")
            {
                errProvider.SetError(txtOrderNumber, Translation.err_order_number_not_defined);
                e.Cancel = true;
            }
        } // ValidateOrderNumber(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validate machine type
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateMachineType(System.ComponentModel.CancelEventArgs e)
        {
            // Applies only when IsMachineTypeInputCompulsory is set. Whitespace-only text fails
            // the same way as empty text.
            if (!Config.MeasurementDescription.IsMachineTypeInputCompulsory)
                return;

            if (txtMachineType.Text.Trim() == "")
            {
                errProvider.SetError(txtMachineType, Translation.err_machine_type_not_defined);
                e.Cancel = true;
            }
        } // ValidateMachineType(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validate serial number.
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateSerialNumber(System.ComponentModel.CancelEventArgs e)
        {
            // Applies only when IsSerialNumberInputCompulsory is set. A disabled serial number box
            // still holds its text and is checked the same way.
            if (!Config.MeasurementDescription.IsSerialNumberInputCompulsory)
                return;

            if (txtSerialNumber.Text.Trim() == "")
            {
                errProvider.SetError(txtSerialNumber, Translation.err_serial_number_not_defined);
                e.Cancel = true;
            }
        } // ValidateSerialNumber(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validate user.
        /// </summary>
        /// <param name="e">CancelEventArgs.</param>
        private void ValidateUser(System.ComponentModel.CancelEventArgs e)
        {
            // The engineer is always compulsory, regardless of configuration. SelectedItem is null
            // when the list is empty or the typed text matches no item.
            if (cboUser.SelectedItem == null)
            {
                errProvider.SetError(cboUser, Translation.err_measurement_engineer_not_defined);
                e.Cancel = true;
            }

            if (e.Cancel == true)
            {
                // Only when the combo box itself has focus is the unmatched text treated as the
                // name of a new engineer. Validation triggered from elsewhere, such as
                // ValidateChildren from a text box, just flags the error.
                if (cboUser.Focused)
                {
                    // The text is split at the first space into at most two parts. "First Middle
                    // Last" gives first name "First" and last name "Middle Last"; "First" alone
                    // gives an empty last name.
                    string[] strNamePart = cboUser.Text.Split(new char[] { ' ' }, 2);
                    CUser objUser = new CUser();
                    objUser.FirstName = strNamePart[0];
                    objUser.LastName = (strNamePart.Length >= 2) ? strNamePart[1] : "";
                    // The prefilled user is handed to FUserNewEdit, so the user can confirm or
                    // correct the name before it is stored.
                    FUserNewEdit objFUserAddingEditing = new FUserNewEdit(objUser);
                    DialogResult objDialogResult = objFUserAddingEditing.ShowDialog(this);

                    objFUserAddingEditing.Close();
                    objFUserAddingEditing.Dispose();

                    // The combo box is refilled whatever the dialog result. FindString then
                    // selects the first item whose display text starts with the typed name,
                    // ignoring case. If nothing matches, it returns -1, which clears the
                    // selection.
                    InitializeUserCombo();
                    cboUser.SelectedIndex = cboUser.FindString(objUser.FirstNameLastName);
                    if (objDialogResult == DialogResult.OK)
                    {
                        // Only after a confirmed dialog is every control validated again, so the
                        // OK button reflects the newly created engineer.
                        cmdOK.Enabled = ValidateChildren();
                    }
                }
            }
        } // ValidateUser(System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Save description as template to xml file.
        /// </summary>
        /// <returns>True if measurement description template saved.</returns>
        private bool SaveAsTemplate()
        {
            // Holds the template's Save result. It is returned after the form has been re-enabled.
            bool blnAnswer;

            // The whole form is disabled while the template is built and saved, so no input
            // arrives halfway through.
            this.Enabled = false;

            // The template holds the descriptive fields and the A-labels with their values. The
            // engineer, serial number and dates are not part of it, so they are neither saved here
            // nor changed by LoadTemplate.
            CMeasurementDescriptionTemplate objMeasurementDescriptionTemplate = new CMeasurementDescriptionTemplate();

            objMeasurementDescriptionTemplate.Name = txtName.Text.Trim();
            objMeasurementDescriptionTemplate.Company = txtCompany.Text.Trim();
            objMeasurementDescriptionTemplate.Customer = txtCustomer.Text.Trim();
            objMeasurementDescriptionTemplate.OrderNumber = txtOrderNumber.Text.Trim();
            objMeasurementDescriptionTemplate.MachineType = txtMachineType.Text.Trim();
            objMeasurementDescriptionTemplate.Dimension = txtDimension.Text.Trim();
            objMeasurementDescriptionTemplate.Material = txtMaterial.Text.Trim();
            objMeasurementDescriptionTemplate.Condition = txtCondition.Text.Trim();
            objMeasurementDescriptionTemplate.CostCentre = txtCostCentre.Text.Trim();
            objMeasurementDescriptionTemplate.InstallationSite = txtInstallationSite.Text.Trim();
            objMeasurementDescriptionTemplate.CertificateNumber = txtCertificateNumber.Text.Trim();

            objMeasurementDescriptionTemplate.TemperatureTopBegin = txtTemperatureTopBegin.Text.Trim();
            objMeasurementDescriptionTemplate.TemperatureTopEnd = txtTemperatureTopEnd.Text.Trim();
            objMeasurementDescriptionTemplate.TemperatureBottomBegin = txtTemperatureBottomBegin.Text.Trim();
            objMeasurementDescriptionTemplate.TemperatureBottomEnd = txtTemperatureBottomEnd.Text.Trim();
            objMeasurementDescriptionTemplate.HumidityBegin = txtHumidityBegin.Text.Trim();
            objMeasurementDescriptionTemplate.HumidityEnd = txtHumidityEnd.Text.Trim();

            objMeasurementDescriptionTemplate.Description = txtDescription.Text.Trim();
            objMeasurementDescriptionTemplate.A1Label = lblA1.Text.Trim();
            objMeasurementDescriptionTemplate.A2Label = lblA2.Text.Trim();
            objMeasurementDescriptionTemplate.A3Label = lblA3.Text.Trim();
            objMeasurementDescriptionTemplate.A4Label = lblA4.Text.Trim();
            objMeasurementDescriptionTemplate.A5Label = lblA5.Text.Trim();
            objMeasurementDescriptionTemplate.A6Label = lblA6.Text.Trim();
            objMeasurementDescriptionTemplate.A7Label = lblA7.Text.Trim();
            objMeasurementDescriptionTemplate.A8Label = lblA8.Text.Trim();
            objMeasurementDescriptionTemplate.A9Label = lblA9.Text.Trim();

            objMeasurementDescriptionTemplate.A1 = txtA1.Text.Trim();
            objMeasurementDescriptionTemplate.A2 = txtA2.Text.Trim();
            objMeasurementDescriptionTemplate.A3 = txtA3.Text.Trim();
            objMeasurementDescriptionTemplate.A4 = txtA4.Text.Trim();
            objMeasurementDescriptionTemplate.A5 = txtA5.Text.Trim();
            objMeasurementDescriptionTemplate.A6 = txtA6.Text.Trim();
            objMeasurementDescriptionTemplate.A7 = txtA7.Text.Trim();
            objMeasurementDescriptionTemplate.A8 = txtA8.Text.Trim();
            objMeasurementDescriptionTemplate.A9 = txtA9.Text.Trim();

            // The result is returned to cmdSaveAsTemplate_Click, which shows the "saved" message
            // only when it is true.
            blnAnswer = objMeasurementDescriptionTemplate.Save();
            objMeasurementDescriptionTemplate.Dispose();

            this.Enabled = true;

            return blnAnswer;
        } // SaveAsTemplate()


        /// <summary>
        /// Load template.
        /// </summary>
        private void LoadTemplate()
        {
            // Show dialog and load template.
            FMeasurementDescriptionTemplates objFMeasurementDescriptionTemplates = new FMeasurementDescriptionTemplates();
            // The chosen template is read from the dialog before the dialog is disposed. It is
            // applied only if the dialog returned OK.
            DialogResult objDialogResult = objFMeasurementDescriptionTemplates.ShowDialog(this);
            CMeasurementDescriptionTemplate objMeasurementDescriptionTemplate = objFMeasurementDescriptionTemplates.MeasurementDescriptionTemplate;
            objFMeasurementDescriptionTemplates.Close();
            objFMeasurementDescriptionTemplates.Dispose();

            if (objDialogResult == DialogResult.OK)
            {
                // Each template value overwrites the matching control, including empty values.
                // Setting Text raises TextChanged on the wired boxes, which clears IsSaved and
                // re-runs validation.
                txtName.Text = objMeasurementDescriptionTemplate.Name;
                txtMachineType.Text = objMeasurementDescriptionTemplate.MachineType;
                txtDimension.Text = objMeasurementDescriptionTemplate.Dimension;
                txtMaterial.Text = objMeasurementDescriptionTemplate.Material;
                txtCondition.Text = objMeasurementDescriptionTemplate.Condition;
                txtCertificateNumber.Text = objMeasurementDescriptionTemplate.CertificateNumber;
                txtCostCentre.Text = objMeasurementDescriptionTemplate.CostCentre;
                txtInstallationSite.Text = objMeasurementDescriptionTemplate.InstallationSite;

                txtTemperatureTopBegin.Text = objMeasurementDescriptionTemplate.TemperatureTopBegin;
                txtTemperatureTopEnd.Text = objMeasurementDescriptionTemplate.TemperatureTopEnd;
                txtTemperatureBottomBegin.Text = objMeasurementDescriptionTemplate.TemperatureBottomBegin;
                txtTemperatureBottomEnd.Text = objMeasurementDescriptionTemplate.TemperatureBottomEnd;
                txtHumidityBegin.Text = objMeasurementDescriptionTemplate.HumidityBegin;
                txtHumidityEnd.Text = objMeasurementDescriptionTemplate.HumidityEnd;

                txtOrderNumber.Text = objMeasurementDescriptionTemplate.OrderNumber;
                txtCompany.Text = objMeasurementDescriptionTemplate.Company;
                txtCustomer.Text = objMeasurementDescriptionTemplate.Customer;
                txtDescription.Text = objMeasurementDescriptionTemplate.Description;
                // Template captions replace the current A-labels, so loading a template can rename
                // the free fields as well as fill them.
                lblA1.Text = objMeasurementDescriptionTemplate.A1Label;
                lblA2.Text = objMeasurementDescriptionTemplate.A2Label;
                lblA3.Text = objMeasurementDescriptionTemplate.A3Label;
                lblA4.Text = objMeasurementDescriptionTemplate.A4Label;
                lblA5.Text = objMeasurementDescriptionTemplate.A5Label;
                lblA6.Text = objMeasurementDescriptionTemplate.A6Label;
                lblA7.Text = objMeasurementDescriptionTemplate.A7Label;
                lblA8.Text = objMeasurementDescriptionTemplate.A8Label;
                lblA9.Text = objMeasurementDescriptionTemplate.A9Label;

                txtA1.Text = objMeasurementDescriptionTemplate.A1;
                txtA2.Text = objMeasurementDescriptionTemplate.A2;
                txtA3.Text = objMeasurementDescriptionTemplate.A3;
                txtA4.Text = objMeasurementDescriptionTemplate.A4;
                txtA5.Text = objMeasurementDescriptionTemplate.A5;
                txtA6.Text = objMeasurementDescriptionTemplate.A6;
                txtA7.Text = objMeasurementDescriptionTemplate.A7;
                txtA8.Text = objMeasurementDescriptionTemplate.A8;
                txtA9.Text = objMeasurementDescriptionTemplate.A9;
            }
        } // LoadTemplate()


        /// <summary>
        /// Load event handler for FMeasurementDescription.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void FMeasurementDescription_Load(object sender, EventArgs e)
        {
            // Validates every child as soon as the form loads. Empty compulsory fields show their
            // error icons before the user touches anything; the boolean result is not used here.
            ValidateChildren();
        } // FMeasurementDescription_Load(object sender, EventArgs e)


        /// <summary>
        /// Validating event handler for FMeasurementDescription.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void FMeasurementDescription_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        } // FMeasurementDescription_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validated event handler for FMeasurementDescription.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void FMeasurementDescription_Validated(object sender, System.EventArgs e)
        {
            // Re-enables OK whenever the form's own Validated event fires. The textBox_TextChanged
            // and cboUser handlers can disable OK again.
            cmdOK.Enabled = true;
        } // FMeasurementDescription_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// Click event handler for cmdOK.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // The form uses AutoValidate.EnableAllowFocusChange, so focus may leave a failing
            // field. This call is the gate that re-checks every field, including ones never
            // visited, before anything is saved.
            if (ValidateChildren() == false)
            {
                return;
            }

            // Writes the values back and saves first. DialogResult is set only if that completes,
            // so the caller's ShowDialog returns OK only after the measurement was saved.
            SetMeasurementDescription();
            DialogResult = DialogResult.OK;
            Close();
        } // cmdOK_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Click event handler for cmdCancel.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // The designer sets CausesValidation to false on cmdCancel. Clicking it therefore does
            // not run the focused field's Validating handler, and the dialog can close even with
            // invalid input.
            DialogResult = DialogResult.Cancel;
            Close();
        } // cmdCancel_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Click event handler for cmdAddCustomer.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdAddCustomer_Click(object sender, System.EventArgs e)
        {
            // After the user dialog, Validate checks the active control and its result drives the
            // OK button. ValidateChildren then refreshes the error icons of all fields.
            AddUser();
            cmdOK.Enabled = Validate();
            ValidateChildren();
        } // cmdAddCustomer_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Click event handler for cmdEditCustomer.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdEditCustomer_Click(object sender, System.EventArgs e)
        {
            // After editing, only the active control is validated to set the OK button.
            EditUser();
            cmdOK.Enabled = Validate();
        } // cmdEditCustomer_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Click event handler for cmdDeleteCustomer.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdDeleteCustomer_Click(object sender, System.EventArgs e)
        {
            // After a deletion or a refused deletion, the active control is validated again to set
            // the OK button.
            DeleteUser();
            cmdOK.Enabled = Validate();
        } // cmdDeleteCustomer_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Click event handler for cmdSaveAsTemplate.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdSaveAsTemplate_Click(object sender, EventArgs e)
        {
            // The template buttons have CausesValidation false, so a template can be saved while
            // compulsory fields are still empty.
            if (SaveAsTemplate() == true)
            {
                MessageBox.Show(this, Translation.txt_saved, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        } // cmdSaveAsTemplate_Click(object sender, EventArgs e)


        /// <summary>
        /// Click event handler for cmdLoadTemplate.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdLoadTemplate_Click(object sender, EventArgs e)
        {
            LoadTemplate();
        } // cmdLoadTemplate_Click(object sender, EventArgs e)


        /// <summary>
        /// SelecetIndexChanged event handler for cboUser.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cboUser_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Fires on user selection and on every rebinding in InitializeUserCombo. In both cases
            // the measurement is marked unsaved and OK follows the active control's validation.
            objMeasurement.IsSaved = false;

            cmdOK.Enabled = Validate();
        } // cboUser_SelectedIndexChanged(object sender, System.EventArgs e)


        /// <summary>
        /// Validating event handler for cboUser.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void cboUser_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateUser(e);
        } // cboUser_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// SelecetValueChanged event handler for cboUser.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cboUser_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Selection events raised while the form is being built, before its handle exists, are
            // ignored. The edit and delete buttons keep their designer state until the first event
            // after the handle is created.
            if (this.IsHandleCreated == false)
                return;

            // The chained assignment enables or disables both edit and delete together, depending
            // on whether a user is selected.
            cmdEditCustomer.Enabled = cmdDeleteCustomer.Enabled = (cboUser.SelectedValue != null);
        } // cboUser_SelectedValueChanged(object sender, System.EventArgs e)


        /// <summary>
        /// Validating event handler for txtName.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void txtName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateName(e);
        } // txtName_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validating event handler for txtCompany.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void txtCompany_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateCompany(e);
        } // txtCompany_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validating event handler for txtCustomer.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void txtCustomer_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateCustomer(e);
        } // txtCustomer_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validating event handler for txtOrderNumber.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void txtOrderNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateOrderNumber(e);
        } // txtOrderNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validating event handler for txtMachineType.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void txtMachineType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateMachineType(e);
        } // txtMachineType_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// Validating event handler for txtSerialNumber.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">CancelEventArgs.</param>
        private void txtSerialNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateSerialNumber(e);
        } // txtSerialNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)


        /// <summary>
        /// TextChanged event handler for this textboxes.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void textBox_TextChanged(object sender, System.EventArgs e)
        {
            // Text set in InitializeForm during construction arrives here before the handle exists
            // and is ignored, so loading data neither clears IsSaved nor runs validation.
            if (this.IsHandleCreated == false)
                return;

            // The designer wires this handler only to company, customer, machine type,
            // description, order number and serial number. Edits in the other boxes leave IsSaved
            // unchanged.
            objMeasurement.IsSaved = false;
            // Every child is validated on each keystroke in these boxes. OK is enabled only while
            // all compulsory fields pass.
            cmdOK.Enabled = ValidateChildren();
        } // textBox_TextChanged(object sender, System.EventArgs e)
 
        
        /// <summary>
        /// Remove error icon.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtCompany_Validated(object sender, System.EventArgs e)
        {
            // The Validated event follows a Validating event that was not cancelled, so the icon
            // disappears as soon as the company is valid again.
            errProvider.SetError(txtCompany, "");
        } // txtCompany_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// Remove error icon.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtCustomer_Validated(object sender, System.EventArgs e)
        {
            // Clears the customer icon once ValidateCustomer has passed.
            errProvider.SetError(txtCustomer, "");
        } // txtCustomer_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// Remove error icon.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtOrderNumber_Validated(object sender, System.EventArgs e)
        {
            // Clears the order number icon once ValidateOrderNumber has passed.
            errProvider.SetError(txtOrderNumber, "");
        } // txtOrderNumber_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// Remove error icon.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtMachineType_Validated(object sender, System.EventArgs e)
        {
            // Clears the machine type icon once ValidateMachineType has passed.
            errProvider.SetError(txtMachineType, "");
        } // txtMachineType_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// Remove error icon.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtSerialNumber_Validated(object sender, System.EventArgs e)
        {
            // Clears the serial number icon once ValidateSerialNumber has passed.
            errProvider.SetError(txtSerialNumber, "");
        } // txtSerialNumber_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// Remove error icon.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cboUser_Validated(object sender, System.EventArgs e)
        {
            // Clears the engineer icon once ValidateUser has passed.
            errProvider.SetError(cboUser, "");
        } // cboUser_Validated(object sender, System.EventArgs e)


        /// <summary>
        /// KeyDown event handler for cboUser.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void cboUser_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter validates the combo box, which may open the new-user dialog in ValidateUser,
            // and then moves to the serial number. This skips the drop-down selection step.
            if (e.KeyCode == Keys.Return)
            {
                this.Validate();
                txtSerialNumber.Focus();
            }
            else
            {
                // Once text has been typed, the drop-down list is closed on each further key.
                if (cboUser.Text.Length > 0)
                {
                    // If text is filled out, dropdown list for combobox cboUser isn't needed.
                    cboUser.DroppedDown = false;
                }
            }
        } // cboUser_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtName.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus along a fixed chain that differs from the designer's TabIndex
            // order. The chain runs from name through machine type, dimension, material,
            // condition, cost centre, certificate number, order number, the four temperatures, the
            // two humidities, company, customer and installation site to the description, and
            // finally to OK.
            if (e.KeyCode == Keys.Return)
            {
                txtMachineType.Focus();
            }
        } // txtName_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtSerialNumber.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtSerialNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // From the serial number, Enter jumps straight to OK rather than into the chain
                // that starts at the name.
                cmdOK.Focus();
            }
        }// txtSerialNumber_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtMachineType.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtMachineType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtDimension.Focus();
            }
        } // txtMachineType_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtDimension.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtDimension_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtMaterial.Focus();
            }
        } // txtDimension_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtMaterial.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtMaterial_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtCondition.Focus();
            }
        } // txtMaterial_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtCondition.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtCondition_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtCostCentre.Focus();
            }
        } // txtCondition_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtCostCentre.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtCostCentre_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtCertificateNumber.Focus();
            }
        } // txtCostCentre_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtCertificateNumber.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtCertificateNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtOrderNumber.Focus();
            }
        } // txtCertificateNumber_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtOrderNumber.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtOrderNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtTemperatureTopBegin.Focus();
            }
        } // txtOrderNumber_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// Part of the Enter chain: the top begin temperature moves on to the top end temperature.
        /// </summary>
        private void txtTemperatureTopBegin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtTemperatureTopEnd.Focus();
            }
        } // txtTemperatureTopBegin_KeyDown(object sender, KeyEventArgs e)

        /// <summary>
        /// Part of the Enter chain: the top end temperature moves on to the bottom begin
        /// temperature.
        /// </summary>
        private void txtTemperatureTopEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtTemperatureBottomBegin.Focus();
            }
        } // txtTemperatureTopEnd_KeyDown(object sender, KeyEventArgs e)
        /// <summary>
        /// Part of the Enter chain: the bottom begin temperature moves on to the bottom end
        /// temperature.
        /// </summary>
        private void txtTemperatureBottomBegin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtTemperatureBottomEnd.Focus();
            }
        } // txtTemperatureBottomBegin_KeyDown(object sender, KeyEventArgs e)
        /// <summary>
        /// Part of the Enter chain: the last temperature moves on to the humidity at the start.
        /// </summary>
        private void txtTemperatureBottomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtHumidityBegin.Focus();
            }
        } // txtTemperatureBottomEnd_KeyDown(object sender, KeyEventArgs e)
        /// <summary>
        /// Part of the Enter chain: the begin humidity moves on to the end humidity.
        /// </summary>
        private void txtHumidityBegin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtHumidityEnd.Focus();
            }
        } // txtHumidityBegin_KeyDown(object sender, KeyEventArgs e)
        /// <summary>
        /// Part of the Enter chain: the end humidity moves on to the company, which starts the
        /// multiline boxes on the right.
        /// </summary>
        private void txtHumidityEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtCompany.Focus();
            }
        } // txtHumidityEnd_KeyDown(object sender, KeyEventArgs e)

        /// <summary>
        /// KeyDown event handler for txtCompany.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtCompany_KeyDown(object sender, KeyEventArgs e)
        {
            // The company box is multiline. With Shift held the key is left to the text box, so
            // only a plain Enter moves focus.
            if (e.Shift)
            {
                return;
            }
            
            if (e.KeyCode == Keys.Return)
            {
                txtCustomer.Focus();
            }
        } // txtCompany_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtCustomer.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtCustomer_KeyDown(object sender, KeyEventArgs e)
        {
            // Same Shift rule as the company box: Shift+Enter stays in the customer box, and a
            // plain Enter moves to the installation site.
            if (e.Shift)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                txtInstallationSite.Focus();
            }
        } // txtCustomer_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtInstallationSite.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtInstallationSite_KeyDown(object sender, KeyEventArgs e)
        {
            // The installation site box is multiline too, but it has no Shift check, so every
            // Enter moves focus to the description.
            if (e.KeyCode == Keys.Return)
            {
                txtDescription.Focus();
            }
        } // txtInstallationSite_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for txtDescription.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void txtDescription_KeyDown(object sender, KeyEventArgs e)
        {
            // With Shift held the key stays in the description. A plain Enter ends the chain on
            // the OK button.
            if (e.Shift)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                cmdOK.Focus();
            }
        } // txtDescription_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// KeyDown event handler for cmdOK.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void cmdOK_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Calls the click handler directly, so Enter on OK runs the same validation, save
                // and close as a mouse click.
                cmdOK_Click(cmdOK, new System.EventArgs());
            }
        } // cmdOK_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// Change text of an A-Label.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void lblA_DoubleClick(object sender, EventArgs e)
        {
            // The sender is the double-clicked A-label. The designer wires all nine labels to this
            // handler.
            Label objLbl = (Label)sender;

            // txtEdit and the A-labels are all direct children of the form and share its
            // coordinate space. Copying the label's location and size therefore places the editor
            // exactly over the caption.
            txtEdit.Location = objLbl.Location;
            txtEdit.Width = objLbl.Width;
            txtEdit.Height = objLbl.Height;
            txtEdit.Text = objLbl.Text;
            txtEdit.Visible = true;
            // The label is stored in Tag so the KeyDown and Leave handlers know which caption to
            // update. txtEdit's MaxLength of 20 limits a new caption to 20 characters.
            txtEdit.Tag = objLbl;
            txtEdit.Focus();
        } // lblA_DoubleClick(object sender, EventArgs e)


        /// <summary>
        /// Assign the enterd value to the lable.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter copies the edited text into the label stored in Tag and hides the editor.
            if (e.KeyCode == Keys.Return)
            {
                ((Label)txtEdit.Tag).Text = txtEdit.Text;
                txtEdit.Visible = false;
            }

            // Escape hides the editor without the assignment made on Enter.
            if (e.KeyCode == Keys.Escape)
            {
                txtEdit.Visible = false;
            }
        } // txtEdit_KeyDown(object sender, KeyEventArgs e)


        /// <summary>
        /// Assign the enterd value to the lable.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void txtEdit_Leave(object sender, EventArgs e)
        {
            ((Label)txtEdit.Tag).Text = txtEdit.Text;
            // Leaving the editor, for example by clicking another control, also writes the text
            // into the label, so a rename is kept without pressing Enter.
            txtEdit.Visible = false;
        } // txtEdit_Leave(object sender, EventArgs e)


        /// <summary>
        /// Click event handler for cmdModifySerialNumber.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">EventArgs.</param>
        private void cmdModifySerialNumber_Click(object sender, EventArgs e)
        {
            // Undoes the lock that InitializeForm applies to the serial number of a completed
            // measurement.
            txtSerialNumber.Enabled = true;
        } // cmdModifySerialNumber_Click(object sender, EventArgs e)


        /// <summary>
        /// Cleaning up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // The container, and with it the ErrorProvider, is disposed only when called from
            // Dispose and not from a finalizer. The base class disposes the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        } // Dispose(bool disposing)


        /// <summary>
        /// Initialize the visual components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementDescription));
            this.lblCompany = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.txtMachineType = new System.Windows.Forms.TextBox();
            this.lblMachineType = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtOrderNumber = new System.Windows.Forms.TextBox();
            this.lblOrderNumber = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.picCompany = new System.Windows.Forms.PictureBox();
            this.picCustomer = new System.Windows.Forms.PictureBox();
            this.picOrder = new System.Windows.Forms.PictureBox();
            this.picMachineType = new System.Windows.Forms.PictureBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.picUser = new System.Windows.Forms.PictureBox();
            this.cboUser = new System.Windows.Forms.ComboBox();
            this.cmdAddCustomer = new System.Windows.Forms.Button();
            this.cmdDeleteCustomer = new System.Windows.Forms.Button();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtInstallationSite = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.txtDimension = new System.Windows.Forms.TextBox();
            this.txtCondition = new System.Windows.Forms.TextBox();
            this.txtMaterial = new System.Windows.Forms.TextBox();
            this.txtCostCentre = new System.Windows.Forms.TextBox();
            this.txtCertificateNumber = new System.Windows.Forms.TextBox();
            this.txtA1 = new System.Windows.Forms.TextBox();
            this.txtA2 = new System.Windows.Forms.TextBox();
            this.txtA3 = new System.Windows.Forms.TextBox();
            this.txtA6 = new System.Windows.Forms.TextBox();
            this.txtA5 = new System.Windows.Forms.TextBox();
            this.txtA4 = new System.Windows.Forms.TextBox();
            this.txtA9 = new System.Windows.Forms.TextBox();
            this.txtA8 = new System.Windows.Forms.TextBox();
            this.txtA7 = new System.Windows.Forms.TextBox();
            this.txtTemperatureTopBegin = new System.Windows.Forms.TextBox();
            this.txtTemperatureTopEnd = new System.Windows.Forms.TextBox();
            this.txtTemperatureBottomBegin = new System.Windows.Forms.TextBox();
            this.txtTemperatureBottomEnd = new System.Windows.Forms.TextBox();
            this.txtHumidityBegin = new System.Windows.Forms.TextBox();
            this.txtHumidityEnd = new System.Windows.Forms.TextBox();
            this.txtStartDate = new System.Windows.Forms.TextBox();
            this.txtEndDate = new System.Windows.Forms.TextBox();
            this.cmdEditCustomer = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.picName = new System.Windows.Forms.PictureBox();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.lblTemperatureBegin = new System.Windows.Forms.Label();
            this.lblTemperaturEnd = new System.Windows.Forms.Label();
            this.picSerialNumber = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.cmdSaveAsTemplate = new System.Windows.Forms.Button();
            this.cmdLoadTemplate = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picDimension = new System.Windows.Forms.PictureBox();
            this.lblDimension = new System.Windows.Forms.Label();
            this.picCertificateNumber = new System.Windows.Forms.PictureBox();
            this.lblCertificateNumber = new System.Windows.Forms.Label();
            this.picCondition = new System.Windows.Forms.PictureBox();
            this.lblCondition = new System.Windows.Forms.Label();
            this.picMaterial = new System.Windows.Forms.PictureBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.picHumidity = new System.Windows.Forms.PictureBox();
            this.lblHumidity = new System.Windows.Forms.Label();
            this.picCostCentre = new System.Windows.Forms.PictureBox();
            this.lblCostCentre = new System.Windows.Forms.Label();
            this.picInstallationSite = new System.Windows.Forms.PictureBox();
            this.lblInstallationSite = new System.Windows.Forms.Label();
            this.lblA1 = new System.Windows.Forms.Label();
            this.lblA2 = new System.Windows.Forms.Label();
            this.lblA3 = new System.Windows.Forms.Label();
            this.lblA6 = new System.Windows.Forms.Label();
            this.lblA5 = new System.Windows.Forms.Label();
            this.lblA4 = new System.Windows.Forms.Label();
            this.lblA9 = new System.Windows.Forms.Label();
            this.lblA8 = new System.Windows.Forms.Label();
            this.lblA7 = new System.Windows.Forms.Label();
            this.txtEdit = new System.Windows.Forms.TextBox();
            this.lblTemperatureTop = new System.Windows.Forms.Label();
            this.lblTemperatureBottom = new System.Windows.Forms.Label();
            this.picTemperatureTop = new System.Windows.Forms.PictureBox();
            this.picTemperatureBottom = new System.Windows.Forms.PictureBox();
            this.cmdModifySerialNumber = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCustomer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMachineType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSerialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDimension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCertificateNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHumidity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCostCentre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallationSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperatureTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperatureBottom)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCompany
            // 
            this.lblCompany.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCompany.Location = new System.Drawing.Point(452, 168);
            this.lblCompany.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(213, 20);
            this.lblCompany.TabIndex = 4;
            this.lblCompany.Text = "Company";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCompany
            // 
            this.errProvider.SetIconAlignment(this.txtCompany, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtCompany.Location = new System.Drawing.Point(444, 192);
            this.txtCompany.Margin = new System.Windows.Forms.Padding(4);
            this.txtCompany.MaxLength = 100;
            this.txtCompany.Multiline = true;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(267, 65);
            this.txtCompany.TabIndex = 17;
            this.txtCompany.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCompany_KeyDown);
            this.txtCompany.Validating += new System.ComponentModel.CancelEventHandler(this.txtCompany_Validating);
            this.txtCompany.Validated += new System.EventHandler(this.txtCompany_Validated);
            // 
            // txtCustomer
            // 
            this.errProvider.SetIconAlignment(this.txtCustomer, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtCustomer.Location = new System.Drawing.Point(444, 287);
            this.txtCustomer.Margin = new System.Windows.Forms.Padding(4);
            this.txtCustomer.MaxLength = 100;
            this.txtCustomer.Multiline = true;
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(267, 60);
            this.txtCustomer.TabIndex = 18;
            this.txtCustomer.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtCustomer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCustomer_KeyDown);
            this.txtCustomer.Validating += new System.ComponentModel.CancelEventHandler(this.txtCustomer_Validating);
            this.txtCustomer.Validated += new System.EventHandler(this.txtCustomer_Validated);
            // 
            // lblCustomer
            // 
            this.lblCustomer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCustomer.Location = new System.Drawing.Point(452, 264);
            this.lblCustomer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(213, 20);
            this.lblCustomer.TabIndex = 6;
            this.lblCustomer.Text = "Customer";
            this.lblCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMachineType
            // 
            this.errProvider.SetIconAlignment(this.txtMachineType, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtMachineType.Location = new System.Drawing.Point(208, 185);
            this.txtMachineType.Margin = new System.Windows.Forms.Padding(4);
            this.txtMachineType.MaxLength = 80;
            this.txtMachineType.Name = "txtMachineType";
            this.txtMachineType.Size = new System.Drawing.Size(210, 29);
            this.txtMachineType.TabIndex = 3;
            this.txtMachineType.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtMachineType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMachineType_KeyDown);
            this.txtMachineType.Validating += new System.ComponentModel.CancelEventHandler(this.txtMachineType_Validating);
            this.txtMachineType.Validated += new System.EventHandler(this.txtMachineType_Validated);
            // 
            // lblMachineType
            // 
            this.lblMachineType.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMachineType.Location = new System.Drawing.Point(30, 185);
            this.lblMachineType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMachineType.Name = "lblMachineType";
            this.lblMachineType.Size = new System.Drawing.Size(195, 20);
            this.lblMachineType.TabIndex = 10;
            this.lblMachineType.Text = "Machine type";
            this.lblMachineType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(4, 375);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(4);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(414, 60);
            this.txtDescription.TabIndex = 20;
            this.txtDescription.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDescription_KeyDown);
            // 
            // lblDescription
            // 
            this.lblDescription.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDescription.Location = new System.Drawing.Point(3, 351);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(148, 20);
            this.lblDescription.TabIndex = 14;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOrderNumber
            // 
            this.errProvider.SetIconAlignment(this.txtOrderNumber, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtOrderNumber.Location = new System.Drawing.Point(208, 323);
            this.txtOrderNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtOrderNumber.MaxLength = 20;
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.Size = new System.Drawing.Size(210, 29);
            this.txtOrderNumber.TabIndex = 10;
            this.txtOrderNumber.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtOrderNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOrderNumber_KeyDown);
            this.txtOrderNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtOrderNumber_Validating);
            this.txtOrderNumber.Validated += new System.EventHandler(this.txtOrderNumber_Validated);
            // 
            // lblOrderNumber
            // 
            this.lblOrderNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOrderNumber.Location = new System.Drawing.Point(30, 322);
            this.lblOrderNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOrderNumber.Name = "lblOrderNumber";
            this.lblOrderNumber.Size = new System.Drawing.Size(220, 20);
            this.lblOrderNumber.TabIndex = 8;
            this.lblOrderNumber.Text = "Order number";
            this.lblOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(543, 602);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(175, 42);
            this.cmdOK.TabIndex = 21;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            this.cmdOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdOK_KeyDown);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_dialog_cancel_24x24;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(364, 602);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(175, 42);
            this.cmdCancel.TabIndex = 22;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // picCompany
            // 
            this.picCompany.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_company;
            this.picCompany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCompany.Location = new System.Drawing.Point(427, 168);
            this.picCompany.Margin = new System.Windows.Forms.Padding(4);
            this.picCompany.Name = "picCompany";
            this.picCompany.Size = new System.Drawing.Size(20, 20);
            this.picCompany.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCompany.TabIndex = 14;
            this.picCompany.TabStop = false;
            // 
            // picCustomer
            // 
            this.picCustomer.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_customer;
            this.picCustomer.Location = new System.Drawing.Point(428, 264);
            this.picCustomer.Margin = new System.Windows.Forms.Padding(4);
            this.picCustomer.Name = "picCustomer";
            this.picCustomer.Size = new System.Drawing.Size(20, 20);
            this.picCustomer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCustomer.TabIndex = 15;
            this.picCustomer.TabStop = false;
            // 
            // picOrder
            // 
            this.picOrder.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_order_number;
            this.picOrder.Location = new System.Drawing.Point(4, 322);
            this.picOrder.Margin = new System.Windows.Forms.Padding(4);
            this.picOrder.Name = "picOrder";
            this.picOrder.Size = new System.Drawing.Size(21, 20);
            this.picOrder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picOrder.TabIndex = 16;
            this.picOrder.TabStop = false;
            // 
            // picMachineType
            // 
            this.picMachineType.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_machine_type;
            this.picMachineType.Location = new System.Drawing.Point(5, 185);
            this.picMachineType.Margin = new System.Windows.Forms.Padding(4);
            this.picMachineType.Name = "picMachineType";
            this.picMachineType.Size = new System.Drawing.Size(20, 20);
            this.picMachineType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMachineType.TabIndex = 17;
            this.picMachineType.TabStop = false;
            // 
            // lblUser
            // 
            this.lblUser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUser.Location = new System.Drawing.Point(30, 54);
            this.lblUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(223, 20);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "Measurement Technician";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picUser
            // 
            this.picUser.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_user;
            this.picUser.Location = new System.Drawing.Point(5, 53);
            this.picUser.Margin = new System.Windows.Forms.Padding(4);
            this.picUser.Name = "picUser";
            this.picUser.Size = new System.Drawing.Size(20, 20);
            this.picUser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picUser.TabIndex = 20;
            this.picUser.TabStop = false;
            // 
            // cboUser
            // 
            this.cboUser.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboUser.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboUser.FormattingEnabled = true;
            this.errProvider.SetIconAlignment(this.cboUser, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.cboUser.Location = new System.Drawing.Point(208, 53);
            this.cboUser.Margin = new System.Windows.Forms.Padding(4);
            this.cboUser.Name = "cboUser";
            this.cboUser.Size = new System.Drawing.Size(207, 32);
            this.cboUser.TabIndex = 0;
            this.cboUser.SelectedIndexChanged += new System.EventHandler(this.cboUser_SelectedIndexChanged);
            this.cboUser.SelectedValueChanged += new System.EventHandler(this.cboUser_SelectedValueChanged);
            this.cboUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboUser_KeyDown);
            this.cboUser.Validating += new System.ComponentModel.CancelEventHandler(this.cboUser_Validating);
            this.cboUser.Validated += new System.EventHandler(this.cboUser_Validated);
            // 
            // cmdAddCustomer
            // 
            this.cmdAddCustomer.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_plus_16x16;
            this.cmdAddCustomer.Location = new System.Drawing.Point(415, 51);
            this.cmdAddCustomer.Margin = new System.Windows.Forms.Padding(0);
            this.cmdAddCustomer.Name = "cmdAddCustomer";
            this.cmdAddCustomer.Size = new System.Drawing.Size(24, 24);
            this.cmdAddCustomer.TabIndex = 1;
            this.cmdAddCustomer.UseVisualStyleBackColor = true;
            this.cmdAddCustomer.Click += new System.EventHandler(this.cmdAddCustomer_Click);
            // 
            // cmdDeleteCustomer
            // 
            this.cmdDeleteCustomer.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_x_16x16;
            this.cmdDeleteCustomer.Location = new System.Drawing.Point(463, 51);
            this.cmdDeleteCustomer.Margin = new System.Windows.Forms.Padding(4);
            this.cmdDeleteCustomer.Name = "cmdDeleteCustomer";
            this.cmdDeleteCustomer.Size = new System.Drawing.Size(24, 24);
            this.cmdDeleteCustomer.TabIndex = 3;
            this.cmdDeleteCustomer.UseVisualStyleBackColor = true;
            this.cmdDeleteCustomer.Click += new System.EventHandler(this.cmdDeleteCustomer_Click);
            // 
            // errProvider
            // 
            this.errProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errProvider.ContainerControl = this;
            // 
            // txtInstallationSite
            // 
            this.errProvider.SetIconAlignment(this.txtInstallationSite, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtInstallationSite.Location = new System.Drawing.Point(444, 376);
            this.txtInstallationSite.Margin = new System.Windows.Forms.Padding(4);
            this.txtInstallationSite.MaxLength = 100;
            this.txtInstallationSite.Multiline = true;
            this.txtInstallationSite.Name = "txtInstallationSite";
            this.txtInstallationSite.Size = new System.Drawing.Size(268, 60);
            this.txtInstallationSite.TabIndex = 19;
            this.txtInstallationSite.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInstallationSite_KeyDown);
            // 
            // txtName
            // 
            this.errProvider.SetIconAlignment(this.txtName, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtName.Location = new System.Drawing.Point(208, 162);
            this.txtName.Margin = new System.Windows.Forms.Padding(4);
            this.txtName.MaxLength = 40;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(210, 29);
            this.txtName.TabIndex = 2;
            this.txtName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName_KeyDown);
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
            // 
            // txtSerialNumber
            // 
            this.errProvider.SetIconAlignment(this.txtSerialNumber, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtSerialNumber.Location = new System.Drawing.Point(208, 77);
            this.txtSerialNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtSerialNumber.MaxLength = 20;
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new System.Drawing.Size(210, 29);
            this.txtSerialNumber.TabIndex = 1;
            this.txtSerialNumber.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtSerialNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerialNumber_KeyDown);
            this.txtSerialNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtSerialNumber_Validating);
            this.txtSerialNumber.Validated += new System.EventHandler(this.txtSerialNumber_Validated);
            // 
            // txtDimension
            // 
            this.errProvider.SetIconAlignment(this.txtDimension, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtDimension.Location = new System.Drawing.Point(208, 208);
            this.txtDimension.Margin = new System.Windows.Forms.Padding(4);
            this.txtDimension.MaxLength = 20;
            this.txtDimension.Name = "txtDimension";
            this.txtDimension.Size = new System.Drawing.Size(210, 29);
            this.txtDimension.TabIndex = 4;
            this.txtDimension.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDimension_KeyDown);
            // 
            // txtCondition
            // 
            this.errProvider.SetIconAlignment(this.txtCondition, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtCondition.Location = new System.Drawing.Point(208, 254);
            this.txtCondition.Margin = new System.Windows.Forms.Padding(4);
            this.txtCondition.MaxLength = 20;
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Size = new System.Drawing.Size(210, 29);
            this.txtCondition.TabIndex = 6;
            this.txtCondition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCondition_KeyDown);
            // 
            // txtMaterial
            // 
            this.errProvider.SetIconAlignment(this.txtMaterial, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtMaterial.Location = new System.Drawing.Point(208, 231);
            this.txtMaterial.Margin = new System.Windows.Forms.Padding(4);
            this.txtMaterial.MaxLength = 20;
            this.txtMaterial.Name = "txtMaterial";
            this.txtMaterial.Size = new System.Drawing.Size(210, 29);
            this.txtMaterial.TabIndex = 5;
            this.txtMaterial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaterial_KeyDown);
            // 
            // txtCostCentre
            // 
            this.errProvider.SetIconAlignment(this.txtCostCentre, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtCostCentre.Location = new System.Drawing.Point(208, 277);
            this.txtCostCentre.Margin = new System.Windows.Forms.Padding(4);
            this.txtCostCentre.MaxLength = 20;
            this.txtCostCentre.Name = "txtCostCentre";
            this.txtCostCentre.Size = new System.Drawing.Size(210, 29);
            this.txtCostCentre.TabIndex = 7;
            this.txtCostCentre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCostCentre_KeyDown);
            // 
            // txtCertificateNumber
            // 
            this.errProvider.SetIconAlignment(this.txtCertificateNumber, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtCertificateNumber.Location = new System.Drawing.Point(208, 300);
            this.txtCertificateNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtCertificateNumber.MaxLength = 50;
            this.txtCertificateNumber.Name = "txtCertificateNumber";
            this.txtCertificateNumber.Size = new System.Drawing.Size(210, 29);
            this.txtCertificateNumber.TabIndex = 8;
            this.txtCertificateNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCertificateNumber_KeyDown);
            // 
            // txtA1
            // 
            this.errProvider.SetIconAlignment(this.txtA1, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA1.Location = new System.Drawing.Point(136, 452);
            this.txtA1.Margin = new System.Windows.Forms.Padding(4);
            this.txtA1.MaxLength = 30;
            this.txtA1.Name = "txtA1";
            this.txtA1.Size = new System.Drawing.Size(210, 29);
            this.txtA1.TabIndex = 23;
            // 
            // txtA2
            // 
            this.errProvider.SetIconAlignment(this.txtA2, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA2.Location = new System.Drawing.Point(136, 473);
            this.txtA2.Margin = new System.Windows.Forms.Padding(4);
            this.txtA2.MaxLength = 30;
            this.txtA2.Name = "txtA2";
            this.txtA2.Size = new System.Drawing.Size(210, 29);
            this.txtA2.TabIndex = 24;
            // 
            // txtA3
            // 
            this.errProvider.SetIconAlignment(this.txtA3, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA3.Location = new System.Drawing.Point(136, 494);
            this.txtA3.Margin = new System.Windows.Forms.Padding(4);
            this.txtA3.MaxLength = 30;
            this.txtA3.Name = "txtA3";
            this.txtA3.Size = new System.Drawing.Size(210, 29);
            this.txtA3.TabIndex = 25;
            // 
            // txtA6
            // 
            this.errProvider.SetIconAlignment(this.txtA6, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA6.Location = new System.Drawing.Point(444, 495);
            this.txtA6.Margin = new System.Windows.Forms.Padding(4);
            this.txtA6.MaxLength = 30;
            this.txtA6.Name = "txtA6";
            this.txtA6.Size = new System.Drawing.Size(270, 29);
            this.txtA6.TabIndex = 28;
            // 
            // txtA5
            // 
            this.errProvider.SetIconAlignment(this.txtA5, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA5.Location = new System.Drawing.Point(444, 474);
            this.txtA5.Margin = new System.Windows.Forms.Padding(4);
            this.txtA5.MaxLength = 30;
            this.txtA5.Name = "txtA5";
            this.txtA5.Size = new System.Drawing.Size(270, 29);
            this.txtA5.TabIndex = 27;
            // 
            // txtA4
            // 
            this.errProvider.SetIconAlignment(this.txtA4, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA4.Location = new System.Drawing.Point(444, 452);
            this.txtA4.Margin = new System.Windows.Forms.Padding(4);
            this.txtA4.MaxLength = 30;
            this.txtA4.Name = "txtA4";
            this.txtA4.Size = new System.Drawing.Size(270, 29);
            this.txtA4.TabIndex = 26;
            // 
            // txtA9
            // 
            this.errProvider.SetIconAlignment(this.txtA9, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA9.Location = new System.Drawing.Point(136, 569);
            this.txtA9.Margin = new System.Windows.Forms.Padding(4);
            this.txtA9.MaxLength = 50;
            this.txtA9.Multiline = true;
            this.txtA9.Name = "txtA9";
            this.txtA9.Size = new System.Drawing.Size(578, 20);
            this.txtA9.TabIndex = 31;
            // 
            // txtA8
            // 
            this.errProvider.SetIconAlignment(this.txtA8, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA8.Location = new System.Drawing.Point(136, 549);
            this.txtA8.Margin = new System.Windows.Forms.Padding(4);
            this.txtA8.MaxLength = 50;
            this.txtA8.Multiline = true;
            this.txtA8.Name = "txtA8";
            this.txtA8.Size = new System.Drawing.Size(578, 19);
            this.txtA8.TabIndex = 30;
            // 
            // txtA7
            // 
            this.errProvider.SetIconAlignment(this.txtA7, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtA7.Location = new System.Drawing.Point(136, 528);
            this.txtA7.Margin = new System.Windows.Forms.Padding(4);
            this.txtA7.MaxLength = 50;
            this.txtA7.Multiline = true;
            this.txtA7.Name = "txtA7";
            this.txtA7.Size = new System.Drawing.Size(578, 20);
            this.txtA7.TabIndex = 29;
            // 
            // txtTemperatureTopBegin
            // 
            this.errProvider.SetIconAlignment(this.txtTemperatureTopBegin, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtTemperatureTopBegin.Location = new System.Drawing.Point(571, 75);
            this.txtTemperatureTopBegin.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperatureTopBegin.MaxLength = 8;
            this.txtTemperatureTopBegin.Name = "txtTemperatureTopBegin";
            this.txtTemperatureTopBegin.Size = new System.Drawing.Size(52, 29);
            this.txtTemperatureTopBegin.TabIndex = 11;
            this.txtTemperatureTopBegin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTemperatureTopBegin_KeyDown);
            // 
            // txtTemperatureTopEnd
            // 
            this.errProvider.SetIconAlignment(this.txtTemperatureTopEnd, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtTemperatureTopEnd.Location = new System.Drawing.Point(663, 75);
            this.txtTemperatureTopEnd.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperatureTopEnd.MaxLength = 8;
            this.txtTemperatureTopEnd.Name = "txtTemperatureTopEnd";
            this.txtTemperatureTopEnd.Size = new System.Drawing.Size(52, 29);
            this.txtTemperatureTopEnd.TabIndex = 12;
            this.txtTemperatureTopEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTemperatureTopEnd_KeyDown);
            // 
            // txtTemperatureBottomBegin
            // 
            this.errProvider.SetIconAlignment(this.txtTemperatureBottomBegin, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtTemperatureBottomBegin.Location = new System.Drawing.Point(571, 101);
            this.txtTemperatureBottomBegin.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperatureBottomBegin.MaxLength = 8;
            this.txtTemperatureBottomBegin.Name = "txtTemperatureBottomBegin";
            this.txtTemperatureBottomBegin.Size = new System.Drawing.Size(52, 29);
            this.txtTemperatureBottomBegin.TabIndex = 13;
            this.txtTemperatureBottomBegin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTemperatureBottomBegin_KeyDown);
            // 
            // txtTemperatureBottomEnd
            // 
            this.errProvider.SetIconAlignment(this.txtTemperatureBottomEnd, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtTemperatureBottomEnd.Location = new System.Drawing.Point(663, 101);
            this.txtTemperatureBottomEnd.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperatureBottomEnd.MaxLength = 8;
            this.txtTemperatureBottomEnd.Name = "txtTemperatureBottomEnd";
            this.txtTemperatureBottomEnd.Size = new System.Drawing.Size(52, 29);
            this.txtTemperatureBottomEnd.TabIndex = 14;
            this.txtTemperatureBottomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTemperatureBottomEnd_KeyDown);
            // 
            // txtHumidityBegin
            // 
            this.errProvider.SetIconAlignment(this.txtHumidityBegin, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtHumidityBegin.Location = new System.Drawing.Point(571, 128);
            this.txtHumidityBegin.Margin = new System.Windows.Forms.Padding(4);
            this.txtHumidityBegin.MaxLength = 8;
            this.txtHumidityBegin.Name = "txtHumidityBegin";
            this.txtHumidityBegin.Size = new System.Drawing.Size(52, 29);
            this.txtHumidityBegin.TabIndex = 15;
            this.txtHumidityBegin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHumidityBegin_KeyDown);
            // 
            // txtHumidityEnd
            // 
            this.errProvider.SetIconAlignment(this.txtHumidityEnd, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtHumidityEnd.Location = new System.Drawing.Point(663, 128);
            this.txtHumidityEnd.Margin = new System.Windows.Forms.Padding(4);
            this.txtHumidityEnd.MaxLength = 8;
            this.txtHumidityEnd.Name = "txtHumidityEnd";
            this.txtHumidityEnd.Size = new System.Drawing.Size(52, 29);
            this.txtHumidityEnd.TabIndex = 16;
            this.txtHumidityEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHumidityEnd_KeyDown);
            // 
            // txtStartDate
            // 
            this.txtStartDate.Enabled = false;
            this.errProvider.SetIconAlignment(this.txtStartDate, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtStartDate.Location = new System.Drawing.Point(208, 99);
            this.txtStartDate.Margin = new System.Windows.Forms.Padding(4);
            this.txtStartDate.MaxLength = 40;
            this.txtStartDate.Name = "txtStartDate";
            this.txtStartDate.Size = new System.Drawing.Size(210, 29);
            this.txtStartDate.TabIndex = 89;
            // 
            // txtEndDate
            // 
            this.txtEndDate.Enabled = false;
            this.errProvider.SetIconAlignment(this.txtEndDate, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtEndDate.Location = new System.Drawing.Point(208, 121);
            this.txtEndDate.Margin = new System.Windows.Forms.Padding(4);
            this.txtEndDate.MaxLength = 40;
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Size = new System.Drawing.Size(210, 29);
            this.txtEndDate.TabIndex = 92;
            // 
            // cmdEditCustomer
            // 
            this.cmdEditCustomer.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_edit;
            this.cmdEditCustomer.Location = new System.Drawing.Point(439, 51);
            this.cmdEditCustomer.Margin = new System.Windows.Forms.Padding(0);
            this.cmdEditCustomer.Name = "cmdEditCustomer";
            this.cmdEditCustomer.Size = new System.Drawing.Size(24, 24);
            this.cmdEditCustomer.TabIndex = 2;
            this.cmdEditCustomer.UseVisualStyleBackColor = true;
            this.cmdEditCustomer.Click += new System.EventHandler(this.cmdEditCustomer_Click);
            // 
            // lblName
            // 
            this.lblName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName.Location = new System.Drawing.Point(30, 162);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(220, 20);
            this.lblName.TabIndex = 22;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picName
            // 
            this.picName.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_measurement_name;
            this.picName.Location = new System.Drawing.Point(6, 162);
            this.picName.Margin = new System.Windows.Forms.Padding(4);
            this.picName.Name = "picName";
            this.picName.Size = new System.Drawing.Size(20, 20);
            this.picName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picName.TabIndex = 24;
            this.picName.TabStop = false;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.Color.Transparent;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(6, 601);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(351, 42);
            this.picBranding.TabIndex = 25;
            this.picBranding.TabStop = false;
            // 
            // lblTemperatureBegin
            // 
            this.lblTemperatureBegin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTemperatureBegin.Location = new System.Drawing.Point(568, 53);
            this.lblTemperatureBegin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemperatureBegin.Name = "lblTemperatureBegin";
            this.lblTemperatureBegin.Size = new System.Drawing.Size(79, 20);
            this.lblTemperatureBegin.TabIndex = 27;
            this.lblTemperatureBegin.Text = "Begin";
            this.lblTemperatureBegin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTemperaturEnd
            // 
            this.lblTemperaturEnd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTemperaturEnd.Location = new System.Drawing.Point(660, 53);
            this.lblTemperaturEnd.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemperaturEnd.Name = "lblTemperaturEnd";
            this.lblTemperaturEnd.Size = new System.Drawing.Size(55, 20);
            this.lblTemperaturEnd.TabIndex = 30;
            this.lblTemperaturEnd.Text = "End";
            this.lblTemperaturEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picSerialNumber
            // 
            this.picSerialNumber.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_barcode;
            this.picSerialNumber.Location = new System.Drawing.Point(5, 77);
            this.picSerialNumber.Margin = new System.Windows.Forms.Padding(4);
            this.picSerialNumber.Name = "picSerialNumber";
            this.picSerialNumber.Size = new System.Drawing.Size(20, 20);
            this.picSerialNumber.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSerialNumber.TabIndex = 34;
            this.picSerialNumber.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_date_32;
            this.pictureBox1.Location = new System.Drawing.Point(6, 99);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 91;
            this.pictureBox1.TabStop = false;
            // 
            // lblStartDate
            // 
            this.lblStartDate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStartDate.Location = new System.Drawing.Point(30, 99);
            this.lblStartDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(220, 20);
            this.lblStartDate.TabIndex = 90;
            this.lblStartDate.Text = "Start Date";
            this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_date_32;
            this.pictureBox2.Location = new System.Drawing.Point(6, 121);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 94;
            this.pictureBox2.TabStop = false;
            // 
            // lblEndDate
            // 
            this.lblEndDate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEndDate.Location = new System.Drawing.Point(30, 121);
            this.lblEndDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(220, 20);
            this.lblEndDate.TabIndex = 93;
            this.lblEndDate.Text = "End Date";
            this.lblEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSerialNumber.Location = new System.Drawing.Point(30, 78);
            this.lblSerialNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(223, 20);
            this.lblSerialNumber.TabIndex = 33;
            this.lblSerialNumber.Text = "Serial Number";
            this.lblSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdSaveAsTemplate
            // 
            this.cmdSaveAsTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSaveAsTemplate.CausesValidation = false;
            this.cmdSaveAsTemplate.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_measurement_description_save_24;
            this.cmdSaveAsTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdSaveAsTemplate.Location = new System.Drawing.Point(352, 2);
            this.cmdSaveAsTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.cmdSaveAsTemplate.Name = "cmdSaveAsTemplate";
            this.cmdSaveAsTemplate.Size = new System.Drawing.Size(352, 42);
            this.cmdSaveAsTemplate.TabIndex = 35;
            this.cmdSaveAsTemplate.Text = "Save as template";
            this.cmdSaveAsTemplate.UseVisualStyleBackColor = true;
            this.cmdSaveAsTemplate.Click += new System.EventHandler(this.cmdSaveAsTemplate_Click);
            // 
            // cmdLoadTemplate
            // 
            this.cmdLoadTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdLoadTemplate.CausesValidation = false;
            this.cmdLoadTemplate.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_measurement_description_load_24;
            this.cmdLoadTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdLoadTemplate.Location = new System.Drawing.Point(1, 2);
            this.cmdLoadTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.cmdLoadTemplate.Name = "cmdLoadTemplate";
            this.cmdLoadTemplate.Size = new System.Drawing.Size(350, 42);
            this.cmdLoadTemplate.TabIndex = 36;
            this.cmdLoadTemplate.Text = "Load template";
            this.cmdLoadTemplate.UseVisualStyleBackColor = true;
            this.cmdLoadTemplate.Click += new System.EventHandler(this.cmdLoadTemplate_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cmdLoadTemplate);
            this.panel1.Controls.Add(this.cmdSaveAsTemplate);
            this.panel1.Location = new System.Drawing.Point(4, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(710, 49);
            this.panel1.TabIndex = 37;
            // 
            // picDimension
            // 
            this.picDimension.Location = new System.Drawing.Point(5, 208);
            this.picDimension.Margin = new System.Windows.Forms.Padding(4);
            this.picDimension.Name = "picDimension";
            this.picDimension.Size = new System.Drawing.Size(20, 20);
            this.picDimension.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDimension.TabIndex = 40;
            this.picDimension.TabStop = false;
            // 
            // lblDimension
            // 
            this.lblDimension.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDimension.Location = new System.Drawing.Point(30, 208);
            this.lblDimension.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDimension.Name = "lblDimension";
            this.lblDimension.Size = new System.Drawing.Size(223, 20);
            this.lblDimension.TabIndex = 39;
            this.lblDimension.Text = "Dimension";
            this.lblDimension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCertificateNumber
            // 
            this.picCertificateNumber.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_certificate_number_32;
            this.picCertificateNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCertificateNumber.Location = new System.Drawing.Point(4, 300);
            this.picCertificateNumber.Margin = new System.Windows.Forms.Padding(4);
            this.picCertificateNumber.Name = "picCertificateNumber";
            this.picCertificateNumber.Size = new System.Drawing.Size(21, 20);
            this.picCertificateNumber.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCertificateNumber.TabIndex = 43;
            this.picCertificateNumber.TabStop = false;
            // 
            // lblCertificateNumber
            // 
            this.lblCertificateNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCertificateNumber.Location = new System.Drawing.Point(29, 300);
            this.lblCertificateNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCertificateNumber.Name = "lblCertificateNumber";
            this.lblCertificateNumber.Size = new System.Drawing.Size(223, 20);
            this.lblCertificateNumber.TabIndex = 42;
            this.lblCertificateNumber.Text = "Certificate Number";
            this.lblCertificateNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCondition
            // 
            this.picCondition.Location = new System.Drawing.Point(5, 254);
            this.picCondition.Margin = new System.Windows.Forms.Padding(4);
            this.picCondition.Name = "picCondition";
            this.picCondition.Size = new System.Drawing.Size(20, 20);
            this.picCondition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCondition.TabIndex = 49;
            this.picCondition.TabStop = false;
            // 
            // lblCondition
            // 
            this.lblCondition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCondition.Location = new System.Drawing.Point(30, 254);
            this.lblCondition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(223, 20);
            this.lblCondition.TabIndex = 48;
            this.lblCondition.Text = "Condition";
            this.lblCondition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picMaterial
            // 
            this.picMaterial.Location = new System.Drawing.Point(5, 231);
            this.picMaterial.Margin = new System.Windows.Forms.Padding(4);
            this.picMaterial.Name = "picMaterial";
            this.picMaterial.Size = new System.Drawing.Size(20, 20);
            this.picMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMaterial.TabIndex = 52;
            this.picMaterial.TabStop = false;
            // 
            // lblMaterial
            // 
            this.lblMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaterial.Location = new System.Drawing.Point(30, 231);
            this.lblMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.Size = new System.Drawing.Size(223, 20);
            this.lblMaterial.TabIndex = 51;
            this.lblMaterial.Text = "Material";
            this.lblMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picHumidity
            // 
            this.picHumidity.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_temperature;
            this.picHumidity.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picHumidity.Location = new System.Drawing.Point(427, 130);
            this.picHumidity.Margin = new System.Windows.Forms.Padding(4);
            this.picHumidity.Name = "picHumidity";
            this.picHumidity.Size = new System.Drawing.Size(20, 20);
            this.picHumidity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHumidity.TabIndex = 55;
            this.picHumidity.TabStop = false;
            // 
            // lblHumidity
            // 
            this.lblHumidity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHumidity.Location = new System.Drawing.Point(452, 130);
            this.lblHumidity.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHumidity.Name = "lblHumidity";
            this.lblHumidity.Size = new System.Drawing.Size(150, 20);
            this.lblHumidity.TabIndex = 54;
            this.lblHumidity.Text = "Humidity";
            this.lblHumidity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCostCentre
            // 
            this.picCostCentre.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCostCentre.Location = new System.Drawing.Point(5, 278);
            this.picCostCentre.Margin = new System.Windows.Forms.Padding(4);
            this.picCostCentre.Name = "picCostCentre";
            this.picCostCentre.Size = new System.Drawing.Size(20, 20);
            this.picCostCentre.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCostCentre.TabIndex = 58;
            this.picCostCentre.TabStop = false;
            // 
            // lblCostCentre
            // 
            this.lblCostCentre.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCostCentre.Location = new System.Drawing.Point(30, 277);
            this.lblCostCentre.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCostCentre.Name = "lblCostCentre";
            this.lblCostCentre.Size = new System.Drawing.Size(223, 20);
            this.lblCostCentre.TabIndex = 57;
            this.lblCostCentre.Text = "Cost centre";
            this.lblCostCentre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picInstallationSite
            // 
            this.picInstallationSite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picInstallationSite.Location = new System.Drawing.Point(428, 353);
            this.picInstallationSite.Margin = new System.Windows.Forms.Padding(4);
            this.picInstallationSite.Name = "picInstallationSite";
            this.picInstallationSite.Size = new System.Drawing.Size(20, 20);
            this.picInstallationSite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picInstallationSite.TabIndex = 61;
            this.picInstallationSite.TabStop = false;
            // 
            // lblInstallationSite
            // 
            this.lblInstallationSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInstallationSite.Location = new System.Drawing.Point(452, 352);
            this.lblInstallationSite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallationSite.Name = "lblInstallationSite";
            this.lblInstallationSite.Size = new System.Drawing.Size(223, 20);
            this.lblInstallationSite.TabIndex = 7;
            this.lblInstallationSite.Text = "Installation site";
            this.lblInstallationSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblA1
            // 
            this.lblA1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA1.Location = new System.Drawing.Point(3, 452);
            this.lblA1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA1.Name = "lblA1";
            this.lblA1.Size = new System.Drawing.Size(125, 20);
            this.lblA1.TabIndex = 62;
            this.lblA1.Text = "A1";
            this.lblA1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA1.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA2
            // 
            this.lblA2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA2.Location = new System.Drawing.Point(3, 472);
            this.lblA2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA2.Name = "lblA2";
            this.lblA2.Size = new System.Drawing.Size(125, 20);
            this.lblA2.TabIndex = 63;
            this.lblA2.Text = "A2";
            this.lblA2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA2.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA3
            // 
            this.lblA3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA3.Location = new System.Drawing.Point(3, 493);
            this.lblA3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA3.Name = "lblA3";
            this.lblA3.Size = new System.Drawing.Size(125, 20);
            this.lblA3.TabIndex = 64;
            this.lblA3.Text = "A3";
            this.lblA3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA3.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA6
            // 
            this.lblA6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA6.Location = new System.Drawing.Point(362, 495);
            this.lblA6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA6.Name = "lblA6";
            this.lblA6.Size = new System.Drawing.Size(125, 20);
            this.lblA6.TabIndex = 70;
            this.lblA6.Text = "A6";
            this.lblA6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA6.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA5
            // 
            this.lblA5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA5.Location = new System.Drawing.Point(362, 474);
            this.lblA5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA5.Name = "lblA5";
            this.lblA5.Size = new System.Drawing.Size(125, 20);
            this.lblA5.TabIndex = 69;
            this.lblA5.Text = "A5";
            this.lblA5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA5.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA4
            // 
            this.lblA4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA4.Location = new System.Drawing.Point(362, 452);
            this.lblA4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA4.Name = "lblA4";
            this.lblA4.Size = new System.Drawing.Size(125, 20);
            this.lblA4.TabIndex = 68;
            this.lblA4.Text = "A4";
            this.lblA4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA4.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA9
            // 
            this.lblA9.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA9.Location = new System.Drawing.Point(3, 569);
            this.lblA9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA9.Name = "lblA9";
            this.lblA9.Size = new System.Drawing.Size(120, 20);
            this.lblA9.TabIndex = 76;
            this.lblA9.Text = "A9";
            this.lblA9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA9.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA8
            // 
            this.lblA8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA8.Location = new System.Drawing.Point(3, 549);
            this.lblA8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA8.Name = "lblA8";
            this.lblA8.Size = new System.Drawing.Size(120, 19);
            this.lblA8.TabIndex = 75;
            this.lblA8.Text = "A8";
            this.lblA8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA8.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // lblA7
            // 
            this.lblA7.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA7.Location = new System.Drawing.Point(3, 528);
            this.lblA7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA7.Name = "lblA7";
            this.lblA7.Size = new System.Drawing.Size(120, 20);
            this.lblA7.TabIndex = 74;
            this.lblA7.Text = "A7";
            this.lblA7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblA7.DoubleClick += new System.EventHandler(this.lblA_DoubleClick);
            // 
            // txtEdit
            // 
            this.txtEdit.Location = new System.Drawing.Point(417, 77);
            this.txtEdit.MaxLength = 20;
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.Size = new System.Drawing.Size(108, 29);
            this.txtEdit.TabIndex = 80;
            this.txtEdit.Visible = false;
            this.txtEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEdit_KeyDown);
            this.txtEdit.Leave += new System.EventHandler(this.txtEdit_Leave);
            // 
            // lblTemperatureTop
            // 
            this.lblTemperatureTop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTemperatureTop.Location = new System.Drawing.Point(450, 76);
            this.lblTemperatureTop.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemperatureTop.Name = "lblTemperatureTop";
            this.lblTemperatureTop.Size = new System.Drawing.Size(153, 20);
            this.lblTemperatureTop.TabIndex = 81;
            this.lblTemperatureTop.Text = "Temp Top";
            this.lblTemperatureTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTemperatureBottom
            // 
            this.lblTemperatureBottom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTemperatureBottom.Location = new System.Drawing.Point(450, 103);
            this.lblTemperatureBottom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemperatureBottom.Name = "lblTemperatureBottom";
            this.lblTemperatureBottom.Size = new System.Drawing.Size(153, 20);
            this.lblTemperatureBottom.TabIndex = 83;
            this.lblTemperatureBottom.Text = "Temp Bottom";
            this.lblTemperatureBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picTemperatureTop
            // 
            this.picTemperatureTop.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.img_temperature;
            this.picTemperatureTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picTemperatureTop.Location = new System.Drawing.Point(428, 78);
            this.picTemperatureTop.Margin = new System.Windows.Forms.Padding(4);
            this.picTemperatureTop.Name = "picTemperatureTop";
            this.picTemperatureTop.Size = new System.Drawing.Size(20, 20);
            this.picTemperatureTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTemperatureTop.TabIndex = 87;
            this.picTemperatureTop.TabStop = false;
            // 
            // picTemperatureBottom
            // 
            this.picTemperatureBottom.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.img_temperature;
            this.picTemperatureBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picTemperatureBottom.Location = new System.Drawing.Point(428, 103);
            this.picTemperatureBottom.Margin = new System.Windows.Forms.Padding(4);
            this.picTemperatureBottom.Name = "picTemperatureBottom";
            this.picTemperatureBottom.Size = new System.Drawing.Size(20, 20);
            this.picTemperatureBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTemperatureBottom.TabIndex = 88;
            this.picTemperatureBottom.TabStop = false;
            // 
            // cmdModifySerialNumber
            // 
            this.cmdModifySerialNumber.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_edit;
            this.cmdModifySerialNumber.Location = new System.Drawing.Point(417, 76);
            this.cmdModifySerialNumber.Margin = new System.Windows.Forms.Padding(0);
            this.cmdModifySerialNumber.Name = "cmdModifySerialNumber";
            this.cmdModifySerialNumber.Size = new System.Drawing.Size(24, 24);
            this.cmdModifySerialNumber.TabIndex = 95;
            this.cmdModifySerialNumber.UseVisualStyleBackColor = true;
            this.cmdModifySerialNumber.Click += new System.EventHandler(this.cmdModifySerialNumber_Click);
            // 
            // FMeasurementDescription
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(721, 646);
            this.ControlBox = false;
            this.Controls.Add(this.cmdModifySerialNumber);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.txtEndDate);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.txtStartDate);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.txtHumidityEnd);
            this.Controls.Add(this.picTemperatureBottom);
            this.Controls.Add(this.picTemperatureTop);
            this.Controls.Add(this.txtTemperatureBottomEnd);
            this.Controls.Add(this.txtTemperatureBottomBegin);
            this.Controls.Add(this.txtTemperatureTopEnd);
            this.Controls.Add(this.lblTemperatureBottom);
            this.Controls.Add(this.txtTemperatureTopBegin);
            this.Controls.Add(this.lblTemperatureTop);
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.txtA9);
            this.Controls.Add(this.txtA8);
            this.Controls.Add(this.txtA7);
            this.Controls.Add(this.lblA9);
            this.Controls.Add(this.lblA8);
            this.Controls.Add(this.lblA7);
            this.Controls.Add(this.txtA6);
            this.Controls.Add(this.txtA5);
            this.Controls.Add(this.txtA4);
            this.Controls.Add(this.lblA6);
            this.Controls.Add(this.lblA5);
            this.Controls.Add(this.lblA4);
            this.Controls.Add(this.txtA3);
            this.Controls.Add(this.txtA2);
            this.Controls.Add(this.txtA1);
            this.Controls.Add(this.lblA3);
            this.Controls.Add(this.lblA2);
            this.Controls.Add(this.lblA1);
            this.Controls.Add(this.picInstallationSite);
            this.Controls.Add(this.txtInstallationSite);
            this.Controls.Add(this.lblInstallationSite);
            this.Controls.Add(this.picCostCentre);
            this.Controls.Add(this.txtCostCentre);
            this.Controls.Add(this.lblCostCentre);
            this.Controls.Add(this.picHumidity);
            this.Controls.Add(this.txtHumidityBegin);
            this.Controls.Add(this.lblHumidity);
            this.Controls.Add(this.picMaterial);
            this.Controls.Add(this.txtMaterial);
            this.Controls.Add(this.lblMaterial);
            this.Controls.Add(this.picCondition);
            this.Controls.Add(this.txtCondition);
            this.Controls.Add(this.lblCondition);
            this.Controls.Add(this.picCertificateNumber);
            this.Controls.Add(this.txtCertificateNumber);
            this.Controls.Add(this.lblCertificateNumber);
            this.Controls.Add(this.picDimension);
            this.Controls.Add(this.txtDimension);
            this.Controls.Add(this.lblDimension);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.picSerialNumber);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.lblTemperaturEnd);
            this.Controls.Add(this.lblTemperatureBegin);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.picName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.cmdEditCustomer);
            this.Controls.Add(this.cmdDeleteCustomer);
            this.Controls.Add(this.cmdAddCustomer);
            this.Controls.Add(this.cboUser);
            this.Controls.Add(this.picUser);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.picMachineType);
            this.Controls.Add(this.picOrder);
            this.Controls.Add(this.picCustomer);
            this.Controls.Add(this.picCompany);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.lblOrderNumber);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtMachineType);
            this.Controls.Add(this.lblMachineType);
            this.Controls.Add(this.txtCustomer);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.lblCompany);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FMeasurementDescription";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ord";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FMeasurementDescription_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.FMeasurementDescription_Validating);
            this.Validated += new System.EventHandler(this.FMeasurementDescription_Validated);
            ((System.ComponentModel.ISupportInitialize)(this.picCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCustomer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMachineType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSerialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picDimension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCertificateNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHumidity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCostCentre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallationSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperatureTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperatureBottom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } // InitializeComponent()
    } // FMeasurementDescription
} // Calsaria.Mts.Measurement
