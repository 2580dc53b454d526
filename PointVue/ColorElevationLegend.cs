/*
 * Shows an elevation color legend in its own window around an ElevationColorControl.
 * SyncWithViewSettings copies the color settings and histogram from a ViewSettingsData into the
 * control, then calls SyncControls. An INACTIVE label marks when the current coloring is not
 * depth-based. Any attempt to close the window is cancelled and reported to the owning PointVue,
 * and a check box toggles TopMost.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALTEVO.iDEMSControls;
using CALTEVO.PointVue;

namespace CALTEVO.PointVue
{
	public class ColorElevationLegend : Form
	{
		public ElevationColorControl elevationColorControl1;
		/// <summary>
		/// Owner that is told SetColorElevationEnabledState(false) when the user tries to close the
		/// window.
		/// </summary>
		private PointVue   pvParent;
		private Infragistics.Win.Misc.UltraLabel ulblInactive;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceKeepOnTop;
		private Container components = null;

		public ColorElevationLegend(PointVue pvParent)
		{
			InitializeComponent();
			this.pvParent = pvParent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColorElevationLegend));
			this.elevationColorControl1 = new CALTEVO.iDEMSControls.ElevationColorControl();
			this.ulblInactive = new Infragistics.Win.Misc.UltraLabel();
			this.uceKeepOnTop = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.SuspendLayout();
			// 
			// elevationColorControl1
			// 
			this.elevationColorControl1.AutoClip = false;
			this.elevationColorControl1.BackColor = System.Drawing.SystemColors.Control;
			this.elevationColorControl1.ColorBarWidth = 32;
			this.elevationColorControl1.ColorSaturation = 0.6;
			this.elevationColorControl1.GradationMethod = CALTEVO.iDEMSLib.eGradationMethod.LINEAR;
			this.elevationColorControl1.HighLowZsValid = false;
			this.elevationColorControl1.HighPercentClip = 0.5;
			this.elevationColorControl1.HighZ = 0;
			this.elevationColorControl1.Histogram = null;
			this.elevationColorControl1.HueDegreesPerInterval = 30;
			this.elevationColorControl1.Location = new System.Drawing.Point(-8, -24);
			this.elevationColorControl1.LowPercentClip = 0.5;
			this.elevationColorControl1.LowZ = 0;
			this.elevationColorControl1.MaxIntervalDegreesPerPixel = 5;
			this.elevationColorControl1.MaxScrollableColorBarHeight = 10000;
			this.elevationColorControl1.Name = "elevationColorControl1";
			this.elevationColorControl1.Size = new System.Drawing.Size(120, 316);
			this.elevationColorControl1.TabIndex = 0;
			this.elevationColorControl1.TickSpacingHint = 32;
			this.elevationColorControl1.Units = "";
			this.elevationColorControl1.UseColorTransitionInterval = false;
			this.elevationColorControl1.ZInterval = 10;
			// 
			// ulblInactive
			// 
			this.ulblInactive.BackColor = System.Drawing.Color.Transparent;
			this.ulblInactive.Font = new System.Drawing.Font("Stencil", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ulblInactive.Location = new System.Drawing.Point(16, 128);
			this.ulblInactive.Name = "ulblInactive";
			this.ulblInactive.Size = new System.Drawing.Size(112, 23);
			this.ulblInactive.TabIndex = 1;
			this.ulblInactive.Text = "INACTIVE";
			this.ulblInactive.Visible = false;
			// 
			// uceKeepOnTop
			// 
			this.uceKeepOnTop.Location = new System.Drawing.Point(0, 296);
			this.uceKeepOnTop.Name = "uceKeepOnTop";
			this.uceKeepOnTop.TabIndex = 2;
			this.uceKeepOnTop.Text = "Keep on top";
			this.uceKeepOnTop.CheckedChanged += new System.EventHandler(this.uceKeepOnTop_CheckedChanged);
			// 
			// ColorElevationLegend
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(168, 317);
			this.Controls.Add(this.uceKeepOnTop);
			this.Controls.Add(this.ulblInactive);
			this.Controls.Add(this.elevationColorControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ColorElevationLegend";
			this.Text = "Elevation Colors";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ColorElevationLegend_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		public void UpdateInactiveLabel(bool bActive)
		{
			ulblInactive.Visible = !bActive;
		}

		public void SyncWithViewSettings(ViewSettingsData vsd, Utilities.Histogram histo)
		{
			if (vsd != null)
			{
				// The label is hidden only for Depth or DepthAndIntensity coloring; any other mode
				// shows INACTIVE.
				this.UpdateInactiveLabel
					(vsd.colorBy == eColorBy.Depth ||
					vsd.colorBy == eColorBy.DepthAndIntensity);
				elevationColorControl1.Histogram = histo;
				elevationColorControl1.AutoClip = vsd.bElevAutoClip;
				elevationColorControl1.HighZ = vsd.highZ;
				elevationColorControl1.LowZ = vsd.lowZ;
				elevationColorControl1.HighPercentClip = vsd.upperElevPercentClip;
				elevationColorControl1.LowPercentClip = vsd.lowerElevPercentClip;
				elevationColorControl1.HueDegreesPerInterval = vsd.hueDegressPerInterval;
				elevationColorControl1.ZInterval = vsd.zColorInterval;
				elevationColorControl1.UseColorTransitionInterval = vsd.bUseColorElevationIntervals;
				elevationColorControl1.GradationMethod = vsd.elevColorGradationMethod;
				elevationColorControl1.ColorSaturation = vsd.saturation ;
				// Called last so the control refreshes from all the values assigned above.
				elevationColorControl1.SyncControls();
			}
			else
				UpdateInactiveLabel(false);
		}

		private void ColorElevationLegend_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			pvParent.SetColorElevationEnabledState(false);
			// Cancelling stops this form instance from being closed; the parent's enabled state is
			// updated instead.
			e.Cancel = true;
		}

		private void uceKeepOnTop_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TopMost = uceKeepOnTop.Checked;
		}
	}
}
