/*
 * Declares component definitions, which describe a command to execute, its success exit code and
 * license requirements, and a collection that finds them by Guid or numeric ID and creates them by
 * name.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Component Definition
	/// </summary>
	public interface IGCComponentDefinition
	{
		int ID {get;}
		/// <summary>
		/// Two identifiers exist: the numeric ID is read-only, while the Guid ComponentID is
		/// settable and is what FindByComponentID searches.
		/// </summary>
		Guid ComponentID {get; set;}
		string Name {get; set;}
		string Description {get; set;}
		bool Determinate {get; set;}
		bool PromptForStatus {get; set;}
		bool RegistrationExpected {get; set;}
		string CommandToExecute {get; set;}
		int SuccessExitCode {get; set;}
		GCCommandType CommandType {get; set;}
		bool RequiresMapCoreLicense {get; set;}
		bool SystemSupplied {get; set;}
		bool GarnoNoComponent {get; set;}
		IGCLicenseDefinitionsCollection Licenses {get;}
		bool PerformLicensePreCheck {get; set;}
		void Write();
	}

	/// <summary>
	/// Specialized typed collection for IGCComponentDefinition
	/// </summary>
	public interface IGCComponentDefinitionsCollection : IEnumerable
	{
		int Count {get;}
		IGCComponentDefinition this[int index] {get;}
		IGCComponentDefinition FindByComponentID(Guid ComponentID);
		IGCComponentDefinition FindByID(int nID);
		IGCComponentDefinition Create(string strName);
	}
}
