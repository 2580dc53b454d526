using System;
using System.Resources;
using System.Threading;

namespace CALTEVO.Repository.Shared
{
    /// <summary>
    /// This class provides access to application String resources. The class is a very thin wrapper 
    /// around .NET ResourceManager class. It has single method - GetString(string). 
    /// That method return localized resource string depending on current culture.
    /// </summary>
    public class ResourceStringsUtility
    {
        public ResourceStringsUtility(ResourceManager resManager)
        {
            // A null manager is rejected at construction, so GetString can use the field without a
            // null check.
            if (resManager == null)
                throw new Exception("Resource manager not specified");

            m_resManager = resManager;
        }


        public string GetString(string name)
        {
            // Looks up by the thread's CurrentCulture, not CurrentUICulture.
            string resourceString = m_resManager.GetString(name, Thread.CurrentThread.CurrentCulture);
            // A missing resource returns the lookup name itself, so the caller still has text to
            // show.
            if (resourceString == null)
                return (name);
            return (resourceString);
        }


        #region Protected Data
        private ResourceManager m_resManager = null;
        #endregion
    }
}
