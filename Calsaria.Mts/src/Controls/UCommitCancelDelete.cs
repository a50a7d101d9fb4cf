using System;
using System.Windows;
using System.Windows.Controls;

namespace Calsaria.Mts.Controls
{
	/// <summary>
	/// WPF command bar of the edit dialogs. OK, Cancel and Delete raise Commit, Cancel and Delete;
	/// Import and Export are shown for the dialogs to hook their Click; Add, Edit and Print are hidden
	/// until a dialog shows them.
	/// </summary>
	public class UCommitCancelDelete : UserControl
	{
		public Button cmdOK;
		public Button cmdCancel;
		public Button cmdDelete;
		public Button cmdAdd;
		public Button cmdEdit;
		public Button cmdPrint;
		public Button cmdImport;
		public Button cmdExport;

		public event Action Commit;
		public event Action Cancel;
		public event Action Delete;

		public UCommitCancelDelete()
		{
			StackPanel pnlButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
			cmdAdd = AddButton(pnlButtons, Translation.txt_add, Visibility.Collapsed);
			cmdEdit = AddButton(pnlButtons, Translation.txt_edit, Visibility.Collapsed);
			cmdDelete = AddButton(pnlButtons, Translation.txt_delete, Visibility.Visible);
			cmdImport = AddButton(pnlButtons, Translation.txt_import, Visibility.Visible);
			cmdExport = AddButton(pnlButtons, Translation.txt_export, Visibility.Visible);
			cmdPrint = AddButton(pnlButtons, Translation.txt_print, Visibility.Collapsed);
			cmdOK = AddButton(pnlButtons, Translation.txt_ok, Visibility.Visible);
			cmdCancel = AddButton(pnlButtons, Translation.txt_cancel, Visibility.Visible);
			Content = pnlButtons;

			cmdOK.Click += (s, e) => { if (Commit != null) Commit(); };
			cmdCancel.Click += (s, e) => { if (Cancel != null) Cancel(); };
			cmdDelete.Click += (s, e) => { if (Delete != null) Delete(); };
		}

		private static Button AddButton(StackPanel pnl, string strText, Visibility visibility)
		{
			Button cmd = new Button { Content = strText, MinWidth = 90, Margin = new Thickness(3), Visibility = visibility };
			pnl.Children.Add(cmd);
			return cmd;
		}
	}
}
