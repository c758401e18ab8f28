/*
 * Parses the same geography line string twice and deep-compares the two separate instances with
 * CompareLogic.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;

using NUnit.Framework;
using KellermanSoftware.CompareNetObjects;
using UnitTestProject1;

namespace UnitTestProject1
{
    /// <summary>
    /// The paired attributes let either NUnit or MSTest discover and run this test.
    /// </summary>
    [TestFixture]
    [TestClass]
    public class UnitTest1
    {
        [Test, TestMethod]
        public void TestMethod1()
        {
            SqlGeography sqlGeography = SqlGeography.Parse(new SqlString("LINESTRING (-122.36 47.656, -122.343 47.656)", 4326));
            SqlGeography anotherGeographyInstance = SqlGeography.Parse(new SqlString("LINESTRING (-122.36 47.656, -122.343 47.656)", 4326));

            CompareLogic cl = new CompareLogic();

            // The comparison result is discarded, so the test fails only if Compare throws.
            cl.Compare( sqlGeography, anotherGeographyInstance);
        }
    }
}
