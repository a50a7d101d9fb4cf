/*
 * A WPF ribbon control that turns the user's choice of figure types, user and date range into SQL
 * Server Compact query text with parameters, keeps that choice in Config.LastSettings and hands
 * the query to its host through FilterChanged. On Initialized the labels are translated. On
 * Loaded, InitControls restores the toggles while blnIsInitializing is raised, trims modules by
 * DisableModules and CompareFigures, shows the controls that suit FilterType and builds the first
 * query. Later toggle, combo and date changes reach CreateSQL, which picks a builder by
 * FilterType; each builder calls CreateFilter, which writes the WHERE part and saves the settings.
 * The Return key in the search box takes a separate full-text path.
 */
namespace Calsaria.Mts.App {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Ribbon;
	using System.Windows.Input;
	using Calsaria.Mts.Database;
	using Calsaria.Mts.Measurement;


	/// <summary>
	/// Interaction logic for UMenuLoadTemplate.xaml
	/// </summary>
	public partial class UMenuLoadTemplate : UserControl {

		#region Events

		/// <summary>
		/// Signature of FilterChanged. strSQL arrives as null when a non-full-text builder finds no
		/// filter set. searchText keeps its empty default except on the full-text path, which
		/// passes the raw search box text as typed, before trimming and before asterisks are turned
		/// into wildcards.
		/// </summary>
		public delegate void FilterChangedEventHandler(object sender, enmFilterType filterType, string strSQL, List<SqlCeParameter> lstParameters, string searchText = "");
		/// <summary>
		/// Raised by the SQL builders after strSQL and lstParameters have been stored, so a handler
		/// that reads SQL or Parameters sees the same values it is given. The saved-measurement and
		/// export-template builders stay quiet while blnIsInitializing is true; the template
		/// builder does not test that flag.
		/// </summary>
		public event FilterChangedEventHandler FilterChanged;
		/// <summary>
		/// These events only relay ribbon clicks from the handlers at the end of the class. Most
		/// pass this control as sender together with the original routed event args, so a host can
		/// tell which ribbon raised them.
		/// </summary>
		public event EventHandler OkButtonClicked;
		/// <summary>
		/// Raised by cmdExport_Click, which passes the clicked export button as sender rather than
		/// this control, unlike the other relays.
		/// </summary>
		public event EventHandler ExportMeasurementsClicked;
		/// <summary>
		/// The check-all and uncheck-all buttons are made visible by InitControls only for the two
		/// export filter types, so these two events only occur there.
		/// </summary>
		public event EventHandler CheckAllClicked;
		public event EventHandler UnCheckAllClicked;
		/// <summary>
		/// Cancel, Back and Delete are relayed without any loaded or initialization check; Delete's
		/// button is hidden for both export filter types.
		/// </summary>
		public event EventHandler CancelButtonClicked;
		public event EventHandler BackButtonClicked;
		public event EventHandler DeleteButtonClicked;
		public event EventHandler LargeIconsButtonClicked;
		public event EventHandler SmallIconsButtonClicked;
		public event EventHandler DetailsButtonClicked;
		public event EventHandler HelpButtonClicked;

		#endregion

		#region Variables

		/// <summary>
		/// Calling the Checked events at start always results in filter set creations. This flag makes sure this is skipped during UMenuLoadTemplate initialization.
		/// </summary>
		private bool blnIsInitializing = false;
		/// <summary>
		/// False when unchecking a filter was reverted because it was the last preselected filter left; prevents the SQL from being created again.
		/// </summary>
		private bool blnCreateSQL = true;
		/// <summary>
		/// Last query built by any builder and exposed through SQL. After a non-full-text build
		/// with no filter set it holds null, not an empty string, so readers must test for null.
		/// </summary>
		private string strSQL = "";
		/// <summary>
		/// Parameters that belong to strSQL. Both date parameters are always included by the
		/// measurement builders even when their date toggles are off, since the text only refers to
		/// them when a toggle is on; the export-template builder stores an empty list because its
		/// filter never names them.
		/// </summary>
		private List<SqlCeParameter> lstParameters = new List<SqlCeParameter>();
		/// <summary>
		/// Selects both the builder that CreateSQL uses and the ribbon controls that InitControls
		/// shows. It is read at Loaded, so it has to be set before the control is loaded to affect
		/// the layout; Unknown builds no query at all.
		/// </summary>
		private enmFilterType filterType = enmFilterType.Unknown;
		/// <summary>
		/// When true, InitControls clears and disables the module 7 and 8 filters, removes two
		/// toggles from their galleries and keeps at least one preselected filter.
		/// AddRemoveSelectedFilterButton and RemoveFilter read it on each call and then refuse to
		/// drop the last preselected filter.
		/// </summary>
		private bool blnDisableModules = false;
		/// <summary>
		/// Keeps several grid, circle, guideway, coplanarity and complex-figure toggles unchecked
		/// at start regardless of saved settings. Together with blnDisableModules it also disables
		/// most module galleries and removes four more toggles from the ribbon.
		/// </summary>
		private bool blnCompareFigures = false;
		/// <summary>
		/// Set by CreateFullTextSearchSql and cleared by CreateSQL. CreateFilter reads it to decide
		/// whether its result ends with ORDER BY or with an open parenthesis that the full-text
		/// builder must fill and close.
		/// </summary>
		private bool blnIsFullTextSearch = false;

		#endregion

		#region Properties

		/// <summary>
		/// Read-only view of strSQL. Callers must accept null here: it is what the
		/// saved-measurement and template builders store when IsAnyFilterSet returns false.
		/// </summary>
		public string SQL {
			get { return strSQL; }
		}

		/// <summary>
		/// Returns the stored list object itself. Each build assigns a new list rather than
		/// changing the old one, so a reference taken before a rebuild keeps the earlier
		/// parameters.
		/// </summary>
		public List<SqlCeParameter> Parameters {
			get { return lstParameters; }
		}

		/// <summary>
		/// Changing this after loading does not re-layout the ribbon; only the next CreateSQL or
		/// CreateFullTextSearchSql call picks up the new value.
		/// </summary>
		public enmFilterType FilterType {
			get { return filterType; }
			set { filterType = value; }
		}

		/// <summary>
		/// InitControls reads this once on Loaded, so later changes do not enable or disable any
		/// module gallery, while AddRemoveSelectedFilterButton and RemoveFilter read the field
		/// again on every call.
		/// </summary>
		public bool DisableModules {
			get { return blnDisableModules; }
			set { blnDisableModules = value; }
		}

		/// <summary>
		/// Read by InitControls on Loaded only; setting it afterwards has no further effect on the
		/// toggles, the galleries or the generated SQL.
		/// </summary>
		public bool CompareFigures {
			get { return blnCompareFigures; }
			set { blnCompareFigures = value; }
		}

		#endregion

		#region Constructors, C# Generated

