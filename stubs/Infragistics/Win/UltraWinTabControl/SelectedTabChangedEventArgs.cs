// Stand-in for Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs and its handler: the newly selected tab.
using System;

namespace Infragistics.Win.UltraWinTabControl
{
	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	public class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab tab)
		{
			Tab = tab;
		}

		public UltraTab Tab { get; private set; }
	}
}
