// Stand-in for ESRI MapObjects 2: direction in which a predefined datum transformation is applied.
namespace ESRI.MapObjects2.Core
{
	public enum DirectionConstants
	{
		moDirectionForward = 0,
		moDirectionReverse = 1,
	}
}
