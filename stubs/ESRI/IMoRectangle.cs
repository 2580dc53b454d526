// Stand-in for ESRI MapObjects 2: interface of an axis-aligned rectangle.
namespace ESRI.MapObjects2.Core
{
	public interface IMoRectangle
	{
		double Left { get; }
		double Top { get; }
		double Right { get; }
		double Bottom { get; }
	}
}
