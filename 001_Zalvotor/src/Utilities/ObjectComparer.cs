/*
 * Compares two object graphs with CompareNetObjects and returns their differences, or null when
 * the comparison throws.
 */
using System;
using System.Collections.Generic;

using KellermanSoftware.CompareNetObjects;

namespace Zalvotor.Utilities
{
    public class ObjectComparer 
    {
        public static List<Difference> ObjectDifferences(Object orig, Object updated, string userName)
        {
            try
            {
                CompareLogic compareObjects = new CompareLogic();
                // Comparison stops after 5000 differences, so bigger change sets come back
                // truncated.
                compareObjects.Config.MaxDifferences = 5000;
                // A lab test's members are explicit interface implementations, which are private.
                compareObjects.Config.ComparePrivateProperties = true;

                return compareObjects.Compare(orig, updated).Differences;
            }
            catch (Exception)
            {
                // Null means the comparison failed, while an empty list means no differences were
                // found.
                return null;
            }
        }
    }
}
