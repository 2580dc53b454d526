// Stand-in for ESRI MapObjects 2: a point with X, Y and Z.
namespace ESRI.MapObjects2.Core
{
	public class Point : IMoPoint
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
