// Repository server stand-in (stubs/RepositoryServer): IGCColorsCollection, the checklist step colours.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The checklist step colours of the colour scheme, in the order of the data file.
	/// </summary>
	public class ColorsCollection : ServerCollection, IGCColorsCollection
	{
		public IGCColor this[int index] { get { throw new NotImplementedException(); } }
		public IGCColor FindByID(int nColorID) { throw new NotImplementedException(); }
	}
}
