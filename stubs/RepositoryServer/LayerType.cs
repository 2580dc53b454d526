// Repository server stand-in (stubs/RepositoryServer): IGCLayerType, a class/sub-class of layers.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A layer type, found by its class and sub-class names.
	/// </summary>
	public class LayerType : ServerObject, IGCLayerType
	{
		private XmlElement m_xml;

		public LayerType(XmlElement e)
		{
			m_xml = e;
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public bool IsNamed(string strClassName, string strSubClassName)
		{
			return RepositoryData.Text(m_xml, "Class", "") == strClassName && RepositoryData.Text(m_xml, "SubClass", "") == strSubClassName;
		}
	}
}
