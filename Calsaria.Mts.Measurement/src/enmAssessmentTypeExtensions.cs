/*
 * Maps assessment types to placeholder tokens of the form [%txt_...%]; ScriptedTranslation only
 * exposes the private lookup, and the token is returned as text, not resolved here.
 */
using Calsaria.Mts.Devices;
using Calsaria.Mts.Controls;


namespace Calsaria.Mts.Measurement
{
	public static class enmAssessmentTypeExtensions
	{

		public static string ScriptedTranslation(this enmAssessmentType at) => GetScriptedTranslation(at);



		#region *** Helpers ***

		/// <summary>
		/// Some types share a token: Coplanarity and Parallelism both give [%txt_parallelism%], and
		/// Straightness and SelectedLineStraightness both give [%txt_straightness%], so a token
		/// cannot be mapped back to one type.
		/// </summary>
		private static string GetScriptedTranslation(enmAssessmentType at)
		{
			switch (at) {
				case (enmAssessmentType.AlignmentHelp): return "[%txt_alignment_help%]";
				case (enmAssessmentType.ClosingError): return "[%txt_closing_error%]";
				case (enmAssessmentType.Coplanarity): return "[%txt_parallelism%]";
				case (enmAssessmentType.CorrectionIndex): return "[%txt_index_of_correction%]";
				case (enmAssessmentType.Flatness): return "[%txt_flatness%]";
				case (enmAssessmentType.FlatnessQuality): return "[%txt_flatness_standards%]";
				case (enmAssessmentType.ObjectInclination): return "[%txt_inclination%]";
				case (enmAssessmentType.Parallelism): return "[%txt_parallelism%]";
				case (enmAssessmentType.Pitch): return "[%txt_pitch%]";
				case (enmAssessmentType.Roll): return "[%txt_roll%]";
				case (enmAssessmentType.SelectedLineStraightness): return "[%txt_straightness%]";
				case (enmAssessmentType.Squareness): return "[%txt_squareness%]";
				case (enmAssessmentType.Straightness): return "[%txt_straightness%]";
				case (enmAssessmentType.VerticalDeflection): return "[%txt_deviation_from_the_true_vertical%]";
				case (enmAssessmentType.Yaw): return "[%txt_yaw%]";
				// A type not listed here gets an empty string rather than an error.
				default: return "";
			}
		}

		#endregion //*** Helpers ***


	}
} //end of namespace Calsaria.Mts.Measurement
