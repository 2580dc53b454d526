// Stand-in for Infragistics.Win.UltraWinTabControl.UltraTab: a keyed tab showing its TabPage control.
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTab : KeyedSubObjectBase
	{
		private string m_text;

		/// <summary>The WinForms tab page that shows this tab once its control is built.</summary>
		internal TabPage m_tabPage;

		public UltraTab() : base(null)
		{
		}

		public UltraTab(string key) : base(key)
		{
		}

		public string Text
		{
			get { return m_text; }
			set
			{
				m_text = value;
				if (m_tabPage != null)
				{
					m_tabPage.Text = value;
				}
			}
		}

		public UltraTabPageControl TabPage { get; set; }
	}
}
