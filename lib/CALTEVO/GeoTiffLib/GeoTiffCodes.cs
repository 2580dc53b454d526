namespace CALTEVO.GeoTiffLib
{
	/// <summary>
	/// Raster type code to determine how coordinate transformation should be
	/// interpreted.	See geotiff.h for more details.
	/// </summary>
	public enum RasterType : short
	{
		RasterPixelIsArea = 1, // RasterPixelIsArea
		RasterPixelIsPoint = 2 // RasterPixelIsPoint
	};

	/// <summary>
	/// Vertical datum mode.	Currently not supported.	See geotiff.h for more details.
	/// </summary>
	public enum VDatumType : short
	{
		VDatumBase = 1 // VDatum_Orthometric_WRTGeoid
	};


	public struct sGeoKeys
	{
		public ushort	wKeyDirectoryVersion;
		public ushort	wKeyRevision;
		public ushort	wMinorRevision;
		public ushort	wNumberOfKeys;
		public sKeyEntry[] aKeys;

		public struct sKeyEntry
		{
			public ushort	wKeyID;
			public ushort	wTIFFTagLocation;
			public ushort	wCount;
			public ushort	wValue_Offset;
		}
	}

	/// <summary>
	/// GeoKey IDs (libgeotiff's geokey_t, an int-sized C enum).
	/// </summary>
	public enum GeoKeyType : int
	{
		GTModelTypeGeoKey = 1024,
		GTRasterTypeGeoKey = 1025,
		GTCitationGeoKey = 1026,
		GeographicTypeGeoKey = 2048,
		GeogCitationGeoKey = 2049,
		GeogGeodeticDatumGeoKey = 2050,
		GeogPrimeMeridianGeoKey = 2051,
		GeogLinearUnitsGeoKey = 2052,
		GeogAngularUnitsGeoKey = 2054,
		GeogEllipsoidGeoKey = 2056,
		GeogSemiMajorAxisGeoKey = 2057,
		GeogSemiMinorAxisGeoKey = 2058,
		GeogInvFlatteningGeoKey = 2059,
		ProjectedCSTypeGeoKey = 3072,
		PCSCitationGeoKey = 3073,
		ProjectionGeoKey = 3074,
		ProjCoordTransGeoKey = 3075,
		ProjLinearUnitsGeoKey = 3076,
		VerticalCSTypeGeoKey = 4096,
		VerticalCitationGeoKey = 4097,
		VerticalDatumGeoKey = 4098,
		VerticalUnitsGeoKey = 4099
	};

	/// <summary>
	/// Value types of GeoKeys (libgeotiff's tagtype_t, an int-sized C enum).
	/// </summary>
	public enum TagType : int
	{
		TYPE_BYTE = 1,
		TYPE_SHORT = 2,
		TYPE_LONG = 3,
		TYPE_RATIONAL = 4,
		TYPE_ASCII = 5,
		TYPE_FLOAT = 6,
		TYPE_DOUBLE = 7,
		TYPE_SBYTE = 8,
		TYPE_SSHORT = 9,
		TYPE_SLONG = 10,
		TYPE_UNKNOWN = 11
	};
}
