// Stand-in for ESRI MapObjects 2: the creatable point collection class.
namespace ESRI.MapObjects2.Core
{
	public class PointsClass : Points
	{
	}
}
