// Stand-in for ESRI MapObjects 2: interface of a polygon.
namespace ESRI.MapObjects2.Core
{
	public interface IMoPolygon
	{
		Parts Parts { get; }
		double Area { get; }
		object Intersect(object shape, object extent);
	}
}
