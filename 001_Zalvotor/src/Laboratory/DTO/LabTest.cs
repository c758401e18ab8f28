/*
 * Holds the full description of one lab test: naming, specimen type and timing, container images,
 * sample amounts, instructions, performing lab and notes, plus child lists of codes, aliases,
 * instructions, performing labs, methods, panels and images. Every member is an explicit
 * implementation of ILabTest, so code must hold the object as ILabTest to read or set anything,
 * which is the type LabTestFactory returns it as. The class does no validation or computation; it
 * only stores what callers assign.
 */
using System;
using System.Collections.Generic;

namespace Zalvotor.Laboratory.DTO
{
    /// <summary>
    /// The attribute lets formatters that require it serialize the object; such formatters also
    /// need every object reachable through the lists to be of a serializable type.
    /// </summary>
    [Serializable()]
    public class LabTest : Zalvotor.Laboratory.Interfaces.ILabTest
    {
        string Zalvotor.Laboratory.Interfaces.ILabTest.TestName { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.TestDescription { get; set; }
        bool Zalvotor.Laboratory.Interfaces.ILabTest.IsActive { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenType { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenTypeId { get; set; }
        /// <summary>
        /// Several quantities come as a value, a text type and a type id (here
        /// SpecimenRequiredTime, SpecimenRequiredIncrementType, SpecimenRequiredIncrementTypeId);
        /// the three are set independently and nothing here keeps the text and id in step.
        /// </summary>
        int Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenRequiredTime { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenRequiredIncrementType { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenRequiredIncrementTypeId { get; set; }
        /// <summary>
        /// Every list here starts empty; the arrays are null until they are assigned.
        /// </summary>
        IList<Zalvotor.Laboratory.Classes.LabTestSpecimenStability> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestSpecimenStabilityValues { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestSpecimenStability>();
        /// <summary>
        /// Each list setter is public through the interface, so a caller can replace a list, even
        /// with null, after construction; the empty default holds only until then.
        /// </summary>
        IList<Zalvotor.Laboratory.Classes.LabTestPanel> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestPanelList { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestPanel>();
        IList<Zalvotor.Laboratory.Classes.LabTestImage> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestImageList { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestImage>();
        byte[] Zalvotor.Laboratory.Interfaces.ILabTest.ContainerImage { get; set; }
        byte[] Zalvotor.Laboratory.Interfaces.ILabTest.AlternateContainerImage { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.ContainerDescription { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.AlternateContainerDescription { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.CompletionTimeValue { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.CompletionTimeIncrementType { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.CompletionTimeIncrementTypeId { get; set; }
        /// <summary>
        /// Optimum and minimum amounts are plain ints; no ordering between them is enforced.
        /// </summary>
        int Zalvotor.Laboratory.Interfaces.ILabTest.OptimumSampleAmount { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.OptimumSampleIncrementType { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.OptimumSampleIncrementTypeId { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.MinimumSampleAmount { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.MinimumSampleIncrementType { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.MinimumSampleIncrementTypeId { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.PhlebotomyInstructions { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.PatientInstructions { get; set; }
        /// <summary>
        /// These two lists take interface-typed elements, so any implementation fits, while the
        /// other lists are fixed to concrete classes from Zalvotor.Laboratory.Classes.
        /// </summary>
        IList<Zalvotor.Laboratory.Interfaces.ILabTestInstructionLink> Zalvotor.Laboratory.Interfaces.ILabTest.InstructionLinkList { get; set; } = new List<Zalvotor.Laboratory.Interfaces.ILabTestInstructionLink>();
        IList<Zalvotor.Laboratory.Interfaces.ILabTestMethod> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestMethodList { get; set; } = new List<Zalvotor.Laboratory.Interfaces.ILabTestMethod>();
        string Zalvotor.Laboratory.Interfaces.ILabTest.LabTestPerformedBy { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.LabTestNotes { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenRetentionTimeValue { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenRetentionIncrementDescription { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.SpecimenRetentionTypeId { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.LabTestAnalyticTimeValue { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.LabTestAnalyticTimeDescription { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTest.LabTestAnalyticTimeTypeId { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTest.PerformedByHyperLink { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestCode> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestCodeList { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestCode>();
        /// <summary>
        /// LabTestGuid is a string, while child records such as LabTestCode and LabTestAlias carry
        /// LabTestId as System.Guid, so matching them needs a parse or format step.
        /// </summary>
        string Zalvotor.Laboratory.Interfaces.ILabTest.LabTestGuid { get; set; }
        IList<Zalvotor.Laboratory.Classes.LabTestAlias> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestAliasesList { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestAlias>();
        IList<Zalvotor.Laboratory.Classes.LabTestInstructions> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestInstructions { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestInstructions>();
        IList<Zalvotor.Laboratory.Classes.LabTestPerformingLab> Zalvotor.Laboratory.Interfaces.ILabTest.LabTestPerformingLabList { get; set; } = new List<Zalvotor.Laboratory.Classes.LabTestPerformingLab>();
    }
}
