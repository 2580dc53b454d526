// Stand-in for Infragistics.Win.UltraWinToolbars.ListTool: in a menu, one item per entry (up to MaxItemsToDisplay); a click sets SelectedItem and raises ToolClick.
namespace Infragistics.Win.UltraWinToolbars
{
	public class ListTool : ToolBase
	{
		private ListToolItemsCollection m_items = new ListToolItemsCollection();

		public ListTool(string key) : base(key)
		{
		}

		public bool DisplayCheckmark { get; set; }

		/// <summary>How many entries the menu shows; 0 shows all.</summary>
		public int MaxItemsToDisplay { get; set; }

		public ListToolItemsCollection ListToolItems
		{
			get
			{
				ListTool root = Root as ListTool;
				return (root ?? this).m_items;
			}
		}

		/// <summary>The entry last clicked.</summary>
		public ListToolItem SelectedItem { get; set; }
	}
}
