using System;
using System.Collections.Generic;
using System.Reflection;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;

namespace Calsaria.Mts.App { 
    /// <summary>
    /// Interaction logic for UMenuLayout.xaml
    /// </summary>
    public partial class UMenuLayout : UserControl
    {
        /// <summary>Occurs when the Save Measurement Button was clicked.</summary>
        public event EventHandler SaveMeasurementButtonClicked;
        /// <summary>Occurs when the Save Measurement as Template Button was clicked.</summary>
        public event EventHandler SaveMeasurementAsTemplateButtonClicked;
        /// <summary>Occurs when the Add Figure Button was clicked.</summary>
        public event EventHandler AddFigureButtonClicked;
        /// <summary>Occurs when the Measurement Description Button was clicked.</summary>
        public event EventHandler MeasurementDescriptionButtonClicked;
        /// <summary>Occurs when the Measurement Proposal Button was clicked.</summary>
        public event EventHandler MeasurementProposalButtonClicked;
        /// <summary>Occurs when the Start Measurement Button was clicked.</summary>
        public event EventHandler StartMeasurementButtonClicked;
        /// <summary>Occurs when the Close Button was clicked.</summary>
        public event EventHandler CloseButtonClicked;
        /// <summary>Occurs when the Delete And Close Button was clicked.</summary>
        public event EventHandler DeleteAndCloseButtonClicked;

        /// <summary>Occurs when the Show Grid Lines Button was checked.</summary>
        public event EventHandler ShowGridLinesChecked;
        /// <summary>Occurs when the Show Grid Lines Button was unchecked.</summary>
        public event EventHandler ShowGridLinesUnchecked;
        /// <summary>Occurs when the Show Axis Labels Button was checked.</summary>
        public event EventHandler ShowAxisLabelsChecked;
        /// <summary>Occurs when the Show Axis Labels Button was unchecked.</summary>
        public event EventHandler ShowAxisLabelsUnchecked;

        /// <summary>Occurs when the Length Unit was changed.</summary>
        public event EventHandler LengthUnitChanged;
        /// <summary>Occurs when the Length Unit Format was changed.</summary>
        public event EventHandler LengthUnitFormatChanged;

        /// <summary>Occurs when the Layout Visibility has changed.</summary>
        public event LayoutVisibilityChangedHandler LayoutVisibilityChanged;

        /// <summary>Occurs when the merge Figure Button button was clicked.</summary>
        public event EventHandler MergeFiguresClicked;
        /// <summary>Occurs when the Add Link Measurement button was clicked.</summary>
        public event EventHandler AddLinkMeasurementClicked;
        /// <summary>Occurs when the Add Assessment Button was clicked.</summary>
        public event EventHandler AddAssessmentClicked;
        /// <summary>Occurs when the Help Button was clicked.</summary>
        public event EventHandler HelpButtonClicked;

        /// <summary>
        /// measurement to work with
        /// </summary>
        private CMeasurement objMeasurement=null;

        /// <summary>
        /// Gets or sets the current active measurement.
        /// </summary>
        public CMeasurement Measurement { get { return objMeasurement; } set { objMeasurement = value; } }

