// Stand-in for Infragistics.Win.UltraWinEditors.UltraOptionSet: one RadioButton per ValueListItem, stacked; CheckedIndex is the checked one.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraOptionSet : Control, ISupportInitialize
	{
		private ValueListItemsCollection m_items;
		private int m_checkedIndex = -1;
		private int m_itemSpacingVertical;

		public UltraOptionSet()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_items = new ValueListItemsCollection(null, delegate { BuildButtons(); });
		}

		public event EventHandler ValueChanged;

		public ValueListItemsCollection Items
		{
			get { return m_items; }
		}

		public Infragistics.Win.Appearance Appearance { get; set; }

		public UIElementBorderStyle BorderStyle { get; set; }

		public int ItemSpacingVertical
		{
			get { return m_itemSpacingVertical; }
			set
			{
				m_itemSpacingVertical = value;
				BuildButtons();
			}
		}

		public int CheckedIndex
		{
			get { return m_checkedIndex; }
			set
			{
				if (value == m_checkedIndex)
				{
					return;
				}
				m_checkedIndex = value;
				for (int i = 0; i < Controls.Count; i++)
				{
					((RadioButton)Controls[i]).Checked = i == value;
				}
				if (ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void BuildButtons()
		{
			Controls.Clear();
			int y = 0;
			for (int i = 0; i < m_items.Count; i++)
			{
				RadioButton rb = new RadioButton();
				rb.Text = m_items[i].ToString();
				rb.Location = new System.Drawing.Point(0, y);
				// items a text line apart, as the option set draws them (a RadioButton's preferred height has padding)
				rb.Size = new System.Drawing.Size(rb.PreferredSize.Width, Font.Height + 2);
				rb.Checked = i == m_checkedIndex;
				int index = i;
				rb.CheckedChanged += delegate
				{
					if (rb.Checked)
					{
						CheckedIndex = index;
					}
				};
				Controls.Add(rb);
				y += rb.Height + m_itemSpacingVertical;
			}
		}
	}
}
