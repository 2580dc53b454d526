using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// A status bar panel that draws a progress bar (the panel's Style must be OwnerDraw).
	/// </summary>
	public class StatusBarProgressPanel : StatusBarPanel
	{
		private bool showText = true;
		private ProgressDisplayStyle animationStyle = ProgressDisplayStyle.LeftToRight;
		private TimeSpan animationTick = TimeSpan.FromMilliseconds(500);
		private long startPoint = 0;
		private long endPoint = 100;
		private long progressPosition = 0;
		private long stepSize = 10;
		private Font textFont = new Font("Arial", 8F);
		private StatusBar drawingBar;
		private Timer animationTimer = new Timer();

		/// <summary>
		/// Show the percentage done in the bar.
		/// </summary>
		public bool ShowText
		{
			get { return showText; }
			set { showText = value; Changed(); }
		}

		/// <summary>
		/// LeftToRight fills the panel as the position advances; Infinite shows a block that moves on every
		/// AnimationTick, for work of unknown length.
		/// </summary>
		public ProgressDisplayStyle AnimationStyle
		{
			get { return animationStyle; }
			set { animationStyle = value; Changed(); }
		}

		public TimeSpan AnimationTick
		{
			get { return animationTick; }
			set { animationTick = value; Changed(); }
		}

		public long StartPoint
		{
			get { return startPoint; }
			set { startPoint = value; Changed(); }
		}

		public long EndPoint
		{
			get { return endPoint; }
			set { endPoint = value; Changed(); }
		}

		public long ProgressPosition
		{
			get { return progressPosition; }
			set { progressPosition = Math.Min(Math.Max(value, startPoint), endPoint); Changed(); }
		}

		public long StepSize
		{
			get { return stepSize; }
			set { stepSize = value; Changed(); }
		}

		public Font TextFont
		{
			get { return textFont; }
			set { textFont = value; Changed(); }
		}

		/// <summary>
		/// Advances the position by StepSize, up to EndPoint.
		/// </summary>
		public void Step()
		{
			ProgressPosition = progressPosition + stepSize;
		}

		/// <summary>
		/// Puts the position back to StartPoint.
		/// </summary>
		public void Reset()
		{
			ProgressPosition = startPoint;
		}

		// Draws from the status bar's DrawItem event once the panel is on a status bar, and redraws (Infinite on every AnimationTick).
		private void Changed()
		{
			if (null == drawingBar && null != Parent)
			{
				drawingBar = Parent;
				drawingBar.DrawItem += new StatusBarDrawItemEventHandler(StatusBar_DrawItem);
				animationTimer.Tick += new EventHandler(AnimationTimer_Tick);
			}
			if (null != drawingBar)
			{
				drawingBar.Invalidate();
			}
			animationTimer.Interval = Math.Max(1, (int)animationTick.TotalMilliseconds);
			animationTimer.Enabled = null != drawingBar && ProgressDisplayStyle.Infinite == animationStyle;
		}

		// Redraws the moving block of Infinite.
		private void AnimationTimer_Tick(object sender, EventArgs e)
		{
			drawingBar.Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				animationTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void StatusBar_DrawItem(object sender, StatusBarDrawItemEventArgs e)
		{
			if (e.Panel != this)
			{
				return;
			}
			Rectangle r = e.Bounds;
			e.Graphics.FillRectangle(SystemBrushes.Control, r);
			long range = endPoint - startPoint;
			if (ProgressDisplayStyle.Infinite == animationStyle)
			{
				const int BLOCKS = 5;
				long tick = DateTime.Now.Ticks / Math.Max(1, animationTick.Ticks);
				int w = r.Width / BLOCKS;
				e.Graphics.FillRectangle(SystemBrushes.Highlight, r.X + (int)(tick % BLOCKS) * w, r.Y, w, r.Height);
			}
			else if (range > 0)
			{
				long done = progressPosition - startPoint;
				e.Graphics.FillRectangle(SystemBrushes.Highlight, r.X, r.Y, (int)(r.Width * done / range), r.Height);
				if (showText)
				{
					StringFormat sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					e.Graphics.DrawString((100 * done / range).ToString() + "%", textFont, SystemBrushes.ControlText, r, sf);
				}
			}
		}
	}
}
