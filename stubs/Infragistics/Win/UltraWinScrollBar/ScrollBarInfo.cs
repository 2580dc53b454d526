// Stand-in for Infragistics.Win.UltraWinScrollBar.ScrollBarInfo: the range and value of an UltraScrollBar, read and written through to it.
namespace Infragistics.Win.UltraWinScrollBar
{
	public class ScrollBarInfo
	{
		private UltraScrollBar m_owner;

		internal ScrollBarInfo(UltraScrollBar owner)
		{
			m_owner = owner;
		}

		public bool Enabled
		{
			get { return m_owner.Enabled; }
			set { m_owner.Enabled = value; }
		}

		public int Maximum
		{
			get { return m_owner.Maximum; }
			set { m_owner.Maximum = value; }
		}

		public int Value
		{
			get { return m_owner.Value; }
			set { m_owner.Value = value; }
		}

		public ScrollBarLook ScrollBarLook { get; set; }
	}
}
