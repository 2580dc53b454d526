// Stand-in for Infragistics.Win.UltraWinToolbars.UltraToolbarsManager: shows its toolbars as a MenuStrip (menu bar) and ToolStrips in the top dock area of its form and raises ToolClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private ToolsCollection m_tools;
		private ToolbarsCollection m_toolbars;
		private OptionSetsCollection m_optionSets = new OptionSetsCollection();
		private ContainerControl m_dockWithinContainer;
		private List<UltraToolbarsDockArea> m_dockAreas = new List<UltraToolbarsDockArea>();
		private List<ToolStrip> m_strips = new List<ToolStrip>();
		private bool m_initializing;

		public UltraToolbarsManager()
		{
			m_tools = new ToolsCollection(this);
			m_toolbars = new ToolbarsCollection(this);
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		/// <summary>Raised with the root tool when a tool is clicked or a state button changes.</summary>
		public event ToolClickEventHandler ToolClick;

		/// <summary>The root tools; tools on toolbars and menus are copies sharing a root's key.</summary>
		public ToolsCollection Tools
		{
			get { return m_tools; }
		}

		public ToolbarsCollection Toolbars
		{
			get { return m_toolbars; }
		}

		public OptionSetsCollection OptionSets
		{
			get { return m_optionSets; }
		}

		/// <summary>The form the toolbars dock in; a top dock area is added to it if it has none.</summary>
		public ContainerControl DockWithinContainer
		{
			get { return m_dockWithinContainer; }
			set
			{
				m_dockWithinContainer = value;
				Rebuild();
			}
		}

		/// <summary>Images of tool appearances given by index.</summary>
		public ImageList ImageListSmall { get; set; }

		public ImageList ImageListLarge { get; set; }

		public int DesignerFlags { get; set; }

		public bool MdiMergeable { get; set; }

		public int ShowFullMenusDelay { get; set; }

		public ToolbarStyle Style { get; set; }

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
			Rebuild();
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			if (!m_dockAreas.Contains(area))
			{
				m_dockAreas.Add(area);
			}
			Rebuild();
		}

		internal void RaiseToolClick(ToolBase tool)
		{
			ToolClickEventArgs e = new ToolClickEventArgs(tool);
			tool.RaiseToolClick(this, e);
			if (ToolClick != null)
			{
				ToolClick(this, e);
			}
		}

		/// <summary>A root state button changed: unchecks the others of its option set, shows the states and raises ToolClick.</summary>
		internal void OnCheckedChanged(StateButtonTool tool)
		{
			if (tool.m_checked && m_optionSets.Find(tool.OptionSetKey) != null)
			{
				foreach (ToolBase other in m_tools)
				{
					StateButtonTool button = other as StateButtonTool;
					if (button != null && button != tool && button.OptionSetKey == tool.OptionSetKey)
					{
						button.m_checked = false;
					}
				}
			}
			Sync();
			RaiseToolClick(tool);
		}

		/// <summary>Makes the strips anew from the toolbars (after tools or toolbars were added).</summary>
		internal void Rebuild()
		{
			if (m_initializing)
			{
				return;
			}
			UltraToolbarsDockArea top = m_dockAreas.Find(a => a.DockedPosition == DockedPosition.Top);
			if (top == null && m_dockWithinContainer != null)
			{
				top = new UltraToolbarsDockArea();
				top.DockedPosition = DockedPosition.Top;
				m_dockAreas.Add(top);
				m_dockWithinContainer.Controls.Add(top);
			}
			if (top == null)
			{
				return;
			}
			foreach (ToolStrip strip in m_strips)
			{
				strip.Dispose();
			}
			m_strips.Clear();
			List<UltraToolbar> toolbars = new List<UltraToolbar>();
			foreach (UltraToolbar toolbar in m_toolbars)
			{
				toolbars.Add(toolbar);
			}
			toolbars.Sort((a, b) => a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn));
			int height = 0;
			// Docking puts the control added last at the top, so the first row goes in last.
			for (int i = toolbars.Count - 1; i >= 0; i--)
			{
				ToolStrip strip = CreateStrip(toolbars[i]);
				top.Controls.Add(strip);
				m_strips.Insert(0, strip);
				height += strip.GetPreferredSize(Size.Empty).Height;
				if (strip is MenuStrip && m_dockWithinContainer is Form)
				{
					((Form)m_dockWithinContainer).MainMenuStrip = (MenuStrip)strip;
				}
			}
			foreach (UltraToolbarsDockArea area in m_dockAreas)
			{
				if (area == top)
				{
					area.Height = height;
				}
				else if (area.Dock == DockStyle.Left || area.Dock == DockStyle.Right)
				{
					area.Width = 0;
				}
				else
				{
					area.Height = 0;
				}
			}
			Sync();
		}

		/// <summary>Shows each tool's caption, image, state, visibility and enabled state on all strips.</summary>
		internal void Sync()
		{
			foreach (ToolStrip strip in m_strips)
			{
				SyncItems(strip.Items);
			}
		}

		private ToolStrip CreateStrip(UltraToolbar toolbar)
		{
			bool menuBar = toolbar.Tools.Count > 0;
			foreach (ToolBase tool in toolbar.Tools)
			{
				menuBar &= tool.Root is PopupMenuTool;
			}
			ToolStrip strip = menuBar ? new MenuStrip() : new ToolStrip();
			strip.Dock = DockStyle.Top;
			strip.Text = toolbar.Text;
			strip.GripStyle = ToolStripGripStyle.Hidden;
			if (ImageListSmall != null)
			{
				strip.ImageScalingSize = ImageListSmall.ImageSize;
			}
			AddItems(strip.Items, toolbar.Tools, menuBar);
			return strip;
		}

		/// <summary>Adds an item for each tool (list tools: one per entry), with a separator before each first in its group.</summary>
		private void AddItems(ToolStripItemCollection items, ToolsCollection tools, bool menuStyle)
		{
			foreach (ToolBase tool in tools)
			{
				ToolBase root = tool.Root;
				if (tool.InstanceProps.IsFirstInGroup)
				{
					items.Add(new ToolStripSeparator());
				}
				if (root is ListTool)
				{
					AddListItems(items, tool, (ListTool)root, menuStyle);
				}
				else if (root is MdiWindowListTool)
				{
					AddWindowItems(items, tool, menuStyle);
				}
				else if (root is PopupMenuTool)
				{
					PopupMenuTool popup = (PopupMenuTool)root;
					ToolStripDropDownItem item = menuStyle ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
					item.Tag = tool;
					AddItems(item.DropDownItems, popup.Tools, true);
					item.DropDownOpening += delegate
					{
						item.DropDownItems.Clear();
						AddItems(item.DropDownItems, popup.Tools, true);
						SyncItems(item.DropDownItems);
					};
					items.Add(item);
				}
				else
				{
					ToolStripItem item = NewItem(menuStyle);
					item.Tag = tool;
					item.Click += Item_Click;
					items.Add(item);
				}
			}
		}

		private void AddListItems(ToolStripItemCollection items, ToolBase tool, ListTool list, bool menuStyle)
		{
			int count = list.MaxItemsToDisplay > 0 ? Math.Min(list.MaxItemsToDisplay, list.ListToolItems.Count) : list.ListToolItems.Count;
			for (int i = 0; i < count; i++)
			{
				ListToolItem entry = list.ListToolItems[i];
				ToolStripItem item = NewItem(menuStyle);
				item.Text = entry.Text;
				item.Tag = tool;
				SetChecked(item, list.DisplayCheckmark && entry == list.SelectedItem);
				item.Click += delegate
				{
					list.SelectedItem = entry;
					RaiseToolClick(list);
				};
				items.Add(item);
			}
		}

		private void AddWindowItems(ToolStripItemCollection items, ToolBase tool, bool menuStyle)
		{
			Form form = m_dockWithinContainer as Form;
			if (form == null || !form.IsMdiContainer)
			{
				return;
			}
			int number = 0;
			foreach (Form child in form.MdiChildren)
			{
				if (!child.Visible)
				{
					continue;
				}
				ToolStripItem item = NewItem(menuStyle);
				item.Text = "&" + (++number) + " " + child.Text;
				item.Tag = tool;
				SetChecked(item, child == form.ActiveMdiChild);
				Form window = child;
				item.Click += delegate
				{
					window.Activate();
				};
				items.Add(item);
			}
		}

		private static ToolStripItem NewItem(bool menuStyle)
		{
			return menuStyle ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
		}

		private static void SetChecked(ToolStripItem item, bool check)
		{
			if (item is ToolStripMenuItem)
			{
				((ToolStripMenuItem)item).Checked = check;
			}
			else if (item is ToolStripButton)
			{
				((ToolStripButton)item).Checked = check;
			}
		}

		/// <summary>Updates the items and shows a separator only between visible items.</summary>
		private void SyncItems(ToolStripItemCollection items)
		{
			bool anyVisible = false;
			ToolStripItem separator = null;
			foreach (ToolStripItem item in items)
			{
				if (item is ToolStripSeparator)
				{
					if (separator != null)
					{
						separator.Available = false;
					}
					separator = item;
					continue;
				}
				bool visible = true;
				if (item.Tag is ToolBase)
				{
					visible = SyncItem(item, (ToolBase)item.Tag);
				}
				if (visible)
				{
					if (separator != null)
					{
						separator.Available = anyVisible;
						separator = null;
					}
					anyVisible = true;
				}
				if (item is ToolStripDropDownItem)
				{
					SyncItems(((ToolStripDropDownItem)item).DropDownItems);
				}
			}
			if (separator != null)
			{
				separator.Available = false;
			}
		}

		/// <summary>Shows the root tool's state on the item of a tool copy; returns whether it is visible.</summary>
		private bool SyncItem(ToolStripItem item, ToolBase tool)
		{
			ToolBase root = tool.Root;
			SharedProps shared = root.SharedProps;
			item.Available = shared.Visible;
			item.Enabled = shared.Enabled;
			if (root is ListTool || root is MdiWindowListTool)
			{
				return shared.Visible;
			}
			string caption = tool.InstanceProps.Caption;
			if (string.IsNullOrEmpty(caption))
			{
				caption = string.IsNullOrEmpty(shared.Caption) ? root.Key : shared.Caption;
			}
			item.Text = caption;
			item.ToolTipText = shared.ToolTipText;
			bool onToolbar = !item.IsOnDropDown;
			Infragistics.Win.Appearance appearance = shared.AppearancesSmall.Appearance;
			if (onToolbar && shared.AppearancesSmall.AppearanceOnToolbar != null)
			{
				appearance = shared.AppearancesSmall.AppearanceOnToolbar;
			}
			Image image = appearance == null ? null : appearance.GetImage(ImageListSmall);
			item.Image = image;
			if (onToolbar && !(item.Owner is MenuStrip))
			{
				item.DisplayStyle = image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
			}
			if (root is StateButtonTool)
			{
				SetChecked(item, ((StateButtonTool)root).Checked);
			}
			return shared.Visible;
		}

		private void Item_Click(object sender, EventArgs e)
		{
			ToolBase root = ((ToolBase)((ToolStripItem)sender).Tag).Root;
			if (root is StateButtonTool)
			{
				((StateButtonTool)root).ClickByUser();
			}
			else
			{
				RaiseToolClick(root);
			}
		}
	}
}
