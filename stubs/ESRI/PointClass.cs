// Stand-in for ESRI MapObjects 2: the creatable point class.
namespace ESRI.MapObjects2.Core
{
	public class PointClass : Point
	{
	}
}
