/*
 * Carries one stored-procedure parameter as its SQL type, its name without the '@' prefix, and its
 * value as text; Dispose does nothing, so using blocks around it release nothing.
 */
namespace Zalvotor.DataAccess
{
    using System;
    using System.Data;

    public class DataParms : System.IDisposable
    {
        public System.Data.SqlDbType sprocParmDataType;

    
        public string sprocParmName;

 
        public string sprocParmValue;


        public DataParms()
        { 
        }

         public DataParms(System.Data.SqlDbType dbType, string paramName, string paramValue)
         {
            sprocParmDataType = dbType;
            sprocParmName = paramName;
            sprocParmValue = paramValue;
         }

        public void Dispose()
        {
        }

    }
}
