/*
 * Holds one record of named values as a Hashtable whose keys are lowercased, so every lookup
 * ignores case. It is filled either from the first row of a DataTable, keeping each column's value
 * object, or from an XML stream, where each element that directly holds text supplies a string
 * value. The indexer can read and replace only names that already exist and throws on unknown
 * ones, so callers cannot add entries through it.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Data;
using CALTEVO.Repository.API;  

namespace CALTEVO.Repository.Shared
{
    [Serializable]
    public class GCExtendedInfo : IGCExtendedInfo, IGCCustomInfo
    {
        public GCExtendedInfo(DataTable dt)
        {
            m_data = new Hashtable();
            // Only the first row is used; an empty table makes this index throw. Two columns whose
            // names differ only in case make Add throw.
            DataRow dr = dt.Rows[0];
            foreach (DataColumn dc in dt.Columns)
            {
                m_data.Add(dc.ColumnName.ToLower(), dr[dc]);
            }
        }
        public GCExtendedInfo()
        {
            m_data = new Hashtable();
        }

        // implementation details
        public Hashtable m_data;

        /// <summary>
        /// Lowercases the argument itself, so callers may pass any casing.
        /// </summary>
        public bool Contains(string strColumnName)
        {
            return (m_data.ContainsKey(strColumnName.ToLower()));
        }
        public object this[string strColumnName]
        {
            get
            {
                strColumnName = strColumnName.ToLower();
                if (Contains(strColumnName))
                    return (m_data[strColumnName]);
                throw (new GCRepositoryException("Unknown column name"));
            }
            set
            {
                strColumnName = strColumnName.ToLower();
                if (Contains(strColumnName))
                    m_data[strColumnName] = value;
                else
                    throw (new GCRepositoryException("Unknown column name"));
            }
        }

        /// <summary>
        /// Returns a copy of the lowercased names, so changing the array does not touch the data.
        /// </summary>
        public System.Collections.ICollection Columns
        {
            get
            {
                string[] strColumns = new string[m_data.Keys.Count];
                m_data.Keys.CopyTo(strColumns, 0);
                return (strColumns);
            }
        }
        public static GCExtendedInfo ReadCustomInfoFromStream(Stream s)
        {
            GCExtendedInfo extInfo = null;
            XmlTextReader rdr = null;

            rdr = new XmlTextReader(s);
            // External resolution is turned off, so DTDs or entities that reference outside
            // resources are not fetched.
            rdr.XmlResolver = null;
            bool bReread = false;
            // bReread makes the loop examine the node already read, without advancing, when an
            // element was followed by something other than text.
            while (bReread || rdr.Read())
            {
                bReread = false;
                if (XmlNodeType.Element == rdr.NodeType)
                {
                    string strColName = rdr.Name;
                    if (!rdr.Read())
                    {
                        break;
                    }
                    if (XmlNodeType.Text == rdr.NodeType)
                    {
                        string strValue = rdr.Value;

                        if (null == extInfo)
                        {
                            extInfo = new GCExtendedInfo();
                        }
                        // If an element name repeats, its first text value is kept.
                        if (!extInfo.Contains(strColName))
                            extInfo.m_data.Add(strColName.ToLower(), strValue);
                    }
                    else
                    {
                        // In <info><Name>X</Name></info>, reading past "info" lands on the "Name"
                        // element; rereading it lets "Name" be handled and adds name = "X".
                        bReread = true;
                    }
                }
            }

            rdr.Close();
            // Stays null if no element held text directly.
            return (extInfo);
        }
    }
}
