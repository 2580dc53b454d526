using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CALTEVO.iDEMSLib;
using CALTEVO.iDEMSLib.SAS;
using CALTEVO.iDEMSLib.TriLib;
using CALTEVO.iDEMSLib.TriLibg;
using Xunit;

namespace CALTEVO.Tests
{
	public class iDEMSTests
	{
		[Fact]
		public void D3_DzColorScheme_KeepsOneSchemePerCountAndKind()
		{
			DzColorScheme dz = new DzColorScheme();
			Assert.Equal(new Color[] { Color.Red, Color.Yellow, Color.Green }, dz.GetColors(3, false));
			Assert.Equal(Color.Brown, dz.GetColors(8, true)[7]);
			Color[] mine = { Color.Black, Color.Gray, Color.White };
			dz.SetColors(mine, true);
			Assert.Same(mine, dz.GetColors(3, true));
			Assert.Equal(Color.Red, dz.GetColors(3, false)[0]);
		}

		[Fact]
		public void D4_ReturnAndClassFilters_PassTheChosenPoints()
		{
			// return byte: bits 0-2 return number, bits 3-5 number of returns, 6-7 scan flags
			ReturnFilter rf = new ReturnFilter(ReturnType.First, ReturnNums.None);
			Assert.Equal(new[] { true, true, true, false }, new[] { rf[9], rf[17], rf[25 + 64], rf[18] });
			rf.ReturnTypes = ReturnType.Checked;
			rf.ReturnNumbers = ReturnNums.R2 | ReturnNums.RL;
			Assert.Equal(new[] { false, true, true, true, false }, new[] { rf[17], rf[26], rf[45 + 128], rf[9], rf[35 + 192] });
			rf.ReturnTypes = ReturnType.All;
			Assert.True(rf[35]);

			// class byte: bits 0-4 class, 0x20 synthetic, 0x40 key-point, 0x80 withheld
			ClassFilter cf = new ClassFilter((1u << 2) | (1u << 9), PointTypes.nonSynthetic);
			Assert.Equal(new[] { true, true, false, false, true }, new[] { cf[2], cf[9 | 0x80], cf[2 | 0x20], cf[3], cf[2 | 0x40] });
			ClassInfo info = ClassInfo.FromByteArray(new ClassFilter(1u << 2, PointTypes.notWithheld | PointTypes.Withheld).ClassInfo.ToByteArray());
			cf.ClassInfo = info;
			Assert.Equal(new[] { true, false, false }, new[] { cf[2 | 0x80], cf[2], cf[9 | 0x80] });
		}

		private static CADAnnotationMapping Mapping(string strFeatureCode, string strLevel, string strWeight, string strColor)
		{
			CADAnnotationMapping mapping = new CADAnnotationMapping();
			mapping.FeatureCode = strFeatureCode;
			mapping.Level = strLevel;
			mapping.LineWeight = strWeight;
			if (strColor != null)
			{
				mapping.LineColor = strColor;
			}
			return mapping;
		}

		/// <summary>
		/// Writes the SAS types under their names of version 1.3.1 (QuaneRex.SAS in the QuaneRex.SAS assembly).
		/// </summary>
		private class OldSASNames : SerializationBinder
		{
			public override void BindToName(Type type, out string strAssemblyName, out string strTypeName)
			{
				bool bSAS = type.Namespace == "CALTEVO.iDEMSLib.SAS";
				strAssemblyName = bSAS ? "QuaneRex.SAS, Version=1.3.1.0, Culture=neutral, PublicKeyToken=null" : null;
				strTypeName = bSAS ? "QuaneRex.SAS." + type.Name : null;
			}

			public override Type BindToType(string strAssemblyName, string strTypeName)
			{
				return null;
			}
		}

