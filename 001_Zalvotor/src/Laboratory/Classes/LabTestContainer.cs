/*
 * Holds one container record's fields; every property is an explicit implementation of
 * ILabTestContainer, so callers can reach them only through an ILabTestContainer reference.
 */
using Zalvotor.Laboratory.Interfaces;

namespace Zalvotor.Laboratory.Classes
{
    public class LabTestContainer : ILabTestContainer
    {
        int ILabTestContainer.LabTestContainerId { get; set; }
        int ILabTestContainer.UnitsTypeId { get; set; }
        string ILabTestContainer.LISContainerCode { get; set; }
        string ILabTestContainer.ContainerName { get; set; }
        /// <summary>
        /// Capacity and Minimum are decimal amounts; UnitsTypeId is a separate int field stored
        /// alongside them.
        /// </summary>
        decimal ILabTestContainer.Capacity { get; set; }
        decimal ILabTestContainer.Minimum { get; set; }
        string ILabTestContainer.LISExt { get; set; }
        string ILabTestContainer.Note { get; set; }
        string ILabTestContainer.ContainerType { get; set; }
        
    }
}
