namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Polygon graphic
	/// </summary>
	public interface IGCPolygon : IGCGraphic
	{
		int PolygonDirection {get; set;}
	}
}
