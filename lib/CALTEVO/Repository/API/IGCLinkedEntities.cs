namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Entities at the end of a link
	/// </summary>
	public interface IGCLinkedEntities
	{
		IGCEntitiesCollection Entities {get;}
	}
}
