// Stand-in for Infragistics.Win.UltraWinEditors.UltraComboEditor: a ComboBox of ValueListItems; setting Text selects the item shown with that text; ValueChanged only on a real change.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private ValueListItemsCollection m_items;
		private DropDownStyle m_dropDownStyle = DropDownStyle.DropDown;
		private ValueListItem m_lastItem;
		private bool m_initializing;

		public UltraComboEditor()
		{
			m_items = new ValueListItemsCollection(base.Items, null);
		}

		/// <summary>Raised when another item gets selected, but not while initializing.</summary>
		public event EventHandler ValueChanged;

		public new ValueListItemsCollection Items
		{
			get { return m_items; }
		}

		public new DropDownStyle DropDownStyle
		{
			get { return m_dropDownStyle; }
			set
			{
				m_dropDownStyle = value;
				base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}

		public new ValueListItem SelectedItem
		{
			get { return base.SelectedItem as ValueListItem; }
			set { SelectedIndex = value == null ? -1 : m_items.IndexOf(value); }
		}

		public bool Nullable { get; set; }

		public override string Text
		{
			get { return base.Text; }
			set
			{
				// m_items is null while the base constructor runs.
				for (int i = 0; m_items != null && i < m_items.Count; i++)
				{
					if (string.Equals(m_items[i].DisplayText, value, StringComparison.CurrentCultureIgnoreCase))
					{
						SelectedIndex = i;
						return;
					}
				}
				base.Text = value;
			}
		}

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
			m_lastItem = SelectedItem;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			ValueListItem item = SelectedItem;
			if (item == m_lastItem || m_initializing)
			{
				return;
			}
			m_lastItem = item;
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}
	}
}
