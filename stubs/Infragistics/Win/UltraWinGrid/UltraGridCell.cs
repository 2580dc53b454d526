// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell: one cell of a row, its value read and written in the bound DataRow.
using System;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridCell
	{
		private EmbeddableEditorBase m_editor;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			Row = row;
			Column = column;
		}

		public UltraGridRow Row { get; private set; }

		public UltraGridColumn Column { get; private set; }

		/// <summary>The editor used in place of text editing (a ColorPickerEditor shows and picks a colour).</summary>
		public EmbeddableEditorBase Editor
		{
			get { return m_editor; }
			set
			{
				m_editor = value;
				Row.Invalidate();
			}
		}

		public object Value
		{
			get
			{
				object value = Row.DataRow[Column.Key];
				return value is DBNull ? null : value;
			}
			set
			{
				Row.DataRow[Column.Key] = value ?? DBNull.Value;
				Row.Invalidate();
			}
		}

		public string Text
		{
			get { return Convert.ToString(Value); }
		}
	}
}
