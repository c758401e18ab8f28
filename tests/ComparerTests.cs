/*
 * Checks two rules of TALVATECComparer: a property marked CompareIgnore takes no part in equality,
 * and the list of differences stops at fifty entries.
 */
using System.Linq;
using Comparer;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Tests
{
    [TestClass]
    public class ComparerTests
    {
        public class Sample
        {
            public int[] Values { get; set; }
            [CompareIgnore]
            public string Ignored { get; set; }
        }

        [TestMethod]
        public void ComparerLeavesOutIgnoredPropertiesAndStopsAtFifty()
        {
            TALVATECComparer comparer = new TALVATECComparer();

            Assert.IsTrue(comparer.Compare(new Sample { Ignored = "a" }, new Sample { Ignored = "b" }).AreEqual);
            // All 60 elements differ, zeros against 1 to 60, yet only 50 differences come back.
            Assert.AreEqual(50, comparer.Compare(new Sample { Values = new int[60] },
                new Sample { Values = Enumerable.Range(1, 60).ToArray() }).Differences.Count);
        }
    }
}
