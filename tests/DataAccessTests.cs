using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MySqlConnector;
using Zalvotor.DataAccess;

namespace Tests
{
    /// <summary>
    /// Runs through the SQL Server stand-in (stubs/SqlServer/start.sh) and checks the stored rows in
    /// MariaDB itself.
    /// </summary>
    [TestClass]
    public class DataAccessTests
    {
        internal static object MariaDbScalar(string sql, params (string Name, object Value)[] parameters)
        {
            SqlConnectionStringBuilder setting = new SqlConnectionStringBuilder(
                ConfigurationManager.ConnectionStrings["LabManualDB"].ConnectionString);
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder("Server=/run/mysqld/mysqld.sock;Protocol=Unix")
            {
                UserID = setting.UserID,
                Password = setting.Password,
                Database = setting.InitialCatalog,
            };
            using MySqlConnection connection = new MySqlConnection(builder.ConnectionString);
            connection.Open();
            using MySqlCommand command = new MySqlCommand(sql, connection);
            foreach ((string name, object value) in parameters)
                command.Parameters.AddWithValue(name, value);
            return command.ExecuteScalar();
        }

        [TestMethod]
        public void GetConnectionOpensTheSettingAndGivesNullForAWrongPassword()
        {
            AdoDataTable ado = new AdoDataTable();
            using (SqlConnection connection = ado.GetConnection("LabManualDB"))
                Assert.AreEqual(ConnectionState.Open, connection.State);

            SqlConnectionStringBuilder wrong = new SqlConnectionStringBuilder(
                ConfigurationManager.ConnectionStrings["LabManualDB"].ConnectionString) { Password = "wrong" };
            ado.ConnectionStringsCollection = new ConnectionStringSettingsCollection
            {
                new ConnectionStringSettings("LabManualDB", wrong.ConnectionString),
            };
            Assert.IsNull(ado.GetConnection("LabManualDB"));
        }

        [TestMethod]
        public void UpsertWithParamsStoresTheRow()
        {
            string name = "Upsert " + Guid.NewGuid();
            IList<DataParms> dp = new List<DataParms>
            {
                new DataParms(SqlDbType.VarChar, "labTestName", name),
                new DataParms(SqlDbType.VarChar, "labTestDescription", "Stored through the stand-in"),
                new DataParms(SqlDbType.Bit, "isActive", "True"),
            };

            Assert.IsTrue(new AdoDataTable().UpsertWithParams("AddLabTest", dp, "LabManualDB"));
            Assert.AreEqual("Stored through the stand-in", MariaDbScalar(
                "SELECT LabTestDescription FROM LabTest WHERE LabTestName = @name AND IsActive", ("@name", name)));
        }
    }
}
