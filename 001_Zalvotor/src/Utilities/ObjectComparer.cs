using System;
using System.Collections.Generic;

using KellermanSoftware.CompareNetObjects;

namespace Zalvotor.Utilities
{
    public class ObjectComparer 
    {
        /// <summary>
        /// Returns every difference the library finds between orig and updated, capped at 5000.
        /// Callers must handle null, which any exception produces.
        /// </summary>
        public static List<Difference> ObjectDifferences(Object orig, Object updated, string userName)
        {
            try
            {
                CompareObjects compareObjects = new CompareObjects();
                // The library stops comparing after this many differences, so very large objects
                // may return a truncated list.
                compareObjects.MaxDifferences = 5000;
                compareObjects.Compare(orig, updated);

                return compareObjects.Differences;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
