using System;
using System.Collections;

namespace CALTEVO.Repository.Client
{
	/// <summary>
	/// Command line of an external command (XC) program: "-switch value" pairs.
	/// -u user, -m machine, -p project, -e environment, -x parent executor session,
	/// -q queue, -s checklist step index (the client appends -q and -s when it launches a command).
	/// </summary>
	public class XCCmdLineProcessor
	{
		private Hashtable m_switches = new Hashtable();

		public XCCmdLineProcessor(string[] args)
		{
			for (int i = 0; i < args.Length - 1; i++)
			{
				if (args[i].StartsWith("-"))
				{
					m_switches[args[i].Substring(1).ToLower()] = args[++i];
				}
			}
		}

		public string UserName		{get{return GetValue("u", Environment.UserName);}}
		public string MachineName	{get{return GetValue("m", Environment.MachineName);}}
		public int ProjectID		{get{return Convert.ToInt32(GetValue("p", "0"));}}
		public int EnvironmentID	{get{return Convert.ToInt32(GetValue("e", "0"));}}
		public int ParentID			{get{return Convert.ToInt32(GetValue("x", "0"));}}
		public int QueueID			{get{return Convert.ToInt32(GetValue("q", "0"));}}
		public int StepID			{get{return Convert.ToInt32(GetValue("s", "0"));}}

		private string GetValue(string strSwitch, string strDefault)
		{
			string strValue = m_switches[strSwitch] as string;
			return (strValue == null) ? strDefault : strValue;
		}
	}
}
