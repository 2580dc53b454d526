// Stand-in for ESRI MapObjects 2: predefined datum transformation codes (EPSG, else ESRI, operation codes); the code casts codes to it.
namespace ESRI.MapObjects2.Core
{
	public enum GeographicTransformationConstants
	{
	}
}
