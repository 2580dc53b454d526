/*
 * Declares command definitions, each tied to a component definition, with allowed users or groups,
 * machines, parameters and lock behavior, plus a collection that finds commands by ID or tag and
 * creates or deletes them.
 */
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Command Definition
	/// </summary>
	public interface IGCCommandDefinition
	{
		int ID {get;}
		string CommandTag {get; set;}
		string[] UserOrGroupNames {get; set;}
		string Description {get; set;}
		bool SystemSupplied {get; set;}
		IGCComponentDefinition ComponentDefinition {get; set;}
		string[] Machines {get; set;}
		/// <summary>
		/// Machines lists allowed machine names, and ValidateMachine takes a single machine name to
		/// test against the definition.
		/// </summary>
		bool ValidateMachine(string strMachine);
		void Write();
		string Parameters {get; set;}
		GCEntityLockAction LockAction {get; set;}
		int LockActionTimeout {get; set;}
		bool SupportsMultipleEntities {get; set;}
		bool SupportsDispatch {get; set;}
		bool SupportsSplitQueueWhenDispatched {get; set;}
		bool AutoCacheWhenDispatched {get; set;}
		bool TransferOwnership {get; set;}
		IGCCommandParametersCollection CommandParameters {get;}
	}

	/// <summary>
	/// Specialized typed collection for IGCCommandDefinition
	/// </summary>
	public interface IGCCommandDefinitionsCollection : IEnumerable
	{
		IGCCommandDefinition this[int index] {get;}
		int Count {get;}
		IGCCommandDefinition FindByID(int nCommandID);
		IGCCommandDefinition FindByCommandTag(string strCommandTag);
		/// <summary>
		/// A command cannot be created without its component definition, which Create takes
		/// together with the command tag.
		/// </summary>
		IGCCommandDefinition Create(string strCommandTag, IGCComponentDefinition iGCComponentDefinition);
		void Delete(IGCCommandDefinition iGCCommandDefinition);
	}
}
