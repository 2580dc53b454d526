// Stand-in for ESRI MapObjects 2: geographic coordinate system codes (EPSG, else ESRI, GCS codes; the code casts any code to it).
namespace ESRI.MapObjects2.Core
{
	public enum GeographicCoordSysConstants
	{
		moUnknownGCSType = -1,
		moGeoCS_WGS1984 = 4326,
	}
}
