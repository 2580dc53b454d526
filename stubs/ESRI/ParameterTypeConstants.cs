// Stand-in for ESRI MapObjects 2: parameters of a projection (false origin) and of a custom datum transformation (metres, arc-seconds, ppm).
namespace ESRI.MapObjects2.Core
{
	public enum ParameterTypeConstants
	{
		moFalseEasting = 8806,
		moFalseNorthing = 8807,
		moXTranslation = 36071,
		moYTranslation = 36072,
		moZTranslation = 36073,
		moXRotation = 36074,
		moYRotation = 36075,
		moZRotation = 36076,
		moScaleDifference = 36077,
	}
}
