// Stand-in for ESRI MapObjects 2: the creatable datum class.
namespace ESRI.MapObjects2.Core
{
	public class DatumClass : Datum
	{
	}
}
