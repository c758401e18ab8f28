/*
 * Names one laboratory that performs a test, with a hyperlink string for it, linked to the test
 * through its Guid LabTestId.
 */
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestPerformingLab : Zalvotor.Laboratory.Interfaces.ILabTestPerformingLab
    {
        string Zalvotor.Laboratory.Interfaces.ILabTestPerformingLab.PerformingLab { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTestPerformingLab.PerformingLabHyperLink { get; set; }
        System.Guid Zalvotor.Laboratory.Interfaces.ILabTestPerformingLab.LabTestId { get; set; }
    }
}
