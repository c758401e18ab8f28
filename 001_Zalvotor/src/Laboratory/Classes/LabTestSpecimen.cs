/*
 * Holds one specimen requirement: optimum and minimum amounts, each stored with its own unit type
 * id; the explicit interface properties are reachable only through ILabTestSpecimen.
 */
using Zalvotor.Laboratory.Interfaces;

namespace Zalvotor.Laboratory.Classes
{
    public class LabTestSpecimen : ILabTestSpecimen
    {

        int ILabTestSpecimen.SpecimenTypeId { get; set; }
        int ILabTestSpecimen.ContainerTypeId { get; set; }
        decimal ILabTestSpecimen.OptimumAmount { get; set; }
        int ILabTestSpecimen.OptimumAmountUnitTypeId { get; set; }
        decimal ILabTestSpecimen.MinimumAmount { get; set; }
        int ILabTestSpecimen.MinimumAmountUnitTypeId { get; set; }
    }
}
