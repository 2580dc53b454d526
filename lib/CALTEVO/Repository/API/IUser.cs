/*
 * Declares users, user groups and a collection of each, linked from both sides. A user gets groups
 * through SetUserGroups or at creation. A group adds and removes users by name and exposes them as
 * an IGCUsersCollection. Both collections find and delete items by name; only users can also be
 * found by numeric ID.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	public interface IGCUser
	{
		// Properties
		String UserName{ get; }
		String Description{ get; set;}
		int ID{ get;}
		bool WebUser{ get; }

		// Methods
		void SetUserGroups(IGCUserGroup[] iGCUserGroups);
	}

	public interface IGCUsersCollection:IEnumerable
	{
		// Collection Members
		IGCUser this[int index]{get;}
		int Count{get;}

		// Collection Methods
		IGCUser Find(String strUserName);
		IGCUser FindByID(int nID);
		bool Contains(String strUserName);
		/// <summary>
		/// bWebUser can only be chosen here, because IGCUser.WebUser has no setter; CreateUserGroup
		/// fixes WebGroup the same way.
		/// </summary>
		IGCUser CreateUser(String strUserName, String strDescription, bool bWebUser, String strWebUserPassword, IGCUserGroup[] iGCUserGroups);
		void DeleteUser(String strUserName);
	}

	public interface IGCUserGroup
	{
		// Properties
		String UserGroupName{ get; }
		String Description{ get; set;}
		int ID{ get;}
		bool WebGroup{ get; }

		// Methods
		void AddUser(String strUserName);
		void RemoveUser(String strUserName);
		/// <summary>
		/// Clears a group's membership in one call instead of calling RemoveUser for each name in
		/// Users.
		/// </summary>
		void RemoveAllUsers();

		// Properties
		IGCUsersCollection Users{get;}
	}

	public interface IGCUserGroupsCollection:IEnumerable
	{
		// Collection Members
		IGCUserGroup this[int index]{get;}
		int Count{get;}

		// Collection Methods
		IGCUserGroup Find(String strUserGroupName);
		bool Contains(String strUserGroupName);
		IGCUserGroup CreateUserGroup(String strUserGroupName, String strDescription, bool bWebGroup);
		void DeleteUserGroup(String strUserGroupName);
	}
}
