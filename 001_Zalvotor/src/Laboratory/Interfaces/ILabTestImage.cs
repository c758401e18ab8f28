/*
 * Holds one image's raw bytes, name, description and int type id, with no test id.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestImage
    {
        byte[] LabImage { get; set; }
        string LabImageDescription { get; set; }
        string LabImageName { get; set; }
        int LabImageTypeId { get; set; }
    }
}
