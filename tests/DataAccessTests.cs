/*
 * Runs AdoDataTable and AdoDataSet against the LabManualDB connection setting, then checks what
 * they did by querying MariaDB directly through MariaDbScalar. Test rows get names from fresh
 * Guids, so the counts only match rows from this run. The read tests use the TestRead and
 * TestReadAll procedures, which CreateReadProcedures builds once before any test runs.
 */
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
        /// <summary>
        /// Runs one statement straight on MariaDB over its local Unix socket, using the user,
        /// password and database of the LabManualDB setting. It returns the first value of the
        /// first row, or null for statements with no result, such as CREATE.
        /// </summary>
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
            // A collection whose only LabManualDB entry has a wrong password makes the login fail,
            // and GetConnection must then return null rather than throw.
            ado.ConnectionStringsCollection = new ConnectionStringSettingsCollection
            {
                new ConnectionStringSettings("LabManualDB", wrong.ConnectionString),
            };
            Assert.IsNull(ado.GetConnection("LabManualDB"));
        }

        /// <summary>
        /// Parameter names go without @. The bit is given as the text True, and the count below
        /// checks it through IsActive.
        /// </summary>
        internal static IList<DataParms> LabTestParms(string name)
        {
            return new List<DataParms>
            {
                new DataParms(SqlDbType.VarChar, "labTestName", name),
                new DataParms(SqlDbType.VarChar, "labTestDescription", "Stored through the stand-in"),
                new DataParms(SqlDbType.Bit, "isActive", "True"),
            };
        }

        [TestMethod]
        public void EachUpsertStoresTheRow()
        {
            string[] names = { "Upsert " + Guid.NewGuid(), "Transaction " + Guid.NewGuid(), "DataSet " + Guid.NewGuid() };
            AdoDataTable ado = new AdoDataTable();

            Assert.IsTrue(ado.UpsertWithParams("AddLabTest", LabTestParms(names[0]), "LabManualDB"));
            using (SqlConnection connection = ado.GetConnection("LabManualDB"))
            {
                // Commit runs before the using block disposes the connection, so the row is kept
                // for the count.
                SqlTransaction transaction = connection.BeginTransaction();
                Assert.IsTrue(ado.UpsertWithParams("AddLabTest", LabTestParms(names[1]), connection, new SqlCommand { Transaction = transaction }));
                transaction.Commit();
            }
            Assert.IsTrue(new AdoDataSet().upsertWithParams("AddLabTest", LabTestParms(names[2]), "LabManualDB"));

            // MariaDB returns COUNT(*) as a long, hence 3L: one row per path, each matched by its
            // own fresh name.
            Assert.AreEqual(3L, MariaDbScalar("SELECT COUNT(*) FROM LabTest WHERE IsActive AND LabTestName IN (@a, @b, @c)",
                ("@a", names[0]), ("@b", names[1]), ("@c", names[2])));
        }

        /// <summary>
        /// TestRead stores one call row a run and returns how many runs its tag has had, then the
        /// tag; TestReadAll does the same for the tag "no parameters".
        /// </summary>
        [ClassInitialize]
        public static void CreateReadProcedures(TestContext context)
        {
            // IF NOT EXISTS keeps call rows from earlier runs, so the tests use fresh Guid tags or
            // compare counts before and after.
            MariaDbScalar("CREATE TABLE IF NOT EXISTS TestReadCall (CallTag VARCHAR(64) NOT NULL)");
            MariaDbScalar("CREATE OR REPLACE PROCEDURE TestRead(readTag VARCHAR(64)) BEGIN " +
                "INSERT INTO TestReadCall (CallTag) VALUES (readTag); " +
                "SELECT COUNT(*) AS Calls FROM TestReadCall WHERE CallTag = readTag; SELECT readTag AS Tag; END");
            MariaDbScalar("CREATE OR REPLACE PROCEDURE TestReadAll() CALL TestRead('no parameters')");
        }

        static long ReadAllCalls()
        {
            return Convert.ToInt64(MariaDbScalar("SELECT COUNT(*) FROM TestReadCall WHERE CallTag = @tag", ("@tag", "no parameters")));
        }

        static IList<DataParms> ReadTag(string tag)
        {
            return new List<DataParms> { new DataParms(SqlDbType.VarChar, "readTag", tag) };
        }

        [TestMethod]
        public void AdoDataTableReadsRunTheProcedureOnce()
        {
            AdoDataTable ado = new AdoDataTable();
            DataTable table = ado.GetDataTableWithParams("TestRead", ReadTag(Guid.NewGuid().ToString()), "LabManualDB");
            // With a fresh tag, this run inserts the only row, so Calls is 1; had the procedure
            // run twice, it would read 2.
            Assert.AreEqual(1L, table.Rows[0]["Calls"]);

            long before = ReadAllCalls();
            // TestReadAll adds one row under its fixed tag, so 4 rows before must give Calls 5.
            Assert.AreEqual(before + 1, ado.GetDataWithoutParameters("TestReadAll", "LabManualDB").Rows[0]["Calls"]);
        }

        [TestMethod]
        public void AdoDataSetReadsEveryResultSetRunningTheProcedureOnce()
        {
            AdoDataSet ado = new AdoDataSet();
            string tag = Guid.NewGuid().ToString();
            DataSet set = ado.getDataTableWithParams("TestRead", ReadTag(tag), "LabManualDB");
            // Result sets arrive as Table, Table1 and so on, in order: Calls comes from TestRead's
            // first SELECT and Tag from its second.
            Assert.AreEqual(1L, set.Tables["Table"].Rows[0]["Calls"]);
            Assert.AreEqual(tag, set.Tables["Table1"].Rows[0]["Tag"]);

            long before = ReadAllCalls();
            // AdoDataSet's getDataWithoutParameters takes the connection name first and the
            // procedure second, the reverse of AdoDataTable's method.
            Assert.AreEqual(before + 1, ado.getDataWithoutParameters("LabManualDB", "TestReadAll").Tables[0].Rows[0]["Calls"]);
        }

        [TestMethod]
        public void AnUnknownConnectionNameGivesNullOrFalse()
        {
            // No setting is named Unknown, so reads must give null and upserts false instead of
            // throwing.
            Assert.IsNull(new AdoDataTable().GetDataWithoutParameters("TestReadAll", "Unknown"));
            Assert.IsNull(new AdoDataSet().getDataWithoutParameters("Unknown", "TestReadAll"));
            Assert.IsFalse(new AdoDataTable().UpsertWithParams("AddLabTest", LabTestParms("Unknown"), "Unknown"));
            Assert.IsFalse(new AdoDataSet().upsertWithParams("AddLabTest", LabTestParms("Unknown"), "Unknown"));
        }
    }
}
