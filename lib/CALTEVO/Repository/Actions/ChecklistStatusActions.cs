using System;

namespace CALTEVO.Repository.Actions
{
	/// <summary>
	/// Actions of a checklist step for one status: the command fired on entering it,
	/// the command that undoes it, and how the user is asked
	/// </summary>
	[Serializable]
	public class ChecklistStatusActions
	{
		public bool Interactive;
		public bool PromptForStatusNotes;
		public bool Undo;
		public ChecklistCommand FireCommand = new ChecklistCommand();
		public ChecklistCommand UndoCommand = new ChecklistCommand();
		/// <summary>Undo command when an EXCEPTION step goes back to NOT_STARTED</summary>
		public ChecklistCommand NOTSTARTEDUndoCommand = new ChecklistCommand();
		/// <summary>Undo command when an EXCEPTION step goes back to IN_PROGRESS</summary>
		public ChecklistCommand INPROGRESSUndoCommand = new ChecklistCommand();

		public ChecklistStatusActions()
		{
		}
	}
}
