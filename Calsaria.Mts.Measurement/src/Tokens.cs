/*
 * Holds resource keys as compile-time string constants, so they can be used as attribute
 * arguments, which must be constants. Each value equals its identifier, so a key is written once
 * and a typo in a reference fails at compile time. Changing a value breaks the lookup of that
 * resource.
 */
namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Names of the translated texts and images that the property attributes of the guideway
    /// figures look up; each constant is the resource name itself.
    /// </summary>
    internal static class Tokens
    {
        /// <summary>
        /// Image keys for the same subject, such as the step distance along z, come in two size
        /// variants, and each variant is a separate resource key.
        /// </summary>
        public const string img_step_count_x_20x16 = "img_step_count_x_20x16";
        public const string img_step_count_z_20x16 = "img_step_count_z_20x16";
        public const string img_step_distance_x_40x32 = "img_step_distance_x_40x32";
        public const string img_step_distance_y_40x32 = "img_step_distance_y_40x32";
        public const string img_step_distance_z_20x16 = "img_step_distance_z_20x16";
        public const string img_step_distance_z_40x32 = "img_step_distance_z_40x32";
        /// <summary>
        /// The txt_ keys name translated texts, while the img_ keys above name images.
        /// </summary>
        public const string txt_alignment = "txt_alignment";
        public const string txt_definition_measurement_task = "txt_definition_measurement_task";
        public const string txt_measure_alignment = "txt_measure_alignment";
        public const string txt_optical_measurement_device = "txt_optical_measurement_device";
        public const string txt_rotation_angle = "txt_rotation_angle";
        public const string txt_step_count_x = "txt_step_count_x";
        public const string txt_step_count_z = "txt_step_count_z";
        public const string txt_step_distance = "txt_step_distance";
        public const string txt_step_distance_x = "txt_step_distance_x";
        public const string txt_step_distance_z = "txt_step_distance_z";
        public const string txt_x = "txt_x";
        public const string txt_y_alignment = "txt_y_alignment";
        public const string txt_z = "txt_z";
    }
}
