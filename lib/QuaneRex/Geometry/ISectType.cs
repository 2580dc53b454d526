namespace QuaneRex.Geometry
{
	/// <summary>
	/// How a rectangle meets a polygon (RectPolyIntersect.rectPolyIntersect): not at all, partly, or lying wholly inside it.
	/// </summary>
	public enum ISectType
	{
		None,
		PartialRect,
		FullRect
	}
}
