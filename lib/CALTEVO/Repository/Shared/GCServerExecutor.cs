/*
 * Lets remote callers subscribe to a child-process exit notification. The object is marshalled by
 * reference, and ChildExited raises Exited on the subscribed handlers. A lease sponsor registered
 * on first lease initialization keeps the object alive across remoting calls until Dispose
 * unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace CALTEVO.Repository.Shared
{
    public class GCServerExecutorEvents : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Fired when the child process exits.
        /// </summary>
        public event EventHandler Exited
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a handler between reading and writing the combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ExitedEventHandler = (EventHandler)System.Delegate.Combine(ExitedEventHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ExitedEventHandler = (EventHandler)System.Delegate.Remove(ExitedEventHandler, value);
            }
        }



        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                m_gcClientSponsor = new GCClientSponsor(360);	// 360 second lease time
                lease.Register(m_gcClientSponsor);
            }
            return lease;
        }
        public virtual void Dispose()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();

            // An expired lease is left alone. Otherwise the sponsor stored by
            // InitializeLifetimeService is removed.
            if (lease.CurrentState != LeaseState.Expired)
            {
                lease.Unregister(m_gcClientSponsor);
            }

        }

        public void ChildExited(object sender, EventArgs e)
        {
            // Does nothing when no handler is subscribed. The sender and arguments are passed
            // through unchanged.
            if (this.ExitedEventHandler != null)
                this.ExitedEventHandler(sender, e);
        }

        #region Implementation
        private GCClientSponsor m_gcClientSponsor = null;

        private EventHandler ExitedEventHandler;
        #endregion
    }

}
