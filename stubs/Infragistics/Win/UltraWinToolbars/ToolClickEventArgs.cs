// Stand-in for Infragistics.Win.UltraWinToolbars.ToolClickEventArgs and its handler: the (root) tool that was clicked.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; private set; }
	}
}
