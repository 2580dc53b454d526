/*
 * Declares a repository event payload and its handler delegate. Its members match FireEvent's
 * parameters, with instance IDs where FireEvent has session IDs.
 */
using System;

namespace CALTEVO.Repository.API
{
	public delegate void RepositoryEventHandlerDelegate (IGCRepositoryEventArgs e);

	public interface IGCRepositoryEventArgs
	{
		GCEvent Event {get;}
		int Flags {get;}
		int LayerID {get;}
		int EntityID {get;}
		int ProjectID {get;}
		int InstanceID {get;}
		int InstanceIDToExclude {get;}
		int EnvironmentID {get;}
		int EnvironmentClassID {get;}
		int QueueID{get;}
		int[] EntityIDs{get;}
	}
}
