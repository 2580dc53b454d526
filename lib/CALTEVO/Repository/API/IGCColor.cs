using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Color
	/// </summary>
	public interface IGCColor
	{
		int ID {get;}
		int Color {get; set;}
	}

	/// <summary>
	/// Repository Framework API Color Scheme
	/// </summary>
	public interface IGCColorScheme
	{
		IGCSymbologyDefinition GetSystemSymbology(GCSystemSymbology sysSymbol);
		IGCSymbologyDefinition GetSystemFillSymbology(GCSystemFillSymbology sysSymbol);
		IGCSymbologyDefinition GetEntityTypeSymbology(int nEntityTypeID, int nEnvClassID);
		IGCSymbologyDefinition SetEntityTypeSymbology(int nEntityTypeID, int nEnvClassID, IGCSymbologyDefinition gcNewSymbology);
		/// <summary>
		/// bForModify states whether the returned colors are meant to be changed.
		/// </summary>
		IGCColorsCollection GetChecklistStepColorDefinitions(bool bForModify);
		int ChecklistCompleteColor {get;}
	}

	/// <summary>
	/// Specialized typed collection for IGCColor
	/// </summary>
	public interface IGCColorsCollection : IEnumerable
	{
		IGCColor this[int index] {get;}
		int Count {get;}
		/// <summary>
		/// This looks up by IGCColor.ID. The ColorID properties on steps and step definitions are
		/// described as IDs of display colors.
		/// </summary>
		IGCColor FindByID(int nColorID);
	}
}
