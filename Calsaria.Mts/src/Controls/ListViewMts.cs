using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>The product's list view: double buffered, so refreshing the list does not flicker.</summary>
	public class ListViewMts : ListView
	{
		public ListViewMts()
		{
			DoubleBuffered = true;
		}
	}
}
