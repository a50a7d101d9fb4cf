/*
 * Shows an exception to the user in one of two ways. One is a plain error message box captioned
 * with the product name, built from the exception text plus the module, class, method and stack
 * trace held in the arguments. The other is the FException dialog, kept on top and shown modally,
 * then closed and disposed.
 */
using System.Windows.Forms;

namespace Calsaria.Mts
{
	public class CException
	{
        //---------------------------------------------------------------------------
        public static void ShowErrorMessage(ErrorEventArguments args)
        {
           MessageBox.Show(args.objException.Message+"\n\n"
                + "Module:" + args.strModule + "\n"
                + "Class:" + args.strClass + "\n"
                + "Method Name:" + args.strFunction + "\n"
                + "Stack Trace:" + args.objException.StackTrace + "\n",
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

		//---------------------------------------------------------------------------
		public static void ShowException(ErrorEventArguments args)
		{
            FException frmException = new FException(args);
			frmException.TopMost = true;
			frmException.ShowDialog();
			frmException.Close();
			frmException.Dispose();
		}
	}
}
