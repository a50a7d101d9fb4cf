/*
 * Extends the Helix pipe visual so each instance can carry a CFigure.
 */
using System.Windows;

using HelixToolkit.Wpf;

namespace Calsaria.Mts.Measurement
{
	class PipeVisual3DEx : PipeVisual3D
	{
		CFigure fig;

		public CFigure Figure
		{
			get { return fig; }
			set { fig = value; }
		}
	}
}
