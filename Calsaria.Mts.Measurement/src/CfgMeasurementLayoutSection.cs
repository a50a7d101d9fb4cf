/*
 * Maps one configuration section to drawing options: four nested line-style elements for step
 * states, boolean switches for grid lines, both coordinate systems and their axis labels, an
 * X-axis placement flag, a value-visibility enum, two background colours and a point-count limit.
 * Each getter reads the section's value store by attribute name and unboxes the result. Each
 * setter writes back under the same name, so the string in the ConfigurationProperty attribute and
 * the one in the indexer must stay identical. Changes stay in memory until the owning
 * configuration is saved.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Settings section for how measurement drawings are rendered; every property is optional, so a
    /// missing attribute falls back to its declared default.
    /// </summary>
    public class CfgMeasurementLayoutSection : ConfigurationSection
    {

        /// <summary>
        /// The configuration system creates the section through this parameterless constructor when
        /// it reads the section, so it must stay public and take no arguments.
        /// </summary>
        public CfgMeasurementLayoutSection() { }


        /// <summary>
        /// Line style for steps not yet measured; no default is declared, so the configuration
        /// system supplies an element built from CfgLineElement's own defaults.
        /// </summary>
        [ConfigurationProperty("not_measured_step", IsRequired = false)]
        public CfgLineElement NotMeasuredStep
        {
            // Returns the element object held by the section, so changes to its members are made
            // on the section's own element and are saved with it.
            get { return (CfgLineElement)(this["not_measured_step"]); }
            set { this["not_measured_step"] = (CfgLineElement)value; }
        }

        /// <summary>
        /// Like the other three step styles, this maps to a nested element named next_step inside
        /// the section rather than to an attribute, and each of the four keeps its own settings.
        /// </summary>
        [ConfigurationProperty("next_step", IsRequired = false)]
        public CfgLineElement NextStep
        {
            get { return (CfgLineElement)(this["next_step"]); }
            set { this["next_step"] = (CfgLineElement)value; }
        }

        [ConfigurationProperty("measured_step", IsRequired = false)]
        public CfgLineElement MeasuredStep
        {
            get { return (CfgLineElement)(this["measured_step"]); }
            set { this["measured_step"] = (CfgLineElement)value; }
        }
        [ConfigurationProperty("disabled_step", IsRequired = false)]
        public CfgLineElement DisabledStep
        {
            get { return (CfgLineElement)(this["disabled_step"]); }
            set { this["disabled_step"] = (CfgLineElement)value; }
        }

        /// <summary>
        /// The attribute text is converted to bool when the section is read, so values such as True
        /// or false work; text that is not a boolean makes reading the section fail with a
        /// configuration error.
        /// </summary>
        [ConfigurationProperty("show_grid_lines", DefaultValue = true, IsRequired = false)]
        public bool ShowGridLines
        {
            // The (Boolean) unboxing works because the stored value is either the converted
            // attribute or the declared default true, and both are of type bool.
            get { return (Boolean)(this["show_grid_lines"]); }
            set { this["show_grid_lines"] = value; }
        }

        /// <summary>
        /// Stored and returned separately from ShowGridLines; this section does not change the
        /// labels value when the grid lines are switched off.
        /// </summary>
        [ConfigurationProperty("show_grid_line_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowGridLineLabels
        {
            get { return (Boolean)(this["show_grid_line_labels"]); }
            set { this["show_grid_line_labels"] = value; }
        }

        /// <summary>
        /// The attribute name is spelled "coorindate" and must stay that way, or existing
        /// configuration files stop matching and the default true is used.
        /// </summary>
        [ConfigurationProperty("show_coorindate_system", DefaultValue = true, IsRequired = false)]
        public bool ShowCoordinateSystem
        {
            get { return (Boolean)(this["show_coorindate_system"]); }
            set { this["show_coorindate_system"] = value; }
        }

        /// <summary>
        /// The per-axis attributes carry the same misspelled coorindate prefix as the main switch,
        /// so they too must keep that spelling to match existing files.
        /// </summary>
        [ConfigurationProperty("show_coorindate_system_axis_x", DefaultValue = true, IsRequired = false)]
        public bool ShowCoordinateSystemAxisX
        {
            get { return (Boolean)(this["show_coorindate_system_axis_x"]); }
            set { this["show_coorindate_system_axis_x"] = value; }
        }

        [ConfigurationProperty("show_coorindate_system_axis_y", DefaultValue = true, IsRequired = false)]
        public bool ShowCoordinateSystemAxisY
        {
            get { return (Boolean)(this["show_coorindate_system_axis_y"]); }
            set { this["show_coorindate_system_axis_y"] = value; }
        }

        [ConfigurationProperty("show_coorindate_system_axis_z", DefaultValue = true, IsRequired = false)]
        public bool ShowCoordinateSystemAxisZ
        {
            get { return (Boolean)(this["show_coorindate_system_axis_z"]); }
            set { this["show_coorindate_system_axis_z"] = value; }
        }

        /// <summary>
        /// The assessment coordinate system has its own switches, independent of the main
        /// coordinate system ones above.
        /// </summary>
        [ConfigurationProperty("show_assessment_coordinate_system", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentCoordinateSystem
        {
            get { return (Boolean)(this["show_assessment_coordinate_system"]); }
            set { this["show_assessment_coordinate_system"] = value; }
        }

        /// <summary>
        /// The assessment switches follow the same pattern with an assessment_ prefix, but here the
        /// word coordinate is spelled correctly, so the two spellings must not be unified.
        /// </summary>
        [ConfigurationProperty("show_assessment_coordinate_system_axis_x", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentCoordinateSystemAxisX
        {
            get { return (Boolean)(this["show_assessment_coordinate_system_axis_x"]); }
            set { this["show_assessment_coordinate_system_axis_x"] = value; }
        }

        [ConfigurationProperty("show_assessment_coordinate_system_axis_y", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentCoordinateSystemAxisY
        {
            get { return (Boolean)(this["show_assessment_coordinate_system_axis_y"]); }
            set { this["show_assessment_coordinate_system_axis_y"] = value; }
        }

        [ConfigurationProperty("show_assessment_coordinate_system_axis_z", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentCoordinateSystemAxisZ
        {
            get { return (Boolean)(this["show_assessment_coordinate_system_axis_z"]); }
            // All four assessment switches default to true like their main counterparts, so a file
            // that sets none of them leaves every one on.
            set { this["show_assessment_coordinate_system_axis_z"] = value; }
        }

        /// <summary>
        /// This switch and the per-axis label switches below are separate settings; all default to
        /// true.
        /// </summary>
        [ConfigurationProperty("show_axis_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAxisLabels
        {
            get { return (Boolean)(this["show_axis_labels"]); }
            set { this["show_axis_labels"] = value; }
        }

        [ConfigurationProperty("show_axis_x_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAxisXLabels
        {
            get { return (Boolean)(this["show_axis_x_labels"]); }
            set { this["show_axis_x_labels"] = value; }
        }

        [ConfigurationProperty("show_axis_y_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAxisYLabels
        {
            get { return (Boolean)(this["show_axis_y_labels"]); }
            set { this["show_axis_y_labels"] = value; }
        }

        [ConfigurationProperty("show_axis_z_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAxisZLabels
        {
            get { return (Boolean)(this["show_axis_z_labels"]); }
            set { this["show_axis_z_labels"] = value; }
        }

        [ConfigurationProperty("show_assessment_axis_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentAxisLabels
        {
            get { return (Boolean)(this["show_assessment_axis_labels"]); }
            set { this["show_assessment_axis_labels"] = value; }
        }

        [ConfigurationProperty("show_assessment_axis_x_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentAxisXLabels
        {
            get { return (Boolean)(this["show_assessment_axis_x_labels"]); }
            set { this["show_assessment_axis_x_labels"] = value; }
        }

        [ConfigurationProperty("show_assessment_axis_y_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentAxisYLabels
        {
            get { return (Boolean)(this["show_assessment_axis_y_labels"]); }
            set { this["show_assessment_axis_y_labels"] = value; }
        }

        [ConfigurationProperty("show_assessment_axis_z_labels", DefaultValue = true, IsRequired = false)]
        public bool ShowAssessmentAxisZLabels
        {
            get { return (Boolean)(this["show_assessment_axis_z_labels"]); }
            // Setting a value only changes it in memory; a section obtained read-only through the
            // configuration manager rejects the assignment with an exception.
            set { this["show_assessment_axis_z_labels"] = value; }
        }

        /// <summary>
        /// When true, the X axis is drawn along the bottom edge of the figure.
        /// </summary>
        [ConfigurationProperty("draw_axis_x_on_bottom", DefaultValue = true, IsRequired = false)]
        public bool DrawAxisXOnBottom
        {
            // Defaults to true, so a file without this attribute puts the X axis at the bottom.
            get { return (Boolean)(this["draw_axis_x_on_bottom"]); }
            set { this["draw_axis_x_on_bottom"] = value; }
        }

        /// <summary>
        /// By default no measured values are shown in the drawing.
        /// </summary>
        [ConfigurationProperty("measurement_values_visibility", DefaultValue = enmMeasurementValueVisibility.None, IsRequired = false)]
        public enmMeasurementValueVisibility MeasurementValueVisibility
        {
            // The attribute text is converted to the enum when the section is read, and an absent
            // attribute yields None from the declared default.
            get { return (enmMeasurementValueVisibility)(this["measurement_values_visibility"]); }
            set { this["measurement_values_visibility"] = (enmMeasurementValueVisibility)value; }
        }

        /// <summary>
        /// The default is the colour name "White", which the configuration system converts to a
        /// Color when the attribute is absent.
        /// </summary>
        [ConfigurationProperty("figure_layout_backcolor", DefaultValue = "White", IsRequired = false)]
        public Color FigureLayoutBackColor
        {
            // Any text the Color type converter accepts can be stored here; text it cannot parse
            // makes reading the section fail.
            get { return (Color)(this["figure_layout_backcolor"]); }
            set { this["figure_layout_backcolor"] = (Color)value; }
        }


        /// <summary>
        /// Kept separate from the figure background: both default to White but can be set
        /// independently.
        /// </summary>
        [ConfigurationProperty("measurement_layout_backcolor", DefaultValue = "White", IsRequired = false)]
        public Color MeasurementLayoutBackColor
        {
            get { return (Color)(this["measurement_layout_backcolor"]); }
            set { this["measurement_layout_backcolor"] = (Color)value; }
        }

        /// <summary>
        /// Upper point count for drawing point values, default 200; above it the values are
        /// presumably left out to keep the drawing readable.
        /// </summary>
        [ConfigurationProperty("max_point_count_for_drawing_point_values", DefaultValue = 200, IsRequired = false)]
        public Int32 MaxPointCountForDrawingPointValues
        {
            // No validator attribute is declared, so zero, negative or very large numbers pass
            // through unchanged, and any range check is left to the code that reads this value.
            get { return (Int32)(this["max_point_count_for_drawing_point_values"]); }
            // The getter's unboxing relies on the stored value being an Int32, which the property
            // type ensures for both parsed text and the default 200.
            set { this["max_point_count_for_drawing_point_values"] = (Int32)value; }
        }
    }
}
