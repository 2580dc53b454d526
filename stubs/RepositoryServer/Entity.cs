// Repository server stand-in (stubs/RepositoryServer): IGCEntity, an entity of a layer.
using System;
using System.Collections;
using System.Xml;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// An entity: name, type, graphic, extended info (handed out by value), physical files, links, one checklist per
	/// environment class, status values (locks and flags, each held by a user's credentials) and transition state.
	/// </summary>
	public class Entity : ServerObject, IGCEntity
	{
		private RepositoryData m_data = RepositoryData.Current;
		private int m_nID;
		private EntityType m_type;
		private Layer m_layer;
		private XmlElement m_xml;
		private string m_strName = "";
		private string m_strDescription = "";
		private GCExtendedInfo m_extInfo;
		private IGCGraphic m_graphic;
		private PhysicalFilesCollection m_files = new PhysicalFilesCollection();
		private LinksCollection m_links = new LinksCollection();
		private Hashtable m_checklists = new Hashtable();
		private Hashtable m_statusHolders = new Hashtable();
		private GCTransitionState m_transitionState = GCTransitionState.NONE;
		private int m_nTransitionIDKey;

		/// <summary>
		/// An entity of the data file (e) or a new one (e null).
		/// </summary>
		public Entity(int nID, EntityType type, Layer layer, XmlElement e)
		{
			m_nID = nID;
			m_type = type;
			m_layer = layer;
			m_xml = e;
			m_extInfo = type.NewExtendedInfo();
			if (e == null)
			{
				return;
			}
			m_strName = RepositoryData.Text(e, "Name", "");
			m_strDescription = RepositoryData.Text(e, "Description", "");
			foreach (XmlElement eInfo in e.SelectNodes("Info"))
			{
				m_extInfo[RepositoryData.Text(eInfo, "Name", "")] = Convert.ChangeType(RepositoryData.Text(eInfo, "Value", ""), Type.GetType("System." + RepositoryData.Text(eInfo, "Type", "String")));
			}
			foreach (XmlElement eFile in e.SelectNodes("File"))
			{
				m_files.m_items.Add(new PhysicalFile(eFile));
			}
			foreach (XmlElement eLink in e.SelectNodes("Link"))
			{
				m_links.m_items.Add(new Link(eLink, layer.ProjectID));
			}
			ArrayList points = new ArrayList();
			foreach (string strPoint in RepositoryData.Names(e, "Graphic"))
			{
				string[] strXY = strPoint.Trim().Split(' ');
				points.Add(new GCSinglePoint(Convert.ToDouble(strXY[0]), Convert.ToDouble(strXY[1]), 0.0));
			}
			GCSinglePoint[] pts = (GCSinglePoint[])points.ToArray(typeof(GCSinglePoint));
			switch (type.BaseGraphicType)
			{
				case GCBaseGraphicType.POINT:
					m_graphic = (pts.Length > 0) ? new GCPoint(pts[0]) : null;
					break;
				case GCBaseGraphicType.LINE:
					m_graphic = new GCLine(pts);
					break;
				case GCBaseGraphicType.POLYGON:
					m_graphic = new GCPolygon(pts);
					break;
			}
		}

		public int ID
		{
			get { return m_nID; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public int ProjectID
		{
			get { return m_layer.ProjectID; }
		}

		public int LayerID
		{
			get { return m_layer.ID; }
		}

		public int EntityTypeID
		{
			get { return m_type.ID; }
		}

		public GCBaseGraphicType BaseGraphicType
		{
			get { return m_type.BaseGraphicType; }
		}

		public IGCGraphic Graphic
		{
			get { return m_graphic; }
		}

		public IGCExtendedInfo ExtendedInfo
		{
			get { return m_extInfo; }
			set { m_extInfo = (GCExtendedInfo)value; }
		}

		public IGCPhysicalFilesCollection PhysicalFiles
		{
			get { return m_files; }
			set { throw new NotImplementedException(); }
		}

		public IGCLinksCollection Links
		{
			get { return m_links; }
		}

		public IGCChecklist GetChecklistForEnvID(int nEnvID)
		{
			return GetChecklistForEnvClassID(m_data.FindEnvironment(nEnvID).ParentClass.ID);
		}

		/// <summary>
		/// The entity's checklist in an environment class, made from the checklist definition of its type the first time;
		/// steps start NOT_STARTED unless the entity's data gives their status.
		/// </summary>
		public IGCChecklist GetChecklistForEnvClassID(int nEnvClassID)
		{
			lock (m_checklists.SyncRoot)
			{
				Checklist checklist = (Checklist)m_checklists[nEnvClassID];
				if (checklist == null)
				{
					XmlElement eDefinition = m_data.FindChecklistDefinition(m_type.ID, nEnvClassID);
					if (eDefinition == null)
					{
						throw new GCRepositoryException("No checklist is defined for this entity in environment class " + nEnvClassID + ".", m_nID);
					}
					checklist = new Checklist(m_data.NextID(), this, eDefinition, m_xml);
					m_checklists[nEnvClassID] = checklist;
				}
				return checklist;
			}
		}

		/// <summary>
		/// Sets or clears status values; a write lock held by another user can be neither taken nor released.
		/// </summary>
		public void SetStatusValue(GCStatusValues gcStatusValue, bool gcValue, int nIDKey, IGCCredentials iGCCredentials)
		{
			lock (m_statusHolders.SyncRoot)
			{
				for (int nBit = 1; nBit <= (int)GCStatusValues.gcStatusEntityNameEnvClsEncoded; nBit <<= 1)
				{
					GCStatusValues flag = (GCStatusValues)nBit;
					if ((gcStatusValue & flag) == 0)
					{
						continue;
					}
					IGCCredentials holder = (IGCCredentials)m_statusHolders[flag];
					if (flag == GCStatusValues.WRITE_LOCK && holder != null && string.Compare(holder.UserName, iGCCredentials.UserName, true) != 0)
					{
						throw new GCRepositoryException("The entity is locked by " + holder.UserName + ".", m_nID);
					}
					if (gcValue)
					{
						m_statusHolders[flag] = iGCCredentials;
					}
					else
					{
						m_statusHolders.Remove(flag);
					}
				}
			}
		}

		public void SetStatusValue(GCStatusValues gcStatusValue, bool gcValue, int nIDKey, IGCCredentials iGCCredentials, string strLockReason, string[] strWaitReasons, int nTimeout)
		{
			SetStatusValue(gcStatusValue, gcValue, nIDKey, iGCCredentials);
		}

		public void GetStatusValue(GCStatusValues gcStatusValue, out bool gcValue, out int[] nIDKeyArray, out IGCCredentials[] userCredsArray, out string[] strReasons)
		{
			IGCCredentials holder = (IGCCredentials)m_statusHolders[gcStatusValue];
			gcValue = (holder != null);
			nIDKeyArray = gcValue ? new int[] { 0 } : new int[0];
			userCredsArray = gcValue ? new IGCCredentials[] { holder } : new IGCCredentials[0];
			strReasons = gcValue ? new string[] { "" } : new string[0];
		}

		public void GetTransitionState(ref GCTransitionState gcTransState, ref int nIDKey)
		{
			gcTransState = m_transitionState;
			nIDKey = m_nTransitionIDKey;
		}

		public void SetTransitionState(GCTransitionState gcTransState, int nIDKey)
		{
			m_transitionState = gcTransState;
			m_nTransitionIDKey = nIDKey;
		}

		public bool PhysicalFileMarkAsValid(GCPhysicalFileType type, int nIndex, string strFullPath, bool bMarkOthersAsInvalid)
		{
			IGCPhysicalFilesCollection files = m_files.FindByType(type);
			return (nIndex < files.Count) && files[nIndex].Locations.MarkAsValid(strFullPath, bMarkOthersAsInvalid);
		}

		/// <summary>
		/// Tells the sessions registered for events that the entity changed.
		/// </summary>
		public void FireChangeNotification(GCEntityChangeFlags changeFlags, int nSessionID, int nSessionIDToExclude)
		{
			m_data.FireEvent(new RepositoryEventArgs(GCEvent.EntityChanged, ProjectID, LayerID, m_nID, null, 0, 0, 0, (int)changeFlags), nSessionID, nSessionIDToExclude);
		}

		/// <summary>
		/// The entity's state as a map client's symbology (GCSymbology) reads it; "current" is the given user's part, "standard"
		/// the entity's as everybody sees it. Locks: write lock 0x01 held by the user, 0x02 by anybody, read lock 0x04 / 0x08,
		/// annotation lock 0x10, selected by the user 0x20. Caches: transition state (bits 0-3), cache state + 1 on the user's
		/// machine (bits 8-15) and on any machine (bits 16-23): 1 a valid cache of a valid warehouse file, 2 a valid cache of one
		/// that is not, 0 no valid cache. Colour IDs (6 bits, interleaved as GCSymbology reads them) of the checklist steps: the
		/// first not started (63 when all are complete), the last complete, in progress, suspended, pending; current among those
		/// the user may change. Steps without a colour are not painted.
		/// </summary>
		public void GetStatusValuesEncoded(GCStatusValues gcDummyStatusValue, int nEnvClassID, IGCCredentials iGCCreds, out string strName, out int nLockAndSelectedValues, out int nCachesAndTransState, out int nColorIDs1, out int nColorIDs2, out int nEntityTypeID)
		{
			strName = m_strName;
			nEntityTypeID = m_type.ID;
			nLockAndSelectedValues = Held(GCStatusValues.WRITE_LOCK, iGCCreds, 0x01, 0x02) | Held(GCStatusValues.READ_LOCK, iGCCreds, 0x04, 0x08) |
				Held(GCStatusValues.ANNOTATION_LOCK, iGCCreds, 0x10, 0x10) | Held(GCStatusValues.SELECTED, iGCCreds, 0x20, 0);
			int nCurrentCache = 0, nStandardCache = 0;
			foreach (IGCPhysicalFile file in m_files)
			{
				bool bWarehouseValid = false;
				foreach (IGCPhysicalFileLocation location in file.Locations)
				{
					bWarehouseValid |= location.Warehouse && location.Valid;
				}
				foreach (IGCPhysicalFileLocation location in file.Locations)
				{
					if (!location.Warehouse && location.Valid)
					{
						nStandardCache = Math.Max(nStandardCache, bWarehouseValid ? 1 : 2);
						if (string.Compare(location.Machine, iGCCreds.MachineName, true) == 0)
						{
							nCurrentCache = Math.Max(nCurrentCache, bWarehouseValid ? 1 : 2);
						}
					}
				}
			}
			nCachesAndTransState = (int)m_transitionState | (nCurrentCache << 8) | (nStandardCache << 16);
			int[] nCurrent = new int[5], nStandard = new int[5];
			if (m_data.FindChecklistDefinition(m_type.ID, nEnvClassID) != null)
			{
				GCChecklistStatus[] states = { GCChecklistStatus.NOT_STARTED, GCChecklistStatus.COMPLETE, GCChecklistStatus.IN_PROGRESS, GCChecklistStatus.SUSPENDED, GCChecklistStatus.PENDING };
				bool bComplete = true;
				foreach (ChecklistStep step in ((ChecklistStepsCollection)GetChecklistForEnvClassID(nEnvClassID).Steps).m_items)
				{
					int i = Array.IndexOf(states, step.Status);
					bComplete &= (i == 1);
					if (i >= 0 && (i > 0 || nStandard[0] == 0))
					{
						nStandard[i] = step.ColorID;
					}
					if (i >= 0 && (i > 0 || nCurrent[0] == 0) && iGCCreds.Validate(step.UserOrGroupNames))
					{
						nCurrent[i] = step.ColorID;
					}
				}
				if (bComplete)
				{
					nCurrent[0] = nStandard[0] = 63;
				}
			}
			nColorIDs1 = nCurrent[1] | (nStandard[1] << 6) | (nCurrent[0] << 12) | (nStandard[0] << 18) | (nCurrent[2] << 24);
			nColorIDs2 = nStandard[2] | (nCurrent[3] << 6) | (nStandard[3] << 12) | (nCurrent[4] << 18) | (nStandard[4] << 24);
		}

		/// <summary>
		/// nCurrent | nStandard when the user holds the status value, nStandard when another user does, else 0.
		/// </summary>
		private int Held(GCStatusValues flag, IGCCredentials iGCCreds, int nCurrent, int nStandard)
		{
			IGCCredentials holder = (IGCCredentials)m_statusHolders[flag];
			if (holder == null)
			{
				return 0;
			}
			return (string.Compare(holder.UserName, iGCCreds.UserName, true) == 0) ? (nCurrent | nStandard) : nStandard;
		}

		/// <summary>
		/// Changes are kept in memory as they are made: nothing more to write.
		/// </summary>
		public void Write()
		{
		}

		public int ParentID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCChecklist CreateChecklistForEnvID(int nEnvID, int nChecklistDefinitionID) { throw new NotImplementedException(); }
		public IGCChecklist CreateChecklistForEnvID(int nEnvID, int nChecklistDefinitionID, bool bReplaceExistingChecklist) { throw new NotImplementedException(); }
		public IGCChecklist CreateChecklistForEnvClassID(int nEnvClassID, int nChecklistDefinitionID) { throw new NotImplementedException(); }
		public IGCChecklist CreateChecklistForEnvClassID(int nEnvClassID, int nChecklistDefinitionID, bool bReplaceExistingChecklist) { throw new NotImplementedException(); }
		public void DeleteChecklist(int nEnvClassID) { throw new NotImplementedException(); }
		public bool Notifications { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCGraphic UniversalGraphic { get { throw new NotImplementedException(); } }
		public IGCGraphic CreateGraphic() { throw new NotImplementedException(); }
		public void SetGraphic(IGCGraphic iGCGraphic) { throw new NotImplementedException(); }
		public void SetGraphic(IGCGraphic iGCGraphic, int nCoordSysID, bool b3DTransform) { throw new NotImplementedException(); }
		public void GetStatusValueForUser(GCStatusValues gcStatusValue, IGCCredentials iGCCredentials, out bool gcValue, out int nIDKey, out string strReason) { throw new NotImplementedException(); }
		public void GetStatusValueForAnyOtherUser(GCStatusValues gcStatusValue, IGCCredentials iGCCredentials, out bool gcValue, out int nIDKey, out string strReason) { throw new NotImplementedException(); }
		public IGCChecklistStep ValidateStep(int nActiveEnvironmentClassID, int nSelectedChecklistDefinitionID, string strSelectedChecklistStepKey, out IGCChecklist wsChkList) { throw new NotImplementedException(); }
		public void ChangeStatusValue(GCStatusValues gcOriginalValue, GCStatusValues gcNewValue, int nIDKey, string strLockReason, IGCCredentials iGCCredentials) { throw new NotImplementedException(); }
		public bool Reference { get { throw new NotImplementedException(); } }
		public bool PhysicalFileMarkWarehouseAsValid(GCPhysicalFileType type, int nIndex, bool bMarkOthersAsInvalid) { throw new NotImplementedException(); }
		public string RepositoryDataPath { get { throw new NotImplementedException(); } }
		public bool Visible { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Deletable { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCBacktraceLinksCollection BacktraceLinks { get { throw new NotImplementedException(); } }
		public IGCEntity Edit(IGCCredentials iGCCredentials) { throw new NotImplementedException(); }
	}
}
