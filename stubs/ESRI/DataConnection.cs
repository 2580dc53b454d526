// Stand-in for ESRI MapObjects 2: reads coordinate systems from ESRI .prj files in a folder.
using System;
using System.IO;

namespace ESRI.MapObjects2.Core
{
	public class DataConnection
	{
		/// <summary>The folder the files are looked up in.</summary>
		public string Database { get; set; }

		/// <summary>A ProjCoordSys or GeoCoordSys from the ESRI .prj (or other WKT) file in Database; null if PROJ cannot read it.</summary>
		public object FindCoordinateSystem(string strName)
		{
			PjHandle pj = Proj.proj_create(IntPtr.Zero, File.ReadAllText(Path.Combine(Database ?? "", strName)));
			return pj.IsInvalid ? null : CoordSys.Wrap(pj);
		}

		/// <summary>ArcInfo prj.adf files (keyword format) are beyond this stand-in: PROJ does not read them.</summary>
		public object FindArcInfoCoordinateSystem(string strName)
		{
			throw new NotSupportedException("ArcInfo coordinate system files are not supported: " + strName);
		}
	}
}
