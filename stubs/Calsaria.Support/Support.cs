// Stand-in for the general helpers of the maker's support library (Calsaria.Support): only the
// members the measurement calls.
namespace Calsaria.Support
{
	/// <summary>
	/// Helpers for comparing computed values
	/// </summary>
	public static class MathHelper
	{
		/// <summary>
		/// Decimal places to which coordinates (in metres) are rounded before they are compared:
		/// values closer than a micrometre count as equal
		/// </summary>
		public const int Accuracy = 6;
	}
}
