// Stand-in for ESRI MapObjects 2: a projected coordinate system, held as a PROJ CRS.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ESRI.MapObjects2.Core
{
	public class ProjCoordSys : IMoProjCoordSys
	{
		internal PjHandle m_pj;

		public ProjCoordSys()
		{
		}

		internal ProjCoordSys(PjHandle pj)
		{
			m_pj = pj;
		}

		/// <summary>
		/// The EPSG (else ESRI) code of the system, -1 if none is equivalent. Setting it loads that system
		/// from PROJ's database; a code that names no projected system leaves it unknown.
		/// </summary>
		public ProjectedCoordSysConstants Type
		{
			get { return (ProjectedCoordSysConstants)(m_pj == null ? -1 : Proj.Code(m_pj)); }
			set { m_pj = CoordSys.FromCode((int)value, true); }
		}

		public string Name
		{
			get { return CoordSys.Name(CoordSys.Pj(this)); }
			set { m_pj = Proj.Check(Proj.proj_alter_name(IntPtr.Zero, CoordSys.Pj(this), value), "rename"); }
		}

		/// <summary>The geographic system the projection is based on.</summary>
		public GeoCoordSys GeoCoordSys
		{
			get { return new GeoCoordSys(Proj.Check(Proj.proj_crs_get_geodetic_crs(IntPtr.Zero, CoordSys.Pj(this)), "geographic CRS")); }
		}

		/// <summary>
		/// The linear unit of the coordinates and of the projection's parameters. Setting it keeps the
		/// parameters' numbers (convert them with Get/SetParameter).
		/// </summary>
		public Unit Unit
		{
			get
			{
				IntPtr name, abbrev, direction, unitName, unitAuth, unitCode;
				double dFactor;
				PjHandle cs = Proj.Check(Proj.proj_crs_get_coordinate_system(IntPtr.Zero, CoordSys.Pj(this)), "coordinate system");
				Proj.proj_cs_get_axis_info(IntPtr.Zero, cs, 0, out name, out abbrev, out direction, out dFactor, out unitName, out unitAuth, out unitCode);
				int code;
				if (!int.TryParse(Proj.Str(unitCode), out code))
					code = -1;
				return new Unit((UnitConstants)code, dFactor, Proj.Str(unitName));
			}
			set
			{
				string strCode = ((int)value.Type).ToString();
				PjHandle pj = Proj.Check(Proj.proj_crs_alter_cs_linear_unit(IntPtr.Zero, CoordSys.Pj(this), value.Name, value.factor, "EPSG", strCode), "unit");
				m_pj = Proj.Check(Proj.proj_crs_alter_parameters_linear_unit(IntPtr.Zero, pj, value.Name, value.factor, "EPSG", strCode, 0), "unit");
			}
		}

		/// <summary>The name of the linear unit.</summary>
		public string LinearUnits
		{
			get { return Unit.Name; }
			set
			{
				Unit unit = Unit;
				m_pj = Proj.Check(Proj.proj_crs_alter_cs_linear_unit(IntPtr.Zero, CoordSys.Pj(this), value, unit.factor, "EPSG", ((int)unit.Type).ToString()), "unit");
			}
		}

		/// <summary>A parameter of the projection (false easting or northing), in the system's linear unit.</summary>
		public double GetParameter(ParameterTypeConstants parameter)
		{
			Match match = ParameterPattern(parameter).Match(CoordSys.EsriWkt(CoordSys.Pj(this)));
			if (!match.Success)
				throw new ArgumentException("The projection has no parameter " + parameter);
			return double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
		}

		/// <summary>Sets a parameter of the projection (false easting or northing), in the system's linear unit.</summary>
		public void SetParameter(ParameterTypeConstants parameter, double dValue)
		{
			string strWkt = ParameterPattern(parameter).Replace(CoordSys.EsriWkt(CoordSys.Pj(this)), "${1}" + dValue.ToString("R", CultureInfo.InvariantCulture) + "]", 1);
			Unit unit = Unit;
			m_pj = Proj.Check(Proj.proj_create(IntPtr.Zero, strWkt), "parameter");
			if ((int)unit.Type != -1)
				Unit = unit;
		}

		private static Regex ParameterPattern(ParameterTypeConstants parameter)
		{
			string strName = parameter == ParameterTypeConstants.moFalseEasting ? "False_Easting" :
				parameter == ParameterTypeConstants.moFalseNorthing ? "False_Northing" : null;
			if (strName == null)
				throw new ArgumentException("No projection parameter " + parameter);
			return new Regex("(PARAMETER\\[\"" + strName + "\",)([^\\]]+)\\]");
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
