namespace Calsaria.Mts {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ".ResX"-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Translation {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Translation() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calsaria.Mts.Translation", typeof(Translation).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string err_axis_measurement_mode_not_defined {
            get {
                return ResourceManager.GetString("err_axis_measurement_mode_not_defined", resourceCulture);
            }
        }
        
        public static string err_company_not_defined {
            get {
                return ResourceManager.GetString("err_company_not_defined", resourceCulture);
            }
        }
        
        public static string err_customer_not_defined {
            get {
                return ResourceManager.GetString("err_customer_not_defined", resourceCulture);
            }
        }
        
        public static string err_device_assignment_is_ambigous {
            get {
                return ResourceManager.GetString("err_device_assignment_is_ambigous", resourceCulture);
            }
        }
        
        public static string err_first_name_not_defined {
            get {
                return ResourceManager.GetString("err_first_name_not_defined", resourceCulture);
            }
        }
        
        public static string err_invalid_value {
            get {
                return ResourceManager.GetString("err_invalid_value", resourceCulture);
            }
        }
        
        public static string err_last_name_not_defined {
            get {
                return ResourceManager.GetString("err_last_name_not_defined", resourceCulture);
            }
        }
        
        public static string err_machine_type_not_defined {
            get {
                return ResourceManager.GetString("err_machine_type_not_defined", resourceCulture);
            }
        }
        
        public static string err_measurement_engineer_not_defined {
            get {
                return ResourceManager.GetString("err_measurement_engineer_not_defined", resourceCulture);
            }
        }
        
        public static string err_measurement_name_not_defined {
            get {
                return ResourceManager.GetString("err_measurement_name_not_defined", resourceCulture);
            }
        }
        
        public static string err_measuring_pattern_name_already_exists {
            get {
                return ResourceManager.GetString("err_measuring_pattern_name_already_exists", resourceCulture);
            }
        }
        
        public static string err_no_device_selected {
            get {
                return ResourceManager.GetString("err_no_device_selected", resourceCulture);
            }
        }
        
        public static string err_no_jig_defined {
            get {
                return ResourceManager.GetString("err_no_jig_defined", resourceCulture);
            }
        }
        
        public static string err_not_enough_measurement_devices_available {
            get {
                return ResourceManager.GetString("err_not_enough_measurement_devices_available", resourceCulture);
            }
        }
        
        public static string err_order_number_not_defined {
            get {
                return ResourceManager.GetString("err_order_number_not_defined", resourceCulture);
            }
        }
        
        public static string err_serial_number_not_defined {
            get {
                return ResourceManager.GetString("err_serial_number_not_defined", resourceCulture);
            }
        }
        
        public static string err_start_sampling_failed {
            get {
                return ResourceManager.GetString("err_start_sampling_failed", resourceCulture);
            }
        }
        
        public static string err_stop_sampling_failed {
            get {
                return ResourceManager.GetString("err_stop_sampling_failed", resourceCulture);
            }
        }
        
        public static string err_way_of_measurement_not_defined {
            get {
                return ResourceManager.GetString("err_way_of_measurement_not_defined", resourceCulture);
            }
        }
        
        public static string msg_are_you_sure_you_want_to_reset_settings_to_defaults {
            get {
                return ResourceManager.GetString("msg_are_you_sure_you_want_to_reset_settings_to_defaults", resourceCulture);
            }
        }
        
        public static string msg_configuring_serial_ports {
            get {
                return ResourceManager.GetString("msg_configuring_serial_ports", resourceCulture);
            }
        }
        
        public static string msg_connecting_devices {
            get {
                return ResourceManager.GetString("msg_connecting_devices", resourceCulture);
            }
        }
        
        public static string msg_connecting_devices_failed {
            get {
                return ResourceManager.GetString("msg_connecting_devices_failed", resourceCulture);
            }
        }
        
        public static string msg_current_values_were_read {
            get {
                return ResourceManager.GetString("msg_current_values_were_read", resourceCulture);
            }
        }
        
        public static string msg_delete_template_question {
            get {
                return ResourceManager.GetString("msg_delete_template_question", resourceCulture);
            }
        }
        
        public static string msg_disconnecting_devices {
            get {
                return ResourceManager.GetString("msg_disconnecting_devices", resourceCulture);
            }
        }
        
        public static string msg_do_you_really_want_to_delete_measurement {
            get {
                return ResourceManager.GetString("msg_do_you_really_want_to_delete_measurement", resourceCulture);
            }
        }
        
