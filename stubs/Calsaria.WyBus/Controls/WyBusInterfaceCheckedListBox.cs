// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): the checked list
// of the bus interfaces.
using System;
using System.Windows.Forms;

namespace Calsaria.WyBus.Controls
{
	/// <summary>Lists the interfaces of <see cref="WyBusInstance"/>, one checkable item each.</summary>
	public class WyBusInterfaceCheckedListBox : CheckedListBox
	{
		private WyBus objWyBus;

		public WyBus WyBusInstance
		{
			get { return objWyBus; }
			set
			{
				objWyBus = value;
				Items.Clear();
				if (objWyBus != null)
					foreach (WyBusInterface itf in objWyBus.AvailableInterfaces)
						Items.Add(itf);
			}
		}
	}
}
