// Stand-in for ESRI MapObjects 2: an axis-aligned rectangle.
namespace ESRI.MapObjects2.Core
{
	public class Rectangle : IMoRectangle
	{
		public double Left { get; set; }
		public double Top { get; set; }
		public double Right { get; set; }
		public double Bottom { get; set; }
	}
}
