// Stand-in for Infragistics.Win.EmbeddableEditorOwnerBase: what hands an embeddable editor its settings.
namespace Infragistics.Win
{
	public abstract class EmbeddableEditorOwnerBase
	{
	}
}
