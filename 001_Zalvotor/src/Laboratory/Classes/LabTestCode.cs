/*
 * Stores one code value for a lab test, with an integer id for the kind of code description and
 * the owning test's Guid.
 */
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestCode : Zalvotor.Laboratory.Interfaces.ILabTestCode
    {
        int Zalvotor.Laboratory.Interfaces.ILabTestCode.LabTestCodeDescriptionTypeId { get; set; }
        System.Guid Zalvotor.Laboratory.Interfaces.ILabTestCode.LabTestId { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTestCode.LabTestCodeValue { get; set; }
    }
}
