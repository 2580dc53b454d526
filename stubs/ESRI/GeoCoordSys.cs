// Stand-in for ESRI MapObjects 2: a geographic coordinate system, held as a PROJ CRS.
namespace ESRI.MapObjects2.Core
{
	public class GeoCoordSys : IMoGeoCoordSys
	{
		internal PjHandle m_pj;

		public GeoCoordSys()
		{
		}

		internal GeoCoordSys(PjHandle pj)
		{
			m_pj = pj;
		}

		/// <summary>
		/// The EPSG (else ESRI) code of the system, -1 if none is equivalent. Setting it loads that system
		/// from PROJ's database; a code that names no geographic system leaves it unknown.
		/// </summary>
		public GeographicCoordSysConstants Type
		{
			get { return (GeographicCoordSysConstants)(m_pj == null ? -1 : Proj.Code(m_pj)); }
			set { m_pj = CoordSys.FromCode((int)value, false); }
		}

		public string Name
		{
			get { return CoordSys.Name(CoordSys.Pj(this)); }
		}

		public Datum Datum
		{
			get { return new Datum(CoordSys.Pj(this)); }
		}

		/// <summary>The shape (Points, Point or Polygon) in fromCS, transformed into this system.</summary>
		public object Transform(object fromCS, object shape, object densify, GeoTransformation geoTransformation)
		{
			return CoordSys.Transform(fromCS, CoordSys.Pj(this), shape, geoTransformation);
		}

		/// <summary>Writes the system as an ESRI .prj file.</summary>
		public void Export(string strFile)
		{
			CoordSys.Export(CoordSys.Pj(this), strFile);
		}
	}
}
