/*
 * Holds one instruction link; UpdateLabTest reads all four properties and writes them through
 * "AddLabTestInstructionLink".
 */
using Zalvotor.Laboratory.Interfaces;
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestInstructionLink : ILabTestInstructionLink
    {
        string ILabTestInstructionLink.DisplayText { get; set; }
        string ILabTestInstructionLink.Hyperlink { get; set; }
        int ILabTestInstructionLink.InstructionTypeId { get; set; }
        Guid ILabTestInstructionLink.LabTestId { get; set; }
    }
}
