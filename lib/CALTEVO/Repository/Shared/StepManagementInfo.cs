using System;
using System.Runtime.InteropServices;
using CALTEVO.Repository;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Actions;

using GCChecklistStatus = CALTEVO.Repository.API.GCChecklistStatus;

namespace CALTEVO.Repository.Shared

{
/// <summary>
/// This is the data structure needed to contain all of the information
/// needed by a step to do batch management. This data structure
/// is returned by IGWSteps.GetBatchMgtStepInfo and is diplayed by
/// the BatchOptionsForm.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]

public struct StepManagementInfo {
    /// <summary>
    /// Sequential layout with 4-byte packing makes field order part of the marshalled layout, so
    /// keep these declarations in this order.
    /// </summary>
    public      int             LayerID;
    public      int             EntityID;
    public      int             EntityTypeID;
    public      int             ChecklistDefinitionID;
    public      int             ChecklistDefinitionAssignedStepID;
    public      int             ChecklistStepID;
    public      int             Priority;
    public      double          PlannedDuration;
    public      double          AccumulatedProcessTime;
    public      double          PercentComplete;
    public      GCChecklistStatus     Status;

    public      DateTime        PlannedStart;
    public      DateTime        PlannedEnd;
    public      DateTime        ActualStart;
    public      DateTime        ActualEnd;

    /// <summary>
    /// ByValTStr with SizeConst 32 marshals an inline 32-character buffer that includes the
    /// terminating null, so longer strings are cut to 31 characters.
    /// </summary>
    [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 32)]
    public      string      EntityName;

    /// <summary>
    /// The same 32-character limit applies here.
    /// </summary>
    [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 32)]
    public      string      PlannedUser;

    [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 32)]
    public      string      LastUser;

    [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 32)]
    public      string      LastMachine;
}
}
