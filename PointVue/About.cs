using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// About box: product name and version.
	/// </summary>
	public class About : Form
	{
		public About()
		{
			string productName = Strings.GetString("PointVue LE");
			Label lProduct = new Label();
			lProduct.Location = new Point(12, 12);
			lProduct.Size = new Size(296, 60);
			lProduct.TextAlign = ContentAlignment.MiddleCenter;
			lProduct.Text = productName + "\n" + Strings.GetString("Version ") + Application.ProductVersion;
			Button bOK = new Button();
			bOK.DialogResult = DialogResult.OK;
			bOK.Location = new Point(122, 84);
			bOK.Size = new Size(75, 23);
			bOK.Text = Strings.GetString("OK");
			Controls.Add(lProduct);
			Controls.Add(bOK);
			AcceptButton = bOK;
			CancelButton = bOK;
			ClientSize = new Size(320, 120);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Strings.GetString("About ") + productName;
		}
	}
}
