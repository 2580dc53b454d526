// Stand-in for ESRI MapObjects 2: the creatable datum transformation class.
namespace ESRI.MapObjects2.Core
{
	public class GeoTransformationClass : GeoTransformation
	{
	}
}
