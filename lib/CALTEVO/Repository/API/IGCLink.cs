namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Link of an entity to other entities
	/// </summary>
	public interface IGCLink
	{
		IGCLinkDefinition LinkDefinition {get;}
		IGCLinkedEntities LinkedEntities {get;}
	}
}
