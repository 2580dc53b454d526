// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride: behaviour settings of a grid or band (those that DataGridView has are applied by the layout).
namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridOverride
	{
		public HeaderClickAction HeaderClickAction { get; set; }
		public AllowAddNew AllowAddNew { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowUpdate { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public int RowSelectorWidth { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeRow { get; set; }
		public Infragistics.Win.Appearance CardAreaAppearance { get; set; }
		public Infragistics.Win.Appearance HeaderAppearance { get; set; }
		public Infragistics.Win.Appearance RowAppearance { get; set; }
		public Infragistics.Win.Appearance RowSelectorAppearance { get; set; }
		public Infragistics.Win.Appearance SelectedRowAppearance { get; set; }
	}
}
