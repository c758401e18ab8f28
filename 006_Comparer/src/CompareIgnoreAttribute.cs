/*
 * Marker attribute with no data that lets TALVATECComparer skip a property.
 */
using System;

namespace Comparer
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CompareIgnoreAttribute : Attribute
    {
    }
}
