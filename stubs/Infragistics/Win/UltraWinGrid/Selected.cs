// Stand-in for Infragistics.Win.UltraWinGrid.Selected: the selected rows of a grid.
namespace Infragistics.Win.UltraWinGrid
{
	public class Selected
	{
		internal Selected(RowsCollection rows)
		{
			Rows = rows;
		}

		public RowsCollection Rows { get; private set; }
	}
}
