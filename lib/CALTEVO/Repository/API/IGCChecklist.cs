/*
 * Declares a checklist bound to an entity, exposing its steps, step lookups by key or ID, progress
 * queries, status rollback and change notification, with Write persisting it.
 */
namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Checklist
	/// </summary>
	public interface IGCChecklist
	{
		int ID {get;}
		string Name {get;}
		int EntityID {get;}
		void PrivateStatusRollback(int nIndex, string strNote, string strSystemMessage, GCChecklistStatus gcDummyStatus, int nOneOfManyCount, IGCCredentials iGCCreds);
		/// <summary>
		/// Takes a session to notify and a session to exclude, letting the originating session be
		/// left out.
		/// </summary>
		void FireChangeNotification(int nSessionID, int nSessionIDToExclude);
		IGCChecklistStepsCollection Steps {get;}
		void GetLastCompletedFirstUncompletedStepNumbers(out int nLastCompletedStepNumber, out int nFirstUncompletedStepNumber);
		IGCChecklistStep GetFirstUncompletedStep();
		IGCChecklistStep GetLastStartedStep();
		IGCChecklistStep FindByKey(string strKey);
		IGCChecklistStep FindByID(int nChecklistStepID);
		int ChecklistDefinitionID {get;}
		string[] UserOrGroupNames {get;}
		void Write();
	}
}
