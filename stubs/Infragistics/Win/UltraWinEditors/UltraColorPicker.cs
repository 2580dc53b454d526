// Stand-in for Infragistics.Win.UltraWinEditors.UltraColorPicker: shows its Color as a swatch with its name; a click opens a ColorDialog.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraColorPicker : Control, ISupportInitialize
	{
		private Color m_color;

		public UltraColorPicker()
		{
			SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Size = new Size(100, 21);
			BackColor = SystemColors.Window;
		}

		public Color Color
		{
			get { return m_color; }
			set
			{
				if (m_color == value)
				{
					return;
				}
				m_color = value;
				Invalidate();
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>The text a colour swatch is labelled with: its name, or its R, G, B.</summary>
		internal static string ColorText(Color c)
		{
			if (c.IsEmpty)
			{
				return "";
			}
			return c.IsNamedColor ? c.Name : c.R + ", " + c.G + ", " + c.B;
		}

		/// <summary>Draws a swatch of <paramref name="c"/>, its text and a "..." button into <paramref name="bounds"/>.</summary>
		internal static void PaintColor(Graphics g, Rectangle bounds, Color c, Font font, Color foreColor, bool button)
		{
			Rectangle swatch = new Rectangle(bounds.X + 3, bounds.Y + 3, 20, Math.Max(bounds.Height - 7, 4));
			using (Brush b = new SolidBrush(c.IsEmpty ? Color.White : c))
			{
				g.FillRectangle(b, swatch);
			}
			g.DrawRectangle(Pens.Black, swatch);
			int buttonWidth = button ? 18 : 0;
			Rectangle text = new Rectangle(swatch.Right + 4, bounds.Y, Math.Max(bounds.Right - swatch.Right - 4 - buttonWidth, 0), bounds.Height);
			TextRenderer.DrawText(g, ColorText(c), font, text, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			if (button)
			{
				ButtonRenderer.DrawButton(g, new Rectangle(bounds.Right - buttonWidth - 1, bounds.Y + 1, buttonWidth, bounds.Height - 2), "...", font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
			}
		}

		/// <summary>Lets the user pick a colour, starting from <paramref name="c"/>; null if cancelled.</summary>
		internal static Color? PickColor(IWin32Window owner, Color c)
		{
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = c;
				dlg.FullOpen = true;
				if (dlg.ShowDialog(owner) == DialogResult.OK)
				{
					return dlg.Color;
				}
			}
			return null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
			Rectangle inner = ClientRectangle;
			inner.Inflate(-2, -2);
			PaintColor(e.Graphics, inner, m_color, Font, Enabled ? ForeColor : SystemColors.GrayText, true);
			if (Focused)
			{
				ControlPaint.DrawFocusRectangle(e.Graphics, inner);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Pick();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space || e.KeyCode == Keys.F4)
			{
				Pick();
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		private void Pick()
		{
			Color? picked = PickColor(this, m_color);
			if (picked.HasValue)
			{
				Color = picked.Value;
			}
		}
	}
}
