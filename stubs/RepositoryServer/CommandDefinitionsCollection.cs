// Repository server stand-in (stubs/RepositoryServer): IGCCommandDefinitionsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The commands of the repository.
	/// </summary>
	public class CommandDefinitionsCollection : ServerCollection, IGCCommandDefinitionsCollection
	{
		public IGCCommandDefinition this[int index]
		{
			get { return (IGCCommandDefinition)m_items[index]; }
		}

		public IGCCommandDefinition FindByID(int nCommandID)
		{
			foreach (CommandDefinition command in m_items)
			{
				if (command.ID == nCommandID)
				{
					return command;
				}
			}
			return null;
		}

		public IGCCommandDefinition FindByCommandTag(string strCommandTag)
		{
			foreach (CommandDefinition command in m_items)
			{
				if (command.CommandTag == strCommandTag)
				{
					return command;
				}
			}
			return null;
		}

		public IGCCommandDefinition Create(string strCommandTag, IGCComponentDefinition iGCComponentDefinition) { throw new NotImplementedException(); }
		public void Delete(IGCCommandDefinition iGCCommandDefinition) { throw new NotImplementedException(); }
	}
}
