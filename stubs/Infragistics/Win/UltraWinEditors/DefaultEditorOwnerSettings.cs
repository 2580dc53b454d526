// Stand-in for Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings: the data type an embeddable editor edits.
using System;

namespace Infragistics.Win.UltraWinEditors
{
	public class DefaultEditorOwnerSettings
	{
		public Type DataType { get; set; }
	}
}
