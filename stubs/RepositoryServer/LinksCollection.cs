// Repository server stand-in (stubs/RepositoryServer): IGCLinksCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The links of an entity.
	/// </summary>
	public class LinksCollection : ServerCollection, IGCLinksCollection
	{
	}
}
