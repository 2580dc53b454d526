// Stand-in for ESRI MapObjects 2: interface of a point.
namespace ESRI.MapObjects2.Core
{
	public interface IMoPoint
	{
		double X { get; }
		double Y { get; }
	}
}
