// Stand-in for ESRI MapObjects 2: interface of a point collection.
namespace ESRI.MapObjects2.Core
{
	public interface IMoPoints
	{
		void Add(Point point);
		void Reverse();
		void SetPoints(ref double[] x, ref double[] y, ref double[] z, ref double[] m);
	}
}