        /// <summary>
        /// constructor
        /// </summary>
        public UMenuLayout()
        {
            // Labels are set right after construction so text shows before Loaded; Initialize
            // translates again once it has run.
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void Initialize()
        {
            // Only millimetres and inches can be picked; each entry shows the unit's postfix and
            // carries the unit itself.
            List<CComboDisplayValueItem> lstLengthUnits = new List<CComboDisplayValueItem>();

            lstLengthUnits.Add(new CComboDisplayValueItem(LengthUnit.Millimeters.GetPostfix()    , LengthUnit.Millimeters));
            lstLengthUnits.Add(new CComboDisplayValueItem(LengthUnit.Inch.GetPostfix()   , LengthUnit.Inch));
      

            cboLengthUnit.DisplayMemberPath = "DisplayMember";
            cboLengthUnit.ItemsSource = lstLengthUnits;
            // Selection is made by matching Text against the display postfix, so the configured
            // unit only shows as selected if its postfix equals one of the two listed entries.
            cboLengthUnit.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit.GetPostfix();

            List<UnitFormatSettings> SelectableUnitFormats = Calsaria.Mts.Measurement.Config.GeneralSettings.SelectableLengthUnitFormats;

            cboLengthUnitFormat.DisplayMemberPath = "FormatString";
            cboLengthUnitFormat.ItemsSource = SelectableUnitFormats;
            // Chosen by FormatString text, so the configured format must have the same
            // FormatString as an entry in SelectableLengthUnitFormats.
            cboLengthUnitFormat.Text= Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnitFormat.FormatString;

            //init the layout constants
            cmdFigureLayout.Tag = enmLayoutVisibility.FigureLayout;
            cmdMeasurementLayout.Tag = enmLayoutVisibility.MeasurementLayout;
            cmdFigureAndMeasurementLayout.Tag = enmLayoutVisibility.BothLayouts;

            //init visual elements
            cmdShowGridLines.IsChecked = Calsaria.Mts.Measurement.Config.MeasurementLayout.ShowGridLines;
            cmdShowAxisLabels.IsChecked = Calsaria.Mts.Measurement.Config.MeasurementLayout.ShowAxisLabels;
            
            
            // Start stays disabled unless the licence has the feature for the first figure's
            // VersionKey, cast to enmFigureAndFunctionGroups. This reads
            // objMeasurement.FirstFigure, so Measurement must be set before the ribbon loads; if
            // it is null the exception ends Initialize here and the later steps never run.
            Program.lic.CheckLicence(null, false);
            cmdStartMeasurement.IsEnabled = Program.lic.IsFeatureSet( (enmFigureAndFunctionGroups)objMeasurement.FirstFigure.VersionKey);

            // Run after all other setup, so a style problem leaves the data and state already in
            // place.
            UpdateScreenResolutionSettings();

            Translate();
        }
       

        /// <summary>
        /// Translates this instance.
        /// </summary>
        private void Translate()
        {
            tabMeasurement.Header = Translation.txt_measurement;

            pnlButtons.Header = Translation.txt_commands;
            cmdSaveMeasurement.Label = Translation.txt_save_measurement_data;
            cmdSaveAsTemplate.Label = Translation.txt_save_as_template;
            cmdAddFigure.Label = Translation.txt_add_figure;
            cmdMeasurementDescription.Label = Translation.txt_measurement_description;
            cmdMeasurementProposal.Label = Translation.txt_grid_proposal;
            cmdStartMeasurement.Label = Translation.txt_start_measurement;
            cmdClose.Label = Translation.txt_cancel;
            cmdDeleteAndClose.Label = Translation.txt_close_and_delete;
            cmdHelp.Label = Translation.txt_help;

            cmdDeviceManagement.Label = Translation.txt_device_management;

            pnlUnits.Header = Translation.txt_units;
            lblLengthUnit.Content = Translation.txt_length_unit;
            lblLengthUnitFormat.Content = Translation.txt_length_unit_format;

            pnlView.Header = Translation.txt_view;
            cmdShowGridLines.Label = Translation.txt_show_grid_lines;
            cmdShowAxisLabels.Label = Translation.txt_show_axis_labels;

            cmdFigureLayout.Label = Translation.txt_show_figure_layout;
            cmdMeasurementLayout.Label = Translation.txt_show_measurement_layout;
            cmdFigureAndMeasurementLayout.Label = Translation.txt_show_figure_and_measurement_layout;

            cmdFigureLayout.Label = Translation.txt_show_figure_layout;

        }

        /// <summary>
        /// Updates the screen resolution settings.
        /// </summary>
        private void UpdateScreenResolutionSettings()
        {
            // Screen_unknown is handed in as the fallback value; any resolution that is neither
            // XGA nor one of the two WXGA sizes falls to the "standard" style.
            enmScreenResolutions enmScreenResolutions = enmScreenResolutionsExtension.GetResolution(enmScreenResolutions.Screen_unknown);

            switch (enmScreenResolutions)
            {
                case enmScreenResolutions.Screen_1024_768_XGA:
                    // The keys must match the Style resources declared in the XAML; an unknown key
                    // gives null, and casting null gives a null Style, so the ribbon falls back to
                    // its default look.
                    mnuMeasurementLayout.Style = (Style)this.Resources["XGA"];
                    break;
                case enmScreenResolutions.Screen_1280_800_WXGA:
                case enmScreenResolutions.Screen_1280_768_WXGA:
                    mnuMeasurementLayout.Style = (Style)this.Resources["WXGA"];
                    break;
                default:
                    mnuMeasurementLayout.Style = (Style)this.Resources["standard"];
                    break;
            }
        }

        #region events

        /// <summary>
        /// Handles the Loaded event of the Ribbon control.
        /// </summary>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from Initialize is swallowed, so a failure leaves the ribbon only
                // partly set up: unit lists, layout tags, toggle states, Start enablement or style
                // may be missing with no error shown.
                Initialize();
            }
            catch { }
        }

