using System;
using System.IO;
using CALTEVO.LASLib;

namespace CALTEVO.Examples
{
	/// <summary>
	/// The LAS library's example: writes a LAS file of 100 ground points (NAD83 / UTM zone 17N) through WriterManager
	/// unless the file is there, then reads it back and prints its header, its VLRs and its first five points.
	/// </summary>
	public static class LasExample
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: mono LasExample.exe <file.las>");
				return 1;
			}
			if (!File.Exists(args[0]))
			{
				WriterManager wm = new WriterManager(26917, Guid.NewGuid());   // LAS 1.1, point format 0, scale 0.01 / 0.001
				wm.Add(1, args[0]);
				LASPointFormat0 pt = new LASPointFormat0();
				for (int i = 0; i < 100; i++)
				{
					pt.X = 50000000 + 100 * (i % 10);   // 500000 m E, 1 m apart
					pt.Y = 387300000 + 100 * (i / 10);   // 3873000 m N
					pt.Z = 250000 + 10 * i;              // 250 m up
					pt.I = (ushort)i;
					pt.RetDirEdgeInfo = 0x09;            // return 1 of 1
					pt.Classification = 2;               // ground
					wm.GetWriter(1).AddToBuffer(pt);
				}
				wm.CloseAll();
				Console.WriteLine("wrote " + args[0]);
			}

			LAS las = new LAS();
			las.OpenRead(args[0]);
			LASHdr hdr = las.Header;
			Console.WriteLine("LAS {0}.{1} from {2} ({3}), point format {4}, {5} points, EPSG {6}", hdr.byVersionMajor, hdr.byVersionMinor,
				hdr.strSystemID, hdr.strAuthoringSw, hdr.byPointDataFormatID, hdr.uiNumPointRecords, hdr.EPSGCode);
			Console.WriteLine("X {0} .. {1}, Y {2} .. {3}, Z {4} .. {5}", hdr.dMinX, hdr.dMaxX, hdr.dMinY, hdr.dMaxY, hdr.dMinZ, hdr.dMaxZ);
			foreach (LASVLRHdr vlr in las.HeaderVLRs)
				Console.WriteLine("VLR {0}/{1}: {2}", vlr.strUserID, vlr.usRecordID, vlr.strDescription);

			AbstractLasPointReader reader = new AbstractLasPointReader(las, 5);
			AbstractLidarPointTSXYZCIRU p = new AbstractLidarPointTSXYZCIRU();
			int n = reader.ReadPoints();
			for (int i = 0; i < n; i++)
			{
				reader.GetPoint(i, ref p);
				Console.WriteLine("{0:F2} {1:F2} {2:F3}  intensity {3}, class {4}, return {5}", p.X, p.Y, p.Z, p.I, p.Classification, p.ReturnNumber);
			}
			las.Close();
			return 0;
		}
	}
}
