/*
 * Starts external programs for the repository, first turning a command whose name starts with a
 * bracketed registry tag into a full executable path. The path comes from the "PathName" value
 * under that tag's key in HKEY_LOCAL_MACHINE\Software. Instances live across remoting boundaries:
 * InitializeLifetimeService attaches a sponsor to keep the lease alive, and Dispose detaches it. A
 * callback chain is also held, with the constructor pointing the internal delegate at
 * InternalCallback, which forwards to whatever external delegate a caller has set.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;
using System.IO;

namespace CALTEVO.Repository.Shared
{
    public class GCClientExecutor : MarshalByRefObject, IDisposable
    {
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                // The sponsor is registered only while the lease is still in its initial state, so
                // a single sponsor is attached per object.
                m_gcClientSponsor = new GCClientSponsor(360);	// 360 second lease time
                lease.Register(m_gcClientSponsor);
            }
            return lease;
        }
        public virtual void Dispose()
        {
            // The lease is fetched again here because the sponsor was registered on it; an expired
            // lease is left alone.
            ILease lease = (ILease)base.InitializeLifetimeService();

            if (lease.CurrentState != LeaseState.Expired)
            {
                lease.Unregister(m_gcClientSponsor);
            }

        }

        public GCClientExecutor()
        {
            // The internal delegate starts out bound to InternalCallback, so calling it reaches
            // the external delegate if one is set.
            this.ReacquireInternalCallback += new ReacquireDelegate(this.InternalCallback);
        }

        public Process Execute(string strCommand, string strCommandParam)
        {
            strCommand = DetermineFullEXEPath(strCommand);

            Process proc = null;
            try
            {
                // Any failure to start, whatever its exception type, is reported as a
                // GCRepositoryException naming the resolved command.
                proc = Process.Start(strCommand, strCommandParam);
            }
            catch
            {
                string strError = string.Format(Strings.GetString(Strings.ERR_EXECUTIVE_FAILED), strCommand);
                throw (new GCRepositoryException(strError));
            }


            return (proc);
        }

        /// <summary>
        /// A command without "[" is returned unchanged. For "[Vendor\Prod]tool.exe", the key is
        /// Software\Vendor\Prod, its PathName of C:\P gives C:\P\tool.exe, and an exception is
        /// thrown if that file does not exist.
        /// </summary>
        public string DetermineFullEXEPath(string strCommand)
        {
            string strEXEPath = "";
            if (-1 != strCommand.IndexOf(@"["))
            {
                int start = strCommand.IndexOf(@"[");
                int end = strCommand.IndexOf(@"]");
                string strRegPath = "";
                // If no "]" is found, this block is skipped and strEXEPath stays empty, which
                // leads to the ERR_NoEXE error below.
                if (start != -1 && end != -1 && start != end)
                {
                    int len = end - start - 1;
                    strRegPath = strCommand.Substring(start + 1, len);
                    string strRegKey = @"Software\" + strRegPath;
                    RegistryKey swgcKey = Registry.LocalMachine.OpenSubKey(strRegKey);

                    //If key is not found, return error
                    if (swgcKey == null)
                    {
                        // Backslashes in the tag become " - " so the error message reads as a
                        // product name rather than a registry path.
                        string strKeyNotFound = strRegPath.Replace(@"\", @" - ");
                        string error = string.Format(Strings.GetString("ERR_ProductNotInstalled") , strKeyNotFound);
                        throw (new GCRepositoryException(error));
                    }

                    strEXEPath = (string)swgcKey.GetValue("PathName");
                    swgcKey.Close();

                    // The key exists but has no PathName value, which is reported separately from
                    // a missing key.
                    if (strEXEPath == null)
                    {
                        string strKeyNoPath = strRegPath.Replace(@"\", @" - ");
                        string error = string.Format(Strings.GetString("ERR_NoPathName") , strKeyNoPath);
                        throw (new GCRepositoryException(error));
                    }

                    //Eliminate the "[Software\?\?\?]" tag from strCommand
                    strCommand = strCommand.Substring(end + 1);
                }

                if (strEXEPath == "")
                {
                    string strNoExe = string.Format(Strings.GetString("ERR_NoEXE") , strCommand);
                    throw (new GCRepositoryException(strNoExe));
                }

                strCommand = Path.Combine(strEXEPath, strCommand);

                if (!File.Exists(strCommand))
                {
                    string strCouldNotFind = string.Format(Strings.GetString("ERR_ExeNotFound") , strCommand);
                    throw (new GCRepositoryException(strCouldNotFind));
                }
            }

            return strCommand;
        }

        /// <summary>
        /// Called through ReacquireInternalCallback, and passes the availability flag on unchanged.
        /// </summary>
        public void InternalCallback(bool bCommandAvailable)
        {
            //Call the external delegate
            if (this.ReacquireExternalCallback != null)
                this.ReacquireExternalCallback(bCommandAvailable);
        }

        public ReacquireDelegate ReacquireInternalCallback
        {
            get
            {
                return (m_ReacquireInternalDelegate);
            }
            set
            {
                m_ReacquireInternalDelegate = value;
            }
        }

        public ReacquireDelegate ReacquireExternalCallback
        {
            get
            {
                return (m_ReacquireExternalDelegate);
            }
            set
            {
                m_ReacquireExternalDelegate = value;
            }
        }

        #region Implementation Data
        /// <summary>
        /// Kept so that Dispose can unregister the same sponsor that InitializeLifetimeService
        /// registered.
        /// </summary>
        private GCClientSponsor m_gcClientSponsor = null;

        public ReacquireDelegate m_ReacquireInternalDelegate;
        public ReacquireDelegate m_ReacquireExternalDelegate;

        #endregion
    }
}
