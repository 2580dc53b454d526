using System;
using System.Collections;
using System.Drawing;
using CALTEVO.iDEMSLib;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Settings of one 3-D view: orientation, colouring, colour maps and drawing options (saved in .pvs files).
	/// </summary>
	[Serializable]
	public class ViewSettingsData
	{
		// Names and colours of the standard LAS classes 0-9 as TerraScan shows them.
		private static readonly string[] terraScanClassNames = { "Created, never classified", "Unclassified", "Ground",
			"Low Vegetation", "Medium Vegetation", "High Vegetation", "Building", "Low Point (noise)", "Model Key-point", "Water" };
		private static readonly Color[] terraScanClassColors = { Color.Silver, Color.LightGray, Color.FromArgb(200, 130, 0),
			Color.FromArgb(0, 128, 0), Color.FromArgb(0, 192, 0), Color.Lime, Color.Red, Color.Magenta, Color.Yellow, Color.Blue };

		public double thetaX = 0.0;
		public double thetaZ = 0.0;
		public FPoint3d center = new FPoint3d(0);
		public double zoomFactor = 1.0;
		public bool bAxesOn = true;
		public eColorBy colorBy = eColorBy.Depth;
		public bool bElevAutoClip = true;
		public double lowerElevPercentClip = 0.5;
		public double upperElevPercentClip = 0.5;
		public eGradationMethod elevColorGradationMethod = eGradationMethod.Continuous;
		public double hueDegressPerInterval = 30.0;
		public bool bUseColorElevationIntervals = false;
		public double zColorInterval = 10.0;
		public double lowZ = 0.0;
		public double highZ = 0.0;
		public double lowerIntensityPercentClip = 0.5;
		public double upperIntensityPercentClip = 0.5;
		public Hashtable classColorMap = new Hashtable();
		public Hashtable returnColorMap = new Hashtable();
		public Hashtable sourceIDColorMap = new Hashtable();
		public Color bgcolor = Color.Black;
		public Color axesColor = Color.White;
		public bool bZbuffering = true;
		public int pointSize = 1;
		public int maxPointsPerUpdate = 5000000;
		public int maxPointsPerDynamicUpdate = 100000;
		public float zExaggeration = 1.0f;
		public double saturation = 0.6;

		public ViewSettingsData()
		{
		}

		/// <summary>
		/// A deep copy of other, or the defaults when other is null.
		/// </summary>
		public ViewSettingsData(ViewSettingsData other)
		{
			if (null == other)
			{
				return;
			}
			thetaX = other.thetaX;
			thetaZ = other.thetaZ;
			center = other.center;
			zoomFactor = other.zoomFactor;
			bAxesOn = other.bAxesOn;
			colorBy = other.colorBy;
			bElevAutoClip = other.bElevAutoClip;
			lowerElevPercentClip = other.lowerElevPercentClip;
			upperElevPercentClip = other.upperElevPercentClip;
			elevColorGradationMethod = other.elevColorGradationMethod;
			hueDegressPerInterval = other.hueDegressPerInterval;
			bUseColorElevationIntervals = other.bUseColorElevationIntervals;
			zColorInterval = other.zColorInterval;
			lowZ = other.lowZ;
			highZ = other.highZ;
			lowerIntensityPercentClip = other.lowerIntensityPercentClip;
			upperIntensityPercentClip = other.upperIntensityPercentClip;
			classColorMap = CopyColorMap(other.classColorMap);
			returnColorMap = CopyColorMap(other.returnColorMap);
			sourceIDColorMap = CopyColorMap(other.sourceIDColorMap);
			bgcolor = other.bgcolor;
			axesColor = other.axesColor;
			bZbuffering = other.bZbuffering;
			pointSize = other.pointSize;
			maxPointsPerUpdate = other.maxPointsPerUpdate;
			maxPointsPerDynamicUpdate = other.maxPointsPerDynamicUpdate;
			zExaggeration = other.zExaggeration;
			saturation = other.saturation;
		}

		private static Hashtable CopyColorMap(Hashtable colorMap)
		{
			Hashtable copy = new Hashtable();
			foreach (DictionaryEntry entry in colorMap)
			{
				ModulatableColor mc = (ModulatableColor)entry.Value;
				ModulatableColor mcCopy = new ModulatableColor(mc.baseColor, mc.levels, mc.priority);
				mcCopy.descr = mc.descr;
				copy.Add(entry.Key, mcCopy);
			}
			return copy;
		}

		/// <summary>
		/// True when the colour of the points is modulated by their intensity.
		/// </summary>
		public bool IntensityApplied()
		{
			switch (colorBy)
			{
				case eColorBy.ClassAndIntensity:
				case eColorBy.DepthAndIntensity:
				case eColorBy.SourceIDandIntensity:
				case eColorBy.ReturnAndIntensity:
					return true;
			}
			return false;
		}

		/// <summary>
		/// A colour map with an entry for every value that occurs in the histogram, below n unless n is 0.
		/// </summary>
		public Hashtable CreateDefaultColorMap(int[] histo, int n)
		{
			Hashtable colorMap = new Hashtable();
			SourceIDMap colors = new SourceIDMap();
			for (int value = 0; null != histo && value < histo.Length && (0 == n || value < n); value++)
			{
				if (histo[value] > 0)
				{
					AddDefaultColor(colorMap, colors, value);
				}
			}
			return colorMap;
		}

		/// <summary>
		/// A colour map with an entry for every source ID in the histogram (ID to count), below n unless n is 0,
		/// coloured as the repository's source ID maps are.
		/// </summary>
		public Hashtable CreateDefaultSourceIDColorMap(Hashtable histo, int n)
		{
			Hashtable colorMap = new Hashtable();
			SourceIDMap colors = new SourceIDMap();
			if (null != histo)
			{
				ArrayList ids = new ArrayList(histo.Keys);
				ids.Sort();
				foreach (int id in ids)
				{
					if (0 == n || id < n)
					{
						AddDefaultColor(colorMap, colors, id);
					}
				}
			}
			return colorMap;
		}

		private static void AddDefaultColor(Hashtable colorMap, SourceIDMap colors, int value)
		{
			colors.AddSourceID(value);
			SourceIDMapRow row = colors.GetRowFromID(value);
			colorMap[value] = new ModulatableColor(row.color, 256, row.priority);
		}

		/// <summary>
		/// Gives the standard classes of the class colour map their TerraScan names and colours.
		/// </summary>
		public void OverrideClassColorMapWithTerraScanDefaults()
		{
			for (int value = 0; value < terraScanClassNames.Length; value++)
			{
				ModulatableColor mc = (ModulatableColor)classColorMap[value];
				if (null != mc)
				{
					mc.descr = terraScanClassNames[value];
					mc.Recompute(terraScanClassColors[value]);
				}
			}
		}

		/// <summary>
		/// Loads the class colour map kept in the repository under name. PointVue LE has no repository connection
		/// (the dialog keeps this command disabled), so no map is loaded.
		/// </summary>
		public bool CreateClassColorMapFromRepository(string name)
		{
			return false;
		}
	}
}
