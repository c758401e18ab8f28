/*
 * Pairs a lab test's Guid id with its method text.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestMethod
    {
        Guid LabTestId { get; set; }
        string LabTestMethod { get; set; }
    }
}
