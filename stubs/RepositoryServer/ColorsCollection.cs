// Repository server stand-in (stubs/RepositoryServer): IGCColorsCollection, the checklist step colours.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The checklist step colours of the colour scheme, in the order of the data file.
	/// </summary>
	public class ColorsCollection : ServerObject, IGCColorsCollection
	{
		public ArrayList m_items = new ArrayList();

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}

		public IGCColor this[int index] { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public IGCColor FindByID(int nColorID) { throw new NotImplementedException(); }
	}
}