        /// <summary>
        /// Handles the Click event of the cmdSaveMeasurement control.
        /// </summary>
        private void cmdSaveMeasurement_Click(object sender, RoutedEventArgs e)
        {
            // The pattern below passes this control as sender and the routed event args on to
            // subscribers; a button with no subscriber does nothing.
            if (SaveMeasurementButtonClicked != null) SaveMeasurementButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the Click event of the cmdSaveAsTemplate control.
        /// </summary>
        private void cmdSaveAsTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (SaveMeasurementAsTemplateButtonClicked != null) SaveMeasurementAsTemplateButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the click event of the "cmdAddFigure" control
        /// </summary>
        private void cmdAddigure_Click(object sender, RoutedEventArgs e)
        {
            if (AddFigureButtonClicked != null) AddFigureButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the Click event of the cmdMeasurementDescription control.
        /// </summary>
        private void cmdMeasurementDescription_Click(object sender, RoutedEventArgs e)
        {
            if (MeasurementDescriptionButtonClicked != null) MeasurementDescriptionButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the Click event of the cmdMeasurementProposal control.
        /// </summary>
        private void cmdMeasurementProposal_Click(object sender, RoutedEventArgs e)
        {
            if (MeasurementProposalButtonClicked != null) MeasurementProposalButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the Click event of the cmdStartMeasurement control.
        /// </summary>
        private void cmdStartMeasurement_Click(object sender, RoutedEventArgs e)
        {
            if (StartMeasurementButtonClicked != null) StartMeasurementButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the Click event of the cmdClose control.
        /// </summary>
        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            if (CloseButtonClicked != null) CloseButtonClicked(this, e);
        }

        /// <summary>
        /// Handles the Checked event of the cmdShowGridLines control.
        /// </summary>
        private void cmdShowGridLines_Checked(object sender, RoutedEventArgs e)
        {
            if (ShowGridLinesChecked != null) ShowGridLinesChecked(this, e);
        }

        /// <summary>
        /// Handles the Unchecked event of the cmdShowGridLines control.
        /// </summary>
        private void cmdShowGridLines_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ShowGridLinesUnchecked != null) ShowGridLinesUnchecked(this, e);
        }

        /// <summary>
        /// Handles the Checked event of the cmdShowAxisLabels control.
        /// </summary>
        private void cmdShowAxisLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (ShowAxisLabelsChecked != null) ShowAxisLabelsChecked(this, e);
        }

        /// <summary>
        /// Handles the Unchecked event of the cmdShowAxisLabels control.
        /// </summary>
        private void cmdShowAxisLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ShowAxisLabelsUnchecked != null) ShowAxisLabelsUnchecked(this, e);
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cboLengthUnit control.
        /// </summary>
        private void cboLengthUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while Initialize fills the list and sets Text before the
            // control is loaded, and with no item selected; both cases are kept from raising
            // LengthUnitChanged. The format combo below has no such guard, so its handlers can run
            // during setup.
            if (!IsLoaded || cboLengthUnit.SelectedItem == null) return;

