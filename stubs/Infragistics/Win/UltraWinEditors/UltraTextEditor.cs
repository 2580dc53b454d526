// Stand-in for Infragistics.Win.UltraWinEditors.UltraTextEditor: a TextBox whose Appearance gives colours and font.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		private Infragistics.Win.Appearance m_appearance;

		public Infragistics.Win.Appearance Appearance
		{
			get { return m_appearance; }
			set
			{
				m_appearance = value;
				if (value == null)
				{
					return;
				}
				if (!value.BackColor.IsEmpty)
				{
					BackColor = value.BackColor;
				}
				if (!value.ForeColor.IsEmpty)
				{
					ForeColor = value.ForeColor;
				}
				Font = value.FontData.ToFont(Font);
			}
		}

		public ScrollBars Scrollbars
		{
			get { return ScrollBars; }
			set { ScrollBars = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
