/*
 * Declares repository entities and their collections. An entity carries name, project, layer,
 * parent and type, and owns checklists per environment or environment class, a graphic, physical
 * files, extended info and links, plus status values set and read per user credentials. Changes go
 * through the object returned by Edit and are saved with Write. The entities collection finds
 * entities by ID, type, class, parent or graphic and applies status values in bulk.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Entity
	/// </summary>
	public interface IGCEntity
	{
		int ID {get;}
		string Name {get; set;}
		string Description {get; set;}
		int ProjectID {get;}
		int LayerID {get;}
		int ParentID {get; set;}
		IGCChecklist GetChecklistForEnvID(int nEnvID);
		IGCChecklist GetChecklistForEnvClassID(int nEnvClassID);
		IGCChecklist CreateChecklistForEnvID(int nEnvID, int nChecklistDefinitionID);
		/// <summary>
		/// The overloads without bReplaceExistingChecklist leave that choice to the implementation;
		/// pass it explicitly to control replacement.
		/// </summary>
		IGCChecklist CreateChecklistForEnvID(int nEnvID, int nChecklistDefinitionID, bool bReplaceExistingChecklist);
		IGCChecklist CreateChecklistForEnvClassID(int nEnvClassID, int nChecklistDefinitionID);
		IGCChecklist CreateChecklistForEnvClassID(int nEnvClassID, int nChecklistDefinitionID, bool bReplaceExistingChecklist);
		/// <summary>
		/// Deletion takes only an environment class ID; there is no delete by environment ID.
		/// </summary>
		void DeleteChecklist(int nEnvClassID);
		int EntityTypeID {get;}
		GCBaseGraphicType BaseGraphicType {get;}
		bool Notifications {get; set;}
		void FireChangeNotification(GCEntityChangeFlags changeFlags, int nSessionID, int nSessionIDToExclude);
		IGCGraphic Graphic {get;}
		IGCGraphic UniversalGraphic {get;}
		IGCGraphic CreateGraphic();
		void SetGraphic(IGCGraphic iGCGraphic);
		void SetGraphic(IGCGraphic iGCGraphic, int nCoordSysID, bool b3DTransform);
		/// <summary>
		/// Returns a flag plus arrays of ID keys, credentials and reasons, while the ForUser and
		/// ForAnyOtherUser variants return one ID key and one reason for a given credential.
		/// </summary>
		void GetStatusValue(GCStatusValues gcStatusValue, out bool gcValue, out int[] nIDKeyArray, out IGCCredentials[] userCredsArray, out string[] strReasons);
		void GetStatusValueForUser(GCStatusValues gcStatusValue, IGCCredentials iGCCredentials, out bool gcValue, out int nIDKey, out string strReason);
		void GetStatusValueForAnyOtherUser(GCStatusValues gcStatusValue, IGCCredentials iGCCredentials, out bool gcValue, out int nIDKey, out string strReason);
		IGCChecklistStep ValidateStep(int nActiveEnvironmentClassID, int nSelectedChecklistDefinitionID, string strSelectedChecklistStepKey, out IGCChecklist wsChkList);
		/// <summary>
		/// Returns several status values in int out parameters for one environment class and
		/// credential in a single call.
		/// </summary>
		void GetStatusValuesEncoded(GCStatusValues gcDummyStatusValue, int nEnvClassID, IGCCredentials iGCCreds, out string strName, out int nLockAndSelectedValues, out int nCachesAndTransState, out int nColorIDs1, out int nColorIDs2, out int nEntityTypeID);
		void SetStatusValue(GCStatusValues gcStatusValue, bool gcValue, int nIDKey, IGCCredentials iGCCredentials);
		/// <summary>
		/// The longer overload also takes a lock reason, wait reasons and a timeout; the
		/// collection's SetStatusValue takes a timeout for many entities at once.
		/// </summary>
		void SetStatusValue(GCStatusValues gcStatusValue, bool gcValue, int nIDKey, IGCCredentials iGCCredentials, string strLockReason, string[] strWaitReasons, int nTimeout);
		void ChangeStatusValue(GCStatusValues gcOriginalValue, GCStatusValues gcNewValue, int nIDKey, string strLockReason, IGCCredentials iGCCredentials);
		/// <summary>
		/// Transition state and its ID key are ref parameters, so callers pass initialized values
		/// that may be replaced.
		/// </summary>
		void GetTransitionState(ref GCTransitionState gcTransState, ref int nIDKey);
		void SetTransitionState(GCTransitionState gcTransState, int nIDKey);
		bool Reference {get;}
		bool PhysicalFileMarkAsValid(GCPhysicalFileType type, int nIndex, string strFullPath, bool bMarkOthersAsInvalid);
		bool PhysicalFileMarkWarehouseAsValid(GCPhysicalFileType type, int nIndex, bool bMarkOthersAsInvalid);
		IGCPhysicalFilesCollection PhysicalFiles {get; set;}
		string RepositoryDataPath {get;}
		bool Visible {get; set;}
		bool Deletable {get; set;}
		IGCExtendedInfo ExtendedInfo {get; set;}
		IGCLinksCollection Links {get;}
		IGCBacktraceLinksCollection BacktraceLinks {get;}
		IGCEntity Edit(IGCCredentials iGCCredentials);
		void Write();
	}

	/// <summary>
	/// Specialized typed collection for IGCEntity
	/// </summary>
	public interface IGCEntitiesCollection : IEnumerable, IDisposable
	{
		IGCEntity FindByID(int nEntityID);
		IGCEntity PrivateFindByID(GCStatusValues gcDummyStatusValue, int nEntityID, IGCQueue iActiveQueue, IGCQueue iSelectionQueue, IGCQueue iWSQueue, out int nInQueues);
		IGCEntitiesCollection FindByType(int nEntityTypeID);
		IGCEntitiesCollection FindByClassID(int nEntityClassID);
		IGCEntitiesCollection FindByParentID(int nParentID);
		IGCEntitiesCollection FindByGraphic(IGCGraphic iGCGraphic, int nCoordSysID);
		/// <summary>
		/// Takes an overedge value in addition to the graphic and coordinate system ID that
		/// FindByGraphic uses.
		/// </summary>
		IGCEntitiesCollection FindByGraphicMBR(IGCGraphic iGCGraphic, int nCoordSysID, double dOveredge);
		int Count {get;}
		int GraphicCount {get;}
		IGCEntity this[int index] {get;}
		void DeleteAll();
		string[] GetBestFileForEntities(string strMachineName, GCPhysicalFileType type);
		string[] GetBestFileForEntities(string strMachineName, int[] nEntityIDs, GCPhysicalFileType type);
		void SetStatusValue(GCStatusValues gcStatusValue, bool gcValue, int nIDKey, IGCCredentials iGCCredentials, int nTimeout);
	}

	/// <summary>
	/// Specialized typed collection of entity IDs
	/// </summary>
	public interface IGCEntityIDsCollection : IEnumerable
	{
		int Count {get;}
		int this[int index] {get;}
	}
}
