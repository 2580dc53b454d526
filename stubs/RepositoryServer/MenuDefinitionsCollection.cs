// Repository server stand-in (stubs/RepositoryServer): IGCMenuDefinitionsCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The menu definitions of the repository: their root menus, whose sub-items are menu bars and menus.
	/// </summary>
	public class MenuDefinitionsCollection : ServerObject, IGCMenuDefinitionsCollection
	{
		public ArrayList m_items = new ArrayList();

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}
	}
}
