// Stand-in for ESRI MapObjects 2: the creatable rectangle class.
namespace ESRI.MapObjects2.Core
{
	public class RectangleClass : Rectangle
	{
	}
}
