using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Dialog that changes the colour and/or the priority of the selected rows of a colour map grid.
	/// </summary>
	public class EditRows : Form
	{
		public enum eChangeColorMethod { Solid, Saturation };
		public enum eChangePriorityMethod { Fixed, EqualsValue };

		public bool bChangeColor = false;
		public eChangeColorMethod ChangeColorMethod = eChangeColorMethod.Solid;
		public Color NewColor = Color.White;
		public double NewSaturation = 0.6;
		public bool bChangePriority = false;
		public eChangePriorityMethod ChangePriorityMethod = eChangePriorityMethod.Fixed;
		public int NewPriority = 1;

		private CheckBox cbChangeColor = new CheckBox();
		private RadioButton rbSolid = new RadioButton();
		private Button bColor = new Button();
		private RadioButton rbSaturation = new RadioButton();
		private NumericUpDown nudSaturation = new NumericUpDown();
		private CheckBox cbChangePriority = new CheckBox();
		private RadioButton rbFixed = new RadioButton();
		private NumericUpDown nudPriority = new NumericUpDown();
		private RadioButton rbEqualsValue = new RadioButton();

		/// <param name="valueLabel">text of the choice "priority = the row's value"</param>
		/// <param name="maxPriority">highest priority that may be set</param>
		public EditRows(string valueLabel, int maxPriority)
		{
			GroupBox gbColor = new GroupBox();
			gbColor.SetBounds(8, 8, 304, 80);
			cbChangeColor.SetBounds(16, 6, 120, 20);
			cbChangeColor.Text = Strings.GetString("Change color");
			rbSolid.SetBounds(12, 26, 110, 20);
			rbSolid.Text = Strings.GetString("Solid color");
			rbSolid.Checked = true;
			bColor.SetBounds(130, 24, 80, 23);
			bColor.BackColor = NewColor;
			bColor.Click += new EventHandler(bColor_Click);
			rbSaturation.SetBounds(12, 52, 110, 20);
			rbSaturation.Text = Strings.GetString("Saturation");
			nudSaturation.SetBounds(130, 52, 80, 20);
			nudSaturation.DecimalPlaces = 2;
			nudSaturation.Increment = 0.05M;
			nudSaturation.Maximum = 1;
			nudSaturation.Value = (decimal)NewSaturation;
			gbColor.Controls.AddRange(new Control[] { rbSolid, bColor, rbSaturation, nudSaturation });

			GroupBox gbPriority = new GroupBox();
			gbPriority.SetBounds(8, 96, 304, 80);
			cbChangePriority.SetBounds(16, 94, 120, 20);
			cbChangePriority.Text = Strings.GetString("Change priority");
			rbFixed.SetBounds(12, 26, 110, 20);
			rbFixed.Text = Strings.GetString("Priority");
			rbFixed.Checked = true;
			nudPriority.SetBounds(130, 26, 100, 20);
			nudPriority.Maximum = maxPriority;
			nudPriority.Value = NewPriority;
			rbEqualsValue.SetBounds(12, 52, 280, 20);
			rbEqualsValue.Text = valueLabel;
			gbPriority.Controls.AddRange(new Control[] { rbFixed, nudPriority, rbEqualsValue });

			Button bOK = new Button();
			bOK.SetBounds(156, 188, 75, 23);
			bOK.Text = Strings.GetString("OK");
			bOK.Click += new EventHandler(bOK_Click);
			Button bCancel = new Button();
			bCancel.SetBounds(237, 188, 75, 23);
			bCancel.Text = Strings.GetString("Cancel");
			bCancel.DialogResult = DialogResult.Cancel;

			Controls.AddRange(new Control[] { cbChangeColor, cbChangePriority, gbColor, gbPriority, bOK, bCancel });
			AcceptButton = bOK;
			CancelButton = bCancel;
			ClientSize = new Size(320, 220);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Strings.GetString("Edit Rows");
		}

		private void bColor_Click(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			cd.Color = bColor.BackColor;
			if (DialogResult.OK == cd.ShowDialog(this))
			{
				bColor.BackColor = cd.Color;
				rbSolid.Checked = true;
			}
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			bChangeColor = cbChangeColor.Checked;
			ChangeColorMethod = rbSolid.Checked ? eChangeColorMethod.Solid : eChangeColorMethod.Saturation;
			NewColor = bColor.BackColor;
			NewSaturation = (double)nudSaturation.Value;
			bChangePriority = cbChangePriority.Checked;
			ChangePriorityMethod = rbFixed.Checked ? eChangePriorityMethod.Fixed : eChangePriorityMethod.EqualsValue;
			NewPriority = (int)nudPriority.Value;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
