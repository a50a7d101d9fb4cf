namespace melviRia {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Translation {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Translation() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("melviRia.Translation", typeof(Translation).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string err_axis_measurement_mode_not_defined {
            get {
                return ResourceManager.GetString("err_axis_measurement_mode_not_defined", resourceCulture);
            }
        }
        
        internal static string err_company_not_defined {
            get {
                return ResourceManager.GetString("err_company_not_defined", resourceCulture);
            }
        }
        internal static string err_customer_not_defined {
            get {
                return ResourceManager.GetString("err_customer_not_defined", resourceCulture);
            }
        }
        
        internal static string err_device_assignment_is_ambigous {
            get {
                return ResourceManager.GetString("err_device_assignment_is_ambigous", resourceCulture);
            }
        }
        
        internal static string err_first_name_not_defined {
            get {
                return ResourceManager.GetString("err_first_name_not_defined", resourceCulture);
            }
        }
        
        internal static string err_invalid_value {
            get {
                return ResourceManager.GetString("err_invalid_value", resourceCulture);
            }
        }
        
        internal static string err_last_name_not_defined {
            get {
                return ResourceManager.GetString("err_last_name_not_defined", resourceCulture);
            }
        }

        internal static string err_machine_type_not_defined {
            get {
                return ResourceManager.GetString("err_machine_type_not_defined", resourceCulture);
            }
        }

        internal static string err_measurement_engineer_not_defined {
            get {
                return ResourceManager.GetString("err_measurement_engineer_not_defined", resourceCulture);
            }
        }
        
        internal static string err_measurement_name_not_defined {
            get {
                return ResourceManager.GetString("err_measurement_name_not_defined", resourceCulture);
            }
        }

        internal static string err_measuring_pattern_name_already_exists {
            get {
                return ResourceManager.GetString("err_measuring_pattern_name_already_exists", resourceCulture);
            }
        }

        internal static string err_no_device_selected {
            get {
                return ResourceManager.GetString("err_no_device_selected", resourceCulture);
            }
        }

        internal static string err_no_jig_defined {
            get {
                return ResourceManager.GetString("err_no_jig_defined", resourceCulture);
            }
        }

        internal static string err_not_enough_measurement_devices_available {
            get {
                return ResourceManager.GetString("err_not_enough_measurement_devices_available", resourceCulture);
            }
        }
        
        internal static string err_order_number_not_defined {
            get {
                return ResourceManager.GetString("err_order_number_not_defined", resourceCulture);
            }
        }
        
        internal static string err_serial_number_not_defined {
            get {
                return ResourceManager.GetString("err_serial_number_not_defined", resourceCulture);
            }
        }

        internal static string err_start_sampling_failed {
            get {
                return ResourceManager.GetString("err_start_sampling_failed", resourceCulture);
            }
        }

        internal static string err_stop_sampling_failed {
            get {
                return ResourceManager.GetString("err_stop_sampling_failed", resourceCulture);
            }
        }
        
        internal static string err_way_of_measurement_not_defined {
            get {
                return ResourceManager.GetString("err_way_of_measurement_not_defined", resourceCulture);
            }
        }
        
        internal static string msg_are_you_sure_you_want_to_reset_settings_to_defaults {
            get {
                return ResourceManager.GetString("msg_are_you_sure_you_want_to_reset_settings_to_defaults", resourceCulture);
            }
        }
        
        internal static string msg_clino2000_cannot_be_used_for_sampling {
            get {
                return ResourceManager.GetString("msg_clino2000_cannot_be_used_for_sampling", resourceCulture);
            }
        }
        
        internal static string msg_configuring_serial_ports {
            get {
                return ResourceManager.GetString("msg_configuring_serial_ports", resourceCulture);
            }
        }
        
        internal static string msg_connecting_devices {
            get {
                return ResourceManager.GetString("msg_connecting_devices", resourceCulture);
            }
        }

        internal static string msg_connecting_devices_failed {
            get {
                return ResourceManager.GetString("msg_connecting_devices_failed", resourceCulture);
            }
        }

        internal static string msg_current_values_were_read {
            get {
                return ResourceManager.GetString("msg_current_values_were_read", resourceCulture);
            }
        }
        
        internal static string msg_delete_template_question {
            get {
                return ResourceManager.GetString("msg_delete_template_question", resourceCulture);
            }
        }

        internal static string msg_disconnecting_devices {
            get {
                return ResourceManager.GetString("msg_disconnecting_devices", resourceCulture);
            }
        }
        
        internal static string msg_do_you_really_want_to_delete_measurement {
            get {
                return ResourceManager.GetString("msg_do_you_really_want_to_delete_measurement", resourceCulture);
            }
        }
        
        internal static string msg_do_you_want_to_cancel_actual_measurement {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_cancel_actual_measurement", resourceCulture);
            }
        }
        
        internal static string msg_do_you_want_to_close_the_application {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_close_the_application", resourceCulture);
            }
        }
        
        internal static string msg_do_you_want_to_delete_user {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_delete_user", resourceCulture);
            }
        }
        
        internal static string msg_do_you_want_to_merge_the_figures {
            get {
                return ResourceManager.GetString("msg_do_you_want_to_merge_the_figures", resourceCulture);
            }
        }
        
        internal static string msg_empty_report_body_is_not_allowed {
            get {
                return ResourceManager.GetString("msg_empty_report_body_is_not_allowed", resourceCulture);
            }
        }
        
        internal static string msg_figure_already_measured {
            get {
                return ResourceManager.GetString("msg_figure_already_measured", resourceCulture);
            }
        }

        internal static string msg_following_devices_are_not_active {
            get {
                return ResourceManager.GetString("msg_following_devices_are_not_active", resourceCulture);
            }
        }

        internal static string msg_for_measurement_with_2D_device_is_only_2d_measurement_base_allowed {
            get {
                return ResourceManager.GetString("msg_for_measurement_with_2D_device_is_only_2d_measurement_base_allo" +
                        "wed", resourceCulture);
            }
        }
        
        internal static string msg_invalid_licence_data_detected {
            get {
                return ResourceManager.GetString("msg_invalid_licence_data_detected", resourceCulture);
            }
        }
        
        internal static string msg_laser_is_preheating {
            get {
                return ResourceManager.GetString("msg_laser_is_preheating", resourceCulture);
            }
        }

        internal static string msg_longitudinal_measurement_device_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_measurement_device_not_defined", resourceCulture);
            }
        }

        internal static string msg_longitudinal_reference_device_not_defined {
            get {
                return ResourceManager.GetString("msg_longitudinal_reference_device_not_defined", resourceCulture);
            }
        }

        internal static string msg_maximum_has_been_adjusted {
            get {
                return ResourceManager.GetString("msg_maximum_has_been_adjusted", resourceCulture);
            }
        }

        internal static string msg_measure_reference_area_on_plate {
            get {
                return ResourceManager.GetString("msg_measure_reference_area_on_plate", resourceCulture);
            }
        }

        internal static string msg_measurement_and_reference_device_longitudinal_equal {
            get {
                return ResourceManager.GetString("msg_measurement_and_reference_device_longitudinal_equal", resourceCulture);
            }
        }
        
        internal static string msg_measurement_and_reference_device_transversal_equal {
            get {
                return ResourceManager.GetString("msg_measurement_and_reference_device_transversal_equal", resourceCulture);
            }
        }
        
        internal static string msg_measurement_and_reference_device_vertical_equal {
            get {
                return ResourceManager.GetString("msg_measurement_and_reference_device_vertical_equal", resourceCulture);
            }
        }
        
        internal static string msg_measurement_can_not_be_started_for_the_following_reasons {
            get {
                return ResourceManager.GetString("msg_measurement_can_not_be_started_for_the_following_reasons", resourceCulture);
            }
        }
        
        internal static string msg_measurement_density_greater_then_one_not_allowed {
            get {
                return ResourceManager.GetString("msg_measurement_density_greater_then_one_not_allowed", resourceCulture);
            }
        }

        internal static string msg_measurement_device_can_not_be_used_for_reference_measurement {
            get {
                return ResourceManager.GetString("msg_measurement_device_can_not_be_used_for_reference_measurement", resourceCulture);
            }
        }

        internal static string msg_measurement_device_for_both_directions_equal {
            get {
                return ResourceManager.GetString("msg_measurement_device_for_both_directions_equal", resourceCulture);
            }
        }
        
        internal static string msg_measurement_device_offline {
            get {
                return ResourceManager.GetString("msg_measurement_device_offline", resourceCulture);
            }
        }
        
        internal static string msg_move_reference_device_to_free_part_of_measured_surface {
            get {
                return ResourceManager.GetString("msg_move_reference_device_to_free_part_of_measured_surface", resourceCulture);
            }
        }
        
        internal static string msg_move_straight_edge_to_reference_surface_and_measure_A {
            get {
                return ResourceManager.GetString("msg_move_straight_edge_to_reference_surface_and_measure_A", resourceCulture);
            }
        }
        
        internal static string msg_new_values_were_read {
            get {
                return ResourceManager.GetString("msg_new_values_were_read", resourceCulture);
            }
        }
        
        internal static string msg_no_figure_selected {
            get {
                return ResourceManager.GetString("msg_no_figure_selected", resourceCulture);
            }
        }
        
        internal static string msg_no_measuring_pattern_selected {
            get {
                return ResourceManager.GetString("msg_no_measuring_pattern_selected", resourceCulture);
            }
        }
        
        internal static string msg_no_sensors {
            get {
                return ResourceManager.GetString("msg_no_sensors", resourceCulture);
            }
        }

        internal static string msg_only_surfaces_can_be_used_as_reference {
            get {
                return ResourceManager.GetString("msg_only_surfaces_can_be_used_as_reference", resourceCulture);
            }
        }
        
        internal static string msg_partial_measurement_is_only_allowed_with_calsaria_standard_base {
            get {
                return ResourceManager.GetString("msg_partial_measurement_is_only_allowed_with_calsaria_standard_base", resourceCulture);
            }
        }

        internal static string msg_partial_surface_cannot_be_measured_with_2D_device {
            get {
                return ResourceManager.GetString("msg_partial_surface_cannot_be_measured_with_2D_device", resourceCulture);
            }
        }

        internal static string msg_please_change_direction_for_following_device {
            get {
                return ResourceManager.GetString("msg_please_change_direction_for_following_device", resourceCulture);
            }
        }
        
        internal static string msg_please_change_direction_of_measurement_device {
            get {
                return ResourceManager.GetString("msg_please_change_direction_of_measurement_device", resourceCulture);
            }
        }
        
        internal static string msg_please_change_direction_of_reference_device {
            get {
                return ResourceManager.GetString("msg_please_change_direction_of_reference_device", resourceCulture);
            }
        }
        
        internal static string msg_please_change_measurement_device {
            get {
                return ResourceManager.GetString("msg_please_change_measurement_device", resourceCulture);
            }
        }
        
        internal static string msg_please_change_reference_device {
            get {
                return ResourceManager.GetString("msg_please_change_reference_device", resourceCulture);
            }
        }
        
        internal static string msg_please_dont_move_devices_press_ok_or_zapper_to_read_current_device_values {
            get {
                return ResourceManager.GetString("msg_please_dont_move_devices_press_ok_or_zapper_to_read_current_dev" +
                        "ice_values", resourceCulture);
            }
        }
        
        internal static string msg_please_press_ok_or_zapper {
            get {
                return ResourceManager.GetString("msg_please_press_ok_or_zapper", resourceCulture);
            }
        }
        
        internal static string msg_please_turn_device_against_measurement_direction {
            get {
                return ResourceManager.GetString("msg_please_turn_device_against_measurement_direction", resourceCulture);
            }
        }
        
        internal static string msg_please_turn_device_in_measurement_direction {
            get {
                return ResourceManager.GetString("msg_please_turn_device_in_measurement_direction", resourceCulture);
            }
        }
        
        internal static string msg_please_use_following_devices {
            get {
                return ResourceManager.GetString("msg_please_use_following_devices", resourceCulture);
            }
        }

        internal static string msg_please_use_following_measurement_device_for_the_next_steps {
            get {
                return ResourceManager.GetString("msg_please_use_following_measurement_device_for_the_next_steps", resourceCulture);
            }
        }
        
        internal static string msg_please_use_following_measurement_devices_for_the_next_steps {
            get {
                return ResourceManager.GetString("msg_please_use_following_measurement_devices_for_the_next_steps", resourceCulture);
            }
        }
        
        internal static string msg_please_wait {
            get {
                return ResourceManager.GetString("msg_please_wait", resourceCulture);
            }
        }

        internal static string msg_preparing_devices {
            get {
                return ResourceManager.GetString("msg_preparing_devices", resourceCulture);
            }
        }

        internal static string msg_reading_measuement_value_from_device_failed {
            get {
                return ResourceManager.GetString("msg_reading_measuement_value_from_device_failed", resourceCulture);
            }
        }
        
        internal static string msg_reference_device_for_both_directions_equal {
            get {
                return ResourceManager.GetString("msg_reference_device_for_both_directions_equal", resourceCulture);
            }
        }
        
        internal static string msg_reference_device_invalid_for_2d_measurement {
            get {
                return ResourceManager.GetString("msg_reference_device_invalid_for_2d_measurement", resourceCulture);
            }
        }

        internal static string msg_remove_measurement_figure_question {
            get {
                return ResourceManager.GetString("msg_remove_measurement_figure_question", resourceCulture);
            }
        }
        
        internal static string msg_restoring_database_failed {
            get {
                return ResourceManager.GetString("msg_restoring_database_failed", resourceCulture);
            }
        }
        
        internal static string msg_rotate_straight_edge_on_reference_surface_and_measure_B {
            get {
                return ResourceManager.GetString("msg_rotate_straight_edge_on_reference_surface_and_measure_B", resourceCulture);
            }
        }

        internal static string msg_save_current_measurement_question {
            get {
                return ResourceManager.GetString("msg_save_current_measurement_question", resourceCulture);
            }
        }
        
        internal static string msg_save_template_question {
            get {
                return ResourceManager.GetString("msg_save_template_question", resourceCulture);
            }
        }

        internal static string msg_searching_measurement_devices {
            get {
                return ResourceManager.GetString("msg_searching_measurement_devices", resourceCulture);
            }
        }

        internal static string msg_step_count_has_been_adjusted {
            get {
                return ResourceManager.GetString("msg_step_count_has_been_adjusted", resourceCulture);
            }
        }

        internal static string msg_template_name_already_exists {
            get {
                return ResourceManager.GetString("msg_template_name_already_exists", resourceCulture);
            }
        }

        internal static string msg_the_operation_can_not_be_performed_it_would_split_the_figure {
            get {
                return ResourceManager.GetString("msg_the_operation_can_not_be_performed_it_would_split_the_figure", resourceCulture);
            }
        }

        internal static string msg_this_process_can_take_several_minutes {
            get {
                return ResourceManager.GetString("msg_this_process_can_take_several_minutes", resourceCulture);
            }
        }

        internal static string msg_too_many_steps_max_999 {
            get {
                return ResourceManager.GetString("msg_too_many_steps_max_999", resourceCulture);
            }
        }

        internal static string msg_transversal_measurement_device_not_defined {
            get {
                return ResourceManager.GetString("msg_transversal_measurement_device_not_defined", resourceCulture);
            }
        }
        
        internal static string msg_transversal_reference_device_not_defined {
            get {
                return ResourceManager.GetString("msg_transversal_reference_device_not_defined", resourceCulture);
            }
        }
        
        internal static string msg_twist_number_of_steps_invalid {
            get {
                return ResourceManager.GetString("msg_twist_number_of_steps_invalid", resourceCulture);
            }
        }
        
        internal static string msg_twist_step_length_invalid {
            get {
                return ResourceManager.GetString("msg_twist_step_length_invalid", resourceCulture);
            }
        }
        
        internal static string msg_user_already_exists {
            get {
                return ResourceManager.GetString("msg_user_already_exists", resourceCulture);
            }
        }

        internal static string msg_user_already_exists1 {
            get {
                return ResourceManager.GetString("msg_user_already_exists1", resourceCulture);
            }
        }

        internal static string msg_vertical_measurement_device_not_defined {
            get {
                return ResourceManager.GetString("msg_vertical_measurement_device_not_defined", resourceCulture);
            }
        }
        
        internal static string msg_vertical_reference_device_not_defined {
            get {
                return ResourceManager.GetString("msg_vertical_reference_device_not_defined", resourceCulture);
            }
        }

        internal static string msg_waiting_for_stable_value {
            get {
                return ResourceManager.GetString("msg_waiting_for_stable_value", resourceCulture);
            }
        }

        internal static string msg_yaw_device_not_defined {
            get {
                return ResourceManager.GetString("msg_yaw_device_not_defined", resourceCulture);
            }
        }
        
        internal static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }

        internal static string txt_absolut {
            get {
                return ResourceManager.GetString("txt_absolut", resourceCulture);
            }
        }
        
        internal static string txt_accept_measurement {
            get {
                return ResourceManager.GetString("txt_accept_measurement", resourceCulture);
            }
        }

        internal static string txt_active {
            get {
                return ResourceManager.GetString("txt_active", resourceCulture);
            }
        }
        
        internal static string txt_add {
            get {
                return ResourceManager.GetString("txt_add", resourceCulture);
            }
        }
        
        internal static string txt_add_figure {
            get {
                return ResourceManager.GetString("txt_add_figure", resourceCulture);
            }
        }

        internal static string txt_add_line {
            get {
                return ResourceManager.GetString("txt_add_line", resourceCulture);
            }
        }

        internal static string txt_add_measurement_devices_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_devices_table", resourceCulture);
            }
        }
        
        internal static string txt_add_measurement_results_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_results_table", resourceCulture);
            }
        }
        
        internal static string txt_add_measurement_settings_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_settings_table", resourceCulture);
            }
        }
        
        internal static string txt_add_measurement_values_table {
            get {
                return ResourceManager.GetString("txt_add_measurement_values_table", resourceCulture);
            }
        }
        
        internal static string txt_add_page {
            get {
                return ResourceManager.GetString("txt_add_page", resourceCulture);
            }
        }
        
        internal static string txt_add_page_number {
            get {
                return ResourceManager.GetString("txt_add_page_number", resourceCulture);
            }
        }
        
        internal static string txt_add_printing_date {
            get {
                return ResourceManager.GetString("txt_add_printing_date", resourceCulture);
            }
        }
        
        internal static string txt_add_rectangle {
            get {
                return ResourceManager.GetString("txt_add_rectangle", resourceCulture);
            }
        }
        
        internal static string txt_add_result_graphic {
            get {
                return ResourceManager.GetString("txt_add_result_graphic", resourceCulture);
            }
        }
        
        internal static string txt_add_text_or_graphic {
            get {
                return ResourceManager.GetString("txt_add_text_or_graphic", resourceCulture);
            }
        }
        
        internal static string txt_after {
            get {
                return ResourceManager.GetString("txt_after", resourceCulture);
            }
        }
        
        internal static string txt_alignment {
            get {
                return ResourceManager.GetString("txt_alignment", resourceCulture);
            }
        }
        
        internal static string txt_alignment_by_spindle {
            get {
                return ResourceManager.GetString("txt_alignment_by_spindle", resourceCulture);
            }
        }
        
        internal static string txt_alignment_by_table {
            get {
                return ResourceManager.GetString("txt_alignment_by_table", resourceCulture);
            }
        }
        
        internal static string txt_alignment_help {
            get {
                return ResourceManager.GetString("txt_alignment_help", resourceCulture);
            }
        }

        internal static string txt_alignment_method {
            get {
                return ResourceManager.GetString("txt_alignment_method", resourceCulture);
            }
        }

        internal static string txt_angle_intergration_time {
            get {
                return ResourceManager.GetString("txt_angle_intergration_time", resourceCulture);
            }
        }
        
        internal static string txt_angle_scs_calsaria {
            get {
                return ResourceManager.GetString("txt_angle_scs_calsaria", resourceCulture);
            }
        }

        internal static string txt_angle_unit {
            get {
                return ResourceManager.GetString("txt_angle_unit", resourceCulture);
            }
        }

        internal static string txt_angle_unit_format {
            get {
                return ResourceManager.GetString("txt_angle_unit_format", resourceCulture);
            }
        }
        
        internal static string txt_angular_error {
            get {
                return ResourceManager.GetString("txt_angular_error", resourceCulture);
            }
        }

        internal static string txt_arm_length {
            get {
                return ResourceManager.GetString("txt_arm_length", resourceCulture);
            }
        }

        internal static string txt_assessment {
            get {
                return ResourceManager.GetString("txt_assessment", resourceCulture);
            }
        }
        
        internal static string txt_assessment_method {
            get {
                return ResourceManager.GetString("txt_assessment_method", resourceCulture);
            }
        }
        
        internal static string txt_assessment_unit {
            get {
                return ResourceManager.GetString("txt_assessment_unit", resourceCulture);
            }
        }
        
        internal static string txt_assessment_unit_format {
            get {
                return ResourceManager.GetString("txt_assessment_unit_format", resourceCulture);
            }
        }

        internal static string txt_auto_scale {
            get {
                return ResourceManager.GetString("txt_auto_scale", resourceCulture);
            }
        }
        
        internal static string txt_autoconfig_serial_ports {
            get {
                return ResourceManager.GetString("txt_autoconfig_serial_ports", resourceCulture);
            }
        }

        internal static string txt_available_devices {
            get {
                return ResourceManager.GetString("txt_available_devices", resourceCulture);
            }
        }

        internal static string txt_averaged {
            get {
                return ResourceManager.GetString("txt_averaged", resourceCulture);
            }
        }
        
        internal static string txt_back {
            get {
                return ResourceManager.GetString("txt_back", resourceCulture);
            }
        }
        
        internal static string txt_backup {
            get {
                return ResourceManager.GetString("txt_backup", resourceCulture);
            }
        }
        
        internal static string txt_base_type {
            get {
                return ResourceManager.GetString("txt_base_type", resourceCulture);
            }
        }
        
        internal static string txt_before {
            get {
                return ResourceManager.GetString("txt_before", resourceCulture);
            }
        }
        
        internal static string txt_behind {
            get {
                return ResourceManager.GetString("txt_behind", resourceCulture);
            }
        }

        internal static string txt_border_style {
            get {
                return ResourceManager.GetString("txt_border_style", resourceCulture);
            }
        }

        internal static string txt_bottom {
            get {
                return ResourceManager.GetString("txt_bottom", resourceCulture);
            }
        }
        
        internal static string txt_bottom_margin {
            get {
                return ResourceManager.GetString("txt_bottom_margin", resourceCulture);
            }
        }

        internal static string txt_calculate {
            get {
                return ResourceManager.GetString("txt_calculate", resourceCulture);
            }
        }
        
        internal static string txt_camera_view {
            get {
                return ResourceManager.GetString("txt_camera_view", resourceCulture);
            }
        }
        
        internal static string txt_can_grow {
            get {
                return ResourceManager.GetString("txt_can_grow", resourceCulture);
            }
        }

        internal static string txt_cancel {
            get {
                return ResourceManager.GetString("txt_cancel", resourceCulture);
            }
        }
        
        internal static string txt_cancel_measurement {
            get {
                return ResourceManager.GetString("txt_cancel_measurement", resourceCulture);
            }
        }

        internal static string txt_cancel_search {
            get {
                return ResourceManager.GetString("txt_cancel_search", resourceCulture);
            }
        }

        internal static string txt_center {
            get {
                return ResourceManager.GetString("txt_center", resourceCulture);
            }
        }

        internal static string txt_certificate_number {
            get {
                return ResourceManager.GetString("txt_certificate_number", resourceCulture);
            }
        }

        internal static string txt_circle {
            get {
                return ResourceManager.GetString("txt_circle", resourceCulture);
            }
        }

        internal static string txt_circle_properties {
            get {
                return ResourceManager.GetString("txt_circle_properties", resourceCulture);
            }
        }
        
        internal static string txt_circle_with_twist {
            get {
                return ResourceManager.GetString("txt_circle_with_twist", resourceCulture);
            }
        }
        
        internal static string txt_circles {
            get {
                return ResourceManager.GetString("txt_circles", resourceCulture);
            }
        }
        
        internal static string txt_close {
            get {
                return ResourceManager.GetString("txt_close", resourceCulture);
            }
        }

        internal static string txt_close_application {
            get {
                return ResourceManager.GetString("txt_close_application", resourceCulture);
            }
        }

        internal static string txt_closed {
            get {
                return ResourceManager.GetString("txt_closed", resourceCulture);
            }
        }

        internal static string txt_closing_error {
            get {
                return ResourceManager.GetString("txt_closing_error", resourceCulture);
            }
        }

        internal static string txt_closing_error_longitudinal {
            get {
                return ResourceManager.GetString("txt_closing_error_longitudinal", resourceCulture);
            }
        }

        internal static string txt_closing_error_transversal {
            get {
                return ResourceManager.GetString("txt_closing_error_transversal", resourceCulture);
            }
        }

        internal static string txt_commands {
            get {
                return ResourceManager.GetString("txt_commands", resourceCulture);
            }
        }
        
        internal static string txt_company {
            get {
                return ResourceManager.GetString("txt_company", resourceCulture);
            }
        }
        
        internal static string txt_completed {
            get {
                return ResourceManager.GetString("txt_completed", resourceCulture);
            }
        }
        
        internal static string txt_complex_figure {
            get {
                return ResourceManager.GetString("txt_complex_figure", resourceCulture);
            }
        }
        
        internal static string txt_condition {
            get {
                return ResourceManager.GetString("txt_condition", resourceCulture);
            }
        }

        internal static string txt_configuration {
            get {
                return ResourceManager.GetString("txt_configuration", resourceCulture);
            }
        }

        internal static string txt_confirm {
            get {
                return ResourceManager.GetString("txt_confirm", resourceCulture);
            }
        }

        internal static string txt_confirm_incomplete_measurement {
            get {
                return ResourceManager.GetString("txt_confirm_incomplete_measurement", resourceCulture);
            }
        }

        internal static string txt_console_input {
            get {
                return ResourceManager.GetString("txt_console_input", resourceCulture);
            }
        }
        
        internal static string txt_content {
            get {
                return ResourceManager.GetString("txt_content", resourceCulture);
            }
        }
        
        internal static string txt_content_type {
            get {
                return ResourceManager.GetString("txt_content_type", resourceCulture);
            }
        }

        internal static string txt_continue {
            get {
                return ResourceManager.GetString("txt_continue", resourceCulture);
            }
        }
        
        internal static string txt_continue_measurement {
            get {
                return ResourceManager.GetString("txt_continue_measurement", resourceCulture);
            }
        }

        internal static string txt_copy {
            get {
                return ResourceManager.GetString("txt_copy", resourceCulture);
            }
        }

        internal static string txt_correction {
            get {
                return ResourceManager.GetString("txt_correction", resourceCulture);
            }
        }

        internal static string txt_cost_centre {
            get {
                return ResourceManager.GetString("txt_cost_centre", resourceCulture);
            }
        }
        
        internal static string txt_counter {
            get {
                return ResourceManager.GetString("txt_counter", resourceCulture);
            }
        }

        internal static string txt_create_licence {
            get {
                return ResourceManager.GetString("txt_create_licence", resourceCulture);
            }
        }
        
        internal static string txt_create_new_empty_report {
            get {
                return ResourceManager.GetString("txt_create_new_empty_report", resourceCulture);
            }
        }
        
        internal static string txt_create_report_based_on_existing_report {
            get {
                return ResourceManager.GetString("txt_create_report_based_on_existing_report", resourceCulture);
            }
        }

        internal static string txt_creation_date_time {
            get {
                return ResourceManager.GetString("txt_creation_date_time", resourceCulture);
            }
        }
        
        internal static string txt_current_figure {
            get {
                return ResourceManager.GetString("txt_current_figure", resourceCulture);
            }
        }

        internal static string txt_current_position {
            get {
                return ResourceManager.GetString("txt_current_position", resourceCulture);
            }
        }

        internal static string txt_current_protection_type {
            get {
                return ResourceManager.GetString("txt_current_protection_type", resourceCulture);
            }
        }
        
        internal static string txt_current_step {
            get {
                return ResourceManager.GetString("txt_current_step", resourceCulture);
            }
        }

        internal static string txt_customer {
            get {
                return ResourceManager.GetString("txt_customer", resourceCulture);
            }
        }
        
        internal static string txt_cut {
            get {
                return ResourceManager.GetString("txt_cut", resourceCulture);
            }
        }
        
        internal static string txt_d {
            get {
                return ResourceManager.GetString("txt_d", resourceCulture);
            }
        }
        
        internal static string txt_data_export_completed {
            get {
                return ResourceManager.GetString("txt_data_export_completed", resourceCulture);
            }
        }
        
        internal static string txt_data_import_completed {
            get {
                return ResourceManager.GetString("txt_data_import_completed", resourceCulture);
            }
        }
        
        internal static string txt_database_value {
            get {
                return ResourceManager.GetString("txt_database_value", resourceCulture);
            }
        }
        
        internal static string txt_database_version {
            get {
                return ResourceManager.GetString("txt_database_version", resourceCulture);
            }
        }

        internal static string txt_definition_lines {
            get {
                return ResourceManager.GetString("txt_definition_lines", resourceCulture);
            }
        }
        
        internal static string txt_definition_measurement_figure {
            get {
                return ResourceManager.GetString("txt_definition_measurement_figure", resourceCulture);
            }
        }

        internal static string txt_definition_measurement_object {
            get {
                return ResourceManager.GetString("txt_definition_measurement_object", resourceCulture);
            }
        }

        internal static string txt_definition_measurement_surface {
            get {
                return ResourceManager.GetString("txt_definition_measurement_surface", resourceCulture);
            }
        }

        internal static string txt_definition_measurement_task {
            get {
                return ResourceManager.GetString("txt_definition_measurement_task", resourceCulture);
            }
        }

        internal static string txt_delete {
            get {
                return ResourceManager.GetString("txt_delete", resourceCulture);
            }
        }

        internal static string txt_description {
            get {
                return ResourceManager.GetString("txt_description", resourceCulture);
            }
        }

        internal static string txt_details {
            get {
                return ResourceManager.GetString("txt_details", resourceCulture);
            }
        }

        internal static string txt_determined_by_measurement {
            get {
                return ResourceManager.GetString("txt_determined_by_measurement", resourceCulture);
            }
        }
        
        internal static string txt_deviation {
            get {
                return ResourceManager.GetString("txt_deviation", resourceCulture);
            }
        }
        
        internal static string txt_deviation_from_the_true_vertical {
            get {
                return ResourceManager.GetString("txt_deviation_from_the_true_vertical", resourceCulture);
            }
        }

        internal static string txt_deviation_reference {
            get {
                return ResourceManager.GetString("txt_deviation_reference", resourceCulture);
            }
        }
        
        internal static string txt_deviation_second_line {
            get {
                return ResourceManager.GetString("txt_deviation_second_line", resourceCulture);
            }
        }
        
        internal static string txt_deviation_second_line_to_reference_end_points {
            get {
                return ResourceManager.GetString("txt_deviation_second_line_to_reference_end_points", resourceCulture);
            }
        }
        
        internal static string txt_deviation_second_line_to_reference_iso1101 {
            get {
                return ResourceManager.GetString("txt_deviation_second_line_to_reference_iso1101", resourceCulture);
            }
        }
        
        internal static string txt_deviation_second_line_to_reference_linear_regression {
            get {
                return ResourceManager.GetString("txt_deviation_second_line_to_reference_linear_regression", resourceCulture);
            }
        }
        
        internal static string txt_device_configuration {
            get {
                return ResourceManager.GetString("txt_device_configuration", resourceCulture);
            }
        }
        
        internal static string txt_device_management {
            get {
                return ResourceManager.GetString("txt_device_management", resourceCulture);
            }
        }
        
        internal static string txt_device_max_address {
            get {
                return ResourceManager.GetString("txt_device_max_address", resourceCulture);
            }
        }
        
        internal static string txt_device_min_address {
            get {
                return ResourceManager.GetString("txt_device_min_address", resourceCulture);
            }
        }
        
        internal static string txt_devices {
            get {
                return ResourceManager.GetString("txt_devices", resourceCulture);
            }
        }
        
        internal static string txt_diagonal {
            get {
                return ResourceManager.GetString("txt_diagonal", resourceCulture);
            }
        }
        
        internal static string txt_diagram_cube_back_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_back_text", resourceCulture);
            }
        }
        
        internal static string txt_diagram_cube_bottom_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_bottom_text", resourceCulture);
            }
        }
        
        internal static string txt_diagram_cube_front_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_front_text", resourceCulture);
            }
        }
        
        internal static string txt_diagram_cube_left_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_left_text", resourceCulture);
            }
        }
        
        internal static string txt_diagram_cube_right_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_right_text", resourceCulture);
            }
        }
        
        internal static string txt_diagram_cube_top_text {
            get {
                return ResourceManager.GetString("txt_diagram_cube_top_text", resourceCulture);
            }
        }
        
        internal static string txt_diameter {
            get {
                return ResourceManager.GetString("txt_diameter", resourceCulture);
            }
        }
        
        internal static string txt_dimension {
            get {
                return ResourceManager.GetString("txt_dimension", resourceCulture);
            }
        }
        
        internal static string txt_dimensions {
            get {
                return ResourceManager.GetString("txt_dimensions", resourceCulture);
            }
        }

        internal static string txt_disable_debug_logging {
            get {
                return ResourceManager.GetString("txt_disable_debug_logging", resourceCulture);
            }
        }
        
        internal static string txt_distance_between_guideways {
            get {
                return ResourceManager.GetString("txt_distance_between_guideways", resourceCulture);
            }
        }
        
        internal static string txt_dongle {
            get {
                return ResourceManager.GetString("txt_dongle", resourceCulture);
            }
        }
        
        internal static string txt_double_circle {
            get {
                return ResourceManager.GetString("txt_double_circle", resourceCulture);
            }
        }
        
        internal static string txt_edge_distance {
            get {
                return ResourceManager.GetString("txt_edge_distance", resourceCulture);
            }
        }

        internal static string txt_edge_distance_longitudinal {
            get {
                return ResourceManager.GetString("txt_edge_distance_longitudinal", resourceCulture);
            }
        }

        internal static string txt_edge_distance_transversal {
            get {
                return ResourceManager.GetString("txt_edge_distance_transversal", resourceCulture);
            }
        }

        internal static string txt_edit {
            get {
                return ResourceManager.GetString("txt_edit", resourceCulture);
            }
        }

        internal static string txt_enable_debug_logging {
            get {
                return ResourceManager.GetString("txt_enable_debug_logging", resourceCulture);
            }
        }
        
        internal static string txt_end_date_time {
            get {
                return ResourceManager.GetString("txt_end_date_time", resourceCulture);
            }
        }

        internal static string txt_end_points {
            get {
                return ResourceManager.GetString("txt_end_points", resourceCulture);
            }
        }
        
        internal static string txt_error {
            get {
                return ResourceManager.GetString("txt_error", resourceCulture);
            }
        }

        internal static string txt_evaluate_as_line {
            get {
                return ResourceManager.GetString("txt_evaluate_as_line", resourceCulture);
            }
        }

        internal static string txt_evaluate_as_surface {
            get {
                return ResourceManager.GetString("txt_evaluate_as_surface", resourceCulture);
            }
        }
        
        internal static string txt_evaluation {
            get {
                return ResourceManager.GetString("txt_evaluation", resourceCulture);
            }
        }

        internal static string txt_evaluation_selected_line {
            get {
                return ResourceManager.GetString("txt_evaluation_selected_line", resourceCulture);
            }
        }
        
        internal static string txt_exit {
            get {
                return ResourceManager.GetString("txt_exit", resourceCulture);
            }
        }
        
        internal static string txt_expiration_date {
            get {
                return ResourceManager.GetString("txt_expiration_date", resourceCulture);
            }
        }
        
        internal static string txt_export {
            get {
                return ResourceManager.GetString("txt_export", resourceCulture);
            }
        }
        
        internal static string txt_exporting_data {
            get {
                return ResourceManager.GetString("txt_exporting_data", resourceCulture);
            }
        }
        
        internal static string txt_figure {
            get {
                return ResourceManager.GetString("txt_figure", resourceCulture);
            }
        }
        
        internal static string txt_figure_name {
            get {
                return ResourceManager.GetString("txt_figure_name", resourceCulture);
            }
        }
        
        internal static string txt_figure_number {
            get {
                return ResourceManager.GetString("txt_figure_number", resourceCulture);
            }
        }

        internal static string txt_figure_properties {
            get {
                return ResourceManager.GetString("txt_figure_properties", resourceCulture);
            }
        }
        
        internal static string txt_figure_selector {
            get {
                return ResourceManager.GetString("txt_figure_selector", resourceCulture);
            }
        }

        internal static string txt_filter {
            get {
                return ResourceManager.GetString("txt_filter", resourceCulture);
            }
        }
        
        internal static string txt_first_name {
            get {
                return ResourceManager.GetString("txt_first_name", resourceCulture);
            }
        }
        
        internal static string txt_flatness {
            get {
                return ResourceManager.GetString("txt_flatness", resourceCulture);
            }
        }
        
        internal static string txt_flatness_quality {
            get {
                return ResourceManager.GetString("txt_flatness_quality", resourceCulture);
            }
        }
        
        internal static string txt_flatness_standards {
            get {
                return ResourceManager.GetString("txt_flatness_standards", resourceCulture);
            }
        }
        
        internal static string txt_font {
            get {
                return ResourceManager.GetString("txt_font", resourceCulture);
            }
        }
        
        internal static string txt_format {
            get {
                return ResourceManager.GetString("txt_format", resourceCulture);
            }
        }
        
        internal static string txt_front {
            get {
                return ResourceManager.GetString("txt_front", resourceCulture);
            }
        }
        
        internal static string txt_front_view {
            get {
                return ResourceManager.GetString("txt_front_view", resourceCulture);
            }
        }
        
        internal static string txt_full_scan {
            get {
                return ResourceManager.GetString("txt_full_scan", resourceCulture);
            }
        }
        
        internal static string txt_general_overview {
            get {
                return ResourceManager.GetString("txt_general_overview", resourceCulture);
            }
        }
        
        internal static string txt_general_settings {
            get {
                return ResourceManager.GetString("txt_general_settings", resourceCulture);
            }
        }

        internal static string txt_getting_stable_value_failed {
            get {
                return ResourceManager.GetString("txt_getting_stable_value_failed", resourceCulture);
            }
        }

        internal static string txt_grid_proposal {
            get {
                return ResourceManager.GetString("txt_grid_proposal", resourceCulture);
            }
        }
        
        internal static string txt_guide_way {
            get {
                return ResourceManager.GetString("txt_guide_way", resourceCulture);
            }
        }
        
        internal static string txt_guide_ways {
            get {
                return ResourceManager.GetString("txt_guide_ways", resourceCulture);
            }
        }

        internal static string txt_height {
            get {
                return ResourceManager.GetString("txt_height", resourceCulture);
            }
        }

        internal static string txt_help {
            get {
                return ResourceManager.GetString("txt_help", resourceCulture);
            }
        }

        internal static string txt_help_enable_debug_logging {
            get {
                return ResourceManager.GetString("txt_help_enable_debug_logging", resourceCulture);
            }
        }

        internal static string txt_help_save_application_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_application_log_file", resourceCulture);
            }
        }

        internal static string txt_help_save_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_log_file", resourceCulture);
            }
        }
        
        internal static string txt_help_save_wybus_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_wybus_log_file", resourceCulture);
            }
        }
        
        internal static string txt_help_save_wylerspec_log_file {
            get {
                return ResourceManager.GetString("txt_help_save_wylerspec_log_file", resourceCulture);
            }
        }
        
        internal static string txt_help_send_log_file_by_email {
            get {
                return ResourceManager.GetString("txt_help_send_log_file_by_email", resourceCulture);
            }
        }
        
        internal static string txt_help_show_application_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_application_log_entries", resourceCulture);
            }
        }
        
        internal static string txt_help_show_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_log_entries", resourceCulture);
            }
        }
        
        internal static string txt_help_show_wybus_ini_file {
            get {
                return ResourceManager.GetString("txt_help_show_wybus_ini_file", resourceCulture);
            }
        }
        
        internal static string txt_help_show_wybus_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_wybus_log_entries", resourceCulture);
            }
        }
        
        internal static string txt_help_show_wylerspec_log_entries {
            get {
                return ResourceManager.GetString("txt_help_show_wylerspec_log_entries", resourceCulture);
            }
        }
        
        internal static string txt_highest_point {
            get {
                return ResourceManager.GetString("txt_highest_point", resourceCulture);
            }
        }
        
        internal static string txt_horizontal {
            get {
                return ResourceManager.GetString("txt_horizontal", resourceCulture);
            }
        }

        internal static string txt_horizontal_line_on_measuring_plate {
            get {
                return ResourceManager.GetString("txt_horizontal_line_on_measuring_plate", resourceCulture);
            }
        }
        
        internal static string txt_humidity {
            get {
                return ResourceManager.GetString("txt_humidity", resourceCulture);
            }
        }

        internal static string txt_image {
            get {
                return ResourceManager.GetString("txt_image", resourceCulture);
            }
        }
        
        internal static string txt_import {
            get {
                return ResourceManager.GetString("txt_import", resourceCulture);
            }
        }
        
        internal static string txt_import_export {
            get {
                return ResourceManager.GetString("txt_import_export", resourceCulture);
            }
        }
        
        internal static string txt_importing_data {
            get {
                return ResourceManager.GetString("txt_importing_data", resourceCulture);
            }
        }
        
        internal static string txt_inclination {
            get {
                return ResourceManager.GetString("txt_inclination", resourceCulture);
            }
        }

        internal static string txt_increase_max_standard_deviation {
            get {
                return ResourceManager.GetString("txt_increase_max_standard_deviation", resourceCulture);
            }
        }

        internal static string txt_increase_max_standard_error {
            get {
                return ResourceManager.GetString("txt_increase_max_standard_error", resourceCulture);
            }
        }
        
        internal static string txt_increase_scatter_limit {
            get {
                return ResourceManager.GetString("txt_increase_scatter_limit", resourceCulture);
            }
        }
        
        internal static string txt_index_of_correction {
            get {
                return ResourceManager.GetString("txt_index_of_correction", resourceCulture);
            }
        }
        
        internal static string txt_inner_angle {
            get {
                return ResourceManager.GetString("txt_inner_angle", resourceCulture);
            }
        }
        
        internal static string txt_inner_diameter {
            get {
                return ResourceManager.GetString("txt_inner_diameter", resourceCulture);
            }
        }

        internal static string txt_insert_script_expression {
            get {
                return ResourceManager.GetString("txt_insert_script_expression", resourceCulture);
            }
        }
        
        internal static string txt_inside {
            get {
                return ResourceManager.GetString("txt_inside", resourceCulture);
            }
        }
        
        internal static string txt_installation_site {
            get {
                return ResourceManager.GetString("txt_installation_site", resourceCulture);
            }
        }
        
        internal static string txt_instrument_angular_error {
            get {
                return ResourceManager.GetString("txt_instrument_angular_error", resourceCulture);
            }
        }

        internal static string txt_internet {
            get {
                return ResourceManager.GetString("txt_internet", resourceCulture);
            }
        }

        internal static string txt_is_absolute {
            get {
                return ResourceManager.GetString("txt_is_absolute", resourceCulture);
            }
        }
        
        internal static string txt_iso_1101 {
            get {
                return ResourceManager.GetString("txt_iso_1101", resourceCulture);
            }
        }

        internal static string txt_jig {
            get {
                return ResourceManager.GetString("txt_jig", resourceCulture);
            }
        }

        internal static string txt_jig_angular_device {
            get {
                return ResourceManager.GetString("txt_jig_angular_device", resourceCulture);
            }
        }

        internal static string txt_jig_triangle_center {
            get {
                return ResourceManager.GetString("txt_jig_triangle_center", resourceCulture);
            }
        }

        internal static string txt_jig_triangle_left {
            get {
                return ResourceManager.GetString("txt_jig_triangle_left", resourceCulture);
            }
        }

        internal static string txt_jig_triangle_right {
            get {
                return ResourceManager.GetString("txt_jig_triangle_right", resourceCulture);
            }
        }
        
        internal static string txt_known_devices {
            get {
                return ResourceManager.GetString("txt_known_devices", resourceCulture);
            }
        }
        
        internal static string txt_landscape {
            get {
                return ResourceManager.GetString("txt_landscape", resourceCulture);
            }
        }

        internal static string txt_language {
            get {
                return ResourceManager.GetString("txt_language", resourceCulture);
            }
        }
        
        internal static string txt_large_icons {
            get {
                return ResourceManager.GetString("txt_large_icons", resourceCulture);
            }
        }
        
        internal static string txt_laser_error_has_occured {
            get {
                return ResourceManager.GetString("txt_laser_error_has_occured", resourceCulture);
            }
        }

        internal static string txt_last_name {
            get {
                return ResourceManager.GetString("txt_last_name", resourceCulture);
            }
        }
        
        internal static string txt_last_offset {
            get {
                return ResourceManager.GetString("txt_last_offset", resourceCulture);
            }
        }

        internal static string txt_left {
            get {
                return ResourceManager.GetString("txt_left", resourceCulture);
            }
        }
        
        internal static string txt_left_margin {
            get {
                return ResourceManager.GetString("txt_left_margin", resourceCulture);
            }
        }
        
        internal static string txt_left_view {
            get {
                return ResourceManager.GetString("txt_left_view", resourceCulture);
            }
        }
        
        internal static string txt_length {
            get {
                return ResourceManager.GetString("txt_length", resourceCulture);
            }
        }

        internal static string txt_length_unit {
            get {
                return ResourceManager.GetString("txt_length_unit", resourceCulture);
            }
        }
        
        internal static string txt_length_unit_format {
            get {
                return ResourceManager.GetString("txt_length_unit_format", resourceCulture);
            }
        }

        internal static string txt_licence_information {
            get {
                return ResourceManager.GetString("txt_licence_information", resourceCulture);
            }
        }

        internal static string txt_licence_maintenance {
            get {
                return ResourceManager.GetString("txt_licence_maintenance", resourceCulture);
            }
        }

        internal static string txt_licence_state {
            get {
                return ResourceManager.GetString("txt_licence_state", resourceCulture);
            }
        }

        internal static string txt_licence_type {
            get {
                return ResourceManager.GetString("txt_licence_type", resourceCulture);
            }
        }

        internal static string txt_license_overview {
            get {
                return ResourceManager.GetString("txt_license_overview", resourceCulture);
            }
        }

        internal static string txt_line {
            get {
                return ResourceManager.GetString("txt_line", resourceCulture);
            }
        }
        
        internal static string txt_line_count_longitudinal {
            get {
                return ResourceManager.GetString("txt_line_count_longitudinal", resourceCulture);
            }
        }

        internal static string txt_line_count_transversal {
            get {
                return ResourceManager.GetString("txt_line_count_transversal", resourceCulture);
            }
        }

        internal static string txt_line_with_twist {
            get {
                return ResourceManager.GetString("txt_line_with_twist", resourceCulture);
            }
        }
        
        internal static string txt_linear_regression {
            get {
                return ResourceManager.GetString("txt_linear_regression", resourceCulture);
            }
        }
        
        internal static string txt_lines_and_parallels {
            get {
                return ResourceManager.GetString("txt_lines_and_parallels", resourceCulture);
            }
        }
        
        internal static string txt_lines_and_parallels_with_twist {
            get {
                return ResourceManager.GetString("txt_lines_and_parallels_with_twist", resourceCulture);
            }
        }

        internal static string txt_load_measurement_data {
            get {
                return ResourceManager.GetString("txt_load_measurement_data", resourceCulture);
            }
        }

        internal static string txt_load_template {
            get {
                return ResourceManager.GetString("txt_load_template", resourceCulture);
            }
        }

        internal static string txt_loading_data {
            get {
                return ResourceManager.GetString("txt_loading_data", resourceCulture);
            }
        }

        internal static string txt_location {
            get {
                return ResourceManager.GetString("txt_location", resourceCulture);
            }
        }
        
        internal static string txt_longitudinal {
            get {
                return ResourceManager.GetString("txt_longitudinal", resourceCulture);
            }
        }

        internal static string txt_lowest_point {
            get {
                return ResourceManager.GetString("txt_lowest_point", resourceCulture);
            }
        }
        
        internal static string txt_machine_type {
            get {
                return ResourceManager.GetString("txt_machine_type", resourceCulture);
            }
        }
        
        internal static string txt_manufacturer {
            get {
                return ResourceManager.GetString("txt_manufacturer", resourceCulture);
            }
        }

        internal static string txt_material {
            get {
                return ResourceManager.GetString("txt_material", resourceCulture);
            }
        }
        
        internal static string txt_max_deviation {
            get {
                return ResourceManager.GetString("txt_max_deviation", resourceCulture);
            }
        }

        internal static string txt_max_deviation_diagonal {
            get {
                return ResourceManager.GetString("txt_max_deviation_diagonal", resourceCulture);
            }
        }

        internal static string txt_max_deviation_longitudinal {
            get {
                return ResourceManager.GetString("txt_max_deviation_longitudinal", resourceCulture);
            }
        }

        internal static string txt_max_deviation_reference {
            get {
                return ResourceManager.GetString("txt_max_deviation_reference", resourceCulture);
            }
        }

        internal static string txt_max_deviation_second_line {
            get {
                return ResourceManager.GetString("txt_max_deviation_second_line", resourceCulture);
            }
        }

        internal static string txt_max_deviation_transversal {
            get {
                return ResourceManager.GetString("txt_max_deviation_transversal", resourceCulture);
            }
        }
        
        internal static string txt_max_error {
            get {
                return ResourceManager.GetString("txt_max_error", resourceCulture);
            }
        }

        internal static string txt_max_slope {
            get {
                return ResourceManager.GetString("txt_max_slope", resourceCulture);
            }
        }
        
        internal static string txt_max_standard_deviation {
            get {
                return ResourceManager.GetString("txt_max_standard_deviation", resourceCulture);
            }
        }

        internal static string txt_max_standard_error {
            get {
                return ResourceManager.GetString("txt_max_standard_error", resourceCulture);
            }
        }

        internal static string txt_measure {
            get {
                return ResourceManager.GetString("txt_measure", resourceCulture);
            }
        }

        internal static string txt_measure_again {
            get {
                return ResourceManager.GetString("txt_measure_again", resourceCulture);
            }
        }

        internal static string txt_measure_alignment {
            get {
                return ResourceManager.GetString("txt_measure_alignment", resourceCulture);
            }
        }
        
        internal static string txt_measure_twist {
            get {
                return ResourceManager.GetString("txt_measure_twist", resourceCulture);
            }
        }
        
        internal static string txt_measure_yaw {
            get {
                return ResourceManager.GetString("txt_measure_yaw", resourceCulture);
            }
        }
        
        internal static string txt_measured_absolute {
            get {
                return ResourceManager.GetString("txt_measured_absolute", resourceCulture);
            }
        }
        
        internal static string txt_measurement {
            get {
                return ResourceManager.GetString("txt_measurement", resourceCulture);
            }
        }

        internal static string txt_measurement_base_flex_calsaria {
            get {
                return ResourceManager.GetString("txt_measurement_base_flex_calsaria", resourceCulture);
            }
        }

        internal static string txt_measurement_base_three_points {
            get {
                return ResourceManager.GetString("txt_measurement_base_three_points", resourceCulture);
            }
        }

        internal static string txt_measurement_base_calsaria {
            get {
                return ResourceManager.GetString("txt_measurement_base_calsaria", resourceCulture);
            }
        }
        
        internal static string txt_measurement_description {
            get {
                return ResourceManager.GetString("txt_measurement_description", resourceCulture);
            }
        }
        
        internal static string txt_measurement_device {
            get {
                return ResourceManager.GetString("txt_measurement_device", resourceCulture);
            }
        }
        
        internal static string txt_measurement_device_rotary_plate {
            get {
                return ResourceManager.GetString("txt_measurement_device_rotary_plate", resourceCulture);
            }
        }
        
        internal static string txt_measurement_device_spindle {
            get {
                return ResourceManager.GetString("txt_measurement_device_spindle", resourceCulture);
            }
        }
        
        internal static string txt_measurement_direction {
            get {
                return ResourceManager.GetString("txt_measurement_direction", resourceCulture);
            }
        }
        
        internal static string txt_measurement_engineer_name {
            get {
                return ResourceManager.GetString("txt_measurement_engineer_name", resourceCulture);
            }
        }
        
        internal static string txt_measurement_jig {
            get {
                return ResourceManager.GetString("txt_measurement_jig", resourceCulture);
            }
        }
        
        internal static string txt_measurement_name {
            get {
                return ResourceManager.GetString("txt_measurement_name", resourceCulture);
            }
        }
        
        internal static string txt_measurement_parameters {
            get {
                return ResourceManager.GetString("txt_measurement_parameters", resourceCulture);
            }
        }
        
        internal static string txt_measurement_pattern_load {
            get {
                return ResourceManager.GetString("txt_measurement_pattern_load", resourceCulture);
            }
        }
        
        internal static string txt_measurement_pattern_new {
            get {
                return ResourceManager.GetString("txt_measurement_pattern_new", resourceCulture);
            }
        }
        
        internal static string txt_measurement_results {
            get {
                return ResourceManager.GetString("txt_measurement_results", resourceCulture);
            }
        }
        
        internal static string txt_measurement_settings {
            get {
                return ResourceManager.GetString("txt_measurement_settings", resourceCulture);
            }
        }

        internal static string txt_measurement_templates {
            get {
                return ResourceManager.GetString("txt_measurement_templates", resourceCulture);
            }
        }
        
        internal static string txt_measuring_base {
            get {
                return ResourceManager.GetString("txt_measuring_base", resourceCulture);
            }
        }
        
        internal static string txt_measuring_beam {
            get {
                return ResourceManager.GetString("txt_measuring_beam", resourceCulture);
            }
        }

        internal static string txt_measuring_parameters {
            get {
                return ResourceManager.GetString("txt_measuring_parameters", resourceCulture);
            }
        }

        internal static string txt_measuring_pattern {
            get {
                return ResourceManager.GetString("txt_measuring_pattern", resourceCulture);
            }
        }

        internal static string txt_measuring_surface {
            get {
                return ResourceManager.GetString("txt_measuring_surface", resourceCulture);
            }
        }
        
        internal static string txt_measuring_table {
            get {
                return ResourceManager.GetString("txt_measuring_table", resourceCulture);
            }
        }

        internal static string txt_merge_databases {
            get {
                return ResourceManager.GetString("txt_merge_databases", resourceCulture);
            }
        }

        internal static string txt_module {
            get {
                return ResourceManager.GetString("txt_module", resourceCulture);
            }
        }

        internal static string txt_more {
            get {
                return ResourceManager.GetString("txt_more", resourceCulture);
            }
        }

        internal static string txt_more_grid_proposal {
            get {
                return ResourceManager.GetString("txt_more_grid_proposal", resourceCulture);
            }
        }
        
        internal static string txt_more_settings {
            get {
                return ResourceManager.GetString("txt_more_settings", resourceCulture);
            }
        }
        
        internal static string txt_move_reference {
            get {
                return ResourceManager.GetString("txt_move_reference", resourceCulture);
            }
        }
        
        internal static string txt_movin_workpiece {
            get {
                return ResourceManager.GetString("txt_movin_workpiece", resourceCulture);
            }
        }
        
        internal static string txt_moving_tool {
            get {
                return ResourceManager.GetString("txt_moving_tool", resourceCulture);
            }
        }
        
        internal static string txt_moving_workpiece {
            get {
                return ResourceManager.GetString("txt_moving_workpiece", resourceCulture);
            }
        }
        
        internal static string txt_multi_axis_measurement {
            get {
                return ResourceManager.GetString("txt_multi_axis_measurement", resourceCulture);
            }
        }

        internal static string txt_must_enter_template_name {
            get {
                return ResourceManager.GetString("txt_must_enter_template_name", resourceCulture);
            }
        }

        internal static string txt_my_devices {
            get {
                return ResourceManager.GetString("txt_my_devices", resourceCulture);
            }
        }

        internal static string txt_name {
            get {
                return ResourceManager.GetString("txt_name", resourceCulture);
            }
        }
        
        internal static string txt_never {
            get {
                return ResourceManager.GetString("txt_never", resourceCulture);
            }
        }

        internal static string txt_new {
            get {
                return ResourceManager.GetString("txt_new", resourceCulture);
            }
        }
        
        internal static string txt_next_web_access {
            get {
                return ResourceManager.GetString("txt_next_web_access", resourceCulture);
            }
        }

        internal static string txt_no {
            get {
                return ResourceManager.GetString("txt_no", resourceCulture);
            }
        }

        internal static string txt_no_connection_to_measurement_device {
            get {
                return ResourceManager.GetString("txt_no_connection_to_measurement_device", resourceCulture);
            }
        }

        internal static string txt_no_expiration_date {
            get {
                return ResourceManager.GetString("txt_no_expiration_date", resourceCulture);
            }
        }

        internal static string txt_no_figure_selected {
            get {
                return ResourceManager.GetString("txt_no_figure_selected", resourceCulture);
            }
        }

        internal static string txt_no_measurement_devices {
            get {
                return ResourceManager.GetString("txt_no_measurement_devices", resourceCulture);
            }
        }

        internal static string txt_no_proposal_for_this_length {
            get {
                return ResourceManager.GetString("txt_no_proposal_for_this_length", resourceCulture);
            }
        }

        internal static string txt_no_proposal_for_this_width {
            get {
                return ResourceManager.GetString("txt_no_proposal_for_this_width", resourceCulture);
            }
        }

        internal static string txt_no_start_date {
            get {
                return ResourceManager.GetString("txt_no_start_date", resourceCulture);
            }
        }

        internal static string txt_none {
            get {
                return ResourceManager.GetString("txt_none", resourceCulture);
            }
        }
        
        internal static string txt_not_active {
            get {
                return ResourceManager.GetString("txt_not_active", resourceCulture);
            }
        }
        
        internal static string txt_not_set {
            get {
                return ResourceManager.GetString("txt_not_set", resourceCulture);
            }
        }
        
        internal static string txt_not_supported {
            get {
                return ResourceManager.GetString("txt_not_supported", resourceCulture);
            }
        }

        internal static string txt_number_of_machine_element_movements {
            get {
                return ResourceManager.GetString("txt_number_of_machine_element_movements", resourceCulture);
            }
        }
        
        internal static string txt_number_of_measurements {
            get {
                return ResourceManager.GetString("txt_number_of_measurements", resourceCulture);
            }
        }
        
        internal static string txt_number_of_measuring_steps {
            get {
                return ResourceManager.GetString("txt_number_of_measuring_steps", resourceCulture);
            }
        }
        
        internal static string txt_number_of_tool_workpiece_steps {
            get {
                return ResourceManager.GetString("txt_number_of_tool_workpiece_steps", resourceCulture);
            }
        }
        
        internal static string txt_object {
            get {
                return ResourceManager.GetString("txt_object", resourceCulture);
            }
        }

        internal static string txt_object_length {
            get {
                return ResourceManager.GetString("txt_object_length", resourceCulture);
            }
        }

        internal static string txt_object_width {
            get {
                return ResourceManager.GetString("txt_object_width", resourceCulture);
            }
        }

        internal static string txt_offset {
            get {
                return ResourceManager.GetString("txt_offset", resourceCulture);
            }
        }

        internal static string txt_ok {
            get {
                return ResourceManager.GetString("txt_ok", resourceCulture);
            }
        }
        
        internal static string txt_optical_measurement_device {
            get {
                return ResourceManager.GetString("txt_optical_measurement_device", resourceCulture);
            }
        }

        internal static string txt_options {
            get {
                return ResourceManager.GetString("txt_options", resourceCulture);
            }
        }
        
        internal static string txt_order {
            get {
                return ResourceManager.GetString("txt_order", resourceCulture);
            }
        }
        
        internal static string txt_orientation {
            get {
                return ResourceManager.GetString("txt_orientation", resourceCulture);
            }
        }
        
        internal static string txt_outer_angle {
            get {
                return ResourceManager.GetString("txt_outer_angle", resourceCulture);
            }
        }
        
        internal static string txt_outer_diameter {
            get {
                return ResourceManager.GetString("txt_outer_diameter", resourceCulture);
            }
        }
        
        internal static string txt_outside {
            get {
                return ResourceManager.GetString("txt_outside", resourceCulture);
            }
        }
        
        internal static string txt_overall_flatness {
            get {
                return ResourceManager.GetString("txt_overall_flatness", resourceCulture);
            }
        }
        
        internal static string txt_overwrite_existing_database {
            get {
                return ResourceManager.GetString("txt_overwrite_existing_database", resourceCulture);
            }
        }
        
        internal static string txt_overwrite_question {
            get {
                return ResourceManager.GetString("txt_overwrite_question", resourceCulture);
            }
        }

        internal static string txt_page {
            get {
                return ResourceManager.GetString("txt_page", resourceCulture);
            }
        }
        
        internal static string txt_page_width {
            get {
                return ResourceManager.GetString("txt_page_width", resourceCulture);
            }
        }
        
        internal static string txt_pages {
            get {
                return ResourceManager.GetString("txt_pages", resourceCulture);
            }
        }
        
        internal static string txt_parallelism {
            get {
                return ResourceManager.GetString("txt_parallelism", resourceCulture);
            }
        }
        
        internal static string txt_parallelism_error {
            get {
                return ResourceManager.GetString("txt_parallelism_error", resourceCulture);
            }
        }
        
        internal static string txt_parallelism_surfaces {
            get {
                return ResourceManager.GetString("txt_parallelism_surfaces", resourceCulture);
            }
        }
        
        internal static string txt_parallels {
            get {
                return ResourceManager.GetString("txt_parallels", resourceCulture);
            }
        }
        
        internal static string txt_parallels_with_twist {
            get {
                return ResourceManager.GetString("txt_parallels_with_twist", resourceCulture);
            }
        }
        
        internal static string txt_paste {
            get {
                return ResourceManager.GetString("txt_paste", resourceCulture);
            }
        }
        
        internal static string txt_pitch {
            get {
                return ResourceManager.GetString("txt_pitch", resourceCulture);
            }
        }
        
        internal static string txt_pitch_and_roll {
            get {
                return ResourceManager.GetString("txt_pitch_and_roll", resourceCulture);
            }
        }
        
        internal static string txt_please_select_protection_type {
            get {
                return ResourceManager.GetString("txt_please_select_protection_type", resourceCulture);
            }
        }
        
        internal static string txt_portrait {
            get {
                return ResourceManager.GetString("txt_portrait", resourceCulture);
            }
        }
        
        internal static string txt_pos_size_figure {
            get {
                return ResourceManager.GetString("txt_pos_size_figure", resourceCulture);
            }
        }

        internal static string txt_pos_size_object {
            get {
                return ResourceManager.GetString("txt_pos_size_object", resourceCulture);
            }
        }

        internal static string txt_position {
            get {
                return ResourceManager.GetString("txt_position", resourceCulture);
            }
        }
        
        internal static string txt_precision {
            get {
                return ResourceManager.GetString("txt_precision", resourceCulture);
            }
        }

        internal static string txt_predefined_value {
            get {
                return ResourceManager.GetString("txt_predefined_value", resourceCulture);
            }
        }
        
        internal static string txt_preview {
            get {
                return ResourceManager.GetString("txt_preview", resourceCulture);
            }
        }
        
        internal static string txt_print {
            get {
                return ResourceManager.GetString("txt_print", resourceCulture);
            }
        }

        internal static string txt_print_landscape_chart {
            get {
                return ResourceManager.GetString("txt_print_landscape_chart", resourceCulture);
            }
        }

        internal static string txt_print_measurement_data {
            get {
                return ResourceManager.GetString("txt_print_measurement_data", resourceCulture);
            }
        }

        internal static string txt_print_measurement_values {
            get {
                return ResourceManager.GetString("txt_print_measurement_values", resourceCulture);
            }
        }
        
        internal static string txt_print_on_first_page {
            get {
                return ResourceManager.GetString("txt_print_on_first_page", resourceCulture);
            }
        }

        internal static string txt_print_on_last_page {
            get {
                return ResourceManager.GetString("txt_print_on_last_page", resourceCulture);
            }
        }

        internal static string txt_print_setup {
            get {
                return ResourceManager.GetString("txt_print_setup", resourceCulture);
            }
        }

        internal static string txt_printing_language {
            get {
                return ResourceManager.GetString("txt_printing_language", resourceCulture);
            }
        }

        internal static string txt_product_code {
            get {
                return ResourceManager.GetString("txt_product_code", resourceCulture);
            }
        }
        
        internal static string txt_product_key {
            get {
                return ResourceManager.GetString("txt_product_key", resourceCulture);
            }
        }

        internal static string txt_quality_norm {
            get {
                return ResourceManager.GetString("txt_quality_norm", resourceCulture);
            }
        }

        internal static string txt_radius {
            get {
                return ResourceManager.GetString("txt_radius", resourceCulture);
            }
        }
        
        internal static string txt_reading_old_zero_offset {
            get {
                return ResourceManager.GetString("txt_reading_old_zero_offset", resourceCulture);
            }
        }
        
        internal static string txt_rear_view {
            get {
                return ResourceManager.GetString("txt_rear_view", resourceCulture);
            }
        }

        internal static string txt_rectangle {
            get {
                return ResourceManager.GetString("txt_rectangle", resourceCulture);
            }
        }
        
        internal static string txt_reference {
            get {
                return ResourceManager.GetString("txt_reference", resourceCulture);
            }
        }
        
        internal static string txt_reference_bottom {
            get {
                return ResourceManager.GetString("txt_reference_bottom", resourceCulture);
            }
        }

        internal static string txt_reference_device {
            get {
                return ResourceManager.GetString("txt_reference_device", resourceCulture);
            }
        }

        internal static string txt_reference_left {
            get {
                return ResourceManager.GetString("txt_reference_left", resourceCulture);
            }
        }
        
        internal static string txt_reference_line {
            get {
                return ResourceManager.GetString("txt_reference_line", resourceCulture);
            }
        }

        internal static string txt_reference_measurement {
            get {
                return ResourceManager.GetString("txt_reference_measurement", resourceCulture);
            }
        }

        internal static string txt_reference_right {
            get {
                return ResourceManager.GetString("txt_reference_right", resourceCulture);
            }
        }

        internal static string txt_reference_top {
            get {
                return ResourceManager.GetString("txt_reference_top", resourceCulture);
            }
        }
        
        internal static string txt_refresh {
            get {
                return ResourceManager.GetString("txt_refresh", resourceCulture);
            }
        }

        internal static string txt_remove_page {
            get {
                return ResourceManager.GetString("txt_remove_page", resourceCulture);
            }
        }

        internal static string txt_repeat {
            get {
                return ResourceManager.GetString("txt_repeat", resourceCulture);
            }
        }
        
        internal static string txt_repeat_measurement {
            get {
                return ResourceManager.GetString("txt_repeat_measurement", resourceCulture);
            }
        }

        internal static string txt_report_body {
            get {
                return ResourceManager.GetString("txt_report_body", resourceCulture);
            }
        }

        internal static string txt_report_footer {
            get {
                return ResourceManager.GetString("txt_report_footer", resourceCulture);
            }
        }

        internal static string txt_report_header {
            get {
                return ResourceManager.GetString("txt_report_header", resourceCulture);
            }
        }

        internal static string txt_report_template {
            get {
                return ResourceManager.GetString("txt_report_template", resourceCulture);
            }
        }
        
        internal static string txt_reset_to_default_values {
            get {
                return ResourceManager.GetString("txt_reset_to_default_values", resourceCulture);
            }
        }
        
        internal static string txt_restore {
            get {
                return ResourceManager.GetString("txt_restore", resourceCulture);
            }
        }

        internal static string txt_resulting_deviation_from_true_vertical {
            get {
                return ResourceManager.GetString("txt_resulting_deviation_from_true_vertical", resourceCulture);
            }
        }

        internal static string txt_resulting_inclination {
            get {
                return ResourceManager.GetString("txt_resulting_inclination", resourceCulture);
            }
        }

        internal static string txt_retry {
            get {
                return ResourceManager.GetString("txt_retry", resourceCulture);
            }
        }
        
        internal static string txt_reversal_measurement {
            get {
                return ResourceManager.GetString("txt_reversal_measurement", resourceCulture);
            }
        }
        
        internal static string txt_right {
            get {
                return ResourceManager.GetString("txt_right", resourceCulture);
            }
        }
        
        internal static string txt_right_margin {
            get {
                return ResourceManager.GetString("txt_right_margin", resourceCulture);
            }
        }
        
        internal static string txt_right_view {
            get {
                return ResourceManager.GetString("txt_right_view", resourceCulture);
            }
        }
        
        internal static string txt_roll {
            get {
                return ResourceManager.GetString("txt_roll", resourceCulture);
            }
        }
        
        internal static string txt_rotary_plate {
            get {
                return ResourceManager.GetString("txt_rotary_plate", resourceCulture);
            }
        }
        
        internal static string txt_rotating_machine_elements {
            get {
                return ResourceManager.GetString("txt_rotating_machine_elements", resourceCulture);
            }
        }
        
        internal static string txt_rotating_vertical_axis {
            get {
                return ResourceManager.GetString("txt_rotating_vertical_axis", resourceCulture);
            }
        }

        internal static string txt_save {
            get {
                return ResourceManager.GetString("txt_save", resourceCulture);
            }
        }
        
        internal static string txt_save_application_log_file {
            get {
                return ResourceManager.GetString("txt_save_application_log_file", resourceCulture);
            }
        }
        
        internal static string txt_save_as {
            get {
                return ResourceManager.GetString("txt_save_as", resourceCulture);
            }
        }
        
        internal static string txt_save_as_template {
            get {
                return ResourceManager.GetString("txt_save_as_template", resourceCulture);
            }
        }

        internal static string txt_save_log_file {
            get {
                return ResourceManager.GetString("txt_save_log_file", resourceCulture);
            }
        }

        internal static string txt_save_measurement_data {
            get {
                return ResourceManager.GetString("txt_save_measurement_data", resourceCulture);
            }
        }

        internal static string txt_save_wybus_log_file {
            get {
                return ResourceManager.GetString("txt_save_wybus_log_file", resourceCulture);
            }
        }

        internal static string txt_save_wylerspec_log_file {
            get {
                return ResourceManager.GetString("txt_save_wylerspec_log_file", resourceCulture);
            }
        }
        
        internal static string txt_saved {
            get {
                return ResourceManager.GetString("txt_saved", resourceCulture);
            }
        }

        internal static string txt_scaling {
            get {
                return ResourceManager.GetString("txt_scaling", resourceCulture);
            }
        }
        
        internal static string txt_scan_known_devices {
            get {
                return ResourceManager.GetString("txt_scan_known_devices", resourceCulture);
            }
        }
        
        internal static string txt_scatter_limit {
            get {
                return ResourceManager.GetString("txt_scatter_limit", resourceCulture);
            }
        }

        internal static string txt_scatter_limit_exceeded {
            get {
                return ResourceManager.GetString("txt_scatter_limit_exceeded", resourceCulture);
            }
        }
        
        internal static string txt_scattering {
            get {
                return ResourceManager.GetString("txt_scattering", resourceCulture);
            }
        }

        internal static string txt_search {
            get {
                return ResourceManager.GetString("txt_search", resourceCulture);
            }
        }

        internal static string txt_search_for_devices_on_startup {
            get {
                return ResourceManager.GetString("txt_search_for_devices_on_startup", resourceCulture);
            }
        }
        
        internal static string txt_searching_measurement_devices {
            get {
                return ResourceManager.GetString("txt_searching_measurement_devices", resourceCulture);
            }
        }
        
        internal static string txt_second_line {
            get {
                return ResourceManager.GetString("txt_second_line", resourceCulture);
            }
        }

        internal static string txt_select {
            get {
                return ResourceManager.GetString("txt_select", resourceCulture);
            }
        }

        internal static string txt_send_log_file_by_email {
            get {
                return ResourceManager.GetString("txt_send_log_file_by_email", resourceCulture);
            }
        }
        
        internal static string txt_separator {
            get {
                return ResourceManager.GetString("txt_separator", resourceCulture);
            }
        }

        internal static string txt_serial_number {
            get {
                return ResourceManager.GetString("txt_serial_number", resourceCulture);
            }
        }
        
        internal static string txt_serial_ports {
            get {
                return ResourceManager.GetString("txt_serial_ports", resourceCulture);
            }
        }

        internal static string txt_set_filters {
            get {
                return ResourceManager.GetString("txt_set_filters", resourceCulture);
            }
        }

        internal static string txt_show_absolute_line {
            get {
                return ResourceManager.GetString("txt_show_absolute_line", resourceCulture);
            }
        }

        internal static string txt_show_application_log_entries {
            get {
                return ResourceManager.GetString("txt_show_application_log_entries", resourceCulture);
            }
        }

        internal static string txt_show_axis_labels {
            get {
                return ResourceManager.GetString("txt_show_axis_labels", resourceCulture);
            }
        }

        internal static string txt_show_figure_and_measurement_layout {
            get {
                return ResourceManager.GetString("txt_show_figure_and_measurement_layout", resourceCulture);
            }
        }

        internal static string txt_show_figure_layout {
            get {
                return ResourceManager.GetString("txt_show_figure_layout", resourceCulture);
            }
        }

        internal static string txt_show_grid_line_labels {
            get {
                return ResourceManager.GetString("txt_show_grid_line_labels", resourceCulture);
            }
        }

        internal static string txt_show_grid_lines {
            get {
                return ResourceManager.GetString("txt_show_grid_lines", resourceCulture);
            }
        }
        
        internal static string txt_show_image {
            get {
                return ResourceManager.GetString("txt_show_image", resourceCulture);
            }
        }
        
        internal static string txt_show_log_entries {
            get {
                return ResourceManager.GetString("txt_show_log_entries", resourceCulture);
            }
        }
        
        internal static string txt_show_measurement_layout {
            get {
                return ResourceManager.GetString("txt_show_measurement_layout", resourceCulture);
            }
        }

        internal static string txt_show_pitch {
            get {
                return ResourceManager.GetString("txt_show_pitch", resourceCulture);
            }
        }

        internal static string txt_show_roll {
            get {
                return ResourceManager.GetString("txt_show_roll", resourceCulture);
            }
        }

        internal static string txt_show_text {
            get {
                return ResourceManager.GetString("txt_show_text", resourceCulture);
            }
        }

        internal static string txt_show_values {
            get {
                return ResourceManager.GetString("txt_show_values", resourceCulture);
            }
        }

        internal static string txt_show_wybus_ini_file {
            get {
                return ResourceManager.GetString("txt_show_wybus_ini_file", resourceCulture);
            }
        }

        internal static string txt_show_wybus_log_entries {
            get {
                return ResourceManager.GetString("txt_show_wybus_log_entries", resourceCulture);
            }
        }
        
        internal static string txt_show_wylerspec_log_entries {
            get {
                return ResourceManager.GetString("txt_show_wylerspec_log_entries", resourceCulture);
            }
        }

        internal static string txt_show_yaw {
            get {
                return ResourceManager.GetString("txt_show_yaw", resourceCulture);
            }
        }
        
        internal static string txt_single_axis_measurement {
            get {
                return ResourceManager.GetString("txt_single_axis_measurement", resourceCulture);
            }
        }
        
        internal static string txt_single_multi_axis_measurement {
            get {
                return ResourceManager.GetString("txt_single_multi_axis_measurement", resourceCulture);
            }
        }
        
        internal static string txt_single_view {
            get {
                return ResourceManager.GetString("txt_single_view", resourceCulture);
            }
        }
        
        internal static string txt_size {
            get {
                return ResourceManager.GetString("txt_size", resourceCulture);
            }
        }
        
        internal static string txt_size_and_position {
            get {
                return ResourceManager.GetString("txt_size_and_position", resourceCulture);
            }
        }
        
        internal static string txt_size_of_measuring_surface {
            get {
                return ResourceManager.GetString("txt_size_of_measuring_surface", resourceCulture);
            }
        }

        internal static string txt_size_of_object {
            get {
                return ResourceManager.GetString("txt_size_of_object", resourceCulture);
            }
        }

        internal static string txt_skip {
            get {
                return ResourceManager.GetString("txt_skip", resourceCulture);
            }
        }
        
        internal static string txt_slope {
            get {
                return ResourceManager.GetString("txt_slope", resourceCulture);
            }
        }

        internal static string txt_small_icons {
            get {
                return ResourceManager.GetString("txt_small_icons", resourceCulture);
            }
        }

        internal static string txt_sort_ascending {
            get {
                return ResourceManager.GetString("txt_sort_ascending", resourceCulture);
            }
        }

        internal static string txt_sort_descending {
            get {
                return ResourceManager.GetString("txt_sort_descending", resourceCulture);
            }
        }

        internal static string txt_spindle {
            get {
                return ResourceManager.GetString("txt_spindle", resourceCulture);
            }
        }
        
        internal static string txt_spindle_properties {
            get {
                return ResourceManager.GetString("txt_spindle_properties", resourceCulture);
            }
        }
        
        internal static string txt_spindle_to_rotary_plate {
            get {
                return ResourceManager.GetString("txt_spindle_to_rotary_plate", resourceCulture);
            }
        }
        
        internal static string txt_spindle_to_work_plate {
            get {
                return ResourceManager.GetString("txt_spindle_to_work_plate", resourceCulture);
            }
        }
        
        internal static string txt_squareness {
            get {
                return ResourceManager.GetString("txt_squareness", resourceCulture);
            }
        }

        internal static string txt_squareness_and_parallels_vertical {
            get {
                return ResourceManager.GetString("txt_squareness_and_parallels_vertical", resourceCulture);
            }
        }

        internal static string txt_squareness_inner_angle {
            get {
                return ResourceManager.GetString("txt_squareness_inner_angle", resourceCulture);
            }
        }
        
        internal static string txt_squareness_outer_angle {
            get {
                return ResourceManager.GetString("txt_squareness_outer_angle", resourceCulture);
            }
        }
        
        internal static string txt_squareness_reference_bottom {
            get {
                return ResourceManager.GetString("txt_squareness_reference_bottom", resourceCulture);
            }
        }

        internal static string txt_squareness_reference_left {
            get {
                return ResourceManager.GetString("txt_squareness_reference_left", resourceCulture);
            }
        }

        internal static string txt_squareness_reference_right {
            get {
                return ResourceManager.GetString("txt_squareness_reference_right", resourceCulture);
            }
        }
        
        internal static string txt_squareness_reference_top {
            get {
                return ResourceManager.GetString("txt_squareness_reference_top", resourceCulture);
            }
        }

        internal static string txt_stable_value_timeout {
            get {
                return ResourceManager.GetString("txt_stable_value_timeout", resourceCulture);
            }
        }

        internal static string txt_standard_error {
            get {
                return ResourceManager.GetString("txt_standard_error", resourceCulture);
            }
        }

        internal static string txt_start {
            get {
                return ResourceManager.GetString("txt_start", resourceCulture);
            }
        }
        
        internal static string txt_start_date {
            get {
                return ResourceManager.GetString("txt_start_date", resourceCulture);
            }
        }

        internal static string txt_start_date_time {
            get {
                return ResourceManager.GetString("txt_start_date_time", resourceCulture);
            }
        }

        internal static string txt_start_measurement {
            get {
                return ResourceManager.GetString("txt_start_measurement", resourceCulture);
            }
        }

        internal static string txt_starting_measurement {
            get {
                return ResourceManager.GetString("txt_starting_measurement", resourceCulture);
            }
        }
        
        internal static string txt_state_measurement_device {
            get {
                return ResourceManager.GetString("txt_state_measurement_device", resourceCulture);
            }
        }
        
        internal static string txt_step {
            get {
                return ResourceManager.GetString("txt_step", resourceCulture);
            }
        }
        
        internal static string txt_step_count {
            get {
                return ResourceManager.GetString("txt_step_count", resourceCulture);
            }
        }
        
        internal static string txt_step_count_d {
            get {
                return ResourceManager.GetString("txt_step_count_d", resourceCulture);
            }
        }
        
        internal static string txt_step_count_diagonal {
            get {
                return ResourceManager.GetString("txt_step_count_diagonal", resourceCulture);
            }
        }

        internal static string txt_step_count_inward {
            get {
                return ResourceManager.GetString("txt_step_count_inward", resourceCulture);
            }
        }
        
        internal static string txt_step_count_longitudinal {
            get {
                return ResourceManager.GetString("txt_step_count_longitudinal", resourceCulture);
            }
        }
        
        internal static string txt_step_count_reference {
            get {
                return ResourceManager.GetString("txt_step_count_reference", resourceCulture);
            }
        }
        
        internal static string txt_step_count_second_line {
            get {
                return ResourceManager.GetString("txt_step_count_second_line", resourceCulture);
            }
        }
        
        internal static string txt_step_count_transversal {
            get {
                return ResourceManager.GetString("txt_step_count_transversal", resourceCulture);
            }
        }
        
        internal static string txt_step_count_x {
            get {
                return ResourceManager.GetString("txt_step_count_x", resourceCulture);
            }
        }
        
        internal static string txt_step_count_x_ref {
            get {
                return ResourceManager.GetString("txt_step_count_x_ref", resourceCulture);
            }
        }
        
        internal static string txt_step_count_y {
            get {
                return ResourceManager.GetString("txt_step_count_y", resourceCulture);
            }
        }
        
        internal static string txt_step_count_z {
            get {
                return ResourceManager.GetString("txt_step_count_z", resourceCulture);
            }
        }
        
        internal static string txt_step_density {
            get {
                return ResourceManager.GetString("txt_step_density", resourceCulture);
            }
        }
        
        internal static string txt_step_density_longitudinal {
            get {
                return ResourceManager.GetString("txt_step_density_longitudinal", resourceCulture);
            }
        }
        
        internal static string txt_step_density_transversal {
            get {
                return ResourceManager.GetString("txt_step_density_transversal", resourceCulture);
            }
        }
        
        internal static string txt_step_distance {
            get {
                return ResourceManager.GetString("txt_step_distance", resourceCulture);
            }
        }

        internal static string txt_step_distance_circle {
            get {
                return ResourceManager.GetString("txt_step_distance_circle", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_d {
            get {
                return ResourceManager.GetString("txt_step_distance_d", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_diagonal {
            get {
                return ResourceManager.GetString("txt_step_distance_diagonal", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_longitudinal {
            get {
                return ResourceManager.GetString("txt_step_distance_longitudinal", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_reference {
            get {
                return ResourceManager.GetString("txt_step_distance_reference", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_second_line {
            get {
                return ResourceManager.GetString("txt_step_distance_second_line", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_transversal {
            get {
                return ResourceManager.GetString("txt_step_distance_transversal", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_twist {
            get {
                return ResourceManager.GetString("txt_step_distance_twist", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_x {
            get {
                return ResourceManager.GetString("txt_step_distance_x", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_x_ref {
            get {
                return ResourceManager.GetString("txt_step_distance_x_ref", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_y {
            get {
                return ResourceManager.GetString("txt_step_distance_y", resourceCulture);
            }
        }
        
        internal static string txt_step_distance_z {
            get {
                return ResourceManager.GetString("txt_step_distance_z", resourceCulture);
            }
        }
        
        internal static string txt_step_length {
            get {
                return ResourceManager.GetString("txt_step_length", resourceCulture);
            }
        }
        
        internal static string txt_step_length_variation {
            get {
                return ResourceManager.GetString("txt_step_length_variation", resourceCulture);
            }
        }
        
        internal static string txt_straightness {
            get {
                return ResourceManager.GetString("txt_straightness", resourceCulture);
            }
        }
        
        internal static string txt_surface {
            get {
                return ResourceManager.GetString("txt_surface", resourceCulture);
            }
        }

        internal static string txt_surfaces {
            get {
                return ResourceManager.GetString("txt_surfaces", resourceCulture);
            }
        }
        
        internal static string txt_symmetry {
            get {
                return ResourceManager.GetString("txt_symmetry", resourceCulture);
            }
        }
        
        internal static string txt_symmetry_radial {
            get {
                return ResourceManager.GetString("txt_symmetry_radial", resourceCulture);
            }
        }
        
        internal static string txt_target_directory {
            get {
                return ResourceManager.GetString("txt_target_directory", resourceCulture);
            }
        }
        
        internal static string txt_temperature_begin {
            get {
                return ResourceManager.GetString("txt_temperature_begin", resourceCulture);
            }
        }
        
        internal static string txt_temperature_end {
            get {
                return ResourceManager.GetString("txt_temperature_end", resourceCulture);
            }
        }
        
        internal static string txt_template_name {
            get {
                return ResourceManager.GetString("txt_template_name", resourceCulture);
            }
        }
        
        internal static string txt_terminal {
            get {
                return ResourceManager.GetString("txt_terminal", resourceCulture);
            }
        }
        
        internal static string txt_text {
            get {
                return ResourceManager.GetString("txt_text", resourceCulture);
            }
        }
        
        internal static string txt_text_alignment {
            get {
                return ResourceManager.GetString("txt_text_alignment", resourceCulture);
            }
        }

        internal static string txt_text_content {
            get {
                return ResourceManager.GetString("txt_text_content", resourceCulture);
            }
        }

        internal static string txt_the_flatness_corresponds_to_grade {
            get {
                return ResourceManager.GetString("txt_the_flatness_corresponds_to_grade", resourceCulture);
            }
        }

        internal static string txt_thickness {
            get {
                return ResourceManager.GetString("txt_thickness", resourceCulture);
            }
        }

        internal static string txt_time_out {
            get {
                return ResourceManager.GetString("txt_time_out", resourceCulture);
            }
        }
        
        internal static string txt_tool_workpiece {
            get {
                return ResourceManager.GetString("txt_tool_workpiece", resourceCulture);
            }
        }
        
        internal static string txt_toolbar {
            get {
                return ResourceManager.GetString("txt_toolbar", resourceCulture);
            }
        }
        
        internal static string txt_tools {
            get {
                return ResourceManager.GetString("txt_tools", resourceCulture);
            }
        }
        
        internal static string txt_top {
            get {
                return ResourceManager.GetString("txt_top", resourceCulture);
            }
        }
        
        internal static string txt_top_margin {
            get {
                return ResourceManager.GetString("txt_top_margin", resourceCulture);
            }
        }
        
        internal static string txt_top_view {
            get {
                return ResourceManager.GetString("txt_top_view", resourceCulture);
            }
        }
        
        internal static string txt_tracing_activated {
            get {
                return ResourceManager.GetString("txt_tracing_activated", resourceCulture);
            }
        }

        internal static string txt_transversal {
            get {
                return ResourceManager.GetString("txt_transversal", resourceCulture);
            }
        }

        internal static string txt_trends {
            get {
                return ResourceManager.GetString("txt_trends", resourceCulture);
            }
        }

        internal static string txt_twist {
            get {
                return ResourceManager.GetString("txt_twist", resourceCulture);
            }
        }
        
        internal static string txt_twist_center_of_step {
            get {
                return ResourceManager.GetString("txt_twist_center_of_step", resourceCulture);
            }
        }
        
        internal static string txt_twist_left_of_step {
            get {
                return ResourceManager.GetString("txt_twist_left_of_step", resourceCulture);
            }
        }
        
        internal static string txt_twist_right_of_step {
            get {
                return ResourceManager.GetString("txt_twist_right_of_step", resourceCulture);
            }
        }
        
        internal static string txt_u_jack {
            get {
                return ResourceManager.GetString("txt_u_jack", resourceCulture);
            }
        }
        
        internal static string txt_undo {
            get {
                return ResourceManager.GetString("txt_undo", resourceCulture);
            }
        }
        
        internal static string txt_units {
            get {
                return ResourceManager.GetString("txt_units", resourceCulture);
            }
        }
        
        internal static string txt_unknown {
            get {
                return ResourceManager.GetString("txt_unknown", resourceCulture);
            }
        }

        internal static string txt_update_serial_ports {
            get {
                return ResourceManager.GetString("txt_update_serial_ports", resourceCulture);
            }
        }

        internal static string txt_use_bessel_points {
            get {
                return ResourceManager.GetString("txt_use_bessel_points", resourceCulture);
            }
        }
        
        internal static string txt_use_current_value {
            get {
                return ResourceManager.GetString("txt_use_current_value", resourceCulture);
            }
        }

        internal static string txt_use_operating_system_language {
            get {
                return ResourceManager.GetString("txt_use_operating_system_language", resourceCulture);
            }
        }

        internal static string txt_used_equipment_list {
            get {
                return ResourceManager.GetString("txt_used_equipment_list", resourceCulture);
            }
        }

        internal static string txt_user_defined {
            get {
                return ResourceManager.GetString("txt_user_defined", resourceCulture);
            }
        }

        internal static string txt_value {
            get {
                return ResourceManager.GetString("txt_value", resourceCulture);
            }
        }

        internal static string txt_vertical {
            get {
                return ResourceManager.GetString("txt_vertical", resourceCulture);
            }
        }
        
        internal static string txt_vertical_deflection {
            get {
                return ResourceManager.GetString("txt_vertical_deflection", resourceCulture);
            }
        }

        internal static string txt_vertical_line_on_measuring_angle {
            get {
                return ResourceManager.GetString("txt_vertical_line_on_measuring_angle", resourceCulture);
            }
        }

        internal static string txt_vertical_one_above_the_other {
            get {
                return ResourceManager.GetString("txt_vertical_one_above_the_other", resourceCulture);
            }
        }
        
        internal static string txt_view {
            get {
                return ResourceManager.GetString("txt_view", resourceCulture);
            }
        }
        
        internal static string txt_viewer {
            get {
                return ResourceManager.GetString("txt_viewer", resourceCulture);
            }
        }
        
        internal static string txt_visible_elements {
            get {
                return ResourceManager.GetString("txt_visible_elements", resourceCulture);
            }
        }
        
        internal static string txt_waiting_for_wybus {
            get {
                return ResourceManager.GetString("txt_waiting_for_wybus", resourceCulture);
            }
        }
        
        internal static string txt_wave_length {
            get {
                return ResourceManager.GetString("txt_wave_length", resourceCulture);
            }
        }
        
        internal static string txt_way_of_measurement {
            get {
                return ResourceManager.GetString("txt_way_of_measurement", resourceCulture);
            }
        }
        
        internal static string txt_whole_page {
            get {
                return ResourceManager.GetString("txt_whole_page", resourceCulture);
            }
        }

        internal static string txt_width {
            get {
                return ResourceManager.GetString("txt_width", resourceCulture);
            }
        }

        internal static string txt_with_reference {
            get {
                return ResourceManager.GetString("txt_with_reference", resourceCulture);
            }
        }

        internal static string txt_without_reference {
            get {
                return ResourceManager.GetString("txt_without_reference", resourceCulture);
            }
        }

        internal static string txt_work_plate {
            get {
                return ResourceManager.GetString("txt_work_plate", resourceCulture);
            }
        }
        
        internal static string txt_writing_new_zero_offset {
            get {
                return ResourceManager.GetString("txt_writing_new_zero_offset", resourceCulture);
            }
        }
        
        internal static string txt_wybus_dll_version {
            get {
                return ResourceManager.GetString("txt_wybus_dll_version", resourceCulture);
            }
        }
        
        internal static string txt_calsaria_grid {
            get {
                return ResourceManager.GetString("txt_calsaria_grid", resourceCulture);
            }
        }

        internal static string txt_x {
            get {
                return ResourceManager.GetString("txt_x", resourceCulture);
            }
        }

        internal static string txt_y {
            get {
                return ResourceManager.GetString("txt_y", resourceCulture);
            }
        }

        internal static string txt_y_alignment {
            get {
                return ResourceManager.GetString("txt_y_alignment", resourceCulture);
            }
        }

        internal static string txt_yaw {
            get {
                return ResourceManager.GetString("txt_yaw", resourceCulture);
            }
        }

        internal static string txt_yes {
            get {
                return ResourceManager.GetString("txt_yes", resourceCulture);
            }
        }
        
        internal static string txt_z {
            get {
                return ResourceManager.GetString("txt_z", resourceCulture);
            }
        }
    }
}
