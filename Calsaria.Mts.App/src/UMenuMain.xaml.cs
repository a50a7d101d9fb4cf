/*
 * A WPF ribbon menu control with two jobs. Its command buttons mostly raise events that the
 * hosting window handles, and its configuration tab edits language, report font, scatter limit,
 * stable-value timeout, units, unit formats and the flatness standard. The constructor only sets
 * the translated texts. The control is filled from the configuration in Initialize, which runs
 * from the Loaded handler. Each setting change is written straight into the shared configuration
 * objects and saved at once, and the matching event is raised afterwards so listeners read the new
 * value. The unit and format handlers skip changes that come before the control is loaded or while
 * a combo has no selected item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;
using Xceed.Wpf.Toolkit;
using devices = Calsaria.Mts.Devices;

namespace Calsaria.Mts.App
{
    public partial class UMenuMain : System.Windows.Controls.UserControl
    {
        // Events --------------------------------------------------------------
        public event EventHandler NewMeasuerementButtonClicked;
        /// <summary>
        /// These events are raised with an empty EventArgs or the click's own args. A button whose
        /// event has no subscriber does nothing apart from what its handler does first.
        /// </summary>
        public event EventHandler NewMeasurementFromTemplateButtonClicked;
        public event EventHandler LoadMeasurementButtonClicked;
        public event EventHandler ExitApplicationButtonClicked;
        public event EventHandler HelpButtonClicked;
        public event EventHandler LicenceButtonClicked;
        public event EventHandler CurrentLanguageChanged;
        public event EventHandler ImportButtonClicked;
        public event EventHandler ExportButtonClicked;
        public event EventHandler ImportReportButtonClicked;
        public event EventHandler ExportReportButtonClicked;
        public event EventHandler BackupDatabaseClicked;

        /// <summary>
        /// The unit and format events are raised only after the new value has been stored and
        /// saved, so a handler reading the configuration sees the new choice.
        /// </summary>
        public event EventHandler LengthUnitChanged;
        public event EventHandler LengthUnitFormatChanged;
        public event EventHandler AngleUnitChanged;
        public event EventHandler AngleUnitFormatChanged;
        public event EventHandler AssessmentUnitChanged;
        public event EventHandler AssessmentUnitFormatChanged;
        public event EventHandler DeviceConfigButtonClicked;
        /// <summary>
        /// Holds the trace flag while the dialog opened by cmdMelviRia_Click is showing.
        /// MelviRia_TraceEnabledChanged updates it, and the last value is saved when the dialog
        /// closes.
        /// </summary>
        bool bIsTraceEnabled = false;

        /// <summary>
        /// Static, so every instance shares it. It is refreshed from this control's render target
        /// just before a measurement event is raised, and copied into UFigurePropertyGrid.
        /// </summary>
        public static double ScreenScalingFactor;

        // Constructors --------------------------------------------------------

        public UMenuMain()
		{
			// Only the texts are set here. Filling the combos and reading the configuration waits
			// for Loaded, because Initialize needs the named controls and image sources to be in
			// place.
			InitializeComponent();

            // Translate all content controls.
            Translate();
        }

        // Methods -------------------------------------------------------------
        public void Initialize()
        {
            // The current angle unit and format are read once here. They drive the scatter-limit
            // field's display format, step size and unit label below.
            AngleUnit CurrentAngleUnit = devices.Config.GeneralSettings.AngleUnit;
            UnitFormatSettings CurrentAngleUnitFormat = devices.Config.GeneralSettings.AngleUnitFormat;

            // When the OS-language option is on, the stored language is forced to "os" and saved.
            // SetCurrentLanguage then shows the OS icon.
            if (Config.GeneralSettings.UseOperatingSystemLanguage)
            {
                Config.GeneralSettings.Language = "os";
                Config.Save();
            }

            // This runs before the report-font list is cleared and refilled below, and the stored
            // report font is then selected at the end. The font that finally shows is the stored
            // one, not one picked inside SetCurrentLanguage.
            SetCurrentLanguage();

            // The format string gets one '0' per trailing digit. For example, 3 trailing digits
            // give "0.000" and an increment of 10^-3 = 0.001, while 0 trailing digits give "0."
            // and a step of 1.
            this.nudScatterLimit.FormatString = "0." + new string('0', CurrentAngleUnitFormat.TrailingDigits);
            this.nudScatterLimit.Increment = (CurrentAngleUnitFormat.TrailingDigits == 0) ? 1 : Math.Pow(10, CurrentAngleUnitFormat.TrailingDigits * -1);
            // The stored scatter limit is converted into the selected angle unit for display.
            // OnScatterLimitChanged converts it back with ConvertFrom before saving.
            this.nudScatterLimit.Value = CurrentAngleUnit.ConvertTo(devices.Config.Measuring.ScatterLimit);
            this.lblScatterLimitUnit.Content = CurrentAngleUnit.GetPostfix();
            // The timeout is stored as a TimeSpan but shown as whole seconds. The cast drops the
            // fraction, so 2.7 s shows as 2.
            this.nudAutodetectingValueTimeout.Value = (int)devices.Config.Measuring.AutodetectStableValueTimeOut.TotalSeconds;

            // Angle Unit
            List<CComboDisplayValueItem> lAngleUnit = new List<CComboDisplayValueItem>();
            // Each item pairs the unit's postfix text (the text shown) with the enum value.
            // OnAngleUnitChanged reads the enum back through ValueMember.
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.ndeg.GetPostfix(), AngleUnit.ndeg));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.arcsec.GetPostfix(), AngleUnit.arcsec));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.udeg.GetPostfix(), AngleUnit.udeg));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.degree.GetPostfix(), AngleUnit.degree));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.gon.GetPostfix(), AngleUnit.gon));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.mgon.GetPostfix(), AngleUnit.mgon));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.rad.GetPostfix(), AngleUnit.rad));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.mrad.GetPostfix(), AngleUnit.mrad));
            lAngleUnit.Add(new CComboDisplayValueItem(AngleUnit.urad.GetPostfix(), AngleUnit.urad));

            cboAngleUnit.DisplayMemberPath = "DisplayMember";
            cboAngleUnit.ItemsSource = lAngleUnit;
            // Setting Text selects the item whose DisplayMember matches the postfix of the stored
            // unit.
            cboAngleUnit.Text = devices.Config.GeneralSettings.AngleUnit.GetPostfix();

            // Angle Unit Format
            List<UnitFormatSettings> lAngleUnitFormat = devices.Config.GeneralSettings.SelectableAngleUnitFormats;
            // The selectable formats come from the configuration and are listed by their
            // FormatString. OnAngleUnitFormatChanged casts the selected item back to
            // UnitFormatSettings.
            cboAngleUnitFormat.DisplayMemberPath = "FormatString";
            cboAngleUnitFormat.ItemsSource = lAngleUnitFormat;
            cboAngleUnitFormat.Text = devices.Config.GeneralSettings.AngleUnitFormat.FormatString;

            // Length Unit
            List<CComboDisplayValueItem> lLengthUnit = new List<CComboDisplayValueItem>();
            // Only millimetres and micrometres are offered as the length unit. These settings live
            // in the Measurement configuration, not in the devices configuration used for angles.
            lLengthUnit.Add(new CComboDisplayValueItem(LengthUnit.mm.GetPostfix(), LengthUnit.mm));
            lLengthUnit.Add(new CComboDisplayValueItem(LengthUnit.um.GetPostfix(), LengthUnit.um));

            cboLengthUnit.DisplayMemberPath = "DisplayMember";
            cboLengthUnit.ItemsSource = lLengthUnit;
            cboLengthUnit.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit.GetPostfix();

            // Length Unit Format
            List<UnitFormatSettings> lLengthUnitFormat = Calsaria.Mts.Measurement.Config.GeneralSettings.SelectableLengthUnitFormats;
            cboLengthUnitFormat.DisplayMemberPath = "FormatString";
            cboLengthUnitFormat.ItemsSource = lLengthUnitFormat;
            cboLengthUnitFormat.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnitFormat.FormatString;

            // Assessment Unit
            List<CComboDisplayValueItem> lAssessmentUnit = new List<CComboDisplayValueItem>();
            // The assessment unit list offers inch and nanometres as well as the two length units
            // above.
            lAssessmentUnit.Add(new CComboDisplayValueItem(LengthUnit.inch.GetPostfix(), LengthUnit.inch));
            lAssessmentUnit.Add(new CComboDisplayValueItem(LengthUnit.mm.GetPostfix(), LengthUnit.mm));
            lAssessmentUnit.Add(new CComboDisplayValueItem(LengthUnit.um.GetPostfix(), LengthUnit.um));
            lAssessmentUnit.Add(new CComboDisplayValueItem(LengthUnit.nm.GetPostfix(), LengthUnit.nm));

            cboAssessmentUnit.DisplayMemberPath = "DisplayMember";
            cboAssessmentUnit.ItemsSource = lAssessmentUnit;
            cboAssessmentUnit.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmentUnit.GetPostfix();

            // Assessment Unit Format
            List<UnitFormatSettings> lAssessmentUnitFormat = Calsaria.Mts.Measurement.Config.GeneralSettings.SelectableAssessmenthUnitFormats;
            cboAssessmentUnitFormat.DisplayMemberPath = "FormatString";
            cboAssessmentUnitFormat.ItemsSource = lAssessmentUnitFormat;
            cboAssessmentUnitFormat.Text = Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmenthUnitFormat.FormatString;

            // Quality Norm
            lblQualityNormNone.Content = Translation.txt_none;
            // The same flatness-standard value is put on each panel, label and image.
            // StackPanel_MouseUp reads it back from the StackPanel that raised the event.
            stpQualityNormDE.Tag = lblQualityNormDE.Tag = imgQualityNormDE.Tag = enmFlatnessStandard.DIN876_1979;
            stpQualityNormGB.Tag = lblQualityNormGB.Tag = imgQualityNormGB.Tag = enmFlatnessStandard.GB_T22380_2008;
            stpQualityNormJP.Tag = lblQualityNormJP.Tag = imgQualityNormJP.Tag = enmFlatnessStandard.JISB7513_1992;
            stpQualityNormISO.Tag = lblQualityNormISO.Tag = imgQualityNormISO.Tag = enmFlatnessStandard.ISO_8512_1_1990;
            stpQualityNormASME.Tag = lblQualityNormASME.Tag = imgQualityNormASME.Tag = enmFlatnessStandard.ASME_B89_3_7_2013;
            stpQualityNormNone.Tag = lblQualityNormNone.Tag = imgQualityNormNone.Tag = enmFlatnessStandard.none;
            // Shows the stored standard on the ribbon button and saves it again.
            // OnQualityNormChanged returns early if the control is not loaded yet.
            OnQualityNormChanged(Calsaria.Mts.Measurement.Config.GeneralSettings.FlatnessStandard);

            //Load Reportfonts
            this.cboReportFont.Items.Clear();

            //load fonts from system 
            foreach (var font in System.Drawing.FontFamily.Families)
            {
                // Every font family installed on the system is listed by name. The report-font
                // handler works with these name strings.
                this.cboReportFont.Items.Add(font.Name);
            }

            //select current reportfont
            this.cboReportFont.SelectedIndex = this.cboReportFont.Items.IndexOf(Config.GeneralSettings.ReportFont);

            //Update screen resolution
            UpdateScreenResolutionSettings();
        }

        /// <summary>
        /// Picks the ribbon style resource for the screen resolution. 1024x768 uses "XGA", 1280x800
        /// and 1280x1024 share "WXGA", and any other result, including an unknown one, falls back
        /// to "standard".
        /// </summary>
        private void UpdateScreenResolutionSettings()
        {
            enmScreenResolutions enmCurrentResolution = enmScreenResolutionsExtension.GetResolution(enmScreenResolutions.Screen_unknown);

            switch (enmCurrentResolution)
            {
                case enmScreenResolutions.Screen_1024_768_XGA:
                    //Update the inherent ribbon size
                    this.mnuMenuMain.Style = (System.Windows.Style)(this.Resources["XGA"]);
                    break;

                case enmScreenResolutions.Screen_1280_800_WXGA:
                case enmScreenResolutions.Screen_1280_1024_SXGA:
                    //Update the inherent ribbon size
                    this.mnuMenuMain.Style = (System.Windows.Style)(this.Resources["WXGA"]);
                    break;

                default:
                    //Update the inherent ribbon size
                    this.mnuMenuMain.Style = (System.Windows.Style)(this.Resources["standard"]);

                    break;
            }
        }

        /// <summary>
        /// Turns the stored language code into the flag icon on the language button. It also stores
        /// whether the OS language is used and may pick a report font that suits the language. It
        /// is called from Initialize and after each language button click.
        /// </summary>
        private void SetCurrentLanguage()
        {
            string strLanguage = Config.GeneralSettings.Language;

            // A code with no case leaves the previous icon on the button. The rest of the method
            // still runs for it.
            switch (strLanguage)
            {
                //"os", "cs", "en", "de", "fr", "it", "ja", "nl", "pl", "ru", "tr", "zh-chs", "zh-cht"
                case "os":
                    // The codes match the Tag values of the language buttons that
                    // LanguageButtonClick copies into the configuration.
                    this.cmdLanguage.LargeImageSource = this.imgOS.Source;
                    break;

                case "cs":
                    this.cmdLanguage.LargeImageSource = this.imgCs.Source;
                    break;

                case "en":
                    this.cmdLanguage.LargeImageSource = this.imgEn.Source;
                    break;

                case "de":
                    this.cmdLanguage.LargeImageSource = this.imgDe.Source;
                    break;

                case "fr":
                    this.cmdLanguage.LargeImageSource = this.imgFr.Source;
                    break;

                case "it":
                    this.cmdLanguage.LargeImageSource = this.imgIt.Source;
                    break;

                case "ja":
                    this.cmdLanguage.LargeImageSource = this.imgJp.Source;
                    break;

                case "ko":
                    this.cmdLanguage.LargeImageSource = this.imgKo.Source;
                    break;

                case "nl":
                    this.cmdLanguage.LargeImageSource = this.imgNl.Source;
                    break;

                case "pl":
                    this.cmdLanguage.LargeImageSource = this.imgPl.Source;
                    break;

                case "ru":
                    this.cmdLanguage.LargeImageSource = this.imgRu.Source;
                    break;

                case "tr":
                    this.cmdLanguage.LargeImageSource = this.imgTr.Source;
                    break;

                case "zh-chs":   //Simplified Chinese
                    this.cmdLanguage.LargeImageSource = this.imgZhchs.Source;
                    break;

                case "zh-cht":   //Traditional Chinese
                    this.cmdLanguage.LargeImageSource = this.imgZhcht.Source;
                    break;

                case "es":   //Spanish
                    this.cmdLanguage.LargeImageSource = this.imgEs.Source;
                    break;

                case "th":   //Thai
                    this.cmdLanguage.LargeImageSource = this.imgTh.Source;
                    break;

                case "pt-BR":
                    this.cmdLanguage.LargeImageSource = this.imgBR.Source;
                    break;
            }

            // Closes the language drop-down after a choice so the new icon is visible at once.
            this.cmdLanguage.IsDropDownOpen = false;

            // The flag is derived from the code each time, so choosing any language other than
            // "os" turns the OS-language option off.
            if (strLanguage == "os")
                Config.GeneralSettings.UseOperatingSystemLanguage = true;
            else
                Config.GeneralSettings.UseOperatingSystemLanguage = false;

            Config.Save();

            if (Config.GeneralSettings.UseOperatingSystemLanguage)
            {
                // InstalledUICulture is the language the operating system was installed with, not
                // the current thread's UI culture. On a Japanese OS, Yu Gothic is chosen whatever
                // font the user set.
                if (System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "ja")
                {
                    // Changing SelectedIndex raises cboReportFont_SelectionChanged. If the font
                    // differs from the stored one, that handler rewrites the report fonts and
                    // marks the font as user-set.
                    this.cboReportFont.SelectedIndex = this.cboReportFont.Items.IndexOf("Yu Gothic");
                }
            }
            else if (strLanguage == "ja")
            {
                this.cboReportFont.SelectedIndex = this.cboReportFont.Items.IndexOf("Yu Gothic");
            }
            else if (!Config.GeneralSettings.IsFontSetByUser)
            {
                // Calibri is applied only when the user has not chosen a font. LanguageButtonClick
                // clears that mark first, so a language change resets a non-Japanese font to
                // Calibri.
                this.cboReportFont.SelectedIndex = this.cboReportFont.Items.IndexOf("Calibri");
            }
        }

        /// <summary>
        /// Sets every ribbon text from the Translation strings. The quality-norm button label and
        /// the "none" label are not set here; OnQualityNormChanged and Initialize set them.
        /// </summary>
        public void Translate()
        {
            tabMnuStart.Header = Translation.txt_start;
            this.cmdNewMeasurement.Label = Translation.txt_measurement_pattern_new;
            this.cmdNewMeasurementFromTemplate.Label = Translation.txt_measurement_pattern_load;
            this.cmdLoadMeasurement.Label = Translation.txt_load_measurement_data;
            this.cmdLicence.Label = Translation.txt_licence_information;
            this.cmdHelp.Label = Translation.txt_help;
            this.cmdCloseApplication.Label = Translation.txt_close_application;
            this.cmdDeviceManagement.Label = Translation.txt_device_management;

            tabMnuConfiguration.Header = Translation.txt_configuration;
            this.grpLanguage.Header = Translation.txt_language;
            this.grpFont.Header = Translation.txt_report_font;
            
            this.pnlMeasuring.Header = Translation.txt_measuring_parameters;
            this.lblScatterLimit.Content = Translation.txt_scatter_limit;
            this.lblAutodetectingValueTimeout.Content = Translation.txt_stable_value_timeout;
            this.cmdDeviceConfig.Label = Translation.txt_configuration_optical_measurement_devices;

            this.grpLengthUnit.Header = Translation.txt_length;
            this.grpAngleUnit.Header = Translation.txt_angle;
            this.grpAssessmentUnit.Header = Translation.txt_assessment;

            this.lblLengthUnit.Content = Translation.txt_length_unit;
            this.lblAngleUnit.Content = Translation.txt_angle_unit;
            this.lblAssessmentUnit.Content = Translation.txt_assessment_unit;

            // One translated "format" text is shared by the format labels of all three unit
            // groups.
            this.lblLengthUnitFormat.Content = this.lblAngleUnitFormat.Content = this.lblAssessmentUnitFormat.Content = Translation.txt_format;

            this.grpCSVExportUnit.Header = Translation.txt_units_for_csv_export;
            // The label joins the translated "processed" text, an opening bracket, the translated
            // "module" text and " 8)".
            this.cmdProcessedCSVExportUnit.Label = Translation.txt_processed + "(" + Translation.txt_module + " 8)";

            this.grpQualityNorms.Header = Translation.txt_flatness_standards;

            tabMnuImportExport.Header = Translation.txt_import_export;
            this.pnlImportExport.Header = Translation.txt_measurement;
            this.cmdImport.Label = Translation.txt_import;
            this.cmdExport.Label = Translation.txt_export;

            //import/export report
            this.pnlImportExportReport.Header = Translation.txt_report;
            this.cmdImportReport.Label = Translation.txt_import;
            this.cmdExportReport.Label = Translation.txt_export;

            //import/export templates
            this.pnlImportExportTemplates.Header = Translation.txt_import_export + " (" + Translation.txt_measurement_templates + ")";
            this.cmdImportTemplates.Label = Translation.txt_import;
            this.cmdExportTemplates.Label = Translation.txt_export;

            //import/export MeasurementDescriptionTemplate
            this.pnlImportExportMeasurementDescriptionTemplates.Header= Translation.txt_measurement_description;
            this.cmdImportMeasurementDescriptionTemplates.Label= Translation.txt_import;
            this.cmdExportMeasurementDescriptionTemplates.Label= Translation.txt_export;

            // The backup panel header is built from the backup and restore texts with a slash
            // between them.
            this.pnlBackup.Header = Translation.txt_backup + "/" + Translation.txt_restore;
            this.cmdBakup.Label = Translation.txt_backup;
            this.cmdRestore.Label = Translation.txt_restore;
        }

        /// <summary>
        /// Stores the scatter limit after converting it from the displayed angle unit, then saves.
        /// It runs for each value change of the field, including changes made in code.
        /// </summary>
        private void OnScatterLimitChanged()
        {
            // An emptied field is refilled with 3 arcsec expressed in the current unit; for arcsec
            // it shows 3. Assigning Value raises ValueChanged again, and that call stores the
            // value.
            if (this.nudScatterLimit.Value == null) this.nudScatterLimit.Value = devices.Config.GeneralSettings.AngleUnit.ConvertTo(AngleUnit.arcsec.ConvertFrom(3));

            AngleUnit enmUnit = devices.Config.GeneralSettings.AngleUnit;
            // ConvertFrom turns the displayed value back into the stored form, the reverse of the
            // ConvertTo used for display.
            devices.Config.Measuring.ScatterLimit = enmUnit.ConvertFrom((double)this.nudScatterLimit.Value);
            devices.Config.Save();
        }

        /// <summary>
        /// Stores the newly chosen angle unit, then shows the same scatter limit in that unit and
        /// raises AngleUnitChanged.
        /// </summary>
        private void OnAngleUnitChanged(SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded || this.cboAngleUnit.SelectedItem == null) return;

            AngleUnit enmAngleUnit = (AngleUnit)((Mts.Controls.CComboDisplayValueItem)this.cboAngleUnit.SelectedItem).ValueMember;
            Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnit = enmAngleUnit;
            Calsaria.Mts.Devices.Config.Save();
                        
            // Only the displayed number changes here. Assigning it raises the field's
            // ValueChanged, which converts back with the new unit and stores the same limit again.
            this.nudScatterLimit.Value = enmAngleUnit.ConvertTo(Calsaria.Mts.Devices.Config.Measuring.ScatterLimit);

            this.lblScatterLimitUnit.Content = enmAngleUnit.GetPostfix();

            if (AngleUnitChanged != null) AngleUnitChanged(this, e);
        }

        /// <summary>
        /// Stores the chosen angle format and gives the scatter-limit field its format string and
        /// step. The step is 1 for zero trailing digits, or 10^-n otherwise; for 2 digits that is
        /// 0.01.
        /// </summary>
        private void OnAngleUnitFormatChanged(SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded || this.cboAngleUnitFormat.SelectedItem == null) return;

            UnitFormatSettings settings = (UnitFormatSettings)this.cboAngleUnitFormat.SelectedItem;
            Calsaria.Mts.Devices.Config.GeneralSettings.AngleUnitFormat = settings;
            Calsaria.Mts.Devices.Config.Save();

            // Here the display format is the settings' own FormatString, whereas Initialize builds
            // "0." plus zeros from the trailing-digit count.
            this.nudScatterLimit.FormatString = settings.FormatString;
            this.nudScatterLimit.Increment = (settings.TrailingDigits == 0) ? 1 : Math.Pow(10, settings.TrailingDigits * -1);


            if (AngleUnitFormatChanged != null) AngleUnitFormatChanged(this, e);
        }

        /// <summary>
        /// Shows the given flatness standard's image and label on the ribbon button, then stores
        /// and saves the standard. Values with no case keep the previous button look but are still
        /// stored.
        /// </summary>
        private void OnQualityNormChanged(enmFlatnessStandard flatnessStandard)
        {
            // Before the control is loaded, nothing is changed or saved.
            if (!this.IsLoaded) return;
            switch (flatnessStandard)
            {
                case enmFlatnessStandard.DIN876_1979:
                    cmdQualityNorm.LargeImageSource = imgQualityNormDE.Source;
                    cmdQualityNorm.Label = "DIN-876";
                    break;
                    
                case enmFlatnessStandard.JISB7513_1992:
                    cmdQualityNorm.LargeImageSource = imgQualityNormJP.Source;
                    cmdQualityNorm.Label = "JIS B7513";
                    break;

                case enmFlatnessStandard.GB_T22380_2008:
                    cmdQualityNorm.LargeImageSource = imgQualityNormGB.Source;
                    cmdQualityNorm.Label = "BS-817";
                    break;

                case enmFlatnessStandard.ISO_8512_1_1990:
                    cmdQualityNorm.LargeImageSource = imgQualityNormISO.Source;
                    cmdQualityNorm.Label = "ISO-8512";
                    break;

                case enmFlatnessStandard.ASME_B89_3_7_2013:
                    cmdQualityNorm.LargeImageSource = imgQualityNormASME.Source;
                    cmdQualityNorm.Label = "ASME-B89.3.7";
                    break;

                case enmFlatnessStandard.none:
                    cmdQualityNorm.LargeImageSource = imgQualityNormNone.Source;
                    // Only the "none" choice uses a translated label; the standards show fixed
                    // names.
                    cmdQualityNorm.Label = Translation.txt_not_set;
                    break;
            }

            Calsaria.Mts.Measurement.Config.GeneralSettings.FlatnessStandard = flatnessStandard;
            Calsaria.Mts.Measurement.Config.Save();
        }

        // Event Handlers ------------------------------------------------------
        private void cmdNewMeasurement_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The device manager and scaling factor are handed over only when a listener exists,
            // just before the event is raised.
            if (this.NewMeasuerementButtonClicked != null)
            {
                Calsaria.Mts.Measurement.UFigurePropertyGrid.objDeviceManager = FMenu.DeviceManager;
                try
                {
                    // M11 of TransformToDevice is the horizontal scale from device-independent
                    // units to pixels, for example 1.25 at 120 DPI. If the control is not being
                    // presented, FromVisual gives null and the catch keeps the earlier factor.
                    ScreenScalingFactor = System.Windows.PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice.M11;
                    UFigurePropertyGrid.ScreenScalingFactor = ScreenScalingFactor;
                }
                catch
                {

                }
                this.NewMeasuerementButtonClicked(this, new System.EventArgs());
            }
        }

        private void cmdNewMeasurementFromTemplate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.NewMeasurementFromTemplateButtonClicked != null)
            {
                Calsaria.Mts.Measurement.UFigurePropertyGrid.objDeviceManager = FMenu.DeviceManager;
                try
                {
                    ScreenScalingFactor = System.Windows.PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice.M11;
                    UFigurePropertyGrid.ScreenScalingFactor = ScreenScalingFactor;
                }
                catch
                {

                }
                this.NewMeasurementFromTemplateButtonClicked(this, new EventArgs());
            }
        }

        private void cmdLoadMeasurement_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.LoadMeasurementButtonClicked != null)
            {
                Calsaria.Mts.Measurement.UFigurePropertyGrid.objDeviceManager = FMenu.DeviceManager;
                try
                {
                    ScreenScalingFactor = System.Windows.PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice.M11;
                    UFigurePropertyGrid.ScreenScalingFactor = ScreenScalingFactor;
                }
                catch
                {

                }
                // The click is marked handled on both paths, so the routed event does not bubble
                // on to parent elements.
                e.Handled = true;
                this.LoadMeasurementButtonClicked(this, new System.EventArgs());
            }
            e.Handled = true;
        }

        private void cmdCloseApplication_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.ExitApplicationButtonClicked != null)
                this.ExitApplicationButtonClicked(this, new System.EventArgs());
        }

        private void cmdHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Help is passed on only once the control is loaded, and with the original sender and
            // arguments instead of this control.
            if (this.IsLoaded)
                if (this.HelpButtonClicked != null) this.HelpButtonClicked(sender, e);
        }

        private void cmdLicence_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.LicenceButtonClicked != null) this.LicenceButtonClicked(this, e);
        }

        private void cmdDeviceManagement_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Opens the device manager dialog modally with the shared device manager and the
            // current language settings.
            Calsaria.Mts.Measurement.UMeasurementDeviceManager frmPopup = new Calsaria.Mts.Measurement.UMeasurementDeviceManager(FMenu.DeviceManager, Config.GeneralSettings.Language, Config.GeneralSettings.UseOperatingSystemLanguage);
            // The title carries the version of the executing assembly as read at run time.
            frmPopup.Title = "calsariaSPEC V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();            
            frmPopup.ShowDialog();
            frmPopup = null;
        }

        private void cmdExport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.ExportButtonClicked != null) this.ExportButtonClicked(this, e);
        }

        private void cmdImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.ImportButtonClicked != null) this.ImportButtonClicked(this, e);
        }

        private void cmdExportReport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.ExportReportButtonClicked != null)
                this.ExportReportButtonClicked(this, e);
        }

        private void cmdImportReport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.ImportReportButtonClicked != null) this.ImportReportButtonClicked(this, e);
        }

        private void cmdBakup_Click(object sender, System.Windows.RoutedEventArgs e)
        {
                // Raises BackupDatabaseClicked for the host to handle.
                if (this.BackupDatabaseClicked != null) this.BackupDatabaseClicked(this, e);
        }

        /// <summary>
        /// The clicked button's Tag holds its language code. Clearing IsFontSetByUser lets
        /// SetCurrentLanguage reset the report font for the new language before listeners are told.
        /// </summary>
        private void LanguageButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Config.GeneralSettings.Language = ((System.Windows.Controls.Button)sender).Tag.ToString();
            Config.GeneralSettings.IsFontSetByUser = false;
            Config.Save();
            SetCurrentLanguage();

            if (this.CurrentLanguageChanged != null) this.CurrentLanguageChanged(this, new System.EventArgs());
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Initialize is called on every Loaded event, and any exception it throws is
                // ignored. A failure part-way leaves the remaining controls as they were.
                this.Initialize();
            }
            catch 
            {
            }
        }

        private void nudAutodetectingValueTimeout_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // An emptied field is refilled with the stored timeout; assigning Value re-enters this
            // handler with a non-null value.
            if (this.nudAutodetectingValueTimeout.Value == null) this.nudAutodetectingValueTimeout.Value = (int)devices.Config.Measuring.AutodetectStableValueTimeOut.TotalSeconds;
            // The cast keeps whole seconds only, so the stored timeout always has no fractional
            // part.
            devices.Config.Measuring.AutodetectStableValueTimeOut = TimeSpan.FromSeconds((int)this.nudAutodetectingValueTimeout.Value);
            devices.Config.Save();
        }

        private void nudScatterLimit_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // Every change of the scatter field, typed or set in code, goes through
            // OnScatterLimitChanged.
            this.OnScatterLimitChanged();
        }

        private void cboLengthUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded || this.cboLengthUnit.SelectedItem == null) return;

            // The enum value is read through ValueMember of the selected item, as built in
            // Initialize.
            Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnit = (LengthUnit)((CComboDisplayValueItem)this.cboLengthUnit.SelectedItem).ValueMember;
            Calsaria.Mts.Measurement.Config.Save();

            if (LengthUnitChanged != null) LengthUnitChanged(this, e);
        }

        private void cboLengthUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item is stored as is, with no load or null check, and the event is
            // raised afterwards.
            Calsaria.Mts.Measurement.Config.GeneralSettings.LengthUnitFormat = (UnitFormatSettings)this.cboLengthUnitFormat.SelectedItem;
            Calsaria.Mts.Measurement.Config.Save();

            if (LengthUnitFormatChanged != null) LengthUnitFormatChanged(this, e);
        }

        private void cboAngleUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnAngleUnitChanged(e);
        }

        private void cboAngleUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnAngleUnitFormatChanged(e);
        }

        private void cboAssessmentUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded || this.cboAssessmentUnit.SelectedItem == null) return;

            // Same pattern as the length unit: guard, store the enum from ValueMember, save, then
            // notify.
            Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmentUnit = (LengthUnit)((CComboDisplayValueItem)this.cboAssessmentUnit.SelectedItem).ValueMember;
            Calsaria.Mts.Measurement.Config.Save();
            if (AssessmentUnitChanged != null) AssessmentUnitChanged(this, e);
        }

        private void cboAssessmentUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the selected assessment format as is and saves before raising the event.
            Calsaria.Mts.Measurement.Config.GeneralSettings.AssessmenthUnitFormat = (UnitFormatSettings)cboAssessmentUnitFormat.SelectedItem;
            Calsaria.Mts.Measurement.Config.Save();
            if (AssessmentUnitFormatChanged != null) AssessmentUnitFormatChanged(this, e);
        }

        private void cmdConfig_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (DeviceConfigButtonClicked != null) this.DeviceConfigButtonClicked(this, new EventArgs());
        }

        private void StackPanel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The Tag was set in Initialize. Panels, labels and images carry the same value, and
            // the cast here reads it from the StackPanel sender.
            enmFlatnessStandard flatnessStandard = (enmFlatnessStandard)((System.Windows.Controls.StackPanel)sender).Tag;
            OnQualityNormChanged(flatnessStandard);
        }

        private void UserControl_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void UserControl_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void cmdMelviRia_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The function object is given delegates bound to the device manager's WyBus methods,
            // so the dialog can reach the log, the ini file and the trace switch through them.
            melviRiaWpf.WyBusFncObject dummyFnc = new melviRiaWpf.WyBusFncObject();
            dummyFnc._GetLog = FMenu.DeviceManager.WyBus.GetLog;
            dummyFnc._CreateIniFile = FMenu.DeviceManager.WyBus.createIniFile;
            dummyFnc._LoadIniFile = FMenu.DeviceManager.WyBus.loadIniFile;
            dummyFnc._SetTrace = FMenu.DeviceManager.WyBus.SetTrace;           

            // The dialog starts with the stored trace flag. Changes arrive through
            // TraceEnabledChanged while it is open.
            this.bIsTraceEnabled = devices.Config.WyBus.IsWybusTraceOn;

            melviRiaWpf.UMelviRia frmMelviRia = new melviRiaWpf.UMelviRia(dummyFnc,
                                                                                System.Windows.Forms.Application.ProductName,
                                                                                System.Windows.Forms.Application.ProductVersion,
                                                                                System.Windows.Forms.Application.CompanyName,
                                                                                FMenu.DeviceManager.WyBus.Version,
                                                                                this.bIsTraceEnabled,
                                                                                System.Threading.Thread.CurrentThread.CurrentUICulture);

            frmMelviRia.TraceEnabledChanged += MelviRia_TraceEnabledChanged;
            // ShowDialog blocks until the dialog closes. Only then is the last reported trace flag
            // written back and saved.
            frmMelviRia.ShowDialog();

            devices.Config.WyBus.IsWybusTraceOn = this.bIsTraceEnabled;
            devices.Config.Save();

            frmMelviRia = null;
        }

        private void MelviRia_TraceEnabledChanged(object sender, EventArgs e)
        {
            // Reads the dialog's current TraceEnabled value into the field that is saved when the
            // dialog closes.
            bIsTraceEnabled = ((melviRiaWpf.UMelviRia)sender).TraceEnabled;
        }

        /// <summary>
        /// Applies a new report font to the report section elements in the database and then stores
        /// it in the configuration. Selecting the font that is already stored does nothing.
        /// </summary>
        private void cboReportFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.cboReportFont.SelectedItem != null)
                {
                    // The comparison uses the font name string. A programmatic selection of a
                    // different font, such as the ones made in SetCurrentLanguage, takes this path
                    // as well.
                    if (Config.GeneralSettings.ReportFont != this.cboReportFont.SelectedItem.ToString())
                    {
                        //!update premanufactured reports!
                        string dml = "SELECT * FROM report_configs WHERE is_read_only = 0";
                        System.Data.DataTable dt = null;
                        //User und Systemdatenbank muss wegen der vordefinierten Reports gleichzeitig geöfffnet sein
                        Calsaria.Mts.Database.CDatabase report_database = new Calsaria.Mts.Database.CDatabase();
                        report_database.OpenConnection();

                        // The first result holds the report config rows. The loop reads their "id"
                        // column.
                        dt = report_database.GetDatabaseData(dml, "id");

                        // The WHERE clause is built as one OR term per report config id, for
                        // example three configs 4, 7 and 9 give "id_report_config = 4 OR
                        // id_report_config = 7 OR id_report_config = 9". If the first query
                        // returns no rows, the statement ends in "WHERE " and is not run; the
                        // empty table then gives no sections below.
                        dml = "SELECT * FROM report_sections WHERE ";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string idReportConfig = dt.Rows[i]["id"].ToString();
                            dml = dml + "id_report_config = " + idReportConfig;

                            if (i != dt.Rows.Count - 1)
                            {
                                dml = dml + " OR ";
                            }
                        }


                        // dt is reused: it now holds the section rows. If no configs were found,
                        // it keeps the empty config table and the next loop adds nothing.
                        if (dt.Rows.Count > 0) dt = report_database.GetDatabaseData(dml, "id");
                        // Single quotes in the font name are doubled so the name stays one SQL
                        // string literal.
                        dml = "UPDATE report_section_elements SET font_name = '" + this.cboReportFont.SelectedItem.ToString().Replace("'", "''") + "'" + " WHERE ";
                        // The same OR chain is built over the section ids; with no sections found
                        // the statement ends in "WHERE " and the update is skipped.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string idSection = dt.Rows[i]["id"].ToString(); ;
                            dml = dml + "id_report_section = " + idSection;

                            if (i != dt.Rows.Count - 1)
                            {
                                dml = dml + " OR ";
                            }
                        }
                       
                        if (dt.Rows.Count > 0) report_database.ExecuteNonQuery(dml);
                        // The connection is closed and the database object disposed before the
                        // configuration is touched.
                        report_database.CloseConnection();
                        report_database.Dispose();

                        // The config is saved after the UPDATE has run, or has been skipped
                        // because there were no sections to update.
                        Config.GeneralSettings.ReportFont = this.cboReportFont.SelectedItem.ToString();
                        // Marking the font as user-set stops SetCurrentLanguage from replacing it
                        // with Calibri later. A language button click clears the mark again.
                        Config.GeneralSettings.IsFontSetByUser = true;
                        Config.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported through CTrace with this method and the exception. The
                // configuration is not updated then, because the store comes after the database
                // steps.
                ErrorEventArguments args = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
            }
        }

        private void cmdCSVExportUnit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Opens the CSV export unit dialog modally with (true, true). The processed variant
            // below passes (false, true).
            Calsaria.Mts.Measurement.USelectUnitForCSVExport frmPopup = new Calsaria.Mts.Measurement.USelectUnitForCSVExport(true,true);
            frmPopup.ShowDialog();
        }

        private void cmdProcessedCSVExportUnit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Calsaria.Mts.Measurement.USelectUnitForCSVExport frmPopup = new Calsaria.Mts.Measurement.USelectUnitForCSVExport(false,true);
            frmPopup.ShowDialog();
        }
    }
}
