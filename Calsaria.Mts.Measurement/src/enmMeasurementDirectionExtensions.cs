/*
 * Extension methods that classify, normalise and translate enmMeasurementDirection values. The
 * predicates test axis membership and sign, Abs and Inv fold or flip the sign, and ToDirection
 * maps a direction onto enmDirection with either a fixed table or one chosen by the coordinate
 * plane. IsX, IsY and Abs group Circular with the X axis and Radial with the Y axis, while Inv
 * leaves both unchanged. The public methods delegate to private helpers in the Helpers region.
 */
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
	public static class enmMeasurementDirectionExtensions
	{


		/// <summary>
		/// Circular counts as X here and also in IsC, so a circular direction answers true to both;
		/// Radial is not X.
		/// </summary>
		public static bool IsX(this enmMeasurementDirection direction)
		{
			switch (direction) {
				case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return true;
				case enmMeasurementDirection.Circular: return true;
				default: return false;
			}
		}
		/// <summary>
		/// Radial counts as Y, mirroring Circular in IsX; Abs maps these two the same way, Circular
		/// to PosX and Radial to PosY.
		/// </summary>
		public static bool IsY(this enmMeasurementDirection direction)
		{
			switch (direction) {
				case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return true;
				case enmMeasurementDirection.Radial: return true;
				default: return false;
			}

		}
		public static bool IsZ(this enmMeasurementDirection direction)
			=> (direction == enmMeasurementDirection.PosZ || direction == enmMeasurementDirection.NegZ);

		/// <summary>
		/// Both diagonal signs count, and a diagonal is never X, Y or Z by the predicates above.
		/// </summary>
		public static bool IsD(this enmMeasurementDirection direction)
			=> (direction == enmMeasurementDirection.PosDiagonal || direction == enmMeasurementDirection.NegDiagonal);
		public static bool IsC(this enmMeasurementDirection direction)
			=> (direction == enmMeasurementDirection.Circular);
		public static bool IsR(this enmMeasurementDirection direction)
			=> (direction == enmMeasurementDirection.Radial);

		/// <summary>
		/// Only the three signed axis values count; NegDiagonal returns false, as do Circular and
		/// Radial.
		/// </summary>
		public static bool IsNegative(this enmMeasurementDirection direction)
			=> (direction == enmMeasurementDirection.NegX || direction == enmMeasurementDirection.NegY || direction == enmMeasurementDirection.NegZ);


		/// <summary>
		/// Uses the fixed table in GetDirection, which gives the same results as the XY case of the
		/// plane-aware overload.
		/// </summary>
		public static enmDirection ToDirection(this enmMeasurementDirection direction) => GetDirection(direction);
		public static enmDirection ToDirection(this enmMeasurementDirection direction, enmCoordinatePlain coordinatePlain) => GetDirection(direction, coordinatePlain);
		/// <summary>
		/// Drops the sign, e.g. NegZ becomes PosZ and NegDiagonal becomes PosDiagonal.
		/// </summary>
		public static enmMeasurementDirection Abs(this enmMeasurementDirection measurementDirection) => GetAbs(measurementDirection);
		/// <summary>
		/// Flips the sign, e.g. PosY becomes NegY; applying it twice gives back the input for every
		/// value.
		/// </summary>
		public static enmMeasurementDirection Inv(this enmMeasurementDirection measurementDirection) => GetInv(measurementDirection);


		/// <summary>
		/// The int argument is never read; it only gives this extension a signature different from
		/// Enum.ToString(), which as an instance method would otherwise always be chosen over an
		/// extension. The sign is dropped, so NegX gives "X", and Radial or any other unlisted
		/// value gives an empty string.
		/// </summary>
		public static string ToString(this enmMeasurementDirection direction, int intDummy)
		{
			switch (direction) {
				case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return "X";
				case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return "Y";
				case enmMeasurementDirection.PosZ: case enmMeasurementDirection.NegZ: return "Z";
				case enmMeasurementDirection.Circular: return "Circular";
				case enmMeasurementDirection.PosDiagonal: case enmMeasurementDirection.NegDiagonal: return "Diagonal";
				default: return "";
			}
		}



		


		#region *** Helpers ***

		/// <summary>
		/// X and Circular map to Longitudinal, and Y and Z to Diameter; Radial is not listed, so it
		/// yields Undefined.
		/// </summary>
		private static enmDirection GetDirection(enmMeasurementDirection direction)
		{
			switch (direction) {
				case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return enmDirection.Longitudinal;
				case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return enmDirection.Diameter;
				case enmMeasurementDirection.PosZ: case enmMeasurementDirection.NegZ: return enmDirection.Diameter;
				case enmMeasurementDirection.Circular: return enmDirection.Longitudinal;
				case enmMeasurementDirection.PosDiagonal: case enmMeasurementDirection.NegDiagonal: return enmDirection.Diagonal;
				default: return enmDirection.Undefined;
			}
		}

		/// <summary>
		/// The plane only changes the X and Y rows: XY and XZ share one table, while YZ swaps them
		/// so Y becomes Longitudinal and X becomes Diameter. Z is Diameter, Circular Longitudinal
		/// and the diagonals Diagonal in every plane, and an unknown plane gives Undefined for any
		/// direction.
		/// </summary>
		private static enmDirection GetDirection(enmMeasurementDirection direction, enmCoordinatePlain coordinatePlain)
		{
			switch (coordinatePlain) {
				case enmCoordinatePlain.XY:
					switch (direction) {
						case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return enmDirection.Longitudinal;
						case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return enmDirection.Diameter;
						case enmMeasurementDirection.PosZ: case enmMeasurementDirection.NegZ: return enmDirection.Diameter;
						case enmMeasurementDirection.Circular: return enmDirection.Longitudinal;
						case enmMeasurementDirection.PosDiagonal: case enmMeasurementDirection.NegDiagonal: return enmDirection.Diagonal;
						default: return enmDirection.Undefined;
					}
				case enmCoordinatePlain.XZ:
					switch (direction) {
						case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return enmDirection.Longitudinal;
						case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return enmDirection.Diameter;
						case enmMeasurementDirection.PosZ: case enmMeasurementDirection.NegZ: return enmDirection.Diameter;
						case enmMeasurementDirection.Circular: return enmDirection.Longitudinal;
						case enmMeasurementDirection.PosDiagonal: case enmMeasurementDirection.NegDiagonal: return enmDirection.Diagonal;
						default: return enmDirection.Undefined;
					}
				// Example: PosX in YZ gives Diameter, whereas in XY or XZ it gives Longitudinal.
				case enmCoordinatePlain.YZ:
					switch (direction) {
						case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return enmDirection.Diameter;
						case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return enmDirection.Longitudinal;
						case enmMeasurementDirection.PosZ: case enmMeasurementDirection.NegZ: return enmDirection.Diameter;
						case enmMeasurementDirection.Circular: return enmDirection.Longitudinal;
						case enmMeasurementDirection.PosDiagonal: case enmMeasurementDirection.NegDiagonal: return enmDirection.Diagonal;
						default: return enmDirection.Undefined;
					}
				default: return enmDirection.Undefined;
			}
		}

		/// <summary>
		/// Circular folds onto PosX and Radial onto PosY, matching IsX and IsY; values not listed
		/// come back unchanged.
		/// </summary>
		private static enmMeasurementDirection GetAbs(enmMeasurementDirection measurementDirection)
		{
			switch (measurementDirection) {
				case enmMeasurementDirection.PosX: case enmMeasurementDirection.NegX: return enmMeasurementDirection.PosX;
				case enmMeasurementDirection.PosY: case enmMeasurementDirection.NegY: return enmMeasurementDirection.PosY;
				case enmMeasurementDirection.PosZ: case enmMeasurementDirection.NegZ: return enmMeasurementDirection.PosZ;
				case enmMeasurementDirection.PosDiagonal: case enmMeasurementDirection.NegDiagonal: return enmMeasurementDirection.PosDiagonal;
				case enmMeasurementDirection.Circular: return enmMeasurementDirection.PosX;
				case enmMeasurementDirection.Radial: return enmMeasurementDirection.PosY;
				default: return measurementDirection;
			}
		}

		/// <summary>
		/// Circular and Radial have no opposite here and fall to the default, which returns the
		/// same value.
		/// </summary>
		private static enmMeasurementDirection GetInv(enmMeasurementDirection measurementDirection)
		{
			switch (measurementDirection) {
				case enmMeasurementDirection.PosX: return enmMeasurementDirection.NegX;
				case enmMeasurementDirection.NegX: return enmMeasurementDirection.PosX;
				case enmMeasurementDirection.PosY: return enmMeasurementDirection.NegY;
				case enmMeasurementDirection.NegY: return enmMeasurementDirection.PosY;
				case enmMeasurementDirection.PosZ: return enmMeasurementDirection.NegZ;
				case enmMeasurementDirection.NegZ: return enmMeasurementDirection.PosZ;
				case enmMeasurementDirection.PosDiagonal: return enmMeasurementDirection.NegDiagonal;
				case enmMeasurementDirection.NegDiagonal: return enmMeasurementDirection.PosDiagonal;
				default: return measurementDirection;
			}
		}

		#endregion //*** Helpers ***


	}
} //end of namespace Calsaria.Mts.Measurement
