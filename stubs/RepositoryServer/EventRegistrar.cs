// Repository server stand-in (stubs/RepositoryServer): IGCEventRegistrar, the event subscriptions of a session.
using System;
using System.Threading;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The handlers a session registered (remote clients' GCClientEventHandler methods); events reach them on a thread of
	/// the server, so that the change that fired them does not wait for the clients.
	/// </summary>
	public class EventRegistrar : ServerObject, IGCEventRegistrar
	{
		public int m_nSessionID;

		public EventRegistrar(int nSessionID)
		{
			m_nSessionID = nSessionID;
		}

		public event RepositoryEventHandlerDelegate RepositoryEvent;

		/// <summary>
		/// Sends the event to each handler; a client that has gone away is skipped.
		/// </summary>
		public void Send(RepositoryEventArgs args)
		{
			RepositoryEventHandlerDelegate handlers = RepositoryEvent;
			if (handlers == null)
			{
				return;
			}
			ThreadPool.QueueUserWorkItem(delegate(object state)
			{
				foreach (RepositoryEventHandlerDelegate handler in handlers.GetInvocationList())
				{
					try
					{
						handler(args);
					}
					catch (Exception x)
					{
						Console.WriteLine("Event {0} not delivered to session {1}: {2}", args, m_nSessionID, x.Message);
					}
				}
			});
		}
	}
}