		/// <summary>
		/// Only builds the XAML tree. Translation happens on Initialized and control setup on
		/// Loaded, so FilterType, DisableModules and CompareFigures set between construction and
		/// loading still take effect.
		/// </summary>
		public UMenuLoadTemplate () {
			InitializeComponent();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Translates all controls on ribbon using translation strings.
		/// </summary>
		private void Translate () {
			// Called from Ribbon_Initialized, which runs before InitControls. Labels come from the
			// Translation resources, so changing the language needs another call for the headers
			// to follow.
			this.tabMeasurementTemplates.Header = Translation.txt_measurement_templates;
			this.cmdCommands.Header = Translation.txt_commands;
				this.cmdOK.Label = Translation.txt_ok;
				this.cmdCancel.Label = Translation.txt_cancel;
				this.cmdBack.Label = Translation.txt_back;
				this.cmdDelete.Label = Translation.txt_delete;
				this.cmdHelp.Label = Translation.txt_help;
			this.grpView.Header = Translation.txt_view;
				this.optShowLargeIcons.Label = Translation.txt_large_icons;
				this.optShowSmallIcons.Label = Translation.txt_small_icons;
				this.optShowDetails.Label = Translation.txt_details;
			// The module group header joins two translated words with a space, and each module
			// gallery header is the module word followed by its number, so rgcModule3 shows that
			// word plus " 3".
			this.grpModuleFilter.Header = Translation.txt_module + " " + Translation.txt_filter;
			this.grpSetFilter.Header = Translation.txt_set_filters;
			this.grpFilter.Header = Translation.txt_filter;
				this.rgcModule1.Header = Translation.txt_module + " 1";
				this.rgcModule2.Header = Translation.txt_module + " 2";
				this.rgcModule3.Header = Translation.txt_module + " 3";
				this.rgcModule4.Header = Translation.txt_module + " 4";
				this.rgcModule5.Header = Translation.txt_module + " 5";
				this.rgcModule6.Header = Translation.txt_module + " 6";
				this.rgcModule7.Header = Translation.txt_module + " 7";
				this.rgcModule8.Header = Translation.txt_module + " 8";
				this.rgcModule9.Header = Translation.txt_module + " 9";
			this.rgcModule10.Header = Translation.txt_module + " 10";
			this.lblFullTextSearch.Content = Translation.txt_search;
		}

		/// <summary>
		/// Initializes all controls.
		/// </summary>
		private void InitControls () {
			// Raised for the whole method so that the many IsChecked assignments below do not each
			// lead to a query build through the change handlers; one build happens at the end. If
			// anything below throws, Ribbon_Loaded ignores it and the flag stays raised.
			blnIsInitializing = true;

			// Users are ordered by display name so the combo list is alphabetical;
			// DisplayMemberPath makes the combo show that same name, which is also the text saved
			// as FilterUserName.
			List<CUser> lstUsers = CUser.GetUsersList().OrderBy(u => u.FirstNameLastName).ToList();
			this.cboUser.ItemsSource = lstUsers;
			this.cboUser.DisplayMemberPath = "FirstNameLastName";
			// Restores the previous user by display text. If that leaves SelectedIndex below zero,
			// for example when the saved name matches no user, the first user is selected, so
			// SelectedItem is set whenever the list has entries.
			this.cboUser.Text = Config.LastSettings.FilterUserName;
			if ((this.cboUser.Items.Count > 0) && (this.cboUser.SelectedIndex < 0)) {
				this.cboUser.SelectedIndex = 0;
			}

			// The user and date toggles are restored before the pickers get their dates; their
			// Checked and Unchecked handlers enable or disable the matching combo or picker.
			this.cmdUserFilter.IsChecked = Config.LastSettings.IsFilterSetUserName;
			this.cmdDateBeginFilter.IsChecked = Config.LastSettings.IsFilterSetDateFrom;
			this.cmdDateEndFilter.IsChecked = Config.LastSettings.IsFilterSetDateTo;

			// CreateFilter saves an empty date picker as DateTime.MinValue through
			// Convert.ToDateTime; that value is mapped to today here rather than shown in the
			// picker. The end date follows the same rule.
			this.dtpDateBegin.SelectedDate = (Config.LastSettings.FilterDateFrom == new DateTime(1, 1, 1)) ? DateTime.Now.Date : Config.LastSettings.FilterDateFrom;
			this.dtpDateEnd.SelectedDate = (Config.LastSettings.FilterDateTo == new DateTime(1, 1, 1)) ? DateTime.Now.Date : Config.LastSettings.FilterDateTo;

			// Module 1
			this.cmdLineFilter.Tag = enmBaseFigures.Line;
			// Each figure toggle gets its enmBaseFigures value as Tag before its checked state is
			// restored. CreateFilter does not read these tags; it uses the enum value written
			// beside each toggle in its own code.
			this.cmdLineFilter.IsChecked = Config.LastSettings.IsFilterSetLine;
			this.cmdParallels2Filter.Tag = enmBaseFigures.ParallelsTwoLines;
			this.cmdParallels2Filter.IsChecked = Config.LastSettings.IsFilterSetParallelsTwoLines;
			this.cmdParallels3Filter.Tag = enmBaseFigures.ParallelsThreeLines;
			this.cmdParallels3Filter.IsChecked = Config.LastSettings.IsFilterSetParallelsThreeLines;
			this.cmdParallels4Filter.Tag = enmBaseFigures.ParallelsFourLines;
			this.cmdParallels4Filter.IsChecked = Config.LastSettings.IsFilterSetParallelsFourLines;

			// Module 2
			this.cmdLineWithTwistFilter.Tag = enmBaseFigures.LineWithTwist;
			this.cmdLineWithTwistFilter.IsChecked = Config.LastSettings.IsFilterSetLineWithTwist;
			this.cmdParallelsWithTwist2Filter.Tag = enmBaseFigures.ParallelsWithTwistTwoLines;
			this.cmdParallelsWithTwist2Filter.IsChecked = Config.LastSettings.IsFilterSetParallelsWithTwistTwoLines;
			this.cmdParallelsWithTwist3Filter.Tag = enmBaseFigures.ParallelsWithTwistThreeLines;
			this.cmdParallelsWithTwist3Filter.IsChecked = Config.LastSettings.IsFilterSetParallelsWithTwistThreeLines;
			this.cmdParallelsWithTwist4Filter.Tag = enmBaseFigures.ParallelsWithTwistFourLines;
			this.cmdParallelsWithTwist4Filter.IsChecked = Config.LastSettings.IsFilterSetParallelsWithTwistFourLines;
			this.cmdLineWithTwist2DFilter.Tag = enmBaseFigures.LineWithTwist2D;
			this.cmdLineWithTwist2DFilter.IsChecked = Config.LastSettings.IsFilterSetLineWithTwist2D;
			this.cmdParallelsWithTwist2DTwoLinesFilter.Tag = enmBaseFigures.ParallelsWithTwistTwoLines2D;
			this.cmdParallelsWithTwist2DTwoLinesFilter.IsChecked = Config.LastSettings.IsFilterSetParallelsWithTwistTwoLines2D;
			this.cmdParallelsWithTwist2DThreeLinesFilter.Tag = enmBaseFigures.ParallelsWithTwistThreeLines2D;
			this.cmdParallelsWithTwist2DThreeLinesFilter.IsChecked = Config.LastSettings.IsFilterSetParallelsWithTwistThreeLines2D;
			this.cmdParallelsWithTwist2DFourLinesFilter.Tag = enmBaseFigures.ParallelsWithTwistFourLines2D;
			this.cmdParallelsWithTwist2DFourLinesFilter.IsChecked = Config.LastSettings.IsFilterSetParallelsWithTwistFourLines2D;
			this.cmdMeasurementBeamFilter.Tag = enmBaseFigures.MeasurementBeam;
			this.cmdMeasurementBeamFixedSupportPointsFilter.Tag = enmBaseFigures.MeasurementBeamFixedSupportPoints;

			// Module 3
			this.cmdSquarenessOuterFilter.Tag = enmBaseFigures.SquarenessOuterAngle;
			this.cmdSquarenessInnerFilter.Tag = enmBaseFigures.SquarenessInnerAngle;
			this.cmdSquarenessSCSAngleFilter.Tag = enmBaseFigures.SquarenessCalsariaScsAngle;
			this.cmdSquarenessSCSAngleWithTwistFilter.Tag = enmBaseFigures.SquarenessCalsariaScsAngleWithTwist;
			this.cmdParallelsVerticalSideBySideFilter.Tag = enmBaseFigures.ParallelsVerSideBySide;
			this.cmdParallelsVerticalSideBySideFilter.IsChecked = Config.LastSettings.IsFilterSetParallelsVerSideBySide;
			this.cmdParallelsVerticalOppositeInnerFilter.Tag = enmBaseFigures.ParallelsVerInclInnerVertical;
			this.cmdParallelsVerticalOppositeInnerFilter.IsChecked = Config.LastSettings.IsFilterSetParallelsVerOppInner;

			// Module 4
			this.cmdGridFilter.Tag = enmBaseFigures.Grid;
			// With CompareFigures this toggle, and the circle, two guideway, coplanarity and
			// complex-figure toggles below, start unchecked whatever was saved. The saved flags
			// stay untouched here and are overwritten with false only by the next CreateFilter
			// call.
			this.cmdGridFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetGrid;
			// The partial-grid toggle carries the same Grid tag as cmdGridFilter; CreateFilter
			// tells them apart by adding the is_partial=1 condition to its term.
			this.cmdGridPartialFilter.Tag = enmBaseFigures.Grid;
			this.cmdGridUjackFilter.Tag = enmBaseFigures.GridUnionJack;

			// Modules 5 and 8
			this.cmdCircleFilter.Tag = enmBaseFigures.Circle;
			this.cmdCircleFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCircle;
			this.cmdCircleWithTwistFilter.Tag = enmBaseFigures.CircleWithTwist;
			this.cmdCircleWithTwistFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCircleWithTwist;
			this.cmdPitchAndRollFilter.Tag = enmBaseFigures.PitchAndRoll;

			// Module 6
			this.cmdGuidewaySingleHorFilter.Tag = enmBaseFigures.GuidewayHorSingle;
			this.cmdGuidewaySingleHorFilter.IsChecked = Config.LastSettings.IsFilterSetGuidewayHorSingle;
			this.cmdGuidewayHorFilter.Tag = enmBaseFigures.GuidewayHorizontal;
			this.cmdGuidewayHorFilter.IsChecked = Config.LastSettings.IsFilterSetGuidewayHorizontal;
			this.cmdGuidewaySingleVerFilter.Tag = enmBaseFigures.GuidewayVerSingle;
			this.cmdGuidewaySingleVerFilter.IsChecked = Config.LastSettings.IsFilterSetGuidewayVerSingle;
			this.cmdGuidewayVerSideBySideFilter.Tag = enmBaseFigures.GuidewayVerInclX;
			this.cmdGuidewayVerSideBySideFilter.IsChecked = Config.LastSettings.IsFilterSetGuidewayVerInclX;
			this.cmdGuidewayVerticalInclOppInnerFilter.Tag = enmBaseFigures.GuidewayVerInclOppInner;
			this.cmdGuidewayVerticalInclOppInnerFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetGuidewayVerInclOppInner;
			this.cmdGuidewayVerOneAboveOtherFilter.Tag = enmBaseFigures.GuidewayVerOneAboveOther;
			this.cmdGuidewayVerOneAboveOtherFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetGuidewayVerOneAboveOther;

			// Modules 5 and 9
			this.cmdCoplanarity2CirclesFilter.Tag = enmBaseFigures.CoplanarityTwoCircles;
			this.cmdCoplanarity2CirclesFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCoplanarityTwoCircles;
			this.cmdCoplanarity2GridsFilter.Tag = enmBaseFigures.CoplanarityTwoGrids;
			this.cmdCoplanarity2GridsFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCoplanarityTwoGrids;
			this.cmdCoplanarity3GridsFilter.Tag = enmBaseFigures.CoplanarityThreeGrids;
			this.cmdCoplanarity3GridsFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCoplanarityThreeGrids;
			this.cmdCoplanarity4GridsFilter.Tag = enmBaseFigures.CoplanarityFourGrids;
			this.cmdCoplanarity4GridsFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCoplanarityFourGrids;
			this.cmdCoplanarity5GridsFilter.Tag = enmBaseFigures.CoplanarityFiveGrids;
			this.cmdCoplanarity5GridsFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCoplanarityFiveGrids;
			this.cmdCoplanarity6GridsFilter.Tag = enmBaseFigures.CoplanaritySixGrids;
			this.cmdCoplanarity6GridsFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetCoplanaritySixGrids;

			// Module 7
			this.cmdSpindleFilter.Tag = enmBaseFigures.Spindle;
			this.cmdWorkPlateFilter.Tag = enmBaseFigures.WorkPlate;
			this.cmdRotaryPlateFilter.Tag = enmBaseFigures.RotaryPlate;
			this.cmdSpindleToWorkPlateFilter.Tag = enmBaseFigures.SpindleToWorkPlate;
			this.cmdSpindleToRotaryPlateFilter.Tag = enmBaseFigures.SpindleToRotaryPlate;
			this.cmdWobbleFilter.Tag = enmBaseFigures.Wobble;

			// Module 10
			this.cmdComplexFigureFilter.Tag = enmBaseFigures.ComplexFigures;
			this.cmdComplexFigureFilter.IsChecked = (!blnCompareFigures) && Config.LastSettings.IsFilterSetComplexFigure;

			// If the modules are disabled then several filters are cleared and their modules are disabled on the ribbon.
			// At least one filter always stays set; if none is left, the line filter is set.
			if (this.blnDisableModules) {
				if (blnCompareFigures) {
					// Each chained assignment writes false into the saved setting and then into
					// the toggle, so these filters stay off both now and on the next load, even
					// before CreateFilter saves anything.
					this.cmdMeasurementBeamFilter.IsChecked = Config.LastSettings.IsFilterSetMeasuringBeam = false;
					this.cmdMeasurementBeamFixedSupportPointsFilter.IsChecked = Config.LastSettings.IsFilterSetMeasuringBeamFixedSupportPoints = false;
					this.cmdSquarenessOuterFilter.IsChecked = Config.LastSettings.IsFilterSetSquarenessOuterAngle = false;
					this.cmdSquarenessInnerFilter.IsChecked = Config.LastSettings.IsFilterSetSquarenessInnerAngle = false;
					this.cmdSquarenessSCSAngleFilter.IsChecked = Config.LastSettings.IsFilterSetCalsariaScsAngle = false;
					this.cmdGridUjackFilter.IsChecked = Config.LastSettings.IsFilterSetGridUnionJack = false;
				} else {
					this.cmdMeasurementBeamFilter.IsChecked = Config.LastSettings.IsFilterSetMeasuringBeam;
					this.cmdMeasurementBeamFixedSupportPointsFilter.IsChecked = Config.LastSettings.IsFilterSetMeasuringBeamFixedSupportPoints;
					this.cmdSquarenessOuterFilter.IsChecked = Config.LastSettings.IsFilterSetSquarenessOuterAngle;
					this.cmdSquarenessInnerFilter.IsChecked = Config.LastSettings.IsFilterSetSquarenessInnerAngle;
					this.cmdSquarenessSCSAngleFilter.IsChecked = Config.LastSettings.IsFilterSetCalsariaScsAngle;
					this.cmdGridUjackFilter.IsChecked = Config.LastSettings.IsFilterSetGridUnionJack;
				}
				// These two filters and the module 7 and 8 filters are cleared whenever modules
				// are disabled, with or without CompareFigures.
				this.cmdSquarenessSCSAngleWithTwistFilter.IsChecked = Config.LastSettings.IsFilterSetCalsariaScsAngleWithTwist = false;
				this.cmdGridPartialFilter.IsChecked = Config.LastSettings.IsFilterSetGridPartial = false;

				// Module 7
				this.cmdSpindleFilter.IsChecked = Config.LastSettings.IsFilterSetSpindle = false;
				this.cmdWorkPlateFilter.IsChecked = Config.LastSettings.IsFilterSetWorkPlate = false;
				this.cmdRotaryPlateFilter.IsChecked = Config.LastSettings.IsFilterSetRoratyPlate = false;
				this.cmdSpindleToWorkPlateFilter.IsChecked = Config.LastSettings.IsFilterSetSpindleToWorkPlate = false;
				this.cmdSpindleToRotaryPlateFilter.IsChecked = Config.LastSettings.IsFilterSetSpindleToRotaryPlate = false;
				this.cmdWobbleFilter.IsChecked = Config.LastSettings.IsFilterSetWobble = false;

				// Module 8
				this.cmdPitchAndRollFilter.IsChecked = Config.LastSettings.IsFilterSetPitchAndRoll = false;

				// wpSetFilter is filled by AddRemoveSelectedFilterButton as toggles become
				// checked. If it is empty after the clearing above, the line filter is checked so
				// that at least one preselected filter exists for the last-filter guards to
				// protect.
				if (this.wpSetFilter.Children.Count == 0) { this.cmdLineFilter.IsChecked = true; }

				// Taking the toggles out of their galleries removes them from the ribbon for this
				// session; their IsChecked was set to false above, so CreateFilter still reads
				// them and treats them as unset.
				this.rgcModule3.Items.Remove(this.cmdSquarenessSCSAngleWithTwistFilter);
				this.rgcModule4.Items.Remove(this.cmdGridPartialFilter);

				// Module 7
				this.rgcModule7.IsEnabled = false;

				// Module 8
				this.rgcModule8.IsEnabled = false;

				// Compare figures
				if (blnCompareFigures) {
					// The chained assignment disables every module gallery except 1, 2 and 6 in
					// compare mode. The four toggles removed below come from galleries 2 and 6,
					// which stay enabled.
					this.rgcModule3.IsEnabled = 
					this.rgcModule4.IsEnabled = 
					this.rgcModule5.IsEnabled = 
					this.rgcModule7.IsEnabled = 
					this.rgcModule8.IsEnabled = 
					this.rgcModule9.IsEnabled =
					this.rgcModule10.IsEnabled =
						false;
					this.rgcModule2.Items.Remove(this.cmdMeasurementBeamFilter);
					this.rgcModule2.Items.Remove(this.cmdMeasurementBeamFixedSupportPointsFilter);
					this.rgcModule6.Items.Remove(this.cmdGuidewayVerticalInclOppInnerFilter);
					this.rgcModule6.Items.Remove(this.cmdGuidewayVerOneAboveOtherFilter);
				}
			} else {
				// Module 2
				this.cmdMeasurementBeamFilter.IsChecked = Config.LastSettings.IsFilterSetMeasuringBeam;
				this.cmdMeasurementBeamFixedSupportPointsFilter.IsChecked = Config.LastSettings.IsFilterSetMeasuringBeamFixedSupportPoints;

				// Module 3
				this.cmdSquarenessOuterFilter.IsChecked = Config.LastSettings.IsFilterSetSquarenessOuterAngle;
				this.cmdSquarenessInnerFilter.IsChecked = Config.LastSettings.IsFilterSetSquarenessInnerAngle;
				this.cmdSquarenessSCSAngleFilter.IsChecked = Config.LastSettings.IsFilterSetCalsariaScsAngle;
				this.cmdSquarenessSCSAngleWithTwistFilter.IsChecked = Config.LastSettings.IsFilterSetCalsariaScsAngleWithTwist;

				// Module 4
				this.cmdGridUjackFilter.IsChecked = Config.LastSettings.IsFilterSetGridUnionJack;
				this.cmdGridPartialFilter.IsChecked = Config.LastSettings.IsFilterSetGridPartial;

				// Module 7
				this.cmdSpindleFilter.IsChecked = Config.LastSettings.IsFilterSetSpindle;
				this.cmdWorkPlateFilter.IsChecked = Config.LastSettings.IsFilterSetWorkPlate;
				this.cmdRotaryPlateFilter.IsChecked = Config.LastSettings.IsFilterSetRoratyPlate;
				this.cmdSpindleToWorkPlateFilter.IsChecked = Config.LastSettings.IsFilterSetSpindleToWorkPlate;
				this.cmdSpindleToRotaryPlateFilter.IsChecked = Config.LastSettings.IsFilterSetSpindleToRotaryPlate;
				// Without disabled modules the wobble toggle is taken out of its gallery and its
				// IsChecked is not restored from the settings, unlike the other five module 7
				// toggles above.
				this.rgcModule7.Items.Remove(this.cmdWobbleFilter);

				// Module 8
				this.cmdPitchAndRollFilter.IsChecked = Config.LastSettings.IsFilterSetPitchAndRoll;
			}

			// FilterType decides which ribbon controls appear. Template types hide the user and
			// date controls because CreateFilter ignores those toggles for them; export types swap
			// OK and Delete for Export, Check all and Uncheck all and hide the view group.
			switch (this.filterType) {
				case enmFilterType.SavedMeasurements:
					// The search panel and box are shown for all four known types;
					// MeasurementTemplates leaves the search label at its XAML visibility, and
					// Unknown changes nothing at all.
					this.spFullTextSearch.Visibility = Visibility.Visible;
					this.lblFullTextSearch.Visibility = Visibility.Visible;
					this.txtFullTextSearch.Visibility = Visibility.Visible;
					break;
				case enmFilterType.MeasurementTemplates:
					// Hidden rather than Collapsed, so these controls still take up their space in
					// the ribbon layout.
					this.cmdUserFilter.Visibility = Visibility.Hidden;
					this.cboUser.Visibility = Visibility.Hidden;
					this.cmdDateBeginFilter.Visibility = Visibility.Hidden;
					this.cmdDateEndFilter.Visibility = Visibility.Hidden;
					this.dtpDateBegin.Visibility = Visibility.Hidden;
					this.dtpDateEnd.Visibility = Visibility.Hidden;
					this.spFullTextSearch.Visibility = Visibility.Visible;
					this.txtFullTextSearch.Visibility = Visibility.Visible;
					break;
				case enmFilterType.ExportMeasurements:
					// Export types have no OK button; the host gets the export through
					// ExportMeasurementsClicked instead.
					this.cmdOK.Visibility = Visibility.Hidden;
					this.cmdExport.Visibility = Visibility.Visible;
					this.cmdCheckAll.Visibility = Visibility.Visible;
					this.cmdUncheckAll.Visibility = Visibility.Visible;
					this.cmdDelete.Visibility = Visibility.Hidden;
					this.grpView.Visibility = Visibility.Hidden;
					this.spFullTextSearch.Visibility = Visibility.Visible;
					this.lblFullTextSearch.Visibility = Visibility.Visible;
					this.txtFullTextSearch.Visibility = Visibility.Visible;
					break;
				case enmFilterType.ExportMeasurementTemplates:
					this.cmdOK.Visibility = Visibility.Hidden;
					this.cmdExport.Visibility = Visibility.Visible;
					this.cmdCheckAll.Visibility = Visibility.Visible;
					this.cmdUncheckAll.Visibility = Visibility.Visible;
					this.cmdDelete.Visibility = Visibility.Hidden;
					this.grpView.Visibility = Visibility.Hidden;
					this.spFullTextSearch.Visibility = Visibility.Visible;
					this.lblFullTextSearch.Visibility = Visibility.Visible;
					this.txtFullTextSearch.Visibility = Visibility.Visible;
					this.cmdUserFilter.Visibility = Visibility.Hidden;
					this.cboUser.Visibility = Visibility.Hidden;
					this.cmdDateBeginFilter.Visibility = Visibility.Hidden;
					this.cmdDateEndFilter.Visibility = Visibility.Hidden;
					this.dtpDateBegin.Visibility = Visibility.Hidden;
					this.dtpDateEnd.Visibility = Visibility.Hidden;
					break;
				default:
					break;
			}

			// Cleared before the build so the builders may raise FilterChanged; the one query for
			// the restored state is then built here.
			blnIsInitializing = false;
			CreateSQL();
		}
		/// <summary>
		/// Rebuilds the non-full-text query from the current ribbon state, stores it in strSQL and
		/// lstParameters, lets the chosen builder raise FilterChanged and returns the new text,
		/// which may be null.
		/// </summary>
		public string CreateSQL () {
			// Reset so that CreateFilter ends with ORDER BY rather than an open "AND (" or "WHERE (".
			blnIsFullTextSearch = false;
			switch (this.FilterType) {
				case enmFilterType.SavedMeasurements:
					CreateSavedMeasurementSQL();
					break;
				case enmFilterType.MeasurementTemplates:
					CreateMeasurementTemplateSQL();
					break;
				// Export of measurements uses the same builder and query as browsing saved
				// measurements; only the ribbon buttons differ.
				case enmFilterType.ExportMeasurements:
					CreateSavedMeasurementSQL();
					break;
				case enmFilterType.ExportMeasurementTemplates:
					CreateSavedMeasurementTemplatesSQL();
					break;
				// Unknown builds nothing, so the previous strSQL is returned unchanged and no
				// event is raised.
				default:
					break;
			}
			return strSQL;
		}
		/// <summary>
		/// Builds the search query from txtFullTextSearch. The flag stays true after the build, but
		/// CreateSQL clears it before its own build, so the next ribbon change returns to the plain
		/// query without search conditions.
		/// </summary>
		public string CreateFullTextSearchSql () {
			blnIsFullTextSearch = true;
			// All four known types share one builder, which chooses its joins from filterType;
			// Unknown leaves strSQL as it was.
			switch (filterType) {
				case enmFilterType.MeasurementTemplates:
					CreateSaveMeasurementFullTextSearchSql();
					break;
				case enmFilterType.SavedMeasurements:
					CreateSaveMeasurementFullTextSearchSql();
					break;
				case enmFilterType.ExportMeasurements:
					CreateSaveMeasurementFullTextSearchSql();
					break;
				case enmFilterType.ExportMeasurementTemplates:
					CreateSaveMeasurementFullTextSearchSql();
					break;
				default:
					break;
			}
			// Selecting the text after the search lets the next typed query replace the old one
			// without clearing the box by hand.
			this.txtFullTextSearch.SelectAll();
			return strSQL;
		}

		/// <summary>
		/// Builds the browse and export query for saved measurements: each measurement joined to
		/// its user, optionally to a template row and to its figure rows, narrowed by CreateFilter.
		/// DISTINCT collapses the rows multiplied by the figure join, since no figure column is
		/// selected.
		/// </summary>
		private void CreateSavedMeasurementSQL () {
			// SelectedDate is nullable, so an empty picker gives a parameter with a null value;
			// the query only uses it when the matching date toggle adds its condition.
			SqlCeParameter param1 = new SqlCeParameter("@date_begin", SqlDbType.DateTime) { Value = this.dtpDateBegin.SelectedDate };
			SqlCeParameter param2 = new SqlCeParameter("@date_end", SqlDbType.DateTime) { Value = this.dtpDateEnd.SelectedDate };
			List<SqlCeParameter> parameters = new List<SqlCeParameter> { param1, param2 };

			// The constant 'False' is returned as is_selected for every row, alongside the stored
			// measurements.is_selected column selected further down.
			string sql = "SELECT DISTINCT 'False' as is_selected,";
			sql += "measurements.id,";
			sql += "measurements.name,";
			sql += "measurements.description,";
			sql += "measurements.company,";
			sql += "measurements.customer,";
			sql += "measurements.machine_type,";
			sql += "measurements.serial_number,";
			sql += "creation_date_time,";
			sql += "order_number,";
			sql += "measurements.date_time_begin,";
			sql += "measurements.date_time_end,";
			sql += "measurements.temperature_begin,";
			sql += "measurements.temperature_end,";
			sql += "measurements.temperature_top_begin,";
			sql += "measurements.temperature_top_end,";
			sql += "measurements.temperature_bottom_begin,";
			sql += "measurements.temperature_bottom_end,";
			sql += "measurements.dimension,";
			sql += "measurements.material,";
			sql += "measurements.condition,";
			sql += "measurements.cost_centre,";
			sql += "measurements.installation_site,";
			sql += "measurements.certificate_number,";
			sql += "measurements.humidity,";
			sql += "measurements.humidity_begin,";
			sql += "measurements.humidity_end,";
			sql += "measurements.a1,";
			sql += "measurements.a2,";
			sql += "measurements.a3,";
			sql += "measurements.a4,";
			sql += "measurements.a5,";
			sql += "measurements.a6,";
			sql += "measurements.a7,";
			sql += "measurements.a8,";
			sql += "measurements.a9,";
			sql += "measurements.is_completed,";
			sql += "measurements.is_selected,";
			sql += "(users.first_name + ' ' + users.last_name) as user_name ";
			sql += "FROM measurements ";
			// INNER JOIN means a measurement whose id_user matches no users row is left out of the
			// result.
			sql += "INNER JOIN users ON users.id = measurements.id_user ";
			// LEFT JOIN keeps measurements that have no template row, so this query is not limited
			// to templates.
			sql += "LEFT JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
			sql += "LEFT JOIN measurement_figures ON measurement_figures.id_measurement = measurements.ID ";
			// CreateFilter also saves the ribbon state to Config on each call, so building a query
			// persists the filters even when the text is then replaced by null.
			sql += CreateFilter();
			// When no filters are set the SQL WHERE 1=2 leads to empty result set. WHERE 1=1 returns ALL measurements
			if (!this.IsAnyFilterSet()) { sql = null; }

			// Stored before FilterChanged fires, so a handler reading SQL or Parameters sees the
			// values it receives.
			strSQL = sql;
			lstParameters = parameters;

			// Not raised during initialization; InitControls clears the flag before its final
			// build, so the host still receives one initial query.
			if ( (FilterChanged != null) && (!blnIsInitializing)) {
				FilterChanged(this, enmFilterType.SavedMeasurements, sql, parameters);
			}
		}
		/// <summary>
		/// Builds the export query for templates: the INNER JOIN on measurement_templates keeps
		/// only measurements that have a template row, and the LEFT JOIN on users keeps templates
		/// whose user is missing. The date_time_begin and date_time_end columns are not selected
		/// here.
		/// </summary>
		private void CreateSavedMeasurementTemplatesSQL () {
			string sql = "SELECT DISTINCT 'False' as is_selected,";
			sql += "measurements.id,";
			sql += "measurements.name,";
			sql += "measurements.description,";
			sql += "measurements.company,";
			sql += "measurements.customer,";
			sql += "measurements.machine_type,";
			sql += "measurements.serial_number,";
			sql += "creation_date_time,";
			sql += "order_number,";
			sql += "measurements.temperature_begin,";
			sql += "measurements.temperature_end,";
			sql += "measurements.temperature_top_begin,";
			sql += "measurements.temperature_top_end,";
			sql += "measurements.temperature_bottom_begin,";
			sql += "measurements.temperature_bottom_end,";
			sql += "measurements.dimension,";
			sql += "measurements.material,";
			sql += "measurements.condition,";
			sql += "measurements.cost_centre,";
			sql += "measurements.installation_site,";
			sql += "measurements.certificate_number,";
			sql += "measurements.humidity,";
			sql += "measurements.humidity_begin,";
			sql += "measurements.humidity_end,";
			sql += "measurements.a1,";
			sql += "measurements.a2,";
			sql += "measurements.a3,";
			sql += "measurements.a4,";
			sql += "measurements.a5,";
			sql += "measurements.a6,";
			sql += "measurements.a7,";
			sql += "measurements.a8,";
			sql += "measurements.a9,";
			sql += "measurements.is_completed,";
			sql += "measurements.is_selected,";
			sql += "(users.first_name + ' ' + users.last_name) as user_name ";
			sql += "FROM measurements ";
			sql += "LEFT JOIN users ON users.id = measurements.id_user ";
			sql += "INNER JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id ";
			sql += "LEFT JOIN measurement_figures ON measurement_figures.id_measurement = measurements.ID ";
			sql += CreateFilter();
			// When no filters are set the SQL WHERE 1=2 leads to empty result set. WHERE 1=1 returns ALL measurements
			if (!this.IsAnyFilterSet()) { sql = null; }

			strSQL = sql;
			// CreateFilter never adds user or date conditions for this filter type, so no
			// parameters are needed and a new empty list is stored.
			lstParameters = new List<SqlCeParameter>();

			if ((FilterChanged != null) && (!blnIsInitializing)) {
				FilterChanged(this, enmFilterType.SavedMeasurements, sql, lstParameters);
			}
		}
		/// <summary>
		/// Builds the full-text query for any of the four types. The search conditions are ORed
		/// over user names and the measurement text columns, then ANDed with whatever figure, user
		/// and date filters CreateFilter produced; unlike the other builders it never stores null.
		/// </summary>
		private void CreateSaveMeasurementFullTextSearchSql () {
			// Asterisks become SQL wildcards, so "mach*" becomes "mach%".
			string searchText = this.txtFullTextSearch.Text.Trim().Replace("*", "%");
			// An empty or blank box becomes "%", which turns every comparison into LIKE '%' and so
			// matches every non-null value.
			if (searchText == "") { searchText = "%"; }
			// Without a wildcard each comparison is exact: "alpha beta" matches only when a column
			// equals the whole text, or when first_name equals "alpha" and last_name equals
			// "beta".
			bool blnLike = searchText.Contains("%");
			string strOperator = blnLike ? " LIKE " : "=";

			SqlCeParameter param1 = new SqlCeParameter("@date_begin", SqlDbType.DateTime) { Value = this.dtpDateBegin.SelectedDate };
			SqlCeParameter param2 = new SqlCeParameter("@date_end", SqlDbType.DateTime) { Value = this.dtpDateEnd.SelectedDate };
			SqlCeParameter param3 = new SqlCeParameter("@search_text", SqlDbType.NVarChar) { Value = searchText };
			// The text is split on single spaces; with no space both parts equal the whole text.
			// For "a b c" the first part is "a" and the last "c", so a middle word plays no part
			// in the name-pair condition.
			SqlCeParameter param4 = new SqlCeParameter("@search_first", SqlDbType.NVarChar) { Value = searchText.Split(' ').First() };
			SqlCeParameter param5 = new SqlCeParameter("@search_last", SqlDbType.NVarChar) { Value = searchText.Split(' ').Last() };
			List<SqlCeParameter> parameters = new List<SqlCeParameter> { param1, param2, param3, param4, param5 };

			string sql = "SELECT DISTINCT 'False' as is_selected,";
			sql += "measurements.id,";
			sql += "measurements.name,";
			sql += "measurements.description,";
			sql += "measurements.company,";
			sql += "measurements.customer,";
			sql += "measurements.machine_type,";
			sql += "measurements.serial_number,";
			sql += "creation_date_time,";
			sql += "order_number,";
			sql += "measurements.date_time_begin,";
			sql += "measurements.date_time_end,";
			sql += "measurements.temperature_begin,";
			sql += "measurements.temperature_end,";
			sql += "measurements.temperature_top_begin,";
			sql += "measurements.temperature_top_end,";
			sql += "measurements.temperature_bottom_begin,";
			sql += "measurements.temperature_bottom_end,";
			sql += "measurements.dimension,";
			sql += "measurements.material,";
			sql += "measurements.condition,";
			sql += "measurements.cost_centre,";
			sql += "measurements.installation_site,";
			sql += "measurements.certificate_number,";
			sql += "measurements.humidity,";
			sql += "measurements.humidity_begin,";
			sql += "measurements.humidity_end,";
			sql += "measurements.a1,";
			sql += "measurements.a2,";
			sql += "measurements.a3,";
			sql += "measurements.a4,";
			sql += "measurements.a5,";
			sql += "measurements.a6,";
			sql += "measurements.a7,";
			sql += "measurements.a8,";
			sql += "measurements.a9,";
			sql += "measurements.is_completed,";
			sql += "measurements.is_selected,";
			sql += "(users.first_name + ' ' + users.last_name) as user_name, ";
			sql += "version_key ";
			sql += "FROM measurements ";
			// Template types LEFT JOIN users so templates without a matching user still appear,
			// and INNER JOIN measurement_templates so only templates appear; the measurement types
			// require a user and do not join templates at all.
			sql += (filterType == enmFilterType.MeasurementTemplates || filterType == enmFilterType.ExportMeasurementTemplates) ? "LEFT" : "INNER";
			sql += " JOIN users ON users.id = measurements.id_user ";
			sql += (filterType == enmFilterType.MeasurementTemplates || filterType == enmFilterType.ExportMeasurementTemplates) ? " INNER JOIN measurement_templates ON measurement_templates.id_measurement = measurements.id " : "";
			sql += "LEFT JOIN measurement_figures ON measurement_figures.id_measurement = measurements.ID ";
			// CreateFilter leaves "AND (", or "WHERE (" when no filter is set, open here. The OR list
			// below fills that parenthesis, and the ")" after it closes it.
			sql += CreateFilter();
			// These conditions fill the parenthesis CreateFilter left open. Each uses the same
			// operator, so a wildcard anywhere in the text turns every comparison into LIKE.
			sql += "users.first_name" + strOperator + "@search_text ";
			sql += "OR users.last_name" + strOperator + "@search_text ";
			// Lets a full name typed as first and last name match the two user columns together
			// rather than a single column.
			sql += "OR (users.first_name" + strOperator + "@search_first AND users.last_name" + strOperator + "@search_last) ";
			sql += "OR measurements.name" + strOperator + "@search_text ";
			sql += "OR measurements.company" + strOperator + "@search_text ";
			sql += "OR measurements.customer" + strOperator + "@search_text ";
			sql += "OR measurements.order_number" + strOperator + "@search_text ";
			sql += "OR measurements.machine_type" + strOperator + "@search_text ";
			sql += "OR measurements.serial_number" + strOperator + "@search_text ";
			sql += "OR measurements.description" + strOperator + "@search_text ";
			sql += "OR measurements.temperature_begin" + strOperator + "@search_text ";
			sql += "OR measurements.temperature_end" + strOperator + "@search_text ";
			sql += "OR measurements.temperature_top_begin" + strOperator + "@search_text ";
			sql += "OR measurements.temperature_top_end" + strOperator + "@search_text ";
			sql += "OR measurements.temperature_bottom_begin" + strOperator + "@search_text ";
			sql += "OR measurements.temperature_bottom_end" + strOperator + "@search_text ";
			sql += "OR measurements.dimension" + strOperator + "@search_text ";
			sql += "OR measurements.material" + strOperator + "@search_text ";
			sql += "OR measurements.condition" + strOperator + "@search_text ";
			sql += "OR measurements.cost_centre" + strOperator + "@search_text ";
			sql += "OR measurements.installation_site" + strOperator + "@search_text ";
			sql += "OR measurements.certificate_number" + strOperator + "@search_text ";
			sql += "OR measurements.humidity" + strOperator + "@search_text ";
			sql += "OR measurements.humidity_begin" + strOperator + "@search_text ";
			sql += "OR measurements.humidity_end" + strOperator + "@search_text ";
			sql += "OR measurements.a1" + strOperator + "@search_text ";
			sql += "OR measurements.a2" + strOperator + "@search_text ";
			sql += "OR measurements.a3" + strOperator + "@search_text ";
			sql += "OR measurements.a4" + strOperator + "@search_text ";
			sql += "OR measurements.a5" + strOperator + "@search_text ";
			sql += "OR measurements.a6" + strOperator + "@search_text ";
			sql += "OR measurements.a7" + strOperator + "@search_text ";
			sql += "OR measurements.a8" + strOperator + "@search_text ";
			sql += "OR measurements.a9" + strOperator + "@search_text ";
			// Closes the parenthesis that CreateFilter opened with "WHERE (" or "AND (".
			sql += ")";
			// ORDER BY is appended here because CreateFilter leaves it out in full-text mode.
			sql += " ORDER BY id DESC";

			strSQL = sql;
			lstParameters = parameters;

			// Passes the raw search box text as searchText, so the host gets what the user typed
			// rather than the wildcard form.
			if (!blnIsInitializing) {
				FilterChanged(this, enmFilterType.SavedMeasurements, sql, lstParameters, this.txtFullTextSearch.Text);
			}
		}
		
		/// <summary>
		/// Builds the query that lists templates by id, name, description and version_key. Both
		/// joins are INNER, so a template appears only when it has at least one figure row; user
		/// and date filters are never applied for this type.
		/// </summary>
		private void CreateMeasurementTemplateSQL () {
			SqlCeParameter param1 = new SqlCeParameter("@date_begin", SqlDbType.DateTime) { Value = this.dtpDateBegin.SelectedDate };
			SqlCeParameter param2 = new SqlCeParameter("@date_end", SqlDbType.DateTime) { Value = this.dtpDateEnd.SelectedDate };
			List<SqlCeParameter> parameters = new List<SqlCeParameter> { param1, param2 };

			string sql = "SELECT DISTINCT measurements.id, measurements.name, measurements.description, version_key   ";
			sql += "FROM measurements ";
			sql += "INNER JOIN measurement_templates ON measurement_templates.id_measurement =  measurements.id ";
			// Figure rows are required here, so a template whose figures are all filtered out by
			// CreateFilter drops from the list.
			sql += "INNER JOIN measurement_figures ON measurement_figures.id_measurement = measurements.id ";
			sql += CreateFilter();
			// When no filters are set the SQL WHERE 1=2 leads to empty result set (Example: User right does not match). WHERE 1=1 returns ALL measurements
			if (!this.IsAnyFilterSet()) { sql = null; }

			strSQL = sql;
			lstParameters = parameters;

			// Has no blnIsInitializing test; the change handlers skip CreateSQL during
			// initialization, so this is first reached from the final build in InitControls.
			if (FilterChanged != null) {
				FilterChanged(this, enmFilterType.MeasurementTemplates, sql, parameters);
			}
		}
		/// <summary>
		/// Returns the WHERE clause and tail of the query from the toggle states and saves those
		/// states. It has to run after the IsChecked values are final, because both the SQL and
		/// Config.LastSettings are taken from them at this moment.
		/// </summary>
		private string CreateFilter () {
			string strFilter = "";
			// With nothing set, the figure, user and date parts are all skipped, leaving only
			// ORDER BY or the open parenthesis below.
			if (this.IsAnyFilterSet()) {
				// Each checked figure toggle adds "OR base_figure_id = n", n being its
				// enmBaseFigures value as a short. With line and circle checked the result is
				// "WHERE (1=2 OR base_figure_id =<Line> OR base_figure_id = <Circle> ) "; the
				// leading 1=2 lets every term start with OR.
				strFilter += cmdLineFilter.IsChecked.Value ? "OR base_figure_id =" + ((short)enmBaseFigures.Line).ToString() + " " : "";
				strFilter += cmdParallels2Filter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsTwoLines).ToString() + " " : "";
				strFilter += cmdParallels3Filter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsThreeLines).ToString() + " " : "";
				strFilter += cmdParallels4Filter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsFourLines).ToString() + " " : "";
				strFilter += cmdLineWithTwistFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.LineWithTwist).ToString() + " " : "";
				strFilter += cmdParallelsWithTwist2Filter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsWithTwistTwoLines).ToString() + " " : "";
				strFilter += cmdParallelsWithTwist3Filter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsWithTwistThreeLines).ToString() + " " : "";
				strFilter += cmdParallelsWithTwist4Filter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsWithTwistFourLines).ToString() + " " : "";
				strFilter += cmdLineWithTwist2DFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.LineWithTwist2D).ToString() + " " : "";
				strFilter += cmdParallelsWithTwist2DTwoLinesFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsWithTwistTwoLines2D).ToString() + " " : "";
				strFilter += cmdParallelsWithTwist2DThreeLinesFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsWithTwistThreeLines2D).ToString() + " " : "";
				strFilter += cmdParallelsWithTwist2DFourLinesFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsWithTwistFourLines2D).ToString() + " " : "";
				strFilter += cmdMeasurementBeamFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.MeasurementBeam).ToString() + " " : "";
				strFilter += cmdMeasurementBeamFixedSupportPointsFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.MeasurementBeamFixedSupportPoints).ToString() + " " : "";
				strFilter += cmdSquarenessOuterFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.SquarenessOuterAngle).ToString() + " " : "";
				strFilter += cmdSquarenessInnerFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.SquarenessInnerAngle).ToString() + " " : "";
				strFilter += cmdSquarenessSCSAngleFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.SquarenessCalsariaScsAngle).ToString() + " " : "";
				strFilter += cmdSquarenessSCSAngleWithTwistFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.SquarenessCalsariaScsAngleWithTwist).ToString() + " " : "";
				strFilter += cmdParallelsVerticalSideBySideFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsVerSideBySide).ToString() + " " : "";
				strFilter += cmdParallelsVerticalOppositeInnerFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ParallelsVerInclInnerVertical).ToString() + " " : "";
				strFilter += cmdGridFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.Grid).ToString() + " " : "";
				// The partial-grid toggle matches only grid figures flagged partial; if the plain
				// grid toggle is also on, its term already covers those rows.
				strFilter += cmdGridPartialFilter.IsChecked.Value ? "OR (base_figure_id = " + ((short)enmBaseFigures.Grid).ToString() + " AND is_partial=1) " : "";
				strFilter += cmdGridUjackFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GridUnionJack).ToString() + " " : "";
				strFilter += cmdCircleFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.Circle).ToString() + " " : "";
				strFilter += cmdCircleWithTwistFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CircleWithTwist).ToString() + " " : "";
				strFilter += cmdPitchAndRollFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.PitchAndRoll).ToString() + " " : "";
				strFilter += cmdGuidewaySingleHorFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GuidewayHorSingle).ToString() + " " : "";
				strFilter += cmdGuidewaySingleVerFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GuidewayVerSingle).ToString() + " " : "";
				strFilter += cmdGuidewayHorFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GuidewayHorizontal).ToString() + " " : "";
				strFilter += cmdGuidewayVerSideBySideFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GuidewayVerInclX).ToString() + " " : "";
				strFilter += cmdGuidewayVerticalInclOppInnerFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GuidewayVerInclOppInner).ToString() + " " : "";
				strFilter += cmdGuidewayVerOneAboveOtherFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.GuidewayVerOneAboveOther).ToString() + " " : "";
				strFilter += cmdCoplanarity2CirclesFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CoplanarityTwoCircles).ToString() + " " : "";
				strFilter += cmdCoplanarity2GridsFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CoplanarityTwoGrids).ToString() + " " : "";
				strFilter += cmdCoplanarity3GridsFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CoplanarityThreeGrids).ToString() + " " : "";
				strFilter += cmdCoplanarity4GridsFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CoplanarityFourGrids).ToString() + " " : "";
				strFilter += cmdCoplanarity5GridsFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CoplanarityFiveGrids).ToString() + " " : "";
				strFilter += cmdCoplanarity6GridsFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.CoplanaritySixGrids).ToString() + " " : "";
				strFilter += cmdSpindleFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.Spindle).ToString() + " " : "";
				strFilter += cmdWorkPlateFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.WorkPlate).ToString() + " " : "";
				strFilter += cmdRotaryPlateFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.RotaryPlate).ToString() + " " : "";
				strFilter += cmdSpindleToWorkPlateFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.SpindleToWorkPlate).ToString() + " " : "";
				strFilter += cmdSpindleToRotaryPlateFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.SpindleToRotaryPlate).ToString() + " " : "";
				strFilter += cmdWobbleFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.Wobble).ToString() + " " : "";
				strFilter += cmdComplexFigureFilter.IsChecked.Value ? "OR base_figure_id = " + ((short)enmBaseFigures.ComplexFigures).ToString() + " " : "";
				// An empty figure list while IsAnyFilterSet is true means only the user or date
				// toggles are on; WHERE 1=1 then lets their AND conditions stand alone.
				strFilter = strFilter == "" ? "WHERE 1=1 " : "WHERE (1=2 " + strFilter + ") ";

				// Template types get no user or date restriction; their queries join users only
				// optionally or not at all.
				if ((this.FilterType != enmFilterType.ExportMeasurementTemplates)
					&& (this.FilterType != enmFilterType.MeasurementTemplates)) {
					// The selected user's ID is written into the text as a literal rather than a
					// parameter; nothing is added when no user is selected, even if the toggle is
					// on.
					strFilter += cboUser.SelectedItem != null ? (this.cmdUserFilter.IsChecked.Value ? "AND users.id = " + ((CUser)cboUser.SelectedItem).ID.ToString() + " " : "") : "";
					// Date conditions refer to @date_begin and @date_end, which each measurement
					// builder adds to its parameter list. The start bound checks date_time_begin
					// and the end bound checks date_time_end.
					strFilter += this.cmdDateBeginFilter.IsChecked.Value ? "AND measurements.date_time_begin >= @date_begin " : "";
					strFilter += this.cmdDateEndFilter.IsChecked.Value ? "AND measurements.date_time_end <= @date_end " : "";
				}
			}
			// In full-text mode the result ends in an open "AND (", or "WHERE (" when no filter is
			// set. The caller must append the OR list of search columns, the closing parenthesis
			// and its own ORDER BY. Otherwise the ORDER BY is appended here.
			if (blnIsFullTextSearch) {
				strFilter += (strFilter == "") ? "WHERE (" : "AND (";
			} else {
				strFilter += "ORDER BY id DESC ";
			}

			// From here on each call writes all toggle states, the user name and both dates to
			// Config.LastSettings and saves the configuration, so each query build, including a
			// search, writes the configuration.
			Config.LastSettings.IsFilterSetLine = this.cmdLineFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsTwoLines = this.cmdParallels2Filter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsThreeLines = this.cmdParallels3Filter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsFourLines = this.cmdParallels4Filter.IsChecked.Value;
			Config.LastSettings.IsFilterSetLineWithTwist = this.cmdLineWithTwistFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsWithTwistTwoLines = this.cmdParallelsWithTwist2Filter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsWithTwistThreeLines = this.cmdParallelsWithTwist3Filter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsWithTwistFourLines = this.cmdParallelsWithTwist4Filter.IsChecked.Value;
			Config.LastSettings.IsFilterSetLineWithTwist2D = this.cmdLineWithTwist2DFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsWithTwistTwoLines2D = this.cmdParallelsWithTwist2DTwoLinesFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsWithTwistThreeLines2D = this.cmdParallelsWithTwist2DThreeLinesFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsWithTwistFourLines2D = this.cmdParallelsWithTwist2DFourLinesFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetMeasuringBeam = this.cmdMeasurementBeamFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetMeasuringBeamFixedSupportPoints = this.cmdMeasurementBeamFixedSupportPointsFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetSquarenessOuterAngle = this.cmdSquarenessOuterFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetSquarenessInnerAngle = this.cmdSquarenessInnerFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCalsariaScsAngle = this.cmdSquarenessSCSAngleFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCalsariaScsAngleWithTwist = this.cmdSquarenessSCSAngleWithTwistFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsVerSideBySide = this.cmdParallelsVerticalSideBySideFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetParallelsVerOppInner = this.cmdParallelsVerticalOppositeInnerFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGrid = this.cmdGridFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGridPartial = this.cmdGridPartialFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGridUnionJack = this.cmdGridUjackFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCircle = this.cmdCircleFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCircleWithTwist = this.cmdCircleWithTwistFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetPitchAndRoll = this.cmdPitchAndRollFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGuidewayHorSingle = this.cmdGuidewaySingleHorFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGuidewayVerSingle = this.cmdGuidewaySingleVerFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGuidewayHorizontal = this.cmdGuidewayHorFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGuidewayVerInclX = this.cmdGuidewayVerSideBySideFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGuidewayVerInclOppInner = this.cmdGuidewayVerticalInclOppInnerFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetGuidewayVerOneAboveOther = this.cmdGuidewayVerOneAboveOtherFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCoplanarityTwoCircles = this.cmdCoplanarity2CirclesFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCoplanarityTwoGrids = this.cmdCoplanarity2GridsFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCoplanarityThreeGrids = this.cmdCoplanarity3GridsFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCoplanarityFourGrids = this.cmdCoplanarity4GridsFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCoplanarityFiveGrids = this.cmdCoplanarity5GridsFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetCoplanaritySixGrids = this.cmdCoplanarity6GridsFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetSpindle = this.cmdSpindleFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetWorkPlate = this.cmdWorkPlateFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetRoratyPlate = this.cmdRotaryPlateFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetSpindleToWorkPlate = this.cmdSpindleToWorkPlateFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetSpindleToRotaryPlate = this.cmdSpindleToRotaryPlateFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetWobble = this.cmdWobbleFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetComplexFigure = this.cmdComplexFigureFilter.IsChecked.Value;
			Config.LastSettings.IsFilterSetUserName = this.cmdUserFilter.IsChecked.Value;
			// May be null in the case of measurement templates
			if (cboUser.SelectedItem != null) {
				Config.LastSettings.FilterUserName = ((CUser)cboUser.SelectedItem).FirstNameLastName;
			}
			Config.LastSettings.IsFilterSetDateFrom = this.cmdDateBeginFilter.IsChecked.Value;
			// An empty picker is stored as DateTime.MinValue, which InitControls turns back into
			// today on the next load.
			Config.LastSettings.FilterDateFrom = Convert.ToDateTime(this.dtpDateBegin.SelectedDate);
			Config.LastSettings.IsFilterSetDateTo = this.cmdDateEndFilter.IsChecked.Value;
			Config.LastSettings.FilterDateTo = Convert.ToDateTime(this.dtpDateEnd.SelectedDate);
			// Only modified settings are written, following the ConfigurationSaveMode value passed
			// here.
			Config.Save(System.Configuration.ConfigurationSaveMode.Modified);
			return strFilter;
		}
		/// <summary>
		/// True as soon as any figure toggle or the user, begin-date or end-date toggle is checked,
		/// testing them in order and stopping at the first. IsChecked.Value needs each toggle to
		/// hold true or false, not null. The builders store null SQL when this is false.
		/// </summary>
		public bool IsAnyFilterSet () {
			 // Modules
			if (cmdLineFilter.IsChecked.Value) { return true; }
			else if (cmdParallels2Filter.IsChecked.Value) { return true; }
			else if (cmdParallels3Filter.IsChecked.Value) { return true; }
			else if (cmdParallels4Filter.IsChecked.Value) { return true; }
			else if (cmdLineWithTwistFilter.IsChecked.Value) { return true; }
			else if (cmdParallelsWithTwist2Filter.IsChecked.Value) { return true; }
			else if (cmdParallelsWithTwist3Filter.IsChecked.Value) { return true; }
			else if (cmdParallelsWithTwist4Filter.IsChecked.Value) { return true; }
			else if (cmdLineWithTwist2DFilter.IsChecked.Value) { return true; }
			else if (cmdParallelsWithTwist2DTwoLinesFilter.IsChecked.Value) { return true; }
			else if (cmdParallelsWithTwist2DThreeLinesFilter.IsChecked.Value) { return true; }
			else if (cmdParallelsWithTwist2DFourLinesFilter.IsChecked.Value) { return true; }
			else if (cmdMeasurementBeamFilter.IsChecked.Value) { return true; }
			else if (cmdMeasurementBeamFixedSupportPointsFilter.IsChecked.Value) { return true; }
			else if (cmdSquarenessInnerFilter.IsChecked.Value) { return true; }
			else if (cmdSquarenessOuterFilter.IsChecked.Value) { return true; }
			else if (cmdSquarenessSCSAngleFilter.IsChecked.Value) { return true; }
			else if (cmdSquarenessSCSAngleWithTwistFilter.IsChecked.Value) { return true; }
			else if (cmdParallelsVerticalSideBySideFilter.IsChecked.Value) { return true; }
			else if (cmdParallelsVerticalOppositeInnerFilter.IsChecked.Value) { return true; }
			else if (cmdGridFilter.IsChecked.Value) { return true; }
			else if (cmdGridPartialFilter.IsChecked.Value) { return true; }
			else if (cmdGridUjackFilter.IsChecked.Value) { return true; }
			else if (cmdCircleFilter.IsChecked.Value) { return true; }
			else if (cmdCircleWithTwistFilter.IsChecked.Value) { return true; }
			else if (cmdGuidewaySingleHorFilter.IsChecked.Value) { return true; }
			else if (cmdGuidewaySingleVerFilter.IsChecked.Value) { return true; }
			else if (cmdGuidewayHorFilter.IsChecked.Value) { return true; }
			else if (cmdGuidewayVerSideBySideFilter.IsChecked.Value) { return true; }
			else if (cmdGuidewayVerticalInclOppInnerFilter.IsChecked.Value) { return true; }
			else if (cmdGuidewayVerOneAboveOtherFilter.IsChecked.Value) { return true; }
			else if (cmdPitchAndRollFilter.IsChecked.Value) { return true; }
			else if (cmdCoplanarity2CirclesFilter.IsChecked.Value) { return true; }
			else if (cmdCoplanarity2GridsFilter.IsChecked.Value) { return true; }
			else if (cmdCoplanarity3GridsFilter.IsChecked.Value) { return true; }
			else if (cmdCoplanarity4GridsFilter.IsChecked.Value) { return true; }
			else if (cmdCoplanarity5GridsFilter.IsChecked.Value) { return true; }
			else if (cmdCoplanarity6GridsFilter.IsChecked.Value) { return true; }
			else if (cmdSpindleFilter.IsChecked.Value) { return true; }
			else if (cmdWorkPlateFilter.IsChecked.Value) { return true; }
			else if (cmdRotaryPlateFilter.IsChecked.Value) { return true; }
			else if (cmdSpindleToWorkPlateFilter.IsChecked.Value) { return true; }
			else if (cmdSpindleToRotaryPlateFilter.IsChecked.Value) { return true; }
			else if (cmdWobbleFilter.IsChecked.Value) { return true; }
			else if (cmdComplexFigureFilter.IsChecked.Value) { return true; }
				// Set filters
			else if (cmdUserFilter.IsChecked.Value) { return true; }
			else if (cmdDateBeginFilter.IsChecked.Value) { return true; }
			else if (cmdDateEndFilter.IsChecked.Value) { return true; }
			else { return false; }
		}
		/// <summary>
		/// When a filter button is pressed, a preselected filter button with the same image is added to the preselected filter set unless one is already there.
		/// When a filter button is released, its preselected filter buttons are removed from the set. With disabled modules the last preselected filter
		/// cannot be released; the filter button is pressed again instead.
		/// </summary>
		/// <param name="sender"></param>
		public void AddRemoveSelectedFilterButton (object sender) {
			// sender has to be a RibbonToggleButton; cmdFilter_CheckedUnchecked passes its own
			// sender straight through.
			RibbonToggleButton tbFilter = (RibbonToggleButton)sender;
			// Reset on each call so that only the revert branch below can keep
			// cmdFilter_CheckedUnchecked from rebuilding the query.
			blnCreateSQL = true;

			// Filter state changed to pressed. Add a new preselected filter button.
			if (tbFilter.IsChecked.Value) {
				// The preselected button is a 32-pixel copy of the toggle's large image with no
				// margin or padding; its Tag points back at the toggle so RemoveFilter can release
				// it.
				RibbonButton rb = new RibbonButton();
				rb.LargeImageSource = tbFilter.LargeImageSource;
				rb.Width = 32;
				rb.Height = 32;
				rb.Tag = tbFilter;
				rb.Margin = new Thickness(0);
				rb.Padding = new Thickness(0);
				// The click handler routes a press on this small button to RemoveFilter.
				rb.Click += rb_Click;

				// Cannot add it multiple times.
				Boolean found = false;
				// Duplicates are found by comparing image sources, not toggles, so two toggles
				// that share an image source yield one button, whose Tag is the toggle pressed
				// first.
				foreach (RibbonButton but in this.wpSetFilter.Children) {
					if (but.LargeImageSource == rb.LargeImageSource) {
						found = true;
						break;
					}
				}
				if (found == false) {
					this.wpSetFilter.Children.Add(rb);
				}
				// The preselected group is shown while buttons remain and collapsed once the row
				// is empty.
				this.grpSetFilter.Visibility = (this.wpSetFilter.Children.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
			} else {
				// With disabled modules the last preselected filter button cannot be deselected
				List<UIElement> lstChildren = this.wpSetFilter.Children.Cast<UIElement>().ToList();
				// Collects the buttons whose Tag is this toggle. A toggle whose button was skipped
				// as a duplicate owns none, so releasing it removes nothing from the row.
				List<UIElement> lst = lstChildren.FindAll(e => ((RibbonButton)e).Tag.Equals(tbFilter));
				// When modules are disabled and no other buttons would remain, including an
				// already empty row, the release is undone and the method returns without changing
				// the row.
				if (this.blnDisableModules && (lstChildren.Except(lst).Count() == 0)) {
					// Checking the toggle again restores the state the row still shows.
					tbFilter.IsChecked = true;
					// Preventing filter changed event regeneration
					blnCreateSQL = false;
					return;
				}
				foreach (UIElement rb in lst) {
					this.wpSetFilter.Children.Remove(rb);
				}
				this.grpSetFilter.Visibility = (this.wpSetFilter.Children.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		/// <summary>
		/// Removes the pressed preselected filter button from the preselected filter set and releases its filter button.
		/// With disabled modules the last preselected filter button is kept.
		/// </summary>
		/// <param name="sender"></param>
		public void RemoveFilter(object sender) {
			// With disabled modules a single remaining button cannot be removed, matching the
			// last-filter rule in AddRemoveSelectedFilterButton.
			if (this.blnDisableModules && wpSetFilter.Children.Count == 1) { return; }

			RibbonButton rb = (RibbonButton)sender;
			wpSetFilter.Children.Remove(rb);
			// Buttons made by AddRemoveSelectedFilterButton always carry their toggle in Tag; a
			// button without one is only taken out of the row.
			if (rb.Tag != null) {
				RibbonToggleButton tbFilter = (RibbonToggleButton)rb.Tag;
				// Releasing the toggle leaves any further work, such as rebuilding the query, to
				// the toggle's own Unchecked handling.
				tbFilter.IsChecked = false;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs InitControls once the visual tree exists, after Ribbon_Initialized has translated
		/// the labels.
		/// </summary>
		private void Ribbon_Loaded (object sender, RoutedEventArgs e) {
			// Exceptions from InitControls are caught and ignored; setup then stops where it
			// failed, with blnIsInitializing still true and no initial query built.
			try {
				InitControls();
			} catch { }
		}
		/// <summary>
		/// Initialized fires before Loaded, so labels are translated before InitControls runs.
		/// </summary>
		private void Ribbon_Initialized (object sender, EventArgs e) {
			this.Translate();
		}

		/// <summary>
		/// Click relays carry this control as sender and the original event args.
		/// </summary>
		private void cmdOK_Click (object sender, RoutedEventArgs e) {
			if (this.OkButtonClicked != null) { this.OkButtonClicked(this, e); }
		}
		private void cmdCancel_Click (object sender, RoutedEventArgs e) {
			if (this.CancelButtonClicked != null) { this.CancelButtonClicked(this, e); }
		}
		private void cmdDelete_Click (object sender, RoutedEventArgs e) {
			if (this.DeleteButtonClicked != null) { this.DeleteButtonClicked(this, e); }
		}
		private void cmdShowLargeIcons_Click (object sender, RoutedEventArgs e) {
			if (this.LargeIconsButtonClicked != null) { this.LargeIconsButtonClicked(this, e); }
		}
		private void cmdShowSmallIcons_Click (object sender, RoutedEventArgs e) {
			if (this.SmallIconsButtonClicked != null) { this.SmallIconsButtonClicked(this, e); }
		}
		private void cmdShowDetails_Click (object sender, RoutedEventArgs e) {
			if (this.DetailsButtonClicked != null) { this.DetailsButtonClicked(this, e); }
		}

		/// <summary>
		/// Shared handler for figure toggles: the preselected row is updated first so that the
		/// revert rule can cancel the change, and the query is rebuilt only after loading, outside
		/// initialization and when no revert happened.
		/// </summary>
		private void cmdFilter_CheckedUnchecked (object sender, RoutedEventArgs e) {
			// Item is added or removed from the set of preselected filter items
			AddRemoveSelectedFilterButton(sender);
			// IsLoaded keeps checked events raised before Loaded from building queries while the
			// toggles are still being restored.
			if (this.IsLoaded && (!blnIsInitializing) && blnCreateSQL) {
				this.CreateSQL();
			}
		}

		/// <summary>
		/// The user combo is usable only while the user toggle is checked; in both handlers the
		/// query is rebuilt so the users.id condition is added or dropped.
		/// </summary>
		private void cmdUserFilter_Checked (object sender, RoutedEventArgs e) {
			this.cboUser.IsEnabled = true;
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		private void cmdUserFilter_Unchecked (object sender, RoutedEventArgs e) {
			this.cboUser.IsEnabled = false;
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		/// <summary>
		/// Rebuilds even when the user toggle is off; CreateFilter then adds no condition but still
		/// saves the newly selected name.
		/// </summary>
		private void cboUser_SelectionChanged (object sender, SelectionChangedEventArgs e) {
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}

		/// <summary>
		/// Same pattern as the user toggle: the begin-date picker follows the toggle and the query
		/// is rebuilt to add or drop the date_time_begin bound.
		/// </summary>
		private void cmdDateBeginFilter_Checked (object sender, RoutedEventArgs e) {
			this.dtpDateBegin.IsEnabled = true;
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		/// <summary>
		/// Disabling the picker keeps its date, which CreateFilter still saves, so it returns when
		/// the toggle is checked again.
		/// </summary>
		private void cmdDateBeginFilter_Unchecked (object sender, RoutedEventArgs e) {
			this.dtpDateBegin.IsEnabled = false;
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		/// <summary>
		/// End-date counterpart of the begin-date handlers, adding or dropping the date_time_end
		/// bound.
		/// </summary>
		private void cmdDateEndFilter_Checked (object sender, RoutedEventArgs e) {
			this.dtpDateEnd.IsEnabled = true;
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		private void cmdDateEndFilter_Unchecked (object sender, RoutedEventArgs e) {
			this.dtpDateEnd.IsEnabled = false;
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		/// <summary>
		/// A new date only changes the query when its toggle is on, but the rebuild also saves the
		/// date to the settings.
		/// </summary>
		private void dtpDateBegin_SelectedDateChanged (object sender, SelectionChangedEventArgs e) {
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}
		private void dtpDateEnd_SelectedDateChanged (object sender, SelectionChangedEventArgs e) {
			if (this.IsLoaded && (!blnIsInitializing)) {
				this.CreateSQL();
			}
		}

		/// <summary>
		/// Unlike the other relays this one passes the export button, not this control, as sender.
		/// </summary>
		private void cmdExport_Click (object sender, RoutedEventArgs e) {
			if (this.ExportMeasurementsClicked != null) {
				ExportMeasurementsClicked(sender, e);
			}
		}
		/// <summary>
		/// Check all and uncheck all are relayed only outside initialization.
		/// </summary>
		private void cmdCheckAll_Click (object sender, RoutedEventArgs e) {
			if (this.CheckAllClicked != null && (!blnIsInitializing)) { this.CheckAllClicked(this, e); }
		}
		private void cmdUncheckAll_Click (object sender, RoutedEventArgs e) {
			if (this.UnCheckAllClicked != null && (!blnIsInitializing)) { this.UnCheckAllClicked(this, e); }
		}

		/// <summary>
		/// Help is relayed only after the control has loaded.
		/// </summary>
		private void cmdHelp_Click (object sender, RoutedEventArgs e) {
			if ((this.IsLoaded == true) && this.HelpButtonClicked != null) { this.HelpButtonClicked(this, e); }
		}
		/// <summary>
		/// Only Return starts a search; other keys just edit the text. The search also requires the
		/// control to be loaded and not initializing.
		/// </summary>
		private void txtFullTextSearch_KeyDown (object sender, KeyEventArgs e) {
			if ((this.IsLoaded == true) && (!blnIsInitializing) && (e.Key == Key.Return)) {
				this.CreateFullTextSearchSql();
			}
		}
		/// <summary>
		/// Pressing a preselected filter button goes through RemoveFilter, which releases its
		/// toggle.
		/// </summary>
		private void rb_Click (object sender, RoutedEventArgs e) {
			RemoveFilter(sender);
		}
		/// <summary>
		/// Back relay with this control as sender, without a loaded or initialization check.
		/// </summary>
		private void cmdBack_Click (object sender, RoutedEventArgs e) {
			if (this.BackButtonClicked != null) { this.BackButtonClicked(this, e); }
		}

		#endregion

	}
}
