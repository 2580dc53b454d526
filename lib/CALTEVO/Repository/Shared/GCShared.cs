using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.Drawing;
using System.IO;

namespace CALTEVO.Repository.Shared
{
	public class Strings
	{
		public const string ERR_EXECUTIVE_FAILED = "ERR_EXECUTIVE_FAILED";

		private static ResourceStringsUtility m_stringUtility = new ResourceStringsUtility(new ResourceManager("CALTEVO.Repository.Shared.Strings", Assembly.GetExecutingAssembly()));

		/// <summary>
		/// Returns the localized version of the given string
		/// </summary>
		/// <param name="name">name of resource</param>
		public static string GetString(string name)
		{
			return m_stringUtility.GetString(name);
		}

		private Strings()
		{
		}
	}

	public class GeoidInfo
	{
		public enum GeoidDataType 
		{
			IEEE32BitFloat,
			IEEE64BitFloat,
			ASCII
		}

		public enum GeographicUnits
		{
			Degrees,
			Minutes,
			Seconds
		}

		string m_strUnits = "Meter";
		double m_dUnitScaleFactor = 1.0;

		public string Units { get { return m_strUnits; } set {m_strUnits = value;}}
		public double UnitScaleFactor { get { return m_dUnitScaleFactor; } set {m_dUnitScaleFactor = value;}}


		public GeoidInfo()
		{
		}

		//The name of the data file
		string m_strFilename;
		public string Filename {get {return m_strFilename;} set {m_strFilename = value;}}

		//The lateral spacing between posts in Lat/Lon or Cols
		double m_dLatIntrvl;
		public double LatInterval {get {return m_dLatIntrvl;} set {m_dLatIntrvl = value;}}

		GeoidDataType m_geoidDataType;
		public GeoidDataType DataType {get {return m_geoidDataType;} set {m_geoidDataType = value;}}

		//The longitudinal spacing between posts in Lat/Lon or Cols
		double m_dLonIntrvl;
		public double LonInterval {get {return m_dLonIntrvl;} set {m_dLonIntrvl = value;}}

		GeographicUnits m_intervalUnits;
		public GeographicUnits IntervalUnits {get {return m_intervalUnits;} set {m_intervalUnits = value;}}

		double m_dStartLon;
		public double StartLon {get {return m_dStartLon;} set {m_dStartLon = value;}}

		double m_dEndLon;
		public double EndLon {get {return m_dEndLon;} set {m_dEndLon = value;}}

		double m_dStartLat;
		public double StartLat {get {return m_dStartLat;} set {m_dStartLat = value;}}

		double m_dEndLat;
		public double EndLat {get {return m_dEndLat;} set {m_dEndLat = value;}}

		bool m_bRowMajor;
		public bool RowMajor {get {return m_bRowMajor;} set {m_bRowMajor = value;}}

		bool m_bPositiveEast;
		public bool PositiveEast {get {return m_bPositiveEast;} set {m_bPositiveEast = value;}}

		bool m_bPositiveNorth;
		public bool PositiveNorth {get {return m_bPositiveNorth;} set {m_bPositiveNorth = value;}}

		int m_nHeaderLengthInBytes;
		public int HeaderBytes {get {return m_nHeaderLengthInBytes;} set {m_nHeaderLengthInBytes = value;}}

		public static GeoidInfo CreateFromXMLFile(string strFile)
		{
			FileStream reader = new FileStream(strFile,FileMode.Open, FileAccess.Read, FileShare.Read);
			XmlSerializer deserializer = new XmlSerializer(typeof(GeoidInfo));
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			XmlReader xmlReader = XmlReader.Create(reader, settings);
			GeoidInfo gcinfo = (GeoidInfo) deserializer.Deserialize(xmlReader);
			xmlReader.Close();
			reader.Close();
			return gcinfo;
		}

		public bool SaveToXMLFile(string Filename)
		{
			StreamWriter writer = new StreamWriter(Filename);
			XmlSerializer serializer = new XmlSerializer(typeof(GeoidInfo));
			serializer.Serialize(writer,(object) this);
			writer.Close();
			return true;
		}

		//This method will return a RectangleF which describes the extent of what 
		// this coordinate system applies to.
		// X = minimum longitude. (ie this is the left most extent)
		// Y = minimum latitude.  (ie this is the bottom most extent)
		// Width = the maximum longitude wrt the minimum longitude
		// Height = the maximum latitude wrt the minimum latitude
		public RectangleF GetExtentRect()
		{
			double dMinLat, dMaxLat;
			if (m_dStartLat > m_dEndLat) 
			{
				dMinLat = m_dEndLat;
				dMaxLat = m_dStartLat;
			}
			else
			{
				dMinLat = m_dStartLat;
				dMaxLat = m_dEndLat;
			}


			double dMinLon, dMaxLon;
			if (m_dStartLon > m_dEndLon) 
			{
				dMinLon = m_dEndLon;
				dMaxLon = m_dStartLon;
			}
			else
			{
				dMinLon = m_dStartLon;
				dMaxLon = m_dEndLon;
			}


			RectangleF rectExtent = new RectangleF((float) dMinLon, (float) dMinLat, 
												   (float) (dMaxLon - dMinLon), 
												   (float) (dMaxLat - dMinLat));

			if (dMinLon > 180.0)
			{
				rectExtent.X = (float) (dMinLon - 360.0);
			}

			if (dMinLon < -180.0)
			{
				rectExtent.X = (float) (360.0 + dMinLon);
			}
			return rectExtent;
		}
		
	}
}
