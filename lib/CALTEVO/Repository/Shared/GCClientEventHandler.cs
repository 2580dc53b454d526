/*
 * Receives repository events as a remotable object and passes each one to an optional diagnostics
 * window and an optional external callback. The window is created only when the machine-wide
 * EventDiagnostics value under the application key is non-zero. The external callback is set
 * through ClientEventCallback and started asynchronously, so the event source does not wait for
 * it.
 */
using System;
using CALTEVO.Repository.API;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;

namespace CALTEVO.Repository.Shared
{
    public class GCClientEventHandler : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // A sponsor is registered only while the lease is still in its initial state.
            if (lease.CurrentState == LeaseState.Initial)
            {
                GCClientSponsor gcClientSponsor = new GCClientSponsor(360);	// 360 second lease time
                lease.Register(gcClientSponsor);
            }
            return lease;
        }

        public GCClientEventHandler(string strClientName)
        {
            RegistryKey swgcKey = Registry.LocalMachine.OpenSubKey(@"Software\CALTEVO\GarnoNo");
            if (swgcKey != null)
            {
                // The cast expects an integer value. A missing value reads as 0 and leaves the
                // window off.
                int bHandleEvents = (int)swgcKey.GetValue("EventDiagnostics", 0);
                if (bHandleEvents != 0)
                {
                    m_frmEventDiag = new ClientEventDiagnoticsForm(strClientName);
                    m_frmEventDiag.Show();
                }
            }
        }
            

        public void RepositoryClientEventHandler(IGCRepositoryEventArgs e)
        {
            if (null != m_frmEventDiag)
                m_frmEventDiag.LogRepositoryEvent(e);

            if (null != m_RepositoryEventExternalDelegate)
                m_RepositoryEventExternalDelegate.BeginInvoke(e, null, null);
        }

        public RepositoryEventHandlerDelegate ClientEventCallback
        {
            get
            {
                return m_RepositoryEventExternalDelegate;
            }
            set
            {
                m_RepositoryEventExternalDelegate = value;
            }
        }

        #region Implementation Data
        public RepositoryEventHandlerDelegate m_RepositoryEventExternalDelegate;
        private ClientEventDiagnoticsForm m_frmEventDiag;
        #endregion

    }
}
