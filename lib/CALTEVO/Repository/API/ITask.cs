/*
 * Declares a submitted task and a collection that creates, finds and deletes tasks. All of its
 * properties are read-only. The only calls here that act on an existing task, Reschedule and
 * Terminate, both require credentials.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	public interface IGCTask
	{
		// Data Members
		String Description{get;}
		int ID{get;}
		GCTaskStatus Status{get;}
		String SubmittalUser{get;}
		String SubmittalMachine{get;}
		DateTime Submitted{get;}
		DateTime Completed{get;}
		String Notes{get;}
		DateTime Scheduled{get;}
		String[] Machines{get;}
		int ProjectID{get;}
		IGCQueue QueuedEntities{get;}
		/// <summary>
		/// A method rather than a property because it takes a GCTaskStatus argument, unlike
		/// QueuedEntities.
		/// </summary>
		IGCQueue GetEntitiesByStatus(GCTaskStatus gcTaskStatus);
		int EnvironmentID{get;}
		int ChecklistStepIndex{get;}
		String Params{get;}
		String CommandTag{get;}
		bool Split{get;}
		bool Cache{get;}
		GCEntityLockAction LockAction{get;}

		// Methods
		void Reschedule(IGCCredentials iGCCreds, DateTime newDateTime);
		void Terminate(IGCCredentials iGCreds);
		IGCSubTasksCollection SubTasks{get;}
	}

	public interface IGCTasksCollection:IEnumerable
	{
		// Collection Members
		IGCTask this[int index]{get;}
		int Count{get;}

		// Collection members
		IGCTask FindByID(int nID);
		/// <summary>
		/// Takes only a description; since every IGCTask property lacks a setter, no other task
		/// value can be supplied through this interface.
		/// </summary>
		IGCTask CreateTask(String strDescription);
		void DeleteTask(IGCTask iGCTask);
	}
}
