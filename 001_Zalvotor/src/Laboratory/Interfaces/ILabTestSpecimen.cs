/*
 * Specimen requirements: specimen and container type ids, plus optimum and minimum amounts, each
 * with its own unit type id.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestSpecimen
    {
        int SpecimenTypeId { get; set; }
        int ContainerTypeId { get; set; }
        decimal OptimumAmount { get; set; }
        int OptimumAmountUnitTypeId { get; set; }
        decimal MinimumAmount { get; set; }
        int MinimumAmountUnitTypeId { get; set; }
    }
}
