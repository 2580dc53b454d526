// Repository server stand-in (stubs/RepositoryServer): IGCGeoTransform, a project's datum transformation between two datums.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A datum transformation from one datum to another (EPSG datum codes): one (Type 0) or two (Type 1) predefined
	/// transformations by code with their directions (0 forward, 1 reverse), or a custom method (Type 2) with its parameters.
	/// </summary>
	public class GeoTransform : ServerObject, IGCGeoTransform
	{
		private XmlElement m_xml;

		public GeoTransform(XmlElement e)
		{
			m_xml = e;
		}

		public int FromDatumID
		{
			get { return RepositoryData.Int(m_xml, "From", 0); }
		}

		public int ToDatumID
		{
			get { return RepositoryData.Int(m_xml, "To", 0); }
		}

		public int Type
		{
			get { return RepositoryData.Int(m_xml, "Type", 0); }
		}

		public int Stage1Transform
		{
			get { return RepositoryData.Int(m_xml, "Stage1Transform", 0); }
		}

		public int Stage1Direction
		{
			get { return RepositoryData.Int(m_xml, "Stage1Direction", 0); }
		}

		public int Stage2Transform
		{
			get { return RepositoryData.Int(m_xml, "Stage2Transform", 0); }
		}

		public int Stage2Direction
		{
			get { return RepositoryData.Int(m_xml, "Stage2Direction", 0); }
		}

		public int CustomMethod
		{
			get { return RepositoryData.Int(m_xml, "CustomMethod", 0); }
		}

		public double DeltaX
		{
			get { return Number("DeltaX"); }
		}

		public double DeltaY
		{
			get { return Number("DeltaY"); }
		}

		public double DeltaZ
		{
			get { return Number("DeltaZ"); }
		}

		public double RotationX
		{
			get { return Number("RotationX"); }
		}

		public double RotationY
		{
			get { return Number("RotationY"); }
		}

		public double RotationZ
		{
			get { return Number("RotationZ"); }
		}

		public double DeltaScale
		{
			get { return Number("DeltaScale"); }
		}

		private double Number(string strName)
		{
			return Convert.ToDouble(RepositoryData.Text(m_xml, strName, "0"), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
