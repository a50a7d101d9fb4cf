using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>The product's tab page: white, double buffered.</summary>
	public class TabPageMts : TabPage
	{
		public TabPageMts()
		{
			DoubleBuffered = true;
			UseVisualStyleBackColor = false;
			BackColor = System.Drawing.Color.White;
		}

		public TabPageMts(string strText) : this()
		{
			Text = strText;
		}
	}
}
