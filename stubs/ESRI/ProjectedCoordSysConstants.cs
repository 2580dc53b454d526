// Stand-in for ESRI MapObjects 2: projected coordinate system codes (EPSG, else ESRI, PCS codes; -1 unknown); the code casts codes to it.
namespace ESRI.MapObjects2.Core
{
	public enum ProjectedCoordSysConstants
	{
	}
}
