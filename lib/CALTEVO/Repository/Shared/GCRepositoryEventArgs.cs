/*
 * Carries one repository change notification. It holds an event kind, project, layer, entity,
 * environment, environment-class, queue and instance IDs, flags, and an optional list of entity
 * IDs. The class derives from MarshalByRefObject and is also marked Serializable. Equals compares
 * every scalar field, and compares the ID list only for relation-change events. GetHashCode uses
 * the entity ID alone, which Equals always requires to match.
 */
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
    /// <summary>
    /// A plain pair of an entity ID and a feature ID, held in public fields.
    /// </summary>
    [Serializable]
    public class GCSharedMOEntityPair 
    {
        public int	EntityID;
        public int	FeatureID;
    }

	[Serializable]
	public class RepositoryEventArgs : MarshalByRefObject, IGCRepositoryEventArgs
	{
		int [] m_EntityIDs;
		int		m_nEntityID;
		int		m_nProjectID;
		int		m_nLayerID;
		int		m_nInstanceID;
		int		m_nInstanceIDToExclude;
		GCEvent	m_gcEvent;
		int		m_nFlags;
		int		m_nEnvironmentID;
		int		m_nEnvironmentClassID;
		int		m_nQueueID;

		#region Constructors
		/// <summary>
		/// Copy constructor. The entity ID array is copied element by element, so later changes to
		/// the source array do not show here. A null list stays null.
		/// </summary>
		public RepositoryEventArgs(RepositoryEventArgs gcArgs)
		{
			m_nFlags = gcArgs.m_nFlags;
			m_nEntityID = gcArgs.m_nEntityID;
			m_nLayerID = gcArgs.m_nLayerID;
			m_nProjectID = gcArgs.m_nProjectID;
			m_gcEvent = gcArgs.m_gcEvent;
            m_nInstanceID = gcArgs.m_nInstanceID;
			m_nInstanceIDToExclude = gcArgs.m_nInstanceIDToExclude;
			m_nEnvironmentID = gcArgs.m_nEnvironmentID;
			m_nEnvironmentClassID = gcArgs.m_nEnvironmentClassID;
			m_nQueueID = gcArgs.m_nQueueID;

			m_EntityIDs = null;
			if (gcArgs.m_EntityIDs != null)
			{
				m_EntityIDs = new int[gcArgs.m_EntityIDs.Length];
				int i = 0;
				foreach(int nID in gcArgs.m_EntityIDs)
					m_EntityIDs[i++] = nID;
			}
		}

		public RepositoryEventArgs()
		{
			m_nFlags = 0;
			m_nEntityID = 0;
			m_nLayerID = 0;
			m_nProjectID = 0;
			m_gcEvent = GCEvent.gceUndefined;
			m_nInstanceID = 0;
			m_nInstanceIDToExclude = 0;
			m_EntityIDs = null;
			m_nEnvironmentID = 0;
			m_nEnvironmentClassID = 0;
			m_nQueueID = 0;
		}

		/// <summary>
		/// Both instance IDs start at 0 and must be set through the properties. The EntityIDs array
		/// is stored as passed, so it is shared with the caller.
		/// </summary>
		public RepositoryEventArgs(GCEvent gcEvent, int nProjID, int nLayerID, int nEntityID, 
			int [] EntityIDs, int nEnvironmentID, int nEnvironmentClassID, int nQueueID, int nFlags)
		{
			m_nFlags = nFlags;
			m_nEntityID = nEntityID;
			m_nLayerID = nLayerID;
			m_nProjectID = nProjID;
			m_nInstanceID = 0;
			m_nInstanceIDToExclude = 0;
			m_gcEvent = gcEvent;
			m_EntityIDs = EntityIDs;

			m_nEnvironmentID = nEnvironmentID;
			m_nEnvironmentClassID = nEnvironmentClassID;
			m_nQueueID = nQueueID;
		}
		#endregion Constructors

		#region Properties

		public GCEvent Event
		{
			get {return m_gcEvent;}
			set {m_gcEvent = value;}
		}

		public int LayerID
		{
			get {return m_nLayerID;}
			set {m_nLayerID = value;}
		}

		public int EntityID
		{
			get {return m_nEntityID;}
			set {m_nEntityID = value;}
		}

		/// <summary>
		/// Both the getter and the setter hand over the array itself, not a copy.
		/// </summary>
		public int [] EntityIDs
		{
			get {return m_EntityIDs;}
			set {m_EntityIDs = value;}
		}

		public int ProjectID
		{
			get {return m_nProjectID;}
			set {m_nProjectID = value;}
		}

		public int InstanceID
		{
			get { return m_nInstanceID; }
			set { m_nInstanceID = value; }
		}

		public int Flags
		{
			get { return m_nFlags; }
			set { m_nFlags = value; }
		}

		public int EnvironmentID
		{
			get {return m_nEnvironmentID;}
			set {m_nEnvironmentID = value;}
		}

		public int EnvironmentClassID
		{
			get {return m_nEnvironmentClassID;}
			set {m_nEnvironmentClassID = value;}
		}

		public int QueueID
		{
			get {return m_nQueueID;}
			set {m_nQueueID = value;}
		}

		public int InstanceIDToExclude
		{
			get {return m_nInstanceIDToExclude;}
			set {m_nInstanceIDToExclude = value;}
		}

		#endregion Properties

		#region Miscellaneous
		/// <summary>
		/// Shows only the event, project, layer and entity IDs. A default instance prints
		/// "gceUndefined 0 0 0".
		/// </summary>
		public override string ToString()
		{
			return m_gcEvent.ToString() + " " + m_nProjectID.ToString() + " " + m_nLayerID.ToString() + " " + m_nEntityID.ToString();
		}

		/// <summary>
		/// Casts obj directly: an argument of another type throws InvalidCastException, and a null
		/// argument throws NullReferenceException when its fields are read.
		/// </summary>
		public override bool Equals(object obj)
		{
			RepositoryEventArgs a = (RepositoryEventArgs) obj;

			if (m_gcEvent == a.m_gcEvent &&
				m_nProjectID == a.m_nProjectID &&
				m_nLayerID == a.m_nLayerID &&
				m_nEntityID == a.m_nEntityID &&
				m_nInstanceID == a.m_nInstanceID &&
				m_nInstanceIDToExclude == a.m_nInstanceIDToExclude &&
				m_nFlags == a.m_nFlags &&
				m_nEnvironmentID == a.m_nEnvironmentID &&
				m_nEnvironmentClassID == a.m_nEnvironmentClassID &&
				m_nQueueID == a.m_nQueueID)
			{
				// For any other event the ID lists are not compared, so two args that differ only
				// in EntityIDs are equal. For this event, both lists are read with no null check
				// and compared in order.
				if (m_gcEvent == GCEvent.gceEntitiesRelationsChanged)
				{
					if (m_EntityIDs.Length != a.m_EntityIDs.Length)
						return false;
					for(int i = 0; i<m_EntityIDs.Length; i++)
					{
						if (m_EntityIDs[i] != a.m_EntityIDs[i])
							return false;
					}
				}
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Uses only the entity ID. Since Equals requires matching entity IDs, equal args always
		/// share a hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return m_nEntityID;
		}
		#endregion Miscellaneous
	}
}
