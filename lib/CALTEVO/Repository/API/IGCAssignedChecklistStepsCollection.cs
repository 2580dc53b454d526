using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCAssignedChecklistStep
	/// </summary>
	public interface IGCAssignedChecklistStepsCollection : IEnumerable
	{
		#region Methods and Properties

		/// <summary>
		/// Indexed item accessor
		/// </summary>
		IGCAssignedChecklistStep this[int index]{get;}

		/// <summary>
		/// Total count of items in this collection
		/// </summary>
		int Count{get;}

		/// <summary>
		/// Finds an assigned step by its ID
		/// </summary>
		IGCAssignedChecklistStep FindByID(int nAssignedStepID);
		void Clear();
		/// <summary>
		/// Remove takes the step object itself, not its ID. When only the ID is known, use FindByID
		/// first.
		/// </summary>
		void Remove(IGCAssignedChecklistStep iGCAssignedStep);
		/// <summary>
		/// This returns a collection of the same interface type. Add, Remove and Clear act only on
		/// the instance they are called on.
		/// </summary>
		IGCAssignedChecklistStepsCollection CloneForEdit();

		/// <summary>
		/// Adds a new step to the collection and returns it
		/// </summary>
		/// <param name="iGCStepDefinition">The checklist step definition pointer to add</param>
		/// <returns>The assigned step that now belongs to the collection</returns>
		IGCAssignedChecklistStep Add(IGCChecklistStepDefinition iGCStepDefinition);

		/// <summary>
		/// Sorts the collection by the StepNumber property
		/// </summary>
		void SortByStepNumber();
		#endregion
	
	}
}
