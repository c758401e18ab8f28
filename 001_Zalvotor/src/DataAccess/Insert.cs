/*
 * Writes a lab test and its child rows (codes, panels, aliases, performing labs, instruction
 * links, images and methods) inside one SqlTransaction on the LabManualDB connection. Each row
 * goes through the transactional AdoDataTable.UpsertWithParams overload, using one shared
 * connection, one command and one parameter list that is cleared after every call. A false return
 * is turned into an exception, so the catch rolls back every earlier write and the method returns
 * false. Commit happens only after all groups succeed, and each child row takes its LabTestId from
 * its own object.
 */
namespace Zalvotor.DataAccess
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Zalvotor.Laboratory.Interfaces;
    using System.Collections.Generic;

    /// <summary>
    /// Inserts all lab manual specific data types into database.
    /// </summary>
    public class Insert : IInsert
    {
        #region Methods

        /// <summary>
        /// Adds a lab test to the LabManual database transanctionally
        /// </summary>
        /// <param name="newTest"></param>
        /// <returns></returns>
        public bool AddLabTest(ILabTest newTest)
        {
            // If GetConnection returns null (unknown name or failed Open), BeginTransaction throws
            // NullReferenceException outside the try, so that exception reaches the caller instead
            // of a false return.
            AdoDataTable adtDB = new AdoDataTable();

            // Get connection to the LabManual database; it is disposed when this call ends.
            using SqlConnection dbConn = adtDB.GetConnection("LabManualDB");

            // Begin the Transaction
            SqlTransaction dbTran = dbConn.BeginTransaction();
            
            // Create a command object
            SqlCommand cmd = new SqlCommand();

            // Assign the command object a transaction id
            cmd.Transaction = dbTran;

            // This one list is reused for every call, so it must be cleared after each call.
            // Without that, the next procedure would also receive the previous row's parameters;
            // for example, AddLabTestTestCode would get labTestName as well.
            IList<DataParms> dp = new List<DataParms>();

            // Any exception from here on, including those thrown below on false returns, ends in
            // the rollback.
            try
            {

                // Because Dispose is empty, the object stays usable in the list after this block.
                // The name is given without '@', which UpsertWithParams adds.
                using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "labTestName",
                    newTest.TestName))
                {
                    dp.Add(param);
                }

                using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "labTestDescription",
                    newTest.TestDescription))
                {
                    dp.Add(param);
                }

                // bool.ToString() gives "True" or "False", and the provider converts that string
                // for the Bit parameter.
                using (DataParms param = new DataParms(System.Data.SqlDbType.Bit, "isActive",
                    newTest.IsActive.ToString()))
                {
                    dp.Add(param);
                }

                // The overload resets CommandText and clears Parameters on the shared command but
                // leaves cmd.Transaction alone, so each call runs inside dbTran. It reports
                // failure by returning false, hence the throw that reaches the rollback.
                if (!adtDB.UpsertWithParams("AddLabTest", dp, dbConn, cmd))
                {
                    throw new Exception("Add Lab Test Failed");
                }
                // Clear before the code rows start, so they do not carry the three lab-test
                // parameters.
                dp.Clear();


                // One AddLabTestTestCode call runs per code; an empty list runs none, and a null
                // list throws and rolls back.
                foreach (ILabTestCode code in newTest.LabTestCodeList)
                {
                    using (DataParms param = new DataParms(System.Data.SqlDbType.Int, "DescriptionTypeId",
                        code.LabTestCodeDescriptionTypeId.ToString()))
                    {
                        dp.Add(param);
                    }

                    using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "CodeValue",
                        code.LabTestCodeValue))
                    {
                        dp.Add(param);
                    }

                    // The Guid is sent as text and parsed back with new Guid inside
                    // UpsertWithParams. A value that does not parse makes that call return false,
                    // which rolls back the transaction.
                    using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId",
                        code.LabTestId.ToString()))
                    {
                        dp.Add(param);
                    }

                    if (!adtDB.UpsertWithParams("AddLabTestTestCode", dp, dbConn, cmd))
                    {
                        throw new Exception("Add Lab Test Code Failed");
                    }
                    dp.Clear();
                }



                // Write the data for the panels
                if (newTest.LabTestPanelList.Count > 0)
                {
                    // The Count check reads the list first, so a null list throws here and rolls
                    // back; an empty list skips the group.
                    foreach (ILabTestPanel panel in newTest.LabTestPanelList)
                    {
                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "PanelName",
                            panel.LabTestPanelName))
                        {
                            dp.Add(param);
                        }

                        // ParentId is sent as a UniqueIdentifier, so it goes through the same Guid
                        // parsing as LabTestId.
                        using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "ParentId",
                            panel.ParentId.ToString()))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId",
                            panel.LabTestId.ToString()))
                        {
                            dp.Add(param);
                        }

                        // One AddLabTestPanel call runs per panel, with three parameters each
                        // time.
                        if (!adtDB.UpsertWithParams("AddLabTestPanel", dp, dbConn, cmd))
                        {
                            throw new Exception("Add Lab Test Panel Failed");
                        }
                        dp.Clear();
                    }
                }

                // Write the data for the Aliases 
                if (newTest.LabTestAliasesList.Count > 0)
                {
                    // One AddLabTestAlias call runs per alias, with two parameters each time.
                    foreach (ILabTestAlias alias in newTest.LabTestAliasesList)
                    {
                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "Alias",
                            alias.LabTestAlias))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId",
                            alias.LabTestId.ToString()))
                        {
                            dp.Add(param);
                        }

                        if (!adtDB.UpsertWithParams("AddLabTestAlias", dp, dbConn, cmd))
                        {
                            throw new Exception("Add Lab Test Alias Failed");
                        }
                        dp.Clear();
                    }
                }

                // Write the data for the Perf Labs 
                if (newTest.LabTestPerformingLabList.Count > 0)
                {
                    // One AddPerformingLab call runs per location, with the lab name, its
                    // hyperlink and LabTestId.
                    foreach (ILabTestPerformingLab location in newTest.LabTestPerformingLabList)
                    {
                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "PerformingLab",
                            location.PerformingLab))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "PerformingLabHyperLink",
                            location.PerformingLabHyperLink))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId",
                            location.LabTestId.ToString()))
                        {
                            dp.Add(param);
                        }

                        if (!adtDB.UpsertWithParams("AddPerformingLab", dp, dbConn, cmd))
                        {
                            throw new Exception("Add Performing Lab Failed");
                        }
                        dp.Clear();
                    }
                }


                // Write the data for the Instructions 
                if (newTest.InstructionLinkList.Count > 0)
                {
                    // One AddLabTestInstructionLink call runs per link; InstructionTypeId travels
                    // as the text of an int.
                    foreach (var instruction in newTest.InstructionLinkList)
                    {
                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "DisplayText",
                            instruction.DisplayText))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "HyperLink",
                            instruction.Hyperlink))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.Int, "InstructionTypeId",
                            instruction.InstructionTypeId.ToString()))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId",
                            instruction.LabTestId.ToString()))
                        {
                            dp.Add(param);
                        }

                        if (!adtDB.UpsertWithParams("AddLabTestInstructionLink", dp, dbConn, cmd))
                        {
                            throw new Exception("Add Instruction Link Failed");
                        }
                        dp.Clear();
                    }
                }

                // Write the data for the Lab Images 
                if (newTest.LabTestImageList.Count > 0)
                {
                    // Convert.ToBase64String throws on a null LabImage, which rolls back. The
                    // encoding round-trips exactly, for example bytes {1,2,3} become "AQID" and
                    // then {1,2,3} again.
                    foreach (ILabTestImage image in newTest.LabTestImageList)
                    {
                        // The image bytes travel as Base64 text; UpsertWithParams turns them back into bytes.
                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarBinary, "imageData",
                            Convert.ToBase64String(image.LabImage)))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "imageDescription",
                            image.LabImageDescription))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "imageName",
                            image.LabImageName))
                        {
                            dp.Add(param);
                        }

                        // The int type id is sent as text and converted by the provider.
                        using (DataParms param = new DataParms(System.Data.SqlDbType.Int, "imageTypeId",
                            image.LabImageTypeId.ToString()))
                        {
                            dp.Add(param);
                        }

                        if (!adtDB.UpsertWithParams("AddImageToLabManualApplication", dp, dbConn, cmd))
                        {
                            throw new Exception("Add Lab Image Failed");
                        }
                        dp.Clear();
                    }
                }

                // Write the data for the test methods
                if (newTest.LabTestMethodList.Count > 0)
                {
                    // One AddLabTestMethod call runs per method, with the method name and
                    // LabTestId.
                    foreach (var method in newTest.LabTestMethodList)
                    {
                        using (DataParms param = new DataParms(System.Data.SqlDbType.VarChar, "labTestMethodName",
                            method.LabTestMethod))
                        {
                            dp.Add(param);
                        }

                        using (DataParms param = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId",
                            method.LabTestId.ToString()))
                        {
                            dp.Add(param);
                        }

                        if (!adtDB.UpsertWithParams("AddLabTestMethod", dp, dbConn, cmd))
                        {
                            throw new Exception("Add Lab Test Method Failed");
                        }
                        dp.Clear();
                    }
                }

                // This point is reached only if every group succeeded. The connection is disposed
                // when the method returns, because of the using declaration.
                dbTran.Commit();
                return true;
            }
            catch
            {
                // Rolls back everything written in this call.
                dbTran.Rollback();
                // The specific failure message is discarded, so the caller learns only that the
                // whole insert was undone.
                return false;
            }
        }

        #endregion
    }
}
