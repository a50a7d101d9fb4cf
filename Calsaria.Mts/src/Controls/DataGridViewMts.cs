using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>The product's grid: double buffered, so large value tables scroll without flicker.</summary>
	public class DataGridViewMts : DataGridView
	{
		public DataGridViewMts()
		{
			DoubleBuffered = true;
		}
	}
}
