/*
 * Compares two points by exact equality of their rounded X, Y and Z, ignoring height.
 */
using System.Windows.Media.Media3D;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
	public static class CPoint3DExtension
	{
		public static bool IsSamePoint(this CPoint3DEx point, CPoint3DEx other)
		{
			return point.X == other.X && point.Y == other.Y && point.Z == other.Z;
		}
	}
}
