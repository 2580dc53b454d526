using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CALTEVO.iDEMSLib;
using CALTEVO.iDEMSLib.SAS;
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
	}
}
