/*
 * Describes a specimen container: its id, units type, LIS code and extension, name, type and note,
 * and decimal capacity and minimum.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestContainer
    {
        int LabTestContainerId { get; set; }
        int UnitsTypeId { get; set; }
        string LISContainerCode { get; set; }
        string ContainerName { get; set; }
        decimal Capacity { get; set; }
        decimal Minimum { get; set; }
        string LISExt { get; set; }
        string Note { get; set; }
        string ContainerType { get; set; }
    }
}
