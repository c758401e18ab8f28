/*
 * Describes one clinical range: integer start and end bounds with an inclusive flag, tied to
 * gender and specimen ids, plus increment data.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestClinicalRangeValues
    {
        int GenderId { get; set; }
        int RangeStartValue { get; set; }
        int RangeEndValue { get; set; }
        bool IsInclusive { get; set; }
        int LabTestSpecimenId { get; set; }
        string RangeIncrement { get; set; }
        int RangeIncrementTypeId { get; set; }
        string RangeIncrementType { get; set; }
    }
}
