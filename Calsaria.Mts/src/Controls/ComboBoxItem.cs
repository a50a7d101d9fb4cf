using System.Drawing;

namespace Calsaria.Mts.Controls
{
	/// <summary>An entry of a ComboBoxMts: the value and the image drawn before its text.</summary>
	public class ComboBoxItem
	{
		public ComboBoxItem(object objItem, Image image)
		{
			Value = objItem;
			Image = image;
		}

		public object Value { get; set; }

		public Image Image { get; set; }

		public override string ToString()
		{
			return Value != null ? Value.ToString() : "";
		}
	}
}
