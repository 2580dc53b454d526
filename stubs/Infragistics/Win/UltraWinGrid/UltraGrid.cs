// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid: a DataGridView bound to a DataTable or UltraDataSource; raises InitializeLayout, InitializeRow, BeforeCellUpdate and the select events; ColorPickerEditor cells show a swatch and pick with a colour dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGrid : Control, ISupportInitialize
	{
		private GridView m_grid;
		private UltraGridLayout m_layout;
		private object m_dataSource;
		private Dictionary<DataRow, UltraGridRow> m_rows = new Dictionary<DataRow, UltraGridRow>();
		private bool m_layoutPending;
		private bool m_initializing;
		private bool m_applyingLayout;
		private UltraGridCell m_refusedCell;
		private object m_refusedValue;

		public UltraGrid()
		{
			m_layout = new UltraGridLayout(this);
			m_grid = new GridView(this);
			m_grid.Dock = DockStyle.Fill;
			m_grid.AllowUserToAddRows = false;
			m_grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			m_grid.EnableHeadersVisualStyles = false;
			m_grid.DataBindingComplete += Grid_DataBindingComplete;
			m_grid.SelectionChanged += Grid_SelectionChanged;
			m_grid.CellPainting += Grid_CellPainting;
			m_grid.CellClick += Grid_CellClick;
			m_grid.CellDoubleClick += Grid_CellDoubleClick;
			m_grid.CellBeginEdit += Grid_CellBeginEdit;
			m_grid.CellValidating += Grid_CellValidating;
			m_grid.CellEndEdit += Grid_CellEndEdit;
			m_grid.DataError += Grid_DataError;
			m_grid.RowsRemoved += Grid_RowsRemoved;
			Controls.Add(m_grid);
		}

		public event InitializeLayoutEventHandler InitializeLayout;

		public event InitializeRowEventHandler InitializeRow;

		public event BeforeCellUpdateEventHandler BeforeCellUpdate;

		public event AfterSelectChangeEventHandler AfterSelectChange;

		/// <summary>Raised on a left mouse press in the grid, before it changes the selection; Cancel keeps the selection.</summary>
		public event BeforeSelectChangeEventHandler BeforeSelectChange;

		public UltraGridLayout DisplayLayout
		{
			get { return m_layout; }
		}

		/// <summary>OnCellChange... modes commit each edited cell to its DataRow at once; the others when the row is left.</summary>
		public UpdateMode UpdateMode { get; set; }

		/// <summary>A DataTable or UltraDataSource; setting it raises InitializeLayout, then InitializeRow for each row.</summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				m_dataSource = value;
				m_rows.Clear();
				m_layoutPending = true;
				m_grid.DataSource = value;
				if (m_layoutPending && m_grid.Columns.Count > 0)
				{
					InitGridLayout();
				}
			}
		}

		/// <summary>The selected rows in display order.</summary>
		public Selected Selected
		{
			get
			{
				List<UltraGridRow> rows = RowsOf(m_grid.SelectedRows);
				rows.Sort((a, b) => a.Index.CompareTo(b.Index));
				return new Selected(new RowsCollection(rows));
			}
		}

		/// <summary>All rows in display order.</summary>
		public RowsCollection Rows
		{
			get { return new RowsCollection(RowsOf(m_grid.Rows)); }
		}

		public UltraGridRow ActiveRow
		{
			get { return m_grid.CurrentRow == null ? null : RowOf(m_grid.CurrentRow); }
			set
			{
				DataGridViewRow row = value == null ? null : GridRowOf(value);
				if (row == null)
				{
					SetCurrentCell(null);
					return;
				}
				foreach (DataGridViewCell cell in row.Cells)
				{
					if (cell.Visible)
					{
						SetCurrentCell(cell);
						break;
					}
				}
			}
		}

		public UltraGridCell ActiveCell
		{
			get
			{
				DataGridViewCell cell = m_grid.CurrentCell;
				return cell == null ? null : CellOf(cell.RowIndex, cell.ColumnIndex, true);
			}
			set
			{
				if (value == null)
				{
					SetCurrentCell(null);
					return;
				}
				DataGridViewRow row = GridRowOf(value.Row);
				if (row != null && value.Column.GridColumn != null)
				{
					SetCurrentCell(row.Cells[value.Column.GridColumn.Index]);
				}
			}
		}

		/// <summary>Commits the cell being edited and its row to the data source.</summary>
		public void UpdateData()
		{
			m_grid.EndEdit();
			if (m_grid.CurrentRow != null)
			{
				EndRowEdit(m_grid.CurrentRow.Index);
			}
		}

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
			ApplyLayout();
		}

		/// <summary>The element at a point of the grid: a scroll bar's, a cell's inside its row's, a row selector's (the row's), else the grid's own.</summary>
		internal UIElement ElementFromPoint(UIElement gridElement, Point point)
		{
			if (m_grid.IsOverScrollBar(point))
			{
				return new UltraWinScrollBar.ScrollBarUIElement(gridElement);
			}
			DataGridView.HitTestInfo hit = m_grid.HitTest(point.X, point.Y);
			if (hit.RowIndex < 0 || (hit.Type != DataGridViewHitTestType.Cell && hit.Type != DataGridViewHitTestType.RowHeader))
			{
				return gridElement;
			}
			UltraGridRow row = RowOf(m_grid.Rows[hit.RowIndex]);
			if (row == null)
			{
				return gridElement;
			}
			UIElement rowElement = new UIElement(gridElement, row);
			return hit.Type == DataGridViewHitTestType.Cell ? new UIElement(rowElement, CellOf(hit.RowIndex, hit.ColumnIndex, true)) : rowElement;
		}

		internal void RaiseMouseEvent(MouseEventArgs e, bool down)
		{
			if (down)
			{
				OnMouseDown(e);
			}
			else
			{
				OnMouseUp(e);
			}
		}

		internal void RaiseBeforeSelectChange(BeforeSelectChangeEventArgs e)
		{
			if (BeforeSelectChange != null)
			{
				BeforeSelectChange(this, e);
			}
		}

		/// <summary>Binds the band's columns to the grid's columns and applies the layout's settings.</summary>
		internal void ApplyLayout()
		{
			if (m_initializing || m_applyingLayout || m_grid.Columns.Count == 0)
			{
				return;
			}
			m_applyingLayout = true;
			try
			{
				UltraGridBand band = m_layout.Bands[0];
				UltraGridOverride layoutOverride = m_layout.Override;
				bool sortable = layoutOverride.HeaderClickAction == HeaderClickAction.SortSingle || layoutOverride.HeaderClickAction == HeaderClickAction.SortMulti;
				foreach (DataGridViewColumn c in m_grid.Columns)
				{
					band.Columns.GetOrAdd(c.DataPropertyName).Attach(c);
					c.SortMode = sortable && typeof(IComparable).IsAssignableFrom(c.ValueType) ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
				}
				m_grid.AutoSizeColumnsMode = m_layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				DefaultableBoolean rowSelectors = band.Override.RowSelectors != DefaultableBoolean.Default ? band.Override.RowSelectors : layoutOverride.RowSelectors;
				m_grid.RowHeadersVisible = rowSelectors != DefaultableBoolean.False;
				if (layoutOverride.RowSelectorWidth > 0)
				{
					m_grid.RowHeadersWidth = Math.Max(layoutOverride.RowSelectorWidth, 4);
				}
				m_grid.AllowUserToAddRows = layoutOverride.AllowAddNew == AllowAddNew.Yes;
				m_grid.AllowUserToDeleteRows = layoutOverride.AllowDelete != DefaultableBoolean.False;
				m_grid.ReadOnly = layoutOverride.AllowUpdate == DefaultableBoolean.False;
				m_grid.AllowUserToOrderColumns = layoutOverride.AllowColMoving != AllowColMoving.NotAllowed;
				m_grid.MultiSelect = layoutOverride.SelectTypeRow != SelectType.Single && layoutOverride.SelectTypeRow != SelectType.None;
				m_grid.SelectionMode = layoutOverride.CellClickAction == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
				band.ApplySort();
			}
			finally
			{
				m_applyingLayout = false;
			}
		}

		internal void ApplySort(string sortExpression)
		{
			IListSource source = m_dataSource as IListSource;
			DataView view = source == null ? m_dataSource as DataView : source.GetList() as DataView;
			if (view != null && sortExpression.Length > 0 && view.Sort != sortExpression)
			{
				view.Sort = sortExpression;
			}
		}

		/// <summary>The DataGridView row showing <paramref name="row"/>, or null.</summary>
		internal DataGridViewRow GridRowOf(UltraGridRow row)
		{
			if (row.m_index >= 0 && row.m_index < m_grid.Rows.Count && DataRowOf(m_grid.Rows[row.m_index]) == row.DataRow)
			{
				return m_grid.Rows[row.m_index];
			}
			foreach (DataGridViewRow r in m_grid.Rows)
			{
				if (DataRowOf(r) == row.DataRow)
				{
					row.m_index = r.Index;
					return r;
				}
			}
			return null;
		}

		/// <summary>Moves the current cell, keeping the selected rows (as the active row leaves the selection alone; Mono's DataGridView selects only the new current row, or none).</summary>
		private void SetCurrentCell(DataGridViewCell cell)
		{
			List<DataGridViewRow> selected = new List<DataGridViewRow>();
			foreach (DataGridViewRow r in m_grid.SelectedRows)
			{
				selected.Add(r);
			}
			m_grid.CurrentCell = cell;
			m_grid.ClearSelection();
			foreach (DataGridViewRow r in selected)
			{
				r.Selected = true;
			}
		}

		private static DataRow DataRowOf(DataGridViewRow r)
		{
			DataRowView view = r.DataBoundItem as DataRowView;
			return view == null ? null : view.Row;
		}

		/// <summary>The rows standing for DataGridView rows bound to data rows, in the order given.</summary>
		private List<UltraGridRow> RowsOf(IEnumerable gridRows)
		{
			List<UltraGridRow> rows = new List<UltraGridRow>();
			foreach (DataGridViewRow r in gridRows)
			{
				UltraGridRow row = RowOf(r);
				if (row != null)
				{
					rows.Add(row);
				}
			}
			return rows;
		}

		/// <summary>The row standing for a DataGridView row; made (raising InitializeRow) the first time.</summary>
		private UltraGridRow RowOf(DataGridViewRow r)
		{
			DataRow dataRow = DataRowOf(r);
			if (dataRow == null)
			{
				return null;
			}
			UltraGridRow row;
			if (!m_rows.TryGetValue(dataRow, out row))
			{
				row = new UltraGridRow(this, dataRow, m_layout.Bands[0]);
				m_rows[dataRow] = row;
				row.m_index = r.Index;
				if (InitializeRow != null)
				{
					InitializeRow(this, new InitializeRowEventArgs(row));
				}
			}
			row.m_index = r.Index;
			return row;
		}

		private UltraGridCell CellOf(int rowIndex, int columnIndex, bool make)
		{
			if (rowIndex < 0 || columnIndex < 0)
			{
				return null;
			}
			UltraGridRow row = RowOf(m_grid.Rows[rowIndex]);
			string key = m_grid.Columns[columnIndex].DataPropertyName;
			return row == null ? null : make ? row.Cells[key] : row.Cells.Existing(key);
		}

		private bool IsColorCell(UltraGridCell cell)
		{
			return cell != null && cell.Editor is ColorPickerEditor;
		}

		private void InitGridLayout()
		{
			m_layoutPending = false;
			ApplyLayout();
			if (InitializeLayout != null)
			{
				InitializeLayout(this, new InitializeLayoutEventArgs(m_layout));
			}
			foreach (DataGridViewRow r in m_grid.Rows)
			{
				RowOf(r);
			}
		}

		/// <summary>Raises BeforeCellUpdate; true unless a handler cancels.</summary>
		private bool RaiseBeforeCellUpdate(UltraGridCell cell, object newValue)
		{
			BeforeCellUpdateEventArgs args = new BeforeCellUpdateEventArgs(cell, newValue);
			if (BeforeCellUpdate != null)
			{
				BeforeCellUpdate(this, args);
			}
			return !args.Cancel;
		}

		private void EndRowEdit(int rowIndex)
		{
			DataRowView view = m_grid.Rows[rowIndex].DataBoundItem as DataRowView;
			if (view != null && view.IsEdit)
			{
				view.EndEdit();
			}
		}

		private void PickColor(int rowIndex, int columnIndex)
		{
			UltraGridCell cell = CellOf(rowIndex, columnIndex, false);
			if (!IsColorCell(cell) || m_grid.ReadOnly || cell.Column.CellActivation != Activation.AllowEdit)
			{
				return;
			}
			Color? picked = UltraWinEditors.UltraColorPicker.PickColor(FindForm(), cell.Value is Color ? (Color)cell.Value : Color.Empty);
			if (picked.HasValue && RaiseBeforeCellUpdate(cell, picked.Value))
			{
				cell.Value = picked.Value;
				if (UpdateMode == UpdateMode.OnCellChange || UpdateMode == UpdateMode.OnCellChangeOrLostFocus)
				{
					EndRowEdit(rowIndex);
				}
			}
		}

		private void Grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			if (m_layoutPending)
			{
				InitGridLayout();
			}
			else
			{
				ApplyLayout();
			}
		}

		private void Grid_SelectionChanged(object sender, EventArgs e)
		{
			if (AfterSelectChange != null)
			{
				AfterSelectChange(this, new AfterSelectChangeEventArgs());
			}
		}

		private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= m_grid.Rows.Count)
			{
				return;
			}
			if (e.ColumnIndex < 0)
			{
				UltraGridRow row = RowOf(m_grid.Rows[e.RowIndex]);
				Infragistics.Win.Appearance selector = row == null ? null : row.SelectorAppearance;
				if (selector != null && !selector.BackColor.IsEmpty)
				{
					e.CellStyle.BackColor = selector.BackColor;
					e.CellStyle.SelectionBackColor = selector.BackColor;
				}
				return;
			}
			UltraGridCell cell = CellOf(e.RowIndex, e.ColumnIndex, false);
			if (IsColorCell(cell) && e.Value is Color)
			{
				e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground | DataGridViewPaintParts.Border);
				bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
				UltraWinEditors.UltraColorPicker.PaintColor(e.Graphics, e.CellBounds, (Color)e.Value, e.CellStyle.Font,
					selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, cell.Column.ButtonDisplayStyle == ButtonDisplayStyle.Always);
				e.Handled = true;
			}
		}

		private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			PickColor(e.RowIndex, e.ColumnIndex);
		}

		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !IsColorCell(CellOf(e.RowIndex, e.ColumnIndex, false)))
			{
				m_grid.BeginEdit(true);
			}
		}

		private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			e.Cancel = IsColorCell(CellOf(e.RowIndex, e.ColumnIndex, false));
		}

		/// <summary>Turns the typed text into the column's type and lets BeforeCellUpdate refuse it; a refused or unreadable value puts the old text back.</summary>
		private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (!m_grid.IsCurrentCellInEditMode || m_grid.EditingControl == null)
			{
				return;
			}
			UltraGridCell cell = CellOf(e.RowIndex, e.ColumnIndex, true);
			object oldValue = cell.Value;
			Type type = m_grid.Columns[e.ColumnIndex].ValueType;
			string text = Convert.ToString(e.FormattedValue);
			object newValue;
			try
			{
				newValue = text.Length == 0 ? null : type == null || type == typeof(object) ? text : Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
			{
				newValue = oldValue;
			}
			if (object.Equals(newValue, oldValue) || !RaiseBeforeCellUpdate(cell, newValue))
			{
				m_grid.EditingControl.Text = Convert.ToString(oldValue, CultureInfo.CurrentCulture);
				m_refusedCell = cell;
				m_refusedValue = oldValue;
			}
		}

		private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (m_refusedCell != null)
			{
				// Mono commits the text it validated even when the editing control was reset.
				if (!object.Equals(m_refusedCell.Value, m_refusedValue))
				{
					m_refusedCell.Value = m_refusedValue;
				}
				m_refusedCell = null;
			}
			if (UpdateMode == UpdateMode.OnCellChange || UpdateMode == UpdateMode.OnCellChangeOrLostFocus)
			{
				EndRowEdit(e.RowIndex);
			}
		}

		/// <summary>Rows removed from the data leave no row selected (Mono's DataGridView selects the next one without telling).</summary>
		private void Grid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			m_grid.ClearSelection();
		}

		private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
		}
	}
}
