// Repository server stand-in (stubs/RepositoryServer): IGCColor, a checklist step colour (StepColor: a member is named Color).
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A colour (RGB as an integer) under the ID checklist steps name it by.
	/// </summary>
	public class StepColor : ServerObject, IGCColor
	{
		private XmlElement m_xml;

		public StepColor(XmlElement e)
		{
			m_xml = e;
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public int Color
		{
			get { return RepositoryData.Int(m_xml, "Color", 0); }
			set { throw new NotImplementedException(); }
		}
	}
}
