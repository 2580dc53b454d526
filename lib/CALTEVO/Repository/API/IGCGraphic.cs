namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Graphic
	/// </summary>
	public interface IGCGraphic
	{
		IGCPointsCollection Points {get; set;}
	}
}
