/*
 * Hosts one wizard page on a canvas and forwards the Next, Back and Cancel button clicks to it.
 * The constructor clears the serial-port search cancel flag in the device config and saves it,
 * gives the page the caller's callbacks plus this view's button-enabling handler, then calls the
 * page's Init. Cancel sets that flag again and saves it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using System.Timers;


namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Interaction logic for View.xaml
	/// </summary>
	public partial class View : Canvas
	{
		private ViewBase _pg;

		public View(
			ViewBase pg,
			ViewBase.onNextClick onNext,
			ViewBase.onBackClick onBack,
			ViewBase.onCancelClick onCancel)
		{
			InitializeComponent();

			Calsaria.Mts.Devices.Config.WyBus.CancelSerialPortSearch = false;
			Calsaria.Mts.Devices.Config.Save();

			pg.setWizard(onNext, onBack, onCancel, enabledButtons);
			pg.Init();

			this.btnCancel.Content = "Cancel";

			pnlContent.Content = pg;
			_pg = pg;
		}

		private void enabledButtons(bool next, bool back, bool cancel)
		{
			// When called off the UI thread, this re-enters itself through Invoke, because WPF
			// controls may only be changed on their own thread.
			if (!this.Dispatcher.CheckAccess())
			{
				this.Dispatcher.Invoke(new Action(() =>
				{
					this.enabledButtons(next, back, cancel);
				}));
				return;
			}

			this.btnNext.IsEnabled = next;
			this.btnBack.IsEnabled = back;
			this.btnCancel.IsEnabled = cancel;
			// Restores the caption that BtnCancel_Click replaced with "Canceling ...".
			this.btnCancel.Content = "Cancel";
		}

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.btnCancel.Content = "Canceling ...";
			this.btnCancel.IsEnabled = false;
			_pg.Cancel();

			// The page's Cancel runs before the flag is stored.
			Calsaria.Mts.Devices.Config.WyBus.CancelSerialPortSearch = true;
			Calsaria.Mts.Devices.Config.Save();
		}

		private void BtnBack_Click(object sender, RoutedEventArgs e)
		{
			_pg.Back();
		}

		private void BtnNext_Click(object sender, RoutedEventArgs e)
		{
			_pg.Next();
		}
	}
}
