// Stand-in for Infragistics.Win.EmbeddableEditorBase: an editor a grid cell uses in place of its text box.
namespace Infragistics.Win
{
	public abstract class EmbeddableEditorBase
	{
		protected EmbeddableEditorBase(EmbeddableEditorOwnerBase owner)
		{
			Owner = owner;
		}

		public EmbeddableEditorOwnerBase Owner { get; private set; }
	}
}
