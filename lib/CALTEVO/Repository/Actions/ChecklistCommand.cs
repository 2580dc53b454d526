using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Actions
{
	/// <summary>
	/// A command a checklist step launches (no command when CommandDefinition is null)
	/// </summary>
	[Serializable]
	public class ChecklistCommand
	{
		public IGCCommandDefinition CommandDefinition;
		public string AdditionalParameters = "";
		public bool EnableSplitQueue;
		public bool EnableDispatch;

		public ChecklistCommand()
		{
		}
	}
}
