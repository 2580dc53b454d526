// Stand-in for Infragistics.Win.UltraWinToolbars.ToolbarSettings: docking and customizing permissions of a toolbar (kept; toolbars stay docked at the top).
namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public Infragistics.Win.Appearance Appearance { get; set; }
		public GrabHandleStyle GrabHandleStyle { get; set; }
	}
}
