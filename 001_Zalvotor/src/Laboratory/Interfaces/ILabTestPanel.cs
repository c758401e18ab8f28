/*
 * Names a panel and keys it by a parent Guid and a lab test Guid.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestPanel
    {
        string LabTestPanelName { get; set; }
        Guid ParentId { get; set; }
        Guid LabTestId { get; set; }
    }
}
