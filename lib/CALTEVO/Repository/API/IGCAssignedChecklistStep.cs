using System.Runtime.InteropServices;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Assigned Checklist Step
	/// </summary>
	public interface IGCAssignedChecklistStep
	{
		/// <summary>
		/// Repository step ID (unique)
		/// </summary>
		int ID {get;}
		/// <summary>
		/// Repository global unique persistent ID
		/// </summary>
		int NonCloneID {get;}
		/// <summary>
		/// Supplied by the system
		/// </summary>
		bool SystemSupplied {get; set;}
		/// <summary>
		/// Pointer to step definition
		/// </summary>
		IGCChecklistStepDefinition ChecklistStepDefinition {get;}
	
		/// <summary>
		/// Step modifiable
		/// </summary>
		bool UserModifiable {get; set;}

		/// <summary>
		/// Sequence number of step
		/// </summary>
		int StepNumber {get; set;}
		/// <summary>
		/// This has a setter here, but IGCChecklistStep.SubItem is read-only. On checklist steps,
		/// FindByKey and FindByKeyAndStatus skip steps flagged as SubItem, so this flag affects
		/// which step a key lookup returns.
		/// </summary>
		bool SubItem {get; set;}
		/// <summary>
		/// Step is optional
		/// </summary>
		bool Optional {get; set;}
		/// <summary>
		/// ID of display color
		/// </summary>
		int Color {get;}

		/// <summary>
		/// ID of display color
		/// </summary>
		int ColorID {get; set;}

		#region Properties mirrored from IGCChecklistStepDefinition
		/// <summary>
		/// Name of step
		/// </summary>
		string Name {get;set;} //Synced from checklist step definition when repository creates a checklist
		/// <summary>
		/// Step description
		/// </summary>
		string Description {get;set;} //Synced from checklist step definition when repository creates a checklist
		/// <summary>
		/// Usernames and/or groupnames allowed to modify this step
		/// </summary>
		string[] UserOrGroupNames {get;set;} //Synced from checklist step definition when repository creates a checklist
		#endregion

		
	}
}
