using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Calsaria.Mts.Controls;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Interaction logic for USelectUnitForCSVExport.xaml
	/// </summary>
	public partial class USelectUnitForCSVExport : Window
	{
		/// <summary>
		/// Set only by the cancel button; closing the window another way leaves this false, so
		/// callers must not treat false as proof that OK was pressed.
		/// </summary>
		private Boolean blnIsCancelled = false; // If cancel dialog was clicked
		public Boolean IsCancelled { get { return this.blnIsCancelled; } }
		private bool blnIsGlobalSetting = false; // If the selected unit represents the global settings

		private LengthUnit selectedLengthUnit; // The selected length unit
		public LengthUnit SelectedLengthUnit
		{
			get
			{
				return this.selectedLengthUnit;
			}
			set
			{
				this.selectedLengthUnit = value;
			}
		}
		private AngleUnit selectedMeasurementDirectionUnit; // The selected measurement direction unit
		public AngleUnit SelectedMeasurementDirectionUnit
		{
			get
			{
				return this.selectedMeasurementDirectionUnit;
			}
			set
			{
				this.selectedMeasurementDirectionUnit = value;
			}
		}
		private AngleUnit selectedAngleUnit; // The selected angle unit
		public AngleUnit SelectedAngleUnit
		{
			get
			{
				return this.selectedAngleUnit;
			}
			set
			{
				this.selectedAngleUnit = value;
			}
		}

		/// <summary>
		/// True selects the standard CSV units (length, measurement direction, angle); false
		/// selects the special CSV units, which have no measurement direction.
		/// </summary>
		private bool blnStandardCsvExport = true; // If the export is a standard csv or the special csv
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="blnStandardCsvExport"></param>
		/// <param name="blnIsGlobalSetting"></param>
		public USelectUnitForCSVExport(bool blnStandardCsvExport, bool blnIsGlobalSetting)
		{
			// InitializeComponent must run first because every named label and combo box used
			// below is created by it.
			this.InitializeComponent();
			this.WindowStyle = WindowStyle.None;
			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

			this.lblTitle.Content = Translation.txt_units_for_csv_export;
			this.lblLengthUnit.Content = Translation.txt_length_unit;
			this.lblMeasurementDirectionUnit.Content = Translation.txt_measurement_direction_unit;
			this.lblAngleUnit.Content = Translation.txt_angle_unit;
			this.txtCancel.Text = Translation.txt_cancel;

			this.blnStandardCsvExport = blnStandardCsvExport;
			this.blnIsGlobalSetting = blnIsGlobalSetting;

			// Load existing units from the configuration
			if (blnStandardCsvExport)
			{
				// The combo boxes are filled only for the global setting, so with it false they
				// stay empty and OK would cast a null SelectedItem.
				if (blnIsGlobalSetting)
				{
					this.selectedAngleUnit = Config.GeneralSettings.CsvAngleUnit;
					this.selectedMeasurementDirectionUnit = Config.GeneralSettings.CsvMeasurementDirectionUnit;
					this.selectedLengthUnit = Config.GeneralSettings.CsvLengthUnit;
					// The direction combo is filled only here, so it keeps no items for the
					// special export, where it is also hidden.
					this.AddMeasurementDirectionUnit(); // Only for standard csv export
				}
			}
			// Load the special csv unit from the configuration
			else
			{
				if (blnIsGlobalSetting)
				{
					this.selectedAngleUnit = Config.GeneralSettings.SpecialCsvAngleUnit;
					this.selectedLengthUnit = Config.GeneralSettings.SpecialCsvLengthUnit;
				}
				// Hidden keeps the row's space, so the dialog size stays the same in both modes.
				this.lblMeasurementDirectionUnit.Visibility = Visibility.Hidden;
				this.cboMeasurementDirectionUnit.Visibility = Visibility.Hidden;
			}

			// The fill methods read the selected units, so they must run after those fields are
			// loaded from the configuration above.
			if (blnIsGlobalSetting)
			{
				AddLengthUnit();
				AddAngleUnit();
			}
		}

		/// <summary>
		/// Add possible lenght units to combo box
		/// </summary>
		public void AddLengthUnit()
		{
			// The order of Add calls is the order shown in the drop-down.
			List<CComboDisplayValueItem> items = new List<CComboDisplayValueItem>();
			items.Add(new CComboDisplayValueItem(LengthUnit.Millimeter.GetPostfix(), LengthUnit.Millimeter));
			items.Add(new CComboDisplayValueItem(LengthUnit.Meter.GetPostfix(), LengthUnit.Meter));
			items.Add(new CComboDisplayValueItem(LengthUnit.Inch.GetPostfix(), LengthUnit.Inch));
			items.Add(new CComboDisplayValueItem(LengthUnit.Mil.GetPostfix(), LengthUnit.Mil));
			
			// The name must match the property that holds the display text, or the items show
			// their type name instead of the postfix.
			cboLengthUnit.DisplayMemberPath = "DisplayMember";
			cboLengthUnit.ItemsSource = items;

			// Select selected unit from config
			cboLengthUnit.Text = selectedLengthUnit.GetPostfix();
		}

		/// <summary>
		/// Add possible measurement direction units to combo box
		/// </summary>
		public void AddMeasurementDirectionUnit()
		{
			List<CComboDisplayValueItem> items = new List<CComboDisplayValueItem>();
			items.Add(new CComboDisplayValueItem(AngleUnit.Radian.GetPostfix(), AngleUnit.Radian));
			items.Add(new CComboDisplayValueItem(AngleUnit.Degree.GetPostfix(), AngleUnit.Degree));

			cboMeasurementDirectionUnit.DisplayMemberPath = "DisplayMember";
			cboMeasurementDirectionUnit.ItemsSource = items;

			// Select selected unit from config
			cboMeasurementDirectionUnit.Text = selectedMeasurementDirectionUnit.GetPostfix();
		}

		/// <summary>
		/// Add possible angle units to combo box
		/// </summary>
		public void AddAngleUnit()
		{
			List<CComboDisplayValueItem> items = new List<CComboDisplayValueItem>();
			items.Add(new CComboDisplayValueItem(AngleUnit.Radian.GetPostfix(), AngleUnit.Radian));
			items.Add(new CComboDisplayValueItem(AngleUnit.Millirad.GetPostfix(), AngleUnit.Millirad));
			items.Add(new CComboDisplayValueItem(AngleUnit.Microrad.GetPostfix(), AngleUnit.Microrad));
			items.Add(new CComboDisplayValueItem(AngleUnit.MillimeterPerMeter.GetPostfix(), AngleUnit.MillimeterPerMeter));
			items.Add(new CComboDisplayValueItem(AngleUnit.MicrometerPerMeter.GetPostfix(), AngleUnit.MicrometerPerMeter));
			items.Add(new CComboDisplayValueItem(AngleUnit.Second.GetPostfix(), AngleUnit.Second));
			items.Add(new CComboDisplayValueItem(AngleUnit.Degree.GetPostfix(), AngleUnit.Degree));
			items.Add(new CComboDisplayValueItem(AngleUnit.Minute.GetPostfix(), AngleUnit.Minute));
			items.Add(new CComboDisplayValueItem(AngleUnit.TheoreticalSubdivisions.GetPostfix(), AngleUnit.TheoreticalSubdivisions));
			items.Add(new CComboDisplayValueItem(AngleUnit.ScaleDivisions.GetPostfix(), AngleUnit.ScaleDivisions));			
			
			cboAngleUnit.DisplayMemberPath = "DisplayMember";
			cboAngleUnit.ItemsSource = items;

			// Select selected unit from config
			cboAngleUnit.Text = selectedAngleUnit.GetPostfix();
		}

		/// <summary>
		/// Event if OK button was clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnOK_Click(object sender, RoutedEventArgs e)
		{
			// Get selected values from combo box and save them in properties 
			this.selectedLengthUnit = (LengthUnit)((CComboDisplayValueItem)cboLengthUnit.SelectedItem).ValueMember;
			// The direction combo is read only for the standard export because it has no items
			// otherwise.
			if (blnStandardCsvExport)
				this.selectedMeasurementDirectionUnit = (AngleUnit)((CComboDisplayValueItem)cboMeasurementDirectionUnit.SelectedItem).ValueMember;
			this.selectedAngleUnit = (AngleUnit)((CComboDisplayValueItem)cboAngleUnit.SelectedItem).ValueMember;

			// Save selected values from combo box in config
			if (blnIsGlobalSetting)
			{
				// Standard and special exports keep separate keys in the configuration, so one
				// never overwrites the other.
				if (blnStandardCsvExport)
				{
					Config.GeneralSettings.CsvLengthUnit = this.selectedLengthUnit;
					Config.GeneralSettings.CsvMeasurementDirectionUnit = this.selectedMeasurementDirectionUnit;
					Config.GeneralSettings.CsvAngleUnit = this.selectedAngleUnit;
				}
				else
				{
					// Only for special csv transfer
					Config.GeneralSettings.SpecialCsvLengthUnit = this.selectedLengthUnit;
					Config.GeneralSettings.SpecialCsvAngleUnit = this.selectedAngleUnit;
				}
				// Config is saved only for the global setting; otherwise the choice lives only in
				// the properties of this dialog.
				Config.Save();
			}

			this.Close();
		}

		/// <summary>
		/// Event if cancel button was clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			// The flag is set before Close so that code running after ShowDialog returns sees it.
			this.blnIsCancelled = true;
			this.Close();
		}
	}
}
