// Stand-in for ESRI MapObjects 2: interface of the parts (rings) of a polygon.
namespace ESRI.MapObjects2.Core
{
	public interface IMoParts
	{
		void Add(Points part);
		void Remove(int index);
		Points Item(int index);
	}
}
