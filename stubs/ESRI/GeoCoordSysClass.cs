// Stand-in for ESRI MapObjects 2: the creatable geographic coordinate system class.
namespace ESRI.MapObjects2.Core
{
	public class GeoCoordSysClass : GeoCoordSys
	{
	}
}
