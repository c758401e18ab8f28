/*
 * Ties one alias text, with its own Guid, to a lab test's Guid.
 */
using System;

namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestAlias
    {
        string LabTestAlias { get; set; }
        Guid LabTestAliasId { get; set; }
        Guid LabTestId { get; set; }
    }
}