		[Fact]
		public void D2_SASMappings_SavedAndLoadedAsXmlAndOldBinary()
		{
			string strFolder = Path.Combine(Path.GetTempPath(), "pvsas_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			CADtoGCAnnot annot = new CADtoGCAnnot();
			annot.CADSpecificRules = "ustn rules";
			annot.AnnotationMappings.Add(Mapping("BLDG", "", "", null));
			annot.AnnotationMappings.Add(Mapping("", "12", "", Color.FromArgb(255, 200, 0, 0).ToString()));
			((CADAnnotationMapping)annot.AnnotationMappings[1]).MergePriority = 3;
			Assert.True(annot.SaveToXml(Path.Combine(strFolder, "map.xml")));
			CADtoGCAnnot xml = CADtoGCAnnot.CreateFromXml(Path.Combine(strFolder, "map.xml"));
			MemoryStream old = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new OldSASNames();
			formatter.Serialize(old, annot);
			Assert.Contains("QuaneRex.SAS.CADAnnotationMapping", System.Text.Encoding.ASCII.GetString(old.ToArray()));
			foreach (CADtoGCAnnot read in new CADtoGCAnnot[] { xml, CADtoGCAnnot.FromByteArray(old.ToArray()), CADtoGCAnnot.FromByteArray(annot.ToByteArray()) })
			{
				Assert.Equal("ustn rules", read.CADSpecificRules);
				Assert.Same(read.AnnotationMappings[0], read.FindMapping("BLDG"));
				CADAnnotationMapping level12 = read.FindMapping(Mapping("", "12", "", Color.FromArgb(255, 200, 0, 0).ToString()));
				Assert.Equal(new object[] { "12", 3 }, new object[] { level12.Level, level12.MergePriority });
			}
			Assert.Null(CADtoGCAnnot.CreateFromXml(Path.Combine(strFolder, "none.xml")));

			SASInfoFile info = new SASInfoFile();
			info.projectID = 4;
			info.RulesName = "ustn rules";
			info.AutoPopulateWorkingSegments = true;
			Assert.True(info.SaveToXml(Path.Combine(strFolder, "info.xml")));
			SASInfoFile infoRead = SASInfoFile.CreateFromXml(Path.Combine(strFolder, "info.xml"));
			Assert.Equal(new object[] { 4, "ustn rules", true, "" }, new object[] { infoRead.projectID, infoRead.RulesName, infoRead.AutoPopulateWorkingSegments, infoRead.SeedDgnFile });

			MicroStationFeatureEnvironmentSettings settings = new MicroStationFeatureEnvironmentSettings();
			settings.MSLinkFlags = _MSLinkFlags.ExtractMSLink | _MSLinkFlags.ApplyWord7;
			settings.word7 = 0x1234;
			settings = MicroStationFeatureEnvironmentSettings.FromByteArray(settings.ToByteArray());
			Assert.Equal(new object[] { (ushort)0x1234, (ushort)0x1007, true, true, false }, new object[] { settings.word7, settings.word1,
				settings.MSLinkBitIsSet(_MSLinkFlags.ApplyWord7), settings.MSLinkBitIsSet(_MSLinkFlags.ExtractMSLink | _MSLinkFlags.ApplyWord7), settings.MSLinkBitIsSet(_MSLinkFlags.ApplyByte8) });
			Directory.Delete(strFolder, true);
		}

		[Fact]
		public void D2_FindMapping_PartialMatchesGivenAttributesOnly()
		{
			CADtoGCAnnot annot = new CADtoGCAnnot();
			annot.AnnotationMappings.Add(Mapping("ROAD", "", "", null));
			annot.AnnotationMappings.Add(Mapping("", "20", "3", Color.Red.ToString()));
			annot.AnnotationMappings.Add(Mapping("", "20", "", null));
			annot.AnnotationMappings.Add(Mapping("", "", "", Color.FromArgb(0, 1, 2, 3).ToString()));
			Assert.Same(annot.AnnotationMappings[0], annot.FindMapping(Mapping("ROAD", "99", "9", Color.Blue.ToString())));
			Assert.Same(annot.AnnotationMappings[1], annot.FindMapping(Mapping("", "20", "3", Color.FromArgb(255, 0, 0).ToString())));
			// a mapping whose colour was never set (transparent) takes any colour
			Assert.Same(annot.AnnotationMappings[2], annot.FindMapping(Mapping("", "20", "4", Color.Red.ToString())));
			Assert.Same(annot.AnnotationMappings[3], annot.FindMapping(Mapping("", "21", "", Color.Blue.ToString())));
			Assert.Null(annot.FindMapping("RIVER"));
		}

		[Fact]
		public void D5_HistogramData_KeepsTheNonZeroBinsInXml()
		{
			string strFile = Path.GetTempFileName();
			uint[] bins = new uint[256];
			bins[0] = 4;
			bins[17] = 9;
			Assert.True(new SerializableHistogramData(bins).SaveToXML(strFile));
			SerializableHistogramData read = SerializableHistogramData.CreateFromXML(strFile);
			Assert.Equal(new object[] { 2, (ushort)17, 9u }, new object[] { read.data.Length, read.data[1].Intensity, read.data[1].Count });
			File.WriteAllText(strFile, "<SerializableHistogramData><data>");
			Assert.Null(SerializableHistogramData.CreateFromXML(strFile));
			File.Delete(strFile);
		}

		private static LasPtData LasPoint(double x, double y, int z, byte cls, ushort id)
		{
			LasPtData p = new LasPtData();
			p.x = x;
			p.y = y;
			p.z = z;
			p.i = (ushort)(10 * x);
			p.red = (byte)(20 * y);
			p.nir = 7;
			p.cls = cls;
			p.id = id;
			return p;
		}

		[Fact]
		public void D7_TriLib_TriangulatesLasPointsOntoTheGrid()
		{
			// z = 2x + 3y + 100 on the corners and the centre of a 10 m square; the grid's nodes are 2 m apart from (-1, -1)
			LasPtData[] points = { LasPoint(0, 0, 100, 2, 1), LasPoint(10, 0, 120, 2, 1), LasPoint(10, 10, 150, 2, 1), LasPoint(0, 10, 130, 2, 1), LasPoint(5, 5, 125, 6, 7) };
			LasData[] grid = new LasData[64];
			grid[0].z = -9999;
			GCHandle pin = GCHandle.Alloc(points, GCHandleType.Pinned);
			GCHandle pinGrid = GCHandle.Alloc(grid, GCHandleType.Pinned);
			int h = TriLibImport.CreateDT();
			Assert.Equal(-1, TriLibImport.InterpolateDT(h, -1, -1, 2, 2, 7, 7, 0, pinGrid.AddrOfPinnedObject()));
			Assert.Equal(5, TriLibImport.InitializeDT(h, pin.AddrOfPinnedObject(), 5));
			Assert.Equal(4, TriLibImport.TriangulateDT(h));
			Assert.Equal(25, TriLibImport.InterpolateDT(h, -1, -1, 2, 2, 7, 7, 0, pinGrid.AddrOfPinnedObject()));
			Assert.Equal(new object[] { -9999, 105, (byte)10, (byte)2, (ushort)1 }, new object[] { grid[0].z, grid[8].z, grid[8].i, grid[8].cls, grid[8].id });
			Assert.Equal(new object[] { 2 * 9 + 3 * 5 + 100, (byte)90, (byte)6, (ushort)7 }, new object[] { grid[3 * 7 + 5].z, grid[3 * 7 + 5].i, grid[3 * 7 + 3].cls, grid[3 * 7 + 3].id });
			Assert.Equal(0, TriLibImport.InterpolateDT(h, -1, -1, 2, 2, 7, 7, 24.9, pinGrid.AddrOfPinnedObject()));

			// red, green, blue, near infrared into the bytes after z (kept), rows 8 cells apart
			Assert.Equal(25, TriLibImport.InterpolateDTEx(h, -1, -1, 2, 2, 7, 7, 25, pinGrid.AddrOfPinnedObject(), 8, eSecondaryInterp.RGB));
			Assert.Equal(new object[] { 2 * 3 + 3 * 1 + 100, (byte)(20 * 1), (byte)0, (byte)7 }, new object[] { grid[9].z, grid[9].i, grid[9].cls, (byte)(grid[9].id >> 8) });
			Assert.Equal((byte)(20 * 3), grid[8 * 2 + 1].i);
			Assert.Equal(0, TriLibImport.FreeDT(h));
			Assert.Equal(-1, TriLibImport.FreeDT(h));
			pin.Free();
			pinGrid.Free();
		}

		[Fact]
		public void D7_TriLib_TriangulationIsDelaunayAndNeedsAnArea()
		{
			// of the two diagonals of this rhombus only the short one (x = 0, z = 10) gives empty circumcircles
			LasPtData[] points = { LasPoint(-3, 0, 0, 0, 0), LasPoint(3, 0, 0, 0, 0), LasPoint(0, 1, 10, 0, 0), LasPoint(0, -1, 10, 0, 0) };
			LasData[] grid = new LasData[1];
			GCHandle pin = GCHandle.Alloc(points, GCHandleType.Pinned);
			GCHandle pinGrid = GCHandle.Alloc(grid, GCHandleType.Pinned);
			int h = TriLibImport.CreateDT();
			TriLibImport.InitializeDT(h, pin.AddrOfPinnedObject(), 4);
			Assert.Equal(2, TriLibImport.TriangulateDT(h));
			Assert.Equal(1, TriLibImport.InterpolateDT(h, 0, 0, 1, 1, 1, 1, 0, pinGrid.AddrOfPinnedObject()));
			Assert.Equal(10, grid[0].z);
			points[2].x = 6;
			points[2].y = 0;
			TriLibImport.InitializeDT(h, pin.AddrOfPinnedObject(), 3);
			Assert.Equal(-1, TriLibImport.TriangulateDT(h));
			TriLibImport.FreeDT(h);
			pin.Free();
			pinGrid.Free();
		}

		[Fact]
		public void D7_TriLibg_InterpolatesRegisteredBuffersWithTheirNulls()
		{
			// z = x + y; the last value of each input buffer is its null value
			InputPoint[] points = new InputPoint[5];
			double[] xy = { 0, 0, 10, 0, 10, 10, 0, 10, 5, 5 };
			for (int i = 0; i < 5; i++)
			{
				points[i].x = xy[2 * i];
				points[i].y = xy[2 * i + 1];
			}
			double[] z = { 0, 10, 20, 10, 10, -9999 };
			byte[] cls = { 1, 1, 2, 2, 5, 255 };
			double[] zGrid = new double[49];
			int[] clsGrid = new int[49];
			GCHandle[] pins = { GCHandle.Alloc(points, GCHandleType.Pinned), GCHandle.Alloc(z, GCHandleType.Pinned), GCHandle.Alloc(cls, GCHandleType.Pinned), GCHandle.Alloc(zGrid, GCHandleType.Pinned), GCHandle.Alloc(clsGrid, GCHandleType.Pinned) };
			int h = TriLibgImport.CreateDT();
			TriLibgImport.InitializeDT(h, pins[0].AddrOfPinnedObject(), 5);
			Assert.Equal(4, TriLibgImport.TriangulateDT(h));
			Assert.Equal(1, TriLibgImport.RegisterZInterpolationBuffer(h, true, pins[1].AddrOfPinnedObject(), pins[3].AddrOfPinnedObject(), 5));
			Assert.Equal(2, TriLibgImport.RegisterInterpolationBuffer(h, eDataType.DTUCHAR, eDataType.DTINT32, true, pins[2].AddrOfPinnedObject(), pins[4].AddrOfPinnedObject(), 5));
			Assert.Equal(25, TriLibgImport.InterpolateBuffers(h, -1, -1, 2, 2, 7, 7, 7, 0));
			Assert.Equal(new object[] { -9999.0, 255, 8.0, 1, 10.0, 5, 12.0, 2 }, new object[] { zGrid[0], clsGrid[0], zGrid[7 + 4], clsGrid[7 + 4], zGrid[3 * 7 + 3], clsGrid[3 * 7 + 3], zGrid[5 * 7 + 2], clsGrid[5 * 7 + 2] });

			// a point without z voids its triangles in every buffer
			z[1] = -9999;
			Assert.Equal(15, TriLibgImport.InterpolateBuffers(h, -1, -1, 2, 2, 7, 7, 7, 0));
			Assert.Equal(new object[] { -9999.0, 255, 12.0, 2 }, new object[] { zGrid[7 + 4], clsGrid[7 + 4], zGrid[5 * 7 + 2], clsGrid[5 * 7 + 2] });
			Assert.Equal(0, TriLibgImport.UnregisterInterpolationBuffers(h));
			Assert.Equal(0, TriLibgImport.FreeDT(h));
			foreach (GCHandle pin in pins)
			{
				pin.Free();
			}
		}
	}
}
