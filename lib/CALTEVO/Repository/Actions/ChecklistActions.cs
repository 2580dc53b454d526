using System;

namespace CALTEVO.Repository.Actions
{
	/// <summary>
	/// What a checklist step does when it is set to each status (IGCChecklistStep.Actions)
	/// </summary>
	[Serializable]
	public class ChecklistActions
	{
		public ChecklistStatusActions NOTSTARTED = new ChecklistStatusActions();
		public ChecklistStatusActions INPROGRESS = new ChecklistStatusActions();
		public ChecklistStatusActions SUSPENDED = new ChecklistStatusActions();
		public ChecklistStatusActions COMPLETE = new ChecklistStatusActions();
		public ChecklistStatusActions EXCEPTION = new ChecklistStatusActions();

		public ChecklistActions()
		{
		}
	}
}
