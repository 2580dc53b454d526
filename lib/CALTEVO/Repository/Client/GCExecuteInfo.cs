/*
 * Bundles a remote subtask with a remote client utility object; holds data only.
 */
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Client
{
	public class GCExecuteInfo
	{
		public GCRemoteSubTask			gcRemoteSubTask;
		public GCRemoteClientUtility	gcRemoteUtility;

		public GCExecuteInfo()
		{
		}
	}
}
