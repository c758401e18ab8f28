namespace Zalvotor.DataAccess
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;

    /// <summary>
    /// AdoDataTable
    /// </summary>
    public class AdoDataTable
    {

        #region Construction

        // Function: AdoDataTable
        /// <summary>
        /// Default construcotor
        /// </summary>
        /// <returns> none</returns>
        public AdoDataTable()
        {
            this.ConnectionStringsCollection = this.GetConnectionStrings();
        }

        #endregion

        #region Properties

        // Property: connection string collection
        private ConnectionStringSettingsCollection _ConnectionStringsCollection;
        public ConnectionStringSettingsCollection ConnectionStringsCollection
        {
            get { return this._ConnectionStringsCollection; }
            set { this._ConnectionStringsCollection = value; }
        }

        // Active connection string property
        private string _ActiveConnection;
        public string ActiveConnection
        {
            get { return this._ActiveConnection; }
            set { this._ActiveConnection = value; }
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
            ConnectionStringSettingsCollection cssSection = System.Configuration.ConfigurationManager.ConnectionStrings;
            if (cssSection != null)
            {
                return cssSection;
            }
            return null;
        }


        //*******************************************************************************************
        //  Function Name:  Public SqlConnection GetConnection(string conName)    
        //
        //  Description:    Returns a database connection based upon connection  
        //                  string property
        //
        //  Parameters:     String conName 
        //
        //  Return Values:  SqlConnection
        //
        //*******************************************************************************************

        public SqlConnection GetConnection(string conName)
        {
            try
            {
                SqlConnection dbConn = new SqlConnection();
                dbConn.ConnectionString = this.ConnectionStringsCollection[conName].ConnectionString;

                // Set before Open, so ActiveConnection holds the string even when opening then
                // fails.
                this.ActiveConnection = dbConn.ConnectionString;
                dbConn.Open();

                return dbConn;
            }
            catch (Exception ex)
            {
                // Don't display the error message because we don't want to give a hacker a chance to steal info.
                string str = ex.ToString();
                return null;
            }
        }

        //*******************************************************************************************
        //  Function Name:  public DataTable GetDataWithoutParameters(string sProcName, 
        //                  string connectionName)
        //
        //  Description:    Returns a relational table based upon the passed sproc
        //
        //  Parameters:     String sProcName, string connectionName
        //
        //  Return Values:  DataTable containing query results
        //
        //*******************************************************************************************
        public DataTable GetDataWithoutParameters(string sProcName, string connectionName)
        {
            SqlConnection dbConn = GetConnection(connectionName);
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                using (SqlCommand cmd = new SqlCommand(sProcName, dbConn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    da.SelectCommand = cmd;
                }
                // Fill runs after the using block has disposed the command; it still uses that
                // command's text, type and connection.
                da.Fill(dt);
                dbConn.Close();
                return dt;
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

        //*******************************************************************************************
        //  Function Name:  public DataTable GetDataTableWithParams(string sProcName, 
        //                  IList<DataParms> dp, string connectionName)
        //
        //  Description:    Returns a relational table based upon the passed sproc and parameters.
        //
        //  Parameters:     String sProcName, IList<DataParms> dp, string connectionName
        //
        //  Return Values:  DataTable containing query results
        //
        //*******************************************************************************************
        public DataTable GetDataTableWithParams(string sProcName, IList<DataParms> dp, string connectionName)
        {

            SqlConnection dbConn = GetConnection(connectionName);
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                using (SqlCommand cmd = new SqlCommand(sProcName, dbConn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    for (int i = 0; i < dp.Count; i++)
                    {
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = dp[i].sprocParmValue;
                    }
                    da.SelectCommand = cmd;
                }
                // Fill loads only the first result set into the table; any later result sets are
                // dropped.
                da.Fill(dt);
                return dt;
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


        //*******************************************************************************************
        //  Function Name:  public bool UpsertWithParams(string sProcName, 
        //                  IList<DataParms> dp, string connectionName)
        //
        //  Description:    Inserts or updates records based upon the passed sproc and parameters.
        //
        //  Parameters:     String sProcName, IList<DataParms> dp, string connectionName
        //
        //  Return Values:  Boolean if success
        //
        //*******************************************************************************************
        public bool UpsertWithParams(string sProcName, IList<DataParms> dp, string connectionName)
        {
            // Parameters of type UniqueIdentifier must carry a Guid string in a format the Guid
            // constructor accepts; otherwise construction throws and the call returns false.
            Guid newGuid;

            SqlConnection dbConn = GetConnection(connectionName);
            try
            {
                using (SqlCommand cmd = new SqlCommand(sProcName, dbConn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    for (int i = 0; i < dp.Count; i++)
                    {
                    // Guid values, and VarBinary values carried as Base64, are converted here before
                    // they reach the parameter. Other types are handed over as strings for the
                    // provider to convert.
                    if (dp[i].sprocParmDataType == SqlDbType.UniqueIdentifier)
                    {
                        newGuid = new Guid(dp[i].sprocParmValue);
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = newGuid;
                    }
                    else if (dp[i].sprocParmDataType == SqlDbType.VarBinary)
                    {
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = Convert.FromBase64String(dp[i].sprocParmValue);
                    }
                    else
                    {
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = dp[i].sprocParmValue;
                    }
                    }
                    cmd.ExecuteNonQuery();
                }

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

        //*******************************************************************************************
        //  Function Name:  public bool UpsertWithParams(string sProcName, 
        //                  IList<DataParms> dp, SqlConnection con, SqlCommand cmd)
        //
        //  Description:    Inserts or updates records based upon the passed sproc and parameters.
        //                  Used in a transaction where the connection and command are passed in.
        //
        //  Parameters:     String sProcName, IList<DataParms> dp, SqlConnection, SqlCommand
        //
        //  Return Values:  Boolean if success
        //
        //*******************************************************************************************
        public bool UpsertWithParams(string sProcName, IList<DataParms> dp, SqlConnection con, SqlCommand cmd)
        {
            Guid newGuid;
            try
            {
                cmd.Connection = con;
                cmd.CommandText = sProcName;
                // The command is reused across calls, so the previous call's parameters are
                // removed first; without this the second call would fail on duplicate names.
                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < dp.Count; i++)
                {
                    if (dp[i].sprocParmDataType == SqlDbType.UniqueIdentifier)
                    {
                        newGuid = new Guid(dp[i].sprocParmValue);
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = newGuid;
                    }
                    else if (dp[i].sprocParmDataType == SqlDbType.VarBinary)
                    {
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = Convert.FromBase64String(dp[i].sprocParmValue);
                    }
                    else
                    {
                        cmd.Parameters.Add("@" + dp[i].sprocParmName, dp[i].sprocParmDataType).Value = dp[i].sprocParmValue;
                    }
                }
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
        }


        #endregion
    }
}
