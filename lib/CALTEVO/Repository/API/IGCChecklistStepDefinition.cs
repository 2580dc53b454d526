/*
 * Declares reusable checklist step definitions and their collection, which finds them by ID or key
 * and creates them from a name and key.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Checklist Step Definition
	/// </summary>
	public interface IGCChecklistStepDefinition
	{
		int ID {get;}
		bool SystemSupplied {get; set;}
		string Name {get; set;}
		string Description {get; set;}
		GCChecklistStepType Type {get; set;}
		/// <summary>
		/// Color is read-only; only ColorID can be set here.
		/// </summary>
		int Color {get;}
		int ColorID {get; set;}
		string Key {get; set;}
		string[] UserOrGroupNames {get; set;}
		/// <summary>
		/// Actions is an untyped object; IGCChecklistStep exposes a property of the same name
		/// read-only.
		/// </summary>
		object Actions {get; set;}
		void Write();
	}

	/// <summary>
	/// Specialized typed collection for IGCChecklistStepDefinition
	/// </summary>
	public interface IGCChecklistStepDefinitionsCollection : IEnumerable
	{
		IGCChecklistStepDefinition this[int index] {get;}
		int Count {get;}
		IGCChecklistStepDefinition FindByID(int nChecklistStepDefinitionID);
		IGCChecklistStepDefinition FindByKey(string strKey);
		IGCChecklistStepDefinition Create(string strName, string strKey);
		void Delete(IGCChecklistStepDefinition iGCStepDefinition);
	}
}
