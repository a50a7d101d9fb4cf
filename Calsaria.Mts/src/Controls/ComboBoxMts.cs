/*
 * Draws the entries of an owner-drawn combo box: a ComboBoxItem with an image gets that image
 * scaled to the row height, left of its text; any other entry gets text only.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>
	/// A combo box that, when owner drawn, draws each ComboBoxItem with its image before the text.
	/// </summary>
	public class ComboBoxMts : ComboBox
	{
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when there is no entry to draw; then only the background and the focus
			// frame are drawn.
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				object objItem = Items[e.Index];
				int intLeft = e.Bounds.Left + 2;
				ComboBoxItem cbi = objItem as ComboBoxItem;
				if (cbi != null && cbi.Image != null)
				{
					int intHeight = e.Bounds.Height - 4;
					// Keeps the aspect ratio at the row height minus 4: a 40x20 image in a
					// 20-pixel row is drawn 16 high and 40*16/20 = 32 wide; an image of zero
					// height is drawn square.
					int intWidth = cbi.Image.Height > 0 ? cbi.Image.Width * intHeight / cbi.Image.Height : intHeight;
					e.Graphics.DrawImage(cbi.Image, new Rectangle(intLeft, e.Bounds.Top + 2, intWidth, intHeight));
					intLeft += intWidth + 4;
				}
				TextRenderer.DrawText(e.Graphics, GetItemText(objItem), e.Font,
					new Rectangle(intLeft, e.Bounds.Top, e.Bounds.Right - intLeft, e.Bounds.Height), e.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
