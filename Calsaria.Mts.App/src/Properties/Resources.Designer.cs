namespace Calsaria.Mts.App.Properties
{
    /// <summary>
    /// Strongly typed access to the App's resources: images, the report data schema and the
    /// report layouts (byte arrays named after report_configs.report_name, read by name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Calsaria.Mts.App.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap FG_11_1___Trend_2022_09_29_DPI150
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FG_11_1___Trend_2022_09_29_DPI150", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap FG_11_1___Trend_2022_09_29_Ohne_Nummer_DPI150
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FG_11_1___Trend_2022_09_29_Ohne_Nummer_DPI150", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap FG_12_1___2_2_Führungsbahnen_horizontal_vertikal_2022_09_29_DPI150
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FG_12_1___2_2_Führungsbahnen_horizontal_vertikal_2022_09_29_DPI150", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap FG_12_1___2_2_Führungsbahnen_horizontal_vertikal_ohne_Nummer_2022_09_29_DPI150
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FG_12_1___2_2_Führungsbahnen_horizontal_vertikal_ohne_Nummer_2022_09_29_DPI150", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap calsariaSPEC
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("calsariaSPEC", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap calsariaSPEC_cube_200
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("calsariaSPEC_cube_200", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap calsaria_logo
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("calsaria_logo", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_alignment_help_limit_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_alignment_help_limit_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_angle_correction_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_angle_correction_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_angular_error_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_angular_error_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_average
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_average", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_back_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_back_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_barcode
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_barcode", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_blue_level_front_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_blue_level_front_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_bring_to_front_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_bring_to_front_16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_certificate_number_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_certificate_number_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_clock_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_clock_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_close_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_close_16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_close_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_close_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_closing_error
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_closing_error", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_company
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_company", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_config_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_config_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_continue_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_continue_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_copy_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_copy_16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_customer
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_customer", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_date_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_date_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_delete_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_delete_16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_diameter_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_diameter_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_distance_between_support_points
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_distance_between_support_points", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_fig_circle_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_fig_circle_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_fig_circle_with_twist_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_fig_circle_with_twist_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_fig_grid_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_fig_grid_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_fig_line_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_fig_line_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_fig_line_with_twist_2d_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_fig_line_with_twist_2d_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_fig_line_with_twist_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_fig_line_with_twist_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_figure_size_d_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_figure_size_d_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_figure_size_x_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_figure_size_x_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_figure_size_y_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_figure_size_y_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_figure_size_z_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_figure_size_z_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_br_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_br_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_chi_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_chi_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_cze_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_cze_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_esp_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_esp_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_fra_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_fra_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_gbr_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_gbr_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_ger_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_ger_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_ita_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_ita_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_jpn_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_jpn_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_kor_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_kor_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_ned_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_ned_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_pol_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_pol_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_rus_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_rus_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_thai_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_thai_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_tur_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_tur_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_flag_twa_small
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_flag_twa_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_help_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_help_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_line_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_line_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_machine_type
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_machine_type", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_maximum_deviation
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_maximum_deviation", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_l1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_l1", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_l1_to_l2
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_l1_to_l2", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_l2
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_l2", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_l2_to_l1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_l2_to_l1", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_support_f1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_support_f1", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_support_f2
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_support_f2", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measure_support_measuring_beam
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measure_support_measuring_beam", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_assessments_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_assessments_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_density_x_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_density_x_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_density_y_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_density_y_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_density_z_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_density_z_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_description
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_description", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_description_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_description_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_graphic_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_graphic_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_name
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_name", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_result_example
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_result_example", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_settings_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_settings_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_terminal_input
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_terminal_input", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_values_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_values_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_with_reference_blue_level
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_with_reference_blue_level", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_measurement_without_reference_blue_level
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_measurement_without_reference_blue_level", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_move
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_move", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_move_straight_edge_to_support_and_measure_1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_move_straight_edge_to_support_and_measure_1", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_move_straight_edge_to_support_and_measure_2
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_move_straight_edge_to_support_and_measure_2", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_ok_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_ok_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_order_number
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_order_number", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_parallelism_d
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_parallelism_d", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_parallelism_x
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_parallelism_x", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_parallelism_y
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_parallelism_y", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_parallelism_z
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_parallelism_z", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_paste_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_paste_16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_pitch_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_pitch_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_pointer_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_pointer_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_asme_b89_3_7
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_asme_b89_3_7", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_bs_817_50
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_bs_817_50", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_din_876_50
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_din_876_50", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_gggp463c_50
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_gggp463c_50", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_iso_8512_50
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_iso_8512_50", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_jis_50
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_jis_50", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_quality_norm_none_50
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_quality_norm_none_50", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_rectangle_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_rectangle_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_refresh_24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_refresh_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_absolute_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_absolute_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_correction_index
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_correction_index", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_end_point_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_end_point_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_flatness
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_flatness", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_highest_point
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_highest_point", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_iso1101_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_iso1101_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_linear_regression_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_linear_regression_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_lowest_point
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_lowest_point", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_parallelism
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_parallelism", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_parallelism_40x40
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_parallelism_40x40", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_squareness
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_squareness", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_straightness_40x40
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_straightness_40x40", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_straightness_d
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_straightness_d", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_straightness_x
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_straightness_x", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_straightness_y
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_straightness_y", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_straightness_z
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_straightness_z", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_result_vertical_deflection
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_result_vertical_deflection", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_roll_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_roll_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_scatter_limit
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_scatter_limit", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_scatter_limit_20
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_scatter_limit_20", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_standard_deviation
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_standard_deviation", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_count_x_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_count_x_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_count_y_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_count_y_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_count_z_80x64
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_count_z_80x64", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_distance_d_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_distance_d_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_distance_x_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_distance_x_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_distance_y_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_distance_y_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_distance_z_40x32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_distance_z_40x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_x
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_x", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_y
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_y", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_step_z
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_step_z", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_temperature
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_temperature", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_text_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_text_32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_user
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_user", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap img_yaw_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("img_yaw_32", resourceCulture))); }
        }

        internal static string xsd_measurement_result
        {
            get { return ResourceManager.GetString("xsd_measurement_result", resourceCulture); }
        }
    }
}
