/*
 * Holds a command's tag, parameter string, target users or groups, target machines, execution
 * time, and its split, cache and lock-action options as a serializable value. The constructor
 * replaces null name and machine arrays with empty ones, so ToString can iterate the machines
 * without a null check. After construction, only UserOrGroupNames can be replaced. ToString puts
 * each setting on its own line.
 */
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
    [Serializable]
    public class GCCommandInfo
    {
        public override string ToString()
        {
            string strInfo = "Command Tag: " + m_strCommandTag + Environment.NewLine;

            strInfo += "Command Param: " + m_strCommandParam + Environment.NewLine;

            strInfo += "Execute Time: ";
            // The 1900-01-01 sentinel means no scheduled time and is shown as Immediate.
            if (m_timeExecute == GCDefinitions.GCNoDateTime)
                strInfo += "Immediate";
            else
                strInfo += m_timeExecute.ToString();

            strInfo += Environment.NewLine + "Machines: ";
            // An empty machine list is shown as LOCAL. Otherwise each name is followed by a
            // semicolon, so machines A and B give "A;B;".
            if (m_strMachines.Length > 0)
            {
                foreach (string strMachine in m_strMachines)
                    strInfo += strMachine + ";";
            }
            else
                strInfo += "LOCAL";

            strInfo += Environment.NewLine + "Split: " + m_bSplit.ToString();
            strInfo += Environment.NewLine + "Cache: " + m_bCache.ToString();
            strInfo += Environment.NewLine + "LockAction: " + m_lockAction.ToString();
            strInfo += Environment.NewLine;
            
            return strInfo;
        }


        //////////////////////////////////////////////
        // Implementation Data
        //////////////////////////////////////////////
        private string m_strCommandTag;
        private string m_strCommandParam;
        private bool m_bSplit;
        private bool m_bCache;
        private GCEntityLockAction m_lockAction;

        /// <summary>
        /// These empty defaults are kept when the constructor receives null.
        /// </summary>
        private string[] m_strUserOrGroupNames = new string[0];
        private string[] m_strMachines = new string[0];

        /// <summary>
        /// The constructor always overwrites this sentinel default with the caller's value.
        /// </summary>
        private DateTime m_timeExecute = GCDefinitions.GCNoDateTime;

 
        /// <summary>
        /// Non-null arrays are stored by reference, so later changes to the caller's array elements
        /// show through these properties.
        /// </summary>
        public GCCommandInfo(string strCommandTag, string strCommandParam, 
                    string[] strUserOrGroupNames, string[] strMachines, DateTime timeExecute,
                    bool bSplit, bool bCache, GCEntityLockAction lockAction)
        {
            m_strCommandTag = strCommandTag;
            m_strCommandParam = strCommandParam;

            if(strUserOrGroupNames != null)
                m_strUserOrGroupNames = strUserOrGroupNames;

            if (strMachines != null)
                m_strMachines = strMachines;

            m_timeExecute = timeExecute;
            m_bSplit = bSplit;
            m_bCache = bCache;
            m_lockAction = lockAction;
        }

        #region Properties
        public bool Split
        {
            get
            {
                return m_bSplit;
            }
        }

        public bool Cache
        {
            get
            {
                return m_bCache;
            }
        }

        public GCEntityLockAction LockAction
        {
            get
            {
                return m_lockAction;
            }
        }

        public DateTime ExecuteTime
        {
            get
            {
                return m_timeExecute;
            }
        }

        public string[] Machines
        {
            get
            {
                return m_strMachines;
            }
        }

        public string CommandTag
        {
            get
            {
                return m_strCommandTag;
            }
        }

        public string CommandParam
        {
            get
            {
                return m_strCommandParam;
            }
        }

        public string[] UserOrGroupNames
        {
            get
            {
                return m_strUserOrGroupNames;
            }
            // Unlike the constructor, the setter does not replace null with an empty array.
            set
            {
                m_strUserOrGroupNames = value;
            }
        }
        #endregion
    }
}
