// Stand-in for ESRI MapObjects 2: a linear unit, known by its EPSG code, from PROJ's database.
using System;

namespace ESRI.MapObjects2.Core
{
	public class Unit
	{
		private UnitConstants m_type = (UnitConstants)(-1);
		private double m_dFactor;
		private string m_strName;

		public Unit()
		{
		}

		internal Unit(UnitConstants type, double dFactor, string strName)
		{
			m_type = type;
			m_dFactor = dFactor;
			m_strName = strName;
		}

		/// <summary>The EPSG unit code; setting it takes the name and factor from PROJ's database.</summary>
		public UnitConstants Type
		{
			get { return m_type; }
			set
			{
				IntPtr name, category;
				if (Proj.proj_uom_get_info_from_database(IntPtr.Zero, "EPSG", ((int)value).ToString(), out name, out m_dFactor, out category) == 0)
					throw new ArgumentException("No EPSG unit " + (int)value);
				m_type = value;
				m_strName = Proj.Str(name);
			}
		}

		/// <summary>Metres per unit.</summary>
		public double factor
		{
			get { return m_dFactor; }
		}

		public string Name
		{
			get { return m_strName; }
		}
	}
}
