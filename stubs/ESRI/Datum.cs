// Stand-in for ESRI MapObjects 2: a horizontal datum, known by its EPSG (else ESRI) code and name.
using System;

namespace ESRI.MapObjects2.Core
{
	public class Datum
	{
		private DatumConstants m_type = (DatumConstants)(-1);
		private string m_strName;

		public Datum()
		{
		}

		/// <summary>The datum of a CRS; its code from the CRS, else from the database system equivalent to it.</summary>
		internal Datum(PjHandle crs)
		{
			PjHandle geo = Proj.Check(Proj.proj_crs_get_geodetic_crs(IntPtr.Zero, crs), "geographic CRS");
			PjHandle datum = Proj.Check(Proj.proj_crs_get_datum_forced(IntPtr.Zero, geo), "datum");
			m_strName = Proj.Str(Proj.proj_get_name(datum));
			int code = Proj.IdCode(datum);
			PjHandle match = code < 0 ? Proj.Identify(geo) : null;
			if (match != null)
				code = Proj.IdCode(Proj.Check(Proj.proj_crs_get_datum_forced(IntPtr.Zero, match), "datum"));
			m_type = (DatumConstants)code;
		}

		/// <summary>The EPSG (else ESRI) datum code, -1 if unknown; setting it takes the name from PROJ's database.</summary>
		public DatumConstants Type
		{
			get { return m_type; }
			set
			{
				m_type = value;
				PjHandle datum = Proj.FromDatabase((int)value, Proj.PJ_CATEGORY_DATUM);
				m_strName = datum.IsInvalid ? null : Proj.Str(Proj.proj_get_name(datum));
			}
		}

		public string Name
		{
			get { return m_strName; }
		}
	}
}
