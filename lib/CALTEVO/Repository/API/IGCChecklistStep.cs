using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Checklist Step
	/// </summary>
	public interface IGCChecklistStep
	{
		/// <summary>
		/// Repository step ID (unique)
		/// </summary>
		int ID {get;}
		/// <summary>
		/// Step number
		/// </summary>
		int Index {get;}
		/// <summary>
		/// Step name
		/// </summary>
		string Name {get;}
		/// <summary>
		/// Step description
		/// </summary>
		string Description {get;}
		/// <summary>
		/// Step sequence number
		/// </summary>
		int StepNumber {get;}	
		/// <summary>
		/// Status of step
		/// </summary>
		GCChecklistStatus Status {get;}
		/// <summary>
		/// Usernames and/or groupnames allowed to modify this step
		/// </summary>
		string[] UserOrGroupNames {get;}
		/// <summary>
		/// This method allows for application to assign status to a checklist step of an entity they have 'permission' to obtain a WriteLock on.
		/// 
		/// The strNote parameter will contain user entered notes.
		/// 
		/// The strSystemMessage will be used by application to append text upon exception
		/// 
		/// nOneOfManyCount is not zero based.
		/// 
		/// You must pass a GCCredentials to this method so that the repository can validate the permission against the step's
		/// user or group names.
		/// </summary>
		int PrivateStatus(GCChecklistStatus status, string strNote, string strSystemMessage, IGCChecklist iParentChecklist, int nOneOfManyCount, int lockAction,
						  int nLockTimeout, IGCCredentials iGCCreds, int nSessionID);
		/// <summary>
		/// This returns in one call the values also exposed by Status, StepNumber, Index,
		/// ChecklistStepDefinitionID, UserOrGroupNames, Optional and UserModifiable.
		/// </summary>
		void PrivateGetInfo(out GCChecklistStatus gcStatus, out int nStepNumber, out int nIndex, out int nChecklistStepDefinitionID,
							out string[] strUserOrGroupNames, out bool bOptional, out bool bUserModifiable);

		/// <summary>
		/// FindByKey and FindByKeyAndStatus on the steps collection skip steps that are SubItem. A
		/// key shared with sub items therefore resolves to the step that is not a sub item.
		/// </summary>
		bool SubItem{get;}
		GCChecklistStepType Type{get;}
		/// <summary>
		/// UserModifiable and Optional are read-only on the step. IGCAssignedChecklistStep exposes
		/// both with setters.
		/// </summary>
		bool UserModifiable{get;}
		bool Optional { get; }
		/// <summary>
		/// This is the ID of the step definition. It is distinct from ID, which is the unique
		/// repository ID of this step.
		/// </summary>
		int ChecklistStepDefinitionID { get; }

		#region Timer Command Properties

		/// <summary>
		/// User that's planned to work on this step.
		/// </summary>
		string PlannedUser { get; set; }
		/// <summary>
		/// This is a pass-through to the checklist step definition Key
		/// </summary>
		string Key { get; }
		/// <summary>
		/// Actions of this step
		/// </summary>
		object Actions { get; }
		/// <summary>
		/// Priority of this step
		/// </summary>
		int Priority { get; set; }
		/// <summary>
		/// Planned start date/time - Assignable via edit checklist also
		/// </summary>
		DateTime PlannedStart { get; set; }
		/// <summary>
		/// Planned duration of processing the step in hours - Assignable via edit checklist also
		/// </summary>
		double PlannedDuration { get; set; }
		/// <summary>
		/// Planned ending date/time - Assignable via edit checklist also
		/// </summary>
		DateTime PlannedEnd { get; set; }
		/// <summary>
		/// User that actually worked on this step
		/// </summary>
		string ActualUser { get; set; }
		/// <summary>
		/// Date/time this step actually started
		/// </summary>
		DateTime ActualStart { get; set; }
		/// <summary>
		/// Accumulated actual processing time of this step in hours
		/// </summary>
		double AccumulatedProcessTime { get; set; }
		/// <summary>
		/// Percent completion of this step
		/// </summary>
		double PercentComplete { get; set; }
		/// <summary>
		/// Actual stop date/time
		/// </summary>
		DateTime ActualEnd { get; set; }
		/// <summary>
		/// Actual duration of this step in hours
		/// </summary>
		double ActualDuration { get; set; }
		/// <summary>
		/// Any notes that the user may have entered via the application (iTrakker)
		/// </summary>
		string Notes { get; set; }
		/// <summary>
		/// This field should typically only get set when the step is Exceptioned. 
		/// </summary>
		string ExceptionNote { get; set; }
		/// <summary>
		/// History collection for previous checklist status
		/// </summary>
		IGCChecklistStepHistoryCollection History { get; }

		#endregion

		#region Symbology Properties

		/// <summary>
		/// Defines the checklist step's symbology ID for the current status.
		/// </summary>
		int Color { get; }
		/// <summary>
		/// ID of the status color of the checklist step.
		/// </summary>
		int ColorID { get; }

		#endregion

	}

	/// <summary>
	/// Specialized typed collection for IGCChecklistStep
	/// </summary>
	public interface IGCChecklistStepsCollection : IEnumerable
	{
		/// <summary>
		/// Finds the first ChecklistStep by its Key property that is not SubItem.
		/// </summary>
		/// <param name="strKey">A literal string to find by key (Key is not case sensitive). This method assumes that multiple checklist steps are
		/// not defined with the same Key. If multiple steps are found by Key, the first one is returned.</param>
		IGCChecklistStep FindByKey(string strKey);
		/// <summary>
		/// Finds the ChecklistStep by its ID property which is globally unique.
		/// </summary>
		/// <param name="nChecklistStepID">An ID of a checklist step that was retrieved via COM interface IGCChecklistStep.ID property.</param>
		IGCChecklistStep FindByID(int nChecklistStepID);
		/// <summary>
		/// Finds the first checklist step by Key that's not SubItem and the GCChecklistStepStatus property is set to chkStatus.
		/// </summary>
		/// <param name="strKey">A literal string to find by key (Key is not case sensitive)</param>
		/// <param name="chkStatus">One of the enum GCChecklistStepStatus</param>
		IGCChecklistStep FindByKeyAndStatus(string strKey, GCChecklistStatus chkStatus);
		/// <summary>
		/// Finds a checklist step by "index" property. The index is 0 based and is intended to be used only in For loops (like For(!i=0;i<10;i++){ ... }). 
		/// </summary>
		/// <param name="index">The zero based index of the collection item to find</param>
		IGCChecklistStep this[int index]
		{
			// This index is zero based and is unrelated to the step's own Index and StepNumber. To
			// look up a particular step, use FindByID or FindByKey, not a position.
			get;
		}
		/// <summary>
		/// Count property return an integer that is the number of the checklist steps in the collection.
		/// </summary>
		int Count
		{
			// Count bounds the indexer: valid indexes run from 0 to Count - 1.
			get;
		}
	}

	/// <summary>
	/// struct GCChecklistStepHistory
	/// </summary>
	public interface IGCChecklistStepHistory
	{
		/// <summary>
		/// User that acted on checklist step
		/// </summary>
		string User { get; }
		/// <summary>
		/// Machine used to act on checklist step
		/// </summary>
		string Machine { get; }
		/// <summary>
		/// Date/time of start of activity
		/// </summary>
		DateTime Start { get; }
		/// <summary>
		/// Date/time when activity stopped
		/// </summary>
		DateTime End { get; }
		/// <summary>
		/// Duration of activity
		/// </summary>
		double Duration { get; }
		/// <summary>
		/// Step notes entered
		/// </summary>
		string Notes { get; set; }
		/// <summary>
		/// Messages upon exception, etc.
		/// </summary>
		string SystemMessages { get; set; }
		/// <summary>
		/// Repository status at end of activity
		/// </summary>
		GCChecklistStatus Status { get; }

	}

	/// <summary>
	/// Specialized typed collection for IGCChecklistStepHistory
	/// </summary>
	public interface IGCChecklistStepHistoryCollection : IEnumerable
	{
		/// <summary>
		/// This property is the default property for the IGCChecklistStepHistory collection class. It can be used to retrieve a checklist step history
		/// object from the collection by the index.
		/// </summary>
		/// <param name="index">Ordinal position within the collection</param>
		IGCChecklistStepHistory this[int index]
		{
			// Unlike the other collection indexers in this file, this one has a setter, so a
			// history entry can be replaced by position. On each entry only Notes and
			// SystemMessages are settable.
			get; set;
		}
		/// <summary>
		/// Count property return an integer that is the number of the checklist step history objects in the collection.
		/// </summary>
		int Count
		{
			// An empty history has a Count of zero.
			get;
		}
	}
}
