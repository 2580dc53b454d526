using System.Drawing;
using CALTEVO.iDEMSLib;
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
	}
}
