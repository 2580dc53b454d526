// Stand-in for Infragistics.Win.UltraWinEditors.NumericType: the type a numeric editor's Value is boxed as.
namespace Infragistics.Win.UltraWinEditors
{
	public enum NumericType { Integer, Double }
}