            if (LengthUnitChanged != null) LengthUnitChanged(this,e);
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cboLengthUnitFormat control.
        /// </summary>
        private void cboLengthUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LengthUnitFormatChanged != null) LengthUnitFormatChanged(this, e);
        }

        /// <summary>
        /// Handles the Click event of the cmdLayout control.
        /// </summary>
        private void cmdLayout_Click(object sender, RoutedEventArgs e)
        {
            // The menu button takes over the picked entry's image and label so it shows the active
            // layout.
            cmdSetLayoutVisibility.SmallImageSource = ((RibbonButton)sender).SmallImageSource;
            cmdSetLayoutVisibility.Label = ((RibbonButton)sender).Label;

            // The Tag is unboxed straight to enmLayoutVisibility, so every button wired to
            // cmdLayout_Click must get its Tag in Initialize first; a null or other Tag throws
            // here. The sender, not this control, is passed on to handlers.
            if (LayoutVisibilityChanged != null) LayoutVisibilityChanged(sender, (enmLayoutVisibility)((RibbonButton)sender).Tag);
        }

        /// <summary>
        /// Handles the Click event of the cmdMerge control.
        /// </summary>
        private void cmdMerge_Click(object sender, RoutedEventArgs e)
        {
            // These link actions raise their events with new EventArgs, not the routed args,
            // unlike the command buttons above.
            if (MergeFiguresClicked != null) MergeFiguresClicked(this, new EventArgs());
        }

        /// <summary>
        /// Handles the Click event of the cmdAddLinkMeasurement control.
        /// </summary>
        private void cmdAddLinkMeasurement_Click(object sender, RoutedEventArgs e)
        {
            if (AddLinkMeasurementClicked != null) AddLinkMeasurementClicked(this, new EventArgs());
        }

        /// <summary>
        /// Handles the Click event of the cmdAddAssessment control.
        /// </summary>
        private void cmdAddAssessment_Click(object sender, RoutedEventArgs e)
        {
            if (AddAssessmentClicked != null) AddAssessmentClicked(this, new EventArgs());
        }

        /// <summary>
        /// Handles the Click event of the cmdHelp control.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive before the control is loaded are dropped without raising
            // HelpButtonClicked.
            if (!IsLoaded) return;
            if (HelpButtonClicked != null) HelpButtonClicked(this, e);
        }

      /// <summary>
      /// Handles the Click event of the cmdDeviceManagement control.
      /// </summary>
            private void cmdDeviceManagement_Click(object sender, RoutedEventArgs e)
        {
            // Opened modally, so the ribbon is blocked until the device manager closes. It is
            // built with the shared FMenu.DeviceManager and the current language settings.
            UMeasurementDeviceManager deviceManagerWindow = new UMeasurementDeviceManager(FMenu.DeviceManager, Config.GeneralSettings.Language, Config.GeneralSettings.UseOperatingSystemLanguage);
            // The title shows the version of the running assembly, formatted by Version.ToString.
            deviceManagerWindow.Title = "calsariaSPEC V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            deviceManagerWindow.ShowDialog();
            deviceManagerWindow = null;
        }

        /// <summary>
        /// Handles the click event of the Delete and close button
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void cmdDeleteAndClose_OnClick(object sender, RoutedEventArgs e)
        {
            if (DeleteAndCloseButtonClicked != null) DeleteAndCloseButtonClicked(this, e);
        }

        #endregion
    }
}
