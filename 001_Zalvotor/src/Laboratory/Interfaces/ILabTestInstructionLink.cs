/*
 * Holds one link's display text, target and int instruction type, keyed to a lab test's Guid.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestInstructionLink
    {
        string DisplayText { get; set; }
        string Hyperlink { get; set; }
        int InstructionTypeId { get; set; }
        Guid LabTestId { get; set; }
    }
}
