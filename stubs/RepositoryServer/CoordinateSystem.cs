// Repository server stand-in (stubs/RepositoryServer): IGCCoordinateSystem, a horizontal and vertical coordinate system.
using System;
using System.Text;
using System.Xml;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A coordinate system: geocentric, or an ESRI .prj text (MapObjects format) with a vertical system (GCVerticalSystemIO,
	/// by value) and an optional translate-scale-rotate adjustment (nine numbers).
	/// </summary>
	public class CoordinateSystem : ServerObject, IGCCoordinateSystem
	{
		private int m_nID;
		private bool m_bGeocentric;
		private bool m_bGeographic;
		private HorizontalCoordinateSystem m_horizontal;
		private GCVerticalSystemIO m_vertical;
		private double[] m_adAdjustment;

		public CoordinateSystem(XmlElement e)
		{
			m_nID = RepositoryData.Int(e, "ID", 0);
			m_bGeocentric = RepositoryData.Bool(e, "Geocentric", false);
			m_bGeographic = RepositoryData.Bool(e, "Geographic", false);
			if (e.HasAttribute("Prj"))
			{
				m_horizontal = new HorizontalCoordinateSystem(Encoding.ASCII.GetBytes(e.GetAttribute("Prj")));
			}
			if (e.HasAttribute("VerticalName"))
			{
				m_vertical = new GCVerticalSystemIO(e.GetAttribute("VerticalName"), RepositoryData.Text(e, "VerticalDescription", ""),
					RepositoryData.Text(e, "VerticalFiles", ""),
					(int)RepositoryData.Enum(e, "VerticalType", typeof(GCVerticalCoordinateSystemType), GCVerticalCoordinateSystemType.UNSPECIFIED),
					RepositoryData.Text(e, "VerticalUnits", "Meter"), Convert.ToDouble(RepositoryData.Text(e, "VerticalUnitScaleFactor", "1")),
					RepositoryData.Text(e, "HorizontalDatum", ""), null);
			}
			string[] strAdjustment = RepositoryData.Names(e, "LocalAdjustment");
			if (strAdjustment.Length == 9)
			{
				m_adAdjustment = Array.ConvertAll(strAdjustment, new Converter<string, double>(Convert.ToDouble));
			}
		}

		/// <summary>
		/// A new coordinate system from .prj data and a vertical coordinate system file (GCVerticalSystemIO XML form), if any.
		/// </summary>
		public CoordinateSystem(int nID, byte[] data, string strVertCSFile)
		{
			m_nID = nID;
			m_horizontal = new HorizontalCoordinateSystem(data);
			if (strVertCSFile != null && strVertCSFile != "")
			{
				m_vertical = GCVerticalSystemIO.CreateFromXml(strVertCSFile);
			}
		}

		public int ID
		{
			get { return m_nID; }
		}

		public bool Geocentric
		{
			get { return m_bGeocentric; }
		}

		public bool Geographic
		{
			get { return m_bGeographic; }
		}

		public IGCHorizontalCoordinateSystem HorizontalCoordinateSystem
		{
			get { return m_horizontal; }
		}

		public IGCVerticalCoordinateSystem VerticalCoordinateSystem
		{
			get { return m_vertical; }
		}

		public GCLocalCoordinateSystemAdjustmentType LocalAdjustmentType
		{
			get { return (m_adAdjustment == null) ? GCLocalCoordinateSystemAdjustmentType.NONE : GCLocalCoordinateSystemAdjustmentType.TSR; }
		}

		public object LocalAdjustmentData
		{
			get { return m_adAdjustment; }
		}
	}
}
