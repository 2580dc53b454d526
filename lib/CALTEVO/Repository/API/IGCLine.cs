namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Line graphic
	/// </summary>
	public interface IGCLine : IGCGraphic
	{
	}
}
