// Stand-in for ESRI MapObjects 2: interface of a projected coordinate system.
namespace ESRI.MapObjects2.Core
{
	public interface IMoProjCoordSys
	{
		ProjectedCoordSysConstants Type { get; set; }
		string Name { get; }
		GeoCoordSys GeoCoordSys { get; }
	}
}
