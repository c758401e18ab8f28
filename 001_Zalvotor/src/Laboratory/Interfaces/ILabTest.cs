/*
 * Describes one lab test as a flat set of settable properties: its name and state, specimen and
 * container details, sample amounts and times, instructions, and lists of child rows. Each amount
 * or time comes as a number with a text and an int id beside it. No member holds any logic.
 */
using System.Collections.Generic;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTest
    {
        string TestName { get; set; }
        string TestDescription { get; set; }
        bool IsActive { get; set; }
        string SpecimenType { get; set; }
        int SpecimenTypeId { get; set; }
        int SpecimenRequiredTime { get; set; }
        string SpecimenRequiredIncrementType { get; set; }
        int SpecimenRequiredIncrementTypeId { get; set; }
        /// <summary>
        /// These lists take the concrete classes, not their interfaces. An ILabTestCode or
        /// ILabTestAlias must be cast to LabTestCode or LabTestAlias before Add, and casting any
        /// other implementation throws InvalidCastException.
        /// </summary>
        IList<Zalvotor.Laboratory.Classes.LabTestSpecimenStability> LabTestSpecimenStabilityValues { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestPanel> LabTestPanelList { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestImage> LabTestImageList { get; set; }
        byte[] ContainerImage { get; set; }
        byte[] AlternateContainerImage { get; set; }
        string ContainerDescription { get; set; }
        string AlternateContainerDescription { get; set; }
        int CompletionTimeValue { get; set; }
        string CompletionTimeIncrementType { get; set; }
        int CompletionTimeIncrementTypeId { get; set; }
        int OptimumSampleAmount { get; set; }
        string OptimumSampleIncrementType { get; set; }
        int OptimumSampleIncrementTypeId { get; set; }
        int MinimumSampleAmount { get; set; }
        string MinimumSampleIncrementType { get; set; }
        int MinimumSampleIncrementTypeId { get; set; }
        string PhlebotomyInstructions { get; set; }
        string PatientInstructions { get; set; }
        /// <summary>
        /// Unlike the other lists, these two hold interface types, so any implementation can be
        /// added.
        /// </summary>
        IList<ILabTestInstructionLink> InstructionLinkList { get; set; }
        IList<ILabTestMethod> LabTestMethodList { get; set; }
        string LabTestPerformedBy { get; set; }
        string LabTestNotes { get; set; }
        int SpecimenRetentionTimeValue { get; set; }
        string SpecimenRetentionIncrementDescription { get; set; }
        int SpecimenRetentionTypeId { get; set; }
        int LabTestAnalyticTimeValue { get; set; }
        string LabTestAnalyticTimeDescription { get; set; }
        int LabTestAnalyticTimeTypeId { get; set; }
        string PerformedByHyperLink { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestCode> LabTestCodeList { get; set; }
        /// <summary>
        /// This is a string, while the child rows carry their LabTestId as a Guid, so matching them
        /// needs a parse or a ToString.
        /// </summary>
        string LabTestGuid { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestAlias> LabTestAliasesList { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestInstructions> LabTestInstructions { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestPerformingLab> LabTestPerformingLabList { get; set; }
    }
}
