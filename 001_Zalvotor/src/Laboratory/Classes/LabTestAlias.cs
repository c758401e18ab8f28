/*
 * Holds one alternate name for a lab test, keyed by its own Guid and linked to the test through
 * LabTestId.
 */
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestAlias : Zalvotor.Laboratory.Interfaces.ILabTestAlias
    {
        string Zalvotor.Laboratory.Interfaces.ILabTestAlias.LabTestAlias { get; set; }
        System.Guid Zalvotor.Laboratory.Interfaces.ILabTestAlias.LabTestAliasId { get; set; }
        System.Guid Zalvotor.Laboratory.Interfaces.ILabTestAlias.LabTestId { get; set; }
    }
}
