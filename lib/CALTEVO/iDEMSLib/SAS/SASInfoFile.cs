using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace CALTEVO.iDEMSLib.SAS
{
	/// <summary>
	/// XmlSerializer reads and writes these public fields by name, so renaming one breaks existing
	/// files.
	/// </summary>
	public class SASInfoFile
	{
		public int	   projectID;
		public int	   TTileLayerID;
		public int     SegmentLayerID;
		public int     BoundaryLayerID;
		public int     STileCoordSysID;				// segment tile coord sys
		public int	   environmentID;				// XC aka StereoReviewEdit/Design Environment ID
		public string  RulesName;					// XC aka StereoReviewEdit/Design Environment name of rules
		public int     DesiredPointsPerSegment;		// determining density of points in segment layer
		public int     WorkingSegmentTypeID;		// PointKey:[15].[0]Segment feature type ID, PointKey:[15].[1] is maybe the level ID for seg features.
		public int     SegmentChecklistID;			// PointKey:[16].[0] Checklist for segment Review/Edit XP.
		public int     BoundaryChecklistID;			// PointKey:[16].[1] Checklist for boundary Review/Edit XP.

		public bool	   AutoPopulateWorkingSegments;	// If true, all previously exported segments will be populated into
													// the Review/Edit project - not just approved ones.

		public string  SeedDgnFile = "";			// The file used for creating a new design in the given environment; 
													// Populated by XC, MapsPro; Ignored by SAS v1.2.2.

		/// <summary>
		/// Serialize the object to the specified XML file.
		/// </summary>
		public bool SaveToXml(string filename)
		{
			try
			{
				// StreamWriter overwrites any existing file rather than appending.
				StreamWriter writer = new StreamWriter(filename);
				XmlSerializer xs = new XmlSerializer(typeof(SASInfoFile));
				xs.Serialize(writer, this);
				writer.Close();
			}
			catch
			{
				// Any error is swallowed; the caller only learns that saving failed.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Deserialize the object from the specified XML file.
		/// </summary>
		public static SASInfoFile CreateFromXml(string filename)
		{
			try
			{
				// FileShare.Read lets other readers keep the file open during loading.
				FileStream reader = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
				XmlSerializer xs = new XmlSerializer(typeof(SASInfoFile));
				SASInfoFile a = (SASInfoFile)xs.Deserialize(reader);
				reader.Close();
				return a;
			}
			catch
			{
				// A missing file or malformed XML yields null, which callers must check.
				return null;
			}
		}

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor.
		/// </summary>
		public SASInfoFile()
		{
		}
	}
}
