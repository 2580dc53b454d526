// Stand-in for the event arguments and handlers of Infragistics.Win.UltraWinGrid.UltraGrid.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

	public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);

	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

	public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout)
		{
			Layout = layout;
		}

		public UltraGridLayout Layout { get; private set; }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row)
		{
			Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}

	public class BeforeCellUpdateEventArgs : CancelEventArgs
	{
		public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
		{
			Cell = cell;
			NewValue = newValue;
		}

		public UltraGridCell Cell { get; private set; }

		public object NewValue { get; private set; }
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
	}

	public class BeforeSelectChangeEventArgs : CancelEventArgs
	{
	}
}
