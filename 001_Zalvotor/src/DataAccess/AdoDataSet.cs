/*
 * Runs SQL Server stored procedures against connections named in the application's
 * connectionStrings configuration, and returns either a DataSet or a success flag. The constructor
 * loads the configured collection once. Each data method calls getConnection to look up a name and
 * open a connection, builds a StoredProcedure command on it, and disposes the connection in
 * finally. Parameters arrive as DataParms and become '@'-prefixed SqlParameters, and every failure
 * is caught and reported only as null or false.
 */
namespace Zalvotor.DataAccess
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;

    public class AdoDataSet
    {
		#region Construction

        // Function: AdoDataset
        /// <summary>
        /// Default construcotor
        /// </summary>
        /// <returns> none</returns>
		public AdoDataSet()
		{
			this.ConnectionStringsCollection = this.GetConnectionStrings();
		}
		#endregion

		#region Properties

		private ConnectionStringSettingsCollection _ConnectionStringsCollection;
		public ConnectionStringSettingsCollection ConnectionStringsCollection
		{
			get { return this._ConnectionStringsCollection; }
			set { this._ConnectionStringsCollection = value; }
		}
		#endregion

		#region Methods

		// Function: GetConnectionStrings()
	   	/// <summary>
	   	/// Returns the collection of connections from the app.config
	   	/// </summary>
	   	/// <returns> ConnectionStringSettingsCollection</returns>
		private ConnectionStringSettingsCollection GetConnectionStrings()
		{
			// Both branches return the same thing: the section's collection when it is present,
			// otherwise null, in which case every later getConnection lookup throws and returns
			// null.
			ConnectionStringSettingsCollection cssSection = System.Configuration.ConfigurationManager.ConnectionStrings;
			if (cssSection != null)
			{
			   return cssSection;
		   }
			return null;
		}

	    /// <summary>
	    /// Returns an open connection that the caller must dispose, or null. Null comes back when
	    /// the name is absent, because the indexer yields null and reading ConnectionString then
	    /// throws, or when Open fails.
	    /// </summary>
	    public SqlConnection getConnection(string conName)
	    {
		    try
		    {
			    SqlConnection dbConn = new SqlConnection();
			    // The lookup goes through the property, so a collection assigned through the setter
			    // is the one used.
			    dbConn.ConnectionString = this.ConnectionStringsCollection[conName].ConnectionString;
			    dbConn.Open();

			    return dbConn;
		    }
		    catch (Exception ex)
		    {
			    string str = ex.ToString();
			    return null;
		    }
	    }
    
        /// <summary>
        /// Unlike the other two methods, this one takes connectionName first. If getConnection
        /// returned null, Fill throws on the missing connection, and the catch turns that into a
        /// null result.
        /// </summary>
        public DataSet getDataWithoutParameters(string connectionName, string sProcName)
        {
            using (SqlConnection dbConn = getConnection(connectionName))
            {
                try
                {
                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter();
                    SqlCommand cmd = new SqlCommand(sProcName, dbConn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da.SelectCommand = cmd;
                    da.Fill(ds);
                    dbConn.Close();
                    return ds;
                }
                catch (Exception ex)
                {
                    // Don't display the error message because we don't want to give a hacker a chance to steal info.
                    string str = ex.ToString();
                    return null;
                }
                finally
                {
                    if (dbConn != null)
                        dbConn.Dispose();
                }
            }
        }

        public DataSet getDataTableWithParams(string sProcName, IList<DataParms> dp, string connectionName)
        {
            SqlConnection dbConn = getConnection(connectionName);
            try
            {
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand(sProcName, dbConn);

                cmd.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < dp.Count; i++)
                {
                    cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = dp[i].sprocParmValue;
                 }

                da.SelectCommand = cmd;
                da.Fill(ds);
		        return ds;
	        }
            catch 
            { 
                return null;
            }
	        finally
	        {
                if (dbConn != null)
                    dbConn.Dispose();
	        }

        }

        /// <summary>
        /// Returns true once ExecuteNonQuery completes, whatever the row count, and false on any
        /// exception. Values are not converted here, so Guid and Base64 strings go to the provider
        /// as text.
        /// </summary>
        public bool upsertWithParams(string sProcName, IList<DataParms> dp, string connectionName)
        {
            SqlConnection dbConn = getConnection(connectionName);
            try
            {
                SqlCommand cmd = new SqlCommand(sProcName, dbConn);
                cmd.CommandType = CommandType.StoredProcedure;

                for (int i = 0; i < dp.Count; i++)
                {
                    cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = dp[i].sprocParmValue;
                }

                cmd.ExecuteNonQuery();

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (dbConn != null)
                    dbConn.Dispose();
            }
        }
		#endregion

    }
}
