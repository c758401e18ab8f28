/*
 * A value description and its id under a grouping text, holding the clinical ranges that apply to
 * that value.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestValues
    {
        string ValueGroupingDescription { get; set; }

        string ValueDescription { get; set; }
        int ValueDescriptionId { get; set; }
        IList<ILabTestClinicalRangeValues> RangeValueList { get; set; }
    }
}
