// Stand-in for Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea: the strip of the form, docked at its DockedPosition, that holds the manager's toolbars.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition m_dockedPosition;
		private UltraToolbarsManager m_toolbarsManager;

		public DockedPosition DockedPosition
		{
			get { return m_dockedPosition; }
			set
			{
				m_dockedPosition = value;
				switch (value)
				{
					case DockedPosition.Top:
						Dock = DockStyle.Top;
						break;
					case DockedPosition.Bottom:
						Dock = DockStyle.Bottom;
						break;
					case DockedPosition.Left:
						Dock = DockStyle.Left;
						break;
					case DockedPosition.Right:
						Dock = DockStyle.Right;
						break;
					default:
						Dock = DockStyle.None;
						break;
				}
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return m_toolbarsManager; }
			set
			{
				m_toolbarsManager = value;
				if (value != null)
				{
					value.AddDockArea(this);
				}
			}
		}
	}
}
