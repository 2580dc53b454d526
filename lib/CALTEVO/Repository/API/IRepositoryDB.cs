/*
 * Declares database access: running a query string for a DataSet, and reading database and server
 * version text.
 */
using System;
using System.Data;

namespace CALTEVO.Repository.API
{
	public interface IGCRepositoryDB
	{
		DataSet QueryRepository(String strQueryString);
		String CurrentDatabaseInfo{get;}
        String RepositoryServerVersion { get; }
	}
}
