// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): the bus
// diagnostics dialog melviRiaWpf.UMelviRia and the bus functions it is given (WyBusFncObject).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace melviRiaWpf
{
	/// <summary>The bus functions the dialog calls.</summary>
	public class WyBusFncObject
	{
		public Func<string> _GetLog;
		public Func<bool> _CreateIniFile;
		public Func<bool> _LoadIniFile;
		public Action<bool> _SetTrace;
	}

	/// <summary>
	/// Bus diagnostics: the application and bus versions, the trace switch, the bus log and the
	/// bus ini file.
	/// </summary>
	public class UMelviRia : Window
	{
		private readonly WyBusFncObject objFnc;
		private readonly TextBox txtLog = new TextBox();
		private readonly CheckBox chkTrace = new CheckBox();
		private bool blnTraceEnabled;

		public event EventHandler TraceEnabledChanged;

		public UMelviRia(WyBusFncObject objFnc, string strProductName, string strProductVersion, string strCompanyName,
			string strWyBusVersion, bool blnTraceEnabled, CultureInfo objCulture)
		{
			this.objFnc = objFnc;
			this.blnTraceEnabled = blnTraceEnabled;
			Language = System.Windows.Markup.XmlLanguage.GetLanguage(objCulture.IetfLanguageTag);
			Title = strProductName + " " + strProductVersion + " - WyBus " + strWyBusVersion;
			Width = 700;
			Height = 500;

			var pnlButtons = new StackPanel { Orientation = Orientation.Horizontal };
			chkTrace.Content = "Trace";
			chkTrace.IsChecked = blnTraceEnabled;
			chkTrace.Click += (s, e) => TraceEnabled = chkTrace.IsChecked == true;
			pnlButtons.Children.Add(chkTrace);
			pnlButtons.Children.Add(NewButton("Refresh log", () => ShowLog()));
			pnlButtons.Children.Add(NewButton("Create ini file", () => objFnc._CreateIniFile?.Invoke()));
			pnlButtons.Children.Add(NewButton("Load ini file", () => objFnc._LoadIniFile?.Invoke()));

			txtLog.IsReadOnly = true;
			txtLog.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
			var pnl = new DockPanel();
			var lblInfo = new Label { Content = strCompanyName + " " + strProductName + " " + strProductVersion };
			DockPanel.SetDock(lblInfo, Dock.Top);
			DockPanel.SetDock(pnlButtons, Dock.Top);
			pnl.Children.Add(lblInfo);
			pnl.Children.Add(pnlButtons);
			pnl.Children.Add(txtLog);
			Content = pnl;
			ShowLog();
		}

		/// <summary>The bus trace; a change is passed to the bus and raises TraceEnabledChanged.</summary>
		public bool TraceEnabled
		{
			get { return blnTraceEnabled; }
			set
			{
				if (value == blnTraceEnabled) return;
				blnTraceEnabled = value;
				chkTrace.IsChecked = value;
				objFnc._SetTrace?.Invoke(value);
				TraceEnabledChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private Button NewButton(string strText, Action objAction)
		{
			var cmd = new Button { Content = strText, Margin = new Thickness(4, 0, 0, 0) };
			cmd.Click += (s, e) => { objAction(); ShowLog(); };
			return cmd;
		}

		private void ShowLog()
		{
			txtLog.Text = objFnc._GetLog != null ? objFnc._GetLog() : "";
		}
	}
}
