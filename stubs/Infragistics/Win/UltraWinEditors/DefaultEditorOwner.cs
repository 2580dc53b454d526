// Stand-in for Infragistics.Win.UltraWinEditors.DefaultEditorOwner: hands its settings to an embeddable editor.
namespace Infragistics.Win.UltraWinEditors
{
	public class DefaultEditorOwner : EmbeddableEditorOwnerBase
	{
		public DefaultEditorOwner(DefaultEditorOwnerSettings settings)
		{
			Settings = settings;
		}

		public DefaultEditorOwnerSettings Settings { get; private set; }
	}
}
