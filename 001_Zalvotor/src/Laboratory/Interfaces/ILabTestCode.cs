/*
 * Ties one code value and its int description type to a lab test's Guid.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestCode
    {
        int LabTestCodeDescriptionTypeId { get; set; }
        Guid LabTestId { get; set; }
        string LabTestCodeValue { get; set; }
    }
}
