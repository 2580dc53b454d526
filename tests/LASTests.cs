using System;
using System.IO;
using CALTEVO.LASLib;
using Xunit;

namespace CALTEVO.Tests
{
	public class LASTests
	{
		[Fact]
		public void LASPointIO_WritesAndReadsPointRecordsAfterTheHeader()
		{
			string path = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(path, new byte[100]);
				LASPointFormat1[] pts = new LASPointFormat1[3];
				for (int i = 0; i < 3; i++)
				{
					pts[i].X = i + 1;
					pts[i].Classification = (byte)(i + 2);
					pts[i].GPSTime = i * 0.5;
				}
				LASPointWriter w = new LASPointWriter();
				Assert.True(w.Open(path, 100));
				Assert.Equal(3, w.Write(pts, 3));
				Assert.True(w.Close());
				Assert.Equal(100 + 3 * 28, new FileInfo(path).Length);

				LASPointReader r = new LASPointReader();
				Assert.True(r.Open(path, 100, 1));
				Assert.True(r.Seek(1, SeekOrigin.Begin));
				LASPointFormat1[] back = new LASPointFormat1[5];
				Assert.Equal(2, r.Read(back, 5));   // only two records are left after the first
				Assert.Equal(new object[] { 2, (byte)3, 0.5, 3 }, new object[] { back[0].X, back[0].Classification, back[0].GPSTime, back[1].X });
				Assert.True(r.Close());
			}
			finally
			{
				File.Delete(path);
			}
			Exception ex = Assert.ThrowsAny<Exception>(() => new LASPointReader().Open(path, 0, 0));
			Assert.Contains("Attempting to open file for read", ex.Message);
		}

		[Fact]
		public void LASHdr_EPSGCodeKeepsOnlyKnownCoordinateSystems()
		{
			LASHdr hdr = new LASHdr();
			foreach (short code in new short[] { 26917, 32617, 2264, 4326 })
			{
				hdr.EPSGCode = code;
				Assert.Equal(code, hdr.EPSGCode);
			}
			hdr.EPSGCode = 1234;
			Assert.Equal(0, hdr.EPSGCode);
		}
	}
}
