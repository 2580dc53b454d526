using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Borderless window with the product name and version, shown while PointVue starts.
	/// </summary>
	public class SplashScreen : Form
	{
		private static SplashScreen splash = null;

		private SplashScreen(string productName)
		{
			Label lTitle = new Label();
			lTitle.Dock = DockStyle.Fill;
			lTitle.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);
			lTitle.TextAlign = ContentAlignment.MiddleCenter;
			lTitle.Text = productName + "\n" + Application.ProductVersion;
			Controls.Add(lTitle);
			BackColor = Color.White;
			ClientSize = new Size(360, 140);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Shows the splash screen with the owner's title as product name.
		/// </summary>
		public static void ShowSplashScreen(Form owner)
		{
			CloseForm();
			splash = new SplashScreen(owner.Text);
			splash.Show(owner);
			splash.Refresh();
		}

		public static void CloseForm()
		{
			if (null != splash)
			{
				splash.Close();
				splash = null;
			}
		}
	}
}
