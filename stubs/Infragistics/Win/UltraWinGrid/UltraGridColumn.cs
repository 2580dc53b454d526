// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn: a keyed column's width, visibility, position and activation, applied to its DataGridView column once bound.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridColumn : KeyedSubObjectBase
	{
		private DataGridViewColumn m_column;
		private ColumnHeader m_header;
		private int m_width = -1;
		private bool m_hidden;
		private Activation m_cellActivation = Activation.AllowEdit;

		public UltraGridColumn(string key) : base(key)
		{
			m_header = new ColumnHeader(this);
		}

		public ColumnHeader Header
		{
			get { return m_header; }
		}

		public int Width
		{
			get { return m_column != null ? m_column.Width : Math.Max(m_width, 0); }
			set
			{
				m_width = value;
				Apply();
			}
		}

		public bool Hidden
		{
			get { return m_hidden; }
			set
			{
				m_hidden = value;
				Apply();
			}
		}

		public Activation CellActivation
		{
			get { return m_cellActivation; }
			set
			{
				m_cellActivation = value;
				Apply();
			}
		}

		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }

		public MaskMode MaskDisplayMode { get; set; }

		public MaskMode MaskDataMode { get; set; }

		public void PerformAutoResize(PerformAutoSizeType type)
		{
			if (m_column != null && m_column.DataGridView != null && type != PerformAutoSizeType.None)
			{
				m_column.DataGridView.AutoResizeColumn(m_column.Index, type == PerformAutoSizeType.VisibleRows
					? DataGridViewAutoSizeColumnMode.DisplayedCells : DataGridViewAutoSizeColumnMode.AllCells);
			}
		}

		internal DataGridViewColumn GridColumn
		{
			get { return m_column; }
		}

		internal void Attach(DataGridViewColumn column)
		{
			m_column = column;
			Apply();
		}

		internal void Apply()
		{
			if (m_column == null)
			{
				return;
			}
			if (m_width >= 0)
			{
				m_column.Width = Math.Max(m_width, m_column.MinimumWidth);
				m_column.FillWeight = Math.Max(m_width, 1);
			}
			m_column.Visible = !m_hidden;
			m_column.ReadOnly = m_cellActivation != Activation.AllowEdit;
			m_column.DefaultCellStyle.ForeColor = m_cellActivation == Activation.Disabled ? SystemColors.GrayText : Color.Empty;
			if (m_header.VisiblePosition >= 0 && m_column.DataGridView != null && m_header.VisiblePosition < m_column.DataGridView.Columns.Count)
			{
				m_column.DisplayIndex = m_header.VisiblePosition;
			}
		}
	}
}
