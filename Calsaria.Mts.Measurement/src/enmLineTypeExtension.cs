/*
 * Two predicates, each matching exactly one line type: TmpAbsoluteLine is temporary and
 * DrawingLine is make-up.
 */
namespace Calsaria.Mts.Measurement
{
	public static class enmLineTypeExtension
	{

		public static bool IsTempLine(this enmLineType lineType)
			=> lineType == enmLineType.TmpAbsoluteLine;

		public static bool IsMakeUpLine(this enmLineType lineType)
			=> lineType == enmLineType.DrawingLine;


	}
} //end of namespace Calsaria.Mts.Measurement
