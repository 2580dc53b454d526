// Stand-in for ESRI MapObjects 2: linear units by EPSG unit code (the code casts GeoTIFF ProjLinearUnitsGeoKey values to it).
namespace ESRI.MapObjects2.Core
{
	public enum UnitConstants
	{
		moMeter = 9001,
		moFeet = 9002,
		moSurveyFeet = 9003,
	}
}
