/*
 * Checks that adding and updating a lab test write the expected rows, by reading the database back
 * through MariaDbScalar. NewLabTestWithEveryChild builds a test whose children all share the
 * LabTestId of its first code, and Count turns each table into a row count for that id. The add
 * tests expect exactly one row per table on success and none when a child is refused. The update
 * test takes a DeepCopy after the insert so Update can compare the old and new states. The last
 * test repeats add and update on one object many times.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Zalvotor.DataAccess;
using Zalvotor.Laboratory.Classes;
using Zalvotor.Laboratory.Factories;
using Zalvotor.Laboratory.Interfaces;
using Zalvotor.Utilities;
using static Tests.DataAccessTests;

namespace Tests
{
    /// <summary>
    /// Insert and Update through the SQL Server stand-in, checked in MariaDB.
    /// </summary>
    [TestClass]
    public class LabTestDataAccessTests
    {
        /// <summary>
        /// Each of these tables must hold exactly one row per LabTestId after a successful add or
        /// update. Images are not listed: the builder gives the image no LabTestId, so the image is
        /// checked by name instead.
        /// </summary>
        static readonly string[] ChildTables = { "LabTestCode", "LabTestPanel", "LabTestAlias", "PerformingLab", "LabTestInstructionLink", "LabTestMethod" };

        /// <summary>
        /// Every child takes its LabTestId from the first code, so one id finds the whole tree. The
        /// image name embeds that id so its row can be told apart from other runs.
        /// </summary>
        static ILabTest NewLabTestWithEveryChild(string name, string alias)
        {
            ILabTest test = LabTestTests.NewLabTestWithCode(name);
            Guid id = ((ILabTestCode)test.LabTestCodeList[0]).LabTestId;
            ILabTestPanel panel = new LabTestPanel();
            panel.LabTestPanelName = "Panel";
            panel.ParentId = Guid.NewGuid();
            panel.LabTestId = id;
            test.LabTestPanelList.Add((LabTestPanel)panel);
            ILabTestAlias labTestAlias = new LabTestAlias();
            labTestAlias.LabTestAlias = alias;
            labTestAlias.LabTestId = id;
            test.LabTestAliasesList.Add((LabTestAlias)labTestAlias);
            ILabTestPerformingLab lab = new LabTestPerformingLab();
            lab.PerformingLab = "Central lab";
            lab.PerformingLabHyperLink = "http://localhost/lab";
            lab.LabTestId = id;
            test.LabTestPerformingLabList.Add((LabTestPerformingLab)lab);
            ILabTestInstructionLink link = new LabTestInstructionLink();
            link.DisplayText = "Collection";
            link.Hyperlink = "http://localhost/collection";
            link.InstructionTypeId = 2;
            link.LabTestId = id;
            test.InstructionLinkList.Add(link);
            ILabTestImage image = new LabTestImage();
            image.LabImage = new byte[] { 0, 1, 2, 254, 255 };
            image.LabImageDescription = "Tube";
            image.LabImageName = "Image " + id;
            image.LabImageTypeId = 1;
            test.LabTestImageList.Add((LabTestImage)image);
            ILabTestMethod method = new LabTestMethod();
            method.LabTestMethod = "Photometry";
            method.LabTestId = id;
            test.LabTestMethodList.Add(method);
            return test;
        }

        /// <summary>
        /// Only the value goes in as a parameter; table and column are joined into the SQL text, so
        /// callers pass fixed names from this class.
        /// </summary>
        static long Count(string table, string column, object value)
        {
            return Convert.ToInt64(MariaDbScalar("SELECT COUNT(*) FROM " + table + " WHERE " + column + " = @value", ("@value", value)));
        }

        [TestMethod]
        public void AddLabTestStoresTheTestAndEveryChildRow()
        {
            // A fresh Guid in the name keeps the LabTest row count at one even when earlier runs
            // left rows behind.
            ILabTest test = NewLabTestWithEveryChild("Add " + Guid.NewGuid(), "Alias");
            Guid id = ((ILabTestCode)test.LabTestCodeList[0]).LabTestId;

            Assert.IsTrue(new Insert().AddLabTest(test));

            Assert.AreEqual(1L, Count("LabTest", "LabTestName", test.TestName));
            foreach (string table in ChildTables)
                Assert.AreEqual(1L, Count(table, "LabTestId", id), table);
            // The bytes include 0 and 255 so that the image's first and last byte values must come
            // back unchanged from LabManualImage.
            CollectionAssert.AreEqual(new byte[] { 0, 1, 2, 254, 255 }, (byte[])MariaDbScalar(
                "SELECT ImageData FROM LabManualImage WHERE ImageName = @name", ("@name", "Image " + id)));
        }

        [TestMethod]
        public void AddLabTestKeepsNothingWhenAChildIsRefused()
        {
            // A 300-character alias is expected to be rejected. The asserts that follow show the
            // add is all or nothing: neither the LabTest row nor the code row written before the
            // alias may remain.
            ILabTest test = NewLabTestWithEveryChild("Refused " + Guid.NewGuid(), new string('a', 300));

            Assert.IsFalse(new Insert().AddLabTest(test));

            Assert.AreEqual(0L, Count("LabTest", "LabTestName", test.TestName));
            Assert.AreEqual(0L, Count("LabTestCode", "LabTestId", ((ILabTestCode)test.LabTestCodeList[0]).LabTestId));
        }

        [TestMethod]
        public void UpdateLabTestChangesTheStoredRowsWithoutASecondCopy()
        {
            ILabTest test = NewLabTestWithEveryChild("Update " + Guid.NewGuid(), "Alias");
            // This is the same object held in the test's list, so changing it below changes the
            // test passed to Update.
            ILabTestCode code = test.LabTestCodeList[0];
            Assert.IsTrue(new Insert().AddLabTest(test));
            // The copy keeps the state as inserted; Update receives it as the original to compare
            // against the edited test.
            ILabTest original = CreateClone.DeepCopy(test);

            test.TestDescription = "Changed";
            code.LabTestCodeValue = "CHANGED";
            Assert.IsTrue(new Update(original, test).UpdateLabTest(test));

            Assert.AreEqual(1L, Count("LabTest", "LabTestName", test.TestName));
            Assert.AreEqual("Changed", MariaDbScalar("SELECT LabTestDescription FROM LabTest WHERE LabTestName = @name", ("@name", test.TestName)));
            // Still exactly one row per child table, so the update changed existing rows instead
            // of inserting a second set.
            foreach (string table in ChildTables)
                Assert.AreEqual(1L, Count(table, "LabTestId", code.LabTestId), table);
            Assert.AreEqual("CHANGED", MariaDbScalar("SELECT CodeValue FROM LabTestCode WHERE LabTestId = @id", ("@id", code.LabTestId)));
        }

        [TestMethod]
        public void AddAndUpdateOfAFactoryTestWorkPastTheConnectionPoolSize()
        {
            ILabTest test = new LabTestFactory().CreateLabTestInstance();
            test.TestName = "Repeated " + Guid.NewGuid();
            Insert insert = new Insert();
            // The same instance is both original and current, so nothing differs between them on
            // any call.
            Update update = new Update(test, test);

            // 101 rounds on one Insert and one Update: if connections were not returned, a pool of
            // 100 would run out before the loop ends.
            for (int call = 1; call <= 101; call++)
            {
                Assert.IsTrue(insert.AddLabTest(test), "add " + call);
                Assert.IsTrue(update.UpdateLabTest(test), "update " + call);
            }
        }
    }
}
