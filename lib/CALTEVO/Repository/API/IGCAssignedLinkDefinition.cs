using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API assigned link definition
	/// </summary>
	public interface IGCAssignedLinkDefinition
	{

		/// <summary>
		///Supplied by the repository administrator
		/// </summary>
		bool SystemSupplied {get; set;}
		/// <summary>
		///Allow user interactive invocation
		/// </summary>
		bool AllowInteractive {get; set;}
		/// <summary>
		///Link definition containing the rest of the information about a link
		/// </summary>
		IGCLinkDefinition LinkDefinition {get;}
	
	}

	/// <summary>
	/// Specialized typed collection for IGCAssignedLinkDefinition
	/// </summary>
	public interface IGCAssignedLinkDefinitionsCollection : IEnumerable
	{
		/// <summary>
		///Total count of items in this collection
		/// </summary>
		int Count {get;}
		/// <summary>
		///Indexed item accessor, 0 based
		/// </summary>
		IGCAssignedLinkDefinition this[int index]{get;}
		/// <summary>
		///This method returns the assigned link definitions object that points to a 
		/// link definitions object having an id nLinkDefinitionID
		/// </summary>
		/// <param name="nLinkDefinitionID">
		///This nLinkDefinitionID may be returned from IGCLinkDefinition COM interface
		///ID property
		/// </param>
		IGCAssignedLinkDefinition FindByLinkDefinitionID(int nLinkDefinitionID);
		/// <summary>
		///Clears the entire collection
		/// </summary>
		void Clear();
		/// <summary>
		///Adds a new IGCLinkDefinition to the assigned link definition collection.
		/// </summary>
		/// <param name="iGCLinkDefinition">
		///The iGCLinkDefinition to add to the collection.
		/// </param>
		IGCAssignedLinkDefinition Add(IGCLinkDefinition iGCLinkDefinition);
		/// <summary>
		///Removes an assigned link collection from the collection
		/// </summary>
		/// <param name="iGCAssignedLinkDefinition">The assigned link definition object to remove.</param>
		void Remove(IGCAssignedLinkDefinition iGCAssignedLinkDefinition);
	}
}
