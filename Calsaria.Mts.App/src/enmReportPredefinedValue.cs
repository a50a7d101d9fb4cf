/*
 * Defines a closed set of named values, each fixed to an explicit integer from 0 to 265 with no
 * gaps, and each tagged with a LocalizedDescription attribute that carries a string. The attribute
 * type comes from the Calsaria.Mts.Measurement namespace, so this using directive is what lets the
 * attributes compile. For every member except A1 through A9, that string is a key beginning with
 * txt_. Members are loosely grouped by topic, but some related members sit far apart in the
 * numbering. Neither a member's position nor a value range alone identifies its topic, so check
 * the individual members before writing range-based logic.
 */
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Values are assigned explicitly, so moving members around in the source does not change their
    /// integers. Changing an assigned number does change what a cast to or from int yields for that
    /// member. Any code that compares, stores or switches on the raw integer sees the new number.
    /// Because numbering runs from 0 to 265 without gaps, a new member can take 266 without
    /// colliding with an existing one.
    /// </summary>
    public enum enmReportPredefinedValue
    {
        /// <summary>
        /// Zero is the default value of any enum, so a field or array element of this type that has
        /// not been assigned reads as Unknown rather than as a real entry.
        /// </summary>
        [LocalizedDescription("txt_unknown")]
        Unknown = 0,
        [LocalizedDescription("txt_measurement_name")]
        MeasurementName = 1,
        /// <summary>
        /// The description key here is txt_manufacturer, not a key built from the member name
        /// Company. Searching for the member name will not find its text key, and renaming the
        /// member leaves the key untouched.
        /// </summary>
        [LocalizedDescription("txt_manufacturer")]
        Company = 2,
        [LocalizedDescription("txt_customer")]
        Customer = 3,
        /// <summary>
        /// The key is txt_order while the member is OrderNumber. Keys and member names in this enum
        /// do not follow one fixed pattern, so look up the attribute rather than deriving a key
        /// from a name.
        /// </summary>
        [LocalizedDescription("txt_order")]
        OrderNumber = 4,
        /// <summary>
        /// MachineType maps to the key txt_object. The member name and the key share no word, so a
        /// search on either one alone will not find the other.
        /// </summary>
        [LocalizedDescription("txt_object")]
        MachineType = 5,
        [LocalizedDescription("txt_serial_number")]
        SerialNumber = 6,
        [LocalizedDescription("txt_measurement_description")]
        Description = 7,
        /// <summary>
        /// These two members hold begin and end temperature as single values. Separate top and
        /// bottom variants exist at 227 to 230 and are not numbered next to these, so code wanting
        /// every temperature member must include both ranges.
        /// </summary>
        [LocalizedDescription("txt_temperature_begin")]
        TemperatureBegin = 8,
        [LocalizedDescription("txt_temperature_end")]
        TemperatureEnd = 9,
        [LocalizedDescription("txt_scatter_limit")]
        ScatterLimit = 10,
        [LocalizedDescription("txt_measurement_engineer_name")]
        MeasurementEngineerName = 11,
        [LocalizedDescription("txt_start_date_time")]
        DateTimeBegin = 12,
        [LocalizedDescription("txt_end_date_time")]
        DateTimeEnd = 13,
        [LocalizedDescription("txt_used_equipment_list")]
        UsedEquipmentList = 14,
        [LocalizedDescription("txt_dimension")]
        Dimension = 15,
        [LocalizedDescription("txt_material")]
        Material = 16,
        [LocalizedDescription("txt_condition")]
        Condition = 17,
        [LocalizedDescription("txt_measurement_direction")]
        MeasurementDirection = 18,
        [LocalizedDescription("txt_cost_centre")]
        CostCentre = 19,
        [LocalizedDescription("txt_installation_site")]
        InstallationSite = 20,
        [LocalizedDescription("txt_certificate_number")]
        CertificateNumber = 21,
        /// <summary>
        /// Humidity is a single member here, while separate begin and end humidity members sit at
        /// 231 and 232. A check that only looks near this value will miss them.
        /// </summary>
        [LocalizedDescription("txt_humidity")]
        Humidity = 22,
        [LocalizedDescription("txt_assessment_method")]
        AssessmentMethod = 23,
        /// <summary>
        /// A1 through A9 take 24 to 32 in order, so An equals 23 plus n; for example A6 is 29.
        /// These are the only descriptions that equal the member name instead of a txt_ key, so
        /// they do not take the same lookup form as their neighbours.
        /// </summary>
        [LocalizedDescription("A1")]
        A1 = 24,
        [LocalizedDescription("A2")]
        A2 = 25,
        [LocalizedDescription("A3")]
        A3 = 26,
        [LocalizedDescription("A4")]
        A4 = 27,
        [LocalizedDescription("A5")]
        A5 = 28,
        [LocalizedDescription("A6")]
        A6 = 29,
        [LocalizedDescription("A7")]
        A7 = 30,
        [LocalizedDescription("A8")]
        A8 = 31,
        [LocalizedDescription("A9")]
        A9 = 32,
        [LocalizedDescription("txt_instrument_angular_error")]
        InstrumentAngularError = 33,
        /// <summary>
        /// The member is InstrumentParallelismError but its key is txt_parallelism_error, without
        /// the instrument part. It is unrelated to the Parallelism_ members from 139 onward, which
        /// have their own keys.
        /// </summary>
        [LocalizedDescription("txt_parallelism_error")]
        InstrumentParallelismError = 34,
        /// <summary>
        /// Measurement-device members cover X, Y, Z, diagonal and yaw at 35 to 39. The
        /// reference-device list that follows at 40 to 43 has X, Y, Z and diagonal but no yaw, so
        /// the two lists cannot be paired by a fixed offset of five all the way through.
        /// </summary>
        [LocalizedDescription("txt_measurement_device_x")]
        MeasurementDeviceX = 35,
        [LocalizedDescription("txt_measurement_device_y")]
        MeasurementDeviceY = 36,
        [LocalizedDescription("txt_measurement_device_z")]
        MeasurementDeviceZ = 37,
        [LocalizedDescription("txt_measurement_device_diagonal")]
        MeasurementDeviceDiagonal = 38,
        [LocalizedDescription("txt_measurement_device_yaw")]
        MeasurementDeviceYaw = 39,
        [LocalizedDescription("txt_reference_device_x")]
        ReferenceDeviceX = 40,
        [LocalizedDescription("txt_reference_device_y")]
        ReferenceDeviceY = 41,
        [LocalizedDescription("txt_reference_device_z")]
        ReferenceDeviceZ = 42,
        [LocalizedDescription("txt_reference_device_diagonal")]
        ReferenceDeviceDiagonal = 43,
        /// <summary>
        /// Step counts run 44 to 49 and step distances 50 to 55, each as X, X reference, Y, Y
        /// reference, Z, diagonal. A same-axis distance is therefore the count plus six, for
        /// example StepCountY 46 and StepDistanceY 52. The Z reference variants were not placed in
        /// these runs and sit at 201 and 202 instead.
        /// </summary>
        [LocalizedDescription("txt_step_count_x")]
        StepCountX = 44,
        [LocalizedDescription("txt_step_count_x_ref")]
        StepCountXREF = 45,
        [LocalizedDescription("txt_step_count_y")]
        StepCountY = 46,
        [LocalizedDescription("txt_step_count_y_ref")]
        StepCountYREF = 47,
        [LocalizedDescription("txt_step_count_z")]
        StepCountZ = 48,
        [LocalizedDescription("txt_step_count_diagonal")]
        StepCountDiagonal = 49,
        [LocalizedDescription("txt_step_distance_x")]
        StepDistanceX = 50,
        [LocalizedDescription("txt_step_distance_x_ref")]
        StepDistanceXREF = 51,
        [LocalizedDescription("txt_step_distance_y")]
        StepDistanceY = 52,
        [LocalizedDescription("txt_step_distance_y_ref")]
        StepDistanceYREF = 53,
        [LocalizedDescription("txt_step_distance_z")]
        StepDistanceZ = 54,
        [LocalizedDescription("txt_step_distance_diagonal")]
        StepDistanceDiagonal = 55,
        /// <summary>
        /// Step density has only X, Y and Z at 56 to 58. There are no reference or diagonal
        /// variants, so the plus-six pattern of the count and distance runs does not extend here.
        /// </summary>
        [LocalizedDescription("txt_step_density_x")]
        StepDensityX = 56,
        [LocalizedDescription("txt_step_density_y")]
        StepDensityY = 57,
        [LocalizedDescription("txt_step_density_z")]
        StepDensityZ = 58,
        [LocalizedDescription("txt_centered_distance_support")]
        CenteredDistanceSupport = 59,
        /// <summary>
        /// Object length, width and height use the plain keys txt_length, txt_width and txt_height,
        /// without the object prefix found in the member names.
        /// </summary>
        [LocalizedDescription("txt_length")]
        ObjectLength = 60,
        [LocalizedDescription("txt_width")]
        ObjectWidth = 61,
        [LocalizedDescription("txt_height")]
        ObjectHeight = 62,
        [LocalizedDescription("txt_figure_name")]
        FigureName = 63,
        /// <summary>
        /// SoftwareVersion at 64 and SoftwareVersionCurrentMeasurement at 221 are separate members
        /// with separate keys, so choosing one does not cover the other.
        /// </summary>
        [LocalizedDescription("txt_software_version")]
        SoftwareVersion = 64,
        [LocalizedDescription("txt_straightness_x")]
        StraightnessX = 65,
        [LocalizedDescription("txt_straightness_y")]
        StraightnessY = 66,
        [LocalizedDescription("txt_straightness_z")]
        StraightnessZ = 67,
        [LocalizedDescription("txt_straightness_yaw")]
        StraightnessYaw = 68,
        [LocalizedDescription("txt_straightness_diagonal")]
        StraightnessDiagonal = 69,
        /// <summary>
        /// Straightness_L1 through Straightness_L10 run 70 to 79 in order, so Ln equals 69 plus n;
        /// for example L7 is 76. The three-line variants such as Straightness_L1_L1_L2 are numbered
        /// separately at 223 to 226.
        /// </summary>
        [LocalizedDescription("txt_straightness_l1")]
        Straightness_L1 = 70,
        [LocalizedDescription("txt_straightness_l2")]
        Straightness_L2 = 71,
        [LocalizedDescription("txt_straightness_l3")]
        Straightness_L3 = 72,
        [LocalizedDescription("txt_straightness_l4")]
        Straightness_L4 = 73,
        [LocalizedDescription("txt_straightness_l5")]
        Straightness_L5 = 74,
        [LocalizedDescription("txt_straightness_l6")]
        Straightness_L6 = 75,
        [LocalizedDescription("txt_straightness_l7")]
        Straightness_L7 = 76,
        [LocalizedDescription("txt_straightness_l8")]
        Straightness_L8 = 77,
        [LocalizedDescription("txt_straightness_l9")]
        Straightness_L9 = 78,
        [LocalizedDescription("txt_straightness_l10")]
        Straightness_L10 = 79,
        /// <summary>
        /// The flatness block runs from Flatness at 80 through Flatness_Quality at 94. It contains
        /// the support, F, P and G members in that order, with G1 to G6 at 88 to 93.
        /// Flatness_F1_Support, Flatness_F2_Support, Flatness_Norm and the C1/C2 flatness members
        /// lie outside this range.
        /// </summary>
        [LocalizedDescription("txt_flatness")]
        Flatness = 80,
        [LocalizedDescription("txt_flatness_fsupport")]
        Flatness_FSupport = 81,
        [LocalizedDescription("txt_flatness_f1")]
        Flatness_F1 = 82,
        [LocalizedDescription("txt_flatness_f2")]
        Flatness_F2 = 83,
        [LocalizedDescription("txt_flatness_p1")]
        Flatness_P1 = 84,
        [LocalizedDescription("txt_flatness_p2")]
        Flatness_P2 = 85,
        [LocalizedDescription("txt_flatness_p3")]
        Flatness_P3 = 86,
        [LocalizedDescription("txt_flatness_p4")]
        Flatness_P4 = 87,
        [LocalizedDescription("txt_flatness_g1")]
        Flatness_G1 = 88,
        [LocalizedDescription("txt_flatness_g2")]
        Flatness_G2 = 89,
        [LocalizedDescription("txt_flatness_g3")]
        Flatness_G3 = 90,
        [LocalizedDescription("txt_flatness_g4")]
        Flatness_G4 = 91,
        [LocalizedDescription("txt_flatness_g5")]
        Flatness_G5 = 92,
        [LocalizedDescription("txt_flatness_g6")]
        Flatness_G6 = 93,
        [LocalizedDescription("txt_flatness_quality")]
        Flatness_Quality = 94,
        [LocalizedDescription("txt_coplanarity")]
        Coplanarity = 95,
        /// <summary>
        /// Coplanarity_1 through Coplanarity_10 run 96 to 105, so Coplanarity_n equals 95 plus n;
        /// for example Coplanarity_4 is 99.
        /// </summary>
        [LocalizedDescription("txt_coplanarity_1")]
        Coplanarity_1 = 96,
        [LocalizedDescription("txt_coplanarity_2")]
        Coplanarity_2 = 97,
        [LocalizedDescription("txt_coplanarity_3")]
        Coplanarity_3 = 98,
        [LocalizedDescription("txt_coplanarity_4")]
        Coplanarity_4 = 99,
        [LocalizedDescription("txt_coplanarity_5")]
        Coplanarity_5 = 100,
        [LocalizedDescription("txt_coplanarity_6")]
        Coplanarity_6 = 101,
        [LocalizedDescription("txt_coplanarity_7")]
        Coplanarity_7 = 102,
        [LocalizedDescription("txt_coplanarity_8")]
        Coplanarity_8 = 103,
        [LocalizedDescription("txt_coplanarity_9")]
        Coplanarity_9 = 104,
        [LocalizedDescription("txt_coplanarity_10")]
        Coplanarity_10 = 105,
        /// <summary>
        /// The fifteen group pairs run 106 to 120, ordered by the higher group first and then the
        /// lower. For pair Gi_Gj with i less than j, the value is 106 plus (j−1)(j−2)/2 plus (i−1).
        /// For example, G2_G4 gives 106 + 3 + 1 = 110, and G5_G6 gives 106 + 10 + 4 = 120.
        /// </summary>
        [LocalizedDescription("txt_coplanarity_g1_g2")]
        Coplanarity_G1_G2 = 106,
        [LocalizedDescription("txt_coplanarity_g1_g3")]
        Coplanarity_G1_G3 = 107,
        [LocalizedDescription("txt_coplanarity_g2_g3")]
        Coplanarity_G2_G3 = 108,
        [LocalizedDescription("txt_coplanarity_g1_g4")]
        Coplanarity_G1_G4 = 109,
        [LocalizedDescription("txt_coplanarity_g2_g4")]
        Coplanarity_G2_G4 = 110,
        [LocalizedDescription("txt_coplanarity_g3_g4")]
        Coplanarity_G3_G4 = 111,
        [LocalizedDescription("txt_coplanarity_g1_g5")]
        Coplanarity_G1_G5 = 112,
        [LocalizedDescription("txt_coplanarity_g2_g5")]
        Coplanarity_G2_G5 = 113,
        [LocalizedDescription("txt_coplanarity_g3_g5")]
        Coplanarity_G3_G5 = 114,
        [LocalizedDescription("txt_coplanarity_g4_g5")]
        Coplanarity_G4_G5 = 115,
        [LocalizedDescription("txt_coplanarity_g1_g6")]
        Coplanarity_G1_G6 = 116,
        [LocalizedDescription("txt_coplanarity_g2_g6")]
        Coplanarity_G2_G6 = 117,
        [LocalizedDescription("txt_coplanarity_g3_g6")]
        Coplanarity_G3_G6 = 118,
        [LocalizedDescription("txt_coplanarity_g4_g6")]
        Coplanarity_G4_G6 = 119,
        [LocalizedDescription("txt_coplanarity_g5_g6")]
        Coplanarity_G5_G6 = 120,
        /// <summary>
        /// ClosingError is 121 and ClosingError_G1 to G6 follow at 122 to 127, so G n equals 121
        /// plus n. The C1, C2, X and Y closing-error members are numbered separately at 172, 173,
        /// 191 and 192.
        /// </summary>
        [LocalizedDescription("txt_closing_error")]
        ClosingError = 121,
        [LocalizedDescription("txt_closing_error_g1")]
        ClosingError_G1 = 122,
        [LocalizedDescription("txt_closing_error_g2")]
        ClosingError_G2 = 123,
        [LocalizedDescription("txt_closing_error_g3")]
        ClosingError_G3 = 124,
        [LocalizedDescription("txt_closing_error_g4")]
        ClosingError_G4 = 125,
        [LocalizedDescription("txt_closing_error_g5")]
        ClosingError_G5 = 126,
        [LocalizedDescription("txt_closing_error_g6")]
        ClosingError_G6 = 127,
        [LocalizedDescription("txt_squareness")]
        Squareness = 128,
        [LocalizedDescription("txt_pitch")]
        Pitch = 129,
        [LocalizedDescription("txt_roll")]
        Roll = 130,
        [LocalizedDescription("txt_yaw")]
        Yaw = 131,
        /// <summary>
        /// The base and G members use keys in the txt_index_of_correction form. The C1 and C2
        /// members at 174 and 175 use the txt_correction_index form, so a key search on one wording
        /// misses the other. G1 to G6 are 133 to 138, that is 132 plus n.
        /// </summary>
        [LocalizedDescription("txt_index_of_correction")]
        CorrectionIndex = 132,
        [LocalizedDescription("txt_index_of_correction_g1")]
        CorrectionIndex_G1 = 133,
        [LocalizedDescription("txt_index_of_correction_g2")]
        CorrectionIndex_G2 = 134,
        [LocalizedDescription("txt_index_of_correction_g3")]
        CorrectionIndex_G3 = 135,
        [LocalizedDescription("txt_index_of_correction_g4")]
        CorrectionIndex_G4 = 136,
        [LocalizedDescription("txt_index_of_correction_g5")]
        CorrectionIndex_G5 = 137,
        [LocalizedDescription("txt_index_of_correction_g6")]
        CorrectionIndex_G6 = 138,
        /// <summary>
        /// The parallelism block runs 139 to 147 and lists F2 before F1 against the support. Value
        /// order does not follow the F numbering, so loops must not assume ascending surface
        /// numbers here.
        /// </summary>
        [LocalizedDescription("txt_parallelism_f2_fsupport")]
        Parallelism_F2_FSupport = 139,
        [LocalizedDescription("txt_parallelism_f1_fsupport")]
        Parallelism_F1_FSupport = 140,
        [LocalizedDescription("txt_parallelism_f2_f1")]
        Parallelism_F2_F1 = 141,
        [LocalizedDescription("txt_parallelism_p2_p1")]
        Parallelism_P2_P1 = 142,
        [LocalizedDescription("txt_parallelism_p3_p1")]
        Parallelism_P3_P1 = 143,
        [LocalizedDescription("txt_parallelism_p4_p1")]
        Parallelism_P4_P1 = 144,
        [LocalizedDescription("txt_parallelism_l2_l1")]
        Parallelism_L2_L1 = 145,
        [LocalizedDescription("txt_parallelism_l3_l1")]
        Parallelism_L3_L1 = 146,
        [LocalizedDescription("txt_parallelism_l4_l1")]
        Parallelism_L4_L1 = 147,
        [LocalizedDescription("txt_highest_point")]
        HighestPoint = 148,
        [LocalizedDescription("txt_lowest_point")]
        LowestPoint = 149,
        [LocalizedDescription("txt_inclination")]
        ObjectInclination = 150,
        [LocalizedDescription("txt_inclination_x")]
        InclinationX = 151,
        [LocalizedDescription("txt_inclination_y")]
        InclinationY = 152,
        [LocalizedDescription("txt_resulting_inclination")]
        ResultingInclination = 153,
        /// <summary>
        /// These three values cover the L2 measured against L1 case at 154 to 156, one each for ISO
        /// 1101, end points and linear regression. The reversed L1 against L2 members sit at 198 to
        /// 200 in the same order, so each reversed member is its counterpart plus 44.
        /// </summary>
        [LocalizedDescription("txt_deviation_l2_l1_iso1101")]
        Deviation_L2_L1_ISO1101 = 154,
        [LocalizedDescription("txt_deviation_l2_l1_end_points")]
        Deviation_L2_L1_Endpoints = 155,
        [LocalizedDescription("txt_deviation_l2_l1_linear_regression")]
        Deviation_L2_L1_Linear_Regression = 156,
        /// <summary>
        /// Alignment-help members come in first/last pairs for absolute, ISO 1101, end points and
        /// linear regression. Each first step has an odd value and its last step the next even
        /// value, as with 157 and 158. AlignmentHelpCorrection at 165 closes the block on its own.
        /// </summary>
        [LocalizedDescription("txt_alignment_help_first_step_absolute")]
        AlignmentHelpFirstStepAbsolute = 157,
        [LocalizedDescription("txt_alignment_help_last_step_absolute")]
        AlignmentHelpLastStepAbsolute = 158,
        [LocalizedDescription("txt_alignment_help_first_step_iso1101")]
        AlignmentHelpFirstStepIso1101 = 159,
        [LocalizedDescription("txt_alignment_help_last_step_iso1101")]
        AlignmentHelpLastStepIso1101 = 160,
        [LocalizedDescription("txt_alignment_help_first_step_endpoints")]
        AlignmentHelpFirstStepEndpoints = 161,
        [LocalizedDescription("txt_alignment_help_last_step_endpoints")]
        AlignmentHelpLastStepEndpoints = 162,
        [LocalizedDescription("txt_alignment_help_first_step_linear_regression")]
        AlignmentHelpFirstStepLinearRegression = 163,
        [LocalizedDescription("txt_alignment_help_last_step_linear_regression")]
        AlignmentHelpLastStepLinearRegression = 164,
        [LocalizedDescription("txt_alignment_help_correction")]
        AlignmentHelpCorrection = 165,
        /// <summary>
        /// C1 and C2 members come in adjacent pairs for diameter, step count, flatness, closing
        /// error and correction index, from 166 to 175. Vertical deflection splits into X at 176 to
        /// 178 and Y at 179 to 181, each a base member followed by its C1 and C2 variants.
        /// </summary>
        [LocalizedDescription("txt_diameter_c1")]
        Diameter_C1 = 166,
        [LocalizedDescription("txt_diameter_c2")]
        Diameter_C2 = 167,
        [LocalizedDescription("txt_step_count_c1")]
        StepCount_C1 = 168,
        [LocalizedDescription("txt_step_count_c2")]
        StepCount_C2 = 169,
        [LocalizedDescription("txt_flatness_c1")]
        Flatness_C1 = 170,
        [LocalizedDescription("txt_flatness_c2")]
        Flatness_C2 = 171,
        [LocalizedDescription("txt_closing_error_c1")]
        ClosingError_C1 = 172,
        [LocalizedDescription("txt_closing_error_c2")]
        ClosingError_C2 = 173,
        [LocalizedDescription("txt_correction_index_c1")]
        CorrectionIndex_C1 = 174,
        [LocalizedDescription("txt_correction_index_c2")]
        CorrectionIndex_C2 = 175,
        [LocalizedDescription("txt_vertical_deflection_x")]
        VerticalDeflectionX = 176,
        [LocalizedDescription("txt_vertical_deflection_x_c1")]
        VerticalDeflectionX_C1 = 177,
        [LocalizedDescription("txt_vertical_deflection_x_c2")]
        VerticalDeflectionX_C2 = 178,
        [LocalizedDescription("txt_vertical_deflection_y")]
        VerticalDeflectionY = 179,
        [LocalizedDescription("txt_vertical_deflection_y_c1")]
        VerticalDeflectionY_C1 = 180,
        [LocalizedDescription("txt_vertical_deflection_y_c2")]
        VerticalDeflectionY_C2 = 181,
        /// <summary>
        /// The member is named ResultingVerticalDeflection, but its key is
        /// txt_resulting_deviation_from_true_vertical, which does not follow the
        /// vertical_deflection wording of its neighbours.
        /// </summary>
        [LocalizedDescription("txt_resulting_deviation_from_true_vertical")]
        ResultingVerticalDeflection = 182,
        /// <summary>
        /// Step lengths run 183 to 190 in the same axis order as the count and distance runs,
        /// followed by C1 and C2. The Z reference step length is not here and sits at 203.
        /// </summary>
        [LocalizedDescription("txt_step_length_x")]
        StepLengthX = 183,
        [LocalizedDescription("txt_step_length_x_ref")]
        StepLengthXREF = 184,
        [LocalizedDescription("txt_step_length_y")]
        StepLengthY = 185,
        [LocalizedDescription("txt_step_length_y_ref")]
        StepLengthYREF = 186,
        [LocalizedDescription("txt_step_length_z")]
        StepLengthZ = 187,
        [LocalizedDescription("txt_step_length_diagonal")]
        StepLengthDiagonal = 188,
        [LocalizedDescription("txt_step_length_c1")]
        StepLength_C1 = 189,
        [LocalizedDescription("txt_step_length_c2")]
        StepLength_C2 = 190,
        [LocalizedDescription("txt_closing_error_x")]
        ClosingErrorX = 191,
        [LocalizedDescription("txt_closing_error_y")]
        ClosingErrorY = 192,
        [LocalizedDescription("txt_way_of_measurement")]
        WayOfMeasurement = 193,
        [LocalizedDescription("txt_state_measurement_device")]
        StateMeasurementDevice = 194,
        [LocalizedDescription("txt_standard_deviation_angular_error")]
        StandardDeviationAngularError = 195,
        /// <summary>
        /// These two support flatness members are separate from Flatness_FSupport at 81 and carry
        /// their own keys, so code handling support flatness has three members to consider.
        /// </summary>
        [LocalizedDescription("txt_flatness_f1_support")]
        Flatness_F1_Support = 196,
        [LocalizedDescription("txt_flatness_f2_support")]
        Flatness_F2_Support = 197,
        [LocalizedDescription("txt_deviation_l1_l2_iso1101")]
        Deviation_L1_L2_ISO1101 = 198,
        [LocalizedDescription("txt_deviation_l1_l2_end_points")]
        Deviation_L1_L2_Endpoints = 199,
        [LocalizedDescription("txt_deviation_l1_l2_linear_regression")]
        Deviation_L1_L2_Linear_Regression = 200,
        /// <summary>
        /// The Z reference members for count, distance and length are numbered together here at 201
        /// to 203, not inside the runs starting at 44, 50 and 183. Range checks over those runs
        /// leave them out.
        /// </summary>
        [LocalizedDescription("txt_step_count_z_ref")]
        StepCountZREF = 201,
        [LocalizedDescription("txt_step_distance_z_ref")]
        StepDistanceZREF = 202,
        [LocalizedDescription("txt_step_length_z_ref")]
        StepLengthZREF = 203,
        [LocalizedDescription("txt_measurement_device_x_f1")]
        MeasurementDeviceX_F1 = 204,
        [LocalizedDescription("txt_measurement_device_x_f2")]
        MeasurementDeviceX_F2 = 205,
        [LocalizedDescription("txt_reference_device_x_f1")]
        ReferenceDeviceX_F1 = 206,
        [LocalizedDescription("txt_reference_device_x_f2")]
        ReferenceDeviceX_F2 = 207,
        /// <summary>
        /// Standard deviations for the measurement device come first at 208 to 214, with X_F1 and
        /// X_F2 placed straight after X. The reference device follows at 215 to 220 in the same
        /// order but has no yaw member, ending at diagonal.
        /// </summary>
        [LocalizedDescription("txt_standard_deviation_measurement_device_x")]
        StandardDeviationMeasurementDeviceX = 208,
        [LocalizedDescription("txt_standard_deviation_measurement_device_x_f1")]
        StandardDeviationMeasurementDeviceX_F1 = 209,
        [LocalizedDescription("txt_standard_deviation_measurement_device_x_f2")]
        StandardDeviationMeasurementDeviceX_F2 = 210,
        [LocalizedDescription("txt_standard_deviation_measurement_device_y")]
        StandardDeviationMeasurementDeviceY = 211,
        [LocalizedDescription("txt_standard_deviation_measurement_device_z")]
        StandardDeviationMeasurementDeviceZ = 212,
        [LocalizedDescription("txt_standard_deviation_measurement_device_diagonal")]
        StandardDeviationMeasurementDeviceDiagonal = 213,
        [LocalizedDescription("txt_standard_deviation_measurement_device_yaw")]
        StandardDeviationMeasurementDeviceYaw = 214,
        [LocalizedDescription("txt_standard_deviation_reference_device_x")]
        StandardDeviationReferenceDeviceX = 215,
        [LocalizedDescription("txt_standard_deviation_reference_device_x_f1")]
        StandardDeviationReferenceDeviceX_F1 = 216,
        [LocalizedDescription("txt_standard_deviation_reference_device_x_f2")]
        StandardDeviationReferenceDeviceX_F2 = 217,
        [LocalizedDescription("txt_standard_deviation_reference_device_y")]
        StandardDeviationReferenceDeviceY = 218,
        [LocalizedDescription("txt_standard_deviation_reference_device_z")]
        StandardDeviationReferenceDeviceZ = 219,
        [LocalizedDescription("txt_standard_deviation_reference_device_diagonal")]
        StandardDeviationReferenceDeviceDiagonal = 220,
        [LocalizedDescription("txt_software_version_current_measurement")]
        SoftwareVersionCurrentMeasurement = 221,
        [LocalizedDescription("txt_standard_deviation_parallelism")]
        StandardDeviationParallelism = 222,
        /// <summary>
        /// The four Straightness_L members with three line letters take 223 to 226. They cover
        /// every order starting with L1 or L2 whose last two letters differ.
        /// </summary>
        [LocalizedDescription("txt_straightness_l1_l1_l2")]
        Straightness_L1_L1_L2 = 223,
        [LocalizedDescription("txt_straightness_l1_l2_l1")]
        Straightness_L1_L2_L1 = 224,
        [LocalizedDescription("txt_straightness_l2_l1_l2")]
        Straightness_L2_L1_L2 = 225,
        [LocalizedDescription("txt_straightness_l2_l2_l1")]
        Straightness_L2_L2_L1 = 226,
        [LocalizedDescription("txt_temperature_top_begin")]
        TemperatureTopBegin = 227,
        [LocalizedDescription("txt_temperature_top_end")]
        TemperatureTopEnd = 228,
        [LocalizedDescription("txt_temperature_bottom_begin")]
        TemperatureBottomBegin = 229,
        [LocalizedDescription("txt_temperature_bottom_end")]
        TemperatureBottomEnd = 230,
        [LocalizedDescription("txt_humidity_begin")]
        HumidityBegin = 231,
        [LocalizedDescription("txt_humidity_end")]
        HumidityEnd = 232,
        [LocalizedDescription("txt_flatness_norm")]
        Flatness_Norm = 233,
        [LocalizedDescription("txt_sweep_height")]
        SweepHeight = 234,
        [LocalizedDescription("txt_sweep_interval")]
        SweepInterval = 235,
        /// <summary>
        /// HeightDifference is the F1 to F2 case, as its key txt_height_difference_f1_to_f2 shows,
        /// even though the name has no surface suffix. From here to 265, each height difference
        /// takes an even value and its standard deviation the next odd value. For pair Fi to Fj,
        /// the even value is 236 plus 2 × ((j−1)(j−2)/2 + (i−1)). For example, F3toF5 gives 236 + 2
        /// × (3 + 2) = 246 + 6 = 252, with its deviation at 253.
        /// </summary>
        [LocalizedDescription("txt_height_difference_f1_to_f2")]
        HeightDifference = 236,
        [LocalizedDescription("txt_standard_deviation_height_difference_f1_to_f2")]
        StandardDeviationHeightDifference = 237,
        [LocalizedDescription("txt_height_difference_f1_to_f3")]
        HeightDifferenceF1toF3 = 238,
        [LocalizedDescription("txt_standard_deviation_height_difference_f1_to_f3")]
        StandardDeviationHeightDifferenceF1toF3 = 239,
        [LocalizedDescription("txt_height_difference_f2_to_f3")]
        HeightDifferenceF2toF3 = 240,
        [LocalizedDescription("txt_standard_deviation_height_difference_f2_to_f3")]
        StandardDeviationHeightDifferenceF2toF3 = 241,
        [LocalizedDescription("txt_height_difference_f1_to_f4")]
        HeightDifferenceF1toF4 = 242,
        [LocalizedDescription("txt_standard_deviation_height_difference_f1_to_f4")]
        StandardDeviationHeightDifferenceF1toF4 = 243,
        [LocalizedDescription("txt_height_difference_f2_to_f4")]
        HeightDifferenceF2toF4 = 244,
        [LocalizedDescription("txt_standard_deviation_height_difference_f2_to_f4")]
        StandardDeviationHeightDifferenceF2toF4 = 245,
        [LocalizedDescription("txt_height_difference_f3_to_f4")]
        HeightDifferenceF3toF4 = 246,
        [LocalizedDescription("txt_standard_deviation_height_difference_f3_to_f4")]
        StandardDeviationHeightDifferenceF3toF4 = 247,
        [LocalizedDescription("txt_height_difference_f1_to_f5")]
        HeightDifferenceF1toF5 = 248,
        [LocalizedDescription("txt_standard_deviation_height_difference_f1_to_f5")]
        StandardDeviationHeightDifferenceF1toF5 = 249,
        [LocalizedDescription("txt_height_difference_f2_to_f5")]
        HeightDifferenceF2toF5 = 250,
        [LocalizedDescription("txt_standard_deviation_height_difference_f2_to_f5")]
        StandardDeviationHeightDifferenceF2toF5 = 251,
        [LocalizedDescription("txt_height_difference_f3_to_f5")]
        HeightDifferenceF3toF5 = 252,
        [LocalizedDescription("txt_standard_deviation_height_difference_f3_to_f5")]
        StandardDeviationHeightDifferenceF3toF5 = 253,
        [LocalizedDescription("txt_height_difference_f4_to_f5")]
        HeightDifferenceF4toF5 = 254,
        [LocalizedDescription("txt_standard_deviation_height_difference_f4_to_f5")]
        StandardDeviationHeightDifferenceF4toF5 = 255,
        [LocalizedDescription("txt_height_difference_f1_to_f6")]
        HeightDifferenceF1toF6 = 256,
        [LocalizedDescription("txt_standard_deviation_height_difference_f1_to_f6")]
        StandardDeviationHeightDifferenceF1toF6 = 257,
        [LocalizedDescription("txt_height_difference_f2_to_f6")]
        HeightDifferenceF2toF6 = 258,
        [LocalizedDescription("txt_standard_deviation_height_difference_f2_to_f6")]
        StandardDeviationHeightDifferenceF2toF6 = 259,
        [LocalizedDescription("txt_height_difference_f3_to_f6")]
        HeightDifferenceF3toF6 = 260,
        [LocalizedDescription("txt_standard_deviation_height_difference_f3_to_f6")]
        StandardDeviationHeightDifferenceF3toF6 = 261,
        [LocalizedDescription("txt_height_difference_f4_to_f6")]
        HeightDifferenceF4toF6 = 262,
        [LocalizedDescription("txt_standard_deviation_height_difference_f4_to_f6")]
        StandardDeviationHeightDifferenceF4toF6 = 263,
        [LocalizedDescription("txt_height_difference_f5_to_f6")]
        HeightDifferenceF5toF6 = 264,
        /// <summary>
        /// This last member carries no trailing comma, so adding a member after it needs a comma
        /// here. With 0 to 265 already taken, the next member can use 266.
        /// </summary>
        [LocalizedDescription("txt_standard_deviation_height_difference_f5_to_f6")]
        StandardDeviationHeightDifferenceF5toF6 = 265


    }
}
