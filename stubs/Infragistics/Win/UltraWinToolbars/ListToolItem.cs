// Stand-in for Infragistics.Win.UltraWinToolbars.ListToolItem: one keyed entry of a ListTool.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ListToolItem : KeyedSubObjectBase
	{
		public ListToolItem(string key, string text) : base(key)
		{
			Text = text;
		}

		public string Text { get; set; }
	}
}
