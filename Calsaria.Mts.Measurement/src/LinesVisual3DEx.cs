/*
 * Extends the Helix lines visual with a settable inclination direction kept in a plain field.
 */
using System.Windows;

using HelixToolkit.Wpf;

namespace Calsaria.Mts.Measurement
{
	public class LinesVisual3DEx : LinesVisual3D
	{
		enmMeasurementDirection inclinationDirection;

		public enmMeasurementDirection InclinationDirection
		{
			get { return inclinationDirection; }
			set { inclinationDirection = value; }
		}
	}
}
