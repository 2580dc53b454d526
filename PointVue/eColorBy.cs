namespace CALTEVO.PointVue
{
	/// <summary>
	/// What the colour of a point is computed from.
	/// </summary>
	public enum eColorBy { Depth, Intensity, Classification, Return, ClassAndIntensity, DepthAndIntensity,
						   SourceID, SourceIDandIntensity, ReturnAndIntensity, RGB };
}
