/*
 * Records one instruction text for a lab test, tagged with an integer instruction type id and tied
 * to the test through LabTestId.
 */
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestInstructions : Zalvotor.Laboratory.Interfaces.ILabTestInstructions
    {
        string Zalvotor.Laboratory.Interfaces.ILabTestInstructions.LabTestInstruction { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTestInstructions.LabTestInstructionTypeId { get; set; }
        System.Guid Zalvotor.Laboratory.Interfaces.ILabTestInstructions.LabTestId { get; set; }
    }
}
