/*
 * Extension predicates that sort enmScalaPosition values along three axes: left/right, top/bottom
 * and front/behind. Each predicate matches four of the eight Front/Behind, Left/Right, Top/Bottom
 * combinations. For any of those eight, exactly one predicate of each pair is true; any other
 * value gives false for all six.
 */
namespace Calsaria.Mts.Measurement
{
	public static class enmAssessmentScalaPositionExtension
	{

		/// <summary>
		/// Example: FrontRightTop is right, top and front, so IsRight, IsTop and IsFront are true
		/// and their opposites are false.
		/// </summary>
		public static bool IsRight(this enmScalaPosition position)
			=> (position == enmScalaPosition.BehindRightBottom)
				|| (position == enmScalaPosition.BehindRightTop)
				|| (position == enmScalaPosition.FrontRightBottom)
				|| (position == enmScalaPosition.FrontRightTop);

		public static bool IsLeft(this enmScalaPosition position)
			=> (position == enmScalaPosition.BehindLeftBottom)
				|| (position == enmScalaPosition.BehindLeftTop)
				|| (position == enmScalaPosition.FrontLeftBottom)
				|| (position == enmScalaPosition.FrontLeftTop);

		public static bool IsTop(this enmScalaPosition position)
			=> (position == enmScalaPosition.BehindLeftTop)
				|| (position == enmScalaPosition.BehindRightTop)
				|| (position == enmScalaPosition.FrontLeftTop)
				|| (position == enmScalaPosition.FrontRightTop);

		public static bool IsBottom(this enmScalaPosition position)
			=> (position == enmScalaPosition.BehindLeftBottom)
				|| (position == enmScalaPosition.BehindRightBottom)
				|| (position == enmScalaPosition.FrontLeftBottom)
				|| (position == enmScalaPosition.FrontRightBottom);


		/// <summary>
		/// Front and behind split the eight positions by depth only, whatever their side and
		/// height.
		/// </summary>
		public static bool IsFront(this enmScalaPosition position)
			=> (position == enmScalaPosition.FrontLeftBottom)
				|| (position == enmScalaPosition.FrontLeftTop)
				|| (position == enmScalaPosition.FrontRightBottom)
				|| (position == enmScalaPosition.FrontRightTop);

		public static bool IsBehind(this enmScalaPosition position)
			=> (position == enmScalaPosition.BehindLeftBottom)
				|| (position == enmScalaPosition.BehindLeftTop)
				|| (position == enmScalaPosition.BehindRightBottom)
				|| (position == enmScalaPosition.BehindRightTop);


	}
} //end of namespace Calsaria.Mts.Measurement
