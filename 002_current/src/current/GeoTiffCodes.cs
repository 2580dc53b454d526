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

}
