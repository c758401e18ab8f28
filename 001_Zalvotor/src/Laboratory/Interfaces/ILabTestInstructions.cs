/*
 * Holds one instruction text and its int type, keyed to a lab test's Guid.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestInstructions
    {
        string LabTestInstruction { get; set; }
        int LabTestInstructionTypeId { get; set; }
        Guid LabTestId { get; set; }
    }
}
