// Repository server stand-in (stubs/RepositoryServer): IGCHorizontalCoordinateSystem.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A horizontal coordinate system kept as ESRI .prj text (the MapObjects format).
	/// </summary>
	public class HorizontalCoordinateSystem : ServerObject, IGCHorizontalCoordinateSystem
	{
		private byte[] m_data;

		public HorizontalCoordinateSystem(byte[] data)
		{
			m_data = data;
		}

		public GCCoordinateSystemDataFormat Format
		{
			get { return GCCoordinateSystemDataFormat.MapObjects; }
		}

		public byte[] Data
		{
			get { return m_data; }
		}
	}
}
