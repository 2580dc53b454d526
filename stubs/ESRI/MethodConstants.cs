// Stand-in for ESRI MapObjects 2: custom datum transformation methods (EPSG method codes; 42607 a seven-parameter shift, taken as position vector).
namespace ESRI.MapObjects2.Core
{
	public enum MethodConstants
	{
		moGeocentricTranslation = 9603,
		moMolodensky = 9604,
		moMolodenskyAbridged = 9605,
		moPositionVector = 9606,
		moCoordinateFrame = 9607,
		moSevenParameter = 42607,
	}
}
