/*
 * Unit test that builds two lab-test objects with different values, compares them through
 * ObjectComparer.ObjectDifferences, and expects a non-empty list of differences.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Zalvotor.Laboratory.DTO;
using Zalvotor.Utilities;
using Zalvotor.Laboratory.Interfaces;
using KellermanSoftware.CompareNetObjects;

namespace TestingDiffFunc
{
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMethod1()
        {
            ILabTest test1 = new LabTest();
            test1.AlternateContainerDescription = "Test 1";
            test1.TestName = "Test The Audit";

            ILabTest test2 = new LabTest();
            test2.TestName = "Original Test Name";
            test2.AlternateContainerDescription = "Test 2";


            string name = "testuser";

            List<Difference> myresult;

            // Both TestName and AlternateContainerDescription differ between the two objects, so
            // the comparison has something to report.
            myresult = ObjectComparer.ObjectDifferences(test2, test1, name);

            // Passes on any non-zero count; it does not check which properties were reported or
            // how many.
            Assert.IsTrue(myresult.Count > 0);

        }
    }
}
