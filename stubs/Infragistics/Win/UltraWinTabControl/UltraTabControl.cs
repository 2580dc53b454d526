// Stand-in for Infragistics.Win.UltraWinTabControl.UltraTabControl: a WinForms TabControl with one page per keyed UltraTab, its SharedControls shown on whichever tab is selected.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabControl : Control, ISupportInitialize
	{
		private TabControl m_tabControl = new TabControl();
		private UltraTabsCollection m_tabs;
		private List<Control> m_sharedControls = new List<Control>();
		private UltraTab m_shownTab;
		private bool m_initializing;

		public UltraTabControl()
		{
			m_tabs = new UltraTabsCollection(this);
			m_tabControl.Dock = DockStyle.Fill;
			m_tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
			Controls.Add(m_tabControl);
		}

		public event SelectedTabChangedEventHandler SelectedTabChanged;

		public UltraTabsCollection Tabs
		{
			get { return m_tabs; }
		}

		/// <summary>Controls shown on every tab, on top of the tab's own.</summary>
		public List<Control> SharedControls
		{
			get { return m_sharedControls; }
		}

		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		public UltraTab SelectedTab
		{
			get
			{
				foreach (UltraTab tab in m_tabs)
				{
					if (tab.m_tabPage != null && tab.m_tabPage == m_tabControl.SelectedTab)
					{
						return tab;
					}
				}
				return null;
			}
			set
			{
				m_tabControl.SelectedTab = value == null ? null : value.m_tabPage;
				OnTabSelected();
			}
		}

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
			Build();
		}

		/// <summary>Gives each tab its WinForms page holding its page control, then puts the shared controls on the selected one.</summary>
		internal void Build()
		{
			if (m_initializing)
			{
				return;
			}
			foreach (UltraTab tab in m_tabs)
			{
				if (tab.m_tabPage == null)
				{
					tab.m_tabPage = new TabPage(tab.Text);
					m_tabControl.TabPages.Add(tab.m_tabPage);
				}
				if (tab.TabPage != null && tab.TabPage.Parent != tab.m_tabPage)
				{
					tab.TabPage.Dock = DockStyle.Fill;
					tab.m_tabPage.Controls.Add(tab.TabPage);
				}
			}
			if (SharedControlsPage != null)
			{
				SharedControlsPage.Visible = false;
			}
			m_shownTab = SelectedTab;
			ShowSharedControls();
		}

		/// <summary>Lays the tab control out anew: a size set while layout was suspended leaves it unsized.</summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			PerformLayout();
		}

		private void ShowSharedControls()
		{
			UltraTab tab = SelectedTab;
			if (tab == null || tab.TabPage == null)
			{
				return;
			}
			foreach (Control c in m_sharedControls)
			{
				tab.TabPage.Controls.Add(c);
				c.BringToFront();
			}
		}

		/// <summary>Moves the shared controls to a newly selected tab and raises SelectedTabChanged, once per change (Mono's TabControl reports no change made before it has a handle).</summary>
		private void OnTabSelected()
		{
			if (SelectedTab == m_shownTab)
			{
				return;
			}
			m_shownTab = SelectedTab;
			ShowSharedControls();
			if (SelectedTabChanged != null)
			{
				SelectedTabChanged(this, new SelectedTabChangedEventArgs(m_shownTab));
			}
		}

		private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnTabSelected();
		}
	}
}
