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
	}
}
