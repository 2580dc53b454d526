using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Entity Class
	/// </summary>
	public interface IGCEntityClass
	{
		int ID {get;}
		bool SystemSupplied {get; set;}
		string Name {get; set;}
		string Description {get; set;}
		void Write();
	}

	/// <summary>
	/// Specialized typed collection for IGCEntityClass
	/// </summary>
	public interface IGCEntityClassesCollection : IEnumerable, IDisposable
	{
		IGCEntityClass FindByID(int nEntityClassID);
		/// <summary>
		/// Classes are found by a single name. IGCEntityTypesCollection.FindByName takes a class
		/// name plus a subclass name.
		/// </summary>
		IGCEntityClass FindByName(string strEntityClassName);
		IGCEntityClass this[int index] {get;}
		int Count {get;}
		IGCEntityClass Create(string strName);
		void Delete(IGCEntityClass iGCEntityClass);
	}
}
