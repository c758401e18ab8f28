/*
 * Groups one described test value with its list of clinical ranges, reachable only through
 * ILabTestValues.
 */
using System.Collections.Generic;

namespace Zalvotor.Laboratory.Classes
{
    public class LabTestValues : Zalvotor.Laboratory.Interfaces.ILabTestValues
    {
        string Zalvotor.Laboratory.Interfaces.ILabTestValues.ValueGroupingDescription { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTestValues.ValueDescription { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTestValues.ValueDescriptionId { get; set; }
        /// <summary>
        /// Unlike the lists in LabTest, this one has no initializer, so it is null until a caller
        /// assigns one.
        /// </summary>
        IList<Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues> Zalvotor.Laboratory.Interfaces.ILabTestValues.RangeValueList { get; set; }
    }
}
