// Stand-in for ESRI MapObjects 2: horizontal datum codes (EPSG, else ESRI, datum codes; -1 unknown); the code casts codes to it.
namespace ESRI.MapObjects2.Core
{
	public enum DatumConstants
	{
	}
}
