using System.Runtime.InteropServices;
using CALTEVO.Repository;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Actions;

using GCChecklistStatus = CALTEVO.Repository.API.GCChecklistStatus;

namespace CALTEVO.Repository.Shared

{
/// <summary>
/// This is the data structure needed to contain all of the information
/// needed by a step to do since entity management. This data structure
/// is returned by IGWSteps.GetEntityMgtStepInfo and is diplayed by
/// the StepListForm.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct EntityManagementStepInfo {
	/// <summary>
	/// Fields are laid out in declaration order with 4-byte packing, so reordering or inserting a
	/// field changes the marshalled layout.
	/// </summary>
	public	bool						bStepValid;
	public	GCChecklistStatus			gcStepStatus;
}
}
