// Repository server stand-in (stubs/RepositoryServer): IGCMenuDefinitionsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The menu definitions of the repository: their root menus, whose sub-items are menu bars and menus.
	/// </summary>
	public class MenuDefinitionsCollection : ServerCollection, IGCMenuDefinitionsCollection
	{
	}
}
