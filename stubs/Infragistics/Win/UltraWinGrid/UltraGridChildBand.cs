// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridChildBand: the rows of a child band (the grid shows flat tables, so rows have none).
namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridChildBand
	{
		public RowsCollection Rows { get; internal set; }
	}
}
