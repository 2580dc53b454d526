// Stand-in for ESRI MapObjects 2: interface of a geographic coordinate system.
namespace ESRI.MapObjects2.Core
{
	public interface IMoGeoCoordSys
	{
		GeographicCoordSysConstants Type { get; set; }
		string Name { get; }
	}
}
