namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Layer Type
	/// </summary>
	public interface IGCLayerType
	{
		int ID {get;}
	}
}
