// Repository server stand-in (stubs/RepositoryServer): IGCEntityTypesCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Entity types: all of the repository, or those found by class name.
	/// </summary>
	public class EntityTypesCollection : ServerCollection, IGCEntityTypesCollection
	{
		public IGCEntityType this[int index]
		{
			get { return (IGCEntityType)m_items[index]; }
		}

		public IGCEntityType FindByID(int nEntityTypeID)
		{
			foreach (EntityType type in m_items)
			{
				if (type.ID == nEntityTypeID)
				{
					return type;
				}
			}
			return null;
		}

		public IGCEntityType FindByName(string strEntityClassName, string strEntitySubClassName)
		{
			foreach (EntityType type in m_items)
			{
				if (type.ClassName == strEntityClassName && type.SubClassName == strEntitySubClassName)
				{
					return type;
				}
			}
			return null;
		}

		public IGCEntityTypesCollection FindByClassName(string strEntityClassName)
		{
			EntityTypesCollection types = new EntityTypesCollection();
			foreach (EntityType type in m_items)
			{
				if (type.ClassName == strEntityClassName)
				{
					types.m_items.Add(type);
				}
			}
			return types;
		}

		public bool Contains(int nEntityTypeID)
		{
			return FindByID(nEntityTypeID) != null;
		}

		public void Dispose()
		{
		}

		public void Clear() { throw new NotImplementedException(); }
		public void Add(IGCEntityType iGCEntityType) { throw new NotImplementedException(); }
		public IGCEntityType Create(IGCEntityClass iGCParentClass, GCBaseGraphicType gcBaseGraphicType, string strSubClassName) { throw new NotImplementedException(); }
		public void Delete(IGCEntityType iGCEntityType) { throw new NotImplementedException(); }
		public void Remove(IGCEntityType iGCEntityType) { throw new NotImplementedException(); }
	}
}
