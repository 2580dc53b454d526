using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API backtrace links
	/// </summary>
	public interface IGCBacktraceLink
	{
		/// <summary>
		///Unique repository ID for backtrace link
		/// </summary>
		int ID{get;}
		/// <summary>
		///ID of parent entities
		/// </summary>
		int OwnerEntityID{get;}
		/// <summary>
		///Get pointer to owner entity
		/// </summary>
		IGCEntity OwnerEntity{get;}
		/// <summary>
		///Collection of backtrace links
		/// </summary>
		IGCLinkParentEntities ParentEntities{get;}
		/// <summary>
		/// This is the definition of the link type. It's typically used by the application to discover the link type and direct information relevant to
		/// relating entities (inserting cross reference information in the CAD file, text messages indicating relationship to the user, etc.)
		/// </summary>
		IGCLinkDefinition LinkDefinition {get;}
	}

	/// <summary>
	/// Specialized typed collection for IGCBacktraceLink
	/// </summary>
	public interface IGCBacktraceLinksCollection : IEnumerable
	{
		/// <summary>
		///Total count of items in this collection
		/// </summary>
		int Count
		{
			// Count and the object-typed indexer allow a loop over every backtrace link.
			// FindBacktraceByLinkDefinitionID returns a single link for one definition ID.
			get;
		}
		/// <summary>
		/// Default property to access collection by index
		/// </summary>
		object this[int index]
		{
			// Items come back typed as object, unlike FindBacktraceByLinkDefinitionID, which
			// returns IGCBacktraceLink. Callers must cast each item before using link members.
			get;
		}
		/// <summary>
		///If a backtrace has been defined for an entity that contains the requested link definition ID
		/// a backtracelink object is returned.
		/// </summary>
		/// <param name="nLinkDefinitionID">
		///ID of link definition from a link definition object (IGCLinkDefinition.ID)
		/// </param>
		IGCBacktraceLink FindBacktraceByLinkDefinitionID(int nLinkDefinitionID);
	}
}
