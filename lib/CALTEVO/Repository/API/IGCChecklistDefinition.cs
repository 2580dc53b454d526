/*
 * Declares checklist definitions and their collection: a definition names its entity types,
 * environment classes and assigned steps, and the collection looks definitions up, filters them
 * and creates or deletes them.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Checklist Definition
	/// </summary>
	public interface IGCChecklistDefinition
	{
		int ID {get;}
		bool SystemSupplied {get; set;}
		bool Active {get; set;}
		string Name {get; set;}
		string Key {get; set;}
		string[] UserOrGroupNames {get; set;}
		string Description {get; set;}
		IGCEntityTypesCollection SupportedEntityTypes {get;}
		IGCEnvironmentClassesCollection SupportedEnvironmentClasses {get;}
		/// <summary>
		/// Steps are assigned steps, each wrapping a checklist step definition added through the
		/// collection's Add.
		/// </summary>
		IGCAssignedChecklistStepsCollection Steps {get;}
		void Write();
	}

	/// <summary>
	/// Specialized typed collection for IGCChecklistDefinition
	/// </summary>
	public interface IGCChecklistDefinitionsCollection : IEnumerable, IDisposable
	{
		IGCChecklistDefinition FindByID(int nChecklistDefinitionID);
		IGCChecklistDefinition FindByKey(string strChecklistKey);
		IGCChecklistDefinitionsCollection FindByEntityType(int nEntityTypeID);
		IGCChecklistDefinitionsCollection FindByEnvironmentClassID(int nEnvClassID);
		/// <summary>
		/// Filter methods return a collection, so results can be narrowed again or enumerated,
		/// while lookups by ID or key return one definition.
		/// </summary>
		IGCChecklistDefinitionsCollection FindByEntityTypeAndEnvironmentClassID(int nEntityTypeID, int nEnvClassID);
		IGCChecklistDefinition this[int index] {get;}
		int Count {get;}
		IGCChecklistDefinition Create(string strName, string strKey);
		void Delete(IGCChecklistDefinition iGCChecklistDefinition);
	}
}
