/*
 * Predicates that place figure types into overlapping groups. A type may belong to several groups,
 * e.g. Circle is both circular and surface, and a type not listed in a predicate returns false.
 */
namespace Calsaria.Mts.Measurement
{
	public static class enmFigureTypeExtensions
	{

		/// <summary>
		/// The two AngleCalsariaSCS figures are treated as squareness figures as well.
		/// </summary>
		public static bool IsSquareness(this enmFigureType ft)
		{
			switch (ft) {
				case enmFigureType.Squareness: case enmFigureType.AngleCalsariaSCS: return true;
				case enmFigureType.AngleCalsariaSCSWithTwist: return true;
				default: return false;
			}
		}
		/// <summary>
		/// Spindle, RotaryPlate and Wobble count as circular, but CircleWithTwistWheel does not.
		/// </summary>
		public static bool IsCircular(this enmFigureType ft)
		{
			switch (ft) {
				case enmFigureType.Circle: case enmFigureType.CircleWithTwist: return true;
				case enmFigureType.Spindle: case enmFigureType.RotaryPlate: return true;
				case enmFigureType.Wobble: return true;
				default: return false;
			}
		}
		public static bool IsGrid(this enmFigureType ft)
		{
			switch (ft) {
				case enmFigureType.Grid: case enmFigureType.GridUnionJack: return true;
				default: return false;
			}
		}
		/// <summary>
		/// WorkPlate counts as spindle though it is not circular; Spindle and RotaryPlate are both.
		/// </summary>
		public static bool IsSpindle(this enmFigureType ft)
		{
			switch (ft) {
				case enmFigureType.Spindle: case enmFigureType.WorkPlate: case enmFigureType.RotaryPlate: return true;
				default: return false;
			}
		}

		/// <summary>
		/// Line-with-twist figures count as surfaces, while spindle, rotary and wobble figures do
		/// not.
		/// </summary>
		public static bool IsSurface(this enmFigureType ft)
		{
			switch (ft) {
				case enmFigureType.Circle: case enmFigureType.CircleWithTwist: case enmFigureType.CircleWithTwistWheel:
				case enmFigureType.Grid: case enmFigureType.GridUnionJack:
				case enmFigureType.LineWithTwist: case enmFigureType.LineWithTwist2d: return true;
				default: return false;
			}
		}

	}
} //end of namespace Calsaria.Mts.Measurement
