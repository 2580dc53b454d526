namespace CALTEVO.Raster
{
	public enum BandTransform
	{
		/// <summary>
		/// Unnumbered members count up from None, so Largest equals 5.
		/// </summary>
		None = 0, Red, Green, Blue, LinCombRGB, Largest
	};

	/// <summary>
	/// What type of interpolation to use when the GCP's indicate that the
	/// image grid node does not fall on a source node.
	/// </summary>
	public enum InterpMethod
	{
		Nearest = 0,
		Bilinear = 1
	};
}
