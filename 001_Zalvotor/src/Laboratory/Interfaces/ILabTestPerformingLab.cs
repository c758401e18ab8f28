/*
 * Holds a performing lab's name and link text, keyed to a lab test's Guid.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestPerformingLab
    {
        string PerformingLab { get; set; }
        string PerformingLabHyperLink { get; set; }
        Guid LabTestId { get; set; }
    }
}
