/*
 * Declares entity types, each under a parent entity class with a base graphic type, extended info
 * definition and layout, supported link definitions and storage flags, plus a collection with
 * lookups and two ways to change membership.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Entity Type
	/// </summary>
	public interface IGCEntityType
	{
		int ID {get;}
		bool SystemSupplied {get; set;}
		IGCEntityClass ParentClass {get; set;}
		/// <summary>
		/// Name is read-only while SubClassName and FamiliarName are settable; FindByName looks a
		/// type up by class name and subclass name.
		/// </summary>
		string Name {get;}
		string FamiliarName {get; set;}
		string SubClassName {get; set;}
		string Description {get; set;}
		GCBaseGraphicType BaseGraphicType {get;}
		IGCExtendedInfoDefinition ExtendedInfoDefinition {get; set;}
		IGCExtendedInfoLayoutCollection ExtendedInfoLayout {get;}
		IGCAssignedLinkDefinitionsCollection SupportedLinkDefinitions {get;}
		bool AllowInteractive {get; set;}
		bool HasExtendedInfoColumnName(string strColumnName);
		bool RequiresDiskSpace {get; set;}
		bool RequiresUniqueName {get; set;}
		bool FileNamesMatchEntity {get; set;}
		IGCChecklistDefinitionsCollection FindChecklistDefinitionsByEnvironmentClassID(int nEnvClassID);
		int DefaultFontLookup {get; set;}
		void Write();
	}

	/// <summary>
	/// Specialized typed collection for IGCEntityType
	/// </summary>
	public interface IGCEntityTypesCollection : IEnumerable, IDisposable
	{
		IGCEntityType FindByID(int nEntityTypeID);
		IGCEntityType FindByName(string strEntityClassName, string strEntitySubClassName);
		IGCEntityTypesCollection FindByClassName(string strEntityClassName);
		bool Contains(int nEntityTypeID);
		IGCEntityType this[int index] {get;}
		int Count {get;}
		/// <summary>
		/// Clear, Add and Remove change which existing types the collection holds, while Create and
		/// Delete make or drop a type.
		/// </summary>
		void Clear();
		void Add(IGCEntityType iGCEntityType);
		IGCEntityType Create(IGCEntityClass iGCParentClass, GCBaseGraphicType gcBaseGraphicType, string strSubClassName);
		void Delete(IGCEntityType iGCEntityType);
		void Remove(IGCEntityType iGCEntityType);
	}
}
