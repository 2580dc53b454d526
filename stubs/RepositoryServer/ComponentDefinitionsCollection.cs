// Repository server stand-in (stubs/RepositoryServer): IGCComponentDefinitionsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The components of the repository.
	/// </summary>
	public class ComponentDefinitionsCollection : ServerCollection, IGCComponentDefinitionsCollection
	{
		public IGCComponentDefinition this[int index]
		{
			get { return (IGCComponentDefinition)m_items[index]; }
		}

		public IGCComponentDefinition FindByComponentID(Guid ComponentID)
		{
			foreach (ComponentDefinition component in m_items)
			{
				if (component.ComponentID == ComponentID)
				{
					return component;
				}
			}
			return null;
		}

		public IGCComponentDefinition FindByID(int nID)
		{
			foreach (ComponentDefinition component in m_items)
			{
				if (component.ID == nID)
				{
					return component;
				}
			}
			return null;
		}

		public IGCComponentDefinition Create(string strName) { throw new NotImplementedException(); }
	}
}
