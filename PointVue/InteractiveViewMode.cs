namespace CALTEVO.PointVue
{
	/// <summary>
	/// What a left mouse drag does in a 3-D view.
	/// </summary>
	public enum InteractiveViewMode { Select, ZoomIn, ZoomOut, Pan, Rotate, Info };
}
