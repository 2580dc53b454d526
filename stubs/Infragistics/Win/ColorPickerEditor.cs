// Stand-in for Infragistics.Win.ColorPickerEditor: set as a grid cell's Editor, the cell shows its Color as a swatch and edits it with a colour dialog.
namespace Infragistics.Win
{
	public class ColorPickerEditor : EmbeddableEditorBase
	{
		public ColorPickerEditor(EmbeddableEditorOwnerBase owner) : base(owner)
		{
		}
	}
}
