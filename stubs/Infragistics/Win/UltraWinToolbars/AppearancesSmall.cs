// Stand-in for Infragistics.Win.UltraWinToolbars.AppearancesSmall: a tool's appearance in menus and on toolbars.
namespace Infragistics.Win.UltraWinToolbars
{
	public class AppearancesSmall
	{
		public Infragistics.Win.Appearance Appearance { get; set; }

		/// <summary>Used on toolbars instead of Appearance when set.</summary>
		public Infragistics.Win.Appearance AppearanceOnToolbar { get; set; }
	}
}
