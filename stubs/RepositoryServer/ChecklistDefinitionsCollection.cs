// Repository server stand-in (stubs/RepositoryServer): IGCChecklistDefinitionsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Checklist definitions found for an entity type (XML elements of the data file; callers count them).
	/// </summary>
	public class ChecklistDefinitionsCollection : ServerCollection, IGCChecklistDefinitionsCollection
	{
		public void Dispose()
		{
		}

		public IGCChecklistDefinition FindByID(int nChecklistDefinitionID) { throw new NotImplementedException(); }
		public IGCChecklistDefinition FindByKey(string strChecklistKey) { throw new NotImplementedException(); }
		public IGCChecklistDefinitionsCollection FindByEntityType(int nEntityTypeID) { throw new NotImplementedException(); }
		public IGCChecklistDefinitionsCollection FindByEnvironmentClassID(int nEnvClassID) { throw new NotImplementedException(); }
		public IGCChecklistDefinitionsCollection FindByEntityTypeAndEnvironmentClassID(int nEntityTypeID, int nEnvClassID) { throw new NotImplementedException(); }
		public IGCChecklistDefinition this[int index] { get { throw new NotImplementedException(); } }
		public IGCChecklistDefinition Create(string strName, string strKey) { throw new NotImplementedException(); }
		public void Delete(IGCChecklistDefinition iGCChecklistDefinition) { throw new NotImplementedException(); }
	}
}
