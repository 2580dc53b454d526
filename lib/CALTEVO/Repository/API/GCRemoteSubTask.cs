using System;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Sub task of a remotely executed task
	/// </summary>
	[Serializable]
	public class GCRemoteSubTask
	{
		public IGCCommandDefinition iGCCommand;
		public string strCommandParam;
		public int nTaskID;
		public int nSubTaskID;

		/// <summary>
		/// All fields keep their defaults: the command and parameter are null and both IDs are
		/// zero.
		/// </summary>
		public GCRemoteSubTask()
		{
		}
	}
}
