/*
 * Holds the state of one running subtask: its started process, the subtask itself, and its
 * component, project and entity IDs.
 */
using System.Diagnostics;

using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Client
{
	public class GCExecutingSubTask
	{
        public Process m_executingProcess;
		public GCRemoteSubTask	m_subTask;
		public int m_nComponentID;
		public string m_strQueueLessCommandLine;
		public int[] m_nEntityIDs;
		public int m_nProjectID;

		public GCExecutingSubTask()
		{
		}
	}
}
