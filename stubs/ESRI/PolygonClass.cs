// Stand-in for ESRI MapObjects 2: the creatable polygon class.
namespace ESRI.MapObjects2.Core
{
	public class PolygonClass : Polygon
	{
	}
}