        public static string msg_do_you_want_to_cancel_actual_measurement {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_cancel_actual_measurement", resourceCulture);
            }
        }
        
        public static string msg_do_you_want_to_close_the_application {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_close_the_application", resourceCulture);
            }
        }
        
        public static string msg_do_you_want_to_delete_user {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_delete_user", resourceCulture);
            }
        }
        
        public static string msg_do_you_want_to_merge_the_figures {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_merge_the_figures", resourceCulture);
            }
        }
        
        public static string msg_empty_report_body_is_not_allowed {
            get {
                return ResourceManager.GetString("msg_empty_report_body_is_not_allowed", resourceCulture);
            }
        }
        
        public static string msg_figure_already_measured {
            get {
                return ResourceManager.GetString("msg_figure_already_measured", resourceCulture);
            }
        }
        
        public static string msg_for_measurement_with_2D_device_is_only_2d_measurement_base_allowed {
            get {
                return ResourceManager.GetString("msg_for_measurement_with_2D_device_is_only_2d_measurement_base_allowed", resourceCulture);
            }
        }
        
        public static string msg_invalid_licence_data_detected {
            get {
                return ResourceManager.GetString("msg_invalid_licence_data_detected", resourceCulture);
            }
        }
        
        public static string msg_laser_is_preheating {
            get {
                return ResourceManager.GetString("msg_laser_is_preheating", resourceCulture);
            }
        }
        
        public static string msg_longitudinal_measurement_device_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_measurement_device_not_defined", resourceCulture);
            }
        }
        
        public static string msg_longitudinal_reference_device_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_reference_device_not_defined", resourceCulture);
            }
        }
        
        public static string msg_maximum_has_been_adjusted {
            get {
                return ResourceManager.GetString("msg_maximum_has_been_adjusted", resourceCulture);
            }
        }
        
        public static string msg_measure_reference_area_on_plate {
            get {
                return ResourceManager.GetString("msg_measure_reference_area_on_plate", resourceCulture);
            }
        }
        
        public static string msg_measurement_and_reference_device_longitudinal_equal {
            get {
                return ResourceManager.GetString("msg_measurement_and_reference_device_longitudinal_equal", resourceCulture);
            }
        }
        
        public static string msg_measurement_and_reference_device_transversal_equal {
            get {
                return ResourceManager.GetString("msg_measurement_and_reference_device_transversal_equal", resourceCulture);
            }
        }
        
        public static string msg_measurement_and_reference_device_vertical_equal {
            get {
                return ResourceManager.GetString("msg_measurement_and_reference_device_vertical_equal", resourceCulture);
            }
        }
        
        public static string msg_measurement_can_not_be_started_for_the_following_reasons {
            get {
                return ResourceManager.GetString("msg_measurement_can_not_be_started_for_the_following_reasons", resourceCulture);
            }
        }
        
        public static string msg_measurement_density_greater_then_one_not_allowed {
            get {
                return ResourceManager.GetString("msg_measurement_density_greater_then_one_not_allowed", resourceCulture);
            }
        }
        
        public static string msg_measurement_device_can_not_be_used_for_reference_measurement {
            get {
                return ResourceManager.GetString("msg_measurement_device_can_not_be_used_for_reference_measurement", resourceCulture);
            }
        }
        
        public static string msg_measurement_device_for_both_directions_equal {
            get {
                return ResourceManager.GetString("msg_measurement_device_for_both_directions_equal", resourceCulture);
            }
        }
        
        public static string msg_measurement_device_offline {
            get {
                return ResourceManager.GetString("msg_measurement_device_offline", resourceCulture);
            }
        }
        
        public static string msg_move_reference_device_to_free_part_of_measured_surface {
            get {
                return ResourceManager.GetString("msg_move_reference_device_to_free_part_of_measured_surface", resourceCulture);
            }
        }
        
        public static string msg_move_straight_edge_to_reference_surface_and_measure_a {
            get {
                return ResourceManager.GetString("msg_move_straight_edge_to_reference_surface_and_measure_a", resourceCulture);
            }
        }
        
        public static string msg_new_values_were_read {
            get {
                return ResourceManager.GetString("msg_new_values_were_read", resourceCulture);
            }
        }
        
        public static string msg_no_figure_selected {
            get {
                return ResourceManager.GetString("msg_no_figure_selected", resourceCulture);
            }
        }
        
        public static string msg_no_measuring_pattern_selected {
            get {
                return ResourceManager.GetString("msg_no_measuring_pattern_selected", resourceCulture);
            }
        }
        
        public static string msg_no_sensors {
            get {
                return ResourceManager.GetString("msg_no_sensors", resourceCulture);
            }
        }
        
        public static string msg_only_surfaces_can_be_used_as_reference {
            get {
                return ResourceManager.GetString("msg_only_surfaces_can_be_used_as_reference", resourceCulture);
            }
        }
        
        public static string msg_partial_measurement_is_only_allowed_with_calsaria_standard_base {
            get {
                return ResourceManager.GetString("msg_partial_measurement_is_only_allowed_with_calsaria_standard_base", resourceCulture);
            }
        }
        
        public static string msg_partial_surface_cannot_be_measured_with_2d_device {
            get {
                return ResourceManager.GetString("msg_partial_surface_cannot_be_measured_with_2d_device", resourceCulture);
            }
        }
        
        public static string msg_please_change_direction_for_following_device {
            get {
                return ResourceManager.GetString("msg_please_change_direction_for_following_device", resourceCulture);
            }
        }
        
        public static string msg_please_change_direction_of_measurement_device {
            get {
                return ResourceManager.GetString("msg_please_change_direction_of_measurement_device", resourceCulture);
            }
        }
        
        public static string msg_please_change_direction_of_reference_device {
            get {
                return ResourceManager.GetString("msg_please_change_direction_of_reference_device", resourceCulture);
            }
        }
        
        public static string msg_please_change_measurement_device {
            get {
                return ResourceManager.GetString("msg_please_change_measurement_device", resourceCulture);
            }
        }
        
        public static string msg_please_change_reference_device {
            get {
                return ResourceManager.GetString("msg_please_change_reference_device", resourceCulture);
            }
        }
        
        public static string msg_please_dont_move_devices_press_ok_or_zapper_to_read_current_device_values {
            get {
                return ResourceManager.GetString("msg_please_dont_move_devices_press_ok_or_zapper_to_read_current_device_values", resourceCulture);
            }
        }
        
        public static string msg_please_press_ok_or_zapper {
            get {
                return ResourceManager.GetString("msg_please_press_ok_or_zapper", resourceCulture);
            }
        }
        
        public static string msg_please_turn_device_against_measurement_direction {
            get {
                return ResourceManager.GetString("msg_please_turn_device_against_measurement_direction", resourceCulture);
            }
        }
        
        public static string msg_please_turn_device_in_measurement_direction {
            get {
                return ResourceManager.GetString("msg_please_turn_device_in_measurement_direction", resourceCulture);
            }
        }
        
        public static string msg_please_use_following_devices {
            get {
                return ResourceManager.GetString("msg_please_use_following_devices", resourceCulture);
            }
        }
        
        public static string msg_please_use_following_measurement_device_for_the_next_steps {
            get {
                return ResourceManager.GetString("msg_please_use_following_measurement_device_for_the_next_steps", resourceCulture);
            }
        }
        
        public static string msg_please_use_following_measurement_devices_for_the_next_steps {
            get {
                return ResourceManager.GetString("msg_please_use_following_measurement_devices_for_the_next_steps", resourceCulture);
            }
        }
        
        public static string msg_please_wait {
            get {
                return ResourceManager.GetString("msg_please_wait", resourceCulture);
            }
        }
        
        public static string msg_preparing_devices {
            get {
                return ResourceManager.GetString("msg_preparing_devices", resourceCulture);
            }
        }
        
        public static string msg_reading_measuement_value_from_device_failed {
            get {
                return ResourceManager.GetString("msg_reading_measuement_value_from_device_failed", resourceCulture);
            }
        }
        
        public static string msg_reference_device_for_both_directions_equal {
            get {
                return ResourceManager.GetString("msg_reference_device_for_both_directions_equal", resourceCulture);
            }
        }
        
        public static string msg_reference_device_invalid_for_2d_measurement {
            get {
                return ResourceManager.GetString("msg_reference_device_invalid_for_2d_measurement", resourceCulture);
            }
        }
        
        public static string msg_remove_measurement_figure_question {
            get {
                return ResourceManager.GetString("msg_remove_measurement_figure_question", resourceCulture);
            }
        }
        
        public static string msg_restoring_database_failed {
            get {
                return ResourceManager.GetString("msg_restoring_database_failed", resourceCulture);
            }
        }
        
        public static string msg_rotate_straight_edge_on_reference_surface_and_measure_b {
            get {
                return ResourceManager.GetString("msg_rotate_straight_edge_on_reference_surface_and_measure_b", resourceCulture);
            }
        }
        
        public static string msg_save_current_measurement_question {
            get {
                return ResourceManager.GetString("msg_save_current_measurement_question", resourceCulture);
            }
        }
        
        public static string msg_save_template_question {
            get {
                return ResourceManager.GetString("msg_save_template_question", resourceCulture);
            }
        }
        
        public static string msg_searching_measurement_devices {
            get {
                return ResourceManager.GetString("msg_searching_measurement_devices", resourceCulture);
            }
        }
        
        public static string msg_step_count_has_been_adjusted {
            get {
                return ResourceManager.GetString("msg_step_count_has_been_adjusted", resourceCulture);
            }
        }
        
        public static string msg_template_name_already_exists {
            get {
                return ResourceManager.GetString("msg_template_name_already_exists", resourceCulture);
            }
        }
        
        public static string msg_the_operation_can_not_be_performed_it_would_split_the_figure {
            get {
                return ResourceManager.GetString("msg_the_operation_can_not_be_performed_it_would_split_the_figure", resourceCulture);
            }
        }
        
        public static string msg_this_process_can_take_several_minutes {
            get {
                return ResourceManager.GetString("msg_this_process_can_take_several_minutes", resourceCulture);
            }
        }
        
        public static string msg_too_many_steps_max_999 {
            get {
                return ResourceManager.GetString("msg_too_many_steps_max_999", resourceCulture);
            }
        }
        
        public static string msg_transversal_measurement_device_not_defined {
            get {
                return ResourceManager.GetString("msg_transversal_measurement_device_not_defined", resourceCulture);
            }
        }
        
        public static string msg_transversal_reference_device_not_defined {
            get {
                return ResourceManager.GetString("msg_transversal_reference_device_not_defined", resourceCulture);
            }
        }
        
        public static string msg_twist_number_of_steps_invalid {
            get {
                return ResourceManager.GetString("msg_twist_number_of_steps_invalid", resourceCulture);
            }
        }
        
        public static string msg_twist_step_length_invalid {
            get {
                return ResourceManager.GetString("msg_twist_step_length_invalid", resourceCulture);
            }
        }
        
        public static string msg_user_already_exists {
            get {
                return ResourceManager.GetString("msg_user_already_exists", resourceCulture);
            }
        }
        
        public static string msg_user_already_exists1 {
            get {
                return ResourceManager.GetString("msg_user_already_exists1", resourceCulture);
            }
        }
        
        public static string msg_vertical_measurement_device_not_defined {
            get {
                return ResourceManager.GetString("msg_vertical_measurement_device_not_defined", resourceCulture);
            }
        }
        
        public static string msg_vertical_reference_device_not_defined {
            get {
                return ResourceManager.GetString("msg_vertical_reference_device_not_defined", resourceCulture);
            }
        }
        
        public static string msg_waiting_for_stable_value {
            get {
                return ResourceManager.GetString("msg_waiting_for_stable_value", resourceCulture);
            }
        }
        
        public static string msg_yaw_device_not_defined {
            get {
                return ResourceManager.GetString("msg_yaw_device_not_defined", resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("string", resourceCulture);
            }
        }
        
        public static string txt_absolut {
            get {
                return ResourceManager.GetString("txt_absolut", resourceCulture);
            }
        }
        
        public static string txt_accept_measurement {
            get {
                return ResourceManager.GetString("txt_accept_measurement", resourceCulture);
            }
        }
        
        public static string txt_add {
            get {
                return ResourceManager.GetString("txt_add", resourceCulture);
            }
        }
        
        public static string txt_add_figure {
            get {
                return ResourceManager.GetString("txt_add_figure", resourceCulture);
            }
        }
        
        public static string txt_add_line {
            get {
                return ResourceManager.GetString("txt_add_line", resourceCulture);
            }
        }
        
        public static string txt_add_measurement_devices_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_devices_table", resourceCulture);
            }
        }
        
        public static string txt_add_measurement_results_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_results_table", resourceCulture);
            }
        }
        
        public static string txt_add_measurement_settings_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_settings_table", resourceCulture);
            }
        }
        
        public static string txt_add_measurement_values_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_values_table", resourceCulture);
            }
        }
        
        public static string txt_add_page {
            get {
                return ResourceManager.GetString("txt_add_page", resourceCulture);
            }
        }
        
        public static string txt_add_page_number {
            get {
                return ResourceManager.GetString("txt_add_page_number", resourceCulture);
            }
        }
        
        public static string txt_add_printing_date {
            get {
                return ResourceManager.GetString("txt_add_printing_date", resourceCulture);
            }
        }
        
        public static string txt_add_rectangle {
            get {
                return ResourceManager.GetString("txt_add_rectangle", resourceCulture);
            }
        }
        
        public static string txt_add_result_graphic {
            get {
                return ResourceManager.GetString("txt_add_result_graphic", resourceCulture);
            }
        }
        
        public static string txt_add_text_or_graphic {
            get {
                return ResourceManager.GetString("txt_add_text_or_graphic", resourceCulture);
            }
        }
        
        public static string txt_after {
            get {
                return ResourceManager.GetString("txt_after", resourceCulture);
            }
        }
        
        public static string txt_alignment {
            get {
                return ResourceManager.GetString("txt_alignment", resourceCulture);
            }
        }
        
        public static string txt_alignment_by_spindle {
            get {
                return ResourceManager.GetString("txt_alignment_by_spindle", resourceCulture);
            }
        }
        
        public static string txt_alignment_by_table {
            get {
                return ResourceManager.GetString("txt_alignment_by_table", resourceCulture);
            }
        }
        
        public static string txt_alignment_help {
            get {
                return ResourceManager.GetString("txt_alignment_help", resourceCulture);
            }
        }
        
        public static string txt_alignment_method {
            get {
                return ResourceManager.GetString("txt_alignment_method", resourceCulture);
            }
        }
        
        public static string txt_angle_intergration_time {
            get {
                return ResourceManager.GetString("txt_angle_intergration_time", resourceCulture);
            }
        }
        
        public static string txt_angle_scs_calsaria {
            get {
                return ResourceManager.GetString("txt_angle_scs_calsaria", resourceCulture);
            }
        }
        
        public static string txt_angle_unit {
            get {
                return ResourceManager.GetString("txt_angle_unit", resourceCulture);
            }
        }
        
        public static string txt_angle_unit_format {
            get {
                return ResourceManager.GetString("txt_angle_unit_format", resourceCulture);
            }
        }
        
        public static string txt_angular_error {
            get {
                return ResourceManager.GetString("txt_angular_error", resourceCulture);
            }
        }
        
        public static string txt_arm_length {
            get {
                return ResourceManager.GetString("txt_arm_length", resourceCulture);
            }
        }
        
        public static string txt_assessment {
            get {
                return ResourceManager.GetString("txt_assessment", resourceCulture);
            }
        }
        
        public static string txt_assessment_method {
            get {
                return ResourceManager.GetString("txt_assessment_method", resourceCulture);
            }
        }
        
        public static string txt_assessment_unit {
            get {
                return ResourceManager.GetString("txt_assessment_unit", resourceCulture);
            }
        }
        
        public static string txt_assessment_unit_format {
            get {
                return ResourceManager.GetString("txt_assessment_unit_format", resourceCulture);
            }
        }
        
        public static string txt_auto_scale {
            get {
                return ResourceManager.GetString("txt_auto_scale", resourceCulture);
            }
        }
        
        public static string txt_autoconfig_serial_ports {
            get {
                return ResourceManager.GetString("txt_autoconfig_serial_ports", resourceCulture);
            }
        }
        
        public static string txt_averaged {
            get {
                return ResourceManager.GetString("txt_averaged", resourceCulture);
            }
        }
        
        public static string txt_back {
            get {
                return ResourceManager.GetString("txt_back", resourceCulture);
            }
        }
        
        public static string txt_backup {
            get {
                return ResourceManager.GetString("txt_backup", resourceCulture);
            }
        }
        
        public static string txt_base_type {
            get {
                return ResourceManager.GetString("txt_base_type", resourceCulture);
            }
        }
        
        public static string txt_before {
            get {
                return ResourceManager.GetString("txt_before", resourceCulture);
            }
        }
        
        public static string txt_behind {
            get {
                return ResourceManager.GetString("txt_behind", resourceCulture);
            }
        }
        
        public static string txt_border_style {
            get {
                return ResourceManager.GetString("txt_border_style", resourceCulture);
            }
        }
        
        public static string txt_bottom {
            get {
                return ResourceManager.GetString("txt_bottom", resourceCulture);
            }
        }
        
        public static string txt_bottom_margin {
            get {
                return ResourceManager.GetString("txt_bottom_margin", resourceCulture);
            }
        }
        
        public static string txt_calculate {
            get {
                return ResourceManager.GetString("txt_calculate", resourceCulture);
            }
        }
        
        public static string txt_camera_view {
            get {
                return ResourceManager.GetString("txt_camera_view", resourceCulture);
            }
        }
        
        public static string txt_can_grow {
            get {
                return ResourceManager.GetString("txt_can_grow", resourceCulture);
            }
        }
        
        public static string txt_cancel {
            get {
                return ResourceManager.GetString("txt_cancel", resourceCulture);
            }
        }
        
        public static string txt_cancel_measurement {
            get {
                return ResourceManager.GetString("txt_cancel_measurement", resourceCulture);
            }
        }
        
        public static string txt_cancel_search {
            get {
                return ResourceManager.GetString("txt_cancel_search", resourceCulture);
            }
        }
        
        public static string txt_center {
            get {
                return ResourceManager.GetString("txt_center", resourceCulture);
            }
        }
        
        public static string txt_certificate_number {
            get {
                return ResourceManager.GetString("txt_certificate_number", resourceCulture);
            }
        }
        
        public static string txt_circle {
            get {
                return ResourceManager.GetString("txt_circle", resourceCulture);
            }
        }
        
        public static string txt_circle_properties {
            get {
                return ResourceManager.GetString("txt_circle_properties", resourceCulture);
            }
        }
        
        public static string txt_circle_with_twist {
            get {
                return ResourceManager.GetString("txt_circle_with_twist", resourceCulture);
            }
        }
        
        public static string txt_circles {
            get {
                return ResourceManager.GetString("txt_circles", resourceCulture);
            }
        }
        
        public static string txt_close {
            get {
                return ResourceManager.GetString("txt_close", resourceCulture);
            }
        }
        
        public static string txt_close_application {
            get {
                return ResourceManager.GetString("txt_close_application", resourceCulture);
            }
        }
        
        public static string txt_closed {
            get {
                return ResourceManager.GetString("txt_closed", resourceCulture);
            }
        }
        
        public static string txt_closing_error {
            get {
                return ResourceManager.GetString("txt_closing_error", resourceCulture);
            }
        }
        
        public static string txt_closing_error_longitudinal {
            get {
                return ResourceManager.GetString("txt_closing_error_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_closing_error_transversal {
            get {
                return ResourceManager.GetString("txt_closing_error_transversal", resourceCulture);
            }
        }
        
        public static string txt_commands {
            get {
                return ResourceManager.GetString("txt_commands", resourceCulture);
            }
        }
        
        public static string txt_company {
            get {
                return ResourceManager.GetString("txt_company", resourceCulture);
            }
        }
        
        public static string txt_completed {
            get {
                return ResourceManager.GetString("txt_completed", resourceCulture);
            }
        }
        
        public static string txt_complex_figure {
            get {
                return ResourceManager.GetString("txt_complex_figure", resourceCulture);
            }
        }
        
        public static string txt_condition {
            get {
                return ResourceManager.GetString("txt_condition", resourceCulture);
            }
        }
        
        public static string txt_configuration {
            get {
                return ResourceManager.GetString("txt_configuration", resourceCulture);
            }
        }
        
        public static string txt_confirm {
            get {
                return ResourceManager.GetString("txt_confirm", resourceCulture);
            }
        }
        
        public static string txt_confirm_incomplete_measurement {
            get {
                return ResourceManager.GetString("txt_confirm_incomplete_measurement", resourceCulture);
            }
        }
        
        public static string txt_console_input {
            get {
                return ResourceManager.GetString("txt_console_input", resourceCulture);
            }
        }
        
        public static string txt_content {
            get {
                return ResourceManager.GetString("txt_content", resourceCulture);
            }
        }
        
        public static string txt_content_type {
            get {
                return ResourceManager.GetString("txt_content_type", resourceCulture);
            }
        }
        
        public static string txt_continue {
            get {
                return ResourceManager.GetString("txt_continue", resourceCulture);
            }
        }
        
        public static string txt_continue_measurement {
            get {
                return ResourceManager.GetString("txt_continue_measurement", resourceCulture);
            }
        }
        
        public static string txt_copy {
            get {
                return ResourceManager.GetString("txt_copy", resourceCulture);
            }
        }
        
        public static string txt_correction {
            get {
                return ResourceManager.GetString("txt_correction", resourceCulture);
            }
        }
        
        public static string txt_cost_centre {
            get {
                return ResourceManager.GetString("txt_cost_centre", resourceCulture);
            }
        }
        
        public static string txt_counter {
            get {
                return ResourceManager.GetString("txt_counter", resourceCulture);
            }
        }
        
        public static string txt_create_licence {
            get {
                return ResourceManager.GetString("txt_create_licence", resourceCulture);
            }
        }
        
        public static string txt_create_new_empty_report {
            get {
                return ResourceManager.GetString("txt_create_new_empty_report", resourceCulture);
            }
        }
        
        public static string txt_create_report_based_on_existing_report {
            get {
                return ResourceManager.GetString("txt_create_report_based_on_existing_report", resourceCulture);
            }
        }
        
        public static string txt_creation_date_time {
            get {
                return ResourceManager.GetString("txt_creation_date_time", resourceCulture);
            }
        }
        
        public static string txt_current_figure {
            get {
                return ResourceManager.GetString("txt_current_figure", resourceCulture);
            }
        }
        
        public static string txt_current_position {
            get {
                return ResourceManager.GetString("txt_current_position", resourceCulture);
            }
        }
        
        public static string txt_current_protection_type {
            get {
                return ResourceManager.GetString("txt_current_protection_type", resourceCulture);
            }
        }
        
        public static string txt_current_step {
            get {
                return ResourceManager.GetString("txt_current_step", resourceCulture);
            }
        }
        
        public static string txt_customer {
            get {
                return ResourceManager.GetString("txt_customer", resourceCulture);
            }
        }
        
        public static string txt_cut {
            get {
                return ResourceManager.GetString("txt_cut", resourceCulture);
            }
        }
        
        public static string txt_d {
            get {
                return ResourceManager.GetString("txt_d", resourceCulture);
            }
        }
        
        public static string txt_data_export_completed {
            get {
                return ResourceManager.GetString("txt_data_export_completed", resourceCulture);
            }
        }
        
        public static string txt_data_import_completed {
            get {
                return ResourceManager.GetString("txt_data_import_completed", resourceCulture);
            }
        }
        
        public static string txt_database_value {
            get {
                return ResourceManager.GetString("txt_database_value", resourceCulture);
            }
        }
        
        public static string txt_database_version {
            get {
                return ResourceManager.GetString("txt_database_version", resourceCulture);
            }
        }
        
        public static string txt_definition_lines {
            get {
                return ResourceManager.GetString("txt_definition_lines", resourceCulture);
            }
        }
        
        public static string txt_definition_measurement_figure {
            get {
                return ResourceManager.GetString("txt_definition_measurement_figure", resourceCulture);
            }
        }
        
        public static string txt_definition_measurement_object {
            get {
                return ResourceManager.GetString("txt_definition_measurement_object", resourceCulture);
            }
        }
        
        public static string txt_definition_measurement_surface {
            get {
                return ResourceManager.GetString("txt_definition_measurement_surface", resourceCulture);
            }
        }
        
        public static string txt_definition_measurement_task {
            get {
                return ResourceManager.GetString("txt_definition_measurement_task", resourceCulture);
            }
        }
        
        public static string txt_delete {
            get {
                return ResourceManager.GetString("txt_delete", resourceCulture);
            }
        }
        
        public static string txt_description {
            get {
                return ResourceManager.GetString("txt_description", resourceCulture);
            }
        }
        
        public static string txt_details {
            get {
                return ResourceManager.GetString("txt_details", resourceCulture);
            }
        }
        
        public static string txt_determined_by_measurement {
            get {
                return ResourceManager.GetString("txt_determined_by_measurement", resourceCulture);
            }
        }
        
        public static string txt_deviation {
            get {
                return ResourceManager.GetString("txt_deviation", resourceCulture);
            }
        }
        
        public static string txt_deviation_from_the_true_vertical {
            get {
                return ResourceManager.GetString("txt_deviation_from_the_true_vertical", resourceCulture);
            }
        }
        
        public static string txt_deviation_reference {
            get {
                return ResourceManager.GetString("txt_deviation_reference", resourceCulture);
            }
        }
        
        public static string txt_deviation_second_line {
            get {
                return ResourceManager.GetString("txt_deviation_second_line", resourceCulture);
            }
        }
        
        public static string txt_deviation_second_line_to_reference_end_points {
            get {
                return ResourceManager.GetString("txt_deviation_second_line_to_reference_end_points", resourceCulture);
            }
        }
        
        public static string txt_deviation_second_line_to_reference_iso1101 {
            get {
                return ResourceManager.GetString("txt_deviation_second_line_to_reference_iso1101", resourceCulture);
            }
        }
        
        public static string txt_deviation_second_line_to_reference_linear_regression {
            get {
                return ResourceManager.GetString("txt_deviation_second_line_to_reference_linear_regression", resourceCulture);
            }
        }
        
        public static string txt_device_configuration {
            get {
                return ResourceManager.GetString("txt_device_configuration", resourceCulture);
            }
        }
        
        public static string txt_device_max_address {
            get {
                return ResourceManager.GetString("txt_device_max_address", resourceCulture);
            }
        }
        
        public static string txt_device_min_address {
            get {
                return ResourceManager.GetString("txt_device_min_address", resourceCulture);
            }
        }
        
        public static string txt_devices {
            get {
                return ResourceManager.GetString("txt_devices", resourceCulture);
            }
        }
        
        public static string txt_diagonal {
            get {
                return ResourceManager.GetString("txt_diagonal", resourceCulture);
            }
        }
        
        public static string txt_diagram_cube_back_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_back_text", resourceCulture);
            }
        }
        
        public static string txt_diagram_cube_bottom_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_bottom_text", resourceCulture);
            }
        }
        
        public static string txt_diagram_cube_front_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_front_text", resourceCulture);
            }
        }
        
        public static string txt_diagram_cube_left_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_left_text", resourceCulture);
            }
        }
        
        public static string txt_diagram_cube_right_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_right_text", resourceCulture);
            }
        }
        
        public static string txt_diagram_cube_top_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_top_text", resourceCulture);
            }
        }
        
        public static string txt_diameter {
            get {
                return ResourceManager.GetString("txt_diameter", resourceCulture);
            }
        }
        
        public static string txt_dimension {
            get {
                return ResourceManager.GetString("txt_dimension", resourceCulture);
            }
        }
        
        public static string txt_dimensions {
            get {
                return ResourceManager.GetString("txt_dimensions", resourceCulture);
            }
        }
        
        public static string txt_distance_between_guideways {
            get {
                return ResourceManager.GetString("txt_distance_between_guideways", resourceCulture);
            }
        }
        
        public static string txt_dongle {
            get {
                return ResourceManager.GetString("txt_dongle", resourceCulture);
            }
        }
        
        public static string txt_double_circle {
            get {
                return ResourceManager.GetString("txt_double_circle", resourceCulture);
            }
        }
        
        public static string txt_edge_distance {
            get {
                return ResourceManager.GetString("txt_edge_distance", resourceCulture);
            }
        }
        
        public static string txt_edge_distance_longitudinal {
            get {
                return ResourceManager.GetString("txt_edge_distance_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_edge_distance_transversal {
            get {
                return ResourceManager.GetString("txt_edge_distance_transversal", resourceCulture);
            }
        }
        
        public static string txt_edit {
            get {
                return ResourceManager.GetString("txt_edit", resourceCulture);
            }
        }
        
        public static string txt_end_date_time {
            get {
                return ResourceManager.GetString("txt_end_date_time", resourceCulture);
            }
        }
        
        public static string txt_end_points {
            get {
                return ResourceManager.GetString("txt_end_points", resourceCulture);
            }
        }
        
        public static string txt_error {
            get {
                return ResourceManager.GetString("txt_error", resourceCulture);
            }
        }
        
        public static string txt_evaluate_as_line {
            get {
                return ResourceManager.GetString("txt_evaluate_as_line", resourceCulture);
            }
        }
        
        public static string txt_evaluate_as_surface {
            get {
                return ResourceManager.GetString("txt_evaluate_as_surface", resourceCulture);
            }
        }
        
        public static string txt_evaluation {
            get {
                return ResourceManager.GetString("txt_evaluation", resourceCulture);
            }
        }
        
        public static string txt_evaluation_selected_line {
            get {
                return ResourceManager.GetString("txt_evaluation_selected_line", resourceCulture);
            }
        }
        
        public static string txt_exit {
            get {
                return ResourceManager.GetString("txt_exit", resourceCulture);
            }
        }
        
        public static string txt_expiration_date {
            get {
                return ResourceManager.GetString("txt_expiration_date", resourceCulture);
            }
        }
        
        public static string txt_export {
            get {
                return ResourceManager.GetString("txt_export", resourceCulture);
            }
        }
        
        public static string txt_exporting_data {
            get {
                return ResourceManager.GetString("txt_exporting_data", resourceCulture);
            }
        }
        
        public static string txt_figure {
            get {
                return ResourceManager.GetString("txt_figure", resourceCulture);
            }
        }
        
        public static string txt_figure_name {
            get {
                return ResourceManager.GetString("txt_figure_name", resourceCulture);
            }
        }
        
        public static string txt_figure_number {
            get {
                return ResourceManager.GetString("txt_figure_number", resourceCulture);
            }
        }
        
        public static string txt_figure_properties {
            get {
                return ResourceManager.GetString("txt_figure_properties", resourceCulture);
            }
        }
        
        public static string txt_figure_selector {
            get {
                return ResourceManager.GetString("txt_figure_selector", resourceCulture);
            }
        }
        
        public static string txt_filter {
            get {
                return ResourceManager.GetString("txt_filter", resourceCulture);
            }
        }
        
        public static string txt_first_name {
            get {
                return ResourceManager.GetString("txt_first_name", resourceCulture);
            }
        }
        
        public static string txt_flatness {
            get {
                return ResourceManager.GetString("txt_flatness", resourceCulture);
            }
        }
        
        public static string txt_flatness_quality {
            get {
                return ResourceManager.GetString("txt_flatness_quality", resourceCulture);
            }
        }
        
        public static string txt_flatness_standards {
            get {
                return ResourceManager.GetString("txt_flatness_standards", resourceCulture);
            }
        }
        
        public static string txt_font {
            get {
                return ResourceManager.GetString("txt_font", resourceCulture);
            }
        }
        
        public static string txt_format {
            get {
                return ResourceManager.GetString("txt_format", resourceCulture);
            }
        }
        
        public static string txt_front {
            get {
                return ResourceManager.GetString("txt_front", resourceCulture);
            }
        }
        
        public static string txt_front_view {
            get {
                return ResourceManager.GetString("txt_front_view", resourceCulture);
            }
        }
        
        public static string txt_general_overview {
            get {
                return ResourceManager.GetString("txt_general_overview", resourceCulture);
            }
        }
        
        public static string txt_general_settings {
            get {
                return ResourceManager.GetString("txt_general_settings", resourceCulture);
            }
        }
        
        public static string txt_getting_stable_value_failed {
            get {
                return ResourceManager.GetString("txt_getting_stable_value_failed", resourceCulture);
            }
        }
        
        public static string txt_grid_proposal {
            get {
                return ResourceManager.GetString("txt_grid_proposal", resourceCulture);
            }
        }
        
        public static string txt_guide_way {
            get {
                return ResourceManager.GetString("txt_guide_way", resourceCulture);
            }
        }
        
        public static string txt_guide_ways {
            get {
                return ResourceManager.GetString("txt_guide_ways", resourceCulture);
            }
        }
        
        public static string txt_height {
            get {
                return ResourceManager.GetString("txt_height", resourceCulture);
            }
        }
        
        public static string txt_help {
            get {
                return ResourceManager.GetString("txt_help", resourceCulture);
            }
        }
        
        public static string txt_highest_point {
            get {
                return ResourceManager.GetString("txt_highest_point", resourceCulture);
            }
        }
        
        public static string txt_horizontal {
            get {
                return ResourceManager.GetString("txt_horizontal", resourceCulture);
            }
        }
        
        public static string txt_horizontal_line_on_measuring_plate {
            get {
                return ResourceManager.GetString("txt_horizontal_line_on_measuring_plate", resourceCulture);
            }
        }
        
        public static string txt_humidity {
            get {
                return ResourceManager.GetString("txt_humidity", resourceCulture);
            }
        }
        
        public static string txt_image {
            get {
                return ResourceManager.GetString("txt_image", resourceCulture);
            }
        }
        
        public static string txt_import {
            get {
                return ResourceManager.GetString("txt_import", resourceCulture);
            }
        }
        
        public static string txt_import_export {
            get {
                return ResourceManager.GetString("txt_import_export", resourceCulture);
            }
        }
        
        public static string txt_importing_data {
            get {
                return ResourceManager.GetString("txt_importing_data", resourceCulture);
            }
        }
        
        public static string txt_inclination {
            get {
                return ResourceManager.GetString("txt_inclination", resourceCulture);
            }
        }
        
        public static string txt_increase_max_standard_deviation {
            get {
                return ResourceManager.GetString("txt_increase_max_standard_deviation", resourceCulture);
            }
        }
        
        public static string txt_increase_max_standard_error {
            get {
                return ResourceManager.GetString("txt_increase_max_standard_error", resourceCulture);
            }
        }
        
        public static string txt_increase_scatter_limit {
            get {
                return ResourceManager.GetString("txt_increase_scatter_limit", resourceCulture);
            }
        }
        
        public static string txt_index_of_correction {
            get {
                return ResourceManager.GetString("txt_index_of_correction", resourceCulture);
            }
        }
        
        public static string txt_inner_angle {
            get {
                return ResourceManager.GetString("txt_inner_angle", resourceCulture);
            }
        }
        
        public static string txt_inner_diameter {
            get {
                return ResourceManager.GetString("txt_inner_diameter", resourceCulture);
            }
        }
        
        public static string txt_insert_script_expression {
            get {
                return ResourceManager.GetString("txt_insert_script_expression", resourceCulture);
            }
        }
        
        public static string txt_inside {
            get {
                return ResourceManager.GetString("txt_inside", resourceCulture);
            }
        }
        
        public static string txt_installation_site {
            get {
                return ResourceManager.GetString("txt_installation_site", resourceCulture);
            }
        }
        
        public static string txt_instrument_angular_error {
            get {
                return ResourceManager.GetString("txt_instrument_angular_error", resourceCulture);
            }
        }
        
        public static string txt_internet {
            get {
                return ResourceManager.GetString("txt_internet", resourceCulture);
            }
        }
        
        public static string txt_is_absolute {
            get {
                return ResourceManager.GetString("txt_is_absolute", resourceCulture);
            }
        }
        
        public static string txt_iso_1101 {
            get {
                return ResourceManager.GetString("txt_iso_1101", resourceCulture);
            }
        }
        
        public static string txt_jig {
            get {
                return ResourceManager.GetString("txt_jig", resourceCulture);
            }
        }
        
        public static string txt_jig_angular_device {
            get {
                return ResourceManager.GetString("txt_jig_angular_device", resourceCulture);
            }
        }
        
        public static string txt_jig_triangle_center {
            get {
                return ResourceManager.GetString("txt_jig_triangle_center", resourceCulture);
            }
        }
        
        public static string txt_jig_triangle_left {
            get {
                return ResourceManager.GetString("txt_jig_triangle_left", resourceCulture);
            }
        }
        
        public static string txt_jig_triangle_right {
            get {
                return ResourceManager.GetString("txt_jig_triangle_right", resourceCulture);
            }
        }
        
        public static string txt_landscape {
            get {
                return ResourceManager.GetString("txt_landscape", resourceCulture);
            }
        }
        
        public static string txt_language {
            get {
                return ResourceManager.GetString("txt_language", resourceCulture);
            }
        }
        
        public static string txt_large_icons {
            get {
                return ResourceManager.GetString("txt_large_icons", resourceCulture);
            }
        }
        
        public static string txt_laser_error_has_occured {
            get {
                return ResourceManager.GetString("txt_laser_error_has_occured", resourceCulture);
            }
        }
        
        public static string txt_last_name {
            get {
                return ResourceManager.GetString("txt_last_name", resourceCulture);
            }
        }
        
        public static string txt_last_offset {
            get {
                return ResourceManager.GetString("txt_last_offset", resourceCulture);
            }
        }
        
        public static string txt_left {
            get {
                return ResourceManager.GetString("txt_left", resourceCulture);
            }
        }
        
        public static string txt_left_margin {
            get {
                return ResourceManager.GetString("txt_left_margin", resourceCulture);
            }
        }
        
        public static string txt_left_view {
            get {
                return ResourceManager.GetString("txt_left_view", resourceCulture);
            }
        }
        
        public static string txt_length {
            get {
                return ResourceManager.GetString("txt_length", resourceCulture);
            }
        }
        
        public static string txt_length_unit {
            get {
                return ResourceManager.GetString("txt_length_unit", resourceCulture);
            }
        }
        
        public static string txt_length_unit_format {
            get {
                return ResourceManager.GetString("txt_length_unit_format", resourceCulture);
            }
        }
        
        public static string txt_licence_information {
            get {
                return ResourceManager.GetString("txt_licence_information", resourceCulture);
            }
        }
        
        public static string txt_licence_maintenance {
            get {
                return ResourceManager.GetString("txt_licence_maintenance", resourceCulture);
            }
        }
        
        public static string txt_licence_state {
            get {
                return ResourceManager.GetString("txt_licence_state", resourceCulture);
            }
        }
        
        public static string txt_licence_type {
            get {
                return ResourceManager.GetString("txt_licence_type", resourceCulture);
            }
        }
        
        public static string txt_line {
            get {
                return ResourceManager.GetString("txt_line", resourceCulture);
            }
        }
        
        public static string txt_line_count_longitudinal {
            get {
                return ResourceManager.GetString("txt_line_count_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_line_count_transversal {
            get {
                return ResourceManager.GetString("txt_line_count_transversal", resourceCulture);
            }
        }
        
        public static string txt_line_with_twist {
            get {
                return ResourceManager.GetString("txt_line_with_twist", resourceCulture);
            }
        }
        
        public static string txt_linear_regression {
            get {
                return ResourceManager.GetString("txt_linear_regression", resourceCulture);
            }
        }
        
        public static string txt_lines_and_parallels {
            get {
                return ResourceManager.GetString("txt_lines_and_parallels", resourceCulture);
            }
        }
        
        public static string txt_lines_and_parallels_with_twist {
            get {
                return ResourceManager.GetString("txt_lines_and_parallels_with_twist", resourceCulture);
            }
        }
        
        public static string txt_load_measurement_data {
            get {
                return ResourceManager.GetString("txt_load_measurement_data", resourceCulture);
            }
        }
        
        public static string txt_load_template {
            get {
                return ResourceManager.GetString("txt_load_template", resourceCulture);
            }
        }
        
        public static string txt_loading_data {
            get {
                return ResourceManager.GetString("txt_loading_data", resourceCulture);
            }
        }
        
        public static string txt_location {
            get {
                return ResourceManager.GetString("txt_location", resourceCulture);
            }
        }
        
        public static string txt_longitudinal {
            get {
                return ResourceManager.GetString("txt_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_lowest_point {
            get {
                return ResourceManager.GetString("txt_lowest_point", resourceCulture);
            }
        }
        
        public static string txt_machine_type {
            get {
                return ResourceManager.GetString("txt_machine_type", resourceCulture);
            }
        }
        
        public static string txt_manufacturer {
            get {
                return ResourceManager.GetString("txt_manufacturer", resourceCulture);
            }
        }
        
        public static string txt_material {
            get {
                return ResourceManager.GetString("txt_material", resourceCulture);
            }
        }
        
        public static string txt_max_deviation {
            get {
                return ResourceManager.GetString("txt_max_deviation", resourceCulture);
            }
        }
        
        public static string txt_max_deviation_diagonal {
            get {
                return ResourceManager.GetString("txt_max_deviation_diagonal", resourceCulture);
            }
        }
        
        public static string txt_max_deviation_longitudinal {
            get {
                return ResourceManager.GetString("txt_max_deviation_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_max_deviation_reference {
            get {
                return ResourceManager.GetString("txt_max_deviation_reference", resourceCulture);
            }
        }
        
        public static string txt_max_deviation_second_line {
            get {
                return ResourceManager.GetString("txt_max_deviation_second_line", resourceCulture);
            }
        }
        
        public static string txt_max_deviation_transversal {
            get {
                return ResourceManager.GetString("txt_max_deviation_transversal", resourceCulture);
            }
        }
        
        public static string txt_max_error {
            get {
                return ResourceManager.GetString("txt_max_error", resourceCulture);
            }
        }
        
        public static string txt_max_slope {
            get {
                return ResourceManager.GetString("txt_max_slope", resourceCulture);
            }
        }
        
        public static string txt_max_standard_deviation {
            get {
                return ResourceManager.GetString("txt_max_standard_deviation", resourceCulture);
            }
        }
        
        public static string txt_max_standard_error {
            get {
                return ResourceManager.GetString("txt_max_standard_error", resourceCulture);
            }
        }
        
        public static string txt_measure {
            get {
                return ResourceManager.GetString("txt_measure", resourceCulture);
            }
        }
        
        public static string txt_measure_again {
            get {
                return ResourceManager.GetString("txt_measure_again", resourceCulture);
            }
        }
        
        public static string txt_measure_alignment {
            get {
                return ResourceManager.GetString("txt_measure_alignment", resourceCulture);
            }
        }
        
        public static string txt_measure_twist {
            get {
                return ResourceManager.GetString("txt_measure_twist", resourceCulture);
            }
        }
        
        public static string txt_measure_yaw {
            get {
                return ResourceManager.GetString("txt_measure_yaw", resourceCulture);
            }
        }
        
        public static string txt_measured_absolute {
            get {
                return ResourceManager.GetString("txt_measured_absolute", resourceCulture);
            }
        }
        
        public static string txt_measurement {
            get {
                return ResourceManager.GetString("txt_measurement", resourceCulture);
            }
        }
        
        public static string txt_measurement_base_flex_calsaria {
            get {
                return ResourceManager.GetString("txt_measurement_base_flex_calsaria", resourceCulture);
            }
        }
        
        public static string txt_measurement_base_three_points {
            get {
                return ResourceManager.GetString("txt_measurement_base_three_points", resourceCulture);
            }
        }
        
        public static string txt_measurement_base_calsaria {
            get {
                return ResourceManager.GetString("txt_measurement_base_calsaria", resourceCulture);
            }
        }
        
        public static string txt_measurement_description {
            get {
                return ResourceManager.GetString("txt_measurement_description", resourceCulture);
            }
        }
        
        public static string txt_measurement_device {
            get {
                return ResourceManager.GetString("txt_measurement_device", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_rotary_plate {
            get {
                return ResourceManager.GetString("txt_measurement_device_rotary_plate", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_spindle {
            get {
                return ResourceManager.GetString("txt_measurement_device_spindle", resourceCulture);
            }
        }
        
        public static string txt_measurement_direction {
            get {
                return ResourceManager.GetString("txt_measurement_direction", resourceCulture);
            }
        }
        
        public static string txt_measurement_engineer_name {
            get {
                return ResourceManager.GetString("txt_measurement_engineer_name", resourceCulture);
            }
        }
        
        public static string txt_measurement_jig {
            get {
                return ResourceManager.GetString("txt_measurement_jig", resourceCulture);
            }
        }
        
        public static string txt_measurement_name {
            get {
                return ResourceManager.GetString("txt_measurement_name", resourceCulture);
            }
        }
        
        public static string txt_measurement_parameters {
            get {
                return ResourceManager.GetString("txt_measurement_parameters", resourceCulture);
            }
        }
        
        public static string txt_measurement_pattern_load {
            get {
                return ResourceManager.GetString("txt_measurement_pattern_load", resourceCulture);
            }
        }
        
        public static string txt_measurement_pattern_new {
            get {
                return ResourceManager.GetString("txt_measurement_pattern_new", resourceCulture);
            }
        }
        
        public static string txt_measurement_results {
            get {
                return ResourceManager.GetString("txt_measurement_results", resourceCulture);
            }
        }
        
        public static string txt_measurement_settings {
            get {
                return ResourceManager.GetString("txt_measurement_settings", resourceCulture);
            }
        }
        
        public static string txt_measurement_templates {
            get {
                return ResourceManager.GetString("txt_measurement_templates", resourceCulture);
            }
        }
        
        public static string txt_measuring_base {
            get {
                return ResourceManager.GetString("txt_measuring_base", resourceCulture);
            }
        }
        
        public static string txt_measuring_beam {
            get {
                return ResourceManager.GetString("txt_measuring_beam", resourceCulture);
            }
        }
        
        public static string txt_measuring_parameters {
            get {
                return ResourceManager.GetString("txt_measuring_parameters", resourceCulture);
            }
        }
        
        public static string txt_measuring_pattern {
            get {
                return ResourceManager.GetString("txt_measuring_pattern", resourceCulture);
            }
        }
        
        public static string txt_measuring_surface {
            get {
                return ResourceManager.GetString("txt_measuring_surface", resourceCulture);
            }
        }
        
        public static string txt_measuring_table {
            get {
                return ResourceManager.GetString("txt_measuring_table", resourceCulture);
            }
        }
        
        public static string txt_merge_databases {
            get {
                return ResourceManager.GetString("txt_merge_databases", resourceCulture);
            }
        }
        
        public static string txt_module {
            get {
                return ResourceManager.GetString("txt_module", resourceCulture);
            }
        }
        
        public static string txt_more {
            get {
                return ResourceManager.GetString("txt_more", resourceCulture);
            }
        }
        
        public static string txt_more_grid_proposal {
            get {
                return ResourceManager.GetString("txt_more_grid_proposal", resourceCulture);
            }
        }
        
        public static string txt_more_settings {
            get {
                return ResourceManager.GetString("txt_more_settings", resourceCulture);
            }
        }
        
        public static string txt_move_reference {
            get {
                return ResourceManager.GetString("txt_move_reference", resourceCulture);
            }
        }
        
        public static string txt_movin_workpiece {
            get {
                return ResourceManager.GetString("txt_movin_workpiece", resourceCulture);
            }
        }
        
        public static string txt_moving_tool {
            get {
                return ResourceManager.GetString("txt_moving_tool", resourceCulture);
            }
        }
        
        public static string txt_moving_workpiece {
            get {
                return ResourceManager.GetString("txt_moving_workpiece", resourceCulture);
            }
        }
        
        public static string txt_multi_axis_measurement {
            get {
                return ResourceManager.GetString("txt_multi_axis_measurement", resourceCulture);
            }
        }
        
        public static string txt_must_enter_template_name {
            get {
                return ResourceManager.GetString("txt_must_enter_template_name", resourceCulture);
            }
        }
        
        public static string txt_name {
            get {
                return ResourceManager.GetString("txt_name", resourceCulture);
            }
        }
        
        public static string txt_never {
            get {
                return ResourceManager.GetString("txt_never", resourceCulture);
            }
        }
        
        public static string txt_next_web_access {
            get {
                return ResourceManager.GetString("txt_next_web_access", resourceCulture);
            }
        }
        
        public static string txt_no {
            get {
                return ResourceManager.GetString("txt_no", resourceCulture);
            }
        }
        
        public static string txt_no_connection_to_measurement_device {
            get {
                return ResourceManager.GetString("txt_no_connection_to_measurement_device", resourceCulture);
            }
        }
        
        public static string txt_no_expiration_date {
            get {
                return ResourceManager.GetString("txt_no_expiration_date", resourceCulture);
            }
        }
        
        public static string txt_no_figure_selected {
            get {
                return ResourceManager.GetString("txt_no_figure_selected", resourceCulture);
            }
        }
        
        public static string txt_no_measurement_devices {
            get {
                return ResourceManager.GetString("txt_no_measurement_devices", resourceCulture);
            }
        }
        
        public static string txt_no_proposal_for_this_length {
            get {
                return ResourceManager.GetString("txt_no_proposal_for_this_length", resourceCulture);
            }
        }
        
        public static string txt_no_proposal_for_this_width {
            get {
                return ResourceManager.GetString("txt_no_proposal_for_this_width", resourceCulture);
            }
        }
        
        public static string txt_none {
            get {
                return ResourceManager.GetString("txt_none", resourceCulture);
            }
        }
        
        public static string txt_not_set {
            get {
                return ResourceManager.GetString("txt_not_set", resourceCulture);
            }
        }
        
        public static string txt_number_of_machine_element_movements {
            get {
                return ResourceManager.GetString("txt_number_of_machine_element_movements", resourceCulture);
            }
        }
        
        public static string txt_number_of_measurements {
            get {
                return ResourceManager.GetString("txt_number_of_measurements", resourceCulture);
            }
        }
        
        public static string txt_number_of_measuring_steps {
            get {
                return ResourceManager.GetString("txt_number_of_measuring_steps", resourceCulture);
            }
        }
        
        public static string txt_number_of_tool_workpiece_steps {
            get {
                return ResourceManager.GetString("txt_number_of_tool_workpiece_steps", resourceCulture);
            }
        }
        
        public static string txt_object {
            get {
                return ResourceManager.GetString("txt_object", resourceCulture);
            }
        }
        
        public static string txt_object_length {
            get {
                return ResourceManager.GetString("txt_object_length", resourceCulture);
            }
        }
        
        public static string txt_object_width {
            get {
                return ResourceManager.GetString("txt_object_width", resourceCulture);
            }
        }
        
        public static string txt_offset {
            get {
                return ResourceManager.GetString("txt_offset", resourceCulture);
            }
        }
        
        public static string txt_ok {
            get {
                return ResourceManager.GetString("txt_ok", resourceCulture);
            }
        }
        
        public static string txt_optical_measurement_device {
            get {
                return ResourceManager.GetString("txt_optical_measurement_device", resourceCulture);
            }
        }
        
        public static string txt_options {
            get {
                return ResourceManager.GetString("txt_options", resourceCulture);
            }
        }
        
        public static string txt_order {
            get {
                return ResourceManager.GetString("txt_order", resourceCulture);
            }
        }
        
        public static string txt_orientation {
            get {
                return ResourceManager.GetString("txt_orientation", resourceCulture);
            }
        }
        
        public static string txt_outer_angle {
            get {
                return ResourceManager.GetString("txt_outer_angle", resourceCulture);
            }
        }
        
        public static string txt_outer_diameter {
            get {
                return ResourceManager.GetString("txt_outer_diameter", resourceCulture);
            }
        }
        
        public static string txt_outside {
            get {
                return ResourceManager.GetString("txt_outside", resourceCulture);
            }
        }
        
        public static string txt_overall_flatness {
            get {
                return ResourceManager.GetString("txt_overall_flatness", resourceCulture);
            }
        }
        
        public static string txt_overwrite_existing_database {
            get {
                return ResourceManager.GetString("txt_overwrite_existing_database", resourceCulture);
            }
        }
        
        public static string txt_overwrite_question {
            get {
                return ResourceManager.GetString("txt_overwrite_question", resourceCulture);
            }
        }
        
        public static string txt_page {
            get {
                return ResourceManager.GetString("txt_page", resourceCulture);
            }
        }
        
        public static string txt_page_width {
            get {
                return ResourceManager.GetString("txt_page_width", resourceCulture);
            }
        }
        
        public static string txt_pages {
            get {
                return ResourceManager.GetString("txt_pages", resourceCulture);
            }
        }
        
        public static string txt_parallelism {
            get {
                return ResourceManager.GetString("txt_parallelism", resourceCulture);
            }
        }
        
        public static string txt_parallelism_error {
            get {
                return ResourceManager.GetString("txt_parallelism_error", resourceCulture);
            }
        }
        
        public static string txt_parallelism_surfaces {
            get {
                return ResourceManager.GetString("txt_parallelism_surfaces", resourceCulture);
            }
        }
        
        public static string txt_parallels {
            get {
                return ResourceManager.GetString("txt_parallels", resourceCulture);
            }
        }
        
        public static string txt_parallels_with_twist {
            get {
                return ResourceManager.GetString("txt_parallels_with_twist", resourceCulture);
            }
        }
        
        public static string txt_paste {
            get {
                return ResourceManager.GetString("txt_paste", resourceCulture);
            }
        }
        
        public static string txt_pitch {
            get {
                return ResourceManager.GetString("txt_pitch", resourceCulture);
            }
        }
        
        public static string txt_pitch_and_roll {
            get {
                return ResourceManager.GetString("txt_pitch_and_roll", resourceCulture);
            }
        }
        
        public static string txt_please_select_protection_type {
            get {
                return ResourceManager.GetString("txt_please_select_protection_type", resourceCulture);
            }
        }
        
        public static string txt_portrait {
            get {
                return ResourceManager.GetString("txt_portrait", resourceCulture);
            }
        }
        
        public static string txt_pos_size_figure {
            get {
                return ResourceManager.GetString("txt_pos_size_figure", resourceCulture);
            }
        }
        
        public static string txt_pos_size_object {
            get {
                return ResourceManager.GetString("txt_pos_size_object", resourceCulture);
            }
        }
        
        public static string txt_position {
            get {
                return ResourceManager.GetString("txt_position", resourceCulture);
            }
        }
        
        public static string txt_precision {
            get {
                return ResourceManager.GetString("txt_precision", resourceCulture);
            }
        }
        
        public static string txt_predefined_value {
            get {
                return ResourceManager.GetString("txt_predefined_value", resourceCulture);
            }
        }
        
        public static string txt_preview {
            get {
                return ResourceManager.GetString("txt_preview", resourceCulture);
            }
        }
        
        public static string txt_print {
            get {
                return ResourceManager.GetString("txt_print", resourceCulture);
            }
        }
        
        public static string txt_print_landscape_chart {
            get {
                return ResourceManager.GetString("txt_print_landscape_chart", resourceCulture);
            }
        }
        
        public static string txt_print_measurement_data {
            get {
                return ResourceManager.GetString("txt_print_measurement_data", resourceCulture);
            }
        }
        
        public static string txt_print_measurement_values {
            get {
                return ResourceManager.GetString("txt_print_measurement_values", resourceCulture);
            }
        }
        
        public static string txt_print_on_first_page {
            get {
                return ResourceManager.GetString("txt_print_on_first_page", resourceCulture);
            }
        }
        
        public static string txt_print_on_last_page {
            get {
                return ResourceManager.GetString("txt_print_on_last_page", resourceCulture);
            }
        }
        
        public static string txt_print_setup {
            get {
                return ResourceManager.GetString("txt_print_setup", resourceCulture);
            }
        }
        
        public static string txt_printing_language {
            get {
                return ResourceManager.GetString("txt_printing_language", resourceCulture);
            }
        }
        
        public static string txt_product_code {
            get {
                return ResourceManager.GetString("txt_product_code", resourceCulture);
            }
        }
        
        public static string txt_product_key {
            get {
                return ResourceManager.GetString("txt_product_key", resourceCulture);
            }
        }
        
        public static string txt_quality_norm {
            get {
                return ResourceManager.GetString("txt_quality_norm", resourceCulture);
            }
        }
        
        public static string txt_radius {
            get {
                return ResourceManager.GetString("txt_radius", resourceCulture);
            }
        }
        
        public static string txt_reading_old_zero_offset {
            get {
                return ResourceManager.GetString("txt_reading_old_zero_offset", resourceCulture);
            }
        }
        
        public static string txt_rear_view {
            get {
                return ResourceManager.GetString("txt_rear_view", resourceCulture);
            }
        }
        
        public static string txt_rectangle {
            get {
                return ResourceManager.GetString("txt_rectangle", resourceCulture);
            }
        }
        
        public static string txt_reference {
            get {
                return ResourceManager.GetString("txt_reference", resourceCulture);
            }
        }
        
        public static string txt_reference_bottom {
            get {
                return ResourceManager.GetString("txt_reference_bottom", resourceCulture);
            }
        }
        
        public static string txt_reference_device {
            get {
                return ResourceManager.GetString("txt_reference_device", resourceCulture);
            }
        }
        
        public static string txt_reference_left {
            get {
                return ResourceManager.GetString("txt_reference_left", resourceCulture);
            }
        }
        
        public static string txt_reference_line {
            get {
                return ResourceManager.GetString("txt_reference_line", resourceCulture);
            }
        }
        
        public static string txt_reference_measurement {
            get {
                return ResourceManager.GetString("txt_reference_measurement", resourceCulture);
            }
        }
        
        public static string txt_reference_right {
            get {
                return ResourceManager.GetString("txt_reference_right", resourceCulture);
            }
        }
        
        public static string txt_reference_top {
            get {
                return ResourceManager.GetString("txt_reference_top", resourceCulture);
            }
        }
        
        public static string txt_refresh {
            get {
                return ResourceManager.GetString("txt_refresh", resourceCulture);
            }
        }
        
        public static string txt_remove_page {
            get {
                return ResourceManager.GetString("txt_remove_page", resourceCulture);
            }
        }
        
        public static string txt_repeat {
            get {
                return ResourceManager.GetString("txt_repeat", resourceCulture);
            }
        }
        
        public static string txt_repeat_measurement {
            get {
                return ResourceManager.GetString("txt_repeat_measurement", resourceCulture);
            }
        }
        
        public static string txt_report_body {
            get {
                return ResourceManager.GetString("txt_report_body", resourceCulture);
            }
        }
        
        public static string txt_report_footer {
            get {
                return ResourceManager.GetString("txt_report_footer", resourceCulture);
            }
        }
        
        public static string txt_report_header {
            get {
                return ResourceManager.GetString("txt_report_header", resourceCulture);
            }
        }
        
        public static string txt_report_template {
            get {
                return ResourceManager.GetString("txt_report_template", resourceCulture);
            }
        }
        
        public static string txt_reset_to_default_values {
            get {
                return ResourceManager.GetString("txt_reset_to_default_values", resourceCulture);
            }
        }
        
        public static string txt_restore {
            get {
                return ResourceManager.GetString("txt_restore", resourceCulture);
            }
        }
        
        public static string txt_resulting_deviation_from_true_vertical {
            get {
                return ResourceManager.GetString("txt_resulting_deviation_from_true_vertical", resourceCulture);
            }
        }
        
        public static string txt_resulting_inclination {
            get {
                return ResourceManager.GetString("txt_resulting_inclination", resourceCulture);
            }
        }
        
        public static string txt_retry {
            get {
                return ResourceManager.GetString("txt_retry", resourceCulture);
            }
        }
        
        public static string txt_reversal_measurement {
            get {
                return ResourceManager.GetString("txt_reversal_measurement", resourceCulture);
            }
        }
        
        public static string txt_right {
            get {
                return ResourceManager.GetString("txt_right", resourceCulture);
            }
        }
        
        public static string txt_right_margin {
            get {
                return ResourceManager.GetString("txt_right_margin", resourceCulture);
            }
        }
        
        public static string txt_right_view {
            get {
                return ResourceManager.GetString("txt_right_view", resourceCulture);
            }
        }
        
        public static string txt_roll {
            get {
                return ResourceManager.GetString("txt_roll", resourceCulture);
            }
        }
        
        public static string txt_rotary_plate {
            get {
                return ResourceManager.GetString("txt_rotary_plate", resourceCulture);
            }
        }
        
        public static string txt_rotating_machine_elements {
            get {
                return ResourceManager.GetString("txt_rotating_machine_elements", resourceCulture);
            }
        }
        
        public static string txt_rotating_vertical_axis {
            get {
                return ResourceManager.GetString("txt_rotating_vertical_axis", resourceCulture);
            }
        }
        
        public static string txt_save {
            get {
                return ResourceManager.GetString("txt_save", resourceCulture);
            }
        }
        
        public static string txt_save_as {
            get {
                return ResourceManager.GetString("txt_save_as", resourceCulture);
            }
        }
        
        public static string txt_save_as_template {
            get {
                return ResourceManager.GetString("txt_save_as_template", resourceCulture);
            }
        }
        
        public static string txt_save_measurement_data {
            get {
                return ResourceManager.GetString("txt_save_measurement_data", resourceCulture);
            }
        }
        
        public static string txt_saved {
            get {
                return ResourceManager.GetString("txt_saved", resourceCulture);
            }
        }
        
        public static string txt_scaling {
            get {
                return ResourceManager.GetString("txt_scaling", resourceCulture);
            }
        }
        
        public static string txt_scatter_limit {
            get {
                return ResourceManager.GetString("txt_scatter_limit", resourceCulture);
            }
        }
        
        public static string txt_scatter_limit_exceeded {
            get {
                return ResourceManager.GetString("txt_scatter_limit_exceeded", resourceCulture);
            }
        }
        
        public static string txt_scattering {
            get {
                return ResourceManager.GetString("txt_scattering", resourceCulture);
            }
        }
        
        public static string txt_search {
            get {
                return ResourceManager.GetString("txt_search", resourceCulture);
            }
        }
        
        public static string txt_search_for_devices_on_startup {
            get {
                return ResourceManager.GetString("txt_search_for_devices_on_startup", resourceCulture);
            }
        }
        
        public static string txt_searching_measurement_devices {
            get {
                return ResourceManager.GetString("txt_searching_measurement_devices", resourceCulture);
            }
        }
        
        public static string txt_second_line {
            get {
                return ResourceManager.GetString("txt_second_line", resourceCulture);
            }
        }
        
        public static string txt_separator {
            get {
                return ResourceManager.GetString("txt_separator", resourceCulture);
            }
        }
        
        public static string txt_serial_number {
            get {
                return ResourceManager.GetString("txt_serial_number", resourceCulture);
            }
        }
        
        public static string txt_serial_ports {
            get {
                return ResourceManager.GetString("txt_serial_ports", resourceCulture);
            }
        }
        
        public static string txt_set_filters {
            get {
                return ResourceManager.GetString("txt_set_filters", resourceCulture);
            }
        }
        
        public static string txt_show_absolute_line {
            get {
                return ResourceManager.GetString("txt_show_absolute_line", resourceCulture);
            }
        }
        
        public static string txt_show_axis_labels {
            get {
                return ResourceManager.GetString("txt_show_axis_labels", resourceCulture);
            }
        }
        
        public static string txt_show_figure_and_measurement_layout {
            get {
                return ResourceManager.GetString("txt_show_figure_and_measurement_layout", resourceCulture);
            }
        }
        
        public static string txt_show_figure_layout {
            get {
                return ResourceManager.GetString("txt_show_figure_layout", resourceCulture);
            }
        }
        
        public static string txt_show_grid_line_labels {
            get {
                return ResourceManager.GetString("txt_show_grid_line_labels", resourceCulture);
            }
        }
        
        public static string txt_show_grid_lines {
            get {
                return ResourceManager.GetString("txt_show_grid_lines", resourceCulture);
            }
        }
        
        public static string txt_show_image {
            get {
                return ResourceManager.GetString("txt_show_image", resourceCulture);
            }
        }
        
        public static string txt_show_measurement_layout {
            get {
                return ResourceManager.GetString("txt_show_measurement_layout", resourceCulture);
            }
        }
        
        public static string txt_show_pitch {
            get {
                return ResourceManager.GetString("txt_show_pitch", resourceCulture);
            }
        }
        
        public static string txt_show_roll {
            get {
                return ResourceManager.GetString("txt_show_roll", resourceCulture);
            }
        }
        
        public static string txt_show_text {
            get {
                return ResourceManager.GetString("txt_show_text", resourceCulture);
            }
        }
        
        public static string txt_show_values {
            get {
                return ResourceManager.GetString("txt_show_values", resourceCulture);
            }
        }
        
        public static string txt_show_yaw {
            get {
                return ResourceManager.GetString("txt_show_yaw", resourceCulture);
            }
        }
        
        public static string txt_single_axis_measurement {
            get {
                return ResourceManager.GetString("txt_single_axis_measurement", resourceCulture);
            }
        }
        
        public static string txt_single_multi_axis_measurement {
            get {
                return ResourceManager.GetString("txt_single_multi_axis_measurement", resourceCulture);
            }
        }
        
        public static string txt_single_view {
            get {
                return ResourceManager.GetString("txt_single_view", resourceCulture);
            }
        }
        
        public static string txt_size {
            get {
                return ResourceManager.GetString("txt_size", resourceCulture);
            }
        }
        
        public static string txt_size_and_position {
            get {
                return ResourceManager.GetString("txt_size_and_position", resourceCulture);
            }
        }
        
        public static string txt_size_of_measuring_surface {
            get {
                return ResourceManager.GetString("txt_size_of_measuring_surface", resourceCulture);
            }
        }
        
        public static string txt_size_of_object {
            get {
                return ResourceManager.GetString("txt_size_of_object", resourceCulture);
            }
        }
        
        public static string txt_skip {
            get {
                return ResourceManager.GetString("txt_skip", resourceCulture);
            }
        }
        
        public static string txt_slope {
            get {
                return ResourceManager.GetString("txt_slope", resourceCulture);
            }
        }
        
        public static string txt_small_icons {
            get {
                return ResourceManager.GetString("txt_small_icons", resourceCulture);
            }
        }
        
        public static string txt_sort_ascending {
            get {
                return ResourceManager.GetString("txt_sort_ascending", resourceCulture);
            }
        }
        
        public static string txt_sort_descending {
            get {
                return ResourceManager.GetString("txt_sort_descending", resourceCulture);
            }
        }
        
        public static string txt_spindle {
            get {
                return ResourceManager.GetString("txt_spindle", resourceCulture);
            }
        }
        
        public static string txt_spindle_properties {
            get {
                return ResourceManager.GetString("txt_spindle_properties", resourceCulture);
            }
        }
        
        public static string txt_spindle_to_rotary_plate {
            get {
                return ResourceManager.GetString("txt_spindle_to_rotary_plate", resourceCulture);
            }
        }
        
        public static string txt_spindle_to_work_plate {
            get {
                return ResourceManager.GetString("txt_spindle_to_work_plate", resourceCulture);
            }
        }
        
        public static string txt_squareness {
            get {
                return ResourceManager.GetString("txt_squareness", resourceCulture);
            }
        }
        
        public static string txt_squareness_and_parallels_vertical {
            get {
                return ResourceManager.GetString("txt_squareness_and_parallels_vertical", resourceCulture);
            }
        }
        
        public static string txt_squareness_inner_angle {
            get {
                return ResourceManager.GetString("txt_squareness_inner_angle", resourceCulture);
            }
        }
        
        public static string txt_squareness_outer_angle {
            get {
                return ResourceManager.GetString("txt_squareness_outer_angle", resourceCulture);
            }
        }
        
        public static string txt_squareness_reference_bottom {
            get {
                return ResourceManager.GetString("txt_squareness_reference_bottom", resourceCulture);
            }
        }
        
        public static string txt_squareness_reference_left {
            get {
                return ResourceManager.GetString("txt_squareness_reference_left", resourceCulture);
            }
        }
        
        public static string txt_squareness_reference_right {
            get {
                return ResourceManager.GetString("txt_squareness_reference_right", resourceCulture);
            }
        }
        
        public static string txt_squareness_reference_top {
            get {
                return ResourceManager.GetString("txt_squareness_reference_top", resourceCulture);
            }
        }
        
        public static string txt_stable_value_timeout {
            get {
                return ResourceManager.GetString("txt_stable_value_timeout", resourceCulture);
            }
        }
        
        public static string txt_standard_error {
            get {
                return ResourceManager.GetString("txt_standard_error", resourceCulture);
            }
        }
        
        public static string txt_start {
            get {
                return ResourceManager.GetString("txt_start", resourceCulture);
            }
        }
        
        public static string txt_start_date_time {
            get {
                return ResourceManager.GetString("txt_start_date_time", resourceCulture);
            }
        }
        
        public static string txt_start_date {
            get {
                return ResourceManager.GetString("txt_start_date", resourceCulture);
            }
        }
        
        public static string txt_start_measurement {
            get {
                return ResourceManager.GetString("txt_start_measurement", resourceCulture);
            }
        }
        
        public static string txt_starting_measurement {
            get {
                return ResourceManager.GetString("txt_starting_measurement", resourceCulture);
            }
        }
        
        public static string txt_state_measurement_device {
            get {
                return ResourceManager.GetString("txt_state_measurement_device", resourceCulture);
            }
        }
        
        public static string txt_step {
            get {
                return ResourceManager.GetString("txt_step", resourceCulture);
            }
        }
        
        public static string txt_step_count {
            get {
                return ResourceManager.GetString("txt_step_count", resourceCulture);
            }
        }
        
        public static string txt_step_count_d {
            get {
                return ResourceManager.GetString("txt_step_count_d", resourceCulture);
            }
        }
        
        public static string txt_step_count_diagonal {
            get {
                return ResourceManager.GetString("txt_step_count_diagonal", resourceCulture);
            }
        }
        
        public static string txt_step_count_inward {
            get {
                return ResourceManager.GetString("txt_step_count_inward", resourceCulture);
            }
        }
        
        public static string txt_step_count_longitudinal {
            get {
                return ResourceManager.GetString("txt_step_count_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_step_count_reference {
            get {
                return ResourceManager.GetString("txt_step_count_reference", resourceCulture);
            }
        }
        
        public static string txt_step_count_second_line {
            get {
                return ResourceManager.GetString("txt_step_count_second_line", resourceCulture);
            }
        }
        
        public static string txt_step_count_transversal {
            get {
                return ResourceManager.GetString("txt_step_count_transversal", resourceCulture);
            }
        }
        
        public static string txt_step_count_x {
            get {
                return ResourceManager.GetString("txt_step_count_x", resourceCulture);
            }
        }
        
        public static string txt_step_count_x_ref {
            get {
                return ResourceManager.GetString("txt_step_count_x_ref", resourceCulture);
            }
        }
        
        public static string txt_step_count_y {
            get {
                return ResourceManager.GetString("txt_step_count_y", resourceCulture);
            }
        }
        
        public static string txt_step_count_z {
            get {
                return ResourceManager.GetString("txt_step_count_z", resourceCulture);
            }
        }
        
        public static string txt_step_density {
            get {
                return ResourceManager.GetString("txt_step_density", resourceCulture);
            }
        }
        
        public static string txt_step_density_longitudinal {
            get {
                return ResourceManager.GetString("txt_step_density_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_step_density_transversal {
            get {
                return ResourceManager.GetString("txt_step_density_transversal", resourceCulture);
            }
        }
        
        public static string txt_step_distance {
            get {
                return ResourceManager.GetString("txt_step_distance", resourceCulture);
            }
        }
        
        public static string txt_step_distance_circle {
            get {
                return ResourceManager.GetString("txt_step_distance_circle", resourceCulture);
            }
        }
        
        public static string txt_step_distance_d {
            get {
                return ResourceManager.GetString("txt_step_distance_d", resourceCulture);
            }
        }
        
        public static string txt_step_distance_diagonal {
            get {
                return ResourceManager.GetString("txt_step_distance_diagonal", resourceCulture);
            }
        }
        
        public static string txt_step_distance_longitudinal {
            get {
                return ResourceManager.GetString("txt_step_distance_longitudinal", resourceCulture);
            }
        }
        
        public static string txt_step_distance_reference {
            get {
                return ResourceManager.GetString("txt_step_distance_reference", resourceCulture);
            }
        }
        
        public static string txt_step_distance_second_line {
            get {
                return ResourceManager.GetString("txt_step_distance_second_line", resourceCulture);
            }
        }
        
        public static string txt_step_distance_transversal {
            get {
                return ResourceManager.GetString("txt_step_distance_transversal", resourceCulture);
            }
        }
        
        public static string txt_step_distance_twist {
            get {
                return ResourceManager.GetString("txt_step_distance_twist", resourceCulture);
            }
        }
        
        public static string txt_step_distance_x {
            get {
                return ResourceManager.GetString("txt_step_distance_x", resourceCulture);
            }
        }
        
        public static string txt_step_distance_x_ref {
            get {
                return ResourceManager.GetString("txt_step_distance_x_ref", resourceCulture);
            }
        }
        
        public static string txt_step_distance_y {
            get {
                return ResourceManager.GetString("txt_step_distance_y", resourceCulture);
            }
        }
        
        public static string txt_step_distance_z {
            get {
                return ResourceManager.GetString("txt_step_distance_z", resourceCulture);
            }
        }
        
        public static string txt_step_length {
            get {
                return ResourceManager.GetString("txt_step_length", resourceCulture);
            }
        }
        
        public static string txt_step_length_variation {
            get {
                return ResourceManager.GetString("txt_step_length_variation", resourceCulture);
            }
        }
        
        public static string txt_straightness {
            get {
                return ResourceManager.GetString("txt_straightness", resourceCulture);
            }
        }
        
        public static string txt_surface {
            get {
                return ResourceManager.GetString("txt_surface", resourceCulture);
            }
        }
        
        public static string txt_surfaces {
            get {
                return ResourceManager.GetString("txt_surfaces", resourceCulture);
            }
        }
        
        public static string txt_symmetry {
            get {
                return ResourceManager.GetString("txt_symmetry", resourceCulture);
            }
        }
        
        public static string txt_symmetry_radial {
            get {
                return ResourceManager.GetString("txt_symmetry_radial", resourceCulture);
            }
        }
        
        public static string txt_target_directory {
            get {
                return ResourceManager.GetString("txt_target_directory", resourceCulture);
            }
        }
        
        public static string txt_temperature_begin {
            get {
                return ResourceManager.GetString("txt_temperature_begin", resourceCulture);
            }
        }
        
        public static string txt_temperature_end {
            get {
                return ResourceManager.GetString("txt_temperature_end", resourceCulture);
            }
        }
        
        public static string txt_template_name {
            get {
                return ResourceManager.GetString("txt_template_name", resourceCulture);
            }
        }
        
        public static string txt_terminal {
            get {
                return ResourceManager.GetString("txt_terminal", resourceCulture);
            }
        }
        
        public static string txt_text {
            get {
                return ResourceManager.GetString("txt_text", resourceCulture);
            }
        }
        
        public static string txt_text_alignment {
            get {
                return ResourceManager.GetString("txt_text_alignment", resourceCulture);
            }
        }
        
        public static string txt_text_content {
            get {
                return ResourceManager.GetString("txt_text_content", resourceCulture);
            }
        }
        
        public static string txt_the_flatness_corresponds_to_grade {
            get {
                return ResourceManager.GetString("txt_the_flatness_corresponds_to_grade", resourceCulture);
            }
        }
        
        public static string txt_thickness {
            get {
                return ResourceManager.GetString("txt_thickness", resourceCulture);
            }
        }
        
        public static string txt_time_out {
            get {
                return ResourceManager.GetString("txt_time_out", resourceCulture);
            }
        }
        
        public static string txt_tool_workpiece {
            get {
                return ResourceManager.GetString("txt_tool_workpiece", resourceCulture);
            }
        }
        
        public static string txt_toolbar {
            get {
                return ResourceManager.GetString("txt_toolbar", resourceCulture);
            }
        }
        
        public static string txt_tools {
            get {
                return ResourceManager.GetString("txt_tools", resourceCulture);
            }
        }
        
        public static string txt_top {
            get {
                return ResourceManager.GetString("txt_top", resourceCulture);
            }
        }
        
        public static string txt_top_margin {
            get {
                return ResourceManager.GetString("txt_top_margin", resourceCulture);
            }
        }
        
        public static string txt_top_view {
            get {
                return ResourceManager.GetString("txt_top_view", resourceCulture);
            }
        }
        
        public static string txt_tracing_activated {
            get {
                return ResourceManager.GetString("txt_tracing_activated", resourceCulture);
            }
        }
        
        public static string txt_transversal {
            get {
                return ResourceManager.GetString("txt_transversal", resourceCulture);
            }
        }
        
        public static string txt_trends {
            get {
                return ResourceManager.GetString("txt_trends", resourceCulture);
            }
        }
        
        public static string txt_twist {
            get {
                return ResourceManager.GetString("txt_twist", resourceCulture);
            }
        }
        
        public static string txt_twist_center_of_step {
            get {
                return ResourceManager.GetString("txt_twist_center_of_step", resourceCulture);
            }
        }
        
        public static string txt_twist_left_of_step {
            get {
                return ResourceManager.GetString("txt_twist_left_of_step", resourceCulture);
            }
        }
        
        public static string txt_twist_right_of_step {
            get {
                return ResourceManager.GetString("txt_twist_right_of_step", resourceCulture);
            }
        }
        
        public static string txt_u_jack {
            get {
                return ResourceManager.GetString("txt_u_jack", resourceCulture);
            }
        }
        
        public static string txt_undo {
            get {
                return ResourceManager.GetString("txt_undo", resourceCulture);
            }
        }
        
        public static string txt_units {
            get {
                return ResourceManager.GetString("txt_units", resourceCulture);
            }
        }
        
        public static string txt_unknown {
            get {
                return ResourceManager.GetString("txt_unknown", resourceCulture);
            }
        }
        
        public static string txt_use_bessel_points {
            get {
                return ResourceManager.GetString("txt_use_bessel_points", resourceCulture);
            }
        }
        
        public static string txt_use_current_value {
            get {
                return ResourceManager.GetString("txt_use_current_value", resourceCulture);
            }
        }
        
        public static string txt_use_operating_system_language {
            get {
                return ResourceManager.GetString("txt_use_operating_system_language", resourceCulture);
            }
        }
        
        public static string txt_used_equipment_list {
            get {
                return ResourceManager.GetString("txt_used_equipment_list", resourceCulture);
            }
        }
        
        public static string txt_user_defined {
            get {
                return ResourceManager.GetString("txt_user_defined", resourceCulture);
            }
        }
        
        public static string txt_value {
            get {
                return ResourceManager.GetString("txt_value", resourceCulture);
            }
        }
        
        public static string txt_vertical {
            get {
                return ResourceManager.GetString("txt_vertical", resourceCulture);
            }
        }
        
        public static string txt_vertical_deflection {
            get {
                return ResourceManager.GetString("txt_vertical_deflection", resourceCulture);
            }
        }
        
        public static string txt_vertical_line_on_measuring_angle {
            get {
                return ResourceManager.GetString("txt_vertical_line_on_measuring_angle", resourceCulture);
            }
        }
        
        public static string txt_vertical_one_above_the_other {
            get {
                return ResourceManager.GetString("txt_vertical_one_above_the_other", resourceCulture);
            }
        }
        
        public static string txt_view {
            get {
                return ResourceManager.GetString("txt_view", resourceCulture);
            }
        }
        
        public static string txt_viewer {
            get {
                return ResourceManager.GetString("txt_viewer", resourceCulture);
            }
        }
        
        public static string txt_visible_elements {
            get {
                return ResourceManager.GetString("txt_visible_elements", resourceCulture);
            }
        }
        
        public static string txt_waiting_for_wybus {
            get {
                return ResourceManager.GetString("txt_waiting_for_wybus", resourceCulture);
            }
        }
        
        public static string txt_wave_length {
            get {
                return ResourceManager.GetString("txt_wave_length", resourceCulture);
            }
        }
        
        public static string txt_way_of_measurement {
            get {
                return ResourceManager.GetString("txt_way_of_measurement", resourceCulture);
            }
        }
        
        public static string txt_whole_page {
            get {
                return ResourceManager.GetString("txt_whole_page", resourceCulture);
            }
        }
        
        public static string txt_width {
            get {
                return ResourceManager.GetString("txt_width", resourceCulture);
            }
        }
        
        public static string txt_with_reference {
            get {
                return ResourceManager.GetString("txt_with_reference", resourceCulture);
            }
        }
        
        public static string txt_without_reference {
            get {
                return ResourceManager.GetString("txt_without_reference", resourceCulture);
            }
        }
        
        public static string txt_work_plate {
            get {
                return ResourceManager.GetString("txt_work_plate", resourceCulture);
            }
        }
        
        public static string txt_writing_new_zero_offset {
            get {
                return ResourceManager.GetString("txt_writing_new_zero_offset", resourceCulture);
            }
        }
        
        public static string txt_wybus_dll_version {
            get {
                return ResourceManager.GetString("txt_wybus_dll_version", resourceCulture);
            }
        }
        
        public static string txt_calsaria_grid {
            get {
                return ResourceManager.GetString("txt_calsaria_grid", resourceCulture);
            }
        }
        
        public static string txt_x {
            get {
                return ResourceManager.GetString("txt_x", resourceCulture);
            }
        }
        
        public static string txt_y {
            get {
                return ResourceManager.GetString("txt_y", resourceCulture);
            }
        }
        
        public static string txt_y_alignment {
            get {
                return ResourceManager.GetString("txt_y_alignment", resourceCulture);
            }
        }
        
        public static string txt_yaw {
            get {
                return ResourceManager.GetString("txt_yaw", resourceCulture);
            }
        }
        
        public static string numeric_date_and_time_format {
            get {
                return ResourceManager.GetString("numeric_date_and_time_format", resourceCulture);
            }
        }
        
        public static string txt_yes {
            get {
                return ResourceManager.GetString("txt_yes", resourceCulture);
            }
        }
        
        public static string txt_z {
            get {
                return ResourceManager.GetString("txt_z", resourceCulture);
            }
        }
        
        public static string txt_no_start_date {
            get {
                return ResourceManager.GetString("txt_no_start_date", resourceCulture);
            }
        }
        
        public static string txt_full_scan {
            get {
                return ResourceManager.GetString("txt_full_scan", resourceCulture);
            }
        }
        
        public static string txt_scan_known_devices {
            get {
                return ResourceManager.GetString("txt_scan_known_devices", resourceCulture);
            }
        }
        
        public static string txt_available_devices {
            get {
                return ResourceManager.GetString("txt_available_devices", resourceCulture);
            }
        }
        
        public static string txt_known_devices {
            get {
                return ResourceManager.GetString("txt_known_devices", resourceCulture);
            }
        }
        
        public static string txt_my_devices {
            get {
                return ResourceManager.GetString("txt_my_devices", resourceCulture);
            }
        }
        
        public static string txt_select {
            get {
                return ResourceManager.GetString("txt_select", resourceCulture);
            }
        }
        
        public static string txt_device_management {
            get {
                return ResourceManager.GetString("txt_device_management", resourceCulture);
            }
        }
        
        public static string txt_active {
            get {
                return ResourceManager.GetString("txt_active", resourceCulture);
            }
        }
        
        public static string txt_not_active {
            get {
                return ResourceManager.GetString("txt_not_active", resourceCulture);
            }
        }
        
        public static string txt_new {
            get {
                return ResourceManager.GetString("txt_new", resourceCulture);
            }
        }
        
        public static string msg_following_devices_are_not_active {
            get {
                return ResourceManager.GetString("msg_following_devices_are_not_active", resourceCulture);
            }
        }
        
        public static string txt_update_serial_ports {
            get {
                return ResourceManager.GetString("txt_update_serial_ports", resourceCulture);
            }
        }
        
        public static string txt_enable_debug_logging {
            get {
                return ResourceManager.GetString("txt_enable_debug_logging", resourceCulture);
            }
        }
        
        public static string txt_disable_debug_logging {
            get {
                return ResourceManager.GetString("txt_disable_debug_logging", resourceCulture);
            }
        }
        
        public static string txt_license_overview {
            get {
                return ResourceManager.GetString("txt_license_overview", resourceCulture);
            }
        }
        
        public static string txt_show_log_entries {
            get {
                return ResourceManager.GetString("txt_show_log_entries", resourceCulture);
            }
        }
        
        public static string txt_show_wybus_log_entries {
            get {
                return ResourceManager.GetString("txt_show_wybus_log_entries", resourceCulture);
            }
        }
        
        public static string txt_show_wylerspec_log_entries {
            get {
                return ResourceManager.GetString("txt_show_wylerspec_log_entries", resourceCulture);
            }
        }
        
        public static string txt_show_application_log_entries {
            get {
                return ResourceManager.GetString("txt_show_application_log_entries", resourceCulture);
            }
        }
        
        public static string txt_save_log_file {
            get {
                return ResourceManager.GetString("txt_save_log_file", resourceCulture);
            }
        }
        
        public static string txt_save_wybus_log_file {
            get {
                return ResourceManager.GetString("txt_save_wybus_log_file", resourceCulture);
            }
        }
        
        public static string txt_save_wylerspec_log_file {
            get {
                return ResourceManager.GetString("txt_save_wylerspec_log_file", resourceCulture);
            }
        }
        
        public static string txt_save_application_log_file {
            get {
                return ResourceManager.GetString("txt_save_application_log_file", resourceCulture);
            }
        }
        
        public static string txt_send_log_file_by_email {
            get {
                return ResourceManager.GetString("txt_send_log_file_by_email", resourceCulture);
            }
        }
        
        public static string txt_help_enable_debug_logging {
            get {
                return ResourceManager.GetString("txt_help_enable_debug_logging", resourceCulture);
            }
        }
        
        public static string txt_help_show_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_log_entries", resourceCulture);
            }
        }
        
        public static string txt_help_show_wybus_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_wybus_log_entries", resourceCulture);
            }
        }
        
        public static string txt_help_show_wylerspec_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_wylerspec_log_entries", resourceCulture);
            }
        }
        
        public static string txt_help_show_application_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_application_log_entries", resourceCulture);
            }
        }
        
        public static string txt_help_save_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_log_file", resourceCulture);
            }
        }
        
        public static string txt_help_save_wybus_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_wybus_log_file", resourceCulture);
            }
        }
        
        public static string txt_help_save_wylerspec_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_wylerspec_log_file", resourceCulture);
            }
        }
        
        public static string txt_help_save_application_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_application_log_file", resourceCulture);
            }
        }
        
        public static string txt_help_send_log_file_by_email {
            get {
                return ResourceManager.GetString("txt_help_send_log_file_by_email", resourceCulture);
            }
        }
        
        public static string txt_show_wybus_ini_file {
            get {
                return ResourceManager.GetString("txt_show_wybus_ini_file", resourceCulture);
            }
        }
        
        public static string txt_help_show_wybus_ini_file {
            get {
                return ResourceManager.GetString("txt_help_show_wybus_ini_file", resourceCulture);
            }
        }
        
        public static string txt_not_supported {
            get {
                return ResourceManager.GetString("txt_not_supported", resourceCulture);
            }
        }
        
        public static string msg_clino2000_cannot_be_used_for_sampling {
            get {
                return ResourceManager.GetString("msg_clino2000_cannot_be_used_for_sampling", resourceCulture);
            }
        }
        
        public static string txt_stopping_measurement {
            get {
                return ResourceManager.GetString("txt_stopping_measurement", resourceCulture);
            }
        }
        
        public static string txt_scan_all_devices {
            get {
                return ResourceManager.GetString("txt_scan_all_devices", resourceCulture);
            }
        }
        
        public static string txt_scan_my_devices {
            get {
                return ResourceManager.GetString("txt_scan_my_devices", resourceCulture);
            }
        }
        
        public static string txt_no_additional_measurement_devices_found {
            get {
                return ResourceManager.GetString("txt_no_additional_measurement_devices_found", resourceCulture);
            }
        }
        
        public static string msg_reversal_measurement_required {
            get {
                return ResourceManager.GetString("msg_reversal_measurement_required", resourceCulture);
            }
        }
        
        public static string msg_measurement_in_relative_mode_only_possible_if_no_change_of_basis {
            get {
                return ResourceManager.GetString("msg_measurement_in_relative_mode_only_possible_if_no_change_of_basis", resourceCulture);
            }
        }
        
        public static string txt_show_coordinate_system {
            get {
                return ResourceManager.GetString("txt_show_coordinate_system", resourceCulture);
            }
        }
        
        public static string txt_show_coordinate_system_axis_x {
            get {
                return ResourceManager.GetString("txt_show_coordinate_system_axis_x", resourceCulture);
            }
        }
        
        public static string txt_show_coordinate_system_axis_y {
            get {
                return ResourceManager.GetString("txt_show_coordinate_system_axis_y", resourceCulture);
            }
        }
        
        public static string txt_show_coordinate_system_axis_z {
            get {
                return ResourceManager.GetString("txt_show_coordinate_system_axis_z", resourceCulture);
            }
        }
        
        public static string txt_show_axis_x_labels {
            get {
                return ResourceManager.GetString("txt_show_axis_x_labels", resourceCulture);
            }
        }
        
        public static string txt_show_axis_y_labels {
            get {
                return ResourceManager.GetString("txt_show_axis_y_labels", resourceCulture);
            }
        }
        
        public static string txt_show_axis_z_labels {
            get {
                return ResourceManager.GetString("txt_show_axis_z_labels", resourceCulture);
            }
        }
        
        public static string txt_configuration_optical_measurement_devices {
            get {
                return ResourceManager.GetString("txt_configuration_optical_measurement_devices", resourceCulture);
            }
        }
        
        public static string txt_invalid_file_format {
            get {
                return ResourceManager.GetString("txt_invalid_file_format", resourceCulture);
            }
        }
        
        public static string txt_not_defined {
            get {
                return ResourceManager.GetString("txt_not_defined", resourceCulture);
            }
        }
        
        public static string txt_reference_according_to_bessel {
            get {
                return ResourceManager.GetString("txt_reference_according_to_bessel", resourceCulture);
            }
        }
        
        public static string txt_start_position {
            get {
                return ResourceManager.GetString("txt_start_position", resourceCulture);
            }
        }
        
        public static string txt_end_position {
            get {
                return ResourceManager.GetString("txt_end_position", resourceCulture);
            }
        }
        
        public static string msg_please_change_step_count_x {
            get {
                return ResourceManager.GetString("msg_please_change_step_count_x", resourceCulture);
            }
        }
        
        public static string msg_please_change_step_count_y {
            get {
                return ResourceManager.GetString("msg_please_change_step_count_y", resourceCulture);
            }
        }
        
        public static string txt_freely_definable_support_points {
            get {
                return ResourceManager.GetString("txt_freely_definable_support_points", resourceCulture);
            }
        }
        
        public static string txt_measuring_beam_with_fixed_support_points {
            get {
                return ResourceManager.GetString("txt_measuring_beam_with_fixed_support_points", resourceCulture);
            }
        }
        
        public static string msg_please_change_step_count_x_REF {
            get {
                return ResourceManager.GetString("msg_please_change_step_count_x_REF", resourceCulture);
            }
        }
        
        public static string msg_move_straight_edge_to_bessel_points_and_measure_A {
            get {
                return ResourceManager.GetString("msg_move_straight_edge_to_bessel_points_and_measure_A", resourceCulture);
            }
        }
        
        public static string msg_rotate_straight_edge_on_bessel_points_and_measure_B {
            get {
                return ResourceManager.GetString("msg_rotate_straight_edge_on_bessel_points_and_measure_B", resourceCulture);
            }
        }
        
        public static string msg_you_are_using_the_following_devices {
            get {
                return ResourceManager.GetString("msg_you_are_using_the_following_devices", resourceCulture);
            }
        }
        
        public static string msg_change_step_count_x {
            get {
                return ResourceManager.GetString("msg_change_step_count_x", resourceCulture);
            }
        }
        
        public static string msg_change_step_count_y {
            get {
                return ResourceManager.GetString("msg_change_step_count_y", resourceCulture);
            }
        }
        
        public static string msg_move_straight_edge_to_reference_surface_and_measure_1 {
            get {
                return ResourceManager.GetString("msg_move_straight_edge_to_reference_surface_and_measure_1", resourceCulture);
            }
        }
        
        public static string msg_rotate_straight_edge_on_reference_surface_and_measure_2 {
            get {
                return ResourceManager.GetString("msg_rotate_straight_edge_on_reference_surface_and_measure_2", resourceCulture);
            }
        }
        
        public static string msg_move_straight_edge_to_bessel_points_and_measure_1 {
            get {
                return ResourceManager.GetString("msg_move_straight_edge_to_bessel_points_and_measure_1", resourceCulture);
            }
        }
        
        public static string msg_rotate_straight_edge_on_bessel_points_and_measure_2 {
            get {
                return ResourceManager.GetString("msg_rotate_straight_edge_on_bessel_points_and_measure_2", resourceCulture);
            }
        }
        
        public static string msg_move_straight_with_support_points_to_reference_surface_and_measure_2 {
            get {
                return ResourceManager.GetString("msg_move_straight_with_support_points_to_reference_surface_and_measure_2", resourceCulture);
            }
        }
        
        public static string msg_reversal_measurement_if_necessary {
            get {
                return ResourceManager.GetString("msg_reversal_measurement_if_necessary", resourceCulture);
            }
        }
        
        public static string txt_step_count_y_ref {
            get {
                return ResourceManager.GetString("txt_step_count_y_ref", resourceCulture);
            }
        }
        
        public static string txt_step_distance_y_ref {
            get {
                return ResourceManager.GetString("txt_step_distance_y_ref", resourceCulture);
            }
        }
        
        public static string txt_measuring_beam_proposal_longitudinal_direction {
            get {
                return ResourceManager.GetString("txt_measuring_beam_proposal_longitudinal_direction", resourceCulture);
            }
        }
        
        public static string txt_centered_distance_support {
            get {
                return ResourceManager.GetString("txt_centered_distance_support", resourceCulture);
            }
        }
        
        public static string txt_reference_support_points {
            get {
                return ResourceManager.GetString("txt_reference_support_points", resourceCulture);
            }
        }
        
        public static string txt_use_grid_proposal {
            get {
                return ResourceManager.GetString("txt_use_grid_proposal", resourceCulture);
            }
        }
        
        public static string txt_support {
            get {
                return ResourceManager.GetString("txt_support", resourceCulture);
            }
        }
        
        public static string txt_software_version {
            get {
                return ResourceManager.GetString("txt_software_version", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_x {
            get {
                return ResourceManager.GetString("txt_measurement_device_x", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_y {
            get {
                return ResourceManager.GetString("txt_measurement_device_y", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_z {
            get {
                return ResourceManager.GetString("txt_measurement_device_z", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_diagonal {
            get {
                return ResourceManager.GetString("txt_measurement_device_diagonal", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_yaw {
            get {
                return ResourceManager.GetString("txt_measurement_device_yaw", resourceCulture);
            }
        }
        
        public static string txt_reference_device_x {
            get {
                return ResourceManager.GetString("txt_reference_device_x", resourceCulture);
            }
        }
        
        public static string txt_reference_device_y {
            get {
                return ResourceManager.GetString("txt_reference_device_y", resourceCulture);
            }
        }
        
        public static string txt_reference_device_z {
            get {
                return ResourceManager.GetString("txt_reference_device_z", resourceCulture);
            }
        }
        
        public static string txt_reference_device_diagonal {
            get {
                return ResourceManager.GetString("txt_reference_device_diagonal", resourceCulture);
            }
        }
        
        public static string txt_coplanarity {
            get {
                return ResourceManager.GetString("txt_coplanarity", resourceCulture);
            }
        }
        
        public static string txt_correction_index {
            get {
                return ResourceManager.GetString("txt_correction_index", resourceCulture);
            }
        }
        
        public static string txt_bessel_points {
            get {
                return ResourceManager.GetString("txt_bessel_points", resourceCulture);
            }
        }
        
        public static string txt_report_font {
            get {
                return ResourceManager.GetString("txt_report_font", resourceCulture);
            }
        }
        
        public static string msg_set_measurement_devices_to_absolute {
            get {
                return ResourceManager.GetString("msg_set_measurement_devices_to_absolute", resourceCulture);
            }
        }
        
        public static string txt_base_length {
            get {
                return ResourceManager.GetString("txt_base_length", resourceCulture);
            }
        }
        
        public static string txt_step_density_x {
            get {
                return ResourceManager.GetString("txt_step_density_x", resourceCulture);
            }
        }
        
        public static string txt_step_density_y {
            get {
                return ResourceManager.GetString("txt_step_density_y", resourceCulture);
            }
        }
        
        public static string txt_step_density_z {
            get {
                return ResourceManager.GetString("txt_step_density_z", resourceCulture);
            }
        }
        
        public static string txt_alignment_help_correction {
            get {
                return ResourceManager.GetString("txt_alignment_help_correction", resourceCulture);
            }
        }
        
        public static string txt_step_length_x {
            get {
                return ResourceManager.GetString("txt_step_length_x", resourceCulture);
            }
        }
        
        public static string txt_step_length_x_ref {
            get {
                return ResourceManager.GetString("txt_step_length_x_ref", resourceCulture);
            }
        }
        
        public static string txt_step_length_y {
            get {
                return ResourceManager.GetString("txt_step_length_y", resourceCulture);
            }
        }
        
        public static string txt_step_length_y_ref {
            get {
                return ResourceManager.GetString("txt_step_length_y_ref", resourceCulture);
            }
        }
        
        public static string txt_step_length_z {
            get {
                return ResourceManager.GetString("txt_step_length_z", resourceCulture);
            }
        }
        
        public static string txt_step_length_diagonal {
            get {
                return ResourceManager.GetString("txt_step_length_diagonal", resourceCulture);
            }
        }
        
        public static string txt_step_count_c1 {
            get {
                return ResourceManager.GetString("txt_step_count_c1", resourceCulture);
            }
        }
        
        public static string txt_step_count_c2 {
            get {
                return ResourceManager.GetString("txt_step_count_c2", resourceCulture);
            }
        }
        
        public static string txt_step_length_c1 {
            get {
                return ResourceManager.GetString("txt_step_length_c1", resourceCulture);
            }
        }
        
        public static string txt_step_length_c2 {
            get {
                return ResourceManager.GetString("txt_step_length_c2", resourceCulture);
            }
        }
        
        public static string txt_angle {
            get {
                return ResourceManager.GetString("txt_angle", resourceCulture);
            }
        }
        
        public static string txt_assessment_mode {
            get {
                return ResourceManager.GetString("txt_assessment_mode", resourceCulture);
            }
        }
        
        public static string txt_full_license {
            get {
                return ResourceManager.GetString("txt_full_license", resourceCulture);
            }
        }
        
        public static string txt_trial_license {
            get {
                return ResourceManager.GetString("txt_trial_license", resourceCulture);
            }
        }
        
        public static string txt_report {
            get {
                return ResourceManager.GetString("txt_report", resourceCulture);
            }
        }
        
        public static string txt_corected_value {
            get {
                return ResourceManager.GetString("txt_corected_value", resourceCulture);
            }
        }
        
        public static string txt_device_state {
            get {
                return ResourceManager.GetString("txt_device_state", resourceCulture);
            }
        }
        
        public static string txt_device_image {
            get {
                return ResourceManager.GetString("txt_device_image", resourceCulture);
            }
        }
        
        public static string txt_device_type {
            get {
                return ResourceManager.GetString("txt_device_type", resourceCulture);
            }
        }
        
        public static string txt_connecting_devices {
            get {
                return ResourceManager.GetString("txt_connecting_devices", resourceCulture);
            }
        }
        
        public static string txt_disconnecting_devices {
            get {
                return ResourceManager.GetString("txt_disconnecting_devices", resourceCulture);
            }
        }
        
        public static string txt_sampling {
            get {
                return ResourceManager.GetString("txt_sampling", resourceCulture);
            }
        }
        
        public static string txt_searching_devices {
            get {
                return ResourceManager.GetString("txt_searching_devices", resourceCulture);
            }
        }
        
        public static string txt_value_with_angular_correction {
            get {
                return ResourceManager.GetString("txt_value_with_angular_correction", resourceCulture);
            }
        }
        
        public static string txt_standard_deviation {
            get {
                return ResourceManager.GetString("txt_standard_deviation", resourceCulture);
            }
        }
        
        public static string txt_importing_measurements {
            get {
                return ResourceManager.GetString("txt_importing_measurements", resourceCulture);
            }
        }
        
        public static string txt_importing_reports {
            get {
                return ResourceManager.GetString("txt_importing_reports", resourceCulture);
            }
        }
        
        public static string txt_long_side {
            get {
                return ResourceManager.GetString("txt_long_side", resourceCulture);
            }
        }
        
        public static string txt_short_side {
            get {
                return ResourceManager.GetString("txt_short_side", resourceCulture);
            }
        }
        
        public static string txt_change_of_location {
            get {
                return ResourceManager.GetString("txt_change_of_location", resourceCulture);
            }
        }
        
        public static string msg_exchange_long_side_of_angle_with_short_side {
            get {
                return ResourceManager.GetString("msg_exchange_long_side_of_angle_with_short_side", resourceCulture);
            }
        }
        
        public static string txt_twist_line_on_measuring_plate_and_angle {
            get {
                return ResourceManager.GetString("txt_twist_line_on_measuring_plate_and_angle", resourceCulture);
            }
        }
        
        public static string txt_angle_scs_calsaria_with_twist {
            get {
                return ResourceManager.GetString("txt_angle_scs_calsaria_with_twist", resourceCulture);
            }
        }
        
        public static string txt_angle_normal {
            get {
                return ResourceManager.GetString("txt_angle_normal", resourceCulture);
            }
        }
        
        public static string txt_angle_normal_with_twist {
            get {
                return ResourceManager.GetString("txt_angle_normal_with_twist", resourceCulture);
            }
        }
        
        public static string txt_1_measuring_position {
            get {
                return ResourceManager.GetString("txt_1_measuring_position", resourceCulture);
            }
        }
        
        public static string txt_2_measuring_positions {
            get {
                return ResourceManager.GetString("txt_2_measuring_positions", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_length {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_length", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_width {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_width", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_height {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_height", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_angle_length {
            get {
                return ResourceManager.GetString("msg_measuring_surface_angle_length", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_angle_width {
            get {
                return ResourceManager.GetString("msg_measuring_surface_angle_width", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_angle_height {
            get {
                return ResourceManager.GetString("msg_measuring_surface_angle_height", resourceCulture);
            }
        }
        
        public static string msg_measure_length_and_height_sides_of_angle {
            get {
                return ResourceManager.GetString("msg_measure_length_and_height_sides_of_angle", resourceCulture);
            }
        }
        
        public static string msg_place_height_side_on_length_side_of_angle {
            get {
                return ResourceManager.GetString("msg_place_height_side_on_length_side_of_angle", resourceCulture);
            }
        }
        
        public static string txt_measuring_line_length {
            get {
                return ResourceManager.GetString("txt_measuring_line_length", resourceCulture);
            }
        }
        
        public static string txt_measuring_line_width {
            get {
                return ResourceManager.GetString("txt_measuring_line_width", resourceCulture);
            }
        }
        
        public static string txt_measuring_line_height {
            get {
                return ResourceManager.GetString("txt_measuring_line_height", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_a {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_a", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_b {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_b", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_angle_a {
            get {
                return ResourceManager.GetString("msg_measuring_surface_angle_a", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_angle_b {
            get {
                return ResourceManager.GetString("msg_measuring_surface_angle_b", resourceCulture);
            }
        }
        
        public static string msg_measure_angle_side_b_to_support_a {
            get {
                return ResourceManager.GetString("msg_measure_angle_side_b_to_support_a", resourceCulture);
            }
        }
        
        public static string msg_place_angle_on_its_height_side_and_measure_angle_side_a_to_support_b {
            get {
                return ResourceManager.GetString("msg_place_angle_on_its_height_side_and_measure_angle_side_a_to_support_b", resourceCulture);
            }
        }
        
        public static string txt_automatic_page_numbers {
            get {
                return ResourceManager.GetString("txt_automatic_page_numbers", resourceCulture);
            }
        }
        
        public static string txt_current_page {
            get {
                return ResourceManager.GetString("txt_current_page", resourceCulture);
            }
        }
        
        public static string txt_last_page {
            get {
                return ResourceManager.GetString("txt_last_page", resourceCulture);
            }
        }
        
        public static string txt_show_hide_figures {
            get {
                return ResourceManager.GetString("txt_show_hide_figures", resourceCulture);
            }
        }
        
        public static string msg_select_at_least_1_figure_from_the_list {
            get {
                return ResourceManager.GetString("msg_select_at_least_1_figure_from_the_list", resourceCulture);
            }
        }
        
        public static string txt_show_all_figures {
            get {
                return ResourceManager.GetString("txt_show_all_figures", resourceCulture);
            }
        }
        
        public static string txt_select_figures {
            get {
                return ResourceManager.GetString("txt_select_figures", resourceCulture);
            }
        }
        
        public static string txt_l2_length {
            get {
                return ResourceManager.GetString("txt_l2_length", resourceCulture);
            }
        }
        
        public static string txt_b_width {
            get {
                return ResourceManager.GetString("txt_b_width", resourceCulture);
            }
        }
        
        public static string txt_l1_height {
            get {
                return ResourceManager.GetString("txt_l1_height", resourceCulture);
            }
        }
        
        public static string msg_measure_l1 {
            get {
                return ResourceManager.GetString("msg_measure_l1", resourceCulture);
            }
        }
        
        public static string msg_measure_l2 {
            get {
                return ResourceManager.GetString("msg_measure_l2", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_f1 {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_f1", resourceCulture);
            }
        }
        
        public static string msg_measuring_surface_support_f2 {
            get {
                return ResourceManager.GetString("msg_measuring_surface_support_f2", resourceCulture);
            }
        }
        
        public static string msg_measure_l1_to_l2 {
            get {
                return ResourceManager.GetString("msg_measure_l1_to_l2", resourceCulture);
            }
        }
        
        public static string msg_place_angle_on_its_height_side_and_measure_l2_to_l1 {
            get {
                return ResourceManager.GetString("msg_place_angle_on_its_height_side_and_measure_l2_to_l1", resourceCulture);
            }
        }
        
        public static string msg_measure_f1 {
            get {
                return ResourceManager.GetString("msg_measure_f1", resourceCulture);
            }
        }
        
        public static string msg_measure_f2 {
            get {
                return ResourceManager.GetString("msg_measure_f2", resourceCulture);
            }
        }
        
        public static string msg_change_step_count_z {
            get {
                return ResourceManager.GetString("msg_change_step_count_z", resourceCulture);
            }
        }
        
        public static string msg_first_measure_l2_support_followed_by_l1 {
            get {
                return ResourceManager.GetString("msg_first_measure_l2_support_followed_by_l1", resourceCulture);
            }
        }
        
        public static string msg_place_angle_on_its_height_side_and_measure_l1_support_followed_by_l2 {
            get {
                return ResourceManager.GetString("msg_place_angle_on_its_height_side_and_measure_l1_support_followed_by_l2", resourceCulture);
            }
        }
        
        public static string txt_figure_comparison {
            get {
                return ResourceManager.GetString("txt_figure_comparison", resourceCulture);
            }
        }
        
        public static string msg_select_the_first_figure {
            get {
                return ResourceManager.GetString("msg_select_the_first_figure", resourceCulture);
            }
        }
        
        public static string msg_select_the_second_figure {
            get {
                return ResourceManager.GetString("msg_select_the_second_figure", resourceCulture);
            }
        }
        
        public static string msg_the_second_figure_must_have_the_same_serial_number_and_properties_as_the_first_figure {
            get {
                return ResourceManager.GetString("msg_the_second_figure_must_have_the_same_serial_number_and_properties_as_the_first_figure", resourceCulture);
            }
        }
        
        public static string txt_manual_fit {
            get {
                return ResourceManager.GetString("txt_manual_fit", resourceCulture);
            }
        }
        
        public static string msg_select_2_points_on_the_second_figure_to_manually_fit_the_2_figures {
            get {
                return ResourceManager.GetString("msg_select_2_points_on_the_second_figure_to_manually_fit_the_2_figures", resourceCulture);
            }
        }
        
        public static string msg_select_3_points_on_the_second_figure_to_manually_fit_the_2_figures {
            get {
                return ResourceManager.GetString("msg_select_3_points_on_the_second_figure_to_manually_fit_the_2_figures", resourceCulture);
            }
        }
        
        public static string msg_the_third_point_cannot_be_on_the_connection_line_passing_through_first_and_second_point {
            get {
                return ResourceManager.GetString("msg_the_third_point_cannot_be_on_the_connection_line_passing_through_first_and_second_point", resourceCulture);
            }
        }
        
        public static string txt_select_points {
            get {
                return ResourceManager.GetString("txt_select_points", resourceCulture);
            }
        }
        
        public static string txt_select_measurement {
            get {
                return ResourceManager.GetString("txt_select_measurement", resourceCulture);
            }
        }
        
        public static string txt_load_new_measurements {
            get {
                return ResourceManager.GetString("txt_load_new_measurements", resourceCulture);
            }
        }
        
        public static string txt_load_new_second_measurement {
            get {
                return ResourceManager.GetString("txt_load_new_second_measurement", resourceCulture);
            }
        }
        
        public static string txt_load_two_new_measurements {
            get {
                return ResourceManager.GetString("txt_load_two_new_measurements", resourceCulture);
            }
        }
        
        public static string msg_change_of_step_length_reversal_measurement_required {
            get {
                return ResourceManager.GetString("msg_change_of_step_length_reversal_measurement_required", resourceCulture);
            }
        }
        
        public static string msg_attention_change_of_direction {
            get {
                return ResourceManager.GetString("msg_attention_change_of_direction", resourceCulture);
            }
        }
        
        public static string txt_two_parallel_lines {
            get {
                return ResourceManager.GetString("txt_two_parallel_lines", resourceCulture);
            }
        }
        
        public static string txt_three_parallel_lines {
            get {
                return ResourceManager.GetString("txt_three_parallel_lines", resourceCulture);
            }
        }
        
        public static string txt_four_parallel_lines {
            get {
                return ResourceManager.GetString("txt_four_parallel_lines", resourceCulture);
            }
        }
        
        public static string txt_two_parallel_lines_with_twist {
            get {
                return ResourceManager.GetString("txt_two_parallel_lines_with_twist", resourceCulture);
            }
        }
        
        public static string txt_three_parallel_lines_with_twist {
            get {
                return ResourceManager.GetString("txt_three_parallel_lines_with_twist", resourceCulture);
            }
        }
        
        public static string txt_four_parallel_lines_with_twist {
            get {
                return ResourceManager.GetString("txt_four_parallel_lines_with_twist", resourceCulture);
            }
        }
        
        public static string txt_two_parallel_lines_with_twist_2d {
            get {
                return ResourceManager.GetString("txt_two_parallel_lines_with_twist_2d", resourceCulture);
            }
        }
        
        public static string txt_three_parallel_lines_with_twist_2d {
            get {
                return ResourceManager.GetString("txt_three_parallel_lines_with_twist_2d", resourceCulture);
            }
        }
        
        public static string txt_four_parallel_lines_with_twist_2d {
            get {
                return ResourceManager.GetString("txt_four_parallel_lines_with_twist_2d", resourceCulture);
            }
        }
        
        public static string txt_vertical_parallels_opposite {
            get {
                return ResourceManager.GetString("txt_vertical_parallels_opposite", resourceCulture);
            }
        }
        
        public static string txt_vertical_parallels_side_by_side {
            get {
                return ResourceManager.GetString("txt_vertical_parallels_side_by_side", resourceCulture);
            }
        }
        
        public static string txt_two_grids {
            get {
                return ResourceManager.GetString("txt_two_grids", resourceCulture);
            }
        }
        
        public static string txt_three_grids {
            get {
                return ResourceManager.GetString("txt_three_grids", resourceCulture);
            }
        }
        
        public static string txt_four_grids {
            get {
                return ResourceManager.GetString("txt_four_grids", resourceCulture);
            }
        }
        
        public static string txt_five_grids {
            get {
                return ResourceManager.GetString("txt_five_grids", resourceCulture);
            }
        }
        
        public static string txt_six_grids {
            get {
                return ResourceManager.GetString("txt_six_grids", resourceCulture);
            }
        }
        
        public static string txt_two_circles {
            get {
                return ResourceManager.GetString("txt_two_circles", resourceCulture);
            }
        }
        
        public static string txt_guideway_vertical_opposite {
            get {
                return ResourceManager.GetString("txt_guideway_vertical_opposite", resourceCulture);
            }
        }
        
        public static string txt_guideway_vertical_one_above_the_other {
            get {
                return ResourceManager.GetString("txt_guideway_vertical_one_above_the_other", resourceCulture);
            }
        }
        
        public static string txt_maximum_deviation {
            get {
                return ResourceManager.GetString("txt_maximum_deviation", resourceCulture);
            }
        }
        
        public static string txt_manual_selection {
            get {
                return ResourceManager.GetString("txt_manual_selection", resourceCulture);
            }
        }
        
        public static string txt_shift_first_measured_angle_to_zero {
            get {
                return ResourceManager.GetString("txt_shift_first_measured_angle_to_zero", resourceCulture);
            }
        }
        
        public static string txt_difference_to_previous_measured_angle {
            get {
                return ResourceManager.GetString("txt_difference_to_previous_measured_angle", resourceCulture);
            }
        }
        
        public static string txt_manual_correlation {
            get {
                return ResourceManager.GetString("txt_manual_correlation", resourceCulture);
            }
        }
        
        public static string txt_second_measurement {
            get {
                return ResourceManager.GetString("txt_second_measurement", resourceCulture);
            }
        }
        
        public static string msg_change_of_measurement_device_reversal_measurement_required {
            get {
                return ResourceManager.GetString("msg_change_of_measurement_device_reversal_measurement_required", resourceCulture);
            }
        }
        
        public static string msg_first_measure_angle_side_l2_followed_by_l1 {
            get {
                return ResourceManager.GetString("msg_first_measure_angle_side_l2_followed_by_l1", resourceCulture);
            }
        }
        
        public static string msg_place_angle_on_its_height_side_and_measure_angle_side_l1_followed_by_l2 {
            get {
                return ResourceManager.GetString("msg_place_angle_on_its_height_side_and_measure_angle_side_l1_followed_by_l2", resourceCulture);
            }
        }
        
        public static string txt_step_count_z_ref {
            get {
                return ResourceManager.GetString("txt_step_count_z_ref", resourceCulture);
            }
        }
        
        public static string txt_step_distance_z_ref {
            get {
                return ResourceManager.GetString("txt_step_distance_z_ref", resourceCulture);
            }
        }
        
        public static string txt_step_count_ref {
            get {
                return ResourceManager.GetString("txt_step_count_ref", resourceCulture);
            }
        }
        
        public static string txt_step_distance_ref {
            get {
                return ResourceManager.GetString("txt_step_distance_ref", resourceCulture);
            }
        }
        
        public static string msg_change_step_count_f2 {
            get {
                return ResourceManager.GetString("msg_change_step_count_f2", resourceCulture);
            }
        }
        
        public static string msg_change_step_count_f1 {
            get {
                return ResourceManager.GetString("msg_change_step_count_f1", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_f1 {
            get {
                return ResourceManager.GetString("txt_measurement_device_f1", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_f2 {
            get {
                return ResourceManager.GetString("txt_measurement_device_f2", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_x_f1 {
            get {
                return ResourceManager.GetString("txt_measurement_device_x_f1", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_x_f2 {
            get {
                return ResourceManager.GetString("txt_measurement_device_x_f2", resourceCulture);
            }
        }
        
        public static string txt_reference_device_f1 {
            get {
                return ResourceManager.GetString("txt_reference_device_f1", resourceCulture);
            }
        }
        
        public static string txt_reference_device_f2 {
            get {
                return ResourceManager.GetString("txt_reference_device_f2", resourceCulture);
            }
        }
        
        public static string txt_reference_device_x_f1 {
            get {
                return ResourceManager.GetString("txt_reference_device_x_f1", resourceCulture);
            }
        }
        
        public static string txt_reference_device_x_f2 {
            get {
                return ResourceManager.GetString("txt_reference_device_x_f2", resourceCulture);
            }
        }
        
        public static string msg_longitudinal_measurement_device_f1_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_measurement_device_f1_not_defined", resourceCulture);
            }
        }
        
        public static string msg_longitudinal_measurement_device_f2_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_measurement_device_f2_not_defined", resourceCulture);
            }
        }
        
        public static string msg_longitudinal_reference_device_f1_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_reference_device_f1_not_defined", resourceCulture);
            }
        }
        
        public static string msg_longitudinal_reference_device_f2_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_reference_device_f2_not_defined", resourceCulture);
            }
        }
        
        public static string txt_support_and_measurement_surface_f1 {
            get {
                return ResourceManager.GetString("txt_support_and_measurement_surface_f1", resourceCulture);
            }
        }
        
        public static string txt_support_and_measurement_surface_f2 {
            get {
                return ResourceManager.GetString("txt_support_and_measurement_surface_f2", resourceCulture);
            }
        }
        
        public static string txt_step_count_length {
            get {
                return ResourceManager.GetString("txt_step_count_length", resourceCulture);
            }
        }
        
        public static string txt_step_count_width {
            get {
                return ResourceManager.GetString("txt_step_count_width", resourceCulture);
            }
        }
        
        public static string txt_step_count_height {
            get {
                return ResourceManager.GetString("txt_step_count_height", resourceCulture);
            }
        }
        
        public static string txt_step_count_f1 {
            get {
                return ResourceManager.GetString("txt_step_count_f1", resourceCulture);
            }
        }
        
        public static string txt_step_count_f2 {
            get {
                return ResourceManager.GetString("txt_step_count_f2", resourceCulture);
            }
        }
        
        public static string txt_step_distance_length {
            get {
                return ResourceManager.GetString("txt_step_distance_length", resourceCulture);
            }
        }
        
        public static string txt_step_distance_width {
            get {
                return ResourceManager.GetString("txt_step_distance_width", resourceCulture);
            }
        }
        
        public static string txt_step_distance_height {
            get {
                return ResourceManager.GetString("txt_step_distance_height", resourceCulture);
            }
        }
        
        public static string txt_step_distance_f1 {
            get {
                return ResourceManager.GetString("txt_step_distance_f1", resourceCulture);
            }
        }
        
        public static string txt_step_distance_f2 {
            get {
                return ResourceManager.GetString("txt_step_distance_f2", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_angle {
            get {
                return ResourceManager.GetString("txt_measurement_device_angle", resourceCulture);
            }
        }
        
        public static string txt_measurement_device_twist {
            get {
                return ResourceManager.GetString("txt_measurement_device_twist", resourceCulture);
            }
        }
        
        public static string txt_standard_deviation_angular_error {
            get {
                return ResourceManager.GetString("txt_standard_deviation_angular_error", resourceCulture);
            }
        }
        
        public static string txt_blue_level {
            get {
                return ResourceManager.GetString("txt_blue_level", resourceCulture);
            }
        }
        
        public static string txt_f1_support_and_measurement_surface {
            get {
                return ResourceManager.GetString("txt_f1_support_and_measurement_surface", resourceCulture);
            }
        }
        
        public static string txt_f2_support_and_measurement_surface {
            get {
                return ResourceManager.GetString("txt_f2_support_and_measurement_surface", resourceCulture);
            }
        }
        
        public static string txt_software_version_current_measurement {
            get {
                return ResourceManager.GetString("txt_software_version_current_measurement", resourceCulture);
            }
        }
        
        public static string msg_please_check_the_rights {
            get {
                return ResourceManager.GetString("msg_please_check_the_rights", resourceCulture);
            }
        }
        
        public static string msg_update_database_failed {
            get {
                return ResourceManager.GetString("msg_update_database_failed", resourceCulture);
            }
        }
        
        public static string txt_value_with_parallelism_correction {
            get {
                return ResourceManager.GetString("txt_value_with_parallelism_correction", resourceCulture);
            }
        }
        
        public static string txt_reference_device_angle {
            get {
                return ResourceManager.GetString("txt_reference_device_angle", resourceCulture);
            }
        }
        
        public static string txt_reference_device_twist {
            get {
                return ResourceManager.GetString("txt_reference_device_twist", resourceCulture);
            }
        }
        
        public static string txt_standard_deviation_parallelism {
            get {
                return ResourceManager.GetString("txt_standard_deviation_parallelism", resourceCulture);
            }
        }
        
        public static string txt_with_error_correction {
            get {
                return ResourceManager.GetString("txt_with_error_correction", resourceCulture);
            }
        }
        
        public static string txt_please_select_at_least_one_option_for_the_special_export {
            get {
                return ResourceManager.GetString("txt_please_select_at_least_one_option_for_the_special_export", resourceCulture);
            }
        }
        
        public static string txt_offset_horizontal {
            get {
                return ResourceManager.GetString("txt_offset_horizontal", resourceCulture);
            }
        }
        
        public static string txt_previous_offset {
            get {
                return ResourceManager.GetString("txt_previous_offset", resourceCulture);
            }
        }
        
        public static string txt_3d_approximation {
            get {
                return ResourceManager.GetString("txt_3d_approximation", resourceCulture);
            }
        }
        
        public static string msg_imported_measurement_does_not_have_same_figure_type_as_current_measurement {
            get {
                return ResourceManager.GetString("msg_imported_measurement_does_not_have_same_figure_type_as_current_measurement", resourceCulture);
            }
        }
        
        public static string txt_remove_test_data {
            get {
                return ResourceManager.GetString("txt_remove_test_data", resourceCulture);
            }
        }
        
        public static string txt_export_test_data_to_csv {
            get {
                return ResourceManager.GetString("txt_export_test_data_to_csv", resourceCulture);
            }
        }
        
        public static string txt_import_test_data_from_csv {
            get {
                return ResourceManager.GetString("txt_import_test_data_from_csv", resourceCulture);
            }
        }
        
        public static string txt_export_to_csv {
            get {
                return ResourceManager.GetString("txt_export_to_csv", resourceCulture);
            }
        }
        
        public static string txt_special_export_to_csv {
            get {
                return ResourceManager.GetString("txt_special_export_to_csv", resourceCulture);
            }
        }
        
        public static string txt_idle {
            get {
                return ResourceManager.GetString("txt_idle", resourceCulture);
            }
        }
        
        public static string msg_at_least_1_measurement_device_or_terminal_input_device_required {
            get {
                return ResourceManager.GetString("msg_at_least_1_measurement_device_or_terminal_input_device_required", resourceCulture);
            }
        }
        
        public static string txt_export_measurement {
            get {
                return ResourceManager.GetString("txt_export_measurement", resourceCulture);
            }
        }
        
        public static string txt_export_raw_data {
            get {
                return ResourceManager.GetString("txt_export_raw_data", resourceCulture);
            }
        }
        
        public static string txt_export_result_data {
            get {
                return ResourceManager.GetString("txt_export_result_data", resourceCulture);
            }
        }
        
        public static string txt_result {
            get {
                return ResourceManager.GetString("txt_result", resourceCulture);
            }
        }
        
        public static string txt_fix_report_texts {
            get {
                return ResourceManager.GetString("txt_fix_report_texts", resourceCulture);
            }
        }
        
        public static string txt_predefined_translated_texts {
            get {
                return ResourceManager.GetString("txt_predefined_translated_texts", resourceCulture);
            }
        }
        
        public static string txt_user_defined_values_texts {
            get {
                return ResourceManager.GetString("txt_user_defined_values_texts", resourceCulture);
            }
        }
        
        public static string txt_export_test_data {
            get {
                return ResourceManager.GetString("txt_export_test_data", resourceCulture);
            }
        }
        
        public static string txt_import_test_data {
            get {
                return ResourceManager.GetString("txt_import_test_data", resourceCulture);
            }
        }
        
        public static string txt_failed_to_open_connection_to_database {
            get {
                return ResourceManager.GetString("txt_failed_to_open_connection_to_database", resourceCulture);
            }
        }
        
        public static string txt_export_processed_data {
            get {
                return ResourceManager.GetString("txt_export_processed_data", resourceCulture);
            }
        }
        
        public static string txt_temperature_top {
            get {
                return ResourceManager.GetString("txt_temperature_top", resourceCulture);
            }
        }
        
        public static string txt_temperature_bottom {
            get {
                return ResourceManager.GetString("txt_temperature_bottom", resourceCulture);
            }
        }
        
        public static string txt_begin {
            get {
                return ResourceManager.GetString("txt_begin", resourceCulture);
            }
        }
        
        public static string txt_end {
            get {
                return ResourceManager.GetString("txt_end", resourceCulture);
            }
        }
        
        public static string txt_humidity_begin {
            get {
                return ResourceManager.GetString("txt_humidity_begin", resourceCulture);
            }
        }
        
        public static string txt_humidity_end {
            get {
                return ResourceManager.GetString("txt_humidity_end", resourceCulture);
            }
        }
        
        public static string txt_temperature_top_begin {
            get {
                return ResourceManager.GetString("txt_temperature_top_begin", resourceCulture);
            }
        }
        
        public static string txt_temperature_top_end {
            get {
                return ResourceManager.GetString("txt_temperature_top_end", resourceCulture);
            }
        }
        
        public static string txt_temperature_bottom_begin {
            get {
                return ResourceManager.GetString("txt_temperature_bottom_begin", resourceCulture);
            }
        }
        
        public static string txt_temperature_bottom_end {
            get {
                return ResourceManager.GetString("txt_temperature_bottom_end", resourceCulture);
            }
        }
        
        public static string txt_temperature {
            get {
                return ResourceManager.GetString("txt_temperature", resourceCulture);
            }
        }
        
        public static string txt_units_for_csv_export {
            get {
                return ResourceManager.GetString("txt_units_for_csv_export", resourceCulture);
            }
        }
        
        public static string txt_measurement_direction_unit {
            get {
                return ResourceManager.GetString("txt_measurement_direction_unit", resourceCulture);
            }
        }
        
        public static string txt_guideway_horizontal {
            get {
                return ResourceManager.GetString("txt_guideway_horizontal", resourceCulture);
            }
        }
        
        public static string txt_guideway_vertical {
            get {
                return ResourceManager.GetString("txt_guideway_vertical", resourceCulture);
            }
        }
        
        public static string txt_two_guideways_vertical {
            get {
                return ResourceManager.GetString("txt_two_guideways_vertical", resourceCulture);
            }
        }
        
        public static string txt_comparison {
            get {
                return ResourceManager.GetString("txt_comparison", resourceCulture);
            }
        }
        
        public static string msg_attention_data_will_be_overwritten_continue {
            get {
                return ResourceManager.GetString("msg_attention_data_will_be_overwritten_continue", resourceCulture);
            }
        }
        
        public static string txt_connect_points {
            get {
                return ResourceManager.GetString("txt_connect_points", resourceCulture);
            }
        }
        
        public static string msg_invalid_height {
            get {
                return ResourceManager.GetString("msg_invalid_height", resourceCulture);
            }
        }
        
        public static string msg_connection_line_between_two_points_must_be_drawn {
            get {
                return ResourceManager.GetString("msg_connection_line_between_two_points_must_be_drawn", resourceCulture);
            }
        }
        
        public static string txt_height_difference {
            get {
                return ResourceManager.GetString("txt_height_difference", resourceCulture);
            }
        }
        
        public static string txt_height_difference_from_1_to_2 {
            get {
                return ResourceManager.GetString("txt_height_difference_from_1_to_2", resourceCulture);
            }
        }
        
        public static string txt_standard_deviation_height_difference {
            get {
                return ResourceManager.GetString("txt_standard_deviation_height_difference", resourceCulture);
            }
        }
        
        public static string txt_processed {
            get {
                return ResourceManager.GetString("txt_processed", resourceCulture);
            }
        }
        
        public static string msg_invalid_measurement_data {
            get {
                return ResourceManager.GetString("msg_invalid_measurement_data", resourceCulture);
            }
        }
        
        public static string msg_invalid_measurement_templates {
            get {
                return ResourceManager.GetString("msg_invalid_measurement_templates", resourceCulture);
            }
        }
        
        public static string txt_wybus_address {
            get {
                return ResourceManager.GetString("txt_wybus_address", resourceCulture);
            }
        }
        
        public static string txt_measurement_task_subfigures {
            get {
                return ResourceManager.GetString("txt_measurement_task_subfigures", resourceCulture);
            }
        }
        
        public static string txt_definition_subfigures {
            get {
                return ResourceManager.GetString("txt_definition_subfigures", resourceCulture);
            }
        }
        
        public static string txt_asymmetric {
            get {
                return ResourceManager.GetString("txt_asymmetric", resourceCulture);
            }
        }
        
        public static string msg_set_measurement_devices_to_absolute_measurement_only_possible_without_reference {
            get {
                return ResourceManager.GetString("msg_set_measurement_devices_to_absolute_measurement_only_possible_without_reference", resourceCulture);
            }
        }
        
        public static string msg_change_of_step_length_has_measurement_base_changed {
            get {
                return ResourceManager.GetString("msg_change_of_step_length_has_measurement_base_changed", resourceCulture);
            }
        }
        
        public static string msg_set_terminal_input_devices_to_absolute {
            get {
                return ResourceManager.GetString("msg_set_terminal_input_devices_to_absolute", resourceCulture);
            }
        }
        
        public static string txt_standard_deviation_from_1_to_2 {
            get {
                return ResourceManager.GetString("txt_standard_deviation_from_1_to_2", resourceCulture);
            }
        }
        
        public static string txt_connection {
            get {
                return ResourceManager.GetString("txt_connection", resourceCulture);
            }
        }
        
        public static string txt_measure_longitudinal_line {
            get {
                return ResourceManager.GetString("txt_measure_longitudinal_line", resourceCulture);
            }
        }
        
        public static string txt_concentric_circles {
            get {
                return ResourceManager.GetString("txt_concentric_circles", resourceCulture);
            }
        }
        
        public static string txt_measure_subfigures_first {
            get {
                return ResourceManager.GetString("txt_measure_subfigures_first", resourceCulture);
            }
        }
        
        public static string txt_show_result_with_and_without_reference {
            get {
                return ResourceManager.GetString("txt_show_result_with_and_without_reference", resourceCulture);
            }
        }
        
        public static string txt_show_absolute_line_without_reference {
            get {
                return ResourceManager.GetString("txt_show_absolute_line_without_reference", resourceCulture);
            }
        }
        
        public static string txt_show_absolute_line_only_reference {
            get {
                return ResourceManager.GetString("txt_show_absolute_line_only_reference", resourceCulture);
            }
        }
        
        public static string txt_without_reference_absolute {
            get {
                return ResourceManager.GetString("txt_without_reference_absolute", resourceCulture);
            }
        }
        
        public static string txt_only_reference_absolute {
            get {
                return ResourceManager.GetString("txt_only_reference_absolute", resourceCulture);
            }
        }
        
        public static string txt_only_reference {
            get {
                return ResourceManager.GetString("txt_only_reference", resourceCulture);
            }
        }
        
        public static string txt_show_result {
            get {
                return ResourceManager.GetString("txt_show_result", resourceCulture);
            }
        }
        
        public static string txt_closing_error_correction {
            get {
                return ResourceManager.GetString("txt_closing_error_correction", resourceCulture);
            }
        }
        
        public static string txt_help_for_connectivity_issues {
            get {
                return ResourceManager.GetString("txt_help_for_connectivity_issues", resourceCulture);
            }
        }
        
        public static string txt_help_with_connectivity_issues {
            get {
                return ResourceManager.GetString("txt_help_with_connectivity_issues", resourceCulture);
            }
        }
        
        public static string txt_do_you_want_to_save_current_measurement_first_before_remeasuring {
            get {
                return ResourceManager.GetString("txt_do_you_want_to_save_current_measurement_first_before_remeasuring", resourceCulture);
            }
        }
        
        public static string txt_inclination_direction {
            get {
                return ResourceManager.GetString("txt_inclination_direction", resourceCulture);
            }
        }
        
        public static string txt_pos_x {
            get {
                return ResourceManager.GetString("txt_pos_x", resourceCulture);
            }
        }
        
        public static string txt_pos_y {
            get {
                return ResourceManager.GetString("txt_pos_y", resourceCulture);
            }
        }
        
        public static string txt_pos_z {
            get {
                return ResourceManager.GetString("txt_pos_z", resourceCulture);
            }
        }
        
        public static string txt_neg_x {
            get {
                return ResourceManager.GetString("txt_neg_x", resourceCulture);
            }
        }
        
        public static string txt_neg_y {
            get {
                return ResourceManager.GetString("txt_neg_y", resourceCulture);
            }
        }
        
        public static string txt_neg_z {
            get {
                return ResourceManager.GetString("txt_neg_z", resourceCulture);
            }
        }
        
        public static string txt_attention_measurement_is_not_yet_saved {
            get {
                return ResourceManager.GetString("txt_attention_measurement_is_not_yet_saved", resourceCulture);
            }
        }
        
        public static string txt_flatness_partial_surface {
            get {
                return ResourceManager.GetString("txt_flatness_partial_surface", resourceCulture);
            }
        }
        
        public static string txt_rotation_angle {
            get {
                return ResourceManager.GetString("txt_rotation_angle", resourceCulture);
            }
        }
        
        public static string msg_measurement_with_angle_unit_dms_cannot_be_performed_with_terminal_input {
            get {
                return ResourceManager.GetString("msg_measurement_with_angle_unit_dms_cannot_be_performed_with_terminal_input", resourceCulture);
            }
        }
        
        public static string txt_segment {
            get {
                return ResourceManager.GetString("txt_segment", resourceCulture);
            }
        }
        
        public static string txt_scan_range {
            get {
                return ResourceManager.GetString("txt_scan_range", resourceCulture);
            }
        }
        
        public static string txt_number_of_steps {
            get {
                return ResourceManager.GetString("txt_number_of_steps", resourceCulture);
            }
        }
        
        public static string msg_cannot_import_report {
            get {
                return ResourceManager.GetString("msg_cannot_import_report", resourceCulture);
            }
        }
        
        public static string txt_average_over {
            get {
                return ResourceManager.GetString("txt_average_over", resourceCulture);
            }
        }
        
        public static string txt_show_scan_range {
            get {
                return ResourceManager.GetString("txt_show_scan_range", resourceCulture);
            }
        }
        
        public static string txt_sweep_range {
            get {
                return ResourceManager.GetString("txt_sweep_range", resourceCulture);
            }
        }
        
        public static string txt_sweep_over {
            get {
                return ResourceManager.GetString("txt_sweep_over", resourceCulture);
            }
        }
        
        public static string txt_sweep {
            get {
                return ResourceManager.GetString("txt_sweep", resourceCulture);
            }
        }
        
        public static string txt_sweep_window {
            get {
                return ResourceManager.GetString("txt_sweep_window", resourceCulture);
            }
        }
        
        public static string msg_make_sure_that_figure_is_still_within_object_bounds_after_rotation {
            get {
                return ResourceManager.GetString("msg_make_sure_that_figure_is_still_within_object_bounds_after_rotation", resourceCulture);
            }
        }
        
        public static string msg_corrupted_xml_file_please_contact_calsaria_ag_and_send_xml_file_and_log_files {
            get {
                return ResourceManager.GetString("msg_corrupted_xml_file_please_contact_calsaria_ag_and_send_xml_file_and_log_files", resourceCulture);
            }
        }
        
        public static string msg_do_you_really_want_to_delete_measurement_template {
            get {
                return ResourceManager.GetString("msg_do_you_really_want_to_delete_measurement_template", resourceCulture);
            }
        }
        
        public static string txt_existing_template_names {
            get {
                return ResourceManager.GetString("txt_existing_template_names", resourceCulture);
            }
        }
        
        public static string msg_global_reference_must_be_used_for_coplanarity {
            get {
                return ResourceManager.GetString("msg_global_reference_must_be_used_for_coplanarity", resourceCulture);
            }
        }
        
        public static string msg_connection_line_must_be_in_horizontal_or_vertical_direction {
            get {
                return ResourceManager.GetString("msg_connection_line_must_be_in_horizontal_or_vertical_direction", resourceCulture);
            }
        }
        
        public static string msg_all_heights_will_be_reset_to_zero_in_order_to_determine_coplanarity_do_you_want_to_continue {
            get {
                return ResourceManager.GetString("msg_all_heights_will_be_reset_to_zero_in_order_to_determine_coplanarity_do_you_want_to_continue", resourceCulture);
            }
        }
        
        public static string msg_connection_line {
            get {
                return ResourceManager.GetString("msg_connection_line", resourceCulture);
            }
        }
        
        public static string msg_must_be_in_horizontal_or_vertical_direction {
            get {
                return ResourceManager.GetString("msg_must_be_in_horizontal_or_vertical_direction", resourceCulture);
            }
        }
        
        public static string msg_since_reference_device_is_the_same_in_x_and_y_direction {
            get {
                return ResourceManager.GetString("msg_since_reference_device_is_the_same_in_x_and_y_direction", resourceCulture);
            }
        }
        
        public static string msg_measurement_device_longitudinal_and_reference_device_vertical_equal {
            get {
                return ResourceManager.GetString("msg_measurement_device_longitudinal_and_reference_device_vertical_equal", resourceCulture);
            }
        }
        
        public static string txt_show_all_connection_lines {
            get {
                return ResourceManager.GetString("txt_show_all_connection_lines", resourceCulture);
            }
        }
        
        public static string txt_select_connection_lines {
            get {
                return ResourceManager.GetString("txt_select_connection_lines", resourceCulture);
            }
        }
        
        public static string txt_with_respect_to_reference {
            get {
                return ResourceManager.GetString("txt_with_respect_to_reference", resourceCulture);
            }
        }
        
        public static string msg_at_least_two_steps_in_x_or_y_direction_required {
            get {
                return ResourceManager.GetString("msg_at_least_two_steps_in_x_or_y_direction_required", resourceCulture);
            }
        }
        
        public static string msg_in_case_of_2D_measurement_device {
            get {
                return ResourceManager.GetString("msg_in_case_of_2D_measurement_device", resourceCulture);
            }
        }
        
        public static string msg_either_increase_step_count_in_x_or_y_direction_or_use_different_measurement_device {
            get {
                return ResourceManager.GetString("msg_either_increase_step_count_in_x_or_y_direction_or_use_different_measurement_device", resourceCulture);
            }
        }
        
        public static string msg_at_least_two_steps_in_x_and_y_direction_required {
            get {
                return ResourceManager.GetString("msg_at_least_two_steps_in_x_and_y_direction_required", resourceCulture);
            }
        }
        
        public static string msg_either_increase_step_count_in_x_and_y_direction_or_use_different_measurement_device {
            get {
                return ResourceManager.GetString("msg_either_increase_step_count_in_x_and_y_direction_or_use_different_measurement_device", resourceCulture);
            }
        }
        
        public static string msg_maximum_30_characters_allowed_for_figure_name {
            get {
                return ResourceManager.GetString("msg_maximum_30_characters_allowed_for_figure_name", resourceCulture);
            }
        }
        
        public static string msg_automatically_shortened_to {
            get {
                return ResourceManager.GetString("msg_automatically_shortened_to", resourceCulture);
            }
        }
        
        public static string msg_figure_name_already_exists {
            get {
                return ResourceManager.GetString("msg_figure_name_already_exists", resourceCulture);
            }
        }
        
        public static string msg_name_changed_to {
            get {
                return ResourceManager.GetString("msg_name_changed_to", resourceCulture);
            }
        }
        
        public static string txt_load_and_delete {
            get {
                return ResourceManager.GetString("txt_load_and_delete", resourceCulture);
            }
        }
        
        public static string txt_close_and_delete {
            get {
                return ResourceManager.GetString("txt_close_and_delete", resourceCulture);
            }
        }
        
        public static string msg_are_you_sure_you_want_to_delete_the_current_measurement {
            get {
                return ResourceManager.GetString("msg_are_you_sure_you_want_to_delete_the_current_measurement", resourceCulture);
            }
        }
        
        public static string txt_importing_measurement_description_templates {
            get {
                return ResourceManager.GetString("txt_importing_measurement_description_templates", resourceCulture);
            }
        }
        
        public static string txt_select_lines {
            get {
                return ResourceManager.GetString("txt_select_lines", resourceCulture);
            }
        }
        
        public static string txt_select_all {
            get {
                return ResourceManager.GetString("txt_select_all", resourceCulture);
            }
        }
        
        public static string txt_number_of_rotations {
            get {
                return ResourceManager.GetString("txt_number_of_rotations", resourceCulture);
            }
        }
        
        public static string txt_rotation_direction {
            get {
                return ResourceManager.GetString("txt_rotation_direction", resourceCulture);
            }
        }
        
        public static string txt_clockwise {
            get {
                return ResourceManager.GetString("txt_clockwise", resourceCulture);
            }
        }
        
        public static string txt_anticlockwise {
            get {
                return ResourceManager.GetString("txt_anticlockwise", resourceCulture);
            }
        }
        
        public static string txt_wobble {
            get {
                return ResourceManager.GetString("txt_wobble", resourceCulture);
            }
        }
        
        public static string txt_sine_offset {
            get {
                return ResourceManager.GetString("txt_sine_offset", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axes {
            get {
                return ResourceManager.GetString("txt_show_assessment_axes", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_x {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_x", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_y {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_y", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_z {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_z", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_labels {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_labels", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_x_labels {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_x_labels", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_y_labels {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_y_labels", resourceCulture);
            }
        }
        
        public static string txt_show_assessment_axis_z_labels {
            get {
                return ResourceManager.GetString("txt_show_assessment_axis_z_labels", resourceCulture);
            }
        }
        
        public static string txt_direction {
            get {
                return ResourceManager.GetString("txt_direction", resourceCulture);
            }
        }
        
        public static string txt_sweep_height {
            get {
                return ResourceManager.GetString("txt_sweep_height", resourceCulture);
            }
        }
        
        public static string txt_sweep_interval {
            get {
                return ResourceManager.GetString("txt_sweep_interval", resourceCulture);
            }
        }
        
        public static string msg_data_is_either_report_or_measurement_description {
            get {
                return ResourceManager.GetString("msg_data_is_either_report_or_measurement_description", resourceCulture);
            }
        }
    }
}
