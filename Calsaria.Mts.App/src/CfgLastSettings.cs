/*
 * Keeps the user's last print options, filter flags and values, layout split distance and
 * overview-table column layouts as a System.Configuration section. Every property wraps the base
 * ConfigurationElement indexer, keyed by the attribute name declared in its ConfigurationProperty
 * attribute, so the key in the getter and setter must match that attribute exactly. Getters
 * convert the stored object with Convert methods, and the configuration system supplies the
 * declared default when an attribute is absent from the file. The two column-layout lists rely on
 * DataGridViewColumnTypeConverter to turn their default strings into List<SColumnSettings>.
 * Setters change only the in-memory section; the owning Configuration must be saved for values to
 * persist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;



namespace Calsaria.Mts.App
{
    /// <summary>
    /// User configuration section.
    /// </summary>
    public class CfgLastSettings : ConfigurationSection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CfgLastSettings() : base() { }

        /// <summary>
        /// Print measurement values.
        /// </summary>
        [ConfigurationProperty("print_measurement_values", DefaultValue = "false", IsRequired = false)]
        public bool PrintMeasurementValues
        {
            // Convert.ToBoolean returns a stored bool unchanged and turns null into false; when
            // the attribute is missing from the file, the declared default "false" is converted to
            // bool, so a fresh configuration reads false.
            get { return Convert.ToBoolean(this["print_measurement_values"]); }
            // Stores the value in the section's property bag under the same key as the getter;
            // nothing reaches disk until the owning Configuration is saved.
            set { this["print_measurement_values"] = value; }
        }

        /// <summary>
        /// Print in landscape.
        /// </summary>
        [ConfigurationProperty("print_landscape_chart", DefaultValue = "false", IsRequired = false)]
        public bool PrintLandscapeChart
        {
            // The key string is the attribute name written to the config file, so renaming it
            // would leave earlier saved choices unread and silently fall back to the default
            // false.
            get { return Convert.ToBoolean(this["print_landscape_chart"]); }
            // The value is stored boxed under its key, and the getter's Convert.ToBoolean hands it
            // back unchanged on the next read.
            set { this["print_landscape_chart"] = value; }
        }

        /// <summary>
        /// Printer configuration name.
        /// </summary>
        [ConfigurationProperty("print_configuration_name", DefaultValue = "", IsRequired = false)]
        public string PrintConfigurationName
        {
            // Convert.ToString turns null into an empty string and the declared default is also
            // empty, so this getter yields "" rather than null when no name is stored.
            get { return Convert.ToString(this["print_configuration_name"]); }
            // The name is stored exactly as given; the getter normalizes only null, so whitespace
            // or any other text comes back verbatim.
            set { this["print_configuration_name"] = value; }
        }
        #region Filter
        #region Standards
        /// <summary>
        /// If filter of line is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_line", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetLine
        {
            // Every filter flag in this class is an independent bool defaulting to false; the
            // section enforces no relation between them, so any number of them, including none,
            // may be true at once.
            get { return Convert.ToBoolean(this["is_filter_set_line"]); }
            // Writing one flag touches only its own key, leaving every other filter flag as it
            // was.
            set { this["is_filter_set_line"] = value; }
        }

        /// <summary>
        /// If filter of parallels with two lines is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_parallels_two_lines", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsTwoLines
        {
            // The two-, three- and four-line parallels flags differ only in their key; each needs
            // a distinct attribute name, or two properties would read and write the same stored
            // entry.
            get { return Convert.ToBoolean(this["is_filter_set_parallels_two_lines"]); }
            // Stored under the two-lines key only; the three- and four-line flags keep their own
            // values.
            set { this["is_filter_set_parallels_two_lines"] = value; }
        }

        /// <summary>
        /// If filter of parallels with three lines is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_parallels_three_lines", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsThreeLines
        {
            // Same conversion as the other flags: a missing attribute reads as the default false,
            // a stored bool is returned as is.
            get { return Convert.ToBoolean(this["is_filter_set_parallels_three_lines"]); }
            set { this["is_filter_set_parallels_three_lines"] = value; }
        }

        /// <summary>
        /// If filter of parallels with four lines is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_parallels_four_lines", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsFourLines
        {
            // The four-lines key is separate from the two- and three-lines keys, so all three
            // parallels flags are saved and restored independently.
            get { return Convert.ToBoolean(this["is_filter_set_parallels_four_lines"]); }
            set { this["is_filter_set_parallels_four_lines"] = value; }
        }

        /// <summary>
        /// If filter of line with twist is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_line_with_twist", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetLineWithTwist
        {
            // The plain twist flag and its 2D counterpart below use different keys, so each is
            // persisted on its own.
            get { return Convert.ToBoolean(this["is_filter_set_line_with_twist"]); }
            set { this["is_filter_set_line_with_twist"] = value; }
        }

        /// <summary>
        /// If filter of line with twist 2D is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_line_with_twist_2d", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetLineWithTwist2D
        {
            // The "_2d" suffix makes this a separate attribute from the plain twist key; changing
            // either string would detach the property from values already saved under it.
            get { return Convert.ToBoolean(this["is_filter_set_line_with_twist_2d"]); }
            set { this["is_filter_set_line_with_twist_2d"] = value; }
        }

        /// <summary>
        /// If filter of parallels with twist two lines is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_paralles_with_twist_two_lines", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsWithTwistTwoLines
        {
            // The key is spelled "paralles" while the property says Parallels; only the key
            // reaches the file, so it must keep this spelling to keep reading values already
            // saved.
            get { return Convert.ToBoolean(this["is_filter_set_paralles_with_twist_two_lines"]); }
            // Writes under the same "paralles" spelling as the getter and attribute; the three
            // must stay identical or reads and writes would target different entries.
            set { this["is_filter_set_paralles_with_twist_two_lines"] = value; }
        }

        /// <summary>
        /// If filter of parallels with twist three lines is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_paralles_with_twist_three_lines", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsWithTwistThreeLines
        {
            // Uses the same "paralles" key spelling as the other parallels-with-twist flags; the
            // property name can change freely, the key cannot without losing stored values.
            get { return Convert.ToBoolean(this["is_filter_set_paralles_with_twist_three_lines"]); }
            set { this["is_filter_set_paralles_with_twist_three_lines"] = value; }
        }

        /// <summary>
        /// If filter of parallels with twist four lines is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_paralles_with_twist_four_lines", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsWithTwistFourLines
        {
            // Like its two- and three-line siblings, this flag is keyed by the "paralles" spelling
            // and defaults to false when absent.
            get { return Convert.ToBoolean(this["is_filter_set_paralles_with_twist_four_lines"]); }
            set { this["is_filter_set_paralles_with_twist_four_lines"] = value; }
        }

        /// <summary>
        /// If filter of parallels with twist two lines 2D is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_paralles_with_twist_two_lines_2d", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsWithTwistTwoLines2D
        {
            // The 2D parallels-with-twist keys add "_2d" to the non-2D keys, giving six separate
            // stored flags for the two-, three- and four-line variants.
            get { return Convert.ToBoolean(this["is_filter_set_paralles_with_twist_two_lines_2d"]); }
            set { this["is_filter_set_paralles_with_twist_two_lines_2d"] = value; }
        }

        /// <summary>
        /// If filter of parallels with twist three lines 2D is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_paralles_with_twist_three_lines_2d", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsWithTwistThreeLines2D
        {
            get { return Convert.ToBoolean(this["is_filter_set_paralles_with_twist_three_lines_2d"]); }
            set { this["is_filter_set_paralles_with_twist_three_lines_2d"] = value; }
        }

        /// <summary>
        /// If filter of parallels with twist four lines 2D is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_paralles_with_twist_four_lines_2d", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsWithTwistFourLines2D
        {
            get { return Convert.ToBoolean(this["is_filter_set_paralles_with_twist_four_lines_2d"]); }
            set { this["is_filter_set_paralles_with_twist_four_lines_2d"] = value; }
        }

        /// <summary>
        /// If filter of grid is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_grid", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGrid
        {
            // The grid, partial grid and union jack grid flags each have their own key and are not
            // tied to one another by this section.
            get { return Convert.ToBoolean(this["is_filter_set_grid"]); }
            set { this["is_filter_set_grid"] = value; }
        }

        /// <summary>
        /// If filter of partial grid is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_grid_partial", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGridPartial
        {
            // The partial-grid key is the grid key plus "_partial", a separate attribute that is
            // saved and restored on its own.
            get { return Convert.ToBoolean(this["is_filter_set_grid_partial"]); }
            set { this["is_filter_set_grid_partial"] = value; }
        }

        /// <summary>
        /// If filter of union jack grid is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_grid_union_jack", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGridUnionJack
        {
            // The union jack grid flag is a separate attribute; reading it never consults the
            // other grid flags.
            get { return Convert.ToBoolean(this["is_filter_set_grid_union_jack"]); }
            set { this["is_filter_set_grid_union_jack"] = value; }
        }

        /// <summary>
        /// If filter of squareness outer angle is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_squareness_outer_angle", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetSquarenessOuterAngle
        {
            // The outer- and inner-angle squareness flags are stored under separate keys, so both
            // may be set at the same time.
            get { return Convert.ToBoolean(this["is_filter_set_squareness_outer_angle"]); }
            set { this["is_filter_set_squareness_outer_angle"] = value; }
        }

        /// <summary>
        /// If filter of squareness inner angle is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_squareness_inner_angle", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetSquarenessInnerAngle
        {
            // Reads the inner-angle key only; an absent attribute gives false.
            get { return Convert.ToBoolean(this["is_filter_set_squareness_inner_angle"]); }
            set { this["is_filter_set_squareness_inner_angle"] = value; }
        }

        /// <summary>
        /// If filter of Calsaria SCS angle is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_calsaria_scs_angle", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCalsariaScsAngle
        {
            // The SCS angle flag and its twist variant below use different keys and are persisted
            // independently.
            get { return Convert.ToBoolean(this["is_filter_set_calsaria_scs_angle"]); }
            set { this["is_filter_set_calsaria_scs_angle"] = value; }
        }

        /// <summary>
        /// If filter of Calsaria SCS angle with twist is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_calsaria_scs_angle_with_twist", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCalsariaScsAngleWithTwist
        {
            // The "_with_twist" suffix makes this a separate attribute from the plain SCS angle
            // key.
            get { return Convert.ToBoolean(this["is_filter_set_calsaria_scs_angle_with_twist"]); }
            set { this["is_filter_set_calsaria_scs_angle_with_twist"] = value; }
        }

        /// <summary>
        /// If filter of circle is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_circle", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCircle
        {
            // The circle flag and the circle-with-twist flag are independent bools with distinct
            // keys.
            get { return Convert.ToBoolean(this["is_filter_set_circle"]); }
            set { this["is_filter_set_circle"] = value; }
        }

        /// <summary>
        /// If filter of circle with twist is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_circle_with_twist", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCircleWithTwist
        {
            // Reads the circle-with-twist key; the plain circle flag is untouched by this
            // property.
            get { return Convert.ToBoolean(this["is_filter_set_circle_with_twist"]); }
            set { this["is_filter_set_circle_with_twist"] = value; }
        }

        /// <summary>
        /// If filter of guideway horizontal single is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_hor_single", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayHorSingle
        {
            // The guideway flags split into horizontal and vertical groups by "hor" and "ver" in
            // their keys; each flag is a separate attribute.
            get { return Convert.ToBoolean(this["is_filter_set_guideway_hor_single"]); }
            set { this["is_filter_set_guideway_hor_single"] = value; }
        }

        /// <summary>
        /// If filter of guideway horizontal is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_hor", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayHorizontal
        {
            // The property name spells out Horizontal while the key keeps the short "hor"; only
            // the key string is what the file stores.
            get { return Convert.ToBoolean(this["is_filter_set_guideway_hor"]); }
            set { this["is_filter_set_guideway_hor"] = value; }
        }

        /// <summary>
        /// If filter of guideway vertical single is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_ver_single", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayVerSingle
        {
            // The vertical single key mirrors the horizontal single key with "ver" in place of
            // "hor".
            get { return Convert.ToBoolean(this["is_filter_set_guideway_ver_single"]); }
            set { this["is_filter_set_guideway_ver_single"] = value; }
        }

        /// <summary>
        /// If filter of guideway vertical including axis X is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_ver_incl_x", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayVerInclX
        {
            // The two "incl" flags for axis X and axis Y are stored under separate keys and may
            // both be true.
            get { return Convert.ToBoolean(this["is_filter_set_guideway_ver_incl_x"]); }
            set { this["is_filter_set_guideway_ver_incl_x"] = value; }
        }

        /// <summary>
        /// If filter of guideway vertical including axis Y is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_ver_incl_y", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayVerInclY
        {
            // Reads the axis Y key only; a missing attribute yields the default false.
            get { return Convert.ToBoolean(this["is_filter_set_guideway_ver_incl_y"]); }
            set { this["is_filter_set_guideway_ver_incl_y"] = value; }
        }

        /// <summary>
        /// If filter of guideway vertical including axis opposite inner is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_ver_incl_opp_inner", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayVerInclOppInner
        {
            // The opposite inner and opposite outer flags use separate keys ending in "opp_inner"
            // and "opp_outer".
            get { return Convert.ToBoolean(this["is_filter_set_guideway_ver_incl_opp_inner"]); }
            set { this["is_filter_set_guideway_ver_incl_opp_inner"] = value; }
        }

        /// <summary>
        /// If filter of guideway vertical including axis opposite outer is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_ver_incl_opp_outer", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayVerInclOppOuter
        {
            // Reads the opposite outer key; the opposite inner flag above is independent of it.
            get { return Convert.ToBoolean(this["is_filter_set_guideway_ver_incl_opp_outer"]); }
            set { this["is_filter_set_guideway_ver_incl_opp_outer"] = value; }
        }

        /// <summary>
        /// If filter of guideway vertical one above other is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_guideway_ver_one_above_other", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetGuidewayVerOneAboveOther
        {
            // Another separate vertical guideway attribute, defaulting to false like every other
            // flag in this class.
            get { return Convert.ToBoolean(this["is_filter_set_guideway_ver_one_above_other"]); }
            set { this["is_filter_set_guideway_ver_one_above_other"] = value; }
        }

        /// <summary>
        /// If filter of parallels vertical opposite inner guideway is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_parallels_ver_opp_inner", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsVerOppInner
        {
            // The vertical parallels flags form their own pair of keys, distinct from the vertical
            // guideway keys above.
            get { return Convert.ToBoolean(this["is_filter_set_parallels_ver_opp_inner"]); }
            set { this["is_filter_set_parallels_ver_opp_inner"] = value; }
        }

        /// <summary>
        /// If filter of parallels vertical side by side is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_parallels_ver_side_by_side", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetParallelsVerSideBySide
        {
            // Reads the side-by-side key; an absent attribute reads as false.
            get { return Convert.ToBoolean(this["is_filter_set_parallels_ver_side_by_side"]); }
            set { this["is_filter_set_parallels_ver_side_by_side"] = value; }
        }

        /// <summary>
        /// If filter of pitch and roll is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_pitch_and_roll", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetPitchAndRoll
        {
            // A single flag with its own key; nothing else in the section depends on it.
            get { return Convert.ToBoolean(this["is_filter_set_pitch_and_roll"]); }
            set { this["is_filter_set_pitch_and_roll"] = value; }
        }

        /// <summary>
        /// If filter of coplanarity two circles is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_coplanarity_two_circles", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCoplanarityTwoCircles
        {
            // The coplanarity flags cover two circles and two to six grids, each with its own key,
            // so any combination can be stored.
            get { return Convert.ToBoolean(this["is_filter_set_coplanarity_two_circles"]); }
            set { this["is_filter_set_coplanarity_two_circles"] = value; }
        }

        /// <summary>
        /// If filter of coplanarity two grids is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_coplanarity_two_grids", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCoplanarityTwoGrids
        {
            // Reads the two-grids key; the higher grid counts below are separate attributes.
            get { return Convert.ToBoolean(this["is_filter_set_coplanarity_two_grids"]); }
            set { this["is_filter_set_coplanarity_two_grids"] = value; }
        }

        /// <summary>
        /// If filter of coplanarity three grids is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_coplanarity_three_grids", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCoplanarityThreeGrids
        {
            // Stored under the three-grids key, independent of the other grid counts.
            get { return Convert.ToBoolean(this["is_filter_set_coplanarity_three_grids"]); }
            set { this["is_filter_set_coplanarity_three_grids"] = value; }
        }

        /// <summary>
        /// If filter of coplanarity four grids is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_coplanarity_four_grids", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCoplanarityFourGrids
        {
            // Stored under the four-grids key; defaults to false when absent.
            get { return Convert.ToBoolean(this["is_filter_set_coplanarity_four_grids"]); }
            set { this["is_filter_set_coplanarity_four_grids"] = value; }
        }

        /// <summary>
        /// If filter of coplanarity five grids is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_coplanarity_five_grids", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCoplanarityFiveGrids
        {
            // Stored under the five-grids key; defaults to false when absent.
            get { return Convert.ToBoolean(this["is_filter_set_coplanarity_five_grids"]); }
            set { this["is_filter_set_coplanarity_five_grids"] = value; }
        }

        /// <summary>
        /// If filter of coplanarity six grids is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_coplanarity_six_grids", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetCoplanaritySixGrids
        {
            // The six-grids key is the last coplanarity flag; adding another grid count would need
            // a new property with its own distinct key.
            get { return Convert.ToBoolean(this["is_filter_set_coplanarity_six_grids"]); }
            set { this["is_filter_set_coplanarity_six_grids"] = value; }
        }
        #endregion
        #region Phase
        #region Spindle

        /// <summary>
        /// If filter of spindle is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_spindle", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetSpindle
        {
            // Each phase flag sits in its own region but is stored exactly like the other flags: a
            // bool under one key, default false.
            get { return Convert.ToBoolean(this["is_filter_set_spindle"]); }
            // Writes only the spindle key; the combined spindle-to-plate flags below are separate
            // entries.
            set { this["is_filter_set_spindle"] = value; }
        }
        #endregion
        #region Work plate

        /// <summary>
        /// If filter of work plate is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_work_plate", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetWorkPlate
        {
            // The work plate flag is independent of the spindle-to-work-plate flag, which has its
            // own key.
            get { return Convert.ToBoolean(this["is_filter_set_work_plate"]); }
            set { this["is_filter_set_work_plate"] = value; }
        }
        #endregion
        #region Rotary plate

        /// <summary>
        /// If filter of rotary plate is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_rotary_plate", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetRoratyPlate
        {
            // The property name reads Roraty while the key reads rotary; the key is what the file
            // stores, so renaming the property keeps saved values, whereas changing the key would
            // not.
            get { return Convert.ToBoolean(this["is_filter_set_rotary_plate"]); }
            // Writes under the "rotary" spelling, matching the getter and the attribute.
            set { this["is_filter_set_rotary_plate"] = value; }
        }
        #endregion
        #region Spindle to work plate

        /// <summary>
        /// If filter of spindle to work plate is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_spindle_to_work_plate", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetSpindleToWorkPlate
        {
            // The combined spindle-to-work-plate flag is a separate attribute, not derived from
            // the spindle and work plate flags.
            get { return Convert.ToBoolean(this["is_filter_set_spindle_to_work_plate"]); }
            set { this["is_filter_set_spindle_to_work_plate"] = value; }
        }
        #endregion
        #region Spindle to rotary plate

        /// <summary>
        /// If filter of spindle to rotary plate is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_spindle_to_rotary_plate", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetSpindleToRotaryPlate
        {
            // Likewise stored on its own, not computed from the spindle and rotary plate flags.
            get { return Convert.ToBoolean(this["is_filter_set_spindle_to_rotary_plate"]); }
            set { this["is_filter_set_spindle_to_rotary_plate"] = value; }
        }
        #endregion
        #region Wobble

        /// <summary>
        /// If filter of wobble is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_wobble", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetWobble
        {
            // A single wobble flag under its own key, default false.
            get { return Convert.ToBoolean(this["is_filter_set_wobble"]); }
            set { this["is_filter_set_wobble"] = value; }
        }
        #endregion
        #region Measurement beam

        /// <summary>
        /// If filter of measuring beam is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_measurement_beam", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetMeasuringBeam
        {
            // The property says Measuring while the key says "measurement"; only the key string
            // reaches the file.
            get { return Convert.ToBoolean(this["is_filter_set_measurement_beam"]); }
            set { this["is_filter_set_measurement_beam"] = value; }
        }

        /// <summary>
        /// If filter of measuring beam with fixed support points is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_measurement_beam_fixed_support_points", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetMeasuringBeamFixedSupportPoints
        {
            // The fixed-support-points key extends the measurement beam key, giving a second
            // independent beam flag.
            get { return Convert.ToBoolean(this["is_filter_set_measurement_beam_fixed_support_points"]); }
            set { this["is_filter_set_measurement_beam_fixed_support_points"] = value; }
        }
        #endregion
        #region Complex figure

        /// <summary>
        /// If filter of complex figure is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_complex_figure", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetComplexFigure
        {
            // The complex figure flag is the last phase flag; like the others it is a plain bool
            // defaulting to false.
            get { return Convert.ToBoolean(this["is_filter_set_complex_figure"]); }
            set { this["is_filter_set_complex_figure"] = value; }
        }
        #endregion
        #endregion
        #region Others

        /// <summary>
        /// If filter of user name is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_user_name", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetUserName
        {
            // This flag and FilterUserName are stored under separate keys, so the name text stays
            // saved even while the flag is false.
            get { return Convert.ToBoolean(this["is_filter_set_user_name"]); }
            set { this["is_filter_set_user_name"] = value; }
        }

        /// <summary>
        /// Filter for user name.
        /// </summary>
        [ConfigurationProperty("filter_user_name", DefaultValue = "", IsRequired = false)]
        public string FilterUserName
        {
            // Convert.ToString maps a null to an empty string, matching the declared default, so
            // callers never receive null here.
            get { return Convert.ToString(this["filter_user_name"]); }
            // The name is stored verbatim; no trimming or case change happens in this section.
            set { this["filter_user_name"] = value; }
        }

        /// <summary>
        /// If filter of date from is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_date_from", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetDateFrom
        {
            // Paired with FilterDateFrom but stored separately, so the date keeps its value while
            // this flag is false.
            get { return Convert.ToBoolean(this["is_filter_set_date_from"]); }
            set { this["is_filter_set_date_from"] = value; }
        }

        /// <summary>
        /// Filter for date from.
        /// </summary>
        [ConfigurationProperty("filter_date_from", DefaultValue = "", IsRequired = false)]
        public DateTime FilterDateFrom
        {
            // Convert.ToDateTime returns a stored DateTime unchanged and turns a null into
            // DateTime.MinValue.
            get { return Convert.ToDateTime(this["filter_date_from"]); }
            // Writes the date under its own key; the flag IsFilterSetDateFrom is not changed by
            // setting it.
            set { this["filter_date_from"] = value; }
        }

        /// <summary>
        /// If filter of date to is set.
        /// </summary>
        [ConfigurationProperty("is_filter_set_date_to", DefaultValue = "false", IsRequired = false)]
        public bool IsFilterSetDateTo
        {
            // Paired with FilterDateTo under a separate key, in the same way as the date-from
            // pair.
            get { return Convert.ToBoolean(this["is_filter_set_date_to"]); }
            set { this["is_filter_set_date_to"] = value; }
        }

        /// <summary>
        /// Filter for date to.
        /// </summary>
        [ConfigurationProperty("filter_date_to", DefaultValue = "", IsRequired = false)]
        public DateTime FilterDateTo
        {
            // Same conversion as FilterDateFrom: a stored DateTime comes back as is, a null
            // becomes DateTime.MinValue.
            get { return Convert.ToDateTime(this["filter_date_to"]); }
            // Nothing here checks that the to-date lies after the from-date; the two dates are
            // stored independently.
            set { this["filter_date_to"] = value; }
        }
        #endregion
        #endregion

        #region Layout
        /// <summary>
        /// Latest layout screen split distance.
        /// </summary>
        [ConfigurationProperty("layout_screen_split_distance", DefaultValue = "0", IsRequired = false)]
        public int LayoutScreenSplitDistance
        {
            // Convert.ToInt32 turns null into 0, matching the declared default "0"; there is no
            // range check, so any int, negative included, is returned as stored.
            get { return Convert.ToInt32(this["layout_screen_split_distance"]); }
            // The distance is stored as given; clamping to a usable size, if any, has to happen
            // where the value is applied.
            set { this["layout_screen_split_distance"] = value; }
        }
        #endregion

        #region Measurements overview table
        /// <summary>
        /// Measuremnt Table Columns Settings
        /// </summary>
        [ConfigurationProperty("saved_measurement_table_column_settings", DefaultValue = "id|1|47|True|;" +
                                                                                        "user_name|2|168|True|;" +
                                                                                        "name|3|221|True|;" +
                                                                                        "description|4|412|True|;" +
                                                                                        "company|5|283|True|;" +
                                                                                        "customer|6|183|True|;" +
                                                                                        "order_number|7|143|True|;" +
                                                                                        "machine_type|8|171|True|;" +
                                                                                        "serial_number|9|265|True|;" +
                                                                                        "creation_date|10|100|True|;" +
                                                                                        "date_begin|11|100|True|;" +
                                                                                        "date_end|12|100|True|;" +
                                                                                        "dimension|9|100|False|;" +
                                                                                        "condition|10|100|False|;" +
                                                                                        "cost_centre|11|100|False|;" +
                                                                                        "installation_site|12|100|False|;" +
                                                                                        "certificate_number|13|100|False|;" +
                                                                                        "temperature_begin|14|100|False|;" +
                                                                                        "temperature_end|15|100|False|;" +
                                                                                        "humidity|16|100|False|;" +
                                                                                        "creation_date_time|17|120|False|;" +
                                                                                        "material|18|100|False|;" +
                                                                                        "date_time_end|19|100|False|;" +
                                                                                        "date_time_begin|20|100|False|;" +
                                                                                        "a1|21|100|False|;" +
                                                                                        "a2|22|100|False|;" +
                                                                                        "a3|23|100|False|;" +
                                                                                        "a4|24|100|False|;" +
                                                                                        "a5|25|100|False|;" +
                                                                                        "a6|26|100|False|;" +
                                                                                        "a7|27|100|False|;" +
                                                                                        "a8|28|100|False|;" +
                                                                                        "a9|29|100|False|;", IsRequired = false)]
        [TypeConverter(typeof(DataGridViewColumnTypeConverter))]
        public List<SColumnSettings> SavedMeasurementTableColumnsSettings
        {
            // The default is one string of semicolon-separated entries, each a column key followed
            // by pipe-separated fields and a trailing pipe, such as "id|1|47|True|";
            // DataGridViewColumnTypeConverter turns that text into the list, and the direct cast
            // throws InvalidCastException if the stored object is any other type.
            get { return (List<SColumnSettings>)this["saved_measurement_table_column_settings"]; }
            // Stores the list under the measurement-table key; writing it to the file relies on
            // the same converter named in the attribute to turn it back into text.
            set { this["saved_measurement_table_column_settings"] = value; }
        }

        /// <summary>
        /// Measuremnt Templates Table Columns Settings.
        /// </summary>
        [ConfigurationProperty("saved_measurement_templates_table_column_settings", DefaultValue = "id|0|47|True|;" +
                                                                                                  "user_name|1|168|True|;" +
                                                                                                  "name|2|221|True|;" +
                                                                                                  "description|3|412|True|;" +
                                                                                                  "company|4|283|True|;" +
                                                                                                  "customer|5|183|True|;" +
                                                                                                  "machine_type|6|171|True|;" +
                                                                                                  "dimension|7|100|False|;" +
                                                                                                  "condition|8|100|False|;" +
                                                                                                  "cost_centre|9|100|False|;" +
                                                                                                  "installation_site|10|100|False|;" +
                                                                                                  "creation_date_time|11|120|False|;" +
                                                                                                  "material|12|100|False|;" +
                                                                                                  "a1|13|100|False|;" +
                                                                                                  "a2|14|100|False|;" +
                                                                                                  "a3|15|100|False|;" +
                                                                                                  "a4|16|100|False|;" +
                                                                                                  "a5|17|100|False|;" +
                                                                                                  "a6|18|100|False|;" +
                                                                                                  "a7|19|100|False|;" +
                                                                                                  "a8|20|100|False|;" +
                                                                                                  "a9|21|100|False|;", IsRequired = false)]
        [TypeConverter(typeof(DataGridViewColumnTypeConverter))]
        public List<SColumnSettings> SavedMeasurementTemplatesTableColumnsSettings
        {
            // Uses the same entry format as the measurement table but a different key and default
            // column set, so the two tables' layouts are saved and restored independently; the
            // cast has the same requirement on the stored type.
            get { return (List<SColumnSettings>)this["saved_measurement_templates_table_column_settings"]; }
            // Replaces only the templates-table layout; the measurement-table layout above keeps
            // its own stored list.
            set { this["saved_measurement_templates_table_column_settings"] = value; }
        }
        #endregion
    }
}
