/*
 * Saves one lab test and all of its child records to the "LabManualDB" database inside a single
 * SQL transaction. UpdateLabTest first writes the test's own row, then walks each child list in a
 * fixed order (codes, panels, aliases, performing labs, instruction links, images, methods) and
 * writes one row per item. Each row's values go into a shared parameter list that is passed to
 * AdoDataTable.UpsertWithParams together with the same connection and command, then cleared. If
 * any write reports failure or throws, every write is rolled back and false is returned; otherwise
 * everything is committed and true is returned.
 */
using Zalvotor.DataAccess;
using Zalvotor.Laboratory.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Zalvotor.DataAccess
{
    public class Update : IUpdate
    {
        /// <summary>
        /// Both arguments are ignored and the body is empty, so an Update instance holds no state
        /// and UpdateLabTest works only from the test passed to it.
        /// </summary>
        public Update(ILabTest originalLabTest, ILabTest updatedLabTest) 
        {
            
        }
      
        /// <summary>
        /// Returns true only when every write succeeded and the commit ran; any failure in between
        /// ends in a rollback and false, so callers never see a partly saved test.
        /// </summary>
        public bool UpdateLabTest(ILabTest newTest)
        {
            AdoDataTable adtDB = new AdoDataTable();
            // Disposed when this call ends, whichever way it ends.
            using SqlConnection conn= adtDB.GetConnection("LabManualDB");
            // SqlConnection.BeginTransaction needs an open connection, so GetConnection must hand
            // back one that is already open, or this throws before the try block and the exception
            // reaches the caller instead of becoming false.
            SqlTransaction myTxn = conn.BeginTransaction();
            //list of Datparms to be added to this object
            SqlCommand cmd = new SqlCommand();
            // This one command and its transaction are handed to every UpsertWithParams call
            // below, so all the rows are written under myTxn and are committed or rolled back
            // together.
            cmd.Transaction = myTxn;

        // One list is reused for every row; it is filled, passed to UpsertWithParams, then cleared
        // before the next row.
        IList<DataParms> paramList = new List<DataParms>();

            try
            {
                //add the updated lab test
                using (DataParms testNameParm = new DataParms(System.Data.SqlDbType.VarChar, "labTestName", newTest.TestName))
                {
                    paramList.Add(testNameParm);
                }
                using (DataParms testDescriptionParm = new DataParms(System.Data.SqlDbType.VarChar, "labTestDescription", newTest.TestDescription))
                {
                    paramList.Add(testDescriptionParm);
                }
                // bool.ToString yields "True" or "False", and that text is the value given for the
                // Bit parameter.
                using (DataParms isActiveParm = new DataParms(System.Data.SqlDbType.Bit, "isActive", newTest.IsActive.ToString()))
                {
                    paramList.Add(isActiveParm);
                }
                // A false result is turned into an exception so that control jumps to the catch
                // block, where the whole transaction is rolled back.
                if(adtDB.UpsertWithParams("AddLabTest", paramList,conn, cmd) == false)
                {
                    throw new Exception("Add Lab Test Failed");
                }
                // Without this clear, the next call would also get the three header parameters;
                // the first code row would then carry six parameters instead of three.
                paramList.Clear();

                //add the updated lab test codes
                foreach (ILabTestCode labTestCode in newTest.LabTestCodeList)
                {
                    // The code list is looped without a count check, so an empty list simply makes
                    // no calls; a null list throws here and ends in rollback and false.
                    using (DataParms descriptionTypeParm = new DataParms(System.Data.SqlDbType.Int, "DescriptionTypeId", labTestCode.LabTestCodeDescriptionTypeId.ToString()))
                    {
                        paramList.Add(descriptionTypeParm);
                    }
                    using (DataParms codeValueParm = new DataParms(System.Data.SqlDbType.VarChar, "CodeValue", labTestCode.LabTestCodeValue))
                    {
                        paramList.Add(codeValueParm);
                    }
                    // The id comes from each code item, not from newTest, and the header write
                    // above sends no id at all, so every child item must already carry the id of
                    // the test it belongs to.
                    using (DataParms labTestIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId", labTestCode.LabTestId.ToString()))
                    {
                        paramList.Add(labTestIdParm);
                    }

                    if (adtDB.UpsertWithParams("AddLabTestTestCode", paramList,conn, cmd) == false)
                    {
                        throw new Exception("Add Lab Test Code Failed");
                    }
                    paramList.Clear();
                }

                //add the updated lab test panels
                if (newTest.LabTestPanelList.Count > 0)
                {
                    // Reading Count on a null list throws inside the try, so a missing panel list
                    // rolls back everything written so far and the method returns false.
                    foreach (ILabTestPanel labTestPanel in newTest.LabTestPanelList)
                    {
                        using (DataParms panelNameParm = new DataParms(System.Data.SqlDbType.VarChar, "PanelName", labTestPanel.LabTestPanelName))
                        {
                            paramList.Add(panelNameParm);
                        }
                        // The Guid is sent as its standard text form, for example
                        // "00000000-0000-0000-0000-000000000000" for an empty parent id.
                        using (DataParms parentIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "ParentId", labTestPanel.ParentId.ToString()))
                        {
                            paramList.Add(parentIdParm);
                        }
                        using (DataParms labTestIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId", labTestPanel.LabTestId.ToString()))
                        {
                            paramList.Add(labTestIdParm);
                        }

                        if (adtDB.UpsertWithParams("AddLabTestPanel", paramList, conn, cmd) == false)
                        {
                            throw new Exception("Add Lab Test Panel Failed");
                        }
                        paramList.Clear();
                    }
                }

                //add the lab test aliases
                if (newTest.LabTestAliasesList.Count > 0)
                {
                    foreach (ILabTestAlias labTestAlias in newTest.LabTestAliasesList)
                    {
                        // One alias row is written per item, with the alias text and the test id
                        // it is linked to.
                        using (DataParms aliasParm = new DataParms(System.Data.SqlDbType.VarChar, "Alias", labTestAlias.LabTestAlias))
                        {
                            paramList.Add(aliasParm);
                        }
                        using (DataParms labTestIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId", labTestAlias.LabTestId.ToString()))
                        {
                            paramList.Add(labTestIdParm);
                        }

                        if (adtDB.UpsertWithParams("AddLabTestAlias", paramList, conn, cmd) == false)
                        {
                            throw new Exception("Add Lab Test Alias Failed");
                        }
                        paramList.Clear();
                    }
                }

                //add the lab test performing labs
                if (newTest.LabTestPerformingLabList.Count > 0)
                {
                    foreach (ILabTestPerformingLab labTestPerformingLab in newTest.LabTestPerformingLabList)
                    {
                        using (DataParms performingLabParm = new DataParms(System.Data.SqlDbType.VarChar, "PerformingLab", labTestPerformingLab.PerformingLab))
                        {
                            paramList.Add(performingLabParm);
                        }
                        // The performing lab's name and hyperlink are sent as two separate VarChar
                        // values.
                        using (DataParms hyperLinkParm = new DataParms(System.Data.SqlDbType.VarChar, "PerformingLabHyperLink", labTestPerformingLab.PerformingLabHyperLink))
                        {
                            paramList.Add(hyperLinkParm);
                        }
                        using (DataParms labTestIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId", labTestPerformingLab.LabTestId.ToString()))
                        {
                            paramList.Add(labTestIdParm);
                        }

                        if (adtDB.UpsertWithParams("AddPerformingLab", paramList, conn, cmd) == false)
                        {
                            throw new Exception("Add Performing Lab Failed");
                        }
                        paramList.Clear();
                    }
                }

                //add the lab test instruction links
                if (newTest.InstructionLinkList.Count > 0)
                {
                    foreach (ILabTestInstructionLink labTestInstructionLink in newTest.InstructionLinkList)
                    {
                        using (DataParms displayTextParm = new DataParms(System.Data.SqlDbType.VarChar, "DisplayText", labTestInstructionLink.DisplayText))
                        {
                            paramList.Add(displayTextParm);
                        }
                        using (DataParms hyperLinkParm = new DataParms(System.Data.SqlDbType.VarChar, "HyperLink", labTestInstructionLink.Hyperlink))
                        {
                            paramList.Add(hyperLinkParm);
                        }
                        // The instruction type id is an int sent as text, for example 3 becomes
                        // "3".
                        using (DataParms instructionTypeParm = new DataParms(System.Data.SqlDbType.Int, "InstructionTypeId", labTestInstructionLink.InstructionTypeId.ToString()))
                        {
                            paramList.Add(instructionTypeParm);
                        }
                        using (DataParms labTestIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId", labTestInstructionLink.LabTestId.ToString()))
                        {
                            paramList.Add(labTestIdParm);
                        }

                        if (adtDB.UpsertWithParams("AddLabTestInstructionLink", paramList, conn, cmd) == false)
                        {
                            throw new Exception("Add Instruction Link Failed");
                        }
                        paramList.Clear();
                    }
                }

                //add the lab test image
                if (newTest.LabTestImageList.Count > 0)
                {
                    foreach (ILabTestImage labTestImage in newTest.LabTestImageList)
                    {
                        // The image bytes are turned into Base64 text before being sent as
                        // VarBinary; 3 bytes become 4 characters, for example. A null LabImage
                        // makes Convert.ToBase64String throw, which leads to rollback and false.
                        using (DataParms imageDataParm = new DataParms(System.Data.SqlDbType.VarBinary, "imageData", Convert.ToBase64String(labTestImage.LabImage)))
                        {
                            paramList.Add(imageDataParm);
                        }
                        using (DataParms imageDescriptionParm = new DataParms(System.Data.SqlDbType.VarChar, "imageDescription", labTestImage.LabImageDescription))
                        {
                            paramList.Add(imageDescriptionParm);
                        }
                        using (DataParms imageNameParm = new DataParms(System.Data.SqlDbType.VarChar, "imageName", labTestImage.LabImageName))
                        {
                            paramList.Add(imageNameParm);
                        }
                        using (DataParms imageTypeParm = new DataParms(System.Data.SqlDbType.Int, "imageTypeId", labTestImage.LabImageTypeId.ToString()))
                        {
                            paramList.Add(imageTypeParm);
                        }

                        // Unlike every other child row, image rows are sent with no LabTestId
                        // parameter.
                        if (adtDB.UpsertWithParams("AddImageToLabManualApplication", paramList, conn, cmd) == false)
                        {
                            throw new Exception("Add Lab Image Failed");
                        }
                        paramList.Clear();
                    }
                }

                //add the lab test method if applicable
                if (newTest.LabTestMethodList.Count > 0)
                {
                    foreach(ILabTestMethod labTestMethod in newTest.LabTestMethodList)
                    {
                        // Each method item writes one row holding the method name and its test id.
                        using (DataParms methodNameParm = new DataParms(System.Data.SqlDbType.VarChar, "labTestMethodName", labTestMethod.LabTestMethod))
                        {
                            paramList.Add(methodNameParm);
                        }
                        using (DataParms labTestIdParm = new DataParms(System.Data.SqlDbType.UniqueIdentifier, "LabTestId", labTestMethod.LabTestId.ToString()))
                        {
                            paramList.Add(labTestIdParm);
                        }
                        if (adtDB.UpsertWithParams("AddLabTestMethod", paramList, conn, cmd) == false)
                        {
                            throw new Exception("Add Lab Test Method Failed");
                        }
                        paramList.Clear();
                    }

                }

                // Reached only after every group has been written without error; until this commit
                // none of the rows are made permanent.
                myTxn.Commit();
                return true;
            }
            catch
            {
                // Catches every exception, whether thrown above for a false result or raised by
                // the database calls; the message is discarded, and the only sign of failure is
                // the false return value.
                myTxn.Rollback();
                return false;
            }

        }
    }
}
