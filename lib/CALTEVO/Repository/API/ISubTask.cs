/*
 * Declares one subtask of a task, with its parent TaskID, queued entities, status, machine and
 * times. Its collection is indexed, enumerated, searched by ID, created into and deleted from.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
    public interface IGCSubTask
    {
        string Notes { get; }
        int ID { get; }
        int TaskID { get; }
        IGCQueue Entities { get; }
        GCTaskStatus Status { get; }
        string Machine { get; }
        DateTime Submitted { get; }
        DateTime Completed { get; }
    }

    public interface IGCSubTasksCollection : System.Collections.IEnumerable
    {
        // Collection Members
        IGCSubTask this[int index] { get; }
        int Count { get; }

        // Collection members
        IGCSubTask FindByID(int nID);
        /// <summary>
        /// Takes no arguments, and every IGCSubTask property is read-only, so no field of the new
        /// subtask is set through this interface.
        /// </summary>
        IGCSubTask CreateSubTask();
        void DeleteSubTask(IGCSubTask iGCSubTask);
    }
}
