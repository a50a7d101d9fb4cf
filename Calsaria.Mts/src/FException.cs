/*
 * Error dialog built in code: a read-only scrolling text box with the message, module, class,
 * method and stack trace from ErrorEventArguments, above an OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts
{
	/// <summary>
	/// Dialog that shows an ErrorEventArguments: the message, where it happened and the stack trace.
	/// </summary>
	public class FException : Form
	{
		public FException(ErrorEventArguments args)
		{
			Text = Application.ProductName;
			Size = new Size(640, 400);
			StartPosition = FormStartPosition.CenterScreen;
			TextBox txtDetails = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
			// args and its objException must not be null; the other fields may be null and then
			// show as empty text.
			txtDetails.Text = args.objException.Message + "\r\n\r\nModule: " + args.strModule + "\r\nClass: " + args.strClass
				+ "\r\nMethod Name: " + args.strFunction + "\r\n\r\n" + args.stackTrace;
			Button btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add(txtDetails);
			Controls.Add(btnOk);
			AcceptButton = btnOk;
		}
	}
}
