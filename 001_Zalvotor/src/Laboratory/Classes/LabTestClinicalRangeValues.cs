/*
 * Describes one numeric reference range for a lab test, qualified by gender and specimen ids;
 * every member is reachable only through ILabTestClinicalRangeValues.
 */
namespace Zalvotor.Laboratory.Classes
{
    public class LabTestClinicalRangeValues : Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues
    {
        int Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.RangeStartValue { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.RangeEndValue { get; set; }
        bool Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.IsInclusive { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.GenderId { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.LabTestSpecimenId { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.RangeIncrement { get; set; }
        int Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.RangeIncrementTypeId { get; set; }
        /// <summary>
        /// The text type and RangeIncrementTypeId are set separately, so a caller must keep the two
        /// matched.
        /// </summary>
        string Zalvotor.Laboratory.Interfaces.ILabTestClinicalRangeValues.RangeIncrementType { get; set; }
    }
}
